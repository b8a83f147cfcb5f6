//扫描触摸点

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Timers;
using System.Diagnostics;
using System.Linq;
using System.Management;
using ObdaNor;

//主框架
namespace ObdaNor {
public partial class DriverForm : Form {
    /// <summary>
    /// Shuts down the preview in a fixed order. Photo calibration is called with false, image
    /// loading and the IR source are stopped, and the tray menu is re-enabled. The image timer is
    /// stopped before the preview dialog is closed, and the tray icon is hidden and disposed.
    /// btn_reload_Click runs last.
    /// </summary>
    private void previewform_btn_Exit_Click(object sender, EventArgs e)
    {
        UpdatePhotoCalibration(false);
        StopLoadImage();
        IRClose();
        notifyIcon1.ContextMenuStrip.Enabled = true;
        imagetimer.Stop();
        this.previewDialog.Close();
        // The icon is hidden before its Icon is disposed. Both steps are skipped when no icon is
        // set.
        if (notifyIcon1.Icon != null)
        {
            this.notifyIcon1.Visible = false;
            notifyIcon1.Icon.Dispose();
        }
        // The reload handler is called with a null sender and null arguments, so it must not read
        // them. It runs only after the preview dialog has been closed.
        btn_reload_Click(null, null);
    }

    private void About_Click(object sender, EventArgs e)
    {
        // The firmware version is fetched into Global.fwstring before the About dialog is
        // constructed, so the value is refreshed on every open.
        Global.fwstring = GetFWVersion();
        contextMenuStrip1.Update();
        About_Dlg aboutDialog = new About_Dlg();
        // The OK handler is attached to this dialog instance only. Pressing OK re-enables the tray
        // icon's context menu.
        aboutDialog.btn_OK.Click += new EventHandler(this.btn_OK_Click);
        aboutDialog.ShowDialog();
        // A form shown with ShowDialog is not disposed when it closes, so it is disposed here once
        // the modal call returns.
        aboutDialog.Dispose();
    }

    private void btn_OK_Click(object sender, EventArgs e)
    {
        // This handler is shared with the About dialog's OK button. It only re-enables the tray
        // context menu.
        notifyIcon1.ContextMenuStrip.Enabled = true;
    }

    private void buttonReset_Click(object sender, EventArgs e)
    {
            // This handler only sets reserflag to true and does no other work.
            reserflag = true;
    }

    /// <summary>
    /// Quits the process. When dis is true, it first restores touch settings: combo index 0,
    /// threshold and gain looked up at the trackbar's current position, and region gain and
    /// background checked. The two button handlers are then invoked with null arguments. After that
    /// the tray icon is removed, hot key id 111 is unregistered and the process ends.
    /// </summary>
    private void Exit_Click(object sender, EventArgs e)
    {
        try
        {
            if (dis)
            {
                NewUI.comboBoxTouchMode.SelectedIndex = 0;
                // The trackbar Value indexes both tables, so its range must not exceed either
                // array's length. An out-of-range index throws and lands in the catch below, which
                // exits without the remaining restore steps.
                numeric_threshold.Value = TouchModeThresholdArray[NewUI.ThresholdtrackBar.Value];
                numeric_AGain.Value = TouchModeGainArray[NewUI.ThresholdtrackBar.Value];
                checkBoxRegionGain.Checked = true;
                checkbackground.Checked = true;
                btn_syncenable_Click(null,null);
                button12_Click_1(null, null);
            }
            this.notifyIcon1.Visible = false;
            if (notifyIcon1.Icon != null)
            {
                notifyIcon1.Icon.Dispose();
            }
            // The hot key is unregistered only on this normal path; the catch block skips this
            // step.
            HotKey.UnRegKey(this.Handle, 111);
            // Environment.Exit ends the process at once with the current Environment.ExitCode.
            Environment.Exit(Environment.ExitCode);
            Application.Exit();
        }
        catch (Exception)
        {
            // Any exception in the restore path still hides and disposes the tray icon and then
            // ends the process, but without unregistering the hot key.
            notifyIcon1.Visible = false;
            if (notifyIcon1.Icon != null)
            {
                notifyIcon1.Icon.Dispose();
            }
            Environment.Exit(Environment.ExitCode);
            Application.Exit();
        }
    }



    /// <summary>
    /// Every window created for this form gets WS_EX_NOACTIVATE, which under Win32 keeps it from
    /// becoming the foreground window when shown or clicked. The class style also gets
    /// CP_NOCLOSE_BUTTON ORed in. The base values are adjusted and returned, so styles set by Form
    /// are kept.
    /// </summary>
    protected override CreateParams CreateParams
    {
        get
        {
            CreateParams c = base.CreateParams;
            c.ExStyle |= WS_EX_NOACTIVATE;
            c.ClassStyle = c.ClassStyle | CP_NOCLOSE_BUTTON;
            return c;
        }
    }

    private void contextMenuStrip1_MouseLeave(object sender, EventArgs e)
    {
    }

    private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
    {
        // Only a left click does anything here; other buttons are ignored by this handler.
        if (e.Button == MouseButtons.Left)
        {
            // A minimized window is restored first, so the show or visibility change below brings
            // it up at normal size.
            if (NewUI.WindowState == FormWindowState.Minimized)
            {
                NewUI.WindowState = FormWindowState.Normal;
            }
            // While readFlag is false, every left click shows the window fully opaque and reloads
            // the settings from the INI file. Once readFlag is true, the window is only made
            // visible again and the INI is not read.
            if (readFlag == false)
            {
                NewUI.Opacity = 100;
                NewUI.Show();
                ReadSettingFromINI();
            }
            else
            {
                if (NewUI.Visible == false)
                {
                    NewUI.Visible = true;
                }
            }

        }
    }

