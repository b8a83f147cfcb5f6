using FENTANEX.Properties;

namespace FENTANEX {
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.ComponentModel;

    public class PasswordForm : System.Windows.Forms.Form {
        private IContainer components;
        public Button buttonCL;
        public Button buttonDT;
        public Button buttonFdefault;
        public Label label2;
        public RadioButton radioButtonCT;
        public RadioButton radioButtonEDI;
        public Label labelVer;
        public GroupBox groupBox1;
        public TextBox textBox1;
        public Button button1;
        public GroupBox groupBox2;
        public PictureBox pictureBoxCT;
        public PictureBox pictureBoxEDI;
        public PasswordForm() {
            this.InitializeComponent();
        }

        public PasswordForm(string strTextMsg) {
            InitializeComponent();
            textBox1.Text = strTextMsg;
        }

        private void button1_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.OK;
        }

        public string TextBoxMsg {
            get {
                return textBox1.Text;
            }
            set {
                textBox1.Text = value;
            }
        }

        private void PasswordForm_Load(object sender, EventArgs e) {

        }
        protected override void Dispose(Boolean disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonCL = new System.Windows.Forms.Button();
            this.buttonDT = new System.Windows.Forms.Button();
            this.buttonFdefault = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.labelVer = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.pictureBoxCT = new System.Windows.Forms.PictureBox();
            this.pictureBoxEDI = new System.Windows.Forms.PictureBox();
            this.radioButtonCT = new System.Windows.Forms.RadioButton();
            this.radioButtonEDI = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEDI)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buttonCL);
            this.groupBox1.Controls.Add(this.buttonDT);
            this.groupBox1.Font = new System.Drawing.Font("Arial Narrow", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(14, 115);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(244, 75);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Project Mode";
            // 
            // buttonCL
            // 
            this.buttonCL.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCL.Location = new System.Drawing.Point(125, 21);
            this.buttonCL.Name = "buttonCL";
            this.buttonCL.Size = new System.Drawing.Size(95, 35);
            this.buttonCL.TabIndex = 1;
            this.buttonCL.Text = "Wall";
            this.buttonCL.UseVisualStyleBackColor = true;
            // 
            // buttonDT
            // 
            this.buttonDT.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDT.Location = new System.Drawing.Point(24, 21);
            this.buttonDT.Name = "buttonDT";
            this.buttonDT.Size = new System.Drawing.Size(95, 35);
            this.buttonDT.TabIndex = 0;
            this.buttonDT.Text = "Desktop";
            this.buttonDT.UseVisualStyleBackColor = true;
            // 
            // buttonFdefault
            // 
            this.buttonFdefault.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonFdefault.Location = new System.Drawing.Point(14, 71);
            this.buttonFdefault.Name = "buttonFdefault";
            this.buttonFdefault.Size = new System.Drawing.Size(239, 38);
            this.buttonFdefault.TabIndex = 10;
            this.buttonFdefault.Text = "Factory Default";
            this.buttonFdefault.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 55);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(25, 12);
            this.label2.TabIndex = 9;
            this.label2.Text = "Ver.";
            this.label2.Visible = false;
            // 
            // labelVer
            // 
            this.labelVer.AutoSize = true;
            this.labelVer.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelVer.Location = new System.Drawing.Point(11, 213);
            this.labelVer.Name = "labelVer";
            this.labelVer.Size = new System.Drawing.Size(18, 17);
            this.labelVer.TabIndex = 8;
            this.labelVer.Text = "\"\"";
            // 
            // textBox1
            // 
            this.textBox1.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.textBox1.Location = new System.Drawing.Point(121, 13);
            this.textBox1.Multiline = false;
            this.textBox1.Name = "textBox1";
            this.textBox1.PasswordChar = '*';
            this.textBox1.Size = new System.Drawing.Size(132, 30);
            this.textBox1.TabIndex = 6;
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.Location = new System.Drawing.Point(12, 13);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(103, 30);
            this.button1.TabIndex = 7;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.pictureBoxCT);
            this.groupBox2.Controls.Add(this.pictureBoxEDI);
            this.groupBox2.Controls.Add(this.radioButtonCT);
            this.groupBox2.Controls.Add(this.radioButtonEDI);
            this.groupBox2.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.ForeColor = System.Drawing.Color.White;
            this.groupBox2.Location = new System.Drawing.Point(264, 2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(368, 192);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            // 
            // pictureBoxCT
            // 
            this.pictureBoxCT.BackColor = System.Drawing.Color.Gray;
            this.pictureBoxCT.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBoxCT.Image = global::FENTANEX.Properties.Resources.Privora_Curtain_Front;
            this.pictureBoxCT.Location = new System.Drawing.Point(147, 98);
            this.pictureBoxCT.Name = "pictureBoxCT";
            this.pictureBoxCT.Size = new System.Drawing.Size(197, 64);
            this.pictureBoxCT.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxCT.TabIndex = 3;
            this.pictureBoxCT.TabStop = false;
            // 
            // pictureBoxEDI
            // 
            this.pictureBoxEDI.BackColor = System.Drawing.Color.Gray;
            this.pictureBoxEDI.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBoxEDI.Image = global::FENTANEX.Properties.Resources.EDI_Curtain_Front;
            this.pictureBoxEDI.Location = new System.Drawing.Point(147, 25);
            this.pictureBoxEDI.Name = "pictureBoxEDI";
            this.pictureBoxEDI.Size = new System.Drawing.Size(186, 51);
            this.pictureBoxEDI.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxEDI.TabIndex = 2;
            this.pictureBoxEDI.TabStop = false;
            // 
            // radioButtonCT
            // 
            this.radioButtonCT.AutoSize = true;
            this.radioButtonCT.Location = new System.Drawing.Point(36, 115);
            this.radioButtonCT.Name = "radioButtonCT";
            this.radioButtonCT.Size = new System.Drawing.Size(14, 13);
            this.radioButtonCT.TabIndex = 1;
            this.radioButtonCT.TabStop = true;
            this.radioButtonCT.UseVisualStyleBackColor = true;
            // 
            // radioButtonEDI
            // 
            this.radioButtonEDI.AutoSize = true;
            this.radioButtonEDI.Location = new System.Drawing.Point(36, 41);
            this.radioButtonEDI.Name = "radioButtonEDI";
            this.radioButtonEDI.Size = new System.Drawing.Size(14, 13);
            this.radioButtonEDI.TabIndex = 0;
            this.radioButtonEDI.TabStop = true;
            this.radioButtonEDI.UseVisualStyleBackColor = true;
            // 
            // PasswordForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gray;
            this.ClientSize = new System.Drawing.Size(644, 243);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonFdefault);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelVer);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "PasswordForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "engineer Tool";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.PasswordForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEDI)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


    }
}
