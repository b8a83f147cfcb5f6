namespace ObdaNor
{
    partial class TInstallForm
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TInstallForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.picturePreviewBox = new System.Windows.Forms.PictureBox();
            this.buttonDarkness = new System.Windows.Forms.Button();
            this.buttonP3 = new System.Windows.Forms.Button();
            this.buttonP4 = new System.Windows.Forms.Button();
            this.buttonP2 = new System.Windows.Forms.Button();
            this.buttonP1 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonIPreview = new System.Windows.Forms.Button();
            this.buttonICancel = new System.Windows.Forms.Button();
            this.buttonBrightness = new System.Windows.Forms.Button();
            this.buttonAuto = new System.Windows.Forms.Button();
            this.pictureBG = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picturePreviewBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBG)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.picturePreviewBox);
            this.panel1.Controls.Add(this.buttonDarkness);
            this.panel1.Controls.Add(this.buttonP3);
            this.panel1.Controls.Add(this.buttonP4);
            this.panel1.Controls.Add(this.buttonP2);
            this.panel1.Controls.Add(this.buttonP1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.buttonIPreview);
            this.panel1.Controls.Add(this.buttonICancel);
            this.panel1.Controls.Add(this.buttonBrightness);
            this.panel1.Controls.Add(this.buttonAuto);
            this.panel1.Controls.Add(this.pictureBG);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1000, 400);
            this.panel1.TabIndex = 1;
            // 
            // picturePreviewBox
            // 
            this.picturePreviewBox.BackColor = System.Drawing.Color.Black;
            this.picturePreviewBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picturePreviewBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picturePreviewBox.Location = new System.Drawing.Point(215, 6);
            this.picturePreviewBox.Name = "picturePreviewBox";
            this.picturePreviewBox.Size = new System.Drawing.Size(640, 360);
            this.picturePreviewBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picturePreviewBox.TabIndex = 15;
            this.picturePreviewBox.TabStop = false;
            // 
            // buttonDarkness
            // 
            this.buttonDarkness.BackgroundImage = global::ObdaNor.Properties.Resources.ins_ico_drk_n;
            this.buttonDarkness.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonDarkness.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDarkness.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDarkness.ForeColor = System.Drawing.Color.White;
            this.buttonDarkness.Location = new System.Drawing.Point(47, 211);
            this.buttonDarkness.Margin = new System.Windows.Forms.Padding(0);
            this.buttonDarkness.Name = "buttonDarkness";
            this.buttonDarkness.Size = new System.Drawing.Size(250, 30);
            this.buttonDarkness.TabIndex = 17;
            this.buttonDarkness.Text = "   Darkness";
            this.buttonDarkness.UseVisualStyleBackColor = true;
            // 
            // buttonP3
            // 
            this.buttonP3.BackgroundImage = global::ObdaNor.Properties.Resources.ins_ico_p3_p;
            this.buttonP3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonP3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonP3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonP3.Location = new System.Drawing.Point(119, 333);
            this.buttonP3.Margin = new System.Windows.Forms.Padding(0);
            this.buttonP3.Name = "buttonP3";
            this.buttonP3.Size = new System.Drawing.Size(51, 30);
            this.buttonP3.TabIndex = 23;
            this.buttonP3.UseVisualStyleBackColor = true;
            // 
            // buttonP4
            // 
            this.buttonP4.BackgroundImage = global::ObdaNor.Properties.Resources.ins_ico_p4_p;
            this.buttonP4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonP4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonP4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonP4.Location = new System.Drawing.Point(48, 333);
            this.buttonP4.Margin = new System.Windows.Forms.Padding(0);
            this.buttonP4.Name = "buttonP4";
            this.buttonP4.Size = new System.Drawing.Size(51, 30);
            this.buttonP4.TabIndex = 22;
            this.buttonP4.UseVisualStyleBackColor = true;
            // 
            // buttonP2
            // 
            this.buttonP2.BackgroundImage = global::ObdaNor.Properties.Resources.ins_ico_p2_p;
            this.buttonP2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonP2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonP2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonP2.Location = new System.Drawing.Point(119, 296);
            this.buttonP2.Margin = new System.Windows.Forms.Padding(0);
            this.buttonP2.Name = "buttonP2";
            this.buttonP2.Size = new System.Drawing.Size(51, 30);
            this.buttonP2.TabIndex = 21;
            this.buttonP2.UseVisualStyleBackColor = true;
            // 
            // buttonP1
            // 
            this.buttonP1.BackgroundImage = global::ObdaNor.Properties.Resources.ins_ico_p1_p;
            this.buttonP1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonP1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonP1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonP1.Location = new System.Drawing.Point(48, 296);
            this.buttonP1.Margin = new System.Windows.Forms.Padding(0);
            this.buttonP1.Name = "buttonP1";
            this.buttonP1.Size = new System.Drawing.Size(51, 30);
            this.buttonP1.TabIndex = 20;
            this.buttonP1.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(9, 260);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(192, 18);
            this.label2.TabIndex = 19;
            this.label2.Text = "Touch Area Setting";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(9, 101);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(192, 18);
            this.label1.TabIndex = 18;
            this.label1.Text = "Ambient light mode";
            // 
            // buttonIPreview
            // 
            this.buttonIPreview.BackgroundImage = global::ObdaNor.Properties.Resources.ins_ico_prev_n;
            this.buttonIPreview.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonIPreview.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonIPreview.Location = new System.Drawing.Point(119, 49);
            this.buttonIPreview.Margin = new System.Windows.Forms.Padding(0);
            this.buttonIPreview.Name = "buttonIPreview";
            this.buttonIPreview.Size = new System.Drawing.Size(72, 30);
            this.buttonIPreview.TabIndex = 16;
            this.buttonIPreview.UseVisualStyleBackColor = true;
            this.buttonIPreview.Visible = false;
            // 
            // buttonICancel
            // 
            this.buttonICancel.BackgroundImage = global::ObdaNor.Properties.Resources.ins_ico_cls_h;
            this.buttonICancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonICancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonICancel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonICancel.Location = new System.Drawing.Point(12, 49);
            this.buttonICancel.Margin = new System.Windows.Forms.Padding(0);
            this.buttonICancel.Name = "buttonICancel";
            this.buttonICancel.Size = new System.Drawing.Size(72, 30);
            this.buttonICancel.TabIndex = 14;
            this.buttonICancel.Text = "Close";
            this.buttonICancel.UseVisualStyleBackColor = true;
            // 
            // buttonBrightness
            // 
            this.buttonBrightness.BackgroundImage = global::ObdaNor.Properties.Resources.ins_ico_btns_n;
            this.buttonBrightness.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonBrightness.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBrightness.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonBrightness.ForeColor = System.Drawing.Color.White;
            this.buttonBrightness.Location = new System.Drawing.Point(47, 172);
            this.buttonBrightness.Margin = new System.Windows.Forms.Padding(0);
            this.buttonBrightness.Name = "buttonBrightness";
            this.buttonBrightness.Size = new System.Drawing.Size(250, 30);
            this.buttonBrightness.TabIndex = 13;
            this.buttonBrightness.Text = "     Brightness";
            this.buttonBrightness.UseVisualStyleBackColor = true;
            // 
            // buttonAuto
            // 
            this.buttonAuto.BackColor = System.Drawing.Color.Transparent;
            this.buttonAuto.BackgroundImage = global::ObdaNor.Properties.Resources.ins_ico_auto_p;
            this.buttonAuto.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonAuto.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAuto.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonAuto.ForeColor = System.Drawing.Color.White;
            this.buttonAuto.Location = new System.Drawing.Point(47, 133);
            this.buttonAuto.Margin = new System.Windows.Forms.Padding(0);
            this.buttonAuto.Name = "buttonAuto";
            this.buttonAuto.Size = new System.Drawing.Size(250, 30);
            this.buttonAuto.TabIndex = 12;
            this.buttonAuto.Text = "   Auto";
            this.buttonAuto.UseVisualStyleBackColor = false;
            // 
            // pictureBG
            // 
            this.pictureBG.BackColor = System.Drawing.Color.White;
            this.pictureBG.Location = new System.Drawing.Point(207, 0);
            this.pictureBG.Name = "pictureBG";
            this.pictureBG.Size = new System.Drawing.Size(655, 376);
            this.pictureBG.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBG.TabIndex = 4;
            this.pictureBG.TabStop = false;
            // 
            // TInstallForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gray;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(1018, 456);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "TInstallForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Installation";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.TInstallForm_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picturePreviewBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBG)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        public System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.PictureBox picturePreviewBox;
        public System.Windows.Forms.Button buttonICancel;
        public System.Windows.Forms.Button buttonBrightness;
        public System.Windows.Forms.Button buttonAuto;
        private System.Windows.Forms.PictureBox pictureBG;
        public System.Windows.Forms.Button buttonDarkness;
        public System.Windows.Forms.Button buttonIPreview;
        public System.Windows.Forms.Button buttonP1;
        public System.Windows.Forms.Button buttonP3;
        public System.Windows.Forms.Button buttonP4;
        public System.Windows.Forms.Button buttonP2;
        public System.Windows.Forms.Label label2;
        public System.Windows.Forms.Label label1;

    }
}
