/*
 * Lets several styluses ink on inkCanv_draw at once, turns canvas edits into undo items on
 * _cmdStack, starts the Curtain tool, and handles the horizontal toolbar's buttons.
 * Window1_StylusDown gives each stylus the first free slot out of five. The first slot is left to
 * the InkCanvas's own inking, while Window1_StylusMove draws slots 2 to 5 as two-point segment
 * strokes. Window1_StylusUp swaps a slot's segments for one merged stroke. Strokes_StrokesChanged
 * reads the slot flags, the srcBuffer lists and idTouchCount to decide which canvas changes become
 * undo items. It saves each event in eBuffer, which Window1_StylusUp replays when the first stylus
 * lifts while others are still down.
 */
using System.Net.Sockets; 
using System.IO; 
using System.Collections.Generic; 
using System.Windows; 
using System.Windows.Controls; 
using System.Windows.Ink; 
using System.Windows.Media; 
using System.Windows.Input; 
using System.Windows.Media.Effects; 
using System.Windows.Threading; 
using System.Windows.Media.Media3D; 
using System.Management; 
using System.Xml.Linq;

using System.Threading;

namespace LightPenIII
{
    public partial class InkPadWindow : Window
    {
        /// <summary>
        /// Runs while a selection is dragged or resized: it hides the rotate adorner, keeps the
        /// selection from passing the canvas's top or left edge, and queues an undo item for the
        /// move.
        /// </summary>
        private void InkCanvas_SelectionMovingOrResizing(object sender, InkCanvasSelectionEditingEventArgs e)
        {
            if (adornerLayer != null)
            {
                adornerLayer.Remove(adorner);  //选择图形时移去旋转图标  
            }
            Rect newRect = e.NewRectangle;
            Rect oldRect = e.OldRectangle;
            // Only the position is clamped and the size is kept, so the selection is shifted back
            // rather than shrunk. For example, a new rectangle at Left -15, Top 40, 100 wide gives
            // Left 0, Top 40, still 100 wide.
            if (newRect.Top < 0 || newRect.Left < 0)
            {
                Rect newValidRect = new Rect(newRect.Left < 0 ? 0 : newRect.Left,
                                            newRect.Top < 0 ? 0 : newRect.Top,
                                            newRect.Width, newRect.Height);
                e.NewRectangle = newValidRect;
            }
            // Built from e.NewRectangle after the clamp, so undo and redo use the position the
            // selection really ends up at, not the one the user dragged to.
            CommandItem item = new SelectionMovedOrResizedCI(_cmdStack, inkCanv_draw.GetSelectedStrokes(), e.NewRectangle, oldRect, _editingOperationCount);
            _cmdStack.Enqueue(item);
        }

        /// <summary>
        /// Renders the stroke into a DrawingVisual that exists only inside this method, then
        /// returns the same Stroke object it was given. Callers can therefore assign the result
        /// back to their variable and keep the same reference.
        /// </summary>
        private Stroke setStroke(Stroke s)
        {
            DrawingVisual drawingVisual = new DrawingVisual();
            DrawingContext drawingContext = drawingVisual.RenderOpen();
            s.Draw(drawingContext);
            drawingContext.Close();

            return s;

        }

