/*
 * Drives the NewUI settings panel of DriverForm. Mouse handlers move a highlight among its menu
 * rows, swap the title bar image and open or close one popup at a time. The trouble dialog's
 * handlers set that dialog up, stream camera frames into its preview and switch between the lit
 * and unlit shutter modes. A row is highlighted with the select_bar image, a gray 212,212,212
 * background and the icon_arrow_dw_down arrow, and cleared with a null bar, a white background and
 * icon_arrow_dw. The shared field MaskOrCalibration records the open popup: 0 for none, 1, 2 or 3
 * for the AutoForm opened from the touch-area, calibration or touch-mode row, and 4 for
 * multilangDialog. Every handler that closes a popup picks the dialog from that value and then
 * writes 0 back.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Runtime.InteropServices; // DLL support
using System.Management; // need to add System.Management to your project references.
using AForge.Video;
using AForge.Video.DirectShow;
using AForge.Controls;
using ObdaNor.Properties;

namespace ObdaNor
{
    public partial class DriverForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Info tab: puts bar3 in the title and clears the touch-mode, touch-area, calibration,
        /// trouble and default rows so that no row stays highlighted after the tab changes.
        /// </summary>
        private void pictureInfo_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            NewUI.pictureBoxTouchModeSelect.Image = Resources.icon_arrow_dw;
            NewUI.pictureBoxTouchModeBar.Image = null;
            NewUI.pictureBoxTouchMode.BackColor = NewUI.labelTouchMode.BackColor = NewUI.labelTouchModeSelect.BackColor = Color.White;

            NewUI.picturetitle.Image = Resources.bar3; // Info at Title bar

            NewUI.pictureBoxTouchAreaSelect.Image = Resources.icon_arrow_dw;
            NewUI.pictureBoxTouchAreaBar.Image = null;
            NewUI.pictureBoxTouchArea.BackColor = NewUI.labelTouchArea.BackColor = NewUI.labelTouchAreaSelect.BackColor = Color.White;

            NewUI.pictureBoxCalibrationBar.Image = null;
            NewUI.pictureBoxcalibration.BackColor = NewUI.labelCalibration.BackColor = NewUI.labelCalibrationSelect.BackColor = Color.White;

            NewUI.pictureBoxcalibrationSelect.Image = Resources.icon_arrow_dw;

            NewUI.pictureBoxTroubleBar.Image = null;
            NewUI.pictureBoxTrouble.BackColor = NewUI.labelTrouble.BackColor = Color.White;

            NewUI.pictureBoxTroubleSelect.Image = Resources.icon_arrow_dw;

            NewUI.pictureBoxDefaultBar.Image = null;
            NewUI.pictureBoxDefault.BackColor = NewUI.labelDefault.BackColor = Color.White;

            NewUI.pictureBoxDefaultSelect.Image = Resources.icon_arrow_dw;

            // Any open popup is closed first. State 4 means multilangDialog and every other
            // nonzero value means the AutoForm popup. Writing 0 back lets the next row click open
            // a new popup instead of closing one.
            if (MaskOrCalibration != 0)
            {
                if (MaskOrCalibration == 4) multilangDialog.Close();
                else autopopupDialg.Close(); // Auto/Manual
                MaskOrCalibration = 0;
            }
        }

        /// <summary>
        /// Setting tab: the same reset as the Info tab but with bar2 in the title, and the trouble
        /// and default rows are left as they are.
        /// </summary>
        private void pictureSetting_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            NewUI.pictureBoxTouchModeSelect.Image = Resources.icon_arrow_dw;
            NewUI.pictureBoxTouchModeBar.Image = null;
            NewUI.pictureBoxTouchMode.BackColor = NewUI.labelTouchMode.BackColor = NewUI.labelTouchModeSelect.BackColor = Color.White;

            NewUI.picturetitle.Image = Resources.bar2; // Setting at Title bar

            NewUI.pictureBoxTouchAreaSelect.Image = Resources.icon_arrow_dw;
            NewUI.pictureBoxTouchAreaBar.Image = null;
            NewUI.pictureBoxTouchArea.BackColor = NewUI.labelTouchArea.BackColor = NewUI.labelTouchAreaSelect.BackColor = Color.White;

            NewUI.pictureBoxCalibrationBar.Image = null;
            NewUI.pictureBoxcalibration.BackColor = NewUI.labelCalibration.BackColor = NewUI.labelCalibrationSelect.BackColor = Color.White;

            NewUI.pictureBoxcalibrationSelect.Image = Resources.icon_arrow_dw;

            // Same popup close and reset to 0 as in pictureInfo_MouseDown.
            if (MaskOrCalibration != 0)
            {
                if (MaskOrCalibration == 4) multilangDialog.Close();
                else autopopupDialg.Close(); // Auto/Manual
                MaskOrCalibration = 0;
            }
        }

        /// <summary>
        /// Touch tab: puts bar1 in the title and clears only the trouble and default rows. The
        /// touch-mode, touch-area and calibration rows keep their state.
        /// </summary>
        private void pictureTouch_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            NewUI.pictureBoxTroubleBar.Image = null;
            NewUI.pictureBoxTrouble.BackColor = NewUI.labelTrouble.BackColor = Color.White;

            NewUI.picturetitle.Image = Resources.bar1;

            NewUI.pictureBoxTroubleSelect.Image = Resources.icon_arrow_dw;

            NewUI.pictureBoxDefaultBar.Image = null;
            NewUI.pictureBoxDefault.BackColor = NewUI.labelDefault.BackColor = Color.White;

            NewUI.pictureBoxDefaultSelect.Image = Resources.icon_arrow_dw;

            if (MaskOrCalibration != 0)
            {
                if (MaskOrCalibration == 4) multilangDialog.Close();
                else autopopupDialg.Close(); // Auto/Manual
                MaskOrCalibration = 0;
            }
        }

        /// <summary>
        /// Prepares the trouble dialog as it loads: localised texts, fonts, transparent flat
        /// buttons and panel placement. It then runs connectButton_Click and, unless FocusViewflag
        /// is set, buttonShutterOFF_Click.
        /// </summary>
        private void troubleDialg_Load(object sender, System.EventArgs e)
        {
            troubleDialg.buttonCancel.Text = CloseStr;
            troubleDialg.buttonShutterON.Text = VLightStr;  // on
            troubleDialg.buttonShutterOFF.Text = IRLightStr; // off
            // Language 6 gets a 9 pt label in defaultLangFont and every other language 10 pt.
            // Language 5 then overrides that with defaultKOLangFont at 10 pt, so this second check
            // must stay after the first.
            if ((int)Language == 6)
            {
                troubleDialg.label1.Font = new System.Drawing.Font(defaultLangFont, 9F);
            }
            else troubleDialg.label1.Font = new System.Drawing.Font(defaultLangFont, 10F);
            if ((int)Language == 5)
            {
                troubleDialg.label1.Font = new System.Drawing.Font(defaultKOLangFont, 10F);
            }
            troubleDialg.label1.Text = VeiwerStr;
            // Alpha 0 makes the color fully transparent, so only the BackgroundImage set by the
            // shutter handlers shows. Flat style with a zero border removes the button frame.
            troubleDialg.buttonCancel.BackColor = Color.FromArgb(0, 230, 230, 231); // Transparent
            troubleDialg.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            troubleDialg.buttonCancel.FlatAppearance.BorderSize = 0;
            troubleDialg.buttonShutterON.BackColor = Color.FromArgb(0, 230, 230, 231); // Transparent
            troubleDialg.buttonShutterON.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            troubleDialg.buttonShutterON.FlatAppearance.BorderSize = 0;
            troubleDialg.buttonShutterOFF.BackColor = Color.FromArgb(0, 230, 230, 231); // Transparent
            troubleDialg.buttonShutterOFF.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            troubleDialg.buttonShutterOFF.FlatAppearance.BorderSize = 0;
            // Normal view centres panel1 with integer division; for example, a 1280x800 dialog and
            // a 400x200 panel give (640-200, 400-100) = (440, 300). Focus view keeps it centred
            // horizontally but pins it to the top and shows the WXGA test pattern behind it.
            if (!FocusViewflag)
            {
                troubleDialg.panel1.Location = new System.Drawing.Point((int)((troubleDialg.Width / 2) - troubleDialg.panel1.Width / 2), (int)((troubleDialg.Height / 2) - troubleDialg.panel1.Height / 2));
            }
            else
            {
                troubleDialg.panel1.Location = new System.Drawing.Point((int)((troubleDialg.Width / 2) - troubleDialg.panel1.Width / 2), (int)(0));
                troubleDialg.BackgroundImage = Resources.Test_patternWXGA;
            }
            // The click handlers are called directly with null sender and args, so they must not
            // read either one.
            connectButton_Click(null, null);
            if (!FocusViewflag)
            {
                // Only in normal view; in focus view the shutter buttons and light mode are not
                // changed here.
                buttonShutterOFF_Click(null, null);
            }
            troubleDialg.Opacity = 100; // 100%
        }

        /// <summary>
        /// While a video device exists, copies the current frame from videoSourcePlayer into the
        /// trouble dialog's preview.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            if (videoDevice != null)
            {
                // The previous bitmap is disposed only after the picture box points at the new
                // one, so it never draws a disposed image. Each tick releases one old frame.
                var oldBmp = _UVCnoPointBmp;
                _UVCnoPointBmp = videoSourcePlayer.GetCurrentVideoFrame();
                troubleDialg.picturePreviewBox.Image = _UVCnoPointBmp;
                if (oldBmp != null) oldBmp.Dispose();
                // Update repaints the invalidated preview at once instead of waiting for the next
                // paint message.
                troubleDialg.picturePreviewBox.Update();
            }

        }

        /// <summary>
        /// Switches to the unlit mode. Between THStart(2500) and THStop it calls IRClose, calls
        /// UpdateRGBCalibrationNew twice with false, and calls LaserSyncTrigger(true).
        /// </summary>
        private void buttonShutterOFF_Click(object sender, System.EventArgs e)
        {
            THStart(2500);
            IRClose();
            UpdateRGBCalibrationNew(false, false);
            UpdateRGBCalibrationNew(false, false);

            // The ON and OFF buttons always get opposite image variants; here OFF shows its _p
            // image and ON its _n image.
            troubleDialg.buttonShutterON.BackgroundImage = Resources.realtime_ico_lit_n;
            troubleDialg.buttonShutterOFF.BackgroundImage = Resources.realtime_ico_nolit_p;
            LaserSyncTrigger(true);
            THStop();
        }

        /// <summary>
        /// Mirror of buttonShutterOFF_Click: IRopen, UpdateRGBCalibrationNew twice with true and
        /// LaserSyncTrigger(false), with the ON button showing its _p image. Both handlers keep
        /// THStart first and THStop last around the device calls.
        /// </summary>
        private void buttonShutterON_Click(object sender, System.EventArgs e)
        {
            THStart(2500);
            IRopen();
            UpdateRGBCalibrationNew(true, true);
            UpdateRGBCalibrationNew(true, true);

            troubleDialg.buttonShutterON.BackgroundImage = Resources.realtime_ico_lit_p;
            troubleDialg.buttonShutterOFF.BackgroundImage = Resources.realtime_ico_nolit_n;
            LaserSyncTrigger(false);

            THStop();
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            troubleDialg.Close();
        }

        /// <summary>
        /// Highlights the calibration row on press and puts bar1 in the title. It clears the
        /// touch-mode, touch-area and sensitivity rows, and paints the threshold track bar white
        /// along with the sensitivity row.
        /// </summary>
        private void labelCalibrationSelect_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            NewUI.pictureBoxTouchModeBar.Image = null;
            NewUI.pictureBoxTouchMode.BackColor = NewUI.labelTouchMode.BackColor = NewUI.labelTouchModeSelect.BackColor = Color.White;

            NewUI.picturetitle.Image = Resources.bar1;

            NewUI.pictureBoxTouchModeSelect.Image = Resources.icon_arrow_dw;

            NewUI.pictureBoxTouchAreaBar.Image = null;
            NewUI.pictureBoxTouchArea.BackColor = NewUI.labelTouchArea.BackColor = NewUI.labelTouchAreaSelect.BackColor = Color.White;

            NewUI.pictureBoxTouchAreaSelect.Image = Resources.icon_arrow_dw;

            NewUI.pictureBoxsensitivityBar.Image = null;
            NewUI.pictureBoxsensitivity.BackColor = NewUI.labelsensitivity.BackColor = NewUI.ThresholdtrackBar.BackColor = NewUI.labelSensivity.BackColor = Color.White;

            NewUI.pictureBoxSensitivitySelect.Image = Resources.icon_arrow_dw;

            NewUI.pictureBoxCalibrationBar.Image = Resources.select_bar;
            // 212,212,212 is the gray used for every highlighted row in this panel.
            NewUI.pictureBoxcalibration.BackColor = NewUI.labelCalibration.BackColor = NewUI.labelCalibrationSelect.BackColor = Color.FromArgb(212, 212, 212);

            NewUI.pictureBoxcalibrationSelect.Image = Resources.icon_arrow_dw_down;
        }

        /// <summary>
        /// Highlights only the touch-area row, including the arrow box's own background; other rows
        /// are left unchanged.
        /// </summary>
        private void pictureBoxTouchAreaSelect_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            NewUI.pictureBoxTouchAreaBar.Image = Resources.select_bar;
            NewUI.pictureBoxTouchArea.BackColor = NewUI.labelTouchArea.BackColor = NewUI.labelTouchAreaSelect.BackColor = NewUI.pictureBoxTouchAreaSelect.BackColor = Color.FromArgb(212, 212, 212);

            NewUI.pictureBoxTouchAreaSelect.Image = Resources.icon_arrow_dw_down;
        }

        /// <summary>
        /// Highlights the touch-mode row after clearing the touch-area, calibration and sensitivity
        /// rows. It is the only handler here that puts bar1_select in the title.
        /// </summary>
        private void labelTouchModeSelect_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            NewUI.pictureBoxTouchAreaBar.Image = null;
            NewUI.pictureBoxTouchArea.BackColor = NewUI.labelTouchArea.BackColor = NewUI.labelTouchAreaSelect.BackColor = Color.White;

            NewUI.pictureBoxTouchAreaSelect.Image = Resources.icon_arrow_dw;

            NewUI.pictureBoxCalibrationBar.Image = null;
            NewUI.pictureBoxcalibration.BackColor = NewUI.labelCalibration.BackColor = NewUI.labelCalibrationSelect.BackColor = Color.White;
            NewUI.pictureBoxcalibrationSelect.Image = Resources.icon_arrow_dw;

            NewUI.pictureBoxsensitivityBar.Image = null;
            NewUI.pictureBoxsensitivity.BackColor = NewUI.labelsensitivity.BackColor = NewUI.ThresholdtrackBar.BackColor = NewUI.labelSensivity.BackColor = Color.White;

            NewUI.pictureBoxSensitivitySelect.Image = Resources.icon_arrow_dw;

            NewUI.pictureBoxTouchModeBar.Image = Resources.select_bar;
            NewUI.pictureBoxTouchMode.BackColor = NewUI.labelTouchMode.BackColor = NewUI.labelTouchModeSelect.BackColor = Color.FromArgb(212, 212, 212);

            NewUI.picturetitle.Image = Resources.bar1_select;

            NewUI.pictureBoxTouchModeSelect.Image = Resources.icon_arrow_dw_down;
        }

        /// <summary>
        /// Highlights the touch-area row after clearing the touch-mode, calibration and sensitivity
        /// rows, and restores bar1 in the title.
        /// </summary>
        private void labelTouchAreaSelect_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            NewUI.pictureBoxTouchModeBar.Image = null;
            NewUI.pictureBoxTouchMode.BackColor = NewUI.labelTouchMode.BackColor = NewUI.labelTouchModeSelect.BackColor = Color.White;

            NewUI.picturetitle.Image = Resources.bar1;

            NewUI.pictureBoxTouchModeSelect.Image = Resources.icon_arrow_dw;

            NewUI.pictureBoxCalibrationBar.Image = null;
            NewUI.pictureBoxcalibration.BackColor = NewUI.labelCalibration.BackColor = NewUI.labelCalibrationSelect.BackColor = Color.White;

            NewUI.pictureBoxcalibrationSelect.Image = Resources.icon_arrow_dw;
            NewUI.pictureBoxsensitivityBar.Image = null;
            NewUI.pictureBoxsensitivity.BackColor = NewUI.labelsensitivity.BackColor = NewUI.ThresholdtrackBar.BackColor = NewUI.labelSensivity.BackColor = Color.White;

            NewUI.pictureBoxSensitivitySelect.Image = Resources.icon_arrow_dw;

            NewUI.pictureBoxTouchAreaBar.Image = Resources.select_bar;
            NewUI.pictureBoxTouchArea.BackColor = NewUI.labelTouchArea.BackColor = NewUI.labelTouchAreaSelect.BackColor = NewUI.pictureBoxTouchAreaSelect.BackColor = Color.FromArgb(212, 212, 212);

            NewUI.pictureBoxTouchAreaSelect.Image = Resources.icon_arrow_dw_down;
        }

        /// <summary>
        /// Toggles the AutoForm popup for the calibration row. ListForHidDevice runs first with a
        /// zero VendorID and fixed arguments, and nothing happens unless VID_List holds at least
        /// one item afterwards.
        /// </summary>
        private void labelCalibrationSelect_Click(object sender, System.EventArgs e)
        {
            Win32Api.HIDD_ATTRIBUTES VID2 = new Win32Api.HIDD_ATTRIBUTES();
            VID2.VendorID = 0;
            ListForHidDevice(VID2, string.Empty, 0, 3, false, false, 0);
            if ((VID_List.Items.Count > 0))
            {
                // With no popup open, a new AutoForm is built each time, so the handlers are
                // attached to a fresh instance and never stack on an old one.
                if (MaskOrCalibration == 0)
                {
                    autopopupDialg = new ObdaNor.AutoForm();
                    autopopupDialg.StartPosition = System.Windows.Forms.FormStartPosition.Manual;

                    // PointToScreen(0,0) gives the label's top-left corner in screen coordinates,
                    // so the popup opens over the label wherever the main window sits.
                    autopopupDialg.Location = new Point((NewUI.labelCalibrationSelect.PointToScreen(new Point(0, 0))).X, (NewUI.labelCalibrationSelect.PointToScreen(new Point(0, 0))).Y);
                    autopopupDialg.Load += new System.EventHandler(this.autopopupDialg_Load);
                    autopopupDialg.pictureAuto.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureAuto_MouseDown);
                    autopopupDialg.pictureManual.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureManual_MouseDown);
                    // The labels forward to the same click handlers as the pictures, so clicking
                    // the text or the icon picks the same option.
                    autopopupDialg.pictureAuto.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureAuto_MouseClick);
                    autopopupDialg.pictureManual.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureManual_MouseClick);
                    autopopupDialg.label1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureAuto_MouseClick);
                    autopopupDialg.label2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureManual_MouseClick);
                    // This handler resets the touch-mode, touch-area and calibration rows whenever
                    // the popup closes.
                    autopopupDialg.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.autopopupDialg_FormClosed);
                    // Language 5 uses defaultKOLangFont at 11 pt; every other language uses
                    // defaultLangFont at 10 pt.
                    if (Language != 5)
                    {
                        autopopupDialg.label1.Font = new System.Drawing.Font(defaultLangFont, 10F);
                        autopopupDialg.label2.Font = new System.Drawing.Font(defaultLangFont, 10F);
                    }
                    else
                    {
                        autopopupDialg.label1.Font = new System.Drawing.Font(defaultKOLangFont, 11F);
                        autopopupDialg.label2.Font = new System.Drawing.Font(defaultKOLangFont, 11F);
                    }
                    // Shown without an owner form, while the touch-area and touch-mode rows pass
                    // this to Show.
                    autopopupDialg.Show();
                    // State 2 marks the calibration popup as open. The next click on any of the
                    // three rows closes it instead of opening another.
                    MaskOrCalibration = 2;
                }
                else
                {
                    // A second click closes whichever popup is open, even one opened from another
                    // row, and clears the calibration row highlight.
                    if (MaskOrCalibration == 4) multilangDialog.Close();
                    else autopopupDialg.Close(); // Auto/Manual
                    NewUI.pictureBoxCalibrationBar.Image = null;
                    NewUI.pictureBoxcalibration.BackColor = NewUI.labelCalibration.BackColor = NewUI.labelCalibrationSelect.BackColor = Color.White;
                    MaskOrCalibration = 0;
                }
            }
        }

        /// <summary>
        /// The same toggle as labelCalibrationSelect_Click for the touch-area row, anchored at
        /// labelTouchAreaSelect and recorded as state 1.
        /// </summary>
        private void labelTouchAreaSelect_Click(object sender, System.EventArgs e)
        {
            Win32Api.HIDD_ATTRIBUTES VID2 = new Win32Api.HIDD_ATTRIBUTES();
            VID2.VendorID = 0;
            ListForHidDevice(VID2, string.Empty, 0, 3, false, false, 0);
            if ((VID_List.Items.Count > 0))
            {
                if (MaskOrCalibration == 0)
                {
                    autopopupDialg = new ObdaNor.AutoForm();
                    autopopupDialg.StartPosition = System.Windows.Forms.FormStartPosition.Manual;

                    autopopupDialg.Location = new Point(NewUI.labelTouchAreaSelect.PointToScreen(new Point(0, 0)).X, NewUI.labelTouchAreaSelect.PointToScreen(new Point(0, 0)).Y);
                    autopopupDialg.Load += new System.EventHandler(this.autopopupDialg_Load);
                    autopopupDialg.pictureAuto.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureAuto_MouseDown);
                    autopopupDialg.pictureManual.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureManual_MouseDown);
                    autopopupDialg.pictureAuto.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureAuto_MouseClick);
                    autopopupDialg.pictureManual.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureManual_MouseClick);
                    autopopupDialg.label1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureAuto_MouseClick);
                    autopopupDialg.label2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureManual_MouseClick);
                    autopopupDialg.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.autopopupDialg_FormClosed);
                    if (Language != 5)
                    {
                        autopopupDialg.label1.Font = new System.Drawing.Font(defaultLangFont, 10F);
                        autopopupDialg.label2.Font = new System.Drawing.Font(defaultLangFont, 10F);
                    }
                    else
                    {
                        autopopupDialg.label1.Font = new System.Drawing.Font(defaultKOLangFont, 11F);
                        autopopupDialg.label2.Font = new System.Drawing.Font(defaultKOLangFont, 11F);
                    }
                    // Passing this makes DriverForm the owner, so the popup stays in front of it.
                    autopopupDialg.Show(this);
                    MaskOrCalibration = 1;
                }
                else
                {
                    // Closes the open popup and clears the calibration row. When the popup is the
                    // AutoForm, autopopupDialg_FormClosed clears the remaining rows.
                    if (MaskOrCalibration == 4) multilangDialog.Close();
                    else autopopupDialg.Close(); // Auto/Manual
                    NewUI.pictureBoxCalibrationBar.Image = null;
                    NewUI.pictureBoxcalibration.BackColor = NewUI.labelCalibration.BackColor = NewUI.labelCalibrationSelect.BackColor = Color.White;
                    MaskOrCalibration = 0;
                }
            }
        }

        /// <summary>
        /// Runs after any AutoForm popup closes: it clears the touch-mode, touch-area and
        /// calibration rows and restores bar1 in the title. It leaves MaskOrCalibration alone; the
        /// callers reset it after Close.
        /// </summary>
        private void autopopupDialg_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            NewUI.pictureBoxTouchModeBar.Image = null;
            NewUI.pictureBoxTouchMode.BackColor = NewUI.labelTouchMode.BackColor = NewUI.labelTouchModeSelect.BackColor = Color.White;

            NewUI.picturetitle.Image = Resources.bar1;

            NewUI.pictureBoxTouchModeSelect.Image = Resources.icon_arrow_dw;

            NewUI.pictureBoxTouchAreaBar.Image = null;
            NewUI.pictureBoxTouchArea.BackColor = NewUI.labelTouchArea.BackColor = NewUI.labelTouchAreaSelect.BackColor = Color.White;

            NewUI.pictureBoxTouchAreaSelect.Image = Resources.icon_arrow_dw;

            NewUI.pictureBoxCalibrationBar.Image = null;
            NewUI.pictureBoxcalibration.BackColor = NewUI.labelCalibration.BackColor = NewUI.labelCalibrationSelect.BackColor = Color.White;

            NewUI.pictureBoxcalibrationSelect.Image = Resources.icon_arrow_dw;
        }

        /// <summary>
        /// Touch-mode version of the popup toggle. Here state 3 is written before the form is
        /// built, so it is already set when Show raises the Load event.
        /// </summary>
        private void labelTouchModeSelect_Click(object sender, System.EventArgs e)
        {
            Win32Api.HIDD_ATTRIBUTES VID2 = new Win32Api.HIDD_ATTRIBUTES();
            VID2.VendorID = 0;
            ListForHidDevice(VID2, string.Empty, 0, 3, false, false, 0);

            if ((VID_List.Items.Count > 0))
            {
                if (MaskOrCalibration == 0)
                {
                    MaskOrCalibration = 3;
                    autopopupDialg = new ObdaNor.AutoForm();
                    autopopupDialg.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                    autopopupDialg.Location = new Point(NewUI.labelTouchModeSelect.PointToScreen(new Point(0, 0)).X, NewUI.labelTouchModeSelect.PointToScreen(new Point(0, 0)).Y);
                    autopopupDialg.Load += new System.EventHandler(this.autopopupDialg_Load);
                    autopopupDialg.pictureAuto.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureAuto_MouseDown);
                    autopopupDialg.pictureManual.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureManual_MouseDown);
                    autopopupDialg.pictureAuto.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureAuto_MouseClick);
                    autopopupDialg.pictureManual.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureManual_MouseClick);
                    autopopupDialg.label1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureAuto_MouseClick);
                    autopopupDialg.label2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureManual_MouseClick);
                    autopopupDialg.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.autopopupDialg_FormClosed);
                    if (Language != 5)
                    {
                        autopopupDialg.label1.Font = new System.Drawing.Font(defaultLangFont, 10F);
                        autopopupDialg.label2.Font = new System.Drawing.Font(defaultLangFont, 10F);
                    }
                    else
                    {
                        autopopupDialg.label1.Font = new System.Drawing.Font(defaultKOLangFont, 11F);
                        autopopupDialg.label2.Font = new System.Drawing.Font(defaultKOLangFont, 11F);
                    }
                    autopopupDialg.Show(this);
                }
                else
                {
                    // Besides closing the popup, this branch clears the touch-mode row and
                    // restores bar1 in the title directly.
                    if (MaskOrCalibration == 4) multilangDialog.Close();
                    else autopopupDialg.Close(); // Auto/Manual
                    NewUI.pictureBoxTouchModeBar.Image = null;
                    NewUI.pictureBoxTouchMode.BackColor = NewUI.labelTouchMode.BackColor = NewUI.labelTouchModeSelect.BackColor = Color.White;

                    NewUI.picturetitle.Image = Resources.bar1;

                    MaskOrCalibration = 0;
                }
            }
        }

        /// <summary>
        /// Highlights the support row on click; pictureBoxSupportBar_MouseUp clears it again and
        /// opens help.
        /// </summary>
        private void pictureBoxSupportBar_Click(object sender, System.EventArgs e)
        {
            NewUI.pictureBoxSupportBar.Image = Resources.select_bar;
            NewUI.pictureBoxSupport.BackColor = NewUI.labelSupport.BackColor = Color.FromArgb(212, 212, 212);

            NewUI.pictureBoxSupportSelect.Image = Resources.icon_arrow_dw_down;
        }

        /// <summary>
        /// Opens the Help folder beside the executable through the shell. Any exception from
        /// Process.Start, such as one for a missing folder, is shown in a message box instead of
        /// propagating.
        /// </summary>
        private void Menu_Help_Click()
        {
            string strPath = System.Windows.Forms.Application.StartupPath + "\\Help";
            string Language = System.Globalization.CultureInfo.CurrentCulture.Name.Substring(0, 2);
            try
            {
                Process.Start(strPath);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// WinForms raises Click before MouseUp, so the highlight from pictureBoxSupportBar_Click
        /// is cleared here before help opens.
        /// </summary>
        private void pictureBoxSupportBar_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            NewUI.pictureBoxSupportBar.Image = null;
            NewUI.pictureBoxSupport.BackColor = NewUI.labelSupport.BackColor = Color.White;

            NewUI.pictureBoxSupportSelect.Image = Resources.icon_arrow_dw;
            Menu_Help_Click();
        }

        /// <summary>
        /// Refreshes Global.fwstring from GetFWVersion and shows the about box with the version
        /// string, firmwareValue as text, the OK caption and the language. It then puts bar3 in the
        /// title and clears the About row.
        /// </summary>
        private void pictureBoxAboutBar_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            DriverForm.Global.fwstring = GetFWVersion();
            WindowsFormsUI.MainForm.UserAboutBox(VerStr, firmwareValue.ToString(), OKStr, Language);
            NewUI.picturetitle.Image = Resources.bar3; // About at Title bar

            NewUI.pictureBoxAboutBar.Image = null;
            NewUI.pictureBoxAbout.BackColor = NewUI.labelAbout.BackColor = Color.White;

            NewUI.pictureBoxAboutSelect.Image = Resources.icon_arrow_dw;
        }

        /// <summary>
        /// Installation row: closes only multilangDialog (state 4); an open AutoForm popup and its
        /// state stay as they are.
        /// </summary>
        private void pictureBoxInstallationBar_Click(object sender, System.EventArgs e)
        {
            if (MaskOrCalibration == 4)
            {
                multilangDialog.Close();
                MaskOrCalibration = 0;
            }

            // Clears the trouble and default rows, then highlights the installation row and puts
            // bar2_select in the title.
            NewUI.pictureBoxTroubleBar.Image = null;
            NewUI.pictureBoxTrouble.BackColor = NewUI.labelTrouble.BackColor = Color.White;

            NewUI.pictureBoxTroubleSelect.Image = Resources.icon_arrow_dw;

            NewUI.pictureBoxDefaultBar.Image = null;
            NewUI.pictureBoxDefault.BackColor = NewUI.labelDefault.BackColor = Color.White;

            NewUI.pictureBoxDefaultSelect.Image = Resources.icon_arrow_dw;

            NewUI.picturetitle.Image = Resources.bar2_select;

            NewUI.pictureBoxInstallationBar.Image = Resources.select_bar;

            NewUI.pictureBoxInstallation.BackColor = NewUI.labelInstallation.BackColor = Color.FromArgb(212, 212, 212);

            NewUI.pictureBoxInstallSelect.Image = Resources.icon_arrow_dw_down;
        }
    }
}
