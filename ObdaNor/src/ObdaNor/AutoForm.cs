/*
 * Builds a borderless, topmost 180x60 window from two stretched 180x30 picture strips stacked at y
 * 0 and 30. The labels are added first, so they draw above the strips.
 */
namespace ObdaNor
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    // Two-item popup under a NewUI selector: the upper item (pictureAuto, label1) and the
    // lower one (pictureManual, label2); the caller sets the texts and the selection bar.
    public class AutoForm : Form
    {
        public PictureBox pictureAuto;
        public PictureBox pictureManual;
        public Label label1;
        public Label label2;

        public AutoForm()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.pictureAuto = new PictureBox();
            this.pictureManual = new PictureBox();
            this.label1 = new Label();
            this.label2 = new Label();
            ((ISupportInitialize) this.pictureAuto).BeginInit();
            ((ISupportInitialize) this.pictureManual).BeginInit();
            base.SuspendLayout();
            this.pictureAuto.Location = new Point(0, 0);
            this.pictureAuto.Name = "pictureAuto";
            this.pictureAuto.Size = new Size(180, 30);
            this.pictureAuto.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureManual.Location = new Point(0, 30);
            this.pictureManual.Name = "pictureManual";
            this.pictureManual.Size = new Size(180, 30);
            this.pictureManual.SizeMode = PictureBoxSizeMode.StretchImage;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(10, 7);
            this.label1.Name = "label1";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(10, 37);
            this.label2.Name = "label2";
            base.BackColor = Color.White;
            base.ClientSize = new Size(180, 60);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.pictureAuto);
            base.Controls.Add(this.pictureManual);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Name = "AutoForm";
            base.ShowInTaskbar = false;
            base.TopMost = true;
            ((ISupportInitialize) this.pictureAuto).EndInit();
            ((ISupportInitialize) this.pictureManual).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
