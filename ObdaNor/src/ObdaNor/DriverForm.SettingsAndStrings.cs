/*
 * Partial DriverForm that restores default settings, loads the RM hotkey squares from HotKeys.ini,
 * and picks the UI language from the current culture into string fields, label fonts and texts. It
 * also reacts to logoff, shutdown, suspend and resume, and exchanges 65-byte HID reports with the
 * device. Each device method first needs an item in VID_List, selects item 0 and calls
 * ListForHidDevice with the access value 0xC0000000 (GENERIC_READ | GENERIC_WRITE in Win32), then
 * writes to and reads from OpenHIDHandle. The device methods share the GainValue, DarkType and
 * ManualMaskState fields and the numeric exposure and gain controls. In every shown report, byte 0
 * is 0 and byte 1 is 3 or 4.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Management;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using AForge.Controls;
using AForge.Video;
using AForge.Video.DirectShow;
using System.Threading;
using System.Security.Cryptography;
using FENTANEX;

namespace ObdaNor
{
    public partial class DriverForm : Form
    {
        /// <summary>
        /// Acts only when a top-level window titled NewUI.Text exists and b_IsDeviceOn is true, so
        /// a click with the device off or the window gone does nothing and shows no prompt.
        /// </summary>
        private void toolStripMenuItemReset_Click(object sender, EventArgs e)
        {
            // A null class name lets FindWindow match any top-level window whose title equals
            // NewUI.Text exactly; IntPtr.Zero means no match.
            IntPtr derect = Win32Api.FindWindow(null, NewUI.Text);

            if (!derect.Equals(IntPtr.Zero) && b_IsDeviceOn == true)
            {
                System.Windows.Forms.DialogResult msgResult = WindowsFormsUI.MainForm.UserResetBoxFail("About", "Restore Default Setting.", OKStr, CancelStr, true, Language);
                if (msgResult == System.Windows.Forms.DialogResult.OK)
                {
                    // The device settings are erased before the local touch mode, Sensivity and
                    // INI are rewritten. Each Thread.Sleep(500) blocks the UI thread for half a
                    // second.
                    EraseSettingToDevice();
                    Thread.Sleep(500);
                    // After the erase, touch mode index 1 and Sensivity 4 are the values that
                    // writeSettingToINI saves.
                    NewUI.comboBoxTouchMode.SelectedIndex = 1;
                    Sensivity = 4;
                    this.writeSettingToINI();
                    // Runs the button17 click handler directly, with null sender and args, so any
                    // work it does follows the INI write.
                    this.button17_Click(null, null);
                    Thread.Sleep(500);
                }
            }
        }

        /// <summary>
        /// Only an OK answer changes anything. Touch mode goes to index 0, the language is chosen
        /// again from the culture, and the INI is saved. Sensivity itself is not reset here.
        /// </summary>
        public void CallDefaultSetting()
        {
            DialogResult defaultresult = WindowsFormsUI.MainForm.UserResetBoxFail("About", defaultStr, OKStr, CancelStr, true, Language);

            if (defaultresult == System.Windows.Forms.DialogResult.OK)
            {
                NewUI.comboBoxTouchMode.SelectedIndex = 0;
                // The trackbar is first set to 4, then to the current Sensivity two lines below,
                // so it ends at Sensivity. With Sensivity 2, for example, the trackbar shows 2.
                NewUI.ThresholdtrackBar.Value = 4;
                Calldefaultflag = true;
                // Because Language is set to 0 just before the test below, the test always passes.
                // adjustCulture then replaces the 0 with the code for the current culture.
                Language = 0;
                NewUI.ThresholdtrackBar.Value = Sensivity;
                // Sensivity is used as an index, so it must lie within TouchModeGainArray's
                // bounds, or an IndexOutOfRangeException is thrown.
                this.numeric_AGain.Value = (decimal)TouchModeGainArray[Sensivity];
                if (Language == 0)
                {
                    this.adjustCulture();
                    this.writeSettingToINI();
                }
            }
        }

        /// <summary>
        /// Rebuilds the ten hotkey regions from the "location" section of HotKeys.ini, keys X1..X10
        /// and Y1..Y10, and reads DefaultON to set the menu text. When the file is absent, the
        /// hotkey is switched off and that state is written back.
        /// </summary>
        public void ReadRMPositionsFromINI()
        {
            string hotkeyfile = System.Windows.Forms.Application.StartupPath + @"\HotKeys.ini";

            if (System.IO.File.Exists(hotkeyfile))
            {
                using (TINI hotkeyini = new TINI(Path.Combine(Application.StartupPath, "HotKeys.ini")))
                {

                    // Each point j becomes a 30x30 square centred on it. For X=100 and Y=200 the
                    // corners are (85,215), (115,215), (115,185) and (85,185).
                    for (int j = 0; j < 10; j++)
                    {
                        int RMpointSize = 15;
                        HotkeyList[j].X = Convert.ToInt32(hotkeyini.getKeyValue("location", "X" + (j + 1).ToString()));
                        HotkeyList[j].Y = Convert.ToInt32(hotkeyini.getKeyValue("location", "Y" + (j + 1).ToString()));

                        // HotkeyPoints is a shared buffer of at least four points that is
                        // overwritten for each hotkey before it is handed to AddPolygon.
                        HotkeyPoints[0].X = HotkeyList[j].X - RMpointSize;
                        HotkeyPoints[0].Y = HotkeyList[j].Y + RMpointSize;
                        HotkeyPoints[1].X = HotkeyList[j].X + RMpointSize;
                        HotkeyPoints[1].Y = HotkeyList[j].Y + RMpointSize;
                        HotkeyPoints[2].X = HotkeyList[j].X + RMpointSize;
                        HotkeyPoints[2].Y = HotkeyList[j].Y - RMpointSize;
                        HotkeyPoints[3].X = HotkeyList[j].X - RMpointSize;
                        HotkeyPoints[3].Y = HotkeyList[j].Y - RMpointSize;

                        // Each index feeds its own GraphicsPath. AddPolygon appends a new figure
                        // and keeps any earlier figures in the path, so calling this again adds a
                        // second square instead of replacing the first.
                        switch (j)
                        {
                            case 0:
                                hotkeypath.AddPolygon(HotkeyPoints);
                                break;
                            case 1:
                                hotkeypath2.AddPolygon(HotkeyPoints);
                                break;
                            case 2:
                                hotkeypath3.AddPolygon(HotkeyPoints);
                                break;
                            case 3:
                                hotkeypath4.AddPolygon(HotkeyPoints);
                                break;
                            case 4:
                                hotkeypath5.AddPolygon(HotkeyPoints);
                                break;
                            case 5:
                                hotkeypath6.AddPolygon(HotkeyPoints);
                                break;
                            case 6:
                                hotkeypath7.AddPolygon(HotkeyPoints);
                                break;
                            case 7:
                                hotkeypath8.AddPolygon(HotkeyPoints);
                                break;
                            case 8:
                                hotkeypath9.AddPolygon(HotkeyPoints);
                                break;
                            case 9:
                                hotkeypath10.AddPolygon(HotkeyPoints);
                                break;
                        }
                    }

                    // Any DefaultON value above zero counts as ON. Zero or a negative value shows
                    // OFF.
                    ONOFFRecord = Convert.ToInt32(hotkeyini.getKeyValue("location", "DefaultON"));

                    if (ONOFFRecord > 0)
                    {
                        RMKotKeyONToolStripMenuItem.Text = "RM Hotkey          " + MenuON;
                    }
                    else
                    {
                        RMKotKeyONToolStripMenuItem.Text = "RM Hotkey          " + MenuOFF;
                    }
                }
            }
            else
            {
                // With no HotKeys.ini, the RM hotkey is forced off, and CloseRMHotKeyToINI(false)
                // records that state.
                ONOFFRecord = 0;
                RMKotKeyONToolStripMenuItem.Text = "RM Hotkey          " + MenuOFF;
                CloseRMHotKeyToINI(false);
            }
        }

        /// <summary>
        /// Builds the same ten hotkey regions as ReadRMPositionsFromINI, from the caller's points
        /// instead of the INI file. points must hold at least ten entries.
        /// </summary>
        public void ReLoadHotKeyPositions(Point[] points)
        {
            for (int j = 0; j < 10; j++)
            {
                // This path uses a half-width of 20, not the INI loader's 15, so each square is
                // 40x40. A point at (100,200) yields corners from 80 to 120 in X and from 180 to
                // 220 in Y.
                int RMpointSize = 20;

                HotkeyPoints[0].X = points[j].X - RMpointSize;
                HotkeyPoints[0].Y = points[j].Y + RMpointSize;
                HotkeyPoints[1].X = points[j].X + RMpointSize;
                HotkeyPoints[1].Y = points[j].Y + RMpointSize;
                HotkeyPoints[2].X = points[j].X + RMpointSize;
                HotkeyPoints[2].Y = points[j].Y - RMpointSize;
                HotkeyPoints[3].X = points[j].X - RMpointSize;
                HotkeyPoints[3].Y = points[j].Y - RMpointSize;

                // The squares are appended to the same hotkeypath fields that the INI loader
                // fills. If both methods run, each path holds two figures.
                switch (j)
                {
                    case 0:
                        hotkeypath.AddPolygon(HotkeyPoints);
                        break;
                    case 1:
                        hotkeypath2.AddPolygon(HotkeyPoints);
                        break;
                    case 2:
                        hotkeypath3.AddPolygon(HotkeyPoints);
                        break;
                    case 3:
                        hotkeypath4.AddPolygon(HotkeyPoints);
                        break;
                    case 4:
                        hotkeypath5.AddPolygon(HotkeyPoints);
                        break;
                    case 5:
                        hotkeypath6.AddPolygon(HotkeyPoints);
                        break;
                    case 6:
                        hotkeypath7.AddPolygon(HotkeyPoints);
                        break;
                    case 7:
                        hotkeypath8.AddPolygon(HotkeyPoints);
                        break;
                    case 8:
                        hotkeypath9.AddPolygon(HotkeyPoints);
                        break;
                    case 9:
                        hotkeypath10.AddPolygon(HotkeyPoints);
                        break;
                }
                //for Debug
                System.Diagnostics.Debug.WriteLine("Reload NO." + (j + 1) + "<" + points[j].X + "> ,<" + points[j].Y + ">");
                System.Diagnostics.Debug.WriteLine("hotkeypath " + (j + 1) + "<" + HotkeyPoints[j].X + "> ,<" + HotkeyPoints[j].Y + ">");
            }
        }

   
        /// <summary>
        /// One-shot timer: the first tick disables and stops DelayTimer, and nothing else happens.
        /// </summary>
        void DelayTimer_Tick(object sender, EventArgs e)
        {
            DelayTimer.Enabled = false;
            DelayTimer.Stop();
        }

        /// <summary>
        /// Copies the PreMaskP1..4 values into MaskPP1..4 and the MaskP1..4 values into DMaskP1..4.
        /// The two sets are filled from different sources.
        /// </summary>
        void InitialMaskBufferData()
        {
            MaskPP1 = PreMaskP1;
            MaskPP2 = PreMaskP2;
            MaskPP3 = PreMaskP3;
            MaskPP4 = PreMaskP4;
            DMaskP1 = MaskP1;
            DMaskP2 = MaskP2;
            DMaskP3 = MaskP3;
            DMaskP4 = MaskP4;
        }

        /// <summary>
        /// One-shot timer: it stops itself before calling GetDriverNewVersion, so a slow version
        /// check can't be re-entered by later ticks.
        /// </summary>
        void poolingTimer_Tick(object sender, EventArgs e)
        {
            poolingTimer.Enabled = false;
            poolingTimer.Stop();
            this.GetDriverNewVersion();
        }

        /// <summary>
        /// Maps the first two letters of the current culture name to a resource base name, a
        /// numeric Language code, a flag image and RTLactive. It then loads the UI strings, falling
        /// back to English resources if any load throws.
        /// </summary>
        private void adjustCulture()
        {
            // This full-culture value is kept only for zh-CN. Every other branch, including
            // default, replaces it.
            string value = "ObdaNor.Res.LangStr." + CultureInfo.CurrentCulture.Name;
            string cur_lang = CultureInfo.CurrentCulture.Name.Substring(0, 2);
            switch (cur_lang)
            {
                // "zh-CN" keeps its own resources (Language 3). Any other Chinese culture, such as
                // zh-HK or zh-SG, falls to zh-TW (Language 2).
                case "zh":
                    if (CultureInfo.CurrentCulture.Name == "zh-CN")
                    {
                        value = "ObdaNor.Res.LangStr." + CultureInfo.CurrentCulture.Name;
                        Language = 3;
                        NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_sc_n;
                        RTLactive = false;
                    }
                    else
                    {
                        value = "ObdaNor.Res.LangStr.zh-TW";
                        Language = 2;
                        NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_tc_n;
                        RTLactive = false;
                    }
                    break;

                case "en":
                    value = "ObdaNor.Res.LangStr.en";
                    Language = 1;
                    NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_eng_n;
                    RTLactive = false;
                    break;

                case "ja":
                    value = "ObdaNor.Res.LangStr.ja";
                    Language = 4;
                    NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_jp_n;
                    RTLactive = false;
                    break;

                case "fr":
                    value = "ObdaNor.Res.LangStr.fr";
                    Language = 13;
                    NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_fr_n;
                    RTLactive = false;
                    break;

                case "de":
                    value = "ObdaNor.Res.LangStr.de";
                    Language = 14;
                    NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_ger_n;
                    RTLactive = false;
                    break;

                case "es":
                    value = "ObdaNor.Res.LangStr.es";
                    Language = 11;
                    NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_es_n;
                    RTLactive = false;
                    break;

                case "it":
                    value = "ObdaNor.Res.LangStr.it";
                    Language = 12;
                    NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_it_n;
                    RTLactive = false;
                    break;

                // Arabic is the only branch that sets RTLactive to true.
                case "ar":
                    value = "ObdaNor.Res.LangStr.ar";
                    Language = 17;
                    NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_arb_n;
                    RTLactive = true;
                    break;

                case "ko":
                    value = "ObdaNor.Res.LangStr.ko";
                    Language = 5;
                    NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_kr_n;
                    RTLactive = false;
                    break;

                case "pt":
                    value = "ObdaNor.Res.LangStr.pt";
                    Language = 7;
                    NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_port_n;
                    RTLactive = false;
                    break;

                case "ru":
                    value = "ObdaNor.Res.LangStr.ru";
                    Language = 6;
                    NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_rus_n;
                    RTLactive = false;
                    break;

                case "nl":
                    value = "ObdaNor.Res.LangStr.nl";
                    Language = 8;
                    NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_ned_n;
                    RTLactive = false;
                    break;

                case "pl":
                    value = "ObdaNor.Res.LangStr.pl";
                    Language = 10;
                    NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_po_n;
                    RTLactive = false;
                    break;

                case "tr":
                    value = "ObdaNor.Res.LangStr.tr";
                    Language = 15;
                    NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_tuk_n;
                    RTLactive = false;
                    break;

                // Both Norwegian variants, Nynorsk and Bokmål, share the "no" resources and
                // Language 16.
                case "nn":
                case "nb":
                    value = "ObdaNor.Res.LangStr.no";
                    Language = 16;
                    NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_nor_n;
                    RTLactive = false;
                    break;

                // Any culture without a case gets English resources and Language 1, the same as
                // "en".
                default:
                    value = "ObdaNor.Res.LangStr.en";
                    Language = 1;
                    NewUI.pictureBoxLangsShow.Image = Properties.Resources.ico_lang_eng_n;
                    RTLactive = false;
                    break;
            }
            // The culture is stored so that the English fallback below can request Msg_terminate
            // for it.
            culture = CultureInfo.CurrentCulture;

            AllLanguageSetting = value;
            // The manager looks up resources embedded in this assembly under the chosen base name.
            // Missing resources for the base name make GetString throw
            // MissingManifestResourceException, which lands in the catch.
            ResourceManager resManager = new ResourceManager(value, typeof(DriverForm).Assembly);


            try
            {
                // GetString returns null for an absent key. Lines that call ToString on the result
                // then throw NullReferenceException and jump to the catch; lines without ToString
                // just store null.
                USBErrorStr = resManager.GetString("Msg_Error").ToString();
                Msg_Maskpreviewlong = resManager.GetString("Msg_New_Replug");

                TouchconnecStr = resManager.GetString("SP12LPinuse").ToString();
                ClickStr = resManager.GetString("SP12SoftinstallOK").ToString();

                Menu_Exit.Text = resManager.GetString("Menu_Exit").ToString();


                AutoCaliStr = resManager.GetString("Msg_New_Auto");
                ManualCaliStr = resManager.GetString("Msg_New_Manual");
                TouchModeStr = resManager.GetString("SP12TouchMode");
                PenModeStr = resManager.GetString("SP12PenMode");

                NewUI.labelTouchAreaSelect.Text = AutoCaliStr;
                NewUI.labelCalibrationSelect.Text = AutoCaliStr;

                CloseStr = resManager.GetString("btnExit");
                VLightStr = resManager.GetString("SP12VisibleLight");
                IRLightStr = resManager.GetString("SP12IRLight");

                Step1Str = resManager.GetString("SP12Step1");
                Step2Str = resManager.GetString("SP12Step2");
                Step3Str = resManager.GetString("SP12Step3");
                Step4Str = resManager.GetString("SP12Step4");

                Step11Str = resManager.GetString("SP12Step11");
                Step12Str = resManager.GetString("SP12Step12");

                Step31Str = resManager.GetString("SP12Step31");
                Step32Str = resManager.GetString("SP12Step32");
                Step33Str = resManager.GetString("SP12Step33");
                Step34Str = resManager.GetString("SP12Step34");

                Step41Str = resManager.GetString("SP12Step41");
                Step42Str = resManager.GetString("SP12Step42");
                // LoadSharedStrings runs in the middle of the try block. If it throws, the fonts
                // and label texts below are not updated, and the catch takes over.
                LoadSharedStrings(resManager);

                // Korean (Language 5) gets defaultKOLangFont at 11 pt. Every other language uses
                // defaultLangFont at 10 pt. A new Font object is created for each control.
                if (Language != 5)
                {
                    NewUI.labelTouchMode.Font = new System.Drawing.Font(defaultLangFont, 10.0F);
                    NewUI.labelTouchArea.Font = new System.Drawing.Font(defaultLangFont, 10.0F);
                    NewUI.labelsensitivity.Font = new System.Drawing.Font(defaultLangFont, 10.0F);
                    NewUI.labelCalibration.Font = new System.Drawing.Font(defaultLangFont, 10.0F);
                    NewUI.labelInstallation.Font = new System.Drawing.Font(defaultLangFont, 10.0F);
                    NewUI.labelDefault.Font = new System.Drawing.Font(defaultLangFont, 10.0F);
                    NewUI.labelTrouble.Font = new System.Drawing.Font(defaultLangFont, 10.0F);
                    NewUI.labelLanguage.Font = new System.Drawing.Font(defaultLangFont, 10.0F);
                    this.contextMenuStrip1.Font = new System.Drawing.Font(defaultLangFont, 10.0F);
                    NewUI.labelAbout.Font = new System.Drawing.Font(defaultLangFont, 10.0F);
                    NewUI.labelSupport.Font = new System.Drawing.Font(defaultLangFont, 10.0F);

                    NewUI.labelTouchModeSelect.Font = new System.Drawing.Font(defaultLangFont, 10.0F);
                    NewUI.labelTouchAreaSelect.Font = new System.Drawing.Font(defaultLangFont, 10.0F);
                    NewUI.labelCalibrationSelect.Font = new System.Drawing.Font(defaultLangFont, 10.0F);
                }
                else
                {
                    NewUI.labelTouchMode.Font = new System.Drawing.Font(defaultKOLangFont, 11.0F);
                    NewUI.labelTouchArea.Font = new System.Drawing.Font(defaultKOLangFont, 11.0F);
                    NewUI.labelsensitivity.Font = new System.Drawing.Font(defaultKOLangFont, 11.0F);
                    NewUI.labelCalibration.Font = new System.Drawing.Font(defaultKOLangFont, 11.0F);
                    NewUI.labelInstallation.Font = new System.Drawing.Font(defaultKOLangFont, 11.0F);
                    NewUI.labelDefault.Font = new System.Drawing.Font(defaultKOLangFont, 11.0F);
                    NewUI.labelTrouble.Font = new System.Drawing.Font(defaultKOLangFont, 11.0F);
                    NewUI.labelLanguage.Font = new System.Drawing.Font(defaultKOLangFont, 11.0F);
                    this.contextMenuStrip1.Font = new System.Drawing.Font(defaultKOLangFont, 11.0F);
                    NewUI.labelAbout.Font = new System.Drawing.Font(defaultKOLangFont, 11.0F);
                    NewUI.labelSupport.Font = new System.Drawing.Font(defaultKOLangFont, 11.0F);

                    NewUI.labelTouchModeSelect.Font = new System.Drawing.Font(defaultKOLangFont, 11.0F);
                    NewUI.labelTouchAreaSelect.Font = new System.Drawing.Font(defaultKOLangFont, 11.0F);
                    NewUI.labelCalibrationSelect.Font = new System.Drawing.Font(defaultKOLangFont, 11.0F);
                }

                NewUI.labelTouchModeSelect.Text = TouchModeStr;
                NewUI.labelTouchMode.Text = resManager.GetString("Msg_Mode");

                // Chained assignments store each text both in a field used by later dialogs and in
                // the visible label.
                AreaStr = NewUI.labelTouchArea.Text = resManager.GetString("Msg_New_ActiveArea");
                CaliStr = NewUI.labelCalibration.Text = resManager.GetString("Menu_Calibration");
                NewUI.labelsensitivity.Text = resManager.GetString("Msg_New_Sensitivity");
                NewUI.labelInstallation.Text = resManager.GetString("SP12InstallGuide");
                NewUI.labelTrouble.Text = resManager.GetString("SP12TroubleView");
                VeiwerStr = resManager.GetString("SP12TroubleView");
                defaultStr = NewUI.labelDefault.Text = resManager.GetString("Msg_New_Default");
                NewUI.labelLanguage.Text = resManager.GetString("SP12Langs");
                AboutStr = NewUI.labelAbout.Text = resManager.GetString("Menu_About");
                NewUI.labelSupport.Text = resManager.GetString("SP12OnLine");
                StartStr = resManager.GetString("btnOK");

                // OKStr and CancelStr feed the confirmation boxes in the reset and default
                // handlers above, so those prompts follow the language chosen here.
                OKStr = resManager.GetString("btnOK");
                CancelStr = resManager.GetString("btnCancel");

                BrightnessStr = resManager.GetString("Msg_New_mode_Bright");
                DarknessStr = resManager.GetString("Msg_New_mode_Dim");
                LightModeStr = resManager.GetString("Msg_New_mode_selection");
                AutoFailStr = resManager.GetString("Menu_AutoCalibrationFail");
                AutoProcessStr = resManager.GetString("SP12AutoProcess1");
                AutoProcess2Str = resManager.GetString("SP12AutoProcess2");
                AutoProcess3Str = resManager.GetString("SP12AutoProcess3");
                AutoFinishStr = resManager.GetString("SP12AutoComplete");
                NoSupportStr = resManager.GetString("SP12800600NoSupport");
                VerStr = resManager.GetString("Label_Version");
                FWStr = resManager.GetString("SP12FW_Version");
                AMaskFailStr = resManager.GetString("SP12AutoMaskFailInfo");


            }
            catch
            {
                // The fallback reloads English resources and sets a different group of menu and
                // message texts. Fields set only in the try block keep whatever they held before,
                // possibly values assigned before the failure.
                resManager = new ResourceManager("ObdaNor.Res.LangStr.en", typeof(DriverForm).Assembly);
                detectForm.Label_Warning.Text = resManager.GetString("Msg_check_environment").ToString();
                Menu_Calibration.Text = resManager.GetString("Menu_Calibration").ToString();
                Menu_ImageCalibration.Text = resManager.GetString("Menu_AutoCalibration").ToString();
                AutoStr = resManager.GetString("Menu_AutoCalibrationInfo").ToString();
                resStr = resManager.GetString("Menu_ReCalibration").ToString();
                failStr = resManager.GetString("Menu_AutoCalibrationFail").ToString();
                USBErrorStr = resManager.GetString("Msg_Error").ToString();
                Menu_Preview.Text = resManager.GetString("Menu_Preview").ToString();
                Menu_About.Text = resManager.GetString("Menu_About").ToString();
                Menu_Exit.Text = resManager.GetString("Menu_Exit").ToString();

                // This key is the only one here requested for the stored culture. Its lookup can
                // return non-English text if such resources exist.
                Msg_terminate = resManager.GetString("Msg_terminate", this.culture);
                Msg_Calibration = resManager.GetString("Msg_Calibration");
                Msg_CalibrationFinish = resManager.GetString("Msg_CalibrationFinish");
                Msg_CalibrationFinishTitle = resManager.GetString("Update_Setting_Message");
                Menu_DeviceSetting.Text = resManager.GetString("Msg_Setting");
                mouseModeToolStripMenuItem.Text = resManager.GetString("Msg_Mouse");
                touchDeviceToolStripMenuItem.Text = resManager.GetString("Msg_Touch");
                deviceCalibrationToolStripMenuItem.Text = resManager.GetString("Menu_DeviceCalibration");
            }
        }

        /// <summary>Texts of the laser beam pages, the threshold window, the calibration and mask screens, the resolution prompts and the tray's items, for both language loaders.</summary>
        private void LoadSharedStrings(ResourceManager resManager)
        {
            // The texts filled here are shared by the laser pages, the calibration and mask
            // screens, the resolution prompts and the tray menu.
            SensitivityStr = resManager.GetString("Msg_New_Sensitivity");
            LaserexitStr = resManager.GetString("btnExit");
            PageDownMsg = resManager.GetString("Msg_DownPage");
            PageUPMsg = resManager.GetString("Msg_UpPage");
            LaserExitMsg = resManager.GetString("Msg_LaserExit");
            LaserP1DirectionMsg = resManager.GetString("Msg_LaserDirection");
            LaserP1PurposeMsg = resManager.GetString("Msg_LaserPurpose");
            LaserP2CMsg = resManager.GetString("Msg_P2CLaser");
            LaserP2CCMsg = resManager.GetString("Msg_P2CCLaser");
            LaserP2ACCMsg = resManager.GetString("Msg_P2Accept");
            LaserP2ACCMsg2 = resManager.GetString("Msg_P2AcceptHigh");
            LaserP2GoodMsg = resManager.GetString("Msg_P2Good");
            LaserP2ScrewMsg = resManager.GetString("Msg_P2Screw");
            LaserP2toohighMsg = resManager.GetString("Msg_P2TooHigh");
            LaserP2toolowMsg = resManager.GetString("Msg_P2TooLow");
            LaserP3halo = resManager.GetString("Msg_P3Halo");
            LaserP3haloGood = resManager.GetString("Msg_P3HaloGood");
            LaserP3haloNo = resManager.GetString("Msg_P3HaloNo");
            richMsg1 = resManager.GetString("Msg_richTextBox_Warrning1");
            richMsg2 = resManager.GetString("Msg_richTextBox_Warrning2");
            Msg_MaskProcess = resManager.GetString("Msg_New_Process");
            Msg_Calibration = resManager.GetString("Msg_Calibration");
            // resStr and resStr2 receive the same ReCalibration text.
            resStr = resStr2 = resManager.GetString("Menu_ReCalibration");
            ToucgFunInfo = resManager.GetString("Msg_Touchfunction");
            TouchOFFInfo = resManager.GetString("Msg_TouchOFFInfo");
            InstallMode = resManager.GetString("Menu_installation");
        }

        /// <summary>
        /// A logoff and a system shutdown both route to Exit_Click with null arguments. Any other
        /// end reason is ignored.
        /// </summary>
        void SystemEvents_SessionEnding(object sender, Microsoft.Win32.SessionEndingEventArgs e)
        {
            switch (e.Reason)
            {
                case SessionEndReasons.Logoff:
                    Exit_Click(null, null);
                    break;
                case SessionEndReasons.SystemShutdown:
                    Exit_Click(null, null);
                    break;
            }


        }

        /// <summary>
        /// On resume, the device is found again and reloaded. On suspend, the program exits through
        /// Exit_Click. Status changes and other modes do nothing.
        /// </summary>
        void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            switch (e.Mode)
            {

                case PowerModes.Resume:

                    // The device list and its text are cleared first, so the count test below sees
                    // only devices found by this new scan.
                    VID_List.Items.Clear();
                    VID_List.Text = string.Empty;
                    // The comparison record starts with VendorID 0 and an empty type string before
                    // it is passed to ListForHidDevice.
                    Win32Api.HIDD_ATTRIBUTES CompareDevice = new Win32Api.HIDD_ATTRIBUTES();
                    CompareDevice.VendorID = 0;
                    ListForHidDevice(CompareDevice, string.Empty, 0, 3, false, false, 0);
                    // Only when at least one device is found is it selected, the tray icon
                    // switched and the reload handler run. Otherwise the list stays empty.
                    if (VID_List.Items.Count > 0)
                    {
                        VID_List.SelectedIndex = 0;
                        // The previous tray icon is disposed before the embedded "Connect.ico",
                        // resolved relative to this form's type, replaces it.
                        if (notifyIcon1.Icon != null)
                            notifyIcon1.Icon.Dispose();
                        notifyIcon1.Icon = new Icon(this.GetType(), "Connect.ico");
                        this.btn_reload_Click(null, null);
                    }
                    break;

                case PowerModes.Suspend:

                    this.Exit_Click(null, null);
                    break;

                case PowerModes.StatusChange:
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Performs three request/response exchanges and copies the replies into the threshold,
        /// exposure and analog gain controls.
        /// </summary>
        private void readMCU()
        {
            if (VID_List.Items.Count > 0)
            {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, 0xC0000000, 3, false, false, 1);
                uint bytesWritten = 0;
                // Each buffer is 65 bytes: byte 0 is the report ID (0 here), followed by a 64-byte
                // payload.
                Byte[] outbuf = new Byte[65];
                Byte[] inbuf = new Byte[65];
                Int32 NumberOfBytesRead = 0;
                Win32Api.OVERLAPPED HidOverlapped = new Win32Api.OVERLAPPED();
                HidOverlapped.Offset = 0;
                HidOverlapped.OffsetHigh = 0;

                // First request: byte 1 is 4 and byte 3 is 0x10. The reply's byte 6 becomes the
                // threshold value.
                outbuf[0] = 0;
                outbuf[1] = 4;
                outbuf[2] = 0;
                outbuf[3] = 0x10; //hid-r threshold
                outbuf[4] = 0;

                Win32Api.WriteFile(OpenHIDHandle, outbuf, 65, out bytesWritten, IntPtr.Zero);//send command
                // The results of WriteFile and ReadFile are not checked, so each control takes
                // whatever inbuf holds after the read.
                Win32Api.ReadFile(OpenHIDHandle, inbuf, 65, out NumberOfBytesRead, ref HidOverlapped);
                // Setting NumericUpDown.Value outside that control's Minimum and Maximum throws
                // ArgumentOutOfRangeException.
                numeric_threshold.Value = inbuf[6];

                // Only bytes 0 to 2 are rewritten, so byte 3 still holds 0x10 from the first
                // request in this and the next report.
                outbuf[0] = 0;
                outbuf[1] = 3;
                outbuf[2] = 16; //uvc exposure
                Win32Api.WriteFile(OpenHIDHandle, outbuf, 65, out bytesWritten, IntPtr.Zero);//send command		
                Win32Api.ReadFile(OpenHIDHandle, inbuf, 65, out NumberOfBytesRead, ref HidOverlapped);
                // The reply value is a 16-bit little-endian number, low byte at index 3. For
                // example, inbuf[3]=0x2C and inbuf[4]=0x01 give 1*256+44 = 300.
                numeric_exposure.Value = inbuf[4] * 0x100 + inbuf[3];

                outbuf[0] = 0;
                outbuf[1] = 3;
                outbuf[2] = 32; //uvc-analog gain
                Win32Api.WriteFile(OpenHIDHandle, outbuf, 65, out bytesWritten, IntPtr.Zero);//send command		
                Win32Api.ReadFile(OpenHIDHandle, inbuf, 65, out NumberOfBytesRead, ref HidOverlapped);
                numeric_AGain.Value = inbuf[4] * 0x100 + inbuf[3];
            }
        }

        /// <summary>
        /// Sends command 241 with byte 3 set from Mode, the exposure in byte 4 and a digital gain
        /// of 32 or 64 in byte 5. Each chosen gain is also written to numericDigital, so the
        /// control shows what was sent.
        /// </summary>
        private void UpdatePhotoCalibration(bool Mode)
        {
            if (VID_List.Items.Count > 0)
            {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, 0xC0000000, 3, false, false, 1);
                uint bytesWritten = 0;
                Byte[] outbuf = new Byte[65];
                Byte[] inbuf = new Byte[65];
                Win32Api.OVERLAPPED HidOverlapped = new Win32Api.OVERLAPPED();
                HidOverlapped.Offset = 0;
                HidOverlapped.OffsetHigh = 0;

                outbuf[0] = 0;
                outbuf[1] = 3;
                outbuf[2] = 241; //CommandWriteMCU_SetOnlyRing

                if (Mode == true)
                    outbuf[3] = 1;
                else
                    outbuf[3] = 0;

                // Gain choice: in manual mask state, radioButton1 gives 32 and radioButton2 gives
                // 64, and with neither checked DarkType decides (dark 64, else 32). Outside manual
                // mask, calibration lets DarkType decide; in every other case the gain is 32.
                if (ManualMaskState == true)
                {
                    if (fullpreviewDialog.radioButton1.Checked == true)
                    {
                        // An explicit decimal-to-byte cast throws OverflowException when the
                        // exposure value is above 255 or below 0.
                        outbuf[4] = (byte)this.numericexposure.Value;
                        this.numericDigital.Value = 32;
                        outbuf[5] = (byte)this.numericDigital.Value;
                    }
                    else if (fullpreviewDialog.radioButton2.Checked == true)
                    {
                        outbuf[4] = (byte)this.numericexposure.Value;
                        this.numericDigital.Value = 64;
                        outbuf[5] = (byte)this.numericDigital.Value;
                    }
                    else
                    {
                        if (DarkType == false)
                        {
                            outbuf[4] = (byte)this.numericexposure.Value;
                            this.numericDigital.Value = 32;
                            outbuf[5] = (byte)this.numericDigital.Value;
                        }
                        else
                        {
                            outbuf[4] = (byte)this.numericexposure.Value;
                            this.numericDigital.Value = 64;
                            outbuf[5] = (byte)this.numericDigital.Value;
                        }
                    }
                }
                else if (IntoCalibration == true)
                {
                    if (DarkType == false)
                    {
                        outbuf[4] = (byte)this.numericexposure.Value;
                        this.numericDigital.Value = 32;
                        outbuf[5] = (byte)this.numericDigital.Value;
                    }
                    else
                    {
                        outbuf[4] = (byte)this.numericexposure.Value;
                        this.numericDigital.Value = 64;
                        outbuf[5] = (byte)this.numericDigital.Value;
                    }
                }
                else
                {
                    outbuf[4] = (byte)this.numericexposure.Value;
                    this.numericDigital.Value = 32;
                    outbuf[5] = (byte)this.numericDigital.Value;
                }

                Win32Api.WriteFile(OpenHIDHandle, outbuf, 65, out bytesWritten, IntPtr.Zero);//send command		
                int NumberOfBytesRead = 0;
                // The reply is read using the input report length the device declared, and it is
                // not inspected.
                Win32Api.ReadFile(OpenHIDHandle, inbuf, OpenCapabilities.InputReportByteLength, out NumberOfBytesRead, ref HidOverlapped);
            }
        }

        /// <summary>
        /// Sends command 193 with byte 3 set to 1 when checkBoxMask is checked and 0 when it isn't.
        /// It only writes and reads no reply.
        /// </summary>
        private void UpdatePointMask()
        {
            if (VID_List.Items.Count > 0)
            {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, 0xC0000000, 3, false, false, 1);
                uint bytesWritten = 0;
                Byte[] outbuf = new Byte[65];
                Win32Api.OVERLAPPED HidOverlapped = new Win32Api.OVERLAPPED();
                HidOverlapped.Offset = 0;
                HidOverlapped.OffsetHigh = 0;

                outbuf[0] = 0;
                outbuf[1] = 3;
                outbuf[2] = 193; //CommandWriteMCU_SetTouchParameter
                if (checkBoxMask.Checked == true)
                    outbuf[3] = 1;
                else
                    outbuf[3] = 0;

                Win32Api.WriteFile(OpenHIDHandle, outbuf, 65, out bytesWritten, IntPtr.Zero);//send command		
            }
        }
        /// <summary>
        /// Sends command 240 and returns true only when the reply's byte 1 is 3 and byte 3 is
        /// nonzero. It returns false when no device is listed or the reply doesn't match.
        /// </summary>
        private bool GetRGBCalibration()
        {
            bool checkback = false;
            if (VID_List.Items.Count > 0)
            {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, 0xC0000000, 3, false, false, 1);
                uint bytesWritten = 0;
                Byte[] outbuf = new Byte[65];
                Byte[] inbuf = new Byte[65];
                Win32Api.OVERLAPPED HidOverlapped = new Win32Api.OVERLAPPED();
                HidOverlapped.Offset = 0;
                HidOverlapped.OffsetHigh = 0;

                outbuf[0] = 0;
                outbuf[1] = 3;
                outbuf[2] = 240; //CommandDemoindex_Creat
                Win32Api.WriteFile(OpenHIDHandle, outbuf, 65, out bytesWritten, IntPtr.Zero);//send command	

                int NumberOfBytesRead = 0;
                Win32Api.ReadFile(OpenHIDHandle, inbuf, OpenCapabilities.InputReportByteLength, out NumberOfBytesRead, ref HidOverlapped);

                if (inbuf[1] == 3)
                {
                    if (inbuf[3] != 0)
                    {
                        checkback = true;
                    }

                    // When the reply's byte 1 is 3, a message box shows its byte 5 labelled "Dark"
                    // or "Light" according to DarkType. The box blocks until it is dismissed.
                    if (DarkType == true)
                    {
                        MessageBox.Show("Dark=" + inbuf[5]);
                    }
                    else
                    {
                        MessageBox.Show("Light=" + inbuf[5]);
                    }
                }
            }
            return checkback;
        }
        /// <summary>
        /// Sends command 241 with byte 3 from Flag and returns the GainValue in effect. It returns
        /// 0 when no device is listed.
        /// </summary>
        private int UpdateRGBCalibrationNew(bool Flag, bool Turnoff)
        {
            int checkback = 0;

            // Both local values are 0x20 (32), so in manual mask state the gain becomes 32 whether
            // DarkType is set or not.
            Byte MaskValue = 0x20;
            Byte BrightMaskValue = 0x20;

            if (VID_List.Items.Count > 0)
            {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, 0xC0000000, 3, false, false, 1);
                uint bytesWritten = 0;
                Byte[] outbuf = new Byte[65];
                Byte[] inbuf = new Byte[65];
                Win32Api.OVERLAPPED HidOverlapped = new Win32Api.OVERLAPPED();
                HidOverlapped.Offset = 0;
                HidOverlapped.OffsetHigh = 0;

                outbuf[0] = 0;
                outbuf[1] = 3;
                outbuf[2] = 241;    //CommandWriteMCU_SetOnlyRing

                if (Flag == true)
                    outbuf[3] = 1;
                else
                    outbuf[3] = 0;

                // Outside manual mask state GainValue is not touched, so the field keeps whatever
                // an earlier call left in it.
                if (ManualMaskState == true)
                {
                    if (DarkType == false) //bright
                    {
                        GainValue = MaskValue;
                    }
                    else		//dark
                    {
                        GainValue = BrightMaskValue;
                    }
                }

                outbuf[4] = (byte)this.numericexposure.Value;

                // Turnoff forces byte 5 to 32, but the return value is still GainValue. For
                // example, with GainValue 25 and Turnoff true, the method sends 32 and returns 25.
                if (Turnoff == true)
                    outbuf[5] = 0x20;//32
                else
                    outbuf[5] = GainValue;

                checkback = GainValue;

                Win32Api.WriteFile(OpenHIDHandle, outbuf, 65, out bytesWritten, IntPtr.Zero);//send command
                int NumberOfBytesRead = 0;
                Win32Api.ReadFile(OpenHIDHandle, inbuf, OpenCapabilities.InputReportByteLength, out NumberOfBytesRead, ref HidOverlapped);
                // If the reply's byte 1 isn't 3, the same report is written once more, and that
                // second write's reply is not read.
                if (inbuf[1] != 3)
                {
                    Win32Api.WriteFile(OpenHIDHandle, outbuf, 65, out bytesWritten, IntPtr.Zero);//send command	
                }
            }
            return checkback;
        }

        /// <summary>
        /// Sets the ring flag from checkBox3, works out GainValue, sends command 241 and returns
        /// the gain it sent. It returns 0 when no device is listed.
        /// </summary>
        private int UpdateRGBCalibration()
        {
            int checkback = 0;
            Byte MaskValue = 0x20;
            Byte BrightMaskValue = 64;

            if (VID_List.Items.Count > 0)
            {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, 0xC0000000, 3, false, false, 1);
                uint bytesWritten = 0;
                Byte[] outbuf = new Byte[65];
                Byte[] inbuf = new Byte[65];
                Win32Api.OVERLAPPED HidOverlapped = new Win32Api.OVERLAPPED();
                HidOverlapped.Offset = 0;
                HidOverlapped.OffsetHigh = 0;

                outbuf[0] = 0;
                outbuf[1] = 3;
                outbuf[2] = 241;    //CommandWriteMCU_SetOnlyRing

                // With checkBox3 checked, the gain is 25 in AutoModeUVC and 32 otherwise. With it
                // unchecked, the gain is 32.
                if (checkBox3.Checked == true)
                {
                    outbuf[3] = 1;
                    if (AutoModeUVC == true)
                    {
                        GainValue = 25;
                    }
                    else
                    {
                        GainValue = 32;
                    }
                }
                else
                {
                    outbuf[3] = 0;
                    GainValue = 32;
                }

                // Manual mask state overrides the gain chosen above: 32 when bright (DarkType
                // false) and 64 when dark.
                if (ManualMaskState == true)
                {
                    if (DarkType == false) //bright
                    {
                        GainValue = MaskValue;
                    }
                    else		//dark
                    {
                        GainValue = BrightMaskValue;
                    }
                }

                outbuf[4] = (byte)this.numericexposure.Value;

                // An unchecked checkBox3 wins over the manual mask choice. For example, unchecked
                // plus a dark manual mask still sends 32, while checked plus a dark manual mask
                // sends 64.
                if (checkBox3.Checked == false)
                    GainValue = 32;

                outbuf[5] = GainValue;

                // Unlike UpdateRGBCalibrationNew, the returned value always equals the byte sent
                // in position 5.
                checkback = GainValue;

                Win32Api.WriteFile(OpenHIDHandle, outbuf, 65, out bytesWritten, IntPtr.Zero);//send command


                int NumberOfBytesRead = 0;
                Win32Api.ReadFile(OpenHIDHandle, inbuf, OpenCapabilities.InputReportByteLength, out NumberOfBytesRead, ref HidOverlapped);

                // As in UpdateRGBCalibrationNew, a reply whose byte 1 isn't 3 causes one unread
                // resend of the same report.
                if (inbuf[1] != 3)
                {
                    Win32Api.WriteFile(OpenHIDHandle, outbuf, 65, out bytesWritten, IntPtr.Zero);//send command	
                }

            }
            return checkback;
        }
    }
}
