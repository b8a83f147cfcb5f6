/*
 * Drives the touch device from the main form: it runs an on-screen pointer accuracy test, sends
 * HID requests, downloads a grayscale preview image in tiles, finds the matching DirectShow
 * camera, and pushes the initial settings at startup. Most device commands use one pattern. It
 * selects the first VID_List entry, opens a handle with ListForHidDevice, runs a Worker method on
 * a new thread, and polls RequestWait until it returns 255 or CmdTimeout polls pass. It then reads
 * the result and aborts the thread. The direct HID routines instead pick the first HIDBrowse entry
 * whose path contains USBDevicePID, write one 65-byte report and read one 65-byte reply. The
 * accuracy test shares pindex, CheckPointPos, checkPointflag, deltarecord, Max and downflag with
 * pictureBG_Paint.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
// for Video
using AForge.Video;
using AForge.Video.DirectShow;
using AForge.Imaging;

namespace FENTANEX
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs when the test window loads. It first raises any window titled "TestForm", then sets
        /// up the test only on a 1920x1080 primary screen, and otherwise shows a message and closes
        /// the window. The group box is placed at half the X distance between check points 0 and 3
        /// and half the Y distance between points 0 and 1. For example, points (100,100), (100,300)
        /// and (500,100) place it at (200,100).
        /// </summary>
        private void NewTest_Load(object sender, EventArgs e)
        {
            IntPtr testFormHandle = Win32Api.FindWindow(null, "TestForm");
            if (testFormHandle != IntPtr.Zero)
            {
                Win32Api.SetForegroundWindow(testFormHandle);
            }
            Rectangle screenBounds = Screen.PrimaryScreen.Bounds;
            if (screenBounds.Width == 1920 && Screen.PrimaryScreen.Bounds.Height == 1080)
            {
                // The test starts at pindex 0, so there is no earlier point to step back to.
                NewTest.buttonUPP.Enabled = false;
                NewTest.groupBox1.Location = new Point(Math.Abs(CheckPointPos[3].X - CheckPointPos[0].X) / 2, Math.Abs(CheckPointPos[1].Y - CheckPointPos[0].Y) / 2);
                NewTest.WindowState = FormWindowState.Maximized;
                // Checking radioButtonM sets Max to RectWmin in radioButtonM_CheckedChanged, if
                // this assignment changes the check state.
                NewTest.radioButtonM.Checked = true;
                NewTest.pictureBG.Size = new Size(NewTest.Width, NewTest.Height);
                return;
            }
            MessageBox.Show("This function is only supported on the 1920x1080 screen. ");
            NewTest.Close();
        }

        /// <summary>
        /// Left empty; clicking the button has no effect beyond what other handlers do.
        /// </summary>
        private void buttonNextP_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Steps back one check point and repaints. Reaching point 0 disables this button; the next
        /// button is re-enabled in every case. Example: pindex 1 becomes 0 and buttonUPP is
        /// disabled.
        /// </summary>
        private void buttonUPP_Click(object sender, EventArgs e)
        {
            if (pindex > 0)
            {
                pindex--;
                NewTest.pictureBG.Refresh();
                if (pindex == 0)
                {
                    NewTest.buttonUPP.Enabled = false;
                }
            }
            NewTest.buttonNextP.Enabled = true;
        }

        /// <summary>
        /// Scores a press against the current check point using a square of half-width Max. A press
        /// inside the square marks the point 1, a press outside marks it 2. The recorded delta is
        /// the larger of the two axis offsets. Example: point (500,300), press (507,296), Max 10
        /// gives dX 7 and dY 4, so the point is marked 1 and 7 is stored.
        /// </summary>
        private void pictureBG_MouseDown(object sender, MouseEventArgs e)
        {
            downflag = true;
            int deltaX = Math.Abs(e.X - CheckPointPos[pindex].X);
            int deltaY = Math.Abs(e.Y - CheckPointPos[pindex].Y);
            if (deltaX <= Max && deltaY <= Max)
            {
                checkPointflag[pindex] = 1;
            }
            else
            {
                checkPointflag[pindex] = 2;
            }
            // Maxdelta is shown while the button is held and is cleared in pictureBG_MouseUp;
            // deltarecord keeps the value after release.
            Maxdelta = deltaX >= deltaY ? deltaX : deltaY;
            deltarecord[pindex] = Maxdelta;
            NewTest.pictureBG.Refresh();
        }

        /// <summary>
        /// Builds a tab-separated line of deltarecord entries 0 to 14, with a trailing tab, and
        /// copies it to the clipboard. Starting from null works because C# concatenation treats
        /// null as an empty string. The message tells the user to open the dedicated sheet and
        /// paste into column A; its title says the data was copied to the clipboard.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            string record = null;
            // The loop always copies 15 entries, whatever length CheckPointPos has.
            for (int i = 0; i < 15; i++)
            {
                record = record + deltarecord[i].ToString() + "\t";
            }
            MessageBox.Show("請開啟專屬表格後,選擇表格[A]欄位貼上(Ctrl+V)", "數據已複製到剪貼簿");
            Clipboard.SetData(DataFormats.StringFormat, record);
        }

        /// <summary>
        /// Restores defaults, resets USB, then reloads. Each step is separated by a 2-second sleep
        /// on the UI thread, so the window stays unresponsive for at least 4 seconds.
        /// </summary>
        private void buttonFdefault_Click(object sender, EventArgs e)
        {
            StartKiller3(1000);
            UserProcessBoxWait("Anto Info.", ProcessStr, OKStr, CancelStr, false, Language);
            buttonDefault_Click(null, null);
            Thread.Sleep(2000);
            buttonResetUSB_Click(null, null);
            Thread.Sleep(2000);
            btn_reload_Click(null, null);
        }

        /// <summary>
        /// Switches to the front-desktop setting. It reads CMOSProjectorMode back before reloading,
        /// so ENGMode later highlights the mode the device reports.
        /// </summary>
        private void buttonDT_Click(object sender, EventArgs e)
        {
            StartKiller3(800);
            UserProcessBoxWait("Anto Info.", ProcessStr, OKStr, CancelStr, false, Language);
            radioFrontDesktop_CheckedChanged(null, null);
            CMOSProjectorMode = GetCMOSMode();
            btn_reload_Click(null, null);
        }

        /// <summary>
        /// Same sequence as buttonDT_Click, but for the front-ceiling setting.
        /// </summary>
        private void buttonCL_Click(object sender, EventArgs e)
        {
            StartKiller3(800);
            UserProcessBoxWait("Anto Info.", ProcessStr, OKStr, CancelStr, false, Language);
            radioFrontCeiling_CheckedChanged(null, null);
            CMOSProjectorMode = GetCMOSMode();
            btn_reload_Click(null, null);
        }

        /// <summary>
        /// Clears the flag and delta for every check point and rewinds to point 0 before closing.
        /// Closing the window any other way skips this reset.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < CheckPointPos.GetLength(0); i++)
            {
                deltarecord[i] = 0;
                checkPointflag[i] = 0;
            }
            pindex = 0;
            NewTest.Close();
        }

        /// <summary>
        /// The object parameter fits a thread-start signature and is not read. On a match, the
        /// search loop increments the index and then decrements it, which leaves the index of the
        /// matching entry. With no match, nothing is sent. Byte 6 of the request carries
        /// PMONOFFObject.onoff as 1 or 0. Reply bytes 3, 5 and 6 are shown through TitleUpdate2.
        /// </summary>
        private void DriverMode(object arg)
        {
            List<HIDInfo> devices = HIDBrowse.Browse();
            int deviceIndex = 0;
            bool found = false;
            foreach (HIDInfo info in devices)
            {
                deviceIndex++;
                if (info.Path.Contains(USBDevicePID))
                {
                    deviceIndex--;
                    found = true;
                    break;
                }
            }
            if (devices.Count > 0 && found)
            {
                HIDDev device = new HIDDev();
                if (device.Open(devices[deviceIndex]))
                {
                    byte[] request = new byte[65];
                    byte[] response = new byte[65];
                    request[0] = 0;
                    request[1] = 254;
                    request[2] = 1;
                    request[3] = 16;
                    request[4] = 0;
                    request[5] = 1;
                    if (PMONOFFObject.onoff)
                    {
                        request[6] = 1;
                    }
                    else
                    {
                        request[6] = 0;
                    }
                    device.Write(request);
                    device.Read(response);
                    device.Close();
                    MyInvoke2 update = new MyInvoke2(TitleUpdate2);
                    // BeginInvoke queues the text update on the form's thread, so this method can
                    // run from a worker thread.
                    this.BeginInvoke(update, new object[] { response[3], response[5], response[6] });
                }
            }
        }

        /// <summary>
        /// Uses the same device search and report size as DriverMode. The request carries onoff as
        /// 1 or 0 in byte 3, the exposure in byte 4 and BG in byte 5. Reply bytes 3, 4 and 5 are
        /// shown.
        /// </summary>
        private void photomode(object arg)
        {
            List<HIDInfo> devices = HIDBrowse.Browse();
            int deviceIndex = 0;
            bool found = false;
            foreach (HIDInfo info in devices)
            {
                deviceIndex++;
                if (info.Path.Contains(USBDevicePID))
                {
                    deviceIndex--;
                    found = true;
                    break;
                }
            }
            if (devices.Count > 0 && found)
            {
                HIDDev device = new HIDDev();
                if (device.Open(devices[deviceIndex]))
                {
                    byte[] request = new byte[65];
                    byte[] response = new byte[65];
                    request[0] = 0;
                    request[1] = 3;
                    request[2] = 241;
                    if (PMONOFFObject.onoff)
                    {
                        request[3] = 1;
                    }
                    else
                    {
                        request[3] = 0;
                    }
                    request[4] = PMONOFFObject.exposure;
                    request[5] = PMONOFFObject.BG;
                    device.Write(request);
                    device.Read(response);
                    device.Close();
                    MyInvoke2 update = new MyInvoke2(TitleUpdate2);
                    this.BeginInvoke(update, new object[] { response[3], response[4], response[5] });
                }
            }
        }

        public void TitleUpdate(byte value)
        {
            textBoxMSG.Text = value.ToString();
        }

        /// <summary>
        /// Joins the three reply bytes with dashes; for example 1, 0, 3 gives "1-0-3".
        /// </summary>
        public void TitleUpdate2(byte value, byte value2, byte value3)
        {
            textBoxMSG.Text = value.ToString() + "-" + value2.ToString() + "-" + value3.ToString();
        }

        public void TitleUpdate3(Bitmap value)
        {
            pictureBox1.Image = value;
        }

        /// <summary>
        /// Fetches the image as 64x64 tiles. blockY takes the 9 values 0 to 512 (512 &lt; 514) and
        /// blockX takes the 20 values 0 to 1216. Each tile arrives in 69 packets: 68 packets carry
        /// 60 bytes (indexes 5 to 64) and the last carries 16, for 4080 + 16 = 4096 = 64 * 64
        /// bytes. The frame array has 768 rows, enough for tile rows up to 512 + 64 = 576. Every
        /// exception is caught and ignored.
        /// </summary>
        private unsafe void LoadPreviewFullShrunkImage2()
        {
            byte[] request = new byte[65];
            byte[] response = new byte[65];
            int column, row, packet, index;
            byte[,] frame = new byte[768, 1280];
            Bitmap preview = new Bitmap(1280, 720, PixelFormat.Format24bppRgb);
            bool streaming = false;
            List<HIDInfo> devices = HIDBrowse.Browse();
            int deviceIndex = 0;
            HIDDev device = new HIDDev();
            try
            {
                foreach (HIDInfo info in devices)
                {
                    deviceIndex++;
                    if (info.Path.Contains(USBDevicePID))
                    {
                        deviceIndex--;
                        // The device is opened only when a path matches. Otherwise the later Write
                        // runs on an unopened HIDDev, and any exception it raises ends in the
                        // empty catch.
                        device.Open(devices[deviceIndex]);
                        break;
                    }
                }

                DateTime startTime = DateTime.Now;
                for (int blockY = 0; blockY < 514; blockY += 64)
                {
                    for (int blockX = 0; blockX < 1280; blockX += 64)
                    {
                        request[0] = 0;
                        request[1] = 4;
                        request[2] = 1;
                        request[3] = 2;
                        request[4] = 20;
                        request[5] = (byte)(blockX & 255);
                        request[6] = (byte)(blockX >> 8 & 255);
                        request[7] = (byte)(blockY & 255);
                        request[8] = (byte)(blockY >> 8 & 255);
                        device.Write(request);
                        column = 0;
                        row = 0;
                        packet = 0;
                        // The reply's byte 1 must echo the command value 4, and byte 4 must equal
                        // the running packet number. On a mismatch or a failed read, the rest of
                        // the tile is skipped and those cells keep their earlier contents.
                        while (packet < 69)
                        {
                            streaming = device.Read(response);
                            if (response[1] != 4 || !streaming)
                            {
                                break;
                            }
                            if (response[4] != packet)
                            {
                                Thread.Sleep(0);
                                break;
                            }
                            packet++;
                            // At packet 69 the previous 68 packets have filled 4080 bytes, that is
                            // 63 full rows plus 48 columns. The 16 remaining bytes fill columns 48
                            // to 63, and the loop stops when column reaches 64.
                            if (packet == 69)
                            {
                                Thread.Sleep(0);
                                for (index = 5; index <= 20; index++)
                                {
                                    frame[row + blockY, column + blockX] = response[index];
                                    column++;
                                    if (column == 64)
                                    {
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // A full 60-byte packet can cross a tile row boundary, so the
                                // column wraps to 0 and the row advances partway through the
                                // packet.
                                for (index = 5; index <= 64; index++)
                                {
                                    frame[row + blockY, column + blockX] = response[index];
                                    column++;
                                    if (column == 64)
                                    {
                                        column = 0;
                                        row++;
                                    }
                                }
                            }
                        }
                    }

                    // After each row of tiles, the first 480 frame rows are copied into the bitmap
                    // as gray pixels, so the preview fills in progressively.
                    BitmapData bitmapData = preview.LockBits(new Rectangle(0, 0, preview.Width, preview.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                    byte* pixel = (byte*)bitmapData.Scan0;
                    // offset skips any row padding in the bitmap. At 1280 * 3 = 3840 bytes per
                    // row, which is a multiple of 4, it is normally 0.
                    int offset = bitmapData.Stride - preview.Width * 3;
                    for (int y = 0; y < 480; y++)
                    {
                        for (int x = 0; x < 1280; x++)
                        {
                            byte value = frame[y, x];
                            pixel[0] = pixel[1] = pixel[2] = value;
                            pixel += 3;
                        }
                        pixel += offset;
                    }
                    preview.UnlockBits(bitmapData);
                    pictureBox1.Image = preview;
                    pictureBox1.Refresh();
                }

                pictureBox1.Image = preview;
                pictureBox1.Refresh();
                DateTime endTime = DateTime.Now;
                // Ticks are 100 ns, so 10,000,000 ticks make a second. The 7-digit remainder is
                // the fraction; for example 25,000,000 ticks shows as "2.5000000". The trailing
                // text means "time spent".
                long seconds = (endTime.Ticks - startTime.Ticks) / 10000000L;
                MessageBox.Show(seconds.ToString() + "." + ((endTime.Ticks - startTime.Ticks) % 10000000L).ToString("D7") + " Sec 花費時間");
            }
            catch (Exception)
            {
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Fills devicesCombo with the DirectShow video input devices, or with a placeholder when
        /// there are none. It selects the first device whose moniker contains USBUVCDevicePID,
        /// enables the controls, waits CmdTimeout * 5 ms and enables the touch functions. It
        /// returns whether a device was selected.
        /// </summary>
        private bool LoadUVC()
        {
            bool found = false;
            devicesCombo.Items.Clear();
            videoDevices = new FilterInfoCollection(FilterCategory.VideoInputDevice);
            if (videoDevices.Count != 0)
            {
                foreach (FilterInfo device in videoDevices)
                {
                    devicesCombo.Items.Add(device.Name);
                }
            }
            else
            {
                devicesCombo.Items.Add("No DirectShow devices found");
            }

            if (devicesCombo.Items.Count > 0 && videoDevices.Count != 0)
            {
                // The placeholder is added only when videoDevices is empty, which the condition
                // excludes, so the combo indexes line up with videoDevices here.
                for (int i = 0; i < devicesCombo.Items.Count; i++)
                {
                    if (videoDevices[i].MonikerString.Contains(USBUVCDevicePID))
                    {
                        devicesCombo.SelectedIndex = i;
                        EnableConnectionControls(true);
                        found = true;
                        Thread.Sleep(CmdTimeout * 5);
                        EnableFunction(true);
                        break;
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Enables or disables the touch setting controls. When LE is set, pictureBoxS5,
        /// labelTouchArea, labelTouchMode and comboBoxS2 stay disabled whatever the flag is. The
        /// threshold slider's visibility is left unchanged while MaskOrCalibration is 4.
        /// </summary>
        private void EnableFunction(bool flag)
        {
            pictureBoxS6.Enabled = pictureBoxS5.Enabled = flag;
            if (LE)
            {
                labelTouchArea.Enabled = pictureBoxS5.Enabled = false;
            }
            if (MaskOrCalibration != 4)
            {
                ThresholdtrackBar.Visible = flag;
            }
            ThresholdtrackBar.Enabled = comboBoxS5.Enabled = comboBoxS2.Enabled = comboBoxS1.Enabled = flag;
            radioButtonAuto.Enabled = radioButtonManual.Enabled = flag;
            buttonStart.Enabled = flag;
            labelSensivity.Visible = flag;
            // This must come after the combined assignment above, which would otherwise re-enable
            // comboBoxS2.
            if (LE)
            {
                labelTouchMode.Enabled = comboBoxS2.Enabled = false;
            }
        }

        /// <summary>
        /// The disconnect button always takes the opposite state from the connection controls.
        /// </summary>
        private void EnableConnectionControls(bool enable)
        {
            devicesCombo.Enabled = enable;
            videoResolutionsCombo.Enabled = enable;
            snapshotResolutionsCombo.Enabled = enable;
            connectButton.Enabled = enable;
            disconnectButton.Enabled = !enable;
        }

        /// <summary>
        /// Reads the device state and pushes settings at startup. When BoxLightFix is set and the
        /// laser type reads 1, it switches to type 0, saves, and waits 1.5 s. WinForms raises
        /// CheckedChanged only when Checked actually changes, and those handlers send device
        /// commands. So each check box assignment either sends a command or does nothing. Any
        /// exception stops the remaining steps and sets numericUpDownSM to 6.
        /// </summary>
        private void InitialMCUSetting(bool BoxLightFix)
        {
            try
            {
                CurtainType = GetLaserStatus();
                if (BoxLightFix && CurtainType == 1)
                {
                    CurtainType = 0;
                    SetLaserSyncType(CurtainType);
                    buttonSaveparam_Click(null, null);
                    Thread.Sleep(1500);
                }
                mouseToolStripMenuItem.Enabled = toolStripMenuItemMode.Enabled = true;
                // The shutter box is always driven to unchecked. If it starts unchecked, the
                // device gets an "on" command and then an "off" command; if it starts checked, it
                // gets only "off".
                if (!checkBoxShutter.Checked)
                {
                    checkBoxShutter.Checked = true;
                }
                checkBoxShutter.Checked = false;
                if (!checkBoxLaserSync.Checked)
                {
                    checkBoxLaserSync.Checked = true;
                }
                if (!checkBoxBG.Checked)
                {
                    checkBoxBG.Checked = true;
                }
                if (!checkBoxRegionGain.Checked)
                {
                    checkBoxRegionGain.Checked = true;
                }
                numeric_Pixelsthreshold.Value = (decimal)PixelsTH;
                checkBoxPM.Checked = false;
                // Must run before checkBoxLens is checked: it loads the device's smoothing value
                // into numericUpDownSM, which checkBoxLens_CheckedChanged sends back.
                GetDriverLensMode();
                checkBoxDriver.Checked = true;
                checkBoxLens.Checked = true;
                GetMask();
                checkBoxMask.Checked = true;
                Get9Point();
                labelFWVersion.Text = GetFWVersion(false);
                LoadUVC();
                CMOSProjectorMode = GetCMOSMode();
                int touchOrMouseMode = GetTouchOrMouseMode();
                // A touch-or-mouse mode of 0 runs the ON menu handler. Any other value runs the
                // OFF handler, except on XP or Vista, where the mouse menu is disabled instead.
                if (touchOrMouseMode == 0)
                {
                    oNToolStripMenuItem_Click(null, null);
                }
                else
                {
                    GetOsInfo osInfo = new GetOsInfo();
                    if (osInfo.getOSLegacy().ToString() == "XP" || osInfo.getOSLegacy().ToString() == "Vista")
                    {
                        mouseToolStripMenuItem.Enabled = false;
                    }
                    else
                    {
                        oFFToolStripMenuItem_Click(null, null);
                    }
                }
            }
            catch (Exception)
            {
                numericUpDownSM.Value = 6;
            }
        }

        /// <summary>
        /// Sends the new threshold with the shared worker pattern and shows the value read back.
        /// 3221225472u is 0xC0000000, the Win32 GENERIC_READ | GENERIC_WRITE access that
        /// SetLaserSyncType writes by name. Nothing is sent when VID_List is empty.
        /// </summary>
        private void numeric_TH_ValueChanged(object sender, EventArgs e)
        {
            if (VID_List.Items.Count > 0)
            {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, 3221225472u, 3u, false, false, 1);
                Worker worker = new Worker(OpenHIDHandle, (byte)numeric_TH.Value);
                Thread workerThread = new Thread(new ThreadStart(worker.DoSetTHWork));
                workerThread.Start();
                // Busy-waits until the worker thread has started, so the polling below never runs
                // before the worker exists.
                do
                {
                } while (!workerThread.IsAlive);
                byte state = 0;
                int waitCount = 0;
                // Each poll sleeps at least 1 ms, so the timeout is at least CmdTimeout
                // milliseconds. When it expires, RequestStop is called and the value read
                // afterwards may be the worker's initial value.
                while (state != 255)
                {
                    state = worker.RequestWait();
                    Thread.Sleep(1);
                    waitCount++;
                    if (waitCount > CmdTimeout)
                    {
                        worker.RequestStop();
                        break;
                    }
                }
                textBoxMSG.Text = "Threshold >> TH :" + worker.RequestValue().ToString();
                workerThread.Abort();
            }
        }

        /// <summary>
        /// Sends the shutter state with the same pattern as numeric_TH_ValueChanged and shows the
        /// value the worker reads back.
        /// </summary>
        private void checkBoxShutter_CheckedChanged(object sender, EventArgs e)
        {
            if (VID_List.Items.Count > 0)
            {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, 3221225472u, 3u, false, false, 1);
                Worker worker = new Worker(OpenHIDHandle, checkBoxShutter.Checked);
                Thread workerThread = new Thread(new ThreadStart(worker.DoShutterONOFFModeWork));
                workerThread.Start();
                do
                {
                } while (!workerThread.IsAlive);
                byte state = 0;
                int waitCount = 0;
                while (state != 255)
                {
                    state = worker.RequestWait();
                    Thread.Sleep(1);
                    waitCount++;
                    if (waitCount > CmdTimeout)
                    {
                        worker.RequestStop();
                        break;
                    }
                }
                textBoxMSG.Text = "Shutter Open >> :" + worker.RequestValue().ToString();
                workerThread.Abort();
            }
        }

        /// <summary>
        /// Sends the lens, driver, smoothing and MouseorPoint settings together. It shows the lens
        /// value and the smoothing value returned through RequestSetValue's ref arguments.
        /// </summary>
        private void checkBoxLens_CheckedChanged(object sender, EventArgs e)
        {
            if (VID_List.Items.Count > 0)
            {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, 3221225472u, 3u, false, false, 1);
                Worker worker = new Worker(OpenHIDHandle, checkBoxLens.Checked, checkBoxDriver.Checked, (byte)numericUpDownSM.Value, MouseorPoint);
                Thread workerThread = new Thread(new ThreadStart(worker.DoDriverModeWork));
                workerThread.Start();
                do
                {
                } while (!workerThread.IsAlive);
                byte state = 0;
                int waitCount = 0;
                while (state != 255)
                {
                    state = worker.RequestWait();
                    Thread.Sleep(1);
                    waitCount++;
                    if (waitCount > CmdTimeout)
                    {
                        worker.RequestStop();
                        break;
                    }
                }
                byte setValue = 0;
                byte smooth = 0;
                worker.RequestSetValue(ref smooth, ref setValue);
                textBoxMSG.Text = "Lens Compensation Mode >> :" + worker.RequestValue().ToString() + " , Smooth : " + smooth.ToString();
                workerThread.Abort();
            }
        }

        /// <summary>
        /// Unlike the setters, this builds its Worker from USBDevicePID rather than from a handle
        /// opened with ListForHidDevice, and returns the smoothing value read back.
        /// </summary>
        private byte GetSmoothMode()
        {
            Worker worker = new Worker(USBDevicePID, checkBoxLens.Checked, checkBoxDriver.Checked);
            Thread workerThread = new Thread(new ThreadStart(worker.DoGetDriverModeWork));
            workerThread.Start();
            do
            {
            } while (!workerThread.IsAlive);
            byte state = 0;
            int waitCount = 0;
            while (state != 255)
            {
                state = worker.RequestWait();
                Thread.Sleep(1);
                waitCount++;
                if (waitCount > CmdTimeout)
                {
                    worker.RequestStop();
                    break;
                }
            }
            byte smoothMode = worker.RequestSetValue();
            textBoxMSG.Text = "Get SM Mode >> :" + smoothMode.ToString();
            workerThread.Abort();
            return smoothMode;
        }

        /// <summary>
        /// Reads the lens, driver and smoothing modes in one request. It returns the lens mode and
        /// writes the smoothing value into numericUpDownSM, which raises that control's events if
        /// the value changes.
        /// </summary>
        private byte GetDriverLensMode()
        {
            Worker worker = new Worker(USBDevicePID, checkBoxLens.Checked, checkBoxDriver.Checked);
            Thread workerThread = new Thread(new ThreadStart(worker.DoGetDriverModeWork));
            workerThread.Start();
            do
            {
            } while (!workerThread.IsAlive);
            byte state = 0;
            int waitCount = 0;
            while (state != 255)
            {
                state = worker.RequestWait();
                Thread.Sleep(1);
                waitCount++;
                if (waitCount > CmdTimeout)
                {
                    worker.RequestStop();
                    break;
                }
            }
            byte lensMode = worker.RequestValue();
            byte driverMode = worker.RequestValue2();
            byte smoothMode = worker.RequestSetValue();
            textBoxMSG.Text = "Get Lens Compensation Mode >> :" + lensMode.ToString() + "Get Driver Free >> :" + driverMode.ToString();
            workerThread.Abort();
            numericUpDownSM.Value = (decimal)smoothMode;
            return lensMode;
        }
    }
}
