namespace ObdaNor
{
    using System.Drawing;
    using System.Windows.Forms;

    // Layout shared by the laser beam adjustment guide pages GuidanceForm and HaloLaserBeamForm
    // (the same as Page3Form's): a bordered guide panel with the page buttons, and the ESC hint.
    public class GuidePageForm : Form
    {
        protected GroupBox groupBox1;
        public Button buttonNext;
        public Panel panelguide;
        public Label labelExit;

        public GuidePageForm()
        {
            this.InitializeComponent();
        }

        protected Label NewGuideLabel(string name, int x, int y)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(x, y);
            label.MaximumSize = new Size(240, 0);
            label.Name = name;
            this.panelguide.Controls.Add(label);
            return label;
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.buttonNext = new Button();
            this.panelguide = new Panel();
            this.labelExit = new Label();
            this.groupBox1.SuspendLayout();
            this.panelguide.SuspendLayout();
            base.SuspendLayout();
            this.groupBox1.Controls.Add(this.buttonNext);
            this.groupBox1.Location = new Point(247, 400);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(299, 66);
            this.buttonNext.Location = new Point(180, 17);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new Size(100, 32);
            this.buttonNext.UseVisualStyleBackColor = true;
            this.panelguide.BorderStyle = BorderStyle.FixedSingle;
            this.panelguide.Controls.Add(this.groupBox1);
            this.panelguide.Location = new Point(0, 0);
            this.panelguide.Name = "panelguide";
            this.panelguide.Size = new Size(795, 485);
            this.labelExit.AutoSize = true;
            this.labelExit.Font = new Font(this.Font.FontFamily, 12f, FontStyle.Bold);
            this.labelExit.Location = new Point(114, 499);
            this.labelExit.Name = "labelExit";
            base.ClientSize = new Size(795, 542);
            base.Controls.Add(this.labelExit);
            base.Controls.Add(this.panelguide);
            base.FormBorderStyle = FormBorderStyle.None;
            base.KeyPreview = true;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.groupBox1.ResumeLayout(false);
            this.panelguide.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
