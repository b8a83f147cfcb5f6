/*
 * Tests language choice, the two restore-defaults paths and the About and Help bars. Each test
 * runs one of the private scenarios through Child after writing defaultsetting.ini with
 * DefaultIni. Inside a scenario, Driver.Start brings up the driver form. Call and Post invoke its
 * handlers by name, WaitForm finds the dialog an action opened, and Get reads members by dotted
 * path. Device.Log lists the byte records sent to the device, so a scenario takes the log count as
 * a mark before an action and checks only later records. The language test chains two runs and
 * hands the INI from the first to the second.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ObdaNor.Tests
{
    /// <summary>Language, restore defaults, About and Help.</summary>
    public class LanguageDefaultsAboutTests
    {
        // Language bar -> LangsForm -> Lang*_Click: panel, tray menu and dialogs in the chosen language, the choice
        // written to the INI; the next start (ObdaNor_Load -> LoadMLanguageUI) shows the language the INI names.
        [Fact]
        public void LanguageChosenInLangsFormIsShownSavedAndUsedAtNextStart()
        {
            // The first run starts from Language=1, chooses German and then Japanese, and its INI
            // must end with Language=4, so the last choice is what persists.
            Child first = Child.Pass(typeof(LanguageDefaultsAboutTests), nameof(ChooseLanguagesScenario), c => c.DefaultIni(language: 1));
            string ini = first.Read("SP12/defaultsetting.ini");
            Assert.Contains("Language=4", ini);
            // The second run gets the first run's INI text verbatim, so NextStartScenario sees
            // Japanese without choosing anything.
            Child.Pass(typeof(LanguageDefaultsAboutTests), nameof(NextStartScenario), c => c.WriteFile("SP12/defaultsetting.ini", ini));
        }

        /// <summary>
        /// The tray click comes first so the panel is up before its language bar is used.
        /// </summary>
        private static void ChooseLanguagesScenario()
        {
            Driver d = Driver.Start();
            d.Call("notifyIcon1_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));

            ChooseLanguage(d, "LangGerman");
            Assert.Equal("Sprache im Menü rechts auswählen", d.Get("NewUI.labelLanguage.Text"));
            Assert.Equal("Beenden", d.Get("Menu_Exit.Text"));
            // German is written to the INI as Language=14 as soon as it is chosen, without
            // exiting.
            Assert.Contains("Language=14", Driver.Ini());
            // The Default bar's confirm box, a plain Form, must show the German word and is
            // cancelled by its German caption, so nothing is reset before the Japanese step.
            d.Post("pictureBoxDefaultBar_Click", null, EventArgs.Empty);       // a dialog in German, cancelled
            Form box = d.WaitForm(f => f.GetType() == typeof(Form));
            Assert.Contains("|Standard|", d.TextOf(box));
            d.Click(box, "Abbrechen");

            ChooseLanguage(d, "LangJap");
            Assert.Equal("右側のメニューで言語を選択してください", d.Get("NewUI.labelLanguage.Text"));
            Assert.Equal("終了", d.Get("Menu_Exit.Text"));
            // CancelStr switches too, so dialog buttons opened later are in Japanese as well.
            Assert.Equal("キャンセル", d.Get("CancelStr"));
        }

        private static void NextStartScenario()
        {
            Driver d = Driver.Start();
            // No language is chosen in this run; the Japanese texts can only come from the INI
            // copied in by the first run.
            Assert.Equal("右側のメニューで言語を選択してください", d.Get("NewUI.labelLanguage.Text"));
            Assert.Equal("終了", d.Get("Menu_Exit.Text"));
            // with the language window open, a click on the calibration, touch area or touch mode choice closes it
            foreach (string choice in new[] { "labelCalibrationSelect_Click", "labelTouchAreaSelect_Click", "labelTouchModeSelect_Click" })
            {
                // Each pass reopens the language window and then calls one selector handler
                // directly. The window must be hidden afterwards and MaskOrCalibration must still
                // read 0.
                d.Call("pictureBoxLanguageBar_Click", null, EventArgs.Empty);
                Form langs = d.WaitForm(f => f is LangsForm);
                d.Call(choice, null, EventArgs.Empty);
                Assert.False(d.UI(() => langs.Visible));
                Assert.Equal(0, d.Get("MaskOrCalibration"));
            }
        }

        /// <summary>
        /// Opens the language window from the bar, clicks the flag control named by flag, and
        /// requires the window to be hidden afterwards; the caller checks the texts.
        /// </summary>
        private static void ChooseLanguage(Driver d, string flag)
        {
            d.Call("pictureBoxLanguageBar_Click", null, EventArgs.Empty);
            Form langs = d.WaitForm(f => f is LangsForm);
            d.Click(langs, flag);
            Assert.False(d.UI(() => langs.Visible));
        }

        // NewUI Default bar -> CallDefaultSetting: Cancel changes nothing; OK sets touch mode, sensitivity 4 and the
        // language of the system (en here), and writes them to the INI.
        [Fact]
        public void DefaultBarConfirmResetsPanelAndIni() =>
            Child.Pass(typeof(LanguageDefaultsAboutTests), nameof(DefaultBarScenario), c => c.DefaultIni(penMode: 1, language: 14, sensivity: 7));

        /// <summary>
        /// The INI starts with PenMode=1, Language=14 and Sensivity=7, so every value the OK path
        /// sets differs from the starting one and shows as a change.
        /// </summary>
        private static void DefaultBarScenario()
        {
            Driver d = Driver.Start();
            string ini = Driver.Ini();
            int mark = Device.Log().Count;
            Answer(d, () => d.Post("pictureBoxDefaultBar_Click", null, EventArgs.Empty), "Abbrechen");
            // After Cancel, both the number of device records and the whole INI text must be
            // exactly what they were before.
            Assert.Equal(mark, Device.Log().Count);
            Assert.Equal(ini, Driver.Ini());

            Answer(d, () => d.Post("pictureBoxDefaultBar_Click", null, EventArgs.Empty), "OK");
            // The INI is polled for Language=1 because OK's work can finish after the dialog
            // closes; the checks below rely on that wait.
            Driver.Wait(() => Driver.Ini().Contains("Language=1"));
            Assert.Equal(0, d.Get("NewUI.comboBoxTouchMode.SelectedIndex"));
            Assert.Equal(4, d.Get("NewUI.ThresholdtrackBar.Value"));
            Assert.Equal("Select the language in the right side menu", d.Get("NewUI.labelLanguage.Text"));
            Assert.Contains("PenMode=0", Driver.Ini());
            Assert.Contains("Sensivity=4", Driver.Ini());
            List<byte[]> sent = Device.Log().Skip(mark).ToList();
            // Of the records after the mark, the last 04 01 10 holds the threshold in byte 6;
            // level 4 gives 50, matching entry 4 of the table in ModeTests.
            Assert.Equal(50, sent.Last(r => r[1] == 0x04 && r[2] == 0x01 && r[3] == 0x10)[6]);   // touch threshold of level 4
            Assert.Contains(sent, r => r[1] == 0xFE && r[2] == 0x01 && r[3] == 0x30);
        }

        // Tray Reset -> toolStripMenuItemReset_Click: Cancel sends nothing; OK restores the device's defaults (FE 02 30),
        // then pen mode and sensitivity 4 (saved, INI) and resets the USB. Tray Default (shown in installation mode) ->
        // toolStripMenuDefault_Click -> button5_Click: flash sector erased, the parameter pages written, then the restart.
        [Fact]
        public void TrayResetAndDefaultRestoreTheDevice()
        {
            // Built by hand rather than with Child.Pass because the scenario ends in a restart.
            // The loop polls the started file up to 100 times at 100 ms, about 10 s, until it has
            // two lines: the start and the restart.
            Child c = new Child();
            c.DefaultIni(penMode: 0, sensivity: 7);
            c.Run(typeof(LanguageDefaultsAboutTests), nameof(TrayResetScenario));
            string started = Path.Combine(c.Home, "started");
            for (int i = 0; i < 100 && File.ReadAllLines(started).Length < 2; i++)
                Thread.Sleep(100);
            Assert.True(c.Output.Contains("reset done") && File.ReadAllLines(started).Length == 2, "not reset and restarted:\n" + c.Output);
            List<byte[]> log = c.DeviceLog;
            // erase is the first 02 02 record and must come after the first FE 01 E0. If there is
            // no FE 01 E0, FindIndex gives -1 and only the erase's presence is checked.
            int erase = log.FindIndex(r => r[1] == 0x02 && r[2] == 0x02);
            Assert.True(erase > log.FindIndex(r => r[1] == 0xFE && r[2] == 0x01 && r[3] == 0xE0), c.Output);
            // From the erase on, the 02 01 records must be exactly these eight: byte 3 steps by
            // 0x20 and byte 5 by 1, from 00 0A to E0 11.
            Assert.Equal(new[] { "00 0A", "20 0B", "40 0C", "60 0D", "80 0E", "A0 0F", "C0 10", "E0 11" },
                log.Skip(erase).Where(r => r[1] == 0x02 && r[2] == 0x01).Select(r => r[3].ToString("X2") + " " + r[5].ToString("X2")));
        }

        private static void TrayResetScenario()
        {
            // When the second start is detected, the scenario returns at once, so the restarted
            // process only records its start.
            if (Driver.Restarted())
                return;
            Driver d = Driver.Start();
            d.Call("notifyIcon1_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            ToolStripMenuItem reset = (ToolStripMenuItem)d.Get("toolStripMenuItemReset");
            // Reset must be one of the tray menu's top-level items before it is clicked.
            Assert.Contains(reset, d.UI(() => ((ContextMenuStrip)d.Get("contextMenuStrip1")).Items.Cast<ToolStripItem>().ToArray()));
            int mark = Device.Log().Count;
            // The click is posted with BeginInvoke so that Answer can then find the confirm box
            // and answer it.
            Answer(d, () => d.Form.BeginInvoke((Action)reset.PerformClick), "Cancel");
            Assert.Equal(mark, Device.Log().Count);

            Answer(d, () => d.Form.BeginInvoke((Action)reset.PerformClick), "OK");
            // FE 01 E0 is the record waited for as the end of OK's work; it is also the record the
            // test requires the erase to follow.
            Driver.Wait(() => Device.Sent(0xFE, 0x01, 0xE0).Any());
            List<byte[]> sent = Device.Log().Skip(mark).ToList();
            // The very first record after the mark must be FE 02 30, the device defaults, ahead of
            // the pen mode and sensitivity records.
            Assert.True(sent[0][1] == 0xFE && sent[0][2] == 0x02 && sent[0][3] == 0x30, "device defaults first");
            // 0xC8 is 200, the pen-mode threshold, even though Sensivity=4 is saved; in pen mode
            // the sent threshold does not follow the level.
            Assert.Equal(0xC8, sent.Last(r => r[1] == 0x04 && r[2] == 0x01 && r[3] == 0x10)[6]);  // pen threshold
            Assert.Contains(sent, r => r[1] == 0xFE && r[2] == 0x01 && r[3] == 0x30);
            Assert.Equal(1, d.Get("NewUI.comboBoxTouchMode.SelectedIndex"));
            Assert.Contains("PenMode=1", Driver.Ini());
            Assert.Contains("Sensivity=4", Driver.Ini());
            // The parent test looks for this output line to know the Reset part passed.
            Console.WriteLine("reset done");

            // Switching to installation mode is what makes the Default item available, so the test
            // waits for Available before clicking it.
            d.Form.BeginInvoke((Action)((ToolStripMenuItem)d.Get("toolStripMenuInstallation")).PerformClick);
            ToolStripMenuItem defaults = (ToolStripMenuItem)d.Get("toolStripMenuDefault");
            Driver.Wait(() => d.UI(() => defaults.Available));
            d.Form.BeginInvoke((Action)defaults.PerformClick);
            Form box = d.WaitForm(f => f.GetType().Name.Contains("MessageBox"));
            // TextOf joins control texts with '|', so '|Default' means some text begins with
            // Default.
            Assert.Contains("|Default", d.TextOf(box));
            d.Click(box, "OK");
            // The sleep keeps this process alive until the restart from button5_Click ends it; the
            // parent then checks the started file and the device log.
            Thread.Sleep(10000);
        }

        // About bar -> GetFWVersion (04 00 00) -> UserAboutBox with the stand-in's version; tray About -> About_Dlg with
        // the same, in the INI's language; Help bar -> Menu_Help_Click: an error opening the Help folder (no program opens
        // folders here) is shown and the bar reset.
        [Fact]
        public void AboutShowsDeviceFirmwareAndHelpKeepsRunning() =>
            Child.Pass(typeof(LanguageDefaultsAboutTests), nameof(AboutScenario), c => c.DefaultIni(language: 14));

        private static void AboutScenario()
        {
            // The firmware line expected from the device's version reply, in both the About box
            // and About_Dlg.
            const string firmware = "Firmware-Version:   A :1.0.0     B :1.03";
            Driver d = Driver.Start();
            int mark = Device.Log().Count;
            d.Post("pictureBoxAboutBar_MouseUp", null, null);
            Form box = d.WaitForm(f => f.GetType() == typeof(Form));
            // TextOf keeps control order, so the firmware line, then 'Version :', then OK must
            // appear in sequence.
            Assert.Contains("|" + firmware + "|Version :|OK", d.TextOf(box));
            // The version request 04 00 00 must be sent after the mark, that is, by the About bar
            // itself.
            Assert.Contains(Device.Log().Skip(mark), r => r[1] == 0x04 && r[2] == 0x00 && r[3] == 0x00);
            d.Click(box, "OK");

            d.Form.BeginInvoke((Action)((ToolStripMenuItem)d.Get("Menu_About")).PerformClick);
            Form about = d.WaitForm(f => f is About_Dlg);
            // The title is checked under Language=14, the INI's language, not the system's.
            Assert.Equal("Info", d.UI(() => about.Text));
            Assert.Contains("|" + firmware + "|", d.TextOf(about));
            d.Click(about, "btn_OK");
            Driver.Wait(() => !d.UI(() => about.Visible));

            // The support bar gets Click and then MouseUp, the same pair a real click gives. The
            // error box is closed, and the wait on a null bar image shows the bar was reset after
            // the failure.
            d.Call("pictureBoxSupportBar_Click", null, EventArgs.Empty);
            d.Post("pictureBoxSupportBar_MouseUp", null, null);
            Form error = d.WaitForm(f => f.GetType().Name == "MessageBoxForm");
            d.UI(error.Close);
            Driver.Wait(() => d.Get("NewUI.pictureBoxSupportBar.Image") == null);
        }

        /// <summary>Opens a confirm dialog and answers it with the button of that text.</summary>
        private static void Answer(Driver d, Action open, string button)
        {
            // Opens the dialog through open, finds it by its exact type Form, clicks the button
            // whose text is button, and waits until the box is hidden.
            open();
            Form box = d.WaitForm(f => f.GetType() == typeof(Form));
            d.Click(box, button);
            Driver.Wait(() => !d.UI(() => box.Visible));
        }

    }
}
