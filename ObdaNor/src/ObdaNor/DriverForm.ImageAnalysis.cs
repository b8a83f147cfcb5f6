/*
 * Helpers for DriverForm that turn camera frames into black-and-white difference masks and that
 * send commands to the attached HID device. The image routines lock bitmaps as 24bpp. Each channel
 * byte of a frame is compared with the same byte of a reference frame, and the frame is
 * overwritten with 0 or 255. The results can be scaled, copied into [x, y, channel] arrays and
 * back, and cleared of sparse white specks. analysisImage_v3 must set result before eatSuperStar
 * runs. The device routines build 65-byte reports (report id 0, command code, read/write flag,
 * payload), write them to OpenHIDHandle and read one reply; the write commands resend once when
 * the reply does not echo the command byte. ManualMask shows a full-screen black "Mask" form with
 * a 10-second one-shot timer, and either Escape or the timer firing ends the session.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Drawing.Drawing2D;
using WindowsFormsUI;
using Microsoft.Win32.SafeHandles;
using ObdaNor;
using System.Timers;

namespace ObdaNor
{
    public partial class DriverForm : System.Windows.Forms.Form
    {
        #region functions

        /// <summary>
        /// Builds a new 24bpp bitmap from an array indexed [x, y, channel], where channel 0 is red,
        /// 1 green and 2 blue, as getRGBData fills it. Each row is written pixel by pixel, and then
        /// the padding bytes at the row end are skipped. If anything throws, btn_reload_Click runs
        /// before the exception is rethrown to the caller.
        /// </summary>
        private Bitmap setResultRGB(int[, ,] rgbData)
        {
            try
            {
                int w = rgbData.GetLength(0);
                int h = rgbData.GetLength(1);
                Bitmap bimage = new Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                System.Drawing.Imaging.BitmapData bData = bimage.LockBits(new System.Drawing.Rectangle(0, 0, w, h),
                    System.Drawing.Imaging.ImageLockMode.WriteOnly,
                    System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                int stride = bData.Stride;
                IntPtr p = bData.Scan0;

                // Rows in locked bitmap memory are padded to a multiple of 4 bytes. For example, a
                // 5-pixel row holds 15 data bytes, the stride is 16, and so 1 padding byte is
                // skipped per row.
                int nOffset = stride - bimage.Width * 3;

                unsafe
                {
                    byte* data = (byte*)p.ToPointer();

                    for (int y = 0; y < h; y++)
                    {
                        for (int x = 0; x < w; x++)
                        {

                            // Format24bppRgb stores each pixel in memory as blue, green, red, so
                            // channel 2 is written first and channel 0 last.
                            data[0] = (byte)rgbData[x, y, 2];
                            data++;
                            data[0] = (byte)rgbData[x, y, 1];
                            data++;
                            data[0] = (byte)rgbData[x, y, 0];
                            data++;
                        }
                        data += nOffset;
                    }
                }

                bimage.UnlockBits(bData);

                return bimage;

            }
            catch (Exception)
            {
                btn_reload_Click(null, null);
                throw;
            }

        }
        /// <summary>
        /// Returns the value of numericUpDownautoDiff, with the decimal cast to int so any fraction
        /// is truncated; the two bitmaps are not read.
        /// </summary>
        private int findValue(Bitmap bimage1, Bitmap bimage2)
        {
            return (int)this.numericUpDownautoDiff.Value;
        }
        /// <summary>
        /// compare images - filter background
        /// </summary>
        /// <param name="bimage1">image1</param>
        /// <param name="bimage2">image2</param>
        /// <returns>true</returns>
        unsafe public bool analysisImage_Ceiling(Bitmap bimage1, Bitmap bimage2)
        {
            // bimage1 is locked read-write because it is overwritten in place with the mask.
            // bimage2 is only read as the reference.
            System.Drawing.Imaging.BitmapData bData1 = bimage1.LockBits(new System.Drawing.Rectangle(0, 0, bimage1.Width, bimage1.Height),
                System.Drawing.Imaging.ImageLockMode.ReadWrite,
                System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            System.Drawing.Imaging.BitmapData bData2 = bimage2.LockBits(new System.Drawing.Rectangle(0, 0, bimage2.Width, bimage2.Height),
                System.Drawing.Imaging.ImageLockMode.ReadOnly,
                System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            // The stride, width and height of bimage1 drive the walk through both buffers, so
            // bimage2 is expected to have the same size.
            int stride = bData1.Stride;
            IntPtr p1 = bData1.Scan0;
            IntPtr p2 = bData2.Scan0;

            int nOffset = stride - bimage1.Width * 3;
            // The loop counts bytes, not pixels: three per pixel. Each colour channel is therefore
            // thresholded on its own, and a pixel can come out with mixed channels such as 255, 0,
            // 255.
            int nWidth = bimage1.Width * 3;
            int nHeight = bimage1.Height;

            unsafe
            {
                byte* img = (byte*)(void*)p1;
                byte* origin = (byte*)(void*)p2;
                int delta;

                for (int y = 0; y < nHeight; ++y)
                {
                    for (int x = 0; x < nWidth; ++x)
                    {
                        // Example: a live byte of 120 against a reference byte of 100 gives a
                        // delta of 20. With maxAnalysisValue at 30 that byte becomes 0
                        // (background); a delta of 30 or more makes it 255.
                        delta = System.Math.Abs((*img) - (*origin));

                        if (delta < this.maxAnalysisValue)
                        {
                            *img = 0;
                        }
                        else
                        {
                            *img = 255;
                        }

                        // move to next pixel
                        img++;
                        origin++;
                    }

                    // move to next pixel
                    img += nOffset;
                    origin += nOffset;

                }
            }

            bimage1.UnlockBits(bData1);
            bimage2.UnlockBits(bData2);


            // The thresholded bimage1 itself is kept as resultceiling. The method returns true on
            // every path that does not throw.
            this.resultceiling = bimage1;

            return true;
        }
        /// ANALYSIS
        unsafe public bool analysisImage_v3(Bitmap bimage1, Bitmap bimage2)
        {
            // Same per-byte thresholding as analysisImage_Ceiling, but the mask is stored in
            // result, which eatSuperStar reads next.
            System.Drawing.Imaging.BitmapData bData1 = bimage1.LockBits(new System.Drawing.Rectangle(0, 0, bimage1.Width, bimage1.Height),
                System.Drawing.Imaging.ImageLockMode.ReadWrite,
                System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            System.Drawing.Imaging.BitmapData bData2 = bimage2.LockBits(new System.Drawing.Rectangle(0, 0, bimage2.Width, bimage2.Height),
                System.Drawing.Imaging.ImageLockMode.ReadOnly,
                System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            int stride = bData1.Stride;
            IntPtr p1 = bData1.Scan0;
            IntPtr p2 = bData2.Scan0;

            // Padding bytes at the end of each row are skipped in both buffers; the offset is
            // taken from bimage1's stride.
            int nOffset = stride - bimage1.Width * 3;
            int nWidth = bimage1.Width * 3;
            int nHeight = bimage1.Height;

            unsafe
            {
                byte* img = (byte*)(void*)p1;
                byte* origin = (byte*)(void*)p2;
                int delta;

                for (int y = 0; y < nHeight; ++y)
                {
                    for (int x = 0; x < nWidth; ++x)
                    {
                        delta = System.Math.Abs((*img) - (*origin));

                        if (delta < this.maxAnalysisValue)
                        {
                            *img = 0;
                        }
                        else
                        {
                            *img = 255;
                        }

                        // move to next pixel
                        img++;
                        origin++;
                    }

                    // move to next pixel
                    img += nOffset;
                    origin += nOffset;

                }
            }

            bimage1.UnlockBits(bData1);
            bimage2.UnlockBits(bData2);


            this.result = bimage1;

            // When snapcheckBox is checked, the mask is also written as Result.bmp in the
            // application's startup folder, replacing any earlier file.
            if (snapcheckBox.Checked)
            {
                result.Save(Application.StartupPath + "\\Result.bmp");
            }
            return true;
        }


        /// <summary>
        /// Scales a bitmap by the factor iSize and returns a new bitmap, which the caller owns.
        /// Convert.ToInt32 rounds half to even, so 641 × 0.5 = 320.5 gives 320 while 643 × 0.5 =
        /// 321.5 gives 322.
        /// </summary>
        public System.Drawing.Bitmap picSizeChanged(System.Drawing.Bitmap originBmp, double iSize)
        {

            int desWidth = System.Convert.ToInt32(originBmp.Width * iSize);
            int desHeight = System.Convert.ToInt32(originBmp.Height * iSize);
            System.Drawing.Bitmap desbmp = new System.Drawing.Bitmap(desWidth, desHeight);
            System.Drawing.Graphics desGraphics = System.Drawing.Graphics.FromImage(desbmp);

            // radioZoomHigh selects high-quality interpolation and compositing; otherwise the
            // defaults are used with gamma-corrected compositing.
            if (this.radioZoomHigh.Checked)
            {
                desGraphics.InterpolationMode = InterpolationMode.High;
            }
            else
            {
                desGraphics.InterpolationMode = InterpolationMode.Default;
            }
            if (this.radioZoomHigh.Checked)
            {
                desGraphics.SmoothingMode = SmoothingMode.HighQuality;
                desGraphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                // This second assignment replaces HighQuality, so the smoothing mode in effect is
                // AntiAlias.
                desGraphics.SmoothingMode = SmoothingMode.AntiAlias;
            }
            else
            {
                desGraphics.SmoothingMode = SmoothingMode.Default;
                desGraphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.GammaCorrected;
                desGraphics.SmoothingMode = SmoothingMode.Default;
            }

            desGraphics.DrawImage(originBmp, new System.Drawing.Rectangle(0, 0, desWidth, desHeight), new System.Drawing.Rectangle(0, 0, originBmp.Width, originBmp.Height), GraphicsUnit.Pixel);

            // Only the Graphics object is disposed here; the source bitmap and the returned bitmap
            // stay alive.
            desGraphics.Dispose();
            return desbmp;
        }
        /// <summary>
        /// Scales like picSizeChanged but with nearest-neighbour sampling and no smoothing, so no
        /// blended in-between colours are created and a 0/255 mask keeps only those two values.
        /// </summary>
        public System.Drawing.Bitmap picSizeChangedNoSmooth(System.Drawing.Bitmap originBmp, double iSize)
        {

            int desWidth = System.Convert.ToInt32(originBmp.Width * iSize);
            int desHeight = System.Convert.ToInt32(originBmp.Height * iSize);
            System.Drawing.Bitmap desbmp = new System.Drawing.Bitmap(desWidth, desHeight);
            System.Drawing.Graphics desGraphics = System.Drawing.Graphics.FromImage(desbmp);

            desGraphics.InterpolationMode = InterpolationMode.NearestNeighbor;
            desGraphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.AssumeLinear;
            desGraphics.SmoothingMode = SmoothingMode.None;

            desGraphics.DrawImage(originBmp, new System.Drawing.Rectangle(0, 0, desWidth, desHeight), new System.Drawing.Rectangle(0, 0, originBmp.Width, originBmp.Height), GraphicsUnit.Pixel);

            desGraphics.Dispose();
            return desbmp;
        }

        /// <summary>
        /// Copies a bitmap into a new array indexed [x, y, channel], with red at channel 0, green
        /// at 1 and blue at 2. Locking as Format24bppRgb lets the bitmap be read in this layout
        /// even if it is stored in another pixel format.
        /// </summary>
        unsafe public int[, ,] getRGBData(Bitmap bimage)
        {
            System.Drawing.Imaging.BitmapData bData = bimage.LockBits(new System.Drawing.Rectangle(0, 0, bimage.Width, bimage.Height),
                System.Drawing.Imaging.ImageLockMode.ReadOnly,
                System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            int stride = bData.Stride;
            IntPtr p = bData.Scan0;

            int nOffset = stride - bimage.Width * 3;
            int nWidth = bimage.Width * 3;
            int nHeight = bimage.Height;
            // nWidth is first the row length in bytes, but from here on it is reset to the pixel
            // count, because the array and the inner loop are sized in pixels.
            nWidth = bimage.Width;
            int[, ,] rgbData = new int[nWidth, nHeight, 3];

            unsafe
            {
                byte* data = (byte*)(void*)p;

                for (int y = 0; y < nHeight; y++)
                {
                    for (int x = 0; x < nWidth; x++)
                    {
                        rgbData[x, y, 2] = (*data);
                        data++;
                        rgbData[x, y, 1] = (*data);
                        data++;
                        rgbData[x, y, 0] = (*data);
                        data++;
                    }

                    // move to next pixel
                    data = data + nOffset;
                }
            }

            bimage.UnlockBits(bData);

            return rgbData;
        }

        /// <summary>
        /// Eat light spot
        /// </summary>
        private void eatSuperStar()
        {
            // Works on a copy of result in resultRGBData and rebuilds result from it at the end,
            // so result must already hold a mask from analysisImage_v3.
            this.resultRGBData = this.getRGBData(this.result);

            int wX = 0;
            int bW = 0;
            // Steps across the image in tiles of starNum pixels, starting at x = 1 and y = 1. Each
            // tile is read starting one row and one column before the step position and is clipped
            // at the image edges.
            for (int y = 1; y <= this.result.Height; y = y + starNum)
            {
                for (int x = 1; x <= this.result.Width; x = x + starNum)
                {
                    wX = bW = 0;
                    // A tile spans rows y-1 through y+starNum (starNum + 2 rows) and columns x-1
                    // through x+starNum-1 (starNum columns). Tiles next to each other vertically
                    // therefore share two rows.
                    for (int i = y - 1; i <= y + starNum && i < this.result.Height; i++)
                    {
                        for (int j = x - 1; j < x + starNum && j < this.result.Width; j++)
                        {
                            // A pixel counts as white only when all three channels are 255; a
                            // pixel with mixed channels from the per-byte threshold counts as
                            // dark.
                            if (this.resultRGBData[j, i, 0] == 255 && this.resultRGBData[j, i, 1] == 255 && this.resultRGBData[j, i, 2] == 255)
                            {
                                wX = wX + 1;
                            }
                            else
                            {
                                bW = bW + 1;
                            }
                        }
                    }

                    // Checking wX != 0 skips tiles with no white pixels and avoids dividing by
                    // zero. Example: with starNum 4, a full tile has 6 × 4 = 24 pixels; 2 white
                    // and 22 dark give 22 / 2 = 11 in integer division, so with starSize 5 the
                    // tile is blacked out.
                    if (wX != 0 && bW / wX > starSize)
                    {
                        wX = bW = 0;

                        for (int i = y - 1; i <= y + starNum && i < this.result.Height; i++)
                        {
                            for (int j = x - 1; j < x + starNum && j < this.result.Width; j++)
                            {
                                this.resultRGBData[j, i, 0] = this.resultRGBData[j, i, 1] = this.resultRGBData[j, i, 2] = 0;
                            }
                        }
                    }
                }
            }

            // setResultRGB creates a new bitmap from the edited array, and result then refers to
            // it.
            this.result = this.setResultRGB(this.resultRGBData);
        }
        #endregion
        /// <summary>
        /// Handles a key pressed on the calibration form, where KeyPreview lets it see keys even
        /// when a child control has focus. Escape ends the mask session: it stops the timeout
        /// timer, shows the cursor that ManualMask hid, closes and disposes the form, restores the
        /// cursor and calibration flags, restarts HID handling and closes the IR shutter.
        /// </summary>
        private void ImageCalibrationForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape == true)//pressed esc key, close inspection.
            {
                MaskAutoState = false;
                THStop();
                System.Windows.Forms.Cursor.Show();

                this.ImageCalibrationForm.Close();
                this.ImageCalibrationForm.Dispose();
                cursorControl = true;
                IntoCalibration = false;
                StartHID();
                calibrationState = 0;
                IRClose();

            }
        }
        /// <summary>
        /// Reads the device's lens-compensation and driver-lamp settings and shows them in the UI.
        /// The request uses command 0xfe with the read flag. In the reply, byte 5 is the lens
        /// setting and byte 6 the lamp setting, and any value other than 0x01 is shown as off.
        /// </summary>
        public void GetLensCompensationTrigger()
        {
            if (VID_List.Items.Count > 0)
            {
                // Selects the first device in VID_List before ListForHidDevice is called. The
                // write and read that follow go through OpenHIDHandle.
                VID_List.SelectedIndex = 0;

                ListForHidDevice(CompareDevice, DeviceType_List.Text, Win32Api.GENERIC_READ | Win32Api.GENERIC_WRITE, Win32Api.FILE_SHARE_READ | Win32Api.FILE_SHARE_WRITE, false, false, 1);

                uint length = 0;
                byte[] TxData = new byte[65];
                byte[] RxData = new byte[65];
                int inratio = 0;
                Win32Api.OVERLAPPED Ovl;
                Ovl = new Win32Api.OVERLAPPED();

                Ovl.Offset = 0;
                Ovl.OffsetHigh = 0;
                TxData[0] = 0;//report id device intel
                TxData[1] = 0xfe;// 通讯代码
                TxData[2] = 0x00;//读写通讯命令  read
                TxData[3] = 0x10;//  content length
                Win32Api.WriteFile(OpenHIDHandle, TxData, 65, out length, IntPtr.Zero);
                // This read asks for a fixed 65 bytes, the same size as the request buffer.
                Win32Api.ReadFile(OpenHIDHandle, RxData, 65, out inratio, ref Ovl);
                if (RxData[5] == 0x01)// LENSE compenastion
                {
                    checkBoxLensCom.Checked = true;
                }
                else
                {
                    checkBoxLensCom.Checked = false;
                }
                // The lamp setting is shown both on checkBoxDriver and on the ON/OFF menu items,
                // with exactly one of the two menu items checked.
                if (RxData[6] == 0x01)// driver lamp
                {
                    checkBoxDriver.Checked = true;
                    oNToolStripMenuItem.Checked = true;
                    oFFToolStripMenuItem.Checked = false;
                }
                else
                {
                    checkBoxDriver.Checked = false;
                    oFFToolStripMenuItem.Checked = true;
                    oNToolStripMenuItem.Checked = false;
                }
            }
        }

        /// <summary>
        /// Writes the lens-compensation and driver-lamp settings to the device with command 0xfe
        /// and the write flag, then checks that the reply echoes 0xfe in byte 1.
        /// </summary>
        public void LensCompensationTrigger(bool Lenstype, bool Drivertype)
        {
            if (VID_List.Items.Count > 0)
            {
                VID_List.SelectedIndex = 0;

                ListForHidDevice(CompareDevice, DeviceType_List.Text, Win32Api.GENERIC_READ | Win32Api.GENERIC_WRITE, Win32Api.FILE_SHARE_READ | Win32Api.FILE_SHARE_WRITE, false, false, 1);

                uint length = 0;
                byte[] TxData = new byte[65];
                byte[] RxData = new byte[65];
                Win32Api.OVERLAPPED Ovl;
                Ovl = new Win32Api.OVERLAPPED();

                Ovl.Offset = 0;
                Ovl.OffsetHigh = 0;
                TxData[0] = 0;//report id device intel
                TxData[1] = 0xfe;// 통讯代码
                TxData[2] = 0x01;//读写通讯命令  write
                TxData[3] = 0x10;//  content length
                TxData[4] = 0x00; // read lenth

                if (Lenstype == true)
                {
                    TxData[5] = 0x01;// LENSE compenastion
                }
                else
                {
                    TxData[5] = 0x00;// LENSE compenastion
                }
                // Byte 6 is 0x01 when Drivertype is set. Otherwise it is 0x03 when MouseorPoint is
                // set, and 0x00 when neither is set.
                if (Drivertype == true)
                {
                    TxData[6] = 0x01;// driver lamp
                }
                else if (MouseorPoint == true)
                {
                    TxData[6] = 0x03;
                }
                else
                {
                    TxData[6] = 0x00;// driver lamp
                }
                // Byte 7 carries numericUpDownSM's value cast to a byte.
                TxData[7] = (byte)this.numericUpDownSM.Value;

                Win32Api.WriteFile(OpenHIDHandle, TxData, 65, out length, IntPtr.Zero);
                int intratio = 0;
                Win32Api.ReadFile(OpenHIDHandle, RxData, OpenCapabilities.InputReportByteLength, out intratio, ref Ovl);

                // If the reply does not echo the command, the error code is logged at the top of
                // listBox2 and the same report is sent once more; the second reply is not checked.
                if (RxData[1] != 0xfe)
                {
                    listBox2.Items.Insert(0, "LensCTrigger error =" + RxData[1].ToString());
                    Win32Api.WriteFile(OpenHIDHandle, TxData, 65, out length, IntPtr.Zero);
                    Win32Api.ReadFile(OpenHIDHandle, RxData, OpenCapabilities.InputReportByteLength, out intratio, ref Ovl);
                }
            }
        }

        /// <summary>
        /// Sends command 0x04 with byte 4 set to 1 or 0 to switch laser sync on or off. The reply
        /// is checked for the 0x04 echo, with a single resend on mismatch.
        /// </summary>
        public void LaserSyncTrigger(bool type)
        {
            if (VID_List.Items.Count > 0)
            {
                VID_List.SelectedIndex = 0;

                ListForHidDevice(CompareDevice, DeviceType_List.Text, Win32Api.GENERIC_READ | Win32Api.GENERIC_WRITE, Win32Api.FILE_SHARE_READ | Win32Api.FILE_SHARE_WRITE, false, false, 1);

                uint length = 0;
                byte[] TxData = new byte[65];
                byte[] RxData = new byte[65];
                Win32Api.OVERLAPPED Ovl;
                Ovl = new Win32Api.OVERLAPPED();

                Ovl.Offset = 0;
                Ovl.OffsetHigh = 0;
                TxData[0] = 0;//report id device intel
                TxData[1] = 0x04;// 通讯代码
                TxData[2] = 0x01;//读写通讯命令  write
                TxData[3] = 0x01;//  content length
                if (type == true)
                {
                    TxData[4] = 0x01;
                }
                else
                {
                    TxData[4] = 0x00;
                }

                Win32Api.WriteFile(OpenHIDHandle, TxData, 65, out length, IntPtr.Zero);
                int intratio = 0;
                Win32Api.ReadFile(OpenHIDHandle, RxData, OpenCapabilities.InputReportByteLength, out intratio, ref Ovl);

                if (RxData[1] != 0x04)
                {
                    listBox2.Items.Insert(0, "Laser Trigger error =" + RxData[1].ToString());
                    Win32Api.WriteFile(OpenHIDHandle, TxData, 65, out length, IntPtr.Zero);
                    Win32Api.ReadFile(OpenHIDHandle, RxData, OpenCapabilities.InputReportByteLength, out intratio, ref Ovl);
                }
            }
            // GetLaserStatus runs after the command, and it also runs when VID_List is empty and
            // nothing was sent.
            GetLaserStatus();
        }

        /// <summary>
        /// Closes the IR shutter with command 0x03, sub-command 0xe1 and byte 3 set to 0x00. IRopen
        /// sends the same report with 0x01.
        /// </summary>
        public void IRClose()
        {
            if (VID_List.Items.Count > 0)
            {
                VID_List.SelectedIndex = 0;

                ListForHidDevice(CompareDevice, DeviceType_List.Text, Win32Api.GENERIC_READ | Win32Api.GENERIC_WRITE, Win32Api.FILE_SHARE_READ | Win32Api.FILE_SHARE_WRITE, false, false, 1);

                uint length = 0;
                byte[] Data = new byte[65];
                byte[] RxData = new byte[65];
                Win32Api.OVERLAPPED Ovl;
                Ovl = new Win32Api.OVERLAPPED();

                Ovl.Offset = 0;
                Ovl.OffsetHigh = 0;
                Data[0] = 0;//report id device intel
                Data[1] = 0x03;// 通讯代码
                Data[2] = 0xe1;//读写通讯命令
                Data[3] = 0x00;//内容长度
                // Flushing the HID input queue first discards reports that are already buffered,
                // so the ReadFile below gets the reply to this command rather than an older
                // report.
                Win32Api.HidD_FlushQueue(OpenHIDHandle);
                Win32Api.WriteFile(OpenHIDHandle, Data, 65, out length, IntPtr.Zero);

                // shutteropen is set to false as soon as the command is written, before the reply
                // is read and whatever the reply contains.
                shutteropen = false;
                int intratio = 0;
                Win32Api.ReadFile(OpenHIDHandle, RxData, OpenCapabilities.InputReportByteLength, out intratio, ref Ovl);

                if (RxData[1] != 0x03)
                {
                    listBox2.Items.Insert(0, "IR Close error =" + RxData[1].ToString());
                    Win32Api.WriteFile(OpenHIDHandle, Data, 65, out length, IntPtr.Zero);
                    Win32Api.ReadFile(OpenHIDHandle, RxData, OpenCapabilities.InputReportByteLength, out intratio, ref Ovl);
                }
                // When snapcheckBox is checked and a window titled "UARTLOG" exists, a timestamped
                // line with GetIRShutter()'s value is added at the top of formrs232log's text box,
                // so the newest entry comes first.
                if (snapcheckBox.Checked)
                {
                    IntPtr ipValue;
                    ipValue = FindWindow(null, "UARTLOG");
                    if (ipValue != IntPtr.Zero)
                    {
                        formrs232log.textBoxlog.Text = "Shutter Log-" + DateTime.Now + "\r\n" + GetIRShutter().ToString() + "\r\n" + formrs232log.textBoxlog.Text;
                    }
                }
            }
        }
        /// <summary>
        /// Opens the IR shutter. This is the same exchange as IRClose, but byte 3 is 0x01 and
        /// shutteropen is set to true.
        /// </summary>
        public void IRopen()
        {
            if (VID_List.Items.Count > 0)
            {
                VID_List.SelectedIndex = 0;

                ListForHidDevice(CompareDevice, DeviceType_List.Text, Win32Api.GENERIC_READ | Win32Api.GENERIC_WRITE, Win32Api.FILE_SHARE_READ | Win32Api.FILE_SHARE_WRITE, false, false, 1);

                uint length = 0;
                byte[] Data = new byte[65];
                byte[] RxData = new byte[65];
                Win32Api.OVERLAPPED Ovl;
                Ovl = new Win32Api.OVERLAPPED();

                Ovl.Offset = 0;
                Ovl.OffsetHigh = 0;
                Data[0] = 0;//report id device intel
                Data[1] = 0x03;// 通讯代码
                Data[2] = 0xe1;//读写通讯命令
                Data[3] = 0x01;//内容长度
                Win32Api.HidD_FlushQueue(OpenHIDHandle);
                Win32Api.WriteFile(OpenHIDHandle, Data, 65, out length, IntPtr.Zero);

                shutteropen = true;
                int intratio = 0;
                Win32Api.ReadFile(OpenHIDHandle, RxData, OpenCapabilities.InputReportByteLength, out intratio, ref Ovl);

                if (RxData[1] != 0x03)
                {
                    listBox2.Items.Insert(0, "IR OPEN error =" + RxData[1].ToString());
                    Win32Api.WriteFile(OpenHIDHandle, Data, 65, out length, IntPtr.Zero);
                    Win32Api.ReadFile(OpenHIDHandle, RxData, OpenCapabilities.InputReportByteLength, out intratio, ref Ovl);
                }
                if (snapcheckBox.Checked)
                {
                    IntPtr ipValue;
                    ipValue = FindWindow(null, "UARTLOG");
                    if (ipValue != IntPtr.Zero)
                    {
                        formrs232log.textBoxlog.Text = "Shutter Log-" + DateTime.Now + "\r\n" + GetIRShutter().ToString() + "\r\n" + formrs232log.textBoxlog.Text;
                    }
                }
            }
        }

        /// <summary>
        /// Creates a new System.Timers.Timer on every call and starts it. Its Elapsed handler runs
        /// once after the given number of milliseconds; ManualMask passes 10000.
        /// </summary>
        private void THStart(int interval)
        {
            _TimersTimer = new System.Timers.Timer();
            _TimersTimer.Interval = interval;
            _TimersTimer.Elapsed += new System.Timers.ElapsedEventHandler(_TimersTimer_Elapsed);
            _TimersTimer.Start();
        }
        /// <summary>
        /// Expects THStart to have run first, because _TimersTimer is used without a null check.
        /// </summary>
        private void THStop()
        {
            if (_TimersTimer.Enabled == true)
            {
                _TimersTimer.Stop();
            }
        }
        /// <summary>
        /// The mask-session timeout handler. It first disables, stops and closes the timer so the
        /// handler acts only once.
        /// </summary>
        private void _TimersTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            _TimersTimer.SynchronizingObject = this;
            _TimersTimer.Enabled = false;
            _TimersTimer.Stop();
            _TimersTimer.Close();


            // Looks for the calibration windows by their titles. If found, a window is brought
            // forward and then passed to ShowWindow with state 0, which Win32 defines as SW_HIDE.
            IntPtr ptrss = FindWindow(null, "Auto Calibtation");
            IntPtr ptrMask = FindWindow(null, "Mask");
            int state = 0;
            if (ptrss != IntPtr.Zero)
            {
                SetForegroundWindow(ptrss);
                ShowWindow(ptrss, state);
                // After hiding the found window, a notice is shown, btn_reload_Click runs, and
                // Exit_Click ends the session.
                MainForm.UserResetBoxFail("Info.", Msg_Maskpreviewlong, OKStr, CancelStr, false, Language);
                btn_reload_Click(null, null);
                Exit_Click(null, null);
            }
            else
            {
                if (ptrMask != IntPtr.Zero)
                {
                    SetForegroundWindow(ptrMask);
                    ShowWindow(ptrMask, state);
                    MainForm.UserResetBoxFail("Info.", Msg_Maskpreviewlong, OKStr, CancelStr, false, Language);
                    btn_reload_Click(null, null);
                    Exit_Click(null, null);
                }
                else
                {
                    // When neither window is found, only the notice is shown and Exit_Click runs,
                    // without btn_reload_Click.
                    MainForm.UserResetBoxFail("Info.", Msg_Maskpreviewlong, OKStr, CancelStr, false, Language);
                    Exit_Click(null, null);
                }
            }
        }
        /// <summary>
        /// Saves the 5 × 5 Global.RegionGain table into RegionGainTemp and then sets every entry of
        /// Global.RegionGain to 4. The copy must happen before the overwrite, or the saved values
        /// would be lost. Both tables must be at least 5 × 5.
        /// </summary>
        public void InitialTempGainRegion()
        {
            for (int i = 0; i < 5; i++)
            {
                RegionGainTemp[i, 0] = Global.RegionGain[i, 0];
                RegionGainTemp[i, 1] = Global.RegionGain[i, 1];
                RegionGainTemp[i, 2] = Global.RegionGain[i, 2];
                RegionGainTemp[i, 3] = Global.RegionGain[i, 3];
                RegionGainTemp[i, 4] = Global.RegionGain[i, 4];
                Global.RegionGain[i, 0] = Global.RegionGain[i, 1] = Global.RegionGain[i, 2] = Global.RegionGain[i, 3] = Global.RegionGain[i, 4] = 4;
            }
        }
        #region ManualMask
        /// <summary>
        /// Starts a manual mask session. It hides the cursor, opens a borderless, topmost black
        /// form titled "Mask" with a red status label, starts the 10-second timeout and the
        /// ManualMaskTimer, and sets the flags that ImageCalibrationForm_KeyDown clears again.
        /// </summary>
        public void ManualMask()
        {

            System.Windows.Forms.Cursor.Hide();
            System.Drawing.Rectangle rectForArea;

            // With dualView false, the screen size is taken from the primary screen's bounds.
            bool dualView = false;

            this.ImageCalibrationForm = new FENTANEX.AutoCalibrationForm();
            this.ImageCalibrationForm.TopMost = true;
            IntoCalibration = true;
            cursorControl = false;

            if (dualView == true)
            {
                foreach (Screen screen in Screen.AllScreens)
                {
                    if (screen.Primary == false)
                    {
                        screenWidth = screen.Bounds.Width;
                        screenHeight = screen.Bounds.Height;
                    }
                }
            }
            else
            {
                screenWidth = Screen.PrimaryScreen.Bounds.Width;
                screenHeight = Screen.PrimaryScreen.Bounds.Height;
            }
            this.ImageCalibrationForm.WindowState = FormWindowState.Normal;
            this.ImageCalibrationForm.FormBorderStyle = FormBorderStyle.None;
            this.ImageCalibrationForm.BackColor = Color.Black;
            // The title "Mask" is the name that _TimersTimer_Elapsed and ImageCalibrationForm_Load
            // search for with FindWindow.
            this.ImageCalibrationForm.Text = "Mask";

            this.DisplayText = new Label();
            this.DisplayText.AutoSize = true;
            this.DisplayText.Font = ChangeFontSize(this.DisplayText.Font, this.DisplayText.Font.Size * 2);
            this.DisplayText.BackColor = Color.Red;
            if (this.RTLactive == true)
            {
                this.DisplayText.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            }
            this.DisplayText.Text = this.Msg_MaskProcess;
            // The label width is estimated as the number of characters times the font height. The
            // next line centres the label vertically at x = 40.
            this.DisplayText.Width = DisplayText.Text.Length * DisplayText.Font.Height;
            this.DisplayText.Location = new Point(40, (int)(screenHeight / 2 - this.DisplayText.Size.Height / 2));
            this.ImageCalibrationForm.Controls.Add(this.DisplayText);

            // These handlers are attached before Show so that Escape and painting work as soon as
            // the form appears.
            this.ImageCalibrationForm.KeyDown += new KeyEventHandler(this.ImageCalibrationForm_KeyDown);
            this.ImageCalibrationForm.Paint += new PaintEventHandler(this.ImageCalibrationForm_Paint);
            this.ImageCalibrationForm.Owner = this;
            this.ImageCalibrationForm.KeyPreview = true;
            this.ImageCalibrationForm.Show();
            // The timeout starts right after the form is shown; if Escape is not pressed within 10
            // seconds, _TimersTimer_Elapsed ends the session.
            THStart(10000);

            if (dualView == true)
            {
                foreach (Screen screen in Screen.AllScreens)
                {
                    if (screen.Primary == false)
                    {
                        this.ImageCalibrationForm.Left = Screen.PrimaryScreen.Bounds.Width;
                        rectForArea = Screen.GetWorkingArea(this.ImageCalibrationForm);
                    }
                }
            }
            else
            {
                rectForArea = Screen.GetWorkingArea(this.ImageCalibrationForm);
                this.ImageCalibrationForm.Left = 0;
            }

            this.ImageCalibrationForm.Top = 0;
            // The form is moved to the top-left, maximised, and then sized to the working area of
            // the screen that contains it.
            this.ImageCalibrationForm.WindowState = FormWindowState.Maximized;
            rectForArea = Screen.GetWorkingArea(this.ImageCalibrationForm);

            this.ImageCalibrationForm.Size = new System.Drawing.Size(rectForArea.Width, rectForArea.Height);
            this.ImageCalibrationForm.TopMost = true;
            this.ImageCalibrationForm.Refresh();
            this.ManualMaskTimer.Start();
        }

        private void ImageCalibrationForm_KeyUp(object sender, KeyEventArgs e)
        {
        }
        /// <summary>
        /// Makes DriverForm itself borderless and maximised, then uses SetWindowPos to move the
        /// window titled "Mask" to the top of the window order and stretch it over the primary
        /// screen's bounds.
        /// </summary>
        private void ImageCalibrationForm_Load(object sender, EventArgs e)
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.WindowState = FormWindowState.Maximized;

            int cx;
            int cy;
            IntPtr Openhwnd;

            System.Drawing.Rectangle r = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            cx = r.Width;
            cy = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
            Openhwnd = FindWindow(null, "Mask");

            // Resize and reposition the form.
            SetWindowPos(Openhwnd, HWND_TOP,
                0, 0, cx, cy,
                SWP_SHOWWINDOW);

            TopMost = true;
        }

        #endregion
    }
}
