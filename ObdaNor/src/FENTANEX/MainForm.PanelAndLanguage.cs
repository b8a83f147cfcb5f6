/*
 * Drives a HID device's settings from the main form and runs the language picker menu. Most device
 * handlers follow one sequence. They select the first VID_List entry and call ListForHidDevice
 * before passing OpenHIDHandle to a Worker, or they pass USBDevicePID instead. They then run one
 * of the Worker's Do…Work methods on a new thread and poll RequestWait until it returns 0xff or
 * CmdTimeout polls pass. Finally they read the result back through a Request… method, show it in
 * textBoxMSG and abort the thread. MaskOrCalibration is the shared state for the language menu:
 * the value is 4 while the LangsForm is open and 0 after it is closed here. Each language handler
 * closes the menu, stores a Language code, saves the settings and reloads the UI text.
 */
namespace FENTANEX
{
    using AForge.Imaging;
    using AForge.Imaging.Filters;
    using AForge.Video;
    using AForge.Video.DirectShow;
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO.Ports;
    using System.Media;
    using System.Threading;
    using System.Windows.Forms;

    public partial class MainForm : Form
    {
        /// <summary>
        /// Runs DoSetXPModeWork and shows the interactive mode the worker reports, with the legend
        /// 0 for mouse and 2 for touch. Nothing happens when VID_List is empty, because there is no
        /// item 0 to select.
        /// </summary>
        private void buttonMouseMode_Click(object sender, EventArgs e)
        {
            if (this.VID_List.Items.Count > 0)
            {
                // Item 0 is selected before ListForHidDevice runs, so every handler in this file
                // that uses OpenHIDHandle talks to the first listed device.
                this.VID_List.SelectedIndex = 0;
                this.ListForHidDevice(this.CompareDevice, this.DeviceType_List.Text, 0xc0000000, 3, false, false, 1);
                Worker worker = new Worker(this.OpenHIDHandle);
                Thread thread = new Thread(new ThreadStart(worker.DoSetXPModeWork));
                thread.Start();
                // Spins until the new thread reports IsAlive, so the polling below never starts
                // before the worker thread is running.
                while (thread.IsAlive != true)
                {
                }
                // num holds the last RequestWait result and num2 counts polls. The loop ends when
                // the worker returns 0xff, or after CmdTimeout + 1 polls, each of which sleeps
                // about 1 ms or more. With CmdTimeout at 500, for example, it gives up after 501
                // polls, roughly half a second at best. On timeout RequestStop is sent and num is
                // left not equal to 0xff.
                byte num = 0;
                int num2 = 0;
                while (num != 0xff)
                {
                    num = worker.RequestWait();
                    Thread.Sleep(1);
                    num2++;
                    if (num2 > this.CmdTimeout)
                    {
                        worker.RequestStop();
                        break;
                    }
                }
                // RequestValue is read whether the wait finished or timed out, so after a timeout
                // the shown value is whatever the worker holds at that moment.
                this.textBoxMSG.Text = "Interactive Mode >> " + worker.RequestValue() + "  << 0-Mouse ,2-Touch";
                // The worker thread is aborted only after its result has been read, in both the
                // finished and the timed-out case.
                thread.Abort();
            }
        }


        /// <summary>
        /// Asks the device to save its parameters through DoSaveParamWork. The message reports OK
        /// only when the poll loop saw 0xff, and Fail after a timeout.
        /// </summary>
        private void buttonSaveparam_Click(object sender, EventArgs e)
        {
            if (this.VID_List.Items.Count > 0)
            {
                this.VID_List.SelectedIndex = 0;
                this.ListForHidDevice(this.CompareDevice, this.DeviceType_List.Text, 0xc0000000, 3, false, false, 1);
                Worker worker = new Worker(this.OpenHIDHandle);
                Thread thread = new Thread(new ThreadStart(worker.DoSaveParamWork));
                thread.Start();
                while (thread.IsAlive != true)
                {
                }
                byte num = 0;
                int num2 = 0;
                while (num != 0xff)
                {
                    num = worker.RequestWait();
                    Thread.Sleep(1);
                    num2++;
                    if (num2 > this.CmdTimeout)
                    {
                        worker.RequestStop();
                        break;
                    }
                }
                this.textBoxMSG.Text = "Save Parameter >> " + (num == 0xff ? "OK" : "Fail");
                thread.Abort();
            }
        }


