namespace ObdaNor
{
    partial class FormLOG
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.TextBox textBoxlog;
        private System.Windows.Forms.Button button1;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            textBoxlog = new System.Windows.Forms.TextBox();
            button1 = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // textBoxlog
            // 
            textBoxlog.Location = new System.Drawing.Point(12, 21);
            textBoxlog.Multiline = true;
            textBoxlog.Name = "textBoxlog";
            textBoxlog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            textBoxlog.Size = new System.Drawing.Size(747, 212);
            textBoxlog.TabIndex = 0;
            // 
            // button1
            // 
            button1.Location = new System.Drawing.Point(18, 242);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(110, 35);
            button1.TabIndex = 1;
            button1.Text = "clear";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // FormLOG
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(784, 286);
            Controls.Add(button1);
            Controls.Add(textBoxlog);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            Name = "FormLOG";
            Text = "UARTLOG";
            TopMost = true;
            Load += new System.EventHandler(this.FormLOG_Load);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion


    }
}
