/*
 * Turns tracked pen positions into ink for up to five pens at once, across several InkCanvas
 * surfaces. IDCheckFunction takes each batch of detected points and hands them out to five per-pen
 * point lists: a point goes to the pen whose last point is nearest, and points left over start new
 * tracks on free pens. Each penNInkDraw method then reads its list and does one of three things:
 * adds a stroke, erases a square around the newest point, or sends a point below the drawing area
 * to the area checks. Strokes drawn this way are kept in per-pen buffers, and the ePNBuffer_Draw
 * methods later swap that run for one curve-fitted stroke and empty the buffers. The two timer
 * handlers end one-shot delays; one of them lets the throttled tool-area check run again.
 */
namespace twoCanvas
{
    using System;
    using System.Windows;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Controls;
    using System.Windows.Media.TextFormatting;
    using System.Windows.Shapes;
    using System.Collections.Generic;
    using System.Windows.Documents;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;
    using iTextSharp.text.pdf;
    using iTextSharp.text;
    using System.Management;

    public partial class MainWindow : Window
    {
        /// <summary>
        /// Returns true only when all four coordinates are non-zero, so a point with a zero X or Y
        /// blocks drawing. For example, (5, 0) and (10, 10) give false. The draw methods pass the
        /// first two points of a pen's list.
        /// </summary>
        private bool checkEPDraw(double x1, double y1, double x2, double y2)
        {
            Point a = new Point(x1, y1);
            Point b = new Point(x2, y2);
            // The Points built above only carry the arguments; the test is the same as checking
            // the four doubles directly.
            return (a.X != 0 && a.Y != 0 && b.X != 0 && b.Y != 0) ? true : false;
        }

