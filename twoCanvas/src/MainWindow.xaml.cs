/*
 * Maps a point to an action on the second ink canvas by testing it against a fixed set of paths,
 * then calling the matching color, eraser, pen-width, or exit handler. Three of the areas behave
 * differently. They look up a window titled spName, send it message 0x8011, and start a 500 ms
 * WinForms timer whose tick handler carries on the work. setStroke draws a stroke into a throwaway
 * DrawingVisual and hands back the same stroke.
 */
using System;
using System.IO;
using System.Management;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Ink;
using System.Windows.Controls;
using System.Drawing.Text;
using System.Drawing;
using iTextSharp.text.pdf;
using iTextSharp.text;
using PdfDocument = iTextSharp.text.Document;
using PdfImage = iTextSharp.text.Image;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Resources;
using System.Windows.Markup;
using System.Windows.Threading;
using Microsoft.Win32;
using Point = System.Windows.Point;
using Path = System.IO.Path;
using Application = System.Windows.Application;

namespace twoCanvas
{
    public partial class MainWindow
    {
        public void CheckArea2(int x, int y)
        {
            // IsVisible is called with a System.Drawing.Point, so the integer coordinates are
            // packed into that type here.
            System.Drawing.Point point = new System.Drawing.Point();
            point.X = x;
            point.Y = y;
            // The tests run in order, and each match returns at once. Where areas overlap, the
            // earlier test wins. A point outside every path does nothing.
            if (path21.IsVisible(point))
            {
                // Every handler in this method is called with a null sender and null arguments, so
                // they must not read either.
                ink2ColorRed_Click(null, null);
                return;
            }
            if (path22.IsVisible(point))
            {
                ink2ColorBlue_Click(null, null);
                return;
            }
            if (path23.IsVisible(point))
            {
                ink2ColorGreen_Click(null, null);
                return;
            }
            if (path24.IsVisible(point))
            {
                ink2Erase_Click(null, null);
                return;
            }
            if (path25.IsVisible(point))
            {
                ink2EraseAll_Click(null, null);
                return;
            }
            if (path28.IsVisible(point))
            {
                ink2ColorWhite_Click(null, null);
                return;
            }
            if (path29.IsVisible(point))
            {
                ink2ThinPen_Click(null, null);
                return;
            }
            if (path30.IsVisible(point))
            {
                ink2WidePen_Click(null, null);
                return;
            }
            if (path31.IsVisible(point))
            {
                ink2Wide2Pen_Click(null, null);
                return;
            }
            if (path6.IsVisible(point))
            {
                ink1Exit_Click(null, null);
                return;
            }
            if (path12.IsVisible(point))
            {
                // The message goes out only when a window with that exact title is found. The
                // timer below starts either way.
                IntPtr vPopUpWin = FindWindow(null, spName);
                if (vPopUpWin != IntPtr.Zero) SendMessage(vPopUpWin, 0x8011, 0, 0);
                // Setting Enabled to true already starts the timer, so Start repeats that. Every
                // 500 ms the timer calls poolingTimer3_Tick.
                poolingTimer3 = new System.Windows.Forms.Timer();
                poolingTimer3.Tick += new EventHandler(poolingTimer3_Tick);
                poolingTimer3.Interval = 500;
                poolingTimer3.Enabled = true;
                poolingTimer3.Start();
                return;
            }
            if (path7.IsVisible(point))
            {
                IntPtr vPopUpWin = FindWindow(null, spName);
                if (vPopUpWin != IntPtr.Zero) SendMessage(vPopUpWin, 0x8011, 0, 0);
                // Besides the message and timer, this area also attaches btn_ImgBackgroung's
                // PreviewMouseDown handler.
                btn_ImgBackgroung.PreviewMouseDown += new MouseButtonEventHandler(btn_ImgBackgroung_PreviewMouseDown);
                poolingTimer = new System.Windows.Forms.Timer();
                poolingTimer.Tick += new EventHandler(poolingTimer_Tick);
                poolingTimer.Interval = 500;
                poolingTimer.Enabled = true;
                poolingTimer.Start();
                return;
            }
            if (path32.IsVisible(point))
            {
                // The ink is saved first, before the window is notified and poolingTimer2 starts.
                btn_allInkSave_PreviewMouseDown(null, null);

                IntPtr vPopUpWin = FindWindow(null, spName);
                if (vPopUpWin != IntPtr.Zero) SendMessage(vPopUpWin, 0x8011, 0, 0);

                poolingTimer2 = new System.Windows.Forms.Timer();
                poolingTimer2.Tick += new EventHandler(poolingTimer2_Tick);
                poolingTimer2.Interval = 500;
                poolingTimer2.Enabled = true;
                poolingTimer2.Start();
                return;
            }

        }

        private Stroke setStroke(Stroke s)
        {
            // The drawing is made into a visual that is then dropped. The caller gets back the
            // same Stroke instance it passed in.
            DrawingVisual drawingVisual = new DrawingVisual();
            DrawingContext drawingContext = drawingVisual.RenderOpen();
            s.Draw(drawingContext);
            drawingContext.Close();
            return s;
        }
    }
}
