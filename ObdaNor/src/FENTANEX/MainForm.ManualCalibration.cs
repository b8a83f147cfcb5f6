/*
 * Handles the borderless main window's minimize, close and drag, the language picker, a version
 * box, UVC camera start-up and the entry into manual calibration. The window handlers share the
 * MaskOrCalibration mode value with b_IsDeviceOn: leaving a mode sets the value back to 0 and
 * calls EnableFunction(true) while a device is on. Choosing manual in comboBoxS1 builds a
 * full-screen calibration form, sets calibrationState to 1 and calls doCalibration. target_Click
 * then tweens the target to the point for the current calibrationState on a 4, 9 or 25 point
 * layout. ManualReduceMask bends the mask points with DistortionCorrection and hands them to a
 * worker thread that it polls until the device answers or a timeout passes.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Media;
using System.Reflection;//get assembly

using AForge.Video;
using AForge.Video.DirectShow;
using System.Runtime.CompilerServices;
using System.Management;
using System.Text.RegularExpressions;
using System.Runtime.Serialization.Formatters.Binary;//deep clone

using AForge.Imaging;
using AForge.Imaging.Filters;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.ApplicationServices;

namespace FENTANEX
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Picks language code 2. The picker is closed and the mode cleared to 0 first. The choice
        /// is then saved to the INI so it persists, and only after that are the UI texts reloaded
        /// for the new code.
        /// </summary>
        private void LangTC_Click(object sender, EventArgs e)
        {
            multilangDialog.Close();
            this.MaskOrCalibration = 0;
            this.Language = 2;
            this.writeSettingToINI();
            this.LoadMLanguageUI(this.Language);
        }

        /// <summary>
        /// Swaps in the alternate image on the button for the current Language code so the active
        /// one stands out. Codes 0 and 1, and any code outside 0 to 17, mark the English button;
        /// codes 2 to 17 each map to their own button.
        /// </summary>
        private void multilangDialog_Load(object sender, EventArgs e)
        {
            if (this.Language == 0)
                multilangDialog.LangENG.Image = FENTANEX.Properties.Resources.ico_lang_eng_p;
            else if (this.Language == 1)
                multilangDialog.LangENG.Image = FENTANEX.Properties.Resources.ico_lang_eng_p;
            else if (this.Language == 2)
                multilangDialog.LangTC.Image = FENTANEX.Properties.Resources.ico_lang_tc_p;
            else if (this.Language == 4)
                multilangDialog.LangJap.Image = FENTANEX.Properties.Resources.ico_lang_jp_p;
            else if (this.Language == 3)
                multilangDialog.LangSC.Image = FENTANEX.Properties.Resources.ico_lang_sc_p;
            else if (this.Language == 5)
                multilangDialog.LangKO.Image = FENTANEX.Properties.Resources.ico_lang_kr_p;
            else if (this.Language == 6)
                multilangDialog.LangRU.Image = FENTANEX.Properties.Resources.ico_lang_rus_p;
            else if (this.Language == 7)
                multilangDialog.LangPort.Image = FENTANEX.Properties.Resources.ico_lang_port_p;
            else if (this.Language == 8)
                multilangDialog.LangDutch.Image = FENTANEX.Properties.Resources.ico_lang_ned_p;
            else if (this.Language == 9)
                multilangDialog.Langswidish.Image = FENTANEX.Properties.Resources.ico_lang_swe_p;
            else if (this.Language == 10)
                multilangDialog.LangPolish.Image = FENTANEX.Properties.Resources.ico_lang_po_p;
            else if (this.Language == 11)
                multilangDialog.LangSpanish.Image = FENTANEX.Properties.Resources.ico_lang_es_p;
            else if (this.Language == 12)
                multilangDialog.LangItali.Image = FENTANEX.Properties.Resources.ico_lang_it_p;
            else if (this.Language == 13)
                multilangDialog.LangFrench.Image = FENTANEX.Properties.Resources.ico_lang_fr_p;
            else if (this.Language == 14)
                multilangDialog.LangGerman.Image = FENTANEX.Properties.Resources.ico_lang_ger_p;
            else if (this.Language == 15)
                multilangDialog.LangTR.Image = FENTANEX.Properties.Resources.ico_lang_tuk_p;
            else if (this.Language == 16)
                multilangDialog.LangNO.Image = FENTANEX.Properties.Resources.ico_lang_nor_p;
            else if (this.Language == 17)
                multilangDialog.LangAR.Image = FENTANEX.Properties.Resources.ico_lang_arb_p;
            else
                multilangDialog.LangENG.Image = FENTANEX.Properties.Resources.ico_lang_eng_p;

            // After the images are set, the window titled LangsForm is raised if one exists; a
            // zero handle is treated as not found.
            IntPtr hWnd = Win32Api.FindWindow(null, "LangsForm");
            if (hWnd != IntPtr.Zero)
            {

                Win32Api.SetForegroundWindow(hWnd);
            }
        }

        /// <summary>
        /// Before minimizing, any active mode is ended. Mode 4 also closes the language picker,
        /// EnableFunction(true) runs only while b_IsDeviceOn is true, and the mode returns to 0.
        /// </summary>
        private void pictureBoxmin_Click(object sender, EventArgs e)
        {
            if (this.MaskOrCalibration != 0)
            {
                if (this.MaskOrCalibration == 4)
                    multilangDialog.Close();
                if (this.b_IsDeviceOn == true)
                {
                    this.EnableFunction(true);
                }
                this.MaskOrCalibration = 0;
            }
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Clicking the tray icon brings the window back from the minimized state set by
        /// pictureBoxmin_Click.
        /// </summary>
        private void notifyIcon1_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Normal;
        }
        /// <summary>
        /// The close button goes through Exit rather than closing the form directly.
        /// </summary>
        private void pictureBoxclose_Click(object sender, EventArgs e)
        {
            Exit();
        }
        /// <summary>
        /// Starts a drag of the window from the custom title panel. Any active mode is ended the
        /// same way as in pictureBoxmin_Click, and the SP3 window is raised if present. Then the
        /// window origin and the click point, which is relative to the panel, are stored for
        /// Userpanel_MouseMove.
        /// </summary>
        private void Userpanel_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.MaskOrCalibration != 0)
            {
                if (this.MaskOrCalibration == 4)
                    multilangDialog.Close();
                if (this.b_IsDeviceOn == true)
                {
                    this.EnableFunction(true);
                }
                this.MaskOrCalibration = 0;
            }
            IntPtr hWnd = Win32Api.FindWindow(null, "SP3");
            if (hWnd != IntPtr.Zero)
            {
                Win32Api.SetForegroundWindow(hWnd);
            }
            nOldWndLeft = this.Left;
            nOldWndTop = this.Top;
            nClickX = e.X;
            nClickY = e.Y;
        }
        /// <summary>
        /// Moves the window only while the panel holds mouse capture, that is while the button
        /// stays pressed. Because e is relative to the panel, which moves with the window, each
        /// event adds just the latest offset from the stored click point and then saves the new
        /// origin. Example: window at (100,200), click at (50,10); a move to (55,12) sets Left 105
        /// and Top 202, and the next event is measured from there.
        /// </summary>
        private void Userpanel_MouseMove(object sender, MouseEventArgs e)
        {
            {
                if (Userpanel.Capture == true)
                {
                    this.Top = e.Y + this.nOldWndTop - this.nClickY;
                    this.Left = e.X + this.nOldWndLeft - this.nClickX;
                    this.nOldWndLeft = this.Left;
                    this.nOldWndTop = this.Top;
                }
            }
        }

        /// <summary>
        /// Acts only while a device is on. Index 0 is automatic mode; any other index takes the
        /// manual path. That path unchecks the driver box, checks the mask box, reduces the mask
        /// and then opens the calibration screen.
        /// </summary>
        private void comboBoxS1_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (b_IsDeviceOn == true)
            {
                if (comboBoxS1.SelectedIndex == 0)//auto	
                {
                    // A new 1000 ms UI timer is created and started on every auto selection, with
                    // TimerUI_Tick attached to it.
                    _TimersTimerUI = new System.Windows.Forms.Timer();
                    _TimersTimerUI.Interval = 1000;
                    _TimersTimerUI.Tick += new System.EventHandler(this.TimerUI_Tick);
                    _TimersTimerUI.Start();
                    // Mode 2 marks automatic processing as the active mode that the window
                    // handlers later clear.
                    MaskOrCalibration = 2;
                    this.StartKiller3(800);
                    UserProcessBoxOK("Anto Info.", ProcessStr, OKStr, CancelStr, false, Language, EDIGeneric);
                }
                else//Manual
                {
                    checkBoxDriver.Checked = false;
                    if (PenMode == 0)
                        checkBoxMask.Checked = true;
                    else
                        checkBoxMask.Checked = true;
                    // The mask reduction runs before ManualCalibration, so the mask is adjusted
                    // before the calibration form appears.
                    ManualCalibrationReduceMask();
                    ManualCalibration();
                }
            }
        }
        /// <summary>
        /// Moves the stored mask points toward or away from the centre of the sensor space with
        /// DistortionCorrection, then sends MaskBuffer to the device. flag true passes N = +10 and
        /// flag false passes N = -10, which bends the points the opposite way.
        /// </summary>
        private void ManualReduceMask(bool flag)
        {
            // The sign is flipped for flag true, so the correction strength is 10 percent in
            // either direction.
            int nPercentageX = -10;
            float fDistortionX = 0;
            float fDistortionY = 0;
            Point[] pMaskBuffer = new Point[8];
            int i = 0;
            // SPType 15 adjusts all 8 mask points in a 10240 by 7680 space. SPType 12 adjusts only
            // the first 4 points, in a 20480 by 7680 space. Any other type leaves MaskBuffer
            // unchanged but still sends it.
            if (SPType == 15)
            {
                for (i = 0; i < 8; i++)
                {
                    if (flag == true)
                        DistortionCorrection((int)10240, (int)7680, 0, 0, MaskBuffer[i].X, MaskBuffer[i].Y, -nPercentageX, ref fDistortionX, ref fDistortionY);
                    else
                        DistortionCorrection((int)10240, (int)7680, 0, 0, MaskBuffer[i].X, MaskBuffer[i].Y, nPercentageX, ref fDistortionX, ref fDistortionY);
                    MaskBuffer[i].X = (int)fDistortionX;
                    MaskBuffer[i].Y = (int)fDistortionY;
                    // Results are clamped to the space. Values above the width or height are set
                    // to that edge, and negative values are set to 16 rather than 0. Example with
                    // N = 10: the corner (10240,7680) maps to (10528,7896) and is clamped back to
                    // (10240,7680).
                    if (MaskBuffer[i].X > 10240)
                        MaskBuffer[i].X = 10240;
                    if (MaskBuffer[i].X < 0)
                        MaskBuffer[i].X = 16;
                    if (MaskBuffer[i].Y < 0)
                        MaskBuffer[i].Y = 16;
                    if (MaskBuffer[i].Y > 7680)
                        MaskBuffer[i].Y = 7680;
                }
            }
            else if (SPType == 12)
            {
                for (i = 0; i < 4; i++)
                {
                    if (flag == true)
                        DistortionCorrection((int)20480, (int)7680, 0, 0, MaskBuffer[i].X, MaskBuffer[i].Y, -nPercentageX, ref fDistortionX, ref fDistortionY);
                    else
                        DistortionCorrection((int)20480, (int)7680, 0, 0, MaskBuffer[i].X, MaskBuffer[i].Y, nPercentageX, ref fDistortionX, ref fDistortionY);
                    MaskBuffer[i].X = (int)fDistortionX;
                    MaskBuffer[i].Y = (int)fDistortionY;
                    // Same clamping as for SPType 15, with 20480 as the horizontal limit.
                    if (MaskBuffer[i].X > 20480)
                        MaskBuffer[i].X = 20480;
                    if (MaskBuffer[i].X < 0)
                        MaskBuffer[i].X = 16;
                    if (MaskBuffer[i].Y < 0)
                        MaskBuffer[i].Y = 16;
                    if (MaskBuffer[i].Y > 7680)
                        MaskBuffer[i].Y = 7680;
                }
            }
            // The worker receives the device PID, the state of the mask check box and MaskBuffer;
            // DoSetMaskWork sends the mask on its own thread.
            Worker workerObject = new Worker(this.USBDevicePID, checkBoxMask.Checked, MaskBuffer);
            Thread workerThread = new Thread(workerObject.DoSetMaskWork);

            workerThread.Start();
            while (!workerThread.IsAlive) ;
            byte _cmdStatus = 0;
            int nCnt = 0;

            // Polls the worker every 1 ms until it reports 0xff, which the inline comment marks as
            // finished. After more than CmdTimeout polls the worker is asked to stop and the loop
            // exits without that status. Each poll sleeps at least 1 ms, so the timeout lasts at
            // least CmdTimeout milliseconds.
            while (_cmdStatus != 0xff)
            {
                _cmdStatus = workerObject.RequestWait();// poll until finished
                Thread.Sleep(1);
                nCnt++;
                if (nCnt > CmdTimeout)
                {
                    workerObject.RequestStop();
                    break;
                }
            }

            workerObject.RequestMask(ref pMaskBuffer);

            workerThread.Abort();
        }
		/// <summary>
		/// Radial correction around the centre of a Swidth by Sheight area shifted by offsetx and
		/// offsety. The point's offset d from the centre is scaled by Ft = (1 - N/100) + (N/100) *
		/// r² / hc², where r² is the squared distance and hc is half the width. The result goes to
		/// PreoriX and PreoriY. Points exactly hc from the centre keep their place. With positive
		/// N, nearer points move inward and farther ones outward; negative N does the reverse.
		/// </summary>
		public void DistortionCorrection(int Swidth,int Sheight ,int offsetx,int offsety, float disX, float disY,int N, ref float PreoriX, ref float PreoriY)
		{
			int horiWidth = Swidth;
			int vertWidth = Sheight;
			int dX = 0;
			int dY = 0 ;

			float hoffset = (float)(offsetx);
			float voffset = (float)(offsety);
			float hc = (float)(0.5 * horiWidth);
			float vc = (float)(0.5 * vertWidth);
			// The loop body runs exactly once and leaves at the break.
			for(;;)
			{
				float cox = hoffset + hc;
				float coy = voffset + vc;
				// The offsets are truncated to whole units before squaring, so any fraction in
				// disX or disY is lost from this point on.
				dX = (int)(disX-cox);
				dY = (int)(disY-coy);
				//				R^2 = (x2 - x1)^2 + (y2 - y1)^2.
				double distanceFromCenter = System.Math.Pow(((double)(dX)),2) + System.Math.Pow(((double)(dY)),2);
				// Both factors pass through float, so they keep only float precision although the
				// rest of the maths is in double. Example: Swidth 10240, Sheight 7680, N 10, point
				// (10240,7680) gives hc 5120, d (5120,3840) and r² 40960000. Then Ft = 0.9 + 0.1 *
				// 1.5625 = 1.05625, and the output is (10528, 7896).
				double N11 = (double)(float)(1-N*0.01);
				double N21 = (double)(float)(N*0.01 / System.Math.Pow((double)hc,2));
				double Ft = (N11 + N21 * distanceFromCenter);
				
				double OriX = cox + dX * Ft;
				double OriY = coy + dY * Ft;
				
				PreoriX = (float)OriX;
				PreoriY = (float)OriY;
				break;
			}
		}
        /// <summary>
        /// Starts the UVC camera after a successful LoadUVC and returns true only when capture was
        /// started. If the first LoadUVC fails, nothing is shown and false is returned.
        /// </summary>
        private bool UVCConnect()
        {
            bool bRet = false;
            if (LoadUVC() == true)
            {
                // With a device already loaded, the video resolution comes from the resolution
                // combo and snapshots are turned off. Each combo's SelectedIndex must be a valid
                // index into its capability array.
                if (videoDevice != null)
                {
                    if (videoCapabilities != null && videoCapabilities.Length > 0)
                    {
                        videoDevice.VideoResolution = videoCapabilities[videoResolutionsCombo.SelectedIndex];
                    }
                    if (snapshotCapabilities != null && snapshotCapabilities.Length > 0)
                    {
                        videoDevice.ProvideSnapshots = false;
                        videoDevice.SnapshotResolution = snapshotCapabilities[snapshotResolutionsCombo.SelectedIndex];
                    }

                    this.textBoxMSG.Text = "UVC ON >>";
                    EnableConnectionControls(false);
                    this.label14.Text = "裝置運作中...";

                    // The frame handler is attached before Start so that frames from the start
                    // reach videoDevice_NewFrame; timer1 is enabled only after the device starts.
                    videoDevice.NewFrame += new AForge.Video.NewFrameEventHandler(videoDevice_NewFrame);
                    videoDevice.Start();
                    this.timer1.Enabled = true;
                    bRet = true;
                }
                else
                {
					// This branch runs when LoadUVC succeeded but videoDevice is still null, and
					// it calls LoadUVC a second time. If that fails, the NoDevice box is shown. On
					// success the same start-up runs, except that snapshots are turned on and a
					// 100 ms pause comes before timer1 is enabled.
					bool bExec=false;

                    bExec=LoadUVC();
                    if (bExec == false)
                    {
                        UserAboutBox(this.Text, NoDevice, "OK", 1);
                    }
                    else 
                    {
                        if (videoCapabilities != null && videoCapabilities.Length > 0)
                        {
                            videoDevice.VideoResolution = videoCapabilities[videoResolutionsCombo.SelectedIndex];
                        }
                        if (snapshotCapabilities != null && snapshotCapabilities.Length > 0)
                        {
                            videoDevice.ProvideSnapshots = true;
                            videoDevice.SnapshotResolution = snapshotCapabilities[snapshotResolutionsCombo.SelectedIndex];
                        }

                        this.textBoxMSG.Text = "UVC ON >>";
                        EnableConnectionControls(false);
                        this.label14.Text = "裝置運作中...";

                        videoDevice.NewFrame += new AForge.Video.NewFrameEventHandler(videoDevice_NewFrame);
                        videoDevice.Start();
						System.Threading.Thread.Sleep(100);
                        this.timer1.Enabled = true;
                        bRet= true;
						
                    }

                }
            }
            return bRet;
        }
        /// <summary>
        /// Shows the version box. The firmware text uses the SPType 15 or SPType 12 version, or
        /// only the prefix for any other type. ' LE' is appended when LE is set, and the prefix is
        /// 'E' when CurtainType is 1 and 'C' otherwise. Example: SPType 15, LE set and CurtainType
        /// 1 give 'E25.3.5 LE'. With no device on, both version strings stay empty.
        /// </summary>
        private void pictureBox2_Click(object sender, EventArgs e)
        {

            string CPLDVer = "";
            string nVersion = "25.3.5";
            if (LE == true)
                nVersion = nVersion + " LE";
            string MegVersion = "3.2.4";
            if (LE == true)
                MegVersion = MegVersion + " LE";
            string FWVersion = "";
            if (this.b_IsDeviceOn == true)
            {

                if(SPType == 15)
                    FWVersion = nVersion;
                else if (SPType == 12)
                    FWVersion = MegVersion;
                if(CurtainType == 1)
                    FWVersion = "E"+FWVersion;
                else
                    FWVersion = "C"+FWVersion;
                // The CPLD text is read from the device only while it is on.
                CPLDVer = this.GetFWVersion(false);
            }
            UserAboutBox(VerStr, CPLDVer, FWVersion, OKStr, this.Language);
        }

        private void autoToolStripMenuItem_Click(object sender, EventArgs e)
        {
					

        }

        private void buttonStart_MouseUp(object sender, MouseEventArgs e)
        {

        }

        private void buttonStart_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Builds and shows the full-screen calibration form, then starts the point sequence at
        /// state 1 through doCalibration. If a LightPenIII window exists it is first sent message
        /// 0x8016, and the mouse cursor is hidden.
        /// </summary>
        private void ManualCalibration()
        {
            IntPtr hWnd = Win32Api.FindWindow(null, "LightPenIII");
            if (hWnd != IntPtr.Zero)
            {
                Win32Api.SendMessage(hWnd, 0x8016, IntPtr.Zero, IntPtr.Zero);
            }
            System.Windows.Forms.Cursor.Hide();

            // A new form is created on each call and replaces the previous CalibrationForm
            // reference.
            CalibrationForm = new MyCalibrationForm();


            CalibrationForm.DisplayMSG.AutoSize = CalibrationForm.DisplayText.AutoSize = true;

            // One Font object is shared by both labels, and both get white text.
            CalibrationForm.DisplayMSG.Font = CalibrationForm.DisplayText.Font = new Font("Arial Unicode MS", (float)16, FontStyle.Regular);
            CalibrationForm.DisplayMSG.ForeColor = CalibrationForm.DisplayText.ForeColor = Color.White;

            tween1 = new TweenLibrary();
            // Target positions are fractions of these primary-screen sizes, which target_Click
            // also reads.
            screenWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
            screenHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;

            CalibrationForm.WindowState = FormWindowState.Maximized;
            CalibrationForm.FormBorderStyle = FormBorderStyle.None;

            Assembly assembly = Assembly.GetExecutingAssembly();
            Stream resourceStream1 = assembly.GetManifestResourceStream("FENTANEX.Resources.ins-ico-calibrate-p.png");
            // Any previous bitmaps are disposed before reloading, because this method creates new
            // ones on every call.
            if (bmpUP != null)
                bmpUP.Dispose();
            bmpUP = new System.Drawing.Bitmap(resourceStream1);

            Assembly assembly2 = Assembly.GetExecutingAssembly();
            Stream resourceStream2 = assembly2.GetManifestResourceStream("FENTANEX.Resources.ins-ico-calibrate-n.png");
            if (bmpDOWN != null)
                bmpDOWN.Dispose();
            bmpDOWN = new System.Drawing.Bitmap(resourceStream2);

            Assembly assembly3 = Assembly.GetExecutingAssembly();
            Stream resourceStream3 = assembly3.GetManifestResourceStream("FENTANEX.Resources.ins-stp-touch.png");



            Assembly assembly4 = Assembly.GetExecutingAssembly();
            Stream resourceStream4 = assembly4.GetManifestResourceStream("FENTANEX.Resources.ins-stp-pen.png");


            // Small screens scale the icons to 60 percent. 1280 by 1024 counts as small because
            // its width is at most 1280, while 1920 by 1080 keeps full size.
            float Mul = 0;
            if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width <= 1280 || System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height <= 768)
                Mul = 0.6f;
            else
                Mul = 1f;
            CalibrationForm.target.Height = (int)(bmpUP.Size.Height * Mul);
            CalibrationForm.target.Width = (int)(bmpUP.Size.Width * Mul);
            CalibrationForm.target.SizeMode = PictureBoxSizeMode.StretchImage;
            CalibrationForm.target.Image = bmpUP;

            if (bmpMode != null)
                bmpMode.Dispose();
            // PenMode 0 shows the pen image and any other value shows the touch image; the stream
            // that is not used is disposed.
            if (PenMode == 0)
                bmpMode = new System.Drawing.Bitmap(resourceStream4);
            else
                bmpMode = new System.Drawing.Bitmap(resourceStream3);
            if (PenMode == 0)
                resourceStream3.Dispose();
            else
                resourceStream4.Dispose();
            CalibrationForm.target2.Height = (int)(bmpMode.Size.Height * Mul);
            CalibrationForm.target2.Width = (int)(bmpMode.Size.Width * Mul);
            CalibrationForm.target2.SizeMode = PictureBoxSizeMode.StretchImage;
            CalibrationForm.target2.Image = bmpMode;
            CalibrationForm.target.BackColor = Color.Transparent;
            CalibrationForm.target2.BackColor = Color.Transparent;
            CalibrationForm.BackColor = Color.FromArgb(128, 128, 128);
            // The target starts centred on the first margin point: x = screenWidth *
            // calibrationMargin minus half the target width, and y is worked out the same way from
            // the height.
            CalibrationForm.target.Location = new Point((int)(screenWidth * calibrationMargin) - CalibrationForm.target.Width / 2, (int)(screenHeight * calibrationMargin) - CalibrationForm.target.Height / 2);
            // DisplayText is centred horizontally at 96 percent of the screen height. DisplayMSG
            // sits near the bottom left, shifted right by half the target width.
            CalibrationForm.DisplayText.Location = new Point((int)(screenWidth * 0.5 - CalibrationForm.DisplayText.Width / 2), (int)(screenHeight * 0.96f));
            CalibrationForm.DisplayMSG.Location = new Point((int)(screenWidth * 0.02f + CalibrationForm.target.Width / 2), (int)(screenHeight * 0.955f));
            CalibrationForm.target2.Location = new Point((int)(screenWidth * 0.3 - CalibrationForm.DisplayText.Width / 2 - CalibrationForm.target2.Width), (int)(screenHeight * 0.100000024f) - CalibrationForm.target2.Height / 2);
            // KeyPreview lets the form see keys before its child controls do, so
            // CalibrationForm_KeyDown receives them.
            CalibrationForm.KeyPreview = true;
            CalibrationForm.KeyDown += new KeyEventHandler(this.CalibrationForm_KeyDown);

            CalibrationForm.Paint +=
                new PaintEventHandler(CalibrationForm_Paint);
            // Load fires during Show, so both handlers must be attached before the Show call
            // below.
            CalibrationForm.Load +=
                   new EventHandler(CalibrationForm_Load);

            // After Show the form is made topmost, moved to the top-left corner and sized to the
            // working area of its screen, which excludes the taskbar.
            CalibrationForm.Show();
            CalibrationForm.TopMost = true;
            Rectangle workingArea = new Rectangle();
            workingArea = Screen.GetWorkingArea(CalibrationForm);
            CalibrationForm.Left = 0;
            CalibrationForm.Top = 0;
            CalibrationForm.Size = new System.Drawing.Size(workingArea.Width, workingArea.Height);
            // These values mark calibration as running; calibrationState 1 is the first point that
            // doCalibration and target_Click work from.
            IntoCalibration = true;
            cursorControl = false;
            calibrationState = 1;
            doCalibration();
        }

        /// <summary>
        /// Raises the CalibrationForm window and starts a 2-second timer that calls RedoTimer_Tick.
        /// A new timer is created each time the form loads.
        /// </summary>
        void CalibrationForm_Load(object sender, EventArgs e)
        {
            IntPtr hWnd = Win32Api.FindWindow(null, "CalibrationForm");
            if (hWnd != IntPtr.Zero)
            {
                Win32Api.SetForegroundWindow(hWnd);
            }
            this._TimersRedo = new System.Windows.Forms.Timer();
            this._TimersRedo.Interval = 2000;
            this._TimersRedo.Tick += new System.EventHandler(this.RedoTimer_Tick);
            this._TimersRedo.Start();
        }
        void CalibrationForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
        }


        /// <summary>
        /// Moves the target to the point for the current calibrationState and updates the progress
        /// text, with an optional chime. CalibrationAccuracy 0 uses 4 corner points, 1 uses a 3 by
        /// 3 grid and 2 uses a 5 by 5 grid. The pointcount checks (below 4, 10 and 26) stop any
        /// movement once the count reaches that limit. Each target is centred on its point by
        /// subtracting half its width and height.
        /// </summary>
        void target_Click()
        {
            SoundPlayer simpleSound;
            // SoundPlayer.Play plays asynchronously, so the chime does not delay the tween.
            if (checkBoxSound.Checked)
            {
                simpleSound = new SoundPlayer(@"c:\Windows\Media\chimes.wav");
                simpleSound.Play();

            }
            switch (CalibrationAccuracy)
            {
                // The order is top-left, top-right, bottom-left, bottom-right. Right and bottom
                // points sit the margin in from the far edge. Example: with a 1920-wide screen, a
                // margin of 0.1 and a 60-pixel target, the left x is 162 and the right x is 1920 -
                // (192 + 30) = 1698, each centring the target 192 pixels from its edge.
                case 0:
                    {
                        if (pointcount < 4)
                        {
                            switch (calibrationState)
                            {
                                case 1:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * calibrationMargin - CalibrationForm.target.Width / 2), (int)(screenHeight * calibrationMargin) - CalibrationForm.target.Height / 2, "easeoutexpo", 60);
                                    break;
                                case 2:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth - (screenWidth * calibrationMargin + CalibrationForm.target.Width / 2)), (int)(screenHeight * calibrationMargin) - CalibrationForm.target.Height / 2, "easeoutexpo", 60);
                                    break;
                                case 3:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * calibrationMargin - CalibrationForm.target.Width / 2), (int)(screenHeight - (screenHeight * calibrationMargin + CalibrationForm.target.Height / 2)), "easeoutexpo", 60);
                                    break;
                                case 4:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth - (screenWidth * calibrationMargin + CalibrationForm.target.Width / 2)), (int)(screenHeight - (screenHeight * calibrationMargin + CalibrationForm.target.Height / 2)), "easeoutexpo", 60);
                                    break;
                            }
                            // Shows the state over the total, for example '2/4'. A state outside 1
                            // to 4 leaves the target where it is but still updates the text.
                            CalibrationForm.DisplayText.Text = calibrationState + "/4";
                        }
                        break;
                    }
                // The case labels are out of order, but the path runs down the left column (1 to
                // 3), up the middle column (4 to 6) and down the right column (7 to 9), with 0.5
                // as the middle row and column.
                case 1:
                    {
                        if (pointcount < 10)
                        {
                            switch (calibrationState)
                            {
                                case 7:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth - (screenWidth * calibrationMargin + CalibrationForm.target.Width / 2)), (int)(screenHeight * calibrationMargin) - CalibrationForm.target.Height / 2, "easeoutexpo", 60);
                                    break;
                                case 3:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * calibrationMargin - CalibrationForm.target.Width / 2), (int)(screenHeight - (screenHeight * calibrationMargin + CalibrationForm.target.Height / 2)), "easeoutexpo", 60);
                                    break;
                                case 9:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth - (screenWidth * calibrationMargin + CalibrationForm.target.Width / 2)), (int)(screenHeight - (screenHeight * calibrationMargin + CalibrationForm.target.Height / 2)), "easeoutexpo", 60);
                                    break;
                                case 1:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * calibrationMargin - CalibrationForm.target.Width / 2), (int)(screenHeight * calibrationMargin) - CalibrationForm.target.Height / 2, "easeoutexpo", 60);
                                    break;
                                case 2:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * calibrationMargin - CalibrationForm.target.Width / 2), (int)(screenHeight * 0.5) - CalibrationForm.target.Height / 2, "easeoutexpo", 60);
                                    break;
                                case 5:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * 0.5 - CalibrationForm.target.Width / 2), (int)(screenHeight * 0.5) - CalibrationForm.target.Height / 2, "easeoutexpo", 60);
                                    break;
                                case 8:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth - (screenWidth * calibrationMargin + CalibrationForm.target.Width / 2)), (int)(screenHeight * 0.5) - CalibrationForm.target.Height / 2, "easeoutexpo", 60);
                                    break;
                                case 6:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * 0.5 - CalibrationForm.target.Width / 2), (int)(screenHeight * calibrationMargin) - CalibrationForm.target.Height / 2, "easeoutexpo", 60);
                                    break;
                                case 4:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * 0.5 - CalibrationForm.target.Width / 2), (int)(screenHeight - (screenHeight * calibrationMargin + CalibrationForm.target.Height / 2)), "easeoutexpo", 60);
                                    break;
                            }
                            CalibrationForm.DisplayText.Text = calibrationState + "/9";
                        }
                        break;
                    }
                // Snake path over five columns at the margin, 0.25, 0.5, 0.75 and 1 - margin of
                // the width, with rows at the margin, 0.25, 0.5, 0.75 and the bottom margin.
                // States 1 to 5 go down the first column, 6 to 10 up the second, 11 to 15 down the
                // third, 16 to 20 up the fourth and 21 to 25 down the last.
                case 2:
                    {
                        if (pointcount < 26)
                        {
                            switch (calibrationState)
                            {
                                case 1:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * calibrationMargin - CalibrationForm.target.Width / 2), (int)(screenHeight * calibrationMargin) - CalibrationForm.target.Height / 2, "easeoutexpo", 60);
                                    break;
                                case 2:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * calibrationMargin - CalibrationForm.target.Width / 2), (int)(screenHeight * 0.25) - CalibrationForm.target.Height / 2, "easeoutexpo", 60);
                                    break;
                                case 3:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * calibrationMargin - CalibrationForm.target.Width / 2), (int)(screenHeight * 0.5) - CalibrationForm.target.Height / 2, "easeoutexpo", 60);
                                    break;
                                case 4:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * calibrationMargin - CalibrationForm.target.Width / 2), (int)(screenHeight * 0.75) - CalibrationForm.target.Height / 2, "easeoutexpo", 60);
                                    break;
                                case 5:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * calibrationMargin - CalibrationForm.target.Width / 2), (int)(screenHeight - (screenHeight * calibrationMargin + CalibrationForm.target.Height / 2)), "easeoutexpo", 60);
                                    break;
                                case 6:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * 0.25 - CalibrationForm.target.Width / 2), (int)(screenHeight - (screenHeight * calibrationMargin + CalibrationForm.target.Height / 2)), "easeoutexpo", 60);
                                    break;
                                case 7:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * 0.25 - CalibrationForm.target.Width / 2), (int)(screenHeight * 0.75) - CalibrationForm.target.Height / 2, "easeoutexpo", 60);
                                    break;
                                case 8:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * 0.25 - CalibrationForm.target.Width / 2), (int)(screenHeight * 0.5) - CalibrationForm.target.Height / 2, "easeoutexpo", 60);
                                    break;
                                case 9:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * 0.25 - CalibrationForm.target.Width / 2), (int)(screenHeight * 0.25) - CalibrationForm.target.Height / 2, "easeoutexpo", 60);
                                    break;
                                case 10:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * 0.25 - CalibrationForm.target.Width / 2), (int)(screenHeight * calibrationMargin) - CalibrationForm.target.Height / 2, "easeoutexpo", 60);
                                    break;
                                case 11:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * 0.5 - CalibrationForm.target.Width / 2), (int)(screenHeight * calibrationMargin) - CalibrationForm.target.Height / 2, "easeoutexpo", 60);
                                    break;
                                case 12:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * 0.5 - CalibrationForm.target.Width / 2), (int)(screenHeight * 0.25) - CalibrationForm.target.Height / 2, "easeoutexpo", 60);
                                    break;
                                case 13:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * 0.5 - CalibrationForm.target.Width / 2), (int)(screenHeight * 0.5) - CalibrationForm.target.Height / 2, "easeoutexpo", 60);
                                    break;
                                case 14:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * 0.5 - CalibrationForm.target.Width / 2), (int)(screenHeight * 0.75) - CalibrationForm.target.Height / 2, "easeoutexpo", 60);
                                    break;
                                case 15:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * 0.5 - CalibrationForm.target.Width / 2), (int)(screenHeight - (screenHeight * calibrationMargin + CalibrationForm.target.Height / 2)), "easeoutexpo", 60);
                                    break;
                                case 16:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * 0.75 - CalibrationForm.target.Width / 2), (int)(screenHeight - (screenHeight * calibrationMargin + CalibrationForm.target.Height / 2)), "easeoutexpo", 60);
                                    break;
                                case 17:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * 0.75 - CalibrationForm.target.Width / 2), (int)(screenHeight * 0.75) - CalibrationForm.target.Height / 2, "easeoutexpo", 60);
                                    break;
                                case 18:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * 0.75 - CalibrationForm.target.Width / 2), (int)(screenHeight * 0.5) - CalibrationForm.target.Height / 2, "easeoutexpo", 60);
                                    break;
                                case 19:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * 0.75 - CalibrationForm.target.Width / 2), (int)(screenHeight * 0.25) - CalibrationForm.target.Height / 2, "easeoutexpo", 60);
                                    break;
                                case 20:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * 0.75 - CalibrationForm.target.Width / 2), (int)(screenHeight * calibrationMargin) - CalibrationForm.target.Height / 2, "easeoutexpo", 60);
                                    break;
                                case 21:
                                    // Here 1 - margin gives the same x as the screenWidth -
                                    // (screenWidth * margin + width/2) form used in the other two
                                    // modes.
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * (1 - calibrationMargin) - CalibrationForm.target.Width / 2), (int)(screenHeight * calibrationMargin) - CalibrationForm.target.Height / 2, "easeoutexpo", 60);
                                    break;
                                case 22:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * (1 - calibrationMargin) - CalibrationForm.target.Width / 2), (int)(screenHeight * 0.25) - CalibrationForm.target.Height / 2, "easeoutexpo", 60);
                                    break;
                                case 23:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * (1 - calibrationMargin) - CalibrationForm.target.Width / 2), (int)(screenHeight * 0.5) - CalibrationForm.target.Height / 2, "easeoutexpo", 60);
                                    break;
                                case 24:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * (1 - calibrationMargin) - CalibrationForm.target.Width / 2), (int)(screenHeight * 0.75) - CalibrationForm.target.Height / 2, "easeoutexpo", 60);
                                    break;
                                case 25:
                                    tween1.startTweenEvent(CalibrationForm.target, (int)(screenWidth * (1 - calibrationMargin) - CalibrationForm.target.Width / 2), (int)(screenHeight - (screenHeight * calibrationMargin + CalibrationForm.target.Height / 2)), "easeoutexpo", 60);
                                    break;
                            }
                            CalibrationForm.DisplayText.Text = calibrationState + "/25";
                        }
                        break;
                    }
            }
        }
    }
}