        /// <summary>
        /// Hands out the points in checkDisPoints to the five pen lists ePoint1..ePoint5 and
        /// removes each point it assigns, so the caller's list ends up holding only unassigned
        /// points. Pens marked as in use on the previous pass (oldPenNUse) are handled first, in
        /// order 1 to 5, and each claims at most one point. The remaining points then go to pens
        /// that were free on the previous pass and have not yet been set this pass.
        /// </summary>
        private void IDCheckFunction(ref List<Point> checkDisPoints)
        {
            // The disNum values are only used inside their own pen's block; they carry nothing
            // from one block to the next.
            double disNum1 = 0, disNum2 = 0, disNum3 = 0, disNum4 = 0, disNum5 = 0;
            int element;
            double min;

            // Requires ePoint1 to hold at least one point whenever oldPen1Use is true, because its
            // last element is read with no count check. The Count check on checkDisPoints skips
            // the search once earlier pens have taken every point.
            if (oldPen1Use && checkDisPoints.Count > 0)
            {
                element = 0;
                // The minimum starts at the distance to candidate 0, so element 0 wins unless a
                // closer point is found. Because the test is a strict greater-than, the earliest
                // index wins a tie.
                Point ptemp = ePoint1[ePoint1.Count - 1];
                min = Math.Sqrt(Math.Pow(ptemp.X - checkDisPoints[0].X, 2) + Math.Pow(ePoint1[ePoint1.Count - 1].Y - checkDisPoints[0].Y, 2));
                // Linear scan for the candidate nearest the pen's last point. Example: last point
                // (100,100), candidates (103,104) and (110,100) give distances 5 and 10, so min is
                // 5 and element is 0.
                for (int cp1 = 0; cp1 < checkDisPoints.Count; cp1++)
                {
                    Point p = ePoint1[ePoint1.Count - 1];
                    disNum1 = Math.Sqrt(Math.Pow(p.X - checkDisPoints[cp1].X, 2) + Math.Pow(ePoint1[ePoint1.Count - 1].Y - checkDisPoints[cp1].Y, 2));
                    if (min > disNum1)
                    {
                        min = disNum1;
                        element = cp1;
                    }
                }
                // The nearest point is accepted only when it is strictly closer than oldspeed1. In
                // the example above, a threshold of 8 appends (103,104) to ePoint1. A threshold of
                // 5 rejects it, and the pen gets no point from this block.
                if (min < oldspeed1)
                {
                    // Appending before RemoveAt matters, because the index refers to
                    // checkDisPoints as it is before removal.
                    ePoint1.Add(checkDisPoints[element]);
                    checkDisPoints.RemoveAt(element);
                    // pen1Use records that pen 1 got a point on this pass; the free-pen pass below
                    // reads it so that pen 1 gets no second point.
                    pen1Use = true;
                }
            }
            // Same nearest-point match for pen 2, using ePoint2 and threshold oldspeed2, against
            // whatever pen 1 left unclaimed.
            if (oldPen2Use && checkDisPoints.Count > 0)
            {
                element = 0;
                Point pt = ePoint2[ePoint2.Count - 1];
                min = Math.Sqrt(Math.Pow(pt.X - checkDisPoints[0].X, 2) + Math.Pow(ePoint2[ePoint2.Count - 1].Y - checkDisPoints[0].Y, 2));
                for (int cp2 = 0; cp2 < checkDisPoints.Count; cp2++)
                {
                    Point p = ePoint2[ePoint2.Count - 1];
                    disNum2 = Math.Sqrt(Math.Pow(p.X - checkDisPoints[cp2].X, 2) + Math.Pow(ePoint2[ePoint2.Count - 1].Y - checkDisPoints[cp2].Y, 2));
                    if (min > disNum2)
                    {
                        min = disNum2;
                        element = cp2;
                    }
                }
                if (min < oldspeed2)
                {
                    ePoint2.Add(checkDisPoints[element]);
                    checkDisPoints.RemoveAt(element);
                    pen2Use = true;
                }
            }
            // Same match for pen 3 against ePoint3 and oldspeed3; a point claimed by pens 1 or 2
            // is already gone.
            if (oldPen3Use && checkDisPoints.Count > 0)
            {
                element = 0;
                Point pt = ePoint3[ePoint3.Count - 1];
                min = Math.Sqrt(Math.Pow(pt.X - checkDisPoints[0].X, 2) + Math.Pow(ePoint3[ePoint3.Count - 1].Y - checkDisPoints[0].Y, 2));
                for (int cp3 = 0; cp3 < checkDisPoints.Count; cp3++)
                {
                    Point p = ePoint3[ePoint3.Count - 1];
                    disNum3 = Math.Sqrt(Math.Pow(p.X - checkDisPoints[cp3].X, 2) + Math.Pow(ePoint3[ePoint3.Count - 1].Y - checkDisPoints[cp3].Y, 2));
                    if (min > disNum3)
                    {
                        min = disNum3;
                        element = cp3;
                    }
                }
                if (min < oldspeed3)
                {
                    ePoint3.Add(checkDisPoints[element]);
                    checkDisPoints.RemoveAt(element);
                    pen3Use = true;
                }
            }
            // Same match for pen 4 against ePoint4 and oldspeed4.
            if (oldPen4Use && checkDisPoints.Count > 0)
            {
                element = 0;
                Point pt = ePoint4[ePoint4.Count - 1];
                min = Math.Sqrt(Math.Pow(pt.X - checkDisPoints[0].X, 2) + Math.Pow(ePoint4[ePoint4.Count - 1].Y - checkDisPoints[0].Y, 2));
                for (int cp4 = 0; cp4 < checkDisPoints.Count; cp4++)
                {
                    Point p = ePoint4[ePoint4.Count - 1];
                    disNum4 = Math.Sqrt(Math.Pow(p.X - checkDisPoints[cp4].X, 2) + Math.Pow(ePoint4[ePoint4.Count - 1].Y - checkDisPoints[cp4].Y, 2));
                    if (min > disNum4)
                    {
                        min = disNum4;
                        element = cp4;
                    }
                }
                if (min < oldspeed4)
                {
                    ePoint4.Add(checkDisPoints[element]);
                    checkDisPoints.RemoveAt(element);
                    pen4Use = true;
                }
            }
            // Same match for pen 5 against ePoint5 and oldspeed5; this is the last chance for an
            // existing track to continue.
            if (oldPen5Use && checkDisPoints.Count > 0)
            {
                element = 0;
                Point pt = ePoint5[ePoint5.Count - 1];
                min = Math.Sqrt(Math.Pow(pt.X - checkDisPoints[0].X, 2) + Math.Pow(ePoint5[ePoint5.Count - 1].Y - checkDisPoints[0].Y, 2));
                for (int cp5 = 0; cp5 < checkDisPoints.Count; cp5++)
                {
                    Point p = ePoint5[ePoint5.Count - 1];
                    disNum5 = Math.Sqrt(Math.Pow(p.X - checkDisPoints[cp5].X, 2) + Math.Pow(ePoint5[ePoint5.Count - 1].Y - checkDisPoints[cp5].Y, 2));
                    if (min > disNum5)
                    {
                        min = disNum5;
                        element = cp5;
                    }
                }
                if (min < oldspeed5)
                {
                    ePoint5.Add(checkDisPoints[element]);
                    checkDisPoints.RemoveAt(element);
                    pen5Use = true;
                }
            }
            // Points no existing track claimed start new tracks on pens that were free before and
            // are still free now.
            if (checkDisPoints.Count > 0)
            {
                // The loop walks backwards so that RemoveAt(v) only shifts elements that have
                // already been visited. Each point goes to the lowest-numbered free pen. Once
                // every free pen is taken, the remaining points stay in checkDisPoints.
                for (int v = checkDisPoints.Count - 1; v >= 0; v--)
                {
                    // The inner oldPen1Use test repeats the outer condition, so the outer test
                    // alone decides the branch.
                    if (!pen1Use && !oldPen1Use)
                    {
                        if (!oldPen1Use)
                        {
                            ePoint1.Add(checkDisPoints[v]);
                            checkDisPoints.RemoveAt(v);
                            pen1Use = true;
                        }
                        
                    }
                    else if (!pen2Use && !oldPen2Use)
                    {
                        if (!oldPen2Use)
                        {
                            ePoint2.Add(checkDisPoints[v]);
                            checkDisPoints.RemoveAt(v);
                            pen2Use = true;
                        }

                    }
                    else if (!pen3Use && !oldPen3Use)
                    {
                        if (!oldPen3Use)
                        {
                            ePoint3.Add(checkDisPoints[v]);
                            checkDisPoints.RemoveAt(v);
                            pen3Use = true;
                        }
                    }
                    else if (!pen4Use && !oldPen4Use)
                    {
                        if (!oldPen4Use)
                        {
                            ePoint4.Add(checkDisPoints[v]);
                            checkDisPoints.RemoveAt(v);
                            pen4Use = true;
                        }
                    }
                    else if (!pen5Use && !oldPen5Use)
                    {
                        if (!oldPen5Use)
                        {
                            ePoint5.Add(checkDisPoints[v]);
                            checkDisPoints.RemoveAt(v);
                            pen5Use = true;
                        }
                    }
                }
            }
        }

