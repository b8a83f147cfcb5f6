using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using FENTANEX;

namespace ObdaNor
{
    public partial class DriverForm : Form
    {
        #region Initial with WIN32 API
        [DllImport("user32.dll")]
        static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll")]
        static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll")]
        static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
        [DllImport("user32.dll")]
        static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);
        #endregion

        #region HID device
        /// <summary>
        /// Lists the device and selects it in VID_List, PID_List and SN_List (Change_VID, Change_PID,
        /// change_SN, called here: Mono raises VID_List's SelectedIndexChanged when a listing re-adds the selected item), so that
        /// CompareDevice and DeviceType_List.Text name it; opens it and starts the thread that hands
        /// its input reports to ShowHIDData. A thread still running is kept.
        /// </summary>
        private void StartHID()
        {
            VID_List.Items.Clear();
            ListForHidDevice(new Win32Api.HIDD_ATTRIBUTES(), string.Empty, 0, 3, false, false, 0);
            b_IsDeviceOn = VID_List.Items.Count > 0;
            if (!b_IsDeviceOn)
                return;
            VID_List.SelectedIndex = 0;
            Change_VID(null, null);
            Change_PID(null, null);
            change_SN(null, null);
            ListForHidDevice(CompareDevice, DeviceType_List.Text, 0xC0000000, 3, false, false, 1);
            ShowData = new HIDProcDelegate(ShowHIDData);
            if (Read_Write_Thread == null || !Read_Write_Thread.IsAlive)
            {
                Read_Write_Thread = new Thread(new ThreadStart(ReadDataThread));
                Read_Write_Thread.IsBackground = true;
                Read_Write_Thread.Start();
            }
        }

