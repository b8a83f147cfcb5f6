/*
 * Advances a wizard step counter on each Next click and redraws a separate install-guide dialog
 * for that step. For each step it sets which of six step labels is highlighted, which check-mark
 * pictures are visible, the instruction text, and the progress and step images. It also places the
 * step image, a marker picture and the instruction label. The shared field processindex is kept
 * between 1 and 14 here, and it cannot pass 4 while b_IsDeviceOn is false. Layout branches on the
 * primary screen size and horizontal DPI, with separate branches for screens of at most 800x600,
 * for 120 DPI at width 1024 or at 1280x720, and for larger screens. Within a step the image is
 * sized first, then positioned from its width, then the marker is placed from the image and the
 * label from the marker, so the order of assignments matters.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ObdaNor.Properties;
using System.Management;

using System.Media;

namespace ObdaNor
{
	public partial class DriverForm : Form
	{
        #region "Click Events"

        /// <summary>
        /// Handles one Next click by stepping processindex forward, applying the device gate and
        /// upper bound, and then running the switch case for the resulting step. Most cases
        /// recompute sizes and positions from the current screen, so repeating a step redraws it
        /// for the screen as it is now.
        /// </summary>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            // fScaleX holds the horizontal DPI reported by the form's Graphics, not a ratio. The
            // layout branches compare it exactly with 120, which Windows reports at 125% scaling,
            // while 100% reports 96.
            float fScaleX; 
            // rec is a Rectangle value taken once at the start of the click. Later branches read
            // PrimaryScreen.Bounds again directly, and those reads give the same size unless the
            // display changes during the click.
            System.Drawing.Rectangle rec = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            // A Graphics is created only to read the DPI values and is disposed straight after, so
            // no device context stays open while the dialog is rearranged.
            System.Drawing.Graphics g = this.CreateGraphics();
            fScaleX = g.DpiX;
            float fScaleY = g.DpiY;
            g.Dispose();

            // Stored in form fields rather than locals. Every horizontal centring calculation
            // below uses screenWidth, cast to int before halving.
            screenWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
            screenHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;

            // The counter moves first, so the gate, the bound and the switch all see the step
            // being moved to rather than the one on screen.
            processindex++;

            // Device gate: without a device the wizard cannot go past step 4. Example: at 4 with
            // b_IsDeviceOn false, a click makes 5, which is reset to 4 before
            // writeUIInstallationStepToINI(true) is called. Case 4 is then drawn again. Any higher
            // value is also pulled back to 4 while the device is off.
            if (!b_IsDeviceOn && processindex > 4)
            {
                processindex = 4;
                writeUIInstallationStepToINI(true);
            }

            // Upper bound: from 14 a click makes 15, which is clamped back to 14. Case 14 then
            // runs again, so every extra click at the end calls LoadUVC once more.
            if (processindex > 14)
            {
                processindex = 14;
            }

            // Evaluated after both clamps, so it sees the final step. From step 3 onward the
            // dialog background and the Undo button image are changed. Steps 1 and 2 leave them as
            // they were.
            if (processindex > 2)
            {
                UIInstallDialg.BackColor = Color.FromArgb(132, 132, 132);
                UIInstallDialg.buttonUndo.BackgroundImage = global::ObdaNor.Properties.Resources.ins_ico_bak_n;
            }

            // Values 1 to 14 each have a case, and anything above 14 was clamped. Only a counter
            // that is still 0 or below after the increment reaches the default branch.
            switch (processindex)
            {

                // First step: the first of the six step labels takes the highlight colour used for
                // the current step in every case, and the rest go gray. This case does not change
                // the instruction text or the step image size.
                case 1:
                    UIInstallDialg.labelStep1.ForeColor = Color.FromArgb(83, 169, 63);
                    UIInstallDialg.labelStep2.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep3.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep4.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep5.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep6.ForeColor = Color.Gray;
                    UIInstallDialg.pictureProcess.BackgroundImage = global::ObdaNor.Properties.Resources._1;
                    UIInstallDialg.pictureStepInfo.BackgroundImage = global::ObdaNor.Properties.Resources.ins_stp_1_1;
                    // Centres the step image on the screen using its current width, shifted 10 px
                    // right, with Y always 0. Example: screenWidth 1366 and width 380 give 683 -
                    // 190 + 10 = 503.
                    UIInstallDialg.pictureStepInfo.Location = new Point((int)screenWidth / 2 - UIInstallDialg.pictureStepInfo.Width / 2 + 10, 0);

                    // On screens of 800x600 or smaller in either dimension, the marker sits 30 px
                    // right of the image's left edge and 35 px below its vertical middle. The
                    // label sits 15 px right of the marker at the same height.
                    if (rec.Width <= 800 || rec.Height <= 600)
                    {
                        UIInstallDialg.pictureBoxgreendot.Location = new Point((int)screenWidth / 2 - UIInstallDialg.pictureStepInfo.Width / 2 + 30, UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height / 2 + 35);
                        UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                    }
                    else
                    {
                        // Exact float comparison: only 120 DPI together with a width of exactly
                        // 1024 takes the 40 px offset. Every other combination uses 20 px.
                        if (fScaleX == 120.0f && screenWidth == 1024)
                        {
                            UIInstallDialg.pictureBoxgreendot.Location = new Point((int)screenWidth / 2 - UIInstallDialg.pictureStepInfo.Width / 2 + 40, UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height / 2 + 35);
                        }
                        else
                        {
                            UIInstallDialg.pictureBoxgreendot.Location = new Point((int)screenWidth / 2 - UIInstallDialg.pictureStepInfo.Width / 2 + 20, UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height / 2 + 35);
                        }
                        // In the larger layouts the label keeps a 30 px gap from the marker, not
                        // the 15 px used on small screens.
                        UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 30, UIInstallDialg.pictureBoxgreendot.Location.Y);
                    }

                    break;

                // Disables Undo for this step. Case 3 enables it again, so Undo is off only while
                // step 2 is shown through this handler.
                case 2:
                    UIInstallDialg.buttonUndo.Enabled = false;

                    UIInstallDialg.labelStr.Text = Step11Str;
                    UIInstallDialg.pictureProcess.BackgroundImage = global::ObdaNor.Properties.Resources._1_1;
                    UIInstallDialg.pictureStepInfo.BackgroundImage = global::ObdaNor.Properties.Resources.ins_stp_1_1;
                    // The size must be set before the Location below, because the centring uses
                    // Width. Widths are 361 on small screens, 315 at 120 DPI with width 1024, and
                    // 380 otherwise. Height is always 278.
                    if (rec.Width <= 800 || rec.Height <= 600)
                    {
                        UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size(361, 278);
                    }
                    else
                    {
                        if (fScaleX == 120.0f && screenWidth == 1024)
                        {
                            UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size(315, 278);
                        }
                        else
                        {
                            UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size(380, 278);
                        }
                    }
                    // Example on an 800-wide screen with width 361: 400 - 180 + 10 = 230, because
                    // 361 / 2 is integer division giving 180.
                    UIInstallDialg.pictureStepInfo.Location = new Point((int)screenWidth / 2 - UIInstallDialg.pictureStepInfo.Width / 2 + 10, 0);
                    // Only small screens move the marker and label here. On other screens both
                    // keep the positions left by the previous step.
                    if (rec.Width <= 800 || rec.Height <= 600)
                    {
                        UIInstallDialg.pictureBoxgreendot.Location = new Point((int)screenWidth / 2 - UIInstallDialg.pictureStepInfo.Width / 2 + 30, UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height / 2 + 45);
                        UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                    }
                    break;

                // Re-enables Undo, which case 2 turned off.
                case 3:
                    UIInstallDialg.buttonUndo.Enabled = true;
                    UIInstallDialg.labelStr.Text = Step12Str;
                    UIInstallDialg.pictureProcess.BackgroundImage = global::ObdaNor.Properties.Resources._1_2;
                    UIInstallDialg.pictureStepInfo.BackgroundImage = global::ObdaNor.Properties.Resources.ins_stp_1_2;
                    // Small screens use the same 361x278 image as case 2, but the marker is only
                    // 20 px in from the image edge instead of 30.
                    if (rec.Width <= 800 || rec.Height <= 600)
                    {
                        UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size(361, 278);
                        UIInstallDialg.pictureStepInfo.Location = new Point((int)screenWidth / 2 - UIInstallDialg.pictureStepInfo.Width / 2 + 10, 0);
                        UIInstallDialg.pictureBoxgreendot.Location = new Point((int)screenWidth / 2 - UIInstallDialg.pictureStepInfo.Width / 2 + 20, UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height / 2 + 45);
                        UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                    }
                    else
                    {
                        if (fScaleX == 120.0f && screenWidth == 1024)
                        {
                            UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size(315, 278);
                        }
                        else
                        {
                            UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size(380, 278);
                        }
                        // Larger screens centre the image without the 10 px shift. The marker goes
                        // 10 px in and 40 px below the middle, with the label 20 px to its right.
                        UIInstallDialg.pictureStepInfo.Location = new Point((int)screenWidth / 2 - UIInstallDialg.pictureStepInfo.Width / 2, 0);
                        UIInstallDialg.pictureBoxgreendot.Location = new Point((int)screenWidth / 2 - UIInstallDialg.pictureStepInfo.Width / 2 + 10, UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height / 2 + 40);
                        UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 20, UIInstallDialg.pictureBoxgreendot.Location.Y);
                    }

                    break;

                // Second step label highlighted and only the first check mark shown. This is the
                // step the device gate holds the wizard on.
                case 4:
                    UIInstallDialg.labelStep1.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep2.ForeColor = Color.FromArgb(83, 169, 63);
                    UIInstallDialg.labelStep3.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep4.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep5.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep6.ForeColor = Color.Gray;
                    UIInstallDialg.pictureBox1OK.Visible = true;
                    UIInstallDialg.pictureBox2OK.Visible = false;
                    UIInstallDialg.pictureBox3OK.Visible = false;
                    UIInstallDialg.pictureBox4OK.Visible = false;
                    UIInstallDialg.pictureBox5OK.Visible = false;
                    UIInstallDialg.pictureBox6OK.Visible = false;
                    UIInstallDialg.labelStr.Text = Step2Str;
                    // This size is chosen first and then replaced in the small-screen branch
                    // below, so on 800x600 or smaller the scaled size wins.
                    if (fScaleX == 120.0f && screenWidth == 1024)
                    {
                        UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size(315, 278);
                    }
                    else
                    {
                        UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size(361, 278);
                    }
                    UIInstallDialg.pictureProcess.BackgroundImage = global::ObdaNor.Properties.Resources._2;
                    UIInstallDialg.pictureStepInfo.BackgroundImage = global::ObdaNor.Properties.Resources.ins_stp_2;
                    if (rec.Width <= 800 || rec.Height <= 600)
                    {
                        // Scales a 545x240 base by 0.65, giving a width of (int)(545 * 0.65f) =
                        // 354. The marker X here is not taken from the image but fixed 100 px left
                        // of the screen centre.
                        float d = 0.65f;
                        UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size((int)(545 * d), (int)(240 * d));
                        UIInstallDialg.pictureStepInfo.Location = new Point((int)screenWidth / 2 - UIInstallDialg.pictureStepInfo.Width / 2 + 10, 0);
                        UIInstallDialg.pictureBoxgreendot.Location = new Point((int)screenWidth / 2 - 100, UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height / 2 + 30);
                        UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                    }
                    else
                    {
                        // On larger screens the image is centred without a shift, and the marker
                        // sits 20 px in from the image edge and 40 px below its middle.
                        UIInstallDialg.pictureStepInfo.Location = new Point((int)screenWidth / 2 - UIInstallDialg.pictureStepInfo.Width / 2, 0);
                        UIInstallDialg.pictureBoxgreendot.Location = new Point((int)screenWidth / 2 - UIInstallDialg.pictureStepInfo.Width / 2 + 20, UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height / 2 + 40);
                        UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                    }
                    break;

                // Third step label highlighted, with the first two check marks shown.
                case 5:
                    UIInstallDialg.labelStep1.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep2.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep3.ForeColor = Color.FromArgb(83, 169, 63);
                    UIInstallDialg.labelStep4.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep5.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep6.ForeColor = Color.Gray;
                    UIInstallDialg.pictureBox1OK.Visible = true;
                    UIInstallDialg.pictureBox2OK.Visible = true;
                    UIInstallDialg.pictureBox3OK.Visible = false;
                    UIInstallDialg.pictureBox4OK.Visible = false;
                    UIInstallDialg.pictureBox5OK.Visible = false;
                    UIInstallDialg.pictureBox6OK.Visible = false;
                    UIInstallDialg.labelStr.Text = Step3Str;

                    // Both dimensions must be strictly above 1024x768. The marker is computed from
                    // the size just set and from the image location left by the previous step,
                    // because this case assigns the location only further down.
                    if (rec.Width > 1024 && rec.Height > 768)
                    {
                        UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size(580, 278);
                        UIInstallDialg.pictureBoxgreendot.Location = new Point(UIInstallDialg.pictureStepInfo.Location.X + UIInstallDialg.pictureStepInfo.Width / 2 + 140, UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height - 80);

                    }
                    else
                    {
                        // At 120 DPI an exactly 1280x720 screen gets its own size and marker
                        // offset. Other 120 DPI screens share the non-120 branch values.
                        if (fScaleX == 120.0f)
                        {
                            if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width == 1280 && System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height == 720)
                            {
                                // The marker is placed before the Size below is changed, so it
                                // uses the image width still in effect from before this click.
                                // Swapping these two lines moves the marker.
                                UIInstallDialg.pictureBoxgreendot.Location = new Point(UIInstallDialg.pictureStepInfo.Location.X + UIInstallDialg.pictureStepInfo.Width / 2 + 230, UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height - 125);
                                float ddd = 1.0f;
                                // Multiplying by 1.0 leaves 545x240, plus 50 px of width, giving
                                // 595x240.
                                UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size((int)(545 * ddd) + 50, (int)(240 * ddd));
                            }
                            else
                            {
                                UIInstallDialg.pictureBoxgreendot.Location = new Point(UIInstallDialg.pictureStepInfo.Location.X + UIInstallDialg.pictureStepInfo.Width / 2 + 200, UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height - 125);
                                float dddd = 0.94f;
                                // With 0.94, the width is (int)(545 * 0.94f) = 512 and the height
                                // is (int)(240 * 0.94f + 15) = 240.
                                UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size((int)(545 * dddd), (int)(240 * dddd + 15));
                            }
                        }
                        else
                        {
                            // Same marker offset and 512x240 size as the non-1280x720 branch at
                            // 120 DPI.
                            UIInstallDialg.pictureBoxgreendot.Location = new Point(UIInstallDialg.pictureStepInfo.Location.X + UIInstallDialg.pictureStepInfo.Width / 2 + 200, UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height - 125);
                            float ddd = 0.94f;
                            UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size((int)(545 * ddd), (int)(240 * ddd + 15));
                        }

                    }
                    // The label follows the marker for every branch above. The small-screen branch
                    // below overwrites size, image, marker and label positions again.
                    UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                    UIInstallDialg.pictureProcess.BackgroundImage = global::ObdaNor.Properties.Resources._3;
                    UIInstallDialg.pictureStepInfo.BackgroundImage = global::ObdaNor.Properties.Resources.ins_stp_3_1;
                    // Small-screen override with 0.8 gives (int)(520 * 0.8f) = 416 by (int)(230 *
                    // 0.8f + 15) = 199. The image's left edge is placed 20 px left of the screen
                    // centre rather than centred on its width. The marker goes 35 px left of the
                    // image centre and 70 px above its bottom.
                    if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width <= 800 || System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height <= 600)
                    {
                        float dddd = 0.8f;
                        UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size((int)(520 * dddd), (int)(230 * dddd + 15));
                        UIInstallDialg.pictureStepInfo.Location = new Point((int)screenWidth / 2 - 20, 0);
                        UIInstallDialg.pictureBoxgreendot.Location = new Point(UIInstallDialg.pictureStepInfo.Location.X + UIInstallDialg.pictureStepInfo.Width / 2 - 35, UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height - 70);
                        UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                    }
                    else
                    {
                        // On other screens the image's left edge is put at the screen centre, not
                        // centred on its width. Only here, after the marker was already placed,
                        // does the image get this step's location.
                        UIInstallDialg.pictureStepInfo.Location = new Point((int)screenWidth / 2, 0);

                    }



                    break;

                // Cases 6 to 9 repeat case 5's sizing branches and small-screen override but
                // change the instruction text and images. Case 6 keeps the same step image as case
                // 5.
                case 6:
                    UIInstallDialg.labelStr.Text = Step31Str;


                    // Neither the large nor the medium branch in this case moves the marker or
                    // label. Outside small screens, both stay where the previous step left them.
                    if (rec.Width > 1024 && rec.Height > 768)
                    {
                        UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size(580, 278);

                    }
                    else
                    {
                        if (fScaleX == 120.0f)
                        {
                            if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width == 1280 && System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height == 720)
                            {
                                float ddd = 1.0f;
                                UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size((int)(545 * ddd) + 50, (int)(240 * ddd));
                            }
                            else
                            {
                                float dddd = 0.94f;
                                UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size((int)(545 * dddd), (int)(240 * dddd + 15));
                            }

                        }
                        else
                        {
                            float dddd = 0.94f;
                            UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size((int)(545 * dddd), (int)(240 * dddd + 15));

                        }

                    }
                    UIInstallDialg.pictureProcess.BackgroundImage = global::ObdaNor.Properties.Resources._3_1;
                    UIInstallDialg.pictureStepInfo.BackgroundImage = global::ObdaNor.Properties.Resources.ins_stp_3_1;
                    if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width <= 800 || System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height <= 600)
                    {
                        float dddd = 0.8f;
                        UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size((int)(520 * dddd), (int)(230 * dddd + 15));
                        UIInstallDialg.pictureStepInfo.Location = new Point((int)screenWidth / 2 - 20, 0);
                        UIInstallDialg.pictureBoxgreendot.Location = new Point(UIInstallDialg.pictureStepInfo.Location.X + UIInstallDialg.pictureStepInfo.Width / 2 - 35, UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height - 70);
                        UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                    }
                    else
                    {
                        UIInstallDialg.pictureStepInfo.Location = new Point((int)screenWidth / 2, 0);
                    }
                    break;

                // Case 7 differs from its neighbours in that large screens get a 630 px wide image
                // and a marker move.
                case 7:
                    UIInstallDialg.labelStr.Text = Step32Str;

                    if (rec.Width > 1024 && rec.Height > 768)
                    {
                        UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size(630, 278);

                        // The marker goes 65 px left of the image centre and 80 px above its
                        // bottom, using the image location from before this click, because the
                        // location is set near the end of the case. The label is not moved in this
                        // branch.
                        UIInstallDialg.pictureBoxgreendot.Location = new Point(UIInstallDialg.pictureStepInfo.Location.X + UIInstallDialg.pictureStepInfo.Width / 2 - 65, UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height - 80);
                    }
                    else
                    {
                        if (fScaleX == 120.0f)
                        {
                            if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width == 1280 && System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height == 720)
                            {
                                float ddd = 1.0f;
                                UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size((int)(545 * ddd) + 50, (int)(240 * ddd));
                            }
                            else
                            {
                                float dddd = 0.94f;
                                UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size((int)(545 * dddd), (int)(240 * dddd + 15));
                            }

                        }
                        else
                        {
                            float dddd = 0.94f;
                            UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size((int)(545 * dddd), (int)(240 * dddd + 15));

                        }

                    }
                    UIInstallDialg.pictureProcess.BackgroundImage = global::ObdaNor.Properties.Resources._3_2;
                    UIInstallDialg.pictureStepInfo.BackgroundImage = global::ObdaNor.Properties.Resources.ins_stp_3_2;
                    if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width <= 800 || System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height <= 600)
                    {
                        float dddd = 0.8f;
                        UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size((int)(520 * dddd), (int)(230 * dddd + 15));
                        UIInstallDialg.pictureStepInfo.Location = new Point((int)screenWidth / 2 - 20, 0);
                        UIInstallDialg.pictureBoxgreendot.Location = new Point(UIInstallDialg.pictureStepInfo.Location.X + UIInstallDialg.pictureStepInfo.Width / 2 - 35, UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height - 70);
                        UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                    }
                    else
                    {
                        UIInstallDialg.pictureStepInfo.Location = new Point((int)screenWidth / 2, 0);
                    }
                    break;

                // Same layout rules as case 6, with the third-step images advanced to the next
                // sub-step.
                case 8:
                    UIInstallDialg.labelStr.Text = Step33Str;

                    if (rec.Width > 1024 && rec.Height > 768)
                    {
                        UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size(580, 278);

                    }
                    else
                    {
                        if (fScaleX == 120.0f)
                        {
                            if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width == 1280 && System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height == 720)
                            {
                                float ddd = 1.0f;
                                UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size((int)(545 * ddd) + 50, (int)(240 * ddd));
                            }
                            else
                            {
                                float dddd = 0.94f;
                                UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size((int)(545 * dddd), (int)(240 * dddd + 15));
                            }

                        }
                        else
                        {
                            float dddd = 0.94f;
                            UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size((int)(545 * dddd), (int)(240 * dddd + 15));

                        }

                    }
                    UIInstallDialg.pictureProcess.BackgroundImage = global::ObdaNor.Properties.Resources._3_3;
                    UIInstallDialg.pictureStepInfo.BackgroundImage = global::ObdaNor.Properties.Resources.ins_stp_3_3;
                    if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width <= 800 || System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height <= 600)
                    {
                        float dddd = 0.8f;
                        UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size((int)(520 * dddd), (int)(230 * dddd + 15));
                        UIInstallDialg.pictureStepInfo.Location = new Point((int)screenWidth / 2 - 20, 0);
                        UIInstallDialg.pictureBoxgreendot.Location = new Point(UIInstallDialg.pictureStepInfo.Location.X + UIInstallDialg.pictureStepInfo.Width / 2 - 35, UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height - 70);
                        UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                    }
                    else
                    {
                        UIInstallDialg.pictureStepInfo.Location = new Point((int)screenWidth / 2, 0);
                    }
                    break;

                // Same layout rules as case 6, with the last of the third-step sub-step images.
                case 9:
                    UIInstallDialg.labelStr.Text = Step34Str;

                    if (rec.Width > 1024 && rec.Height > 768)
                    {
                        UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size(580, 278);

                    }
                    else
                    {
                        if (fScaleX == 120.0f)
                        {
                            if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width == 1280 && System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height == 720)
                            {
                                float ddd = 1.0f;
                                UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size((int)(545 * ddd) + 50, (int)(240 * ddd));
                            }
                            else
                            {
                                float dddd = 0.94f;
                                UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size((int)(545 * dddd), (int)(240 * dddd + 15));
                            }

                        }
                        else
                        {
                            float dddd = 0.94f;
                            UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size((int)(545 * dddd), (int)(240 * dddd + 15));

                        }

                    }
                    UIInstallDialg.pictureProcess.BackgroundImage = global::ObdaNor.Properties.Resources._3_4;
                    UIInstallDialg.pictureStepInfo.BackgroundImage = global::ObdaNor.Properties.Resources.ins_stp_3_4;
                    if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width <= 800 || System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height <= 600)
                    {
                        float dddd = 0.8f;
                        UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size((int)(520 * dddd), (int)(230 * dddd + 15));
                        UIInstallDialg.pictureStepInfo.Location = new Point((int)screenWidth / 2 - 20, 0);
                        UIInstallDialg.pictureBoxgreendot.Location = new Point(UIInstallDialg.pictureStepInfo.Location.X + UIInstallDialg.pictureStepInfo.Width / 2 - 35, UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height - 70);
                        UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                    }
                    else
                    {
                        UIInstallDialg.pictureStepInfo.Location = new Point((int)screenWidth / 2, 0);
                    }
                    break;

                // Fourth step label highlighted, with the first three check marks shown.
                case 10:
                    UIInstallDialg.labelStep1.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep2.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep3.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep4.ForeColor = Color.FromArgb(83, 169, 63);
                    UIInstallDialg.labelStep5.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep6.ForeColor = Color.Gray;
                    UIInstallDialg.pictureBox1OK.Visible = true;
                    UIInstallDialg.pictureBox2OK.Visible = true;
                    UIInstallDialg.pictureBox3OK.Visible = true;
                    UIInstallDialg.pictureBox4OK.Visible = false;
                    UIInstallDialg.pictureBox5OK.Visible = false;
                    UIInstallDialg.pictureBox6OK.Visible = false;
                    UIInstallDialg.labelStr.Text = Step4Str;
                    // 315 px wide at 120 DPI with width 1024, and 410 px otherwise. The
                    // small-screen branch below replaces this.
                    if (fScaleX == 120.0f && screenWidth == 1024)
                    {
                        UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size(315, 278);
                    }
                    else
                    {
                        UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size(410, 278);
                    }
                    UIInstallDialg.pictureProcess.BackgroundImage = global::ObdaNor.Properties.Resources._4;
                    UIInstallDialg.pictureStepInfo.BackgroundImage = global::ObdaNor.Properties.Resources.ins_stp_4_1;
                    // Small screens scale 545x240 by 0.62, giving (int)(545 * 0.62f) = 337 by
                    // (int)(240 * 0.62f) = 148.
                    if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width <= 800 || System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height <= 600)
                    {
                        float d = 0.62f;
                        UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size((int)(545 * d), (int)(240 * d));
                    }
                    // Centred with no shift, after the final width for this screen has been
                    // chosen.
                    UIInstallDialg.pictureStepInfo.Location = new Point((int)screenWidth / 2 - UIInstallDialg.pictureStepInfo.Width / 2, 0);

                    if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width <= 800 || System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height <= 600)
                    {
                        // On small screens the marker X is fixed 110 px left of the screen centre.
                        // Y is 30 px below the image's vertical middle.
                        UIInstallDialg.pictureBoxgreendot.Location = new Point((int)screenWidth / 2 - 110, UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height / 2 + 30);
                        UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                    }
                    else
                    {
                        // On other screens the marker sits 7 px in from the image's left edge and
                        // 80 px above its bottom edge.
                        UIInstallDialg.pictureBoxgreendot.Location = new Point(UIInstallDialg.pictureStepInfo.Location.X + 7, UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height - 80);
                        UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                    }
                    break;

                // Uses the same sizing and placement rules as case 10, with different text and
                // progress image but the same step image.
                case 11:
                    UIInstallDialg.labelStr.Text = Step41Str;
                    UIInstallDialg.pictureProcess.BackgroundImage = global::ObdaNor.Properties.Resources._4_1;
                    UIInstallDialg.pictureStepInfo.BackgroundImage = global::ObdaNor.Properties.Resources.ins_stp_4_1;
                    if (fScaleX == 120.0f && screenWidth == 1024)
                    {
                        UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size(315, 278);
                    }
                    else
                    {
                        UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size(410, 278);
                    }
                    if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width <= 800 || System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height <= 600)
                    {
                        float d = 0.62f;
                        UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size((int)(545 * d), (int)(240 * d));
                    }
                    UIInstallDialg.pictureStepInfo.Location = new Point((int)screenWidth / 2 - UIInstallDialg.pictureStepInfo.Width / 2, 0);

                    if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width <= 800 || System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height <= 600)
                    {
                        UIInstallDialg.pictureBoxgreendot.Location = new Point((int)screenWidth / 2 - 110, UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height / 2 + 30);
                        UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                    }
                    else
                    {
                        UIInstallDialg.pictureBoxgreendot.Location = new Point(UIInstallDialg.pictureStepInfo.Location.X + 7, UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height - 80);
                        UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                    }
                    break;

                // No size is set outside small screens. When reached by Next, the image keeps the
                // 315 or 410 px width chosen in case 11.
                case 12:
                    UIInstallDialg.labelStr.Text = Step42Str;
                    UIInstallDialg.pictureProcess.BackgroundImage = global::ObdaNor.Properties.Resources._4_2;
                    UIInstallDialg.pictureStepInfo.BackgroundImage = global::ObdaNor.Properties.Resources.ins_stp_4_2;
                    if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width <= 800 || System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height <= 600)
                    {
                        float d = 0.62f;
                        UIInstallDialg.pictureStepInfo.Size = new System.Drawing.Size((int)(545 * d), (int)(240 * d));
                    }
                    UIInstallDialg.pictureStepInfo.Location = new Point((int)screenWidth / 2 - UIInstallDialg.pictureStepInfo.Width / 2, 0);

                    if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width <= 800 || System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height <= 600)
                    {
                        UIInstallDialg.pictureBoxgreendot.Location = new Point((int)screenWidth / 2 - 110, UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height / 2 + 30);
                        UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                    }
                    else
                    {
                        UIInstallDialg.pictureBoxgreendot.Location = new Point(UIInstallDialg.pictureStepInfo.Location.X + 7, UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height - 80);
                        UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                    }
                    break;

                // Fifth step label highlighted and four check marks shown. The step image is
                // cleared and the marker and label are hidden. The text is still set, but it is
                // not visible while the label is hidden.
                case 13:
                    UIInstallDialg.labelStep1.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep2.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep3.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep4.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep5.ForeColor = Color.FromArgb(83, 169, 63);
                    UIInstallDialg.labelStep6.ForeColor = Color.Gray;
                    UIInstallDialg.pictureBox1OK.Visible = true;
                    UIInstallDialg.pictureBox2OK.Visible = true;
                    UIInstallDialg.pictureBox3OK.Visible = true;
                    UIInstallDialg.pictureBox4OK.Visible = true;
                    UIInstallDialg.pictureBox5OK.Visible = false;
                    UIInstallDialg.pictureBox6OK.Visible = false;
                    UIInstallDialg.labelStr.Text = AreaStr;
                    UIInstallDialg.pictureProcess.BackgroundImage = global::ObdaNor.Properties.Resources._5;
                    UIInstallDialg.pictureStepInfo.BackgroundImage = null;
                    UIInstallDialg.pictureBoxgreendot.Visible = false;
                    UIInstallDialg.labelStr.Visible = false;
                    break;

                // Sixth step label highlighted and five check marks shown. The sixth check mark is
                // not shown in any case here. Case 14 does not make the marker or label visible
                // again, so they stay hidden from case 13.
                case 14:
                    UIInstallDialg.labelStep1.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep2.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep3.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep4.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep5.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep6.ForeColor = Color.FromArgb(83, 169, 63);
                    UIInstallDialg.pictureBox1OK.Visible = true;
                    UIInstallDialg.pictureBox2OK.Visible = true;
                    UIInstallDialg.pictureBox3OK.Visible = true;
                    UIInstallDialg.pictureBox4OK.Visible = true;
                    UIInstallDialg.pictureBox5OK.Visible = true;
                    UIInstallDialg.pictureBox6OK.Visible = false;
                    UIInstallDialg.labelStr.Text = CaliStr;
                    UIInstallDialg.pictureProcess.BackgroundImage = global::ObdaNor.Properties.Resources._6;

                    // TopMost is cleared before calibration starts, so the guide dialog no longer
                    // stays above other windows from that point on.
                    UIInstallDialg.TopMost = false;

                    // The calibration handler runs only when LoadUVC returns true. It is called
                    // directly with null sender and event arguments rather than through a menu
                    // click.
                    if (LoadUVC())
                        Menu_CalibrationAuto_Click(null, null);
                    break;

                // Only a counter of 0 or below gets here. It shows the first progress image and
                // changes nothing else.
                default:
                    UIInstallDialg.pictureProcess.BackgroundImage = global::ObdaNor.Properties.Resources._1;
                    break;
            }
        }
        #endregion
    }
}
