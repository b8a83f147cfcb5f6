/*
 * Finds bright blobs in mask images, builds black-and-white difference masks, switches the camera
 * between photo and driver modes, and drives the on-screen calibration and mask displays of the
 * main form. RectCenter scales a mask with picSizeChanged and finds blobs with AForge's
 * BlobCounter, keeping the centres that fall inside a caller-supplied path, while
 * PreImageDeltaProcess produces such masks from two frames. ImagePhotoMode and MaskPhotoMode set
 * the driver, photo-mode, exposure and digital-gain controls according to SPType, sleeping
 * CmdTimeout between steps. The small job methods run on worker threads and hand their work back
 * to the UI thread through Invoke. Switching between pen and touch goes from the combo box through
 * a one-shot 100 ms timer, which applies the stored settings and then saves them from a worker
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace FENTANEX
{
    partial class MainForm
    {
        #region remark
        // part1 ~ part2 image fuctnion
        
        private int  RectCenter(Bitmap MaskImg,ref GraphicsPath Mypath,ref  List<Point> centerPoint,int rawindex)
        {
            // Returns how many blobs in MaskImg have a bounding-box centre inside Mypath, and
            // refills centerPoint with those centres. Neither ref argument is reassigned: Mypath
            // is only read and centerPoint is only cleared and appended to. The explicit size
            // check in the loop sets which boxes are considered, and MinWidth and MinHeight are
            // also given to the counter.
            AForge.Imaging.BlobCounter blobcounter = new AForge.Imaging.BlobCounter();
            // myscale multiplies every size limit and offset below, so they stay in step with the
            // scale passed to picSizeChanged; with 1 the mask is processed at its original size.
            int myscale=1,retobj=0;
            blobcounter.MinHeight = 30*myscale;
            blobcounter.MinWidth = 30*myscale;

            blobcounter.ObjectsOrder = AForge.Imaging.ObjectsOrder.Size; //根據obj大小, 由大到小排

            // The blobs are found on a resized copy rather than on MaskImg, so the outlines and
            // labels drawn below never reach the caller's bitmap; the copy is disposed before
            // returning.
            Bitmap MaskImg2 = picSizeChanged(MaskImg,myscale);
            blobcounter.ProcessImage(MaskImg2);
            Rectangle[] allrect = blobcounter.GetObjectsRectangles();
            // The list is cleared before filling, so it holds only this call's centres; when no
            // blob qualifies it stays empty and 0 is returned.
            centerPoint.Clear();
			
            // Because the counter sorts by size, centerPoint is filled largest blob first.
            foreach (Rectangle rect in allrect)// rect is rectangle list
            {
                // Only boxes wider and taller than 4 and narrower and shorter than 70 pixels are
                // handled: a 40x25 box passes, while an 80x30 or a 4x20 box is skipped without any
                // drawing.
                if (rect.Width > 4*myscale && rect.Height > 4*myscale&&rect.Width <70*myscale && rect.Height <70*myscale)
                {
                    Graphics g2 = Graphics.FromImage(MaskImg2);
                    Pen pp = new Pen(Color.Yellow, 1f);
                    try
                    {
                        g2.DrawRectangle(pp, rect);//畫矩形

                        // Integer division gives the centre: a box at X=100 with Width=41 gives
                        // x=120.
                        int x = rect.X + rect.Width / 2;
                        int y = rect.Y + rect.Height / 2;

                        // Every box in the size window is outlined in yellow, but only one whose
                        // centre lies inside the path is counted, recorded and labelled with its
                        // centre and size.
                        if( Mypath.IsVisible(x,y)  )  
                        {

                            retobj++;
                            centerPoint.Add(new Point(x,y));
                            // The label starts at the box's left edge, 2 pixels (times the scale)
                            // below its bottom edge.
                            PointF ps2 = new PointF( rect.X, rect.Y + rect.Height + 2*myscale);
                            string output1=null;
                            output1="X= "+x.ToString()+"  "+ "Y= "+y.ToString()+"\n"+"Size="+rect.Width+", "+rect.Height;
                            using (Font font1 = new Font( "Arial", 10))
                            using (SolidBrush brush1 = new SolidBrush( System.Drawing.Color.LightSkyBlue ))
                            {
                                g2.DrawString(output1,font1,brush1,ps2  );
                            }
                        }
                    }
                    finally
                    {
                        pp.Dispose();
                    }
                    g2.Dispose();
                }
            }

            // When OutputResult is set, the annotated copy is written next to the executable as
            // "<rawindex>-Result.PNG", e.g. rawindex 3 gives "3-Result.PNG".
            if (OutputResult==true)
            {
                MaskImg2.Save(Application.StartupPath+"\\"+rawindex.ToString()+"-Result.PNG");
            }

            MaskImg2.Dispose();
            return retobj;
        }

        //改變圖片大小
        public Bitmap picSizeChanged(Bitmap originBmp,double iSize)//1表示1倍,0.5表示50%,2表示2倍
        {
            // Convert.ToInt32 rounds to the nearest integer, with halves going to the even
            // neighbour: width 641 at scale 0.5 gives 320.5, which becomes 320. The returned
            // bitmap is new and owned by the caller; originBmp is left unchanged.
            int width = Convert.ToInt32(originBmp.Width * iSize);//原圖寬度乘以要縮放的大小
            int height = Convert.ToInt32(originBmp.Height * iSize);//原圖高度乘以要縮放的大小
            Bitmap bmp = new Bitmap(width,height);
            Graphics g = Graphics.FromImage(bmp);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High; //設定InterpolationMode屬性,以改變影像品質(影像縮放品質)
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality; //設定folding的方法為HighQuality
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality; //設定影像的合成品質為HighQuality
            // This later assignment replaces the HighQuality smoothing set two lines above, so
            // AntiAlias is the mode in effect.
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // The whole source is drawn into the whole new bitmap, so the image is stretched to
            // exactly width x height, even when rounding changes the aspect ratio slightly.
            g.DrawImage(originBmp,new Rectangle(0,0,width,height),new Rectangle(0,0,originBmp.Width,originBmp.Height),GraphicsUnit.Pixel);
            g.Dispose();
            return bmp;
        }
        #endregion
        /// <summary>
        /// With type true this enters photo mode: driver off, photo mode on, photo mode reapplied,
        /// then exposure and digital gain for SPType 15 or 12; it returns true only on this path.
        /// With false it restores exposure and gain, clears photo mode and re-enables the driver
        /// later from a thread. Every step is separated by a Thread.Sleep(CmdTimeout) on the
        /// calling thread, and an SPType other than 15 or 12 leaves exposure and gain untouched.
        /// </summary>
        private bool ImagePhotoMode(bool type)
        {
            bool found=false;
            if (type==true)
            {
                // ***** No driver for clear DC1 Mode
                checkBoxDriver.Checked=false;
                System.Threading.Thread.Sleep(CmdTimeout);
                checkBoxPM.Checked=true;
                System.Threading.Thread.Sleep(CmdTimeout);
                SetPhotoModeAgain();
                if(SPType==15)
                {
                    numericexposure.Value = 3;
                    System.Threading.Thread.Sleep(CmdTimeout);
                    numericDigital.Value = 1;
                }
                else if(SPType==12)
                {
                    numericexposure.Value = 1;
                    System.Threading.Thread.Sleep(CmdTimeout);
                    numericDigital.Value = 32;
                }
                found=true;
            }
            else
            {

                if(SPType==15)
                {
                    numericexposure.Value = 1;
                    System.Threading.Thread.Sleep(CmdTimeout);
                    numericDigital.Value = 1;
                }
                else if(SPType==12)
                {
                    numericexposure.Value = 1;
                    System.Threading.Thread.Sleep(CmdTimeout);
                    numericDigital.Value = 32;
                }
                System.Threading.Thread.Sleep(CmdTimeout);
                checkBoxPM.Checked=false;
                System.Threading.Thread.Sleep(CmdTimeout);
                // The driver checkbox is not set here: job waits one second on a new thread and
                // then sets it on the UI thread through Invoke. This method therefore returns
                // before the driver is turned back on.
                System.Threading.Thread threadSubcribeDriver = new System.Threading.Thread(job);
                threadSubcribeDriver.Start();
            }
            return found;
        }
        private void SetDriverless( bool onoff)
        {
            // Target of the ChgLabelHandler delegate that job invokes on the UI thread, always
            // with true.
            checkBoxDriver.Checked = onoff;

        }
        private void SetDriverSave()
        {
            // Calls the save-parameters click handler directly with null arguments; reached
            // through jobSave after a pen/touch switch.
            buttonSaveparam_Click(null,null);
        }
        private void DoMask()
        {
            // Runs the S5 picture-box click handler with null arguments; jobRedoMask invokes it on
            // the UI thread.
            pictureBoxS5_Click(null,null);
        }
        private void DoCalibration()
        {
            // The manual radio button is selected before the start handler runs, so the handler
            // sees manual mode selected.
            radioButtonManual.Checked=true;
            buttonStart_Click_1(null,null);
        }
        private void jobSave()
        {
            // Runs on a worker thread. It waits one second, then Invoke blocks until SetDriverSave
            // has finished on the UI thread.
            System.Threading.Thread.Sleep(1000);
            Invoke(new MainForm.SaveHandler(SetDriverSave));
        }
        private void job()
        {
            // Worker-thread counterpart of SetDriverless(true). The one-second wait comes after
            // the photo-mode changes made by ImagePhotoMode(false).
            System.Threading.Thread.Sleep(1000);
            Invoke(new MainForm.ChgLabelHandler(SetDriverless),true);
        }
        private void jobRedoMask(){
            // Unlike job and jobSave, this runs with no delay; Invoke makes the mask handler run
            // on the UI thread.
            Invoke(new MainForm.RedomaskHandler(DoMask));
        }
        private void jobRedoCalibration(){
            Invoke(new MainForm.RedomaskHandler(DoCalibration));
        }
        private byte MaskPhotoMode(byte setvalue)
        {
            // Changes controls only while the photo-mode checkbox is checked; otherwise, or for an
            // SPType other than 15 or 12, nothing changes and 0 is returned. For SPType 15, a
            // setvalue of 0 sets digital 0 and exposure 3, and any other value is capped at 10 and
            // becomes the exposure. For SPType 12, exposure is 1 and digital gain is ten times the
            // capped value, so 7 gives 70 and 25 becomes 10 and gives 100. The capped value is
            // returned.
            byte calc = 0;
            if (SPType == 15)
            {
                if (checkBoxPM.Checked)
                {
                    if (setvalue == 0)
                    {
                        numericDigital.Value = 0;
                        numericexposure.Value = 3;
                    }
                    else
                    {
                        if(setvalue>10)
                        {
                            setvalue=10;
                        }
                        numericexposure.Value = setvalue;
                    }

                    calc = setvalue;
                }
            }
            else if (SPType == 12)
            {
                if (checkBoxPM.Checked)
                {
                    if(setvalue>10)
                    {
                        setvalue=10;
                    }
                    numericexposure.Value = 1;
                    numericDigital.Value = (setvalue*10);
                    calc = setvalue;
                }
            }
            return calc;
        }
        #region remark

        // 圖像兩兩相減且設定陣值
        private unsafe Bitmap PreImageDeltaProcess(Bitmap pic1, Bitmap pic2, int delta)
        {
            // picOut1 and picOut2 are the caller's bitmaps themselves and are locked read/write in
            // place. The result is a new 24bpp image the size of pic1, first cleared to black.
            Bitmap picOut1 = pic1;
            Bitmap picOut2 = pic2;
            Bitmap picOut3 = new Bitmap(picOut1.Width, picOut1.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            Graphics g1 = Graphics.FromImage(picOut3);
            g1.Clear(Color.Black);
            g1.Dispose();
            System.Drawing.Imaging.BitmapData bmData1 = null, bmData2 = null, bmData3 = null;
            try
            {
                // When pic2 is null the comparison is skipped and the all-black output is
                // returned.
                if ((pic1 != null) && (pic2 != null))
                {
                    bmData1 = picOut1.LockBits(new System.Drawing.Rectangle(0, 0, picOut1.Width, picOut1.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                    bmData2 = picOut2.LockBits(new System.Drawing.Rectangle(0, 0, picOut2.Width, picOut2.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                    bmData3 = picOut3.LockBits(new System.Drawing.Rectangle(0, 0, picOut3.Width, picOut3.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                    byte* Scan1 = (byte*)bmData1.Scan0.ToPointer();
                    // N1 to N3 are the padding bytes at the end of each row: a 101-pixel row uses
                    // 303 bytes, and with a stride of 304 one byte is skipped after each row.
                    int N1 = bmData1.Stride - picOut1.Width * 3;

                    byte* Scan2 = (byte*)bmData2.Scan0.ToPointer();
                    int N2 = bmData2.Stride - picOut2.Width * 3;

                    byte* Scan3 = (byte*)bmData3.Scan0.ToPointer();
                    int N3 = bmData3.Stride - picOut3.Width * 3;


                    // Both inputs are walked with pic1's width and height, so pic2 needs the same
                    // dimensions.
                    for (int y = 0; y < bmData1.Height; ++y)
                    {
                        for (int x = 0; x < bmData1.Width; ++x)
                        {
                            // Only byte offset 1 of each pixel is compared, which is green in the
                            // blue-green-red order of 24bpp data. With green values 120 and 90 and
                            // delta 25, the difference 30 is at least 25, so the output pixel
                            // turns white; otherwise it stays black.
                            if (Math.Abs(Scan1[1] - Scan2[1]) >= delta)//在這裡可以修改陣值
                            {
                                Scan3[2] = Scan3[1]= Scan3[0]= (byte)255;
                            }
                            else
                            {
                                Scan3[2] = Scan3[1]= Scan3[0]= (byte)0;
                            }

                            // Each pointer moves three bytes per pixel, and the per-row padding is
                            // added after the inner loop.
                            Scan1 += 3;
                            Scan2 += 3;
                            Scan3 += 3;
                        }
                        Scan1 += N1;
                        Scan2 += N2;
                        Scan3 += N3;
                    }
                    picOut1.UnlockBits(bmData1);
                    picOut2.UnlockBits(bmData2);
                    picOut3.UnlockBits(bmData3);
                }
                return (picOut3);
            }
            catch (Exception)
            {
                // On any exception, whichever bitmaps were locked are unlocked and the output is
                // still returned, possibly only partly filled.
                if (bmData1 != null) picOut1.UnlockBits(bmData1);
                if (bmData2 != null) picOut2.UnlockBits(bmData2);
                if (bmData3 != null) picOut3.UnlockBits(bmData3);
                return (picOut3);
            }

        }
        #endregion
        private void ImageCalibrationForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Escape leaves photo mode, disconnects, restores the cursor, closes and disposes the
            // calibration form, and resets the calibration flags and state to 0.
            // ImagePhotoMode(false) sleeps between its steps, so this key blocks the UI thread for
            // several CmdTimeout periods.
            if (e.KeyValue == (int)(Keys.Escape))
            {
                ImagePhotoMode(false);
                disconnectButton_Click(null, null);
                Cursor.Show();
                ImageCalibrationForm.Close();
                ImageCalibrationForm.Dispose();
                cursorControl = true;
                IntoCalibration = false;
                calibrationState = 0;
            }
            else if (e.KeyValue == (int)(Keys.H))
            {
                // H hides all nine targets on a black background.
                ImageCalibrationForm.BackColor = Color.Black;
                ImageCalibrationForm.target.Visible = ImageCalibrationForm.target2.Visible = ImageCalibrationForm.target3.Visible = false;
                ImageCalibrationForm.target4.Visible = ImageCalibrationForm.target5.Visible = ImageCalibrationForm.target6.Visible = false;
                ImageCalibrationForm.target7.Visible = ImageCalibrationForm.target8.Visible = ImageCalibrationForm.target9.Visible = false;
            }
            else if (e.KeyValue == (int)(Keys.S))
            {
                // S shows all nine targets and then calls DoStuff(true).
                ImageCalibrationForm.BackColor = Color.Black;
                ImageCalibrationForm.target.Visible = ImageCalibrationForm.target2.Visible = ImageCalibrationForm.target3.Visible = true;
                ImageCalibrationForm.target4.Visible = ImageCalibrationForm.target5.Visible = ImageCalibrationForm.target6.Visible = true;
                ImageCalibrationForm.target7.Visible = ImageCalibrationForm.target8.Visible = ImageCalibrationForm.target9.Visible = true;
                DoStuff(true);
            }
            else if (e.KeyValue == (int)(Keys.D1))
            {
                // Keys 1, 2 and 3 each show one row of the 3x3 grid placed by UpdatePointLocation.
                // Key 1 shows the top row: target at top-left, target8 at top-middle and target2
                // at top-right.
                ImageCalibrationForm.target.Visible = ImageCalibrationForm.target2.Visible = ImageCalibrationForm.target8.Visible = true;
                ImageCalibrationForm.target7.Visible = ImageCalibrationForm.target5.Visible = ImageCalibrationForm.target6.Visible = false;
                ImageCalibrationForm.target4.Visible = ImageCalibrationForm.target3.Visible = ImageCalibrationForm.target9.Visible = false;
                ImageCalibrationForm.BackColor = Color.Black;
            }
            else if (e.KeyValue == (int)(Keys.D2))
            {
                ImageCalibrationForm.target.Visible = ImageCalibrationForm.target2.Visible = ImageCalibrationForm.target8.Visible = false;
                // Key 2 shows the middle row: target5 at left, target6 at centre and target7 at
                // right.
                ImageCalibrationForm.target7.Visible = ImageCalibrationForm.target5.Visible = ImageCalibrationForm.target6.Visible = true;
                ImageCalibrationForm.target4.Visible = ImageCalibrationForm.target3.Visible = ImageCalibrationForm.target9.Visible = false;
                ImageCalibrationForm.BackColor = Color.Black;
            }
            else if (e.KeyValue == (int)(Keys.D3))
            {
                ImageCalibrationForm.target.Visible = ImageCalibrationForm.target2.Visible = ImageCalibrationForm.target8.Visible = false;
                ImageCalibrationForm.target7.Visible = ImageCalibrationForm.target5.Visible = ImageCalibrationForm.target6.Visible = false;
                // Key 3 shows the bottom row: target3 at left, target9 in the middle and target4
                // at right.
                ImageCalibrationForm.target4.Visible = ImageCalibrationForm.target3.Visible = ImageCalibrationForm.target9.Visible = true;
                ImageCalibrationForm.BackColor = Color.Black;
            }
            else if (e.KeyValue == (int)(Keys.W))
            {
                // W hides every target and fills the form with grey, lighter for SPType 15 (230)
                // than for any other type (100).
                ImageCalibrationForm.target.Visible = ImageCalibrationForm.target2.Visible = ImageCalibrationForm.target3.Visible = false;
                ImageCalibrationForm.target4.Visible = ImageCalibrationForm.target5.Visible = ImageCalibrationForm.target6.Visible = false;
                ImageCalibrationForm.target7.Visible = ImageCalibrationForm.target8.Visible = ImageCalibrationForm.target9.Visible = false;
                if(SPType==15)
                {
                    ImageCalibrationForm.BackColor = Color.FromArgb(230, 230, 230);
                }
                else
                {
                    ImageCalibrationForm.BackColor = Color.FromArgb(100, 100, 100);
                }

            }
        }
        private void UpdatePointLocation()
        {
            // Shows the margin and places the nine targets on a 3x3 grid, with columns at
            // screenWidth*margin, the screen centre and screenWidth*(1-margin), and rows laid out
            // the same way. Each target is centred on its point by subtracting half a target's
            // width and height. For example, with screenWidth 1920, margin 0.1 and targets 40
            // wide, target sits at x=192-20=172 and target2 at 1920-(192+20)=1708.
            ImageCalibrationForm.DisplayMSG.Text = calibrationMargin.ToString();
            ImageCalibrationForm.target.Location = new System.Drawing.Point((int)(screenWidth * calibrationMargin) - ImageCalibrationForm.target.Width / 2, (int)(screenHeight * calibrationMargin) - ImageCalibrationForm.target.Height / 2);
            ImageCalibrationForm.target2.Location = new System.Drawing.Point((int)(screenWidth - (screenWidth * calibrationMargin + ImageCalibrationForm.target2.Width / 2)), (int)(screenHeight * calibrationMargin) - ImageCalibrationForm.target2.Height / 2);
            ImageCalibrationForm.target3.Location = new System.Drawing.Point((int)(screenWidth * calibrationMargin - ImageCalibrationForm.target3.Width / 2), (int)(screenHeight - (screenHeight * calibrationMargin + ImageCalibrationForm.target3.Height / 2)));
            ImageCalibrationForm.target4.Location = new System.Drawing.Point((int)(screenWidth - (screenWidth * calibrationMargin + ImageCalibrationForm.target4.Width / 2)), (int)(screenHeight - (screenHeight * calibrationMargin + ImageCalibrationForm.target4.Height / 2)));
            ImageCalibrationForm.target5.Location = new System.Drawing.Point((int)(screenWidth * calibrationMargin) - ImageCalibrationForm.target.Width / 2, (int)(screenHeight * 0.5f) - ImageCalibrationForm.target.Height / 2);
            ImageCalibrationForm.target6.Location = new System.Drawing.Point((int)(screenWidth - (screenWidth * 0.5 + ImageCalibrationForm.target5.Width / 2)), (int)(screenHeight - (screenHeight * 0.5 + ImageCalibrationForm.target5.Height / 2)));
            ImageCalibrationForm.target7.Location = new System.Drawing.Point((int)(screenWidth - (screenWidth * calibrationMargin + ImageCalibrationForm.target2.Width / 2)), (int)(screenHeight * 0.5f) - ImageCalibrationForm.target.Height / 2);
            ImageCalibrationForm.target8.Location = new System.Drawing.Point((int)(screenWidth - (screenWidth * 0.5 + ImageCalibrationForm.target5.Width / 2)), (int)(screenHeight * calibrationMargin) - ImageCalibrationForm.target.Height / 2);
            ImageCalibrationForm.target9.Location = new System.Drawing.Point((int)(screenWidth - (screenWidth * 0.5 + ImageCalibrationForm.target5.Width / 2)), (int)(screenHeight - (screenHeight * calibrationMargin + ImageCalibrationForm.target4.Height / 2)));
        }
        void buttonStart_Click(object sender, EventArgs e)
        {
            // The dialog's Start button only closes it; the caller of the dialog decides what
            // follows.
            autoMsgDialg.Close();
            
        }
        void autoMsgDialg_Load(object sender, EventArgs e)
        {

            // Both labels and the button get localized strings. label2 shows AutoProcess2Str only
            // when MaskOrCalibration is 2, and AutoProcess3Str for any other value.
            autoMsgDialg.buttonStart.Text = StartStr;
            if(MaskOrCalibration==2)
            {
                autoMsgDialg.label2.Text = AutoProcess2Str;
            }
            else
            {
                autoMsgDialg.label2.Text = AutoProcess3Str;
            }
            autoMsgDialg.label1.Text = AutoProcessStr;
            autoMsgDialg.buttonStart.Size = new System.Drawing.Size(75, 30);
            autoMsgDialg.toolTip1.SetToolTip(autoMsgDialg.buttonStart, ESCStr);
            autoMsgDialg.toolTip1.SetToolTip(autoMsgDialg.panel1, ESCStr);
            autoMsgDialg.toolTip1.SetToolTip(autoMsgDialg.label1, ESCStr);
            autoMsgDialg.toolTip1.SetToolTip(autoMsgDialg.label2, ESCStr);

            autoMsgDialg.toolTip1.ForeColor = Color.Blue;
            autoMsgDialg.toolTip1.BackColor = Color.LightGray;
            autoMsgDialg.toolTip1.AutoPopDelay = 5000;

            // The Start button begins disabled; nothing in this handler enables it.
            autoMsgDialg.buttonStart.Enabled = false;

            autoMsgDialg.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            // The dialog is placed so that a panel1-sized area is centred on the primary screen:
            // with a 1920x1080 screen and a 400x200 panel, the top-left corner goes to (760, 440).
            autoMsgDialg.Location = new System.Drawing.Point((System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width) / 2 - autoMsgDialg.panel1.Width / 2, (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height) / 2 - autoMsgDialg.panel1.Height / 2);
            // The button is centred horizontally in panel1, 20 pixels above the panel's bottom
            // edge; the panel sits 3 pixels below the title label.
            autoMsgDialg.buttonStart.Location = new System.Drawing.Point((autoMsgDialg.panel1.Width) / 2 - autoMsgDialg.buttonStart.Width / 2, autoMsgDialg.panel1.Height - autoMsgDialg.buttonStart.Height- 20);
            autoMsgDialg.panel1.Location = new System.Drawing.Point(autoMsgDialg.Width /2 - autoMsgDialg.panel1.Width / 2, autoMsgDialg.labelTitle.Location.Y + autoMsgDialg.labelTitle.Height + 3);

            // Form.Opacity runs from 0 to 1, and any larger value gives a fully opaque form.
            autoMsgDialg.Opacity = 100;
        }
        private void pictureBoxMask_Paint(object sender, PaintEventArgs e)
        {
            // Draws the stored mask outline: with SPType 15 a closed eight-point polygon labelled
            // P1 to P8, and with SPType 12 a closed four-point one labelled P1 to P4; for any
            // other type nothing is drawn. MaskBuffer must hold at least that many points.
            Pen PenBrush = new Pen(System.Drawing.Brushes.Green, 2);
            Font myfont = new Font("Arial", 10);
            SolidBrush mybrush = new SolidBrush(Color.White);
            SolidBrush mybrush3 = new SolidBrush(Color.Red);

            int rectoffset = 10;
            const double SMVAL =1*(1);
            // SMVAL and ratio are both 1, so they leave the coordinates unchanged.
            float ratio = (float)(1f);

            if (SPType == 15)
            {
                // Buffer coordinates are divided by 32 to get picture-box pixels, so X=6400 is
                // drawn at 200. The last segment goes back to the first point to close the shape.
                e.Graphics.DrawLine(PenBrush,
                                    new Point((int)(((double)MaskBuffer[0].X / 32) * (float)ratio), (int)(((double)MaskBuffer[0].Y / 32) * SMVAL * (float)ratio)),
                                    new Point((int)(((double)MaskBuffer[1].X / 32) * ratio), (int)(((double)MaskBuffer[1].Y / 32) * SMVAL * ratio)));

                e.Graphics.DrawLine(PenBrush, new Point((int)(((double)MaskBuffer[1].X / 32) * ratio), (int)(((double)MaskBuffer[1].Y / 32) * SMVAL * ratio)),
                                    new Point((int)(((double)MaskBuffer[2].X / 32) * ratio), (int)(((double)MaskBuffer[2].Y / 32) * SMVAL * ratio)));

                e.Graphics.DrawLine(PenBrush, new Point((int)(((double)MaskBuffer[2].X / 32) * ratio), (int)(((double)MaskBuffer[2].Y / 32) * SMVAL * ratio)),
                                    new Point((int)(((double)MaskBuffer[3].X / 32) * ratio), (int)(((double)MaskBuffer[3].Y / 32) * SMVAL * ratio)));

                e.Graphics.DrawLine(PenBrush, new Point((int)(((double)MaskBuffer[3].X / 32) * ratio), (int)(((double)MaskBuffer[3].Y / 32) * SMVAL * ratio)),
                                    new Point((int)(((double)MaskBuffer[4].X / 32) * ratio), (int)(((double)MaskBuffer[4].Y / 32) * SMVAL * ratio)));

                e.Graphics.DrawLine(PenBrush, new Point((int)(((double)MaskBuffer[4].X / 32) * ratio), (int)(((double)MaskBuffer[4].Y / 32) * SMVAL * ratio)),
                                    new Point((int)(((double)MaskBuffer[5].X / 32) * ratio), (int)(((double)MaskBuffer[5].Y / 32) * SMVAL * ratio)));

                e.Graphics.DrawLine(PenBrush, new Point((int)(((double)MaskBuffer[5].X / 32) * ratio), (int)(((double)MaskBuffer[5].Y / 32) * SMVAL * ratio)),
                                    new Point((int)(((double)MaskBuffer[6].X / 32) * ratio), (int)(((double)MaskBuffer[6].Y / 32) * SMVAL * ratio)));

                e.Graphics.DrawLine(PenBrush, new Point((int)(((double)MaskBuffer[6].X / 32) * ratio), (int)(((double)MaskBuffer[6].Y / 32) * SMVAL * ratio)),
                                    new Point((int)(((double)MaskBuffer[7].X / 32) * ratio), (int)(((double)MaskBuffer[7].Y / 32) * SMVAL * ratio)));


                e.Graphics.DrawLine(PenBrush, new Point((int)(((double)MaskBuffer[7].X / 32) * ratio), (int)(((double)MaskBuffer[7].Y / 32) * SMVAL * ratio)),
                                    new Point((int)(((double)MaskBuffer[0].X / 32) * ratio), (int)(((double)MaskBuffer[0].Y / 32) * SMVAL * ratio)));


                // Labels sit 10 pixels below their point. P1, P4, P5 and P8 are shifted 10 pixels
                // right, and P2, P3, P6 and P7 are shifted 10 pixels left.
                e.Graphics.DrawString("P1", myfont, mybrush3,
                                      new PointF((float)(((MaskBuffer[0].X / 32) * ratio) + rectoffset),
                                                 (float)((((int)(((double)MaskBuffer[0].Y / 32) * SMVAL * ratio)) + rectoffset))));

                e.Graphics.DrawString("P2", myfont, mybrush3,
                                      new PointF((float)(((MaskBuffer[1].X / (32)) * ratio) - rectoffset),
                                                 (float)((((int)(((double)MaskBuffer[1].Y / 32) * SMVAL * ratio))) + rectoffset)));

                e.Graphics.DrawString("P3", myfont, mybrush3,
                                      new PointF((float)(((MaskBuffer[2].X / 32) * ratio) - rectoffset),
                                                 (float)((((int)(((double)MaskBuffer[2].Y / 32) * SMVAL * ratio))) + rectoffset)));

                e.Graphics.DrawString("P4", myfont, mybrush3,
                                      new PointF((float)(((MaskBuffer[3].X / 32) * ratio) + rectoffset),
                                                 (float)((((int)(((double)MaskBuffer[3].Y / 32) * SMVAL * ratio))) + rectoffset)));


                e.Graphics.DrawString("P5", myfont, mybrush3,
                                      new PointF((float)(((MaskBuffer[4].X / 32) * ratio) + rectoffset),
                                                 (float)((((int)(((double)MaskBuffer[4].Y / 32) * SMVAL * ratio))) + rectoffset)));

                e.Graphics.DrawString("P6", myfont, mybrush3,
                                      new PointF((float)(((MaskBuffer[5].X / 32) * ratio) - rectoffset),
                                                 (float)((((int)(((double)MaskBuffer[5].Y / 32) * SMVAL * ratio))) + rectoffset)));

                e.Graphics.DrawString("P7", myfont, mybrush3,
                                      new PointF((float)(((MaskBuffer[6].X / 32) * ratio) - rectoffset),
                                                 (float)((((int)(((double)MaskBuffer[6].Y / 32) * SMVAL * ratio))) + rectoffset)));

                e.Graphics.DrawString("P8", myfont, mybrush3,
                                      new PointF((float)(((MaskBuffer[7].X / 32) * ratio) + rectoffset),
                                                 (float)((((int)(((double)MaskBuffer[7].Y / 32) * SMVAL * ratio))) + rectoffset)));

            }
            else if (SPType == 12)
            {
                // Same scaling by 32 and the same label offsets as the eight-point case, using
                // only the first four points.
                e.Graphics.DrawLine(PenBrush,
                                    new Point((int)(((double)MaskBuffer[0].X / 32) * (float)ratio), (int)(((double)MaskBuffer[0].Y / 32) * SMVAL * (float)ratio)),
                                    new Point((int)(((double)MaskBuffer[1].X / 32) * ratio), (int)(((double)MaskBuffer[1].Y / 32) * SMVAL * ratio)));

                e.Graphics.DrawLine(PenBrush, new Point((int)(((double)MaskBuffer[1].X / 32) * ratio), (int)(((double)MaskBuffer[1].Y / 32) * SMVAL * ratio)),
                                    new Point((int)(((double)MaskBuffer[2].X / 32) * ratio), (int)(((double)MaskBuffer[2].Y / 32) * SMVAL * ratio)));

                e.Graphics.DrawLine(PenBrush, new Point((int)(((double)MaskBuffer[2].X / 32) * ratio), (int)(((double)MaskBuffer[2].Y / 32) * SMVAL * ratio)),
                                    new Point((int)(((double)MaskBuffer[3].X / 32) * ratio), (int)(((double)MaskBuffer[3].Y / 32) * SMVAL * ratio)));
                e.Graphics.DrawLine(PenBrush, new Point((int)(((double)MaskBuffer[3].X / 32) * ratio), (int)(((double)MaskBuffer[3].Y / 32) * SMVAL * ratio)),
                                    new Point((int)(((double)MaskBuffer[0].X / 32) * ratio), (int)(((double)MaskBuffer[0].Y / 32) * SMVAL * ratio)));

                e.Graphics.DrawString("P1", myfont, mybrush3,
                                      new PointF((float)(((MaskBuffer[0].X / 32) * ratio) + rectoffset),
                                                 (float)((((int)(((double)MaskBuffer[0].Y / 32) * SMVAL * ratio)) + rectoffset))));

                e.Graphics.DrawString("P2", myfont, mybrush3,
                                      new PointF((float)(((MaskBuffer[1].X / (32)) * ratio) - rectoffset),
                                                 (float)((((int)(((double)MaskBuffer[1].Y / 32) * SMVAL * ratio))) + rectoffset)));

                e.Graphics.DrawString("P3", myfont, mybrush3,
                                      new PointF((float)(((MaskBuffer[2].X / 32) * ratio) - rectoffset),
                                                 (float)((((int)(((double)MaskBuffer[2].Y / 32) * SMVAL * ratio))) + rectoffset)));

                e.Graphics.DrawString("P4", myfont, mybrush3,
                                      new PointF((float)(((MaskBuffer[3].X / 32) * ratio) + rectoffset),
                                                 (float)((((int)(((double)MaskBuffer[3].Y / 32) * SMVAL * ratio))) + rectoffset)));
            }
            PenBrush.Dispose();
            myfont.Dispose();
            mybrush.Dispose();
            mybrush3.Dispose();
        }
        private void pictureBoxCalibration_Paint(object sender, PaintEventArgs e)
        {
            Pen PenBrush = new Pen(System.Drawing.Brushes.Green, 2);
            Font myfont = new Font("Arial", 10);
            SolidBrush mybrush = new SolidBrush(Color.White);
            SolidBrush mybrush3 = new SolidBrush(Color.Red);

            int rectoffset = 10;

            // Draws the nine calibration points P1 to P9 as 5x5 green squares with red labels
            // offset 10 pixels right and down. Source coordinates are divided by 64 and moved up
            // by 160 pixels for SPType 12 or 200 for any other type: srcX 12800 and srcY 25600
            // give (200, 240) for SPType 12.
            for (int i = 0; i < 9; i++)
            {
                if (SPType == 12)
                {
                    e.Graphics.DrawRectangle(PenBrush, (int)(srcX[i] / 64f), (int)(srcY[i] / 64f) - 160, 5, 5);

                    e.Graphics.DrawString("P" + (i + 1).ToString(), myfont, mybrush3,
                                      new PointF((int)(srcX[i] / 64f) + rectoffset, (int)(srcY[i] / 64f) - 160 + rectoffset));
                }
                else
                {
                    e.Graphics.DrawRectangle(PenBrush, (int)(srcX[i] / 64f), (int)(srcY[i] / 64f) - 200, 5, 5);

                    e.Graphics.DrawString("P" + (i + 1).ToString(), myfont, mybrush3,
                                      new PointF((int)(srcX[i] / 64f) + rectoffset, (int)(srcY[i] / 64f) - 200 + rectoffset));
                }

            }
            PenBrush.Dispose();
            myfont.Dispose();
            mybrush.Dispose();
            mybrush3.Dispose();
        }
        private void manualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ManualCalibration();
        }
		private void comboBoxS2_SelectionChangeCommitted(object sender , System.EventArgs e )
		{
			// The selection is acted on only while the device is on. Index 0 chooses pen and every
			// other index chooses touch. PenMode is set before the switch because the timer tick
			// reads it later.
			if( b_IsDeviceOn )
			{
				if(comboBoxS2.SelectedIndex==0)
				{
				
					PenMode = (int)PM_SETTING.TYPE_PEN;
				
				}
				else
				{
				
					PenMode = (int)PM_SETTING.TYPE_TOUCH;
				}
				SwitchPenTouchMode( PenMode,true );
			}
		}
		
		private void TimerUIPenTouch_Tick(object sender, System.EventArgs e)
		{
			((System.Windows.Forms.Timer)sender).Stop();
			if ( PenMode == (int)PM_SETTING.TYPE_PEN )
			{

				// Pen mode loads the stored pen threshold, exposure and gain. Gain goes to
				// numericUpGAGC2 for SPType 15 and to numeric_AGain for any other type.
				// Background, laser sync and region gain are turned off, and mask and Desktop are
				// turned on.
				numeric_TH.Value = PenModeThreshold;
				numeric_exposure.Value = PenModeExposure;
				if(SPType==15)
				{
					numericUpGAGC2.Value = PenModeGain;
				}
				else
				{
					numeric_AGain.Value = PenModeGain;
				}
				checkBoxBG.Checked = checkBoxLaserSync.Checked = checkBoxRegionGain.Checked = false;
				checkBoxRegionGain.Checked = false;
				checkBoxMask.Checked = true;
				DesktopToolStripMenuItem.Checked = true;
				// Ceiling is always set to the opposite of Desktop, so exactly one of the two menu
				// items is checked.
				CeilingToolStripMenuItem.Checked = !( DesktopToolStripMenuItem.Checked );
				// set tray connect icon to pen

				Icon oldIcon = notifyIcon1.Icon;
				// The icon is loaded from an embedded resource named relative to this form's
				// namespace. The old icon is disposed only after the new one is assigned, so the
				// tray never holds a disposed icon.
				notifyIcon1.Icon = new Icon(this.GetType(),"ConnectPen.ico");
				if (oldIcon != null) oldIcon.Dispose();

			}
			else
			{				

				// Touch mode loads the stored touch values with the same SPType rule for gain,
				// turns background, laser sync and region gain on with background level 1, and
				// selects Ceiling instead of Desktop.
				numeric_TH.Value = TouchModeThreshold;
				numeric_exposure.Value = TouchModeExposure;
				if(SPType==15)
				{
					numericUpGAGC2.Value = TouchModeGain;
				}
				else
				{
					numeric_AGain.Value = TouchModeGain;
				}
				checkBoxBG.Checked = true;
				checkBoxLaserSync.Checked = true;
				checkBoxRegionGain.Checked = true;
				numeric_Background.Value = 1;
				DesktopToolStripMenuItem.Checked  = false;
				CeilingToolStripMenuItem.Checked = !( DesktopToolStripMenuItem.Checked );
				checkBoxMask.Checked = true;
				// set tray connect icon to touch
				Icon oldIcon = notifyIcon1.Icon;
				notifyIcon1.Icon = new Icon(this.GetType(),"ConnectTouch.ico");
				if (oldIcon != null) oldIcon.Dispose();
			}

// Either mode then re-enables the driver, and jobSave saves the parameters from the UI thread one
// second later, after all the control changes above.
checkBoxDriver.Checked=true;
			System.Threading.Thread  threadSubcribeDriver = new System.Threading.Thread(jobSave);
                threadSubcribeDriver.Start();
            

				
			}

// start Timer for delay switch
				private void SwitchPenTouchMode( int mode, bool showinfo )
				{
					// No settings are applied here: a new 100 ms timer runs TimerUIPenTouch_Tick
					// once, and it reads the PenMode field rather than mode. Each call creates a
					// fresh timer and overwrites _TimersTimerUI.
					_TimersTimerUI= new System.Windows.Forms.Timer();
					_TimersTimerUI.Interval=100;
					_TimersTimerUI.Tick+= new System.EventHandler (TimerUIPenTouch_Tick);
					_TimersTimerUI.Start();				

					if(showinfo)
					{
						// FindWindow returns IntPtr.Zero when no window with that title exists.
						// The pen or touch message box is shown only in that case, so repeated
						// switches do not stack boxes; mode only chooses which text it shows.
						IntPtr SyvebexInfoH = FindWindow(null,"Syvebex Info.");

						StartKiller3(250);
						if(SyvebexInfoH==IntPtr.Zero)
						{

							if(mode==(int)PM_SETTING.TYPE_PEN )
							{
								UserPenTouchBoxOK("Syvebex Info.", PenModeStr, OKStr, CancelStr,false ,Language ,EDIGeneric);
							}
							else
							{
								UserPenTouchBoxOK("Syvebex Info.", TouchModeStr, OKStr, CancelStr,false ,Language ,EDIGeneric);
							}
						}
					}
				}

		private void notifyIcon1_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A left click opens the tray menu by calling NotifyIcon's non-public ShowContextMenu
			// method through reflection, the menu that would otherwise open only on a right click.
			if(e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				System.Reflection.MethodInfo mi = typeof(System.Windows.Forms.NotifyIcon).GetMethod(
					"ShowContextMenu",
					System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
				mi.Invoke(notifyIcon1, null);
			}
		}
		private void radioButtonAC_High_CheckedChanged(object sender, System.EventArgs e)
		{
			
		}

		private void radioButtonAC_High_Click(object sender, System.EventArgs e)
		{
			// The High and Medium accuracy buttons pass levels 2 and 1 to CalibrationAccuracyUI.
			CalibrationAccuracyUI(2);
		}

		private void radioButtonAC_Medium_Click(object sender, System.EventArgs e)
		{
			CalibrationAccuracyUI(1);
		}      
     }
}