    private void NewUI_FormClosed(object sender, FormClosedEventArgs e)
    {
        // Closing NewUI triggers the same reload as the preview exit button, with a null sender
        // and null arguments.
        this.btn_reload_Click(null, null);
    }

    private void comboBoxAbout_SelectionChangeCommitted(object sender, EventArgs e)
    {
    }

    private void comboBoxTouchMode_SelectionChangeCommitted(object sender, EventArgs e)
    {
        IntPtr m_Hwnd1 = Win32Api.FindWindow(null, NewUI.Text);
        // PenMode is tested after SwitchPenTouchMode returns. Any value that call sets therefore
        // decides whether the default touch mode is also switched in.
        SwitchPenTouchMode();
        if(PenMode==1)
            SwitchDefaultTouchMode();
    }

    /// <summary>
    /// 获取扫描框的绘图
    /// </summary>
    private void ImageCalibrationForm_Paint(object sender, PaintEventArgs e)
    {
        int width, height;
        Graphics g;
        Pen whitePen = null,whitePenS = null, redPen = null;
        Rectangle rectangle;

        //标定区域
        Rectangle rec = Screen.PrimaryScreen.Bounds;
        // Width and height both come from the primary screen's bounds, so the frame matches that
        // screen whatever size the form has.
        width = rec.Width;
        height = Screen.PrimaryScreen.Bounds.Height;

        g = e.Graphics;
        // Cross pattern uses thick white pens, 10 and 5 pixels wide. Otherwise thin red pens of 2
        // and 1 pixels are used.
        if (CrossPattern)
        {
            whitePen = new Pen(Color.White, 10f);
            whitePenS = new Pen(Color.White, 5f);
            redPen = new Pen(Color.White, 10f);
        }
        else
        {
            whitePen = new Pen(Color.Red, 2f);
            whitePenS = new Pen(Color.Red, 1f);
            redPen = new Pen(Color.Red, 8f);
        }

        //标定区域
        rectangle = new Rectangle(0, 0, width, height);
        // The frame is drawn exactly on the screen edges, and a pen is centred on its line, so
        // part of a wide stroke falls outside the visible area.
        g.DrawRectangle(whitePen, rectangle);
        // The two corner-to-corner diagonals are drawn only in cross mode, using the thinner pen.
        if (CrossPattern)
        {
            g.DrawLine(whitePenS, new Point(0, 0), new Point(width, height));
            g.DrawLine(whitePenS, new Point(width, 0), new Point(0, height));
        }
        // Pens hold GDI+ resources and new ones are made on every paint, so all three are disposed
        // before the handler returns.
        whitePen.Dispose();
        whitePenS.Dispose();
        redPen.Dispose();
    }

    /// <summary>
    /// select the correction factors for the given x position
    /// </summary>
    /// <param name="XPosition"></param>
    private void ChangeCorrectionK(int XPosition)
    {
        // Boundaries are midpoints between neighbouring entries, using integer division:
        // (305+372)/2 = 338, (372+411)/2 = 391 and (411+449)/2 = 430. An x of 338 or less picks
        // index 0, 339 to 391 picks 1, 392 to 430 picks 2, and above 430 picks 3. For example, 400
        // loads LeftK[2] into K and RightK[2] into K2. Both arrays need at least four entries.
        int[] point = { 305, 372, 411, 449 };
        //传入一个x坐标，然后判断该x值是否在四点之间  point数组为四点坐标
        if (XPosition <= (point[0] + point[1]) / 2)
        {
            K = LeftK[0];
            K2 = RightK[0];
        }
        else if (XPosition > (point[0] + point[1]) / 2 && XPosition <= (point[1] + point[2]) / 2)
        {
            K = LeftK[1];
            K2 = RightK[1];
        }
        else if (XPosition > (point[1] + point[2]) / 2 && XPosition <= (point[2] + point[3]) / 2)
        {
            K = LeftK[2];
            K2 = RightK[2];
        }
        else if (XPosition > (point[2] + point[3]) / 2)
        {
            K = LeftK[3];
            K2 = RightK[3];
        }
        else
        {
            K = LeftK[1];
            K2 = RightK[1];
        }
    }

    /// <summary>
    /// 返回原图
    /// </summary>
    private void backSource()
    {
        // Rebuilds the three images from their stored RGB buffers, with result taken from
        // copyResultRGBData. findCenterPoint_v2 reads its pixels from result, so calling this
        // first makes a scan see those saved pixels.
        _noPointSource = setResultRGB(_noPointRGBData);
        _PointSource = setResultRGB(_PointRGBData);

        result = setResultRGB(copyResultRGBData);
    }

    public void checkfrontceiling()
    {
    }

