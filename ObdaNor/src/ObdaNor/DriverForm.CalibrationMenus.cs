/*
 * Puts the driver form into calibration, masking and laser-beam adjustment modes from menu
 * actions. Manual calibration builds a borderless, topmost, maximized form at runtime with
 * picture-box targets scaled from embedded images. Before showing it, the method suspends several
 * checkboxes, the mask and the cursor, and sends a window message. It then sets IntoCalibration,
 * cursorControl and calibrationState and hands off to doCalibration; CalibrationForm_FormClosed
 * undoes these steps when that form closes. The mask item turns options off, switches IR on and
 * enters manual mask setting only if UVCConnect succeeds. The laser-beam item builds three
 * full-screen guide pages, wires their Next/Previous buttons to the P1–P3 handlers and their Load
 * events to the text-filling handlers below, and uses Reloadcounter to choose between showing the
 * first page and jumping straight through P3buttonNext_Click.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ObdaNor;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using System.Threading;
using System.Resources;

namespace ObdaNor
{
    public partial class DriverForm : Form
    {
        #region Calibration :
        /// <summary>
        /// Runs on the manual-calibration menu item. The mask, checkboxes and cursor are changed
        /// before the form is built, and the state flags are set only after it is shown and sized,
        /// immediately before doCalibration. CalibrationForm_FormClosed reverses each of these
        /// steps.
        /// </summary>
        private void Menu_CalibrationManual_Click(object sender, EventArgs e)
        {
            ManualCalibrationReduceMask();
            checkbackground.Checked = false;
            checkBoxDriver.Checked = false;
            // Looks for a window by a fixed title first and falls back to this.AppName.
            // CalibrationForm_FormClosed repeats the same lookup and sends a paired message value.
            IntPtr txttemp = Win32Api.FindWindow(null, "LightPenIII");
            if (txttemp == IntPtr.Zero) txttemp = Win32Api.FindWindow(null, this.AppName);
            Win32Api.SendMessage(txttemp, 0x8016, IntPtr.Zero, IntPtr.Zero);
            Cursor.Hide();

            // Every click creates a new form, four picture boxes and a tween object, replacing
            // whatever these fields held before.
            CalibrationForm = new Form();
            target = new PictureBox();
            target2 = new PictureBox();
            target3 = new PictureBox();
            target4 = new PictureBox();
            tween1 = new TweenLibrary();

            // Primary-screen size is kept in fields and combined with calibrationMargin below to
            // place the targets.
            screenWidth = Screen.PrimaryScreen.Bounds.Width;
            screenHeight = Screen.PrimaryScreen.Bounds.Height;

            CalibrationForm.WindowState = FormWindowState.Maximized;
            CalibrationForm.FormBorderStyle = FormBorderStyle.None;
            // The four embedded PNG streams stay open after the Bitmaps are built, because a GDI+
            // Bitmap created from a stream needs that stream for its lifetime. All eight objects
            // are released in the Disposed handler attached further down.
            Assembly MyAssembly1 = Assembly.GetExecutingAssembly();
            Stream myStream1 = MyAssembly1.GetManifestResourceStream("ObdaNor.Res.ins-ico-calibrate-p.png");
            Bitmap img1 = new Bitmap(myStream1);
            Assembly MyAssembly2 = Assembly.GetExecutingAssembly();
            Stream myStream2 = MyAssembly2.GetManifestResourceStream("ObdaNor.Res.ins-ico-calibrate-n.png");
            Bitmap img2 = new Bitmap(myStream2);
            Assembly MyAssembly3 = Assembly.GetExecutingAssembly();
            Stream myStream3 = MyAssembly3.GetManifestResourceStream("ObdaNor.Res.ins-stp-touch.png");
            Assembly MyAssembly4 = Assembly.GetExecutingAssembly();
            Stream myStream4 = MyAssembly4.GetManifestResourceStream("ObdaNor.Res.ins-stp-pen.png");
            Bitmap img = new Bitmap(myStream3);
            Bitmap img4 = new Bitmap(myStream4);
            // The scale is 0.7 when either axis is small and 1.0 otherwise. For example, 1024x600
            // gives 0.7 because the height is at most 600, and 1920x1080 gives 1.0. With 0.7, a
            // 100x100 image becomes a 70x70 box.
            float scale = 0;
            if (Screen.PrimaryScreen.Bounds.Width <= 800 || Screen.PrimaryScreen.Bounds.Height <= 600) scale = 0.7f;
            else scale = 1.0f;

            // target and target4 both show img1, target3 shows img2, and target2 shows the pen or
            // touch image depending on PenMode.
            target.Height = (int)(img1.Size.Height * scale);
            target.Width = (int)(img1.Size.Width * scale);
            target.SizeMode = PictureBoxSizeMode.StretchImage; //SizeMode使用StretchImage模式，且在屬性視窗調整Height與Width，這時Height與Width是直接顯示在控制項內
            target.Image = img1;

            // A PenMode of 1 selects the pen instruction image; any other value selects the touch
            // image.
            if (PenMode == 1)
            {
                target2.Height = (int)(img4.Size.Height * scale);
                target2.Width = (int)(img4.Size.Width * scale);
                target2.SizeMode = PictureBoxSizeMode.StretchImage; //SizeMode使用StretchImage模式，且在屬性視窗調整Height與Width，這時Height與Width是直接顯示在控制項內
                target2.Image = img4;
            }
            else
            {
                target2.Height = (int)(img.Size.Height * scale);
                target2.Width = (int)(img.Size.Width * scale);
                target2.SizeMode = PictureBoxSizeMode.StretchImage; //SizeMode使用StretchImage模式，且在屬性視窗調整Height與Width，這時Height與Width是直接顯示在控制項內
                target2.Image = img;

            }

            target3.Height = (int)(img2.Size.Height * scale);
            target3.Width = (int)(img2.Size.Width * scale);
            target3.SizeMode = PictureBoxSizeMode.StretchImage; //SizeMode使用StretchImage模式，且在屬性視窗調整Height與Width，這時Height與Width是直接顯示在控制項內
            target3.Image = img2;

            target4.Height = (int)(img1.Size.Height * scale);
            target4.Width = (int)(img1.Size.Width * scale);
            target4.SizeMode = PictureBoxSizeMode.StretchImage; //SizeMode使用StretchImage模式，且在屬性視窗調整Height與Width，這時Height與Width是直接顯示在控制項內
            target4.Image = img1;


            // Only target and target2 get a transparent background, and only those two are added
            // to the form here.
            target.BackColor = System.Drawing.Color.Transparent;
            target2.BackColor = System.Drawing.Color.Transparent;

            // The form background is a mid grey (128,128,128).
            CalibrationForm.BackColor = System.Drawing.Color.FromArgb(128, 128, 128);

            // Centres target on the point (screenWidth*calibrationMargin,
            // screenHeight*calibrationMargin). For example, if calibrationMargin were 0.1 on a
            // 1920-wide screen with a 60-wide target, X = 192 - 30 = 162. target2 is then offset
            // two target widths to the right of target's top-left corner and one target height
            // down.
            target.Location = new System.Drawing.Point((int)(screenWidth * calibrationMargin) - target.Width / 2, (int)(screenHeight * calibrationMargin) - target.Height / 2);
            target2.Location = new System.Drawing.Point(target.Location.X + 2 * target.Width, target.Location.Y + target.Height);

            DisplayText = new System.Windows.Forms.Label();
            DisplayText.AutoSize = true;
            // ChangeFontSize is given the label's current font and 12.
            DisplayText.Font = ChangeFontSize(DisplayText.Font, 12);
            // When ModuleCalibration is set, a fixed English instruction is shown; otherwise the
            // localized Msg_Calibration is used.
            if (ModuleCalibration)
                DisplayText.Text = "<Device Calibration>:Please use the Light Pen to touch the target marks on the screen.";
            else
                DisplayText.Text = this.Msg_Calibration;

            if (RTLactive)
            {
                DisplayText.RightToLeft = RightToLeft.Yes;
            }

            // The width is estimated as the character count times the font height. The label
            // shares target's X and is centred vertically on the screen.
            DisplayText.Width = DisplayText.Text.Length * DisplayText.Font.Height;
            DisplayText.Location = new System.Drawing.Point((int)(screenWidth * calibrationMargin) - target.Width / 2, (int)(screenHeight / 2 - DisplayText.Size.Height / 2));
            CalibrationForm.Controls.Add(DisplayText);

            CalibrationForm.Controls.Add(target);
            CalibrationForm.Controls.Add(target2);
            // FormClosed is the hook that restores driver, cursor and mask state; the Paint
            // handler is raised by the form itself.
            CalibrationForm.KeyDown += new KeyEventHandler(CalibrationForm_KeyDown);
            CalibrationForm.Paint += new PaintEventHandler(CalibrationForm_Paint); //Call CalibrationForm_Paint By his self
            CalibrationForm.FormClosed += new FormClosedEventHandler(CalibrationForm_FormClosed);
            // Disposing the form frees each Bitmap before its source stream, so no image outlives
            // the stream it reads from.
            CalibrationForm.Disposed += (s, ev) =>
            {
                img1.Dispose(); img2.Dispose(); img.Dispose(); img4.Dispose();
                myStream1.Dispose(); myStream2.Dispose(); myStream3.Dispose(); myStream4.Dispose();
            };
            // TopMost is set after Show. The form is then moved to (0,0) and sized to the working
            // area of the screen that holds it.
            CalibrationForm.Show();
            CalibrationForm.TopMost = true;
            //全螢幕
            Rectangle workingArea = new Rectangle();
            workingArea = Screen.GetWorkingArea(CalibrationForm);
            CalibrationForm.Left = 0;
            CalibrationForm.Top = 0;
            CalibrationForm.Size = new System.Drawing.Size(workingArea.Width, workingArea.Height);
            // These flags are set just before doCalibration runs. FormClosed resets them to false,
            // false and 0.
            IntoCalibration = true;
            cursorControl = false;
            calibrationState = 1;
            doCalibration();
        }

        /// <summary>
        /// Restores state after the calibration form closes. If processindex is 14,
        /// buttonInstallCancel_Click first runs with null arguments. Then the checkboxes are
        /// re-checked, the paired message is sent to the same window lookup, and the cursor and
        /// mask are restored.
        /// </summary>
        private void CalibrationForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (processindex == 14)
            {
                buttonInstallCancel_Click(null, null);
            }
            checkBoxDriver.Checked = true;
            // checkBoxLensCom is re-checked here even though the opening handler did not clear it.
            checkBoxLensCom.Checked = true;
            IntPtr txttemp = Win32Api.FindWindow(null, "LightPenIII");
            if (txttemp == IntPtr.Zero) txttemp = Win32Api.FindWindow(null, this.AppName);
            Win32Api.SendMessage(txttemp, 0x8017, IntPtr.Zero, IntPtr.Zero);
            Cursor.Show();
            ManualCalibrationReLoadMask();
            cursorControl = false;
            IntoCalibration = false;

            // SwitchPenTouchMode always runs. When PenMode is 1, SwitchDefaultTouchMode runs after
            // it. StartHID follows, and calibrationState is cleared last.
            SwitchPenTouchMode();
            if (PenMode == 1)
                SwitchDefaultTouchMode();
            StartHID();
            calibrationState = 0;
        }
        #endregion
        #region 仅进行挡光区域移除 将进入 挡光区域移除
        /// <summary>
        /// Manual mask entry. Region gain, background and driver are turned off, touch is switched
        /// on and IR is opened before the camera connection is tried.
        /// </summary>
        private void manualMaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            checkBoxRegionGain.Checked = false;
            checkbackground.Checked = false;
            // LaserONflag stores whatever TouchFunctionONOFF(true) returns.
            LaserONflag = TouchFunctionONOFF(true);
            checkBoxDriver.Checked = false;
            IRopen();
            // A nonzero ManualMaskFlag leaves DarkType unchanged. When it is 0, DarkType is
            // cleared and the UI thread sleeps 150 ms before UVCConnect is called.
            if (this.ManualMaskFlag != 0)
            {
            }
            else
            {
                this.DarkType = false;
                System.Threading.Thread.Sleep(150);
            }
            // The mask flags are set and ManualMask is called only when UVCConnect returns true.
            // If it returns false, the options turned off above stay off.
            if (UVCConnect())
            {
                ManualMaskState = true;
                checkBox1.Checked = false;
                checkBoxLensCom.Checked = false;
                MaskSetingMode = true;
                checkBox3.Checked = true;
                ManualMask();
            }
        }
        #endregion
        #region Calibration UI:
        //Laser Beam Adjustment
        private void Menu_LaserBeam_Adjust_Click(object sender, EventArgs e)
        {
            // The screen size is held as float so that the 0.5 multiplications below keep their
            // fraction until the int cast.
            float ScreenWidth;
            float ScreenHeight;

            // With Reloadcounter at 0, the three pages are built and the guidance page is shown.
            // Any other value sets initialPage, resets the counter, writes flash, rebuilds the
            // pages and enters through P3buttonNext_Click without showing a page.
            if (Reloadcounter == 0)
            {
                ScreenWidth = Screen.PrimaryScreen.Bounds.Width;
                ScreenHeight = Screen.PrimaryScreen.Bounds.Height;
                notifyIcon1.ContextMenuStrip.Enabled = false;
                b_IsPreviewOn = true;
                // New page forms replace the old fields each time, so their handlers are attached
                // only to the fresh instances.
                guidancePageDialog = new GuidanceForm();
                guidancePageDialog.Top = 0;
                guidancePageDialog.WindowState = FormWindowState.Maximized;
                guidancePageDialog.Owner = this;
                guidancePageDialog.TopMost = true;
                guidancePageDialog.buttonNext.Click += new System.EventHandler(P1buttonNext_Click);
                guidancePageDialog.KeyDown += new KeyEventHandler(guidancePageDialog_KeyDown);
                guidancePageDialog.Load += new System.EventHandler(guidancePageDialog_Load);
                // The X formula reduces to W/2 - w/2. For example, W=1920 with an 800-wide panel
                // gives 1920 - (960 + 400) = 560. labelExit is centred the same way and placed 20
                // px below the panel; panel widths and heights use integer division when halved.
                guidancePageDialog.panelguide.Location = new System.Drawing.Point((int)(ScreenWidth - (ScreenWidth * 0.5 + guidancePageDialog.panelguide.Width / 2)), (int)(ScreenHeight - (ScreenHeight * 0.5 + guidancePageDialog.panelguide.Height / 2)));
                guidancePageDialog.labelExit.Location = new System.Drawing.Point((int)(ScreenWidth - (ScreenWidth * 0.5 + guidancePageDialog.labelExit.Width / 2)), guidancePageDialog.panelguide.Location.Y + guidancePageDialog.panelguide.Height + 20);
                adjustPageDialog = new HaloLaserBeamForm();
                adjustPageDialog.Top = 0;
                adjustPageDialog.WindowState = FormWindowState.Maximized;
                adjustPageDialog.Owner = this;
                adjustPageDialog.TopMost = true;
                adjustPageDialog.buttonprevious.Click += new System.EventHandler(P2buttonprevious_Click);
                adjustPageDialog.buttonNext.Click += new System.EventHandler(P2buttonNext_Click);
                adjustPageDialog.KeyDown += new KeyEventHandler(adjustPageDialog_KeyDown);
                adjustPageDialog.Load += new System.EventHandler(adjustPageDialog_Load);
                adjustPageDialog.panelguide.Location = new System.Drawing.Point((int)(ScreenWidth - (ScreenWidth * 0.5 + adjustPageDialog.panelguide.Width / 2)), (int)(ScreenHeight - (ScreenHeight * 0.5 + adjustPageDialog.panelguide.Height / 2)));
                adjustPageDialog.labelExit.Location = new System.Drawing.Point((int)(ScreenWidth - (ScreenWidth * 0.5 + adjustPageDialog.labelExit.Width / 2)), adjustPageDialog.panelguide.Location.Y + adjustPageDialog.panelguide.Height + 20);
                haloPageDialog = new Page3Form();
                haloPageDialog.Top = 0;
                haloPageDialog.WindowState = FormWindowState.Maximized;
                haloPageDialog.Owner = this;
                haloPageDialog.TopMost = true;
                haloPageDialog.buttonprevious.Click += new System.EventHandler(P3buttonprevious_Click);
                haloPageDialog.buttonNext.Click += new System.EventHandler(P3buttonNext_Click);
                haloPageDialog.KeyDown += new KeyEventHandler(haloPageDialog_KeyDown);
                haloPageDialog.Load += new System.EventHandler(haloPageDialog_Load);
                haloPageDialog.panelguide.Location = new System.Drawing.Point((int)(ScreenWidth - (ScreenWidth * 0.5 + haloPageDialog.panelguide.Width / 2)), (int)(ScreenHeight - (ScreenHeight * 0.5 + haloPageDialog.panelguide.Height / 2)));
                haloPageDialog.labelExit.Location = new System.Drawing.Point((int)(ScreenWidth - (ScreenWidth * 0.5 + haloPageDialog.labelExit.Width / 2)), haloPageDialog.panelguide.Location.Y + haloPageDialog.panelguide.Height + 20);
                notifyIcon1.ContextMenuStrip.Enabled = false;
                IntoCalibration = true;
                cursorControl = false;
                guidancePageDialog.Show();
            }
            else
            {
                // A Reloadcounter of 1 maps to initialPage 4 and 2 maps to 5. Any other nonzero
                // value leaves initialPage unchanged.
                if (Reloadcounter == 1) { initialPage = 4; }
                else if (Reloadcounter == 2) { initialPage = 5; }
                Reloadcounter = 0;
                // Flash is written with null arguments before the pages are rebuilt.
                btn_writeFlash_Click(null, null);
                ScreenWidth = Screen.PrimaryScreen.Bounds.Width;
                ScreenHeight = Screen.PrimaryScreen.Bounds.Height;
                notifyIcon1.ContextMenuStrip.Enabled = false;
                b_IsPreviewOn = true;
                guidancePageDialog = new GuidanceForm();
                guidancePageDialog.Top = 0;
                guidancePageDialog.WindowState = FormWindowState.Maximized;
                guidancePageDialog.Owner = this;
                guidancePageDialog.TopMost = true;
                guidancePageDialog.buttonNext.Click += new System.EventHandler(P1buttonNext_Click);
                guidancePageDialog.KeyDown += new KeyEventHandler(guidancePageDialog_KeyDown);
                guidancePageDialog.Load += new System.EventHandler(guidancePageDialog_Load);
                guidancePageDialog.panelguide.Location = new System.Drawing.Point((int)(ScreenWidth - (ScreenWidth * 0.5 + guidancePageDialog.panelguide.Width / 2)), (int)(ScreenHeight - (ScreenHeight * 0.5 + guidancePageDialog.panelguide.Height / 2)));
                guidancePageDialog.labelExit.Location = new System.Drawing.Point((int)(ScreenWidth - (ScreenWidth * 0.5 + guidancePageDialog.labelExit.Width / 2)), guidancePageDialog.panelguide.Location.Y + guidancePageDialog.panelguide.Height + 20);
                adjustPageDialog = new HaloLaserBeamForm();
                adjustPageDialog.Top = 0;
                adjustPageDialog.WindowState = FormWindowState.Maximized;
                adjustPageDialog.Owner = this;
                adjustPageDialog.TopMost = true;
                adjustPageDialog.buttonprevious.Click += new System.EventHandler(P2buttonprevious_Click);
                adjustPageDialog.buttonNext.Click += new System.EventHandler(P2buttonNext_Click);
                adjustPageDialog.KeyDown += new KeyEventHandler(adjustPageDialog_KeyDown);
                adjustPageDialog.Load += new System.EventHandler(adjustPageDialog_Load);
                adjustPageDialog.panelguide.Location = new System.Drawing.Point((int)(ScreenWidth - (ScreenWidth * 0.5 + adjustPageDialog.panelguide.Width / 2)), (int)(ScreenHeight - (ScreenHeight * 0.5 + adjustPageDialog.panelguide.Height / 2)));
                adjustPageDialog.labelExit.Location = new System.Drawing.Point((int)(ScreenWidth - (ScreenWidth * 0.5 + adjustPageDialog.labelExit.Width / 2)), adjustPageDialog.panelguide.Location.Y + adjustPageDialog.panelguide.Height + 20);
                haloPageDialog = new Page3Form();
                haloPageDialog.Top = 0;
                haloPageDialog.WindowState = FormWindowState.Maximized;
                haloPageDialog.Owner = this;
                haloPageDialog.TopMost = true;
                haloPageDialog.buttonprevious.Click += new System.EventHandler(P3buttonprevious_Click);
                haloPageDialog.buttonNext.Click += new System.EventHandler(P3buttonNext_Click);
                haloPageDialog.KeyDown += new KeyEventHandler(haloPageDialog_KeyDown);
                haloPageDialog.Load += new System.EventHandler(haloPageDialog_Load);
                haloPageDialog.panelguide.Location = new System.Drawing.Point((int)(ScreenWidth - (ScreenWidth * 0.5 + haloPageDialog.panelguide.Width / 2)), (int)(ScreenHeight - (ScreenHeight * 0.5 + haloPageDialog.panelguide.Height / 2)));
                haloPageDialog.labelExit.Location = new System.Drawing.Point((int)(ScreenWidth - (ScreenWidth * 0.5 + haloPageDialog.labelExit.Width / 2)), haloPageDialog.panelguide.Location.Y + haloPageDialog.panelguide.Height + 20);
                notifyIcon1.ContextMenuStrip.Enabled = false;
                IntoCalibration = true;
                cursorControl = false;
                // This path skips guidancePageDialog.Show and calls the third page's Next handler
                // directly with null arguments.
                P3buttonNext_Click(null, null);
            }
        }
        //Halo Laser Beam Adjustment Page
        private void haloPageDialog_Load(object sender, EventArgs e)
        {
            haloPageDialog.buttonNext.Text = this.PageDownMsg;
            haloPageDialog.labelExit.Text = this.LaserExitMsg;

            haloPageDialog.buttonNext.Font = new Font("Arial Unicode MS", 10.0F, System.Drawing.FontStyle.Regular);

            haloPageDialog.buttonprevious.Text = this.PageUPMsg;
            haloPageDialog.buttonprevious.Font = new Font("Arial Unicode MS", 10.0F, System.Drawing.FontStyle.Regular);


            // The halo page reuses the second page's CC and C messages.
            haloPageDialog.labelP3CC.Text = this.LaserP2CCMsg;
            haloPageDialog.labelP3C.Text = this.LaserP2CMsg;



            haloPageDialog.labelP3HE.Text = this.LaserP3halo;
            haloPageDialog.labelP3NH.Text = this.LaserP3haloNo;
            haloPageDialog.labelP3GA.Text = this.LaserP3haloGood;
        }

        //Adjust Laser Beam Page
        private void adjustPageDialog_Load(object sender, EventArgs e)
        {
            adjustPageDialog.buttonNext.Text = this.PageDownMsg;
            adjustPageDialog.labelExit.Text = this.LaserExitMsg;

            adjustPageDialog.buttonNext.Font = new Font("Arial Unicode MS", 10.0F, System.Drawing.FontStyle.Regular);

            adjustPageDialog.buttonprevious.Text = this.PageUPMsg;
            adjustPageDialog.buttonprevious.Font = new Font("Arial Unicode MS", 10.0F, System.Drawing.FontStyle.Regular);


            adjustPageDialog.labelP2Left1.Text = this.LaserP2toohighMsg;
            adjustPageDialog.labelP2Left2.Text = this.LaserP2toolowMsg;
            adjustPageDialog.labelP2M1.Text = this.LaserP2CCMsg;
            adjustPageDialog.labelP2M2.Text = this.LaserP2CMsg;
            adjustPageDialog.labelP2R1.Text = this.LaserP2ACCMsg;
            adjustPageDialog.labelP2R3.Text = this.LaserP2ACCMsg2;
            adjustPageDialog.labelP2R2.Text = this.LaserP2GoodMsg;
            adjustPageDialog.label1.Text = this.LaserP2ScrewMsg;
        }

        //GuidancePage Local Setting
        private void guidancePageDialog_Load(object sender, EventArgs e)
        {
            guidancePageDialog.buttonNext.Text = this.PageDownMsg;
            guidancePageDialog.labelExit.Text = this.LaserExitMsg;
            guidancePageDialog.labelP1Left.Text = LaserP1PurposeMsg;
            guidancePageDialog.labelP1Right.Text = LaserP1DirectionMsg;

            guidancePageDialog.buttonNext.Font = new Font("Arial Unicode MS", 10.0F, System.Drawing.FontStyle.Regular);
        }

        #endregion
    }
}
