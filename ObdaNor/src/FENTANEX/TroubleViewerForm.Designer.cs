using System;
using System.Windows.Forms;
using System.Drawing;
using System.Media;

namespace FENTANEX
{
    public partial class TroubleViewerForm : Form
    {
        private int displaypercent;
        private System.ComponentModel.IContainer components = null;
        public Panel panel1;
        public Label label1;
        public PictureBox picturePreviewBox;
        public Button buttonCancel;
        private PictureBox pictureBG;
        public Timer timer1;
        public Timer timershow;
        public TrackBar ExposuretrackBar;
        public PictureBox pictureBoxOK;
        public PictureBox pictureBoxNG;
        public PictureBox pictureBoxNG2;
        public PictureBox pictureBoxNG3;
        public PictureBox pictureBoxlight;
        public PictureBox pictureBoxdark;


        public TroubleViewerForm()
		{
			InitializeComponent();

		}

        private void TroubleViewerForm_Load(object sender, EventArgs e)


        {

            Graphics g = this.CreateGraphics();
            float dpiX = g.DpiX;
            float dpiY = g.DpiY;
            g.Dispose();

            label1.Location = new Point(0, 103);
            buttonCancel.Size = new Size(72, 30);
            buttonCancel.Location = new Point(12, 49);

            float scalewh2 = (float)0.7;
            if (Screen.PrimaryScreen.Bounds.Width <= 800 || Screen.PrimaryScreen.Bounds.Height <= 600)
            {
             if (Screen.PrimaryScreen.Bounds.Width <= 1280 && Screen.PrimaryScreen.Bounds.Height <= 480)
                if (Screen.PrimaryScreen.Bounds.Width <= 900)
                {
                    pictureBG.Size = new Size(480, 400);
                    picturePreviewBox.Size = new Size((int)(640 * scalewh2), (int)(360 * scalewh2));
                    panel1.Size = new Size(Screen.PrimaryScreen.Bounds.Width, 400);
                    pictureBG.Location = new Point(Screen.PrimaryScreen.Bounds.Width - pictureBG.Width + 1, 0);
                    picturePreviewBox.Location = new Point(panel1.Width - pictureBG.Width + (pictureBG.Width - picturePreviewBox.Width) / 2, (pictureBG.Height - picturePreviewBox.Height) / 2);
                


                }
                else
                 {
                    pictureBG.Size = new Size(960, 400);
                    picturePreviewBox.Size = new Size((int)(640 * scalewh2), (int)(360 * scalewh2));
                    panel1.Size = new Size(Screen.PrimaryScreen.Bounds.Width, 400);
                    pictureBG.Location = new Point(Screen.PrimaryScreen.Bounds.Width - pictureBG.Width + 1, 0);
                    picturePreviewBox.Location = new Point(panel1.Width - pictureBG.Width + (pictureBG.Width - picturePreviewBox.Width) / 2, (pictureBG.Height - picturePreviewBox.Height) / 2);
                
        
                 }
             else
             {
                 pictureBG.Size = new Size(480, 400);
                 picturePreviewBox.Size = new Size((int)(640 * scalewh2), (int)(360 * scalewh2));
                 panel1.Size = new Size(Screen.PrimaryScreen.Bounds.Width, 400);
                 pictureBG.Location = new Point(Screen.PrimaryScreen.Bounds.Width - pictureBG.Width + 1, 0);
                 picturePreviewBox.Location = new Point(panel1.Width - pictureBG.Width + (pictureBG.Width - picturePreviewBox.Width) / 2, (pictureBG.Height - picturePreviewBox.Height) / 2);

             }
            }
             else     
             {
                 pictureBG.Size = new Size(690, 400);
                 picturePreviewBox.Size = new Size(640, 360);
                 panel1.Size = new Size(1010, 400);
                 pictureBG.Location = new Point(panel1.Width - pictureBG.Width + 1, 0);
                 picturePreviewBox.Location = new Point(panel1.Width - pictureBG.Width + (pictureBG.Width - picturePreviewBox.Width) / 2, (pictureBG.Height - picturePreviewBox.Height) / 2);
                 
             }


            this.BackColor = Color.FromArgb(100, 100, 100);
            ExposuretrackBar.Size = new Size(200, 30);
            ExposuretrackBar.Location = new Point(47, 143);


            pictureBoxOK.Size = pictureBoxNG.Size = new Size(112, 84);
            pictureBoxdark.Size = new Size(34, 47);
            pictureBoxlight.Size = new Size(34, 47);


            pictureBoxdark.Location = new Point(10, 128);
            pictureBoxlight.Location = new Point(ExposuretrackBar.Location.X + ExposuretrackBar.Width + 5, 128);
            pictureBoxOK.Size = new Size(160, 120);
            pictureBoxNG.Size = new Size(160, 120);
            pictureBoxNG2.Size = new Size(160, 120);
            pictureBoxNG3.Size = new Size(160, 120);

            ExposuretrackBar.BackColor = Color.FromArgb(230,230,231);
            
            timershow.Enabled = true;

        }
     

