/*
 * Builds the backgrounds for the two side-by-side ink canvases and handles the pen tool palette. A
 * screen image is split into halves that become the canvases' backgrounds. Color and width setters
 * act on any of five canvases, and the chosen tool button gets a short yellow glow. Each setter
 * optionally messages a window found by title, updates the drawing attributes of the canvas picked
 * by its flag, and in most cases nudges the cursor before highlighting a button.
 * btn_PenEffectShowTime starts the timer whose tick clears that highlight. The eraser, width and
 * color toggles share the modeChoice flag, so while it is true any of the three closes the open
 * group instead of opening another.
 */
using Microsoft.Win32;
using System;
using System.Drawing;
using System.IO;
using System.Security.Policy;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Rectangle = iTextSharp.text.Rectangle;
using Color = System.Windows.Media.Color;

namespace twoCanvas
{
    /// <summary>
    /// MainWindow.xaml 的互動邏輯
    /// </summary>
    public partial class MainWindow : Window
    {



        /// <summary>
        /// Loads screen.BMP from Docfile if it exists, otherwise uses ini_bms. It cuts the image
        /// into left and right halves, writes each half to a file, reloads the halves as ImageBrush
        /// backgrounds for ink1_Draw and ink2_Draw, then deletes the screen file and both half
        /// files. The crop sizes come from bms1, not bms, so bms1 must have the width and height of
        /// the image being cropped.
        /// </summary>
        private void setTwoInitialBackGround()
        {
            System.IO.FileInfo FICheckFile = new System.IO.FileInfo(Docfile + "\\screen.BMP");
            String fileFullName = Docfile + "\\screen.BMP";
            // Both branches below dispose this bitmap and replace it, so its 1024x768 size never
            // reaches the crop rectangles.
            System.Drawing.Bitmap bms1 = new System.Drawing.Bitmap(1024, 768);
            BitmapSource bms;



            if (FICheckFile.Exists)
            {
                #region [=== 抓螢幕圖片 ===]

                // The whole file is read into a byte array and wrapped in a MemoryStream so the
                // FileStream can be closed right away; the file is deleted at the end of this
                // method and must not be held open then.
                FileStream stream = new FileStream(fileFullName, FileMode.Open);
                BinaryReader binreader = new BinaryReader(stream);
                byte[] byt = binreader.ReadBytes((int)stream.Length);
                System.Windows.Controls.Image img2 = new System.Windows.Controls.Image();
                MemoryStream mem = new MemoryStream(byt);
                binreader.Close();
                stream.Close();

                BitmapImage bi = new BitmapImage();
                bi.BeginInit();
                bi.StreamSource = mem;
                // OnLoad makes EndInit decode the whole image from mem, so the pixels are
                // available as soon as EndInit returns.
                bi.CacheOption = BitmapCacheOption.OnLoad;

                // Setting both decode dimensions scales the saved image to exactly the primary
                // screen's pixel size without keeping its aspect ratio. For example, a 1280x720
                // file on a 1920x1080 screen decodes as 1920x1080.
                bi.DecodePixelWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                bi.DecodePixelHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;

                bi.EndInit();

                //UIElement object to save image
                System.Windows.Controls.Image img = new System.Windows.Controls.Image();

                // Only img is passed to GetBitmap; img2 receives the same source.
                img2.Source = img.Source = bi;

                bms1.Dispose();
                // bms1 now holds the converted screen image, and its Width and Height set both
                // crop rectangles below.
                bms1 = GetBitmap(img);

                bms = GetBitmapSource(bms1);
                #endregion
            }
            else
            {
                // With no screen file, bms1 becomes a blank bitmap of the primary screen's size
                // that serves only for its dimensions, while ini_bms supplies the pixels that are
                // cropped.
                System.Drawing.Rectangle screenSize = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                bms1.Dispose();
                bms1 = new Bitmap(screenSize.Width, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height);
                bms = ini_bms;
            }



            //取得電腦特殊路徑
            String directory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // Both half images go to the user's Personal (Documents) folder and are removed again
            // at the end of this method.
            String path = directory + "\\ink1B.png";
            String path2 = directory + "\\ink2B.png";

            #region [=== 圖片左邊輸出為ink1B.png ===]

            // The left crop covers x from 0 to Width/2 over the full height, so a 1920x1080 bms1
            // gives Int32Rect(0,0,960,1080). The data is written with a BMP encoder even though
            // the file name ends in .png.
            var saving = new BmpBitmapEncoder();


            // 剪切左手邊畫布
            saving.Frames.Add(BitmapFrame.Create(new CroppedBitmap(bms, new Int32Rect(0, 0, bms1.Width / 2, bms1.Height))));

            var stream1 = new FileStream(path, FileMode.Create);
            saving.Save(stream1);

            // The stream is closed before the same path is opened again by URI further down.
            stream1.Close();
            #endregion

            #region [=== 圖片右邊輸出為ink2B.png ===]
            // The right crop starts at x = Width/2 with the same width, so a 1920x1080 bms1 gives
            // Int32Rect(960,0,960,1080).
            var saving2 = new BmpBitmapEncoder();

            // 剪切右手邊畫布
            saving2.Frames.Add(BitmapFrame.Create(new CroppedBitmap(bms, new Int32Rect(bms1.Width / 2, 0, bms1.Width / 2, bms1.Height))));

            var stream2 = new FileStream(path2, FileMode.Create);
            saving2.Save(stream2);

            // Closed before bitmapImage2 reads this path.
            stream2.Close();
            #endregion

            #region [=== 取得剪切過後圖片繪製背景 ===]

            //設定白板背景1
            BitmapImage bitmapImage1 = new BitmapImage();
            {
                bitmapImage1.BeginInit();
                // With OnLoad the file is read completely during EndInit. That lets the deletes at
                // the end of this method remove the file while the brush keeps the pixels.
                bitmapImage1.UriSource = new Uri(path);
                bitmapImage1.CacheOption = BitmapCacheOption.OnLoad;
                // Each half is decoded at half the source width and the full height, matching the
                // crop size, e.g. 960x1080.
                bitmapImage1.DecodePixelWidth = bms1.Width / 2;
                bitmapImage1.DecodePixelHeight = bms1.Height;
                bitmapImage1.EndInit();
            }

            //設定白板背景2
            BitmapImage bitmapImage2 = new BitmapImage();
            {
                bitmapImage2.BeginInit();
                bitmapImage2.UriSource = new Uri(path2);
                bitmapImage2.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage2.DecodePixelWidth = bms1.Width / 2;
                bitmapImage2.DecodePixelHeight = bms1.Height;
                bitmapImage2.EndInit();
            }

            //製作畫筆1
            System.Windows.Media.ImageBrush IB1 = new System.Windows.Media.ImageBrush();
            {
                IB1.ImageSource = bitmapImage1;
                // Stretch.None with top-left alignment draws the half image at its own size from
                // the canvas's top-left corner instead of scaling it to the canvas size.
                IB1.Stretch = Stretch.None;
                IB1.AlignmentX = AlignmentX.Left;
                IB1.AlignmentY = AlignmentY.Top;
            }

            //製作畫筆2
            System.Windows.Media.ImageBrush IB2 = new System.Windows.Media.ImageBrush();
            {
                IB2.ImageSource = bitmapImage2;
                IB2.Stretch = Stretch.None;
                IB2.AlignmentX = AlignmentX.Left;
                IB2.AlignmentY = AlignmentY.Top;
            }

            // Each canvas gets its own half: ink1_Draw the left one, ink2_Draw the right one.
            this.ink1_Draw.Background = IB1;
            this.ink2_Draw.Background = IB2;
            // bms1 is no longer needed once the brushes hold their own decoded images.
            bms1.Dispose();

            //刪除螢幕圖片
            if (FICheckFile.Exists)
            {
                // FileInfo caches Exists on its first read until Refresh is called, so this test
                // repeats the result of the check at the top of the method.
                FICheckFile.Delete();
            }

            //刪除左畫布背景
            FileInfo FIMyDocCanvas1 = new System.IO.FileInfo(path);
            if (FIMyDocCanvas1.Exists)
            {
                // Deleting the half files is possible only because both images were fully loaded
                // with OnLoad above.
                FIMyDocCanvas1.Delete();
            }

            //刪除右畫布背景
            FileInfo FIMyDocCanvas2 = new System.IO.FileInfo(path2);
            if (FIMyDocCanvas2.Exists)
            {
                FIMyDocCanvas2.Delete();
            }
            #endregion
        }

