using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ObdaNor.Tests
{
    /// <summary>Auto calibration (nine dots seen by the camera) and manual calibration (nine targets touched).</summary>
    public class CalibrationTests
    {
        // dot centres in the camera frame (1280x720; the code looks at its top 430 rows), row by row
        private static readonly Point[] Dots =
        {
            new Point(300, 100), new Point(640, 100), new Point(980, 100),
            new Point(300, 215), new Point(640, 215), new Point(980, 215),
            new Point(300, 330), new Point(640, 330), new Point(980, 330)
        };

        // calibration records in the order the device keeps them (protocol.md, FE 01 20 n):
        // TL, TR, BL, BR, ML, TM, C, BM, MR, as indexes into the row-by-row grid
        private static readonly int[] RecordDot = { 0, 2, 6, 8, 3, 1, 4, 7, 5 };

        // the same records as indexes of the code's srcX/srcY (target numbers - 1)
        private static readonly int[] RecordSource = { 0, 6, 2, 8, 1, 5, 4, 3, 7 };

        private static readonly MouseEventArgs LeftClick = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);

        [Fact]
        public void AutoCalibrationFindsTheNineDotsAndWritesThemToTheDevice()
        {
            Child c = Child.Pass(typeof(CalibrationTests), nameof(AutoScenario), x =>
            {
                x.DefaultIni();
                x.Env["OBDANOR_CAMERA_IMAGE"] = NineDots(x);
            });
            Assert.Contains("Automatic setting complete", c.Said("message"));
        }

        // NewUI Calibration -> Auto -> Start: the camera sees the nine dots, then (dots off) black
        private static void AutoScenario()
        {
            Driver d = Driver.Start();
            d.Call("labelCalibrationSelect_Click", null, EventArgs.Empty);
            d.WaitForm(f => f is AutoForm);
            d.Post("pictureAuto_MouseClick", null, LeftClick);
            FieldInfo pointFrame = typeof(DriverForm).GetField("_PointBmp", BindingFlags.Instance | BindingFlags.NonPublic);
            object before = pointFrame.GetValue(d.Form);
            d.Click(d.WaitForm(f => f is AutoMsgForm), "buttonStart");
            Driver.Wait(() => pointFrame.GetValue(d.Form) != before);    // read off the UI thread, busy in the timer
            Environment.SetEnvironmentVariable("OBDANOR_CAMERA_IMAGE", null);
            Form box = d.WaitForm(f => f.Text == "Info.", 60);
            Console.WriteLine("message=" + d.TextOf(box));
            Console.Out.Flush();
            Assert.Equal(d.Get("AutoCaliStr"), d.Get("NewUI.labelCalibrationSelect.Text"));

            // the centres the code found are the dots' centres
            Assert.Equal(Dots, (List<Point>)d.Get("centerPoint"));
            // written to the device with lens correction (0x80) in the protocol's order, at 16 device units a camera pixel
            byte[] w = Device.Sent(0xFE, 0x01, 0x20).Single();
            Assert.Equal(0x89, w[4]);
            for (int j = 0; j < 9; j++)
            {
                Assert.InRange(Word(w, 5 + 6 * j) / 16.0 - Dots[RecordDot[j]].X, -3, 3);
                Assert.InRange(Word(w, 7 + 6 * j) / 16.0 - Dots[RecordDot[j]].Y, -3, 3);
            }
            // read back (FE 00 20 09), the device answers what it was sent
            float[] x = new float[9], y = new float[9];
            object[] args = { x, y };
            d.Call("GetDriverLessCalibrationData", args);
            AssertRecords(w, (float[])args[0], (float[])args[1]);
        }

        [Fact]
        public void AutoCalibrationWithoutDotsGivesTheFailMessageThenManualCalibration()
        {
            Child c = Child.Pass(typeof(CalibrationTests), nameof(NoDotsScenario), x =>
            {
                x.DefaultIni();
                x.Env["OBDANOR_CAMERA_IMAGE"] = "";     // black frames
            });
            Assert.Contains("Automatic calibration fail, please perform manual calibration", c.Said("message"));
            Assert.DoesNotContain(c.DeviceLog, r => r[1] == 0xFE && r[2] == 0x01 && r[3] == 0x20);
        }

        // tray Tooling -> Auto Calibration; the camera sees black throughout: no centres found; OK goes on to manual calibration
        private static void NoDotsScenario()
        {
            Driver d = Driver.Start();
            d.Post("Menu_CalibrationAuto_Click", null, EventArgs.Empty);
            d.Click(d.WaitForm(f => f is AutoMsgForm), "buttonStart");
            Form box = d.WaitForm(f => f.Text == "Info.", 60);
            Console.WriteLine("message=" + d.TextOf(box));
            Console.Out.Flush();
            d.Click(box, (string)d.Get("OKStr"));
            Driver.Wait(() => (int)d.Get("calibrationState") == 1);
            Assert.True((bool)d.Get("CalibrationForm.Visible"));
            d.Call("CalibrationForm_KeyDown", null, new KeyEventArgs(Keys.Escape));   // left with ESC, as a user does
            Assert.False((bool)d.Get("IntoCalibration"));
        }

        [Fact]
        public void ManualCalibrationWritesTheNineTouchedPoints() =>
            Child.Pass(typeof(CalibrationTests), nameof(ManualScenario), x =>
            {
                x.DefaultIni();
                x.Env["OBDANOR_DEVICE_INPUT"] = x.WriteFile("pen.txt", "");
            });

        // pen positions (device units) touched on the nine targets, in the order they are shown:
        // TL, ML, BL, BM, C, TM, TR, MR, BR
        private static readonly Point[] Touches =
        {
            new Point(2000, 1500), new Point(2000, 4000), new Point(2000, 6500),
            new Point(10000, 6500), new Point(10000, 4000), new Point(10000, 1500),
            new Point(18000, 1500), new Point(18000, 4000), new Point(18000, 6500)
        };

        // NewUI Calibration -> Manual: each target is touched (a pen report, then a lift)
        private static void ManualScenario()
        {
            Driver d = Driver.Start();
            d.Call("labelCalibrationSelect_Click", null, EventArgs.Empty);
            d.WaitForm(f => f is AutoForm);
            d.Call("pictureManual_MouseClick", null, LeftClick);
            Assert.Equal(1, d.Get("calibrationState"));
            File.AppendAllText(Environment.GetEnvironmentVariable("OBDANOR_DEVICE_INPUT"), string.Concat(Touches.Select(p =>
                string.Format("00 01 00 00 01 00 07 {0:X2} {1:X2} {2:X2} {3:X2}\n00 01 00 00 00\n", p.X & 0xFF, p.X >> 8, p.Y & 0xFF, p.Y >> 8))));
            Driver.Wait(() => Device.Sent(0xFE, 0x01, 0x20).Any());
            byte[] w = Device.Sent(0xFE, 0x01, 0x20).Single();
            Assert.Equal(0x09, w[4]);
            for (int j = 0; j < 9; j++)
                Assert.Equal(Touches[RecordSource[j]], new Point(Word(w, 5 + 6 * j), Word(w, 7 + 6 * j)));
            Assert.False((bool)d.Get("CalibrationForm.Visible"));  // closed: calibration over
            Assert.False((bool)d.Get("IntoCalibration"));
        }

        private static int Word(byte[] r, int i) => r[i] | r[i + 1] << 8;

        private static void AssertRecords(byte[] w, float[] x, float[] y)
        {
            for (int j = 0; j < 9; j++)
                Assert.Equal(new PointF(Word(w, 5 + 6 * j), Word(w, 7 + 6 * j)), new PointF(x[RecordSource[j]], y[RecordSource[j]]));
        }

        private static string NineDots(Child c)
        {
            string path = c.WriteFile("dots.png", "");
            using (Bitmap b = new Bitmap(1280, 720))
            using (Graphics g = Graphics.FromImage(b))
            {
                g.Clear(Color.Black);
                foreach (Point p in Dots)
                    g.FillEllipse(Brushes.White, p.X - 10, p.Y - 10, 21, 21);
                b.Save(path, ImageFormat.Png);
            }
            return path;
        }
    }
}
