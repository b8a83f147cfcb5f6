namespace ObdaNor
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    // Full camera preview of the tooling menu: the whole image (pictureBox1), a zoomed part of it
    // (pictureBox2) and the preview settings DriverForm reads (gain, AE, quick scan, mask points).
    public class FullPreviewForm : Form
    {
        public PictureBox pictureBox1;
        public PictureBox pictureBox2;
        public Button btn_fullpreview;
        public CheckBox QuickScancheckBox;
        public CheckBox AEcheckBox;
        public NumericUpDown numericPreviewUpDown;
        public Label label9;
        public Label label10;
        public RadioButton radioButton1;
        public RadioButton radioButton2;
        public TextBox textBoxPX1;
        public TextBox textBoxPY1;
        public TextBox textBoxPX2;
        public TextBox textBoxPY2;
        public TextBox textBoxPX3;
        public TextBox textBoxPY3;
        public TextBox textBoxPX4;
        public TextBox textBoxPY4;
        public Timer Scantimer;

        public FullPreviewForm()
        {
            this.InitializeComponent();
        }

        private TextBox NewPointBox(string name, int x, int y)
        {
            TextBox box = new TextBox();
            box.Location = new Point(x, y);
            box.Name = name;
            box.Size = new Size(50, 20);
            box.Text = "0";
            base.Controls.Add(box);
            return box;
        }

        private void InitializeComponent()
        {
            this.pictureBox1 = new PictureBox();
            this.pictureBox2 = new PictureBox();
            this.btn_fullpreview = new Button();
            this.QuickScancheckBox = new CheckBox();
            this.AEcheckBox = new CheckBox();
            this.numericPreviewUpDown = new NumericUpDown();
            this.label9 = new Label();
            this.label10 = new Label();
            this.radioButton1 = new RadioButton();
            this.radioButton2 = new RadioButton();
            this.Scantimer = new Timer();
            ((ISupportInitialize) this.pictureBox1).BeginInit();
            ((ISupportInitialize) this.pictureBox2).BeginInit();
            ((ISupportInitialize) this.numericPreviewUpDown).BeginInit();
            base.SuspendLayout();
            this.pictureBox1.Location = new Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(640, 360);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox2.Location = new Point(664, 12);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(192, 192);
            this.btn_fullpreview.Location = new Point(12, 384);
            this.btn_fullpreview.Name = "btn_fullpreview";
            this.btn_fullpreview.Size = new Size(100, 25);
            this.btn_fullpreview.Text = "Full Preview";
            this.btn_fullpreview.UseVisualStyleBackColor = true;
            this.QuickScancheckBox.AutoSize = true;
            this.QuickScancheckBox.Location = new Point(124, 388);
            this.QuickScancheckBox.Name = "QuickScancheckBox";
            this.QuickScancheckBox.Text = "Quick Scan";
            this.AEcheckBox.AutoSize = true;
            this.AEcheckBox.Location = new Point(224, 388);
            this.AEcheckBox.Name = "AEcheckBox";
            this.AEcheckBox.Text = "AE";
            this.numericPreviewUpDown.Location = new Point(284, 386);
            this.numericPreviewUpDown.Maximum = 255;
            this.numericPreviewUpDown.Name = "numericPreviewUpDown";
            this.numericPreviewUpDown.Size = new Size(60, 20);
            this.label9.AutoSize = true;
            this.label9.Location = new Point(664, 216);
            this.label9.Name = "label9";
            this.label9.Text = "X:";
            this.label10.AutoSize = true;
            this.label10.Location = new Point(724, 216);
            this.label10.Name = "label10";
            this.label10.Text = "Y:";
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new Point(364, 388);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Text = "Digital 32";
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new Point(464, 388);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Text = "Digital 64";
            this.textBoxPX1 = this.NewPointBox("textBoxPX1", 12, 420);
            this.textBoxPY1 = this.NewPointBox("textBoxPY1", 68, 420);
            this.textBoxPX2 = this.NewPointBox("textBoxPX2", 134, 420);
            this.textBoxPY2 = this.NewPointBox("textBoxPY2", 190, 420);
            this.textBoxPX3 = this.NewPointBox("textBoxPX3", 256, 420);
            this.textBoxPY3 = this.NewPointBox("textBoxPY3", 312, 420);
            this.textBoxPX4 = this.NewPointBox("textBoxPX4", 378, 420);
            this.textBoxPY4 = this.NewPointBox("textBoxPY4", 434, 420);
            base.ClientSize = new Size(868, 452);
            base.Controls.Add(this.pictureBox1);
            base.Controls.Add(this.pictureBox2);
            base.Controls.Add(this.btn_fullpreview);
            base.Controls.Add(this.QuickScancheckBox);
            base.Controls.Add(this.AEcheckBox);
            base.Controls.Add(this.numericPreviewUpDown);
            base.Controls.Add(this.label9);
            base.Controls.Add(this.label10);
            base.Controls.Add(this.radioButton1);
            base.Controls.Add(this.radioButton2);
            base.Name = "FullPreviewForm";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Full Preview";
            ((ISupportInitialize) this.pictureBox1).EndInit();
            ((ISupportInitialize) this.pictureBox2).EndInit();
            ((ISupportInitialize) this.numericPreviewUpDown).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
