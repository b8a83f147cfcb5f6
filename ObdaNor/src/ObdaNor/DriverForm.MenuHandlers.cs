/*
 * Holds DriverForm's handlers for buttons, tray menus, toolstrip items and dialogs on the touch
 * device's setup form. The largest handler, button5_Click, erases flash sector 1 and sends a fixed
 * set of default parameters to the HID device as eight 65-byte reports, then runs the reload
 * handler. The threshold handlers convert between a sensitivity level of 1 to 10 and a threshold
 * value in numeric_threshold, and they save the result to flash or to an INI file. The
 * installation and touch-function handlers toggle engmode and LaserONflag and show or hide menu
 * items to match. RMHotKeystate records ten points in a row into HotKeypoints, saves them and
 * restarts the program. Escape in the hotkey form cancels that sequence. Many toolstrip items only
 * call another handler with null sender and args.
 */
using AForge.Video;
using AForge.Video.DirectShow;
using Microsoft.Win32;
using ObdaNor;
using ObdaNor.Properties;
using System;
using System.Management;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Media;
using System.Windows.Forms;
using WindowsFormsUI;
using FENTANEX;

namespace ObdaNor {
public partial class DriverForm : Form
{
    #region Form Event & Btn click

    //----------------- Form Process----------------
    private void btn_Exit_Click(System.Object sender, System.EventArgs e)
    {
        // Shuts down in a fixed order: checkBox3 is unchecked and IRClose runs first, then the
        // tray icon is removed, then the program restarts.
        checkBox3.Checked=false;
        IRClose();
        // The icon is hidden before it is disposed so its tray entry is taken away rather than
        // left behind when the process is killed. This step is skipped when no icon was ever
        // assigned.
        if ((notifyIcon1.Icon != null))
        {
            notifyIcon1.Visible = false;
            notifyIcon1.Icon.Dispose();
        }
        // Program.Run is closed and Application.Restart starts a new instance. The current process
        // is then killed outright, so it ends even if the normal shutdown started by Restart does
        // not finish.
        Program.Run.Close();
        Application.Restart();
        System.Diagnostics.Process pro = System.Diagnostics.Process.GetCurrentProcess();
        pro.Kill();
    }
    //-------------------------------------------------

    //-------------Laseradjust.cs Form----------------
    private void laseradjustDialog_FormClosed(object sender, FormClosedEventArgs e)
    {
    }

