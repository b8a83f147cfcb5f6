/*
 * Handles the horizontal toolbar's buttons for the ink window and moves the vertical toolbar
 * between screen sides. The whiteboard toggle flips b_WhiteBoardFlag, animates the fake toolbar
 * border, swaps icons, and picks the canvas background from the capture file, the viewer image or
 * the stored brush. Several handlers rebuild the window's NameScope before registering names,
 * because Storyboard.Begin(this) resolves animation targets by name through that scope. Toolbar
 * side changes write a StartUPLocation value into defaultsetting.ini under the Documents
 * background folder, but only when that file already exists. Many horizontal handlers forward to
 * the vertical ones, and some call other click handlers directly with null arguments.
 */
namespace LightPenIII
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Imaging;
    using System.Windows.Shapes;
    using System.Windows.Threading;
    using System.Windows.Documents.Serialization;
    using System.IO.Packaging;
    using System.IO;
    using System.Windows.Xps.Packaging;
    using System.Windows.Xps.Serialization;
    using System.Windows.Ink;
    using System.Windows.Interop;
    using Microsoft.Win32;
    using System.Windows.Automation.Peers;
    using System.Windows.Automation.Provider;
    using System.Windows.Input.Manipulations;
    using System.Windows.Input.StylusPlugIns;
    using System.Diagnostics;
    using System.Windows.Media.Effects;
    using System.Security.Principal;

    public partial class InkPadWindow : Window
    {
        private void btn_WhiteBoardHor_Click(object sender, RoutedEventArgs e)
        {
            // Ends every running process whose name starts with "osk", such as the osk.exe that
            // VirtualKeyboard.Open starts, before the toolbar changes mode.
            foreach (Process proc in Process.GetProcesses())
            {
                if (proc.ProcessName.StartsWith("osk"))
                {
                    proc.Kill();
                }
            }
            // A fresh NameScope is set on each click because RegisterName throws when a name is
            // already registered in the current scope. The storyboard started with Begin(this)
            // then finds ToolbarFakeBorderHor by this name.
            NameScope.SetNameScope(this, new NameScope());
            this.RegisterName(ToolbarFakeBorderHor.Name, ToolbarFakeBorderHor);

            TranslateTransform animatedTranslateTransform = new TranslateTransform();
            this.RegisterName("AnimatedTranslateTransform", animatedTranslateTransform);
            ToolbarFakeBorderHor.RenderTransform = animatedTranslateTransform;
            // Both animations take the fake border's Height from its current value to the real
            // border's Height in 0.2 s. Each branch below adds exactly one of them to the
            // storyboard.
            DoubleAnimation topButtons01 = new DoubleAnimation();
            topButtons01.From = ToolbarFakeBorderHor.Height;
            topButtons01.To = ToolbarRealBorderHor.Height;
            topButtons01.Duration = new Duration(TimeSpan.FromSeconds(0.2));
            Storyboard.SetTargetName(topButtons01, ToolbarFakeBorderHor.Name);
            Storyboard.SetTargetProperty(topButtons01, new PropertyPath(HeightProperty));
            DoubleAnimation topButtons02 = new DoubleAnimation();
            topButtons02.From = ToolbarFakeBorderHor.Height;
            topButtons02.To = ToolbarRealBorderHor.Height;
            topButtons02.Duration = new Duration(TimeSpan.FromSeconds(0.2));
            Storyboard.SetTargetName(topButtons02, ToolbarFakeBorderHor.Name);
            Storyboard.SetTargetProperty(topButtons02, new PropertyPath(HeightProperty));

            myStoryboard01 = new Storyboard();
            // When the flag is false this click enters whiteboard mode, and when it is true it
            // leaves it. The flag is flipped inside each branch, so this test sees the state from
            // before the click.
            if (b_WhiteBoardFlag == false)
            {
                GetOsInfo getOsInfo = new GetOsInfo();
                // On Vista the horizontal grid is set to 16 columns; on other systems Columns
                // keeps its current value.
                if (getOsInfo.getOSLegacy().ToString() == "Vista")
                {
                    UniGridHor.Columns = 16;
                }
                // In whiteboard mode the page up and page down buttons show import icons instead
                // of paging icons, and the else branch restores the paging icons.
                this.btn_WhiteBoard_IconHor.Source = new BitmapImage(new Uri("pack://application:,,,/resources/Icon/BTN_WBBack.png"));
                this.btn_PageUp_IconHor.Source = new BitmapImage(new Uri("pack://application:,,,/resources/Icon/BTN_BG_Import.png"));
                this.btn_PageDown_IconHor.Source = new BitmapImage(new Uri("pack://application:,,,/resources/Icon/BTN_WB_Import.png"));
                myStoryboard01.Children.Add(topButtons01);

                myStoryboard01.Begin(this);
                this.btn_WhiteBoard.IsChecked = true;
                this.btn_WhiteBoardHor.IsChecked = true;
                b_WhiteBoardFlag = true;
                this.btn_PenRedHor.IsChecked = true;
                // The handler is called directly with a null sender and null args to select the
                // red pen, so it has to work without reading them; the same holds for
                // btn_MouseHor_Click below.
                btn_PenRedHor_Click(null, null);
                // While the whiteboard is up, the mouse button is both disabled and hidden and the
                // keyboard button is collapsed; leaving whiteboard mode re-enables and shows them.
                btn_MouseHor.IsEnabled = false;
                btn_MouseHor.Visibility = Visibility.Hidden;
                btn_OSKHor.Visibility = Visibility.Collapsed;
                // Without the background flag the canvas becomes plain white and BGimage is
                // dropped. With the flag, the background comes from the capture file, then the
                // viewer image, then the last brush in bk, in that order of preference.
                if (b_WhiteBoardBackgroundFlag == false)
                {
                    BGimage = null;
                    this.inkCanv_draw.Background = System.Windows.Media.Brushes.White;
                }
                else
                {
                    // b_WhiteBoardFlag was set true a few lines above, so the size taken here is
                    // the primary screen bounds divided by scalefactor and truncated. For example,
                    // 1920 by 1080 with scalefactor 1.25 gives 1536 by 864.
                    if (b_WhiteBoardFlag == false)
                    {
                        this.inkCanvBg.Width = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                        this.inkCanvBg.Height = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
                    }
                    else
                    {
                        this.inkCanvBg.Width = (int)(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width / scalefactor);
                        this.inkCanvBg.Height = (int)(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height / scalefactor);
                    }
                    if (b_ScreenCaptureBackgroundFlag)
                        foreach (System.Windows.Forms.Screen i in System.Windows.Forms.Screen.AllScreens)
                        {
                            // Only the primary screen passes this test, so the capture is loaded
                            // once and decoded to that screen's pixel size.
                            if (i.Primary)
                            {
                                // The capture is read from Docfile\Capture\<strCmdLine>.BMP and
                                // copied whole into memory before the file is closed, so the
                                // bitmap holds no handle on the file. A missing file makes
                                // FileMode.Open throw FileNotFoundException out of this click
                                // handler.
                                FileStream fs = new FileStream(Docfile + "\\Capture\\" + strCmdLine + ".BMP", FileMode.Open);                                
                                BinaryReader br = new BinaryReader(fs);
                                Byte[] bytes = br.ReadBytes((Int32)fs.Length);
                                MemoryStream ms = new MemoryStream(bytes);
                                br.Close();
                                fs.Close();
                                BGimage = new BitmapImage();
                                BGimage.BeginInit();
                                BGimage.StreamSource = ms;
                                // OnLoad makes EndInit decode the whole stream at once. Both
                                // decode dimensions are forced to the screen bounds, so the image
                                // is stretched to the screen size rather than kept at its own
                                // size.
                                BGimage.CacheOption = BitmapCacheOption.OnLoad;
                                BGimage.DecodePixelWidth = i.Bounds.Width;
                                BGimage.DecodePixelHeight = i.Bounds.Height;
                                BGimage.EndInit();
                                // The brush is kept in bk, so a later toggle that does not load a
                                // new capture reuses it through the last else.
                                bk = new System.Windows.Media.ImageBrush(BGimage);
                                this.inkCanv_draw.Background = bk;
                            }
                        }
                    else if (Viewerflag)
                        this.inkCanv_draw.Background = Backgroundimg;
                    else
                        this.inkCanv_draw.Background = bk;
                }
            }
            else
            {
                GetOsInfo getOsInfo = new GetOsInfo();
                if (getOsInfo.getOSLegacy().ToString() == "Vista")
                {
                    UniGridHor.Columns = 16;
                }
                this.btn_WhiteBoard_IconHor.Source = new BitmapImage(new Uri("pack://application:,,,/resources/Icon/BTN_WB.png"));
                this.btn_PageUp_IconHor.Source = new BitmapImage(new Uri("pack://application:,,,/resources/Icon/BTN_PageUp.png"));
                this.btn_PageDown_IconHor.Source = new BitmapImage(new Uri("pack://application:,,,/resources/Icon/BTN_PageDown.png"));
                // Leaving whiteboard mode runs the same Height animation and gives the canvas a
                // transparent background.
                myStoryboard01.Children.Add(topButtons02);

                myStoryboard01.Begin(this);
                this.btn_WhiteBoard.IsChecked = false;
                this.btn_WhiteBoardHor.IsChecked = false;
                b_WhiteBoardFlag = false;
                this.inkCanv_draw.Background = System.Windows.Media.Brushes.Transparent;

                // The mouse button was disabled on entering whiteboard mode; here it is re-enabled
                // and shown. The keyboard button shows again except on Vista, where it stays
                // collapsed.
                if (btn_MouseHor.IsEnabled == false)
                {
                    btn_MouseHor.IsEnabled = true;
                }
                btn_MouseHor.Visibility = Visibility.Visible;
                btn_OSKHor.Visibility = Visibility.Visible;
                if (getOsInfo.getOSLegacy().ToString() == "Vista")
                {
                    btn_OSKHor.Visibility = Visibility.Collapsed;
                }
                btn_MouseHor.IsChecked = true;
                // Once the mouse button is checked, this switches back to mouse mode through its
                // click handler.
                btn_MouseHor_Click(null, null);
            }
        }


        /// <summary>
        /// The horizontal paging and keyboard buttons forward to the vertical toolbar's handlers
        /// with the same sender and args, so both toolbars share one behaviour.
        /// </summary>
        private void btn_PageUpHor_Click(object sender, RoutedEventArgs e)
        {
            btn_PageUp_Click(sender, e);
        }

        private void btn_PageDownHor_Click(object sender, RoutedEventArgs e)
        {
            btn_PageDown_Click(sender, e);
        }

        private void btn_EditorBarHor_Click(object sender, RoutedEventArgs e)
        {
            // Before the editor bar opens or closes, the canvas margin is cleared and the four
            // width and drawing-tool popups of both toolbars are closed.
            inkCanv_draw.Margin = new System.Windows.Thickness(0, 0, 0, 0);
            popWidth.IsOpen = popWidthHor.IsOpen = popDrawingTool.IsOpen = popDrawingToolHor.IsOpen = false;
            // If the media editor bar is open, every horizontal part of both bars is hidden and
            // both buttons are unchecked before the editor bar toggles.
            if (IsMediaEditorBarOpen)
            {
                this.popMediaEditorBarHor.Visibility = this.popEditorBarHor.Visibility = this.MediaEditorbarRealBorder.Visibility = this.EditorbarRealBorderHor.Visibility = this.MediaEditorbarFakeBorderHor.Visibility = this.EditorbarFakeBorderHor.Visibility = System.Windows.Visibility.Hidden;
                btn_MediaPlayerBarHor.IsChecked = false;
                btn_EditorBarHor.IsChecked = false;
                IsMediaEditorBarOpen = false;
                popWidthHor.IsOpen = false;
            }
            CurrentMode = 11;
            // The scope is rebuilt so that both border names and AnimatedTranslateTransform2 can
            // be registered again on every click without a duplicate-name exception.
            NameScope.SetNameScope(this, new NameScope());
            this.RegisterName(EditorbarFakeBorderHor.Name, EditorbarFakeBorderHor);
            this.RegisterName(EditorbarRealBorderHor.Name, EditorbarRealBorderHor);
            TranslateTransform animatedTranslateTransform = new TranslateTransform();
            this.RegisterName("AnimatedTranslateTransform2", animatedTranslateTransform);
            EditorbarFakeBorderHor.RenderTransform = animatedTranslateTransform;

            // Opening grows the fake border's width from 0 to the real border's Width in 0.2 s,
            // while the real border fades from opacity 0 to 1 over 1 s.
            DoubleAnimation bodyPanels01 = new DoubleAnimation();
            bodyPanels01.From = 0;
            bodyPanels01.To = EditorbarRealBorderHor.Width;
            bodyPanels01.Duration = new Duration(TimeSpan.FromSeconds(0.2));
            Storyboard.SetTargetName(bodyPanels01, EditorbarFakeBorderHor.Name);
            Storyboard.SetTargetProperty(bodyPanels01, new PropertyPath(WidthProperty));

            DoubleAnimation bodyPanels02 = new DoubleAnimation();
            bodyPanels02.From = 0;
            bodyPanels02.To = 1;
            bodyPanels02.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTargetName(bodyPanels02, EditorbarRealBorderHor.Name);
            Storyboard.SetTargetProperty(bodyPanels02, new PropertyPath(OpacityProperty));

            // Closing shrinks the fake border from its current Width to 0. After an opening run of
            // this handler, with the default HoldEnd fill, that Width reads as the end value of
            // the opening animation.
            DoubleAnimation bodyPanels03 = new DoubleAnimation();
            bodyPanels03.From = EditorbarFakeBorderHor.Width;
            bodyPanels03.To = 0;
            bodyPanels03.Duration = new Duration(TimeSpan.FromSeconds(0.2));
            Storyboard.SetTargetName(bodyPanels03, EditorbarFakeBorderHor.Name);
            Storyboard.SetTargetProperty(bodyPanels03, new PropertyPath(WidthProperty));
            myStoryboard01 = new Storyboard();
            if (IsEditorBarOpen == false)
            {
                myStoryboard01.Children.Add(bodyPanels01);
                myStoryboard01.Children.Add(bodyPanels02);
                myStoryboard01.Begin(this);
                // After the opening animation starts, the bar and both borders are made visible.
                // IsEditorBarOpen records the open state that the next click tests.
                this.popEditorBarHor.Visibility = this.EditorbarRealBorderHor.Visibility = this.EditorbarFakeBorderHor.Visibility = System.Windows.Visibility.Visible;
                btn_EditorBarHor.IsChecked = true;
                IsEditorBarOpen = true;
            }
            else
            {
                myStoryboard01.Children.Add(bodyPanels03);
                myStoryboard01.Begin(this);
                // Only the bar and the real border are hidden here; the fake border stays visible
                // while its width animates down to 0.
                this.popEditorBarHor.Visibility = this.EditorbarRealBorderHor.Visibility = System.Windows.Visibility.Hidden;
                IsEditorBarOpen = false;
            }
        }

        private void btn_OSKHor_Click(object sender, RoutedEventArgs e)
        {
            btn_OSK_Click(sender, e);
        }

        private void btn_VHorToolBar_Click(object sender, RoutedEventArgs e)
        {          
            // The vertical toolbar moves to the side it is not on. The stored StartUPLocation is 0
            // after a move to the right and 1 after a move to the left.
            if (this.ToolbarFakeBorder.HorizontalAlignment == System.Windows.HorizontalAlignment.Left)
            {
                ToolBarLeftToRightSide();
                string docfile = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // The setting is written only when defaultsetting.ini already exists in the
                // Documents background folder; otherwise no file is created.
                if (System.IO.File.Exists(docfile + "\\background\\defaultsetting.ini"))
                {
                    string inisetting = System.IO.Path.Combine(docfile+"\\background\\", "defaultsetting.ini");
                    using (TINI ini = new TINI(inisetting))
                    ini.setKeyValue("defaults", "StartUPLocation", "0");
                }
            }
            else if (this.ToolbarFakeBorder.HorizontalAlignment == System.Windows.HorizontalAlignment.Right)
            {
                ToolBarRightToLeftSide();
                string docfile = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                if (System.IO.File.Exists(docfile + "\\background\\defaultsetting.ini"))
                {
                    string inisetting = System.IO.Path.Combine(docfile + "\\background\\", "defaultsetting.ini");
                    using (TINI ini = new TINI(inisetting))
                    ini.setKeyValue("defaults", "StartUPLocation", "1");
                }
            }
        }

        private void btn_HorToolBar_Click(object sender, RoutedEventArgs e)
        {
            // Hides the vertical toolbar, shows the horizontal one, and records StartUPLocation 2
            // under the same file-exists check.
            VerToolBarHide(true);
            HorToolBarHide(false);
            HorToolbarShow = true;
            string docfile = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            if (System.IO.File.Exists(docfile + "\\background\\defaultsetting.ini"))
            {
                string inisetting = System.IO.Path.Combine(docfile + "\\background\\", "defaultsetting.ini");
                using (TINI ini = new TINI(inisetting))
                ini.setKeyValue("defaults", "StartUPLocation", "2");
            }
        }


        private void ExecuteVote()
        {
            // Nothing happens unless irs_vote.exe is in the application's startup folder. When it
            // is, TimerClock is stopped before the program starts with the argument -editor-.
            if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\irs_vote.exe"))
            {
                TimerClock.Stop();
                ProcessStartInfo StartInfo = new ProcessStartInfo(System.Windows.Forms.Application.StartupPath + "\\irs_vote.exe");
                StartInfo.Arguments = "-editor-";
                StartInfo.CreateNoWindow = false;
                StartInfo.UseShellExecute = true;
                Process tempProcess = Process.Start(StartInfo);
                // WaitForExit(0) returns at once instead of blocking, and Close only releases the
                // Process object, so the started program keeps running on its own.
                tempProcess.WaitForExit(0);
                tempProcess.Close();
            }
        }

        public void ToolBarLeftToRightSide()
        {
            GetOsInfo getOsInfo = new GetOsInfo();
            // If a shape is being drawn, its preview parts are removed and inkCanv_shape is
            // collapsed. The click count and hit testing are also reset, so no preview stays
            // behind after the move.
            if (isDrawing)
            {
                inkCanv_shape.Children.Remove(ShapeCenter);
                inkCanv_shape.Children.Remove(SecondptE);
                inkCanv_shape.Children.Remove(elips);
                inkCanv_shape.Children.Remove(rectangle);
                inkCanv_shape.Children.Remove(triangle01);
                inkCanv_shape.Children.Remove(triangle02);
                inkCanv_shape.Children.Remove(line);
                inkCanv_shape.Visibility = Visibility.Collapsed;

                ClickCount = 0;
                isDrawing = false;
                mainToolbar.IsHitTestVisible = true;
                popEditorBar.IsHitTestVisible = true;
            }
            ToolbarFakeBorder.Opacity = EditorbarFakeBorder.Opacity = MediaEditorbarFakeBorder.Opacity = 0.5;

            // Both branches set the same values: the popups are six and five buttons wide, and
            // each is shifted left by its own width. With btnWidth 50, the drawing-tool popup is
            // 300 wide at offset -300.
            if (getOsInfo.getOSLegacy().ToString() == "XP" || getOsInfo.getOSArchitectureLegacy() == 64)
            {
                popDrawingTool.Width = InkCanvasStatus.btnWidth * 6;
                popDrawingTool.HorizontalOffset = -popDrawingTool.Width;
                popWidth.Width = InkCanvasStatus.btnWidth * 5;
                popWidth.HorizontalOffset = -popWidth.Width;
            }
            else
            {
                popDrawingTool.Width = InkCanvasStatus.btnWidth * 6;
                popDrawingTool.HorizontalOffset = -popDrawingTool.Width;
                popWidth.Width = InkCanvasStatus.btnWidth * 5;
                popWidth.HorizontalOffset = -popWidth.Width;
            }
            EditorbarRealBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            EditorbarFakeBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            // The editor bar sits to the left of the right-side toolbar. Its right margin is the
            // toolbar width plus twice ScrollWidth, and its bottom margin is MenuBarHeight plus
            // two button heights. With a width of 60 and a ScrollWidth of 17, the right margin is
            // 94.
            EditorbarFakeBorder.Margin = EditorbarRealBorder.Margin = new System.Windows.Thickness(0, 0, SystemParameters.ScrollWidth * 2 + ToolbarFakeBorder.Width, SystemParameters.MenuBarHeight + (InkCanvasStatus.btnHeight)*2);

            MediaEditorbarRealBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            MediaEditorbarFakeBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            // The media bar uses the same right and bottom margins, plus a top margin of eight
            // button heights.
            MediaEditorbarFakeBorder.Margin = MediaEditorbarRealBorder.Margin = new System.Windows.Thickness(0, (InkCanvasStatus.btnHeight)*8, SystemParameters.ScrollWidth * 2 + ToolbarFakeBorder.Width, SystemParameters.MenuBarHeight + (InkCanvasStatus.btnHeight)*2);

            CloseAllMenu();
            // Any open editor or media bar is hidden, and both open flags and both buttons are
            // reset, after the margins have moved to the new side.
            if (IsEditorBarOpen || IsMediaEditorBarOpen)
            {
                this.popEditorBar.Visibility = this.EditorbarRealBorder.Visibility = this.EditorbarFakeBorder.Visibility = this.popMediaEditorBar.Visibility = this.MediaEditorbarRealBorder.Visibility = this.MediaEditorbarFakeBorder.Visibility = System.Windows.Visibility.Hidden;
                btn_EditorBar.IsChecked = false;
                IsEditorBarOpen = false;
                btn_MediaPlayerBar.IsChecked = false;
                IsMediaEditorBarOpen = false;
            }

            // A toolbar already on the right only toggles its visibility: it is hidden when
            // mainToolbar is visible and shown otherwise. A toolbar on the left is moved right and
            // shown. btn_VHorToolBar_Click calls this method only when the toolbar is on the left,
            // so from there the move is what happens.
            if (this.ToolbarFakeBorder.HorizontalAlignment == System.Windows.HorizontalAlignment.Right)
            {
                if (this.mainToolbar.IsVisible == true)
                {
                    this.ToolbarFakeBorder.Visibility = System.Windows.Visibility.Hidden;
                    this.ToolbarRealBorder.Visibility = System.Windows.Visibility.Hidden;
                    this.mainToolbar.Visibility = System.Windows.Visibility.Hidden;
                }
                else
                {
                    this.ToolbarFakeBorder.Visibility = System.Windows.Visibility.Visible;
                    this.ToolbarRealBorder.Visibility = System.Windows.Visibility.Visible;
                    this.mainToolbar.Visibility = System.Windows.Visibility.Visible;
                }
            }
            else
            {
                ToolbarFakeBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                ToolbarRealBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                ToolbarFakeBorder.Visibility = System.Windows.Visibility.Visible;
                ToolbarRealBorder.Visibility = System.Windows.Visibility.Visible;
                mainToolbar.Visibility = System.Windows.Visibility.Visible;
            }
        }

        public void ToolBarRightToLeftSide()
        {
            GetOsInfo getOsInfo = new GetOsInfo();
            if (isDrawing)
            {
                inkCanv_shape.Children.Remove(ShapeCenter);
                inkCanv_shape.Children.Remove(SecondptE);
                inkCanv_shape.Children.Remove(elips);
                inkCanv_shape.Children.Remove(rectangle);
                inkCanv_shape.Children.Remove(triangle01);
                inkCanv_shape.Children.Remove(triangle02);
                inkCanv_shape.Children.Remove(line);
                inkCanv_shape.Visibility = Visibility.Collapsed;

                ClickCount = 0;
                isDrawing = false;
                mainToolbar.IsHitTestVisible = true;
                popEditorBar.IsHitTestVisible = true;
                // Unlike the left-to-right move, this reset also restores hit testing on the media
                // editor bar.
                popMediaEditorBar.IsHitTestVisible = true;
            }
            ToolbarFakeBorder.Opacity = EditorbarFakeBorder.Opacity = MediaEditorbarFakeBorder.Opacity = 0.5;

            // On XP or a 64-bit system, the popups are offset by mainToolbar's width. Otherwise
            // they are offset by one button width plus 10, for example 60 when btnWidth is 50.
            if (getOsInfo.getOSLegacy().ToString() == "XP" || getOsInfo.getOSArchitectureLegacy() == 64)
            {
                popDrawingTool.Width = InkCanvasStatus.btnWidth * 6;
                popWidth.Width = InkCanvasStatus.btnWidth * 5;
                popDrawingTool.HorizontalOffset = mainToolbar.Width;
                popWidth.HorizontalOffset = mainToolbar.Width;
            }
            else
            {
                popDrawingTool.Width = InkCanvasStatus.btnWidth * 6;
                popWidth.Width = InkCanvasStatus.btnWidth * 5;
                popDrawingTool.HorizontalOffset = InkCanvasStatus.btnWidth+10;
                popWidth.HorizontalOffset = InkCanvasStatus.btnWidth+10;
            }
            EditorbarRealBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            EditorbarFakeBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Outside Vista, the left margin is the toolbar width plus twice ScrollWidth; on Vista
            // it is the toolbar width alone. The media bar below follows the same rule, with a top
            // margin of eight button heights.
            if (getOsInfo.getOSLegacy().ToString() != "Vista")
            {

                EditorbarFakeBorder.Margin = EditorbarRealBorder.Margin = new System.Windows.Thickness(ToolbarFakeBorder.Width + SystemParameters.ScrollWidth * 2, 0, 0, SystemParameters.MenuBarHeight + (InkCanvasStatus.btnHeight)*2);
            }
            else
            {
                EditorbarFakeBorder.Margin = EditorbarRealBorder.Margin = new System.Windows.Thickness(ToolbarFakeBorder.Width, 0, 0, SystemParameters.MenuBarHeight + (InkCanvasStatus.btnHeight)*2);
            }
            MediaEditorbarRealBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            MediaEditorbarFakeBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            if (getOsInfo.getOSLegacy().ToString() != "Vista")
            {
                MediaEditorbarFakeBorder.Margin = MediaEditorbarRealBorder.Margin = new System.Windows.Thickness(ToolbarFakeBorder.Width + SystemParameters.ScrollWidth * 2, (InkCanvasStatus.btnHeight)*8, 0, SystemParameters.MenuBarHeight + (InkCanvasStatus.btnHeight)*2);
            }
            else
            {
                MediaEditorbarFakeBorder.Margin = MediaEditorbarRealBorder.Margin = new System.Windows.Thickness(ToolbarFakeBorder.Width, (InkCanvasStatus.btnHeight)*8, 0, SystemParameters.MenuBarHeight + (InkCanvasStatus.btnHeight)*2);
            }
            CloseAllMenu();
            if (IsEditorBarOpen || IsMediaEditorBarOpen)
            {
                this.popEditorBar.Visibility = this.EditorbarRealBorder.Visibility = this.EditorbarFakeBorder.Visibility = this.popMediaEditorBar.Visibility= this.MediaEditorbarRealBorder.Visibility = this.MediaEditorbarFakeBorder.Visibility = System.Windows.Visibility.Hidden;
                btn_EditorBar.IsChecked = false;
                IsEditorBarOpen = false;
                btn_MediaPlayerBar.IsChecked = false;
                IsMediaEditorBarOpen = false;
            }

            // This mirrors the rule above: a toolbar already on the left toggles its visibility,
            // and one on the right is moved left and shown.
            if (this.ToolbarFakeBorder.HorizontalAlignment == System.Windows.HorizontalAlignment.Left)
            {
                if (this.mainToolbar.IsVisible == true)
                {
                    this.ToolbarFakeBorder.Visibility = System.Windows.Visibility.Hidden;
                    this.ToolbarRealBorder.Visibility = System.Windows.Visibility.Hidden;
                    this.mainToolbar.Visibility = System.Windows.Visibility.Hidden;
                }
                else
                {
                    this.ToolbarFakeBorder.Visibility = System.Windows.Visibility.Visible;
                    this.ToolbarRealBorder.Visibility = System.Windows.Visibility.Visible;
                    this.mainToolbar.Visibility = System.Windows.Visibility.Visible;
                }
            }
            else
            {
                ToolbarFakeBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                ToolbarRealBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                ToolbarFakeBorder.Visibility = System.Windows.Visibility.Visible;
                ToolbarRealBorder.Visibility = System.Windows.Visibility.Visible;
                mainToolbar.Visibility = System.Windows.Visibility.Visible;
            }
        }        
    }
}
