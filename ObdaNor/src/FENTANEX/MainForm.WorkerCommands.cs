/*
 * Sends one command to the touch device per method and stores the reply in shared Worker fields.
 * Each method fills a 65-byte report whose byte 0 is 0x00, the HID report ID slot that Windows
 * expects ahead of the 64 data bytes. Inputs come from the shared fields ONOFF, ONOFF2, ONOFF3,
 * SetValue1, SetValue2 and m_Mask, and most methods copy chosen reply bytes into _retvalue,
 * _retvalue2, _retSetvalue1, _retSetvalue2, the calibration arrays or rawdata. Two transports are
 * used: most methods write and read through the already-open DeviceHandle with Win32Api.WriteFile
 * and ReadFile, while the rest enumerate HID devices, open the first whose path contains ID,
 * exchange reports and close it. Every method that completes its exchange sets _finishvalue to
 * 0xff; the enumerating ones skip this when no device matches or Open fails, so _finishvalue then
 * keeps its earlier value.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace FENTANEX
{
    partial class MainForm
    {
        public partial class Worker
        {
            /// <summary>
            /// Reads one status byte from the device found by path: sends 0xFE/0x00/0x05 and stores
            /// reply byte 4 in _retvalue. Command byte 0x05 is the same one DoSetTouchModeWork and
            /// DoSetXPModeWork write with byte 2 set to 0x01.
            /// </summary>
            public void DoGetTouchorMouseModeWork()
            {
                // HIDBrowse.Browse lists the HID devices on every call; this method works on its
                // own HIDDev and does not touch DeviceHandle.
                List<HIDInfo> infos = HIDBrowse.Browse();
                // i counts entries as they are visited and is stepped back on a match, so it ends
                // as the matching entry's index; for three devices with the match second, i goes
                // 1, 2, then back to 1. With no match i ends equal to infos.Count.
                int i = 0;
                Boolean IsExist = false;
                foreach (HIDInfo info in infos)
                {
                    i++;
                    if (info.Path.Contains(ID))
                    {
                        i--;
                        IsExist = true;
                        break;
                    }
                }

                if (infos.Count > 0)
                {
                    // IsExist guards the indexing below: without a match i equals infos.Count and
                    // infos[i] would be out of range.
                    if (IsExist)
                    {
                        HIDDev dev = new HIDDev();
                        // If Open fails nothing is sent and _finishvalue is left unchanged.
                        if (dev.Open(infos[i]))
                        {
                            // Both buffers start zero-filled, so bytes not set below go out as 0,
                            // and reply bytes the read does not fill stay 0.
                            byte[] outputReport = new byte[65];
                            byte[] inputReport = new byte[65];

                            // Byte 0 is the report ID slot; the command itself starts at byte 1.
                            outputReport[0] = 0x00;
                            outputReport[1] = 0xFE;
                            outputReport[2] = 0x00;
                            outputReport[3] = 0x05;
                            dev.Write(outputReport);
                            dev.Read(inputReport);

                            _retvalue = inputReport[4];
                            _finishvalue = 0xff;

                            // The device is opened for this one exchange and closed here, so no
                            // handle is kept between the browse-based methods.
                            dev.Close();
                        }
                    }
                }
            }

            /// <summary>
            /// Writes 0x02 under the 0x05 command through the shared DeviceHandle and stores reply
            /// byte 4 in _retvalue. DoSetXPModeWork sends the same report with 0x00 in byte 4
            /// instead.
            /// </summary>
            public void DoSetTouchModeWork()
            {
                uint ret = 0;
                byte[] outputreport = new byte[65];
                byte[] inputreport = new byte[65];                
                int readLen = 0;

                Win32Api.OVERLAPPED ovLapForRead = new Win32Api.OVERLAPPED();
                ovLapForRead.Offset = 0;
                ovLapForRead.OffsetHigh = 0;

                outputreport[0] = 0x00;
                outputreport[1] = 0xFE;
                outputreport[2] = 0x01;
                outputreport[3] = 0x05;
                outputreport[4] = 0x02;

                // WriteFile sends the full 65 bytes, report ID slot included, on the handle held
                // in DeviceHandle.
                Win32Api.WriteFile(DeviceHandle, outputreport, 65, out ret, IntPtr.Zero);
                // The read follows a fixed 50 ms pause after the write; DoGetCurtainWork and
                // DoGetMaskWork issue their reads with no pause.
                Thread.Sleep(50);
                Win32Api.ReadFile(DeviceHandle, inputreport, 65, out readLen, ref ovLapForRead);

                // If the read leaves the buffer untouched, _retvalue becomes 0 from the
                // zero-filled array.
                _retvalue = inputreport[4];
                _finishvalue = 0xff;
            }

            /// <summary>
            /// Same exchange as DoSetTouchModeWork except byte 4 is 0x00; reply byte 4 goes to
            /// _retvalue.
            /// </summary>
            public void DoSetXPModeWork()
            {
                uint ret = 0;
                byte[] outputreport = new byte[65];
                byte[] inputreport = new byte[65];
                int readLen = 0;

                Win32Api.OVERLAPPED ovLapForRead = new Win32Api.OVERLAPPED();
                ovLapForRead.Offset = 0;
                ovLapForRead.OffsetHigh = 0;

                outputreport[0] = 0x00;
                outputreport[1] = 0xFE;
                outputreport[2] = 0x01;
                outputreport[3] = 0x05;
                outputreport[4] = 0x00;

                Win32Api.WriteFile(DeviceHandle, outputreport, 65, out ret, IntPtr.Zero);
                Thread.Sleep(50);
                Win32Api.ReadFile(DeviceHandle, inputreport, 65, out readLen, ref ovLapForRead);

                _retvalue = inputreport[4];
                _finishvalue = 0xff;
            }
  
            /// <summary>
            /// Sends 0xFE/0x02/0x30 with no payload, so bytes 4 to 64 go out as zero, and keeps
            /// reply byte 4 in _retvalue.
            /// </summary>
            public void DoSetDefaultWork()
            {
                uint ret = 0;
                byte[] outputreport = new byte[65];
                byte[] inputreport = new byte[65];
                int readLen = 0;

                Win32Api.OVERLAPPED ovLapForRead = new Win32Api.OVERLAPPED();
                ovLapForRead.Offset = 0;
                ovLapForRead.OffsetHigh = 0;

                outputreport[0] = 0x00;
                outputreport[1] = 0xFE;
                outputreport[2] = 0x02;
                outputreport[3] = 0x30;

                Win32Api.WriteFile(DeviceHandle, outputreport, 65, out ret, IntPtr.Zero);
                Thread.Sleep(50);
                Win32Api.ReadFile(DeviceHandle, inputreport, 65, out readLen, ref ovLapForRead);

                _retvalue = inputreport[4];
                _finishvalue = 0xff;
            }

            /// <summary>
            /// Writes all eight mask points together with the ONOFF flag in one report and stores
            /// reply byte 4 in _retvalue. DoGetMaskWork reads the same layout back.
            /// </summary>
            public void DoSetMaskWork()
            {
                uint ret = 0;
                byte[] outputreport = new byte[65];
                byte[] inputreport = new byte[65];
                int readLen = 0;

                Win32Api.OVERLAPPED ovLapForRead = new Win32Api.OVERLAPPED();
                ovLapForRead.Offset = 0;
                ovLapForRead.OffsetHigh = 0;

                outputreport[0] = 0x00;
                outputreport[1] = 0x04;
                outputreport[2] = 0x01;
                outputreport[3] = 0x04;
                // ONOFF goes into byte 4 as 1 or 0.
                if (ONOFF == true)
                {
                    outputreport[4] = 0x01;
                }
                else
                {
                    outputreport[4] = 0x00;
                }
                // Point n takes four bytes starting at 5 + 4n: X low, X high, Y low, Y high, so
                // point 7 ends at byte 36 and m_Mask must hold at least eight entries. Only the
                // low 16 bits of each coordinate are sent; for X = 300 the bytes are 0x2C (300 &
                // 0xFF = 44) then 0x01 (300 >> 8).
                outputreport[5] = (byte)(Convert.ToInt32(m_Mask[0].X) & 0xFF);
                outputreport[6] = (byte)((Convert.ToInt32(m_Mask[0].X) >> 8) & 0xFF);
                outputreport[7] = (byte)(Convert.ToInt32(m_Mask[0].Y) & 0xFF);
                outputreport[8] = (byte)((Convert.ToInt32(m_Mask[0].Y) >> 8) & 0xFF);

                outputreport[9] = (byte)(Convert.ToInt32(m_Mask[1].X) & 0xFF);
                outputreport[10] = (byte)((Convert.ToInt32(m_Mask[1].X) >> 8) & 0xFF);
                outputreport[11] = (byte)(Convert.ToInt32(m_Mask[1].Y) & 0xFF);
                outputreport[12] = (byte)((Convert.ToInt32(m_Mask[1].Y) >> 8) & 0xFF);

                outputreport[13] = (byte)(Convert.ToInt32(m_Mask[2].X) & 0xFF);
                outputreport[14] = (byte)((Convert.ToInt32(m_Mask[2].X) >> 8) & 0xFF);
                outputreport[15] = (byte)(Convert.ToInt32(m_Mask[2].Y) & 0xFF);
                outputreport[16] = (byte)((Convert.ToInt32(m_Mask[2].Y) >> 8) & 0xFF);

                outputreport[17] = (byte)(Convert.ToInt32(m_Mask[3].X) & 0xFF);
                outputreport[18] = (byte)((Convert.ToInt32(m_Mask[3].X) >> 8) & 0xFF);
                outputreport[19] = (byte)(Convert.ToInt32(m_Mask[3].Y) & 0xFF);
                outputreport[20] = (byte)((Convert.ToInt32(m_Mask[3].Y) >> 8) & 0xFF);

                outputreport[21] = (byte)(Convert.ToInt32(m_Mask[4].X) & 0xFF);
                outputreport[22] = (byte)((Convert.ToInt32(m_Mask[4].X) >> 8) & 0xFF);
                outputreport[23] = (byte)(Convert.ToInt32(m_Mask[4].Y) & 0xFF);
                outputreport[24] = (byte)((Convert.ToInt32(m_Mask[4].Y) >> 8) & 0xFF);

                outputreport[25] = (byte)(Convert.ToInt32(m_Mask[5].X) & 0xFF);
                outputreport[26] = (byte)((Convert.ToInt32(m_Mask[5].X) >> 8) & 0xFF);
                outputreport[27] = (byte)(Convert.ToInt32(m_Mask[5].Y) & 0xFF);
                outputreport[28] = (byte)((Convert.ToInt32(m_Mask[5].Y) >> 8) & 0xFF);

                outputreport[29] = (byte)(Convert.ToInt32(m_Mask[6].X) & 0xFF);
                outputreport[30] = (byte)((Convert.ToInt32(m_Mask[6].X) >> 8) & 0xFF);
                outputreport[31] = (byte)(Convert.ToInt32(m_Mask[6].Y) & 0xFF);
                outputreport[32] = (byte)((Convert.ToInt32(m_Mask[6].Y) >> 8) & 0xFF);

                outputreport[33] = (byte)(Convert.ToInt32(m_Mask[7].X) & 0xFF);
                outputreport[34] = (byte)((Convert.ToInt32(m_Mask[7].X) >> 8) & 0xFF);
                outputreport[35] = (byte)(Convert.ToInt32(m_Mask[7].Y) & 0xFF);
                outputreport[36] = (byte)((Convert.ToInt32(m_Mask[7].Y) >> 8) & 0xFF);

                Win32Api.WriteFile(DeviceHandle, outputreport, 65, out ret, IntPtr.Zero);
                Thread.Sleep(50);
                Win32Api.ReadFile(DeviceHandle, inputreport, 65, out readLen, ref ovLapForRead);

                _retvalue = inputreport[4];
                _finishvalue = 0xff;
            }

            /// <summary>
            /// Fetches ten calibration records through a freshly opened device, with SetValue1
            /// choosing the value sent in byte 4, and decodes the reply from the shared
            /// InputPacketBuffer into m_srcX, m_srcY, m_Xpercent and m_Ypercent.
            /// </summary>
            public void DoGetDriverLessCalibrationData25P()
            {
                List<HIDInfo> infos = HIDBrowse.Browse();
                int i = 0;
                Boolean IsExist = false;
                foreach (HIDInfo info in infos)
                {
                    i++;
                    if (info.Path.Contains(ID))
                    {
                        i--;
                        IsExist = true;
                        break;
                    }
                }

                if (infos.Count > 0)
                {
                    if (IsExist)
                    {
                        HIDDev dev = new HIDDev();
                        if (dev.Open(infos[i]))
                        {
                            byte[] outputReport = new byte[65];

                            outputReport[0] = 0x00;
                            outputReport[1] = 0xFE;
                            outputReport[2] = 0x00;
                            outputReport[3] = 0x25;
                            // SetValue1 selects byte 4: 0 sends 0x0A, 0x0A sends 0x14 and 0x14
                            // sends 0x19; any other value leaves byte 4 at 0. The request is sent
                            // in every case.
                            if (SetValue1 == 0)
                            {
                                outputReport[4] = 0x0A;
                            }
                            else if (SetValue1 == 0x0A)
                            {
                                outputReport[4] = 0x14;
                            }
                            else if (SetValue1 == 0x14)
                            {
                                outputReport[4] = 0x19;
                            }
                            dev.Write(outputReport);
                            // The reply lands in the shared InputPacketBuffer rather than a local
                            // array, so it remains there after the method returns.
                            dev.Read(InputPacketBuffer);

                            // Records are decoded only when reply byte 1 echoes 0xFE; otherwise
                            // the four arrays keep their previous contents, and _finishvalue is
                            // still set.
                            if ((InputPacketBuffer[0x01] == 0xFE))
                            {
                                for (int j = 0; j < 0x0A; j++)
                                {
                                    // Record j occupies six bytes from 5 + 6j: X as little-endian
                                    // 16-bit, Y likewise, then one X percent byte and one Y
                                    // percent byte. For j = 2 that is bytes 17 to 22; record 9
                                    // ends at byte 64, the last byte of a 65-byte report. Every
                                    // call writes slots 0 to 9, whatever SetValue1 was.
                                    m_srcX[j] = InputPacketBuffer[0x05 + j * 0x06] + InputPacketBuffer[0x06 + j * 0x06] * 256;
                                    m_srcY[j] = InputPacketBuffer[0x07 + j * 0x06] + InputPacketBuffer[0x08 + j * 0x06] * 256;
                                    m_Xpercent[j] = InputPacketBuffer[0x09 + j * 0x06];
                                    m_Ypercent[j] = InputPacketBuffer[0x0A + j * 0x06];
                                }
                            }

                            _finishvalue = 0xff;

                            dev.Close();
                        }
                    }
                }
            }

            /// <summary>
            /// Sends 0xFE/0x00/0x20 with 0x09 in byte 4 through DeviceHandle. If reply byte 1 is
            /// 0xFE it stores reply byte 4 in _retvalue and nine points in m_srcX and m_srcY; if
            /// byte 1 differs, neither _retvalue nor the arrays change, though _finishvalue is
            /// still set.
            /// </summary>
            public void DoGetCalibtationWork()
            {
                uint ret = 0;
                byte[] outputreport = new byte[65];
                byte[] inputreport = new byte[65];

                int readLen = 0;
                Win32Api.OVERLAPPED ovLapForRead = new Win32Api.OVERLAPPED();
                ovLapForRead.Offset = 0;
                ovLapForRead.OffsetHigh = 0;

                outputreport[0] = 0x00;
                outputreport[1] = 0xFE;
                outputreport[2] = 0x00;
                outputreport[3] = 0x20;
                outputreport[4] = 0x09;

                Win32Api.WriteFile(DeviceHandle, outputreport, 65, out ret, IntPtr.Zero);
                Thread.Sleep(50);
                Win32Api.ReadFile(DeviceHandle, inputreport, 65, out readLen, ref ovLapForRead);

                if (inputreport[0x01] == 0xFE)
                {
                    _retvalue = inputreport[0x04];

                    // The reply uses the same six-byte record layout as
                    // DoGetDriverLessCalibrationData25P, but only the four coordinate bytes of
                    // each record are read. Records are not stored in order: records 0 to 8 go to
                    // slots 0, 6, 2, 8, 1, 5, 4, 3 and 7. For example record 1, at bytes 11 to 14,
                    // fills m_srcX[6] and m_srcY[6].
                    for (int i = 0; i < 0x9; i++)
                    {
                        if (i == 0x00)
                        {
                            m_srcX[0] = inputreport[0x05 + i * 0x06] + inputreport[0x06 + i * 0x06] * 256;
                            m_srcY[0] = inputreport[0x07 + i * 0x06] + inputreport[0x08 + i * 0x06] * 256;
                        }
                        else if (i == 0x01)
                        {
                            m_srcX[6] = inputreport[0x05 + i * 0x06] + inputreport[0x06 + i * 0x06] * 256;
                            m_srcY[6] = inputreport[0x07 + i * 0x06] + inputreport[0x08 + i * 0x06] * 256;
                        }
                        else if (i == 0x02)
                        {
                            m_srcX[2] = inputreport[0x05 + i * 0x06] + inputreport[0x06 + i * 0x06] * 256;
                            m_srcY[2] = inputreport[0x07 + i * 0x06] + inputreport[0x08 + i * 0x06] * 256;
                        }
                        else if (i == 0x03)
                        {
                            m_srcX[8] = inputreport[0x05 + i * 0x06] + inputreport[0x06 + i * 0x06] * 256;
                            m_srcY[8] = inputreport[0x07 + i * 0x06] + inputreport[0x08 + i * 0x06] * 256;
                        }
                        else if (i == 0x04)
                        {
                            m_srcX[1] = inputreport[0x05 + i * 0x06] + inputreport[0x06 + i * 0x06] * 256;
                            m_srcY[1] = inputreport[0x07 + i * 0x06] + inputreport[0x08 + i * 0x06] * 256;
                        }
                        else if (i == 0x05)
                        {
                            m_srcX[5] = inputreport[0x05 + i * 0x06] + inputreport[0x06 + i * 0x06] * 256;
                            m_srcY[5] = inputreport[0x07 + i * 0x06] + inputreport[0x08 + i * 0x06] * 256;
                        }
                        else if (i == 0x06)
                        {
                            m_srcX[4] = inputreport[0x05 + i * 0x06] + inputreport[0x06 + i * 0x06] * 256;
                            m_srcY[4] = inputreport[0x07 + i * 0x06] + inputreport[0x08 + i * 0x06] * 256;
                        }
                        else if (i == 0x07)
                        {
                            m_srcX[3] = inputreport[0x05 + i * 0x06] + inputreport[0x06 + i * 0x06] * 256;
                            m_srcY[3] = inputreport[0x07 + i * 0x06] + inputreport[0x08 + i * 0x06] * 256;
                        }
                        else if (i == 0x08)
                        {
                            m_srcX[7] = inputreport[0x05 + i * 0x06] + inputreport[0x06 + i * 0x06] * 256;
                            m_srcY[7] = inputreport[0x07 + i * 0x06] + inputreport[0x08 + i * 0x06] * 256;
                        }
                    }
                }
                _finishvalue = 0xff;
            }

            /// <summary>
            /// Sends 0x04/0x00/0x01 and stores reply byte 14 (0x0E) in _retvalue; no other method
            /// here takes its result from that offset.
            /// </summary>
            public void DoGetCurtainWork()
            {
                uint ret = 0;
                byte[] outputreport = new byte[65];
                byte[] inputreport = new byte[65];
                int readLen = 0;

                Win32Api.OVERLAPPED ovLapForRead = new Win32Api.OVERLAPPED();
                ovLapForRead.Offset = 0;
                ovLapForRead.OffsetHigh = 0;

                outputreport[0] = 0x00;
                outputreport[1] = 0x04;
                outputreport[2] = 0x00;
                outputreport[3] = 0x01;
                outputreport[4] = 0x00;

                Win32Api.WriteFile(DeviceHandle, outputreport, 65, out ret, IntPtr.Zero);
                // ReadFile is issued straight after WriteFile, without the 50 ms pause the other
                // DeviceHandle methods use.
                Win32Api.ReadFile(DeviceHandle, inputreport, 65, out readLen, ref ovLapForRead);

                _retvalue = inputreport[0x0E];
                _finishvalue = 0xff;
            }

            /// <summary>
            /// Reads the eight mask points back into m_Mask using the layout DoSetMaskWork writes,
            /// and stores reply byte 4 in _retvalue.
            /// </summary>
            public void DoGetMaskWork()
            {
                uint ret = 0;
                byte[] outputreport = new byte[65];
                byte[] inputreport = new byte[65];
                int readLen = 0;

                Win32Api.OVERLAPPED ovLapForRead = new Win32Api.OVERLAPPED();
                ovLapForRead.Offset = 0;
                ovLapForRead.OffsetHigh = 0;

                outputreport[0] = 0x00;
                outputreport[1] = 0x04;
                outputreport[2] = 0x00;
                outputreport[3] = 0x04;
                Win32Api.WriteFile(DeviceHandle, outputreport, 65, out ret, IntPtr.Zero);
                Win32Api.ReadFile(DeviceHandle, inputreport, 65, out readLen, ref ovLapForRead);

                _retvalue = inputreport[0x04];

                for (int i = 0; i < 8; i++)
                {
                    // Point i is rebuilt from bytes 5 + 4i to 8 + 4i as low + high * 256; for low
                    // 0x2C and high 0x01 that is 44 + 256 = 300. No echo byte is tested first, so
                    // the points are overwritten from whatever the reply holds.
                    m_Mask[i].X = inputreport[0x05 + i * 4] + inputreport[0x06 + i * 4] * 256;
                    m_Mask[i].Y = inputreport[0x07 + i * 4] + inputreport[0x08 + i * 4] * 256;
                }

                _finishvalue = 0xff;
            }

            /// <summary>
            /// Writes 0xFE/0x01/0xE0 and returns without reading a reply, so none of the result
            /// fields change; only _finishvalue is set.
            /// </summary>
            public void DoResetUSBWork()
            {
                uint ret = 0;
                byte[] data = new byte[65];
                Win32Api.OVERLAPPED ovLapForRead = new Win32Api.OVERLAPPED();
                ovLapForRead.Offset = 0;
                ovLapForRead.OffsetHigh = 0;

                data[0] = 0x00;
                data[1] = 0xFE; 
                data[2] = 0x01;
                data[3] = 0xE0;
                data[4] = 0x00;
                Win32Api.WriteFile(DeviceHandle, data, 65, out ret, IntPtr.Zero);
                _finishvalue = 0xff;
            }

            /// <summary>
            /// Opens the device by path, sends 0x04/0x00/0x1C and keeps reply bytes 4 and 5 in
            /// _retSetvalue1 and _retSetvalue2, the same pair DoSetBGModeWork fills.
            /// </summary>
            public void DoGetBGModeWork()
            {
                List<HIDInfo> infos = HIDBrowse.Browse();
                int i = 0;
                Boolean IsExist = false;
                foreach (HIDInfo info in infos)
                {
                    i++;
                    if (info.Path.Contains(ID))
                    {
                        i--;
                        IsExist = true;
                        break;
                    }
                }

                if (infos.Count > 0)
                {
                    if (IsExist)
                    {
                        HIDDev dev = new HIDDev();
                        if (dev.Open(infos[i]))
                        {
                            byte[] outputReport = new byte[65];
                            byte[] inputReport = new byte[65];

                            outputReport[0] = 0x00;
                            outputReport[1] = 0x04;
                            outputReport[2] = 0x00;
                            outputReport[3] = 0x1C;
                            dev.Write(outputReport);
                            dev.Read(inputReport);

                            _retSetvalue1 = inputReport[4];
                            _retSetvalue2 = inputReport[5];
                            _finishvalue = 0xff;

                            dev.Close();
                        }
                    }
                }
            }

            /// <summary>
            /// Sends ONOFF in byte 4 and SetValue1 in byte 5 under 0x04/0x01/0x1C, then stores
            /// reply bytes 4 and 5 in _retSetvalue1 and _retSetvalue2.
            /// </summary>
            public void DoSetBGModeWork()
            {
                uint ret = 0;
                byte[] outputreport = new byte[65];
                byte[] inputreport = new byte[65];
                int readLen = 0;

                Win32Api.OVERLAPPED ovLapForRead = new Win32Api.OVERLAPPED();
                ovLapForRead.Offset = 0;
                ovLapForRead.OffsetHigh = 0;

                outputreport[0] = 0x00;
                outputreport[1] = 0x04;
                outputreport[2] = 0x01;
                outputreport[3] = 0x1C;
                if (ONOFF == true)
                {
                    outputreport[4] = 0x01;
                }
                else
                {
                    outputreport[4] = 0x00;
                }
                outputreport[5] = SetValue1;
                Win32Api.WriteFile(DeviceHandle, outputreport, 65, out ret, IntPtr.Zero);
                Thread.Sleep(50);
                Win32Api.ReadFile(DeviceHandle, inputreport, 65, out readLen, ref ovLapForRead);

                _retSetvalue1 = inputreport[4];
                _retSetvalue2 = inputreport[5];
                _finishvalue = 0xff;
            }

            /// <summary>
            /// Commands starting with 0x03 carry their sub-command in byte 2 and data from byte 3.
            /// Here 0x40 is sent with no data, and reply bytes 2, 3 and 4 go to _retvalue,
            /// _retSetvalue1 and _retSetvalue2.
            /// </summary>
            public void DoGetCMOSModeWork()
            {
                uint ret = 0;
                byte[] outputreport = new byte[65];
                byte[] inputreport = new byte[65];

                int readLen = 0;
                Win32Api.OVERLAPPED ovLapForRead = new Win32Api.OVERLAPPED();
                ovLapForRead.Offset = 0;
                ovLapForRead.OffsetHigh = 0;

                outputreport[0] = 0x00;
                outputreport[1] = 0x03;
                outputreport[2] = 0x40;
                Win32Api.WriteFile(DeviceHandle, outputreport, 65, out ret, IntPtr.Zero);
                Thread.Sleep(50);
                Win32Api.ReadFile(DeviceHandle, inputreport, 65, out readLen, ref ovLapForRead);

                _retvalue = inputreport[2];
                _retSetvalue1 = inputreport[3];
                _retSetvalue2 = inputreport[4];
                _finishvalue = 0xff;
            }

            /// <summary>
            /// Sends SetValue1 and SetValue2 in bytes 3 and 4 under 0x03/0x41 and stores the same
            /// two reply bytes in _retSetvalue1 and _retSetvalue2, the offsets DoGetCMOSModeWork
            /// also reads.
            /// </summary>
            public void DoSetCMOSModeWork()
            {
                uint ret = 0;
                byte[] outputreport = new byte[65];
                byte[] inputreport = new byte[65];
                int readLen = 0;

                Win32Api.OVERLAPPED ovLapForRead = new Win32Api.OVERLAPPED();
                ovLapForRead.Offset = 0;
                ovLapForRead.OffsetHigh = 0;

                outputreport[0] = 0x00;
                outputreport[1] = 0x03;
                outputreport[2] = 0x41;
                outputreport[3] = SetValue1;
                outputreport[4] = SetValue2;

                Win32Api.WriteFile(DeviceHandle, outputreport, 65, out ret, IntPtr.Zero);
                Thread.Sleep(50);
                Win32Api.ReadFile(DeviceHandle, inputreport, 65, out readLen, ref ovLapForRead);

                _retSetvalue1 = inputreport[3];
                _retSetvalue2 = inputreport[4];
                _finishvalue = 0xff;
            }
            
            /// <summary>
            /// Opens the device by path and sends 0xFE/0x00/0x10 with ONOFF and ONOFF2 as 0 or 1 in
            /// bytes 5 and 6; reply bytes 5, 6 and 7 go to _retvalue, _retvalue2 and _retSetvalue1,
            /// the same offsets DoDriverModeWork reads.
            /// </summary>
            public void DoGetDriverModeWork()
            {
                List<HIDInfo> infos = HIDBrowse.Browse();
                int i = 0;
                Boolean IsExist = false;
                foreach (HIDInfo info in infos)
                {
                    i++;
                    if (info.Path.Contains(ID))
                    {
                        i--;
                        IsExist = true;
                        break;
                    }
                }

                if (infos.Count > 0)
                {
                    if (IsExist)
                    {
                        HIDDev dev = new HIDDev();
                        if (dev.Open(infos[i]))
                        {
                            byte[] outputReport = new byte[65];
                            byte[] inputReport = new byte[65];

                            outputReport[0] = 0x00;
                            outputReport[1] = 0xFE;
                            outputReport[2] = 0x00;
                            outputReport[3] = 0x10;
                            outputReport[4] = 0x00;
                            if (ONOFF == true)
                            {
                                outputReport[5] = 0x01;
                            }
                            else
                            {
                                outputReport[5] = 0x00;
                            }
                            if (ONOFF2 == true)
                            {
                                outputReport[6] = 0x01;
                            }
                            else
                            {
                                outputReport[6] = 0x00;
                            }
                            dev.Write(outputReport);
                            dev.Read(inputReport);

                            _retvalue = inputReport[5];
                            _retvalue2 = inputReport[6];
                            _retSetvalue1 = inputReport[7];
                            _finishvalue = 0xff;

                            dev.Close();
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the 0xFE/0x10 settings with byte 2 set to 0x01: byte 5 from ONOFF, byte 6
            /// from ONOFF2 and ONOFF3, byte 7 from SetValue1. Reply bytes 5 to 7 are stored as in
            /// DoGetDriverModeWork.
            /// </summary>
            public void DoDriverModeWork()
            {
                uint ret = 0;
                byte[] outputreport = new byte[65];
                byte[] inputreport = new byte[65];
                int readLen = 0;

                Win32Api.OVERLAPPED ovLapForRead = new Win32Api.OVERLAPPED();
                ovLapForRead.Offset = 0;
                ovLapForRead.OffsetHigh = 0;

                outputreport[0] = 0x00;
                outputreport[1] = 0xFE;
                outputreport[2] = 0x01;
                outputreport[3] = 0x10;
                outputreport[4] = 0x00;
                if (ONOFF == true)
                {
                    outputreport[5] = 0x01;
                }
                else
                {
                    outputreport[5] = 0x00;
                }
                // ONOFF2 is tested first, so when both flags are true byte 6 is 0x01; ONOFF3 alone
                // gives 0x03 and neither gives 0x00.
                if (ONOFF2 == true)
                {
                    outputreport[6] = 0x01;
                }
                else if (ONOFF3 == true)
                {
                    outputreport[6] = 0x03;
                }
                else
                {
                    outputreport[6] = 0x00;
                }
                outputreport[7] = SetValue1;
                Win32Api.WriteFile(DeviceHandle, outputreport, 65, out ret, IntPtr.Zero);
                Thread.Sleep(50);
                Win32Api.ReadFile(DeviceHandle, inputreport, 65, out readLen, ref ovLapForRead);

                _retvalue = inputreport[5];
                _retvalue2 = inputreport[6];
                _retSetvalue1 = inputreport[7];
                _finishvalue = 0xff;
            }

            /// <summary>
            /// Sends ONOFF as byte 4 under 0x04/0x01/0x0C and stores reply byte 4 in _retvalue.
            /// </summary>
            public void DoRegionGainWork()
            {
                uint ret = 0;
                byte[] outputreport = new byte[65];
                byte[] inputreport = new byte[65];
                int readLen = 0;

                Win32Api.OVERLAPPED ovLapForRead = new Win32Api.OVERLAPPED();
                ovLapForRead.Offset = 0;
                ovLapForRead.OffsetHigh = 0;

                outputreport[0] = 0x00;
                outputreport[1] = 0x04;
                outputreport[2] = 0x01;
                outputreport[3] = 0x0C;
                if (ONOFF == true)
                {
                    outputreport[4] = 0x01;
                }    
                else
                {
                    outputreport[4] = 0x00;
                }
                Win32Api.WriteFile(DeviceHandle, outputreport, 65, out ret, IntPtr.Zero);

                Thread.Sleep(50);
                Win32Api.ReadFile(DeviceHandle, inputreport, 65, out readLen, ref ovLapForRead);

                _retvalue = inputreport[4];
                _finishvalue = 0xff;
            }

            /// <summary>
            /// Sends ONOFF as byte 3 under sub-command 0xE1 of the 0x03 group and stores reply byte
            /// 3 in _retvalue.
            /// </summary>
            public void DoShutterONOFFModeWork()
            {
                uint ret = 0;
                byte[] outputreport = new byte[65];
                byte[] inputreport = new byte[65];
                int readLen = 0;

                Win32Api.OVERLAPPED ovLapForRead = new Win32Api.OVERLAPPED();
                ovLapForRead.Offset = 0;
                ovLapForRead.OffsetHigh = 0;

                outputreport[0] = 0x00;
                outputreport[1] = 0x03;
                outputreport[2] = 0xE1;
                if (ONOFF == true)
                {
                    outputreport[3] = 0x01;
                }
                else
                {
                    outputreport[3] = 0x00;
                }
                Win32Api.WriteFile(DeviceHandle, outputreport, 65, out ret, IntPtr.Zero);
                
                Thread.Sleep(50);
                Win32Api.ReadFile(DeviceHandle, inputreport, 65, out readLen, ref ovLapForRead);

                _retvalue = inputreport[3];
                _finishvalue = 0xff;
            }

            /// <summary>
            /// Reads a table in 32-byte chunks into rawdata through a freshly opened device:
            /// SetValue1 gives the number of 128-byte blocks, each fetched with four requests, and
            /// every reply is read into the shared InputPacketBuffer.
            /// </summary>
            public void DoGetRegionGainTable()
            {
                List<HIDInfo> infos = HIDBrowse.Browse();
                int i = 0;
                Boolean IsExist = false;
                foreach (HIDInfo info in infos)
                {
                    i++;
                    if (info.Path.Contains(ID))
                    {
                        i--;
                        IsExist = true;
                        break;
                    }
                }
                if (infos.Count > 0)
                {
                    if (IsExist)
                    {
                        HIDDev dev = new HIDDev();
                        if (dev.Open(infos[i]))
                        {
                            // num advances by 32 per chunk whether or not the chunk is accepted,
                            // so it always equals the chunk's address and each chunk lands at
                            // rawdata[addr]; a rejected chunk leaves those 32 slots unchanged.
                            // rawdata must hold at least SetValue1 * 128 bytes.
                            int num = 0;

                            for (int j = 0; j < SetValue1; j++)
                            {
                                for (int k = 0; k < 4; k++)
                                {
                                    // Chunk k of block j starts at address j * 128 + k * 32, sent
                                    // little-endian in bytes 3 and 4; for j = 2, k = 3 the address
                                    // is 352, sent as 0x60 then 0x01. If SetValue1 is 255, the
                                    // last address is 254 * 128 + 96 = 32608, which still fits in
                                    // the two bytes.
                                    int addr = (j * 128) + (k * 32);
                                    byte[] wpb = new byte[65];
                                    wpb[0] = 0x00;
                                    wpb[1] = 0x12;
                                    wpb[2] = 0x00;
                                    wpb[3] = (byte)(addr & 0xFF);
                                    wpb[4] = (byte)((addr >> 8) & 0xFF);
                                    dev.Write(wpb);
                                    dev.Read(InputPacketBuffer);

                                    // A chunk is accepted only when reply byte 1 echoes 0x12; its
                                    // 32 data bytes start at reply byte 5.
                                    if (InputPacketBuffer[0x01] == 0x12)
                                    {
                                        for (int l = 0; l < 32; l++)
                                        {
                                            rawdata[num] = InputPacketBuffer[0x05 + l];
                                            num++;
                                        }
                                    }
                                    else
                                        num += 32;
                                }
                            }

                            // With SetValue1 = 0 no request is sent, yet _finishvalue is still set
                            // once the device has opened.
                            _finishvalue = 0xff;
                            dev.Close();
                        }
                    }
                }
            }

            /// <summary>
            /// Sends 0x04/0x00/0x00 and leaves the whole reply in the shared InputPacketBuffer for
            /// the caller to read; no result field is set.
            /// </summary>
            public void DoGetFWVersionWork()
            {
                List<HIDInfo> infos = HIDBrowse.Browse();
                int i = 0;
                Boolean IsExist = false;
                foreach (HIDInfo info in infos)
                {
                    i++;
                    if (info.Path.Contains(ID))
                    {
                        i--;
                        IsExist = true;
                        break;
                    }
                }
                if (infos.Count > 0)
                {
                    if (IsExist)
                    {
                        HIDDev dev = new HIDDev();
                        if (dev.Open(infos[i]))
                        {
                            byte[] outputReport = new byte[65];
                            outputReport[0] = 0x00;
                            outputReport[1] = 0x04;
                            outputReport[2] = 0x00;
                            outputReport[3] = 0x00;
                            outputReport[4] = 0x00;
                            dev.Write(outputReport);
                            dev.Read(InputPacketBuffer);
                            _finishvalue = 0xff;
                            dev.Close();
                        }
                    }
                }
            }

            /// <summary>
            /// Under 0x03/0x21, SetValue2 goes in byte 3 and SetValue1 in byte 4, the reverse of
            /// DoSetCMOSModeWork. Reply byte 3 is stored in _retSetvalue1 and byte 4 in
            /// _retSetvalue2, so _retSetvalue1 lines up with the byte that carried SetValue2.
            /// </summary>
            public void DoSetGAGCGainWork()
            {
                uint ret = 0;
                byte[] outputreport = new byte[65];
                byte[] inputreport = new byte[65];
                int readLen = 0;

                Win32Api.OVERLAPPED ovLapForRead = new Win32Api.OVERLAPPED();
                ovLapForRead.Offset = 0;
                ovLapForRead.OffsetHigh = 0;

                outputreport[0] = 0x00;
                outputreport[1] = 0x03;
                outputreport[2] = 0x21;
                outputreport[3] = SetValue2;
                outputreport[4] = SetValue1;
                Win32Api.WriteFile(DeviceHandle, outputreport, 65, out ret, IntPtr.Zero);
                Thread.Sleep(50);
                Win32Api.ReadFile(DeviceHandle, inputreport, 65, out readLen, ref ovLapForRead);

                _retSetvalue1 = inputreport[3];
                _retSetvalue2 = inputreport[4];
                _finishvalue = 0xff;
            }

            /// <summary>
            /// Opens the device by path and sends SetValue2 and SetValue1 in bytes 3 and 4 under
            /// 0x03/0x61, the same order as DoSetGAGCGainWork; reply bytes 3 and 4 go to
            /// _retSetvalue1 and _retSetvalue2.
            /// </summary>
            public void DoSetSNRGainModeWork()
            {
                List<HIDInfo> infos = HIDBrowse.Browse();
                int i = 0;
                Boolean IsExist = false;
                foreach (HIDInfo info in infos)
                {
                    i++;
                    if (info.Path.Contains(ID))
                    {
                        i--;
                        IsExist = true;
                        break;
                    }
                }

                if (infos.Count > 0)
                {
                    if (IsExist)
                    {
                        HIDDev dev = new HIDDev();
                        if (dev.Open(infos[i]))
                        {
                            byte[] outputReport = new byte[65]; 
                            byte[] inputReport = new byte[65]; 
                            
                            outputReport[0] = 0x00;
                            outputReport[1] = 0x03;
                            outputReport[2] = 0x61;
                            outputReport[3] = SetValue2;
                            outputReport[4] = SetValue1;
                            dev.Write(outputReport);
                            dev.Read(inputReport);
                        
                            _retSetvalue1 = inputReport[3];
                            _retSetvalue2 = inputReport[4];
                        
                            _finishvalue = 0xff;
                            dev.Close();
                        }
                    }
                }
            }

            /// <summary>
            /// Sends ONOFF in byte 3 and SetValue1 and SetValue2 in bytes 4 and 5 under 0x03/0xF1;
            /// only _retvalue comes from the reply.
            /// </summary>
            public void DoSetPhotoModeWork()
            {
                uint ret = 0;
                byte[] outputreport = new byte[65];
                byte[] inputreport = new byte[65];
                int readLen = 0;

                Win32Api.OVERLAPPED ovLapForRead = new Win32Api.OVERLAPPED();
                ovLapForRead.Offset = 0;
                ovLapForRead.OffsetHigh = 0;

                outputreport[0] = 0x00;
                outputreport[1] = 0x03;
                outputreport[2] = 0xF1;
                if (ONOFF == true)
                {
                    outputreport[3] = 0x01;
                }
                else
                {
                    outputreport[3] = 0x00;
                }
                outputreport[4] = SetValue1;
                outputreport[5] = SetValue2;

                Win32Api.WriteFile(DeviceHandle, outputreport, 65, out ret, IntPtr.Zero);
                Thread.Sleep(50);
                Win32Api.ReadFile(DeviceHandle, inputreport, 65, out readLen, ref ovLapForRead);

                _retvalue = inputreport[3];
                // These two are copied from the outgoing report, so they always equal SetValue1
                // and SetValue2 as sent, whatever the device replies.
                _retSetvalue1 = outputreport[4];
                _retSetvalue2 = outputreport[5];
                _finishvalue = 0xff;
            }

            /// <summary>
            /// Opens the device by path, sends SetValue1 in byte 3 under 0x03/0x71 and stores reply
            /// byte 3 in _retvalue.
            /// </summary>
            public void DoSetGain4Work()
            {
                List<HIDInfo> infos = HIDBrowse.Browse();
                int i = 0;
                Boolean IsExist = false;
                foreach (HIDInfo info in infos)
                {
                    i++;
                    if (info.Path.Contains(ID))
                    {
                        i--;
                        IsExist = true;
                        break;
                    }
                }

                if (infos.Count > 0)
                {
                    if (IsExist)
                    {
                        HIDDev dev = new HIDDev();
                        if (dev.Open(infos[i]))
                        {
                            byte[] outputReport = new byte[65];
                            byte[] inputReport = new byte[65];

                            outputReport[0] = 0x00;
                            outputReport[1] = 0x03;
                            outputReport[2] = 0x71;
                            outputReport[3] = SetValue1;

                            dev.Write(outputReport);
                            dev.Read(inputReport);

                            _retvalue = inputReport[3];
                            _finishvalue = 0xff;

                            dev.Close();
                        }
                    }
                }
            }

            /// <summary>
            /// Uses the same 0x04 group and 0x10 command byte as DoGetTHWork but with 0x01 in byte
            /// 2. Bytes 4 and 5 are fixed at 0x00 and 0x01 and SetValue1 goes in byte 6; reply byte
            /// 6 goes to _retvalue, the offset DoGetTHWork reads.
            /// </summary>
            public void DoSetTHWork()
            {
                uint ret = 0;
                byte[] outputreport = new byte[65];
                byte[] inputreport = new byte[65];
                int readLen = 0;

                Win32Api.OVERLAPPED ovLapForRead = new Win32Api.OVERLAPPED();
                ovLapForRead.Offset = 0;
                ovLapForRead.OffsetHigh = 0;

                outputreport[0] = 0x00;
                outputreport[1] = 0x04;
                outputreport[2] = 0x01;
                outputreport[3] = 0x10;
                outputreport[4] = 0x00;
                outputreport[5] = 0x01;
                outputreport[6] = SetValue1;
                Win32Api.WriteFile(DeviceHandle, outputreport, 65, out ret, IntPtr.Zero);
                Thread.Sleep(50);
                Win32Api.ReadFile(DeviceHandle, inputreport, 65, out readLen, ref ovLapForRead);

                _retvalue = inputreport[6];
                _finishvalue = 0xff;
            }

            /// <summary>
            /// Opens the device by path, sends 0x04/0x00/0x10 and stores reply byte 6 in _retvalue,
            /// the same byte DoSetTHWork writes and reads.
            /// </summary>
            public void DoGetTHWork()
            {
                List<HIDInfo> infos = HIDBrowse.Browse();
                int i = 0;
                Boolean IsExist = false;
                foreach (HIDInfo info in infos)
                {
                    i++;
                    if (info.Path.Contains(ID))
                    {
                        i--;
                        IsExist = true;
                        break;
                    }
                }

                if (infos.Count > 0)
                {
                    if (IsExist)
                    {
                        HIDDev dev = new HIDDev();
                        if (dev.Open(infos[i]))
                        {
                            byte[] outputReport = new byte[65];
                            byte[] inputReport = new byte[65];

                            outputReport[0] = 0x00;
                            outputReport[1] = 0x04;
                            outputReport[2] = 0x00;
                            outputReport[3] = 0x10;
                            outputReport[4] = 0x0;
                            dev.Write(outputReport);
                            dev.Read(inputReport);

                            _retvalue = inputReport[6];
                            _finishvalue = 0xff;

                            dev.Close();
                        }
                    }
                }
            }

            /// <summary>
            /// Sends SetValue1 in byte 3 under 0x03/0x31, with byte 4 zero, and stores reply byte 3
            /// in _retvalue.
            /// </summary>
            public void DoSetAGainWork()
            {
                uint ret = 0;
                byte[] outputreport = new byte[65];
                byte[] inputreport = new byte[65];
                int readLen = 0;

                Win32Api.OVERLAPPED ovLapForRead = new Win32Api.OVERLAPPED();
                ovLapForRead.Offset = 0;
                ovLapForRead.OffsetHigh = 0;

                outputreport[0] = 0x00;
                outputreport[1] = 0x03;
                outputreport[2] = 0x31;
                outputreport[3] = SetValue1;
                outputreport[4] = 0x0;

                Win32Api.WriteFile(DeviceHandle, outputreport, 65, out ret, IntPtr.Zero);
                Thread.Sleep(50);
                Win32Api.ReadFile(DeviceHandle, inputreport, 65, out readLen, ref ovLapForRead);

                _retvalue = inputreport[3];
                _finishvalue = 0xff;
            }

            /// <summary>
            /// Opens the device by path and sends the fixed bytes 0x40/0x00/0x04/0x00/0x04/0x02
            /// with SetValue1 in byte 7, the only report here with 0x40 in byte 1; reply byte 5
            /// goes to _retvalue.
            /// </summary>
            public void DoSetSourceWork()
            {
                List<HIDInfo> infos = HIDBrowse.Browse();
                int i = 0;
                Boolean IsExist = false;
                foreach (HIDInfo info in infos)
                {
                    i++;
                    if (info.Path.Contains(ID))
                    {
                        i--;
                        IsExist = true;
                        break;
                    }
                }

                if (infos.Count > 0)
                {
                    if (IsExist)
                    {
                        HIDDev dev = new HIDDev();
                        if (dev.Open(infos[i]))
                        {
                            byte[] outputReport = new byte[65];
                            byte[] inputReport = new byte[65];

                            outputReport[0] = 0x00;
                            outputReport[1] = 0x40;
                            outputReport[2] = 0x00;
                            outputReport[3] = 0x04;
                            outputReport[4] = 0x00;
                            outputReport[5] = 0x04;
                            outputReport[6] = 0x02;
                            outputReport[7] = SetValue1;

                            dev.Write(outputReport);
                            dev.Read(inputReport);

                            _retvalue = inputReport[5];
                            _finishvalue = 0xff;
                            dev.Close();
                        }
                    }
                }
            }
            
            /// <summary>
            /// Sends SetValue1 in byte 4 under 0x04/0x01/0x12 and stores reply byte 4 in _retvalue.
            /// </summary>
            public void DoSetPixelsTHWork()
            {
                uint ret = 0;
                byte[] outputreport = new byte[65];
                byte[] inputreport = new byte[65];
                int readLen = 0;

                Win32Api.OVERLAPPED ovLapForRead = new Win32Api.OVERLAPPED();
                ovLapForRead.Offset = 0;
                ovLapForRead.OffsetHigh = 0;

                outputreport[0] = 0x00;
                outputreport[1] = 0x04;
                outputreport[2] = 0x01;
                outputreport[3] = 0x12;
                outputreport[4] = SetValue1;

                Win32Api.WriteFile(DeviceHandle, outputreport, 65, out ret, IntPtr.Zero);
                Thread.Sleep(50);
                Win32Api.ReadFile(DeviceHandle, inputreport, 65, out readLen, ref ovLapForRead);

                _retvalue = inputreport[4];
                _finishvalue = 0xff;
            }
        }
    }
}
