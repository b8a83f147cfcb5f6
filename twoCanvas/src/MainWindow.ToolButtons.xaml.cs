/*
 * Runs the tool buttons of a two-pen ink window. It routes toolbar clicks to the color and eraser
 * handlers for each pen, and switches the layout between one shared drawing surface and two
 * side-by-side surfaces. It also slides the two background images upward and records the screen
 * rectangles of the visible tool buttons. btn_inkChange_Click flips isInkTwo, then resets grid
 * columns, visibility, strokes and drawing attributes for the new layout; when leaving two-pen
 * mode it calls getToolButtonPos so the stored rectangles follow the buttons. Each rectangle is a
 * GraphicsPath that RenewPath replaces and AddToolButtonPath fills, in screen coordinates from
 * PointToScreen.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Image = System.Windows.Controls.Image;
using Size = System.Windows.Size;

namespace twoCanvas
{
    /// <summary>
    ///     MainWindow.xaml 的互動邏輯
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Both animations start from the current top of img_Ink1_background, so the second image
        /// also starts from the first image's position. Each ends at 10 minus its own canvas's
        /// ActualHeight, which leaves a 10-unit strip showing; for a 600-high canvas the target top
        /// is -590.
        /// </summary>
        private void SlideInkBackgroundsUp()
        {
            int showSpeed = 2; //showSpeed 值越低表示二個動畫同時播放越越慢
            int value = 500; //Duration 動畫的播放時間長度
            try
            {
                double Canv_top = InkCanvas.GetTop (img_Ink1_background);

                DoubleAnimation topAni1 = new DoubleAnimation ();
                topAni1.From = Canv_top;
                topAni1.To = 10 - ink1_Draw.ActualHeight;
                // A 500 ms duration played at SpeedRatio 2 finishes in about 250 ms.
                topAni1.Duration = new Duration (new TimeSpan (0, 0, 0, 0, value));
                topAni1.SpeedRatio = showSpeed;
                img_Ink1_background.BeginAnimation (InkCanvas.TopProperty, topAni1);

                DoubleAnimation topAni2 = new DoubleAnimation ();
                topAni2.From = Canv_top;
                topAni2.To = 10 - ink2_Draw.ActualHeight;
                topAni2.Duration = new Duration (new TimeSpan (0, 0, 0, 0, value));
                topAni2.SpeedRatio = showSpeed;
                img_Ink2_background.BeginAnimation (InkCanvas.TopProperty, topAni2);
            }
            catch (Exception ex)
            {
                // Any exception from the layout reads or the animation calls is shown as a message
                // box with its full text instead of propagating.
                System.Windows.MessageBox.Show (ex.ToString ());
            }
        }

        /// <summary>
        /// Chooses by the clicked button's Name: names with Tool1 go to the pen-1 handlers and
        /// names with Tool2 to the pen-2 handlers, and an unmatched name does nothing. The handlers
        /// are called with null sender and event arguments.
        /// </summary>
        private void btn_Tool_Click (object sender, RoutedEventArgs e)
        {
            // The cast throws InvalidCastException if this handler is attached to anything other
            // than a Button.
            System.Windows.Controls.Button currentbutton = (System.Windows.Controls.Button)sender;
            switch (currentbutton.Name)
            {
                case "btn_Tool1_RedPen":
                    ink1ColorRed_Click (null, null);
                    break;
                case "btn_Tool1_BluePen":
                    ink1ColorBlue_Click (null, null);
                    break;
                case "btn_Tool1_GreenPen":
                    ink1ColorGreen_Click (null, null);
                    break;
                case "btn_Tool1_WhitePen":
                    ink1ColorWhite_Click (null, null);
                    break;
                case "btn_Tool1_Eraser":
                    ink1Erase_Click (null, null);
                    break;

                case "btn_Tool2_RedPen":
                    ink2ColorRed_Click (null, null);
                    break;
                case "btn_Tool2_BluePen":
                    ink2ColorBlue_Click (null, null);
                    break;
                case "btn_Tool2_GreenPen":
                    ink2ColorGreen_Click (null, null);
                    break;
                case "btn_Tool2_WhitePen":
                    ink2ColorWhite_Click (null, null);
                    break;
                case "btn_Tool2_Eraser":
                    ink2Erase_Click (null, null);
                    break;
            }
        }

        private void btn_inkTool_Click (object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// With isInkTwo true, this collapses the two-column layout into one surface spanning both
        /// columns and hides canvases 2–5. With isInkTwo false, it splits ink1_Draw and ink2_Draw
        /// into columns 0 and 1. Both paths clear strokes and reset the pen images to the canvas
        /// origin, so nothing drawn in the old layout carries over.
        /// </summary>
        private void btn_inkChange_Click (object sender, System.Windows.RoutedEventArgs e)
        {
            if (isInkTwo)
            {
                Point point1 = ink1EraseAll.PointToScreen (new Point (0, 0));
                // The left margin is half the primary screen's pixel width, minus the eraser
                // button's screen X plus 38, minus 76. With a 1920-wide screen and point1.X = 400,
                // this gives 960 − 438 − 76 = 446.
                btn_ImgBackgroung_.Margin = new Thickness (Screen.PrimaryScreen.Bounds.Width / 2 - (point1.X + 35 + 3) - 76, 0, 0, 0);
                TwoPenGrid.ShowGridLines = false;
                isInkTwo = false;
                btn_ImgBackgroung_.Visibility = Visibility.Visible;
                btn_allInkSave_.Visibility = Visibility.Visible;
                btn_inkExit.Visibility = Visibility.Visible;
                // Moving ink2_Draw into column 0 with a span of 2 stacks it exactly over
                // ink1_Draw, and it is then hidden.
                Grid.SetColumn (ink2_Draw, 0);
                Grid.SetColumnSpan (ink1_Draw, 2);
                Grid.SetColumnSpan (ink1Wrap, 2);// 2筆工具箱功能
                Grid.SetColumnSpan (ink2_Draw, 2);
                Grid.SetColumnSpan (ink3_Draw, 2);
                Grid.SetColumnSpan (ink4_Draw, 2);
                Grid.SetColumnSpan (ink5_Draw, 2);
                ink2_Draw.Visibility = Visibility.Hidden;
                ink3_Draw.Visibility = Visibility.Hidden;
                ink4_Draw.Visibility = Visibility.Hidden;
                ink5_Draw.Visibility = Visibility.Hidden;
                ink2Wrap.Visibility = Visibility.Hidden;
                // All five canvases are cleared, not only the visible one, because hidden canvases
                // can still hold strokes from earlier use.
                ink1_Draw.Strokes.Clear ();
                ink2_Draw.Strokes.Clear ();
                ink3_Draw.Strokes.Clear ();
                ink4_Draw.Strokes.Clear ();
                ink5_Draw.Strokes.Clear ();
                // 把 Pen2 的座標設為相同位置
                InkCanvas.SetLeft (img_Ink1, 0);
                InkCanvas.SetTop (img_Ink1, 0);
                InkCanvas.SetLeft (img_Ink2, 0);
                InkCanvas.SetTop (img_Ink2, 0);
                InkCanvas.SetLeft (img_Ink1_Pen2, 0);
                InkCanvas.SetTop (img_Ink1_Pen2, 0);

                // Both pens go back to red before every canvas is put into Ink mode, so the single
                // surface always starts as a red pen.
                ink1ColorRed_Click (null, null);
                ink2ColorRed_Click (null, null);
                ink1_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink2_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink3_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink4_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink5_Draw.EditingMode = InkCanvasEditingMode.Ink;

                // In DebugMode, da2–da5 each get a distinct color so strokes from each canvas can
                // be told apart; otherwise they copy da1's color. Height and width always copy
                // da1, so all five surfaces share one pen size.
                if (DebugMode)
                {
                    da2.Color = System.Windows.Media.Color.FromArgb (255, 0, 0, 255);
                }
                else
                {
                    da2.Color = da1.Color;
                }
                da2.Height = da1.Height;
                da2.Width = da1.Width;
                if (DebugMode)
                {
                    da3.Color = System.Windows.Media.Color.FromArgb (255, 0, 255, 0);
                }
                else
                {
                    da3.Color = da1.Color;
                }
                da3.Height = da1.Height;
                da3.Width = da1.Width;
                if (DebugMode)
                {
                    da4.Color = System.Windows.Media.Color.FromArgb (255, 255, 255, 255);
                }
                else
                {
                    da4.Color = da1.Color;
                }
                da4.Height = da1.Height;
                da4.Width = da1.Width;
                if (DebugMode)
                {
                    da5.Color = System.Windows.Media.Color.FromArgb (255, 255, 255, 0);
                }
                else
                {
                    da5.Color = da1.Color;
                }
                da5.Height = da1.Height;
                da5.Width = da1.Width;
                // Both position refreshes read PointToScreen and ActualWidth/ActualHeight, which
                // reflect the most recent layout pass.
                get_newButtonPos ();
                getToolButtonPos ();
                VirtualDraw = false;
                VirtualDraw2 = false;
                VirtualDraw3 = false;
                VirtualDraw4 = false;
                VirtualDraw5 = false;
                // The drawing-area and control heights are stored truncated to int, for example
                // 712.8 becomes 712.
                DrawAreaHight = (int)ink1_Draw.ActualHeight;
                ControlHight = (int)ink1Wrap.ActualHeight;
                // The chained assignment hides both pen images with one Visibility value.
                img_Ink1.Visibility = img_Ink1_Pen2.Visibility = Visibility.Hidden;
            }
            else
            {
                // Only ink1_Draw, ink1Wrap and ink2_Draw get their columns and spans reset here.
                // ink3_Draw to ink5_Draw keep whatever span the single-surface branch gave them.
                TwoPenGrid.ShowGridLines = true;
                isInkTwo = true;
                btn_ImgBackgroung_.Visibility = Visibility.Collapsed;
                btn_allInkSave_.Visibility = Visibility.Collapsed;
                btn_inkExit.Visibility = Visibility.Collapsed;
                Grid.SetColumn (ink2_Draw, 1);
                Grid.SetColumnSpan (ink1_Draw, 1);
                Grid.SetColumnSpan (ink1Wrap, 1);
                Grid.SetColumnSpan (ink2_Draw, 1);
                ink2_Draw.Visibility = Visibility.Visible;
                ink2Wrap.Visibility = Visibility.Visible;
                ink1_Draw.Strokes.Clear ();
                ink2_Draw.Strokes.Clear ();
                GetinitialObjectPos ();
                // 把 Pen2 的座標設為相同位置
                InkCanvas.SetLeft (img_Ink1, 0);
                InkCanvas.SetTop (img_Ink1, 0);
                InkCanvas.SetLeft (img_Ink2, 0);
                InkCanvas.SetTop (img_Ink2, 0);
                InkCanvas.SetLeft (img_Ink1_Pen2, 0);
                InkCanvas.SetTop (img_Ink1_Pen2, 0);
                ink1_Draw.EditingMode = InkCanvasEditingMode.Ink;
                ink2_Draw.EditingMode = InkCanvasEditingMode.Ink;
                img_Ink1_Pen2.Visibility = Visibility.Hidden;

                // The pen-two adorner is removed only when its layer exists, so this is a no-op if
                // the layer was never created.
                if (adornerlayer_PenTwo != null)
                {
                    adornerlayer_PenTwo.Remove (adorner_PenTwo);
                }

                // Restores pen 2's previous tool from penModeNow2: 2 is red, 3 blue, 4 green and 5
                // white. Any other value, including 0 or an unset mode, selects the eraser.
                switch (penModeNow2)
                {
                    case 3:
                        ink2ColorBlue_Click (null, null);
                        break;
                    case 4:
                        ink2ColorGreen_Click (null, null);
                        break;
                    case 2:
                        ink2ColorRed_Click (null, null);
                        break;
                    case 5:
                        ink2ColorWhite_Click (null, null);
                        break;
                    default:
                        ink2Erase_Click (null, null);
                        break;
                }
                GetinitialObjectPos ();
                VirtualDraw = false;
                VirtualDraw2 = false;
                // The system cursor is hidden over ink1_Draw in two-pen mode.
                ink1_Draw.Cursor = System.Windows.Input.Cursors.None;
            }
            // Runs after either branch, so both drawing surfaces end with a dark green background
            // whichever layout was chosen.
            ink2_Draw.Background = ink1_Draw.Background = Brushes.DarkGreen;
        }

        /// <summary>
        /// Every rectangle uses btn_ink1Tool's width and height, so the other buttons are assumed
        /// to match its size. The tool button's own path is always rebuilt. Which other paths are
        /// rebuilt depends on modeChoice and modeNow; paths not rebuilt keep their previous
        /// rectangles.
        /// </summary>
        private void getToolButtonPos ()
        {
            double w = btn_ink1Tool.ActualWidth;
            double h = btn_ink1Tool.ActualHeight;

            // RenewPath must run before AddToolButtonPath, because AddPolygon appends and an old
            // path would keep its stale rectangle.
            theNewPath1 = RenewPath (theNewPath1);
            btn_ink1Tool_LeftTopPos = btn_ink1Tool.PointToScreen (new Point (0, 0));
            AddToolButtonPath (ref theNewPath1, ref btn_ink1Tool_LeftTopPos, w, h);

            // Some paths are shared between modes: path 7 is rebuilt for modes 1 and 3, path 9 for
            // modes 1 and 4, path 6 for modes 3 and 2, and path 8 for modes 4 and 2. Changing a
            // button's path number affects every mode that lists it.
            if (modeChoice)
            {
                // Mode 1 refreshes the pen-color button, the TwoZero and TwoTwo buttons, and the
                // whole color palette.
                if (modeNow == 1)
                {
                    theNewPath5 = RenewPath (theNewPath5);
                    btn_PenColor_Function_LeftTopPos = btn_PenColor_Function.PointToScreen (new Point (0, 0));
                    AddToolButtonPath (ref theNewPath5, ref btn_PenColor_Function_LeftTopPos, w, h);

                    theNewPath7 = RenewPath (theNewPath7);
                    btn_TwoZero_Function_LeftTopPos = btn_TwoZero_Function.PointToScreen (new Point (0, 0));
                    AddToolButtonPath (ref theNewPath7, ref btn_TwoZero_Function_LeftTopPos, w, h);

                    theNewPath9 = RenewPath (theNewPath9);
                    btn_TwoTwo_Function_LeftTopPos = btn_TwoTwo_Function.PointToScreen (new Point (0, 0));
                    AddToolButtonPath (ref theNewPath9, ref btn_TwoTwo_Function_LeftTopPos, w, h);

                    theNewPath10 = RenewPath (theNewPath10);
                    btn_Color2_Function_LeftTopPos = btn_Color2_Function.PointToScreen (new Point (0, 0));
                    AddToolButtonPath (ref theNewPath10, ref btn_Color2_Function_LeftTopPos, w, h);

                    theNewPath11 = RenewPath (theNewPath11);
                    btn_Color3_Function_LeftTopPos = btn_Color3_Function.PointToScreen (new Point (0, 0));
                    AddToolButtonPath (ref theNewPath11, ref btn_Color3_Function_LeftTopPos, w, h);

                    theNewPath12 = RenewPath (theNewPath12);
                    btn_Color4_Function_LeftTopPos = btn_Color4_Function.PointToScreen (new Point (0, 0));
                    AddToolButtonPath (ref theNewPath12, ref btn_Color4_Function_LeftTopPos, w, h);

                    theNewPath13 = RenewPath (theNewPath13);
                    btn_Color5_Function_LeftTopPos = btn_Color5_Function.PointToScreen (new Point (0, 0));
                    AddToolButtonPath (ref theNewPath13, ref btn_Color5_Function_LeftTopPos, w, h);

                    theNewPath14 = RenewPath (theNewPath14);
                    btn_Color6_Function_LeftTopPos = btn_Color6_Function.PointToScreen (new Point (0, 0));
                    AddToolButtonPath (ref theNewPath14, ref btn_Color6_Function_LeftTopPos, w, h);

                    theNewPath15 = RenewPath (theNewPath15);
                    btn_Color8_Function_LeftTopPos = btn_Color8_Function.PointToScreen (new Point (0, 0));
                    AddToolButtonPath (ref theNewPath15, ref btn_Color8_Function_LeftTopPos, w, h);

                    theNewPath16 = RenewPath (theNewPath16);
                    btn_Color9_Function_LeftTopPos = btn_Color9_Function.PointToScreen (new Point (0, 0));
                    AddToolButtonPath (ref theNewPath16, ref btn_Color9_Function_LeftTopPos, w, h);

                    theNewPath17 = RenewPath (theNewPath17);
                    btn_Color10_Function_LeftTopPos = btn_Color10_Function.PointToScreen (new Point (0, 0));
                    AddToolButtonPath (ref theNewPath17, ref btn_Color10_Function_LeftTopPos, w, h);

                    theNewPath18 = RenewPath (theNewPath18);
                    btn_Color11_Function_LeftTopPos = btn_Color11_Function.PointToScreen (new Point (0, 0));
                    AddToolButtonPath (ref theNewPath18, ref btn_Color11_Function_LeftTopPos, w, h);

                    theNewPath19 = RenewPath (theNewPath19);
                    btn_Color12_Function_LeftTopPos = btn_Color12_Function.PointToScreen (new Point (0, 0));
                    AddToolButtonPath (ref theNewPath19, ref btn_Color12_Function_LeftTopPos, w, h);

                    theNewPath20 = RenewPath (theNewPath20);
                    btn_Color14_Function_LeftTopPos = btn_Color14_Function.PointToScreen (new Point (0, 0));
                    AddToolButtonPath (ref theNewPath20, ref btn_Color14_Function_LeftTopPos, w, h);

                    theNewPath21 = RenewPath (theNewPath21);
                    btn_Color15_Function_LeftTopPos = btn_Color15_Function.PointToScreen (new Point (0, 0));
                    AddToolButtonPath (ref theNewPath21, ref btn_Color15_Function_LeftTopPos, w, h);

                    theNewPath22 = RenewPath (theNewPath22);
                    btn_Color16_Function_LeftTopPos = btn_Color16_Function.PointToScreen (new Point (0, 0));
                    AddToolButtonPath (ref theNewPath22, ref btn_Color16_Function_LeftTopPos, w, h);

                    theNewPath23 = RenewPath (theNewPath23);
                    btn_Color17_Function_LeftTopPos = btn_Color17_Function.PointToScreen (new Point (0, 0));
                    AddToolButtonPath (ref theNewPath23, ref btn_Color17_Function_LeftTopPos, w, h);

                    theNewPath24 = RenewPath (theNewPath24);
                    btn_Color18_Function_LeftTopPos = btn_Color18_Function.PointToScreen (new Point (0, 0));
                    AddToolButtonPath (ref theNewPath24, ref btn_Color18_Function_LeftTopPos, w, h);
                }
                else if (modeNow == 3)
                {
                    theNewPath2 = RenewPath (theNewPath2);
                    btn_Eraser_Function_LeftTopPos = btn_Eraser_Function.PointToScreen (new Point (0, 0));
                    AddToolButtonPath (ref theNewPath2, ref btn_Eraser_Function_LeftTopPos, w, h);

                    theNewPath6 = RenewPath (theNewPath6);
                    btn_ZeroZero_Function_LeftTopPos = btn_ZeroZero_Function.PointToScreen (new Point (0, 0));
                    AddToolButtonPath (ref theNewPath6, ref btn_ZeroZero_Function_LeftTopPos, w, h);

                    theNewPath7 = RenewPath (theNewPath7);
                    btn_TwoZero_Function_LeftTopPos = btn_TwoZero_Function.PointToScreen (new Point (0, 0));
                    AddToolButtonPath (ref theNewPath7, ref btn_TwoZero_Function_LeftTopPos, w, h);
                }
                else if (modeNow == 4)
                {
                    theNewPath4 = RenewPath (theNewPath4);
                    btn_Function_LeftTopPos = btn_Function.PointToScreen (new Point (0, 0));
                    AddToolButtonPath (ref theNewPath4, ref btn_Function_LeftTopPos, w, h);

                    theNewPath8 = RenewPath (theNewPath8);
                    btn_ZeroTwo_Function_LeftTopPos = btn_ZeroTwo_Function.PointToScreen (new Point (0, 0));
                    AddToolButtonPath (ref theNewPath8, ref btn_ZeroTwo_Function_LeftTopPos, w, h);

                    theNewPath9 = RenewPath (theNewPath9);
                    btn_TwoTwo_Function_LeftTopPos = btn_TwoTwo_Function.PointToScreen (new Point (0, 0));
                    AddToolButtonPath (ref theNewPath9, ref btn_TwoTwo_Function_LeftTopPos, w, h);
                }
                else if (modeNow == 2)
                {
                    theNewPath3 = RenewPath (theNewPath3);
                    btn_PenWidth_Function_LeftTopPos = btn_PenWidth_Function.PointToScreen (new Point (0, 0));
                    AddToolButtonPath (ref theNewPath3, ref btn_PenWidth_Function_LeftTopPos, w, h);

                    theNewPath6 = RenewPath (theNewPath6);
                    btn_ZeroZero_Function_LeftTopPos = btn_ZeroZero_Function.PointToScreen (new Point (0, 0));
                    AddToolButtonPath (ref theNewPath6, ref btn_ZeroZero_Function_LeftTopPos, w, h);

                    theNewPath8 = RenewPath (theNewPath8);
                    btn_ZeroTwo_Function_LeftTopPos = btn_ZeroTwo_Function.PointToScreen (new Point (0, 0));
                    AddToolButtonPath (ref theNewPath8, ref btn_ZeroTwo_Function_LeftTopPos, w, h);
                }
            }
            else
            {
                // These four paths are rebuilt only when all four wrap panels are visible; if any
                // one is hidden, none of them change.
                if (wrap_erase.Visibility == Visibility.Visible && wrap_function.Visibility == Visibility.Visible && wrap_pencolor.Visibility == Visibility.Visible && wrap_penwidth.Visibility == Visibility.Visible)
                {
                    theNewPath5 = RenewPath (theNewPath5);
                    btn_PenColor_Function_LeftTopPos = btn_PenColor_Function.PointToScreen (new Point (0, 0));
                    AddToolButtonPath (ref theNewPath5, ref btn_PenColor_Function_LeftTopPos, w, h);

                    theNewPath3 = RenewPath (theNewPath3);
                    btn_PenWidth_Function_LeftTopPos = btn_PenWidth_Function.PointToScreen (new Point (0, 0));
                    AddToolButtonPath (ref theNewPath3, ref btn_PenWidth_Function_LeftTopPos, w, h);

                    theNewPath2 = RenewPath (theNewPath2);
                    btn_Eraser_Function_LeftTopPos = btn_Eraser_Function.PointToScreen (new Point (0, 0));
                    AddToolButtonPath (ref theNewPath2, ref btn_Eraser_Function_LeftTopPos, w, h);

                    theNewPath4 = RenewPath (theNewPath4);
                    btn_Function_LeftTopPos = btn_Function.PointToScreen (new Point (0, 0));
                    AddToolButtonPath (ref theNewPath4, ref btn_Function_LeftTopPos, w, h);
                }
            }
        }

        /// <summary>
        /// Appends one rectangle as a four-point polygon, in the order top-left, top-right,
        /// bottom-right, bottom-left. The origin and the size are each truncated to int before
        /// adding. For p = (100.7, 50.2), width 40.9 and height 30, the corners are (100,50),
        /// (140,50), (140,80) and (100,80).
        /// </summary>
        private void AddToolButtonPath (ref System.Drawing.Drawing2D.GraphicsPath path, ref Point p, double offset_X, double offset_Y)
        {
            System.Drawing.Point[] point = new System.Drawing.Point[4];
            point[0].X = (int)p.X;
            point[0].Y = (int)p.Y;
            point[1].X = (int)p.X + (int)offset_X;
            point[1].Y = (int)p.Y;
            point[2].X = (int)p.X + (int)offset_X;
            point[2].Y = (int)p.Y + (int)offset_Y;
            point[3].X = (int)p.X;
            point[3].Y = (int)p.Y + (int)offset_Y;
            path.AddPolygon (point);
        }

        /// <summary>
        /// Disposes the old GDI+ path to release its native resources and returns a new empty one.
        /// Passing null, as on first use, just returns a new path.
        /// </summary>
        private static System.Drawing.Drawing2D.GraphicsPath RenewPath (System.Drawing.Drawing2D.GraphicsPath old)
        {
            if (old != null)
                old.Dispose ();
            return new System.Drawing.Drawing2D.GraphicsPath ();
        }
    }
}
