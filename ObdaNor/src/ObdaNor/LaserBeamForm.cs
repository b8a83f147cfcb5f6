namespace ObdaNor
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    // Full-screen laser beam adjustment page: the live camera image (pictureBoxLaser), the beam
    // bar and guidance pictures, and the page buttons; the caller places everything on screen.
    public class LaserBeamForm : Form
    {
        public PictureBox pictureBoxLaser;
        public PictureBox pictureBoxBar;
        public PictureBox pictureBoxGuidance;
        public GroupBox groupBox1;
        public Button btn_Previous;
        public Button btn_Next;
        public Button btn_Exit;
        public Label labelExit;
        public TextBox textBox1;

        public LaserBeamForm()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.pictureBoxLaser = new PictureBox();
            this.pictureBoxBar = new PictureBox();
            this.pictureBoxGuidance = new PictureBox();
            this.groupBox1 = new GroupBox();
            this.btn_Previous = new Button();
            this.btn_Next = new Button();
            this.btn_Exit = new Button();
            this.labelExit = new Label();
            this.textBox1 = new TextBox();
            ((ISupportInitialize) this.pictureBoxLaser).BeginInit();
            ((ISupportInitialize) this.pictureBoxBar).BeginInit();
            ((ISupportInitialize) this.pictureBoxGuidance).BeginInit();
            this.groupBox1.SuspendLayout();
            base.SuspendLayout();
            this.pictureBoxLaser.Location = new Point(140, 60);
            this.pictureBoxLaser.Name = "pictureBoxLaser";
            this.pictureBoxLaser.Size = new Size(752, 480);
            this.pictureBoxLaser.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxLaser.Visible = false;
            this.pictureBoxBar.Location = new Point(460, 10);
            this.pictureBoxBar.Name = "pictureBoxBar";
            this.pictureBoxBar.Size = new Size(100, 40);
            this.pictureBoxBar.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxGuidance.Location = new Point(10, 60);
            this.pictureBoxGuidance.Name = "pictureBoxGuidance";
            this.pictureBoxGuidance.Size = new Size(120, 120);
            this.pictureBoxGuidance.SizeMode = PictureBoxSizeMode.StretchImage;
            this.groupBox1.Controls.Add(this.btn_Previous);
            this.groupBox1.Controls.Add(this.btn_Next);
            this.groupBox1.Controls.Add(this.btn_Exit);
            this.groupBox1.Location = new Point(366, 580);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(299, 66);
            this.btn_Previous.Location = new Point(19, 17);
            this.btn_Previous.Name = "btn_Previous";
            this.btn_Previous.Size = new Size(100, 32);
            this.btn_Previous.UseVisualStyleBackColor = true;
            this.btn_Next.Location = new Point(180, 17);
            this.btn_Next.Name = "btn_Next";
            this.btn_Next.Size = new Size(100, 32);
            this.btn_Next.UseVisualStyleBackColor = true;
            this.btn_Exit.Location = new Point(180, 17);
            this.btn_Exit.Name = "btn_Exit";
            this.btn_Exit.Size = new Size(100, 32);
            this.btn_Exit.UseVisualStyleBackColor = true;
            this.btn_Exit.Visible = false;
            this.labelExit.AutoSize = true;
            this.labelExit.Font = new Font(this.Font.FontFamily, 12f, FontStyle.Bold);
            this.labelExit.Location = new Point(140, 545);
            this.labelExit.Name = "labelExit";
            this.textBox1.Location = new Point(10, 10);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new Size(60, 20);
            base.ClientSize = new Size(1024, 660);
            base.Controls.Add(this.pictureBoxLaser);
            base.Controls.Add(this.pictureBoxBar);
            base.Controls.Add(this.pictureBoxGuidance);
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.labelExit);
            base.Controls.Add(this.textBox1);
            base.FormBorderStyle = FormBorderStyle.None;
            base.KeyPreview = true;
            base.Name = "LaserBeamForm";
            base.ShowInTaskbar = false;
            ((ISupportInitialize) this.pictureBoxLaser).EndInit();
            ((ISupportInitialize) this.pictureBoxBar).EndInit();
            ((ISupportInitialize) this.pictureBoxGuidance).EndInit();
            this.groupBox1.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
