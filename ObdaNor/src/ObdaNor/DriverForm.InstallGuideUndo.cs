/*
 * Moves a multi-page setup walkthrough on the UIInstallDialg form back by one page and redraws the
 * page that is now current. The handler lowers the shared counter processindex, never lets it drop
 * below 2, and then applies that page's look through one switch. A page's look is which of six
 * step labels is highlighted, which OK pictures show, the instruction text, the progress and step
 * images, and where the step picture, green dot and text sit. Layout is chosen from the primary
 * screen size and horizontal DPI, both read at the start of every click, in tiers for screens up
 * to 800 by 600, up to 1024 by 768 and larger. Several pages set only some of these properties and
 * keep the rest from the dialog's current state, so what appears after a click also depends on the
 * page shown before it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Management;
using System.Runtime.CompilerServices;

namespace ObdaNor
{
    public partial class DriverForm : Form
    {

        /// <summary>
        /// Runs on each click: it refreshes screen metrics, steps processindex back, then rebuilds
        /// the page that the new index names. Every case ends the handler, either by return or by a
        /// break with nothing after the switch. Code added after the switch would run only for
        /// cases that end in break (1, 5, 12, 13, 14 and default), not for the cases that return.
        /// </summary>
        private void buttonUndo_Click(object sender, EventArgs e)
        {
            float dpi;
            // A Graphics is created from the form only to read its DPI, and it is disposed at once
            // because it holds a GDI device context. dpi is the horizontal value, and it is the
            // one compared with 120 in the cases below to pick special picture sizes.
            Graphics graphics = CreateGraphics();
            dpi = graphics.DpiX;
            float dpiY = graphics.DpiY;
            graphics.Dispose();
            // screenWidth is refreshed on every click, so horizontal centering follows the current
            // primary screen. It is cast to int before halving, so odd widths round down: 1366
            // gives 683.
            screenWidth = Screen.PrimaryScreen.Bounds.Width;
            screenHeight = Screen.PrimaryScreen.Bounds.Height;
     
            // Step back one page with a floor of 2. From page 2, another click stays on 2 and
            // redraws it, so repeated clicks cannot go past the start.
            processindex--;
            if (processindex < 2)
            {
                processindex = 2;
            }
            // On page 2 the dialog gets its starting look: the green dot gets its T image, the
            // undo button its gray image and the dialog a white background. This runs before the
            // switch, and case 2 also disables the undo button, so the gray image and the disabled
            // state appear together.
            if (processindex == 2)
            {
                UIInstallDialg.pictureBoxgreendot.BackgroundImage = Properties.Resources.ico_green_dot_T;
                UIInstallDialg.buttonUndo.BackgroundImage = Properties.Resources.ins_ico_bak_gray;
                UIInstallDialg.BackColor = Color.FromArgb(255, 255, 255);
            }

            float scale;
            // Highlighting uses colour (83, 169, 63) for the current step label and gray for the
            // others, and pictureBoxNOK is shown for each finished step. Pages that set labels map
            // as follows: 2–3 to step 1, 4 to step 2, 5, 6, 8 and 9 to step 3, 10–12 to step 4 and
            // 13 to step 5.
            switch (processindex)
            {
                // Page 1 layout has the same highlight and picture as page 2, but with Step1Str
                // and the _1 progress image.
                case 1:
                    UIInstallDialg.labelStep1.ForeColor = Color.FromArgb(83, 169, 63);
                    UIInstallDialg.labelStep2.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep3.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep4.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep5.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep6.ForeColor = Color.Gray;
                    UIInstallDialg.labelStr.Text = Step1Str;
                    UIInstallDialg.pictureProcess.BackgroundImage = Properties.Resources._1;
                    UIInstallDialg.pictureStepInfo.BackgroundImage = Properties.Resources.ins_stp_1_1;
                    UIInstallDialg.pictureStepInfo.Location = new Point(((int)screenWidth / 2) - (UIInstallDialg.pictureStepInfo.Width / 2), 0);
                    Rectangle bounds = Screen.PrimaryScreen.Bounds;

                    // Screens wider than 800 and taller than 600 keep the centered placement set
                    // just above. Only smaller screens go on to the fixed 361 by 278 layout.
                    if (bounds.Width > 800)
                    {
                        Rectangle heightBounds = Screen.PrimaryScreen.Bounds;
                        if (heightBounds.Height > 600)
                        {
                            return;
                        }
                    }
                    scale = 1f;
                    UIInstallDialg.pictureStepInfo.Size = new Size((int)(361f * scale), (int)(278f * scale));
                    UIInstallDialg.pictureStepInfo.Location = new Point(((int)screenWidth / 2) - (UIInstallDialg.pictureStepInfo.Width / 2) + 10, 0);
                    UIInstallDialg.pictureBoxgreendot.Location = new Point(((int)screenWidth / 2) - (UIInstallDialg.pictureStepInfo.Width / 2) + 20, (UIInstallDialg.pictureStepInfo.Location.Y + (UIInstallDialg.pictureStepInfo.Height / 2)) + 40);
                    UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                    break;
                // Page 2 is the first sub-page of step 1. It switches the text to Step11Str and is
                // the only case that disables the undo button.
                case 2:
                    {
                        UIInstallDialg.buttonUndo.Enabled = false;
                        UIInstallDialg.labelStep1.ForeColor = Color.FromArgb(83, 169, 63);
                        UIInstallDialg.labelStep2.ForeColor = Color.Gray;
                        UIInstallDialg.labelStep3.ForeColor = Color.Gray;
                        UIInstallDialg.labelStep4.ForeColor = Color.Gray;
                        UIInstallDialg.labelStep5.ForeColor = Color.Gray;
                        UIInstallDialg.labelStep6.ForeColor = Color.Gray;
                        UIInstallDialg.labelStr.Text = Step11Str;
                        UIInstallDialg.pictureProcess.BackgroundImage = Properties.Resources._1_1;
                        UIInstallDialg.pictureStepInfo.BackgroundImage = Properties.Resources.ins_stp_1_1;
                        // Larger-screen path (width over 800 and height over 600): it only
                        // recenters pictureStepInfo at whatever size it already has. The size,
                        // green dot and text position stay as earlier pages set them.
                        Rectangle widthBounds = Screen.PrimaryScreen.Bounds;
                        if (widthBounds.Width > 800)
                        {
                            Rectangle heightBounds = Screen.PrimaryScreen.Bounds;
                            if (heightBounds.Height > 600)
                            {
                                UIInstallDialg.pictureStepInfo.Location = new Point(((int)screenWidth / 2) - (UIInstallDialg.pictureStepInfo.Width / 2), 0);
                                return;
                            }
                        }
                        // Small-screen path with scale 1, so the picture is 361 by 278. On an
                        // 800-wide screen, X = 400 - 180 + 10 = 230. The dot goes to (400 - 180 +
                        // 20, 0 + 139 + 40) = (240, 179), and the text to (255, 179).
                        scale = 1f;
                        UIInstallDialg.pictureStepInfo.Size = new Size((int)(361f * scale), (int)(278f * scale));
                        UIInstallDialg.pictureStepInfo.Location = new Point(((int)screenWidth / 2) - (UIInstallDialg.pictureStepInfo.Width / 2) + 10, 0);
                        UIInstallDialg.pictureBoxgreendot.Location = new Point(((int)screenWidth / 2) - (UIInstallDialg.pictureStepInfo.Width / 2) + 20, (UIInstallDialg.pictureStepInfo.Location.Y + (UIInstallDialg.pictureStepInfo.Height / 2)) + 40);
                        // labelStr always takes the dot's current location plus 15 on X. Any line
                        // that places the text must therefore come after the dot has been moved,
                        // and this holds in every case below.
                        UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                        return;
                    }
                // Page 3 is the second sub-page of step 1. All six OK pictures are hidden, which
                // clears any that a later page showed before the counter came back here.
                case 3:
                    {
                        UIInstallDialg.labelStep1.ForeColor = Color.FromArgb(83, 169, 63);
                        UIInstallDialg.labelStep2.ForeColor = Color.Gray;
                        UIInstallDialg.labelStep3.ForeColor = Color.Gray;
                        UIInstallDialg.labelStep4.ForeColor = Color.Gray;
                        UIInstallDialg.labelStep5.ForeColor = Color.Gray;
                        UIInstallDialg.labelStep6.ForeColor = Color.Gray;
                        UIInstallDialg.pictureBox1OK.Visible = false;
                        UIInstallDialg.pictureBox2OK.Visible = false;
                        UIInstallDialg.pictureBox3OK.Visible = false;
                        UIInstallDialg.pictureBox4OK.Visible = false;
                        UIInstallDialg.pictureBox5OK.Visible = false;
                        UIInstallDialg.pictureBox6OK.Visible = false;
                        UIInstallDialg.labelStr.Text = Step12Str;
                        UIInstallDialg.pictureProcess.BackgroundImage = Properties.Resources._1_2;
                        UIInstallDialg.pictureStepInfo.BackgroundImage = Properties.Resources.ins_stp_1_2;
                        // Centered using pictureStepInfo's existing width, since no size is set
                        // before this line. On small screens the size is fixed to 361 by 278
                        // further down and the picture is placed again.
                        UIInstallDialg.pictureStepInfo.Location = new Point(((int)screenWidth / 2) - (UIInstallDialg.pictureStepInfo.Width / 2), 0);
                        Rectangle widthBounds = Screen.PrimaryScreen.Bounds;
                        if (widthBounds.Width > 800)
                        {
                            Rectangle heightBounds = Screen.PrimaryScreen.Bounds;
                            if (heightBounds.Height > 600)
                            {
                                // At 120 DPI on a screen exactly 1024 wide, the dot sits 20 pixels
                                // in from the picture's left edge, otherwise 10. Its Y is the
                                // picture's vertical middle plus 40.
                                if ((dpi == 120f) && (screenWidth == 1024f))
                                {
                                    UIInstallDialg.pictureBoxgreendot.Location = new Point(((int)screenWidth / 2) - (UIInstallDialg.pictureStepInfo.Width / 2) + 20, (UIInstallDialg.pictureStepInfo.Location.Y + (UIInstallDialg.pictureStepInfo.Height / 2)) + 40);
                                }
                                else
                                {
                                    UIInstallDialg.pictureBoxgreendot.Location = new Point(((int)screenWidth / 2) - (UIInstallDialg.pictureStepInfo.Width / 2) + 10, (UIInstallDialg.pictureStepInfo.Location.Y + (UIInstallDialg.pictureStepInfo.Height / 2)) + 40);
                                }
                                UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                                return;
                            }
                        }
                        scale = 1f;
                        UIInstallDialg.pictureStepInfo.Size = new Size((int)(361f * scale), (int)(278f * scale));
                        UIInstallDialg.pictureStepInfo.Location = new Point(((int)screenWidth / 2) - (UIInstallDialg.pictureStepInfo.Width / 2) + 10, 0);
                        UIInstallDialg.pictureBoxgreendot.Location = new Point(((int)screenWidth / 2) - (UIInstallDialg.pictureStepInfo.Width / 2) + 20, (UIInstallDialg.pictureStepInfo.Location.Y + (UIInstallDialg.pictureStepInfo.Height / 2)) + 40);
                        UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                        return;
                    }
                // Page 4 is step 2, and only the first OK picture is shown.
                case 4:
                    {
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
                        // The size is set before centering: 315 by 278 (0x13b by 0x116) at 120 DPI
                        // on a 1024-wide screen, else 361 by 278 (0x169). On 1024 wide that
                        // centers at 512 - 157 = 355 or 512 - 180 = 332.
                        if ((dpi == 120f) && (screenWidth == 1024f))
                        {
                            UIInstallDialg.pictureStepInfo.Size = new Size(0x13b, 0x116);
                        }
                        else
                        {
                            UIInstallDialg.pictureStepInfo.Size = new Size(0x169, 0x116);
                        }
                        UIInstallDialg.pictureProcess.BackgroundImage = Properties.Resources._2;
                        UIInstallDialg.pictureStepInfo.BackgroundImage = Properties.Resources.ins_stp_2;
                        UIInstallDialg.pictureStepInfo.Location = new Point(((int)screenWidth / 2) - (UIInstallDialg.pictureStepInfo.Width / 2), 0);
                        Rectangle widthBounds = Screen.PrimaryScreen.Bounds;
                        if (widthBounds.Width > 800)
                        {
                            Rectangle heightBounds = Screen.PrimaryScreen.Bounds;
                            if (heightBounds.Height > 600)
                            {
                                // On larger screens the dot sits 20 in from the picture's left and
                                // 35 below its middle. For a 278-tall picture at Y 0 that is 139 +
                                // 35 = 174.
                                UIInstallDialg.pictureBoxgreendot.Location = new Point(((int)screenWidth / 2) - (UIInstallDialg.pictureStepInfo.Width / 2) + 20, (UIInstallDialg.pictureStepInfo.Location.Y + (UIInstallDialg.pictureStepInfo.Height / 2)) + 35);
                                UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                                return;
                            }
                        }
                        // Small screens override the size with scale 0.6, so 545 by 240 becomes
                        // 327 by 144. On 800 wide the picture X is 400 - 163 = 237. The dot is
                        // placed from the screen center, not the picture edge: (400 - 100, 0 + 72
                        // + 30) = (300, 102).
                        scale = 0.6f;
                        UIInstallDialg.pictureStepInfo.Size = new Size((int)(545f * scale), (int)(240f * scale));
                        UIInstallDialg.pictureStepInfo.Location = new Point(((int)screenWidth / 2) - (UIInstallDialg.pictureStepInfo.Width / 2), 0);
                        UIInstallDialg.pictureBoxgreendot.Location = new Point(((int)screenWidth / 2) - 100, (UIInstallDialg.pictureStepInfo.Location.Y + (UIInstallDialg.pictureStepInfo.Height / 2)) + 30);
                        UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                        return;
                    }
                // Page 5 is the first sub-page of step 3. Its size comes from three tiers before
                // the small-screen override below: above 1024 by 768 (0x400 by 0x300) gets 580 by
                // 278, exactly 1280 by 720 (0x500) at 120 DPI gets 595 by 240, and anything else
                // gets scale 0.94.
                case 5:
                    {
                        UIInstallDialg.labelStep1.ForeColor = Color.Gray;
                        UIInstallDialg.labelStep2.ForeColor = Color.Gray;
                        UIInstallDialg.labelStep3.ForeColor = Color.FromArgb(83, 169, 63);
                        UIInstallDialg.labelStep4.ForeColor = Color.Gray;
                        UIInstallDialg.labelStep5.ForeColor = Color.Gray;
                        UIInstallDialg.labelStep6.ForeColor = Color.Gray;
                        UIInstallDialg.labelStr.Text = Step3Str;
                        if ((Screen.PrimaryScreen.Bounds.Width > 1024) && (Screen.PrimaryScreen.Bounds.Height > 0x300))
                        {
                            UIInstallDialg.pictureStepInfo.Size = new Size(580, 0x116);
                        }
                        else if ((dpi == 120f) && (Screen.PrimaryScreen.Bounds.Width == 0x500) && (Screen.PrimaryScreen.Bounds.Height == 720))
                        {
                            scale = 1f;
                            UIInstallDialg.pictureStepInfo.Size = new Size((int)(545f * scale) + 50, (int)(240f * scale));
                        }
                        else
                        {
                            scale = 0.94f;
                            // At scale 0.94, 545 × 0.94 = 512.3 truncates to 512, and 240 × 0.94 +
                            // 15 = 240.6 truncates to 240, giving 512 by 240.
                            UIInstallDialg.pictureStepInfo.Size = new Size((int)(545f * scale), (int)((240f * scale) + 15f));
                        }
                        UIInstallDialg.pictureProcess.BackgroundImage = Properties.Resources._3;
                        UIInstallDialg.pictureStepInfo.BackgroundImage = Properties.Resources.ins_stp_3_1;
                        // Small screens (width at most 800 or height at most 600) replace the
                        // tiered size: 520 × 0.8 = 416 and 230 × 0.8 + 15 = 199. On 800 wide the
                        // picture's left is 380, and the dot goes to (380 + 208 - 35, 0 + 199 -
                        // 70) = (553, 129).
                        Rectangle layoutBounds = Screen.PrimaryScreen.Bounds;
                        if ((layoutBounds.Width <= 800) || (Screen.PrimaryScreen.Bounds.Height <= 600))
                        {
                            scale = 0.8f;
                            UIInstallDialg.pictureStepInfo.Size = new Size((int)(520f * scale), (int)((230f * scale) + 15f));
                            UIInstallDialg.pictureStepInfo.Location = new Point(((int)screenWidth / 2) - 20, 0);
                            UIInstallDialg.pictureBoxgreendot.Location = new Point((UIInstallDialg.pictureStepInfo.Location.X + (UIInstallDialg.pictureStepInfo.Width / 2)) - 0x23, (UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height) - 70);
                            UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                        }
                        else
                        {
                            // Other screens put the picture's left edge at the screen center
                            // instead of centering the picture. The green dot and text keep the
                            // positions they had from the previous page.
                            UIInstallDialg.pictureStepInfo.Location = new Point((int)screenWidth / 2, 0);
                        }
                        break;
                    }
                // Page 6 is still step 3, with text Step31Str. The size tiers match page 5 with
                // the test written the other way round: a 1280 by 720 screen fails the
                // height-over-768 test, so it reaches the 120 DPI check.
                case 6:
                    UIInstallDialg.labelStep1.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep2.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep3.ForeColor = Color.FromArgb(83, 169, 63);
                    UIInstallDialg.labelStep4.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep5.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep6.ForeColor = Color.Gray;
                    UIInstallDialg.labelStr.Text = Step31Str;
                    if ((Screen.PrimaryScreen.Bounds.Width <= 0x400) || (Screen.PrimaryScreen.Bounds.Height <= 0x300))
                    {
                        if ((dpi == 120f) && (Screen.PrimaryScreen.Bounds.Width == 0x500) && (Screen.PrimaryScreen.Bounds.Height == 720))
                        {
                            scale = 1f;
                            UIInstallDialg.pictureStepInfo.Size = new Size((int)(545f * scale) + 50, (int)(240f * scale));
                        }
                        else
                        {
                            scale = 0.94f;
                            UIInstallDialg.pictureStepInfo.Size = new Size((int)(545f * scale), (int)((240f * scale) + 15f));
                        }
                    }
                    else
                    {
                        // Screens above 1024 by 768 get 580 by 278.
                        UIInstallDialg.pictureStepInfo.Size = new Size(580, 0x116);
                    }
                    UIInstallDialg.pictureProcess.BackgroundImage = Properties.Resources._3_1;
                    UIInstallDialg.pictureStepInfo.BackgroundImage = Properties.Resources.ins_stp_3_1;
                    if ((Screen.PrimaryScreen.Bounds.Width <= 800) || (Screen.PrimaryScreen.Bounds.Height <= 600))
                    {
                        scale = 0.8f;
                        // The small-screen height here is 230 × 0.8 = 184 with no +15, unlike
                        // pages 5, 7, 8 and 9. The picture is 416 by 184, and the dot's Y becomes
                        // 184 - 70 = 114.
                        UIInstallDialg.pictureStepInfo.Size = new Size((int)(520f * scale), (int)(230f * scale));
                        UIInstallDialg.pictureStepInfo.Location = new Point(((int)screenWidth / 2) - 20, 0);
                        UIInstallDialg.pictureBoxgreendot.Location = new Point((UIInstallDialg.pictureStepInfo.Location.X + (UIInstallDialg.pictureStepInfo.Width / 2)) - 0x23, (UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height) - 70);
                        UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                        return;
                    }
                    UIInstallDialg.pictureStepInfo.Location = new Point((int)screenWidth / 2, 0);
                    return;

                // Page 7 changes only the text, images, size and dot. Step label colours and OK
                // pictures stay as the dialog already has them.
                case 7:
                    UIInstallDialg.labelStr.Text = Step32Str;
                    if ((Screen.PrimaryScreen.Bounds.Width <= 0x400) || (Screen.PrimaryScreen.Bounds.Height <= 0x300))
                    {
                        if ((dpi == 120f) && (Screen.PrimaryScreen.Bounds.Width == 0x500) && (Screen.PrimaryScreen.Bounds.Height == 720))
                        {
                            scale = 1f;
                            UIInstallDialg.pictureStepInfo.Size = new Size((int)(545f * scale) + 50, (int)(240f * scale));
                        }
                        else
                        {
                            scale = 0.94f;
                            UIInstallDialg.pictureStepInfo.Size = new Size((int)(545f * scale), (int)((240f * scale) + 15f));
                        }
                    }
                    else
                    {
                        // Above 1024 by 768 the picture widens to 630, and the dot is placed from
                        // the picture's current, unmoved location at X + 315 - 65 and Y + 278 -
                        // 80. The size must be set first because the dot uses the new width and
                        // height.
                        UIInstallDialg.pictureStepInfo.Size = new Size(630, 0x116);
                        UIInstallDialg.pictureBoxgreendot.Location = new Point((UIInstallDialg.pictureStepInfo.Location.X + (UIInstallDialg.pictureStepInfo.Width / 2)) - 65, (UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height) - 80);
                    }
                    UIInstallDialg.pictureProcess.BackgroundImage = Properties.Resources._3_2;
                    UIInstallDialg.pictureStepInfo.BackgroundImage = Properties.Resources.ins_stp_3_2;
                    if ((Screen.PrimaryScreen.Bounds.Width <= 800) || (Screen.PrimaryScreen.Bounds.Height <= 600))
                    {
                        // Small screens use the same 416 by 199 layout as page 5, with the dot
                        // placed from the shrunk picture.
                        scale = 0.8f;
                        UIInstallDialg.pictureStepInfo.Size = new Size((int)(520f * scale), (int)((230f * scale) + 15f));
                        UIInstallDialg.pictureStepInfo.Location = new Point(((int)screenWidth / 2) - 20, 0);
                        UIInstallDialg.pictureBoxgreendot.Location = new Point((UIInstallDialg.pictureStepInfo.Location.X + (UIInstallDialg.pictureStepInfo.Width / 2)) - 0x23, (UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height) - 70);
                        UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                        return;
                    }
                    // Screens between the small and large tiers get no dot move, so the text is
                    // realigned to wherever the dot already is.
                    UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                    return;

                // Page 8 repeats page 6 with Step33Str and the _3_3 images. Its small-screen
                // height keeps the +15, giving 199.
                case 8:
                    UIInstallDialg.labelStep1.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep2.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep3.ForeColor = Color.FromArgb(83, 169, 63);
                    UIInstallDialg.labelStep4.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep5.ForeColor = Color.Gray;
                    UIInstallDialg.labelStep6.ForeColor = Color.Gray;
                    UIInstallDialg.labelStr.Text = Step33Str;
                    if ((Screen.PrimaryScreen.Bounds.Width <= 0x400) || (Screen.PrimaryScreen.Bounds.Height <= 0x300))
                    {
                        if ((dpi == 120f) && (Screen.PrimaryScreen.Bounds.Width == 0x500) && (Screen.PrimaryScreen.Bounds.Height == 720))
                        {
                            scale = 1f;
                            UIInstallDialg.pictureStepInfo.Size = new Size((int)(545f * scale) + 50, (int)(240f * scale));
                        }
                        else
                        {
                            scale = 0.94f;
                            UIInstallDialg.pictureStepInfo.Size = new Size((int)(545f * scale), (int)((240f * scale) + 15f));
                        }
                    }
                    else
                    {
                        UIInstallDialg.pictureStepInfo.Size = new Size(580, 0x116);
                    }
                    UIInstallDialg.pictureProcess.BackgroundImage = Properties.Resources._3_3;
                    UIInstallDialg.pictureStepInfo.BackgroundImage = Properties.Resources.ins_stp_3_3;
                    if ((Screen.PrimaryScreen.Bounds.Width <= 800) || (Screen.PrimaryScreen.Bounds.Height <= 600))
                    {
                        scale = 0.8f;
                        UIInstallDialg.pictureStepInfo.Size = new Size((int)(520f * scale), (int)((230f * scale) + 15f));
                        UIInstallDialg.pictureStepInfo.Location = new Point(((int)screenWidth / 2) - 20, 0);
                        UIInstallDialg.pictureBoxgreendot.Location = new Point((UIInstallDialg.pictureStepInfo.Location.X + (UIInstallDialg.pictureStepInfo.Width / 2)) - 0x23, (UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height) - 70);
                        UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                        return;
                    }
                    // Non-small screens move the picture's left edge to the screen center and
                    // leave the dot and text where they were.
                    UIInstallDialg.pictureStepInfo.Location = new Point((int)screenWidth / 2, 0);
                    return;
                // Page 9 keeps step 3 highlighted and shows OK pictures 1 and 2.
                case 9:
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
                    UIInstallDialg.labelStr.Text = Step34Str;
                    if ((Screen.PrimaryScreen.Bounds.Width <= 0x400) || (Screen.PrimaryScreen.Bounds.Height <= 0x300))
                    {
                        if ((dpi == 120f) && (Screen.PrimaryScreen.Bounds.Width == 0x500) && (Screen.PrimaryScreen.Bounds.Height == 720))
                        {
                            // In the mid-size tiers the dot is placed before the new size is set.
                            // It is measured from pictureStepInfo's previous width and height: 230
                            // (or 200 below) right of its middle and 125 (0x7d) above its bottom.
                            UIInstallDialg.pictureBoxgreendot.Location = new Point((UIInstallDialg.pictureStepInfo.Location.X + (UIInstallDialg.pictureStepInfo.Width / 2)) + 230, (UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height) - 125);
                            scale = 1f;
                            UIInstallDialg.pictureStepInfo.Size = new Size((int)(545f * scale) + 50, (int)(240f * scale));
                        }
                        else
                        {
                            UIInstallDialg.pictureBoxgreendot.Location = new Point((UIInstallDialg.pictureStepInfo.Location.X + (UIInstallDialg.pictureStepInfo.Width / 2)) + 200, (UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height) - 0x7d);
                            scale = 0.94f;
                            UIInstallDialg.pictureStepInfo.Size = new Size((int)(545f * scale), (int)((240f * scale) + 15f));
                        }
                    }
                    else
                    {
                        // Above 1024 by 768 the size is set first, so the dot uses it: X + 290 +
                        // 140 and Y + 278 - 80.
                        UIInstallDialg.pictureStepInfo.Size = new Size(580, 0x116);
                        UIInstallDialg.pictureBoxgreendot.Location = new Point((UIInstallDialg.pictureStepInfo.Location.X + (UIInstallDialg.pictureStepInfo.Width / 2)) + 140, (UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height) - 80);
                    }
                    // The text is aligned to the dot here. The small-screen branch below moves the
                    // dot again after shrinking the picture and realigns the text.
                    UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                    UIInstallDialg.pictureProcess.BackgroundImage = Properties.Resources._3_4;
                    UIInstallDialg.pictureStepInfo.BackgroundImage = Properties.Resources.ins_stp_3_4;
                    if ((Screen.PrimaryScreen.Bounds.Width <= 800) || (Screen.PrimaryScreen.Bounds.Height <= 600))
                    {
                        scale = 0.8f;
                        UIInstallDialg.pictureStepInfo.Size = new Size((int)(520f * scale), (int)((230f * scale) + 15f));
                        UIInstallDialg.pictureStepInfo.Location = new Point(((int)screenWidth / 2) - 20, 0);
                        UIInstallDialg.pictureBoxgreendot.Location = new Point((UIInstallDialg.pictureStepInfo.Location.X + (UIInstallDialg.pictureStepInfo.Width / 2)) - 0x23, (UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height) - 70);
                        UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                        return;
                    }
                    // For non-small screens the picture moves to the screen center only after the
                    // dot was placed from its old location, so the dot does not follow this move.
                    UIInstallDialg.pictureStepInfo.Location = new Point((int)screenWidth / 2, 0);
                    return;
                // Page 10 is step 4 with OK pictures 1 to 3. The size is 315 by 278 at 120 DPI on
                // 1024 wide, else 410 by 278, and small screens override it below.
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
                    if ((dpi == 120f) && (screenWidth == 1024f))
                    {
                        UIInstallDialg.pictureStepInfo.Size = new Size(0x13b, 0x116);
                    }
                    else
                    {
                        UIInstallDialg.pictureStepInfo.Size = new Size(410, 0x116);
                    }
                    UIInstallDialg.pictureProcess.BackgroundImage = Properties.Resources._4;
                    UIInstallDialg.pictureStepInfo.BackgroundImage = Properties.Resources.ins_stp_4_1;
                    if ((Screen.PrimaryScreen.Bounds.Width <= 800) || (Screen.PrimaryScreen.Bounds.Height <= 600))
                    {
                        // At scale 0.62, 545 × 0.62 = 337.9 gives 337 and 240 × 0.62 = 148.8 gives
                        // 148.
                        scale = 0.62f;
                        UIInstallDialg.pictureStepInfo.Size = new Size((int)(545f * scale), (int)(240f * scale));
                    }
                    // Centering happens after sizing: 800 wide with 337 gives 400 - 168 = 232, and
                    // 1280 wide with 410 gives 640 - 205 = 435.
                    UIInstallDialg.pictureStepInfo.Location = new Point(((int)screenWidth / 2) - (UIInstallDialg.pictureStepInfo.Width / 2), 0);
                    if ((Screen.PrimaryScreen.Bounds.Width <= 800) || (Screen.PrimaryScreen.Bounds.Height <= 600))
                    {
                        // On small screens the dot sits 110 left of the screen center and 30 below
                        // the picture's middle. For 800 by 600 that is (290, 0 + 74 + 30) = (290,
                        // 104).
                        UIInstallDialg.pictureBoxgreendot.Location = new Point(((int)screenWidth / 2) - 110, (UIInstallDialg.pictureStepInfo.Location.Y + (UIInstallDialg.pictureStepInfo.Height / 2)) + 30);
                        UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                        return;
                    }
                    // On larger screens the dot sits 7 in from the picture's left and 80 above its
                    // bottom. For 1280 wide with 410 by 278 that is (442, 198).
                    UIInstallDialg.pictureBoxgreendot.Location = new Point(UIInstallDialg.pictureStepInfo.Location.X + 7, (UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height) - 80);
                    UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                    return;
                // Page 11 swaps the text and progress image but keeps ins_stp_4_1. It does not set
                // pictureStepInfo's size or location, so the dot is placed from whatever size and
                // position the previous page left.
                case 11:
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
                    UIInstallDialg.labelStr.Text = Step41Str;
                    UIInstallDialg.pictureProcess.BackgroundImage = Properties.Resources._4_1;
                    UIInstallDialg.pictureStepInfo.BackgroundImage = Properties.Resources.ins_stp_4_1;
                    if ((Screen.PrimaryScreen.Bounds.Width <= 800) || (Screen.PrimaryScreen.Bounds.Height <= 600))
                    {
                        UIInstallDialg.pictureBoxgreendot.Location = new Point(((int)screenWidth / 2) - 110, (UIInstallDialg.pictureStepInfo.Location.Y + (UIInstallDialg.pictureStepInfo.Height / 2)) + 30);
                        UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                        return;
                    }
                    UIInstallDialg.pictureBoxgreendot.Location = new Point(UIInstallDialg.pictureStepInfo.Location.X + 7, (UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height) - 80);
                    UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                    return;
                // Page 12 repeats page 10's layout with the _4_2 images. It resizes only on small
                // screens, and larger screens keep the picture's current size.
                case 12:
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
                    UIInstallDialg.labelStr.Text = Step42Str;
                    UIInstallDialg.pictureProcess.BackgroundImage = Properties.Resources._4_2;
                    UIInstallDialg.pictureStepInfo.BackgroundImage = Properties.Resources.ins_stp_4_2;
                    if ((Screen.PrimaryScreen.Bounds.Width <= 800) || (Screen.PrimaryScreen.Bounds.Height <= 600))
                    {
                        scale = 0.62f;
                        UIInstallDialg.pictureStepInfo.Size = new Size((int)(545f * scale), (int)(240f * scale));
                    }
                    // Recentered at whichever size now applies: the 0.62 size on small screens,
                    // otherwise the size left by an earlier page.
                    UIInstallDialg.pictureStepInfo.Location = new Point(((int)screenWidth / 2) - (UIInstallDialg.pictureStepInfo.Width / 2), 0);
                    if ((Screen.PrimaryScreen.Bounds.Width <= 800) || (Screen.PrimaryScreen.Bounds.Height <= 600))
                    {
                        UIInstallDialg.pictureBoxgreendot.Location = new Point(((int)screenWidth / 2) - 110, (UIInstallDialg.pictureStepInfo.Location.Y + (UIInstallDialg.pictureStepInfo.Height / 2)) + 30);
                        UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                    }
                    else
                    {
                        UIInstallDialg.pictureBoxgreendot.Location = new Point(UIInstallDialg.pictureStepInfo.Location.X + 7, (UIInstallDialg.pictureStepInfo.Location.Y + UIInstallDialg.pictureStepInfo.Height) - 80);
                        UIInstallDialg.labelStr.Location = new Point(UIInstallDialg.pictureBoxgreendot.Location.X + 15, UIInstallDialg.pictureBoxgreendot.Location.Y);
                    }
                    // This is the only case in the handler that makes the dot and text visible.
                    UIInstallDialg.pictureBoxgreendot.Visible = true;
                    UIInstallDialg.labelStr.Visible = true;
                    break;
                // Page 13 is step 5 with OK pictures 1 to 4 and text AreaStr. Only the progress
                // image changes, and pictureStepInfo keeps its image and size and is recentered at
                // its current width.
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
                    UIInstallDialg.pictureProcess.BackgroundImage = Properties.Resources._5;
                    UIInstallDialg.pictureStepInfo.Location = new Point(((int)screenWidth / 2) - (UIInstallDialg.pictureStepInfo.Width / 2), 0);
                    break;
                // Page 14 sets only the text and progress image. Label colours, OK pictures and
                // layout stay as they were.
                case 14:
                    UIInstallDialg.labelStr.Text = CaliStr;
                    UIInstallDialg.pictureProcess.BackgroundImage = Properties.Resources._6;
                    break;
                // Reached only for a processindex of 15 or more, since the floor keeps it at 2 or
                // above. It resets just the progress image.
                default:
                    UIInstallDialg.pictureProcess.BackgroundImage = Properties.Resources._1;
                    break;
            }
        }
    }
}