        private void breakpointDraw()
        {

        }

        /// <summary>
        /// One-shot delay: allows the next CheckArea5 call in the penNInkDraw methods and stops
        /// itself, so canCheck is set once per Start.
        /// </summary>
        private void checkTimerClock_Tick(object sender, EventArgs e)
        {
            canCheck = true;
            checkTimerClock.IsEnabled = false;
            checkTimerClock.Stop();
        }

        /// <summary>
        /// One-shot delay that refreshes the tool button position once and then stops until it is
        /// started again.
        /// </summary>
        private void toolBTNVisibleClock_Tick(object sender, EventArgs e)
        {
            get_newButtonPos2();
            toolBTNVisibleClock.IsEnabled = false;
            toolBTNVisibleClock.Stop();
        }

        #region ink產生
        /// <summary>
        /// Handles pen 1's latest position p1, whose points are in ePoint1, drawing on ink1_Draw.
        /// Points at or above DrawAreaHight minus ControlHight are treated as drawing input. Points
        /// below that line go to CheckArea4 with pen index 1, unless some pen has already drawn or
        /// erased on this pass (VirtualDraw2).
        /// </summary>
        private void pen1InkDraw()
        {
            if (p1.Y <= DrawAreaHight - ControlHight)
            {
                // Tool hit-testing runs only when pen 1 is the only pen flagged in
                // arrCheckUseToolFlag and nothing has been drawn yet (VirtualDraw2 false).
                if (!VirtualDraw2 && arrCheckUseToolFlag[0] == 1 && arrCheckUseToolFlag[1] == 0 && arrCheckUseToolFlag[2] == 0 && arrCheckUseToolFlag[3] == 0 && arrCheckUseToolFlag[4] == 0)
                {
                    getToolButtonPos();
                    CheckAreaTool((int)p1.X, (int)p1.Y);
                    // Throttle: CheckArea5 runs once, then canCheck stays false until
                    // checkTimerClock ticks. Repeated frames at the same spot therefore trigger it
                    // once per timer interval.
                    if (canCheck)
                    {
                        CheckArea5((int)p1.X, (int)p1.Y);
                        canCheck = false;
                        checkTimerClock.IsEnabled = true;
                        checkTimerClock.Start();
                    }
                }
                if (VirtualDraw)
                {
                    // When 30 or more buffered strokes have piled up for this pen, HiddenTool(5)
                    // is called on every frame from then on, until the buffer is cleared by
                    // ePBuffer_Draw.
                    if (src_eP_Buffer.Count >= 30)
                    {
                        HiddenTool(5);
                    }


                    if (ink1_Draw.EditingMode == InkCanvasEditingMode.Ink)
                    {
                        // A stroke is drawn only after ePoint1 holds more than Pencounter points.
                        // The checkEPDraw test below also reads indexes 0 and 1, so the list must
                        // contain at least two points when this branch is reached.
                        if (ePoint1.Count > Pencounter)
                        {
                            if (checkEPDraw(ePoint1[0].X, ePoint1[0].Y, ePoint1[1].X, ePoint1[1].Y))
                            {
                                VirtualDraw2 = true;

                                // Every call that passes these checks adds one more stroke built
                                // from the whole current ePoint1 list. The canvas therefore holds
                                // a growing run of overlapping strokes, which ePBuffer_Draw
                                // replaces later.
                                StylusPointCollection spc = new StylusPointCollection(ePoint1);

                                Stroke maa;

                                maa = new Stroke(spc);
                                // A new Stroke gets its own default DrawingAttributes, so da1's
                                // values are copied onto it one at a time. Assigning da1 as the
                                // canvas default does not change this stroke.
                                ink1_Draw.DefaultDrawingAttributes = da1;
                                maa.DrawingAttributes.Color = da1.Color;
                                maa.DrawingAttributes.Width = da1.Width;

                                // Height is copied only for the minimum width or in wide mode,
                                // both with a round tip. Otherwise the stroke keeps its default
                                // height and gets a rectangular tip.
                                if (da1.Height == MinPenWidth)
                                {
                                    maa.DrawingAttributes.Height = da1.Height;
                                    maa.DrawingAttributes.StylusTip = StylusTip.Ellipse;
                                }
                                else if (WidePen2Mode == true)
                                {
                                    maa.DrawingAttributes.Height = da1.Height;
                                    maa.DrawingAttributes.StylusTip = StylusTip.Ellipse;
                                }
                                else
                                {
                                    maa.DrawingAttributes.StylusTip = StylusTip.Rectangle;
                                }

                                // setStroke's return value replaces maa, so whatever it changes or
                                // swaps in is the stroke that gets added.
                                maa = setStroke(maa);
                                ink1_Draw.Strokes.Add(maa);

                                // The stroke is kept so drawStroke1 can remove it later. The first
                                // two points of ePoint1 are added to the point buffer, from which
                                // drawStroke1 builds the replacement stroke.
                                src_eP_Buffer.Add(maa);
                                ePointBuffer.Add(ePoint1[0]);
                                ePointBuffer.Add(ePoint1[1]);

                            }
                        }
                    }
                    else if (ink1_Draw.EditingMode == InkCanvasEditingMode.EraseByPoint && arrEraserUseFlag[0] == 1 && arrEraserUseFlag[1] == 0 && arrEraserUseFlag[2] == 0 && arrEraserUseFlag[3] == 0 && arrEraserUseFlag[4] == 0)
                    {
                        // Erasing runs only while the canvas is in point-erase mode and pen 1 is
                        // the only pen flagged in arrEraserUseFlag.
                        VirtualDraw2 = true;
                        img_Ink1.Visibility = Visibility.Visible;

                        // The adorner and its layer are created once and shared by all pens
                        // through these fields, because the first pen to erase sets adornerlayer.
                        if (adornerlayer == null)
                        {
                            adorner = new MyAdorner(img_Ink1, 1);
                            adornerlayer = AdornerLayer.GetAdornerLayer(img_Ink1);
                            adornerlayer.Add(adorner);
                        }


                        Point getPoint = ePoint1[ePoint1.Count - 1];
                        // A 40 by 40 square centred on the newest point. The eraser image is moved
                        // to the same top-left corner, so it covers the area being erased.
                        Rect r = new Rect(getPoint.X - 20, getPoint.Y - 20, 40, 40);

                        InkCanvas.SetLeft(img_Ink1, getPoint.X - 20);
                        InkCanvas.SetTop(img_Ink1, getPoint.Y - 20);
                        ink1_Draw.Strokes.Erase(r);
                       
                    }
                }
            }
            else if (!VirtualDraw2)
            {
                // Points below the drawing area, sent with pen index 1, so CheckArea4 knows which
                // pen touched that region.
                CheckArea4(Convert.ToInt32(p1.X), Convert.ToInt32(p1.Y), 1);
            }
        }
        /// <summary>
        /// Same flow as pen1InkDraw for pen 2, using ePoint2, da2, WidePen2Mode2 and ink2_Draw, and
        /// reporting index 2 to CheckArea4.
        /// </summary>
        private void pen2InkDraw()
        {
            // When isInkTwo is set, the lower limit of the drawing area is taken from ink2Wrap's
            // rendered height instead of ControlHight. For example, a DrawAreaHight of 1080 and a
            // wrap height of 200 put the limit at Y = 880.
            if (p2.Y <= DrawAreaHight - (isInkTwo ? (int)ink2Wrap.ActualHeight : ControlHight))
            {
                // Tool checks run here only when pen 2 is the only pen flagged.
                if (!VirtualDraw2 && arrCheckUseToolFlag[0] == 0 && arrCheckUseToolFlag[1] == 1 && arrCheckUseToolFlag[2] == 0 && arrCheckUseToolFlag[3] == 0 && arrCheckUseToolFlag[4] == 0)
                {
                    getToolButtonPos();
                    CheckAreaTool((int)p2.X, (int)p2.Y);
                    if (canCheck)
                    {
                        CheckArea5((int)p2.X, (int)p2.Y);
                        canCheck = false;
                        checkTimerClock.IsEnabled = true;
                        checkTimerClock.Start();
                    }
                }
                if (VirtualDraw)
                {
                    if (src_eP2_Buffer.Count >= 30)
                    {
                        HiddenTool(5);
                    }


                    if (ink2_Draw.EditingMode == InkCanvasEditingMode.Ink)
                    {
                        if (ePoint2.Count > Pencounter)
                        {
                            if (checkEPDraw(ePoint2[0].X, ePoint2[0].Y, ePoint2[1].X, ePoint2[1].Y))
                            {
                                VirtualDraw2 = true;
                                // Each qualifying call adds a stroke made from all points
                                // collected so far in ePoint2. The stroke is kept in
                                // src_eP2_Buffer for eP2Buffer_Draw to replace.
                                StylusPointCollection spc = new StylusPointCollection(ePoint2);

                                Stroke maa;

                                maa = new Stroke(spc);
                                ink2_Draw.DefaultDrawingAttributes = da2;
                                maa.DrawingAttributes.Color = da2.Color;
                                maa.DrawingAttributes.Width = da2.Width;

                                if (da2.Height == MinPenWidth)
                                {
                                    maa.DrawingAttributes.Height = da2.Height;
                                    maa.DrawingAttributes.StylusTip = StylusTip.Ellipse;
                                }
                                else if (WidePen2Mode2 == true)
                                {
                                    maa.DrawingAttributes.Height = da2.Height;
                                    maa.DrawingAttributes.StylusTip = StylusTip.Ellipse;
                                }
                                else
                                {
                                    maa.DrawingAttributes.StylusTip = StylusTip.Rectangle;
                                }

                                maa = setStroke(maa);
                                ink2_Draw.Strokes.Add(maa);


                                // The first two points of ePoint2 go to the point buffer that
                                // drawStroke2 turns into one smoothed stroke.
                                src_eP2_Buffer.Add(maa);
                                ePoint2Buffer.Add(ePoint2[0]);
                                ePoint2Buffer.Add(ePoint2[1]);

                            }
                        }
                    }
                    else if (ink2_Draw.EditingMode == InkCanvasEditingMode.EraseByPoint && arrEraserUseFlag[0] == 0 && arrEraserUseFlag[1] == 1 && arrEraserUseFlag[2] == 0 && arrEraserUseFlag[3] == 0 && arrEraserUseFlag[4] == 0)
                    {
                        VirtualDraw2 = true;
                        img_Ink2.Visibility = Visibility.Visible;

                        if (adornerlayer == null)
                        {
                            adorner = new MyAdorner(img_Ink1, 1);
                            adornerlayer = AdornerLayer.GetAdornerLayer(img_Ink1);
                            adornerlayer.Add(adorner);
                        }


                        // The erase square is 40 by 40, centred on pen 2's newest point, and is
                        // applied to ink2_Draw.
                        Point getPoint = ePoint2[ePoint2.Count - 1];
                        Rect r = new Rect(getPoint.X - 20, getPoint.Y - 20, 40, 40);

                        InkCanvas.SetLeft(img_Ink2, getPoint.X - 20);
                        InkCanvas.SetTop(img_Ink2, getPoint.Y - 20);
                        ink2_Draw.Strokes.Erase(r);              
                    }
                }
            }
            else if (!VirtualDraw2)
            {
                // Out-of-area point for pen 2.
                CheckArea4(Convert.ToInt32(p2.X), Convert.ToInt32(p2.Y), 2);
            }
        }
        /// <summary>
        /// Same flow for pen 3. The editing mode is read from ink1_Draw, while strokes are added to
        /// ink3_Draw with da3 and WidePen2Mode3. Erasing acts on ink1_Draw.
        /// </summary>
        private void pen3InkDraw()
        {

            // The drawing limit is DrawAreaHight minus ControlHight, as for pen 1.
            if (p3.Y <= DrawAreaHight - ControlHight)
            {
                if (!VirtualDraw2 && arrCheckUseToolFlag[0] == 0 && arrCheckUseToolFlag[1] == 0 && arrCheckUseToolFlag[2] == 1 && arrCheckUseToolFlag[3] == 0 && arrCheckUseToolFlag[4] == 0)
                {
                    getToolButtonPos();
                    CheckAreaTool((int)p3.X, (int)p3.Y);                  
                    if (canCheck)
                    {
                        CheckArea5((int)p3.X, (int)p3.Y);
                        canCheck = false;
                        checkTimerClock.IsEnabled = true;
                        checkTimerClock.Start();
                    }
                }

                if (VirtualDraw)
                {
                    if (src_eP3_Buffer.Count >= 30)
                    {
                        HiddenTool(5);
                    }

                    if (ink1_Draw.EditingMode == InkCanvasEditingMode.Ink)
                    {
                        if (ePoint3.Count > Pencounter)
                        {
                            if (checkEPDraw(ePoint3[0].X, ePoint3[0].Y, ePoint3[1].X, ePoint3[1].Y))
                            {
                                VirtualDraw2 = true;
                                StylusPointCollection spc = new StylusPointCollection(ePoint3);

                                Stroke maa;

                                maa = new Stroke(spc);
                                ink3_Draw.DefaultDrawingAttributes = da3;
                                maa.DrawingAttributes.Color = da3.Color;
                                maa.DrawingAttributes.Width = da3.Width;

                                if (da3.Height == MinPenWidth)
                                {
                                    maa.DrawingAttributes.Height = da3.Height;
                                    maa.DrawingAttributes.StylusTip = StylusTip.Ellipse;
                                }
                                else if (WidePen2Mode3 == true)
                                {
                                    maa.DrawingAttributes.Height = da3.Height;
                                    maa.DrawingAttributes.StylusTip = StylusTip.Ellipse;
                                }
                                else
                                {
                                    maa.DrawingAttributes.StylusTip = StylusTip.Rectangle;
                                }

                                maa = setStroke(maa);
                                ink3_Draw.Strokes.Add(maa);



                                // The kept stroke and the two leading points feed eP3Buffer_Draw
                                // and drawStroke3.
                                src_eP3_Buffer.Add(maa);
                                ePoint3Buffer.Add(ePoint3[0]);
                                ePoint3Buffer.Add(ePoint3[1]);

                            }
                        }
                    }
                    else if (ink1_Draw.EditingMode == InkCanvasEditingMode.EraseByPoint && arrEraserUseFlag[0] == 0 && arrEraserUseFlag[1] == 0 && arrEraserUseFlag[2] == 1 && arrEraserUseFlag[3] == 0 && arrEraserUseFlag[4] == 0)
                    {
                        VirtualDraw2 = true;
                        img_Ink1.Visibility = Visibility.Visible;

                        if (adornerlayer == null)
                        {
                            adorner = new MyAdorner(img_Ink1, 1);
                            adornerlayer = AdornerLayer.GetAdornerLayer(img_Ink1);
                            adornerlayer.Add(adorner);
                        }

                        Point getPoint = ePoint3[ePoint3.Count - 1];
                        Rect r = new Rect(getPoint.X - 20, getPoint.Y - 20, 40, 40);

                        InkCanvas.SetLeft(img_Ink1, getPoint.X - 20);
                        InkCanvas.SetTop(img_Ink1, getPoint.Y - 20);
                        ink1_Draw.Strokes.Erase(r);
                    }
                }
            }
            else if (!VirtualDraw2)
            {
                // Out-of-area point for pen 3.
                CheckArea4(Convert.ToInt32(p3.X), Convert.ToInt32(p3.Y), 3);
            }
        }
        /// <summary>
        /// Same flow for pen 4. The editing mode is read from ink1_Draw, strokes go to ink4_Draw
        /// with da4 and WidePen2Mode4, and erasing acts on ink1_Draw.
        /// </summary>
        private void pen4InkDraw()
        {
            if (p4.Y <= DrawAreaHight - ControlHight)
            {
                if (!VirtualDraw2 && arrCheckUseToolFlag[0] == 0 && arrCheckUseToolFlag[1] == 0 && arrCheckUseToolFlag[2] == 0 && arrCheckUseToolFlag[3] == 1 && arrCheckUseToolFlag[4] == 0)
                {
                    getToolButtonPos();
                    CheckAreaTool((int)p4.X, (int)p4.Y);
                    if (canCheck)
                    {
                        CheckArea5((int)p4.X, (int)p4.Y);
                        canCheck = false;
                        checkTimerClock.IsEnabled = true;
                        checkTimerClock.Start();

                    }
                }
                if (VirtualDraw)
                {
                    // As for the other pens, HiddenTool(5) is called once 30 buffered strokes are
                    // reached.
                    if (src_eP4_Buffer.Count >= 30)
                    {
                        HiddenTool(5);
                    }

                    if (ink1_Draw.EditingMode == InkCanvasEditingMode.Ink)
                    {
                        if (ePoint4.Count > Pencounter)
                        {
                            if (checkEPDraw(ePoint4[0].X, ePoint4[0].Y, ePoint4[1].X, ePoint4[1].Y))
                            {
                                VirtualDraw2 = true;
                                StylusPointCollection spc = new StylusPointCollection(ePoint4);

                                Stroke maa;

                                maa = new Stroke(spc);
                                ink4_Draw.DefaultDrawingAttributes = da4;
                                maa.DrawingAttributes.Color = da4.Color;
                                maa.DrawingAttributes.Width = da4.Width;

                                if (da4.Height == MinPenWidth)
                                {
                                    maa.DrawingAttributes.Height = da4.Height;
                                    maa.DrawingAttributes.StylusTip = StylusTip.Ellipse;
                                }
                                else if (WidePen2Mode4 == true)
                                {
                                    maa.DrawingAttributes.Height = da4.Height;
                                    maa.DrawingAttributes.StylusTip = StylusTip.Ellipse;
                                }
                                else
                                {
                                    maa.DrawingAttributes.StylusTip = StylusTip.Rectangle;
                                }

                                maa = setStroke(maa);
                                ink4_Draw.Strokes.Add(maa);

                                // Buffered for eP4Buffer_Draw, which hands both lists to
                                // drawStroke4.
                                src_eP4_Buffer.Add(maa);
                                ePoint4Buffer.Add(ePoint4[0]);
                                ePoint4Buffer.Add(ePoint4[1]);

                            }
                        }
                    }
                    else if (ink1_Draw.EditingMode == InkCanvasEditingMode.EraseByPoint && arrEraserUseFlag[0] == 0 && arrEraserUseFlag[1] == 0 && arrEraserUseFlag[2] == 0 && arrEraserUseFlag[3] == 1 && arrEraserUseFlag[4] == 0)
                    {
                        VirtualDraw2 = true;
                        img_Ink1.Visibility = Visibility.Visible;

                        if (adornerlayer == null)
                        {
                            adorner = new MyAdorner(img_Ink1, 1);
                            adornerlayer = AdornerLayer.GetAdornerLayer(img_Ink1);
                            adornerlayer.Add(adorner);
                        }

                        Point getPoint = ePoint4[ePoint4.Count - 1];
                        Rect r = new Rect(getPoint.X - 20, getPoint.Y - 20, 40, 40);

                        InkCanvas.SetLeft(img_Ink1, getPoint.X - 20);
                        InkCanvas.SetTop(img_Ink1, getPoint.Y - 20);
                        ink1_Draw.Strokes.Erase(r);
                    }
                }
            }
            else if (!VirtualDraw2)
            {
                // Out-of-area point for pen 4.
                CheckArea4(Convert.ToInt32(p4.X), Convert.ToInt32(p4.Y), 4);
            }
        }
        /// <summary>
        /// Same flow for pen 5. The editing mode is read from ink1_Draw, strokes go to ink5_Draw
        /// with da5 and WidePen2Mode5, and erasing acts on ink1_Draw.
        /// </summary>
        private void pen5InkDraw()
        {
            if (p5.Y <= (DrawAreaHight - ControlHight))
            {
                if (!VirtualDraw2 && arrCheckUseToolFlag[0] == 0 && arrCheckUseToolFlag[1] == 0 && arrCheckUseToolFlag[2] == 0 && arrCheckUseToolFlag[3] == 0 && arrCheckUseToolFlag[4] == 1)
                {
                    getToolButtonPos();
                    CheckAreaTool((int)p5.X, (int)p5.Y);                   
                    if (canCheck)
                    {
                        CheckArea5((int)p5.X, (int)p5.Y);
                        canCheck = false;
                        checkTimerClock.IsEnabled = true;
                        checkTimerClock.Start();
                    }
                }
                if (VirtualDraw)
                {
                    if (src_eP5_Buffer.Count >= 30)
                    {
                        HiddenTool(5);
                    }

                    if (ink1_Draw.EditingMode == InkCanvasEditingMode.Ink)
                    {
                        if (ePoint5.Count > Pencounter)
                        {
                            if (checkEPDraw(ePoint5[0].X, ePoint5[0].Y, ePoint5[1].X, ePoint5[1].Y))
                            {
                                VirtualDraw2 = true;
                                StylusPointCollection spc = new StylusPointCollection(ePoint5);

                                Stroke maa;

                                maa = new Stroke(spc);
                                ink5_Draw.DefaultDrawingAttributes = da5;
                                maa.DrawingAttributes.Color = da5.Color;
                                maa.DrawingAttributes.Width = da5.Width;

                                if (da5.Height == MinPenWidth)
                                {
                                    maa.DrawingAttributes.Height = da5.Height;
                                    maa.DrawingAttributes.StylusTip = StylusTip.Ellipse;
                                }
                                else if (WidePen2Mode5 == true)
                                {
                                    maa.DrawingAttributes.Height = da5.Height;
                                    maa.DrawingAttributes.StylusTip = StylusTip.Ellipse;
                                }
                                else
                                {
                                    maa.DrawingAttributes.StylusTip = StylusTip.Rectangle;
                                }

                                maa = setStroke(maa);
                                ink5_Draw.Strokes.Add(maa);

                                // Buffered for eP5Buffer_Draw and drawStroke5.
                                src_eP5_Buffer.Add(maa);
                                ePoint5Buffer.Add(ePoint5[0]);
                                ePoint5Buffer.Add(ePoint5[1]);

                            }
                        }
                    }
                    else if (ink1_Draw.EditingMode == InkCanvasEditingMode.EraseByPoint && arrEraserUseFlag[0] == 0 && arrEraserUseFlag[1] == 0 && arrEraserUseFlag[2] == 0 && arrEraserUseFlag[3] == 0 && arrEraserUseFlag[4] == 1)
                    {
                        VirtualDraw2 = true;
                        img_Ink1.Visibility = Visibility.Visible;

                        if (adornerlayer == null)
                        {
                            adorner = new MyAdorner(img_Ink1, 1);
                            adornerlayer = AdornerLayer.GetAdornerLayer(img_Ink1);
                            adornerlayer.Add(adorner);
                        }

                        Point getPoint = ePoint5[ePoint5.Count - 1];
                        Rect r = new Rect(getPoint.X - 20, getPoint.Y - 20, 40, 40);

                        InkCanvas.SetLeft(img_Ink1, getPoint.X - 20);
                        InkCanvas.SetTop(img_Ink1, getPoint.Y - 20);
                        ink1_Draw.Strokes.Erase(r);
                    }
                }
            }
            else if (!VirtualDraw2)
            {
                // Out-of-area point for pen 5.
                CheckArea4(Convert.ToInt32(p5.X), Convert.ToInt32(p5.Y), 5);
            }           
            #endregion
        }

