/*
 * Runs the pen window's main toolbar. The constructor reads the documents folder, the first
 * command-line argument and an optional ini file to choose the background flags and toolbar
 * layout, then calls the red-pen handler and the mouse handler so the window starts in
 * click-through mode. Each toolbar handler writes the chosen mode into CurrentMode and
 * InkCanvasStatus, pushes it to inkCanv_draw through UpdateInkCanvas, and keeps the matching
 * vertical and horizontal buttons checked alike. The page buttons change the background while the
 * whiteboard is open; otherwise they send page keys to the window that was in front before this
 * one, which Window_Deactivated records. Saving captures the primary screen with System.Drawing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using WinForm = System.Windows.Forms;

namespace LightPenIII
{
    /// <summary>
    /// The pen window the driver starts (title "LightPenIII"): a transparent topmost layer over the screen
    /// to write on, or a white board, with a vertical toolbar (left or right side) or a horizontal one.
    /// </summary>
    public partial class InkPadWindow : Window
    {
        #region Win32
        /// <summary>
        /// Looks up a top-level window by class name or title; passing null for one of the two
        /// leaves it out of the match.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// The IntPtr overload, for messages whose parameters are handles or pointers.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// The int overload, which lets callers pass plain command numbers as wParam and lParam.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// Unlike SendMessage, this queues the message and returns at once without waiting for the
        /// target window to handle it.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool PostMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("user32.dll")]
        private static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        [DllImport("user32.dll")]
        private static extern bool SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, int uFlags);

        /// <summary>
        /// Read in Window_Deactivated to find the window that took focus from this one.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Sequential layout keeps the four ints in the same order and size as the Win32 RECT, so
        /// the fields must stay in this order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        /// <summary>
        /// The Win32 message that carries a command number in wParam; the media buttons send it.
        /// </summary>
        private const int WM_COMMAND = 0x0111;
        private static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
        #endregion

        #region Fields
        private Storyboard myStoryboard01;

        private bool b_WhiteBoardFlag = false;              //白板打开
        private bool b_WhiteBoardBackgroundFlag = false;    //白板用背景图, 不用白色
        private bool b_ScreenCaptureBackgroundFlag = false; //背景图是命令行给的截图 Docfile\Capture\<strCmdLine>.BMP
        private bool Viewerflag = false;                    //背景图是 Backgroundimg
        private bool IsEditorBarOpen = false;
        private bool IsMediaEditorBarOpen = false;
        private bool HorToolbarShow = false;                //水平工具栏显示中
        private bool isDrawing = false;
        private bool DropShape = false;
        private bool PenActive = false;
        private bool Showflag = true;

        private BitmapImage BGimage;
        private ImageBrush bk;
        private Brush Backgroundimg;
        private Color currColor;
        /// <summary>
        /// Set in the constructor as DpiX / 96, so a 120 dpi screen gives 1.25 and a 144 dpi screen
        /// gives 1.5.
        /// </summary>
        private double scalefactor = 1;                     //屏幕像素 / WPF 单位
        private string Docfile;                             //My Documents\background
        private string strCmdLine = "";
        private string apStr;
        private IntPtr hLastWnd = IntPtr.Zero;              //本窗口之前的前台窗口, 翻页键发给它

        /// <summary>
        /// Values set in the shown handlers: 1 mouse, 10 eraser, 11 editor bar, 17 media bar.
        /// </summary>
        private int CurrentMode = 0;
        private int ClickCount = 0;
        private int ShapeFlag = 0;
        private string ShapeStyle;
        private UIElement ShapeCenter, SecondptE, elips, rectangle, triangle01, triangle02, line;
        private AdornerLayer adornerLayer;
        private Adorner adorner;

        /// <summary>
        /// Receives the edits recorded from inkCanv_draw; created once in the constructor.
        /// </summary>
        private CommandStack _cmdStack;
        private int _editingOperationCount = 0;
        private StrokeCollectionChangedEventArgs eBuffer;

        //多点触控
        private int Touch1ID, Touch2ID, Touch3ID, Touch4ID, Touch5ID;
        private bool isT1Use, isT2Use, isT3Use, isT4Use, isT5Use;
        private int idTouchCount = 0;
        private List<Point> eP2 = new List<Point>(), eP3 = new List<Point>(), eP4 = new List<Point>(), eP5 = new List<Point>();
        private List<Point> ePBuffer2 = new List<Point>(), ePBuffer3 = new List<Point>(), ePBuffer4 = new List<Point>(), ePBuffer5 = new List<Point>();
        private StrokeCollection srcBuffer2 = new StrokeCollection(), srcBuffer3 = new StrokeCollection(), srcBuffer4 = new StrokeCollection(), srcBuffer5 = new StrokeCollection();
        /// <summary>
        /// Clone of the canvas strokes taken before a dual-pen program is launched, so they can be
        /// put back after the screen capture.
        /// </summary>
        private StrokeCollection strBufferCopy = new StrokeCollection();

        /// <summary>
        /// Screen position of the Play button at the moment it was pressed.
        /// </summary>
        private Point oldPos;
        /// <summary>
        /// Its Tick handler, Timer_Tick, stops it on the first tick, so each enable gives a single
        /// tick.
        /// </summary>
        private WinForm.Timer timer1 = new WinForm.Timer();
        private DispatcherTimer TimerClock = new DispatcherTimer();
        /// <summary>
        /// Replaced by StartKiller on each launch; its tick re-enables the Play and Stop buttons.
        /// </summary>
        private WinForm.Timer closetimer;
        private VirtualKeyboard virKeyboard = new VirtualKeyboard();
        #endregion

        public InkPadWindow()
        {
            InitializeComponent();

            // All saved files live under this folder; CreateDirectory does nothing when the folder
            // already exists.
            Docfile = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\background";
            Directory.CreateDirectory(Docfile);
            // args[0] is the program path, so args[1] is the first real argument.
            string[] args = Environment.GetCommandLineArgs();
            if (args.Length > 1)
            {
                strCmdLine = args[1];
                // Both background flags become true only when the named capture exists; for the
                // argument "p1" the file checked is Docfile\Capture\p1.BMP.
                b_WhiteBoardBackgroundFlag = b_ScreenCaptureBackgroundFlag = File.Exists(Docfile + "\\Capture\\" + strCmdLine + ".BMP");
            }
            // A Graphics built from a null window handle reads the desktop's DPI.
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                scalefactor = g.DpiX / 96.0;
            }

            // Each width and drawing-tool popup is anchored to its own button, one set per
            // toolbar.
            popWidth.PlacementTarget = btn_PenWidth;
            popWidthHor.PlacementTarget = btn_PenWidthHor;
            popDrawingTool.PlacementTarget = btn_DrawingTool;
            popDrawingToolHor.PlacementTarget = btn_DrawingToolHor;

            _cmdStack = new CommandStack();
            // Every change to the canvas strokes, including Clear, goes through
            // Strokes_StrokesChanged.
            inkCanv_draw.Strokes.StrokesChanged += Strokes_StrokesChanged;
            timer1.Tick += new EventHandler(Timer_Tick);

            // Choosing the pen first and mouse mode second leaves the pen colour set while the
            // canvas starts disabled.
            btn_PenRedHor_Click(null, null);
            btn_Mouse_Click(null, null);

            //工具栏位置: 0 右边, 1 左边, 2 水平
            string inisetting = Path.Combine(Docfile + "\\", "defaultsetting.ini");
            // With no ini file, or with any value other than "0" or "2", the layout set up by
            // InitializeComponent is kept.
            if (File.Exists(inisetting))
            {
                string location;
                // The using block disposes the ini reader as soon as the value has been read.
                using (TINI ini = new TINI(inisetting))
                    location = ini.getKeyValue("defaults", "StartUPLocation");
                if (location == "0")
                {
                    ToolBarLeftToRightSide();
                }
                else if (location == "2")
                {
                    // Layout "2": hide the vertical toolbar before showing the horizontal one.
                    VerToolBarHide(true);
                    HorToolBarHide(false);
                }
            }
        }

        private void Window_Deactivated(object sender, EventArgs e)
        {
            // Runs whenever focus leaves this window, so hLastWnd always holds the most recent
            // window to take it.
            hLastWnd = GetForegroundWindow();
        }

        #region Toolbar
        private void btn_WhiteBoard_Click(object sender, RoutedEventArgs e)
        {
            // The vertical button reuses the horizontal handler, then syncs the vertical toolbar
            // to the resulting state.
            btn_WhiteBoardHor_Click(sender, e);
            HToVToolbarSync();
        }

        /// <summary>
        /// 上一页; 白板时导入背景图
        /// </summary>
        private void btn_PageUp_Click(object sender, RoutedEventArgs e)
        {
            // Menus are closed first so no popup stays open over the file dialog.
            HiddenPopTool();
            if (b_WhiteBoardFlag)
            {
                Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
                dlg.Filter = "Image|*.bmp;*.jpg;*.jpeg;*.png;*.gif";
                // ShowDialog returns a nullable bool; Cancel or closing the dialog leaves the
                // current background as it was.
                if (dlg.ShowDialog(this) == true)
                {
                    BGimage = new BitmapImage(new Uri(dlg.FileName));
                    bk = new ImageBrush(BGimage);
                    b_WhiteBoardBackgroundFlag = true;
                    // The background now comes from a chosen file, no longer from the command-line
                    // capture.
                    b_ScreenCaptureBackgroundFlag = false;
                    inkCanv_draw.Background = bk;
                }
                // Returns without sending a page key while the whiteboard is open.
                return;
            }
            SendPageKey("{PGUP}");
        }

        /// <summary>
        /// 下一页; 白板时回到白色白板
        /// </summary>
        private void btn_PageDown_Click(object sender, RoutedEventArgs e)
        {
            HiddenPopTool();
            if (b_WhiteBoardFlag)
            {
                // Only the background is reset; the strokes on the canvas are kept.
                b_WhiteBoardBackgroundFlag = false;
                BGimage = null;
                inkCanv_draw.Background = System.Windows.Media.Brushes.White;
                return;
            }
            SendPageKey("{PGDN}");
        }

        /// <summary>
        /// Sends a SendKeys code such as "{PGUP}" to the window recorded in hLastWnd.
        /// </summary>
        private void SendPageKey(string key)
        {
            // If this window has never lost focus, hLastWnd is still zero and the key goes to
            // whichever window is in front.
            if (hLastWnd != IntPtr.Zero)
            {
                SetForegroundWindow(hLastWnd);
            }
            // SendWait returns only after the target has processed the keystroke.
            WinForm.SendKeys.SendWait(key);
        }

        /// <summary>
        /// 鼠标模式: 画布不收笔, 全透明的 borderImage 让点击穿过本窗口
        /// </summary>
        private void btn_Mouse_Click(object sender, RoutedEventArgs e)
        {
            CurrentMode = 1;
            // adornerLayer may still be null here, so the adorner is removed only when a layer
            // exists.
            if (adornerLayer != null)
            {
                adornerLayer.Remove(adorner);  //选择图形时移去旋转图标  
            }
            // A disabled canvas collects no ink or erasing.
            inkCanv_draw.IsEnabled = false;
            borderImage.Opacity = 0;
            // Both toolbars' mouse buttons are checked together so either toolbar shows the same
            // state.
            btn_Mouse.IsChecked = btn_MouseHor.IsChecked = true;
            HiddenPopTool();
        }

        private void btn_PenWidth_Click(object sender, RoutedEventArgs e)
        {
            // TogglePopTool returns whether the menu is now open, and both width buttons take that
            // state.
            btn_PenWidth.IsChecked = btn_PenWidthHor.IsChecked = TogglePopTool(popWidth, popWidthHor);
        }

        /// <summary>
        /// 笔宽菜单的按钮, Tag 是笔宽; 荧光笔时只记下, 换回笔时用
        /// </summary>
        private void btn_PenWidthSet_Click(object sender, RoutedEventArgs e)
        {
            // Tag holds the width; a Tag of "5" gives 5, and a null Tag gives 0.
            InkCanvasStatus.CurrentPenWidth = Convert.ToDouble(((FrameworkElement)sender).Tag);
            // With the marker active the width is only stored; for example choosing 10 stores 10
            // but leaves the canvas and the label unchanged until another pen is chosen.
            if (InkCanvasStatus.CurrentPenColor != EditingModeId.MarkerPen.ToString())
            {
                inkCanv_draw.DefaultDrawingAttributes.Width = inkCanv_draw.DefaultDrawingAttributes.Height = InkCanvasStatus.CurrentPenWidth;
                // The "00" format pads to two digits: 5 shows as "05" and 12 as "12".
                btn_PenWidth_text.Text = btn_PenWidth_textHor.Text = InkCanvasStatus.CurrentPenWidth.ToString("00");
            }
            HiddenPopTool();
        }

        private void btn_DrawingTool_Click(object sender, RoutedEventArgs e)
        {
            TogglePopTool(popDrawingTool, popDrawingToolHor);
            // The check state follows DropShape, not whether the popup is open.
            btn_DrawingTool.IsChecked = btn_DrawingToolHor.IsChecked = DropShape;
        }

        private void btn_Eraser_Click(object sender, RoutedEventArgs e)
        {
            CurrentMode = 10;
            if (adornerLayer != null)
            {
                adornerLayer.Remove(adorner);  //选择图形时移去旋转图标  
            }
            InkCanvasStatus.EditingMode = InkCanvasEditingMode.EraseByPoint;
            // An 80 by 80 square eraser, in WPF units.
            inkCanv_draw.EraserShape = new RectangleStylusShape(80, 80);
            inkCanv_draw.IsEnabled = true;
            // 0.01 is close to invisible but not fully transparent, unlike the 0 that mouse mode
            // uses to let clicks pass through.
            borderImage.Opacity = 0.01;
            btn_Eraser.IsChecked = btn_EraserHor.IsChecked = true;
            // The mode is written to InkCanvasStatus first, and UpdateInkCanvas then copies it to
            // the canvas.
            UpdateInkCanvas();
            HiddenPopTool();
        }

        /// <summary>
        /// 擦除全部笔迹 (可撤销)
        /// </summary>
        private void btn_EraserAll_Click(object sender, RoutedEventArgs e)
        {
            // Clear goes through the stroke collection, so the StrokesChanged handler sees all
            // removed strokes.
            inkCanv_draw.Strokes.Clear();
            HiddenPopTool();
        }

        private void btn_EditorBar_Click(object sender, RoutedEventArgs e)
        {
            // The popups are closed directly rather than through HiddenPopTool, so the pen-width
            // buttons keep their check state.
            popWidth.IsOpen = popWidthHor.IsOpen = popDrawingTool.IsOpen = popDrawingToolHor.IsOpen = false;
            // The media bar is closed first so only one side bar is open at a time.
            if (IsMediaEditorBarOpen)
            {
                popMediaEditorBar.Visibility = MediaEditorbarRealBorder.Visibility = MediaEditorbarFakeBorder.Visibility = Visibility.Hidden;
                btn_MediaPlayerBar.IsChecked = false;
                IsMediaEditorBarOpen = false;
            }
            CurrentMode = 11;
            // A new name scope on each click, because registering the same name twice in one scope
            // throws.
            NameScope.SetNameScope(this, new NameScope());
            this.RegisterName(EditorbarFakeBorder.Name, EditorbarFakeBorder);
            this.RegisterName(EditorbarRealBorder.Name, EditorbarRealBorder);
            // Opening grows the fake border from 0 to the real border's width; closing shrinks it
            // from its width to 0. Both take 0.2 seconds.
            DoubleAnimation widthAnimation = IsEditorBarOpen ? new DoubleAnimation(EditorbarFakeBorder.Width, 0, new Duration(TimeSpan.FromSeconds(0.2)))
                                                             : new DoubleAnimation(0, EditorbarRealBorder.Width, new Duration(TimeSpan.FromSeconds(0.2)));
            Storyboard.SetTargetName(widthAnimation, EditorbarFakeBorder.Name);
            Storyboard.SetTargetProperty(widthAnimation, new PropertyPath(WidthProperty));
            myStoryboard01 = new Storyboard();
            myStoryboard01.Children.Add(widthAnimation);
            // On opening, the real border also fades in from 0 to 1 over one second.
            if (IsEditorBarOpen == false)
            {
                DoubleAnimation fadeInAnimation = new DoubleAnimation(0, 1, new Duration(TimeSpan.FromSeconds(1)));
                Storyboard.SetTargetName(fadeInAnimation, EditorbarRealBorder.Name);
                Storyboard.SetTargetProperty(fadeInAnimation, new PropertyPath(OpacityProperty));
                myStoryboard01.Children.Add(fadeInAnimation);
                popEditorBar.Visibility = EditorbarRealBorder.Visibility = EditorbarFakeBorder.Visibility = Visibility.Visible;
                btn_EditorBar.IsChecked = true;
                IsEditorBarOpen = true;
            }
            else
            {
                // On closing, the real border hides at once while the fake border stays visible
                // for the shrink animation.
                popEditorBar.Visibility = EditorbarRealBorder.Visibility = Visibility.Hidden;
                IsEditorBarOpen = false;
            }
            // Begin(this) resolves the target names in the name scope registered above.
            myStoryboard01.Begin(this);
        }

        private void btn_OSK_Click(object sender, RoutedEventArgs e)
        {
            HiddenPopTool();
            virKeyboard.Open();
        }

        /// <summary>
        /// 保存: 截取整个屏幕 (下面的画面和笔迹) 存成图片
        /// </summary>
        private void btn_Save_Click(object sender, RoutedEventArgs e)
        {
            HiddenPopTool();
            // The capture is taken before the save dialog opens, so the dialog is not in the
            // image; the using disposes the bitmap even when the dialog is cancelled.
            using (System.Drawing.Bitmap bmp = ScreenCapture())
            {
                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                dlg.InitialDirectory = Docfile;
                // The yyyyMMddHHmmss format gives a 14-digit name that sorts by time.
                dlg.FileName = DateTime.Now.ToString("yyyyMMddHHmmss") + ".png";
                dlg.Filter = "PNG|*.png";
                if (dlg.ShowDialog(this) == true)
                {
                    bmp.Save(dlg.FileName, System.Drawing.Imaging.ImageFormat.Png);
                }
            }
        }
        #endregion

        /// <summary>
        /// 截取屏幕存成 Docfile\screen.BMP, 双笔白板 (twoCanvas) 用作背景
        /// </summary>
        private void SaveBackGround()
        {
            using (System.Drawing.Bitmap bmp = ScreenCapture())
            {
                // Overwrites any earlier screen.BMP in Docfile.
                bmp.Save(Docfile + "\\screen.BMP", System.Drawing.Imaging.ImageFormat.Bmp);
            }
        }

        private System.Drawing.Bitmap ScreenCapture()
        {
            // Only the primary screen is captured, at its size in physical pixels.
            System.Drawing.Rectangle bounds = WinForm.Screen.PrimaryScreen.Bounds;
            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(bounds.Width, bounds.Height);
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
            {
                // Copies from the screen origin into the bitmap's top-left corner.
                g.CopyFromScreen(bounds.Location, System.Drawing.Point.Empty, bounds.Size);
            }
            // The caller owns the bitmap and must dispose it.
            return bmp;
        }

        /// <summary>
        /// 把 InkCanvasStatus 的编辑模式用到画布上; 荧光笔以外的笔不透明
        /// </summary>
        private void UpdateInkCanvas()
        {
            inkCanv_draw.EditingMode = InkCanvasStatus.EditingMode;
            // Compares by name, so only the MarkerPen name makes the canvas draw as a highlighter.
            inkCanv_draw.DefaultDrawingAttributes.IsHighlighter = InkCanvasStatus.CurrentPenColor == EditingModeId.MarkerPen.ToString();
        }

        /// <summary>
        /// 打开或关闭显示中的工具栏的工具菜单, 其它菜单关上; 返回菜单是否打开
        /// </summary>
        private bool TogglePopTool(Popup pop, Popup popHor)
        {
            // Only the popup of the toolbar now shown is toggled.
            Popup shown = HorToolbarShow ? popHor : pop;
            // The state is read before HiddenPopTool closes every popup; read afterwards it would
            // always be false and the menu could never be closed by its own button.
            bool open = !shown.IsOpen;
            HiddenPopTool();
            shown.IsOpen = open;
            return open;
        }

        /// <summary>
        /// 关闭笔宽和画图工具菜单
        /// </summary>
        private void HiddenPopTool()
        {
            popWidth.IsOpen = popWidthHor.IsOpen = popDrawingTool.IsOpen = popDrawingToolHor.IsOpen = false;
            // Only the pen-width buttons are unchecked; the drawing-tool buttons follow DropShape
            // instead.
            btn_PenWidth.IsChecked = btn_PenWidthHor.IsChecked = false;
        }

        /// <summary>
        /// 关闭全部菜单: 工具菜单, 窗口清单, 图片清单
        /// </summary>
        public void CloseAllMenu()
        {
            HiddenPopTool();
            // Also hides the window list and the image list borders.
            ProcessbarFakeBorder.Visibility = MPToolbarRealBorder.Visibility = Visibility.Hidden;
        }
    }

    /// <summary>
    /// user32 ShowWindow, for the windows of the window list.
    /// </summary>
    public static class NaWin32
    {
        /// <summary>
        /// Takes a show command in nCmdShow and returns whether the window was visible before the
        /// call.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
    }
}
