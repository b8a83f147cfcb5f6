/*
 * Runs the laser-alignment screen at the end of a chain of calibration page dialogs, along with
 * the keyboard and button handlers that move between those pages. P3buttonNext_Click builds a
 * full-screen, borderless laser dialog with edge target images, bar labels and guidance text, then
 * shows it and starts a 500 ms timer. Each timer tick asks the HID device for a grey-scale image
 * in 64×64-pixel tiles, stitches and crops the tiles, and hands the result to picSizeChanged and
 * DoCapture. The laser dialog has two views, chosen by Page5flag: the "R" bar targets first, then
 * the "L" ones. Next and Previous swap the views, and the Paint handler reads the same flag to
 * decide which bar names to draw beside the mask outline. Escape on any of the dialogs closes and
 * disposes all three page dialogs, clears IntoCalibration, restores cursorControl and calls
 * TouchFunctionONMenuItem_Click.
 */
using System;
using System.IO;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using System.Management;
using System.Security.Principal;
using AForge.Controls;
using AForge.Video;
using AForge.Video.DirectShow;
using Microsoft.Win32;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace ObdaNor
{
    public partial class DriverForm : Form
    {
        /// <summary>
        /// Builds a new laser dialog on every call and lays out every control from
        /// screenWidth/screenHeight. It then attaches the event handlers, shows the dialog
        /// maximized, flushes the HID queue and starts the image timer, in that order.
        /// </summary>
        private void P3buttonNext_Click(object sender, EventArgs e)
        {
            b_IsPreviewOn = true;
            laseradjustDialog = new LaserBeamForm();

            Rectangle result = new Rectangle();
            // falg is false and is not changed in this method, so both `falg == true` branches are
            // skipped and the primary screen's size is used.
            bool falg = false;

            laseradjustDialog.TopMost = true;
            IntoCalibration = true;
            cursorControl = false;
            target = new PictureBox();
            target2 = new PictureBox();
            target3 = new PictureBox();
            target4 = new PictureBox();
            target5 = new PictureBox();
            target6 = new PictureBox();
            if (falg == true)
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
                // Every position computed below comes from these two values. The worked numbers in
                // the following comments assume a 1920×1080 primary screen.
                screenWidth = Screen.PrimaryScreen.Bounds.Width;
                screenHeight = Screen.PrimaryScreen.Bounds.Height;
            }

            laseradjustDialog.WindowState = FormWindowState.Normal;
            laseradjustDialog.FormBorderStyle = FormBorderStyle.None;

            // Each bitmap comes from an embedded PNG in this assembly. A wrong resource name makes
            // GetManifestResourceStream return null, and the Bitmap constructor then throws.
            var thisExe = System.Reflection.Assembly.GetExecutingAssembly();

            System.IO.Stream file5 = thisExe.GetManifestResourceStream("ObdaNor.Res.targrt10x50.png");
            Bitmap resultUpLeft = new Bitmap(file5);

            System.IO.Stream file6 = thisExe.GetManifestResourceStream("ObdaNor.Res.targrt50x50left.png");
            Bitmap resultUpRight = new Bitmap(file6);

            System.IO.Stream file7 = thisExe.GetManifestResourceStream("ObdaNor.Res.targrt50x50right.png");
            Bitmap resultdoRight = new Bitmap(file7);

            System.IO.Stream file8 = thisExe.GetManifestResourceStream("ObdaNor.Res.targrt50x10.png");
            Bitmap resultMask = new Bitmap(file8);

            System.IO.Stream file9 = thisExe.GetManifestResourceStream("ObdaNor.Res.targrt10x50-2.png");
            Bitmap resultMask2 = new Bitmap(file9);

            System.IO.Stream file11 = thisExe.GetManifestResourceStream("ObdaNor.Res.LaserBeamBar.png");
            Bitmap resultBeamDown = new Bitmap(file11);

            // Each target PictureBox is sized to exactly its image, so the insets below put the
            // image flush against the screen edges. target5 and target6 share the same resultMask
            // bitmap.
            target.Height = resultMask2.Size.Height;
            target.Width = resultMask2.Size.Width;
            target.Image = resultMask2;

            target2.Height = resultUpLeft.Size.Height;
            target2.Width = resultUpLeft.Size.Width;
            target2.Image = resultUpLeft;

            target3.Height = resultUpRight.Size.Height;
            target3.Width = resultUpRight.Size.Width;
            target3.Image = resultUpRight;

            target4.Height = resultdoRight.Size.Height;
            target4.Width = resultdoRight.Size.Width;
            target4.Image = resultdoRight;

            target5.Height = resultMask.Size.Height;
            target5.Width = resultMask.Size.Width;
            target5.Image = resultMask;

            target6.Height = resultMask.Size.Height;
            target6.Width = resultMask.Size.Width;
            target6.Image = resultMask;

            // Corner placement: target sits top-left (20 px down), target2 top-right, target3
            // bottom-left and target4 bottom-right. Each is inset by its own size so it stays
            // fully on screen, e.g. a 50-px-wide target2 lands at X = 1920 - 50 = 1870.
            target.Location = new Point(0, 20);
            target2.Location = new Point((int)(screenWidth - target2.Width), 20);
            target3.Location = new Point(0, (int)(screenHeight - target3.Height));
            target4.Location = new Point((int)(screenWidth - target4.Width), (int)(screenHeight - target4.Height));

            // X = W - (W·f + w/2) puts the image's centre at (1 - f)·W on the bottom edge. Without
            // MaskCeiling only target5 is placed, centred: 1920 - (960 + 25) = 935 for a 50-px
            // image. With MaskCeiling, target5 is centred at 32% (X = 589) and target6 at 68% (X =
            // 1280); both use target5's size because they share one bitmap.
            if (MaskCeiling == false)
            {
                target5.Location = new Point((int)(screenWidth - ((screenWidth * 0.5) + (target5.Width / 2))), (int)(screenHeight - target5.Height));
            }
            else
            {
                target5.Location = new Point((int)(screenWidth - ((screenWidth * 0.68) + (target5.Width / 2))), (int)(screenHeight - target5.Height));
                target6.Location = new Point((int)(screenWidth - ((screenWidth * 0.32) + (target5.Width / 2))), (int)(screenHeight - target5.Height));
            }

            // The preview is fixed at 752×480. Its X puts its centre at 60% of the width and its Y
            // centres it vertically: X = 1920 - (768 + 376) = 776, Y = 1080 - (540 + 240) = 300.
            // btn_Next_Click moves it to 40% and btn_Previous_Click moves it back.
            laseradjustDialog.pictureBoxLaser.Size = new Size(752, 480);
            laseradjustDialog.pictureBoxLaser.Location = new Point((int)(screenWidth - ((screenWidth * 0.4) + (laseradjustDialog.pictureBoxLaser.Width / 2))), (int)(screenHeight - ((screenHeight * 0.5) + (laseradjustDialog.pictureBoxLaser.Height / 2))));
            laseradjustDialog.pictureBoxBar.Image = resultBeamDown;
            // The bar image is centred horizontally with its top at 5% of the height (54 px on
            // 1080). The guidance box goes to the bar's left, with a gap of 7/8 of the guidance
            // box's own width, and its top at 10% of the height less half the bar height.
            laseradjustDialog.pictureBoxBar.Location = new Point((int)(screenWidth - ((screenWidth * 0.5) + (laseradjustDialog.pictureBoxBar.Width / 2))), (int)(screenHeight - (screenHeight * 0.95)));
            laseradjustDialog.pictureBoxGuidance.Location = new Point(laseradjustDialog.pictureBoxBar.Location.X - laseradjustDialog.pictureBoxGuidance.Width - (laseradjustDialog.pictureBoxGuidance.Width * 7) / 8, (int)(screenHeight - ((screenHeight * 0.9) + (laseradjustDialog.pictureBoxBar.Height / 2))));

            // richText1 (richMsg1) belongs to this view and richText2 (richMsg2) to the other.
            // Both start 30 px under the guidance box, and the Next/Previous handlers move and
            // toggle them whenever the guidance box moves. RTLactive switches both to
            // right-to-left reading order.
            richText1 = new Label();
            richText1.AutoSize = true;
            richText1.Font = new Font("Arial Unicode MS", 10, FontStyle.Regular);
            richText1.Text = richMsg1;
            if (RTLactive)
            {
                richText1.RightToLeft = RightToLeft.Yes;
            }
            richText1.Width = 196;
            richText1.Location = new Point(laseradjustDialog.pictureBoxGuidance.Location.X, laseradjustDialog.pictureBoxGuidance.Location.Y + laseradjustDialog.pictureBoxGuidance.Height + 30);
            laseradjustDialog.Controls.Add(richText1);

            richText2 = new Label();
            richText2.AutoSize = true;
            richText2.Font = new Font("Arial Unicode MS", 10, FontStyle.Regular);
            richText2.Text = richMsg2;
            if (RTLactive)
            {
                richText2.RightToLeft = RightToLeft.Yes;
            }
            richText2.Width = 196;
            richText2.Location = new Point(laseradjustDialog.pictureBoxGuidance.Location.X, laseradjustDialog.pictureBoxGuidance.Location.Y + laseradjustDialog.pictureBoxGuidance.Height + 30);
            laseradjustDialog.Controls.Add(richText2);

            // groupBox1 is centred horizontally under the preview, separated from it by a third of
            // groupBox1's height plus 5 px. btn_Exit is placed exactly over btn_Next and is hidden
            // further down, so Next is the button the user sees. labelExit sits 5 px under the
            // preview's left edge.
            laseradjustDialog.groupBox1.Location = new Point((int)(screenWidth - ((screenWidth * 0.5) + (laseradjustDialog.groupBox1.Width / 2))), laseradjustDialog.pictureBoxLaser.Location.Y + laseradjustDialog.pictureBoxLaser.Height + (laseradjustDialog.groupBox1.Height / 3 + 5));
            laseradjustDialog.btn_Exit.Location = new Point(laseradjustDialog.btn_Next.Location.X, laseradjustDialog.btn_Next.Location.Y);
            laseradjustDialog.labelExit.Location = new Point(laseradjustDialog.pictureBoxLaser.Location.X, laseradjustDialog.pictureBoxLaser.Location.Y + laseradjustDialog.pictureBoxLaser.Height + 5);

            // Six double-size labels name the bar targets. DisplayTextA, B and CF ("L") go with
            // target, target3 and target5; DisplayTextD, E and CF2 ("R") go with target2, target4
            // and target6. Width is set to characters × font height, and DisplayTextD's and
            // DisplayTextE's positions read it. CF's Y is twice its height above the bottom edge.
            DisplayTextCF = new System.Windows.Forms.Label();
            DisplayTextCF.AutoSize = true;
            DisplayTextCF.Font = ChangeFontSize(DisplayTextCF.Font, DisplayTextCF.Font.Size * 2);
            DisplayTextCF.Text = "bar L3";
            DisplayTextCF.Width = (DisplayTextCF.Text.Length) * (DisplayTextCF.Font.Height);
            DisplayTextCF.Location = new System.Drawing.Point(target5.Location.X, (int)screenHeight - (DisplayTextCF.Height * 2));
            laseradjustDialog.Controls.Add(DisplayTextCF);

            DisplayTextA = new System.Windows.Forms.Label();
            DisplayTextA.AutoSize = true;
            DisplayTextA.Font = ChangeFontSize(DisplayTextA.Font, DisplayTextA.Font.Size * 2);
            DisplayTextA.Text = "bar L1";
            DisplayTextA.Width = (DisplayTextA.Text.Length) * (DisplayTextA.Font.Height);
            // DisplayTextA sits 10 px to the right of the top-left target, at half that target's
            // height.
            DisplayTextA.Location = new System.Drawing.Point(target.Width + 10, target.Height / 2);
            laseradjustDialog.Controls.Add(DisplayTextA);

            DisplayTextB = new System.Windows.Forms.Label();
            DisplayTextB.AutoSize = true;
            DisplayTextB.Font = ChangeFontSize(DisplayTextB.Font, DisplayTextB.Font.Size * 2);
            DisplayTextB.Text = "bar L2";
            DisplayTextB.Width = (DisplayTextB.Text.Length) * (DisplayTextB.Font.Height);
            // DisplayTextB reuses DisplayTextCF's Y, so both "L" labels near the bottom share one
            // baseline.
            DisplayTextB.Location = new System.Drawing.Point(target.Width + 80, DisplayTextCF.Location.Y);
            laseradjustDialog.Controls.Add(DisplayTextB);

            DisplayTextCF2 = new System.Windows.Forms.Label();
            DisplayTextCF2.AutoSize = true;
            DisplayTextCF2.Font = ChangeFontSize(DisplayTextCF2.Font, DisplayTextCF2.Font.Size * 2);
            DisplayTextCF2.Text = "bar R3";
            DisplayTextCF2.Width = (DisplayTextCF2.Text.Length) * (DisplayTextCF2.Font.Height);
            DisplayTextCF2.Location = new System.Drawing.Point(target6.Location.X, (int)screenHeight - (DisplayTextCF2.Height * 2));
            laseradjustDialog.Controls.Add(DisplayTextCF2);

            DisplayTextD = new System.Windows.Forms.Label();
            DisplayTextD.AutoSize = true;
            DisplayTextD.Font = ChangeFontSize(DisplayTextD.Font, DisplayTextD.Font.Size * 2);
            DisplayTextD.Text = "bar R1";
            DisplayTextD.Width = (DisplayTextD.Text.Length) * (DisplayTextD.Font.Height);
            // DisplayTextD's X is W - (2·Width/6 + 50): a third of its set width plus 50 px in
            // from the right edge. DisplayTextE is then placed half of D's width plus 30 px
            // further left, on CF2's baseline.
            DisplayTextD.Location = new System.Drawing.Point((int)(screenWidth - (((DisplayTextD.Width) * 2) / 6 + 50)), target2.Height / 2);
            laseradjustDialog.Controls.Add(DisplayTextD);

            DisplayTextE = new System.Windows.Forms.Label();
            DisplayTextE.AutoSize = true;
            DisplayTextE.Font = ChangeFontSize(DisplayTextE.Font, DisplayTextE.Font.Size * 2);
            DisplayTextE.Text = "bar R2";
            DisplayTextE.Width = (DisplayTextE.Text.Length) * (DisplayTextE.Font.Height);
            DisplayTextE.Location = new System.Drawing.Point(DisplayTextD.Location.X - DisplayTextD.Width / 2 - 30, DisplayTextCF2.Location.Y);
            laseradjustDialog.Controls.Add(DisplayTextE);

            // The targets are added after the labels. In a WinForms Controls collection, later
            // entries lie lower in the z-order, so any overlapping label is drawn over a target.
            laseradjustDialog.pictureBoxLaser.Size = new Size(752, 480);
            laseradjustDialog.Controls.Add(target);
            laseradjustDialog.Controls.Add(target2);
            laseradjustDialog.Controls.Add(target3);
            laseradjustDialog.Controls.Add(target4);
            laseradjustDialog.Controls.Add(target5);
            laseradjustDialog.Controls.Add(target6);
            // The Paint handler redraws the mask outline and bar names over the preview on every
            // repaint. The Refresh calls in the page handlers depend on this to update the labels.
            laseradjustDialog.pictureBoxLaser.Paint += pictureBoxLaser_Paint;

            // Handlers are attached before Show because Load is raised during the first Show.
            // Owner = this keeps the dialog above the main form and minimizes and closes it along
            // with that form.
            laseradjustDialog.FormClosed += new FormClosedEventHandler(laseradjustDialog_FormClosed);
            laseradjustDialog.KeyDown += new KeyEventHandler(laseradjustDialog_KeyDown);
            laseradjustDialog.btn_Exit.Click += new EventHandler(btn_Exit_Click);
            laseradjustDialog.btn_Previous.Click += new EventHandler(btn_Previous_Click);
            laseradjustDialog.btn_Next.Click += new EventHandler(btn_Next_Click);
            laseradjustDialog.Load += new EventHandler(laseradjustDialog_Load);
            laseradjustDialog.Owner = this;
            laseradjustDialog.Show();

            checkBox1.Checked = false;
            // falg is still false, so the else branch takes the working area of the screen that
            // holds the dialog and pins the dialog's left edge to 0.
            if (falg == true)
            {
                foreach (Screen screen in Screen.AllScreens)
                {
                    if (!screen.Primary)
                    {
                        laseradjustDialog.Left = Screen.PrimaryScreen.Bounds.Width;
                        result = Screen.GetWorkingArea(ImageCalibrationForm);
                    }
                }
            }
            else
            {
                result = Screen.GetWorkingArea(laseradjustDialog);
                laseradjustDialog.Left = 0;
            }
            // The dialog is first sized to that working area and then maximized.
            laseradjustDialog.Top = 0;
            laseradjustDialog.Size = new Size(result.Width, result.Height);
            laseradjustDialog.WindowState = FormWindowState.Maximized;

            laseradjustDialog.pictureBoxLaser.Visible = true;
            laseradjustDialog.btn_Exit.Visible = true;
            UpdatePhotoCalibration(true);

            // Discards input reports already queued on OpenHIDHandle, so the first tick's sequence
            // check starts from fresh reports. The timer is a Windows Forms timer, so its ticks
            // run on the UI thread every 500 ms.
            Win32Api.HidD_FlushQueue(OpenHIDHandle);
            laserbeamimagetimer = new System.Windows.Forms.Timer();
            laserbeamimagetimer.Tick += new EventHandler(laserbeamimagetimer_Tick);
            laserbeamimagetimer.Interval = 500;
            laserbeamimagetimer.Enabled = true;
            laserbeamimagetimer.Start();

            // The dialog opens on the "R" view. The "L" labels and targets and btn_Exit are hidden
            // here; btn_Next_Click shows the "L" set.
            DisplayTextA.Visible = false;
            DisplayTextB.Visible = false;
            DisplayTextCF.Visible = false;
            target.Visible = false;
            target3.Visible = false;
            target5.Visible = false;
            laseradjustDialog.btn_Exit.Visible = false;

            // The result of switching the touch function on is kept in LaserONflag.
            LaserONflag = TouchFunctionONOFF(true);

            // An initialPage of 5 jumps straight to the "L" view. btn_Previous_Click resets
            // initialPage to 0 when the user leaves for the halo page, so the next call of this
            // method starts on the "R" view.
            if (initialPage == 5)
            {
                btn_Next_Click(null, null);
            }
        }

        /// <summary>
        /// Escape (key value 27) on the laser dialog. A nonzero Reloadcounter is cleared and
        /// btn_writeFlash_Click runs first. The same teardown as the page dialogs' Escape handlers
        /// follows, and btn_Exit_Click runs last.
        /// </summary>
        private void laseradjustDialog_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 27)
            {
                if (Reloadcounter != 0)
                {
                    Reloadcounter = 0;
                    btn_writeFlash_Click(null, null);
                }
                notifyIcon1.ContextMenuStrip.Enabled = true;

                // Disposed forms cannot be shown again (Show throws ObjectDisposedException), so
                // after this teardown these three dialog instances are unusable.
                guidancePageDialog.Close();
                guidancePageDialog.Dispose();

                haloPageDialog.Close();
                haloPageDialog.Dispose();

                adjustPageDialog.Close();
                adjustPageDialog.Dispose();

                cursorControl = true;


                IntoCalibration = false;
                TouchFunctionONMenuItem_Click(null, null);
                btn_Exit_Click(null, null);
            }
        }
        /// <summary>
        /// From the "R" view (Page5flag false), switches to the "L" view. From the "L" view, where
        /// the button caption has become Menu_Exit's text, it exits through btn_Exit_Click.
        /// </summary>
        private void btn_Next_Click(object sender, EventArgs e)
        {
            if (Page5flag == false)
            {
                var thisExe = System.Reflection.Assembly.GetExecutingAssembly();
                System.IO.Stream file = thisExe.GetManifestResourceStream("ObdaNor.Res.LaserBeamBar2.png");
                Bitmap resultBeamUp = new Bitmap(file);

                // The old bar image is disposed only after the new one is assigned, so the
                // PictureBox never holds a disposed image.
                Image oldBar = laseradjustDialog.pictureBoxBar.Image;
                laseradjustDialog.pictureBoxBar.Image = resultBeamUp;
                if (oldBar != null) oldBar.Dispose();
                // The preview's centre moves to 40% of the width: X = 1920 - (1152 + 376) = 392.
                // labelExit follows it. The guidance box moves to the bar's right, half its own
                // width clear of the bar's right edge.
                laseradjustDialog.pictureBoxLaser.Location = new Point((int)(screenWidth - ((screenWidth * 0.6) + (laseradjustDialog.pictureBoxLaser.Width / 2))), (int)(screenHeight - ((screenHeight * 0.5) + (laseradjustDialog.pictureBoxLaser.Height / 2))));
                laseradjustDialog.labelExit.Location = new Point(laseradjustDialog.pictureBoxLaser.Location.X, laseradjustDialog.pictureBoxLaser.Location.Y + laseradjustDialog.pictureBoxLaser.Height + 5);
                laseradjustDialog.pictureBoxGuidance.Location = new Point(laseradjustDialog.pictureBoxBar.Location.X + laseradjustDialog.pictureBoxBar.Width + (laseradjustDialog.pictureBoxGuidance.Width) / 2, (int)(screenHeight - ((screenHeight * 0.9) + (laseradjustDialog.pictureBoxBar.Height / 2))));

                // Only richText2 is repositioned because richText1 is hidden on this view. The "R"
                // labels and targets are then hidden and the "L" ones shown.
                richText2.Location = new Point(laseradjustDialog.pictureBoxGuidance.Location.X, laseradjustDialog.pictureBoxGuidance.Location.Y + laseradjustDialog.pictureBoxGuidance.Height + 30);
                richText1.Visible = false;
                richText2.Visible = true;
                DisplayTextD.Visible = false;
                DisplayTextE.Visible = false;
                DisplayTextCF2.Visible = false;
                target2.Visible = false;
                target4.Visible = false;
                target6.Visible = false;

                DisplayTextA.Visible = true;
                DisplayTextB.Visible = true;
                DisplayTextCF.Visible = true;
                target.Visible = true;
                target3.Visible = true;
                target5.Visible = true;
                // Page5flag is set before Refresh so that the repaint draws the "L" names.
                Page5flag = true;

                laseradjustDialog.pictureBoxLaser.Refresh();
                laseradjustDialog.btn_Next.Text = Menu_Exit.Text;
            }
            else
            {
                btn_Exit_Click(null, null);
            }
        }

        /// <summary>
        /// From the "L" view, restores the "R" layout (the mirror of btn_Next_Click) and sets the
        /// caption back to PageDownMsg. From the "R" view, leaves the laser dialog for the halo
        /// page.
        /// </summary>
        private void btn_Previous_Click(object sender, EventArgs e)
        {
            if (Page5flag == true)
            {
                var thisExe = System.Reflection.Assembly.GetExecutingAssembly();
                System.IO.Stream file = thisExe.GetManifestResourceStream("ObdaNor.Res.LaserBeamBar.png");
                Bitmap resultBeamDown = new Bitmap(file);

                Image oldBar = laseradjustDialog.pictureBoxBar.Image;
                laseradjustDialog.pictureBoxBar.Image = resultBeamDown;
                if (oldBar != null) oldBar.Dispose();

                laseradjustDialog.pictureBoxLaser.Location = new Point((int)(screenWidth - ((screenWidth * 0.4) + (laseradjustDialog.pictureBoxLaser.Width / 2))), (int)(screenHeight - ((screenHeight * 0.5) + (laseradjustDialog.pictureBoxLaser.Height / 2))));
                laseradjustDialog.labelExit.Location = new Point(laseradjustDialog.pictureBoxLaser.Location.X, laseradjustDialog.pictureBoxLaser.Location.Y + laseradjustDialog.pictureBoxLaser.Height + 5);
                laseradjustDialog.pictureBoxGuidance.Location = new Point(laseradjustDialog.pictureBoxBar.Location.X - laseradjustDialog.pictureBoxGuidance.Width - (laseradjustDialog.pictureBoxGuidance.Width * 7) / 8, (int)(screenHeight - ((screenHeight * 0.9) + (laseradjustDialog.pictureBoxBar.Height / 2))));

                richText1.Visible = true;
                richText2.Visible = false;
                richText1.Location = new Point(laseradjustDialog.pictureBoxGuidance.Location.X, laseradjustDialog.pictureBoxGuidance.Location.Y + laseradjustDialog.pictureBoxGuidance.Height + 30);
                DisplayTextD.Visible = true;
                DisplayTextE.Visible = true;
                DisplayTextCF2.Visible = true;
                target2.Visible = true;
                target4.Visible = true;
                target6.Visible = true;

                DisplayTextA.Visible = false;
                DisplayTextB.Visible = false;
                DisplayTextCF.Visible = false;
                target.Visible = false;
                target3.Visible = false;
                target5.Visible = false;
                laseradjustDialog.btn_Next.Text = PageDownMsg;
                Page5flag = false;
                laseradjustDialog.pictureBoxLaser.Refresh();
            }
            else
            {
                // Clears the auto-jump so that reopening from the halo page starts on the "R"
                // view.
                if (initialPage == 5)
                {
                    initialPage = 0;
                }
                // The timer stops before the dialog is hidden, so no HID reads happen while the
                // halo page is up. The laser dialog is only hidden, not closed.
                laserbeamimagetimer.Enabled = false;
                laserbeamimagetimer.Stop();
                haloPageDialog.Show();
                laseradjustDialog.Visible = false;
                haloPageDialog.Visible = true;
            }
        }

        /// <summary>
        /// Escape on the halo page runs the same teardown as the laser dialog's Escape, without the
        /// flash write and btn_Exit_Click. It closes the dialog that is raising this event too.
        /// </summary>
        private void haloPageDialog_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 27)
            {
                notifyIcon1.ContextMenuStrip.Enabled = true;

                guidancePageDialog.Close();
                guidancePageDialog.Dispose();

                haloPageDialog.Close();
                haloPageDialog.Dispose();

                adjustPageDialog.Close();
                adjustPageDialog.Dispose();

                cursorControl = true;

                IntoCalibration = false;
                TouchFunctionONMenuItem_Click(null, null);
            }
        }

        /// <summary>
        /// Same Escape teardown as haloPageDialog_KeyDown, raised from the guidance page.
        /// </summary>
        private void guidancePageDialog_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 27)
            {
                notifyIcon1.ContextMenuStrip.Enabled = true;

                guidancePageDialog.Close();
                guidancePageDialog.Dispose();

                haloPageDialog.Close();
                haloPageDialog.Dispose();

                adjustPageDialog.Close();
                adjustPageDialog.Dispose();

                cursorControl = true;

                IntoCalibration = false;
                TouchFunctionONMenuItem_Click(null, null);
            }
        }

        /// <summary>
        /// Same Escape teardown as haloPageDialog_KeyDown, raised from the adjust page.
        /// </summary>
        private void adjustPageDialog_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 27)
            {
                notifyIcon1.ContextMenuStrip.Enabled = true;

                guidancePageDialog.Close();
                guidancePageDialog.Dispose();

                haloPageDialog.Close();
                haloPageDialog.Dispose();

                adjustPageDialog.Close();
                adjustPageDialog.Dispose();

                cursorControl = true;

                IntoCalibration = false;
                TouchFunctionONMenuItem_Click(null, null);
            }
        }

        private void P2buttonNext_Click(object sender, EventArgs e)
        {
            haloPageDialog.Show();
        }

        private void P3buttonprevious_Click(object sender, EventArgs e)
        {
            adjustPageDialog.Show();
            haloPageDialog.Visible = false;
            adjustPageDialog.Visible = true;
        }

        /// <summary>
        /// Net effect: the guidance page ends up visible and the adjust page hidden.
        /// </summary>
        private void P2buttonprevious_Click(object sender, EventArgs e)
        {
            adjustPageDialog.Show();
            guidancePageDialog.Visible = true;
            adjustPageDialog.Visible = false;
        }

        private void P1buttonNext_Click(object sender, EventArgs e)
        {
            adjustPageDialog.Show();
        }

        /// <summary>
        /// Runs during the first Show in P3buttonNext_Click. It fills button and label captions
        /// from the localized string fields; btn_Next's caption is later swapped by the
        /// Next/Previous handlers.
        /// </summary>
        private void laseradjustDialog_Load(object sender, EventArgs e)
        {
            laseradjustDialog.FormBorderStyle = FormBorderStyle.None;
            laseradjustDialog.WindowState = FormWindowState.Maximized;
            laseradjustDialog.btn_Exit.Text = LaserexitStr;
            laseradjustDialog.labelExit.Text = LaserExitMsg;
            laseradjustDialog.btn_Next.Text = PageDownMsg;
            laseradjustDialog.btn_Next.Font = new Font("Arial Unicode MS", 10, FontStyle.Regular);
            laseradjustDialog.btn_Previous.Text = PageUPMsg;
            laseradjustDialog.btn_Previous.Font = new Font("Arial Unicode MS", 10, FontStyle.Regular);
        }

        /// <summary>
        /// Shows USBErrorStr no more than once at a time. The box's own caption is "Info.", so
        /// while one is open, further calls find it and return without stacking another. After OK,
        /// btn_reload_Click runs.
        /// </summary>
        public void ShowUsbErrorAndReload()
        {
            DialogResult result1;
            string SMessage = USBErrorStr;

            // FindWindow returns a zero handle when no top-level window has that title.
            int hwnd = (int)FindWindow((string)null, "Info.");  /* find opened window (if exist) */
            if (hwnd == 0)
            {
                result1 = MessageBox.Show(SMessage, "Info.", MessageBoxButtons.OK);
                if (result1 == DialogResult.OK)
                {
                    btn_reload_Click(null, null);
                }
            }
        }

        /// <summary>
        /// Reads one frame per tick. The timer is stopped first so that no tick starts while this
        /// one is reading or while ShowUsbErrorAndReload's message box is open; nothing in this
        /// method starts it again. Any exception is caught and dropped, which ends the tick
        /// silently.
        /// </summary>
        private void laserbeamimagetimer_Tick(object sender, EventArgs e)
        {
            try
            {
                laserbeamimagetimer.Stop();

                if (VID_List.Items.Count > 0)
                {
                    ListForHidDevice(CompareDevice, DeviceType_List.Text, Win32Api.GENERIC_READ | Win32Api.GENERIC_WRITE, 3, false, false, 1);

                    int NumberOfBytesTransferred;
                    uint NumberOfBytesWritten;
                    // Each report is 65 bytes: byte 0 is the report ID and 64 bytes are payload.
                    byte[] InputReportBuffer = new byte[65];
                    byte[] OutputReportBuffer = new byte[65];

                    // The frame is assembled on a 200×150 canvas, and only its top-left 188×120 is
                    // kept.
                    Bitmap image = new Bitmap(200, 150, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                    Rectangle crop = new Rectangle(0, 0, 188, 120);
                    Bitmap bmp2 = new Bitmap(188, 120);

                    bool flag_Success = false;
                    Win32Api.OVERLAPPED HidOverlapped = new Win32Api.OVERLAPPED();

                    HidOverlapped.Offset = 0;
                    HidOverlapped.OffsetHigh = 0;
                    // Each (CursorX, CursorY) pair requests one 64×64 tile, whose origin in the
                    // image is (CursorX >> 2, CursorY >> 2). With both offsets 0, CursorY takes 0
                    // and 256 and CursorX takes 0, 256 and 512, giving six tiles at x 0/64/128 and
                    // y 0/64 that cover 192×128.
                    for (CursorY = offsetx; CursorY < 512; CursorY += 256)  //y = group 2 , LCD x
                    {
                        for (CursorX = offsety; CursorX < 768; CursorX += 256) //x = group 1 , LCD y
                        {
                            OutputReportBuffer[0] = 0x0;    /*Report ID*/
                            OutputReportBuffer[1] = 4;        /*command type*/
                            OutputReportBuffer[2] = 49;     /*read /write ???*/
                            OutputReportBuffer[3] = 2;     //16 bits per length
                            OutputReportBuffer[4] = (byte)(0x00);
                            OutputReportBuffer[5] = (byte)((CursorX & 0xFF));    /* 16 bit sector number; one sector is   4 pixels */
                            OutputReportBuffer[6] = (byte)(CursorX >> 8 & 0xFF);     /* 65536 sector :262144(0 for SP3)*/
                            OutputReportBuffer[7] = (byte)(CursorY & 0xFF);   /* 16 bit sector number; one sector is   4 pixels */
                            OutputReportBuffer[8] = (byte)(CursorY >> 8 & 0xFF);     /* 65536 sector :262144(0 for SP3)*/
                            // One output report per tile carries the command bytes and both 16-bit
                            // coordinates, low byte first; for example, CursorX 512 gives bytes 5
                            // and 6 = 0x00, 0x02.
                            Win32Api.WriteFile(OpenHIDHandle, OutputReportBuffer, 65, out NumberOfBytesWritten, IntPtr.Zero);
                            // Column and row of the next pixel inside the current tile.
                            int flag_X = 0;
                            int flag_Y = 0;

                            // i counts the data reports accepted for this tile. A tile needs 69 of
                            // them in order, each carrying its index in byte 4.
                            int i = 0;
                            while (i < 69)
                            {
                                // If a read fails, the error box is shown and this tile is
                                // abandoned; the loops go on with the next tile.
                                flag_Success = Win32Api.ReadFile(OpenHIDHandle, InputReportBuffer, OpenCapabilities.InputReportByteLength, out NumberOfBytesTransferred, ref HidOverlapped);
                                if (!flag_Success)
                                {
                                    ShowUsbErrorAndReload();
                                    break;
                                }

                                // Only reports whose byte 1 is 4 are used. Any other report is
                                // read past without advancing i.
                                if (InputReportBuffer[1] == 4)
                                {
                                    // An out-of-order index drops the queued reports and abandons
                                    // this tile, leaving the pixels already written in place.
                                    if (InputReportBuffer[4] != i)
                                    {
                                        Win32Api.HidD_FlushQueue(OpenHIDHandle);
                                        break;
                                    }

                                    i += 1;

                                    // Reports 0–67 each carry 60 pixels in bytes 5–64: 68 × 60 =
                                    // 4080 pixels, which is 63 full rows plus 48. The 69th report
                                    // supplies the last 16 from bytes 5–20, and the break at
                                    // flag_X 64 closes the tile at exactly 4096 pixels.
                                    if (i == 69)
                                    {
                                        Thread.Sleep(0);
                                        for (int j = 5; j <= 20; j++)
                                        {
                                            // Each byte is a grey level, used unchanged for red,
                                            // green and blue with alpha 255.
                                            Color newColor = Color.FromArgb(255, (int)InputReportBuffer[j], (int)InputReportBuffer[j], (int)InputReportBuffer[j]);

                                            image.SetPixel(flag_X + (CursorX >> 2), flag_Y + (CursorY >> 2), newColor);
                                            flag_X += 1;
                                            if (flag_X == 64)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        Thread.Sleep(0);
                                        for (int j = 5; j <= 64; j++)
                                        {
                                            Color newColor = Color.FromArgb(255, (int)InputReportBuffer[j], (int)InputReportBuffer[j], (int)InputReportBuffer[j]);

                                            image.SetPixel(flag_X + (CursorX >> 2), flag_Y + (CursorY >> 2), newColor);
                                            flag_X += 1;
                                            if (flag_X == 64)
                                            {
                                                // After 64 pixels, the next pixel wraps to the start
                                                // of the following row.
                                                flag_X = 0;
                                                flag_Y += 1;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The blank 188×120 placeholder is replaced by a crop of the canvas and the
                    // canvas is freed. The crop is passed with factor 4 to picSizeChanged, whose
                    // result goes into FinalSource, and then DoCapture runs.
                    bmp2.Dispose();
                    bmp2 = image.Clone(crop, System.Drawing.Imaging.PixelFormat.DontCare);
                    image.Dispose();
                    FinalSource = picSizeChanged(bmp2, 4);
                    bmp2.Dispose();

                    DoCapture();

                }
            }
            catch (System.Exception)
            {
            }
        }

        private void checktimer_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Draws the mask quadrilateral MaskP1→P2→P3→P4→P1 in green at a quarter of the stored
        /// coordinates; e.g. MaskP1 (400, 800) is drawn at (100, 200). The pen, font and brush are
        /// created and disposed on every repaint.
        /// </summary>
        private void pictureBoxLaser_Paint(object sender, PaintEventArgs e)
        {
            Pen mypen = new Pen(Brushes.Green, 1);
            Font drawFont = new Font("Arial", 10);
            SolidBrush drawBrush = new SolidBrush(System.Drawing.Color.Red);
            e.Graphics.DrawLine(mypen, new Point(MaskP1.X / 4, MaskP1.Y / 4), new Point(MaskP2.X / 4, MaskP2.Y / 4));
            e.Graphics.DrawLine(mypen, new Point(MaskP2.X / 4, MaskP2.Y / 4), new Point(MaskP3.X / 4, MaskP3.Y / 4));
            e.Graphics.DrawLine(mypen, new Point(MaskP3.X / 4, MaskP3.Y / 4), new Point(MaskP4.X / 4, MaskP4.Y / 4));
            e.Graphics.DrawLine(mypen, new Point(MaskP4.X / 4, MaskP4.Y / 4), new Point(MaskP1.X / 4, MaskP1.Y / 4));
            // "L" view: L1 is 20 px above P1, L2 is 10 px below P4, and L3 is 70 px left of the
            // P3–P4 midpoint, since sum/8 is the average divided by 4. For example, P3 (600, 1200)
            // and P4 (200, 1200) put L3 at (30, 300).
            if (Page5flag == true)
            {
                e.Graphics.DrawString("bar L1", drawFont, drawBrush, new Point(MaskP1.X / 4, MaskP1.Y / 4 - 20));
                e.Graphics.DrawString("bar L2", drawFont, drawBrush, new Point(MaskP4.X / 4, MaskP4.Y / 4 + 10));
                e.Graphics.DrawString("bar L3", drawFont, drawBrush, new Point((MaskP3.X + MaskP4.X) / 8 - 70, (MaskP4.Y + MaskP3.Y) / 8));
            }
            else
            {
                // "R" view: R1 is 20 px above P2, R2 is 15 px right of and 10 px above P3, and R3
                // is 70 px right of and 20 px below the P3–P4 midpoint.
                e.Graphics.DrawString("bar R1", drawFont, drawBrush, new Point(MaskP2.X / 4, MaskP2.Y / 4 - 20));
                e.Graphics.DrawString("bar R2", drawFont, drawBrush, new Point(MaskP3.X / 4 + 15, MaskP3.Y / 4 - 10));
                e.Graphics.DrawString("bar R3", drawFont, drawBrush, new Point((MaskP3.X + MaskP4.X) / 8 + 70, (MaskP4.Y + MaskP3.Y) / 8 + 20));
            }
            mypen.Dispose();
            drawFont.Dispose();
            drawBrush.Dispose();

        }
    }
}
