/*
 * Engineering-panel handlers of the main form that send settings and queries to a HID device and
 * run a UVC camera preview through AForge. Every device command takes the same path: if VID_List
 * has entries, select its first entry, call ListForHidDevice, build a Worker from OpenHIDHandle
 * (or USBDevicePID) plus values from the controls, and run one of its Do...Work methods on a new
 * thread. The calling thread then polls RequestWait until it returns 0xFF or a counter passes
 * CmdTimeout, reads results through the Request... methods into textBoxMSG and labels, and aborts
 * the worker thread. The camera side lists frame sizes for the chosen capture device, starts it at
 * the selected sizes, copies each frame into NewFrameTest and shows it in pictureBox1 through
 * Invoke, while timer1 reports frame counts in label14. The fields videoDevice, videoCapabilities,
 * snapshotCapabilities, MaskBuffer and NewFrameTest are shared by these handlers.
 */
using System;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using AForge.Video.DirectShow;
using AForge.Video;
using System.Management;



namespace FENTANEX
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Sends the driver-mode setting and shows the two bytes the device reports back. It uses
        /// the lens and driver check states, the smoothing value and MouseorPoint, and does nothing
        /// when VID_List is empty.
        /// </summary>
        private void checkBoxDriver_CheckedChanged(object sender, EventArgs e)
        {
            if (VID_List.Items.Count > 0)
            {
                // The first listed device becomes the target before every command, whatever entry
                // the user had selected.
                VID_List.SelectedIndex = 0;

                // ListForHidDevice runs before OpenHIDHandle is read on the next line, so the
                // Worker gets whatever handle that call leaves in the field; keep this order.
                ListForHidDevice(CompareDevice, DeviceType_List.Text, NativeFileAccess.GENERIC_WRITE | NativeFileAccess.GENERIC_READ, 3, false, false, 1);
                // Casting the decimal numericUpDownSM.Value to byte drops any fraction and throws
                // OverflowException outside 0 to 255.
                Worker workerObject = new Worker(OpenHIDHandle, checkBoxLens.Checked, checkBoxDriver.Checked, (byte)numericUpDownSM.Value,MouseorPoint);
                // The worker does the device exchange on its own thread while this thread polls it
                // through RequestWait.
                Thread workerThread = new Thread(workerObject.DoDriverModeWork);

                // Start the thread.
                workerThread.Start();

                // Loop until worker thread activates.
                while (!workerThread.IsAlive) { }
                // Spinning on IsAlive makes polling start only after the worker thread is running.
                int TimeoutCnt = 0;
                byte statusWait = 0;
                // RequestWait returning 0xFF marks completion. Each pass sleeps at least 1 ms, so
                // the loop gives up after CmdTimeout + 1 polls; with CmdTimeout at 100 that is at
                // least 101 ms. It then sends RequestStop and leaves with statusWait still not
                // 0xFF.
                while (statusWait != 0xFF)
                {
                    statusWait = workerObject.RequestWait();
                    Thread.Sleep(1);
                    TimeoutCnt++;
                    if (TimeoutCnt > CmdTimeout) { workerObject.RequestStop(); break; }
                }
                // Results are read whether or not the wait finished. RequestSetValue fills both
                // bytes by reference, the first into Smooth and the second into misc; only Smooth
                // is displayed.
                byte misc = 0, Smooth = 0;
                workerObject.RequestSetValue(ref Smooth, ref misc);

                textBoxMSG.Text = "Driver Free >> :" + workerObject.RequestValue2() + "  , Smooth :" + Smooth;
                // The worker thread is aborted once its values are read, so a worker still running
                // after a timeout is ended here.
                workerThread.Abort();
            }

        }

        /// <summary>
        /// Turns photo mode on or off, sending the exposure and digital values with it. It then
        /// shows the worker's status byte together with the two gain bytes the device reports.
        /// </summary>
        private void checkBoxPM_CheckedChanged(object sender, EventArgs e)
        {
            if (VID_List.Items.Count > 0)
            {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, NativeFileAccess.GENERIC_WRITE | NativeFileAccess.GENERIC_READ, 3, false, false, 1);

                // All three values are taken from the controls at the time of the event, and the
                // two numerics are narrowed to bytes.
                Worker workerObject = new Worker(OpenHIDHandle, checkBoxPM.Checked, (byte)numericexposure.Value, (byte)numericDigital.Value );
                Thread workerThread = new Thread(workerObject.DoSetPhotoModeWork);

                // Start the thread.
                workerThread.Start();

                // Loop until worker thread activates.
                while (!workerThread.IsAlive) { }
                int TimeoutCnt = 0;
                byte statusWait = 0;
                while (statusWait != 0xFF)
                {
                    statusWait = workerObject.RequestWait();
                    Thread.Sleep(1);
                    TimeoutCnt++;
                    if (TimeoutCnt > CmdTimeout) { workerObject.RequestStop(); break; }
                }
                // The first ref byte is shown as A Gain and the second as D Gain, so the argument
                // order decides which label each value gets.
                byte Dy = 0, Ay = 0;
                workerObject.RequestSetValue(ref Ay, ref Dy);

                textBoxMSG.Text = "Photo Mode >> " + workerObject.RequestValue() + ", A Gain :" + Ay + " D Gain :" + Dy;
                workerThread.Abort();
            }
            

        }

        /// <summary>
        /// Repeats the photo-mode command of checkBoxPM_CheckedChanged with the current control
        /// values, for use outside the check box event. It uses the same device selection, polling
        /// and display.
        /// </summary>
        void SetPhotoModeAgain() {
            if (VID_List.Items.Count > 0)
            {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, NativeFileAccess.GENERIC_WRITE | NativeFileAccess.GENERIC_READ, 3, false, false, 1);

                Worker workerObject = new Worker(OpenHIDHandle, checkBoxPM.Checked, (byte)numericexposure.Value, (byte)numericDigital.Value);
                Thread workerThread = new Thread(workerObject.DoSetPhotoModeWork);

                // Start the thread.
                workerThread.Start();

                // Loop until worker thread activates.
                while (!workerThread.IsAlive) { }
                int TimeoutCnt = 0;
                byte statusWait = 0;
                while (statusWait != 0xFF)
                {
                    statusWait = workerObject.RequestWait();
                    Thread.Sleep(1);
                    TimeoutCnt++;
                    if (TimeoutCnt > CmdTimeout) { workerObject.RequestStop(); break; }
                }
                byte Dy = 0, Ay = 0;
                workerObject.RequestSetValue(ref Ay, ref Dy);

                textBoxMSG.Text = "Photo Mode >> " + workerObject.RequestValue() + ", A Gain :" + Ay + " D Gain :" + Dy;
                workerThread.Abort();
            }
        }
        
        /// <summary>
        /// The returned value is ignored here because GetTH already writes it into numeric_TH and
        /// textBoxMSG.
        /// </summary>
        private void buttonGetTH_Click(object sender, EventArgs e)
        {
            GetTH();
        }

        /// <summary>
        /// Reads the exposure as a 32-bit value and returns it. Unlike the command handlers, it
        /// does not check VID_List or call ListForHidDevice, and it builds the Worker from
        /// USBDevicePID instead of OpenHIDHandle.
        /// </summary>
        private int GetExposure()
        {
            Worker workerObject = new Worker(USBDevicePID);
            Thread workerThread = new Thread(workerObject.DoGetExposureWork);

            // Start the thread.
            workerThread.Start();

            // Loop until worker thread activates.
            while (!workerThread.IsAlive) { }
            int TimeoutCnt = 0;
            byte statusWait = 0;
            while (statusWait != 0xFF)
            {
                statusWait = workerObject.RequestWait();
                Thread.Sleep(1);
                TimeoutCnt++;
                if (TimeoutCnt > CmdTimeout) { workerObject.RequestStop(); break; }
            }
            // RequestIntValue is called even after a timeout, so the returned value is whatever
            // the worker holds then.
            Int32 y = 0;
            workerObject.RequestIntValue(ref y);
            textBoxMSG.Text = "Exposure >> " + y;
            workerThread.Abort();
            return y;
        }

        /// <summary>
        /// Reads the threshold byte through a Worker built from USBDevicePID. It stores the byte in
        /// numeric_TH and returns the control's value as an int.
        /// </summary>
        int GetTH()
        {
            Worker workerObject = new Worker(USBDevicePID);
            Thread workerThread = new Thread(workerObject.DoGetTHWork);

            // Start the thread.
            workerThread.Start();

            // Loop until worker thread activates.
            while (!workerThread.IsAlive) { }
            int TimeoutCnt = 0;
            byte statusWait = 0;
            while (statusWait != 0xFF)
            {
                statusWait = workerObject.RequestWait();
                Thread.Sleep(1);
                TimeoutCnt++;
                if (TimeoutCnt > CmdTimeout) { workerObject.RequestStop(); break; }
            }
            // NumericUpDown.Value throws ArgumentOutOfRangeException when assigned a value outside
            // its Minimum to Maximum range, so the returned byte must fit numeric_TH.
            numeric_TH.Value = workerObject.RequestValue();

            textBoxMSG.Text = "Threshold >> TH :" + numeric_TH.Value;
            workerThread.Abort();
            return ((int)numeric_TH.Value);
        }
        
        /// <summary>
        /// Asks the device to reset its USB connection and reports success only when RequestWait
        /// reached 0xFF.
        /// </summary>
        private void buttonResetUSB_Click(object sender, EventArgs e)
        {
            if (VID_List.Items.Count > 0)
            {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, NativeFileAccess.GENERIC_WRITE | NativeFileAccess.GENERIC_READ, 3, false, false, 1);
                
                // This Worker takes only the handle; no setting values go with the reset.
                Worker workerObject = new Worker(OpenHIDHandle);
                Thread workerThread = new Thread(workerObject.DoResetUSBWork);

                // Start the thread.
                workerThread.Start();

                // Loop until worker thread activates.
                while (!workerThread.IsAlive) { }
                int TimeoutCnt = 0;
                byte statusWait = 0;
                while (statusWait != 0xFF)
                {
                    statusWait = workerObject.RequestWait();
                    Thread.Sleep(1);
                    TimeoutCnt++;
                    if (TimeoutCnt > CmdTimeout) { workerObject.RequestStop(); break; }
                }

                // statusWait is 0xFF only if the loop ended by completion. After a timeout it
                // holds the last polled value, which gives the failure text.
                textBoxMSG.Text = "Reser USB >> " + (statusWait == 0xFF ? "Done " : "Fail ");
                workerThread.Abort();
            }
            // Read_Write_Thread is aborted even when VID_List is empty and no reset command was
            // sent.
            Read_Write_Thread.Abort();
        }

        
        /// <summary>
        /// Fetches a full shrunk image from the device and redraws pictureBox1 with the partial
        /// result on every poll, so the picture builds up during the transfer.
        /// </summary>
        private void buttonfullPreview_Click(object sender, EventArgs e)
        {
            // form data
            Worker workerObject;
            // The second Worker argument selects the mode: 2 when region gain is checked,
            // otherwise 0.
            if (checkBoxRegionGain.Checked)
                workerObject = new Worker(USBDevicePID, 2);
            else
                workerObject = new Worker(USBDevicePID, 0);

            Thread workerThread = new Thread(workerObject.DoPreviewFullShrunkImageWork);

            // Start the thread.
            workerThread.Start();

            // Loop until worker thread activates.
            while (!workerThread.IsAlive) { }
            int TimeoutCnt = 0;
            byte statusWait = 0;
            // Each poll here sleeps CmdTimeout milliseconds and the cap is a fixed 200, so the
            // loop stops after 201 polls; with CmdTimeout at 10 that is at least about 2 seconds.
            while (statusWait != 0xFF)
            {
                statusWait = workerObject.RequestWait();
                Thread.Sleep(CmdTimeout);
                TimeoutCnt++;
                // The image is fetched and reassigned on every pass, not only at the end.
                pictureBox1.Image = (Image)workerObject.RequestFullImageValue();
                pictureBox1.Refresh();
                if (TimeoutCnt > 200) { workerObject.RequestStop(); break; }
            }
            // One last fetch after the loop shows the worker's final image, whether the loop
            // finished or timed out.
            pictureBox1.Image = (Image)workerObject.RequestFullImageValue();
            textBoxMSG.Text = "Full Preview >> Done ";
            workerThread.Abort();
            pictureBox1.Refresh();
            // The message box is modal, so this handler returns only after the user closes it.
            System.Windows.Forms.MessageBox.Show("finish");
        }
        
        /// <summary>
        /// Turns background mode on or off with the frame value from numeric_Background. It then
        /// shows the mode and frame bytes the device echoes back.
        /// </summary>
        private void checkBoxBG_CheckedChanged(object sender, EventArgs e)
        {
            if (VID_List.Items.Count > 0)
            {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, NativeFileAccess.GENERIC_WRITE | NativeFileAccess.GENERIC_READ, 3, false, false, 1);

                // The check state and the frame value are sent together, so each command carries
                // both.
                Worker workerObject = new Worker(OpenHIDHandle, checkBoxBG.Checked, (byte)numeric_Background.Value);
                Thread workerThread = new Thread(workerObject.DoSetBGModeWork);

                // Start the thread.
                workerThread.Start();

                // Loop until worker thread activates.
                while (!workerThread.IsAlive) { }
                int TimeoutCnt = 0;
                byte statusWait = 0;
                while (statusWait != 0xFF)
                {
                    statusWait = workerObject.RequestWait();
                    Thread.Sleep(1);
                    TimeoutCnt++;
                    if (TimeoutCnt > CmdTimeout) { workerObject.RequestStop(); break; }
                }
                // RequestSetValue fills x first with the mode and y second with the frame value,
                // matching the message labels.
                byte y = 0, x = 0;
                workerObject.RequestSetValue(ref x, ref y);

                textBoxMSG.Text = "BG Mode >> :" + x + " ,Frame :" + y;
                workerThread.Abort();
            }
        }
        
        /// <summary>
        /// Reads the background settings and returns only the first byte, the mode; the frame byte
        /// is shown in textBoxMSG but not returned.
        /// </summary>
        byte GetBackGround()
        {
            Worker workerObject = new Worker(USBDevicePID);
            Thread workerThread = new Thread(workerObject.DoGetBGModeWork);

            // Start the thread.
            workerThread.Start();

            // Loop until worker thread activates.
            while (!workerThread.IsAlive) { }
            int TimeoutCnt = 0;
            byte statusWait = 0;
            while (statusWait != 0xFF)
            {
                statusWait = workerObject.RequestWait();
                Thread.Sleep(1);
                TimeoutCnt++;
                if (TimeoutCnt > CmdTimeout) { workerObject.RequestStop(); break; }
            }
            byte y = 0, x = 0;
            workerObject.RequestSetValue(ref x, ref y);

            textBoxMSG.Text = "BG Mode >> :" + x + " ,Frame :" + y;
            workerThread.Abort();


            return x;
        }
        
        /// <summary>
        /// Re-sends the background command whenever the frame value changes, using the current
        /// state of checkBoxBG. Changing the number while the box is unchecked therefore sends the
        /// command with the mode off.
        /// </summary>
        private void numeric_Background_ValueChanged(object sender, EventArgs e)
        {
            if (VID_List.Items.Count > 0)
            {
                VID_List.SelectedIndex = 0;

                ListForHidDevice(CompareDevice, DeviceType_List.Text, NativeFileAccess.GENERIC_WRITE | NativeFileAccess.GENERIC_READ, 3, false, false, 1);

                Worker workerObject = new Worker(OpenHIDHandle, checkBoxBG.Checked, (byte)numeric_Background.Value);
                Thread workerThread = new Thread(workerObject.DoSetBGModeWork);

                // Start the thread.
                workerThread.Start();

                // Loop until worker thread activates.
                while (!workerThread.IsAlive) { }
                int TimeoutCnt = 0;
                byte statusWait = 0;
                while (statusWait != 0xFF)
                {
                    statusWait = workerObject.RequestWait();
                    Thread.Sleep(1);
                    TimeoutCnt++;
                    if (TimeoutCnt > CmdTimeout) { workerObject.RequestStop(); break; }
                }
                byte y = 0, x = 0;
                workerObject.RequestSetValue(ref x, ref y);

                textBoxMSG.Text = "BG Mode >> :" + x + " , Frame :" + y;
                workerThread.Abort();
            }
        }
        /// <summary>
        /// Shuts the application down: hides the form, aborts the read/write thread, takes the icon
        /// out of the tray and ends the process.
        /// </summary>
        private void Exit()
        {
            this.Visible = false;

            //Stop thread.
            Read_Write_Thread.Abort();
            //Hide tray icon, otherwise it will remain shown until user mouses over it
            notifyIcon1.Visible = false;
            // Hiding and disposing the icon here removes it from the tray before the process ends.
            notifyIcon1.Icon.Dispose();

            // Environment.Exit ends the process immediately with the current exit code.
            System.Environment.Exit(System.Environment.ExitCode);
            System.Windows.Forms.Application.Exit();
        }

        /// <summary>
        /// Adds nothing to the default closing behavior.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void toolStripMenuItemExit_Click(object sender, EventArgs e)
        {
            Exit();
        }

        /// <summary>
        /// Turns masking on or off and sends MaskBuffer with the command. It then reads the
        /// device's mask points back into the same buffer and shows them.
        /// </summary>
        private void checkBoxMask_CheckedChanged(object sender, EventArgs e)
        {
            if (VID_List.Items.Count > 0)
            {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, NativeFileAccess.GENERIC_WRITE | NativeFileAccess.GENERIC_READ, 3, false, false, 1);
                // MaskBuffer goes to the Worker here and is overwritten by RequestMask below, so
                // the points the device returns replace the local ones.
                Worker workerObject = new Worker(OpenHIDHandle, checkBoxMask.Checked, MaskBuffer);
                Thread workerThread = new Thread(workerObject.DoSetMaskWork);

                // Start the thread.
                workerThread.Start();

                // Loop until worker thread activates.
                while (!workerThread.IsAlive) { }
                int TimeoutCnt = 0;
                byte statusWait = 0;
                while (statusWait != 0xFF)
                {
                    statusWait = workerObject.RequestWait();
                    Thread.Sleep(1);
                    TimeoutCnt++;
                    if (TimeoutCnt > CmdTimeout) { workerObject.RequestStop(); break; }
                }
                // MaskBuffer must hold at least eight points, since indexes 0 to 7 are read. The
                // message shows the first four points, and the eight labels show all of them.
                workerObject.RequestMask(ref MaskBuffer);
                textBoxMSG.Text = "Mask Mode >> " + workerObject.RequestValue() + " , " + MaskBuffer[0].X + "," + MaskBuffer[0].Y + "|" + MaskBuffer[1].X + "," + MaskBuffer[1].Y + "|" + MaskBuffer[2].X + "," + MaskBuffer[2].Y + "|" + MaskBuffer[3].X + "," + MaskBuffer[3].Y;
                labelM1.Text = MaskBuffer[0].X + "," + MaskBuffer[0].Y;
                labelM2.Text = MaskBuffer[1].X + "," + MaskBuffer[1].Y;
                labelM3.Text = MaskBuffer[2].X + "," + MaskBuffer[2].Y;
                labelM4.Text = MaskBuffer[3].X + "," + MaskBuffer[3].Y;
                labelM5.Text = MaskBuffer[4].X + "," + MaskBuffer[4].Y;
                labelM6.Text = MaskBuffer[5].X + "," + MaskBuffer[5].Y;
                labelM7.Text = MaskBuffer[6].X + "," + MaskBuffer[6].Y;
                labelM8.Text = MaskBuffer[7].X + "," + MaskBuffer[7].Y;
                workerThread.Abort();
            }
        }

        /// <summary>
        /// Sends the analog gain from numeric_AGain as one byte and shows the value the worker
        /// returns through RequestValue.
        /// </summary>
        private void numeric_AGain_ValueChanged(object sender, EventArgs e)
        {
            if (VID_List.Items.Count > 0)
            {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, NativeFileAccess.GENERIC_WRITE | NativeFileAccess.GENERIC_READ, 3, false, false, 1);

                Worker workerObject = new Worker(OpenHIDHandle, (byte)numeric_AGain.Value);


                Thread workerThread = new Thread(workerObject.DoSetAGainWork);

                // Start the thread.
                workerThread.Start();

                // Loop until worker thread activates.
                while (!workerThread.IsAlive) { }
                int TimeoutCnt = 0;
                byte statusWait = 0;
                while (statusWait != 0xFF)
                {
                    statusWait = workerObject.RequestWait();
                    Thread.Sleep(1);
                    TimeoutCnt++;
                    if (TimeoutCnt > CmdTimeout) { workerObject.RequestStop(); break; }
                }
                textBoxMSG.Text = "A Gain >> Gain :" + workerObject.RequestValue();
                workerThread.Abort();
            }
        }
        
        /// <summary>
        /// Sends a 16-bit exposure split into two bytes, then shows the exposure rebuilt from the
        /// two bytes echoed back.
        /// </summary>
        private void numeric_exposure_ValueChanged(object sender, EventArgs e)
        {
            if (VID_List.Items.Count > 0)
            {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, NativeFileAccess.GENERIC_WRITE | NativeFileAccess.GENERIC_READ, 3, false, false, 1);

                // The low byte goes first and the high byte second. For 1000 the low byte is 1000
                // & 0xFF = 232 and the high byte is (1000 >> 8) & 0xFF = 3; bits above 65535 are
                // dropped.
                Worker workerObject = new Worker(OpenHIDHandle, (byte)((int)numeric_exposure.Value & 0xff), (byte)(((int)numeric_exposure.Value >> 8) & 0xff));


                Thread workerThread = new Thread(workerObject.DoSetExposureWork);

                // Start the thread.
                workerThread.Start();

                // Loop until worker thread activates.
                while (!workerThread.IsAlive) { }
                int TimeoutCnt = 0;
                byte statusWait = 0;
                while (statusWait != 0xFF)
                {
                    statusWait = workerObject.RequestWait();
                    Thread.Sleep(1);
                    TimeoutCnt++;
                    if (TimeoutCnt > CmdTimeout) { workerObject.RequestStop(); break; }
                }
                byte Msg = 0, LSG = 0;
                workerObject.RequestSetValue(ref Msg, ref LSG);

                // Rebuilds the value as high * 256 + low, with LSG the high byte and Msg the low
                // byte; an echo of 232 and 3 gives 3 * 256 + 232 = 1000.
                textBoxMSG.Text = "Exposure >> " + (LSG * 256 + Msg);
                workerThread.Abort();

            }
        }
        
        /// <summary>
        /// Sends the pixel threshold as one byte and shows the worker's returned value.
        /// </summary>
        private void numeric_Pixelsthreshold_ValueChanged(object sender, EventArgs e)
        {
            if (VID_List.Items.Count > 0)
            {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, NativeFileAccess.GENERIC_WRITE | NativeFileAccess.GENERIC_READ, 3, false, false, 1);

                Worker workerObject = new Worker(OpenHIDHandle, (byte)numeric_Pixelsthreshold.Value);
                Thread workerThread = new Thread(workerObject.DoSetPixelsTHWork);

                // Start the thread.
                workerThread.Start();

                // Loop until worker thread activates.
                while (!workerThread.IsAlive) { }
                int TimeoutCnt = 0;
                byte statusWait = 0;
                while (statusWait != 0xFF)
                {
                    statusWait = workerObject.RequestWait();
                    Thread.Sleep(1);
                    TimeoutCnt++;
                    if (TimeoutCnt > CmdTimeout) { workerObject.RequestStop(); break; }
                }
                textBoxMSG.Text = "Pixels TH >> " + workerObject.RequestValue();
                workerThread.Abort();
            }

        }

        /// 'Device' item is changed, so update the resolution lists for the new device.
         private void devicesCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
        // With no capture devices there is nothing to list, and the selected index would not point
        // into videoDevices.
        if (videoDevices.Count == 0)
                return;

            // A new VideoCaptureDevice is built from the selected entry's moniker and stored in
            // videoDevice.
            videoDevice = new VideoCaptureDevice(videoDevices[devicesCombo.SelectedIndex].MonikerString);
            EnumeratedSupportedFrameSizes(videoDevice);

        }

        // Enumerate supported frame sizes of the specified video source
        private void EnumeratedSupportedFrameSizes(VideoCaptureDevice videoDevice)
        {
            // The wait cursor is set back in the finally block, even if reading capabilities
            // throws.
            this.Cursor = Cursors.WaitCursor;
            // Both combos are filled in the same order as their capability arrays, so a combo
            // index selects the matching capability in connectButton_Click.
            videoResolutionsCombo.Items.Clear();
            snapshotResolutionsCombo.Items.Clear();

            try
            {
                // get supported video sizes
                videoCapabilities = videoDevice.VideoCapabilities;
                snapshotCapabilities = videoDevice.SnapshotCapabilities;

                // collect video capabilities
                foreach (VideoCapabilities capabilty in videoCapabilities)
                {
                    videoResolutionsCombo.Items.Add(string.Format("{0} x {1}",
                        capabilty.FrameSize.Width, capabilty.FrameSize.Height));
                }
                // collect snapshot capabilities
                foreach (VideoCapabilities capabilty in snapshotCapabilities)
                {
                    snapshotResolutionsCombo.Items.Add(string.Format("{0} x {1}",
                        capabilty.FrameSize.Width, capabilty.FrameSize.Height));
                }
                // An empty array leaves its combo with a single "Not supported" entry, so each
                // combo has at least one item and SelectedIndex = 0 below cannot fail.
                if (videoCapabilities.Length == 0)
                {
                    videoResolutionsCombo.Items.Add("Not supported");
                }
                if (snapshotCapabilities.Length == 0)
                {
                    snapshotResolutionsCombo.Items.Add("Not supported");
                }

                videoResolutionsCombo.SelectedIndex = 0;
                snapshotResolutionsCombo.SelectedIndex = 0;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }



        #region UVC
        //Connect	
        private void connectButton_Click(object sender, EventArgs e)
        {
            // Starts the camera. If no device has been chosen yet, LoadUVC is tried first, and its
            // result decides between the no-device box and the same setup as the first branch.
            if (videoDevice != null)
            {
                // A resolution is set only when the capability arrays are non-empty; otherwise the
                // combo holds "Not supported" and no resolution is assigned.
                if ((videoCapabilities != null) && (videoCapabilities.Length != 0))
                {
                    // check if it is supported
                    videoDevice.VideoResolution = videoCapabilities[videoResolutionsCombo.SelectedIndex];
                }
                if ((snapshotCapabilities != null) && (snapshotCapabilities.Length != 0))
                {
                    videoDevice.ProvideSnapshots = true;
                    videoDevice.SnapshotResolution = snapshotCapabilities[snapshotResolutionsCombo.SelectedIndex];
                }
                textBoxMSG.Text = "UVC ON >>";
                EnableConnectionControls(false);
                label14.Text = "裝置運作中...";

                // The handler is attached before Start so the first frame reaches
                // videoDevice_NewFrame.
                videoDevice.NewFrame += new AForge.Video.NewFrameEventHandler(videoDevice_NewFrame);

                // start the video source
                videoDevice.Start();
                // timer1 drives the frame-count display in timer1_Tick_1 while the device runs.
                timer1.Enabled = true;
            }
            else
            {
                bool oxo = false;
                // The code below uses videoDevice directly, so it relies on LoadUVC having set it
                // when LoadUVC returns true.
                oxo = LoadUVC();

                if (oxo == false) { UserAboutBox(this.Text, NoDevice, "OK", 1); }
                else
                {

                    if ((videoCapabilities != null) && (videoCapabilities.Length != 0))
                    {
                        // check if it is supported
                        videoDevice.VideoResolution = videoCapabilities[videoResolutionsCombo.SelectedIndex];
                    }
                    if ((snapshotCapabilities != null) && (snapshotCapabilities.Length != 0))
                    {
                        videoDevice.ProvideSnapshots = true;
                        videoDevice.SnapshotResolution = snapshotCapabilities[snapshotResolutionsCombo.SelectedIndex];
                    }
                    textBoxMSG.Text = "UVC ON >>";
                    EnableConnectionControls(false);
                    label14.Text = "裝置運作中...";

                    videoDevice.NewFrame += new AForge.Video.NewFrameEventHandler(videoDevice_NewFrame);

                    // start the video source
                    videoDevice.Start();
                    timer1.Enabled = true;

                }



            }
        }

        /// <summary>
        /// Signals a running camera to stop and clears videoDevice. SignalToStop returns without
        /// waiting for capture to end, and a device that is not running keeps its reference.
        /// </summary>
        private void CloseOldVideoSource()
        {
            //No video source yet
            if (videoDevice == null)
                return;

            // stop current video source
            if (videoDevice.IsRunning)
            {
                videoDevice.SignalToStop();
                videoDevice = null;
            }
        }
        //New Frame Event
        private void videoDevice_NewFrame(object sender, AForge.Video.NewFrameEventArgs eventArgs)
        {

            // The frame is cloned so that the copy stored in NewFrameTest stays usable after the
            // event returns.
            Bitmap bmpImage = (Bitmap)eventArgs.Frame.Clone();

            // In automatic mode the latest frame is only stored for other code to read, and the
            // display is not updated.
            if (ReadyforAuto == true)
            {
                NewFrameTest = bmpImage;
                return;
            }
            NewFrameTest = bmpImage;
            // The event arrives on the capture thread, so Invoke runs UpdatePIC on the UI thread
            // and waits until it has finished.
            this.Invoke(new MyDelegate(UpdatePIC));

        }

        /// <summary>
        /// Runs on the UI thread; shows the stored frame and the redpoints count.
        /// </summary>
        public void UpdatePIC()
        {

            pictureBox1.Image = NewFrameTest;
            pictureBox1.Refresh();
            labelPOINT.Text = redpoints.ToString();

        }


        //Disconnect
        private void disconnectButton_Click(object sender, EventArgs e)
        {
            UVCdisconnect();
            ClearBackground();
        }
        /// <summary>
        /// Replaces the picture with a 640 x 480 solid green bitmap, so the last camera frame is no
        /// longer shown after a disconnect.
        /// </summary>
        void ClearBackground()
        {
            Pen p = new Pen(Brushes.Blue, 1);
            Pen p2 = new Pen(Brushes.White, 2);
            Pen p3 = new Pen(Brushes.Green, 1);
            Pen black = new Pen(Brushes.Black, 1);

            Bitmap bmpImage = new Bitmap(640, 480, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            // 宣告 Graphics 物件; 記得 using System.Drawing;
            Graphics g = Graphics.FromImage(bmpImage);

            g.Clear(Color.Green);
            // The Graphics object is disposed before the bitmap is handed to pictureBox1.
            g.Dispose(); p.Dispose(); p2.Dispose(); p3.Dispose(); black.Dispose();

            // 最後重新設定 pictureBox1.Image 屬性值以更新畫面
            pictureBox1.Image = bmpImage;
            pictureBox1.Refresh();
        }
        private void UVCdisconnect()
        {

            // videoDevice is used without a null check, so this must only run after a device has
            // been created.
            if (videoDevice.IsRunning)
            {
                // The timer stops first, so ticks no longer read the device while it is being
                // closed.
                timer1.Enabled = false;
                textBoxMSG.Text = "UVC OFF >>";
                label14.Text = "裝置停止中";
                CloseOldVideoSource();
                EnableConnectionControls(true);
            }


        }

        //Snapshot
        private void buttonSnapShot_Click(object sender, EventArgs e)
        {
            // Saves whatever pictureBox1 shows: a camera frame, a preview image or the green
            // background.
            Bitmap bmp = null;

            if (pictureBox1.Image != null)
            {
                bmp = (Bitmap)pictureBox1.Image;

                DateTime dt = DateTime.Now;
                // The default file name is the year, month, day, hour and minute joined without
                // padding or separators.
                String data = dt.Year.ToString() + dt.Month + dt.Day + dt.Hour + dt.Minute;
                saveFileDialog1.FileName = data;
                saveFileDialog1.Filter = "PNG|*.png|BMP|*.bmp|Gif |*.gif|JPG|*.jpg";
                if (bmp != null && saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    System.Drawing.Imaging.ImageFormat[] formats = { System.Drawing.Imaging.ImageFormat.Png, System.Drawing.Imaging.ImageFormat.Bmp, System.Drawing.Imaging.ImageFormat.Gif, System.Drawing.Imaging.ImageFormat.Jpeg };
                    // FilterIndex is 1-based, so the first filter (PNG) gives FilterIndex 1 and
                    // selects formats[0]. The array order must match the filter string.
                    bmp.Save(saveFileDialog1.FileName, formats[saveFileDialog1.FilterIndex - 1]);
                }
            }
            else
            {
                textBoxMSG.Text = "UVC Live Viewer >> 裝置停止中";
            }

        }

        /// <summary>
        /// Shows FramesReceived in label14 as FPS, and enables the auto dialog's start button only
        /// while frames arrive.
        /// </summary>
        private void timer1_Tick_1(object sender, EventArgs e)
        {


            if ((videoDevice != null) && (videoDevice.IsRunning))
            {

                int i = 0;

                i = videoDevice.FramesReceived;
                label14.Text = i.ToString() + " FPS";

                // The button is enabled when frames were counted and it is off, and disabled on a
                // zero count. A non-zero count with the button already on changes nothing.
                if ((autoMsgDialg.buttonStart.Enabled == false) && (i != 0))
                { autoMsgDialg.buttonStart.Enabled = true; }
                else
                    if (i == 0)
                    { autoMsgDialg.buttonStart.Enabled = false; }



            }

        }

        /// <summary>
        /// Turns laser sync on or off together with CurtainType and shows the two bytes the device
        /// returns.
        /// </summary>
        private void checkBoxLaserSync_CheckedChanged(object sender, EventArgs e)
        {
            if (VID_List.Items.Count > 0)
            {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, NativeFileAccess.GENERIC_WRITE | NativeFileAccess.GENERIC_READ, 3, false, false, 1);

                Worker workerObject = new Worker(OpenHIDHandle, checkBoxLaserSync.Checked, CurtainType);
                Thread workerThread = new Thread(workerObject.DoLaserSyncModeWork);

                // Start the thread.
                workerThread.Start();

                // Loop until worker thread activates.
                while (!workerThread.IsAlive) { }
                int TimeoutCnt = 0;
                byte statusWait = 0;
                while (statusWait != 0xFF)
                {
                    statusWait = workerObject.RequestWait();
                    Thread.Sleep(1);
                    TimeoutCnt++;
                    if (TimeoutCnt > CmdTimeout) { workerObject.RequestStop(); break; }
                }
                // The first byte is the sync state and the second is the laser type, as the
                // message labels show.
                byte curTain = 0, Curtain_Type = 0;
                workerObject.RequestSetValue(ref curTain, ref Curtain_Type);

                textBoxMSG.Text = "Laser Sync. >> :" + curTain + "   Laser Type  (0x01=EDI 0x00=CT) : " + Curtain_Type;
                workerThread.Abort();
            }
        }

        private void button2_Click_1(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sets the ResetDefault setting and saves it before any device check, so the flag is
        /// stored even when VID_List is empty. It then sends the default command and reports OK
        /// only on a 0xFF completion.
        /// </summary>
        private void buttonDefault_Click(object sender, EventArgs e)
        {
            FENTANEX.Properties.Settings.Default.ResetDefault = true;
            FENTANEX.Properties.Settings.Default.Save();
            if (VID_List.Items.Count > 0)
            {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, NativeFileAccess.GENERIC_WRITE | NativeFileAccess.GENERIC_READ, 3, false, false, 1);

                Worker workerObject = new Worker(OpenHIDHandle);
                Thread workerThread = new Thread(workerObject.DoSetDefaultWork);

                // Start the thread.
                workerThread.Start();

                // Loop until worker thread activates.
                while (!workerThread.IsAlive) { }
                int TimeoutCnt = 0;
                byte statusWait = 0;
                while (statusWait != 0xFF)
                {
                    statusWait = workerObject.RequestWait();
                    Thread.Sleep(1);
                    TimeoutCnt++;
                    if (TimeoutCnt > CmdTimeout) { workerObject.RequestStop(); break; }
                }

                textBoxMSG.Text = "Default >> " + (statusWait == 0xFF ? "OK " : "Fail ");
                workerThread.Abort();
            }
        }

        private void buttonGetMask_Click(object sender, EventArgs e)
        {
            GetMask();
        }
        /// <summary>
        /// Reads the curtain status byte and returns it. It returns 0 when VID_List is empty, so a
        /// 0 result does not distinguish that case from a device reporting 0.
        /// </summary>
        public byte GetLaserStatus()
        {
            byte licenseInt = 0;
            if (VID_List.Items.Count > 0)
            {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, NativeFileAccess.GENERIC_WRITE | NativeFileAccess.GENERIC_READ, 3, false, false, 1);

                Worker workerObject = new Worker(OpenHIDHandle);
                Thread workerThread = new Thread(workerObject.DoGetCurtainWork);

                // Start the thread.
                workerThread.Start();

                // Loop until worker thread activates.
                while (!workerThread.IsAlive) { }
                int TimeoutCnt = 0;
                byte statusWait = 0;
                while (statusWait != 0xFF)
                {
                    statusWait = workerObject.RequestWait();
                    Thread.Sleep(1);
                    TimeoutCnt++;
                    if (TimeoutCnt > CmdTimeout) { workerObject.RequestStop(); break; }
                }

                // The byte is read even after a timeout.
                licenseInt = workerObject.RequestValue();

                workerThread.Abort();

            }
            return licenseInt;
        }

        /// <summary>
        /// Reads the mask value and eight mask points from the device into MaskBuffer and shows
        /// them. It works like checkBoxMask_CheckedChanged but sends no mask.
        /// </summary>
        void GetMask()
        {
            if (VID_List.Items.Count > 0)
            {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, NativeFileAccess.GENERIC_WRITE | NativeFileAccess.GENERIC_READ, 3, false, false, 1);

                Worker workerObject = new Worker(OpenHIDHandle);
                Thread workerThread = new Thread(workerObject.DoGetMaskWork);

                // Start the thread.
                workerThread.Start();

                // Loop until worker thread activates.
                while (!workerThread.IsAlive) { }
                int TimeoutCnt = 0;
                byte statusWait = 0;
                while (statusWait != 0xFF)
                {
                    statusWait = workerObject.RequestWait();
                    Thread.Sleep(1);
                    TimeoutCnt++;
                    if (TimeoutCnt > CmdTimeout) { workerObject.RequestStop(); break; }
                }
                // The mask byte is read before the points; both come from the same worker.
                byte mask = workerObject.RequestValue();
                workerObject.RequestMask(ref MaskBuffer);
                textBoxMSG.Text = "Mask >> " + mask + " , " + MaskBuffer[0].X + "," + MaskBuffer[0].Y + "|" + MaskBuffer[1].X + "," + MaskBuffer[1].Y + "|" + MaskBuffer[2].X + "," + MaskBuffer[2].Y + "|" + MaskBuffer[3].X + "," + MaskBuffer[3].Y;
                labelM1.Text = MaskBuffer[0].X + "," + MaskBuffer[0].Y;
                labelM2.Text = MaskBuffer[1].X + "," + MaskBuffer[1].Y;
                labelM3.Text = MaskBuffer[2].X + "," + MaskBuffer[2].Y;
                labelM4.Text = MaskBuffer[3].X + "," + MaskBuffer[3].Y;
                labelM5.Text = MaskBuffer[4].X + "," + MaskBuffer[4].Y;
                labelM6.Text = MaskBuffer[5].X + "," + MaskBuffer[5].Y;
                labelM7.Text = MaskBuffer[6].X + "," + MaskBuffer[6].Y;
                labelM8.Text = MaskBuffer[7].X + "," + MaskBuffer[7].Y;
                workerThread.Abort();

            }
        }

        /// <summary>
        /// Sends the touch mode command and shows the mode byte the device returns.
        /// </summary>
        private void buttonTouchMode_Click(object sender, EventArgs e)
        {
            if (VID_List.Items.Count > 0)
            {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, NativeFileAccess.GENERIC_WRITE | NativeFileAccess.GENERIC_READ, 3, false, false, 1);

                Worker workerObject = new Worker(OpenHIDHandle);
                Thread workerThread = new Thread(workerObject.DoSetTouchModeWork);

                // Start the thread.
                workerThread.Start();

                // Loop until worker thread activates.
                while (!workerThread.IsAlive) { }
                int TimeoutCnt = 0;
                byte statusWait = 0;
                while (statusWait != 0xFF)
                {
                    statusWait = workerObject.RequestWait();
                    Thread.Sleep(1);
                    TimeoutCnt++;
                    if (TimeoutCnt > CmdTimeout) { workerObject.RequestStop(); break; }
                }
                textBoxMSG.Text = "Interactive Mode >> " + workerObject.RequestValue() + "<< 0-Mouse ,2-Touch";
                workerThread.Abort();
            }
        }
        #endregion
        

    }
}
