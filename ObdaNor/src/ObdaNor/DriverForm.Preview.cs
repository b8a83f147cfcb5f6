/*
 * Settings persistence, calibration-target movement and the camera preview for the driver form all
 * sit in this partial class. writeINI copies calibration points, mask corners, grid lines, region
 * gains and UI values into the settings file. The calibration handlers move the on-screen target
 * from corner to corner and undo calibration mode on Escape. The preview path runs like this: a
 * 500 ms timer calls QPreviewMode, which calls LoadShrunkImage2 to fetch a grayscale frame as
 * 64×64 tiles over HID. The laser-beam loaders fill a different dialog the same way. The tile
 * loaders share the CursorX/CursorY members, the open HID handle and the current preview dialog.
 */
namespace ObdaNor
{
    using AForge.Controls;
    using AForge.Video;
    using AForge.Video.DirectShow;
    using Microsoft.Win32;
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.IO;
    using System.IO.Ports;
    using System.Runtime;
    using System.Security.Cryptography;
    using System.Threading;
    using System.Windows.Forms;
    using FENTANEX;

    public partial class DriverForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Writes the current calibration into the "defaults" section of defaultsetting.ini beside
        /// the executable. This covers nine source points, threshold, exposure, four mask corners,
        /// mounting, analog gain, six X and six Y region grid lines and a 5×5 region gain table.
        /// Each value is stored with its default ToString() form, so the code that reads the file
        /// must parse the same format.
        /// </summary>
        public void writeINI()
        {
            // The file is only updated, never created: if defaultsetting.ini is missing, nothing
            // is written and no error is raised.
            if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + @"\defaultsetting.ini"))
            {
                using (TINI defaultini = new TINI(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "defaultsetting.ini")))
                {
                    // Point index i maps to key pair Xi/Yi for indices 0–3. Any reader of these
                    // keys must follow the same key names.
                    defaultini.setKeyValue("defaults", "X0", srcX[0].ToString());
                    defaultini.setKeyValue("defaults", "Y0", srcY[0].ToString());
                    defaultini.setKeyValue("defaults", "X1", srcX[1].ToString());
                    defaultini.setKeyValue("defaults", "Y1", srcY[1].ToString());
                    defaultini.setKeyValue("defaults", "X2", srcX[2].ToString());
                    defaultini.setKeyValue("defaults", "Y2", srcY[2].ToString());
                    defaultini.setKeyValue("defaults", "X3", srcX[3].ToString());
                    defaultini.setKeyValue("defaults", "Y3", srcY[3].ToString());
                    // From index 4 on, the key number is the index plus one: srcX[4]..srcX[8] go
                    // to X5..X9, and no X4/Y4 key is written here.
                    defaultini.setKeyValue("defaults", "X5", srcX[4].ToString());
                    defaultini.setKeyValue("defaults", "Y5", srcY[4].ToString());
                    defaultini.setKeyValue("defaults", "X6", srcX[5].ToString());
                    defaultini.setKeyValue("defaults", "Y6", srcY[5].ToString());
                    defaultini.setKeyValue("defaults", "X7", srcX[6].ToString());
                    defaultini.setKeyValue("defaults", "Y7", srcY[6].ToString());
                    defaultini.setKeyValue("defaults", "X8", srcX[7].ToString());
                    defaultini.setKeyValue("defaults", "Y8", srcY[7].ToString());
                    defaultini.setKeyValue("defaults", "X9", srcX[8].ToString());
                    defaultini.setKeyValue("defaults", "Y9", srcY[8].ToString());
                    defaultini.setKeyValue("defaults", "Threshold", numeric_threshold.Value.ToString());
                    defaultini.setKeyValue("defaults", "Exposure", numeric_exposure.Value.ToString());
                    // The four mask corners are stored as MX1..MX4 / MY1..MY4, numbered from 1,
                    // unlike the point keys.
                    defaultini.setKeyValue("defaults", "MX1", MaskP1.X.ToString()); defaultini.setKeyValue("defaults", "MY1", MaskP1.Y.ToString());
                    defaultini.setKeyValue("defaults", "MX2", MaskP2.X.ToString()); defaultini.setKeyValue("defaults", "MY2", MaskP2.Y.ToString());
                    defaultini.setKeyValue("defaults", "MX3", MaskP3.X.ToString()); defaultini.setKeyValue("defaults", "MY3", MaskP3.Y.ToString());
                    defaultini.setKeyValue("defaults", "MX4", MaskP4.X.ToString()); defaultini.setKeyValue("defaults", "MY4", MaskP4.Y.ToString());
                    // Mounting is stored as a flag: "1" when the front radio button is checked,
                    // otherwise "0".
                    if (radioFront.Checked) { defaultini.setKeyValue("defaults", "FrontCeiling", "1"); } else { defaultini.setKeyValue("defaults", "FrontCeiling", "0"); }
                    defaultini.setKeyValue("defaults", "AGain", numeric_AGain.Value.ToString());
                    // The six region grid lines per axis come from the shared Global arrays, not
                    // from form controls, so they are saved even if no control shows them.
                    defaultini.setKeyValue("defaults", "DRX0",  ObdaNor.DriverForm.Global.RegionGridX[0].ToString());
                    defaultini.setKeyValue("defaults", "DRX1",  ObdaNor.DriverForm.Global.RegionGridX[1].ToString());
                    defaultini.setKeyValue("defaults", "DRX2",  ObdaNor.DriverForm.Global.RegionGridX[2].ToString());
                    defaultini.setKeyValue("defaults", "DRX3",  ObdaNor.DriverForm.Global.RegionGridX[3].ToString());
                    defaultini.setKeyValue("defaults", "DRX4",  ObdaNor.DriverForm.Global.RegionGridX[4].ToString());
                    defaultini.setKeyValue("defaults", "DRX5",  ObdaNor.DriverForm.Global.RegionGridX[5].ToString());
                    defaultini.setKeyValue("defaults", "DRY0",  ObdaNor.DriverForm.Global.RegionGridY[0].ToString());
                    defaultini.setKeyValue("defaults", "DRY1",  ObdaNor.DriverForm.Global.RegionGridY[1].ToString());
                    defaultini.setKeyValue("defaults", "DRY2",  ObdaNor.DriverForm.Global.RegionGridY[2].ToString());
                    defaultini.setKeyValue("defaults", "DRY3",  ObdaNor.DriverForm.Global.RegionGridY[3].ToString());
                    defaultini.setKeyValue("defaults", "DRY4",  ObdaNor.DriverForm.Global.RegionGridY[4].ToString());
                    defaultini.setKeyValue("defaults", "DRY5",  ObdaNor.DriverForm.Global.RegionGridY[5].ToString());
                    // The region gain table is written row by row as DRGain{row}{col}, with both
                    // indices 0–4, giving 25 keys.
                    defaultini.setKeyValue("defaults", "DRGain00", ObdaNor.DriverForm.Global.RegionGain[0, 0].ToString());
                    defaultini.setKeyValue("defaults", "DRGain01", ObdaNor.DriverForm.Global.RegionGain[0, 1].ToString());
                    defaultini.setKeyValue("defaults", "DRGain02", ObdaNor.DriverForm.Global.RegionGain[0, 2].ToString());
                    defaultini.setKeyValue("defaults", "DRGain03", ObdaNor.DriverForm.Global.RegionGain[0, 3].ToString());
                    defaultini.setKeyValue("defaults", "DRGain04", ObdaNor.DriverForm.Global.RegionGain[0, 4].ToString());
                    defaultini.setKeyValue("defaults", "DRGain10", ObdaNor.DriverForm.Global.RegionGain[1, 0].ToString());
                    defaultini.setKeyValue("defaults", "DRGain11", ObdaNor.DriverForm.Global.RegionGain[1, 1].ToString());
                    defaultini.setKeyValue("defaults", "DRGain12", ObdaNor.DriverForm.Global.RegionGain[1, 2].ToString());
                    defaultini.setKeyValue("defaults", "DRGain13", ObdaNor.DriverForm.Global.RegionGain[1, 3].ToString());
                    defaultini.setKeyValue("defaults", "DRGain14", ObdaNor.DriverForm.Global.RegionGain[1, 4].ToString());
                    defaultini.setKeyValue("defaults", "DRGain20", ObdaNor.DriverForm.Global.RegionGain[2, 0].ToString());
                    defaultini.setKeyValue("defaults", "DRGain21", ObdaNor.DriverForm.Global.RegionGain[2, 1].ToString());
                    defaultini.setKeyValue("defaults", "DRGain22", ObdaNor.DriverForm.Global.RegionGain[2, 2].ToString());
                    defaultini.setKeyValue("defaults", "DRGain23", ObdaNor.DriverForm.Global.RegionGain[2, 3].ToString());
                    defaultini.setKeyValue("defaults", "DRGain24", ObdaNor.DriverForm.Global.RegionGain[2, 4].ToString());
                    defaultini.setKeyValue("defaults", "DRGain30", ObdaNor.DriverForm.Global.RegionGain[3, 0].ToString());
                    defaultini.setKeyValue("defaults", "DRGain31", ObdaNor.DriverForm.Global.RegionGain[3, 1].ToString());
                    defaultini.setKeyValue("defaults", "DRGain32", ObdaNor.DriverForm.Global.RegionGain[3, 2].ToString());
                    defaultini.setKeyValue("defaults", "DRGain33", ObdaNor.DriverForm.Global.RegionGain[3, 3].ToString());
                    defaultini.setKeyValue("defaults", "DRGain34", ObdaNor.DriverForm.Global.RegionGain[3, 4].ToString());
                    defaultini.setKeyValue("defaults", "DRGain40", ObdaNor.DriverForm.Global.RegionGain[4, 0].ToString());
                    defaultini.setKeyValue("defaults", "DRGain41", ObdaNor.DriverForm.Global.RegionGain[4, 1].ToString());
                    defaultini.setKeyValue("defaults", "DRGain42", ObdaNor.DriverForm.Global.RegionGain[4, 2].ToString());
                    defaultini.setKeyValue("defaults", "DRGain43", ObdaNor.DriverForm.Global.RegionGain[4, 3].ToString());
                    defaultini.setKeyValue("defaults", "DRGain44", ObdaNor.DriverForm.Global.RegionGain[4, 4].ToString());
                }
            }
        }


        /// <summary>
        /// Returns how much of the usable sensor area the four calibration corners cover, as a
        /// percentage.
        /// </summary>
        private float UpdateTrackingUtilization()
        {
            float MaxArea = 0;
            float TrackArea = 0;
            float Utilization;
            // Usable area is a 2593×1953 frame with calibrationMargin cut from each side on both
            // axes. For example, with margin 0.1 it is 0.8·2593·0.8·1953 ≈ 3,241,043. With margin
            // 0.5 it becomes zero, and the float division below yields infinity or NaN instead of
            // throwing.
            MaxArea = (1 - 2 * calibrationMargin) * 2593 * (1 - 2 * calibrationMargin) * 1953;
            // Quadrilateral area as half the cross product of its diagonals P1–P2 and P0–P3.
            // Example: P0=(0,0), P1=(100,0), P2=(0,100), P3=(100,100) gives (100)(−100) −
            // (−100)(−100) = −20000, so the area is 10000, which is the 100×100 square.
            TrackArea = (float)0.5 * System.Math.Abs((srcX[1]- srcX[2]) * (srcY[0]- srcY[3])-(srcX[0]- srcX[3]) * (srcY[1]- srcY[2]));
            // Scaled to percent, so 10000 over 3,241,043 gives about 0.31.
            Utilization = TrackArea / MaxArea *100;
            return Utilization;
        }

        /// <summary>
        /// 觸發Esc鍵離開校正模式
        /// </summary>        
        /// <param name="sender">訊息發送者</param>
        /// <param name="e">訊息事件引數</param>
        private void CalibrationForm_KeyDown(object sender, KeyEventArgs e)
        {
            // Key code 27 is Escape; no other key does anything in this handler.
            if ((byte)e.KeyCode == 27)
            {
                // Process step 14 is handled as an install in progress, so it is cancelled first
                // through the same handler as its Cancel button.
                if (processindex == 14)
                {
                    this.buttonInstallCancel_Click(null, null);
                }
                checkBoxDriver.Checked = true;
                checkBoxLensCom.Checked = true;
                // The target window is looked up by a fixed title first, with a fallback to the
                // window titled AppName. The application-defined message (0x8017 is above WM_APP)
                // goes to whichever handle results.
                IntPtr MouseHook = ObdaNor.Win32Api.FindWindow(null, "LightPenIII");
                if (MouseHook == IntPtr.Zero) MouseHook = ObdaNor.Win32Api.FindWindow(null, AppName);
                ObdaNor.Win32Api.SendMessage(MouseHook, 0x8017, IntPtr.Zero, IntPtr.Zero);
                Cursor.Show();


                // The mask is reloaded before the calibration form closes, so detection returns to
                // the stored mask rather than whatever calibration changed.
                ManualCalibrationReLoadMask();


                // The form is disposed right after Close, so CalibrationForm must be created again
                // before the next calibration.
                CalibrationForm.Close();
                CalibrationForm.Dispose();
                cursorControl = false;

                IntoCalibration = false;

                // Touch mode is switched back before HID input restarts. Pen mode 1 also gets the
                // default touch mode.
                SwitchPenTouchMode();

                if (PenMode == 1) SwitchDefaultTouchMode();

                // HID reading resumes only after all calibration flags are cleared, and
                // calibrationState returns to 0 for the next run.
                StartHID();

                calibrationState = 0;
            }
        }

        /// <summary>
        /// Moves the target to the next mask corner for states 2–4, with a tween (easeoutexpo, 60).
        /// Only fewer than four recorded points allow a move. Other states leave the target where
        /// it is.
        /// </summary>
        private void Masktarget_Click()
        {
            // Once four mask points are counted, clicks no longer move the target.
            if (pointcount < 4)
            {
                // Ceiling mounting uses the 180°-rotated corner of each state in the floor layout.
                // Top-right and bottom-left swap, and bottom-right becomes top-left.
                if (MaskCeiling)
                {
                    switch (MaskcalibrationState)
                    {
                        case 3:
                            // Each corner subtracts half the target size so the target's center,
                            // not its top-left, lands at the margin. Example: width 1920, margin
                            // 0.1 and target width 40 give x = 192 − 20 = 172.
                            tween1.startTweenEvent(target, (int)(screenWidth * calibrationMargin2 - target.Width / 2), (int)(screenHeight - (screenHeight * calibrationMargin2 + target.Height / 2)), "easeoutexpo", 60);
                            break;
                        case 2:
                            tween1.startTweenEvent(target, (int)(screenWidth - (screenWidth * calibrationMargin2 + target.Width / 2)), (int)(screenHeight * calibrationMargin2) - target.Height / 2, "easeoutexpo", 60);
                            break;
                        case 4:
                            tween1.startTweenEvent(target, (int)(screenWidth * calibrationMargin2) - target.Width / 2, (int)(screenHeight * calibrationMargin2) - target.Height / 2, "easeoutexpo", 60);
                            break;
                    }
                }
                else
                {
                    // Floor layout: state 3 is top-right, 2 is bottom-left, 4 is bottom-right.
                    switch (MaskcalibrationState)
                    {
                        case 3:
                            tween1.startTweenEvent(target, (int)(screenWidth - (screenWidth * calibrationMargin2 + target.Width / 2)), (int)(screenHeight * calibrationMargin2) - target.Height / 2, "easeoutexpo", 60);
                            break;
                        case 2:
                            tween1.startTweenEvent(target, (int)(screenWidth * calibrationMargin2 - target.Width / 2), (int)(screenHeight - (screenHeight * calibrationMargin2 + target.Height / 2)), "easeoutexpo", 60);
                            break;
                        case 4:
                            tween1.startTweenEvent(target, (int)(screenWidth - (screenWidth * calibrationMargin2 + target.Width / 2)), (int)(screenHeight - (screenHeight * calibrationMargin2 + target.Height / 2)), "easeoutexpo", 60);
                            break;
                    }
                }

                // The row/column counters wrap every two points. This method only reads
                // pointcountrow and never increments it.
                if (pointcountrow == 2)
                {
                    pointcountrow = 0;
                    pointcountcol++;
                }
            }
        }


        /// <summary>
        /// Moves the target through a 3×3 grid for states 2–9 while fewer than ten points are
        /// counted. State 1 and any other value leave the target in place.
        /// </summary>
        private void target_Click()
        {
            if (pointcount < 10)
            {
                // The order runs down the left column (2 middle, 3 bottom), up the middle (4
                // bottom, 5 center, 6 top), then down the right column (7 top, 8 middle, 9
                // bottom).
                switch (calibrationState)
                {
                    case 7:
                        // The right edge sits calibrationMargin in from the screen edge. Example:
                        // width 1920, margin 0.05 and target width 40 give x = 1920 − (96 + 20) =
                        // 1804.
                        tween1.startTweenEvent(target, (int)(screenWidth - (screenWidth * calibrationMargin + target.Width / 2)), (int)(screenHeight * calibrationMargin) - target.Height / 2, "easeoutexpo", 60);
                        break;
                    case 3:
                        tween1.startTweenEvent(target, (int)(screenWidth * calibrationMargin - target.Width / 2), (int)(screenHeight - (screenHeight * calibrationMargin + target.Height / 2)), "easeoutexpo", 60);
                        break;
                    case 9:
                        tween1.startTweenEvent(target, (int)(screenWidth - (screenWidth * calibrationMargin + target.Width / 2)), (int)(screenHeight - (screenHeight * calibrationMargin + target.Height / 2)), "easeoutexpo", 60);
                        break;
                    case 2:
                        // Middle rows and columns use exactly half the screen size and ignore the
                        // margin.
                        tween1.startTweenEvent(target, (int)(screenWidth * calibrationMargin - target.Width / 2), (int)(screenHeight * 0.5) - target.Height / 2, "easeoutexpo", 60);
                        break;
                    case 5:
                        tween1.startTweenEvent(target, (int)(screenWidth * 0.5 - target.Width / 2), (int)(screenHeight * 0.5) - target.Height / 2, "easeoutexpo", 60);
                        break;
                    case 8:
                        tween1.startTweenEvent(target, (int)(screenWidth - (screenWidth * calibrationMargin + target.Width / 2)), (int)(screenHeight * 0.5) - target.Height / 2, "easeoutexpo", 60);
                        break;
                    case 6:
                        tween1.startTweenEvent(target, (int)(screenWidth * 0.5 - target.Width / 2), (int)(screenHeight * calibrationMargin) - target.Height / 2, "easeoutexpo", 60);
                        break;
                    case 4:
                        tween1.startTweenEvent(target, (int)(screenWidth * 0.5 - target.Width / 2), (int)(screenHeight - (screenHeight * calibrationMargin + target.Height / 2)), "easeoutexpo", 60);
                        break;
                }
                // The counters wrap here the same way as in the mask sequence.
                if (pointcountrow == 2)
                {
                    pointcountrow = 0;
                    pointcountcol++;
                }
            }
        }

        /// <summary>
        /// Returns a font of the requested size, or the same instance when font is null or already
        /// that size. A new font is always Bold whatever the original style. For example, 9pt
        /// regular asked for 12 gives 12pt bold, while asked for 9 it returns the untouched 9pt
        /// regular font.
        /// </summary>
        public static System.Drawing.Font ChangeFontSize(System.Drawing.Font font, float fontSize)
        {
            if (font != null)
            {
                float OriginalSize = font.Size;
                if (OriginalSize != fontSize)
                {
                    // The new Font keeps name, unit and GDI settings. The input font is not
                    // disposed here; the caller still owns it.
                    font = new System.Drawing.Font(font.Name, fontSize, FontStyle.Bold, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
                }
            }
            return font;
        }

        /// <summary>
        /// Opens a new modeless preview window and starts the timer that refreshes its image every
        /// 500 ms.
        /// </summary>
        private void PreviewWindow_Click(object sender, EventArgs e)
        {
            // The tray menu stays disabled while the preview is open.
            notifyIcon1.ContextMenuStrip.Enabled = false;
            b_IsPreviewOn = true;
            previewDialog = new PreviewForm();
            {
                // In detect mode the message controls are hidden and the picture gets a fixed
                // 1280×512 size.
                if (detectFlag)
                {
                    previewDialog.Msg_Detect.Visible = false;
                    previewDialog.richTextBox_Warrning.Visible = false;
                    previewDialog.pictureBox1.Width = 1280;
                    previewDialog.pictureBox1.Height = 512;
                    // Window size follows the picture: height 512 plus 3.5 exit-button heights,
                    // and width 1.05 × 1280 = 1344.
                    previewDialog.Height = previewDialog.pictureBox1.Height + (int)(previewDialog.btn_Exit.Height * 3.5);
                    previewDialog.Width = (int)(previewDialog.pictureBox1.Width * 1.05);
                    previewDialog.btn_Exit.Dock = DockStyle.Bottom;
                }



                // The preview's controls are bound to this form's handlers, so all preview actions
                // run on DriverForm state.
                previewDialog.pictureBox1.Paint += new PaintEventHandler(this.pictureBox1_Paint);
                previewDialog.Msg_Detect.Click += new EventHandler(this.previewform_btn_OK_Click);
                previewDialog.btn_Exit.Click += new EventHandler(this.previewform_btn_Exit_Click);
                previewDialog.ShuttercheckBox.CheckedChanged += new EventHandler(this.ShuttercheckBox_CheckedChanged);
                previewDialog.btn_SetMask.Click += new EventHandler(this.btn_SetMask_Click);
                previewDialog.btn_SetLaserBeam.Click += new EventHandler(this.btn_SetLaserBeam_Click);
                previewDialog.FormClosed += new FormClosedEventHandler(this.previewDialog_FormClosed);
                // A fresh timer is created and assigned on every open. Each tick calls
                // QPreviewMode on the UI thread.
                imagetimer = new System.Windows.Forms.Timer();
                imagetimer.Tick += new System.EventHandler(this.imagetimer_Tick);
                imagetimer.Interval = 500;
                imagetimer.Enabled = true;
                imagetimer.Start();
                // Show is modeless, so this method returns at once and the timer keeps filling the
                // dialog.
                previewDialog.Show();
            }
        }

        /// <summary>
        /// The laser-beam button runs the same path as the laser-beam adjust menu item.
        /// </summary>
        private void btn_SetLaserBeam_Click(object sender, EventArgs e)
        {
            this.Menu_LaserBeam_Adjust_Click(null, null);
        }

        /// <summary>
        /// The shutter checkbox directly selects IRopen when checked and IRClose when unchecked.
        /// </summary>
        private void ShuttercheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (previewDialog.ShuttercheckBox.Checked)
            {
                IRopen();
            }
            else
            {
                IRClose();
            }
        }

        /// <summary>
        /// Leaves the preview and starts manual mask setting.
        /// </summary>
        private void btn_SetMask_Click(object sender, EventArgs e)
        {
            UpdatePhotoCalibration(false);
            StopLoadImage();
            b_IsPreviewOn = false;
            // The timer is stopped before the dialog closes, so no tick reaches the closed
            // dialog's picture box.
            imagetimer.Enabled = false;
            imagetimer.Stop();
            System.Threading.Thread.Sleep(0);
            b_StartPreview = true;
            // Closing also raises previewDialog_FormClosed, which calls
            // UpdatePhotoCalibration(false) a second time before the mask tool opens.
            previewDialog.Close();
            this.manualMaskToolStripMenuItem_Click(null, null);
        }

        /// <summary>
        /// One preview refresh: re-lists the HID device, then reads a frame into the preview
        /// dialog. Nothing happens when VID_List is empty.
        /// </summary>
        private void QPreviewMode()
        {
            if (VID_List.Items.Count > 0)
            {
                // The flag values match the Win32 GENERIC_READ | GENERIC_WRITE access and
                // FILE_SHARE_READ | FILE_SHARE_WRITE share constants.
                ListForHidDevice(CompareDevice, DeviceType_List.Text, 0x80000000 | 0x40000000, 0x00000002 | 0x00000001, false, false, 1); //list device
                LoadShrunkImage2();
            }
        }

        /// <summary>
        /// Same as QPreviewMode, but the frame goes to the laser-beam adjust dialog.
        /// </summary>
        private void LaserBeamQPreviewMode()
        {
            if (VID_List.Items.Count > 0)
            {
                ListForHidDevice(CompareDevice, DeviceType_List.Text, 0x80000000 | 0x40000000, 0x00000002 | 0x00000001, false, false, 1); //list device
                // Pending UI messages are handled and the thread yields briefly before the
                // blocking tile reads start.
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(1);
                LaserBeamLoadShrunkImage();
            }
        }

        /// <summary>
        /// Returns to point mode and restarts the application.
        /// </summary>
        private void previewform_btn_OK_Click(object sender, System.EventArgs e)
        {
            BackToPointMode();

            if (notifyIcon1.Icon != null)
            {
                notifyIcon1.Visible = false;
            }
            // The tray icon is hidden first so it does not stay in the notification area after the
            // process ends.
            Program.Run.Close();

            // Restart starts a new instance. Kill then ends this process at once, so nothing after
            // it runs.
            Application.Restart();
            System.Diagnostics.Process thisProc = System.Diagnostics.Process.GetCurrentProcess();
            thisProc.Kill();



        }

        /// <summary>
        /// Exceptions thrown from a tick are swallowed so the timer keeps firing. Frame-load
        /// exceptions are already shown by LoadShrunkImage2's own handler.
        /// </summary>
        private void imagetimer_Tick(object sender, System.EventArgs e)
        {
            try
            {
                QPreviewMode();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Any way of closing the preview, including the mask button path, calls
        /// UpdatePhotoCalibration(false).
        /// </summary>
        private void previewDialog_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            UpdatePhotoCalibration(false);
        }

        //反變形補正（方法二）
        //傳入參數為（讀取IR影像畫面Size值的寬&高 ,原始座標XY值 ,N: 補償係數）0~100%
        public void TestDistortionCorrection(int Swidth, int Sheight, int offsetx, int offsety, float disX, float disY, int N, ref float PreoriX, ref float PreoriY)
        {
            // Radial correction of one point around the frame center shifted by the offset. The
            // result is written to the ref outputs and nothing else changes.
            int Width = Swidth;
            int Height = Sheight;          

            int X, Y;
            float PreX, PreY;
            float offX = offsetx;
            float offY = offsety;
            // The center is half the frame size. Only the horizontal half-width scales the
            // correction below.
            float centeX = 0.5f * Width;
            float centeY = 0.5f * Height;

            double r;

            // MinS is the scale at the center (1 − N/100). MaxS adds N/100 at a horizontal
            // distance of centeX, so the scale is exactly 1 at that radius.
            double MinS = (float)(1 - N * .01);
            double MaxS = (float)(N * .01 / Math.Pow(centeX, 2));
            

            PreX = offX + centeX;
            PreY = offY + centeY;

            // The displacement is truncated toward zero to an int, so sub-pixel input is lost.
            // With N = 0 the output is the center plus the truncated displacement, so 150.7
            // becomes 150.
            X = (int)(disX - PreX);
            Y = (int)(disY - PreY);

            // r is the squared distance, which is what makes the correction quadratic in radius.
            r = (Math.Pow(X, 2) + Math.Pow(Y, 2));

            // Example: 200×150 frame, offset 0, N = 20, point (150,75). The center is (100,75) and
            // X = 50, so r = 2500. The scale is 0.8 + 0.00002·2500 = 0.85, giving output (142.5,
            // 75). Points inside radius centeX move inward and points outside move outward.
            double corre = (MinS + MaxS * r);

            double PreOriX = PreX + X * corre;
            double PreOriY = PreY + Y * corre;

            PreoriX = (float)PreOriX;
            PreoriY = (float)PreOriY;
        }


        //反變形補正（方法二）
        //傳入參數為（讀取IR影像畫面Size值的寬&高 ,原始座標XY值 ,N: 補償係數）0~100%
        public void DistortionCorrection(int Swidth, int Sheight, int offsetx, int offsety, float disX, float disY, int N, ref float PreoriX, ref float PreoriY)
        {
            // Same computation as TestDistortionCorrection, line for line. Changing one does not
            // change the other.
            int Width = Swidth;
            int Height = Sheight;

            int X, Y;
            float PreX, PreY;
            float offX = offsetx;
            float offY = offsety;
            float centeX = 0.5f * Width;
            float centeY = 0.5f * Height;

            double r;

            // Same parameters as above: N = 0 gives scale 1 everywhere, and N = 100 gives 0 at the
            // center and 1 at radius centeX.
            double MinS = (float)(1 - N * .01);
            double MaxS = (float)(N * .01 / Math.Pow(centeX, 2));

            PreX = offX + centeX;
            PreY = offY + centeY;


            X = (int)(disX - PreX);
            Y = (int)(disY - PreY);

            r = (Math.Pow(X, 2) + Math.Pow(Y, 2));

            double corre = (MinS + MaxS * r);

            double PreOriX = PreX + X * corre;
            double PreOriY = PreY + Y * corre;

            PreoriX = (float)PreOriX;
            PreoriY = (float)PreOriY;
        }

        /// <summary>
        /// Reads a half-resolution frame as 24 tiles of 64×64 grayscale pixels, scales it by 2 and
        /// shows it in the laser-beam dialog. This variant is not used by LaserBeamQPreviewMode,
        /// which calls LaserBeamLoadShrunkImage.
        /// </summary>
        private void LaserBeamLoadShrunkImage2()
        {
            int Readctl = 0;
            uint Writectl = 0;
            byte[] outputReport = new byte[65];
            byte[] inputReport = new byte[65];
            int xs = 0, ys = 0, t, z;
            System.Drawing.Color DColor;
            // A 400×300 canvas. Tiles fill only 384×256 of it, and 376×240 of that is kept.
            System.Drawing.Bitmap bitPicture = new Bitmap(400, 300, System.Drawing.Imaging.PixelFormat.Format32bppArgb);//20150825 RGB32
            Bitmap scaleimage2, scaleimage;
            System.Drawing.Rectangle rec2 = new System.Drawing.Rectangle(0, 0, 376, 240);
            bool a = false;
            ObdaNor.Win32Api.OVERLAPPED HIDOverlapped;
            HIDOverlapped = new ObdaNor.Win32Api.OVERLAPPED ();
            HIDOverlapped.Offset = 0;
            HIDOverlapped.OffsetHigh = 0;
            try
            {
                // CursorY takes 0,128,256,384 and CursorX takes 0..640 in steps of 128, giving 6×4
                // tiles. These are class members, so they hold 768 and 512 once the loops end.
                for (CursorY = 0; CursorY < 512; CursorY += 128)
                {
                    for (CursorX = 0; CursorX < 768; CursorX += 128)
                    {
                        // The request report is 65 bytes: report ID 0, bytes 1–4 fixed (4, 17, 2,
                        // 0), then the tile origin.
                        outputReport[0] = 0x00;
                        outputReport[1] = 4;
                        outputReport[2] = 17;
                        outputReport[3] = 2;
                        outputReport[4] = 0;
                        // Both coordinates are sent little-endian, low byte first. For example,
                        // 640 becomes 0x80, 0x02.
                        outputReport[5] = (byte)(CursorX & 0xFF);
                        outputReport[6] = (byte)((CursorX >> 8) & 0xFF);
                        outputReport[7] = (byte)(CursorY & 0xFF);
                        outputReport[8] = (byte)((CursorY >> 8) & 0xFF);
                        ObdaNor.Win32Api.WriteFile(OpenHIDHandle, outputReport, 65, out Writectl, IntPtr.Zero);
                        xs = 0;
                        ys = 0;
                        t = 0;
                        // Each tile arrives as 69 input reports numbered 0–68 in byte 4. That is
                        // 68 reports of 60 pixels plus 16 in the last, or 4096 = 64×64.
                        while (t < 69)
                        {
                            // Reads are synchronous to this loop. A report whose byte 1 is not 4
                            // is skipped without advancing t, so the loop waits for the next
                            // matching one.
                            a = ObdaNor.Win32Api.ReadFile(OpenHIDHandle, inputReport, OpenCapabilities.InputReportByteLength, out Readctl, ref HIDOverlapped);

                            if (inputReport[1] == 4)
                            {
                                if (a)
                                {
                                    // An out-of-order report abandons this tile after flushing
                                    // queued input, so later tiles don't start mid-stream. The
                                    // pixels this tile did not fill keep their earlier contents.
                                    if (inputReport[4] != t)
                                    {
                                        ObdaNor.Win32Api.HidD_FlushQueue(OpenHIDHandle);
                                        break;
                                    }

                                    t++;
                                    // The last report carries bytes 5–20. After 63 full rows xs is
                                    // 48, so 16 more pixels close row 63 at xs = 64.
                                    if (t == 69)
                                    {
                                        for (z = 5; z <= 20; z++)
                                        {
                                            DColor = Color.FromArgb(0xFF, (int)inputReport[z], (int)inputReport[z], (int)inputReport[z]);//20150825 RGB32

                                            // Tile origins are halved (CursorX >> 1), so a
                                            // 128-step grid of requests packs into adjacent
                                            // 64-pixel tiles. Each byte becomes an opaque gray
                                            // with R = G = B.
                                            bitPicture.SetPixel(xs + (CursorX >> 1), ys + (CursorY >> 1), DColor);
                                            xs++;
                                            if (xs == 64) break;
                                        }
                                    }
                                    else
                                    {
                                        // Full reports carry 60 pixels (bytes 5–64) and wrap to
                                        // the next row every 64, so report boundaries don't follow
                                        // row boundaries.
                                        for (z = 5; z <= 64; z++)
                                        {
                                            DColor = Color.FromArgb(0xFF, (int)inputReport[z], (int)inputReport[z], (int)inputReport[z]);//20150825 RGB32
                                            bitPicture.SetPixel(xs + (CursorX >> 1), ys + (CursorY >> 1), DColor);
                                            xs++;
                                            if (xs == 64)
                                            {
                                                xs = 0;
                                                ys++;
                                            }

                                        }

                                    }

                                }
                            }


                        }
                    }
                }
                // The crop drops the unfilled border before picSizeChanged is called with factor
                // 2.
                scaleimage2 = bitPicture.Clone(rec2, System.Drawing.Imaging.PixelFormat.DontCare);
                scaleimage = picSizeChanged(scaleimage2, 2.0f);

                // Ceiling mounting rotates the picture 180° so it shows the same way up as in
                // floor mounting.
                if (!MaskCeiling)
                    laseradjustDialog.pictureBoxLaser.Image = scaleimage;
                else
                {
                    scaleimage.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    laseradjustDialog.pictureBoxLaser.Image = scaleimage;

                }

                laseradjustDialog.pictureBoxLaser.Refresh(); 
            }
            catch (System.Exception ex) { System.Windows.Forms.MessageBox.Show(ex.ToString()); }
        }

        /// <summary>
        /// Quarter-resolution laser-beam frame: six 64×64 tiles, scale 4. The previous image is
        /// disposed after the swap.
        /// </summary>
        private void LaserBeamLoadShrunkImage()
        {
            int Readctl = 0;
            uint Writectl = 0;
            byte[] outputReport = new byte[65];
            byte[] inputReport = new byte[65];
            int xs = 0, ys = 0, t, z;
            System.Drawing.Color DColor;
            // A 200×150 canvas, of which tiles fill 192×128 and 188×120 is kept.
            System.Drawing.Bitmap bitPicture = new Bitmap(200, 150, System.Drawing.Imaging.PixelFormat.Format32bppArgb);//20150825 RGB32
            Bitmap scaleimage2, scaleimage;
            System.Drawing.Rectangle rec2 = new System.Drawing.Rectangle(0, 0, 188, 120);
            bool a = false;
            ObdaNor.Win32Api.OVERLAPPED HIDOverlapped;
            HIDOverlapped = new ObdaNor.Win32Api.OVERLAPPED();
            HIDOverlapped.Offset = 0;
            HIDOverlapped.OffsetHigh = 0;
            try
            {
                // Steps of 256 give CursorY 0,256 and CursorX 0,256,512, which is 6 tiles.
                for (CursorY = 0; CursorY < 512; CursorY += 256)
                {

                    for (CursorX = 0; CursorX < 768; CursorX += 256)
                    {
                        outputReport[0] = 0x00;
                        outputReport[1] = 4;
                        // Byte 2 is 49 here, as in the preview loaders, where
                        // LaserBeamLoadShrunkImage2 sends 17.
                        outputReport[2] = 49;
                        outputReport[3] = 2;
                        outputReport[4] = 0;
                        outputReport[5] = (byte)(CursorX & 0xFF);
                        outputReport[6] = (byte)((CursorX >> 8) & 0xFF);
                        outputReport[7] = (byte)(CursorY & 0xFF);
                        outputReport[8] = (byte)((CursorY >> 8) & 0xFF);
                        ObdaNor.Win32Api.WriteFile(OpenHIDHandle, outputReport, 65, out Writectl, IntPtr.Zero);
                        xs = 0;
                        ys = 0;
                        t = 0;
                        while (t < 69)
                        {
                            a = ObdaNor.Win32Api.ReadFile(OpenHIDHandle, inputReport, OpenCapabilities.InputReportByteLength, out Readctl, ref HIDOverlapped);
                            // A failed read ends only the current tile. The next tile request is
                            // still sent.
                            if (!a) break;
                            if (inputReport[1] == 4)
                            {
                                if (a)
                                {
                                    // Here a sequence mismatch drops the tile without flushing the
                                    // HID queue, unlike the other loaders.
                                    if (inputReport[4] != t) { break; }
                                    else t++;
                                    if (t == 69)
                                    {
                                        for (z = 5; z <= 20; z++)
                                        {
                                            DColor = Color.FromArgb(0xFF, (int)inputReport[z], (int)inputReport[z], (int)inputReport[z]);//20150825 RGB32
                                            // Tile origins are quartered (CursorX >> 2), which
                                            // maps 256-step requests onto adjacent 64-pixel tiles.
                                            bitPicture.SetPixel(xs + (CursorX >> 2), ys + (CursorY >> 2), DColor);
                                            xs++;
                                            if (xs == 64) break;
                                        }
                                    }


                                    else
                                    {
                                        for (z = 5; z <= 64; z++)
                                        {
                                            DColor = Color.FromArgb(0xFF, (int)inputReport[z], (int)inputReport[z], (int)inputReport[z]);//20150825 RGB32
                                            bitPicture.SetPixel(xs + (CursorX >> 2), ys + (CursorY >> 2), DColor);
                                            xs++;
                                            if (xs == 64)
                                            {
                                                xs = 0;
                                                ys++;
                                            }

                                        }

                                    }

                                }
                            }


                        }

                    }


                }
                scaleimage2 = bitPicture.Clone(rec2, System.Drawing.Imaging.PixelFormat.DontCare);
                // The canvas is freed once cropped. The crop is freed too, unless picSizeChanged
                // returned that same object.
                bitPicture.Dispose();
                scaleimage = picSizeChanged(scaleimage2, 4.0f);
                if (scaleimage != scaleimage2) scaleimage2.Dispose();
                // The old image is kept and disposed only after the new one is assigned, so the
                // PictureBox never holds a disposed image.
                System.Drawing.Image oldLaserImage = laseradjustDialog.pictureBoxLaser.Image;

                if (!MaskCeiling)
                    laseradjustDialog.pictureBoxLaser.Image = scaleimage;
                else
                {
                    scaleimage.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    laseradjustDialog.pictureBoxLaser.Image = scaleimage;

                }
                // The dialog's text box shows previewcounter, which this method only reads.
                laseradjustDialog.textBox1.Text = previewcounter.ToString();
                if (oldLaserImage != null && oldLaserImage != scaleimage) oldLaserImage.Dispose();
                laseradjustDialog.pictureBoxLaser.Refresh(); 
            }
            catch (System.Exception ex) { System.Windows.Forms.MessageBox.Show(ex.ToString()); }
        }

        /// <summary>
        /// The preview frame loader used by every timer tick. It matches LaserBeamLoadShrunkImage
        /// in tiling and scale, but targets previewDialog and never rotates for ceiling mounting.
        /// </summary>
        private void LoadShrunkImage2()
        {
            int Readctl = 0;
            uint Writectl = 0;
            byte[] outputReport = new byte[65];
            byte[] inputReport = new byte[65];
            int xs = 0, ys = 0, t, z;
            System.Drawing.Color DColor;            
            System.Drawing.Bitmap bitPicture = new Bitmap(200, 150, System.Drawing.Imaging.PixelFormat.Format32bppArgb);//20150825 RGB32
            Bitmap scaleimage2, scaleimage;
            System.Drawing.Rectangle rec2 = new System.Drawing.Rectangle(0, 0, 188, 120);
            bool a = false;
            ObdaNor.Win32Api.OVERLAPPED HIDOverlapped;
            HIDOverlapped = new ObdaNor.Win32Api.OVERLAPPED();
            HIDOverlapped.Offset = 0;
            HIDOverlapped.OffsetHigh = 0;
            try
            {
                for (CursorY = 0; CursorY < 512; CursorY += 256)
                {


                    for (CursorX = 0; CursorX < 768; CursorX += 256)
                    {

                        outputReport[0] = 0x00;
                        outputReport[1] = 4;
                        outputReport[2] = 49;
                        outputReport[3] = 2;
                        outputReport[4] = 0;
                        outputReport[5] = (byte)(CursorX & 0xFF);
                        outputReport[6] = (byte)((CursorX >> 8) & 0xFF);
                        outputReport[7] = (byte)(CursorY & 0xFF);
                        outputReport[8] = (byte)((CursorY >> 8) & 0xFF);
                        ObdaNor.Win32Api.WriteFile(OpenHIDHandle, outputReport, 65, out Writectl, IntPtr.Zero);
                        xs = 0;
                        ys = 0;
                        t = 0;
                        while (t < 69)
                        {
                            a = ObdaNor.Win32Api.ReadFile(OpenHIDHandle, inputReport, OpenCapabilities.InputReportByteLength, out Readctl, ref HIDOverlapped);
                            // A failed read stops the refresh timer before reporting the USB
                            // error, so no further ticks run until the timer is started again.
                            if (!a)
                            {
                                imagetimer.Stop();
                                ShowUsbErrorAndReload();
                                break;
                            }
                            if (inputReport[1] == 4)
                            {
                                if (a)
                                {
                                    if (inputReport[4] != t)
                                    {
                                        // The queue is flushed on a sequence break so the next
                                        // tile begins with fresh reports.
                                        ObdaNor.Win32Api.HidD_FlushQueue(OpenHIDHandle);
                                        break;
                                    }

                                    t++;
                                    if (t == 69)
                                    {
                                        for (z = 5; z <= 20; z++)
                                        {
                                            DColor = Color.FromArgb(0xFF, (int)inputReport[z], (int)inputReport[z], (int)inputReport[z]);//20150825 RGB32

                                            bitPicture.SetPixel(xs + (CursorX >> 2), ys + (CursorY >> 2), DColor);
                                            xs++;
                                            if (xs == 64) break;
                                        }
                                    }
                                    else
                                    {
                                        for (z = 5; z <= 64; z++)
                                        {
                                            DColor = Color.FromArgb(0xFF, (int)inputReport[z], (int)inputReport[z], (int)inputReport[z]);//20150825 RGB32
                                            bitPicture.SetPixel(xs + (CursorX >> 2), ys + (CursorY >> 2), DColor);
                                            xs++;
                                            if (xs == 64)
                                            {
                                                xs = 0;
                                                ys++;
                                            }

                                        }

                                    }

                                }
                            }
                        }
                    }
                }
                // Cleanup is the same as in the laser loader: the canvas and the crop are disposed
                // unless picSizeChanged returned the crop itself.
                scaleimage2 = bitPicture.Clone(rec2, System.Drawing.Imaging.PixelFormat.DontCare);
                bitPicture.Dispose();
                scaleimage = picSizeChanged(scaleimage2, 4.0f);
                if (scaleimage != scaleimage2) scaleimage2.Dispose();
                // Swap first, then dispose the previous frame. This keeps memory flat across 500
                // ms ticks.
                System.Drawing.Image oldPreviewImage = previewDialog.pictureBox1.Image;
                previewDialog.pictureBox1.Image = scaleimage;
                if (oldPreviewImage != null && oldPreviewImage != scaleimage) oldPreviewImage.Dispose();
                previewDialog.pictureBox1.Refresh();


            }

            catch (System.Exception ex) { System.Windows.Forms.MessageBox.Show(ex.ToString()); }
        }

        /// <summary>
        /// Preview loader with 2× scaling and 180° rotation for ceiling mounting. It keeps reading
        /// after failed reads and does not dispose replaced images.
        /// </summary>
        private void LoadShrunkImage()
        {
            int Readctl = 0;
            uint Writectl = 0;
            byte[] outputReport = new byte[65];
            byte[] inputReport = new byte[65];
            int xs = 0, ys = 0, t, z;
            System.Drawing.Color DColor;
            System.Drawing.Bitmap bitPicture = new Bitmap(200, 150, System.Drawing.Imaging.PixelFormat.Format32bppArgb);//20150825 RGB32
            Bitmap scaleimage2, scaleimage;
            System.Drawing.Rectangle rec2 = new System.Drawing.Rectangle(0, 0, 188, 120);
            bool a = false;
            ObdaNor.Win32Api.OVERLAPPED HIDOverlapped;
            HIDOverlapped = new ObdaNor.Win32Api.OVERLAPPED();
            HIDOverlapped.Offset = 0;
            HIDOverlapped.OffsetHigh = 0;
            try
            {
                for (CursorY = 0; CursorY < 512; CursorY += 256)
                {

                    for (CursorX = 0; CursorX < 768; CursorX += 256)
                    {
                        outputReport[0] = 0x00;
                        outputReport[1] = 4;
                        outputReport[2] = 49;
                        outputReport[3] = 2;
                        outputReport[4] = 0;
                        outputReport[5] = (byte)(CursorX & 0xFF);
                        outputReport[6] = (byte)((CursorX >> 8) & 0xFF);
                        outputReport[7] = (byte)(CursorY & 0xFF);
                        outputReport[8] = (byte)((CursorY >> 8) & 0xFF);
                        ObdaNor.Win32Api.WriteFile(OpenHIDHandle, outputReport, 65, out Writectl, IntPtr.Zero);
                        xs = 0;
                        ys = 0;
                        t = 0;
                        while (t < 69)
                        {
                            a = ObdaNor.Win32Api.ReadFile(OpenHIDHandle, inputReport, OpenCapabilities.InputReportByteLength, out Readctl, ref HIDOverlapped);
                            // The read result is not checked before byte 1, so a failed read with
                            // an earlier report's bytes still in the buffer takes the a == false
                            // path and loops without advancing.
                            if (inputReport[1] == 4)
                            {
                                if (a)
                                {
                                    if (inputReport[4] != t)
                                    {
                                        ObdaNor.Win32Api.HidD_FlushQueue(OpenHIDHandle);
                                        break;
                                    }
                                    t++;
                                    if (t == 69)
                                    {
                                        for (z = 5; z <= 20; z++)
                                        {

                                            DColor = Color.FromArgb(0xFF, (int)inputReport[z], (int)inputReport[z], (int)inputReport[z]);//20150825 RGB32
                                            bitPicture.SetPixel(xs + (CursorX >> 2), ys + (CursorY >> 2), DColor);
                                            xs++;
                                            if (xs == 64) break;
                                        }
                                    }
                                    else
                                    {
                                        for (z = 5; z <= 64; z++)
                                        {

                                            DColor = Color.FromArgb(0xFF, (int)inputReport[z], (int)inputReport[z], (int)inputReport[z]);//20150825 RGB32
                                            bitPicture.SetPixel(xs + (CursorX >> 2), ys + (CursorY >> 2), DColor);
                                            xs++;
                                            if (xs == 64)
                                            {
                                                xs = 0;
                                                ys++;
                                            }
                                        }


                                    }

                                }
                            }


                        }

                    }

                }
                // The quarter-resolution crop is scaled by 2 here, where LoadShrunkImage2 scales
                // the same crop by 4.
                scaleimage2 = bitPicture.Clone(rec2, System.Drawing.Imaging.PixelFormat.DontCare);
                scaleimage = picSizeChanged(scaleimage2, 2.0f);

                // Ceiling mounting rotates the frame 180° in place before it is shown.
                if (!MaskCeiling)
                    previewDialog.pictureBox1.Image = scaleimage;
                else
                {
                    scaleimage.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    previewDialog.pictureBox1.Image = scaleimage;

                }
                previewDialog.pictureBox1.Refresh();
            }
            catch (System.Exception ex) { System.Windows.Forms.MessageBox.Show(ex.ToString()); }
        }
    }
}
