/*
 * Lays out the installation panel when the form loads. The left-hand light-mode and corner buttons
 * are pinned to fixed pixel positions, and the right-hand preview area is sized from the primary
 * screen's resolution. Small screens get a 0.7-scaled preview inside a screen-wide panel, and
 * larger screens keep a 1000 by 400 panel around a full 640 by 360 preview. Every button is then
 * made flat, borderless and transparent, and the panel is centred on the form last.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObdaNor
{
    public partial class TInstallForm : Form
    {

        public TInstallForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The designer code hooks this to the form's Load event, so it runs once before the first
        /// display and replaces the designer's layout values for the controls it sets.
        /// </summary>
        private void TInstallForm_Load(object sender, EventArgs e)
        {
            Graphics dc = this.CreateGraphics();
            float DpiX = dc.DpiX;
            float DpiY = dc.DpiY;
            dc.Dispose();

            label1.Location = new Point(9, 103);
            buttonICancel.Size = new Size(72, 30);
            buttonICancel.Location = new Point(12, 49);
            buttonAuto.Size = new Size(250, 30);
            buttonBrightness.Size = new Size(250, 30);
            buttonDarkness.Size = new Size(250, 30);
            buttonAuto.Location = new Point(47, 133);
            buttonBrightness.Location = new Point(47, 172);
            buttonDarkness.Location = new Point(47, 211);
            label2.Location = new Point(9, 260);
            buttonP1.Size = new Size(51, 30);
            buttonP2.Size = new Size(51, 30);
            buttonP3.Size = new Size(51, 30);
            buttonP4.Size = new Size(51, 30);
            buttonP1.Location = new Point(48, 296);
            buttonP2.Location = new Point(119, 296);
            buttonP3.Location = new Point(119, 333);
            buttonP4.Location = new Point(48, 333);

            // Either dimension at or under the limit is enough, so 1024 by 600 also takes this
            // small-screen path.
            if (Screen.PrimaryScreen.Bounds.Width <= 800 ||
                Screen.PrimaryScreen.Bounds.Height <= 600)
            {
                // Only the preview is scaled: 640 by 360 becomes 448 by 252 after the int casts
                // truncate. pictureBG and panel1 keep fixed or screen-based sizes.
                float scale = 0.7f;

                // Screens that pass this test use the 480-wide background. For example, 800 by 600
                // passes on height alone, while 800 by 480 falls through to the width test below.
                if (Screen.PrimaryScreen.Bounds.Width > 1280 ||
                    Screen.PrimaryScreen.Bounds.Height > 480)
                {
                    pictureBG.Size = new Size(480, 400);
                    picturePreviewBox.Size = new Size((int)(640.0f * scale), (int)(360.0f * scale));
                    panel1.Size = new Size(Screen.PrimaryScreen.Bounds.Width, 400);
                    // Right-aligns the background one pixel past the screen edge. An 800-wide
                    // screen gives x = 800 - 480 + 1 = 321.
                    pictureBG.Location = new Point(Screen.PrimaryScreen.Bounds.Width - pictureBG.Width + 1, 0);
                    // Centres the preview inside the background, using panel1.Width, which equals
                    // the screen width here. For 800 by 600, x = 800 - 480 + (480 - 448) / 2 = 336
                    // and y = (400 - 252) / 2 = 74.
                    picturePreviewBox.Location = new Point(panel1.Width - pictureBG.Width + (pictureBG.Width - picturePreviewBox.Width) / 2, (pictureBG.Height - picturePreviewBox.Height) / 2);
                }
                else
                {
                    // This is reached only when the width is at most 1280 and the height at most
                    // 480. A width of 900 separates the 480-wide background from the 960-wide one.
                    if (Screen.PrimaryScreen.Bounds.Width <= 900)
                    {
                        pictureBG.Size = new Size(480, 400);
                        picturePreviewBox.Size = new Size((int)(640.0f * scale), (int)(360.0f * scale));
                        panel1.Size = new Size(Screen.PrimaryScreen.Bounds.Width, 400);
                        pictureBG.Location = new Point(Screen.PrimaryScreen.Bounds.Width - pictureBG.Width + 1, 0);
                        picturePreviewBox.Location = new Point(panel1.Width - pictureBG.Width + (pictureBG.Width - picturePreviewBox.Width) / 2, (pictureBG.Height - picturePreviewBox.Height) / 2);
                    }
                    else
                    {
                        pictureBG.Size = new Size(960, 400);
                        picturePreviewBox.Size = new Size((int)(640.0f * scale), (int)(360.0f * scale));
                        panel1.Size = new Size(Screen.PrimaryScreen.Bounds.Width, 400);
                        pictureBG.Location = new Point(Screen.PrimaryScreen.Bounds.Width - pictureBG.Width + 1, 0);
                        picturePreviewBox.Location = new Point(panel1.Width - pictureBG.Width + (pictureBG.Width - picturePreviewBox.Width) / 2, (pictureBG.Height - picturePreviewBox.Height) / 2);
                    }
                }
            }
            else
            {
                panel1.Size = new Size(1000, 400);
                pictureBG.Size = new Size(690, 400);
                picturePreviewBox.Size = new Size(640, 360);
                // The background sits flush with the panel's right edge at x = 1000 - 690 = 310.
                // The preview lands at x = 310 + 25 = 335 and y = (400 - 360) / 2 = 20.
                pictureBG.Location = new Point(panel1.Width - pictureBG.Width, 0);
                picturePreviewBox.Location = new Point(panel1.Width - pictureBG.Width + (pictureBG.Width - picturePreviewBox.Width) / 2, (pictureBG.Height - picturePreviewBox.Height) / 2);
            }

            // Preview close button
            buttonICancel.BackColor = Color.FromArgb(0, 230, 230, 231);
            // Together with the zero-alpha back colour above, the flat style and zero border leave
            // only the image and text drawn. The same three steps repeat for each button below.
            buttonICancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            buttonICancel.FlatAppearance.BorderSize = 0;

            // Preview maximize button
            buttonIPreview.BackColor = Color.FromArgb(0, 230, 230, 231);
            // The designer hides this button, but it is styled anyway so it matches the others if
            // shown.
            buttonIPreview.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            buttonIPreview.FlatAppearance.BorderSize = 0;

            // Auto Mode Button
            buttonAuto.BackColor = Color.FromArgb(0, 230, 230, 231);
            buttonAuto.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            buttonAuto.FlatAppearance.BorderSize = 0;

            // Brightness Button
            buttonBrightness.BackColor = Color.FromArgb(0, 230, 230, 231);
            buttonBrightness.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            buttonBrightness.FlatAppearance.BorderSize = 0;


            // Darkness Button
            buttonDarkness.BackColor = Color.FromArgb(0, 230, 230, 231);
            buttonDarkness.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            buttonDarkness.FlatAppearance.BorderSize = 0;

            // P1 Button
            buttonP1.BackColor = Color.FromArgb(0, 230, 230, 231);
            buttonP1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            buttonP1.FlatAppearance.BorderSize = 0;

            //P2 Button
            buttonP2.BackColor = Color.FromArgb(0, 230, 230, 231);
            buttonP2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            buttonP2.FlatAppearance.BorderSize = 0;

            // P3 Button
            buttonP3.BackColor = Color.FromArgb(0, 230, 230, 231);
            buttonP3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            buttonP3.FlatAppearance.BorderSize = 0;

            // P4 Button
            buttonP4.BackColor = Color.FromArgb(0, 230, 230, 231);
            buttonP4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            buttonP4.FlatAppearance.BorderSize = 0;

            // This must follow the size branches, because it centres panel1 on the form from
            // panel1's final size.
            this.panel1.Location = new Point((this.Width / 2) - (this.panel1.Width / 2), (this.Height / 2) - (this.panel1.Height / 2));


        }
    }

}