        /// <summary>
        /// Stores the stylus device id in the first slot whose id is 0, which marks the slot as
        /// free. A sixth stylus, arriving while all five slots are taken, gets no slot. The slot is
        /// claimed in any editing mode, but the in-use flag, idTouchCount and the start point are
        /// set only in Ink mode.
        /// </summary>
        private void Window1_StylusDown(object sender, StylusDownEventArgs e)
        {
            Point currentPoint = e.GetPosition(this);
            // The first stylus records no points here. Window1_StylusMove ignores it, so its
            // stroke comes from the InkCanvas itself.
            if (Touch1ID == 0)//如果第一支触控笔处于UP状态
            {
                Touch1ID = e.StylusDevice.Id;
                if (inkCanv_draw.EditingMode == InkCanvasEditingMode.Ink)
                {
                    isT1Use = true;
                    idTouchCount++;
                    return;
                }
            }
            else if (Touch2ID == 0)
            {
                Touch2ID = e.StylusDevice.Id;
                if (inkCanv_draw.EditingMode == InkCanvasEditingMode.Ink)
                {
                    // The down point goes into eP2, which holds the start of the next segment, and
                    // into ePBuffer2, which collects every point for the merged stroke drawn on
                    // lift.
                    eP2.Add(currentPoint);
                    ePBuffer2.Add(currentPoint);
                    isT2Use = true;
                    idTouchCount++;
                    return;
                }
            }
            else if (Touch3ID == 0)
            {
                Touch3ID = e.StylusDevice.Id;
                if (inkCanv_draw.EditingMode == InkCanvasEditingMode.Ink)
                {
                    eP3.Add(currentPoint);
                    ePBuffer3.Add(currentPoint);
                    isT3Use = true;
                    idTouchCount++;
                    return;
                }
            }
            else if (Touch4ID == 0)
            {
                Touch4ID = e.StylusDevice.Id;
                if (inkCanv_draw.EditingMode == InkCanvasEditingMode.Ink)
                {
                    eP4.Add(currentPoint);
                    ePBuffer4.Add(currentPoint);
                    isT4Use = true;
                    idTouchCount++;
                    return;
                }
            }
            else if (Touch5ID == 0)
            {
                Touch5ID = e.StylusDevice.Id;
                if (inkCanv_draw.EditingMode == InkCanvasEditingMode.Ink)
                {
                    eP5.Add(currentPoint);
                    ePBuffer5.Add(currentPoint);
                    isT5Use = true;
                    idTouchCount++;
                }
            }
        }

        /// <summary>
        /// Draws the path of slots 2 to 5 as it moves by adding a short stroke between the previous
        /// point and the current one. The first slot returns at once because the InkCanvas draws
        /// that stroke.
        /// </summary>
        private void Window1_StylusMove(object sender, StylusEventArgs e)
        {
            Point currentPoint = e.GetPosition(this);
            if (Touch1ID == e.StylusDevice.Id)
            {
                return;
            }
            if (Touch2ID == e.StylusDevice.Id)
            {

                if (inkCanv_draw.EditingMode == InkCanvasEditingMode.Ink)
                {
                    // eP2 holds at most the last point, so after this Add it has two points and
                    // one segment is drawn. Trace: down at A gives eP2=[A] and ePBuffer2=[A]. A
                    // move to B draws A-B, leaving ePBuffer2=[A,A,B] and eP2=[B]. A move to C
                    // draws B-C, leaving ePBuffer2=[A,A,B,B,C] and eP2=[C].
                    eP2.Add(currentPoint);
                    if (eP2.Count > 1)
                    {
                        StylusPointCollection stylusPoints = new StylusPointCollection(eP2);
                        Stroke s = new Stroke(stylusPoints);
                        s = setStroke(s);
                        // Each segment gets its own copy of the default attributes. The pen
                        // handlers below change DefaultDrawingAttributes in place, and without the
                        // copy that would restyle segments already drawn.
                        s.DrawingAttributes = inkCanv_draw.DefaultDrawingAttributes.Clone();
                        inkCanv_draw.Strokes.Add(s);
                        // srcBuffer2 keeps every segment stroke so that Window1_StylusUp can
                        // remove them all in one call. While it is non-empty, it also feeds the
                        // undo test in Strokes_StrokesChanged.
                        srcBuffer2.Add(s);
                        ePBuffer2.Add(eP2[0]);
                        ePBuffer2.Add(eP2[1]);
                        // Removing the older point leaves the current point as the start of the
                        // next segment, so the segments join end to end.
                        eP2.RemoveAt(0);
                    }
                }
            }
            else if (Touch3ID == e.StylusDevice.Id)
            {
                if (inkCanv_draw.EditingMode == InkCanvasEditingMode.Ink)
                {
                    eP3.Add(currentPoint);
                    if (eP3.Count > 1)
                    {
                        StylusPointCollection stylusPoints = new StylusPointCollection(eP3);
                        Stroke s = new Stroke(stylusPoints);
                        s = setStroke(s);
                        s.DrawingAttributes = inkCanv_draw.DefaultDrawingAttributes.Clone();
                        inkCanv_draw.Strokes.Add(s);
                        srcBuffer3.Add(s);
                        ePBuffer3.Add(eP3[0]);
                        ePBuffer3.Add(eP3[1]);
                        eP3.RemoveAt(0);
                    }
                }
            }
            else if (Touch4ID == e.StylusDevice.Id)
            {
                if (inkCanv_draw.EditingMode == InkCanvasEditingMode.Ink)
                {
                    eP4.Add(currentPoint);
                    if (eP4.Count > 1)
                    {
                        StylusPointCollection stylusPoints = new StylusPointCollection(eP4);
                        Stroke s = new Stroke(stylusPoints);
                        s = setStroke(s);
                        s.DrawingAttributes = inkCanv_draw.DefaultDrawingAttributes.Clone();
                        inkCanv_draw.Strokes.Add(s);
                        srcBuffer4.Add(s);
                        ePBuffer4.Add(eP4[0]);
                        ePBuffer4.Add(eP4[1]);
                        eP4.RemoveAt(0);
                    }
                }
            }
            else if (Touch5ID == e.StylusDevice.Id)
            {
                if (inkCanv_draw.EditingMode == InkCanvasEditingMode.Ink)
                {
                    eP5.Add(currentPoint);
                    if (eP5.Count > 1)
                    {
                        StylusPointCollection stylusPoints = new StylusPointCollection(eP5);
                        Stroke s = new Stroke(stylusPoints);
                        s = setStroke(s);
                        s.DrawingAttributes = inkCanv_draw.DefaultDrawingAttributes.Clone();
                        inkCanv_draw.Strokes.Add(s);
                        srcBuffer5.Add(s);
                        ePBuffer5.Add(eP5[0]);
                        ePBuffer5.Add(eP5[1]);
                        eP5.RemoveAt(0);
                    }
                }
            }
        }

