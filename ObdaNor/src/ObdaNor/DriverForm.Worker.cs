/*
 * Runs single request-and-reply exchanges with one HID device. Each public method is a
 * self-contained job that logs itself as a worker thread. Every method enumerates devices with
 * HIDBrowse.Browse, picks the first one whose path contains DeviceId, opens it, and writes a
 * 65-byte command buffer (the region gain table job writes several). Most methods then read a
 * 65-byte reply and close the device. Inputs come from the shared fields ONOFF, ONOFF2, SetValue1
 * and SetValue2, which must be set before a method starts. Results go into the _ret* fields, the
 * calibration and mask arrays, rawdata or InputPacketBuffer, and _finishvalue becomes 0xFF only
 * after the device was found and opened.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using FENTANEX;

namespace ObdaNor
{
    public partial class DriverForm : System.Windows.Forms.Form
    {
        public partial class Worker
        {
            /// <summary>
            /// threading class, generic
            /// </summary>

            // public
            /// <summary>
            /// Set SaveParam Work as enabled, meaning this thread is working
            /// </summary>
            public void DoSaveParamWork()
            {
                // Sends command bytes FE 01 30 and reads a reply whose content is not kept, so
                // completion is signalled only through _finishvalue.
                Debug.WriteLine("2.worker SaveParam thread: working...");
                // Browse runs again on every call, so the device is looked up fresh for each job.
                // The order of the returned list decides which index is opened below.
                List<HIDInfo> hidDeviceList = HIDBrowse.Browse();
                // i ends as the index of the matching device because it is incremented before the
                // test and decremented on a match. Example: with list [A, B, C] and B matching, i
                // goes 1, 2, then back to 1, which is B's index. With no match, i ends at Count,
                // isCarrier stays false, and i is never used to index the list.
                int i = 0;
                bool isCarrier = false;
                foreach (HIDInfo info in hidDeviceList)
                {
                    i++;
                    // string.Contains is an ordinal, case-sensitive substring test, so DeviceId
                    // must match the path's casing exactly. The first matching entry wins and
                    // later matches are ignored.
                    if (info.Path.Contains(DeviceId))
                    {
                        i--;
                        isCarrier = true;
                        break;
                    }
                }
                {
                    // Both guards must hold before anything is sent. When no device matches, the
                    // method returns without touching _finishvalue or any result field, so a
                    // caller waiting for the flag gets no completion signal.
                    if (hidDeviceList.Count > 0)
                    {
                        if (isCarrier)
                        {
                            HIDDev hidDev = new HIDDev();
                            // If Open returns false, the method also ends silently with nothing
                            // set, in the same way as when no device matches.
                            if (hidDev.Open(hidDeviceList[i]))
                            {
                                // The buffers are byte 0 plus 64 payload bytes. New arrays are
                                // zero-filled, so every byte not assigned below is sent as zero.
                                byte[] OutputPacketBuffer = new byte[65];
                                byte[] Buffer = new byte[65];

                                // Byte 0 stays zero and the command itself starts at byte 1. Every
                                // method here keeps this layout.
                                OutputPacketBuffer[0] = 0x00;
                                OutputPacketBuffer[1] = 0xFE;
                                OutputPacketBuffer[2] = 0x01;
                                OutputPacketBuffer[3] = 0x30;
                                // The reply goes into a separate array, so the bytes that were
                                // sent stay intact after Read.
                                hidDev.Write(OutputPacketBuffer);
                                hidDev.Read(Buffer);
                                // The flag is raised before Close. A caller reacting to it may
                                // therefore start its next job while this handle is still open.
                                _finishvalue = 0xFF;
                                hidDev.Close();
                                Debug.WriteLine("3.worker SaveParam thread: terminating gracefully.");
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Set SetTouchMode Work as enabled, meaning this thread is working
            /// </summary>
            public void DoSetTouchModeWork()
            {
                // Same device lookup as DoSaveParamWork. Sends FE 01 05 with 0x02 in byte 4, and
                // returns reply byte 4 in _retvalue.
                Debug.WriteLine("2.worker SetTouchMode thread: working...");
                List<HIDInfo> hidDeviceList = HIDBrowse.Browse();
                int i = 0;
                bool isCarrier = false;
                foreach (HIDInfo info in hidDeviceList)
                {
                    i++;
                    if (info.Path.Contains(DeviceId))
                    {
                        i--;
                        isCarrier = true;
                        break;
                    }
                }
                {
                    if (hidDeviceList.Count > 0)
                    {
                        if (isCarrier)
                        {
                            HIDDev hidDev = new HIDDev();
                            if (hidDev.Open(hidDeviceList[i]))
                            {
                                byte[] OutputPacketBuffer = new byte[65];
                                byte[] Buffer = new byte[65];

                                OutputPacketBuffer[0] = 0x00;
                                OutputPacketBuffer[1] = 0xFE;
                                OutputPacketBuffer[2] = 0x01;
                                OutputPacketBuffer[3] = 0x05;
                                // Byte 4 is the only byte that differs from DoSetXPModeWork, which
                                // sends 0x00 here with every other byte identical.
                                OutputPacketBuffer[4] = 0x02;
                                hidDev.Write(OutputPacketBuffer);
                                hidDev.Read(Buffer);
                                // Reply byte 4 is stored without checking the reply's header
                                // bytes. If Read leaves the array untouched, _retvalue receives
                                // zero.
                                _retvalue = Buffer[4];
                                _finishvalue = 0xFF;
                                hidDev.Close();
                                Debug.WriteLine("3.worker SetTouchMode thread: terminating gracefully.");
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Set SetXPMode Work as enabled, meaning this thread is working
            /// </summary>
            public void DoSetXPModeWork()
            {
                // Sends FE 01 05 with 0x00 in byte 4, the counterpart of the 0x02 sent by
                // DoSetTouchModeWork. Stores reply byte 4 in _retvalue.
                Debug.WriteLine("2.worker SetDefault thread: working...");
                List<HIDInfo> hidDeviceList = HIDBrowse.Browse();
                int i = 0;
                bool isCarrier = false;
                foreach (HIDInfo info in hidDeviceList)
                {
                    i++;
                    if (info.Path.Contains(DeviceId))
                    {
                        i--;
                        isCarrier = true;
                        break;
                    }
                }
                {
                    if (hidDeviceList.Count > 0)
                    {
                        if (isCarrier)
                        {
                            HIDDev hidDev = new HIDDev();
                            if (hidDev.Open(hidDeviceList[i]))
                            {
                                byte[] OutputPacketBuffer = new byte[65];
                                byte[] Buffer = new byte[65];

                                OutputPacketBuffer[0] = 0x00;
                                OutputPacketBuffer[1] = 0xFE;
                                OutputPacketBuffer[2] = 0x01;
                                OutputPacketBuffer[3] = 0x05;
                                OutputPacketBuffer[4] = 0x00;

                                hidDev.Write(OutputPacketBuffer);
                                hidDev.Read(Buffer);
                                _retvalue = Buffer[4];
                                _finishvalue = 0xFF;
                                hidDev.Close();
                                Debug.WriteLine("3.worker SetXPMode thread: terminating gracefully.");
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Set SetDefault Work as enabled, meaning this thread is working
            /// </summary>
            public void DoSetDefaultWork()
            {
                // Sends FE 02 30 with byte 4 left zero. This differs from DoSaveParamWork only in
                // byte 2, and unlike that method it keeps reply byte 4 in _retvalue.
                Debug.WriteLine("2.worker SetDefault thread: working...");
                List<HIDInfo> hidDeviceList = HIDBrowse.Browse();
                int i = 0;
                bool isCarrier = false;
                foreach (HIDInfo info in hidDeviceList)
                {
                    i++;
                    if (info.Path.Contains(DeviceId))
                    {
                        i--;
                        isCarrier = true;
                        break;
                    }
                }
                {
                    if (hidDeviceList.Count > 0)
                    {
                        if (isCarrier)
                        {
                            HIDDev hidDev = new HIDDev();
                            if (hidDev.Open(hidDeviceList[i]))
                            {
                                byte[] OutputPacketBuffer = new byte[65];
                                byte[] Buffer = new byte[65];

                                OutputPacketBuffer[0] = 0x00;
                                OutputPacketBuffer[1] = 0xFE;
                                // 0x02 here, against 0x01 in DoSaveParamWork, is the byte that
                                // separates these two otherwise identical commands.
                                OutputPacketBuffer[2] = 0x02;
                                OutputPacketBuffer[3] = 0x30;

                                hidDev.Write(OutputPacketBuffer);
                                hidDev.Read(Buffer);
                                _retvalue = Buffer[4];
                                _finishvalue = 0xFF;
                                hidDev.Close();
                                Debug.WriteLine("3.worker SetMask thread: terminating gracefully.");
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Set SetMask Work as enabled, meaning this thread is working
            /// </summary>
            public void DoSetMaskWork()
            {
                // Sends command 04 01 04 with an on/off flag in byte 4, followed by four points
                // packed as 16-bit coordinates in bytes 5 to 20. Reply byte 4 goes to _retvalue.
                Debug.WriteLine("2.worker SetMask thread: working...");
                List<HIDInfo> hidDeviceList = HIDBrowse.Browse();
                int i = 0;
                bool isCarrier = false;
                foreach (HIDInfo info in hidDeviceList)
                {
                    i++;
                    if (info.Path.Contains(DeviceId))
                    {
                        i--;
                        isCarrier = true;
                        break;
                    }
                }
                {
                    if (hidDeviceList.Count > 0)
                    {
                        if (isCarrier)
                        {
                            HIDDev hidDev = new HIDDev();
                            if (hidDev.Open(hidDeviceList[i]))
                            {
                                byte[] OutputPacketBuffer = new byte[65];
                                byte[] Buffer = new byte[65];

                                OutputPacketBuffer[0] = 0x00;
                                OutputPacketBuffer[1] = 0x04;
                                OutputPacketBuffer[2] = 0x01;
                                OutputPacketBuffer[3] = 0x04;
                                // ONOFF maps to 0x01 when true and 0x00 when false.
                                // DoSetBGModeWork and DoRegionGainWork use the same byte-4
                                // convention.
                                if (ONOFF)
                                    OutputPacketBuffer[4] = 0x01;
                                else
                                    OutputPacketBuffer[4] = 0x00;
                                // The four points are created here at (0,0). Every coordinate sent
                                // is therefore zero, and the m_Mask field filled by DoGetMaskWork
                                // is not consulted.
                                Point m_Mask0 = new Point(0, 0);
                                Point m_Mask1 = new Point(0, 0);
                                Point m_Mask2 = new Point(0, 0);
                                Point m_Mask3 = new Point(0, 0);
                                // Each coordinate is split into its low byte and then its high
                                // byte, so point n occupies bytes 5+4n to 8+4n in the order X low,
                                // X high, Y low, Y high. Example: X = 300 (0x012C) is sent as 0x2C
                                // then 0x01. Values outside 0 to 65535 lose their upper bits.
                                OutputPacketBuffer[5] = (byte)((Convert.ToInt32(m_Mask0.X)) & 0xff);
                                OutputPacketBuffer[6] = (byte)((Convert.ToInt32(m_Mask0.X)) >> 8 & 0xff);
                                OutputPacketBuffer[7] = (byte)((Convert.ToInt32(m_Mask0.Y)) & 0xff);
                                OutputPacketBuffer[8] = (byte)((Convert.ToInt32(m_Mask0.Y)) >> 8 & 0xff);
                                OutputPacketBuffer[9] = (byte)((Convert.ToInt32(m_Mask1.X)) & 0xff);
                                OutputPacketBuffer[10] = (byte)((Convert.ToInt32(m_Mask1.X)) >> 8 & 0xff);
                                OutputPacketBuffer[11] = (byte)((Convert.ToInt32(m_Mask1.Y)) & 0xff);
                                OutputPacketBuffer[12] = (byte)((Convert.ToInt32(m_Mask1.Y)) >> 8 & 0xff);
                                OutputPacketBuffer[13] = (byte)((Convert.ToInt32(m_Mask2.X)) & 0xff);
                                OutputPacketBuffer[14] = (byte)((Convert.ToInt32(m_Mask2.X)) >> 8 & 0xff);
                                OutputPacketBuffer[15] = (byte)((Convert.ToInt32(m_Mask2.Y)) & 0xff);
                                OutputPacketBuffer[16] = (byte)((Convert.ToInt32(m_Mask2.Y)) >> 8 & 0xff);
                                OutputPacketBuffer[17] = (byte)((Convert.ToInt32(m_Mask3.X)) & 0xff);
                                OutputPacketBuffer[18] = (byte)((Convert.ToInt32(m_Mask3.X)) >> 8 & 0xff);
                                OutputPacketBuffer[19] = (byte)((Convert.ToInt32(m_Mask3.Y)) & 0xff);
                                OutputPacketBuffer[20] = (byte)((Convert.ToInt32(m_Mask3.Y)) >> 8 & 0xff);

                                hidDev.Write(OutputPacketBuffer);
                                hidDev.Read(Buffer);
                                // Only reply byte 4 is kept. The coordinates are not read back
                                // here; DoGetMaskWork decodes them from the same byte positions.
                                _retvalue = Buffer[4];
                                _finishvalue = 0xFF;
                                hidDev.Close();
                                Debug.WriteLine("3.worker SetMask thread: terminating gracefully.");
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Set GetCalibtation Work as enabled, meaning this thread is working
            /// </summary>
            public void DoGetCalibtationWork()
            {
                // Sends query FE 00 20 09 and, when the reply header matches, decodes nine
                // coordinate pairs into m_srcX and m_srcY. It also stores reply byte 4 in
                // _retvalue.
                Debug.WriteLine("2.worker GetCalibtation thread: working...");
                List<HIDInfo> hidDeviceList = HIDBrowse.Browse();
                int i = 0;
                bool isCarrier = false;
                foreach (HIDInfo info in hidDeviceList)
                {
                    i++;
                    if (info.Path.Contains(DeviceId))
                    {
                        i--;
                        isCarrier = true;
                        break;
                    }
                }
                {
                    {
                        if (hidDeviceList.Count > 0)
                        {
                            if (isCarrier)
                            {
                                HIDDev hidDev = new HIDDev();
                                if (hidDev.Open(hidDeviceList[i]))
                                {
                                    byte[] OutputPacketBuffer = new byte[65];
                                    byte[] Buffer = new byte[65];

                                    OutputPacketBuffer[0] = 0x00;
                                    OutputPacketBuffer[1] = 0xFE;
                                    OutputPacketBuffer[2] = 0x00;
                                    OutputPacketBuffer[3] = 0x20;
                                    OutputPacketBuffer[4] = 0x09;

                                    hidDev.Write(OutputPacketBuffer);
                                    hidDev.Read(Buffer);
                                    // The reply is parsed only when byte 1 echoes 0xFE. Otherwise
                                    // _retvalue and both arrays keep their previous contents, yet
                                    // _finishvalue is still set below, so the flag alone does not
                                    // show whether new data arrived.
                                    if (Buffer[1] == 0xFE)
                                    {
                                        _retvalue = (byte)Buffer[4];
                                        
                                        // The nine records are 6 bytes each and start at byte 5,
                                        // so they span bytes 5 to 58. Each record is read as X
                                        // low, X high, Y low, Y high, and its last two bytes are
                                        // not read. A value is low + high * 256; for example bytes
                                        // 0x34, 0x12 give 4660.
                                        for (int j = 0; j < 9; j++)
                                        {
                                            // Reply order is not array order: j from 0 to 8 fills
                                            // slots 0, 6, 2, 8, 1, 5, 4, 3, 7. Example: j = 1
                                            // reads bytes 11 to 14 into m_srcX[6] and m_srcY[6].
                                            // Both arrays need at least nine elements.
                                            if (j == 0)
                                            {
                                                m_srcX[0] = (Buffer[5 + j * 6] + (Buffer[6 + j * 6]) * 0X100);
                                                m_srcY[0] = (Buffer[7 + j * 6] + (Buffer[8 + j * 6]) * 0X100);
                                            }
                                            else if (j == 1)
                                            {
                                                m_srcX[6] = (Buffer[5 + j * 6] + (Buffer[6 + j * 6]) * 0X100);
                                                m_srcY[6] = (Buffer[7 + j * 6] + (Buffer[8 + j * 6]) * 0X100);
                                            }
                                            else if (j == 2)
                                            {
                                                m_srcX[2] = (Buffer[5 + j * 6] + (Buffer[6 + j * 6]) * 0X100);
                                                m_srcY[2] = (Buffer[7 + j * 6] + (Buffer[8 + j * 6]) * 0X100);
                                            }
                                            else if (j == 3)
                                            {
                                                m_srcX[8] = (Buffer[5 + j * 6] + (Buffer[6 + j * 6]) * 0X100);
                                                m_srcY[8] = (Buffer[7 + j * 6] + (Buffer[8 + j * 6]) * 0X100);
                                            }
                                            else if (j == 4)
                                            {
                                                m_srcX[1] = (Buffer[5 + j * 6] + (Buffer[6 + j * 6]) * 0X100);
                                                m_srcY[1] = (Buffer[7 + j * 6] + (Buffer[8 + j * 6]) * 0X100);
                                            }
                                            else if (j == 5)
                                            {
                                                m_srcX[5] = (Buffer[5 + j * 6] + (Buffer[6 + j * 6]) * 0X100);
                                                m_srcY[5] = (Buffer[7 + j * 6] + (Buffer[8 + j * 6]) * 0X100);
                                            }
                                            else if (j == 6)
                                            {
                                                m_srcX[4] = (Buffer[5 + j * 6] + (Buffer[6 + j * 6]) * 0X100);
                                                m_srcY[4] = (Buffer[7 + j * 6] + (Buffer[8 + j * 6]) * 0X100);
                                            }
                                            else if (j == 7)
                                            {
                                                m_srcX[3] = (Buffer[5 + j * 6] + (Buffer[6 + j * 6]) * 0X100);
                                                m_srcY[3] = (Buffer[7 + j * 6] + (Buffer[8 + j * 6]) * 0X100);
                                            }
                                            else if (j == 8)
                                            {
                                                m_srcX[7] = (Buffer[5 + j * 6] + (Buffer[6 + j * 6]) * 0X100);
                                                m_srcY[7] = (Buffer[7 + j * 6] + (Buffer[8 + j * 6]) * 0X100);
                                            }
                                        }
                                    }
                                    // This line is reached whether or not the header check passed,
                                    // so completion is signalled even for an unparsed reply.
                                    _finishvalue = 0xFF;
                                    hidDev.Close();
                                    Debug.WriteLine("3.worker GetCalibtation thread: terminating gracefully.");
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Set GetMask Work as enabled, meaning this thread is working
            /// </summary>
            public void DoGetMaskWork()
            {
                // Sends 04 00 04, the read counterpart of the 04 01 04 sent by DoSetMaskWork.
                // Decodes four points from the reply into m_Mask.
                Debug.WriteLine("2.worker GetMask thread: working...");
                List<HIDInfo> hidDeviceList = HIDBrowse.Browse();
                int i = 0;
                bool isCarrier = false;
                foreach (HIDInfo info in hidDeviceList)
                {
                    i++;
                    if (info.Path.Contains(DeviceId))
                    {
                        i--;
                        isCarrier = true;
                        break;
                    }
                }
                {
                    {
                        if (hidDeviceList.Count > 0)
                        {
                            if (isCarrier)
                            {
                                HIDDev hidDev = new HIDDev();
                                if (hidDev.Open(hidDeviceList[i]))
                                {
                                    byte[] OutputPacketBuffer = new byte[65];
                                    byte[] Buffer = new byte[65];

                                    OutputPacketBuffer[0] = 0x00;
                                    OutputPacketBuffer[1] = 0x04;
                                    OutputPacketBuffer[2] = 0x00;
                                    OutputPacketBuffer[3] = 0x04;

                                    hidDev.Write(OutputPacketBuffer);
                                    hidDev.Read(Buffer);
                                    // Unlike the calibration query, this method decodes the reply
                                    // without checking its header byte. Whatever Read returned is
                                    // stored.
                                    _retvalue = (byte)Buffer[4];
                                    // There are four 4-byte records at bytes 5 to 20, laid out as
                                    // DoSetMaskWork writes them, with point j at byte 5+4j.
                                    // Example: j = 2 reads bytes 13 to 16, and bytes 0x2C, 0x01 at
                                    // 13 and 14 give X = 300. m_Mask needs at least four elements.
                                    for (int j = 0; j < 4; j++)
                                    {
                                        m_Mask[j].X = (Buffer[5 + j * 4] + (Buffer[6 + j * 4]) * 0X100);
                                        m_Mask[j].Y = (Buffer[7 + j * 4] + (Buffer[8 + j * 4]) * 0X100);
                                    }
                                    _finishvalue = 0xFF;
                                    hidDev.Close();
                                    Debug.WriteLine("3.worker GetMask thread: terminating gracefully.");
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Set ResetUSB Work as enabled, meaning this thread is working
            /// </summary>
            public void DoResetUSBWork()
            {
                // Sends FE 01 E0 00 and reads no reply.
                Debug.WriteLine("2.worker ReSetUSB thread: working...");
                List<HIDInfo> hidDeviceList = HIDBrowse.Browse();
                int i = 0;
                bool isCarrier = false;
                foreach (HIDInfo info in hidDeviceList)
                {
                    i++;
                    if (info.Path.Contains(DeviceId))
                    {
                        i--;
                        isCarrier = true;
                        break;
                    }
                }
                {
                    if (hidDeviceList.Count > 0)
                    {
                        if (isCarrier)
                        {
                            HIDDev hidDev = new HIDDev();
                            if (hidDev.Open(hidDeviceList[i]))
                            {
                                byte[] OutputPacketBuffer = new byte[65];

                                OutputPacketBuffer[0] = 0x00;
                                OutputPacketBuffer[1] = 0xFE;
                                OutputPacketBuffer[2] = 0x01;
                                OutputPacketBuffer[3] = 0xE0;
                                OutputPacketBuffer[4] = 0x00;

                                // There is no Read, so nothing waits for the device to answer.
                                // _finishvalue is raised as soon as Write returns.
                                hidDev.Write(OutputPacketBuffer);
                                _finishvalue = 0xFF;
                                hidDev.Close();
                                Debug.WriteLine("3.worker ReSetUSB thread: terminating gracefully.");
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Set SetBGMode Work as enabled, meaning this thread is working
            /// </summary>
            public void DoSetBGModeWork()
            {
                // Sends 04 01 1C with ONOFF in byte 4 and SetValue1 in byte 5. Returns reply bytes
                // 4 and 5.
                Debug.WriteLine("2.worker SetBG thread: working...");
                List<HIDInfo> hidDeviceList = HIDBrowse.Browse();
                int i = 0;
                bool isCarrier = false;
                foreach (HIDInfo info in hidDeviceList)
                {
                    i++;
                    if (info.Path.Contains(DeviceId))
                    {
                        i--;
                        isCarrier = true;
                        break;
                    }
                }
                {
                    if (hidDeviceList.Count > 0)
                    {
                        if (isCarrier)
                        {
                            HIDDev hidDev = new HIDDev();
                            if (hidDev.Open(hidDeviceList[i]))
                            {
                                byte[] OutputPacketBuffer = new byte[65];
                                byte[] Buffer = new byte[65];

                                OutputPacketBuffer[0] = 0x00;
                                OutputPacketBuffer[1] = 0x04;
                                OutputPacketBuffer[2] = 0x01;
                                OutputPacketBuffer[3] = 0x1C;
                                if (ONOFF)
                                    OutputPacketBuffer[4] = 0x01;
                                else
                                    OutputPacketBuffer[4] = 0x00;
                                OutputPacketBuffer[5] = SetValue1;

                                hidDev.Write(OutputPacketBuffer);
                                hidDev.Read(Buffer);
                                // Reply bytes 4 and 5 are stored as returned by the device, not
                                // the values that were sent.
                                _retSetvalue1 = Buffer[4];
                                _retSetvalue2 = Buffer[5];
                                _finishvalue = 0xFF;
                                Debug.WriteLine("BG Mode =" + Buffer[4].ToString());
                                Debug.WriteLine("BG Frame =" + Buffer[5].ToString());
                                hidDev.Close();
                                Debug.WriteLine("3.worker SetBG thread: terminating gracefully.");
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Set SetCMOSMode Work as enabled, meaning this thread is working
            /// </summary>
            public void DoSetCMOSModeWork()
            {
                // Uses a two-byte command 03 41 followed by SetValue1 in byte 3 and SetValue2 in
                // byte 4, rather than the four-byte FE or 04 headers used above.
                Debug.WriteLine("2.worker SetCMOSMode thread: working...");
                List<HIDInfo> hidDeviceList = HIDBrowse.Browse();
                int i = 0;
                bool isCarrier = false;
                foreach (HIDInfo info in hidDeviceList)
                {
                    i++;
                    if (info.Path.Contains(DeviceId))
                    {
                        i--;
                        isCarrier = true;
                        break;
                    }
                }
                {
                    if (hidDeviceList.Count > 0)
                    {
                        if (isCarrier)
                        {
                            HIDDev hidDev = new HIDDev();
                            if (hidDev.Open(hidDeviceList[i]))
                            {
                                byte[] OutputPacketBuffer = new byte[65];
                                byte[] Buffer = new byte[65];

                                OutputPacketBuffer[0] = 0x00;
                                OutputPacketBuffer[1] = 0x03;
                                OutputPacketBuffer[2] = 0x41;
                                OutputPacketBuffer[3] = SetValue1;
                                OutputPacketBuffer[4] = SetValue2;

                                hidDev.Write(OutputPacketBuffer);
                                hidDev.Read(Buffer);
                                // _retSetvalue1 comes from reply byte 3, but _retSetvalue2 copies
                                // the sent byte 4, which is SetValue2. The debug line that follows
                                // logs reply byte 4 instead.
                                _retSetvalue1 = Buffer[3];
                                _retSetvalue2 = OutputPacketBuffer[4];
                                _finishvalue = 0xFF;
                                Debug.WriteLine("SetCMOSMode D/C =" + Buffer[3].ToString());
                                Debug.WriteLine("SetCMOSMode F/R=" + Buffer[4].ToString());
                                hidDev.Close();
                                Debug.WriteLine("3.worker SetCMOSMode thread: terminating gracefully.");
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Set GetDriverMode Work as enabled, meaning this thread is working
            /// </summary>
            public void DoGetDriverModeWork()
            {
                // Sends FE 00 10 00 with ONOFF in byte 5 and ONOFF2 in byte 6, and reads back
                // bytes 5 and 6. It differs from DoDriverModeWork only in byte 2, which is 0x00
                // here and 0x01 there.
                Debug.WriteLine("2.worker SetDriverMode thread: working...");
                List<HIDInfo> hidDeviceList = HIDBrowse.Browse();
                int i = 0;
                bool isCarrier = false;
                foreach (HIDInfo info in hidDeviceList)
                {
                    i++;
                    if (info.Path.Contains(DeviceId))
                    {
                        i--;
                        isCarrier = true;
                        break;
                    }
                }
                {
                    if (hidDeviceList.Count > 0)
                    {
                        if (isCarrier)
                        {
                            HIDDev hidDev = new HIDDev();
                            if (hidDev.Open(hidDeviceList[i]))
                            {
                                byte[] OutputPacketBuffer = new byte[65];
                                byte[] Buffer = new byte[65];

                                OutputPacketBuffer[0] = 0x00;
                                OutputPacketBuffer[1] = 0xFE;
                                OutputPacketBuffer[2] = 0x00;
                                OutputPacketBuffer[3] = 0x10;
                                OutputPacketBuffer[4] = 0x00;
                                // ONOFF and ONOFF2 each become 0x01 or 0x00, so both fields must
                                // be set before this method runs, even when only one of them is
                                // relevant.
                                if (ONOFF)
                                    OutputPacketBuffer[5] = 0x01;
                                else
                                    OutputPacketBuffer[5] = 0x00;
                                if (ONOFF2)
                                    OutputPacketBuffer[6] = 0x01;
                                else
                                    OutputPacketBuffer[6] = 0x00;
        
                                hidDev.Write(OutputPacketBuffer);
                                hidDev.Read(Buffer);
                                // _retvalue comes from reply byte 5 and _retvalue2 from reply byte
                                // 6. The debug labels call byte 6 the driver mode and byte 5 the
                                // lens mode.
                                _retvalue = (byte)Buffer[5];
                                _retvalue2 = (byte)Buffer[6];
                                _finishvalue = 0xFF;
                                Debug.WriteLine("Driver Mode =" + Buffer[6].ToString());
                                Debug.WriteLine("Lens Mode =" + Buffer[5].ToString());
                                hidDev.Close();
                                Debug.WriteLine("3.worker SetDriverMode thread: terminating gracefully.");
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Set DriverMode Work as enabled, meaning this thread is working
            /// </summary>
            public void DoDriverModeWork()
            {
                // Builds the same packet as DoGetDriverModeWork except that byte 2 is 0x01. It
                // fills _retvalue and _retvalue2 from reply bytes 5 and 6 in the same way.
                Debug.WriteLine("2.worker SetDriverMode thread: working...");
                List<HIDInfo> hidDeviceList = HIDBrowse.Browse();
                int i = 0;
                bool isCarrier = false;
                foreach (HIDInfo info in hidDeviceList)
                {
                    i++;
                    if (info.Path.Contains(DeviceId))
                    {
                        i--;
                        isCarrier = true;
                        break;
                    }
                }
                {
                    if (hidDeviceList.Count > 0)
                    {
                        if (isCarrier)
                        {
                            HIDDev hidDev = new HIDDev();
                            if (hidDev.Open(hidDeviceList[i]))
                            {
                                byte[] OutputPacketBuffer = new byte[65];
                                byte[] Buffer = new byte[65];

                                OutputPacketBuffer[0] = 0x00;
                                OutputPacketBuffer[1] = 0xFE;
                                OutputPacketBuffer[2] = 0x01;
                                OutputPacketBuffer[3] = 0x10;
                                OutputPacketBuffer[4] = 0x00;
                                if (ONOFF)
                                    OutputPacketBuffer[5] = 0x01;
                                else
                                    OutputPacketBuffer[5] = 0x00;
                                if (ONOFF2)
                                    OutputPacketBuffer[6] = 0x01;
                                else
                                    OutputPacketBuffer[6] = 0x00;

                                hidDev.Write(OutputPacketBuffer);
                                hidDev.Read(Buffer);
                                _retvalue = (byte)Buffer[5];
                                _retvalue2 = (byte)Buffer[6];
                                _finishvalue = 0xFF;
                                Debug.WriteLine("Driver Mode =" + Buffer[6].ToString());
                                Debug.WriteLine("Lens Mode =" + Buffer[5].ToString());
                                hidDev.Close();
                                Debug.WriteLine("3.worker SetDriverMode thread: terminating gracefully.");
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Set RegionGain Work as enabled, meaning this thread is working
            /// turns on/off region gain
            /// </summary>
            public void DoRegionGainWork()
            {
                // Sends 04 01 0C with ONOFF in byte 4, and stores reply byte 4 in _retvalue.
                Debug.WriteLine("2.worker SetDriverMode thread: working...");
                List<HIDInfo> hidDeviceList = HIDBrowse.Browse();
                int i = 0;
                bool isCarrier = false;
                foreach (HIDInfo info in hidDeviceList)
                {
                    i++;
                    if (info.Path.Contains(DeviceId))
                    {
                        i--;
                        isCarrier = true;
                        break;
                    }
                }
                {
                    if (hidDeviceList.Count > 0)
                    {
                        if (isCarrier)
                        {
                            HIDDev hidDev = new HIDDev();
                            if (hidDev.Open(hidDeviceList[i]))
                            {
                                byte[] OutputPacketBuffer = new byte[65];
                                byte[] Buffer = new byte[65];
                                //Set RegionGain On/Off
                                OutputPacketBuffer[0] = 0x00;
                                OutputPacketBuffer[1] = 0x04;
                                OutputPacketBuffer[2] = 0x01;
                                OutputPacketBuffer[3] = 0x0C;
                                if (ONOFF)
                                {
                                    OutputPacketBuffer[4] = 0x01;
                                }
                                else
                                {
                                    OutputPacketBuffer[4] = 0x00;
                                }

                                hidDev.Write(OutputPacketBuffer);
                                hidDev.Read(Buffer);
                                _retvalue = (byte)Buffer[4];
                                _finishvalue = 0xFF;
                                Debug.WriteLine("Gain Mode =" + Buffer[4].ToString());
                                hidDev.Close();
                                Debug.WriteLine("3.worker SetRegionGain thread: terminating gracefully.");
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Set ShutterONOFF Work as enabled, meaning this thread is working
            /// </summary>
            public void DoShutterONOFFModeWork()
            {
                // Sends 03 E1 with ONOFF in byte 3, and stores reply byte 3 in _retvalue.
                Debug.WriteLine("2.worker SetShutter thread: working...");
                List<HIDInfo> hidDeviceList = HIDBrowse.Browse();
                int i = 0;
                bool isCarrier = false;
                foreach (HIDInfo info in hidDeviceList)
                {
                    i++;
                    if (info.Path.Contains(DeviceId))
                    {
                        i--;
                        isCarrier = true;
                        break;
                    }
                }
                {
                    if (hidDeviceList.Count > 0)
                    {
                        if (isCarrier)
                        {
                            HIDDev hidDev = new HIDDev();
                            if (hidDev.Open(hidDeviceList[i]))
                            {
                                byte[] OutputPacketBuffer = new byte[65];
                                byte[] Buffer = new byte[65];

                                OutputPacketBuffer[0] = 0x00;
                                OutputPacketBuffer[1] = 0x03;
                                OutputPacketBuffer[2] = 0xE1;
                                if (ONOFF)
                                    OutputPacketBuffer[3] = 0x01;
                                else
                                    OutputPacketBuffer[3] = 0x00;

                                hidDev.Write(OutputPacketBuffer);
                                hidDev.Read(Buffer);
                                _retvalue = (byte)Buffer[3];
                                _finishvalue = 0xFF;
                                Debug.WriteLine("Shutter Mode =" + Buffer[3].ToString());
                                hidDev.Close();
                                Debug.WriteLine("3.worker SetShutter thread: terminating gracefully.");
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Set GetRegionGainTable Work as enabled, meaning this thread is working
            /// </summary>
            public void DoGetRegionGainTable()
            {
                // Reads a table in 32-byte chunks into rawdata. SetValue1 gives the number of
                // 128-byte blocks, and each block is fetched with four requests on the same open
                // handle.
                Debug.WriteLine("2.worker GetRegionGainTable thread: working...");
                List<HIDInfo> hidDeviceList = HIDBrowse.Browse();
                int i = 0;
                bool isCarrier = false;
                foreach (HIDInfo info in hidDeviceList)
                {
                    i++;
                    if (info.Path.Contains(DeviceId))
                    {
                        i--;
                        isCarrier = true;
                        break;
                    }
                }
                {
                    {
                        if (hidDeviceList.Count > 0)
                        {
                            if (isCarrier)
                            {
                                HIDDev hidDev = new HIDDev();
                                if (hidDev.Open(hidDeviceList[i]))
                                {
                                    // index is the write position in rawdata. It advances by 32
                                    // per request whether or not the reply is valid, so chunk (j,
                                    // k) always lands at rawdata[j*128 + k*32] onward. rawdata
                                    // must hold at least SetValue1 * 128 bytes. With SetValue1 =
                                    // 0, nothing is sent but the flag is still set.
                                    int index = 0;
                                    for (int j = 0; j < SetValue1; j++)
                                    {
                                        for (int k = 0; k < 4; k++)
                                        {
                                            // ii is the table offset sent in bytes 3 and 4, low
                                            // byte first. Example: j = 1, k = 2 gives 192, sent as
                                            // 0xC0, 0x00. Example: j = 2, k = 3 gives 352 (0x160),
                                            // sent as 0x60, 0x01.
                                            int ii = j * 128 + k * 32;
                                            // A fresh zeroed buffer is built for each request, so
                                            // no bytes carry over from the previous offset.
                                            byte[] OutputPacketBuffer = new byte[65];
                                            OutputPacketBuffer[0] = 0x00;
                                            OutputPacketBuffer[1] = 0x12;
                                            OutputPacketBuffer[2] = 0x00;
                                            OutputPacketBuffer[3] = (byte)((ii) & 0xff);
                                            OutputPacketBuffer[4] = (byte)((ii) >> 8 & 0xff);

                                            hidDev.Write(OutputPacketBuffer);
                                            // Replies go into the shared InputPacketBuffer field,
                                            // so after the loop it holds only the last reply.
                                            hidDev.Read(InputPacketBuffer);

                                            // A chunk is copied only when reply byte 1 echoes
                                            // 0x12. Its 32 data bytes are taken from reply bytes 5
                                            // to 36.
                                            if (InputPacketBuffer[1] == 0x12)
                                            {
                                                for (int l = 0; l < 32; l++)
                                                {
                                                    rawdata[index] = InputPacketBuffer[5 + l];
                                                    index++;
                                                }
                                            }
                                            else
                                                index += 32;
                                        }
                                    }
                                    _finishvalue = 0xFF;
                                    hidDev.Close();
                                    Debug.WriteLine("3.worker GetRegionGainTable thread: terminating gracefully.");
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Set GetFWVersion Work as enabled, meaning this thread is working
            /// </summary>
            public void DoGetFWVersionWork()
            {
                // Sends 04 00 00 00 and leaves the raw reply in the shared InputPacketBuffer.
                // Nothing is decoded here; the caller reads that buffer once _finishvalue is set.
                Debug.WriteLine("2.worker GetFWVersion thread: working...");
                List<HIDInfo> hidDeviceList = HIDBrowse.Browse();
                int i = 0;
                bool isCarrier = false;
                foreach (HIDInfo info in hidDeviceList)
                {
                    i++;
                    if (info.Path.Contains(DeviceId))
                    {
                        i--;
                        isCarrier = true;
                        break;
                    }
                }
                {
                    if (hidDeviceList.Count > 0)
                    {
                        if (isCarrier)
                        {
                            HIDDev hidDev = new HIDDev();
                            if (hidDev.Open(hidDeviceList[i]))
                            {
                                byte[] OutputPacketBuffer = new byte[65];

                                OutputPacketBuffer[0] = 0x00;
                                OutputPacketBuffer[1] = 0x04;
                                OutputPacketBuffer[2] = 0x00;
                                OutputPacketBuffer[3] = 0x00;
                                OutputPacketBuffer[4] = 0x00;

                                hidDev.Write(OutputPacketBuffer);
                                hidDev.Read(InputPacketBuffer);
                                _finishvalue = 0xFF;
                                hidDev.Close();
                                Debug.WriteLine("3.worker GetFWVersion thread: terminating gracefully.");
                            }
                        }
                    }
                }

            }
            /// <summary>
            /// Set SetGAGCGain Work as enabled, meaning this thread is working
            /// </summary>
            public void DoSetGAGCGainWork()     
            {
                // Sends 03 21 with SetValue2 in byte 3 and SetValue1 in byte 4. This is the
                // reverse of the order used by DoSetCMOSModeWork.
                Debug.WriteLine("2.worker SetGAGCGain thread: working...");
                List<HIDInfo> hidDeviceList = HIDBrowse.Browse();
                int i = 0;
                bool isCarrier = false;
                foreach (HIDInfo info in hidDeviceList)
                {
                    i++;
                    if (info.Path.Contains(DeviceId))
                    {
                        i--;
                        isCarrier = true;
                        break;
                    }
                }
                {
                    if (hidDeviceList.Count > 0)
                    {
                        if (isCarrier)
                        {
                            HIDDev hidDev = new HIDDev();
                            if (hidDev.Open(hidDeviceList[i]))
                            {
                                byte[] OutputPacketBuffer = new byte[65];
                                byte[] Buffer = new byte[65];

                                OutputPacketBuffer[0] = 0x00;
                                OutputPacketBuffer[1] = 0x03;
                                OutputPacketBuffer[2] = 0x21;
                                OutputPacketBuffer[3] = SetValue2;
                                OutputPacketBuffer[4] = SetValue1;

                                hidDev.Write(OutputPacketBuffer);
                                hidDev.Read(Buffer);
                                // Both result fields echo the sent bytes, and the reply is only
                                // logged. Example: SetValue1 = 10 and SetValue2 = 3 send bytes 3
                                // and 4 as 3, 10, giving _retSetvalue1 = 3 and _retSetvalue2 = 10.
                                _retSetvalue1 = OutputPacketBuffer[3];
                                _retSetvalue2 = OutputPacketBuffer[4];
                                _finishvalue = 0xFF;
                                Debug.WriteLine("low gain =" + Buffer[3].ToString());
                                Debug.WriteLine("high gain =" + Buffer[4].ToString());
                                hidDev.Close();
                                Debug.WriteLine("3.worker SetGAGCGain thread: terminating gracefully.");
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Set SetSNRGain Work as enabled, meaning this thread is working
            /// </summary>
            public void DoSetSNRGainModeWork()
            {
                // Identical to DoSetGAGCGainWork except for command byte 0x61. The sent values are
                // echoed into _retSetvalue1 and _retSetvalue2 in the same swapped order.
                Debug.WriteLine("2.worker SetSNRGain thread: working...");
                List<HIDInfo> hidDeviceList = HIDBrowse.Browse();
                int i = 0;
                bool isCarrier = false;
                foreach (HIDInfo info in hidDeviceList)
                {
                    i++;
                    if (info.Path.Contains(DeviceId))
                    {
                        i--;
                        isCarrier = true;
                        break;
                    }
                }
                {
                    if (hidDeviceList.Count > 0)
                    {
                        if (isCarrier)
                        {
                            HIDDev hidDev = new HIDDev();
                            if (hidDev.Open(hidDeviceList[i]))
                            {
                                byte[] OutputPacketBuffer = new byte[65];
                                byte[] Buffer = new byte[65];

                                OutputPacketBuffer[0] = 0x00;
                                OutputPacketBuffer[1] = 0x03;
                                OutputPacketBuffer[2] = 0x61;
                                OutputPacketBuffer[3] = SetValue2;
                                OutputPacketBuffer[4] = SetValue1;

                                hidDev.Write(OutputPacketBuffer);
                                hidDev.Read(Buffer);
                                _retSetvalue1 = OutputPacketBuffer[3];
                                _retSetvalue2 = OutputPacketBuffer[4];
                                _finishvalue = 0xFF;
                                Debug.WriteLine("low gain =" + Buffer[3].ToString());
                                Debug.WriteLine("high gain =" + Buffer[4].ToString());
                                hidDev.Close();
                                Debug.WriteLine("3.worker SetSNRGain thread: terminating gracefully.");
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Set SetPhotoMode Work as enabled, meaning this thread is working
            /// </summary>
            public void DoSetPhotoModeWork()
            {
                // Sends 03 F1 with ONOFF in byte 3, SetValue1 in byte 4 and SetValue2 in byte 5.
                Debug.WriteLine("2.worker SetPM thread: working...");
                List<HIDInfo> hidDeviceList = HIDBrowse.Browse();
                int i = 0;
                bool isCarrier = false;
                foreach (HIDInfo info in hidDeviceList)
                {
                    i++;
                    if (info.Path.Contains(DeviceId))
                    {
                        i--;
                        isCarrier = true;
                        break;
                    }
                }
                {
                    if (hidDeviceList.Count > 0)
                    {
                        if (isCarrier)
                        {
                            HIDDev hidDev = new HIDDev();
                            if (hidDev.Open(hidDeviceList[i]))
                            {
                                byte[] OutputPacketBuffer = new byte[65];
                                byte[] Buffer = new byte[65];

                                OutputPacketBuffer[0] = 0x00;
                                OutputPacketBuffer[1] = 0x03;
                                OutputPacketBuffer[2] = 0xF1;
                                if (ONOFF)
                                    OutputPacketBuffer[3] = 0x01;
                                else
                                    OutputPacketBuffer[3] = 0x00;
                                OutputPacketBuffer[4] = SetValue1;
                                OutputPacketBuffer[5] = SetValue2;
                                hidDev.Write(OutputPacketBuffer);
                                hidDev.Read(Buffer);
                                // _retvalue takes reply byte 3, while _retSetvalue1 and
                                // _retSetvalue2 echo the sent SetValue1 and SetValue2. Reply bytes
                                // 4 and 5 are only logged.
                                _retvalue = Buffer[3];
                                _retSetvalue1 = OutputPacketBuffer[4];
                                _retSetvalue2 = OutputPacketBuffer[5];
                                _finishvalue = 0xFF;
                                Debug.WriteLine("Photo Mode =" + Buffer[3].ToString());
                                Debug.WriteLine("analog gain =" + Buffer[4].ToString());
                                Debug.WriteLine("digital gain =" + Buffer[5].ToString());
                                hidDev.Close();
                                Debug.WriteLine("3.worker SetPM thread: terminating gracefully.");
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Set DoSetGain4Work Work as enabled, meaning this thread is working
            /// </summary>
            public void DoSetGain4Work()
            {
                // Sends 03 71 with SetValue1 in byte 3, and stores reply byte 3 in _retvalue.
                Debug.WriteLine("2.worker SetGain4 thread: working...");
                List<HIDInfo> hidDeviceList = HIDBrowse.Browse();
                int i = 0;
                bool isCarrier = false;
                foreach (HIDInfo info in hidDeviceList)
                {
                    i++;
                    if (info.Path.Contains(DeviceId))
                    {
                        i--;
                        isCarrier = true;
                        break;
                    }
                }
                {
                    if (hidDeviceList.Count > 0)
                    {
                        if (isCarrier)
                        {
                            HIDDev hidDev = new HIDDev();
                            if (hidDev.Open(hidDeviceList[i]))
                            {
                                byte[] OutputPacketBuffer = new byte[65];
                                byte[] Buffer = new byte[65];

                                OutputPacketBuffer[0] = 0x00;
                                OutputPacketBuffer[1] = 0x03;
                                OutputPacketBuffer[2] = 0x71;
                                OutputPacketBuffer[3] = SetValue1;
                                hidDev.Write(OutputPacketBuffer);
                                hidDev.Read(Buffer);
                                _retvalue = Buffer[3];
                                _finishvalue = 0xFF;
                                Debug.WriteLine("SetGain4 =" + Buffer[3].ToString());
                                hidDev.Close();
                                Debug.WriteLine("3.worker SetGain4 thread: terminating gracefully.");
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Set SourceWork as enabled, meaning this thread is working
            /// </summary>
            public void DoSourceWork()
            {
                // Sends a packet whose byte 1 is 64, followed by 04 00 04 02 in bytes 3 to 6 and
                // SetValue1 in byte 7. The reply is not stored in any field, and only its byte 8
                // appears in the log.
                Debug.WriteLine("2.worker Source thread: working...");
                List<HIDInfo> hidDeviceList = HIDBrowse.Browse();
                int i = 0;
                bool isCarrier = false;
                foreach (HIDInfo info in hidDeviceList)
                {
                    i++;
                    if (info.Path.Contains(DeviceId))
                    {
                        i--;
                        isCarrier = true;
                        break;
                    }
                }
                {
                    if (hidDeviceList.Count > 0)
                    {
                        if (isCarrier)
                        {
                            HIDDev hidDev = new HIDDev();
                            if (hidDev.Open(hidDeviceList[i]))
                            {
                                byte[] OutputPacketBuffer = new byte[65];
                                byte[] Buffer = new byte[65];

                                OutputPacketBuffer[0] = 0x00;
                                // The decimal literal 64 is the same value as 0x40. Unlike the
                                // other methods, this one writes its command byte in decimal.
                                OutputPacketBuffer[1] = 64;
                                OutputPacketBuffer[2] = 0x00;

                                OutputPacketBuffer[3] = 0x04;
                                OutputPacketBuffer[4] = 0x00;
                                OutputPacketBuffer[5] = 0x04;
                                OutputPacketBuffer[6] = 0x02;
                                OutputPacketBuffer[7] = SetValue1;

                                hidDev.Write(OutputPacketBuffer);
                                hidDev.Read(Buffer);

                                // No result field is written here, so a caller learns only that
                                // the exchange completed.
                                _finishvalue = 0xFF;
                                hidDev.Close();
                                Debug.WriteLine("3.worker Source thread: terminating gracefully." + Buffer[8].ToString());
                            }
                        }
                    }
                }

            }
        }
    }
}