        /// <summary>
        /// Reads the 9-point calibration into srcX/srcY and the point labels, then forces
        /// pictureBoxCalibration to redraw at once.
        /// </summary>
        private void buttonGet9Point_Click(object sender, EventArgs e)
        {
            this.Get9Point();
            this.pictureBoxCalibration.Refresh();
        }
        /// <summary>
        /// Reads one batch of the 25-point calibration, addressed by USBDevicePID and without a
        /// VID_List check. calibrationpoins is the batch's first index: 0 fills Pt1–Pt10 from
        /// indices 0–9, 10 fills Pt11–Pt20 from indices 10–19, and 20 fills Pt21–Pt25 from indices
        /// 20–24. Any other value still sends the request and writes the message, but updates no
        /// labels.
        /// </summary>
        private void Get25Point(byte calibrationpoins)
        {
            Worker worker = new Worker(this.USBDevicePID, calibrationpoins);
            Thread thread = new Thread(new ThreadStart(worker.DoGetDriverLessCalibrationData25P));
            thread.Start();
            while (thread.IsAlive != true)
            {
            }
            byte num = 0;
            int num2 = 0;
            while (num != 0xff)
            {
                num = worker.RequestWait();
                Thread.Sleep(1);
                num2++;
                if (num2 > this.CmdTimeout)
                {
                    worker.RequestStop();
                    break;
                }
            }
            // srcX and srcY are passed by ref so RequestCalibration25 can fill or replace them.
            // Case 20 reads index 24, so both arrays must hold at least 25 entries after this
            // call.
            worker.RequestCalibration25(ref this.srcX, ref this.srcY, calibrationpoins);
            this.textBoxMSG.Text = "Calibration25 >> Type " + calibrationpoins;
            switch (calibrationpoins)
            {
                case 0:
                    this.Pt1_list25.Text = "(" + this.srcX[0] + "," + this.srcY[0] + ")";
                    this.Pt2_list25.Text = "(" + this.srcX[1] + "," + this.srcY[1] + ")";
                    this.Pt3_list25.Text = "(" + this.srcX[2] + "," + this.srcY[2] + ")";
                    this.Pt4_list25.Text = "(" + this.srcX[3] + "," + this.srcY[3] + ")";
                    this.Pt5_list25.Text = "(" + this.srcX[4] + "," + this.srcY[4] + ")";
                    this.Pt6_list25.Text = "(" + this.srcX[5] + "," + this.srcY[5] + ")";
                    this.Pt7_list25.Text = "(" + this.srcX[6] + "," + this.srcY[6] + ")";
                    this.Pt8_list25.Text = "(" + this.srcX[7] + "," + this.srcY[7] + ")";
                    this.Pt9_list25.Text = "(" + this.srcX[8] + "," + this.srcY[8] + ")";
                    this.Pt10_list25.Text = "(" + this.srcX[9] + "," + this.srcY[9] + ")";
                    break;

                case 10:
                    this.Pt11_list25.Text = "(" + this.srcX[10] + "," + this.srcY[10] + ")";
                    this.Pt12_list25.Text = "(" + this.srcX[11] + "," + this.srcY[11] + ")";
                    this.Pt13_list25.Text = "(" + this.srcX[12] + "," + this.srcY[12] + ")";
                    this.Pt14_list25.Text = "(" + this.srcX[13] + "," + this.srcY[13] + ")";
                    this.Pt15_list25.Text = "(" + this.srcX[14] + "," + this.srcY[14] + ")";
                    this.Pt16_list25.Text = "(" + this.srcX[15] + "," + this.srcY[15] + ")";
                    this.Pt17_list25.Text = "(" + this.srcX[0x10] + "," + this.srcY[0x10] + ")";
                    this.Pt18_list25.Text = "(" + this.srcX[0x11] + "," + this.srcY[0x11] + ")";
                    this.Pt19_list25.Text = "(" + this.srcX[0x12] + "," + this.srcY[0x12] + ")";
                    this.Pt20_list25.Text = "(" + this.srcX[0x13] + "," + this.srcY[0x13] + ")";
                    break;

                case 20:
                    this.Pt21_list25.Text = "(" + this.srcX[20] + "," + this.srcY[20] + ")";
                    this.Pt22_list25.Text = "(" + this.srcX[0x15] + "," + this.srcY[0x15] + ")";
                    this.Pt23_list25.Text = "(" + this.srcX[0x16] + "," + this.srcY[0x16] + ")";
                    this.Pt24_list25.Text = "(" + this.srcX[0x17] + "," + this.srcY[0x17] + ")";
                    this.Pt25_list25.Text = "(" + this.srcX[0x18] + "," + this.srcY[0x18] + ")";
                    break;
            }
            thread.Abort();
        }

