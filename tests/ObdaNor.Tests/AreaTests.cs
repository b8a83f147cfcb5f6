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
    /// <summary>
    /// Touch area from NewUI. Auto: the camera sees the four corner points, the mask (04 01 04) is written and
    /// read back. Manual: the centre point tells desktop from ceiling mounting, then the mask editor (TInstallForm).
    /// </summary>
    public class AreaTests
    {
        // spots in the camera frame (1280x720; the code looks at its top 430 rows)
        private static readonly Point Centre = new Point(640, 60);          // the centre point, desktop mounting
        private static readonly Point CentreCeiling = new Point(640, 380);  // the same seen by a camera mounted upside down
        // the four corner points, the top ones near the frame's edge
        private static readonly Point[] Corners = { new Point(200, 30), new Point(1080, 30), new Point(200, 380), new Point(1080, 380) };

        [Fact]
        public void AutoMaskWritesTheCornersTheCameraSeesAndReadsThemBack()
        {
            Child c = Child.Pass(typeof(AreaTests), nameof(AutoScenario), InputTests.Prepare);
            Assert.Contains("Automatic setting complete", c.Said("message"));
        }

        // NewUI Touch area -> Auto -> Start, the device's mask off: the camera sees the centre point, then the four
        // corner points, then black; then a touch at the top left spot
        private static void AutoScenario()
        {
            Driver d = Start(Camera("centre", Centre));
            d.Set("checkBox2.Checked", false);
            Choose(d, "pictureAuto_MouseClick");
            Driver.Wait(() => Field(d, "target")?.Parent != null);     // read off the UI thread, busy in the timer
            See(Camera("corners", Corners));
            Control text = Field(d, "DisplayText");                     // the screen's text
            Assert.Equal("System is calibrating. When you need to calibration.", text.Parent != null ? text.Text : "");
            Driver.Wait(() => Field(d, "target").Parent == null);
            See(Camera("dark"));
            Form box = d.WaitForm(f => f.Text == "Info.", 60);
            Say(d, box);
            Assert.Equal(d.Get("AutoCaliStr"), d.Get("NewUI.labelTouchAreaSelect.Text"));

            List<Point> found = (List<Point>)d.Get("centerPoint");
            for (int i = 0; i < 4; i++)
                Assert.InRange(Distance(found[i], Corners[i]), 0, 2);
            // the screen corners P1 TL, P2 TR, P3 BR, P4 BL: each spot pushed out by 1/8 of the spots' span
            // (calibration margin 0.1), 16 device units a camera pixel; P1 and P2, above the sensor, at Y 0;
            // the mask written enabled
            byte[] w = Device.Sent(0x04, 0x01, 0x04).Last();
            Assert.Equal(1, w[4]);
            Point[] mask = MaskOf(w);
            int[] spot = { 0, 1, 3, 2 };
            for (int i = 0; i < 4; i++)
            {
                Point s = Corners[spot[i]], o = Corners[3 - spot[i]];
                Assert.InRange(Distance(mask[i], new Point(16 * (s.X + (s.X - o.X) / 8), Math.Max(0, 16 * (s.Y + (s.Y - o.Y) / 8)))), 0, 160);
            }
            // read back (04 00 04): the device answers the mask it was sent; the driver keeps what it read
            object[] args = { false, new Point[4] };
            d.Call("GetMask", args);
            Assert.Equal(w[4] == 1, (bool)args[0]);
            Assert.Equal(mask, (Point[])args[1]);
            Assert.Equal(mask, new[] { "MaskP1", "MaskP2", "MaskP3", "MaskP4" }.Select(p => (Point)d.Get(p)));

            // touch goes on without a restart: the spot (16 device units a camera pixel) presses at the inset screen's
            // top left corner (128,80)
            d.Click(box, (string)d.Get("OKStr"));
            int x = found[0].X * 16, y = found[0].Y * 16;
            InputTests.Send($"{x & 255:X2} {x >> 8:X2} {y & 255:X2} {y >> 8:X2}", "");
            Assert.Equal("01 00 00 01 00 01 CC 0C CC 0C", InputTests.Pointer(1, 10)[0]);
        }

        [Fact]
        public void ManualMaskOnACeilingMountTurnsTheImageAndWritesTheCornersPlacedInTheEditor()
        {
            Child c = Child.Pass(typeof(AreaTests), nameof(ManualScenario), x => x.DefaultIni());
            Assert.Contains("Automatic setting complete", c.Said("message"));
        }

        // NewUI Touch area -> Manual -> Start: the camera sees the centre point low (ceiling mounting); in the editor
        // Darkness, then P1..P4 dragged in the preview; the editor is closed
        private static void ManualScenario()
        {
            Driver d = Start(Camera("ceiling", CentreCeiling));
            Choose(d, "pictureManual_MouseClick");
            Driver.Wait(() => Field(d, "target5")?.Parent != null);
            Driver.Wait(() => Field(d, "target5").Parent == null);
            See(Camera("dark"));
            Form editor = d.WaitForm(f => f is TInstallForm);
            Assert.Equal(d.Get("ManualCaliStr"), d.Get("NewUI.labelTouchAreaSelect.Text"));
            byte[] cmos = Device.Sent(0x03, 0x41).Single();             // CMOS image: ceiling, front
            Assert.Equal(new byte[] { 1, 1 }, cmos.Skip(3).Take(2));

            Driver.Wait(() => !(bool)d.Get("IntoCalibration"));         // the editor's frames are taken
            PictureBox preview = (PictureBox)d.Get("installationDialg.picturePreviewBox");
            Assert.NotNull(d.UI(() => preview.Image));
            d.Click(editor, "buttonDarkness");                           // photo mode with the dark gain, new frames
            Assert.Equal(0x40, Device.Sent(0x03, 0xF1, 0x01).Last()[5]);
            Driver.Wait(() => !(bool)d.Get("IntoCalibration"));

            // P1 dragged into another quarter is refused (back to its last accepted place); then P1..P4 placed,
            // symmetric about the preview's centre
            d.Click(editor, "buttonP1");
            Point before = (Point)d.Get("DMaskP1");
            Drag(d, preview, new Point(500, 300));
            Assert.Equal(before, d.Get("MaskP1"));
            Point[] placed = { new Point(100, 60), new Point(540, 60), new Point(540, 300), new Point(100, 300) };
            for (int i = 0; i < 4; i++)
            {
                d.Click(editor, "buttonP" + (i + 1));
                Drag(d, preview, placed[i]);
            }
            Button close = (Button)d.Get("installationDialg.buttonICancel");
            d.Form.BeginInvoke((Action)(() => close.PerformClick()));
            Say(d, d.WaitForm(f => f.Text == "Info.", 30));

            // written on: 32 device units a preview pixel (height by 1.5), moved a little by the lens correction,
            // which keeps the four corners symmetric about the middle of the mask (20480 x 7680)
            byte[] w = Device.Sent(0x04, 0x01, 0x04).Last();
            Assert.Equal(1, w[4]);
            Point[] mask = MaskOf(w);
            for (int i = 0; i < 4; i++)
            {
                Assert.InRange(Distance(mask[i], new Point(placed[i].X * 32, (int)(placed[i].Y / 1.5 * 32))), 0, 250);
                Assert.InRange(mask[i].X + mask[i ^ 1].X, 20478, 20482);
                Assert.InRange(mask[i].Y + mask[3 - i].Y, 7678, 7682);
            }
        }

        [Fact]
        public void AutoMaskSeeingNoPointsGivesTheFailMessageThenTheManualEditor()
        {
            Child c = Child.Pass(typeof(AreaTests), nameof(NoPointsScenario), x => x.DefaultIni());
            Assert.Contains("the projected area setting failure", c.Said("message"));
        }

        // NewUI Touch area -> Auto -> Start: the camera sees black throughout; OK goes on to the manual mask (Start),
        // whose editor opens; closed at once, before its frames are taken (ManualMaskTimer, 1 s), the driver runs on
        private static void NoPointsScenario()
        {
            Driver d = Start(Camera("dark"));
            Choose(d, "pictureAuto_MouseClick");
            Form box = d.WaitForm(f => f.Text == "Info.", 60);
            Say(d, box);
            d.Click(box, (string)d.Get("OKStr"));
            d.Click(d.WaitForm(f => f is AutoMsgForm), "buttonStart");
            d.WaitForm(f => f is TInstallForm, 30);
            Assert.Empty(Device.Sent(0x04, 0x01, 0x04));
            Button close = (Button)d.Get("installationDialg.buttonICancel");
            d.Form.BeginInvoke((Action)(() => close.PerformClick()));
            System.Threading.Thread.Sleep(2000);
            d.WaitForm(f => f.Text == "Info.");
        }

        // NewUI Touch area, then Auto or Manual in its popup, then Start in the prompt
        private static void Choose(Driver d, string pick)
        {
            d.Call("labelTouchAreaSelect_Click", null, EventArgs.Empty);
            d.WaitForm(f => f is AutoForm);
            d.Post(pick, null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            d.Click(d.WaitForm(f => f is AutoMsgForm), "buttonStart");
        }

        private static Driver Start(string camera)
        {
            See(camera);
            return Driver.Start();
        }

        // what the camera sees: white spots on black
        private static string Camera(string name, params Point[] spots)
        {
            string path = Path.Combine(Environment.GetEnvironmentVariable("HOME"), name + ".png");
            using (Bitmap b = new Bitmap(1280, 720))
            using (Graphics g = Graphics.FromImage(b))
            {
                g.Clear(Color.Black);
                foreach (Point p in spots)
                    g.FillEllipse(Brushes.White, p.X - 20, p.Y - 20, 41, 41);
                b.Save(path, ImageFormat.Png);
            }
            return path;
        }

        private static void See(string image) => Environment.SetEnvironmentVariable("OBDANOR_CAMERA_IMAGE", image);

        private static Control Field(Driver d, string name) =>
            (Control)typeof(DriverForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(d.Form);

        private static void Say(Driver d, Form box)
        {
            Console.WriteLine("message=" + d.TextOf(box));
            Console.Out.Flush();
        }

        // the left button pressed near the point, moved and released on it, as a user drags
        private static void Drag(Driver d, Control c, Point p)
        {
            foreach (var (on, x, y) in new[] { ("OnMouseDown", p.X + 10, p.Y + 10), ("OnMouseMove", p.X + 5, p.Y + 5), ("OnMouseUp", p.X, p.Y) })
                d.UI(() => Driver.Raise(c, on, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)));
        }

        private static Point[] MaskOf(byte[] r) =>
            Enumerable.Range(0, 4).Select(i => new Point(r[5 + 4 * i] | r[6 + 4 * i] << 8, r[7 + 4 * i] | r[8 + 4 * i] << 8)).ToArray();

        private static double Distance(Point a, Point b) => Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
    }
}
