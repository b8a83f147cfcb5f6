/*
 * Runs the manual mask editor and the auto/manual chooser popup for the driver form. The chooser's
 * click handlers branch on MaskOrCalibration: 3 picks touch or pen mode, 2 starts calibration, and
 * any other value starts masking. Each handler resets it to 0 afterwards. NewLoadMaskProcess
 * builds the installation dialog. Its Load handler backs up and moves the four mask corners, then
 * selects P1. The P1–P4 buttons set ManualMaskPointIndex. The preview box mouse handlers move that
 * corner in Global while DMaskP1–DMaskP4 hold its last accepted position. Closing the dialog
 * restores device and UI settings, then either advances the install steps or reports completion.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Media;
using System.Drawing.Imaging;
using System.Threading;
using System.Timers;


namespace ObdaNor
{
    public partial class DriverForm : Form
    {
        #region TInstallDataInitial
        /// <summary>
        /// Re-checks checkBoxDriver and sets processindex to 0 before closing UIInstallDialg. A
        /// later close of the installation dialog therefore no longer sees the value 13 that
        /// installationDialg_FormClosed tests.
        /// </summary>
        private void buttonInstallCancel_Click(object sender, EventArgs e)
        {
            checkBoxDriver.Checked = true;
            processindex = 0;
            UIInstallDialg.Close();
        }

        /// <summary>
        /// Handles the chooser's second choice, which is pen mode in mode 3 and manual otherwise.
        /// The popup is closed first. Every branch falls through to the reset of MaskOrCalibration
        /// at the end, so whoever opens the popup again must set the mode again.
        /// </summary>
        private void pictureManual_MouseClick(object sender, MouseEventArgs e)
        {
            autopopupDialg.Close();
            if (MaskOrCalibration == 3)
            {
                // Index 1 is the choice that autopopupDialg_Load shows as label2 (PenModeStr), the
                // side this picture box highlights.
                NewUI.comboBoxTouchMode.SelectedIndex = 1;
                SwitchPenTouchMode();
                // SwitchPenTouchMode runs first; only when PenMode is then 1 does
                // SwitchDefaultTouchMode follow.
                if (PenMode == 1)
                {
                    SwitchDefaultTouchMode();
                }
            }
            else if (MaskOrCalibration == 2)
            {
                // The label is set before LoadUVC, so it changes even when LoadUVC returns false
                // and manual calibration never starts.
                NewUI.labelCalibrationSelect.Text = ManualCaliStr;
                if (LoadUVC())
                {
                    Menu_CalibrationManual_Click(null, null);
                }
            }
            else
            {
                // When LoadUVC returns false, nothing happens apart from the reset of
                // MaskOrCalibration below.
                if (LoadUVC())
                {
                    NewUI.labelTouchAreaSelect.Text = ManualCaliStr;
                    // NewUI stays disabled while the modal prompt is open. It is re-enabled here
                    // only on cancel; on confirm it is still disabled when MaskProcessCeiling
                    // runs.
                    this.NewUI.Enabled = false;
                    // A new AutoMsgForm is built on every click, so these handlers belong to that
                    // instance only and are released with it on Dispose.
                    autoMsgDialg = new AutoMsgForm();
                    autoMsgDialg.buttonStart.Click += new EventHandler(buttonStart_Click);
                    autoMsgDialg.buttonStart.MouseDown += new MouseEventHandler(buttonStart_MouseDown);
                    autoMsgDialg.buttonStart.MouseUp += new MouseEventHandler(buttonStart_MouseUp);
                    autoMsgDialg.Load += new EventHandler(autoMsgDialg_Load);
                    // Language 5 uses defaultKOLangFont at 11 pt; every other value uses
                    // defaultLangFont at 10 pt.
                    if (Language != 5)
                    {
                        autoMsgDialg.label1.Font = new Font(defaultLangFont, 10.0f);
                        autoMsgDialg.label2.Font = new Font(defaultLangFont, 10.0f);
                        autoMsgDialg.buttonStart.Font = new Font(defaultLangFont, 10.0f);
                    }
                    else
                    {
                        autoMsgDialg.label1.Font = new Font(defaultKOLangFont, 11f);
                        autoMsgDialg.label2.Font = new Font(defaultKOLangFont, 11f);
                        autoMsgDialg.buttonStart.Font = new Font(defaultKOLangFont, 11f);
                    }
                    // ShowDialog blocks until the prompt closes. Any result other than Cancel, not
                    // only OK, counts as confirmation.
                    DialogResult dr = DialogResult.Cancel;
                    dr = autoMsgDialg.ShowDialog(this);
                    // A form shown with ShowDialog is hidden rather than disposed when it closes,
                    // so it is disposed here explicitly once its result has been read.
                    autoMsgDialg.Dispose();
                    if (dr != DialogResult.Cancel)
                    {
                        MaskProcessCeiling();
                    }
                    else
                    {
                        // On cancel the UI is handed back and CrossPattern is cleared.
                        this.NewUI.Enabled = true;
                        CrossPattern = false;
                    }
                }
            }
            // Reached on every path, including a failed LoadUVC.
            MaskOrCalibration = 0;
        }
        /// <summary>
        /// Fills in the localized texts when the installation dialog first shows. ReduceMask then
        /// backs up and moves the corners before the Refresh, so the first paint already shows the
        /// moved corners. buttonP1_Click makes P1 the corner to edit.
        /// </summary>
        private void installationDialg_Load(object sender, EventArgs e)
        {
            installationDialg.buttonICancel.Text = CloseStr;
            installationDialg.buttonAuto.Text = AutoCaliStr;
            installationDialg.buttonBrightness.Text = BrightnessStr;
            installationDialg.buttonDarkness.Text = DarknessStr;
            installationDialg.label1.Text = LightModeStr;
            installationDialg.label2.Text = AreaStr;
            ReduceMask();
            installationDialg.picturePreviewBox.Refresh();
            buttonP1_Click(null, null);
        }

        /// <summary>
        /// Copies the four Global mask corners into DMaskP1–DMaskP4, which become the fallback the
        /// preview mouse handlers restore on a rejected edit. It then overwrites each Global corner
        /// with the DistortionCorrection result computed from MaskP1–MaskP4 and the fixed
        /// arguments. Hresult and Vresult are shared by all four calls, and each result is
        /// truncated toward zero when stored, e.g. 3199.8 becomes 3199.
        /// </summary>
        private void ReduceMask()
        {
            // reducesize is negated at every call, so DistortionCorrection receives 5.
            int reducesize = -5;
            float Hresult = 0;
            float Vresult = 0;
            DMaskP1 = Global.MaskP1;
            DMaskP2 = Global.MaskP2;
            DMaskP3 = Global.MaskP3;
            DMaskP4 = Global.MaskP4;
            DistortionCorrection(20480, 7680, 0, 0, MaskP1.X, MaskP1.Y, -(reducesize), ref Hresult, ref Vresult);
            Global.MaskP1.X = (int)(Hresult);
            Global.MaskP1.Y = (int)(Vresult);
            DistortionCorrection(20480, 7680, 0, 0, MaskP2.X, MaskP2.Y, -(reducesize), ref Hresult, ref Vresult);
            Global.MaskP2.X = (int)(Hresult);
            Global.MaskP2.Y = (int)(Vresult);
            DistortionCorrection(20480, 7680, 0, 0, MaskP3.X, MaskP3.Y, -(reducesize), ref Hresult, ref Vresult);
            Global.MaskP3.X = (int)(Hresult);
            Global.MaskP3.Y = (int)(Vresult);
            DistortionCorrection(20480, 7680, 0, 0, MaskP4.X, MaskP4.Y, -(reducesize), ref Hresult, ref Vresult);
            Global.MaskP4.X = (int)(Hresult);
            Global.MaskP4.Y = (int)(Vresult);
        }
        /// <summary>
        /// Handles the chooser's first choice, which is touch mode in mode 3 and auto otherwise.
        /// The popup is closed first, and MaskOrCalibration is reset at the end on every path.
        /// </summary>
        private void pictureAuto_MouseClick(object sender, MouseEventArgs e)
        {
            autopopupDialg.Close();
            if (MaskOrCalibration == 3)
            {
                NewUI.comboBoxTouchMode.SelectedIndex = 0;
                // The gain comes from TouchModeGainArray at the track bar's current value, so the
                // track bar's range must stay inside the array's bounds.
                // installationDialg_FormClosed uses the same lookup.
                numeric_AGain.Value = this.TouchModeGainArray[NewUI.ThresholdtrackBar.Value];
            }
            else if (MaskOrCalibration == 2)
            {
                // Unlike the manual branch, the label is set only after LoadUVC succeeds.
                if (LoadUVC())
                {
                    NewUI.labelCalibrationSelect.Text = AutoCaliStr;
                    Menu_CalibrationAuto_Click(null, null);
                }
            }
            else
            {
                // Unlike the manual path, NewUI is not disabled while this prompt is open.
                if (LoadUVC())
                {
                    NewUI.labelTouchAreaSelect.Text = AutoCaliStr;
                    autoMsgDialg = new AutoMsgForm();
                    autoMsgDialg.buttonStart.Click += new EventHandler(buttonStart_Click);
                    autoMsgDialg.buttonStart.MouseDown += new MouseEventHandler(buttonStart_MouseDown);
                    autoMsgDialg.buttonStart.MouseUp += new MouseEventHandler(buttonStart_MouseUp);
                    autoMsgDialg.Load += new EventHandler(autoMsgDialg_Load);
                    // The same font rule as the manual prompt applies, except that the start
                    // button gets 11 pt for languages other than 5.
                    if (Language != 5)
                    {
                        autoMsgDialg.label1.Font = new Font(defaultLangFont, 10.0f);
                        autoMsgDialg.label2.Font = new Font(defaultLangFont, 10.0f);
                        autoMsgDialg.buttonStart.Font = new Font(defaultLangFont, 11.0f);
                    }
                    else
                    {
                        autoMsgDialg.label1.Font = new Font(defaultKOLangFont, 11f);
                        autoMsgDialg.label2.Font = new Font(defaultKOLangFont, 11f);
                        autoMsgDialg.buttonStart.Font = new Font(defaultKOLangFont, 11f);
                    }
                    
                    DialogResult dr = DialogResult.Cancel;
                    dr = autoMsgDialg.ShowDialog(this);
                    autoMsgDialg.Dispose();
                    // Confirm starts the auto mask through autoMaskToolStripMenuItem_Click. Cancel
                    // runs disconnectButton_Click instead of just re-enabling the UI.
                    if (dr != DialogResult.Cancel)
                    {
                        autoMaskToolStripMenuItem_Click(null, null);
                    }
                    else
                    {
                        disconnectButton_Click(null, null);
                    }

                }
            }

            MaskOrCalibration = 0;
        }

        /// <summary>
        /// Press feedback only: pictureManual gets the select bar and label2 turns white on gray
        /// (128,128,128). The auto side goes back to black on white. The choice itself is acted on
        /// by the click handler.
        /// </summary>
        private void pictureManual_MouseDown(object sender, MouseEventArgs e)
        {
            autopopupDialg.pictureManual.Image = ObdaNor.Properties.Resources.select_bar_popup;
            autopopupDialg.label2.ForeColor = System.Drawing.Color.White;
            autopopupDialg.label2.BackColor = System.Drawing.Color.FromArgb(128, 128, 128);
            autopopupDialg.pictureAuto.Image = null;
            autopopupDialg.pictureAuto.BackColor = System.Drawing.Color.White;
            autopopupDialg.label1.ForeColor = System.Drawing.Color.Black;
            autopopupDialg.label1.BackColor = System.Drawing.Color.White;
        }

        /// <summary>
        /// Mirror of pictureManual_MouseDown: highlights the auto side and clears the manual side.
        /// </summary>
        private void pictureAuto_MouseDown(object sender, MouseEventArgs e)
        {
            autopopupDialg.pictureAuto.Image = ObdaNor.Properties.Resources.select_bar_popup;
            autopopupDialg.label1.ForeColor = System.Drawing.Color.White;
            autopopupDialg.label1.BackColor = System.Drawing.Color.FromArgb(128, 128, 128);
            autopopupDialg.pictureManual.Image = null;
            autopopupDialg.pictureManual.BackColor = System.Drawing.Color.White;
            autopopupDialg.label2.ForeColor = System.Drawing.Color.Black;
            autopopupDialg.label2.BackColor = System.Drawing.Color.White;
        }

        /// <summary>
        /// Sets the popup's texts and starting highlight, so MaskOrCalibration must already hold
        /// the mode when the popup loads. In mode 3 the labels become touch and pen and the current
        /// combo selection is highlighted. In any other mode the labels are auto and manual, and
        /// auto is always highlighted.
        /// </summary>
        private void autopopupDialg_Load(object sender, EventArgs e)
        {
            if (MaskOrCalibration == 3)
            {
                autopopupDialg.label1.Text = TouchModeStr;
                autopopupDialg.label2.Text = PenModeStr;
                // Only index 0 highlights the touch side. Any other index, including -1 when
                // nothing is selected, highlights the pen side.
                if (NewUI.comboBoxTouchMode.SelectedIndex == 0)
                {
                    autopopupDialg.label1.ForeColor = System.Drawing.Color.White;
                    autopopupDialg.label1.BackColor = System.Drawing.Color.FromArgb(128, 128, 128);
                    autopopupDialg.pictureAuto.Image = ObdaNor.Properties.Resources.select_bar_popup;
                    autopopupDialg.pictureManual.BackColor = System.Drawing.Color.White;
                    autopopupDialg.label2.ForeColor = System.Drawing.Color.Black;
                    autopopupDialg.label2.BackColor = System.Drawing.Color.White;
                    autopopupDialg.pictureManual.Image = null;
                }
                else
                {
                    autopopupDialg.label1.ForeColor = System.Drawing.Color.Black;
                    autopopupDialg.label1.BackColor = System.Drawing.Color.White;
                    autopopupDialg.pictureAuto.Image = null;
                    autopopupDialg.pictureAuto.BackColor = System.Drawing.Color.White;
                    autopopupDialg.label2.ForeColor = System.Drawing.Color.White;
                    autopopupDialg.label2.BackColor = System.Drawing.Color.FromArgb(128, 128, 128);
                    autopopupDialg.pictureManual.Image = ObdaNor.Properties.Resources.select_bar_popup;
                }
            }
            else
            {
                // Outside mode 3 the highlight does not depend on any stored selection.
                autopopupDialg.label1.Text = AutoCaliStr;
                autopopupDialg.label2.Text = ManualCaliStr;
                autopopupDialg.label1.ForeColor = System.Drawing.Color.White;
                autopopupDialg.label1.BackColor = System.Drawing.Color.FromArgb(128, 128, 128);
                autopopupDialg.pictureAuto.Image = ObdaNor.Properties.Resources.select_bar_popup;
                autopopupDialg.label2.ForeColor = System.Drawing.Color.Black;
                autopopupDialg.label2.BackColor = System.Drawing.Color.White;
                autopopupDialg.pictureManual.Image = null;

            }
        }

        /// <summary>
        /// Makes P4 the corner the preview mouse handlers edit. Those handlers treat any index
        /// other than 1–3 as P4. Refresh repaints the preview for the new selection.
        /// </summary>
        private void buttonP4_Click(object sender, EventArgs e)
        {
            installationDialg.buttonP1.BackgroundImage = ObdaNor.Properties.Resources.ins_ico_p1_n;
            installationDialg.buttonP2.BackgroundImage = ObdaNor.Properties.Resources.ins_ico_p2_n;
            installationDialg.buttonP3.BackgroundImage = ObdaNor.Properties.Resources.ins_ico_p3_n;
            installationDialg.buttonP4.BackgroundImage = ObdaNor.Properties.Resources.ins_ico_p4_p;
            ManualMaskPointIndex = 4;
            installationDialg.picturePreviewBox.Refresh();
        }

        /// <summary>
        /// Makes P3 the edited corner, showing the pressed icon on P3 and the normal icon on the
        /// other three.
        /// </summary>
        private void buttonP3_Click(object sender, EventArgs e)
        {
            installationDialg.buttonP1.BackgroundImage = ObdaNor.Properties.Resources.ins_ico_p1_n;
            installationDialg.buttonP2.BackgroundImage = ObdaNor.Properties.Resources.ins_ico_p2_n;
            installationDialg.buttonP3.BackgroundImage = ObdaNor.Properties.Resources.ins_ico_p3_p;
            installationDialg.buttonP4.BackgroundImage = ObdaNor.Properties.Resources.ins_ico_p4_n;
            ManualMaskPointIndex = 3;
            installationDialg.picturePreviewBox.Refresh();
        }

        /// <summary>
        /// Makes P2 the edited corner, showing the pressed icon on P2 and the normal icon on the
        /// other three.
        /// </summary>
        private void buttonP2_Click(object sender, EventArgs e)
        {
            installationDialg.buttonP1.BackgroundImage = ObdaNor.Properties.Resources.ins_ico_p1_n;
            installationDialg.buttonP2.BackgroundImage = ObdaNor.Properties.Resources.ins_ico_p2_p;
            installationDialg.buttonP3.BackgroundImage = ObdaNor.Properties.Resources.ins_ico_p3_n;
            installationDialg.buttonP4.BackgroundImage = ObdaNor.Properties.Resources.ins_ico_p4_n;
            ManualMaskPointIndex = 2;
            installationDialg.picturePreviewBox.Refresh();

        }

        /// <summary>
        /// Makes P1 the edited corner. It is also called from installationDialg_Load, so every
        /// editing session starts on P1.
        /// </summary>
        private void buttonP1_Click(object sender, EventArgs e)
        {
            installationDialg.buttonP1.BackgroundImage = ObdaNor.Properties.Resources.ins_ico_p1_p;
            installationDialg.buttonP2.BackgroundImage = ObdaNor.Properties.Resources.ins_ico_p2_n;
            installationDialg.buttonP3.BackgroundImage = ObdaNor.Properties.Resources.ins_ico_p3_n;
            installationDialg.buttonP4.BackgroundImage = ObdaNor.Properties.Resources.ins_ico_p4_n;
            ManualMaskPointIndex = 1;
            installationDialg.picturePreviewBox.Refresh();
        }

        /// <summary>
        /// Darkness choice: DarkType true and ManualMaskFlag 2. checkBoxDriver is unchecked first.
        /// The 50 ms Sleep then blocks the UI thread before NewManualMaskProcess runs.
        /// </summary>
        private void buttonDarkness_Click(object sender, EventArgs e)
        {
            installationDialg.buttonAuto.BackgroundImage = ObdaNor.Properties.Resources.ins_ico_auto_n;
            installationDialg.buttonBrightness.BackgroundImage = ObdaNor.Properties.Resources.ins_ico_btns_n;
            installationDialg.buttonDarkness.BackgroundImage = ObdaNor.Properties.Resources.ins_ico_drk_p;
            DarkType = true;
            ManualMaskFlag = 2;
            checkBoxDriver.Checked = false;           
            System.Threading.Thread.Sleep(50);
            NewManualMaskProcess();
        }

        /// <summary>
        /// Brightness choice: the only one that sets DarkType false, with ManualMaskFlag 1. It uses
        /// the same uncheck, 50 ms Sleep, then NewManualMaskProcess order as darkness.
        /// </summary>
        private void buttonBrightness_Click(object sender, EventArgs e)
        {
            installationDialg.buttonAuto.BackgroundImage = ObdaNor.Properties.Resources.ins_ico_auto_n;
            installationDialg.buttonBrightness.BackgroundImage = ObdaNor.Properties.Resources.ins_ico_btns_p;
            installationDialg.buttonDarkness.BackgroundImage = ObdaNor.Properties.Resources.ins_ico_drk_n;
            DarkType = false;
            ManualMaskFlag = 1;
            checkBoxDriver.Checked = false;            
            System.Threading.Thread.Sleep(50);
            NewManualMaskProcess();
        }

        /// <summary>
        /// Auto choice: DarkType true and ManualMaskFlag 0, the same values
        /// installationDialg_FormClosed restores. It has no Sleep before NewManualMaskProcess.
        /// </summary>
        private void buttonAuto_Click(object sender, EventArgs e)
        {

            installationDialg.buttonAuto.BackgroundImage = ObdaNor.Properties.Resources.ins_ico_auto_p;
            installationDialg.buttonBrightness.BackgroundImage = ObdaNor.Properties.Resources.ins_ico_btns_n;
            installationDialg.buttonDarkness.BackgroundImage = ObdaNor.Properties.Resources.ins_ico_drk_n;
            DarkType = true;
            ManualMaskFlag = 0;
            checkBoxDriver.Checked = false;     
            NewManualMaskProcess();
        }


        /// <summary>
        /// Builds and shows the installation dialog without blocking. A new TInstallForm is made on
        /// each call. Every handler, including Load, is attached before Show, because Show raises
        /// Load and installationDialg_Load relies on the P1 button and preview handlers.
        /// manualMaskToolStripMenuItem_Click runs before Show, so its work is done before
        /// ReduceMask and the first paint.
        /// </summary>
        private void NewLoadMaskProcess()
        {
            
            // MaskAutoState is cleared and checkBoxDriver unchecked before the dialog exists.
            MaskAutoState = false;
            checkBoxDriver.Checked = false;

            installationDialg = new TInstallForm();
            installationDialg.buttonICancel.Click += new EventHandler(buttonICancel_Click);
            installationDialg.buttonICancel.MouseDown += new MouseEventHandler(buttonICancel_MouseDown);
            installationDialg.buttonICancel.MouseUp += new MouseEventHandler(buttonICancel_MouseUp);
            installationDialg.buttonAuto.Click += new EventHandler(buttonAuto_Click);
            installationDialg.buttonBrightness.Click += new EventHandler(buttonBrightness_Click);
            installationDialg.buttonDarkness.Click += new EventHandler(buttonDarkness_Click);
            installationDialg.Load += new EventHandler(installationDialg_Load);
            installationDialg.picturePreviewBox.Paint += new PaintEventHandler(picturePreviewBox_Paint);
            installationDialg.picturePreviewBox.MouseDown += new MouseEventHandler(picturePreviewBox_MouseDown);
            installationDialg.picturePreviewBox.MouseMove += new MouseEventHandler(picturePreviewBox_MouseMove);
            installationDialg.picturePreviewBox.MouseUp += new MouseEventHandler(picturePreviewBox_MouseUp);
            installationDialg.buttonP1.Click += new EventHandler(buttonP1_Click);
            installationDialg.buttonP2.Click += new EventHandler(buttonP2_Click);
            installationDialg.buttonP3.Click += new EventHandler(buttonP3_Click);
            installationDialg.buttonP4.Click += new EventHandler(buttonP4_Click);
            // With KeyPreview on, the form's KeyUp also sees keys pressed while a child control
            // has focus, so Esc works anywhere in the dialog.
            installationDialg.KeyPreview = true;
            installationDialg.KeyUp += new KeyEventHandler(installationDialg_KeyUp);
            installationDialg.FormClosed += new FormClosedEventHandler(installationDialg_FormClosed);
            if (Language != 5)
            {
                installationDialg.label1.Font = new Font(defaultLangFont, 10.0f);
                installationDialg.label2.Font = new Font(defaultLangFont, 10.0f);
                installationDialg.buttonICancel.Font = new Font(defaultLangFont, 10.0f);
                installationDialg.buttonAuto.Font = new Font(defaultLangFont, 10.0f);
                installationDialg.buttonBrightness.Font = new Font(defaultLangFont, 10.0f);
                installationDialg.buttonDarkness.Font = new Font(defaultLangFont, 10.0f);
            }
            else
            {
                installationDialg.label1.Font = new Font(defaultKOLangFont, 11f);
                installationDialg.label2.Font = new Font(defaultKOLangFont, 11f);
                installationDialg.buttonICancel.Font = new Font(defaultKOLangFont, 11f);
                installationDialg.buttonAuto.Font = new Font(defaultKOLangFont, 11f);
                installationDialg.buttonBrightness.Font = new Font(defaultKOLangFont, 11f);
                installationDialg.buttonDarkness.Font = new Font(defaultKOLangFont, 11f);
            }
            manualMaskToolStripMenuItem_Click(null, null);
            // Show returns at once. The rest of the session runs in the dialog's event handlers
            // and ends in installationDialg_FormClosed.
            installationDialg.Show();

            // Applied after Show, so ImageCalibrationForm stays topmost alongside the new dialog.
            ImageCalibrationForm.TopMost = true;
        }

        private void installationDialg_KeyUp(object sender, KeyEventArgs e)
        {
            // 27 is the value of Keys.Escape, so Esc takes the same path as the dialog's cancel
            // button.
            if ((byte)e.KeyCode == 27)
            {
                buttonICancel_Click(null, null);
            }
        }

        /// <summary>
        /// Runs however the dialog closes, whether by the cancel button, Esc or the title bar.
        /// ManualMaskTimer is stopped and the context menu re-enabled first. THStart(10000) at the
        /// start and THStop near the end bracket the restore sequence.
        /// </summary>
        private void installationDialg_FormClosed(object sender, FormClosedEventArgs e)
        {
            ManualMaskTimer.Stop();
            contextMenuStrip1.Enabled = true;
            THStart(10000);
            // The device restore runs only when VID_List has at least one entry. With an empty
            // list only the UI reset below happens.
            if (VID_List.Items.Count > 0)
            {
                IRClose();
                // ReduceMaskAnti runs after IRClose and before UpdateMask, so UpdateMask receives
                // the corners as ReduceMaskAnti leaves them.
                ReduceMaskAnti();
                checkBox2.Checked = true;
                DriverForm.Global.Recoveryflag = true;
                shutteropen = false;
                b_IsPreviewOn = false;
                CheckEnvironment = false;
                // Digital value 0x20 (32) plus the track-bar gain lookup also used by
                // pictureAuto_MouseClick.
                numericDigital.Value = 0x20;
                numeric_AGain.Value = TouchModeGainArray[NewUI.ThresholdtrackBar.Value];
                UpdateMask();
                shutteropen = false;
                b_IsPreviewOn = false;
                checkBox3.Checked = false;
                DriverForm.Global.MaskSetingMode = false;
                checkBoxLensCom.Checked = true;
                checkBox2.Checked = true;
                button12_Click_1(null, null);
                // Blocks the UI thread for 500 ms between button12_Click_1 and
                // SetRegionTableByScreen.
                System.Threading.Thread.Sleep(500);
                SetRegionTableByScreen();
            }

            // From here on, the steps run whether or not a device was listed.
            NewUI.Enabled = true;
            disconnectButton_Click(null, null);
            checkBox3.Checked = false;
            checkBoxDriver.Checked = true;
            // Same pen/touch order as in pictureManual_MouseClick: SwitchDefaultTouchMode follows
            // only when PenMode is 1.
            SwitchPenTouchMode();
            if (PenMode == 1)
            {
                SwitchDefaultTouchMode();
            }

            // Resets to the same values that buttonAuto_Click and buttonP1_Click set, so the next
            // session starts from auto mode and corner P1.
            DarkType = true;
            ManualMaskFlag = 0;
            ManualMaskPointIndex = 1;
            THStop();

            // A processindex of 13 continues the install steps: checkBoxDriver is unchecked again,
            // buttonNext_Click advances, and pictureBox5OK is shown. Any other value shows the
            // AutoFinishStr message and then runs btn_reload_Click. buttonInstallCancel_Click sets
            // processindex to 0, which sends a later close down that second path.
            if (processindex == 13)
            {
                checkBoxDriver.Checked = false;
                buttonNext_Click(null, null);
                UIInstallDialg.pictureBox5OK.Visible = true;
            }
            else
            {
                WindowsFormsUI.MainForm.UserResetBoxOK("Info.", AutoFinishStr, OKStr, CancelStr, false, Language);
                btn_reload_Click(null, null);
            }
            

        }
        #endregion

        /// <summary>
        /// Commits or rolls back a corner drag on left-button release. The release must be inside
        /// the preview with edges inclusive, and MaskSetingMode must be on. The corner is set from
        /// the release point and kept only if it lies strictly inside its quadrant and off all four
        /// edges; otherwise the DMask backup is restored. A release outside the preview also
        /// restores the backup.
        /// </summary>
        private void picturePreviewBox_MouseUp(object sender, MouseEventArgs e)
        {
            if ((e.Button == MouseButtons.Left) && (e.X >= 0) && (e.Y >= 0) && (e.X <= installationDialg.picturePreviewBox.Width) && (e.Y <= installationDialg.picturePreviewBox.Height))
            {
                if (MaskSetingMode == true)
                {
                    // pratio is 0.7 when the primary screen is at most 800 wide or at most 600
                    // high, otherwise 1.0. X maps as e.X*32/pratio: e.X 100 gives 3200 at 1.0, and
                    // 4571 at 0.7 (3200/0.7 = 4571.4, truncated).
                    float pratio = 0f;
                    Rectangle rect = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                    if ((rect.Width <= 800) || (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height <= 600))
                    {
                        pratio = 0.7f;
                    }
                    else
                    {
                        pratio = 1.0f;
                    }
                    // Y maps as (e.Y/maskratio)*32/pratio. For example, with a maskratio of 0.5
                    // and pratio 1.0, e.Y 40 gives 40/0.5*32 = 2560.
                    if (ManualMaskPointIndex == 1)
                    {
                        DriverForm.Global.MaskP1.X = (int)((e.X) * 32 / pratio);
                        DriverForm.Global.MaskP1.Y = (int)((e.Y / (double)maskratio) * 32 / pratio);
                        // P1 must be left of and above the centre. Width/2 is integer division:
                        // with a width of 641 the split is 320, and e.X 320 is rejected for both
                        // P1 and P2.
                        if ((e.X >= installationDialg.picturePreviewBox.Width / 2) || (e.Y >= installationDialg.picturePreviewBox.Height / 2) || (e.X == 0) || (e.Y == 0) || (e.X == installationDialg.picturePreviewBox.Width) || (e.Y == installationDialg.picturePreviewBox.Height))
                        {
                            DriverForm.Global.MaskP1 = DMaskP1;
                        }
                        else
                        {
                            // An accepted position becomes the new fallback, so later rejected
                            // drags snap back here rather than to the ReduceMask result.
                            DMaskP1 = DriverForm.Global.MaskP1;
                        }
                    }
                    else if (ManualMaskPointIndex == 2)
                    {
                        // P2 must be right of and above the centre; the centre column itself is
                        // rejected.
                        DriverForm.Global.MaskP2.X = (int)((e.X) * 32 / pratio);
                        DriverForm.Global.MaskP2.Y = (int)((e.Y / (double)maskratio) * 32 / pratio);
                        if ((e.X <= installationDialg.picturePreviewBox.Width / 2) || (e.Y >= installationDialg.picturePreviewBox.Height / 2) || (e.X == 0) || (e.Y == 0) || (e.X == installationDialg.picturePreviewBox.Width) || (e.Y == installationDialg.picturePreviewBox.Height))
                        {
                            DriverForm.Global.MaskP2 = DMaskP2;
                        }
                        else
                        {
                            DMaskP2 = DriverForm.Global.MaskP2;
                        }
                    }
                    else if (ManualMaskPointIndex == 3)
                    {
                        // P3 must be right of and below the centre.
                        DriverForm.Global.MaskP3.X = (int)((e.X) * 32 / pratio);
                        DriverForm.Global.MaskP3.Y = (int)((e.Y / (double)maskratio) * 32 / pratio);
                        if ((e.X <= installationDialg.picturePreviewBox.Width / 2) || (e.Y <= installationDialg.picturePreviewBox.Height / 2) || (e.X == 0) || (e.Y == 0) || (e.X == installationDialg.picturePreviewBox.Width) || (e.Y == installationDialg.picturePreviewBox.Height))
                        {
                            DriverForm.Global.MaskP3 = DMaskP3;
                        }
                        else
                        {
                            DMaskP3 = DriverForm.Global.MaskP3;
                        }
                    }
                    else
                    {
                        // Any index other than 1–3 edits P4, which must be left of and below the
                        // centre.
                        DriverForm.Global.MaskP4.X = (int)((e.X) * 32 / pratio);
                        DriverForm.Global.MaskP4.Y = (int)((e.Y / (double)maskratio) * 32 / pratio);
                        if ((e.X >= installationDialg.picturePreviewBox.Width / 2) || (e.Y <= installationDialg.picturePreviewBox.Height / 2) || (e.X == 0) || (e.Y == 0) || (e.X == installationDialg.picturePreviewBox.Width) || (e.Y == installationDialg.picturePreviewBox.Height))
                        {
                            DriverForm.Global.MaskP4 = DMaskP4;
                        }
                        else
                        {
                            DMaskP4 = DriverForm.Global.MaskP4;
                        }
                    }
                    // Passflag ends true after any release inside the preview, accepted or not,
                    // because a rejected corner has already been put back. Recoveryflag is cleared
                    // only on this path.
                    Passflag = true;
                    installationDialg.picturePreviewBox.Refresh();
                    DriverForm.Global.Recoveryflag = false;
                }
            }
            else if ((e.Button == MouseButtons.Left) && (MaskSetingMode == true))
            {
                // A release outside the preview rolls the selected corner back to its DMask
                // backup. Recoveryflag is left unchanged here.
                if (ManualMaskPointIndex == 1)
                {
                    DriverForm.Global.MaskP1 = DMaskP1;
                }
                else if (ManualMaskPointIndex == 2)
                {
                    DriverForm.Global.MaskP2 = DMaskP2;
                }
                else if (ManualMaskPointIndex == 3)
                {
                    DriverForm.Global.MaskP3 = DMaskP3;
                }
                else
                {
                    DriverForm.Global.MaskP4 = DMaskP4;
                }
                Passflag = true;
                installationDialg.picturePreviewBox.Refresh();
            }
        }

        /// <summary>
        /// Moves the selected corner live while the left button is held inside the preview.
        /// Passflag reports whether the current position is acceptable for that corner. Because the
        /// outer test already bounds e.X and e.Y inclusively, the edge branches below catch only
        /// the exact boundary values 0, Width and Height. There the corner snaps back to its backup
        /// and AreaLimit is set. A position in the wrong quadrant still moves the corner, but with
        /// Passflag false.
        /// </summary>
        private void picturePreviewBox_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button == MouseButtons.Left) && (e.X >= 0) && (e.Y >= 0) && (e.X <= installationDialg.picturePreviewBox.Width) && (e.Y <= installationDialg.picturePreviewBox.Height))
            {
                if (MaskSetingMode == true)
                {
                    float pratio = 0f;
                    Rectangle rect = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                    if ((rect.Width <= 800) || (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height <= 600))
                    {
                        pratio = 0.7f;
                    }
                    else
                    {
                        pratio = 1.0f;
                    }

                    if (ManualMaskPointIndex == 1)
                    {
                        // Same mapping and quadrant rule as on release: P1 belongs left of and
                        // above the centre.
                        DriverForm.Global.MaskP1.X = (int)((e.X) * 32 / pratio);
                        DriverForm.Global.MaskP1.Y = (int)((e.Y / (double)maskratio) * 32 / pratio);
                        if ((e.X <= 0) || (e.Y <= 0) || (e.X >= installationDialg.picturePreviewBox.Width) || (e.Y >= installationDialg.picturePreviewBox.Height))
                        {
                            Passflag = false;
                            DriverForm.Global.MaskP1 = DMaskP1;
                            AreaLimit = true;
                        }
                        else if ((e.X >= installationDialg.picturePreviewBox.Width / 2) || (e.Y >= installationDialg.picturePreviewBox.Height / 2))
                        {
                            Passflag = false;
                        }
                        else
                        {
                            Passflag = true;
                        }
                    }
                    else if (ManualMaskPointIndex == 2)
                    {
                        // P2 belongs right of and above the centre.
                        DriverForm.Global.MaskP2.X = (int)((e.X) * 32 / pratio);
                        DriverForm.Global.MaskP2.Y = (int)((e.Y / (double)maskratio) * 32 / pratio);
                        if ((e.X <= 0) || (e.Y <= 0) || (e.X >= installationDialg.picturePreviewBox.Width) || (e.Y >= installationDialg.picturePreviewBox.Height))
                        {
                            Passflag = false;
                            DriverForm.Global.MaskP2 = DMaskP2;
                            AreaLimit = true;
                        }
                        else if ((e.X <= installationDialg.picturePreviewBox.Width / 2) || (e.Y >= installationDialg.picturePreviewBox.Height / 2) || (e.X == 0) || (e.Y == 0) || (e.X == installationDialg.picturePreviewBox.Width) || (e.Y == installationDialg.picturePreviewBox.Height))
                        {
                            Passflag = false;
                        }
                        else
                        {
                            Passflag = true;
                        }
                    }
                    else if (ManualMaskPointIndex == 3)
                    {
                        // P3 belongs right of and below the centre.
                        DriverForm.Global.MaskP3.X = (int)((e.X) * 32 / pratio);
                        DriverForm.Global.MaskP3.Y = (int)((e.Y / (double)maskratio) * 32 / pratio);
                        if ((e.X <= 0) || (e.Y <= 0) || (e.X >= installationDialg.picturePreviewBox.Width) || (e.Y >= installationDialg.picturePreviewBox.Height))
                        {
                            Passflag = false;
                            DriverForm.Global.MaskP3 = DMaskP3;
                            AreaLimit = true;
                        }
                        else if ((e.X <= installationDialg.picturePreviewBox.Width / 2) || (e.Y <= installationDialg.picturePreviewBox.Height / 2) || (e.X == 0) || (e.Y == 0) || (e.X == installationDialg.picturePreviewBox.Width) || (e.Y == installationDialg.picturePreviewBox.Height))
                        {
                            Passflag = false;
                        }
                        else
                        {
                            Passflag = true;
                        }
                    }
                    else
                    {
                        // Any index other than 1–3 is treated as P4, which belongs left of and
                        // below the centre.
                        DriverForm.Global.MaskP4.X = (int)((e.X) * 32 / pratio);
                        DriverForm.Global.MaskP4.Y = (int)((e.Y / (double)maskratio) * 32 / pratio);
                        if ((e.X <= 0) || (e.Y <= 0) || (e.X >= installationDialg.picturePreviewBox.Width) || (e.Y >= installationDialg.picturePreviewBox.Height))
                        {
                            Passflag = false;
                            DriverForm.Global.MaskP4 = DMaskP4;
                            AreaLimit = true;
                        }
                        else if ((e.X >= installationDialg.picturePreviewBox.Width / 2) || (e.Y <= installationDialg.picturePreviewBox.Height / 2) || (e.X == 0) || (e.Y == 0) || (e.X == installationDialg.picturePreviewBox.Width) || (e.Y == installationDialg.picturePreviewBox.Height))
                        {
                            Passflag = false;
                        }
                        else
                        {
                            Passflag = true;
                        }
                    }
                    // Repaints on every move so the dragged corner follows the cursor.
                    // Recoveryflag is cleared as on release.
                    installationDialg.picturePreviewBox.Refresh();
                    DriverForm.Global.Recoveryflag = false;
                }
            }
        }

        /// <summary>
        /// Starts a drag on left-button press in mask setting mode. It places the selected corner
        /// at the press point with no bounds or edge test and sets Passflag from the quadrant rule
        /// only. DMask backups are not touched, so a press alone never changes the fallback; only
        /// picturePreviewBox_MouseUp decides whether the position is kept.
        /// </summary>
        private void picturePreviewBox_MouseDown(object sender, MouseEventArgs e)
        {
            if ((e.Button == MouseButtons.Left))
            {
                if (MaskSetingMode == true)
                {
                    // Uses the same screen-size scale as the move and release handlers, so all
                    // three map a given pixel to the same coordinate.
                    float pratio = 0f;
                    Rectangle rect = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                    if ((rect.Width <= 800) || (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height <= 600))
                    {
                        pratio = 0.7f;
                    }
                    else
                    {
                        pratio = 1.0f;
                    }

                    if (ManualMaskPointIndex == 1)
                    {
                        DriverForm.Global.MaskP1.X = (int)((e.X) * 32 / pratio);
                        DriverForm.Global.MaskP1.Y = (int)((e.Y / (double)maskratio) * 32 / pratio);
                        if ((e.X >= installationDialg.picturePreviewBox.Width / 2) || (e.Y >= installationDialg.picturePreviewBox.Height / 2))
                        {
                            Passflag = false;
                        }
                        else
                        {
                            Passflag = true;
                        }
                    }
                    else if (ManualMaskPointIndex == 2)
                    {
                        DriverForm.Global.MaskP2.X = (int)((e.X) * 32 / pratio);
                        DriverForm.Global.MaskP2.Y = (int)((e.Y / (double)maskratio) * 32 / pratio);
                        if ((e.X <= installationDialg.picturePreviewBox.Width / 2) || (e.Y >= installationDialg.picturePreviewBox.Height / 2))
                        {
                            Passflag = false;
                        }
                        else
                        {
                            Passflag = true;
                        }
                    }
                    else if (ManualMaskPointIndex == 3)
                    {
                        DriverForm.Global.MaskP3.X = (int)((e.X) * 32 / pratio);
                        DriverForm.Global.MaskP3.Y = (int)((e.Y / (double)maskratio) * 32 / pratio);
                        if ((e.X <= installationDialg.picturePreviewBox.Width / 2) || (e.Y <= installationDialg.picturePreviewBox.Height / 2))
                        {
                            Passflag = false;
                        }
                        else
                        {
                            Passflag = true;
                        }
                    }
                    else
                    {
                        DriverForm.Global.MaskP4.X = (int)((e.X) * 32 / pratio);
                        DriverForm.Global.MaskP4.Y = (int)((e.Y / (double)maskratio) * 32 / pratio);
                        if ((e.X >= installationDialg.picturePreviewBox.Width / 2) || (e.Y <= installationDialg.picturePreviewBox.Height / 2))
                        {
                            Passflag = false;
                        }
                        else
                        {
                            Passflag = true;
                        }
                    }
                    // Repaint so the corner jumps to the press point immediately.
                    installationDialg.picturePreviewBox.Refresh();
                    DriverForm.Global.Recoveryflag = false;
                }
            }
        }
    }
}
