/*
 * Decodes raw HID input reports and acts on them according to the report ID in byte 1. ShowHIDData
 * turns report 0x01 contacts into calibration samples or injected mouse input, shows a
 * redo-calibration prompt for 0xFA, and forwards 0x32 contacts as light points to a whiteboard
 * window. Form fields such as cursorControl, buttonDown, Trigerflag, pointindex and NewPoint carry
 * state from one report to the next. An injected press therefore happens on the first report that
 * has contacts, and the release waits for a later report with a zero count. ProjectorDisable sends
 * a command on a worker thread and blocks until that thread answers or the wait times out.
 */
using System;


using System.Linq;


using System.Windows.Forms;


using System.Runtime.InteropServices;

using System.Management;

using System.Drawing;


using System.Drawing.Drawing2D;

using System.Threading;

using System.Media;

using Microsoft.VisualBasic;

using AForge;

using AForge.Video;

using AForge.Video.DirectShow;

using AForge.Imaging.Filters;

using Microsoft.Win32.SafeHandles;



namespace FENTANEX

{
    public partial class MainForm : Form

    {

        /// <summary>
        /// Dispatches one report on buffer[1]. The 0x01 and 0x32 branches read up to index 64, so
        /// the buffer must hold at least 65 bytes. buffer[4] is the contact count, and it is
        /// overwritten with the number of contacts actually kept. Any other report ID passes
        /// through with no effect.
        /// </summary>
        public void ShowHIDData(byte[] buffer)

