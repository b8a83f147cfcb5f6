/*
 * Keeps the touch-screen coordinate warp matched to the primary display and fills preview bitmaps
 * from the USB camera device. CheckScreenCaliFlag reads the aspect ratio and resolution and copies
 * that ratio's four stored source corners into srcX/srcY. It then derives four destination corners
 * inset by calibrationMargin, hands both sets to warper, computes the warp and re-enables cursor
 * control and HID, sometimes after asking the user in an "Info." message box whether to
 * recalibrate. The three image loaders share one request/reply pattern over OpenHIDHandle: for
 * each 80x60 tile they write a request holding the tile origin, then read replies until 80 of them
 * carry the leading byte 4, each reply giving 60 grey pixels.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.Diagnostics;
using System.Management;
using System.Net.NetworkInformation;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Diagnostics.Eventing;
using AForge.Video.DirectShow;
using AForge.Video;
using System.Diagnostics.Eventing.Reader;
namespace ObdaNor
{
    public partial class DriverForm : Form
    {
		/// <summary>
		/// Counts ticks, and on the seventh tick, when getOSLegacy gives "8" or "7", runs
		/// CheckScreenCaliFlag and restarts the count. For any other OS string the counter is
		/// never reset, so it passes 7 and the equality test is not met again.
		/// </summary>
		private void ScreenpoolingTimer_Tick(object sender, EventArgs e)
		{
			ScreenpoolingTimerCounter++;
			if(ScreenpoolingTimerCounter == 7)
			{
				if(((OSver.getOSLegacy().ToString() == "8" || OSver.getOSLegacy().ToString() == "7")))
				{
					CheckScreenCaliFlag();
					ScreenpoolingTimerCounter = 0;
				}
			}
		}

		/// <summary>
		/// Chooses the corner set for the current aspect ratio and rebuilds the warp. It does
		/// nothing while a window titled "Info." exists, which is also the caption of both prompts
		/// it shows, so a repeated call cannot stack a second prompt. It also does nothing while
		/// b_IsDeviceOn is false. Every path past those checks ends the same way: destination
		/// corners, source corners, computeWarp, UpdateTrackingUtilization, cursorControl on,
		/// IntoCalibration off, then StartHID.
		/// </summary>
		private void CheckScreenCaliFlag()
		{
			// The ratio string is matched exactly against "4:3", "16:9", "16:10" and "5:4"; any
			// other value falls through to the srcX_else/srcY_else set.
			string _tmpstr = CheckAspectRatio();
            // Set only when the ratio matched none of the four named ones; together with
            // flagothers it decides whether the resolution-change prompt can appear.
            bool otherResCheck = false;
			// Local snapshot of the live size; the fields screenWidth/screenHeight keep the size
			// used by the last warp until a branch below copies this snapshot into them.
			int ScreenWidth = Screen.PrimaryScreen.Bounds.Width;
			int ScreenHeight = Screen.PrimaryScreen.Bounds.Height;
			// A null class name makes FindWindow match by window title alone.
			IntPtr hRet = FindWindow(null, "Info.");
			if(hRet == IntPtr.Zero)
			{
				if((this.b_IsDeviceOn))
				{
					// Raised when the matched ratio's flag (flag43, flag1609, flag1610, flag54 or
					// flagothers) is zero, which routes control to the first prompt instead of the
					// later paths.
					bool showmsg = false;
					label17.Text = _tmpstr;
					label18.Text = Screen.PrimaryScreen.Bounds.Width + "x" + Screen.PrimaryScreen.Bounds.Height;
					// Each branch copies all four corner pairs from that ratio's stored arrays,
					// index 0 to 3, in the order the warper calls later take them.
					if((_tmpstr == "4:3"))
					{
						srcX[0] = srcXFourThree[0];
						srcY[0] = srcYFourThree[0];
						srcX[1] = srcXFourThree[1];
						srcY[1] = srcYFourThree[1];
						srcX[2] = srcXFourThree[2];
						srcY[2] = srcYFourThree[2];
						srcX[3] = srcXFourThree[3];
						srcY[3] = srcYFourThree[3];
						if((this.flag43 == 0))
						{
							showmsg = true;
						}
					}
					else
					{
						if((_tmpstr == "16:9"))
						{
							srcX[0] = srcXSixteenNine[0];
							srcY[0] = srcYSixteenNine[0];
							srcX[1] = srcXSixteenNine[1];
							srcY[1] = srcYSixteenNine[1];
							srcX[2] = srcXSixteenNine[2];
							srcY[2] = srcYSixteenNine[2];
							srcX[3] = srcXSixteenNine[3];
							srcY[3] = srcYSixteenNine[3];
							if((this.flag1609 == 0))
							{
								showmsg = true;
							}
						}
						else
						{
							if((_tmpstr == "16:10"))
							{
								srcX[0] = srcXSixteenTen[0];
								srcY[0] = srcYSixteenTen[0];
								srcX[1] = srcXSixteenTen[1];
								srcY[1] = srcYSixteenTen[1];
								srcX[2] = srcXSixteenTen[2];
								srcY[2] = srcYSixteenTen[2];
								srcX[3] = srcXSixteenTen[3];
								srcY[3] = srcYSixteenTen[3];
								if((this.flag1610 == 0))
								{
									showmsg = true;
								}
							}
							else
							{
								if((_tmpstr == "5:4"))
								{
									srcX[0] = srcXFiveFour[0];
									srcY[0] = srcYFiveFour[0];
									srcX[1] = srcXFiveFour[1];
									srcY[1] = srcYFiveFour[1];
									srcX[2] = srcXFiveFour[2];
									srcY[2] = srcYFiveFour[2];
									srcX[3] = srcXFiveFour[3];
									srcY[3] = srcYFiveFour[3];
									if((this.flag54 == 0))
									{
										showmsg = true;
									}
								}
								else
								{
								    // Fallback set for an unrecognised ratio; only this branch
								    // sets otherResCheck, so only here can the later stored-size
								    // comparison apply.
								    srcX[0] = srcX_else[0];
                                    srcY[0] = srcY_else[0];
                                    srcX[1] = srcX_else[1];
                                    srcY[1] = srcY_else[1];
                                    srcX[2] = srcX_else[2];
                                    srcY[2] = srcY_else[2];
                                    srcX[3] = srcX_else[3];
                                    srcY[3] = srcY_else[3];
                                    otherResCheck = true;
									if((this.flagothers == 0))
									{
										showmsg = true;
									}
								}
							}
						}
					}

                    // Shows the selected source corners as "(x,y)" text; this runs before any
                    // prompt, so the labels show the stored set even if the user then cancels.
                    Pt1_list.Text = "(" + srcX[0].ToString() + "," + srcY[0].ToString() + ")";
                    Pt2_list.Text = "(" + srcX[1].ToString() + "," + srcY[1].ToString() + ")";
                    Pt3_list.Text = "(" + srcX[2].ToString() + "," + srcY[2].ToString() + ")";
                    Pt4_list.Text = "(" + srcX[3].ToString() + "," + srcY[3].ToString() + ")";

					if((showmsg))
					{
						DialogResult result2;
						// The prompt text ends with the live size, e.g. "< 0 x 0---->1920x1080>".
						// OK and Cancel both rebuild the warp; only OK also opens image
						// calibration.
						result2 = MessageBox.Show(resStr2 + Environment.NewLine + "< 0 x 0---->" + ScreenWidth.ToString() + "x" + ScreenHeight.ToString() + ">", "Info.", MessageBoxButtons.OKCancel);
						if((result2 == DialogResult.OK))
						{
							// The size is committed to the fields first because the corner
							// formulas read screenWidth/screenHeight, not the local snapshot.
							screenWidth = ScreenWidth;
							screenHeight = ScreenHeight;
							// Destination corners are the screen inset by calibrationMargin on
							// every side, in the order top-left, top-right, bottom-left,
							// bottom-right. With width 1366 and a margin of 0.05, X0 and X2 become
							// (int)68.3 = 68 and X3 becomes 1366 - 68 = 1298, while X1 keeps the
							// fraction: 1366 - 68.3 = 1297.7.
							dstX[0]=(int)((float)(screenWidth * calibrationMargin));
				            dstY[0]=(int)((float)(screenHeight * calibrationMargin));
					        dstX[1]=(float)(screenWidth - screenWidth * calibrationMargin);
				            dstY[1]=(int)((float)(screenHeight * calibrationMargin));
			                dstX[2]=(int)((float)(screenWidth * calibrationMargin));
				            dstY[2]=(float)	  (screenHeight-(int)	((int)(screenHeight) * calibrationMargin));
					        dstX[3]=(float)	  (screenWidth-(int)	((int)(screenWidth) * calibrationMargin));
			                dstY[3]=(float)	  (screenHeight-(int)	((int)(screenHeight) * calibrationMargin));
			                // The destination is set before the source corners are reselected;
			                // computeWarp below runs only once both sets are in place.
			                warper.setDestination(dstX[0], dstY[0], dstX[1], dstY[1],dstX[2], dstY[2], dstX[3], dstY[3]);
							label17.Text = _tmpstr;
							label18.Text = Screen.PrimaryScreen.Bounds.Width.ToString() + "x" + Screen.PrimaryScreen.Bounds.Height.ToString();
							// Reselects the source set from the same ratio string as before the
							// prompt, so srcX/srcY end up holding the values already copied there.
							if((_tmpstr == "4:3"))
							{
								srcX[0] = srcXFourThree[0];
								srcY[0] = srcYFourThree[0];
								srcX[1] = srcXFourThree[1];
								srcY[1] = srcYFourThree[1];
								srcX[2] = srcXFourThree[2];
								srcY[2] = srcYFourThree[2];
								srcX[3] = srcXFourThree[3];
								srcY[3] = srcYFourThree[3];
							}
							else
							{
								// Same ratio order as the first selection, with the fallback set
								// last.
								if((_tmpstr == "16:9"))
								{
									srcX[0] = srcXSixteenNine[0];
									srcY[0] = srcYSixteenNine[0];
									srcX[1] = srcXSixteenNine[1];
									srcY[1] = srcYSixteenNine[1];
									srcX[2] = srcXSixteenNine[2];
									srcY[2] = srcYSixteenNine[2];
									srcX[3] = srcXSixteenNine[3];
									srcY[3] = srcYSixteenNine[3];
								}
								else
								{
									if((_tmpstr == "16:10"))
									{
										srcX[0] = srcXSixteenTen[0];
										srcY[0] = srcYSixteenTen[0];
										srcX[1] = srcXSixteenTen[1];
										srcY[1] = srcYSixteenTen[1];
										srcX[2] = srcXSixteenTen[2];
										srcY[2] = srcYSixteenTen[2];
										srcX[3] = srcXSixteenTen[3];
										srcY[3] = srcYSixteenTen[3];
									}
									else
									{
										if((_tmpstr == "5:4"))
										{
											srcX[0] = srcXFiveFour[0];
											srcY[0] = srcYFiveFour[0];
											srcX[1] = srcXFiveFour[1];
											srcY[1] = srcYFiveFour[1];
											srcX[2] = srcXFiveFour[2];
											srcY[2] = srcYFiveFour[2];
											srcX[3] = srcXFiveFour[3];
											srcY[3] = srcYFiveFour[3];
										}
										else
										{
											srcX[0] = srcX_else[0];
                                            srcY[0] = srcY_else[0];
                                            srcX[1] = srcX_else[1];
                                            srcY[1] = srcY_else[1];
                                            srcX[2] = srcX_else[2];
                                            srcY[2] = srcY_else[2];
                                            srcX[3] = srcX_else[3];
                                            srcY[3] = srcY_else[3];
										}
									}
								}
							}
                            // The warp is computed from these source corners to the destination
                            // corners set above; cursor control is turned back on and calibration
                            // mode cleared before HID input is started.
                            warper.setSource(srcX[0], srcY[0], srcX[1], srcY[1], srcX[2], srcY[2], srcX[3], srcY[3]);
				            warper.computeWarp();
                            UpdateTrackingUtilization();
							cursorControl = true;
							IntoCalibration = false;
							StartHID();
							// Only the OK answer opens image calibration, invoking the menu
							// handler directly with a null sender and null arguments.
							Menu_ImageCalibration_Click(null, null);
						}
						else
						{
							// Cancel path: the same rebuild without calibration, so the stored
							// corners for this ratio are applied to the new size unchanged.
							screenWidth = ScreenWidth;
							screenHeight = ScreenHeight;
							dstX[0]=(int)((float)(screenWidth * calibrationMargin));
				            dstY[0]=(int)((float)(screenHeight * calibrationMargin));
					        dstX[1]=(float)(screenWidth - screenWidth * calibrationMargin);
				            dstY[1]=(int)((float)(screenHeight * calibrationMargin));
			                dstX[2]=(int)((float)(screenWidth * calibrationMargin));
				            dstY[2]=(float)	  (screenHeight-(int)	((int)(screenHeight) * calibrationMargin));
					        dstX[3]=(float)	  (screenWidth-(int)	((int)(screenWidth) * calibrationMargin));
			                dstY[3]=(float)	  (screenHeight-(int)	((int)(screenHeight) * calibrationMargin));
			                warper.setDestination(dstX[0], dstY[0], dstX[1], dstY[1],dstX[2], dstY[2], dstX[3], dstY[3]);
			                
							// The ratio is read again here, so the labels and the source set
							// follow the display as it is after the user dismissed the prompt.
							_tmpstr = CheckAspectRatio();
							label17.Text = _tmpstr;
							label18.Text = Screen.PrimaryScreen.Bounds.Width.ToString() + "x" + Screen.PrimaryScreen.Bounds.Height.ToString();
							if((_tmpstr == "4:3"))
							{
								srcX[0] = srcXFourThree[0];
								srcY[0] = srcYFourThree[0];
								srcX[1] = srcXFourThree[1];
								srcY[1] = srcYFourThree[1];
								srcX[2] = srcXFourThree[2];
								srcY[2] = srcYFourThree[2];
								srcX[3] = srcXFourThree[3];
								srcY[3] = srcYFourThree[3];
							}
							else
							{
								// Same selection order as above; an unrecognised ratio again takes
								// the fallback set.
								if((_tmpstr == "16:9"))
								{
									srcX[0] = srcXSixteenNine[0];
									srcY[0] = srcYSixteenNine[0];
									srcX[1] = srcXSixteenNine[1];
									srcY[1] = srcYSixteenNine[1];
									srcX[2] = srcXSixteenNine[2];
									srcY[2] = srcYSixteenNine[2];
									srcX[3] = srcXSixteenNine[3];
									srcY[3] = srcYSixteenNine[3];
								}
								else
								{
									if((_tmpstr == "16:10"))
									{
										srcX[0] = srcXSixteenTen[0];
										srcY[0] = srcYSixteenTen[0];
										srcX[1] = srcXSixteenTen[1];
										srcY[1] = srcYSixteenTen[1];
										srcX[2] = srcXSixteenTen[2];
										srcY[2] = srcYSixteenTen[2];
										srcX[3] = srcXSixteenTen[3];
										srcY[3] = srcYSixteenTen[3];
									}
									else
									{
										if((_tmpstr == "5:4"))
										{
											srcX[0] = srcXFiveFour[0];
											srcY[0] = srcYFiveFour[0];
											srcX[1] = srcXFiveFour[1];
											srcY[1] = srcYFiveFour[1];
											srcX[2] = srcXFiveFour[2];
											srcY[2] = srcYFiveFour[2];
											srcX[3] = srcXFiveFour[3];
											srcY[3] = srcYFiveFour[3];
										}
										else
										{
											srcX[0] = srcX_else[0];
                                            srcY[0] = srcY_else[0];
                                            srcX[1] = srcX_else[1];
                                            srcY[1] = srcY_else[1];
                                            srcX[2] = srcX_else[2];
                                            srcY[2] = srcY_else[2];
                                            srcX[3] = srcX_else[3];
                                            srcY[3] = srcY_else[3];
										}
									}
								}
							}
                            warper.setSource(srcX[0], srcY[0], srcX[1], srcY[1], srcX[2], srcY[2], srcX[3], srcY[3]);
				            warper.computeWarp();
                            UpdateTrackingUtilization();
							cursorControl = true;
							IntoCalibration = false;
							StartHID();
						}
					}
					else
                    {
                        // Second prompt, only for an unrecognised ratio whose flagothers is
                        // non-zero and whose live size differs from
                        // ScreenWidthInflash/ScreenHeightInflash in either dimension; a stored
                        // 1360x768 against a live 1366x768 differs in width alone and still
                        // triggers it.
                        if (otherResCheck && flagothers != 0 && ((ScreenWidthInflash != (int)ScreenWidth) || (ScreenHeightInflash != (int)ScreenHeight)))
                        {
                                // The message reads screenWidth/screenHeight before they are
                                // overwritten below, so it shows the previous size going to the
                                // live one, e.g. "<1360x768---->1366x768>".
                                DialogResult result13 = MessageBox.Show(resStr + "   <" + screenWidth.ToString() + "x" + screenHeight.ToString() + "---->" + ScreenWidth.ToString() + "x" + ScreenHeight.ToString() + ">", "Info.", MessageBoxButtons.OKCancel);
                                if ((result13 == DialogResult.OK))
                                {
                                    // Same rebuild as the first prompt's OK branch, including the
                                    // switch to image calibration at the end.
                                    screenWidth = ScreenWidth;
                                    screenHeight = ScreenHeight;
                                    dstX[0] = (int)((float)(screenWidth * calibrationMargin));
                                    dstY[0] = (int)((float)(screenHeight * calibrationMargin));
                                    dstX[1] = (float)(screenWidth - screenWidth * calibrationMargin);
                                    dstY[1] = (int)((float)(screenHeight * calibrationMargin));
                                    dstX[2] = (int)((float)(screenWidth * calibrationMargin));
                                    dstY[2] = (float)(screenHeight - (int)((int)(screenHeight) * calibrationMargin));
                                    dstX[3] = (float)(screenWidth - (int)((int)(screenWidth) * calibrationMargin));
                                    dstY[3] = (float)(screenHeight - (int)((int)(screenHeight) * calibrationMargin));
                                    warper.setDestination(dstX[0], dstY[0], dstX[1], dstY[1], dstX[2], dstY[2], dstX[3], dstY[3]);
                                    label17.Text = _tmpstr;
                                    label18.Text = Screen.PrimaryScreen.Bounds.Width.ToString() + "x" + Screen.PrimaryScreen.Bounds.Height.ToString();
                                    // The ratio here is the one read at the start of the method;
                                    // only the Cancel branch below reads it again.
                                    if ((_tmpstr == "4:3"))
                                    {
                                        srcX[0] = srcXFourThree[0];
                                        srcY[0] = srcYFourThree[0];
                                        srcX[1] = srcXFourThree[1];
                                        srcY[1] = srcYFourThree[1];
                                        srcX[2] = srcXFourThree[2];
                                        srcY[2] = srcYFourThree[2];
                                        srcX[3] = srcXFourThree[3];
                                        srcY[3] = srcYFourThree[3];
                                    }
                                    else
                                    {
                                        if ((_tmpstr == "16:9"))
                                        {
                                            srcX[0] = srcXSixteenNine[0];
                                            srcY[0] = srcYSixteenNine[0];
                                            srcX[1] = srcXSixteenNine[1];
                                            srcY[1] = srcYSixteenNine[1];
                                            srcX[2] = srcXSixteenNine[2];
                                            srcY[2] = srcYSixteenNine[2];
                                            srcX[3] = srcXSixteenNine[3];
                                            srcY[3] = srcYSixteenNine[3];
                                        }
                                        else
                                        {
                                            if ((_tmpstr == "16:10"))
                                            {
                                                srcX[0] = srcXSixteenTen[0];
                                                srcY[0] = srcYSixteenTen[0];
                                                srcX[1] = srcXSixteenTen[1];
                                                srcY[1] = srcYSixteenTen[1];
                                                srcX[2] = srcXSixteenTen[2];
                                                srcY[2] = srcYSixteenTen[2];
                                                srcX[3] = srcXSixteenTen[3];
                                                srcY[3] = srcYSixteenTen[3];
                                            }
                                            else
                                            {
                                                if ((_tmpstr == "5:4"))
                                                {
                                                    srcX[0] = srcXFiveFour[0];
                                                    srcY[0] = srcYFiveFour[0];
                                                    srcX[1] = srcXFiveFour[1];
                                                    srcY[1] = srcYFiveFour[1];
                                                    srcX[2] = srcXFiveFour[2];
                                                    srcY[2] = srcYFiveFour[2];
                                                    srcX[3] = srcXFiveFour[3];
                                                    srcY[3] = srcYFiveFour[3];
                                                }
                                                else
                                                {
                                                    srcX[0] = srcX_else[0];
                                                    srcY[0] = srcY_else[0];
                                                    srcX[1] = srcX_else[1];
                                                    srcY[1] = srcY_else[1];
                                                    srcX[2] = srcX_else[2];
                                                    srcY[2] = srcY_else[2];
                                                    srcX[3] = srcX_else[3];
                                                    srcY[3] = srcY_else[3];
                                                }
                                            }
                                        }
                                    }
                                    // Source corners go in after the destination, then the warp is
                                    // computed from both.
                                    warper.setSource(srcX[0], srcY[0], srcX[1], srcY[1], srcX[2], srcY[2], srcX[3], srcY[3]);
                                    warper.computeWarp();
                                    UpdateTrackingUtilization();
                                    cursorControl = true;
                                    IntoCalibration = false;
                                    StartHID();
                                    // As with the first prompt, only OK opens image calibration.
                                    Menu_ImageCalibration_Click(null, null);
                                }
                                else
                                {
                                    // Cancel keeps the stored corners and only refits the
                                    // destination to the live size, reading the ratio again first.
                                    screenWidth = ScreenWidth;
                                    screenHeight = ScreenHeight;
                                    dstX[0] = (int)((float)(screenWidth * calibrationMargin));
                                    dstY[0] = (int)((float)(screenHeight * calibrationMargin));
                                    dstX[1] = (float)(screenWidth - screenWidth * calibrationMargin);
                                    dstY[1] = (int)((float)(screenHeight * calibrationMargin));
                                    dstX[2] = (int)((float)(screenWidth * calibrationMargin));
                                    dstY[2] = (float)(screenHeight - (int)((int)(screenHeight) * calibrationMargin));
                                    dstX[3] = (float)(screenWidth - (int)((int)(screenWidth) * calibrationMargin));
                                    dstY[3] = (float)(screenHeight - (int)((int)(screenHeight) * calibrationMargin));
                                    warper.setDestination(dstX[0], dstY[0], dstX[1], dstY[1], dstX[2], dstY[2], dstX[3], dstY[3]);

                                    // Rereading keeps the labels and corner set in step with any
                                    // display change made while the prompt was open.
                                    _tmpstr = CheckAspectRatio();
                                    label17.Text = _tmpstr;
                                    label18.Text = Screen.PrimaryScreen.Bounds.Width.ToString() + "x" + Screen.PrimaryScreen.Bounds.Height.ToString();
                                    if ((_tmpstr == "4:3"))
                                    {
                                        srcX[0] = srcXFourThree[0];
                                        srcY[0] = srcYFourThree[0];
                                        srcX[1] = srcXFourThree[1];
                                        srcY[1] = srcYFourThree[1];
                                        srcX[2] = srcXFourThree[2];
                                        srcY[2] = srcYFourThree[2];
                                        srcX[3] = srcXFourThree[3];
                                        srcY[3] = srcYFourThree[3];
                                    }
                                    else
                                    {
                                        if ((_tmpstr == "16:9"))
                                        {
                                            srcX[0] = srcXSixteenNine[0];
                                            srcY[0] = srcYSixteenNine[0];
                                            srcX[1] = srcXSixteenNine[1];
                                            srcY[1] = srcYSixteenNine[1];
                                            srcX[2] = srcXSixteenNine[2];
                                            srcY[2] = srcYSixteenNine[2];
                                            srcX[3] = srcXSixteenNine[3];
                                            srcY[3] = srcYSixteenNine[3];
                                        }
                                        else
                                        {
                                            if ((_tmpstr == "16:10"))
                                            {
                                                srcX[0] = srcXSixteenTen[0];
                                                srcY[0] = srcYSixteenTen[0];
                                                srcX[1] = srcXSixteenTen[1];
                                                srcY[1] = srcYSixteenTen[1];
                                                srcX[2] = srcXSixteenTen[2];
                                                srcY[2] = srcYSixteenTen[2];
                                                srcX[3] = srcXSixteenTen[3];
                                                srcY[3] = srcYSixteenTen[3];
                                            }
                                            else
                                            {
                                                if ((_tmpstr == "5:4"))
                                                {
                                                    srcX[0] = srcXFiveFour[0];
                                                    srcY[0] = srcYFiveFour[0];
                                                    srcX[1] = srcXFiveFour[1];
                                                    srcY[1] = srcYFiveFour[1];
                                                    srcX[2] = srcXFiveFour[2];
                                                    srcY[2] = srcYFiveFour[2];
                                                    srcX[3] = srcXFiveFour[3];
                                                    srcY[3] = srcYFiveFour[3];
                                                }
                                                else
                                                {
                                                    srcX[0] = srcX_else[0];
                                                    srcY[0] = srcY_else[0];
                                                    srcX[1] = srcX_else[1];
                                                    srcY[1] = srcY_else[1];
                                                    srcX[2] = srcX_else[2];
                                                    srcY[2] = srcY_else[2];
                                                    srcX[3] = srcX_else[3];
                                                    srcY[3] = srcY_else[3];
                                                }
                                            }
                                        }
                                    }
                                    // Same closing sequence as every other path of this method.
                                    warper.setSource(srcX[0], srcY[0], srcX[1], srcY[1], srcX[2], srcY[2], srcX[3], srcY[3]);
                                    warper.computeWarp();
                                    UpdateTrackingUtilization();
                                    cursorControl = true;
                                    IntoCalibration = false;
                                    StartHID();
                                }
                        }
                        else
                        {
                            // Silent path, taken when no prompt is due: the warp is refit to the
                            // live size with the stored corners for the current ratio, and HID is
                            // restarted without asking.
                            screenWidth = ScreenWidth;
                            screenHeight = ScreenHeight;
                            dstX[0] = (int)((float)(screenWidth * calibrationMargin));
                            dstY[0] = (int)((float)(screenHeight * calibrationMargin));
                            dstX[1] = (float)(screenWidth - screenWidth * calibrationMargin);
                            dstY[1] = (int)((float)(screenHeight * calibrationMargin));
                            dstX[2] = (int)((float)(screenWidth * calibrationMargin));
                            dstY[2] = (float)(screenHeight - (int)((int)(screenHeight) * calibrationMargin));
                            dstX[3] = (float)(screenWidth - (int)((int)(screenWidth) * calibrationMargin));
                            dstY[3] = (float)(screenHeight - (int)((int)(screenHeight) * calibrationMargin));
                            warper.setDestination(dstX[0], dstY[0], dstX[1], dstY[1], dstX[2], dstY[2], dstX[3], dstY[3]);

                            // The ratio is read again here too, so the source set always matches
                            // the labels written next.
                            _tmpstr = CheckAspectRatio();
                            label17.Text = _tmpstr;
                            label18.Text = Screen.PrimaryScreen.Bounds.Width.ToString() + "x" + Screen.PrimaryScreen.Bounds.Height.ToString();
                            if ((_tmpstr == "4:3"))
                            {
                                srcX[0] = srcXFourThree[0];
                                srcY[0] = srcYFourThree[0];
                                srcX[1] = srcXFourThree[1];
                                srcY[1] = srcYFourThree[1];
                                srcX[2] = srcXFourThree[2];
                                srcY[2] = srcYFourThree[2];
                                srcX[3] = srcXFourThree[3];
                                srcY[3] = srcYFourThree[3];
                            }
                            else
                            {
                                if ((_tmpstr == "16:9"))
                                {
                                    srcX[0] = srcXSixteenNine[0];
                                    srcY[0] = srcYSixteenNine[0];
                                    srcX[1] = srcXSixteenNine[1];
                                    srcY[1] = srcYSixteenNine[1];
                                    srcX[2] = srcXSixteenNine[2];
                                    srcY[2] = srcYSixteenNine[2];
                                    srcX[3] = srcXSixteenNine[3];
                                    srcY[3] = srcYSixteenNine[3];
                                }
                                else
                                {
                                    if ((_tmpstr == "16:10"))
                                    {
                                        srcX[0] = srcXSixteenTen[0];
                                        srcY[0] = srcYSixteenTen[0];
                                        srcX[1] = srcXSixteenTen[1];
                                        srcY[1] = srcYSixteenTen[1];
                                        srcX[2] = srcXSixteenTen[2];
                                        srcY[2] = srcYSixteenTen[2];
                                        srcX[3] = srcXSixteenTen[3];
                                        srcY[3] = srcYSixteenTen[3];
                                    }
                                    else
                                    {
                                        if ((_tmpstr == "5:4"))
                                        {
                                            srcX[0] = srcXFiveFour[0];
                                            srcY[0] = srcYFiveFour[0];
                                            srcX[1] = srcXFiveFour[1];
                                            srcY[1] = srcYFiveFour[1];
                                            srcX[2] = srcXFiveFour[2];
                                            srcY[2] = srcYFiveFour[2];
                                            srcX[3] = srcXFiveFour[3];
                                            srcY[3] = srcYFiveFour[3];
                                        }
                                        else
                                        {
                                            srcX[0] = srcX_else[0];
                                            srcY[0] = srcY_else[0];
                                            srcX[1] = srcX_else[1];
                                            srcY[1] = srcY_else[1];
                                            srcX[2] = srcX_else[2];
                                            srcY[2] = srcY_else[2];
                                            srcX[3] = srcX_else[3];
                                            srcY[3] = srcY_else[3];
                                        }
                                    }
                                }
                            }
                            // Warp, tracking update, cursor and calibration flags and HID start
                            // run in the same order as in the prompt paths.
                            warper.setSource(srcX[0], srcY[0], srcX[1], srcY[1], srcX[2], srcY[2], srcX[3], srcY[3]);
                            warper.computeWarp();
                            UpdateTrackingUtilization();
                            cursorControl = true;
                            IntoCalibration = false;
                            StartHID();
                        }
                    }
				}
			}
		}

		/// <summary>
		/// Fills one band of _PointBmp, 60 rows high and 640 wide, with eight 80x60 tiles read from
		/// the device. The outer loop runs once because CursorY steps from 0 to 60, and the inner
		/// loop takes CursorX through 0, 80, ... 560 and stops at 640. Unlike the other loaders,
		/// byte 1 of each request depends on shutteropen, and every tile is drawn.
		/// </summary>
		private void PreLoadFullShrunkImage()
		{
			int bytes_io = 0;
			uint bytes_written;
			// Both buffers are 64 bytes long, and every write and read uses that full length.
			byte[] request = new byte[64];
			byte[] Testbuf = new byte[64];
			Win32Api.OVERLAPPED IOver;
			// A zeroed OVERLAPPED is passed by reference to every ReadFile; its offsets stay 0
			// throughout.
			IOver = new Win32Api.OVERLAPPED();
			IOver.Offset = 0;
			IOver.OffsetHigh = 0;
			// CursorX and CursorY are form fields, so the last tile origin stays set after return;
			// here they end at CursorX 640 and CursorY 60.
			CursorY = 0;
			while((CursorY < 60))
			{
				CursorX = 0;
				while((CursorX < 580))
				{
					// Fixed request header; the leading 4 is the same value the reply loop below
					// requires in byte 0.
					request[0] = 4;
					if((shutteropen))
					{
						request[1] = 7;
					}
					else
					{
						request[1] = 3;
					}
					request[2] = 255;
					request[3] = 3;
					request[4] = 2;
					request[5] = 22;
					request[6] = 0;
					// The tile origin is encoded as (origin - 4) >> 2: CursorX 80 gives 76 >> 2 =
					// 19, and CursorX 0 gives -1, which the mask turns into 255.
					request[7] = (byte)((((int)((CursorX - 4)) >> 2)) & 255);
					// Y uses the same encoding in the low seven bits, with the top bit always set:
					// CursorY 0 gives -1 & 127 = 127, then | 128 = 255.
					request[8] = (byte)((((((int)((CursorY - 4)) >> 2)) & 127)) | 128);

					// Bytes from index 9 onward are zeroed on every tile, so the request carries
					// only the header and the origin.
					for(int i = 9; i < 64; i++)
					{
						request[i] = 0;
					}
					Win32Api.WriteFile(OpenHIDHandle, request, 64, out bytes_written, System.IntPtr.Zero);
					// col and lin place pixels inside the tile. Each reply adds 60 pixels and col
					// wraps at 80, so 80 replies of 60 pixels give 4800 = 80 x 60 and fill the
					// tile exactly. Reply 1 covers row 0, columns 0-59; reply 2 finishes row 0 and
					// fills row 1, columns 0-39.
					int col = 0;
					int lin = 0;
					int state = 0;
					// state counts only replies whose byte 0 is 4; any other reply is ignored, and
					// the loop ends after 80 matching replies. A failed ReadFile ends the preload.
					while(state < 80)
					{
						if(!Win32Api.ReadFile(OpenHIDHandle, Testbuf, 64, out bytes_io, ref IOver))
						{
							return;
						}
						if((Testbuf[0] == 4))
						{
							state++;
							for(int i = 1; i < 61; i++)
							{
								// Each payload byte is one grey level, copied to red, green and
								// blue with full alpha.
								Color c1 = Color.FromArgb(255, Testbuf[i], Testbuf[i], Testbuf[i]);
								_PointBmp.SetPixel(col + CursorX, lin + CursorY, c1);

								col++;
								if(col == 80)
								{
									col = 0;
									lin++;
								}
							}
						}
					}
					// Tiles advance left to right in 80-pixel steps, then the next band starts 60
					// rows lower.
					CursorX += 80;
				}
				CursorY += 60;
			}
		}

		/// <summary>
		/// Reads a 640x360 grid of 48 tiles, 8 across and 6 down, into _PointBmp with the same
		/// request and reply layout as PreLoadFullShrunkImage. Byte 1 is fixed at 7 and byte 5
		/// depends on the row. Tiles in the top row or the right-most column are read but not
		/// drawn. A failed ReadFile leads to the USB error handling below.
		/// </summary>
		private void LoadFullShrunkImage()
		{
			int bytes_io = 0;
			uint bytes_written;
			byte[] request = new byte[64];
			byte[] Testbuf = new byte[64];
			Win32Api.OVERLAPPED IOver;
			IOver = new Win32Api.OVERLAPPED();
			IOver.Offset = 0;
			IOver.OffsetHigh = 0;
			CursorY = 0;
			while((CursorY < 360))
			{
				CursorX = 0;
				while((CursorX < 640))
				{
					request[0] = 4;
					request[1] = 7;
					request[2] = 255;
					request[3] = 3;
					request[4] = 2;
					// Rows at CursorY 0, 60 and 120 send 18 in byte 5; rows at 180, 240 and 300
					// send 22.
					if((CursorY >= 0) && (CursorY <= 120))
					{
						request[5] = 18;
					}
					else
					{
						request[5] = 22;
					}
					request[6] = 0;
					request[7] = (byte)((((int)((CursorX - 4)) >> 2)) & 255);
					request[8] = (byte)((((((int)((CursorY - 4)) >> 2)) & 127)) | 128);

					for(int i = 9; i < 64; i++)
					{
						request[i] = 0;
					}
					Win32Api.WriteFile(OpenHIDHandle, request, 64, out bytes_written, System.IntPtr.Zero);
					int col = 0;
					int lin = 0;
					int state = 0;
					while(state < 80)
					{
						// Unlike the preload, the ReadFile result chooses between handling the
						// reply and the USB error path.
						if(Win32Api.ReadFile(OpenHIDHandle, Testbuf, 64, out bytes_io, ref IOver))
						{
							// A tile is drawn only when it is neither at CursorX 560 nor at
							// CursorY 0. Of the 48 tiles, the 8 in the top row and 5 more in the
							// right column are skipped, which leaves 35 drawn.
							if((CursorX != 560 && CursorY != 0))
							{
								if((Testbuf[0] == 4))
								{
									state++;
									for(int i = 1; i < 61; i++)
									{
										Color c1 = Color.FromArgb(255, Testbuf[i], Testbuf[i], Testbuf[i]);
										_PointBmp.SetPixel(col + CursorX, lin + CursorY, c1);

										col++;
										if(col == 80)
										{
											col = 0;
											lin++;
										}
									}
								}
							}
							else
							{
								// Skipped tiles still take their 80 matching replies and advance
								// col and lin, so the reply count per tile stays 80 whether or not
								// the tile is drawn.
								if((Testbuf[0] == 4))
								{
									state++;
									for(int i = 1; i < 61; i++)
									{
										col++;
										if(col == 80)
										{
											col = 0;
											lin++;
										}
									}
								}

							}
						}
						else
						{
							// On a failed read, the worker thread is aborted if it is running. An
							// error box is then shown unless a "USB Info." window is already open
							// or b_IsDeviceOn is false.
							if(Read_Write_Thread.IsAlive)
							{
								Read_Write_Thread.Abort();
							}
							// Whether or not a box is shown, the load then ends, since no further
							// replies can be counted.
							IntPtr hRet6 = FindWindow(null, "USB Info.");
							if(hRet6 == IntPtr.Zero)
							{
								if((this.b_IsDeviceOn))
								{
									Cursor.Show();
									DialogResult result6 = MessageBox.Show(USBErrorStr, "USB Info.", MessageBoxButtons.OK);
									if((result6 == DialogResult.OK))
									{
										// On OK, the tray icon is hidden, Program.Run is closed
										// and a restart is requested, then the current process is
										// killed outright.
										notifyIcon1.Visible = false;
										Program.Run.Close();
										Application.Restart();
										Process p = Process.GetCurrentProcess();
										p.Kill();
									}
								}
							}
							return;
						}
					}
					// Next tile in the band; six bands of eight tiles cover the 640x360 grid.
					CursorX += 80;
				}
				CursorY += 60;
			}
		}

		/// <summary>
		/// Walks the same tiles, with the same request bytes, skip rule and USB error handling, as
		/// LoadFullShrunkImage, but writes pixels into _noPointBmp, so the two bitmaps hold
		/// separate captures of the same grid.
		/// </summary>
		private void LoadFullShrunkImage2()
		{
			int bytes_io = 0;
			uint bytes_written;
			byte[] request = new byte[64];
			byte[] Testbuf = new byte[64];
			Win32Api.OVERLAPPED IOver;
			IOver = new Win32Api.OVERLAPPED();
			IOver.Offset = 0;
			IOver.OffsetHigh = 0;

			CursorY = 0;
			while((CursorY < 360))
			{
				CursorX = 0;
				while((CursorX < 640))
				{
					request[0] = 4;
					request[1] = 7;
					request[2] = 255;
					request[3] = 3;
					request[4] = 2;
					// Byte 5 follows the same row rule: 18 up to CursorY 120, then 22.
					if((CursorY >= 0) && (CursorY <= 120))
					{
						request[5] = 18;
					}
					else
					{
						request[5] = 22;
					}
					request[6] = 0;
					// The last tile requested, at CursorX 560 and CursorY 300, encodes as 556 >> 2
					// = 139 and (296 >> 2) | 128 = 74 | 128 = 202.
					request[7] = (byte)((((int)((CursorX - 4)) >> 2)) & 255);
					request[8] = (byte)((((((int)((CursorY - 4)) >> 2)) & 127)) | 128);
					for (int i = 9; i < 64; i++)
					{
						request[i] = 0;
					}
					Win32Api.WriteFile(OpenHIDHandle, request, 64, out bytes_written, System.IntPtr.Zero);
					int col = 0;
					int lin = 0;
					int state = 0;
					// The loop ends after 80 replies whose byte 0 is 4; a failed read sends
					// control to the error path, which ends the load.
					while (state < 80)
					{
						if (Win32Api.ReadFile(OpenHIDHandle, Testbuf, 64, out bytes_io, ref IOver))
						{
							if (CursorX != 560 && CursorY != 0)
							{
								if (Testbuf[0] == 4)
								{
									state++;
									for (int i = 1; i < 61; i++)
									{
										Color c1 = Color.FromArgb(255, Testbuf[i], Testbuf[i], Testbuf[i]);										
										// Pixel position is the tile origin plus col/lin; the
										// drawn area spans x 0-559 and y 60-359 of the bitmap,
										// because the top row and the right column are skipped.
										_noPointBmp.SetPixel(col + CursorX, lin + CursorY, c1);

										col++;
										if (col == 80)
										{
											col = 0;
											lin++;
										}
									}
								}
							}
							else
							{
								// Replies for skipped tiles are counted and their positions
								// advanced without drawing, keeping each tile at exactly 80
								// replies.
								if (Testbuf[0] == 4)
								{
									state++;
									for (int i = 1; i < 61; i++)
									{
										col++;
										if (col == 80)
										{
											col = 0;
											lin++;
										}
									}
								}

							}
						}
						else
						{
							// Same failure handling as in LoadFullShrunkImage: abort the worker
							// thread, then show a single "USB Info." box while the device is on,
							// and close, restart and kill the process on OK.
							if (Read_Write_Thread.IsAlive)
							{
								Read_Write_Thread.Abort();
							}
							IntPtr hRet6 = FindWindow(null, "USB Info.");
							if (hRet6 == IntPtr.Zero)
							{
								if ((this.b_IsDeviceOn))
								{
									Cursor.Show();
									DialogResult result6 = MessageBox.Show(USBErrorStr, "USB Info.", MessageBoxButtons.OK);
									if ((result6 == DialogResult.OK))
									{
										notifyIcon1.Visible = false;
										Program.Run.Close();
										Application.Restart();
										Process p = Process.GetCurrentProcess();
										p.Kill();
									}
								}
							}
							return;
						}
					}
					// Advance to the next tile, and after eight tiles to the next 60-row band.
					CursorX += 80;
				}
				CursorY += 60;
			}
		}
    }
}
