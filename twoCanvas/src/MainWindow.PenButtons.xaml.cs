/*
 * Turns a pen touch, given as screen coordinates, into a toolbar action by hit-testing it against
 * GraphicsPath regions built from each button's current on-screen bounds. After a layout change,
 * get_newButtonPos starts a timer and get_newButtonPos2 later rebuilds the regions, so touches in
 * between are tested against the old regions. The ink1 and ink2 button handlers record a pen mode
 * code and call shared helpers with canvas number 1 or 2. Dialog actions are deferred through
 * Dispatcher.BeginInvoke. Three WinForms timers wait for a dialog or the screenshot tool to
 * finish, then send the window titled spName the message that switches back to point mode.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GraphicsPath = System.Drawing.Drawing2D.GraphicsPath;

namespace twoCanvas
{
    /// <summary>
    /// MainWindow.xaml 的互動邏輯：工具列與工具的範圍、按鈕、背景、存檔
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Looks up a top-level window by class or title. Here the class is null and the title is
        /// spName; IntPtr.Zero means none was found, and then no message is sent.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindow")]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// SendMessage is synchronous: it returns only after the target window has handled the
        /// message.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll", EntryPoint = "SetCursorPos")]
        private static extern bool SetCursorPos(int X, int Y);

        #region 按鈕位置
        /// <summary>
        /// 回到工具的初始狀態，再重新取得按鈕位置。
        /// </summary>
        private void GetinitialObjectPos()
        {
            // Clearing modeChoice makes CheckArea5 fall back to the four main floating-tool
            // buttons.
            modeChoice = false;
            HiddenTool(5);
            get_newButtonPos();
        }

        /// <summary>
        /// 版面改變後，按鈕位置要等版面配置完成才正確：稍後由 toolBTNVisibleClock_Tick 呼叫 get_newButtonPos2。
        /// </summary>
        private void get_newButtonPos()
        {
            // Bounds read while layout is still pending could be stale, so the rebuild is left to
            // the timer tick.
            toolBTNVisibleClock.IsEnabled = true;
            toolBTNVisibleClock.Start();
        }

        /// <summary>
        /// 下方工具列（ink1Wrap、ink2Wrap）各按鈕在螢幕上的範圍；看不到的按鈕範圍是空的。
        /// </summary>
        private void get_newButtonPos2()
        {
            // The int casts truncate, e.g. an ActualHeight of 767.6 is stored as 767.
            DrawAreaHight = (int)ink1_Draw.ActualHeight;
            ControlHight = (int)ink1Wrap.ActualHeight;

            // Each button gets its own path: ink1 buttons use path1 to path15 and path32, and ink2
            // buttons use paths numbered from 21. A hidden button gets an empty path that no point
            // can hit.
            setButtonPath(ref path1, ink1ColorRed);
            setButtonPath(ref path2, ink1ColorBlue);
            setButtonPath(ref path3, ink1ColorGreen);
            setButtonPath(ref path4, ink1Erase);
            setButtonPath(ref path5, ink1EraseAll);
            setButtonPath(ref path6, btn_inkExit);
            setButtonPath(ref path7, btn_ImgBackgroung_);
            setButtonPath(ref path8, ink1ColorWhite);
            setButtonPath(ref path9, ink1ThinPen);
            setButtonPath(ref path10, ink1WidePen);
            setButtonPath(ref path11, ink1Wide2Pen);
            setButtonPath(ref path12, btn_ScreenShot);
            setButtonPath(ref path13, btn_inkChange);
            setButtonPath(ref path14, btn_StrokesLeft);
            setButtonPath(ref path15, btn_StrokesRight);
            setButtonPath(ref path32, btn_allInkSave_);

            setButtonPath(ref path21, ink2ColorRed);
            setButtonPath(ref path22, ink2ColorBlue);
            setButtonPath(ref path23, ink2ColorGreen);
            setButtonPath(ref path24, ink2Erase);
            setButtonPath(ref path25, ink2EraseAll);
            setButtonPath(ref path28, ink2ColorWhite);
            setButtonPath(ref path29, ink2ThinPen);
            setButtonPath(ref path30, ink2WidePen);
            setButtonPath(ref path31, ink2Wide2Pen);
        }

        private void setButtonPath(ref GraphicsPath path, FrameworkElement button)
        {
            // The old path is disposed first because GraphicsPath wraps a GDI+ object; the ref
            // parameter points the caller's field at the new one.
            if (path != null) path.Dispose();
            path = new GraphicsPath();
            // IsVisible is false for a hidden or collapsed button. It also guards PointToScreen,
            // which throws when the element has no presentation source.
            if (button.IsVisible)
            {
                // PointToScreen gives the button's top-left corner in screen device pixels, the
                // same space as the x, y tested in CheckArea4.
                Point p = button.PointToScreen(new Point(0, 0));
                AddToolButtonPath(ref path, ref p, button.ActualWidth, button.ActualHeight);
            }
        }
        #endregion

        #region 筆按到的範圍
        /// <summary>
        /// 筆在下方工具列：雙筆時右半邊的筆（pen 2）按 ink2 的工具列，其他按 ink1 的工具列。
        /// 一次落筆只按一次，筆離開後才再檢查。
        /// </summary>
        public void CheckArea4(int x, int y, int pen)
        {
            // With two canvases, pen 2 goes straight to CheckArea2 and VirtualDraw2 is not set
            // here. With one canvas, pen 2 uses the ink1 regions like any other pen.
            if (isInkTwo && pen == 2)
            {
                CheckArea2(x, y);
                return;
            }

            System.Drawing.Point point = new System.Drawing.Point(x, y);
            // Regions are tested in this order and only the first hit runs, so where two regions
            // overlap the earlier one wins.
            if (path1.IsVisible(point))
                ink1ColorRed_Click(null, null);
            else if (path2.IsVisible(point))
                ink1ColorBlue_Click(null, null);
            else if (path3.IsVisible(point))
                ink1ColorGreen_Click(null, null);
            else if (path8.IsVisible(point))
                ink1ColorWhite_Click(null, null);
            else if (path9.IsVisible(point))
                ink1ThinPen_Click(null, null);
            else if (path10.IsVisible(point))
                ink1WidePen_Click(null, null);
            else if (path11.IsVisible(point))
                ink1Wide2Pen_Click(null, null);
            else if (path4.IsVisible(point))
                ink1Erase_Click(null, null);
            else if (path5.IsVisible(point))
                ink1EraseAll_Click(null, null);
            else if (path13.IsVisible(point))
                btn_inkChange_Click(null, null);
            else if (path14.IsVisible(point))
                btn_StrokesLeft_Click(null, null);
            else if (path15.IsVisible(point))
                btn_StrokesRight_Click(null, null);
            else if (path6.IsVisible(point) || path7.IsVisible(point) || path12.IsVisible(point) || path32.IsVisible(point))
                CheckArea2(x, y);   // 離開、背景匯入、截圖、存檔
            else
                return;
            // Reached only after some region was hit; a touch outside all of them returns above
            // and leaves VirtualDraw2 unchanged.
            VirtualDraw2 = true;
        }

        /// <summary>
        /// 筆在浮動工具上：不畫線。
        /// </summary>
        private void CheckAreaTool(int x, int y)
        {
            System.Drawing.Point point = new System.Drawing.Point(x, y);
            // A touch on the floating tool button itself never draws.
            if (theNewPath1.IsVisible(point))
            {
                VirtualDraw = false;
            }
            else if (wrap_erase.Visibility == Visibility.Visible || wrap_function.Visibility == Visibility.Visible || wrap_pencolor.Visibility == Visibility.Visible || wrap_penwidth.Visibility == Visibility.Visible)
            {
                Point pos = grid_BTN_Tool.PointToScreen(new Point(0, 0));
                // While a submenu is open, the pen does not draw inside the tool grid, edges
                // included. Example: for a grid at (100, 200) sized 300 by 150, (400, 350) lies on
                // the edge and does not draw, while (401, 350) draws.
                VirtualDraw = !(x >= pos.X && x <= pos.X + grid_BTN_Tool.ActualWidth && y >= pos.Y && y <= pos.Y + grid_BTN_Tool.ActualHeight);
            }
            else
            {
                // With no submenu open, any point other than the tool button draws.
                VirtualDraw = true;
            }
        }

        /// <summary>
        /// 按下浮動工具的按鈕（範圍由 getToolButtonPos 依目前的選單取得）。
        /// </summary>
        private void CheckArea5(int x, int y)
        {
            System.Drawing.Point point = new System.Drawing.Point(x, y);
            // A touch on the tool button replays a full press and release with null arguments, so
            // both handlers run as for a click.
            if (theNewPath1.IsVisible(point))
            {
                btn_ink1Tool_PreviewMouseDown(null, null);
                btn_ink1Tool_PreviewMouseUp(null, null);
                return;
            }

            if (modeChoice)
            {
                // modeNow picks which submenu's regions are live. The same path objects are shared
                // between modes, e.g. theNewPath7 triggers btn_TwoZero_Function in modes 1 and 3,
                // so a path's meaning depends on the regions set for the current menu.
                if (modeNow == 1)
                {
                    // Each color region passes its matching color button as sender, so
                    // ColorSet_Click sees the same sender as a real click. A miss, or a modeNow
                    // outside 1 to 4, does nothing.
                    if (theNewPath5.IsVisible(point)) btn_PenColor_Function_Click(null, null);
                    else if (theNewPath7.IsVisible(point)) btn_TwoZero_Function_Click(null, null);
                    else if (theNewPath9.IsVisible(point)) btn_TwoTwo_Function_Click(null, null);
                    else if (theNewPath10.IsVisible(point)) ColorSet_Click(btn_Color2_Function, null);
                    else if (theNewPath11.IsVisible(point)) ColorSet_Click(btn_Color3_Function, null);
                    else if (theNewPath12.IsVisible(point)) ColorSet_Click(btn_Color4_Function, null);
                    else if (theNewPath13.IsVisible(point)) ColorSet_Click(btn_Color5_Function, null);
                    else if (theNewPath14.IsVisible(point)) ColorSet_Click(btn_Color6_Function, null);
                    else if (theNewPath15.IsVisible(point)) ColorSet_Click(btn_Color8_Function, null);
                    else if (theNewPath16.IsVisible(point)) ColorSet_Click(btn_Color9_Function, null);
                    else if (theNewPath17.IsVisible(point)) ColorSet_Click(btn_Color10_Function, null);
                    else if (theNewPath18.IsVisible(point)) ColorSet_Click(btn_Color11_Function, null);
                    else if (theNewPath19.IsVisible(point)) ColorSet_Click(btn_Color12_Function, null);
                    else if (theNewPath20.IsVisible(point)) ColorSet_Click(btn_Color14_Function, null);
                    else if (theNewPath21.IsVisible(point)) ColorSet_Click(btn_Color15_Function, null);
                    else if (theNewPath22.IsVisible(point)) ColorSet_Click(btn_Color16_Function, null);
                    else if (theNewPath23.IsVisible(point)) ColorSet_Click(btn_Color17_Function, null);
                    else if (theNewPath24.IsVisible(point)) ColorSet_Click(btn_Color18_Function, null);
                }
                else if (modeNow == 3)
                {
                    if (theNewPath2.IsVisible(point)) btn_Eraser_Function_Click(null, null);
                    else if (theNewPath6.IsVisible(point)) btn_ZeroZero_Function_Click(null, null);
                    else if (theNewPath7.IsVisible(point)) btn_TwoZero_Function_Click(null, null);
                }
                else if (modeNow == 4)
                {
                    if (theNewPath4.IsVisible(point)) btn_Function_Click(null, null);
                    else if (theNewPath8.IsVisible(point)) btn_ZeroTwo_Function_Click(null, null);
                    else if (theNewPath9.IsVisible(point)) btn_TwoTwo_Function_Click(null, null);
                }
                else if (modeNow == 2)
                {
                    if (theNewPath3.IsVisible(point)) btn_PenWidth_Function_Click(null, null);
                    else if (theNewPath6.IsVisible(point)) btn_ZeroZero_Function_Click(null, null);
                    else if (theNewPath8.IsVisible(point)) btn_ZeroTwo_Function_Click(null, null);
                }
            }
            else if (wrap_erase.Visibility == Visibility.Visible && wrap_function.Visibility == Visibility.Visible && wrap_pencolor.Visibility == Visibility.Visible && wrap_penwidth.Visibility == Visibility.Visible)
            {
                // Without a chosen mode, the four main buttons respond only when all four submenus
                // are visible at once; otherwise a touch here does nothing.
                if (theNewPath5.IsVisible(point)) btn_PenColor_Function_Click(null, null);
                else if (theNewPath3.IsVisible(point)) btn_PenWidth_Function_Click(null, null);
                else if (theNewPath2.IsVisible(point)) btn_Eraser_Function_Click(null, null);
                else if (theNewPath4.IsVisible(point)) btn_Function_Click(null, null);
            }
        }
        #endregion

        #region 左邊工具列（ink1）
        private void ink1ColorRed_Click(object sender, RoutedEventArgs e)
        {
            // penModeNow holds the ink1 pen state: 1 eraser, 2 red, 3 blue, 4 green, 5 white. The
            // width handlers leave it unchanged.
            penModeNow = 2;
            // The argument 1 selects the left canvas in the shared helpers; the ink2 handlers pass
            // 2.
            inkColorRed(1);
        }

        private void ink1ColorBlue_Click(object sender, RoutedEventArgs e)
        {
            penModeNow = 3;
            inkColorBlue(1);
        }

        private void ink1ColorGreen_Click(object sender, RoutedEventArgs e)
        {
            penModeNow = 4;
            inkColorGreen(1);
        }

        private void ink1ColorWhite_Click(object sender, RoutedEventArgs e)
        {
            penModeNow = 5;
            inkColorWhite(1);
        }

        private void ink1ThinPen_Click(object sender, RoutedEventArgs e)
        {
            inkThinPen(1);
        }

        private void ink1WidePen_Click(object sender, RoutedEventArgs e)
        {
            inkWidePen(1);
        }

        private void ink1Wide2Pen_Click(object sender, RoutedEventArgs e)
        {
            inkWide2Pen(1);
        }

        private void ink1Erase_Click(object sender, RoutedEventArgs e)
        {
            penModeNow = 1;
            // EraseByPoint removes only the parts of strokes the pen passes over, not whole
            // strokes.
            ink1_Draw.EditingMode = InkCanvasEditingMode.EraseByPoint;
            btn_PenEffectShowTime(ink1Erase);
        }

        private void ink1EraseAll_Click(object sender, RoutedEventArgs e)
        {
            ink1_Draw.Strokes.Clear();
            // With a single canvas, ink2_Draw through ink5_Draw are also emptied so every canvas
            // is blank; in two-canvas mode the right canvas keeps its strokes.
            if (!isInkTwo)
            {
                ink2_Draw.Strokes.Clear();
                ink3_Draw.Strokes.Clear();
                ink4_Draw.Strokes.Clear();
                ink5_Draw.Strokes.Clear();
            }
            btn_PenEffectShowTime(ink1EraseAll);
        }

        private void ink1Exit_Click(object sender, RoutedEventArgs e)
        {
            // 白板關閉：驅動程式回到滑鼠模式
            IntPtr handle = FindWindow(null, spName);
            // The message goes out before Close; if no window titled spName exists, this window
            // closes without notifying anything.
            if (handle != IntPtr.Zero) SendMessage(handle, 0x8011, 0, 0);
            this.Close();
        }
        #endregion

        #region 右邊工具列（ink2）
        private void ink2ColorRed_Click(object sender, RoutedEventArgs e)
        {
            // penModeNow2 is the ink2 counterpart of penModeNow and uses the same codes.
            penModeNow2 = 2;
            inkColorRed(2);
        }

        private void ink2ColorBlue_Click(object sender, RoutedEventArgs e)
        {
            penModeNow2 = 3;
            inkColorBlue(2);
        }

        private void ink2ColorGreen_Click(object sender, RoutedEventArgs e)
        {
            penModeNow2 = 4;
            inkColorGreen(2);
        }

        private void ink2ColorWhite_Click(object sender, RoutedEventArgs e)
        {
            penModeNow2 = 5;
            inkColorWhite(2);
        }

        private void ink2ThinPen_Click(object sender, RoutedEventArgs e)
        {
            inkThinPen(2);
        }

        private void ink2WidePen_Click(object sender, RoutedEventArgs e)
        {
            inkWidePen(2);
        }

        private void ink2Wide2Pen_Click(object sender, RoutedEventArgs e)
        {
            inkWide2Pen(2);
        }

        private void ink2Erase_Click(object sender, RoutedEventArgs e)
        {
            penModeNow2 = 1;
            ink2_Draw.EditingMode = InkCanvasEditingMode.EraseByPoint;
            btn_PenEffectShowTime(ink1Erase);
        }

        private void ink2EraseAll_Click(object sender, RoutedEventArgs e)
        {
            // Clears only the right canvas, unlike ink1EraseAll_Click in single-canvas mode.
            ink2_Draw.Strokes.Clear();
            btn_PenEffectShowTime(ink1EraseAll);
        }
        #endregion

        #region 背景、存檔、截圖
        /// <summary>
        /// 所有頁面存成 PDF：對話框留到這次訊息處理完（驅動程式已切成滑鼠模式）才打開。
        /// </summary>
        private void btn_allInkSave_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // BeginInvoke queues the save, so this mouse-down handler returns before any dialog
            // opens.
            Dispatcher.BeginInvoke(new Action(() => btn_StrokesAdd_Click(null, null)));
        }

        /// <summary>
        /// 匯入圖片作為畫布背景：對話框同樣留到這次訊息處理完才打開。
        /// </summary>
        private void btn_ImgBackgroung_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
                openFileDialog.Filter = "Image|*.jpg;*.jpeg;*.png;*.bmp;*.gif";
                // If the dialog is cancelled, both backgrounds stay as they were.
                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    BitmapImage bi = new BitmapImage();
                    bi.BeginInit();
                    bi.UriSource = new Uri(openFileDialog.FileName);
                    // OnLoad decodes the whole file during EndInit, so the image no longer depends
                    // on the file afterwards.
                    bi.CacheOption = BitmapCacheOption.OnLoad;
                    bi.EndInit();
                    ImageBrush ib = new ImageBrush(bi);
                    // This brush is what the page buttons store into imgList for the current page.
                    // In two-canvas mode both canvases share the same ImageBrush instance.
                    ink1_Draw.Background = ib;
                    if (isInkTwo)
                    {
                        ink2_Draw.Background = ib;
                    }
                }
            }));
        }

        /// <summary>
        /// 0x8012：驅動程式切回光點模式，把筆的座標送到白板。
        /// </summary>
        private void setPointMode()
        {
            // allPenUp runs before the window titled spName is asked to switch.
            allPenUp();
            IntPtr handle = FindWindow(null, spName);
            if (handle != IntPtr.Zero) SendMessage(handle, 0x8012, 0, 0);
        }

        // 背景匯入：對話框關閉、筆也放開後切回光點模式
        private void poolingTimer_Tick(object sender, EventArgs e)
        {
            // Control.MouseButtons reads the live button state, so the switch waits until this
            // window is active and no button is held; otherwise the timer retries on the next
            // tick.
            if (this.IsActive && System.Windows.Forms.Control.MouseButtons == System.Windows.Forms.MouseButtons.None)
            {
                ((System.Windows.Forms.Timer)sender).Stop();
                // After this, presses on btn_ImgBackgroung no longer open the import dialog
                // through this handler.
                btn_ImgBackgroung.PreviewMouseDown -= new MouseButtonEventHandler(btn_ImgBackgroung_PreviewMouseDown);
                setPointMode();
            }
        }

        // 存檔：對話框關閉、筆也放開後切回光點模式
        private void poolingTimer2_Tick(object sender, EventArgs e)
        {
            // Each tick handler stops the timer passed as sender, so it must be attached to a
            // System.Windows.Forms.Timer; once stopped, setPointMode is not called again by that
            // timer.
            if (this.IsActive && System.Windows.Forms.Control.MouseButtons == System.Windows.Forms.MouseButtons.None)
            {
                ((System.Windows.Forms.Timer)sender).Stop();
                setPointMode();
            }
        }

        // 截圖：按下截圖後等 WinScreenShot 結束，白板回來再切回光點模式；沒按就直接切回
        private void poolingTimer3_Tick(object sender, EventArgs e)
        {
            // A disabled btn_ScreenShot means btn_ScreenShot_Click launched the tool. Polling
            // continues while any process named WinScreenShot exists, whichever program started
            // it.
            if (!btn_ScreenShot.IsEnabled)
            {
                if (Process.GetProcessesByName("WinScreenShot").Length == 0)
                {
                    ((System.Windows.Forms.Timer)sender).Stop();
                    this.Visibility = Visibility.Visible;
                    this.WindowState = WindowState.Maximized;
                    btn_ScreenShot.IsEnabled = true;
                    setPointMode();
                }
            }
            else if (this.IsActive && System.Windows.Forms.Control.MouseButtons == System.Windows.Forms.MouseButtons.None)
            {
                ((System.Windows.Forms.Timer)sender).Stop();
                // If no capture was started, this tick behaves like poolingTimer2_Tick.
                setPointMode();
            }
        }
        #endregion

        #region 圖片轉換
        public System.Drawing.Bitmap GetBitmap(System.Windows.Controls.Image image)
        {
            BmpBitmapEncoder encoder = new BmpBitmapEncoder();
            // image.Source must be a BitmapSource, or the cast throws.
            encoder.Frames.Add(BitmapFrame.Create((BitmapSource)image.Source));
            // The stream is left open because a GDI+ Bitmap built from a stream needs that stream
            // for the bitmap's lifetime.
            MemoryStream ms = new MemoryStream();
            encoder.Save(ms);
            ms.Position = 0;
            return new System.Drawing.Bitmap(ms);
        }

        public BitmapSource GetBitmapSource(System.Drawing.Bitmap bitmap)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // PNG keeps the alpha channel through the round trip.
                bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                ms.Position = 0;
                BitmapImage bi = new BitmapImage();
                bi.BeginInit();
                bi.StreamSource = ms;
                // OnLoad decodes during EndInit, so the returned image stays valid after the using
                // block disposes the stream.
                bi.CacheOption = BitmapCacheOption.OnLoad;
                bi.EndInit();
                return bi;
            }
        }
        #endregion
    }
}
