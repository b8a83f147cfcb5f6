/*
 * Partial MainForm code that queries a USB touch device and the host system, and lays out the user
 * settings panel. The firmware version and touch/mouse mode queries each start a Worker on its own
 * thread. They poll its status through RequestWait until it reports READY or more than CmdTimeout
 * polls pass, then read the result with RequestValue and abort the thread. ReadDataThread instead
 * opens the matching HID device directly and keeps pushing each input report to the UI through the
 * ShowData delegate. System details come from WMI, the Visual Basic Computer info and
 * GetSystemMetrics, while initializeUserUI sets up the panel from the device threshold, the
 * smoothing mode and the saved auto setting.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;


namespace FENTANEX
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Returns the mode value the worker reports and echoes it to textBoxMSG, whose message
		/// labels 0, 1 and 2 as mouse, stylus and touch.
		/// </summary>
		private int GetTouchOrMouseMode()
		{
			// The worker gets USBDevicePID, the same value ReadDataThread matches against HID
			// device paths.
			Worker HW = new Worker(USBDevicePID);
			Thread GetTouchOrMouseModeThread = new Thread(HW.DoGetTouchorMouseModeWork);
			GetTouchOrMouseModeThread.Start();
			//wait for thread go
			while (GetTouchOrMouseModeThread.IsAlive == false)
			{ }
			byte status = 0;//cmd default is not ready status
			int waittime = 0;
			int gTouchMouseMode = 0;
			// Each pass sleeps about a millisecond, so CmdTimeout is a poll count that acts
			// roughly as a minimum wait in milliseconds; once it is exceeded the worker is asked
			// to stop and the loop ends without READY.
			while (status != (byte)(StatusName.READY))
			{
				status = HW.RequestWait();
				Thread.Sleep(1);
				waittime++;
				if (waittime > CmdTimeout)
				{
					HW.RequestStop();

					break;
				}
			}

			// Read after the loop whichever way it ended.
			gTouchMouseMode = HW.RequestValue();
			textBoxMSG.Text = "TouchorMouse Mode >> " + gTouchMouseMode + "<< 0-Mouse ,1-Stylus ,2-Touch";
			// The thread is ended here in every case, so each call starts and finishes its own
			// worker thread.
			GetTouchOrMouseModeThread.Abort();
			return gTouchMouseMode;
		}
		void initializeUserUI()
		{

            

            // EDIGeneric picks between two colour palettes here, and again below for the other
            // controls and the images.
            if (!EDIGeneric)
            {
                groupAccuracy.BackColor = comboBoxS1.BackColor = labelCalibration.BackColor = labelAuto.BackColor = labelManual.BackColor = radioButtonAuto.BackColor = radioButtonManual.BackColor = System.Drawing.Color.FromArgb(122, 188, 46);
            }
            else
            {
                groupAccuracy.BackColor = comboBoxS1.BackColor = labelCalibration.BackColor = labelAuto.BackColor = labelManual.BackColor = radioButtonAuto.BackColor = radioButtonManual.BackColor = System.Drawing.Color.FromArgb(148, 194, 57);
            }

			// PenMode becomes 0 when TH reaches PenModeThreshold and 1 otherwise; with a threshold
			// of 40, TH 40 gives 0 and TH 39 gives 1. When LE is set, PenMode is 1 whatever TH is.
			int TH = this.GetTH();
			if (TH >= this.PenModeThreshold)
			{
				this.PenMode = 0;
			}
			else
			{
				this.PenMode = 1;
			}
			if (LE == true)
			{
				this.PenMode = 1;
			}

			// PenMode is used directly as the comboBoxS2 index, so that box's items must stay in
			// the order matching 0 and 1.
			this.comboBoxS2.SelectedIndex = this.PenMode;
			this.comboBoxS2.Refresh();
			this.comboBoxS5.SelectedIndex = 0;
			this.comboBoxS1.SelectedIndex = 0;
			if (FENTANEX.Properties.Settings.Default.AutoSetting)
			{
				this.radioButtonAuto.Checked = true;
			}
			else
			{
				this.radioButtonManual.Checked = true;
			}
			byte SmoothMode = GetSmoothMode();
			// The smoothing mode maps onto trackbar positions 0 to 4 in reverse, so a larger mode
			// gives a lower position. SPType 15 uses modes 6 to 14 and every other type uses 1 to
			// 8, and an unlisted mode falls back to position 1 in both tables. For example, SPType
			// 10 with SmoothMode 4 sets the value to 2.
			switch (this.SPType)
			{
				case 10:
				default:
					switch (SmoothMode)
					{
						case 1: this.ThresholdtrackBar.Value = 4; break;
						case 2: this.ThresholdtrackBar.Value = 3; break;
						case 4: this.ThresholdtrackBar.Value = 2; break;
						case 6: this.ThresholdtrackBar.Value = 1; break;
						case 8: this.ThresholdtrackBar.Value = 0; break;
						default: this.ThresholdtrackBar.Value = 1; break;
					}
					break;
				case 15:
					switch (SmoothMode)
					{
						case 6: this.ThresholdtrackBar.Value = 4; break;
						case 8: this.ThresholdtrackBar.Value = 3; break;
						case 10: this.ThresholdtrackBar.Value = 2; break;
						case 12: this.ThresholdtrackBar.Value = 1; break;
						case 14: this.ThresholdtrackBar.Value = 0; break;
						default: this.ThresholdtrackBar.Value = 1; break;
					}
					break;
			}
			// The label shows the position plus one, so positions 0 to 4 read as 1 to 5; the
			// example above displays 3.
			labelSensivity.Text = ((this.ThresholdtrackBar.Value+1).ToString());
			// Set only after the combo boxes, radio buttons and trackbar have received their
			// starting values.
			this.InitialUI = true;
			this.pictureBoxS1.Size = new Size(165, 245);
			this.pictureBoxS1.Location = new Point(7, 30);
			this.comboBoxS1.Location = new Point(16, 102);
			this.pictureBoxS2.Size = new Size(302, 97);
			this.pictureBoxS2.Location = new Point(178, 30);
			this.comboBoxS2.Location = new Point(250, 80);
			this.pictureBoxS3.Size = new Size(152, 97);
			this.pictureBoxS3.Location = new Point(488, 30);
			this.pictureBoxS4.Size = new Size(213, 132);
			this.pictureBoxS4.Location = new Point(178, 143);
			this.pictureBoxS5.Size = new Size(242, 132);
			this.pictureBoxS5.Location = new Point(398, 143);
			this.pictureBoxS6.Size = new Size(165, 107);
			this.pictureBoxS6.Location = new Point(7, 169);
			this.labelCalibration.Location = new Point(10, 155);
			this.labelTouchMode.Location = new Point(250, 40);
			this.labelLanguage.Location = new Point(498, 73);
			this.labelViewer.Location = new Point(10, 226);
			this.labelsensitivity.Location = new Point(193, 204);
			this.ThresholdtrackBar.Location = new Point(196, 230);
			this.labelSensivity.Location = new Point(354, 230);
			this.labelTouchArea.Location = new Point(415, 204);
			if (!EDIGeneric)
			{
                this.comboBoxS2.BackColor = this.labelTouchMode.BackColor = System.Drawing.Color.FromArgb(248, 152, 40);
                this.labelLanguage.BackColor = System.Drawing.Color.FromArgb(121, 40, 140);
                this.comboBoxS5.BackColor = this.labelTouchArea.BackColor = System.Drawing.Color.FromArgb(255, 0, 0);
                this.labelSensivity.BackColor = this.ThresholdtrackBar.BackColor = this.labelsensitivity.BackColor = System.Drawing.Color.FromArgb(0, 115, 188);
			}
			else
			{
                this.comboBoxS2.BackColor = this.labelTouchMode.BackColor = System.Drawing.Color.FromArgb(235, 100, 56);
                this.labelLanguage.BackColor = System.Drawing.Color.FromArgb(198, 117, 236);
                this.comboBoxS5.BackColor = this.labelTouchArea.BackColor = System.Drawing.Color.FromArgb(231, 30, 36);
                this.labelSensivity.BackColor = this.ThresholdtrackBar.BackColor = this.labelsensitivity.BackColor = System.Drawing.Color.FromArgb(0, 126, 201);
			}
            this.labelViewer.BackColor = System.Drawing.Color.FromArgb(228, 166, 139);
			this.pictureBoxmin.Location = new Point(563, 3);
			this.pictureBoxSource.Location = new Point(526, 3);
			this.pictureBoxclose.Location = new Point(598, 3);
			// Two hot keys with ids 111 and 112 are registered against this window's handle;
			// reading Handle creates the native window if it does not exist yet.
			HotKey.RegKey(this.Handle, 111, 2u, 81);
			HotKey.RegKey(this.Handle, 112, 2u, 76);
			this.labelAuto.Location = new Point(10, 91);
			this.labelManual.Location = new Point(10, 121);
			this.radioButtonAuto.Location = new Point(135, 91);
			this.radioButtonManual.Location = new Point(135, 121);
			this.buttonStart.Size = new Size(78, 28);
			this.buttonStart.Location = new Point(93, 155);
			if (!EDIGeneric)
			{
				this.pictureBoxS1.Image = FENTANEX.Properties.Resources.S1_5;
				this.pictureBoxS2.Image = FENTANEX.Properties.Resources.S2_4;
				this.pictureBoxS3.Image = FENTANEX.Properties.Resources.S3_4;
				this.pictureBoxS4.Image = FENTANEX.Properties.Resources.S4_4;
				this.pictureBoxS5.Image = FENTANEX.Properties.Resources.S5_4;
                this.Userpanel.BackColor = System.Drawing.Color.FromArgb(166, 166, 166);
				this.pictureBox2.Size = new Size(86, 27);
				this.pictureBox2.Location = new Point(34, 1);
			}
			else
			{
				this.pictureBoxS1.Image = FENTANEX.Properties.Resources.S1_4;
				this.pictureBoxS2.Image = FENTANEX.Properties.Resources.S2_31;
				this.pictureBoxS3.Image = FENTANEX.Properties.Resources.S3_3;
				this.pictureBoxS4.Image = FENTANEX.Properties.Resources.S4_3;
				this.pictureBoxS5.Image = FENTANEX.Properties.Resources.S5_3;
				this.labelTitle.Location = new Point(31, 5);
                this.Userpanel.BackColor = System.Drawing.Color.Gray;
				this.pictureBox2.Image = FENTANEX.Properties.Resources.About;
				this.pictureBox2.Size = new Size(22, 21);
				this.pictureBox2.Location = new Point(3, 5);
			}
		}
		//取消关闭按钮
		protected override CreateParams CreateParams
		{
			// The two flags are ORed onto whatever the base class returns, so the form's other
			// window and class styles stay in place.
			get
			{
				CreateParams Param = base.CreateParams;
				Param.ExStyle = Param.ExStyle | WS_EX_NOACTIVATE;

				Param.ClassStyle = Param.ClassStyle | CP_NOCLOSE_BUTTON;

				return Param;
			}
		}
		/// <summary>
		/// Each getter here runs a blocking query, WMI in the case of chip, CPU and bitness, so
		/// this holds up the calling thread until all return.
		/// </summary>
		private void ShowSystemInfo()
		{
			this.label4.Text = checkOSVersion() + "_ " + this.DetectIf64bit();
			this.label6.Text = this.GetCPUName();
			this.label5.Text=this.GetChipName();
			GetTouchAbility();
		}
		private void GetTouchAbility()
		{
			// The first value is used only in the multitouch message; the second supplies the flag
			// bits tested below.
			int maxNmbTouch = Win32Api.GetSystemMetrics(0x5f);
			int tabletDevice = Win32Api.GetSystemMetrics(0x5e);
			// Only the low byte is tested, in a fixed order: bit 0x80 clear means not ready, then
			// 0x40 shows the point count, then bit 1 the integrated message. If the device is
			// ready but neither later bit is set, labelTouch keeps its previous text.
			if ((tabletDevice & 0xff & 0x80) == 0)
			{
				this.labelTouch.Text = "Touch Device is not Ready";
				return;
			}
			if ((tabletDevice & 0xff & 0x40) > 0)
			{
				this.labelTouch.Text = maxNmbTouch + " Points Multitouch";
				return;
			}
			if ((tabletDevice & 0xff & 1) > 0)
			{
				this.labelTouch.Text = "Integrated touch is Ready";
				return;
			}
		}
		/// <summary>
		/// Returns the text before the first hyphen of the first Plug and Play device whose caption
		/// contains "Chipset", or null when none matches; a caption "ABC - Controller" yields "ABC
		/// " with its trailing space.
		/// </summary>
		private string GetChipName()
		{
			string ChipName = null;
			ManagementScope scope = new ManagementScope("root\\CIMV2");
			SelectQuery query = new SelectQuery("SELECT caption FROM win32_pnpentity where caption like '%Chipset%'");
			ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);
			using (searcher)
			using (ManagementObjectCollection results = searcher.Get())
			foreach (ManagementObject mo in results)
			{

				string[] ChipNameArray = ((string)mo["caption"]).Split('-');
				ChipName = ChipNameArray[0];
				mo.Dispose();
				break;
			}
			return ChipName;
		}
		/// <summary>
		/// Only the first processor's Name is kept; later instances are enumerated but ignored, and
		/// the result stays empty when WMI returns none.
		/// </summary>
		public string GetCPUName()
		{
			string strCPUName = string.Empty;
			ManagementClass cimobject1 = new ManagementClass("Win32_Processor");
			ManagementObjectCollection moc1 = cimobject1.GetInstances();
			foreach (ManagementObject mo1 in moc1)
			{
				if (strCPUName == string.Empty)
				{
					strCPUName = mo1["Name"].ToString();
				}

			}
			return strCPUName;
		}
		/// <summary>
		/// Joins the full OS name with the service pack text; with no service pack the result ends
		/// in a space.
		/// </summary>
		public  static string checkOSVersion()
		{
			Microsoft.VisualBasic.Devices.Computer MyComputer = new Microsoft.VisualBasic.Devices.Computer();
			String OSVersion = string.Format("{0} {1}", MyComputer.Info.OSFullName, System.Environment.OSVersion.ServicePack.ToString());
			return OSVersion;
		}
		private string DetectIf64bit()
		{

			// Create connection options with default value.
			ConnectionOptions options = new ConnectionOptions();
			options.Username = "";
			options.Password = "";
			options.Authentication = AuthenticationLevel.Default;

			// Create management scope.
			ManagementScope scope = new ManagementScope();
			scope.Path = new ManagementPath(@"\\.\root\cimv2");
			// The scope is connected to the local root\cimv2 namespace before the searcher uses
			// it.
			scope.Connect();
			// Create the query for getting the Address Width info from the Win32_Processor WMI class.
			ObjectQuery query = new ObjectQuery("SELECT * FROM Win32_Processor");
			//Create a management object searcher with in the context of the scope opened and
			//using the query created above.
			ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);
			// Stays "32 bits" unless some processor reports an AddressWidth of 64, which includes
			// the case where the query returns no processors.
			string retval = "32 bits";
			foreach (ManagementObject mo in searcher.Get())
			{
				if (mo.GetPropertyValue("AddressWidth").ToString().Trim() == "64")
				{
					retval = "64 bits";
					break;
				}

			}

			return retval;
		}
		private void HideTab()
		{
			// The control's region is cut to tabPage1's rectangle, so the tab header strip above
			// the pages falls outside it and is not drawn.
			this.tabControl1.Region = new Region(new RectangleF((float)this.tabPage1.Left, (float)this.tabPage1.Top, (float)this.tabPage1.Width, (float)this.tabPage1.Height));
			for (int i = 0; i < this.tabControl1.TabCount; i++)
			{
				this.tabControl1.TabPages[i].BackColor = System.Drawing.Color.White;
			}
		}
		/// <summary>
		/// Intended for its own thread: it loops on blocking reads until Read fails and hands each
		/// report to ShowData through Invoke.
		/// </summary>
		private void ReadDataThread()
		{
			byte[] reportbuffer = new byte[65];
			List<HIDInfo> l = HIDBrowse.Browse();
			int a = 0;
			bool nodev = false;
			// a counts devices up to and including the match and is then stepped back, leaving the
			// match's index. When nothing matches, nodev stays false and a equals the list count,
			// and the short-circuit below keeps l[a] from being read.
			foreach (HIDInfo e in l)
			{
				a++;
				bool flag = e.Path.Contains(USBDevicePID);
				if (flag)
				{
					a--;
					nodev = true;
					break;
				}
			}

			if (l.Count > 0)
			{
				if (nodev && this.Globaldev.Open(l[a]))
				{
					this.b_IsDeviceOn = true;
					while (true)
					{
						if (this.Globaldev.Read(reportbuffer))
						{
							if (this.ShowData != null)
							{
								try
								{
									// Invoke waits for the UI thread to run ShowData, so the
									// handler is done with reportbuffer before the next Read
									// overwrites it; any exception from Invoke is dropped and
									// reading goes on.
									base.Invoke(this.ShowData, new object[]
								{
									reportbuffer
								});
								}
								catch
								{
								}
							}
						}
						else
						{
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns an empty string on timeout, otherwise the formatted version line that is also
		/// shown in textBoxMSG; ShowFlag adds a third field.
		/// </summary>
		public string GetFWVersion(bool ShowFlag)
		{
			string strFWImage = "";
			string strFW = "";
			string strIVBC = "";
			string strOSBCD = "";
			string strBOBCD = "";

			Worker HW = new Worker(USBDevicePID);
			Thread GetFWVerThread = new Thread(HW.DoGetFWVersionWork);
			GetFWVerThread.Start();
			//wait for thread go
			while (GetFWVerThread.IsAlive == false)
			{

			}
			byte OpwaitCmdStatus = 0;//cmd default is not ready status
			int TimeoutCounter1 = 0;
			while (OpwaitCmdStatus != (byte)(StatusName.READY))
			{
			
					OpwaitCmdStatus = HW.RequestWait();
					Thread.Sleep(1);
					TimeoutCounter1++;
					if (TimeoutCounter1 > CmdTimeout)
					{
						HW.RequestStop();

						break;
					}
	
			}
			// On timeout this returns before reading the worker's value.
			if (OpwaitCmdStatus != (byte)(StatusName.READY))
			{
				GetFWVerThread.Abort();
				return strFW;
			}
			byte[] pout = new byte[65];
			HW.RequestValue(ref pout);
			strOSBCD = pout[8].ToString() + "." + pout[7].ToString() + "." + pout[6].ToString() + "." + pout[5].ToString();
			// Byte 10, then byte 9 padded to two digits, so 3 and 5 give "3.05".
			strBOBCD = (pout[10].ToString() + "." + string.Format("{0:00}", (int)pout[9]));
			if (ShowFlag==true)
			{
			// Hex of bytes 16 and 15 without padding, then byte 14 as two-digit decimal, then byte
			// 13 in hex; bytes 16 to 13 holding 18, 3, 7 and 10 give "123-07-A".
			strIVBC = string.Format("{0:X}", (int)pout[16]) + string.Format("{0:X}", (int)pout[15]) + "-" + string.Format("{0:00}", (int)pout[14]) + "-" + string.Format("{0:X}", (int)pout[13]);
			}
			else
			{
				strIVBC = "";
			}
			strFWImage = FWStr+":     M :" + strOSBCD + "     F :" + strBOBCD + "  " + strIVBC;
			textBoxMSG.Text = "Get FW Version >> " + strFWImage;


			strFW = strFWImage;
			GetFWVerThread.Abort();
			return strFW;
		}
		
	}
}