        /// <summary>
        /// Frees the lifted stylus's slot by setting its id back to 0. In Ink mode it also clears
        /// the slot's flag and lowers idTouchCount. For slots 2 to 5 it replaces the segment
        /// strokes with one merged stroke.
        /// </summary>
        private void Window1_StylusUp(object sender, StylusEventArgs e)
        {
            if (e.StylusDevice.Id == Touch1ID)
            {
                Touch1ID = 0;
                if (inkCanv_draw.EditingMode == InkCanvasEditingMode.Ink)
                {
                    isT1Use = false;
                    idTouchCount--;
                    // While other styluses are still down, Strokes_StrokesChanged records nothing
                    // for the first stylus's changes. Here the last change it saw, kept in
                    // eBuffer, is turned into an undo item.
                    if (isT2Use || isT3Use || isT4Use || isT5Use)
                    {
                        StrokeCollection added = new System.Windows.Ink.StrokeCollection(eBuffer.Added);
                        StrokeCollection removed = new System.Windows.Ink.StrokeCollection(eBuffer.Removed);
                        CommandItem item = new StrokesAddedOrRemovedCI(_cmdStack, inkCanv_draw.EditingMode, added, removed, _editingOperationCount);
                        _cmdStack.Enqueue(item);
                    }
                    return;
                }
            }
            else if (e.StylusDevice.Id == Touch2ID)
            {
                Touch2ID = 0;
                if (inkCanv_draw.EditingMode == InkCanvasEditingMode.Ink)
                {
                    // The segments are removed while isT2Use is still true, so
                    // Strokes_StrokesChanged records no undo item for this removal.
                    inkCanv_draw.Strokes.Remove(srcBuffer2);
                    // The merged stroke is built from ePBuffer2. It holds the down point and both
                    // ends of every segment, so a tap with no moves gives a stroke of one point.
                    StylusPointCollection stylusPoints = new StylusPointCollection(ePBuffer2);
                    Stroke s = new Stroke(stylusPoints);
                    s = setStroke(s);
                    s.DrawingAttributes = inkCanv_draw.DefaultDrawingAttributes.Clone();
                    // The order here matters. isT2Use must be false before the Add below, and
                    // srcBuffer2 must stay filled until after it, so that Strokes_StrokesChanged
                    // records exactly this merged stroke as the undo item. Moving the Clear calls
                    // earlier would drop that item.
                    isT2Use = false;
                    inkCanv_draw.Strokes.Add(s);
                    eP2.Clear();
                    ePBuffer2.Clear();
                    // Clearing the buffers after the Add also stops later canvas changes from
                    // matching the slot-2 branch of Strokes_StrokesChanged.
                    srcBuffer2.Clear();
                    idTouchCount--;
                    return;
                }
            }
            else if (e.StylusDevice.Id == Touch3ID)
            {
                Touch3ID = 0;
                if (inkCanv_draw.EditingMode == InkCanvasEditingMode.Ink)
                {
                    inkCanv_draw.Strokes.Remove(srcBuffer3);
                    StylusPointCollection stylusPoints = new StylusPointCollection(ePBuffer3);
                    Stroke s = new Stroke(stylusPoints);
                    s = setStroke(s);
                    s.DrawingAttributes = inkCanv_draw.DefaultDrawingAttributes.Clone();
                    isT3Use = false;
                    inkCanv_draw.Strokes.Add(s);
                    eP3.Clear();
                    ePBuffer3.Clear();
                    srcBuffer3.Clear();
                    idTouchCount--;
                    return;
                }
            }
            else if (e.StylusDevice.Id == Touch4ID)
            {
                Touch4ID = 0;
                if (inkCanv_draw.EditingMode == InkCanvasEditingMode.Ink)
                {
                    inkCanv_draw.Strokes.Remove(srcBuffer4);
                    StylusPointCollection stylusPoints = new StylusPointCollection(ePBuffer4);
                    Stroke s = new Stroke(stylusPoints);
                    s = setStroke(s);
                    s.DrawingAttributes = inkCanv_draw.DefaultDrawingAttributes.Clone();
                    isT4Use = false;
                    inkCanv_draw.Strokes.Add(s);
                    eP4.Clear();
                    ePBuffer4.Clear();
                    srcBuffer4.Clear();
                    idTouchCount--;
                    return;
                }
            }
            else if (e.StylusDevice.Id == Touch5ID)
            {
                Touch5ID = 0;
                if (inkCanv_draw.EditingMode == InkCanvasEditingMode.Ink)
                {
                    inkCanv_draw.Strokes.Remove(srcBuffer5);
                    StylusPointCollection stylusPoints = new StylusPointCollection(ePBuffer5);
                    Stroke s = new Stroke(stylusPoints);
                    s = setStroke(s);
                    s.DrawingAttributes = inkCanv_draw.DefaultDrawingAttributes.Clone();
                    isT5Use = false;
                    inkCanv_draw.Strokes.Add(s);
                    eP5.Clear();
                    ePBuffer5.Clear();
                    srcBuffer5.Clear();
                    idTouchCount--;
                }
            }
        }