    /// <summary>
    /// 生成Mask
    /// </summary>
    private void writeMaskPointToList(bool SameMode)
    {
        //获取点
        int i;
        // count, num, flagArr and flagPoint are shared fields that writePointToList also
        // overwrites. num is the grid side, floor(sqrt(Count)): 4 points give a 2 by 2 grid and 9
        // give 3 by 3. With a non-square count such as 10, only the first num*num points after the
        // Y sort are arranged into rows.
        count = 0;
        num = (int)Math.Sqrt(centerPoint.Count);
        flagArr = new Point[num];
        //按Y坐标从小到大排序
        for (i = 1; i <= centerPoint.Count - 1; i++)//冒泡排序
        {
            // Bubble sort of the whole list by ascending Y. Afterwards the first num points form
            // the top row, the next num the second, and so on. Rows are decided by Y rank alone,
            // so the grid must not be tilted enough for rows to overlap in Y.
            for (int j = 1; j <= centerPoint.Count - i; j++)
            {
                if (centerPoint[j].Y < centerPoint[j - 1].Y)
                {
                    flagPoint = centerPoint[j];
                    centerPoint[j] = centerPoint[j - 1];
                    centerPoint[j - 1] = flagPoint;
                }
            }
        }

        //给坐标排序
        while (count < num)
        {
            //初始化每行标志列表
            for (int j = 0; j < flagArr.Length; j++)
            {
                // Each row of num points is copied out, sorted by X and written back, which leaves
                // centerPoint in row-major order. With 4 points, index 0 is top-left, 1 top-right,
                // 2 bottom-left and 3 bottom-right.
                flagArr[j] = centerPoint[num * count + j];
            }
            //将列表按X从小到大排序
            for (i = 1; i <= flagArr.Length - 1; i++)//冒泡排序
            {
                for (int j = 1; j <= flagArr.Length - i; j++)
                {
                    if (flagArr[j].X < flagArr[j - 1].X)
                    {
                        flagPoint = flagArr[j];
                        flagArr[j] = flagArr[j - 1];
                        flagArr[j - 1] = flagPoint;
                    }
                }
            }
            //将排序后的列表赋值到centerPoint
            for (int j = 0; j < num; j++)
            {
                centerPoint[num * count + j] = flagArr[j];
            }
            count++;
        }

        // GetCMOSImageStatus fills DCflag and RFflag through ref in both branches. _DCFlag equals
        // DCflag == 1 when SameMode is true and is the inverse otherwise.
        bool _DCFlag = false;
        if (SameMode)
        {
            //判断当前是否正倒置
            GetCMOSImageStatus(ref DCflag, ref RFflag);
            if (DCflag == 1)
            {
                _DCFlag = true;
            }
            else
            {
                _DCFlag = false;
            }
        }
        else
        {
            //判断当前是否正倒置
            GetCMOSImageStatus(ref DCflag, ref RFflag);
            if (DCflag == 1)
            {
                _DCFlag = false;
            }
            else
            {
                _DCFlag = true;
            }
        }

        // In the non-SameMode path the only work is writing the inverted flag back. A current
        // DCflag of 1 gives SetCMOSImageStatus(0, 1), and any other value gives
        // SetCMOSImageStatus(1, 1). UARTTest is then set and no mask is computed.
        if (!SameMode)
        {
            //设置正倒置信息
            if (_DCFlag)
            {
                SetCMOSImageStatus(1, 1);
            }
            else
            {
                SetCMOSImageStatus(0, 1);
            }
            UARTTest = true;

        }
        else
        {
            // Camera coordinates are multiplied by 16 to become warp sources. Only entries 0 to 3
            // feed the warp, so at least four sorted points are needed, and srcXAuto and srcYAuto
            // must hold Count entries.
            for (int k = 0; k < centerPoint.Count; k++)
            {
                srcXAuto[k] = centerPoint[k].X * 16;
                srcYAuto[k] = centerPoint[k].Y * 16;

            }
            checkBoxLensCom.Checked = true;
            checkBoxDriver.Checked = true;
            screenWidth = Screen.PrimaryScreen.Bounds.Width;
            screenHeight = Screen.PrimaryScreen.Bounds.Height;
            // Destination corners are the screen rectangle inset by calibrationMargin on every
            // side. They are listed top-left, top-right, bottom-left, bottom-right to match the
            // row-major source order. For a 1920 by 1080 screen and a margin of 0.1, they are
            // (192,108), (1728,108), (192,972) and (1728,972).
            warper.setDestination(screenWidth * calibrationMargin, screenHeight * calibrationMargin, screenWidth * (1 - calibrationMargin), screenHeight * calibrationMargin, screenWidth * calibrationMargin, screenHeight * (1 - calibrationMargin), screenWidth * (1 - calibrationMargin), screenHeight * (1 - calibrationMargin));
            warper.setSource(srcXAuto[0], srcYAuto[0], srcXAuto[1], srcYAuto[1], srcXAuto[2], srcYAuto[2], srcXAuto[3], srcYAuto[3]);
            // The warp is computed only after both corner sets are given. CalibrationCovertToMask
            // below calls warper.warp and depends on this result.
            warper.computeWarp();
            Point cp = new Point(0, 0);
            // Each corner is paired with its diagonal opposite as the reference for the X step
            // slope, then passed through DistortionCorrection with the negated MaskK. The outputs
            // go to MaskP1, P2, P4 and P3 in that order. The mask therefore runs top-left,
            // top-right, bottom-right, bottom-left around the quad.
            cp = CalibrationCovertToMask(1, srcXAuto[0], srcYAuto[0], srcXAuto[3], srcYAuto[3]);
            DistortionCorrection(20480, 7680, 0, 0, cp.X, cp.Y, -MaskK, ref AutoX, ref AutoY);
            Global.MaskP1.X = (int)AutoX;
            Global.MaskP1.Y = (int)AutoY;
            cp = CalibrationCovertToMask(2, srcXAuto[1], srcYAuto[1], srcXAuto[2], srcYAuto[2]);
            DistortionCorrection(20480, 7680, 0, 0, cp.X, cp.Y, -MaskK, ref AutoX, ref AutoY);
            Global.MaskP2.X = (int)AutoX;
            Global.MaskP2.Y = (int)AutoY;
            cp = CalibrationCovertToMask(3, srcXAuto[2], srcYAuto[2], srcXAuto[1], srcYAuto[1]);
            DistortionCorrection(20480, 7680, 0, 0, cp.X, cp.Y, -MaskK, ref AutoX, ref AutoY);
            Global.MaskP4.X = (int)AutoX;
            Global.MaskP4.Y = (int)AutoY;
            cp = CalibrationCovertToMask(4, srcXAuto[3], srcYAuto[3], srcXAuto[0], srcYAuto[0]);
            DistortionCorrection(20480, 7680, 0, 0, cp.X, cp.Y, -MaskK, ref AutoX, ref AutoY);
            Global.MaskP3.X = (int)AutoX;
            Global.MaskP3.Y = (int)AutoY;
            checkBox2.Checked = true;
            // After UpdateMask, the mask is read back with GetMask, and the values read replace
            // the ones just computed. Global.MaskP1 to P4 end up as GetMask returns them, in the
            // same P1 to P4 order, and checkBox2 follows the returned frame flag.
            UpdateMask();

            Boolean _frameMask = false;
            Point[] _mask = new Point[4];
            GetMask(ref _frameMask, ref _mask);
            if (_frameMask)
            {
                checkBox2.Checked = true;
            }
            else
            {
                checkBox2.Checked = false;
            }
            Global.MaskP1.X = _mask[0].X;
            Global.MaskP1.Y = _mask[0].Y;
            Global.MaskP2.X = _mask[1].X;
            Global.MaskP2.Y = _mask[1].Y;
            Global.MaskP3.X = _mask[2].X;
            Global.MaskP3.Y = _mask[2].Y;
            Global.MaskP4.X = _mask[3].X;
            Global.MaskP4.Y = _mask[3].Y;
            textBoxP1X.Text = MaskP1.X.ToString();
            textBoxP1Y.Text = MaskP1.Y.ToString();
            textBoxP2X.Text = MaskP2.X.ToString();
            textBoxP2Y.Text = MaskP2.Y.ToString();
            textBoxP3X.Text = MaskP3.X.ToString();
            textBoxP3Y.Text = MaskP3.Y.ToString();
            textBoxP4X.Text = MaskP4.X.ToString();
            textBoxP4Y.Text = MaskP4.Y.ToString();
        }
    }

