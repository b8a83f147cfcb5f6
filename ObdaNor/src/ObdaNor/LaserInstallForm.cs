/*
 * Builds a borderless, maximized, topmost form: InitializeComponent creates the controls at fixed
 * sizes, then LaserInstallForm_Load resizes and moves them once, using the primary screen's bounds
 * and, on mid-sized screens, the X DPI. The left column panel1 holds the step picture
 * pictureProcess, six step labels, six check marks and panel2 with the three buttons. The caption
 * picture, green dot and labelStr sit directly on the form. panel1 is created hidden and is made
 * visible only at the end of Load, after every position that depends on another control has been
 * computed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Diagnostics;

namespace ObdaNor
{
	/// <summary>
	/// A full-screen step layout whose controls are all public fields except components and panel2,
	/// so code holding the form can reach them; apart from disposal, the only logic is the one-time
	/// layout in LaserInstallForm_Load.
	/// </summary>
	public class LaserInstallForm : Form
	{
        private IContainer components = null;
        /// <summary>
        /// Caption picture at the form's top. Its Location and Height set the green dot's position,
        /// so any change to its size or Y also moves the dot and labelStr.
        /// </summary>
        public PictureBox pictureStepInfo;
        /// <summary>
        /// Green dot shown beside labelStr; Load derives its position from pictureStepInfo and sets
        /// its size.
        /// </summary>
        public PictureBox pictureBoxgreendot;
        /// <summary>
        /// Text beside the green dot. AutoSize lets it grow to the right with its text, because
        /// Load sets only its top-left corner.
        /// </summary>
        public Label labelStr;
        /// <summary>
        /// Left column at (0,0). Load sets its width by screen tier and its height to the form or
        /// screen height, and keeps it hidden until Load ends.
        /// </summary>
        public Panel panel1;
        /// <summary>
        /// Anchor of the button row. Load never moves it, so its designer Location (15, 27) fixes
        /// the X of pictureProcess, the X of both other buttons, and the row's Y of 27.
        /// </summary>
        public Button buttonInstallCancel;
        /// <summary>
        /// Load places Next and Back from the Close button's right edge, so moving or resizing
        /// Close shifts both.
        /// </summary>
        public Button buttonNext;
        public Button buttonUndo;
        /// <summary>
        /// Step picture whose Location and Height set every step label's position, so it must be
        /// sized before the labels.
        /// </summary>
        public PictureBox pictureProcess;
        /// <summary>
        /// Button strip added first to panel1 at (0,0), which puts it frontmost among panel1's
        /// children; Load gives it panel1's width.
        /// </summary>
        private Panel panel2;
        /// <summary>
        /// These are check marks for the steps; all are created hidden, and nothing in this class
        /// shows them or moves them from their designer positions.
        /// </summary>
        public PictureBox pictureBox2OK;
        public PictureBox pictureBox1OK;
        public PictureBox pictureBox5OK;
        public PictureBox pictureBox4OK;
        public PictureBox pictureBox3OK;
        /// <summary>
        /// Step labels are transparent and AutoSize. Load changes only their Location, so text
        /// width never affects the layout.
        /// </summary>
        public Label labelStep1;
        public Label labelStep5;
        public Label labelStep4;
        public Label labelStep3;
        public Label labelStep2;
        public Label labelStep6;
        public PictureBox pictureBox6OK;
        /// <summary>
        /// Only creates the controls; all sizing that depends on the screen waits for the Load
        /// event, which InitializeComponent wires up.
        /// </summary>
        public LaserInstallForm()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Sizes use three tiers: small (width ≤ 800 or height ≤ 600), mid and large. The step
        /// labels use a different split: ≤ 1280 or ≤ 800, exactly 1536×864, or anything else. Keep
        /// the order: pictureProcess before the labels, pictureStepInfo before the green dot, and
        /// the dot before labelStr, because each later position is read from the earlier control.
        /// </summary>
        private void LaserInstallForm_Load(object sender, EventArgs e)
        {
            int screenWidth;
            int screenHeight;

            // Bounds is the whole screen, including any taskbar; only the small-tier panel widths
            // use WorkingArea instead.
            screenWidth = Screen.PrimaryScreen.Bounds.Width;
            screenHeight = Screen.PrimaryScreen.Bounds.Height;

            // Either dimension alone selects the small tier; for example, 1024×600 counts as small
            // because its height is 600.
            if ((Screen.PrimaryScreen.Bounds.Width <= 800)
                || (Screen.PrimaryScreen.Bounds.Height <= 600))
            {
                // Panel width scales with the working area, e.g. 800 px wide gives 800/4+30 = 230;
                // panel2 takes an eighth of the form height, e.g. 600 gives 75.
                this.panel1.Size = new Size(Screen.PrimaryScreen.WorkingArea.Width / 4 + 30, this.Height);
                // Both panels here follow this.Height, the form's height at Load. The other tiers
                // use the screen height for panel1 and a fixed 80 for panel2.
                this.panel2.Size = new Size(Screen.PrimaryScreen.WorkingArea.Width / 4 + 30, this.Height / 8);

                // The step picture is aligned on the Close button's X, which Load never changes
                // (designer value 15), so here X = 15-20 = -5; its height is the screen height
                // less 120, e.g. 600 gives 480.
                pictureProcess.Location = new Point(this.buttonInstallCancel.Location.X - 20, 100);
                // The width drops from the designer's 73 to 55 in every tier; with Zoom layout the
                // image keeps its proportions inside the narrower box.
                pictureProcess.Size = new Size(55, screenHeight - 120);
            }
            else
            {
                // DPI is read from the form's own graphics; only DpiX takes part in the choices
                // below, which match 1280×720 and 1024×768 at 120 DPI exactly.
                Graphics g = this.CreateGraphics();
                float X_Density = g.DpiX;
                float Y_Density = g.DpiY;
                // CreateGraphics returns a new Graphics that the caller owns, so it is disposed as
                // soon as the DPI has been read.
                g.Dispose();
                // Mid tier: for example, 1366×768 enters through its height and, at 96 DPI,
                // matches none of the inner cases, so it gets the 310 px column.
                if ((screenWidth <= 1024) || (screenHeight <= 768))
                {
                    // Reached only when the height is ≤ 768 while the width is ≥ 1920, e.g.
                    // 1920×720.
                    if(screenWidth >= 1920)
                    {
                        this.panel1.Size = new Size(365, (int)screenHeight);
                        // Outside the small tier, panel2 is a fixed 80 px high and as wide as
                        // panel1, so the button strip spans the column.
                        this.panel2.Size = new Size(365, (int)80);
                    }
                    else if ((X_Density == 120) && (screenWidth == 1280) && (screenHeight == 720))
                    {
                        // 1280×720 at 120 DPI gets 370 px, the widest column of any tier; the same
                        // size at 96 DPI falls through to 310.
                        this.panel1.Size = new Size(370, (int)screenHeight);
                        this.panel2.Size = new Size(370, (int)80);
                    }
                    else if ((X_Density == 120) && (screenWidth == 1024) && (screenHeight == 768))
                    {
                        // 1024×768 at 120 DPI gets 355 px; at 96 DPI it falls through to 310.
                        this.panel1.Size = new Size(355, (int)screenHeight);
                        this.panel2.Size = new Size(355, (int)80);
                    }
                    else
                    {
                        // Fallback for the remaining mid-tier screens, for example 1024×768 or
                        // 1366×768 at 96 DPI.
                        this.panel1.Size = new Size(310, (int)screenHeight);
                        this.panel2.Size = new Size(310, (int)80);
                    }
                }
                else
                {
                    // Every screen wider than 1024 and taller than 768 gets the 365 px column.
                    this.panel1.Size = new Size(365, (int)screenHeight);
                    this.panel2.Size = new Size(365, (int)80);
                }

                // Height tracks the screen, e.g. 1080 gives 960 px, starting 100 px from the top
                // of panel1.
                pictureProcess.Size = new Size(55, screenHeight - 120);
                
                // Outside the small tier, the picture lines up exactly with the Close button's X
                // of 15, which is 20 px right of its small-screen position.
                pictureProcess.Location = new Point(this.buttonInstallCancel.Location.X, 100);
            }


            // Sizes are set here because the button offsets below add these widths.
            buttonUndo.Size = new Size(43, 30);
            buttonNext.Size = new Size(43, 30);

            buttonInstallCancel.Size = new Size(72, 30);
            // The dot shrinks from its designer size of 23×21 to 17×17.
            pictureBoxgreendot.Size = new Size(17, 17);

            // An alpha of 0 makes the flat buttons' fill transparent, so panel2's grey and the
            // background icons show through.
            buttonInstallCancel.BackColor = Color.FromArgb(0, 230, 230, 231);
            buttonInstallCancel.FlatStyle = FlatStyle.Flat;
            // A zero border size removes the flat style's outline, leaving only the background
            // icon; Back and Next get the same three settings below.
            buttonInstallCancel.FlatAppearance.BorderSize = 0;

            buttonUndo.BackColor = Color.FromArgb(0, 230, 230, 231);
            buttonUndo.FlatStyle = FlatStyle.Flat;
            buttonUndo.FlatAppearance.BorderSize = 0;

            buttonNext.BackColor = Color.FromArgb(0, 230, 230, 231);
            buttonNext.FlatStyle = FlatStyle.Flat;
            buttonNext.FlatAppearance.BorderSize = 0;

            // The same small-tier test as above, so the button offsets match the tier chosen for
            // the panels.
            if ((Screen.PrimaryScreen.Bounds.Width <= 800)
                || (Screen.PrimaryScreen.Bounds.Height <= 600))
            {
                // Offsets are measured from the Close button's right edge: with its designer X of
                // 15 and width 72, Back lands at 117 and Next at 15+72+43+40 = 170.
                buttonUndo.Location = new Point(buttonInstallCancel.Location.X + buttonInstallCancel.Width + 30, buttonInstallCancel.Location.Y);
                buttonNext.Location = new Point(buttonInstallCancel.Location.X + buttonInstallCancel.Width + buttonNext.Width + 40, buttonInstallCancel.Location.Y);
            }
            else
            {
                // Same rule with wider gaps: Back at 15+72+100 = 187 and Next at 15+72+130+43 =
                // 260.
                buttonUndo.Location = new Point(buttonInstallCancel.Location.X + buttonInstallCancel.Width + 100, buttonInstallCancel.Location.Y);
                buttonNext.Location = new Point(buttonInstallCancel.Location.X + buttonInstallCancel.Width + 130 + buttonNext.Width, buttonInstallCancel.Location.Y);
            }
            // A third repeat of the small-tier test; the caption size set here is read back below
            // to place the dot's Y.
            if ((Screen.PrimaryScreen.Bounds.Width <= 800)
                || (Screen.PrimaryScreen.Bounds.Height <= 600))
            {
                float pictureStepInfoSim = 0.8f;
                // Scaled to 80%: 361×278 becomes 288×222, with its left edge at the form's centre
                // rather than centred on it.
                this.pictureStepInfo.Size = new Size((int)(361*pictureStepInfoSim), (int)(278*pictureStepInfoSim));
                // Y is 0, so the picture's top meets the form's top; for example, a form 800 px
                // wide puts its left edge at 400, so the 288 px picture ends at 688.
                this.pictureStepInfo.Location = new Point(this.Width/2,0);
            }
            else
            {
                this.pictureStepInfo.Size = new Size(361, 278);
                // Centred horizontally: on a form 1920 px wide, X = 960-180 = 780.
                this.pictureStepInfo.Location = new Point(this.Width/2-this.pictureStepInfo.Width/2, 0);
            }
            // The dot and labelStr were added to the form before pictureStepInfo, so they sit in
            // front of it; the white back colour covers the picture behind the text.
            this.labelStr.BackColor = Color.White;
            // The green dot sits 35 px in from the caption picture's left and 80 px above its
            // bottom, e.g. Y = 0+278-80 = 198; labelStr follows 15 px right of the dot at the same
            // Y.
            pictureBoxgreendot.Location = new Point(this.pictureStepInfo.Location.X+35, this.pictureStepInfo.Location.Y + pictureStepInfo.Height - 80);
            this.labelStr.Location = new Point(this.pictureBoxgreendot.Location.X+15, this.pictureBoxgreendot.Location.Y);
            // Offset subtracted from each label's X. It is set only on small screens; the other
            // branches place the labels flush with the picture's right edge.
            int moveTextNumber;
            if ((Screen.PrimaryScreen.Bounds.Width <= 800) 
                || (Screen.PrimaryScreen.Bounds.Height <= 600))
            {
                // Small screens pull the labels 15 px left so they overlap the right edge of the
                // narrow step picture.
                moveTextNumber = 15;
                // Each label's Y is a fixed fraction of pictureProcess's height, so the labels
                // stay beside their marks as the picture stretches; e.g. 480 × 0.19021739 = 91.3,
                // truncated to 91, puts step 2 at Y = 100+91 = 191.
                labelStep1.Location = new Point(pictureProcess.Location.X + this.pictureProcess.Width - moveTextNumber, pictureProcess.Location.Y+ (int)(pictureProcess.Height* 0.03260869565217391));
                // On small screens X is -5+55-15 = 35; step 6 lands at 100+(int)(480 × 0.90217) =
                // 100+433 = 533.
                labelStep2.Location = new Point(pictureProcess.Location.X + this.pictureProcess.Width - moveTextNumber , pictureProcess.Location.Y + (int)(pictureProcess.Height* 0.19021739130434784));
                labelStep3.Location = new Point(pictureProcess.Location.X + this.pictureProcess.Width - moveTextNumber , pictureProcess.Location.Y + (int)(pictureProcess.Height* 0.27717391304347827));
                labelStep4.Location = new Point(pictureProcess.Location.X + this.pictureProcess.Width - moveTextNumber, pictureProcess.Location.Y + (int)(pictureProcess.Height* 0.6304347826086957));
                labelStep5.Location = new Point(pictureProcess.Location.X + this.pictureProcess.Width - moveTextNumber , pictureProcess.Location.Y + (int)(pictureProcess.Height* 0.8152173913043478));
                labelStep6.Location = new Point(pictureProcess.Location.X + this.pictureProcess.Width - moveTextNumber , pictureProcess.Location.Y + (int)(pictureProcess.Height* 0.9021739130434783));
            }
            else if ((screenWidth <= 1280) || (screenHeight <= 800))
            {
                // This ≤ 1280 or ≤ 800 split differs from the panel tiers. For example, 1366×768
                // gives a height of 648, so step 1 sits at X = 15+55 = 70 and Y = 100+7 = 107.
                labelStep1.Location = new Point(this.pictureProcess.Location.X + this.pictureProcess.Width, this.pictureProcess.Location.Y + (int)(this.pictureProcess.Height * 0.010869565f));
                labelStep2.Location = new Point(this.pictureProcess.Location.X + this.pictureProcess.Width, this.pictureProcess.Location.Y + (int)(this.pictureProcess.Height * 0.19565217f));
                labelStep3.Location = new Point(this.pictureProcess.Location.X + this.pictureProcess.Width, this.pictureProcess.Location.Y + (int)(this.pictureProcess.Height * 0.26086956f));
                labelStep4.Location = new Point(this.pictureProcess.Location.X + this.pictureProcess.Width, this.pictureProcess.Location.Y + (int)(this.pictureProcess.Height * 0.61413044f));
                labelStep5.Location = new Point(this.pictureProcess.Location.X + this.pictureProcess.Width, this.pictureProcess.Location.Y + (int)(this.pictureProcess.Height * 0.8043478f));
                labelStep6.Location = new Point(this.pictureProcess.Location.X + this.pictureProcess.Width, this.pictureProcess.Location.Y + (int)(this.pictureProcess.Height * 0.8913044f));
            }
            else if ((screenWidth == 1536 && screenHeight == 864))
            {
                // 1536×864 passes neither earlier test, so it needs its own branch, which uses the
                // same fractions as the branch above; with a height of 744, step 2 lands at
                // 100+145 = 245.
                labelStep1.Location = new Point(this.pictureProcess.Location.X + this.pictureProcess.Width, this.pictureProcess.Location.Y + (int)(this.pictureProcess.Height * 0.010869565f));
                labelStep2.Location = new Point(this.pictureProcess.Location.X + this.pictureProcess.Width, this.pictureProcess.Location.Y + (int)(this.pictureProcess.Height * 0.19565217f));
                labelStep3.Location = new Point(this.pictureProcess.Location.X + this.pictureProcess.Width, this.pictureProcess.Location.Y + (int)(this.pictureProcess.Height * 0.26086956f));
                labelStep4.Location = new Point(this.pictureProcess.Location.X + this.pictureProcess.Width, this.pictureProcess.Location.Y + (int)(this.pictureProcess.Height * 0.61413044f));
                labelStep5.Location = new Point(this.pictureProcess.Location.X + this.pictureProcess.Width, this.pictureProcess.Location.Y + (int)(this.pictureProcess.Height * 0.8043478f));
                labelStep6.Location = new Point(this.pictureProcess.Location.X + this.pictureProcess.Width, this.pictureProcess.Location.Y + (int)(this.pictureProcess.Height * 0.8913044f));
            }
            else
            {
                // Larger screens use slightly different fractions; e.g. 960 × 0.20652173 = 198.26,
                // so step 2 goes to 100+198 = 298.
                labelStep1.Location = new Point(this.pictureProcess.Location.X + this.pictureProcess.Width, this.pictureProcess.Location.Y + (int)(this.pictureProcess.Height * 0.038043477f));
                labelStep2.Location = new Point(this.pictureProcess.Location.X + this.pictureProcess.Width, this.pictureProcess.Location.Y + (int)(this.pictureProcess.Height * 0.20652173f));
                labelStep3.Location = new Point(this.pictureProcess.Location.X + this.pictureProcess.Width, this.pictureProcess.Location.Y + (int)(this.pictureProcess.Height * 0.27173913f));
                labelStep4.Location = new Point(this.pictureProcess.Location.X + this.pictureProcess.Width, this.pictureProcess.Location.Y + (int)(this.pictureProcess.Height * 0.61413044f));
                labelStep5.Location = new Point(this.pictureProcess.Location.X + this.pictureProcess.Width, this.pictureProcess.Location.Y + (int)(this.pictureProcess.Height * 0.79347825f));
                // Labels sit flush with the picture's right edge at X = 70; for example, with a
                // height of 960, step 6 goes to 100+834 = 934.
                labelStep6.Location = new Point(this.pictureProcess.Location.X + this.pictureProcess.Width, this.pictureProcess.Location.Y + (int)(this.pictureProcess.Height * 0.8695652f));
            }
            // The column is shown only now, so it never appears at its designer sizes.
            this.panel1.Visible = true;
        }

        /// <summary>
        /// Part of the Form disposal chain. base.Dispose runs last, after the components container,
        /// and releases the child controls and the window handle.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// Only an explicit dispose (disposing true) releases components; a call with disposing
			// false goes straight to the base class.
			if (disposing && components != null)
			{
				((IDisposable)components).Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout is suspended and the picture boxes are put in BeginInit before their properties
		/// are set; EndInit and ResumeLayout then apply everything together. This method also sets
		/// Opacity to 0, makes the window maximized, borderless and topmost, enables KeyPreview,
		/// and hooks Load to LaserInstallForm_Load.
		/// </summary>
		private void InitializeComponent()
		{
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LaserInstallForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonUndo = new System.Windows.Forms.Button();
            this.buttonInstallCancel = new System.Windows.Forms.Button();
            this.labelStep6 = new System.Windows.Forms.Label();
            this.pictureBox6OK = new System.Windows.Forms.PictureBox();
            this.labelStep5 = new System.Windows.Forms.Label();
            this.labelStep4 = new System.Windows.Forms.Label();
            this.labelStep3 = new System.Windows.Forms.Label();
            this.labelStep2 = new System.Windows.Forms.Label();
            this.labelStep1 = new System.Windows.Forms.Label();
            this.pictureBox5OK = new System.Windows.Forms.PictureBox();
            this.pictureBox4OK = new System.Windows.Forms.PictureBox();
            this.pictureBox3OK = new System.Windows.Forms.PictureBox();
            this.pictureBox2OK = new System.Windows.Forms.PictureBox();
            this.pictureBox1OK = new System.Windows.Forms.PictureBox();
            this.pictureProcess = new System.Windows.Forms.PictureBox();
            this.pictureBoxgreendot = new System.Windows.Forms.PictureBox();
            this.labelStr = new System.Windows.Forms.Label();
            this.pictureStepInfo = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6OK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5OK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4OK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3OK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2OK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1OK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureProcess)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxgreendot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureStepInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(231)))));
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.labelStep6);
            this.panel1.Controls.Add(this.pictureBox6OK);
            this.panel1.Controls.Add(this.labelStep5);
            this.panel1.Controls.Add(this.labelStep4);
            this.panel1.Controls.Add(this.labelStep3);
            this.panel1.Controls.Add(this.labelStep2);
            this.panel1.Controls.Add(this.labelStep1);
            this.panel1.Controls.Add(this.pictureBox5OK);
            this.panel1.Controls.Add(this.pictureBox4OK);
            this.panel1.Controls.Add(this.pictureBox3OK);
            this.panel1.Controls.Add(this.pictureBox2OK);
            this.panel1.Controls.Add(this.pictureBox1OK);
            this.panel1.Controls.Add(this.pictureProcess);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(265, 608);
            this.panel1.TabIndex = 0;
            this.panel1.Visible = false;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(194)))), ((int)(((byte)(194)))));
            this.panel2.Controls.Add(this.buttonNext);
            this.panel2.Controls.Add(this.buttonUndo);
            this.panel2.Controls.Add(this.buttonInstallCancel);
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(264, 87);
            this.panel2.TabIndex = 32;
            // 
            // buttonNext
            // 
            this.buttonNext.BackColor = System.Drawing.Color.Silver;
            this.buttonNext.BackgroundImage = global::ObdaNor.Properties.Resources.ins_ico_nxt_n;
            this.buttonNext.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonNext.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonNext.Location = new System.Drawing.Point(210, 27);
            this.buttonNext.Margin = new System.Windows.Forms.Padding(0);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(43, 30);
            this.buttonNext.TabIndex = 17;
            this.buttonNext.TabStop = false;
            this.buttonNext.UseVisualStyleBackColor = false;
            // 
            // buttonUndo
            // 
            this.buttonUndo.BackColor = System.Drawing.Color.Silver;
            this.buttonUndo.BackgroundImage = global::ObdaNor.Properties.Resources.ins_ico_bak_gray;
            this.buttonUndo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonUndo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonUndo.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonUndo.Location = new System.Drawing.Point(153, 27);
            this.buttonUndo.Margin = new System.Windows.Forms.Padding(0);
            this.buttonUndo.Name = "buttonUndo";
            this.buttonUndo.Size = new System.Drawing.Size(43, 30);
            this.buttonUndo.TabIndex = 16;
            this.buttonUndo.TabStop = false;
            this.buttonUndo.UseVisualStyleBackColor = false;
            // 
            // buttonInstallCancel
            // 
            this.buttonInstallCancel.BackgroundImage = global::ObdaNor.Properties.Resources.ins_ico_cls_h;
            this.buttonInstallCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonInstallCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonInstallCancel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonInstallCancel.Location = new System.Drawing.Point(15, 27);
            this.buttonInstallCancel.Margin = new System.Windows.Forms.Padding(0);
            this.buttonInstallCancel.Name = "buttonInstallCancel";
            this.buttonInstallCancel.Size = new System.Drawing.Size(72, 30);
            this.buttonInstallCancel.TabIndex = 15;
            this.buttonInstallCancel.TabStop = false;
            this.buttonInstallCancel.Text = "Close";
            this.buttonInstallCancel.UseVisualStyleBackColor = true;
            // 
            // labelStep6
            // 
            this.labelStep6.AutoSize = true;
            this.labelStep6.BackColor = System.Drawing.Color.Transparent;
            this.labelStep6.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStep6.ForeColor = System.Drawing.Color.Black;
            this.labelStep6.Location = new System.Drawing.Point(67, 495);
            this.labelStep6.Name = "labelStep6";
            this.labelStep6.Size = new System.Drawing.Size(69, 16);
            this.labelStep6.TabIndex = 31;
            this.labelStep6.Text = "Calibration";
            // 
            // pictureBox6OK
            // 
            this.pictureBox6OK.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox6OK.Image = global::ObdaNor.Properties.Resources.ins_ico_chk;
            this.pictureBox6OK.Location = new System.Drawing.Point(216, 495);
            this.pictureBox6OK.Name = "pictureBox6OK";
            this.pictureBox6OK.Size = new System.Drawing.Size(30, 30);
            this.pictureBox6OK.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox6OK.TabIndex = 30;
            this.pictureBox6OK.TabStop = false;
            this.pictureBox6OK.Visible = false;
            // 
            // labelStep5
            // 
            this.labelStep5.AutoSize = true;
            this.labelStep5.BackColor = System.Drawing.Color.Transparent;
            this.labelStep5.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStep5.ForeColor = System.Drawing.Color.Black;
            this.labelStep5.Location = new System.Drawing.Point(67, 448);
            this.labelStep5.Name = "labelStep5";
            this.labelStep5.Size = new System.Drawing.Size(117, 16);
            this.labelStep5.TabIndex = 29;
            this.labelStep5.Text = "Touch Area Setting";
            // 
            // labelStep4
            // 
            this.labelStep4.AutoSize = true;
            this.labelStep4.BackColor = System.Drawing.Color.Transparent;
            this.labelStep4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStep4.ForeColor = System.Drawing.Color.Black;
            this.labelStep4.Location = new System.Drawing.Point(67, 366);
            this.labelStep4.Name = "labelStep4";
            this.labelStep4.Size = new System.Drawing.Size(146, 16);
            this.labelStep4.TabIndex = 28;
            this.labelStep4.Text = "Switch to IR light mode.";
            // 
            // labelStep3
            // 
            this.labelStep3.AutoSize = true;
            this.labelStep3.BackColor = System.Drawing.Color.Transparent;
            this.labelStep3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStep3.ForeColor = System.Drawing.Color.Black;
            this.labelStep3.Location = new System.Drawing.Point(67, 222);
            this.labelStep3.Name = "labelStep3";
            this.labelStep3.Size = new System.Drawing.Size(139, 16);
            this.labelStep3.TabIndex = 27;
            this.labelStep3.Text = "Laser Beam Alignment";
            // 
            // labelStep2
            // 
            this.labelStep2.AutoSize = true;
            this.labelStep2.BackColor = System.Drawing.Color.Transparent;
            this.labelStep2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStep2.ForeColor = System.Drawing.Color.Black;
            this.labelStep2.Location = new System.Drawing.Point(67, 192);
            this.labelStep2.Name = "labelStep2";
            this.labelStep2.Size = new System.Drawing.Size(163, 16);
            this.labelStep2.TabIndex = 26;
            this.labelStep2.Text = "Connect USB cable to PC.";
            // 
            // labelStep1
            // 
            this.labelStep1.AutoSize = true;
            this.labelStep1.BackColor = System.Drawing.Color.Transparent;
            this.labelStep1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStep1.ForeColor = System.Drawing.Color.Black;
            this.labelStep1.Location = new System.Drawing.Point(66, 115);
            this.labelStep1.Name = "labelStep1";
            this.labelStep1.Size = new System.Drawing.Size(165, 16);
            this.labelStep1.TabIndex = 25;
            this.labelStep1.Text = "Switch to visible light mode";
            // 
            // pictureBox5OK
            // 
            this.pictureBox5OK.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox5OK.Image = global::ObdaNor.Properties.Resources.ins_ico_chk;
            this.pictureBox5OK.Location = new System.Drawing.Point(216, 448);
            this.pictureBox5OK.Name = "pictureBox5OK";
            this.pictureBox5OK.Size = new System.Drawing.Size(30, 30);
            this.pictureBox5OK.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox5OK.TabIndex = 23;
            this.pictureBox5OK.TabStop = false;
            this.pictureBox5OK.Visible = false;
            // 
            // pictureBox4OK
            // 
            this.pictureBox4OK.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox4OK.Image = global::ObdaNor.Properties.Resources.ins_ico_chk;
            this.pictureBox4OK.Location = new System.Drawing.Point(216, 366);
            this.pictureBox4OK.Name = "pictureBox4OK";
            this.pictureBox4OK.Size = new System.Drawing.Size(30, 30);
            this.pictureBox4OK.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox4OK.TabIndex = 22;
            this.pictureBox4OK.TabStop = false;
            this.pictureBox4OK.Visible = false;
            // 
            // pictureBox3OK
            // 
            this.pictureBox3OK.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox3OK.Image = global::ObdaNor.Properties.Resources.ins_ico_chk;
            this.pictureBox3OK.Location = new System.Drawing.Point(216, 213);
            this.pictureBox3OK.Name = "pictureBox3OK";
            this.pictureBox3OK.Size = new System.Drawing.Size(30, 30);
            this.pictureBox3OK.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox3OK.TabIndex = 21;
            this.pictureBox3OK.TabStop = false;
            this.pictureBox3OK.Visible = false;
            // 
            // pictureBox2OK
            // 
            this.pictureBox2OK.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2OK.Image = global::ObdaNor.Properties.Resources.ins_ico_chk;
            this.pictureBox2OK.Location = new System.Drawing.Point(216, 177);
            this.pictureBox2OK.Name = "pictureBox2OK";
            this.pictureBox2OK.Size = new System.Drawing.Size(30, 30);
            this.pictureBox2OK.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2OK.TabIndex = 20;
            this.pictureBox2OK.TabStop = false;
            this.pictureBox2OK.Visible = false;
            // 
            // pictureBox1OK
            // 
            this.pictureBox1OK.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1OK.Image = global::ObdaNor.Properties.Resources.ins_ico_chk;
            this.pictureBox1OK.Location = new System.Drawing.Point(216, 105);
            this.pictureBox1OK.Name = "pictureBox1OK";
            this.pictureBox1OK.Size = new System.Drawing.Size(30, 30);
            this.pictureBox1OK.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1OK.TabIndex = 19;
            this.pictureBox1OK.TabStop = false;
            this.pictureBox1OK.Visible = false;
            // 
            // pictureProcess
            // 
            this.pictureProcess.BackColor = System.Drawing.Color.Transparent;
            this.pictureProcess.BackgroundImage = global::ObdaNor.Properties.Resources._1;
            this.pictureProcess.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureProcess.Location = new System.Drawing.Point(21, 105);
            this.pictureProcess.Name = "pictureProcess";
            this.pictureProcess.Size = new System.Drawing.Size(73, 438);
            this.pictureProcess.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureProcess.TabIndex = 18;
            this.pictureProcess.TabStop = false;
            // 
            // pictureBoxgreendot
            // 
            this.pictureBoxgreendot.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxgreendot.BackgroundImage = global::ObdaNor.Properties.Resources.ico_green_dot_W;
            this.pictureBoxgreendot.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxgreendot.Location = new System.Drawing.Point(437, 192);
            this.pictureBoxgreendot.Name = "pictureBoxgreendot";
            this.pictureBoxgreendot.Size = new System.Drawing.Size(23, 21);
            this.pictureBoxgreendot.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxgreendot.TabIndex = 3;
            this.pictureBoxgreendot.TabStop = false;
            // 
            // labelStr
            // 
            this.labelStr.AutoSize = true;
            this.labelStr.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStr.Location = new System.Drawing.Point(460, 192);
            this.labelStr.Name = "labelStr";
            this.labelStr.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelStr.Size = new System.Drawing.Size(76, 17);
            this.labelStr.TabIndex = 2;
            this.labelStr.Text = " 打開上蓋";
            // 
            // pictureStepInfo
            // 
            this.pictureStepInfo.BackgroundImage = global::ObdaNor.Properties.Resources.ins_stp_1_1;
            this.pictureStepInfo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureStepInfo.Location = new System.Drawing.Point(324, 0);
            this.pictureStepInfo.Name = "pictureStepInfo";
            this.pictureStepInfo.Size = new System.Drawing.Size(361, 278);
            this.pictureStepInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureStepInfo.TabIndex = 4;
            this.pictureStepInfo.TabStop = false;
            // 
            // LaserInstallForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(960, 657);
            this.Controls.Add(this.pictureBoxgreendot);
            this.Controls.Add(this.labelStr);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pictureStepInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "LaserInstallForm";
            this.Opacity = 0D;
            this.Text = "LaserInstallForm";
            this.TopMost = true;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.LaserInstallForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6OK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5OK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4OK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3OK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2OK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1OK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureProcess)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxgreendot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureStepInfo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
