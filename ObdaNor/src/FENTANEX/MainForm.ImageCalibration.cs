/*
 * Runs a camera-based automatic calibration for a projected touch or pen surface. It measures the
 * brightness of a white frame to choose a mask level, captures a frame with points and a frame
 * without them, and subtracts the two to find the point blobs. The blob centres become nine source
 * coordinates, which are scaled, offset and reordered before they are passed on as calibration
 * data. Along the way it changes shared form state (the image fields, calibration flags, pen/touch
 * mode and checkboxes) and restores those flags before it returns. Keystrokes and fixed sleeps
 * pace the capture steps, so the order of steps and the wait times matter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using AForge.Video;
using AForge.Video.DirectShow;
using System.Drawing.Imaging;
using AForge.Imaging;
using AForge.Imaging.Filters;
using System.Drawing;
using System.Threading;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;

namespace FENTANEX
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Works through the whole auto-calibration in sequence: white capture and brightness check
        /// with a reconnect retry, mask selection, point/no-point capture, region and blob
        /// detection, coordinate offsetting, and then the success or failure dialogs. The _Points
        /// argument is not read or written in this body; the results go into fields and device
        /// calls instead.
        /// </summary>
        private bool ImageCalibrationProcess(ref Point[] _Points)
        {
            // Nothing below assigns ret, so each return path yields false.
            bool ret = false;

            // Because && short-circuits, ImagePhotoMode(true) is only called when the video device
            // is already running. If either test fails, the method skips everything and returns
            // false.
            if (videoDevice.IsRunning && ImagePhotoMode(true))
            {
                // WaitTime is in milliseconds. The point captures below wait this full interval
                // and also half of it (500 ms) between samples.
                int WaitTime = 1000;
                // Holds the average green level (0 to 255) of the sample patch. A value of 0 is
                // treated as a failed camera and triggers the reconnect branch.
                int resultwhite = 0;
                do
                {
                    #region detect white
                    // Sends the W keystroke to the window that has focus, then sleeps so the new
                    // content can reach the camera before frames are read.
                    SendKeys.SendWait("W");
                    System.Threading.Thread.Sleep(WaitTime);
                    // Reads NewFrameTest ten times into the same field, keeping only the last
                    // frame. The earlier reads are overwritten straight away.
                    for (int i=0;i<10;i++)
                    {
                        _UVCWhiteBmp=NewFrameTest;
                    }
                    // Takes two frames one WaitTime apart. LoadMaskImageALLSP12New then combines
                    // them into the single white image used for the brightness check.
                    _UVCPointBmpTemp1 = NewFrameTest;
                    System.Threading.Thread.Sleep(WaitTime);
                    _UVCPointBmpTemp2 = NewFrameTest;
                    _UVCWhiteBmp = LoadMaskImageALLSP12New(_UVCPointBmpTemp1, _UVCPointBmpTemp2);
                    // When OutputResult is set, the combined white frame is saved as a fixed file
                    // name beside the executable, so each run replaces the previous file.
                    if (OutputResult)
                    {
                        _UVCWhiteBmp.Save(Application.StartupPath + "\\" + "White.PNG");
                    }


                    float resultgain = 0;
                    // The default patch covers a full 640x480 frame. It is only used when SPType
                    // matches neither model tested below.
                    Rectangle check = new Rectangle(0, 0, 640, 480);

                    // Each model and projector-mode pair picks its own 10x10 patch of the white
                    // frame to sample brightness from.
                    if (SPType == (byte)ObjectDDI.DDI310)
                    {
                        if (CMOSProjectorMode == 0)
                            check = new Rectangle(315, 50, 10, 10);
                        else
                            check = new Rectangle(315, 405, 10, 10);
                    }
                    else if (SPType == (byte)ObjectDDI.DDI220)
                    {
                        if (CMOSProjectorMode == 0)//320, 480;640X480
                            check = new Rectangle(635, 245, 10, 10);
                        else
                            check = new Rectangle(635, 245, 10, 10);
                    }

                    // Creates a placeholder bitmap and disposes it at once; checkbmp then holds
                    // the clone taken from the white frame.
                    Bitmap checkbmp = new Bitmap(10, 10, PixelFormat.Format24bppRgb);
                    checkbmp.Dispose();
                    // Copies only the chosen patch. PixelFormat.DontCare keeps the source frame's
                    // pixel format.
                    checkbmp = _UVCWhiteBmp.Clone(check, System.Drawing.Imaging.PixelFormat.DontCare);

                    // The loops start at 1, so in a 10x10 patch they visit rows 1 to 9 and columns
                    // 1 to 9, which is 81 pixels. That is why the sum is divided by 81. The x and
                    // y used here are not locals, so after the loop they keep their last values.
                    for (y = 1; y < checkbmp.Height; y++)
                    {
                        for (x = 1; x < checkbmp.Width; x++)
                            resultgain += checkbmp.GetPixel(x, y).G;
                    }
                    // Example: if all 81 sampled green values are 200, resultgain is 16200 and
                    // resultwhite is 16200 / 81 = 200. The cast truncates any fraction.
                    resultwhite = (int)(resultgain / 81);
                    checkbmp.Dispose();

                    #endregion

                    // A zero average is treated as a dead or black camera image. The code toggles
                    // photo mode, disconnects, and retries UVCConnect until it succeeds or the
                    // shared counter reaches 3, then goes back to re-measure.
                    if (resultwhite == 0)
                    {
                        do
                        {
                            ImagePhotoMode(false);
                            System.Threading.Thread.Sleep(WaitTime);
                            ImagePhotoMode(true);
                            this.disconnectButton_Click(null, null);
                            System.Threading.Thread.Sleep(WaitTime * 2);
                        }
                        while (this.UVCConnect() == false && ++errorcounter < 3);
                        errorcounter++;
                        // continue jumps to the outer while test. The white measurement repeats
                        // only while errorcounter is still below 3.
                        continue;
                    }
                    // A non-zero brightness leaves the retry loop at once.
                    break;
                } while (errorcounter < 3);//Retry 3 times for UVC disconnect
                // errorcounter is a field shared across calls, so it is cleared here to give the
                // next run its full retry allowance.
                errorcounter = 0;

                // Still zero after the retries means no usable image. Only the OK answer tears the
                // session down and returns; any other answer lets execution continue into the mask
                // setup with resultwhite at 0.
                if(resultwhite == 0)//Retry 3 times but no restore
                {
                    Cursor.Show();
                    DialogResult resultbox = UserResetBoxFail("Info.", Msg_UVCERROR, OKStr, CancelStr, false, Language);

                    if (resultbox == DialogResult.OK)
                    {
                        // Undoes the calibration session: it minimizes, disconnects the camera,
                        // closes and disposes the calibration form, clears the mask/calibration
                        // flags, and hands control back to the current pen mode.
                        this.WindowState = FormWindowState.Minimized;
                        this.disconnectButton_Click(null, null);
                        ImageCalibrationForm.timershow.Enabled = true;
                        ImageCalibrationForm.Close();
                        ImageCalibrationForm.Dispose();
                        MaskOrCalibration = 0;
                        cursorControl = true;
                        this.IntoCalibration = false;
                        SwitchPenTouchMode(PenMode, false);
                        Thread.Sleep(1000);
                        this.calibrationState = 0;//Clear state
                        return ret;
                    }
                }


                #region SetMask
                // Maps the measured brightness to a mask level sent to the device. Darker images
                // get higher levels, and 255 gets level 0. An SPType matching neither model leaves
                // maskstate at 0 in the first three bands.
                int maskstate = 0;
                // Values from 0 to 180 land here. For DDI310 the level rises by one for every 20
                // steps below 180, with truncation. Examples: 180 gives 4, 100 gives 4 + 80/20 =
                // 8, and 1 gives 4 + 8.95 truncated = 12.
                if (resultwhite <= 180)
                {
                    if (SPType==(byte)ObjectDDI.DDI310)
                        maskstate = 4 + (int)((180f - resultwhite) / 20f);
                    else if(SPType == (byte)ObjectDDI.DDI220)
                        maskstate = 3;

                    // The mask command is sent twice with 200 ms pauses. Afterward the white frame
                    // is re-read so the saved white image reflects the new mask.
                    MaskPhotoMode((byte)maskstate);
                    System.Threading.Thread.Sleep(200); 
                    MaskPhotoMode((byte)maskstate);
                    System.Threading.Thread.Sleep(200); 
                    _UVCWhiteBmp = NewFrameTest;
                }
                else if (resultwhite > 180 && resultwhite <= 245)
                {
                    if (SPType == (byte)ObjectDDI.DDI310)
                        maskstate = 3;
                    else if (SPType == (byte)ObjectDDI.DDI220)
                        maskstate = 2;

                    MaskPhotoMode((byte)maskstate);
                    System.Threading.Thread.Sleep(200);
                    MaskPhotoMode((byte)maskstate);
                    System.Threading.Thread.Sleep(200); 
                    _UVCWhiteBmp = NewFrameTest;
                }
                else if (resultwhite > 245 && resultwhite < 255 )
                {
                    if (SPType == (byte)ObjectDDI.DDI310)
                        maskstate = 2;
                    else if (SPType == (byte)ObjectDDI.DDI220)
                        maskstate = 1;

                    MaskPhotoMode((byte)maskstate);
                    System.Threading.Thread.Sleep(200); 
                    MaskPhotoMode((byte)maskstate);
                    System.Threading.Thread.Sleep(200);
                    _UVCWhiteBmp = NewFrameTest;
                }
                else if (resultwhite == 255)
                {
                    maskstate = 0;
                    MaskPhotoMode((byte)maskstate);
                    System.Threading.Thread.Sleep(200); 
                    MaskPhotoMode((byte)maskstate);
                    System.Threading.Thread.Sleep(200); 
                    _UVCWhiteBmp = NewFrameTest;
                }


                #endregion 
                #region detect point

                // Sends the S keystroke and waits; the frames captured in this step become the
                // with-points image.
                SendKeys.SendWait("S");
                System.Threading.Thread.Sleep(WaitTime);
                // Five reads overwrite _UVCPointBmp. Only the three timed captures that follow
                // feed the final point image.
                for (int i = 0; i < 5; i++)
                {
                    _UVCPointBmp = NewFrameTest;
                }
                System.Threading.Thread.Sleep(WaitTime);
                _UVCPointBmpTemp1 =NewFrameTest;

                System.Threading.Thread.Sleep(WaitTime / 2);
                _UVCPointBmpTemp2 = NewFrameTest;

                System.Threading.Thread.Sleep(WaitTime / 2);
                _UVCPointBmpTemp3 = NewFrameTest;
                // Three samples taken 1 s, 1.5 s and 2 s after the key press are folded into one:
                // the first two are combined, then that result is combined with the third.
                _UVCPointBmpTempFinal = LoadMaskImageALLSP12New(_UVCPointBmpTemp1, _UVCPointBmpTemp2);
                _UVCPointBmp = LoadMaskImageALLSP12New(_UVCPointBmpTempFinal, _UVCPointBmpTemp3);

                // AForge LevelsLinear stretches each channel's input range of 30 to 250 to the
                // full output range. Values at or below 30 become 0 and values at or above 250
                // become 255. The point image and the no-point image get the same filter, so they
                // stay comparable.
                LevelsLinear filter = new LevelsLinear();
                // set ranges
                filter.InRed = new AForge.IntRange(30, 250);
                filter.InGreen = new AForge.IntRange(30, 250);
                filter.InBlue = new AForge.IntRange(30, 250);
                // apply the filter
                if (EnableStretchfilter)
                    filter.ApplyInPlace(_UVCPointBmp);

                // Sends the H keystroke and repeats the same three-sample capture and combine
                // sequence to build the no-points image.
                SendKeys.SendWait("H");
                System.Threading.Thread.Sleep(WaitTime);
                _UVCPointBmpTemp1 = NewFrameTest;

                System.Threading.Thread.Sleep(WaitTime / 2);
                _UVCPointBmpTemp2 = NewFrameTest;

                System.Threading.Thread.Sleep(WaitTime / 2);
                _UVCPointBmpTemp3 = NewFrameTest;
                _UVCPointBmpTempFinal = LoadMaskImageALLSP12New(_UVCPointBmpTemp1, _UVCPointBmpTemp2);
                _UVCnoPointBmp = LoadMaskImageALLSP12New(_UVCPointBmpTempFinal, _UVCPointBmpTemp3);
                if (EnableStretchfilter)
                    filter.ApplyInPlace(_UVCnoPointBmp);
                #endregion

                // Builds a file-name prefix by joining month, day, hour, minute and second with no
                // separators or padding. All debug images from this run share it.
                DateTime old = DateTime.Now;
                string time = old.Month.ToString() + old.Day.ToString() + old.Hour.ToString() + old.Minute.ToString() + old.Second.ToString();
                if (OutputResult)
                {
                    // The white image name includes the chosen mask level. The on and off images
                    // include the measured brightness, so a saved set can be matched to the
                    // settings that produced it.
                    _UVCWhiteBmp.Save(Application.StartupPath + "\\" + time + "_" + maskstate.ToString() + "-White.PNG");
                    _UVCPointBmp.Save(Application.StartupPath + "\\" + time + "-" + resultwhite.ToString() + "-ON.PNG");
                    _UVCnoPointBmp.Save(Application.StartupPath + "\\" + time + "-" + resultwhite.ToString() + "-OFF.PNG");
                }
                // Leaves photo mode and marks the lens checkbox before the analysis starts.
                // Setting Checked from code can trigger that checkbox's change handler.
                ImagePhotoMode(false);
                this.ReadyforAuto = false;
                checkBoxLens.Checked = true;//Put lens

                //For LightPenIII don't show feedback cursor when auto calibration
                IntPtr handle = Win32Api.FindWindow(null, "LightPenIII");
                if (handle != IntPtr.Zero)
                {
                    // 0x8017 lies in the WM_APP range (0x8000 and up), so this is a private
                    // message defined by the LightPenIII window. It is sent only when a window
                    // with that exact title exists.
                    const UInt32 WM_SHOWFEEDBACKCURSOR = 0x8017;
                    Win32Api.SendMessage(handle, WM_SHOWFEEDBACKCURSOR, IntPtr.Zero, IntPtr.Zero);
                }

                // Everything below runs only when both capture images exist. If either is null,
                // the method returns without clearing the calibration flags.
                if (_UVCnoPointBmp != null && _UVCPointBmp != null)
                {
                    // path and polyline1 carry the search region from the blob step into
                    // RectCenter. If no blob qualifies, polyline1 stays all zeros and path stays
                    // empty.
                    GraphicsPath path = new GraphicsPath();
                    Point[] polyline1 = new Point[4];

                    //differ white filter noise to produce regional path and noise image

                    ResearchPICGain = PreImageDeltaProcess(_UVCWhiteBmp, _UVCnoPointBmp, 30);
                    // Cleans the white-versus-no-point difference mask: a median filter removes
                    // specks, one erosion trims thin noise, and three dilations grow the remaining
                    // area back and close gaps.
                    Median filtermedian = new Median(2);
                    ResearchPICGain = filtermedian.Apply(ResearchPICGain);
                    Erosion erosion = new Erosion();
                    ResearchPICGain = erosion.Apply(ResearchPICGain);
                    Dilatation filterdilat = new Dilatation();
                    ResearchPICGain = filterdilat.Apply(ResearchPICGain);
                    ResearchPICGain = filterdilat.Apply(ResearchPICGain);
                    ResearchPICGain = filterdilat.Apply(ResearchPICGain);

                    // Only blobs at least 100x100 are kept, ordered by size so the largest comes
                    // first.
                    BlobCounter blobCounter2 = new BlobCounter();
                    blobCounter2.MinHeight = 100;
                    blobCounter2.MinWidth = 100;
                    blobCounter2.ObjectsOrder = ObjectsOrder.Size;
                    blobCounter2.ProcessImage(ResearchPICGain);
                    Rectangle[] rects2 = blobCounter2.GetObjectsRectangles();
                    int minarea = 100;
                    int count = 0;

                    // The loop takes the first rectangle larger than 100 in both width and height,
                    // with a strict comparison, so a blob exactly 100 wide is skipped. It records
                    // it in Active_recs and then stops.
                    foreach (Rectangle recs in rects2)
                    {
                        if (recs.Width > minarea && recs.Height > minarea)
                        {
                            Active_recs = recs;

                            // The polygon added to the path is a fixed band chosen by model and
                            // projector mode; the blob rectangle itself does not shape it.
                            // Example: DDI310 in mode 0 uses the top band from y 0 to 300, and
                            // other modes use y 180 to 480.
                            if (SPType == (byte)ObjectDDI.DDI310)
                            {
                                if (CMOSProjectorMode == 0)
                                {
                                    polyline1[0].X = 0; polyline1[0].Y = 0;
                                    polyline1[1].X = 640; polyline1[1].Y = 0;
                                    polyline1[2].X = 640; polyline1[2].Y = 300;
                                    polyline1[3].X = 0; polyline1[3].Y = 300;
                                }
                                else
                                {
                                    polyline1[0].X = 0; polyline1[0].Y = 180;
                                    polyline1[1].X = 640; polyline1[1].Y = 180;
                                    polyline1[2].X = 640; polyline1[2].Y = 480;
                                    polyline1[3].X = 0; polyline1[3].Y = 480;
                                }
                            }
                            else if (SPType == (byte)ObjectDDI.DDI220)
                            {
                                if (CMOSProjectorMode == 0)
                                {
                                    polyline1[0].X = 0; polyline1[0].Y = 50;
                                    polyline1[1].X = 1280; polyline1[1].Y = 50;
                                    polyline1[2].X = 1280; polyline1[2].Y = 430;
                                    polyline1[3].X = 0; polyline1[3].Y = 430;
                                }
                                else
                                {
                                    polyline1[0].X = 0; polyline1[0].Y = 50;
                                    polyline1[1].X = 1280; polyline1[1].Y = 50;
                                    polyline1[2].X = 1280; polyline1[2].Y = 430;
                                    polyline1[3].X = 50; polyline1[3].Y = 430;
                                }
                            }

                            path.AddPolygon(polyline1);
                            count++;
                            break;//only take first qualified region     
                        }
                    }
                    //calibration image
                    if (OutputResult)
                    {
                        // Draws the search polygon in yellow onto the region mask and saves it, so
                        // the chosen band can be checked against the detected area.
                        Graphics imGraph = Graphics.FromImage(ResearchPICGain);
                        using (Pen pen = new Pen(Color.Yellow, 1))
                        {
                            imGraph.DrawPolygon(pen, polyline1);
                        }
                        imGraph.Dispose();
                        ResearchPICGain.Save(Application.StartupPath + "\\" + time + "-Region.PNG");
                    }


                    #region Calibration Process
                    List<Point> SortPoint = new List<Point>();
                    // Subtracts the no-points image from the points image using the imagedelta
                    // threshold, applies a median of size imagefilter, and dilates twice to join
                    // each point into one blob.
                    ResearchPIC = PreImageDeltaProcess(_UVCPointBmp, _UVCnoPointBmp, imagedelta);
                    Median filtermedian2 = new Median(imagefilter);
                    ResearchPIC = filtermedian2.Apply(ResearchPIC);
                    Dilatation filterdilat2 = new Dilatation();
                    ResearchPIC = filterdilat2.Apply(ResearchPIC);
                    ResearchPIC = filterdilat2.Apply(ResearchPIC);
                    // RectCenter uses the region path and fills SortPoint. Its returned count
                    // decides below whether calibration goes ahead, which needs exactly 9.
                    int block2 = RectCenter(ResearchPIC, ref path, ref SortPoint);

                    #region Closed Datalogger
                    // The search uses the exact window title "Auto Calibtation". If that window is
                    // open, the camera session and calibration form are closed here, but
                    // processing continues with the points already found.
                    IntPtr handle2 = Win32Api.FindWindow(null, "Auto Calibtation");
                    if (handle2 != IntPtr.Zero)
                    {
                        this.WindowState = FormWindowState.Minimized;
                        this.disconnectButton_Click(null, null);
                        Cursor.Show();
                        ImageCalibrationForm.timershow.Enabled = true;
                        ImageCalibrationForm.Close();
                        ImageCalibrationForm.Dispose();
                        Thread.Sleep(1000);
                        this.calibrationState = 0;//Clear state
                    }
                    #endregion
                    #endregion

                    #region Disable Shutter when auto calibration
                    // The shutter checkbox is cleared before calibration data is written. Changing
                    // Checked can trigger its handler.
                    if( checkBoxShutter.Checked)
                        checkBoxShutter.Checked = false;
                    #endregion

                    // The progress box is shown before the point count is checked, so it appears
                    // for both success and failure.
                    StartKiller();//UVC white screen service
                    UserProcessBoxOK("Anto Info.", ProcessStr, OKStr, CancelStr, false, Language, EDIGeneric);//Show calibration process bar

                    // Nine points are needed because the offset step indexes SortPoint[0] to
                    // SortPoint[8]. With fewer points those reads would fail.
                    if (block2 == 9)
                    {
                        // Thirty slots are allocated, but only indices 0 to 8 are filled; the rest
                        // stay 0.
                        float[] SrcX = new float[30];//point to calibration
                        float[] SrcY = new float[30];

                        // SortPointToList orders the detected points in place before they are
                        // indexed. The offset table below assumes this order.
                        SortPointToList(true, SortPoint);
                        if (OutputResult)
                            DrawSortPoint(SortPoint);
                        // The LE flag skips automatic masking and, further down, the region-gain
                        // step.
                        if (!LE)
                        {
                            DoAutoMask(SortPoint);
                            checkBoxMask_CheckedChanged(null, null);
                            System.Threading.Thread.Sleep(CmdTimeout * 3);

                        }
                        #region Offset
                        // Each pass handles one k. Every SortPoint[k] is scaled by 16 and shifted
                        // by a fixed offset for that model, projector mode and distortion setting,
                        // then stored in a different slot. The mapping from k to slot is 0→0, 1→5,
                        // 2→6, 3→1, 4→4, 5→7, 6→2, 7→3, 8→8.
                        for (int k = 0; k < 9; k++)
                        {
                            // DDI220 offsets depend on projector mode and NewDistortion. Example
                            // for mode 0 with NewDistortion: SortPoint[0] = (20, 15) gives SrcX[0]
                            // = 320 - 25 = 295 and SrcY[0] = 240 + 6 = 246.
                            if (SPType == (byte)ObjectDDI.DDI220)
                            {
                                if (CMOSProjectorMode == 0)
                                {
                                    if (k == 0)
                                    {
                                        if (NewDistortion)
                                        {
                                            SrcX[0] = SortPoint[0].X * 16 - 25;
                                            SrcY[0] = SortPoint[0].Y * 16 + 6;
                                        }
                                        else
                                        {
                                            SrcX[0] = SortPoint[0].X * 16 - 10;
                                            SrcY[0] = SortPoint[0].Y * 16 + 12;
                                        }

                                    }
                                    if (k == 2)
                                    {
                                        if (NewDistortion)
                                        {
                                            SrcX[6] = SortPoint[2].X * 16 - 1;
                                            SrcY[6] = SortPoint[2].Y * 16 - 3;
                                        }
                                        else
                                        {
                                            SrcX[6] = SortPoint[2].X * 16 - 1;
                                            SrcY[6] = SortPoint[2].Y * 16 + 1;
                                        }
                                    }
                                    if (k == 6)
                                    {
                                        if (NewDistortion)
                                        {
                                            SrcX[2] = SortPoint[6].X * 16;
                                            SrcY[2] = SortPoint[6].Y * 16;
                                        }
                                        else
                                        {
                                            SrcX[2] = SortPoint[6].X * 16;
                                            SrcY[2] = SortPoint[6].Y * 16;
                                        }
                                    }
                                    if (k == 8)
                                    {
                                        if (NewDistortion)
                                        {
                                            SrcX[8] = SortPoint[8].X * 16 - 15;
                                            SrcY[8] = SortPoint[8].Y * 16 - 10;
                                        }
                                        else
                                        {
                                            SrcX[8] = SortPoint[8].X * 16 - 10;
                                            SrcY[8] = SortPoint[8].Y * 16;
                                        }
                                    }
                                    if (k == 1)
                                    {
                                        if (NewDistortion)
                                        {
                                            SrcX[5] = SortPoint[1].X * 16 - 5;
                                            SrcY[5] = SortPoint[1].Y * 16 - 10;
                                        }
                                        else
                                        {
                                            SrcX[5] = SortPoint[1].X * 16;
                                            SrcY[5] = SortPoint[1].Y * 16 + 10;
                                        }
                                    }
                                    if (k == 3)
                                    {
                                        if (NewDistortion)
                                        {
                                            SrcX[1] = SortPoint[3].X * 16 - 20;
                                            SrcY[1] = SortPoint[3].Y * 16 + 5;
                                        }
                                        else
                                        {
                                            SrcX[1] = SortPoint[3].X * 16 - 15;
                                            SrcY[1] = SortPoint[3].Y * 16 + 35;
                                        }
                                    }
                                    if (k == 4)
                                    {
                                        if (NewDistortion)
                                        {
                                            SrcX[4] = SortPoint[4].X * 16 - 5;
                                            SrcY[4] = SortPoint[4].Y * 16 + 10;
                                        }
                                        else
                                        {
                                            SrcX[4] = SortPoint[4].X * 16;
                                            SrcY[4] = SortPoint[4].Y * 16;
                                        }
                                    }
                                    if (k == 5)
                                    {
                                        if (NewDistortion)
                                        {
                                            SrcX[7] = SortPoint[5].X * 16 - 10;
                                            SrcY[7] = SortPoint[5].Y * 16 + 10;
                                        }
                                        else
                                        {
                                            SrcX[7] = SortPoint[5].X * 16 - 10;
                                            SrcY[7] = SortPoint[5].Y * 16 + 10;
                                        }
                                    }
                                    if (k == 7)
                                    {
                                        if (NewDistortion)
                                        {
                                            SrcX[3] = SortPoint[7].X * 16 - 15;
                                            SrcY[3] = SortPoint[7].Y * 16;
                                        }
                                        else
                                        {
                                            SrcX[3] = SortPoint[7].X * 16;
                                            SrcY[3] = SortPoint[7].Y * 16;
                                        }
                                    }
                                }
                                else
                                {
                                    if (k == 0)
                                    {
                                        if (NewDistortion)
                                        {
                                            SrcX[0] = SortPoint[0].X * 16 - 14;
                                            SrcY[0] = SortPoint[0].Y * 16 + 14;
                                        }
                                        else
                                        {
                                            SrcX[0] = SortPoint[0].X * 16;
                                            SrcY[0] = SortPoint[0].Y * 16;
                                        }

                                    }
                                    if (k == 2)
                                    {
                                        if (NewDistortion)
                                        {
                                            SrcX[6] = SortPoint[2].X * 16 - 15;
                                            SrcY[6] = SortPoint[2].Y * 16 + 5;
                                        }
                                        else
                                        {
                                            SrcX[6] = SortPoint[2].X * 16 - 15;
                                            SrcY[6] = SortPoint[2].Y * 16 + 5;
                                        }
                                    }
                                    if (k == 6)
                                    {
                                        if (NewDistortion)
                                        {
                                            SrcX[2] = SortPoint[6].X * 16 - 25;
                                            SrcY[2] = SortPoint[6].Y * 16 + 45;
                                        }
                                        else
                                        {
                                            SrcX[2] = SortPoint[6].X * 16 - 17;
                                            SrcY[2] = SortPoint[6].Y * 16 + 10;
                                        }
                                    }
                                    if (k == 8)
                                    {
                                        if (NewDistortion)
                                        {
                                            SrcX[8] = SortPoint[8].X * 16 + 30;
                                            SrcY[8] = SortPoint[8].Y * 16 + 35;
                                        }
                                        else
                                        {
                                            SrcX[8] = SortPoint[8].X * 16 - 10;
                                            SrcY[8] = SortPoint[8].Y * 16 + 13;
                                        }
                                    }
                                    if (k == 1)
                                    {
                                        if (NewDistortion)
                                        {
                                            SrcX[5] = SortPoint[1].X * 16 + 15;
                                            SrcY[5] = SortPoint[1].Y * 16 + 5;
                                        }
                                        else
                                        {
                                            SrcX[5] = SortPoint[1].X * 16;
                                            SrcY[5] = SortPoint[1].Y * 16;
                                        }
                                    }
                                    if (k == 3)
                                    {
                                        if (NewDistortion)
                                        {
                                            SrcX[1] = SortPoint[3].X * 16 - 35;
                                            SrcY[1] = SortPoint[3].Y * 16 + 20;
                                        }
                                        else
                                        {
                                            SrcX[1] = SortPoint[3].X * 16 - 13;
                                            SrcY[1] = SortPoint[3].Y * 16 + 11;
                                        }
                                    }
                                    if (k == 4)
                                    {
                                        if (NewDistortion)
                                        {
                                            SrcX[4] = SortPoint[4].X * 16 ;
                                            SrcY[4] = SortPoint[4].Y * 16 ;
                                        }
                                        else
                                        {
                                            SrcX[4] = SortPoint[4].X * 16;
                                            SrcY[4] = SortPoint[4].Y * 16;
                                        }
                                    }
                                    if (k == 5)
                                    {
                                        if (NewDistortion)
                                        {
                                            SrcX[7] = SortPoint[5].X * 16 - 10;
                                            SrcY[7] = SortPoint[5].Y * 16 + 10;
                                        }
                                        else
                                        {
                                            SrcX[7] = SortPoint[5].X * 16 - 10;
                                            SrcY[7] = SortPoint[5].Y * 16 + 10;
                                        }
                                    }
                                    if (k == 7)
                                    {
                                        if (NewDistortion)
                                        {
                                            SrcX[3] = SortPoint[7].X * 16 + 10;
                                            SrcY[3] = SortPoint[7].Y * 16 + 35;
                                        }
                                        else
                                        {
                                            SrcX[3] = SortPoint[7].X * 16;
                                            SrcY[3] = SortPoint[7].Y * 16 + 10;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (CMOSProjectorMode == 0)
                                {
                                    if (k == 0)
                                    {
                                        SrcX[0] = SortPoint[0].X * 16 - 15;
                                        SrcY[0] = SortPoint[0].Y * 16 + 10;
                                    }
                                    if (k == 2)
                                    {
                                        SrcX[6] = SortPoint[2].X * 16 - 1;
                                        SrcY[6] = SortPoint[2].Y * 16 + 3;
                                    }
                                    if (k == 6)
                                    {
                                        SrcX[2] = SortPoint[6].X * 16 - 14;
                                        SrcY[2] = SortPoint[6].Y * 16 - 1;
                                    }
                                    if (k == 8)
                                    {
                                        SrcX[8] = SortPoint[8].X * 16 - 7;
                                        SrcY[8] = SortPoint[8].Y * 16 - 2;
                                    }
                                    if (k == 1)
                                    {
                                        SrcX[5] = SortPoint[1].X * 16 - 2;
                                        SrcY[5] = SortPoint[1].Y * 16 + 5;
                                    }
                                    if (k == 3)
                                    {
                                        SrcX[1] = SortPoint[3].X * 16 - 10;
                                        SrcY[1] = SortPoint[3].Y * 16 + 9;
                                    }
                                    if (k == 4)
                                    {
                                        SrcX[4] = SortPoint[4].X * 16;
                                        SrcY[4] = SortPoint[4].Y * 16;
                                    }
                                    if (k == 5)
                                    {
                                        SrcX[7] = SortPoint[5].X * 16 - 10;
                                        SrcY[7] = SortPoint[5].Y * 16 + 8;
                                    }
                                    if (k == 7)
                                    {
                                        SrcX[3] = SortPoint[7].X * 16;
                                        SrcY[3] = SortPoint[7].Y * 16 + 5;
                                    }
                                }
                                else
                                {
                                    if (k == 0)
                                    {
                                        SrcX[0] = SortPoint[0].X * 16 - 40;
                                        SrcY[0] = SortPoint[0].Y * 16;
                                    }
                                    if (k == 2)
                                    {
                                        SrcX[6] = SortPoint[2].X * 16 + 8;
                                        SrcY[6] = SortPoint[2].Y * 16 - 1;
                                    }
                                    if (k == 6)
                                    {
                                        SrcX[2] = SortPoint[6].X * 16 - 25;
                                        SrcY[2] = SortPoint[6].Y * 16 + 18;
                                    }
                                    if (k == 8)
                                    {
                                        SrcX[8] = SortPoint[8].X * 16 - 16;
                                        SrcY[8] = SortPoint[8].Y * 16 + 38;
                                    }
                                    if (k == 1)
                                    {
                                        SrcX[5] = SortPoint[1].X * 16 - 15;
                                        SrcY[5] = SortPoint[1].Y * 16;
                                    }
                                    if (k == 3)
                                    {
                                        SrcX[1] = SortPoint[3].X * 16 - 27;
                                        SrcY[1] = SortPoint[3].Y * 16 + 15;
                                    }
                                    if (k == 4)
                                    {
                                        SrcX[4] = SortPoint[4].X * 16 + 3;
                                        SrcY[4] = SortPoint[4].Y * 16 + 3;
                                    }
                                    if (k == 5)
                                    {
                                        SrcX[7] = SortPoint[5].X * 16 + 5;
                                        SrcY[7] = SortPoint[5].Y * 16 + 20;
                                    }
                                    if (k == 7)
                                    {
                                        SrcX[3] = SortPoint[7].X * 16 - 10;
                                        SrcY[3] = SortPoint[7].Y * 16 + 17;
                                    }
                                }
                                
                            }
                            #endregion
                        }
                        // DDI220 turns dynamic gain off. Other models first load the manual gain
                        // table and then turn it on. The region-gain handler is invoked directly,
                        // followed by a wait of three command timeouts.
                        if (!LE)
                        {
                            if (SPType == (byte)ObjectDDI.DDI220)
                                DynamaicGain = false;
                            else
                            {
                                SetManualGainTable();
                                DynamaicGain = true;
                            }
                            this.buttonRegionGain_Click(null, null);
                            System.Threading.Thread.Sleep(CmdTimeout*3);
                        }
                        if (OutputResult)
                            DrawSrcXYPoint(SrcX, SrcY);
                        // calibrationMargin is scaled by 100 and truncated to a byte. Example:
                        // 0.057 becomes 5.7 and then 5. The nine reordered coordinates are passed
                        // with the point count of 9.
                        SetDriverLessCalibrationData(9, (byte)(calibrationMargin * 100), SrcX, SrcY, true);

                        //Write data log
                        Thread savejob = new Thread(jobSave);//开启线程
                        // The log is written on a separate thread, so the completion dialog below
                        // does not wait for it.
                        savejob.Start();

                        //For checking Laser sync.still alive about auto calibration
                        if (PenMode == 1)
                        {
                            // In pen mode 1 the laser-sync checkbox is re-checked after
                            // calibration.
                            checkBoxLaserSync.Checked = true;
                        }


                        // The dialog's answer is not used; the window is restored and taken off
                        // top-most afterwards.
                        DialogResult box = UserResetBoxOK("Info.", AutoFinishStr, OKStr, CancelStr, false, Language);
                        this.WindowState = FormWindowState.Normal;
                        this.TopMost = false;
                    }
                    else
                    {
                        // When the point count is not 9, the window is restored first so the
                        // failure dialog can be seen. The LE flag sets the dialog's last argument.
                        this.WindowState = FormWindowState.Normal;
                        this.TopMost = false;

                        DialogResult boxx=DialogResult.Cancel;
                        if(LE)
                            boxx = UserResetBoxFail("Info.", AutoFailStr, OKStr, CancelStr, false, Language);
                        else
                            boxx = UserResetBoxFail("Info.", AutoFailStr, OKStr, CancelStr, true, Language);

                        if (boxx == DialogResult.OK)
                        {
                            // RedoCaliflag is only set here, after an OK on the failure dialog.
                            this.RedoCaliflag = true;
                        }
                    }

                    // Clears the calibration flags and restores the pen/touch mode on both the
                    // success and failure paths, then disposes the region path built above.
                    MaskOrCalibration = 0;
                    cursorControl = true;
                    this.IntoCalibration = false;

                    SwitchPenTouchMode(PenMode, false);
                    path.Dispose();
                }
            }
            // Reached after the full run, and also straight away when the video device was not
            // running or photo mode could not be entered.
            return ret;
        }
    }
}
