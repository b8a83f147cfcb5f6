/*
 * Lays out the calibration form's controls when it loads, then fades the form in. The Load handler
 * gives the controls inside panel1 fixed sizes and positions. It then picks the sizes of panel1,
 * the background and the preview from the primary screen resolution. Next it centres panel1 on the
 * form, puts the result images in a row beneath it and starts timershow. Each timershow tick
 * raises Opacity, starting from the 0 set in InitializeComponent, until the form is opaque; then
 * it resets the counter and stops the timer. Values set here replace the designer's sizes and
 * positions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;
namespace FENTANEX
{
    public partial class TInstallForm : System.Windows.Forms.Form
    {
        public TInstallForm()
        {
            InitializeComponent();

        }
        /// <summary>
        /// Fade progress in percent. It starts at 0 and is raised by timershow_Tick, which puts it
        /// back to 0 when the fade ends.
        /// </summary>
        private int displaypercent;
        private void TInstallForm_Load(object sender, EventArgs e)
        {
            Graphics graphics = this.CreateGraphics();
            float x = graphics.DpiX;
            float y = graphics.DpiY;
            graphics.Dispose();
           

            // Positions are in panel1 coordinates and stay fixed on every screen; only the preview
            // area on the right changes with resolution.
            label1.Location = new Point(9, 103);
            buttonICancel.Size = new Size(72, 30); 
            buttonICancel.Location = new Point(12, 49);

            label2.Location = new Point(9, 200);

            buttonP1.Size = new Size(43, 43); 
            buttonP2.Size = new Size(43, 43);
            buttonP3.Size = new Size(43, 43);
            buttonP4.Size = new Size(43, 43);
            buttonP5.Size = new Size(43, 43);
            buttonP6.Size = new Size(43, 43);
            buttonP7.Size = new Size(43, 43);
            buttonP8.Size = new Size(43, 43);

            // The buttons form a ring of eight with no centre, numbered clockwise from the top
            // left. Columns are 71 px apart and rows 47 px apart, so P4 and P8 sit in the middle
            // row at y 298.
            buttonP1.Location = new Point(48, 251);
            buttonP2.Location = new Point(119, 251);
            buttonP3.Location = new Point(190, 251);
            buttonP4.Location = new Point(190, 298);
            buttonP5.Location = new Point(190, 345);
            buttonP6.Location = new Point(119, 345);
            buttonP7.Location = new Point(48, 345);
            buttonP8.Location = new Point(48, 298);

            pictureBoxOK.Size = new Size(160, 120);
            pictureBoxNG.Size = new Size(160, 120);
            pictureBoxNG2.Size = new Size(160, 120);
            pictureBoxNG3.Size = new Size(160, 120);

            float percent;

            // Only screens wider than 800 and taller than 600 get the fixed 1000-wide panel and
            // the full 640x360 preview. For example, 1024x768 takes this branch and 800x600 takes
            // the scaled one.
            if (Screen.PrimaryScreen.Bounds.Width > 800 && Screen.PrimaryScreen.Bounds.Height > 600)
            {
                panel1.Size = new Size(1000, 400);
                pictureBG.Size = new Size(690, 400);
                picturePreviewBox.Size = new Size(640, 360);
                // pictureBG is aligned to the right edge of panel1 at x = 1000 - 690 = 310. The
                // preview is centred inside it at x = 310 + 25 = 335 and y = (400 - 360) / 2 = 20.
                pictureBG.Location = new Point(panel1.Width-pictureBG.Width, 0);
                picturePreviewBox.Location = new Point(panel1.Width - pictureBG.Width + (pictureBG.Width - picturePreviewBox.Width) / 2, (pictureBG.Height - picturePreviewBox.Height) / 2);
            }
            else
            {
                // Small screens get a preview at 70%: (int)(640 * 0.7) = 448 by (int)(360 * 0.7) =
                // 252.
                percent = 0.7f;


                // Screens no larger than 1280x480 are split by width; all other small screens,
                // such as 800x600, use the 480-wide background below.
                if (Screen.PrimaryScreen.Bounds.Width <= 1280 && Screen.PrimaryScreen.Bounds.Height <= 480)
                {
                    if (Screen.PrimaryScreen.Bounds.Width <= 900)
                    {
                        pictureBG.Size = new Size(480, 400); 
                        picturePreviewBox.Size = new Size((int)(640 * percent), (int)(360 * percent));
                        // On an 800-wide screen the background sits at x = 800 - 480 + 1 = 321.
                        // The preview is at x = 800 - 480 + 16 = 336, without the +1, and y = (400
                        // - 252) / 2 = 74.
                        panel1.Size = new Size(Screen.PrimaryScreen.Bounds.Width, 400);
                        pictureBG.Location = new Point(Screen.PrimaryScreen.Bounds.Width - pictureBG.Width + 1, 0);
                        picturePreviewBox.Location = new Point(panel1.Width - pictureBG.Width + (pictureBG.Width - picturePreviewBox.Width) / 2, (pictureBG.Height - picturePreviewBox.Height) / 2);
                       

                    }
                    else
                    {
                        // Widths from 901 to 1280 get a 960-wide background. At a width of 1000 it
                        // starts at x = 1000 - 960 + 1 = 41.
                        pictureBG.Size = new Size(960, 400); 
                        picturePreviewBox.Size = new Size((int)(640 * percent), (int)(360 * percent));
                        panel1.Size = new Size(Screen.PrimaryScreen.Bounds.Width, 400);
                        pictureBG.Location = new Point(Screen.PrimaryScreen.Bounds.Width - pictureBG.Width + 1, 0);
                        picturePreviewBox.Location = new Point(panel1.Width - pictureBG.Width + (pictureBG.Width - picturePreviewBox.Width) / 2, (pictureBG.Height - picturePreviewBox.Height) / 2);
                      

                    }
                }
                else
                {
                    pictureBG.Size = new Size(480, 400);
                    picturePreviewBox.Size = new Size((int)(640 * percent), (int)(360 * percent));
                    panel1.Size = new Size(Screen.PrimaryScreen.Bounds.Width, 400);
                    pictureBG.Location = new Point(Screen.PrimaryScreen.Bounds.Width - pictureBG.Width+1, 0);
                    picturePreviewBox.Location = new Point(panel1.Width - pictureBG.Width + (pictureBG.Width - picturePreviewBox.Width) / 2 , (pictureBG.Height - picturePreviewBox.Height) / 2);

                }
            }

            
            
            // An alpha of 0 makes the button background fully transparent, and the flat style with
            // a zero border removes the frame, so only the button's background image shows.
            buttonICancel.BackColor = Color.FromArgb(0,230, 230, 231);
            buttonICancel.FlatStyle = FlatStyle.Flat;
            buttonICancel.FlatAppearance.BorderSize = 0;

            buttonP1.BackColor =  Color.FromArgb(0, 230, 230, 231);
            buttonP1.FlatStyle = FlatStyle.Flat;
            buttonP1.FlatAppearance.BorderSize = 0;

            buttonP2.BackColor = Color.FromArgb(0, 230, 230, 231);
            buttonP2.FlatStyle = FlatStyle.Flat;
            buttonP2.FlatAppearance.BorderSize = 0;

            buttonP3.BackColor = Color.FromArgb(0, 230, 230, 231);
            buttonP3.FlatStyle = FlatStyle.Flat;
            buttonP3.FlatAppearance.BorderSize = 0;

            buttonP4.BackColor = Color.FromArgb(0, 230, 230, 231);
            buttonP4.FlatStyle = FlatStyle.Flat;
            buttonP4.FlatAppearance.BorderSize = 0;

            buttonP5.BackColor = Color.FromArgb(0, 230, 230, 231);
            buttonP5.FlatStyle = FlatStyle.Flat;
            buttonP5.FlatAppearance.BorderSize = 0;

            buttonP6.BackColor = Color.FromArgb(0, 230, 230, 231);
            buttonP6.FlatStyle = FlatStyle.Flat;
            buttonP6.FlatAppearance.BorderSize = 0;

            buttonP7.BackColor = Color.FromArgb(0, 230, 230, 231);
            buttonP7.FlatStyle = FlatStyle.Flat;
            buttonP7.FlatAppearance.BorderSize = 0;

            buttonP8.BackColor = Color.FromArgb(0, 230, 230, 231);
            buttonP8.FlatStyle = FlatStyle.Flat;
            buttonP8.FlatAppearance.BorderSize = 0;




            // Centres panel1 on the form using integer division.
            panel1.Location = new System.Drawing.Point(this.Width / 2 - panel1.Width / 2,
                            this.Height / 2 - panel1.Height / 2);

            // The result images sit 10 px below panel1. The OK image is centred, and the NG images
            // start at 3/10, 5/10 and 7/10 of the panel width. The width is divided by 10 before
            // the multiply, so a width of 1366 gives 136 * 3 = 408.
            pictureBoxOK.Location = new System.Drawing.Point(panel1.Location.X + panel1.Width / 2 - pictureBoxOK.Width / 2, panel1.Location.Y + panel1.Height + 10);
            pictureBoxNG.Location = new System.Drawing.Point(panel1.Location.X + panel1.Width / 10 * 3, panel1.Location.Y + panel1.Height + 10);
            pictureBoxNG2.Location = new System.Drawing.Point(panel1.Location.X + panel1.Width / 10 * 5, panel1.Location.Y + panel1.Height + 10);
            pictureBoxNG3.Location = new System.Drawing.Point(panel1.Location.X + panel1.Width / 10 * 7, panel1.Location.Y + panel1.Height + 10);

            
            // Starts the fade. The designer sets the tick interval to 5 ms.
            timershow.Enabled = true;
            this.BackColor = Color.FromArgb(100, 100, 100);


            ExposuretrackBar.Size = new Size(200, 30);
            ExposuretrackBar.Location = new Point(47, 143);
            labelExposure.Location = new Point(25, 133);

            pictureBoxdark.Size = new Size(34, 47);
            pictureBoxlight.Size = new Size(34, 47);
            pictureBoxdark.Location = new Point(10, 128);
            // The light icon goes 5 px to the right of the slider: 47 + 200 + 5 = 252.
            pictureBoxlight.Location = new Point(ExposuretrackBar.Location.X + ExposuretrackBar.Width+5, 128);


            ExposuretrackBar.BackColor = Color.FromArgb(230, 230, 231);

        }

        /// <summary>
        /// Each tick adds 20 while the value is at most 100: 20, 40, 60, 80, 100, then 120, so the
        /// sixth tick computes 1.2. On the seventh tick the value is above 100, so Opacity is set
        /// to exactly 1, the counter is cleared and the timer stops.
        /// </summary>
        private void timershow_Tick(object sender, EventArgs e)
        {
            if(displaypercent<=100)
            {
                displaypercent += 20;
                Opacity = displaypercent / 100f;              
            }
            else
            {
                Opacity = 1;
                displaypercent = 0;
                timershow.Stop();

            }
        }
    }
}