        {

            // Log line for listBox2, built up only on the diagnostic paths.
            string arrstring = String.Empty;



            // Number of contacts copied into LPoints; it is also written back into buffer[4] and
            // passed to DrawPoint.
            byte CCount = 0;

            // Raw decoded contacts in report order; all ten slots are filled whatever count the
            // report gives.
            Point[] Points = new Point[10];

            // Compacted copy holding only the first CCount contacts.
            Point[] LPoints = new Point[10];



            // Screen position that warper.warp produces for the first contact in the 0x01 branch.
            float newxPos = 0;

            float newyPos = 0;

            float newX = 0;

            float newY = 0;



            // Pixel positions of up to five contacts in the 0x32 branch, scaled from the device
            // range.
            float newxPRO = 0;

            float newyPRO = 0;



            float newxPRO2 = 0;

            float newyPRO2 = 0;



            float newxPRO3 = 0;

            float newyPRO3 = 0;



            float newxPRO4 = 0;

            float newyPRO4 = 0;



            float newxPRO5 = 0;

            float newyPRO5 = 0;



            //得到目前系統時間

            DateTime day_t = System.DateTime.Now;

            int temp_ms = day_t.Millisecond;

            string strTime = temp_ms.ToString();



            if (buffer[1] == 0x01)       //report ID 1

            {

                #region MT



                // Each report loads a new Icon from an embedded resource. The previous one is
                // disposed after the swap so icon handles do not pile up across reports.
                Icon oldIcon = notifyIcon1.Icon;
                if (PenMode == 0) notifyIcon1.Icon = new Icon(this.GetType(), "ConnectPen.ico"); else

                notifyIcon1.Icon = new Icon(this.GetType(), "ConnectTouch.ico");
                if (oldIcon != null) oldIcon.Dispose();



                // A nonzero count means at least one contact is down. A zero count is the lift
                // event, handled in the else branch.
                if (buffer[4] > 0)

                {

                    // Each contact takes six bytes, starting at offset 7. X and Y are
                    // little-endian 16-bit values, so buffer[7]=0x10 and buffer[8]=0x02 give X =
                    // 16 + 2*256 = 528.
                    Points[0].X = ((int)(buffer[7] + buffer[8] * 256));

                    Points[0].Y = ((int)(buffer[9] + buffer[10] * 256));







                    Points[1].X = ((int)(buffer[13] + buffer[14] * 256));

                    Points[1].Y = ((int)(buffer[15] + buffer[16] * 256));







                    Points[2].X = ((int)(buffer[19] + buffer[20] * 256));

                    Points[2].Y = ((int)(buffer[21] + buffer[22] * 256));







                    Points[3].X = ((int)(buffer[25] + buffer[26] * 256));

                    Points[3].Y = ((int)(buffer[27] + buffer[28] * 256));







                    Points[4].X = ((int)(buffer[31] + buffer[32] * 256));

                    Points[4].Y = ((int)(buffer[33] + buffer[34] * 256));







                    Points[5].X = ((int)(buffer[37] + buffer[38] * 256));

                    Points[5].Y = ((int)(buffer[39] + buffer[40] * 256));







                    Points[6].X = ((int)(buffer[43] + buffer[44] * 256));

                    Points[6].Y = ((int)(buffer[45] + buffer[46] * 256));







                    Points[7].X = ((int)(buffer[49] + buffer[50] * 256));

                    Points[7].Y = ((int)(buffer[51] + buffer[52] * 256));







                    Points[8].X = ((int)(buffer[55] + buffer[56] * 256));

                    Points[8].Y = ((int)(buffer[57] + buffer[58] * 256));







                    Points[9].X = ((int)(buffer[61] + buffer[62] * 256));

                    Points[9].Y = ((int)(buffer[63] + buffer[64] * 256));



                    // Copies the first buffer[4] contacts into LPoints and zeroes them in Points.
                    // CCount stops at 10, so a count above 10 cannot index past either array.
                    for (int Tidx = 0; Tidx < Convert.ToInt32(buffer[4]); Tidx++)

                    {

                        LPoints[CCount].X = Points[Tidx].X;

                        LPoints[CCount].Y = Points[Tidx].Y;

                        Points[Tidx].X = 0;

                        Points[Tidx].Y = 0;

                        CCount++;

                        if (CCount >= 10)

                            break;

                    }

                    // Writes the kept count back, so any later read of buffer[4] sees at most 10.
                    buffer[4] = CCount;





                    if (displayuiflag)

                    {

                        // The line begins with the count, e.g. "2 points   528 ,300   ..." for two
                        // contacts.
                        arrstring += (Convert.ToInt32(buffer[4]) & 0xff).ToString() + " points   ";



                        for (int Tidx = 0; Tidx < Convert.ToInt32(buffer[4]); Tidx++)

                        {



                            arrstring += LPoints[Tidx].X.ToString() + " ,";



                            arrstring += LPoints[Tidx].Y.ToString() + "   ";



                        }





                        // At 500 lines the list is cleared first, so the new line is numbered from
                        // the now-empty list as 0000 and the log never grows past 500.
                        if (listBox2.Items.Count >= 500)

                        {

                            listBox2.Items.Clear();

                            arrstring = String.Format("{0:0000}    ", listBox2.Items.Count) + arrstring;

                            listBox2.Items.Insert(0, arrstring);

                        }

                        else

                        {



                            // The prefix is the number of lines already present, zero-padded to
                            // four digits; inserting at index 0 keeps the newest line on top.
                            arrstring = String.Format("{0:0000}    ", listBox2.Items.Count) + arrstring;



                            listBox2.Items.Insert(0, arrstring);



                        }

                    }







                    // Only the first contact drives calibration and the cursor; the other contacts
                    // are used only for logging and drawing.
                    x = LPoints[0].X;

                    y = LPoints[0].Y;













                    // During calibration, samples are collected only while no injected press is
                    // active; if cursorControl is still set, the report is ignored here.
                    if (IntoCalibration && !cursorControl)

                    {

                        // Arms the trigger only while no trigger is pending, timerdelaytriger is
                        // idle and calibrationState is positive. In PenMode 0 this needs more than
                        // five samples and also switches the target to bmpDOWN. In PenMode 1 it
                        // arms on the first sample.
                        if (!Trigerflag && !timerdelaytriger.Enabled && calibrationState > 0)

                        {

                            if (pointindex > 5 && PenMode == 0)

                            {

                                Trigerflag = true;

                                Filtertimer.Enabled=true;

                                CalibrationForm.target.Image = bmpDOWN;

                            }

                            else if (PenMode == 1)

                            {

                                Trigerflag = true;

                                Filtertimer.Enabled = true;



                            }



                        }



                        // pointindex wraps from 9 back to 0, so at most nine slots are written and
                        // a long press overwrites the oldest samples.
                        NewPoint[pointindex] = new Point(x, y);



                        pointindex++;



                        if (pointindex == 9)

                        {

                            pointindex = 0;











                        }



                    }

                    else if (!IntoCalibration)

                    {



                        // warper.warp maps the raw sensor coordinate to a screen position using
                        // the calibration result.
                        warper.warp((float)x, (float)y, ref newxPos, ref newyPos);



                        // The first contact report after a release sends a move plus a left-button
                        // press and sets cursorControl and buttonDown. Later reports with contacts
                        // only move the cursor, which gives a drag until an empty report releases
                        // it.
                        if (!cursorControl)

                        {

                            INPUT[] closePress = new INPUT[2];



                            closePress[0].type = 0;

                            closePress[0].mi.mouseData = 0;

                            // With MOUSEEVENTF_ABSOLUTE, SendInput expects coordinates normalized
                            // to 0..65535 across the screen. For example, newxPos 960 on a
                            // 1920-wide screen gives 960*65535/1920 = 32767.
                            closePress[0].mi.dx = (int)(newxPos * 65535 / screenWidth);

                            closePress[0].mi.dy = (int)(newyPos * 65535 / screenHeight);

                            closePress[0].mi.dwFlags = (MOUSEEVENTF_MOVE | MOUSEEVENTF_ABSOLUTE);

                            closePress[0].mi.time = 0;

                            closePress[0].mi.dwExtraInfo = (IntPtr)(0);



                            // The press entry has no move flag, so the click lands where the first
                            // entry placed the cursor. Both entries go in one SendInput call, so
                            // the move and the press are queued together in order.
                            closePress[1].type = 0;

                            closePress[1].mi.dx = 0;

                            closePress[1].mi.dy = 0;

                            closePress[1].mi.mouseData = 0;

                            closePress[1].mi.dwFlags = (MOUSEEVENTF_LEFTDOWN);

                            closePress[1].mi.time = 0;

                            closePress[1].mi.dwExtraInfo = (IntPtr)(0);

                            SendInput((uint)closePress.Length, closePress, Marshal.SizeOf(typeof(INPUT)));
                            cursorControl = true;

                            buttonDown = true;

                        }

                        else

                        {

                            // A held contact continues: only an absolute move is sent, so the left
                            // button stays down.
                            INPUT[] closePress = new INPUT[1];

                            closePress[0].type = 0;

                            closePress[0].mi.mouseData = 0;

                            closePress[0].mi.dx = (int)(newxPos * 65535 / screenWidth);

                            closePress[0].mi.dy = (int)(newyPos * 65535 / screenHeight);

                            closePress[0].mi.dwFlags = (MOUSEEVENTF_MOVE | MOUSEEVENTF_ABSOLUTE);

                            closePress[0].mi.time = 0;

                            closePress[0].mi.dwExtraInfo = (IntPtr)(0);

                            SendInput((uint)closePress.Length, closePress, Marshal.SizeOf(typeof(INPUT)));

                        }









                    }

                }

                else //No Multi Point

                {



                    // An empty report while a trigger is armed completes the current calibration
                    // sample.
                    if (IntoCalibration && Trigerflag)

                    {

                        if (PenMode == 0)

                        {



                            // In PenMode 0, the sample at pointindex goes to calibrationstateNew
                            // and collection restarts at slot 0.
                            calibrationstateNew(NewPoint[pointindex]);

                            pointindex = 0;



                            // timerdelaytriger blocks re-arming above while it runs, so the chime
                            // plays only once for each completed target.
                            if (timerdelaytriger.Enabled == false)

                            {





                                timerdelaytriger.Enabled = true;

                                //Soundplay When calibration success  



                                SoundPlayer Daon = new SoundPlayer(@"c:\Windows\Media\chimes.wav");

                                Daon.Play();



                            }





                            // Restores the bmpUP target image while calibration states remain.
                            if (calibrationState > 0)

                                CalibrationForm.target.Image = bmpUP;





                        }

                        else

                        {



                            // In other pen modes, empty reports are counted. At three the target
                            // shows bmpDOWN. Above five, each further empty report restarts
                            // touchdelaytimer; turning it off before on restarts its interval.
                            calibrationPencount++;

                            if(calibrationPencount>=3)

                               CalibrationForm.target.Image = bmpDOWN;



                            if (calibrationPencount > 5)

                            {

                                if(touchdelaytimer.Enabled)

                                  touchdelaytimer.Enabled = false;



                                touchdelaytimer.Enabled = true;



                            }



                        }



                    }

                    else if (buttonDown)

                    {

                        // On a lift outside calibration, a left-button release is sent at the
                        // current cursor position if a press was injected. Both flags are then
                        // cleared so the next contact starts a fresh press.
                        INPUT[] pressRelease = new INPUT[1];



                        pressRelease[0].type = 0;

                        pressRelease[0].mi.dx = 0;

                        pressRelease[0].mi.dy = 0;

                        pressRelease[0].mi.mouseData = 0;

                        pressRelease[0].mi.dwFlags = (MOUSEEVENTF_LEFTUP);

                        pressRelease[0].mi.time = 0;

                        pressRelease[0].mi.dwExtraInfo = (IntPtr)(0);

                        SendInput((uint)pressRelease.Length, pressRelease, Marshal.SizeOf(typeof(INPUT)));



                        cursorControl = false;

                        buttonDown = false;

                    }







                    // Empty reports are logged as "0 points" with the same four-digit prefix. This
                    // path does not apply the 500-line limit.
                    if (displayuiflag)

                    {

                        arrstring += (Convert.ToInt32(buffer[4]) & 0xff).ToString() + " points   ";



                        arrstring = String.Format("{0:0000}    ", listBox2.Items.Count) + arrstring;



                        listBox2.Items.Insert(0, arrstring);







                    }





                }



                // For an empty report CCount is 0, so DrawPoint gets no points to draw.
                if (checkBoxPointON.Checked && displayuiflag)

                {

                    DrawPoint(LPoints, CCount);

                }



                #endregion







            }

            else if (buffer[1] == 0xFA)  //report ID 0xFA

            {

                #region 顯示相關訊息

                // FindWindow by title keeps only one prompt open; repeated 0xFA reports while it
                // is shown do nothing.
                IntPtr hWindowsmain3 = FindWindow(null, "Syvebex Info.");

                if (hWindowsmain3 == IntPtr.Zero)

                {

                    // Before the prompt appears, StartKiller3 is called with 1500, and
                    // ProjectorDisable blocks this thread until its worker answers or times out.
                    StartKiller3(1500);

                    ProjectorDisable();

                    UserProcessBoxOK("Syvebex Info.", RedoCalibrationStr, OKStr, CancelStr, false, Language, EDIGeneric);

                }

                #endregion



            }

            else if (buffer[1] == 0x32)  //report Id 32

            {

                #region MT



                // Report 0x32 uses the same six-byte contact layout as 0x01.
                if (buffer[4] > 0)

                {

                    Points[0].X = ((int)(buffer[7] + buffer[8] * 256));

                    Points[0].Y = ((int)(buffer[9] + buffer[10] * 256));







                    Points[1].X = ((int)(buffer[13] + buffer[14] * 256));

                    Points[1].Y = ((int)(buffer[15] + buffer[16] * 256));







                    Points[2].X = ((int)(buffer[19] + buffer[20] * 256));

                    Points[2].Y = ((int)(buffer[21] + buffer[22] * 256));



                    Points[3].X = ((int)(buffer[25] + buffer[26] * 256));

                    Points[3].Y = ((int)(buffer[27] + buffer[28] * 256));







                    Points[4].X = ((int)(buffer[31] + buffer[32] * 256));

                    Points[4].Y = ((int)(buffer[33] + buffer[34] * 256));







                    Points[5].X = ((int)(buffer[37] + buffer[38] * 256));

                    Points[5].Y = ((int)(buffer[39] + buffer[40] * 256));







                    Points[6].X = ((int)(buffer[43] + buffer[44] * 256));

                    Points[6].Y = ((int)(buffer[45] + buffer[46] * 256));







                    Points[7].X = ((int)(buffer[49] + buffer[50] * 256));

                    Points[7].Y = ((int)(buffer[51] + buffer[52] * 256));







                    Points[8].X = ((int)(buffer[55] + buffer[56] * 256));

                    Points[8].Y = ((int)(buffer[57] + buffer[58] * 256));







                    Points[9].X = ((int)(buffer[61] + buffer[62] * 256));

                    Points[9].Y = ((int)(buffer[63] + buffer[64] * 256));



                    // This cap is 5, so after the write-back buffer[4] is at most 5, which matches
                    // the largest point set sent below.
                    for (int Tidx = 0; Tidx < Convert.ToInt32(buffer[4]); Tidx++)

                    {

                        LPoints[CCount].X = Points[Tidx].X;

                        LPoints[CCount].Y = Points[Tidx].Y;

                        Points[Tidx].X = 0;

                        Points[Tidx].Y = 0;

                        CCount++;

                        if (CCount >= 5)

                            break;

                    }

                    buffer[4] = CCount;



                    // The text is assembled only while the form is visible, and points are drawn
                    // only outside calibration.
                    if (this.Visible)

                    {

                        arrstring += (Convert.ToInt32(buffer[4]) & 0xff).ToString() + " points   ";



                        for (int Tidx = 0; Tidx < Convert.ToInt32(buffer[4]); Tidx++)

                        {



                            arrstring += LPoints[Tidx].X.ToString() + " ,";



                            arrstring += LPoints[Tidx].Y.ToString() + "   ";



                        }



                        if (IntoCalibration == false)

                        {

                            DrawPoint(LPoints, CCount);

                        }

                    }



                }





                // buffer[4] here is the capped count written back above.
                if (buffer[4] > 0)

                {





                    // j counts how many of the first five contact records have zero in the byte
                    // just before their X value (offset 6 + 6p). When all five are zero, no points
                    // are forwarded; if MouseorPoint is set, WM_AP is sent to the whiteboard
                    // window instead.
                    Int32 j = 0;

                    for (int p = 0; p < 5; p++)

                    {

                        if (buffer[6 + p * 6] == 0) j++;

                    }

                    if (j == 5)

                    {

                        if (MouseorPoint)

                        {

                            IntPtr hWind = FindWindow(null, "Dual Pen White Board");

                            SendMessage(hWind, WM_AP, IntPtr.Zero, IntPtr.Zero);

                        }

                        // Returning here skips the point dispatch for this report.
                        return;

                    }

                    // Dispatches on the kept count; counts 5 through 10 share the five-point call.
                    switch (buffer[4])

                    {

                        case 1:



                             x = LPoints[0].X;

                             y = LPoints[0].Y;

                            // Device coordinates are scaled from a 0..32768 range to pixels and
                            // truncated by the int cast. For example, x = 16384 on a 1920-pixel
                            // screen gives 960.
                            newxPRO = ((int)(x * screenWidth / 32768.0));

                            newyPRO = ((int)(y * screenHeight / 32768.0));

                            int j0 = Convert.ToInt32(buffer[4]);



                            // Points are sent only when MouseorPoint is set; otherwise this report
                            // only feeds the logging and drawing above.
                            if (MouseorPoint)

                                SendLightPoint(new Point((int)newxPRO, (int)newyPRO));



                            break;





                        case 2:



                            x = LPoints[0].X;

                            y = LPoints[0].Y;



                            x2 = LPoints[1].X;

                            y2 = LPoints[1].Y;



                            newxPRO = ((int)(x * screenWidth / 32768.0));

                            newyPRO = ((int)(y * screenHeight / 32768.0));



                            newxPRO2 = ((int)(x2 * screenWidth / 32768.0));

                            newyPRO2 = ((int)(y2 * screenHeight / 32768.0));



                            int j1 = Convert.ToInt32(buffer[4]);



                            if (MouseorPoint)

                                SendDualLightPoint(new Point((int)newxPRO, (int)newyPRO), new Point((int)newxPRO2, (int)newyPRO2));



                            break;



                        case 3:



                            x = LPoints[0].X;

                            y = LPoints[0].Y;



                            x2 = LPoints[1].X;

                            y2 = LPoints[1].Y;



                            x3 = LPoints[2].X;

                            y3 = LPoints[2].Y;





                            newxPRO = ((int)(x * screenWidth / 32768.0));

                            newyPRO = ((int)(y * screenHeight / 32768.0));



                            newxPRO2 = ((int)(x2 * screenWidth / 32768.0));

                            newyPRO2 = ((int)(y2 * screenHeight / 32768.0));



                            newxPRO3 = ((int)(x3 * screenWidth / 32768.0));

                            newyPRO3 = ((int)(y3 * screenHeight / 32768.0));



                            int j2 = Convert.ToInt32(buffer[4]);



                            if (MouseorPoint)

                                SendLightThreePoint(new Point((int)newxPRO, (int)newyPRO),

                                            new Point((int)newxPRO2, (int)newyPRO2),

                                            new Point((int)newxPRO3, (int)newyPRO3));



                            break;





                        case 4:



                            x = LPoints[0].X;

                            y = LPoints[0].Y;



                            x2 = LPoints[1].X;

                            y2 = LPoints[1].Y;



                            x3 = LPoints[2].X;

                            y3 = LPoints[2].Y;

                            x4 = LPoints[3].X;

                            y4 = LPoints[3].Y;



                            newxPRO = ((int)(x * screenWidth / 32768.0));

                            newyPRO = ((int)(y * screenHeight / 32768.0));



                            newxPRO2 = ((int)(x2 * screenWidth / 32768.0));

                            newyPRO2 = ((int)(y2 * screenHeight / 32768.0));



                            newxPRO3 = ((int)(x3 * screenWidth / 32768.0));

                            newyPRO3 = ((int)(y3 * screenHeight / 32768.0));



                            newxPRO4 = ((int)(x4 * screenWidth / 32768.0));

                            newyPRO4 = ((int)(y4 * screenHeight / 32768.0));



                            int j3 = Convert.ToInt32(buffer[4]);



                            if (MouseorPoint)

                                SendLightFourPoint(new Point((int)newxPRO, (int)newyPRO),

                                            new Point((int)newxPRO2, (int)newyPRO2),

                                            new Point((int)newxPRO3, (int)newyPRO3),

                                            new Point((int)newxPRO4, (int)newyPRO4));



                            break;







                        case 5:





                        case 6:





                        case 7:





                        case 8:





                        case 9:





                        case 10:





                            // Reads the five contacts that LPoints holds on this path.
                            x = LPoints[0].X;

                            y = LPoints[0].Y;



                            x2 = LPoints[1].X;

                            y2 = LPoints[1].Y;



                            x3 = LPoints[2].X;

                            y3 = LPoints[2].Y;

                            x4 = LPoints[3].X;

                            y4 = LPoints[3].Y;



                            x5 = LPoints[4].X;

                            y5 = LPoints[4].Y;





                            newxPRO = ((int)(x * screenWidth / 32768.0));

                            newyPRO = ((int)(y * screenHeight / 32768.0));



                            newxPRO2 = ((int)(x2 * screenWidth / 32768.0));

                            newyPRO2 = ((int)(y2 * screenHeight / 32768.0));



                            newxPRO3 = ((int)(x3 * screenWidth / 32768.0));

                            newyPRO3 = ((int)(y3 * screenHeight / 32768.0));



                            newxPRO4 = ((int)(x4 * screenWidth / 32768.0));

                            newyPRO4 = ((int)(y4 * screenHeight / 32768.0));





                            newxPRO5 = ((int)(x5 * screenWidth / 32768.0));

                            newyPRO5 = ((int)(y5 * screenHeight / 32768.0));



                            int j5 = Convert.ToInt32(buffer[4]);



                            if (MouseorPoint)

                                SendLightFivePoint(new Point((int)newxPRO, (int)newyPRO),

                                            new Point((int)newxPRO2, (int)newyPRO2),

                                            new Point((int)newxPRO3, (int)newyPRO3),

                                            new Point((int)newxPRO4, (int)newyPRO4),

                                            new Point((int)newxPRO5, (int)newyPRO5));



                            break;







                        default: break;







                    }



                    #endregion

                }



            }

        }