        /// <summary>
        /// Decides whether a change to the stroke collection becomes an undo item. Segment strokes
        /// and their removal are not recorded while their stylus is down. The merged stroke is
        /// recorded. Ordinary changes are recorded when no tracked stylus is down or when only the
        /// first stylus is. Every other change is skipped.
        /// </summary>
        private void Strokes_StrokesChanged(object sender, StrokeCollectionChangedEventArgs e)
        {
            if (adornerLayer != null)
            {
                adornerLayer.Remove(adorner);  //选择图形时移去旋转图标  
            }
            // This is true only during Window1_StylusUp for slot 2, between isT2Use being cleared
            // and srcBuffer2 being emptied. That is, while the merged stroke is being added.
            if (!isT2Use && srcBuffer2.Count > 0)
            {
                StrokeCollection added = new System.Windows.Ink.StrokeCollection(e.Added);
                StrokeCollection removed = new System.Windows.Ink.StrokeCollection(e.Removed);
                CommandItem item = new StrokesAddedOrRemovedCI(_cmdStack, inkCanv_draw.EditingMode, added, removed, _editingOperationCount);
                _cmdStack.Enqueue(item);
            }
            else if (!isT3Use && srcBuffer3.Count > 0)
            {
                StrokeCollection added = new System.Windows.Ink.StrokeCollection(e.Added);
                StrokeCollection removed = new System.Windows.Ink.StrokeCollection(e.Removed);
                CommandItem item = new StrokesAddedOrRemovedCI(_cmdStack, inkCanv_draw.EditingMode, added, removed, _editingOperationCount);
                _cmdStack.Enqueue(item);
            }
            else if (!isT4Use && srcBuffer4.Count > 0)
            {
                StrokeCollection added = new System.Windows.Ink.StrokeCollection(e.Added);
                StrokeCollection removed = new System.Windows.Ink.StrokeCollection(e.Removed);
                CommandItem item = new StrokesAddedOrRemovedCI(_cmdStack, inkCanv_draw.EditingMode, added, removed, _editingOperationCount);
                _cmdStack.Enqueue(item);
            }
            else if (!isT5Use && srcBuffer5.Count > 0)
            {
                StrokeCollection added = new System.Windows.Ink.StrokeCollection(e.Added);
                StrokeCollection removed = new System.Windows.Ink.StrokeCollection(e.Removed);
                CommandItem item = new StrokesAddedOrRemovedCI(_cmdStack, inkCanv_draw.EditingMode, added, removed, _editingOperationCount);
                _cmdStack.Enqueue(item);
            }
            else if (idTouchCount == 0)
            {
                StrokeCollection added = new System.Windows.Ink.StrokeCollection(e.Added);
                StrokeCollection removed = new System.Windows.Ink.StrokeCollection(e.Removed);
                CommandItem item = new StrokesAddedOrRemovedCI(_cmdStack, inkCanv_draw.EditingMode, added, removed, _editingOperationCount);
                _cmdStack.Enqueue(item);
            }
            else if (isT1Use && idTouchCount == 1)
            {
                StrokeCollection added = new System.Windows.Ink.StrokeCollection(e.Added);
                StrokeCollection removed = new System.Windows.Ink.StrokeCollection(e.Removed);
                CommandItem item = new StrokesAddedOrRemovedCI(_cmdStack, inkCanv_draw.EditingMode, added, removed, _editingOperationCount);
                _cmdStack.Enqueue(item);
            }
            // The arguments are saved every time, even when no undo item was made, so that
            // Window1_StylusUp can record the first stylus's stroke later.
            eBuffer = e;
        }