        /// <summary>
        /// Reads 9 calibration points through DoGetCalibtationWork into srcX/srcY. The device order
        /// is not the label order: indices 0, 6, 2 and 8 go to Pt1–Pt4, and indices 1, 4, 7, 5 and
        /// 3 go to labelML, labelMC, labelMR, labelMU and labelMB. Does nothing when VID_List is
        /// empty.
        /// </summary>
        private void Get9Point()
        {
            if (this.VID_List.Items.Count > 0)
            {
                this.VID_List.SelectedIndex = 0;
                this.ListForHidDevice(this.CompareDevice, this.DeviceType_List.Text, 0xc0000000, 3, false, false, 1);
                Worker worker = new Worker(this.OpenHIDHandle);
                Thread thread = new Thread(new ThreadStart(worker.DoGetCalibtationWork));
                thread.Start();
                while (thread.IsAlive != true)
                {
                }
                byte num = 0;
                int num2 = 0;
                while (num != 0xff)
                {
                    num = worker.RequestWait();
                    Thread.Sleep(1);
                    num2++;
                    if (num2 > this.CmdTimeout)
                    {
                        worker.RequestStop();
                        break;
                    }
                }
                // Writes the shared srcX/srcY fields, which Get25Point also writes, so whichever
                // calibration read ran last determines their contents.
                worker.RequestCalibration(ref this.srcX, ref this.srcY);
                this.textBoxMSG.Text = "Calibration >> " + worker.RequestValue();
                this.Pt1_list.Text = "(" + this.srcX[0] + "," + this.srcY[0] + ")";
                this.Pt2_list.Text = "(" + this.srcX[6] + "," + this.srcY[6] + ")";
                this.Pt3_list.Text = "(" + this.srcX[2] + "," + this.srcY[2] + ")";
                this.Pt4_list.Text = "(" + this.srcX[8] + "," + this.srcY[8] + ")";
                this.labelML.Text = "(" + this.srcX[1] + "," + this.srcY[1] + ")";
                this.labelMC.Text = "(" + this.srcX[4] + "," + this.srcY[4] + ")";
                this.labelMR.Text = "(" + this.srcX[7] + "," + this.srcY[7] + ")";
                this.labelMU.Text = "(" + this.srcX[5] + "," + this.srcY[5] + ")";
                this.labelMB.Text = "(" + this.srcX[3] + "," + this.srcY[3] + ")";
                thread.Abort();
            }
        }
       
        /// <summary>
        /// Sends the CMOS mode pair 0 and 1 through DoSetCMOSModeWork;
        /// radioFrontCeiling_CheckedChanged sends 1 and 1. Checked is never tested, so the command
        /// is sent on every state change, including when this button becomes unchecked.
        /// </summary>
        private void radioFrontDesktop_CheckedChanged(object sender, EventArgs e)
        {
            if (this.VID_List.Items.Count > 0)
            {
                this.VID_List.SelectedIndex = 0;
                this.ListForHidDevice(this.CompareDevice, this.DeviceType_List.Text, 0xc0000000, 3, false, false, 1);
                Worker worker = new Worker(this.OpenHIDHandle, 0, 1);
                Thread thread = new Thread(new ThreadStart(worker.DoSetCMOSModeWork));
                thread.Start();
                while (thread.IsAlive != true)
                {
                }
                byte num = 0;
                int num2 = 0;
                while (num != 0xff)
                {
                    num = worker.RequestWait();
                    Thread.Sleep(1);
                    num2++;
                    if (num2 > this.CmdTimeout)
                    {
                        worker.RequestStop();
                        break;
                    }
                }
                byte byValue = 0;
                byte stockmodevalue = 0;
                // RequestSetValue fills its first argument with the value labelled D/C and its
                // second with F/R. Both start at 0, so they show 0 if the worker leaves them
                // unchanged.
                worker.RequestSetValue(ref stockmodevalue, ref byValue);
                this.textBoxMSG.Text = "Set CMOS >> D/C :" + stockmodevalue + " ,F/R :" + byValue;
                thread.Abort();
            }
        }

        /// <summary>
        /// Reads the CMOS mode, shows the status and both values, and returns the D/C value.
        /// Returns 0 without contacting the device when VID_List is empty.
        /// </summary>
        private byte GetCMOSMode()
        {
            if (this.VID_List.Items.Count > 0)
            {
                this.VID_List.SelectedIndex = 0;
                this.ListForHidDevice(this.CompareDevice, this.DeviceType_List.Text, 0xc0000000, 3, false, false, 1);
                Worker worker = new Worker(this.OpenHIDHandle);
                Thread thread = new Thread(new ThreadStart(worker.DoGetCMOSModeWork));
                thread.Start();
                while (thread.IsAlive != true)
                {
                }
                byte num = 0;
                int num2 = 0;
                while (num != 0xff)
                {
                    num = worker.RequestWait();
                    Thread.Sleep(1);
                    num2++;
                    if (num2 > this.CmdTimeout)
                    {
                        worker.RequestStop();
                        break;
                    }
                }
                // All three start at 0xff and keep that value if RequestGetValue leaves them
                // unchanged. Its return value is a status in which 0 means success, matching the
                // "0=OK" prefix of the message.
                byte num4 = 0xff;
                byte num5 = 0xff;
                byte num6 = 0xff;
                num6 = worker.RequestGetValue(ref num5, ref num4);
                this.textBoxMSG.Text = "0=OK: " + num6 + " Get CMOS >> D/C :" + num5 + " ,F/R :" + num4;
                thread.Abort();
                // On success only, the serial text is rebuilt as "5" followed by the D/C byte: D/C
                // 1 gives "51" and D/C 0 gives "50". It is then written through
                // buttonWriteSN_Click with null sender and args.
                if (num6 == 0)
                {
                    this.textBoxSerial.Text = "5" + num5;
                    this.buttonWriteSN_Click(null, null);
                }
                // The D/C value is returned on failure too, so callers receive whatever
                // RequestGetValue left there, or 0xff if it was untouched.
                return num5;
            }
            return 0;
        }

