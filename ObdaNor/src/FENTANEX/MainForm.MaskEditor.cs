/*
 * Sets up the manual mask editor and turns mouse input on its preview image into mask point
 * coordinates. ManualMaskProcess builds the dialogs and routes their events to MainForm handlers,
 * so all editing state lives in MainForm fields: MaskBuffer, MaskBufferTemp, ManualMaskPointIndex,
 * Passflag, UpdateMask and MaskOrCalibration. Editing runs only while MaskOrCalibration is 1,
 * which a click on the preview sets. For a drag, MouseDown saves the current point into
 * MaskBufferTemp and may switch the active handle, MouseMove follows the cursor, and MouseUp
 * commits the point or restores the saved value. Each step checks the position against a zone that
 * depends on CMOSProjectorMode, SPType and ManualMaskPointIndex.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using Microsoft.VisualBasic;
using System.Drawing;
using AForge.Imaging.Filters;
using System.Management;

namespace FENTANEX
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Builds and shows the dialogs used for manual mask editing and attaches their controls to
        /// MainForm handlers. Each call creates new form instances and replaces the references held
        /// in autoMsgDialg and installationDialg, so handlers attach only to the new instances.
        /// </summary>
        private void ManualMaskProcess()
        {
            // AutoMsgForm gets handlers for its start button and its Load event here, but this
            // method does not show it.
            autoMsgDialg = new AutoMsgForm();
            autoMsgDialg.buttonStart.Click += new EventHandler(buttonStart_Click);
            autoMsgDialg.buttonStart.MouseDown += new MouseEventHandler(buttonStart_MouseDown);
            autoMsgDialg.buttonStart.MouseUp += new MouseEventHandler(buttonStart_MouseUp);
            autoMsgDialg.Load += new EventHandler(autoMsgDialg_Load);
            // Blocks the calling thread for 200 ms before the second dialog is built; no messages
            // are processed on that thread meanwhile.
            Thread.Sleep(200);

            installationDialg = new TInstallForm();
            installationDialg.buttonICancel.Click += new EventHandler(buttonICancel_Click);
            installationDialg.buttonICancel.MouseDown += new MouseEventHandler(buttonICancel_MouseDown);
            installationDialg.buttonICancel.MouseUp += new MouseEventHandler(buttonICancel_MouseUp);
            // The light and dark picture boxes each get their own install handler.
            installationDialg.pictureBoxlight.Click += new EventHandler(installpictureBoxlight_Click);
            installationDialg.pictureBoxdark.Click += new EventHandler(installpictureBoxdark_Click);
            // The dialog's timer drives ViewMasktimer1_Tick. It is started just before the dialog
            // is shown, so ticks can arrive as soon as the message loop runs.
            installationDialg.timer1.Tick += new EventHandler(ViewMasktimer1_Tick);
            installationDialg.Load += new System.EventHandler(installationDialg_Load);
            installationDialg.Paint += new PaintEventHandler(installationDialg_Paint);

            // Paint and the three mouse events of the preview all route to handlers in this class.
            // They depend on each other through the shared mask fields, so they work only as a
            // set.
            installationDialg.picturePreviewBox.Paint += new System.Windows.Forms.PaintEventHandler(picturePreviewBox_Paint);
            installationDialg.picturePreviewBox.Click += new System.EventHandler(picturePreviewBox_Click);
            installationDialg.picturePreviewBox.MouseDown += new System.Windows.Forms.MouseEventHandler(picturePreviewBox_MouseDown);
            installationDialg.picturePreviewBox.MouseMove += new System.Windows.Forms.MouseEventHandler(picturePreviewBox_MouseMove);
            installationDialg.picturePreviewBox.MouseUp += new System.Windows.Forms.MouseEventHandler(picturePreviewBox_MouseUp);
            // picturePreviewBox_MouseDown also calls these eight handlers directly when a press
            // lands on a drawn handle. In that case it passes the preview box as sender and a
            // MouseEventArgs as e, so the handlers must accept both.
            installationDialg.buttonP1.Click += new System.EventHandler(buttonP1_Click);
            installationDialg.buttonP2.Click += new System.EventHandler(buttonP2_Click);
            installationDialg.buttonP3.Click += new System.EventHandler(buttonP3_Click);
            installationDialg.buttonP4.Click += new System.EventHandler(buttonP4_Click);
            installationDialg.buttonP5.Click += new System.EventHandler(buttonP5_Click);
            installationDialg.buttonP6.Click += new System.EventHandler(buttonP6_Click);
            installationDialg.buttonP7.Click += new System.EventHandler(buttonP7_Click);
            installationDialg.buttonP8.Click += new System.EventHandler(buttonP8_Click);

            installationDialg.ExposuretrackBar.ValueChanged += new System.EventHandler(ExposuretrackBar_ValueChanged);

            // With KeyPreview on, the form sees key events before the focused child control, so
            // installationDialg_KeyUp runs even when a button or the preview has focus.
            installationDialg.KeyPreview = true;
            installationDialg.KeyUp += new KeyEventHandler(installationDialg_KeyUp);
            installationDialg.FormClosed += new FormClosedEventHandler(installationDialg_FormClosed);

            // Korean uses defaultKOLangFont at 11 pt, and every other Language value uses
            // defaultLangFont at 10 pt. This applies to both labels and the cancel button.
            if (Language != (int)LANGTYPE.LANG_KOREAN)
            {
                installationDialg.label1.Font = new Font(defaultLangFont, 10);
                installationDialg.label2.Font = new Font(defaultLangFont, 10);
                installationDialg.buttonICancel.Font = new Font(defaultLangFont, 10);
            }
            else
            {
                installationDialg.label1.Font = new Font(defaultKOLangFont, 11);
                installationDialg.label2.Font = new Font(defaultKOLangFont, 11);
                installationDialg.buttonICancel.Font = new Font(defaultKOLangFont, 11);
            }
            installationDialg.timer1.Start();
            // Show(this) opens the dialog modeless and owned by MainForm, so this method returns
            // at once and the editing continues through events. TopMost is set only after the
            // dialog is visible.
            installationDialg.Show(this);
            installationDialg.TopMost = true;
        }

#region CorrectImage

        /// <summary>
        /// Switches MaskOrCalibration to 1, the value every mouse handler below checks before it
        /// changes MaskBuffer.
        /// </summary>
        private void picturePreviewBox_Click(object sender, EventArgs e)
        {
            MaskOrCalibration = 1;
        }

        /// <summary>
        /// Finishes a drag when the left button is released. If the release lies inside the preview
        /// and inside the allowed zone for ManualMaskPointIndex, the scaled position is stored.
        /// Otherwise the point goes back to MaskBufferTemp, the value saved on MouseDown.
        /// </summary>
        private void picturePreviewBox_MouseUp(object sender, MouseEventArgs e)
        {
            // Dividing Y by HRatio (3/4) stretches it by 4/3. Dividing X by WRatio (1/2) doubles
            // it, and that is used only for non-SP15 types.
            float HRatio = 3 / 4f;
            float WRatio = 1 / 2f;
            // The bounds test is strict. A release with X or Y equal to 0, or equal to the
            // preview's Width or Height, counts as outside and falls to the restore branch at the
            // end.
            if ((e.Button == MouseButtons.Left) && (e.X > 0) && (e.Y > 0) && (e.X < installationDialg.picturePreviewBox.Width) && (e.Y < installationDialg.picturePreviewBox.Height) && (MaskOrCalibration == 1))
            {
                float Ratio = 0.0f;
                // Ratio is 0.7 when the primary screen is at most 800 wide or at most 600 high,
                // and 1.0 otherwise. Every stored coordinate is divided by it.
                Rectangle rect = Screen.PrimaryScreen.Bounds;
                if ((rect.Width <= 800) || (Screen.PrimaryScreen.Bounds.Height <= 600))
                {
                    Ratio = 0.7f;
                }
                else
                {
                    Ratio = 1.0f;
                }
                // The zone depends on CMOSProjectorMode (0 or any other value) and on SPType: SP15
                // uses eight points and the other types use four. Zones are built from integer
                // halves and quarters of the preview size with strict comparisons, so a position
                // exactly on a dividing line is rejected. If ManualMaskPointIndex has no case in
                // the chosen branch, Passflag keeps its previous value.
                if (CMOSProjectorMode == 0)
                {
                    if (SPType == (int)SPTYPE.SP15)
                    {
                        // Mode 0, SP15, point 1: top-left quadrant. For a 400x300 preview this
                        // means X<200 and Y<150.
                        if (ManualMaskPointIndex == 1)
                        {
                            if (e.X >= (installationDialg.picturePreviewBox.Width / 2) || e.Y >= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 2)
                        {
                            // Point 2: between the vertical quarter lines (100<X<300 for width
                            // 400) and in the top half.
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 4) || e.X >= (installationDialg.picturePreviewBox.Width * 3 / 4) || e.Y >= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 3)
                        {
                            // Point 3: top-right quadrant.
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 2) || e.Y >= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 4)
                        {
                            // Point 4: anywhere in the right half; Y is not restricted.
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 5)
                        {
                            // Point 5: right half and the middle vertical band H/4<Y<3H/4, which
                            // is 75<Y<225 for height 300.
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 2) || e.Y <= (installationDialg.picturePreviewBox.Height / 4) || e.Y >= (installationDialg.picturePreviewBox.Height * 3 / 4))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 6)
                        {
                            // Point 6: the central box bounded by all four quarter lines.
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 4) || e.X >= (installationDialg.picturePreviewBox.Width * 3 / 4) || e.Y <= (installationDialg.picturePreviewBox.Height / 4) || e.Y >= (installationDialg.picturePreviewBox.Height * 3 / 4))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 7)
                        {
                            // Point 7: left half and the middle vertical band.
                            if (e.X >= (installationDialg.picturePreviewBox.Width / 2) || e.Y <= (installationDialg.picturePreviewBox.Height / 4) || e.Y >= (installationDialg.picturePreviewBox.Height * 3 / 4))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 8)
                        {
                            // Point 8: anywhere in the left half.
                            if (e.X >= (installationDialg.picturePreviewBox.Width / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                    }
                    else
                    {
                        // Mode 0, four-point types: points 1 to 4 go clockwise through the
                        // quadrants, starting top-left, then top-right, bottom-right and
                        // bottom-left.
                        if (ManualMaskPointIndex == 1)
                        {
                            if (e.X >= (installationDialg.picturePreviewBox.Width / 2) || e.Y >= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 2)
                        {
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 2) || e.Y >= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 3)
                        {
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 2) || e.Y <= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 4)
                        {
                            if (e.X >= (installationDialg.picturePreviewBox.Width / 2) || e.Y <= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                    }
                }
                else
                {
                    // Any non-zero CMOSProjectorMode, SP15, point 1: left half and the middle
                    // vertical band.
                    if (SPType == (int)SPTYPE.SP15)
                    {
                        if (ManualMaskPointIndex == 1)
                        {
                            if (e.X >= (installationDialg.picturePreviewBox.Width / 2) || e.Y <= (installationDialg.picturePreviewBox.Height / 4) || e.Y >= (installationDialg.picturePreviewBox.Height * 3 / 4))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 2)
                        {
                            // Point 2: the central box.
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 4) || e.X >= (installationDialg.picturePreviewBox.Width * 3 / 4) || e.Y <= (installationDialg.picturePreviewBox.Height / 4) || e.Y >= (installationDialg.picturePreviewBox.Height * 3 / 4))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 3)
                        {
                            // Point 3: right half and the middle vertical band.
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 2) || e.Y <= (installationDialg.picturePreviewBox.Height / 4) || e.Y >= (installationDialg.picturePreviewBox.Height * 3 / 4))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 4)
                        {
                            // Point 4: anywhere in the right half.
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 5)
                        {
                            // Point 5: bottom-right quadrant.
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 2) || e.Y <= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 6)
                        {
                            // Point 6: between the vertical quarter lines and in the bottom half.
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 4) || e.X >= (installationDialg.picturePreviewBox.Width * 3 / 4) || e.Y <= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 7)
                        {
                            // Point 7: bottom-left quadrant.
                            if (e.X >= (installationDialg.picturePreviewBox.Width / 2) || e.Y <= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 8)
                        {
                            // Point 8: anywhere in the left half.
                            if (e.X >= (installationDialg.picturePreviewBox.Width / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                    }
                    else
                    {
                        // Four-point types use the same clockwise quadrants as in mode 0.
                        if (ManualMaskPointIndex == 1)
                        {
                            if (e.X >= (installationDialg.picturePreviewBox.Width / 2) || e.Y >= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 2)
                        {
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 2) || e.Y >= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 3)
                        {
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 2) || e.Y <= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 4)
                        {
                            if (e.X >= (installationDialg.picturePreviewBox.Width / 2) || e.Y <= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                    }
                }
                // A stored value is the preview position times 16, with Y also divided by HRatio,
                // and both divided by Ratio before truncating to int. Example: SP15 at Ratio 1.0,
                // release at (100,120), gives X = 1600 and Y = 120/0.75*16 = 2560. At Ratio 0.7, X
                // becomes 1600/0.7 = 2285.7, stored as 2285.
                if (SPType == (int)SPTYPE.SP15)
                {
                    // A rejected release writes MaskBufferTemp back, undoing every position
                    // MouseMove wrote during the drag.
                    if (Passflag)
                    {
                        // e.X * 16 is integer arithmetic; only the division by Ratio is done in
                        // float.
                        MaskBuffer[ManualMaskPointIndex - 1].X = (int)(e.X * (16) / Ratio);
                        MaskBuffer[ManualMaskPointIndex - 1].Y = (int)((double)e.Y / HRatio * (16) / Ratio);
                    }
                    else
                        MaskBuffer[ManualMaskPointIndex - 1] = MaskBufferTemp;
                }
                else
                {
                    if (Passflag)
                    {
                        // For non-SP15 types X is doubled first. X=100 at Ratio 1.0 gives
                        // 100/0.5*16 = 3200.
                        MaskBuffer[ManualMaskPointIndex - 1].X = (int)(((e.X / WRatio) * (16)) / Ratio);
                        MaskBuffer[ManualMaskPointIndex - 1].Y = (int)((double)e.Y / HRatio * 16 / Ratio);
                    }
                    else
                        MaskBuffer[ManualMaskPointIndex - 1] = MaskBufferTemp;
                }
                // Passflag is set back to true after every handled release, so later events start
                // from an accepted state.
                Passflag = true;
                // Refresh repaints right away, so picturePreviewBox_Paint draws the committed or
                // restored point.
                installationDialg.picturePreviewBox.Refresh();
            }
            else if ((e.Button == MouseButtons.Left) && (MaskOrCalibration == 1))
            {
                // A left-button release outside the preview while in mask mode always restores the
                // point saved on MouseDown.
                MaskBuffer[ManualMaskPointIndex - 1] = MaskBufferTemp;
                Passflag = true;
                installationDialg.picturePreviewBox.Refresh();
            }
        }

        /// <summary>
        /// Moves the active point while the left button is held. It uses the same bounds test,
        /// Ratio and zone table as MouseUp. An out-of-zone position is not restored from
        /// MaskBufferTemp here; that happens on release.
        /// </summary>
        private void picturePreviewBox_MouseMove(object sender, MouseEventArgs e)
        {
            float HRatio = 3 / 4f;
            float WRatio = 1 / 2f;

            // Only left-button drags inside the preview, and only in mask mode, reach the zone
            // test.
            if ((e.Button == MouseButtons.Left) && (e.X > 0) && (e.Y > 0) && (e.X < installationDialg.picturePreviewBox.Width) && (e.Y < installationDialg.picturePreviewBox.Height) && (MaskOrCalibration == 1))
            {
                float Ratio = 0.0f;
                Rectangle rect = Screen.PrimaryScreen.Bounds;
                if ((rect.Width <= 800) || (Screen.PrimaryScreen.Bounds.Height <= 600))
                {
                    Ratio = 0.7f;
                }
                else
                {
                    Ratio = 1.0f;
                }
                // This zone table matches the ones in MouseDown and MouseUp case for case. Change
                // all three together, or a point accepted during the drag would be rejected on
                // release.
                if (CMOSProjectorMode == 0)
                {
                    if (SPType == (int)SPTYPE.SP15)
                    {
                        // Mode 0, SP15 zones: 1 top-left, 2 top middle, 3 top-right, 4 right half,
                        // 5 right middle band, 6 center, 7 left middle band, 8 left half.
                        if (ManualMaskPointIndex == 1)
                        {
                            if (e.X >= (installationDialg.picturePreviewBox.Width / 2) || e.Y >= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 2)
                        {
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 4) || e.X >= (installationDialg.picturePreviewBox.Width * 3 / 4) || e.Y >= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 3)
                        {
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 2) || e.Y >= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 4)
                        {
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 5)
                        {
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 2) || e.Y <= (installationDialg.picturePreviewBox.Height / 4) || e.Y >= (installationDialg.picturePreviewBox.Height * 3 / 4))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 6)
                        {
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 4) || e.X >= (installationDialg.picturePreviewBox.Width * 3 / 4) || e.Y <= (installationDialg.picturePreviewBox.Height / 4) || e.Y >= (installationDialg.picturePreviewBox.Height * 3 / 4))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 7)
                        {
                            if (e.X >= (installationDialg.picturePreviewBox.Width / 2) || e.Y <= (installationDialg.picturePreviewBox.Height / 4) || e.Y >= (installationDialg.picturePreviewBox.Height * 3 / 4))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 8)
                        {
                            if (e.X >= (installationDialg.picturePreviewBox.Width / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                    }
                    else
                    {
                        // Mode 0, four-point types: clockwise quadrants starting top-left.
                        if (ManualMaskPointIndex == 1)
                        {
                            if (e.X >= (installationDialg.picturePreviewBox.Width / 2) || e.Y >= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 2)
                        {
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 2) || e.Y >= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 3)
                        {
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 2) || e.Y <= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 4)
                        {
                            if (e.X >= (installationDialg.picturePreviewBox.Width / 2) || e.Y <= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                    }
                }
                else
                {
                    // Non-zero mode, SP15 zones: 1 left middle band, 2 center, 3 right middle
                    // band, 4 right half, 5 bottom-right, 6 bottom middle, 7 bottom-left, 8 left
                    // half.
                    if (SPType == (int)SPTYPE.SP15)
                    {
                        if (ManualMaskPointIndex == 1)
                        {
                            if (e.X >= (installationDialg.picturePreviewBox.Width / 2) || e.Y <= (installationDialg.picturePreviewBox.Height / 4) || e.Y >= (installationDialg.picturePreviewBox.Height * 3 / 4))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 2)
                        {
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 4) || e.X >= (installationDialg.picturePreviewBox.Width * 3 / 4) || e.Y <= (installationDialg.picturePreviewBox.Height / 4) || e.Y >= (installationDialg.picturePreviewBox.Height * 3 / 4))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 3)
                        {
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 2) || e.Y <= (installationDialg.picturePreviewBox.Height / 4) || e.Y >= (installationDialg.picturePreviewBox.Height * 3 / 4))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 4)
                        {
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 5)
                        {
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 2) || e.Y <= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 6)
                        {
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 4) || e.X >= (installationDialg.picturePreviewBox.Width * 3 / 4) || e.Y <= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 7)
                        {
                            if (e.X >= (installationDialg.picturePreviewBox.Width / 2) || e.Y <= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 8)
                        {
                            if (e.X >= (installationDialg.picturePreviewBox.Width / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                    }
                    else
                    {
                        // Non-zero mode, four-point types: the same clockwise quadrants.
                        if (ManualMaskPointIndex == 1)
                        {
                            if (e.X >= (installationDialg.picturePreviewBox.Width / 2) || e.Y >= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 2)
                        {
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 2) || e.Y >= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 3)
                        {
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 2) || e.Y <= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 4)
                        {
                            if (e.X >= (installationDialg.picturePreviewBox.Width / 2) || e.Y <= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                    }
                }
                // UpdateMask is set on every in-bounds drag step, whether or not the position
                // passed the zone test.
                UpdateMask = true;
                // For SP15 the point moves only while the cursor stays in its zone, so the handle
                // stays at the last valid position.
                if (SPType == (int)SPTYPE.SP15)
                {
                    if (Passflag)
                    {
                        MaskBuffer[ManualMaskPointIndex - 1].X = (int)(e.X * (16) / Ratio);
                        MaskBuffer[ManualMaskPointIndex - 1].Y = (int)((double)e.Y / HRatio * (16) / Ratio);
                    }
                }
                else
                {
                    // Non-SP15 types write the position without checking Passflag, so the point
                    // follows the cursor anywhere in the preview; MouseUp then undoes an
                    // out-of-zone release. e.X / WRatio is already float arithmetic: X = 101 gives
                    // 202, times 16 is 3232 at Ratio 1.0.
                    MaskBuffer[ManualMaskPointIndex - 1].X = (int)((((float)(e.X / WRatio)) * (16)) / Ratio);
                    MaskBuffer[ManualMaskPointIndex - 1].Y = (int)((double)e.Y / HRatio * 16 / Ratio);
                }
                installationDialg.picturePreviewBox.Refresh();
            }
            else
            {
                // If the left button is down but the cursor is outside the preview or mask mode is
                // off, Passflag becomes false; with no left button it becomes true. Both cases
                // repaint.
                if (e.Button == MouseButtons.Left)
                {
                    Passflag = false;
                    installationDialg.picturePreviewBox.Refresh();
                }
                else
                {
                    Passflag = true;
                    installationDialg.picturePreviewBox.Refresh();
                }
            }
        }
        /// <summary>
        /// Starts a drag. It saves the current point, lets a press on a drawn handle select that
        /// handle's point, then applies the same zone test and scaling as MouseMove.
        /// </summary>
        private void picturePreviewBox_MouseDown(object sender, MouseEventArgs e)
        {
            float HRatio = 3 / 4f;
            float WRatio = 1 / 2f;
            // Unlike MouseMove and MouseUp, there is no bounds test here; any left press in mask
            // mode goes on to the steps below.
            if ((e.Button == MouseButtons.Left) && (MaskOrCalibration == 1))
            {
                float Ratio = 0.0f;
                Rectangle rect = Screen.PrimaryScreen.Bounds;
                if ((rect.Width <= 800) || (Screen.PrimaryScreen.Bounds.Height <= 600))
                {
                    Ratio = 0.7f;
                }
                else
                {
                    Ratio = 1.0f;
                }
                // UpdateMask is set on every left press in mask mode.
                UpdateMask = true;
                // MaskBufferTemp is taken before the handle hit test, so it holds the point for
                // the ManualMaskPointIndex in effect when the button went down.
                MaskBufferTemp = MaskBuffer[ManualMaskPointIndex - 1];
                // MaskBufferDraw entries are compared directly with the mouse position, so they
                // are in preview coordinates, not the scaled MaskBuffer units. Entries 0 to 7 are
                // read until the first hit, even for four-point types.
                for (int i = 0; i < 8; i++)
                {
                    // Squared distance is compared with squared CircleRadius. Example:
                    // CircleRadius 10, handle at (100,100), press at (105,108) gives 25+64 = 89 <=
                    // 100, a hit.
                    if ((Math.Pow(e.X - MaskBufferDraw[i].X, 2) + Math.Pow(e.Y - MaskBufferDraw[i].Y, 2)) <= (CircleRadius * CircleRadius))
                    {
                        // Handle i maps to buttonP(i+1)_Click, the same handler as the dialog's
                        // point buttons, with the preview box passed as sender.
                        switch (i)
                        {
                            case 0:
                                buttonP1_Click(sender, e);
                                break;
                            case 1:
                                buttonP2_Click(sender, e);
                                break;
                            case 2:
                                buttonP3_Click(sender, e);
                                break;
                            case 3:
                                buttonP4_Click(sender, e);
                                break;
                            case 4:
                                buttonP5_Click(sender, e);
                                break;
                            case 5:
                                buttonP6_Click(sender, e);
                                break;
                            case 6:
                                buttonP7_Click(sender, e);
                                break;
                            case 7:
                                buttonP8_Click(sender, e);
                                break;
                        }
                        // Only the first handle hit counts; overlapping handles later in the array
                        // are ignored.
                        break;
                    }
                }
                // The zone test uses the same table as MouseMove and MouseUp, here applied to the
                // press position.
                if (CMOSProjectorMode == 0)
                {
                    if (SPType == (int)SPTYPE.SP15)
                    {
                        if (ManualMaskPointIndex == 1)
                        {
                            if (e.X >= (installationDialg.picturePreviewBox.Width / 2) || e.Y >= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;

                        }
                        else if (ManualMaskPointIndex == 2)
                        {
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 4) || e.X >= (installationDialg.picturePreviewBox.Width * 3 / 4) || e.Y >= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;

                        }
                        else if (ManualMaskPointIndex == 3)
                        {
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 2) || e.Y >= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 4)
                        {
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 5)
                        {
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 2) || e.Y <= (installationDialg.picturePreviewBox.Height / 4) || e.Y >= (installationDialg.picturePreviewBox.Height * 3 / 4))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 6)
                        {
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 4) || e.X >= (installationDialg.picturePreviewBox.Width * 3 / 4) || e.Y <= (installationDialg.picturePreviewBox.Height / 4) || e.Y >= (installationDialg.picturePreviewBox.Height * 3 / 4))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 7)
                        {
                            if (e.X >= (installationDialg.picturePreviewBox.Width / 2) || e.Y <= (installationDialg.picturePreviewBox.Height / 4) || e.Y >= (installationDialg.picturePreviewBox.Height * 3 / 4))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 8)
                        {
                            if (e.X >= (installationDialg.picturePreviewBox.Width / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                    }
                    else
                    {
                        // Mode 0, four-point types: clockwise quadrants starting top-left.
                        if (ManualMaskPointIndex == 1)
                        {
                            if (e.X >= (installationDialg.picturePreviewBox.Width / 2) || e.Y >= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;

                        }
                        else if (ManualMaskPointIndex == 2)
                        {
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 2) || e.Y >= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 3)
                        {
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 2) || e.Y <= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 4)
                        {
                            if (e.X >= (installationDialg.picturePreviewBox.Width / 2) || e.Y <= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                    }
                }
                else
                {
                    // Non-zero mode, SP15: the same eight zones as in MouseMove.
                    if (SPType == (int)SPTYPE.SP15)
                    {
                        if (ManualMaskPointIndex == 1)
                        {
                            if (e.X >= (installationDialg.picturePreviewBox.Width / 2) || e.Y <= (installationDialg.picturePreviewBox.Height / 4) || e.Y >= (installationDialg.picturePreviewBox.Height * 3 / 4))
                                Passflag = false;
                            else
                                Passflag = true;

                        }
                        else if (ManualMaskPointIndex == 2)
                        {
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 4) || e.X >= (installationDialg.picturePreviewBox.Width * 3 / 4) || e.Y <= (installationDialg.picturePreviewBox.Height / 4) || e.Y >= (installationDialg.picturePreviewBox.Height * 3 / 4))
                                Passflag = false;
                            else
                                Passflag = true;

                        }
                        else if (ManualMaskPointIndex == 3)
                        {
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 2) || e.Y <= (installationDialg.picturePreviewBox.Height / 4) || e.Y >= (installationDialg.picturePreviewBox.Height * 3 / 4))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 4)
                        {
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 5)
                        {
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 2) || e.Y <= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 6)
                        {
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 4) || e.X >= (installationDialg.picturePreviewBox.Width * 3 / 4) || e.Y <= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 7)
                        {
                            if (e.X >= (installationDialg.picturePreviewBox.Width / 2) || e.Y <= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 8)
                        {
                            if (e.X >= (installationDialg.picturePreviewBox.Width / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                    }
                    else
                    {
                        // Non-zero mode, four-point types: clockwise quadrants.
                        if (ManualMaskPointIndex == 1)
                        {
                            if (e.X >= (installationDialg.picturePreviewBox.Width / 2) || e.Y >= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 2)
                        {
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 2) || e.Y >= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 3)
                        {
                            if (e.X <= (installationDialg.picturePreviewBox.Width / 2) || e.Y <= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                        else if (ManualMaskPointIndex == 4)
                        {
                            if (e.X >= (installationDialg.picturePreviewBox.Width / 2) || e.Y <= (installationDialg.picturePreviewBox.Height / 2))
                                Passflag = false;
                            else
                                Passflag = true;
                        }
                    }
                }
                // SP15 stores the press only when it lies in the zone. Other types store it
                // without that check, as MouseMove does.
                if (SPType == (int)SPTYPE.SP15)
                {
                    if (Passflag)
                    {
                        MaskBuffer[ManualMaskPointIndex - 1].X = (int)(e.X * (16) / Ratio);
                        MaskBuffer[ManualMaskPointIndex - 1].Y = (int)((double)e.Y / HRatio * (16) / Ratio);
                    }
                }
                else
                {
                    MaskBuffer[ManualMaskPointIndex - 1].X = (int)((((float)(e.X / WRatio)) * (16)) / Ratio);
                    MaskBuffer[ManualMaskPointIndex - 1].Y = (int)((double)e.Y / HRatio * 16 / Ratio);
                }
                // Repaint so the handle appears at the pressed position right away.
                installationDialg.picturePreviewBox.Refresh();
            }
        }
        #endregion
    }
}