    /// <summary>
    /// Erases flash sector 1 on its own and writes no parameters back. button5_Click performs the
    /// same erase before it rewrites the defaults.
    /// </summary>
    private void button6_Click(object sender, EventArgs e)
    {
        FlashErase(1);   //Erase sector 1


    }
    /// <summary>
    /// Passes null sender and args, so Menu_LaserBeam_Adjust_Click must not read them. The same
    /// holds for every handler below that only forwards to another one.
    /// </summary>
    private void button8_Click(object sender, EventArgs e)
    {
        Menu_LaserBeam_Adjust_Click(null, null);
    }
    #endregion Form Event & Btn click
    //defaul value
    private void button5_Click(object sender, EventArgs e)
    {
        // Restores the device defaults from the hard-coded values below. pBytesRead receives the
        // byte count of each WriteFile and is overwritten by every call.
        uint pBytesRead = 0;
        byte[] cmdBuffer = new byte[65];
        Win32Api.OVERLAPPED HidOverlapped = new Win32Api.OVERLAPPED();
        HidOverlapped.Offset = 0;
        HidOverlapped.OffsetHigh = 0;
        #region Touch mode
        // Touch-mode defaults. Each value goes out as a 16-bit little-endian pair, so it must stay
        // within 0 to 65535. For example, ThreshBlue 2447 = 0x098F is sent as 0x8F, then 0x09.
        int GainRed = 46;
        int GainGreen = 32;
        int GainBlue = 32;
        int ThreshRed = 510;
        int ThreshGreen = 622;
        int ThreshBlue = 2447;
        int SaturationRed = 1133;
        int SaturationGreen = 651;
        int SaturationBlue = 1491;
        int DynamicThreshRed = 1943;
        int DynamicThreshGreen = 1675;
        int DynamicThreshBlue = 718;
        int JitterFilterThreshU = 676;
        int JitterFilterThreshD = 2333;
        int JitterFilterThreshL = 1102;
        int JitterFilterThreshR = 777;
        int MinPunchWidthXthresh = 1511;
        int MinPunchWidthYthresh = 1854;
        int MinPunchWidthXYthresh = 1664;
        #endregion

        #region Manual mode

        // Manual-mode counterparts. They are sent in the 0xC0 and 0xE0 packets at the same byte
        // offsets that the touch-mode values use in the 0xA0 and 0x80 packets.
        int ManualThreshRed = 516;
        int ManualThreshGreen = 615;
        int ManualThreshBlue = 2449;
        int ManualSaturationRed = 1134;
        int ManualSaturationGreen = 655;
        int ManualSaturationBlue = 1489;
        int ManualDynamicThreshRed = 1945;
        int ManualDynamicThreshGreen = 1675;
        int ManualDynamicThreshBlue = 720;
        int ManualJitterFilterThreshU = 679;
        int ManualJitterFilterThreshD = 2332;
        int ManualJitterFilterThreshL = 1103;
        int ManualJitterFilterThreshR = 776;
        int ManualMinPunchWidthXthresh = 1513;
        int ManualMinPunchWidthYthresh = 1853;
        int ManualMinPunchWidthXYthresh = 1665;

        #endregion

        #region IR_LED rectangle mask
        // Three x,y points that go into the 0x20 packet at bytes 10 to 21.
        int ManualIRLEDLOCx1 = 145;
        int ManualIRLEDLOCy1 = 299;
        int ManualIRLEDLOCx2 = 2804;
        int ManualIRLEDLOCy2 = 1070;
        int ManualIRLEDLOCx3 = 2089;
        int ManualIRLEDLOCy3 = 1737;
        #endregion         

        // Packed right after those points, at bytes 22 to 29 of the same 0x20 packet.
        int AutoMaskLOCx1max = 521;
        int AutoMaskLOCy1max = 1528;
        int AutoMaskLOCx2max = 1280;
        int AutoMaskLOCy2max = 800;

        // Nothing is erased or sent while VID_List is empty.
        if (VID_List.Items.Count > 0)
        {
            // The sector is erased before any packet is written, and ListForHidDevice runs before
            // the first WriteFile. Every write below goes to OpenHIDHandle.
            FlashErase(1);
            ListForHidDevice(CompareDevice, DeviceType_List.Text, Win32Api.GENERIC_WRITE | Win32Api.GENERIC_READ, Win32Api.FILE_SHARE_WRITE | Win32Api.FILE_SHARE_READ, false, false, 1);

            #region Touch mode parameters
            // Byte 0 is the HID report ID, here 0. Bytes 1 to 5 form a header: 0x02, 0x01, a byte
            // that steps 0x00, 0x20, 0x40 up to 0xE0 across the eight packets, 0x00, and a byte
            // that counts from 0x0A up to 0x11. The payload starts at byte 6.
            cmdBuffer[0] = 0;
            cmdBuffer[1] = 0x02;
            cmdBuffer[2] = 0x01;
            cmdBuffer[3] = 0x00;
            cmdBuffer[4] = 0x00;
            cmdBuffer[5] = 0x0A;
            // Low byte first, then high byte. For example, GainRed 46 becomes 0x2E, 0x00, and
            // GainGreen 32 becomes 0x20, 0x00.
            cmdBuffer[6] = (byte)(Decimal.ToInt32(GainRed) & 0xff);      //LowByte
            cmdBuffer[7] = (byte)((Decimal.ToInt32(GainRed) >> 8) & 0xff);  //HignByte
            cmdBuffer[8] = (byte)(Decimal.ToInt32(GainGreen) & 0xff);      //LowByte
            cmdBuffer[9] = (byte)((Decimal.ToInt32(GainGreen) >> 8) & 0xff);  //HignByte
            cmdBuffer[10] = (byte)(Decimal.ToInt32(ThreshRed) & 0xff);      //LowByte
            cmdBuffer[11] = (byte)((Decimal.ToInt32(ThreshRed) >> 8) & 0xff);  //HignByte
            cmdBuffer[12] = (byte)(Decimal.ToInt32(ThreshGreen) & 0xff);      //LowByte
            cmdBuffer[13] = (byte)((Decimal.ToInt32(ThreshGreen) >> 8) & 0xff);  //HignByte
            cmdBuffer[14] = (byte)(Decimal.ToInt32(ThreshBlue) & 0xff);      //LowByte
            cmdBuffer[15] = (byte)((Decimal.ToInt32(ThreshBlue) >> 8) & 0xff);  //HignByte
            cmdBuffer[16] = (byte)(Decimal.ToInt32(SaturationRed) & 0xff);      //LowByte
            cmdBuffer[17] = (byte)((Decimal.ToInt32(SaturationRed) >> 8) & 0xff);  //HignByte
            cmdBuffer[18] = (byte)(Decimal.ToInt32(SaturationGreen) & 0xff);      //LowByte
            cmdBuffer[19] = (byte)((Decimal.ToInt32(SaturationGreen) >> 8) & 0xff);  //HignByte
            cmdBuffer[20] = (byte)(Decimal.ToInt32(SaturationBlue) & 0xff);      //LowByte
            cmdBuffer[21] = (byte)((Decimal.ToInt32(SaturationBlue) >> 8) & 0xff);  //HignByte
            cmdBuffer[22] = (byte)(Decimal.ToInt32(DynamicThreshRed) & 0xff);      //LowByte
            cmdBuffer[23] = (byte)((Decimal.ToInt32(DynamicThreshRed) >> 8) & 0xff);  //HignByte
            cmdBuffer[24] = (byte)(Decimal.ToInt32(DynamicThreshGreen) & 0xff);      //LowByte
            cmdBuffer[25] = (byte)((Decimal.ToInt32(DynamicThreshGreen) >> 8) & 0xff);  //HignByte
            // Byte 26 is zeroed ahead of the single GainBlue byte.
            cmdBuffer[26] = 0x00;      //LowByte
            // Only the low byte of GainBlue is sent, so a value above 255 would lose its high
            // bits. For example, 300 would arrive as 44.
            cmdBuffer[27] = (byte)(Decimal.ToInt32(GainBlue) & 0xff);      //GainBlue LowByte
            // Writes the whole 65-byte buffer: the report ID plus 64 data bytes. Bytes 31 to 64
            // are never assigned in this method, so they stay zero in every packet.
            Win32Api.WriteFile(OpenHIDHandle, cmdBuffer, 65, out pBytesRead, IntPtr.Zero);
            // The buffer is reused without clearing, so any byte a packet does not assign keeps
            // the previous packet's value. This packet assigns every byte from 6 to 30, so nothing
            // carries over into it.
            cmdBuffer[0] = 0;
            cmdBuffer[1] = 0x02;
            cmdBuffer[2] = 0x01;
            cmdBuffer[3] = 0x20;
            cmdBuffer[4] = 0x00;
            cmdBuffer[5] = 0x0B;
            cmdBuffer[6] = (byte)(Decimal.ToInt32(0) & 0xff);      //LowByte
            // Bytes 7 to 9 carry the first three Version bytes, so Version must have at least
            // three entries.
            cmdBuffer[7] = Version[0];  //Version V00
            cmdBuffer[8] = Version[1];  //Version V00
            cmdBuffer[9] = Version[2];  //Version V00
            cmdBuffer[10] = (byte)(Decimal.ToInt32(ManualIRLEDLOCx1) & 0xff);      //LowByte
            cmdBuffer[11] = (byte)((Decimal.ToInt32(ManualIRLEDLOCx1) >> 8) & 0xff);  //HignByte
            cmdBuffer[12] = (byte)(Decimal.ToInt32(ManualIRLEDLOCy1) & 0xff);      //LowByte
            cmdBuffer[13] = (byte)((Decimal.ToInt32(ManualIRLEDLOCy1) >> 8) & 0xff);  //HignByte
            cmdBuffer[14] = (byte)(Decimal.ToInt32(ManualIRLEDLOCx2) & 0xff);      //LowByte
            cmdBuffer[15] = (byte)((Decimal.ToInt32(ManualIRLEDLOCx2) >> 8) & 0xff);  //HignByte
            cmdBuffer[16] = (byte)(Decimal.ToInt32(ManualIRLEDLOCy2) & 0xff);      //LowByte
            cmdBuffer[17] = (byte)((Decimal.ToInt32(ManualIRLEDLOCy2) >> 8) & 0xff);  //HignByte
            cmdBuffer[18] = (byte)(Decimal.ToInt32(ManualIRLEDLOCx3) & 0xff);      //LowByte
            cmdBuffer[19] = (byte)((Decimal.ToInt32(ManualIRLEDLOCx3) >> 8) & 0xff);  //HignByte
            cmdBuffer[20] = (byte)(Decimal.ToInt32(ManualIRLEDLOCy3) & 0xff);      //LowByte
            cmdBuffer[21] = (byte)((Decimal.ToInt32(ManualIRLEDLOCy3) >> 8) & 0xff);  //HignByte
            cmdBuffer[22] = (byte)(Decimal.ToInt32(AutoMaskLOCx1max) & 0xff);      //LowByte
            cmdBuffer[23] = (byte)((Decimal.ToInt32(AutoMaskLOCx1max) >> 8) & 0xff);  //HignByte
            cmdBuffer[24] = (byte)(Decimal.ToInt32(AutoMaskLOCy1max) & 0xff);      //LowByte
            cmdBuffer[25] = (byte)((Decimal.ToInt32(AutoMaskLOCy1max) >> 8) & 0xff);  //HignByte
            cmdBuffer[26] = (byte)(Decimal.ToInt32(AutoMaskLOCx2max) & 0xff);      //LowByte
            cmdBuffer[27] = (byte)((Decimal.ToInt32(AutoMaskLOCx2max) >> 8) & 0xff);  //HignByte
            cmdBuffer[28] = (byte)(Decimal.ToInt32(AutoMaskLOCy2max) & 0xff);      //LowByte
            cmdBuffer[29] = (byte)((Decimal.ToInt32(AutoMaskLOCy2max) >> 8) & 0xff);  //HignByte
            cmdBuffer[30] = 0x00;

            Win32Api.WriteFile(OpenHIDHandle, cmdBuffer, 65, out pBytesRead, IntPtr.Zero);
            #endregion

            #region Auto Mask parameters
            // Twenty-five single-byte values fill bytes 6 to 30. Each is below 256, so no high
            // byte is needed.
            cmdBuffer[0] = 0;
            cmdBuffer[1] = 0x02;
            cmdBuffer[2] = 0x01;
            cmdBuffer[3] = 0x40;
            cmdBuffer[4] = 0x00;
            cmdBuffer[5] = 0x0C;
            cmdBuffer[6] = 3;
            cmdBuffer[7] = 4;
            cmdBuffer[8] = 4;
            cmdBuffer[9] = 7;
            cmdBuffer[10] = 7;
            cmdBuffer[11] = 3;
            cmdBuffer[12] = 3;
            cmdBuffer[13] = 4;
            cmdBuffer[14] = 5;
            cmdBuffer[15] = 6;
            cmdBuffer[16] = 2;
            cmdBuffer[17] = 2;
            cmdBuffer[18] = 3;
            cmdBuffer[19] = 4;
            cmdBuffer[20] = 5;
            cmdBuffer[21] = 2;
            cmdBuffer[22] = 2;
            cmdBuffer[23] = 3;
            cmdBuffer[24] = 5;
            cmdBuffer[25] = 6;
            cmdBuffer[26] = 2;
            cmdBuffer[27] = 2;
            cmdBuffer[28] = 3;
            cmdBuffer[29] = 5;
            cmdBuffer[30] = 8;
            Win32Api.WriteFile(OpenHIDHandle, cmdBuffer, 65, out pBytesRead, IntPtr.Zero);

            // Twelve 16-bit values fill bytes 6 to 29, in two rising runs: 0, 187, 300, 375, 441,
            // 752 and 0, 182, 292, 363, 404, 480. Byte 30 still holds 8 from the previous packet.
            cmdBuffer[0] = 0;
            cmdBuffer[1] = 0x02;
            cmdBuffer[2] = 0x01;
            cmdBuffer[3] = 0x60;
            cmdBuffer[4] = 0x00;
            cmdBuffer[5] = 0x0D;
            cmdBuffer[6] = (byte)(Decimal.ToInt32(0) & 0xff);      //LowByte
            cmdBuffer[7] = (byte)((Decimal.ToInt32(0) >> 8) & 0xff);  //HignByte
            cmdBuffer[8] = (byte)(Decimal.ToInt32(187) & 0xff);      //LowByte
            cmdBuffer[9] = (byte)((Decimal.ToInt32(187) >> 8) & 0xff);  //HignByte
            cmdBuffer[10] = (byte)(Decimal.ToInt32(300) & 0xff);      //LowByte
            cmdBuffer[11] = (byte)((Decimal.ToInt32(300) >> 8) & 0xff);  //HignByte
            cmdBuffer[12] = (byte)(Decimal.ToInt32(375) & 0xff);      //LowByte
            cmdBuffer[13] = (byte)((Decimal.ToInt32(375) >> 8) & 0xff);  //HignByte
            cmdBuffer[14] = (byte)(Decimal.ToInt32(441) & 0xff);      //LowByte
            cmdBuffer[15] = (byte)((Decimal.ToInt32(441) >> 8) & 0xff);  //HignByte
            cmdBuffer[16] = (byte)(Decimal.ToInt32(752) & 0xff);      //LowByte
            cmdBuffer[17] = (byte)((Decimal.ToInt32(752) >> 8) & 0xff);  //HignByte
            cmdBuffer[18] = (byte)(Decimal.ToInt32(0) & 0xff);      //LowByte
            cmdBuffer[19] = (byte)((Decimal.ToInt32(0) >> 8) & 0xff);  //HignByte
            cmdBuffer[20] = (byte)(Decimal.ToInt32(182) & 0xff);      //LowByte
            cmdBuffer[21] = (byte)((Decimal.ToInt32(182) >> 8) & 0xff);  //HignByte
            cmdBuffer[22] = (byte)(Decimal.ToInt32(292) & 0xff);      //LowByte
            cmdBuffer[23] = (byte)((Decimal.ToInt32(292) >> 8) & 0xff);  //HignByte
            cmdBuffer[24] = (byte)(Decimal.ToInt32(363) & 0xff);      //LowByte
            cmdBuffer[25] = (byte)((Decimal.ToInt32(363) >> 8) & 0xff);  //HignByte
            cmdBuffer[26] = (byte)(Decimal.ToInt32(404) & 0xff);      //LowByte
            cmdBuffer[27] = (byte)((Decimal.ToInt32(404) >> 8) & 0xff);  //HignByte
            cmdBuffer[28] = (byte)(Decimal.ToInt32(480) & 0xff);      //LowByte
            cmdBuffer[29] = (byte)((Decimal.ToInt32(480) >> 8) & 0xff);  //HignByte
            Win32Api.WriteFile(OpenHIDHandle, cmdBuffer, 65, out pBytesRead, IntPtr.Zero);

            // Bytes 7 to 9 and 26 to 30 are not assigned here, so they keep the 0x60 packet's
            // data. Bytes 7 to 9 are 0x00, 0xBB, 0x00 (the high byte of 0, then 187), bytes 26 to
            // 29 are 0x94, 0x01, 0xE0, 0x01 (404 and 480), and byte 30 is 8.
            cmdBuffer[0] = 0;
            cmdBuffer[1] = 0x02;
            cmdBuffer[2] = 0x01;
            cmdBuffer[3] = 0x80;
            cmdBuffer[4] = 0x00;
            cmdBuffer[5] = 0x0E;
            cmdBuffer[6] = 0;      //LowByte
            cmdBuffer[10] = (byte)(Decimal.ToInt32(DynamicThreshBlue) & 0xff);      //LowByte
            cmdBuffer[11] = (byte)((Decimal.ToInt32(DynamicThreshBlue) >> 8) & 0xff);  //HignByte
            cmdBuffer[12] = (byte)(Decimal.ToInt32(JitterFilterThreshU) & 0xff);      //LowByte
            cmdBuffer[13] = (byte)((Decimal.ToInt32(JitterFilterThreshU) >> 8) & 0xff);  //HignByte
            cmdBuffer[14] = (byte)(Decimal.ToInt32(JitterFilterThreshD) & 0xff);      //LowByte
            cmdBuffer[15] = (byte)((Decimal.ToInt32(JitterFilterThreshD) >> 8) & 0xff);  //HignByte
            cmdBuffer[16] = (byte)(Decimal.ToInt32(JitterFilterThreshL) & 0xff);      //LowByte
            cmdBuffer[17] = (byte)((Decimal.ToInt32(JitterFilterThreshL) >> 8) & 0xff);  //HignByte
            cmdBuffer[18] = (byte)(Decimal.ToInt32(JitterFilterThreshR) & 0xff);      //LowByte
            cmdBuffer[19] = (byte)((Decimal.ToInt32(JitterFilterThreshR) >> 8) & 0xff);  //HignByte
            cmdBuffer[20] = (byte)(Decimal.ToInt32(MinPunchWidthXthresh) & 0xff);      //LowByte
            cmdBuffer[21] = (byte)((Decimal.ToInt32(MinPunchWidthXthresh) >> 8) & 0xff);  //HignByte
            cmdBuffer[22] = (byte)(Decimal.ToInt32(MinPunchWidthYthresh) & 0xff);      //LowByte
            cmdBuffer[23] = (byte)((Decimal.ToInt32(MinPunchWidthYthresh) >> 8) & 0xff);  //HignByte
            cmdBuffer[24] = (byte)(Decimal.ToInt32(MinPunchWidthXYthresh) & 0xff);      //LowByte
            cmdBuffer[25] = (byte)((Decimal.ToInt32(MinPunchWidthXYthresh) >> 8) & 0xff);  //HignByte
            Win32Api.WriteFile(OpenHIDHandle, cmdBuffer, 65, out pBytesRead, IntPtr.Zero);

            // Sends the same ThreshRed through DynamicThreshGreen values as the first packet, at
            // the same offsets 10 to 25. Byte 6 is zeroed, and bytes 7 to 9 and 26 to 30 still
            // hold the leftovers described above.
            cmdBuffer[0] = 0;
            cmdBuffer[1] = 0x02;
            cmdBuffer[2] = 0x01;
            cmdBuffer[3] = 0xA0;
            cmdBuffer[4] = 0x00;
            cmdBuffer[5] = 0x0F;
            cmdBuffer[6] = 0;      //LowByte
            cmdBuffer[10] = (byte)(Decimal.ToInt32(ThreshRed) & 0xff);      //LowByte
            cmdBuffer[11] = (byte)((Decimal.ToInt32(ThreshRed) >> 8) & 0xff);  //HignByte
            cmdBuffer[12] = (byte)(Decimal.ToInt32(ThreshGreen) & 0xff);      //LowByte
            cmdBuffer[13] = (byte)((Decimal.ToInt32(ThreshGreen) >> 8) & 0xff);  //HignByte
            cmdBuffer[14] = (byte)(Decimal.ToInt32(ThreshBlue) & 0xff);      //LowByte
            cmdBuffer[15] = (byte)((Decimal.ToInt32(ThreshBlue) >> 8) & 0xff);  //HignByte
            cmdBuffer[16] = (byte)(Decimal.ToInt32(SaturationRed) & 0xff);      //LowByte
            cmdBuffer[17] = (byte)((Decimal.ToInt32(SaturationRed) >> 8) & 0xff);  //HignByte
            cmdBuffer[18] = (byte)(Decimal.ToInt32(SaturationGreen) & 0xff);      //LowByte
            cmdBuffer[19] = (byte)((Decimal.ToInt32(SaturationGreen) >> 8) & 0xff);  //HignByte
            cmdBuffer[20] = (byte)(Decimal.ToInt32(SaturationBlue) & 0xff);      //LowByte
            cmdBuffer[21] = (byte)((Decimal.ToInt32(SaturationBlue) >> 8) & 0xff);  //HignByte
            cmdBuffer[22] = (byte)(Decimal.ToInt32(DynamicThreshRed) & 0xff);      //LowByte
            cmdBuffer[23] = (byte)((Decimal.ToInt32(DynamicThreshRed) >> 8) & 0xff);  //HignByte
            cmdBuffer[24] = (byte)(Decimal.ToInt32(DynamicThreshGreen) & 0xff);      //LowByte
            cmdBuffer[25] = (byte)((Decimal.ToInt32(DynamicThreshGreen) >> 8) & 0xff);  //HignByte
            Win32Api.WriteFile(OpenHIDHandle, cmdBuffer, 65, out pBytesRead, IntPtr.Zero);

            // Manual-mode counterparts of the 0xA0 packet, laid out the same way.
            cmdBuffer[0] = 0;
            cmdBuffer[1] = 0x02;
            cmdBuffer[2] = 0x01;
            cmdBuffer[3] = 0xC0;
            cmdBuffer[4] = 0x00;
            cmdBuffer[5] = 0x10;
            cmdBuffer[6] = 0;      //LowByte
            cmdBuffer[10] = (byte)(Decimal.ToInt32(ManualThreshRed) & 0xff);      //LowByte
            cmdBuffer[11] = (byte)((Decimal.ToInt32(ManualThreshRed) >> 8) & 0xff);  //HignByte
            cmdBuffer[12] = (byte)(Decimal.ToInt32(ManualThreshGreen) & 0xff);      //LowByte
            cmdBuffer[13] = (byte)((Decimal.ToInt32(ManualThreshGreen) >> 8) & 0xff);  //HignByte
            cmdBuffer[14] = (byte)(Decimal.ToInt32(ManualThreshBlue) & 0xff);      //LowByte
            cmdBuffer[15] = (byte)((Decimal.ToInt32(ManualThreshBlue) >> 8) & 0xff);  //HignByte
            cmdBuffer[16] = (byte)(Decimal.ToInt32(ManualSaturationRed) & 0xff);      //LowByte
            cmdBuffer[17] = (byte)((Decimal.ToInt32(ManualSaturationRed) >> 8) & 0xff);  //HignByte
            cmdBuffer[18] = (byte)(Decimal.ToInt32(ManualSaturationGreen) & 0xff);      //LowByte
            cmdBuffer[19] = (byte)((Decimal.ToInt32(ManualSaturationGreen) >> 8) & 0xff);  //HignByte
            cmdBuffer[20] = (byte)(Decimal.ToInt32(ManualSaturationBlue) & 0xff);      //LowByte
            cmdBuffer[21] = (byte)((Decimal.ToInt32(ManualSaturationBlue) >> 8) & 0xff);  //HignByte
            cmdBuffer[22] = (byte)(Decimal.ToInt32(ManualDynamicThreshRed) & 0xff);      //LowByte
            cmdBuffer[23] = (byte)((Decimal.ToInt32(ManualDynamicThreshRed) >> 8) & 0xff);  //HignByte
            cmdBuffer[24] = (byte)(Decimal.ToInt32(ManualDynamicThreshGreen) & 0xff);      //LowByte
            cmdBuffer[25] = (byte)((Decimal.ToInt32(ManualDynamicThreshGreen) >> 8) & 0xff);  //HignByte
            Win32Api.WriteFile(OpenHIDHandle, cmdBuffer, 65, out pBytesRead, IntPtr.Zero);

            // Manual-mode counterparts of the 0x80 packet, at the same offsets and with the same
            // leftover bytes.
            cmdBuffer[0] = 0;
            cmdBuffer[1] = 0x02;
            cmdBuffer[2] = 0x01;
            cmdBuffer[3] = 0xE0;
            cmdBuffer[4] = 0x00;
            cmdBuffer[5] = 0x11;
            cmdBuffer[6] = 0;      //LowByte
            cmdBuffer[10] = (byte)(Decimal.ToInt32(ManualDynamicThreshBlue) & 0xff);      //LowByte
            cmdBuffer[11] = (byte)((Decimal.ToInt32(ManualDynamicThreshBlue) >> 8) & 0xff);  //HignByte
            cmdBuffer[12] = (byte)(Decimal.ToInt32(ManualJitterFilterThreshU) & 0xff);      //LowByte
            cmdBuffer[13] = (byte)((Decimal.ToInt32(ManualJitterFilterThreshU) >> 8) & 0xff);  //HignByte
            cmdBuffer[14] = (byte)(Decimal.ToInt32(ManualJitterFilterThreshD) & 0xff);      //LowByte
            cmdBuffer[15] = (byte)((Decimal.ToInt32(ManualJitterFilterThreshD) >> 8) & 0xff);  //HignByte
            cmdBuffer[16] = (byte)(Decimal.ToInt32(ManualJitterFilterThreshL) & 0xff);      //LowByte
            cmdBuffer[17] = (byte)((Decimal.ToInt32(ManualJitterFilterThreshL) >> 8) & 0xff);  //HignByte
            cmdBuffer[18] = (byte)(Decimal.ToInt32(ManualJitterFilterThreshR) & 0xff);      //LowByte
            cmdBuffer[19] = (byte)((Decimal.ToInt32(ManualJitterFilterThreshR) >> 8) & 0xff);  //HignByte
            cmdBuffer[20] = (byte)(Decimal.ToInt32(ManualMinPunchWidthXthresh) & 0xff);      //LowByte
            cmdBuffer[21] = (byte)((Decimal.ToInt32(ManualMinPunchWidthXthresh) >> 8) & 0xff);  //HignByte
            cmdBuffer[22] = (byte)(Decimal.ToInt32(ManualMinPunchWidthYthresh) & 0xff);      //LowByte
            cmdBuffer[23] = (byte)((Decimal.ToInt32(ManualMinPunchWidthYthresh) >> 8) & 0xff);  //HignByte
            cmdBuffer[24] = (byte)(Decimal.ToInt32(ManualMinPunchWidthXYthresh) & 0xff);      //LowByte
            cmdBuffer[25] = (byte)((Decimal.ToInt32(ManualMinPunchWidthXYthresh) >> 8) & 0xff);  //HignByte
            Win32Api.WriteFile(OpenHIDHandle, cmdBuffer, 65, out pBytesRead, IntPtr.Zero);

            // The reload handler runs only after all eight packets have been written.
            btn_reload_Click(null, null);
            #endregion


        }
    }





