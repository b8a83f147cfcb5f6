namespace FENTANEX
{
    public partial class TInstallForm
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
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TInstallForm));
            this.timershow = new System.Windows.Forms.Timer(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.pictureBoxNG3 = new System.Windows.Forms.PictureBox();
            this.pictureBoxNG2 = new System.Windows.Forms.PictureBox();
            this.pictureBoxNG = new System.Windows.Forms.PictureBox();
            this.pictureBoxOK = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBoxlight = new System.Windows.Forms.PictureBox();
            this.pictureBoxdark = new System.Windows.Forms.PictureBox();
            this.labelExposure = new System.Windows.Forms.Label();
            this.ExposuretrackBar = new System.Windows.Forms.TrackBar();
            this.buttonP8 = new System.Windows.Forms.Button();
            this.buttonP7 = new System.Windows.Forms.Button();
            this.buttonP6 = new System.Windows.Forms.Button();
            this.buttonP5 = new System.Windows.Forms.Button();
            this.picturePreviewBox = new System.Windows.Forms.PictureBox();
            this.buttonP3 = new System.Windows.Forms.Button();
            this.buttonP4 = new System.Windows.Forms.Button();
            this.buttonP2 = new System.Windows.Forms.Button();
            this.buttonP1 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonICancel = new System.Windows.Forms.Button();
            this.pictureBG = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNG3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNG2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNG)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOK)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxlight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxdark)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ExposuretrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picturePreviewBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBG)).BeginInit();
            this.SuspendLayout();
            // 
            // timershow
            // 
            this.timershow.Interval = 5;
            this.timershow.Tick += new System.EventHandler(this.timershow_Tick);
            //
            //timer1
            this.timer1.Interval = 20;
            // 
            // pictureBoxNG3
            // 
            this.pictureBoxNG3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBoxNG3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxNG3.Location = new System.Drawing.Point(725, 431);
            this.pictureBoxNG3.Name = "pictureBoxNG3";
            this.pictureBoxNG3.Size = new System.Drawing.Size(160, 120);
            this.pictureBoxNG3.TabIndex = 6;
            this.pictureBoxNG3.TabStop = false;
            this.pictureBoxNG3.Visible = false;
            // 
            // pictureBoxNG2
            // 
            this.pictureBoxNG2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBoxNG2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxNG2.Location = new System.Drawing.Point(534, 431);
            this.pictureBoxNG2.Name = "pictureBoxNG2";
            this.pictureBoxNG2.Size = new System.Drawing.Size(160, 120);
            this.pictureBoxNG2.TabIndex = 5;
            this.pictureBoxNG2.TabStop = false;
            this.pictureBoxNG2.Visible = false;
            // 
            // pictureBoxNG
            // 
            this.pictureBoxNG.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBoxNG.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxNG.Location = new System.Drawing.Point(343, 431);
            this.pictureBoxNG.Name = "pictureBoxNG";
            this.pictureBoxNG.Size = new System.Drawing.Size(160, 120);
            this.pictureBoxNG.TabIndex = 4;
            this.pictureBoxNG.TabStop = false;
            this.pictureBoxNG.Visible = false;
            // 
            // pictureBoxOK
            // 
            this.pictureBoxOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxOK.BackgroundImage")));
            this.pictureBoxOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBoxOK.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxOK.Location = new System.Drawing.Point(153, 431);
            this.pictureBoxOK.Name = "pictureBoxOK";
            this.pictureBoxOK.Size = new System.Drawing.Size(160, 120);
            this.pictureBoxOK.TabIndex = 3;
            this.pictureBoxOK.TabStop = false;
            this.pictureBoxOK.Visible = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.pictureBoxlight);
            this.panel1.Controls.Add(this.pictureBoxdark);
            this.panel1.Controls.Add(this.labelExposure);
            this.panel1.Controls.Add(this.ExposuretrackBar);
            this.panel1.Controls.Add(this.buttonP8);
            this.panel1.Controls.Add(this.buttonP7);
            this.panel1.Controls.Add(this.buttonP6);
            this.panel1.Controls.Add(this.buttonP5);
            this.panel1.Controls.Add(this.picturePreviewBox);
            this.panel1.Controls.Add(this.buttonP3);
            this.panel1.Controls.Add(this.buttonP4);
            this.panel1.Controls.Add(this.buttonP2);
            this.panel1.Controls.Add(this.buttonP1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.buttonICancel);
            this.panel1.Controls.Add(this.pictureBG);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1000, 413);
            this.panel1.TabIndex = 2;
            // 
            // pictureBoxlight
            // 
            this.pictureBoxlight.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxlight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxlight.Image = global::FENTANEX.Properties.Resources.light3;
            this.pictureBoxlight.Location = new System.Drawing.Point(158, 183);
            this.pictureBoxlight.Name = "pictureBoxlight";
            this.pictureBoxlight.Size = new System.Drawing.Size(34, 47);
            this.pictureBoxlight.TabIndex = 33;
            this.pictureBoxlight.TabStop = false;
            // 
            // pictureBoxdark
            // 
            this.pictureBoxdark.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxdark.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxdark.Image = global::FENTANEX.Properties.Resources.dark3;
            this.pictureBoxdark.Location = new System.Drawing.Point(20, 183);
            this.pictureBoxdark.Name = "pictureBoxdark";
            this.pictureBoxdark.Size = new System.Drawing.Size(34, 47);
            this.pictureBoxdark.TabIndex = 32;
            this.pictureBoxdark.TabStop = false;
            // 
            // labelExposure
            // 
            this.labelExposure.AutoSize = true;
            this.labelExposure.BackColor = System.Drawing.Color.Transparent;
            this.labelExposure.Font = new System.Drawing.Font("Arial",14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelExposure.ForeColor = System.Drawing.Color.White;
            this.labelExposure.Location = new System.Drawing.Point(9, 139);
            this.labelExposure.Name = "labelExposure";
            this.labelExposure.Size = new System.Drawing.Size(21, 22);
            this.labelExposure.TabIndex = 31;
            this.labelExposure.Text = "4";
            this.labelExposure.Visible = false;
            // 
            // ExposuretrackBar
            // 
            this.ExposuretrackBar.AutoSize = false;
            this.ExposuretrackBar.BackColor = System.Drawing.Color.White;
            this.ExposuretrackBar.LargeChange = 1;
            this.ExposuretrackBar.Location = new System.Drawing.Point(41, 139);
            this.ExposuretrackBar.Maximum = 7;
            this.ExposuretrackBar.Minimum = 1;
            this.ExposuretrackBar.Name = "ExposuretrackBar";
            this.ExposuretrackBar.Size = new System.Drawing.Size(150, 36);
            this.ExposuretrackBar.TabIndex = 30;
            this.ExposuretrackBar.TabStop = false;
            this.ExposuretrackBar.Value = 4;
            // 
            // buttonP8
            // 
            this.buttonP8.BackgroundImage = global::FENTANEX.Properties.Resources.off;
            this.buttonP8.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonP8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonP8.Font = new System.Drawing.Font("Arial",9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonP8.Location = new System.Drawing.Point(13, 323);
            this.buttonP8.Margin = new System.Windows.Forms.Padding(0);
            this.buttonP8.Name = "buttonP8";
            this.buttonP8.Size = new System.Drawing.Size(43, 43);
            this.buttonP8.TabIndex = 27;
            this.buttonP8.Text = "8";
            this.buttonP8.UseVisualStyleBackColor = true;
            // 
            // buttonP7
            // 
            this.buttonP7.BackgroundImage = global::FENTANEX.Properties.Resources.off;
            this.buttonP7.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonP7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonP7.Font = new System.Drawing.Font("Arial",9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonP7.Location = new System.Drawing.Point(12, 369);
            this.buttonP7.Margin = new System.Windows.Forms.Padding(0);
            this.buttonP7.Name = "buttonP7";
            this.buttonP7.Size = new System.Drawing.Size(43, 43);
            this.buttonP7.TabIndex = 26;
            this.buttonP7.Text = "7";
            this.buttonP7.UseVisualStyleBackColor = true;
            // 
            // buttonP6
            // 
            this.buttonP6.BackgroundImage = global::FENTANEX.Properties.Resources.off;
            this.buttonP6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonP6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonP6.Font = new System.Drawing.Font("Arial",9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonP6.Location = new System.Drawing.Point(72, 369);
            this.buttonP6.Margin = new System.Windows.Forms.Padding(0);
            this.buttonP6.Name = "buttonP6";
            this.buttonP6.Size = new System.Drawing.Size(43, 43);
            this.buttonP6.TabIndex = 25;
            this.buttonP6.Text = "6";
            this.buttonP6.UseVisualStyleBackColor = true;
            // 
            // buttonP5
            // 
            this.buttonP5.BackgroundImage = global::FENTANEX.Properties.Resources.off;
            this.buttonP5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonP5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonP5.Font = new System.Drawing.Font("Arial",9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonP5.Location = new System.Drawing.Point(140, 369);
            this.buttonP5.Margin = new System.Windows.Forms.Padding(0);
            this.buttonP5.Name = "buttonP5";
            this.buttonP5.Size = new System.Drawing.Size(43, 43);
            this.buttonP5.TabIndex = 24;
            this.buttonP5.Text = "5";
            this.buttonP5.UseVisualStyleBackColor = true;
            // 
            // picturePreviewBox
            // 
            this.picturePreviewBox.BackColor = System.Drawing.Color.Black;
            this.picturePreviewBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picturePreviewBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picturePreviewBox.Enabled = false;
            this.picturePreviewBox.Location = new System.Drawing.Point(215, 6);
            this.picturePreviewBox.Name = "picturePreviewBox";
            this.picturePreviewBox.Size = new System.Drawing.Size(640, 360);
            this.picturePreviewBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picturePreviewBox.TabIndex = 15;
            this.picturePreviewBox.TabStop = false;
            // 
            // buttonP3
            // 
            this.buttonP3.BackgroundImage = global::FENTANEX.Properties.Resources.off;
            this.buttonP3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonP3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonP3.Font = new System.Drawing.Font("Arial",9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonP3.Location = new System.Drawing.Point(140, 273);
            this.buttonP3.Margin = new System.Windows.Forms.Padding(0);
            this.buttonP3.Name = "buttonP3";
            this.buttonP3.Size = new System.Drawing.Size(43, 43);
            this.buttonP3.TabIndex = 23;
            this.buttonP3.Text = "3";
            this.buttonP3.UseVisualStyleBackColor = true;
            // 
            // buttonP4
            // 
            this.buttonP4.BackgroundImage = global::FENTANEX.Properties.Resources.off;
            this.buttonP4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonP4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonP4.Font = new System.Drawing.Font("Arial",9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonP4.Location = new System.Drawing.Point(140, 323);
            this.buttonP4.Margin = new System.Windows.Forms.Padding(0);
            this.buttonP4.Name = "buttonP4";
            this.buttonP4.Size = new System.Drawing.Size(43, 43);
            this.buttonP4.TabIndex = 22;
            this.buttonP4.Text = "4";
            this.buttonP4.UseVisualStyleBackColor = true;
            // 
            // buttonP2
            // 
            this.buttonP2.BackgroundImage = global::FENTANEX.Properties.Resources.off;
            this.buttonP2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonP2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonP2.Font = new System.Drawing.Font("Arial",9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonP2.Location = new System.Drawing.Point(72, 273);
            this.buttonP2.Margin = new System.Windows.Forms.Padding(0);
            this.buttonP2.Name = "buttonP2";
            this.buttonP2.Size = new System.Drawing.Size(43, 43);
            this.buttonP2.TabIndex = 21;
            this.buttonP2.Text = "2";
            this.buttonP2.UseVisualStyleBackColor = true;
            // 
            // buttonP1
            // 
            this.buttonP1.BackgroundImage = global::FENTANEX.Properties.Resources.off;
            this.buttonP1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonP1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonP1.Font = new System.Drawing.Font("Arial",9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonP1.Location = new System.Drawing.Point(13, 273);
            this.buttonP1.Margin = new System.Windows.Forms.Padding(0);
            this.buttonP1.Name = "buttonP1";
            this.buttonP1.Size = new System.Drawing.Size(43, 43);
            this.buttonP1.TabIndex = 20;
            this.buttonP1.Text = "1";
            this.buttonP1.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Arial",12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(10, 246);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(192, 18);
            this.label2.TabIndex = 19;
            this.label2.Text = "Touch Area Setting";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Arial",12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(9, 101);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(192, 18);
            this.label1.TabIndex = 18;
            this.label1.Text = "Ambient light mode";
            // 
            // buttonICancel
            // 
            this.buttonICancel.BackgroundImage = global::FENTANEX.Properties.Resources.close_off2;
            this.buttonICancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonICancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonICancel.Font = new System.Drawing.Font("Arial",9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonICancel.Location = new System.Drawing.Point(12, 49);
            this.buttonICancel.Margin = new System.Windows.Forms.Padding(0);
            this.buttonICancel.Name = "buttonICancel";
            this.buttonICancel.Size = new System.Drawing.Size(72, 30);
            this.buttonICancel.TabIndex = 14;
            this.buttonICancel.Text = "Close";
            this.buttonICancel.UseVisualStyleBackColor = true;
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
            this.ClientSize = new System.Drawing.Size(1024, 567);
            this.Controls.Add(this.pictureBoxNG3);
            this.Controls.Add(this.pictureBoxNG2);
            this.Controls.Add(this.pictureBoxNG);
            this.Controls.Add(this.pictureBoxOK);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "TInstallForm";
            this.Opacity = 0D;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Installation";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.TInstallForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNG3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNG2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNG)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOK)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxlight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxdark)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ExposuretrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picturePreviewBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBG)).EndInit();
            this.ResumeLayout(false);
        }
        public System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.PictureBox picturePreviewBox;
        public System.Windows.Forms.Button buttonP3;
        public System.Windows.Forms.Button buttonP4;
        public System.Windows.Forms.Button buttonP2;
        public System.Windows.Forms.Button buttonP1;
        public System.Windows.Forms.Label label2;
        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.Button buttonICancel;
        private System.Windows.Forms.PictureBox pictureBG;
        private System.Windows.Forms.Timer timershow;
        public System.Windows.Forms.Button buttonP6;
        public System.Windows.Forms.Button buttonP5;
        public System.Windows.Forms.Button buttonP8;
        public System.Windows.Forms.Button buttonP7;
        public System.Windows.Forms.Timer timer1;
        public System.Windows.Forms.TrackBar ExposuretrackBar;
        public System.Windows.Forms.Label labelExposure;
        private System.Windows.Forms.PictureBox pictureBoxNG;
        private System.Windows.Forms.PictureBox pictureBoxNG2;
        private System.Windows.Forms.PictureBox pictureBoxNG3;
        public System.Windows.Forms.PictureBox pictureBoxOK;
        public System.Windows.Forms.PictureBox pictureBoxdark;
        public System.Windows.Forms.PictureBox pictureBoxlight;
    }
}