        /// <summary>
        /// Stores pen 1's newest point in ePoint_lastPoint. An empty list leaves the stored value
        /// unchanged.
        /// </summary>
        private void save_ePoint_lastPoint()
        {
            if (ePoint1.Count > 0)
            {
                ePoint_lastPoint = ePoint1[ePoint1.Count - 1];
            }
        }

        /// <summary>
        /// Stores pen 2's newest point in ePoint2_lastPoint. An empty list leaves the stored value
        /// unchanged.
        /// </summary>
        private void save_ePoint2_lastPoint()
        {
            if (ePoint2.Count > 0)
            {
                ePoint2_lastPoint = ePoint2[ePoint2.Count - 1];
            }
        }

        #region 重繪stroke
        /// <summary>
        /// Replaces pen 1's run of buffered strokes with one stroke and empties both buffers. The
        /// clearing must come after drawStroke1, which needs the buffered strokes to find and
        /// remove them from the canvas.
        /// </summary>
        private void ePBuffer_Draw()
        {
            drawStroke1(ePointBuffer, src_eP_Buffer);
            ePointBuffer.Clear();
            src_eP_Buffer.Clear();
        }

        /// <summary>
        /// Pen 2 version: the redraw goes to ink2_Draw and both pen 2 buffers are emptied.
        /// </summary>
        private void eP2Buffer_Draw()
        {
            drawStroke2(ePoint2Buffer, src_eP2_Buffer);
            ePoint2Buffer.Clear();
            src_eP2_Buffer.Clear();
        }