    private void numeric_smoothing_ValueChanged(object sender, EventArgs e)
    {
        // Each change is passed straight to JitterSmooth, with the decimal value truncated to an
        // int.
        JitterSmooth((int)numeric_smoothing.Value);
    }


    /// <summary>
    /// Checked is not tested, so this handler runs whenever the button's state changes, whether it
    /// is being checked or unchecked.
    /// </summary>
    private void radioFront_CheckedChanged(object sender, EventArgs e)
    {
        SetCMOSImageStatus(0, 1);
    }
    private void radioCeiling_CheckedChanged(object sender, EventArgs e)
    {
        SetCMOSImageStatus(1, 1);
    }



    #region Shorcut menu
    /// <summary>
    /// Creates a new modeless ThresholdForm on each call and wires its load, exit, scroll and
    /// closing events to the handlers below. The tray menu stays disabled until
    /// btn_Threshold_Exit_Click enables it again.
    /// </summary>
    private void Menu_Threshold_Adjust_Click(object sender, EventArgs e)
    {
        thresholdDialog = new ThresholdForm();
        thresholdDialog.Load += new EventHandler(thresholdDialog_Load);
        thresholdDialog.btn_Threshold_Exit.Click += new EventHandler(btn_Threshold_Exit_Click);
        thresholdDialog.ThresholdtrackBar.Scroll += new EventHandler(thresholdDialog_Scroll);
        thresholdDialog.FormClosing += new FormClosingEventHandler(thresholdDialog_FormClosing);
        thresholdDialog.Show();
        notifyIcon1.ContextMenuStrip.Enabled = false;
    }
    private void thresholdDialog_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Cancels every close request, including the title-bar button, so the dialog is left
        // through its exit button.
        e.Cancel = true;
    }

