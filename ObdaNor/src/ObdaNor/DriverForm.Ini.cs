/*
 * Runs a four-corner mask calibration driven by pointer input, loads calibration and touch
 * settings into the form, and writes settings back to INI files. MaskcalibrationStatus is a state
 * machine: MaskcalibrationState steps through the corners, and m_DownState, m_UPState and
 * Firstpoint carry one drag from press to release. loadCalibrationData fixes the order of a load:
 * set the warp destination, fill srcX/srcY and the controls (ReadInitial), build the warp
 * (SetCalibrationWarp), then map sensitivity and threshold (ReadSettingFromINI). There are two
 * files named defaultsetting.ini: calibration and pre-mask values use the one beside the
 * executable, while pen mode, sensitivity and install step use the one under the user's Personal
 * folder.
 */
namespace ObdaNor
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using FENTANEX;

    public partial class DriverForm : Form
    {
        /// <summary>
        /// Called with each pointer position during mask calibration. States 1 to 4 each capture
        /// one corner, in the order slot 0, slot 3, slot 1, slot 2. While the pointer is down, a
        /// state tracks the position. On the first call after release it finalizes that corner and
        /// moves to the next state. State 5 runs automatic steps chosen by MaskAutoStep. The last
        /// of these ends calibration.
        /// </summary>
        private void MaskcalibrationStatus(int x, int y)
        {
            // Pixel offsets between the pointer and the preview corner it places. m shifts the
            // finalized corner by a few pixels.
            int point_size = 40;
            int slower_size = 60;
            int slower_size2 = 60;
            int m = 5;
            // Both resource streams are opened on every call. target3.png is shown while a corner
            // is being dragged, and target.png after it is released.
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            Stream manifestResourceStream = executingAssembly.GetManifestResourceStream("ObdaNor.Res.target3.png");
            Stream stream2 = executingAssembly.GetManifestResourceStream("ObdaNor.Res.target.png");
            // States outside 1 to 5 change nothing here, but the point is still drawn at the end
            // of the method.
            switch (MaskcalibrationState)
            {
                case 1:
                    // Press branch: the preview corner sits point_size pixels up and left of the
                    // pointer. For example, a press at (500,300) gives MaskdstX/Y[0] = (460,260).
                    if (m_DownState)
                    {
                        MaskdstX[0] = x - point_size;
                        MaskdstY[0] = y - point_size;
                        // Firstpoint keeps the first position of a drag. Only the release branch
                        // clears it, so a drag's start is its first pressed position.
                        if (!Firstpoint)
                        {
                            FirstMaskdstX[0] = x;
                            FirstMaskdstY[0] = y;
                            Firstpoint = true;
                        }
                        PreMaskdstX[0] = x;
                        PreMaskdstY[0] = y;
                        MaskCalibrationForm.textBox1.Text = x + "--" + y;
                        m_UPState = true;
                        PreMaskP1 = new Point((int) MaskdstX[0], (int) MaskdstY[0]);
                        UpdatePreMask();
                        Bitmap bitmap = new Bitmap(manifestResourceStream);
                        this.target.Image = bitmap;
                    }
                    // Release branch. It runs only once a press has set m_UPState and the pointer
                    // is no longer down, so a single call cannot both press and finalize.
                    if (m_UPState && !m_DownState)
                    {
                        FinalMaskdstX[0] = PreMaskdstX[0];
                        FinalMaskdstY[0] = PreMaskdstY[0];
                        // Absolute slope between the drag's first and final positions. For
                        // example, first (100,100) and final (120,160) give |60/20| = 3.
                        MaskM[0] = Math.Abs((FinalMaskdstY[0] - FirstMaskdstY[0]) / (FinalMaskdstX[0] - FirstMaskdstX[0]));
                        Firstpoint = false;
                        // The preview corner moves 40 px further left (-60 + 20). With
                        // MaskdstX/Y[0] = (460,260), PreMaskP1 becomes (420,260). The stored
                        // corner then becomes the released position minus m, for example 500 - 5 =
                        // 495.
                        PreMaskP1 = new Point((int) MaskdstX[0] - slower_size2 + 20, (int) MaskdstY[0]);
                        UpdatePreMask();
                        MaskdstX[0] = PreMaskdstX[0] - m;
                        MaskdstY[0] = PreMaskdstY[0];
                        // Advances to the next corner before MaskdoCalibration runs, so that call
                        // sees the new state.
                        MaskcalibrationState = 2;
                        MaskdoCalibration();
                        // Both flags are cleared so the next corner needs a fresh press.
                        m_DownState = false;
                        m_UPState = false;
                        Bitmap bitmap2 = new Bitmap(stream2);
                        this.target.Image = bitmap2;
                    }
                    break;

                case 2:
                    if (m_DownState)
                    {
                        MaskdstX[3] = x - slower_size;
                        MaskdstY[3] = y + slower_size;
                        if (!Firstpoint)
                        {
                            FirstMaskdstX[3] = x;
                            FirstMaskdstY[3] = y;
                            Firstpoint = true;
                        }
                        PreMaskdstX[3] = x;
                        PreMaskdstY[3] = y;
                        // Release is armed only after the pointer is more than a fifth of the
                        // screen height from corner 0's final Y, for example 216 px on a 1080-high
                        // screen. If the pointer is released earlier, the state stays at 2 and the
                        // corner is not finalized.
                        if (Math.Abs((float) (PreMaskdstY[3] - FinalMaskdstY[0])) > (screenHeight / 5f))
                        {
                            m_UPState = true;
                            PreMaskP4 = new Point((int) MaskdstX[3], (int) MaskdstY[3]);
                            UpdatePreMask();
                            Bitmap bitmap3 = new Bitmap(manifestResourceStream);
                            this.target.Image = bitmap3;
                        }
                    }
                    if (m_UPState && !m_DownState)
                    {
                        FinalMaskdstX[3] = PreMaskdstX[3];
                        FinalMaskdstY[3] = PreMaskdstY[3];
                        MaskM[3] = Math.Abs((FinalMaskdstY[3] - FirstMaskdstY[3]) / (FinalMaskdstX[3] - FirstMaskdstX[3]));
                        Firstpoint = false;
                        // Shifts the preview 10 px further left before PreMaskP4 is built. The
                        // stored corner is then reset from the released position, offset by 2·m
                        // down and left.
                        MaskdstX[3] -= 10f;
                        PreMaskP4 = new Point((int) MaskdstX[3], (int) MaskdstY[3]);
                        UpdatePreMask();
                        MaskdstX[3] = PreMaskdstX[3] - (m * 2);
                        MaskdstY[3] = PreMaskdstY[3] + (m * 2);
                        MaskcalibrationState = 3;
                        MaskdoCalibration();
                        m_DownState = false;
                        m_UPState = false;
                        Bitmap bitmap4 = new Bitmap(stream2);
                        this.target.Image = bitmap4;
                    }
                    break;

                case 3:
                    if (m_DownState)
                    {
                        // This corner's preview is placed up and to the right of the pointer (x +
                        // 80, y - 60), the mirror of slot 3.
                        MaskdstX[1] = (x + slower_size) + 20;
                        MaskdstY[1] = y - slower_size;
                        if (!Firstpoint)
                        {
                            FirstMaskdstX[1] = x;
                            FirstMaskdstY[1] = y;
                            Firstpoint = true;
                        }
                        PreMaskdstX[1] = x;
                        PreMaskdstY[1] = y;
                        MaskCalibrationForm.textBox1.Text = x + "--" + y;
                        // Compares against MaskdstX[3], the finalized slot-3 X (its released X
                        // minus 10). For example, the pointer must move more than 384 px on a
                        // 1920-wide screen before release is armed.
                        if (Math.Abs((float) (PreMaskdstX[1] - MaskdstX[3])) > (screenWidth / 5f))
                        {
                            m_UPState = true;
                            PreMaskP2 = new Point((int) MaskdstX[1], (int) MaskdstY[1]);
                            UpdatePreMask();
                            Bitmap bitmap5 = new Bitmap(manifestResourceStream);
                            this.target.Image = bitmap5;
                        }
                    }
                    if (m_UPState && !m_DownState)
                    {
                        FinalMaskdstX[1] = PreMaskdstX[1];
                        FinalMaskdstY[1] = PreMaskdstY[1];
                        MaskM[1] = Math.Abs((FinalMaskdstY[1] - FirstMaskdstY[1]) / (FinalMaskdstX[1] - FirstMaskdstX[1]));
                        Firstpoint = false;
                        PreMaskP2 = new Point((int) MaskdstX[1] + slower_size2, (int) MaskdstY[1]);
                        UpdatePreMask();
                        MaskdstX[1] = PreMaskdstX[1] + m;
                        MaskdstY[1] = PreMaskdstY[1];
                        MaskcalibrationState = 4;
                        MaskdoCalibration();
                        m_DownState = false;
                        m_UPState = false;
                        Bitmap bitmap6 = new Bitmap(stream2);
                        this.target.Image = bitmap6;
                    }
                    break;

                case 4:
                    if (m_DownState)
                    {
                        MaskdstX[2] = (x + slower_size) + 5;
                        MaskdstY[2] = (y + slower_size) + 5;
                        if (!Firstpoint)
                        {
                            FirstMaskdstX[2] = x;
                            FirstMaskdstY[2] = y;
                            Firstpoint = true;
                        }
                        PreMaskdstX[2] = x;
                        PreMaskdstY[2] = y;
                        MaskCalibrationForm.textBox1.Text = x + "--" + y + "MASK" + MaskdstX[2] + "--" + MaskdstY[2];
                        // Compares against the Y stored for slot 1, which is its released Y after
                        // the state 3 release. Release is armed once the pointer has moved more
                        // than a fifth of the screen height from it.
                        if (Math.Abs((float) (PreMaskdstY[2] - MaskdstY[1])) > (screenHeight / 5f))
                        {
                            m_UPState = true;
                            PreMaskP3 = new Point((int) MaskdstX[2], (int) MaskdstY[2]);
                            UpdatePreMask();
                            Bitmap bitmap7 = new Bitmap(manifestResourceStream);
                            this.target.Image = bitmap7;
                        }
                    }
                    if (m_UPState && !m_DownState)
                    {
                        FinalMaskdstX[2] = PreMaskdstX[2];
                        FinalMaskdstY[2] = PreMaskdstY[2];
                        MaskM[2] = Math.Abs((FinalMaskdstY[2] - FirstMaskdstY[2]) / (FinalMaskdstX[2] - FirstMaskdstX[2]));
                        Firstpoint = false;
                        MaskdstX[2] = PreMaskdstX[2] + (m * 2);
                        MaskdstY[2] = PreMaskdstY[2] + (m * 2);
                        MaskcalibrationState = 5;
                        MaskdoCalibration();
                        m_DownState = false;
                        m_UPState = false;
                        Bitmap bitmap8 = new Bitmap(stream2);
                        this.target.Image = bitmap8;
                    }
                    break;

                // Automatic phase. It does nothing unless MaskAutoState is set. Steps 1 to 4 each
                // adjust one corner; step 5 ends calibration.
                case 5:
                    if (MaskAutoState)
                    {
                        switch (MaskAutoStep)
                        {
                            case 1:
                                this.mask_timer.Stop();
                                // delayflag lets each step act once and then start
                                // maskdelay_timer; mask_timer is stopped first. Until delayflag is
                                // set again, repeated calls for the same step only stop
                                // mask_timer.
                                if (delayflag)
                                {
                                    delayflag = false;
                                    MaskdstX[0] = x - (m * 2);
                                    MaskdstY[0] = y + 2;
                                    MaskP1 = new Point((int) MaskdstX[0], (int) MaskdstY[0]);
                                    // The preview corner becomes the midpoint of MaskPP1 and the
                                    // pressed position. For example, (100,200) and (140,260) give
                                    // (120,230). Integer division truncates odd sums.
                                    PreMaskP1 = new Point((int) ((MaskPP1.X + PreMaskdstX[0]) / 2), (int) ((MaskPP1.Y + PreMaskdstY[0]) / 2));
                                    UpdatePreMask();
                                    this.maskdelay_timer.Start();
                                }
                                break;

                            case 2:
                                this.mask_timer.Stop();
                                if (delayflag)
                                {
                                    delayflag = false;
                                    MaskdstX[1] = x - (m * 2);
                                    MaskdstY[1] = y + (m * 2);
                                    MaskP2 = new Point((int) MaskdstX[1], (int) MaskdstY[1]);
                                    PreMaskP2 = new Point((int) ((MaskPP2.X + PreMaskdstX[1]) / 2), (int) ((MaskPP2.Y + PreMaskdstY[1]) / 2));
                                    UpdatePreMask();
                                    this.maskdelay_timer.Start();
                                }
                                break;

                            case 3:
                                this.mask_timer.Stop();
                                if (delayflag)
                                {
                                    delayflag = false;
                                    MaskdstX[2] = x - m;
                                    MaskdstY[2] = y + m;
                                    MaskP3 = new Point((int) MaskdstX[2], (int) MaskdstY[2]);
                                    PreMaskP3 = new Point((int) ((MaskPP3.X + PreMaskdstX[2]) / 2), (int) ((MaskPP3.Y + PreMaskdstY[2]) / 2));
                                    UpdatePreMask();
                                    this.maskdelay_timer.Start();
                                }
                                break;

                            case 4:
                                this.mask_timer.Stop();
                                if (delayflag)
                                {
                                    delayflag = false;
                                    MaskdstX[3] = x - (m * 2);
                                    MaskdstY[3] = y - m;
                                    MaskP4 = new Point((int) MaskdstX[3], (int) MaskdstY[3]);
                                    PreMaskP4 = new Point((int) ((MaskPP4.X + PreMaskdstX[3]) / 2), (int) ((MaskPP4.Y + PreMaskdstY[3]) / 2));
                                    UpdatePreMask();
                                    this.maskdelay_timer.Start();
                                }
                                break;

                            // Ends calibration. It applies and buffers the mask, reloads the
                            // pre-mask data, returns cursor control, clears the calibration flags,
                            // redraws, saves through writeINI, shows the cursor and restarts HID.
                            case 5:
                                this.mask_timer.Stop();
                                this.UpdateMask();
                                this.UpdateMaskBufferData();
                                this.ReLoadPreMaskData();
                                this.cursorControl = true;
                                this.IntoCalibration = false;
                                this.MaskAutoState = false;
                                this.MaskCalibration = false;
                                this.DrawCalibrationPoint();
                                this.saveCalibrationData();
                                System.Windows.Forms.Cursor.Show();
                                this.StartHID();
                                break;
                        }
                    }
                    break;
            }
            // Runs after every state, including state 5 steps that took no action.
            this.DrawMaskCalibrationPoint(x, y);
        }

        /// <summary>
        /// Fills the mask, calibration, background, threshold, gain, exposure and pixel-threshold
        /// controls from the Get* calls. Any exception ends the load silently, leaving the controls
        /// set so far and skipping the rest.
        /// </summary>
        public void ReadInitial()
        {
            try
            {
                bool flag = false;
                int num;
                int num2;
                int num3;
                Point[] _Coordinator = new Point[4];
                // The four mask corners go into Global.MaskP1 to MaskP4; the enable flag returned
                // here is not used in this method.
                this.GetMask(ref flag, ref _Coordinator);
                Global.MaskP1.X = _Coordinator[0].X;
                Global.MaskP1.Y = _Coordinator[0].Y;
                Global.MaskP2.X = _Coordinator[1].X;
                Global.MaskP2.Y = _Coordinator[1].Y;
                Global.MaskP3.X = _Coordinator[2].X;
                Global.MaskP3.Y = _Coordinator[2].Y;
                Global.MaskP4.X = _Coordinator[3].X;
                Global.MaskP4.Y = _Coordinator[3].Y;
                this.textBoxP1X.Text = MaskP1.X.ToString();
                this.textBoxP1Y.Text = MaskP1.Y.ToString();
                this.textBoxP2X.Text = MaskP2.X.ToString();
                this.textBoxP2Y.Text = MaskP2.Y.ToString();
                this.textBoxP3X.Text = MaskP3.X.ToString();
                this.textBoxP3Y.Text = MaskP3.Y.ToString();
                this.textBoxP4X.Text = MaskP4.X.ToString();
                this.textBoxP4Y.Text = MaskP4.Y.ToString();
                // srcX/srcY are passed by ref, so this call can replace the arrays.
                // SetCalibrationWarp later reads indices 0, 6, 2 and 8 from them as the corners.
                this.GetDriverLessCalibrationData(ref this.srcX, ref this.srcY);
                // Display mapping of the nine calibration points: 0, 6, 2 and 8 are the corners, 1
                // is middle-left, 4 is the centre, 7 is middle-right, 5 is middle-up and 3 is
                // middle-bottom.
                this.Pt1_list.Text = "(" + this.srcX[0] + "," + this.srcY[0] + ")";
                this.Pt2_list.Text = "(" + this.srcX[6] + "," + this.srcY[6] + ")";
                this.Pt3_list.Text = "(" + this.srcX[2] + "," + this.srcY[2] + ")";
                this.Pt4_list.Text = "(" + this.srcX[8] + "," + this.srcY[8] + ")";
                this.labelML.Text = "(" + this.srcX[1] + "," + this.srcY[1] + ")";
                this.labelMC.Text = "(" + this.srcX[4] + "," + this.srcY[4] + ")";
                this.labelMR.Text = "(" + this.srcX[7] + "," + this.srcY[7] + ")";
                this.labelMU.Text = "(" + this.srcX[5] + "," + this.srcY[5] + ")";
                this.labelMB.Text = "(" + this.srcX[3] + "," + this.srcY[3] + ")";
                flag = false;
                num = 0;
                // The background value returned in num is not shown. The numeric control is set to
                // 1 before SetBackground runs, unlike ReadINI, which shows the stored value.
                this.GetBackground(ref flag, ref num);
                this.checkbackground.Checked = flag;
                this.numeric_Background.Value = 1M;
                this.SetBackground();
                flag = false;
                num = 0;
                num2 = 0;
                num3 = 0;
                // flag chooses the QF radio button when true and QA otherwise. The three values
                // fill the three threshold controls.
                this.GetThreshold(ref flag, ref num, ref num2, ref num3);
                if (flag)
                {
                    this.radioButtonQF.Checked = true;
                }
                else
                {
                    this.radioButtonQA.Checked = true;
                }
                this.numeric_threshold.Value = num;
                this.numeric_threshold2.Value = num2;
                this.numeric_threshold3.Value = num3;
                // TouchModeThreshold mirrors the first threshold. ReadSettingFromINI later maps it
                // to a sensitivity index, so this method must run first.
                TouchModeThreshold = (int)this.numeric_threshold.Value;
                if (this.GetRegionGainEnable())
                {
                    this.checkBoxRegionGain.Checked = true;
                }
                else
                {
                    this.checkBoxRegionGain.Checked = false;
                }
                // Setting a NumericUpDown outside its Minimum/Maximum throws
                // ArgumentOutOfRangeException. The catch below then silently skips the remaining
                // controls.
                this.numeric_exposure.Value = this.GetExposure();
                this.numeric_AGain.Value = this.GetGain();
                this.numeric_Pixelsthreshold.Value = this.GetPixelThreshold();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads pen mode, sensitivity, install step and screen-change values from the
        /// defaultsetting.ini under the user's Personal folder. If the main window is found, it
        /// then syncs its controls. A missing file or any exception shows a message and exits
        /// through Exit_Click.
        /// </summary>
        public void ReadSettingFromINI()
        {
            try
            {
                string str = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // This is a different file from the defaultsetting.ini beside the executable that
                // ReadINI and writeINIPreMask use.
                if (File.Exists(str + @"\SP12\defaultsetting.ini"))
                {
                    using (TINI tini = new TINI(Path.Combine(str + @"\SP12", "defaultsetting.ini")))
                    {
                        // Convert.ToInt32 throws FormatException on non-numeric text, which the
                        // catch turns into the failure message and exit.
                        this.PenMode = Convert.ToInt32(tini.getKeyValue("defaults", "PenMode"));
                        this.Sensivity = Convert.ToInt32(tini.getKeyValue("defaults", "Sensivity"));
                        // The pen threshold is fixed in code and not read from the file.
                        PenModeThreshold = 200;
                        this.InstallReEnter = Convert.ToInt32(tini.getKeyValue("defaults", "InstallProcessRestart"));
                        this.PenScreenChange = Convert.ToInt32(tini.getKeyValue("defaults", "PenScreenChange"));
                    }
                    // The UI is updated only when a top-level window titled NewUI.Text exists.
                    // Otherwise only the fields read above change.
                    IntPtr ptr = Win32Api.FindWindow(null, NewUI.Text);
                    if (ptr != IntPtr.Zero)
                    {
                        // Touch mode: the Sensivity read from the file is replaced by the index
                        // derived from the current TouchModeThreshold.
                        if (this.PenMode == 0)
                        {
                            NewUI.ThresholdtrackBar.Enabled = true;
                            // Maps known threshold values to sensitivity 0 to 10. For example, 60
                            // gives 0, 50 gives 4 and 24 gives 10. Any other threshold falls back
                            // to 4.
                            switch (TouchModeThreshold)
                            {
                                case 60:
                                    Sensivity = 0;
                                    break;
                                case 59:
                                    Sensivity = 1;
                                    break;
                                case 57:
                                    Sensivity = 2;
                                    break;
                                case 55:
                                    Sensivity = 3;
                                    break;
                                case 50:
                                    Sensivity = 4;
                                    break;
                                case 42:
                                    Sensivity = 5;
                                    break;
                                case 38:
                                    Sensivity = 6;
                                    break;
                                case 34:
                                    Sensivity = 7;
                                    break;
                                case 30:
                                    Sensivity = 8;
                                    break;
                                case 27:
                                    Sensivity = 9;
                                    break;
                                case 24:
                                    Sensivity = 10;
                                    break;
                                default:
                                    Sensivity = 4;
                                    break;
                            }
                            NewUI.ThresholdtrackBar.Value = Sensivity;
                            NewUI.comboBoxTouchMode.SelectedIndex = 0;
                            // Threshold and gain come from the tables at the trackbar's index, so
                            // both arrays need an entry for every value 0 to 10.
                            this.numeric_threshold.Value = TouchModeThresholdArray[NewUI.ThresholdtrackBar.Value];
                            this.numeric_AGain.Value = TouchModeGainArray[NewUI.ThresholdtrackBar.Value];
                            NewUI.labelTouchModeSelect.Text = TouchModeStr;
                            NewUI.labelsensitivity.Enabled = true;
                            NewUI.ThresholdtrackBar.Value = Sensivity;
                        }
                        else
                        {
                            // Pen mode goes the other way, from sensitivity to threshold. Indices
                            // 3 to 10 give the same thresholds the touch table maps back (for
                            // example 6 gives 38 and 10 gives 24); 0, 1 and 2 all give 60. Values
                            // outside 0 to 10 leave TouchModeThreshold unchanged.
                            switch (Sensivity)
                            {
                                case 0:
                                    TouchModeThreshold = 60;
                                    break;
                                case 1:
                                    TouchModeThreshold = 60;
                                    break;
                                case 2:
                                    TouchModeThreshold = 60;
                                    break;
                                case 3:
                                    TouchModeThreshold = 55;
                                    break;
                                case 4:
                                    TouchModeThreshold = 50;
                                    break;
                                case 5:
                                    TouchModeThreshold = 42;
                                    break;
                                case 6:
                                    TouchModeThreshold = 0x26;
                                    break;
                                case 7:
                                    TouchModeThreshold = 0x22;
                                    break;
                                case 8:
                                    TouchModeThreshold = 0x1e;
                                    break;
                                case 9:
                                    TouchModeThreshold = 0x1b;
                                    break;
                                case 10:
                                    TouchModeThreshold = 0x18;
                                    break;
                            }
                            // Pen mode uses a fixed analog gain and disables the sensitivity
                            // controls.
                            this.numeric_AGain.Value = 32M;
                            NewUI.ThresholdtrackBar.Value = Sensivity;
                            NewUI.comboBoxTouchMode.SelectedIndex = 1;
                            NewUI.labelsensitivity.Enabled = false;
                            NewUI.labelSensivity.Enabled = false;
                            NewUI.ThresholdtrackBar.Enabled = false;
                            NewUI.labelTouchModeSelect.Text = PenModeStr;
                        }
                        NewUI.labelTouchAreaSelect.Text = AutoCaliStr;
                    }
                }
                else
                {
                    // The application exits if the file is missing, so loadCalibrationData never
                    // continues past this point in that case.
                    MessageBox.Show("defaultsetting.ini file is not exist.");
                    this.Exit_Click(null, null);
                }
            }
            catch (Exception)
            {
                // Any failure while reading or applying the settings, including a TrackBar value
                // out of range, ends the application after this message.
                MessageBox.Show("Load default setting fail.");
                this.Exit_Click(null, null);
            }
        }

        /// <summary>
        /// The mode switch runs first. SwitchDefaultTouchMode follows only if PenMode is 1 after
        /// that switch.
        /// </summary>
        private void comboBoxTouchMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            IntPtr ptr = Win32Api.FindWindow(null, NewUI.Text);
            this.SwitchPenTouchMode();
            if (this.PenMode == 1)
            {
                this.SwitchDefaultTouchMode();
            }
        }

        /// <summary>
        /// Loads calibration points, mounting position, mask, background, thresholds, exposure,
        /// gain and pixel threshold into the controls, then applies them through the Update* calls.
        /// This method has no catch, so exceptions reach the caller. A missing file exits the
        /// application.
        /// </summary>
        public void ReadINI()
        {
            if (File.Exists(Application.StartupPath+@"\defaultsetting.ini"))
            {
                using (TINI init = new TINI(Path.Combine(Application.StartupPath, "defaultsetting.ini")))
                {
                    // Nine points are read from the file beside the executable. The
                    // GetDriverLessCalibrationData call below can replace these values.
                    this.srcX[0] = Convert.ToInt32(init.getKeyValue("defaults", "X0"));
                    this.srcY[0] = Convert.ToInt32(init.getKeyValue("defaults", "Y0"));
                    this.srcX[1] = Convert.ToInt32(init.getKeyValue("defaults", "X1"));
                    this.srcY[1] = Convert.ToInt32(init.getKeyValue("defaults", "Y1"));
                    this.srcX[2] = Convert.ToInt32(init.getKeyValue("defaults", "X2"));
                    this.srcY[2] = Convert.ToInt32(init.getKeyValue("defaults", "Y2"));
                    this.srcX[3] = Convert.ToInt32(init.getKeyValue("defaults", "X3"));
                    this.srcY[3] = Convert.ToInt32(init.getKeyValue("defaults", "Y3"));
                    // Slots 4 to 8 read keys X5/Y5 to X9/Y9, so the X4/Y4 keys are never read.
                    this.srcX[4] = Convert.ToInt32(init.getKeyValue("defaults", "X5"));
                    this.srcY[4] = Convert.ToInt32(init.getKeyValue("defaults", "Y5"));
                    this.srcX[5] = Convert.ToInt32(init.getKeyValue("defaults", "X6"));
                    this.srcY[5] = Convert.ToInt32(init.getKeyValue("defaults", "Y6"));
                    this.srcX[6] = Convert.ToInt32(init.getKeyValue("defaults", "X7"));
                    this.srcY[6] = Convert.ToInt32(init.getKeyValue("defaults", "Y7"));
                    this.srcX[7] = Convert.ToInt32(init.getKeyValue("defaults", "X8"));
                    this.srcY[7] = Convert.ToInt32(init.getKeyValue("defaults", "Y8"));
                    this.srcX[8] = Convert.ToInt32(init.getKeyValue("defaults", "X9"));
                    this.srcY[8] = Convert.ToInt32(init.getKeyValue("defaults", "Y9"));
                    // Only a value of exactly 1 selects front mounting; 0 or any other number
                    // selects ceiling and sets MaskCeiling.
                    if (Convert.ToInt32(init.getKeyValue("defaults", "FrontCeiling")) == 1)
                    {
                        this.radioFront.Checked = true;
                        MaskCeiling = false;
                    }
                    else
                    {
                        this.radioCeiling.Checked = true;
                        MaskCeiling = true;
                    }
                    bool isEnable = false;
                    Point[] _Coordinator = new Point[4];
                    this.GetMask(ref isEnable, ref _Coordinator);
                    if (isEnable)
                    {
                        this.checkBox2.Checked = true;
                    }
                    else
                    {
                        this.checkBox2.Checked = false;
                    }
                    Global.MaskP1.X = _Coordinator[0].X;
                    Global.MaskP1.Y = _Coordinator[0].Y;
                    Global.MaskP2.X = _Coordinator[1].X;
                    Global.MaskP2.Y = _Coordinator[1].Y;
                    Global.MaskP3.X = _Coordinator[2].X;
                    Global.MaskP3.Y = _Coordinator[2].Y;
                    Global.MaskP4.X = _Coordinator[3].X;
                    Global.MaskP4.Y = _Coordinator[3].Y;
                    this.textBoxP1X.Text = MaskP1.X.ToString();
                    this.textBoxP1Y.Text = MaskP1.Y.ToString();
                    this.textBoxP2X.Text = MaskP2.X.ToString();
                    this.textBoxP2Y.Text = MaskP2.Y.ToString();
                    this.textBoxP3X.Text = MaskP3.X.ToString();
                    this.textBoxP3Y.Text = MaskP3.Y.ToString();
                    this.textBoxP4X.Text = MaskP4.X.ToString();
                    this.textBoxP4Y.Text = MaskP4.Y.ToString();
                    // Values read from the file above are passed in by ref and can be replaced
                    // before they are displayed.
                    this.GetDriverLessCalibrationData(ref this.srcX, ref this.srcY);
                    this.Pt1_list.Text = "(" + this.srcX[0] + "," + this.srcY[0] + ")";
                    this.Pt2_list.Text = "(" + this.srcX[6] + "," + this.srcY[6] + ")";
                    this.Pt3_list.Text = "(" + this.srcX[2] + "," + this.srcY[2] + ")";
                    this.Pt4_list.Text = "(" + this.srcX[8] + "," + this.srcY[8] + ")";
                    this.labelML.Text = "(" + this.srcX[1] + "," + this.srcY[1] + ")";
                    this.labelMC.Text = "(" + this.srcX[4] + "," + this.srcY[4] + ")";
                    this.labelMR.Text = "(" + this.srcX[7] + "," + this.srcY[7] + ")";
                    this.labelMU.Text = "(" + this.srcX[5] + "," + this.srcY[5] + ")";
                    this.labelMB.Text = "(" + this.srcX[3] + "," + this.srcY[3] + ")";
                    bool flag2 = false;
                    int iv = 0;
                    this.GetBackground(ref flag2, ref iv);
                    this.checkbackground.Checked = flag2;
                    // Unlike ReadInitial, the stored background value is shown before
                    // SetBackground runs.
                    this.numeric_Background.Value = iv;
                    this.SetBackground();
                    bool flag3 = false;
                    int num2 = 0;
                    int num3 = 0;
                    int num4 = 0;
                    this.GetThreshold(ref flag3, ref num2, ref num3, ref num4);
                    if (flag3)
                    {
                        this.radioButtonQF.Checked = true;
                    }
                    else
                    {
                        this.radioButtonQA.Checked = true;
                    }
                    this.numeric_threshold.Value = num2;
                    this.numeric_threshold2.Value = num3;
                    this.numeric_threshold3.Value = num4;
                    if (this.GetRegionGainEnable())
                    {
                        this.checkBoxRegionGain.Checked = true;
                    }
                    else
                    {
                        this.checkBoxRegionGain.Checked = false;
                    }
                    this.numeric_exposure.Value = this.GetExposure();
                    this.numeric_AGain.Value = this.GetGain();
                    this.numeric_Pixelsthreshold.Value = this.GetPixelThreshold();
                    // The Update* calls run only after every control holds its loaded value, so
                    // each call sees the complete settings.
                    this.UpdateThreshold();
                    this.UpdateExposure();
                    this.UpdateAnalogGain();
                    this.UpdateMask();
                    // Re-reads the pixel threshold after the updates, so the control shows the
                    // value Get returns at that point.
                    this.numeric_Pixelsthreshold.Value = this.GetPixelThreshold();
                }
            }
            else
            {
                // Exits the application, as ReadSettingFromINI does, when the file is missing.
                MessageBox.Show("defaultsetting.ini file is not exist.");
                this.Exit_Click(null, null);
            }
        }

        /// <summary>
        /// Full load sequence. The order matters: the warp destination is set first, ReadInitial
        /// fills srcX/srcY, SetCalibrationWarp builds the warp from them, and ReadSettingFromINI
        /// derives Sensivity and TouchModeThreshold. The last of these are then pushed to the
        /// controls.
        /// </summary>
        public void loadCalibrationData()
        {
            Global.fwstring = this.GetFWVersion();
            // The destination is the screen inset by calibrationMargin on each side, in the order
            // top-left, top-right, bottom-left, bottom-right. For example, 1920×1080 with a margin
            // of 0.1 gives (192,108), (1728,108), (192,972) and (1728,972).
            this.warper.setDestination(screenWidth * calibrationMargin, screenHeight * calibrationMargin, screenWidth * (1f - calibrationMargin), screenHeight * calibrationMargin, screenWidth * calibrationMargin, screenHeight * (1f - calibrationMargin), screenWidth * (1f - calibrationMargin), screenHeight * (1f - calibrationMargin));
            this.ReadInitial();
            this.SetCalibrationWarp();
            this.GetLensCompensationTrigger();
            // If this step finds the settings file missing or fails, the application exits, and
            // the steps below do not run.
            this.ReadSettingFromINI();
            this.SwitchPenTouchMode();
            // Sensivity indexes the gain table here, so it must be within the table's bounds. In
            // pen mode it is the raw value read from the file.
            this.numeric_AGain.Value = (decimal)TouchModeGainArray[Sensivity];
            NewUI.ThresholdtrackBar.Value = Sensivity;
            this.numeric_threshold.Value = TouchModeThreshold;
            // In pen mode SwitchPenTouchMode runs a second time, after the gain, trackbar and
            // threshold have been set.
            if (this.PenMode == 1)
            {
                this.SwitchPenTouchMode();
            }
        }

        /// <summary>
        /// Warps from the calibration's corners (srcX/srcY 0, 6, 2, 8: top left, top right, bottom left,
        /// bottom right) onto the destination set for the screen, and keeps them, with the screen's size,
        /// as the corner set of its aspect ratio that CheckScreenCaliFlag takes.
        /// </summary>
        private void SetCalibrationWarp()
        {
            float[] cornersX = { this.srcX[0], this.srcX[6], this.srcX[2], this.srcX[8] };
            float[] cornersY = { this.srcY[0], this.srcY[6], this.srcY[2], this.srcY[8] };
            this.warper.setSource(cornersX[0], cornersY[0], cornersX[1], cornersY[1], cornersX[2], cornersY[2], cornersX[3], cornersY[3]);
            this.warper.computeWarp();
            // The ratio string picks which corner set is filled. Any ratio other than the four
            // listed goes to the _else set. Flags are only ever set to 1 here, so several can be
            // set at once after ratio changes.
            switch (this.CheckAspectRatio())
            {
                case "4:3":
                    cornersX.CopyTo(this.srcXFourThree, 0);
                    cornersY.CopyTo(this.srcYFourThree, 0);
                    this.flag43 = 1;
                    break;
                case "16:9":
                    cornersX.CopyTo(this.srcXSixteenNine, 0);
                    cornersY.CopyTo(this.srcYSixteenNine, 0);
                    this.flag1609 = 1;
                    break;
                case "16:10":
                    cornersX.CopyTo(this.srcXSixteenTen, 0);
                    cornersY.CopyTo(this.srcYSixteenTen, 0);
                    this.flag1610 = 1;
                    break;
                case "5:4":
                    cornersX.CopyTo(this.srcXFiveFour, 0);
                    cornersY.CopyTo(this.srcYFiveFour, 0);
                    this.flag54 = 1;
                    break;
                default:
                    cornersX.CopyTo(this.srcX_else, 0);
                    cornersY.CopyTo(this.srcY_else, 0);
                    this.flagothers = 1;
                    break;
            }
            // The screen size is stored truncated to whole pixels.
            this.ScreenWidthInflash = (int)screenWidth;
            this.ScreenHeightInflash = (int)screenHeight;
        }

        /// <summary>
        /// Shows a modal notice with Msg_CalibrationFinish in a 200-px-wide dialog. The caller is
        /// blocked until the dialog closes.
        /// </summary>
        public void loadCalibrationDataInfo()
        {
            DetectInterfereForm form = new DetectInterfereForm();
            form.Text = "";
            form.timer1.Interval = 1000;
            form.Width = 200;
            form.Label_Warning.Text = Msg_CalibrationFinish;
            // Centres the label horizontally. Vertically it is placed a third of the way down the
            // form.
            form.Label_Warning.Location = new Point((form.Width - form.Label_Warning.Width) / 2, form.Height / 3);
            form.ShowDialog();
        }

        /// <summary>
        /// Writes the settings through writeINI, then makes the cursor visible again.
        /// </summary>
        public void saveCalibrationData()
        {
            this.writeINI();
            System.Windows.Forms.Cursor.Show();
        }

        /// <summary>
        /// Stores the four pre-mask preview corners in the defaultsetting.ini beside the
        /// executable. If that file is missing, nothing is written and no message is shown.
        /// </summary>
        public void writeINIPreMask()
        {
            if (File.Exists(Application.StartupPath + @"\defaultsetting.ini"))
            {
                using (TINI init = new TINI(Path.Combine(Application.StartupPath, "defaultsetting.ini")))
                {
                    init.setKeyValue("defaults", "PMX1", this.PreMaskP1.X.ToString());
                    init.setKeyValue("defaults", "PMY1", this.PreMaskP1.Y.ToString());
                    init.setKeyValue("defaults", "PMX2", this.PreMaskP2.X.ToString());
                    init.setKeyValue("defaults", "PMY2", this.PreMaskP2.Y.ToString());
                    init.setKeyValue("defaults", "PMX3", this.PreMaskP3.X.ToString());
                    init.setKeyValue("defaults", "PMY3", this.PreMaskP3.Y.ToString());
                    init.setKeyValue("defaults", "PMX4", this.PreMaskP4.X.ToString());
                    init.setKeyValue("defaults", "PMY4", this.PreMaskP4.Y.ToString());
                }
                MessageBox.Show("Save PreMask data.");
            }
        }

        /// <summary>
        /// Records the restart setting in config.ini. If the file is missing, nothing is written.
        /// </summary>
        public void writeConfigToINI(int setting)
        {
            if (File.Exists(Application.StartupPath + @"\config.ini"))
            {
                using (TINI init = new TINI(Path.Combine(Application.StartupPath, "config.ini")))
                {
                    init.setKeyValue("defaults", "ReStart", setting.ToString());
                }
            }
        }

        /// <summary>
        /// Writes the install step as "1" or "0". ReadSettingFromINI reads the same key back into
        /// InstallReEnter.
        /// </summary>
        public void writeUIInstallationStepToINI(bool flag)
        {
            string strPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            if (File.Exists(strPath + @"\SP12\defaultsetting.ini"))
            {
                using (TINI init = new TINI(Path.Combine(strPath + @"\SP12", "defaultsetting.ini")))
                {
                    if (flag)
                    {
                        init.setKeyValue("defaults", "InstallProcessRestart", "1");
                    }
                    else
                    {
                        init.setKeyValue("defaults", "InstallProcessRestart", "0");
                    }
                }
            }
        }

        /// <summary>
        /// Stores pen mode, language, screen-change and sensitivity in the Personal-folder settings
        /// file. ReadSettingFromINI reads all of these back except Language. Nothing happens if the
        /// file is missing.
        /// </summary>
        public void writeSettingToINI()
        {
            string strPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            if (File.Exists(strPath + @"\SP12\defaultsetting.ini"))
            {
                using (TINI init = new TINI(Path.Combine(strPath + @"\SP12", "defaultsetting.ini")))
                {
                    init.setKeyValue("defaults", "PenMode", this.PenMode.ToString());
                    init.setKeyValue("defaults", "Language", Language.ToString());
                    init.setKeyValue("defaults", "PenScreenChange", this.PenScreenChange.ToString());
                    init.setKeyValue("defaults", "Sensivity", this.Sensivity.ToString());
                }
                // Calldefaultflag suppresses the button12 action once: it is cleared here, so the
                // next save runs that action again.
                if (!Calldefaultflag)
                {
                    this.button12_Click_1(null, null);
                }
                else
                {
                    Calldefaultflag = false;
                }
            }
        }
    }
}
