/*
 * Drives touch-screen calibration and the mask settings that follow it. A background loop reads
 * HID input reports and hands each one to the UI thread. doCalibration places nine targets in a
 * serpentine order and records their screen positions, while calibrationstate and
 * calibrationstateNew record the sensed touch for each step and advance only after a large enough
 * move. State 10 applies the data and restores pen or finger settings. MaskdoCalibration moves one
 * target around four corners and commits the mask, and ReduceMaskAnti and FinalMask adjust the
 * corners through DistortionCorrection, sharing Global.Recoveryflag. Polygon tests and
 * SetDigitalGain work in a 3008x1920 sensor space.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Threading ;
using System.Diagnostics;
using Microsoft.Win32;
using System.Drawing.Drawing2D;
using System.Data;
using System.Management;


namespace ObdaNor
{
	public partial class DriverForm: System.Windows.Forms.Form
	{	
	
	   /// <summary>
	   /// Never returns, so it must run on its own thread. Each pass starts an overlapped read into
	   /// one reused buffer, waits up to 1000 ms for the event, and on a signal passes the buffer
	   /// to ShowData on the UI thread. It then resets the event. Invoke is synchronous, so the
	   /// handler finishes with the buffer before the next read overwrites it.
	   /// </summary>
	   private void ReadDataThread() 
		{
			const uint WAIT_OBJECT_0 = 0;
			int iBytesRead = 0;
			int iWaitResult = -1;
						
			Win32Api.OVERLAPPED overlappedInstance = new Win32Api.OVERLAPPED();

			// A manual-reset event that starts nonsignaled. Because it is manual-reset, the
			// ResetEvent at the end of each pass is what stops the next wait from returning at
			// once on the old signal.
			IntPtr eventHandle = Win32Api.CreateEvent(IntPtr.Zero, true, false, "");
			overlappedInstance.EventHandle = eventHandle;
			overlappedInstance.Offset = 0;
			overlappedInstance.OffsetHigh = 0;
	
			
			Byte[] hidReport = new Byte[OpenCapabilities.InputReportByteLength];
            while (true) 
			{
				// The buffer length comes from the opened device's capabilities, so a report fills
				// the array exactly.
				Win32Api.ReadFile(OpenHIDHandle, hidReport, OpenCapabilities.InputReportByteLength, out iBytesRead, ref overlappedInstance);
                
				// Wait for a report to be received.

				iWaitResult = Win32Api.WaitForSingleObject(eventHandle, 1000);

				// & on bools evaluates both sides, and both must hold. A timeout or failed wait
				// (any result other than 0) or an unassigned ShowData skips the dispatch for this
				// pass.
				if ((iWaitResult == WAIT_OBJECT_0) & (ShowData != null))
				{
					try 
					{
					
				      // Runs ShowData on the UI thread and blocks until it returns. Any exception
				      // from the handler or from Invoke is discarded, so the loop keeps reading.
				      Invoke(ShowData, new object[] { hidReport });
					}
					catch
					{}		
               }
				
				// Reset the event object's state to nonsignaled
				Win32Api.ResetEvent(eventHandle);
     }
 }
 /// <summary>
 /// Does nothing but warn when TouchDriver.exe is missing from the current directory. Otherwise it
 /// syncs the current user's Run key with the StartUp checkbox: checked adds a value holding this
 /// executable's path if none exists, and unchecked removes the value if present.
 /// </summary>
 private void StartUp_Click(object sender, System.EventArgs e)
	{
			string path=System.IO.Directory.GetCurrentDirectory()+"\\TouchDriver.exe";

			bool ExistFlag = System.IO.File.Exists(path);
			if (ExistFlag == false)
			{
				MessageBox.Show("Could not found TouchDriver!");
				return;
			}

			RegistryKey hklm = Registry.CurrentUser;
			// The key is opened writable so that SetValue and DeleteValue are allowed; each branch
			// closes it.
			RegistryKey software = hklm.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true);

		
			if (StartUp.Checked)
			{
				if (software.GetValue("ObdaNor") == null)
				{
					// ExpandString lets environment variables in the stored path be expanded when
					// the value is read.
					software.SetValue("ObdaNor", Application.ExecutablePath, RegistryValueKind.ExpandString);
					StartUp.Checked = true;
				}
				else
				{
					MessageBox.Show("The entry already exists");
				}
				software.Close();
			}
			else
				
				
			{
			  // The presence check matters because DeleteValue with one argument throws when the
			  // value does not exist.
			  if (software.GetValue("ObdaNor") != null)software.DeleteValue("ObdaNor");
			  StartUp.Checked = false;
			  software.Close();
			}				
			            

	}

		
	/// <summary>
	/// Launches LightPenIII.exe from the current directory, with that directory as its working
	/// directory, or shows a message when the file is absent.
	/// </summary>
	private void ExecuteLightPenIII_Click(object sender, System.EventArgs e)
	{
			
		bool ExistFlag;
		string path=System.IO.Directory.GetCurrentDirectory()+"\\LightPenIII.exe";
		ExistFlag=System.IO.File.Exists(path);

		if (ExistFlag == true)
		{
			System.Diagnostics.ProcessStartInfo LightPenIIIProcess=new ProcessStartInfo();
			LightPenIIIProcess.WorkingDirectory=System.IO.Directory.GetCurrentDirectory();
			LightPenIIIProcess.FileName="LightPenIII.exe";	
			Process.Start(LightPenIIIProcess);

		}
		else
		{

			MessageBox.Show("Could Not found LightPenIII ");
		}
				
	}


		
private void Calibration_Click(object sender, System.EventArgs e)
	{
	}
			
	
		/// <summary>
		/// Appends a fixed four-corner polygon (0,1920), (0,0), (3008,1000), (2300,1920) to path2
		/// for checkPointInMaskArea. Call it once per path: under GraphicsPath's default alternate
		/// fill mode, an identical second polygon makes the overlapping area test as outside.
		/// </summary>
		public void AddcheckPointMaskArea()
		{

			pts3[0].X =0;
			pts3[0].Y =1920;
			pts3[1].X=0;
			pts3[1].Y=0;
			pts3[2].X=3008;
			pts3[2].Y=1000;
			pts3[3].X=2300;
			pts3[3].Y=1920;

			path2.AddPolygon(pts3);
			
		}
		/// <summary>
		/// Appends the full 3008x1920 rectangle to path1, with the same once-only rule as the mask
		/// polygon.
		/// </summary>
		public void AddcheckPointArea()
		{
            pts1[0].X =0;
            pts1[0].Y =0;
            pts1[1].X=3008;
            pts1[1].Y=0;
            pts1[2].X=3008;
            pts1[2].Y=1920;
            pts1[3].X=0;
            pts1[3].Y=1920;

			path1.AddPolygon(pts1);
			
		}
		/// <summary>
		/// Coordinates are truncated toward zero before the test, so (12.9, 7.99) is tested as (12,
		/// 7).
		/// </summary>
		public bool checkPointInMaskArea(double xpoint, double ypoint) 
		{
			Point p1= new Point();
			p1.X=(int)xpoint;
			p1.Y=(int)ypoint;
			if  (path2.IsVisible(p1))
				return true;
			else
				return false ;
			
		}

		public bool checkPointInArea(double xpoint, double ypoint) 
		{
			Point p1= new Point();
			p1.X=(int)xpoint;
			p1.Y=(int)ypoint;
			if  (path1.IsVisible(p1))
				return true ;
			else
				return true;
			
		}
		 /// <summary>
		 /// Returns false when p lies strictly closer than keyValue to any stored centre point, and
		 /// true otherwise, including when the list is empty. For example, p (10,10) against a
		 /// stored (13,14) gives distance 5: false for a keyValue of 6, true for 5.
		 /// </summary>
		 bool check_CenterPoints_Diatance(Point p)
		{
			bool returnvalue=true; 

			if (centerPoint.Count >= 1)
			{

				double dist;
				for (int i = 0; i < centerPoint.Count; i++) 
				{
					 dist = Math.Sqrt(Math.Pow(p.X - centerPoint[i].X, 2) 
											   +Math.Pow(p.Y - centerPoint[i].Y, 2));

					if (dist < keyValue) 
					{
						returnvalue = false;
						break;
					}
				}
			}

			return returnvalue;
			}

		/// <summary>
		/// Steps 1 to 4 each call Masktarget_Click. Steps 2 to 4 first move target3 to the next
		/// corner, calibrationMargin3 in from the edges. Without MaskCeiling the order is
		/// bottom-left, top-right, bottom-right; with it, the corners are mirrored to top-right,
		/// bottom-left, top-left. Step 5 commits the mask, and other states do nothing.
		/// </summary>
		public void MaskdoCalibration()
		{  
			  
			if (MaskCalibrationForm == null)
				return;

			switch(MaskcalibrationState)
			{
				case 1:
					Masktarget_Click();
					break;
				case 2: 
					// Example of the right-hand x: screenWidth 1920, calibrationMargin3 0.1 and a
					// 60-pixel box give 1920 - 192 - 30 = 1698.
					if (MaskCeiling)
						target3.Location = new Point((int)(screenWidth -((int)(screenWidth * calibrationMargin3)) - target3.Width / 2), (int)((screenHeight * calibrationMargin3)) - target3.Height / 2);
					else
						target3.Location = new Point((int)(screenWidth * calibrationMargin3) - target3.Width / 2, (int)screenHeight - ((int)(screenHeight * calibrationMargin3)) - target3.Height / 2);
      
		            Masktarget_Click();
					break;
				case 3: 
					if (MaskCeiling)
						target3.Location = new Point((int)(screenWidth *calibrationMargin3) - target3.Width / 2, (int)screenHeight - ((int)(screenHeight * calibrationMargin3)) - target3.Height / 2);
					else
						target3.Location = new Point((int)(screenWidth - ((int)(screenWidth * calibrationMargin3)) - target3.Width / 2), (int)(screenHeight * calibrationMargin3) - target3.Height / 2);
					
     
					Masktarget_Click();
					break;
				case 4: 
					if (MaskCeiling)
						target3.Location = new Point((int)(screenWidth * calibrationMargin3) - target3.Width / 2, (int)((screenHeight * calibrationMargin3)) - target3.Height / 2);
					else
						target3.Location = new Point((int)(screenWidth - ((int)(screenWidth * calibrationMargin3)) - target3.Width / 2), (int)screenHeight - ((int)(screenHeight * calibrationMargin3)) - target3.Height / 2);
				
					
					Masktarget_Click();
					break;
				// Commits the four measured corners into Global.MaskP1-P4. Convert.ToInt32 rounds
				// to nearest even on .5, so 10.5 becomes 10 and 11.5 becomes 12. The mask and
				// buffers are then rebuilt, the cursor shown, and HID restarted. The form is
				// closed and disposed before chaining into a new automatic mask pass.
				case 5:
					MaskAutoState =  true;
					MaskCalibration = false;
		   
					Global.MaskP1.X = Convert.ToInt32(MaskdstX[0]);
					Global.MaskP1.Y = Convert.ToInt32(MaskdstY[0]);
					Global.MaskP2.X = Convert.ToInt32(MaskdstX[1]);
					Global.MaskP2.Y = Convert.ToInt32(MaskdstY[1]);
					Global.MaskP3.X = Convert.ToInt32(MaskdstX[2]);
					Global.MaskP3.Y = Convert.ToInt32(MaskdstY[2]);
					Global.MaskP4.X = Convert.ToInt32(MaskdstX[3]);
					Global.MaskP4.Y = Convert.ToInt32(MaskdstY[3]);
		  
					UpdateMask();
					UpdateMaskBufferData();
					ReLoadPreMaskData();
					DrawCalibrationPoint();
					Cursor.Show();
					cursorControl = true;
					IntoCalibration = false;
					StartHID();
                    MaskCalibrationForm.Close();
                    MaskCalibrationForm.Dispose();
					// Passing nulls works because the menu handler ignores its arguments; it
					// clears the driver checkbox and runs AutoMaskProcess again.
					autoMaskToolStripMenuItem_Click(null, null);
					break;
			}	
		}
		/// <summary>
		/// Works as a toggle on Global.Recoveryflag. When the flag is false, each corner goes
		/// through DistortionCorrection with 20480, 7680 and -5, and the flag is set. When it is
		/// true, the corners are restored from DMaskP1-P4, which this method never writes. The flag
		/// is not cleared on restore, so later calls keep restoring. Both branches then refresh the
		/// text boxes and call UpdateMask.
		/// </summary>
		public void ReduceMaskAnti()
		{
			int Integer= 5;		
			Point downcorrect=new Point(0,0);
			
			if (Global.Recoveryflag == false)
			{   

				// Each corner is processed in turn through the shared AutoX/AutoY fields and
				// truncated to int before the next corner reuses them.
				DistortionCorrection(20480,7680,0, 0,Global.MaskP1.X,Global.MaskP1.Y, -Integer,ref AutoX, ref AutoY);				
				Global.MaskP1.X = (int)AutoX;
				Global.MaskP1.Y	 = (int)AutoY;	
				DistortionCorrection(20480,7680,0, 0,Global.MaskP2.X,Global.MaskP2.Y, -Integer,ref AutoX, ref AutoY);
				Global.MaskP2.X = (int)AutoX;
				Global.MaskP2.Y	= (int)AutoY;
				DistortionCorrection(20480,7680,0, 0,Global.MaskP3.X,Global.MaskP3.Y, -Integer,ref AutoX, ref AutoY);
				Global.MaskP3.X = (int)AutoX;
				Global.MaskP3.Y	= (int)AutoY;
				DistortionCorrection(20480,7680,0, 0,Global.MaskP4.X,Global.MaskP4.Y, -Integer,ref AutoX, ref AutoY);

				Global.MaskP4.X = (int)AutoX;
				Global.MaskP4.Y	= (int)AutoY;

				Global.Recoveryflag = true;
			}
			else
			{
				Global.MaskP1 = DMaskP1;
				Global.MaskP2 = DMaskP2;
				Global.MaskP3 = DMaskP3;
				Global.MaskP4 = DMaskP4;	
		
				
			}
				textBoxP1X.Text = Global.MaskP1.X.ToString();
				textBoxP1Y.Text = Global.MaskP1.Y.ToString();
				textBoxP2X.Text = Global.MaskP2.X.ToString();
				textBoxP2Y.Text = Global.MaskP2.Y.ToString();
				textBoxP3X.Text= Global.MaskP3.X.ToString();
				textBoxP3Y.Text = Global.MaskP3.Y.ToString();
				textBoxP4X.Text = Global.MaskP4.X.ToString();
				textBoxP4Y.Text = Global.MaskP4.Y.ToString();	
				UpdateMask();
		
		}
		/// <summary>
		/// Runs only while Global.Recoveryflag is false. It reads the four corners from the preview
		/// dialog's text boxes, passes each through DistortionCorrection with 20480, 11520 and -9,
		/// and sets the flag, after which ReduceMaskAnti takes its restore branch. Non-numeric text
		/// makes Convert.ToInt32 throw before the flag is set. The text boxes are refreshed either
		/// way, but unlike ReduceMaskAnti there is no UpdateMask here.
		/// </summary>
		public void FinalMask()
		{
                  int Integer = 9;		
				  Point downcorrect=new Point(0,0);
				
				
			if (Global.Recoveryflag == false)
			{ 
				Global.MaskP1.X = Convert.ToInt32(fullpreviewDialog.textBoxPX1.Text);
				Global.MaskP1.Y = Convert.ToInt32(fullpreviewDialog.textBoxPY1.Text);
				
				DistortionCorrection(20480,11520,0, 0,Global.MaskP1.X,Global.MaskP1.Y, -Integer,ref AutoX, ref AutoY);
				Global.MaskP1.X = (int)AutoX;
				Global.MaskP1.Y	= (int)AutoY;
				Global.MaskP2.X = Convert.ToInt32(fullpreviewDialog.textBoxPX2.Text);
				Global.MaskP2.Y = Convert.ToInt32(fullpreviewDialog.textBoxPY2.Text);
				DistortionCorrection(20480,11520,0, 0,Global.MaskP2.X,Global.MaskP2.Y, -Integer,ref AutoX, ref AutoY);
				Global.MaskP2.X = (int)AutoX;
				Global.MaskP2.Y	= (int)AutoY;
				Global.MaskP3.X = Convert.ToInt32(fullpreviewDialog.textBoxPX3.Text);
				Global.MaskP3.Y = Convert.ToInt32(fullpreviewDialog.textBoxPY3.Text);
				DistortionCorrection(20480,11520,0, 0,Global.MaskP3.X,Global.MaskP3.Y, -Integer,ref AutoX, ref AutoY);
				Global.MaskP3.X = (int)AutoX;
				Global.MaskP3.Y	= (int)AutoY;
				Global.MaskP4.X = Convert.ToInt32(fullpreviewDialog.textBoxPX4.Text );
				Global.MaskP4.Y = Convert.ToInt32(fullpreviewDialog.textBoxPY4.Text );
				DistortionCorrection(20480,11520,0, 0,Global.MaskP4.X,Global.MaskP4.Y, -Integer,ref AutoX, ref AutoY);

				Global.MaskP4.X = (int)AutoX;
				Global.MaskP4.Y	= (int)AutoY;

				Global.Recoveryflag = true;
			}
				textBoxP1X.Text = Global.MaskP1.X.ToString();
				textBoxP1Y.Text = Global.MaskP1.Y.ToString();
				textBoxP2X.Text = Global.MaskP2.X.ToString();
				textBoxP2Y.Text = Global.MaskP2.Y.ToString();
				textBoxP3X.Text = Global.MaskP3.X.ToString();
				textBoxP3Y.Text = Global.MaskP3.Y.ToString();
				textBoxP4X.Text = Global.MaskP4.X.ToString();
				textBoxP4Y.Text = Global.MaskP4.Y.ToString();
		      
				

		}
		/// <summary>
		/// Positions for steps 1 to 9 visit a 3x3 grid in serpentine order: left column top to
		/// bottom, middle column bottom to top, right column top to bottom. Each step calls
		/// target_Click and stores the intended screen point in dstX/dstY[step-1]. Step 10 applies
		/// everything and restores normal operation.
		/// </summary>
		public void doCalibration()
		{
			if (CalibrationForm  == null)
				return;

			float xpos=0;
			float ypos=0;
			switch(calibrationState)
			{
				case 1:
                      // Margin offsets are truncated to whole pixels; for example, 1920x1080 with
                      // a margin of 0.1 gives (192, 108).
                      xpos=(int)(screenWidth * calibrationMargin);
					  ypos=(int)(screenHeight * calibrationMargin) ;
					  target_Click();
					       dstX[calibrationState - 1] = xpos ;
				           dstY[calibrationState - 1] = ypos ;	
					   break;
					   
			    case 2:
            
					  xpos=(int)((screenWidth * calibrationMargin));
					  ypos=(int)((screenHeight * 0.5));
					  target_Click();
					   dstX[calibrationState - 1] = xpos;
				       dstY[calibrationState - 1] = ypos;
					   break;

				case 3:

					xpos=(int)(screenWidth * calibrationMargin) ;
					// Bottom edge minus the truncated margin: 1080 - 108 = 972 in the example.
					ypos=( screenHeight-((int)(screenHeight * calibrationMargin))) ;
					target_Click();
					dstX[calibrationState - 1] = xpos;
				    dstY[calibrationState - 1] = ypos;
					break;
				case 4:
      
					 // Stepping from bottom-left to bottom-middle is the one horizontal move in
					 // the left and middle columns; calibrationstate therefore compares X at this
					 // step.
					 xpos=(int)((screenWidth * 0.5 ));
					 ypos=((screenHeight-((int)(screenHeight * calibrationMargin))));
					 target_Click();
				          dstX[calibrationState - 1] = xpos;
				          dstY[calibrationState - 1] = ypos;
					 break;

				case 5:

                        xpos=(int)((screenWidth * 0.5));
						ypos=(int)((screenHeight * 0.5 ));
						target_Click();
				       dstX[calibrationState - 1] = xpos ;
				       dstY[calibrationState - 1] = ypos;
					break;

				case 6:
						
						  xpos=(int)(screenWidth * 0.5);
						  ypos = (int)(screenHeight * calibrationMargin);
						  target_Click();
				   dstX[calibrationState - 1] = xpos ;
				   dstY[calibrationState - 1] = ypos ;
					break;

				case 7:
				
					   // Top-right: 1920 - 192 = 1728 in the example, the start of the right
					   // column.
					   xpos=((screenWidth-screenWidth * calibrationMargin));
					   ypos=(int)(screenHeight* calibrationMargin);
					   target_Click();
				       dstX[calibrationState - 1] =xpos;
				       dstY[calibrationState - 1] = ypos ;
					break;

				case 8:

						xpos=((screenWidth) - ((int)(screenWidth * calibrationMargin)));
						ypos=(int)( (screenHeight * 0.5) );
						target_Click();
				       dstX[calibrationState - 1] =xpos;
				       dstY[calibrationState - 1] = ypos;
					break;

				case 9:
						xpos=((screenWidth)-((int)(screenWidth * calibrationMargin)));
						ypos=((screenHeight-((int)(screenHeight * calibrationMargin))) );
									
						target_Click();
				   dstX[calibrationState - 1] =xpos;
				   dstY[calibrationState - 1] = ypos;
					break;

				case 10:
                    // Window lookup matches AutoMaskProcess. The 0x8017 message is skipped when
                    // ModuleCalibration is set.
                    IntPtr injectWindow = Win32Api.FindWindow(null, "LightPenIII");
                    if (injectWindow == IntPtr.Zero)
                    {
                        injectWindow = Win32Api.FindWindow(null, AppName);
                    }
					if (ModuleCalibration == false)
					{
						Win32Api.SendMessage(injectWindow, 0x8017, IntPtr.Zero, IntPtr.Zero);
					}
					ManualCalibrationReLoadMask();

                    // Process index 14 also triggers the install-cancel handler before the
                    // calibration window closes.
                    if (processindex == 14) { buttonInstallCancel_Click(null, null); }

					CalibrationForm.Close();
                    CalibrationForm.Dispose();
                    checkBoxLensCom.Checked = true;
                    checkBoxDriver.Checked = true;
                    // Checks the lens and driver boxes and then applies the pen or finger settings
                    // chosen in the combo box, which also writes the INI file.
                    SwitchPenTouchMode();
                   
					Cursor.Show();	
		      		// Passes 9 points, the margin as a whole percentage truncated to a byte (0.1
		      		// gives 10), and the measured srcX/srcY touches.
		      		SetDriverLessCalibrationData(9, (byte)(calibrationMargin*100),srcX,srcY,false );
                    SetCalibrationWarp();
					// Sleeps on the calling thread for half a second between SetCalibrationWarp
					// and button12_Click_1.
					Thread.Sleep(500);
				
					button12_Click_1(null,null);
					// In pen mode this calls SwitchDefaultTouchMode, which records finger settings
					// in the INI file and then returns the live settings to pen mode.
					if ( PenMode == 1  ) SwitchDefaultTouchMode ();
					cursorControl = false;
					IntoCalibration = false;
                    break;
				   
			}
        }
        void SwitchDefaultTouchMode()
        {
            // Does nothing unless dis is set. It first applies finger settings, taken from the
            // arrays at the sensitivity track bar position, and writes them to the INI file. It
            // then reapplies pen settings (threshold PenModeThreshold, gain 32, region gain and
            // background off, sync disabled) without writing again. The file ends up holding
            // finger values while the live state is pen mode.
            if (dis)
            {
                numeric_threshold.Value = TouchModeThresholdArray[NewUI.ThresholdtrackBar.Value];
                numeric_AGain.Value = TouchModeGainArray[NewUI.ThresholdtrackBar.Value];
                checkBoxRegionGain.Checked = true;
                checkbackground.Checked = true;
                btn_syncenable_Click(null, null);
                checkBoxDriver.Checked = true;
                Calldefaultflag = false;
                writeSettingToINI();
                PenMode = 1;
                numeric_threshold.Value = PenModeThreshold;
                numeric_AGain.Value = 32;
                checkBoxRegionGain.Checked = false;
                checkbackground.Checked = false;
                btn_syncdisable_Click(null, null);
            }
        }
        void SwitchPenTouchMode()
        {

            // Index 1 selects pen mode; any other index, including -1 for no selection, selects
            // finger mode.
            if (NewUI.comboBoxTouchMode.SelectedIndex == 1)		//pen mode
            {
                PenMode = 1;
                numeric_threshold.Value = PenModeThreshold;
                numeric_AGain.Value = 32;
                checkBoxRegionGain.Checked = false;
                checkbackground.Checked = false;
                btn_syncdisable_Click(null, null);
                NewUI.ThresholdtrackBar.Enabled = false;
                NewUI.labelTouchModeSelect.Text = PenModeStr;
                NewUI.labelsensitivity.Enabled = false;
                NewUI.labelSensivity.Enabled = false;
            }
            else		// Finger mode
            {
                PenMode = 0;
                // Both arrays are indexed by the track bar value, so they need an entry for every
                // position up to its maximum.
                numeric_AGain.Value = TouchModeGainArray[NewUI.ThresholdtrackBar.Value];
                numeric_threshold.Value = TouchModeThresholdArray[NewUI.ThresholdtrackBar.Value];
                checkBoxRegionGain.Checked = true;
                checkbackground.Checked = true;
                btn_syncenable_Click(null, null);
                NewUI.ThresholdtrackBar.Enabled = true;
                NewUI.labelTouchModeSelect.Text = TouchModeStr;
                NewUI.labelsensitivity.Enabled = true;
                NewUI.labelSensivity.Enabled = true;
            }

            // The tray icon changes only while VID_List has items; it shows the pen or touch icon
            // from resources embedded beside this type.
            if (VID_List.Items.Count > 0)
            {
                System.Drawing.Icon oldIcon = this.notifyIcon1.Icon;
                if (PenMode == 1)
                {
                    this.notifyIcon1.Icon = new System.Drawing.Icon(this.GetType(),"ConnectPen.ico");
                }
                else
                {
                    this.notifyIcon1.Icon = new System.Drawing.Icon(this.GetType(), "ConnectTouch.ico");
                }
                // The replaced icon is disposed unless it is null or the cached connect icon,
                // which stays usable elsewhere.
                if (oldIcon != null && oldIcon != this.connectIconCache) oldIcon.Dispose();
            }

            checkBoxDriver.Checked = true;
            writeSettingToINI();
        }

        /// <summary>
        /// Acts only when point 0 is at or above-left of point 3. X boundaries lie at 0, 17, 48, 69
        /// and 88 percent of the span from point 0, then 3008, all divided by 4. Y boundaries lie
        /// at 0, point 0, 43, 71 and 87 percent of the span, then 1920, also divided by 4.
        /// Otherwise nothing changes.
        /// </summary>
        void SetDigitalGain(Single[] possrcX, Single[] possrcY)
        {
            if ((possrcX[0] <= possrcX[3]) && (possrcY[0] <= possrcY[3]))
            {


                int x1, y1, s, t;

                x1 = 0;
                // Integer steps truncate in order. For example, X0=200 and X3=2800 give a span of
                // 2600, 2600*17/100 = 442, and (200+442)/4 = 160. Likewise t=362, u=498, v=622,
                // and w=752.
                s = ((int)possrcX[0] + Math.Abs((int)possrcX[3] - (int)possrcX[0]) * 17 / 100) / 4;
                t = ((int)possrcX[0] + Math.Abs((int)possrcX[3] - (int)possrcX[0]) * 48 / 100) / 4;
                int u = ((int)possrcX[0] + Math.Abs((int)possrcX[3] - (int)possrcX[0]) * 69 / 100) / 4;
                int v = ((int)possrcX[0] + Math.Abs((int)possrcX[3] - (int)possrcX[0]) * 88 / 100) / 4;
                int w = (int)(3008 / 4);

                y1 = 0;
                // The second Y boundary is point 0 itself, with no percentage added; the bottom
                // edge 1920/4 = 480 closes the grid.
                int p = (int)possrcY[0] / 4;
                int q = ((int)possrcY[0] + Math.Abs((int)possrcY[3] - (int)possrcY[0]) * 43 / 100) / 4;
                int h = ((int)possrcY[0] + Math.Abs((int)possrcY[3] - (int)possrcY[0]) * 71 / 100) / 4;
                int r = ((int)possrcY[0] + Math.Abs((int)possrcY[3] - (int)possrcY[0]) * 87 / 100) / 4;
                int k = (int)(1920 / 4);

                Global.RegionGridX[0] = x1;
                Global.RegionGridX[1] = s;
                Global.RegionGridX[2] = t;
                Global.RegionGridX[3] = u;
                Global.RegionGridX[4] = v;
                Global.RegionGridX[5] = w;

                Global.RegionGridY[0] = y1;
                Global.RegionGridY[1] = p;
                Global.RegionGridY[2] = q;
                Global.RegionGridY[3] = h;
                Global.RegionGridY[4] = r;
                Global.RegionGridY[5] = k;

                UpdateDigitalGain(1);
            }
        }
        /// <summary>
        /// Same step logic as calibrationstate, but it takes the sensed point as an argument and
        /// advances only when the touch has moved more than 50 from the previous one. Until then
        /// the touch overwrites the same slot. Vertical steps compare Y and horizontal steps (4 and
        /// 7) compare X. Step 1 is ignored while RedoCaliflag is set.
        /// </summary>
        private void calibrationstateNew(Point downpoint)
        {
            switch (calibrationState)
            {
                case 1:

                    if (!RedoCaliflag)
                    {
                        srcX[calibrationState - 1] = (int)(downpoint.X);
                        srcY[calibrationState - 1] = (int)(downpoint.Y);

                        calibrationState = 2;
                        // Hides target2 when leaving step 1; the next target is placed by
                        // doCalibration.
                        target2.Visible = false;
                        doCalibration();
                        if (checkBox4.Checked)
                        {
                            // A chime plays only when checkBox4 is checked; the sound file path is
                            // fixed.
                            System.Media.SoundPlayer player = new System.Media.SoundPlayer("c:\\Windows\\Media\\chimes.wav");
                            player.Play();
                        }
                    }
                    break;
                case 2:

                    srcX[calibrationState - 1] = (int)(downpoint.X);
                    srcY[calibrationState - 1] = (int)(downpoint.Y);

                    // For example, srcY[0]=300 and a touch at y=320 differ by 20, so the state
                    // stays 2; a touch at y=900 moves it to 3.
                    if (Math.Abs(srcY[calibrationState - 2] - srcY[calibrationState - 1]) > 50)
                    {
                        if (checkBox4.Checked)
                        {
                            System.Media.SoundPlayer player = new System.Media.SoundPlayer("c:\\Windows\\Media\\chimes.wav");
                            player.Play();
                        }
                        calibrationState = 3;
                        doCalibration();
                    }
                    break;
                case 3:
                    srcX[calibrationState - 1] = (int)(downpoint.X);
                    srcY[calibrationState - 1] = (int)(downpoint.Y);

                    if (Math.Abs(srcY[calibrationState - 2] - srcY[calibrationState - 1]) > 50)
                    {
                        if (checkBox4.Checked)
                        {
                            System.Media.SoundPlayer player = new System.Media.SoundPlayer("c:\\Windows\\Media\\chimes.wav");
                            player.Play();
                        }
                        calibrationState = 4;
                        doCalibration();
                    }
                    break;
                case 4:
                    srcX[calibrationState - 1] = (int)(downpoint.X);
                    srcY[calibrationState - 1] = (int)(downpoint.Y);

                    // Step 4 goes from the bottom-left to the bottom-middle target, so the X
                    // difference is checked instead of Y.
                    if (Math.Abs(srcX[calibrationState - 2] - srcX[calibrationState - 1]) > 50)
                    {
                        if (checkBox4.Checked)
                        {
                            System.Media.SoundPlayer player = new System.Media.SoundPlayer("c:\\Windows\\Media\\chimes.wav");
                            player.Play();
                        }
                        calibrationState = 5;
                        doCalibration();
                    }

                    break;
                case 5:

                    srcX[calibrationState - 1] = (int)(downpoint.X);
                    srcY[calibrationState - 1] = (int)(downpoint.Y);
                    if (Math.Abs(srcY[calibrationState - 2] - srcY[calibrationState - 1]) > 50)
                    {
                        calibrationState = 6;
                        doCalibration();
                        if (checkBox4.Checked)
                        {
                            System.Media.SoundPlayer player = new System.Media.SoundPlayer("c:\\Windows\\Media\\chimes.wav");
                            player.Play();
                        }
                    }
                    break;

                case 6:

                    srcX[calibrationState - 1] = (int)(downpoint.X);
                    srcY[calibrationState - 1] = (int)(downpoint.Y);
                    if (Math.Abs(srcY[calibrationState - 2] - srcY[calibrationState - 1]) > 50)
                    {
                        calibrationState = 7;
                        doCalibration();
                        if (checkBox4.Checked)
                        {
                            System.Media.SoundPlayer player = new System.Media.SoundPlayer("c:\\Windows\\Media\\chimes.wav");
                            player.Play();
                        }
                    }
                    break;
                case 7:
                    srcX[calibrationState - 1] = (int)(downpoint.X);
                    srcY[calibrationState - 1] = (int)(downpoint.Y);

                    // Step 7 moves from the middle column's top to the top-right target, the
                    // second horizontal move, so X is compared.
                    if (Math.Abs(srcX[calibrationState - 2] - srcX[calibrationState - 1]) > 50)
                    {
                        calibrationState = 8;
                        doCalibration();
                        if (checkBox4.Checked)
                        {
                            System.Media.SoundPlayer player = new System.Media.SoundPlayer("c:\\Windows\\Media\\chimes.wav");
                            player.Play();
                        }
                    }
                    break;
                case 8:

                    srcX[calibrationState - 1] = (int)(downpoint.X);
                    srcY[calibrationState - 1] = (int)(downpoint.Y);
                    if (Math.Abs(srcY[calibrationState - 2] - srcY[calibrationState - 1]) > 50)
                    {
                        calibrationState = 9;
                        doCalibration();
                        if (checkBox4.Checked)
                        {
                            System.Media.SoundPlayer player = new System.Media.SoundPlayer("c:\\Windows\\Media\\chimes.wav");
                            player.Play();
                        }
                    }
                    break;
                case 9:

                    srcX[calibrationState - 1] = (int)(downpoint.X);
                    srcY[calibrationState - 1] = (int)(downpoint.Y);
                    if (Math.Abs(srcY[calibrationState - 2] - srcY[calibrationState - 1]) > 50)
                    {
                        // Reaching state 10 makes doCalibration apply the nine recorded points and
                        // end calibration.
                        calibrationState = 10;
                        doCalibration();
                        if (checkBox4.Checked)
                        {
                            System.Media.SoundPlayer player = new System.Media.SoundPlayer("c:\\Windows\\Media\\chimes.wav");
                            player.Play();
                        }

                    }
                    break;
            }
        }
         /// <summary>
         /// Records CursorX/CursorY for the current step. In normal mode it advances only after a
         /// move of more than 500 from the previous touch, checking Y on vertical steps and X on
         /// steps 4 and 7. In MaskSetingMode only steps 1 to 4 take part, capturing mask corners
         /// P1, P2, P4 and P3 in that order and then jumping straight to state 10.
         /// </summary>
         void calibrationstate()
        {
            switch (calibrationState)
            {
                case 1:

                    if (!RedoCaliflag)
                    {
                        if (MaskSetingMode)
                        {
                            // In mask mode the touch replaces Global.MaskP1 directly, and
                            // srcX/srcY are left untouched.
                            Global.MaskP1.X = (int)(CursorX);
                            Global.MaskP1.Y = (int)(CursorY);
                        } 
                        else
                        {
                            srcX[calibrationState - 1] = (int)(CursorX);
                            srcY[calibrationState - 1] = (int)(CursorY);
                        }
                        calibrationState = 2;
                        doCalibration();
                        if (checkBox4.Checked)
                        {
                            System.Media.SoundPlayer player = new System.Media.SoundPlayer("c:\\Windows\\Media\\chimes.wav");
                            player.Play();
                        }
                    }
                    break;
                case 2:
                    if (MaskSetingMode)
                    {
                        Global.MaskP2.X = (int)(CursorX);
                        Global.MaskP2.Y = (int)(CursorY);

                        // P2 must lie more than 150 away from P1 in X; for example, P1.X 400 and a
                        // touch at 500 differ by 100, so the step repeats.
                        if (Math.Abs(Global.MaskP2.X - Global.MaskP1.X) > 150)
                        {

                            if (checkBox4.Checked)
                            {
                                System.Media.SoundPlayer player = new System.Media.SoundPlayer("c:\\Windows\\Media\\chimes.wav");
                                player.Play();
                            }
                            calibrationState = 3;
                            doCalibration();
                        }
                    }
                    else
                    {
                        srcX[calibrationState - 1] = (int)(CursorX);
                        srcY[calibrationState - 1] = (int)(CursorY);

                        if (Math.Abs(srcY[calibrationState - 2] - srcY[calibrationState - 1]) > 500)
                        {

                            if (checkBox4.Checked)
                            {
                                System.Media.SoundPlayer player = new System.Media.SoundPlayer("c:\\Windows\\Media\\chimes.wav");
                                player.Play();
                            }
                            calibrationState = 3;
                            doCalibration();
                        }
                    }
                    break;
                case 3:
                    if (MaskSetingMode)
                    {
                        Global.MaskP4.X = (int)(CursorX);
                        // The third touch in mask mode fills P4, not P3, and is compared in X
                        // against P2.
                        Global.MaskP4.Y = (int)(CursorY);

                        if (Math.Abs(Global.MaskP4.X - Global.MaskP2.X) > 500)
                        {
                            if (checkBox4.Checked)
                            {
                                System.Media.SoundPlayer player = new System.Media.SoundPlayer("c:\\Windows\\Media\\chimes.wav");
                                player.Play();
                            }
                            calibrationState = 4;
                            doCalibration();
                        }
                    }
                    else
                    {
                        {
                            srcX[calibrationState - 1] = (int)(CursorX);
                            srcY[calibrationState - 1] = (int)(CursorY);

                            if (Math.Abs(srcY[calibrationState - 2] - srcY[calibrationState - 1]) > 500)
                            {
                                if (checkBox4.Checked)
                                {
                                    System.Media.SoundPlayer player = new System.Media.SoundPlayer("c:\\Windows\\Media\\chimes.wav");
                                    player.Play();
                                }
                                calibrationState = 4;
                                doCalibration();
                            }
                        }
                    }
                    break;
                case 4:
                    if (MaskSetingMode)
                    {
                        Global.MaskP3.X = (int)(CursorX);
                        Global.MaskP3.Y = (int)(CursorY);

                        // Once P3 lies more than 500 away from P4 in X, the state jumps from 4 to
                        // 10, skipping grid steps 5 to 9.
                        if (Math.Abs(Global.MaskP3.X - Global.MaskP4.X) > 500)
                        {

                            if (checkBox4.Checked)
                            {
                                System.Media.SoundPlayer player = new System.Media.SoundPlayer("c:\\Windows\\Media\\chimes.wav");
                                player.Play();
                            }
                            calibrationState = 10;
                            doCalibration();
                        }
                    }
                    else
                    {

                        srcX[calibrationState - 1] = (int)(CursorX);
                        srcY[calibrationState - 1] = (int)(CursorY);

                        if (Math.Abs(srcX[calibrationState - 2] - srcX[calibrationState - 1]) > 500)
                        {
                            if (checkBox4.Checked)
                            {
                                System.Media.SoundPlayer player = new System.Media.SoundPlayer("c:\\Windows\\Media\\chimes.wav");
                                player.Play();
                            }
                            calibrationState = 5;
                            doCalibration();
                        }
                    }
                    break;
                case 5:

                    // From step 5 on, touches always fill srcX/srcY, whether or not MaskSetingMode
                    // is set.
                    srcX[calibrationState - 1] = (int)CursorX;
                    srcY[calibrationState - 1] = (int)CursorY;
                    if (Math.Abs(srcY[calibrationState - 2] - srcY[calibrationState - 1]) > 500)
                    {
                        calibrationState = 6;
                        doCalibration();
                        if (checkBox4.Checked)
                        {
                            System.Media.SoundPlayer player = new System.Media.SoundPlayer("c:\\Windows\\Media\\chimes.wav");
                            player.Play();
                        }
                    }
                    break;

                case 6:

                    srcX[calibrationState - 1] = (int)CursorX;
                    srcY[calibrationState - 1] = (int)CursorY;
                    if (Math.Abs(srcY[calibrationState - 2] - srcY[calibrationState - 1]) > 500)
                    {
                        calibrationState = 7;
                        doCalibration();
                        if (checkBox4.Checked)
                        {
                            System.Media.SoundPlayer player = new System.Media.SoundPlayer("c:\\Windows\\Media\\chimes.wav");
                            player.Play();
                        }
                    }
                    break;
                case 7:

                    srcX[calibrationState - 1] = (int)CursorX;
                    srcY[calibrationState - 1] = (int)CursorY;

                    if (Math.Abs(srcX[calibrationState - 2] - srcX[calibrationState - 1]) > 500)
                    {
                        calibrationState = 8;
                        doCalibration();
                        if (checkBox4.Checked)
                        {
                            System.Media.SoundPlayer player = new System.Media.SoundPlayer("c:\\Windows\\Media\\chimes.wav");
                            player.Play();
                        }
                    }
                    break;
                case 8:

                    srcX[calibrationState - 1] = (int)CursorX;
                    srcY[calibrationState - 1] = (int)CursorY;
                    if (Math.Abs(srcY[calibrationState - 2] - srcY[calibrationState - 1]) > 500)
                    {
                        calibrationState = 9;
                        doCalibration();
                        if (checkBox4.Checked)
                        {
                            System.Media.SoundPlayer player = new System.Media.SoundPlayer("c:\\Windows\\Media\\chimes.wav");
                            player.Play();
                        }
                    }
                    break;
                case 9:

                    srcX[calibrationState - 1] = (int)CursorX;
                    srcY[calibrationState - 1] = (int)CursorY;
                    if (Math.Abs(srcY[calibrationState - 2] - srcY[calibrationState - 1]) > 500)
                    {
                        calibrationState = 10;
                        doCalibration();
                        if (checkBox4.Checked)
                        {
                            System.Media.SoundPlayer player = new System.Media.SoundPlayer("c:\\Windows\\Media\\chimes.wav");
                            player.Play();
                        }
                    }
                    break;
            }
        }



	}
}
