/*
 * Provides the engineer-side behaviour of the main form. It advances a point-by-point calibration
 * that captures 4, 9 or 25 points depending on CalibrationAccuracy. It reacts to hot-key and
 * shutdown window messages, and shows password-gated dialogs that switch the window layout or
 * store new device PIDs. It also builds and paints the accuracy test window. A hot key with WParam
 * 111 or 112 reaches ENGMode or PIDENGMode through WndProc. ENGMode's PasswordForm buttons are
 * wired to handlers such as buttonDT_Click and radioButtonEDI_Click, which send a device command,
 * save, and reload. buttonAccuracy_Click wires TestForm's mouse and paint events to handlers that
 * share pindex, checkPointflag, deltarecord and Max.
 */
using AForge.Imaging;
using AForge.Video;
using AForge.Video.DirectShow;
using FENTANEX;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace FENTANEX
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Stores each press in srcX/srcY and moves calibrationState forward, calling
		/// doCalibration, only when the new point is far enough from the comparison point. If the
		/// check fails, the state stays the same and the next press overwrites the same slot.
		/// </summary>
		private void calibrationstateNew(System.Drawing.Point downpoint)
		{
			switch(CalibrationAccuracy)
			{
				// Accuracy 0 captures 4 points into slots 0, 6, 2 and 8. Each new point must
				// differ from an earlier one by more than 50 on one axis. Example: srcX[0] = 120
				// and a press at X = 150 differ by only 30, so the state stays 2.
				case 0:
					switch(calibrationState)
					{
						case 1:
							this.srcX[this.calibrationState - 1] = (float)downpoint.X;
							this.srcY[this.calibrationState - 1] = (float)downpoint.Y;
							this.calibrationState = 2;
							this.doCalibration();
							break;
						case 2:
							this.srcX[6] = (float)downpoint.X;
							this.srcY[6] = (float)downpoint.Y;
							bool flag19 = Math.Abs(this.srcX[6] - this.srcX[0]) > 50f;
							if (flag19)
							{
								this.calibrationState = 3;
								this.doCalibration();
							}
							break;
						case 3:
							this.srcX[2] = (float)downpoint.X;
							this.srcY[2] = (float)downpoint.Y;
							bool flag20 = Math.Abs(this.srcY[2] - this.srcY[0]) > 50f;
							if (flag20)
							{
								this.calibrationState = 4;
								this.doCalibration();
							}
							break;
						case 4:
							this.srcX[8] = (float)downpoint.X;
							this.srcY[8] = (float)downpoint.Y;
							bool flag21 = Math.Abs(this.srcX[8] - this.srcX[2]) > 50f;
							if (flag21)
							{
								this.calibrationState = 5;
								this.doCalibration();
							}
							break;
					}
					break;
				// Accuracy 1 fills slots 0 to 8 in runs of three. Points inside a run must differ
				// in Y by more than 30 from the previous point; the first point of a new run
				// (states 4 and 7) must differ in X. A state advances only while timerdelaytriger
				// is stopped, and the sequence ends at state 10.
				case 1:
					switch(calibrationState)
					{
						case 1:
							this.srcX[this.calibrationState - 1] = (float)downpoint.X;
							this.srcY[this.calibrationState - 1] = (float)downpoint.Y;
							this.calibrationState = 2;
							this.doCalibration();
							break;
						case 2:
							this.srcX[this.calibrationState - 1] = (float)downpoint.X;
							this.srcY[this.calibrationState - 1] = (float)downpoint.Y;
							if (Math.Abs(this.srcY[this.calibrationState - 2] - this.srcY[this.calibrationState - 1]) > 30f)
							{
								if(!timerdelaytriger.Enabled)
								{
									this.calibrationState = 3;
									this.doCalibration();
								}
							}
							break;
						case 3:
							this.srcX[this.calibrationState - 1] = (float)downpoint.X;
							this.srcY[this.calibrationState - 1] = (float)downpoint.Y;
							if (Math.Abs(this.srcY[this.calibrationState - 2] - this.srcY[this.calibrationState - 1]) > 30f)
							{
								if (!timerdelaytriger.Enabled)
								{
									this.calibrationState = 4;
									this.doCalibration();
								}
							}
							break;
						case 4:
							this.srcX[this.calibrationState - 1] = (float)downpoint.X;
							this.srcY[this.calibrationState - 1] = (float)downpoint.Y;
							if (Math.Abs(this.srcX[this.calibrationState - 2] - this.srcX[this.calibrationState - 1]) > 30.0)
							{
								if (!timerdelaytriger.Enabled)
								{
									this.calibrationState = 5;
									this.doCalibration();
								}
							}
							break;
						case 5:
							this.srcX[this.calibrationState - 1] = (float)x;
							this.srcY[this.calibrationState - 1] = (float)y;
							if (Math.Abs(this.srcY[this.calibrationState - 2] - this.srcY[this.calibrationState - 1]) > 30.0)
							{
								if (!timerdelaytriger.Enabled)
								{
									this.calibrationState = 6;
									this.doCalibration();
								}
							}
							break;
						case 6:
							this.srcX[this.calibrationState - 1] = (float)downpoint.X;
							this.srcY[this.calibrationState - 1] = (float)downpoint.Y;
							if (Math.Abs(this.srcY[this.calibrationState - 2] - this.srcY[this.calibrationState - 1]) > 30.0)
							{
								if (!timerdelaytriger.Enabled)
								{
									this.calibrationState = 7;
									this.doCalibration();
								}
							}
							break;
						case 7:
							this.srcX[this.calibrationState - 1] = (float)downpoint.X;
							this.srcY[this.calibrationState - 1] = (float)downpoint.Y;
							if (Math.Abs(this.srcX[this.calibrationState - 2] - this.srcX[this.calibrationState - 1]) > 30.0)
							{
								if (!timerdelaytriger.Enabled)
								{
									this.calibrationState = 8;
									this.doCalibration();
								}
							}
							break;
						case 8:
							this.srcX[this.calibrationState - 1] = (float)downpoint.X;
							this.srcY[this.calibrationState - 1] = (float)downpoint.Y;
							if (Math.Abs(this.srcY[this.calibrationState - 2] - this.srcY[this.calibrationState - 1]) > 30.0)
							{
								if (!timerdelaytriger.Enabled)
								{
									this.calibrationState = 9;
									this.doCalibration();
								}
							}
							break;
						case 9:
							this.srcX[this.calibrationState - 1] = (float)downpoint.X;
							this.srcY[this.calibrationState - 1] = (float)downpoint.Y;
							if (Math.Abs(this.srcY[this.calibrationState - 2] - this.srcY[this.calibrationState - 1]) > 30.0)
							{
								if (!timerdelaytriger.Enabled)
								{
									this.calibrationState = 10;
									this.doCalibration();
								}
							}
							break;
					}
					break;
				// Accuracy 2 fills slots 0 to 24 in runs of five with a 50-pixel threshold. The X
				// distance is checked at states 6, 11, 16 and 21 and the Y distance elsewhere;
				// this level does not wait for the timer. The sequence ends at state 26.
				case 2:
					switch (calibrationState)
					{
						case 1:
							this.srcX[this.calibrationState - 1] = (float)downpoint.X;
							this.srcY[this.calibrationState - 1] = (float)downpoint.Y;
							this.calibrationState = 2;
							this.doCalibration();
							break;
						case 2:
							this.srcX[this.calibrationState - 1] = (float)downpoint.X;
							this.srcY[this.calibrationState - 1] = (float)downpoint.Y;
							if (Math.Abs(this.srcY[this.calibrationState - 2] - this.srcY[this.calibrationState - 1]) > 50f)
							{
								this.calibrationState = 3;
								this.doCalibration();
							}
							break;
						case 3:
							this.srcX[this.calibrationState - 1] = (float)downpoint.X;
							this.srcY[this.calibrationState - 1] = (float)downpoint.Y;
							if (Math.Abs(this.srcY[this.calibrationState - 2] - this.srcY[this.calibrationState - 1]) > 50f)
							{
								this.calibrationState = 4;
								this.doCalibration();
							}
							break;
						case 4:
							this.srcX[this.calibrationState - 1] = (float)downpoint.X;
							this.srcY[this.calibrationState - 1] = (float)downpoint.Y;
							if (Math.Abs(this.srcY[this.calibrationState - 2] - this.srcY[this.calibrationState - 1]) > 50f)
							{
								this.calibrationState = 5;
								this.doCalibration();
							}
							break;
						case 5:
							this.srcX[this.calibrationState - 1] = (float)x;
							this.srcY[this.calibrationState - 1] = (float)y;
							if (Math.Abs(this.srcY[this.calibrationState - 2] - this.srcY[this.calibrationState - 1]) > 50f)
							{
								this.calibrationState = 6;
								this.doCalibration();
							}
							break;
						case 6:
							this.srcX[this.calibrationState - 1] = (float)downpoint.X;
							this.srcY[this.calibrationState - 1] = (float)downpoint.Y;
							if (Math.Abs(this.srcX[this.calibrationState - 2] - this.srcX[this.calibrationState - 1]) > 50f)
							{
								this.calibrationState = 7;
								this.doCalibration();
							}
							break;
						case 7:
							this.srcX[this.calibrationState - 1] = (float)downpoint.X;
							this.srcY[this.calibrationState - 1] = (float)downpoint.Y;
							if (Math.Abs(this.srcY[this.calibrationState - 2] - this.srcY[this.calibrationState - 1]) > 50f)
							{
								this.calibrationState = 8;
								this.doCalibration();
							}
							break;
						case 8:
							this.srcX[this.calibrationState - 1] = (float)downpoint.X;
							this.srcY[this.calibrationState - 1] = (float)downpoint.Y;
							if (Math.Abs(this.srcY[this.calibrationState - 2] - this.srcY[this.calibrationState - 1]) > 50f)
							{
								this.calibrationState = 9;
								this.doCalibration();
							}
							break;
						case 9:
							this.srcX[this.calibrationState - 1] = (float)downpoint.X;
							this.srcY[this.calibrationState - 1] = (float)downpoint.Y;
							if (Math.Abs(this.srcY[this.calibrationState - 2] - this.srcY[this.calibrationState - 1]) > 50f)
							{
								this.calibrationState = 10;
								this.doCalibration();
							}
							break;
						case 10:
							this.srcX[this.calibrationState - 1] = (float)downpoint.X;
							this.srcY[this.calibrationState - 1] = (float)downpoint.Y;
							if (Math.Abs(this.srcY[this.calibrationState - 2] - this.srcY[this.calibrationState - 1]) > 50f)
							{
								this.calibrationState = 11;
								this.doCalibration();
							}
							break;
						case 11:
							this.srcX[this.calibrationState - 1] = (float)downpoint.X;
							this.srcY[this.calibrationState - 1] = (float)downpoint.Y;
							if (Math.Abs(this.srcX[this.calibrationState - 2] - this.srcX[this.calibrationState - 1]) > 50f)
							{
								this.calibrationState = 12;
								this.doCalibration();
							}
							break;
						case 12:
							this.srcX[this.calibrationState - 1] = (float)downpoint.X;
							this.srcY[this.calibrationState - 1] = (float)downpoint.Y;
							if (Math.Abs(this.srcY[this.calibrationState - 2] - this.srcY[this.calibrationState - 1]) > 50f)
							{
								this.calibrationState = 13;
								this.doCalibration();
							}
							break;
						case 13:
							this.srcX[this.calibrationState - 1] = (float)downpoint.X;
							this.srcY[this.calibrationState - 1] = (float)downpoint.Y;
							if (Math.Abs(this.srcY[this.calibrationState - 2] - this.srcY[this.calibrationState - 1]) > 50f)
							{
								this.calibrationState = 14;
								this.doCalibration();
							}
							break;
						case 14:
							this.srcX[this.calibrationState - 1] = (float)downpoint.X;
							this.srcY[this.calibrationState - 1] = (float)downpoint.Y;
							if (Math.Abs(this.srcY[this.calibrationState - 2] - this.srcY[this.calibrationState - 1]) > 50f)
							{
								this.calibrationState = 15;
								this.doCalibration();
							}
							break;
						case 15:
							this.srcX[this.calibrationState - 1] = (float)x;
							this.srcY[this.calibrationState - 1] = (float)y;
							if (Math.Abs(this.srcY[this.calibrationState - 2] - this.srcY[this.calibrationState - 1]) > 50f)
							{
								this.calibrationState = 16;
								this.doCalibration();
							}
							break;
						case 16:
							this.srcX[this.calibrationState - 1] = (float)downpoint.X;
							this.srcY[this.calibrationState - 1] = (float)downpoint.Y;
							if (Math.Abs(this.srcX[this.calibrationState - 2] - this.srcX[this.calibrationState - 1]) > 50f)
							{
								this.calibrationState = 17;
								this.doCalibration();
							}
							break;
						case 17:
							this.srcX[this.calibrationState - 1] = (float)downpoint.X;
							this.srcY[this.calibrationState - 1] = (float)downpoint.Y;
							if (Math.Abs(this.srcY[this.calibrationState - 2] - this.srcY[this.calibrationState - 1]) > 50f)
							{
								this.calibrationState = 18;
								this.doCalibration();
							}
							break;
						case 18:
							this.srcX[this.calibrationState - 1] = (float)downpoint.X;
							this.srcY[this.calibrationState - 1] = (float)downpoint.Y;
							if (Math.Abs(this.srcY[this.calibrationState - 2] - this.srcY[this.calibrationState - 1]) > 50f)
							{
								this.calibrationState = 19;
								this.doCalibration();
							}
							break;
						case 19:
							this.srcX[this.calibrationState - 1] = (float)downpoint.X;
							this.srcY[this.calibrationState - 1] = (float)downpoint.Y;
							if (Math.Abs(this.srcY[this.calibrationState - 2] - this.srcY[this.calibrationState - 1]) > 50f)
							{
								this.calibrationState = 20;
								this.doCalibration();
							}
							break;
						case 20:
							this.srcX[this.calibrationState - 1] = (float)downpoint.X;
							this.srcY[this.calibrationState - 1] = (float)downpoint.Y;
							if (Math.Abs(this.srcY[this.calibrationState - 2] - this.srcY[this.calibrationState - 1]) > 50f)
							{
								this.calibrationState = 21;
								this.doCalibration();
							}
							break;
						case 21:
							this.srcX[this.calibrationState - 1] = (float)downpoint.X;
							this.srcY[this.calibrationState - 1] = (float)downpoint.Y;
							if (Math.Abs(this.srcX[this.calibrationState - 2] - this.srcX[this.calibrationState - 1]) > 50f)
							{
								this.calibrationState = 22;
								this.doCalibration();
							}
							break;
						case 22:
							this.srcX[this.calibrationState - 1] = (float)downpoint.X;
							this.srcY[this.calibrationState - 1] = (float)downpoint.Y;
							if (Math.Abs(this.srcY[this.calibrationState - 2] - this.srcY[this.calibrationState - 1]) > 50f)
							{
								this.calibrationState = 23;
								this.doCalibration();
							}
							break;
						case 23:
							this.srcX[this.calibrationState - 1] = (float)downpoint.X;
							this.srcY[this.calibrationState - 1] = (float)downpoint.Y;
							if (Math.Abs(this.srcY[this.calibrationState - 2] - this.srcY[this.calibrationState - 1]) > 50f)
							{
								this.calibrationState = 24;
								this.doCalibration();
							}
							break;
						case 24:
							this.srcX[this.calibrationState - 1] = (float)downpoint.X;
							this.srcY[this.calibrationState - 1] = (float)downpoint.Y;
							if (Math.Abs(this.srcY[this.calibrationState - 2] - this.srcY[this.calibrationState - 1]) > 50f)
							{
								this.calibrationState = 25;
								this.doCalibration();
							}
							break;
						case 25:
							this.srcX[this.calibrationState - 1] = (float)x;
							this.srcY[this.calibrationState - 1] = (float)y;
							if (Math.Abs(this.srcY[this.calibrationState - 2] - this.srcY[this.calibrationState - 1]) > 50f)
							{
								this.calibrationState = 26;
								this.doCalibration();
							}
							break;
						}
					break;
			}
		}

		// 全局钩子消息处理
		protected override void WndProc(ref Message m)
		{
			// Lets the form process the message normally before the extra handling below.
			base.WndProc(ref m);

			// With the device connected, WParam 111 refreshes the CMOS mode and opens the full
			// engineer dialog, and 112 opens the limited one. Without the device, 111 opens the
			// PID dialog only when OpenModifyPIDUI is set.
			if (b_IsDeviceOn)
			{
				switch (m.WParam.ToInt32())
				{
					case 111: /*Insert*/
						CMOSProjectorMode = GetCMOSMode();
						ENGMode(CurtainType, true);
						break;
					case 112: 
						ENGMode(CurtainType, false);
						break;
					default:
						break;
				}
			}
			else
			{
				if(m.WParam.ToInt32() == 111 && OpenModifyPIDUI)
                {					
					PIDENGMode(Properties.Settings.Default.SP15DevicePID, Properties.Settings.Default.SP15DeviceUVCPID);
				}
			}
			switch (m.Msg)
			{
				// 32769 is WM_APP + 1 and 0x0010 is WM_CLOSE. Both hide the tray icon so it does
				// not linger, release hot key 111, and end the process.
				case 32769:
					notifyIcon1.Visible = false;					
					HotKey.UnRegKey(this.Handle, 111);

					Environment.Exit(Environment.ExitCode);
					Application.Exit();
					
					break;

				case 0x0010:
					this.notifyIcon1.Visible = false;

					HotKey.UnRegKey(this.Handle, 111);

					Environment.Exit(Environment.ExitCode);
					Application.Exit();
					break;
				// 0x0011 is WM_QUERYENDSESSION; it gets no handling beyond the default.
				case 0x0011:
					break;
			}
		}

		/// <summary>
		/// 工程人员模式，将窗口更改为工程人员模式。
		/// </summary>
		/// <param name="flag"></param>
		private void DisplayEngineerMode(bool flag)
		{
			// Engineer layout: a 1541x655 fixed dialog with the split container visible and the
			// user panel moved right to x = 889. User layout: a borderless 648x285 window centred
			// on the primary screen; on 1920x1080 it lands at (960 - 324, 540 - 142) = (636, 398).
			if (flag)
			{
				this.Size = new Size(1541, 655);
				splitContainer1.Visible = true;
				Userpanel.Location = new Point(889, 3);
				this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			}
			else
			{
				splitContainer1.Visible = false;
				Userpanel.Location = new Point(0, 0);
				Userpanel.Size = new Size(648, Userpanel.Size.Height);
				this.Size = new Size(648, 285);
				this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
				this.Location = new System.Drawing.Point(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width / 2 - this.Size.Width / 2, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height / 2 - this.Size.Height / 2);
			}
		}

		/// <summary>
		/// Shows the PID dialog filled with the current PIDs. After OK with the expected password,
		/// it stores both PIDs in the application settings, saves them and reloads. A wrong
		/// non-empty password shows a failure box; an empty one closes silently.
		/// </summary>
		private void PIDENGMode(string NowPID, string NowUVCPID)
		{
			FormDevice formDevice = new FormDevice();
			formDevice.buttonSavePID.Click += new System.EventHandler(this.buttonSavePID_Click);
			formDevice.PIDBoxMsg = NowPID;
			formDevice.UVCPIDBoxMsg = NowUVCPID;
			formDevice.ShowDialog();

			if (formDevice.DialogResult == DialogResult.OK && formDevice.textPassword.Text == "6667350")
			{
				Properties.Settings.Default.SP15DevicePID = formDevice.PIDBoxMsg;
				Properties.Settings.Default.SP15DeviceUVCPID = formDevice.UVCPIDBoxMsg;
				Properties.Settings.Default.Save();
				formDevice.Close();

				StartKiller3(2000);
				UserResetBoxOK("Syvebex Info.", AutoFinishStr, OKStr, CancelStr, false, Language);
				btn_reload_Click(null, null);
			}
			else
			{
				if (formDevice.textPassword.Text != "")
				{
					StartKiller3(2000);
					UserResetBoxFail("Syvebex Info.", "Password is incorrect.", OKStr, CancelStr, false, Language);
				}
			}
		}

		/// <summary>
		/// Left empty; the PIDs are read from the form's properties after ShowDialog returns.
		/// </summary>
		private void buttonSavePID_Click(object sender, EventArgs e)
		{
			
		}

		/// <summary>
		/// 取参数页面
		/// </summary>
		/// <param name="curtaintype"></param>
		/// <param name="Engmode"></param>
		private void ENGMode(byte curtaintype, bool Engmode)
		{
			// Does nothing if a window titled "engineer Tool" already exists, so only one dialog
			// opens at a time.
			IntPtr hwnd = Win32Api.FindWindow(null, "engineer Tool");
			if (IntPtr.Zero == hwnd)
			{
				PasswordForm passwordForm = new PasswordForm();
				passwordForm.buttonFdefault.Click += new System.EventHandler(buttonFdefault_Click);
				passwordForm.buttonCL.Click += new System.EventHandler(this.buttonCL_Click);
				passwordForm.buttonDT.Click += new System.EventHandler(this.buttonDT_Click);
				passwordForm.labelVer.Text = GetFWVersion(true);
				passwordForm.pictureBoxEDI.Click += new System.EventHandler(this.radioButtonEDI_Click);
				passwordForm.pictureBoxCT.Click += new System.EventHandler(this.radioButtonCT_Click);
				passwordForm.Load += new System.EventHandler(this.obj_Load);
				passwordForm.ShowInTaskbar = false;

				// The radio button is preselected before its Click handlers are attached. Setting
				// Checked does not raise Click, so preselecting does not send the laser command.
				if (curtaintype > 0)
				{
					passwordForm.radioButtonEDI.Checked = true;
				}
				else
				{
					passwordForm.radioButtonCT.Checked = true;
				}
				passwordForm.radioButtonCT.Click += new System.EventHandler(this.radioButtonCT_Click);
				passwordForm.radioButtonEDI.Click += new System.EventHandler(this.radioButtonEDI_Click);

				// Highlights in green the button for the mode last read from the device: desktop
				// when CMOSProjectorMode is 0, ceiling otherwise.
				if ((CMOSProjectorMode == 0))
				{
					passwordForm.buttonDT.BackColor = Color.Green;
				}
				else
				{
					passwordForm.buttonCL.BackColor = Color.Green;
				}

				// In the limited mode (hot key 112), the password box and device buttons are
				// disabled and the dialog shrinks to 370x235, so no layout switch can happen.
				if (Engmode == false)
				{
					passwordForm.textBox1.Enabled = passwordForm.groupBox1.Enabled = passwordForm.buttonDT.Enabled = passwordForm.buttonCL.Enabled = passwordForm.buttonFdefault.Enabled = Engmode;
					passwordForm.Size = new System.Drawing.Size(370, 235);
					passwordForm.groupBox2.Location = new Point(2, 0);
				}

				// A correct password toggles displayuiflag, so each successful entry switches
				// between the engineer and user layouts.
				if ((passwordForm.ShowDialog() == DialogResult.OK) && (passwordForm.TextBoxMsg == "4641"))
				{
					passwordForm.Dispose();
					displayuiflag = !displayuiflag;
					DisplayEngineerMode(displayuiflag);
				}
				else
				{
					passwordForm.Dispose();
				}
			}
		}

		/// <summary>
		/// Builds a new TestForm on each click and wires its events to the shared handlers, then
		/// shows it modally and topmost. NewTest_Load may close it right away on screens other than
		/// 1920x1080. pindex is not reset here; buttonClose_Click resets it.
		/// </summary>
		private void buttonAccuracy_Click(object sender, EventArgs e)
		{
			NewTest = new TestForm();
			NewTest.KeyPreview = true;			
			NewTest.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			NewTest.Load += new System.EventHandler(this.NewTest_Load);
			NewTest.KeyUp += new System.Windows.Forms.KeyEventHandler(this.NewTest_KeyUp);
			NewTest.pictureBG.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBG_Paint);

			NewTest.buttonXP.Click += new System.EventHandler(this.buttonXP_Click);
			NewTest.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);

			NewTest.pictureBG.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBG_MouseDown);
			NewTest.pictureBG.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBG_MouseMove);
			NewTest.pictureBG.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBG_MouseUp);

			NewTest.radioButtonAuto.CheckedChanged += new System.EventHandler(radioButtonAuto_CheckedChanged);
			NewTest.radioButtonM.CheckedChanged += new System.EventHandler(radioButtonM_CheckedChanged);

			NewTest.buttonUPP.Click += new System.EventHandler(this.buttonUPP_Click);
			NewTest.buttonNextP.Click += new System.EventHandler(this.buttonNextP_Click);
			NewTest.TopMost = true;
			NewTest.ShowDialog(this);
		}

		/// <summary>
		/// Sets the laser type to 1 (EDI per SetLaserSyncType's message), sends and saves it, waits
		/// 1 s, then reloads.
		/// </summary>
		private void radioButtonEDI_Click(object sender, EventArgs e)
		{
			StartKiller3(800);
			UserProcessBoxWait("Syvebex Info.", ProcessStr, OKStr, CancelStr, false, Language);
			CurtainType = 1;
			SetLaserSyncType(CurtainType);
			buttonSaveparam_Click(null, null);
			System.Threading.Thread.Sleep(1000);
			btn_reload_Click(null, null);
		}

		/// <summary>
		/// Same sequence with laser type 0 (CT).
		/// </summary>
		private void radioButtonCT_Click(object sender, EventArgs e)
		{
			StartKiller3(800);
			UserProcessBoxWait("Syvebex Info.", ProcessStr, OKStr, CancelStr, false, Language);
			CurtainType = 0;
			SetLaserSyncType(CurtainType);
			buttonSaveparam_Click(null, null);
			System.Threading.Thread.Sleep(1000);
			btn_reload_Click(null, null);			
        }

        /// <summary>
        /// Sends the laser sync checkbox state and type with the shared worker pattern. It shows
        /// the mode check and laser type returned through RequestSetValue. Nothing is sent when
        /// VID_List is empty.
        /// </summary>
        private void SetLaserSyncType(byte lasertype)
        {
            if (VID_List.Items.Count > 0)
            {
                VID_List.SelectedIndex = 0;
                ListForHidDevice(CompareDevice, DeviceType_List.Text, CTL_CODE.GENERIC_WRITE | CTL_CODE.GENERIC_READ, 0x03 , false, false, 1);
                Worker w = new Worker(OpenHIDHandle, checkBoxLaserSync.Checked, lasertype);//创建任务对象
                Thread thread = new Thread(w.DoLaserSyncModeWork);//创建线程对象
                thread.Start();//启动线程
                while (!thread.IsAlive) ;
                byte flag = 0;
                int flagcount = 0;
                while (flag != 255)
                {
                    flag = w.RequestWait();

                    Thread.Sleep(1);
                    flagcount++;
                    if (flagcount > CmdTimeout)
                    {
                        w.RequestStop();
                        break;
                    }
                }
                byte modecheck = 0, lasermode = 0;

                w.RequestSetValue(ref modecheck, ref lasermode);
                textBoxMSG.Text = "Laser Sync. >> :" + modecheck.ToString() + "   Laser Type  (0x01=EDI 0x00=CT) : " + lasermode.ToString();
                thread.Abort();
            }
        }

        /// <summary>
        /// When the password form loads, brings any window titled "engineer Tool" to the
        /// foreground.
        /// </summary>
        private void obj_Load(object sender, EventArgs e)
        {
            IntPtr hwnd = Win32Api.FindWindow(null, "engineer Tool");
            if (IntPtr.Zero != hwnd)
            {
                Win32Api.SetForegroundWindow(hwnd);
            }
        }

		private void radioButtonM_CheckedChanged(object sender, EventArgs e)
		{			
			// Max is the half-width of the hit square, used both by pictureBG_MouseDown and by the
			// red rectangle in pictureBG_Paint.
			Max = RectWmin;
			NewTest.pictureBG.Refresh();
		}

		private void radioButtonAuto_CheckedChanged(object sender, EventArgs e)
		{			
			Max = RectWmax;
			NewTest.pictureBG.Refresh();
		}

		private void pictureBG_MouseUp(object sender, MouseEventArgs e)
		{
			// Clears only the live delta; the value stored in deltarecord stays on screen.
			downflag = false;
			Maxdelta = 0;
			NewTest.pictureBG.Refresh();
		}

		/// <summary>
		/// Moves the group box along with the current point, draws an optional 10-pixel grid, and
		/// draws every point's recorded delta. For the current point it adds an Up/Down label, a
		/// status icon, the Max hit square and a small crosshair.
		/// </summary>
		private void pictureBG_Paint(object sender, PaintEventArgs e)
		{
			System.Drawing.Pen p = new System.Drawing.Pen(Color.FromArgb(150,150,150), 1.0f);
			System.Drawing.Pen p2 = new System.Drawing.Pen(Color.Red, 1.0f);
			System.Drawing.Pen p3 = new System.Drawing.Pen(Color.Green, 1.0f);
			System.Drawing.Pen p1 = new System.Drawing.Pen(Color.Black, 1.0f);

			System.Drawing.Font drawFont = new System.Drawing.Font("Arial", 15.0f);
			System.Drawing.SolidBrush drawRed = new System.Drawing.SolidBrush(System.Drawing.Color.Red);
			System.Drawing.SolidBrush drawBlack = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
			// The box's X is the midpoint between two check points picked by pindex range, at a
			// fixed Y of 300. For example, pindex 4 uses points 3 and 6.
			if(pindex <= 2)
				NewTest.groupBox1.Location = new Point((CheckPointPos[3].X + CheckPointPos[0].X) / 2, 300);
			else if (pindex > 2 && pindex <= 5)
				NewTest.groupBox1.Location = new Point((CheckPointPos[6].X + CheckPointPos[3].X) / 2, 300);
			else if (pindex > 5 && pindex <= 8)
				NewTest.groupBox1.Location = new Point((CheckPointPos[6].X + CheckPointPos[3].X) / 2, 300);
			else if (pindex > 8 && pindex <= 11)
				NewTest.groupBox1.Location = new Point((CheckPointPos[9].X + CheckPointPos[6].X) / 2, 300);
			else if (pindex > 11 && pindex <= 14)
				NewTest.groupBox1.Location = new Point((CheckPointPos[12].X + CheckPointPos[9].X) / 2 - 50, 300);

			int ff = 2;
			if (NewTest.checkBox1.Checked == true)
			{
				// On a 1920-wide screen, i runs from 3 to 189, giving vertical lines at x = 30 to
				// 1890. Horizontal lines follow the same rule with the height.
				for (int i = 3; i < (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width / 10-2); i++)
				{
					e.Graphics.DrawLine(p, new Point(10 * i, 30), new Point(10 * i, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - 30));
				}

				for (int i = 3; i < (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height / 10 - 2); i++)
				{
					e.Graphics.DrawLine(p, new Point(30, 10 * i),new Point(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - 30, 10 * i));
				}
			}

			for (int i = 0; i < CheckPointPos.GetLength(0); i++)
			{
				// The last three points put their label to the left of the point and all others to
				// the right.
				if (i < (CheckPointPos.GetLength(0) - 3))
				{
					e.Graphics.DrawString(this.deltarecord[i].ToString(), drawFont, drawBlack, new Point(CheckPointPos[i].X + 10, CheckPointPos[i].Y + 5));
				}
				else
				{
					e.Graphics.DrawString(this.deltarecord[i].ToString(), drawFont, drawBlack, new Point(CheckPointPos[i].X - 30, CheckPointPos[i].Y + 5));
				}
			}
			if (downflag)
			{
				e.Graphics.DrawString("Down", drawFont, drawRed, new PointF(CheckPointPos[pindex].X - 10, CheckPointPos[pindex].Y - 30));
			}
			else
			{
				e.Graphics.DrawString("UP", drawFont, drawRed, new PointF(CheckPointPos[pindex].X - 10, CheckPointPos[pindex].Y - 30));
			}


			// Icon by flag: 1 shows the check icon, 2 the first info icon, and 0 (not yet pressed)
			// the second. The icon goes 80 px left of the last three points and 40 px right of the
			// others, 2 * RectWmax above the point.
			if (this.pindex >= CheckPointPos.GetLength(0) - 3)
			{
				switch (checkPointflag[pindex])
				{
					case 1:
						e.Graphics.DrawImage(Properties.Resources.ins_ico_chk, new PointF(CheckPointPos[pindex].X - 80, CheckPointPos[pindex].Y - 2 * RectWmax));
						break;
					case 2:
						e.Graphics.DrawImage(Properties.Resources.icon_info_1, new PointF(CheckPointPos[pindex].X - 80, CheckPointPos[pindex].Y - 2 * RectWmax));
						break;
					default:
						e.Graphics.DrawImage(Properties.Resources.icon_info_2, new PointF(CheckPointPos[pindex].X - 80, CheckPointPos[pindex].Y - 2 * RectWmax));
						break;
				}
			}
			else
			{
				switch (checkPointflag[pindex])
				{
					case 1:
						e.Graphics.DrawImage(Properties.Resources.ins_ico_chk, new PointF(CheckPointPos[pindex].X + 40, CheckPointPos[pindex].Y - 2 * RectWmax));
						break;
					case 2:
						e.Graphics.DrawImage(Properties.Resources.icon_info_1, new PointF(CheckPointPos[pindex].X + 40, CheckPointPos[pindex].Y - 2 * RectWmax));
						break;
					default:
						e.Graphics.DrawImage(Properties.Resources.icon_info_2, new PointF(CheckPointPos[pindex].X + 40, CheckPointPos[pindex].Y - 2 * RectWmax));
						break;
				}
			}

			// The rectangle is 2 * Max wide and centred on the point, matching the test in
			// pictureBG_MouseDown; the two 2-pixel lines mark its centre.
			e.Graphics.DrawRectangle(p2, CheckPointPos[pindex].X - Max, CheckPointPos[pindex].Y - Max, (2 * Max), (2 * Max));
			e.Graphics.DrawLine(p1, new Point(CheckPointPos[pindex].X, CheckPointPos[pindex].Y - ff), new Point(CheckPointPos[pindex].X, CheckPointPos[pindex].Y + ff));
			e.Graphics.DrawLine(p1, new Point(CheckPointPos[pindex].X - ff, CheckPointPos[pindex].Y), new Point(CheckPointPos[pindex].X + ff, CheckPointPos[pindex].Y));
		}
	}
}
