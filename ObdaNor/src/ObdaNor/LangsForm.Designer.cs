namespace ObdaNor
{
    partial class LangsForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panelLang;

        public System.Windows.Forms.PictureBox LangFrench;
        public System.Windows.Forms.PictureBox LangGerman;
        public System.Windows.Forms.PictureBox LangENG;
        public System.Windows.Forms.PictureBox LangSpanish;
        public System.Windows.Forms.PictureBox LangItali;
        public System.Windows.Forms.PictureBox LangPort;
        public System.Windows.Forms.PictureBox LangDutch;
        public System.Windows.Forms.PictureBox Langswidish;
        public System.Windows.Forms.PictureBox LangNO;
        public System.Windows.Forms.PictureBox LangAR;
        public System.Windows.Forms.PictureBox LangRU;
        public System.Windows.Forms.PictureBox LangKO;
        public System.Windows.Forms.PictureBox LangSC;
        public System.Windows.Forms.PictureBox LangTC;
        public System.Windows.Forms.PictureBox LangJap;
        public System.Windows.Forms.PictureBox LangPolish;
        public System.Windows.Forms.PictureBox LangTR;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelLang = new System.Windows.Forms.Panel();
            
            this.LangFrench = new System.Windows.Forms.PictureBox();
            this.LangGerman = new System.Windows.Forms.PictureBox();
            this.LangENG = new System.Windows.Forms.PictureBox();
            this.LangSpanish = new System.Windows.Forms.PictureBox();
            this.LangItali = new System.Windows.Forms.PictureBox();
            this.LangPort = new System.Windows.Forms.PictureBox();
            this.LangDutch = new System.Windows.Forms.PictureBox();
            this.Langswidish = new System.Windows.Forms.PictureBox();
            this.LangNO = new System.Windows.Forms.PictureBox();
            this.LangAR = new System.Windows.Forms.PictureBox();
            this.LangRU = new System.Windows.Forms.PictureBox();
            this.LangKO = new System.Windows.Forms.PictureBox();
            this.LangSC = new System.Windows.Forms.PictureBox();
            this.LangTC = new System.Windows.Forms.PictureBox();
            this.LangJap = new System.Windows.Forms.PictureBox();
            this.LangPolish = new System.Windows.Forms.PictureBox();
            this.LangTR = new System.Windows.Forms.PictureBox();

            this.panelLang.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LangPolish)).BeginInit(); 
            ((System.ComponentModel.ISupportInitialize)(this.LangTR)).BeginInit(); 
            ((System.ComponentModel.ISupportInitialize)(this.LangNO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LangAR)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LangRU)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LangKO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LangSC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LangTC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LangJap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LangPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LangDutch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Langswidish)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LangSpanish)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LangItali)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LangFrench)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LangGerman)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LangENG)).BeginInit();

            this.SuspendLayout();

            // panel1
            this.panel1.Location = new System.Drawing.Point(39, 31);
            this.panel1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(0, 0);
            this.panel1.TabIndex = 0;
            this.panel1.Visible = false;

            // panelLang
            this.panelLang.BackColor = System.Drawing.Color.White;
            this.panelLang.Controls.Add(this.LangPolish);
            this.panelLang.Controls.Add(this.LangTR);
            this.panelLang.Controls.Add(this.LangNO);
            this.panelLang.Controls.Add(this.LangAR);
            this.panelLang.Controls.Add(this.LangRU);
            this.panelLang.Controls.Add(this.LangKO);
            this.panelLang.Controls.Add(this.LangSC);
            this.panelLang.Controls.Add(this.LangTC);
            this.panelLang.Controls.Add(this.LangJap);
            this.panelLang.Controls.Add(this.LangPort);
            this.panelLang.Controls.Add(this.LangDutch);
            this.panelLang.Controls.Add(this.Langswidish);
            this.panelLang.Controls.Add(this.LangSpanish);
            this.panelLang.Controls.Add(this.LangItali);
            this.panelLang.Controls.Add(this.LangFrench);
            this.panelLang.Controls.Add(this.LangGerman);
            this.panelLang.Controls.Add(this.LangENG);
            this.panelLang.Location = new System.Drawing.Point(0, 1);
            this.panelLang.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panelLang.Name = "panelLang";
            this.panelLang.Size = new System.Drawing.Size(520, 565);
            this.panelLang.TabIndex = 1;

            // LangPolish
            this.LangPolish.BackgroundImage = global::ObdaNor.Properties.Resources.ico_lang_po_n;
            this.LangPolish.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.LangPolish.Location = new System.Drawing.Point(-1, 312);
            this.LangPolish.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LangPolish.Name = "LangPolish";
            this.LangPolish.Size = new System.Drawing.Size(260, 62);
            this.LangPolish.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.LangPolish.TabIndex = 16;
            this.LangPolish.TabStop = false;

            // LangTR
            this.LangTR.BackgroundImage = global::ObdaNor.Properties.Resources.ico_lang_tuk_n;
            this.LangTR.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.LangTR.Location = new System.Drawing.Point(260, 438);
            this.LangTR.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LangTR.Name = "LangTR";
            this.LangTR.Size = new System.Drawing.Size(260, 62);
            this.LangTR.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.LangTR.TabIndex = 15;
            this.LangTR.TabStop = false;

            // LangNO
            this.LangNO.BackgroundImage = global::ObdaNor.Properties.Resources.ico_lang_nor_n;
            this.LangNO.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.LangNO.Location = new System.Drawing.Point(259, 375);
            this.LangNO.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LangNO.Name = "LangNO";
            this.LangNO.Size = new System.Drawing.Size(260, 62);
            this.LangNO.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.LangNO.TabIndex = 14;
            this.LangNO.TabStop = false;

            // LangAR
            this.LangAR.BackgroundImage = global::ObdaNor.Properties.Resources.ico_lang_arb_n;
            this.LangAR.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.LangAR.Location = new System.Drawing.Point(259, 312);
            this.LangAR.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LangAR.Name = "LangAR";
            this.LangAR.Size = new System.Drawing.Size(260, 62);
            this.LangAR.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.LangAR.TabIndex = 13;
            this.LangAR.TabStop = false;

            // LangRU
            this.LangRU.BackgroundImage = global::ObdaNor.Properties.Resources.ico_lang_rus_n;
            this.LangRU.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.LangRU.Location = new System.Drawing.Point(260, 250);
            this.LangRU.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LangRU.Name = "LangRU";
            this.LangRU.Size = new System.Drawing.Size(260, 62);
            this.LangRU.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.LangRU.TabIndex = 12;
            this.LangRU.TabStop = false;

            // LangKO
            this.LangKO.BackgroundImage = global::ObdaNor.Properties.Resources.ico_lang_kr_n;
            this.LangKO.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.LangKO.Location = new System.Drawing.Point(259, 188);
            this.LangKO.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LangKO.Name = "LangKO";
            this.LangKO.Size = new System.Drawing.Size(260, 62);
            this.LangKO.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.LangKO.TabIndex = 11;
            this.LangKO.TabStop = false;

            // LangSC
            this.LangSC.BackgroundImage = global::ObdaNor.Properties.Resources.ico_lang_sc_n;
            this.LangSC.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.LangSC.Location = new System.Drawing.Point(259, 125);
            this.LangSC.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LangSC.Name = "LangSC";
            this.LangSC.Size = new System.Drawing.Size(260, 62);
            this.LangSC.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.LangSC.TabIndex = 10;
            this.LangSC.TabStop = false;

            // LangTC
            this.LangTC.BackgroundImage = global::ObdaNor.Properties.Resources.ico_lang_tc_n;
            this.LangTC.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.LangTC.Location = new System.Drawing.Point(260, 62);
            this.LangTC.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LangTC.Name = "LangTC";
            this.LangTC.Size = new System.Drawing.Size(260, 62);
            this.LangTC.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.LangTC.TabIndex = 9;
            this.LangTC.TabStop = false;

            // LangJap
            this.LangJap.BackgroundImage = global::ObdaNor.Properties.Resources.ico_lang_jp_n;
            this.LangJap.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.LangJap.Location = new System.Drawing.Point(260, 0);
            this.LangJap.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LangJap.Name = "LangJap";
            this.LangJap.Size = new System.Drawing.Size(260, 62);
            this.LangJap.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.LangJap.TabIndex = 8;
            this.LangJap.TabStop = false;

            // LangPort
            this.LangPort.BackgroundImage = global::ObdaNor.Properties.Resources.ico_lang_port_n;
            this.LangPort.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.LangPort.Location = new System.Drawing.Point(0, 500);
            this.LangPort.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LangPort.Name = "LangPort";
            this.LangPort.Size = new System.Drawing.Size(260, 62);
            this.LangPort.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.LangPort.TabIndex = 7;
            this.LangPort.TabStop = false;

            // LangDutch
            this.LangDutch.BackgroundImage = global::ObdaNor.Properties.Resources.ico_lang_ned_n;
            this.LangDutch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.LangDutch.Location = new System.Drawing.Point(0, 438);
            this.LangDutch.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LangDutch.Name = "LangDutch";
            this.LangDutch.Size = new System.Drawing.Size(260, 62);
            this.LangDutch.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.LangDutch.TabIndex = 6;
            this.LangDutch.TabStop = false;

            // Langswidish
            this.Langswidish.BackgroundImage = global::ObdaNor.Properties.Resources.ico_lang_swe_n;
            this.Langswidish.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Langswidish.Location = new System.Drawing.Point(0, 375);
            this.Langswidish.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Langswidish.Name = "Langswidish";
            this.Langswidish.Size = new System.Drawing.Size(260, 62);
            this.Langswidish.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.Langswidish.TabIndex = 5;
            this.Langswidish.TabStop = false;

            // LangSpanish
            this.LangSpanish.BackgroundImage = global::ObdaNor.Properties.Resources.ico_lang_es_n;
            this.LangSpanish.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.LangSpanish.Location = new System.Drawing.Point(0, 250);
            this.LangSpanish.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LangSpanish.Name = "LangSpanish";
            this.LangSpanish.Size = new System.Drawing.Size(260, 62);
            this.LangSpanish.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.LangSpanish.TabIndex = 4;
            this.LangSpanish.TabStop = false;

            // LangItali
            this.LangItali.BackgroundImage = global::ObdaNor.Properties.Resources.ico_lang_it_n;
            this.LangItali.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.LangItali.Location = new System.Drawing.Point(0, 188);
            this.LangItali.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LangItali.Name = "LangItali";
            this.LangItali.Size = new System.Drawing.Size(260, 62);
            this.LangItali.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.LangItali.TabIndex = 3;
            this.LangItali.TabStop = false;

            // LangFrench
            this.LangFrench.BackgroundImage = global::ObdaNor.Properties.Resources.ico_lang_fr_n;
            this.LangFrench.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.LangFrench.Location = new System.Drawing.Point(0, 125);
            this.LangFrench.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LangFrench.Name = "LangFrench";
            this.LangFrench.Size = new System.Drawing.Size(260, 62);
            this.LangFrench.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.LangFrench.TabIndex = 2;
            this.LangFrench.TabStop = false;

            // LangGerman
            this.LangGerman.BackgroundImage = global::ObdaNor.Properties.Resources.ico_lang_ger_n;
            this.LangGerman.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.LangGerman.Location = new System.Drawing.Point(0, 62);
            this.LangGerman.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LangGerman.Name = "LangGerman";
            this.LangGerman.Size = new System.Drawing.Size(260, 62);
            this.LangGerman.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.LangGerman.TabIndex = 1;
            this.LangGerman.TabStop = false;

            // LangENG
            this.LangENG.BackgroundImage = global::ObdaNor.Properties.Resources.ico_lang_eng_n;
            this.LangENG.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.LangENG.Location = new System.Drawing.Point(0, 0);
            this.LangENG.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LangENG.Name = "LangENG";
            this.LangENG.Size = new System.Drawing.Size(260, 62);
            this.LangENG.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.LangENG.TabIndex = 0;
            this.LangENG.TabStop = false;

            // LangsForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gray;
            this.ClientSize = new System.Drawing.Size(520, 568);
            this.Controls.Add(this.panelLang);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "LangsForm";
            this.Text = "Languages";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.LangsForm_Load);
            this.panelLang.ResumeLayout(false);
            this.panelLang.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LangPolish)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LangTR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LangNO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LangAR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LangRU)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LangKO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LangSC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LangTC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LangJap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LangPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LangDutch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Langswidish)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LangSpanish)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LangItali)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LangFrench)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LangGerman)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LangENG)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
