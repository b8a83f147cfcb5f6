/*
 * Drives a DirectShow camera and a HID device from the form. On the camera side, LoadUVC picks the
 * combo entry whose moniker contains a fixed substring, and devicesCombo_SelectedIndexChanged
 * builds videoDevice and fills the resolution combos from videoCapabilities and
 * snapshotCapabilities. UVCConnect or connectButton_Click then applies the chosen resolutions and
 * starts videoSourcePlayer, and Disconnect stops it again. Device commands go out as 65-byte HID
 * reports with the report ID in byte 0, either directly through OpenHIDHandle or through the
 * nested Worker class, whose constructors fill the fields that one Do method then reads on a
 * thread. Several button handlers show a single device value in a message box.
 */
#region Using directives
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System.Globalization;
using System.Diagnostics;

using Microsoft.Win32;

using AForge.Video;
using AForge.Video.DirectShow;
using FENTANEX;
#endregion

namespace ObdaNor
{
    public partial class DriverForm :  System.Windows.Forms.Form
    {
        #region Constant definitions
        static IntPtr HWND_TOP = IntPtr.Zero;
        #endregion

        /// <summary>
        /// Public 5 by 5 gain grid kept at form level, the same shape as Global.RegionGain.
        /// </summary>
        public static int[,] RegionGainTemp = new int[5, 5];

        /// <summary>
        /// Process-wide static settings shared by the form's partial files; nothing here is per
        /// instance, so every DriverForm sees the same values.
        /// </summary>
        private class Global
        {
            // <=== Variable use to Test Preview Screen.
            //Preview Size.
            public static Point MaskP1;
            public static Point MaskP2;
            public static Point MaskP3;
            public static Point MaskP4;
            public static int Qpreviewx = 2;
            public static int Qpreviewy = 8;
            public static bool MaskSetingMode = false;
            /// <summary>
            /// Six entries per axis, one more than each dimension of RegionGain.
            /// </summary>
            public static int[] RegionGridX = new int[6];
            public static int[] RegionGridY = new int[6];
            public static int[,] RegionGain = new int[5, 5];
            // Variable use to Test Preview Screen. ===>
            public static string fwstring = "";
            /// <summary>
            /// Built once, when Global is first used, from the culture current at that moment;
            /// under en-US it becomes ObdaNor.Res.LangStr.en-US, and a later culture change is not
            /// reflected.
            /// </summary>
            public static string Alldetectlanguage = "ObdaNor.Res.LangStr." + CultureInfo.CurrentCulture.Name;
            public static bool Recoveryflag = true;
            public static string CDFromNew;
        }


        /// <summary>
        /// Reads region gain data back from the device over OpenHIDHandle. For each of 20 rows and
        /// 4 columns it sends a 0x12 read request carrying a 16-bit address, waits for the matching
        /// reply and appends its 32 payload bytes to a local buffer. At most 80 × 32 = 2560 of the
        /// 8192 buffer bytes are filled, and only the first byte is returned to the caller.
        /// </summary>
        private byte GetRegionGainRaw()
        {
            byte[] bRegionGain = new byte[8192];

            int iii = 0;
            for (int ii = 0; ii < 20; ii++)//Y
            {
                for (int jj = 0; jj < 4; jj++)//X
                {
                    // With no entry in VID_List no request is sent at all, and the method returns
                    // 0 from the untouched buffer.
                    if (VID_List.Items.Count > 0)
                    {
                        // Rows step by 128 and columns by 32, so the four columns of one row cover
                        // 128 contiguous bytes: row 2, column 3 gives 2*128 + 3*32 = 352.
                        int address = ii * 128 + jj * 32;
                        VID_List.SelectedIndex = 0;
                        // ListForHidDevice runs again for every block after the first VID_List
                        // entry is selected; the write and read below go through OpenHIDHandle.
                        ListForHidDevice(CompareDevice, DeviceType_List.Text, (uint)(Win32Api.GENERIC_READ | Win32Api.GENERIC_WRITE), (uint)(Win32Api.FILE_SHARE_READ | Win32Api.FILE_SHARE_WRITE), false, false, 1);

                        uint temp22 = 0;
                        byte[] RrossWriteBuffer = new byte[65];
                        byte[] InputPacketBuffer = new byte[65];


                        int temp2 = 0;

                        Win32Api.OVERLAPPED HIDOverlapped = new Win32Api.OVERLAPPED();
                        HIDOverlapped.Offset = 0;
                        HIDOverlapped.OffsetHigh = 0;

                        // Request layout: byte 1 is the 0x12 command, byte 2 is 0x00, and bytes 3
                        // and 4 carry the address low byte first; the other 60 bytes stay zero.
                        RrossWriteBuffer[0] = (byte)0x00;                //Report ID
                        RrossWriteBuffer[1] = (byte)0x12;
                        RrossWriteBuffer[2] = (byte)0x00;
                        // Masking splits the address into bytes: 352 (0x160) is sent as 0x60 then
                        // 0x01.
                        RrossWriteBuffer[3] = (byte)(address & 0xff);
                        RrossWriteBuffer[4] = (byte)((address & 0xff00) >> 8);

                        Win32Api.WriteFile(OpenHIDHandle, RrossWriteBuffer, 65, out temp22, IntPtr.Zero);

                        #region ReadFile
                        // The input buffer is new and zeroed for each block, so at least one read
                        // happens. Reports whose byte 1 is not 0x12 are skipped, so the loop waits
                        // for the reply to this command; a failed ReadFile ends the wait.
                        while (InputPacketBuffer[1] != 0x12)
                        {
                            if (!Win32Api.ReadFile(OpenHIDHandle, InputPacketBuffer, 65, out temp2, ref HIDOverlapped))
                                break;
                        }
                        #endregion

                        // Only a matching reply is copied. If the wait ended on a failed read,
                        // nothing is appended and iii does not advance, so the blocks that follow
                        // land lower in the buffer.
                        if (InputPacketBuffer[1] == 0x12)
                        {
                            // The payload is taken from reply bytes 5 to 36.
                            for (int bbb = 0; bbb < 32; bbb++)
                            {
                                bRegionGain[iii] = InputPacketBuffer[bbb + 5];
                                iii++;
                            }
                        }


                    }
                }//x
            }//y

            // Only the first collected byte is returned; the rest of bRegionGain is dropped when
            // the method ends.
            return bRegionGain[0];
        }

        //IR
        private void button18_Click(object sender, EventArgs e)
        {

         }
        private void button18_Click_2(object sender, EventArgs e)
        {
            IRopen();
        }
        private void button19_Click(object sender, EventArgs e)
        {
            IRClose();
        }