        /// <summary>
        /// Pen 3 version, using drawStroke3 and the pen 3 buffers.
        /// </summary>
        private void eP3Buffer_Draw()
        {
            drawStroke3(ePoint3Buffer, src_eP3_Buffer);
            ePoint3Buffer.Clear();
            src_eP3_Buffer.Clear();
        }

        /// <summary>
        /// Pen 4 version; drawStroke4 receives the pen 4 buffers.
        /// </summary>
        private void eP4Buffer_Draw()
        {
            drawStroke4(ePoint4Buffer, src_eP4_Buffer);
            ePoint4Buffer.Clear();
            src_eP4_Buffer.Clear();
        }

        /// <summary>
        /// Pen 5 version; drawStroke5 receives the pen 5 buffers.
        /// </summary>
        private void eP5Buffer_Draw()
        {
            drawStroke5(ePoint5Buffer, src_eP5_Buffer);
            ePoint5Buffer.Clear();
            src_eP5_Buffer.Clear();
        }

        /// <summary>
        /// Removes the strokes in sc from ink1_Draw and adds one stroke through the points in pc,
        /// with the same color, width and tip rules as pen1InkDraw. pc holds two points per
        /// buffered frame, so the new stroke follows the path those points trace. If pc is empty,
        /// building the Stroke throws, because a Stroke needs at least one point.
        /// </summary>
        private void drawStroke1(List<Point> pc, StrokeCollection sc)
        {
            ink1_Draw.Strokes.Remove(sc);
            Stroke m;
            StylusPointCollection spc = new StylusPointCollection(pc);

            m = new Stroke(spc);
            ink1_Draw.DefaultDrawingAttributes = da1;
            m.DrawingAttributes.Color = da1.Color;
            // FitToCurve draws the stroke as a smooth curve through the sparse buffered points, so
            // it does not show straight segments between them.
            m.DrawingAttributes.FitToCurve = true;
            m.DrawingAttributes.Width = da1.Width;

            if (da1.Height == MinPenWidth)
            {
                m.DrawingAttributes.Height = da1.Height;
                m.DrawingAttributes.StylusTip = StylusTip.Ellipse;
            }
            else if (WidePen2Mode == true)
            {
                m.DrawingAttributes.Height = da1.Height;
                m.DrawingAttributes.StylusTip = StylusTip.Ellipse;
            }
            else
            {
                m.DrawingAttributes.StylusTip = StylusTip.Rectangle;
            }

            // The stroke returned by setStroke is the one added, matching the strokes it replaces.
            m = setStroke(m);
            ink1_Draw.Strokes.Add(m);
        }

