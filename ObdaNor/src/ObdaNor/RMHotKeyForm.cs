/*
 * Shows a small Windows Forms dialog with one public button, CancelBut, which the constructor
 * builds and lays out through InitializeComponent; the button has no click handler or DialogResult
 * assigned here.
 */
using System.Windows.Forms;

namespace ObdaNor
{
    public class RMHotKeyForm:Form 
	{
        private System.ComponentModel.IContainer components;
        public Button CancelBut;

        public RMHotKeyForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 使用されているすべてのリソースをクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; CancelBut is released by base.Dispose
            // because it was added to Controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.CancelBut = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // CancelBut
            // 
            this.CancelBut.Location = new System.Drawing.Point(89, 221);
            this.CancelBut.Name = "CancelBut";
            this.CancelBut.Size = new System.Drawing.Size(119, 27);
            this.CancelBut.TabIndex = 0;
            this.CancelBut.Text = "button1";
            this.CancelBut.UseVisualStyleBackColor = true;
            // 
            // RMHotKeyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.CancelBut);
            this.Name = "RMHotKeyForm";
            this.Text = "RMHotKeyForm";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
