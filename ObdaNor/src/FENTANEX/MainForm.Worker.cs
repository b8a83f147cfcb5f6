/*
 * Worker carries what one device command needs in fields set by its constructors. Each Do* method
 * builds 65-byte HID reports from those fields and exchanges them with the device, and is meant to
 * run on its own thread. Some methods use an already open DeviceHandle with Win32Api WriteFile and
 * ReadFile. The others browse the HID list, open the first device whose path contains ID, and
 * close it afterwards. Report byte 0 is always 0, and multi-byte numbers go low byte first.
 * _finishvalue becomes 0xFF on completion, except in DoSetDriverLessCalibrationData25P or when no
 * path matches.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using System.Drawing.Imaging;
using AForge.Video.DirectShow;
using AForge.Video;
using AForge.Imaging;
using System.IO;
using System.IO.Ports;
using Microsoft.VisualBasic.Devices;
using Microsoft.VisualBasic;
using System.Management;
using System.Linq;

namespace FENTANEX
{
	/// <summary>
	/// Main form of the application
	/// </summary>
	public partial class MainForm : System.Windows.Forms.Form
	{
		public partial class Worker
		{
			//初期化
			public bool ONOFF = false;
			public bool ONOFF2 = false;
			public bool ONOFF3 = false;
			/// <summary>
			/// Substring searched for in HID device paths by the browsing methods; the first path
			/// containing it is used.
			/// </summary>
			public string ID;
			/// <summary>
			/// Handle used as given by the WriteFile/ReadFile methods; Worker never opens or closes
			/// it.
			/// </summary>
			IntPtr DeviceHandle;
			/// <summary>
			/// Method-specific byte: byte 64 of each preview tile request, and the value v paired
			/// with 100 - v in the calibration reports.
			/// </summary>
			public byte SetValue1;
			/// <summary>
			/// In the calibration methods SetValue2 selects the layout: a start index of 0, 10 or
			/// 20 in the 25-point variant, and 4 versus any other value in the other variant.
			/// </summary>
			public byte SetValue2;
			public byte SetValue3;
			public byte SetValue4;
			int _retvalueint = 0;
			/// <summary>
			/// Result byte: 0x01 after a complete preview, and the reply status or 0xFF from
			/// DoSetDriverLessCalibrationData.
			/// </summary>
			byte _retvalue = 0;
			byte _retvalue2 = 0;
			/// <summary>
			/// Completion marker, set to 0xFF when a Do* method reaches its end.
			/// </summary>
			byte _finishvalue = 0;
			byte _retSetvalue1 = 0;
			byte _retSetvalue2 = 0;
			byte _retSetvalue3 = 0;
			byte _retSetvalue4 = 0;
			int m_address;
			Point[] m_Mask = new Point[8];
			/// <summary>
			/// Calibration coordinates. The 25-point variant reads indices up to 9 + SetValue2, so
			/// up to 29 when SetValue2 is 20, which fits these 30 entries.
			/// </summary>
			float[] m_srcX = new float[30];
			float[] m_srcY = new float[30];
			float[] m_Xpercent = new float[30];
			float[] m_Ypercent = new float[30];
			/// <summary>
			/// Starts as a blank 640x480 image and is replaced by a fresh clone after each band of
			/// the preview.
			/// </summary>
			Bitmap image = new Bitmap(640, 480, PixelFormat.Format24bppRgb); // Mouseから送られた映像

			/// <summary>
			/// Reused for the replies of the serial and region gain commands, so each reply
			/// overwrites the last one.
			/// </summary>
			byte[] InputPacketBuffer = new byte[65];
			/// <summary>
			/// Only the first 60 bytes are sent, into report bytes 5 to 64.
			/// </summary>
			byte[] SerialPacketBuffer = new byte[65];
			/// <summary>
			/// The default size of 8192 matches the 64 x 4 x 32 bytes that DoSetRegionGainTable
			/// sends.
			/// </summary>
			byte[] rawdata = new byte[8192];
			/// <summary>
			/// Constructors only store their arguments. Fields not passed keep the defaults above,
			/// and array arguments are kept by reference rather than copied, so later changes by
			/// the caller are seen by the worker.
			/// </summary>
			public Worker(string id) { this.ID = id; }
			public Worker(IntPtr idhandle) { this.DeviceHandle = idhandle; }
			public Worker(string id, byte value) { this.ID = id; this.SetValue1 = value; }
			public Worker(IntPtr idhandle, byte value) { this.DeviceHandle = idhandle; this.SetValue1 = value; }
			public Worker(string id, byte[] serial) { this.ID = id; this.SerialPacketBuffer = serial; }
			public Worker(IntPtr idhandle, byte[] serial) { this.DeviceHandle = idhandle; this.SerialPacketBuffer = serial; }
			public Worker(string id, bool flag, byte value1, byte value2) { this.ID = id; this.ONOFF = flag; this.SetValue1 = value1; this.SetValue2 = value2; }
			public Worker(IntPtr idhandle, bool flag, byte value1, byte value2) { this.DeviceHandle = idhandle; this.ONOFF = flag; this.SetValue1 = value1; this.SetValue2 = value2; }
			public Worker(IntPtr idhandle, byte value1, byte value2) { this.DeviceHandle = idhandle; this.SetValue1 = value1; this.SetValue2 = value2; }
			public Worker(string id, byte value1, byte value2) { this.ID = id; this.SetValue1 = value1; this.SetValue2 = value2; }
			public Worker(string id, byte value1, byte value2, byte value3,byte value4) { this.ID = id; this.SetValue1 = value1; this.SetValue2 = value2; this.SetValue3 = value3;this.SetValue4 = value4; }
			public Worker(string id, bool flag) { this.ID = id; this.ONOFF = flag; }
			public Worker(IntPtr idhandle, bool flag) { this.DeviceHandle = idhandle; this.ONOFF = flag; }
			public Worker(IntPtr idhandle, bool flag, Point[] Mask) { this.DeviceHandle = idhandle; this.ONOFF = flag; this.m_Mask = Mask; }
			public Worker(string id, bool flag, bool flag2) { this.ID = id; this.ONOFF = flag; this.ONOFF2 = flag2; }
			public Worker(string id, bool flag, bool flag2, byte value1) { this.ID = id; this.ONOFF = flag; this.ONOFF2 = flag2; this.SetValue1 = value1; }
			public Worker(string id, bool flag, bool flag2, byte value1, bool flag3) { this.ID = id; this.ONOFF = flag; this.ONOFF2 = flag2; this.SetValue1 = value1; this.ONOFF3 = flag3; }
			public Worker(IntPtr idhandle, bool flag, bool flag2, byte value1, bool flag3) { this.DeviceHandle = idhandle; this.ONOFF = flag; this.ONOFF2 = flag2; this.SetValue1 = value1; this.ONOFF3 = flag3; }
			public Worker(string id, bool flag, byte value1) { this.ID = id; this.ONOFF = flag; this.SetValue1 = value1;}
			public Worker(IntPtr idhandle, bool flag, byte value1) { this.DeviceHandle = idhandle; this.ONOFF = flag; this.SetValue1 = value1; }
			public Worker(string id, int address,byte[] Data32bytes, bool flag) { this.ID = id; this.m_address = address; this.rawdata = Data32bytes; this.ONOFF = flag; }
			public Worker(IntPtr idhandle, int address, byte[] Data32bytes, bool flag) { this.DeviceHandle = idhandle; this.m_address = address; this.rawdata = Data32bytes; this.ONOFF = flag; }
			/// <summary>
			/// Here pointcount goes into SetValue2, and the X and Y arrays replace the 30-entry
			/// defaults.
			/// </summary>
			public Worker(string id,byte pointcount,byte value1, float[] m_PointsX, float[] m_PointsY,bool flag) { this.ID = id;this.ONOFF = flag; this.SetValue1 = value1; this.SetValue2 = pointcount;this.m_srcX = m_PointsX;this.m_srcY = m_PointsY; }

			/// <summary>
			/// Sends a fixed five-byte command by handle, waits 50 ms and reads one reply into a
			/// local buffer that is then dropped. Completion is marked whatever WriteFile and
			/// ReadFile returned.
			/// </summary>
			public void DoSetProjectorScaleWork()
			{
				UInt32 cbWritten = 0;
				Byte[] writeBuffer = new Byte[65];//OUT
				Byte[] readBuffer = new Byte[65];//IN
				Int32 bytesread = 0;
				
				Win32Api.OVERLAPPED HIDOverlapped = new Win32Api.OVERLAPPED();
				HIDOverlapped.Offset = 0;
				HIDOverlapped.OffsetHigh = 0;

				for (int i = 0; i < 65; i++)
				{
					writeBuffer[i] = 0;
				}

				writeBuffer[0] = 0;
				writeBuffer[1] = 0x05;
				writeBuffer[2] = 0x01;
				writeBuffer[3] = 0x01;
				writeBuffer[4] = 0x01;
			   
				Win32Api.WriteFile(DeviceHandle, writeBuffer, 65, out cbWritten, IntPtr.Zero);
			   
				Thread.Sleep(50);
			   
				Win32Api.ReadFile(DeviceHandle, readBuffer, 65, out bytesread, ref HIDOverlapped);
				_finishvalue = 0xFF;
			}


			//プレビュー画像の取得
			unsafe public void DoPreviewFullShrunkImageWork()
			{
				// Reads a 640x512 grey frame in 64x64 tiles, 10 across and 8 down, and converts
				// its top 480 rows into image. Each tile request carries the tile's x and y
				// origin, low byte first. The tile arrives as 69 reports: 68 carry 60 pixels each
				// in bytes 5 to 64, and the last carries the remaining 16 (68 x 60 + 16 = 4096 =
				// 64 x 64). Reports whose byte 1 is not 0x04 are skipped. Any exception is
				// swallowed and leaves _finishvalue unset.
				Byte[] writeBuffer = new Byte[65];
				Byte[] readBuffer = new Byte[65];
				byte x, y, w;
				byte[,] buf = new byte[512,640];
				Bitmap imagetest = new Bitmap(640,480,PixelFormat.Format24bppRgb);


				List<HIDInfo> HIDlist = HIDBrowse.Browse();
				int bid = 0;
				bool flag = false;
				HIDDev btlhiddev = new HIDDev();
				try
				{
					// bid counts every entry up to and including the match and is then stepped
					// back, so it ends as the match's index; without a match, flag stays false and
					// nothing is sent.
					foreach (HIDInfo info in HIDlist)
					{
						bid++;
						if (info.Path.Contains(ID))
						{
							bid--;
							flag = true;
							break;
						}
					}

					if (HIDlist.Count > 0)
					{
						if (flag)
						{
							HIDDev btldev = new HIDDev();
							if (btldev.Open(HIDlist[bid]))
							{
								try
								{
								for (int a = 0; a < 512; a += 64)
								{
									Thread.Sleep(10);
									for (int z = 0; z < 640; z += 64)
									{
										writeBuffer[0] = 0;
										writeBuffer[1] = 0x04;
										writeBuffer[2] = 0x01;
										writeBuffer[3] = 0x02;
										writeBuffer[4] = 0x00;
										// Example: tile z = 128, a = 64 gives bytes 5 to 8 as
										// 0x80, 0x00, 0x40, 0x00.
										writeBuffer[5] = (byte)(z & 0xFF);
										writeBuffer[6] = (byte)((z >> 8) & 0xFF);
										writeBuffer[7] = (byte)(a & 0xFF);
										writeBuffer[8] = (byte)((a >> 8) & 0xFF);
										writeBuffer[64] = this.SetValue1;

										btldev.Write(writeBuffer);
										x = 0;
										y = 0;
										w = 0;
										while (w < 69)
										{
											btldev.Read(readBuffer);
											if (readBuffer[1] == 0x04)
											{
												// Byte 4 must equal the expected sequence number 0
												// to 68; a mismatch ends the tile early, and its
												// remaining pixels stay 0.
												if (readBuffer[4] != w)
												{
													break;
												}
												else
												{
													w++;
													if (w == 69)
													{
														// Last report of the tile: the 68 full reports leave
														// y at 63 and x at 48, so copying stops after 16
														// bytes, when x reaches 64.
														Thread.Sleep(0);
														for (int i = 5; i <= 20; i++)
														{
															buf[y+a, x+z] = readBuffer[i];
															x++;
															if (x == 64)
															{
																break;
															}
														}
													}
													else
													{
														// Full report: 60 pixels, wrapping to the next tile
														// row every 64.
														for (int i = 5; i <= 64; i++)
														{
															buf[y+a, x+z] = readBuffer[i];
															x++;
															if (x == 64)
															{
																x = 0;
																y++;
															}
														}
													}
												}
											}
										}
									}

									// The conversion sits inside the band loop, so image is
									// rebuilt and replaced after every 64-row band, with unread
									// bands still black. Rows 480 to 511 are fetched but not
									// drawn.
									BitmapData bitmapData = imagetest.LockBits(new Rectangle(0, 0, imagetest.Width, imagetest.Height), ImageLockMode.ReadWrite, imagetest.PixelFormat);

									byte* scan0 = (byte*)bitmapData.Scan0;

									// ofset is the stride padding skipped at each row end; a
									// 640-pixel row at 3 bytes is 1920 bytes, already a multiple
									// of 4, so it is normally 0.
									int ofset = bitmapData.Stride - imagetest.Width * 3;

									for (int YY = 0; YY < 480; YY++)
									{
										for (int XX = 0; XX < 640; XX++)
										{
											byte dot = buf[YY,XX];
											*scan0 = *(scan0 + 1) = *(scan0 + 2) = dot;
											scan0 += 3;
										}
										scan0 += ofset;
									}

									imagetest.UnlockBits(bitmapData);

									// Clone gives image its own copy, because imagetest is
									// disposed in the finally block.
									image = (Bitmap)imagetest.Clone();
								}
								// Reached only after all bands arrived without an exception.
								_finishvalue = 0xFF;
								_retvalue = 0x01;
								}
								finally
								{
									btldev.Close();
								}
							}
						}
					}
				}
				catch (System.Exception)
				{
				}
				finally
				{
					imagetest.Dispose();
				}
			}

			//方式2
			public void DoSetDriverLessCalibrationData25P()
			{
				// Sends ten calibration points in one report, starting at m_srcX/m_srcY index
				// SetValue2. Byte 4 holds 10, 20 or 25 (0x0A, 0x14, 0x19) for the start values 0,
				// 10 and 20, and stays 0 for any other value. Each point takes six bytes: X and Y
				// truncated to int and split low byte first, then two position bytes built from v
				// = SetValue1, 25, 50, 75 or 100 - v. The reply is read and dropped.
				List<HIDInfo> HIDlist = HIDBrowse.Browse();
				int bid = 0;
				bool flag = false;
				foreach (HIDInfo info in HIDlist)
				{
					bid++;
					if (info.Path.Contains(ID))
					{
						bid--;
						flag = true;
						break;
					}
				}
				if (HIDlist.Count > 0)
				{
					if (flag)
					{
						HIDDev btldev = new HIDDev();
						if (btldev.Open(HIDlist[bid]))
						{
							byte[] writeBuffer = new byte[65];
							byte[] readBuffer = new byte[65];

							writeBuffer[0] = 0x00;
							writeBuffer[1] = 0xFE;
							writeBuffer[2] = 0x01;
							writeBuffer[3] = 0x25;
							if (SetValue2 == 0)
							{
								writeBuffer[4] = 0x0A;
							}
							else if (SetValue2 == 10)
							{
								writeBuffer[4] = 0x14;
							}
							else if (SetValue2 == 20)
							{
								writeBuffer[4] = 0x19;
							}
							// The Decimal round trip returns the same int, so only the truncation
							// and the 16-bit split matter: 1234.7 becomes 1234 = 0x04D2 and is
							// sent as 0xD2, 0x04.
							writeBuffer[5] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[SetValue2])) & 0xFF);
							writeBuffer[6] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[SetValue2])) >> 8 & 0xFF);
							writeBuffer[7] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[SetValue2])) & 0xFF);
							writeBuffer[8] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[SetValue2])) >> 8 & 0xFF);
							// With SetValue2 0 and v = 10, the ten position pairs are (10,10),
							// (10,25), (10,50), (10,75), (10,90), (25,90), (25,75), (25,50),
							// (25,25) and (25,10).
							switch (SetValue2)
							{
								case 0: writeBuffer[9] = (byte)(SetValue1 & 0xFF); writeBuffer[10] = (byte)(SetValue1 & 0xFF); break;
								case 10: writeBuffer[9] = (byte)(50); writeBuffer[10] = (byte)(SetValue1 & 0xFF); break;
								case 20: writeBuffer[9] = (byte)((100 - SetValue1) & 0xFF); writeBuffer[10] = (byte)((SetValue1) & 0xFF); break;
							}
							writeBuffer[11] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[1 + SetValue2])) & 0xFF);
							writeBuffer[12] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[1 + SetValue2])) >> 8 & 0xFF);
							writeBuffer[13] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[1 + SetValue2])) & 0xFF);
							writeBuffer[14] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[1 + SetValue2])) >> 8 & 0xFF);
							switch (SetValue2)
							{
								case 0: writeBuffer[15] = (byte)(SetValue1 & 0xFF); writeBuffer[16] = (byte)(25); break;
								case 10: writeBuffer[15] = (byte)(50); writeBuffer[16] = (byte)(25); break;
								case 20: writeBuffer[15] = (byte)((100 - SetValue1) & 0xFF); writeBuffer[16] = (byte)(25); break;
							}
							writeBuffer[17] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[2 + SetValue2])) & 0xFF);
							writeBuffer[18] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[2 + SetValue2])) >> 8 & 0xFF);
							writeBuffer[19] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[2 + SetValue2])) & 0xFF);
							writeBuffer[20] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[2 + SetValue2])) >> 8 & 0xFF);
							switch (SetValue2)
							{
								case 0: writeBuffer[21] = (byte)(SetValue1 & 0xFF); writeBuffer[22] = (byte)(50); break;
								case 10: writeBuffer[21] = (byte)(50); writeBuffer[22] = (byte)(50); break;
								case 20: writeBuffer[21] = (byte)((100 - SetValue1) & 0xFF); writeBuffer[22] = (byte)(50); break;
							}
							writeBuffer[23] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[3 + SetValue2])) & 0xFF);
							writeBuffer[24] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[3 + SetValue2])) >> 8 & 0xFF);
							writeBuffer[25] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[3 + SetValue2])) & 0xFF);
							writeBuffer[26] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[3 + SetValue2])) >> 8 & 0xFF);
							switch (SetValue2)
							{
								case 0: writeBuffer[27] = (byte)(SetValue1 & 0xFF); writeBuffer[28] = (byte)(75); break;
								case 10: writeBuffer[27] = (byte)(50); writeBuffer[28] = (byte)(75); break;
								case 20: writeBuffer[27] = (byte)((100 - SetValue1) & 0xFF); writeBuffer[28] = (byte)(75); break;
							}
							writeBuffer[29] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[4 + SetValue2])) & 0xFF);
							writeBuffer[30] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[4 + SetValue2])) >> 8 & 0xFF);
							writeBuffer[31] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[4 + SetValue2])) & 0xFF);
							writeBuffer[32] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[4 + SetValue2])) >> 8 & 0xFF);
							switch (SetValue2)
							{
								case 0: writeBuffer[33] = (byte)(SetValue1 & 0xFF); writeBuffer[34] = (byte)((100 - SetValue1) & 0xFF); break;
								case 10: writeBuffer[33] = (byte)(50); writeBuffer[34] = (byte)((100 - SetValue1) & 0xFF); break;
								case 20: writeBuffer[33] = (byte)((100 - SetValue1) & 0xFF); writeBuffer[34] = (byte)((100 - SetValue1) & 0xFF); break;
							}
							writeBuffer[35] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[5 + SetValue2])) & 0xFF);
							writeBuffer[36] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[5 + SetValue2])) >> 8 & 0xFF);
							writeBuffer[37] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[5 + SetValue2])) & 0xFF);
							writeBuffer[38] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[5 + SetValue2])) >> 8 & 0xFF);
							// From the sixth point on there is no case for 20, so with SetValue2
							// 20 the coordinates of indices 25 to 29 go out with both position
							// bytes at 0.
							switch (SetValue2)
							{
								case 0: writeBuffer[39] = (byte)(25); writeBuffer[40] = (byte)((100 - SetValue1) & 0xFF); break;
								case 10: writeBuffer[39] = (byte)(75); writeBuffer[40] = (byte)((100 - SetValue1) & 0xFF); break;
							}
							writeBuffer[41] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[6 + SetValue2])) & 0xFF);
							writeBuffer[42] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[6 + SetValue2])) >> 8 & 0xFF);
							writeBuffer[43] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[6 + SetValue2])) & 0xFF);
							writeBuffer[44] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[6 + SetValue2])) >> 8 & 0xFF);
							switch (SetValue2)
							{
								case 0: writeBuffer[45] = (byte)(25); writeBuffer[46] = (byte)(75); break;
								case 10: writeBuffer[45] = (byte)(75); writeBuffer[46] = (byte)(75); break;
							}
							writeBuffer[47] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[7 + SetValue2])) & 0xFF);
							writeBuffer[48] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[7 + SetValue2])) >> 8 & 0xFF);
							writeBuffer[49] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[7 + SetValue2])) & 0xFF);
							writeBuffer[50] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[7 + SetValue2])) >> 8 & 0xFF);
							switch (SetValue2)
							{
								case 0: writeBuffer[51] = (byte)(25); writeBuffer[52] = (byte)(50); break;
								case 10: writeBuffer[51] = (byte)(75); writeBuffer[52] = (byte)(50); break;
							}
							writeBuffer[53] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[8 + SetValue2])) & 0xFF);
							writeBuffer[54] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[8 + SetValue2])) >> 8 & 0xFF);
							writeBuffer[55] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[8 + SetValue2])) & 0xFF);
							writeBuffer[56] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[8 + SetValue2])) >> 8 & 0xFF);
							switch (SetValue2)
							{
								case 0: writeBuffer[57] = (byte)(25); writeBuffer[58] = (byte)(25); break;
								case 10: writeBuffer[57] = (byte)(75); writeBuffer[58] = (byte)(25); break;
							}
							writeBuffer[59] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[9 + SetValue2])) & 0xFF);
							writeBuffer[60] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[9 + SetValue2])) >> 8 & 0xFF);
							writeBuffer[61] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[9 + SetValue2])) & 0xFF);
							writeBuffer[62] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[9 + SetValue2])) >> 8 & 0xFF);
							switch (SetValue2)
							{
								case 0: writeBuffer[63] = (byte)(25); writeBuffer[64] = (byte)(SetValue1 & 0xFF); break;
								case 10: writeBuffer[63] = (byte)(75); writeBuffer[64] = (byte)(SetValue1 & 0xFF); break;
							}
							btldev.Write(writeBuffer);
							btldev.Read(readBuffer);
							btldev.Close();
						}
					}
				}
			}

			//方式1
			public void DoSetDriverLessCalibrationData()
			{
				// Sends a 4- or 9-point calibration set in one report and stores the device
				// status. SetValue2 4 selects points 0, 6, 2 and 8; any other value adds points 1,
				// 5, 4, 3 and 7, for nine. Byte 4 holds the point count, with 0x80 added when
				// ONOFF is set (0x84 or 0x89). Each point is X and Y low byte first, followed by
				// two position bytes built from v = SetValue1, 50 and 100 - v.
				List<HIDInfo> HIDlist = HIDBrowse.Browse();
				int bid = 0;
				bool flag = false;
				foreach (HIDInfo info in HIDlist)
				{
					bid++;
					if (info.Path.Contains(ID))
					{
						bid--;
						flag = true;
						break;
					}
				}
				if (HIDlist.Count > 0)
				{
					if (flag)
					{
						HIDDev btldev = new HIDDev();
						if (btldev.Open(HIDlist[bid]))
						{
							byte[] writeBuffer = new byte[65];
							byte[] readBuffer = new byte[65];

							writeBuffer[0] = 0x00;
							writeBuffer[1] = 0xFE;
							writeBuffer[2] = 0x01;
							writeBuffer[3] = 0x20;
							if (SetValue2 == 4)
							{
								if (ONOFF)
								{
									writeBuffer[4] = 0x84;
								}
								else
								{
									writeBuffer[4] = 0x04;
								}
								writeBuffer[5] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[0])) & 0xFF);
								writeBuffer[6] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[0])) >> 8 & 0xFF);
								writeBuffer[7] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[0])) & 0xFF);
								writeBuffer[8] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[0])) >> 8 & 0xFF);
								writeBuffer[9] = (byte)(SetValue1 & 0xFF);
								writeBuffer[10] = (byte)(SetValue1 & 0xFF);
								writeBuffer[11] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[6])) & 0xFF);
								writeBuffer[12] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[6])) >> 8 & 0xFF);
								writeBuffer[13] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[6])) & 0xFF);
								writeBuffer[14] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[6])) >> 8 & 0xFF);
								// For v = 10 the four points carry (10,10), (90,10), (10,90) and
								// (90,90). A v above 100 makes 100 - v negative, and the mask
								// wraps it into a byte: 110 gives 246.
								writeBuffer[15] = (byte)((100 - SetValue1) & 0xFF);
								writeBuffer[16] = (byte)((SetValue1) & 0xFF);
								writeBuffer[17] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[2])) & 0xFF);
								writeBuffer[18] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[2])) >> 8 & 0xFF);
								writeBuffer[19] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[2])) & 0xFF);
								writeBuffer[20] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[2])) >> 8 & 0xFF);
								writeBuffer[21] = (byte)(SetValue1 & 0xFF);
								writeBuffer[22] = (byte)((100 - SetValue1) & 0xFF);
								writeBuffer[23] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[8])) & 0xFF);
								writeBuffer[24] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[8])) >> 8 & 0xFF);
								writeBuffer[25] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[8])) & 0xFF);
								writeBuffer[26] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[8])) >> 8 & 0xFF);
								writeBuffer[27] = (byte)((100 - SetValue1) & 0xFF);
								writeBuffer[28] = (byte)((100 - SetValue1) & 0xFF);
							}
							else
							{
								if (ONOFF)
								{
									writeBuffer[4] = 0x89;
								}
								else
								{
									writeBuffer[4] = 0x09;
								}
								writeBuffer[5] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[0])) & 0xFF);
								writeBuffer[6] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[0])) >> 8 & 0xFF);
								writeBuffer[7] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[0])) & 0xFF);
								writeBuffer[8] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[0])) >> 8 & 0xFF);
								writeBuffer[9] = (byte)(SetValue1 & 0xFF);
								writeBuffer[10] = (byte)(SetValue1 & 0xFF);
								writeBuffer[11] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[6])) & 0xFF);
								writeBuffer[12] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[6])) >> 8 & 0xFF);
								writeBuffer[13] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[6])) & 0xFF);
								writeBuffer[14] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[6])) >> 8 & 0xFF);
								writeBuffer[15] = (byte)((100 - SetValue1) & 0xFF);
								writeBuffer[16] = (byte)((SetValue1) & 0xFF);
								writeBuffer[17] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[2])) & 0xFF);
								writeBuffer[18] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[2])) >> 8 & 0xFF);
								writeBuffer[19] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[2])) & 0xFF);
								writeBuffer[20] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[2])) >> 8 & 0xFF);
								writeBuffer[21] = (byte)(SetValue1 & 0xFF);
								writeBuffer[22] = (byte)((100 - SetValue1) & 0xFF);
								writeBuffer[23] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[8])) & 0xFF);
								writeBuffer[24] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[8])) >> 8 & 0xFF);
								writeBuffer[25] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[8])) & 0xFF);
								writeBuffer[26] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[8])) >> 8 & 0xFF);
								writeBuffer[27] = (byte)((100 - SetValue1) & 0xFF);
								writeBuffer[28] = (byte)((100 - SetValue1) & 0xFF);
								// For v = 10 the five added points carry (10,50), (50,10),
								// (50,50), (50,90) and (90,50).
								writeBuffer[29] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[1])) & 0xFF);
								writeBuffer[30] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[1])) >> 8 & 0xFF);
								writeBuffer[31] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[1])) & 0xFF);
								writeBuffer[32] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[1])) >> 8 & 0xFF);
								writeBuffer[33] = (byte)((SetValue1) & 0xFF);
								writeBuffer[34] = (byte)(50);
								writeBuffer[35] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[5])) & 0xFF);
								writeBuffer[36] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[5])) >> 8 & 0xFF);
								writeBuffer[37] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[5])) & 0xFF);
								writeBuffer[38] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[5])) >> 8 & 0xFF);
								writeBuffer[39] = (byte)(50);
								writeBuffer[40] = (byte)((SetValue1) & 0xFF);
								writeBuffer[41] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[4])) & 0xFF);
								writeBuffer[42] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[4])) >> 8 & 0xFF);
								writeBuffer[43] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[4])) & 0xFF);
								writeBuffer[44] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[4])) >> 8 & 0xFF);
								writeBuffer[45] = (byte)(50);
								writeBuffer[46] = (byte)(50);
								writeBuffer[47] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[3])) & 0xFF);
								writeBuffer[48] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[3])) >> 8 & 0xFF);
								writeBuffer[49] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[3])) & 0xFF);
								writeBuffer[50] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[3])) >> 8 & 0xFF);
								writeBuffer[51] = (byte)(50);
								writeBuffer[52] = (byte)((100 - SetValue1) & 0xFF);
								writeBuffer[53] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[7])) & 0xFF);
								writeBuffer[54] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcX[7])) >> 8 & 0xFF);
								writeBuffer[55] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[7])) & 0xFF);
								writeBuffer[56] = (byte)(Decimal.ToInt32((System.Decimal)((int)m_srcY[7])) >> 8 & 0xFF);
								writeBuffer[57] = (byte)((100 - SetValue1) & 0xFF);
								writeBuffer[58] = (byte)(50);
							}
							btldev.Write(writeBuffer);
							btldev.Read(readBuffer);
							// _retvalue becomes reply byte 2 when byte 1 echoes 0xFE, otherwise it
							// stays 0xFF; none of this runs unless the device opened.
							_retvalue = 0xFF;
							if (readBuffer[1] == 0xfe)
							{
								_retvalue = readBuffer[2];
							}
							_finishvalue = 0xFF;
							btldev.Close();
						}
					}
				}
			}


			//デバイスのシリアル書き込み
			public void DoSaveDeviceSerial()
			{
				// Writes a serial block by handle: the first 60 bytes of SerialPacketBuffer go to
				// report bytes 5 to 64, and byte 4 stays 0. The reply lands in InputPacketBuffer
				// after a 50 ms wait. SerialPacketBuffer needs at least 60 entries, or the copy
				// throws before anything is sent.
				UInt32 cbWritten = 0;
				Byte[] writeBuffer = new Byte[65];//OUT
				Int32 bytesread = 0;

				Win32Api.OVERLAPPED HIDOverlapped = new Win32Api.OVERLAPPED();
				HIDOverlapped.Offset = 0;
				HIDOverlapped.OffsetHigh = 0;
				writeBuffer[0] = 0;
				writeBuffer[1] = 0xFE;
				writeBuffer[2] = 0x01;
				writeBuffer[3] = 0x28;
				for (int i = 0; i < 60; i++)
				{
					writeBuffer[5 + i] = SerialPacketBuffer[i];
				}
				
				Win32Api.WriteFile(DeviceHandle, writeBuffer, 65, out cbWritten, IntPtr.Zero);

				Thread.Sleep(50);
			   
				Win32Api.ReadFile(DeviceHandle, InputPacketBuffer, 65, out bytesread, ref HIDOverlapped);

				_finishvalue = 0xFF;
			}

			//デバイスのシリアル読み込み
			public void DoGetDeviceSerial()
			{
				// Same command layout as the save, but with byte 2 at 0x00 instead of 0x01 and no
				// payload; the reply, read after 50 ms, is left in InputPacketBuffer.
				UInt32 cbWritten = 0;
				Byte[] writeBuffer = new Byte[65];//OUT
				Int32 bytesread = 0;

				Win32Api.OVERLAPPED HIDOverlapped = new Win32Api.OVERLAPPED();
				HIDOverlapped.Offset = 0;
				HIDOverlapped.OffsetHigh = 0;

				writeBuffer[0] = 0;
				writeBuffer[1] = 0xFE;
				writeBuffer[2] = 0x00;
				writeBuffer[3] = 0x28;
				Win32Api.WriteFile(DeviceHandle, writeBuffer, 65, out cbWritten, IntPtr.Zero);

				Thread.Sleep(50);
			   
				Win32Api.ReadFile(DeviceHandle, InputPacketBuffer, 65, out bytesread, ref HIDOverlapped);

				_finishvalue = 0xFF;
			}


			/// <summary>
			/// Streams 8192 bytes of rawdata in 256 reports of 32 bytes each, placed in report
			/// bytes 5 to 36, then sends one more report with byte 2 forced to 0x02. Each report is
			/// followed by a 5 ms wait and a read, so the transfer takes at least about 1.3 s.
			/// rawdata needs at least 8192 bytes.
			/// </summary>
			public void DoSetRegionGainTable()
			{
				UInt32 cbWritten = 0;
				Byte[] writeBuffer = new Byte[65];//OUT
				int delaycount = 0;
				Int32 bytesread = 0;

				Win32Api.OVERLAPPED HIDOverlapped = new Win32Api.OVERLAPPED();
				HIDOverlapped.Offset = 0;
				HIDOverlapped.OffsetHigh = 0;

				for (int outloop = 0; outloop < 64; outloop++)
				{
					for(int loop = 0; loop < 4; loop++)
					{
						// TableOffset always equals delaycount at the start of the chunk; for
						// example, outloop 2 and loop 3 give 352 = 0x0160, sent as 0x60, 0x01.
						int TableOffset = outloop * 128 + loop * 32;
						//送るデータ
						writeBuffer[0] = 0x00;
						writeBuffer[1] = 0x12;
						// ONOFF sets byte 2 for every chunk: 0x02 when set, 0x01 otherwise.
						if (ONOFF)
						{
							writeBuffer[2] = 0x02;
						}
						else
						{
							writeBuffer[2] = 0x01;
						}
						writeBuffer[3] = (byte)(TableOffset & 0xFF);//32byte分ずつ送る
						writeBuffer[4] = (byte)((TableOffset >> 8) & 0xFF);

					   for (int inloop = 0; inloop < 32; inloop++)
						{
							writeBuffer[5 + inloop] = rawdata[delaycount];
							delaycount++;
						}

						Win32Api.WriteFile(DeviceHandle, writeBuffer, 65, out cbWritten, IntPtr.Zero);//"送る準備"
						Thread.Sleep(5);
						Win32Api.ReadFile(DeviceHandle, InputPacketBuffer, 65, out bytesread, ref HIDOverlapped);//"送る"
					}
				}

				// The buffer still holds the last chunk (offset 8160), so this final report
				// repeats it with byte 2 at 0x02, whatever ONOFF was.
				writeBuffer[2] = 0x02;

				Win32Api.WriteFile(DeviceHandle, writeBuffer, 65, out cbWritten, IntPtr.Zero);
				Thread.Sleep(05);
				Win32Api.ReadFile(DeviceHandle, InputPacketBuffer, 65, out bytesread, ref HIDOverlapped);

				_finishvalue = 0xFF;
			}


			/// <summary>
			/// Sends a fixed four-byte command by handle, waits 50 ms, reads and drops the reply,
			/// and marks completion.
			/// </summary>
			public void DoSaveParamWork()
			{
				UInt32 cbWritten = 0;
				Byte[] writeBuffer = new Byte[65];//OUT
				Byte[] readBuffer = new Byte[65];//IN
				Int32 bytesread = 0;
				
				Win32Api.OVERLAPPED HIDOverlapped = new Win32Api.OVERLAPPED();
				HIDOverlapped.Offset = 0;
				HIDOverlapped.OffsetHigh = 0;
				writeBuffer[0] = 0;
				writeBuffer[1] = 0xFE;
				writeBuffer[2] = 0x01;
				writeBuffer[3] = 0x30;
			   
				Win32Api.WriteFile(DeviceHandle, writeBuffer, 65, out cbWritten, IntPtr.Zero);
			   
				Thread.Sleep(50);
			   
				Win32Api.ReadFile(DeviceHandle, readBuffer, 65, out bytesread, ref HIDOverlapped);
				_finishvalue = 0xFF;
			}
		}//public class Worker

	}//MainForm
}//FENTANEX
