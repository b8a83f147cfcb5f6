using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ObdaNor.Tests
{
    /// <summary>The installation guide (LaserInstallForm), its steps, and the restart into it.</summary>
    public class InstallTests
    {
        // The camera sees nothing (black frames), so the mask step ends in the manual mask editor, whose closing
        // writes the mask and starts the auto calibration; that fails with the code's own message, and Cancel on it
        // closes the guide.
        [Fact]
        public void GuideWalksItsStepsToMaskAndCalibrationAndCloses() =>
            Child.Pass(typeof(InstallTests), nameof(GuideScenario), c => c.DefaultIni());

        private static void GuideScenario()
        {
            Driver d = Driver.Start();
            d.UI(() => MouseUp((Control)d.Get("NewUI.pictureBoxInstallationBar")));
            Form guide = d.WaitForm(f => f is LaserInstallForm);
            Assert.Equal(2, d.Get("processindex"));                                  // Load went two steps in
            Assert.Equal(d.Get("Step11Str"), d.Get("UIInstallDialg.labelStr.Text"));
            Assert.False((bool)d.Get("UIInstallDialg.buttonUndo.Enabled"));

            for (int i = 0; i < 3; i++)
                d.Click(guide, "buttonNext");
            Assert.Equal(d.Get("Step3Str"), d.Get("UIInstallDialg.labelStr.Text"));   // 5: laser beam alignment
            d.Click(guide, "buttonUndo");
            Assert.Equal(d.Get("Step2Str"), d.Get("UIInstallDialg.labelStr.Text"));   // 4: connect the USB cable
            for (int i = 0; i < 8; i++)
                d.Click(guide, "buttonNext");
            Assert.Equal(d.Get("Step42Str"), d.Get("UIInstallDialg.labelStr.Text"));  // 12

            // 13, touch area: the button's mouse-up starts the mask
            int syncOff = Device.Sent(0x04, 0x01, 0x01, 0x00).Count, irOpen = Device.Sent(0x03, 0xE1, 0x01).Count;
            NextClick(d);
            Form prompt = d.WaitForm(f => f is AutoMsgForm);
            d.Click(prompt, "buttonStart");
            string caliFail = (string)d.Get("AutoFailStr"), cancel = (string)d.Get("CancelStr");
            Form editor = d.WaitForm(f => f is TInstallForm, 60);                     // no points seen: the manual editor
            Assert.True(Device.Sent(0x04, 0x01, 0x01, 0x00).Count > syncOff);        // laser sync off
            Assert.True(Device.Sent(0x03, 0xE1, 0x01).Count > irOpen);                // IR shutter opened for the camera
            irOpen = Device.Sent(0x03, 0xE1, 0x01).Count;
            Button close = (Button)d.Get("installationDialg.buttonICancel");
            d.Form.BeginInvoke((Action)(() => close.PerformClick()));

            // closing the editor writes the mask and goes on to 14, calibration: Cancel on its failure ends the guide
            Form prompt2 = d.WaitForm(f => f is AutoMsgForm, 60);
            Assert.Equal(1, Device.Sent(0x04, 0x01, 0x04).Last()[4]);                 // mask written, on
            Assert.Equal(14, d.Get("processindex"));
            d.Click(prompt2, "buttonStart");
            Form fail = d.WaitForm(f => f.Text == "Info." && d.TextOf(f).Contains(caliFail), 60);
            Assert.True(Device.Sent(0x03, 0xE1, 0x01).Count > irOpen);
            d.Click(fail, cancel);
            WaitClosed(d, guide);
            Assert.Equal(0, d.Get("processindex"));
            Assert.True((bool)d.Get("checkBoxDriver.Checked"));
            Assert.Equal(1, Device.Sent(0xFE, 0x01, 0x10).Last()[6]);                 // driver lamp on again
        }

        // Without the device the guide stops at "connect USB cable" and marks the INI; the next start goes
        // straight back into the guide, past that step, and clears the mark.
        [Fact]
        public void WithoutDeviceGuideWaitsAtUsbStepAndNextStartReturnsToIt()
        {
            Child c = new Child();
            c.DefaultIni();
            c.Run(typeof(InstallTests), nameof(NoDeviceScenario));
            Assert.True(c.ExitCode == 0, c.Output);
            Assert.Contains("InstallProcessRestart=1", c.Read("SP12/defaultsetting.ini"));
            c.Run(typeof(InstallTests), nameof(RestartScenario));
            Assert.True(c.ExitCode == 0, c.Output);
            Assert.Contains("InstallProcessRestart=0", c.Read("SP12/defaultsetting.ini"));
        }

        private static void NoDeviceScenario()
        {
            Driver d = Driver.Start();
            d.Set("b_IsDeviceOn", false);                                           // as StartHID leaves it with no device
            d.UI(() => MouseUp((Control)d.Get("NewUI.pictureBoxInstallationBar")));
            Form guide = d.WaitForm(f => f is LaserInstallForm);
            for (int i = 0; i < 3; i++)
                d.Click(guide, "buttonNext");
            Assert.Equal(4, d.Get("processindex"));
            Assert.Equal(d.Get("Step2Str"), d.Get("UIInstallDialg.labelStr.Text"));
            d.Click(guide, "buttonInstallCancel");
            WaitClosed(d, guide);
        }

        private static void RestartScenario()
        {
            Driver d = Driver.Start();
            Form guide = d.WaitForm(f => f is LaserInstallForm);
            Assert.Equal(5, d.Get("processindex"));
            Assert.Equal(d.Get("Step3Str"), d.Get("UIInstallDialg.labelStr.Text"));  // laser beam alignment
            Assert.True((bool)d.Get("UIInstallDialg.buttonUndo.Enabled"));
            d.Click(guide, "buttonInstallCancel");
            WaitClosed(d, guide);
        }

        // A click on Next: Click, then MouseUp (which opens the prompt at step 13), posted as they may open dialogs.
        private static void NextClick(Driver d)
        {
            Button next = (Button)d.Get("UIInstallDialg.buttonNext");
            d.Form.BeginInvoke((Action)(() =>
            {
                next.PerformClick();
                MouseUp(next);
            }));
        }

        // Mono runs finalizers at exit while the UI thread still handles the closed guide's last X events,
        // which can crash the child; let them pass first.
        private static void WaitClosed(Driver d, Form guide)
        {
            Driver.Wait(() => d.UI(() => guide.IsDisposed));
            System.Threading.Thread.Sleep(1000);
        }

        private static void MouseUp(Control c) => Driver.Raise(c, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
    }
}
