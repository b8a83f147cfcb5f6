using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ObdaNor.Tests
{
    /// <summary>The trouble viewer; the tray menu's preview, laser beam, threshold and device-setting items.</summary>
    public class TroubleAndMenuTests
    {
        [Fact]
        public void TroubleViewerShowsTheCameraAndSwitchesTheShutter() =>
            Child.Pass(typeof(TroubleAndMenuTests), nameof(TroubleViewerScenario), c =>
            {
                c.DefaultIni();
                string png = Path.Combine(c.Home, "camera.png");
                using (Bitmap b = new Bitmap(64, 36))
                {
                    using (Graphics g = Graphics.FromImage(b))
                        g.Clear(Color.FromArgb(200, 40, 40));
                    b.Save(png, ImageFormat.Png);
                }
                c.Env["OBDANOR_CAMERA_IMAGE"] = png;
            });

        private static void TroubleViewerScenario()
        {
            Driver d = Driver.Start();
            // a click on the panel's bar: Click, then MouseUp (InitialNewUI wires both)
            Control bar = (Control)d.Get("NewUI.pictureBoxTroubleBar");
            Raise(d, bar, "OnClick", EventArgs.Empty);
            Raise(d, bar, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            TroubleViewerForm viewer = (TroubleViewerForm)d.WaitForm(f => f is TroubleViewerForm);
            Assert.False((bool)d.Get("NewUI.Enabled"));
            // the live frame is the camera's picture
            Driver.Wait(() => d.UI(() => viewer.picturePreviewBox.Image) != null);
            Assert.Equal(Color.FromArgb(200, 40, 40).ToArgb(), d.UI(() => ((Bitmap)viewer.picturePreviewBox.Image).GetPixel(640, 360).ToArgb()));
            // opened with the shutter opened, then the viewer's load shows the IR light: shutter closed, laser sync on
            Assert.Equal(new byte[] { 1, 0 }, Changes(Device.Sent(0x03, 0xE1).Select(r => r[3])));
            Assert.Equal(1, Device.Sent(0x04, 0x01, 0x01).Last()[4]);
            d.Click(viewer, "buttonShutterON");
            Assert.Equal(1, Device.Sent(0x03, 0xE1).Last()[3]);
            Assert.Equal(0, Device.Sent(0x04, 0x01, 0x01).Last()[4]);
            d.Click(viewer, "buttonShutterOFF");
            Assert.Equal(0, Device.Sent(0x03, 0xE1).Last()[3]);
            Assert.Equal(1, Device.Sent(0x04, 0x01, 0x01).Last()[4]);
            int shutter = Device.Sent(0x03, 0xE1).Count;
            d.Click(viewer, "buttonCancel");
            Driver.Wait(() => (bool)d.Get("NewUI.Enabled"));
            Assert.False(d.UI(() => Application.OpenForms.OfType<TroubleViewerForm>().Any()));
            Assert.Equal(new byte[] { 0 }, Changes(Device.Sent(0x03, 0xE1).Skip(shutter).Select(r => r[3])));   // closing shuts it
        }

        [Fact]
        public void PreviewsShowTheSensorAndThePreviewExitRestarts()
        {
            Child c = Restarting(nameof(PreviewScenario), x => x.DefaultIni());
            // the quick preview's exit: shutter ring off, image loading stopped, shutter closed, then the restart
            var exit = c.DeviceLog.SkipWhile(r => !(r[1] == 0x03 && r[2] == 0xE1 && r[3] == 1)).Where(r => r[2] != 0x31)
                .Select(r => r[1].ToString("X2") + r[2].ToString("X2") + r[3].ToString("X2"));
            Assert.Equal(new[] { "03E101", "03F100", "040002", "03E100" }, Changes(exit).Take(4));
        }

        private static void PreviewScenario()
        {
            if (Driver.Restarted())
                return;
            Driver d = Driver.Start();
            // the preview items stay disabled from the start (DriverForm.Load.cs), so their handlers are called
            // full preview (tooling menu): 64x64 blocks over the whole sensor, a message with the time taken
            d.Call("Menu_PreviewTooling_Click", null, EventArgs.Empty);
            FullPreviewForm full = (FullPreviewForm)d.WaitForm(f => f is FullPreviewForm);
            d.Form.BeginInvoke((Action)(() => full.btn_fullpreview.PerformClick()));
            Form box = d.WaitForm(f => f.GetType().Name.Contains("MessageBox"), 60);
            Assert.Contains(" Sec ", d.TextOf(box));
            d.Click(box, "OK");
            Assert.Equal(180, Device.Sent(0x04, 0x01, 0x02).Count);
            CheckQuadrant(d.UI(() => (Bitmap)full.pictureBox1.Image.Clone()));
            d.UI(() => full.Close());
            Assert.Equal(0, Device.Sent(0x03, 0xE1).Last()[3]);
            Assert.True((bool)d.Get("contextMenuStrip1.Enabled"));
            // quick preview: the sensor at a quarter, scaled up; shutter check box; exit
            d.Call("PreviewWindow_Click", null, EventArgs.Empty);
            PreviewForm preview = (PreviewForm)d.WaitForm(f => f is PreviewForm);
            Driver.Wait(() => d.UI(() => preview.pictureBox1.Image) != null);
            CheckQuadrant(d.UI(() => (Bitmap)preview.pictureBox1.Image.Clone()));
            Assert.False((bool)d.Get("contextMenuStrip1.Enabled"));
            d.UI(() => preview.ShuttercheckBox.Checked = true);
            Assert.Equal(1, Device.Sent(0x03, 0xE1).Last()[3]);
            d.Click(preview, "btn_Exit");
            Thread.Sleep(10000);
            Console.WriteLine("not ended");
        }

        [Fact]
        public void LaserBeamPagesShowTheSensorAndEndInARestart() =>
            Restarting(nameof(LaserBeamScenario), x => x.DefaultIni());

        private static void LaserBeamScenario()
        {
            if (Driver.Restarted())
                return;
            Driver d = Driver.Start();
            ClickMenu(d, "toolStripMenuInstallation");                      // installation mode shows the laser beam item
            Assert.True((bool)d.Get("engmode"));
            ClickMenu(d, "toolStripMenuLaserBeam");
            Assert.False((bool)d.Get("contextMenuStrip1.Enabled"));
            d.Click(d.WaitForm(f => f is GuidanceForm), "buttonNext");
            d.Click(d.WaitForm(f => f is HaloLaserBeamForm), "buttonNext");
            d.Click(d.WaitForm(f => f is Page3Form), "buttonNext");
            LaserBeamForm laser = (LaserBeamForm)d.WaitForm(f => f is LaserBeamForm);
            Assert.Equal(1, Device.Sent(0x03, 0xF1).Last()[3]);                // photo mode on
            Driver.Wait(() => d.UI(() => laser.pictureBoxLaser.Image) != null);
            CheckQuadrant(d.UI(() => (Bitmap)laser.pictureBoxLaser.Image.Clone()));
            // right bars first, then the left bars, whose next button exits
            Assert.True(d.UI(() => Driver.AllControls(laser).First(x => x.Text == "bar R1").Visible));
            d.Click(laser, "btn_Next");
            Assert.True(d.UI(() => Driver.AllControls(laser).First(x => x.Text == "bar L1").Visible));
            Assert.Equal("Exit", d.UI(() => laser.btn_Next.Text));
            d.Click(laser, "btn_Next");
            Thread.Sleep(10000);
            Console.WriteLine("not ended");
        }

        // the first laser beam page, and pages 4 and 5's guidance labels, in the locale's language (adjustCulture) and in
        // the one the INI names (LoadMLanguageUI)
        [Fact]
        public void LaserBeamPageShowsItsTextsInTheLanguage()
        {
            Child.Pass(typeof(TroubleAndMenuTests), nameof(LaserPageScenario), c => c.DefaultIni(language: 0));
            Child.Pass(typeof(TroubleAndMenuTests), nameof(LaserPageScenario), c => c.DefaultIni(language: 14));
        }

        private static void LaserPageScenario()
        {
            bool german = Driver.Ini().Contains("Language=14");
            Driver d = Driver.Start();
            ClickMenu(d, "toolStripMenuInstallation");
            ClickMenu(d, "toolStripMenuLaserBeam");
            GuidanceForm page = (GuidanceForm)d.WaitForm(f => f is GuidanceForm);
            Assert.Equal(german ? "Nächste Seite|Beenden|Zweck|Richtung" : "Page down|Exit|Purpose|Direction",
                d.UI(() => string.Join("|", page.buttonNext.Text, page.labelExit.Text, page.labelP1Left.Text, page.labelP1Right.Text)));
            d.Click(page, "buttonNext");
            d.Click(d.WaitForm(f => f is HaloLaserBeamForm), "buttonNext");
            d.Click(d.WaitForm(f => f is Page3Form), "buttonNext");
            LaserBeamForm laser = (LaserBeamForm)d.WaitForm(f => f is LaserBeamForm);
            Assert.StartsWith(german ? "1、Dieser Bereich wird als ungültig angezeigt." : "1、This area promote invalid.", (string)d.Get("richText1.Text"));
            d.Click(laser, "btn_Next");
            Assert.True((bool)d.Get("richText2.Visible"));
            Assert.StartsWith(german ? "1、Nach der Moduswahl" : "1、Select mode after run calibration", (string)d.Get("richText2.Text"));
        }

        [Fact]
        public void ThresholdAdjustShowsTheLevelAndItsExitSavesTheParameters() =>
            Child.Pass(typeof(TroubleAndMenuTests), nameof(ThresholdScenario), c => c.DefaultIni(penMode: 0));

        private static void ThresholdScenario()
        {
            Driver d = Driver.Start();
            d.Call("notifyIcon1_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            d.Set("NewUI.ThresholdtrackBar.Value", 7);                      // threshold 34
            ClickMenu(d, "toolStripMenuThreshold");
            ThresholdForm dialog = (ThresholdForm)d.WaitForm(f => f is ThresholdForm);
            Assert.Equal(7, d.UI(() => dialog.ThresholdtrackBar.Value));
            Assert.Equal("Level:|Exit", d.UI(() => dialog.label1.Text + "|" + dialog.btn_Threshold_Exit.Text));
            Assert.False((bool)d.Get("contextMenuStrip1.Enabled"));
            for (int level = 7; level > 2; level--)                         // the user moves the level with the arrow keys
                Raise(d, dialog.ThresholdtrackBar, "OnKeyDown", new KeyEventArgs(Keys.Left));
            Assert.Equal(0x38, Device.Sent(0x04, 0x01, 0x10).Last()[6]);     // threshold 56
            for (int level = 2; level < 9; level++)
                Raise(d, dialog.ThresholdtrackBar, "OnKeyDown", new KeyEventArgs(Keys.Right));
            Assert.Equal(0x1B, Device.Sent(0x04, 0x01, 0x10).Last()[6]);     // threshold 27
            int saved = Device.Sent(0xFE, 0x01, 0x30).Count;
            d.Click(dialog, "btn_Threshold_Exit");
            Assert.Equal(saved + 1, Device.Sent(0xFE, 0x01, 0x30).Count);
            Assert.True((bool)d.Get("contextMenuStrip1.Enabled"));
            Assert.False(d.UI(() => Application.OpenForms.OfType<ThresholdForm>().Any()));
        }

        [Fact]
        public void DeviceSettingsSendTheirCommandsAndTheDigitizerCheckSaysWhenThereIsNone() =>
            Child.Pass(typeof(TroubleAndMenuTests), nameof(DeviceSettingsScenario), c => c.DefaultIni());

        private static void DeviceSettingsScenario()
        {
            Driver d = Driver.Start();
            d.UI(() => ((RadioButton)d.Get("radioCeiling")).Checked = true);
            Assert.Equal(new byte[] { 1, 1 }, Device.Sent(0x03, 0x41).Last().Skip(3).Take(2));
            d.UI(() => ((RadioButton)d.Get("radioFront")).Checked = true);
            Assert.Equal(new byte[] { 0, 1 }, Device.Sent(0x03, 0x41).Last().Skip(3).Take(2));
            d.Set("numeric_AGain.Value", 40m);
            Assert.Equal(40, Device.Sent(0x03, 0x31).Last()[3]);
            Assert.Equal("1.25 X", d.Get("Gainlabel.Text"));
            d.Set("numeric_smoothing.Value", 3m);
            Assert.Equal(3, Device.Sent(0x03, 0xD1).Last()[3]);
            d.Post("deviceCheckToolStripMenuItem_Click", null, EventArgs.Empty);   // no digitizer under the stand-in
            Form box = d.WaitForm(f => f.GetType().Name.Contains("MessageBox"));
            Assert.Equal("Info.|OK|Please re-plug the device", d.TextOf(box).TrimEnd('|'));
            d.Click(box, "OK");
            // Mono keeps the closed box among the driver's owned forms; their finalizers at exit would lay out disposed fonts
            d.UI(() => Array.ForEach(d.Form.OwnedForms, d.Form.RemoveOwnedForm));
        }

        // Run from the driver's build folder, tray LightPenIII finds LightPenIII.exe there and starts it (WPF
        // does not run under Mono, so it ends at once) instead of saying "Could Not found LightPenIII".
        [Fact]
        public void TrayLightPenIIIStartsTheProgramBuiltBesideTheDriver() =>
            Child.Pass(typeof(TroubleAndMenuTests), nameof(LightPenIIIScenario), c => c.DefaultIni());

        private static void LightPenIIIScenario()
        {
            Directory.SetCurrentDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../ObdaNor/bin/Debug/net48"));
            Driver d = Driver.Start();
            d.Form.BeginInvoke((Action)((ToolStripMenuItem)d.Get("ExecuteLightPenIII")).PerformClick);
            Assert.Throws<TimeoutException>(() => d.WaitForm(f => f.GetType().Name.Contains("MessageBox"), 5));
        }

        private static void Raise(Driver d, Control c, string on, EventArgs e) => d.UI(() => Driver.Raise(c, on, e));

        /// <summary>The values with repeats dropped: the driver sends a command again when another reply came first.</summary>
        private static T[] Changes<T>(System.Collections.Generic.IEnumerable<T> values) =>
            values.Where((v, i) => i == 0 || !Equals(v, values.ElementAt(i - 1))).ToArray();

        private static void CheckQuadrant(Bitmap shot)
        {
            // the sensor sees a bright top-left quadrant (x < 376, y < 240)
            Assert.Equal(Color.White.ToArgb(), shot.GetPixel(100, 100).ToArgb());
            Assert.Equal(Color.Black.ToArgb(), shot.GetPixel(600, 100).ToArgb());
            Assert.Equal(Color.Black.ToArgb(), shot.GetPixel(100, 400).ToArgb());
        }

        /// <summary>Clicks a tray menu item, which must sit in contextMenuStrip1 and be enabled.</summary>
        private static void ClickMenu(Driver d, string name)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)d.Get(name);
            Assert.True(d.UI(() => InMenu(((ContextMenuStrip)d.Get("contextMenuStrip1")).Items, item) && item.Enabled), name + " is not in the tray menu");
            d.UI(() => item.PerformClick());
        }

        private static bool InMenu(ToolStripItemCollection items, ToolStripItem item) =>
            items.Cast<ToolStripItem>().Any(x => x == item || (x is ToolStripMenuItem m && InMenu(m.DropDownItems, item)));

        /// <summary>Runs a scenario whose job ends in Application.Restart, which runs the scenario again in a new
        /// process; the sensor sees the bright quadrant. Fails unless the restart came.</summary>
        private static Child Restarting(string scenario, Action<Child> prepare)
        {
            Child c = new Child();
            prepare(c);
            using (FileStream f = File.Create(Path.Combine(c.Home, "sensor.pgm")))
            {
                byte[] head = System.Text.Encoding.ASCII.GetBytes("P5 1280 720 255\n");
                f.Write(head, 0, head.Length);
                for (int y = 0; y < 720; y++)
                    f.Write(Enumerable.Range(0, 1280).Select(x => (byte)(x < 376 && y < 240 ? 255 : 0)).ToArray(), 0, 1280);
            }
            c.Env["OBDANOR_DEVICE_IMAGE"] = Path.Combine(c.Home, "sensor.pgm");
            c.Run(typeof(TroubleAndMenuTests), scenario);
            Assert.True(File.ReadAllLines(Path.Combine(c.Home, "started")).Length == 2, scenario + " did not restart:\n" + c.Output);
            Assert.DoesNotContain("not ended", c.Output);
            return c;
        }

    }
}
