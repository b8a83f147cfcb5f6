using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ObdaNor.Tests
{
    /// <summary>Job 7: the trouble viewer; job 12: the tray menu's preview, laser beam, threshold and device-setting items.</summary>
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
            d.Call("pictureBoxTroubleBar_Click", null, EventArgs.Empty);
            d.Call("pictureBoxTroubleBar_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            TroubleViewerForm viewer = (TroubleViewerForm)d.WaitForm(f => f is TroubleViewerForm);
            Assert.False((bool)d.Get("NewUI.Enabled"));
            // the live frame is the camera's picture
            Driver.Wait(() => d.UI(() => viewer.picturePreviewBox.Image) != null);
            Assert.Equal(Color.FromArgb(200, 40, 40).ToArgb(), d.UI(() => ((Bitmap)viewer.picturePreviewBox.Image).GetPixel(640, 360).ToArgb()));
            // opened with the shutter opened, then the viewer's load shows the IR light: shutter closed, laser sync on
            Assert.Equal(new byte[] { 1, 0 }, Device.Sent(0x03, 0xE1).Select(r => r[3]));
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
            Assert.Equal(new byte[] { 0 }, Device.Sent(0x03, 0xE1).Skip(shutter).Select(r => r[3]));   // closing shuts it
        }
    }
}