    private void thresholdDialog_Load(object sender, EventArgs e)
    {

        // Draws CalibrationPoints on the dialog and sets the localized captions before the track
        // bar is positioned.
        DrawPointOnThresholdForm(CalibrationPoints, 0);

        thresholdDialog.btn_Threshold_Exit.Text = LaserexitStr;
        thresholdDialog.Text = Menu_Threshold_Adjust.Text;
        thresholdDialog.label1.Text = SensitivityStr + ":";

        #region Show default sensitivity level according to the threshold
        
        // Maps the current threshold to a level from 1 to 10, where a lower threshold gives a
        // higher level: 61 gives 1 and 24 gives 10. A value inside the range but missing from the
        // table, such as 50, falls back to level 4.
        if (numeric_threshold.Value >= 24 && numeric_threshold.Value <= 61)
        {
            switch ((int)numeric_threshold.Value)
            {
                case 61:
                    thresholdDialog.ThresholdtrackBar.Value = 1;
                    break;

                case 56:
                    thresholdDialog.ThresholdtrackBar.Value = 2;
                    break;

                case 51:
                    thresholdDialog.ThresholdtrackBar.Value = 3;
                    break;

                case 46:
                    thresholdDialog.ThresholdtrackBar.Value = 4;
                    break;

                case 42:
                    thresholdDialog.ThresholdtrackBar.Value = 5;
                    break;

                case 38:
                    thresholdDialog.ThresholdtrackBar.Value = 6;
                    break;

                case 34:
                    thresholdDialog.ThresholdtrackBar.Value = 7;
                    break;

                case 30:
                    thresholdDialog.ThresholdtrackBar.Value = 8;
                    break;

                case 27:
                    thresholdDialog.ThresholdtrackBar.Value = 9;
                    break;

                case 24:
                    thresholdDialog.ThresholdtrackBar.Value = 10;
                    break;

                default:
                    thresholdDialog.ThresholdtrackBar.Value = 4;
                    break;
            }
        }
        else
        {
            // A value below 24 or above 61 shows a message and also falls back to level 4, which
            // the Scroll handler maps to 46.
            MessageBox.Show(" Sensitivity level is out of range.");
            thresholdDialog.ThresholdtrackBar.Value = 4;

        }
        #endregion

    }
    // The level moved sets the threshold by the table above; numeric_threshold sends it.
    private void thresholdDialog_Scroll(object sender, EventArgs e)
    {
        // Level n selects entry n-1, so level 3 gives 51. A track bar value outside 1 to 10 would
        // index past the ten entries. This array must remain the inverse of the switch in
        // thresholdDialog_Load.
        numeric_threshold.Value = new int[] { 61, 56, 51, 46, 42, 38, 34, 30, 27, 24 }[thresholdDialog.ThresholdtrackBar.Value - 1];
    }
    private void btn_Threshold_Exit_Click(object sender, EventArgs e)
    {
        // Enables the tray menu again after Menu_Threshold_Adjust_Click disabled it. The setting
        // is saved through btn_writeFlash_Click only after the dialog is gone.
        notifyIcon1.ContextMenuStrip.Enabled = true;
        // Close raises FormClosing, which thresholdDialog_FormClosing cancels, so Dispose is the
        // call that removes the dialog.
        thresholdDialog.Close();
        thresholdDialog.Dispose();

        btn_writeFlash_Click(null, null);
    }