        /// <summary>
        /// Sends the disable-projector-scale command through a worker thread and blocks the caller
        /// until it finishes or times out.
        /// </summary>
        private void ProjectorDisable()

        {

            // Does nothing when VID_List is empty.
            if (VID_List.Items.Count > 0)

            {



                VID_List.SelectedIndex = 0;

                // Open the device with a compare list of previous D15.

                ListForHidDevice(CompareDevice, DeviceType_List.Text, GENERIC_READ | GENERIC_WRITE, FILE_SHARE_READ | FILE_SHARE_WRITE, false, false, 1);







                // The worker receives OpenHIDHandle as it stands after ListForHidDevice returns.
                Worker obj2 = new Worker(OpenHIDHandle);



                Thread tt = new Thread(new ThreadStart(obj2.DoSetProjectorScaleWork));



                // After Start, a busy loop waits until the thread is alive, so polling begins only
                // once the worker is running.
                tt.Start();



                while (!tt.IsAlive) ;



                // State variable.



                byte resultCode = 0;



                // Counter to prevent ever-lasting loop.



                int counter = 0;







                // Waiting for the worker thread to finish.



                while (resultCode != 255)



                {



                    // Polls RequestWait about every millisecond until it returns 255. Each pass
                    // sleeps at least 1 ms, so the timeout comes after at least CmdTimeout
                    // milliseconds; RequestStop is then requested and the loop ends.
                    resultCode = obj2.RequestWait();



                    Thread.Sleep(1);



                    counter++;











                    // Too many packets have load. Stop asking for more.



                    if (counter > CmdTimeout)



                    {



                        // Stop the worker thread.



                        obj2.RequestStop();



                        break;



                    }







                }







                // The status text is written whether the worker finished or timed out.
                textBoxMSG.Text = "DisableProjectorScale >> ";



                // The thread is aborted after the loop in either case.
                tt.Abort();



            }

        }



    }

}
