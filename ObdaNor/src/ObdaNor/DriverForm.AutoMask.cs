/*
 * Starts the automatic mask pass and provides the small popup menus and checks around it. The menu
 * handler calls AutoMaskProcess, which switches capture settings, reconnects, and opens a black
 * full-screen window with a white dot and a message. It then hides the cursor and starts
 * AutoCalibrationTimer, which carries the process on. MaskProcessCeiling builds the same window
 * but starts CeilingMaskTimer instead. The two popup builders draw borderless two-row menus.
 * UserAutoManualDLG reports the choice through the AutoMode field, set by click handlers that
 * reach the dialog through the form2 field. The fields screenWidth, screenHeight, target to
 * target5 and ImageCalibrationForm are rebuilt on every run and read by the step code in the
 * calibration half.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Input;

using System.Runtime.Remoting.Lifetime;
using System.ComponentModel.Design;
using System.Management;
using AForge;
using AForge.Controls;
using AForge.Video;
using AForge.Video.DirectShow;
using System.IO.Ports;
using System.Runtime.InteropServices.ComTypes;




namespace ObdaNor
{
    public partial class DriverForm : Form
    {
        /// <summary>
        /// The sender and arguments are never read, so MaskdoCalibration can call this with nulls
        /// to chain into a new automatic pass. The driver checkbox is cleared before THStart(15000)
        /// and AutoMaskProcess run, so those two steps start with the driver unchecked.
        /// </summary>
        private void autoMaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            checkBoxDriver.Checked = false;
            THStart(15000);
            AutoMaskProcess();
        }

        /// <summary>
        /// Shows a modal, borderless two-row popup with its top-left corner at screen point (x, y)
        /// and returns the DialogResult from ShowDialog. Row selectindex is highlighted: 0 marks
        /// the top row, and any other value, such as 1 or -1, marks the bottom row. The hidden OK
        /// button is the AcceptButton, so pressing Enter closes the popup with OK.
        /// </summary>
        public DialogResult UserSelectionDLG(int x, int y, string selectitem1, string selectitem2, int selectindex)
        {
            // Kept in the form field rather than a local, and replaced on every call.
            form = new Form();
            Label selectlabel = new Label();
            Label selectlabel2 = new Label();
            PictureBox selectpic = new PictureBox();
            PictureBox selectpic2 = new PictureBox();
            Button okButton = new Button();
            Button cancelButton = new Button();

            // The font and its family are created for each call and disposed only after the modal
            // loop has returned.
            FontFamily fontFamily = new FontFamily("Arial");
            Font font = new Font(fontFamily, 12, FontStyle.Regular);

            // The buttons stay invisible but remain in the control collection with DialogResult
            // values, so keyboard accept and cancel can still close the form.
            okButton.Visible = false;
            cancelButton.Visible = false;

            form.Text = "";
            selectlabel.Text = selectitem1;
            selectlabel2.Text = selectitem2;
            // Only the first item is visible here, although the second label still gets its
            // colours, font and position below.
            selectlabel2.Visible = false;


            selectpic.BackColor = Color.Transparent;
            // The two picture boxes form 50-pixel-high bands across the full 195-pixel width,
            // starting at y=5 and y=55. The labels sit inside them at y=20 and y=70.
            selectpic.SetBounds(0, 5, 195, 50);

            selectpic2.BackColor = Color.Transparent;
            selectpic2.SetBounds(0, 55, 195, 50);

            // The selected row gets white text on green (83, 169, 63) and the select-bar image.
            // The other row gets black text on white and no image.
            if (selectindex == 0)
            {
                selectlabel.ForeColor = Color.White;
                selectlabel.BackColor = Color.FromArgb(83, 169, 63);
                selectpic.Image = Properties.Resources.select_bar_popup;
                selectlabel2.ForeColor = Color.Black;
                selectlabel2.BackColor = Color.White;
                selectpic2.Image = null;
            }
            else
            {
                selectlabel.ForeColor = Color.Black;
                selectlabel.BackColor = Color.White;
                selectpic.Image = null;
                selectlabel2.ForeColor = Color.White;
                selectlabel2.BackColor = Color.FromArgb(83, 169, 63);
                selectpic2.Image = Properties.Resources.select_bar_popup;
            }

            okButton.DialogResult = DialogResult.OK;
            cancelButton.DialogResult = DialogResult.Cancel;
            // AutoSize is turned on after SetBounds, so the label shrinks or grows to fit its
            // text; in effect only the location (50, 20) from this call remains.
            selectlabel.SetBounds(50, 20, 50, 22);
            selectlabel.Font = font;
            selectlabel.AutoSize = true;

            selectlabel2.SetBounds(50, 70, 50, 22);
            selectlabel2.Font = font;
            selectlabel2.AutoSize = true;

            // 110 pixels fits both bands: the 5-pixel top offset plus two 50-pixel bands ends at
            // 105, leaving 5 pixels below.
            form.ClientSize = new Size(195, 110);
            // Controls added earlier sit higher in the z-order, so the labels draw above the
            // picture-box bands they overlap.
            form.Controls.AddRange(new Control[] { selectlabel, selectlabel2, selectpic, selectpic2, okButton, cancelButton });
            form.FormBorderStyle = FormBorderStyle.None;
            

            // Each row's picture box and its label share one handler, so a click on the text and a
            // click on the band behave the same way.
            selectpic.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Pic_MouseClick);
            selectpic2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Pic2_MouseClick);
            selectlabel.MouseClick += new MouseEventHandler(this.Pic_MouseClick);
            selectlabel2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Pic2_MouseClick);
            form.BackgroundImage = Properties.Resources.popup_menu;
            form.BackgroundImageLayout = ImageLayout.Stretch;


            // With Manual start position, Location is honoured as screen coordinates instead of
            // being centred by Windows.
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new Point(x, y);
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.ShowInTaskbar = false;
            form.AcceptButton = okButton;
            form.ControlBox = false;
            form.TopMost = true;
            
            // Blocks until the popup closes. The form, font and family are then disposed, and the
            // captured result is returned.
            DialogResult result = form.ShowDialog();
            form.Update();
            form.Dispose();
            font.Dispose();
            fontFamily.Dispose();
            return result;
        }

        private void Pic2_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void Pic_MouseClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Same layout as UserSelectionDLG, but both rows are visible, it is shown owned by this
        /// form, and nothing is returned. The caller reads AutoMode after the call instead: a
        /// top-row click sets 1, a bottom-row click sets 0. Escape closes through CancelButton and
        /// leaves AutoMode at its previous value.
        /// </summary>
        public void UserAutoManualDLG(int x, int y, string selectitem1, string selectitem2, int selectindex)
        {
            // Kept in the form2 field because AutoPic_MouseClick and MaunalPic2_MouseClick need it
            // to reach the accept and cancel buttons and to close the popup.
            form2 = new Form();
            Label selectlabel = new Label();
            Label selectlabel2 = new Label();
            PictureBox selectpic = new PictureBox();
            PictureBox selectpic2 = new PictureBox();
            Button okButton = new Button();
            Button cancelButton = new Button();

            FontFamily fontFamily = new FontFamily("Arial");
            Font font = new Font(fontFamily, 12, FontStyle.Regular);

            okButton.Visible = false;
            cancelButton.Visible = false;

            form2.Text = "";
            selectlabel.Text = selectitem1;
            selectlabel2.Text = selectitem2;


            selectpic.BackColor = Color.Transparent;
            selectpic.SetBounds(0, 5, 195, 50);

            selectpic2.BackColor = Color.Transparent;
            selectpic2.SetBounds(0, 55, 195, 50);

            if (selectindex == 0)
            {
                selectlabel.ForeColor = Color.White;
                selectlabel.BackColor = Color.FromArgb(83, 169, 63);
                selectpic.Image = Properties.Resources.select_bar_popup;
                selectlabel2.ForeColor = Color.Black;
                selectlabel2.BackColor = Color.White;
                selectpic2.Image = null;
            }
            else
            {
                selectlabel.ForeColor = Color.Black;
                selectlabel.BackColor = Color.White;
                selectpic.Image = null;
                selectlabel2.ForeColor = Color.White;
                selectlabel2.BackColor = Color.FromArgb(83, 169, 63);
                selectpic2.Image = Properties.Resources.select_bar_popup;
            }

            okButton.DialogResult = DialogResult.OK;
            cancelButton.DialogResult = DialogResult.Cancel;
            selectlabel.SetBounds(50, 20, 50, 22);
            selectlabel.Font = font;
            selectlabel.AutoSize = true;

            selectlabel2.SetBounds(50, 70, 50, 22);
            selectlabel2.Font = font;
            selectlabel2.AutoSize = true;

            form2.ClientSize = new Size(195, 110);
            form2.Controls.AddRange(new Control[] { selectlabel, selectlabel2, selectpic, selectpic2, okButton, cancelButton });
            form2.FormBorderStyle = FormBorderStyle.None;

            // Top row (picture and label) goes to the handler that sets AutoMode = 1; bottom row
            // goes to the one that sets AutoMode = 0.
            selectpic.MouseClick += new System.Windows.Forms.MouseEventHandler(this.AutoPic_MouseClick);
            selectpic2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MaunalPic2_MouseClick);
            selectlabel.MouseClick += new MouseEventHandler(this.AutoPic_MouseClick);
            selectlabel2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MaunalPic2_MouseClick);
            form2.BackgroundImage = Properties.Resources.popup_menu;
            form2.BackgroundImageLayout = ImageLayout.Stretch;


            form2.StartPosition = FormStartPosition.Manual;
            form2.Location = new Point(x, y);
            form2.MinimizeBox = false;
            form2.MaximizeBox = false;
            form2.ShowInTaskbar = false;
            form2.AcceptButton = okButton;
            // Unlike UserSelectionDLG, a CancelButton is registered here, so Escape dismisses the
            // popup without either click handler running.
            form2.CancelButton = cancelButton;
            form2.ControlBox = false;
            form2.TopMost = true;
            // Passing this makes DriverForm the owner. The call returns only after a click handler
            // or Escape ends the modal loop.
            form2.ShowDialog(this);
            form2.Update();
            form2.Dispose();
            font.Dispose();
            fontFamily.Dispose();

        }
        /// <summary>
        /// PerformClick on the hidden cancel button sets DialogResult.Cancel and ends the dialog.
        /// The modal loop only exits after this handler returns, so AutoMode is already 0 when
        /// UserAutoManualDLG resumes.
        /// </summary>
        private void MaunalPic2_MouseClick(object sender, MouseEventArgs e)
        { 
            form2.CancelButton.PerformClick();
            form2.Close();
            AutoMode = 0;
        }
        /// <summary>
        /// Same as the bottom-row handler but through the accept button, leaving AutoMode = 1 by
        /// the time the caller continues.
        /// </summary>
        private void AutoPic_MouseClick(object sender, MouseEventArgs e)
        {
            form2.AcceptButton.PerformClick();
            form2.Close();
            AutoMode = 1;
        }

        /// <summary>
        /// The order matters: capture-related flags and checkboxes are set first, and then
        /// connectButton_Click reconnects, so the new connection starts with those settings. After
        /// that the full-screen window is built and shown, the other window is notified, IR is
        /// opened, the cursor is hidden, and AutoCalibrationTimer starts. The method returns at
        /// once and leaves the following steps to the timer.
        /// </summary>
        private void AutoMaskProcess()
        {
            MaskAutoState = true;
            checkbackground.Checked = false;
            checkBoxRegionGain.Checked = false;
            AutoModeUVC = true;
            LaserSyncTrigger(false);
            checkBox3.Checked = true;
            connectButton_Click(null, null);

            Rectangle resolution = new Rectangle();
            bool bMultiMonitorDetect = false;
            ImageCalibrationForm = new FENTANEX.AutoCalibrationForm();
            //Always on the top
            ImageCalibrationForm.TopMost = true;
            // IntoCalibration and cursorControl stay in this state until a finishing step such as
            // MaskdoCalibration state 5 or doCalibration state 10 resets them.
            IntoCalibration = true;
            cursorControl = false;
            // New picture boxes replace those from any earlier run. All five get the dot image,
            // but only target5 is added to the window in this method.
            target = new System.Windows.Forms.PictureBox();
            target2 = new System.Windows.Forms.PictureBox();
            target3 = new System.Windows.Forms.PictureBox();
            target4 = new System.Windows.Forms.PictureBox();
            target5 = new System.Windows.Forms.PictureBox();
            if (bMultiMonitorDetect)
            {
                foreach (System.Windows.Forms.Screen s in System.Windows.Forms.Screen.AllScreens)
                {
                    if (!(s.Primary))
                    {
                        screenWidth = s.Bounds.Width;
                        screenHeight = s.Bounds.Height;
                    }
                }
            }
            else
            {
                // screenWidth and screenHeight are shared fields. The target positions below and
                // the step code in MaskdoCalibration and doCalibration all compute from them.
                screenWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                screenHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
            }
            // set ImageCalibrationForm size according to screen resolution
            ImageCalibrationForm.WindowState = System.Windows.Forms.FormWindowState.Normal;
            //Form ImgeCalibration title bar
            ImageCalibrationForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            ImageCalibrationForm.BackColor = System.Drawing.Color.Black;

            // Both upper branches give 60, so the dot is 60 pixels on primary screens at least
            // 1280 wide and 50 pixels below that; for example, 1024 wide gives 50.
            int calibrationPointSize = 60;
            if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width >= 1920)
                calibrationPointSize = 60;
            else
                if ((System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width >= 1280) && (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width < 1920))
                calibrationPointSize = 60;
            else
                calibrationPointSize = 50;
            // A 32-bit ARGB bitmap keeps the area outside the circle transparent. The circle is
            // inset by one pixel (60 gives a 58x58 ellipse at 1,1) so the anti-aliased edge is not
            // clipped.
            System.Drawing.Bitmap calibrationPointBitmap = new Bitmap(calibrationPointSize, calibrationPointSize, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Graphics graphics;
            graphics = System.Drawing.Graphics.FromImage(calibrationPointBitmap);
            Pen blackPen = new Pen(Color.White, 3);
            Pen redPen = new Pen(Color.White, 2);
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            graphics.FillEllipse(Brushes.White, new Rectangle(1, 1, calibrationPointSize -2 , calibrationPointSize -2));
            graphics.Dispose();
            blackPen.Dispose();
            redPen.Dispose();
            target.BackColor = Color.Transparent;
            target2.BackColor = Color.Transparent;
            target3.BackColor = Color.Transparent;
            target4.BackColor = Color.Transparent;

        
            // define the dpi for drawing purpose 
            float DPIScale = 0;
            // The scale is 1 only when the primary screen is strictly larger than 800x600 in both
            // directions. Exactly 800x600 gives 0.7, so a 50-pixel dot becomes a 35-pixel box.
            if ((System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width > 800) && (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height > 600))
            { DPIScale = 1; 
            }
            else DPIScale = 0.7f;

            //mask calibration ICON size
            target.Height = (int)(calibrationPointBitmap.Size.Height * DPIScale);
            // Every target box gets the same scaled size, and StretchImage fits the shared bitmap
            // into it.
            target.Width = (int)(calibrationPointBitmap.Size.Width * DPIScale);
            target.SizeMode = PictureBoxSizeMode.StretchImage;
            target.Image = calibrationPointBitmap;

            target2.Height = (int)(calibrationPointBitmap.Size.Height * DPIScale);
            target2.Width = (int)(calibrationPointBitmap.Size.Width * DPIScale);
            target2.SizeMode = PictureBoxSizeMode.StretchImage;
            target2.Image = calibrationPointBitmap;

            target3.Height = (int)(calibrationPointBitmap.Size.Height * DPIScale);
            target3.Width = (int)(calibrationPointBitmap.Size.Width * DPIScale);
            target3.SizeMode = PictureBoxSizeMode.StretchImage;
            target3.Image = calibrationPointBitmap;

            target4.Height = (int)(calibrationPointBitmap.Size.Height * DPIScale);
            target4.Width = (int)(calibrationPointBitmap.Size.Width * DPIScale);
            target4.SizeMode = PictureBoxSizeMode.StretchImage;
            target4.Image = calibrationPointBitmap;

            target5.Height = (int)(calibrationPointBitmap.Size.Height * DPIScale);
            target5.Width = (int)(calibrationPointBitmap.Size.Width * DPIScale);
            target5.SizeMode = PictureBoxSizeMode.StretchImage;
            target5.Image = calibrationPointBitmap;

            // Each corner target is centred on a point calibrationMargin of the way in from its
            // two nearest edges. For example, with a 1920x1080 screen, a margin of 0.1 and a
            // 60-pixel box, target lands at (192-30, 108-30) = (162, 78).
            target.Location = new System.Drawing.Point((int)(screenWidth * calibrationMargin) - target.Width / 2, (int)(screenHeight * calibrationMargin) - target.Height / 2);
            target2.Location = new System.Drawing.Point((int)(screenWidth - (screenWidth * calibrationMargin + target2.Width / 2)), (int)(screenHeight * calibrationMargin) - target2.Height / 2);
            target3.Location = new System.Drawing.Point((int)(screenWidth * calibrationMargin - target3.Width / 2), (int)(screenHeight - (screenHeight * calibrationMargin + target3.Height / 2)));
            // In the target5 line below, W - (W*0.5 + w/2) reduces to W/2 - w/2 and H - (H*(1-m) +
            // h/2) reduces to H*m - h/2. So the dot is centred horizontally on the same row as the
            // top corners: (930, 78) in the example above.
            target4.Location = new System.Drawing.Point((int)(screenWidth - (screenWidth * calibrationMargin + target4.Width / 2)), (int)(screenHeight - (screenHeight * calibrationMargin + target4.Height / 2)));
            //center mask calibration point
            target5.Location = new System.Drawing.Point((int)(screenWidth - (screenWidth * 0.5 + target5.Width / 2)), (int)(screenHeight - (screenHeight * (1-calibrationMargin) + target5.Height / 2)));

            DisplayText = new Label();
            DisplayText.AutoSize = true;
            // The message label uses double the default font size on a red background and follows
            // right-to-left layout when RTLactive is set.
            DisplayText.Font = ChangeFontSize(DisplayText.Font, DisplayText.Font.Size * 2);
            DisplayText.BackColor = Color.Red;

            if (RTLactive)
            {
                DisplayText.RightToLeft = RightToLeft.Yes;
            }

            DisplayText.Text = Msg_MaskProcess;

            // The width is estimated as character count times font line height. With AutoSize on,
            // the label can still resize itself to the text.
            DisplayText.Width = DisplayText.Text.Length * DisplayText.Font.Height;
            // 40 pixels from the left edge, vertically centred: half the screen height minus half
            // the label height, using integer division.
            DisplayText.Location = new System.Drawing.Point(40, (int)(screenHeight / 2 - (DisplayText.Size.Height / 2)));
            ImageCalibrationForm.Controls.Add(DisplayText);
            ImageCalibrationForm.Controls.Add(target5);
            ImageCalibrationForm.Text = "Auto Calibtation";
            // The window is created fresh on each run, so these handlers are attached once per
            // window instance.
            ImageCalibrationForm.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ImageCalibrationForm_KeyDown);
            ImageCalibrationForm.Paint += new System.Windows.Forms.PaintEventHandler(this.ImageCalibrationForm_Paint);
            // The window is shown before it is placed, so the working area comes from the screen
            // that actually holds the form.
            ImageCalibrationForm.Show();
            if (bMultiMonitorDetect)
            {
                foreach (System.Windows.Forms.Screen s in System.Windows.Forms.Screen.AllScreens)
                {
                    if (!(s.Primary))
                    {
                        ImageCalibrationForm.Left = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                        resolution = Screen.GetWorkingArea(ImageCalibrationForm);
                    }
                }
            }
            else
            {
                resolution = Screen.GetWorkingArea(ImageCalibrationForm);
                ImageCalibrationForm.Left = 0;
            }

            ImageCalibrationForm.Top = 0;
            // The explicit size is set from the working area, and the window is then maximized,
            // which takes over its final bounds.
            ImageCalibrationForm.Size = new System.Drawing.Size(resolution.Width, resolution.Height);
            ImageCalibrationForm.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            ImageCalibrationForm.TopMost = true;
            // The target window is found by a fixed title, falling back to AppName. It receives
            // the private message 0x8016 with zero parameters; doCalibration state 10 sends 0x8017
            // to a window found the same way.
            IntPtr winHandle = Win32Api.FindWindow(null, "LightPenIII");
            if (winHandle == IntPtr.Zero)
            {
                winHandle = Win32Api.FindWindow(null, AppName);
            }

            Win32Api.SendMessage(winHandle, 0x8016, IntPtr.Zero, IntPtr.Zero);

            // Cursor.Hide is counted, so the cursor stays hidden until a matching Cursor.Show, as
            // in MaskdoCalibration state 5 or doCalibration state 10.
            IRopen();
            //hide mouse arrow thru driver. Workaround for some PC won't go to corner
            Cursor.Hide();
            AutoCalibrationTimer.Start();
        }


        /// <summary>
        /// Same setup as AutoMaskProcess with three differences. It clears the driver checkbox and
        /// CrossPattern itself, it attaches no KeyDown handler to the window, and it finishes by
        /// starting CeilingMaskTimer instead of AutoCalibrationTimer.
        /// </summary>
        private void MaskProcessCeiling()
        {
            checkBoxDriver.Checked = false;
            CrossPattern = false;
            MaskAutoState = true;
            checkbackground.Checked = false;
            checkBoxRegionGain.Checked = false;
            AutoModeUVC = true;
            LaserSyncTrigger(false);
            checkBox3.Checked = true;
            // As in AutoMaskProcess, the reconnect comes after the capture flags so that it picks
            // them up.
            connectButton_Click(null, null);

            Rectangle resolution = new Rectangle();
            bool bMultiMonitorDetect = false;
            ImageCalibrationForm = new FENTANEX.AutoCalibrationForm();
            //Always on the top
            ImageCalibrationForm.TopMost = true;
            IntoCalibration = true;
            cursorControl = false;
            target = new System.Windows.Forms.PictureBox();
            target2 = new System.Windows.Forms.PictureBox();
            target3 = new System.Windows.Forms.PictureBox();
            target4 = new System.Windows.Forms.PictureBox();
            target5 = new System.Windows.Forms.PictureBox();
            if (bMultiMonitorDetect)
            {
                foreach (System.Windows.Forms.Screen s in System.Windows.Forms.Screen.AllScreens)
                {
                    if (!(s.Primary))
                    {
                        screenWidth = s.Bounds.Width;
                        screenHeight = s.Bounds.Height;
                    }
                }
            }
            else
            {
                screenWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                screenHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
            }
            // set ImageCalibrationForm size according to screen resolution
            ImageCalibrationForm.WindowState = System.Windows.Forms.FormWindowState.Normal;
            //Form ImgeCalibration title bar
            ImageCalibrationForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            ImageCalibrationForm.BackColor = System.Drawing.Color.Black;

            int calibrationPointSize = 60;
            if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width >= 1920)
                calibrationPointSize = 60;
            else
                if ((System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width >= 1280) && (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width < 1920))
                calibrationPointSize = 60;
            else
                calibrationPointSize = 50;
            System.Drawing.Bitmap calibrationPointBitmap = new Bitmap(calibrationPointSize, calibrationPointSize, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Graphics graphics;
            graphics = System.Drawing.Graphics.FromImage(calibrationPointBitmap);
            Pen blackPen = new Pen(Color.White, 3);
            Pen redPen = new Pen(Color.White, 2);
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            graphics.FillEllipse(Brushes.White, new Rectangle(1, 1, calibrationPointSize - 2, calibrationPointSize - 2));
            graphics.Dispose();
            blackPen.Dispose();
            redPen.Dispose();
            target.BackColor = Color.Transparent;
            target2.BackColor = Color.Transparent;
            target3.BackColor = Color.Transparent;
            target4.BackColor = Color.Transparent;


            // define the dpi for drawing purpose 
            float DPIScale = 0;
            if ((System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width > 800) && (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height > 600))
            {
                DPIScale = 1;
            }
            else DPIScale = 0.7f;

            //mask calibration ICON size
            target.Height = (int)(calibrationPointBitmap.Size.Height * DPIScale);
            target.Width = (int)(calibrationPointBitmap.Size.Width * DPIScale);
            target.SizeMode = PictureBoxSizeMode.StretchImage;
            target.Image = calibrationPointBitmap;

            target2.Height = (int)(calibrationPointBitmap.Size.Height * DPIScale);
            target2.Width = (int)(calibrationPointBitmap.Size.Width * DPIScale);
            target2.SizeMode = PictureBoxSizeMode.StretchImage;
            target2.Image = calibrationPointBitmap;

            target3.Height = (int)(calibrationPointBitmap.Size.Height * DPIScale);
            target3.Width = (int)(calibrationPointBitmap.Size.Width * DPIScale);
            target3.SizeMode = PictureBoxSizeMode.StretchImage;
            target3.Image = calibrationPointBitmap;

            target4.Height = (int)(calibrationPointBitmap.Size.Height * DPIScale);
            target4.Width = (int)(calibrationPointBitmap.Size.Width * DPIScale);
            target4.SizeMode = PictureBoxSizeMode.StretchImage;
            target4.Image = calibrationPointBitmap;

            target5.Height = (int)(calibrationPointBitmap.Size.Height * DPIScale);
            target5.Width = (int)(calibrationPointBitmap.Size.Width * DPIScale);
            target5.SizeMode = PictureBoxSizeMode.StretchImage;
            target5.Image = calibrationPointBitmap;

            target.Location = new System.Drawing.Point((int)(screenWidth * calibrationMargin) - target.Width / 2, (int)(screenHeight * calibrationMargin) - target.Height / 2);
            target2.Location = new System.Drawing.Point((int)(screenWidth - (screenWidth * calibrationMargin + target2.Width / 2)), (int)(screenHeight * calibrationMargin) - target2.Height / 2);
            target3.Location = new System.Drawing.Point((int)(screenWidth * calibrationMargin - target3.Width / 2), (int)(screenHeight - (screenHeight * calibrationMargin + target3.Height / 2)));
            target4.Location = new System.Drawing.Point((int)(screenWidth - (screenWidth * calibrationMargin + target4.Width / 2)), (int)(screenHeight - (screenHeight * calibrationMargin + target4.Height / 2)));
            //center mask calibration point
            target5.Location = new System.Drawing.Point((int)(screenWidth - (screenWidth * 0.5 + target5.Width / 2)), (int)(screenHeight - (screenHeight * (1 - calibrationMargin) + target5.Height / 2)));

            DisplayText = new Label();
            DisplayText.AutoSize = true;
            DisplayText.Font = ChangeFontSize(DisplayText.Font, DisplayText.Font.Size * 2);
            DisplayText.BackColor = Color.Red;

            if (RTLactive)
            {
                DisplayText.RightToLeft = RightToLeft.Yes;
            }

            DisplayText.Text = Msg_MaskProcess;

            DisplayText.Width = DisplayText.Text.Length * DisplayText.Font.Height;
            DisplayText.Location = new System.Drawing.Point(40, (int)(screenHeight / 2 - (DisplayText.Size.Height / 2)));
            ImageCalibrationForm.Controls.Add(DisplayText);
            ImageCalibrationForm.Controls.Add(target5);
            ImageCalibrationForm.Text = "Auto Calibtation";
            // Only Paint is hooked here, so key presses on this window reach no handler from this
            // method.
            ImageCalibrationForm.Paint += new System.Windows.Forms.PaintEventHandler(this.ImageCalibrationForm_Paint);
            ImageCalibrationForm.Show();
            if (bMultiMonitorDetect)
            {
                foreach (System.Windows.Forms.Screen s in System.Windows.Forms.Screen.AllScreens)
                {
                    if (!(s.Primary))
                    {
                        ImageCalibrationForm.Left = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                        resolution = Screen.GetWorkingArea(ImageCalibrationForm);
                    }
                }
            }
            else
            {
                resolution = Screen.GetWorkingArea(ImageCalibrationForm);
                ImageCalibrationForm.Left = 0;
            }

            ImageCalibrationForm.Top = 0;
            ImageCalibrationForm.Size = new System.Drawing.Size(resolution.Width, resolution.Height);
            ImageCalibrationForm.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            ImageCalibrationForm.TopMost = true;
            IntPtr winHandle = Win32Api.FindWindow(null, "LightPenIII");
            if (winHandle == IntPtr.Zero)
            {
                winHandle = Win32Api.FindWindow(null, AppName);
            }

            Win32Api.SendMessage(winHandle, 0x8016, IntPtr.Zero, IntPtr.Zero);

            // IR is opened and the cursor hidden before the ceiling timer starts driving the
            // steps.
            IRopen();
            //hide mouse arrow thru driver. Workaround for some PC won't go to corner
            Cursor.Hide();
            // This method returns at once; the following steps run from the CeilingMaskTimer tick
            // handler.
            CeilingMaskTimer.Start();
        }

        /// <summary>
        /// Reads the SM_DIGITIZER metric and returns silently if any of the low-byte flags "ready"
        /// (0x80), "multi-input" (0x40) or "integrated touch" (0x01) is set. Only when none is set
        /// does it show the preview message. For example, 0xC1 returns at the first test, while 0
        /// shows the message. The extra &amp; 0xFF does not change any of the tests.
        /// </summary>
        private void deviceCheckToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int m = Win32Api.GetSystemMetrics(SystemMetrics.SM_DIGITIZER);

            if ((m & 0xFF & 0x80) > 0)  //digitizer ready
            {
                return;
            }

            if ((m & 0xFF & 0x40) > 0)   //multi-input digitizer
            {
                return;
            }
            if ((m & 0xFF & 0x01) > 0)   //integrated touch digitizer
            {
                return;
            }
            string message = Msg_Maskpreviewlong;
            if (RTLactive)
            {
                // In right-to-left mode the message must contain at least three colons. Its first
                // four pieces are joined in reverse order without the colons, and any pieces after
                // the fourth are dropped.
                string[] pEle = message.Split(':');
                message = (pEle[3] + pEle[2] + pEle[1] + pEle[0]);
            }
            MessageBox.Show(message, "Info.");
        }

        /// <summary>
        /// Both flags are set before delegating, so the shared image-calibration handler runs in
        /// automatic mode with MaskOrCalibration 2.
        /// </summary>
        private void Menu_CalibrationAuto_Click(object sender, EventArgs e)
        {
            AutoModeUVC = true;
            MaskOrCalibration = 2;    
            Menu_ImageCalibration_Click(null, null);
        }

        private void CalibrationForm_Paint(object sender, PaintEventArgs e)
        {
            Pen redPen = new Pen(Brushes.Red, 1);
            Pen blackPen = new Pen(Brushes.Black, 3);
            Pen YlwPen = new Pen(Brushes.Yellow, 1);
            redPen.Dispose();
            blackPen.Dispose();
            YlwPen.Dispose();
        }

    }
}