        /// <summary>
        /// Same flow as radioFrontDesktop_CheckedChanged, except the Worker gets 1 and 1; it too
        /// fires on both checking and unchecking.
        /// </summary>
        private void radioFrontCeiling_CheckedChanged(object sender, EventArgs e)
        {
            if (this.VID_List.Items.Count > 0)
            {
                this.VID_List.SelectedIndex = 0;
                this.ListForHidDevice(this.CompareDevice, this.DeviceType_List.Text, 0xc0000000, 3, false, false, 1);
                Worker worker = new Worker(this.OpenHIDHandle, 1, 1);
                Thread thread = new Thread(new ThreadStart(worker.DoSetCMOSModeWork));
                thread.Start();
                while (thread.IsAlive != true)
                {
                }
                byte num = 0;
                int num2 = 0;
                while (num != 0xff)
                {
                    num = worker.RequestWait();
                    Thread.Sleep(1);
                    num2++;
                    if (num2 > this.CmdTimeout)
                    {
                        worker.RequestStop();
                        break;
                    }
                }
                byte byValue = 0;
                byte stockmodevalue = 0;
                worker.RequestSetValue(ref stockmodevalue, ref byValue);
                this.textBoxMSG.Text = "Set CMOS >> D/C :" + stockmodevalue + " ,F/R :" + byValue;
                thread.Abort();
            }
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            this.Exit();
        }

        /// <summary>
        /// The About menu item reuses the pictureBox2 click handler, passing null sender and args.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.pictureBox2_Click(null, null);
        }

        /// <summary>
        /// Builds a borderless modal dialog in code and returns the result of ShowDialog. The title
        /// appears as "title :" at the top left with SPName beside it, promptText below, and OKText
        /// on a button whose DialogResult is OK, so clicking it closes the dialog with that result.
        /// Langindex 5, the code LangKO_Click stores in Language, switches the prompt, title and
        /// button to the 新細明體 font at 11 pt. Any other value uses Arial at 10 pt.
        /// </summary>
        public static DialogResult UserAboutBox(string title, string promptText, string SPName, string OKText, int Langindex)
        {
            Form form = new Form();
            Label label = new Label();
            Label label2 = new Label();
            Label label3 = new Label();
            Label label4 = new Label();
            TextBox box = new TextBox();
            Button button = new Button();
            FontFamily family = new FontFamily("Arial");
            Font font = new Font(family, 10f);
            string str = "Arial";
            string str2 = "新細明體";
            if (Langindex != 5)
            {
                label2.Font = new Font(str, 10f);
                label3.Font = new Font(str, 10f);
                button.Font = new Font(str, 10f);
            }
            else
            {
                label2.Font = new Font(str2, 11f);
                label3.Font = new Font(str2, 11f);
                button.Font = new Font(str2, 11f);
            }
            label2.AutoSize = true;
            label3.AutoSize = true;
            label4.AutoSize = true;
            label2.Text = promptText;
            label2.BackColor = Color.Transparent;
            label2.SetBounds(40, 0x37, 0x174, 13);
            // y is the shared top row, 25 px, for the title, SPName and label4.
            int y = 0x19;
            label.AutoSize = true;
            label.Text = SPName;
            label.BackColor = Color.Transparent;
            label.SetBounds(120, y, 0x174, 13);
            label.Font = font;
            // label4 is added to the form but set invisible below, so its text is never shown.
            label4.Text = "2016-4-27";
            label4.BackColor = Color.Transparent;
            label4.SetBounds(180, y, 0x174, 13);
            label4.Font = font;
            label4.Visible = false;
            label3.Text = title + " :";
            label3.BackColor = Color.Transparent;
            label3.SetBounds(40, y, 0x174, 13);
            button.Text = OKText;
            button.ForeColor = Color.Black;
            // Alpha 0 gives the button a fully transparent background colour behind the btn_ok_p
            // image.
            button.BackColor = Color.FromArgb(0, 0xff, 0xff, 0xff);
            button.Image = FENTANEX.Properties.Resources.btn_ok_p;
            button.DialogResult = DialogResult.OK;
            button.SetBounds(0x121, 100, 0x48, 30);
            button.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            // The client area starts at 398 × 156 px. The next line widens it when the auto-sized
            // prompt's right edge passes 388 px; for example, a prompt ending at x = 500 gives a
            // form 510 px wide.
            form.ClientSize = new Size(0x18e, 0x9c);
            form.Controls.AddRange(new Control[] { label, label4, label2, label3, button });
            form.ClientSize = new Size(Math.Max(0x18e, label2.Right + 10), form.ClientSize.Height);
            form.FormBorderStyle = FormBorderStyle.None;
            form.BackgroundImage = FENTANEX.Properties.Resources.win_popup_warning_1;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.AcceptButton = button;
            form.ControlBox = false;
            // KeyPreview lets form_KeyUp receive key releases even while the OK button has focus.
            form.KeyPreview = true;
            form.KeyUp += new KeyEventHandler(MainForm.form_KeyUp);
            form.ShowInTaskbar = false;
            return form.ShowDialog();
        }