        /// <summary>
        /// Pen 2 counterpart of drawStroke1, working on ink2_Draw with da2 and WidePen2Mode2.
        /// </summary>
        private void drawStroke2(List<Point> pc, StrokeCollection sc)
        {
            ink2_Draw.Strokes.Remove(sc);
            Stroke m;
            StylusPointCollection spc = new StylusPointCollection(pc);

            m = new Stroke(spc);
            ink2_Draw.DefaultDrawingAttributes = da2;
            m.DrawingAttributes.Color = da2.Color;
            m.DrawingAttributes.FitToCurve = true;
            m.DrawingAttributes.Width = da2.Width;

            if (da2.Height == MinPenWidth)
            {
                m.DrawingAttributes.Height = da2.Height;
                m.DrawingAttributes.StylusTip = StylusTip.Ellipse;
            }
            else if (WidePen2Mode2 == true)
            {
                m.DrawingAttributes.Height = da2.Height;
                m.DrawingAttributes.StylusTip = StylusTip.Ellipse;
            }
            else
            {
                m.DrawingAttributes.StylusTip = StylusTip.Rectangle;
            }

            m = setStroke(m);
            ink2_Draw.Strokes.Add(m);
        }

        /// <summary>
        /// Pen 3 counterpart, working on ink3_Draw with da3 and WidePen2Mode3.
        /// </summary>
        private void drawStroke3(List<Point> pc, StrokeCollection sc)
        {
            ink3_Draw.Strokes.Remove(sc);
            Stroke m;
            StylusPointCollection spc = new StylusPointCollection(pc);

            m = new Stroke(spc);
            ink3_Draw.DefaultDrawingAttributes = da3;
            m.DrawingAttributes.Color = da3.Color;
            m.DrawingAttributes.FitToCurve = true;
            m.DrawingAttributes.Width = da3.Width;

            if (da3.Height == MinPenWidth)
            {
                m.DrawingAttributes.Height = da3.Height;
                m.DrawingAttributes.StylusTip = StylusTip.Ellipse;
            }
            else if (WidePen2Mode3 == true)
            {
                m.DrawingAttributes.Height = da3.Height;
                m.DrawingAttributes.StylusTip = StylusTip.Ellipse;
            }
            else
            {
                m.DrawingAttributes.StylusTip = StylusTip.Rectangle;
            }

            m = setStroke(m);
            ink3_Draw.Strokes.Add(m);
        }

        #endregion
    }
}