        /// <summary>
        /// Starts Curtain.exe from the application's startup folder, if it exists there. Before
        /// starting it, the handler disables the spotlight, curtain, erase and whiteboard buttons
        /// on both toolbars. If the file is missing, nothing changes.
        /// </summary>
        private void btn_Curtain_Click(object sender, RoutedEventArgs e)
        {
            GetOsInfo info = new GetOsInfo();
            if (File.Exists(System.Windows.Forms.Application.StartupPath + "\\Curtain.exe"))
            {
                btn_Spotlight.IsEnabled = false;
                btn_Curtain.IsEnabled = false;
                btn_SpotlightHor.IsEnabled = false;
                btn_CurtainHor.IsEnabled = false;
                btn_Send_Erase.IsEnabled = false;
                btn_Send_EraseHor.IsEnabled = false;
                btn_Send_DisWB.IsEnabled = false;
                btn_Send_DisWB.IsEnabled = false;
                // Blocks the calling thread for 200 ms before launching on every OS except the one
                // getOSLegacy reports as "XP".
                if (info.getOSLegacy() != "XP")
                {
                    Thread.Sleep(200);
                }
                System.Diagnostics.ProcessStartInfo info1 = new System.Diagnostics.ProcessStartInfo(System.Windows.Forms.Application.StartupPath + "\\Curtain.exe");
                info1.CreateNoWindow = false;
                info1.UseShellExecute = true;

                System.Diagnostics.Process proc = System.Diagnostics.Process.Start(info1);
                // A zero timeout only checks whether the process has exited and returns at once.
                // Close releases the Process object's resources and does not end Curtain.exe.
                proc.WaitForExit(0);
                proc.Close();
            }
        }