        /// <summary>
        /// Writes one command report (report ID 0, then the given bytes from index 1) and, when
        /// readReply is set, reads the device's answer. Returns the answer; it stays all zero when no
        /// device is listed or no answer is read.
        /// </summary>
        private byte[] HIDCommand(bool readReply, params byte[] command)
        {
            byte[] bufferW = new byte[65];
            byte[] bufferR = new byte[65];
            if (VID_List.Items.Count > 0)
            {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, 0xC0000000, 3, false, false, 1);
                uint NumberOfBytesWrite = 0;
                int NumberOfBytesRead = 0;
                Win32Api.OVERLAPPED MyOverlapped = new Win32Api.OVERLAPPED();
                command.CopyTo(bufferW, 1);
                Win32Api.WriteFile(OpenHIDHandle, bufferW, 65, out NumberOfBytesWrite, IntPtr.Zero);
                if (readReply)
                    Win32Api.ReadFile(OpenHIDHandle, bufferR, 65, out NumberOfBytesRead, ref MyOverlapped);
            }
            return bufferR;
        }

        /// <summary>Saves the device's parameters to its flash (FE 01 30).</summary>
        private void SaveSettingToDevice()
        {
            HIDCommand(true, 0xFE, 0x01, 0x30);
        }

        /// <summary>Restores the device's default parameters (FE 02 30).</summary>
        private void EraseSettingToDevice()
        {
            HIDCommand(true, 0xFE, 0x02, 0x30);
        }

        private void button12_Click_1(object sender, EventArgs e)
        {
            SaveSettingToDevice();
        }

        private void btn_writeFlash_Click(object sender, EventArgs e)
        {
            SaveSettingToDevice();
        }

        /// <summary>Resets the device's USB (FE 01 E0 00); the device sends no answer.</summary>
        private void button17_Click(object sender, EventArgs e)
        {
            HIDCommand(false, 0xFE, 0x01, 0xE0, 0x00);
        }

        /// <summary>Sends the mask MaskP1..MaskP4, on or off by checkBox2.</summary>
        private void UpdateMask()
        {
            WriteMask(MaskP1, MaskP2, MaskP3, MaskP4);
        }

        /// <summary>Sends the provisional mask PreMaskP1..PreMaskP4 of the mask calibration.</summary>
        private void UpdatePreMask()
        {
            WriteMask(PreMaskP1, PreMaskP2, PreMaskP3, PreMaskP4);
        }

        /// <summary>04 01 04: enable, then four points as X and Y within 0..20479 x 0..7679, each two bytes low first.</summary>
        private void WriteMask(params Point[] points)
        {
            byte[] command = new byte[20];
            command[0] = 0x04;
            command[1] = 0x01;
            command[2] = 0x04;
            command[3] = (byte)(checkBox2.Checked ? 1 : 0);
            for (int i = 0; i < 4; i++)
            {
                points[i] = new Point(Math.Min(Math.Max(points[i].X, 0), 20479), Math.Min(Math.Max(points[i].Y, 0), 7679));
                command[4 + i * 4] = (byte)(points[i].X & 0xff);
                command[5 + i * 4] = (byte)((points[i].X >> 8) & 0xff);
                command[6 + i * 4] = (byte)(points[i].Y & 0xff);
                command[7 + i * 4] = (byte)((points[i].Y >> 8) & 0xff);
            }
            HIDCommand(true, command);
        }

        /// <summary>Puts the mask the calibration started from back on the device.</summary>
        private void ManualCalibrationReLoadMask()
        {
            ReLoadMaskData();
            UpdateMask();
        }

        /// <summary>04 01 10: the enable (radioButtonQF) and the three thresholds, as GetThreshold reads them.</summary>
        private void UpdateThreshold()
        {
            HIDCommand(true, 0x04, 0x01, 0x10, 0x00, (byte)(radioButtonQF.Checked ? 1 : 0), (byte)numeric_threshold.Value, (byte)numeric_threshold2.Value, (byte)numeric_threshold3.Value);
        }

        /// <summary>Driver lamp and lens compensation boxes: sends the driver mode (FE 01 10).</summary>
        private void checkBoxDriver_CheckedChanged(object sender, EventArgs e)
        {
            LensCompensationTrigger(checkBoxLensCom.Checked, checkBoxDriver.Checked);
        }

        /// <summary>Sends the threshold as the sensitivity or the pen/touch mode sets it.</summary>
        private void numeric_threshold_ValueChanged(object sender, EventArgs e)
        {
            UpdateThreshold();
        }

        /// <summary>03 31: analog gain.</summary>
        private void UpdateAnalogGain()
        {
            HIDCommand(true, 0x03, 0x31, (byte)numeric_AGain.Value, 0x00);
        }

        /// <summary>03 11: exposure, low byte then high byte.</summary>
        private void UpdateExposure()
        {
            HIDCommand(true, 0x03, 0x11, (byte)((int)numeric_exposure.Value & 0xff), (byte)(((int)numeric_exposure.Value >> 8) & 0xff));
        }

        /// <summary>04 01 1C: background on or off and its frame count.</summary>
        private void SetBackground()
        {
            HIDCommand(true, 0x04, 0x01, 0x1C, (byte)(checkbackground.Checked ? 1 : 0), (byte)numeric_Background.Value);
        }

        /// <summary>Sends the background setting as the pen/touch mode sets it.</summary>
        private void checkbackground_CheckedChanged(object sender, EventArgs e)
        {
            SetBackground();
        }

        /// <summary>
        /// Reads the nine calibration points (FE 00 20 09); the device keeps them in the order
        /// 0, 6, 2, 8, 1, 5, 4, 3, 7, six bytes each.
        /// </summary>
        private void GetDriverLessCalibrationData(ref float[] PointsX, ref float[] PointsY)
        {
            int[] order = { 0, 6, 2, 8, 1, 5, 4, 3, 7 };
            byte[] bufferR = HIDCommand(true, 0xFE, 0x00, 0x20, 0x09);
            if (bufferR[1] == 0xFE)
            {
                for (int j = 0; j < 9; j++)
                {
                    PointsX[order[j]] = bufferR[5 + j * 6] + bufferR[6 + j * 6] * 0x100;
                    PointsY[order[j]] = bufferR[7 + j * 6] + bufferR[8 + j * 6] * 0x100;
                }
            }
        }

        /// <summary>Reads the FW version (04 00 00) for the About box.</summary>
        private void GetDriverNewVersion()
        {
            Global.fwstring = GetFWVersion();
        }

        /// <summary>Reads the whole 8192-byte region gain table, 32 bytes per request (12 00).</summary>
        private void GetALLRegionGainRaw(ref byte[] RawData)
        {
            for (int address = 0; address < 8192; address += 32)
                Array.Copy(HIDCommand(true, 0x12, 0x00, (byte)(address & 0xff), (byte)((address >> 8) & 0xff)), 5, RawData, address, 32);
        }

        /// <summary>
        /// Writes the region gain table from the 5 x 5 regions of Global.RegionGridX/Y and their
        /// gains Global.RegionGain[y, x]. The grid is in quarter-resolution pixels (752 x 480); one
        /// table byte covers 8 x 8 of them, 128 bytes a row. Save 1 writes and saves.
        /// </summary>
        private void UpdateDigitalGain(int Save)
        {
            byte[] table = new byte[8192];
            for (int row = 0; row < 64; row++)
                for (int col = 0; col < 128; col++)
                    for (int y = 0; y < 5; y++)
                        for (int x = 0; x < 5; x++)
                            if (col * 8 >= Global.RegionGridX[x] && col * 8 < Global.RegionGridX[x + 1] && row * 8 >= Global.RegionGridY[y] && row * 8 < Global.RegionGridY[y + 1])
                                table[row * 128 + col] = (byte)Global.RegionGain[y, x];
            for (int address = 0; address < 8192; address += 32)
                SetRegionGainTable(address, table.Skip(address).Take(32).ToArray(), Save == 1);
        }

        /// <summary>Sets the region gain grid from the screen's calibration corners and writes the table.</summary>
        private void SetRegionTableByScreen()
        {
            SetDigitalGain(srcX, srcY);
        }
        #endregion

        #region Touch output
        /// <summary>
        /// Releases the contacts whose flag is set: one record per contact, id = flag index,
        /// status 0, at its last position, as sendSP10_PointInput writes them for touch down.
        /// </summary>
        private void sendSP10TouchUp(int touchCount, ref bool[] touchBoolIDFlag, ref byte[] bufferW, ref IntPtr OpenHIDHandle, ref Win32Api.HidCaps OpenCapabilities, ref uint NumberOfBytesWrite)
        {
            List<Point>[] ePoints = { ePoint1, ePoint2, ePoint3, ePoint4, ePoint5, ePoint6, ePoint7, ePoint8, ePoint9, ePoint10 };
            int count = 0;
            bufferW[1] = 0x01;
            bufferW[2] = 0x02;
            bufferW[3] = 0x00;
            for (int i = 0; i < 10 && count < touchCount; i++)
            {
                if (touchBoolIDFlag[i])
                {
                    PutTouchUpRecord(bufferW, count, i, ePoints[i][ePoints[i].Count - 1]);
                    count++;
                }
            }
            bufferW[4] = (byte)count;
            Win32Api.WriteFile(OpenHIDHandle, bufferW, OpenCapabilities.OutputReportByteLength, out NumberOfBytesWrite, IntPtr.Zero);
        }

        /// <summary>Releases one pen (penId 1..10) at its last point.</summary>
        private void sendPointUP(ref byte[] bufferW, ref Point lastPoint, ref IntPtr OpenHIDHandle, ref Win32Api.HidCaps OpenCapabilities, ref uint NumberOfBytesWrite, ushort penId)
        {
            bufferW[1] = 0x01;
            bufferW[2] = 0x02;
            bufferW[3] = 0x00;
            bufferW[4] = 0x01;
            PutTouchUpRecord(bufferW, 0, penId - 1, lastPoint);
            Win32Api.WriteFile(OpenHIDHandle, bufferW, OpenCapabilities.OutputReportByteLength, out NumberOfBytesWrite, IntPtr.Zero);
        }

        /// <summary>Touch record in slot (from byte 5, six bytes each): id, status 0 (touch off), X and Y scaled to 0..32768.</summary>
        private void PutTouchUpRecord(byte[] bufferW, int slot, int id, Point p)
        {
            int x = (int)(p.X * (32768f / screenWidth));
            int y = (int)(p.Y * (32768f / screenHeight));
            bufferW[5 + slot * 6] = (byte)id;
            bufferW[6 + slot * 6] = 0x00;
            bufferW[7 + slot * 6] = (byte)(x & 0xff);
            bufferW[8 + slot * 6] = (byte)((x & 0xff00) >> 8);
            bufferW[9 + slot * 6] = (byte)(y & 0xff);
            bufferW[10 + slot * 6] = (byte)((y & 0xff00) >> 8);
        }

        /// <summary>
        /// Screen quarter of a warped point, as BlendWarped takes it: 1 top left, 2 top right,
        /// 3 bottom left, 4 bottom right.
        /// </summary>
        private int PointInArea(int x, int y)
        {
            if (y < screenHeight / 2)
                return x < screenWidth / 2 ? 1 : 2;
            return x < screenWidth / 2 ? 3 : 4;
        }

        /// <summary>Number 1..10 of the RM hot key area holding the point, 0 for none.</summary>
        private int checkHotKeyPointInArea(int x, int y)
        {
            GraphicsPath[] paths = { hotkeypath, hotkeypath2, hotkeypath3, hotkeypath4, hotkeypath5, hotkeypath6, hotkeypath7, hotkeypath8, hotkeypath9, hotkeypath10 };
            for (int j = 0; j < paths.Length; j++)
            {
                if (paths[j].IsVisible(x, y))
                    return j + 1;
            }
            return 0;
        }

        /// <summary>Writes the ten RM hot key positions to HotKeys.ini, where ReadRMPositionsFromINI reads them.</summary>
        private void writeRMPositionsToINI(Point[] points)
        {
            using (TINI hotkeyini = new TINI(Path.Combine(Application.StartupPath, "HotKeys.ini")))
            {
                for (int j = 0; j < 10; j++)
                {
                    hotkeyini.setKeyValue("location", "X" + (j + 1).ToString(), points[j].X.ToString());
                    hotkeyini.setKeyValue("location", "Y" + (j + 1).ToString(), points[j].Y.ToString());
                }
                hotkeyini.setKeyValue("location", "DefaultON", ONOFFRecord.ToString());
            }
        }
        #endregion

        #region Preview and drawing
        /// <summary>Preview tooling: opens the full preview window with the camera running.</summary>
        private void button1_Click(object sender, EventArgs e)
        {
            notifyIcon1.ContextMenuStrip.Enabled = false;
            b_IsPreviewOn = true;
            UVCConnect();
            fullpreviewDialog = new FullPreviewForm();
            fullpreviewDialog.btn_fullpreview.Click += new EventHandler(this.Fullpreviewform_btn_Fullpreview_Click);
            fullpreviewDialog.FormClosed += new FormClosedEventHandler(this.FullpreviewDialog_FormClosed);
            fullpreviewDialog.Show();
        }

        /// <summary>Redraws the preview picture, whose Paint draws the mask.</summary>
        private void DrawCalibrationPoint()
        {
            pictureBox1.Refresh();
        }

        /// <summary>Marks the touched point of the mask calibration on its screen.</summary>
        private void DrawMaskCalibrationPoint(int x, int y)
        {
            float wx = 0, wy = 0;
            warper.warp(x, y, ref wx, ref wy);
            using (Graphics g = MaskCalibrationForm.CreateGraphics())
                g.FillEllipse(Brushes.Red, wx - 3, wy - 3, 6, 6);
        }

        /// <summary>Shows the first counter points on the threshold window's background, as DrawPoint does.</summary>
        private void DrawPointOnThresholdForm(Point[] pointarray, int counter)
        {
            Bitmap pointImage = new Bitmap(640, 480, PixelFormat.Format32bppArgb);
            using (Graphics graphics = Graphics.FromImage(pointImage))
            {
                graphics.Clear(Color.Black);
                for (int i = 0; i < counter; i++)
                    graphics.DrawEllipse(Pens.White, pointarray[i].X / 64f, pointarray[i].Y / 64f, 3f, 3f);
            }
            thresholdDialog.BackgroundImage = pointImage;
        }

        /// <summary>Adds the centre of one bright spot's bounding box to centerPointCeiling.</summary>
        private void sortRectPointCeiling(List<Point> p, int pointCount)
        {
            centerPointCeiling.Add(new Point((p.Min(q => q.X) + p.Max(q => q.X)) / 2, (p.Min(q => q.Y) + p.Max(q => q.Y)) / 2));
        }
        #endregion

        #region Timers
        /// <summary>
        /// MaskProcessCeiling's check before the manual mask: one camera frame with its centre point shown and
        /// one without; ImageCalibrationRedoCeiling turns the CMOS image when the point is not where the
        /// desktop mounting puts it. Then the manual mask editor opens.
        /// </summary>
        private void CeilingMaskTimer_Tick(object sender, EventArgs e)
        {
            CeilingMaskTimer.Stop();
            Thread.Sleep(1000);
            _PointBmp = CropUVCFrame();
            LoadFullShrunkImageFrongCeilingNew();
            ImageCalibrationForm.Controls.Remove(target5);
            ImageCalibrationForm.Refresh();
            Thread.Sleep(500);
            _noPointBmp = CropUVCFrame();
            _CeilingNoPointBmp = _noPointBmp.Clone(new Rectangle(512, 0, 256, 256), PixelFormat.Undefined);
            ImageCalibrationForm.Close();
            ImageCalibrationForm.Dispose();
            checkBox3.Checked = false;
            AutoModeUVC = false;
            for (int indexcheck = 0; indexcheck < AutoCalibrationPatern.GetLength(0); indexcheck++)
            {
                _noPointSource = picSizeChanged(_noPointBmp, 1);
                _PointSource = picSizeChanged(_PointBmp, 1);
                _noPointSourceCeiling = picSizeChanged(_CeilingNoPointBmp, 1);
                if (ImageCalibrationRedoCeiling(indexcheck))
                    break;
            }
            Cursor.Show();
            NewLoadMaskProcess();
        }

        /// <summary>The camera frame's top 430 rows on a 1280 x 720 bitmap, as AutoCalibrationTimer_Tick takes it.</summary>
        private Bitmap CropUVCFrame()
        {
            Bitmap crop = new Bitmap(1280, 720, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(crop))
                g.DrawImage(videoSourcePlayer.GetCurrentVideoFrame().Clone(new Rectangle(0, 0, 1280, 430), PixelFormat.Undefined), 0, 0);
            return crop;
        }

        /// <summary>
        /// Manual mask: takes one camera frame with the black "Mask" screen up and one after it is
        /// closed, and shows both merged in the installation dialog, where P1..P4 are placed. The
        /// photo mode ends, so that the next bright/dark choice sends its gain (checkBox3). A tick
        /// without a camera frame does nothing; the editor's close stops the timer.
        /// </summary>
        private void ManualMaskTimer_Tick(object sender, EventArgs e)
        {
            if (videoSourcePlayer.GetCurrentVideoFrame() == null)
                return;
            ManualMaskTimer.Stop();
            Rectangle crop = new Rectangle(0, 0, 1280, 480);
            if (videoDevice != null)
            {
                Bitmap offFrame = videoSourcePlayer.GetCurrentVideoFrame().Clone(crop, PixelFormat.Format24bppRgb);
                ImageCalibrationForm.Close();
                ImageCalibrationForm.Dispose();
                Thread.Sleep(500);
                LoadMaskImageALLSP12New(offFrame, videoSourcePlayer.GetCurrentVideoFrame().Clone(crop, PixelFormat.Format24bppRgb));
            }
            checkBox3.Checked = false;
            THStop();
            Cursor.Show();
            IntoCalibration = false;
        }

        /// <summary>The point stayed still long enough: the next report sends a right click.</summary>
        private void XP_RKey_timer_Tick(object sender, EventArgs e)
        {
            XP_RKey_timer.Stop();
            RKeyFlag = true;
        }
        #endregion
    }
}