        /// <summary>
        /// Sends the spinner value as one byte to DoSetGain4Work by USBDevicePID, with no VID_List
        /// check, and shows the value the worker reports against the 0–15 range in the message. The
        /// decimal-to-byte cast throws if the value is outside 0–255.
        /// </summary>
        private void numericGain4_ValueChanged(object sender, EventArgs e)
        {
            Worker worker = new Worker(this.USBDevicePID, (byte)this.numericGain4.Value);
            Thread thread = new Thread(new ThreadStart(worker.DoSetGain4Work));
            thread.Start();
            while (thread.IsAlive != true)
            {
            }
            byte num = 0;
            int num2 = 0;
            while (num != 0xff)
            {
                num = worker.RequestWait();
                Thread.Sleep(1);
                num2++;
                if (num2 > this.CmdTimeout)
                {
                    worker.RequestStop();
                    break;
                }
            }
            this.textBoxMSG.Text = "UVC Gain >> (0~15) :" + worker.RequestValue();
            thread.Abort();
        }
        private void numericUpAWBHigh_ValueChanged(object sender, EventArgs e)
        {
            if (this.VID_List.Items.Count > 0)
            {
                this.VID_List.SelectedIndex = 0;
                this.ListForHidDevice(this.CompareDevice, this.DeviceType_List.Text, 0xc0000000, 3, false, false, 1);
                // Splits the spinner value into a low and a high byte for DoSetAWBGainWork; for
                // example, 300 becomes 44 (0x2C) and 1. Converting to int first lets the mask and
                // shift apply, so values above 255 never reach the byte cast unmasked.
                Worker worker = new Worker(this.OpenHIDHandle, (byte)(((int)this.numericUpAWBHigh.Value) & 0xff), (byte)((((int)this.numericUpAWBHigh.Value) >> 8) & 0xff));
                Thread thread = new Thread(new ThreadStart(worker.DoSetAWBGainWork));
                thread.Start();
                while (thread.IsAlive != true)
                {
                }
                byte num = 0;
                int num2 = 0;
                while (num != 0xff)
                {
                    num = worker.RequestWait();
                    Thread.Sleep(1);
                    num2++;
                    if (num2 > this.CmdTimeout)
                    {
                        worker.RequestStop();
                        break;
                    }
                }
                byte byValue = 0;
                byte stockmodevalue = 0;
                // Unlike the other handlers, this call passes byValue first and treats it as the
                // low byte, with stockmodevalue as the high byte. The message rebuilds the 16-bit
                // value: high 1 and low 44 give 1 × 256 + 44 = 300.
                worker.RequestSetValue(ref byValue, ref stockmodevalue);
                this.textBoxMSG.Text = "AWB Gain >> " + ((stockmodevalue * 0x100) + byValue);
                thread.Abort();
            }
        }

        /// <summary>
        /// Sends numericUpSNRGain and numericUpSNRGain2 as two bytes through DoSetSNRGainModeWork
        /// by USBDevicePID, with no VID_List check. Both values must be 0–255 or the byte casts
        /// throw.
        /// </summary>
        private void numericUpSNRGain_ValueChanged(object sender, EventArgs e)
        {
            Worker worker = new Worker(this.USBDevicePID, (byte)this.numericUpSNRGain.Value, (byte)this.numericUpSNRGain2.Value);
            Thread thread = new Thread(new ThreadStart(worker.DoSetSNRGainModeWork));
            thread.Start();
            while (thread.IsAlive != true)
            {
            }
            byte num = 0;
            int num2 = 0;
            while (num != 0xff)
            {
                num = worker.RequestWait();
                Thread.Sleep(1);
                num2++;
                if (num2 > this.CmdTimeout)
                {
                    worker.RequestStop();
                    break;
                }
            }
            byte byValue = 0;
            byte stockmodevalue = 0;
            // The first argument is shown as "Gain (low)" and the second as "Gain (high)".
            worker.RequestSetValue(ref stockmodevalue, ref byValue);
            this.textBoxMSG.Text = "SNR Gain >> Gain (high) :" + byValue + " Gain (low) :" + stockmodevalue;
            thread.Abort();
        }

