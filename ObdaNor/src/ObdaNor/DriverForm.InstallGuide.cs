/*
 * Runs the installation guide: releasing the installation bar builds a fresh LaserInstallForm,
 * wires its buttons, key and load events back to handlers on this form, and sizes its fonts by
 * screen and language. The guide is shown modeless. Its Load handler fills the step texts, places
 * a small marker box beside each of the six steps, and presses Next twice. The Next and Undo
 * buttons swap pressed and normal images on mouse down and up. Releasing Next while processindex
 * is 13 opens a modal AutoMsgForm, whose result decides between MaskProcessCeiling and restoring
 * the main UI. The shared state is UIInstallDialg, processindex, MaskOrCalibration, CrossPattern
 * and checkBoxDriver.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace ObdaNor
{
    public partial class DriverForm : Form
    {
        private void pictureBoxInstallationBar_MouseUp(object sender, MouseEventArgs e)
        {
            // Before the guide opens, the main UI gets its other title bar image, the installation
            // bar image is cleared and the installation entry is painted white.
            NewUI.picturetitle.Image = global::ObdaNor.Properties.Resources.bar2;
            NewUI.pictureBoxInstallationBar.Image = null;
            NewUI.pictureBoxInstallation.BackColor =
                NewUI.labelInstallation.BackColor = System.Drawing.Color.White;
            NewUI.pictureBoxInstallSelect.Image = ObdaNor.Properties.Resources.icon_arrow_dw;

            // A new guide form is made on every release and stored in UIInstallDialg. The handlers
            // below and the other methods in this class all reach the current guide through that
            // field.
            this.UIInstallDialg = new LaserInstallForm();

            this.UIInstallDialg.buttonInstallCancel.Click += new System.EventHandler(this.buttonInstallCancel_Click);
            this.UIInstallDialg.buttonUndo.Click += new System.EventHandler(this.buttonUndo_Click);
            this.UIInstallDialg.buttonUndo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonUndo_MouseDown);
            this.UIInstallDialg.buttonUndo.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonUndo_MouseUp);
            this.UIInstallDialg.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            this.UIInstallDialg.buttonNext.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonNext_MouseDown);
            this.UIInstallDialg.buttonNext.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonNext_MouseUp);
            
            // Load is hooked before Show runs, because Show raises Load and that handler fills
            // texts, places markers and advances the steps.
            this.UIInstallDialg.Load += new System.EventHandler(this.UIInstallDialg_Load);
            this.UIInstallDialg.KeyUp += new KeyEventHandler(this.UIInstallDialg_KeyUp);

            // The starting 11 is always overwritten. Either screen limit picks the small size, so
            // a 1366x768 screen gets 8, because its height is at most 768, and a 1920x1080 screen
            // gets 10.
            int normalfontsize = 11;
            if (Screen.PrimaryScreen.Bounds.Width <= 1024 || Screen.PrimaryScreen.Bounds.Height <= 768)
            {
                normalfontsize = 8;
            }
            else
            {
                normalfontsize = 10;
            }
            // Language 5 uses defaultKOLangFont and every other value uses defaultLangFont. Both
            // branches set the same eight controls to the same size.
            if (Language != 5)
            {
                UIInstallDialg.labelStep1.Font = new Font(defaultLangFont, normalfontsize);
                UIInstallDialg.labelStep2.Font = new Font(defaultLangFont, normalfontsize);
                UIInstallDialg.labelStep3.Font = new Font(defaultLangFont, normalfontsize);
                UIInstallDialg.labelStep4.Font = new Font(defaultLangFont, normalfontsize);
                UIInstallDialg.labelStep5.Font = new Font(defaultLangFont, normalfontsize);
                UIInstallDialg.labelStep6.Font = new Font(defaultLangFont, normalfontsize);
                UIInstallDialg.labelStr.Font = new Font(defaultLangFont, normalfontsize);
                UIInstallDialg.buttonInstallCancel.Font = new Font(defaultLangFont, normalfontsize);
            }
            else
            {
                UIInstallDialg.labelStep1.Font = new Font(defaultKOLangFont, normalfontsize);
                UIInstallDialg.labelStep2.Font = new Font(defaultKOLangFont, normalfontsize);
                UIInstallDialg.labelStep3.Font = new Font(defaultKOLangFont, normalfontsize);
                UIInstallDialg.labelStep4.Font = new Font(defaultKOLangFont, normalfontsize);
                UIInstallDialg.labelStep5.Font = new Font(defaultKOLangFont, normalfontsize);
                UIInstallDialg.labelStep6.Font = new Font(defaultKOLangFont, normalfontsize);
                UIInstallDialg.labelStr.Font = new Font(defaultKOLangFont, normalfontsize);
                UIInstallDialg.buttonInstallCancel.Font = new Font(defaultKOLangFont, normalfontsize);
            }
            // Only labels are mirrored for right-to-left text. The cancel button keeps its default
            // direction.
            if (RTLactive == true)
            {
                UIInstallDialg.labelStep1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                UIInstallDialg.labelStep2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                UIInstallDialg.labelStep3.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                UIInstallDialg.labelStep4.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                UIInstallDialg.labelStep5.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                UIInstallDialg.labelStep6.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                UIInstallDialg.labelStr.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            }
            // Show with this form as owner keeps the guide modeless, so the method returns right
            // after it appears.
            UIInstallDialg.Show(this);

        }
        private void UIInstallDialg_KeyUp(object sender, KeyEventArgs e)
        {
            // MaskOrCalibration is reset to 0 before the cancel handler runs, so that handler sees
            // the reset value. The handler gets null sender and args, so it must work with both.
            if(e.KeyCode == Keys.Escape)
            {
                MaskOrCalibration = 0;
                this.buttonInstallCancel_Click(null, null);
            }
        }
        private void buttonNext_MouseUp(object sender, MouseEventArgs e)
        {
            // Restores the normal Next image on every release, whatever the step.
            UIInstallDialg.buttonNext.Image = global::ObdaNor.Properties.Resources.ins_ico_nxt_n;

            // Only at processindex 13 does releasing Next open the auto message dialog. At any
            // other index the release only changes the image.
            if (processindex == 13)
            {
                UIInstallDialg.TopMost = false; // 인식 일시중단 팝업 표시될수 있도록 UIInstallDialog의 최상위 옵션을 false 시킴.

                // The driver checkbox is cleared before the modal dialog opens. The same happens
                // when the guide loads.
                checkBoxDriver.Checked = false;
           
                autoMsgDialg = new AutoMsgForm();

                // The Start button and Load of the new AutoMsgForm are wired to this form, so the
                // dialog's logic runs in handlers defined elsewhere in this class.
                autoMsgDialg.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
                autoMsgDialg.buttonStart.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonStart_MouseDown);
                autoMsgDialg.buttonStart.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonStart_MouseUp);
                autoMsgDialg.Load += new System.EventHandler(this.autoMsgDialg_Load);

                // Korean (Language 5) text uses size 11 here, other languages use 10. These sizes
                // do not depend on the screen.
                if (Language != 5)
                {
                    autoMsgDialg.label1.Font = new Font(defaultLangFont, 10);
                    autoMsgDialg.label2.Font = new Font(defaultLangFont, 10);
                    autoMsgDialg.buttonStart.Font = new Font(defaultLangFont, 10);
                }
                else
                {
                    autoMsgDialg.label1.Font = new Font(defaultKOLangFont, 11);
                    autoMsgDialg.label2.Font = new Font(defaultKOLangFont, 11);
                    autoMsgDialg.buttonStart.Font = new Font(defaultKOLangFont, 11);
                }
                // The Cancel default is replaced at once by the ShowDialog result. ShowDialog
                // blocks until the dialog closes.
                DialogResult result = DialogResult.Cancel;
                result = autoMsgDialg.ShowDialog(this);
                // A form shown with ShowDialog is not disposed when it closes, so it is disposed
                // here after its result has been read.
                autoMsgDialg.Dispose();

                // Any result other than Cancel goes on to MaskProcessCeiling. Cancel instead
                // re-enables NewUI and clears CrossPattern.
                if (result != DialogResult.Cancel)
                {
                     this.MaskProcessCeiling();
                }
                else
                {
                    NewUI.Enabled = true;
                    CrossPattern = false;
                }
               
            }
        }

        private void buttonNext_MouseDown(object sender, MouseEventArgs e)
        {
            // MouseDown shows the pressed image and MouseUp above restores the normal one, giving
            // press feedback on the image button.
            UIInstallDialg.buttonNext.Image = global::ObdaNor.Properties.Resources.ins_ico_nxt_p;
        }

        private void buttonUndo_MouseUp(object sender, MouseEventArgs e)
        {
            // Undo works the same way: the normal image comes back on release and the pressed
            // image is shown on press.
            UIInstallDialg.buttonUndo.Image = global::ObdaNor.Properties.Resources.ins_ico_bak_n;
        }

        private void buttonUndo_MouseDown(object sender, MouseEventArgs e)
        {
            UIInstallDialg.buttonUndo.Image = global::ObdaNor.Properties.Resources.ins_ico_bak_p;
        }

        private void UIInstallDialg_Load(object sender, EventArgs e)
        {
            // Texts are set in Load, not at construction, so the guide shows the string fields as
            // they stand when it opens. Step 5 and step 6 use the area and calibration strings.
            UIInstallDialg.buttonInstallCancel.Text = CloseStr;

            UIInstallDialg.labelStep1.Text = Step1Str;
            UIInstallDialg.labelStep2.Text = Step2Str;
            UIInstallDialg.labelStep3.Text = Step3Str;
            UIInstallDialg.labelStep4.Text = Step4Str;
            UIInstallDialg.labelStep5.Text = AreaStr;
            UIInstallDialg.labelStep6.Text = CaliStr;

            // Marker boxes are 15 by 15 when the screen is at most 1024 wide or at most 600 tall,
            // otherwise 20 by 20. The size must be set before the locations below, which subtract
            // half of pictureBox1OK's height.
            if (Screen.PrimaryScreen.Bounds.Width <= 1024 || Screen.PrimaryScreen.Bounds.Height <= 600)
            {

                UIInstallDialg.pictureBox1OK.Size = new System.Drawing.Size(15, 15);
                UIInstallDialg.pictureBox2OK.Size = new System.Drawing.Size(15, 15);
                UIInstallDialg.pictureBox3OK.Size = new System.Drawing.Size(15, 15);
                UIInstallDialg.pictureBox4OK.Size = new System.Drawing.Size(15, 15);
                UIInstallDialg.pictureBox5OK.Size = new System.Drawing.Size(15, 15);
                UIInstallDialg.pictureBox6OK.Size = new System.Drawing.Size(15, 15);
              
            }
            else
            {
                int mask_sc_sizew = 20;

                UIInstallDialg.pictureBox1OK.Size = new System.Drawing.Size(mask_sc_sizew, mask_sc_sizew);
                UIInstallDialg.pictureBox2OK.Size = new System.Drawing.Size(mask_sc_sizew, mask_sc_sizew);
                UIInstallDialg.pictureBox3OK.Size = new System.Drawing.Size(mask_sc_sizew, mask_sc_sizew);
                UIInstallDialg.pictureBox4OK.Size = new System.Drawing.Size(mask_sc_sizew, mask_sc_sizew);
                UIInstallDialg.pictureBox5OK.Size = new System.Drawing.Size(mask_sc_sizew, mask_sc_sizew);
                UIInstallDialg.pictureBox6OK.Size = new System.Drawing.Size(mask_sc_sizew, mask_sc_sizew);
            }

            // skr_mask_okpic shifts every marker left. It is 15 on screens at most 800 wide or 600
            // tall and 0 otherwise.
            int skr_mask_okpic = 0;
            // Screens at most 1280 wide or at most 800 tall use this branch. It has its own set of
            // height fractions and adds 8 pixels to each Y.
            if (Screen.PrimaryScreen.Bounds.Width <= 1280 || Screen.PrimaryScreen.Bounds.Height <= 800)
            {
                if (Screen.PrimaryScreen.Bounds.Width <= 800 || Screen.PrimaryScreen.Bounds.Height <= 600)
                {
                    skr_mask_okpic = 15;
                }

                // X puts each marker at pictureProcess's right edge plus the width of its own step
                // label. Y adds a fixed fraction of pictureProcess's height to its top, minus half
                // a marker. Example: top 100, height 200, fraction 0.1956521739130435 and a
                // 20-pixel marker give 100 + 39 - 10 + 8 = 137.
                UIInstallDialg.pictureBox1OK.Location =
                    new System.Drawing.Point(UIInstallDialg.pictureProcess.Location.X + UIInstallDialg.pictureProcess.Width + (UIInstallDialg.labelStep1.Width) - skr_mask_okpic,
                    UIInstallDialg.pictureProcess.Location.Y + (int)(UIInstallDialg.pictureProcess.Height * 0.010869565217391304) - (UIInstallDialg.pictureBox1OK.Height / 2)+8);
                UIInstallDialg.pictureBox2OK.Location =
                    new System.Drawing.Point(UIInstallDialg.pictureProcess.Location.X + UIInstallDialg.pictureProcess.Width + (UIInstallDialg.labelStep2.Width) - skr_mask_okpic,
                    UIInstallDialg.pictureProcess.Location.Y + (int)(UIInstallDialg.pictureProcess.Height * 0.1956521739130435) - (UIInstallDialg.pictureBox1OK.Height / 2)+8);
                // Both branches give pictureBox3OK the same location, so the marker's position
                // does not depend on this test.
                if (Screen.PrimaryScreen.Bounds.Width <= 800 || Screen.PrimaryScreen.Bounds.Height <= 600)
                {
                    UIInstallDialg.pictureBox3OK.Location =
                        new System.Drawing.Point(UIInstallDialg.pictureProcess.Location.X + UIInstallDialg.pictureProcess.Width + (UIInstallDialg.labelStep3.Width) - skr_mask_okpic,
                        UIInstallDialg.pictureProcess.Location.Y + (int)(UIInstallDialg.pictureProcess.Height * 0.2608695652173913) - (UIInstallDialg.pictureBox1OK.Height / 2) +8);
                }
                else
                {
                    UIInstallDialg.pictureBox3OK.Location =
                        new System.Drawing.Point(UIInstallDialg.pictureProcess.Location.X + UIInstallDialg.pictureProcess.Width + (UIInstallDialg.labelStep3.Width) - skr_mask_okpic,
                        UIInstallDialg.pictureProcess.Location.Y + (int)(UIInstallDialg.pictureProcess.Height * 0.2608695652173913) - (UIInstallDialg.pictureBox1OK.Height / 2) +8);
                }
                // The fourth marker uses the same fraction, 0.6141304347826086, in both resolution
                // branches. The other five fractions differ between branches.
                UIInstallDialg.pictureBox4OK.Location =
                    new System.Drawing.Point(UIInstallDialg.pictureProcess.Location.X + UIInstallDialg.pictureProcess.Width + (UIInstallDialg.labelStep4.Width) - skr_mask_okpic,
                    UIInstallDialg.pictureProcess.Location.Y + (int)(UIInstallDialg.pictureProcess.Height * 0.6141304347826086) - (UIInstallDialg.pictureBox1OK.Height / 2)+8);
                UIInstallDialg.pictureBox5OK.Location =
                    new System.Drawing.Point(UIInstallDialg.pictureProcess.Location.X + UIInstallDialg.pictureProcess.Width + (UIInstallDialg.labelStep5.Width) - skr_mask_okpic,
                    UIInstallDialg.pictureProcess.Location.Y + (int)(UIInstallDialg.pictureProcess.Height * 0.8043478260869565) - (UIInstallDialg.pictureBox1OK.Height / 2)+8);
                // The markers are placed by their order in the list, so each label must keep its
                // place in pictureProcess for its marker to line up with it.
                UIInstallDialg.pictureBox6OK.Location =
                    new System.Drawing.Point(UIInstallDialg.pictureProcess.Location.X + UIInstallDialg.pictureProcess.Width + (UIInstallDialg.labelStep6.Width) - skr_mask_okpic,
                    UIInstallDialg.pictureProcess.Location.Y + (int)(UIInstallDialg.pictureProcess.Height * 0.8913043478260869) - (UIInstallDialg.pictureBox1OK.Height / 2)+8);

            }
            else//정상해상도 
            {
                // On larger screens this test can never be true, since the outer branch already
                // took every screen at most 800 wide or 600 tall, so skr_mask_okpic stays 0 here.
                if (Screen.PrimaryScreen.Bounds.Width <= 800 || Screen.PrimaryScreen.Bounds.Height <= 600)
                {
                    skr_mask_okpic = 15;
                }

                // Same X rule as the smaller branch. Y uses this branch's fractions with no +8.
                // Example: top 100, height 200, fraction 0.03804347826086957 and a 20-pixel marker
                // give 100 + 7 - 10 = 97.
                UIInstallDialg.pictureBox1OK.Location =
                    new System.Drawing.Point(UIInstallDialg.pictureProcess.Location.X + UIInstallDialg.pictureProcess.Width + (UIInstallDialg.labelStep1.Width) - skr_mask_okpic,
                    UIInstallDialg.pictureProcess.Location.Y + (int)(UIInstallDialg.pictureProcess.Height * 0.03804347826086957) - (UIInstallDialg.pictureBox1OK.Height / 2));
                UIInstallDialg.pictureBox2OK.Location =
                    new System.Drawing.Point(UIInstallDialg.pictureProcess.Location.X + UIInstallDialg.pictureProcess.Width + (UIInstallDialg.labelStep2.Width) - skr_mask_okpic,
                    UIInstallDialg.pictureProcess.Location.Y + (int)(UIInstallDialg.pictureProcess.Height * 0.20652173913043478) - (UIInstallDialg.pictureBox1OK.Height / 2));
                if (Screen.PrimaryScreen.Bounds.Width <= 800 || Screen.PrimaryScreen.Bounds.Height <= 600)
                {
                    UIInstallDialg.pictureBox3OK.Location =
                        new System.Drawing.Point(UIInstallDialg.pictureProcess.Location.X + UIInstallDialg.pictureProcess.Width + (UIInstallDialg.labelStep3.Width) - skr_mask_okpic,
                        UIInstallDialg.pictureProcess.Location.Y + (int)(UIInstallDialg.pictureProcess.Height * 0.2717391304347826) - (UIInstallDialg.pictureBox1OK.Height / 2));
                }
                else
                {
                    UIInstallDialg.pictureBox3OK.Location =
                        new System.Drawing.Point(UIInstallDialg.pictureProcess.Location.X + UIInstallDialg.pictureProcess.Width + (UIInstallDialg.labelStep3.Width) - skr_mask_okpic,
                        UIInstallDialg.pictureProcess.Location.Y + (int)(UIInstallDialg.pictureProcess.Height * 0.2717391304347826) - (UIInstallDialg.pictureBox1OK.Height / 2));
                }
                UIInstallDialg.pictureBox4OK.Location =
                    new System.Drawing.Point(UIInstallDialg.pictureProcess.Location.X + UIInstallDialg.pictureProcess.Width + (UIInstallDialg.labelStep4.Width) - skr_mask_okpic,
                    UIInstallDialg.pictureProcess.Location.Y + (int)(UIInstallDialg.pictureProcess.Height * 0.6141304347826086) - (UIInstallDialg.pictureBox1OK.Height / 2));
                UIInstallDialg.pictureBox5OK.Location =
                    new System.Drawing.Point(UIInstallDialg.pictureProcess.Location.X + UIInstallDialg.pictureProcess.Width + (UIInstallDialg.labelStep5.Width) - skr_mask_okpic,
                    UIInstallDialg.pictureProcess.Location.Y + (int)(UIInstallDialg.pictureProcess.Height * 0.7934782608695652) - (UIInstallDialg.pictureBox1OK.Height / 2));
                UIInstallDialg.pictureBox6OK.Location =
                    new System.Drawing.Point(UIInstallDialg.pictureProcess.Location.X + UIInstallDialg.pictureProcess.Width + (UIInstallDialg.labelStep6.Width) - skr_mask_okpic,
                    UIInstallDialg.pictureProcess.Location.Y + (int)(UIInstallDialg.pictureProcess.Height * 0.8695652173913043) - (UIInstallDialg.pictureBox1OK.Height / 2));
            }
                  

            // Opacity is a 0 to 1 value and WinForms clamps anything above 1, so this leaves the
            // guide fully opaque.
            UIInstallDialg.Opacity = 100;
            // Undo starts disabled because the guide has just opened at its first step.
            UIInstallDialg.buttonUndo.Enabled = false;
            checkBoxDriver.Checked = false;
            // The Next click handler runs twice on load, with null sender and args, so it must
            // work without them. Changing how many times it is called here changes the step the
            // guide opens on.
            this.buttonNext_Click(null, null);
            this.buttonNext_Click(null, null);

        }
    }
}
