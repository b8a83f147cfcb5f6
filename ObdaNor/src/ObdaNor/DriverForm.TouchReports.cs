/*
 * Turns the newest tracked touch positions into one multi-touch output report and writes it to an
 * opened HID device. The method scans a caller-supplied flag array in ascending index order. For
 * each set flag at index 0 to 9 it copies the last Point of the matching list, ePoint1 to
 * ePoint10, into the next free numbered slot until touchCount slots are filled. Each slot becomes
 * a six-byte record from byte 5 onward: the flag index as id, a constant 7, then X and Y scaled by
 * 32768 over the form's screenWidth and screenHeight fields, each stored low byte first. The
 * buffer, with a short header in bytes 1 to 4, then goes to Win32Api.WriteFile with the caller's
 * handle and the output report length from its capabilities, so the ten lists and both screen
 * fields must be current before the call.
 */
using AForge.Video;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Management;
using System.Windows.Forms;

namespace ObdaNor
{
    public partial class DriverForm : Form
    {
        /// <summary>
        /// Fills bufferW with one record per requested touch and sends it. touchCount picks one of
        /// ten branches that differ only in how many slots they fill and write. A value outside 1
        /// to 10 matches none of them, so the buffer is sent as the caller left it. touchBoolIDFlag
        /// marks live touches, and only its indices 0 to 9 have a list to read. Ten touches write
        /// up to bufferW[64], so that case needs at least 65 elements or the assignment throws.
        /// Only NumberOfBytesWrite is assigned for the caller; bufferW's contents change in place,
        /// and the other ref parameters are only read.
        /// </summary>
        private void sendSP10_PointInput(int touchCount, ref bool[] touchBoolIDFlag, ref byte[] bufferW, ref IntPtr OpenHIDHandle, ref Win32Api.HidCaps OpenCapabilities, ref uint NumberOfBytesWrite)
        {
            // Every slot id starts at 0, which is also the id that flag index 0 produces. A slot
            // that no set flag reaches keeps this 0 and is still written by any branch that covers
            // that slot.
            byte id1 = 0;
            // id2 to id10 pair with point2 to point10. Slot n is used only by branches whose
            // touchCount is at least n, so the one-touch branch reads id1 and point1 alone.
            byte id2 = 0;
            // id3 is stored in bufferW[17], the first byte of record 3, and only the branches for
            // touchCount 3 through 10 write that byte.
            byte id3 = 0;
            // id4 is stored in bufferW[23], which is 5 + 6 × 3, and only the branches for
            // touchCount 4 and above write it.
            byte id4 = 0;
            // id5 is stored in bufferW[29]. Branches with touchCount below 5 never read it, so it
            // simply stays 0 there.
            byte id5 = 0;
            // id6 goes to bufferW[35], the first byte of record 6, in the branches for touchCount
            // 6 to 10.
            byte id6 = 0;
            // id7 goes to bufferW[41]. Only the branches for touchCount 7, 8, 9 and 10 write it.
            byte id7 = 0;
            // id8 goes to bufferW[47]. Only the eight-, nine- and ten-touch branches write it.
            byte id8 = 0;
            // id9 goes to bufferW[53]. Only the nine-touch and ten-touch branches read it.
            byte id9 = 0;
            // id10 and point10 are read only by the ten-touch branch, the one branch that writes
            // bytes 59 to 64.
            byte id10 = 0;
            // default(Point) is (0, 0). A slot left unfilled therefore scales to 0 on both axes
            // and contributes four zero coordinate bytes to its record.
            Point point1 = default(Point);
            // point2 supplies record 2. Its scaled X becomes bytes 13 and 14, and its scaled Y
            // becomes bytes 15 and 16.
            Point point2 = default(Point);
            // point3 feeds bytes 19 to 22 of record 3: X first, then Y, each stored low byte
            // first.
            Point point3 = default(Point);
            // point4 feeds bytes 25 to 28, which are written only when touchCount is 4 or more.
            Point point4 = default(Point);
            // point5 feeds bytes 31 to 34 of record 5.
            Point point5 = default(Point);
            // point6 feeds bytes 37 to 40 of record 6.
            Point point6 = default(Point);
            // point7 feeds bytes 43 to 46 of record 7.
            Point point7 = default(Point);
            // point8 feeds bytes 49 to 52 of record 8.
            Point point8 = default(Point);
            // point9 feeds bytes 55 to 58 of record 9.
            Point point9 = default(Point);
            // point10's X lands in bytes 61 and 62 and its Y in bytes 63 and 64. These are the
            // last coordinate bytes any branch writes.
            Point point10 = default(Point);
            // The one-touch branch leaves the loop at the first set flag, so when several flags
            // are set only the lowest index is reported and the rest are ignored.
            if (touchCount == 1)
            {
                // GetUpperBound(0) is the last valid index of the flag array. The scan therefore
                // covers every element, including any beyond index 9 that have no list behind
                // them.
                for (int i = 0; i <= touchBoolIDFlag.GetUpperBound(0); i++)
                {
                    // Cleared flags fall through to the next index; nothing is assigned until a
                    // set flag is met.
                    if (touchBoolIDFlag[i])
                    {
                        // Flag index i reads list ePoint(i+1) and writes i as the id. Index 0
                        // reports id 0 from ePoint1, and index 9 reports id 9 from ePoint10.
                        if (i == 0)
                        {
                            // Index 0 is the first index the loop tests. So this block runs
                            // whenever flag 0 is set, whatever the other flags hold, and ePoint1
                            // is the list reported.
                            id1 = 0;
                            // Count - 1 selects the most recently added point. The list is
                            // expected to hold at least one point whenever its flag is set,
                            // because an empty list would make this index -1.
                            point1 = ePoint1[ePoint1.Count - 1];
                            // Breaking here keeps any later set flag from overwriting id1 and
                            // point1 with a higher index.
                            break;
                        }
                        // This block is reached only when flag 1 is set and flag 0 is clear,
                        // because a set flag 0 would have left the loop on the first pass.
                        if (i == 1)
                        {
                            id1 = 1;
                            // For flags set only at indices 1 and 4, the scan stops here with id 1
                            // and the newest ePoint2 point, and index 4 is never examined.
                            point1 = ePoint2[ePoint2.Count - 1];
                            break;
                        }
                        // Index 2 is examined only after indices 0 and 1 were both found clear.
                        if (i == 2)
                        {
                            id1 = 2;
                            // If ePoint3 holds (10, 20) and then (30, 40), Count is 2, so element
                            // 1 is read and (30, 40) becomes record 1's point.
                            point1 = ePoint3[ePoint3.Count - 1];
                            break;
                        }
                        // With flags set at 3 and 7 and indices 0 to 2 clear, the scan stops in
                        // this block with id 3, and flag 7 is not reported.
                        if (i == 3)
                        {
                            id1 = 3;
                            // The newest ePoint4 entry sits at Count − 1. With three entries that
                            // is element 2.
                            point1 = ePoint4[ePoint4.Count - 1];
                            break;
                        }
                        // Index 4 is reached only when indices 0 to 3 are all clear.
                        if (i == 4)
                        {
                            id1 = 4;
                            point1 = ePoint5[ePoint5.Count - 1];
                            break;
                        }
                        // Index 5 is reached only when indices 0 to 4 are all clear.
                        if (i == 5)
                        {
                            id1 = 5;
                            // As in every block, only the newest point of the list matters.
                            // Earlier entries of ePoint6 are not read here.
                            point1 = ePoint6[ePoint6.Count - 1];
                            break;
                        }
                        // Index 6 is reached after six clear flags, indices 0 to 5.
                        if (i == 6)
                        {
                            id1 = 6;
                            point1 = ePoint7[ePoint7.Count - 1];
                            break;
                        }
                        // Index 7 is reached only when indices 0 to 6 are all clear.
                        if (i == 7)
                        {
                            id1 = 7;
                            // ePoint8 supplies id 7, one list number above the index.
                            point1 = ePoint8[ePoint8.Count - 1];
                            break;
                        }
                        // Index 8 is reached only when indices 0 to 7 are all clear.
                        if (i == 8)
                        {
                            id1 = 8;
                            point1 = ePoint9[ePoint9.Count - 1];
                            break;
                        }
                        // Flag 9 set with every lower flag clear ends up here and is reported as
                        // id 9.
                        if (i == 9)
                        {
                            id1 = 9;
                            // Index 9 is the last flag position with a list. The one-touch scan
                            // reaches it only when indices 0 to 8 are all clear.
                            point1 = ePoint10[ePoint10.Count - 1];
                            break;
                        }
                        // A set flag at index 10 or above lands here. Nothing is assigned, so
                        // record 1 goes out with id 0 at (0, 0), and the loop still stops.
                        break;
                    }
                }
                // Header bytes 1, 2 and 3 are 1, 2 and 0 in every branch. Byte 0 is never assigned
                // in this method, so it keeps whatever the caller stored there.
                bufferW[1] = 1;
                // Bytes 1 to 3 are rewritten on every call, so the header does not depend on what
                // a previous call left in the buffer.
                bufferW[2] = 2;
                // Byte 3 is set to 0 each time, so a stale value the caller left there does not
                // reach the device.
                bufferW[3] = 0;
                // Byte 4 gives the number of records that follow, 1 in this branch.
                bufferW[4] = 1;
                // Record 1 spans bytes 5 to 10: id, the constant 7, X low, X high, Y low, Y high.
                // Every later record keeps this six-byte shape.
                bufferW[5] = id1;
                // Byte 6 receives the 7 whatever the touch, so only bytes 5 and 7 to 10 vary
                // between one-touch reports.
                bufferW[6] = 7;
                // X maps onto 0 to 32768 by multiplying by 32768 / screenWidth. With screenWidth
                // 1024 the factor is 32, so X = 500 gives 16000 = 0x3E80, and this low byte is
                // 0x80. The int cast truncates toward zero, and the round trip through decimal
                // returns that same int.
                bufferW[7] = (byte)(decimal.ToInt32((decimal)(int)((float)point1.X * (32768f / screenWidth))) & 0xFF);
                // Masking with 0xFF00 and shifting right by 8 yields the high byte, 0x3E for
                // 16000. The whole product is recomputed for each byte, and both computations give
                // the same int, so the two bytes always belong to one value.
                bufferW[8] = (byte)((decimal.ToInt32((decimal)(int)((float)point1.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // Y is scaled by 32768 / screenHeight the same way. With screenHeight 512 the
                // factor is 64, so Y = 256 gives 16384 = 0x4000 and a low byte of 0.
                bufferW[9] = (byte)(decimal.ToInt32((decimal)(int)((float)point1.Y * (32768f / screenHeight))) & 0xFF);
                // High byte of the scaled Y, 0x40 for 16384. Y equal to screenHeight gives 32768 =
                // 0x8000, the top of the range, whose high byte is 0x80 and low byte 0.
                bufferW[10] = (byte)((decimal.ToInt32((decimal)(int)((float)point1.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
            }
            else if (touchCount == 2)
            {
                // found counts the set flags met so far and names the slot the next one fills: 0
                // fills slot 1, and 1 fills slot 2.
                int found = 0;
                // The scan again runs over the whole flag array in ascending order, so slot 1
                // always takes the lower of the two chosen indices.
                for (int j = 0; j <= touchBoolIDFlag.GetUpperBound(0); j++)
                {
                    // Only set flags reach the slot assignment and the increment of found.
                    if (touchBoolIDFlag[j])
                    {
                        // Tracing flags set at indices 1 and 3: index 1 arrives with found 0 and
                        // fills slot 1 from ePoint2, and found becomes 1. Index 3 then fills slot
                        // 2 from ePoint4, and found becomes 2.
                        if (j == 0)
                        {
                            // With found 0 no slot is taken yet, so this touch becomes record 1.
                            if (found == 0)
                            {
                                // Flag 0 is the first index the scan meets. When it is set, it
                                // takes slot 1 and the report begins with id 0.
                                id1 = 0;
                                // ePoint1 backs id 0 in every branch of this method.
                                point1 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 1)
                            {
                                // found 1 means slot 1 already holds a lower index, so this touch
                                // becomes record 2.
                                id2 = 0;
                                point2 = ePoint1[ePoint1.Count - 1];
                            }
                        }
                        else if (j == 1)
                        {
                            // Flag 1 takes slot 1 exactly when flag 0 is clear.
                            if (found == 0)
                            {
                                // id 1 goes with the newest point of ePoint2, following the same
                                // index-plus-one list mapping as the one-touch branch.
                                id1 = 1;
                                // In that case the newest point of ePoint2 becomes record 1's
                                // coordinates at bytes 7 to 10.
                                point1 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 1)
                            {
                                // Index 1 reaches slot 2 only after index 0 was also set and
                                // stored in slot 1.
                                id2 = 1;
                                // With flags 0 and 1 both set, record 1 carries id 0 from ePoint1
                                // and record 2 carries id 1 from ePoint2, and the scan ends right
                                // after this index.
                                point2 = ePoint2[ePoint2.Count - 1];
                            }
                        }
                        else if (j == 2)
                        {
                            // Flag 2 takes slot 1 only when flags 0 and 1 are both clear.
                            if (found == 0)
                            {
                                id1 = 2;
                                point1 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 1)
                            {
                                // found being 1 at this point means exactly one of flags 0 and 1
                                // is set, and it already holds slot 1.
                                id2 = 2;
                                point2 = ePoint3[ePoint3.Count - 1];
                            }
                        }
                        else if (j == 3)
                        {
                            // Flag 3 opens the report when flags 0 to 2 are all clear.
                            if (found == 0)
                            {
                                id1 = 3;
                                point1 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 1)
                            {
                                // Flags set only at 2 and 3 give id 2 in slot 1 and id 3 here in
                                // slot 2.
                                id2 = 3;
                                point2 = ePoint4[ePoint4.Count - 1];
                            }
                        }
                        else if (j == 4)
                        {
                            // Flag 4 takes slot 1 when flags 0 to 3 are all clear.
                            if (found == 0)
                            {
                                id1 = 4;
                                point1 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 1)
                            {
                                // With flags set only at 0 and 4, slot 1 gets id 0 and this
                                // assignment puts id 4 in slot 2.
                                id2 = 4;
                                point2 = ePoint5[ePoint5.Count - 1];
                            }
                        }
                        else if (j == 5)
                        {
                            // Flag 5 fills slot 1 only after five clear flags, indices 0 to 4.
                            if (found == 0)
                            {
                                id1 = 5;
                                point1 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 1)
                            {
                                // Slot 2 comes from index 5 only when exactly one of indices 0 to
                                // 4 is set.
                                id2 = 5;
                                point2 = ePoint6[ePoint6.Count - 1];
                            }
                        }
                        else if (j == 6)
                        {
                            // Flag 6 in slot 1 means indices 0 to 5 are all clear.
                            if (found == 0)
                            {
                                id1 = 6;
                                point1 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 1)
                            {
                                // Flags at 3 and 6 give id 3 in slot 1 and id 6 here in slot 2.
                                id2 = 6;
                                point2 = ePoint7[ePoint7.Count - 1];
                            }
                        }
                        else if (j == 7)
                        {
                            // Flag 7 in slot 1 means indices 0 to 6 are all clear.
                            if (found == 0)
                            {
                                id1 = 7;
                                point1 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 1)
                            {
                                // The newest ePoint8 point becomes record 2's coordinates at bytes
                                // 13 to 16.
                                id2 = 7;
                                point2 = ePoint8[ePoint8.Count - 1];
                            }
                        }
                        else if (j == 8)
                        {
                            // Flag 8 in slot 1 means indices 0 to 7 are clear, and flag 9 may then
                            // still fill slot 2.
                            if (found == 0)
                            {
                                id1 = 8;
                                point1 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 1)
                            {
                                // Flags at 5 and 8 give id 5 in slot 1 and id 8 here in slot 2.
                                id2 = 8;
                                point2 = ePoint9[ePoint9.Count - 1];
                            }
                        }
                        else if (j == 9)
                        {
                            // This case, with found still 0, is reached only when none of indices
                            // 0 to 8 is set.
                            if (found == 0)
                            {
                                // Index 9 takes slot 1 only when every lower index is clear. No
                                // later index has a list, so slot 2 then stays at id 0 and (0, 0).
                                id1 = 9;
                                point1 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 9;
                                // Slot 2 from index 9 is the highest-index pairing this branch can
                                // produce, for example with flags at 4 and 9.
                                point2 = ePoint10[ePoint10.Count - 1];
                            }
                        }
                        // found rises only after a slot is assigned, so the next set flag sees the
                        // next slot. A set flag at index 10 or above also counts here without
                        // assigning anything, which leaves its slot at id 0 and (0, 0).
                        found++;
                    }
                    // Checked after every index, set or not. The scan stops as soon as the second
                    // slot is taken, and any later set flags are left out.
                    if (found == 2)
                    {
                        // Leaving here also keeps found within the two values, 0 and 1, that the
                        // index blocks handle.
                        break;
                    }
                }
                // Header and records are written only after the scan ends. If a list lookup above
                // throws, bufferW is left as the caller passed it and WriteFile is not reached.
                bufferW[1] = 1;
                // Byte 2 holds 2 here, just as in the one-touch branch; it does not follow
                // touchCount.
                bufferW[2] = 2;
                // Byte 3 is cleared here as well, so the header differs between branches only in
                // byte 4.
                bufferW[3] = 0;
                // Byte 4 records two touches. If only one flag was set, the second record still
                // goes out, holding id 0 at (0, 0).
                bufferW[4] = 2;
                // Record 1 sits at bytes 5 to 10, laid out exactly as in the one-touch report.
                bufferW[5] = id1;
                // This 7 is record 1's second byte. The same constant reappears at byte 12 for
                // record 2.
                bufferW[6] = 7;
                // With screenWidth 2048 the factor is 16, so X = 1500 gives 24000 = 0x5DC0 and a
                // low byte of 0xC0.
                bufferW[7] = (byte)(decimal.ToInt32((decimal)(int)((float)point1.X * (32768f / screenWidth))) & 0xFF);
                // High byte 0x5D for 24000. A point left of the edge, such as X = -10 with
                // screenWidth 1024, gives -320, whose masked bytes are 0xC0 low and 0xFE high.
                bufferW[8] = (byte)((decimal.ToInt32((decimal)(int)((float)point1.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 1024 the factor is 32, so Y = 700 gives 22400 = 0x5780 and a
                // low byte of 0x80.
                bufferW[9] = (byte)(decimal.ToInt32((decimal)(int)((float)point1.Y * (32768f / screenHeight))) & 0xFF);
                // High byte 0x57 for 22400.
                bufferW[10] = (byte)((decimal.ToInt32((decimal)(int)((float)point1.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 2 starts at byte 11, that is 5 + 6, so record k of any branch begins at 5
                // + 6 × (k − 1) and ends five bytes later.
                bufferW[11] = id2;
                // The second byte of every record is the constant 7; no branch varies it.
                bufferW[12] = 7;
                // Slot 2's X uses the same scaling. An unfilled slot 2 has X 0 and writes 0 here
                // and in the next byte.
                bufferW[13] = (byte)(decimal.ToInt32((decimal)(int)((float)point2.X * (32768f / screenWidth))) & 0xFF);
                // Values of 65536 or more keep only their low 16 bits. X = 2048 on a 1024-wide
                // screen gives 65536, and both bytes come out 0.
                bufferW[14] = (byte)((decimal.ToInt32((decimal)(int)((float)point2.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // A fractional product is cut, not rounded: screenHeight 768 and Y = 1 give about
                // 42.67, stored as 42.
                bufferW[15] = (byte)(decimal.ToInt32((decimal)(int)((float)point2.Y * (32768f / screenHeight))) & 0xFF);
                // High byte of slot 2's Y closes the two-touch report at byte 16. Bytes after it
                // are not touched by this branch and keep whatever the buffer held.
                bufferW[16] = (byte)((decimal.ToInt32((decimal)(int)((float)point2.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
            }
            else if (touchCount == 3)
            {
                // Same slot counter as the two-touch branch, now covering slots 1 to 3.
                int found = 0;
                // Scan order decides slot order: the three lowest set indices fill slots 1, 2 and
                // 3 in ascending order.
                for (int k = 0; k <= touchBoolIDFlag.GetUpperBound(0); k++)
                {
                    // As in every branch, cleared flags neither fill a slot nor count.
                    if (touchBoolIDFlag[k])
                    {
                        // Tracing flags at 0, 2 and 5: index 0 fills slot 1 from ePoint1, index 2
                        // fills slot 2 from ePoint3, and index 5 fills slot 3 from ePoint6. The
                        // loop then leaves with found 3.
                        if (k == 0)
                        {
                            // Flag 0, when set, is the first set flag met and fills slot 1 here.
                            if (found == 0)
                            {
                                id1 = 0;
                                // This is the same ePoint1 lookup the one-touch and two-touch
                                // branches use for id 0.
                                point1 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 0;
                                point2 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 0;
                                point3 = ePoint1[ePoint1.Count - 1];
                            }
                        }
                        else if (k == 1)
                        {
                            // Flag 1 fills slot 1 when flag 0 is clear.
                            if (found == 0)
                            {
                                id1 = 1;
                                point1 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 1)
                            {
                                // Flag 1 fills slot 2 when flag 0 is set.
                                id2 = 1;
                                point2 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 1;
                                point3 = ePoint2[ePoint2.Count - 1];
                            }
                        }
                        else if (k == 2)
                        {
                            // Flag 2 opens the report when flags 0 and 1 are both clear.
                            if (found == 0)
                            {
                                id1 = 2;
                                point1 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 1)
                            {
                                // Slot 2 comes from index 2 when exactly one of indices 0 and 1 is
                                // set.
                                id2 = 2;
                                point2 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 2)
                            {
                                // Index 2 fills slot 3 only when indices 0 and 1 were both set and
                                // already stored.
                                id3 = 2;
                                point3 = ePoint3[ePoint3.Count - 1];
                            }
                        }
                        else if (k == 3)
                        {
                            // Index 3 lands in whichever slot found names: slot 1 when nothing
                            // lower was set, up to slot 3 when two lower indices were.
                            if (found == 0)
                            {
                                id1 = 3;
                                point1 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 1)
                            {
                                // Exactly one set flag among indices 0 to 2 leads here. With flags
                                // 1, 3 and 8, for example, id 3 takes slot 2 and id 8 then fills
                                // slot 3.
                                id2 = 3;
                                point2 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 2)
                            {
                                // Flags at 0, 1 and 3 leave id 3 in slot 3 and stop the scan.
                                id3 = 3;
                                point3 = ePoint4[ePoint4.Count - 1];
                            }
                        }
                        else if (k == 4)
                        {
                            // Flag 4 opens the report only when indices 0 to 3 are all clear.
                            if (found == 0)
                            {
                                id1 = 4;
                                point1 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 1)
                            {
                                // Flags at 2, 4 and 7 put id 4 here in slot 2, and id 7 then fills
                                // slot 3.
                                id2 = 4;
                                point2 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 4;
                                // Index 4 lands in slot 3 after two lower set flags, for example
                                // with flags at 1, 3 and 4.
                                point3 = ePoint5[ePoint5.Count - 1];
                            }
                        }
                        else if (k == 5)
                        {
                            // Flag 5 in slot 1 means indices 0 to 4 are all clear.
                            if (found == 0)
                            {
                                id1 = 5;
                                point1 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 5;
                                point2 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 2)
                            {
                                // Flags at 0, 3 and 5 put id 5 here in slot 3.
                                id3 = 5;
                                point3 = ePoint6[ePoint6.Count - 1];
                            }
                        }
                        else if (k == 6)
                        {
                            // Flag 6 in slot 1 means indices 0 to 5 are clear, so only flags 7 to
                            // 9 can still fill slots 2 and 3 from lists.
                            if (found == 0)
                            {
                                id1 = 6;
                                point1 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 6;
                                point2 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 2)
                            {
                                // Slot 3 comes from index 6 when exactly two of indices 0 to 5 are
                                // set.
                                id3 = 6;
                                point3 = ePoint7[ePoint7.Count - 1];
                            }
                        }
                        else if (k == 7)
                        {
                            // With flag 7 in slot 1, only indices 8 and 9 remain to fill the other
                            // two slots from lists.
                            if (found == 0)
                            {
                                id1 = 7;
                                point1 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 7;
                                point2 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 2)
                            {
                                // Flags at 4, 6 and 7 end the scan here with id 7 in slot 3.
                                id3 = 7;
                                point3 = ePoint8[ePoint8.Count - 1];
                            }
                        }
                        else if (k == 8)
                        {
                            // With flag 8 in slot 1, only index 9 can still supply a list point,
                            // for slot 2.
                            if (found == 0)
                            {
                                id1 = 8;
                                point1 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 1)
                            {
                                // Flags at 1 and 8, with no other set flag below index 9, put id 8
                                // here in slot 2.
                                id2 = 8;
                                point2 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 8;
                                // With flag 8 and two lower indices set, this fills the last of
                                // the three slots.
                                point3 = ePoint9[ePoint9.Count - 1];
                            }
                        }
                        else if (k == 9)
                        {
                            if (found == 0)
                            {
                                // When flag 9 is the only set flag, this is the one filled slot,
                                // and slots 2 and 3 go out as id 0 at (0, 0).
                                id1 = 9;
                                point1 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 9;
                                point2 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 9;
                                // Slot 3 from ePoint10 needs two lower set flags. After it, found
                                // becomes 3 and the scan ends.
                                point3 = ePoint10[ePoint10.Count - 1];
                            }
                        }
                        // A set flag at index 10 or above, reached while found is still below 3,
                        // adds to found here without filling a slot.
                        found++;
                    }
                    // Stops once the third slot is filled, so set flags at higher indices are
                    // dropped from this report.
                    if (found == 3)
                    {
                        // This break leaves only the for loop. Control goes on to the header
                        // writes and then to WriteFile.
                        break;
                    }
                }
                // An empty flag array makes GetUpperBound(0) return -1, so the scan above never
                // runs. This header then still precedes three records of id 0 at (0, 0).
                bufferW[1] = 1;
                // Byte 2 is the same 2 written by every branch.
                bufferW[2] = 2;
                // Byte 3 stays 0 here too.
                bufferW[3] = 0;
                // Byte 4 holds 3 for the three records that follow.
                bufferW[4] = 3;
                // Record 1 again spans bytes 5 to 10, with the constant 7 in its second byte.
                bufferW[5] = id1;
                // This is record 1's constant 7, the same as in the one-touch and two-touch
                // reports.
                bufferW[6] = 7;
                // With screenWidth 4096 the factor is 8, so X = 4095 gives 32760 = 0x7FF8 and a
                // low byte of 0xF8.
                bufferW[7] = (byte)(decimal.ToInt32((decimal)(int)((float)point1.X * (32768f / screenWidth))) & 0xFF);
                // High byte 0x7F for 32760, just below the 0x80 that a full-width X would give.
                bufferW[8] = (byte)((decimal.ToInt32((decimal)(int)((float)point1.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 256 the factor is 128, so Y = 1 already gives 128 = 0x0080 and
                // a low byte of 0x80.
                bufferW[9] = (byte)(decimal.ToInt32((decimal)(int)((float)point1.Y * (32768f / screenHeight))) & 0xFF);
                // High byte 0 for 128, since that value fits in one byte.
                bufferW[10] = (byte)((decimal.ToInt32((decimal)(int)((float)point1.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 2 covers bytes 11 to 16, that is 5 + 6 × 1.
                bufferW[11] = id2;
                // Record 2's constant 7 sits at byte 12.
                bufferW[12] = 7;
                // With screenWidth 1024, X = 1023 gives 32736 = 0x7FE0 and a low byte of 0xE0.
                bufferW[13] = (byte)(decimal.ToInt32((decimal)(int)((float)point2.X * (32768f / screenWidth))) & 0xFF);
                // High byte 0x7F for 32736.
                bufferW[14] = (byte)((decimal.ToInt32((decimal)(int)((float)point2.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // Slot 2's Y is read from the same newest point as its X, so both axes of a record
                // always come from one list entry.
                bufferW[15] = (byte)(decimal.ToInt32((decimal)(int)((float)point2.Y * (32768f / screenHeight))) & 0xFF);
                // With screenHeight 720, Y = 100 gives about 4551.11, cut to 4551 = 0x11C7. So
                // this high byte is 0x11 and the byte before it 0xC7.
                bufferW[16] = (byte)((decimal.ToInt32((decimal)(int)((float)point2.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 3 covers bytes 17 to 22, that is 5 + 6 × 2, the last record the
                // three-touch branch writes.
                bufferW[17] = id3;
                // Byte 18 gets the same constant 7 as bytes 6 and 12.
                bufferW[18] = 7;
                // With screenWidth 512 the factor is 64, so X = 100 gives 6400 = 0x1900 and a low
                // byte of 0.
                bufferW[19] = (byte)(decimal.ToInt32((decimal)(int)((float)point3.X * (32768f / screenWidth))) & 0xFF);
                // High byte 0x19 for 6400.
                bufferW[20] = (byte)((decimal.ToInt32((decimal)(int)((float)point3.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 512, Y = 511 gives 32704 = 0x7FC0 and a low byte of 0xC0.
                bufferW[21] = (byte)(decimal.ToInt32((decimal)(int)((float)point3.Y * (32768f / screenHeight))) & 0xFF);
                // High byte 0x7F; the three-touch report ends at byte 22.
                bufferW[22] = (byte)((decimal.ToInt32((decimal)(int)((float)point3.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
            }
            else if (touchCount == 4)
            {
                // Slots 1 to 4. found takes values 0 to 3 inside the index blocks, because the
                // exit below fires at 4 before another index is examined.
                int found = 0;
                // The loop variable is named l here; it plays the same role as i, j and k in the
                // earlier branches.
                for (int l = 0; l <= touchBoolIDFlag.GetUpperBound(0); l++)
                {
                    // A null flag array throws at GetUpperBound in the loop header, so this test
                    // is never reached in that case.
                    if (touchBoolIDFlag[l])
                    {
                        // Tracing flags at 2, 3, 6 and 9: slots 1 to 4 take ids 2, 3, 6 and 9 from
                        // ePoint3, ePoint4, ePoint7 and ePoint10.
                        if (l == 0)
                        {
                            // A set flag 0 fills slot 1 in this branch as in the others.
                            if (found == 0)
                            {
                                id1 = 0;
                                point1 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 0;
                                point2 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 0;
                                point3 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 0;
                                point4 = ePoint1[ePoint1.Count - 1];
                            }
                        }
                        else if (l == 1)
                        {
                            // Flag 1 fills slot 1 when flag 0 is clear and slot 2 when it is set.
                            if (found == 0)
                            {
                                id1 = 1;
                                point1 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 1;
                                point2 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 1;
                                point3 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 1;
                                point4 = ePoint2[ePoint2.Count - 1];
                            }
                        }
                        else if (l == 2)
                        {
                            // Flag 2's slot is one more than the number of set flags among indices
                            // 0 and 1, so it ranges from slot 1 to slot 3.
                            if (found == 0)
                            {
                                id1 = 2;
                                point1 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 2;
                                point2 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 2;
                                point3 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 2;
                                point4 = ePoint3[ePoint3.Count - 1];
                            }
                        }
                        else if (l == 3)
                        {
                            // Flag 3's slot is one more than the number of set flags among indices
                            // 0 to 2.
                            if (found == 0)
                            {
                                id1 = 3;
                                point1 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 3;
                                point2 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 3;
                                point3 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 3;
                                // Index 3 reaches slot 4 only when indices 0, 1 and 2 were all
                                // set, so four adjacent flags from 0 fill the slots in index
                                // order.
                                point4 = ePoint4[ePoint4.Count - 1];
                            }
                        }
                        else if (l == 4)
                        {
                            // Flag 4 lands in slot 1 to 4 depending on how many of indices 0 to 3
                            // are set. With all four of those set, the scan has already stopped
                            // before index 4.
                            if (found == 0)
                            {
                                id1 = 4;
                                point1 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 4;
                                // Flags at 1, 4, 5 and 9 put id 4 here in slot 2, then id 5 in
                                // slot 3 and id 9 in slot 4.
                                point2 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 4;
                                point3 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 4;
                                // Slot 4 from index 4 needs exactly three of indices 0 to 3 set.
                                point4 = ePoint5[ePoint5.Count - 1];
                            }
                        }
                        else if (l == 5)
                        {
                            if (found == 0)
                            {
                                id1 = 5;
                                point1 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 5;
                                point2 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 5;
                                // Flags at 0, 2, 5 and 8 put id 5 here in slot 3 and id 8 in slot
                                // 4.
                                point3 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 5;
                                point4 = ePoint6[ePoint6.Count - 1];
                            }
                        }
                        else if (l == 6)
                        {
                            // Flag 6 fills slot 1 only when indices 0 to 5 are clear. Slots 2 to 4
                            // can then come only from indices 7 to 9.
                            if (found == 0)
                            {
                                id1 = 6;
                                point1 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 6;
                                point2 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 6;
                                point3 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 6;
                                // Flags at 1, 3, 4 and 6 finish the scan here with id 6 in slot 4.
                                point4 = ePoint7[ePoint7.Count - 1];
                            }
                        }
                        else if (l == 7)
                        {
                            if (found == 0)
                            {
                                id1 = 7;
                                point1 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 7;
                                point2 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 7;
                                point3 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 7;
                                // Flags at 0, 5, 6 and 7 end with id 7 in slot 4.
                                point4 = ePoint8[ePoint8.Count - 1];
                            }
                        }
                        else if (l == 8)
                        {
                            if (found == 0)
                            {
                                id1 = 8;
                                point1 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 8;
                                point2 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 8;
                                // Flags at 6, 7 and 8 put id 8 here in slot 3, and a set flag 9
                                // would then take slot 4.
                                point3 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 8;
                                point4 = ePoint9[ePoint9.Count - 1];
                            }
                        }
                        else if (l == 9)
                        {
                            // Flag 9 taking slot 1 means it is the only set flag below index 10,
                            // so slots 2 to 4 go out as id 0 at (0, 0).
                            if (found == 0)
                            {
                                id1 = 9;
                                point1 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 9;
                                point2 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 9;
                                point3 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 9;
                                // Index 9 ends the part of the scan backed by lists. After slot 4
                                // is filled from ePoint10, found reaches 4 and the loop stops.
                                point4 = ePoint10[ePoint10.Count - 1];
                            }
                        }
                        // If fewer than four set flags exist, the loop runs to the end of the
                        // array and the remaining slots keep id 0 and (0, 0).
                        found++;
                    }
                    // With more than four set flags, only the four lowest indices are reported.
                    if (found == 4)
                    {
                        break;
                    }
                }
                // With touchCount 4 but only flags 2 and 5 set, the loop runs to the end of the
                // array. This header still announces four records, and the last two hold id 0 at
                // (0, 0).
                bufferW[1] = 1;
                // Byte 2 again holds 2.
                bufferW[2] = 2;
                // Byte 3 is 0 as in every branch.
                bufferW[3] = 0;
                // Byte 4 holds 4 for the four records that follow.
                bufferW[4] = 4;
                // Record 1 covers bytes 5 to 10 with the lowest set index as its id.
                bufferW[5] = id1;
                // This is record 1's constant 7 at byte 6.
                bufferW[6] = 7;
                // With screenWidth 1024, X = 300 gives 9600 = 0x2580 and a low byte of 0x80.
                bufferW[7] = (byte)(decimal.ToInt32((decimal)(int)((float)point1.X * (32768f / screenWidth))) & 0xFF);
                // High byte 0x25 for 9600.
                bufferW[8] = (byte)((decimal.ToInt32((decimal)(int)((float)point1.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 2048 the factor is 16, so Y = 1200 gives 19200 = 0x4B00 and a
                // low byte of 0.
                bufferW[9] = (byte)(decimal.ToInt32((decimal)(int)((float)point1.Y * (32768f / screenHeight))) & 0xFF);
                // High byte 0x4B for 19200.
                bufferW[10] = (byte)((decimal.ToInt32((decimal)(int)((float)point1.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 2 covers bytes 11 to 16.
                bufferW[11] = id2;
                // Record 2's constant 7 sits at byte 12.
                bufferW[12] = 7;
                // With screenWidth 1024, X = 64 gives 2048 = 0x0800, so this low byte is 0 and the
                // next one 0x08.
                bufferW[13] = (byte)(decimal.ToInt32((decimal)(int)((float)point2.X * (32768f / screenWidth))) & 0xFF);
                // With screenWidth 1600, X = 1599 gives about 32747.52, truncated to 32747 =
                // 0x7FEB, so this high byte is 0x7F.
                bufferW[14] = (byte)((decimal.ToInt32((decimal)(int)((float)point2.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 600, Y = 10 gives about 546.13, truncated to 546 = 0x0222, so
                // this low byte is 0x22.
                bufferW[15] = (byte)(decimal.ToInt32((decimal)(int)((float)point2.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of 546 is 0x02.
                bufferW[16] = (byte)((decimal.ToInt32((decimal)(int)((float)point2.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 3 covers bytes 17 to 22.
                bufferW[17] = id3;
                // Record 3's constant 7 sits at byte 18.
                bufferW[18] = 7;
                // With screenWidth 2048, X = 100 gives 1600 = 0x0640, so this low byte is 0x40 and
                // the next one 0x06.
                bufferW[19] = (byte)(decimal.ToInt32((decimal)(int)((float)point3.X * (32768f / screenWidth))) & 0xFF);
                // With screenWidth 1024, X = 8 gives 256 = 0x0100, the smallest value with a
                // nonzero high byte. This byte is then 0x01.
                bufferW[20] = (byte)((decimal.ToInt32((decimal)(int)((float)point3.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 1080, Y = 100 gives about 3034.07, truncated to 3034 = 0x0BDA,
                // so this low byte is 0xDA.
                bufferW[21] = (byte)(decimal.ToInt32((decimal)(int)((float)point3.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of 3034 is 0x0B.
                bufferW[22] = (byte)((decimal.ToInt32((decimal)(int)((float)point3.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 4 covers bytes 23 to 28, that is 5 + 6 × 3.
                bufferW[23] = id4;
                // Record 4's constant 7 sits at byte 24.
                bufferW[24] = 7;
                // With screenWidth 2048, X = 2 gives 32 = 0x20, so this low byte is 0x20.
                bufferW[25] = (byte)(decimal.ToInt32((decimal)(int)((float)point4.X * (32768f / screenWidth))) & 0xFF);
                // High byte 0 for 32; small coordinates leave the high byte empty.
                bufferW[26] = (byte)((decimal.ToInt32((decimal)(int)((float)point4.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 1024, Y = 3 gives 96 = 0x60.
                bufferW[27] = (byte)(decimal.ToInt32((decimal)(int)((float)point4.Y * (32768f / screenHeight))) & 0xFF);
                // High byte of slot 4's Y closes the four-touch report at byte 28.
                bufferW[28] = (byte)((decimal.ToInt32((decimal)(int)((float)point4.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
            }
            else if (touchCount == 5)
            {
                // Slots 1 to 5; found stays between 0 and 4 inside the index blocks.
                int found = 0;
                // The loop variable is named m here and scans the whole flag array like the other
                // branches.
                for (int m = 0; m <= touchBoolIDFlag.GetUpperBound(0); m++)
                {
                    // An empty flag array skips this loop entirely, and all five records below go
                    // out as id 0 at (0, 0).
                    if (touchBoolIDFlag[m])
                    {
                        // Tracing flags at 0 to 6 all set: slots 1 to 5 take ids 0 to 4 from
                        // ePoint1 to ePoint5. The loop leaves after index 4 with found 5, so
                        // indices 5 and 6 are never reported.
                        if (m == 0)
                        {
                            if (found == 0)
                            {
                                id1 = 0;
                                point1 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 0;
                                point2 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 0;
                                point3 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 0;
                                point4 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 0;
                                point5 = ePoint1[ePoint1.Count - 1];
                            }
                        }
                        else if (m == 1)
                        {
                            // Flag 1 takes slot 1 or slot 2, depending on whether flag 0 is set.
                            if (found == 0)
                            {
                                id1 = 1;
                                point1 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 1;
                                point2 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 1;
                                point3 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 1;
                                point4 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 1;
                                point5 = ePoint2[ePoint2.Count - 1];
                            }
                        }
                        else if (m == 2)
                        {
                            // Flag 2 takes slot 1, 2 or 3: one past the number of set flags at
                            // indices 0 and 1.
                            if (found == 0)
                            {
                                id1 = 2;
                                point1 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 2;
                                point2 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 2;
                                point3 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 2;
                                point4 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 2;
                                point5 = ePoint3[ePoint3.Count - 1];
                            }
                        }
                        else if (m == 3)
                        {
                            // Flag 3 takes a slot from 1 to 4: one past the number of set flags
                            // among indices 0 to 2.
                            if (found == 0)
                            {
                                id1 = 3;
                                point1 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 3;
                                point2 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 3;
                                point3 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 3;
                                point4 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 3;
                                point5 = ePoint4[ePoint4.Count - 1];
                            }
                        }
                        else if (m == 4)
                        {
                            // Flag 4's slot is one past the number of set flags among indices 0 to
                            // 3, so any of the five slots is possible.
                            if (found == 0)
                            {
                                id1 = 4;
                                point1 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 4;
                                // Flags at 3, 4, 6, 8 and 9 put id 4 here in slot 2.
                                point2 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 4;
                                point3 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 4;
                                point4 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 4;
                                // Index 4 reaches slot 5 only when indices 0 to 3 are all set.
                                point5 = ePoint5[ePoint5.Count - 1];
                            }
                        }
                        else if (m == 5)
                        {
                            // Flag 5 can reach any of slots 1 to 5, depending on how many lower
                            // flags are set.
                            if (found == 0)
                            {
                                id1 = 5;
                                point1 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 5;
                                point2 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 5;
                                // Flags at 0, 2, 5, 7 and 9 put id 5 here in slot 3, then id 7 in
                                // slot 4 and id 9 in slot 5.
                                point3 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 5;
                                point4 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 5;
                                point5 = ePoint6[ePoint6.Count - 1];
                            }
                        }
                        else if (m == 6)
                        {
                            if (found == 0)
                            {
                                id1 = 6;
                                point1 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 6;
                                point2 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 6;
                                point3 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 6;
                                // Flags at 1, 2, 3, 6 and 8 put id 6 here in slot 4 and id 8 in
                                // slot 5.
                                point4 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 6;
                                point5 = ePoint7[ePoint7.Count - 1];
                            }
                        }
                        else if (m == 7)
                        {
                            if (found == 0)
                            {
                                id1 = 7;
                                point1 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 7;
                                point2 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 7;
                                point3 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 7;
                                point4 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 7;
                                // Flags at 0, 1, 2, 3 and 7 close the scan here with id 7 in slot
                                // 5.
                                point5 = ePoint8[ePoint8.Count - 1];
                            }
                        }
                        else if (m == 8)
                        {
                            // With flag 8 in slot 1, only index 9 can still supply a list point
                            // for slots 2 to 5.
                            if (found == 0)
                            {
                                id1 = 8;
                                point1 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 8;
                                point2 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 8;
                                point3 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 8;
                                point4 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 8;
                                // Flags at 0, 2, 4, 6 and 8 give ids 0, 2, 4, 6 and 8, with id 8
                                // here in slot 5.
                                point5 = ePoint9[ePoint9.Count - 1];
                            }
                        }
                        else if (m == 9)
                        {
                            if (found == 0)
                            {
                                id1 = 9;
                                point1 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 9;
                                point2 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 9;
                                point3 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 9;
                                point4 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 9;
                                // Slot 5 from ePoint10 follows four lower set flags, for example
                                // at 1, 2, 6 and 7.
                                point5 = ePoint10[ePoint10.Count - 1];
                            }
                        }
                        // Counting happens once per set flag, whether or not that flag's index had
                        // a list to read.
                        found++;
                    }
                    // Fires right after the fifth set flag, so the report holds the five lowest
                    // set indices.
                    if (found == 5)
                    {
                        break;
                    }
                }
                // Five set flags, all below index 10, fill all five slots from lists before this
                // header is written, whatever their positions.
                bufferW[1] = 1;
                // Byte 2 holds 2 in the five-touch report as well.
                bufferW[2] = 2;
                // Byte 3 is 0 here as everywhere.
                bufferW[3] = 0;
                // Byte 4 holds 5 for the five records that follow.
                bufferW[4] = 5;
                // Record 1 starts at byte 5 in the five-touch report as in the smaller ones. Only
                // byte 4 and the number of records differ.
                bufferW[5] = id1;
                // This is record 1's constant 7.
                bufferW[6] = 7;
                // With screenWidth 256 the factor is 128, so X = 255 gives 32640 = 0x7F80 and a
                // low byte of 0x80.
                bufferW[7] = (byte)(decimal.ToInt32((decimal)(int)((float)point1.X * (32768f / screenWidth))) & 0xFF);
                // High byte 0x7F for 32640.
                bufferW[8] = (byte)((decimal.ToInt32((decimal)(int)((float)point1.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 4096 the factor is 8, so Y = 1000 gives 8000 = 0x1F40 and a
                // low byte of 0x40.
                bufferW[9] = (byte)(decimal.ToInt32((decimal)(int)((float)point1.Y * (32768f / screenHeight))) & 0xFF);
                // High byte 0x1F for 8000.
                bufferW[10] = (byte)((decimal.ToInt32((decimal)(int)((float)point1.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 2 covers bytes 11 to 16.
                bufferW[11] = id2;
                // Record 2's constant 7 sits at byte 12.
                bufferW[12] = 7;
                // With screenWidth 1024, X = 1000 gives 32000 = 0x7D00, so this low byte is 0 and
                // the next one 0x7D.
                bufferW[13] = (byte)(decimal.ToInt32((decimal)(int)((float)point2.X * (32768f / screenWidth))) & 0xFF);
                // With screenWidth 3840, X = 1000 gives about 8533.33, truncated to 8533 = 0x2155,
                // so this high byte is 0x21.
                bufferW[14] = (byte)((decimal.ToInt32((decimal)(int)((float)point2.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 1440, Y = 1000 gives about 22755.56, truncated to 22755 =
                // 0x58E3, so this low byte is 0xE3.
                bufferW[15] = (byte)(decimal.ToInt32((decimal)(int)((float)point2.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of 22755 is 0x58.
                bufferW[16] = (byte)((decimal.ToInt32((decimal)(int)((float)point2.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 3 covers bytes 17 to 22.
                bufferW[17] = id3;
                // Record 3's constant 7 sits at byte 18.
                bufferW[18] = 7;
                // With screenWidth 1366, X = 10 gives about 239.88, truncated to 239 = 0xEF, so
                // this low byte is 0xEF.
                bufferW[19] = (byte)(decimal.ToInt32((decimal)(int)((float)point3.X * (32768f / screenWidth))) & 0xFF);
                // The high byte of slot 3's X is 0 for 239, since that value fits in one byte.
                bufferW[20] = (byte)((decimal.ToInt32((decimal)(int)((float)point3.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 2048, Y = 5 gives 80 = 0x50, so this low byte is 0x50 and the
                // high byte 0.
                bufferW[21] = (byte)(decimal.ToInt32((decimal)(int)((float)point3.Y * (32768f / screenHeight))) & 0xFF);
                // With screenHeight 512, Y = 4 gives 256 = 0x0100, so this byte becomes 0x01 while
                // the byte before it is 0.
                bufferW[22] = (byte)((decimal.ToInt32((decimal)(int)((float)point3.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 4 covers bytes 23 to 28.
                bufferW[23] = id4;
                // Record 4's constant 7 sits at byte 24.
                bufferW[24] = 7;
                // With screenWidth 2048, X = -3 gives -48, whose low byte is 0xD0.
                bufferW[25] = (byte)(decimal.ToInt32((decimal)(int)((float)point4.X * (32768f / screenWidth))) & 0xFF);
                // The high byte of -48 is 0xFF, since the mask keeps bits 8 to 15 of the
                // two's-complement value 0xFFD0.
                bufferW[26] = (byte)((decimal.ToInt32((decimal)(int)((float)point4.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 2160, Y = 2000 gives about 30340.74, truncated to 30340 =
                // 0x7684, so this low byte is 0x84.
                bufferW[27] = (byte)(decimal.ToInt32((decimal)(int)((float)point4.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of 30340 is 0x76.
                bufferW[28] = (byte)((decimal.ToInt32((decimal)(int)((float)point4.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 5 covers bytes 29 to 34, that is 5 + 6 × 4.
                bufferW[29] = id5;
                // Record 5's constant 7 sits at byte 30.
                bufferW[30] = 7;
                // Point.X is an int converted to float before scaling. The conversion is exact for
                // magnitudes below 16777216, far above any screen coordinate.
                bufferW[31] = (byte)(decimal.ToInt32((decimal)(int)((float)point5.X * (32768f / screenWidth))) & 0xFF);
                // With screenWidth 800, X = 799 gives about 32727.04, truncated to 32727 = 0x7FD7.
                // So this high byte is 0x7F and the low byte before it 0xD7.
                bufferW[32] = (byte)((decimal.ToInt32((decimal)(int)((float)point5.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 1024, Y = 1024 gives exactly 32768 = 0x8000, so this low byte
                // is 0.
                bufferW[33] = (byte)(decimal.ToInt32((decimal)(int)((float)point5.Y * (32768f / screenHeight))) & 0xFF);
                // High byte 0x80 for 32768; the five-touch report ends at byte 34.
                bufferW[34] = (byte)((decimal.ToInt32((decimal)(int)((float)point5.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
            }
            else if (touchCount == 6)
            {
                // Slots 1 to 6; found stays between 0 and 5 inside the index blocks.
                int found = 0;
                // The loop variable is named n here; the scan is otherwise the same as in the
                // other branches.
                for (int n = 0; n <= touchBoolIDFlag.GetUpperBound(0); n++)
                {
                    // This is the same flag test as in every branch. The flag values are read here
                    // but never changed.
                    if (touchBoolIDFlag[n])
                    {
                        // Tracing flags at 1, 2, 4, 5, 7 and 8: slots 1 to 6 take those ids from
                        // ePoint2, ePoint3, ePoint5, ePoint6, ePoint8 and ePoint9. found reaches 6
                        // after index 8, so index 9 is not examined.
                        if (n == 0)
                        {
                            if (found == 0)
                            {
                                id1 = 0;
                                point1 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 0;
                                point2 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 0;
                                point3 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 0;
                                point4 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 0;
                                point5 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 0;
                                point6 = ePoint1[ePoint1.Count - 1];
                            }
                        }
                        else if (n == 1)
                        {
                            // Flag 1's slot is 1 or 2: one past the number of set flags at index
                            // 0.
                            if (found == 0)
                            {
                                id1 = 1;
                                point1 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 1;
                                point2 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 1;
                                point3 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 1;
                                point4 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 1;
                                point5 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 1;
                                point6 = ePoint2[ePoint2.Count - 1];
                            }
                        }
                        else if (n == 2)
                        {
                            // Flag 2's slot is one past the number of set flags among indices 0
                            // and 1.
                            if (found == 0)
                            {
                                id1 = 2;
                                point1 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 2;
                                point2 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 2;
                                point3 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 2;
                                point4 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 2;
                                point5 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 2;
                                point6 = ePoint3[ePoint3.Count - 1];
                            }
                        }
                        else if (n == 3)
                        {
                            // Flag 3 fills slot 1 to 4, depending on how many of indices 0 to 2
                            // are set.
                            if (found == 0)
                            {
                                id1 = 3;
                                point1 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 3;
                                point2 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 3;
                                point3 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 3;
                                point4 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 3;
                                point5 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 3;
                                point6 = ePoint4[ePoint4.Count - 1];
                            }
                        }
                        else if (n == 4)
                        {
                            // Flag 4 fills slot 1 to 5, depending on how many of indices 0 to 3
                            // are set.
                            if (found == 0)
                            {
                                id1 = 4;
                                point1 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 4;
                                point2 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 4;
                                point3 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 4;
                                point4 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 4;
                                point5 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 4;
                                point6 = ePoint5[ePoint5.Count - 1];
                            }
                        }
                        else if (n == 5)
                        {
                            // Flag 5 can take any of slots 1 to 6.
                            if (found == 0)
                            {
                                id1 = 5;
                                point1 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 5;
                                point2 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 5;
                                // Flags at 0, 1, 5, 6, 7 and 9 put id 5 here in slot 3.
                                point3 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 5;
                                point4 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 5;
                                point5 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 5;
                                // Index 5 fills slot 6 only when indices 0 to 4 are all set.
                                point6 = ePoint6[ePoint6.Count - 1];
                            }
                        }
                        else if (n == 6)
                        {
                            if (found == 0)
                            {
                                id1 = 6;
                                point1 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 6;
                                point2 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 6;
                                point3 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 6;
                                // Flags at 0, 2, 3, 6, 8 and 9 put id 6 here in slot 4.
                                point4 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 6;
                                point5 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 6;
                                point6 = ePoint7[ePoint7.Count - 1];
                            }
                        }
                        else if (n == 7)
                        {
                            // Flag 7 in slot 1 leaves only indices 8 and 9 to fill from lists, so
                            // slots 4 to 6 then stay at id 0 and (0, 0).
                            if (found == 0)
                            {
                                id1 = 7;
                                point1 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 7;
                                point2 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 7;
                                point3 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 7;
                                point4 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 7;
                                // Flags at 1, 2, 3, 4, 7 and 9 put id 7 here in slot 5 and id 9 in
                                // slot 6.
                                point5 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 7;
                                point6 = ePoint8[ePoint8.Count - 1];
                            }
                        }
                        else if (n == 8)
                        {
                            if (found == 0)
                            {
                                id1 = 8;
                                point1 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 8;
                                point2 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 8;
                                point3 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 8;
                                point4 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 8;
                                point5 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 8;
                                // Flags at 0, 2, 3, 5, 6 and 8 end the scan here with id 8 in slot
                                // 6.
                                point6 = ePoint9[ePoint9.Count - 1];
                            }
                        }
                        else if (n == 9)
                        {
                            if (found == 0)
                            {
                                id1 = 9;
                                point1 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 9;
                                point2 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 9;
                                // Flags set only at 4, 7 and 9 put id 9 here in slot 3. Slots 4 to
                                // 6 stay at id 0 and (0, 0), and the loop runs to the end of the
                                // array.
                                point3 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 9;
                                point4 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 9;
                                point5 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 9;
                                // Slot 6 from ePoint10 comes after five lower set flags.
                                point6 = ePoint10[ePoint10.Count - 1];
                            }
                        }
                        // Incremented after the assignment, so the slot chosen above and the count
                        // stay one apart.
                        found++;
                    }
                    // Checked before the next index, so found never reaches 6 inside an index
                    // block.
                    if (found == 6)
                    {
                        // Leaving here ends the scan early. Later set flags could not fill a slot
                        // anyway, because the index blocks test found only from 0 to 5.
                        break;
                    }
                }
                // Like every header, this follows the scan, so the six-touch report needs bufferW
                // to hold at least 41 elements, for indices 0 to 40.
                bufferW[1] = 1;
                // Byte 2 holds 2 as before.
                bufferW[2] = 2;
                // Byte 3 holds 0 as before.
                bufferW[3] = 0;
                // Byte 4 holds 6 for the six records that follow.
                bufferW[4] = 6;
                // Record 1's id at byte 5 is the lowest set index the scan found.
                bufferW[5] = id1;
                // This is record 1's constant 7.
                bufferW[6] = 7;
                // With screenWidth 2048, X = 640 gives 10240 = 0x2800 and a low byte of 0.
                bufferW[7] = (byte)(decimal.ToInt32((decimal)(int)((float)point1.X * (32768f / screenWidth))) & 0xFF);
                // High byte 0x28 for 10240.
                bufferW[8] = (byte)((decimal.ToInt32((decimal)(int)((float)point1.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 512, Y = 37 gives 2368 = 0x0940 and a low byte of 0x40.
                bufferW[9] = (byte)(decimal.ToInt32((decimal)(int)((float)point1.Y * (32768f / screenHeight))) & 0xFF);
                // High byte 0x09 for 2368.
                bufferW[10] = (byte)((decimal.ToInt32((decimal)(int)((float)point1.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 2 covers bytes 11 to 16.
                bufferW[11] = id2;
                // This is record 2's constant 7.
                bufferW[12] = 7;
                // With screenWidth 1920 the factor is about 17.07, so X = 1 becomes 17 = 0x11
                // after truncation, and this low byte is 0x11.
                bufferW[13] = (byte)(decimal.ToInt32((decimal)(int)((float)point2.X * (32768f / screenWidth))) & 0xFF);
                // With screenWidth 1920, X = 100 gives about 1706.67, truncated to 1706 = 0x06AA,
                // so this high byte is 0x06.
                bufferW[14] = (byte)((decimal.ToInt32((decimal)(int)((float)point2.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 720, Y = 1 gives about 45.51, truncated to 45 = 0x2D.
                bufferW[15] = (byte)(decimal.ToInt32((decimal)(int)((float)point2.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of 45 is 0.
                bufferW[16] = (byte)((decimal.ToInt32((decimal)(int)((float)point2.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 3 covers bytes 17 to 22.
                bufferW[17] = id3;
                // This is record 3's constant 7.
                bufferW[18] = 7;
                // With screenWidth 1280, X = 3 gives 76.8, truncated to 76 = 0x4C.
                bufferW[19] = (byte)(decimal.ToInt32((decimal)(int)((float)point3.X * (32768f / screenWidth))) & 0xFF);
                // The high byte of 76 is 0.
                bufferW[20] = (byte)((decimal.ToInt32((decimal)(int)((float)point3.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 1200, Y = 1199 gives about 32740.69, truncated to 32740 =
                // 0x7FE4, so this low byte is 0xE4.
                bufferW[21] = (byte)(decimal.ToInt32((decimal)(int)((float)point3.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of 32740 is 0x7F.
                bufferW[22] = (byte)((decimal.ToInt32((decimal)(int)((float)point3.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 4 covers bytes 23 to 28.
                bufferW[23] = id4;
                // This is record 4's constant 7 at byte 24.
                bufferW[24] = 7;
                // With screenWidth 1920, X = 1919 gives about 32750.93, truncated to 32750 =
                // 0x7FEE, so this low byte is 0xEE and the next one 0x7F.
                bufferW[25] = (byte)(decimal.ToInt32((decimal)(int)((float)point4.X * (32768f / screenWidth))) & 0xFF);
                // With screenWidth 2560, X = 2559 gives 32755.2, truncated to 32755 = 0x7FF3, so
                // this high byte is 0x7F.
                bufferW[26] = (byte)((decimal.ToInt32((decimal)(int)((float)point4.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 480, Y = 1 gives about 68.27, truncated to 68 = 0x44.
                bufferW[27] = (byte)(decimal.ToInt32((decimal)(int)((float)point4.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of 68 is 0.
                bufferW[28] = (byte)((decimal.ToInt32((decimal)(int)((float)point4.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 5 covers bytes 29 to 34.
                bufferW[29] = id5;
                // This is record 5's constant 7.
                bufferW[30] = 7;
                // With screenWidth 640, X = 1 gives 51.2, truncated to 51 = 0x33.
                bufferW[31] = (byte)(decimal.ToInt32((decimal)(int)((float)point5.X * (32768f / screenWidth))) & 0xFF);
                // The high byte of 51 is 0.
                bufferW[32] = (byte)((decimal.ToInt32((decimal)(int)((float)point5.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 1080, Y = 1079 gives about 32737.66, truncated to 32737 =
                // 0x7FE1, so this low byte is 0xE1.
                bufferW[33] = (byte)(decimal.ToInt32((decimal)(int)((float)point5.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of 32737 is 0x7F.
                bufferW[34] = (byte)((decimal.ToInt32((decimal)(int)((float)point5.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 6 covers bytes 35 to 40, that is 5 + 6 × 5.
                bufferW[35] = id6;
                // Record 6's constant 7 sits at byte 36.
                bufferW[36] = 7;
                // With screenWidth 1280 the factor is 25.6, so X = 1 becomes 25 after truncation
                // and X = 5 becomes 128 = 0x80.
                bufferW[37] = (byte)(decimal.ToInt32((decimal)(int)((float)point6.X * (32768f / screenWidth))) & 0xFF);
                // High byte 0 for both 25 and 128.
                bufferW[38] = (byte)((decimal.ToInt32((decimal)(int)((float)point6.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // Slot 6's Y comes from the same newest point of its list as its X.
                bufferW[39] = (byte)(decimal.ToInt32((decimal)(int)((float)point6.Y * (32768f / screenHeight))) & 0xFF);
                // High byte of slot 6's Y closes the six-touch report at byte 40.
                bufferW[40] = (byte)((decimal.ToInt32((decimal)(int)((float)point6.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
            }
            else if (touchCount == 7)
            {
                // Slots 1 to 7; found stays between 0 and 6 inside the index blocks.
                int found = 0;
                // This i is scoped to its own loop, so it does not clash with the one-touch
                // branch's i.
                for (int i = 0; i <= touchBoolIDFlag.GetUpperBound(0); i++)
                {
                    // Flags past index 9 still pass this test and are counted below, but they
                    // match none of the index blocks.
                    if (touchBoolIDFlag[i])
                    {
                        // Tracing flags at 3 to 9: slots 1 to 7 take ids 3 to 9 from ePoint4 to
                        // ePoint10, and index 9 fills the seventh slot.
                        if (i == 0)
                        {
                            // A set flag 0 fills slot 1 here.
                            if (found == 0)
                            {
                                id1 = 0;
                                point1 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 0;
                                point2 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 0;
                                point3 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 0;
                                point4 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 0;
                                point5 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 0;
                                point6 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 0;
                                point7 = ePoint1[ePoint1.Count - 1];
                            }
                        }
                        else if (i == 1)
                        {
                            // Flag 1 fills slot 1 or 2, depending on flag 0.
                            if (found == 0)
                            {
                                id1 = 1;
                                point1 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 1;
                                point2 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 1;
                                point3 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 1;
                                point4 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 1;
                                point5 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 1;
                                point6 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 1;
                                point7 = ePoint2[ePoint2.Count - 1];
                            }
                        }
                        else if (i == 2)
                        {
                            // Flag 2 fills slot 1 to 3, depending on flags 0 and 1.
                            if (found == 0)
                            {
                                id1 = 2;
                                point1 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 2;
                                point2 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 2;
                                point3 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 2;
                                point4 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 2;
                                point5 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 2;
                                point6 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 2;
                                point7 = ePoint3[ePoint3.Count - 1];
                            }
                        }
                        else if (i == 3)
                        {
                            // Flag 3 fills slot 1 to 4, depending on how many of indices 0 to 2
                            // are set.
                            if (found == 0)
                            {
                                id1 = 3;
                                point1 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 3;
                                point2 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 3;
                                point3 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 3;
                                point4 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 3;
                                point5 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 3;
                                point6 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 3;
                                point7 = ePoint4[ePoint4.Count - 1];
                            }
                        }
                        else if (i == 4)
                        {
                            // Flag 4 fills slot 1 to 5, depending on how many of indices 0 to 3
                            // are set.
                            if (found == 0)
                            {
                                id1 = 4;
                                point1 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 4;
                                point2 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 4;
                                point3 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 4;
                                point4 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 4;
                                point5 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 4;
                                point6 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 4;
                                point7 = ePoint5[ePoint5.Count - 1];
                            }
                        }
                        else if (i == 5)
                        {
                            // Flag 5 fills slot 1 to 6, depending on how many of indices 0 to 4
                            // are set.
                            if (found == 0)
                            {
                                id1 = 5;
                                point1 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 5;
                                // Flags at 3, 5, 6, 7, 8 and 9, with none else below 10, put id 5
                                // here in slot 2. They give only six list-backed slots, so slot 7
                                // stays at id 0 and (0, 0).
                                point2 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 5;
                                point3 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 5;
                                point4 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 5;
                                point5 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 5;
                                point6 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 5;
                                point7 = ePoint6[ePoint6.Count - 1];
                            }
                        }
                        else if (i == 6)
                        {
                            // Flag 6 can take any of slots 1 to 7.
                            if (found == 0)
                            {
                                id1 = 6;
                                point1 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 6;
                                point2 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 6;
                                // Flags at 0, 4, 6, 7, 8 and 9 put id 6 here in slot 3.
                                point3 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 6;
                                point4 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 6;
                                point5 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 6;
                                point6 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 6;
                                // Index 6 fills slot 7 only when indices 0 to 5 are all set.
                                point7 = ePoint7[ePoint7.Count - 1];
                            }
                        }
                        else if (i == 7)
                        {
                            // Flag 7 in slot 1 means indices 0 to 6 are all clear.
                            if (found == 0)
                            {
                                id1 = 7;
                                point1 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 7;
                                point2 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 7;
                                point3 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 7;
                                // Flags at 0, 1, 2, 7, 8 and 9 put id 7 here in slot 4. Slots 5
                                // and 6 then take ids 8 and 9, and slot 7 receives no list data.
                                point4 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 7;
                                point5 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 7;
                                point6 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 7;
                                point7 = ePoint8[ePoint8.Count - 1];
                            }
                        }
                        else if (i == 8)
                        {
                            // Flag 8 in slot 1 means indices 0 to 7 are all clear.
                            if (found == 0)
                            {
                                id1 = 8;
                                point1 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 8;
                                point2 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 8;
                                point3 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 8;
                                point4 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 8;
                                point5 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 8;
                                point6 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 8;
                                point7 = ePoint9[ePoint9.Count - 1];
                            }
                        }
                        else if (i == 9)
                        {
                            // Flag 9 heading the report means no other index below 10 is set, so
                            // six of the seven records carry id 0 at (0, 0).
                            if (found == 0)
                            {
                                id1 = 9;
                                point1 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 9;
                                point2 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 9;
                                point3 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 9;
                                point4 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 9;
                                point5 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 9;
                                // Flags at 0, 1, 2, 3, 4 and 9 place id 9 here in slot 6, leaving
                                // slot 7 unfilled.
                                point6 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 9;
                                // Slot 7 from ePoint10 comes after six lower set flags. This
                                // assignment lets found reach 7, and the loop stops.
                                point7 = ePoint10[ePoint10.Count - 1];
                            }
                        }
                        // A set flag past index 9 still advances found here while leaving its slot
                        // at id 0 and (0, 0).
                        found++;
                    }
                    // Stops after the seventh set flag; with all ten flags set, indices 7 to 9 are
                    // left out.
                    if (found == 7)
                    {
                        // This break ends only the loop, and the header writes follow.
                        break;
                    }
                }
                // The seven-touch report needs bufferW to hold at least 47 elements, since its
                // last record ends at byte 46.
                bufferW[1] = 1;
                // Byte 2 holds 2 as in every branch.
                bufferW[2] = 2;
                // Byte 3 holds 0 as in every branch.
                bufferW[3] = 0;
                // Byte 4 holds 7 for the seven records that follow.
                bufferW[4] = 7;
                // Record 1's id at byte 5.
                bufferW[5] = id1;
                // This is record 1's constant 7.
                bufferW[6] = 7;
                // With screenWidth 1024, X = 768 gives 24576 = 0x6000 and a low byte of 0.
                bufferW[7] = (byte)(decimal.ToInt32((decimal)(int)((float)point1.X * (32768f / screenWidth))) & 0xFF);
                // High byte 0x60 for 24576.
                bufferW[8] = (byte)((decimal.ToInt32((decimal)(int)((float)point1.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 2048, Y = 2047 gives 32752 = 0x7FF0 and a low byte of 0xF0.
                bufferW[9] = (byte)(decimal.ToInt32((decimal)(int)((float)point1.Y * (32768f / screenHeight))) & 0xFF);
                // High byte 0x7F for 32752.
                bufferW[10] = (byte)((decimal.ToInt32((decimal)(int)((float)point1.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 2 covers bytes 11 to 16.
                bufferW[11] = id2;
                // This is record 2's constant 7.
                bufferW[12] = 7;
                // With screenWidth 512, X = 10 gives 640 = 0x0280, so this low byte is 0x80 and
                // the next one 0x02.
                bufferW[13] = (byte)(decimal.ToInt32((decimal)(int)((float)point2.X * (32768f / screenWidth))) & 0xFF);
                // With screenWidth 1024, X = 3000 gives 96000 = 0x17700. The mask keeps 0x7700, so
                // this high byte is 0x77 and the low byte before it 0.
                bufferW[14] = (byte)((decimal.ToInt32((decimal)(int)((float)point2.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 768, Y = 2 gives about 85.33, truncated to 85 = 0x55.
                bufferW[15] = (byte)(decimal.ToInt32((decimal)(int)((float)point2.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of 85 is 0.
                bufferW[16] = (byte)((decimal.ToInt32((decimal)(int)((float)point2.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 3 covers bytes 17 to 22.
                bufferW[17] = id3;
                // This is record 3's constant 7.
                bufferW[18] = 7;
                // With screenWidth 4096, X = 31 gives 248 = 0xF8, so the high byte still stays 0.
                bufferW[19] = (byte)(decimal.ToInt32((decimal)(int)((float)point3.X * (32768f / screenWidth))) & 0xFF);
                // With screenWidth 4096, X = 32 gives 256, and this byte becomes 0x01.
                bufferW[20] = (byte)((decimal.ToInt32((decimal)(int)((float)point3.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 900, Y = 1 gives about 36.41, truncated to 36 = 0x24.
                bufferW[21] = (byte)(decimal.ToInt32((decimal)(int)((float)point3.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of 36 is 0.
                bufferW[22] = (byte)((decimal.ToInt32((decimal)(int)((float)point3.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 4 covers bytes 23 to 28.
                bufferW[23] = id4;
                // This is record 4's constant 7.
                bufferW[24] = 7;
                // With screenWidth 1440, X = 2 gives about 45.51, truncated to 45 = 0x2D.
                bufferW[25] = (byte)(decimal.ToInt32((decimal)(int)((float)point4.X * (32768f / screenWidth))) & 0xFF);
                // The high byte of 45 is 0.
                bufferW[26] = (byte)((decimal.ToInt32((decimal)(int)((float)point4.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 768, Y = 767 gives about 32725.33, truncated to 32725 =
                // 0x7FD5, so this low byte is 0xD5.
                bufferW[27] = (byte)(decimal.ToInt32((decimal)(int)((float)point4.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of 32725 is 0x7F.
                bufferW[28] = (byte)((decimal.ToInt32((decimal)(int)((float)point4.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 5 covers bytes 29 to 34.
                bufferW[29] = id5;
                // This is record 5's constant 7.
                bufferW[30] = 7;
                // With screenWidth 2560, X = 7 gives 89.6, truncated to 89 = 0x59.
                bufferW[31] = (byte)(decimal.ToInt32((decimal)(int)((float)point5.X * (32768f / screenWidth))) & 0xFF);
                // The high byte of 89 is 0.
                bufferW[32] = (byte)((decimal.ToInt32((decimal)(int)((float)point5.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 768, Y = 1000 gives about 42666.67, truncated to 42666 =
                // 0xA6AA, so this low byte is 0xAA. A point below the bottom edge can exceed 32768
                // and still fit in two bytes.
                bufferW[33] = (byte)(decimal.ToInt32((decimal)(int)((float)point5.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of 42666 is 0xA6.
                bufferW[34] = (byte)((decimal.ToInt32((decimal)(int)((float)point5.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 6 covers bytes 35 to 40.
                bufferW[35] = id6;
                // This is record 6's constant 7.
                bufferW[36] = 7;
                // With screenWidth 1024, X = 7 gives 224 = 0xE0.
                bufferW[37] = (byte)(decimal.ToInt32((decimal)(int)((float)point6.X * (32768f / screenWidth))) & 0xFF);
                // The high byte of 224 is 0.
                bufferW[38] = (byte)((decimal.ToInt32((decimal)(int)((float)point6.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 1024, Y = -2 gives -64, whose low byte is 0xC0.
                bufferW[39] = (byte)(decimal.ToInt32((decimal)(int)((float)point6.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of -64 is 0xFF.
                bufferW[40] = (byte)((decimal.ToInt32((decimal)(int)((float)point6.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 7 covers bytes 41 to 46, that is 5 + 6 × 6.
                bufferW[41] = id7;
                // Record 7's constant 7 sits at byte 42.
                bufferW[42] = 7;
                // Slot 7's X is scaled like every other slot; an unfilled slot writes 0 here.
                bufferW[43] = (byte)(decimal.ToInt32((decimal)(int)((float)point7.X * (32768f / screenWidth))) & 0xFF);
                // High byte of slot 7's X, 0 for any scaled value below 256.
                bufferW[44] = (byte)((decimal.ToInt32((decimal)(int)((float)point7.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // Slot 7's Y uses screenHeight as every record does.
                bufferW[45] = (byte)(decimal.ToInt32((decimal)(int)((float)point7.Y * (32768f / screenHeight))) & 0xFF);
                // High byte of slot 7's Y closes the seven-touch report at byte 46.
                bufferW[46] = (byte)((decimal.ToInt32((decimal)(int)((float)point7.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
            }
            else if (touchCount == 8)
            {
                // Slots 1 to 8; found stays between 0 and 7 inside the index blocks.
                int found = 0;
                // Again the whole flag array is scanned from index 0 upward.
                for (int i = 0; i <= touchBoolIDFlag.GetUpperBound(0); i++)
                {
                    // As in the other branches, the scan uses the flag array's own length, not
                    // touchCount, as its bound.
                    if (touchBoolIDFlag[i])
                    {
                        // Tracing flags at 0, 1, 3, 4, 5, 6, 8 and 9: the slots take those ids in
                        // ascending order, and slot 8 is filled from ePoint10.
                        if (i == 0)
                        {
                            // A set flag 0 fills slot 1 here.
                            if (found == 0)
                            {
                                id1 = 0;
                                point1 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 0;
                                point2 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 0;
                                point3 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 0;
                                point4 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 0;
                                point5 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 0;
                                point6 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 0;
                                point7 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 7)
                            {
                                id8 = 0;
                                point8 = ePoint1[ePoint1.Count - 1];
                            }
                        }
                        else if (i == 1)
                        {
                            // Flag 1 fills slot 1 or 2, depending on flag 0.
                            if (found == 0)
                            {
                                id1 = 1;
                                point1 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 1;
                                point2 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 1;
                                point3 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 1;
                                point4 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 1;
                                point5 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 1;
                                point6 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 1;
                                point7 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 7)
                            {
                                id8 = 1;
                                point8 = ePoint2[ePoint2.Count - 1];
                            }
                        }
                        else if (i == 2)
                        {
                            // Flag 2 fills slot 1 to 3.
                            if (found == 0)
                            {
                                id1 = 2;
                                point1 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 2;
                                // Flags at 0, 2, 3, 4, 5, 6, 8 and 9 put id 2 here in slot 2.
                                point2 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 2;
                                point3 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 2;
                                point4 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 2;
                                point5 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 2;
                                point6 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 2;
                                point7 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 7)
                            {
                                id8 = 2;
                                point8 = ePoint3[ePoint3.Count - 1];
                            }
                        }
                        else if (i == 3)
                        {
                            // Flag 3 fills slot 1 to 4.
                            if (found == 0)
                            {
                                id1 = 3;
                                point1 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 3;
                                point2 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 3;
                                point3 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 3;
                                point4 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 3;
                                point5 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 3;
                                point6 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 3;
                                point7 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 7)
                            {
                                id8 = 3;
                                point8 = ePoint4[ePoint4.Count - 1];
                            }
                        }
                        else if (i == 4)
                        {
                            // Flag 4 fills slot 1 to 5.
                            if (found == 0)
                            {
                                id1 = 4;
                                point1 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 4;
                                point2 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 4;
                                point3 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 4;
                                point4 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 4;
                                point5 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 4;
                                point6 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 4;
                                point7 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 7)
                            {
                                id8 = 4;
                                point8 = ePoint5[ePoint5.Count - 1];
                            }
                        }
                        else if (i == 5)
                        {
                            // Flag 5 fills slot 1 to 6.
                            if (found == 0)
                            {
                                id1 = 5;
                                point1 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 5;
                                // Flags at 2, 5, 6, 7, 8 and 9 put id 5 here in slot 2. With only
                                // six set flags below 10, slots 7 and 8 stay at id 0 and (0, 0).
                                point2 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 5;
                                point3 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 5;
                                point4 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 5;
                                point5 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 5;
                                point6 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 5;
                                point7 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 7)
                            {
                                id8 = 5;
                                point8 = ePoint6[ePoint6.Count - 1];
                            }
                        }
                        else if (i == 6)
                        {
                            // Flag 6 fills slot 1 to 7.
                            if (found == 0)
                            {
                                id1 = 6;
                                point1 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 6;
                                point2 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 6;
                                point3 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 6;
                                // Flags at 0, 1, 4, 6, 7, 8 and 9 put id 6 here in slot 4. Only
                                // seven flags are set, so slot 8 stays unfilled.
                                point4 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 6;
                                point5 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 6;
                                point6 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 6;
                                point7 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 7)
                            {
                                id8 = 6;
                                point8 = ePoint7[ePoint7.Count - 1];
                            }
                        }
                        else if (i == 7)
                        {
                            // Flag 7 can take any of slots 1 to 8.
                            if (found == 0)
                            {
                                id1 = 7;
                                point1 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 7;
                                point2 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 7;
                                point3 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 7;
                                point4 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 7;
                                point5 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 7;
                                // Flags at 0, 1, 2, 3, 5, 7, 8 and 9 put id 7 here in slot 6, then
                                // ids 8 and 9 in slots 7 and 8.
                                point6 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 7;
                                point7 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 7)
                            {
                                id8 = 7;
                                // Index 7 fills slot 8 only when indices 0 to 6 are all set.
                                point8 = ePoint8[ePoint8.Count - 1];
                            }
                        }
                        else if (i == 8)
                        {
                            // Flag 8 in slot 1 means indices 0 to 7 are all clear.
                            if (found == 0)
                            {
                                id1 = 8;
                                point1 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 8;
                                point2 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 8;
                                point3 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 8;
                                point4 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 8;
                                point5 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 8;
                                point6 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 8;
                                point7 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 7)
                            {
                                id8 = 8;
                                // Flags at 0 to 6 plus 8 close the scan here with id 8 in slot 8.
                                point8 = ePoint9[ePoint9.Count - 1];
                            }
                        }
                        else if (i == 9)
                        {
                            // Flag 9 in slot 1 means no lower index is set.
                            if (found == 0)
                            {
                                id1 = 9;
                                point1 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 9;
                                point2 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 9;
                                point3 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 9;
                                point4 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 9;
                                point5 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 9;
                                point6 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 9;
                                // Flags at 0 to 5 plus 9 put id 9 here in slot 7, leaving slot 8
                                // unfilled.
                                point7 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 7)
                            {
                                id8 = 9;
                                // Slot 8 from ePoint10 comes after seven lower set flags.
                                point8 = ePoint10[ePoint10.Count - 1];
                            }
                        }
                        // The count goes up once per set flag, so eight set flags fill eight
                        // slots.
                        found++;
                    }
                    // Stops after the eighth set flag, so at most two of indices 0 to 9 can be
                    // left out.
                    if (found == 8)
                    {
                        // This break ends the scan once the eighth slot is taken.
                        break;
                    }
                }
                // The eight-touch report needs bufferW to hold at least 53 elements, for indices 0
                // to 52.
                bufferW[1] = 1;
                // Byte 2 holds 2.
                bufferW[2] = 2;
                // Byte 3 holds 0.
                bufferW[3] = 0;
                // Byte 4 holds 8 for the eight records that follow.
                bufferW[4] = 8;
                // Record 1's id at byte 5.
                bufferW[5] = id1;
                // This is record 1's constant 7.
                bufferW[6] = 7;
                // With screenWidth 4096, X = 2048 gives 16384 = 0x4000 and a low byte of 0.
                bufferW[7] = (byte)(decimal.ToInt32((decimal)(int)((float)point1.X * (32768f / screenWidth))) & 0xFF);
                // High byte 0x40 for 16384, the midpoint of the range.
                bufferW[8] = (byte)((decimal.ToInt32((decimal)(int)((float)point1.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 256, Y = 200 gives 25600 = 0x6400 and a low byte of 0.
                bufferW[9] = (byte)(decimal.ToInt32((decimal)(int)((float)point1.Y * (32768f / screenHeight))) & 0xFF);
                // High byte 0x64 for 25600.
                bufferW[10] = (byte)((decimal.ToInt32((decimal)(int)((float)point1.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 2 covers bytes 11 to 16.
                bufferW[11] = id2;
                // This is record 2's constant 7.
                bufferW[12] = 7;
                // With screenWidth 640, X = 639 gives 32716.8, truncated to 32716 = 0x7FCC, so
                // this low byte is 0xCC.
                bufferW[13] = (byte)(decimal.ToInt32((decimal)(int)((float)point2.X * (32768f / screenWidth))) & 0xFF);
                // The high byte of 32716 is 0x7F.
                bufferW[14] = (byte)((decimal.ToInt32((decimal)(int)((float)point2.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 480, Y = 479 gives about 32699.73, truncated to 32699 =
                // 0x7FBB, so this low byte is 0xBB.
                bufferW[15] = (byte)(decimal.ToInt32((decimal)(int)((float)point2.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of 32699 is 0x7F.
                bufferW[16] = (byte)((decimal.ToInt32((decimal)(int)((float)point2.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 3 covers bytes 17 to 22.
                bufferW[17] = id3;
                // This is record 3's constant 7.
                bufferW[18] = 7;
                // With screenWidth 1280, X = -1 gives -25.6. The int cast truncates toward zero to
                // -25 = 0xFFE7, so this low byte is 0xE7.
                bufferW[19] = (byte)(decimal.ToInt32((decimal)(int)((float)point3.X * (32768f / screenWidth))) & 0xFF);
                // The high byte of -25 is 0xFF.
                bufferW[20] = (byte)((decimal.ToInt32((decimal)(int)((float)point3.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 1200, Y = 1 gives about 27.31, truncated to 27 = 0x1B.
                bufferW[21] = (byte)(decimal.ToInt32((decimal)(int)((float)point3.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of 27 is 0.
                bufferW[22] = (byte)((decimal.ToInt32((decimal)(int)((float)point3.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 4 covers bytes 23 to 28.
                bufferW[23] = id4;
                // This is record 4's constant 7.
                bufferW[24] = 7;
                // With screenWidth 4096, X = 1 gives 8, so this low byte is 0x08 and the high byte
                // 0.
                bufferW[25] = (byte)(decimal.ToInt32((decimal)(int)((float)point4.X * (32768f / screenWidth))) & 0xFF);
                // The high byte of 8 is 0.
                bufferW[26] = (byte)((decimal.ToInt32((decimal)(int)((float)point4.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 900, Y = 899 gives about 32731.59, truncated to 32731 =
                // 0x7FDB, so this low byte is 0xDB.
                bufferW[27] = (byte)(decimal.ToInt32((decimal)(int)((float)point4.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of 32731 is 0x7F.
                bufferW[28] = (byte)((decimal.ToInt32((decimal)(int)((float)point4.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 5 covers bytes 29 to 34.
                bufferW[29] = id5;
                // This is record 5's constant 7.
                bufferW[30] = 7;
                // With screenWidth 800, X = 3 gives 122.88, truncated to 122 = 0x7A.
                bufferW[31] = (byte)(decimal.ToInt32((decimal)(int)((float)point5.X * (32768f / screenWidth))) & 0xFF);
                // The high byte of 122 is 0.
                bufferW[32] = (byte)((decimal.ToInt32((decimal)(int)((float)point5.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 512, Y = -1 gives -64, stored as 0xC0 here and 0xFF in the
                // next byte.
                bufferW[33] = (byte)(decimal.ToInt32((decimal)(int)((float)point5.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of -64 is 0xFF.
                bufferW[34] = (byte)((decimal.ToInt32((decimal)(int)((float)point5.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 6 covers bytes 35 to 40.
                bufferW[35] = id6;
                // This is record 6's constant 7.
                bufferW[36] = 7;
                // With screenWidth 3840, X = 3839 gives about 32759.47, truncated to 32759 =
                // 0x7FF7, so this low byte is 0xF7.
                bufferW[37] = (byte)(decimal.ToInt32((decimal)(int)((float)point6.X * (32768f / screenWidth))) & 0xFF);
                // The high byte of 32759 is 0x7F.
                bufferW[38] = (byte)((decimal.ToInt32((decimal)(int)((float)point6.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 256, Y = 255 gives 32640 = 0x7F80, so this low byte is 0x80.
                bufferW[39] = (byte)(decimal.ToInt32((decimal)(int)((float)point6.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of 32640 is 0x7F.
                bufferW[40] = (byte)((decimal.ToInt32((decimal)(int)((float)point6.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 7 covers bytes 41 to 46.
                bufferW[41] = id7;
                // This is record 7's constant 7 at byte 42.
                bufferW[42] = 7;
                // With screenWidth 2048, X = 16 gives 256 = 0x0100, so this low byte is 0 and the
                // next one 0x01.
                bufferW[43] = (byte)(decimal.ToInt32((decimal)(int)((float)point7.X * (32768f / screenWidth))) & 0xFF);
                // The high byte of 256 is 0x01.
                bufferW[44] = (byte)((decimal.ToInt32((decimal)(int)((float)point7.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 2048, Y = 3 gives 48 = 0x30.
                bufferW[45] = (byte)(decimal.ToInt32((decimal)(int)((float)point7.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of 48 is 0.
                bufferW[46] = (byte)((decimal.ToInt32((decimal)(int)((float)point7.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 8 covers bytes 47 to 52, that is 5 + 6 × 7.
                bufferW[47] = id8;
                // Record 8's constant 7 sits at byte 48.
                bufferW[48] = 7;
                // Slot 8's X; an unfilled slot 8 writes 0 here, which happens only when fewer than
                // eight flags are set.
                bufferW[49] = (byte)(decimal.ToInt32((decimal)(int)((float)point8.X * (32768f / screenWidth))) & 0xFF);
                // With screenWidth 1600, X = 1 gives 20.48, truncated to 20. So this high byte is
                // 0 and the low byte before it 0x14.
                bufferW[50] = (byte)((decimal.ToInt32((decimal)(int)((float)point8.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // Slot 8's Y, with the same truncation toward zero as every other coordinate.
                bufferW[51] = (byte)(decimal.ToInt32((decimal)(int)((float)point8.Y * (32768f / screenHeight))) & 0xFF);
                // High byte of slot 8's Y closes the eight-touch report at byte 52.
                bufferW[52] = (byte)((decimal.ToInt32((decimal)(int)((float)point8.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
            }
            else if (touchCount == 9)
            {
                // Slots 1 to 9; found stays between 0 and 8 inside the index blocks.
                int found = 0;
                // The scan is the same ascending pass over the flag array as in the other
                // branches.
                for (int i = 0; i <= touchBoolIDFlag.GetUpperBound(0); i++)
                {
                    // Flags past index 9 pass this test too, but they fill no slot.
                    if (touchBoolIDFlag[i])
                    {
                        // Tracing all ten flags set: slots 1 to 9 take ids 0 to 8 from ePoint1 to
                        // ePoint9. The loop leaves after index 8, so index 9 is not reported.
                        if (i == 0)
                        {
                            // A set flag 0 fills slot 1 here.
                            if (found == 0)
                            {
                                id1 = 0;
                                point1 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 0;
                                point2 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 0;
                                point3 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 0;
                                point4 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 0;
                                point5 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 0;
                                point6 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 0;
                                point7 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 7)
                            {
                                id8 = 0;
                                point8 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 8)
                            {
                                id9 = 0;
                                point9 = ePoint1[ePoint1.Count - 1];
                            }
                        }
                        else if (i == 1)
                        {
                            // Flag 1 fills slot 1 or 2, depending on flag 0.
                            if (found == 0)
                            {
                                id1 = 1;
                                point1 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 1;
                                // With flags 0 and 1 both set, id 1 lands here in slot 2.
                                point2 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 1;
                                point3 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 1;
                                point4 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 1;
                                point5 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 1;
                                point6 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 1;
                                point7 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 7)
                            {
                                id8 = 1;
                                point8 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 8)
                            {
                                id9 = 1;
                                point9 = ePoint2[ePoint2.Count - 1];
                            }
                        }
                        else if (i == 2)
                        {
                            // Flag 2 fills slot 1 to 3.
                            if (found == 0)
                            {
                                id1 = 2;
                                point1 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 2;
                                point2 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 2;
                                point3 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 2;
                                point4 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 2;
                                point5 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 2;
                                point6 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 2;
                                point7 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 7)
                            {
                                id8 = 2;
                                point8 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 8)
                            {
                                id9 = 2;
                                point9 = ePoint3[ePoint3.Count - 1];
                            }
                        }
                        else if (i == 3)
                        {
                            // Flag 3 fills slot 1 to 4.
                            if (found == 0)
                            {
                                id1 = 3;
                                point1 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 3;
                                // Flags at 2 and 3, with 0 and 1 clear, put id 3 here in slot 2.
                                point2 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 3;
                                point3 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 3;
                                point4 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 3;
                                point5 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 3;
                                point6 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 3;
                                point7 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 7)
                            {
                                id8 = 3;
                                point8 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 8)
                            {
                                id9 = 3;
                                point9 = ePoint4[ePoint4.Count - 1];
                            }
                        }
                        else if (i == 4)
                        {
                            // Flag 4 fills slot 1 to 5.
                            if (found == 0)
                            {
                                id1 = 4;
                                point1 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 4;
                                // Exactly one set flag among indices 0 to 3 sends index 4 here, to
                                // slot 2.
                                point2 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 4;
                                point3 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 4;
                                point4 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 4;
                                point5 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 4;
                                point6 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 4;
                                point7 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 7)
                            {
                                id8 = 4;
                                point8 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 8)
                            {
                                id9 = 4;
                                point9 = ePoint5[ePoint5.Count - 1];
                            }
                        }
                        else if (i == 5)
                        {
                            // Flag 5 fills slot 1 to 6.
                            if (found == 0)
                            {
                                id1 = 5;
                                point1 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 5;
                                point2 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 5;
                                point3 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 5;
                                // Flags at 0, 2, 4 and 5 put id 5 here in slot 4.
                                point4 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 5;
                                point5 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 5;
                                point6 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 5;
                                point7 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 7)
                            {
                                id8 = 5;
                                point8 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 8)
                            {
                                id9 = 5;
                                point9 = ePoint6[ePoint6.Count - 1];
                            }
                        }
                        else if (i == 6)
                        {
                            // Flag 6 fills slot 1 to 7.
                            if (found == 0)
                            {
                                id1 = 6;
                                point1 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 6;
                                point2 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 6;
                                point3 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 6;
                                point4 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 6;
                                // Four set flags among indices 0 to 5, such as 0, 1, 3 and 5, send
                                // index 6 here to slot 5.
                                point5 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 6;
                                point6 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 6;
                                point7 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 7)
                            {
                                id8 = 6;
                                point8 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 8)
                            {
                                id9 = 6;
                                point9 = ePoint7[ePoint7.Count - 1];
                            }
                        }
                        else if (i == 7)
                        {
                            // Flag 7 fills slot 1 to 8.
                            if (found == 0)
                            {
                                id1 = 7;
                                point1 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 7;
                                point2 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 7;
                                point3 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 7;
                                point4 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 7;
                                point5 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 7;
                                point6 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 7;
                                // Six set flags among indices 0 to 6 send index 7 here to slot 7.
                                point7 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 7)
                            {
                                id8 = 7;
                                point8 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 8)
                            {
                                id9 = 7;
                                point9 = ePoint8[ePoint8.Count - 1];
                            }
                        }
                        else if (i == 8)
                        {
                            // Flag 8 fills slot 1 to 9.
                            if (found == 0)
                            {
                                id1 = 8;
                                point1 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 8;
                                point2 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 8;
                                point3 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 8;
                                point4 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 8;
                                point5 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 8;
                                point6 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 8;
                                point7 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 7)
                            {
                                id8 = 8;
                                // Flags at 0 to 6 plus 8 put id 8 here in slot 8, and a set flag 9
                                // then fills slot 9.
                                point8 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 8)
                            {
                                id9 = 8;
                                // Index 8 fills slot 9 only when indices 0 to 7 are all set.
                                point9 = ePoint9[ePoint9.Count - 1];
                            }
                        }
                        else if (i == 9)
                        {
                            // Flag 9 in slot 1 means no lower index is set, leaving eight records
                            // at id 0 and (0, 0).
                            if (found == 0)
                            {
                                id1 = 9;
                                point1 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 9;
                                point2 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 9;
                                point3 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 9;
                                point4 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 9;
                                point5 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 9;
                                // Flags at 0 to 4 plus 9 put id 9 here in slot 6. Slots 7 to 9
                                // then stay unfilled.
                                point6 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 9;
                                point7 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 7)
                            {
                                id8 = 9;
                                point8 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 8)
                            {
                                id9 = 9;
                                // Slot 9 from ePoint10 comes after eight lower set flags, meaning
                                // exactly one of indices 0 to 8 is clear.
                                point9 = ePoint10[ePoint10.Count - 1];
                            }
                        }
                        // Incremented once per set flag, matching the slot that flag filled.
                        found++;
                    }
                    // Stops after the ninth set flag.
                    if (found == 9)
                    {
                        // This break ends the scan after the ninth slot.
                        break;
                    }
                }
                // The nine-touch report needs bufferW to hold at least 59 elements, for indices 0
                // to 58.
                bufferW[1] = 1;
                // Byte 2 holds 2.
                bufferW[2] = 2;
                // Byte 3 holds 0.
                bufferW[3] = 0;
                // Byte 4 holds 9 for the nine records that follow.
                bufferW[4] = 9;
                // Record 1's id at byte 5.
                bufferW[5] = id1;
                // This is record 1's constant 7.
                bufferW[6] = 7;
                // With screenWidth 1024, X = 100 gives 3200 = 0x0C80 and a low byte of 0x80.
                bufferW[7] = (byte)(decimal.ToInt32((decimal)(int)((float)point1.X * (32768f / screenWidth))) & 0xFF);
                // High byte 0x0C for 3200.
                bufferW[8] = (byte)((decimal.ToInt32((decimal)(int)((float)point1.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 4096, Y = 2500 gives 20000 = 0x4E20 and a low byte of 0x20.
                bufferW[9] = (byte)(decimal.ToInt32((decimal)(int)((float)point1.Y * (32768f / screenHeight))) & 0xFF);
                // High byte 0x4E for 20000.
                bufferW[10] = (byte)((decimal.ToInt32((decimal)(int)((float)point1.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 2 covers bytes 11 to 16.
                bufferW[11] = id2;
                // This is record 2's constant 7.
                bufferW[12] = 7;
                // With screenWidth 1920, X = 5 gives about 85.33, truncated to 85 = 0x55.
                bufferW[13] = (byte)(decimal.ToInt32((decimal)(int)((float)point2.X * (32768f / screenWidth))) & 0xFF);
                // The high byte of 85 is 0.
                bufferW[14] = (byte)((decimal.ToInt32((decimal)(int)((float)point2.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 600, Y = 599 gives about 32713.39, truncated to 32713 =
                // 0x7FC9, so this low byte is 0xC9.
                bufferW[15] = (byte)(decimal.ToInt32((decimal)(int)((float)point2.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of 32713 is 0x7F.
                bufferW[16] = (byte)((decimal.ToInt32((decimal)(int)((float)point2.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 3 covers bytes 17 to 22.
                bufferW[17] = id3;
                // This is record 3's constant 7.
                bufferW[18] = 7;
                // With screenWidth 1024, X = 512 gives 16384 = 0x4000, so this low byte is 0.
                bufferW[19] = (byte)(decimal.ToInt32((decimal)(int)((float)point3.X * (32768f / screenWidth))) & 0xFF);
                // The high byte of 16384 is 0x40.
                bufferW[20] = (byte)((decimal.ToInt32((decimal)(int)((float)point3.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 1440, Y = 1 gives about 22.76, truncated to 22 = 0x16.
                bufferW[21] = (byte)(decimal.ToInt32((decimal)(int)((float)point3.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of 22 is 0.
                bufferW[22] = (byte)((decimal.ToInt32((decimal)(int)((float)point3.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 4 covers bytes 23 to 28.
                bufferW[23] = id4;
                // This is record 4's constant 7.
                bufferW[24] = 7;
                // With screenWidth 1440, X = 1439 gives about 32745.24, truncated to 32745 =
                // 0x7FE9, so this low byte is 0xE9.
                bufferW[25] = (byte)(decimal.ToInt32((decimal)(int)((float)point4.X * (32768f / screenWidth))) & 0xFF);
                // The high byte of 32745 is 0x7F.
                bufferW[26] = (byte)((decimal.ToInt32((decimal)(int)((float)point4.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 720, Y = 719 gives about 32722.49, truncated to 32722 =
                // 0x7FD2, so this low byte is 0xD2.
                bufferW[27] = (byte)(decimal.ToInt32((decimal)(int)((float)point4.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of 32722 is 0x7F.
                bufferW[28] = (byte)((decimal.ToInt32((decimal)(int)((float)point4.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 5 covers bytes 29 to 34.
                bufferW[29] = id5;
                // This is record 5's constant 7.
                bufferW[30] = 7;
                // With screenWidth 1024, X = 2048 gives 65536, and the masks keep only the low 16
                // bits, so this byte and the next are both 0.
                bufferW[31] = (byte)(decimal.ToInt32((decimal)(int)((float)point5.X * (32768f / screenWidth))) & 0xFF);
                // Like the low byte, this high byte is 0 for 65536, because only bits 8 to 15 are
                // kept.
                bufferW[32] = (byte)((decimal.ToInt32((decimal)(int)((float)point5.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 2160, Y = 1 gives about 15.17, truncated to 15 = 0x0F.
                bufferW[33] = (byte)(decimal.ToInt32((decimal)(int)((float)point5.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of 15 is 0.
                bufferW[34] = (byte)((decimal.ToInt32((decimal)(int)((float)point5.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 6 covers bytes 35 to 40.
                bufferW[35] = id6;
                // This is record 6's constant 7.
                bufferW[36] = 7;
                // With screenWidth 3840, X = -1 gives about -8.53, truncated toward zero to -8 =
                // 0xFFF8, so this low byte is 0xF8.
                bufferW[37] = (byte)(decimal.ToInt32((decimal)(int)((float)point6.X * (32768f / screenWidth))) & 0xFF);
                // The high byte of -8 is 0xFF.
                bufferW[38] = (byte)((decimal.ToInt32((decimal)(int)((float)point6.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 1024, Y = 1536 gives 49152 = 0xC000, so this low byte is 0.
                bufferW[39] = (byte)(decimal.ToInt32((decimal)(int)((float)point6.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of 49152 is 0xC0.
                bufferW[40] = (byte)((decimal.ToInt32((decimal)(int)((float)point6.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 7 covers bytes 41 to 46.
                bufferW[41] = id7;
                // This is record 7's constant 7.
                bufferW[42] = 7;
                // With screenWidth 512, X = 1 gives 64 = 0x40.
                bufferW[43] = (byte)(decimal.ToInt32((decimal)(int)((float)point7.X * (32768f / screenWidth))) & 0xFF);
                // The high byte of 64 is 0.
                bufferW[44] = (byte)((decimal.ToInt32((decimal)(int)((float)point7.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 4096, Y = 8 gives 64 = 0x40.
                bufferW[45] = (byte)(decimal.ToInt32((decimal)(int)((float)point7.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of 64 is 0.
                bufferW[46] = (byte)((decimal.ToInt32((decimal)(int)((float)point7.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 8 covers bytes 47 to 52.
                bufferW[47] = id8;
                // This is record 8's constant 7 at byte 48.
                bufferW[48] = 7;
                // With screenWidth 1366, X = 1 gives about 23.99, truncated to 23 = 0x17.
                bufferW[49] = (byte)(decimal.ToInt32((decimal)(int)((float)point8.X * (32768f / screenWidth))) & 0xFF);
                // The high byte of 23 is 0.
                bufferW[50] = (byte)((decimal.ToInt32((decimal)(int)((float)point8.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 600, Y = 1 gives about 54.61, truncated to 54 = 0x36.
                bufferW[51] = (byte)(decimal.ToInt32((decimal)(int)((float)point8.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of 54 is 0.
                bufferW[52] = (byte)((decimal.ToInt32((decimal)(int)((float)point8.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 9 covers bytes 53 to 58, that is 5 + 6 × 8.
                bufferW[53] = id9;
                // Record 9's constant 7 sits at byte 54.
                bufferW[54] = 7;
                // Slot 9's X is scaled by screenWidth like every other slot.
                bufferW[55] = (byte)(decimal.ToInt32((decimal)(int)((float)point9.X * (32768f / screenWidth))) & 0xFF);
                // With screenWidth 2048, X = 1024 gives 16384, so this high byte is 0x40.
                bufferW[56] = (byte)((decimal.ToInt32((decimal)(int)((float)point9.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // Slot 9's Y; with screenHeight 1080, Y = 1 becomes 30 = 0x1E after truncation.
                bufferW[57] = (byte)(decimal.ToInt32((decimal)(int)((float)point9.Y * (32768f / screenHeight))) & 0xFF);
                // High byte of slot 9's Y closes the nine-touch report at byte 58.
                bufferW[58] = (byte)((decimal.ToInt32((decimal)(int)((float)point9.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
            }
            else if (touchCount == 10)
            {
                // Slots 1 to 10; found stays between 0 and 9 inside the index blocks.
                int found = 0;
                // With ten slots and ten list-backed indices, every one of indices 0 to 9 must be
                // set for all ten slots to come from lists.
                for (int i = 0; i <= touchBoolIDFlag.GetUpperBound(0); i++)
                {
                    // Flags past index 9 pass this test but fill no slot.
                    if (touchBoolIDFlag[i])
                    {
                        // Tracing all ten flags set: slot n takes id n − 1 from ePointn, and found
                        // reaches 10 after index 9.
                        if (i == 0)
                        {
                            // A set flag 0 fills slot 1 here.
                            if (found == 0)
                            {
                                id1 = 0;
                                point1 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 0;
                                point2 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 0;
                                point3 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 0;
                                point4 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 0;
                                point5 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 0;
                                point6 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 0;
                                point7 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 7)
                            {
                                id8 = 0;
                                point8 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 8)
                            {
                                id9 = 0;
                                point9 = ePoint1[ePoint1.Count - 1];
                            }
                            else if (found == 9)
                            {
                                id10 = 0;
                                point10 = ePoint1[ePoint1.Count - 1];
                            }
                        }
                        else if (i == 1)
                        {
                            // Flag 1 fills slot 1 or 2, depending on flag 0.
                            if (found == 0)
                            {
                                id1 = 1;
                                point1 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 1;
                                // With all ten flags set, index 1 lands here in slot 2.
                                point2 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 1;
                                point3 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 1;
                                point4 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 1;
                                point5 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 1;
                                point6 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 1;
                                point7 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 7)
                            {
                                id8 = 1;
                                point8 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 8)
                            {
                                id9 = 1;
                                point9 = ePoint2[ePoint2.Count - 1];
                            }
                            else if (found == 9)
                            {
                                id10 = 1;
                                point10 = ePoint2[ePoint2.Count - 1];
                            }
                        }
                        else if (i == 2)
                        {
                            // Flag 2 fills slot 1 to 3.
                            if (found == 0)
                            {
                                id1 = 2;
                                point1 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 2;
                                // Index 2 lands in slot 2 when exactly one of flags 0 and 1 is
                                // set.
                                point2 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 2;
                                // With all ten flags set, index 2 fills slot 3 here.
                                point3 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 2;
                                point4 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 2;
                                point5 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 2;
                                point6 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 2;
                                point7 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 7)
                            {
                                id8 = 2;
                                point8 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 8)
                            {
                                id9 = 2;
                                point9 = ePoint3[ePoint3.Count - 1];
                            }
                            else if (found == 9)
                            {
                                id10 = 2;
                                point10 = ePoint3[ePoint3.Count - 1];
                            }
                        }
                        else if (i == 3)
                        {
                            // Flag 3 fills slot 1 to 4.
                            if (found == 0)
                            {
                                id1 = 3;
                                point1 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 3;
                                // Flags at 1 and 3, with 0 and 2 clear, put id 3 here in slot 2.
                                point2 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 3;
                                point3 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 3;
                                // With all ten flags set, index 3 fills slot 4 here.
                                point4 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 3;
                                point5 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 3;
                                point6 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 3;
                                point7 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 7)
                            {
                                id8 = 3;
                                point8 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 8)
                            {
                                id9 = 3;
                                point9 = ePoint4[ePoint4.Count - 1];
                            }
                            else if (found == 9)
                            {
                                id10 = 3;
                                point10 = ePoint4[ePoint4.Count - 1];
                            }
                        }
                        else if (i == 4)
                        {
                            // Flag 4 fills slot 1 to 5.
                            if (found == 0)
                            {
                                id1 = 4;
                                point1 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 4;
                                point2 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 4;
                                point3 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 4;
                                point4 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 4;
                                // With all ten flags set, index 4 fills slot 5 here.
                                point5 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 4;
                                point6 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 4;
                                point7 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 7)
                            {
                                id8 = 4;
                                point8 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 8)
                            {
                                id9 = 4;
                                point9 = ePoint5[ePoint5.Count - 1];
                            }
                            else if (found == 9)
                            {
                                id10 = 4;
                                point10 = ePoint5[ePoint5.Count - 1];
                            }
                        }
                        else if (i == 5)
                        {
                            // Flag 5 fills slot 1 to 6.
                            if (found == 0)
                            {
                                id1 = 5;
                                point1 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 5;
                                point2 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 5;
                                point3 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 3)
                            {
                                // Flags at 0, 2, 4 and 5 put id 5 here in slot 4.
                                id4 = 5;
                                point4 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 5;
                                point5 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 5;
                                // With all ten flags set, index 5 fills slot 6 here.
                                point6 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 5;
                                point7 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 7)
                            {
                                id8 = 5;
                                point8 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 8)
                            {
                                id9 = 5;
                                point9 = ePoint6[ePoint6.Count - 1];
                            }
                            else if (found == 9)
                            {
                                id10 = 5;
                                point10 = ePoint6[ePoint6.Count - 1];
                            }
                        }
                        else if (i == 6)
                        {
                            // Flag 6 fills slot 1 to 7.
                            if (found == 0)
                            {
                                id1 = 6;
                                point1 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 6;
                                point2 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 6;
                                point3 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 6;
                                point4 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 6;
                                point5 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 6;
                                point6 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 6;
                                // With all ten flags set, index 6 fills slot 7 here.
                                point7 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 7)
                            {
                                id8 = 6;
                                point8 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 8)
                            {
                                id9 = 6;
                                point9 = ePoint7[ePoint7.Count - 1];
                            }
                            else if (found == 9)
                            {
                                id10 = 6;
                                point10 = ePoint7[ePoint7.Count - 1];
                            }
                        }
                        else if (i == 7)
                        {
                            // Flag 7 fills slot 1 to 8.
                            if (found == 0)
                            {
                                id1 = 7;
                                point1 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 7;
                                point2 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 7;
                                point3 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 7;
                                point4 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 7;
                                point5 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 7;
                                point6 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 7;
                                point7 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 7)
                            {
                                id8 = 7;
                                // With all ten flags set, index 7 fills slot 8 here.
                                point8 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 8)
                            {
                                id9 = 7;
                                point9 = ePoint8[ePoint8.Count - 1];
                            }
                            else if (found == 9)
                            {
                                id10 = 7;
                                point10 = ePoint8[ePoint8.Count - 1];
                            }
                        }
                        else if (i == 8)
                        {
                            // Flag 8 fills slot 1 to 9.
                            if (found == 0)
                            {
                                id1 = 8;
                                point1 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 8;
                                point2 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 8;
                                point3 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 8;
                                point4 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 8;
                                point5 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 8;
                                point6 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 8;
                                point7 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 7)
                            {
                                id8 = 8;
                                point8 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 8)
                            {
                                id9 = 8;
                                // With all ten flags set, index 8 fills slot 9 here.
                                point9 = ePoint9[ePoint9.Count - 1];
                            }
                            else if (found == 9)
                            {
                                id10 = 8;
                                point10 = ePoint9[ePoint9.Count - 1];
                            }
                        }
                        else if (i == 9)
                        {
                            // Flag 9 in slot 1 means no lower index is set, so nine records go out
                            // as id 0 at (0, 0).
                            if (found == 0)
                            {
                                id1 = 9;
                                point1 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 1)
                            {
                                id2 = 9;
                                point2 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 2)
                            {
                                id3 = 9;
                                point3 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 3)
                            {
                                id4 = 9;
                                point4 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 4)
                            {
                                id5 = 9;
                                point5 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 5)
                            {
                                id6 = 9;
                                point6 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 6)
                            {
                                id7 = 9;
                                point7 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 7)
                            {
                                id8 = 9;
                                // Seven set flags among indices 0 to 8 send index 9 here to slot
                                // 8, and slots 9 and 10 stay unfilled.
                                point8 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 8)
                            {
                                id9 = 9;
                                // Eight set flags below index 9 place id 9 here in slot 9, leaving
                                // slot 10 unfilled.
                                point9 = ePoint10[ePoint10.Count - 1];
                            }
                            else if (found == 9)
                            {
                                id10 = 9;
                                // Slot 10 is filled only here, and only when indices 0 to 8 are
                                // all set as well.
                                point10 = ePoint10[ePoint10.Count - 1];
                            }
                        }
                        // With exactly ten set flags, found reaches 10 at index 9.
                        found++;
                    }
                    // For a flag array longer than ten, set flags past index 9 are counted only if
                    // fewer than ten lower ones were set, and they fill no slot.
                    if (found == 10)
                    {
                        // Leaving here keeps found within the ten values the index blocks handle.
                        break;
                    }
                }
                // The ten-touch header and records need bufferW to hold at least 65 elements, for
                // indices 0 to 64.
                bufferW[1] = 1;
                // Byte 2 holds 2.
                bufferW[2] = 2;
                // Byte 3 holds 0.
                bufferW[3] = 0;
                // Byte 4 holds 10 for the ten records that follow at bytes 5 to 64.
                bufferW[4] = 10;
                // Record 1 covers bytes 5 to 10, as in every branch.
                bufferW[5] = id1;
                // This is record 1's constant 7.
                bufferW[6] = 7;
                // With screenWidth 2048, X = 2047 gives 32752 = 0x7FF0 and a low byte of 0xF0.
                bufferW[7] = (byte)(decimal.ToInt32((decimal)(int)((float)point1.X * (32768f / screenWidth))) & 0xFF);
                // High byte 0x7F for 32752.
                bufferW[8] = (byte)((decimal.ToInt32((decimal)(int)((float)point1.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 1024, Y = 512 gives 16384 = 0x4000 and a low byte of 0.
                bufferW[9] = (byte)(decimal.ToInt32((decimal)(int)((float)point1.Y * (32768f / screenHeight))) & 0xFF);
                // High byte 0x40 for 16384.
                bufferW[10] = (byte)((decimal.ToInt32((decimal)(int)((float)point1.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 2 covers bytes 11 to 16.
                bufferW[11] = id2;
                // This is record 2's constant 7.
                bufferW[12] = 7;
                // With screenWidth 800, X = 3 gives 122.88, truncated to 122 = 0x7A.
                bufferW[13] = (byte)(decimal.ToInt32((decimal)(int)((float)point2.X * (32768f / screenWidth))) & 0xFF);
                // The high byte of 122 is 0.
                bufferW[14] = (byte)((decimal.ToInt32((decimal)(int)((float)point2.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 1080, Y = 1079 gives about 32737.66, truncated to 32737 =
                // 0x7FE1, so this low byte is 0xE1.
                bufferW[15] = (byte)(decimal.ToInt32((decimal)(int)((float)point2.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of 32737 is 0x7F.
                bufferW[16] = (byte)((decimal.ToInt32((decimal)(int)((float)point2.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 3 covers bytes 17 to 22.
                bufferW[17] = id3;
                // This is record 3's constant 7.
                bufferW[18] = 7;
                // With screenWidth 1920, X = 100 gives about 1706.67, truncated to 1706 = 0x06AA,
                // so this low byte is 0xAA.
                bufferW[19] = (byte)(decimal.ToInt32((decimal)(int)((float)point3.X * (32768f / screenWidth))) & 0xFF);
                // The high byte of 1706 is 0x06.
                bufferW[20] = (byte)((decimal.ToInt32((decimal)(int)((float)point3.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 480, Y = 479 gives about 32699.73, truncated to 32699 =
                // 0x7FBB, so this low byte is 0xBB.
                bufferW[21] = (byte)(decimal.ToInt32((decimal)(int)((float)point3.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of 32699 is 0x7F.
                bufferW[22] = (byte)((decimal.ToInt32((decimal)(int)((float)point3.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 4 covers bytes 23 to 28.
                bufferW[23] = id4;
                // This is record 4's constant 7.
                bufferW[24] = 7;
                // With screenWidth 1024, X = -1 gives -32, whose masked bytes are 0xE0 low and
                // 0xFF high.
                bufferW[25] = (byte)(decimal.ToInt32((decimal)(int)((float)point4.X * (32768f / screenWidth))) & 0xFF);
                // The high byte of -32 is 0xFF.
                bufferW[26] = (byte)((decimal.ToInt32((decimal)(int)((float)point4.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 600, Y = 10 gives about 546.13, truncated to 546 = 0x0222, so
                // this low byte is 0x22.
                bufferW[27] = (byte)(decimal.ToInt32((decimal)(int)((float)point4.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of 546 is 0x02.
                bufferW[28] = (byte)((decimal.ToInt32((decimal)(int)((float)point4.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 5 covers bytes 29 to 34.
                bufferW[29] = id5;
                // This is record 5's constant 7.
                bufferW[30] = 7;
                // With screenWidth 2560, X = 7 gives 89.6, truncated to 89 = 0x59.
                bufferW[31] = (byte)(decimal.ToInt32((decimal)(int)((float)point5.X * (32768f / screenWidth))) & 0xFF);
                // The high byte of 89 is 0.
                bufferW[32] = (byte)((decimal.ToInt32((decimal)(int)((float)point5.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 2160, Y = 2000 gives about 30340.74, truncated to 30340 =
                // 0x7684, so this low byte is 0x84.
                bufferW[33] = (byte)(decimal.ToInt32((decimal)(int)((float)point5.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of 30340 is 0x76.
                bufferW[34] = (byte)((decimal.ToInt32((decimal)(int)((float)point5.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 6 covers bytes 35 to 40.
                bufferW[35] = id6;
                // This is record 6's constant 7.
                bufferW[36] = 7;
                // With screenWidth 1024, X = 8 gives 256 = 0x0100, so this low byte is 0.
                bufferW[37] = (byte)(decimal.ToInt32((decimal)(int)((float)point6.X * (32768f / screenWidth))) & 0xFF);
                // The high byte of 256 is 0x01.
                bufferW[38] = (byte)((decimal.ToInt32((decimal)(int)((float)point6.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 720, Y = 100 gives about 4551.11, truncated to 4551 = 0x11C7,
                // so this low byte is 0xC7.
                bufferW[39] = (byte)(decimal.ToInt32((decimal)(int)((float)point6.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of 4551 is 0x11.
                bufferW[40] = (byte)((decimal.ToInt32((decimal)(int)((float)point6.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 7 covers bytes 41 to 46.
                bufferW[41] = id7;
                // This is record 7's constant 7.
                bufferW[42] = 7;
                // With screenWidth 1440, X = 2 gives about 45.51, truncated to 45 = 0x2D.
                bufferW[43] = (byte)(decimal.ToInt32((decimal)(int)((float)point7.X * (32768f / screenWidth))) & 0xFF);
                // The high byte of 45 is 0.
                bufferW[44] = (byte)((decimal.ToInt32((decimal)(int)((float)point7.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 1440, Y = 1000 gives about 22755.56, truncated to 22755 =
                // 0x58E3, so this low byte is 0xE3.
                bufferW[45] = (byte)(decimal.ToInt32((decimal)(int)((float)point7.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of 22755 is 0x58.
                bufferW[46] = (byte)((decimal.ToInt32((decimal)(int)((float)point7.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 8 covers bytes 47 to 52.
                bufferW[47] = id8;
                // This is record 8's constant 7 at byte 48.
                bufferW[48] = 7;
                // With screenWidth 3840, X = 1000 gives about 8533.33, truncated to 8533 = 0x2155,
                // so this low byte is 0x55.
                bufferW[49] = (byte)(decimal.ToInt32((decimal)(int)((float)point8.X * (32768f / screenWidth))) & 0xFF);
                // The high byte of 8533 is 0x21.
                bufferW[50] = (byte)((decimal.ToInt32((decimal)(int)((float)point8.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 900, Y = 1 gives about 36.41, truncated to 36 = 0x24.
                bufferW[51] = (byte)(decimal.ToInt32((decimal)(int)((float)point8.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of 36 is 0.
                bufferW[52] = (byte)((decimal.ToInt32((decimal)(int)((float)point8.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 9 covers bytes 53 to 58.
                bufferW[53] = id9;
                // This is record 9's constant 7 at byte 54.
                bufferW[54] = 7;
                // With screenWidth 640, X = 639 gives 32716.8, truncated to 32716 = 0x7FCC, so
                // this low byte is 0xCC.
                bufferW[55] = (byte)(decimal.ToInt32((decimal)(int)((float)point9.X * (32768f / screenWidth))) & 0xFF);
                // The high byte of 32716 is 0x7F.
                bufferW[56] = (byte)((decimal.ToInt32((decimal)(int)((float)point9.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // With screenHeight 1200, Y = 1 gives about 27.31, truncated to 27 = 0x1B.
                bufferW[57] = (byte)(decimal.ToInt32((decimal)(int)((float)point9.Y * (32768f / screenHeight))) & 0xFF);
                // The high byte of 27 is 0.
                bufferW[58] = (byte)((decimal.ToInt32((decimal)(int)((float)point9.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
                // Record 10 covers bytes 59 to 64, the highest index written anywhere in this
                // method.
                bufferW[59] = id10;
                // Record 10's constant 7 sits at byte 60, the last constant this method writes.
                bufferW[60] = 7;
                // Slot 10's X. With screenWidth 512, X = 512 gives 32768, so this low byte is 0
                // and the next one 0x80.
                bufferW[61] = (byte)(decimal.ToInt32((decimal)(int)((float)point10.X * (32768f / screenWidth))) & 0xFF);
                // High byte of slot 10's X.
                bufferW[62] = (byte)((decimal.ToInt32((decimal)(int)((float)point10.X * (32768f / screenWidth))) & 0xFF00) >> 8);
                // Slot 10's Y, scaled by screenHeight and truncated like the others.
                bufferW[63] = (byte)(decimal.ToInt32((decimal)(int)((float)point10.Y * (32768f / screenHeight))) & 0xFF);
                // Ends the ten-touch report at byte 64, which is why bufferW needs at least 65
                // elements for this case.
                bufferW[64] = (byte)((decimal.ToInt32((decimal)(int)((float)point10.Y * (32768f / screenHeight))) & 0xFF00) >> 8);
            }
            // Runs after whichever branch ran, or after none when touchCount is outside 1 to 10.
            // The length sent is the device's output report length from OpenCapabilities, not the
            // number of bytes the branch wrote, so bytes past the last record go out with whatever
            // the buffer already held. If an earlier, larger report filled the same buffer, its
            // later records are still present. IntPtr.Zero passes no OVERLAPPED structure, and the
            // count of bytes written comes back to the caller through NumberOfBytesWrite.
            Win32Api.WriteFile(OpenHIDHandle, bufferW, OpenCapabilities.OutputReportByteLength, out NumberOfBytesWrite, IntPtr.Zero);
        }
    }
}