        /// <summary>
        /// Does the same work as connectButton_Click, but first runs LoadUVC so that a camera with
        /// a matching moniker is chosen. Returns true only when such a device was found and
        /// videoDevice is set; otherwise the player is left untouched.
        /// </summary>
        private bool UVCConnect()
        {
            bool result = false;
            // show video device's capabilities
            if (LoadUVC() && videoDevice != null)
            {
                // Capability lists can be empty, and the combos then hold a single "Not supported"
                // entry, so the length check keeps that index from being used on an empty array.
                if ((videoCapabilities != null) && (videoCapabilities.Length != 0))
                {
                    // Combo items were added in the same order as videoCapabilities, so the
                    // combo's index addresses the matching capability directly.
                    videoDevice.VideoResolution = videoCapabilities[videoResolutionsCombo.SelectedIndex];
                }

                if ((snapshotCapabilities != null) && (snapshotCapabilities.Length != 0))
                {
                    // Snapshots are switched on only when the device reports snapshot sizes.
                    videoDevice.ProvideSnapshots = true;
                    videoDevice.SnapshotResolution = snapshotCapabilities[snapshotResolutionsCombo.SelectedIndex];
                }

                // Locks the device and resolution choice and the connect button while streaming,
                // and enables disconnect.
                EnableConnectionControls(false);

                // start new video source
                videoSourcePlayer.VideoSource = videoDevice;
                // Start begins capture and returns without waiting for a first frame.
                videoSourcePlayer.Start();

                result = true;
            }
            return result;
        }



        /// <summary>
        /// Same steps as UVCConnect without LoadUVC, so it uses whichever device is selected in
        /// devicesCombo; nothing happens while videoDevice is null.
        /// </summary>
        private void connectButton_Click(object sender, EventArgs e)
        {
            // show video device's capabilities
            if (videoDevice != null)
            {
                if ((videoCapabilities != null) && (videoCapabilities.Length != 0))
                {
                    videoDevice.VideoResolution = videoCapabilities[videoResolutionsCombo.SelectedIndex];
                }

                if ((snapshotCapabilities != null) && (snapshotCapabilities.Length != 0))
                {
                    videoDevice.ProvideSnapshots = true;
                    videoDevice.SnapshotResolution = snapshotCapabilities[snapshotResolutionsCombo.SelectedIndex];
                }

                EnableConnectionControls(false);

                // start new video source
                videoSourcePlayer.VideoSource = videoDevice;
                videoSourcePlayer.Start();
            }
        }

        /// <summary>
        /// One flag drives all connection controls. True enables device and resolution choice plus
        /// connect and disables disconnect, and false does the reverse, so the two buttons are
        /// never enabled together.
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
        /// IR is switched off before the video stream is stopped.
        /// </summary>
        private void disconnectButton_Click(object sender, EventArgs e)
        {
            IRClose();
            Disconnect();
        }


        /// <summary>
        /// Stops playback only if a source is attached, so a second call does nothing.
        /// </summary>
        private void Disconnect()
        {
            if (videoSourcePlayer.VideoSource != null)
            {
                // SignalToStop only requests the stop. WaitForStop blocks the UI thread until
                // capture has ended, and only then is the source detached.
                videoSourcePlayer.SignalToStop();
                videoSourcePlayer.WaitForStop();
                videoSourcePlayer.VideoSource = null;

                if (videoDevice.ProvideSnapshots)
                {
                }

                // Re-enables the selection controls so another connect can follow.
                EnableConnectionControls(true);
            }
        }

        /// <summary>
        /// Lists every DirectShow video input in devicesCombo and selects the first one whose
        /// moniker contains the fixed substring. Returns true only on such a match. With no
        /// devices, or none matching, the combo shows the list or a placeholder and nothing is
        /// selected.
        /// </summary>
        private bool LoadUVC()
        {
            bool result = false;
            // enumerate video devices
            devicesCombo.Items.Clear();
            // Rebuilt on each call, so videoDevices and the combo stay index-aligned: combo item i
            // names videoDevices[i].
            videoDevices = new FilterInfoCollection(FilterCategory.VideoInputDevice);

            if (videoDevices.Count != 0)
            {
                // add all devices to combo
                foreach (FilterInfo device in videoDevices)
                {
                    devicesCombo.Items.Add(device.Name);
                }
            }
            else
            {
                // The placeholder makes the combo non-empty, which is why videoDevices.Count is
                // checked again below before indexing.
                devicesCombo.Items.Add("No DirectShow devices found");
            }
            if (devicesCombo.Items.Count > 0)
            {
                if (videoDevices.Count != 0)
                {
                    for (int i = 0; i < devicesCombo.Items.Count; i++)
                    {
                        // Case-sensitive substring test on the moniker; the first matching device
                        // wins.
                        if (videoDevices[i].MonikerString.Contains("vid_1c4d&pid_0403&mi_03"))
                        {
                            // Setting SelectedIndex to a new value raises the combo's
                            // SelectedIndexChanged event. UVCConnect relies on videoDevice being
                            // set after this.
                            devicesCombo.SelectedIndex = i;
                            EnableConnectionControls(true);
                            result = true;
                            break;
                        }
                    }
                }
            }
            return result;
        }



        /// <summary>
        /// Saves the current frame through a save dialog. The 1280x720 bitmap created first is only
        /// a placeholder: with a device it is disposed and replaced by the player's current frame,
        /// which may be null, and without a device it is simply disposed at the end.
        /// </summary>
        private void buttonSnapShot_Click(object sender, EventArgs e)
        {
            Bitmap bitmap = new Bitmap(1280, 720, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            if (videoDevice != null)
            {
                bitmap.Dispose();
                bitmap = videoSourcePlayer.GetCurrentVideoFrame();
                System.DateTime d = System.DateTime.Now;

                // Date parts are joined without padding, so month 1 day 12 and month 11 day 2 both
                // give the same "112" segment in the suggested name.
                string filename = d.Year.ToString() + d.Month.ToString() + d.Day.ToString() + d.Hour.ToString() + d.Minute.ToString();
                saveFileDialog1.FileName = filename;
                saveFileDialog1.Filter = ("PNG|*.png|BMP|*.bmp|Gif |*.gif|JPG|*.jpg");
                // A null frame skips the dialog entirely.
                if (bitmap != null && saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    System.Drawing.Imaging.ImageFormat[] formats = { System.Drawing.Imaging.ImageFormat.Png, System.Drawing.Imaging.ImageFormat.Bmp, System.Drawing.Imaging.ImageFormat.Gif, System.Drawing.Imaging.ImageFormat.Jpeg };
                    // FilterIndex is 1-based, so FilterIndex - 1 picks from formats, and the array
                    // order must stay in step with the filter string; choosing JPG (index 4) saves
                    // as Jpeg.
                    bitmap.Save(saveFileDialog1.FileName, formats[saveFileDialog1.FilterIndex - 1]);
                }
            }
            if (bitmap != null)
            {
                bitmap.Dispose();
            }
        }


        /// <summary>
        /// Creates a VideoCaptureDevice for the chosen moniker and refreshes the resolution lists.
        /// When there are no devices, only the placeholder entry can be selected and nothing is
        /// created.
        /// </summary>
        private void devicesCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (videoDevices.Count != 0)
            {
                videoDevice = new VideoCaptureDevice(videoDevices[devicesCombo.SelectedIndex].MonikerString);

                EnumeratedSupportedFrameSizes(videoDevice);
            }
        }

