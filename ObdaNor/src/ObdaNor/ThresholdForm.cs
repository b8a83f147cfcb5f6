namespace ObdaNor
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    // Sensitivity window of the tray menu's threshold item: a 1 to 10 level and an exit button.
    public class ThresholdForm : Form
    {
        public Label label1;
        public TrackBar ThresholdtrackBar;
        public Button btn_Threshold_Exit;

        public ThresholdForm()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.ThresholdtrackBar = new TrackBar();
            this.btn_Threshold_Exit = new Button();
            ((ISupportInitialize) this.ThresholdtrackBar).BeginInit();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 20);
            this.label1.Name = "label1";
            this.ThresholdtrackBar.Location = new Point(100, 12);
            this.ThresholdtrackBar.Minimum = 1;
            this.ThresholdtrackBar.Maximum = 10;
            this.ThresholdtrackBar.Value = 4;
            this.ThresholdtrackBar.Name = "ThresholdtrackBar";
            this.ThresholdtrackBar.Size = new Size(260, 45);
            this.btn_Threshold_Exit.Location = new Point(145, 70);
            this.btn_Threshold_Exit.Name = "btn_Threshold_Exit";
            this.btn_Threshold_Exit.Size = new Size(90, 25);
            this.btn_Threshold_Exit.UseVisualStyleBackColor = true;
            base.ClientSize = new Size(380, 110);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.ThresholdtrackBar);
            base.Controls.Add(this.btn_Threshold_Exit);
            base.ControlBox = false;
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Name = "ThresholdForm";
            base.StartPosition = FormStartPosition.CenterScreen;
            base.TopMost = true;
            ((ISupportInitialize) this.ThresholdtrackBar).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
