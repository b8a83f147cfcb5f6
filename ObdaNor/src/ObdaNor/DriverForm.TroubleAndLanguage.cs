/*
 * Draws the manual mask outline over the camera preview, starts manual mask setup, and runs the
 * settings bar: the trouble viewer, the language picker, the reset to defaults and the about box.
 * MaskOrCalibration is the shared flag for the language dialog. The language bar click sets it to
 * 4 after showing the dialog, and the trouble, default and language handlers close the dialog and
 * set it back to 0. Picking a language stores its integer code in Language, persists it with
 * writeSettingToINI and then calls LoadMLanguageUI. The trouble viewer and the defaults reset only
 * go ahead when VID_List has items after ListForHidDevice runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ObdaNor.Properties;
using Microsoft.Win32;
using System.Threading;
using System.Management;
using AForge.Video.DirectShow;
using WindowsFormsUI;
using System.IO.Ports;

namespace ObdaNor
{
    public partial class DriverForm : Form
    {
        /// <summary>
        /// Paint handler for the preview box. It maps the four mask corners MaskP1..MaskP4 from
        /// stored units to screen pixels and draws the quadrilateral. It then draws an adjustment
        /// icon beside the corner picked by ManualMaskPointIndex and labels every corner P1 to P4.
        /// </summary>
        private void picturePreviewBox_Paint(object sender, PaintEventArgs e)
        {
            Pen Cross_red_Pen = new Pen(Brushes.Red, 1);
            Pen Mask_green_Pen = new Pen(Color.FromArgb(25, 63, 72, 204), 3);
            Pen Mask_blue_Pen = new Pen(Brushes.Purple, 2);
            Pen tempPen = new Pen(Color.FromArgb(30, 255, 255, 0), 1);
            Font myFont = new Font("Arial", 10);
            SolidBrush drawBrush = new SolidBrush(Color.White);
            SolidBrush index_drawBrush = new SolidBrush(Color.Red);
            Pen tempselectPen = new Pen(Brushes.Green, 2);
            Pen tempselectPen1 = new Pen(Brushes.Red, 2);
            // Offset in pixels between a corner and its text label.
            Int32 labelMargin = 10;

            // Screen scale factor for every mapped coordinate. It is 1.0 when the primary screen
            // is wider than 800 and taller than 600, and 0.7 otherwise. An 800x600 screen falls in
            // the 0.7 case because both tests are strict.
            float whtarget = 0.0f;
            Int32 aj;
            if (Screen.PrimaryScreen.Bounds.Width > 800 && Screen.PrimaryScreen.Bounds.Height > 600)
            {
                whtarget = 1.0f;
            }
            else
            {
                whtarget = 0.7f;
            }

            // Every repaint clears checkBoxDriver, so the box stays unchecked for as long as the
            // preview is being painted.
            if (checkBoxDriver.Checked)
            {
                checkBoxDriver.Checked = false;
            }

            // A corner maps to pixels as X/32*whtarget and Y/32*maskratio*whtarget. For example,
            // MaskP1.X = 6400 gives 200 px at scale 1.0 and 140 px at 0.7. The four lines join
            // P1-P2-P3-P4 and then close the shape back to P1.
            if (Passflag == true)
            {
                e.Graphics.DrawLine(tempselectPen, new Point((int)(MaskP1.X / 32.0 * whtarget), (int)((MaskP1.Y / 32.0 * maskratio) * whtarget)), new Point((int)(MaskP2.X / 32.0 * whtarget), (int)((MaskP2.Y / 32.0 * maskratio) * whtarget)));
                e.Graphics.DrawLine(tempselectPen, new Point((int)(MaskP2.X / 32.0 * whtarget), (int)((MaskP2.Y / 32.0 * maskratio) * whtarget)), new Point((int)(MaskP3.X / 32.0 * whtarget), (int)((MaskP3.Y / 32.0 * maskratio) * whtarget)));
                e.Graphics.DrawLine(tempselectPen, new Point((int)(MaskP3.X / 32.0 * whtarget), (int)((MaskP3.Y / 32.0 * maskratio) * whtarget)), new Point((int)(MaskP4.X / 32.0 * whtarget), (int)((MaskP4.Y / 32.0 * maskratio) * whtarget)));
                e.Graphics.DrawLine(tempselectPen, new Point((int)(MaskP4.X / 32.0 * whtarget), (int)((MaskP4.Y / 32.0 * maskratio) * whtarget)), new Point((int)(MaskP1.X / 32.0 * whtarget), (int)((MaskP1.Y / 32.0 * maskratio) * whtarget)));
                // Both branches leave Passflag true. Unless other code clears it again, every
                // later paint takes the green branch above.
                Passflag = true;
            }
            else
            {

                // The green-or-red choice below is made only on a paint where Passflag was false.
                if (AreaLimit == true)
                {
                    // AreaLimit is consumed here: it is cleared, so only this one paint draws
                    // green through this path.
                    AreaLimit = false;
                    // This pauses the paint handler, which runs on the UI thread, for 100 ms
                    // before it draws.
                    Thread.Sleep(100);
                    e.Graphics.DrawLine(tempselectPen, new Point((int)(MaskP1.X / 32.0 * whtarget), (int)((MaskP1.Y / 32.0 * maskratio) * whtarget)), new Point((int)(MaskP2.X / 32.0 * whtarget), (int)((MaskP2.Y / 32.0 * maskratio) * whtarget)));
                    e.Graphics.DrawLine(tempselectPen, new Point((int)(MaskP2.X / 32.0 * whtarget), (int)((MaskP2.Y / 32.0 * maskratio) * whtarget)), new Point((int)(MaskP3.X / 32.0 * whtarget), (int)((MaskP3.Y / 32.0 * maskratio) * whtarget)));
                    e.Graphics.DrawLine(tempselectPen, new Point((int)(MaskP3.X / 32.0 * whtarget), (int)((MaskP3.Y / 32.0 * maskratio) * whtarget)), new Point((int)(MaskP4.X / 32.0 * whtarget), (int)((MaskP4.Y / 32.0 * maskratio) * whtarget)));
                    e.Graphics.DrawLine(tempselectPen, new Point((int)(MaskP4.X / 32.0 * whtarget), (int)((MaskP4.Y / 32.0 * maskratio) * whtarget)), new Point((int)(MaskP1.X / 32.0 * whtarget), (int)((MaskP1.Y / 32.0 * maskratio) * whtarget)));
                }
                else
                {
                    // With AreaLimit false the same outline is drawn with the red 2-px pen instead
                    // of the green one.
                    e.Graphics.DrawLine(tempselectPen1, new Point((int)(MaskP1.X / 32.0 * whtarget), (int)((MaskP1.Y / 32.0 * maskratio) * whtarget)), new Point((int)(MaskP2.X / 32.0 * whtarget), (int)((MaskP2.Y / 32.0 * maskratio) * whtarget)));
                    e.Graphics.DrawLine(tempselectPen1, new Point((int)(MaskP2.X / 32.0 * whtarget), (int)((MaskP2.Y / 32.0 * maskratio) * whtarget)), new Point((int)(MaskP3.X / 32.0 * whtarget), (int)((MaskP3.Y / 32.0 * maskratio) * whtarget)));
                    e.Graphics.DrawLine(tempselectPen1, new Point((int)(MaskP3.X / 32.0 * whtarget), (int)((MaskP3.Y / 32.0 * maskratio) * whtarget)), new Point((int)(MaskP4.X / 32.0 * whtarget), (int)((MaskP4.Y / 32.0 * maskratio) * whtarget)));
                    e.Graphics.DrawLine(tempselectPen1, new Point((int)(MaskP4.X / 32.0 * whtarget), (int)((MaskP4.Y / 32.0 * maskratio) * whtarget)), new Point((int)(MaskP1.X / 32.0 * whtarget), (int)((MaskP1.Y / 32.0 * maskratio) * whtarget)));
                }
                Passflag = true;
            }
            // Gap in pixels between an adjustment icon and its corner. The expression (int)aj/2
            // evaluates to 2 through integer division.
            aj = 5;
            // The icon sits outside the selected corner. P1 gets it above-left, P2 above-right, P3
            // below-right and P4 below-left. Index values other than 1 to 4 draw no icon.
            if (ManualMaskPointIndex == 1)
            {
                // The icon is offset by the resource bitmap's full width and height plus 5, but it
                // is always drawn at 36x37. Here X is divided by 32 rather than 32.0, so for
                // integer coordinates the quotient is truncated first; X = 6415 gives 200.
                e.Graphics.DrawImage(Resources.ins_ico_adj_1, new Rectangle(new System.Drawing.Point((int)(((double)(MaskP1.X / 32)) * whtarget) - Resources.ins_ico_adj_1.Width - aj, (int)((MaskP1.Y / 32.0 * maskratio) * whtarget) - Resources.ins_ico_adj_1.Height - aj), new System.Drawing.Size(36, 37)));
            }
            else if (ManualMaskPointIndex == 2)
            {
                // Placed 2 px right of P2 and one icon height plus 2 px above it.
                e.Graphics.DrawImage(Resources.ins_ico_adj_2, new Rectangle(new System.Drawing.Point((int)(((double)(MaskP2.X / 32)) * whtarget) + (int)aj / 2, (int)((MaskP2.Y / 32.0 * maskratio) * whtarget) - Resources.ins_ico_adj_2.Height - (int)aj / 2), new System.Drawing.Size(36, 37)));
            }
            else if (ManualMaskPointIndex == 3)
            {
                // Placed 2 px right of and 2 px below P3, reusing the P1 icon image.
                e.Graphics.DrawImage(Resources.ins_ico_adj_1, new Rectangle(new System.Drawing.Point((int)(((double)(MaskP3.X / 32)) * whtarget) + (int)aj / 2, (int)((MaskP3.Y / 32.0 * maskratio) * whtarget) + (int)aj / 2), new System.Drawing.Size(36, 37)));
            }
            else if (ManualMaskPointIndex == 4)
            {
                // Placed one icon width plus 2 px left of P4 and 2 px below it, reusing the P2
                // icon image.
                e.Graphics.DrawImage(Resources.ins_ico_adj_2, new Rectangle(new System.Drawing.Point((int)(((double)(MaskP4.X / 32)) * whtarget) - Resources.ins_ico_adj_2.Width - (int)aj / 2, (int)((MaskP4.Y / 32.0 * maskratio) * whtarget) + (int)aj / 2), new System.Drawing.Size(36, 37)));
            }
            // Each label is nudged toward the inside of the usual corner layout. P1 moves +10/+10,
            // P2 moves -20/+10, P3 moves -30/-30 and P4 moves +20/-20.
            e.Graphics.DrawString("P1", myFont, index_drawBrush, new PointF((MaskP1.X / 32) * whtarget + labelMargin, (float)((int)((MaskP1.Y / 32.0 * maskratio) * whtarget) + labelMargin)));
            e.Graphics.DrawString("P2", myFont, index_drawBrush, new PointF((MaskP2.X / 32) * whtarget - labelMargin * 2, (float)((int)((MaskP2.Y / 32.0 * maskratio) * whtarget) + labelMargin)));
            e.Graphics.DrawString("P3", myFont, index_drawBrush, new PointF((MaskP3.X / 32) * whtarget - labelMargin * 3, (float)((int)((MaskP3.Y / 32.0 * maskratio) * whtarget) - labelMargin * 3)));
            e.Graphics.DrawString("P4", myFont, index_drawBrush, new PointF((MaskP4.X / 32) * whtarget + labelMargin * 2, (float)((int)((MaskP4.Y / 32.0 * maskratio) * whtarget) - labelMargin * 2)));
            // All pens, brushes and the font are created on every paint, so each one is disposed
            // here before the handler returns.
            Cross_red_Pen.Dispose(); Mask_green_Pen.Dispose(); Mask_blue_Pen.Dispose(); tempPen.Dispose();
            myFont.Dispose(); drawBrush.Dispose(); index_drawBrush.Dispose();
            tempselectPen.Dispose(); tempselectPen1.Dispose();

        }

        /// <summary>
        /// Opens the IR side through IRopen, then enters manual mask mode only if UVCConnect
        /// returns true. If it returns false, no mask state is changed, but IRopen has already run.
        /// </summary>
        private void NewManualMaskProcess() {

            IRopen();

            // When ManualMaskFlag is 0, DarkType is cleared and the code waits 150 ms before it
            // tries the UVC connection.
            if (ManualMaskFlag == 0)
            {
                DarkType = false;
                System.Threading.Thread.Sleep(150);
            }
            if (UVCConnect() == true)
            {
                // These flags are set before ManualMask runs. MaskSetingMode is static, so it is
                // shared by every DriverForm.
                ManualMaskState = true;
                DriverForm.MaskSetingMode = true;
                checkBox3.Checked = true;
                ManualMask();
            }
        }

        //Custom Installation=============================
        #region custom_installation
        void buttonICancel_MouseUp(object sender, MouseEventArgs e)
        {
            // MouseDown shows the pressed close image and MouseUp brings back the hover image, so
            // the button gives press feedback.
            installationDialg.buttonICancel.BackgroundImage = Resources.ins_ico_cls_h;
        }

        void buttonICancel_MouseDown(object sender, MouseEventArgs e)
        {
            installationDialg.buttonICancel.BackgroundImage = Resources.ins_ico_cls_p;
        }

        void buttonICancel_Click(object sender, EventArgs e)
        {
            // Cancelling clears CrossPattern before the installation dialog closes.
            CrossPattern = false;
            installationDialg.Close();
        }
        #endregion

        //Trouble Viewer==================================
        #region Trouble_Viewer
        private void pictureBoxTroubleBar_Click(object sender, EventArgs e)
        {
            // A value of 4 means the language dialog is open. Switching to the trouble tab closes
            // that dialog and clears the flag.
            if (MaskOrCalibration == 4)
            {
                multilangDialog.Close();
                MaskOrCalibration = 0;
            }
            
            // Only the tab highlight changes here: the default tab is reset to white and the
            // trouble tab is shaded. The dialog itself opens in the MouseUp handler below, which
            // in WinForms runs after Click.
            NewUI.pictureBoxDefaultBar.Image = null;

            NewUI.pictureBoxDefault.BackColor = NewUI.labelDefault.BackColor = Color.White;

            NewUI.pictureBoxDefaultSelect.Image = Resources.icon_arrow_dw;

            NewUI.pictureBoxTroubleBar.Image = Resources.select_bar;
            NewUI.pictureBoxTrouble.BackColor = NewUI.labelTrouble.BackColor = Color.FromArgb(212, 212, 212);
            NewUI.pictureBoxTroubleSelect.Image = Resources.icon_arrow_dw_down;
        }

        /// <summary>
        /// Opens the trouble viewer only when VID_List has items after ListForHidDevice runs. If it
        /// is empty, nothing opens and the trouble tab stays highlighted from the Click handler.
        /// </summary>
        private void pictureBoxTroubleBar_MouseUp(object sender, MouseEventArgs e)
        {
            Win32Api.HIDD_ATTRIBUTES h_att;

            h_att = new Win32Api.HIDD_ATTRIBUTES();
            // A vendor ID of 0 is passed together with the fixed arguments string.Empty, 0, 3,
            // false, false, 0.
            h_att.VendorID = 0;
            ListForHidDevice(h_att, string.Empty, 0, 3, false, false, 0);
            if (VID_List.Items.Count > 0)
            {
                // A new TroubleViewerForm is built on each open, so its handlers are attached to
                // that instance only.
                troubleDialg = new TroubleViewerForm();
                troubleDialg.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
                troubleDialg.buttonCancel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonCancel_MouseDown);
                troubleDialg.buttonCancel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonCancel_MouseUp);

                troubleDialg.buttonShutterON.Click += new System.EventHandler(this.buttonShutterON_Click);
                troubleDialg.buttonShutterOFF.Click += new System.EventHandler(this.buttonShutterOFF_Click);
                // KeyPreview makes the dialog receive key events before its child controls, so
                // Escape works whichever control has focus.
                troubleDialg.KeyPreview = true;
                troubleDialg.KeyUp += new System.Windows.Forms.KeyEventHandler(this.troubleDialg_KeyUp);
                troubleDialg.timer1.Tick += new System.EventHandler(this.timer1_Tick);
                troubleDialg.Load += new System.EventHandler(this.troubleDialg_Load);
                troubleDialg.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.troubleDialg_FormClosed);

                // Language 5, the code that LangKO_Click sets, uses defaultKOLangFont at size 11.
                // Every other code uses defaultLangFont at size 10.
                if (Language != 5)
                {
                    troubleDialg.buttonCancel.Font = new Font(defaultLangFont, 10);
                    troubleDialg.buttonShutterON.Font = new Font(defaultLangFont, 10);
                    troubleDialg.buttonShutterOFF.Font = new Font(defaultLangFont, 10);
                    troubleDialg.label1.Font = new Font(defaultLangFont, 10);
                }
                else
                {
                    troubleDialg.buttonCancel.Font = new Font(defaultKOLangFont, (int)11.0);
                    troubleDialg.buttonShutterON.Font = new Font(defaultKOLangFont, (int)11.0);
                    troubleDialg.buttonShutterOFF.Font = new Font(defaultKOLangFont, (int)11.0);
                    troubleDialg.label1.Font = new Font(defaultKOLangFont, (int)11.0);
                }

                // Before the dialog appears, driver mode and UVC auto mode are turned off. The
                // code also calls IRopen, calls LaserSyncTrigger(false) and checks checkBox3. The
                // trouble viewer's close handler undoes part of this.
                checkBoxDriver.Checked = false;
                AutoModeUVC = false;
                IRopen();
                LaserSyncTrigger(false);
                checkBox3.Checked = true;
                // The dialog is shown modeless with this form as its owner, and its timer starts
                // only after it is shown.
                troubleDialg.Show(this);
                troubleDialg.timer1.Enabled = true;
                // The main settings UI stays disabled until troubleDialg_FormClosed turns it back
                // on.
                NewUI.Enabled = false;
                // The trouble tab highlight is cleared as soon as the dialog opens.
                NewUI.pictureBoxTroubleBar.Image = null;
                NewUI.pictureBoxTrouble.BackColor = NewUI.labelTrouble.BackColor = Color.White;

                NewUI.pictureBoxTroubleSelect.Image = Resources.icon_arrow_dw;
            }
        }

        private void troubleDialg_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Escape goes through the same handler as the Cancel button, with null sender and
                // args.
                buttonCancel_Click(null, null);
            }
        }

        /// <summary>
        /// Undoes the trouble-viewer setup. It re-enables the settings UI, unchecks checkBox3,
        /// calls disconnectButton_Click and switches back to pen touch mode, or to default touch
        /// mode when PenMode is 1. The whole sequence runs between THStart(alarmtime) and THStop().
        /// </summary>
        void troubleDialg_FormClosed(object sender, FormClosedEventArgs e)
        {
            THStart(alarmtime);
            FocusViewflag = false;
            NewUI.Enabled = true;
            checkBox3.Checked = false;
            disconnectButton_Click(null, null);
            SwitchPenTouchMode();

            // SwitchDefaultTouchMode runs after SwitchPenTouchMode, so with PenMode 1 the default
            // touch mode is the last one applied.
            if (PenMode == 1)
            {
                SwitchDefaultTouchMode();
            }
            THStop();
        }
        #endregion
        #region Trouble_customer_care
        #region Button_SHUTTER
        void buttonCancel_MouseUp(object sender, MouseEventArgs e)
        {
            // Same press and hover image swap as the installation dialog's close button, applied
            // to the trouble viewer's Cancel button.
            troubleDialg.buttonCancel.BackgroundImage = Resources.ins_ico_cls_h;
        }

        void buttonCancel_MouseDown(object sender, MouseEventArgs e)
        {
            troubleDialg.buttonCancel.BackgroundImage = Resources.ins_ico_cls_p;
        }
        #endregion
        #endregion

        //LanguageSelect==================================
        private void pictureBoxLanguageBar_MouseUp(object sender, MouseEventArgs e)
        {
            // Resets the language tab to its idle look. This also runs when the language dialog
            // closes, with null arguments.
            NewUI.pictureBoxLanguageBar.Image = null;
            NewUI.pictureBoxLanguage.BackColor = NewUI.labelLanguage.BackColor = Color.White;
            NewUI.pictureBoxLangsSelect.Image = Resources.icon_arrow_dw;
        }


        /// <summary>
        /// Toggles the language dialog. When MaskOrCalibration is 0 the dialog is built and shown,
        /// and the flag becomes 4. Any other value closes the dialog and resets the flag to 0.
        /// </summary>
        private void pictureBoxLanguageBar_Click(object sender, EventArgs e)
        {
            try
            {
                if (MaskOrCalibration == 0)
                {
                    float resolution;
                    // The horizontal DPI is read once, only for choosing where the dialog is
                    // placed.
                    using (Graphics g = this.CreateGraphics())
                        resolution = g.DpiX;

                    // The trouble and default tabs are reset to idle and the language tab is
                    // shaded as selected.
                    NewUI.pictureBoxTroubleBar.Image = null;

                    NewUI.pictureBoxTrouble.BackColor = NewUI.labelTrouble.BackColor = Color.White;

                    NewUI.pictureBoxTroubleSelect.Image = Resources.icon_arrow_dw;
                    NewUI.pictureBoxDefaultBar.Image = null;

                    NewUI.pictureBoxDefault.BackColor = NewUI.labelDefault.BackColor = Color.White;

                    NewUI.pictureBoxDefaultSelect.Image = Resources.icon_arrow_dw;

                    NewUI.pictureBoxLanguageBar.Image = Resources.select_bar;
                    NewUI.pictureBoxLanguage.BackColor = NewUI.labelLanguage.BackColor = Color.FromArgb(212, 212, 212);

                    NewUI.pictureBoxLangsSelect.Image = Resources.icon_arrow_dw;

                    // A new LangsForm is created on every open, and all 17 language buttons are
                    // wired to it.
                    multilangDialog = new LangsForm();

                    multilangDialog.StartPosition = FormStartPosition.Manual;

                    // On a 480-high screen, or at 120 DPI on a 720-high screen, the dialog is
                    // pinned to the top edge (Y = 0). Otherwise it lines up with
                    // labelTouchModeSelect. X is always 50 px left of that label: a label at
                    // screen (900, 300) puts the dialog at (850, 300), or (850, 0) in the pinned
                    // case.
                    if ((resolution == 120f && Screen.PrimaryScreen.Bounds.Height == 720) || Screen.PrimaryScreen.Bounds.Height == 480)
                    {
                        multilangDialog.Location = new Point((NewUI.labelTouchModeSelect.PointToScreen(new Point(0, 0)).X) - 50, 0 + 0);
                    }
                    else
                    {
                        multilangDialog.Location = new Point((NewUI.labelTouchModeSelect.PointToScreen(new Point(0, 0)).X) - 50, (NewUI.labelTouchModeSelect.PointToScreen(new Point(0, 0)).Y) + 0);
                    }

                    multilangDialog.LangENG.Click += new System.EventHandler(this.LangENG_Click);
                    multilangDialog.LangTC.Click += new System.EventHandler(this.LangTC_Click);
                    multilangDialog.LangSC.Click += new System.EventHandler(this.LangSC_Click);
                    multilangDialog.LangJap.Click += new System.EventHandler(this.LangJap_Click);
                    multilangDialog.LangKO.Click += new System.EventHandler(this.LangKO_Click);
                    multilangDialog.LangRU.Click += new System.EventHandler(this.LangRU_Click);
                    multilangDialog.LangPort.Click += new System.EventHandler(this.LangPort_Click);
                    multilangDialog.LangDutch.Click += new System.EventHandler(this.LangDutch_Click);
                    multilangDialog.Langswidish.Click += new System.EventHandler(this.Langswidish_Click);
                    multilangDialog.LangPolish.Click += new System.EventHandler(this.LangPolish_Click);
                    multilangDialog.LangSpanish.Click += new System.EventHandler(this.LangSpanish_Click);
                    multilangDialog.LangItali.Click += new System.EventHandler(this.LangItali_Click);
                    multilangDialog.LangFrench.Click += new System.EventHandler(this.LangFrench_Click);
                    multilangDialog.LangGerman.Click += new System.EventHandler(this.LangGerman_Click);
                    multilangDialog.LangTR.Click += new System.EventHandler(this.LangTR_Click);
                    multilangDialog.LangNO.Click += new System.EventHandler(this.LangNO_Click);
                    multilangDialog.LangAR.Click += new System.EventHandler(this.LangAR_Click);
                    multilangDialog.Load += new System.EventHandler(this.multilangDialog_Load);
                    // Closing the dialog by any means, including a language pick, restores the
                    // language tab's idle look through this handler.
                    multilangDialog.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.multilangDialog_FormClosed);

                    multilangDialog.Show(this);
                    // The flag is set only after Show returns, so an exception from Show leaves it
                    // at 0.
                    MaskOrCalibration = 4;
                }
                else
                {
                    // The dialog may already be disposed, for example after a language pick closed
                    // it, so Close is called only while it is alive.
                    if (multilangDialog.IsDisposed == false)
                    {
                        multilangDialog.Close();
                    }
                    MaskOrCalibration = 0;
                }
            }
            catch (Exception e1)
            {
            }
        }

        // Revert to original UI
        void multilangDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            pictureBoxLanguageBar_MouseUp(null, null);
        }

        /// <summary>
        /// Every language handler follows the same order. It closes the dialog and clears the open
        /// flag, sets the flag icon, stores the language code, persists it with writeSettingToINI,
        /// and finally calls LoadMLanguageUI. Language is set before the settings write so the
        /// write runs with the new value. Portuguese uses code 7.
        /// </summary>
        private void LangPort_Click(object sender, EventArgs e)
        {
            multilangDialog.Close();
            MaskOrCalibration = 0;

            NewUI.pictureBoxLangsShow.Image = Resources.ico_lang_port_n;
            Language = 7;
            writeSettingToINI();
			
			LoadMLanguageUI(Language);
        }

        private void LangAR_Click(object sender, EventArgs e)
        {
            multilangDialog.Close();
            MaskOrCalibration = 0;

            NewUI.pictureBoxLangsShow.Image = Resources.ico_lang_arb_n;
            // Arabic uses code 17, the highest code the picker sets.
            Language = 17;
            writeSettingToINI();
			
			LoadMLanguageUI(Language);
        }


        private void LangNO_Click(object sender, EventArgs e)
        {
            multilangDialog.Close();
            MaskOrCalibration = 0;

            NewUI.pictureBoxLangsShow.Image = Resources.ico_lang_nor_n;
            // Norwegian uses code 16.
            Language = 16;
            writeSettingToINI();
			
			LoadMLanguageUI(Language);
        }

        private void LangTR_Click(object sender, EventArgs e)
        {
            multilangDialog.Close();
            MaskOrCalibration = 0;

            NewUI.pictureBoxLangsShow.Image = Resources.ico_lang_tuk_n;
            // Turkish uses code 15.
            Language = 15;
            writeSettingToINI();
			
			LoadMLanguageUI(Language);
        }

        private void LangGerman_Click(object sender, EventArgs e)
        {
            multilangDialog.Close();
            MaskOrCalibration = 0;

            NewUI.pictureBoxLangsShow.Image = Resources.ico_lang_ger_n;
            // German uses code 14.
            Language = 14;
            writeSettingToINI();
			
			LoadMLanguageUI(Language);
        }

        private void LangFrench_Click(object sender, EventArgs e)
        {
            multilangDialog.Close();
            MaskOrCalibration = 0;

            NewUI.pictureBoxLangsShow.Image = Resources.ico_lang_fr_n;
            // French uses code 13.
            Language = 13;
            writeSettingToINI();
			
			LoadMLanguageUI(Language);
        }

        private void LangItali_Click(object sender, EventArgs e)
        {
            multilangDialog.Close();
            MaskOrCalibration = 0;

            NewUI.pictureBoxLangsShow.Image = Resources.ico_lang_it_n;
            // Italian uses code 12.
            Language = 12;
            writeSettingToINI();
			
			LoadMLanguageUI(Language);
        }

        private void LangSpanish_Click(object sender, EventArgs e)
        {
            multilangDialog.Close();
            MaskOrCalibration = 0;

            NewUI.pictureBoxLangsShow.Image = Resources.ico_lang_es_n;
            // Spanish uses code 11.
            Language = 11;
            writeSettingToINI();
			
			LoadMLanguageUI(Language);
        }

        private void Langswidish_Click(object sender, EventArgs e)
        {
            multilangDialog.Close();
            MaskOrCalibration = 0;

            NewUI.pictureBoxLangsShow.Image = Resources.ico_lang_swe_n;
            // The Swedish handler sets code 9. Code 10 belongs to Polish, whose handler comes
            // below.
            Language = 9;
            writeSettingToINI();
			
			LoadMLanguageUI(Language);
        }

        private void LangDutch_Click(object sender, EventArgs e)
        {
            multilangDialog.Close();
            MaskOrCalibration = 0;

            NewUI.pictureBoxLangsShow.Image = Resources.ico_lang_ned_n;
            // Dutch uses code 8.
            Language = 8;
            writeSettingToINI();
			
			LoadMLanguageUI(Language);
        }

        private void LangPolish_Click(object sender, EventArgs e)
        {
            multilangDialog.Close();
            MaskOrCalibration = 0;

            NewUI.pictureBoxLangsShow.Image = Resources.ico_lang_po_n;
            // Polish uses code 10.
            Language = 10;
            writeSettingToINI();
			
			LoadMLanguageUI(Language);
        }

        private void LangRU_Click(object sender, EventArgs e)
        {
            multilangDialog.Close();
            MaskOrCalibration = 0;

            NewUI.pictureBoxLangsShow.Image = Resources.ico_lang_rus_n;
            // Russian uses code 6.
            Language = 6;
            writeSettingToINI();
			
			LoadMLanguageUI(Language);
        }

        private void LangKO_Click(object sender, EventArgs e)
        {
            multilangDialog.Close();
            MaskOrCalibration = 0;

            NewUI.pictureBoxLangsShow.Image = Resources.ico_lang_kr_n;
            // Korean uses code 5, the value that picks the Korean font in the trouble viewer.
            Language = 5;
            writeSettingToINI();
			
			LoadMLanguageUI(Language);
        }

        /// <summary>
        /// Marks the current language in the dialog by switching its button to the pressed image.
        /// Codes 0 and 1, and any value outside 2 to 17, highlight English.
        /// </summary>
        void multilangDialog_Load(object sender, EventArgs e)
        {
           if (Language == 0)
            {
                multilangDialog.LangENG.Image = Resources.ico_lang_eng_p;
            }
            else if (Language == 1)
            {
                multilangDialog.LangENG.Image = Resources.ico_lang_eng_p;
            }
            else if (Language == 2)
            {
                multilangDialog.LangTC.Image = Resources.ico_lang_tc_p;
            }
            else if (Language == 4)
            {
                multilangDialog.LangJap.Image = Resources.ico_lang_jp_p;
            }
            else if (Language == 3)
            {
                multilangDialog.LangSC.Image = Resources.ico_lang_sc_p;
            }
            else if (Language == 5)
            {
                multilangDialog.LangKO.Image = Resources.ico_lang_kr_p;
            }
            else if (Language == 6)
            {
                multilangDialog.LangRU.Image = Resources.ico_lang_rus_p;
            }
            else if (Language == 7)
            {
                multilangDialog.LangPort.Image = Resources.ico_lang_port_p;
            }
            else if (Language == 8)
            {
                multilangDialog.LangDutch.Image = Resources.ico_lang_ned_p;
            }
            else if (Language == 9)
            {
                multilangDialog.Langswidish.Image = Resources.ico_lang_swe_p;
            }
            else if (Language == 10)
            {
                multilangDialog.LangPolish.Image = Resources.ico_lang_po_p;
            }
            else if (Language == 11)
            {
                multilangDialog.LangSpanish.Image = Resources.ico_lang_es_p;
            }
            else if (Language == 12)
            {
                multilangDialog.LangItali.Image = Resources.ico_lang_it_p;
            }
            else if (Language == 13)
            {
                multilangDialog.LangFrench.Image = Resources.ico_lang_fr_p;
            }
            else if (Language == 14)
            {
                multilangDialog.LangGerman.Image = Resources.ico_lang_ger_p;
            }
            else if (Language == 15)
            {
                multilangDialog.LangTR.Image = Resources.ico_lang_tuk_p;
            }
            else if (Language == 16)
            {
                multilangDialog.LangNO.Image = Resources.ico_lang_nor_p;
            }
            else if (Language == 17)
            {
                multilangDialog.LangAR.Image = Resources.ico_lang_arb_p;
            }
            else
            {
                multilangDialog.LangENG.Image = Resources.ico_lang_eng_p;
            }
        }

        private void LangJap_Click(object sender, EventArgs e)
        {
            // Japanese uses code 4.
            multilangDialog.Close();
            MaskOrCalibration = 0;

            NewUI.pictureBoxLangsShow.Image = Resources.ico_lang_jp_n;
            Language = 4;
            writeSettingToINI();
			
			LoadMLanguageUI(Language);
        }

        private void LangSC_Click(object sender, EventArgs e)
        {
            multilangDialog.Close();
            MaskOrCalibration = 0;

            NewUI.pictureBoxLangsShow.Image = Resources.ico_lang_sc_n;
            // Simplified Chinese uses code 3.
            Language = 3;
            writeSettingToINI();
			
			LoadMLanguageUI(Language);
        }

        private void LangTC_Click(object sender, EventArgs e)
        {
            multilangDialog.Close();
            MaskOrCalibration = 0;

            NewUI.pictureBoxLangsShow.Image = Resources.ico_lang_tc_n;
            // Traditional Chinese uses code 2.
            Language = 2;
            writeSettingToINI();
			
			LoadMLanguageUI(Language);
        }

        private void LangENG_Click(object sender, EventArgs e)
        {
            multilangDialog.Close();
            MaskOrCalibration = 0;

            NewUI.pictureBoxLangsShow.Image = Resources.ico_lang_eng_n;
            // English is stored as 1, although Load also treats 0 as English.
            Language = 1;
            writeSettingToINI();

            LoadMLanguageUI(Language);
        }

        void pictureBoxDefaultBar_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void pictureBoxAboutBar_Click(object sender, EventArgs e)
        {
            // Marks the About tab as selected: the title bar image changes, and the About bar,
            // icon and label are shaded the same grey.
            NewUI.picturetitle.Image = Resources.bar3_select;
            NewUI.pictureBoxAboutBar.Image = Resources.select_bar;
            NewUI.pictureBoxAbout.BackColor = NewUI.labelAbout.BackColor = NewUI.pictureBoxAboutBar.BackColor = Color.FromArgb(212, 212, 212);
            NewUI.pictureBoxAboutSelect.Image = Resources.icon_arrow_dw_down;
        }

        #region Default
        private void pictureBoxDefaultBar_Click(object sender, EventArgs e)
        {
            // Closes the language dialog if it is open, the same way the trouble tab does.
            if (MaskOrCalibration == 4)
            {
                multilangDialog.Close();
                MaskOrCalibration = 0;
            }
            Win32Api.HIDD_ATTRIBUTES h_att;

            NewUI.pictureBoxTroubleBar.Image = null;
            NewUI.pictureBoxTrouble.BackColor = NewUI.labelTrouble.BackColor = Color.White;
            NewUI.pictureBoxTroubleSelect.Image = Resources.icon_arrow_dw;

            NewUI.pictureBoxDefaultBar.Image = Resources.select_bar;
            NewUI.pictureBoxDefault.BackColor = NewUI.labelDefault.BackColor = Color.FromArgb(212, 212, 212);
            NewUI.pictureBoxDefaultSelect.Image = Resources.icon_arrow_dw_down;

            // The same device check as the trouble viewer gates the reset. With no entries in
            // VID_List, CallDefaultSetting is skipped and the default tab stays highlighted.
            h_att = new Win32Api.HIDD_ATTRIBUTES();
            h_att.VendorID = 0;
            ListForHidDevice(h_att, string.Empty, 0, 3, false, false, 0);
            if (VID_List.Items.Count > 0)
            {
                CallDefaultSetting();
                // After the defaults are applied, the default tab highlight is cleared.
                NewUI.pictureBoxDefaultBar.Image = null;

                NewUI.pictureBoxDefault.BackColor = NewUI.labelDefault.BackColor = Color.White;

                NewUI.pictureBoxDefaultSelect.Image = Resources.icon_arrow_dw;
            }
        }
        #endregion

        //Help About======================================
        #region Help_About
        private void toolStripMenuItemAbout_Click(object sender, EventArgs e)
        {
            // Passes VerStr, firmwareValue, OKStr and the current Language code to the shared
            // about box.
            MainForm.UserAboutBox(VerStr, firmwareValue, OKStr, Language);
        }
        #endregion
    }
}