    /// <summary>
    /// Walks one calibration corner in camera coordinates until the warper maps it just past the
    /// matching screen edge. num picks the corner: 1 top-left, 2 top-right, 3 bottom-left, 4
    /// bottom-right. Each step moves X by k and Y by one. An axis settles when its warped value
    /// lands in the 5-unit band outside its edge. The stored coordinate is then pushed a further 5
    /// outward. Any other num returns (0,0).
    /// </summary>
    private Point CalibrationCovertToMask(int num, float PointX, float PointY, float RefPointX, float RefPointY)
    {
        float SrcX = 0, SrcY = 0;
        Point cp = new Point(0, 0);
        double k;

        // X and Y record which axes have settled. A settled axis stops moving even if later steps
        // of the other axis shift its warped value. The loop ends only when both flags are set.
        bool X = false, Y = false;
        int i = 1;
        int f = 5;
        if (num == 1)//左上角
        {
            // k is the change in X per unit of Y between this corner and its reference. X steps
            // therefore follow the slope of the line between the two points, while Y moves one
            // unit per pass.
            k = (double)(RefPointX - PointX) / (RefPointY - PointY);
            while (!(X == true && Y == true))
            {
                warper.warp(PointX, PointY, ref SrcX, ref SrcY);
                //判断区域是否正确
                if (SrcX >= -f && SrcX < 0 && X == false)
                {
                    // Left edge band is -5 <= SrcX < 0. On acceptance, the cast truncates before
                    // the extra 5 is subtracted, so a PointX of 100.7 stores 95.
                    cp.X = (int)PointX - f;
                    Debug.WriteLine("X-finish=" + PointX);
                    X = true;
                }
                else if (SrcX <= -f && X == false)
                {
                    // A SrcX below -5 moves PointX by +k, and a SrcX of 0 or more moves it by -k.
                    // A value of exactly -5 is caught by the accepting branch above first.
                    PointX += (float)(i * k);
                    Debug.WriteLine("X+" + PointX);
                }
                else if (SrcX >= 0 && X == false)
                {
                    PointX -= (float)(i * k);
                    Debug.WriteLine("X-" + PointX);
                }
                if (SrcY >= -f && SrcY < 0 && Y == false)
                {
                    // Top edge applies the same -5 <= SrcY < 0 band, stepping PointY by one toward
                    // it and storing the truncated Y minus 5.
                    cp.Y = (int)PointY - f;
                    Debug.WriteLine("Y-finish=" + PointY);
                    Y = true;
                }
                else if (SrcY <= -f && Y == false)
                {
                    PointY += i;
                    Debug.WriteLine("Y+" + PointY);
                }
                else if (SrcY >= 0 && Y == false)
                {
                    PointY -= i;
                    Debug.WriteLine("Y-" + PointY);
                }
            }
        }
        else if (num == 2)//右上角
        {
            // For this corner the slope is negated, and the X step signs are swapped relative to
            // corner 1.
            k = (-(RefPointX - PointX)) / (RefPointY - PointY);
            while (!(X == true && Y == true))
            {
                warper.warp(PointX, PointY, ref SrcX, ref SrcY);
                //判断区域是否正确
                if (SrcX <= (screenWidth + f) && SrcX > screenWidth && X == false)
                {
                    // Right edge band is screenWidth < SrcX <= screenWidth + 5, and the stored X
                    // is pushed 5 further right.
                    cp.X = (int)PointX + f;
                    Debug.WriteLine("X-finish=" + cp.X);
                    X = true;
                }
                else if (SrcX >= (screenWidth + f) && X == false)
                {
                    PointX -= (float)(i * k);
                    Debug.WriteLine("X+" + PointX);
                }
                else if (SrcX <= screenWidth && X == false)
                {
                    PointX += (float)(i * k);
                    Debug.WriteLine("X-" + PointX);
                }
                if (SrcY >= -f && SrcY < 0 && Y == false)
                {
                    cp.Y = (int)PointY - f;
                    Debug.WriteLine("Y-finish=" + cp.Y);
                    Y = true;
                }
                else if (SrcY <= -f && Y == false)
                {
                    PointY += i;
                    Debug.WriteLine("Y+" + PointY);
                }
                else if (SrcY >= 0 && Y == false)
                {
                    PointY -= i;
                    Debug.WriteLine("Y-" + PointY);
                }
            }
        }
        else if (num == 3)//左下角
        {
            // Corner 3 uses the negated slope with the left-edge X band and the bottom-edge Y
            // band.
            k = (-(RefPointX - PointX)) / (RefPointY - PointY);
            while (!(X == true && Y == true))
            {
                warper.warp(PointX, PointY, ref SrcX, ref SrcY);
                //判断区域是否正确
                if (SrcX >= -f && SrcX < 0 && X == false)
                {
                    cp.X = (int)PointX - f;
                    Debug.WriteLine("X-finish=" + PointX);
                    X = true;
                }
                else if (SrcX <= -f && X == false)
                {
                    PointX += (float)(i * k);
                    Debug.WriteLine("X+" + PointX);
                }
                else if (SrcX >= 0 && X == false)
                {
                    PointX -= (float)(i * k);
                    Debug.WriteLine("X-" + PointX);
                }
                if (SrcY <= (screenHeight + f) && SrcY > screenHeight && Y == false)
                {
                    // Bottom edge band is screenHeight < SrcY <= screenHeight + 5, and the stored
                    // Y is pushed 5 further down. A SrcY at or below screenHeight increases PointY
                    // by one, and one above the band decreases it.
                    cp.Y = (int)PointY + f;
                    Debug.WriteLine("Y-finish=" + cp.Y);
                    Y = true;
                }
                else if (SrcY <= screenHeight && Y == false)
                {
                    PointY += i;
                    Debug.WriteLine("Y+" + PointY);
                }
                else if (SrcY >= screenHeight && Y == false)
                {
                    PointY -= i;
                    Debug.WriteLine("Y-" + PointY);
                }
            }
        }
        else if (num == 4)//右下角
        {
            // Corner 4 uses the un-negated slope with the right-edge X band and the bottom-edge Y
            // band.
            k = (RefPointX - PointX) / (RefPointY - PointY);
            while (!(X == true && Y == true))
            {
                warper.warp(PointX, PointY, ref SrcX, ref SrcY);
                //判断区域是否正确
                if (SrcX <= screenWidth + f && SrcX > screenWidth && X == false)
                {
                    cp.X = (int)PointX + f;
                    Debug.WriteLine("X-finish=" + cp.X);
                    X = true;
                }
                else if (SrcX >= screenWidth + f && X == false)
                {
                    PointX -= (float)(i * k);
                    Debug.WriteLine("X+" + PointX);
                }
                else if (SrcX <= screenWidth && X == false)
                {
                    PointX += (float)(i * k);
                    Debug.WriteLine("X-" + PointX);
                }
                if (SrcY <= screenHeight + f && SrcY > screenHeight && Y == false)
                {
                    cp.Y = (int)PointY + f;
                    Debug.WriteLine("Y-finish=" + cp.Y);
                    Y = true;
                }
                else if (SrcY <= screenHeight && Y == false)
                {
                    PointY += i;
                    Debug.WriteLine("Y+" + PointY);
                }
                else if (SrcY >= screenHeight && Y == false)
                {
                    PointY -= i;
                    Debug.WriteLine("Y-" + PointY);
                }
            }
        }
        return cp;
    }