    private void ThresholdtrackBar_ValueChanged(object sender, EventArgs e)
    {
        
        #region Shorcut Threshold
        try
        {

            // When MaskOrCalibration is 3, the auto popup is closed, its touch-mode highlight is
            // cleared and MaskOrCalibration goes back to 0.
            if (MaskOrCalibration == 3)
            {
                autopopupDialg.Close();
                NewUI.pictureBoxTouchModeBar.Image = null;
                NewUI.pictureBoxTouchMode.BackColor = NewUI.labelTouchMode.BackColor = NewUI.labelTouchModeSelect.BackColor = Color.White;
                NewUI.picturetitle.Image = Resources.bar1;
                MaskOrCalibration = 0;
            }
            // Returns the touch mode, touch area and calibration entries to their unselected look:
            // down arrows, no bar image, white backgrounds and the bar1 title.
            NewUI.pictureBoxTouchModeSelect.Image = Resources.icon_arrow_dw;
            NewUI.pictureBoxTouchModeBar.Image = null;
            NewUI.pictureBoxTouchMode.BackColor = NewUI.labelTouchMode.BackColor = NewUI.labelTouchModeSelect.BackColor = Color.White;
            NewUI.picturetitle.Image = Resources.bar1;
            NewUI.pictureBoxTouchAreaSelect.Image = Resources.icon_arrow_dw;
            NewUI.pictureBoxTouchAreaBar.Image = null;
            NewUI.pictureBoxTouchArea.BackColor = NewUI.labelTouchArea.BackColor = NewUI.labelTouchAreaSelect.BackColor = Color.White;
            NewUI.pictureBoxCalibrationBar.Image = null;
            NewUI.pictureBoxcalibration.BackColor = NewUI.labelCalibration.BackColor = NewUI.labelCalibrationSelect.BackColor = Color.White;
            NewUI.pictureBoxcalibrationSelect.Image = Resources.icon_arrow_dw;

            // This handler reads NewUI's own track bar, not the dialog's.
            NewUI.labelSensivity.Text = NewUI.ThresholdtrackBar.Value.ToString();
            // Unlike the dialog, the level indexes TouchModeThresholdArray and TouchModeGainArray
            // directly, without subtracting 1. Both arrays therefore need an entry at every value
            // the track bar can take.
            numeric_threshold.Value = TouchModeThresholdArray[NewUI.ThresholdtrackBar.Value];

            Sensivity = NewUI.ThresholdtrackBar.Value;
            // TouchModeThreshold is read back from numeric_threshold, so it holds the value the
            // control accepted before writeSettingToINI saves it.
            TouchModeThreshold = (int)numeric_threshold.Value;
            numeric_AGain.Value = TouchModeGainArray[NewUI.ThresholdtrackBar.Value];
            writeSettingToINI();
        }
        catch (System.Exception)
        {
            // Any exception, such as an index past an array or a value outside numeric_threshold's
            // Minimum to Maximum, falls back to entry 4 and sensitivity 4 and still saves.
            // numeric_AGain keeps whatever value it had.
            numeric_threshold.Value = TouchModeThresholdArray[4];
            Sensivity = (int)4;
            TouchModeThreshold = (int)numeric_threshold.Value;
            writeSettingToINI();
        }
        #endregion

    }

