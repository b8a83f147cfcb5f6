/*
 * Builds a borderless, topmost 380x190 dialog centred on screen, with a bordered panel holding
 * both labels and buttons. Each button's DialogResult ends ShowDialog with OK or Cancel.
 */
namespace ObdaNor
{
    using System.Drawing;
    using System.Windows.Forms;

    // Prompt before an automatic calibration or mask run: buttonStart starts it (OK),
    // button1 or the ESC key cancels it.
    public class AutoMsgForm : Form
    {
        public Panel panel1;
        public Label label1;
        public Label label2;
        public Button buttonStart;
        public Button button1;

        public AutoMsgForm()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.label1 = new Label();
            this.label2 = new Label();
            this.buttonStart = new Button();
            this.button1 = new Button();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.label1.Location = new Point(10, 10);
            this.label1.Name = "label1";
            this.label1.Size = new Size(340, 40);
            this.label2.Location = new Point(10, 55);
            this.label2.Name = "label2";
            this.label2.Size = new Size(340, 60);
            this.buttonStart.DialogResult = DialogResult.OK;
            this.buttonStart.Location = new Point(142, 120);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new Size(75, 30);
            this.buttonStart.BackgroundImageLayout = ImageLayout.Stretch;
            this.button1.DialogResult = DialogResult.Cancel;
            this.button1.Location = new Point(242, 120);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 30);
            this.button1.Text = "Cancel";
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.buttonStart);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Location = new Point(10, 10);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(360, 170);
            base.BackColor = Color.White;
            base.CancelButton = this.button1;
            base.ClientSize = new Size(380, 190);
            base.Controls.Add(this.panel1);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Name = "AutoMsgForm";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            base.TopMost = true;
            this.panel1.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