        /// <summary>
        /// Fills both resolution combos from the device's capabilities and stores the arrays in
        /// videoCapabilities and snapshotCapabilities, which UVCConnect and connectButton_Click
        /// index by combo position. Both combos end with index 0 selected.
        /// </summary>
        private void EnumeratedSupportedFrameSizes(VideoCaptureDevice videoDevice)
        {
            // The finally block restores the cursor even when reading the capabilities throws; the
            // exception still reaches the caller.
            this.Cursor = Cursors.WaitCursor;

            videoResolutionsCombo.Items.Clear();
            snapshotResolutionsCombo.Items.Clear();

            try
            {
                videoCapabilities = videoDevice.VideoCapabilities;
                snapshotCapabilities = videoDevice.SnapshotCapabilities;

                foreach (VideoCapabilities capabilty in videoCapabilities)
                {
                    videoResolutionsCombo.Items.Add(
                        string.Format("{0} x {1}",
                        capabilty.FrameSize.Width, capabilty.FrameSize.Height));
                }

                foreach (VideoCapabilities capabilty in snapshotCapabilities)
                {
                    snapshotResolutionsCombo.Items.Add(
                        string.Format("{0} x {1}",
                        capabilty.FrameSize.Width, capabilty.FrameSize.Height));
                }

                // An empty list gets a "Not supported" entry, so SelectedIndex = 0 below always
                // has an item to select.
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


        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the UART log window when the box is checked, unless a top-level window titled
        /// "UARTLOG" already exists, so a second FormLOG is not created. Unchecking does nothing
        /// here.
        /// </summary>
        private void checkBoxLOG_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxLOG.Checked)
            {
                IntPtr hWnd = FindWindow(null, "UARTLOG");
                if (hWnd == IntPtr.Zero)
                {
                    formrs232log = new FormLOG();
                    formrs232log.Show();
                }
            }
        }

        private void videoSourcePlayer_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Compares the device's full region gain table with Documents\SP12\binarydata.dat.
        /// GetALLRegionGainRaw fills the 8192-byte buffer, and the first differing byte ends the
        /// comparison.
        /// </summary>
        private void button20_Click(object sender, EventArgs e)
        {
            byte[] RawData = new byte[8192];

            GetALLRegionGainRaw(ref RawData);

            String FilePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            String dir = FilePath + "\\SP12" + "\\binarydata.dat";
            byte[] TempData = new byte[8192];
            // FileMode.Open throws if the file is absent. The file must also hold 8192 bytes,
            // because ReadBytes returns a shorter array at end of file while the loop indexes all
            // 8192 positions.
            using (FileStream fs = new FileStream(dir, FileMode.Open))
            {

                BinaryReader bwWriter = new BinaryReader(fs);
                TempData = bwWriter.ReadBytes(8192);
                bool allcorrect = true;
                for (int i = 0; i < 8192; i++)
                {
                    if (RawData[i] != TempData[i])
                    {
                        allcorrect = false;
                        break;
                    }
                }
                // Shows "True" or "False" from bool.ToString.
                MessageBox.Show(allcorrect.ToString());
            }
        }

        private void videoSourcePlayer_Paint(object sender, PaintEventArgs e)
        {

        }
        private void button22_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Loads an 8192-byte gain table from Documents\SP12\binarydata2.dat, sends it in 32-byte
        /// blocks through SetRegionGainTable, then shows a completion box. The file must exist and
        /// hold 8192 bytes, as in button20_Click.
        /// </summary>
        private void button21_Click(object sender, EventArgs e)
        {

            String FilePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            String dir = FilePath + "\\SP12" + "\\binarydata2.dat";
            byte[] TempData = new byte[8192];
            using (FileStream fs = new FileStream(dir, FileMode.Open))
            {

                BinaryReader bwWriter = new BinaryReader(fs);
                TempData = bwWriter.ReadBytes(8192);


                int iii = 0;
                byte[] temp = new byte[32];
                // 64 rows of 4 blocks of 32 bytes use exactly 64*4*32 = 8192 bytes, with iii
                // running from 0 to 8191.
                for (int ii = 0; ii < 64; ii++)//Y
                {
                    for (int jj = 0; jj < 4; jj++)//X
                    {
                        for (int kk = 0; kk < 32; kk++)
                        {

                            temp[kk] = TempData[iii];
                            iii++;
                        }

                        // The address ii*128 + jj*32 equals iii at the start of the block, so
                        // blocks go to contiguous offsets: row 63, column 3 goes to 8160.
                        SetRegionGainTable(ii * 128 + jj * 32, temp, false);
                    }
                }
                // Final call with address 0, the flag set to true and the last block still in
                // temp. The same temp array is passed to every call and refilled before each one.
                SetRegionGainTable(0, temp, true);

            }

            // The completion box uses the form's localized strings and language.
            WindowsFormsUI.MainForm.UserResetBoxOK("Info.", AutoFinishStr, OKStr, CancelStr, false, Language);

        }//function

        private void groupBox5_Enter(object sender, EventArgs e)
        {

        }

