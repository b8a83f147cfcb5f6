using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Management;

namespace FENTANEX
{
	public partial class MainForm : Form
	{
		public void doCalibration()
		{
			if (this.CalibrationForm == null)
			{
				return;
			}
			float num = 0f;
			float num2 = 0f;
			int calibrationAccuracy = this.CalibrationAccuracy;
			IntPtr windowHandle;
			switch (calibrationAccuracy)
			{
			case 0:
				switch (this.calibrationState)
				{
				case 1:
					num = (float)((int)((float)this.screenWidth * this.calibrationMargin));
					num2 = (float)((int)((float)this.screenHeight * this.calibrationMargin));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 2:
					num = (float)this.screenWidth - (float)this.screenWidth * this.calibrationMargin;
					num2 = (float)((int)((float)this.screenHeight * this.calibrationMargin));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 3:
					num = (float)((int)((float)this.screenWidth * this.calibrationMargin));
					num2 = (float)this.screenHeight - (float)((int)((float)this.screenHeight * this.calibrationMargin));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 4:
					num = (float)this.screenWidth - (float)((int)((float)this.screenWidth * this.calibrationMargin));
					num2 = (float)this.screenHeight - (float)((int)((float)this.screenHeight * this.calibrationMargin));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 5:
					windowHandle = Win32Api.FindWindow(null, "LightPenIII");
					if (windowHandle != IntPtr.Zero)
					{
						Win32Api.SendMessage(windowHandle, 32791u, IntPtr.Zero, IntPtr.Zero);
					}
					this.CalibrationForm.Close();
					this.CalibrationForm.Dispose();
					this.checkBoxLens.Checked = true;
					this.checkBoxDriver.Checked = true;
					Cursor.Show();
					this.SetDriverLessCalibrationData(4, (byte)(this.calibrationMargin * 100f), this.srcX, this.srcY, false);
					Thread.Sleep(1000);
					this.buttonSaveparam_Click(null, null);
					this.cursorControl = false;
					this.IntoCalibration = false;
					break;
				}
				break;
			case 1:
			{
				int calibrationState = this.calibrationState;
				switch (calibrationState)
				{
				case 1:
					num = (float)((int)((float)this.screenWidth * this.calibrationMargin));
					num2 = (float)((int)((float)this.screenHeight * this.calibrationMargin));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 2:
					num = (float)((int)((float)this.screenWidth * this.calibrationMargin));
					num2 = (float)((int)((float)this.screenHeight * 0.5));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 3:
					num = (float)((int)((float)this.screenWidth * this.calibrationMargin));
					num2 = (float)this.screenHeight - (float)((int)((float)this.screenHeight * this.calibrationMargin));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 4:
					num = (float)((int)((float)this.screenWidth * 0.5));
					num2 = (float)this.screenHeight - (float)((int)((float)this.screenHeight * this.calibrationMargin));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 5:
					num = (float)((int)((float)this.screenWidth * 0.5));
					num2 = (float)((int)((float)this.screenHeight * 0.5));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 6:
					num = (float)((int)((float)this.screenWidth * 0.5));
					num2 = (float)((int)((float)this.screenHeight * this.calibrationMargin));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 7:
					num = (float)this.screenWidth - (float)this.screenWidth * this.calibrationMargin;
					num2 = (float)((int)((float)this.screenHeight * this.calibrationMargin));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 8:
					num = (float)this.screenWidth - (float)((int)((float)this.screenWidth * this.calibrationMargin));
					num2 = (float)((int)((float)this.screenHeight * 0.5));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 9:
					num = (float)this.screenWidth - (float)((int)((float)this.screenWidth * this.calibrationMargin));
					num2 = (float)this.screenHeight - (float)((int)((float)this.screenHeight * this.calibrationMargin));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 10:
					windowHandle = Win32Api.FindWindow(null, "LightPenIII");
					if (windowHandle != IntPtr.Zero)
					{
						Win32Api.SendMessage(windowHandle, 32791u, IntPtr.Zero, IntPtr.Zero);
					}
					this.CalibrationForm.Close();
					this.CalibrationForm.Dispose();
					checkBoxMask_CheckedChanged(null, null);

					this.checkBoxLens.Checked = true;
					this.checkBoxDriver.Checked = true;
					Cursor.Show();
					this.SetDriverLessCalibrationData(9, (byte)(this.calibrationMargin * 100f), this.srcX, this.srcY, false);
					Thread thread3 = new Thread(jobSave);
					thread3.Start();
					this.cursorControl = false;
					this.IntoCalibration = false;
					break;
				}
				break;
			}
			case 2:
				switch (this.calibrationState)
				{
				case 1:
					num = (float)((int)((float)this.screenWidth * this.calibrationMargin));
					num2 = (float)((int)((float)this.screenHeight * this.calibrationMargin));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 2:
					num = (float)((int)((float)this.screenWidth * this.calibrationMargin));
					num2 = (float)((int)((float)this.screenHeight * 0.25));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 3:
					num = (float)((int)((float)this.screenWidth * this.calibrationMargin));
					num2 = (float)((int)((float)this.screenHeight * 0.5));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 4:
					num = (float)((int)((float)this.screenWidth * this.calibrationMargin));
					num2 = (float)((int)((float)this.screenHeight * 0.75));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 5:
					num = (float)((int)((float)this.screenWidth * this.calibrationMargin));
					num2 = (float)this.screenHeight - (float)((int)((float)this.screenHeight * this.calibrationMargin));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 6:
					num = (float)((int)((float)this.screenWidth * 0.25));
					num2 = (float)this.screenHeight - (float)((int)((float)this.screenHeight * this.calibrationMargin));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 7:
					num = (float)((int)((float)this.screenWidth * 0.25));
					num2 = (float)((int)((float)this.screenHeight * 0.75));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 8:
					num = (float)((int)((float)this.screenWidth * 0.25));
					num2 = (float)((int)((float)this.screenHeight * 0.5));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 9:
					num = (float)((int)((float)this.screenWidth * 0.25));
					num2 = (float)((int)((float)this.screenHeight * 0.25));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 10:
					num = (float)((int)((float)this.screenWidth * 0.25));
					num2 = (float)((int)((float)this.screenHeight * this.calibrationMargin));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 11:
					num = (float)((int)((float)this.screenWidth * 0.5));
					num2 = (float)((int)((float)this.screenHeight * this.calibrationMargin));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 12:
					num = (float)((int)((float)this.screenWidth * 0.5));
					num2 = (float)((int)((float)this.screenHeight * 0.25));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 13:
					num = (float)((int)((float)this.screenWidth * 0.5));
					num2 = (float)((int)((float)this.screenHeight * 0.5));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 14:
					num = (float)((int)((float)this.screenWidth * 0.5));
					num2 = (float)((int)((float)this.screenHeight * 0.75));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 15:
					num = (float)((int)((float)this.screenWidth * 0.5));
					num2 = (float)this.screenHeight - (float)((int)((float)this.screenHeight * this.calibrationMargin));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 16:
					num = (float)((int)((float)this.screenWidth * 0.75));
					num2 = (float)this.screenHeight - (float)((int)((float)this.screenHeight * this.calibrationMargin));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 17:
					num = (float)((int)((float)this.screenWidth * 0.75));
					num2 = (float)((int)((float)this.screenHeight * 0.75));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 18:
					num = (float)((int)((float)this.screenWidth * 0.75));
					num2 = (float)((int)((float)this.screenHeight * 0.5));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 19:
					num = (float)((int)((float)this.screenWidth * 0.75));
					num2 = (float)((int)((float)this.screenHeight * 0.25));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 20:
					num = (float)((int)((float)this.screenWidth * 0.75));
					num2 = (float)((int)((float)this.screenHeight * this.calibrationMargin));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 21:
					num = (float)this.screenWidth - (float)((int)((float)this.screenWidth * this.calibrationMargin));
					num2 = (float)((int)((float)this.screenHeight * this.calibrationMargin));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 22:
					num = (float)this.screenWidth - (float)((int)((float)this.screenWidth * this.calibrationMargin));
					num2 = (float)((int)((float)this.screenHeight * 0.25));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 23:
					num = (float)this.screenWidth - (float)((int)((float)this.screenWidth * this.calibrationMargin));
					num2 = (float)((int)((float)this.screenHeight * 0.5));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 24:
					num = (float)this.screenWidth - (float)((int)((float)this.screenWidth * this.calibrationMargin));
					num2 = (float)((int)((float)this.screenHeight * 0.75));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 25:
					num = (float)this.screenWidth - (float)((int)((float)this.screenWidth * this.calibrationMargin));
					num2 = (float)this.screenHeight - (float)((int)((float)this.screenHeight * this.calibrationMargin));
					this.target_Click();
					this.dstX[this.calibrationState - 1] = num;
					this.dstY[this.calibrationState - 1] = num2;
					break;
				case 26:
				{
					windowHandle = Win32Api.FindWindow(null, "LightPenIII");
					if (windowHandle != IntPtr.Zero)
					{
						Win32Api.SendMessage(windowHandle, 32791u, IntPtr.Zero, IntPtr.Zero);
					}
					this.CalibrationForm.Close();
					this.CalibrationForm.Dispose();
					this.checkBoxLens.Checked = true;
					this.checkBoxDriver.Checked = true;
					Cursor.Show();
					this.SetDriverLessCalibrationData25P(0, (byte)(this.calibrationMargin * 100f), this.srcX, this.srcY, false);
					Thread.Sleep(1500);
					this.SetDriverLessCalibrationData25P(10, (byte)(this.calibrationMargin * 100f), this.srcX, this.srcY, false);
					Thread.Sleep(1500);
					this.SetDriverLessCalibrationData25P(20, (byte)(this.calibrationMargin * 100f), this.srcX, this.srcY, false);
					Thread thread4 = new Thread(jobSave);
					thread4.Start();
					this.cursorControl = false;
					this.IntoCalibration = false;
					break;
				}
				}
				break;
			}
			if (this.calibrationState == 1)
			{
				this.CalibrationForm.target2.Visible = true;
				return;
			}
			this.CalibrationForm.target2.Visible = false;
		}
		public void SetDriverLessCalibrationData25P(byte calibrationpoins, byte edgepercent, float[] PointsX, float[] PointsY, bool RunLensCorrection)
		{
			MainForm.Worker worker = new MainForm.Worker(this.USBDevicePID, calibrationpoins, edgepercent, PointsX, PointsY, RunLensCorrection);
			Thread thread = new Thread(new ThreadStart(worker.DoSetDriverLessCalibrationData25P));
			thread.Start();
			while (!thread.IsAlive)
			{
			}
			Thread.Sleep(this.CmdTimeout);
			this.textBoxMSG.Text = " SetDriverLessCalibrationData25P >> OK";
			if (thread.IsAlive)
			{
				worker.RequestStop();
			}
			thread.Abort();
		}
		private void CalibrationForm_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				IntPtr windowHandle = Win32Api.FindWindow(null, "LightPenIII");
				if (windowHandle != IntPtr.Zero)
				{
					Win32Api.SendMessage(windowHandle, 32791u, IntPtr.Zero, IntPtr.Zero);
				}
				Cursor.Show();
				checkBoxMask_CheckedChanged(null, null);
				this.checkBoxLens.Checked = true;
				this.checkBoxDriver.Checked = true;
				this.CalibrationForm.Close();
				this.CalibrationForm.Dispose();
				this.cursorControl = false;
				this.IntoCalibration = false;
				this.calibrationState = 0;
				return;
			}
			if (e.KeyCode == Keys.Up)
			{
				if (this.calibrationState > 1)
				{
					this.calibrationState--;
				}
				this.doCalibration();
				this.CalibrationForm.Refresh();
			}
			if (e.KeyCode == Keys.D)
			{
				this.CalibrationForm.target.Image = this.bmpDOWN;
				this.CalibrationForm.Refresh();
			}
			else if (e.KeyCode == Keys.U)
			{
				this.CalibrationForm.target.Image = this.bmpUP;
				this.CalibrationForm.Refresh();
			}
			if (this.calibrationState == 1)
			{
				this.CalibrationForm.target2.Visible = true;
				return;
			}
			this.CalibrationForm.target2.Visible = false;
		}
	}
}
