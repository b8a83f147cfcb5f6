/*
 * Hand-written handlers for an engineering panel of a Windows Forms tool that talks to a HID
 * device through raw Win32 WriteFile/ReadFile calls on the shared OpenHIDHandle. Most device
 * methods first check that VID_List has entries, call ListForHidDevice, and build a fresh 65-byte
 * output report whose byte 0 is 0x00 and whose bytes 1–4 select the command. Query methods then
 * read one 65-byte input report and accept its payload only when reply byte 1 matches the byte 1
 * that was sent. Mask-calibration handlers keep three sets of corner points in step: the live
 * MaskP set, the DMaskP backup and the PreMaskP preview. Two timers walk an automatic mask routine
 * through MaskAutoStep 1 to 5.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObdaNor {
    public partial class DriverForm : Form {
        /// <summary>
        /// Packs ten touch contacts into one output report and writes it straight away. It uses the
        /// handle and capabilities the caller passes in, not a newly listed device. The caller owns
        /// bufferW, which must hold at least 65 bytes; byte 0 is not written here, so it keeps
        /// whatever the caller left in it. Each contact takes six bytes starting at 5 + 6*(n-1):
        /// ID, status, X low, X high, Y low, Y high. Contact 3, for example, fills bytes 17–22.
        /// </summary>
        private void processSP10_TenPoints_TouchUP(byte touchID1, Point tP1, byte touchID2, Point tP2, byte touchID3, Point tP3, byte touchID4, Point tP4, byte touchID5, Point tP5, byte touchID6, Point tP6, byte touchID7, Point tP7, byte touchID8, Point tP8, byte touchID9, Point tP9, byte touchID10, Point tP10, ref byte[] bufferW, ref IntPtr OpenHIDHandle, ref Win32Api.HidCaps OpenCapabilities, ref uint NumberOfBytesWrite) {
            // These are fixed header bytes. Byte 4 is 0x0A, which matches the ten contact blocks
            // that follow.
            bufferW[1] = 0X01;
            bufferW[2] = 0X02;
            bufferW[3] = 0X00;
            bufferW[4] = 0X0A;

            // Every contact is sent with status 0x00. The per-contact status comment lists 0x01 as
            // the other value, but nothing here writes it.
            bufferW[5] = touchID1;
            bufferW[6] = 0X00;// status 0X00 (touch on) /0X01 (touch off)
            // Pixel coordinates are scaled to a 0..32768 range and then split little-endian. For
            // example, X = 960 on a screen 1920 wide gives 960 * 32768 / 1920 = 16384 = 0x4000, so
            // the low byte is 0x00 and the high byte is 0x40. A point at the right edge gives
            // 32768 = 0x8000, which is low 0x00 and high 0x80.
            bufferW[7] = (byte)((int)((tP1.X) * (32768f / (float)screenWidth)) & 0Xff);
            bufferW[8] = (byte)(((int)((tP1.X) * (32768f / (float)screenWidth)) & 0Xff00) >> 8);
            bufferW[9] = (byte)((int)((tP1.Y) * (32768f / (float)screenHeight)) & 0Xff);
            bufferW[10] = (byte)(((int)((tP1.Y) * (32768f / (float)screenHeight)) & 0Xff00) >> 8);

            bufferW[11] = touchID2;
            bufferW[12] = 0X00;// status 0X00 (touch on) /0X01 (touch off)
            bufferW[13] = (byte)((int)((tP2.X) * (32768f / (float)screenWidth)) & 0Xff);
            bufferW[14] = (byte)(((int)((tP2.X) * (32768f / (float)screenWidth)) & 0Xff00) >> 8);
            bufferW[15] = (byte)((int)((tP2.Y) * (32768f / (float)screenHeight)) & 0Xff);
            bufferW[16] = (byte)(((int)((tP2.Y) * (32768f / (float)screenHeight)) & 0Xff00) >> 8);

            bufferW[17] = touchID3;
            bufferW[18] = 0X00;// status 0X00 (touch on) /0X01 (touch off)
            bufferW[19] = (byte)((int)((tP3.X) * (32768f / (float)screenWidth)) & 0Xff);
            bufferW[20] = (byte)(((int)((tP3.X) * (32768f / (float)screenWidth)) & 0Xff00) >> 8);
            bufferW[21] = (byte)((int)((tP3.Y) * (32768f / (float)screenHeight)) & 0Xff);
            bufferW[22] = (byte)(((int)((tP3.Y) * (32768f / (float)screenHeight)) & 0Xff00) >> 8);

            bufferW[23] = touchID4;
            bufferW[24] = 0X00;// status 0X00 (touch on) /0X01 (touch off)
            bufferW[25] = (byte)((int)((tP4.X) * (32768f / (float)screenWidth)) & 0Xff);
            bufferW[26] = (byte)(((int)((tP4.X) * (32768f / (float)screenWidth)) & 0Xff00) >> 8);
            bufferW[27] = (byte)((int)((tP4.Y) * (32768f / (float)screenHeight)) & 0Xff);
            bufferW[28] = (byte)(((int)((tP4.Y) * (32768f / (float)screenHeight)) & 0Xff00) >> 8);

            bufferW[29] = touchID5;
            bufferW[30] = 0X00;// status 0X00 (touch on) /0X01 (touch off)
            bufferW[31] = (byte)((int)((tP5.X) * (32768f / (float)screenWidth)) & 0Xff);
            bufferW[32] = (byte)(((int)((tP5.X) * (32768f / (float)screenWidth)) & 0Xff00) >> 8);
            bufferW[33] = (byte)((int)((tP5.Y) * (32768f / (float)screenHeight)) & 0Xff);
            bufferW[34] = (byte)(((int)((tP5.Y) * (32768f / (float)screenHeight)) & 0Xff00) >> 8);

            bufferW[35] = touchID6;
            bufferW[36] = 0X00;// status 0X00 (touch on) /0X01 (touch off)
            bufferW[37] = (byte)((int)((tP6.X) * (32768f / (float)screenWidth)) & 0Xff);
            bufferW[38] = (byte)(((int)((tP6.X) * (32768f / (float)screenWidth)) & 0Xff00) >> 8);
            bufferW[39] = (byte)((int)((tP6.Y) * (32768f / (float)screenHeight)) & 0Xff);
            bufferW[40] = (byte)(((int)((tP6.Y) * (32768f / (float)screenHeight)) & 0Xff00) >> 8);

            bufferW[41] = touchID7;
            bufferW[42] = 0X00;// status 0X00 (touch on) /0X01 (touch off)
            bufferW[43] = (byte)((int)((tP7.X) * (32768f / (float)screenWidth)) & 0Xff);
            bufferW[44] = (byte)(((int)((tP7.X) * (32768f / (float)screenWidth)) & 0Xff00) >> 8);
            bufferW[45] = (byte)((int)((tP7.Y) * (32768f / (float)screenHeight)) & 0Xff);
            bufferW[46] = (byte)(((int)((tP7.Y) * (32768f / (float)screenHeight)) & 0Xff00) >> 8);

            bufferW[47] = touchID8;
            bufferW[48] = 0X00;// status 0X00 (touch on) /0X01 (touch off)
            bufferW[49] = (byte)((int)((tP8.X) * (32768f / (float)screenWidth)) & 0Xff);
            bufferW[50] = (byte)(((int)((tP8.X) * (32768f / (float)screenWidth)) & 0Xff00) >> 8);
            bufferW[51] = (byte)((int)((tP8.Y) * (32768f / (float)screenHeight)) & 0Xff);
            bufferW[52] = (byte)(((int)((tP8.Y) * (32768f / (float)screenHeight)) & 0Xff00) >> 8);

            bufferW[53] = touchID9;
            bufferW[54] = 0X00;// status 0X00 (touch on) /0X01 (touch off)
            bufferW[55] = (byte)((int)((tP9.X) * (32768f / (float)screenWidth)) & 0Xff);
            bufferW[56] = (byte)(((int)((tP9.X) * (32768f / (float)screenWidth)) & 0Xff00) >> 8);
            bufferW[57] = (byte)((int)((tP9.Y) * (32768f / (float)screenHeight)) & 0Xff);
            bufferW[58] = (byte)(((int)((tP9.Y) * (32768f / (float)screenHeight)) & 0Xff00) >> 8);

            bufferW[59] = touchID10;
            bufferW[60] = 0X00;// status 0X00 (touch on) /0X01 (touch off)
            bufferW[61] = (byte)((int)((tP10.X) * (32768f / (float)screenWidth)) & 0Xff);
            bufferW[62] = (byte)(((int)((tP10.X) * (32768f / (float)screenWidth)) & 0Xff00) >> 8);
            bufferW[63] = (byte)((int)((tP10.Y) * (32768f / (float)screenHeight)) & 0Xff);
            bufferW[64] = (byte)(((int)((tP10.Y) * (32768f / (float)screenHeight)) & 0Xff00) >> 8);

            // The number of bytes written comes from the caller's OutputReportByteLength, not from
            // a fixed 65. The byte count is returned through the ref argument, and the call's bool
            // result is discarded.
            Win32Api.WriteFile(OpenHIDHandle, bufferW, OpenCapabilities.OutputReportByteLength, out NumberOfBytesWrite, IntPtr.Zero);
        }

        private void SP3_VisibleChanged(object sender, EventArgs e) {
        }

        private void checkBox2_CheckedChanged(object sender, EventArgs e) {
            UpdateMask();
        }

        private void checkBox3_CheckedChanged(object sender, EventArgs e) {
            UpdateRGBCalibration();
        }

        /// <summary>
        /// Reads the four mask corners from eight text boxes into Global.MaskP1–MaskP4, then pushes
        /// and redraws them.
        /// </summary>
        private void button3_Click_1(object sender, EventArgs e) {
            try {
                // The assignments run in order. If a later box fails to parse, the points assigned
                // before it keep their new values while the rest keep their old ones.
                Global.MaskP1.X = Convert.ToInt32(textBoxP1X.Text);
                Global.MaskP1.Y = Convert.ToInt32(textBoxP1Y.Text);
                Global.MaskP2.X = Convert.ToInt32(textBoxP2X.Text);
                Global.MaskP2.Y = Convert.ToInt32(textBoxP2Y.Text);
                Global.MaskP3.X = Convert.ToInt32(textBoxP3X.Text);
                Global.MaskP3.Y = Convert.ToInt32(textBoxP3Y.Text);
                Global.MaskP4.X = Convert.ToInt32(textBoxP4X.Text);
                Global.MaskP4.Y = Convert.ToInt32(textBoxP4Y.Text);
            } catch (FormatException) {
                // On text that is not a number, the method exits before UpdateMask and
                // DrawCalibrationPoint, so nothing is sent or redrawn.
                return;
            }
            // The device update comes first and the on-screen calibration points are redrawn after
            // it.
            UpdateMask();
            DrawCalibrationPoint();
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e) {
        }

        private void Menu_CalibrationFront_Click(object sender, EventArgs e) {
        }

        /// <summary>
        /// Offers to save the current pictureBox1 image under a name built from the local date and
        /// time.
        /// </summary>
        private void button4_Click(object sender, EventArgs e) {
            DateTime dt = DateTime.Now;
            // The parts are joined without zero padding. For example, 5 March at 9:07 gives "2024"
            // + "3" + "5" + "9" + "7".
            string FileName = dt.Year.ToString() +
                             dt.Month.ToString() +
                             dt.Day.ToString() +
                             dt.Hour.ToString() +
                             dt.Minute.ToString();
            saveFileDialog1.FileName = FileName;
            saveFileDialog1.Filter = "PNG|*.png|BMP|*.bmp|Gif |*.gif|JPG|*.jpg";
            // Because of the short-circuit, the dialog opens only when there is an image. A
            // cancelled dialog saves nothing.
            if ((pictureBox1.Image != null) && (saveFileDialog1.ShowDialog() == DialogResult.OK)) {
                pictureBox1.Image.Save(saveFileDialog1.FileName);
            }
        }

        /// <summary>
        /// Reuses the button1 click handler, passing on the same sender and arguments.
        /// </summary>
        private void Menu_PreviewTooling_Click(object sender, EventArgs e) {
            button1_Click(sender, e);
        }

        /// <summary>
        /// Backs up the live mask corners into the DMask fields. ReLoadMaskData copies them back,
        /// which is how the Escape handler discards calibration edits.
        /// </summary>
        public void UpdateMaskBufferData() {
            DMaskP1 = MaskP1;
            DMaskP2 = MaskP2;
            DMaskP3 = MaskP3;
            DMaskP4 = MaskP4;
        }

        /// <summary>
        /// Resets the preview corners from the MaskPP fields. The mask timer moves the PreMask
        /// points during auto-calibration.
        /// </summary>
        public void ReLoadPreMaskData() {
            PreMaskP1 = MaskPP1;
            PreMaskP2 = MaskPP2;
            PreMaskP3 = MaskPP3;
            PreMaskP4 = MaskPP4;
        }

        /// <summary>
        /// Restores MaskP1–MaskP4 from the backup taken by UpdateMaskBufferData. Callers must push
        /// the restored values to the device afterwards, as the Escape handler does with
        /// UpdateMask.
        /// </summary>
        public void ReLoadMaskData() {
            MaskP1 = DMaskP1;
            MaskP2 = DMaskP2;
            MaskP3 = DMaskP3;
            MaskP4 = DMaskP4;
        }

        /// <summary>
        /// Sends a single command report with no read-back. It runs only when VID_List has entries.
        /// Unlike the query methods, it does not reset VID_List.SelectedIndex first.
        /// </summary>
        private void StopLoadPoint() {
            if (VID_List.Items.Count > 0) {
                ListForHidDevice(CompareDevice, DeviceType_List.Text, GENERIC_READ | GENERIC_WRITE, 3, false, false, 1);
                uint NumberOfBytesWrite = 0;
                byte[] bufferW = new byte[65];
                Win32Api.OVERLAPPED MyOverlapped = new Win32Api.OVERLAPPED();
                MyOverlapped.Offset = 0;
                MyOverlapped.OffsetHigh = 0;
                // Byte 0 is 0x00 and bytes 1–4 are the command. The rest of the 65-byte report
                // stays zero from the array allocation.
                bufferW[0] = 0x00;
                bufferW[1] = 0x04;
                bufferW[2] = 0x31;
                bufferW[3] = 0x02;
                bufferW[4] = 0x00;
                Win32Api.WriteFile(OpenHIDHandle, bufferW, 65, out NumberOfBytesWrite, IntPtr.Zero);
            }
        }

        private void Menu_Mask_Calibration_Click(object sender, EventArgs e) {
        }

        /// <summary>
        /// A one-shot timer that stops itself on the first tick. If mask calibration is still
        /// active, it switches the touch state from down to up.
        /// </summary>
        private void zerodeta_timer_Tick(object sender, EventArgs e) {
            MaskCalibrationForm.zerodeta_timer.Stop();
            if (MaskCalibration == true) {
                m_DownState = false;
                m_UPState = true;
            }
        }

        /// <summary>
        /// Draws two diagonals across the calibration form, sized to the primary screen bounds. It
        /// draws through a Graphics created from the form rather than the one in PaintEventArgs,
        /// and both it and the pen are disposed at the end of the using blocks.
        /// </summary>
        private void MaskCalibrationForm_Paint(object sender, PaintEventArgs e) {
            using (Graphics g = MaskCalibrationForm.CreateGraphics())
            using (Pen pen = new Pen(Color.Black, 1)) {
                int CameraWidth, CameraHeight;
                System.Drawing.Rectangle rcS = Screen.PrimaryScreen.Bounds;
                CameraWidth = rcS.Width;
                CameraHeight = Screen.PrimaryScreen.Bounds.Height;
                g.DrawLine(pen, new Point(0, 0), new Point(CameraWidth, CameraHeight));
                g.DrawLine(pen, new Point(CameraWidth, 0), new Point(0, CameraHeight));
            }
        }

        /// <summary>
        /// Pressing Escape leaves mask calibration and rolls back every change made during it.
        /// Other keys are ignored.
        /// </summary>
        private void MaskCalibrationForm_KeyDown(object sender, KeyEventArgs e) {
            // Key code 27 is Keys.Escape. The cast to byte keeps only the low 8 bits of KeyCode.
            if ((byte)e.KeyCode == 27) {
                var ProcHwnd2 = Win32Api.FindWindow(null, "LightPenIII");
                if (ProcHwnd2 == IntPtr.Zero) {
                    ProcHwnd2 = Win32Api.FindWindow(null, AppName);
                }
                // The window is looked up first by a fixed title and then by AppName. The message
                // is sent to whichever handle was found, even if it is zero.
                Win32Api.SendMessage(ProcHwnd2, 0x8017, System.IntPtr.Zero, System.IntPtr.Zero);

                System.Windows.Forms.Cursor.Show();
                // The form is closed and then disposed, so MaskCalibrationForm cannot be shown
                // again without creating a new one.
                MaskCalibrationForm.Close();

                MaskCalibrationForm.Dispose();

                cursorControl = true;

                IntoCalibration = false;
                // The order matters. The live mask is restored from its backup and sent to the
                // device, the preview points are reset, and only then are the points redrawn and
                // the calibration flags cleared.
                ReLoadMaskData();
                UpdateMask();
                ReLoadPreMaskData();
                DrawCalibrationPoint();
                MaskcalibrationState = 0;
                MaskCalibration = false;
            }

        }

        /// <summary>
        /// Sends the new analog gain and shows it as a multiplier of the control value divided by
        /// 32.
        /// </summary>
        private void numeric_AGain_ValueChanged(object sender, EventArgs e) {
            UpdateAnalogGain();
            // For example, a control value of 48 shows "1.50 X", and 32 shows "1.00 X".
            Gainlabel.Text = string.Format("{0:0.00}", ((float)numeric_AGain.Value / 32f)) + " X";
        }

        private void btn_syncenable_Click(object sender, EventArgs e) {
            LaserSyncTrigger(true);
        }

        private void btn_syncdisable_Click(object sender, EventArgs e) {
            LaserSyncTrigger(false);
        }

        private void btn_info_Click(object sender, EventArgs e) {
            MessageBox.Show(GetFWVersion2());
        }

        /// <summary>
        /// Queries one byte from the device and returns 0 when no device is listed or the reply
        /// does not match. The other query methods below repeat this pattern: select the first list
        /// entry, call ListForHidDevice, write 65 bytes, then read 65 bytes into a new buffer.
        /// </summary>
        public int GetGain() {
            int getvalue = 0;
            if (VID_List.Items.Count > 0) {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, GENERIC_READ | GENERIC_WRITE, 3, false, false, 1);
                uint NumberOfBytesWrite = 0;
                byte[] bufferW = new byte[65];
                byte[] bufferR = new byte[65];
                int NumberOfBytesRead = 0;
                Win32Api.OVERLAPPED MyOverlapped = new Win32Api.OVERLAPPED();
                MyOverlapped.Offset = 0;
                MyOverlapped.OffsetHigh = 0;

                // The request is byte 1 = 0x03 and byte 2 = 0x30. Bytes 3–64 stay zero.
                bufferW[0] = 0x00;
                bufferW[1] = 0x03;
                bufferW[2] = 0x30;
                Win32Api.WriteFile(OpenHIDHandle, bufferW, 65, out NumberOfBytesWrite, IntPtr.Zero);
                Win32Api.ReadFile(OpenHIDHandle, bufferR, 65, out NumberOfBytesRead, ref MyOverlapped);
                // The reply counts only when byte 1 echoes the 0x03 that was sent. Anything else
                // leaves the result at 0.
                if (bufferR[1] == 3) {
                    getvalue = (int)bufferR[3];
                }

            }
            return getvalue;
        }

        /// <summary>
        /// Sends two mode values to the device. The method returns the ReadFile result, not the
        /// WriteFile result, and false when no device is listed.
        /// </summary>
        public bool SetCMOSImageStatus(int DeskTopMode, int RealFrontMode) {
            bool getvalue = false;
            if (VID_List.Items.Count > 0) {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, GENERIC_READ | GENERIC_WRITE, 3, false, false, 1);

                uint NumberOfBytesWrite = 0;
                byte[] bufferW = new byte[65];
                byte[] bufferR = new byte[65];
                int NumberOfBytesRead = 0;
                Win32Api.OVERLAPPED MyOverlapped = new Win32Api.OVERLAPPED();
                MyOverlapped.Offset = 0;
                MyOverlapped.OffsetHigh = 0;
                bufferW[0] = 0x00;
                bufferW[1] = 0x03;
                bufferW[2] = 0x41;
                // Each int is truncated to its low byte, so 256 would be sent as 0 and 257 as 1.
                bufferW[3] = (byte)DeskTopMode;
                bufferW[4] = (byte)RealFrontMode;
                Win32Api.WriteFile(OpenHIDHandle, bufferW, 65, out NumberOfBytesWrite, IntPtr.Zero);
                // The reply bytes are read but not inspected.
                getvalue = Win32Api.ReadFile(OpenHIDHandle, bufferR, 65, out NumberOfBytesRead, ref MyOverlapped);
            }
            return getvalue;
        }

        /// <summary>
        /// Asks for the two mode bytes that SetCMOSImageStatus writes. The command byte differs by
        /// one (0x40 here against 0x41 there).
        /// </summary>
        public int GetCMOSImageStatus(ref int DeskTopMode, ref int RealMode) {
            int getvalue = 0;
            if (VID_List.Items.Count > 0) {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, GENERIC_READ | GENERIC_WRITE, 3, false, false, 1);

                uint NumberOfBytesWrite = 0;
                byte[] bufferW = new byte[65];
                byte[] bufferR = new byte[65];
                int NumberOfBytesRead = 0;
                Win32Api.OVERLAPPED MyOverlapped = new Win32Api.OVERLAPPED();
                MyOverlapped.Offset = 0;
                MyOverlapped.OffsetHigh = 0;

                bufferW[0] = 0x00;
                bufferW[1] = 0x03;
                bufferW[2] = 0x40;
                Win32Api.WriteFile(OpenHIDHandle, bufferW, 65, out NumberOfBytesWrite, IntPtr.Zero);
                Win32Api.ReadFile(OpenHIDHandle, bufferR, 65, out NumberOfBytesRead, ref MyOverlapped);
                // The ref arguments are written only for a matching reply, so on failure the
                // caller's values stay as they were.
                if (bufferR[1] == 3) {
                    DeskTopMode = (int)bufferR[3];
                    RealMode = (int)bufferR[4];
                }
            }
            return getvalue;
        }

        /// <summary>
        /// This request has byte 1 = 0x04. The matching reply carries its value in byte 4, one byte
        /// later than in the 0x03 group.
        /// </summary>
        public int GetPixelThreshold() {
            int getvalue = 0;
            if (VID_List.Items.Count > 0) {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, GENERIC_READ | GENERIC_WRITE, 3, false, false, 1);
                uint NumberOfBytesWrite = 0;
                byte[] bufferW = new byte[65];
                byte[] bufferR = new byte[65];
                int NumberOfBytesRead = 0;
                Win32Api.OVERLAPPED MyOverlapped = new Win32Api.OVERLAPPED();
                MyOverlapped.Offset = 0;
                MyOverlapped.OffsetHigh = 0;

                bufferW[0] = 0x00;
                bufferW[1] = 0x04;
                bufferW[2] = 0x00;
                bufferW[3] = 0x12;
                Win32Api.WriteFile(OpenHIDHandle, bufferW, 65, out NumberOfBytesWrite, IntPtr.Zero);
                Win32Api.ReadFile(OpenHIDHandle, bufferR, 65, out NumberOfBytesRead, ref MyOverlapped);
                // Returns reply byte 4 when byte 1 echoes 0x04, otherwise 0.
                if (bufferR[1] == 4) {
                    getvalue = (int)bufferR[4];
                }
            }
            return getvalue;
        }

        /// <summary>
        /// Reads a flag and shows it by colouring the sync enable/disable buttons. Nothing is
        /// returned and the buttons are left unchanged when no valid reply arrives.
        /// </summary>
        public void GetLaserStatus() {
            if (VID_List.Items.Count > 0) {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, GENERIC_READ | GENERIC_WRITE, 3, false, false, 1);
                uint NumberOfBytesWrite = 0;
                byte[] bufferW = new byte[65];
                byte[] bufferR = new byte[65];
                int NumberOfBytesRead = 0;
                Win32Api.OVERLAPPED MyOverlapped = new Win32Api.OVERLAPPED();
                MyOverlapped.Offset = 0;
                MyOverlapped.OffsetHigh = 0;

                bufferW[0] = 0x00;
                bufferW[1] = 0x04;
                bufferW[2] = 0x00;
                bufferW[3] = 0x01;
                Win32Api.WriteFile(OpenHIDHandle, bufferW, 65, out NumberOfBytesWrite, IntPtr.Zero);
                Win32Api.ReadFile(OpenHIDHandle, bufferR, 65, out NumberOfBytesRead, ref MyOverlapped);
                int NumberOfBytesRead1 = 0;
                // On a mismatched reply, the byte seen is logged at the top of listBox2 and the
                // same request is sent once more. The retry reads InputReportByteLength bytes into
                // the same buffer.
                if (bufferR[1] != 4) {
                    listBox2.Items.Insert(0, "Get Laser error =" + bufferR[1].ToString());
                    Win32Api.WriteFile(OpenHIDHandle, bufferW, 65, out NumberOfBytesWrite, IntPtr.Zero);
                    Win32Api.ReadFile(OpenHIDHandle, bufferR, OpenCapabilities.InputReportByteLength, out NumberOfBytesRead1, ref MyOverlapped);
                }
                // This is checked again after the possible retry. A reply byte 4 of 1 marks enable
                // red and disable gray, and any other value swaps the colours.
                if (bufferR[1] == 4) {
                    if (bufferR[4] == 1) {
                        btn_syncenable.BackColor = Color.Red;
                        btn_syncdisable.BackColor = Color.Gray;
                    } else {
                        btn_syncenable.BackColor = Color.Gray;
                        btn_syncdisable.BackColor = Color.Red;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same retry-once pattern as GetLaserStatus, but for a 0x03-group query. It
        /// returns reply byte 3, or 0 if both attempts fail the echo check.
        /// </summary>
        public int GetIRShutter() {
            int getvalue = 0;
            if (VID_List.Items.Count > 0) {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, GENERIC_READ | GENERIC_WRITE, 3, false, false, 1);
                uint NumberOfBytesWrite = 0;
                byte[] bufferW = new byte[65];
                byte[] bufferR = new byte[65];
                int NumberOfBytesRead = 0;
                Win32Api.OVERLAPPED MyOverlapped = new Win32Api.OVERLAPPED();
                MyOverlapped.Offset = 0;
                MyOverlapped.OffsetHigh = 0;

                bufferW[0] = 0x00;
                bufferW[1] = 0x03;
                bufferW[2] = 0xe0;
                Win32Api.WriteFile(OpenHIDHandle, bufferW, 65, out NumberOfBytesWrite, IntPtr.Zero);
                int NumberOfBytesRead1 = 0;
                Win32Api.ReadFile(OpenHIDHandle, bufferR, 65, out NumberOfBytesRead, ref MyOverlapped);
                if (bufferR[1] != 3) {
                    listBox2.Items.Insert(0, "Get shutter error =" + bufferR[1].ToString());
                    Win32Api.WriteFile(OpenHIDHandle, bufferW, 65, out NumberOfBytesWrite, IntPtr.Zero);
                    Win32Api.ReadFile(OpenHIDHandle, bufferR, OpenCapabilities.InputReportByteLength, out NumberOfBytesRead1, ref MyOverlapped);
                }
                if (bufferR[1] == 3) {
                    getvalue = (int)bufferR[3];

                }
            }
            return getvalue;
        }

        /// <summary>
        /// Returns a 16-bit value built little-endian from reply bytes 3 and 4.
        /// </summary>
        public int GetExposure() {
            int getvalue = 0;
            if (VID_List.Items.Count > 0) {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, GENERIC_READ | GENERIC_WRITE, 3, false, false, 1);
                uint NumberOfBytesWrite = 0;
                byte[] bufferW = new byte[65];
                byte[] bufferR = new byte[65];
                int NumberOfBytesRead = 0;
                Win32Api.OVERLAPPED MyOverlapped = new Win32Api.OVERLAPPED();
                MyOverlapped.Offset = 0;
                MyOverlapped.OffsetHigh = 0;

                bufferW[0] = 0x00;
                bufferW[1] = 0x03;
                bufferW[2] = 0x10;
                Win32Api.WriteFile(OpenHIDHandle, bufferW, 65, out NumberOfBytesWrite, IntPtr.Zero);
                Win32Api.ReadFile(OpenHIDHandle, bufferR, 65, out NumberOfBytesRead, ref MyOverlapped);
                if (bufferR[1] == 3) {
                    // For example, byte 3 = 0x34 and byte 4 = 0x12 give 0x1234 = 4660.
                    getvalue = (int)bufferR[3] + (int)bufferR[4] * 0x100;
                }

            }
            return getvalue;
        }

        /// <summary>
        /// Fills a flag and four corner points from one reply. MPoints must already hold at least
        /// four elements. Neither ref argument is touched when the reply does not match.
        /// </summary>
        public void GetMask(ref bool Setting, ref Point[] MPoints) {
            if (VID_List.Items.Count > 0) {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, GENERIC_READ | GENERIC_WRITE, 3, false, false, 1);
                uint NumberOfBytesWrite = 0;
                byte[] bufferW = new byte[65];
                byte[] bufferR = new byte[65];
                int NumberOfBytesRead = 0;
                Win32Api.OVERLAPPED MyOverlapped = new Win32Api.OVERLAPPED();
                MyOverlapped.Offset = 0;
                MyOverlapped.OffsetHigh = 0;

                bufferW[0] = 0x00;
                bufferW[1] = 0x04;
                bufferW[2] = 0x00;
                bufferW[3] = 0x04;
                Win32Api.WriteFile(OpenHIDHandle, bufferW, 65, out NumberOfBytesWrite, IntPtr.Zero);
                Win32Api.ReadFile(OpenHIDHandle, bufferR, 65, out NumberOfBytesRead, ref MyOverlapped);
                if (bufferR[1] == 4) {

                    if (bufferR[4] == 1) {
                        Setting = true;
                    } else {
                        Setting = false;
                    }
                    // Each corner takes four bytes starting at reply byte 5: X low, X high, Y low,
                    // Y high. Corner 2 (x2 = 2), for example, reads X from bytes 13–14 and Y from
                    // bytes 15–16.
                    for (int x2 = 0; x2 < 4; x2++) {
                        MPoints[x2].X = (int)bufferR[5 + x2 * 4] + (int)bufferR[6 + x2 * 4] * 0x100;
                        MPoints[x2].Y = (int)bufferR[7 + x2 * 4] + (int)bufferR[8 + x2 * 4] * 0x100;
                    }
                }
            }
        }

        /// <summary>
        /// Writes one 32-byte block of a table at a 16-bit address. Data32bytes must hold at least
        /// 32 bytes. The result is that of the final ReadFile.
        /// </summary>
        public bool SetRegionGainTable(int address, byte[] Data32bytes, bool WriteandSave) {
            bool retresult = false;
            if (VID_List.Items.Count > 0) {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, GENERIC_READ | GENERIC_WRITE, 3, false, false, 1);
                uint NumberOfBytesWrite = 0;
                byte[] bufferW = new byte[65];
                byte[] bufferR = new byte[65];
                Win32Api.OVERLAPPED MyOverlapped = new Win32Api.OVERLAPPED();
                MyOverlapped.Offset = 0;
                MyOverlapped.OffsetHigh = 0;
                bufferW[0] = 0x00;
                bufferW[1] = 0x12;
                // Byte 2 selects between a plain write (0x01) and write-and-save (0x02).
                if (WriteandSave) {
                    bufferW[2] = 0x02;
                } else {
                    bufferW[2] = 0x01;
                }

                // The address goes little-endian into bytes 3–4, so 0x1234 becomes 0x34 then 0x12.
                // Bits above 16 are dropped.
                bufferW[3] = (byte)(address & 0xff);
                bufferW[4] = (byte)((address >> 8) & 0xff);
                // The data fills bytes 5–36, leaving bytes 37–64 zero.
                for (int bn = 0; bn < 32; bn++) {
                    bufferW[5 + bn] = Data32bytes[bn];
                }
                retresult = Win32Api.WriteFile(OpenHIDHandle, bufferW, 65, out NumberOfBytesWrite, IntPtr.Zero);
                int NumberOfBytesRead = 0;
                // This overwrites the WriteFile result. Only the read's success is returned, and
                // the reply contents are not checked.
                retresult = Win32Api.ReadFile(OpenHIDHandle, bufferR, OpenCapabilities.InputReportByteLength, out NumberOfBytesRead, ref MyOverlapped);

            }
            return retresult;
        }

        /// <summary>
        /// Writes an on/off flag with the same byte 3 (0x0c) that GetRegionGainEnable reads. The
        /// two differ in byte 2: 0x01 here, 0x00 there.
        /// </summary>
        public bool SetRegionEnable(bool Setvalue) {
            bool retresult = false;
            if (VID_List.Items.Count > 0) {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, GENERIC_READ | GENERIC_WRITE, 3, false, false, 1);
                uint NumberOfBytesWrite = 0;
                byte[] bufferW = new byte[65];
                byte[] bufferR = new byte[65];
                Win32Api.OVERLAPPED MyOverlapped = new Win32Api.OVERLAPPED();
                MyOverlapped.Offset = 0;
                MyOverlapped.OffsetHigh = 0;
                bufferW[0] = 0x00;
                bufferW[1] = 0x04;
                bufferW[2] = 0x01;
                bufferW[3] = 0x0c;

                if (Setvalue) bufferW[4] = 0x01;
                else bufferW[4] = 0x00;

                // The WriteFile result is what gets returned. The read that follows only drains
                // the reply.
                retresult = Win32Api.WriteFile(OpenHIDHandle, bufferW, 65, out NumberOfBytesWrite, IntPtr.Zero);
                int NumberOfBytesRead = 0;
                Win32Api.ReadFile(OpenHIDHandle, bufferR, OpenCapabilities.InputReportByteLength, out NumberOfBytesRead, ref MyOverlapped);

            }
            return retresult;
        }

        private void LoadRegionGainTable2() {
        }

        private void LoadRegionGainTable() {
        }

        /// <summary>
        /// Returns true only when a matching reply has a non-zero byte 4. A missing device or a bad
        /// reply gives false.
        /// </summary>
        public bool GetRegionGainEnable() {
            bool retresult = false;
            if (VID_List.Items.Count > 0) {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, GENERIC_READ | GENERIC_WRITE, 3, false, false, 1);
                uint NumberOfBytesWrite = 0;
                byte[] bufferW = new byte[65];
                byte[] bufferR = new byte[65];
                int NumberOfBytesRead = 0;
                Win32Api.OVERLAPPED MyOverlapped = new Win32Api.OVERLAPPED();
                MyOverlapped.Offset = 0;
                MyOverlapped.OffsetHigh = 0;

                bufferW[0] = 0x00;
                bufferW[1] = 0x04;
                bufferW[2] = 0x00;
                bufferW[3] = 0x0c;
                Win32Api.WriteFile(OpenHIDHandle, bufferW, 65, out NumberOfBytesWrite, IntPtr.Zero);
                Win32Api.ReadFile(OpenHIDHandle, bufferR, 65, out NumberOfBytesRead, ref MyOverlapped);
                if (bufferR[1] == 4) {
                    if (bufferR[4] == 0) retresult = false;
                    else retresult = true;
                }
            }
            return retresult;
        }

        /// <summary>
        /// For a matching reply, fills the flag from byte 5 and the three values from bytes 6–8.
        /// Otherwise the ref arguments are left unchanged.
        /// </summary>
        public int GetThreshold(ref bool value, ref int Th1, ref int Th2, ref int Th3) {
            int getvalue = 0;
            if (VID_List.Items.Count > 0) {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, GENERIC_READ | GENERIC_WRITE, 3, false, false, 1);
                uint NumberOfBytesWrite = 0;
                byte[] bufferW = new byte[65];
                byte[] bufferR = new byte[65];
                int NumberOfBytesRead = 0;
                Win32Api.OVERLAPPED MyOverlapped = new Win32Api.OVERLAPPED();
                MyOverlapped.Offset = 0;
                MyOverlapped.OffsetHigh = 0;

                bufferW[0] = 0x00;
                bufferW[1] = 0x04;
                bufferW[2] = 0x00;
                bufferW[3] = 0x10;
                bufferW[4] = 0x00;
                Win32Api.WriteFile(OpenHIDHandle, bufferW, 65, out NumberOfBytesWrite, IntPtr.Zero);
                Win32Api.ReadFile(OpenHIDHandle, bufferR, 65, out NumberOfBytesRead, ref MyOverlapped);
                if (bufferR[1] == 4) {
                    if (bufferR[5] == 0) value = false;
                    else value = true;
                    Th1 = bufferR[6];
                    Th2 = bufferR[7];
                    Th3 = bufferR[8];
                }

            }
            return getvalue;
        }

        /// <summary>
        /// For a matching reply, sets check from whether byte 4 is non-zero and buffer from byte 5.
        /// Both are left unchanged otherwise.
        /// </summary>
        public void GetBackground(ref bool check, ref int buffer) {
            if (VID_List.Items.Count > 0) {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, GENERIC_READ | GENERIC_WRITE, 3, false, false, 1);
                uint NumberOfBytesWrite = 0;
                byte[] bufferW = new byte[65];
                byte[] bufferR = new byte[65];
                int NumberOfBytesRead = 0;
                Win32Api.OVERLAPPED MyOverlapped = new Win32Api.OVERLAPPED();
                MyOverlapped.Offset = 0;
                MyOverlapped.OffsetHigh = 0;

                bufferW[0] = 0x00;
                bufferW[1] = 0x04;
                bufferW[2] = 0x00;
                bufferW[3] = 0x1c;
                Win32Api.WriteFile(OpenHIDHandle, bufferW, 65, out NumberOfBytesWrite, IntPtr.Zero);
                Win32Api.ReadFile(OpenHIDHandle, bufferR, 65, out NumberOfBytesRead, ref MyOverlapped);
                if (bufferR[1] == 4) {
                    if (bufferR[4] != 0) { check = true; }
                    else { check = false; }
                    buffer = bufferR[5];
                }
            }
        }

        /// <summary>
        /// Builds a version text from one reply, with part A taken from four bytes. It returns an
        /// empty string when no device is listed. The reply is used without the echo check the
        /// other queries apply.
        /// </summary>
        public string GetFWVersion2() {
            string FWALL = "";
            string FWBs = "";
            if (VID_List.Items.Count > 0) {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, GENERIC_READ | GENERIC_WRITE, 3, false, false, 1);
                uint NumberOfBytesWrite = 0;
                byte[] bufferW = new byte[65];
                byte[] bufferR = new byte[65];
                int NumberOfBytesRead = 0;
                Win32Api.OVERLAPPED MyOverlapped = new Win32Api.OVERLAPPED();
                MyOverlapped.Offset = 0;
                MyOverlapped.OffsetHigh = 0;
                bufferW[0] = 0x00;
                bufferW[1] = 0x04;
                bufferW[2] = 0x00;
                bufferW[3] = 0x00;
                bufferW[4] = 0x00;
                Win32Api.WriteFile(OpenHIDHandle, bufferW, 65, out NumberOfBytesWrite, IntPtr.Zero);
                Win32Api.ReadFile(OpenHIDHandle, bufferR, 65, out NumberOfBytesRead, ref MyOverlapped);
                // Byte 9 is padded to two digits, so 7 shows as "07". Part A lists bytes 8, 7, 6
                // and 5 in that order, and part B is byte 10 followed by the padded byte 9.
                FWBs = string.Format("{0:00}", (int)bufferR[9]);
                FWALL = FWStr + ":   A :" + bufferR[8].ToString() + "." + bufferR[7].ToString() + "." + bufferR[6].ToString() + "." + bufferR[5].ToString() + "     B :" + bufferR[10].ToString() + "." + FWBs;
            }
            return FWALL;
        }

        /// <summary>
        /// Sends the same request as GetFWVersion2, but part A shows only bytes 8, 7 and 6, leaving
        /// out byte 5.
        /// </summary>
        public string GetFWVersion() {
            string FWALL = "";
            string FWBs = "";
            if (VID_List.Items.Count > 0) {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, GENERIC_READ | GENERIC_WRITE, 3, false, false, 1);
                uint NumberOfBytesWrite = 0;
                byte[] bufferW = new byte[65];
                byte[] bufferR = new byte[65];
                int NumberOfBytesRead = 0;
                Win32Api.OVERLAPPED MyOverlapped = new Win32Api.OVERLAPPED();
                MyOverlapped.Offset = 0;
                MyOverlapped.OffsetHigh = 0;
                bufferW[0] = 0x00;
                bufferW[1] = 0x04;
                bufferW[2] = 0x00;
                bufferW[3] = 0x00;
                bufferW[4] = 0x00;
                Win32Api.WriteFile(OpenHIDHandle, bufferW, 65, out NumberOfBytesWrite, IntPtr.Zero);
                Win32Api.ReadFile(OpenHIDHandle, bufferR, 65, out NumberOfBytesRead, ref MyOverlapped);
                FWBs = string.Format("{0:00}", (int)bufferR[9]);
                FWALL = FWStr + ":   A :" + bufferR[8].ToString() + "." + bufferR[7].ToString() + "." + bufferR[6].ToString() + "     B :" + bufferR[10].ToString() + "." + FWBs;
            } else FWALL = "";
            return FWALL;
        }

        /// <summary>
        /// Each tick moves one preview corner, chosen by MaskAutoStep, along a line with slope
        /// MaskM[i]: x changes by stepoffset and y by MaskM[i] * stepoffset. Corner 1 moves left
        /// and up, 2 right and up, 3 right and down, 4 left and down.
        /// </summary>
        private void mask_timer_Tick(object sender, EventArgs e) {
            switch (MaskAutoStep) {
                // For example, with stepoffset 2 and MaskM[0] = 0.5, corner 1 goes from (100, 50)
                // to (98, 49). The float values are kept, and only the Point is truncated to int.
                case 1:
                    FinalMaskdstX[0] = FinalMaskdstX[0] - stepoffset;
                    FinalMaskdstY[0] = FinalMaskdstY[0] - MaskM[0] * stepoffset;
                    PreMaskP1 = new Point((int)FinalMaskdstX[0], (int)FinalMaskdstY[0]);
                    break;
                case 2:
                    FinalMaskdstX[1] = FinalMaskdstX[1] + stepoffset;
                    FinalMaskdstY[1] = FinalMaskdstY[1] - MaskM[1] * stepoffset;
                    PreMaskP2 = new Point((int)FinalMaskdstX[1], (int)FinalMaskdstY[1]);
                    break;
                case 3:
                    FinalMaskdstX[2] = FinalMaskdstX[2] + stepoffset;
                    FinalMaskdstY[2] = FinalMaskdstY[2] + MaskM[2] * stepoffset;
                    PreMaskP3 = new Point((int)FinalMaskdstX[2], (int)FinalMaskdstY[2]);
                    break;
                case 4:
                    FinalMaskdstX[3] = FinalMaskdstX[3] - stepoffset;
                    FinalMaskdstY[3] = FinalMaskdstY[3] + MaskM[3] * stepoffset;
                    PreMaskP4 = new Point((int)FinalMaskdstX[3], (int)FinalMaskdstY[3]);
                    break;
                case 5:
                    MaskcalibrationStatus(0, 0);
                    break;
            }
            // Step 5 only reports status, so the preview is neither sent nor redrawn on that tick.
            if (MaskAutoStep != 5) {
                UpdatePreMask();
                DrawCalibrationPoint();
            }
        }

        private void listBox2_SelectedIndexChanged(object sender, EventArgs e) {

        }

        /// <summary>
        /// A one-shot delay that advances MaskAutoStep by one from 1 up to 5 and restarts
        /// mask_timer. At any other step value the step is left as it is, but delayflag is still
        /// set and the timer still restarts.
        /// </summary>
        private void maskdelay_timer_Tick(object sender, EventArgs e) {
            maskdelay_timer.Stop();
            switch (MaskAutoStep) {
                case 1:
                    MaskAutoStep = 2;

                    break;
                case 2:
                    MaskAutoStep = 3;

                    break;

                case 3:
                    MaskAutoStep = 4;

                    break;

                case 4:
                    MaskAutoStep = 5;

                    break;
            }
            // The flag is set and mask_timer is restarted on every tick of this timer, including
            // when MaskAutoStep did not change.
            delayflag = true;
            mask_timer.Start();
        }
    }
}
