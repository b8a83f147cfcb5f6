/*
 * Handles the form's timer ticks, context-menu items and trouble-viewer dialog, and builds the
 * region gain table that is later sent to the device. Menu handlers act only while b_IsDeviceOn is
 * set. They call the matching button or radio handlers directly with null arguments, then read the
 * mode back from the device so the check marks follow what the device reports. The two gain-table
 * builders rasterize a distortion-corrected mask polygon on an 8-pixel grid into NewRegionGain,
 * which timerLoadRegion_Tick hands to buttonRegionGain_Click. Several one-shot WinForms timers
 * sequence auto calibration, debounce the sensitivity slider and close a message box found by its
 * window title.
 */
namespace FENTANEX
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Media;
    using System.Threading;
    using System.Timers;
    using System.Windows.Forms;
    using AForge;
    using AForge.Imaging;
    using AForge.Imaging.Filters;
    using AForge.Video.DirectShow;
    using Microsoft.VisualBasic;
    using FENTANEX.Properties;

    public partial class MainForm : Form
	{
        /// <summary>
        /// Builds fresh instances of both dialogs on every call and replaces the autoMsgDialg and
        /// troubleDialg fields, so handlers are attached only to the new forms. The auto-message
        /// form is only created and wired here, not shown. Photo mode is switched on and the thread
        /// sleeps 200 ms before the trouble dialog is built; that dialog is shown owned by this
        /// form and then made topmost.
        /// </summary>
        private void ImageViewer()
        {
            this.autoMsgDialg = new AutoMsgForm();
            this.autoMsgDialg.buttonStart.Click += new EventHandler(this.buttonStart_Click);
            this.autoMsgDialg.buttonStart.MouseDown += new MouseEventHandler(this.buttonStart_MouseDown);
            this.autoMsgDialg.buttonStart.MouseUp += new MouseEventHandler(this.buttonStart_MouseUp);
            this.autoMsgDialg.Load += new EventHandler(this.autoMsgDialg_Load);
            this.ImagePhotoMode(true);
            Thread.Sleep(200);
            
            this.troubleDialg = new TroubleViewerForm();
            this.troubleDialg.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            this.troubleDialg.buttonCancel.MouseDown += new MouseEventHandler(this.buttonCancel_MouseDown);
            this.troubleDialg.buttonCancel.MouseUp += new MouseEventHandler(this.buttonCancel_MouseUp);
            this.troubleDialg.pictureBoxlight.Click += new EventHandler(this.pictureBoxlight_Click);
            this.troubleDialg.pictureBoxdark.Click += new EventHandler(this.pictureBoxdark_Click);
            // KeyPreview lets the dialog's KeyUp handler see keys even when a child control has
            // focus.
            this.troubleDialg.KeyPreview = true;
            this.troubleDialg.KeyUp += new KeyEventHandler(this.troubleDialg_KeyUp);
            this.troubleDialg.timer1.Tick += new EventHandler(this.Viewtimer1_Tick);
            this.troubleDialg.Load += new EventHandler(this.troubleDialg_Load);
            this.troubleDialg.Paint += new PaintEventHandler(this.troubleDialg_Paint);
            this.troubleDialg.ExposuretrackBar.ValueChanged += new EventHandler(this.troubleExposuretrackBar_ValueChanged);
            this.troubleDialg.FormClosed += new FormClosedEventHandler(this.troubleDialg_FormClosed);
            // Language 5 uses the separate default font at 11 points; every other language value
            // uses the default font at 10 points.
            if (this.Language != 5)
            {
                this.troubleDialg.buttonCancel.Font = new Font(this.defaultLangFont, 10f);
                this.troubleDialg.label1.Font = new Font(this.defaultLangFont, 10f);
            }
            else
            {
                this.troubleDialg.buttonCancel.Font = new Font(this.defaultKOLangFont, 11f);
                this.troubleDialg.label1.Font = new Font(this.defaultKOLangFont, 11f);
            }
            // Enabling the dialog timer before Show lets Viewtimer1_Tick start as soon as the
            // dialog's message loop runs.
            this.troubleDialg.timer1.Enabled = true;
            this.troubleDialg.Show(this);
            this.troubleDialg.TopMost = true;
        }

        /// <summary>
        /// Steps exposure down by one and stops at Minimum, because a TrackBar throws if Value is
        /// set outside its range; the change raises ValueChanged, which feeds MaskPhotoMode.
        /// </summary>
        private void pictureBoxdark_Click(object sender, EventArgs e)
        {
            if (this.troubleDialg.ExposuretrackBar.Value > this.troubleDialg.ExposuretrackBar.Minimum)
            {
                this.troubleDialg.ExposuretrackBar.Value--;
            }
        }

        /// <summary>
        /// Mirror of the dark button: raises exposure by one and stops at Maximum.
        /// </summary>
        private void pictureBoxlight_Click(object sender, EventArgs e)
        {
            if (this.troubleDialg.ExposuretrackBar.Value < this.troubleDialg.ExposuretrackBar.Maximum)
            {
                this.troubleDialg.ExposuretrackBar.Value++;
            }
        }
        private void checkBoxIOA_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Installation-dialog counterpart of the trouble dialog's dark button, with the same
        /// Minimum guard.
        /// </summary>
        private void installpictureBoxdark_Click(object sender, EventArgs e)
        {
            if (this.installationDialg.ExposuretrackBar.Value > this.installationDialg.ExposuretrackBar.Minimum)
            {
                this.installationDialg.ExposuretrackBar.Value--;
            }
        }

        /// <summary>
        /// Raises the installation exposure by one, capped at Maximum for the same range reason.
        /// </summary>
        private void installpictureBoxlight_Click(object sender, EventArgs e)
        {
            if (this.installationDialg.ExposuretrackBar.Value < this.installationDialg.ExposuretrackBar.Maximum)
            {
                this.installationDialg.ExposuretrackBar.Value++;
            }
        }

        /// <summary>
        /// Refresh forces an immediate repaint, so troubleDialg_Paint redraws the guide lines.
        /// </summary>
        private void checkBoxGuideline_CheckedChanged(object sender, EventArgs e)
        {
            this.troubleDialg.Refresh();
        }
         
        /// <summary>
        /// Pushes each exposure change to the device; the byte cast keeps only the low 8 bits, so
        /// the bar's range is expected to stay within 0 to 255.
        /// </summary>
        private void troubleExposuretrackBar_ValueChanged(object sender, EventArgs e)
        {
            this.MaskPhotoMode((byte)this.troubleDialg.ExposuretrackBar.Value);
        }

        /// <summary>
        /// Draws a 10-pixel white frame sized to the primary screen, plus vertical lines every 40
        /// pixels, leaving three columns free at the left and about two at the right. For a
        /// 1920x1080 screen the loop runs i = 3 to 45, giving 43 lines from x = 120 to x = 1800,
        /// each from y = 30 to y = 1050. The screen size is also stored in screenWidth and
        /// screenHeight.
        /// </summary>
        private void troubleDialg_Paint(object sender, PaintEventArgs e)
        {
            this.screenWidth = (float)Screen.PrimaryScreen.Bounds.Width;
            this.screenHeight = (float)Screen.PrimaryScreen.Bounds.Height;
            Graphics graphics = e.Graphics;
            int width = 10;
            Pen pen = new Pen(System.Drawing.Color.White, (float)width);
            Rectangle rect = new Rectangle(0, 0, (int)this.screenWidth, (int)this.screenHeight);
            graphics.DrawRectangle(pen, rect);
            for (int i = 3; i < (Screen.PrimaryScreen.Bounds.Width / 40) - 2; i++)
            {
                graphics.DrawLine(pen, new System.Drawing.Point(40 * i, 30), new System.Drawing.Point(40 * i, Screen.PrimaryScreen.Bounds.Height - 30));
            }
            // The pen holds a GDI+ resource and is disposed here, while the Graphics object
            // belongs to the paint event and is left alone.
            pen.Dispose();
        }
        
        private void mouseToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        
		/// <summary>
		/// Switches the device to touch mode, saves parameters, sets TouchDeviceFlag and checks
		/// this item, keeping the ON item as its inverse; nothing happens while the device is off.
		/// </summary>
		private void oFFToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (this.b_IsDeviceOn)
			{
				this.buttonTouchMode_Click(null, null);
				this.buttonSaveparam_Click(null, null);
				this.TouchDeviceFlag = true;
				this.oFFToolStripMenuItem.Checked = true;
				this.oNToolStripMenuItem.Checked = !this.oFFToolStripMenuItem.Checked;
			}
		}

		/// <summary>
		/// Mirror of the OFF item: switches to mouse mode, saves parameters, clears TouchDeviceFlag
		/// and checks the ON item.
		/// </summary>
		private void oNToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (this.b_IsDeviceOn)
			{
				this.buttonMouseMode_Click(null, null);
				this.buttonSaveparam_Click(null, null);
				this.TouchDeviceFlag = false;
				this.oFFToolStripMenuItem.Checked = false;
				this.oNToolStripMenuItem.Checked = !this.oFFToolStripMenuItem.Checked;
			}
		}

		/// <summary>
		/// One-shot: the timer stops itself first, so the sequence runs once per Start. It pulses
		/// checkBoxDriver with 50 ms and 500 ms pauses, ending checked when MouseorPoint is false
		/// and unchecked when it is true. Each change raises CheckedChanged, and the sleeps run on
		/// the UI thread.
		/// </summary>
		private void click_timer_Tick(object sender, EventArgs e)
		{
			this.click_timer.Stop();
			if (!this.MouseorPoint)
			{
				this.checkBoxDriver.Checked = true;
				Thread.Sleep(50);
				this.checkBoxDriver.Checked = false;
				Thread.Sleep(500);
				this.checkBoxDriver.Checked = true;
			}
			else
			{
				this.checkBoxDriver.Checked = false;
				Thread.Sleep(50);
				this.checkBoxDriver.Checked = true;
				Thread.Sleep(500);
				this.checkBoxDriver.Checked = false;
			}
		}

		/// <summary>
		/// Requests ceiling mounting through the radio handler, then reads the mode back; the check
		/// marks change only if the device now reports 1, so an unsuccessful switch leaves them as
		/// they were.
		/// </summary>
		private void CeilingToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (this.b_IsDeviceOn)
			{
				this.radioFrontCeiling_CheckedChanged(null, null);
				this.CMOSProjectorMode = this.GetCMOSMode();
				if (this.CMOSProjectorMode == 1)
				{
					this.DesktopToolStripMenuItem.Checked = false;
					this.CeilingToolStripMenuItem.Checked = !this.DesktopToolStripMenuItem.Checked;
				}
			}
		}

		/// <summary>
		/// Desktop counterpart: the check marks change only when the device reports mode 0 after
		/// the request.
		/// </summary>
		private void DesktopToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (this.b_IsDeviceOn)
			{
				this.radioFrontDesktop_CheckedChanged(null, null);
				this.CMOSProjectorMode = this.GetCMOSMode();
				if (this.CMOSProjectorMode == 0)
				{
					this.DesktopToolStripMenuItem.Checked = true;
					this.CeilingToolStripMenuItem.Checked = !this.DesktopToolStripMenuItem.Checked;
				}
			}
		}

		/// <summary>
		/// Resyncs the two check marks with the device mode on click; 0 shows desktop, and any
		/// other value shows ceiling.
		/// </summary>
		private void toolStripMenuItemMode_Click(object sender, EventArgs e)
		{
			this.CMOSProjectorMode = this.GetCMOSMode();
			if (this.CMOSProjectorMode == 0)
			{
				this.DesktopToolStripMenuItem.Checked = true;
				this.CeilingToolStripMenuItem.Checked = !this.DesktopToolStripMenuItem.Checked;
			}
			else
			{
				this.DesktopToolStripMenuItem.Checked = false;
				this.CeilingToolStripMenuItem.Checked = !this.DesktopToolStripMenuItem.Checked;
			}
		}

		/// <summary>
		/// Same resync on hover, so the check marks are current when the pointer reaches the item.
		/// </summary>
		private void toolStripMenuItemMode_MouseEnter(object sender, EventArgs e)
		{
			this.CMOSProjectorMode = this.GetCMOSMode();
			if (this.CMOSProjectorMode == 0)
			{
				this.DesktopToolStripMenuItem.Checked = true;
				this.CeilingToolStripMenuItem.Checked = !this.DesktopToolStripMenuItem.Checked;
			}
			else
			{
				this.DesktopToolStripMenuItem.Checked = false;
				this.CeilingToolStripMenuItem.Checked = !this.DesktopToolStripMenuItem.Checked;
			}
		}

		/// <summary>
		/// One-shot step after a region change. When UpdateMask is set, the gain table is rebuilt
		/// with SetManualGainTable unless SPType is 12, in which case the existing NewRegionGain is
		/// sent as it is. The table is sent through buttonRegionGain_Click, and the flag is cleared
		/// after a wait of 5 x CmdTimeout ms. A second wait of the same length always comes before
		/// the pen/touch mode is restored and the finish message shown.
		/// </summary>
		private void timerLoadRegion_Tick(object sender, EventArgs e)
		{
			this.timerLoadRegion.Enabled = false;
			if (this.UpdateMask)
			{
				if (this.SPType != 12)
				{
					this.SetManualGainTable();
				}
				this.buttonRegionGain_Click(null, null);
				Thread.Sleep((int)(this.CmdTimeout * 5));
				this.UpdateMask = false;
			}
            Thread.Sleep((int)(this.CmdTimeout * 5));
            this.SwitchPenTouchMode(this.PenMode, false);
			this.UserResetBoxOK("Info.", this.AutoFinishStr, this.OKStr, this.CancelStr, false, this.Language);
		}

		/// <summary>
		/// Builds the 60x128 gain table from the first four MaskBuffer corners. Each corner is
		/// distortion-corrected (source size 10240x7680 for SPType 15, otherwise 20480x7680) and
		/// divided by 16 into grid pixels. The polygon is then widened to x = 0 and x = 1280, and
		/// in mode 0 corners 2 and 3 are also moved 80 pixels down. Cells sampled at (k*8, j*8)
		/// outside it get 0; cells inside get 15 plus a weighted distance, capped at 255.
		/// </summary>
		private void SetManualGainTableP12()
		{
			GraphicsPath graphicsPath = new GraphicsPath();
			for (int i = 0; i < 4; i++)
			{
				float num = 0f;
				float num2 = 0f;
				int num3 = 10;
				if (this.SPType == 15)
				{
					this.DistortionCorrection(10240, 7680, 0, 0, this.MaskBuffer[i].X, this.MaskBuffer[i].Y, -num3, ref num, ref num2);
				}
				else
				{
					this.DistortionCorrection(20480, 7680, 0, 0, this.MaskBuffer[i].X, this.MaskBuffer[i].Y, -num3, ref num, ref num2);
				}
				
				// Dividing by 16 maps corrected coordinates into the grid's pixel space; the int
				// cast truncates toward zero.
				this.GainMaskBuffer[i].X = (int)(num / 16f);
				this.GainMaskBuffer[i].Y = (int)(num2 / 16f);
				this.GainMaskBufferTemp[i].X = this.GainMaskBuffer[i].X;
				this.GainMaskBufferTemp[i].Y = this.GainMaskBuffer[i].Y;
			}
			
            // Only the Temp copy is widened while GainMaskBuffer keeps the corrected corners, and
            // the mode 1 branch below takes its reference point from GainMaskBuffer.
            if (this.CMOSProjectorMode == 0)
			{
                this.GainMaskBufferTemp[0].X = 0;
				this.GainMaskBufferTemp[3].Y = this.GainMaskBufferTemp[3].Y + 80;
                this.GainMaskBufferTemp[3].X = 0;
                this.GainMaskBufferTemp[1].X = 1280;
				this.GainMaskBufferTemp[2].Y = this.GainMaskBufferTemp[2].Y + 80;
                this.GainMaskBufferTemp[2].X = 1280;
			}
			else
			{
				this.GainMaskBufferTemp[0].X = 0;
				this.GainMaskBufferTemp[3].X = 0;
				this.GainMaskBufferTemp[1].X = 1280;
				this.GainMaskBufferTemp[2].X = 1280;
			}
			// AddPolygon joins the points in array order, so the four corners must stay in order
			// around the outline.
			graphicsPath.AddPolygon(this.GainMaskBufferTemp);
			for (int j = 0; j < 60; j++)
			{
				for (int k = 0; k < 128; k++)
				{
					if (this.checkPointInArea(ref graphicsPath, k * 8, j * 8))
					{
						System.Drawing.Point point = new System.Drawing.Point(0, 0);
						float num4 = 0f;
						float num5;
						if (this.CMOSProjectorMode == 0)
						{
							// Because the widening above puts corners 2 and 3 at x = 1280 and x =
							// 0 in mode 0, this scale is always 195/1280 (about 0.152) and the
							// reference x is 640; the reference y is the lower of the two corners.
							num5 = 195f / (float)Math.Abs(this.GainMaskBufferTemp[2].X - this.GainMaskBufferTemp[3].X);
							point.X = (this.GainMaskBufferTemp[2].X + this.GainMaskBufferTemp[3].X) / 2;
							point.Y = ((this.GainMaskBufferTemp[2].Y > this.GainMaskBufferTemp[3].Y) ? this.GainMaskBufferTemp[2].Y : this.GainMaskBufferTemp[3].Y);
							// Weighted cell distance: horizontal cells count 1.35 and vertical
							// cells 0.45, both times 8, measured from cell ((x-128)/8, (y-128)/8).
							// With reference (640, 400), cell (64, 34) gives 0 and gain 15. Cell k
							// = 0 in the same row gives 64*8*1.35 = 691.2, and 0.152*691.2 + 15 is
							// about 120.
							float num6 = Math.Abs((float)(point.X - 128) / 8f - (float)k) * 8f * 1.35f;
							float num7 = Math.Abs((float)(point.Y - 128) / 8f - (float)j) * 8f * 0.45f;
							float num8 = num7 + num6;
                            num4 = ( num5 * num8 + 15f > 255f) ? 255f : (num5 * num8 + 15f);
						}
						else
						{
							point.X = (this.GainMaskBuffer[0].X + this.GainMaskBuffer[1].X) / 2;
							point.Y = (this.GainMaskBuffer[0].Y + this.GainMaskBuffer[1].Y) / 2;
							// Mode 1: the reference is the integer midpoint of corrected corners 0
							// and 1, with x shifted by 128 and both divided by 8 using integer
							// division. Horizontal cells weigh 1.45 and vertical cells 0.25, plus
							// 15, capped at 255.
							num4 = (Math.Abs((point.X - 128) / 8 - k) * 1.45f + Math.Abs(point.Y / 8 - j) * 0.25f + 15f <= 255f) ? (Math.Abs((point.X - 128) / 8 - k) * 1.45f + Math.Abs(point.Y / 8 - j) * 0.25f + 15f) : 255f;
						}
						// The float-to-byte cast truncates, so 120.3 becomes 120.
						this.NewRegionGain[j, k] = (byte)num4;
					}
					else
					{
						this.NewRegionGain[j, k] = 0;
					}
				}
			}
			graphicsPath.Dispose();
		}

		/// <summary>
		/// Builds the 60x80 gain table from every MaskBuffer point as a radial profile. Cells
		/// sampled at (k*8, j*8) inside the corrected mask polygon get a gain that rises with pixel
		/// distance from a reference point; cells outside get 0. The reference is corrected point 5
		/// in mode 0 and point 1 otherwise, so mode 0 needs at least six points. Only columns 0 to
		/// 79 are written, and columns from 80 up keep their earlier values.
		/// </summary>
		private void SetManualGainTable()
		{
			GraphicsPath graphicsPath = new GraphicsPath();
			for (int i = 0; i < this.GainMaskBuffer.Length; i++)
			{
				float num = 0f;
				float num2 = 0f;
				int num3 = 10;
				if (this.SPType == 15)
				{
					this.DistortionCorrection(10240, 7680, 0, 0, this.MaskBuffer[i].X, this.MaskBuffer[i].Y, -num3, ref num, ref num2);
				}
				else
				{
					this.DistortionCorrection(20480, 7680, 0, 0, this.MaskBuffer[i].X, this.MaskBuffer[i].Y, -num3, ref num, ref num2);
				}
				this.GainMaskBuffer[i].X = (int)(num / 16f);
				this.GainMaskBuffer[i].Y = (int)(num2 / 16f);
			}
			graphicsPath.AddPolygon(this.GainMaskBuffer);
			for (int j = 0; j < 60; j++)
			{
				for (int k = 0; k < 80; k++)
				{
					if (this.checkPointInArea(ref graphicsPath, k * 8, j * 8))
					{
						int num4;
						if (this.CMOSProjectorMode == 0)
						{
							num4 = (int)Math.Sqrt(Math.Pow((double)(k * 8 - (int)this.GainMaskBuffer[5].X), 2.0) + Math.Pow((double)(j * 8 - (int)this.GainMaskBuffer[5].Y), 2.0));
						}
						else
						{
							num4 = (int)Math.Sqrt(Math.Pow((double)(k * 8 - (int)this.GainMaskBuffer[1].X), 2.0) + Math.Pow((double)(j * 8 - (int)this.GainMaskBuffer[1].Y), 2.0));
						}
						// A distance of 220 px or more gets GainMax, 50 px or less gets GainMin,
						// and in between the gain grows linearly. Example: GainMin 20, GainMax 120
						// and distance 135 give 100 * 85 / 170 + 20 = 70.
						int num5 = 220;
						if (num4 >= num5)
						{
							this.NewRegionGain[j, k] = this.GainMax;
						}
						else if (num4 < num5 && num4 > 50)
						{
							this.NewRegionGain[j, k] = (byte)(((float)this.GainMax - (float)this.GainMin) * (float)(num4 - 50) / (float)(num5 - 50) + (float)this.GainMin);
						}
						else
						{
							this.NewRegionGain[j, k] = this.GainMin;
						}
					}
					else
					{
						this.NewRegionGain[j, k] = 0;
					}
				}
			}
			graphicsPath.Dispose();
		}

		/// <summary>
		/// Tests a pixel against the path's fill area with GraphicsPath.IsVisible, using the path's
		/// default alternate (even-odd) fill mode.
		/// </summary>
		public bool checkPointInArea(ref GraphicsPath Mypath, int xpoint, int ypoint)
		{
			System.Drawing.Point point = new System.Drawing.Point();
			point.X = xpoint;
			point.Y = ypoint;
			return Mypath.IsVisible(point);
		}

		/// <summary>
		/// Recomputes the nine calibration points before repainting, so the picture box draws the
		/// fresh values.
		/// </summary>
		private void tabControl2_Click(object sender, EventArgs e)
		{
			this.Get9Point();
			this.pictureBoxCalibration.Refresh();
		}

		/// <summary>
		/// Reads the device source value on a worker thread built with a device ID string and the
		/// value 165. The loop spins until the thread has started, then polls RequestWait about
		/// once per millisecond until it returns 255. If CmdTimeout polls pass first, RequestStop
		/// is called instead. Whatever RequestValue returns, including after a timeout, is shown in
		/// textBoxMSG before the thread is aborted.
		/// </summary>
		private void pictureBoxSource_Click(object sender, EventArgs e)
		{
			if (this.b_IsDeviceOn)
			{
				MainForm.Worker worker = new MainForm.Worker("hid#vid_0451&pid_4421&mi_00", 165);
				Thread thread = new Thread(new ThreadStart(worker.DoSetSourceWork));
				thread.Start();
				do
				{
				} while (!thread.IsAlive);
				byte b = 0;
				int num = 0;
				while (b != 255)
				{
					b = worker.RequestWait();
					Thread.Sleep(1);
					num++;
					if (num > (int)this.CmdTimeout)
					{
						worker.RequestStop();
						break;
					}
				}
				this.textBoxMSG.Text = "Source >> " + worker.RequestValue().ToString();
				thread.Abort();
			}
		}

		/// <summary>
		/// One-shot: clears Trigerflag once the delay after a calibration touch has passed;
		/// touchdelaytimer_Tick starts it.
		/// </summary>
		private void timerdelaytriger_Tick(object sender, EventArgs e)
		{
			this.timerdelaytriger.Stop();
			this.Trigerflag = false;
		}

		/// <summary>
		/// Applies the slider on release. Its position indexes SMMode, so SMMode needs one entry
		/// per position, and the label shows the position counted from 1.
		/// </summary>
		private void ThresholdtrackBar_MouseUp(object sender, MouseEventArgs e)
		{
		    if (this.b_IsDeviceOn)
		    {
                this.numericUpDownSM.Value = this.SMMode[this.ThresholdtrackBar.Value];
		        this.labelSensivity.Text = (this.ThresholdtrackBar.Value+1).ToString();
                this.SwitchPenTouchMode(this.PenMode, false);
		    }
		}

		/// <summary>
		/// Debounced apply: fires once the scroll pause runs out, stops itself, and applies the
		/// same settings as the MouseUp handler.
		/// </summary>
		private void timerSTriger_Tick(object sender, EventArgs e)
		{
			this.timerSTriger.Stop();
            if(this.b_IsDeviceOn)
            {
		        this.numericUpDownSM.Value = this.SMMode[this.ThresholdtrackBar.Value];
				this.labelSensivity.Text = (this.ThresholdtrackBar.Value+1).ToString();
                this.SwitchPenTouchMode(this.PenMode, false);
            }
		}
		/// <summary>
		/// Restarts the countdown on every scroll event; Stop followed by Start resets a WinForms
		/// timer, so timerSTriger fires only after the slider has been still for a full interval.
		/// </summary>
		private void ThresholdtrackBar_Scroll(object sender, EventArgs e)
		{
			if (!this.timerSTriger.Enabled)
			{
				this.timerSTriger.Enabled = true;
				this.timerSTriger.Start();
			}
			else
			{
				this.timerSTriger.Stop();
				this.timerSTriger.Start();
			}
		}

		/// <summary>
		/// One-shot after calibration touches. Up to 5 captured points pick NewPoint[3], and more
		/// pick NewPoint[7]; that point goes to calibrationstateNew and the counters reset. The
		/// chime plays and timerdelaytriger starts only if that timer is not already running, so
		/// repeated taps inside the delay make no further sound. A non-zero calibrationState
		/// restores the target image.
		/// </summary>
		private void touchdelaytimer_Tick(object sender, EventArgs e)
		{
			this.touchdelaytimer.Enabled = false;
			int num;
			if (this.pointindex <= 5)
			{
				num = 3;
			}
			else
			{
				num = 7;
			}
			this.calibrationstateNew(this.NewPoint[num]);
			this.pointindex = 0;
			this.calibrationPencount = 0;
			if (!this.timerdelaytriger.Enabled)
			{
				this.timerdelaytriger.Enabled = true;
				SoundPlayer soundPlayer = new SoundPlayer("c:\\Windows\\Media\\chimes.wav");
				soundPlayer.Play();
			}
			if (this.calibrationState > 0)
			{
				this.CalibrationForm.target.Image = this.bmpUP;
			}
		}

		/// <summary>
		/// One-shot: when MaskOrCalibration is 0, it drops partly captured touch points, restores
		/// the target image during calibration and clears Trigerflag. If any of that throws, the
		/// catch still resets both counters and the flag, so capture starts over from zero.
		/// </summary>
		private void Filtertimer_Tick(object sender, EventArgs e)
		{
			this.Filtertimer.Enabled = false;
			try
			{
				if (this.MaskOrCalibration == 0)
				{
					this.pointindex = 0;
					this.calibrationPencount = 0;
					if (this.IntoCalibration)
					{
						this.CalibrationForm.target.Image = this.bmpUP;
					}
					this.Trigerflag = false;
				}
			}
			catch (Exception)
			{
				this.pointindex = 0;
				this.calibrationPencount = 0;
				this.Trigerflag = false;
			}
		}

		private void labelTitle_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Each StartKiller variant creates a new one-shot timer and replaces _TimersTimer.
		/// Timer_Tick stops the timer that fired, so an earlier timer still runs out on its own.
		/// This variant takes the interval in milliseconds and also refreshes CMOSProjectorMode
		/// from the device.
		/// </summary>
		private void StartKiller3(int mseconds)
		{
			this._TimersTimer = new System.Windows.Forms.Timer();
			this._TimersTimer.Interval = mseconds;
			this._TimersTimer.Tick += this.Timer_Tick;
			this._TimersTimer.Start();
			this.CMOSProjectorMode = this.GetCMOSMode();
		}

		/// <summary>
		/// Fixed 2000 ms variant, without the mode refresh.
		/// </summary>
		private void StartKiller()
		{
			this._TimersTimer = new System.Windows.Forms.Timer();
			this._TimersTimer.Interval = 2000;
			this._TimersTimer.Tick += this.Timer_Tick;
			this._TimersTimer.Start();
		}

		/// <summary>
		/// Fixed 800 ms variant, without the mode refresh.
		/// </summary>
		private void StartKiller2()
		{
            this._TimersTimer = new System.Windows.Forms.Timer();
            this._TimersTimer.Interval = 800;
            this._TimersTimer.Tick += this.Timer_Tick;
            this._TimersTimer.Start();
		}

		/// <summary>
		/// One-shot: stops the timer that fired and unchecks checkBoxDriver.
		/// </summary>
		private void RedoTimer_Tick(object sender, EventArgs e)
		{
			((System.Windows.Forms.Timer)sender).Stop();
			this.checkBoxDriver.Checked = false;
		}

		/// <summary>
		/// Closes the message box first, then stops the timer that fired, so it acts only once.
		/// </summary>
		private void Timer_Tick(object sender, EventArgs e)
		{
			this.KillMessageBox();
			((System.Windows.Forms.Timer)sender).Stop();
		}

		/// <summary>
		/// One-shot start of auto calibration. After photo mode and a 5 x CmdTimeout ms wait, it
		/// connects over UVC. On success MaskOrCalibration becomes 2, a window found by its title
		/// gets a custom message if it exists, and AutoCalibration runs. On failure it disconnects,
		/// waits again and retries exactly once; a second failure shows the UVC error box instead.
		/// </summary>
		private void TimerUI_Tick(object sender, EventArgs e)
		{
			((System.Windows.Forms.Timer)sender).Stop();
            this.ImagePhotoMode(true);
			Thread.Sleep((int)(this.CmdTimeout * 5));
            if (UVCConnect())
            {
                this.MaskOrCalibration = 2;
                IntPtr intPtr = Win32Api.FindWindow(null, "LightPenIII");

                if (intPtr != IntPtr.Zero)
                {	
                    Win32Api.SendMessage(intPtr, 32790u, IntPtr.Zero, IntPtr.Zero);
                }
                this.AutoCalibration();
            }
			else
			{
				this.disconnectButton_Click(null, null);
                Thread.Sleep((int)(this.CmdTimeout * 5));
                if (UVCConnect())
                {
                    this.MaskOrCalibration = 2;
                    IntPtr intPtr2 = Win32Api.FindWindow(null, "LightPenIII");

                    if (intPtr2 != IntPtr.Zero)
                    {
                        Win32Api.SendMessage(intPtr2, 32790u, IntPtr.Zero, IntPtr.Zero);
                    }
                    this.AutoCalibration();
                }
                else
                {
                    this.UserResetBoxFail("Info.", this.Msg_UVCERROR, this.OKStr, this.CancelStr, false, this.Language);
                }
				
			}
		}

		/// <summary>
		/// Looks up the top-level window whose title exactly matches the one buttonStart_Click_1
		/// gives the process box, and posts it message 16. PostMessage returns without waiting, and
		/// nothing happens if no such window exists.
		/// </summary>
		private void KillMessageBox()
		{
			IntPtr intPtr = FindWindow(null, "Anto Info.");
			if (intPtr != IntPtr.Zero)
			{
				int msg = 16;
				Win32Api.PostMessage(intPtr, msg, IntPtr.Zero, IntPtr.Zero);
			}
		}

		/// <summary>
		/// Auto mode schedules TimerUI_Tick at 1000 ms and the box-closing timer at 800 ms,
		/// disables functions and only then shows the process box under the title KillMessageBox
		/// looks for. The box close is therefore timed ahead of the calibration start. Manual mode
		/// unchecks the driver box, checks the mask box and runs ManualCalibration directly.
		/// </summary>
		private void buttonStart_Click_1(object sender, EventArgs e)
		{
		    if (this.b_IsDeviceOn)
		    {
                if (this.radioButtonAuto.Checked)
				{
					this._TimersTimerUI = new System.Windows.Forms.Timer();
					this._TimersTimerUI.Interval = 1000;
					this._TimersTimerUI.Tick += this.TimerUI_Tick;
					this._TimersTimerUI.Start();

					this.MaskOrCalibration = 2;
					this.StartKiller3(800);
					this.EnableFunction(false);
					this.UserProcessBoxOK("Anto Info.", this.ProcessStr, this.OKStr, this.CancelStr, false, this.Language, this.EDIGeneric);

				}
                else
				{
                    this.checkBoxDriver.Checked = false;
                    if (this.PenMode == 0)
					{
                        this.checkBoxMask.Checked = true;
					}
					else
					{
                        this.checkBoxMask.Checked = true;
					}
					this.ManualCalibration();
				}
		    }
		}

		/// <summary>
		/// Stores whether auto is selected and saves the settings at once.
		/// </summary>
		private void radioButtonAuto_Click(object sender, EventArgs e)
		{
		    Settings.Default.AutoSetting = (this.radioButtonAuto.Checked ? true : false);
		    Settings.Default.Save();
		}

		/// <summary>
		/// Stores the inverse of the manual button, so both handlers give AutoSetting the same
		/// meaning: true means auto.
		/// </summary>
		private void radioButtonManual_Click(object sender, EventArgs e)
		{
            Settings.Default.AutoSetting = (this.radioButtonManual.Checked ? false : true);
		    Settings.Default.Save();
		}
		/// <summary>
		/// Disposes designer-created components only on explicit disposal, then lets the base form
		/// release its handle and controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
    }
}
