/*
 * Drives the floating tool palette, pen colours and page export for the main window. The four
 * corner buttons (ZeroZero, ZeroTwo, TwoZero, TwoTwo) mean different things depending on modeNow,
 * which HiddenTool records when a submenu opens. Each corner handler acts only while modeChoice is
 * true, and each ends by calling HiddenTool(5) to hide the palette. Colours come from the 18-entry
 * strokesColor table that setColorArr fills, and colorChange applies one entry to all five pens at
 * once. Saving a page renders the window to SlideIMG under Docfile, then multiPagePDFSave joins
 * pages 0 to strokesFlag into one landscape PDF.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.IO;
using System.IO.IsolatedStorage;


using iTextSharp;
using iTextSharp.text;
using iTextSharp.text.pdf;

using PDF = iTextSharp.text.pdf;
using System.Windows.Ink;

using Color = System.Windows.Media.Color;

namespace twoCanvas
{
    /// <summary>
    /// MainWindow.xaml 的互動邏輯
    /// </summary>
    public partial class MainWindow : Window
    {
       /// <summary>
       /// Toggles the function submenu. Opening it switches to mode 4 and relabels three buttons as
       /// import, save and exit: ZeroTwo then runs the background import, TwoTwo exits and this
       /// button saves. The second click closes the menu; HiddenTool(5) does not touch
       /// btn_Function, so if it is still visible the ink is saved, the driver window is messaged
       /// and poolingTimer2 starts.
       /// </summary>
       private void btn_Function_Click(object sender, RoutedEventArgs e)
       {
           if (modeChoice == false)
           {
               HiddenTool(4);
               img_widthANDfunction.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/BTN_BG_Import.png"));
               img_Function.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/BTN_Save.png"));
               img_functionANDcolor.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/BTN_Exit.png"));

               btn_ZeroTwo_Function.Visibility = btn_Function.Visibility = btn_TwoTwo_Function.Visibility = Visibility.Visible;
               modeChoice = true;
           }
           else
           {
               modeChoice = false;
               HiddenTool(5);
               if (btn_Function.Visibility == Visibility.Visible)
               {
                   // Called directly with null sender and args, so that handler must not rely on
                   // either.
                   btn_allInkSave_PreviewMouseDown(null, null);
                   // FindWindow matches on the title alone because the class name is null; when no
                   // window titled spName exists it returns IntPtr.Zero and the message is
                   // skipped. Per the spName field comment, 0x8011 switches the pen to mouse mode.
                   IntPtr ptr = FindWindow(null, spName);
                   if (ptr != IntPtr.Zero)
                   {
                       SendMessage(ptr, 0x8011, 0, 0);
                   }

                   // Timer指派給變數
                   poolingTimer2 = new System.Windows.Forms.Timer();
                   // 每隔0.5秒進行一次偵測
                   poolingTimer2.Tick += new System.EventHandler(this.poolingTimer2_Tick);
                   // A new WinForms timer is built on each such click; its Tick runs on the UI
                   // thread's message loop every 500 ms.
                   poolingTimer2.Interval = 500;
                   poolingTimer2.Enabled = true;
                   poolingTimer2.Start();
               }
               img_Function.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/btn_FunctionTool.png"));
           }



       }

        #region screenImg

        /// <summary>
        /// Converts HSV, each input in 0..1, to an opaque RGB colour using the sextant method.
        /// Example: hue 0.5, sat 1, val 1 gives hue*6 = 3, so H 3 and F 0; then P 0, Q 1, T 0, and
        /// case 3 yields (0, 255, 255). Channels are truncated, not rounded, when scaled to bytes.
        /// </summary>
        public static Color HsvToColor(double hue, double sat, double val)
       {
           double r = 0;   // the red component, a fraction between 0 and 1
           double g = 0;   // the green component, a fraction between 0 and 1
           double b = 0;   // the blue component, a fraction between 0 and 1

           int    H;       // the sextant (0..5)
           double   F;       // the fraction along the given sextant (0..1)
           double   P;       // the fraction of the value V corresponding to low saturation
           double   Q;       // the fraction of the value V corresponding to mid saturation
           double   T;       // the fraction of the value V corresponding to high saturation

           // With zero saturation the hue is ignored: val 0.5 gives 127.5 per channel, truncated
           // to (127, 127, 127).
           if (sat == 0)
           {
               // Achromatic (i.e. grayscale): all components = the value V
               r = val;
               g = val;
               b = val;
           }
           else
           {
               // Normalize hue from (0 to 1) to (0 to 6)
               if (hue == 1)
               {
                   // Hue 1 is the same angle as hue 0. Without this wrap, hue*6 would be 6, which
                   // matches no case below, and the colour would stay black.
                   hue = 0;
               }
               hue = hue * 6;
               // find the sextant actually denotes
               H = (int)System.Math.Floor(hue);
               // F is the position inside the sextant. Example: hue 0.45 scales to 2.7, giving H 2
               // and F 0.7.
               F = hue - H;

               // intermediate values based on saturation and the fraction within the sextant
               P = val * (1 - sat);
               // At sat 1 these reduce to P 0, Q val*(1-F) and T val*F, so the channel that rises
               // or falls within a sextant moves linearly with F.
               Q = val * (1 - sat * F);
               T = val * (1 - sat * (1 - F));

               // In each sextant one channel is fixed at val, one at P, and the third ramps.
               // Example: case 2 with F 0.7 and val 1 gives (0, 255, 178).
               switch (H)
               {
                   case 0:
                       r = val;
                       g = T;
                       b = P;
                       break;
                   case 1:
                       r = Q;
                       g = val;
                       b = P;
                       break;
                   case 2:
                       r = P;
                       g = val;
                       b = T;
                       break;
                   case 3:
                       r = P;
                       g = Q;
                       b = val;
                       break;
                   case 4:
                       r = T;
                       g = P;
                       b = val;
                       break;
                   case 5:
                       r = val;
                       g = P;
                       b = Q;
                       break;                  
               }
           }
           // convert from (0 to 1) to (0 to 255)
               return Color.FromRgb((byte)(r * 255), (byte)(g * 255), (byte)(b * 255));
       }



        /// <summary>
        /// Releasing the main tool button shows the four tool buttons and every submenu wrapper.
        /// The corner and colour buttons that the preceding PreviewMouseDown hid through
        /// HiddenTool(5) are not reshown here.
        /// </summary>
        private void btn_ink1Tool_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            btn_PenWidth_Function.Visibility = btn_PenColor_Function.Visibility = btn_Eraser_Function.Visibility = btn_Function.Visibility = Visibility.Visible;
            wrap_erase.Visibility = wrap_function.Visibility = wrap_pencolor.Visibility = wrap_penwidth.Visibility = wrap_TwoTwo_function.Visibility = wrap_TwoZero_function.Visibility = wrap_ZeroTwo_function.Visibility = wrap_ZeroZero_function.Visibility = Visibility.Visible;
        }

        private void btn_ink1Tool_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            modeChoice = false;
            HiddenTool(5);
        }




        /// <summary>
        /// Sets palette visibility for one submenu. Modes 1 to 4 store the mode in modeNow and hide
        /// the wrappers that submenu doesn't use. Modes 2 to 4 also hide the colour buttons, while
        /// mode 1 leaves them as they are. Mode 5 hides everything and restores the idle icons
        /// without changing modeNow. Any other value does nothing.
        /// </summary>
        private void HiddenTool(int mode)
        {

            if (mode == 1)//StrokeDraw
            {
                // The colour submenu keeps wrap_pencolor plus the TwoZero and TwoTwo corners,
                // which pick colour indices 0 and 12.
                modeNow = mode;

                wrap_erase.Visibility = wrap_function.Visibility = wrap_penwidth.Visibility = wrap_ZeroTwo_function.Visibility = wrap_ZeroZero_function.Visibility = Visibility.Hidden;
                

            }
            else if (mode == 2)//StrokePen
            {
                // The width submenu keeps wrap_penwidth plus the ZeroZero (thin pen) and ZeroTwo
                // (wide pen) corners.
                modeNow = mode;

                wrap_erase.Visibility = wrap_function.Visibility = wrap_pencolor.Visibility = wrap_TwoTwo_function.Visibility = wrap_TwoZero_function.Visibility = Visibility.Hidden;
                btn_Color2_Function.Visibility = btn_Color3_Function.Visibility = btn_Color4_Function.Visibility = btn_Color5_Function.Visibility = btn_Color6_Function.Visibility = 
                btn_Color8_Function.Visibility = btn_Color9_Function.Visibility = btn_Color10_Function.Visibility = btn_Color11_Function.Visibility = btn_Color12_Function.Visibility = 
                btn_Color14_Function.Visibility = btn_Color15_Function.Visibility = btn_Color16_Function.Visibility = btn_Color17_Function.Visibility = btn_Color18_Function.Visibility = Visibility.Hidden;

            }
            else if (mode == 3)//StrokeErase
            {
                // The eraser submenu keeps wrap_erase plus the ZeroZero (erase) and TwoZero (erase
                // all) corners.
                modeNow = mode;

                wrap_function.Visibility = wrap_pencolor.Visibility = wrap_penwidth.Visibility = wrap_TwoTwo_function.Visibility = wrap_ZeroTwo_function.Visibility = Visibility.Hidden;
                btn_Color2_Function.Visibility = btn_Color3_Function.Visibility = btn_Color4_Function.Visibility = btn_Color5_Function.Visibility = btn_Color6_Function.Visibility =
                btn_Color8_Function.Visibility = btn_Color9_Function.Visibility = btn_Color10_Function.Visibility = btn_Color11_Function.Visibility = btn_Color12_Function.Visibility =
                btn_Color14_Function.Visibility = btn_Color15_Function.Visibility = btn_Color16_Function.Visibility = btn_Color17_Function.Visibility = btn_Color18_Function.Visibility = Visibility.Hidden;  

            }
            else if (mode == 4)//StrokeALL
            {
                // The function submenu keeps wrap_function plus the ZeroTwo (background import)
                // and TwoTwo (exit) corners.
                modeNow = mode;

                wrap_erase.Visibility = wrap_pencolor.Visibility = wrap_penwidth.Visibility = wrap_TwoZero_function.Visibility = wrap_ZeroZero_function.Visibility = Visibility.Hidden;
                btn_Color2_Function.Visibility = btn_Color3_Function.Visibility = btn_Color4_Function.Visibility = btn_Color5_Function.Visibility = btn_Color6_Function.Visibility =
                btn_Color8_Function.Visibility = btn_Color9_Function.Visibility = btn_Color10_Function.Visibility = btn_Color11_Function.Visibility = btn_Color12_Function.Visibility =
                btn_Color14_Function.Visibility = btn_Color15_Function.Visibility = btn_Color16_Function.Visibility = btn_Color17_Function.Visibility = btn_Color18_Function.Visibility = Visibility.Hidden;  

            }
            else if (mode == 5)//Hidden
            {
                // Hides every wrapper and every corner button. modeNow keeps its last value, so
                // the corner handlers are gated by modeChoice, not by modeNow.
                wrap_erase.Visibility = wrap_pencolor.Visibility = wrap_penwidth.Visibility = wrap_function.Visibility = wrap_TwoZero_function.Visibility = wrap_ZeroZero_function.Visibility = wrap_TwoTwo_function.Visibility = wrap_ZeroZero_function.Visibility = Visibility.Hidden;
               
                btn_ZeroZero_Function.Visibility = btn_ZeroTwo_Function.Visibility = btn_TwoZero_Function.Visibility = btn_TwoTwo_Function.Visibility = Visibility.Hidden;
                btn_Color2_Function.Visibility = btn_Color3_Function.Visibility = btn_Color4_Function.Visibility = btn_Color5_Function.Visibility = btn_Color6_Function.Visibility =
                btn_Color8_Function.Visibility = btn_Color9_Function.Visibility = btn_Color10_Function.Visibility = btn_Color11_Function.Visibility = btn_Color12_Function.Visibility =
                btn_Color14_Function.Visibility = btn_Color15_Function.Visibility = btn_Color16_Function.Visibility = btn_Color17_Function.Visibility = btn_Color18_Function.Visibility = Visibility.Hidden;  

                btn_PenColor_Function.Background = btn_TwoZero_Function.Background = btn_TwoTwo_Function.Background = Brushes.Transparent;
                img_PenColor_Function.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/btn_ColorTool.png"));
                img_Eraser_Function.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/BTN_Eraser2.png"));
                img_PenWidth_Function.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/btn_PenTool.png"));
                img_Function.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/btn_FunctionTool.png"));
            }

        }

        /// <summary>
        /// Acts only while a submenu is open and dispatches on modeNow: eraser in mode 3, thin pen
        /// in mode 2. In other modes the click only hides the palette.
        /// </summary>
        private void btn_ZeroZero_Function_Click(object sender, RoutedEventArgs e)
        {
            if (modeChoice == true)
            {
                if (modeNow == 3)
                {
                    ink1Erase_Click(null, null);
                }
                else if (modeNow == 2)
                {
                    ink1ThinPen_Click(null, null);
                }

                HiddenTool(5);
            }
        }

        /// <summary>
        /// Picks white (index 0) in colour mode, or erase all in eraser mode.
        /// </summary>
        private void btn_TwoZero_Function_Click(object sender, RoutedEventArgs e)
        {
            if (modeChoice == true)
            {
                if (modeNow == 1)
                {
                    colorChange(0);             
                }
                else if (modeNow == 3)
                {
                    ink1EraseAll_Click(null, null);
                }
                
                HiddenTool(5);
            }
        }

        /// <summary>
        /// Picks the wide pen in width mode. In function mode it messages the driver window, runs
        /// the background import and starts polling with poolingTimer.
        /// </summary>
        private void btn_ZeroTwo_Function_Click(object sender, RoutedEventArgs e)
        {
            if (modeChoice == true)
            {
                if (modeNow == 2)
                {
                    ink1WidePen_Click(null, null);
                }
                else if (modeNow == 4)
                {
                    // The driver message goes out before the import handler runs; after that,
                    // poolingTimer_Tick fires every 500 ms on a newly created timer.
                    IntPtr ptr = FindWindow(null, spName);
                    if (ptr != IntPtr.Zero)
                    {
                        SendMessage(ptr, 0x8011, 0, 0);
                    }

                    btn_ImgBackgroung_PreviewMouseDown(null, null);

                    // Timer指派給變數
                    poolingTimer = new System.Windows.Forms.Timer();
                    // 每隔0.5秒進行一次偵測
                    poolingTimer.Tick += new System.EventHandler(this.poolingTimer_Tick);
                    poolingTimer.Interval = 500;
                    poolingTimer.Enabled = true;
                    poolingTimer.Start();
                }
                HiddenTool(5);
            }
        }

        /// <summary>
        /// Picks colour index 12 in colour mode, or exit in function mode.
        /// </summary>
        private void btn_TwoTwo_Function_Click(object sender, RoutedEventArgs e)
        {
            if (modeChoice == true)
            {
                if (modeNow == 1)
                {
                    colorChange(12);            
                }
                else if (modeNow == 4)
                {
                    ink1Exit_Click(null, null);
                }
                HiddenTool(5);
            }
        }

        /// <summary>
        /// Shared handler for the colour buttons: btn_ColorN selects strokesColor[N-1], so
        /// btn_Color14_Function gives index 13. Indices 0 and 12 come from the TwoZero and TwoTwo
        /// corners instead. A click on a hidden button changes nothing, but the palette still
        /// closes and modeChoice is cleared.
        /// </summary>
        private void ColorSet_Click(object sender, RoutedEventArgs e)
        {
            Button testBTN = new Button();
            // The sender must be a Button, or this cast throws InvalidCastException.
            testBTN = (Button)sender;

            if (testBTN.Visibility == Visibility.Visible)
            {
                if (testBTN.Name == "btn_Color2_Function")
                {
                    colorChange(1);
                }
                else if (testBTN.Name == "btn_Color3_Function")
                {
                    colorChange(2);
                }
                else if (testBTN.Name == "btn_Color4_Function")
                {
                    colorChange(3);
                }
                else if (testBTN.Name == "btn_Color5_Function")
                {
                    colorChange(4);
                }
                else if (testBTN.Name == "btn_Color6_Function")
                {
                    colorChange(5);
                }
                else if (testBTN.Name == "btn_Color8_Function")
                {
                    colorChange(7);
                }
                else if (testBTN.Name == "btn_Color9_Function")
                {
                    colorChange(8);
                }
                else if (testBTN.Name == "btn_Color10_Function")
                {
                    colorChange(9);
                }
                else if (testBTN.Name == "btn_Color11_Function")
                {
                    colorChange(10);
                }
                else if (testBTN.Name == "btn_Color12_Function")
                {
                    colorChange(11);
                }
                else if (testBTN.Name == "btn_Color14_Function")
                {
                    colorChange(13);
                }
                else if (testBTN.Name == "btn_Color15_Function")
                {
                    colorChange(14);
                }
                else if (testBTN.Name == "btn_Color16_Function")
                {
                    colorChange(15);
                }
                else if (testBTN.Name == "btn_Color17_Function")
                {
                    colorChange(16);
                }
                else if (testBTN.Name == "btn_Color18_Function")
                {
                    colorChange(17);
                }
            }
            HiddenTool(5);
            modeChoice = false;
        }

        /// <summary>
        /// Sets the colour of all five canvases' default attributes, so new ink on any canvas uses
        /// it, and records the index in colorNow. It then swaps btn_ink1Tool's template for the
        /// resource ButtonControlTemplateColor(index+1); index 12 loads
        /// ButtonControlTemplateColor13. The index must be 0 to 17 or the array read throws.
        /// FindResource throws if the key is missing, and by then the colour has already changed.
        /// </summary>
        private void colorChange(int arrIndex)
        {
            da1.Color = da2.Color = da3.Color = da4.Color = da5.Color = strokesColor[arrIndex];
            colorNow = arrIndex;

            string pathpath = string.Empty;

            pathpath = "ButtonControlTemplateColor" + (arrIndex + 1).ToString();

                ControlTemplate aa = (ControlTemplate)this.btn_ink1Tool.FindResource(pathpath);
                this.btn_ink1Tool.Template = aa;
        }

        /// <summary>
        /// Fills all 18 entries. Indices 0 to 4 form a grey ramp from white to black. Indices 5 to
        /// 17 are thirteen fully saturated hues from 0 to 0.9 in steps of 0.075. Index 5 is pure
        /// red, the constructor's starting colour.
        /// </summary>
        private void setColorArr()
        {
            strokesColor[0] = Colors.White;
            strokesColor[1] = Color.FromRgb(192, 192, 192);
            strokesColor[2] = Color.FromRgb(128, 128, 128);
            strokesColor[3] = Color.FromRgb(64, 64, 64);
            strokesColor[4] = Color.FromRgb(0, 0, 0);

            int turnWidth = 13;
            for (var i = 0; i < turnWidth; i++)
            {

                // Dividing by turnWidth - 1 makes the last hue exactly 0.9, short of hue 1, which
                // would repeat red. Example: i 6 gives hue 0.45, stored at index 11 as (0, 255,
                // 178).
                var h = 0.9 * i / (turnWidth - 1);
                strokesColor[5 + i] = HsvToColor(h, 1, 1);

            }

        }

        /// <summary>
        /// Copies the primary monitor's pixels, starting from its top-left corner, into a new
        /// bitmap of the same size; other monitors are not captured. The caller receives the Bitmap
        /// and owns it.
        /// </summary>
        private System.Drawing.Bitmap ScreenCapture()
        {
            //建構BITMAP圖檔
            System.Drawing.Bitmap bitmap_Screen;
            System.Drawing.Graphics graphics_Screen;
            IntPtr picptr;

            //抓出電腦主螢幕的尺寸大小
            System.Drawing.Rectangle rectangle = System.Windows.Forms.Screen.PrimaryScreen.Bounds;

            int width = rectangle.Width;
            bitmap_Screen = new System.Drawing.Bitmap(width, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height);
            graphics_Screen = System.Drawing.Graphics.FromImage(bitmap_Screen);
            //只抓出主螢幕的內容
            graphics_Screen.CopyFromScreen(new System.Drawing.Point(0, 0), new System.Drawing.Point(0, 0),
                new System.Drawing.Size(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width,
                System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height));
            picptr = graphics_Screen.GetHdc();
            graphics_Screen.ReleaseHdc(picptr);

            return bitmap_Screen;
        }
        /// <summary>
        /// 將Bitmap以BMP格式存入記憶體流並轉成字節陣列
        /// </summary>
        /// <param name="bmp"></param>
        /// <returns></returns>
        public byte[] convertBitmapToByte(System.Drawing.Bitmap bmp)
        {
            // The bitmap is first turned into a WPF BitmapSource so the WPF BMP encoder can write
            // it. The bytes returned form a complete .bmp file, headers included.
            BmpBitmapEncoder encoder = new BmpBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(GetBitmapSource(bmp)));
            byte[] netByte;
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                encoder.Save(ms);
                ms.Position = 0;
                netByte = ms.ToArray();
            }
            return netByte;
        }
        /// <summary>
        /// 將以二進位方式轉換為Bitmap
        /// </summary>
        /// <param name="Buffer">二進位Bitmap</param>
        /// <returns>Bitmap</returns>
        public System.Drawing.Bitmap convertByteToBitmap(byte[] Buffer)
        {
            //若為空則返回空
            if (Buffer == null || Buffer.Length == 0)
            {
                return null;
            }
            //定義 Bitmap 對象
            System.Drawing.Image image = null;
            System.Drawing.Bitmap mBitmap = null;
            // GDI+ needs the source stream for as long as an Image lives, so copying into a new
            // Bitmap gives a result that doesn't depend on the MemoryStream. Bytes that are not an
            // image make FromStream throw ArgumentException, which is rethrown unchanged.
            try
            {
                //轉換為MemoryStream類型
                System.IO.MemoryStream ms = new System.IO.MemoryStream(Buffer);
                //設置流的位置為0
                ms.Position = 0;
                //將stream轉換為Image類型
                image = System.Drawing.Image.FromStream(ms);
                //將Image類型轉換為Bitmap類型
                mBitmap = new System.Drawing.Bitmap(image);
            }
            catch
            {
                throw;
            }
            return mBitmap;
        }
        #endregion

        /// <summary>
        /// Saves the current page as SlideIMG\&lt;strokesINGFlag&gt;.png, then asks for a PDF of
        /// all pages. The toolbars are hidden before rendering so they stay out of the image, and
        /// shown again afterwards. Any exception is reported in a message box.
        /// </summary>
        private void btn_StrokesAdd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ink1Wrap.Visibility = ink1_ToolWrap.Visibility = Visibility.Hidden;

                String imgName = Docfile + "\\SlideIMG";
                DirectoryInfo di = new DirectoryInfo(imgName);
                if (!di.Exists == true)
                {
                    di.Create();
                }

                //-----------RenderTargetBitmap版------------
                RenderTargetBitmap renderBitmap = new RenderTargetBitmap(1024, 768, 0.0, 0.0, PixelFormats.Default);
                // The render size follows ink1_Draw, but the whole window is rendered from its
                // top-left corner, so anything beyond that size is cut off.
                renderBitmap = new RenderTargetBitmap((int)this.ink1_Draw.ActualWidth, (int)this.ink1_Draw.ActualHeight, 0.0, 0.0, PixelFormats.Default);
                renderBitmap.Render(this);

                // The file name is the page index, so saving page 2 again overwrites 2.png.
                using (FileStream fs = new FileStream(imgName + @"\" + strokesINGFlag + ".png", FileMode.Create))
                {
                    PngBitmapEncoder encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(renderBitmap));
                    encoder.Save(fs);
                }

                ink1Wrap.Visibility = ink1_ToolWrap.Visibility = Visibility.Visible;

                // The PDF is built from the files on disk, so this page's PNG has to be written
                // before this call.
                multiPagePDFSave();
                //-----------RenderTargetBitmap版結束 ------------

            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.ToString());
            }

        }

        /// <summary>
        /// Resets the main canvas background to the screen captured at start-up and stores it as
        /// the current page's background. strokesINGFlag must be a valid index into imgList or
        /// RemoveAt throws. Removing and then inserting at the same index keeps every other page in
        /// place.
        /// </summary>
        private void btn_StrokesSub_Click(object sender, RoutedEventArgs e)
        {
            ink1_Draw.Background = screenIMGBrush;
            imgList.RemoveAt(strokesINGFlag);
            imgList.Insert(strokesINGFlag, ink1_Draw.Background);

        }

        /// <summary>
        /// Default PDF file name: the local time in the pattern yyyy-MM-dd_HH-mm-ss. Placeholder 2
        /// picks the third argument, DateTime.Now. The result contains no braces, so the outer
        /// Format returns it unchanged.
        /// </summary>
        private static string saveFileName
        {
            get
            {
                return string.Format(string.Format(@"{2:yyyy-MM-dd_HH-mm-ss}", null,
                System.IO.Path.DirectorySeparatorChar, DateTime.Now));

            }
        }

        /// <summary>
        /// Builds one PDF with one image per page, 0 to strokesFlag inclusive, read from SlideIMG.
        /// Cancelling the dialog writes nothing. Every page file must exist: Image.FromFile throws
        /// FileNotFoundException for a missing one, and the catch shows it in a message box.
        /// </summary>
        private void multiPagePDFSave() //Allstrokes
        {
            String imgName = Docfile + "\\SlideIMG";
            DirectoryInfo di = new DirectoryInfo(imgName);
            if (!di.Exists == true)
            {
                di.Create();
            }

                saveFileDialog1.AddExtension = false;
                saveFileDialog1.FileName = saveFileName;
                saveFileDialog1.Filter = "PDF|*.pdf";

                if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        // Rotate swaps the sides, so A4 portrait at 595 x 842 points becomes a
                        // landscape page of 842 x 595, used with zero margins.
                        iTextSharp.text.Rectangle pagesize = new iTextSharp.text.Rectangle(PageSize.A4);
                        pagesize = pagesize.Rotate();
                        Document document = new Document(pagesize, 000f, 000f, 0f, 0f);
                        PdfWriter writer = PdfWriter.GetInstance(document, new FileStream(this.saveFileDialog1.FileName, FileMode.Create));
                        document.Open();

                        // The bound is inclusive because strokesFlag is the index of the last
                        // page, and page files are numbered from 0 like strokesINGFlag.
                        for (Int32 intImg = 0; intImg <= strokesFlag; intImg++)
                        {
                            String pageImg = imgName + @"\" + intImg + ".png";
                            System.Drawing.Image img1 = System.Drawing.Image.FromFile(pageImg);
                            iTextSharp.text.Image pic = iTextSharp.text.Image.GetInstance(pageImg);
                            pic.Alignment = iTextSharp.text.Image.ALIGN_CENTER;
                            // With zero margins, Right and Top equal the page size, so each image
                            // is scaled to fit 842 x 595 with its aspect ratio kept.
                            pic.ScaleToFit(document.Right, document.Top - document.TopMargin);
                            document.Add(pic);
                            img1.Dispose();
                        }

                        // Closing the document writes out the final page to the FileStream handed
                        // to the writer.
                        document.Close();
                        writer.Close();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString());
                    }
                }


            
        }

    }
}
