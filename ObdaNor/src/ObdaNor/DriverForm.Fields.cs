/*
 * Declares the driver form's shared state. It holds Win32 constants and a few properties whose
 * values live in static fields of Global rather than in the form. It also holds state flags,
 * counters, language strings, dialogs and the buffers and bitmaps that the form's methods fill and
 * read. Calibration state pairs source and destination point arrays with per-aspect-ratio corner
 * copies and a single Warper object, which warper2, warper3 and warper4 also return.
 * Image-analysis limits match the 1280×720 frames and 256×256 crops built by the full-preview
 * fetches. Touch tracking keeps ten parallel sets of point list, last point, in-use flags and
 * speeds, one per pen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using AForge.Video.DirectShow;

namespace ObdaNor
{
    public partial class DriverForm : Form
    {
        #region Win32 constants
        // Win32 values; the code also uses them as plain numbers (64 and 512).
        private const int SWP_SHOWWINDOW = 0x0040;
        private const int CP_NOCLOSE_BUTTON = 0x0200;
        /// <summary>
        /// WS_EX_NOACTIVATE is the Win32 extended window style that keeps a window from being
        /// activated when it is clicked.
        /// </summary>
        private const int WS_EX_NOACTIVATE = 0x08000000;
        private const int WM_AP = 0x8000;    // WM_APP, the lift signal for the white board window
        /// <summary>
        /// These four copy the Win32Api constants at compile time under the same names, so the form
        /// can use them without the class prefix; a change in Win32Api needs a rebuild to reach
        /// here.
        /// </summary>
        private const uint GENERIC_READ = Win32Api.GENERIC_READ;
        private const uint GENERIC_WRITE = Win32Api.GENERIC_WRITE;
        private const uint FILE_SHARE_READ = Win32Api.FILE_SHARE_READ;
        private const uint FILE_SHARE_WRITE = Win32Api.FILE_SHARE_WRITE;
        #endregion

        /// <summary>Capabilities of the HID device opened by ListForHidDevice</summary>
        private Win32Api.HidCaps OpenCapabilities;
        /// <summary>One row of centre points, sorted by writeMaskPointToList</summary>
        private Point[] flagArr;

        #region Shared with other classes (kept in Global)
        /// <summary>Resource name of the language in use (About_Dlg, PreviewForm)</summary>
        public static string AllLanguageSetting
        {
            // The getter and setter pass straight through to Global.Alldetectlanguage, so the form
            // holds no copy and the static field is the only state.
            get { return Global.Alldetectlanguage; }
            set { Global.Alldetectlanguage = value; }
        }

        /// <summary>FW version string read by GetFWVersion</summary>
        public static string firmwareValue
        {
            // Read-only from the form; the value can only be changed by assigning Global.fwstring.
            get { return Global.fwstring; }
        }

        /// <summary>
        /// Static and private, with the value kept in Global, so it does not belong to one form
        /// instance.
        /// </summary>
        private static bool MaskSetingMode
        {
            get { return Global.MaskSetingMode; }
            set { Global.MaskSetingMode = value; }
        }

        /// <summary>
        /// These are instance properties over static storage, so every DriverForm reads and writes
        /// the same four corners in Global. Because Point is a value type returned by value, a
        /// statement such as MaskP1.X = 5 does not compile; assign a whole new Point instead.
        /// </summary>
        private Point MaskP1 { get { return Global.MaskP1; } set { Global.MaskP1 = value; } }
        private Point MaskP2 { get { return Global.MaskP2; } set { Global.MaskP2 = value; } }
        private Point MaskP3 { get { return Global.MaskP3; } set { Global.MaskP3 = value; } }
        private Point MaskP4 { get { return Global.MaskP4; } set { Global.MaskP4 = value; } }
        #endregion

        #region State flags
        /// <summary>
        /// Every flag in this region starts false and every counter starts 0, set explicitly and
        /// matching the C# defaults.
        /// </summary>
        private bool b_IsDeviceOn = false;
        private bool b_IsPreviewOn = false;
        private bool b_StartPreview = false;
        private bool AreaLimit = false;
        private bool AutoModeUVC = false;
        private bool Calldefaultflag = false;
        private bool CheckEnvironment = false;
        private bool CrossPattern = false;
        private bool DarkType = false;
        private bool Delayflag = false;
        private bool delayflag = false;
        private bool detectFlag = false;
        private bool dis = false;
        private bool engmode = false;
        private bool Firstpoint = false;
        private bool FocusViewflag = false;
        private bool IntoCalibration = false;
        private bool cursorControl = false;
        private bool KeyState = false;
        private bool LaserONflag = false;
        private bool ManualMaskState = false;
        private bool MaskAutoState = false;
        private bool MaskCalibration = false;
        private bool MaskCeiling = false;
        private bool ModuleCalibration = false;
        private bool m_DownState = false;
        private bool m_UPState = false;
        private bool Page5flag = false;
        private bool Passflag = false;
        private bool readFlag = false;
        private bool RedoCaliflag = false;
        private bool ReduceAutotime = false;
        private bool reserflag = false;
        private bool shutteropen = false;
        private bool Trigerflag = false;
        private bool UARTTest = false;
        private bool touchDown = false;
        private bool buttonDown = false;
        private bool RKeyFlag = false;
        private bool LeftSideFlag = false;
        private bool RightSideFlag = false;
        private bool TopSideFlag = false;
        private bool BottomSideFlag = false;
        private int AutoMode = 0;
        private int MaskOrCalibration = 0;
        private int MaskAutoStep = 0;
        private int MaskcalibrationState = 0;
        private int ManualMaskFlag = 0;
        private int ManualMaskPointIndex = 0;
        private int calibrationState = 0;
        private int processindex = 0;
        private int Reloadcounter = 0;
        private int initialPage = 0;
        private int StepIndex = 0;
        private int ONOFFRecord = 0;
        private int ScreenpoolingTimerCounter = 0;
        private int previewcounter = 0;
        private int pointcount = 0;
        private int pointcountcol = 0;
        private int pointcountrow = 0;
        private int DCflag = 0;
        private int RFflag = 0;
        // Set when the stored calibration matches the ratio; 0 asks for a new calibration
        private int flag43 = 0;
        private int flag1609 = 0;
        private int flag1610 = 0;
        private int flag54 = 0;
        private int flagothers = 0;
        private int ScreenWidthInflash = 0;
        private int ScreenHeightInflash = 0;
        #endregion

        #region Device settings
        private int PenMode = 0;
        /// <summary>
        /// PenModeThreshold and TouchModeThreshold have no initializer, so they are 0 until
        /// something assigns them.
        /// </summary>
        private int PenModeThreshold;
        private int PenScreenChange = 0;
        /// <summary>
        /// The default level 4 sits at threshold 50 in TouchModeThresholdArray and gain 32 in
        /// TouchModeGainArray.
        /// </summary>
        private int Sensivity = 4;
        private int TouchModeThreshold;
        // Threshold for each sensitivity level 0..10 (the levels ReadSettingFromINI maps back)
        private int[] TouchModeThresholdArray = { 60, 59, 57, 55, 50, 42, 38, 34, 30, 27, 24 };
        // Analog gain for each sensitivity level; 32 is gain 1.00 X
        private int[] TouchModeGainArray = { 32, 32, 32, 32, 32, 32, 32, 32, 32, 32, 32 };
        private byte GainValue;
        private int alarmtime = 2500;
        private string AppName = "Dual Pen White Board";
        private CultureInfo culture;
        private HIDProcDelegate ShowData;
        private System.Threading.Thread Read_Write_Thread;
        private System.Timers.Timer _TimersTimer = new System.Timers.Timer();   // THStop may come before any THStart (MaskProcessCeiling)
        #endregion

        #region Language strings
        private string AutoStr;
        private string failStr;
        private string resStr;
        private string resStr2;
        private string InstallMode;
        private string ToucgFunInfo;
        private string TouchOFFInfo;
        private string SensitivityStr;
        /// <summary>
        /// Unlike the other strings in this region, these two start with text; the rest are null
        /// until assigned.
        /// </summary>
        private string MenuON = "ON";
        private string MenuOFF = "OFF";
        private string Msg_terminate;
        private string Msg_Calibration;
        private string Msg_CalibrationFinish;
        private string Msg_CalibrationFinishTitle;
        private string Msg_MaskProcess;
        private string LaserexitStr;
        private string LaserExitMsg;
        private string PageDownMsg;
        private string PageUPMsg;
        private string LaserP1DirectionMsg;
        private string LaserP1PurposeMsg;
        private string LaserP2ACCMsg;
        private string LaserP2ACCMsg2;
        private string LaserP2CCMsg;
        private string LaserP2CMsg;
        private string LaserP2GoodMsg;
        private string LaserP2ScrewMsg;
        private string LaserP2toohighMsg;
        private string LaserP2toolowMsg;
        private string LaserP3halo;
        private string LaserP3haloGood;
        private string LaserP3haloNo;
        private string richMsg1;
        private string richMsg2;
        #endregion

        #region Dialogs
        private Form form;
        private Form form2;
        private Form HotkeyForm;
        private TInstallForm installationDialg;
        private LangsForm multilangDialog;
        private TroubleViewerForm troubleDialg;
        private TweenLibrary tween1;
        #endregion

        #region Calibration and warp
        private float calibrationMargin = 0.1f;
        private float calibrationMargin2 = 0.1f;
        private float calibrationMargin3 = 0.1f;
        /// <summary>
        /// Nine slots each for source and destination coordinates, while the per-ratio corner
        /// copies below hold four.
        /// </summary>
        private float[] srcX = new float[9];
        private float[] srcY = new float[9];
        private float[] dstX = new float[9];
        private float[] dstY = new float[9];
        private float[] srcXAuto = new float[9];
        private float[] srcYAuto = new float[9];
        // Stored source corners per aspect ratio
        private float[] srcXFourThree = new float[4];
        private float[] srcYFourThree = new float[4];
        private float[] srcXSixteenNine = new float[4];
        private float[] srcYSixteenNine = new float[4];
        private float[] srcXSixteenTen = new float[4];
        private float[] srcYSixteenTen = new float[4];
        private float[] srcXFiveFour = new float[4];
        private float[] srcYFiveFour = new float[4];
        private float[] srcX_else = new float[4];
        private float[] srcY_else = new float[4];
        /// <summary>
        /// The only Warper instance the form creates; a setup done through it is what every warp
        /// lookup uses.
        /// </summary>
        private Warper warper = new Warper();
        // The calibration and CheckScreenCaliFlag build one warp; the other three warpers that
        // BlendWarped mixes by screen quarter are that same warp, so the blend gives its result.
        private Warper warper2 { get { return warper; } }
        private Warper warper3 { get { return warper; } }
        private Warper warper4 { get { return warper; } }
        private float warpedByffer1X, warpedByffer1Y;
        private float warpedByffer2X, warpedByffer2Y;
        private float warpedByffer3X, warpedByffer3Y;
        private float warpedByffer4X, warpedByffer4Y;
        // Lens correction factors in percent (DistortionCorrection's N)
        private int AutoK = 5;
        private int AutoK2 = 5;
        private int AutoK3 = 5;
        private int AutoK4 = 5;
        private int MaskK = 5;
        /// <summary>
        /// K and K2 have no initializer and start at 0, unlike the Auto and Mask factors, which
        /// start at 5.
        /// </summary>
        private int K;
        private int K2;
        private int[] LeftK = new int[4];
        private int[] RightK = new int[4];
        private float AutoX;
        private float AutoY;
        private Point bufferPoint;
        private Point[] SaverectPoint1 = new Point[4];
        private Point[] SaverectPoint2 = new Point[4];
        private Point[] SaverectPoint3 = new Point[4];
        private Point[] SaverectPoint4 = new Point[4];
        private Point[] CalibrationPoints = new Point[10];
        // Version bytes "V00" written with the default parameters
        private byte[] Version = { (byte)'V', (byte)'0', (byte)'0' };
        private Point NewPoint;
        private int CursorY;
        /// <summary>
        /// LoadQuickPreviewFullShrunkImage has parameters with these same names, so inside that
        /// method these fields are hidden by its arguments.
        /// </summary>
        private int offsetx = 0;
        private int offsety = 0;
        #endregion

        #region Mask
        private Point DMaskP1, DMaskP2, DMaskP3, DMaskP4;
        private Point MaskPP1, MaskPP2, MaskPP3, MaskPP4;
        private Point PreMaskP1, PreMaskP2, PreMaskP3, PreMaskP4;
        private float[] MaskdstX = new float[4];
        private float[] MaskdstY = new float[4];
        private float[] PreMaskdstX = new float[4];
        private float[] PreMaskdstY = new float[4];
        private float[] FirstMaskdstX = new float[4];
        private float[] FirstMaskdstY = new float[4];
        private float[] FinalMaskdstX = new float[4];
        private float[] FinalMaskdstY = new float[4];
        private float[] MaskM = new float[4];
        private int stepoffset = 2;
        // Preview box height (360) over mask height (7680 / 32)
        private float maskratio = 1.5f;
        private Point[] pts1 = new Point[4];
        private Point[] pts3 = new Point[4];
        private GraphicsPath path1 = new GraphicsPath();
        private GraphicsPath path2 = new GraphicsPath();
        #endregion

        #region Auto calibration image analysis
        // Rows tried in turn: difference threshold, spot size, median filter size
        private int[,] AutoCalibrationPatern = { { 50, 50, 3 }, { 40, 50, 3 }, { 30, 50, 3 }, { 60, 50, 5 } };
        /// <summary>
        /// These two start at the first row of AutoCalibrationPatern, threshold 50 and spot size
        /// 50.
        /// </summary>
        private int keyValue = 50;
        private int searchSize = 50;
        private int minXSearch = 0;
        /// <summary>
        /// The X and Y limits of 1280 and 720 equal the width and height of the grayscale frames
        /// the full-preview fetches build.
        /// </summary>
        private int maxXSearch = 1280;
        private int maxYSearch = 720;
        /// <summary>
        /// 256 by 256 matches the size of the ceiling crops, such as _CeilingPointBmp, cut from
        /// those frames.
        /// </summary>
        private int maxXSearchCeiling = 256;
        private int maxYSearchCeiling = 256;
        private int maxAnalysisValue;
        private int maxValue;
        private int maxX, maxY;
        private int movX, movY;
        private int startX;
        private int centerX, centerY;
        private int totalCenterPoint;
        private int count;
        private int num;
        private int starNum = 10;
        private int starSize = 5;
        private int line_Length = 10;
        private bool isStartXValue;
        private Point startPoint, endPoint, endXPoint;
        private Point flagPoint;
        private List<Point> centerPoint = new List<Point>();
        private List<Point> centerPointCeiling = new List<Point>();
        private int[, ,] resultRGBData;
        private int[, ,] copyResultRGBData;
        private int[, ,] _PointRGBData;
        private int[, ,] _noPointRGBData;
        private int[, ,] _PointRGBDataCeiling;
        private int[, ,] _noPointRGBDataCeiling;
        private Bitmap result;
        private Bitmap resultceiling;
        /// <summary>
        /// LoadFullShrunkImageON stores its 1280×720 frame in _PointBmp, and LoadFullShrunkImageOFF
        /// stores its frame in _noPointBmp.
        /// </summary>
        private Bitmap _PointBmp;
        private Bitmap _noPointBmp;
        private Bitmap _PointSource;
        private Bitmap _noPointSource;
        private Bitmap _PointSourceCeiling;
        private Bitmap _noPointSourceCeiling;
        /// <summary>
        /// The 256×256 crops: _CeilingPointBmp is set by the ceiling and histogram loaders, and
        /// _CeilingNoPointBmp is set by LoadFullShrunkImageOFF when MaskAutoState is false.
        /// </summary>
        private Bitmap _CeilingPointBmp;
        private Bitmap _CeilingNoPointBmp;
        private Bitmap _UVCPointBmp;
        private Bitmap _UVCnoPointBmp;
        private Bitmap BufferBmp;
        private Bitmap FinalSource;
        /// <summary>
        /// LoadMaskImageALLSP12 fills m_ALL_Bitmap pixel by pixel from m_OFF_Bitmap and
        /// m_ON_Bitmap, taking whichever has the larger green value.
        /// </summary>
        private Bitmap m_ALL_Bitmap;
        private Bitmap m_ON_Bitmap;
        private Bitmap m_OFF_Bitmap;
        #endregion

        #region Camera
        private FilterInfoCollection videoDevices;
        /// <summary>
        /// LoadFullShrunkImageFrongCeilingNew grabs a frame only when this is not null.
        /// </summary>
        private VideoCaptureDevice videoDevice;
        private VideoCapabilities[] videoCapabilities;
        private VideoCapabilities[] snapshotCapabilities;
        #endregion

        #region Touch points
        private int newPenCount;
        private int oldPenCount;
        private float wPx, wPy;
        /// <summary>
        /// y2 also serves as the row counter in LoadPreviewFullShrunkImage2, which leaves it at 480
        /// after a preview.
        /// </summary>
        private int x2, x3, x4, x5, x6, x7, x8, x9, x10;
        private int y2, y3, y4, y5, y6, y7, y8, y9, y10;
        private PointF MouselastPoint;
        private PointF RKeyPoint;
        /// <summary>
        /// One list per pen 1 to 10, matching the ten last points, in-use flags and speeds below.
        /// </summary>
        private List<Point> ePoint1 = new List<Point>();
        private List<Point> ePoint2 = new List<Point>();
        private List<Point> ePoint3 = new List<Point>();
        private List<Point> ePoint4 = new List<Point>();
        private List<Point> ePoint5 = new List<Point>();
        private List<Point> ePoint6 = new List<Point>();
        private List<Point> ePoint7 = new List<Point>();
        private List<Point> ePoint8 = new List<Point>();
        private List<Point> ePoint9 = new List<Point>();
        private List<Point> ePoint10 = new List<Point>();
        private Point p1LastPoint, p2LastPoint, p3LastPoint, p4LastPoint, p5LastPoint;
        private Point p6LastPoint, p7LastPoint, p8LastPoint, p9LastPoint, p10LastPoint;
        private bool pen1Use, pen2Use, pen3Use, pen4Use, pen5Use;
        private bool pen6Use, pen7Use, pen8Use, pen9Use, pen10Use;
        private bool oldPen1Use, oldPen2Use, oldPen3Use, oldPen4Use, oldPen5Use;
        private bool oldPen6Use, oldPen7Use, oldPen8Use, oldPen9Use, oldPen10Use;
        // A pen starts at the speed UpdatePenTrack gives a track without history, so the first
        // touch's second report still finds its pen in IDCheckFunction.
        private double speed1 = 60, speed2 = 60, speed3 = 60, speed4 = 60, speed5 = 60;
        private double speed6 = 60, speed7 = 60, speed8 = 60, speed9 = 60, speed10 = 60;
        /// <summary>
        /// The old speeds start at 0, while the current speeds start at 60.
        /// </summary>
        private double oldspeed1, oldspeed2, oldspeed3, oldspeed4, oldspeed5;
        private double oldspeed6, oldspeed7, oldspeed8, oldspeed9, oldspeed10;
        #endregion

        #region RM hotkeys
        private Point HotKeyBuffer;
        /// <summary>
        /// Ten slots each for hotkey points, plus four points in HotkeyPoints.
        /// </summary>
        private Point[] HotKeypoints = new Point[10];
        private Point[] HotkeyList = new Point[10];
        private Point[] HotkeyPoints = new Point[4];
        /// <summary>
        /// Ten GraphicsPath objects, created once with the form and reused.
        /// </summary>
        private GraphicsPath hotkeypath = new GraphicsPath();
        private GraphicsPath hotkeypath2 = new GraphicsPath();
        private GraphicsPath hotkeypath3 = new GraphicsPath();
        private GraphicsPath hotkeypath4 = new GraphicsPath();
        private GraphicsPath hotkeypath5 = new GraphicsPath();
        private GraphicsPath hotkeypath6 = new GraphicsPath();
        private GraphicsPath hotkeypath7 = new GraphicsPath();
        private GraphicsPath hotkeypath8 = new GraphicsPath();
        private GraphicsPath hotkeypath9 = new GraphicsPath();
        private GraphicsPath hotkeypath10 = new GraphicsPath();
        #endregion
    }
}
