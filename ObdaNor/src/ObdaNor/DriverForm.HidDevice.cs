/*
 * Enumerates HID interfaces through SetupAPI. The results fill the vendor, product, version and
 * device-type lists, open a matching device handle for later commands, or list its capabilities.
 * Each list's selection handler clears the lists below it and re-runs ListForHidDevice with one
 * more field of CompareDevice filled in. Device commands run on a Worker thread that the UI thread
 * starts, spins on until it is alive, then waits on for up to CmdTimeout before stopping and
 * aborting it. WndProc restarts the application when the device path appears or disappears. Touch
 * points are drawn into a 640 by 480 preview and sent as comma-separated text through WM_COPYDATA
 * to a window found by its title.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using FENTANEX;

namespace ObdaNor
{
    public partial class DriverForm : Form
    {
        // Device path part of the device's HID interface; the HID list and the Worker look for it.
        private string USBDevicePID = "vid_1c4d&pid_0403";
        // Milliseconds a device command is given to finish.
        private int CmdTimeout = 1000;
        /// <summary>
        /// Eight mask corner points; ManualCalibrationReduceMask reads them, distorts them and
        /// sends the results to the device without changing this array.
        /// </summary>
        private Point[] MaskBuffer = new Point[8];

        // The HID lists besides VID_List and DeviceType_List, and the point and message views
        // the HID and point code writes to.
        private ComboBox PID_List = new ComboBox();
        private ComboBox SN_List = new ComboBox();
        private ListBox listBox1 = new ListBox();
        private Label labelCount = new Label();
        private PictureBox pictureBoxPointView = new PictureBox();
        private TextBox textBoxMSG = new TextBox();

        // The full-screen window of the image calibration and the mask.
        private AutoCalibrationForm ImageCalibrationForm;

        // Wires the panel's controls to their handlers and shows the panel.
        private void InitialNewUI()
        {
            NewUI.pictureTouch.MouseDown += new MouseEventHandler(this.pictureTouch_MouseDown);
            NewUI.pictureSetting.MouseDown += new MouseEventHandler(this.pictureSetting_MouseDown);
            NewUI.pictureInfo.MouseDown += new MouseEventHandler(this.pictureInfo_MouseDown);

            NewUI.labelTouchModeSelect.Click += new EventHandler(this.labelTouchModeSelect_Click);
            NewUI.labelTouchModeSelect.MouseDown += new MouseEventHandler(this.labelTouchModeSelect_MouseDown);
            NewUI.comboBoxTouchMode.SelectedIndexChanged += new EventHandler(this.comboBoxTouchMode_SelectedIndexChanged);
            NewUI.labelTouchAreaSelect.Click += new EventHandler(this.labelTouchAreaSelect_Click);
            NewUI.labelTouchAreaSelect.MouseDown += new MouseEventHandler(this.labelTouchAreaSelect_MouseDown);
            NewUI.pictureBoxTouchAreaSelect.MouseDown += new MouseEventHandler(this.pictureBoxTouchAreaSelect_MouseDown);
            NewUI.labelCalibrationSelect.Click += new EventHandler(this.labelCalibrationSelect_Click);
            NewUI.labelCalibrationSelect.MouseDown += new MouseEventHandler(this.labelCalibrationSelect_MouseDown);
            NewUI.ThresholdtrackBar.ValueChanged += new EventHandler(this.ThresholdtrackBar_ValueChanged);

            NewUI.pictureBoxInstallationBar.Click += new EventHandler(this.pictureBoxInstallationBar_Click);
            NewUI.pictureBoxInstallationBar.MouseUp += new MouseEventHandler(this.pictureBoxInstallationBar_MouseUp);
            NewUI.pictureBoxTroubleBar.Click += new EventHandler(this.pictureBoxTroubleBar_Click);
            NewUI.pictureBoxTroubleBar.MouseUp += new MouseEventHandler(this.pictureBoxTroubleBar_MouseUp);
            NewUI.pictureBoxDefaultBar.Click += new EventHandler(this.pictureBoxDefaultBar_Click);
            NewUI.pictureBoxDefaultBar.MouseUp += new MouseEventHandler(this.pictureBoxDefaultBar_MouseUp);
            NewUI.pictureBoxLanguageBar.Click += new EventHandler(this.pictureBoxLanguageBar_Click);
            NewUI.pictureBoxLanguageBar.MouseUp += new MouseEventHandler(this.pictureBoxLanguageBar_MouseUp);
            NewUI.pictureBoxAboutBar.Click += new EventHandler(this.pictureBoxAboutBar_Click);
            NewUI.pictureBoxAboutBar.MouseUp += new MouseEventHandler(this.pictureBoxAboutBar_MouseUp);
            NewUI.pictureBoxSupportBar.Click += new EventHandler(this.pictureBoxSupportBar_Click);
            NewUI.pictureBoxSupportBar.MouseUp += new MouseEventHandler(this.pictureBoxSupportBar_MouseUp);

            // The close handler is attached before Show, so the panel cannot be closed before it
            // is wired.
            NewUI.FormClosed += new FormClosedEventHandler(this.NewUI_FormClosed);
            NewUI.Show();
        }

        /// <summary>
        /// Walks every present HID interface and uses CompareDevice to decide how far to go. A zero
        /// VendorID only collects vendors, and a zero ProductID collects products. A full match
        /// either fills the device-type list, dumps capabilities (ShowDescriptor) or keeps the
        /// handle as OpenHIDHandle. nAccess and nShareMode go straight to CreateFile. ControlType 0
        /// opens with FILE_FLAG_OVERLAPPED. ControlType 1 to 3 stop at the first full match and
        /// leave that handle open.
        /// </summary>
        public void ListForHidDevice(Win32Api.HIDD_ATTRIBUTES CompareDevice, string CompareDeviceType, uint nAccess, uint nShareMode, bool ShowDeviceType, bool ShowDescriptor, byte ControlType)
        {
            bool result;
            bool matched;
            IntPtr deviceInfoSet;
            IntPtr deviceHandle = IntPtr.Zero;
            Win32Api.HidCaps capabilities = default(Win32Api.HidCaps);
            Win32Api.HIDD_ATTRIBUTES attributes = default(Win32Api.HIDD_ATTRIBUTES);
            int memberIndex = 0;
            // HID device-interface class GUID; enumeration only returns interfaces of this class.
            Guid hidGuid = new Guid("{0x4D1E55B2, 0xF16F, 0x11CF, { 0x88, 0xCB, 0x00, 0x11, 0x11, 0x00, 0x00, 0x30}}");
            // 18 is DIGCF_PRESENT | DIGCF_DEVICEINTERFACE, so only connected devices are listed,
            // as interfaces rather than device nodes.
            deviceInfoSet = Win32Api.SetupDiGetClassDevs(ref hidGuid, null, IntPtr.Zero, 18u);
            Win32Api.SP_DEVICE_INTERFACE_DATA interfaceData = default(Win32Api.SP_DEVICE_INTERFACE_DATA);
            // SetupAPI rejects the call unless cbSize holds the structure size, so it is set once
            // before the loop reuses the struct.
            interfaceData.cbSize = Marshal.SizeOf(interfaceData);
            do
            {
                // Returns false once memberIndex passes the last interface; that false value ends
                // the do-while below.
                result = Win32Api.SetupDiEnumDeviceInterfaces(deviceInfoSet, IntPtr.Zero, ref hidGuid, memberIndex, ref interfaceData);
                if (result)
                {
                    // Interfaces whose path contains neither the device string nor the fixed
                    // interface path give null here, so only this device's interfaces are opened.
                    string devicePath = GetDevicePath(deviceInfoSet, ref interfaceData, USBDevicePID);
                    uint flags = 0u;
                    if (ControlType == 0)
                    {
                        // 0x40000000 is FILE_FLAG_OVERLAPPED; the other ControlType values open
                        // the handle for blocking I/O.
                        flags = 0x40000000u;
                    }
                    // Creation disposition 3 is OPEN_EXISTING, so an existing interface is opened
                    // and never created.
                    deviceHandle = Win32Api.CreateFile(devicePath, nAccess, nShareMode, IntPtr.Zero, 3u, flags, IntPtr.Zero);
                    // CreateFile signals failure with INVALID_HANDLE_VALUE, which is -1 as an
                    // integer.
                    if (deviceHandle.ToInt32() != -1)
                    {
                        // HidD_GetAttributes requires Size to be set before the call.
                        attributes.Size = (ushort)Marshal.SizeOf(attributes);
                        result = Win32Api.HidD_GetAttributes(deviceHandle, out attributes);
                        // Runs before the result check so the VID, PID and version lists are
                        // filled even for devices that do not fully match.
                        matched = ShowHIDAttributes(CompareDevice, attributes, ShowDeviceType);
                        if (result && matched)
                        {
                            // Asks the HID driver to buffer up to 256 input reports for this
                            // handle.
                            Win32Api.HidD_SetNumInputBuffers(deviceHandle, 256);
                            GetDeviceCapabilities(deviceHandle, ref capabilities);
                            // For example, UsagePage 1 and Usage 2 give "Usage Page: 0x01 Usage:
                            // 0x02(Mosue)". CompareDeviceType must equal this exact text for a
                            // match.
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
                            // Device types are only listed on read-only enumeration passes
                            // (nAccess 0), and never when the capabilities are being dumped.
                            if (!ShowDescriptor && nAccess == 0u)
                            {
                                DeviceType_List.Items.Add(deviceType);
                            }
                            if (attributes.VendorID == CompareDevice.VendorID && attributes.ProductID == CompareDevice.ProductID && CompareDeviceType == deviceType)
                            {
                                if (ShowDescriptor)
                                {
                                    ShowHIDDescriptrData(deviceHandle, capabilities);
                                    // Setting result to false ends the loop after this device, so
                                    // only the first matching device is dumped.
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
                                            // The info set is freed before the early return; the
                                            // kept handle is not closed and stays in
                                            // OpenHIDHandle.
                                            Win32Api.SetupDiDestroyDeviceInfoList(deviceInfoSet);
                                            return;
                                    }
                                }
                            }
                        }
                        // Handles of devices that did not match, or that were only listed or
                        // dumped, are closed before the next interface.
                        Win32Api.CloseHandle(deviceHandle);
                    }
                }
                memberIndex++;
            } while (result);
            Win32Api.SetupDiDestroyDeviceInfoList(deviceInfoSet);
        }

        /// <summary>
        /// Uses the usual two-call SetupAPI pattern. The first call with no buffer only reports
        /// requiredSize and fails by design; the second fills detailData. It returns the device
        /// path only when that path contains USBDevicePIDType or the fixed interface path, and
        /// returns null otherwise.
        /// </summary>
        private static string GetDevicePath(IntPtr hInfoSet, ref Win32Api.SP_DEVICE_INTERFACE_DATA oInterface, string USBDevicePIDType)
        {
            int requiredSize = 0;
            if (!Win32Api.SetupDiGetDeviceInterfaceDetail(hInfoSet, ref oInterface, IntPtr.Zero, 0, ref requiredSize, IntPtr.Zero))
            {
                Win32Api.DeviceInterfaceDetailData detailData = default(Win32Api.DeviceInterfaceDetailData);
                GetOsInfo osInfo = new GetOsInfo();
                // cbSize of the detail structure depends on pointer size: 8 on 64-bit and 5 on
                // 32-bit. A wrong value makes the second call fail.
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
                    // A path that does not contain the PID string can still match this fixed
                    // interface-one path of the same device.
                    if (detailData.DevicePath.Contains("hid#vid_1c4d&pid_0403&mi_01"))
                    {
                        return detailData.DevicePath;
                    }
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds the found device's field to the list one level below the first zero field of
        /// CompareDevice. A zero VendorID lists the vendor. A matching vendor with a zero ProductID
        /// lists the product. A matching vendor and product list the version, unless ShowDeviceType
        /// is set. Remove before Add keeps each value once, moved to the end. Only a nonzero VID
        /// and PID that both match return true.
        /// </summary>
        private bool ShowHIDAttributes(Win32Api.HIDD_ATTRIBUTES CompareDevice, Win32Api.HIDD_ATTRIBUTES FindDevice, bool ShowDeviceType)
        {
            if (CompareDevice.VendorID == 0)
            {
                // Formats as four lowercase hex digits with a 0x prefix, for example 7245 becomes
                // "0x1c4d". The Change_ handlers strip the two-character prefix again.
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

        /// <summary>
        /// Reads the device's top-level usage and report sizes. HidP_GetCaps needs the preparsed
        /// data, which is freed right after the call.
        /// </summary>
        private void GetDeviceCapabilities(IntPtr DeviceHandle, ref Win32Api.HidCaps Capabilities)
        {
            IntPtr preparsedData = IntPtr.Zero;
            Win32Api.HidD_GetPreparsedData(DeviceHandle, ref preparsedData);
            Win32Api.HidP_GetCaps(preparsedData, out Capabilities);
            Win32Api.HidD_FreePreparsedData(ref preparsedData);
        }

        /// <summary>
        /// Appends the report lengths and counts from ReturnCapabilities to listBox1.
        /// ReturnHIDHandle is not read.
        /// </summary>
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

        /// <summary>
        /// Reacts to a new vendor: clears products and versions, sets only VendorID, and
        /// re-enumerates so ShowHIDAttributes refills PID_List.
        /// </summary>
        private void Change_VID(object sender, EventArgs e)
        {
            PID_List.Items.Clear();
            SN_List.Items.Clear();
            // Substring(2) drops the "0x" prefix before the hex parse; for example "0x1c4d"
            // becomes 0x1C4D. Empty or non-hex text throws here.
            CompareDevice.VendorID = Convert.ToUInt16(VID_List.Text.Substring(2), 16);
            CompareDevice.ProductID = 0;
            CompareDevice.VersionNumber = 0;
            ListForHidDevice(CompareDevice, DeviceType_List.Text, 0u, 3u, false, false, 0);
            if (VID_List.Items.Count > 0)
            {
                PID_List.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Reacts to a new product: clears versions and device types, then re-enumerates with VID
        /// and PID set so SN_List and DeviceType_List are refilled.
        /// </summary>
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

        /// <summary>
        /// Reacts to a new version. With all three fields set and ShowDeviceType true, enumeration
        /// lists only device types and does not add to SN_List.
        /// </summary>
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

        /// <summary>
        /// Dumps the capabilities of the first device that matches CompareDevice and the selected
        /// device type into listBox1.
        /// </summary>
        private void Change_Description(object sender, EventArgs e)
        {
            listBox1.Items.Clear();
            ListForHidDevice(CompareDevice, DeviceType_List.Text, 0u, 3u, true, true, 0);
        }

		/// <summary>
		/// Classifies the primary screen as width over height times 100, truncated to an integer.
		/// For example 1920x1080 gives 177.7, which becomes 177 and maps to "16:9", and 1280x1024
		/// gives 125, which is "5:4". Any ratio not listed returns "others".
		/// </summary>
		private string CheckAspectRatio()
		{
			string R = ((int)((float)Screen.PrimaryScreen.Bounds.Width / (float)Screen.PrimaryScreen.Bounds.Height * 100f)).ToString("G");
			string Aspect = null;
			string text;
			if ((text = R) != null)
			{
				if (text == "133")
				{
					Aspect = "4:3";
					return Aspect;
				}
				if (text == "160")
				{
					Aspect = "16:10";
					return Aspect;
				}
				if (text == "177")
				{
					Aspect = "16:9";
					return Aspect;
				}
				if (text == "125")
				{
					Aspect = "5:4";
					return Aspect;
				}
			}
			Aspect = "others";
			return Aspect;
		}

        /// <summary>
        /// Hides and disposes the tray icon, closes Program.Run, stops the read/write thread and
        /// restarts the application. The current process is then killed so only the new instance
        /// keeps running.
        /// </summary>
        private void btn_reload_Click(object sender, EventArgs e)
        {
            try
            {

                if (notifyIcon1.Icon != null)
                {
                    notifyIcon1.Visible = false;
                    notifyIcon1.Icon.Dispose();

                }

                Program.Run.Close();

                //Stop thread.
                Read_Write_Thread.Abort();

                Application.Restart();

                System.Diagnostics.Process process = System.Diagnostics.Process.GetCurrentProcess();
                process.Kill();
            }
            catch (System.Exception ex)
            {
                if (notifyIcon1.Icon != null)
                {
                    notifyIcon1.Visible = false;
                    notifyIcon1.Icon.Dispose();

                }

                Program.Run.Close();

                Application.Restart();

                System.Diagnostics.Process process = System.Diagnostics.Process.GetCurrentProcess();
                process.Kill();
            }
        }

		// 全局钩子消息处理
		protected override void WndProc(ref Message m)
		{
			// The base handler runs first, so the form's normal message handling is done before
			// device changes are checked.
			base.WndProc(ref m);
			// 537 is WM_DEVICECHANGE; WParam carries the kind of change.
			if (m.Msg == 537)
			{
				switch (m.WParam.ToInt32())
				{
					// These device-change codes are passed over; only code 7 below leads to any
					// action.
					case 0x0017:
					case 0x8000:
					case 0x8001:
					case 0x8002:
					case 0x8003:
					case 0x8004:
						break;
					// Code 7 reports that the device set changed. The HID list is re-scanned for
					// USBDevicePID, and the application restarts whenever the device appears while
					// marked off, or is no longer found.
					case 7:
						try
						{
							List<HIDInfo> returnedValue = HIDBrowse.Browse();
							int indexjo = 0;
							bool flagjo = false;
							foreach (HIDInfo t in returnedValue)
							{
								indexjo++;
								// Stops at the first HID whose path contains the device string;
								// indexjo then holds that entry's index.
								if (t.Path.Contains(USBDevicePID))
								{
									indexjo--;
									flagjo = true;
									break;
								}
							}
							if ((returnedValue.Count > 0) && (flagjo != false))
							{
								// b_IsDeviceOn is set before restarting, so repeated change
								// messages for the same connection restart only once.
								if (!b_IsDeviceOn)
								{
									if (!b_IsDeviceOn)
									{
										notifyIcon1.Visible = false;
										notifyIcon1.Icon.Dispose();
										b_IsDeviceOn = true;
										btn_reload_Click(null, null);
									}
								}
							}
							else
							{
								// On disconnect the tray icon is swapped for the embedded
								// Disconnect.ico resource, and the read/write thread is aborted if
								// it is still running.
								b_IsDeviceOn = false;
								notifyIcon1.Icon.Dispose();
								notifyIcon1.Icon = new System.Drawing.Icon(this.GetType(), "Disconnect.ico");

								if (Read_Write_Thread.IsAlive)
								{
									Read_Write_Thread.Abort();
								}
								btn_reload_Click(null, null);
							}
						}
						catch (System.Exception)
						{
						}
						break;
				}
			}
			switch (m.Msg)
			{
				// Both of these messages start click_timer. MouseorPoint records which button was
				// pressed, false for left and true for right.
				case 32785://left mouse down
					MouseorPoint = false;
					click_timer.Enabled = true;
					click_timer.Start();
					break;

				case 32786://right mouse down
					MouseorPoint = true;
					click_timer.Enabled = true;
					click_timer.Start();
					break;
			}
		}

		/// <summary>
		/// Sends calibration data on a Worker thread. It waits a fixed CmdTimeout (1000 ms) instead
		/// of polling, then reads the worker's value, stops the worker if it is still running, and
		/// aborts the thread. The OK message is shown whatever RequestValue returns.
		/// </summary>
		public void SetDriverLessCalibrationData(byte calibrationpoins, byte edgepercent, float[] PointsX, float[] PointsY, bool RunLensCorrection)
		{
			Worker worker = new Worker(this.USBDevicePID, calibrationpoins, edgepercent, PointsX, PointsY, RunLensCorrection);
			Thread thread = new Thread(new ThreadStart(worker.DoSetDriverLessCalibrationData));
			thread.Start();
			// Spins until the thread has actually started, so the sleep below times the running
			// command.
			while (!thread.IsAlive)
			{
			}
			Thread.Sleep(this.CmdTimeout);
			worker.RequestValue();
			this.textBoxMSG.Text = " SetDriverLessCalibrationData >> OK";
			if (thread.IsAlive)
			{
				worker.RequestStop();
			}
			thread.Abort();
		}

        /// <summary>
        /// Moves each of the eight MaskBuffer points through DistortionCorrection on a 10240 by
        /// 7680 range at 5 percent (nPercentageX is negated) and truncates the results to int. It
        /// then sends the points with the mask checkbox state on a Worker thread and waits for
        /// completion.
        /// </summary>
        private void ManualCalibrationReduceMask()
        {
            int nPercentageX = -5;
            float fDistortionX = 0;
            float fDistortionY = 0;
            Point[] pMaskBuffer = new Point[8];
            int i = 0;
            for (i = 0; i < 8; i++)
            {
                DistortionCorrection(10240, 7680, 0, 0, MaskBuffer[i].X, MaskBuffer[i].Y, -nPercentageX, ref fDistortionX, ref fDistortionY);
                pMaskBuffer[i].X = (int)fDistortionX;
                pMaskBuffer[i].Y = (int)fDistortionY;
            }
         
            Worker workerObject = new Worker(this.USBDevicePID, checkBoxMask.Checked, pMaskBuffer);
            Thread workerThread = new Thread(workerObject.DoSetMaskWork);

            workerThread.Start();
            while (!workerThread.IsAlive) ;
            byte _cmdStatus = 0;
            int nCnt = 0;

            // Polls until the worker reports 0xFF. Each poll sleeps at least 1 ms, so after more
            // than CmdTimeout polls (about one second or more) the worker is asked to stop.
            while (_cmdStatus != 0xff)
            {
                _cmdStatus = workerObject.RequestWait();// poll until finished
                Thread.Sleep(1);
                nCnt++;
                if (nCnt > CmdTimeout)
                {
                    workerObject.RequestStop();
                    break;
                }
            }

            // pMaskBuffer is passed by reference, so the worker can write mask points into it
            // before the thread is aborted.
            workerObject.RequestMask(ref pMaskBuffer);
            workerThread.Abort();
        }

        /// <summary>
        /// Does nothing when no vendor is listed. Otherwise it selects the first vendor, opens the
        /// matching device for read/write with ControlType 1 (blocking handle kept open) and sends
        /// the region-gain state on a Worker thread.
        /// </summary>
        private void checkBoxRegionGain_CheckedChanged(object sender, EventArgs e)
        {
            if (VID_List.Items.Count > 0)
            {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, GENERIC_WRITE | GENERIC_READ, 3, false, false, 1);

                Worker workerObject = new Worker(USBDevicePID, checkBoxRegionGain.Checked);
                Thread workerThread = new Thread(workerObject.DoRegionGainWork);

                // Start the thread.
                workerThread.Start();

                // Loop until worker thread activates.
                while (!workerThread.IsAlive) { }
                int TimeoutCnt = 0;
                byte statusWait = 0;
                // Same wait as the mask command: 0xFF from RequestWait means finished, otherwise
                // give up after more than CmdTimeout 1 ms polls.
                while (statusWait != 0xFF)
                {
                    statusWait = workerObject.RequestWait();
                    Thread.Sleep(1);
                    TimeoutCnt++;
                    if (TimeoutCnt > CmdTimeout) { workerObject.RequestStop(); break; }
                }

                textBoxMSG.Text = "Region Gain >> :" + workerObject.RequestValue();
                workerThread.Abort();
            }
        }

        /// <summary>
        /// Redraws the preview from scratch each call: a black 640x480 bitmap with a small white
        /// circle for each of the first counter points. counter must not exceed pointarray's
        /// length.
        /// </summary>
        public void DrawPoint(Point[] pointarray, int counter)
        {
            Pen pointPen = new Pen(Brushes.White, 2f);
            Bitmap pointImage = new Bitmap(640, 480, PixelFormat.Format32bppArgb);
            Graphics graphics = Graphics.FromImage(pointImage);
            graphics.Clear(Color.Black);
            labelCount.Text = counter.ToString();
            for (int i = 0; i < counter; i++)
            {
                // Coordinates are divided by 64 in unsigned integer math; for example X 10240
                // becomes 160. A negative coordinate makes Convert.ToUInt32 throw
                // OverflowException.
                graphics.DrawEllipse(pointPen, (float)(Convert.ToUInt32(pointarray[i].X) / 64u), (float)(Convert.ToUInt32(pointarray[i].Y) / 64u), 3f, 3f);
            }
            pictureBoxPointView.Image = pointImage;
            pictureBoxPointView.Refresh();
        }

        /// <summary>
        /// Sends one point as ANSI text "1,x,y" to the window titled "Dual Pen White Board". For
        /// example Point(100,200) gives "1,100,200" with cbData 9. The leading digit is the point
        /// count.
        /// </summary>
        public void SendLightPoint(Point Newpoint)

        {

            string str = "1," + Newpoint.X.ToString() + "," + Newpoint.Y.ToString();

            // The text is copied to unmanaged memory so lpData can point at it; the memory is
            // freed after SendMessage returns.
            IntPtr ptrText = Marshal.StringToHGlobalAnsi(str);



            IntPtr hWind = FindWindow(null, "Dual Pen White Board");

            COPYDATASTRUCT cds;

            cds.dwData = IntPtr.Zero;

            // cbData is the character count, which equals the ANSI byte count here because the
            // text holds only digits, minus signs and commas; no terminating null is included.
            cds.cbData = str.Length;

            cds.lpData = ptrText;



            // 0x4A is WM_COPYDATA. SendMessage blocks until the target window has handled the
            // message, which is why the buffer can be freed right after.
            Win32Api.SendMessage(hWind, 0x4a, 0, ref cds);

            Marshal.FreeHGlobal(ptrText);



        }

        /// <summary>
        /// Same as SendLightPoint but with count 2 and two x,y pairs in order.
        /// </summary>
        public void SendDualLightPoint(Point Newpoint, Point Newpoint2)

        {

            string str = "2," + Newpoint.X.ToString() + "," + Newpoint.Y.ToString() + "," + Newpoint2.X.ToString() + "," + Newpoint2.Y.ToString();

            IntPtr ptrText = Marshal.StringToHGlobalAnsi(str);



            IntPtr hWind = FindWindow(null, "Dual Pen White Board");

            COPYDATASTRUCT cds;

            cds.dwData = IntPtr.Zero;

            cds.cbData = str.Length;

            cds.lpData = ptrText;



            Win32Api.SendMessage(hWind, 0x4a, 0, ref cds);

            Marshal.FreeHGlobal(ptrText);



        }

        /// <summary>
        /// Same as SendLightPoint but with count 3 and three x,y pairs in order.
        /// </summary>
        public void SendLightThreePoint(Point Newpoint , Point Newpoint2, Point Newpoint3)

        {

            string str = "3," + Newpoint.X.ToString() + "," + Newpoint.Y.ToString() + "," + Newpoint2.X.ToString() + "," + Newpoint2.Y.ToString() + "," + Newpoint3.X.ToString() + "," + Newpoint3.Y.ToString();



            IntPtr ptrText = Marshal.StringToHGlobalAnsi(str);



            IntPtr hWind = FindWindow(null, "Dual Pen White Board");

            COPYDATASTRUCT cds;

            cds.dwData = IntPtr.Zero;

            cds.cbData = str.Length;

            cds.lpData = ptrText;



            Win32Api.SendMessage(hWind, 0x4a, 0, ref cds);

            Marshal.FreeHGlobal(ptrText);



        }

        /// <summary>
        /// Same as SendLightPoint but with count 4 and four x,y pairs in order.
        /// </summary>
        public void SendLightFourPoint(Point Newpoint, Point Newpoint2, Point Newpoint3, Point Newpoint4)

        {

            string str = "4," + Newpoint.X.ToString() + "," + Newpoint.Y.ToString() + "," + Newpoint2.X.ToString() + "," + Newpoint2.Y.ToString() + "," + Newpoint3.X.ToString() + "," + Newpoint3.Y.ToString() + "," + Newpoint4.X.ToString() + "," + Newpoint4.Y.ToString();



            IntPtr ptrText = Marshal.StringToHGlobalAnsi(str);



            IntPtr hWind = FindWindow(null, "Dual Pen White Board");

            COPYDATASTRUCT cds;

            cds.dwData = IntPtr.Zero;

            cds.cbData = str.Length;

            cds.lpData = ptrText;



            Win32Api.SendMessage(hWind, 0x4a, 0, ref cds);

            Marshal.FreeHGlobal(ptrText);



        }

        /// <summary>
        /// Same as SendLightPoint but with count 5 and five x,y pairs in order; every sender builds
        /// a fresh buffer and finds the window again on each call.
        /// </summary>
        public void SendLightFivePoint(Point Newpoint, Point Newpoint2, Point Newpoint3, Point Newpoint4 , Point Newpoint5)

        {

            string str = "5," + Newpoint.X.ToString() + "," + Newpoint.Y.ToString() + "," + Newpoint2.X.ToString() + "," + Newpoint2.Y.ToString() + "," + Newpoint3.X.ToString() + "," + Newpoint3.Y.ToString() + "," + Newpoint4.X.ToString() + "," + Newpoint4.Y.ToString() + "," + Newpoint5.X.ToString() + "," + Newpoint5.Y.ToString();



            IntPtr ptrText = Marshal.StringToHGlobalAnsi(str);



            IntPtr hWind = FindWindow(null, "Dual Pen White Board");

            COPYDATASTRUCT cds;

            cds.dwData = IntPtr.Zero;

            cds.cbData = str.Length;

            cds.lpData = ptrText;



            Win32Api.SendMessage(hWind, 0x4a, 0, ref cds);

            Marshal.FreeHGlobal(ptrText);



        }

        public partial class Worker
        {
			/// <summary>
			/// Builds a worker for the mask command from the device path string, the mask on/off
			/// flag and the eight mask points. It keeps a reference to the Mask array, not a copy,
			/// so the worker and the caller see the same points.
			/// </summary>
			public Worker(string id, bool flag, Point[] Mask) { this.DeviceId = id; this.ONOFF = flag; this.m_Mask = Mask; }
        }
    }
}