    /// <summary>
    /// Arranges the detected points into a 3 by 3 grid with the same row-major sort as
    /// writeMaskPointToList. Each point then goes through DistortionCorrection, is scaled by 16
    /// with a fixed offset, and is stored under a remapped index. The set is sent with
    /// SetDriverLessCalibrationData, read back after a one-second wait, and used by
    /// SetCalibrationWarp.
    /// </summary>
    private void writePointToList(bool SameMode)
    {
        //获取点
        int i;
        count = 0;
        num = (int)Math.Sqrt(centerPoint.Count);
        flagArr = new Point[num];
        //按Y坐标从小到大排序
        for (i = 1; i <= centerPoint.Count - 1; i++)//冒泡排序
        {
            for (int j = 1; j <= centerPoint.Count - i; j++)
            {
                if (centerPoint[j].Y < centerPoint[j - 1].Y)
                {
                    flagPoint = centerPoint[j];
                    centerPoint[j] = centerPoint[j - 1];
                    centerPoint[j - 1] = flagPoint;
                }
            }
        }

        //给坐标排序
        while (count < num)
        {
            //初始化每行标志列表
            for (int j = 0; j < flagArr.Length; j++)
            {
                flagArr[j] = centerPoint[num * count + j];
            }
            //将列表按X从小到大排序
            for (i = 1; i <= flagArr.Length - 1; i++)//冒泡排序
            {
                for (int j = 1; j <= flagArr.Length - i; j++)
                {
                    if (flagArr[j].X < flagArr[j - 1].X)
                    {
                        flagPoint = flagArr[j];
                        flagArr[j] = flagArr[j - 1];
                        flagArr[j - 1] = flagPoint;
                    }
                }
            }
            //将排序后的列表赋值到centerPoint
            for (int j = 0; j < num; j++)
            {
                centerPoint[num * count + j] = flagArr[j];
            }
            count++;
        }
        // All nine entries stay 0, so every point below is corrected with a zero coefficient. The
        // array length means centerPoint must hold at most nine points.
        int[] MMaskK = new int[9];//负方向修正值
        bool _DCFlag = false;
        // Same orientation rule as in writeMaskPointToList: _DCFlag follows DCflag == 1 when
        // SameMode is true and is inverted otherwise.
        if (SameMode)
        {
            //判断当前是否正倒置
            GetCMOSImageStatus(ref DCflag, ref RFflag);
            if (DCflag == 1)
            {
                _DCFlag = true;
            }
            else
            {
                _DCFlag = false;
            }
        }
        else
        {
            //判断当前是否正倒置
            GetCMOSImageStatus(ref DCflag, ref RFflag);
            if (DCflag == 1)
            {
                _DCFlag = false;
            }
            else
            {
                _DCFlag = true;
            }
        }


        for (int k = 0; k < centerPoint.Count; k++)
        {
            // Each point is corrected with the fixed 1280 and 480 arguments. The result is
            // converted to int with Convert.ToInt32 into srcXAuto and srcYAuto.
            DistortionCorrection(1280, 480, 0, 0, centerPoint[k].X, centerPoint[k].Y, -MMaskK[k], ref AutoX, ref AutoY);
            srcXAuto[k] = Convert.ToInt32(AutoX);
            srcYAuto[k] = Convert.ToInt32(AutoY);

            // Row-major index k goes to a different slot: 0→0, 1→5, 2→6, 3→1, 4→4, 5→7, 6→2, 7→3,
            // 8→8. The grid corners thus land at slots 0, 6, 2 and 8, and the centre stays at 4.
            // Each value is scaled by 16 and shifted by a per-slot offset from one of two sets
            // chosen by _DCFlag. For example, srcXAuto[0] = 50 gives srcX[0] = 790 in this set and
            // 786 in the other.
            if (!_DCFlag)
            {
                if (k == 0)
                {
                    srcX[0] = srcXAuto[0] * 16 - 10f;
                    srcY[0] = srcYAuto[0] * 16 - 7f;
                }
                if (k == 2)
                {
                    srcX[6] = srcXAuto[2] * 16 + 30f;
                    srcY[6] = srcYAuto[2] * 16 - 6;
                }
                if (k == 6)
                {
                    srcX[2] = srcXAuto[6] * 16 - 10f;
                    srcY[2] = srcYAuto[6] * 16 + 10;
                }
                if (k == 8)
                {
                    srcX[8] = srcXAuto[8] * 16 + 30;
                    srcY[8] = srcYAuto[8] * 16 + 10;
                }
                if (k == 1)
                {
                    srcX[5] = srcXAuto[1] * 16 + 7f;
                    srcY[5] = srcYAuto[1] * 16 - 1f;
                }
                if (k == 3)
                {
                    srcX[1] = srcXAuto[3] * 16 - 20f;
                    srcY[1] = srcYAuto[3] * 16 + 5f;
                }
                if (k == 4)
                {
                    srcX[4] = srcXAuto[4] * 16 + 10f;
                    srcY[4] = srcYAuto[4] * 16 + 5f;
                }
                if (k == 5)
                {
                    srcX[7] = srcXAuto[5] * 16 + 35f;
                    srcY[7] = srcYAuto[5] * 16 + 3f;
                }
                if (k == 7)
                {
                    srcX[3] = srcXAuto[7] * 16 + 5f;
                    srcY[3] = srcYAuto[7] * 16 + 20;
                }
            }
            else
            {
                if (k == 0)
                {
                    srcX[0] = srcXAuto[0] * 16 - 14f;
                    srcY[0] = srcYAuto[0] * 16 + 14f;
                }
                if (k == 2)
                {
                    srcX[6] = srcXAuto[2] * 16 + 45f;
                    srcY[6] = srcYAuto[2] * 16 + 25f;
                }
                if (k == 6)
                {
                    srcX[2] = srcXAuto[6] * 16 - 25f;
                    srcY[2] = srcYAuto[6] * 16 + 45f;
                }
                if (k == 8)
                {
                    srcX[8] = srcXAuto[8] * 16 + 30;
                    srcY[8] = srcYAuto[8] * 16 + 35;
                }
                if (k == 1)
                {
                    srcX[5] = srcXAuto[1] * 16 + 15f;
                    srcY[5] = srcYAuto[1] * 16 + 5f;
                }
                if (k == 3)
                {
                    srcX[1] = srcXAuto[3] * 16 - 15f;
                    srcY[1] = srcYAuto[3] * 16 + 35f;
                }
                if (k == 4)
                {
                    srcX[4] = srcXAuto[4] * 16 + 15f;
                    srcY[4] = srcYAuto[4] * 16 + 30f;
                }
                if (k == 5)
                {
                    srcX[7] = srcXAuto[5] * 16 + 37f;
                    srcY[7] = srcYAuto[5] * 16 + 30f;
                }
                if (k == 7)
                {
                    srcX[3] = srcXAuto[7] * 16 + 15f;
                    srcY[3] = srcYAuto[7] * 16 + 35;
                }
            }
        }
        checkBoxLensCom.Checked = true;
        checkBoxDriver.Checked = true;
        // The point count is fixed at 9. The margin fraction is sent as a percentage truncated by
        // the byte cast, so a margin of 0.1 sends 10.
        SetDriverLessCalibrationData(9, (byte)(calibrationMargin * 100), srcX, srcY, true);
        button12_Click_1(null, null);
        // The one-second pause sits between the button12 handler and the read-back, and it blocks
        // the calling thread for that second. srcX and srcY are replaced by what
        // GetDriverLessCalibrationData returns before SetCalibrationWarp uses them.
        Thread.Sleep(1000);
        GetDriverLessCalibrationData(ref srcX, ref srcY);
        SetCalibrationWarp();
    }

