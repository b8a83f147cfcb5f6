/*
 * Pulls grayscale images from the touch device over HID in 64×64 tiles and turns them into bitmaps
 * for ceiling, mask and full-preview work; one variant grabs a camera frame instead. Most fetches
 * flush stale input, write a 65-byte request carrying a tile's X and Y, then read 69 numbered
 * reports whose payloads fill the tile row by row into a byte grid. The grid is copied into a
 * 24-bit 1280×720 bitmap with the same gray value in all three channels. The whole bitmap or a
 * 256×256 crop goes to the form's image fields or the preview picture boxes. Loops use the form's
 * CursorX and CursorY fields as counters, so every fetch changes them. Most fetch failures
 * minimize the preview, save settings to the device and offer to exit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Timers;
using WindowsFormsUI;
using AForge.Video.DirectShow;

namespace ObdaNor
{
    public partial class DriverForm
    {
        /// <summary>
        /// Requests a band of 5 tile rows by 6 tile columns (CursorY 320 to 576, CursorX 384 to
        /// 704) and blacks out the first row. It then crops the 256×256 square at (448, 384) into
        /// _CeilingPointBmp. That crop covers the four non-blacked rows (384 to 639) and the middle
        /// four columns (448 to 703), so the outer columns are fetched but not kept.
        /// </summary>
        unsafe private void LoadFullShrunkDraw_Histogram()
        {
            UInt32 NumberOfBytesRead = 0;
            Int32 NumberOfBytesReceived = 0;

            // Byte 0 is the HID report ID, which is 0 here, so the device's 64 data bytes sit at
            // indexes 1 to 64 of each 65-byte buffer.
            byte[] OutputReport = new byte[65];
            byte[] InputReport = new byte[65];
            Bitmap fullShrunkImage = new Bitmap(1280, 720, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            Bitmap clonedfullShrunkImage;

            // The crop must lie inside the 1280×720 bitmap, or Clone throws and the catch path
            // runs.
            Rectangle cloneRect = new Rectangle(64 * 7, 64 * 6, 256, 256); //只有高度可以調整
            Bitmap cloneBitmap = new Bitmap(2, 2);
            Boolean ret = false;

            // A zeroed OVERLAPPED is passed by reference to every ReadFile below.
            Win32Api.OVERLAPPED HIDOverlapped = new Win32Api.OVERLAPPED();
            HIDOverlapped.Offset = 0;
            HIDOverlapped.OffsetHigh = 0;

            // Sets the first tile row, 64 × 5 = 320; that row is requested but stored as zeros.
            int Corrector = 5;

            // Indexed [row, column], so 768 rows by 1280 columns; freshly allocated, so any byte a
            // tile never receives stays 0.
            byte[,] full = new byte[256 * 3, 256 * 5];

            try
            {

                //USB傳輸，將雙蹢抓完存起來，顯示8bit，也會轉啊轉
                for (CursorY = 64 * Corrector; CursorY < 64 * (Corrector + 5); CursorY += 64)
                {
                    // The six columns start at 384, 448, 512, 576, 640 and 704; the largest index
                    // written is 704 + 63 = 767.
                    for (CursorX = 64 * 6; CursorX < 64 * 12; CursorX += 64)
                    {
                        //Sending the Control Codes to device driver
                        OutputReport[0] = 0x00;
                        OutputReport[1] = 0x04;
                        OutputReport[2] = 0x01;
                        OutputReport[3] = 0x02;
                        OutputReport[4] = 0x00;//EXP
                        // Bytes 5 to 8 carry the tile's X and Y as little-endian 16-bit values.
                        // For example, X = 448 (0x01C0) is sent as 0xC0, 0x01.
                        OutputReport[5] = (byte)(CursorX & 0xFF);
                        OutputReport[6] = (byte)((CursorX >> 8) & 0xFF);
                        OutputReport[7] = (byte)(CursorY & 0xFF);
                        OutputReport[8] = (byte)((CursorY >> 8) & 0xFF);

                        // Flushing the HID input queue before the request drops reports left over
                        // from an earlier tile, so the reads below match this request.
                        Win32Api.HidD_FlushQueue(OpenHIDHandle);//下令的時後要清除記憶
                        ret = Win32Api.WriteFile(OpenHIDHandle, OutputReport, 65, out NumberOfBytesRead, IntPtr.Zero);

                        //Reading the response from the device driver by event notification method
                        Int32 i = 0;
                        Int32 j = 0;
                        Int32 PacketNo = 0;
                        // A tile is 64 × 64 = 4096 bytes. Packets 0 to 67 carry 60 bytes each
                        // (4080 bytes, ending at row 63, column 48), and packet 68 carries the
                        // last 16. After packet 68 PacketNo becomes 69 and the loop ends.
                        while (PacketNo <= 68)
                        {
                            Thread.Sleep(0);
                            // The read length comes from the device's capabilities, and the buffer
                            // holds 65 bytes, so the device's input report length must not exceed
                            // 65.
                            ret = Win32Api.ReadFile(OpenHIDHandle, InputReport, OpenCapabilities.InputReportByteLength, out NumberOfBytesReceived, ref HIDOverlapped);
                            if (!ret)
                            {
                                // After the error is reported, ret is still false, so the check
                                // below also ends this tile.
                                ShowUsbErrorAndReload();
                            }
                            //把沒區到的值去掉
                            if (InputReport[1] != 0x04 || !ret || InputReport[4] != PacketNo)
                            {
                                break;
                            }

                            PacketNo++;
                            // The 69th packet holds only the last 16 bytes, at indexes 5 to 20,
                            // and i reaches 64 exactly at its end.
                            if (PacketNo == 69)
                            {
                                Thread.Sleep(0);
                                for (int m = 5; m <= 5 + 15; m++)
                                {
                                    // Tiles in the first requested row are still read packet by
                                    // packet, but their bytes are stored as 0, so that band is
                                    // black.
                                    if (CursorY == 64 * Corrector)
                                    {
                                        full[j + CursorY, i + CursorX] = 0x00;
                                    }
                                    else
                                    {
                                        full[j + CursorY, i + CursorX] = InputReport[m];
                                    }
                                    i++;
                                    if (i == 64)
                                    {
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                Thread.Sleep(0);
                                // The other packets each carry 60 payload bytes at indexes 5 to
                                // 64; i wraps at 64 and moves j to the next tile row, so a payload
                                // can span two rows.
                                for (int m = 5; m <= 64; m++)
                                {
								if (CursorY == 64 * Corrector)
                                    {
                                        full[j + CursorY, i + CursorX] = 0x00;
                                    }
                                    else
                                    {
                                        full[j + CursorY, i + CursorX] = InputReport[m];
                                    }
                                    i++;
                                    if (i == 64)
                                    {
                                        i = 0;
                                        j++;
                                    }
                                }
                            }
                       }
                   }
                }

                //結果顯示在圖片上
                System.Drawing.Imaging.BitmapData data = fullShrunkImage.LockBits(new Rectangle(0, 0, fullShrunkImage.Width, fullShrunkImage.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, fullShrunkImage.PixelFormat);
                // Pointer to image data
                byte* dataPtr = (byte*)data.Scan0;
                //get stride by subtracting width from raw length(stride)
                int NNstride = data.Stride - fullShrunkImage.Width * 3;
                //set y coordinate of point
                for (CursorY = 0; CursorY < 720; CursorY++)
                {
                    //set x coordinate of point
                    for (CursorX = 0; CursorX < 320 *4; CursorX++)
                    {
                        // Copies rows 0 to 719 of the grid as gray (B = G = R). For 1280 pixels a
                        // row is 3840 bytes, already a multiple of 4, so NNstride is 0 here. Rows
                        // 720 to 767 of the grid are not copied.
                        byte temp = full[CursorY, CursorX];
                        //setting all 3 channels with pixel value
                        dataPtr[0] = dataPtr[1] = dataPtr[2] = temp;
                        //skip 3 positions to move on next colored point
                        dataPtr += 3;
                    }
                    //plug stride value to get on to next point
                    dataPtr += NNstride;
                }
                // The bits must be unlocked before Clone below can read the bitmap.
                fullShrunkImage.UnlockBits(data);

                // 直方圖
                clonedfullShrunkImage = fullShrunkImage.Clone(cloneRect, System.Drawing.Imaging.PixelFormat.Undefined);
                // Only the crop is kept, so the full 1280×720 bitmap is disposed after cloning.
                _CeilingPointBmp = clonedfullShrunkImage;
                fullShrunkImage.Dispose();
                cloneBitmap.Dispose();

            }
            catch (Exception)
            {
                // Any exception in the fetch, copy or crop ends here. The preview is minimized,
                // UpdatePhotoCalibration(false) and SaveSettingToDevice run, and the user is asked
                // about the USB error.
                fullpreviewDialog.WindowState = FormWindowState.Minimized;
                UpdatePhotoCalibration(false);
                SaveSettingToDevice();
                DialogResult temp = MainForm.UserResetBoxFail("Info.", USBErrorStr, OKStr, CancelStr, false,
                    Language);

                if (temp == DialogResult.OK)
                {
                    // Choosing OK runs the form's exit handler; Cancel just returns, leaving
                    // _CeilingPointBmp unchanged.
                    btn_Exit_Click(null, null);
                }
            }

        }
        
        /// <summary>
        /// Builds the same kind of 256×256 ceiling crop from the camera instead of HID. It draws
        /// the current video frame onto a 1280×720 canvas at (0, 0) and clones the square at (512,
        /// 0) into _CeilingPointBmp.
        /// </summary>
        private void LoadFullShrunkImageFrongCeilingNew()
        {
            // Without an opened capture device nothing happens, and _CeilingPointBmp keeps its
            // previous value.
            if (videoDevice != null) {
                Bitmap fullShrunkImage = new Bitmap(1280, 512, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                fullShrunkImage.Dispose();
                fullShrunkImage = videoSourcePlayer.GetCurrentVideoFrame();
                Bitmap bmp1280x720 = new Bitmap(1280, 720, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                Graphics gfx = Graphics.FromImage(bmp1280x720);
                // If no frame is available the canvas is not drawn on, and the crop is taken from
                // the blank 1280×720 bitmap.
                if (fullShrunkImage != null)
                {
                    gfx.DrawImage(fullShrunkImage, 0, 0);
                    fullShrunkImage.Dispose();
                }
                gfx.Dispose();
                // Covers x 512 to 767 and y 0 to 255 of the canvas; a frame smaller than that area
                // leaves the uncovered part blank.
                Rectangle cloneRect = new Rectangle(512, 0, 256, 256);
                _CeilingPointBmp = bmp1280x720.Clone(cloneRect, System.Drawing.Imaging.PixelFormat.Undefined);
                bmp1280x720.Dispose();
            }
        }       

        /// <summary>
        /// Requests 5 tile rows (CursorY 192 to 448) by 5 columns (CursorX 0 to 256) and blacks out
        /// row 192. It crops (64, 256, 256, 256) into _CeilingPointBmp, which covers rows 256 to
        /// 511 and columns 64 to 319, leaving tile column 0 out. Unlike the histogram variant, the
        /// full bitmap is kept referenced only until this method returns.
        /// </summary>
        unsafe private void LoadFullShrunkImageFrongCeiling()
        {
            UInt32 NumberOfBytesRead = 0;
            Int32 NumberOfBytesReceived = 0;

            byte[] OutputReport = new byte[65];
            byte[] InputReport = new byte[65];
            Bitmap fullShrunkImage = new Bitmap(1280, 720, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            Bitmap clonedfullShrunkImage;

            Rectangle cloneRect = new Rectangle(64, 256, 256, 256); //只有高度可以調整
            Bitmap cloneBitmap = new Bitmap(2, 2);
            Boolean ret = false;

            Win32Api.OVERLAPPED HIDOverlapped = new Win32Api.OVERLAPPED();
            HIDOverlapped.Offset = 0;
            HIDOverlapped.OffsetHigh = 0;

            // Corrector 3 puts the first, blacked-out tile row at 64 × 3 = 192.
            int Corrector = 3;

            byte[,] full = new byte[256 * 3, 256 * 5];

            try
            {

                //USB傳輸，將雙蹢抓完存起來，顯示8bit，也會轉啊轉
                for (CursorY = 64 * Corrector; CursorY < 64 * (Corrector + 5); CursorY += 64)
                {
                    // Five columns at 0, 64, 128, 192 and 256; the largest index written is 256 +
                    // 63 = 319, inside the 1280-wide grid.
                    for (CursorX = 0; CursorX < 64 * 5; CursorX += 64)
                    {
                        //Sending the Control Codes to device driver
                        OutputReport[0] = 0x00;
                        OutputReport[1] = 0x04;
                        OutputReport[2] = 0x01;
                        OutputReport[3] = 0x02;
                        OutputReport[4] = 0x00;//EXP
                        OutputReport[5] = (byte)(CursorX & 0xFF);
                        OutputReport[6] = (byte)((CursorX >> 8) & 0xFF);
                        OutputReport[7] = (byte)(CursorY & 0xFF);
                        OutputReport[8] = (byte)((CursorY >> 8) & 0xFF);

                        Win32Api.HidD_FlushQueue(OpenHIDHandle);//下令的時後要清除記憶
                        ret = Win32Api.WriteFile(OpenHIDHandle, OutputReport, 65, out NumberOfBytesRead, IntPtr.Zero);

                        //Reading the response from the device driver by event notification method
                        Int32 i = 0;
                        Int32 j = 0;
                        Int32 PacketNo = 0;
                        while (PacketNo <= 68)
                        {
                            // The per-tile exchange matches LoadFullShrunkDraw_Histogram: 69
                            // numbered reports, early exit on a wrong header or sequence number,
                            // and zeros for row 192.
                            Thread.Sleep(0);
                            ret = Win32Api.ReadFile(OpenHIDHandle, InputReport, OpenCapabilities.InputReportByteLength, out NumberOfBytesReceived, ref HIDOverlapped);
                            if (!ret)
                            {
                                ShowUsbErrorAndReload();
                            }
                            //把沒區到的值去掉
                            if (InputReport[1] != 0x04 || !ret || InputReport[4] != PacketNo)
                            {
                                break;
                            }

                            PacketNo++;
                            if (PacketNo == 69)
                            {
                                Thread.Sleep(0);
                                for (int m = 5; m <= 5 + 15; m++)
                                {
                                    if (CursorY == 64 * Corrector)
                                    {
                                        full[j + CursorY, i + CursorX] = 0x00;
                                    }
                                    else
                                    {
                                        full[j + CursorY, i + CursorX] = InputReport[m];
                                    }
                                    i++;
                                    if (i == 64)
                                    {
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                Thread.Sleep(0);
                                for (int m = 5; m <= 64; m++)
                                {
							if (CursorY == 64 * Corrector)
                                    {
                                        full[j + CursorY, i + CursorX] = 0x00;
                                    }
                                    else
                                    {
                                        full[j + CursorY, i + CursorX] = InputReport[m];
                                    }
                                    i++;
                                    if (i == 64)
                                    {
                                        i = 0;
                                        j++;
                                    }
                                }
                            }
                        }
                    }
                }

                //結果顯示在圖片上
                System.Drawing.Imaging.BitmapData data = fullShrunkImage.LockBits(new Rectangle(0, 0, fullShrunkImage.Width, fullShrunkImage.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, fullShrunkImage.PixelFormat);
                // Pointer to image data
                byte* dataPtr = (byte*)data.Scan0;
                //get stride by subtracting width from raw length(stride)
                int NNstride = data.Stride - fullShrunkImage.Width * 3;
                //set y coordinate of point
                for (CursorY = 0; CursorY < 720; CursorY++)
                {
                    //set x coordinate of point
                    for (CursorX = 0; CursorX < 256 * 5; CursorX++)
                    {
                        byte temp = full[CursorY, CursorX];
                        //setting all 3 channels with pixel value
                        dataPtr[0] = dataPtr[1] = dataPtr[2] = temp;
                        //skip 3 positions to move on next colored point
                        dataPtr += 3;
                    }
                    //plug stride value to get on to next point
                    dataPtr += NNstride;
                }
                fullShrunkImage.UnlockBits(data);

                // 直方圖
                clonedfullShrunkImage = fullShrunkImage.Clone(cloneRect, System.Drawing.Imaging.PixelFormat.Undefined);
                // Replaces _CeilingPointBmp with the crop; the catch path below leaves the
                // previous value in place.
                _CeilingPointBmp = clonedfullShrunkImage; 
            }
            catch (Exception)
            {
                fullpreviewDialog.WindowState = FormWindowState.Minimized;
                UpdatePhotoCalibration(false);
                SaveSettingToDevice();
                DialogResult temp = MainForm.UserResetBoxFail("Info.", USBErrorStr, OKStr, CancelStr, false,
                    Language);

                if (temp == DialogResult.OK)
                {
                    btn_Exit_Click(null, null);
                }
            }
        }

        /// <summary>
        /// Fetches the wide area used for the frame without the point: rows 192 to 704 (10 tile
        /// rows) by columns 64 to 1216 (19 columns), 190 tiles in all. Row 192 is blacked out, tile
        /// column 0 is never requested, and grid rows 720 to 767 are fetched but fall outside the
        /// 720-row bitmap.
        /// </summary>
        unsafe private void LoadFullShrunkImageOFF()
        {
            UInt32 NumberOfBytesRead = 0;
            Int32 NumberOfBytesReceived = 0;

            byte[] OutputReport = new byte[65];
            byte[] InputReport = new byte[65];
            Bitmap fullShrunkImage = new Bitmap(1280, 720, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            Bitmap clonedfullShrunkImage;

            Rectangle cloneRect = new Rectangle(64, 256, 256, 256); //只有高度可以調整
            Bitmap cloneBitmap = new Bitmap(2, 2);
            Boolean ret = false;

            Win32Api.OVERLAPPED HIDOverlapped = new Win32Api.OVERLAPPED();
            HIDOverlapped.Offset = 0;
            HIDOverlapped.OffsetHigh = 0;

            int Corrector = 3;

            byte[,] full = new byte[256 * 3, 256 * 5];

            try
            {
                
                //USB傳輸，將雙CEILING抓完存起來，顯示8bit，也會轉啊轉
                for (CursorY = 64 * Corrector; CursorY < 256 * 3; CursorY += 64)
                {
                    // The largest indexes written are 704 + 63 = 767 and 1216 + 63 = 1279, the
                    // last row and column of the grid.
                    for (CursorX = 64; CursorX < 256 * 5 ; CursorX += 64)
                    {
                        //Sending the Control Codes to device driver
                        OutputReport[0] = 0x00;
                        OutputReport[1] = 0x04;
                        OutputReport[2] = 0x01;
                        OutputReport[3] = 0x02;
                        OutputReport[4] = 0x00;//EXP
                        OutputReport[5] = (byte)(CursorX & 0xFF);
                        OutputReport[6] = (byte)((CursorX >> 8) & 0xFF);
                        OutputReport[7] = (byte)(CursorY & 0xFF);
                        OutputReport[8] = (byte)((CursorY >> 8) & 0xFF);

                        Win32Api.HidD_FlushQueue(OpenHIDHandle);//下令的時後要清除記憶
                        ret = Win32Api.WriteFile(OpenHIDHandle, OutputReport, 65, out NumberOfBytesRead, IntPtr.Zero);

                        //Reading the response from the device driver by event notification method
                        Int32 i = 0;
                        Int32 j = 0;
                        Int32 PacketNo = 0;

                        while (PacketNo <= 68)
                        {
                            Thread.Sleep(0);
                            ret = Win32Api.ReadFile(OpenHIDHandle, InputReport, OpenCapabilities.InputReportByteLength, out NumberOfBytesReceived, ref HIDOverlapped);
                            if (!ret)
                            {
                                ShowUsbErrorAndReload();
                            }
                            //把沒區到的值去掉
                            if (InputReport[1] != 0x04 || !ret || InputReport[4] != PacketNo)
                            {
                                break;
                            }

                            PacketNo++;
                            

                            if (PacketNo == 69)
                            {
                                Thread.Sleep(0);
                                for (int m = 5; m <= 5 + 15; m++)
                                {
                                    if (CursorY == 64 * Corrector)
                                    {
                                        full[j + CursorY, i + CursorX] = 0x00;
                                    }
                                    else
                                    {
                                        full[j + CursorY, i + CursorX] = InputReport[m];
                                    }
                                    i++;
                                    if (i == 64)
                                    {
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                Thread.Sleep(0);
                                for (int m = 5; m <= 64; m++)
                                {
                                    if (CursorY == 64 * Corrector)
                                    {
                                        full[j + CursorY, i + CursorX] = 0x00;
                                    }
                                    else
                                    {
                                        full[j + CursorY, i + CursorX] = InputReport[m];
                                    }
                                    i++;
                                    if (i == 64)
                                    {
                                        i = 0;
                                        j++;
                                    }
                                }
                            }
                        }
                    }
                }

                //結果顯示在圖片上
                System.Drawing.Imaging.BitmapData data = fullShrunkImage.LockBits(new Rectangle(0, 0, fullShrunkImage.Width, fullShrunkImage.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, fullShrunkImage.PixelFormat);
                // Pointer to image data
                byte* dataPtr = (byte*)data.Scan0;
                //get stride by subtracting width from raw length(stride)
                int NNstride = data.Stride - fullShrunkImage.Width * 3;
                //set y coordinate of point
                for (CursorY = 0; CursorY < 720; CursorY++)
                {
                    //set x coordinate of point
                    for (CursorX = 0; CursorX < 256 * 5; CursorX++)
                    {
                        byte temp = full[CursorY, CursorX];
                        //setting all 3 channels with pixel value
                        dataPtr[0] = dataPtr[1] = dataPtr[2] = temp;
                        //skip 3 positions to move on next colored point
                        dataPtr += 3;
                    }
                    //plug stride value to get on to next point
                    dataPtr += NNstride;
                }
                fullShrunkImage.UnlockBits(data);

                // 直方圖

                if (MaskAutoState == false)
                {
                    // The 256×256 ceiling crop at (64, 256) is taken only outside the auto-mask
                    // step; when MaskAutoState is true, _CeilingNoPointBmp keeps its earlier crop.
                    clonedfullShrunkImage = fullShrunkImage.Clone(cloneRect, System.Drawing.Imaging.PixelFormat.Undefined);
                    _CeilingNoPointBmp = clonedfullShrunkImage; 
                }

                // The whole 1280×720 bitmap is kept for later use, so it is not disposed here.
                _noPointBmp = fullShrunkImage;
            }
            catch (Exception)
            {
                fullpreviewDialog.WindowState = FormWindowState.Minimized;
                UpdatePhotoCalibration(false);
                SaveSettingToDevice();
                DialogResult temp = MainForm.UserResetBoxFail("Info.", USBErrorStr, OKStr, CancelStr, false,
                    Language);

                if (temp == DialogResult.OK)
                {
                    btn_Exit_Click(null, null);
                }
            }
         
        }

		/// <summary>
		/// Runs the same 190-tile fetch as LoadFullShrunkImageOFF, over rows 192 to 704 and columns
		/// 64 to 1216 with row 192 blacked out. It stores the whole bitmap in _PointBmp and takes
		/// no crop, so the two frames cover the same area and can be compared pixel for pixel.
		/// </summary>
		unsafe private void LoadFullShrunkImageON()
        {
            UInt32 NumberOfBytesRead = 0;
            Int32 NumberOfBytesReceived = 0;

            byte[] OutputReport = new byte[65];
            byte[] InputReport = new byte[65];
            Bitmap fullShrunkImage = new Bitmap(1280, 720, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            Boolean ret = false;

            Win32Api.OVERLAPPED HIDOverlapped = new Win32Api.OVERLAPPED();
            HIDOverlapped.Offset = 0;
            HIDOverlapped.OffsetHigh = 0;

            int Corrector = 3;

            byte[,] full = new byte[256 * 3, 256 * 5];

            try
            {
                
                //USB傳輸，將雙CEILING抓完存起來，顯示8bit，也會轉啊轉
                for (CursorY = Corrector * 64; CursorY < 256 * 3; CursorY += 64)
                {
                    // Must keep the same bounds as LoadFullShrunkImageOFF; otherwise _PointBmp and
                    // _noPointBmp would cover different tiles.
                    for (CursorX = 64; CursorX < 256 * 5 ; CursorX += 64)
                    {
                        //Sending the Control Codes to device driver
                        OutputReport[0] = 0x00;
                        OutputReport[1] = 0x04;
                        OutputReport[2] = 0x01;
                        OutputReport[3] = 0x02;
                        OutputReport[4] = 0x00;//EXP
                        OutputReport[5] = (byte)(CursorX & 0xFF);
                        OutputReport[6] = (byte)((CursorX >> 8) & 0xFF);
                        OutputReport[7] = (byte)(CursorY & 0xFF);
                        OutputReport[8] = (byte)((CursorY >> 8) & 0xFF);

                        Win32Api.HidD_FlushQueue(OpenHIDHandle);//下令的時後要清除記憶
                        ret = Win32Api.WriteFile(OpenHIDHandle, OutputReport, 65, out NumberOfBytesRead, IntPtr.Zero);

                        //Reading the response from the device driver by event notification method
                        Int32 i = 0;
                        Int32 j = 0;
                        Int32 PacketNo = 0;
                        while (PacketNo <= 68)
                        {
                            Thread.Sleep(0);
                            ret = Win32Api.ReadFile(OpenHIDHandle, InputReport, OpenCapabilities.InputReportByteLength, out NumberOfBytesReceived, ref HIDOverlapped);
                            if (!ret)
                            {
                                ShowUsbErrorAndReload();
                            }
                            //把沒區到的值去掉
                            if (InputReport[1] != 0x04 || !ret || InputReport[4] != PacketNo)
                            {
                                break;
                            }

                            PacketNo++;
                            if (PacketNo == 69)
                            {
                                Thread.Sleep(0);
                                for (int m = 5; m <= 5 + 15; m++)
                                {
                                    if (CursorY == Corrector * 64)
                                    {
                                        full[j + CursorY, i + CursorX] = 0x00;
                                    }
                                    else
                                    {
                                        full[j + CursorY, i + CursorX] = InputReport[m];
                                    }
                                    i++;
                                    if (i == 64)
                                    {
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                Thread.Sleep(0);
                                for (int m = 5; m <= 64; m++)
                                {
                                    if (CursorY == Corrector * 64)
                                    {
                                        full[j + CursorY, i + CursorX] = 0x00;
                                    }
                                    else
                                    {
                                        full[j + CursorY, i + CursorX] = InputReport[m];
                                    }
                                    i++;
                                    if (i == 64)
                                    {
                                        i = 0;
                                        j++;
                                    }
                                }
                            }
                        }
                    }
                }

                //結果顯示在圖片上
                System.Drawing.Imaging.BitmapData data = fullShrunkImage.LockBits(new Rectangle(0, 0, fullShrunkImage.Width, fullShrunkImage.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, fullShrunkImage.PixelFormat);
                // Pointer to image data
                byte* dataPtr = (byte*)data.Scan0;
                //get stride by subtracting width from raw length(stride)
                int NNstride = data.Stride - fullShrunkImage.Width * 3;
                //set y coordinate of point
                for (CursorY = 0; CursorY < 720; CursorY++)
                {
                    //set x coordinate of point
                    for (CursorX = 0; CursorX < 256 * 5; CursorX++)
                    {
                        byte temp = full[CursorY, CursorX];
                        //setting all 3 channels with pixel value
                        dataPtr[0] = dataPtr[1] = dataPtr[2] = temp;
                        //skip 3 positions to move on next colored point
                        dataPtr += 3;
                    }
                    //plug stride value to get on to next point
                    dataPtr += NNstride;
                }
                fullShrunkImage.UnlockBits(data);
                // Only assigned when the whole fetch and copy succeed.
                _PointBmp = fullShrunkImage;
            }
            catch (Exception)
            {
                fullpreviewDialog.WindowState = FormWindowState.Minimized;
                UpdatePhotoCalibration(false);
                SaveSettingToDevice();
                DialogResult temp = MainForm.UserResetBoxFail("Info.", USBErrorStr, OKStr, CancelStr, false, Language);
                if (temp == DialogResult.OK)
                {
                    btn_Exit_Click(null, null);
                }
            }
        }

        /// <summary>
        /// Fetches 9 tile rows (0 to 512) by 20 columns (0 to 1216), 180 tiles, and redraws
        /// pictureBox1 after each tile row so the image builds up on screen. When done it shows the
        /// elapsed time and re-enables the full-preview button. No row is blacked out here.
        /// </summary>
        unsafe private void LoadPreviewFullShrunkImage2()
        {
            UInt32 NumberOfBytesRead = 0;
            Int32 NumberOfBytesReceived = 0;

            byte[] OutputReport = new byte[65];
            byte[] InputReport = new byte[65];
            byte[,] full = new byte[768, 1280];
            Bitmap fullShrunkImage = new Bitmap(1280, 720, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            Rectangle cloneRect = new Rectangle(0,0,1280,720 ); //只有高度可以調整
            Bitmap cloneBitmap = new Bitmap((int)(1280),(int)(720));

            Boolean ret = false;

            Win32Api.OVERLAPPED HIDOverlapped = new Win32Api.OVERLAPPED();
            HIDOverlapped.Offset = 0;
            HIDOverlapped.OffsetHigh = 0;

            try
            {
                //USB傳輸，將圖片抓完存起來，顯示8bit
                
                System.DateTime StartTime = DateTime.Now;
                // The last tile row starts at 512 and fills grid rows 512 to 575; the drawing loop
                // below only copies rows 0 to 479.
                for (CursorY = 0; CursorY < 514; CursorY += 64)
                {
                    for (CursorX = 0; CursorX < 1280; CursorX += 64)
                    {
                        OutputReport[0] = 0x00;
                        OutputReport[1] = 0x04;
                        OutputReport[2] = 0x01;
                        OutputReport[3] = 0x02;
                        // Byte 4 comes from the preview dialog's number box, not 0 as in the
                        // ceiling fetches. The decimal-to-byte conversion throws for values
                        // outside 0 to 255, which lands in the catch path.
                        OutputReport[4] = (byte)fullpreviewDialog.numericPreviewUpDown.Value;
                        OutputReport[5] = (byte)(CursorX & 0xFF);
                        OutputReport[6] = (byte)((CursorX >> 8) & 0xFF);
                        OutputReport[7] = (byte)(CursorY & 0xFF);
                        OutputReport[8] = (byte)((CursorY >> 8) & 0xFF);

                        Win32Api.HidD_FlushQueue(OpenHIDHandle);
                        ret = Win32Api.WriteFile(OpenHIDHandle, OutputReport, 65, out NumberOfBytesRead, IntPtr.Zero);

                        Int32 i = 0;
                        Int32 j = 0;
                        Int32 PacketNo = 0;
                        while (PacketNo <= 68)
                        {
                            Thread.Sleep(0);
                            ret = Win32Api.ReadFile(OpenHIDHandle, InputReport, OpenCapabilities.InputReportByteLength, out NumberOfBytesReceived, ref HIDOverlapped);
                            // Unlike the ceiling fetches, a failed read does not report an error;
                            // it just ends the tile, leaving its remaining bytes 0.
                            if (InputReport[1] != 0x04 || !ret || InputReport[4] != PacketNo)
                            {
                                break;
                            }
                            PacketNo++;
                            if (PacketNo == 69)
                            {
                                for (int m = 5; m <= 5 + 15; m++)
                                {
                                    full[j + CursorY, i + CursorX] = InputReport[m];
                                    i++;
                                    if (i == 64)
                                    {
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                for (int m = 5; m <= 64; m++)
                                {
                                    full[j + CursorY, i + CursorX] = InputReport[m];
                                    i++;
                                    if (i == 64)
                                    {
                                        i = 0;
                                        j++;
                                    }
                                }
                            }

                        }
                    }
                    // Runs once per tile row: the bitmap is locked, rewritten in full from the
                    // grid and shown, so rows not yet fetched appear black.
                    System.Drawing.Imaging.BitmapData data = fullShrunkImage.LockBits(new Rectangle(0, 0, fullShrunkImage.Width, fullShrunkImage.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, fullShrunkImage.PixelFormat);
                    // Pointer to image data
                    byte* dataPtr = (byte*)data.Scan0;
                    //get stride by subtracting width from raw length(stride)
                    int NNstride = data.Stride - fullShrunkImage.Width * 3;
                    //set y coordinate of point
                    for (y2 = 0; y2 < 480; y2++)
                    {
                        //set x coordinate of point
                        for (CursorX = 0; CursorX < 1280; CursorX++)
                        {
                            // The row counter is the form's y2 field, so it ends at 480. Only grid
                            // rows 0 to 479 reach the bitmap.
                            byte temp = full[y2, CursorX];
                            //setting all 3 channels with pixel value
                            dataPtr[0] = dataPtr[1] = dataPtr[2] = temp;
                            //skip 3 positions to move on next colored point
                            dataPtr += 3;
                        }
                        //plug stride value to get on to next point
                        dataPtr += NNstride;
                    }
                    fullShrunkImage.UnlockBits(data);
                    // Assigning and refreshing inside the row loop repaints the picture box
                    // synchronously, giving the step-by-step display.
                    fullpreviewDialog.pictureBox1.Image = fullShrunkImage;
                    fullpreviewDialog.pictureBox1.Refresh();
                }
                System.DateTime theEndTime = DateTime.Now;
                fullpreviewDialog.pictureBox1.Image = fullShrunkImage;
                fullpreviewDialog.pictureBox1.Refresh();
                theEndTime = DateTime.Now;
                // Ticks are 100 ns units, 10,000,000 per second.
                long elapsedTicks = theEndTime.Ticks - StartTime.Ticks;
                long elapsedSeconds = elapsedTicks / TimeSpan.TicksPerSecond;
                // The remainder is padded to seven digits. For example, 34,567,890 ticks gives 3
                // seconds and remainder 4,567,890, shown as "3.4567890 Sec".
                MessageBox.Show(elapsedSeconds.ToString() + "." + (elapsedTicks % TimeSpan.TicksPerSecond).ToString("D7") + " Sec 花費時間");
                // Only reached on success; after a failure the button stays in whatever state the
                // caller left it.
                fullpreviewDialog.btn_fullpreview.Enabled = true;
            }
            catch (Exception)
            {
                fullpreviewDialog.WindowState = FormWindowState.Minimized;
                UpdatePhotoCalibration(false);
                SaveSettingToDevice();
                DialogResult temp = MainForm.UserResetBoxFail("Info.", USBErrorStr, OKStr, CancelStr, false,
                    Language);

                if (temp == DialogResult.OK)
                {
                    btn_Exit_Click(null, null);
                }
            }
        }



        /// <summary>
        /// Sends four 64-byte requests for a 2 × 2 grid of positions (X 0 and 80, Y 0 and 60) with
        /// a different header from the tile fetches. For each request it reads reports, counting 60
        /// bytes per matching report across rows 80 wide. It does not flush before writing, and it
        /// keeps no pixel data.
        /// </summary>
        private void PreLoadPreviewFullShrunkImage()
        {
            UInt32 NumberOfBytesRead = 0;
            Int32 NumberOfBytesReceived = 0;

            byte[] OutputReport = new byte[64];
            byte[] InputReport = new byte[64];
            Bitmap fullShrunkImage = new Bitmap(640, 480, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            Win32Api.OVERLAPPED HIDOverlapped = new Win32Api.OVERLAPPED();
            HIDOverlapped.Offset = 0;
            HIDOverlapped.OffsetHigh = 0;
            for (CursorY = 0; CursorY < 120; CursorY = CursorY + 60)
            {
                for (CursorX = 0; CursorX < 160; CursorX = CursorX + 16 * 5)
                {
                    OutputReport[0] = (byte)0x04;
                    // Byte 1 depends on shutteropen and byte 4 on the AE check box.
                    OutputReport[1] = shutteropen ? (byte)0x07 : (byte)0x03;
                    OutputReport[2] = (byte)0xFF;
                    OutputReport[3] = (byte)0x03;
                    OutputReport[4] = fullpreviewDialog.AEcheckBox.Checked ? (byte)0x01 : (byte)0x02;
                    // Only the low 8 bits of the exposure are sent, so 300 becomes 300 & 0xFF =
                    // 44.
                    OutputReport[5] = (byte)(Decimal.ToInt32(numeric_exposure.Value) & 0xFF);
                    OutputReport[6] = (byte)(0);
                    // Position bytes are (coordinate − 4) >> 2 for both X and Y, and byte 8 always
                    // has its top bit set. For X = 80 byte 7 is 19. For Y = 60 byte 8 is 14 | 0x80
                    // = 0x8E. At 0 both become 0xFF, since −4 >> 2 is −1.
                    OutputReport[7] = (byte)(Decimal.ToInt32((CursorX - 4) >> 2) & 0xFF);
                    OutputReport[8] = (byte)(Decimal.ToInt32(((CursorY - 4) >> 2) & 0x7F | 0x80));

                    int j;
                    // Clears bytes 9 to 63 so no data from the previous request is resent.
                    for (j = 9; j < 64; j++)
                        OutputReport[j] = 0;

                    Win32Api.WriteFile(OpenHIDHandle, OutputReport, 64, out NumberOfBytesRead, IntPtr.Zero);

                    Int32 i = 0;
                    Int32 ii = 0;
                    Int32 PacketNo = 0;

                    // Ends only after 80 reports whose first byte is 0x04 or on a failed read;
                    // reports with any other first byte are skipped without counting.
                    while (PacketNo < 80)
                    {
                        if (!Win32Api.ReadFile(OpenHIDHandle, InputReport, 64, out NumberOfBytesReceived, ref HIDOverlapped))
                        {
                            break;
                        }
                        if (InputReport[0] == 0x04)
                        {
                            PacketNo++;
                            // 80 reports × 60 bytes = 4800 positions, which with i wrapping at 80
                            // leaves ii at 60: an 80 × 60 block, matching the step sizes of the
                            // two outer loops.
                            for (j = 1; j <= 60; j++)
                            {
                                i++;
                                if (i == 80)
                                {
                                    i = 0;
                                    ii++;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fetches a single 64×64 tile at (64 × offsetx, 64 × offsety), shows the otherwise black
        /// 1280×720 frame in pictureBox1, and shows that tile enlarged by picSizeChangedNoSmooth
        /// with factor 3.0 in pictureBox2. For offsetx 3 and offsety 2, the tile starts at X 192, Y
        /// 128.
        /// </summary>
        unsafe private void LoadQuickPreviewFullShrunkImage(int offsetx,int offsety)
        {
            UInt32 NumberOfBytesRead = 0;
            Int32 NumberOfBytesReceived = 0;

            byte[] OutputReport = new byte[65];
            byte[] InputReport = new byte[65];
            byte[,] full = new byte[768, 1280];
            Bitmap fullShrunkImage = new Bitmap(1280, 720, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            // For this rectangle to fit the 1280×720 bitmap, offsetx must be 0 to 19 and offsety 0
            // to 10; otherwise Clone or the grid index throws, and the catch path runs.
            Rectangle cloneRect = new Rectangle(64*offsetx,64*offsety, 64, 64);
            Bitmap cloneBitmap = new Bitmap(2, 2);
            Boolean ret = false;

            Win32Api.OVERLAPPED HIDOverlapped = new Win32Api.OVERLAPPED();
            HIDOverlapped.Offset = 0;
            HIDOverlapped.OffsetHigh = 0;

            try
            {
                //USB傳輸，將圖片抓完存起來，顯示8bit
                for (CursorY = 64 * offsety; CursorY < 64 * (offsety+1); CursorY += 64)
                {
                    // With a step of 64 over a 64-wide range, each loop runs exactly once, so one
                    // tile is requested.
                    for (CursorX = 64 * offsetx; CursorX < 64 * (offsetx+1); CursorX += 64)
                    {
                        OutputReport[0] = 0x00;
                        OutputReport[1] = 0x04;
                        OutputReport[2] = 0x01;
                        OutputReport[3] = 0x02;
                        // The same number-box value as LoadPreviewFullShrunkImage2, with the same
                        // conversion rule.
                        OutputReport[4] = (byte)fullpreviewDialog.numericPreviewUpDown.Value;
                        OutputReport[5] = (byte)(CursorX & 0xFF);
                        OutputReport[6] = (byte)((CursorX >> 8) & 0xFF);
                        OutputReport[7] = (byte)(CursorY & 0xFF);
                        OutputReport[8] = (byte)((CursorY >> 8) & 0xFF);

                        Win32Api.HidD_FlushQueue(OpenHIDHandle);
                        ret = Win32Api.WriteFile(OpenHIDHandle, OutputReport, 65, out NumberOfBytesRead, IntPtr.Zero);

                        Int32 i = 0;
                        Int32 j = 0;
                        Int32 PacketNo = 0;
                        while (PacketNo <= 68)
                        {
                            Thread.Sleep(0);
                            ret = Win32Api.ReadFile(OpenHIDHandle, InputReport, OpenCapabilities.InputReportByteLength, out NumberOfBytesReceived, ref HIDOverlapped);
                            if (InputReport[1] != 0x04 || !ret || InputReport[4] != PacketNo)
                            {
                                break;
                            }
                            PacketNo++;
                            if (PacketNo == 69)
                            {
                                for (int m = 5; m <= 5 + 15; m++)
                                {
                                    // No row is blacked out here; every received byte is stored.
                                    full[j + CursorY, i + CursorX] = InputReport[m];
                                    i++;
                                    if (i == 64)
                                    {
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                for (int m = 5; m <= 64; m++)
                                {
                                    full[j + CursorY, i + CursorX] = InputReport[m];
                                    i++;
                                    if (i == 64)
                                    {
                                        i = 0;
                                        j++;
                                    }
                                }
                            }
                            
                        }
                    }
                }

                System.Drawing.Imaging.BitmapData data = fullShrunkImage.LockBits(new Rectangle(0, 0, fullShrunkImage.Width, fullShrunkImage.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, fullShrunkImage.PixelFormat);
                // Pointer to image data
                byte* dataPtr = (byte*)data.Scan0;
                //get stride by subtracting width from raw length(stride)
                int NNstride = data.Stride - fullShrunkImage.Width * 3;
                //set y coordinate of point
                for (CursorY = 0; CursorY < 720; CursorY++)
                {
                    //set x coordinate of point
                    for (CursorX = 0; CursorX < 1280; CursorX++)
                    {
                        byte temp = full[CursorY, CursorX];
                        //setting all 3 channels with pixel value
                        dataPtr[0] = dataPtr[1] = dataPtr[2] = temp;
                        //skip 3 positions to move on next colored point
                        dataPtr += 3;
                    }
                    //plug stride value to get on to next point
                    dataPtr += NNstride;
                }
                fullShrunkImage.UnlockBits(data);
                // Every pixel outside the fetched tile is 0, because the grid is newly allocated
                // on each call.
                fullpreviewDialog.pictureBox1.Image = fullShrunkImage;
                cloneBitmap = fullShrunkImage.Clone(cloneRect, System.Drawing.Imaging.PixelFormat.Undefined);
                // FinalSource keeps the scaled tile after the method returns.
                FinalSource = picSizeChangedNoSmooth(cloneBitmap, 3.0);
                fullpreviewDialog.pictureBox2.Image = FinalSource;

                fullpreviewDialog.pictureBox2.Refresh();
                fullpreviewDialog.pictureBox1.Refresh();
            }
            catch (Exception)
            {
                fullpreviewDialog.WindowState = FormWindowState.Minimized;
                UpdatePhotoCalibration(false);
                SaveSettingToDevice();
                DialogResult temp = MainForm.UserResetBoxFail("Info.", USBErrorStr, OKStr, CancelStr, false,
                    Language);

                if (temp == DialogResult.OK)
                {
                    btn_Exit_Click(null, null);
                }
            }

        }

        /// <summary>
        /// When at least one entry is listed in VID_List, selects the first, reopens the HID device
        /// through ListForHidDevice, and writes one report. It has no error handling.
        /// </summary>
        private void StopLoadImage()
        {
            if (VID_List.Items.Count > 0)
            {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, 0xC0000000, 0x03, false, false, 1);
                UInt32 NumberOfBytesRead = 0;

                byte[] OutputReport = new byte[65];
                Win32Api.OVERLAPPED HIDOverlapped = new Win32Api.OVERLAPPED();
                HIDOverlapped.Offset = 0;
                HIDOverlapped.OffsetHigh = 0;
                OutputReport[0] = 0x00;
                OutputReport[1] = 0x04;
                // Same header bytes 0, 1 and 3 as the tile requests, but byte 2 is 0x00 instead of
                // 0x01, and no coordinates are set, so bytes 4 to 64 are 0.
                OutputReport[2] = 0x00;
                OutputReport[3] = 0x02;

                Win32Api.WriteFile(OpenHIDHandle, OutputReport, 65, out NumberOfBytesRead, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Combines m_OFF_Bitmap and m_ON_Bitmap into m_ALL_Bitmap. Each pixel comes from whichever
        /// source has the larger green channel, ties going to the OFF image. For example, OFF G =
        /// 120 against ON G = 200 takes the ON pixel. The merged image is then shown in
        /// pictureBox1.
        /// </summary>
        unsafe private void LoadMaskImageALLSP12()
        {
            try
            {
                // Rows stop at the shortest of the three bitmaps, but columns are fixed at 1280,
                // so each bitmap must be at least 1280 wide or GetPixel/SetPixel throws.
                for (CursorY = 0; CursorY < Math.Min(m_ALL_Bitmap.Height, Math.Min(m_OFF_Bitmap.Height, m_ON_Bitmap.Height)); CursorY++)
                {
                    for (CursorX = 0; CursorX < 1280; CursorX++)
                    {
                        Color temp;
                        Color offpic = m_OFF_Bitmap.GetPixel(CursorX, CursorY);
                        Color onpic = m_ON_Bitmap.GetPixel(CursorX, CursorY);
                        // Only green is compared; red and blue come along with the chosen pixel.
                        if (offpic.G >= onpic.G)
                            temp = m_OFF_Bitmap.GetPixel(CursorX, CursorY);
                        else
                            temp = m_ON_Bitmap.GetPixel(CursorX, CursorY);
                        m_ALL_Bitmap.SetPixel(CursorX, CursorY, temp);
                    }
                }
                // Shows the same object that later merges write into.
                fullpreviewDialog.pictureBox1.Image = m_ALL_Bitmap;
                fullpreviewDialog.pictureBox1.Refresh();
            }
            catch (Exception)
            {
                // Any exception here, including a null bitmap or a pixel out of range, shows this
                // message and calls Exit_Click.
                MainForm.UserResetBoxFail("Info.", "No USB video devices found.", OKStr, CancelStr, false, Language);
                Exit_Click(null, null);
            }
        }
    }
}
