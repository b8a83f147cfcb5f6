using System.Diagnostics;
using System.Windows;

namespace LightPenIII
{
    /// <summary>
    /// The on-screen keyboard of the OSK buttons: the system's osk.exe.
    /// </summary>
    public class VirtualKeyboard
    {
        public void Open()
        {
            Process.Start("osk.exe");
        }

        //关闭虚拟键盘
        public void Close_Click(object sender, RoutedEventArgs e)
        {
            foreach (Process proc in Process.GetProcessesByName("osk"))
            {
                proc.Kill();
            }
        }
    }
}