    /// <summary>
    /// srcX、Y排序
    /// </summary>
    private void srcXYPointTransfer()
    {
        // Rotates the first four points by 180 degrees inside a fixed 3008 by 1920 frame, so
        // (1000, 500) becomes (2008, 1420). Entries from index 4 on are untouched. Applying the
        // method twice restores the input.
        int width = 3008;
        int height = 1920;
        for (int i = 0; i < 4; i++)
        {
            srcX[i] = width - srcX[i];
            srcY[i] = height - srcY[i];
        }
    }

    /// <summary>
    /// 扫描吸顶屏矩阵
    /// </summary>
    /// <param name="Testimage"></param>
    /// <returns></returns>
    private Boolean findCenterPoint_Ceiling(Bitmap Testimage)
    {
        // The return value is true only when centerPointCeiling holds entries after the scan.
        // totalCenterPoint counts accepted blobs but does not decide the result.
        Boolean ifTouchPoint = false;
        totalCenterPoint = 0;
        //获取下一个点
        resultRGBData = getRGBData(Testimage);
        int step = 0;

        // Every pixel whose three channels are all 255 starts a candidate. Its height and width
        // are measured from that pixel, and an accepted blob is blacked out so later pixels do not
        // find it again.
        for (int y = 0; y < maxYSearchCeiling; y++)
        {
            for (int x = minXSearch; x < maxXSearchCeiling; x++)
            {
                maxX = 0;
                maxY = 0;
                // These fields are reset for every pixel, black ones included, so no measurement
                // carries over from an earlier candidate.
                step = 0;
                isStartXValue = false;

                if (resultRGBData[x, y, 0] == 255 && resultRGBData[x, y, 1] == 255 && resultRGBData[x, y, 2] == 255)
                {
                    startPoint = new Point(x, y);
                    movY = startPoint.Y;

                    // Walks down at most keyValue rows from the start pixel, counting white pixels
                    // into maxY and keeping the lowest one as endPoint. More than 10 non-white
                    // pixels end the walk, so short gaps inside a blob are tolerated.
                    while (movY < (startPoint.Y + keyValue) && (movY < _noPointSourceCeiling.Height))
                    {
                        if (resultRGBData[x, movY, 0] == 255 && resultRGBData[x, movY, 1] == 255 && resultRGBData[x, movY, 2] == 255)
                        {
                            maxY += 1;
                            endPoint = new Point(x, movY);
                        }
                        else
                        {
                            step += 1;
                        }
                        if (step > 10)
                        {
                            break;
                        }
                        movY += 1;
                    }

                    // Width is measured on the row halfway between the start pixel and endPoint,
                    // over keyValue columns centred on the start column. startX is the first white
                    // column there, endXPoint the last, and maxX counts every white pixel in that
                    // window.
                    movX = startPoint.X - keyValue / 2;
                    while (movX < (startPoint.X + keyValue / 2) && movX < _noPointSourceCeiling.Width && movX >= 0)
                    {
                        if (resultRGBData[movX, (startPoint.Y + endPoint.Y) / 2, 0] == 255
                        && resultRGBData[movX, (startPoint.Y + endPoint.Y) / 2, 1] == 255
                        && resultRGBData[movX, (startPoint.Y + endPoint.Y) / 2, 2] == 255)
                        {
                            if (isStartXValue == false)
                            {
                                startX = movX;
                                isStartXValue = true;
                            }
                            maxX += 1;
                            endXPoint = new Point(movX, (startPoint.Y + endPoint.Y) / 2);
                        }
                        movX += 1;
                    }
                    maxValue = (int)numericUpDowndis.Value;

                    // Both extents must reach the numericUpDowndis value. With a value of 4, a
                    // blob only 3 pixels tall is skipped however wide it is.
                    if (maxX >= maxValue && maxY >= maxValue)//宽度会压缩，参考点宽度要大于标定点
                    {
                        List<Point> flagList = new List<Point>();
                        // The box passed to sortRectPointCeiling spans searchSize left and right
                        // of the start pixel and searchSize below it. It is clipped to 256 on the
                        // right and bottom and to 0 on the left. With searchSize 20 at (250, 10),
                        // it covers x 230 to 255 and y 10 to 29.
                        int maxX_obj = startPoint.X + searchSize;
                        int maxY_obj = startPoint.Y + searchSize;
                        maxX_obj = maxX_obj < 256 ? maxX_obj : 256;
                        maxY_obj = maxY_obj < 256 ? maxY_obj : 256;
                        int minX_obj = startPoint.X - searchSize < 1 ? 0 : startPoint.X - searchSize;
                        for (int i = minX_obj; i < maxX_obj; i++)
                        {
                            for (int j = startPoint.Y; j < maxY_obj; j++)
                            {
                                if (resultRGBData[i, j, 0] == 255 && resultRGBData[i, j, 1] == 255 && resultRGBData[i, j, 2] == 255)
                                {
                                    flagList.Add(new Point(i, j));
                                }
                            }
                        }
                        sortRectPointCeiling(flagList, totalCenterPoint);

                        // The blob plus maxValue pixels left of startX, right of endXPoint and
                        // below endPoint is set to black. Column 0 is never cleared because of the
                        // i > 0 test.
                        int maxRow = endXPoint.X + maxValue;
                        int maxColumn = endPoint.Y + maxValue;
                        maxRow = maxRow < 256 ? maxRow : 256;
                        maxColumn = maxColumn < 256 ? maxColumn : 256;
                        for (int i = startX - maxValue; i < maxRow; i++)
                        {
                            for (int j = startPoint.Y; j < maxColumn; j++)
                            {
                                if (i > 0 && i < _noPointSourceCeiling.Width && j < _noPointSourceCeiling.Height)
                                {
                                    resultRGBData[i, j, 0] = 0;
                                    resultRGBData[i, j, 1] = 0;
                                    resultRGBData[i, j, 2] = 0;
                                }
                            }
                        }
                        // If the data is not 256 by 256, the count is reset and the rest of this
                        // row is dropped. The outer loop still continues with the next row.
                        if (resultRGBData.GetLength(0) != 256 || resultRGBData.GetLength(1) != 256)
                        {
                            totalCenterPoint = 0;
                            break;
                        }
                        // The centre is the integer midpoint of the measured extents. For example,
                        // startX 100 and endXPoint.X 109 give centerX 104; the ToString and
                        // Convert round trip leaves the integer unchanged.
                        centerX = Convert.ToInt32(((startX + endXPoint.X) / 2).ToString("0"));
                        centerY = Convert.ToInt32(((startPoint.Y + endPoint.Y) / 2).ToString("0"));
                        totalCenterPoint++;
                        // After one accepted blob, the row stops and the scan resumes at the next
                        // y, so at most one blob is taken per row.
                        break;
                    }
                }
            }
        }
        if (centerPointCeiling.Count > 0)
        {
            ifTouchPoint = true;
        }
        return ifTouchPoint;
    }

