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
                NewTest.buttonUPP.Enabled = false;
                NewTest.groupBox1.Location = new Point(Math.Abs(CheckPointPos[3].X - CheckPointPos[0].X) / 2, Math.Abs(CheckPointPos[1].Y - CheckPointPos[0].Y) / 2);
                NewTest.WindowState = FormWindowState.Maximized;
                NewTest.radioButtonM.Checked = true;
                NewTest.pictureBG.Size = new Size(NewTest.Width, NewTest.Height);
                return;
            }
            MessageBox.Show("This function is only supported on the 1920x1080 screen. ");
            NewTest.Close();
        }

        private void buttonNextP_Click(object sender, EventArgs e)
        {
        }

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
            Maxdelta = deltaX >= deltaY ? deltaX : deltaY;
            deltarecord[pindex] = Maxdelta;
            NewTest.pictureBG.Refresh();
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            string record = null;
            for (int i = 0; i < 15; i++)
            {
                record = record + deltarecord[i].ToString() + "\t";
            }
            MessageBox.Show("請開啟專屬表格後,選擇表格[A]欄位貼上(Ctrl+V)", "數據已複製到剪貼簿");
            Clipboard.SetData(DataFormats.StringFormat, record);
        }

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

        private void buttonDT_Click(object sender, EventArgs e)
        {
            StartKiller3(800);
            UserProcessBoxWait("Anto Info.", ProcessStr, OKStr, CancelStr, false, Language);
            radioFrontDesktop_CheckedChanged(null, null);
            CMOSProjectorMode = GetCMOSMode();
            btn_reload_Click(null, null);
        }

        private void buttonCL_Click(object sender, EventArgs e)
        {
            StartKiller3(800);
            UserProcessBoxWait("Anto Info.", ProcessStr, OKStr, CancelStr, false, Language);
            radioFrontCeiling_CheckedChanged(null, null);
            CMOSProjectorMode = GetCMOSMode();
            btn_reload_Click(null, null);
        }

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

        public void DrawPoint(Point[] pointarray, int counter)
        {
            Pen pointPen = new Pen(Brushes.White, 2f);
            Bitmap pointImage = new Bitmap(640, 480, PixelFormat.Format32bppArgb);
            Graphics graphics = Graphics.FromImage(pointImage);
            graphics.Clear(Color.Black);
            labelCount.Text = counter.ToString();
            for (int i = 0; i < counter; i++)
            {
                graphics.DrawEllipse(pointPen, (float)(Convert.ToUInt32(pointarray[i].X) / 64u), (float)(Convert.ToUInt32(pointarray[i].Y) / 64u), 3f, 3f);
            }
            pictureBoxPointView.Image = pointImage;
            pictureBoxPointView.Refresh();
        }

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
                    this.BeginInvoke(update, new object[] { response[3], response[5], response[6] });
                }
            }
        }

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

        public void TitleUpdate2(byte value, byte value2, byte value3)
        {
            textBoxMSG.Text = value.ToString() + "-" + value2.ToString() + "-" + value3.ToString();
        }

        public void TitleUpdate3(Bitmap value)
        {
            pictureBox1.Image = value;
        }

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
                        while (packet < 69)
                        {
                            device.Read(response);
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

                    BitmapData bitmapData = preview.LockBits(new Rectangle(0, 0, preview.Width, preview.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                    byte* pixel = (byte*)bitmapData.Scan0;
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
                long seconds = (endTime.Ticks - startTime.Ticks) / 10000000L;
                MessageBox.Show(seconds.ToString() + "." + ((endTime.Ticks - startTime.Ticks) % 10000000L).ToString() + " Sec 花費時間");
            }
            catch (Exception)
            {
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
        }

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
            if (LE)
            {
                labelTouchMode.Enabled = comboBoxS2.Enabled = false;
            }
        }

        private void EnableConnectionControls(bool enable)
        {
            devicesCombo.Enabled = enable;
            videoResolutionsCombo.Enabled = enable;
            snapshotResolutionsCombo.Enabled = enable;
            connectButton.Enabled = enable;
            disconnectButton.Enabled = !enable;
        }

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

        private void Change_VID(object sender, EventArgs e)
        {
            PID_List.Items.Clear();
            SN_List.Items.Clear();
            CompareDevice.VendorID = Convert.ToUInt16(VID_List.Text.Substring(2), 16);
            CompareDevice.ProductID = 0;
            CompareDevice.VersionNumber = 0;
            ListForHidDevice(CompareDevice, DeviceType_List.Text, 0u, 3u, false, false, 0);
            if (VID_List.Items.Count > 0)
            {
                PID_List.SelectedIndex = 0;
            }
        }

        private void Change_PID(object sender, EventArgs e)
        {
            SN_List.Items.Clear();
            DeviceType_List.Items.Clear();
            CompareDevice.VendorID = Convert.ToUInt16(VID_List.Text.Substring(2), 16);
            CompareDevice.ProductID = Convert.ToUInt16(PID_List.Text.Substring(2), 16);
            CompareDevice.VersionNumber = 0;
            ListForHidDevice(CompareDevice, DeviceType_List.Text, 0u, 3u, false, false, 0);
            if (PID_List.Items.Count > 0)
            {
                SN_List.SelectedIndex = 0;
            }
        }

        private void change_SN(object sender, EventArgs e)
        {
            DeviceType_List.Items.Clear();
            CompareDevice.VendorID = Convert.ToUInt16(VID_List.Text.Substring(2), 16);
            CompareDevice.ProductID = Convert.ToUInt16(PID_List.Text.Substring(2), 16);
            CompareDevice.VersionNumber = Convert.ToUInt16(SN_List.Text.Substring(2), 16);
            ListForHidDevice(CompareDevice, DeviceType_List.Text, 0u, 3u, true, false, 0);
            if (SN_List.Items.Count > 0)
            {
                DeviceType_List.SelectedIndex = 0;
            }
        }

        private void Change_Description(object sender, EventArgs e)
        {
            listBox1.Items.Clear();
            ListForHidDevice(CompareDevice, DeviceType_List.Text, 0u, 3u, true, true, 0);
        }

        public void ListForHidDevice(Win32Api.HIDD_ATTRIBUTES CompareDevice, string CompareDeviceType, uint nAccess, uint nShareMode, bool ShowDeviceType, bool ShowDescriptor, byte ControlType)
        {
            bool result;
            bool matched;
            IntPtr deviceInfoSet;
            IntPtr deviceHandle = IntPtr.Zero;
            Win32Api.HidCaps capabilities = default(Win32Api.HidCaps);
            Win32Api.HIDD_ATTRIBUTES attributes = default(Win32Api.HIDD_ATTRIBUTES);
            int memberIndex = 0;
            Guid hidGuid = new Guid("{0x4D1E55B2, 0xF16F, 0x11CF, { 0x88, 0xCB, 0x00, 0x11, 0x11, 0x00, 0x00, 0x30}}");
            deviceInfoSet = Win32Api.SetupDiGetClassDevs(ref hidGuid, null, IntPtr.Zero, 18u);
            Win32Api.SP_DEVICE_INTERFACE_DATA interfaceData = default(Win32Api.SP_DEVICE_INTERFACE_DATA);
            interfaceData.cbSize = Marshal.SizeOf(interfaceData);
            do
            {
                result = Win32Api.SetupDiEnumDeviceInterfaces(deviceInfoSet, IntPtr.Zero, ref hidGuid, memberIndex, ref interfaceData);
                if (result)
                {
                    string devicePath = GetDevicePath(deviceInfoSet, ref interfaceData, USBDevicePID);
                    uint flags = 0u;
                    if (ControlType == 0)
                    {
                        flags = 0x40000000u;
                    }
                    deviceHandle = Win32Api.CreateFile(devicePath, nAccess, nShareMode, IntPtr.Zero, 3u, flags, IntPtr.Zero);
                    if (deviceHandle.ToInt32() != -1)
                    {
                        attributes.Size = (ushort)Marshal.SizeOf(attributes);
                        result = Win32Api.HidD_GetAttributes(deviceHandle, out attributes);
                        matched = ShowHIDAttributes(CompareDevice, attributes, ShowDeviceType);
                        if (result && matched)
                        {
                            Win32Api.HidD_SetNumInputBuffers(deviceHandle, 256);
                            GetDeviceCapabilities(deviceHandle, ref capabilities);
                            string deviceType = string.Format("Usage Page: 0x{0:x2}", capabilities.UsagePage) + " " + string.Format("Usage: 0x{0:x2}", capabilities.Usage);
                            if (capabilities.UsagePage == 1)
                            {
                                if (capabilities.Usage == 2)
                                {
                                    deviceType += "(Mosue)";
                                }
                                else if (capabilities.Usage == 6)
                                {
                                    deviceType += "(Keyboard)";
                                }
                                else if (capabilities.Usage == 4)
                                {
                                    deviceType += "(Joystick)";
                                }
                            }
                            if (!ShowDescriptor && nAccess == 0u)
                            {
                                DeviceType_List.Items.Add(deviceType);
                            }
                            if (attributes.VendorID == CompareDevice.VendorID && attributes.ProductID == CompareDevice.ProductID && CompareDeviceType == deviceType)
                            {
                                if (ShowDescriptor)
                                {
                                    ShowHIDDescriptrData(deviceHandle, capabilities);
                                    result = false;
                                }
                                else if (!ShowDeviceType && attributes.VersionNumber == CompareDevice.VersionNumber)
                                {
                                    OpenHIDHandle = deviceHandle;
                                    OpenCapabilities = capabilities;
                                    switch (ControlType)
                                    {
                                        case 1:
                                        case 2:
                                        case 3:
                                            Win32Api.SetupDiDestroyDeviceInfoList(deviceInfoSet);
                                            return;
                                    }
                                }
                            }
                        }
                        Win32Api.CloseHandle(deviceHandle);
                    }
                }
                memberIndex++;
            } while (result);
            Win32Api.SetupDiDestroyDeviceInfoList(deviceInfoSet);
        }

        private static string GetDevicePath(IntPtr hInfoSet, ref Win32Api.SP_DEVICE_INTERFACE_DATA oInterface, string USBDevicePIDType)
        {
            int requiredSize = 0;
            if (!Win32Api.SetupDiGetDeviceInterfaceDetail(hInfoSet, ref oInterface, IntPtr.Zero, 0, ref requiredSize, IntPtr.Zero))
            {
                Win32Api.DeviceInterfaceDetailData detailData = default(Win32Api.DeviceInterfaceDetailData);
                GetOsInfo osInfo = new GetOsInfo();
                if (osInfo.getOSArchitectureLegacy() == 64)
                {
                    detailData.Size = 8;
                }
                else
                {
                    detailData.Size = 5;
                }
                if (Win32Api.SetupDiGetDeviceInterfaceDetail(hInfoSet, ref oInterface, ref detailData, requiredSize, ref requiredSize, IntPtr.Zero))
                {
                    if (detailData.DevicePath.Contains(USBDevicePIDType))
                    {
                        return detailData.DevicePath;
                    }
                    if (detailData.DevicePath.Contains("hid#vid_1c4d&pid_0403&mi_01"))
                    {
                        return detailData.DevicePath;
                    }
                    return null;
                }
            }
            return null;
        }

        private bool ShowHIDAttributes(Win32Api.HIDD_ATTRIBUTES CompareDevice, Win32Api.HIDD_ATTRIBUTES FindDevice, bool ShowDeviceType)
        {
            if (CompareDevice.VendorID == 0)
            {
                VID_List.Items.Remove(string.Format("0x{0:x4}", FindDevice.VendorID));
                VID_List.Items.Add(string.Format("0x{0:x4}", FindDevice.VendorID));
            }
            else if (CompareDevice.VendorID == FindDevice.VendorID)
            {
                if (CompareDevice.ProductID == 0)
                {
                    PID_List.Items.Remove(string.Format("0x{0:x4}", FindDevice.ProductID));
                    PID_List.Items.Add(string.Format("0x{0:x4}", FindDevice.ProductID));
                }
                else if (CompareDevice.ProductID == FindDevice.ProductID)
                {
                    if (!ShowDeviceType)
                    {
                        SN_List.Items.Remove(string.Format("0x{0:x4}", FindDevice.VersionNumber));
                        SN_List.Items.Add(string.Format("0x{0:x4}", FindDevice.VersionNumber));
                    }
                    return true;
                }
            }
            return false;
        }

        private void GetDeviceCapabilities(IntPtr DeviceHandle, ref Win32Api.HidCaps Capabilities)
        {
            IntPtr preparsedData = IntPtr.Zero;
            Win32Api.HidD_GetPreparsedData(DeviceHandle, ref preparsedData);
            Win32Api.HidP_GetCaps(preparsedData, out Capabilities);
            Win32Api.HidD_FreePreparsedData(ref preparsedData);
        }

        private void ShowHIDDescriptrData(IntPtr ReturnHIDHandle, Win32Api.HidCaps ReturnCapabilities)
        {
            listBox1.Items.Add("HID Capabilities:");
            listBox1.Items.Add("  Number of collection nodes:" + ReturnCapabilities.NumberLinkCollectionNodes.ToString());
            listBox1.Items.Add("");
            listBox1.Items.Add("  Input:");
            listBox1.Items.Add("     Input report byte length:" + ReturnCapabilities.InputReportByteLength.ToString());
            listBox1.Items.Add("     Then maximum indices of inpute data :" + ReturnCapabilities.NumberInputDataIndices.ToString());
            listBox1.Items.Add("     The Number of input caps :" + ReturnCapabilities.NumberInputValueCaps.ToString());
            listBox1.Items.Add("");
            listBox1.Items.Add("  Output:");
            listBox1.Items.Add("     Output report byte length:" + ReturnCapabilities.OutputReportByteLength.ToString());
            listBox1.Items.Add("     Then maximum indices of output data :" + ReturnCapabilities.NumberOutputDataIndices.ToString());
            listBox1.Items.Add("     The Number of output caps :" + ReturnCapabilities.NumberOutputValueCaps.ToString());
            listBox1.Items.Add("");
            listBox1.Items.Add("  Feature:");
            listBox1.Items.Add("     Feature report byte length:" + ReturnCapabilities.FeatureReportByteLength.ToString());
            listBox1.Items.Add("     Then maximum indices of feature data :" + ReturnCapabilities.NumberFeatureDataIndices.ToString());
            listBox1.Items.Add("     The Number of feature caps :" + ReturnCapabilities.NumberFeatureValueCaps.ToString());
        }

        private void numeric_TH_ValueChanged(object sender, EventArgs e)
        {
            if (VID_List.Items.Count > 0)
            {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, 3221225472u, 3u, false, false, 1);
                Worker worker = new Worker(OpenHIDHandle, (byte)numeric_TH.Value);
                Thread workerThread = new Thread(new ThreadStart(worker.DoSetTHWork));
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
                textBoxMSG.Text = "Threshold >> TH :" + worker.RequestValue().ToString();
                workerThread.Abort();
            }
        }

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