        #region AutoHide
        /// <summary>
        /// The horizontal toolbar's handlers below mostly forward to the matching vertical handlers
        /// or repeat their logic, and they keep both toolbars' icons in step.
        /// </summary>
        private void btn_MouseHor_Click(object sender, RoutedEventArgs e)
        {
            btn_Mouse_Click(sender, e);
        }

        /// <summary>
        /// Switches to a red, round-tipped pen. The pen's width is restored from
        /// InkCanvasStatus.CurrentPenWidth, which the marker handler saves before it changes the
        /// width.
        /// </summary>
        private void btn_PenRedHor_Click(object sender, RoutedEventArgs e)
        {
            CurrentMode = 2;

            if (adornerLayer != null)
            {
                adornerLayer.Remove(adorner);  //选择图形时移去旋转图标  
            }

            InkCanvasStatus.CurrentPenColor = EditingModeId.RedPen.ToString();
            InkCanvasStatus.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
            inkCanv_draw.DefaultDrawingAttributes.Width = inkCanv_draw.DefaultDrawingAttributes.Height = InkCanvasStatus.CurrentPenWidth;
            inkCanv_draw.DefaultDrawingAttributes.StylusTip = System.Windows.Ink.StylusTip.Ellipse;
            inkCanv_draw.DefaultDrawingAttributes.Color = currColor = System.Windows.Media.Color.FromRgb(255, 0, 0);
            
            // Leaving shape-drawing mode resets all shape state, so a half-drawn shape is dropped
            // and the pen starts fresh.
            if (ShapeFlag != 0)
            {
                ShapeFlag = 0;
                ShapeStyle = null;
                isDrawing = false;
                ClickCount = 0;
                DropShape = false;
                InkCanvasStatus.EditingMode = InkCanvasEditingMode.Ink;
                btn_PenRedHor.IsChecked = true;
            }
            inkCanv_draw.IsEnabled = true;
            borderImage.Opacity = 0.01;
            btn_PenWidth_IconHor.Background = new SolidColorBrush(inkCanv_draw.DefaultDrawingAttributes.Color);
            btn_PenWidth_Icon.Background = new SolidColorBrush(inkCanv_draw.DefaultDrawingAttributes.Color);
            // The width label is padded to two characters, so a width of 5 shows "05" and a width
            // of 12 shows "12".
            if (InkCanvasStatus.CurrentPenWidth < 10)
            {
                btn_PenWidth_text.Text = "0" + InkCanvasStatus.CurrentPenWidth.ToString();
                btn_PenWidth_textHor.Text = "0" + InkCanvasStatus.CurrentPenWidth.ToString();
            }
            else
            {
                btn_PenWidth_text.Text = InkCanvasStatus.CurrentPenWidth.ToString();
                btn_PenWidth_textHor.Text = InkCanvasStatus.CurrentPenWidth.ToString();
            }

            UpdateInkCanvas();
            HiddenPopTool();
        }

