/*
 * Builds a borderless, topmost, maximized window that starts fully transparent. One bordered panel
 * holds a close button, two light-mode buttons, a title label, a white background picture and a
 * black preview picture. InitializeComponent creates and wires the controls, and the Load handler
 * then replaces their sizes and positions according to the primary screen's bounds. Only the close
 * button has working handlers; they swap its image while it is pressed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;
using AForge.Video;
using ObdaNor;
using ObdaNor.Properties;
namespace ObdaNor
{
    public class TroubleViewerForm : Form
    {
        private IContainer components;
        public System.Windows.Forms.Timer timer1;
        private PictureBox pictureBG;
        public Button buttonShutterON;
        public Button buttonShutterOFF;
        public Button buttonCancel;
        public PictureBox picturePreviewBox;
        public Panel panel1;
        public Label label1;

        public TroubleViewerForm()
        {
            this.InitializeComponent();
        }

        private void Troubleclosebutton_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void Troubleclosebutton_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void TroublecloseBox_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void TroublecloseBox_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void ShutterONBox_Click(object sender, EventArgs e)
        {
        }

        private void button1_Click(object sender, EventArgs e)
        {

        }

        private void ShutterOFFBox_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs after InitializeComponent. The panel is 400 high and the preview is centred inside
        /// pictureBG, which sits flush with the panel's right edge.
        /// </summary>
        private void TroubleViewerForm_Load(object sender, EventArgs e)
        {
            Graphics graphics = base.CreateGraphics();
            int dpiX = (int)graphics.DpiX;
            int dpiY = (int)graphics.DpiY;
            graphics.Dispose();

            // These lines restore the same label and button geometry the designer sets (button
            // sizes 72x30 and 250x30), so only the pictures and panel change per screen.
            label1.Location = new Point(0, 103);
            this.buttonCancel.Size = new Size(0x48, 30);
            this.buttonCancel.Location = new Point(0xC, 0x31);
            this.buttonShutterON.Size = new Size(0xfa, 30);
            this.buttonShutterOFF.Size = new Size(0xfa, 30);
            this.buttonShutterON.Location = new Point(0x2f, 0xa6);
            this.buttonShutterOFF.Location = new Point(0x2f, 0xcd);

            float new_scale_rate;

            // Small screens use a 0.7 scale, giving a 448x252 preview. For example, at 800x600 the
            // inner test passes (800 <= 900), so pictureBG is 480 wide at X = 800-480+1 = 321, and
            // the preview lands at X = 320+16 = 336, Y = (400-252)/2 = 74.
            if (Screen.PrimaryScreen.Bounds.Width <= 800 || Screen.PrimaryScreen.Bounds.Height <= 600)
            {
                new_scale_rate = 0.7f;

                // The else branch is reached only for widths 901 to 1280 with height at most 480.
                // That case gets a 960-wide pictureBG.
                if (Screen.PrimaryScreen.Bounds.Width > 1280 || Screen.PrimaryScreen.Bounds.Height > 480 || Screen.PrimaryScreen.Bounds.Width <= 900)
                {
                    this.pictureBG.Size = new Size(480, 400);
                    this.picturePreviewBox.Size = new System.Drawing.Size((int)(640 * new_scale_rate), (int)(360 * new_scale_rate));
                    this.panel1.Size = new Size(Screen.PrimaryScreen.Bounds.Width, 400);
                    this.pictureBG.Location = new Point(Screen.PrimaryScreen.Bounds.Width - pictureBG.Width + 1, (0));
                    this.picturePreviewBox.Location = new Point(panel1.Width - pictureBG.Width + (pictureBG.Width - picturePreviewBox.Width) / 2, (pictureBG.Height - picturePreviewBox.Height) / 2);
                }
                else
                {
                    this.pictureBG.Size = new Size(960, 400);
                    this.picturePreviewBox.Size = new System.Drawing.Size((int)(640 * new_scale_rate), (int)(360 * new_scale_rate));
                    this.panel1.Size = new Size(Screen.PrimaryScreen.Bounds.Width, 400);
                    this.pictureBG.Location = new Point(Screen.PrimaryScreen.Bounds.Width - pictureBG.Width + 1, (0));
                    this.picturePreviewBox.Location = new Point(panel1.Width - pictureBG.Width + (pictureBG.Width - picturePreviewBox.Width) / 2, (pictureBG.Height - picturePreviewBox.Height) / 2);
                }
            }
            else
            {
                // Large screens keep a fixed 1010-wide panel and a 690x400 pictureBG at X = 321.
                // The 640x360 preview lands at X = 320+25 = 345, Y = 20.
                this.pictureBG.Size = new Size(690, 400);
                picturePreviewBox.Size = new Size(640, 360);
                this.panel1.Size = new Size(1010, 400);
                this.pictureBG.Location = new Point(panel1.Width - pictureBG.Width + 1, (0));
                picturePreviewBox.Location = new Point(panel1.Width - pictureBG.Width + (pictureBG.Width - picturePreviewBox.Width) / 2, (pictureBG.Height - picturePreviewBox.Height) / 2);
            }

        }

        private void buttonCancel_MouseDown(object sender, MouseEventArgs e)
        {
            // Shows the pressed image while the button is held; MouseUp restores the normal image.
            this.buttonCancel.BackgroundImage = Resources.ins_ico_cls_p;
        }

        private void buttonCancel_MouseUp(object sender, MouseEventArgs e)
        {
            this.buttonCancel.BackgroundImage = Resources.ins_ico_cls_h;
        }

        /// <summary>
        /// components owns timer1, so disposing it also disposes the timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// BeginInit and SuspendLayout defer layout until every property is set. Opacity 0 keeps
        /// the window invisible, and hooking Load here makes the screen-based layout run on first
        /// show.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TroubleViewerForm));
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.pictureBG = new PictureBox();
            this.buttonShutterON = new Button();
            this.buttonShutterOFF = new Button();
            this.buttonCancel = new Button();
            this.panel1 = new Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.picturePreviewBox = new System.Windows.Forms.PictureBox();
            ((ISupportInitialize)this.pictureBG).BeginInit();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)this.picturePreviewBox).BeginInit();
            base.SuspendLayout();
            this.timer1.Interval = 5;
            this.pictureBG.BackColor = Color.White;
            this.pictureBG.Location = new Point(0xcf, -1);
            this.pictureBG.Name = "pictureBG";
            this.pictureBG.Size = new Size(0x28f, 0x178);
            this.pictureBG.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBG.TabIndex = 4;
            this.pictureBG.TabStop = false;
            this.buttonShutterON.BackgroundImage = Resources.realtime_ico_lit_p;
            this.buttonShutterON.BackgroundImageLayout = ImageLayout.Center;
            this.buttonShutterON.FlatStyle = FlatStyle.Flat;
            this.buttonShutterON.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.buttonShutterON.ForeColor = Color.White;
            this.buttonShutterON.Location = new Point(0x2f, 0xa6);
            this.buttonShutterON.Margin = new Padding(0);
            this.buttonShutterON.Name = "buttonShutterON";
            this.buttonShutterON.Size = new Size(0xfa, 30);
            this.buttonShutterON.TabIndex = 12;
            this.buttonShutterON.Text = "      Visible Light";
            this.buttonShutterON.UseVisualStyleBackColor = true;
            this.buttonShutterOFF.BackgroundImage = Resources.realtime_ico_nolit_n;
            this.buttonShutterOFF.BackgroundImageLayout = ImageLayout.Center;
            this.buttonShutterOFF.FlatStyle = FlatStyle.Flat;
            this.buttonShutterOFF.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.buttonShutterOFF.ForeColor = Color.White;
            this.buttonShutterOFF.Location = new Point(0x2f, 0xcd);
            this.buttonShutterOFF.Margin = new Padding(0);
            this.buttonShutterOFF.Name = "buttonShutterOFF";
            this.buttonShutterOFF.Size = new Size(0xfa, 30);
            this.buttonShutterOFF.TabIndex = 13;
            this.buttonShutterOFF.Text = "IR Light";
            this.buttonShutterOFF.UseVisualStyleBackColor = true;
            this.buttonCancel.BackgroundImage = Resources.ins_ico_cls_h;
            this.buttonCancel.BackgroundImageLayout = ImageLayout.None;
            this.buttonCancel.FlatStyle = FlatStyle.Flat;
            this.buttonCancel.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.buttonCancel.Location = new Point(12, 0x31);
            this.buttonCancel.Margin = new Padding(0);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(0x48, 30);
            this.buttonCancel.TabIndex = 14;
            this.buttonCancel.Text = "Close";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.MouseDown += new MouseEventHandler(this.buttonCancel_MouseDown);
            this.buttonCancel.MouseUp += new MouseEventHandler(this.buttonCancel_MouseUp);
            this.panel1.BackColor = Color.White;
            this.panel1.BackgroundImage = (Image)resources.GetObject("panel1.BackgroundImage");
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.picturePreviewBox);
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Controls.Add(this.buttonShutterOFF);
            this.panel1.Controls.Add(this.buttonShutterON);
            this.panel1.Controls.Add(this.pictureBG);
            this.panel1.Location = new Point(5, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x3e8, 400);
            this.panel1.TabIndex = 0;
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.FromArgb(230, 230, 231);
            this.label1.Font = new Font("Arial Narrow", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label1.Location = new Point(0, 103);
            this.label1.Name = "label1";
            this.label1.Size = new Size(154, 20);
            this.label1.TabIndex = 17;
            this.label1.Text = "Trouble-shooting Viewer";
            this.picturePreviewBox.BackColor = Color.Black;
            this.picturePreviewBox.BorderStyle = BorderStyle.FixedSingle;
            this.picturePreviewBox.Location = new Point(0xd7, 6);
            this.picturePreviewBox.Name = "picturePreviewBox";
            this.picturePreviewBox.Size = new Size(640, 360);
            this.picturePreviewBox.SizeMode = PictureBoxSizeMode.StretchImage;
            this.picturePreviewBox.TabIndex = 0x10;
            this.picturePreviewBox.TabStop = false; 
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Gray;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            base.ClientSize = new Size(0x400, 0x19f);
            base.Controls.Add(this.panel1);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.Name = "TroubleViewerForm";
            this.Opacity = 0.0;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Viewer";
            base.TopMost = true;
            base.WindowState = FormWindowState.Maximized;
            base.Load += new EventHandler(this.TroubleViewerForm_Load);
            ((ISupportInitialize)this.pictureBG).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)this.picturePreviewBox).EndInit();

            base.ResumeLayout(false);
        }
    }
}
