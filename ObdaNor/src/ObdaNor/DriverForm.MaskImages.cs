/*
 * Reads grayscale images from a camera device over a HID link, merges two such images, and checks
 * captured frames by their brightness histogram. The four LoadMaskImage OFF and ON methods request
 * the picture one 64 by 64 tile at a time, check each reply report's echo byte and sequence
 * number, and rebuild the picture into m_OFF_Bitmap or m_ON_Bitmap. The two ALL methods merge two
 * images pixel by pixel, keeping the brighter green sample, into m_ALL_Bitmap. The Draw_Histogram
 * overloads count the channel-averaged gray levels, return the most frequent level through
 * maxHistogram, and can draw the histogram into a picture box. CheckMaskImage and
 * CheckDigitalGainImage use those counts to flag a failure when a 256 by 256 crop of a frame has
 * its most frequent level below a threshold. CursorX, CursorY and y2 are form fields used as loop
 * counters, so every capture loop changes shared state, and LoadMaskImageALL needs both OFF and ON
 * images loaded before it runs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using WindowsFormsUI;
using System.Threading;
using AForge.Video;
using AForge.Video.DirectShow;
using AForge.Controls;
using System.IO;

namespace ObdaNor
{
    public partial class DriverForm : Form
    {
        /// <summary>
        /// Merges two 24bpp images into a new gray image of pic1's size. For each pixel, the larger
        /// of the two green bytes goes into all three channels of the output, which becomes
        /// m_ALL_Bitmap and the installation preview. The loops walk pic1's dimensions, so pic2
        /// must be at least as large or the pointers run past its locked data.
        /// </summary>
        private unsafe void LoadMaskImageALLSP12New(Bitmap pic1, Bitmap pic2)
        {


            Bitmap bitmap1 = pic1;
            Bitmap bitmap2 = pic2;
            // The 1280 by 480 fallback is only built when pic1 is null, and in that case nothing
            // is merged into it.
            Bitmap bitmap3 = (pic1 != null) ? new Bitmap(pic1.Width, pic1.Height) : new Bitmap(1280, 480);
            try
            {
                // With either input missing, m_ALL_Bitmap keeps its previous value and is still
                // shown below.
                if ((pic1 != null) && (pic2 != null))
                {
                    //鎖定點陣圖的特定區域到系統記憶體中以便進行讀/寫操作。
                    BitmapData LUTdata = bitmap1.LockBits(new Rectangle(0, 0, bitmap1.Width, bitmap1.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                    // Locking a bitmap in a 24bpp format converts its pixels for the scan if it is
                    // stored in another format, so the pointer arithmetic below can assume three
                    // bytes per pixel.
                    BitmapData LUTfdata = bitmap2.LockBits(new Rectangle(0, 0, bitmap2.Width, bitmap2.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                    BitmapData transLUTData = bitmap3.LockBits(new Rectangle(0, 0, bitmap3.Width, bitmap3.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                    //Lock the picture to read or write the region
                    byte* ptrLUTData = (byte*)(void*)LUTdata.Scan0;
                    // Stride is the row length rounded up to a multiple of four bytes, so nOffset
                    // is the padding at each row end; a width of 1280 gives 3840 bytes and no
                    // padding, while a width of 753 gives 2259 bytes, stride 2260 and an offset of
                    // 1.
                    int nOffset = LUTdata.Stride - bitmap1.Width * 3;

                    byte* ptrLUTfData = (byte*)(void*)LUTfdata.Scan0;
                    // Same padding for pic2, which can differ from pic1's if the widths differ.
                    int nfOffset = LUTfdata.Stride - bitmap2.Width * 3;

                    byte* ptrTransData = (byte*)(void*)transLUTData.Scan0;
                    // Output padding; the output has pic1's width, so this matches nOffset.
                    int nTransOffset = transLUTData.Stride - bitmap3.Width * 3;

                    // Rows and columns come from pic1's locked data, and the output was made the
                    // same size.
                    for (int y = 0; y < LUTdata.Height; ++y)
                    {
                        for (int x = 0; x < LUTdata.Width; ++x)
                        {
                            // Offset 1 within a locked 24bpp pixel is green, since the bytes run
                            // blue, green, red; on a tie pic2's value is used.
                            if (*(ptrLUTData + 1) > *(ptrLUTfData + 1))
                                *ptrTransData++ = *ptrTransData++ = *ptrTransData++ = *(ptrLUTData + 1);       // G 
                            else
                                *ptrTransData++ = *ptrTransData++ = *ptrTransData++ = *(ptrLUTfData + 1);       // B
                            // Both input pointers move one whole pixel here, while the output
                            // pointer has already moved three bytes through the chained writes.
                            ptrLUTData += 3;
                            ptrLUTfData += 3;

                        }
                        // Skipping each row's padding keeps all three pointers at the start of the
                        // next row.
                        ptrLUTData += nOffset;
                        ptrLUTfData += nfOffset;
                        ptrTransData += nTransOffset;

                    }

                    // Unlocking writes any converted data back and must happen before the bitmaps
                    // are drawn or stored.
                    bitmap1.UnlockBits(LUTdata);
                    bitmap2.UnlockBits(LUTfdata);
                    bitmap3.UnlockBits(transLUTData);
                    // The output object itself is stored; pic1 and pic2 stay with the caller.
                    m_ALL_Bitmap = bitmap3;
                }

                // Shows whatever m_ALL_Bitmap now holds, which is the previous result when an
                // input was null.
                installationDialg.picturePreviewBox.Image = m_ALL_Bitmap;

            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Merges m_OFF_Bitmap and m_ON_Bitmap for a 752 by 480 frame using GetPixel and SetPixel.
        /// Each pixel takes the whole color of whichever source has the greater green, with ties
        /// going to OFF, and is written into m_ALL_Bitmap, which must already exist and be at least
        /// 752 by 480. Both sources are disposed at the end, so LoadMaskImageOFF and
        /// LoadMaskImageON must run again before another call.
        /// </summary>
        private void LoadMaskImageALL()
        {
            // CursorY and CursorX are form fields, so after this loop they hold 480 and 752.
            for (CursorY = 0; CursorY < 480; CursorY++)
            {
                for (CursorX = 0; CursorX < 752; CursorX++)
                {
                    Color TempColor;
                    Color cOff = m_OFF_Bitmap.GetPixel(CursorX, CursorY); ;
                    if (cOff.G >= m_ON_Bitmap.GetPixel(CursorX, CursorY).G)
                        TempColor = m_OFF_Bitmap.GetPixel(CursorX, CursorY);
                    else
                        TempColor = m_ON_Bitmap.GetPixel(CursorX, CursorY);
                    m_ALL_Bitmap.SetPixel(CursorX, CursorY, TempColor);
                }
            }
            // Refresh repaints the box at once instead of waiting for the next paint message.
            fullpreviewDialog.pictureBox1.Image = m_ALL_Bitmap;
            fullpreviewDialog.pictureBox1.Refresh();
            // The merged image got its pixels through SetPixel, so it stays valid after the
            // sources are disposed.
            m_OFF_Bitmap.Dispose();
            m_ON_Bitmap.Dispose();
        }


        /// <summary>
        /// Reads a 1280-wide grayscale image from the device, one 64 by 64 tile per request, with
        /// tiles covering rows 256 to 767 and columns 0 to 1279: 20 columns times 8 rows, 160
        /// requests. The samples are copied into a 1280 by 720 24bpp image stored in m_OFF_Bitmap.
        /// Rows 0 to 255 come out black, and rows 720 to 767 are read but not copied.
        /// </summary>
        private unsafe void LoadMaskImageOFFSP12()
        {

            int read_length;
            UInt32 write_length;
            Byte[] write_buffer = new Byte[65];
            Byte[] Read_buff = new Byte[65];
            int byte_count, z, i;

            Bitmap bitmap1 = new Bitmap(1280, 720, PixelFormat.Format24bppRgb);
            // Raw samples indexed [row, column]; its 768 rows hold the last tile row, which ends
            // at 767, and samples of tiles cut short stay zero, which shows as black.
            byte[,] test = new byte[768, 1280];
            Rectangle rect = new Rectangle(0, 0, 1280, 720);
            bool boolType;
            // One OVERLAPPED with zero offsets is passed by reference to every ReadFile below.
            Win32Api.OVERLAPPED ovlCheckForDataRead = new Win32Api.OVERLAPPED();
            ovlCheckForDataRead.Offset = 0;
            ovlCheckForDataRead.OffsetHigh = 0;

            Graphics graph = Graphics.FromImage(bitmap1);

            graph.Clear(Color.Black);
            graph.Dispose();

            try
            {
                // Tile origins run over rows 256, 320 up to 704 and columns 0, 64 up to 1216.
                for (CursorY = 256; CursorY < 768; CursorY += 64)
                {
                    for (CursorX = 0; CursorX < 1280; CursorX += 64)
                    {
                        /****************MT9V136_Command_Protocol-砙2010.05.28************/
                        write_buffer[0] = 0x00;     // 0x00
                        write_buffer[1] = 0x04;     // "4" request 
                        write_buffer[2] = 1;        //  int=1;  /*P1 --Transfer Mode: 1- 8 bit transfer; 2-讗bit burst ?*/
                        write_buffer[3] = 2;        // int=2;  /*P2 --I2C Address: 1-Isp0's address(0x20/0x26);2- Sensor's adrress(0x90/0xba)*/
                        // Byte 4 comes from the preview dialog's numeric control; converting a
                        // decimal outside 0 to 255 to byte throws, which lands in the catch below.
                        write_buffer[4] = (byte)fullpreviewDialog.numericPreviewUpDown.Value;

                        // Each tile origin goes out as two little-endian bytes; for example,
                        // CursorX 1216 is sent as 0xC0 then 0x04, and CursorY 704 as 0xC0 then
                        // 0x02.
                        write_buffer[5] = (byte)(CursorX & 0xFF);
                        write_buffer[6] = (byte)((CursorX >> 8) & 0xFF);
                        write_buffer[7] = (byte)(CursorY & 0xFF);
                        write_buffer[8] = (byte)((CursorY >> 8) & 0xFF);
                        // Flushing before each request discards leftover input reports, so the
                        // first report read belongs to this tile.
                        Win32Api.HidD_FlushQueue(OpenHIDHandle);
                        // The first byte of a HID output report is its report ID; all 65 bytes of
                        // the buffer are written.
                        boolType = Win32Api.WriteFile(OpenHIDHandle, write_buffer, 65, out write_length, IntPtr.Zero);
                        byte_count = 0;
                        z = 0;
                        i = 0;

                        // A tile comes as up to 69 reports: 68 carry 60 samples each, at positions
                        // 5 to 64, and the last carries 16, at positions 5 to 20; 68 × 60 + 16 =
                        // 4096 = 64 × 64.
                        while (i < 69)
                        {
                            // Reads one input report, of the length the device's capabilities
                            // give.
                            boolType = Win32Api.ReadFile(OpenHIDHandle, Read_buff, OpenCapabilities.InputReportByteLength,
                                                      out read_length, ref ovlCheckForDataRead);
                            // A failed read reports the USB error first, then the check below
                            // leaves this tile's loop.
                            if (!boolType)
                                ShowUsbErrorAndReload();
                            // Byte 1 must echo request code 4, or reading this tile stops.
                            if (Read_buff[1] != 4 || !boolType)
                                break;
                            // Byte 4 is the report's sequence number within the tile; on a gap the
                            // tile stops and its remaining samples stay zero.
                            if (Read_buff[4] != i)
                                break;
                            i++;

                            if (i != 69)
                            {
                                // Samples fill the tile row by row: byte_count is the column
                                // inside the tile and z the row. The first report fills columns 0
                                // to 59 of row 0, and the second fills columns 60 to 63 of row 0
                                // and then 0 to 55 of row 1.
                                for (int j = 5; j <= 0x40; j++)
                                {
                                    test[z + CursorY, byte_count + CursorX] = Read_buff[j];
                                    byte_count++;
                                    if (byte_count == 0x40)
                                    {
                                        byte_count = 0;
                                        z++;
                                    }

                                }
                            }
                            else
                            {
                                // By the last report, 4080 samples have filled rows 0 to 62 and 48
                                // columns of row 63, so these 16 complete columns 48 to 63. When
                                // byte_count reaches 64 the loop stops without starting a row 64
                                // that would lie outside the tile.
                                for (int j = 5; j <= 20; j++)
                                {
                                    test[z + CursorY, byte_count + CursorX] = Read_buff[j];
                                    byte_count++;

                                    if (byte_count == 0x40)
                                        break;
                                }
                                break;
                            }


                        }//end while

                    }
                }

                // The work bitmap is locked so gray samples can be written straight into memory.
                BitmapData data = bitmap1.LockBits(new System.Drawing.Rectangle(0, 0,
                                                                                bitmap1.Width,
                                                                                bitmap1.Height),
                                                                                ImageLockMode.ReadWrite,
                                                                                PixelFormat.Format24bppRgb);

                //Lock the picture to read or write the region
                //鎖定點陣圖的特定區域到系統記憶體中以便進行讀/寫操作。
                byte* ptrData = (byte*)(void*)data.Scan0;

                // 1280 × 3 = 3840 is already a multiple of four, so this offset comes to zero for
                // this width.
                int nOffset = data.Stride - bitmap1.Width * 3;
                byte temp;

                // y2 and CursorX are form fields reused as counters; rows 0 to 719 of test are
                // copied, each sample going into blue, green and red alike.
                for (y2 = 0; y2 < 720; y2++)
                {
                    for (CursorX = 0; CursorX < 1280; CursorX++)
                    {

                        temp = test[y2, CursorX];
                        *ptrData++ = *ptrData++ = *ptrData++ = temp;
                    }

                    ptrData += nOffset;

                }

                bitmap1.UnlockBits(data);

                // Only reached when every tile was processed without an exception, so a partial
                // image never replaces m_OFF_Bitmap.
                m_OFF_Bitmap = bitmap1;

            }

            catch (Exception ex)
            {
                // On any exception, photo calibration is updated with false and the settings are
                // sent to the device before the user is asked; choosing OK closes through the exit
                // button handler.
                UpdatePhotoCalibration(false);
                SaveSettingToDevice();
                DialogResult mDialogResult = MainForm.UserResetBoxFail("Info.", USBErrorStr,
                                                           OKStr,
                                                           CancelStr,
                                                           false,
                                                           Language);

                if (mDialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    btn_Exit_Click(null, null);
                }


            }


        }
        /// <summary>
        /// Same tile protocol for a 752 by 480 image: tile origins cover 768 by 512, which is 12
        /// columns times 8 rows, 96 requests. Each sample becomes an opaque gray pixel set with
        /// SetPixel, and the result is cropped into m_OFF_Bitmap. Unlike the SP12 versions, the
        /// input queue is flushed only after a sequence gap, not before each request.
        /// </summary>
        private void LoadMaskImageOFF()
        {

            int read_length;
            UInt32 write_length;
            Byte[] write_buffer = new Byte[65];
            Byte[] Read_buff = new Byte[65];
            int byte_count, z, i;
            Color Colo;

            // 768 and 512 are exact multiples of 64, so every tile fits inside the work bitmap
            // before the crop to rect.
            Bitmap bitmap1 = new Bitmap(768, 512, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Rectangle rect = new Rectangle(0, 0, 752, 480);
            bool boolType;

            Win32Api.OVERLAPPED ovlCheckForDataRead = new Win32Api.OVERLAPPED();
            ovlCheckForDataRead.Offset = 0;
            ovlCheckForDataRead.OffsetHigh = 0;


            try
            {
                for (CursorY = 0; CursorY < 512; CursorY += 64)
                {
                    for (CursorX = 0; CursorX < 768; CursorX += 64)
                    {
                        /****************MT9V136_Command_Protocol-砙2010.05.28************/
                        write_buffer[0] = 0x00;     // 0x00
                        write_buffer[1] = 0x04;     // "4" request 
                        write_buffer[2] = 1;        //  int=1;  /*P1 --Transfer Mode: 1- 8 bit transfer; 2-讗bit burst ?*/
                        write_buffer[3] = 2;        // int=2;  /*P2 --I2C Address: 1-Isp0's address(0x20/0x26);2- Sensor's adrress(0x90/0xba)*/
                        write_buffer[4] = (byte)fullpreviewDialog.numericPreviewUpDown.Value;

                        write_buffer[5] = (byte)(CursorX & 0xFF);
                        write_buffer[6] = (byte)((CursorX >> 8) & 0xFF);
                        write_buffer[7] = (byte)(CursorY & 0xFF);
                        write_buffer[8] = (byte)((CursorY >> 8) & 0xFF);
                        // Here the request goes out without flushing first, so any report left
                        // queued from a broken tile would be read as this tile's first reply.
                        Win32Api.WriteFile(OpenHIDHandle, write_buffer, 65, out write_length, IntPtr.Zero);
                        byte_count = 0;
                        z = 0;
                        i = 0;

                        while (i < 69)
                        {
                            boolType = Win32Api.ReadFile(OpenHIDHandle, Read_buff, OpenCapabilities.InputReportByteLength,
                                                      out read_length, ref ovlCheckForDataRead);
                            if (!boolType)
                                ShowUsbErrorAndReload();
                            if (Read_buff[1] != 4 || !boolType)
                                break;
                            // On a sequence gap the queue is flushed so the rest of the broken
                            // tile's reports are not taken as the next tile's replies.
                            if (Read_buff[4] != i)
                            {
                                Win32Api.HidD_FlushQueue(OpenHIDHandle);

                                break;
                            }
                            i++;

                            if (i != 69)
                            {
                                for (int j = 5; j <= 0x40; j++)
                                {
                                    // The same sample goes into red, green and blue with full
                                    // alpha, so the pixel is opaque gray.
                                    Colo = Color.FromArgb(255, Read_buff[j], Read_buff[j], Read_buff[j]);
                                    // Pixel position is the tile origin plus byte_count as column
                                    // and z as row.
                                    bitmap1.SetPixel(byte_count + CursorX, z + CursorY, Colo);
                                    byte_count++;
                                    if (byte_count == 0x40)
                                    {
                                        byte_count = 0;
                                        z++;
                                    }

                                }
                            }
                            else
                            {
                                // Last report of the tile: its 16 samples finish row 63, the same
                                // as in the SP12 reader.
                                for (int j = 5; j <= 20; j++)
                                {
                                    Colo = Color.FromArgb(255, Read_buff[j], Read_buff[j], Read_buff[j]);
                                    bitmap1.SetPixel(byte_count + CursorX, z + CursorY, Colo);
                                    byte_count++;

                                    if (byte_count == 0x40)
                                        break;
                                }
                                break;
                            }

                        }//end while

                    }
                }


                // Clone copies the top-left 752 by 480 pixels into a new bitmap, so the oversized
                // work bitmap can be disposed.
                m_OFF_Bitmap = bitmap1.Clone(rect, System.Drawing.Imaging.PixelFormat.DontCare);
                bitmap1.Dispose();


            }



            catch (Exception ex)
            {
                // Any failure only shows a message, and m_OFF_Bitmap keeps its previous value.
                MessageBox.Show("Auto Mask Error");

            }

        }

        /// <summary>
        /// Same capture as LoadMaskImageOFF but stores the result in m_ON_Bitmap; both must keep
        /// the same size and layout because LoadMaskImageALL compares them pixel by pixel.
        /// </summary>
        private void LoadMaskImageON()
        {

            int read_length;
            UInt32 write_length;
            Byte[] write_buffer = new Byte[65];
            Byte[] Read_buff = new Byte[65];
            int byte_count, z, i;
            Color Colo;

            Bitmap bitmap1 = new Bitmap(768, 512, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Rectangle rect = new Rectangle(0, 0, 752, 480);
            bool boolType;
            Win32Api.OVERLAPPED ovlCheckForDataRead = new Win32Api.OVERLAPPED();
            ovlCheckForDataRead.Offset = 0;
            ovlCheckForDataRead.OffsetHigh = 0;



            try
            {
                for (CursorY = 0; CursorY < 512; CursorY += 64)
                {
                    for (CursorX = 0; CursorX < 768; CursorX += 64)
                    {
                        /****************MT9V136_Command_Protocol-砙2010.05.28************/
                        write_buffer[0] = 0x00;     // 0x00
                        write_buffer[1] = 0x04;     // "4" request 
                        write_buffer[2] = 1;        //  int=1;  /*P1 --Transfer Mode: 1- 8 bit transfer; 2-讗bit burst ?*/
                        write_buffer[3] = 2;        // int=2;  /*P2 --I2C Address: 1-Isp0's address(0x20/0x26);2- Sensor's adrress(0x90/0xba)*/
                        write_buffer[4] = (byte)fullpreviewDialog.numericPreviewUpDown.Value;
                        write_buffer[5] = (byte)(CursorX & 0xFF);
                        write_buffer[6] = (byte)((CursorX >> 8) & 0xFF);
                        write_buffer[7] = (byte)(CursorY & 0xFF);
                        write_buffer[8] = (byte)((CursorY >> 8) & 0xFF);
                        // Like the OFF reader, no flush happens before the request and the write
                        // result is not checked.
                        Win32Api.WriteFile(OpenHIDHandle, write_buffer, 65, out write_length, IntPtr.Zero);
                        byte_count = 0;
                        z = 0;
                        i = 0;

                        while (i < 69)
                        {
                            boolType = Win32Api.ReadFile(OpenHIDHandle, Read_buff, OpenCapabilities.InputReportByteLength,
                                                      out read_length, ref ovlCheckForDataRead);
                            if (!boolType)
                                ShowUsbErrorAndReload();
                            if (Read_buff[1] != 4 || !boolType)
                                break;
                            // A sequence gap flushes the queue and ends this tile, leaving its
                            // unread pixels as they were in the work bitmap.
                            if (Read_buff[4] != i)
                            {
                                Win32Api.HidD_FlushQueue(OpenHIDHandle);
                                break;
                            }
                            i++;

                            if (i != 69)
                            {
                                for (int j = 5; j <= 0x40; j++)
                                {
                                    Colo = Color.FromArgb(255, Read_buff[j], Read_buff[j], Read_buff[j]);
                                    bitmap1.SetPixel(byte_count + CursorX, z + CursorY, Colo);
                                    byte_count++;
                                    if (byte_count == 0x40)
                                    {
                                        byte_count = 0;
                                        z++;
                                    }

                                }
                            }
                            else
                            {
                                for (int j = 5; j <= 20; j++)
                                {
                                    Colo = Color.FromArgb(255, Read_buff[j], Read_buff[j], Read_buff[j]);
                                    bitmap1.SetPixel(byte_count + CursorX, z + CursorY, Colo);
                                    byte_count++;

                                    if (byte_count == 0x40)
                                        break;
                                }
                                break;
                            }

                        }//end while

                    }
                }


                // The 752 by 480 crop becomes m_ON_Bitmap, and the work bitmap is disposed.
                m_ON_Bitmap = bitmap1.Clone(rect, System.Drawing.Imaging.PixelFormat.DontCare);
                bitmap1.Dispose();

            }
            catch (Exception ex)
            {
                // Failure shows only a message, and m_ON_Bitmap stays unchanged.
                MessageBox.Show("Auto Mask Error");

            }

        }


        /// <summary>
        /// Same capture as LoadMaskImageOFFSP12, covering rows 256 to 767 of 1280 columns and
        /// keeping the first 720 rows, but the result goes into m_ON_Bitmap and the write result is
        /// not kept.
        /// </summary>
        private unsafe void LoadMaskImageONSP12()
        {

            int read_length;
            UInt32 write_length;
            Byte[] write_buffer = new Byte[65];
            Byte[] Read_buff = new Byte[65];
            int byte_count, z, i;

            Bitmap bitmap1 = new Bitmap(1280, 720, PixelFormat.Format24bppRgb);
            // Rows 0 to 255 are never filled by the tile loop, so they stay zero and come out
            // black in the result.
            byte[,] test = new byte[768, 1280];
            Rectangle rect = new Rectangle(0, 0, 1280, 720);
            bool boolType;

            Win32Api.OVERLAPPED ovlCheckForDataRead = new Win32Api.OVERLAPPED();
            ovlCheckForDataRead.Offset = 0;
            ovlCheckForDataRead.OffsetHigh = 0;

            Graphics graph = Graphics.FromImage(bitmap1);
            graph.Clear(Color.Black);
            graph.Dispose();

            try
            {
                for (CursorY = 256; CursorY < 768; CursorY += 64)
                {
                    for (CursorX = 0; CursorX < 1280; CursorX += 64)
                    {
                        /****************MT9V136_Command_Protocol-砙2010.05.28************/
                        write_buffer[0] = 0x00;     // 0x00
                        write_buffer[1] = 0x04;     // "4" request 
                        write_buffer[2] = 1;        //  int=1;  /*P1 --Transfer Mode: 1- 8 bit transfer; 2-讗bit burst ?*/
                        write_buffer[3] = 2;        // int=2;  /*P2 --I2C Address: 1-Isp0's address(0x20/0x26);2- Sensor's adrress(0x90/0xba)*/
                        write_buffer[4] = (byte)fullpreviewDialog.numericPreviewUpDown.Value;

                        write_buffer[5] = (byte)(CursorX & 0xFF);
                        write_buffer[6] = (byte)((CursorX >> 8) & 0xFF);
                        write_buffer[7] = (byte)(CursorY & 0xFF);
                        write_buffer[8] = (byte)((CursorY >> 8) & 0xFF);
                        // Stale reports are flushed before each request, so the sequence check
                        // below starts from this tile's first reply.
                        Win32Api.HidD_FlushQueue(OpenHIDHandle);
                        Win32Api.WriteFile(OpenHIDHandle, write_buffer, 65, out write_length, IntPtr.Zero);
                        byte_count = 0;
                        z = 0;
                        i = 0;

                        while (i < 69)
                        {
                            boolType = Win32Api.ReadFile(OpenHIDHandle, Read_buff, OpenCapabilities.InputReportByteLength,
                                                      out read_length, ref ovlCheckForDataRead);
                            if (!boolType)
                                ShowUsbErrorAndReload();
                            if (Read_buff[1] != 4 || !boolType)
                                break;
                            // A sequence gap ends the tile without flushing; the flush before the
                            // next request clears what is left.
                            if (Read_buff[4] != i)
                                break;
                            i++;

                            if (i != 69)
                            {
                                for (int j = 5; j <= 0x40; j++)
                                {
                                    test[z + CursorY, byte_count + CursorX] = Read_buff[j];
                                    byte_count++;
                                    if (byte_count == 0x40)
                                    {
                                        byte_count = 0;
                                        z++;
                                    }

                                }
                            }
                            else
                            {
                                // The final 16 samples complete row 63 of the tile, and byte_count
                                // reaching 64 stops the copy.
                                for (int j = 5; j <= 20; j++)
                                {
                                    test[z + CursorY, byte_count + CursorX] = Read_buff[j];
                                    byte_count++;

                                    if (byte_count == 0x40)
                                        break;
                                }
                                break;
                            }

                        }//end while

                    }
                }


                BitmapData data = bitmap1.LockBits(new System.Drawing.Rectangle(0, 0,
                                                                                bitmap1.Width,
                                                                                bitmap1.Height),
                                                                                ImageLockMode.ReadWrite,
                                                                                PixelFormat.Format24bppRgb);

                //Lock the picture to read or write the region
                //鎖定點陣圖的特定區域到系統記憶體中以便進行讀/寫操作。
                byte* ptrData = (byte*)(void*)data.Scan0;

                int nOffset = data.Stride - bitmap1.Width * 3;
                byte temp;

                // Copies rows 0 to 719 into the 24bpp image, gray in all three channels, skipping
                // row padding.
                for (y2 = 0; y2 < 720; y2++)
                {
                    for (CursorX = 0; CursorX < 1280; CursorX++)
                    {

                        temp = test[y2, CursorX];
                        *ptrData++ = *ptrData++ = *ptrData++ = temp;
                    }

                    ptrData += nOffset;

                }

                bitmap1.UnlockBits(data);

                // m_ON_Bitmap is only set when all tiles were read without an exception.
                m_ON_Bitmap = bitmap1;
            }

            catch (Exception ex)
            {
                // Same recovery as the OFF reader: calibration flag, device save, then a dialog
                // whose OK choice exits.
                UpdatePhotoCalibration(false);
                SaveSettingToDevice();
                DialogResult mDialogResult = MainForm.UserResetBoxFail("Info.", USBErrorStr,
                                                           OKStr,
                                                           CancelStr,
                                                           false,
                                                           Language);

                if (mDialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    btn_Exit_Click(null, null);
                }

            }

        }

        /// <summary>
        /// Counts pixels per gray level, where gray is the integer mean of blue, green and red, and
        /// returns the most frequent level found by maxHistogram. For example, a pixel (10, 20, 31)
        /// sums to 61 and falls in bin 20. The bitmap is locked read-only in 24bpp, so inputs in
        /// other pixel formats are converted for the scan.
        /// </summary>
        public unsafe int Draw_Histogram(Bitmap pb1)
        {
            Bitmap TempBip;
            TempBip = pb1;
            long[] hist = new long[256];//記錄直方圖資料之陣列

            BitmapData bitmapData = TempBip.LockBits(
                new Rectangle(0, 0, TempBip.Width, TempBip.Height),
                //specifies that the destination bitmap is to be
                //read-only.The remaining values are combined
                //with OR and can be any combination of the
                //values defined by the System.Drawing.Imaging.ImageLockMode enumeration.
                ImageLockMode.ReadOnly,
                //Use the default method. 
                //Gets the System.Drawing.Imaging.PixelFormat
                //of this System.Drawing.Image.
                //(從 System.Drawing.Image 取得 System.Drawing.Imaging.PixelFormat。)
                PixelFormat.Format24bppRgb);

            int scanline = bitmapData.Stride;

            System.IntPtr Scan0 = bitmapData.Scan0;

            int nWidth = TempBip.Width * 3;
            int nOffset = scanline - nWidth;
            int nHeight = TempBip.Height;
            int nPixelWidth = TempBip.Width;


            long nPixel = 0;

            //計算直方圖的高度，也就是資料量最多的顏色個數,以方便等下比例縮放
            long MaxValue = 0;

            //計算圖中的每個點顏色，並記錄個數
            byte* p = (byte*)(void*)Scan0;

            for (int i = 0; i < nHeight; ++i)
            {
                for (int j = 0; j < nPixelWidth; ++j)
                {
                    nPixel = 0;
                    nPixel += *p++;     //B
                    nPixel += *p++;     //G
                    nPixel += *p++;     //R
                    // The largest possible sum is 765, and 765 / 3 = 255, so the bin index always
                    // stays within the 256-entry array.
                    nPixel = (int)nPixel / 3;//各畫素平均值灰階化
                    hist[nPixel]++;//各畫素值個數+1作記錄
                    if (hist[nPixel] > MaxValue)
                        MaxValue = hist[nPixel];
                }
                // Skips the row padding so p starts the next row at its first pixel.
                p += nOffset;
            }

            TempBip.UnlockBits(bitmapData);//解除對點陣圖物件記憶體的鎖定。
            int nax_hist = 0;
            // The mode is the gray level with the highest count, and ties go to the brighter
            // level.
            nax_hist = maxHistogram(hist);
            return nax_hist;
        }

        /// <summary>
        /// Same counting as the single-argument overload. It then draws one vertical line per
        /// column of pb2, scaled so the tallest bin fills the height, marks the mode column in red
        /// with its value, and returns the mode.
        /// </summary>
        public unsafe int Draw_Histogram(Bitmap pb1, ref PictureBox pb2)
        {
            Bitmap TempBip;
            TempBip = pb1;
            long[] hist = new long[256];//記錄直方圖資料之陣列

            BitmapData bitmapData = TempBip.LockBits(
                new Rectangle(0, 0, TempBip.Width, TempBip.Height),
                //specifies that the destination bitmap is to be
                //read-only.The remaining values are combined
                //with OR and can be any combination of the
                //values defined by the System.Drawing.Imaging.ImageLockMode enumeration.
                ImageLockMode.ReadOnly,
                //Use the default method. 
                //Gets the System.Drawing.Imaging.PixelFormat
                //of this System.Drawing.Image.
                //(從 System.Drawing.Image 取得 System.Drawing.Imaging.PixelFormat。)
                PixelFormat.Format24bppRgb);

            int scanline = bitmapData.Stride;

            System.IntPtr Scan0 = bitmapData.Scan0;

            int nWidth = TempBip.Width * 3;
            int nOffset = scanline - nWidth;
            int nHeight = TempBip.Height;
            int nPixelWidth = TempBip.Width;


            long nPixel = 0;

            //計算直方圖的高度，也就是資料量最多的顏色個數,以方便等下比例縮放
            long MaxValue = 0;

            //計算圖中的每個點顏色，並記錄個數
            byte* p = (byte*)(void*)Scan0;

            for (int i = 0; i < nHeight; ++i)
            {
                for (int j = 0; j < nPixelWidth; ++j)
                {
                    nPixel = 0;
                    nPixel += *p++;     //B
                    nPixel += *p++;     //G
                    nPixel += *p++;     //R
                    nPixel = (int)nPixel / 3;//各畫素平均值灰階化
                    hist[nPixel]++;//各畫素值個數+1作記錄
                    if (hist[nPixel] > MaxValue)
                        MaxValue = hist[nPixel];
                }
                p += nOffset;
            }

            TempBip.UnlockBits(bitmapData);//解除對點陣圖物件記憶體的鎖定。

            int nax_hist = 0;
            nax_hist = maxHistogram(hist);


            // Each call draws into a new bitmap the size of pb2, which then replaces pb2's image.
            Bitmap bitmap = new Bitmap(pb2.Width, pb2.Height);
            Graphics grap = Graphics.FromImage(bitmap);
            pb2.BackColor = Color.Black;

            Pen LinePen = new Pen(Color.White, 1);
            Pen LinePen2 = new Pen(Color.Red, 1);
            int X1, X2, Y1, Y2;

            Font f = new Font("Arial", 10);
            SolidBrush s = new SolidBrush(Color.Red);

            // Yzip scales counts to pixels and Xzip spreads levels 0 to 255 across the width. For
            // example, with a height of 100 and a tallest bin of 5000, Yzip is 0.02 and a bin of
            // 2500 is drawn 50 pixels tall.
            double Yzip = (((double)pb2.Height * 1.0) / ((double)MaxValue * 1.0));
            double Xzip = (((double)pb2.Width * 1.0) / (255.0 * 1.0));

            int ybasic = 0;

            for (int i = 0; i <= pb2.Width; i++)
            {
                X1 = i;
                X2 = X1;
                Y1 = pb2.Height;
                // Column i shows bin round(i / Xzip). With a width of 510, Xzip is 2 and column
                // 301 gives 150.5, which Convert.ToInt32 rounds to the even 150. The loop includes
                // column Width, which maps to bin 255.
                ybasic = Convert.ToInt32(hist[Convert.ToInt32((double)i / Xzip)] * Yzip);
                Y2 = (int)((double)pb2.Height - ybasic);
                // Only the column whose rounded position equals the mode's is drawn red; with a
                // width of 510 and a mode of 100, that is column 200.
                if (X1 == Convert.ToInt32(nax_hist * Xzip))
                {
                    grap.DrawLine(LinePen2, X1, Y1, X2, Y2);
                    // The mode's value is written 10 pixels right of its line, at half the line's
                    // height.
                    grap.DrawString(nax_hist.ToString(), f, s, new PointF(X1 + 10, (Y1 + Y2) / 2));
                }
                else
                {
                    grap.DrawLine(LinePen, X1, Y1, X2, Y2);
                }
            }//end for

            pb2.Image = bitmap;

            pb2.Refresh();

            // The drawing tools are disposed, but the bitmap stays in use as pb2's image.
            grap.Dispose();
            LinePen.Dispose();
            LinePen2.Dispose();
            f.Dispose();
            s.Dispose();

            return nax_hist;
        }


        /// <summary>
        /// Same drawing as the overload above, but the histogram is taken from pb1's image
        /// stretched to pb1's own size. The counts therefore reflect the image as displayed in that
        /// control, not its source resolution, and no value is returned.
        /// </summary>
        public unsafe void Draw_Histogram(PictureBox pb1, ref PictureBox pb2)
        {
            //創一個和呈現區相同長寬的新圖片
            Bitmap TempBip = new Bitmap(pb1.Width, pb1.Height);
            //創一個繪圖區的空間
            Graphics Temp_g = Graphics.FromImage(TempBip);
            //畫圖
            Temp_g.DrawImage(pb1.Image, 0, 0, pb1.Width, pb1.Height);
            // Disposing the Graphics before LockBits ensures the drawing is finished before the
            // pixels are read.
            Temp_g.Dispose();//解除 Graphics 物件資源佔用

            long[] hist = new long[256];//記錄直方圖資料之陣列

            BitmapData bitmapData = TempBip.LockBits(
                new Rectangle(0, 0, TempBip.Width, TempBip.Height),
                //specifies that the destination bitmap is to be
                //read-only.The remaining values are combined
                //with OR and can be any combination of the
                //values defined by the System.Drawing.Imaging.ImageLockMode enumeration.
                ImageLockMode.ReadOnly,
                //Use the default method. 
                //Gets the System.Drawing.Imaging.PixelFormat
                //of this System.Drawing.Image.
                //(從 System.Drawing.Image 取得 System.Drawing.Imaging.PixelFormat。)
                PixelFormat.Format24bppRgb);

            int scanline = bitmapData.Stride;

            System.IntPtr Scan0 = bitmapData.Scan0;

            int nWidth = TempBip.Width * 3;
            int nOffset = scanline - nWidth;
            int nHeight = TempBip.Height;
            int nPixelWidth = TempBip.Width;


            long nPixel = 0;

            //計算直方圖的高度，也就是資料量最多的顏色個數,以方便等下比例縮放
            long MaxValue = 0;

            //計算圖中的每個點顏色，並記錄個數
            byte* p = (byte*)(void*)Scan0;

            for (int i = 0; i < nHeight; ++i)
            {
                for (int j = 0; j < nPixelWidth; ++j)
                {
                    nPixel = 0;
                    nPixel += *p++;     //B
                    nPixel += *p++;     //G
                    nPixel += *p++;     //R
                    nPixel = (int)nPixel / 3;//各畫素平均值灰階化
                    hist[nPixel]++;//各畫素值個數+1作記錄
                    if (hist[nPixel] > MaxValue)
                        MaxValue = hist[nPixel];
                }
                p += nOffset;
            }

            TempBip.UnlockBits(bitmapData);//解除對點陣圖物件記憶體的鎖定。
            // The stretched copy is disposed once its pixels are counted.
            TempBip.Dispose();
            int nax_hist = 0;
            nax_hist = maxHistogram(hist);

            Bitmap bitmap = new Bitmap(pb2.Width, pb2.Height);
            Graphics grap = Graphics.FromImage(bitmap);
            pb2.BackColor = Color.Black;

            Pen LinePen = new Pen(Color.White, 1);
            Pen LinePen2 = new Pen(Color.Red, 1);
            int X1, X2, Y1, Y2;

            Font f = new Font("Arial", 10);
            SolidBrush s = new SolidBrush(Color.Red);

            double Yzip = (((double)pb2.Height * 1.0) / ((double)MaxValue * 1.0));
            double Xzip = (((double)pb2.Width * 1.0) / (255.0 * 1.0));

            int ybasic = 0;

            for (int i = 0; i <= pb2.Width; i++)
            {
                X1 = i;
                X2 = X1;
                Y1 = pb2.Height;
                ybasic = Convert.ToInt32(hist[Convert.ToInt32((double)i / Xzip)] * Yzip);
                Y2 = (int)((double)pb2.Height - ybasic);
                if (X1 == Convert.ToInt32(nax_hist * Xzip))
                {
                    grap.DrawLine(LinePen2, X1, Y1, X2, Y2);
                    grap.DrawString(nax_hist.ToString(), f, s, new PointF(X1 + 10, (Y1 + Y2) / 2));
                }
                else
                {
                    grap.DrawLine(LinePen, X1, Y1, X2, Y2);
                }
            }//end for

            pb2.Image = bitmap;

            pb2.Refresh();

            grap.Dispose();
            LinePen.Dispose();
            LinePen2.Dispose();
            f.Dispose();
            s.Dispose();

        }

        /// <summary>
        /// Returns the index of the largest count. Because of &lt;=, ties go to the higher index;
        /// for example, if bins 3 and 7 both hold 5 as the largest count, the result is 7. The
        /// array must not be empty, since Histogram[0] is read first.
        /// </summary>
        public int maxHistogram(long[] Histogram)
        {
            int maxNum = 0;
            long max = Histogram[0];
            for (int i = 0; i < Histogram.GetLength(0); i++)
            {
                if (max <= Histogram[i])
                {
                    max = Histogram[i];
                    maxNum = i;
                }
            }
            return maxNum;
        }


        /// <summary>
        /// Sends the tile request twice, for origins (256, 64) and (256, 128), and reads no
        /// replies; any exception ends the method quietly.
        /// </summary>
        private void Dummpimage()
        {
            UInt32 write_length;
            Byte[] write_buffer = new Byte[65];
            Win32Api.OVERLAPPED ovlCheckForDataRead = new Win32Api.OVERLAPPED();
            ovlCheckForDataRead.Offset = 0;
            ovlCheckForDataRead.OffsetHigh = 0;

            try
            {

                // CursorY takes 64 and 128, and CursorX takes only 256.
                for (CursorY = 64; CursorY < 192; CursorY += 64)
                {
                    for (CursorX = 256; CursorX < 320; CursorX += 64)
                    {
                        /****************MT9V136_Command_Protocol-砙2010.05.28************/
                        write_buffer[0] = 0x00;     // 0x00
                        write_buffer[1] = 0x04;     // "4" request 
                        write_buffer[2] = 1;        //  int=1;  /*P1 --Transfer Mode: 1- 8 bit transfer; 2-讗bit burst ?*/
                        write_buffer[3] = 2;        // int=2;  /*P2 --I2C Address: 1-Isp0's address(0x20/0x26);2- Sensor's adrress(0x90/0xba)*/
                        write_buffer[4] = (byte)fullpreviewDialog.numericPreviewUpDown.Value;

                        write_buffer[5] = (byte)(CursorX & 0xFF);
                        write_buffer[6] = (byte)((CursorX >> 8) & 0xFF);
                        write_buffer[7] = (byte)(CursorY & 0xFF);
                        write_buffer[8] = (byte)((CursorY >> 8) & 0xFF);
                        Win32Api.WriteFile(OpenHIDHandle, write_buffer, 65, out write_length, IntPtr.Zero);

                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Cuts img into tiles of sWidth by sHeight and saves each one under path. A file name is
        /// file plus the row offset, plus "_" and the column offset when that is above zero; for
        /// example, file "m" gives "m64.jpg" for j 64 and i 0, and "m64_128.jpg" for i 128.
        /// </summary>
        private void splitImage(string path, string file, Image img, int sHeight, int sWidth)
        {
            Bitmap b = new Bitmap(sWidth, sHeight);
            Graphics g = Graphics.FromImage(b);
            for (int j = 0; j < img.Height; j += sHeight)
            {
                for (int i = 0; i < img.Width; i += sWidth)
                {
                    // One bitmap is reused for all tiles, so it is cleared each time, and tiles
                    // that reach past the image's edge are padded black.
                    g.Clear(Color.Black);
                    // Copies the source region starting at (i, j) one to one into the tile.
                    g.DrawImage(img, new Rectangle(0, 0, b.Width, b.Height), i, j, sWidth, sHeight, GraphicsUnit.Pixel);
                    g.Save();
                    b.Save(Path.Combine(path, file + j.ToString() + (i > 0 ? "_" + i.ToString() : "") + ".jpg"));
                }
            }
        }
        /// <summary>
        /// Copies a 256 by 256 crop at (480, 150) of TestPattern into BufferBmp and fails when the
        /// crop's most frequent gray level is below 10. If the first check passes, a fresh video
        /// frame replaces TestPattern through ref and is checked the same way, so the result is
        /// true when either check fails. When videoDevice is null, whatever _CeilingPointBmp held
        /// from earlier is checked instead.
        /// </summary>
        private bool CheckMaskImage(ref Bitmap TestPattern)
        {
            bool FailStatus = false;
            try
            {
                if (videoDevice != null)
                {
                    // Both Graphics objects wrap the same BufferBmp, and only gr draws.
                    using (Graphics g = Graphics.FromImage(BufferBmp))
                    using (Graphics gr = Graphics.FromImage(BufferBmp))
                    {
                        gr.Clear(Color.Black);
                        gr.DrawImage(TestPattern, new Rectangle(0, 0, 256, 256), 480, 150, 256, 256, GraphicsUnit.Pixel);
                    }
                    // _CeilingPointBmp refers to BufferBmp itself, not a copy, so later drawing
                    // into BufferBmp changes it too.
                    _CeilingPointBmp = this.BufferBmp;
                }
                if (_CeilingPointBmp != null)
                {
                    int nax_hist = 0;
                    nax_hist = Draw_Histogram(_CeilingPointBmp);


                    // A mode under 10 fails at once without taking a second frame.
                    if (nax_hist < 10)
                        FailStatus = true;

                    else
                    {
                        // The caller's TestPattern is replaced here with the current frame.
                        TestPattern = videoSourcePlayer.GetCurrentVideoFrame();
                        using (Graphics g = Graphics.FromImage(BufferBmp))
                        using (Graphics gr = Graphics.FromImage(BufferBmp))
                        {
                            gr.Clear(Color.Black);
                            gr.DrawImage(TestPattern, new Rectangle(0, 0, 256, 256), 480, 150, 256, 256, GraphicsUnit.Pixel);
                        }

                        _CeilingPointBmp = this.BufferBmp;

                        if (_CeilingPointBmp != null)
                        {
                            nax_hist = Draw_Histogram(_CeilingPointBmp);

                            if (nax_hist < 10)
                                FailStatus = true;
                        }
                    }


                }
                return FailStatus;
            }

            catch (Exception ex)
            {
                // On an exception, the same two-step check runs on whatever _CeilingPointBmp
                // holds, which may come from an earlier call.
                if (_CeilingPointBmp != null)
                {
                    int nax_hist = 0;
                    nax_hist = Draw_Histogram(_CeilingPointBmp);


                    if (nax_hist < 10)
                        FailStatus = true;

                    else
                    {
                        TestPattern = videoSourcePlayer.GetCurrentVideoFrame();
                        using (Graphics g = Graphics.FromImage(BufferBmp))
                        using (Graphics gr = Graphics.FromImage(BufferBmp))
                        {
                            gr.Clear(Color.Black);
                            gr.DrawImage(TestPattern, new Rectangle(0, 0, 256, 256), 480, 150, 256, 256, GraphicsUnit.Pixel);
                        }

                        _CeilingPointBmp = this.BufferBmp;

                        if (_CeilingPointBmp != null)
                        {
                            nax_hist = Draw_Histogram(_CeilingPointBmp);

                            if (nax_hist < 10)
                                FailStatus = true;
                        }
                    }
                }

                // Returns false unless one of the histogram checks inside the catch found a mode
                // below 10.
                return FailStatus;
            }
        }
        /// <summary>
        /// Takes the current video frame, crops 256 by 256 at (512, 150) into a new 24bpp bitmap
        /// kept as _CeilingPointBmp, and fails when that crop's most frequent gray level is below
        /// 40. Without a video device, the previous _CeilingPointBmp is checked.
        /// </summary>
        private bool CheckDigitalGainImage()
        {
            bool FailStatus = false;
            try
            {
                if (videoDevice != null)
                {
                    Bitmap bitmap1;
                    bitmap1 = videoSourcePlayer.GetCurrentVideoFrame();
                    Bitmap bitmap3 = new Bitmap(256, 256, PixelFormat.Format24bppRgb);
                    Graphics graph = Graphics.FromImage(bitmap3);
                    graph.Clear(Color.Black);
                    // The crop starts 32 columns further right than CheckMaskImage's crop at the
                    // same row.
                    graph.DrawImage(bitmap1, new Rectangle(0, 0, 256, 256), 512, 150, 256, 256, GraphicsUnit.Pixel);
                    graph.Dispose();
                    // The frame can be disposed here because bitmap3 now holds its own copy of the
                    // crop.
                    bitmap1.Dispose();
                    _CeilingPointBmp = bitmap3;
                }
                if (_CeilingPointBmp != null)
                {
                    int nax_hist = 0;
                    nax_hist = Draw_Histogram(_CeilingPointBmp);

                    // A mode under 40 counts as a failure here, a stricter threshold than
                    // CheckMaskImage's 10.
                    if (nax_hist < 40)
                        FailStatus = true;
                }
                return FailStatus;
            }
            catch (Exception ex)
            {
                // Any exception reports a pass, returning false.
                return FailStatus = false;
            }
        }



    }
}