        /// <summary>
        /// Same steps as the red pen, with mode 3 and pure green.
        /// </summary>
        private void btn_PenGreenHor_Click(object sender, RoutedEventArgs e)
        {
            CurrentMode = 3;
            if (adornerLayer != null)
            {
                adornerLayer.Remove(adorner);  //选择图形时移去旋转图标  
            }

            InkCanvasStatus.CurrentPenColor = EditingModeId.GreenPen.ToString();
            InkCanvasStatus.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
            inkCanv_draw.DefaultDrawingAttributes.Width = inkCanv_draw.DefaultDrawingAttributes.Height = InkCanvasStatus.CurrentPenWidth;
            inkCanv_draw.DefaultDrawingAttributes.StylusTip = System.Windows.Ink.StylusTip.Ellipse;
            inkCanv_draw.DefaultDrawingAttributes.Color = currColor = System.Windows.Media.Color.FromRgb(0, 255, 0);
            if (ShapeFlag != 0)
            {
                ShapeFlag = 0;
                ShapeStyle = null;
                isDrawing = false;
                ClickCount = 0;
                DropShape = false;
                InkCanvasStatus.EditingMode = InkCanvasEditingMode.Ink;
                btn_PenGreenHor.IsChecked = true;
            }
            inkCanv_draw.IsEnabled = true;
            borderImage.Opacity = 0.01;
            btn_PenWidth_IconHor.Background = new SolidColorBrush(inkCanv_draw.DefaultDrawingAttributes.Color);
            btn_PenWidth_Icon.Background = new SolidColorBrush(inkCanv_draw.DefaultDrawingAttributes.Color);
            if (InkCanvasStatus.CurrentPenWidth < 10)
            {
                btn_PenWidth_text.Text = "0" + InkCanvasStatus.CurrentPenWidth.ToString();
                btn_PenWidth_textHor.Text = "0" + InkCanvasStatus.CurrentPenWidth.ToString();
            }
            else
            {
                btn_PenWidth_text.Text = InkCanvasStatus.CurrentPenWidth.ToString();
                btn_PenWidth_textHor.Text = InkCanvasStatus.CurrentPenWidth.ToString();
            }

            UpdateInkCanvas();
            HiddenPopTool();
        }

        /// <summary>
        /// Same steps as the red pen, with mode 4 and pure blue.
        /// </summary>
        private void btn_PenBlueHor_Click(object sender, RoutedEventArgs e)
        {
            CurrentMode = 4;
            if (adornerLayer != null)
            {
                adornerLayer.Remove(adorner);  //选择图形时移去旋转图标  
            }

            InkCanvasStatus.CurrentPenColor = EditingModeId.BluePen.ToString();
            InkCanvasStatus.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
            inkCanv_draw.DefaultDrawingAttributes.Width = inkCanv_draw.DefaultDrawingAttributes.Height = InkCanvasStatus.CurrentPenWidth;
            inkCanv_draw.DefaultDrawingAttributes.StylusTip = System.Windows.Ink.StylusTip.Ellipse;
            inkCanv_draw.DefaultDrawingAttributes.Color = currColor = System.Windows.Media.Color.FromRgb(0, 0, 255);

            if (ShapeFlag != 0)
            {
                ShapeFlag = 0;
                ShapeStyle = null;
                isDrawing = false;
                ClickCount = 0;
                DropShape = false;
                InkCanvasStatus.EditingMode = InkCanvasEditingMode.Ink;
                btn_PenBlueHor.IsChecked = true;
            }
            inkCanv_draw.IsEnabled = true;
            borderImage.Opacity = 0.01;

            btn_PenWidth_Icon.Background = new SolidColorBrush(inkCanv_draw.DefaultDrawingAttributes.Color);
            btn_PenWidth_IconHor.Background = new SolidColorBrush(inkCanv_draw.DefaultDrawingAttributes.Color);
            if (InkCanvasStatus.CurrentPenWidth < 10)
            {
                btn_PenWidth_text.Text = "0" + InkCanvasStatus.CurrentPenWidth.ToString();
                btn_PenWidth_textHor.Text = "0" + InkCanvasStatus.CurrentPenWidth.ToString();
            }
            else
            {
                btn_PenWidth_text.Text = InkCanvasStatus.CurrentPenWidth.ToString();
                btn_PenWidth_textHor.Text = InkCanvasStatus.CurrentPenWidth.ToString();
            }

            UpdateInkCanvas();
            HiddenPopTool();
        }