    /// <summary>
    /// 扫描点
    /// </summary>
    private void findCenterPoint_v2()
    {
        // Same blob scan as findCenterPoint_Ceiling, but over a 1280 by 720 image and with no
        // return value. Unlike the ceiling scan, the x loop keeps going after a hit.
        totalCenterPoint = 0;
        // Pixels come from result, so the scan sees whatever image was last assigned to result,
        // such as the one rebuilt by backSource.
        resultRGBData = getRGBData(result);
        int step = 0;

        for (int y = 0; y < maxYSearch; y++)
        {
            for (int x = minXSearch; x < maxXSearch; x++)
            {
                maxX = 0;
                maxY = 0;
                step = 0;
                isStartXValue = false;
                if (resultRGBData[x, y, 0] == 255 && resultRGBData[x, y, 1] == 255 && resultRGBData[x, y, 2] == 255)
                {
                    startPoint = new Point(x, y);
                    movY = startPoint.Y;

                    while (movY < (startPoint.Y + keyValue) && (movY < _noPointSource.Height))
                    {
                        if (resultRGBData[x, movY, 0] == 255 && resultRGBData[x, movY, 1] == 255 && resultRGBData[x, movY, 2] == 255)
                        {
                            maxY += 1;
                            endPoint = new Point(x, movY);
                        }
                        else
                        {
                            step += 1;
                        }
                        if (step > 10)
                        {
                            break;
                        }
                        movY += 1;
                    }

                    movX = startPoint.X - keyValue / 2;
                    while (movX < (startPoint.X + keyValue / 2) && movX < _noPointSource.Width && movX >= 0)
                    {
                        if (resultRGBData[movX, (startPoint.Y + endPoint.Y) / 2, 0] == 255
                        && resultRGBData[movX, (startPoint.Y + endPoint.Y) / 2, 1] == 255
                        && resultRGBData[movX, (startPoint.Y + endPoint.Y) / 2, 2] == 255)
                        {
                            if (isStartXValue == false)
                            {
                                startX = movX;
                                isStartXValue = true;
                            }
                            maxX += 1;
                            endXPoint = new Point(movX, (startPoint.Y + endPoint.Y) / 2);
                        }
                        movX += 1;
                    }
                    maxValue = (int)numericUpDowndis.Value;

                    if (maxX >= maxValue && maxY >= maxValue)//宽度会压缩，参考点宽度要大于标定点
                    {
                        List<Point> flagList = new List<Point>();
                        // The collection box reaches 1.5 times searchSize right and down but only
                        // searchSize left, clipped to 1280 by 720. With searchSize 20 and a start
                        // of (100, 50), it covers x 80 to 129 and y 50 to 79.
                        int maxX_obj = (int)(startPoint.X + 1.5 * searchSize);
                        int maxY_obj = (int)(startPoint.Y + 1.5 * searchSize);
                        maxX_obj = maxX_obj < 1280 ? maxX_obj : 1280;
                        maxY_obj = maxY_obj < 720 ? maxY_obj : 720;
                        int minX_obj = startPoint.X - searchSize < 1 ? 0 : startPoint.X - searchSize;
                        for (int i = minX_obj; i < maxX_obj; i++)
                        {
                            for (int j = startPoint.Y; j < maxY_obj; j++)
                            {
                                if (resultRGBData[i, j, 0] == 255 && resultRGBData[i, j, 1] == 255 && resultRGBData[i, j, 2] == 255)
                                {
                                    flagList.Add(new Point(i, j));
                                }
                            }
                        }
                        sortRectPointV2(flagList, totalCenterPoint);

                        // The blob plus maxValue pixels to its left, right and below is erased.
                        // This matters here because the x loop continues and would otherwise meet
                        // the same blob again.
                        int maxRow = endXPoint.X + maxValue;
                        int maxColumn = endPoint.Y + maxValue;
                        maxRow = maxRow < 1280 ? maxRow : 1280;
                        maxColumn = maxColumn < 720 ? maxColumn : 720;
                        for (int i = startX - maxValue; i < maxRow; i++)
                        {
                            for (int j = startPoint.Y; j < maxColumn; j++)
                            {
                                if (i > 0 && i < _noPointSource.Width && j < _noPointSource.Height)
                                {
                                    resultRGBData[i, j, 0] = 0;
                                    resultRGBData[i, j, 1] = 0;
                                    resultRGBData[i, j, 2] = 0;
                                }
                            }
                        }
                        if (resultRGBData.GetLength(0) != 1280 || resultRGBData.GetLength(1) != 720)
                        {
                            totalCenterPoint = 0;
                            break;
                        }
                        centerX = Convert.ToInt32(((startX + endXPoint.X) / 2).ToString("0"));
                        centerY = Convert.ToInt32(((startPoint.Y + endPoint.Y) / 2).ToString("0"));
                        // A centre is counted only if check_CenterPoints_Diatance returns true for
                        // it. A rejected blob has still been passed to sortRectPointV2 and still
                        // been erased.
                        if (check_CenterPoints_Diatance(new Point(Convert.ToInt32(centerX), Convert.ToInt32(centerY))))
                        {
                            totalCenterPoint++;
                        }
                    }
                }
                // Once more than 10 centres are counted, each later row still processes its pixel
                // at minXSearch before breaking, so the count can rise past 11.
                if (totalCenterPoint > 10)
                {
                    break;
                }
            }
        }
    }
}
}
