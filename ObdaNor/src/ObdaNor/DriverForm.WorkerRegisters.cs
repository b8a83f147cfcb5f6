/*
 * The nested Worker's Do…Work methods each run one request/reply exchange with the first HID
 * device whose path contains DeviceId. Each writes one 65-byte command, reads one 65-byte reply,
 * copies chosen reply bytes into the _ret… fields and then sets _finishvalue to 255. The Request…
 * accessors hand those fields, and the image and buffer fields, back to the caller. Any of them
 * can be read before a Do…Work call has finished, so RequestWait returning 255 is the only sign a
 * result was stored. If no device matches, or Open fails, nothing is sent and no field changes.
 * The enums below it give names to fixed byte and mode values.
 */
namespace ObdaNor
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;
    using FENTANEX;

    public partial class DriverForm : Form
    {
        public partial class Worker
        {
            /// <summary>
            /// Command bytes 1 to 5 are fixed, byte 6 carries SetValue1, and reply byte 6 becomes
            /// _retvalue. DoGetTHWork sends the same header, except that byte 2 is 0 and it carries
            /// no value.
            /// </summary>
            public void DoSetTHWork()
            { 
                Debug.WriteLine("2.worker SetTH thread: working...");
                // A fresh device list is taken on every call, so a device plugged in or removed
                // between calls is picked up.
                List<HIDInfo> hiDs = HIDBrowse.Browse();
                int index = 0;
                bool flag = false;
                // index counts entries up to and including the first match, then steps back one,
                // so it ends as that entry's zero-based position: a match at the third entry gives
                // 1, 2, 3, then 2. With no match, flag stays false and index is never used.
                foreach (HIDInfo current in hiDs)
                {
                    index++;
                    if (current.Path.Contains(DeviceId))
                    {
                        index--;
                        flag = true;
                        break;
                    }
                }
                if (hiDs.Count > 0)
                {
                    if (flag)
                    {
                        HIDDev hidDev = new HIDDev();
                        // The whole exchange depends on Open succeeding. On failure the method
                        // returns without touching _retvalue or _finishvalue, so a caller polling
                        // RequestWait still sees its old value.
                        if (hidDev.Open(hiDs[index]))
                        {
                            // Bytes not set below stay 0, since a new array is allocated on each
                            // call.
                            byte[] array = new byte[65];
                            byte[] array2 = new byte[65];
                            array[0] = 0;
                            array[1] = 4;
                            array[2] = 1;
                            array[3] = 16;
                            array[4] =0;
                            array[5] =1;
                            array[6] = SetValue1;
                            // The reply is read right after the write, and exactly one reply is
                            // taken.
                            hidDev.Write(array);
                            hidDev.Read(array2);
                            _retvalue = array2[6];
                            // _finishvalue is written after the result field, so the result is
                            // already in place once 255 appears.
                            _finishvalue =255;
                            Debug.WriteLine("Threshold =" + array2[6].ToString());
                            hidDev.Close();
                            Debug.WriteLine("3.worker SetTH thread: terminating gracefully.");
                        }
                    }
                }
            }

            /// <summary>
            /// Reads the value back without sending one. Byte 2 is 0 here, and bytes 5 and 6 stay
            /// 0.
            /// </summary>
            public void DoGetTHWork()
            { 
                Debug.WriteLine("2.worker GetTH thread: working...");
                List<HIDInfo> hiDs = HIDBrowse.Browse();
                int index = 0;
                bool flag = false;
                foreach (HIDInfo current in hiDs)
                {
                    index++;
                    if (current.Path.Contains(DeviceId))
                    {
                        index--;
                        flag = true;
                        break;
                    }
                }
                if (hiDs.Count > 0)
                {
                    if (flag)
                    {
                        HIDDev hidDev = new HIDDev();
                        if (hidDev.Open(hiDs[index]))
                        {
                            byte[] array = new byte[65];
                            byte[] array2 = new byte[65];
                            array[0] = 0;
                            array[1] = 4;
                            array[2] = 0;
                            array[3] = 16;
                            array[4] = 0;
                            hidDev.Write(array);
                            hidDev.Read(array2);
                            _retvalue = array2[6];
                            _finishvalue = 255;
                            Debug.WriteLine("Threshold =" + array2[6].ToString());
                            hidDev.Close();
                            Debug.WriteLine("3.worker GetTH thread: terminating gracefully.");
                        }
                    }
                }
            }

            /// <summary>
            /// The value goes in byte 3, and reply byte 3 becomes _retvalue. Bytes 1 and 2 match
            /// DoSetAWBGainWork; only byte 4 differs, and it is fixed at 0 here.
            /// </summary>
            public void DoSetAGainWork()
            {
                Debug.WriteLine("2.worker SetAGain thread: working...");
                List<HIDInfo> hiDs = HIDBrowse.Browse();
                int index = 0;
                bool flag = false;
                foreach (HIDInfo current in hiDs)
                {
                    index++;
                    if (current.Path.Contains(DeviceId))
                    {
                        index--;
                        flag = true;
                        break;
                    }
                }
                if (hiDs.Count > 0)
                {
                    if (flag)
                    {
                        HIDDev hidDev = new HIDDev();
                        if (hidDev.Open(hiDs[index]))
                        {
                            byte[] array = new byte[65];
                            byte[] array2 = new byte[65];
                            array[0] = 0;
                            array[1] = 3;
                            array[2] = 49;
                            array[3] = SetValue1;
                            array[4] = 0;
                            hidDev.Write(array);
                            hidDev.Read(array2);
                            _retvalue = array2[3];
                            _finishvalue = 255;
                            Debug.WriteLine("AGain =" + array2[3].ToString());
                            hidDev.Close();
                            Debug.WriteLine("3.worker SetAGain thread: terminating gracefully.");
                        }
                    }
                }
            }

            /// <summary>
            /// Bytes 1 to 3 are 4, 1, 18, the value goes in byte 4, and reply byte 4 becomes
            /// _retvalue.
            /// </summary>
            public void DoSetPixelsTHWork()
            {
                Debug.WriteLine("2.worker SetExposure thread: working...");
                List<HIDInfo> hiDs = HIDBrowse.Browse();
                int index = 0;
                bool flag = false;
                foreach (HIDInfo current in hiDs)
                {
                    index++;
                    if (current.Path.Contains(DeviceId))
                    {
                        index--;
                        flag = true;
                        break;
                    }
                }
                if (hiDs.Count > 0)
                {
                    if (flag)
                    {
                        HIDDev hidDev = new HIDDev();
                        if (hidDev.Open(hiDs[index]))
                        {
                            byte[] array = new byte[65];
                            byte[] array2 = new byte[65];
                            array[0] = 0;
                            array[1] = 4;
                            array[2] = 1;
                            array[3] = 18;
                            array[4] = SetValue1;
                            hidDev.Write(array);
                            hidDev.Read(array2);
                            _retvalue = array2[4];
                            _finishvalue = 255;
                            Debug.WriteLine("SetPixelsTH =" + array2[4].ToString());
                            hidDev.Close();
                            Debug.WriteLine("3.worker SetExposure thread: terminating gracefully.");
                        }
                    }
                }
            }

            /// <summary>
            /// Sends a two-byte value, SetValue1 in byte 3 and SetValue2 in byte 4. Reply bytes 3
            /// and 4 go to _retSetvalue1 and _retSetvalue2, which the two-argument RequestSetValue
            /// returns.
            /// </summary>
            public void DoSetAWBGainWork()
            {
                Debug.WriteLine("2.worker SetAWBGain thread: working...");
                List<HIDInfo> hiDs = HIDBrowse.Browse();
                int index = 0;
                bool flag = false;
                foreach (HIDInfo current in hiDs)
                {
                    index++;
                    if (current.Path.Contains(DeviceId))
                    {
                        index--;
                        flag = true;
                        break;
                    }
                }
                if (hiDs.Count > 0)
                {
                    if (flag)
                    {
                        HIDDev hidDev = new HIDDev();
                        if (hidDev.Open(hiDs[index]))
                        {
                            byte[] array = new byte[65];
                            byte[] array2 = new byte[65];
                            array[0] = 0;
                            array[1] = 3;
                            array[2] = 49;
                            array[3] = SetValue1;
                            array[4] = SetValue2;
                            hidDev.Write(array);
                            hidDev.Read(array2);
                            _retSetvalue1 = array2[3];
                            _retSetvalue2 = array2[4];
                            _finishvalue = 255;
                            // The logged number puts reply byte 4 high and byte 3 low: bytes 3 =
                            // 16 and 4 = 2 log as 2 * 256 + 16 = 528.
                            Debug.WriteLine("SetAWBGain =" + Convert.ToString((array2[4] * 256) + array2[3]));
                            hidDev.Close();
                            Debug.WriteLine("3.worker SetAWBGain thread: terminating gracefully.");
                        }
                    }
                }
            }

            /// <summary>
            /// Sends four value bytes in positions 3 to 6, and reply bytes 3 to 6 fill all four
            /// _retSetvalue fields, which the four-argument RequestSetValue returns.
            /// </summary>
            public void DoSetLensOffsetWork()
            {
                Debug.WriteLine("2.worker SetLensOffset thread: working...");
                List<HIDInfo> hiDs = HIDBrowse.Browse();
                int index = 0;
                bool flag = false;
                foreach (HIDInfo current in hiDs)
                {
                    index++;
                    if (current.Path.Contains(DeviceId))
                    {
                        index--;
                        flag = true;
                        break;
                    }
                }
                if (hiDs.Count > 0)
                {
                    if (flag)
                    {
                        HIDDev hidDev = new HIDDev();
                        if (hidDev.Open(hiDs[index]))
                        {
                            byte[] array = new byte[65];
                            byte[] array2 = new byte[65];
                            array[0] = 0;
                            array[1] = 3;
                            array[2] = 161;
                            array[3] = SetValue1;
                            array[4] = SetValue2;
                            array[5] = SetValue3;
                            array[6] = SetValue4;
                            hidDev.Write(array);
                            hidDev.Read(array2);
                            _retSetvalue1 = array2[3];
                            _retSetvalue2 = array2[4];
                            _retSetvalue3 = array2[5];
                            _retSetvalue4 = array2[6];
                            _finishvalue =255;
                            // Each pair is logged as one 16-bit number, low byte first: bytes 3
                            // and 4 form the first, bytes 5 and 6 the second. The "-" and "+" are
                            // literal text, not the sign of the value.
                            Debug.WriteLine("Exposure =  X : -" + Convert.ToString((array2[4] * 256) + array2[3]) + " Y : +" + Convert.ToString((array2[6] * 256) + array2[5]));
                            hidDev.Close();
                            Debug.WriteLine("3.worker SetLensOffset thread: terminating gracefully.");
                        }
                    }
                }
            }

            /// <summary>
            /// Same two-byte layout as DoSetAWBGainWork, but with 17 in byte 2. Reply bytes 3 and 4
            /// go to _retSetvalue1 and _retSetvalue2.
            /// </summary>
            public void DoSetExposureWork()
            {
                Debug.WriteLine("2.worker SetExposure thread: working...");
                List<HIDInfo> hiDs = HIDBrowse.Browse();
                int index = 0;
                bool flag = false;
                foreach (HIDInfo current in hiDs)
                {
                    index++;
                    if (current.Path.Contains(DeviceId))
                    {
                        index--;
                        flag = true;
                        break;
                    }
                }
                if (hiDs.Count > 0)
                {
                    if (flag)
                    {
                        HIDDev hidDev = new HIDDev();
                        if (hidDev.Open(hiDs[index]))
                        {
                            byte[] array = new byte[65];
                            byte[] array2 = new byte[65];
                            array[0] = 0;
                            array[1] = 3;
                            array[2] = 17;
                            array[3] = SetValue1;
                            array[4] = SetValue2;
                            hidDev.Write(array);
                            hidDev.Read(array2);
                            _retSetvalue1 = array2[3];
                            _retSetvalue2 = array2[4];
                            _finishvalue = 255;
                            Debug.WriteLine("Exposure =" + Convert.ToString((array2[4] * 256) + array2[3]));
                            hidDev.Close();
                            Debug.WriteLine("3.worker SetExposure thread: terminating gracefully.");
                        }
                    }
                }
            }

            /// <summary>
            /// Bytes 1 to 3 are 4, 1, 1, and byte 4 carries ONOFF as 1 or 0. Reply byte 4 becomes
            /// _retvalue.
            /// </summary>
            public void DoLaserSyncModeWork()
            {
                Debug.WriteLine("2.worker SetShutter thread: working...");
                List<HIDInfo> hiDs = HIDBrowse.Browse();
                int index = 0;
                bool flag = false;
                foreach (HIDInfo current in hiDs)
                {
                    index++;
                    if (current.Path.Contains(DeviceId))
                    {
                        index--;
                        flag = true;
                        break;
                    }
                }
                if (hiDs.Count > 0)
                {
                    if (flag)
                    {
                        HIDDev hidDev = new HIDDev();
                        if (hidDev.Open(hiDs[index]))
                        {
                            byte[] array = new byte[65];
                            byte[] array2 = new byte[65];
                            array[0] = 0;
                            array[1] = 4;
                            array[2] = 1;
                            array[3] = 1;
                            if (ONOFF)
                            {
                                array[4] = 1;
                            }
                            else
                            {
                                array[4] = 0;
                            }
                            hidDev.Write(array);
                            hidDev.Read(array2);
                            _retvalue = array2[4];
                            _finishvalue = 255;
                            Debug.WriteLine("Laser Sync.Mode =" + array2[4].ToString());
                            hidDev.Close();
                            Debug.WriteLine("3.worker SetShutter thread: terminating gracefully.");
                        }
                    }
                }
            }

            /// <summary>
            /// Only writes a debug line; it sets no field and does not interrupt a running Do…Work
            /// method.
            /// </summary>
            public void RequestStop()
            {
                Debug.WriteLine("----------------- Timeout Return.");
            }

            /// <summary>
            /// Returns the image field itself, so the caller and the worker share one Bitmap
            /// object.
            /// </summary>
            public Bitmap RequestFullImageValue()
            {
                return image;
            }

            /// <summary>
            /// Returns whichever single-byte result was stored last, whether it came from the
            /// threshold, gain, pixel or sync command.
            /// </summary>
            public byte RequestValue()
            {
                return _retvalue;
            }

            /// <summary>
            /// Gives 255 once any Do…Work call has finished an exchange. It is never reset to
            /// another value in this class.
            /// </summary>
            public byte RequestWait()
            {
                return _finishvalue;
            }

            /// <summary>
            /// Points the caller's variable at InputPacketBuffer itself, not a copy, so later
            /// writes to that buffer show through it.
            /// </summary>
            public void RequestValue(ref byte[] ret)
            {
                ret = InputPacketBuffer;
            }

            /// <summary>
            /// Like the overload above, hands over the rawdata array reference rather than copying
            /// it.
            /// </summary>
            public void RequestRawValue(ref byte[] ret)
            {
                ret = rawdata;
            }

            public byte RequestValue2()
            {
                return _retvalue2;
            }

            /// <summary>
            /// Returns the first two stored set-values, as filled by the AWB gain, exposure and
            /// lens offset commands.
            /// </summary>
            public void RequestSetValue(ref byte v1, ref byte v2)
            {
                v1 = _retSetvalue1;
                v2 = _retSetvalue2;
            }

            /// <summary>
            /// Returns all four stored set-values. Only DoSetLensOffsetWork fills the third and
            /// fourth.
            /// </summary>
            public void RequestSetValue(ref byte v1, ref byte v2, ref byte v3, ref byte v4)
            {
                v1 = _retSetvalue1;
                v2 = _retSetvalue2;
                v3 = _retSetvalue3;
                v4 = _retSetvalue4;
            }

            /// <summary>
            /// Copies elements 0 to 3 from m_Mask into the caller's array, so Masks must hold at
            /// least four points or indexing throws.
            /// </summary>
            public void RequestMask(ref Point[] Masks)
            {
                int num = 3;
                for (int i = 0; i <= num; i++)
                {
                    Masks[i] = m_Mask[i];
                }
            }

            /// <summary>
            /// Copies elements 0 to 8, nine values from each source array, so both caller arrays
            /// need at least nine elements.
            /// </summary>
            public void RequestCalibration(ref float[] _srcX, ref float[] _srcY)
            {
                int num = 8;
                for (int i = 0; i <= num; i++)
                {
                    _srcX[i] = m_srcX[i];
                    _srcY[i] = m_srcY[i];
                }
            }

            /// <summary>
            /// Inside Worker, the name PreviewType means this nested enum, not the outer one with
            /// the same members. Converting between the two needs a cast. The explicit values mean
            /// members are not in numeric order.
            /// </summary>
            private enum PreviewType
            {
                StopPreview,
                FullPreview,
                QuickPreview = 177,
                QuickPreview2 = 49,
                QuickPreview3 = 17,
            }
        }

        /// <summary>
        /// Signature for handlers that take a whole HID buffer.
        /// </summary>
        public delegate void HIDProcDelegate(byte[] buffer);
     
        /// <summary>
        /// Members take the implicit values 0 and 1.
        /// </summary>
        private enum CMOSStatusDCEnum
        {
            Desktop,
            Ceiling
        }

        private enum CMOSStatusFREnum
        {
            Rear,
            Front
        }

        /// <summary>
        /// Each source has an explicit value, so casting a received byte only yields a named member
        /// when the byte equals one of these five.
        /// </summary>
        private enum InputSource
        {
            HDMI1 = 164,
            HDMI2 = 165,
            VGA1 = 162,
            VGA2 = 163,
            Composite = 58
        }

        /// <summary>
        /// Default is 0 and the rest count up by one, ending at Arabic = 17; reordering members
        /// would change every stored number.
        /// </summary>
        private enum LangsEnum
        {
            Default,
            English,
            TraditionalChinese,
            SimplifiedChinese,
            Japanese,
            Korean,
            Russian,
            Portugese,
            Dutch,
            Swedish,
            Polish,
            Spanish,
            Italian,
            French,
            German,
            Turkish,
            Norwegian,
            Arabic
        }

        private enum ManualMaskEnum
        {
            AUTO,
            Brightness,
            Darkness
        }

        /// <summary>
        /// Numbering starts at 1, so 0 is not a named point.
        /// </summary>
        private enum ManualMaskPointsEnum
        {
            Point1 = 1,
            Point2 = 2,
            Point3 = 3,
            Point4 = 4
        }

        /// <summary>
        /// NO is 0, the default value of the type.
        /// </summary>
        private enum MaskOrCalibrationEnum
        {
            NO,
            Mask,
            Calibration,
            PenTouchMode,   
            SelectLanguageMode
        }

        /// <summary>
        /// Same names and values as Worker.PreviewType, but a separate type, used where code
        /// outside Worker names PreviewType.
        /// </summary>
        private enum PreviewType
        {
            StopPreview,
            FullPreview,
            QuickPreview = 177,
            QuickPreview2 = 49,
            QuickPreview3 = 17
        }
    }
}
