/*
 * Device command requests for the Worker class. Each Do*Work method builds a 65-byte HID report
 * from the SetValue fields, sends it, reads the reply, copies chosen reply bytes into result
 * fields and sets _finishvalue to 0xff. Some methods write and read through DeviceHandle with the
 * Win32 calls and a 50 ms pause. Others browse HID devices for one whose path contains ID and open
 * it for the one exchange. The caller sets the inputs, runs a Do*Work method, polls RequestWait
 * for 0xff, then fetches the results through the Request* getters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AForge.Video.DirectShow;
using System.IO;
using AForge.Video;
using System.IO.Ports;
using AForge.Imaging;
using AForge.Imaging.Filters;
using System.Drawing.Imaging;
using System.Threading;
using SettingFileOpr;


namespace FENTANEX
{
	public partial class MainForm : Form
	{ 
		/// <summary>
		/// Delegates
		/// </summary>
		public delegate void MyDelegate();
		public delegate void MyInvoke(byte value);
		public delegate void MyInvoke2(byte value,byte value2,byte value3);
        public delegate void MyInvoke3(System.Drawing.Bitmap value);
		public delegate void HIDProcDelegate(byte[] buffer);
		public class ONOFFClass
		{
			public bool onoff;
			public byte exposure;
			public byte BG;
		}
		public class THClass
		{
			public byte THLow;
			public byte THHigh;
		}
		/// <summary>
		/// Enums
		/// </summary>
		private enum SPTypeEnum
		{
			SP15 = 15,
			SP12 = 12,
			None = 0,
		}

		private enum CalibrationAccuracyEnum
		{
			Low,Medium,High,
		}
		private enum InputSource
		{
			VGA1 = 0xa2,
			VGA2 = 0xa3,
			HDMI1 = 0xa4,
			HDMI2 = 0xa5,
			Composite = 0x3A
		}
		
		private enum CMOSProjectorTypeEnum
		{
			DeskTop, Wall
		}
		
		private enum MaskOrCalibrationEnum
		{
			NO,Mask,Calibration,PenTouchMode,SelectLanguageMode
		}
		/// <summary>
		/// P1 starts at 1, so (int)P8 is 8 and serves as the mask point count in RequestMask and
		/// RequestCalibration.
		/// </summary>
		private enum ManualMaskPointsEnum
		{
			P1 = 1,P2,P3,P4,P5,P6,P7,P8,
		}
		
		private enum CMOSStatusFREnum
		{
			Rear,Front
		}	

		private enum CMOSStatusDCEnum
		{
			Desktop,Ceiling
		}
		
		/// <summary>
		/// The values are offsets into a calibration array, so each group of ten points fills its
		/// own block in RequestCalibration25.
		/// </summary>
		private enum Point25Enum
		{
			P1ToP10 = 0,P11ToP20 = 10,P21To30 = 20,
		}

		private enum PenTouchEnum
		{
			Pen,Touch
		}
		
		private enum CurtainTypeEnum
		{
			CT,EDI
		}

		private enum LangsEnum
		{
			Default,ENG,TC,SC,JAP,KO,Russian,Portugese,Dutch,Swedish,Polish,Spanish,Italian,French,German,Turkish,Norwegian,Arabic
		}

		public partial class Worker
		{
			private enum PreviewType
			{
				StopPreview = 0x00,
				FullPreview = 0x01,
				QuickPreview = 0xB1,
				QuickPreview2 = 0x31,
                QuickPreview3 = 0x11,
			}
			
			public void DoSetAWBGainWork()
			{
				uint dwBytesWritten = 0;
				byte[] packetBuffer = new byte[65]; 
				byte[] packetBuffer2 = new byte[65];
				int dwBytesRead = 0;
				
				Win32Api.OVERLAPPED inOverlapped = new Win32Api.OVERLAPPED();
				inOverlapped.Offset = 0;
				inOverlapped.OffsetHigh = 0;
				// Byte 0 is the HID report ID (0). Bytes 1 and 2 select the command, and bytes 3
				// and 4 carry the value being set.
				packetBuffer[0] = 0x00;
				packetBuffer[1] = 0x03;
				packetBuffer[2] = 0x31;
				packetBuffer[3] = SetValue1;
				packetBuffer[4] = SetValue2;
			    Win32Api.WriteFile(DeviceHandle, packetBuffer, 65, out dwBytesWritten, IntPtr.Zero);
			    // The pause gives the device time to answer before the reply is read back into a
			    // separate buffer.
			    System.Threading.Thread.Sleep(50);
				Win32Api.ReadFile(this.DeviceHandle, packetBuffer2, 65, out dwBytesRead, ref inOverlapped);
                // Reply bytes 3 and 4 sit at the same offsets as the values sent, so
                // RequestSetValue can compare them with what was requested.
                _retSetvalue1 = packetBuffer2[3];
                _retSetvalue2 = packetBuffer2[4];
                _finishvalue = 0xff;
			}
			public void DoSetLensOffsetWork()
			{
				List<HIDInfo> list = HIDBrowse.Browse();
				int reti=0;
				bool bFound=false;
				// reti counts devices up to and including the match and is decremented on the
				// match, so it ends as the match's list index. For example, a match at the third
				// device gives 3 - 1 = 2.
				foreach(HIDInfo info in list)
				{
					reti++;
					if(info.Path.Contains(ID)==true)
					{
						reti--;
						bFound=true;
						break;
					}
				}
				// If no device path contains ID, or Open fails, nothing is sent and _finishvalue
				// is left unchanged.
				if(list.Count>0)
				{
					if(bFound)
					{
						HIDDev dev=new HIDDev();
						if(dev.Open(list[reti]))
						{
							byte[] buf=new byte[65];
							byte[] buf_r=new byte[65];
							buf[0]=0;
							buf[1]=3;
							buf[2]=0xA1;
							buf[3]=SetValue1;
							buf[4]=SetValue2;
							buf[5]=SetValue3;
							buf[6]=SetValue4;
							dev.Write(buf);
							dev.Read(buf_r);
							_retSetvalue1 = buf_r[3];
                            _retSetvalue2 = buf_r[4];
                            _retSetvalue3 = buf_r[5];
                            _retSetvalue4 = buf_r[6];
                            _finishvalue = 0xff;
                            
							dev.Close();
						}
					}
				}
			}
			public void DoGetExposureWork()
			{
				List<HIDInfo> list = HIDBrowse.Browse();
				int reti=0;
				bool bFound=false;
				foreach(HIDInfo info in list)
				{
					reti++;
					if(info.Path.Contains(ID)==true)
					{
						reti--;
						bFound=true;
						break;
					}
				}
				if(list.Count>0)
				{
					if(bFound)
					{
						HIDDev dev=new HIDDev();
						if(dev.Open(list[reti]))
						{
							byte[] buf=new byte[65];
							byte[] buf_r=new byte[65];
							buf[0]=0;
							buf[1]=3;
							buf[2]=0x10;
							buf[3]=SetValue1;
							buf[4]=SetValue2;
							dev.Write(buf);
							dev.Read(buf_r);
							// The reply holds a 16-bit value with the low byte first. Bytes 0x34
							// and 0x12 give 0x12*256 + 0x34 = 4660.
							_retvalueint = buf_r[4]*256+buf_r[3];
                            _finishvalue = 0xff;
  							dev.Close();
						}
					}
				}
			}
			public void DoSetExposureWork()
			{
				uint dwBytesWritten = 0;
				byte[] packetBuffer = new byte[65]; 
				byte[] packetBuffer2 = new byte[65];
				int dwBytesRead = 0;
				
				Win32Api.OVERLAPPED inOverlapped = new Win32Api.OVERLAPPED();
				inOverlapped.Offset = 0;
				inOverlapped.OffsetHigh = 0;
				packetBuffer[0] = 0x00;
				packetBuffer[1] = 0x03;
				packetBuffer[2] = 0x11;
				packetBuffer[3] = SetValue1;
				packetBuffer[4] = SetValue2;
			    Win32Api.WriteFile(DeviceHandle, packetBuffer, 65, out dwBytesWritten, IntPtr.Zero);
			    System.Threading.Thread.Sleep(50);
				Win32Api.ReadFile(this.DeviceHandle, packetBuffer2, 65, out dwBytesRead, ref inOverlapped);
                _retSetvalue1 = packetBuffer2[3];
                _retSetvalue2 = packetBuffer2[4];
                _finishvalue = 0xff;
			}
			public void DoLaserSyncModeWork()
			{
				uint dwBytesWritten = 0;
				byte[] packetBuffer = new byte[65]; 
				byte[] packetBuffer2 = new byte[65];
				int dwBytesRead = 0;
				
				Win32Api.OVERLAPPED inOverlapped = new Win32Api.OVERLAPPED();
				inOverlapped.Offset = 0;
				inOverlapped.OffsetHigh = 0;
				packetBuffer[0] = 0x00;
				packetBuffer[1] = 0x04;
				packetBuffer[2] = 0x01;
				packetBuffer[3] = 0x01;
				// Byte 4 carries the on/off state, and byte 13 is chosen by SetValue1. This reply
				// is read from bytes 4 and 14, not 3 and 4.
				if(ONOFF == true)
					packetBuffer[4] = 0x01;
				else
					packetBuffer[4] = 0x00;
                if (SetValue1 == 1)
                    packetBuffer[13] = 193;
                else
                    packetBuffer[13] = 192;
                
			    Win32Api.WriteFile(DeviceHandle, packetBuffer, 65, out dwBytesWritten, IntPtr.Zero);
			    System.Threading.Thread.Sleep(50);
				Win32Api.ReadFile(this.DeviceHandle, packetBuffer2, 65, out dwBytesRead, ref inOverlapped);
                _retSetvalue1 = packetBuffer2[4];
                _retSetvalue2 = packetBuffer2[14];
                _finishvalue = 0xff;
			}
			

			#region For DoWork
			public void RequestStop()
			{
				 if(System.Threading.Thread.CurrentThread.IsAlive==true)
				 {
				 }
			}
			
			public Bitmap RequestFullImageValue()
			{
				 return image;
			}
			
			public byte RequestValue()
			{
				return _retvalue;
			}
			
			public byte RequestWait()
			{
				return _finishvalue;
			}
			/// <summary>
			/// This assigns the array reference, not a copy, so the caller sees later writes to
			/// InputPacketBuffer. RequestRawValue does the same with rawdata.
			/// </summary>
			public void RequestValue(ref byte[] ret)
			{
				ret = InputPacketBuffer;
			}
			public void RequestRawValue(ref byte[] ret)
			{
				ret = rawdata;
			}
			public byte RequestValue2()
			{
				return _retvalue2;
			}
            public void RequestSetValue(ref byte v1,ref byte v2)
            {
                v1 = _retSetvalue1;
                v2 = _retSetvalue2;
            }
            /// <summary>
            /// It returns the same reply bytes as RequestSetValue, together with _retvalue.
            /// </summary>
            public byte RequestGetValue(ref byte v1,ref byte v2)
            {
            	v1 = _retSetvalue1;
            	v2 = _retSetvalue2;
            	return _retvalue;
            }
			public void RequestIntValue(ref int v1)
			{
				v1 = _retvalueint;
			}
            public byte RequestSetValue()
            {
                return _retSetvalue1;
            }
            public void RequestSetValue(ref byte v1,ref byte v2,ref byte v3,ref byte v4)
            {
                v1 = _retSetvalue1;
                v2 = _retSetvalue2;
                v3 = _retSetvalue3;
                v4 = _retSetvalue4;
            }
			public void RequestMask(ref Point[] Masks)
			{
				// Copies entries 0 to 7, so Masks must hold at least eight points.
				for(int i = 0 ; i<(int)ManualMaskPointsEnum.P8; i++)
				{
					Masks[i] = m_Mask[i];
				}
			}
			public void RequestCalibration(ref float[] _srcX,ref float[] _srcY)
			{
				// The bound is (int)P8 + 1 = 9, so nine entries, 0 to 8, are copied. Both arrays
				// need at least nine elements.
				for(int i = 0 ; i< (int)ManualMaskPointsEnum.P8+1; i++)
				{
					_srcX[i] = m_srcX[i];
					_srcY[i] = m_srcY[i];
				}			
			}
			
			public void RequestCalibration25(ref float[] _srcX,ref float[] _srcY,byte _pointtype)
			{
                // The ten current points go to _pointtype + 0 to _pointtype + 9. With _pointtype
                // 20 they land at 20 to 29, so the targets need 30 elements for the last group.
                for (int i = 0; i < 10; i++)
				{
					_srcX[_pointtype+i] = m_srcX[i];
					_srcY[_pointtype+i] = m_srcY[i];
				}				
			}
			#endregion

		}

		#region defined delegate
		delegate void SaveHandler();
		delegate void RedomaskHandler();
		delegate void ChgLabelHandler(bool onoff);		
		#endregion
			
	}
	
}
