namespace ObdaNor
{
    using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class Page3Form : Form
    {
        private IContainer components;
        private GroupBox groupBox1;
        public Button buttonprevious;
        public Button buttonNext;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        public Label labelP3HE;
        public Label labelP3NH;
        private PictureBox pictureBox3;
        private PictureBox pictureBox4;
        public Label labelP3GA;
        public Label labelP3CC;
        public Label labelP3C;
        public Panel panelguide;
        public Label labelExit;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.buttonprevious = new Button();
            this.buttonNext = new Button();
            this.pictureBox1 = new PictureBox();
            this.pictureBox2 = new PictureBox();
            this.labelP3HE = new Label();
            this.labelP3NH = new Label();
            this.pictureBox3 = new PictureBox();
            this.pictureBox4 = new PictureBox();
            this.labelP3GA = new Label();
            this.labelP3CC = new Label();
            this.labelP3C = new Label();
            this.panelguide = new Panel();
            this.labelExit = new Label();
            this.groupBox1.SuspendLayout();
            ((ISupportInitialize) this.pictureBox1).BeginInit();
            ((ISupportInitialize) this.pictureBox2).BeginInit();
            ((ISupportInitialize) this.pictureBox3).BeginInit();
            ((ISupportInitialize) this.pictureBox4).BeginInit();
            this.panelguide.SuspendLayout();
            base.SuspendLayout();
            this.groupBox1.Controls.Add(this.buttonprevious);
            this.groupBox1.Controls.Add(this.buttonNext);
            this.groupBox1.Location = new System.Drawing.Point(0xf7, 400);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(0x12b, 0x42);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.buttonprevious.Location = new System.Drawing.Point(0x13, 0x11);
            this.buttonprevious.Name = "buttonprevious";
            this.buttonprevious.Size = new Size(100, 0x20);
            this.buttonprevious.TabIndex = 2;
            this.buttonprevious.Text = "上一頁";
            this.buttonprevious.UseVisualStyleBackColor = true;
            this.buttonNext.Location = new System.Drawing.Point(180, 0x11);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new Size(100, 0x20);
            this.buttonNext.TabIndex = 0;
            this.buttonNext.Text = "下一頁";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.pictureBox1.InitialImage = null;
            this.pictureBox1.Location = new System.Drawing.Point(30, 0x15);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(0xc6, 0x17f);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            this.pictureBox2.Location = new System.Drawing.Point(0xf3, 200);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(0x1ff, 0xb1);
            this.pictureBox2.TabIndex = 4;
            this.pictureBox2.TabStop = false;
            this.labelP3HE.AutoSize = true;
            this.labelP3HE.Font = new System.Drawing.Font("微軟正黑體", 9f, FontStyle.Bold, GraphicsUnit.Point, 0x88);
            this.labelP3HE.Location = new System.Drawing.Point(0x55, 0x197);
            this.labelP3HE.Name = "labelP3HE";
            this.labelP3HE.Size = new Size(0x5d, 0x10);
            this.labelP3HE.TabIndex = 10;
            this.labelP3HE.Text = "Halo examples";
            this.labelP3NH.AutoSize = true;
            this.labelP3NH.Font = new System.Drawing.Font("微軟正黑體", 9f, FontStyle.Bold, GraphicsUnit.Point, 0x88);
            this.labelP3NH.Location = new System.Drawing.Point(280, 0xb5);
            this.labelP3NH.Name = "labelP3NH";
            this.labelP3NH.Size = new Size(0x94, 0x10);
            this.labelP3NH.TabIndex = 11;
            this.labelP3NH.Text = "Two spots without halo";
            this.pictureBox3.Location = new System.Drawing.Point(0x117, 0x31);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new Size(0xd6, 0x67);
            this.pictureBox3.TabIndex = 12;
            this.pictureBox3.TabStop = false;
            this.pictureBox4.Location = new System.Drawing.Point(0x20d, 0x31);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new Size(0xe5, 0x67);
            this.pictureBox4.TabIndex = 13;
            this.pictureBox4.TabStop = false;
            this.labelP3GA.AutoSize = true;
            this.labelP3GA.Font = new System.Drawing.Font("微軟正黑體", 9f, FontStyle.Bold, GraphicsUnit.Point, 0x88);
            this.labelP3GA.Location = new System.Drawing.Point(0x217, 0xb5);
            this.labelP3GA.Name = "labelP3GA";
            this.labelP3GA.Size = new Size(0x7e, 0x10);
            this.labelP3GA.TabIndex = 14;
            this.labelP3GA.Text = "Good or Acceptable";
            this.labelP3CC.AutoSize = true;
            this.labelP3CC.Font = new System.Drawing.Font("微軟正黑體", 9f, FontStyle.Bold, GraphicsUnit.Point, 0x88);
            this.labelP3CC.Location = new System.Drawing.Point(500, 0x15);
            this.labelP3CC.Name = "labelP3CC";
            this.labelP3CC.Size = new Size(0xde, 0x10);
            this.labelP3CC.TabIndex = 0x10;
            this.labelP3CC.Text = "Counterclockwise, lower Laser beam";
            this.labelP3C.AutoSize = true;
            this.labelP3C.Font = new System.Drawing.Font("微軟正黑體", 9f, FontStyle.Bold, GraphicsUnit.Point, 0x88);
            this.labelP3C.Location = new System.Drawing.Point(0xf6, 0x15);
            this.labelP3C.Name = "labelP3C";
            this.labelP3C.Size = new Size(0x9d, 0x10);
            this.labelP3C.TabIndex = 15;
            this.labelP3C.Text = "Clockwise, lift Laser beam";
            this.panelguide.BorderStyle = BorderStyle.FixedSingle;
            this.panelguide.Controls.Add(this.labelP3CC);
            this.panelguide.Controls.Add(this.labelP3C);
            this.panelguide.Controls.Add(this.labelP3GA);
            this.panelguide.Controls.Add(this.pictureBox4);
            this.panelguide.Controls.Add(this.pictureBox3);
            this.panelguide.Controls.Add(this.labelP3NH);
            this.panelguide.Controls.Add(this.labelP3HE);
            this.panelguide.Controls.Add(this.pictureBox2);
            this.panelguide.Controls.Add(this.pictureBox1);
            this.panelguide.Controls.Add(this.groupBox1);
            this.panelguide.Location = new System.Drawing.Point(0, 0);
            this.panelguide.Name = "panelguide";
            this.panelguide.Size = new Size(0x31b, 0x1e5);
            this.panelguide.TabIndex = 0x11;
            this.labelExit.AutoSize = true;
            this.labelExit.Font = new System.Drawing.Font("微軟正黑體", 12f, FontStyle.Bold, GraphicsUnit.Point, 0x88);
            this.labelExit.Location = new System.Drawing.Point(0x72, 0x1f3);
            this.labelExit.Name = "labelExit";
            this.labelExit.Size = new Size(0x22a, 0x15);
            this.labelExit.TabIndex = 20;
            this.labelExit.Text = "(If you would like to quit adjustment  process, please use the \"ESC\" key)";
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x31b, 0x21e);
            base.Controls.Add(this.labelExit);
            base.Controls.Add(this.panelguide);
            base.FormBorderStyle = FormBorderStyle.None;
            base.KeyPreview = true;
            base.Name = "Page3Form";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Page3Form";
            this.groupBox1.ResumeLayout(false);
            ((ISupportInitialize) this.pictureBox1).EndInit();
            ((ISupportInitialize) this.pictureBox2).EndInit();
            ((ISupportInitialize) this.pictureBox3).EndInit();
            ((ISupportInitialize) this.pictureBox4).EndInit();
            this.panelguide.ResumeLayout(false);
            this.panelguide.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public Page3Form()
        {
            this.InitializeComponent();
        }
    }
}
