/*
 * Tests start-up: the device found, the panel shown, a refused second start, settings applied from
 * defaultsetting.ini, and the exit when that file is missing. Each test runs a scenario through
 * Child. The missing-INI test reads the scenario's console output, because the scenario ends
 * inside the program's own exit.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ObdaNor.Tests
{
    /// <summary>Start, single instance, settings from defaultsetting.ini applied at start, device found.</summary>
    public class StartTests
    {
        [Fact]
        public void StartFindsDeviceShowsPanelAndRefusesSecondStart() => Child.Pass(typeof(StartTests), nameof(StartScenario));

        private static void StartScenario()
        {
            Driver d = Driver.Start();
            Assert.True((bool)d.Get("b_IsDeviceOn"));
            Driver.Wait(() => Device.Sent(0x04, 0x00, 0x00).Any());   // FW version read by the pooling timer
            Assert.True((bool)d.Get("NewUI.Visible"));
            // StartAgain returns the second instance's message; afterwards exactly one DriverForm
            // must still be open.
            Assert.Equal("Is running", Driver.StartAgain());   // the second start tells it runs already (Msg_Running), then ends
            Assert.Single(d.UI(() => Application.OpenForms.OfType<DriverForm>().ToArray()));
        }

        [Fact]
        public void StartAppliesTheSettingsOfTheIni() =>
            Child.Pass(typeof(StartTests), nameof(ReadSettingsScenario), x => x.DefaultIni(penMode: 1, sensivity: 7));

        private static void ReadSettingsScenario()
        {
            Driver d = Driver.Start();
            Assert.Equal(0xC8, Device.Sent(0x04, 0x01, 0x10).Last()[6]);   // pen mode's threshold, 200
            Assert.Equal(7, d.Get("NewUI.ThresholdtrackBar.Value"));
            // TouchModeThreshold keeps 7's threshold, 0x22, while the device gets 200, so touch
            // mode can use it later.
            Assert.Equal(0x22, d.Get("TouchModeThreshold"));        // pen mode: the threshold of sensitivity 7
            Assert.Equal(1, d.Get("NewUI.comboBoxTouchMode.SelectedIndex"));
            Assert.Equal(d.Get("PenModeStr"), d.Get("NewUI.labelTouchModeSelect.Text"));
            Assert.False((bool)d.Get("NewUI.ThresholdtrackBar.Enabled"));
        }

        [Fact]
        public void MissingIniGivesTheCodesMessageAndEnds()
        {
            // Child is built by hand so that Said can read the 'message=' line that the scenario
            // prints.
            Child c = new Child();
            c.DefaultIni();
            c.Run(typeof(StartTests), nameof(MissingIniScenario));
            Assert.Contains("defaultsetting.ini file is not exist.", c.Said("message"));
            Assert.DoesNotContain("not ended", c.Output);      // Exit_Click ended the program
        }

        private static void MissingIniScenario()
        {
            Driver d = Driver.Start();
            // The INI is deleted after a normal start, so the failure appears on the next tray
            // click and not at start-up.
            System.IO.File.Delete(System.IO.Path.Combine(Environment.GetEnvironmentVariable("HOME"), "SP12", "defaultsetting.ini"));
            d.Post("notifyIcon1_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Form box = d.WaitForm(f => f.GetType().Name.Contains("MessageBox"));
            Console.WriteLine("message=" + d.TextOf(box));
            Console.Out.Flush();
            d.Click(box, "OK");
            // If OK ends the program, 'not ended' is never printed within these 10 seconds, and
            // the test requires it to be absent.
            Thread.Sleep(10000);
            Console.WriteLine("not ended");
        }
    }
}
