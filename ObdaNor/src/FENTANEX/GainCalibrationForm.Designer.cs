namespace FENTANEX
{
    partial class GainCalibrationForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void SetupValueLabel(System.Windows.Forms.Label label, string name, int x, int y, int width, int tabIndex, string text)
        {
            label.AutoSize = true;
            label.BackColor = System.Drawing.Color.Transparent;
            label.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label.ForeColor = System.Drawing.Color.White;
            label.Location = new System.Drawing.Point(x, y);
            label.Name = name;
            label.Size = new System.Drawing.Size(width, 16);
            label.TabIndex = tabIndex;
            label.Text = text;
        }

        private void SetupPointButton(System.Windows.Forms.Button button, string name, int x, int y, int tabIndex)
        {
            button.BackColor = System.Drawing.Color.White;
            button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            button.Image = global::FENTANEX.Properties.Resources.S4_2_1;
            button.Location = new System.Drawing.Point(x, y);
            button.Name = name;
            button.Size = new System.Drawing.Size(50, 50);
            button.TabIndex = tabIndex;
            button.UseVisualStyleBackColor = false;
        }

        private void InitializeComponent()
        {
            this.buttonPCancel = new System.Windows.Forms.Button();
            this.labelGText = new System.Windows.Forms.Label();
            this.labelV12 = new System.Windows.Forms.Label();
            this.labelV11 = new System.Windows.Forms.Label();
            this.labelV10 = new System.Windows.Forms.Label();
            this.labelV9 = new System.Windows.Forms.Label();
            this.labelV8 = new System.Windows.Forms.Label();
            this.labelV7 = new System.Windows.Forms.Label();
            this.labelV6 = new System.Windows.Forms.Label();
            this.labelV5 = new System.Windows.Forms.Label();
            this.labelV4 = new System.Windows.Forms.Label();
            this.labelV3 = new System.Windows.Forms.Label();
            this.labelV2 = new System.Windows.Forms.Label();
            this.labelV1 = new System.Windows.Forms.Label();
            this.labelV16 = new System.Windows.Forms.Label();
            this.labelV15 = new System.Windows.Forms.Label();
            this.labelV14 = new System.Windows.Forms.Label();
            this.labelV13 = new System.Windows.Forms.Label();
            this.buttonGP16S = new System.Windows.Forms.Button();
            this.buttonGP15S = new System.Windows.Forms.Button();
            this.buttonGP14S = new System.Windows.Forms.Button();
            this.buttonGP13S = new System.Windows.Forms.Button();
            this.buttonGP12S = new System.Windows.Forms.Button();
            this.buttonGP11S = new System.Windows.Forms.Button();
            this.buttonGP10S = new System.Windows.Forms.Button();
            this.buttonGP9S = new System.Windows.Forms.Button();
            this.buttonGP8S = new System.Windows.Forms.Button();
            this.buttonGP7S = new System.Windows.Forms.Button();
            this.buttonGP6S = new System.Windows.Forms.Button();
            this.buttonGP5S = new System.Windows.Forms.Button();
            this.buttonGP4S = new System.Windows.Forms.Button();
            this.buttonGP3S = new System.Windows.Forms.Button();
            this.buttonGP2S = new System.Windows.Forms.Button();
            this.buttonGP1S = new System.Windows.Forms.Button();
            this.pictureBox1G = new System.Windows.Forms.PictureBox();
            this.labelAllData = new System.Windows.Forms.Label();
            this.buttonPSave = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1G)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonPCancel
            // 
            this.buttonPCancel.BackColor = System.Drawing.Color.Transparent;
            this.buttonPCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonPCancel.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.buttonPCancel.ForeColor = System.Drawing.Color.Black;
            this.buttonPCancel.Location = new System.Drawing.Point(162, 55);
            this.buttonPCancel.Name = "buttonPCancel";
            this.buttonPCancel.Size = new System.Drawing.Size(119, 34);
            this.buttonPCancel.TabIndex = 176;
            this.buttonPCancel.Text = "取消";
            this.buttonPCancel.UseVisualStyleBackColor = false;
            // 
            // labelGText
            // 
            this.labelGText.AutoSize = true;
            this.labelGText.BackColor = System.Drawing.Color.Transparent;
            this.labelGText.Location = new System.Drawing.Point(29, 27);
            this.labelGText.Name = "labelGText";
            this.labelGText.Size = new System.Drawing.Size(285, 12);
            this.labelGText.TabIndex = 175;
            this.labelGText.Text = "點選目標點,當顯示\"設定完畢\" 後再移動至其他校正點";
            this.labelGText.Visible = false;
            // 
            // value labels
            // 
            SetupValueLabel(this.labelV12, "labelV12", 153, 231, 46, 219, "Text12");
            SetupValueLabel(this.labelV11, "labelV11", 153, 210, 45, 218, "Text11");
            SetupValueLabel(this.labelV10, "labelV10", 153, 187, 46, 217, "Text10");
            SetupValueLabel(this.labelV9, "labelV9", 115, 231, 39, 216, "Text9");
            SetupValueLabel(this.labelV8, "labelV8", 115, 210, 39, 215, "Text8");
            SetupValueLabel(this.labelV7, "labelV7", 115, 187, 39, 214, "Text7");
            SetupValueLabel(this.labelV6, "labelV6", 77, 231, 39, 213, "Text6");
            SetupValueLabel(this.labelV5, "labelV5", 77, 210, 39, 212, "Text5");
            SetupValueLabel(this.labelV4, "labelV4", 77, 187, 39, 211, "Text4");
            SetupValueLabel(this.labelV3, "labelV3", 39, 231, 39, 210, "Text3");
            SetupValueLabel(this.labelV2, "labelV2", 39, 210, 39, 209, "Text2");
            SetupValueLabel(this.labelV1, "labelV1", 39, 187, 39, 208, "Text1");
            SetupValueLabel(this.labelV16, "labelV16", 235, 187, 46, 223, "Text16");
            SetupValueLabel(this.labelV15, "labelV15", 197, 231, 46, 222, "Text15");
            SetupValueLabel(this.labelV14, "labelV14", 197, 210, 46, 221, "Text14");
            SetupValueLabel(this.labelV13, "labelV13", 197, 187, 46, 220, "Text13");
            // 
            // point buttons
            // 
            SetupPointButton(this.buttonGP16S, "buttonGP16S", 209, 372, 239);
            SetupPointButton(this.buttonGP15S, "buttonGP15S", 153, 372, 238);
            SetupPointButton(this.buttonGP14S, "buttonGP14S", 97, 372, 237);
            SetupPointButton(this.buttonGP13S, "buttonGP13S", 41, 372, 236);
            SetupPointButton(this.buttonGP12S, "buttonGP12S", 321, 316, 235);
            SetupPointButton(this.buttonGP11S, "buttonGP11S", 265, 316, 234);
            SetupPointButton(this.buttonGP10S, "buttonGP10S", 209, 316, 233);
            SetupPointButton(this.buttonGP9S, "buttonGP9S", 153, 316, 232);
            SetupPointButton(this.buttonGP8S, "buttonGP8S", 97, 316, 231);
            SetupPointButton(this.buttonGP7S, "buttonGP7S", 41, 316, 230);
            SetupPointButton(this.buttonGP6S, "buttonGP6S", 321, 260, 229);
            SetupPointButton(this.buttonGP5S, "buttonGP5S", 265, 260, 228);
            SetupPointButton(this.buttonGP4S, "buttonGP4S", 209, 260, 227);
            SetupPointButton(this.buttonGP3S, "buttonGP3S", 153, 260, 226);
            SetupPointButton(this.buttonGP2S, "buttonGP2S", 97, 260, 225);
            SetupPointButton(this.buttonGP1S, "buttonGP1S", 41, 260, 224);
            // 
            // pictureBox1G
            // 
            this.pictureBox1G.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.pictureBox1G.Location = new System.Drawing.Point(217, 95);
            this.pictureBox1G.Name = "pictureBox1G";
            this.pictureBox1G.Size = new System.Drawing.Size(64, 64);
            this.pictureBox1G.TabIndex = 174;
            this.pictureBox1G.TabStop = false;
            this.pictureBox1G.Visible = false;
            // 
            // labelAllData
            // 
            SetupValueLabel(this.labelAllData, "labelAllData", 42, 163, 62, 240, "All Data :");
            this.labelAllData.Visible = false;
            // 
            // buttonPSave
            // 
            this.buttonPSave.BackColor = System.Drawing.Color.Transparent;
            this.buttonPSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonPSave.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.buttonPSave.ForeColor = System.Drawing.Color.Black;
            this.buttonPSave.Location = new System.Drawing.Point(287, 55);
            this.buttonPSave.Name = "buttonPSave";
            this.buttonPSave.Size = new System.Drawing.Size(119, 34);
            this.buttonPSave.TabIndex = 241;
            this.buttonPSave.Text = "確認";
            this.buttonPSave.UseVisualStyleBackColor = false;
            // 
            // GainCalibrationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gray;
            this.ClientSize = new System.Drawing.Size(619, 437);
            this.Controls.Add(this.buttonPSave);
            this.Controls.Add(this.labelAllData);
            this.Controls.Add(this.buttonGP16S);
            this.Controls.Add(this.buttonGP15S);
            this.Controls.Add(this.buttonGP14S);
            this.Controls.Add(this.buttonGP13S);
            this.Controls.Add(this.buttonGP12S);
            this.Controls.Add(this.buttonGP11S);
            this.Controls.Add(this.buttonGP10S);
            this.Controls.Add(this.buttonGP9S);
            this.Controls.Add(this.buttonGP8S);
            this.Controls.Add(this.buttonGP7S);
            this.Controls.Add(this.buttonGP6S);
            this.Controls.Add(this.buttonGP5S);
            this.Controls.Add(this.buttonGP4S);
            this.Controls.Add(this.buttonGP3S);
            this.Controls.Add(this.buttonGP2S);
            this.Controls.Add(this.buttonGP1S);
            this.Controls.Add(this.labelV16);
            this.Controls.Add(this.labelV15);
            this.Controls.Add(this.labelV14);
            this.Controls.Add(this.labelV13);
            this.Controls.Add(this.labelV12);
            this.Controls.Add(this.labelV11);
            this.Controls.Add(this.labelV10);
            this.Controls.Add(this.labelV9);
            this.Controls.Add(this.labelV8);
            this.Controls.Add(this.labelV7);
            this.Controls.Add(this.labelV6);
            this.Controls.Add(this.labelV5);
            this.Controls.Add(this.labelV4);
            this.Controls.Add(this.labelV3);
            this.Controls.Add(this.labelV2);
            this.Controls.Add(this.labelV1);
            this.Controls.Add(this.buttonPCancel);
            this.Controls.Add(this.labelGText);
            this.Controls.Add(this.pictureBox1G);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "GainCalibrationForm";
            this.Text = "LaserCalibration";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.GainCalibrationForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1G)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
