/*
 * Decodes each input report from the touch board and routes it by the kind byte at index 1. One
 * path serves touch-capable devices, one drives the first point as absolute mouse reports, one
 * takes pre-scaled points without calibration, and one logs raw traffic or switches mode.
 * ShowHIDData is the single entry point: CollectPoints unpacks and clamps the points,
 * StoreRawPoints keeps the raw positions, WarpAll then BlendWarped correct them, and pen-tracking,
 * mouse-report or light-point helpers emit the output. State passes between reports in form fields
 * (per-pen histories, pen-use flags, speeds, cursorControl, Trigerflag), so each report's handling
 * depends on what earlier reports left. A report with zero points acts as the lift that closes the
 * contact opened by earlier reports.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace ObdaNor
{
    public partial class DriverForm : Form
    {
        private Icon connectIconCache;
        /// <summary>
        /// Byte 1 selects the branch and byte 4 is the point count. The buffer must hold at least
        /// 65 bytes, because point records are read up to index 64 and the log path copies 63 bytes
        /// starting at index 2.
        /// </summary>
        public void ShowHIDData(byte[] buffer)
        {
            // Collects this report's log text; CollectPoints appends the points to it only while
            // the form is visible.
            string str1 = string.Empty;
            uint lpNumberOfBytesWritten = 0;
            // One output buffer, sized to the device's output report length, is reused by every
            // report written during this call, so each writer overwrites only the bytes it sets.
            byte[] lpBuffer = new byte[OpenCapabilities.OutputReportByteLength];
            // Ten slots match the most points any branch keeps once CollectPoints has clamped the
            // count.
            float[] warpedX = new float[10];
            float[] warpedY = new float[10];
            bool[] penStates;
            Point[] p2 = new Point[10];
            // Touch-device branch: kind byte 1 with TouchDeviceFlag set emits multi-touch contact
            // reports instead of mouse reports.
            if ((int)buffer[1] == 1 && this.TouchDeviceFlag)
            {
                if (this.connectIconCache == null)
                    this.connectIconCache = new Icon(this.GetType(), "Connect.ico");
                this.notifyIcon1.Icon = this.connectIconCache;
                // Besides filling p2, CollectPoints writes the clamped count back into buffer[4],
                // so every later read of buffer[4] in this branch sees at most 10.
                if ((int)buffer[4] > 0)
                    this.CollectPoints(buffer, 10, this.checkBox5.Checked, p2, ref str1);
                if ((int)buffer[4] > 0)
                {
                    int count = buffer[4];
                    this.StoreRawPoints(p2, count);
                    // The area is chosen once, from the first point's output of the first warper,
                    // and reused for every other point of the same report, so all points of one
                    // report share one blend.
                    int area = 0;
                    for (int index = 0; index < count; ++index)
                    {
                        // WarpAll must run before PointInArea and BlendWarped for the same point,
                        // since both read the warpedByffer fields it has just filled.
                        this.WarpAll(p2[index].X, p2[index].Y);
                        if (index == 0)
                            area = this.PointInArea((int)this.warpedByffer1X, (int)this.warpedByffer1Y);
                        this.BlendWarped(area, out warpedX[index], out warpedY[index]);
                    }
                    for (int index = 0; index < count; ++index)
                    {
                        // Non-positive coordinates are pushed to 1, e.g. -3.2 becomes 1, so no
                        // value handed on from here is zero or negative.
                        if (warpedX[index] <= 0f)
                            warpedX[index] = 1f;
                        if (warpedY[index] <= 0f)
                            warpedY[index] = 1f;
                    }
                    // Starts as the raw count; when pen histories exist it is reset and recounted
                    // by UpdatePenTrack below.
                    this.newPenCount = count;
                    if (!this.MouseorPoint)
                    {
                        // Lower bound for the speed that UpdatePenTrack computes.
                        double num = 40.0;
                        // All pen flags are cleared for each report, so a pen counts as in use
                        // only if its flag is set again during this report.
                        this.pen1Use = this.pen2Use = this.pen3Use = this.pen4Use = this.pen5Use = false;
                        this.pen6Use = this.pen7Use = this.pen8Use = this.pen9Use = this.pen10Use = false;
                        // With every history empty this is the first report of a contact, so
                        // cursorControl is cleared and the first-contact path below runs.
                        if (this.ePoint1.Count == 0 && this.ePoint2.Count == 0 && this.ePoint3.Count == 0 && this.ePoint4.Count == 0 && this.ePoint5.Count == 0 && this.ePoint6.Count == 0 && this.ePoint7.Count == 0 && this.ePoint8.Count == 0 && this.ePoint9.Count == 0 && this.ePoint10.Count == 0)
                            this.cursorControl = false;
                        if (this.ePoint1.Count > 0 || this.ePoint2.Count > 0 || this.ePoint3.Count > 0 || this.ePoint4.Count > 0 || this.ePoint5.Count > 0 || this.ePoint6.Count > 0 || this.ePoint7.Count > 0 || this.ePoint8.Count > 0 || this.ePoint9.Count > 0 || this.ePoint10.Count > 0)
                        {
                            // Zeroed so that UpdatePenTrack adds exactly one for each pen whose
                            // flag is set.
                            this.newPenCount = 0;
                            List<Point> IDPoint = new List<Point>();
                            for (int index = 0; index < count; ++index)
                                IDPoint.Add(new Point((int)warpedX[index], (int)warpedY[index]));
                            // The warped points are truncated to int and handed to IDCheckFunction
                            // by reference; the list is then discarded.
                            this.IDCheckFunction(ref IDPoint);
                            IDPoint.Clear();
                            // Pens are visited in order 1 to 10. A pen not in use gets a point-up
                            // if its oldest entry is non-zero, plus a (0,0) entry. A pen in use
                            // gets its last point and speed refreshed.
                            this.UpdatePenTrack(this.pen1Use, this.ePoint1, ref this.p1LastPoint, ref this.speed1, (ushort)1, num, ref lpBuffer, ref lpNumberOfBytesWritten);
                            this.UpdatePenTrack(this.pen2Use, this.ePoint2, ref this.p2LastPoint, ref this.speed2, (ushort)2, num, ref lpBuffer, ref lpNumberOfBytesWritten);
                            this.UpdatePenTrack(this.pen3Use, this.ePoint3, ref this.p3LastPoint, ref this.speed3, (ushort)3, num, ref lpBuffer, ref lpNumberOfBytesWritten);
                            this.UpdatePenTrack(this.pen4Use, this.ePoint4, ref this.p4LastPoint, ref this.speed4, (ushort)4, num, ref lpBuffer, ref lpNumberOfBytesWritten);
                            this.UpdatePenTrack(this.pen5Use, this.ePoint5, ref this.p5LastPoint, ref this.speed5, (ushort)5, num, ref lpBuffer, ref lpNumberOfBytesWritten);
                            this.UpdatePenTrack(this.pen6Use, this.ePoint6, ref this.p6LastPoint, ref this.speed6, (ushort)6, num, ref lpBuffer, ref lpNumberOfBytesWritten);
                            this.UpdatePenTrack(this.pen7Use, this.ePoint7, ref this.p7LastPoint, ref this.speed7, (ushort)7, num, ref lpBuffer, ref lpNumberOfBytesWritten);
                            this.UpdatePenTrack(this.pen8Use, this.ePoint8, ref this.p8LastPoint, ref this.speed8, (ushort)8, num, ref lpBuffer, ref lpNumberOfBytesWritten);
                            this.UpdatePenTrack(this.pen9Use, this.ePoint9, ref this.p9LastPoint, ref this.speed9, (ushort)9, num, ref lpBuffer, ref lpNumberOfBytesWritten);
                            this.UpdatePenTrack(this.pen10Use, this.ePoint10, ref this.p10LastPoint, ref this.speed10, (ushort)10, num, ref lpBuffer, ref lpNumberOfBytesWritten);
                        }
                    }
                    if (this.IntoCalibration && !this.cursorControl)
                    {
                        // Trigerflag is armed on the first report of a touch and consumed by the
                        // lift report, so each touch produces one calibration step.
                        if (!this.Trigerflag)
                            this.Trigerflag = true;
                        // NewPoint holds the raw, unwarped first point stored by StoreRawPoints;
                        // it is overwritten on every report, so the position in the last report
                        // before lift is the one used.
                        this.NewPoint = new Point(this.CursorX, this.CursorY);
                        if (this.calibrationState > 0)
                            this.target.Image = this.target3.Image;
                    }
                    // A warp that cannot be computed (a degenerate calibration) gives NaN: no point goes out.
                    else if (!this.IntoCalibration && !float.IsNaN(warpedX[0]))
                    {
                        // First-contact path: runs when no contact is in progress and the
                        // checkBox1 option is on.
                        if (!this.cursorControl && this.checkBox1.Checked)
                        {
                            // Edge checks use the first point only. For example, with screenWidth
                            // 1920 a warped X of 1920 sets RightSideFlag and returns, which skips
                            // touch-down, logging and the history bookkeeping at the end.
                            this.RightSideFlag = this.LeftSideFlag = this.TopSideFlag = this.BottomSideFlag = false;
                            if (warpedX[0] >= this.screenWidth)
                            {
                                this.RightSideFlag = true;
                                return;
                            }
                            if (warpedX[0] <= 0f)
                            {
                                this.LeftSideFlag = true;
                                return;
                            }
                            if (warpedY[0] >= this.screenHeight)
                            {
                                this.BottomSideFlag = true;
                                return;
                            }
                            if (warpedY[0] <= 0f)
                            {
                                this.TopSideFlag = true;
                                return;
                            }
                            if (!this.MouseorPoint)
                            {
                                // Each of the ten pens receives one history entry: its point if
                                // its index is below count, otherwise a (0,0) placeholder, so all
                                // ten histories grow by one together.
                                this.AddTouchPoint(0, count, warpedX, warpedY, this.ePoint1, ref this.p1LastPoint, ref this.pen1Use);
                                this.AddTouchPoint(1, count, warpedX, warpedY, this.ePoint2, ref this.p2LastPoint, ref this.pen2Use);
                                this.AddTouchPoint(2, count, warpedX, warpedY, this.ePoint3, ref this.p3LastPoint, ref this.pen3Use);
                                this.AddTouchPoint(3, count, warpedX, warpedY, this.ePoint4, ref this.p4LastPoint, ref this.pen4Use);
                                this.AddTouchPoint(4, count, warpedX, warpedY, this.ePoint5, ref this.p5LastPoint, ref this.pen5Use);
                                this.AddTouchPoint(5, count, warpedX, warpedY, this.ePoint6, ref this.p6LastPoint, ref this.pen6Use);
                                this.AddTouchPoint(6, count, warpedX, warpedY, this.ePoint7, ref this.p7LastPoint, ref this.pen7Use);
                                this.AddTouchPoint(7, count, warpedX, warpedY, this.ePoint8, ref this.p8LastPoint, ref this.pen8Use);
                                this.AddTouchPoint(8, count, warpedX, warpedY, this.ePoint9, ref this.p9LastPoint, ref this.pen9Use);
                                this.AddTouchPoint(9, count, warpedX, warpedY, this.ePoint10, ref this.p10LastPoint, ref this.pen10Use);
                                penStates = this.CurrentPenStates();
                                // The first touch-down uses the count from buffer[4], already
                                // clamped by CollectPoints.
                                this.sendSP10_PointInput(buffer[4], ref penStates, ref lpBuffer, ref this.OpenHIDHandle, ref this.OpenCapabilities, ref lpNumberOfBytesWritten);
                                this.touchDown = true;
                            }
                            // Set even in light-point mode, so the following reports of this
                            // contact take the continuing branch.
                            this.cursorControl = true;
                        }
                        else
                        {
                            // Continuing contact: repeats touch-down with the current pen flags
                            // and the pen count recomputed by UpdatePenTrack.
                            if (!this.MouseorPoint && this.checkBox1.Checked)
                            {
                                penStates = this.CurrentPenStates();
                                this.sendSP10_PointInput(this.newPenCount, ref penStates, ref lpBuffer, ref this.OpenHIDHandle, ref this.OpenCapabilities, ref lpNumberOfBytesWritten);
                            }
                            if (this.MouseorPoint)
                            {
                                // Counts 5 to 10 forward only the first five points.
                                switch (count)
                                {
                                    case 1:
                                        this.SendLightPoint(this.ToPoint(warpedX, warpedY, 0));
                                        break;
                                    case 2:
                                        this.SendDualLightPoint(this.ToPoint(warpedX, warpedY, 0), this.ToPoint(warpedX, warpedY, 1));
                                        break;
                                    case 3:
                                        this.SendLightThreePoint(this.ToPoint(warpedX, warpedY, 0), this.ToPoint(warpedX, warpedY, 1), this.ToPoint(warpedX, warpedY, 2));
                                        break;
                                    case 4:
                                        this.SendLightFourPoint(this.ToPoint(warpedX, warpedY, 0), this.ToPoint(warpedX, warpedY, 1), this.ToPoint(warpedX, warpedY, 2), this.ToPoint(warpedX, warpedY, 3));
                                        break;
                                    case 5:
                                    case 6:
                                    case 7:
                                    case 8:
                                    case 9:
                                    case 10:
                                        this.SendLightFivePoint(this.ToPoint(warpedX, warpedY, 0), this.ToPoint(warpedX, warpedY, 1), this.ToPoint(warpedX, warpedY, 2), this.ToPoint(warpedX, warpedY, 3), this.ToPoint(warpedX, warpedY, 4));
                                        break;
                                }
                            }
                        }
                    }
                    this.AddLogLine(str1);
                    // Light-point mode keeps no speed or history state, so it returns before the
                    // bookkeeping below.
                    if (this.MouseorPoint)
                        return;
                    // Count and speeds are saved for the next report; the lift report reads
                    // oldPenCount to release the right number of contacts.
                    this.oldPenCount = this.newPenCount;
                    this.oldspeed1 = this.speed1;
                    this.oldspeed2 = this.speed2;
                    this.oldspeed3 = this.speed3;
                    this.oldspeed4 = this.speed4;
                    this.oldspeed5 = this.speed5;
                    this.oldspeed6 = this.speed6;
                    this.oldspeed7 = this.speed7;
                    this.oldspeed8 = this.speed8;
                    this.oldspeed9 = this.speed9;
                    this.oldspeed10 = this.speed10;
                    // Each history holding more than one entry drops its oldest entry once per
                    // report; a history is never trimmed below one entry here.
                    if (this.ePoint1.Count > 1)
                        this.ePoint1.RemoveAt(0);
                    if (this.ePoint2.Count > 1)
                        this.ePoint2.RemoveAt(0);
                    if (this.ePoint3.Count > 1)
                        this.ePoint3.RemoveAt(0);
                    if (this.ePoint4.Count > 1)
                        this.ePoint4.RemoveAt(0);
                    if (this.ePoint5.Count > 1)
                        this.ePoint5.RemoveAt(0);
                    if (this.ePoint6.Count > 1)
                        this.ePoint6.RemoveAt(0);
                    if (this.ePoint7.Count > 1)
                        this.ePoint7.RemoveAt(0);
                    if (this.ePoint8.Count > 1)
                        this.ePoint8.RemoveAt(0);
                    if (this.ePoint9.Count > 1)
                        this.ePoint9.RemoveAt(0);
                    if (this.ePoint10.Count > 1)
                        this.ePoint10.RemoveAt(0);
                    // The flags of this report become the old flags that a following lift report
                    // uses to decide which contacts to release.
                    this.oldPen1Use = this.pen1Use;
                    this.oldPen2Use = this.pen2Use;
                    this.oldPen3Use = this.pen3Use;
                    this.oldPen4Use = this.pen4Use;
                    this.oldPen5Use = this.pen5Use;
                    this.oldPen6Use = this.pen6Use;
                    this.oldPen7Use = this.pen7Use;
                    this.oldPen8Use = this.pen8Use;
                    this.oldPen9Use = this.pen9Use;
                    this.oldPen10Use = this.pen10Use;
                }
                else
                {
                    // Lift report: when a calibration touch was armed, the stored raw NewPoint is
                    // submitted as one calibration step and the flag is consumed.
                    if (this.IntoCalibration && this.Trigerflag)
                    {
                        this.calibrationstateNew(this.NewPoint);
                        this.Trigerflag = false;
                        if (this.calibrationState > 0)
                            this.target.Image = this.target4.Image;
                    }
                    // CollectPoints is not called for an empty report, so str1 starts empty; with
                    // 12 log entries the line reads "0012    Mode :0     0 points   ".
                    str1 = str1 + "Mode :" + (int)buffer[4] + "     ";
                    str1 = str1 + (int)buffer[4] + " points   ";
                    str1 = string.Format("{0:0000}    ", (object)this.listBox2.Items.Count) + str1;
                    this.listBox2.Items.Insert(0, (object)str1);
                    this.RightSideFlag = this.LeftSideFlag = this.TopSideFlag = this.BottomSideFlag = false;
                    // The release is built from the flags saved at the end of the last touch
                    // report, not from the current flags.
                    penStates = new bool[10]
                    {
                        this.oldPen1Use,
                        this.oldPen2Use,
                        this.oldPen3Use,
                        this.oldPen4Use,
                        this.oldPen5Use,
                        this.oldPen6Use,
                        this.oldPen7Use,
                        this.oldPen8Use,
                        this.oldPen9Use,
                        this.oldPen10Use
                    };
                    if (!this.MouseorPoint)
                    {
                        if (this.checkBox1.Checked)
                        {
                            // After the touch-up, every flag and history is wiped, so the next
                            // touch report meets empty histories and is treated as a first
                            // contact.
                            this.sendSP10TouchUp(this.oldPenCount, ref penStates, ref lpBuffer, ref this.OpenHIDHandle, ref this.OpenCapabilities, ref lpNumberOfBytesWritten);
                            this.pen1Use = this.pen2Use = this.pen3Use = this.pen4Use = this.pen5Use = false;
                            this.oldPen1Use = this.oldPen2Use = this.oldPen3Use = this.oldPen4Use = this.oldPen5Use = false;
                            this.pen6Use = this.pen7Use = this.pen8Use = this.pen9Use = this.pen10Use = false;
                            this.oldPen6Use = this.oldPen7Use = this.oldPen8Use = this.oldPen9Use = this.oldPen10Use = false;
                            this.ePoint1.Clear();
                            this.ePoint2.Clear();
                            this.ePoint3.Clear();
                            this.ePoint4.Clear();
                            this.ePoint5.Clear();
                            this.ePoint6.Clear();
                            this.ePoint7.Clear();
                            this.ePoint8.Clear();
                            this.ePoint9.Clear();
                            this.ePoint10.Clear();
                        }
                    }
                    else
                    {
                        // In light-point mode the lift is signalled to the window whose title is
                        // "Dual Pen White Board", with WM_AP and no parameters.
                        IntPtr window = FindWindow(null, "Dual Pen White Board");
                        SendMessage(window, WM_AP, IntPtr.Zero, IntPtr.Zero);
                    }
                    this.touchDown = false;
                    this.cursorControl = false;
                    // The hotkey area check runs on lift only when Trigerflag is still set,
                    // KeyState is off and ONOFFRecord is positive; clearing the flag stops it from
                    // repeating.
                    if (this.Trigerflag && !this.KeyState && (int)this.ONOFFRecord > 0)
                    {
                        this.checkHotKeyPointInArea(this.HotKeyBuffer.X, this.HotKeyBuffer.Y);
                        this.Trigerflag = false;
                    }
                }
            }
            else if ((int)buffer[1] == 1 && !this.TouchDeviceFlag)
            {
                // Mouse branch: the same report kind without TouchDeviceFlag drives the first
                // point as absolute mouse reports, or forwards the points in light-point mode.
                if (this.connectIconCache == null)
                    this.connectIconCache = new Icon(this.GetType(), "Connect.ico");
                this.notifyIcon1.Icon = this.connectIconCache;
                if ((int)buffer[4] > 0)
                    this.CollectPoints(buffer, 10, false, p2, ref str1);
                if ((int)buffer[4] > 0)
                {
                    int count = buffer[4];
                    this.StoreRawPoints(p2, count);
                    // A single point gets the full four-warper blend; several points go through
                    // the first warper only and are not blended.
                    if (count == 1)
                    {
                        this.WarpAll(p2[0].X, p2[0].Y);
                        this.BlendWarped(this.PointInArea((int)this.warpedByffer1X, (int)this.warpedByffer1Y), out warpedX[0], out warpedY[0]);
                    }
                    else
                    {
                        for (int index = 0; index < count; ++index)
                        {
                            // Each slot is seeded with the raw value before warper writes through
                            // its ref parameters.
                            warpedX[index] = p2[index].X;
                            warpedY[index] = p2[index].Y;
                            this.warper.warp((float)p2[index].X, (float)p2[index].Y, ref warpedX[index], ref warpedY[index]);
                        }
                    }
                    this.newPenCount = count;
                    if (this.IntoCalibration && !this.cursorControl)
                    {
                        if (!this.Trigerflag)
                            this.Trigerflag = true;
                        this.NewPoint = new Point(this.CursorX, this.CursorY);
                        if (this.calibrationState > 0)
                            this.target.Image = this.target3.Image;
                    }
                    // A warp that cannot be computed (a degenerate calibration) gives NaN: no point goes out.
                    else if (!this.IntoCalibration && !float.IsNaN(warpedX[0]))
                    {
                        // wPx and wPy keep the first warped point of every non-calibration report.
                        this.wPx = warpedX[0];
                        this.wPy = warpedY[0];
                        if (!this.cursorControl && this.checkBox1.Checked)
                        {
                            this.RightSideFlag = this.LeftSideFlag = this.TopSideFlag = this.BottomSideFlag = false;
                            // Each edge hit also sets buttonDown, so the next lift report clears
                            // the side flags and cursorControl.
                            if (warpedX[0] >= this.screenWidth)
                            {
                                this.RightSideFlag = true;
                                this.buttonDown = true;
                                return;
                            }
                            if (warpedX[0] <= 0f)
                            {
                                this.LeftSideFlag = true;
                                this.buttonDown = true;
                                return;
                            }
                            if (warpedY[0] >= this.screenHeight)
                            {
                                this.BottomSideFlag = true;
                                this.buttonDown = true;
                                return;
                            }
                            if (warpedY[0] <= 0f)
                            {
                                this.TopSideFlag = true;
                                this.buttonDown = true;
                                return;
                            }
                            // While RKeyFlag is set, no button-down report is written on first
                            // contact.
                            if (!this.MouseorPoint && !this.RKeyFlag)
                            {
                                if (count >= 1)
                                    this.WriteMouseReport(lpBuffer, 1, warpedX[0], warpedY[0]);
                                this.MouselastPoint.X = warpedX[0];
                                this.MouselastPoint.Y = warpedY[0];
                                this.cursorControl = true;
                                this.buttonDown = true;
                            }
                            if (this.MouseorPoint)
                                this.SendLightPoints(count, warpedX, warpedY);
                        }
                        else
                        {
                            // Clamping to one pixel inside the screen keeps the scaled value below
                            // 32768: with width 1920, an X of 1925 becomes 1919 and scales to
                            // 32750.
                            if (warpedX[0] >= this.screenWidth)
                                warpedX[0] = this.screenWidth - 1f;
                            if (warpedY[0] >= this.screenHeight)
                                warpedY[0] = this.screenHeight - 1f;
                            // Dwell test: both axes must stay within 5 pixels of RKeyPoint. For
                            // example, (103,98) against (100,100) passes, while (106,100) fails
                            // and restarts the dwell.
                            if (Math.Abs(this.RKeyPoint.X - warpedX[0]) <= 5f && Math.Abs(this.RKeyPoint.Y - warpedY[0]) <= 5f)
                            {
                                // The timer is started only once per dwell, because it stays
                                // enabled while the point keeps still.
                                if (!this.XP_RKey_timer.Enabled && this.checkBox1.Checked)
                                {
                                    this.XP_RKey_timer.Enabled = true;
                                    this.XP_RKey_timer.Start();
                                }
                                // Once RKeyFlag is set, a report with button 2 and then one with
                                // button 0 are written, the contact state is reset, and this
                                // thread blocks for 500 ms before returning without logging.
                                if (this.RKeyFlag && this.checkBox1.Checked)
                                {
                                    this.WriteMouseReport(lpBuffer, 2, warpedX[0], warpedY[0]);
                                    this.WriteMouseReport(lpBuffer, 0, warpedX[0], warpedY[0]);
                                    this.buttonDown = false;
                                    this.cursorControl = false;
                                    Thread.Sleep(500);
                                    return;
                                }
                            }
                            else
                            {
                                // The point moved, so the dwell timer stops and the reference
                                // point moves to the current position.
                                this.XP_RKey_timer.Enabled = false;
                                this.XP_RKey_timer.Stop();
                                this.RKeyPoint.X = warpedX[0];
                                this.RKeyPoint.Y = warpedY[0];
                            }
                            // Ordinary movement repeats button value 1 at the clamped first point.
                            if (!this.MouseorPoint && count >= 1 && this.checkBox1.Checked)
                                this.WriteMouseReport(lpBuffer, 1, warpedX[0], warpedY[0]);
                            this.buttonDown = true;
                            if (this.MouseorPoint)
                                this.SendLightPoints(count, warpedX, warpedY);
                        }
                    }
                    this.AddLogLine(str1);
                }
                else
                {
                    // Lift report: a pending calibration point is submitted here, exactly as in
                    // the touch-device branch.
                    if (this.IntoCalibration && this.Trigerflag)
                    {
                        this.calibrationstateNew(this.NewPoint);
                        this.Trigerflag = false;
                        if (this.calibrationState > 0)
                            this.target.Image = this.target4.Image;
                    }
                    str1 = str1 + (int)buffer[4] + " points   ";
                    str1 = string.Format("{0:0000}    ", (object)this.listBox2.Items.Count) + str1;
                    this.listBox2.Items.Insert(0, (object)str1);
                    // warpedX and warpedY are never filled in an empty report, so this release
                    // report carries position 0,0; otherwise the pending RKeyFlag is consumed
                    // here.
                    if (!this.RKeyFlag && this.checkBox1.Checked)
                        this.WriteMouseReport(lpBuffer, 0, warpedX[0], warpedY[0]);
                    else
                        this.RKeyFlag = false;
                    // Contact state is reset only if a button-down was recorded during the
                    // contact.
                    if (this.buttonDown)
                    {
                        this.RightSideFlag = this.LeftSideFlag = this.TopSideFlag = this.BottomSideFlag = false;
                        this.cursorControl = false;
                        this.buttonDown = false;
                    }
                    if (!this.MouseorPoint)
                        return;
                    IntPtr window = FindWindow(null, "Dual Pen White Board");
                    SendMessage(window, WM_AP, IntPtr.Zero, IntPtr.Zero);
                }
            }
            else if ((int)buffer[1] == 50)
            {
                // Kind 50 carries points already in the 0..32768 device range; at most five are
                // kept and no calibration warp is applied.
                if (this.connectIconCache == null)
                    this.connectIconCache = new Icon(this.GetType(), "Connect.ico");
                this.notifyIcon1.Icon = this.connectIconCache;
                if ((int)buffer[4] > 0)
                    this.CollectPoints(buffer, 5, false, p2, ref str1);
                if ((int)buffer[4] > 0)
                {
                    // Counts how many of the five per-point bytes at 6, 12, 18, 24 and 30 are
                    // zero.
                    int num = 0;
                    for (int index = 0; index < 5; ++index)
                    {
                        if ((int)buffer[6 + index * 6] == 0)
                            ++num;
                    }
                    // All five zero is treated as a lift: only the whiteboard window is notified,
                    // and only in light-point mode.
                    if (num == 5)
                    {
                        if (!this.MouseorPoint)
                            return;
                        IntPtr window = FindWindow(null, "Dual Pen White Board");
                        SendMessage(window, WM_AP, IntPtr.Zero, IntPtr.Zero);
                        return;
                    }
                    int count = buffer[4];
                    this.StoreRawPoints(p2, count);
                    for (int index = 0; index < count; ++index)
                    {
                        // Scales device units to pixels and truncates, e.g. raw X 16384 with width
                        // 1920 gives 16384*1920/32768 = 960.
                        warpedX[index] = (int)(p2[index].X * this.screenWidth / 32768f);
                        warpedY[index] = (int)(p2[index].Y * this.screenHeight / 32768f);
                    }
                    this.newPenCount = count;
                    // Outside light-point mode the report only updates the stored raw points.
                    if (!this.MouseorPoint)
                        return;
                    if (count == 1)
                        Debug.WriteLine(warpedX[0].ToString() + "," + warpedY[0].ToString());
                    this.SendLightPoints(count, warpedX, warpedY);
                }
            }
            else if ((int)buffer[1] == 250 && this.checkBoxLOG.Checked)
            {
                // Kind 250 with logging enabled dumps the report payload as hex text.
                byte[] numArray = new byte[63];
                string str3 = string.Empty;
                // Copies bytes 2 through 64 of the report.
                Array.Copy((Array)buffer, 2, (Array)numArray, 0, 63);
                for (int index = 0; index < numArray.Length; ++index)
                    str3 = str3 + string.Format("{0:X2}", (object)numArray[index]) + "   ";
                // The new entry, headed by the current time, is put above the existing log text,
                // so the newest appears first.
                this.formrs232log.textBoxlog.Text = (object)DateTime.Now + "\r\n" + str3 + "\r\n" + this.formrs232log.textBoxlog.Text;
            }
            else if ((int)buffer[1] == 250 && !this.checkBoxLOG.Checked && (this.OSver.getOSLegacy().ToString() == "XP" || this.OSver.getOSLegacy().ToString() == "Vista"))
                this.XPMode();
        }

        /// <summary>
        /// Decodes ten 6-byte point records, each with a little-endian X and Y, e.g. bytes
        /// 0x34,0x12 give 4660. It copies the first min(buffer[4], maxPoints) records into p2 and
        /// writes that count back into buffer[4]. It then appends the points to str1 and draws them
        /// when the form is visible.
        /// </summary>
        private void CollectPoints(byte[] buffer, int maxPoints, bool scaleDown, Point[] p2, ref string str1)
        {
            Point[] p1 = new Point[10];
            byte b = 0;
            // All ten records are decoded whatever the count, so the buffer must reach index 64.
            for (int index = 0; index < 10; ++index)
            {
                p1[index].X = (int)buffer[7 + index * 6] + (int)buffer[8 + index * 6] * 256;
                p1[index].Y = (int)buffer[9 + index * 6] + (int)buffer[10 + index * 6] * 256;
            }
            // Examples: buffer[4] = 12 with maxPoints 10 keeps 10; with maxPoints 5, a claimed 7
            // keeps 5; a claimed 3 keeps 3.
            for (int index = 0; index < (int)buffer[4]; ++index)
            {
                p2[(int)b] = p1[index];
                ++b;
                if ((int)b >= maxPoints)
                    break;
            }
            // Writing the clamped count back is what stops later reads of buffer[4] from indexing
            // past the 10-slot arrays.
            buffer[4] = b;
            // When the form is hidden, str1 is left unchanged and nothing is drawn, so log lines
            // carry only their counter.
            if (!this.Visible)
                return;
            str1 = str1 + (int)b + " points   ";
            for (int index = 0; index < (int)b; ++index)
            {
                // The division by 16 affects only the log text, e.g. 4660 is shown as 291; p2
                // keeps the full values.
                if (scaleDown)
                {
                    str1 = str1 + (p2[index].X / 16) + " ,";
                    str1 = str1 + (p2[index].Y / 16) + "   ";
                }
                else
                {
                    str1 = str1 + p2[index].X + " ,";
                    str1 = str1 + p2[index].Y + "   ";
                }
            }
            // Points are drawn only outside calibration.
            if (!this.IntoCalibration)
                this.DrawPoint(p2, b);
        }

        /// <summary>
        /// Keeps the raw, unwarped points of this report. The first point goes to CursorX and
        /// CursorY, which calibration uses as NewPoint. Fields for indexes at or beyond count keep
        /// the values from an earlier report.
        /// </summary>
        private void StoreRawPoints(Point[] points, int count)
        {
            if (count >= 1)
            {
                this.CursorX = points[0].X;
                this.CursorY = points[0].Y;
            }
            if (count >= 2)
            {
                this.x2 = points[1].X;
                this.y2 = points[1].Y;
            }
            if (count >= 3)
            {
                this.x3 = points[2].X;
                this.y3 = points[2].Y;
            }
            if (count >= 4)
            {
                this.x4 = points[3].X;
                this.y4 = points[3].Y;
            }
            if (count >= 5)
            {
                this.x5 = points[4].X;
                this.y5 = points[4].Y;
            }
            if (count >= 6)
            {
                this.x6 = points[5].X;
                this.y6 = points[5].Y;
            }
            if (count >= 7)
            {
                this.x7 = points[6].X;
                this.y7 = points[6].Y;
            }
            if (count >= 8)
            {
                this.x8 = points[7].X;
                this.y8 = points[7].Y;
            }
            if (count >= 9)
            {
                this.x9 = points[8].X;
                this.y9 = points[8].Y;
            }
            if (count >= 10)
            {
                this.x10 = points[9].X;
                this.y10 = points[9].Y;
            }
        }

        /// <summary>
        /// Runs the same raw point through all four warpers and leaves the results in the shared
        /// warpedByffer fields. Each call overwrites them, so BlendWarped must read them before the
        /// next point is warped.
        /// </summary>
        private void WarpAll(float px, float py)
        {
            this.warper.warp(px, py, ref this.warpedByffer1X, ref this.warpedByffer1Y);
            this.warper2.warp(px, py, ref this.warpedByffer2X, ref this.warpedByffer2Y);
            this.warper3.warp(px, py, ref this.warpedByffer3X, ref this.warpedByffer3Y);
            this.warper4.warp(px, py, ref this.warpedByffer4X, ref this.warpedByffer4Y);
        }

        /// <summary>
        /// Combines the four warper outputs by the area from PointInArea. Each blend uses a ratio
        /// of the coordinate to half the screen, so the result moves from one warper's output
        /// toward a neighbour's as the point nears the middle.
        /// </summary>
        private void BlendWarped(int area, out float blendX, out float blendY)
        {
            float ratio;
            switch (area)
            {
                case 1:
                    // Example with height 1080: a Y of 270 gives ratio 0.5, so X becomes half
                    // warper 1 plus half warper 3; at Y = 0 it is warper 1 alone, and at Y = 540
                    // warper 3 alone.
                    ratio = this.warpedByffer1Y / (this.screenHeight / 2f);
                    blendX = this.warpedByffer1X * (1f - ratio) + this.warpedByffer3X * ratio;
                    ratio = this.warpedByffer1X / (this.screenWidth / 2f);
                    blendY = this.warpedByffer1Y * (1f - ratio) + this.warpedByffer2Y * ratio;
                    break;
                case 2:
                    // Area 2 blends X between warpers 2 and 4 by the vertical ratio; Y comes from
                    // warper 2 alone.
                    ratio = this.warpedByffer2Y / (this.screenHeight / 2f);
                    blendX = this.warpedByffer2X * (1f - ratio) + this.warpedByffer4X * ratio;
                    blendY = this.warpedByffer2Y;
                    break;
                case 3:
                    // Area 3 takes X from warper 3 alone and blends Y between warpers 3 and 4 by
                    // the horizontal ratio.
                    blendX = this.warpedByffer3X;
                    ratio = this.warpedByffer3X / (this.screenWidth / 2f);
                    blendY = this.warpedByffer3Y * (1f - ratio) + this.warpedByffer4Y * ratio;
                    break;
                case 4:
                    blendX = this.warpedByffer4X;
                    blendY = this.warpedByffer4Y;
                    break;
                default:
                    // Any area other than 1 to 4 falls back to the first warper unchanged.
                    blendX = this.warpedByffer1X;
                    blendY = this.warpedByffer1Y;
                    break;
            }
        }

        /// <summary>
        /// Updates one pen's state from its history list, whose index 0 is the oldest entry. ePoint
        /// must hold at least one entry, and two when the pen is in use and its oldest entry is
        /// non-zero, since the speed needs the last two.
        /// </summary>
        private void UpdatePenTrack(bool penUse, List<Point> ePoint, ref Point lastPoint, ref double speed, ushort penId, double minSpeed, ref byte[] lpBuffer, ref uint lpNumberOfBytesWritten)
        {
            if (!penUse)
            {
                // A point-up goes out only when both coordinates of the oldest entry are non-zero;
                // an entry with only X or only Y zero counts as empty.
                if (ePoint[0].X != 0 && ePoint[0].Y != 0)
                    this.sendPointUP(ref lpBuffer, ref lastPoint, ref this.OpenHIDHandle, ref this.OpenCapabilities, ref lpNumberOfBytesWritten, penId);
                // The (0,0) placeholder keeps this history growing in step with the other pens.
                ePoint.Add(new Point(0, 0));
                return;
            }
            // Each pen in use adds one to newPenCount, which was zeroed before the ten calls.
            ++this.newPenCount;
            lastPoint = new Point(ePoint[ePoint.Count - 1].X, ePoint[ePoint.Count - 1].Y);
            if (ePoint[0].X != 0 && ePoint[0].Y != 0)
            {
                // Speed is ten times the distance between the last two entries, with minSpeed as
                // the floor. A move of (3,4) gives 50, a move of (2,2) gives about 28.3 and is
                // raised to 40, and an empty oldest entry gives 60.
                speed = 10.0 * Math.Sqrt(Math.Pow((double)(lastPoint.X - ePoint[ePoint.Count - 2].X), 2.0) + Math.Pow((double)(lastPoint.Y - ePoint[ePoint.Count - 2].Y), 2.0));
                if (speed < minSpeed)
                    speed = minSpeed;
            }
            else
                speed = 60.0;
        }

        /// <summary>
        /// Gives each pen one new history entry per call. A pen whose index is below count gets its
        /// warped point, becomes the last point and is marked in use; the others get a (0,0)
        /// placeholder. Convert.ToInt32 rounds to nearest with ties to even (2.5 to 2, 3.5 to 4),
        /// unlike the truncation in ToPoint.
        /// </summary>
        private void AddTouchPoint(int index, int count, float[] warpedX, float[] warpedY, List<Point> ePoint, ref Point lastPoint, ref bool penUse)
        {
            if (index < count)
            {
                ePoint.Add(new Point(Convert.ToInt32(warpedX[index]), Convert.ToInt32(warpedY[index])));
                lastPoint = ePoint[ePoint.Count - 1];
                penUse = true;
            }
            else
                ePoint.Add(new Point(0, 0));
        }

        /// <summary>
        /// Returns a new array snapshot of the ten pen flags, so changes made through the array do
        /// not reach the fields.
        /// </summary>
        private bool[] CurrentPenStates()
        {
            return new bool[10]
            {
                this.pen1Use,
                this.pen2Use,
                this.pen3Use,
                this.pen4Use,
                this.pen5Use,
                this.pen6Use,
                this.pen7Use,
                this.pen8Use,
                this.pen9Use,
                this.pen10Use
            };
        }

        /// <summary>
        /// The casts truncate toward zero, e.g. 959.8 becomes 959.
        /// </summary>
        private Point ToPoint(float[] warpedX, float[] warpedY, int index)
        {
            return new Point((int)warpedX[index], (int)warpedY[index]);
        }

        /// <summary>
        /// Sends one to four points with the matching call; counts 5 to 10 send only the first five
        /// points, and any other count sends nothing.
        /// </summary>
        private void SendLightPoints(int count, float[] warpedX, float[] warpedY)
        {
            switch (count)
            {
                case 1:
                    this.SendLightPoint(this.ToPoint(warpedX, warpedY, 0));
                    break;
                case 2:
                    this.SendDualLightPoint(this.ToPoint(warpedX, warpedY, 0), this.ToPoint(warpedX, warpedY, 1));
                    break;
                case 3:
                    this.SendLightThreePoint(this.ToPoint(warpedX, warpedY, 0), this.ToPoint(warpedX, warpedY, 1), this.ToPoint(warpedX, warpedY, 2));
                    break;
                case 4:
                    this.SendLightFourPoint(this.ToPoint(warpedX, warpedY, 0), this.ToPoint(warpedX, warpedY, 1), this.ToPoint(warpedX, warpedY, 2), this.ToPoint(warpedX, warpedY, 3));
                    break;
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                    this.SendLightFivePoint(this.ToPoint(warpedX, warpedY, 0), this.ToPoint(warpedX, warpedY, 1), this.ToPoint(warpedX, warpedY, 2), this.ToPoint(warpedX, warpedY, 3), this.ToPoint(warpedX, warpedY, 4));
                    break;
            }
        }

        /// <summary>
        /// Builds an absolute mouse report in bytes 1 to 10 and writes it to the device. Bytes
        /// outside that range keep whatever earlier writes left in the shared buffer.
        /// </summary>
        private void WriteMouseReport(byte[] lpBuffer, byte button, float px, float py)
        {
            uint lpNumberOfBytesWritten;
            // Maps pixels to the 0..32768 device range, e.g. px 960 with width 1920 gives 16384,
            // stored as low byte 0x00 and high byte 0x40.
            int scaledX = (int)(px * (32768f / this.screenWidth));
            int scaledY = (int)(py * (32768f / this.screenHeight));
            lpBuffer[1] = (byte)1;
            lpBuffer[2] = (byte)0;
            lpBuffer[3] = (byte)0;
            lpBuffer[4] = (byte)1;
            lpBuffer[5] = (byte)0;
            lpBuffer[6] = button;
            lpBuffer[7] = (byte)(scaledX & 255);
            // The 65280 mask keeps bits 8 to 15, so each coordinate is sent as two little-endian
            // bytes.
            lpBuffer[8] = (byte)((scaledX & 65280) >> 8);
            lpBuffer[9] = (byte)(scaledY & 255);
            lpBuffer[10] = (byte)((scaledY & 65280) >> 8);
            Win32Api.WriteFile(this.OpenHIDHandle, lpBuffer, this.OpenCapabilities.OutputReportByteLength, out lpNumberOfBytesWritten, IntPtr.Zero);
        }

        /// <summary>
        /// Clears the log once it reaches 200 entries, then prefixes the entry with the current
        /// count padded to four digits and inserts it at the top. Right after a clear the prefix is
        /// "0000    ".
        /// </summary>
        private void AddLogLine(string text)
        {
            if (this.listBox2.Items.Count >= 200)
                this.listBox2.Items.Clear();
            text = string.Format("{0:0000}    ", (object)this.listBox2.Items.Count) + text;
            this.listBox2.Items.Insert(0, (object)text);
        }
    }
}
