/*
 * Runs the automatic calibration and automatic mask procedures once AutoCalibrationTimer fires,
 * along with the image and device helpers they use. The tick handler captures two frames around
 * changes to ImageCalibrationForm and pastes the top 1280x430 of each onto a 1280x720 canvas. It
 * then walks the rows of AutoCalibrationPatern. Each row sets the search parameters and calls
 * ImageCalibrationRedo, which rebuilds the shared result bitmap, median filters it and collects
 * centre points into centerPoint, whose count decides success. The fields centerPoint,
 * totalCenterPoint, result, resultRGBData, keyValue, searchSize and ReduceAutotime are shared by
 * these methods, so the sources must be rebuilt before each ImageCalibrationRedo call. After the
 * run the handler restores touch mode, reports the outcome and may start the procedure again.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using System.Collections; // ArrayList
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

using System.Management; // WMI

using System.IO.Ports;
using System.Timers;
using AForge.Video;
using AForge.Video.DirectShow;

using System.Threading;
using System.Diagnostics;
using Microsoft.Win32;
using WindowsFormsUI;


namespace ObdaNor
{
    public partial class DriverForm : Form
    {
        #region AUTO MASK START
        /// <summary>
        /// Turns four detected rectangles into the mask corners MaskP1 to MaskP4. From each
        /// rectangle it takes one corner: index 0, 1, 2 and 3 of the first to fourth array. It
        /// corrects that corner with DistortionCorrection for a 3008x1920 frame and shifts it by a
        /// fixed offset. Each coordinate is then clamped at the frame edge nearest its corner.
        /// </summary>
        private void ModifyAutoMaskPoint(Point[] RectPoint1, Point[] RectPoint2, Point[] RectPoint3, Point[] RectPoint4)
        {
            // centerPoint must hold at least two entries, or this line throws. Its second entry is
            // passed below as an offset from the frame centre (1504, 960), so (1600, 900) passes
            // 96 and -60.
            bufferPoint = new Point(centerPoint[1].X, centerPoint[1].Y);
            #region AutoMask Accepted Algorithom 

            // DistortionCorrection returns through AutoX and AutoY by reference. All four calls
            // reuse those fields, so each result is turned into X1 and Y1 before the next call.
            // The corners use AutoK, AutoK2, AutoK4 and AutoK3 in that order.
            DistortionCorrection(3008, 1920, bufferPoint.X - 1504, bufferPoint.Y - 960, RectPoint1[0].X, RectPoint1[0].Y, AutoK, ref AutoX, ref AutoY);
            // The cast truncates, so a corrected (500.7, 300.2) gives X1 = 500 - 98 = 402 and Y1 =
            // 300 - 60 = 240.
            int X1 = (int)AutoX - 98;
            int Y1 = (int)AutoY - 60;
            if (X1 <= 0)
                X1 = 0;
            if (Y1 <= 0)
                Y1 = 0;
            // A first corner pushed against the left edge is also moved 10 px up; this step runs
            // after the Y clamp.
            if (X1 == 0)
                Y1 = Y1 - 10;
            SaverectPoint1[0] = new Point(X1, Y1);
            DistortionCorrection(3008, 1920, bufferPoint.X - 1504, bufferPoint.Y - 960, RectPoint2[1].X, RectPoint2[1].Y, AutoK2, ref AutoX, ref AutoY);
            X1 = (int)AutoX + 13;
            Y1 = (int)AutoY + 37;
            // The clamp is inclusive, so X1 may be exactly 3008.
            if (X1 >= 3008)
                X1 = 3008;
            if (Y1 <= 0)
                Y1 = 0;
            SaverectPoint2[1] = new Point(X1, Y1);
            DistortionCorrection(3008, 1920, bufferPoint.X - 1504, bufferPoint.Y - 960, RectPoint3[2].X, RectPoint3[2].Y, AutoK4, ref AutoX, ref AutoY);
            X1 = (int)AutoX - 17;
            Y1 = (int)AutoY - 5;
            if (X1 >= 3008)
                X1 = 3008;
            if (Y1 >= 1920)
                Y1 = 1920;
            SaverectPoint4[2] = new Point(X1, Y1);
            DistortionCorrection(3008, 1920, bufferPoint.X - 1504, bufferPoint.Y - 960, RectPoint4[3].X, RectPoint4[3].Y, AutoK3, ref AutoX, ref AutoY);
            X1 = (int)AutoX - 10;
            Y1 = (int)AutoY + 15;
            if (X1 <= 0)
                X1 = 0;
            if (Y1 >= 1920)
                Y1 = 1920;
            SaverectPoint3[3] = new Point(X1, Y1);
            // MaskP1 to MaskP4 come from the first to fourth rectangles in order, even though the
            // third and fourth pass through SaverectPoint4 and SaverectPoint3.
            MaskP1 = SaverectPoint1[0];
            MaskP2 = SaverectPoint2[1];
            MaskP3 = SaverectPoint4[2];
            MaskP4 = SaverectPoint3[3];
            #endregion
        }

        /// <summary>
        /// Returns a new bitmap in which each pixel is the median of its matrixSize x matrixSize
        /// neighbourhood; the source is only read. Pixels are compared as whole packed 32-bit
        /// values, so the chosen neighbour keeps all four channels together. Pixels closer than
        /// (matrixSize - 1) / 2 to an edge are never visited and stay with all bytes 0.
        /// </summary>
        public static Bitmap QuickMedianFilter(Bitmap sourceBitmap,
                                      int matrixSize, int bias = 0, bool grayscale = false)
        {
            // Locking as Format32bppArgb has GDI+ supply 4 bytes per pixel in B, G, R, A order
            // whatever the source's own format, which every 4-byte step below relies on.
            BitmapData sourceData =
                       sourceBitmap.LockBits(new Rectangle(0, 0,
                       sourceBitmap.Width, sourceBitmap.Height),
                       ImageLockMode.ReadOnly,
                       PixelFormat.Format32bppArgb);

            byte[] pixelBuffer = new byte[sourceData.Stride *
                                          sourceData.Height];

            // A new byte array is all zeros, and the unvisited border pixels keep those zeros.
            byte[] resultBuffer = new byte[sourceData.Stride *
                                           sourceData.Height];

            Marshal.Copy(sourceData.Scan0, pixelBuffer, 0, pixelBuffer.Length);
            // The pixels are already copied, so the bits are unlocked at once; sourceData.Stride
            // is still read from the struct later.
            sourceBitmap.UnlockBits(sourceData);

            if (grayscale == true)
            {
                float rgb = 0;

                for (int k = 0; k < pixelBuffer.Length; k += 4)
                {
                    // Buffer order is B, G, R, so blue gets 0.11, green 0.59 and red 0.3. A pixel
                    // with B 0, G 0 and R 200 becomes 60 in all three channels, with alpha set to
                    // 255.
                    rgb = pixelBuffer[k] * 0.11f;
                    rgb += pixelBuffer[k + 1] * 0.59f;
                    rgb += pixelBuffer[k + 2] * 0.3f;

                    pixelBuffer[k] = (byte)rgb;
                    pixelBuffer[k + 1] = pixelBuffer[k];
                    pixelBuffer[k + 2] = pixelBuffer[k];
                    pixelBuffer[k + 3] = 255;
                }
            }

            // matrixSize 3 gives an offset of 1 and a 9-pixel window, and 5 gives 2 and 25 pixels.
            // Even sizes round down, so 4 also gives a 3x3 window.
            int filterOffset = (matrixSize - 1) / 2;
            int calcOffset = 0;

            int byteOffset = 0;

            List<int> neighbourPixels = new List<int>();
            byte[] middlePixel;
            // Staying filterOffset pixels in from each edge keeps every neighbour read inside the
            // buffer.
            for (int offsetY = filterOffset; offsetY <
                sourceBitmap.Height - filterOffset; offsetY++)
            {
                for (int offsetX = filterOffset; offsetX <
                    sourceBitmap.Width - filterOffset; offsetX++)
                {

                    // Pixel (x, y) starts at y * Stride + x * 4; neighbours are reached by adding
                    // filterX * 4 and filterY * Stride.
                    byteOffset = offsetY *
                                 sourceData.Stride +
                                 offsetX * 4;

                    neighbourPixels.Clear();

                    for (int filterY = -filterOffset;
                        filterY <= filterOffset; filterY++)
                    {
                        for (int filterX = -filterOffset;
                            filterX <= filterOffset; filterX++)
                        {

                            calcOffset = byteOffset +
                                         (filterX * 4) +
                                         (filterY * sourceData.Stride);

                            // The 4 bytes are read as one Int32. On little-endian Windows blue is
                            // the lowest byte and alpha the highest, so the sort orders by alpha,
                            // then red, green and blue, rather than per channel.
                            neighbourPixels.Add(BitConverter.ToInt32(pixelBuffer, calcOffset));
                        }
                    }

                    neighbourPixels.Sort();

                    // With 9 entries Count / 2 is 4, the fifth smallest, which is the exact middle
                    // of an odd window.
                    middlePixel = BitConverter.GetBytes(neighbourPixels[neighbourPixels.Count / 2]);

                    resultBuffer[byteOffset] = middlePixel[0];
                    resultBuffer[byteOffset + 1] = middlePixel[1];
                    resultBuffer[byteOffset + 2] = middlePixel[2];
                    resultBuffer[byteOffset + 3] = middlePixel[3];
                }
            }

            // new Bitmap(width, height) is 32bpp ARGB, so its locked stride matches the source's
            // and the whole resultBuffer fits.
            Bitmap resultBitmap = new Bitmap(sourceBitmap.Width, sourceBitmap.Height);
            BitmapData resultData =
                       resultBitmap.LockBits(new Rectangle(0, 0,
                       resultBitmap.Width, resultBitmap.Height),
                       ImageLockMode.WriteOnly,
                       PixelFormat.Format32bppArgb);

            Marshal.Copy(resultBuffer, 0, resultData.Scan0, resultBuffer.Length);
            resultBitmap.UnlockBits(resultData);

            return resultBitmap;
        }

        /// <summary>
        /// Runs one detection attempt with row calibrationindex of AutoCalibrationPatern and
        /// reports whether it found the expected number of centre points. The caller must first
        /// refresh _noPointSource and _PointSource, which feed findValue and analysisImage_v3.
        /// motherflag is never set to true, so every path that returns it returns false, including
        /// missing bitmaps and a failed analysis.
        /// </summary>
        private bool ImageCalibrationRedo(int calibrationindex)
        {
            bool motherflag = false;
            #region Analysis x,y center points and format around value = 50
            // centerPoint and totalCenterPoint are shared with the search, so they are cleared
            // here; otherwise points from an earlier row would add to this count.
            centerPoint.Clear();
            totalCenterPoint = 0;
            // Column 0 goes to numericUpDownautoDiff, column 1 to both keyValue and searchSize,
            // and column 2 to numericUpDownFilter. A value outside an up-down control's
            // Minimum..Maximum throws, which the tick handler's catch turns into the USB error
            // box.
            numericUpDownautoDiff.Value = AutoCalibrationPatern[calibrationindex, 0];
            keyValue = AutoCalibrationPatern[calibrationindex, 1];
            numericUpDownFilter.Value = AutoCalibrationPatern[calibrationindex, 2];
            searchSize = AutoCalibrationPatern[calibrationindex, 1];
            if (_PointBmp != null && _noPointBmp != null)
            {
                // result is a new blank bitmap sized like _noPointBmp, and resultRGBData and
                // copyResultRGBData both receive the same array from getRGBData.
                result = new Bitmap(_noPointBmp.Width, _noPointBmp.Height);
                resultRGBData = copyResultRGBData = getRGBData(result);
                maxAnalysisValue = findValue(_noPointSource, _PointSource);
                if (analysisImage_v3(_noPointSource, _PointSource))
                {
                    // The median window size comes from column 2 of the pattern row; the filtered
                    // bitmap replaces result, which the centre search then reads.
                    result = DriverForm.QuickMedianFilter(result, (int)numericUpDownFilter.Value, 0, false);
                    findCenterPoint_v2();
                    if (!MaskAutoState)
                    {
                        // In calibration mode exactly 9 points is success, and the points are
                        // written together with the CheckCeilingMode result. Counts of 6 to 8, or
                        // 10 and more, just fail, so the caller tries the next row.
                        if (centerPoint.Count == 9)
                        {
                            writePointToList(CheckCeilingMode());
                            return true;
                        }
                        else if (centerPoint.Count <= 5)
                        {
                            // Five or fewer points set ReduceAutotime, which makes the tick
                            // handler's loop stop after this row instead of trying the remaining
                            // rows.
                            ReduceAutotime = true;
                            return motherflag;
                        }
                        return false;
                    }
                    else if (centerPoint.Count == 4)
                    {
                        // In mask mode exactly 4 points is success, written through
                        // writeMaskPointToList.
                        writeMaskPointToList(CheckCeilingMode());
                        return true;
                    }
                    else if (centerPoint.Count <= 1)
                    {
                        // In mask mode 0 or 1 point sets ReduceAutotime; 2, 3, or 5 and more fall
                        // through to false.
                        ReduceAutotime = true;
                        return motherflag;
                    }
                    return false;
                }
                else
                    return motherflag;
            }
            #endregion
            return motherflag;
        }


        /// <summary>
        /// Works like ImageCalibrationRedo but searches with findCenterPoint_v2Ceiling, and any
        /// count from one point up succeeds. On success, when CheckCeilingMode finds nothing, it
        /// reads the CMOS status and writes back the first value flipped: DCflag 1 becomes 0 and
        /// any other value becomes 1, with the second value always 1. It returns false when a
        /// bitmap is missing, the analysis fails or no point is found.
        /// </summary>
        private bool ImageCalibrationRedoCeiling(int calibrationindex)
        {
            bool motherflag = false;
            #region Analysis x,y center points and format around value = 50
            centerPoint.Clear();
            totalCenterPoint = 0;
            numericUpDownautoDiff.Value = (AutoCalibrationPatern[calibrationindex, 0]);
            keyValue = AutoCalibrationPatern[calibrationindex, 1];
            numericUpDownFilter.Value = AutoCalibrationPatern[calibrationindex, 2];
            searchSize = AutoCalibrationPatern[calibrationindex, 1];
            if (_PointBmp != null && _noPointBmp != null)
            {
                result = new Bitmap(_noPointBmp.Width, _noPointBmp.Height);
                resultRGBData = copyResultRGBData = getRGBData(result);
                maxAnalysisValue = findValue(_noPointSource, _PointSource);
                if (analysisImage_v3(_noPointSource, _PointSource))
                {
                    result = DriverForm.QuickMedianFilter(result, (int)numericUpDownFilter.Value, 0, false);
                    findCenterPoint_v2Ceiling();
                    if (centerPoint.Count >= 1)
                    {
                        if (!CheckCeilingMode())
                        {
                            bool Judge;
                            // GetCMOSImageStatus fills DCflag and RFflag by reference; only DCflag
                            // decides what is written back.
                            GetCMOSImageStatus(ref DCflag, ref RFflag);
                            if (DCflag == 1)
                                Judge = false;
                            else
                                Judge = true;
                            if (Judge)
                                SetCMOSImageStatus(1, 1);
                            else
                                SetCMOSImageStatus(0, 1);
                        }
                        return true;
                    }
                }
                else
                    return motherflag;
            }
            #endregion
            return motherflag;
        }

        /// <summary>
        /// Scans resultRGBData row by row for pure white (255, 255, 255) pixels and treats each one
        /// as the top of a possible blob. A blob counts when its vertical and horizontal white runs
        /// both reach numericUpDowndis. Its white pixels are then boxed by sortRectPointV2, which
        /// adds the box centre to centerPoint, and the area is painted black so later scan
        /// positions skip it. totalCenterPoint counts the accepted blobs.
        /// </summary>
        private void findCenterPoint_v2Ceiling()
        {
            totalCenterPoint = 0;
            resultRGBData = getRGBData(result);
            int nochangevalue = 0;
            bool nosave = false;
            for (int mY = 0; mY < maxYSearch; mY++)
            {
                for (int mX = minXSearch; mX < maxXSearch; mX++)
                {
                    maxX = 0;
                    maxY = 0;
                    nochangevalue = 0;

                    isStartXValue = false;
                    if (resultRGBData[mX, mY, 0] == 255 && resultRGBData[mX, mY, 1] == 255 && resultRGBData[mX, mY, 2] == 255)
                    {
                        startPoint = new Point(mX, mY);
                        #region check Y length
                        // Walks down at most keyValue rows, bounded by the source height, counting
                        // white pixels into maxY and keeping the last white one as endPoint. The
                        // walk ends on the 11th non-white pixel. The first row is the white start
                        // pixel itself, so endPoint is always set.
                        movY = startPoint.Y;
                        while (movY < (startPoint.Y + keyValue) && movY < (_noPointSource.Height))
                        {
                            if (resultRGBData[mX, movY, 0] == 255 && resultRGBData[mX, movY, 1] == 255 && resultRGBData[mX, movY, 2] == 255)
                            {
                                maxY++;
                                endPoint = new Point(mX, movY);
                            }
                            else
                                nochangevalue++;

                            if (nochangevalue > 10)
                                break;
                            movY++;
                        }
                        #endregion
                        #region check X length in the middle of start and end Y point
                        // Counts white pixels along the row halfway between startPoint and
                        // endPoint, from keyValue / 2 columns left of the start to just before
                        // keyValue / 2 right of it. With keyValue 20 and a start at x 300, that is
                        // x 290 to 309. If the left end is below 0 the loop does not run at all,
                        // and maxX stays 0.
                        movX = startPoint.X - ((int)keyValue / 2);
                        while (movX < (startPoint.X + (int)(keyValue / 2)) && movX < (_noPointSource.Width) && movX >= 0)
                        {
                            if (resultRGBData[movX, (startPoint.Y + endPoint.Y) / 2, 0] == 255 && resultRGBData[movX, (startPoint.Y + endPoint.Y) / 2, 1] == 255 && resultRGBData[movX, (startPoint.Y + endPoint.Y) / 2, 2] == 255)
                            {
                                if (!isStartXValue)
                                {
                                    startX = movX;
                                    isStartXValue = true;
                                }
                                maxX++;
                                endXPoint = new Point(movX, (startPoint.Y + endPoint.Y) / 2);
                            }
                            movX++;
                        }
                        #endregion

                        maxValue = (int)numericUpDowndis.Value;
                        // Both runs must reach numericUpDowndis; with a value of 8, a blob needs
                        // at least 8 white pixels down and 8 across.
                        if (maxX >= maxValue && maxY >= maxValue)
                        {
                            List<Point> subPointList = new List<Point>();
                            // The box runs from searchSize columns left of the start, but not
                            // below 0, to 1.5 * searchSize columns right of it. It runs from the
                            // start row down 1.5 * searchSize rows, capped at 1280 and 720. With
                            // searchSize 20 and a start at (300, 100), that is columns 280..329
                            // and rows 100..129.
                            int int_XPointer = (int)(startPoint.X + 1.5 * searchSize), int_YPointer = (int)(startPoint.Y + 1.5 * searchSize);
                            int_XPointer = int_XPointer < 1280 ? int_XPointer : 1280;
                            int_YPointer = int_YPointer < 720 ? int_YPointer : 720;
                            int int_Xstart = (int)startPoint.X - searchSize < 1 ? 0 : (int)startPoint.X - searchSize;
                            for (int c = int_Xstart; c < int_XPointer; c++)
                            {
                                for (int r = (int)startPoint.Y; r < int_YPointer; r++)
                                {
                                    if (resultRGBData[c, r, 0] == 255 && resultRGBData[c, r, 1] == 255 && resultRGBData[c, r, 2] == 255)
                                    {
                                        subPointList.Add(new Point(c, r));
                                    }
                                }
                            }
                            // centerPoint receives the bounding-box centre from sortRectPointV2,
                            // while totalCenterPoint below is raised from the run-based centre, so
                            // the two are checked separately and can differ.
                            sortRectPointV2(subPointList, totalCenterPoint);
                            int int_CorrectionWidth = endXPoint.X + (int)maxValue;
                            int int_CorrectionHeigth = endPoint.Y + (int)maxValue;
                            int_CorrectionWidth = int_CorrectionWidth < 1280 ? int_CorrectionWidth : 1280;
                            int_CorrectionHeigth = int_CorrectionHeigth < 720 ? int_CorrectionHeigth : 720;
                            // Blackens from maxValue left of startX to maxValue right of
                            // endXPoint, and from the start row to maxValue below endPoint, capped
                            // at 1280 by 720. This keeps the same blob from being found again
                            // later in the scan.
                            for (int c = startX - (int)maxValue; c < int_CorrectionWidth; c++)
                            {
                                for (int r = (int)startPoint.Y; r < int_CorrectionHeigth; r++)
                                {
                                    if (c > 0 && c < _noPointSource.Width && r < _noPointSource.Height)
                                    {
                                        resultRGBData[c, r, 0] = 0;
                                        resultRGBData[c, r, 1] = 0;
                                        resultRGBData[c, r, 2] = 0;
                                    }
                                }
                            }
                            // Only a 1280x720 array is accepted. Any other size sets nosave,
                            // resets totalCenterPoint and leaves the current row, after this
                            // blob's centre was already added and its area cleared.
                            if (resultRGBData.GetLength(0) != 1280 || resultRGBData.GetLength(1) != 720)
                            {
                                nosave = true;
                            }
                            if (nosave) { totalCenterPoint = 0; break; }
                            // Integer division followed by ToString("0") and back gives the same
                            // integer, so startX 100 and endXPoint.X 111 give 105.
                            centerX = Convert.ToInt32(((startX + endXPoint.X) / 2).ToString("0"));
                            centerY = Convert.ToInt32(((startPoint.Y + endPoint.Y) / 2).ToString("0"));
                            if (check_CenterPoints_Diatance(new Point(Convert.ToInt32(centerX), Convert.ToInt32(centerY))))
                            {
                                totalCenterPoint++;
                            }
                        }
                    }
                    // Past 10 accepted points the break leaves the inner loop for the current row.
                    if (totalCenterPoint > 10)
                        break;
                }
            }
        }

        /// <summary>
        /// Finds the bounding box of the points in p and adds its centre to centerPoint when
        /// check_CenterPoints_Diatance accepts it. p must hold at least one point, since p[0] seeds
        /// the box. Integer division rounds the centre down, so a box from (280, 100) to (315, 125)
        /// gives (297, 112).
        /// </summary>
        private void sortRectPointV2(List<Point> p, int pointCount)
        {
            int leftup_X = p[0].X, leftup_Y = p[0].Y;
            int rightdown_X = p[0].X, rightdown_Y = p[0].Y;
            for (int c = 1; c < p.Count; c++)
            {
                if (p[c].X > rightdown_X)
                    rightdown_X = p[c].X;
                if (p[c].Y > rightdown_Y)
                    rightdown_Y = p[c].Y;
                if (p[c].X < leftup_X)
                    leftup_X = p[c].X;
                if (p[c].Y < leftup_Y)
                    leftup_Y = p[c].Y;
            }
            Point[] k = new Point[4];
            k[0] = new Point(leftup_X, leftup_Y);
            k[1] = new Point(rightdown_X, leftup_Y);
            k[2] = new Point(rightdown_X, rightdown_Y);
            k[3] = new Point(leftup_X, rightdown_Y);
            if (check_CenterPoints_Diatance(new Point((rightdown_X + leftup_X) / 2, (rightdown_Y + leftup_Y) / 2)))
                centerPoint.Add(new Point((rightdown_X + leftup_X) / 2, (rightdown_Y + leftup_Y) / 2));
        }

        /// <summary>
        /// Reports whether a ceiling pattern is found in _CeilingNoPointBmp and _CeilingPointBmp,
        /// returning false when either is missing. It filters with the current numericUpDownFilter
        /// value, which is the window size set by the last ImageCalibrationRedo row. It clears
        /// centerPointCeiling and totalCenterPoint, which the main search also uses, but leaves
        /// centerPoint alone.
        /// </summary>
        private bool CheckCeilingMode()
        {
            bool judge = false;

            centerPointCeiling.Clear();
            totalCenterPoint = 0;
            if (_CeilingPointBmp != null && _CeilingNoPointBmp != null)
            {
                resultceiling = new Bitmap(_CeilingNoPointBmp.Width, _CeilingNoPointBmp.Height);
                // maxAnalysisValue comes from the full-frame sources _noPointSource and
                // _PointSource, not from the ceiling bitmaps.
                maxAnalysisValue = findValue(_noPointSource, _PointSource);
                if (analysisImage_Ceiling(_CeilingNoPointBmp, _CeilingPointBmp))
                {
                    resultceiling = DriverForm.QuickMedianFilter(resultceiling, (int)numericUpDownFilter.Value, 0, false);
                    if (findCenterPoint_Ceiling(resultceiling))
                    {
                        judge = true;
                    }
                }
            }
            return judge;
        }
        /// <summary>
        /// Runs one automatic calibration (MaskAutoState false) or automatic mask (MaskAutoState
        /// true) from capture to result. The timer is disabled first, so each start gives one run,
        /// and all waits are Thread.Sleep calls on the calling thread. Any exception, such as a
        /// null frame or one smaller than 1280x430, lands in the catch.
        /// </summary>
        private void AutoCalibrationTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                AutoModeUVC = true;
                AutoCalibrationTimer.Enabled = false;
                AutoCalibrationTimer.Stop();
                Cursor.Hide();
                b_IsPreviewOn = true;
                UpdateRGBCalibrationNew(true, false);
                checkBox3.Checked = true;
                Thread.Sleep(1000);
                // Reads five frames and keeps only the fifth in _UVCPointBmp, disposing the first
                // four.
                for (int i = 0; i < 5; i++)
                {
                    Bitmap _FlushFrame = videoSourcePlayer.GetCurrentVideoFrame();
                    if (i < 4 && _FlushFrame != null)
                        _FlushFrame.Dispose();
                    else
                        _UVCPointBmp = _FlushFrame;
                }
                if (videoDevice != null)
                {
                    // In calibration mode another frame replaces the flushed one; in mask mode the
                    // fifth flushed frame is used.
                    if (!MaskAutoState)
                        _UVCPointBmp = videoSourcePlayer.GetCurrentVideoFrame();
                    // The top 1280x430 of the frame is drawn onto a new 1280x720 24bpp canvas, and
                    // the rows below 430 are never drawn. Clone throws if the frame is smaller
                    // than that rectangle.
                    Bitmap _CropBmp1 = new Bitmap(1280, 720, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                    Graphics _SubGraph1 = Graphics.FromImage(_CropBmp1);
                    Rectangle _SubCrop1 = new Rectangle(0, 0, 1280, 430);
                    using (Bitmap _SubClone1 = _UVCPointBmp.Clone(_SubCrop1, System.Drawing.Imaging.PixelFormat.Undefined))
                        _SubGraph1.DrawImage(_SubClone1, 0, 0);
                    _SubGraph1.Dispose();
                    _PointBmp = _CropBmp1;
                }

                #region Mask - Load Picture View
                // Mask mode shows target to target4 on ImageCalibrationForm and removes target5
                // before the next capture; calibration mode removes every listed target.
                if (MaskAutoState)
                {                    
                    LoadFullShrunkImageFrongCeilingNew();
                    ImageCalibrationForm.Controls.Add(target);
                    ImageCalibrationForm.Controls.Add(target2);
                    ImageCalibrationForm.Controls.Add(target3);
                    ImageCalibrationForm.Controls.Add(target4);
                    ImageCalibrationForm.Controls.Remove(target5);
                    ImageCalibrationForm.Refresh();
                }
                else
                {
                    ImageCalibrationForm.Controls.Remove(target);
                    ImageCalibrationForm.Controls.Remove(target2);
                    ImageCalibrationForm.Controls.Remove(target3);
                    ImageCalibrationForm.Controls.Remove(target4);
                    ImageCalibrationForm.Controls.Remove(target5);
                    ImageCalibrationForm.Controls.Remove(target6);
                    ImageCalibrationForm.Controls.Remove(target7);
                    ImageCalibrationForm.Controls.Remove(target9);
                    ImageCalibrationForm.Refresh();
                }
                #endregion

                #region 取得投影圖片做分析                   
                if (!MaskAutoState)
                {
                    Thread.Sleep(500);
                    LoadFullShrunkImageFrongCeilingNew();
                    ImageCalibrationForm.Controls.Remove(target8);
                    ImageCalibrationForm.Refresh();
                }
                else
                {
                    Thread.Sleep(500);
                    if (MaskAutoState)
                    {                        
                        // In mask mode _PointBmp is replaced by a new capture taken while the
                        // targets are shown. A 256x256 crop at (512, 0), centred on the 1280 width
                        // since 512 + 128 = 640, becomes _CeilingNoPointBmp.
                        _UVCnoPointBmp = videoSourcePlayer.GetCurrentVideoFrame();
                        Bitmap _CropBmp1 = new Bitmap(1280, 720, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                        Graphics _SubGraph1 = Graphics.FromImage(_CropBmp1);
                        Rectangle _SubCrop1 = new Rectangle(0, 0, 1280, 430);
                        using (Bitmap _SubClone1 = _UVCnoPointBmp.Clone(_SubCrop1, System.Drawing.Imaging.PixelFormat.Undefined))
                            _SubGraph1.DrawImage(_SubClone1, 0, 0);
                        _SubGraph1.Dispose();
                        _PointBmp = _CropBmp1;
                        Rectangle subCropCeiling = new Rectangle(512, 0, 256, 256);
                        _CeilingNoPointBmp = _CropBmp1.Clone(subCropCeiling, System.Drawing.Imaging.PixelFormat.Undefined);
                    }
                }
                Thread.Sleep(500);
                #endregion
                #region Mask Image on off
                // Fifteen frames are read and only the 15th is kept in _UVCnoPointBmp; when
                // videoDevice is set, both branches below read yet another frame.
                for (int i = 0; i < 15; i++)
                {
                    Bitmap _FlushFrame = videoSourcePlayer.GetCurrentVideoFrame();
                    if (i < 14 && _FlushFrame != null)
                        _FlushFrame.Dispose();
                    else
                        _UVCnoPointBmp = _FlushFrame;
                }
                if (videoDevice != null)
                {
                    if (!MaskAutoState)
                    {
                        // In calibration mode this capture becomes _noPointBmp, and its crop at
                        // (512, 0) replaces _CeilingNoPointBmp.
                        _UVCnoPointBmp = videoSourcePlayer.GetCurrentVideoFrame();
                        Bitmap _CropBmp2 = new Bitmap(1280, 720, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                        Graphics _SubGraph2 = Graphics.FromImage(_CropBmp2); Rectangle _SubCrop2 = new Rectangle(0, 0, 1280, 430);
                        using (Bitmap _SubClone2 = _UVCnoPointBmp.Clone(_SubCrop2, System.Drawing.Imaging.PixelFormat.Undefined))
                            _SubGraph2.DrawImage(_SubClone2, 0, 0);
                        _SubGraph2.Dispose();
                        _noPointBmp = _CropBmp2;
                        Rectangle subCropCeiling = new Rectangle(512, 0, 256, 256);
                        _CeilingNoPointBmp = _CropBmp2.Clone(subCropCeiling, System.Drawing.Imaging.PixelFormat.Undefined);
                    }
                    else
                    {
                        // In mask mode the targets are removed first, and the frame read 500 ms
                        // later becomes _noPointBmp, so the two captures differ by the targets.
                        ImageCalibrationForm.Controls.Remove(target);
                        ImageCalibrationForm.Controls.Remove(target2);
                        ImageCalibrationForm.Controls.Remove(target3);
                        ImageCalibrationForm.Controls.Remove(target4);
                        ImageCalibrationForm.Refresh();
                        Thread.Sleep(500);
                        _UVCnoPointBmp = videoSourcePlayer.GetCurrentVideoFrame();
                        Bitmap _CropBmp2 = new Bitmap(1280, 720, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                        Graphics _SubGraph2 = Graphics.FromImage(_CropBmp2); Rectangle _SubCrop2 = new Rectangle(0, 0, 1280, 430);
                        using (Bitmap _SubClone2 = _UVCnoPointBmp.Clone(_SubCrop2, System.Drawing.Imaging.PixelFormat.Undefined))
                            _SubGraph2.DrawImage(_SubClone2, 0, 0);
                        _SubGraph2.Dispose();
                        _noPointBmp = _CropBmp2;
                    }
                }
                #endregion
                // Calibration mode closes and disposes ImageCalibrationForm here; mask mode keeps
                // it until after the analysis loop.
                Cursor.Show();
                if (!MaskAutoState)
                {
                    ImageCalibrationForm.Close();
                    ImageCalibrationForm.Dispose();
                }
                // From here on the analysis uses only the stored bitmaps; these calls run before
                // it, with 200 ms pauses around SaveSettingToDevice.
                disconnectButton_Click(null, null);
                IRClose();
                ImageCalibrationForm.TopMost = false;
                checkBox3.Checked = false;
                Thread.Sleep(200);
                SaveSettingToDevice();
                Thread.Sleep(200);
                THStop();
                #region State
                if (snapcheckBox.Checked)
                {
                    // The stamp appends month, day, hour, minute and second without zero padding.
                    // The files go to the startup folder, named from the stamp, label18's text
                    // and, for the full frames, numericDigital's value.
                    DateTime dt = DateTime.Now; string str = dt.Month.ToString() + dt.Day.ToString() + dt.Hour.ToString() + dt.Minute.ToString() + dt.Second.ToString();
                    _PointBmp.Save(System.Windows.Forms.Application.StartupPath + "\\-" + str + "-" + label18.Text + "-" + numericDigital.Value + "-ON.PNG");
                    _noPointBmp.Save(System.Windows.Forms.Application.StartupPath + "\\-" + str + "-" + label18.Text + "-" + numericDigital.Value + "-OFF.PNG");

                    _CeilingPointBmp.Save(System.Windows.Forms.Application.StartupPath + "\\-" + str + "-" + label18.Text + "-" + "ceillingON.PNG");
                    _CeilingNoPointBmp.Save(System.Windows.Forms.Application.StartupPath + "\\-" + str + "-" + label18.Text + "-" + "ceillingOFF.PNG");
                }
                #endregion

                #region Calibration Process
                AutoModeUVC = false;
                Boolean judge = false; IntPtr hWnd = new IntPtr();
                // The window is looked up by a fixed title and then by AppName; a zero handle
                // means neither was found. The handle is used for the message sent after the
                // result.
                hWnd = Win32Api.FindWindow(null, "LightPenIII");
                if (hWnd == (IntPtr)0)
                    hWnd = Win32Api.FindWindow(null, AppName);

                // Tries the pattern rows in order until one succeeds, rebuilding the sources and
                // RGB data at the start of every row before ImageCalibrationRedo reads them. If a
                // row sets ReduceAutotime, the next pass clears it and leaves. For example, row 0
                // finding 3 of 9 points sets it, and row 1 then stops the loop without an attempt.
                for (int indexcheck = 0; indexcheck < AutoCalibrationPatern.GetLength(0); indexcheck++)
                {
                    _noPointSource = picSizeChanged(_noPointBmp, 1);
                    _noPointRGBData = getRGBData(_noPointSource);
                    _PointSource = picSizeChanged(_PointBmp, 1);
                    _PointRGBData = getRGBData(_PointSource);
                    _noPointSourceCeiling = picSizeChanged(_CeilingNoPointBmp,1);
                    _noPointRGBDataCeiling = getRGBData(_noPointSourceCeiling);
                    _PointSourceCeiling = picSizeChanged(_CeilingPointBmp,1);
                    _PointRGBDataCeiling = getRGBData(_PointSourceCeiling);
                    if (!ReduceAutotime)
                    {
                        // A failed row moves on to the next. In jig test mode (UARTTest) a success
                        // leaves before judge is set, so the run goes through the failure branch
                        // below, which starts the procedure again.
                        if (!ImageCalibrationRedo(indexcheck)) continue;
                        //Here to stop auto program when us used in jig test
                        if (UARTTest)
                            break;
                        // processindex 14 also runs the install-cancel handler on success.
                        if (processindex == 14)
                            buttonInstallCancel_Click(null, null);
                        judge = true;
                        if (MaskAutoState)
                        {
                            Cursor.Show();
                        }
                        break;
                    }
                    else
                        ReduceAutotime = false;
                    break;
                }
                #endregion

                if (!MaskAutoState)
                {
                    // Calibration mode restores touch mode here, switching to the default touch
                    // mode when PenMode is 1.
                    SwitchPenTouchMode();
                    if (PenMode == 1)
                        SwitchDefaultTouchMode();
                    cursorControl = false;
                }
                // calibrationState and MaskOrCalibration are reset whatever the outcome.
                calibrationState = 0;
                MaskOrCalibration = 0;
                if (MaskAutoState)
                {
                    IntoCalibration = false;
                    ImageCalibrationForm.Close();
                    ImageCalibrationForm.Dispose();
                }

                #region Jig Test Mode
                if (!judge)
                {
                    // On failure in jig test mode the procedure restarts through its menu handler,
                    // and the return skips the message to hWnd and the redo handling; mask mode
                    // also clears UARTTest first.
                    if (UARTTest)
                    {
                        if (MaskAutoState)
                        {
                            UARTTest = false;
                            Cursor.Show();
                            autoMaskToolStripMenuItem_Click(null, null);
                        }
                        else
                            Menu_CalibrationAuto_Click(null, null);
                        return;
                    }
                    SwitchPenTouchMode();
                    if (PenMode == 1)
                        SwitchDefaultTouchMode();
                    cursorControl = false;
                    contextMenuStrip1.Enabled = true;
                    string fail = null;
                    if (MaskAutoState)
                    {                        
                        fail = AMaskFailStr;
                        Cursor.Show();
                    }
                    else
                        fail = AutoFailStr;
                    // OK on the failure box sets RedoCaliflag; Cancel with processindex 14 runs
                    // the install-cancel handler.
                    DialogResult dialogResult = MainForm.UserResetBoxFail("Info.", fail, OKStr, CancelStr, true, Language);
                    if (dialogResult == DialogResult.OK)
                    {
                        RedoCaliflag = true;
                    }
                    else if (processindex == 14)
                        buttonInstallCancel_Click(null, null);
                }
                else
                {
                    if (MaskAutoState)
                    {                        
                        SwitchPenTouchMode();
                        if (PenMode == 1)
                            SwitchDefaultTouchMode();
                        cursorControl = false;
                        // A mask success also calls SetRegionTableByScreen after restoring touch
                        // mode.
                        SetRegionTableByScreen();
                        MainForm.UserResetBoxOK("Info.", AutoFinishStr, OKStr, CancelStr, false, Language);
                    }
                    else
                        MainForm.UserResetBoxOK("Info.", AutoFinishStr, OKStr, CancelStr, false, Language);
                }
                #endregion




                // Message 0x8017 with zero parameters goes to the window found before the loop.
                Win32Api.SendMessage(hWnd, 0x8017, (IntPtr)0, (IntPtr)0);
                calibrationState = 0;
                // A redo after a mask failure clears MaskAutoState and, if LoadUVC succeeds, asks
                // again through AutoMsgForm. Any result but Cancel runs MaskProcessCeiling, and
                // Cancel re-enables NewUI. A redo after a calibration failure opens manual
                // calibration.
                if (RedoCaliflag)
                {
                    RedoCaliflag = false;
                    if (MaskAutoState)
                    {
                        MaskAutoState = false;                        
                        if (LoadUVC())
                        {
                            checkBoxDriver.Checked = false;
                            NewUI.Enabled = false;
                            autoMsgDialg = new AutoMsgForm();
                            autoMsgDialg.buttonStart.Click += new EventHandler(buttonStart_Click);
                            autoMsgDialg.buttonStart.MouseDown += new MouseEventHandler(buttonStart_MouseDown);
                            autoMsgDialg.buttonStart.MouseUp += new MouseEventHandler(buttonStart_MouseUp);
                            autoMsgDialg.Load += new EventHandler(autoMsgDialg_Load);
                            // Language 5 uses defaultKOLangFont at 11 pt; every other value uses
                            // defaultLangFont at 10 pt.
                            if (Language != 5)
                            {
                                autoMsgDialg.label1.Font = new System.Drawing.Font(defaultLangFont, 10F);
                                autoMsgDialg.label2.Font = new System.Drawing.Font(defaultLangFont, 10F);
                                autoMsgDialg.buttonStart.Font = new System.Drawing.Font(defaultLangFont, 10F);
                            }
                            else
                            {
                                autoMsgDialg.label1.Font = new System.Drawing.Font(defaultKOLangFont, 11F);
                                autoMsgDialg.label2.Font = new System.Drawing.Font(defaultKOLangFont, 11F);
                                autoMsgDialg.buttonStart.Font = new System.Drawing.Font(defaultKOLangFont, 11F);
                            }
                            DialogResult dresult = DialogResult.Cancel;
                            dresult = autoMsgDialg.ShowDialog(this);
                            // The dialog is disposed as soon as ShowDialog returns, after its
                            // result is stored in dresult.
                            autoMsgDialg.Dispose();
                            if (dresult != DialogResult.Cancel)
                            {
                                MaskProcessCeiling();
                            }
                            else
                            {
                                NewUI.Enabled = true;
                                CrossPattern = false;
                            }
                        }
                    }
                    else
                        Menu_CalibrationManual_Click(null, null);
                }
                else
                {
                    // Without a redo both flags are cleared, so the next run is a calibration
                    // unless MaskAutoState is set again.
                    RedoCaliflag = false;
                    MaskAutoState = false;
                }
            }
            catch (Exception ex)
            {
                // Any failure resets the mode flags and state counters, saves settings and shows
                // the USB error text; OK on that box calls the exit handler.
                Debug.WriteLine(ex);
                Cursor.Show();
                AutoModeUVC = false;
                MaskAutoState = false;
                calibrationState = 0;
                MaskOrCalibration = 0;
                SaveSettingToDevice();
                DialogResult dresult = MainForm.UserResetBoxFail("Info.", USBErrorStr, OKStr, CancelStr, false, Language);
                if (dresult == DialogResult.OK)
                {
                    btn_Exit_Click(null, null);
                }
            }
        }
        #endregion

        /// <summary>
        /// Reads FinalSource on a BackgroundWorker thread and shows it in laseradjustDialog when
        /// the work completes. RunWorkerCompleted is raised through the synchronization context of
        /// the thread that called RunWorkerAsync, so from the UI thread the controls are updated
        /// there. laserbeamimagetimer starts again only after the image and previewcounter are
        /// shown.
        /// </summary>
        public void DoCapture()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (sender, args) => args.Result = FinalSource;
            worker.RunWorkerCompleted += (sender, e) =>
            {
                #region Draw Result - FinalSource
                laseradjustDialog.pictureBoxLaser.Image = (Bitmap)e.Result;
                laseradjustDialog.textBox1.Text = previewcounter.ToString();
                laseradjustDialog.pictureBoxLaser.Refresh();
                laserbeamimagetimer.Start();
                #endregion
            };
            worker.RunWorkerAsync();
        }

        #region for Method
        /// <summary>
        /// When VID_List has entries, sends one 65-byte HID output report: byte 0 is report ID 0,
        /// byte 1 is 2, byte 2 is 0xFF and the other 62 bytes are zero. ListForHidDevice runs
        /// first, the report goes to OpenHIDHandle and no reply is read.
        /// </summary>
        private void BackToPointMode()
        {
            if (VID_List.Items.Count > 0)
            {
                {
                    ListForHidDevice(CompareDevice, DeviceType_List.Text, (uint)(GENERIC_WRITE | GENERIC_READ),
                             FILE_SHARE_READ | FILE_SHARE_WRITE, false, false, 1);

                    uint len = 0;
                    byte[] Buffer = new byte[65];
                    Win32Api.OVERLAPPED ReadOut;
                    ReadOut = new Win32Api.OVERLAPPED();
                    ReadOut.Offset = 0;
                    ReadOut.OffsetHigh = 0;
                    Buffer[0] = 0;
                    Buffer[1] = 2;
                    Buffer[2] = 0xff; // Back to POINT Mode
                   
                    Win32Api.WriteFile(OpenHIDHandle, Buffer, (uint)65, out len, IntPtr.Zero);
                }
            }
        }

        /// <summary>
        /// Sends an erase report and returns byte 2 of the 65-byte reply, or 0xFF when VID_List is
        /// empty. Page 15 puts 0x00 and 0xF0 in bytes 3 and 4, while page 1 and every other value
        /// put 0 and 0. For example, FlashErase(15) writes 00 02 02 00 F0 followed by 60 zero
        /// bytes.
        /// </summary>
        private int FlashErase(int pageindex)
        {
            int Failcheck = 0xff;
            if (VID_List.Items.Count > 0)
            {
                ListForHidDevice(CompareDevice, DeviceType_List.Text, (uint)(GENERIC_WRITE | GENERIC_READ),
                         FILE_SHARE_READ | FILE_SHARE_WRITE, false, false, 1);

                uint len = 0;
                byte[] Buffer = new byte[65];
                byte[] getbuf = new byte[65];
                int returnHIDDeviceBufferSize = 0;
                #region Erase
                Win32Api.OVERLAPPED ReadOut;
                ReadOut = new Win32Api.OVERLAPPED();
                ReadOut.Offset = 0;
                ReadOut.OffsetHigh = 0;
                Buffer[0] = 0;
                Buffer[1] = 2;
                Buffer[2] = 2;

                switch (pageindex)
                {
                    case 1: Buffer[3] = 0; Buffer[4] = 0; break;
                    case 15: Buffer[3] = 0; Buffer[4] = 0xf0; break;
                    default: Buffer[3] = 0; Buffer[4] = 0; break;
                }              
                Win32Api.WriteFile(OpenHIDHandle, Buffer, (uint)65, out len, IntPtr.Zero);
                Win32Api.ReadFile(OpenHIDHandle, getbuf, (uint)65, out returnHIDDeviceBufferSize, ref ReadOut);
                Failcheck = getbuf[2];
                #endregion

            }
            return Failcheck;
        }
        #endregion
    }
}
