/*
 * Runs the camera-based auto calibration and the full-preview tools of the driver window. A menu
 * click shows a start dialog, which its Load handler lays out and its Start button closes. On OK
 * the click handler switches off background, region-gain, driver and touch options and connects
 * the UVC camera. It then opens a borderless black full-screen form with nine white-disc targets
 * and a message label, hides the cursor, notifies a window by message and starts the calibration
 * timer. Closing that form restores the cursor, state flags and HID. The full-preview button
 * either draws a zoomed tile of the live camera frame with guide lines, or reads image data from
 * the HID device into a grey bitmap through LoadFullShrunkImagedopreview.
 */
using System;
using AForge.Video.DirectShow;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Management;
using System.Threading;
using System.Net.Sockets;
using System.Net.Security;
using System.Resources;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using AForge.Controls;

namespace ObdaNor
{
    public partial class DriverForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Entry point for image calibration. It returns early on a cancelled dialog or a failed
        /// camera connection, and otherwise leaves a topmost calibration form open with the timer
        /// running.
        /// </summary>
        private void Menu_ImageCalibration_Click(object sender, EventArgs e)
        {
            // A new dialog is built on each click, and its handlers are wired before ShowDialog so
            // that autoMsgDialg_Load does the layout before the dialog first appears.
            autoMsgDialg = new AutoMsgForm();


            autoMsgDialg.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            autoMsgDialg.buttonStart.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonStart_MouseDown);
            autoMsgDialg.buttonStart.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonStart_MouseUp);
            autoMsgDialg.Load += new System.EventHandler(this.autoMsgDialg_Load);

            // A Language value of 5 switches the dialog to defaultKOLangFont at 11 pt; every other
            // value uses defaultLangFont at 10 pt.
            if (Language != 5)
            {
                autoMsgDialg.label1.Font = new System.Drawing.Font(defaultLangFont, 10F);
                autoMsgDialg.label2.Font = new System.Drawing.Font(defaultLangFont, 10F);
                autoMsgDialg.buttonStart.Font = new System.Drawing.Font(defaultLangFont, 10F);
            }
            else
            {
                autoMsgDialg.label1.Font = new System.Drawing.Font(defaultKOLangFont, 11F);
                autoMsgDialg.label2.Font = new System.Drawing.Font(defaultKOLangFont, 11F);
                autoMsgDialg.buttonStart.Font = new System.Drawing.Font(defaultKOLangFont, 11F);
            }


            DialogResult result = DialogResult.Cancel;

            // When UARTTest is set, the dialog is skipped and treated as OK, and the flag is
            // cleared so the next click shows the dialog again.
            if (UARTTest == false)
            {
                result = autoMsgDialg.ShowDialog(this);
                // A form shown with ShowDialog is hidden rather than disposed when it closes, so
                // it is disposed here once its result has been read.
                autoMsgDialg.Dispose();
            }
            else
            {
                UARTTest = false;
                result = DialogResult.OK;
            }



            // Any Cancel result sets AutoModeUVC, disconnects through the disconnect button
            // handler and stops before any calibration state is touched.
            if (result == DialogResult.Cancel)
            {
                AutoModeUVC = true;
                disconnectButton_Click(null, null);
                return;
            }



            // These options are cleared before the camera connects. They stay cleared even if
            // UVCConnect then fails and the method returns.
            checkbackground.Checked = false;
            checkBoxRegionGain.Checked = false;
            checkBoxDriver.Checked = false;
            // The return value of turning touch off is kept in LaserONflag.
            LaserONflag = TouchFunctionONOFF(false);


            checkBox3.Checked = true;


            if (UVCConnect() == false) return;

            Rectangle workingArea = Rectangle.Empty;

            ImageCalibrationForm = new FENTANEX.AutoCalibrationForm();

            ImageCalibrationForm.Owner = this;
            // IntoCalibration stays true until ImageCalibrationForm_FormClosed clears it.
            IntoCalibration = true;
            cursorControl = false;

            target = new PictureBox();
            target2 = new PictureBox();
            target3 = new PictureBox();
            target4 = new PictureBox();
            target5 = new PictureBox();
            target6 = new PictureBox();
            target7 = new PictureBox();
            target8 = new PictureBox();
            target9 = new PictureBox();




            bool isExternalMonitorConnected = false;

            if (isExternalMonitorConnected)
            {
                foreach (Screen screen in Screen.AllScreens)
                {
                    if (!screen.Primary)
                    {
                        screenWidth = screen.Bounds.Width;
                        screenHeight = screen.Bounds.Height;
                    }
                }
            }
            else
            {
                screenWidth = Screen.PrimaryScreen.Bounds.Width;
                screenHeight = Screen.PrimaryScreen.Bounds.Height;
            }



            ImageCalibrationForm.WindowState = FormWindowState.Normal;
            ImageCalibrationForm.FormBorderStyle = FormBorderStyle.None;

            ImageCalibrationForm.BackColor = System.Drawing.Color.Black;

            IntPtr hwnd;

            int size = 60;


            if ((Screen.PrimaryScreen.Bounds.Width >= 1920))
            {
                size = 60;
            }
            else if (Screen.PrimaryScreen.Bounds.Width >= 1280 && Screen.PrimaryScreen.Bounds.Width < 1920)
            {
                size = 50;
            }
            else
            {
                size = 50;
            }

            // One 32-bit ARGB bitmap of size by size pixels is drawn once and shared as the Image
            // of all nine PictureBoxes. Its transparent background leaves only the disc visible.
            Bitmap TargetFinal = new Bitmap(size, size, PixelFormat.Format32bppArgb);

            Graphics g = Graphics.FromImage(TargetFinal);

            Pen myPen = new System.Drawing.Pen(System.Drawing.Color.White, 3);
            Pen penCircle = new System.Drawing.Pen(System.Drawing.Color.White, 2);

            g.SmoothingMode = SmoothingMode.AntiAlias;
            // The white disc is inset by 1 px on every side, so with size 60 it fills the
            // rectangle (1,1) to (59,59) and is antialiased against transparency.
            g.FillEllipse(Brushes.White, new Rectangle(1, 1, size - 2, size - 2));
            g.Dispose();
            myPen.Dispose();
            penCircle.Dispose();

            target.BackColor = System.Drawing.Color.Transparent;
            target2.BackColor = System.Drawing.Color.Transparent;
            target3.BackColor = System.Drawing.Color.Transparent;
            target4.BackColor = System.Drawing.Color.Transparent;
            target5.BackColor = System.Drawing.Color.Transparent;
            target6.BackColor = System.Drawing.Color.Transparent;
            target7.BackColor = System.Drawing.Color.Transparent;
            target8.BackColor = System.Drawing.Color.Transparent;
            target9.BackColor = System.Drawing.Color.Transparent; ;


            float w = 0.0f;


            // Small screens shrink the targets. On an 800x600 display, a 50 px disc gets a
            // (int)(50*0.7) = 35 px box, and StretchImage scales the disc down to fit.
            if (Screen.PrimaryScreen.Bounds.Width <= 800 || Screen.PrimaryScreen.Bounds.Height <= 600)
                w = 0.7f;
            else
                w = 1.0f;



            target.Height = (int)(TargetFinal.Size.Height * w);
            target.Width = (int)(TargetFinal.Size.Width * w);
            target.SizeMode = PictureBoxSizeMode.StretchImage;
            target.Image = TargetFinal;

            target2.Height = (int)(TargetFinal.Size.Height * w);
            target2.Width = (int)(TargetFinal.Size.Width * w);
            target2.SizeMode = PictureBoxSizeMode.StretchImage;
            target2.Image = TargetFinal;

            target3.Height = (int)(TargetFinal.Size.Height * w);
            target3.Width = (int)(TargetFinal.Size.Width * w);
            target3.SizeMode = PictureBoxSizeMode.StretchImage;
            target3.Image = TargetFinal;

            target4.Height = (int)(TargetFinal.Size.Height * w);
            target4.Width = (int)(TargetFinal.Size.Width * w);
            target4.SizeMode = PictureBoxSizeMode.StretchImage;
            target4.Image = TargetFinal;

            target5.Height = (int)(TargetFinal.Size.Height * w);
            target5.Width = (int)(TargetFinal.Size.Width * w);
            target5.SizeMode = PictureBoxSizeMode.StretchImage;
            target5.Image = TargetFinal;

            target6.Height = (int)(TargetFinal.Size.Height * w);
            target6.Width = (int)(TargetFinal.Size.Width * w);
            target6.SizeMode = PictureBoxSizeMode.StretchImage;
            target6.Image = TargetFinal;

            target7.Height = (int)(TargetFinal.Size.Height * w);
            target7.Width = (int)(TargetFinal.Size.Width * w);
            target7.SizeMode = PictureBoxSizeMode.StretchImage;
            target7.Image = TargetFinal;

            target8.Height = (int)(TargetFinal.Size.Height * w);
            target8.Width = (int)(TargetFinal.Size.Width * w);
            target8.SizeMode = PictureBoxSizeMode.StretchImage;
            target8.Image = TargetFinal;

            target9.Height = (int)(TargetFinal.Size.Height * w);
            target9.Width = (int)(TargetFinal.Size.Width * w);
            target9.SizeMode = PictureBoxSizeMode.StretchImage;
            target9.Image = TargetFinal;


            // Each target is centred on a point set by calibrationMargin as a fraction of the
            // screen. For example, with a 1920 px width, a margin of 0.1 and a 60 px box, target
            // sits at x = 192 - 30 = 162, and target2 at x = 1920 - (192 + 30) = 1698.
            target.Location = new System.Drawing.Point((int)(screenWidth * calibrationMargin) - (target.Width / 2), (int)(screenHeight * calibrationMargin) - (target.Height / 2));
            target2.Location = new System.Drawing.Point((int)(screenWidth - ((screenWidth * calibrationMargin) + (target2.Width / 2))), (int)(screenHeight * calibrationMargin) - (target.Height / 2));
            target3.Location = new System.Drawing.Point((int)(screenWidth * calibrationMargin - (target3.Width / 2)), (int)(screenHeight - ((screenHeight * calibrationMargin) + (target3.Height / 2))));
            target4.Location = new System.Drawing.Point((int)(screenWidth - ((screenWidth * calibrationMargin) + (target4.Width / 2))), (int)(screenHeight - ((screenHeight * calibrationMargin) + (target4.Height / 2))));


            // These five complete a 3x3 grid: target5 is mid-left, target6 is the exact centre,
            // target7 is mid-right, target8 is top-centre and target9 is bottom-centre. The
            // corners come from the four lines above.
            target5.Location = new System.Drawing.Point((int)(screenWidth * calibrationMargin) - (target.Width / 2), (int)(screenHeight * 0.5f) - (target.Height / 2));
            target6.Location = new System.Drawing.Point((int)(screenWidth - ((screenWidth * 0.5) + (target5.Width / 2))), (int)(screenHeight - ((screenHeight * 0.5) + (target5.Height / 2))));
            target7.Location = new System.Drawing.Point((int)(screenWidth - ((screenWidth * calibrationMargin) + (target2.Width / 2))), (int)(screenHeight * 0.5f) - (target.Height / 2));
            target8.Location = new System.Drawing.Point((int)(screenWidth - ((screenWidth * 0.5) + (target5.Width / 2))), (int)(screenHeight * calibrationMargin) - (target.Height / 2));
            target9.Location = new System.Drawing.Point((int)(screenWidth - ((screenWidth * 0.5) + (target5.Width / 2))), (int)(screenHeight - ((screenHeight * calibrationMargin) + (target4.Height / 2))));




            DisplayText = new System.Windows.Forms.Label();
            DisplayText.AutoSize = true;
            // The label font is doubled from the default size so the message is readable on the
            // black full-screen form.
            DisplayText.Font = ChangeFontSize(DisplayText.Font, DisplayText.Font.Size * 2);
            DisplayText.BackColor = System.Drawing.Color.Red;

            if (RTLactive)
                DisplayText.RightToLeft = RightToLeft.Yes;

            DisplayText.Text = Msg_MaskProcess;





            // The width is estimated as character count times font height. For example, 20
            // characters at a 24 px font height give 480 px.
            DisplayText.Width = DisplayText.Text.Length * DisplayText.Font.Height;

            // The label sits 40 px from the left edge and is centred vertically on the screen
            // height.
            DisplayText.Location = new System.Drawing.Point(40, (int)((screenHeight / 2) - (DisplayText.Size.Height / 2)));
            ImageCalibrationForm.Controls.Add(DisplayText);

            ImageCalibrationForm.Text = "Auto Calibtation";

            ImageCalibrationForm.Controls.Add(target);
            ImageCalibrationForm.Controls.Add(target2);
            ImageCalibrationForm.Controls.Add(target3);
            ImageCalibrationForm.Controls.Add(target4);
            ImageCalibrationForm.Controls.Add(target5);
            ImageCalibrationForm.Controls.Add(target6);
            ImageCalibrationForm.Controls.Add(target7);
            ImageCalibrationForm.Controls.Add(target8);
            ImageCalibrationForm.Controls.Add(target9);

            // The key, paint and close handlers are attached before Show, so the first paint and
            // any early close reach this window.
            ImageCalibrationForm.KeyDown += ImageCalibrationForm_KeyDown;

            ImageCalibrationForm.Paint += new PaintEventHandler(this.ImageCalibrationForm_Paint);
            ImageCalibrationForm.FormClosed += new FormClosedEventHandler(this.ImageCalibrationForm_FormClosed);



            // The form is shown before it is sized, because Screen.GetWorkingArea uses the form's
            // current position to choose the screen whose working area is returned.
            ImageCalibrationForm.Show();


            if (isExternalMonitorConnected)
            {
                foreach (Screen screen in Screen.AllScreens)
                {
                    if (!screen.Primary)
                    {
                        ImageCalibrationForm.Left = Screen.PrimaryScreen.Bounds.Width;
                        workingArea = Screen.GetWorkingArea(ImageCalibrationForm);
                    }
                }
            }
            else
            {
                workingArea = Screen.GetWorkingArea(ImageCalibrationForm);
                ImageCalibrationForm.Left = 0;
            }


            ImageCalibrationForm.Top = 0;
            // The form is sized to the working area and then maximized and made topmost, so it
            // covers the display and stays above other windows during calibration.
            ImageCalibrationForm.Size = new Size(workingArea.Width, workingArea.Height);

            ImageCalibrationForm.WindowState = FormWindowState.Maximized;
            ImageCalibrationForm.TopMost = true;
            ImageCalibrationForm.Refresh();


            // The hidden cursor is shown again in ImageCalibrationForm_FormClosed; the calls need
            // to stay paired or the cursor remains hidden.
            Cursor.Hide();


            // The window titled "LightPenIII" is looked up first, with AppName as the fallback
            // title, and message 0x8016 is then sent to whichever handle was found.
            hwnd = Win32Api.FindWindow(null, "LightPenIII");

            if (hwnd == System.IntPtr.Zero)
            {
                hwnd = Win32Api.FindWindow(null, AppName);
            }

            Win32Api.SendMessage(hwnd, 0x8016, System.IntPtr.Zero, System.IntPtr.Zero);


            // THStart(15000) and IRopen run before AutoCalibrationTimer starts. The method then
            // returns right away and leaves the calibration form open.
            THStart(15000);

            IRopen();

            AutoCalibrationTimer.Start();


        }


        /// <summary>
        /// Lays out the start dialog each time it loads: captions, button style, dialog position,
        /// then button and panel positions.
        /// </summary>
        private void autoMsgDialg_Load(object sender, EventArgs e)
        {
            autoMsgDialg.buttonStart.Text = StartStr;

            // A MaskOrCalibration value of 2 picks AutoProcess2Str for the second label; any other
            // value picks AutoProcess3Str.
            if (MaskOrCalibration == 2)
                autoMsgDialg.label2.Text = AutoProcess2Str;
            else
                autoMsgDialg.label2.Text = AutoProcess3Str;

            autoMsgDialg.label1.Text = AutoProcessStr;
            // An alpha of 0 makes the flat, borderless button background fully transparent, so
            // only the images set by the mouse handlers show.
            autoMsgDialg.buttonStart.BackColor = System.Drawing.Color.FromArgb(0, 245, 245, 245);
            autoMsgDialg.buttonStart.FlatStyle = FlatStyle.Flat;
            autoMsgDialg.buttonStart.FlatAppearance.BorderSize = 0;


            // For processindex 13 or 14, the dialog is placed relative to UIInstallDialg: x is
            // half its width minus half its panel width, and y is half its height. Otherwise the
            // dialog is centred on screen.
            if (processindex == 13 || processindex == 14)
            {
                autoMsgDialg.StartPosition = FormStartPosition.Manual;

                autoMsgDialg.Location = new Point(UIInstallDialg.Width / 2 - UIInstallDialg.panel1.Width / 2,
                                                    UIInstallDialg.Height / 2);
            }
            else
                autoMsgDialg.StartPosition = FormStartPosition.CenterScreen;


            // The Start button is centred horizontally in panel1, with its bottom edge 20 px above
            // the panel's bottom. button1 is then placed 100 px to its right on the same row.
            autoMsgDialg.buttonStart.Location = new System.Drawing.Point(autoMsgDialg.panel1.Width / 2 - autoMsgDialg.buttonStart.Width / 2,
                                                                     autoMsgDialg.panel1.Height - autoMsgDialg.buttonStart.Height - 20);



            autoMsgDialg.button1.Location = new System.Drawing.Point(autoMsgDialg.buttonStart.Location.X + 100, autoMsgDialg.buttonStart.Location.Y);


            // panel1 is centred inside the dialog using the dialog's own size.
            autoMsgDialg.panel1.Location = new System.Drawing.Point(autoMsgDialg.Width / 2 - autoMsgDialg.panel1.Width / 2,
                                                                    autoMsgDialg.Height / 2 - autoMsgDialg.panel1.Height / 2);


            autoMsgDialg.Opacity = 100;
        }




        /// <summary>
        /// Restores the normal button image on release, undoing the pressed image that
        /// buttonStart_MouseDown sets.
        /// </summary>
        void buttonStart_MouseUp(object sender, MouseEventArgs e)
        {
            autoMsgDialg.buttonStart.BackgroundImage = ObdaNor.Properties.Resources.btn_ok_n;
        }

        void buttonStart_MouseDown(object sender, MouseEventArgs e)
        {
            autoMsgDialg.buttonStart.BackgroundImage = ObdaNor.Properties.Resources.btn_ok_p;
        }


        /// <summary>
        /// Closes the start dialog, which ends the ShowDialog call in Menu_ImageCalibration_Click
        /// so that it can act on the returned result.
        /// </summary>
        void buttonStart_Click(object sender, EventArgs e)
        {
            autoMsgDialg.Close();
        }
        /// <summary>
        /// Undoes the calibration session state when the full-screen form closes: it clears the
        /// mask flag, re-enables the tray menu, shows the cursor, clears IntoCalibration, restarts
        /// HID and resets calibrationState to 0.
        /// </summary>
        private void ImageCalibrationForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            MaskAutoState = false;


            notifyIcon1.ContextMenuStrip.Enabled = true;

            Cursor.Show();
            IntoCalibration = false;
            StartHID();
            calibrationState = 0;
        }

        /// <summary>
        /// When the full preview dialog closes, this disconnects the camera, switches the pen/touch
        /// mode, marks preview as off and re-enables the tray menu.
        /// </summary>
        private void FullpreviewDialog_FormClosed(object sender, FormClosedEventArgs e)
        {


            disconnectButton_Click(null, null);

            SwitchPenTouchMode();
            b_IsPreviewOn = false;
            notifyIcon1.ContextMenuStrip.Enabled = true;
        }



        /// <summary>
        /// Does nothing when VID_List is empty. Otherwise the QuickScan checkbox chooses between a
        /// zoomed camera tile and a full image request over HID.
        /// </summary>
        private void Fullpreviewform_btn_Fullpreview_Click(object sender, EventArgs e)
        {
            if (VID_List.Items.Count == 0)
                return;

            if (fullpreviewDialog.QuickScancheckBox.Checked)  //UVC Scanning
            {
                // The tile indices are fixed at column 9 and row 1 of a 64 px grid, so the tile
                // covers x 576 to 639 and y 64 to 127 of the 1280x720 canvas. The labels show
                // these indices.
                Global.Qpreviewx = 9;
                Global.Qpreviewy = 1;

                fullpreviewDialog.label9.Text = "X:" + Global.Qpreviewx.ToString();
                fullpreviewDialog.label10.Text = "Y:" + Global.Qpreviewy.ToString();



                if (videoDevice != null)
                {
                    // The previous camera snapshot is disposed before it is replaced, so repeated
                    // clicks do not leak bitmaps.
                    if (_UVCPointBmp != null) _UVCPointBmp.Dispose();
                    _UVCPointBmp = videoSourcePlayer.GetCurrentVideoFrame();

                    Bitmap ResizeBitmap = new Bitmap(1280, 720, PixelFormat.Format24bppRgb);
                    Graphics g = Graphics.FromImage(ResizeBitmap);
                    // The frame is drawn with its top-left at (0,240) on a new 24-bit canvas. Any
                    // canvas area the frame does not cover keeps the bitmap's initial black
                    // pixels.
                    g.DrawImage(_UVCPointBmp, 0, 240);
                    g.Dispose();

                    // pictureBox1 is pointed at the new bitmap before the old one is disposed, so
                    // the control never holds a disposed image.
                    var oldPointBmp = _PointBmp;
                    _PointBmp = ResizeBitmap;


                    fullpreviewDialog.pictureBox1.Image = _PointBmp;
                    if (oldPointBmp != null) oldPointBmp.Dispose();
                    fullpreviewDialog.pictureBox1.Refresh();

                    Rectangle RectForZoomin = new Rectangle(64 * Global.Qpreviewx, 64 * Global.Qpreviewy, 64, 64);

                    Bitmap CloneBmp = new Bitmap(2, 2);

                    CloneBmp.Dispose();
                    CloneBmp = _PointBmp.Clone(RectForZoomin, PixelFormat.Undefined);


                    // The 64x64 tile is enlarged by a factor of 3.0 through
                    // picSizeChangedNoSmooth, and the guide lines are drawn on the result.
                    FinalSource = picSizeChangedNoSmooth(CloneBmp, 3.0f);



                    Pen TestingPen = new Pen(Brushes.Red, 1);

                    TestingPen.DashStyle = DashStyle.Dot;

                    Graphics g1 = Graphics.FromImage(FinalSource);

                    Pen TestZoomGraphic = new Pen(Brushes.Yellow, 1);
                    int Grahphiccutcount = 6;

                    // A red dotted crosshair through the centre is drawn using pictureBox2's size,
                    // not the bitmap's size.
                    g1.DrawLine(TestingPen, new Point(0, fullpreviewDialog.pictureBox2.Height / 2), new Point(fullpreviewDialog.pictureBox2.Width, fullpreviewDialog.pictureBox2.Height / 2));
                    g1.DrawLine(TestingPen, new Point(fullpreviewDialog.pictureBox2.Width / 2, 0), new Point(fullpreviewDialog.pictureBox2.Width / 2, fullpreviewDialog.pictureBox2.Height));


                    g1.DrawLine(TestingPen, new Point(0, fullpreviewDialog.pictureBox2.Height / 2), new Point(fullpreviewDialog.pictureBox2.Width, fullpreviewDialog.pictureBox2.Height / 2));
                    g1.DrawLine(TestingPen, new Point(fullpreviewDialog.pictureBox2.Width / 2, 0), new Point(fullpreviewDialog.pictureBox2.Width / 2, fullpreviewDialog.pictureBox2.Height));

                    // The yellow lines mark a central square whose half-side is one sixth of the
                    // box size: with a 192 px box the centre is 96 and the lines sit at 64 and
                    // 128. Each corner gets an L running out to the picture edges.
                    g1.DrawLine(TestZoomGraphic, new Point(fullpreviewDialog.pictureBox2.Width / 2 - (fullpreviewDialog.pictureBox2.Width / Grahphiccutcount), 0), new Point(fullpreviewDialog.pictureBox2.Width / 2 - (fullpreviewDialog.pictureBox2.Width / Grahphiccutcount), fullpreviewDialog.pictureBox2.Height / 2 - (fullpreviewDialog.pictureBox2.Height / Grahphiccutcount)));
                    g1.DrawLine(TestZoomGraphic, new Point(0, fullpreviewDialog.pictureBox2.Height / 2 - (fullpreviewDialog.pictureBox2.Height / Grahphiccutcount)), new Point(fullpreviewDialog.pictureBox2.Width / 2 - (fullpreviewDialog.pictureBox2.Width / Grahphiccutcount), fullpreviewDialog.pictureBox2.Height / 2 - (fullpreviewDialog.pictureBox2.Height / Grahphiccutcount)));


                    g1.DrawLine(TestZoomGraphic, new Point(fullpreviewDialog.pictureBox2.Width / 2 - (fullpreviewDialog.pictureBox2.Width / Grahphiccutcount), fullpreviewDialog.pictureBox2.Height), new Point(fullpreviewDialog.pictureBox2.Width / 2 - (fullpreviewDialog.pictureBox2.Width / Grahphiccutcount), fullpreviewDialog.pictureBox2.Height / 2 + (fullpreviewDialog.pictureBox2.Height / Grahphiccutcount)));
                    g1.DrawLine(TestZoomGraphic, new Point(0, fullpreviewDialog.pictureBox2.Height / 2 + (fullpreviewDialog.pictureBox2.Height / Grahphiccutcount)), new Point(fullpreviewDialog.pictureBox2.Width / 2 - (fullpreviewDialog.pictureBox2.Width / Grahphiccutcount), fullpreviewDialog.pictureBox2.Height / 2 + (fullpreviewDialog.pictureBox2.Height / Grahphiccutcount)));


                    g1.DrawLine(TestZoomGraphic, new Point(fullpreviewDialog.pictureBox2.Width / 2 + (fullpreviewDialog.pictureBox2.Width / Grahphiccutcount), 0), new Point(fullpreviewDialog.pictureBox2.Width / 2 + (fullpreviewDialog.pictureBox2.Width / Grahphiccutcount), fullpreviewDialog.pictureBox2.Height / 2 - (fullpreviewDialog.pictureBox2.Height / Grahphiccutcount)));
                    g1.DrawLine(TestZoomGraphic, new Point(fullpreviewDialog.pictureBox2.Width / 2 + (fullpreviewDialog.pictureBox2.Width / Grahphiccutcount), fullpreviewDialog.pictureBox2.Height / 2 - (fullpreviewDialog.pictureBox2.Height / Grahphiccutcount)), new Point(fullpreviewDialog.pictureBox2.Width, fullpreviewDialog.pictureBox2.Height / 2 - (fullpreviewDialog.pictureBox2.Height / Grahphiccutcount)));


                    g1.DrawLine(TestZoomGraphic, new Point(fullpreviewDialog.pictureBox2.Width / 2 + (fullpreviewDialog.pictureBox2.Width / Grahphiccutcount), fullpreviewDialog.pictureBox2.Height), new Point(fullpreviewDialog.pictureBox2.Width / 2 + (fullpreviewDialog.pictureBox2.Width / Grahphiccutcount), fullpreviewDialog.pictureBox2.Height / 2 + (fullpreviewDialog.pictureBox2.Height / Grahphiccutcount)));
                    g1.DrawLine(TestZoomGraphic, new Point(fullpreviewDialog.pictureBox2.Width / 2 + (fullpreviewDialog.pictureBox2.Width / Grahphiccutcount), fullpreviewDialog.pictureBox2.Height / 2 + (fullpreviewDialog.pictureBox2.Height / Grahphiccutcount)), new Point(fullpreviewDialog.pictureBox2.Width, fullpreviewDialog.pictureBox2.Height / 2 + (fullpreviewDialog.pictureBox2.Height / Grahphiccutcount)));




                    g1.Dispose();
                    TestingPen.Dispose();
                    TestZoomGraphic.Dispose();

                    fullpreviewDialog.pictureBox2.Image = FinalSource;
                    fullpreviewDialog.pictureBox2.Refresh();
                    // Scantimer is started once the zoomed tile and guides are shown.
                    fullpreviewDialog.Scantimer.Start();

                }


            }
            else
            {
                // Without QuickScan, the background option is cleared, checkBox3 is checked and
                // the HID device is opened for read and write with shared access. The load then
                // runs through LoadPreviewFullShrunkImage2.
                checkbackground.Checked = false;


                checkBox3.Checked = true;

                ListForHidDevice(CompareDevice, DeviceType_List.Text, Win32Api.GENERIC_READ | Win32Api.GENERIC_WRITE, Win32Api.FILE_SHARE_READ | Win32Api.FILE_SHARE_WRITE, false, false, 1);
                // The full-preview button is disabled here and is not re-enabled in this handler.
                fullpreviewDialog.btn_fullpreview.Enabled = false;

                LoadPreviewFullShrunkImage2();
            }

        }


        /// <summary>
        /// Requests one 64x64 pixel block over HID and stores it in a 768x1280 byte array. It then
        /// copies the first 720 rows into a 1280x720 grey 24-bit bitmap and crops _CeilingPointBmp
        /// from it.
        /// </summary>
        unsafe void LoadFullShrunkImagedopreview()
        {
            int ret = 0;
            UInt32 BytesWritten = 0;
            Byte[] tmp1 = new byte[65];    // send Data
            Byte[] tmp2 = new byte[65];    // received data


            int SampleCount = 0;


            Bitmap b = new Bitmap(1280, 720, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            // The crop for _CeilingPointBmp starts at (64,256) and is 256x256 pixels.
            Rectangle RectForCeilingPoint = new Rectangle(64, 256, 256, 256);
            Bitmap ClonePointBmp = new Bitmap(2, 2);


            bool ReadRet = false;


            Win32Api.OVERLAPPED HIDOverlapped;

            HIDOverlapped = new Win32Api.OVERLAPPED();
            HIDOverlapped.Offset = 0;
            HIDOverlapped.OffsetHigh = 0;

            // lastcount picks the row band that is read: CursorY runs from 192 while below 256,
            // and CursorX runs from 0 while below 64. Each loop therefore runs once, for the block
            // at (0,192).
            int lastcount = 3;
            try
            {
                byte[,] source = new byte[768, 1280];


                CursorY = 64 * (lastcount);



                while (CursorY < 64 * (lastcount + 1))
                {
                    CursorX = 0;

                    while (CursorX < 64)
                    {
                        // The request report has report ID 0, bytes 4, 1, 2 and 0, and then the
                        // block's X and Y as little-endian 16-bit values. For example, CursorY 192
                        // is sent as 0xC0, 0x00.
                        tmp1[0] = 0;
                        tmp1[1] = 4;
                        tmp1[2] = 1;
                        tmp1[3] = 2;
                        tmp1[4] = 0;
                        tmp1[5] = (byte)(CursorX & 0xff);
                        tmp1[6] = (byte)((CursorX >> 8) & 0xff);
                        tmp1[7] = (byte)(CursorY & 0xff);
                        tmp1[8] = (byte)((CursorY >> 8) & 0xff);


                        // The input queue is flushed before writing so that stale reports cannot
                        // be taken for the reply's sequence, which must start at 0.
                        Win32Api.HidD_FlushQueue(OpenHIDHandle);
                        ReadRet = Win32Api.WriteFile(OpenHIDHandle, tmp1, 65, out BytesWritten, IntPtr.Zero);



                        int testy = 0;
                        int testx = 0;
                        SampleCount = 0;


                        // A block arrives as 69 reports. Each one must carry 4 in byte 1 and its
                        // own index in byte 4; any mismatch or failed read stops reading this
                        // block.
                        while (SampleCount < 69)
                        {
                            Thread.Sleep(0);

                            ReadRet = Win32Api.ReadFile(OpenHIDHandle, tmp2, this.OpenCapabilities.InputReportByteLength, out ret,
                                                          ref HIDOverlapped);

                            // A failed read shows the USB error and reloads, and the check just
                            // below then ends the loop for this block.
                            if (ReadRet == false)
                            {
                                ShowUsbErrorAndReload();
                            }

                            if (tmp2[1] != 4 || ReadRet == false || tmp2[4] != SampleCount)
                            {
                                break;
                            }

                            SampleCount++;
                            // The first 68 reports carry 60 pixels each and the last carries 16:
                            // 68 x 60 + 16 = 4096 = 64 x 64. The last report finishes row 63, from
                            // column 48 to column 63.
                            if (SampleCount == 69)
                            {
                                Thread.Sleep(0);
                                for (int i = 5; i <= 20; i++)
                                {
                                    // Pixels in the band that starts at row 64 * lastcount are
                                    // stored as 0x00; rows in any other band take the received
                                    // byte.
                                    if (CursorY == 64 * (lastcount))
                                    {
                                        source[testy + CursorY, testx + CursorX] = 0x00;
                                    }
                                    else
                                    {
                                        source[testy + CursorY, testx + CursorX] = tmp2[i];
                                    }
                                    testx++;

                                    if (testx == 64)
                                        break;

                                }
                            }
                            else
                            {
                                Thread.Sleep(0);
                                for (int i = 5; i <= 64; i++)
                                {
                                    if (CursorY == 64 * (lastcount))
                                    {
                                        source[testy + CursorY, testx + CursorX] = 0x00;
                                    }
                                    else
                                    {
                                        source[testy + CursorY, testx + CursorX] = tmp2[i];
                                    }
                                    testx++;


                                    // testx wraps at 64 and moves to the next row, so the 60-byte
                                    // reports fill the block row by row across report boundaries.
                                    if (testx == 64)
                                    {
                                        testx = 0;
                                        testy++;
                                    }

                                }
                            }

                        }

                        CursorX += 64;
                    }

                    CursorY += 64;

                }


                // The array is copied into locked bitmap memory with all three channels set to the
                // same byte, giving grey pixels.
                BitmapData bData = b.LockBits(new Rectangle(0, 0, b.Width, b.Height), ImageLockMode.ReadWrite, b.PixelFormat);


                byte* ScanArea = (byte*)bData.Scan0;
                // offset skips the stride padding at the end of each row. With 1280 x 3 = 3840
                // bytes per row, which is already a multiple of 4, the padding is 0.
                int offset = bData.Stride - b.Width * 3;
                for (CursorY = 0; CursorY < 720; CursorY++)
                {
                    for (CursorX = 0; CursorX < 1280; CursorX++)
                    {
                        byte tempxvalue = source[CursorY, CursorX];
                        ScanArea[0] = ScanArea[1] = ScanArea[2] = tempxvalue;
                        ScanArea += 3;
                    }
                    ScanArea += offset;
                }


                b.UnlockBits(bData);

                _CeilingPointBmp = b.Clone(RectForCeilingPoint, PixelFormat.Undefined);


            }
            catch (Exception)
            {

                // On any exception, photo calibration is marked as failed and the settings are
                // saved to the device. A USB error box follows, and OK in that box exits through
                // the exit handler.
                UpdatePhotoCalibration(false);
                SaveSettingToDevice();
                var result = WindowsFormsUI.MainForm.UserResetBoxFail("Info.", USBErrorStr, OKStr, CancelStr, false, Language);



                if (result == DialogResult.OK)
                    btn_Exit_Click(null, null);
            }




        }
    }
}
