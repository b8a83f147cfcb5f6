using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace ObdaNor.Tests
{
    /// <summary>Exit, restart, session end and suspend; the INI and the device read back through the driver.</summary>
    public class ExitAndDeviceTests
    {
        // Exit_Click (tray menu Exit, session end, suspend) ends the process with Environment.Exit(0).
        [Theory]
        [InlineData(nameof(MenuExitScenario))]
        [InlineData(nameof(SessionEndScenario))]
        [InlineData(nameof(SuspendScenario))]
        public void ExitEndsTheDriver(string scenario) => Child.Pass(typeof(ExitAndDeviceTests), scenario);

        private static void MenuExitScenario()
        {
            Driver d = Driver.Start();
            ToolStripMenuItem exit = (ToolStripMenuItem)d.Get("Menu_Exit");
            d.Form.BeginInvoke((Action)exit.PerformClick);
            NotEnded();
        }

        private static void SessionEndScenario()
        {
            Driver d = Driver.Start();
            d.Post("SystemEvents_SessionEnding", null, new SessionEndingEventArgs(SessionEndReasons.SystemShutdown));
            NotEnded();
        }

        private static void SuspendScenario()
        {
            Driver d = Driver.Start();
            d.Post("SystemEvents_PowerModeChanged", null, new PowerModeChangedEventArgs(PowerModes.Suspend));
            NotEnded();
        }

        private static void NotEnded()
        {
            Thread.Sleep(10000);
            Assert.Fail("the driver did not end");
        }

        // Resume (device found -> btn_reload_Click) and the laser-adjust Exit (btn_Exit_Click: IR shutter closed)
        // restart the program: the restarted process runs the same scenario again and only records that it started.
        [Theory]
        [InlineData(nameof(ResumeScenario))]
        [InlineData(nameof(LaserAdjustExitScenario))]
        public void RestartStartsTheProgramAgain(string scenario)
        {
            Child c = new Child();
            c.Run(typeof(ExitAndDeviceTests), scenario);
            Assert.DoesNotContain("did not end", c.Output);
            string started = Path.Combine(c.Home, "started");
            for (int i = 0; i < 100 && File.ReadAllLines(started).Length < 2; i++)
                Thread.Sleep(100);
            Assert.True(File.ReadAllLines(started).Length == 2, "not started again once:\n" + c.Output);
            if (scenario == nameof(LaserAdjustExitScenario))
                Assert.Contains(c.DeviceLog, r => r[1] == 0x03 && r[2] == 0xE1 && r[3] == 0x00);
        }

        private static void ResumeScenario()
        {
            if (Driver.Restarted())
                return;
            Driver d = Driver.Start();
            d.Post("SystemEvents_PowerModeChanged", null, new PowerModeChangedEventArgs(PowerModes.Resume));
            NotEnded();
        }

        private static void LaserAdjustExitScenario()
        {
            if (Driver.Restarted())
                return;
            Driver d = Driver.Start();
            d.Post("btn_Exit_Click", null, null);
            NotEnded();
        }

        // writeSettingToINI writes the settings with TINI (and saves the device's parameters); ReadSettingFromINI reads
        // them back from the file.
        [Fact]
        public void SettingsWrittenToTheIniAreReadBack()
        {
            Child c = Child.Pass(typeof(ExitAndDeviceTests), nameof(IniScenario), x => x.DefaultIni(penMode: 0, sensivity: 4));
            string ini = c.Read("SP12/defaultsetting.ini");
            Assert.Contains("PenMode=1", ini);
            Assert.Contains("Sensivity=9", ini);
            Assert.Contains("PenScreenChange=1", ini);
            Assert.Contains("InstallProcessRestart=0", ini);
        }

        private static void IniScenario()
        {
            Driver d = Driver.Start();
            int saves = Device.Sent(0xFE, 0x01, 0x30).Count;
            d.Set("PenMode", 1);
            d.Set("Sensivity", 9);
            d.Set("PenScreenChange", 1);
            d.Call("writeSettingToINI");
            Assert.Equal(saves + 1, Device.Sent(0xFE, 0x01, 0x30).Count);
            d.Set("Sensivity", 0);
            d.Set("PenScreenChange", 0);
            d.Set("PenMode", 0);
            d.Call("ReadSettingFromINI");
            Assert.Equal(1, d.Get("PenMode"));
            Assert.Equal(9, d.Get("Sensivity"));
            Assert.Equal(1, d.Get("PenScreenChange"));
        }

        // What the driver writes to the device's registers is what it reads back from them.
        [Fact]
        public void RegistersTheDriverWritesAreReadBack() => Child.Pass(typeof(ExitAndDeviceTests), nameof(RegistersScenario));

        private static void RegistersScenario()
        {
            Driver d = Driver.Start();
            d.Set("radioButtonQF.Checked", true);
            d.Set("numeric_threshold.Value", 33m);
            d.Set("numeric_threshold2.Value", 44m);
            d.Set("numeric_threshold3.Value", 55m);
            d.Call("UpdateThreshold");                                  // 04 01 10
            object[] th = { false, 0, 0, 0 };
            d.Call("GetThreshold", th);
            Assert.Equal(new object[] { true, 33, 44, 55 }, th);

            d.Set("numeric_exposure.Value", 4660m);
            d.Call("UpdateExposure");                                   // 03 11
            Assert.Equal(4660, d.Call("GetExposure"));

            d.Call("SetRegionEnable", true);                            // 04 01 0C
            Assert.Equal(true, d.Call("GetRegionGainEnable"));
        }
    }
}
