/*
 * Starts the Windows Forms application as a single instance, using a named system mutex to tell
 * whether another copy is already running. The first instance runs DriverForm and shows any
 * escaping exception in a message box. A later instance runs no form: if a top-level window titled
 * "Error" exists, it posts WM_CLOSE to that window; otherwise it shows a localized "already
 * running" message. Either way, the later instance then exits.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using System.Management;
using System.Resources;
using System.Globalization;
using System.IO.Ports;

namespace ObdaNor
{
    static class Program
    {
        // 多重起動検知用ミューテックス
        public static System.Threading.Mutex Run;

        #region Win32API定義
        // FindWindowかFindWindowExを使ってウインドウのハンドルを取得し、取得したハンドルをWM_CLOSEに対しPostMessage
        public const int WM_CLOSE = 0x0010;

        /// <summary>
        /// Passing null as the class name makes FindWindow match a window of any class by its title
        /// alone; it returns IntPtr.Zero when none matches.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        #endregion

        /// <summary>
        /// Windows Forms needs the UI thread to be single-threaded apartment.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            bool isWasRuned = false;
            // The out value is true only when this call created the mutex named "SP12", meaning no
            // other instance holds it open.
            Run = new System.Threading.Mutex(true, "SP12", out isWasRuned);

            if (isWasRuned)
            {
                // 多重起動検知
                Run.ReleaseMutex();

                // Visual styles and text rendering must be set before the first form is created.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                try
                {
                    Application.Run(new DriverForm());
                }
                catch (Exception ex)
                {
                    // The full exception text, including the stack trace, goes to the user instead
                    // of the process ending silently.
                    MessageBox.Show(ex.ToString());
                }
                finally
                {
                    Application.Exit();
                }
            }
            else
            {
                // ログ中のエラー終了防止措置
                IntPtr hdl = FindWindow(null, "Error");
                if (hdl == IntPtr.Zero)
                {
                    string LngPath = "ObdaNor.Res.LangStr." + CultureInfo.CurrentCulture.Name;
                    // Only the two-letter language prefix picks the resource set, so "en-GB" and
                    // "en-US" both map to "en".
                    string s1 = CultureInfo.CurrentCulture.Name.Substring(0, 2);
                    string Msg_Running = "";
                    bool reverse = false;
                    switch (s1)
                    {
                        case "zh":
                            // Only "zh-CN" keeps its own name; any other Chinese culture, such as
                            // "zh-HK", uses the "zh-TW" strings.
                            if (CultureInfo.CurrentCulture.Name == "zh-CN")
                            {
                                LngPath = "ObdaNor.Res.LangStr." + CultureInfo.CurrentCulture.Name;
                            }
                            else
                            {
                                LngPath = "ObdaNor.Res.LangStr.zh-TW";
                            }
                            break;
                        case "en":
                            LngPath = "ObdaNor.Res.LangStr.en";
                            break;
                        case "ja":
                            LngPath = "ObdaNor.Res.LangStr.ja";
                            break;
                        case "fr":
                            LngPath = "ObdaNor.Res.LangStr.fr";
                            break;
                        case "de":
                            LngPath = "ObdaNor.Res.LangStr.de";
                            break;
                        case "es":
                            LngPath = "ObdaNor.Res.LangStr.es";
                            break;
                        case "it":
                            LngPath = "ObdaNor.Res.LangStr.it";
                            break;
                        case "ar":
                            LngPath = "ObdaNor.Res.LangStr.ar";
                            reverse = true;
                            break;
                        case "ko":
                            LngPath = "ObdaNor.Res.LangStr.ko";
                            break;
                        case "pt":
                            LngPath = "ObdaNor.Res.LangStr.pt";
                            break;
                        case "ru":
                            LngPath = "ObdaNor.Res.LangStr.ru";
                            break;
                        case "th":
                            LngPath = "ObdaNor.Res.LangStr.th";
                            break;
                        case "nl":
                            LngPath = "ObdaNor.Res.LangStr.nl";
                            break;
                        case "sv":
                            LngPath = "ObdaNor.Res.LangStr.sv";
                            break;
                        case "pl":
                            LngPath = "ObdaNor.Res.LangStr.pl";
                            break;
                        case "tr":
                            LngPath = "ObdaNor.Res.LangStr.tr";
                            break;
                        // Both Norwegian variants, "nn" and "nb", share the "no" resource set.
                        case "nn":
                        case "nb":
                            LngPath = "ObdaNor.Res.LangStr.no";
                            break;
                        case "da":
                            LngPath = "ObdaNor.Res.LangStr.da";
                            break;
                        default:
                            // Any language not listed, such as "fi-FI", falls back to English.
                            LngPath = "ObdaNor.Res.LangStr.en";
                            break;
                    }
                    ResourceManager _rm = new ResourceManager(LngPath, typeof(DriverForm).Assembly);
                    try
                    {
                        // The result is discarded, but GetString returns null for a missing key
                        // and calling ToString on it throws. Either this or a missing resource set
                        // sends control to the English fallback in the catch.
                        _rm.GetString("Msg_Error").ToString();
                        Msg_Running = _rm.GetString("Msg_Running").ToString();
                        if (reverse)
                        {
                            // Only for Arabic is an exclamation mark added at the start of the
                            // string.
                            Msg_Running = "!" + Msg_Running;
                        }
                    }
                    catch
                    {
                        _rm = new ResourceManager("ObdaNor.Res.LangStr.en", typeof(DriverForm).Assembly);
                        _rm.GetString("Msg_Error").ToString();
                        Msg_Running = _rm.GetString("Msg_Running").ToString();
                    }
                    MessageBox.Show(Msg_Running);
                }
                else
                {
                    // A window titled "Error" was found, so no message is shown; WM_CLOSE is
                    // posted to it instead.
                    PostMessage(hdl, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                }
                Application.Exit();
            }
        }
    }
}
