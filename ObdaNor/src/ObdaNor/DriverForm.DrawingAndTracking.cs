/*
 * Matches the points detected in the current frame to up to ten point tracks kept across frames,
 * and draws markers, mask outlines and coordinate labels onto images. The drawing helpers paint
 * red or blue marks straight onto the _PointSource bitmap, while pictureBox1_Paint draws the mask
 * outline on the screen surface during the control's Paint event. IDCheckFunction takes the
 * frame's candidate list and works in four passes. It first finds each active track's nearest
 * candidate, then settles candidates claimed by several tracks, then lets tracks that are still
 * unmatched search what is left, and finally starts new tracks in free slots. Per track it reads
 * ePointN, oldPenNUse and oldspeedN, and it writes ePointN and penNUse.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AForge;
using AForge.Video;
using AForge.Video.DirectShow;
using System.Management;
namespace ObdaNor
{
    public partial class DriverForm : Form
    {
        #region 繪圖功能
        /// <summary>
        /// 繪製矩形選取區
        /// </summary>
        private void drawRectLine(Point[] rcPoint)
        {
            // Closes the quadrilateral by joining point 3 back to point 0, so rcPoint needs at
            // least four entries in outline order. A 1-pixel red pen is used, and the pen and
            // Graphics are disposed at the end of every call.
            Pen p = new Pen(Brushes.Red, 1);
            Graphics g = Graphics.FromImage(_PointSource);
            // The four edges are drawn in the order 0→1→2→3→0. If the points are not given around
            // the shape in order, the lines cross instead of forming a box.
            g.DrawLine(p, rcPoint[0], rcPoint[1]); //↗
            g.DrawLine(p, rcPoint[1], rcPoint[2]);
            g.DrawLine(p, rcPoint[2], rcPoint[3]);
            g.DrawLine(p, rcPoint[3], rcPoint[0]);  //↖
            p.Dispose();
            g.Dispose();
        }

        /// <summary>
        /// Draws a red plus sign pixel by pixel, centred on the truncated (cX, cY), with arms
        /// running from centre-line_Length up to but not including the unrounded cX+line_Length.
        /// For example, with cX = 10.6 and line_Length = 5, w runs from 5 to 15 (w &lt; 15.6),
        /// which is 11 pixels.
        /// </summary>
        private void drawCrossLine(double cX, double cY)
        {
            //畫畫素水平線
            for (int w = ((int)cX - line_Length); w < cX + line_Length; w++)
            {
                // Each pixel is bounds-checked on its own, so a cross near an edge is clipped
                // instead of throwing from SetPixel. If the centre row is off the bitmap, no
                // horizontal pixel is drawn at all.
                if (w >= 0 && w < _PointSource.Width && (int)cY >= 0 && (int)cY < _PointSource.Height)
                {
                    _PointSource.SetPixel(w, (int)cY, Color.FromArgb(255, 0, 0));

                }
            }
            //畫畫素垂直線
            for (int h = ((int)cY - line_Length); h < cY + line_Length; h++)
            {
                // Same clipping rule for the vertical arm: the centre column must lie inside the
                // width, and each row h must lie inside the height.
                if (h >= 0 && h < _PointSource.Height && (int)cX >= 0 && (int)cX < _PointSource.Width)
                {
                    _PointSource.SetPixel((int)cX, h, Color.FromArgb(255, 0, 0));

                }
            }
        }

        /// <summary>
        /// Same pixel cross as drawCrossLine but in blue, followed by a text label of the raw
        /// double coordinates. The font, brush and Graphics are created per call and disposed
        /// before returning.
        /// </summary>
        private void drawCrossLine_2(double cX, double cY)
        {
            Font _fontDesciption = new Font("Arial", 30f);
            Graphics g = Graphics.FromImage(_PointSource);
            SolidBrush _brushDesciption = new SolidBrush(Color.Red);
            //畫畫素水平線
            for (int w = ((int)cX - line_Length); w < cX + line_Length; w++)
            {
                // The bounds test mirrors drawCrossLine, so crosses near the border are clipped
                // the same way.
                if (w >= 0 && w < _PointSource.Width && (int)cY >= 0 && (int)cY < _PointSource.Height)
                {
                    _PointSource.SetPixel(w, (int)cY, Color.FromArgb(0, 0, 255));

                }
            }
            //畫畫素垂直線
            for (int h = ((int)cY - line_Length); h < cY + line_Length; h++)
            {
                if (h >= 0 && h < _PointSource.Height && (int)cX >= 0 && (int)cX < _PointSource.Width)
                {
                    _PointSource.SetPixel((int)cX, h, Color.FromArgb(0, 0, 255));

                }
            }
            // The label starts 20 pixels to the right of the centre at the same y. It prints the
            // doubles unrounded, so a centre such as 10.6 shows its fraction even though the cross
            // is drawn at column 10.
            g.DrawString("(" + cX.ToString() + "," + cY.ToString() + ")", _fontDesciption, _brushDesciption, new PointF((float)cX + 20, (float)cY));
            // The three GDI objects are released before returning, because this helper can run
            // once per marked point.
            _fontDesciption.Dispose();
            g.Dispose();
            _brushDesciption.Dispose();
            //產生所求的座標
        }
        #endregion
        /// <summary>
        /// Draws the four mask corners MaskP1 to MaskP4 as a closed green outline on the picture
        /// box surface. It is repainted on every Paint event, not written into a bitmap.
        /// </summary>
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            Pen p = new Pen(Brushes.Green); //設定筆的顏色及粗細  
            // Each mask coordinate is divided by 4 in integer arithmetic to map bitmap coordinates
            // onto the smaller picture box. For example, (1283, 961) becomes (320, 240), with the
            // remainders dropped.
            e.Graphics.DrawLine(p, new Point(this.MaskP1.X / 4, this.MaskP1.Y / 4), new Point(this.MaskP2.X / 4, this.MaskP2.Y / 4));
            e.Graphics.DrawLine(p, new Point(this.MaskP2.X / 4, this.MaskP2.Y / 4), new Point(this.MaskP3.X / 4, this.MaskP3.Y / 4));
            e.Graphics.DrawLine(p, new Point(this.MaskP3.X / 4, this.MaskP3.Y / 4), new Point(this.MaskP4.X / 4, this.MaskP4.Y / 4));
            e.Graphics.DrawLine(p, new Point(this.MaskP4.X / 4, this.MaskP4.Y / 4), new Point(this.MaskP1.X / 4, this.MaskP1.Y / 4));
            p.Dispose();
        }

        /// <summary>
        /// Assigns each point in checkDisPoints to one of the tracks ePoint1 to ePoint10. Assigned
        /// points are appended to their track and removed from the list, and the matching penNUse
        /// is set to true. For a track to be matched in this call, its penNUse must be false on
        /// entry, because this method only ever sets these flags to true. Any track with oldPenNUse
        /// true must have at least one stored point, since its last entry is read. Points left over
        /// when all ten slots are taken stay in the list for the caller.
        /// </summary>
        private void IDCheckFunction(ref List<Point> checkDisPoints)
        {
            // Holds one vote counter per candidate index, counting how many active tracks chose
            // that candidate as their nearest one within range. It is sized to the list before any
            // removal, so indices refer to the original positions.
            int[] num = new int[checkDisPoints.Count];
            double disx1 = 0;
            double disx2 = 0;
            double disx3 = 0;
            double disx4 = 0;
            double disx5 = 0;
            double disx6 = 0;
            double disx7 = 0;
            double disx8 = 0;
            double disx9 = 0;
            double disx10 = 0;
            double mindis1 = -1;
            double mindis2 = -1;
            double mindis3 = -1;
            double mindis4 = -1;
            double mindis5 = -1;
            double mindis6 = -1;
            double mindis7 = -1;
            double mindis8 = -1;
            double mindis9 = -1;
            double mindis10 = -1;
            int I1 = -1;
            int I2 = -1;
            int I3 = -1;
            int I4 = -1;
            int I5 = -1;
            int I6 = -1;
            int I7 = -1;
            int I8 = -1;
            int I9 = -1;
            int I10 = -1;
            // Keeps each track's chosen candidate by value, so the conflict pass can remove it
            // with Remove(pN) even after earlier removals have shifted the list's indices.
            Point p1 = new Point();
            Point p2 = new Point();
            Point p3 = new Point();
            Point p4 = new Point();
            Point p5 = new Point();
            Point p6 = new Point();
            Point p7 = new Point();
            Point p8 = new Point();
            Point p9 = new Point();
            Point p10 = new Point();
            //point1的ID判斷
            if (oldPen1Use && checkDisPoints.Count > 0)
            {
                // Seeds the minimum with the distance from track 1's last point to candidate 0.
                // The loop below then compares every candidate, including candidate 0 again,
                // against this seed.
                double lt1 = Math.Pow(ePoint1[ePoint1.Count - 1].X - checkDisPoints[0].X, 2);
                mindis1 = Math.Sqrt(lt1 + Math.Pow(ePoint1[ePoint1.Count - 1].Y - checkDisPoints[0].Y, 2));
                int z;
                // Plain Euclidean nearest-neighbour search over all candidates.
                for (z = 0; z < checkDisPoints.Count; z++)
                {
                    double mauto = Math.Pow(ePoint1[ePoint1.Count-1].X - checkDisPoints[z].X, 2);
                    disx1 = Math.Sqrt(mauto + Math.Pow(ePoint1[ePoint1.Count - 1].Y - checkDisPoints[z].Y, 2));
                    // Because the test is >=, a later candidate at an equal distance replaces an
                    // earlier one, so ties go to the highest index.
                    if (mindis1 >= disx1)
                    {
                        mindis1 = disx1;
                        I1 = z;
                    }
                }
                // A candidate counts only if it is closer than oldspeed1. For example, with the
                // last point at (100,100), the nearest candidate at (103,104) gives a distance of
                // 5 and passes when oldspeed1 is 8. It would fail if oldspeed1 were 5.
                if (mindis1 < oldspeed1)
                {
                    // This pass only records the vote and the chosen point. Nothing is assigned
                    // here: a candidate with a single vote is taken later by the unmatched-track
                    // pass, not by the conflict pass.
                    num[Convert.ToInt32(I1)]++;
                    p1 = checkDisPoints[Convert.ToInt32(I1)];
                }
            }
            //point2的ID判斷
            if (oldPen2Use && checkDisPoints.Count > 0)
            {
                // Track 2 repeats track 1's search against its own last point and its own
                // oldspeed2 limit. Tracks 3 to 10 below follow the same pattern.
                double lt2 = Math.Pow(ePoint2[ePoint2.Count - 1].X - checkDisPoints[0].X, 2);
                mindis2 = Math.Sqrt(lt2 + Math.Pow(ePoint2[ePoint2.Count - 1].Y - checkDisPoints[0].Y, 2));
                int z;
                for (z = 0; z < checkDisPoints.Count; z++)
                {
                    double mauto = Math.Pow(ePoint2[ePoint2.Count - 1].X - checkDisPoints[z].X, 2);
                    disx2 = Math.Sqrt(mauto + Math.Pow(ePoint2[ePoint2.Count - 1].Y - checkDisPoints[z].Y, 2));
                    if (mindis2 >= disx2)
                    {
                        mindis2 = disx2;
                        I2 = z;
                    }
                }
                if (mindis2 < oldspeed2)
                {
                    num[Convert.ToInt32(I2)]++;
                    p2 = checkDisPoints[Convert.ToInt32(I2)];
                }
            }

            //point3的ID判斷
            if (oldPen3Use && checkDisPoints.Count > 0)
            {
                double lt3 = Math.Pow(ePoint3[ePoint3.Count - 1].X - checkDisPoints[0].X, 2);
                mindis3 = Math.Sqrt(lt3 + Math.Pow(ePoint3[ePoint3.Count - 1].Y - checkDisPoints[0].Y, 2));
                int z;
                for (z = 0; z < checkDisPoints.Count; z++)
                {
                    double mauto = Math.Pow(ePoint3[ePoint3.Count - 1].X - checkDisPoints[z].X, 2);
                    disx3 = Math.Sqrt(mauto + Math.Pow(ePoint3[ePoint3.Count - 1].Y - checkDisPoints[z].Y, 2));
                    if (mindis3 >= disx3)
                    {
                        mindis3 = disx3;
                        I3 = z;
                    }
                }
                if (mindis3 < oldspeed3)
                {
                    num[Convert.ToInt32(I3)]++;
                    p3 = checkDisPoints[Convert.ToInt32(I3)];
                }
            }

            //point4的ID判斷
            if (oldPen4Use && checkDisPoints.Count > 0)
            {
                double lt4 = Math.Pow(ePoint4[ePoint4.Count - 1].X - checkDisPoints[0].X, 2);
                mindis4 = Math.Sqrt(lt4 + Math.Pow(ePoint4[ePoint4.Count - 1].Y - checkDisPoints[0].Y, 2));
                int z;
                for (z = 0; z < checkDisPoints.Count; z++)
                {
                    double mauto = Math.Pow(ePoint4[ePoint4.Count - 1].X - checkDisPoints[z].X, 2);
                    disx4 = Math.Sqrt(mauto + Math.Pow(ePoint4[ePoint4.Count - 1].Y - checkDisPoints[z].Y, 2));
                    if (mindis4 >= disx4)
                    {
                        mindis4 = disx4;
                        I4 = z;
                    }
                }
                if (mindis4 < oldspeed4)
                {
                    num[Convert.ToInt32(I4)]++;
                    p4 = checkDisPoints[Convert.ToInt32(I4)];
                }
            }
            //point5的ID判斷
            if (oldPen5Use && checkDisPoints.Count > 0)
            {
                double lt5 = Math.Pow(ePoint5[ePoint5.Count - 1].X - checkDisPoints[0].X, 2);
                mindis5 = Math.Sqrt(lt5 + Math.Pow(ePoint5[ePoint5.Count - 1].Y - checkDisPoints[0].Y, 2));
                int z;
                for (z = 0; z < checkDisPoints.Count; z++)
                {
                    double mauto = Math.Pow(ePoint5[ePoint5.Count - 1].X - checkDisPoints[z].X, 2);
                    disx5 = Math.Sqrt(mauto + Math.Pow(ePoint5[ePoint5.Count - 1].Y - checkDisPoints[z].Y, 2));
                    if (mindis5 >= disx5)
                    {
                        mindis5 = disx5;
                        I5 = z;
                    }
                }
                if (mindis5 < oldspeed5)
                {
                    num[Convert.ToInt32(I5)]++;
                    p5 = checkDisPoints[Convert.ToInt32(I5)];
                }
            }
            //point6的ID判斷
            if (oldPen6Use && checkDisPoints.Count > 0)
            {
                double lt6 = Math.Pow(ePoint6[ePoint6.Count - 1].X - checkDisPoints[0].X, 2);
                mindis6 = Math.Sqrt(lt6 + Math.Pow(ePoint6[ePoint6.Count - 1].Y - checkDisPoints[0].Y, 2));
                int z;
                for (z = 0; z < checkDisPoints.Count; z++)
                {
                    double mauto = Math.Pow(ePoint6[ePoint6.Count-1].X - checkDisPoints[z].X, 2);
                    disx6 = Math.Sqrt(mauto + Math.Pow(ePoint6[ePoint6.Count - 1].Y - checkDisPoints[z].Y, 2));
                    if (mindis6 >= disx6)
                    {
                        mindis6 = disx6;
                        I6 = z;
                    }
                }
                if (mindis6 < oldspeed6)
                {
                    num[Convert.ToInt32(I6)]++;
                    p6 = checkDisPoints[Convert.ToInt32(I6)];
                }
            }
            //point7的ID判斷
            if (oldPen7Use && checkDisPoints.Count > 0)
            {
                double lt7 = Math.Pow(ePoint7[ePoint7.Count - 1].X - checkDisPoints[0].X, 2);
                mindis7 = Math.Sqrt(lt7 + Math.Pow(ePoint7[ePoint7.Count - 1].Y - checkDisPoints[0].Y, 2));
                int z;
                for (z = 0; z < checkDisPoints.Count; z++)
                {
                    double mauto = Math.Pow(ePoint7[ePoint7.Count - 1].X - checkDisPoints[z].X, 2);
                    disx7 = Math.Sqrt(mauto + Math.Pow(ePoint7[ePoint7.Count - 1].Y - checkDisPoints[z].Y, 2));
                    if (mindis7 >= disx7)
                    {
                        mindis7 = disx7;
                        I7 = z;
                    }
                }
                if (mindis7 < oldspeed7)
                {
                    num[Convert.ToInt32(I7)]++;
                    p7 = checkDisPoints[Convert.ToInt32(I7)];
                }
            }
            //point8的ID判斷
            if (oldPen8Use && checkDisPoints.Count > 0)
            {
                double lt8 = Math.Pow(ePoint8[ePoint8.Count - 1].X - checkDisPoints[0].X, 2);
                mindis8 = Math.Sqrt(lt8 + Math.Pow(ePoint8[ePoint8.Count - 1].Y - checkDisPoints[0].Y, 2));
                int z;
                for (z = 0; z < checkDisPoints.Count; z++)
                {
                    double mauto = Math.Pow(ePoint8[ePoint8.Count-1].X - checkDisPoints[z].X, 2);
                    disx8 = Math.Sqrt(mauto + Math.Pow(ePoint8[ePoint8.Count - 1].Y - checkDisPoints[z].Y, 2));
                    if (mindis8 >= disx8)
                    {
                        mindis8 = disx8;
                        I8 = z;
                    }
                }
                if (mindis8 < oldspeed8)
                {
                    num[Convert.ToInt32(I8)]++;
                    p8 = checkDisPoints[Convert.ToInt32(I8)];
                }
            }
            //point9的ID判斷
            if (oldPen9Use && checkDisPoints.Count > 0)
            {
                double lt9 = Math.Pow(ePoint9[ePoint9.Count - 1].X - checkDisPoints[0].X, 2);
                mindis9 = Math.Sqrt(lt9 + Math.Pow(ePoint9[ePoint9.Count - 1].Y - checkDisPoints[0].Y, 2));
                int z;
                for (z = 0; z < checkDisPoints.Count; z++)
                {
                    double mauto = Math.Pow(ePoint9[ePoint9.Count - 1].X - checkDisPoints[z].X, 2);
                    disx9 = Math.Sqrt(mauto + Math.Pow(ePoint9[ePoint9.Count - 1].Y - checkDisPoints[z].Y, 2));
                    if (mindis9 >= disx9)
                    {
                        mindis9 = disx9;
                        I9 = z;
                    }
                }
                if (mindis9 < oldspeed9)
                {
                    num[Convert.ToInt32(I9)]++;
                    p9 = checkDisPoints[Convert.ToInt32(I9)];
                }
            }

            //point10的ID判斷
            if (oldPen10Use && checkDisPoints.Count > 0)
            {
                // Track 10 is the last of the identical searches. After this point, num holds
                // every candidate's vote count for this frame.
                double lt10 = Math.Pow(ePoint10[ePoint10.Count - 1].X - checkDisPoints[0].X, 2);
                mindis10 = Math.Sqrt(lt10 + Math.Pow(ePoint10[ePoint10.Count - 1].Y - checkDisPoints[0].Y, 2));
                int z;
                for (z = 0; z < checkDisPoints.Count; z++)
                {
                    double mauto = Math.Pow(ePoint10[ePoint10.Count - 1].X - checkDisPoints[z].X, 2);
                    disx10 = Math.Sqrt(mauto + Math.Pow(ePoint10[ePoint10.Count - 1].Y - checkDisPoints[z].Y, 2));
                    if (mindis10 >= disx10)
                    {
                        mindis10 = disx10;
                        I10 = z;
                    }
                }
                if (mindis10 < oldspeed10)
                {
                    num[Convert.ToInt32(I10)]++;
                    p10 = checkDisPoints[Convert.ToInt32(I10)];
                }
            }

            // Only candidates claimed by two or more tracks are settled here. They go to the
            // closest claimant, and the losing tracks stay unmatched for the next pass.
            for (int i1 = 0; i1 <= num.GetUpperBound(0); i1++)
            {
                //ID衝突解決           
                if (num[i1] > 1)
                {
                    // Both arrays are sized to the vote count. Exactly that many tracks meet the
                    // same two conditions below, so i2 fills them without overflow.
                    double[] len = new double[num[i1]];
                    double[] TGnum = new double[num[i1]];
                    int i2 = 0;
                    // The test combines the chosen index with the same distance gate used when
                    // voting. This picks out exactly the tracks that voted for candidate i1.
                    if (I1 == i1 && mindis1 < oldspeed1)
                    {
                        len[i2] = mindis1;
                        TGnum[i2] = 1;
                        i2++;
                    }
                    if (I2 == i1 && mindis2 < oldspeed2)
                    {
                        len[i2] = mindis2;
                        TGnum[i2] = 2;
                        i2++;
                    }
                    if (I3 == i1 && mindis3 < oldspeed3)
                    {
                        len[i2] = mindis3;
                        TGnum[i2] = 3;
                        i2++;
                    }
                    if (I4 == i1 && mindis4 < oldspeed4)
                    {
                        len[i2] = mindis4;
                        TGnum[i2] = 4;
                        i2++;
                    }
                    if (I5 == i1 && mindis5 < oldspeed5)
                    {
                        len[i2] = mindis5;
                        TGnum[i2] = 5;
                        i2++;
                    }
                    if (I6 == i1 && mindis6 < oldspeed6)
                    {
                        len[i2] = mindis6;
                        TGnum[i2] = 6;
                        i2++;
                    }
                    if (I7 == i1 && mindis7 < oldspeed7)
                    {
                        len[i2] = mindis7;
                        TGnum[i2] = 7;
                        i2++;
                    }
                    if (I8 == i1 && mindis8 < oldspeed8)
                    {
                        len[i2] = mindis8;
                        TGnum[i2] = 8;
                        i2++;
                    }
                    if (I9 == i1 && mindis9 < oldspeed9)
                    {
                        len[i2] = mindis9;
                        TGnum[i2] = 9;
                        i2++;
                    }
                    if (I10 == i1 && mindis10 < oldspeed10)
                    {
                        len[i2] = mindis10;
                        TGnum[i2] = 10;
                        i2++;
                    }
                    // Sorts the distances in ascending order and reorders the track numbers in
                    // step with them, so TGnum[0] becomes the claimant closest to the candidate.
                    // For example, len [6,4] with TGnum [2,1] becomes [4,6] with [1,2], and track
                    // 1 wins.
                    Array.Sort(len, TGnum);
                    // Only the winner is assigned. The others keep penNUse false and search again
                    // among the remaining candidates in the next pass.
                    if (TGnum[0] == 1)
                    {
                        ePoint1.Add(p1);
                        // Remove matches by Point value and deletes the first equal entry. Using
                        // the stored point instead of the index keeps this correct after earlier
                        // removals.
                        checkDisPoints.Remove(p1);
                        pen1Use = true;
                    }
                    else if (TGnum[0] == 2)
                    {
                        ePoint2.Add(p2);
                        checkDisPoints.Remove(p2);
                        pen2Use = true;
                    }
                    else if (TGnum[0] == 3)
                    {
                        ePoint3.Add(p3);
                        checkDisPoints.Remove(p3);
                        pen3Use = true;
                    }
                    else if (TGnum[0] == 4)
                    {
                        ePoint4.Add(p4);
                        checkDisPoints.Remove(p4);
                        pen4Use = true;
                    }
                    else if (TGnum[0] == 5)
                    {
                        ePoint5.Add(p5);
                        checkDisPoints.Remove(p5);
                        pen5Use = true;
                    }
                    else if (TGnum[0] == 6)
                    {
                        ePoint6.Add(p6);
                        checkDisPoints.Remove(p6);
                        pen6Use = true;
                    }
                    else if (TGnum[0] == 7)
                    {
                        ePoint7.Add(p7);
                        checkDisPoints.Remove(p7);
                        pen7Use = true;
                    }
                    else if (TGnum[0] == 8)
                    {
                        ePoint8.Add(p8);
                        checkDisPoints.Remove(p8);
                        pen8Use = true;
                    }
                    else if (TGnum[0] == 9)
                    {
                        ePoint9.Add(p9);
                        checkDisPoints.Remove(p9);
                        pen9Use = true;
                    }
                    else if (TGnum[0] == 10)
                    {
                        ePoint10.Add(p10);
                        checkDisPoints.Remove(p10);
                        pen10Use = true;
                    }
                }
            }

            //1點消失之後選擇判斷
            if (oldPen1Use && pen1Use == false && checkDisPoints.Count > 0)
            {
                // Track 1 was active last frame but still has no point, either because its
                // candidate went to a closer track or because it was never contested. It searches
                // again over the candidates still left. Lower-numbered tracks run first and so
                // claim first.
                int nearI = 0;
                // The minimum is seeded with candidate 0 of the current, already reduced list.
                // nearI therefore indexes the list as it stands now.
                double min = Math.Sqrt(Math.Pow(this.ePoint1[this.ePoint1.Count - 1].X - checkDisPoints[0].X, 2) + Math.Pow(this.ePoint1[this.ePoint1.Count - 1].Y - checkDisPoints[0].Y, 2));
                for (int i = 0; i < checkDisPoints.Count; i++)
                {

                    disx1 = Math.Sqrt(Math.Pow(this.ePoint1[this.ePoint1.Count - 1].X - checkDisPoints[i].X, 2) + Math.Pow(this.ePoint1[this.ePoint1.Count - 1].Y - checkDisPoints[i].Y, 2));
                    // The >= test again lets the last of several equally near candidates win.
                    if (min >= disx1)
                    {
                        min = disx1;
                        nearI = i;
                    }
                }
                // The same oldspeed1 limit applies here. If even the nearest remaining point is
                // too far away, track 1 gets no point this frame and pen1Use stays false.
                if (min < oldspeed1)
                {
                    ePoint1.Add(checkDisPoints[nearI]);
                    // Removal by index is used here, which is valid because nearI was computed
                    // against the list in its current state.
                    checkDisPoints.RemoveAt(nearI);
                    pen1Use = true;
                }
            }
            //2點消失之後選擇判斷
            if (oldPen2Use && pen2Use == false && checkDisPoints.Count > 0)
            {
                // Same retry for track 2, running after track 1 may already have taken a
                // candidate.
                int nearI = 0;
                double min = Math.Sqrt(Math.Pow(this.ePoint2[this.ePoint2.Count - 1].X - checkDisPoints[0].X, 2) + Math.Pow(this.ePoint2[this.ePoint2.Count - 1].Y - checkDisPoints[0].Y, 2));
                for (int i = 0; i < checkDisPoints.Count; i++)
                {

                    disx2 = Math.Sqrt(Math.Pow(this.ePoint2[this.ePoint2.Count - 1].X - checkDisPoints[i].X, 2) + Math.Pow(this.ePoint2[this.ePoint2.Count - 1].Y - checkDisPoints[i].Y, 2));
                    if (min >= disx2)
                    {
                        min = disx2;
                        nearI = i;
                    }
                }
                if (min < oldspeed2)
                {
                    ePoint2.Add(checkDisPoints[nearI]);
                    checkDisPoints.RemoveAt(nearI);
                    pen2Use = true;
                }
            }
            //3點消失之後選擇判斷
            if (oldPen3Use && pen3Use == false && checkDisPoints.Count > 0)
            {
                // Same retry for track 3, working on whatever tracks 1 and 2 left behind.
                int nearI;
                nearI = 0;
                double min = Math.Sqrt(Math.Pow(this.ePoint3[this.ePoint3.Count - 1].X - checkDisPoints[0].X, 2) + Math.Pow(this.ePoint3[this.ePoint3.Count - 1].Y - checkDisPoints[0].Y, 2));
                for (int i = 0; i < checkDisPoints.Count; i++)
                {
                    disx3 = Math.Sqrt(Math.Pow(this.ePoint3[this.ePoint3.Count - 1].X - checkDisPoints[i].X, 2) + Math.Pow(this.ePoint3[this.ePoint3.Count - 1].Y - checkDisPoints[i].Y, 2));
                    if (min >= disx3)
                    {
                        min = disx3;
                        nearI = i;
                    }
                }
                if (min < oldspeed3)
                {
                    ePoint3.Add(checkDisPoints[nearI]);
                    checkDisPoints.RemoveAt(nearI);
                    pen3Use = true;
                }
            }
            //4點消失之後選擇判斷
            if (oldPen4Use && pen4Use == false && checkDisPoints.Count > 0)
            {
                // Same retry for track 4.
                int nearI;
                nearI = 0;
                double min = Math.Sqrt(Math.Pow(this.ePoint4[this.ePoint4.Count - 1].X - checkDisPoints[0].X, 2) + Math.Pow(this.ePoint4[this.ePoint4.Count - 1].Y - checkDisPoints[0].Y, 2));
                for (int i = 0; i < checkDisPoints.Count; i++)
                {
                    disx4 = Math.Sqrt(Math.Pow(this.ePoint4[this.ePoint4.Count - 1].X - checkDisPoints[i].X, 2) + Math.Pow(this.ePoint4[this.ePoint4.Count - 1].Y - checkDisPoints[i].Y, 2));
                    if (min >= disx4)
                    {
                        min = disx4;
                        nearI = i;
                    }
                }
                if (min < oldspeed4)
                {
                    ePoint4.Add(checkDisPoints[nearI]);
                    checkDisPoints.RemoveAt(nearI);
                    pen4Use = true;
                }
            }
            //5點消失之後選擇判斷
            if (oldPen5Use && pen5Use == false && checkDisPoints.Count > 0)
            {
                // Same retry for track 5.
                int nearI;
                nearI = 0;
                double min = Math.Sqrt(Math.Pow(this.ePoint5[this.ePoint5.Count - 1].X - checkDisPoints[0].X, 2) + Math.Pow(this.ePoint5[this.ePoint5.Count - 1].Y - checkDisPoints[0].Y, 2));
                for (int i = 0; i < checkDisPoints.Count; i++)
                {
                    disx5 = Math.Sqrt(Math.Pow(this.ePoint5[this.ePoint5.Count - 1].X - checkDisPoints[i].X, 2) + Math.Pow(this.ePoint5[this.ePoint5.Count - 1].Y - checkDisPoints[i].Y, 2));
                    if (min >= disx5)
                    {
                        min = disx5;
                        nearI = i;
                    }
                }
                if (min < oldspeed5)
                {
                    ePoint5.Add(checkDisPoints[nearI]);
                    checkDisPoints.RemoveAt(nearI);
                    pen5Use = true;
                }
            }
            //6點消失之後選擇判斷
            if (oldPen6Use && pen6Use == false && checkDisPoints.Count > 0)
            {
                // Same retry for track 6.
                int nearI;
                nearI = 0;
                double min = Math.Sqrt(Math.Pow(this.ePoint6[this.ePoint6.Count - 1].X - checkDisPoints[0].X, 2) + Math.Pow(this.ePoint6[this.ePoint6.Count - 1].Y - checkDisPoints[0].Y, 2));
                for (int i = 0; i < checkDisPoints.Count; i++)
                {
                    disx6 = Math.Sqrt(Math.Pow(this.ePoint6[this.ePoint6.Count - 1].X - checkDisPoints[i].X, 2) + Math.Pow(this.ePoint6[this.ePoint6.Count - 1].Y - checkDisPoints[i].Y, 2));
                    if (min >= disx6)
                    {
                        min = disx6;
                        nearI = i;
                    }
                }
                if (min < oldspeed6)
                {
                    ePoint6.Add(checkDisPoints[nearI]);
                    checkDisPoints.RemoveAt(nearI);
                    pen6Use = true;
                }
            }
            //7點消失之後選擇判斷
            if (oldPen7Use && pen7Use == false && checkDisPoints.Count > 0)
            {
                // Same retry for track 7.
                int nearI;
                nearI = 0;
                double min = Math.Sqrt(Math.Pow(this.ePoint7[this.ePoint7.Count - 1].X - checkDisPoints[0].X, 2) + Math.Pow(this.ePoint7[this.ePoint7.Count - 1].Y - checkDisPoints[0].Y, 2));
                for (int i = 0; i < checkDisPoints.Count; i++)
                {
                    disx7 = Math.Sqrt(Math.Pow(this.ePoint7[this.ePoint7.Count - 1].X - checkDisPoints[i].X, 2) + Math.Pow(this.ePoint7[this.ePoint7.Count - 1].Y - checkDisPoints[i].Y, 2));
                    if (min >= disx7)
                    {
                        min = disx7;
                        nearI = i;
                    }
                }
                if (min < oldspeed7)
                {
                    ePoint7.Add(checkDisPoints[nearI]);
                    checkDisPoints.RemoveAt(nearI);
                    pen7Use = true;
                }
            }
            //8點消失之後選擇判斷
            if (oldPen8Use && pen8Use == false && checkDisPoints.Count > 0)
            {
                // Same retry for track 8.
                int nearI;
                nearI = 0;
                double min = Math.Sqrt(Math.Pow(this.ePoint8[this.ePoint8.Count - 1].X - checkDisPoints[0].X, 2) + Math.Pow(this.ePoint8[this.ePoint8.Count - 1].Y - checkDisPoints[0].Y, 2));
                for (int i = 0; i < checkDisPoints.Count; i++)
                {
                    disx8 = Math.Sqrt(Math.Pow(this.ePoint8[this.ePoint8.Count - 1].X - checkDisPoints[i].X, 2) + Math.Pow(this.ePoint8[this.ePoint8.Count - 1].Y - checkDisPoints[i].Y, 2));
                    if (min >= disx8)
                    {
                        min = disx8;
                        nearI = i;
                    }
                }
                if (min < oldspeed8)
                {
                    ePoint8.Add(checkDisPoints[nearI]);
                    checkDisPoints.RemoveAt(nearI);
                    pen8Use = true;
                }
            }

            //9點消失之後選擇判斷
            if (oldPen9Use && pen9Use == false && checkDisPoints.Count > 0)
            {
                // Same retry for track 9.
                int nearI;
                nearI = 0;
                double min = Math.Sqrt(Math.Pow(this.ePoint9[this.ePoint9.Count - 1].X - checkDisPoints[0].X, 2) + Math.Pow(this.ePoint9[this.ePoint9.Count - 1].Y - checkDisPoints[0].Y, 2));
                for (int i = 0; i < checkDisPoints.Count; i++)
                {
                    disx9 = Math.Sqrt(Math.Pow(this.ePoint9[this.ePoint9.Count - 1].X - checkDisPoints[i].X, 2) + Math.Pow(this.ePoint9[this.ePoint9.Count - 1].Y - checkDisPoints[i].Y, 2));
                    if (min >= disx9)
                    {
                        min = disx9;
                        nearI = i;
                    }
                }
                if (min < oldspeed9)
                {
                    ePoint9.Add(checkDisPoints[nearI]);
                    checkDisPoints.RemoveAt(nearI);
                    pen9Use = true;
                }
            }

            //10點消失之後選擇判斷
            if (oldPen10Use && pen10Use == false && checkDisPoints.Count > 0)
            {
                // Same retry for track 10, the last track to pick from the remaining candidates.
                int nearI;
                nearI = 0;
                double min = Math.Sqrt(Math.Pow(this.ePoint10[this.ePoint10.Count - 1].X - checkDisPoints[0].X, 2) + Math.Pow(this.ePoint10[this.ePoint10.Count - 1].Y - checkDisPoints[0].Y, 2));
                for (int i = 0; i < checkDisPoints.Count; i++)
                {
                    disx10 = Math.Sqrt(Math.Pow(this.ePoint10[this.ePoint10.Count - 1].X - checkDisPoints[i].X, 2) + Math.Pow(this.ePoint10[this.ePoint10.Count - 1].Y - checkDisPoints[i].Y, 2));
                    if (min >= disx10)
                    {
                        min = disx10;
                        nearI = i;
                    }
                }
                if (min < oldspeed10)
                {
                    ePoint10.Add(checkDisPoints[nearI]);
                    checkDisPoints.RemoveAt(nearI);
                    pen10Use = true;
                }
            }


            //相同之後
            if (checkDisPoints.Count > 0)
            {
                // Every point still here matched no active track and starts a new track. The list
                // is walked from the end so that RemoveAt(i) does not shift the indices still to
                // be visited.
                for (int i = checkDisPoints.Count - 1; i >= 0; i--)
                {
                    // Each point goes to the lowest-numbered slot that was empty last frame and is
                    // still free now. Setting penNUse to true makes the next point skip that slot.
                    if (pen1Use == false && oldPen1Use == false)
                    {
                        if (oldPen1Use == false)
                        {
                            // A new track starts with this single point, and its flag is set so
                            // the slot is not reused within this call.
                            ePoint1.Add(checkDisPoints[i]);
                            checkDisPoints.RemoveAt(i);
                            pen1Use = true;
                        }
                    }
                    else if (pen2Use == false && oldPen2Use == false)
                    {
                        if (oldPen2Use == false)
                        {
                            ePoint2.Add(checkDisPoints[i]);
                            checkDisPoints.RemoveAt(i);
                            pen2Use = true;
                        }
                    }
                    else if (pen3Use == false && oldPen3Use == false)
                    {
                        if (oldPen3Use == false)
                        {
                            ePoint3.Add(checkDisPoints[i]);
                            checkDisPoints.RemoveAt(i);
                            pen3Use = true;
                        }
                    }
                    else if (pen4Use == false && oldPen4Use == false)
                    {
                        if (oldPen4Use == false)
                        {
                            ePoint4.Add(checkDisPoints[i]);
                            checkDisPoints.RemoveAt(i);
                            pen4Use = true;
                        }
                    }
                    else if (pen5Use == false && oldPen5Use == false)
                    {
                        if (oldPen5Use == false)
                        {
                            ePoint5.Add(checkDisPoints[i]);
                            checkDisPoints.RemoveAt(i);
                            pen5Use = true;
                        }
                    }
                    else if (pen6Use == false && oldPen6Use == false)
                    {
                        if (oldPen6Use == false)
                        {
                            ePoint6.Add(checkDisPoints[i]);
                            checkDisPoints.RemoveAt(i);
                            pen6Use = true;
                        }
                    }
                    else if (pen7Use == false && oldPen7Use == false)
                    {
                        if (oldPen7Use == false)
                        {
                            ePoint7.Add(checkDisPoints[i]);
                            checkDisPoints.RemoveAt(i);
                            pen7Use = true;
                        }
                    }
                    else if (pen8Use == false && oldPen8Use == false)
                    {
                        if (oldPen8Use == false)
                        {
                            ePoint8.Add(checkDisPoints[i]);
                            checkDisPoints.RemoveAt(i);
                            pen8Use = true;
                        }
                    }
                    else if (pen9Use == false && oldPen9Use == false)
                    {
                        if (oldPen9Use == false)
                        {
                            ePoint9.Add(checkDisPoints[i]);
                            checkDisPoints.RemoveAt(i);
                            pen9Use = true;
                        }
                    }
                    else if (pen10Use == false && oldPen10Use == false)
                    {
                        if (oldPen10Use == false)
                        {
                            // If all ten slots are already taken, the else-if chain matches
                            // nothing, and the point stays in checkDisPoints when the method
                            // returns.
                            ePoint10.Add(checkDisPoints[i]);
                            checkDisPoints.RemoveAt(i);
                            pen10Use = true;
                        }
                    }
                }
            }
        }
    }
}