        /// <summary>
        /// Switches to a translucent yellow highlighter, drawn 20 by 20, and gives the eraser an 80
        /// by 80 square shape.
        /// </summary>
        private void btn_MarkerPenHor_Click(object sender, RoutedEventArgs e)
        {
            // The pen width is saved only when coming from another mode. Clicking the marker twice
            // therefore does not overwrite the saved width with the marker's 20. Example: with a
            // pen width of 8, the first click saves 8, a second click keeps 8, and going back to
            // red gives width 8 and the label "08".
            if (CurrentMode != 5)
            {
                InkCanvasStatus.CurrentPenWidth = inkCanv_draw.DefaultDrawingAttributes.Width;
            }
            CurrentMode = 5;

            if (adornerLayer != null)
            {
                adornerLayer.Remove(adorner);  //选择图形时移去旋转图标  
            }
            InkCanvasStatus.CurrentPenColor = EditingModeId.MarkerPen.ToString();
            inkCanv_draw.DefaultDrawingAttributes.IsHighlighter = true;
            InkCanvasStatus.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
            // An alpha of 70 out of 255 makes the marker partly transparent. Together with
            // IsHighlighter, this leaves the ink underneath visible.
            inkCanv_draw.DefaultDrawingAttributes.Color = currColor = System.Windows.Media.Color.FromArgb(70, 255, 255, 0);
            inkCanv_draw.DefaultDrawingAttributes.Width = 5;
            inkCanv_draw.DefaultDrawingAttributes.Height = 20;

            inkCanv_draw.EraserShape = new RectangleStylusShape(80, 80);

            if (ShapeFlag != 0)
            {
                ShapeFlag = 0;
                ShapeStyle = null;
                isDrawing = false;
                ClickCount = 0;
                DropShape = false;
                InkCanvasStatus.EditingMode = InkCanvasEditingMode.Ink;
                btn_MarkerPenHor.IsChecked = true;
                btn_MarkerPen.IsChecked = true;
            }
            inkCanv_draw.IsEnabled = true;
            borderImage.Opacity = 0.01;
            btn_PenWidth_IconHor.Background = new SolidColorBrush(inkCanv_draw.DefaultDrawingAttributes.Color);
            btn_PenWidth_textHor.Text = "20";

            btn_PenWidth_Icon.Background = new SolidColorBrush(inkCanv_draw.DefaultDrawingAttributes.Color);
            btn_PenWidth_text.Text = "20";

            UpdateInkCanvas();
            // These lines come after UpdateInkCanvas, so the marker ends this handler at 20 by 20,
            // replacing the 5 by 20 set above. This matches the "20" shown in the labels.
            inkCanv_draw.DefaultDrawingAttributes.Width = 20;
            inkCanv_draw.DefaultDrawingAttributes.Height = 20;

            HiddenPopTool();
        }

        /// <summary>
        /// Runs the vertical drawing-tool handler, then sets both toolbars' drawing-tool buttons to
        /// match whether a shape tool is now active.
        /// </summary>
        private void btn_DrawingToolHor_Click(object sender, RoutedEventArgs e)
        {
            btn_DrawingTool_Click(sender, e);
            if (!DropShape)
            {
                btn_DrawingTool.IsChecked = false;
                btn_DrawingToolHor.IsChecked = false;
            }
            else
            {
                btn_DrawingTool.IsChecked = true;
                btn_DrawingToolHor.IsChecked = true;
            }
            // A disabled canvas means the drawing-tool handler left pointer mode active, so the
            // horizontal mouse button is shown as checked.
            if (!inkCanv_draw.IsEnabled)
            {
                btn_MouseHor.IsChecked = true;
            }
        }

        /// <summary>
        /// Forwards to the vertical width handler, so both toolbars share one width logic.
        /// </summary>
        private void btn_PenWidthHor_Click(object sender, RoutedEventArgs e)
        {
            btn_PenWidth_Click(sender, e);

        }

        private void btn_EraserHor_Click(object sender, RoutedEventArgs e)
        {
            btn_Eraser_Click(sender, e);
        }

        /// <summary>
        /// 擦除全部笔迹horizontal
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_EraserAllHor_Click(object sender, RoutedEventArgs e)
        {
            // Forwards to the vertical handler, so both toolbars share one clear-all logic.
            btn_EraserAll_Click(sender, e);
        }

        /// <summary>
        /// Forwards to the vertical save handler with the same sender and arguments.
        /// </summary>
        private void btn_SaveHor_Click(object sender, RoutedEventArgs e)
        {
            btn_Save_Click(sender, e);
        }

    #endregion
    }
}
