/*
 * Sets up the main window and turns point messages from an external pen driver into ink. The
 * constructor captures the screen, builds the colour table and the five pens' DrawingAttributes,
 * and configures the timers. Once the window handle exists, WndProc is hooked in; on Loaded the
 * window calls setPointMode. Each WM_COPYDATA carries a text list of screen points. getLightPoints
 * assigns them to pens 1 to 5, draws, and trims each pen's list to its last point. A pen missing
 * from a message, or WM_AP for all pens, ends the stroke through penUp. Per-pen state lives in
 * parallel fields numbered 1 to 5.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using GraphicsPath = System.Drawing.Drawing2D.GraphicsPath;

namespace twoCanvas
{
    /// <summary>
    /// MainWindow.xaml 的互動邏輯：欄位、建構式，以及接收驅動程式光點的訊息處理
    /// </summary>
    public partial class MainWindow : Window
    {
        #region 欄位
        // 驅動程式主視窗標題：0x8011 讓筆切換為滑鼠，0x8012 切回光點（座標以 WM_COPYDATA 送到白板）
        private string spName = "SP3";
        // 暫存檔資料夾（LightPenIII 存下的 screen.BMP、SlideIMG 頁面、tinkSavebuffer.isf）
        private string Docfile = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\background";
        private bool DebugMode = false;

        /// <summary>
        /// Standard Windows message for passing a block of data between processes; WndProc reads
        /// the driver's point text from it.
        /// </summary>
        private const int WM_COPYDATA = 0x004A;
        // 驅動程式：所有的筆都離開
        private const int WM_AP = 0x8000;

        /// <summary>
        /// Mirrors the Win32 COPYDATASTRUCT field order and sizes (pointer-sized value, 32-bit
        /// count, pointer). Sequential layout keeps that order for PtrToStructure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        /// <summary>
        /// One attribute set per canvas, ink1_Draw to ink5_Draw. colorChange recolours all five
        /// together.
        /// </summary>
        private DrawingAttributes da1 = new DrawingAttributes();
        private DrawingAttributes da2 = new DrawingAttributes();
        private DrawingAttributes da3 = new DrawingAttributes();
        private DrawingAttributes da4 = new DrawingAttributes();
        private DrawingAttributes da5 = new DrawingAttributes();
        /// <summary>
        /// Width and height every pen gets at start. drawStrokeOn treats a height equal to this
        /// value as the round-tip case.
        /// </summary>
        private double MinPenWidth = 3.0;
        /// <summary>
        /// Filled by setColorArr: greys at indices 0 to 4, saturated hues at 5 to 17.
        /// </summary>
        private Color[] strokesColor = new Color[18];

        private bool isInkTwo = true;          // true：左右兩個畫布各一支筆；false：一個畫布
        private bool modeChoice = false;       // 工具的子選單已打開
        private int modeNow;                   // 子選單：1 顏色、2 筆寬、3 橡皮擦、4 功能
        /// <summary>
        /// Index into strokesColor; 5 is pure red.
        /// </summary>
        private int colorNow = 5;
        private int penModeNow = 2;            // 1 橡皮擦、2 紅、3 藍、4 綠、5 白
        private int penModeNow2 = 2;
        private bool WidePen2Mode, WidePen2Mode2, WidePen2Mode3, WidePen2Mode4, WidePen2Mode5;
        private bool checkPointsFlag = false;
        private int mouseMoveCount = 0;

        // 筆的狀態
        private Point p1, p2, p3, p4, p5;      // 各筆最新的螢幕座標
        private bool pen1Use, pen2Use, pen3Use, pen4Use, pen5Use;
        private bool oldPen1Use, oldPen2Use, oldPen3Use, oldPen4Use, oldPen5Use;
        /// <summary>
        /// Last penSpeed result per pen; 60 until a pen has two points.
        /// </summary>
        private double oldspeed1 = 60, oldspeed2 = 60, oldspeed3 = 60, oldspeed4 = 60, oldspeed5 = 60;
        /// <summary>
        /// With the value 1, each pen's list keeps only its newest point between messages.
        /// </summary>
        private int Pencounter = 1;            // 每支筆累積超過這個點數就畫一段
        private bool VirtualDraw = true;       // 可以畫（不在工具上）
        private bool VirtualDraw2 = false;     // 這次落筆已經開始畫（或已按了工具列），到筆離開為止
        private bool VirtualDraw3, VirtualDraw4, VirtualDraw5;
        private bool canCheck = true;
        /// <summary>
        /// Per-pen 0/1 flags, index 0 for pen 1. Each point message rewrites them from the
        /// pen-in-use flags, and allPenUp zeroes them.
        /// </summary>
        private int[] arrCheckUseToolFlag = new int[5];
        private int[] arrEraserUseFlag = new int[5];
        private int DrawAreaHight, ControlHight;

        /// <summary>
        /// Each pen's live points in its canvas's coordinates. They are trimmed to the newest point
        /// after every message and cleared when the pen lifts.
        /// </summary>
        private List<Point> ePoint1 = new List<Point>();
        private List<Point> ePoint2 = new List<Point>();
        private List<Point> ePoint3 = new List<Point>();
        private List<Point> ePoint4 = new List<Point>();
        private List<Point> ePoint5 = new List<Point>();
        /// <summary>
        /// Per-pen buffers. penUp runs the matching redraw only when its buffer holds points.
        /// </summary>
        private List<Point> ePointBuffer = new List<Point>();
        private List<Point> ePoint2Buffer = new List<Point>();
        private List<Point> ePoint3Buffer = new List<Point>();
        private List<Point> ePoint4Buffer = new List<Point>();
        private List<Point> ePoint5Buffer = new List<Point>();
        private Point ePoint_lastPoint, ePoint2_lastPoint;
        private StrokeCollection src_eP_Buffer = new StrokeCollection();
        private StrokeCollection src_eP2_Buffer = new StrokeCollection();
        private StrokeCollection src_eP3_Buffer = new StrokeCollection();
        private StrokeCollection src_eP4_Buffer = new StrokeCollection();
        private StrokeCollection src_eP5_Buffer = new StrokeCollection();

        // 頁面
        private List<StrokeCollection> strokesList = new List<StrokeCollection>();
        /// <summary>
        /// Page backgrounds kept alongside strokesList. The constructor adds page 0 with
        /// ink1_Draw's background as it stands then.
        /// </summary>
        private List<Brush> imgList = new List<Brush>();
        private int strokesFlag = 0;           // 最後一頁
        private int strokesINGFlag = 0;        // 目前這一頁
        /// <summary>
        /// Brush over the screen captured in the constructor; btn_StrokesSub_Click restores it as a
        /// page background.
        /// </summary>
        private Brush screenIMGBrush;
        private BitmapSource ini_bms;

        private Adorner adorner;
        private AdornerLayer adornerlayer;
        private Adorner adorner_PenTwo;
        private AdornerLayer adornerlayer_PenTwo;

        // 工具列按鈕在螢幕上的範圍（get_newButtonPos2）
        private GraphicsPath path1 = new GraphicsPath(), path2 = new GraphicsPath(), path3 = new GraphicsPath(), path4 = new GraphicsPath(), path5 = new GraphicsPath();
        private GraphicsPath path6 = new GraphicsPath(), path7 = new GraphicsPath(), path8 = new GraphicsPath(), path9 = new GraphicsPath(), path10 = new GraphicsPath();
        private GraphicsPath path11 = new GraphicsPath(), path12 = new GraphicsPath(), path13 = new GraphicsPath(), path14 = new GraphicsPath(), path15 = new GraphicsPath();
        private GraphicsPath path21 = new GraphicsPath(), path22 = new GraphicsPath(), path23 = new GraphicsPath(), path24 = new GraphicsPath(), path25 = new GraphicsPath();
        private GraphicsPath path28 = new GraphicsPath(), path29 = new GraphicsPath(), path30 = new GraphicsPath(), path31 = new GraphicsPath(), path32 = new GraphicsPath();

        // 浮動工具按鈕的範圍（getToolButtonPos）
        private GraphicsPath theNewPath1, theNewPath2, theNewPath3, theNewPath4, theNewPath5, theNewPath6, theNewPath7, theNewPath8;
        private GraphicsPath theNewPath9, theNewPath10, theNewPath11, theNewPath12, theNewPath13, theNewPath14, theNewPath15, theNewPath16;
        private GraphicsPath theNewPath17, theNewPath18, theNewPath19, theNewPath20, theNewPath21, theNewPath22, theNewPath23, theNewPath24;
        private Point btn_ink1Tool_LeftTopPos, btn_Eraser_Function_LeftTopPos, btn_PenWidth_Function_LeftTopPos, btn_PenColor_Function_LeftTopPos, btn_Function_LeftTopPos;
        private Point btn_ZeroZero_Function_LeftTopPos, btn_ZeroTwo_Function_LeftTopPos, btn_TwoZero_Function_LeftTopPos, btn_TwoTwo_Function_LeftTopPos;
        private Point btn_Color2_Function_LeftTopPos, btn_Color3_Function_LeftTopPos, btn_Color4_Function_LeftTopPos, btn_Color5_Function_LeftTopPos, btn_Color6_Function_LeftTopPos;
        private Point btn_Color8_Function_LeftTopPos, btn_Color9_Function_LeftTopPos, btn_Color10_Function_LeftTopPos, btn_Color11_Function_LeftTopPos, btn_Color12_Function_LeftTopPos;
        private Point btn_Color14_Function_LeftTopPos, btn_Color15_Function_LeftTopPos, btn_Color16_Function_LeftTopPos, btn_Color17_Function_LeftTopPos, btn_Color18_Function_LeftTopPos;

        /// <summary>
        /// poolingTimer and poolingTimer2 are created by the import and function handlers, each
        /// ticking every 500 ms.
        /// </summary>
        private System.Windows.Forms.Timer poolingTimer, poolingTimer2, poolingTimer3;
        /// <summary>
        /// Created in the constructor with 500, 300 and 500 ms intervals, but not started there.
        /// </summary>
        private DispatcherTimer checkTimerClock, toolBTNVisibleClock, btnShowTime;
        /// <summary>
        /// A single dialog instance serves every multiPagePDFSave call; its FileName is reset to a
        /// new timestamp each time.
        /// </summary>
        private System.Windows.Forms.SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
        #endregion

        public MainWindow()
        {
            // 白板蓋住螢幕之前先抓下螢幕畫面（沒有 screen.BMP 時的背景）
            ini_bms = GetBitmapSource(ScreenCapture());
            screenIMGBrush = new ImageBrush(ini_bms);

            InitializeComponent();

            // Must run before the loop below reads strokesColor[colorNow]; until then every entry
            // is the default all-zero Color.
            setColorArr();
            // All five pens start in index 5 (red), MinPenWidth wide and high, with curve fitting
            // on.
            foreach (DrawingAttributes da in new DrawingAttributes[] { da1, da2, da3, da4, da5 })
            {
                da.Color = strokesColor[colorNow];
                da.Width = da.Height = MinPenWidth;
                da.FitToCurve = true;
            }
            ink1_Draw.DefaultDrawingAttributes = da1;
            ink2_Draw.DefaultDrawingAttributes = da2;
            ink3_Draw.DefaultDrawingAttributes = da3;
            ink4_Draw.DefaultDrawingAttributes = da4;
            ink5_Draw.DefaultDrawingAttributes = da5;

            // The timers are only configured here; their Tick handlers run on the UI thread once
            // something starts them.
            checkTimerClock = new DispatcherTimer();
            checkTimerClock.Interval = TimeSpan.FromMilliseconds(500);
            checkTimerClock.Tick += new EventHandler(checkTimerClock_Tick);
            toolBTNVisibleClock = new DispatcherTimer();
            toolBTNVisibleClock.Interval = TimeSpan.FromMilliseconds(300);
            toolBTNVisibleClock.Tick += new EventHandler(toolBTNVisibleClock_Tick);
            btnShowTime = new DispatcherTimer();
            btnShowTime.Interval = TimeSpan.FromMilliseconds(500);
            btnShowTime.Tick += new EventHandler(btnShowTime_Tick);

            // LightPenIII 以「twoCanvas.exe 001」啟動時已把螢幕存成 Docfile\screen.BMP：左右畫布以它為背景
            if (Environment.GetCommandLineArgs().Length > 1)
            {
                setTwoInitialBackGround();
            }

            // Page 0 is registered after any command-line background is applied, so imgList[0]
            // holds the background in effect at start-up.
            strokesList.Add(ink1_Draw.Strokes);
            imgList.Add(ink1_Draw.Background);

            // The hook needs the window handle, which exists only from SourceInitialized onward.
            this.SourceInitialized += new EventHandler(MainWindow_SourceInitialized);
            this.Loaded += new RoutedEventHandler(MainWindow_Loaded);
        }

        private void MainWindow_SourceInitialized(object sender, EventArgs e)
        {
            HwndSource source = HwndSource.FromHwnd(new WindowInteropHelper(this).Handle);
            source.AddHook(new HwndSourceHook(WndProc));
        }

        /// <summary>
        /// GetinitialObjectPos runs once layout is done, and setPointMode runs last, so the window
        /// is laid out before the first point arrives.
        /// </summary>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            SlideInkBackgroundsUp();
            GetinitialObjectPos();
            // 白板開好了：驅動程式把筆的座標送過來
            setPointMode();
        }

        #region 接收驅動程式的光點
        /// <summary>
        /// Handles only the two driver messages and marks them handled. Every other message passes
        /// on to WPF with handled left false, and zero is the message result.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_COPYDATA)
            {
                // lParam points to the sender's COPYDATASTRUCT, which stays valid only during this
                // call, so the text is copied out at once as cbData ANSI bytes.
                COPYDATASTRUCT cds = (COPYDATASTRUCT)Marshal.PtrToStructure(lParam, typeof(COPYDATASTRUCT));
                getLightPoints(Marshal.PtrToStringAnsi(cds.lpData, cds.cbData));
                handled = true;
            }
            else if (msg == WM_AP)
            {
                allPenUp();
                handled = true;
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// 驅動程式的光點 "n,x1,y1,...,xn,yn"（螢幕座標）分給筆1~5，各筆畫在自己的畫布。
        /// </summary>
        private void getLightPoints(string str)
        {
            // Example: '2,100,200,1500,300' gives count 2 and the points (100,200) and (1500,300).
            // The loop also stops when there are fewer coordinates than count claims. A
            // non-numeric field makes Convert.ToInt32 throw.
            string[] data = str.Split(',');
            int count = Convert.ToInt32(data[0]);
            List<Point> points = new List<Point>();
            for (int i = 0; i < count && i * 2 + 2 < data.Length; i++)
            {
                points.Add(new Point(Convert.ToInt32(data[i * 2 + 1]), Convert.ToInt32(data[i * 2 + 2])));
            }

            // Pen flags are rebuilt for each message; the previous values remain in oldPen*Use for
            // the lift check below.
            pen1Use = pen2Use = pen3Use = pen4Use = pen5Use = false;
            if (isInkTwo)
            {
                // 雙筆：左半邊的點是筆1（ink1_Draw），右半邊的點是筆2（ink2_Draw）
                double half = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width / 2;
                // half comes from integer division of the primary screen width: 1920 gives 960, so
                // x 959 goes to pen 1 and x 960 to pen 2. Only the first point on each side is
                // used; later points on the same side are dropped.
                foreach (Point pt in points)
                {
                    if (pt.X < half && !pen1Use)
                    {
                        p1 = pt;
                        // The ePoint lists hold canvas coordinates, while p1 and p2 keep the raw
                        // screen point.
                        ePoint1.Add(ink1_Draw.PointFromScreen(pt));
                        pen1Use = true;
                    }
                    else if (pt.X >= half && !pen2Use)
                    {
                        p2 = pt;
                        ePoint2.Add(ink2_Draw.PointFromScreen(pt));
                        pen2Use = true;
                    }
                }
            }
            else
            {
                // 單一畫布：依離各筆上一點的距離分配
                IDCheckFunction(ref points);
                // Reads the newest point IDCheckFunction left for each pen in use, so it has to
                // add a point whenever it sets a pen's flag, or indexing Count - 1 throws.
                if (pen1Use) p1 = ePoint1[ePoint1.Count - 1];
                if (pen2Use) p2 = ePoint2[ePoint2.Count - 1];
                if (pen3Use) p3 = ePoint3[ePoint3.Count - 1];
                if (pen4Use) p4 = ePoint4[ePoint4.Count - 1];
                if (pen5Use) p5 = ePoint5[ePoint5.Count - 1];
            }

            // 這次沒有點的筆已經離開：把它這一筆重畫成一條平滑的線
            if (oldPen1Use && !pen1Use) penUp(ePoint1, ePointBuffer, ePBuffer_Draw);
            if (oldPen2Use && !pen2Use) penUp(ePoint2, ePoint2Buffer, eP2Buffer_Draw);
            if (oldPen3Use && !pen3Use) penUp(ePoint3, ePoint3Buffer, eP3Buffer_Draw);
            if (oldPen4Use && !pen4Use) penUp(ePoint4, ePoint4Buffer, eP4Buffer_Draw);
            if (oldPen5Use && !pen5Use) penUp(ePoint5, ePoint5Buffer, eP5Buffer_Draw);

            // 只有一支筆時才可以按工具、用橡皮擦
            arrCheckUseToolFlag[0] = arrEraserUseFlag[0] = pen1Use ? 1 : 0;
            arrCheckUseToolFlag[1] = arrEraserUseFlag[1] = pen2Use ? 1 : 0;
            arrCheckUseToolFlag[2] = arrEraserUseFlag[2] = pen3Use ? 1 : 0;
            arrCheckUseToolFlag[3] = arrEraserUseFlag[3] = pen4Use ? 1 : 0;
            arrCheckUseToolFlag[4] = arrEraserUseFlag[4] = pen5Use ? 1 : 0;

            // Only pens with a point in this message draw. With Pencounter 1, each list then holds
            // the previous message's last point plus the new one.
            if (pen1Use) pen1InkDraw();
            if (pen2Use) pen2InkDraw();
            if (pen3Use) pen3InkDraw();
            if (pen4Use) pen4InkDraw();
            if (pen5Use) pen5InkDraw();

            // 速度（下一次配對的距離）；每支筆只留最後一點，下一點進來再畫下一段
            oldspeed1 = penSpeed(ePoint1);
            oldspeed2 = penSpeed(ePoint2);
            oldspeed3 = penSpeed(ePoint3);
            oldspeed4 = penSpeed(ePoint4);
            oldspeed5 = penSpeed(ePoint5);
            // Trimming comes after the speed calculation because penSpeed needs the last two
            // points. With Pencounter 1, a list [a, b] becomes [b], and the next point continues
            // from b.
            if (ePoint1.Count > Pencounter) ePoint1.RemoveAt(0);
            if (ePoint2.Count > Pencounter) ePoint2.RemoveAt(0);
            if (ePoint3.Count > Pencounter) ePoint3.RemoveAt(0);
            if (ePoint4.Count > Pencounter) ePoint4.RemoveAt(0);
            if (ePoint5.Count > Pencounter) ePoint5.RemoveAt(0);
            // Stored last so that the next message can detect pens that have lifted.
            oldPen1Use = pen1Use;
            oldPen2Use = pen2Use;
            oldPen3Use = pen3Use;
            oldPen4Use = pen4Use;
            oldPen5Use = pen5Use;
        }

        /// <summary>
        /// 所有的筆都離開（WM_AP）。
        /// </summary>
        private void allPenUp()
        {
            // Ends every stroke and resets all per-pen state so the next message starts fresh. The
            // last points are saved before penUp clears the ePoint lists. penUp may be called for
            // pens already up: an empty buffer is skipped and clearing an empty list changes
            // nothing.
            save_ePoint_lastPoint();
            save_ePoint2_lastPoint();
            penUp(ePoint1, ePointBuffer, ePBuffer_Draw);
            penUp(ePoint2, ePoint2Buffer, eP2Buffer_Draw);
            penUp(ePoint3, ePoint3Buffer, eP3Buffer_Draw);
            penUp(ePoint4, ePoint4Buffer, eP4Buffer_Draw);
            penUp(ePoint5, ePoint5Buffer, eP5Buffer_Draw);
            pen1Use = pen2Use = pen3Use = pen4Use = pen5Use = false;
            oldPen1Use = oldPen2Use = oldPen3Use = oldPen4Use = oldPen5Use = false;
            Array.Clear(arrCheckUseToolFlag, 0, arrCheckUseToolFlag.Length);
            Array.Clear(arrEraserUseFlag, 0, arrEraserUseFlag.Length);
            // Drawing is enabled again and the per-touch flag is cleared, so the next touch can
            // start a stroke or press a tool.
            VirtualDraw = true;
            VirtualDraw2 = false;
            img_Ink1.Visibility = img_Ink2.Visibility = Visibility.Hidden;
            SetoldPenMode();
        }

        /// <summary>
        /// Ends one pen's stroke: runs its buffer redraw only if the buffer holds points, then
        /// empties the live point list. The buffer itself is not cleared here.
        /// </summary>
        private void penUp(List<Point> ePoint, List<Point> buffer, Action bufferDraw)
        {
            if (buffer.Count > 0)
            {
                bufferDraw();
            }
            ePoint.Clear();
        }

        /// <summary>
        /// 最後兩點距離的十倍，至少 40；只有一點時為 60。
        /// </summary>
        private double penSpeed(List<Point> ePoint)
        {
            // Examples: points 3 pixels apart give 30, raised to the floor of 40; points 8 apart
            // give 80. Fewer than two points gives 60, the fields' starting value.
            if (ePoint.Count < 2)
            {
                return 60;
            }
            double speed = 10 * (ePoint[ePoint.Count - 1] - ePoint[ePoint.Count - 2]).Length;
            return speed < 40 ? 40 : speed;
        }
        #endregion

        /// <summary>
        /// Binds pen 4 to its own canvas, attributes and wide-pen flag; drawStroke5 does the same
        /// for pen 5.
        /// </summary>
        private void drawStroke4(List<Point> pc, StrokeCollection sc)
        {
            drawStrokeOn(ink4_Draw, da4, WidePen2Mode4, pc, sc);
        }

        private void drawStroke5(List<Point> pc, StrokeCollection sc)
        {
            drawStrokeOn(ink5_Draw, da5, WidePen2Mode5, pc, sc);
        }

        /// <summary>
        /// 把一支筆畫出的各段換成一條平滑的線（同 drawStroke1~3）。
        /// </summary>
        private void drawStrokeOn(InkCanvas ink, DrawingAttributes da, bool widePen2Mode, List<Point> pc, StrokeCollection sc)
        {
            // Removing sc first takes away the segment strokes drawn while the pen moved, leaving
            // only the single line built from pc. pc needs at least one point, because Stroke's
            // constructor throws on an empty StylusPointCollection.
            ink.Strokes.Remove(sc);
            Stroke m;
            StylusPointCollection spc = new StylusPointCollection(pc);

            m = new Stroke(spc);
            // Also makes da the canvas's default for strokes the canvas collects itself.
            ink.DefaultDrawingAttributes = da;
            m.DrawingAttributes.Color = da.Color;
            m.DrawingAttributes.FitToCurve = true;
            m.DrawingAttributes.Width = da.Width;

            // A round tip with the pen's own height is used when the height equals MinPenWidth or
            // wide-pen mode is on. Otherwise a rectangle tip keeps the height of the stroke's own
            // new attributes, so only the width follows da.
            if (da.Height == MinPenWidth || widePen2Mode == true)
            {
                m.DrawingAttributes.Height = da.Height;
                m.DrawingAttributes.StylusTip = StylusTip.Ellipse;
            }
            else
            {
                m.DrawingAttributes.StylusTip = StylusTip.Rectangle;
            }

            // The stroke added to the canvas is whatever setStroke returns.
            m = setStroke(m);
            ink.Strokes.Add(m);
        }
    }
}