        #region [== 保持使用者指定的繪圖工具 ==]
        /// <summary>
        /// 保持使用者指定的繪圖工具。
        /// 此方法在使用者繪圖、擦去墨跡或利用觸控擦去墨跡時，才執行。
        /// </summary>
        public void SetoldPenMode()
        {
            // A penModeNow value of 1 selects point erasing, and any other value, including one
            // never assigned, selects ink.
            if (penModeNow != 1)
                ink1_Draw.EditingMode = InkCanvasEditingMode.Ink;          //筆拔開回復至「畫圖」 
            else if (penModeNow == 1)
                ink1_Draw.EditingMode = InkCanvasEditingMode.EraseByPoint; //筆拔開回復至「橡皮擦」

            // ink2_Draw follows penModeNow2 in the same way, independently of the first canvas.
            if (penModeNow2 != 1)
                ink2_Draw.EditingMode = InkCanvasEditingMode.Ink;
            else if (penModeNow2 == 1)
                ink2_Draw.EditingMode = InkCanvasEditingMode.EraseByPoint;
        }
        #endregion

        #region [== 檢查MIDI點陣圖案 ==]
        /// <summary>
        /// Hides or shows both canvases together by setting Opacity to 0 or 1. checkPointsFlag
        /// records which state is active, with true meaning hidden, so each click flips it.
        /// </summary>
        private void btn_Check_Click(object sender, RoutedEventArgs e)
        {
            if (checkPointsFlag == false)
            {
                this.ink1_Draw.Opacity = ink2_Draw.Opacity = 0;
                checkPointsFlag = true;
            }
            else
            {
                ink1_Draw.Opacity = this.ink2_Draw.Opacity = 1;
                checkPointsFlag = false;
            }
        }
        #endregion