        private void button23_Click(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Sends one 0xFE command to the device through OpenHIDHandle without reading a reply; does
        /// nothing when VID_List is empty.
        /// </summary>
        private void XPMode()
        {
            if (VID_List.Items.Count > 0)
            {

                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, (uint)(Win32Api.GENERIC_READ | Win32Api.GENERIC_WRITE), (uint)(Win32Api.FILE_SHARE_READ | Win32Api.FILE_SHARE_WRITE), false, false, 1);


                uint temp2 = 0;
                byte[] RrossWriteBuffer = new byte[65];

                Win32Api.OVERLAPPED HIDOverlapped = new Win32Api.OVERLAPPED();

                HIDOverlapped.Offset = 0;
                HIDOverlapped.OffsetHigh = 0;
                RrossWriteBuffer[0] = (byte)0x00;                //Report ID
                // Bytes 1 to 4 are 0xFE, 0x01, 0x05 and 0x00; the rest of the 65-byte report is
                // zero.
                RrossWriteBuffer[1] = (byte)0xFE;
                RrossWriteBuffer[2] = (byte)0x01;
                RrossWriteBuffer[3] = (byte)0x05;
                RrossWriteBuffer[4] = (byte)0x00;

                Win32Api.WriteFile(OpenHIDHandle, RrossWriteBuffer, 65, out temp2, IntPtr.Zero);

            }
        }
        private void button23_Click_1(object sender, EventArgs e)
        {
            XPMode();
        }

        /// <summary>
        /// Reads four threshold values through ref parameters and shows only the x coordinate.
        /// </summary>
        private void button24_Click(object sender, EventArgs e)
        {
            bool enable = false;
            int x_cood = 0;
            int y_cood = 0;
            int baud = 0;

            GetThreshold(ref  enable, ref  x_cood, ref  y_cood, ref  baud);

            MessageBox.Show(x_cood.ToString());
        }

        private void button25_Click(object sender, EventArgs e)
        {
            MessageBox.Show(GetGain().ToString());
        }

        /// <summary>
        /// Shows the image orientation read into DCflag and RFflag, for example "Front-Ceiling"
        /// when both flags are above zero and "Rear-Desktop" when both are zero or less.
        /// </summary>
        private void button26_Click(object sender, EventArgs e)
        {
            string mirrorflag_DC = null;
            string mirrorflag_RF = null;

            // GetCMOSImageStatus writes into the form fields DCflag and RFflag, so their values
            // stay set after the box closes.
            GetCMOSImageStatus(ref DCflag, ref RFflag);
            if (DCflag > 0)
            {
                mirrorflag_DC = "Ceiling";
            }
            else
            {
                mirrorflag_DC = "Desktop";
            }

            if (RFflag > 0)
            {
                mirrorflag_RF = "Front";
            }
            else
            {
                mirrorflag_RF = "Rear";
            }

            MessageBox.Show(mirrorflag_RF + "-" + mirrorflag_DC, "CMOS State");
        }

        /// <summary>
        /// Shows on or off according to GetRegionGainEnable.
        /// </summary>
        private void button27_Click(object sender, EventArgs e)
        {
            if (GetRegionGainEnable())
                MessageBox.Show("Region Gain-ON");
            else
                MessageBox.Show("Region Gain-OFF");
        }

        private void button28_Click(object sender, EventArgs e)
        {
            MessageBox.Show(GetExposure().ToString());
        }

        /// <summary>
        /// One-shot handler: the timer is stopped first so it acts once per Start. It then toggles
        /// checkBoxDriver three times with pauses, ending unchecked when MouseorPoint is true and
        /// checked otherwise. Each change raises the checkbox's CheckedChanged event, and the
        /// Thread.Sleep calls block the UI thread for 550 ms in total.
        /// </summary>
        private void click_timer_Tick_1(object sender, EventArgs e)
        {
            click_timer.Stop();
            if (MouseorPoint)
            {
                checkBoxDriver.Checked = false;
                // 50 ms separate the first two states and 500 ms the last two; no window messages
                // are processed during either pause.
                Thread.Sleep(50);
                checkBoxDriver.Checked = true;
                Thread.Sleep(500);
                checkBoxDriver.Checked = false;
            }
            else
            {
                checkBoxDriver.Checked = true;
                Thread.Sleep(50);
                checkBoxDriver.Checked = false;
                Thread.Sleep(500);
                checkBoxDriver.Checked = true;
            }
        }




        #region Thread related code, with WorkerThread class nested
        public partial class Worker
        {
            #region Constant definitions
            /// <summary>
            /// Worker carries one HID job to a thread. A constructor stores DeviceId and the
            /// parameters, and a Do method opens the first HID whose path contains DeviceId and
            /// writes 65-byte reports.
            /// </summary>
            private const byte HIDREPORTID = 0x00;
            private const byte NOREPLY = 0x00;
            private const byte REPLY = 0x40;
            private const byte DESTPROJECTOR = 0x00;
            private const byte HIDWRITE = 0x00;
            private const byte HIDREAD = 0x80;
            #endregion

            /// <summary>
            /// ONOFF is the on/off flag that DoSetRegionGainTable and
            /// DoSetDriverLessCalibrationData read.
            /// </summary>
            public bool ONOFF = false;
            public bool ONOFF2 = false;
            public string DeviceId;
            /// <summary>
            /// In DoSetDriverLessCalibrationData, SetValue1 is the value the destination bytes are
            /// built from (v, 100 - v or 50) and SetValue2 is the point count.
            /// </summary>
            public byte SetValue1, SetValue2, SetValue3, SetValue4;
            /// <summary>
            /// Result fields: DoPreviewFullShrunkImageWork sets _finishvalue to 0xff and _retvalue
            /// to 1 when it completes, and DoSetRegionGainTable sets _finishvalue to 0xff.
            /// </summary>
            private byte _retvalue = 0, _retvalue2 = 0, _finishvalue = 0;
            private byte _retSetvalue1, _retSetvalue2, _retSetvalue3, _retSetvalue4;
            int m_address;

            Point[] m_Mask = new Point[4];
            /// <summary>
            /// 26 slots by default. The calibration constructor replaces both arrays with the
            /// caller's, and indices 0 to 8 of those are read.
            /// </summary>
            float[] m_srcX = new float[26];
            float[] m_srcY = new float[26];


