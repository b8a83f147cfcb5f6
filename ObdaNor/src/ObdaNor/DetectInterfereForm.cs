/*
 * Shows a topmost, screen-centred tool window with one auto-sized label. Load starts timer1, and
 * its first tick, 3000 ms later, stops the timer before closing, so the form closes about three
 * seconds after loading.
 */
namespace ObdaNor
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    // Message window: shows Label_Warning and closes itself when timer1 ticks after it is shown.
    public class DetectInterfereForm : Form
    {
        public Label Label_Warning;
        public Timer timer1;

        public DetectInterfereForm()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.Label_Warning = new Label();
            this.timer1 = new Timer();
            base.SuspendLayout();
            this.Label_Warning.AutoSize = true;
            this.Label_Warning.Location = new Point(12, 40);
            this.Label_Warning.Name = "Label_Warning";
            this.timer1.Interval = 3000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            base.ClientSize = new Size(300, 120);
            base.Controls.Add(this.Label_Warning);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Name = "DetectInterfereForm";
            base.StartPosition = FormStartPosition.CenterScreen;
            base.TopMost = true;
            base.Load += new EventHandler(this.DetectInterfereForm_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void DetectInterfereForm_Load(object sender, EventArgs e)
        {
            this.timer1.Start();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            this.timer1.Stop();
            base.Close();
        }
    }
}
