namespace ObdaNor
{
    partial class About_Dlg
    {
        /// <summary>
        /// 设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(About_Dlg));
            this.Label_SoftwareName = new System.Windows.Forms.Label();
            this.Label_Version = new System.Windows.Forms.Label();
            this.Label_Company = new System.Windows.Forms.Label();
            this.btn_OK = new System.Windows.Forms.Button();
            this.Label_Date = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Label_SoftwareName
            // 
            this.Label_SoftwareName.AutoSize = true;
            this.Label_SoftwareName.Location = new System.Drawing.Point(12, 9);
            this.Label_SoftwareName.Name = "Label_SoftwareName";
            this.Label_SoftwareName.Size = new System.Drawing.Size(65, 12);
            this.Label_SoftwareName.TabIndex = 0;
            this.Label_SoftwareName.Text = "SP12 System";
            // 
            // Label_Version
            // 
            this.Label_Version.AutoSize = true;
            this.Label_Version.Location = new System.Drawing.Point(82, 9);
            this.Label_Version.Name = "Label_Version";
            this.Label_Version.Size = new System.Drawing.Size(103, 12);
            this.Label_Version.TabIndex = 1;
            this.Label_Version.Text = "Version 0.0120 win7";
            // 
            // Label_Company
            // 
            this.Label_Company.AutoSize = true;
            this.Label_Company.Location = new System.Drawing.Point(14, 52);
            this.Label_Company.Name = "Label_Company";
            this.Label_Company.Size = new System.Drawing.Size(171, 12);
            this.Label_Company.TabIndex = 2;
            this.Label_Company.Text = "WelleRio Copyright (C) 2011";
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(102, 90);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 24);
            this.btn_OK.TabIndex = 3;
            this.btn_OK.Text = "OK";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.button1_Click);
            // 
            // Label_Date
            // 
            this.Label_Date.AutoSize = true;
            this.Label_Date.Location = new System.Drawing.Point(82, 30);
            this.Label_Date.Name = "Label_Date";
            this.Label_Date.Size = new System.Drawing.Size(111, 12);
            this.Label_Date.TabIndex = 4;
            this.Label_Date.Text = "Build Date: 2013-7-24";
            // 
            // About_Dlg
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(271, 126);
            this.ControlBox = false;
            this.Controls.Add(this.Label_Date);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.Label_Company);
            this.Controls.Add(this.Label_Version);
            this.Controls.Add(this.Label_SoftwareName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About_Dlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "About";
            this.Load += new System.EventHandler(this.About_Dlg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label Label_SoftwareName;
        private System.Windows.Forms.Label Label_Version;
        private System.Windows.Forms.Label Label_Company;
        public System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Label Label_Date;
    }
}