            /// <summary>
            /// Preview result; replaced by a clone of the working bitmap after each band of tiles.
            /// </summary>
            Bitmap image = new Bitmap(640, 480, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            byte[] InputPacketBuffer = new byte[65];
            /// <summary>
            /// Default 8192-byte table. The region gain constructor replaces it with the caller's
            /// array, which DoSetRegionGainTable reads in full, so that array needs 8192 bytes.
            /// </summary>
            byte[] rawdata = new Byte[8192];

            /// <summary>
            /// Constructors only store parameters; nothing touches the device until a Do method
            /// runs.
            /// </summary>
            public Worker(string id)
            {
                this.DeviceId = id;
            }
            public Worker(string id, byte value)
            {
                this.DeviceId = id;
                this.SetValue1 = value;
            }

            public Worker(string id, bool flag, byte value1, byte value2)
            {
                this.DeviceId = id;
                this.ONOFF = flag;
                this.SetValue1 = value1;
                this.SetValue2 = value2;
            }

            public Worker(string id, byte value1, byte value2)
            {
                this.DeviceId = id;
                this.SetValue1 = value1;
                this.SetValue2 = value2;
            }

            public Worker(string id, byte value1, byte value2, byte value3, byte value4)
            {
                this.DeviceId = id;
                this.SetValue1 = value1;
                this.SetValue2 = value2;
                this.SetValue3 = value3;
                this.SetValue4 = value4;

            }


            public Worker(string id, bool flag)
            {
                this.DeviceId = id;
                this.ONOFF = flag;
            }
            public Worker(string id, bool flag, bool flag2)
            {
                this.DeviceId = id;
                this.ONOFF = flag;
                this.ONOFF2 = flag2;
            }

            public Worker(string id, bool flag, byte value1)
            {
                this.DeviceId = id;
                this.ONOFF = flag;
                this.SetValue1 = value1;

            }

            /// <summary>
            /// Region gain job. The array is stored by reference, so whatever the caller writes
            /// into it before the thread sends is what goes to the device; DoSetRegionGainTable
            /// reads 8192 bytes from it.
            /// </summary>
            public Worker(string id, int address, byte[] Data32bytes, bool flag)
            {
                this.DeviceId = id;
                this.m_address = address;
                this.rawdata = Data32bytes;
                this.ONOFF = flag;

            }

            /// <summary>
            /// Calibration job: pointcount lands in SetValue2 and value1 in SetValue1, and the
            /// point arrays are kept by reference.
            /// </summary>
            public Worker(string id, byte pointcount, byte value1, float[] m_PointsX, float[] m_PointsY, bool flag)
            {
                this.DeviceId = id;
                this.ONOFF = flag;
                this.SetValue1 = value1;
                this.SetValue2 = pointcount;
                this.m_srcX = m_PointsX;
                this.m_srcY = m_PointsY;

            }


            // These methods are not called directly by the user, but through the
            // thread object. When the thread.Start() method is called, this
            // method begins to execute.

            public unsafe void DoPreviewFullShrunkImageWork()
            {
                // Reads a grayscale image from the device in 64x64 tiles and turns it into a
                // 640x480 bitmap. For each tile it sends a 0x04 request with the tile's x and y as
                // 16-bit values, then collects 69 numbered reply packets into imageR. After each
                // band of ten tiles, the first 480 rows of imageR are copied into image1 and a
                // clone is published in image, so image fills in band by band.
                byte[] WriteBuffer1 = new byte[65];
                byte[] InputPacketBuffer = new byte[65];

                int i, j, x;
                int xi = 0, yi = 0;

                // Held as [row, column]: 512 rows by 640 columns, which is 8 bands of 64 rows;
                // only rows 0 to 479 reach the bitmap.
                byte[,] imageR = new byte[512, 640];

                Bitmap image1 = new Bitmap(640, 480, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                // Finds the first HID whose path contains DeviceId. i2 is raised for each entry
                // and lowered again on the match, so it ends as the index of the match. Without a
                // match it equals hids.Count, but device stays false, so hids[i2] is never read.
                List<HIDInfo> hids = HIDBrowse.Browse();
                int i2 = 0;
                bool device = false; ;

                HIDDev hidDev = new HIDDev();
                bool opened = false;
                try
                {
                    foreach (HIDInfo info in hids)
                    {
                        ++i2;
                        if (info.Path.Contains(DeviceId))
                        {
                            --i2;
                            device = true;
                            break;
                        }
                    }

                    if (hids.Count > 0)
                    {
                        if (device)
                        {
                            hidDev = new HIDDev();
                            // If Open fails, everything is skipped without notice and _finishvalue
                            // and _retvalue keep their values.
                            if (hidDev.Open(hids[i2]))
                            {
                                opened = true;
                                DateTime start1 = System.DateTime.Now;

                                for (j = 0; j < 512; j += 64)
                                {
                                    for (i = 0; i < 640; i += 64)
                                    {
                                        // Request header bytes 1 to 4 are 0x04, 0x01, 0x02 and
                                        // 0x00. Bytes 5 to 8 carry the tile's x and then y, each
                                        // low byte first; x = 576 gives 0x40, 0x02.
                                        WriteBuffer1[0] = (byte)0x00;                //Report ID
                                        WriteBuffer1[1] = (byte)0x04;
                                        WriteBuffer1[2] = (byte)0x01;
                                        WriteBuffer1[3] = (byte)0x02;
                                        WriteBuffer1[4] = (byte)0x00;
                                        WriteBuffer1[5] = (byte)(i & 0xFF);
                                        WriteBuffer1[6] = (byte)((i >> 0x08) & 0xFF);
                                        WriteBuffer1[7] = (byte)(j & 0xFF);
                                        WriteBuffer1[8] = (byte)((j >> 0x08) & 0xFF);
                                        hidDev.Write(WriteBuffer1);
                                        Debug.WriteLine("Image W=" + i.ToString() + " , H=" + j.ToString());
                                        // Per-tile cursors: xi and yi locate the pixel within the
                                        // tile, and x is the expected packet number.
                                        xi = 0; yi = 0; x = 0;
                                        // Packets 0 to 67 carry 60 pixels each (report bytes 5 to
                                        // 64), 4080 in all, which ends at yi = 63, xi = 48. Packet
                                        // 68 then supplies the last 16 pixels, reaching 64 * 64 =
                                        // 4096.
                                        while (x < 69)
                                        {
                                            hidDev.Read(InputPacketBuffer);
                                            // Reports with another command byte are ignored, and
                                            // the read repeats.
                                            if (InputPacketBuffer[1] == 0x04)
                                            {
                                                // A packet out of sequence ends the tile at once.
                                                // Pixels already written stay, and the rest of the
                                                // tile stays zero.
                                                if (InputPacketBuffer[4] != x)
                                                { break; }
                                                ++x;
                                                if (x == 69)
                                                {
                                                    Thread.Sleep(0);
                                                    // The last packet fills report bytes 5 to 20, and
                                                    // the break at xi == 64 stops without wrapping,
                                                    // since this is the tile's final row.
                                                    for (int k = 5; k <= 20; ++k)
                                                    {
                                                        imageR[yi + j, xi + i] = InputPacketBuffer[k];
                                                        xi++;
                                                        if (xi == 64)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // In the 60-pixel packets xi wraps to the next tile
                                                    // row at 64, so one packet can span two rows: packet
                                                    // 1 starts at yi 0, xi 60 and ends at yi 1, xi 56.
                                                    for (int k = 5; k <= 64; ++k)
                                                    {
                                                        imageR[yi + j, xi + i] = InputPacketBuffer[k];
                                                        xi++;
                                                        if (xi == 64)
                                                        {
                                                            xi = 0;
                                                            yi++;
                                                        }
                                                    }
                                                }

                                            }
                                        }
                                    }




                                    // The whole bitmap is rewritten after every band, including
                                    // bands not yet received, which show as black.
                                    System.Drawing.Imaging.BitmapData bmData = image1.LockBits(new Rectangle(0, 0, image1.Width, image1.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                                    //指向圖像第一個buffer地址的指針
                                    byte* pPixel = (byte*)(void*)(IntPtr)bmData.Scan0;
                                    //每一行的buffer大小為一個font：picture.Width * 3（RGB）的4字節整數倍
                                    int nOffset = bmData.Stride - image1.Width * 3;

                                    // Stride is the padded row length. At 640 pixels of 3 bytes a
                                    // row is 1920 bytes, already a multiple of 4, so nOffset is
                                    // normally 0.
                                    for (int ii = 0; ii < 480; ii++)
                                    {
                                        for (int jj = 0; jj < 640; jj++)
                                        {
                                            // One gray value is written to all three color bytes
                                            // of the pixel.
                                            byte reverse = imageR[ii, jj];
                                            *pPixel = *(pPixel + 1) = *(pPixel + 2) = reverse;
                                            pPixel += 3;
                                        }
                                        pPixel += nOffset;
                                    }
                                    image1.UnlockBits(bmData);


                                    // A clone goes into image, so later LockBits calls on image1
                                    // do not touch the published bitmap.
                                    image = (Bitmap)image1.Clone();



                                }//j
                                // Reached after all eight bands, including any tiles that ended
                                // early on a sequence mismatch.
                                _finishvalue = 0xff;
                                _retvalue = 1;




                                // opened is cleared after Close so the finally block does not
                                // close the device a second time.
                                hidDev.Close();
                                opened = false;

                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Any exception is only written to the debug output; image keeps whichever
                    // band was last published.
                    Debug.WriteLine("Full View exception >>" + ex.ToString());
                }
                finally
                {
                    if (opened)
                    {
                        hidDev.Close();
                    }
                }
            }


            /// <summary>
            /// Sends one calibration report that pairs source points from m_srcX and m_srcY with
            /// destination bytes. SetValue2 == 4 selects the four-point layout and any other count
            /// the nine-point one. ONOFF sets the high bit of the mode byte: 0x84 or 0x04, 0x89 or
            /// 0x09. Each point takes six bytes: source x and y as 16-bit little-endian values,
            /// then two destination bytes derived from SetValue1.
            /// </summary>
            public void DoSetDriverLessCalibrationData()
            {
                Debug.WriteLine("2.worker SetDriverLessCalibrationData thread: working...");


                // Same device lookup as in DoPreviewFullShrunkImageWork: i ends as the index of
                // the match.
                List<HIDInfo> hids = HIDBrowse.Browse();
                int i = 0;
                bool device = false; ;
                foreach (HIDInfo info in hids)
                {
                    i++;
                    if (info.Path.Contains(DeviceId))
                    {
                        i--;
                        device = true;
                        break;
                    }
                }

                if (hids.Count > 0)
                {
                    if (device)
                    {
                        HIDDev hidDev = new HIDDev();
                        if (hidDev.Open(hids[i]))
                        {

                            byte[] WriteBuffer1 = new byte[65];
                            byte[] InputPacketBuffer = new byte[65];

                            // Header bytes 1 to 3 are 0xFE, 0x01 and 0x20; byte 4 is the mode set
                            // below.
                            WriteBuffer1[0] = 0x00;
                            WriteBuffer1[1] = 0xFE;
                            WriteBuffer1[2] = 0x01;
                            WriteBuffer1[3] = 0x20;

                            // The four-point layout reads source indices 0, 6, 2 and 8. With
                            // SetValue1 = 10, the destination pairs are (10, 10), (90, 10), (10,
                            // 90) and (90, 90).
                            if (SetValue2 == 0x04)//Edge+3
                            {
                                if (ONOFF)
                                {
                                    WriteBuffer1[4] = 0x84;
                                }
                                else
                                {
                                    WriteBuffer1[4] = 0x04;
                                }
                                // The int cast truncates the float toward zero, and
                                // decimal.ToInt32 gives back the same int. The value is then split
                                // into low and high bytes: 300.7 becomes 300, sent as 0x2C, 0x01.
                                // Negative values and values above 65535 wrap in the masking.
                                WriteBuffer1[5] = (byte)((decimal.ToInt32((int)m_srcX[0])) & 0xFF); //Src.x1 LSB
                                WriteBuffer1[6] = (byte)((decimal.ToInt32((int)m_srcX[0]) >> 0x08) & 0xFF);  // Src.x1 MSB
                                WriteBuffer1[7] = (byte)((decimal.ToInt32((int)m_srcY[0])) & 0xFF); //Src.y1 LSB
                                WriteBuffer1[8] = (byte)((decimal.ToInt32((int)m_srcY[0]) >> 0x08) & 0xFF);  // Src. y1 MSB

                                WriteBuffer1[9] = (byte)((SetValue1) & 0xFF); //Dst.X1

                                WriteBuffer1[10] = (byte)((SetValue1) & 0xFF); //Dst.X2
                                WriteBuffer1[11] = (byte)((decimal.ToInt32((int)m_srcX[6])) & 0xFF); //Src.x2 LSB
                                WriteBuffer1[12] = (byte)((decimal.ToInt32((int)m_srcX[6]) >> 0x08) & 0xFF);  // Src.x2 MSB
                                WriteBuffer1[13] = (byte)((decimal.ToInt32((int)m_srcY[6])) & 0xFF); //Src.y2 LSB
                                WriteBuffer1[14] = (byte)((decimal.ToInt32((int)m_srcY[6]) >> 0x08) & 0xFF);  // Src. y2 MSB

                                // SetValue1 is a byte, so 100 - SetValue1 drops below zero for
                                // values over 100 and wraps through & 0xFF: 110 gives 246.
                                WriteBuffer1[15] = (byte)((100 - (SetValue1)) & 0xFF); //Dst.Y2
                                WriteBuffer1[16] = (byte)((SetValue1) & 0xFF); //Dst.X1
                                WriteBuffer1[17] = (byte)((decimal.ToInt32((int)m_srcX[2])) & 0xFF); //Src.x3 LSB
                                WriteBuffer1[18] = (byte)((decimal.ToInt32((int)m_srcX[2]) >> 0x08) & 0xFF);  // Src.x2 MSB
                                WriteBuffer1[19] = (byte)((decimal.ToInt32((int)m_srcY[2])) & 0xFF); //Src.y3 LSB
                                WriteBuffer1[20] = (byte)((decimal.ToInt32((int)m_srcY[2]) >> 0x08) & 0xFF);  // Src. y3 MSB

                                WriteBuffer1[21] = (byte)((SetValue1) & 0xFF); //Dst.X1
                                WriteBuffer1[22] = (byte)((100 - (SetValue1)) & 0xFF); //Dst.X2

                                WriteBuffer1[23] = (byte)((decimal.ToInt32((int)m_srcX[8])) & 0xFF); //Src.x4 LSB
                                WriteBuffer1[24] = (byte)((decimal.ToInt32((int)m_srcX[8]) >> 0x08) & 0xFF);  // Src.x4 MSB
                                WriteBuffer1[25] = (byte)((decimal.ToInt32((int)m_srcY[8])) & 0xFF); //Src.y4 LSB
                                WriteBuffer1[26] = (byte)((decimal.ToInt32((int)m_srcY[8]) >> 0x08) & 0xFF);  // Src. y4 MSB

                                WriteBuffer1[27] = (byte)((100 - (SetValue1)) & 0xFF); //Dst.X1
                                WriteBuffer1[28] = (byte)((100 - (SetValue1)) & 0xFF); //Dst.X2
                            }
                            else
                            {
                                // The nine-point layout repeats the four points above and then
                                // adds source indices 1, 5, 4, 3 and 7 with destinations (v, 50),
                                // (50, v), (50, 50), (50, 100 - v) and (100 - v, 50). With v = 10
                                // the fifth point maps to (10, 50). The last point ends at report
                                // byte 58.
                                if (ONOFF)
                                {
                                    WriteBuffer1[4] = 0x89;
                                }
                                else
                                {
                                    WriteBuffer1[4] = 0x09;
                                }
                                WriteBuffer1[5] = (byte)((decimal.ToInt32((int)m_srcX[0])) & 0xFF); //Src.x1 LSB
                                WriteBuffer1[6] = (byte)((decimal.ToInt32((int)m_srcX[0]) >> 0x08) & 0xFF);  // Src.x1 MSB
                                WriteBuffer1[7] = (byte)((decimal.ToInt32((int)m_srcY[0])) & 0xFF); //Src.y1 LSB
                                WriteBuffer1[8] = (byte)((decimal.ToInt32((int)m_srcY[0]) >> 0x08) & 0xFF);  // Src. y1 MSB

                                WriteBuffer1[9] = (byte)((SetValue1) & 0xFF); //Dst.X1

                                WriteBuffer1[10] = (byte)((SetValue1) & 0xFF); //Dst.X2
                                WriteBuffer1[11] = (byte)((decimal.ToInt32((int)m_srcX[6])) & 0xFF); //Src.x2 LSB
                                WriteBuffer1[12] = (byte)((decimal.ToInt32((int)m_srcX[6]) >> 0x08) & 0xFF);  // Src.x2 MSB
                                WriteBuffer1[13] = (byte)((decimal.ToInt32((int)m_srcY[6])) & 0xFF); //Src.y2 LSB
                                WriteBuffer1[14] = (byte)((decimal.ToInt32((int)m_srcY[6]) >> 0x08) & 0xFF);  // Src. y2 MSB

                                WriteBuffer1[15] = (byte)((100 - (SetValue1)) & 0xFF); //Dst.Y2
                                WriteBuffer1[16] = (byte)((SetValue1) & 0xFF); //Dst.X1
                                WriteBuffer1[17] = (byte)((decimal.ToInt32((int)m_srcX[2])) & 0xFF); //Src.x3 LSB
                                WriteBuffer1[18] = (byte)((decimal.ToInt32((int)m_srcX[2]) >> 0x08) & 0xFF);  // Src.x2 MSB
                                WriteBuffer1[19] = (byte)((decimal.ToInt32((int)m_srcY[2])) & 0xFF); //Src.y3 LSB
                                WriteBuffer1[20] = (byte)((decimal.ToInt32((int)m_srcY[2]) >> 0x08) & 0xFF);  // Src. y3 MSB

                                WriteBuffer1[21] = (byte)((SetValue1) & 0xFF); //Dst.X1
                                WriteBuffer1[22] = (byte)((100 - (SetValue1)) & 0xFF); //Dst.X2

                                WriteBuffer1[23] = (byte)((decimal.ToInt32((int)m_srcX[8])) & 0xFF); //Src.x4 LSB
                                WriteBuffer1[24] = (byte)((decimal.ToInt32((int)m_srcX[8]) >> 0x08) & 0xFF);  // Src.x4 MSB
                                WriteBuffer1[25] = (byte)((decimal.ToInt32((int)m_srcY[8])) & 0xFF); //Src.y4 LSB
                                WriteBuffer1[26] = (byte)((decimal.ToInt32((int)m_srcY[8]) >> 0x08) & 0xFF);  // Src. y4 MSB

                                WriteBuffer1[27] = (byte)((100 - (SetValue1)) & 0xFF); //Dst.X1
                                WriteBuffer1[28] = (byte)((100 - (SetValue1)) & 0xFF); //Dst.X2

                                WriteBuffer1[29] = (byte)((decimal.ToInt32((int)m_srcX[1])) & 0xFF); //Src.x5 LSB
                                WriteBuffer1[30] = (byte)((decimal.ToInt32((int)m_srcX[1]) >> 0x08) & 0xFF);  // Src.x2 MSB
                                WriteBuffer1[31] = (byte)((decimal.ToInt32((int)m_srcY[1])) & 0xFF); //Src.y5 LSB
                                WriteBuffer1[32] = (byte)((decimal.ToInt32((int)m_srcY[1]) >> 0x08) & 0xFF);  // Src. y5 MSB

                                WriteBuffer1[33] = (byte)((SetValue1) & 0xFF); //Dst.X1
                                WriteBuffer1[34] = (byte)((50) & 0xFF); //Dst.X2

                                WriteBuffer1[35] = (byte)((decimal.ToInt32((int)m_srcX[5])) & 0xFF); //Src.x6 LSB
                                WriteBuffer1[36] = (byte)((decimal.ToInt32((int)m_srcX[5]) >> 0x08) & 0xFF);  // Src.x6 MSB
                                WriteBuffer1[37] = (byte)((decimal.ToInt32((int)m_srcY[5])) & 0xFF); //Src.y6 LSB
                                WriteBuffer1[38] = (byte)((decimal.ToInt32((int)m_srcY[5]) >> 0x08) & 0xFF);  // Src. y6 MSB

                                WriteBuffer1[39] = (byte)((50) & 0xFF); //Dst.X1
                                WriteBuffer1[40] = (byte)((SetValue1) & 0xFF); //Dst.X2

                                WriteBuffer1[41] = (byte)((decimal.ToInt32((int)m_srcX[4])) & 0xFF); //Src.x7 LSB
                                WriteBuffer1[42] = (byte)((decimal.ToInt32((int)m_srcX[4]) >> 0x08) & 0xFF);  // Src.x7 MSB
                                WriteBuffer1[43] = (byte)((decimal.ToInt32((int)m_srcY[4])) & 0xFF); //Src.y7 LSB
                                WriteBuffer1[44] = (byte)((decimal.ToInt32((int)m_srcY[4]) >> 0x08) & 0xFF);  // Src. y7 MSB

                                WriteBuffer1[45] = (byte)((50) & 0xFF); //Dst.X1
                                WriteBuffer1[46] = (byte)((50) & 0xFF); //Dst.X2

                                WriteBuffer1[47] = (byte)((decimal.ToInt32((int)m_srcX[3])) & 0xFF); //Src.x8 LSB
                                WriteBuffer1[48] = (byte)((decimal.ToInt32((int)m_srcX[3]) >> 0x08) & 0xFF);  // Src.x8 MSB
                                WriteBuffer1[49] = (byte)((decimal.ToInt32((int)m_srcY[3])) & 0xFF); //Src.y8 LSB
                                WriteBuffer1[50] = (byte)((decimal.ToInt32((int)m_srcY[3]) >> 0x08) & 0xFF);  // Src. y8 MSB

                                WriteBuffer1[51] = (byte)((50) & 0xFF); //Dst.X1
                                WriteBuffer1[52] = (byte)((100 - (SetValue1)) & 0xFF); //Dst.X2

                                WriteBuffer1[53] = (byte)((decimal.ToInt32((int)m_srcX[7])) & 0xFF); //Src.x9 LSB
                                WriteBuffer1[54] = (byte)((decimal.ToInt32((int)m_srcX[7]) >> 0x08) & 0xFF);  // Src.x9 MSB
                                WriteBuffer1[55] = (byte)((decimal.ToInt32((int)m_srcY[7])) & 0xFF); //Src.y9 LSB
                                WriteBuffer1[56] = (byte)((decimal.ToInt32((int)m_srcY[7]) >> 0x08) & 0xFF);  // Src. y9 MSB

                                WriteBuffer1[57] = (byte)((100 - SetValue1) & 0xFF); //Dst.X1
                                WriteBuffer1[58] = (byte)((50) & 0xFF); //Dst.X2
                            }
                            // One write and one read. The reply's content is not examined, and
                            // _finishvalue is not set by this method.
                            hidDev.Write(WriteBuffer1);
                            hidDev.Read(InputPacketBuffer);
                            hidDev.Close();
                            Debug.WriteLine("3.worker SetDriverLessCalibrationData thread: terminating gracefully.");
                        }
                    }

                }

            }

            /// <summary>
            /// Writes the 8192-byte region gain table from rawdata as 256 reports of 32 bytes. Each
            /// report carries command 0x12, an on/off byte taken from ONOFF and the table address.
            /// The last report is then repeated with the on byte, and _finishvalue is set to 0xff.
            /// </summary>
            public void DoSetRegionGainTable()
            {
                Debug.WriteLine("2.worker SetRegionGainTable thread: working...");

                List<HIDInfo> hids = HIDBrowse.Browse();
                int i = 0;
                bool device = false; ;
                foreach (HIDInfo info in hids)
                {
                    i++;
                    if (info.Path.Contains(DeviceId))
                    {
                        i--;
                        device = true;
                        break;
                    }
                }

                if (hids.Count > 0)
                {
                    if (device)
                    {
                        HIDDev hidDev = new HIDDev();
                        if (hidDev.Open(hids[i]))
                        {
                            // p walks through rawdata and always equals address, because four
                            // 32-byte blocks make up each 128-byte row step.
                            int p = 0;
                            byte[] WriteBuffer1 = new byte[65];
                            for (int ii = 0; ii < 64; ii++)//Y
                            {
                                for (int jj = 0; jj < 4; jj++)//X
                                {
                                    int address = ii * 128 + jj * 32;

                                    WriteBuffer1[0] = 0x00;
                                    WriteBuffer1[1] = 0x12;
                                    if (ONOFF)
                                    {
                                        WriteBuffer1[2] = 0x02; // Region Gain Table On
                                    }
                                    else
                                    {
                                        WriteBuffer1[2] = 0x01; //Region Gain Table Off
                                    }

                                    WriteBuffer1[3] = (byte)(address & 0xFF); //Region Gain Table Address LSB
                                    WriteBuffer1[4] = (byte)((address >> 0x08) & 0xFF); //Region Gain Table Address MSB

                                    // The payload goes into report bytes 5 to 36; bytes 37 to 64
                                    // stay zero.
                                    for (int kk = 0; kk < 32; kk++)
                                    {
                                        WriteBuffer1[5 + kk] = rawdata[p];
                                        p++;
                                    }

                                    // No reply is read between writes.
                                    hidDev.Write(WriteBuffer1);
                                }


                            }

                            // The buffer still holds the last block, at address 63*128 + 3*32 =
                            // 8160, with its 32 bytes. Only byte 2 changes, so this report resends
                            // that block with 0x02 whatever ONOFF was.
                            WriteBuffer1[2] = 0x02; // Region Gain Table On

                            hidDev.Write(WriteBuffer1);
                            // Set only after the device opened and every report was written; a
                            // failed lookup or open leaves it unchanged.
                            _finishvalue = 0xff;
                            hidDev.Close();
                            Debug.WriteLine("3.worker SetRegionGainTable thread: terminating gracefully.");



                        }
                    }
                }
            }

        }

        #endregion
    }
}
