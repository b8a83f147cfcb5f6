/*
 * Finds blob centers in a bitmap, orders them into rows, and derives mask points in MaskBuffer
 * from them; it also builds the form's borderless pop-up dialogs. RectCenter keeps blobs of
 * bounded size whose centers fall inside a given path and returns how many it kept. The sort
 * helpers order such centers by X, or into rows by Y and then by X. DoAutoMask reads input points
 * by index, pushes selected ones outward by ratio tables scaled to two reference distances,
 * multiplies by 16 and clamps the results. The three static dialog builders share one layout and
 * return what ShowDialog returns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO.Ports;
using System.Linq;
using AForge.Imaging;
using AForge.Imaging.Filters;
using AForge.Video.DirectShow;
using Microsoft.VisualBasic.Devices;
using System.Media;
using Microsoft.Win32;
using System.Security.Principal;


namespace FENTANEX
{
    public partial class MainForm : Form
    {
        private void DoAutoMask(List<Point> PointArray)
        {
            // BoxA is the truncated distance between points 0 and 2, and BoxB is the truncated
            // distance between points 4 and 6; every offset below is a ratio of one of them. For
            // the points (100,100) and (160,180), dx 60 and dy 80 give BoxA 100.
            int BoxA = 0;
            int BoxB = 0;
            // Get from  Ratio compute first Ratio quene
            BoxA = (int)Math.Sqrt(Math.Pow(PointArray[0].X - PointArray[2].X, 2) + Math.Pow((PointArray[0].Y - PointArray[2].Y), 2));
            Point P = PointArray[6];
            BoxB = (int)Math.Sqrt(Math.Pow(P.X - PointArray[4].X, 2) + Math.Pow((PointArray[6].Y - PointArray[4].Y), 2));

            // PointArray must hold at least nine points, indices 0 to 8. If it is in the row-major
            // 3x3 order that SortPointToList gives nine points, then 0 and 2 are the ends of the
            // smallest-Y row, 6 and 8 are the ends of the largest-Y row, and 4 is the center.
            for (int mid = 0; mid < 8; mid++)                  //加入個自動修正 mask Mapping Point    2016/01/27
            {               
                // TEST   mapping
                if(SPType == 15 ) // SP15
                {
                   // SP15 fills all eight mask points. Mode 0 uses the D ratio tables and any
                   // other mode uses the plain ones; the arithmetic is otherwise identical. Mask
                   // 0, 1, 2, 7 and 3 come from input points 0, 1, 2, 3 and 5, offset by BoxA with
                   // Y decreased. Mask 6, 5 and 4 come from points 6, 7 and 8, offset by BoxB with
                   // Y increased.
                   if (CMOSProjectorMode == 0)
                   {
                       // The loop index picks which entry this switch fills, and the clamps
                       // further down then apply to that same entry.
                       switch (mid)
                       {
                           // Each ratio product is truncated before it is subtracted, and the
                           // result is multiplied by 16. Point (100,100) with BoxA 100, X ratio
                           // 0.15 and Y ratio 0.2 gives ((100-15)*16, (100-20)*16) = (1360, 1280).
                           case 0:            
                              MaskBuffer[0] = new Point((PointArray[0].X - (int)(BoxA *AutoMaskArrayRatioXD[0])) * 16, (PointArray[0].Y - (int)(BoxA * AutoMaskArrayRatioYD[0])) * 16);
                              break;
                           case 1:
                              MaskBuffer[1] = new Point((PointArray[1].X - (int)(BoxA * AutoMaskArrayRatioXD[1])) * 16, (PointArray[1].Y - (int)(BoxA * AutoMaskArrayRatioYD[1])) * 16);                     
                              break;
                           case 2:
                              MaskBuffer[2] = new Point((PointArray[2].X + (int)(BoxA * AutoMaskArrayRatioXD[2])) * 16, (PointArray[2].Y - (int)(BoxA * AutoMaskArrayRatioYD[2])) * 16);
                              break;
                           case 7:
                               MaskBuffer[7] = new Point((PointArray[3].X  - (int)(BoxA * AutoMaskArrayRatioXD[7])) * 16, (PointArray[3].Y  - (int)(BoxA * AutoMaskArrayRatioYD[7])) * 16);
                               break;
                           case 3:
                               MaskBuffer[3] = new Point((PointArray[5].X  + (int)(BoxA * AutoMaskArrayRatioXD[3])) * 16, (PointArray[5].Y  - (int)(BoxA * AutoMaskArrayRatioYD[3])) * 16);
                               break;
                           case 6:
                               MaskBuffer[6] = new Point((PointArray[6].X  - (int)(BoxB * AutoMaskArrayRatioXD[6])) * 16, (PointArray[6].Y  + (int)(BoxB * AutoMaskArrayRatioYD[6])) * 16);
                               break;
                           case 5:
                               MaskBuffer[5] = new Point((PointArray[7].X  + (int)(BoxB * AutoMaskArrayRatioXD[5])) * 16, (PointArray[7].Y  + (int)(BoxB * AutoMaskArrayRatioYD[5])) * 16);
                               break;
                           case 4:
                               MaskBuffer[4] = new Point((PointArray[8].X  + (int)(BoxB * AutoMaskArrayRatioXD[4])) * 16, (PointArray[8].Y  + (int)(BoxB * AutoMaskArrayRatioYD[4])) * 16);
                               break;                    
                       }
                   }
                   else
                   {
                       switch (mid)
                       {
                           case 0:
                               MaskBuffer[0] = new Point((PointArray[0].X - (int)(BoxA * AutoMaskArrayRatioX[0])) * 16, (PointArray[0].Y - (int)(BoxA * AutoMaskArrayRatioY[0])) * 16);
                               break;
                           case 1:
                               MaskBuffer[1] = new Point((PointArray[1].X - (int)(BoxA * AutoMaskArrayRatioX[1])) * 16, (PointArray[1].Y - (int)(BoxA * AutoMaskArrayRatioY[1])) * 16);
                               break;
                           case 2:
                               MaskBuffer[2] = new Point((PointArray[2].X + (int)(BoxA * AutoMaskArrayRatioX[2])) * 16, (PointArray[2].Y - (int)(BoxA * AutoMaskArrayRatioY[2])) * 16);
                               break;
                           case 7:
                               MaskBuffer[7] = new Point((PointArray[3].X - (int)(BoxA * AutoMaskArrayRatioX[7])) * 16, (PointArray[3].Y - (int)(BoxA * AutoMaskArrayRatioY[7])) * 16);
                               break;
                           case 3:
                               MaskBuffer[3] = new Point((PointArray[5].X + (int)(BoxA * AutoMaskArrayRatioX[3])) * 16, (PointArray[5].Y - (int)(BoxA * AutoMaskArrayRatioY[3])) * 16);
                               break;
                           case 6:
                               MaskBuffer[6] = new Point((PointArray[6].X - (int)(BoxB * AutoMaskArrayRatioX[6])) * 16, (PointArray[6].Y + (int)(BoxB * AutoMaskArrayRatioY[6])) * 16);
                               break;
                           case 5:
                               MaskBuffer[5] = new Point((PointArray[7].X + (int)(BoxB * AutoMaskArrayRatioX[5])) * 16, (PointArray[7].Y + (int)(BoxB * AutoMaskArrayRatioY[5])) * 16);
                               break;
                           case 4:
                               MaskBuffer[4] = new Point((PointArray[8].X + (int)(BoxB * AutoMaskArrayRatioX[4])) * 16, (PointArray[8].Y + (int)(BoxB * AutoMaskArrayRatioY[4])) * 16);
                               break;
                       }
                   }
                }
                if(SPType == 12)
                {
                    // SP12 uses only four mask points. At mid 4 the method returns, so this call
                    // neither writes nor clamps entries 4 to 7.
                    if (mid > 3)
                        return;

                    // Entry 0 comes from point 0 with X and Y decreased, and entry 1 from point 2
                    // with X increased and Y decreased. Entry 2 comes from point 8 with both
                    // increased, and entry 3 from point 6 with X decreased and Y increased. Each
                    // reuses the ratio slot of the SP15 point built from the same input: 0, 2, 4
                    // and 6.
                    if (CMOSProjectorMode == 0)
                    {
                        switch (mid)
                        {
                            case 0:
                                MaskBuffer[0] = new Point((PointArray[0].X - (int)(BoxA * AutoMaskArrayRatioXD[0])) * 16, (PointArray[0].Y - (int)(BoxA * AutoMaskArrayRatioYD[0])) * 16);
                                break;
                            case 1:
                                MaskBuffer[1] = new Point((PointArray[2].X + (int)(BoxA * AutoMaskArrayRatioXD[2])) * 16, (PointArray[2].Y - (int)(BoxA * AutoMaskArrayRatioYD[2])) * 16);
                                break;
                            case 2:
                                MaskBuffer[2] = new Point((PointArray[8].X + (int)(BoxB * AutoMaskArrayRatioXD[4])) * 16, (PointArray[8].Y + (int)(BoxB * AutoMaskArrayRatioYD[4])) * 16);
                                break;
                            case 3:
                                MaskBuffer[3] = new Point((PointArray[6].X - (int)(BoxB * AutoMaskArrayRatioXD[6])) * 16, (PointArray[6].Y + (int)(BoxB * AutoMaskArrayRatioYD[6])) * 16);
                                break;
                        }
                    }
                    else
                    {
                        switch (mid)
                        {
                            case 0:
                                MaskBuffer[0] = new Point((PointArray[0].X - (int)(BoxA * AutoMaskArrayRatioX[0])) * 16, (PointArray[0].Y - (int)(BoxA * AutoMaskArrayRatioY[0])) * 16);
                                break;
                            case 1:
                                MaskBuffer[1] = new Point((PointArray[2].X + (int)(BoxA  * AutoMaskArrayRatioX[2])) * 16, (PointArray[2].Y - (int)(BoxA * AutoMaskArrayRatioY[2])) * 16);
                                break;
                            case 2:
                                MaskBuffer[2] = new Point((PointArray[8].X + (int)(BoxB  * AutoMaskArrayRatioX[4])) * 16, (PointArray[8].Y + (int)(BoxB * AutoMaskArrayRatioY[4])) * 16);
                                break;
                            case 3:
                                MaskBuffer[3] = new Point((PointArray[6].X - (int)(BoxB * AutoMaskArrayRatioX[6])) * 16, (PointArray[6].Y + (int)(BoxB  * AutoMaskArrayRatioY[6])) * 16);
                                break;
                        }
                    }
                }
                // END MAPPING TEST
                // mask position  
                if (SPType == 15)
                {
                    // The upper bound on X depends on SPType: 10240 for SP15 and 20480 for SP12.
                    // For any other SPType the switches write nothing and X has no upper bound, so
                    // only the existing entries get the lower clamps.
                    if (MaskBuffer[mid].X > 10240)
                        MaskBuffer[mid].X = 10240;
                }

                else if (SPType == 12)
                {
                    if (MaskBuffer[mid].X > 20480)
                        MaskBuffer[mid].X = 20480;
                }

                

                // For every type, X is then raised to at least 0 and Y is held within 0 to 7680;
                // for example, (-32, 8000) becomes (0, 7680).
                if (MaskBuffer[mid].X < 0)
                    MaskBuffer[mid].X = 0;




                if (MaskBuffer[mid].Y > 7680)
                    MaskBuffer[mid].Y = 7680;
                if (MaskBuffer[mid].Y < 0)
                    MaskBuffer[mid].Y = 0;

            }

        }    //end Auto mask



        /// <summary>
        /// Builds a borderless, top-most dialog centered on the screen, over a stretched warning
        /// background. A 50 by 50 picture is chosen by GenericType, and the method returns the
        /// result of ShowDialog.
        /// </summary>
        public static DialogResult UserPenTouchBoxOK(string title, string promptText, string OKText, string CancelText, bool OKCancel, int Langindex, bool GenericType)
        {
            Form form = new Form();
            Label label = new Label();
            PictureBox pb = new PictureBox();
            TextBox textBox = new TextBox();
            Button buttonOk = new Button();
            Button buttonCancel = new Button();
            System.Drawing.FontFamily f = new System.Drawing.FontFamily("Arial");
            System.Drawing.Font fon = new System.Drawing.Font(f, 11);
            String EngFontName = "Arial";
            String CtChFontName = "新細明體";

            form.Text = title;
            label.Text = promptText;
            label.BackColor = Color.Transparent;
                if(!GenericType)
                {
                    pb.Image = FENTANEX.Properties.Resources.S2_2_1;                    
                }
                    else
                {
                    pb.Image = FENTANEX.Properties.Resources.S2_2_2;                
                } 
                pb.BackColor = Color.Transparent;
                pb.SetBounds(30, 30, 50, 50);
            
            buttonOk.Text = OKText;
            buttonCancel.Text = CancelText;
            buttonOk.Font = fon;
            buttonCancel.Font = fon;
            buttonOk.Image = FENTANEX.Properties.Resources.btn_ok_p;
            buttonCancel.Image = FENTANEX.Properties.Resources.btn_cancel_n;
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;
            label.SetBounds(100, 45, 372, 13);
            label.Font = fon;
            // Language index 5 switches the label and both buttons to the 11-point font named in
            // CtChFontName. Every other index uses Arial at 10 points, replacing the 11-point
            // Arial set just before.
            if (Langindex != 5)
            {
                label.Font = new System.Drawing.Font(EngFontName, 10);
                buttonOk.Font = new System.Drawing.Font(EngFontName, 10);
                buttonCancel.Font = new System.Drawing.Font(EngFontName, 10);
            }
            else
            {
                label.Font = new System.Drawing.Font(CtChFontName, 11);
                buttonOk.Font = new System.Drawing.Font(CtChFontName, 11);
                buttonCancel.Font = new System.Drawing.Font(CtChFontName, 11);
            }


            buttonOk.SetBounds(200, 100, 72, 30);
            buttonCancel.SetBounds(289, 100, 72, 30);
            label.AutoSize = true;
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            form.ClientSize = new Size(398, 156);            
            form.Controls.AddRange(new Control[] { label, pb});   
            // The client area is at least 398 wide. It grows to label.Right plus 10 when the
            // auto-sized label, which starts at x 100, ends past 388; a label ending at 450 gives
            // a width of 460.
            form.ClientSize = new Size(Math.Max(398, label.Right + 10), form.ClientSize.Height);
            form.FormBorderStyle = FormBorderStyle.None;
            form.BackgroundImage = FENTANEX.Properties.Resources.win_popup_warning_1;
            form.BackgroundImageLayout = ImageLayout.Stretch;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;
            form.ControlBox = false;
            form.TopMost = true;
            form.Load += new EventHandler(form_Load);
            form.ShowInTaskbar = false;
            
            // ShowDialog blocks until the form closes, and its result is returned unchanged.
            DialogResult dialogResult = form.ShowDialog();
            return dialogResult;
        }

         //user processing box
        public static DialogResult UserProcessBoxWait(string title, string promptText, string OKText, string CancelText, bool OKCancel, int Langindex)
        {
            // Same layout and font rule as UserPenTouchBoxOK, but the picture is always
            // icon_popup_warning in a 50 by 44 box.
            Form form = new Form();
            Label label = new Label();
            PictureBox pb = new PictureBox();
            TextBox textBox = new TextBox();
            Button buttonOk = new Button();
            Button buttonCancel = new Button();
            System.Drawing.FontFamily f = new System.Drawing.FontFamily("Arial");
            System.Drawing.Font fon = new System.Drawing.Font(f, 11);
            String EngFontName = "Arial";
            String CtChFontName = "新細明體";

            form.Text = title;
            label.Text = promptText;
            label.BackColor = Color.Transparent;
            pb.Image = FENTANEX.Properties.Resources.icon_popup_warning;
            pb.BackColor = Color.Transparent;
            pb.SetBounds(30, 30, 50, 44);
            buttonOk.Text = OKText;
            buttonCancel.Text = CancelText;
            buttonOk.Font = fon;
            buttonCancel.Font = fon;
            buttonOk.Image = FENTANEX.Properties.Resources.btn_ok_p;
            buttonCancel.Image = FENTANEX.Properties.Resources.btn_cancel_n;
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;
            label.SetBounds(100, 45, 372, 13);
            label.Font = fon;
            if (Langindex != 5)
            {
                label.Font = new System.Drawing.Font(EngFontName, 10);
                buttonOk.Font = new System.Drawing.Font(EngFontName, 10);
                buttonCancel.Font = new System.Drawing.Font(EngFontName, 10);
            }
            else
            {
                label.Font = new System.Drawing.Font(CtChFontName, 11);
                buttonOk.Font = new System.Drawing.Font(CtChFontName, 11);
                buttonCancel.Font = new System.Drawing.Font(CtChFontName, 11);
            }

            buttonOk.SetBounds(200, 100, 72, 30);
            buttonCancel.SetBounds(289, 100, 72, 30);
            label.AutoSize = true;
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            form.ClientSize = new Size(398, 156);
            form.Controls.AddRange(new Control[] { label, pb});   
            form.ClientSize = new Size(Math.Max(398, label.Right + 10), form.ClientSize.Height);
            form.FormBorderStyle = FormBorderStyle.None;
            form.BackgroundImage = FENTANEX.Properties.Resources.win_popup_warning_1;
            form.BackgroundImageLayout = ImageLayout.Stretch;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;
            form.ControlBox = false;
            form.TopMost = true;
            form.Load += new EventHandler(form_Load);
            form.ShowInTaskbar = false;
            DialogResult dialogResult = form.ShowDialog();
            return dialogResult;

        }


        /// <summary>
        /// Same layout as the other two, but OKCancel and GenericType together pick one of four
        /// pictures: S5_3 when OKCancel is true and S1_3 otherwise, with suffix _1 or _2 for
        /// GenericType false or true. Each picture is stretched into a 40 by 40 box.
        /// </summary>
        public static DialogResult UserProcessBoxOK(string title, string promptText, string OKText, string CancelText, bool OKCancel, int Langindex, Boolean GenericType)
        {
            Form form = new Form();
            Label label = new Label();
            PictureBox pb = new PictureBox();
            TextBox textBox = new TextBox();
            Button buttonOk = new Button();
            Button buttonCancel = new Button();

            System.Drawing.FontFamily f = new System.Drawing.FontFamily("Arial");
            System.Drawing.Font fon = new System.Drawing.Font(f, 11);
            String EngFontName = "Arial";
            String CtChFontName = "新細明體";

       
            form.Text = title;
            label.Text = promptText;
            label.BackColor = Color.Transparent;
            if (OKCancel == true)
            {
                if (!GenericType)
                {
                    pb.Image = FENTANEX.Properties.Resources.S5_3_1;                   
                }
                else
                {
                    pb.Image = FENTANEX.Properties.Resources.S5_3_2;
                   
                }                                
                pb.SizeMode = PictureBoxSizeMode.StretchImage;
                pb.BackColor = Color.Transparent;                
                pb.SetBounds(30, 30, 40, 40);
            }
            else
            {                
                if (!GenericType)
                {
                    pb.Image = FENTANEX.Properties.Resources.S1_3_1; 
                }
                else
                {
                    pb.Image = FENTANEX.Properties.Resources.S1_3_2; 
                }                
                pb.SizeMode = PictureBoxSizeMode.StretchImage;
                pb.BackColor = Color.Transparent;
                pb.SetBounds(30, 30, 40, 40);
            }

            buttonOk.Text = OKText;
            buttonCancel.Text = CancelText;
            buttonOk.Font = fon;
            buttonCancel.Font = fon;
            buttonOk.Image = FENTANEX.Properties.Resources.btn_ok_p;
            buttonCancel.Image = FENTANEX.Properties.Resources.btn_cancel_n;
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;
            label.SetBounds(100, 45, 372, 13);
            label.Font = fon;
            if (Langindex != 5)
            {
                label.Font = new System.Drawing.Font(EngFontName, 10);
                buttonOk.Font = new System.Drawing.Font(EngFontName, 10);
                buttonCancel.Font = new System.Drawing.Font(EngFontName, 10);
            }
            else
            {
                label.Font = new System.Drawing.Font(CtChFontName, 11);
                buttonOk.Font = new System.Drawing.Font(CtChFontName, 11);
                buttonCancel.Font = new System.Drawing.Font(CtChFontName, 11);
            }


            buttonOk.SetBounds(200, 100, 72, 30);
            buttonCancel.SetBounds(289, 100, 72, 30);
            label.AutoSize = true;
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            form.ClientSize = new Size(398, 156);
            form.Controls.AddRange(new Control[] { label, pb});   
            form.ClientSize = new Size(Math.Max(398, label.Right + 10), form.ClientSize.Height);
            form.FormBorderStyle = FormBorderStyle.None;
            form.BackgroundImage = FENTANEX.Properties.Resources.win_popup_warning_1;
            form.BackgroundImageLayout = ImageLayout.Stretch;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;
            form.ControlBox = false;
            form.TopMost = true;
            form.Load += new EventHandler(form_Load);
            form.ShowInTaskbar = false;
            DialogResult dialogResult = form.ShowDialog();
            return dialogResult;
        }

        /// <summary>
        /// Attached to the Load event of each dialog; its body is empty, so loading adds nothing to
        /// the layout set up before ShowDialog.
        /// </summary>
        static void form_Load(object sender, EventArgs e)
        {
        }

      

        /// <summary>
        /// Ascending bubble sort on X, in place. Each pass moves the largest remaining X to the
        /// end, and only a strictly smaller X causes a swap, so points with equal X keep their
        /// order. For example, X values 30, 10, 20 become 10, 20, 30; an empty or one-point list is
        /// left unchanged.
        /// </summary>
        private void SortPointToList3x1(ref List<Point> centerPoint)
        {
            for (int i = 1; i <= centerPoint.Count - 1; i++)
            {
                for (int j = 1; j <= centerPoint.Count - i; j++)
                {
                    if (centerPoint[j].X < centerPoint[j - 1].X)
                    {
                        Point intTemp = centerPoint[j];
                        centerPoint[j] = centerPoint[j - 1];
                        centerPoint[j - 1] = intTemp;

                    }
                }
            }

        }

        /// <summary>
        /// Puts a square number of points into row-major grid order: a bubble sort on Y first, then
        /// each block of len2 points sorted by X. For nine points, indices 0-2, 3-5 and 6-8 each
        /// become one row ordered by rising X. The rows come out right only when every Y in a row
        /// is below every Y in the next row.
        /// </summary>
        private void SortPointToList(Boolean SameMode, List<Point> centerPoint)
        {


            int len = 0;
            // len2 is the truncated square root of the count. With 10 points it is 3, so only the
            // first nine are regrouped into rows and the tenth stays last after the Y sort.
            // flagArr is a field that is reallocated on every call and serves as the row buffer.
            int len2 = (int)Math.Sqrt(centerPoint.Count);
            flagArr = new Point[len2];
            for (int i = 1; i <= centerPoint.Count - 1; i++)
            {
                for (int j = 1; j <= centerPoint.Count - i; j++)
                {
                    if (centerPoint[j].Y < centerPoint[j - 1].Y)
                    {
                        Point intTemp = centerPoint[j];
                        centerPoint[j] = centerPoint[j - 1];
                        centerPoint[j - 1] = intTemp;

                    }
                }
            }

            for (; len < len2; len++)//保存行数
            {
                for (int k = 0; k < flagArr.Length; k++)//保存列数
                {
                    flagArr[k] = centerPoint[len2 * len + k];
                }
                // The row copied from position len2*len onward is sorted by X in flagArr and
                // written back to the same positions; with len 1 and len2 3, that is indices 3 to
                // 5.
                for (int i = 1; i <= flagArr.Length - 1; i++)
                {
                    for (int j = 1; j <= flagArr.Length - i; j++)
                    {
                        if (flagArr[j].X < flagArr[j - 1].X)
                        {
                            Point intTemp = flagArr[j];
                            flagArr[j] = flagArr[j - 1];
                            flagArr[j - 1] = intTemp;

                        }
                    }
                }
                for (int k = 0; k < len2; k++)
                {
                    centerPoint[len2 * len + k] = flagArr[k];
                }
            }

        }

        //---------------

        private int RectCenter(System.Drawing.Bitmap MaskImg ,ref GraphicsPath Mypath , ref List<Point> centerPoint)
            {
               // Finds blobs in the bitmap that picSizeChanged returns for scale 1, ordered by
               // size. centerPoint is cleared first, so the method returns how many centers this
               // call added to it.
               BlobCounter blobCounter = new BlobCounter();                
                int scale=1;
                int idx = 0;

                blobCounter.MinHeight = 30;
                blobCounter.MinWidth = 30;
                blobCounter.ObjectsOrder = ObjectsOrder.Size;
                
                Bitmap picbuff = picSizeChanged(MaskImg, scale);
                blobCounter.ProcessImage(picbuff);
                Rectangle[] rects = blobCounter.GetObjectsRectangles();

                centerPoint.Clear();

                foreach (Rectangle recta in rects)
                {
                    
                    // Only blobs wider and taller than 4 and narrower and shorter than 50 (times
                    // scale) are boxed in yellow. Centers use integer halves, so a box at (10,20)
                    // of 31 by 41 has its center at (25,40).
                    if (recta.Width > 4*scale && recta.Height > 4*scale && recta.Width < 50*scale && recta.Height < 50*scale)
                    {
                        Graphics g = Graphics.FromImage(picbuff);

                        using (Pen pen = new Pen(Color.Yellow, 1))
                        {
                        // mark blob on picturebox
                            g.DrawRectangle(pen, recta);
                            int pX = recta.X + recta.Width / 2;
                            int pY = recta.Y + recta.Height / 2;
                            // A center is kept only if it lies inside Mypath. Kept centers are
                            // also labelled on picbuff with their coordinates and box size, and
                            // idx counts exactly the centers added.
                            if (Mypath.IsVisible(pX, pY) == true)
                            {
                                idx++;
                                 centerPoint.Add(new Point(pX, pY));
                                PointF windowpos = new PointF(recta.X, recta.Y + recta.Height+2*scale);
                                 String sdf ="";
                                 sdf = "X= "+ pX.ToString()+ "  Y= "+ pY.ToString()+"\nSize="+ recta.Width+", "+recta.Height;
                                 g.DrawString(sdf, new Font("Arial", 10), new SolidBrush(System.Drawing.Color.LightSkyBlue), windowpos);                                                         
                            }
                        }

                        // A new Graphics is created for each accepted blob and is disposed here
                        // after drawing.
                        g.Dispose();                        
                    }
                }
                // When OutputResult is set, the annotated bitmap is saved as -Result.PNG in the
                // application's startup folder, replacing any earlier file of that name.
                if(OutputResult)   //test   debug mode  , for user to debug .
                    picbuff.Save(Application.StartupPath + @"\-Result.PNG");
 
                return idx;
           } //rectcenter end
  


    }
}
