/*
 * Switches the ink pad between its vertical and horizontal toolbars and keeps their button states,
 * icons and canvas background in step. The toolbar borders are animated with storyboards held in
 * the window-level myStoryboard01 field. Hiding one bar records the active pen or eraser in
 * CurrentMode, closes any open editor, media or pen popups, then calls the matching sync routine
 * before the other bar is shown. Other handlers save the canvas strokes to a file and signal
 * another top-level window found by its title. Still others list, pick and move the main windows
 * of other processes through Win32 calls. The chosen toolbar position is written back to an
 * existing settings file.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.IO;
using System.Media;
using System.Windows.Controls;
using System.Windows.Ink;

using System.Reflection.Emit;
using System.Diagnostics;
using System.Windows.Threading;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Printing;
using System.Management;

namespace LightPenIII 
{
    public partial class InkPadWindow : Window 
    {
        // To Hide Horizontal Menu
        public void HorToolBarHide(bool opentoolbat)
        {
            // Each call installs a fresh name scope on the window, so the storyboard's target
            // names resolve only to the elements registered here; a later call to HToVToolbarSync
            // replaces this scope with its own.
            NameScope.SetNameScope(this, new NameScope());
            this.RegisterName(this.ToolbarFakeBorderHor.Name, this.ToolbarFakeBorderHor);
            this.RegisterName(this.ToolbarRealBorderHor.Name, this.ToolbarRealBorderHor);
            System.Windows.Media.TranslateTransform MyTranslateTransformOPen = new System.Windows.Media.TranslateTransform();
            this.RegisterName("AnimatedTranslateTransform3", MyTranslateTransformOPen);
            ToolbarFakeBorderHor.RenderTransform = MyTranslateTransformOPen;

            DoubleAnimation OpenAnimation = new DoubleAnimation();
            OpenAnimation.From = 0;
            // Open grows the fake border's width from 0 to the real border's current width over
            // 0.4 s, e.g. from 0 to 640 if the real bar is 640 wide.
            OpenAnimation.To = ToolbarRealBorderHor.Width;
            OpenAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.4));
            Storyboard.SetTargetName(OpenAnimation, ToolbarFakeBorderHor.Name);
            Storyboard.SetTargetProperty(OpenAnimation, new PropertyPath(Border.WidthProperty));

            DoubleAnimation FadeInAnimation1 = new DoubleAnimation();
            FadeInAnimation1.From = 0.0;
            FadeInAnimation1.To = 1.0;
            // Fades the real horizontal bar from transparent to opaque over a full second, longer
            // than the 0.4 s width animation.
            FadeInAnimation1.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTargetName(FadeInAnimation1, ToolbarRealBorderHor.Name);
            Storyboard.SetTargetProperty(FadeInAnimation1, new PropertyPath(Border.OpacityProperty));

            DoubleAnimation CloseAnimation = new DoubleAnimation();
            // Close starts at the fake border's width as it is at call time and shrinks it to 0 in
            // 0.2 s.
            CloseAnimation.From = ToolbarFakeBorderHor.Width;
            CloseAnimation.To = 0;
            CloseAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.2));
            Storyboard.SetTargetName(CloseAnimation, ToolbarFakeBorderHor.Name);
            Storyboard.SetTargetProperty(CloseAnimation, new PropertyPath(Border.WidthProperty));

            // Create a storyboard to contain the animations.
            myStoryboard01 = new Storyboard();

            // A true argument means the horizontal bar is being hidden; false shows it.
            if (opentoolbat)
            {
             
                // Records the active tool before the bar goes away. Red, green, blue and marker
                // pens map to modes 2, 3, 4 and 5, and point erasing maps to 10; any other pen
                // colour or editing mode leaves CurrentMode unchanged.
                if (InkCanvasStatus.EditingMode == System.Windows.Controls.InkCanvasEditingMode.Ink)
                {
                    if (InkCanvasStatus.CurrentPenColor == EditingModeId.RedPen.ToString())
                    {
                        CurrentMode = 2;
                    }
                    else if (InkCanvasStatus.CurrentPenColor == EditingModeId.GreenPen.ToString())
                    {
                        CurrentMode = 3;
                    }
                    else if (InkCanvasStatus.CurrentPenColor == EditingModeId.BluePen.ToString())
                    {
                        CurrentMode = 4;
                    }
                    else if (InkCanvasStatus.CurrentPenColor == EditingModeId.MarkerPen.ToString())
                    {
                        CurrentMode = 5;
                    }
                }
                else if (InkCanvasStatus.EditingMode == System.Windows.Controls.InkCanvasEditingMode.EraseByPoint)
                {
                    CurrentMode = 10;
                }

                // If any editor bar, media bar or pen popup is open on either toolbar, all of them
                // are hidden and their toggle buttons unchecked together, so none is left floating
                // without its bar.
                if (IsEditorBarOpen || IsMediaEditorBarOpen || popDrawingTool.IsOpen || popDrawingToolHor.IsOpen || popWidth.IsOpen || popWidthHor.IsOpen)
                {
                    popEditorBar.Visibility = popMediaEditorBar.Visibility = EditorbarRealBorder.Visibility = EditorbarFakeBorder.Visibility = MediaEditorbarRealBorder.Visibility = MediaEditorbarFakeBorder.Visibility = Visibility.Hidden;
                    popEditorBarHor.Visibility = EditorbarRealBorderHor.Visibility = EditorbarFakeBorderHor.Visibility = popMediaEditorBarHor.Visibility = MediaEditorbarRealBorderHor.Visibility = MediaEditorbarFakeBorderHor.Visibility = Visibility.Hidden;
                    btn_EditorBar.IsChecked = false;
                    btn_MediaPlayerBar.IsChecked = false;
                    btn_EditorBarHor.IsChecked = false;
                    btn_MediaPlayerBarHor.IsChecked = false;
                    IsEditorBarOpen = false;
                    IsMediaEditorBarOpen = false;
                    popDrawingTool.IsOpen = false;
                    popWidth.IsOpen = false;
                    popDrawingToolHor.IsOpen = false;
                    popWidthHor.IsOpen = false;
                }

                // Add the animation to the storyboard.
                myStoryboard01.Children.Add(CloseAnimation);

                // Begin the animation.
                myStoryboard01.Begin(this);

                ToolbarFakeBorderHor.Visibility = Visibility.Hidden;
                ToolbarRealBorderHor.Visibility = Visibility.Hidden;
                mainToolbarHor.Visibility = Visibility.Hidden;
            }
            else
            {
                // Add the animation to the storyboard.
                myStoryboard01.Children.Add(OpenAnimation);
                myStoryboard01.Children.Add(FadeInAnimation1);

                // Begin the animation.
                myStoryboard01.Begin(this);

                // Copies the vertical bar's checked tools, whiteboard icons and canvas background
                // onto the horizontal bar before it becomes visible.
                VToHToolbarSync();

                ToolbarFakeBorderHor.Visibility = Visibility.Visible;
                ToolbarRealBorderHor.Visibility = Visibility.Visible;
                mainToolbarHor.Visibility = Visibility.Visible;
            }

        }

        // To Snyc Horozaion Toolbar with Vertical Toolbar
        public void VerToolBarHide(bool opentoolbat)
        {

            // HorToolbarShow takes the argument directly: it is true when the vertical bar is
            // being hidden in favour of the horizontal one.
            HorToolbarShow = opentoolbat;

            if (opentoolbat)
            {
                // Same mapping as in HorToolBarHide: pens give modes 2 to 5, the point eraser
                // gives 10, and anything else keeps the previous CurrentMode.
                if (InkCanvasStatus.EditingMode == System.Windows.Controls.InkCanvasEditingMode.Ink)
                {
                    if (InkCanvasStatus.CurrentPenColor == EditingModeId.RedPen.ToString())
                    {
                        CurrentMode = 2;
                    }
                    else if (InkCanvasStatus.CurrentPenColor == EditingModeId.GreenPen.ToString())
                    {
                        CurrentMode = 3;
                    }
                    else if (InkCanvasStatus.CurrentPenColor == EditingModeId.BluePen.ToString())
                    {
                        CurrentMode = 4;
                    }
                    else if (InkCanvasStatus.CurrentPenColor == EditingModeId.MarkerPen.ToString())
                    {
                        CurrentMode = 5;
                    }
                }
                else if (InkCanvasStatus.EditingMode == System.Windows.Controls.InkCanvasEditingMode.EraseByPoint)
                {
                    CurrentMode = 10;
                }

                // This set differs from the one in HorToolBarHide: it leaves the horizontal media
                // editor bar and btn_MediaPlayerBarHor as they are.
                if (IsEditorBarOpen || IsMediaEditorBarOpen || popDrawingTool.IsOpen || popDrawingToolHor.IsOpen || popWidth.IsOpen || popWidthHor.IsOpen)
                {
                    popEditorBar.Visibility = EditorbarRealBorder.Visibility = EditorbarFakeBorder.Visibility = Visibility.Hidden;
                    popMediaEditorBar.Visibility = MediaEditorbarRealBorder.Visibility = MediaEditorbarFakeBorder.Visibility = Visibility.Hidden;
                    popEditorBarHor.Visibility = EditorbarRealBorderHor.Visibility = EditorbarFakeBorderHor.Visibility = Visibility.Hidden;
                    btn_EditorBar.IsChecked = false;
                    btn_MediaPlayerBar.IsChecked = false;
                    btn_EditorBarHor.IsChecked = false;
                    IsEditorBarOpen = false;
                    IsMediaEditorBarOpen = false;
                    popDrawingTool.IsOpen = false;
                    popWidth.IsOpen = false;
                    popDrawingToolHor.IsOpen = false;
                    popWidthHor.IsOpen = false;
                }

                // The vertical state is pushed to the horizontal bar before the vertical bar is
                // hidden, while its buttons still hold the current selection.
                VToHToolbarSync();

                ToolbarFakeBorder.Visibility = Visibility.Hidden;
                ToolbarRealBorder.Visibility = Visibility.Hidden;
                mainToolbar.Visibility = Visibility.Hidden;
            }
            else
            {
                // Pulls the horizontal bar's state back onto the vertical bar and starts its
                // height animation before the vertical bar is made visible.
                HToVToolbarSync();
                ToolbarFakeBorder.Visibility = Visibility.Visible;
                ToolbarRealBorder.Visibility = Visibility.Visible;
                mainToolbar.Visibility = Visibility.Visible;
            }
        }

        // To Hide Horizontal Tool bar
        private void btn_HorToolBarHor_Click(object sender, RoutedEventArgs e)
        {
            // Hides the horizontal bar and shows the vertical one. HorToolbarShow is then set to
            // false after VerToolBarHide has already assigned it.
            HorToolBarHide(true);
            VerToolBarHide(false);
            HorToolbarShow = false;
            // The settings file sits under a background folder in the user's Personal folder;
            // nothing is written when the file does not exist yet.
            String dirpath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            if (System.IO.File.Exists(dirpath + "\\background\\defaultsetting.ini"))
            {
                using (TINI _tini = new TINI(System.IO.Path.Combine(dirpath + "\\background\\", "defaultsetting.ini")))
                {
                    // StartUPLocation becomes "0" when the vertical bar is aligned right and "1"
                    // for any other alignment.
                    if (ToolbarFakeBorder.HorizontalAlignment == HorizontalAlignment.Right) _tini.setKeyValue("defaults", "StartUPLocation", "0");
                    else _tini.setKeyValue("defaults", "StartUPLocation", "1");
                }
            }
        }

        /// <summary>
        /// Copies the horizontal bar's checked tools to the vertical bar and sets the vertical
        /// bar's whiteboard or normal appearance, including its height animation. Only checked
        /// states are copied, so an unchecked horizontal button never unchecks its vertical twin.
        /// </summary>
        private void HToVToolbarSync()
        {
            // A new name scope registers the vertical fake border so the storyboard can find it by
            // name; it replaces any scope set by HorToolBarHide.
            NameScope.SetNameScope(this, new NameScope());
            this.RegisterName(this.ToolbarFakeBorder.Name, this.ToolbarFakeBorder);
            System.Windows.Media.TranslateTransform MyTranslateTransformOPen = new System.Windows.Media.TranslateTransform();
            this.RegisterName("AnimatedTranslateTransform", MyTranslateTransformOPen);
            ToolbarFakeBorder.RenderTransform = MyTranslateTransformOPen;

            DoubleAnimation CloseAnimation01 = new DoubleAnimation();
            CloseAnimation01.From = ToolbarFakeBorder.Height;
            // In whiteboard mode the fake border animates to the real height minus two button
            // heights, e.g. 600 - 2 × 40 = 520 for a 600-high bar and 40-high buttons.
            CloseAnimation01.To = ToolbarRealBorder.Height - (InkCanvasStatus.btnHeight * 2); // Turn up height
            CloseAnimation01.Duration = new Duration(TimeSpan.FromSeconds(0.2));
            Storyboard.SetTargetName(CloseAnimation01, ToolbarFakeBorder.Name);
            Storyboard.SetTargetProperty(CloseAnimation01, new PropertyPath(Border.HeightProperty));

            DoubleAnimation CloseAnimation02 = new DoubleAnimation();
            CloseAnimation02.From = ToolbarFakeBorder.Height;
            // Outside whiteboard mode it animates back to the full real height. Both animations
            // start from the fake border's current height.
            CloseAnimation02.To = ToolbarRealBorder.Height;
            CloseAnimation02.Duration = new Duration(TimeSpan.FromSeconds(0.2));
            Storyboard.SetTargetName(CloseAnimation02, ToolbarFakeBorder.Name);
            Storyboard.SetTargetProperty(CloseAnimation02, new PropertyPath(Border.HeightProperty));


            // Create a storyboard to contain the animations.
            myStoryboard01 = new Storyboard();

            if (btn_PenRedHor.IsChecked == true)
            {
                btn_PenRed.IsChecked = true;
            }
            if (btn_PenGreenHor.IsChecked == true)
            {
                btn_PenGreen.IsChecked = true;
            }
            if (btn_PenBlueHor.IsChecked == true)
            {
                btn_PenBlue.IsChecked = true;
            }
            if (btn_MarkerPenHor.IsChecked == true)
            {
                btn_MarkerPen.IsChecked = true;
            }
            if (btn_PenWidthHor.IsChecked == true)
            {
                btn_PenWidth.IsChecked = true;
            }
            if (btn_EraserHor.IsChecked == true)
            {
                btn_Eraser.IsChecked = true;
            }
            if (btn_MouseHor.IsChecked == true)
            {
                btn_Mouse.IsChecked = true;
            }

            // The drawing-tool buttons on both bars follow DropShape directly, so they are set in
            // both directions rather than only when checked.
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

            // Whiteboard mode swaps three icons, checks both whiteboard toggles, and disables and
            // hides the mouse button while collapsing the on-screen keyboard button on the
            // vertical bar.
            if (b_WhiteBoardFlag)
            {
                var os1 = new GetOsInfo();

                // When the OS check returns "Vista", the vertical grid gets 17 rows here and 16
                // outside whiteboard mode.
                if (os1.getOSLegacy().ToString() == "Vista")
                {
                    UniGrid.Rows = 17;
                }

                btn_WhiteBoard_Icon.Source = (ImageSource)new BitmapImage(new Uri("pack://application:,,,/resources/Icon/BTN_WBBack.png"));
                btn_PageUp_Icon.Source = (ImageSource)new BitmapImage(new Uri("pack://application:,,,/resources/Icon/BTN_BG_Import.png"));
                btn_PageDown_Icon.Source = (ImageSource)new BitmapImage(new Uri("pack://application:,,,/resources/Icon/BTN_WB_Import.png"));

                // Add the animation to the storyboard.
                myStoryboard01.Children.Add(CloseAnimation01);

                // Begin the animation.
                myStoryboard01.Begin(this);

                btn_WhiteBoard.IsChecked = true;
                btn_WhiteBoardHor.IsChecked = true;
                btn_Mouse.IsEnabled = false;
                btn_Mouse.Visibility = Visibility.Hidden;
                btn_OSK.Visibility = Visibility.Collapsed;

                // With no whiteboard background, the stored image is dropped and the canvas turns
                // white. Otherwise Backgroundimg is used when Viewerflag is set, and bk in every
                // other case.
                if (b_WhiteBoardBackgroundFlag == false)
                {
                    BGimage = null;
                    inkCanv_draw.Background = System.Windows.Media.Brushes.White;
                }
                else if (Viewerflag == true)
                {
                    inkCanv_draw.Background = Backgroundimg;
                }
                else
                {
                    inkCanv_draw.Background = bk;
                }
            }
            else
            {
                var os1 = new GetOsInfo();

                if (os1.getOSLegacy().ToString() == "Vista")
                {
                    UniGrid.Rows = 16;
                }

                btn_WhiteBoard_Icon.Source = (ImageSource)new BitmapImage(new Uri("pack://application:,,,/resources/Icon/BTN_WB.png"));
                btn_PageUp_Icon.Source = (ImageSource)new BitmapImage(new Uri("pack://application:,,,/resources/Icon/BTN_PageUp.png"));
                btn_PageDown_Icon.Source = (ImageSource)new BitmapImage(new Uri("pack://application:,,,/resources/Icon/BTN_PageDown.png"));

                // Add the animation to the storyboard.
                myStoryboard01.Children.Add(CloseAnimation02);

                // Begin the animation.
                myStoryboard01.Begin(this);

                // Leaving whiteboard mode makes the canvas transparent and restores the mouse
                // button's enabled state and visibility.
                inkCanv_draw.Background = System.Windows.Media.Brushes.Transparent;

                if (!btn_Mouse.IsEnabled)
                {
                    btn_Mouse.IsEnabled = true;
                }

                btn_Mouse.Visibility = Visibility.Visible;
                btn_OSK.Visibility = Visibility.Visible;
                // The on-screen keyboard button is first shown, then collapsed again when the OS
                // check returns "Vista".
                if (os1.getOSLegacy().ToString() == "Vista") btn_OSK.Visibility = Visibility.Collapsed;
            }
        }

        // To Sync Vertical to Horozantol Toolbar
        private void VToHToolbarSync()
        {
            // Mirrors HToVToolbarSync in the other direction but without any animation; again,
            // only checked states are copied.
            if (btn_PenRed.IsChecked == true)
            {
                btn_PenRedHor.IsChecked = true;
            }
            if (btn_PenGreen.IsChecked == true)
            {
                btn_PenGreenHor.IsChecked = true;
            }
            if (btn_PenBlue.IsChecked == true)
            {
                btn_PenBlueHor.IsChecked = true;
            }
            if (btn_MarkerPen.IsChecked == true)
            {
                btn_MarkerPenHor.IsChecked = true;
            }
            if (btn_PenWidth.IsChecked == true)
            {
                btn_PenWidthHor.IsChecked = true;
            }
            if (btn_Eraser.IsChecked == true)
            {
                btn_EraserHor.IsChecked = true;
            }
            if (btn_Mouse.IsChecked == true)
            {
                btn_MouseHor.IsChecked = true;
            }
            // The drawing-tool toggles on both bars track DropShape, as in HToVToolbarSync.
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

            // Whiteboard mode here changes only the horizontal icons and the mouse and keyboard
            // buttons, plus both whiteboard toggles. The canvas background uses the same three-way
            // choice as the vertical path.
            if (b_WhiteBoardFlag)
            {
                var os1 = new GetOsInfo();

                btn_WhiteBoard_IconHor.Source = (ImageSource)new BitmapImage(new Uri("pack://application:,,,/resources/Icon/BTN_WBBack.png"));
                btn_PageUp_IconHor.Source = (ImageSource)new BitmapImage(new Uri("pack://application:,,,/resources/Icon/BTN_BG_Import.png"));
                btn_PageDown_IconHor.Source = (ImageSource)new BitmapImage(new Uri("pack://application:,,,/resources/Icon/BTN_WB_Import.png"));

                btn_WhiteBoard.IsChecked = true;
                btn_WhiteBoardHor.IsChecked = true;
                btn_MouseHor.IsEnabled = false;
                btn_MouseHor.Visibility = Visibility.Hidden;
                btn_OSKHor.Visibility = Visibility.Collapsed;
                if (b_WhiteBoardBackgroundFlag == false)
                {
                    BGimage = null;
                    inkCanv_draw.Background = System.Windows.Media.Brushes.White;
                }
                else if (Viewerflag == true)
                {
                    inkCanv_draw.Background = Backgroundimg;
                }
                else
                {
                    inkCanv_draw.Background = bk;
                }
            }
            else
            {
                var os1 = new GetOsInfo();
                // Only this branch adjusts UniGridHor, setting 16 columns when the OS check
                // returns "Vista".
                if (os1.getOSLegacy().ToString() == "Vista")
                {
                    UniGridHor.Columns = 16;
                }

                btn_WhiteBoard_IconHor.Source = (ImageSource)new BitmapImage(new Uri("pack://application:,,,/resources/Icon/BTN_WB.png"));
                btn_PageUp_IconHor.Source = (ImageSource)new BitmapImage(new Uri("pack://application:,,,/resources/Icon/BTN_PageUp.png"));
                btn_PageDown_IconHor.Source = (ImageSource)new BitmapImage(new Uri("pack://application:,,,/resources/Icon/BTN_PageDown.png"));

                inkCanv_draw.Background = System.Windows.Media.Brushes.Transparent;
                if (!btn_MouseHor.IsEnabled)
                {
                    btn_MouseHor.IsEnabled = true;
                }

                btn_MouseHor.Visibility = Visibility.Visible;
                btn_OSKHor.Visibility = Visibility.Visible;
                if (os1.getOSLegacy().ToString() == "Vista") btn_OSKHor.Visibility = Visibility.Collapsed;
            }
        }

        private void btn_Capture_Click(object sender, RoutedEventArgs e)
        {
            // The capture buttons on both toolbars share ExecuteVote.
            ExecuteVote();
        }

        private void btn_CaptureHor_Click(object sender, RoutedEventArgs e)
        {
            ExecuteVote();
        }

        private void btn_Send_PenHor_Click(object sender, RoutedEventArgs e)
        {
            // The receiving window is found by its exact title; FindWindow returns zero when no
            // such top-level window exists.
            IntPtr hWnd = FindWindow(null, "LightPenIII EXT");


            if (hWnd != IntPtr.Zero)
            {
                // The strokes are written in Ink Serialized Format to inkbuffer.isf under Docfile,
                // replacing any earlier file. The stream is closed before the message goes out, so
                // the file is complete when the receiver handles it.
                using (System.IO.FileStream fs = new System.IO.FileStream(Docfile + @"\inkbuffer.isf", System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    this.inkCanv_draw.Strokes.Save(fs);
                    fs.Close();
                }
                // SendMessage with id 0x8004 and no parameters blocks until the target window has
                // processed it.
                SendMessage(hWnd, 0x8004, IntPtr.Zero, IntPtr.Zero);
            }
            else
            {
                // When no window is found, the error text comes from the Msg_Send_Error resource,
                // with the Menu_About string as the caption.
                String str = this.FindResource("Menu_About") as String;     // Get Menu_About Text
                String str2 = this.FindResource("Msg_Send_Error") as String; // Get Message String 
                MessageBox.Show(str2, str);
            }
        }

        private void btn_Send_EraseHor_Click(object sender, RoutedEventArgs e)
        {
            IntPtr hWnd = FindWindow(null, "LightPenIII EXT");

            if (hWnd != IntPtr.Zero)
            {
                // Erase sends 0x8005 without writing any file.
                SendMessage(hWnd, 0x8005, IntPtr.Zero, IntPtr.Zero);
            }
            else
            {
                String str = this.FindResource("Menu_About") as String;     // Get Menu_About Text
                String str2 = this.FindResource("Msg_Send_Error") as String; // Get Message String 
                MessageBox.Show(str2, str);
            }
        }

        private void btn_Send_Erase_Click(object sender, RoutedEventArgs e)
        {
            IntPtr hWnd = FindWindow(null, "LightPenIII EXT");

            if (hWnd != IntPtr.Zero)
            {
                // Same lookup, message and error box as btn_Send_EraseHor_Click.
                SendMessage(hWnd, 0x8005, IntPtr.Zero, IntPtr.Zero);
            }
            else
            {
                String str = this.FindResource("Menu_About") as String;     // Get Menu_About Text
                String str2 = this.FindResource("Msg_Send_Error") as String; // Get Message String 
                MessageBox.Show(str2, str);
            }
        }

        private void btn_Send_Pen_Click(object sender, RoutedEventArgs e)
        {
            IntPtr hWnd = FindWindow(null, "LightPenIII EXT");

            if (hWnd != IntPtr.Zero)
            {
                // Same save-then-signal sequence as btn_Send_PenHor_Click.
                using (System.IO.FileStream fs = new System.IO.FileStream(Docfile + @"\inkbuffer.isf", System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    this.inkCanv_draw.Strokes.Save(fs);
                    fs.Close();
                }
                SendMessage(hWnd, 0x8004, IntPtr.Zero, IntPtr.Zero);
            }
            else
            {
                String str = this.FindResource("Menu_About") as String;     // Get Menu_About Text
                String str2 = this.FindResource("Msg_Send_Error") as String; // Get Message String 
                MessageBox.Show(str2, str);
            }
        }

        private void btn_Send_Back_Click(object sender, RoutedEventArgs e)
        {


        }
        private void btn_Send_Redo_Click(object sender, RoutedEventArgs e)
        {
            IntPtr hWnd = FindWindow(null, "LightPenIII EXT");

            // Redo passes id 0x8014 to whatever handle the title lookup returned, with no
            // not-found check, so no error box appears when the window is absent.
            SendMessage(hWnd, 0x8014, IntPtr.Zero, IntPtr.Zero);
        }

        private void btn_Send_Undo_Click(object sender, RoutedEventArgs e)
        {
            IntPtr hWnd = FindWindow(null, "LightPenIII EXT");

            // Undo follows the same pattern with id 0x8013.
            SendMessage(hWnd, 0x8013, IntPtr.Zero, IntPtr.Zero);
        }

        private void btn_ShowList_Click(object sender, RoutedEventArgs e)
        {

        }

        public void ShowProcess()
        {
            // The list is cleared first, so repeated calls don't append entries from earlier runs.
            lst_ProcessList.Items.Clear();
            String wName;
            // The 256-character buffer only tests whether the window has any text; the name
            // actually listed is the process's MainWindowTitle.
            StringBuilder sb = new StringBuilder(256);
            foreach (Process p in Process.GetProcesses())
            {
                // Processes without a main window have a zero handle and are skipped.
                if (p.MainWindowHandle != (IntPtr)0)
                {
                    GetWindowText(p.MainWindowHandle, sb, sb.Capacity);
                    if (sb.ToString() != String.Empty)
                    {
                        wName = p.MainWindowTitle;
                        // Two processes with the same title each add an entry, and later lookups
                        // by title cannot tell them apart.
                        lst_ProcessList.Items.Add(wName);
                    }
                }
            }
        }

        private void btn_ChangeItenLocation_Click(object sender, RoutedEventArgs e)
        {
            IntPtr hWnd = (IntPtr)0;

            // apStr holds the last title selected in the list; when it is null, the panel simply
            // closes.
            if (apStr != null)
            {
                foreach (Process p in Process.GetProcesses())
                {
                    // Every process is scanned and the last one whose title matches wins; if none
                    // match, hWnd stays zero.
                    if (p.MainWindowTitle == apStr)
                    {
                        hWnd = p.MainWindowHandle;
                    }
                }
                NaWin32.ShowWindow(hWnd, 1);
                NaWin32.ShowWindow(hWnd, 1);
                RECT r = new RECT();
                GetWindowRect(hWnd, out r);
                // Moves the window to the screen's top-left corner and keeps its size, taken from
                // its rectangle. For example, left 100, right 900, top 50 and bottom 650 give 800
                // by 600. The second argument, 0, is passed as the insert-after handle.
                SetWindowPos(hWnd, 0, 0, 0, r.right - r.left, r.bottom - r.top, 0x40);
                ProcessbarFakeBorder.Visibility = Visibility.Hidden;
            }
            else
            {
                ProcessbarFakeBorder.Visibility = Visibility.Hidden;
            }
        }

        private void btn_ChangeAllItemLocation_Click(object sender, RoutedEventArgs e)
        {
            IntPtr hWnd = (IntPtr)0;
            {
                // The count is read once, so the loop covers the entries that were listed when the
                // button was pressed.
                int j = lst_ProcessList.Items.Count;

                string tempApStr;
                for (int i = 0; i < j; i++)
                {
                    tempApStr = lst_ProcessList.Items[i].ToString();
                    // The handle is reset for each title, so a handle from the previous entry is
                    // not reused when this title has no match.
                    hWnd = (IntPtr)0;
                    foreach (Process p in Process.GetProcesses())
                    {
                        if (p.MainWindowTitle == tempApStr)
                        {
                            hWnd = p.MainWindowHandle;
                        }


                    }
                    NaWin32.ShowWindow(hWnd, 1);
                    RECT r = new RECT();
                    GetWindowRect(hWnd, out r);
                    // Each window keeps its size and goes to 0,0, with HWND_TOPMOST as the
                    // insert-after handle instead of the 0 used for a single item.
                    SetWindowPos(hWnd, (int)HWND_TOPMOST, 0, 0, r.right - r.left, r.bottom - r.top, 0x40);
                }
            }
            ProcessbarFakeBorder.Visibility = Visibility.Hidden;
        }

        private void lst_ProcessList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the selection leaves apStr at the last title picked.
            if (lst_ProcessList.SelectedItem != null)
            {
                apStr = lst_ProcessList.SelectedItem.ToString();
            }
        }

        private void btn_Send_BackALL_Click(object sender, RoutedEventArgs e)
        {

            // Opens the process panel, hides the media toolbar if it is shown, and refreshes the
            // window list.
            ProcessbarFakeBorder.Visibility = Visibility.Visible;
            if (MPToolbarRealBorder.Visibility == Visibility.Visible)
            {
                MPToolbarRealBorder.Visibility = Visibility.Hidden;
            }
            ShowProcess();
        }

        private void btn_Exit1_Click(object sender, RoutedEventArgs e)
        {
            ProcessbarFakeBorder.Visibility = Visibility.Hidden;
        }


        private void btn_PageDown_IconHor_ImageFailed(object sender, ExceptionRoutedEventArgs e)
        {

        }
    }
}
