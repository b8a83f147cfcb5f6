/*
 * Event handlers for the installation dialog, where a mask outline is positioned over a live
 * camera preview. pictureBoxS6_Click connects the camera, posts a message to the window titled
 * "LightPenIII" and calls ImageViewer. installationDialg_Load then prepares the dialog and selects
 * point 1. ViewMasktimer1_Tick pushes each new frame into the preview box, and
 * picturePreviewBox_Paint draws the outline over it. The point buttons and digit keys set
 * ManualMaskPointIndex, and the exposure slider calls MaskPhotoMode. buttonICancel_Click undoes
 * the setup and closes the dialog. SPType picks the shape: 12 means four points and 15 means
 * eight, and it drives the paint, load and key code alike.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using System.Timers;
using System.Management;
using System.Threading;
using AForge.Video.DirectShow;
using AForge.Video;

namespace FENTANEX
{
    public partial class MainForm : Form
    {
        #region Mask Photo

        /// <summary>
        /// Draws the mask outline over the preview image. MaskBuffer vertices are scaled to preview
        /// pixels and joined in index order, with the last vertex joined back to the first, in
        /// green when Passflag is set and red otherwise. A gray circle marks each vertex, and a
        /// second circle marks the vertex chosen by ManualMaskPointIndex. SPType 15 uses eight
        /// vertices and SPType 12 uses four. For any other SPType nothing is drawn, but the pens
        /// are still disposed.
        /// </summary>
        private void picturePreviewBox_Paint(object sender, PaintEventArgs e)
        {
            // blue_pen rings the selected vertex and gray_pen rings the others. At 3 px both are
            // wider than the 2 px edge pens, so the rings stand out where they cross an edge.
            Pen blue_pen = new Pen(Color.FromArgb(146, 195, 0), 3);
            Pen gray_pen = new Pen(Color.FromArgb(128, 128, 128), 3);
            Font font = new Font("Arial", 10);
 
                
            // Every branch applies H_ScaleToPix to Y. W_ScaleToPix is applied to X only in the
            // SPType 12 branch, so four-point masks are halved horizontally.
            float H_ScaleToPix = (float)0.75;

            float W_ScaleToPix = (float)0.5;
            Graphics g = e.Graphics;
            Pen greenLine = new Pen(Color.FromArgb(146, 195, 0), 2);
            Pen redLine = new Pen(Color.FromArgb(255, 0, 0), 2);          
            float multiscreen=0;
   
            // multiscreen shrinks the whole overlay to 70% on small primary screens, so it lines
            // up with a smaller preview layout.
            Rectangle resolution = Screen.PrimaryScreen.Bounds;

            // Either dimension at or below the limit is enough: an 800x600 or a 1024x600 screen
            // gives 0.7, while 1024x768 gives 1.
            if (resolution.Width <= 800 || Screen.PrimaryScreen.Bounds.Height <= 600)
            {
                multiscreen = 0.7f;
            }
            else {
                multiscreen = 1;
            }

            // Runs on every repaint. Setting Checked to false raises the checkbox's CheckedChanged
            // event, but only when the box was checked.
            if (checkBoxDriver.Checked == true)
            {
                checkBoxDriver.Checked = false;
            }
            // Antialiasing smooths the diagonal edges and the circles. It is set before any
            // drawing so that all shapes use it.
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            
            if (SPType == 15)
            {
                // MaskBufferDraw receives the same scaled points that the edge and circle calls
                // below compute inline. Only indices 0 to 7 are written here.
                for (int i = 0; i < 8; i++)
                {
                    // MaskBuffer values are sixteenths of a pixel. For example, (3200, 1600) on a
                    // 1024x768 screen becomes (200, 75). On 800x600 it becomes (140, 52), because
                    // the int cast drops the fraction of 52.5.
                    MaskBufferDraw[i] = new Point((int)(MaskBuffer[i].X / 16.0 * multiscreen), (int)(MaskBuffer[i].Y / 16.0 * H_ScaleToPix * multiscreen));
                }

                // Both colour branches draw the same eight edges, 0-1 through 6-7, then 7-0 to
                // close the octagon. Only the pen differs.
                if (Passflag == true)
                {
                    //PictureIndex 1
                    e.Graphics.DrawLine(greenLine,
                        new Point((int)(MaskBuffer[0].X / 16.0 * multiscreen), (int)(MaskBuffer[0].Y / 16.0 * H_ScaleToPix * multiscreen)),
                        new Point((int)(MaskBuffer[1].X / 16.0 * multiscreen), (int)(MaskBuffer[1].Y / 16.0 * H_ScaleToPix * multiscreen)));

                    //PictureIndex 2
                    e.Graphics.DrawLine(greenLine,
                        new Point((int)(MaskBuffer[1].X / 16.0 * multiscreen), (int)(MaskBuffer[1].Y / 16.0 * H_ScaleToPix * multiscreen)),
                        new Point((int)(MaskBuffer[2].X / 16.0 * multiscreen), (int)(MaskBuffer[2].Y / 16.0 * H_ScaleToPix * multiscreen)));

                    //PictureIndex 3
                    e.Graphics.DrawLine(greenLine,
                        new Point((int)(MaskBuffer[2].X / 16.0 * multiscreen), (int)(MaskBuffer[2].Y / 16.0 * H_ScaleToPix * multiscreen)),
                        new Point((int)(MaskBuffer[3].X / 16.0 * multiscreen), (int)(MaskBuffer[3].Y / 16.0 * H_ScaleToPix * multiscreen)));

                    //PictureIndex 4
                    e.Graphics.DrawLine(greenLine,
                        new Point((int)(MaskBuffer[3].X / 16.0 * multiscreen), (int)(MaskBuffer[3].Y / 16.0 * H_ScaleToPix * multiscreen)),
                        new Point((int)(MaskBuffer[4].X / 16.0 * multiscreen), (int)(MaskBuffer[4].Y / 16.0 * H_ScaleToPix * multiscreen)));

                    //PictureIndex 5
                    e.Graphics.DrawLine(greenLine,
                        new Point((int)(MaskBuffer[4].X / 16.0 * multiscreen), (int)(MaskBuffer[4].Y / 16.0 * H_ScaleToPix * multiscreen)),
                        new Point((int)(MaskBuffer[5].X / 16.0 * multiscreen), (int)(MaskBuffer[5].Y / 16.0 * H_ScaleToPix * multiscreen)));

                    //PictureIndex 6
                    e.Graphics.DrawLine(greenLine,
                        new Point((int)(MaskBuffer[5].X / 16.0 * multiscreen), (int)(MaskBuffer[5].Y / 16.0 * H_ScaleToPix * multiscreen)),
                        new Point((int)(MaskBuffer[6].X / 16.0 * multiscreen), (int)(MaskBuffer[6].Y / 16.0 * H_ScaleToPix * multiscreen)));

                    //PictureIndex 7
                    e.Graphics.DrawLine(greenLine,
                        new Point((int)(MaskBuffer[6].X / 16.0 * multiscreen), (int)(MaskBuffer[6].Y / 16.0 * H_ScaleToPix * multiscreen)),
                        new Point((int)(MaskBuffer[7].X / 16.0 * multiscreen), (int)(MaskBuffer[7].Y / 16.0 * H_ScaleToPix * multiscreen)));

                    //PictureIndex 8
                    e.Graphics.DrawLine(greenLine,
                        new Point((int)(MaskBuffer[7].X / 16.0 * multiscreen), (int)(MaskBuffer[7].Y / 16.0 * H_ScaleToPix * multiscreen)),
                        new Point((int)(MaskBuffer[0].X / 16.0 * multiscreen), (int)(MaskBuffer[0].Y / 16.0 * H_ScaleToPix * multiscreen)));
                }
                else
                {
                    //PictureIndex 1
                    e.Graphics.DrawLine(redLine,
                        new Point((int)(MaskBuffer[0].X / 16.0 * multiscreen), (int)(MaskBuffer[0].Y / 16.0 * H_ScaleToPix * multiscreen)),
                        new Point((int)(MaskBuffer[1].X / 16.0 * multiscreen), (int)(MaskBuffer[1].Y / 16.0 * H_ScaleToPix * multiscreen)));

                    //PictureIndex 2
                    e.Graphics.DrawLine(redLine,
                        new Point((int)(MaskBuffer[1].X / 16.0 * multiscreen), (int)(MaskBuffer[1].Y / 16.0 * H_ScaleToPix * multiscreen)),
                        new Point((int)(MaskBuffer[2].X / 16.0 * multiscreen), (int)(MaskBuffer[2].Y / 16.0 * H_ScaleToPix * multiscreen)));

                    //PictureIndex 3
                    e.Graphics.DrawLine(redLine,
                        new Point((int)(MaskBuffer[2].X / 16.0 * multiscreen), (int)(MaskBuffer[2].Y / 16.0 * H_ScaleToPix * multiscreen)),
                        new Point((int)(MaskBuffer[3].X / 16.0 * multiscreen), (int)(MaskBuffer[3].Y / 16.0 * H_ScaleToPix * multiscreen)));

                    //PictureIndex 4
                    e.Graphics.DrawLine(redLine,
                        new Point((int)(MaskBuffer[3].X / 16.0 * multiscreen), (int)(MaskBuffer[3].Y / 16.0 * H_ScaleToPix * multiscreen)),
                        new Point((int)(MaskBuffer[4].X / 16.0 * multiscreen), (int)(MaskBuffer[4].Y / 16.0 * H_ScaleToPix * multiscreen)));

                    //PictureIndex 5
                    e.Graphics.DrawLine(redLine,
                        new Point((int)(MaskBuffer[4].X / 16.0 * multiscreen), (int)(MaskBuffer[4].Y / 16.0 * H_ScaleToPix * multiscreen)),
                        new Point((int)(MaskBuffer[5].X / 16.0 * multiscreen), (int)(MaskBuffer[5].Y / 16.0 * H_ScaleToPix * multiscreen)));

                    //PictureIndex 6
                    e.Graphics.DrawLine(redLine,
                        new Point((int)(MaskBuffer[5].X / 16.0 * multiscreen), (int)(MaskBuffer[5].Y / 16.0 * H_ScaleToPix * multiscreen)),
                        new Point((int)(MaskBuffer[6].X / 16.0 * multiscreen), (int)(MaskBuffer[6].Y / 16.0 * H_ScaleToPix * multiscreen)));

                    //PictureIndex 7
                    e.Graphics.DrawLine(redLine,
                        new Point((int)(MaskBuffer[6].X / 16.0 * multiscreen), (int)(MaskBuffer[6].Y / 16.0 * H_ScaleToPix * multiscreen)),
                        new Point((int)(MaskBuffer[7].X / 16.0 * multiscreen), (int)(MaskBuffer[7].Y / 16.0 * H_ScaleToPix * multiscreen)));

                    //PictureIndex 8
                    e.Graphics.DrawLine(redLine,
                        new Point((int)(MaskBuffer[7].X / 16.0 * multiscreen), (int)(MaskBuffer[7].Y / 16.0 * H_ScaleToPix * multiscreen)),
                        new Point((int)(MaskBuffer[0].X / 16.0 * multiscreen), (int)(MaskBuffer[0].Y / 16.0 * H_ScaleToPix * multiscreen)));
                }

                // The ellipse's bounding box is CircleRadius wide and high, moved left and up by
                // CircleRadius / 2 so the circle is centred on the vertex. The halving is integer
                // division, so an odd value leaves the circle one pixel off centre.
                g.DrawEllipse(gray_pen, (int)(MaskBuffer[0].X / 16.0 * multiscreen) - (CircleRadius / 2), (int)(MaskBuffer[0].Y / 16.0 * H_ScaleToPix * multiscreen) - (CircleRadius / 2), CircleRadius, CircleRadius);
                g.DrawEllipse(gray_pen, (int)(MaskBuffer[1].X / 16.0 * multiscreen) - (CircleRadius / 2), (int)(MaskBuffer[1].Y / 16.0 * H_ScaleToPix * multiscreen) - (CircleRadius / 2), CircleRadius, CircleRadius);
                g.DrawEllipse(gray_pen, (int)(MaskBuffer[2].X / 16.0 * multiscreen) - (CircleRadius / 2), (int)(MaskBuffer[2].Y / 16.0 * H_ScaleToPix * multiscreen) - (CircleRadius / 2), CircleRadius, CircleRadius);
                g.DrawEllipse(gray_pen, (int)(MaskBuffer[3].X / 16.0 * multiscreen) - (CircleRadius / 2), (int)(MaskBuffer[3].Y / 16.0 * H_ScaleToPix * multiscreen) - (CircleRadius / 2), CircleRadius, CircleRadius);
                g.DrawEllipse(gray_pen, (int)(MaskBuffer[4].X / 16.0 * multiscreen) - (CircleRadius / 2), (int)(MaskBuffer[4].Y / 16.0 * H_ScaleToPix * multiscreen) - (CircleRadius / 2), CircleRadius, CircleRadius);
                g.DrawEllipse(gray_pen, (int)(MaskBuffer[5].X / 16.0 * multiscreen) - (CircleRadius / 2), (int)(MaskBuffer[5].Y / 16.0 * H_ScaleToPix * multiscreen) - (CircleRadius / 2), CircleRadius, CircleRadius);
                g.DrawEllipse(gray_pen, (int)(MaskBuffer[6].X / 16.0 * multiscreen) - (CircleRadius / 2), (int)(MaskBuffer[6].Y / 16.0 * H_ScaleToPix * multiscreen) - (CircleRadius / 2), CircleRadius, CircleRadius);
                g.DrawEllipse(gray_pen, (int)(MaskBuffer[7].X / 16.0 * multiscreen) - (CircleRadius / 2), (int)(MaskBuffer[7].Y / 16.0 * H_ScaleToPix * multiscreen) - (CircleRadius / 2), CircleRadius, CircleRadius);
                // ManualMaskPointIndex is 1-based, so it must be between 1 and 8 here. Drawn last,
                // this circle sits on top of the gray one at the same vertex.
                g.DrawEllipse(blue_pen, (int)(MaskBuffer[ManualMaskPointIndex - 1].X / 16.0 * multiscreen) - (CircleRadius / 2), (int)(MaskBuffer[ManualMaskPointIndex - 1].Y / 16.0 * H_ScaleToPix * multiscreen) - (CircleRadius / 2), CircleRadius, CircleRadius);
            }
            else if (SPType == 12)
            {
                // The four-point branch fills only MaskBufferDraw entries 0 to 3. For example,
                // (3200, 1600) becomes (100, 75) at multiscreen 1.
                for (int i = 0; i < 4; i++)
                {
                    MaskBufferDraw[i] = new Point((int)(MaskBuffer[i].X / 16.0 * W_ScaleToPix * multiscreen), (int)(MaskBuffer[i].Y / 16.0 * H_ScaleToPix * multiscreen));
                }

                // Four edges, 0-1, 1-2, 2-3 and 3-0, close the quadrilateral.
                if (Passflag == true)
                {
                    //PictureIndex 1
                    e.Graphics.DrawLine(greenLine,
                        new Point((int)(MaskBuffer[0].X / 16.0 * W_ScaleToPix * multiscreen), (int)(MaskBuffer[0].Y / 16.0 * H_ScaleToPix * multiscreen)),
                        new Point((int)(MaskBuffer[1].X / 16.0 * W_ScaleToPix * multiscreen), (int)(MaskBuffer[1].Y / 16.0 * H_ScaleToPix * multiscreen)));

                    //PictureIndex 2
                    e.Graphics.DrawLine(greenLine,
                        new Point((int)(MaskBuffer[1].X / 16.0 * W_ScaleToPix * multiscreen), (int)(MaskBuffer[1].Y / 16.0 * H_ScaleToPix * multiscreen)),
                        new Point((int)(MaskBuffer[2].X / 16.0 * W_ScaleToPix * multiscreen), (int)(MaskBuffer[2].Y / 16.0 * H_ScaleToPix * multiscreen)));

                    //PictureIndex 3
                    e.Graphics.DrawLine(greenLine,
                        new Point((int)(MaskBuffer[2].X / 16.0 * W_ScaleToPix * multiscreen), (int)(MaskBuffer[2].Y / 16.0 * H_ScaleToPix * multiscreen)),
                        new Point((int)(MaskBuffer[3].X / 16.0 * W_ScaleToPix * multiscreen), (int)(MaskBuffer[3].Y / 16.0 * H_ScaleToPix * multiscreen)));

                    //PictureIndex 4
                    e.Graphics.DrawLine(greenLine,
                        new Point((int)(MaskBuffer[3].X / 16.0 * W_ScaleToPix * multiscreen), (int)(MaskBuffer[3].Y / 16.0 * H_ScaleToPix * multiscreen)),
                        new Point((int)(MaskBuffer[0].X / 16.0 * W_ScaleToPix * multiscreen), (int)(MaskBuffer[0].Y / 16.0 * H_ScaleToPix * multiscreen)));
                }
                else
                {
                    //PictureIndex 1
                    e.Graphics.DrawLine(redLine,
                        new Point((int)(MaskBuffer[0].X / 16.0 * W_ScaleToPix * multiscreen), (int)(MaskBuffer[0].Y / 16.0 * H_ScaleToPix * multiscreen)),
                        new Point((int)(MaskBuffer[1].X / 16.0 * W_ScaleToPix * multiscreen), (int)(MaskBuffer[1].Y / 16.0 * H_ScaleToPix * multiscreen)));

                    //PictureIndex 2
                    e.Graphics.DrawLine(redLine,
                        new Point((int)(MaskBuffer[1].X / 16.0 * W_ScaleToPix * multiscreen), (int)(MaskBuffer[1].Y / 16.0 * H_ScaleToPix * multiscreen)),
                        new Point((int)(MaskBuffer[2].X / 16.0 * W_ScaleToPix * multiscreen), (int)(MaskBuffer[2].Y / 16.0 * H_ScaleToPix * multiscreen)));

                    //PictureIndex 3
                    e.Graphics.DrawLine(redLine,
                        new Point((int)(MaskBuffer[2].X / 16.0 * W_ScaleToPix * multiscreen), (int)(MaskBuffer[2].Y / 16.0 * H_ScaleToPix * multiscreen)),
                        new Point((int)(MaskBuffer[3].X / 16.0 * W_ScaleToPix * multiscreen), (int)(MaskBuffer[3].Y / 16.0 * H_ScaleToPix * multiscreen)));

                    //PictureIndex 4
                    e.Graphics.DrawLine(redLine,
                        new Point((int)(MaskBuffer[3].X / 16.0 * W_ScaleToPix * multiscreen), (int)(MaskBuffer[3].Y / 16.0 * H_ScaleToPix * multiscreen)),
                        new Point((int)(MaskBuffer[0].X / 16.0 * W_ScaleToPix * multiscreen), (int)(MaskBuffer[0].Y / 16.0 * H_ScaleToPix * multiscreen)));
                }

                // Same centring as the eight-point branch, but X also carries the 0.5 width
                // factor.
                g.DrawEllipse(gray_pen, (int)(MaskBuffer[0].X / 16.0 * W_ScaleToPix * multiscreen) - (CircleRadius / 2), (int)(MaskBuffer[0].Y / 16.0 * H_ScaleToPix * multiscreen) - (CircleRadius / 2), CircleRadius, CircleRadius);
                g.DrawEllipse(gray_pen, (int)(MaskBuffer[1].X / 16.0 * W_ScaleToPix * multiscreen) - (CircleRadius / 2), (int)(MaskBuffer[1].Y / 16.0 * H_ScaleToPix * multiscreen) - (CircleRadius / 2), CircleRadius, CircleRadius);
                g.DrawEllipse(gray_pen, (int)(MaskBuffer[2].X / 16.0 * W_ScaleToPix * multiscreen) - (CircleRadius / 2), (int)(MaskBuffer[2].Y / 16.0 * H_ScaleToPix * multiscreen) - (CircleRadius / 2), CircleRadius, CircleRadius);
                g.DrawEllipse(gray_pen, (int)(MaskBuffer[3].X / 16.0 * W_ScaleToPix * multiscreen) - (CircleRadius / 2), (int)(MaskBuffer[3].Y / 16.0 * H_ScaleToPix * multiscreen) - (CircleRadius / 2), CircleRadius, CircleRadius);
                // ManualMaskPointIndex must be between 1 and 4 here. For SPType 12,
                // installationDialg_Load hides buttons P5 to P8 and the key handler ignores 5 to
                // 8, which keeps the index in that range.
                g.DrawEllipse(blue_pen, (int)(MaskBuffer[ManualMaskPointIndex - 1].X / 16.0 * W_ScaleToPix * multiscreen) - (CircleRadius / 2), (int)(MaskBuffer[ManualMaskPointIndex - 1].Y / 16.0 * H_ScaleToPix * multiscreen) - (CircleRadius / 2), CircleRadius, CircleRadius);
            }
            // New GDI objects are created on every paint, so all of them are released here, after
            // the last draw call.
            blue_pen.Dispose();
            gray_pen.Dispose();
            greenLine.Dispose();
            redLine.Dispose();
            font.Dispose();
        }

        

        #endregion

        #region Installation Form
        /// <summary>
        /// Releasing the mouse button swaps back to the close_off2 image, undoing the pressed look
        /// set on MouseDown.
        /// </summary>
        private void buttonICancel_MouseUp(object sender, MouseEventArgs e)
        {
            installationDialg.buttonICancel.BackgroundImage = FENTANEX.Properties.Resources.close_off2;
        }

        /// <summary>
        /// Pressing shows close_on2 for as long as the button is held.
        /// </summary>
        private void buttonICancel_MouseDown(object sender, MouseEventArgs e)
        {
            installationDialg.buttonICancel.BackgroundImage = FENTANEX.Properties.Resources.close_on2;
        }

        private void installationDialg_FormClosed(object sender, FormClosedEventArgs e)
        {

        }

        /// <summary>
        /// Keyboard shortcuts for the dialog. Esc runs the full cancel sequence, and 1 to 8, on the
        /// number row or the numeric pad, act like the matching point button. Null sender and event
        /// arguments are passed because the called handlers never read them.
        /// </summary>
        private void installationDialg_KeyUp(object sender, KeyEventArgs e)
        {
            //Close() when ESC
            if (e.KeyValue == (int)Keys.Escape)
            {
                this.buttonICancel_Click(null, null);
            } 
            else if (e.KeyValue == (int)Keys.NumPad1 || e.KeyValue == (int)Keys.D1)
            {
                this.buttonP1_Click(null, null);
            }
            else if (e.KeyValue == (int)Keys.NumPad2 || e.KeyValue == (int)Keys.D2)
            {
                this.buttonP2_Click(null, null);
            }
            else if (e.KeyValue == (int)Keys.NumPad3 || e.KeyValue == (int)Keys.D3)
            {
                this.buttonP3_Click(null, null);
            }
            else if (e.KeyValue == (int)Keys.NumPad4 || e.KeyValue == (int)Keys.D4)
            {
                this.buttonP4_Click(null, null);
            }
            else if (e.KeyValue == (int)Keys.NumPad5 || e.KeyValue == (int)Keys.D5)
            {
                // SPType 12 masks have only four points and their buttons P5 to P8 are hidden, so
                // keys 5 to 8 do nothing. Blocking them also keeps ManualMaskPointIndex within the
                // four-vertex range.
                if (SPType != 12)
                {
                    this.buttonP5_Click(null, null);
                }
            }
            else if (e.KeyValue == (int)Keys.NumPad6 || e.KeyValue == (int)Keys.D6)
            {
                if (SPType != 12)
                {
                    this.buttonP6_Click(null, null);
                }
            }
            else if (e.KeyValue == (int)Keys.NumPad7 || e.KeyValue == (int)Keys.D7)
            {
                if (SPType != 12)
                {
                    this.buttonP7_Click(null, null);
                }
            }
            else if (e.KeyValue == (int)Keys.NumPad8 || e.KeyValue == (int)Keys.D8)
            {
                if (SPType != 12)
                {
                    this.buttonP8_Click(null, null);
                }
            }
        }      

        /// <summary>
        /// The slider value is cast to byte before it is passed to MaskPhotoMode, so any value
        /// above 255 would wrap around. The label then shows the raw slider value.
        /// </summary>
        private void ExposuretrackBar_ValueChanged(object sender, EventArgs e)
        {
            //Set Mask Parameter
            this.MaskPhotoMode((byte)installationDialg.ExposuretrackBar.Value);
            installationDialg.labelExposure.Text = installationDialg.ExposuretrackBar.Value.ToString();
        }

        /// <summary>
        /// Draws a 20 px white frame sized to the primary screen. screenWidth and screenHeight are
        /// refreshed on every paint, so a resolution change is picked up at the next repaint.
        /// </summary>
        private void installationDialg_Paint(object sender, PaintEventArgs e)
        {
            screenWidth = Screen.PrimaryScreen.Bounds.Width;
            screenHeight = Screen.PrimaryScreen.Bounds.Height;

            Graphics g = e.Graphics;
            // A pen is centred on the line it draws, so about 10 px of this frame lands inside the
            // rectangle edges and the rest falls outside the drawing area.
            Pen p = new Pen(Color.White, 20);

            Rectangle r = new Rectangle(0, 0, (int)screenWidth, (int)screenHeight);
            g.DrawRectangle(p, r);
            p.Dispose();
 
        }
        #endregion

        //Other Function
        private void ViewMasktimer1_Tick(object sender, EventArgs e)
        {
            // Does nothing until the camera device exists and is running, so ticks that arrive
            // before the connection or after the disconnect are ignored.
            if (videoDevice != null && videoDevice.IsRunning == true)
            {
                // The latest captured frame goes into _UVCnoPointBmp as well as into the preview
                // box, so later code can read the same image.
                _UVCnoPointBmp = NewFrameTest;
                installationDialg.picturePreviewBox.Image = _UVCnoPointBmp;
                // Update repaints at once instead of waiting for the message queue, so the mask
                // overlay is drawn onto each new frame during this tick.
                installationDialg.picturePreviewBox.Update();
                // Setting TopMost on every tick keeps the dialog above other windows while the
                // preview runs.
                installationDialg.TopMost = true;
            }
        }

        #region Mask Unable event

        /// <summary>
        /// Undoes the setup in a fixed order. It restores the gain flag, stops the preview and
        /// posts 0x8017 to the window titled "LightPenIII", the counterpart of the 0x8016 sent by
        /// pictureBoxS6_Click. It then re-enables the main functions, turns the manual mask mode
        /// off and resets MaskOrCalibration. Finally it disconnects the camera, turns photo mode
        /// off, starts timerLoadRegion and closes the dialog.
        /// </summary>
        private void buttonICancel_Click(object sender, EventArgs e)
        {
            // SPType 12 also unchecks the shutter box. Both CurtainType branches set DynamaicGain
            // to false, so for SPType 12 the result does not depend on CurtainType. Every other
            // SPType sets it to true.
            if (SPType == 12)
            {
                checkBoxShutter.Checked = false;
                if (CurtainType == 1)
                {
                    DynamaicGain = false;
                }
                else
                {
                    DynamaicGain = false;
                }
            }
            else
            {
                DynamaicGain = true;
            }
            
            // Disabling the preview box and clearing Doit come before the disconnect and the close
            // below.
            installationDialg.picturePreviewBox.Enabled = false;
            Doit = false;       
            // FindWindow returns IntPtr.Zero when no top-level window has that exact title. In
            // that case the message is simply not sent.
            IntPtr hWnd = Win32Api.FindWindow(null, "LightPenIII");

            if (hWnd != IntPtr.Zero)
            {
                Win32Api.SendMessage(hWnd, (uint)0x8017, IntPtr.Zero, IntPtr.Zero);
            }
            EnableFunction(true);
            ManualReduceMask(false);
            // MaskOrCalibration is reset before checkBoxMask_CheckedChanged runs, so that handler
            // reads the cleared mode.
            MaskOrCalibration = 0;
            checkBoxMask_CheckedChanged(null, null);
            disconnectButton_Click(null, null);
            // Sleep blocks the UI thread for one second between the disconnect and
            // ImagePhotoMode(false). The window does not respond to input during that second.
            Thread.Sleep(1000);
            ImagePhotoMode(false);

            // timerLoadRegion is enabled before Close, so it keeps running after the dialog is
            // gone.
            timerLoadRegion.Enabled = true;

            installationDialg.Close();
            
        }
        
        /// <summary>
        /// Has the System.Timers Elapsed signature and does nothing when raised.
        /// </summary>
        public void timeout(object source, ElapsedEventArgs e)
        {
            
        }

        /// <summary>
        /// Prepares the dialog each time it loads. ManualReduceMask(true) pairs with the
        /// ManualReduceMask(false) call in buttonICancel_Click. The labels take their text from the
        /// CloseStr, LightModeStr and AreaStr fields.
        /// </summary>
        private void installationDialg_Load(object sender, EventArgs e)
        {
            ManualReduceMask(true);
            installationDialg.buttonICancel.Text = CloseStr;
            installationDialg.label1.Text = LightModeStr;
            installationDialg.label2.Text = AreaStr;
            

            // Setting the Value raises ValueChanged only when the value actually changes. In that
            // case ExposuretrackBar_ValueChanged calls MaskPhotoMode(4) and updates the label.
            installationDialg.ExposuretrackBar.Value = 4;
            
            installationDialg.picturePreviewBox.Refresh();

            if (SPType == 12)
            {
                // For four-point masks, buttons P5 to P8 are hidden and P1 to P4 are moved into a
                // 2x2 grid, placed clockwise from the top left. This follows the order in which
                // the paint handler joins vertices 0-1-2-3.
                installationDialg.buttonP5.Visible = installationDialg.buttonP6.Visible = installationDialg.buttonP7.Visible = installationDialg.buttonP8.Visible = false;
                installationDialg.buttonP1.Location = new Point(48, 251);
                installationDialg.buttonP2.Location = new Point(190, 251);
                installationDialg.buttonP3.Location = new Point(190, 345);
                installationDialg.buttonP4.Location = new Point(48, 345);
            }
            // Selecting point 1 here gives ManualMaskPointIndex a valid value before the preview
            // starts showing frames. It also repaints the overlay.
            buttonP1_Click(null, null);
            installationDialg.picturePreviewBox.Enabled = true;

            // Brings the window titled "Installation" to the foreground so the digit and Esc keys
            // reach its KeyUp handler. Nothing happens if no window has that title.
            IntPtr hWnd = Win32Api.FindWindow(null, "Installation");

            if (hWnd != IntPtr.Zero)
            {
                Win32Api.SetForegroundWindow(hWnd);
            }
        }

        /// <summary>
        /// Each point button follows the same pattern: its own button gets the on image and the
        /// rest get off. pictureBoxOK shows the matching number image, and ManualMaskPointIndex is
        /// set to the 1-based point number. The Refresh call then repaints the preview, which moves
        /// the selected-vertex marker to MaskBuffer[3].
        /// </summary>
        private void buttonP4_Click(object sender, EventArgs e)
        {
            installationDialg.buttonP1.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP2.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP3.BackgroundImage = FENTANEX.Properties.Resources.off;

            installationDialg.buttonP4.BackgroundImage = FENTANEX.Properties.Resources.on;
            installationDialg.buttonP5.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP6.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP7.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP8.BackgroundImage = FENTANEX.Properties.Resources.off;

            installationDialg.pictureBoxOK.BackgroundImage = FENTANEX.Properties.Resources._4;
            ManualMaskPointIndex = 4;
            installationDialg.picturePreviewBox.Refresh();
        }

        /// <summary>
        /// Selects point 5, so the marker moves to MaskBuffer[4]. On SPType 12 dialogs this button
        /// is hidden and key 5 is ignored.
        /// </summary>
        private void buttonP5_Click(object sender, EventArgs e)
        {
            installationDialg.buttonP1.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP2.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP3.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP4.BackgroundImage = FENTANEX.Properties.Resources.off;

            installationDialg.buttonP5.BackgroundImage = FENTANEX.Properties.Resources.on;
            installationDialg.buttonP6.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP7.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP8.BackgroundImage = FENTANEX.Properties.Resources.off;

            installationDialg.pictureBoxOK.BackgroundImage = FENTANEX.Properties.Resources._5;
            ManualMaskPointIndex = 5;
            installationDialg.picturePreviewBox.Refresh();
        }

        /// <summary>
        /// Selects point 6, so the marker moves to MaskBuffer[5]. It is reachable only when SPType
        /// is not 12.
        /// </summary>
        private void buttonP6_Click(object sender, EventArgs e)
        {
            installationDialg.buttonP1.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP2.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP3.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP4.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP5.BackgroundImage = FENTANEX.Properties.Resources.off;

            installationDialg.buttonP6.BackgroundImage = FENTANEX.Properties.Resources.on;
            installationDialg.buttonP7.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP8.BackgroundImage = FENTANEX.Properties.Resources.off;

            installationDialg.pictureBoxOK.BackgroundImage = FENTANEX.Properties.Resources._6;
            ManualMaskPointIndex = 6;
            installationDialg.picturePreviewBox.Refresh();
        }


        /// <summary>
        /// Selects point 7, so the marker moves to MaskBuffer[6]. It is reachable only when SPType
        /// is not 12.
        /// </summary>
        private void buttonP7_Click(object sender, EventArgs e)
        {
            installationDialg.buttonP1.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP2.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP3.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP4.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP5.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP6.BackgroundImage = FENTANEX.Properties.Resources.off;
            
            installationDialg.buttonP7.BackgroundImage = FENTANEX.Properties.Resources.on;
            installationDialg.buttonP8.BackgroundImage = FENTANEX.Properties.Resources.off;

            installationDialg.pictureBoxOK.BackgroundImage = FENTANEX.Properties.Resources._7;
            ManualMaskPointIndex = 7;
            installationDialg.picturePreviewBox.Refresh();
        }


        /// <summary>
        /// Selects point 8, the last vertex of the eight-point outline, at MaskBuffer[7]. The paint
        /// handler also joins this vertex back to point 1.
        /// </summary>
        private void buttonP8_Click(object sender, EventArgs e)
        {
            installationDialg.buttonP1.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP2.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP3.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP4.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP5.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP6.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP7.BackgroundImage = FENTANEX.Properties.Resources.off;

            installationDialg.buttonP8.BackgroundImage = FENTANEX.Properties.Resources.on;

            installationDialg.pictureBoxOK.BackgroundImage = FENTANEX.Properties.Resources._8;
            ManualMaskPointIndex = 8;
            installationDialg.picturePreviewBox.Refresh();
        }

        /// <summary>
        /// Selects point 3, so the marker moves to MaskBuffer[2]. On SPType 12 dialogs this button
        /// sits at the bottom right of the 2x2 grid.
        /// </summary>
        private void buttonP3_Click(object sender, EventArgs e)
        {
            installationDialg.buttonP1.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP2.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP3.BackgroundImage = FENTANEX.Properties.Resources.on;
            installationDialg.buttonP4.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP5.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP6.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP7.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP8.BackgroundImage = FENTANEX.Properties.Resources.off;

            installationDialg.pictureBoxOK.BackgroundImage = FENTANEX.Properties.Resources._3;
            ManualMaskPointIndex = 3;

            installationDialg.picturePreviewBox.Refresh();
        }

        /// <summary>
        /// Selects point 2, so the marker moves to MaskBuffer[1]. On SPType 12 dialogs this button
        /// sits at the top right of the grid.
        /// </summary>
        private void buttonP2_Click(object sender, EventArgs e)
        {
            installationDialg.buttonP1.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP2.BackgroundImage = FENTANEX.Properties.Resources.on;
            installationDialg.buttonP3.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP4.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP5.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP6.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP7.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP8.BackgroundImage = FENTANEX.Properties.Resources.off;

            installationDialg.pictureBoxOK.BackgroundImage = FENTANEX.Properties.Resources._2;
            ManualMaskPointIndex = 2;
            installationDialg.picturePreviewBox.Refresh();
        }

        /// <summary>
        /// Selects point 1. installationDialg_Load calls it so the dialog opens with the first
        /// vertex highlighted.
        /// </summary>
        private void buttonP1_Click(object sender, EventArgs e)
        {
            installationDialg.buttonP1.BackgroundImage = FENTANEX.Properties.Resources.on;
            installationDialg.buttonP2.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP3.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP4.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP5.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP6.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP7.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.buttonP8.BackgroundImage = FENTANEX.Properties.Resources.off;
            installationDialg.pictureBoxOK.BackgroundImage = FENTANEX.Properties.Resources._1;
            ManualMaskPointIndex = 1;
            installationDialg.picturePreviewBox.Refresh();
        }


        /// <summary>
        /// Does two different things depending on MaskOrCalibration. When it is 4, the click closes
        /// multilangDialog, clears the mode and returns, re-enabling the main functions only if
        /// b_IsDeviceOn is set. Otherwise it tries to connect the camera and, on success, starts
        /// the mask session.
        /// </summary>
        private void pictureBoxS6_Click(object sender, EventArgs e)
        {
            if (MaskOrCalibration == 4)
            {
                MaskOrCalibration = 0;
                multilangDialog.Close();

                if (b_IsDeviceOn)
                {
                    EnableFunction(true);
                }

                return;
            }


            // If UVCConnect returns false, none of the steps below run and the click has no
            // further effect.
            if (UVCConnect())
            {
                IntPtr hWnd = Win32Api.FindWindow(null, "LightPenIII");
                if (hWnd != IntPtr.Zero)
                {
                    // 0x8016 is the message that pairs with the 0x8017 posted by
                    // buttonICancel_Click when the session ends.
                    Win32Api.SendMessage(hWnd, (uint)0x8016, IntPtr.Zero, IntPtr.Zero);
                }
                  
                // Waits 200 ms after the message, blocking the UI thread, before the main
                // functions are disabled and ImageViewer runs.
                Thread.Sleep(200);

                EnableFunction(false);
             
                ImageViewer();
            }

           
        }
      

        #endregion
 
    }
}