        private void buttonCancel_MouseDown(object sender, MouseEventArgs e)
        {
            buttonCancel.BackgroundImage = Properties.Resources.close_on2;
        }

        private void buttonCancel_MouseUp(object sender, MouseEventArgs e)
        {
            buttonCancel.BackgroundImage = Properties.Resources.close_off2;
        }

        private void timershow_Tick(object sender, EventArgs e)
        {
            if (displaypercent <= 100)
            {
                displaypercent = displaypercent + 20;

                this.Opacity = (double)(displaypercent / 100f);
            }
            else
            {
                this.Opacity = 1;
                displaypercent = 0;
                timershow.Stop();

            }

        }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FENTANEX.TroubleViewerForm));
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timershow = new System.Windows.Forms.Timer(this.components);
            this.pictureBoxNG3 = new System.Windows.Forms.PictureBox();
            this.pictureBoxNG2 = new System.Windows.Forms.PictureBox();
            this.pictureBoxOK = new System.Windows.Forms.PictureBox();
            this.pictureBoxNG = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBoxlight = new System.Windows.Forms.PictureBox();
            this.pictureBoxdark = new System.Windows.Forms.PictureBox();
            this.ExposuretrackBar = new System.Windows.Forms.TrackBar();
            this.label1 = new System.Windows.Forms.Label();
            this.picturePreviewBox = new System.Windows.Forms.PictureBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.pictureBG = new System.Windows.Forms.PictureBox();

            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNG3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNG2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNG)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxlight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxdark)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ExposuretrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picturePreviewBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBG)).BeginInit();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 5;
            // 
            // timershow
            // 
            this.timershow.Interval = 20;
            this.timershow.Tick += new System.EventHandler(this.timershow_Tick);
            // 
            // pictureBoxNG3
            // 
         	this.pictureBoxNG3.BackgroundImage = global::FENTANEX.Properties.Resources.Viewer_UI_NG3_3;
 	        this.pictureBoxNG3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
 	        this.pictureBoxNG3.Location = new System.Drawing.Point(693, 422);
 	        this.pictureBoxNG3.Name = "pictureBoxNG3";
 	        this.pictureBoxNG3.Size = new System.Drawing.Size(160, 120);
 	        this.pictureBoxNG3.TabIndex = 40;
 	        this.pictureBoxNG3.TabStop = false;
 	        this.pictureBoxNG3.Visible = false;
            // 
            // pictureBoxNG2
            // 
         	this.pictureBoxNG2.BackgroundImage = global::FENTANEX.Properties.Resources.Viewer_UI_NG3_2;
 	        this.pictureBoxNG2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
 	        this.pictureBoxNG2.Location = new System.Drawing.Point(512, 422);
 	        this.pictureBoxNG2.Name = "pictureBoxNG2";
 	        this.pictureBoxNG2.Size = new System.Drawing.Size(160, 120);
 	        this.pictureBoxNG2.TabIndex = 39;
 	        this.pictureBoxNG2.TabStop = false;
 	        this.pictureBoxNG2.Visible = false;
            // 
            // pictureBoxOK
            // 
         	this.pictureBoxOK.BackgroundImage = global::FENTANEX.Properties.Resources.Viewer_UI_OK3;
 	        this.pictureBoxOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
 	        this.pictureBoxOK.Location = new System.Drawing.Point(141, 422);
 	        this.pictureBoxOK.Name = "pictureBoxOK";
 	        this.pictureBoxOK.Size = new System.Drawing.Size(160, 120);
 	        this.pictureBoxOK.TabIndex = 37;
 	        this.pictureBoxOK.TabStop = false;
 	        this.pictureBoxOK.Visible = false;
            // 
            // pictureBoxNG
            // 
         	this.pictureBoxNG.BackgroundImage = global::FENTANEX.Properties.Resources.Viewer_UI_NG3_1;
 	        this.pictureBoxNG.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
 	        this.pictureBoxNG.Location = new System.Drawing.Point(332, 422);
 	        this.pictureBoxNG.Name = "pictureBoxNG";
 	        this.pictureBoxNG.Size = new System.Drawing.Size(160, 120);
 	        this.pictureBoxNG.TabIndex = 38;
 	        this.pictureBoxNG.TabStop = false;
 	        this.pictureBoxNG.Visible = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.pictureBoxlight);
            this.panel1.Controls.Add(this.pictureBoxdark);
            this.panel1.Controls.Add(this.ExposuretrackBar);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.picturePreviewBox);
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Controls.Add(this.pictureBG);
            this.panel1.Location = new System.Drawing.Point(5, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1000, 400);
            this.panel1.TabIndex = 1;
            // 
            // pictureBoxlight
            // 
         	this.pictureBoxlight.BackColor = System.Drawing.Color.Transparent;
 	        this.pictureBoxlight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
 	        this.pictureBoxlight.Image = global::FENTANEX.Properties.Resources.light3;
 	        this.pictureBoxlight.Location = new System.Drawing.Point(148, 179);
 	        this.pictureBoxlight.Name = "pictureBoxlight";
 	        this.pictureBoxlight.Size = new System.Drawing.Size(34, 47);
 	        this.pictureBoxlight.TabIndex = 36;
 	        this.pictureBoxlight.TabStop = false;
            // 
            // pictureBoxdark
            // 
         	this.pictureBoxdark.BackColor = System.Drawing.Color.Transparent;
 	        this.pictureBoxdark.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
 	        this.pictureBoxdark.Image = global::FENTANEX.Properties.Resources.dark3;
 	        this.pictureBoxdark.Location = new System.Drawing.Point(10, 179);
 	        this.pictureBoxdark.Name = "pictureBoxdark";
 	        this.pictureBoxdark.Size = new System.Drawing.Size(34, 47);
 	        this.pictureBoxdark.TabIndex = 35;
 	        this.pictureBoxdark.TabStop = false;
            // 
            // ExposuretrackBar
            // 
            this.ExposuretrackBar.AutoSize = false;
            this.ExposuretrackBar.BackColor = System.Drawing.Color.White;
            this.ExposuretrackBar.LargeChange = 1;
            this.ExposuretrackBar.Location = new System.Drawing.Point(31, 135);
            this.ExposuretrackBar.Maximum = 7;
            this.ExposuretrackBar.Minimum = 1;
            this.ExposuretrackBar.Name = "ExposuretrackBar";
            this.ExposuretrackBar.Size = new System.Drawing.Size(150, 36);
            this.ExposuretrackBar.TabIndex = 34;
            this.ExposuretrackBar.TabStop = false;
            this.ExposuretrackBar.Value = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(231)))));
            this.label1.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(0, 103);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(154, 20);
            this.label1.TabIndex = 17;
            this.label1.Text = "Trouble-shooting Viewer";
            // 
            // picturePreviewBox
            // 
            this.picturePreviewBox.BackColor = System.Drawing.Color.Black;
            this.picturePreviewBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picturePreviewBox.Location = new System.Drawing.Point(215, 6);
            this.picturePreviewBox.Name = "picturePreviewBox";
            this.picturePreviewBox.Size = new System.Drawing.Size(640, 360);
            this.picturePreviewBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picturePreviewBox.TabIndex = 16;
            this.picturePreviewBox.TabStop = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackgroundImage = global::FENTANEX.Properties.Resources.close_off2;
            this.buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCancel.Location = new System.Drawing.Point(12, 49);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(0);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(72, 30);
            this.buttonCancel.TabIndex = 14;
            this.buttonCancel.Text = "Close";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonCancel_MouseDown);
            this.buttonCancel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonCancel_MouseUp);
            // 
            // pictureBG
            // 
            this.pictureBG.BackColor = System.Drawing.Color.White;
            this.pictureBG.Location = new System.Drawing.Point(207, -1);
            this.pictureBG.Name = "pictureBG";
            this.pictureBG.Size = new System.Drawing.Size(655, 376);
            this.pictureBG.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBG.TabIndex = 4;
            this.pictureBG.TabStop = false;
            // 
            // TroubleViewerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gray;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(1016, 560);

            this.Controls.Add(this.pictureBoxNG3);
            this.Controls.Add(this.pictureBoxNG2);
            this.Controls.Add(this.pictureBoxOK);
            this.Controls.Add(this.pictureBoxNG);

            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "TroubleViewerForm";
            this.Opacity = 0;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TroubleViewerForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.TroubleViewerForm_Load);

            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNG3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNG2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNG)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxlight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxdark)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ExposuretrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picturePreviewBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBG)).EndInit();
            this.ResumeLayout(false);
        }


    }
}