    private void button7_Click(object sender, EventArgs e)
    {
        manualMaskToolStripMenuItem_Click(null, null);
    }

    private void Menu_Default_Click(object sender, EventArgs e)
    {
        // Applies the defaults at once with no confirmation, unlike toolStripMenuDefault_Click.
        button5_Click(null, null);
    }
    private void button9_Click(object sender, EventArgs e)
    {
        // Empties listBox2 and changes nothing else.
        listBox2.Items.Clear();
    }

    private void checkBoxMask_CheckedChanged(object sender, EventArgs e)
    {
    }

    private void InstallationOFFMenuItem_Click(object sender, EventArgs e)
    {
        // Leaves installation mode: clears engmode and hides the laser beam, auto mask, manual
        // mask and default items. Both check marks are set so that only one stays checked.
        InstallationOFFMenuItem.Checked = true;
        InstallationONMenuItem.Checked = false;
        engmode = false;
        Menu_LaserBeam_Adjust.Visible = false;
        autoMaskToolStripMenuItem.Visible = false;
        manualMaskToolStripMenuItem.Visible = false;
        Menu_Default.Visible = false;
    }

    private void InstallationONMenuItem_Click(object sender, EventArgs e)
    {
        InstallationOFFMenuItem.Checked = false;
        InstallationONMenuItem.Checked = true;
        // Does the reverse of the OFF handler, setting engmode and showing the same four items.
        engmode = true;
        Menu_LaserBeam_Adjust.Visible = true;
        autoMaskToolStripMenuItem.Visible = true;
        manualMaskToolStripMenuItem.Visible = true;
        Menu_Default.Visible = true;

    }
    /// <summary>
    /// Applies an on or off state to the check marks, LaserSyncTrigger and the menu caption. It
    /// returns its argument so the caller can store it, as Menu_TouchFunction_Click does with
    /// LaserONflag.
    /// </summary>
    private bool TouchFunctionONOFF(bool onoff)
    {
        if (onoff)
        {
            TouchFunctionOFFMenuItem.Checked = false;
            TouchFunctionONMenuItem.Checked = true;
            LaserSyncTrigger(true);
            Menu_TouchFunction.Text = ToucgFunInfo + "          " + MenuON;
        }
        else
        {
            TouchFunctionOFFMenuItem.Checked = true;
            TouchFunctionONMenuItem.Checked = false;
            LaserSyncTrigger(false);
            Menu_TouchFunction.Text = ToucgFunInfo + "          " + MenuOFF;
        }
        return onoff;
    }