        /// <summary>
        /// Sets red ink on the canvas picked by flag: 1 to 5 map to ink1_Draw to ink5_Draw with da1
        /// to da5. Any other flag changes no canvas but still runs the window message, the cursor
        /// move and the highlight.
        /// </summary>
        private void inkColorRed(int flag)
        {
            // If a top-level window titled spName is found, it is sent message 0x8012 with zero
            // parameters. Only ink1_Draw's cursor is then hidden, whatever the flag.
            IntPtr handle = FindWindow(null, spName);
            if (handle != IntPtr.Zero)
            {
                SendMessage(handle, 0x8012, 0, 0);
                ink1_Draw.Cursor = System.Windows.Input.Cursors.None;
            }

            if (flag == 1)
            {
                da1.Color = Color.FromRgb(0xff, 0x0, 0x0);
                da1.FitToCurve = true;
                // Putting the canvas back into Ink mode also ends erasing if that canvas was
                // erasing. FitToCurve smooths new strokes with curve fitting.
                ink1_Draw.EditingMode = InkCanvasEditingMode.Ink;
                // Assigning da1 as DefaultDrawingAttributes makes new strokes on ink1_Draw use the
                // updated color.
                ink1_Draw.DefaultDrawingAttributes = da1;
            }
            if (flag == 2)
            {
                da2.Color = Color.FromRgb(0xff, 0x0, 0x0);
                da2.FitToCurve = true;
                ink2_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink2_Draw.DefaultDrawingAttributes = da2;
            }
            if (flag == 3)
            {
                da3.Color = Color.FromRgb(0xff, 0x0, 0x0);
                da3.FitToCurve = true;
                ink3_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink3_Draw.DefaultDrawingAttributes = da3;
            }
            if (flag == 4)
            {
                da4.Color = Color.FromRgb(0xff, 0x0, 0x0);
                da4.FitToCurve = true;
                ink4_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink4_Draw.DefaultDrawingAttributes = da4;
            }
            if (flag == 5)
            {
                da5.Color = Color.FromRgb(0xff, 0x0, 0x0);
                da5.FitToCurve = true;
                ink5_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink5_Draw.DefaultDrawingAttributes = da5;
            }

            // The cursor goes to screen point (20,20) on even counts and (40,40) on odd ones, so
            // two calls in a row never set the same point. For example, count 4 gives (20,20), and
            // the next call with count 5 gives (40,40).
            if (mouseMoveCount % 2 == 0)
            {
                SetCursorPos(20, 20);
                mouseMoveCount++;
            }
            else
            {
                SetCursorPos(40, 40);
                mouseMoveCount++;
            }
            // The first canvas's red button is the one highlighted, whatever canvas the flag
            // picked.
            btn_PenEffectShowTime(ink1ColorRed);
        }

