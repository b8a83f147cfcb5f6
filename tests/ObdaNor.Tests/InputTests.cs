using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ObdaNor.Tests
{
    /// <summary>
    /// Pen/touch reports from the device, warped to the screen, become mouse reports, SP10 touch reports or
    /// light points for the white board, by mode, through the warp from the calibration the device holds at start;
    /// the warp is refitted from the aspect ratio's corner set. The screen is 1280x800 (16:10); the calibration's corners
    /// below warp to the screen inset by calibrationMargin 0.1.
    /// </summary>
    public class InputTests
    {
        // sensor corners of the 16:10 set: top left (500,300) and bottom right (2500,1600) -> screen (128,80), (1152,720)
        private const string TopLeft = "F4 01 2C 01", BottomRight = "C4 09 40 06";

        internal static void Prepare(Child c)
        {
            c.DefaultIni();
            c.Env["OBDANOR_DEVICE_INPUT"] = Path.Combine(c.Home, "input.txt");
            c.Env["OBDANOR_WINDOW_LOG"] = Path.Combine(c.Home, "window.log");
        }

        /// <summary>Starts the driver on a device that holds a nine-point calibration (down the left column, up the
        /// middle one, down the right one) whose corners are the 16:10 set, and waits for its start-up commands.</summary>
        private static Driver Ready()
        {
            float[] x = { 500, 500, 500, 1500, 1500, 1500, 2500, 2500, 2500 }, y = { 300, 950, 1600, 1600, 950, 300, 300, 950, 1600 };
            new DriverForm.Worker("vid_1c4d&pid_0403", 9, 10, x, y, false).DoSetDriverLessCalibrationData();
            Driver d = Driver.Start();
            Driver.Wait(() => Device.Sent(0x04, 0x00, 0x00).Any());
            return d;
        }

        /// <summary>Lets the device send the reports (kind 1 with one point each unless given whole; "" = lift). The
        /// first line is a report of no kind: the reader may still be waiting on the handle StartHID replaced, and both
        /// handles get it.</summary>
        internal static void Send(params string[] reports)
        {
            string path = Environment.GetEnvironmentVariable("OBDANOR_DEVICE_INPUT");
            File.AppendAllText(path, (File.Exists(path) ? "" : "00 00\n") + string.Concat(reports.Select(r =>
                (r == "" ? "00 01 00 00 00" : r.Length > 11 ? r : "00 01 00 00 01 00 07 " + r) + "\n")));
        }

        /// <summary>Waits for the count of reports the driver wrote that start 01 (pointer output) and returns them.</summary>
        internal static string[] Pointer(int count, int bytes)
        {
            Driver.Wait(() => Device.Sent(0x01).Count >= count);
            return Device.Sent(0x01).Select(r => Hex(r, bytes)).ToArray();
        }

        private static string Hex(byte[] r, int count) => BitConverter.ToString(r, 1, count).Replace("-", " ");

        [Fact]
        public void PenReportsBecomeMouseReportsAtTheWarpedCorners() => Child.Pass(typeof(InputTests), nameof(MouseScenario), Prepare);

        private static void MouseScenario()
        {
            Driver d = Ready();
            Send(TopLeft, BottomRight, "");
            // button 1 at (128,80) and (1152,720) scaled to 0..32768, then the release (at 0,0 as the code sends it)
            Assert.Equal(new[] { "01 00 00 01 00 01 CC 0C CC 0C", "01 00 00 01 00 01 33 73 33 73", "01 00 00 01 00 00 00 00 00 00" },
                Pointer(3, 10));
            // held within 5 pixels while the XP_RKey_timer runs its second: the next report is a right click (button 2,
            // then 0) and the lift sends nothing
            Send(TopLeft, "F6 01 2C 01", TopLeft);
            Pointer(6, 10);
            Thread.Sleep(1500);
            Send(TopLeft, "", BottomRight);
            Assert.Equal(new[] { "01 00 00 01 00 02 CC 0C CC 0C", "01 00 00 01 00 00 CC 0C CC 0C", "01 00 00 01 00 01 33 73 33 73" },
                Pointer(9, 10).Skip(6));
        }

        [Fact]
        public void TouchDeviceModeWritesSp10ContactsAndTheirRelease() => Child.Pass(typeof(InputTests), nameof(TouchScenario), Prepare);

        private static void TouchScenario()
        {
            Driver d = Ready();
            d.Set("TouchDeviceFlag", true);
            // two fingers down, both move a little, lift
            Send("00 01 00 00 02 00 07 " + TopLeft + " 01 07 " + BottomRight, "00 01 00 00 02 00 07 F8 01 2C 01 01 07 C0 09 40 06", "");
            Assert.Equal(new[] {
                "01 02 00 02 00 07 CC 0C CC 0C 01 07 33 73 33 73",
                "01 02 00 02 00 07 00 0D CC 0C 01 07 E6 72 33 73",
                "01 02 00 02 00 00 00 0D CC 0C 01 00 E6 72 33 73" },
                Pointer(3, 16));
            // three fingers, two of them 20 pixels apart, then only the first stays down: the others are released and
            // its contact goes on
            Send("00 01 00 00 03 00 07 " + TopLeft + " 01 07 1C 02 2C 01 02 07 " + BottomRight, "00 01 00 00 01 00 07 " + TopLeft);
            Assert.Equal(new[] {
                "01 02 00 01 01 00 CC 0E CC 0C",
                "01 02 00 01 02 00 33 73 33 73",
                "01 02 00 01 00 07 CC 0C CC 0C" },
                Pointer(7, 10).Skip(4));
        }

        [Fact]
        public void WhiteBoardMessagesSwitchBetweenLightPointsAndMouse() => Child.Pass(typeof(InputTests), nameof(LightPointScenario), Prepare);

        private static void LightPointScenario()
        {
            // the white board, a window of that title in a process of its own
            string exe = typeof(InputTests).Assembly.Location;
            using (Process board = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + typeof(InputTests).FullName + " " + nameof(WhiteBoard)) { UseShellExecute = false }))
                try
                {
                    Driver.Wait(() => Win32Api.FindWindow(null, "Dual Pen White Board") != IntPtr.Zero);
                    LightPoints();
                }
                finally
                {
                    board.Kill();
                }
        }

        private static void WhiteBoard()
        {
            using (new System.Threading.Timer(_ => Environment.Exit(0), null, 60000, Timeout.Infinite))   // should the scenario not end it
                Application.Run(new Form { Text = "Dual Pen White Board" });
        }

        private static void LightPoints()
        {
            Driver d = Ready();
            Assert.True((bool)d.Get("MouseorPoint"));          // the board was open at start
            Send(TopLeft, "", "00 32 00 00 01 00 07 00 40 00 40");   // a point, the lift, a pre-scaled point (kind 50)
            string log = Environment.GetEnvironmentVariable("OBDANOR_WINDOW_LOG");
            Driver.Wait(() => File.Exists(log) && File.ReadAllLines(log).Length >= 3);
            Assert.Equal(new[] { "4A 0 1,128,80", "8000 0", "4A 0 1,640,400" }, File.ReadAllLines(log));
            Assert.Equal(new[] { "01 00 00 01 00 00 00 00 00 00" }, Pointer(1, 10));   // only the lift's release

            d.Call("WndProc", Message.Create(d.Form.Handle, 0x8011, IntPtr.Zero, IntPtr.Zero));   // the board hands the pen to the mouse
            Assert.False((bool)d.Get("MouseorPoint"));
            Send(BottomRight);
            Assert.Equal("01 00 00 01 00 01 33 73 33 73", Pointer(2, 10)[1]);
            d.Call("WndProc", Message.Create(d.Form.Handle, 0x8012, IntPtr.Zero, IntPtr.Zero));
            Assert.True((bool)d.Get("MouseorPoint"));
        }

        [Fact]
        public void ResolutionChangeRefitsTheWarpAndAsksOnlyForARatioWithoutCalibration() => Child.Pass(typeof(InputTests), nameof(AspectScenario), Prepare);

        private static void AspectScenario()
        {
            Driver d = Ready();
            d.Set("screenWidth", 1024f);                          // the size of the last warp
            d.Set("screenHeight", 768f);
            d.Post("CheckScreenCaliFlag");                        // the 16:10 calibration loaded at start: refit, no prompt
            Driver.Wait(() => (float)d.Get("screenWidth") == 1280f);
            Assert.Empty(d.UI(() => Application.OpenForms.Cast<Form>().Where(f => f.Text == "Info.").ToArray()));
            AssertWarp(d);

            d.Set("screenWidth", 1024f);
            d.Set("flag1610", 0);                                 // no calibration kept for 16:10: the prompt
            d.Post("CheckScreenCaliFlag");
            Form box = d.WaitForm(f => f.Text == "Info.");
            Assert.Contains("< 0 x 0---->1280x800>", d.TextOf(box));
            d.Call("CheckScreenCaliFlag");                       // asked again while the prompt is open: nothing
            Assert.Single(d.UI(() => Application.OpenForms.Cast<Form>().Where(f => f.Text == "Info.").ToArray()));
            d.Click(box, "Cancel");
            Driver.Wait(() => (float)d.Get("screenWidth") == 1280f);
            d.UI(box.Dispose);   // Mono leaves the box undisposed; its finalizer would lay out the owner off the UI thread and fail
            Assert.Equal("16:10", d.Get("label17.Text"));
            Assert.Equal("(500,300)", d.Get("Pt1_list.Text"));
            AssertWarp(d);
        }

        private static void AssertWarp(Driver d)
        {
            Warper warper = (Warper)d.Get("warper");
            float x = 0, y = 0;
            d.UI(() => warper.warp(2500, 1600, ref x, ref y));
            Assert.Equal(1152f, x, 2);
            Assert.Equal(720f, y, 2);
        }
    }
}