    private void TouchFunctionONMenuItem_Click(object sender, EventArgs e)
    {




    }

    private void TouchFunctionOFFMenuItem_Click(object sender, EventArgs e)
    {



    }
    private void Menu_TouchFunction_Click(object sender, EventArgs e)
    {
        // Toggles based on LaserONflag. Turning on needs no confirmation; turning off asks with
        // TouchOFFInfo, and Cancel leaves everything as it was.
        if (LaserONflag == false)
        {
            TouchFunctionOFFMenuItem.Checked = false;
            TouchFunctionONMenuItem.Checked = true;

            LaserONflag = TouchFunctionONOFF(true);
            Menu_TouchFunction.Text = ToucgFunInfo + "          " + MenuON;
        }
        else
        {
            DialogResult dialogResult = MessageBox.Show(TouchOFFInfo, "Info.", MessageBoxButtons.OKCancel);
            if (dialogResult == DialogResult.OK)
            {
                TouchFunctionOFFMenuItem.Checked = true;
                TouchFunctionONMenuItem.Checked = false;
                LaserONflag = TouchFunctionONOFF(false);
                Menu_TouchFunction.Text = ToucgFunInfo + "          " + MenuOFF;

            }
        }



    }


    #endregion

    #region toolstrip check menu
    private void toolStripMenuInstallation_Click(object sender, EventArgs e)
    {
        // Shares engmode with the Installation ON and OFF items but updates only the toolstrip's
        // laser beam, default, auto and manual mask items and its own caption.
        if (engmode)
        {
            engmode = false;
            toolStripMenuLaserBeam.Visible = false;
            toolStripMenuDefault.Visible = false;
            toolStripMenuInstallation.Text = InstallMode + "          " + MenuOFF;
            toolStripMenuAAuto.Visible = false;
            toolStripMenuAManual.Visible = false;
        }
        else
        {
            engmode = true;
            toolStripMenuLaserBeam.Visible = true;
            toolStripMenuDefault.Visible = true;
            toolStripMenuInstallation.Text = InstallMode + "          " + MenuON;
            toolStripMenuAAuto.Visible = true;
            toolStripMenuAManual.Visible = true;

        }




    }