        /// <summary>
        /// Follows the same steps as inkColorRed with blue (0,0,255), and highlights ink1ColorBlue.
        /// </summary>
        private void inkColorBlue(int flag)
        {
            IntPtr handle = FindWindow(null, spName);
            if (handle != IntPtr.Zero)
            {
                SendMessage(handle, 0x8012, 0, 0);
                ink1_Draw.Cursor = System.Windows.Input.Cursors.None;
            }

            if (flag == 1)
            {
                da1.Color = Color.FromRgb(0x0, 0x0, 0xff);
                da1.FitToCurve = true;
                ink1_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink1_Draw.DefaultDrawingAttributes = da1;
            }
            if (flag == 2)
            {
                da2.Color = Color.FromRgb(0x0, 0x0, 0xff);
                da2.FitToCurve = true;
                ink2_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink2_Draw.DefaultDrawingAttributes = da2;
            }
            if (flag == 3)
            {
                da3.Color = Color.FromRgb(0x0, 0x0, 0xff);
                da3.FitToCurve = true;
                ink3_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink3_Draw.DefaultDrawingAttributes = da3;
            }
            if (flag == 4)
            {
                da4.Color = Color.FromRgb(0x0, 0x0, 0xff);
                da4.FitToCurve = true;
                ink4_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink4_Draw.DefaultDrawingAttributes = da4;
            }
            if (flag == 5)
            {
                da5.Color = Color.FromRgb(0x0, 0x0, 0xff);
                da5.FitToCurve = true;
                ink5_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink5_Draw.DefaultDrawingAttributes = da5;
            }

            if (mouseMoveCount % 2 == 0)
            {
                SetCursorPos(20, 20);
                mouseMoveCount++;
            }
            else
            {
                SetCursorPos(40, 40);
                mouseMoveCount++;
            }

            btn_PenEffectShowTime(ink1ColorBlue);
        }
        /// <summary>
        /// Follows the same steps as inkColorRed with green (0,255,0), and highlights
        /// ink1ColorGreen.
        /// </summary>
        private void inkColorGreen(int flag)
        {
            IntPtr handle = FindWindow(null, spName);
            if (handle != IntPtr.Zero)
            {
                SendMessage(handle, 0x8012, 0, 0);
                ink1_Draw.Cursor = System.Windows.Input.Cursors.None;
            }

            if (flag == 1)
            {
                da1.Color = Color.FromRgb(0x0, 0xff, 0x0);
                da1.FitToCurve = true;
                ink1_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink1_Draw.DefaultDrawingAttributes = da1;
            }
            if (flag == 2)
            {
                da2.Color = Color.FromRgb(0x0, 0xff, 0x0);
                da2.FitToCurve = true;
                ink2_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink2_Draw.DefaultDrawingAttributes = da2;
            }
            if (flag == 3)
            {
                da3.Color = Color.FromRgb(0x0, 0xff, 0x0);
                da3.FitToCurve = true;
                ink3_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink3_Draw.DefaultDrawingAttributes = da3;
            }
            if (flag == 4)
            {
                da4.Color = Color.FromRgb(0x0, 0xff, 0x0);
                da4.FitToCurve = true;
                ink4_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink4_Draw.DefaultDrawingAttributes = da4;
            }
            if (flag == 5)
            {
                da5.Color = Color.FromRgb(0x0, 0xff, 0x0);
                da5.FitToCurve = true;
                ink5_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink5_Draw.DefaultDrawingAttributes = da5;
            }

            if (mouseMoveCount % 2 == 0)
            {
                SetCursorPos(20, 20);
                mouseMoveCount++;
            }
            else
            {
                SetCursorPos(40, 40);
                mouseMoveCount++;
            }

            btn_PenEffectShowTime(ink1ColorGreen);
        }
        /// <summary>
        /// Follows the same steps as inkColorRed with white (255,255,255), and highlights
        /// ink1ColorWhite.
        /// </summary>
        private void inkColorWhite(int flag)
        {
            IntPtr handle = FindWindow(null, spName);
            if (handle != IntPtr.Zero)
            {
                SendMessage(handle, 0x8012, 0, 0);
                ink1_Draw.Cursor = System.Windows.Input.Cursors.None;
            }

            if (flag == 1)
            {
                da1.Color = Color.FromRgb(0xff, 0xff, 0xff);
                da1.FitToCurve = true;
                ink1_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink1_Draw.DefaultDrawingAttributes = da1;
            }
            if (flag == 2)
            {
                da2.Color = Color.FromRgb(0xff, 0xff, 0xff);
                da2.FitToCurve = true;
                ink2_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink2_Draw.DefaultDrawingAttributes = da2;
            }
            if (flag == 3)
            {
                da3.Color = Color.FromRgb(0xff, 0xff, 0xff);
                da3.FitToCurve = true;
                ink3_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink3_Draw.DefaultDrawingAttributes = da3;
            }
            if (flag == 4)
            {
                da4.Color = Color.FromRgb(0xff, 0xff, 0xff);
                da4.FitToCurve = true;
                ink4_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink4_Draw.DefaultDrawingAttributes = da4;
            }
            if (flag == 5)
            {
                da5.Color = Color.FromRgb(0xff, 0xff, 0xff);
                da5.FitToCurve = true;
                ink5_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink5_Draw.DefaultDrawingAttributes = da5;
            }

            if (mouseMoveCount % 2 == 0)
            {
                SetCursorPos(20, 20);
                mouseMoveCount++;
            }
            else
            {
                SetCursorPos(40, 40);
                mouseMoveCount++;
            }

            btn_PenEffectShowTime(ink1ColorWhite);
        }
        /// <summary>
        /// Sets both stroke width and height to MinPenWidth on the chosen canvas and leaves the
        /// color as it was. It then makes the same window message and cursor move as the color
        /// setters and highlights ink1ThinPen.
        /// </summary>
        private void inkThinPen(int flag)
        {
            IntPtr handle = FindWindow(null, spName);
            if (handle != IntPtr.Zero)
            {
                SendMessage(handle, 0x8012, 0, 0);
                ink1_Draw.Cursor = System.Windows.Input.Cursors.None;
            }

            if (flag == 1)
            {
                da1.Width = da1.Height = MinPenWidth;
                ink1_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink1_Draw.DefaultDrawingAttributes = da1;
            }
            if (flag == 2)
            {
                da2.Width = da2.Height = MinPenWidth;
                ink2_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink2_Draw.DefaultDrawingAttributes = da2;
            }
            if (flag == 3)
            {
                da3.Width = da3.Height = MinPenWidth;
                ink3_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink3_Draw.DefaultDrawingAttributes = da3;
            }
            if (flag == 4)
            {
                da4.Width = da4.Height = MinPenWidth;
                ink4_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink4_Draw.DefaultDrawingAttributes = da4;
            }
            if (flag == 5)
            {
                da5.Width = da5.Height = MinPenWidth;
                ink5_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink5_Draw.DefaultDrawingAttributes = da5;
            }

            if (mouseMoveCount % 2 == 0)
            {
                SetCursorPos(20, 20);
                mouseMoveCount++;
            }
            else
            {
                SetCursorPos(40, 40);
                mouseMoveCount++;
            }
            btn_PenEffectShowTime(ink1ThinPen);
        }
        /// <summary>
        /// Sets a tip 8 wide by 2 high, so stroke thickness depends on drawing direction: about 2
        /// for horizontal strokes and 8 for vertical ones. It also clears that canvas's
        /// WidePen2Mode flag.
        /// </summary>
        private void inkWidePen(int flag)
        {
            IntPtr handle = FindWindow(null, spName);
            if (handle != IntPtr.Zero)
            {
                SendMessage(handle, 0x8012, 0, 0);
                ink1_Draw.Cursor = System.Windows.Input.Cursors.None;
            }

            if (flag == 1)
            {
                // WidePen2Mode and WidePen2Mode2 to WidePen2Mode5 each belong to one canvas; they
                // are false after this method and true after inkWide2Pen.
                WidePen2Mode = false;
                da1.Width = 8.0f;
                da1.Height = 2.0f;
                ink1_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink1_Draw.DefaultDrawingAttributes = da1;
            }
            if (flag == 2)
            {
                WidePen2Mode2 = false;
                da2.Width = 8.0f;
                da2.Height = 2.0f;
                ink2_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink2_Draw.DefaultDrawingAttributes = da2;
            }
            if (flag == 3)
            {
                WidePen2Mode3 = false;
                da3.Width = 8.0f;
                da3.Height = 2.0f;
                ink3_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink3_Draw.DefaultDrawingAttributes = da3;
            }
            if (flag == 4)
            {
                WidePen2Mode4 = false;
                da4.Width = 8.0f;
                da4.Height = 2.0f;
                ink4_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink4_Draw.DefaultDrawingAttributes = da4;
            }
            if (flag == 5)
            {
                WidePen2Mode5 = false;
                da5.Width = 8.0f;
                da5.Height = 2.0f;
                ink5_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink5_Draw.DefaultDrawingAttributes = da5;
            }

            if (mouseMoveCount % 2 == 0)
            {
                SetCursorPos(20, 20);
                mouseMoveCount++;
            }
            else
            {
                SetCursorPos(40, 40);
                mouseMoveCount++;
            }
            btn_PenEffectShowTime(ink1WidePen);
        }
        /// <summary>
        /// Sets an 8 by 8 tip and sets that canvas's WidePen2Mode flag to true. Unlike the other
        /// setters, it highlights ink1Wide2Pen without moving the cursor.
        /// </summary>
        private void inkWide2Pen(int flag)
        {
            IntPtr handle = FindWindow(null, spName);
            if (handle != IntPtr.Zero)
            {
                SendMessage(handle, 0x8012, 0, 0);
                ink1_Draw.Cursor = System.Windows.Input.Cursors.None;
            }

            if (flag == 1)
            {
                WidePen2Mode = true;
                da1.Width = da1.Height = 8.0f;
                ink1_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink1_Draw.DefaultDrawingAttributes = da1;
            }
            if (flag == 2)
            {
                WidePen2Mode2 = true;
                da2.Width = da2.Height = 8.0f;
                ink2_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink2_Draw.DefaultDrawingAttributes = da2;
            }
            if (flag == 3)
            {
                WidePen2Mode3 = true;
                da3.Width = da3.Height = 8.0f;
                ink3_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink3_Draw.DefaultDrawingAttributes = da3;
            }
            if (flag == 4)
            {
                WidePen2Mode4 = true;
                da4.Width = da4.Height = 8.0f;
                ink4_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink4_Draw.DefaultDrawingAttributes = da4;
            }
            if (flag == 5)
            {
                WidePen2Mode5 = true;
                da5.Width = da5.Height = 8.0f;
                ink5_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink5_Draw.DefaultDrawingAttributes = da5;
            }
            btn_PenEffectShowTime(ink1Wide2Pen);
        }


