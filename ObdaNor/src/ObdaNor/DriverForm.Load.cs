/*
 * Starts up the driver's tray form and sends a few fixed-format settings to the touch device. At
 * load it reads the language index and an install-restart flag from defaultsetting.ini in the SP12
 * folder under the user's Personal folder. It then loads localized strings from an embedded
 * resource set, sets up the menus, the notify icon and the hidden NewUI form, calls StartHID and
 * LoadUVC, and may reopen the installation dialog. Three helpers each build a 65-byte output
 * buffer and write it through OpenHIDHandle after a ListForHidDevice lookup, and each returns
 * early when VID_List is empty. The order of startup steps matters: LoadMLanguageUI fills the
 * string fields and writes NewUI labels, so NewUI must exist before it runs, and the balloon tip
 * reads the strings it sets.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using FENTANEX;

namespace ObdaNor
{
    public partial class DriverForm : Form
    {
        #region Initial with WIN32 API
       
        /// <summary>
        /// FindWindow returns IntPtr.Zero when no top-level window has the given title;
        /// ObdaNor_Load passes a null class name so only the title is matched.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);             // Find if there is a same window


        #endregion

        #region Serial port device

        /// <summary>From Tooling lib USB Path</summary>
        private System.Windows.Forms.ComboBox VID_List;

        /// <summary>
        /// Its Text is passed to every ListForHidDevice call in this file, so it selects which
        /// device type those lookups match.
        /// </summary>
        private System.Windows.Forms.ComboBox DeviceType_List;

        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem Menu_Calibration;
        private System.Windows.Forms.ToolStripMenuItem Menu_Exit;

        private System.Windows.Forms.ToolStripMenuItem Menu_Preview;
        private System.Windows.Forms.ToolStripMenuItem Menu_About;
        private System.Windows.Forms.ToolStripMenuItem Menu_ImageCalibration;
        private System.Windows.Forms.ToolStripMenuItem Menu_DeviceSetting;
        private System.Windows.Forms.ToolStripMenuItem mouseModeToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem touchDeviceToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem Menu_Tooling;
        private System.Windows.Forms.ToolStripMenuItem Menu_PreviewTooling;
        private System.Windows.Forms.ToolStripMenuItem Menu_Mask_Calibration;
        private System.Windows.Forms.ToolStripMenuItem Menu_LaserBeam_Adjust;

        private System.Windows.Forms.ToolStripMenuItem Menu_Threshold_Adjust;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.ToolStripMenuItem Menu_Installation;
        private System.Windows.Forms.ToolStripMenuItem Menu_TouchFunction;
        private System.Windows.Forms.ToolStripMenuItem Menu_SystemSetting;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuAAuto;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuAManual;
        
        #endregion

        /// <summary>
        /// Set during load from whether a window titled "Dual Pen White Board" exists: true when
        /// one is found, false otherwise.
        /// </summary>
        private bool MouseorPoint = true;
        /// <summary>
        /// True only when the resource set chosen by LoadMLanguageUI is the "ar" one (Language 17);
        /// the installation dialog then sets its step labels to right-to-left.
        /// </summary>
        private bool RTLactive = false;

        /// <summary>Initial with WIN32 API, from Tool lib use it</summary>
        private IntPtr OpenHIDHandle = new IntPtr();

        /// <summary>From Tool lib use it</summary>
        private Win32Api.HIDD_ATTRIBUTES CompareDevice;
        /// <summary>
        /// Holds the English text until LoadMLanguageUI replaces it with the localized "Msg_Error"
        /// string.
        /// </summary>
        private string USBErrorStr = "USB Disconnected";
   
        /// <summary>
        /// Created in ObdaNor_Load, which then centres its warning label horizontally and places it
        /// a third of the way down.
        /// </summary>
        public DetectInterfereForm detectForm;

        /// <summary>From Install Dialog use it</summary>
        private bool TouchDeviceFlag = false;

        /// <summary>
        /// Its getOSLegacy result is compared as a string ("XP", "Vista", "7", "8") to enable or
        /// disable touch-related menus and to call XPMode.
        /// </summary>
        private GetOsInfo OSver;
        private string TouchconnecStr;
        private string ClickStr;

        /// <summary>
        /// Set to true as the last general step of ObdaNor_Load, after StartHID, LoadUVC and the
        /// new UI setup have run.
        /// </summary>
        private bool UpdateUVCWindows = false;

        private string defaultLangFont;
        private string defaultKOLangFont;

        private int CursorX;
        private FormLOG formrs232log;
        /// <summary>
        /// This field and the other localized string fields below are filled from the active
        /// resource set by LoadMLanguageUI; until it runs they are null.
        /// </summary>
        private string Msg_Maskpreviewlong;
        private string AutoCaliStr;
        private string ManualCaliStr;
        private string PenModeStr;
        private string TouchModeStr;
        private string CloseStr;
        private string VLightStr;
        private string IRLightStr;

        /// <summary>
        /// The step strings are read from keys SP12Step1 to SP12Step4, SP12Step11, SP12Step12,
        /// SP12Step31 to SP12Step34, SP12Step41 and SP12Step42.
        /// </summary>
        private string Step1Str;
        private string Step2Str;
        private string Step3Str;
        private string Step4Str;
        private string Step11Str;
        private string Step12Str;
        private string Step31Str;
        private string Step32Str;
        private string Step33Str;
        private string Step34Str;
        private string Step41Str;
        private string Step42Str;
        private string AreaStr;
        private string CaliStr;
        private string AboutStr;
        private string defaultStr;
        private string StartStr;
        private string OKStr;
        private string CancelStr;
        private string BrightnessStr;
        private string DarknessStr;
        private string LightModeStr;
        private string AutoFailStr;
        private string AutoProcessStr;
        private string AutoProcess2Str;
        private string AutoProcess3Str;
        private string AutoFinishStr;
        private string NoSupportStr;
        private string VerStr;
        private string FWStr;
        private string AMaskFailStr;
        private string VeiwerStr;
        /// <summary>
        /// Created in ObdaNor_Load with a 1000 ms interval and its Tick handler attached;
        /// ObdaNor_Load does not start it.
        /// </summary>
        private System.Windows.Forms.Timer DelayTimer;
        /// <summary>
        /// screenWidth and screenHeight take the primary screen bounds once, during load, and are
        /// not refreshed here.
        /// </summary>
        private float screenWidth;
        private float screenHeight;

        /// <summary>
        /// Index of the chosen language, read from the INI "Language" key. 0 means no explicit
        /// choice; 1 to 17 each map to one resource set in LoadMLanguageUI, and 5 also selects the
        /// Korean font.
        /// </summary>
        private int Language;
        /// <summary>
        /// Created only when InstallReEnter is 1, and then wired to this form's Next, Undo and
        /// Cancel handlers.
        /// </summary>
        private LaserInstallForm UIInstallDialg = null;
        private ThresholdForm thresholdDialog = null;
        /// <summary>
        /// Read from the INI key "InstallProcessRestart" with "0" as its fallback; a value of 1
        /// makes ObdaNor_Load reopen the installation dialog.
        /// </summary>
        private int InstallReEnter = 0;
        // New UI
        private WindowsFormsUI.MainForm NewUI;

       /// <summary>
       /// Erases a flash area, looks up the device, writes one 65-byte buffer whose byte 6 carries
       /// the setting, then reads a 65-byte reply. Unlike the two helpers below, it does not force
       /// VID_List to its first entry.
       /// </summary>
       private void SaveParticledefault(int setting)
        {
            UInt32 nBytesWrite = 0;
            Byte[] writehid = new Byte[65];
            Byte[] readhid = new Byte[65];
            Win32Api.OVERLAPPED HidOverlapped = new Win32Api.OVERLAPPED();
            HidOverlapped.Offset = 0;
            HidOverlapped.OffsetHigh = 0;
            int nBytesRead = 0; 
            // CheckAspectRatio runs even when no device is listed, because the empty-list check
            // comes after it.
            CheckAspectRatio();
            // With no devices listed, nothing is erased or written.
            if (VID_List.Items.Count == 0)
                return;

            // The erase and the 100 ms pause come before the lookup and the write, so the new
            // value is written only after the old setting has been erased.
            FlashErase(15); // earse original setting
            System.Threading.Thread.Sleep(100);
            // The write below goes through OpenHIDHandle, so this lookup must run first.
            ListForHidDevice(CompareDevice, DeviceType_List.Text, Win32Api.GENERIC_READ | Win32Api.GENERIC_WRITE, 3, false, false, 1);


            // Bytes 0 to 5 are fixed for this command; only byte 6 varies, and bytes 7 to 64 stay
            // zero from array creation.
            writehid[0] = 0x00;
            writehid[1] = 0x02;// report id
            writehid[2] = 0x01;// command byte (Set)
            writehid[3] = 0x00;// default command byte
            writehid[4] = 0xF0;// command byte (default of TP)
            writehid[5] = 0x0A; 
            // In C#'s default unchecked context the cast keeps only the low 8 bits, so a setting
            // of 257 is sent as 1.
            writehid[6] = (byte)setting;
            Win32Api.WriteFile(OpenHIDHandle, writehid, 65, out nBytesWrite, IntPtr.Zero);
            // The reply read passes the local OVERLAPPED structure with both offsets zeroed.
            Win32Api.ReadFile(OpenHIDHandle, readhid, 65, out nBytesRead, ref HidOverlapped); 

        }//SaveParticledefault() ends



        /// <summary>
        /// Sends the smoothing level to the first listed device as a 65-byte buffer with bytes 1
        /// and 2 fixed and the level in byte 3.
        /// </summary>
        private void JitterSmooth(int Level)
        {
            // Returning on an empty list also keeps the next line from setting SelectedIndex 0 on
            // an empty ComboBox, which would throw ArgumentOutOfRangeException.
            if (VID_List.Items.Count == 0)
                return;

            // The first listed device is always the target, whatever was selected before.
            VID_List.SelectedIndex = 0;

            ListForHidDevice(CompareDevice, DeviceType_List.Text, Win32Api.GENERIC_READ | Win32Api.GENERIC_WRITE, 3, false, false, 1);

            UInt32 nBytesWrite = 0;
            Byte[] writehid = new Byte[65];
            Win32Api.OVERLAPPED HidOverlapped = new Win32Api.OVERLAPPED();
            HidOverlapped.Offset = 0;
            HidOverlapped.OffsetHigh = 0;

            writehid[0] = 0x00;
            writehid[1] = 0x03;

            writehid[2] = 0xD1;
            // Only the low byte of Level is sent; a Level of 300 becomes 300 − 256 = 44.
            writehid[3] = (byte)(Level & 0xFF);

            Win32Api.WriteFile(OpenHIDHandle, writehid, 65, out nBytesWrite, IntPtr.Zero);

        }// end of JitterSmooth
        
         /// <summary>
         /// Sends the horizontal and vertical flip flags to the first listed device in one 65-byte
         /// buffer, after the same empty-list guard and lookup as JitterSmooth.
         /// </summary>
         private void UpdateImageFlip(bool HorFlip, bool VFlip)
        {
            if (VID_List.Items.Count == 0)
                return;

            VID_List.SelectedIndex = 0;

            ListForHidDevice(CompareDevice, DeviceType_List.Text, Win32Api.GENERIC_READ | Win32Api.GENERIC_WRITE, 3, false, false, 1);

            UInt32 nBytesWrite = 0;
            Byte[] writehid = new Byte[65];
            Win32Api.OVERLAPPED HidOverlapped = new Win32Api.OVERLAPPED();
            HidOverlapped.Offset = 0;
            HidOverlapped.OffsetHigh = 0;

            writehid[0] = 0x00;
            writehid[1] = 0x03;
            // Byte 3 carries the horizontal flag and byte 4 the vertical flag, each as 1 for true
            // and 0 for false; for example, HorFlip true and VFlip false give 0x01, 0x00.
            writehid[2] = 0x41;
            if (HorFlip)
                writehid[3] = 0x01;
            else
                writehid[3] = 0x00;

            if (VFlip)
                writehid[4] = 0x01;
            else
                writehid[4] = 0x00;

            // A single write with no reply read, unlike SaveParticledefault.
            Win32Api.WriteFile(OpenHIDHandle, writehid, 65, out nBytesWrite, IntPtr.Zero);

        }


        // To Check if the Dual Pen White Board windows is exist
        private void ObdaNor_Load(object sender, EventArgs e)
        {
            // The title lookup runs first; its result sets MouseorPoint further down.
            IntPtr hWnd = FindWindow(null, "Dual Pen White Board");

            // For new UI
            this.Hide();

            // Registers Ctrl+Q under id 111 against this form's window handle; reading Handle here
            // creates the handle if it does not exist yet.
            HotKey.RegKey(this.Handle, 111, HotKey.HotkeyModifiers.MOD_CONTROL, (int)Keys.Q);

            // For hard key fixed the HID mode issue
            screenWidth = Screen.PrimaryScreen.Bounds.Width;
            // Both sizes are taken from the primary screen only; other monitors are ignored.
            screenHeight = Screen.PrimaryScreen.Bounds.Height;
            // These handlers are attached to static SystemEvents events, so they stay attached for
            // as long as the process runs unless removed.
            Microsoft.Win32.SystemEvents.PowerModeChanged += new Microsoft.Win32.PowerModeChangedEventHandler(SystemEvents_PowerModeChanged);
            Microsoft.Win32.SystemEvents.SessionEnding += new Microsoft.Win32.SessionEndingEventHandler(SystemEvents_SessionEnding);
            // The interference form must be created before the "Forms Initial" block below sizes
            // and positions its warning label.
            detectForm = new DetectInterfereForm();

            String sLang = "ObdaNor.Res.LangStr." + System.Globalization.CultureInfo.CurrentCulture.Name;

            string mypath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

            // When the INI file is missing, Language stays 0 and InstallReEnter keeps its field
            // value of 0.
            if (System.IO.File.Exists(mypath + "\\SP12\\" + "defaultsetting.ini"))
            {
                using (TINI mysettingini = new TINI(System.IO.Path.Combine(mypath + "\\SP12\\", "defaultsetting.ini")))
                {
                    Language = Convert.ToInt32(mysettingini.getKeyValue("defaults", "Language"));
                    // The third argument "0" is the fallback when the key is absent, so a missing
                    // key does not trigger the restart branch.
                    InstallReEnter = Convert.ToInt32(mysettingini.getKeyValue("defaults", "InstallProcessRestart", "0"));
                }
            }
            else
            {
                Language = 0;
            }

            // A saved language goes through LoadMLanguageUI; with 0, adjustCulture runs and the
            // settings are written back to the INI file.
            if (Language != 0)
            {
                LoadMLanguageUI(Language);
            }
            else
            {
                adjustCulture();
                writeSettingToINI();
            }





            //Forms Initial
            detectForm.Label_Warning.Height = detectForm.Height;
            // Integer division centres the label horizontally and puts it a third of the way down:
            // a 600-wide form with a 400-wide label gives x = 100, and a 300-high form gives y =
            // 100.
            detectForm.Label_Warning.Location = new Point(
            (detectForm.Width - detectForm.Label_Warning.Width) / 2,
            detectForm.Height / 3);

            // Every device-dependent menu entry starts disabled; nothing in this method enables
            // them again.
            this.Menu_Calibration.Enabled = this.Menu_Preview.Enabled = this.Menu_ImageCalibration.Enabled
                = this.Menu_DeviceSetting.Enabled = Menu_Tooling.Enabled = false;
            Menu_Mask_Calibration.Enabled = false;
            Menu_PreviewTooling.Enabled = false;
            Menu_LaserBeam_Adjust.Enabled = false;
            Menu_Threshold_Adjust.Enabled = false;

            this.Menu_Installation.Enabled = false;
            this.Menu_TouchFunction.Enabled = false;
            this.Menu_SystemSetting.Enabled = false;

            // The automatic and manual entries are hidden rather than disabled, so they do not
            // show in the context menu at all.
            toolStripMenuAAuto.Visible = false;
            toolStripMenuAManual.Visible = false;



            // Balloon Tips initial		
            notifyIcon1.BalloonTipTitle = TouchconnecStr;
            // TouchconnecStr and ClickStr are set by LoadMLanguageUI, so the tip text depends on
            // the language step above having filled them.
            notifyIcon1.BalloonTipText = ClickStr;
            notifyIcon1.BalloonTipIcon = ToolTipIcon.Info;

            // Check Mode 20110809
            if (hWnd != IntPtr.Zero)
                MouseorPoint = true;
            else
                MouseorPoint = false;

            mouseModeToolStripMenuItem.Checked = true;
            touchDeviceToolStripMenuItem.Checked = false;

            // On XP and Vista the touch-device entry is disabled; XPMode is also called for these
            // two versions later in this method.
            if (OSver.getOSLegacy().ToString() == "XP" || OSver.getOSLegacy().ToString() == "Vista")
            {
                touchDeviceToolStripMenuItem.Enabled = false;
            }

            // For win8 , Here is a simulation only for pen mode
            if (OSver.getOSLegacy().ToString() == "8" || OSver.getOSLegacy().ToString() == "7")
            {
                // For Windows 7 and 8 this repeats the mouse-mode defaults just set and also
                // clears TouchDeviceFlag.
                mouseModeToolStripMenuItem.Checked = true;
                touchDeviceToolStripMenuItem.Checked = false;
                TouchDeviceFlag = false;
            }

            // AddcheckPointMaskArea runs before the threshold dialog and the new UI are shown.
            AddcheckPointMaskArea();

            // Threshold Adjust Winow

            thresholdDialog = new ThresholdForm();

            // Form.Opacity is a fraction from 0.0 to 1.0, and values above 1.0 are treated as
            // fully opaque.
            NewUI.Opacity = 100;
            // Show followed by Visible = false makes the form create its window and run its Load
            // event while it remains hidden.
            NewUI.Show();
            NewUI.Visible = false;
            this.contextMenuStrip1.Enabled = true;

            StartHID();
            LoadUVC();

            // CheckAspectRatio runs after StartHID and LoadUVC, and its returned text is shown in
            // label17.
            String result = CheckAspectRatio();

            label17.Text = result;

            // Shows the primary screen size as width "x" height, for example "1920x1080".
            label18.Text = Screen.PrimaryScreen.Bounds.Width.ToString() + "x" + Screen.PrimaryScreen.Bounds.Height.ToString();

            // This is the WinForms timer, so its Tick handler runs on the UI thread once the timer
            // is started.
            DelayTimer = new Timer();

            DelayTimer.Tick += new EventHandler(DelayTimer_Tick);

            // Interval is in milliseconds, so 1000 gives one tick per second once the timer runs.
            DelayTimer.Interval = 1000;

            InitialNewUI();
            loadCalibrationData();

            // Same OS test as above; XPMode runs after the new UI and calibration data have been
            // loaded.
            if (OSver.getOSLegacy().ToString() == "XP" || OSver.getOSLegacy().ToString() == "Vista")
            {
                XPMode();
            }
            formrs232log = new FormLOG();
            // This flag is set only after every general startup step has run; the
            // installation-restart branch below comes later.
            UpdateUVCWindows = true;


            //If user restart then goto Gettingstart mode
            if (InstallReEnter == 1)
            {
                // writeUIInstallationStepToINI(false) is called before the dialog is built.
                writeUIInstallationStepToINI(false);
                UIInstallDialg = new LaserInstallForm();
                // The dialog's buttons are wired to handlers on this form, so this form receives
                // all of the dialog's navigation events.
                UIInstallDialg.buttonInstallCancel.Click += new EventHandler(this.buttonInstallCancel_Click);
                UIInstallDialg.buttonUndo.Click += new EventHandler(this.buttonUndo_Click);
                UIInstallDialg.buttonUndo.MouseDown += new MouseEventHandler(this.buttonUndo_MouseDown);
                UIInstallDialg.buttonUndo.MouseUp += new MouseEventHandler(this.buttonUndo_MouseUp);
                UIInstallDialg.buttonNext.Click += new EventHandler(this.buttonNext_Click);
                UIInstallDialg.buttonNext.MouseDown += new MouseEventHandler(this.buttonNext_MouseDown);
                UIInstallDialg.buttonNext.MouseUp += new MouseEventHandler(this.buttonNext_MouseUp);
                UIInstallDialg.Load += new System.EventHandler(UIInstallDialg_Load);
                UIInstallDialg.KeyUp += new System.Windows.Forms.KeyEventHandler(UIInstallDialg_KeyUp);

                // The starting value of 11 is always replaced: 8 when the primary screen is at
                // most 1024 wide or at most 768 high, otherwise 10. For example, 1366x768 gives 8
                // because its height is 768, and 1920x1080 gives 10.
                int CurrentLanguageFont = 11;
                Rectangle screenResolution = Screen.PrimaryScreen.Bounds;
                if (screenResolution.Width <= 1024 || Screen.PrimaryScreen.Bounds.Height <= 768)
                {
                    CurrentLanguageFont = 8;
                }
                else
                {
                    CurrentLanguageFont = 10;
                }

                // Change font setting
                if (Language != 5)  //exclude korea
                {
                    UIInstallDialg.labelStep1.Font = new Font(defaultLangFont, CurrentLanguageFont);
                    UIInstallDialg.labelStep2.Font = new Font(defaultLangFont, CurrentLanguageFont);
                    UIInstallDialg.labelStep3.Font = new Font(defaultLangFont, CurrentLanguageFont);
                    UIInstallDialg.labelStep4.Font = new Font(defaultLangFont, CurrentLanguageFont);
                    UIInstallDialg.labelStep5.Font = new Font(defaultLangFont, CurrentLanguageFont);
                    UIInstallDialg.labelStep6.Font = new Font(defaultLangFont, CurrentLanguageFont);
                    UIInstallDialg.labelStr.Font = new Font(defaultLangFont, CurrentLanguageFont);
                    UIInstallDialg.buttonInstallCancel.Font = new Font(defaultLangFont, CurrentLanguageFont);
                }
                else  // korea font
                {
                    UIInstallDialg.labelStep1.Font = new Font(defaultKOLangFont, CurrentLanguageFont);
                    UIInstallDialg.labelStep2.Font = new Font(defaultKOLangFont, CurrentLanguageFont);
                    UIInstallDialg.labelStep3.Font = new Font(defaultKOLangFont, CurrentLanguageFont);
                    UIInstallDialg.labelStep4.Font = new Font(defaultKOLangFont, CurrentLanguageFont);
                    UIInstallDialg.labelStep5.Font = new Font(defaultKOLangFont, CurrentLanguageFont);
                    UIInstallDialg.labelStep6.Font = new Font(defaultKOLangFont, CurrentLanguageFont);
                    UIInstallDialg.labelStr.Font = new Font(defaultKOLangFont, CurrentLanguageFont);
                    UIInstallDialg.buttonInstallCancel.Font = new Font(defaultKOLangFont, CurrentLanguageFont);
                }
                // Only the step and message labels are switched to right-to-left; the Cancel
                // button's direction is left unchanged.
                if (RTLactive == true)
                {
                    UIInstallDialg.labelStep1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                    UIInstallDialg.labelStep2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                    UIInstallDialg.labelStep3.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                    UIInstallDialg.labelStep4.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                    UIInstallDialg.labelStep5.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                    UIInstallDialg.labelStep6.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                    UIInstallDialg.labelStr.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                }
                // The dialog is shown modelessly, so ObdaNor_Load goes on to the Next calls below
                // without waiting.
                UIInstallDialg.Show();
                // The Next handler runs three times in a row with null sender and event arguments,
                // as if the button were clicked three times, so that handler must not rely on
                // either argument.
                buttonNext_Click(null, null);
                buttonNext_Click(null, null);
                buttonNext_Click(null, null);
            }
        }

        /// <summary>
        /// Resets the language picker visuals, reads the language index from the INI file, and
        /// shows the matching flag icon. It then picks the resource set and RTLactive, loads every
        /// localized string field and NewUI label from that set, and sets fonts. The index used is
        /// the one re-read from the INI file, not langsindex.
        /// </summary>
        private void LoadMLanguageUI(int langsindex)
        {

            // language

            String sLang;
            String dirpath;
            sLang = "ObdaNor.Res.LangStr." + System.Globalization.CultureInfo.CurrentCulture.Name;
            dirpath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            // The language bar image is cleared and the picker returns to its white, arrow-down
            // state before the flag icon is chosen.
            NewUI.pictureBoxLanguageBar.Image = null;
            NewUI.pictureBoxLanguage.BackColor = NewUI.labelLanguage.BackColor = Color.White;
            NewUI.pictureBoxLangsSelect.Image = Properties.Resources.icon_arrow_dw;
            // With no INI file present, Language becomes 0, which later falls to the English icon
            // and resource set.
            if (System.IO.File.Exists(dirpath + "\\SP12\\" + "defaultsetting.ini"))
            {
                using (TINI mysettingini = new TINI(System.IO.Path.Combine(dirpath + "\\SP12\\", "defaultsetting.ini")))
                {
                    Language = Convert.ToInt32(mysettingini.getKeyValue("defaults", "Language"));
                }
            }
            else
            {
                Language = 0;
            }


            // Indexes 0, 1 and any value outside 0 to 17 all show the English flag icon.
            if (Language == 0)
            {
                NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_eng_n;
            }
            else if (Language == 1)
            {
                NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_eng_n;
            }
            else if (Language == 2)
            {
                NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_tc_n;
            }
            else if (Language == 4)
            {
                NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_jp_n;
            }
            else if (Language == 3)
            {
                NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_sc_n;
            }
            else if (Language == 5)
            {
                NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_kr_n;
            }
            else if (Language == 6)
            {
                NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_rus_n;
            }
            else if (Language == 7)
            {
                NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_port_n;
            }
            else if (Language == 8)
            {
                NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_ned_n;
            }
            else if (Language == 9)
            {
                NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_swe_n;
            }
            else if (Language == 10)
            {
                NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_po_n;
            }
            else if (Language == 11)
            {
                NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_es_n;
            }
            else if (Language == 12)
            {
                NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_it_n;
            }
            else if (Language == 13)
            {
                NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_fr_n;
            }
            else if (Language == 14)
            {
                NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_ger_n;
            }
            else if (Language == 15)
            {
                NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_tuk_n;
            }
            else if (Language == 16)
            {
                NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_nor_n;
            }
            else if (Language == 17)
            {
                NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_arb_n;
            }
            else //defalut langs
            {
                NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_eng_n;
            }



            // Maps the index to a resource base name: for example, 2 gives
            // "ObdaNor.Res.LangStr.zh-TW" and 17 gives "ObdaNor.Res.LangStr.ar". Index 0 and any
            // unlisted value fall to "en" in the default case.
            int defaultLang = Language;
            switch (defaultLang)
            {
                case 1:
                    sLang = "ObdaNor.Res.LangStr.en";
                    RTLactive = false;
                    break;
                case 2:
                    sLang = "ObdaNor.Res.LangStr.zh-TW";
                    RTLactive = false;
                    break;
                case 3:
                    sLang = "ObdaNor.Res.LangStr.zh-CN";
                    RTLactive = false;
                    break;
                case 4:
                    sLang = "ObdaNor.Res.LangStr.ja";
                    RTLactive = false;
                    break;
                case 5:
                    sLang = "ObdaNor.Res.LangStr.ko";
                    RTLactive = false;
                    break;
                case 6:
                    sLang = "ObdaNor.Res.LangStr.ru";
                    RTLactive = false;
                    break;
                case 7:
                    sLang = "ObdaNor.Res.LangStr.pt";
                    RTLactive = false;
                    break;
                case 8:
                    sLang = "ObdaNor.Res.LangStr.nl";
                    RTLactive = false;
                    break;
                case 9:
                    sLang = "ObdaNor.Res.LangStr.sv";
                    RTLactive = false;
                    break;
                case 10:
                    sLang = "ObdaNor.Res.LangStr.pl";
                    RTLactive = false;
                    break;
                case 11:
                    sLang = "ObdaNor.Res.LangStr.es";
                    RTLactive = false;
                    break;
                case 12:
                    sLang = "ObdaNor.Res.LangStr.it";
                    RTLactive = false;
                    break;
                case 13:
                    sLang = "ObdaNor.Res.LangStr.fr";
                    RTLactive = false;
                    break;
                case 14:
                    sLang = "ObdaNor.Res.LangStr.de";
                    RTLactive = false;
                    break;
                case 15:
                    sLang = "ObdaNor.Res.LangStr.tr";
                    RTLactive = false;
                    break;
                case 16:
                    sLang = "ObdaNor.Res.LangStr.no";
                    RTLactive = false;
                    break;
                case 17:
                    sLang = "ObdaNor.Res.LangStr.ar";
                    // Arabic is the only case that sets RTLactive to true; every other case clears
                    // it, so switching away from Arabic resets right-to-left.
                    RTLactive = true;
                    break;
                default:
                    sLang = "ObdaNor.Res.LangStr.en";
                    RTLactive = false;
                    break;
            }
            // The chosen base name is stored in AllLanguageSetting before any string is read.
            AllLanguageSetting = sLang;



            {
                // ResourceManager looks up the embedded resource set with this base name in the
                // DriverForm assembly; each GetString call reads one key from it.
                System.Resources.ResourceManager resMan = new System.Resources.ResourceManager(sLang, typeof(DriverForm).Assembly);


                // GetString returns null when a key is missing, so an incomplete resource set
                // leaves the matching fields null.
                Msg_Maskpreviewlong = resMan.GetString("Msg_New_Replug");

                #region New UI added
                // On this line and wherever ToString is chained to GetString, the key must be
                // present, because ToString on a null result throws NullReferenceException.
                TouchconnecStr = resMan.GetString("SP12LPinuse").ToString();
                ClickStr = resMan.GetString("SP12SoftinstallOK").ToString();


                Menu_Exit.Text = resMan.GetString("Menu_Exit").ToString();

                AutoCaliStr = resMan.GetString("Msg_New_Auto");
                ManualCaliStr = resMan.GetString("Msg_New_Manual");
                TouchModeStr = resMan.GetString("SP12TouchMode");
                PenModeStr = resMan.GetString("SP12PenMode");

                NewUI.labelTouchAreaSelect.Text = AutoCaliStr;
                NewUI.labelCalibrationSelect.Text = AutoCaliStr;

                CloseStr = resMan.GetString("btnExit");
                VLightStr = resMan.GetString("SP12VisibleLight");
                IRLightStr = resMan.GetString("SP12IRLight");


                Step1Str = resMan.GetString("SP12Step1");
                Step2Str = resMan.GetString("SP12Step2");
                Step3Str = resMan.GetString("SP12Step3");
                Step4Str = resMan.GetString("SP12Step4");
                Step11Str = resMan.GetString("SP12Step11");
                Step12Str = resMan.GetString("SP12Step12");
                Step31Str = resMan.GetString("SP12Step31");
                Step32Str = resMan.GetString("SP12Step32");
                Step33Str = resMan.GetString("SP12Step33");
                Step34Str = resMan.GetString("SP12Step34");

                Step41Str = resMan.GetString("SP12Step41");
                Step42Str = resMan.GetString("SP12Step42");
                // LoadSharedStrings receives the same resource manager, so it reads from the same
                // language set as this method.
                LoadSharedStrings(resMan);


                // Language change font
                if (Language != 5)// Korea font exception
                {
                    // Every language except index 5 uses defaultLangFont at 10 pt; index 5, the
                    // "ko" set, uses defaultKOLangFont at 11 pt.
                    NewUI.labelTouchMode.Font = new Font(defaultLangFont, 10f);
                    NewUI.labelTouchArea.Font = new Font(defaultLangFont, 10f);
                    NewUI.labelsensitivity.Font = new Font(defaultLangFont, 10f);
                    NewUI.labelCalibration.Font = new Font(defaultLangFont, 10f);
                    NewUI.labelInstallation.Font = new Font(defaultLangFont, 10f);
                    NewUI.labelDefault.Font = new Font(defaultLangFont, 10f);
                    NewUI.labelTrouble.Font = new Font(defaultLangFont, 10f);
                    NewUI.labelLanguage.Font = new Font(defaultLangFont, 10f);
                    contextMenuStrip1.Font = new Font(defaultLangFont, 10f);
                    NewUI.labelAbout.Font = new Font(defaultLangFont, 10f);
                    NewUI.labelSupport.Font = new Font(defaultLangFont, 10f);
                    NewUI.labelTouchModeSelect.Font = new Font(defaultLangFont, 10f);
                    NewUI.labelTouchAreaSelect.Font = new Font(defaultLangFont, 10f);
                    NewUI.labelCalibrationSelect.Font = new Font(defaultLangFont, 10f);
                }
                else//korea language
                {
                    NewUI.labelTouchMode.Font = new Font(defaultKOLangFont, 11f);
                    NewUI.labelTouchArea.Font = new Font(defaultKOLangFont, 11f);
                    NewUI.labelsensitivity.Font = new Font(defaultKOLangFont, 11f);
                    NewUI.labelCalibration.Font = new Font(defaultKOLangFont, 11f);
                    NewUI.labelInstallation.Font = new Font(defaultKOLangFont, 11f);
                    NewUI.labelDefault.Font = new Font(defaultKOLangFont, 11f);
                    NewUI.labelTrouble.Font = new Font(defaultKOLangFont, 11f);
                    NewUI.labelLanguage.Font = new Font(defaultKOLangFont, 11f);
                    contextMenuStrip1.Font = new Font(defaultKOLangFont, 11f);
                    NewUI.labelAbout.Font = new Font(defaultKOLangFont, 11f);
                    NewUI.labelSupport.Font = new Font(defaultKOLangFont, 11f);
                    NewUI.labelTouchModeSelect.Font = new Font(defaultKOLangFont, 11f);
                    NewUI.labelTouchAreaSelect.Font = new Font(defaultKOLangFont, 11f);
                    NewUI.labelCalibrationSelect.Font = new Font(defaultKOLangFont, 11f);
                }



                // The mode selector starts with the touch-mode text, while the area and
                // calibration selectors were set to the automatic-calibration text above.
                NewUI.labelTouchModeSelect.Text = TouchModeStr;
                NewUI.labelTouchMode.Text = resMan.GetString("Msg_Mode");

                // Each chained assignment stores the same string in both the field and the label,
                // so later code can reuse the text without reading the label.
                AreaStr = NewUI.labelTouchArea.Text = resMan.GetString("Msg_New_ActiveArea");
                CaliStr = NewUI.labelCalibration.Text = resMan.GetString("Menu_Calibration");

                NewUI.labelsensitivity.Text = resMan.GetString("Msg_New_Sensitivity");
                NewUI.labelInstallation.Text = resMan.GetString("SP12InstallGuide");
                NewUI.labelTrouble.Text = resMan.GetString("SP12TroubleView");
                VeiwerStr = resMan.GetString("SP12TroubleView");
                defaultStr = NewUI.labelDefault.Text = resMan.GetString("Msg_New_Default");
                NewUI.labelLanguage.Text = resMan.GetString("SP12Langs");
                AboutStr = NewUI.labelAbout.Text = resMan.GetString("Menu_About");
                NewUI.labelSupport.Text = resMan.GetString("SP12OnLine");
                // StartStr and OKStr both come from the "btnOK" key, so they always hold the same
                // text.
                StartStr = resMan.GetString("btnOK");
                OKStr = resMan.GetString("btnOK");
                CancelStr = resMan.GetString("btnCancel");
                BrightnessStr = resMan.GetString("Msg_New_mode_Bright");
                DarknessStr = resMan.GetString("Msg_New_mode_Dim");
                LightModeStr = resMan.GetString("Msg_New_mode_selection");
                AutoFailStr = resMan.GetString("Menu_AutoCalibrationFail");
                AutoProcessStr = resMan.GetString("SP12AutoProcess1");
                AutoProcess2Str = resMan.GetString("SP12AutoProcess2");
                AutoProcess3Str = resMan.GetString("SP12AutoProcess3");
                AutoFinishStr = resMan.GetString("SP12AutoComplete");

                NoSupportStr = resMan.GetString("SP12800600NoSupport");

                VerStr = resMan.GetString("Label_Version");

                FWStr = resMan.GetString("SP12FW_Version");

                AMaskFailStr = resMan.GetString("SP12AutoMaskFailInfo");
                // Replaces the English default of USBErrorStr, so after this call the USB error
                // text follows the chosen language.
                USBErrorStr = resMan.GetString("Msg_Error").ToString();




                #endregion



            }
        }


    }//public class DriverForm : Form ends

}//namespace ObdaNor ends