        /// <summary>
        /// Same flow as the SNR handler, but it goes through the HID handle and needs a VID_List
        /// entry. numericUpGAGC and numericUpGAGC2 are the two bytes, and DoSetGAGCGainWork is the
        /// job.
        /// </summary>
        private void numericUpGAGC_ValueChanged(object sender, EventArgs e)
        {
            if (this.VID_List.Items.Count > 0)
            {
                this.VID_List.SelectedIndex = 0;
                this.ListForHidDevice(this.CompareDevice, this.DeviceType_List.Text, 0xc0000000, 3, false, false, 1);
                Worker worker = new Worker(this.OpenHIDHandle, (byte)this.numericUpGAGC.Value, (byte)this.numericUpGAGC2.Value);
                Thread thread = new Thread(new ThreadStart(worker.DoSetGAGCGainWork));
                thread.Start();
                while (thread.IsAlive != true)
                {
                }
                byte num = 0;
                int num2 = 0;
                while (num != 0xff)
                {
                    num = worker.RequestWait();
                    Thread.Sleep(1);
                    num2++;
                    if (num2 > this.CmdTimeout)
                    {
                        worker.RequestStop();
                        break;
                    }
                }
                byte byValue = 0;
                byte stockmodevalue = 0;
                worker.RequestSetValue(ref stockmodevalue, ref byValue);
                this.textBoxMSG.Text = "GAGC Gain >> Gain (high) :" + byValue + " Gain (low) :" + stockmodevalue;
                thread.Abort();
            }
        }
        /// <summary>
        /// This handler and the other empty handlers below do nothing when raised.
        /// </summary>
        private void Userpanel_Paint(object sender, PaintEventArgs e)
        {

        }
        private void pictureBoxTouchModeBar_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void labelTouchMode_MouseDown(object sender, MouseEventArgs e)
        {

        }

        private void labelTouchModeSelect_Click(object sender, EventArgs e)
        {
        }

        private void labelTouchAreaSelect_Click(object sender, EventArgs e)
        {
        }

        private void autopopupDialg_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Closes the language menu if it is open (MaskOrCalibration 4). Then it brings the
        /// top-level window titled SP3 to the front if FindWindow finds one. pictureBoxS2_Click
        /// does the same.
        /// </summary>
        private void pictureBoxS1_Click(object sender, EventArgs e)
        {
            if (this.MaskOrCalibration == 4)
            {
                this.MaskOrCalibration = 0;
                // Close raises FormClosed, so multilangDialog_FormClosed re-enables the functions
                // when a device is on.
                this.multilangDialog.Close();
            }
            // FindWindow with a null class matches on title alone; a zero handle means no such
            // window was found, and the focus call is skipped.
            IntPtr hwnd = FENTANEX.Win32Api.FindWindow(null, "SP3");
            if (hwnd != IntPtr.Zero)
            {
                FENTANEX.Win32Api.SetForegroundWindow(hwnd);
            }
        }

        private void pictureBoxSensitivitySelect_Click(object sender, EventArgs e)
        {
        }

        private void labelSensivity_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Identical to pictureBoxS1_Click: closes an open language menu, then brings the SP3
        /// window forward.
        /// </summary>
        private void pictureBoxS2_Click(object sender, EventArgs e)
        {
            if (this.MaskOrCalibration == 4)
            {
                this.MaskOrCalibration = 0;
                this.multilangDialog.Close();
            }
            IntPtr hwnd = FENTANEX.Win32Api.FindWindow(null, "SP3");
            if (hwnd != IntPtr.Zero)
            {
                FENTANEX.Win32Api.SetForegroundWindow(hwnd);
            }
        }