        /// <summary>
        /// sender must be a Button, or the cast throws InvalidCastException; every setter in this
        /// file passes one of the first canvas's tool buttons.
        /// </summary>
        private void btn_PenEffectShowTime(object sender)
        {
            System.Windows.Controls.Button btnOnDown = (System.Windows.Controls.Button)sender;
            GetOs getOs = new GetOs();
            String userOs = getOs.getOs();

            // ShadowDepth 0 places the shadow directly behind the button, so with BlurRadius 20 it
            // shows as a yellow glow on all sides.
            var penStyleShowButton = new System.Windows.Media.Effects.DropShadowEffect();
            penStyleShowButton.ShadowDepth = 0;
            penStyleShowButton.Color = System.Windows.Media.Colors.Yellow;
            penStyleShowButton.Opacity = 1;
            penStyleShowButton.BlurRadius = 20;
            btnOnDown.Effect = penStyleShowButton;

            // btnShowTime is started only when GetOs reports something other than "Windows XP-".
            // In that case nothing here schedules removal of the glow.
            if (userOs != "Windows XP-")
            {
                btnShowTime.IsEnabled = true;
                btnShowTime.Start();
            }
        }
        /// <summary>
        /// Clears the glow from all nine tool buttons of the first canvas, not only the one just
        /// highlighted. It then stops btnShowTime, so each start produces one tick.
        /// </summary>
        private void btnShowTime_Tick(object sender, EventArgs e)
        {
            ink1ColorRed.Effect = null;
            ink1ColorGreen.Effect = null;
            ink1ColorBlue.Effect = null;
            ink1ColorWhite.Effect = null;
            ink1Erase.Effect = null;
            ink1EraseAll.Effect = null;
            ink1ThinPen.Effect = null;
            ink1WidePen.Effect = null;
            ink1Wide2Pen.Effect = null;

            btnShowTime.Stop();

            btnShowTime.IsEnabled = false;
        }
        /// <summary>
        /// When modeChoice is false, no group is open: HiddenTool(3) runs, the eraser group icons
        /// are set, three buttons are shown and modeChoice becomes true. A second click, or a click
        /// on either other toggle while modeChoice is true, goes to the closing branch instead.
        /// </summary>
        private void btn_Eraser_Function_Click(object sender, RoutedEventArgs e)
        {
            if (!modeChoice)
            {
                HiddenTool(3);
                this.img_eraseANDwidth.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/BTN_Eraser.png"));
                // img_Eraser_Function is emptied while the group is open and gets BTN_Eraser2.png
                // back when it closes.
                this.img_Eraser_Function.Source = null;
                this.img_eraseANDcolor.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/BTN_EraserAll.png"));
                this.btn_ZeroZero_Function.Visibility = this.btn_Eraser_Function.Visibility = this.btn_TwoZero_Function.Visibility = Visibility.Visible;
                modeChoice = true;
            }
            else
            {
                modeChoice = false;
                HiddenTool(5);
                this.img_Eraser_Function.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/BTN_Eraser2.png"));
            }
        }
        /// <summary>
        /// Opens the width group with HiddenTool(2) and the thin, wide and wide2 icons, or closes
        /// it when modeChoice is already true.
        /// </summary>
        private void btn_PenWidth_Function_Click(object sender, RoutedEventArgs e)
        {
            if (!modeChoice)
            {
                HiddenTool(2);

                this.img_eraseANDwidth.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/BTN_Thin.png"));
                this.img_PenWidth_Function.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/BTN_Wide2.png"));
                this.img_widthANDfunction.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/BTN_Wide.png"));
                this.btn_ZeroZero_Function.Visibility = this.btn_PenWidth_Function.Visibility = this.btn_ZeroTwo_Function.Visibility = Visibility.Visible;
                modeChoice = true;
            }
            else
            {
                modeChoice = false;
                HiddenTool(5);
                // This check runs after HiddenTool(5), so it sees the visibility that HiddenTool
                // leaves. If the button is still visible, ink1Wide2Pen_Click runs with a null
                // sender and null args, so that handler must not use them.
                if (this.btn_PenWidth_Function.Visibility == Visibility.Visible)
                {
                    ink1Wide2Pen_Click(null, null);
                }
                this.img_PenWidth_Function.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/btn_PenTool.png"));
            }
        }
        /// <summary>
        /// Opening the palette moves the toolbar inward if needed, fills 18 color swatches, shows
        /// them and selects red. Closing it may apply color 6 and restores the tool icon.
        /// </summary>
        private void btn_PenColor_Function_Click(object sender, RoutedEventArgs e)
        {
            if (!modeChoice)
            {
                // Caps the toolbar's left margin at screen width minus 8.5 button widths. For
                // example, a 1920-pixel screen with an 80-pixel button gives a cap of 1920 − 680 =
                // 1240, so a Left of 1300 becomes 1240. Top is kept, and the right and bottom
                // margins become 0.
                if (this.grid_BTN_Tool.Margin.Left > System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - btn_PenColor_Function.ActualWidth * 8.5)
                {
                    this.grid_BTN_Tool.Margin = new Thickness(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - btn_PenColor_Function.ActualWidth * 8.5,
                                                          this.grid_BTN_Tool.Margin.Top, 0, 0);
                }
                HiddenTool(1);
                this.img_eraseANDcolor.Source = this.img_PenColor_Function.Source = this.img_functionANDcolor.Source = null;
                //---------------------畫板顏色---下面
                SolidColorBrush scb;
                // Five gray swatches run from white through 192, 128 and 64 per channel down to
                // black.
                scb = new SolidColorBrush(Colors.White);
                btn_TwoZero_Function.Background = scb;
                scb = new SolidColorBrush(Color.FromRgb(192, 192, 192));
                btn_Color2_Function.Background = scb;
                scb = new SolidColorBrush(Color.FromRgb(128, 128, 128));
                btn_Color3_Function.Background = scb;
                scb = new SolidColorBrush(Color.FromRgb(64, 64, 64));
                btn_Color4_Function.Background = scb;
                scb = new SolidColorBrush(Color.FromRgb(0, 0, 0));
                btn_Color5_Function.Background = scb;
                {
                    // Thirteen swatches get fully saturated, full-value colors with hue from 0 to
                    // 0.9 in steps of 0.9/12 = 0.075, so i = 4 gives a hue of 0.3.
                    int count = 13;
                    Color color;
                    for (int i = 0; i < count; i++)
                    {
                        // Dividing by count − 1 makes the last swatch (i = 12) land exactly on
                        // 0.9.
                        double hue = 0.9 * i / (count - 1);  // hue值(0~1.0)色彩度值
                        color = HsvToColor(hue, 1.0f, 1.0f); // hvs to Mediacolor
                        scb = new SolidColorBrush(color);
                        if (i == 0)
                        {
                            btn_Color6_Function.Background = scb;
                        }
                        else if (i == 1)
                        {
                            // btn_PenColor_Function itself becomes the i = 1 swatch with hue
                            // 0.075, and btn_TwoTwo_Function below takes i = 7 with hue 0.525.
                            btn_PenColor_Function.Background = scb;
                        }
                        else if (i == 2)
                        {
                            btn_Color8_Function.Background = scb;
                        }
                        else if (i == 3)
                        {
                            btn_Color9_Function.Background = scb;
                        }
                        else if (i == 4)
                        {
                            btn_Color10_Function.Background = scb;
                        }
                        else if (i == 5)
                        {
                            btn_Color11_Function.Background = scb;
                        }
                        else if (i == 6)
                        {
                            btn_Color12_Function.Background = scb;
                        }
                        else if (i == 7)
                        {
                            btn_TwoTwo_Function.Background = scb;
                        }
                        else if (i == 8)
                        {
                            btn_Color14_Function.Background = scb;
                        }
                        else if (i == 9)
                        {
                            btn_Color15_Function.Background = scb;
                        }
                        else if (i == 10)
                        {
                            btn_Color16_Function.Background = scb;
                        }
                        else if (i == 11)
                        {
                            btn_Color17_Function.Background = scb;
                        }
                        else if (i == 12)
                        {
                            btn_Color18_Function.Background = scb;
                        }
                    }
                }
                // All 18 swatches, 5 gray plus 13 hues, are made visible at once.
                this.btn_TwoZero_Function.Visibility = this.btn_Color2_Function.Visibility = this.btn_Color3_Function.Visibility =
                    this.btn_Color4_Function.Visibility = this.btn_Color5_Function.Visibility = this.btn_Color6_Function.Visibility =
                    this.btn_PenColor_Function.Visibility = this.btn_Color8_Function.Visibility = this.btn_Color9_Function.Visibility =
                    this.btn_Color10_Function.Visibility = this.btn_Color11_Function.Visibility = this.btn_Color12_Function.Visibility =
                    this.btn_TwoTwo_Function.Visibility = this.btn_Color14_Function.Visibility = this.btn_Color15_Function.Visibility =
                    this.btn_Color16_Function.Visibility = this.btn_Color17_Function.Visibility = this.btn_Color18_Function.Visibility = Visibility.Visible;
                modeChoice = true;
                // Red is selected for the first canvas first, and colorChange(colorNow) then runs
                // last.
                ink1ColorRed_Click(null, null);
                colorChange(colorNow);
            }
            else
            {
                modeChoice = false;
                HiddenTool(5);
                // As in the width toggle, this check follows HiddenTool(5), so colorChange(6) runs
                // only if the button is still visible at that point.
                if (this.btn_PenColor_Function.Visibility == Visibility.Visible)
                {
                    colorChange(6);
                }
                //---------------------畫板顏色---上面
                this.img_PenColor_Function.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/btn_ColorTool.png"));
            }
        }
    }
}