    private void toolStripMenuDefault_Click(object sender, EventArgs e)
    {

        // Asks for confirmation before button5_Click rewrites the device defaults.
        DialogResult dialogResult = MessageBox.Show(defaultStr, "Info.", MessageBoxButtons.OKCancel);
        if (dialogResult == DialogResult.OK)
        {
            button5_Click(null, null);

        }
    }

    private void toolStripMenuAAuto_Click(object sender, EventArgs e)
    {
        autoMaskToolStripMenuItem_Click(null, null);
    }

    private void toolStripMenuAManual_Click(object sender, EventArgs e)
    {
        manualMaskToolStripMenuItem_Click(null, null);
    }

    private void toolStripMenuTouchArea_Click(object sender, EventArgs e)
    {
        // Runs the auto mask only outside installation mode; while engmode is set, this item does
        // nothing.
        if (engmode == false)
        {
            autoMaskToolStripMenuItem_Click(null, null);
        }
    }


    private void toolStripMenuLaserBeam_Click(object sender, EventArgs e)
    {
        Menu_LaserBeam_Adjust_Click(null, null);
    }


    private void toolStripMenuThreshold_Click(object sender, EventArgs e)
    {
        Menu_Threshold_Adjust_Click(null, null);
    }

    private void toolStripMenuCManual_Click(object sender, EventArgs e)
    {
        Menu_CalibrationManual_Click(null, null);
    }

    private void toolStripMenuCAuto_Click(object sender, EventArgs e)
    {
        Menu_CalibrationAuto_Click(null, null);
    }
    #endregion toolstrip check menu


    //Hot-keybutton calibration Test interface



    private void HotkeyForm_KeyDown(object sender, KeyEventArgs e)
    {
        // Key code 27 is Escape, which abandons hotkey calibration. The form is closed and
        // disposed, the flash timer stops, StepIndex returns to 0 and the cursor and key flags are
        // reset. StartHID then runs, and calibrationState is cleared last.
        if ((byte)e.KeyCode == 27)
        {
            HotkeyForm.Close();
            HotkeyForm.Dispose();
            flashTimer.Enabled = false;
            flashTimer.Stop();
            StepIndex = 0;
            cursorControl = true;
            IntoCalibration = false;
            KeyState = false;
            StartHID();
            calibrationState = 0;

        }

    }

    private void RMHotKeystate(Point hotkeypoint)
    {
        #region Hotkey process，根据增加的X和Y确定响应的代码片段
        // A point with X or Y equal to zero is ignored. (0,0) is also the empty value that
        // HotKeyBuffer is reset to after each step.
        if ((hotkeypoint.X != 0) && (hotkeypoint.Y != 0))
        {

            // The latest point is buffered only while Trigerflag is set.
            if (Trigerflag == true)
            {
                HotKeyBuffer.X = hotkeypoint.X;
                HotKeyBuffer.Y = hotkeypoint.Y;
                System.Diagnostics.Debug.WriteLine("X=" + HotKeyBuffer.X.ToString() + ",Y=" + HotKeyBuffer.Y.ToString());
            }


            // A step is recorded only when both flags are set. Both are cleared afterwards, so
            // each further step needs both to be set again elsewhere.
            if ((Delayflag == true) && (Trigerflag == true))
            {
                // StepIndex never goes past 10 and is advanced before the marker moves and the
                // point is stored.
                if (StepIndex != 10)
                {
                    StepIndex++;
                }

                targetred.Visible = false;
                targetarrow.Visible = false;
                // Marker rows are 33 pixels apart, starting at y 81 and centred on x 60. After the
                // first step StepIndex is 1, so the marker centres at (60, 114) and the label
                // reads Step 2, placed 200 pixels right of and 20 above the marker's corner.
                targetred.Location = new Point(60 - targetred.Width / 2, 81 + 33 * StepIndex - targetred.Height / 2);

                DisplayTextB.Text = "Step " + (StepIndex + 1).ToString();
                DisplayTextB.Location = new Point(targetred.Location.X + 200, targetred.Location.Y - 20);

                targetarrow.Location = new Point(targetred.Location.X + 100, targetred.Location.Y);
                targetarrow.Visible = true;
                targetred.Visible = true;
                // Plays chimes.wav from a fixed Windows path as feedback for each recorded step.
                SoundPlayer player = new SoundPlayer(@"c:\Windows\Media\chimes.wav");
                player.Play();
                // StepIndex has already been advanced, so the nth point lands at index n-1, and
                // HotKeypoints needs ten entries.
                HotKeypoints[StepIndex - 1] = HotKeyBuffer;
                HotKeyBuffer = new Point(0, 0);
                Delayflag = false;
                Trigerflag = false;
                // After the tenth point, all positions are written to the INI and the program
                // restarts and kills its process, the same way btn_Exit_Click does.
                if (StepIndex == 10)
                {
                    writeRMPositionsToINI(HotKeypoints);
                    Program.Run.Close();
                    Application.Restart();
                    System.Diagnostics.Process pro = System.Diagnostics.Process.GetCurrentProcess();
                    pro.Kill();

                }


            }

        }

        #endregion Hotkey process，根据增加的X和Y确定响应的代码片段

    }
    public void CloseRMHotKeyToINI(bool ONOFF)
    {
        // Sets DefaultON under location to 1 or 0, and does nothing when HotKeys.ini is not in the
        // startup folder.
        if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + @"\HotKeys.ini"))
        {
            if (ONOFF == true)
            {
                // Each branch opens its own TINI on the same file and disposes it when the using
                // block ends.
                using (TINI objTINI = new TINI(System.IO.Path.Combine(Application.StartupPath, "HotKeys.ini")))
                {

                    objTINI.setKeyValue("location", "DefaultON", "1");
                }
            }
            else
            {
                using (TINI objTINI = new TINI(System.IO.Path.Combine(Application.StartupPath, "HotKeys.ini")))
                {

                    objTINI.setKeyValue("location", "DefaultON", "0");
                }
            }

        }

    }

}
}