        private void comboBoxS1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void pictureBoxS1_Click_1(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Acts as a toggle for the language menu. At state 0 it opens the menu and disables the
        /// other functions, and at state 4 it closes the menu. Any other MaskOrCalibration value
        /// only brings SP3 forward.
        /// </summary>
        private void pictureBoxS3_Click(object sender, EventArgs e)
        {
            IntPtr hwnd = FENTANEX.Win32Api.FindWindow(null, "SP3");
            if (hwnd != IntPtr.Zero)
            {
                FENTANEX.Win32Api.SetForegroundWindow(hwnd);
            }
            if (this.MaskOrCalibration == 0)
            {
                this.CallLangsMenu();
                this.EnableFunction(false);
            }
            else if (this.MaskOrCalibration == 4)
            {
                this.MaskOrCalibration = 0;
                this.multilangDialog.Close();
            }
        }

        /// <summary>
        /// Creates a new LangsForm on each call and places it relative to pictureBoxS3. It hooks
        /// each language entry to its handler, shows the menu owned by this form and sets
        /// MaskOrCalibration to 4 so the S1–S3 handlers know it is open.
        /// </summary>
        private void CallLangsMenu()
        {
            float dpiX;
            // The Graphics object is used only to read the DPI and is disposed right away.
            Graphics graphics = base.CreateGraphics();
            dpiX = graphics.DpiX;
            float num2 = graphics.DpiY;
            graphics.Dispose();
            this.multilangDialog = new LangsForm();
            this.multilangDialog.StartPosition = FormStartPosition.Manual;
            // On a 480-pixel-high primary screen, or a 720-pixel-high one at 120 DPI, the menu
            // sits at the top edge (y = 0). Otherwise it opens 50 px below the picture box's top
            // edge. In both cases x is 50 px left of the box.
            if (((dpiX == 120f) && (Screen.PrimaryScreen.Bounds.Height == 720)) ||
                (Screen.PrimaryScreen.Bounds.Height == 480))
            {
                this.multilangDialog.Location =
                        new Point(this.pictureBoxS3.PointToScreen(new Point(0, 0)).X - 50,
                                  0);
            }
            else
            {
                this.multilangDialog.Location =
                        new Point(this.pictureBoxS3.PointToScreen(new Point(0, 0)).X - 50,
                                  this.pictureBoxS3.PointToScreen(new Point(0, 0)).Y + 50);
            }
            this.multilangDialog.LangENG.Click += new EventHandler(this.LangENG_Click);
            this.multilangDialog.LangTC.Click += new EventHandler(this.LangTC_Click);
            this.multilangDialog.LangSC.Click += new EventHandler(this.LangSC_Click);
            this.multilangDialog.LangJap.Click += new EventHandler(this.LangJap_Click);
            this.multilangDialog.LangKO.Click += new EventHandler(this.LangKO_Click);
            this.multilangDialog.LangRU.Click += new EventHandler(this.LangRU_Click);
            this.multilangDialog.LangPort.Click += new EventHandler(this.LangPort_Click);
            this.multilangDialog.LangDutch.Click += new EventHandler(this.LangDutch_Click);
            this.multilangDialog.Langswidish.Click += new EventHandler(this.Langswidish_Click);
            this.multilangDialog.LangPolish.Click += new EventHandler(this.LangPolish_Click);
            this.multilangDialog.LangSpanish.Click += new EventHandler(this.LangSpanish_Click);
            this.multilangDialog.LangItali.Click += new EventHandler(this.LangItali_Click);
            this.multilangDialog.LangFrench.Click += new EventHandler(this.LangFrench_Click);
            this.multilangDialog.LangGerman.Click += new EventHandler(this.LangGerman_Click);
            this.multilangDialog.LangTR.Click += new EventHandler(this.LangTR_Click);
            this.multilangDialog.LangNO.Click += new EventHandler(this.LangNO_Click);
            this.multilangDialog.LangAR.Click += new EventHandler(this.LangAR_Click);
            this.multilangDialog.Load += new EventHandler(this.multilangDialog_Load);
            this.multilangDialog.KeyPreview = true;
            this.multilangDialog.KeyDown += new KeyEventHandler(this.multilangDialog_KeyDown);
            this.multilangDialog.FormClosed += new FormClosedEventHandler(this.multilangDialog_FormClosed);
            // Show(this) opens the menu as an owned modeless window, so this method returns at
            // once and the language handlers run later, on clicks.
            this.multilangDialog.Show(this);
            this.multilangDialog.timershow.Enabled = true;
            this.MaskOrCalibration = 4;
        }

        /// <summary>
        /// Escape closes the menu without changing the language, clears MaskOrCalibration and
        /// re-enables the functions when b_IsDeviceOn is set. KeyPreview, set in CallLangsMenu,
        /// lets this fire whichever menu item has focus.
        /// </summary>
        private void multilangDialog_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.multilangDialog.Close();
                this.MaskOrCalibration = 0;
                if (this.b_IsDeviceOn)
                {
                    this.EnableFunction(true);
                }
            }
        }

        /// <summary>
        /// Runs on every close of the menu, including the ones from the language handlers.
        /// Functions disabled by pictureBoxS3_Click come back only when b_IsDeviceOn is true.
        /// </summary>
        private void multilangDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (this.b_IsDeviceOn)
            {
                this.EnableFunction(true);
            }
        }

        /// <summary>
        /// Stores the current Language code and whether radioButtonAuto is checked in
        /// Settings.Default, then saves them.
        /// </summary>
        public void writeSettingToINI()
        {
            Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            FENTANEX.Properties.Settings.Default.ActiveLanguage = this.Language;
            FENTANEX.Properties.Settings.Default.AutoSetting = this.radioButtonAuto.Checked ? true : false;
            FENTANEX.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Each language handler keeps the same order: close the menu, which re-enables functions
        /// through FormClosed when a device is on, reset MaskOrCalibration, set the code, persist
        /// it, then reload the UI text. Because saving comes before LoadMLanguageUI, the choice is
        /// stored even if the reload throws. This one stores code 7.
        /// </summary>
        private void LangPort_Click(object sender, EventArgs e)
        {
            this.multilangDialog.Close();
            this.MaskOrCalibration = 0;
            this.Language = 7;
            this.writeSettingToINI();
            this.LoadMLanguageUI(this.Language);
        }

        /// <summary>
        /// Stores code 17 (0x11), the highest language code set in this file.
        /// </summary>
        private void LangAR_Click(object sender, EventArgs e)
        {
            this.multilangDialog.Close();
            this.MaskOrCalibration = 0;
            this.Language = 0x11;
            this.writeSettingToINI();
            this.LoadMLanguageUI(this.Language);
        }

        /// <summary>
        /// Stores code 16 (0x10).
        /// </summary>
        private void LangNO_Click(object sender, EventArgs e)
        {
            this.multilangDialog.Close();
            this.MaskOrCalibration = 0;
            this.Language = 0x10;
            this.writeSettingToINI();
            this.LoadMLanguageUI(this.Language);
        }

        /// <summary>
        /// Stores code 15; codes 7 through 17 are used by the handlers in this range.
        /// </summary>
        private void LangTR_Click(object sender, EventArgs e)
        {
            this.multilangDialog.Close();
            this.MaskOrCalibration = 0;
            this.Language = 15;
            this.writeSettingToINI();
            this.LoadMLanguageUI(this.Language);
        }

        /// <summary>
        /// Stores code 14.
        /// </summary>
        private void LangGerman_Click(object sender, EventArgs e)
        {
            this.multilangDialog.Close();
            this.MaskOrCalibration = 0;
            this.Language = 14;
            this.writeSettingToINI();
            this.LoadMLanguageUI(this.Language);
        }

        /// <summary>
        /// Stores code 13.
        /// </summary>
        private void LangFrench_Click(object sender, EventArgs e)
        {
            this.multilangDialog.Close();
            this.MaskOrCalibration = 0;
            this.Language = 13;
            this.writeSettingToINI();
            this.LoadMLanguageUI(this.Language);
        }

        /// <summary>
        /// Stores code 12.
        /// </summary>
        private void LangItali_Click(object sender, EventArgs e)
        {
            this.multilangDialog.Close();
            this.MaskOrCalibration = 0;
            this.Language = 12;
            this.writeSettingToINI();
            this.LoadMLanguageUI(this.Language);
        }

        /// <summary>
        /// Stores code 11.
        /// </summary>
        private void LangSpanish_Click(object sender, EventArgs e)
        {
            this.multilangDialog.Close();
            this.MaskOrCalibration = 0;
            this.Language = 11;
            this.writeSettingToINI();
            this.LoadMLanguageUI(this.Language);
        }

        /// <summary>
        /// Stores code 9; code 10 belongs to LangPolish_Click.
        /// </summary>
        private void Langswidish_Click(object sender, EventArgs e)
        {
            this.multilangDialog.Close();
            this.MaskOrCalibration = 0;
            this.Language = 9;
            this.writeSettingToINI();
            this.LoadMLanguageUI(this.Language);
        }

        /// <summary>
        /// Stores code 8.
        /// </summary>
        private void LangDutch_Click(object sender, EventArgs e)
        {
            this.multilangDialog.Close();
            this.MaskOrCalibration = 0;
            this.Language = 8;
            this.writeSettingToINI();
            this.LoadMLanguageUI(this.Language);
        }

        /// <summary>
        /// Stores code 10.
        /// </summary>
        private void LangPolish_Click(object sender, EventArgs e)
        {
            this.multilangDialog.Close();
            this.MaskOrCalibration = 0;
            this.Language = 10;
            this.writeSettingToINI();
            this.LoadMLanguageUI(this.Language);
        }

        /// <summary>
        /// Stores code 6.
        /// </summary>
        private void LangRU_Click(object sender, EventArgs e)
        {
            this.multilangDialog.Close();
            this.MaskOrCalibration = 0;
            this.Language = 6;
            this.writeSettingToINI();
            this.LoadMLanguageUI(this.Language);
        }

        /// <summary>
        /// Stores code 5, the Langindex value for which UserAboutBox switches to the 新細明體 font.
        /// </summary>
        private void LangKO_Click(object sender, EventArgs e)
        {
            this.multilangDialog.Close();
            this.MaskOrCalibration = 0;
            this.Language = 5;
            this.writeSettingToINI();
            this.LoadMLanguageUI(this.Language);
        }

        /// <summary>
        /// Stores code 1.
        /// </summary>
        private void LangENG_Click(object sender, EventArgs e)
        {
            this.multilangDialog.Close();
            this.MaskOrCalibration = 0;
            this.Language = 1;
            this.writeSettingToINI();
            this.LoadMLanguageUI(this.Language);
        }

        /// <summary>
        /// Stores code 4.
        /// </summary>
        private void LangJap_Click(object sender, EventArgs e)
        {
            this.multilangDialog.Close();
            this.MaskOrCalibration = 0;
            this.Language = 4;
            this.writeSettingToINI();
            this.LoadMLanguageUI(this.Language);
        }

        /// <summary>
        /// Stores code 3, the last language handler in this file.
        /// </summary>
        private void LangSC_Click(object sender, EventArgs e)
        {
            this.multilangDialog.Close();
            this.MaskOrCalibration = 0;
            this.Language = 3;
            this.writeSettingToINI();
            this.LoadMLanguageUI(this.Language);
        }
    }
}
