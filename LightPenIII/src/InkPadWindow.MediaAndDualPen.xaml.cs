/*
 * Runs the media side bar, the dual-pen launch, the image and window lists, sending to a second
 * window, and short button lockouts. The side-bar handlers build width and fade animations on
 * fresh name scopes and close the editor bar first, so only one side bar is open at a time. Play
 * and Stop copy the current strokes and clear the canvas, then, if no window titled "Dual Pen
 * White Board" exists, disable the buttons, start timers, wait one second, save the screen to
 * screen.BMP, restore the strokes, and launch twoCanvas.exe or twoCanvasHalf.exe from the program
 * folder. One-shot WinForms timers re-enable the buttons: after 300 ms for toolbar buttons pressed
 * through their PreviewMouseUp, and after 5 seconds for dual-pen launches.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Ink;
using System.Collections.Generic;
using System.Resources;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Windows.Interop;
using WinForm = System.Windows.Forms;
using Drawing = System.Drawing;

namespace LightPenIII
{
    public partial class InkPadWindow : Window
    {
        # region Dual Pen White Board
        /// <summary>
        /// Closes the editor bar of both toolbars before toggling the media bar, so the two bars
        /// never show together.
        /// </summary>
        private void btn_MediaPlayerBar_Click(object sender, RoutedEventArgs e)
        {
            popWidth.IsOpen = popWidthHor.IsOpen = popDrawingTool.IsOpen = popDrawingToolHor.IsOpen = false;
            if (IsEditorBarOpen)
            {
                popEditorBar.Visibility = popEditorBarHor.Visibility = EditorbarRealBorder.Visibility = EditorbarRealBorderHor.Visibility = EditorbarFakeBorder.Visibility = EditorbarFakeBorderHor.Visibility = Visibility.Hidden;
                btn_EditorBar.IsChecked = false;
                btn_EditorBarHor.IsChecked = false;
                IsEditorBarOpen = false;
                popWidth.IsOpen = false;
                popWidthHor.IsOpen = false;
            }
            CurrentMode = 17;
            // A fresh scope each time, because registering the same names again in one scope
            // throws.
            NameScope.SetNameScope(this, new NameScope());
            this.RegisterName(MediaEditorbarFakeBorder.Name, MediaEditorbarFakeBorder);
            this.RegisterName(MediaEditorbarRealBorder.Name, MediaEditorbarRealBorder);
            TranslateTransform animatedTranslateTransform = new TranslateTransform();
            this.RegisterName("AnimatedTranslateTransform", animatedTranslateTransform);
            MediaEditorbarFakeBorder.RenderTransform = animatedTranslateTransform;
            // Opening: fake border width grows from 0 to the real border's width in 0.2 seconds.
            DoubleAnimation myDoubleAnimation1 = new DoubleAnimation();
            myDoubleAnimation1.From = 0;
            myDoubleAnimation1.To = MediaEditorbarRealBorder.Width;
            myDoubleAnimation1.Duration = new Duration(TimeSpan.FromSeconds(0.2));
            Storyboard.SetTargetName(myDoubleAnimation1, MediaEditorbarFakeBorder.Name);
            Storyboard.SetTargetProperty(myDoubleAnimation1, new PropertyPath(Border.WidthProperty));
            // Opening: real border fades in from 0 to 1 over one second.
            DoubleAnimation myDoubleAnimation2 = new DoubleAnimation();
            myDoubleAnimation2.From = 0;
            myDoubleAnimation2.To = 1;
            myDoubleAnimation2.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTargetName(myDoubleAnimation2, MediaEditorbarRealBorder.Name);
            Storyboard.SetTargetProperty(myDoubleAnimation2, new PropertyPath(Border.OpacityProperty));
            // Closing: fake border width shrinks from its current width to 0 in 0.2 seconds.
            DoubleAnimation myDoubleAnimation3 = new DoubleAnimation();
            myDoubleAnimation3.From = MediaEditorbarFakeBorder.Width;
            myDoubleAnimation3.To = 0;
            myDoubleAnimation3.Duration = new Duration(TimeSpan.FromSeconds(0.2));
            Storyboard.SetTargetName(myDoubleAnimation3, MediaEditorbarFakeBorder.Name);
            Storyboard.SetTargetProperty(myDoubleAnimation3, new PropertyPath(Border.WidthProperty));
            // A new storyboard that gets only the animations for the current direction, so open
            // and close never run together.
            myStoryboard01 = new Storyboard();
            if (IsMediaEditorBarOpen == false)
            {
                myStoryboard01.Children.Add(myDoubleAnimation1);
                myStoryboard01.Children.Add(myDoubleAnimation2);
                myStoryboard01.Begin(this);
                popMediaEditorBar.Visibility = MediaEditorbarRealBorder.Visibility = MediaEditorbarFakeBorder.Visibility = Visibility.Visible;
                IsMediaEditorBarOpen = true;
            }
            else
            {
                myStoryboard01.Children.Add(myDoubleAnimation3);
                myStoryboard01.Begin(this);
                // On closing, the real border hides at once while the fake border stays visible
                // during the shrink.
                popMediaEditorBar.Visibility = MediaEditorbarRealBorder.Visibility = Visibility.Hidden;
                IsMediaEditorBarOpen = false;
            }
        }


        private void btn_Pause_Click(object sender, RoutedEventArgs e)
        {
            // Matches the first window of class WMPlayerApp, with any title.
            System.IntPtr Handle = FindWindow("WMPlayerApp", null);
            if (Handle != System.IntPtr.Zero)
            {
                // Sends WM_COMMAND with a fixed command number and waits for it to be handled;
                // when no such window exists, nothing is sent.
                SendMessage(Handle, WM_COMMAND, 18808, 0);
            }
            return;
        }

        private void btn_Play_Click(object sender, RoutedEventArgs e)
        {
            PenActive = true;
            // The button's top-left corner in screen pixels.
            oldPos = btn_Play.PointToScreen(new System.Windows.Point(0, 0));
            // With an empty canvas the old copy is kept, so strokes from an earlier copy are put
            // back at the restore step.
            if (inkCanv_draw.Strokes.Count > 0)
                strBufferCopy = inkCanv_draw.Strokes.Clone();
            inkCanv_draw.Strokes.Clear();
            GetOsInfo osInfo = new GetOsInfo();
            // If a window with this title already exists, nothing is launched and the canvas stays
            // cleared.
            IntPtr Handle = FindWindow(null, "Dual Pen White Board");
            // timer1 stops itself on its first tick through Timer_Tick.
            timer1.Enabled = true;
            if (Handle == System.IntPtr.Zero)
            {

                // Play and Stop stay disabled until the 5-second timer from StartKiller calls
                // ReflashDualPen.
                btn_Play.IsEnabled = false;
                btn_Stop.IsEnabled = false;
                StartKiller();
                Showflag = false;
                // Blocks the UI thread for one second before the screen is captured.
                System.Threading.Thread.Sleep(1000);
                SaveBackGround();
                // The strokes copied above go back on the canvas after the capture.
                inkCanv_draw.Strokes.Add(strBufferCopy);
                // 1 selects twoCanvas.exe with the argument "001".
                ExecuteDualPen(1);

            }
        }

        /// <summary>
        /// Same sequence as Play, but it does not set PenActive or oldPos, and it launches
        /// twoCanvasHalf.exe.
        /// </summary>
        private void btn_Stop_Click(object sender, RoutedEventArgs e)
        {
            if (inkCanv_draw.Strokes.Count > 0)
                strBufferCopy = inkCanv_draw.Strokes.Clone();
            inkCanv_draw.Strokes.Clear();
            GetOsInfo osInfo = new GetOsInfo();
            IntPtr Handle = FindWindow(null, "Dual Pen White Board");
            timer1.Enabled = true;
            if (Handle == System.IntPtr.Zero)
            {
                btn_Play.IsEnabled = false;
                btn_Stop.IsEnabled = false;
                StartKiller();
                Showflag = false;
                System.Threading.Thread.Sleep(1000);
                SaveBackGround();
                inkCanv_draw.Strokes.Add(strBufferCopy);
                ExecuteDualPen(2);

            }
        }

        private void btn_Mute_Click(object sender, RoutedEventArgs e)
        {
            System.IntPtr Handle = FindWindow("WMPlayerApp", null);
            if (Handle != System.IntPtr.Zero)
            {
                // Same pattern as Pause with a different command number.
                SendMessage(Handle, WM_COMMAND, 84353, 0);
            }
            return;
        }

        private void btn_Send_BackALLHor_Click(object sender, RoutedEventArgs e)
        {
            // Shows the window list and hides the image list, since only one of the two is shown
            // at a time; ShowProcess is called after that.
            ProcessbarFakeBorder.Visibility = Visibility.Visible;
            if (MPToolbarRealBorder.Visibility == Visibility.Visible)
            {
                MPToolbarRealBorder.Visibility = Visibility.Hidden;
            }
            ShowProcess();
        }



        /// <summary>
        /// Mirror of the vertical media-bar handler for the horizontal toolbar's borders; its
        /// transform is registered under its own name.
        /// </summary>
        private void btn_MediaPlayerBarHor_Click(object sender, RoutedEventArgs e)
        {
            popWidth.IsOpen = popWidthHor.IsOpen = popDrawingTool.IsOpen = popDrawingToolHor.IsOpen = false;
            if (IsEditorBarOpen)
            {
                popEditorBar.Visibility = popEditorBarHor.Visibility = EditorbarRealBorder.Visibility = EditorbarRealBorderHor.Visibility = EditorbarFakeBorder.Visibility = EditorbarFakeBorderHor.Visibility = Visibility.Hidden;
                btn_EditorBar.IsChecked = false;
                btn_EditorBarHor.IsChecked = false;
                IsEditorBarOpen = false;
                popWidth.IsOpen = false;
                popWidthHor.IsOpen = false;
            }
            CurrentMode = 17;
            NameScope.SetNameScope(this, new NameScope());
            this.RegisterName(MediaEditorbarFakeBorderHor.Name, MediaEditorbarFakeBorderHor);
            this.RegisterName(MediaEditorbarRealBorderHor.Name, MediaEditorbarRealBorderHor);
            TranslateTransform animatedTranslateTransform2 = new TranslateTransform();
            this.RegisterName("AnimatedTranslateTransform2", animatedTranslateTransform2);
            MediaEditorbarFakeBorderHor.RenderTransform = animatedTranslateTransform2;
            DoubleAnimation myDoubleAnimation1 = new DoubleAnimation();
            myDoubleAnimation1.From = 0;
            myDoubleAnimation1.To = MediaEditorbarRealBorderHor.Width;
            myDoubleAnimation1.Duration = new Duration(TimeSpan.FromSeconds(0.2));
            Storyboard.SetTargetName(myDoubleAnimation1, MediaEditorbarFakeBorderHor.Name);
            Storyboard.SetTargetProperty(myDoubleAnimation1, new PropertyPath(Border.WidthProperty));
            DoubleAnimation myDoubleAnimation2 = new DoubleAnimation();
            myDoubleAnimation2.From = 0;
            myDoubleAnimation2.To = 1;
            myDoubleAnimation2.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTargetName(myDoubleAnimation2, MediaEditorbarRealBorderHor.Name);
            Storyboard.SetTargetProperty(myDoubleAnimation2, new PropertyPath(Border.OpacityProperty));
            DoubleAnimation myDoubleAnimation3 = new DoubleAnimation();
            myDoubleAnimation3.From = MediaEditorbarFakeBorderHor.Width;
            myDoubleAnimation3.To = 0;
            myDoubleAnimation3.Duration = new Duration(TimeSpan.FromSeconds(0.2));
            Storyboard.SetTargetName(myDoubleAnimation3, MediaEditorbarFakeBorderHor.Name);
            Storyboard.SetTargetProperty(myDoubleAnimation3, new PropertyPath(Border.WidthProperty));
            myStoryboard01 = new Storyboard();
            if (IsMediaEditorBarOpen == false)
            {
                myStoryboard01.Children.Add(myDoubleAnimation1);
                myStoryboard01.Children.Add(myDoubleAnimation2);
                myStoryboard01.Begin(this);
                popMediaEditorBarHor.Visibility = MediaEditorbarRealBorderHor.Visibility = MediaEditorbarFakeBorderHor.Visibility = Visibility.Visible;
                IsMediaEditorBarOpen = true;
            }
            else
            {
                myStoryboard01.Children.Add(myDoubleAnimation3);
                myStoryboard01.Begin(this);
                popMediaEditorBarHor.Visibility = MediaEditorbarRealBorderHor.Visibility = Visibility.Hidden;
                IsMediaEditorBarOpen = false;
            }
        }


        /// <summary>
        /// Same as btn_Play_Click for the horizontal toolbar, except that the strokes are copied
        /// and cleared before PenActive and oldPos are set.
        /// </summary>
        private void btn_PlayHor_Click(object sender, RoutedEventArgs e)
        {
            if (inkCanv_draw.Strokes.Count > 0)
                strBufferCopy = inkCanv_draw.Strokes.Clone();
            inkCanv_draw.Strokes.Clear();
            PenActive = true;
            oldPos = btn_PlayHor.PointToScreen(new System.Windows.Point(0, 0));
            GetOsInfo osInfo = new GetOsInfo();
            IntPtr Handle = FindWindow(null, "Dual Pen White Board");
            timer1.Enabled = true;
            if (Handle == System.IntPtr.Zero)
            {

                btn_PlayHor.IsEnabled = false;
                btn_StopHor.IsEnabled = false;
                StartKiller();
                Showflag = false;
                System.Threading.Thread.Sleep(1000);
                SaveBackGround();
                inkCanv_draw.Strokes.Add(strBufferCopy);
                ExecuteDualPen(1);

            }
        }

        /// <summary>
        /// Same command as btn_Pause_Click.
        /// </summary>
        private void btn_PauseHor_Click(object sender, RoutedEventArgs e)
        {
            System.IntPtr Handle = FindWindow("WMPlayerApp", null);
            if (Handle != System.IntPtr.Zero)
            {
                SendMessage(Handle, WM_COMMAND, 18808, 0);
            }
            return;
        }

        /// <summary>
        /// Same as btn_Stop_Click, disabling the horizontal Play and Stop buttons instead.
        /// </summary>
        private void btn_StopHor_Click(object sender, RoutedEventArgs e)
        {
            if (inkCanv_draw.Strokes.Count > 0)
                strBufferCopy = inkCanv_draw.Strokes.Clone();
            inkCanv_draw.Strokes.Clear();
            GetOsInfo osInfo = new GetOsInfo();
            IntPtr Handle = FindWindow(null, "Dual Pen White Board");
            timer1.Enabled = true;
            if (Handle == System.IntPtr.Zero)
            {
                btn_PlayHor.IsEnabled = false;
                btn_StopHor.IsEnabled = false;
                StartKiller();
                Showflag = false;
                System.Threading.Thread.Sleep(1000);
                SaveBackGround();
                inkCanv_draw.Strokes.Add(strBufferCopy);
                ExecuteDualPen(2);

            }
        }

        /// <summary>
        /// Same command as btn_Mute_Click.
        /// </summary>
        private void btn_MuteHor_Click(object sender, RoutedEventArgs e)
        {
            System.IntPtr Handle = FindWindow("WMPlayerApp", null);
            if (Handle != System.IntPtr.Zero)
            {
                SendMessage(Handle, WM_COMMAND, 84353, 0);
            }
            return;
        }


        #endregion


        #region Image List
        /// <summary>
        /// Shows the image list and hides the window list if it is shown.
        /// </summary>
        private void btn_Send_IMGList_Click(object sender, RoutedEventArgs e)
        {
            MPToolbarRealBorder.Visibility = Visibility.Visible;
            if (ProcessbarFakeBorder.Visibility == Visibility.Visible)
            {
                ProcessbarFakeBorder.Visibility = Visibility.Hidden;
            }
        }

        private void btn_LoadImage_Click(object sender, RoutedEventArgs e)
        {
            // Hides the image list.
            MPToolbarRealBorder.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Same as btn_Send_IMGList_Click for the horizontal toolbar.
        /// </summary>
        private void btn_Send_IMGListHor_Click(object sender, RoutedEventArgs e)
        {
            MPToolbarRealBorder.Visibility = Visibility.Visible;
            if (ProcessbarFakeBorder.Visibility == Visibility.Visible)
            {
                ProcessbarFakeBorder.Visibility = Visibility.Hidden;
            }
        }


        #endregion


        private void btn_DualPen_Click(object sender, RoutedEventArgs e)
        {
            // The dual-pen button just toggles the media bar that holds Play and Stop.
            btn_MediaPlayerBar_Click(null, null);

        }
        /// <summary>
        /// Stops whichever WinForms timer raised the tick, which makes timer1 and the 2-second
        /// StartKiller timer fire once; sender must be a WinForms Timer.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            (sender as System.Windows.Forms.Timer).Stop();
        }
        /// <summary>
        /// Re-enables all eight toolbar buttons that the PreviewMouseUp handlers disable, whichever
        /// one was pressed, then stops its own timer.
        /// </summary>
        private void DelayTimer_Tick(object sender, EventArgs e)
        {
            btn_WhiteBoard.IsEnabled = true;
            btn_WhiteBoardHor.IsEnabled = true;
            btn_EditorBar.IsEnabled = true;
            btn_DrawingTool.IsEnabled = true;
            btn_PenWidth.IsEnabled = true;
            btn_EditorBarHor.IsEnabled = true;
            btn_DrawingToolHor.IsEnabled = true;
            btn_PenWidthHor.IsEnabled = true;
            (sender as System.Windows.Forms.Timer).Stop();
        }
        /// <summary>
        /// Re-enables the Play and Stop buttons of both toolbars after a dual-pen launch.
        /// </summary>
        private void ReflashDualPen()
        {
            btn_Play.IsEnabled = true;
            btn_Stop.IsEnabled = true;
            btn_PlayHor.IsEnabled = true;
            btn_StopHor.IsEnabled = true;
        }


        private void KillMessageBox()//杀死确定框
        {
            // Looks for a window titled "Info." and, if it exists, posts it message 0x0010 without
            // waiting for it to be handled.
            IntPtr ptrWnd = FindWindow(null, "Info.");
            if (ptrWnd != IntPtr.Zero)
                PostMessage(ptrWnd, 0x0010, (System.IntPtr)0, (System.IntPtr)0);
        }
        /// <summary>
        /// Starts a new 300 ms one-shot timer on each call; for example, pressing the pen-width
        /// button disables it, and 300 ms later DelayTimer_Tick enables it again.
        /// </summary>
        private void StartStop()
        {
            WinForm.Timer tmrSart = new WinForm.Timer();
            tmrSart.Interval = 300;
            tmrSart.Tick += new EventHandler(DelayTimer_Tick); //创建启动事件
            tmrSart.Start();

        }

        /// <summary>
        /// The 2-second timer only stops itself; the 5-second closetimer then re-enables Play and
        /// Stop. Each call replaces the closetimer field.
        /// </summary>
        private void StartKiller()
        {
            WinForm.Timer tmrSart = new WinForm.Timer();
            tmrSart.Interval = 2000;
            tmrSart.Tick += new EventHandler(Timer_Tick); //创建启动事件
            tmrSart.Start();
            closetimer = new WinForm.Timer();
            closetimer.Interval = 5000;
            closetimer.Tick += new EventHandler(CloseTimer_Tick);//创建关闭事件
            closetimer.Start();
        }
        private void CloseTimer_Tick(object sender, EventArgs e)
        {
            ReflashDualPen();
            (sender as WinForm.Timer).Stop();
        }

        /// <summary>
        /// 1 launches twoCanvas.exe with "001"; any other value launches twoCanvasHalf.exe with no
        /// arguments. If the chosen file is missing next to the program, nothing happens and
        /// TimerClock keeps running.
        /// </summary>
        public void ExecuteDualPen(int i)
        {


            if (File.Exists(System.Windows.Forms.Application.StartupPath + (i == 1 ? "\\twoCanvas.exe" : "\\twoCanvasHalf.exe")))
            {

                // TimerClock is stopped only when a program is about to be launched.
                TimerClock.Stop();
                ProcessStartInfo vProcessInfo; ;
                if (i == 1)
                {
                    vProcessInfo = new ProcessStartInfo(System.Windows.Forms.Application.StartupPath + "\\twoCanvas.exe");
                    vProcessInfo.Arguments = "001";
                }
                else vProcessInfo = new ProcessStartInfo(System.Windows.Forms.Application.StartupPath + "\\twoCanvasHalf.exe");
                vProcessInfo.CreateNoWindow = false;
                // The program is started through the shell.
                vProcessInfo.UseShellExecute = true;

                Process vProcess = Process.Start(vProcessInfo);
                // A zero timeout returns at once, so the pen window does not wait for the launched
                // program.
                vProcess.WaitForExit(0);
                // Close releases this process object's handle; the launched program keeps running.
                vProcess.Close();

            }
        }

        #region Others
        private void btn_DualPenHor_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the horizontal media bar, which holds the horizontal Play and Stop.
            btn_MediaPlayerBarHor_Click(null, null);
        }

        private void btn_LoadImage_Right_Click(object sender, RoutedEventArgs e)
        {
            // Pages the image list view by one page to the right; the left button below pages it
            // to the left.
            ScroPageView.PageRight();
        }


        private void btn_LoadImage_Left_Click(object sender, RoutedEventArgs e)
        {
            ScroPageView.PageLeft();
        }

        private void lst_ProcessList_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        private void lst_ProcessList_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Nothing happens on a double-click with no selection; otherwise the item's text goes
            // into apStr before btn_ChangeItenLocation_Click runs.
            if (lst_ProcessList.SelectedItem != null)
            {
                apStr = lst_ProcessList.SelectedItem.ToString();
                btn_ChangeItenLocation_Click(null, null);
            }
        }

        #endregion

        #region Send2miniWB

        private void btn_Send_DisWB_Click(object sender, RoutedEventArgs e)
        {
            // Looks for the window titled "LightPenIII EXT" and sends it message 0x8007 with zero
            // parameters.
            IntPtr Handle2 = FindWindow(null, "LightPenIII EXT");
            if (Handle2 != System.IntPtr.Zero)
            {
                SendMessage(Handle2, 0x8007, IntPtr.Zero, IntPtr.Zero);
            }
            else
            {
                // When that window is not found, the Msg_Send_Error resource is shown as the
                // message, with the Menu_About resource as its caption.
                string str = this.FindResource("Menu_About") as string;
                string str2 = this.FindResource("Msg_Send_Error") as string;
                MessageBox.Show(str2, str);
            }
        }
        private void btn_Send_DisWBHor_Click(object sender, RoutedEventArgs e)
        {
            // Same as btn_Send_DisWB_Click for the horizontal toolbar.
            IntPtr Handle2 = FindWindow(null, "LightPenIII EXT");
            if (Handle2 != System.IntPtr.Zero)
            {
                SendMessage(Handle2, 0x8007, IntPtr.Zero, IntPtr.Zero);
            }
            else
            {
                string str = this.FindResource("Menu_About") as string;
                string str2 = this.FindResource("Msg_Send_Error") as string;
                MessageBox.Show(str2, str);
            }
        }
        # endregion





        private void btn_DualPen_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
        }
        private void btn_DualPenHor_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
        }
        private void btn_WhiteBoard_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // The button is disabled at mouse-up and StartStop enables it again 300 ms later, so
            // rapid clicks are ignored in between.
            btn_WhiteBoard.IsEnabled = false;
            StartStop();
        }

        private void btn_WhiteBoardHor_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Same 300 ms lockout for the horizontal whiteboard button.
            btn_WhiteBoardHor.IsEnabled = false;
            StartStop();
        }

        private void btn_Play_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void btn_Stop_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void btn_StopHor_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void btn_PlayHor_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void btn_Play_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void btn_Stop_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void btn_PlayHor_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void btn_StopHor_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void inkCanv_draw_StrokeCollected(object sender, InkCanvasStrokeCollectedEventArgs e)
        {
        }


        private void btn_EditorBar_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Same 300 ms lockout for the editor-bar button.
            btn_EditorBar.IsEnabled = false;
            StartStop();

        }

        private void btn_DrawingTool_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {

            // Same 300 ms lockout for the drawing-tool button.
            btn_DrawingTool.IsEnabled = false;
            StartStop();

        }

        private void btn_PenWidth_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {

            // Same 300 ms lockout for the pen-width button.
            btn_PenWidth.IsEnabled = false;
            StartStop();
        }

        private void btn_EditorBarHor_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Same 300 ms lockout for the horizontal editor-bar button.
            btn_EditorBarHor.IsEnabled = false;
            StartStop();
        }

        private void btn_DrawingToolHor_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {

            // Same 300 ms lockout for the horizontal drawing-tool button.
            btn_DrawingToolHor.IsEnabled = false;
            StartStop();

        }

        private void btn_PenWidthHor_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {

            // Same 300 ms lockout for the horizontal pen-width button.
            btn_PenWidthHor.IsEnabled = false;
            StartStop();
        }


        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void btn_Save_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Runs on mouse-down, before the Save click captures the screen; unless getOSLegacy
            // reports "Vista", the virtual keyboard is closed and the UI thread blocks for 500 ms.
            GetOsInfo osInfo = new GetOsInfo();
            if (osInfo.getOSLegacy().ToString() != "Vista") { virKeyboard.Close_Click(null, null); System.Threading.Thread.Sleep(500); }//先关虚拟键盘再截图

        }

        private void btn_SaveHor_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Same as btn_Save_PreviewMouseDown for the horizontal Save button.
            GetOsInfo osInfo = new GetOsInfo();
            if (osInfo.getOSLegacy().ToString() != "Vista") { virKeyboard.Close_Click(null, null); System.Threading.Thread.Sleep(500); }//先关虚拟键盘再截图
        }
    }
}
