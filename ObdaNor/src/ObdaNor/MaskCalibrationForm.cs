namespace ObdaNor
{
    using System.Drawing;
    using System.Windows.Forms;

    // Full-screen mask calibration window: DriverForm draws on it and shows the touched
    // coordinates in textBox1; zerodeta_timer ends a touch that stops reporting.
    public class MaskCalibrationForm : Form
    {
        public TextBox textBox1;
        public Timer zerodeta_timer;

        public MaskCalibrationForm()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.textBox1 = new TextBox();
            this.zerodeta_timer = new Timer();
            base.SuspendLayout();
            this.textBox1.Location = new Point(12, 12);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new Size(240, 20);
            this.zerodeta_timer.Interval = 200;
            base.BackColor = Color.White;
            base.ClientSize = new Size(800, 600);
            base.Controls.Add(this.textBox1);
            base.FormBorderStyle = FormBorderStyle.None;
            base.KeyPreview = true;
            base.Name = "MaskCalibrationForm";
            base.ShowInTaskbar = false;
            base.TopMost = true;
            base.WindowState = FormWindowState.Maximized;
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
