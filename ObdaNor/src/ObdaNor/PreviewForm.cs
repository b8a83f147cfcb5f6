/*
 * Shows a fixed-size, always-on-top preview window that outlines two quadrilaterals over a picture
 * box, beside a text panel of troubleshooting hints. The corner points and a show flag live in
 * static fields of the nested Global class, reached through public static properties. Any code can
 * therefore set them without a form instance, and every PreviewForm draws the same shapes. The
 * picture box's Paint handler reads these values on each repaint, so callers set the points and
 * Showflag before the outline can appear. Captions come from the language resource set named by
 * DriverForm.AllLanguageSetting, with an English set as fallback.
 */
namespace ObdaNor
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;
    using System.Windows.Forms;

    public class PreviewForm : Form
    {
        public Button btn_Exit;
        public Button btn_SetLaserBeam;
        public Button btn_SetMask;
        private IContainer components = null;
        private CultureInfo culture;
        public Button Msg_Detect;
        public PictureBox pictureBox1;
        public RichTextBox richTextBox_Warrning;
        public CheckBox ShuttercheckBox;

        public PreviewForm()
        {
            this.InitializeComponent();
            // With ControlBox off, the caption shows no close, minimize or maximize buttons.
            this.ControlBox = false;
            this.culture = CultureInfo.CurrentCulture;
            this.adjustCulture();
            this.FormClosed += new FormClosedEventHandler(this.PreviewForm_FormClosed);
        }

        private void adjustCulture()
        {
            // The resource base name comes from a static setting on DriverForm, and resources are
            // looked up in that form's assembly.
            string str = DriverForm.AllLanguageSetting;
            ResourceManager manager = new ResourceManager(str, typeof(DriverForm).Assembly);
            // If the named resource set is missing, or a key is absent so GetString returns null
            // and the ToString call throws, control moves to the catch block, which repeats the
            // lookups against the English resource set.
            try
            {
                this.Msg_Detect.Text = manager.GetString("Msg_Detect").ToString();
                this.btn_Exit.Text = manager.GetString("btnExit").ToString();
                // On this path the warning panel gets fixed English lines joined by newlines,
                // while the fallback path loads the Msg_NG resource string instead.
                string str2 = "a.Light interference on the whiteboard:";
                string str4 = "a-1. Strong sunlight, or strong interior lighting, on whiteboard.";
                string str5 = "a-2. Foreign objects, such as Post-it notes, on whiteboard.";
                string str6 = "a-3. Laser bean on whiteboard. Please click on “Laser Beam Adjust” and follow installation guide for adjustment.";
                string str7 = "b.Mask boundary setting is not optimized: ";
                string str8 = "b-1. Check if bezel is 20mm.";
                string str9 = "b-2. Please click on “Mask Setting” and follow installation guide for adjustment. ";
                this.richTextBox_Warrning.Text = str2 + Environment.NewLine + str4 + Environment.NewLine + str5 + Environment.NewLine + str6 + Environment.NewLine + str7 + Environment.NewLine + str8 + Environment.NewLine + str9 + Environment.NewLine;
            }
            catch
            {
                manager = new ResourceManager("ObdaNor.Res.LangStr.en", typeof(DriverForm).Assembly);
                this.Msg_Detect.Text = manager.GetString("Msg_Detect").ToString();
                this.btn_Exit.Text = manager.GetString("btnExit").ToString();
                this.richTextBox_Warrning.Text = manager.GetString("Msg_NG").ToString();
            }
        }

        /// <summary>
        /// Layout works out to a 12 px margin: the picture box spans x 12 to 764 (width 0x2f0 =
        /// 752), the text panel starts at 770 with width 0xec = 236 and ends at 1006, and the
        /// client width is 0x3fa = 1018. The buttons sit in one row at y 0x225 = 549, and the mask
        /// and laser buttons start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_Exit = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.Msg_Detect = new System.Windows.Forms.Button();
            this.richTextBox_Warrning = new System.Windows.Forms.RichTextBox();
            this.btn_SetMask = new System.Windows.Forms.Button();
            this.ShuttercheckBox = new System.Windows.Forms.CheckBox();
            this.btn_SetLaserBeam = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            base.SuspendLayout();
            this.btn_Exit.AutoSize = true;
            this.btn_Exit.Location = new System.Drawing.Point(0x16f, 0x225);
            this.btn_Exit.Name = "btn_Exit";
            this.btn_Exit.Size = new System.Drawing.Size(0x4b, 0x17);
            this.btn_Exit.TabIndex = 0;
            this.btn_Exit.UseVisualStyleBackColor = true;
            this.pictureBox1.Location = new System.Drawing.Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(0x2f0, 480);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            this.Msg_Detect.AutoSize = true;
            this.Msg_Detect.Location = new System.Drawing.Point(0x43, 0x225);
            this.Msg_Detect.Name = "Msg_Detect";
            this.Msg_Detect.Size = new System.Drawing.Size(0x4b, 0x17);
            this.Msg_Detect.TabIndex = 2;
            this.Msg_Detect.UseVisualStyleBackColor = true;
            this.richTextBox_Warrning.AutoWordSelection = true;
            this.richTextBox_Warrning.Location = new System.Drawing.Point(770, 12);
            this.richTextBox_Warrning.Name = "richTextBox_Warrning";
            this.richTextBox_Warrning.Size = new System.Drawing.Size(0xec, 480);
            this.richTextBox_Warrning.TabIndex = 6;
            this.btn_SetMask.AutoSize = true;
            this.btn_SetMask.Location = new System.Drawing.Point(0x94, 0x225);
            this.btn_SetMask.Name = "btn_SetMask";
            this.btn_SetMask.Size = new System.Drawing.Size(0x68, 0x17);
            this.btn_SetMask.TabIndex = 7;
            this.btn_SetMask.Text = "Mask Setting";
            this.btn_SetMask.UseVisualStyleBackColor = true;
            this.btn_SetMask.Visible = false;
            this.ShuttercheckBox.AutoSize = true;
            this.ShuttercheckBox.Location = new System.Drawing.Point(0x43, 0x20f);
            this.ShuttercheckBox.Name = "ShuttercheckBox";
            this.ShuttercheckBox.Size = new System.Drawing.Size(0x58, 0x10);
            this.ShuttercheckBox.TabIndex = 8;
            this.ShuttercheckBox.Text = "Open Shutter ";
            this.ShuttercheckBox.UseVisualStyleBackColor = true;
            this.btn_SetLaserBeam.AutoSize = true;
            this.btn_SetLaserBeam.Location = new System.Drawing.Point(0x102, 0x225);
            this.btn_SetLaserBeam.Name = "btn_SetLaserBeam";
            this.btn_SetLaserBeam.Size = new System.Drawing.Size(0x67, 0x17);
            this.btn_SetLaserBeam.TabIndex = 9;
            this.btn_SetLaserBeam.Text = "Laser Beam Adjust";
            this.btn_SetLaserBeam.UseVisualStyleBackColor = true;
            this.btn_SetLaserBeam.Visible = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(0x3fa, 0x243);
            this.Controls.Add(this.btn_SetLaserBeam);
            this.Controls.Add(this.ShuttercheckBox);
            this.Controls.Add(this.btn_SetMask);
            this.Controls.Add(this.richTextBox_Warrning);
            this.Controls.Add(this.Msg_Detect);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btn_Exit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "PreviewForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.PreviewForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void PreviewForm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void PreviewForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Both pens are created and disposed on every paint. The outlines are drawn only while
        /// Showflag is true; otherwise the picture box paints with no overlay.
        /// </summary>
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            Pen pen = new Pen(Brushes.Purple, 1f);
            Pen pen2 = new Pen(Brushes.YellowGreen, 1f);
            if (Showflag)
            {
                // The measured outline joins corners in order 0, 1, 3, 2, while the reference
                // outline uses 0, 1, 2, 3, so the two point sets number their corners differently.
                // Changing either order changes which corners are joined.
                e.Graphics.DrawLine(pen, SourcePoint0, SourcePoint1);
                e.Graphics.DrawLine(pen, SourcePoint1, SourcePoint3);
                e.Graphics.DrawLine(pen, SourcePoint3, SourcePoint2);
                e.Graphics.DrawLine(pen, SourcePoint2, SourcePoint0);
                e.Graphics.DrawLine(pen2, ReferenceSourcePoint0, ReferenceSourcePoint1);
                e.Graphics.DrawLine(pen2, ReferenceSourcePoint1, ReferenceSourcePoint2);
                e.Graphics.DrawLine(pen2, ReferenceSourcePoint2, ReferenceSourcePoint3);
                e.Graphics.DrawLine(pen2, ReferenceSourcePoint3, ReferenceSourcePoint0);
            }
            pen.Dispose();
            pen2.Dispose();
        }

        /// <summary>
        /// Disposes the component container only on an explicit dispose, then lets the base form
        /// release its controls.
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
        /// Each of these static properties forwards straight to a Global field. The setters only
        /// store the value, so a change shows on the picture box's next repaint.
        /// </summary>
        public static Point ReferenceSourcePoint0
        {
            get { return Global.ReferenceSourcePoint0; }
            set { Global.ReferenceSourcePoint0 = value; }
        }

        public static Point ReferenceSourcePoint1
        {
            get { return Global.ReferenceSourcePoint1; }
            set { Global.ReferenceSourcePoint1 = value; }
        }

        public static Point ReferenceSourcePoint2
        {
            get { return Global.ReferenceSourcePoint2; }
            set { Global.ReferenceSourcePoint2 = value; }
        }

        public static Point ReferenceSourcePoint3
        {
            get { return Global.ReferenceSourcePoint3; }
            set { Global.ReferenceSourcePoint3 = value; }
        }

        public static bool Showflag
        {
            get { return Global.Showflag; }
            set { Global.Showflag = value; }
        }

        public static Point SourcePoint0
        {
            get { return Global.SourcePoint0; }
            set { Global.SourcePoint0 = value; }
        }

        public static Point SourcePoint1
        {
            get { return Global.SourcePoint1; }
            set { Global.SourcePoint1 = value; }
        }

        public static Point SourcePoint2
        {
            get { return Global.SourcePoint2; }
            set { Global.SourcePoint2 = value; }
        }

        public static Point SourcePoint3
        {
            get { return Global.SourcePoint3; }
            set { Global.SourcePoint3 = value; }
        }

        /// <summary>
        /// Holds the shared state for every PreviewForm. All points start at (0,0) and Showflag
        /// starts false, so nothing is drawn until a caller sets the flag.
        /// </summary>
        private class Global
        {
            public static Point ReferenceSourcePoint0 = default(Point);

            public static Point ReferenceSourcePoint1 = default(Point);

            public static Point ReferenceSourcePoint2 = default(Point);

            public static Point ReferenceSourcePoint3 = default(Point);

            public static Point SourcePoint0 = default(Point);

            public static Point SourcePoint1 = default(Point);

            public static Point SourcePoint2 = default(Point);

            public static Point SourcePoint3 = default(Point);

            public static bool Showflag = false;
        }
    }
}
