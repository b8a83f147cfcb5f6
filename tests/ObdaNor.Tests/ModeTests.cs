/*
 * Tests the touch/pen switch from the panel's popup and the sensitivity track bar. Each test has
 * Child run a scenario with an INI from DefaultIni. The scenario drives the driver form through
 * Driver and reads back both the form's state and the device records in Device.Log. Since keeps
 * only the records after a mark and, given head bytes, only those whose bytes from index 1 on
 * match them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ObdaNor.Tests
{
    /// <summary>Touch / pen mode from the panel's popup, sensitivity from the panel's track bar.</summary>
    public class ModeTests
    {
        /// <summary>
        /// The INI starts in pen mode with Sensivity=7, so the first switch to touch must send 7's
        /// threshold, not pen's 200.
        /// </summary>
        [Fact]
        public void PopupSwitchesToTouchAndBackToPen() =>
            Child.Pass(typeof(ModeTests), nameof(PopupScenario), x => x.DefaultIni(penMode: 1, sensivity: 7));

        private static void PopupScenario()
        {
            Driver d = Driver.Start();
            d.Call("notifyIcon1_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.Equal(0xC8, Device.Sent(0x04, 0x01, 0x10).Last()[6]);   // pen mode from the INI keeps the pen threshold 200
            // The gain is set to 40 so the switch to touch visibly sends 32 rather than leaving
            // the gain unchanged.
            d.Set("numeric_AGain.Value", 40m);                              // a gain other than the modes' 32
            object icon = d.Get("notifyIcon1.Icon");

            int mark = Device.Log().Count;
            // Choose returns the popup so its item text and, at the end, its visibility can be
            // checked.
            AutoForm popup = Choose(d, "label1");                           // upper item: touch
            Assert.Equal(d.Get("TouchModeStr"), popup.label1.Text);
            Assert.Equal(0, d.Get("PenMode"));
            Assert.Equal(d.Get("TouchModeStr"), d.Get("NewUI.labelTouchModeSelect.Text"));
            Assert.True((bool)d.Get("NewUI.ThresholdtrackBar.Enabled"));
            // 0x22 is 34, entry 7 of the thresholds table in SensitivityScenario.
            Assert.Equal(0x22, Since(mark, 0x04, 0x01, 0x10).Last()[6]);    // threshold of sensitivity 7
            Assert.Equal(0x20, Since(mark, 0x03, 0x31).Last()[3]);          // analog gain 32
            Assert.Equal(1, Since(mark, 0x04, 0x01, 0x01).Last()[4]);       // laser sync on
            Assert.Equal(1, Since(mark, 0x04, 0x01, 0x0C).Last()[4]);       // region gain on
            Assert.Equal(1, Since(mark, 0x04, 0x01, 0x1C).Last()[4]);       // background on
            // The tray icon object must be replaced on a mode change; NotSame compares references.
            Assert.NotSame(icon, d.Get("notifyIcon1.Icon"));
            Assert.Contains("PenMode=0", Driver.Ini());

            mark = Device.Log().Count;
            Choose(d, "label2");                                            // lower item: pen
            Assert.Equal(1, d.Get("PenMode"));
            Assert.Equal(d.Get("PenModeStr"), d.Get("NewUI.labelTouchModeSelect.Text"));
            // In pen mode the track bar is disabled and the threshold goes back to 0xC8, 200,
            // whatever the level.
            Assert.False((bool)d.Get("NewUI.ThresholdtrackBar.Enabled"));
            Assert.Equal(0xC8, Since(mark, 0x04, 0x01, 0x10).Last()[6]);
            Assert.Equal(0, Since(mark, 0x04, 0x01, 0x01).Last()[4]);       // laser sync off
            Assert.Equal(0, Since(mark, 0x04, 0x01, 0x0C).Last()[4]);       // region gain off
            Assert.Equal(0, Since(mark, 0x04, 0x01, 0x1C).Last()[4]);       // background off
            Assert.Contains("PenMode=1", Driver.Ini());
            Assert.False(popup.Visible);
        }

        [Fact]
        public void SensitivitySendsThresholdSavesAndReadsBack() =>
            Child.Pass(typeof(ModeTests), nameof(SensitivityScenario), x => x.DefaultIni(penMode: 0, sensivity: 4));

        /// <summary>
        /// Runs from level 10 down to 0, each step starting a new mark. Level 4 is the INI's
        /// starting value, so that step sets the bar to the value it already holds.
        /// </summary>
        private static void SensitivityScenario()
        {
            Driver d = Driver.Start();
            d.Call("notifyIcon1_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            // Indexed by level: level 0 sends 60 and level 10 sends 24, so a higher level means a
            // lower threshold.
            int[] thresholds = { 60, 59, 57, 55, 50, 42, 38, 34, 30, 27, 24 };
            for (int level = 10; level >= 0; level--)
            {
                int mark = Device.Log().Count;
                d.Set("NewUI.ThresholdtrackBar.Value", level);
                Assert.Equal(level.ToString(), d.Get("NewUI.labelSensivity.Text"));
                List<byte[]> sent = Since(mark);
                int th = sent.FindLastIndex(r => r[1] == 0x04 && r[2] == 0x01 && r[3] == 0x10);
                Assert.True(th >= 0 && sent[th][6] == thresholds[level], "threshold of level " + level);
                // The save, FE 01 30, must come at or after the last threshold record, not before
                // it.
                Assert.Contains(sent.Skip(th), r => r[1] == 0xFE && r[2] == 0x01 && r[3] == 0x30);   // then saved on the device
                Assert.Contains("Sensivity=" + level, Driver.Ini());
                // the panel shown again maps the threshold back to the same level
                d.Call("notifyIcon1_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                // Reopening the panel reads the level back from the threshold, so each table entry
                // must map back to its own level.
                Assert.Equal(level, d.Get("NewUI.ThresholdtrackBar.Value"));
            }
        }

        /// <summary>Clicks the touch mode selector and then the popup's item (its MouseClick, as the code wires it).</summary>
        private static AutoForm Choose(Driver d, string item)
        {
            // The popup item is clicked through OnMouseClick at (5, 5) by reflection, because the
            // code reacts to MouseClick and not Click.
            d.Call("labelTouchModeSelect_Click", null, EventArgs.Empty);
            AutoForm popup = (AutoForm)d.WaitForm(f => f is AutoForm);
            d.UI(() => Driver.Raise(Driver.AllControls(popup).First(c => c.Name == item), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)));
            return popup;
        }

        /// <summary>
        /// Skips records up to the mark, keeps only those longer than head, and requires byte i+1
        /// to equal head[i]. Since(mark) with no head keeps every later record.
        /// </summary>
        private static List<byte[]> Since(int mark, params byte[] head) =>
            Device.Log().Skip(mark).Where(r => r.Length > head.Length && head.Select((b, i) => r[i + 1] == b).All(x => x)).ToList();
    }
}
