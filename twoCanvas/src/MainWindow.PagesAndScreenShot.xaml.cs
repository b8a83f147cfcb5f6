/*
 * Pages of the left canvas ink1_Draw are kept in two parallel lists indexed by strokesINGFlag:
 * strokesList holds each page's strokes and imgList holds each page's background. strokesFlag is
 * the index of the last page and moves only when a page is appended. Both page buttons first
 * render the window into SlideIMG\<index>.png under Docfile, with the ink1 toolbars hidden. They
 * then store the page being left and show the neighbouring page with its background. The
 * screenshot button hands the screen to an external WinScreenShot.exe, and poolingTimer3_Tick
 * waits for that tool to exit before restoring the window.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Diagnostics;
using System.Management;
using System.Drawing;
using System.Drawing.Imaging;
using iTextSharp.text.pdf;
using iTextSharp.text;
using System.Net.Sockets;
using System.Windows.Threading;

using WinFormsCursor = System.Windows.Forms.Cursor;
using MediaColor = System.Windows.Media.Color;
using MediaPoint = System.Windows.Point;
using WinFormsApp = System.Windows.Forms.Application;
using Path = System.IO.Path;

namespace twoCanvas
{
    public partial class MainWindow : System.Windows.Window
    {
        #region strokes
        /// <summary>
        /// Moves to the previous page. On the first page (index 0) the PNG and the stored
        /// background are still refreshed, but the strokes stay and only the label is rewritten.
        /// </summary>
        private void btn_StrokesLeft_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Toolbars are hidden before Render so the PNG holds only the page; they are shown
                // again once the file is written.
                ink1Wrap.Visibility = ink1_ToolWrap.Visibility = Visibility.Hidden;
                string pdfscustempath = Docfile + "\\SlideIMG";
                DirectoryInfo pdfscustemdir = new DirectoryInfo(pdfscustempath);
                if (!pdfscustemdir.Exists) pdfscustemdir.Create();
                // Stores the current background in this page's slot so it returns when the page is
                // revisited; RemoveAt plus Insert keeps the list length unchanged.
                imgList.RemoveAt(strokesINGFlag);
                imgList.Insert(strokesINGFlag, ink1_Draw.Background);

                RenderTargetBitmap bmp = new RenderTargetBitmap(1024, 768, 0, 0, PixelFormats.Default);
                // The bitmap takes the canvas size but renders the whole window, so it captures
                // the window region of that size starting at its top-left corner.
                bmp = new RenderTargetBitmap((int)ink1_Draw.ActualWidth, (int)ink1_Draw.ActualHeight, 0, 0, PixelFormats.Default);
                bmp.Render(this);
                // FileMode.Create overwrites the image for the same index, e.g. leaving page 3
                // (index 2) rewrites 2.png.
                using (FileStream fs = new FileStream(pdfscustempath + "\\" + strokesINGFlag + ".png", FileMode.Create))
                {
                    BitmapEncoder encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(bmp));
                    encoder.Save(fs);
                }

                ink1Wrap.Visibility = ink1_ToolWrap.Visibility = Visibility.Visible;
                if (strokesINGFlag > 0)
                {
                    // Both branches do the same thing: the live strokes are written to
                    // tinkSavebuffer.isf and read back as a new StrokeCollection with new Stroke
                    // objects, so the stored page is unaffected when the canvas is cleared and
                    // refilled below.
                    if (strokesList[strokesINGFlag] != ink1_Draw.Strokes)
                    {
                        using (FileStream fs = new FileStream(Docfile + "\\tinkSavebuffer.isf", FileMode.Create, System.IO.FileAccess.Write))
                        {
                            ink1_Draw.Strokes.Save(fs);
                            fs.Close();
                        }
                        using (FileStream newfs = new FileStream(Docfile + "\\tinkSavebuffer.isf", FileMode.Open, System.IO.FileAccess.Read))
                        {

                            strokesList.RemoveAt(strokesINGFlag);
                            strokesList.Insert(strokesINGFlag, new StrokeCollection(newfs));
                            newfs.Close();
                        }
                    }
                    else
                    {
                        using (FileStream fs = new FileStream(Docfile + "\\tinkSavebuffer.isf", FileMode.Create, System.IO.FileAccess.Write))
                        {
                            ink1_Draw.Strokes.Save(fs);
                            fs.Close();
                        }
                        using (FileStream newfs = new FileStream(Docfile + "\\tinkSavebuffer.isf", FileMode.Open, System.IO.FileAccess.Read))
                        {

                            strokesList.RemoveAt(strokesINGFlag);
                            strokesList.Insert(strokesINGFlag, new StrokeCollection(newfs));
                            newfs.Close();
                        }
                    }

                    // Clear then Add copies the stored page's strokes into the canvas's own
                    // collection instead of replacing ink1_Draw.Strokes, so the stored entry and
                    // the live collection remain separate objects.
                    strokesINGFlag -= 1;
                    ink1_Draw.Strokes.Clear();
                    ink1_Draw.Strokes.Add(strokesList[strokesINGFlag]);
                }
                // The label shows a one-based page number, e.g. index 1 of 3 pages gives 2/3.
                lab_StrokesNo.Content = (strokesINGFlag + 1).ToString() + "/" + strokesList.Count.ToString();
                ink1_Draw.Background = imgList[strokesINGFlag];
            }
            catch (Exception ex) { MessageBox.Show(ex.ToString()); } 
        }
        /// <summary>
        /// Moves to the next page, or appends a blank page when on the last one; a last page
        /// without strokes is not extended, so empty pages cannot pile up.
        /// </summary>
        private void btn_StrokesRight_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ink1Wrap.Visibility = ink1_ToolWrap.Visibility = Visibility.Hidden;
                string pdfscustempath = Docfile + "\\SlideIMG";
                DirectoryInfo pdfscustemdir = new DirectoryInfo(pdfscustempath);
                if (!pdfscustemdir.Exists) pdfscustemdir.Create();
                imgList.RemoveAt(strokesINGFlag);
                imgList.Insert(strokesINGFlag, ink1_Draw.Background);

                RenderTargetBitmap bmp = new RenderTargetBitmap(1024, 768, 0, 0, PixelFormats.Default);
                bmp = new RenderTargetBitmap((int)ink1_Draw.ActualWidth, (int)ink1_Draw.ActualHeight, 0, 0, PixelFormats.Default);
                bmp.Render(this);
                using (FileStream fs = new FileStream(pdfscustempath + "\\" + strokesINGFlag + ".png", FileMode.Create))
                {
                    BitmapEncoder encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(bmp));
                    encoder.Save(fs);
                }

                ink1Wrap.Visibility = ink1_ToolWrap.Visibility = Visibility.Visible;
                // On the last page, the page is saved as an ISF copy, the cleared live collection
                // itself becomes the new last entry, and both indexes advance. Example: 3 pages
                // (strokesFlag 2) on index 2 become 4 pages showing 4/4.
                if (strokesINGFlag == strokesFlag)
                {
                    if (ink1_Draw.Strokes.Count > 0)
                    {
                        using (FileStream fs = new FileStream(Docfile + "\\tinkSavebuffer.isf", FileMode.Create, System.IO.FileAccess.Write))
                        {
                            ink1_Draw.Strokes.Save(fs);
                            fs.Close();
                        }
                        using (FileStream newfs = new FileStream(Docfile + "\\tinkSavebuffer.isf", FileMode.Open, System.IO.FileAccess.Read))
                        {

                            strokesList.RemoveAt(strokesINGFlag);
                            strokesList.Insert(strokesINGFlag, new StrokeCollection(newfs));
                            newfs.Close();
                        }

                        ink1_Draw.Strokes.Clear();
                        strokesList.Add(ink1_Draw.Strokes);
                        strokesFlag += 1;
                        strokesINGFlag += 1;
                        lab_StrokesNo.Content = (strokesINGFlag + 1).ToString() + "/" + strokesList.Count.ToString();
                        // The new page starts with the same background as the page just left.
                        imgList.Add(ink1_Draw.Background);

                    }
                }
                else if (strokesINGFlag < strokesFlag)
                {
                    // The stored entry is replaced by an ISF copy only when it is a different
                    // object from the live collection.
                    if (strokesList[strokesINGFlag] != ink1_Draw.Strokes)
                    {
                        using (FileStream fs = new FileStream(Docfile + "\\tinkSavebuffer.isf", FileMode.Create, System.IO.FileAccess.Write))
                        {
                            ink1_Draw.Strokes.Save(fs);
                            fs.Close();
                        }
                        using (FileStream newfs = new FileStream(Docfile + "\\tinkSavebuffer.isf", FileMode.Open, System.IO.FileAccess.Read))
                        {

                            strokesList.RemoveAt(strokesINGFlag);
                            strokesList.Insert(strokesINGFlag, new StrokeCollection(newfs));
                            newfs.Close();
                        }

                    }
                    strokesINGFlag += 1;
                    ink1_Draw.Strokes.Clear();
                    ink1_Draw.Strokes.Add(strokesList[strokesINGFlag]);
                    lab_StrokesNo.Content = (strokesINGFlag + 1).ToString() + "/" + strokesList.Count.ToString();
                }

                // Applies the background of the page now shown; after an append this is the same
                // brush as before.
                ink1_Draw.Background = imgList[strokesINGFlag];
            }
            catch (Exception ex) { MessageBox.Show(ex.ToString()); } 
        }

        #endregion strokes

        /// <summary>
        /// Field order and types follow the Win32 ICONINFO structure, so keep this order if it is
        /// marshalled to native code.
        /// </summary>
        struct IconInfo
        {
            public bool fIcon;
            public int xHotspot;
            public int yHotspot;
            public IntPtr hbmMask;
            public IntPtr hbmColor;
        }

        /// <summary>
        /// A disabled btn_ScreenShot is the signal poolingTimer3_Tick checks. That timer waits
        /// until no WinScreenShot process is left, then shows and maximizes the window and
        /// re-enables the button.
        /// </summary>
        private void btn_ScreenShot_Click(object sender, RoutedEventArgs e)
        {
            btn_ScreenShot.IsEnabled = false;
            this.Visibility = Visibility.Hidden;
            this.WindowState = WindowState.Minimized; 
            if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath +"\\WinScreenShot.exe"))
            {
                    ProcessStartInfo psi = new ProcessStartInfo(System.Windows.Forms.Application.StartupPath + "\\WinScreenShot.exe");
                    psi.Arguments = "AppStart";
                    psi.CreateNoWindow = false;
                    psi.UseShellExecute = true;
                    Process p = Process.Start(psi);
                    // WaitForExit(0) returns at once and Close only releases the process handle,
                    // so the UI thread is not blocked while the tool runs.
                    p.WaitForExit(0);
                    p.Close();
            }
            else
            {
                // Without the executable the window is restored right away, so the button never
                // stays disabled.
                this.Visibility = Visibility.Visible;
                this.WindowState = WindowState.Maximized;
                btn_ScreenShot.IsEnabled = true;
            }
        }
    }
}
