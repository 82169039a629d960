using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CatManager.ConnectionManager;
using CatManager.SystemMessageData;
using LorbeBex.CatRegistry;
using Xunit;
using Config = LorbeBex.ConfigurationData.ConfigurationData;

namespace Cat.Tests
{
    /// <summary>
    /// The Configuration and Software tabs as CatForm creates them, each on a shown form, against
    /// the unit and account service stand-ins: the session is filled by the identify thread, the
    /// jobs run from the tabs' own buttons.
    /// </summary>
    public class ConfigurationSoftwareTests : IDisposable
    {
        /// <summary>
        /// The hardware name shared with the fixture, so release files land where identify looks
        /// for them.
        /// </summary>
        static readonly string Hardware = Manager.Hardware;

        /// <summary>
        /// Message pad lines with their colours, appended from whatever thread posts them, so every
        /// access locks on the list.
        /// </summary>
        readonly List<KeyValuePair<string, Color>> pad = new List<KeyValuePair<string, Color>>();
        /// <summary>
        /// Every file written here, deleted in Dispose so a release left on disk cannot make a
        /// later test see a newer version.
        /// </summary>
        readonly List<string> files = new List<string>();
        readonly Form host = new Form();
        readonly string data;

        public ConfigurationSoftwareTests()
        {
            // Other tests point the link at units of their own.
            Manager.Fresh();
            // The readonly data field can be filled by ref here because the constructor may still
            // assign it.
            CatRegistry.Instance.GetDataFolder(ref data);
            // Identify matches the unit's hardware with this version file, so it is on disk before
            // any test identifies.
            WriteVersion(613);
            SytemMessageData.Instance.SetMessageEvent((s, e) => { lock (pad) pad.Add(new KeyValuePair<string, Color>(e.mszText, e.mColor)); });
        }

        public void Dispose()
        {
            host.Dispose();
            files.ForEach(File.Delete);
        }

        static Config.UnitHeader Header { get { return (Config.UnitHeader)Manager.Session("UnitHeader"); } }
        static CalSafeData CalSafe { get { return (CalSafeData)Manager.Session("CalSafe"); } }
        static uint Firmware { get { Config.Schema s = (Config.Schema)Manager.Session("ConfigSchema"); return (uint)(s.Major * 100 + s.Minor); } }

        /// <summary>
        /// Signed in (as sign-in leaves the session), then the identify thread reads the unit.
        /// </summary>
        static void Identify()
        {
            // The switch starts Off, as sign-in leaves it, before the identify thread runs
            // synchronously.
            Manager.SetSession("SwitchState", "Off");
            Manager.Identify();
            // An origin of Internal shows the session values were read from the unit.
            Assert.Equal("Internal", Manager.Session("ValueOrigin").ToString());
        }

        string Write(string path, string text)
        {
            // GetFullPath is needed for bare names such as the images: GetDirectoryName of a bare
            // name is empty, and CreateDirectory throws on an empty path.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllText(path, text);
            files.Add(path);
            return path;
        }

        /// <summary>
        /// The version file identify matches the unit's hardware with, naming the release on disk.
        /// </summary>
        void WriteVersion(uint overall)
        {
            // The returned path is recorded so Dispose removes the version file too.
            files.Add(Manager.WriteVersion(overall));
        }

        /// <summary>
        /// A firmware release for the unit's hardware, as the README's try lays it out: the version
        /// file identify reads, the firmware version file (and the same as a .car for the
        /// configuration upgrade) in the data folder, and the three images under the names the
        /// string-table stand-in yields, in the working folder.
        /// </summary>
        void WriteRelease(uint overall)
        {
            WriteVersion(overall);
            string firmware = string.Format(
                "<Firmware><Product>{0}</Product><OverallVersion>{1}</OverallVersion><CatVersion>{1}</CatVersion><USB1Version>102</USB1Version>" +
                "<BootloaderVersion>102</BootloaderVersion><USB2Version>101</USB2Version><ReservedVersion>7</ReservedVersion><BleVersion>100</BleVersion></Firmware>", Hardware, overall);
            // This file goes under the Firmware folder, apart from the version file written under
            // the hardware's own folder.
            Write(Path.Combine(data, "Firmware", Hardware + "Version.xml"), firmware);
            Write(Path.Combine(data, "Firmware", Hardware + ".car"), firmware);
            foreach (string image in new[] { "125911", "125944", "125977" })
            {
                // Each image is 700 copies of one letter picked by its last digit: 125911 gives B,
                // 125944 gives E and 125977 gives H, so the three images differ.
                Write(image, new string((char)('A' + image[5] - '0'), 700));
            }
        }

        CatManager.ConfigurationForm.ConfigurationForm ConfigurationPage()
        {
            CatManager.ConfigurationForm.ConfigurationForm page = new CatManager.ConfigurationForm.ConfigurationForm();
            page.Dock = DockStyle.Fill;
            host.Controls.Add(page);
            // The page is placed on a shown form before PopulateScreen fills it.
            host.Show();
            page.PopulateScreen();
            return page;
        }

        CatManager.SoftwareForm.SoftwareForm SoftwarePage()
        {
            CatManager.SoftwareForm.SoftwareForm page = new CatManager.SoftwareForm.SoftwareForm();
            host.Controls.Add(page);
            host.Show();
            page.PopulateScreen();
            return page;
        }

        /// <summary>
        /// Whether the pad got a line holding the text in the information colour.
        /// </summary>
        bool Informed(string text)
        {
            string r = null, g = null, b = null;
            CatRegistry.Instance.GetMessagePadInformationColourRed(ref r);
            CatRegistry.Instance.GetMessagePadInformationColourGreen(ref g);
            CatRegistry.Instance.GetMessagePadInformationColourBlue(ref b);
            // The information colour is kept in the registry as three decimal strings; int.Parse
            // throws if any is not a number.
            Color color = Color.FromArgb(int.Parse(r), int.Parse(g), int.Parse(b));
            // ARGB values are compared because Color equality also weighs whether a colour is
            // named, so a named colour and the same RGB built by FromArgb would not be equal.
            lock (pad) return pad.Any(p => p.Key.Contains(text) && p.Value.ToArgb() == color.ToArgb());
        }

        [Fact]
        public void ConfigurationTabShowsTheUnitsOptions()
        {
            Identify();
            var page = ConfigurationPage();
            Config.UnitConfiguration settings = Header.CurrentConfigurationSettings.Configuration;

            Assert.True(page.DownloadToolStripButton.Enabled);
            // Each option's On radio must be checked exactly when the session setting is Enabled.
            Assert.Equal(settings.Bluetooth == Config.Bluetooth.Enabled, Manager.Field<RadioButton>(page, "bluetoothOnRadio").Checked);
            Assert.Equal(settings.GPS == Config.GPS.Enabled, Manager.Field<RadioButton>(page, "gpsOnRadio").Checked);
            Assert.Equal(settings.SwingWarning == Config.SwingWarning.Enabled, Manager.Field<RadioButton>(page, "swingWarningOnRadio").Checked);
            Assert.Equal((int)settings.GPSLockSeekPeriod, Manager.Field<TrackBar>(page, "gpsLockSeekTrackBar").Value);
            // The slider spans the days from despatch to calibration expiry; a unit valid 365 days
            // after despatch gives a maximum of 365.
            Assert.Equal((CalSafe.CalibrationValidToDate.Date - CalSafe.DespatchDate.Date).Days, Manager.Field<TrackBar>(page, "calSafeTrackBar").Maximum);
            Assert.Equal("PLANT-01", Manager.Field<RichTextBox>(page, "plantNumberTextBox").Text);
        }

        [Fact]
        public void ConfigurationEditsAndTheCalSafeStepsChangeTheSessionAndTheDaysLeft()
        {
            Identify();
            var page = ConfigurationPage();
            Label days = Manager.Field<Label>(page, "daysValueLabel");
            TrackBar slider = Manager.Field<TrackBar>(page, "calSafeTrackBar");
            int before = slider.Value;

            Manager.Field<RadioButton>(page, "bluetoothOnRadio").Checked = true;
            // Checking On before Off makes the Off radio change state even when the unit already
            // had it off, so the edit handler runs.
            Manager.Field<RadioButton>(page, "bluetoothOffRadio").Checked = true;
            Assert.Equal(Config.Bluetooth.Disabled, Header.CurrentConfigurationSettings.Configuration.Bluetooth);

            Manager.Field<Button>(page, "calSafeDecreaseButton").PerformClick();
            Assert.Equal(before - 1, slider.Value);
            // One step down moves the CalSafe date to despatch plus the new slider value in days.
            Assert.Equal(CalSafe.DespatchDate.AddDays(before - 1).Date, CalSafe.CalSafeDate.Date);
            // The label counts days from today to the CalSafe date.
            Assert.Equal((CalSafe.CalSafeDate.Date - DateTime.Now.Date).Days.ToString(), days.Text);
            Manager.Field<Button>(page, "calSafeIncreaseButton").PerformClick();
            Assert.Equal(before, slider.Value);
        }

        [Fact]
        public void ConfigurationDownloadWritesTheEditedSettingsAndCalSafeDate()
        {
            Identify();
            var page = ConfigurationPage();
            bool bluetooth = Manager.Field<RadioButton>(page, "bluetoothOnRadio").Checked;
            // The setting is flipped from whatever the unit holds, so the download has a real
            // change to write.
            Manager.Field<RadioButton>(page, bluetooth ? "bluetoothOffRadio" : "bluetoothOnRadio").Checked = true;
            Manager.Field<Button>(page, "calSafeDecreaseButton").PerformClick();
            // Read after the decrease, so this is the edited date the download must store.
            DateTime calSafe = CalSafe.CalSafeDate.Date;

            page.DownloadToolStripButton.PerformClick();

            Assert.True(Informed("Changes downloaded"));
            // Identifying again reads back from the unit, so the checks below see what was written
            // rather than what was edited.
            Identify();
            Assert.Equal(bluetooth ? Config.Bluetooth.Disabled : Config.Bluetooth.Enabled, Header.CurrentConfigurationSettings.Configuration.Bluetooth);
            Assert.Equal(calSafe, CalSafe.CalSafeDate.Date);
        }

        [Fact]
        public void ConfigurationDownloadStopsAtAFactoryBlockThatFailsItsChecksumAndWritesNothingFromIt()
        {
            Identify();
            var page = ConfigurationPage();
            // The unit's updated block erased and its factory block damaged.
            CatUnit.UnitState unit = StandIns.Unit.State;
            // Erasing block 1 means the factory block 0 is the copy the download must start from.
            unit.Blocks[1] = null;
            // Flipping the lowest bit of block 0's first byte makes its checksum fail.
            unit.Blocks[0][0] ^= 1;

            page.DownloadToolStripButton.PerformClick();

            Assert.False(CatManager.ConfigurationForm.ConfigurationFormData.ConfigurationFormData.Instance.Status);
            // Block 1 staying null shows nothing from the bad block was written.
            Assert.Null(unit.Blocks[1]);
        }

        [Fact]
        public void ConfigurationUpgradeFlashesTheReleaseRewritesTheConfigurationAndRefillsThePage()
        {
            Identify();
            // One above the unit's firmware: a unit at 613 gets a release numbered 614.
            uint release = Firmware + 1;
            WriteRelease(release);
            // A unit without the RTC shutdown option, which is what the upgrade button is shown for.
            Header.CurrentConfiguration.RtcShutdown = Config.RtcShutdown.Disabled;
            var page = ConfigurationPage();
            bool redrawn = false;
            // The display event marks that the page refilled itself after the upgrade.
            page.SetDisplayEvent((s, e) => redrawn = true);
            uint lockSeek = Header.CurrentConfigurationSettings.Configuration.GPSLockSeekPeriod;
            DateTime calSafe = CalSafe.CalSafeDate;

            Manager.Field<Button>(page, "confirmButton").PerformClick();

            Assert.True(redrawn);
            Assert.Equal((int)lockSeek, Manager.Field<TrackBar>(page, "gpsLockSeekTrackBar").Value);
            Assert.Equal(calSafe, CalSafe.CalSafeDate);
            // The upgrade keeps the RTC shutdown option as it was in the session; the identify
            // below checks the same on the unit.
            Assert.Equal(Config.RtcShutdown.Disabled, Header.CurrentConfiguration.RtcShutdown);
            Assert.True(Manager.Field<RadioButton>(page, "rtcShutdownOffRadio").Checked);
            Identify();
            Assert.Equal(release, Firmware);
            Assert.Equal(Config.RtcShutdown.Disabled, Header.CurrentConfiguration.RtcShutdown);
        }

        [Fact]
        public void IdentifyNamesTheSatelliteModuleOfAStreamingUnitOnly()
        {
            Identify();
            Assert.True(Informed("Satellite module is not identified for this unit"));

            Manager.Fresh(streamingUnit: true);
            Identify();
            Assert.True(Informed("GPS/GLONASS interface detected as CAM-M8"));
        }

        [Fact]
        public void GpsResetPostsItsResultAsInformation()
        {
            Identify();
            var page = ConfigurationPage();
            Assert.True(page.GpsResetToolStripButton.Enabled);

            page.GpsResetToolStripButton.PerformClick();

            Assert.True(Informed("GPS Success"));
        }

        [Fact]
        public void SoftwareDownloadInstallsTheAvailableReleaseAndIdentifyShowsIt()
        {
            Identify();
            uint release = Firmware + 1;
            WriteRelease(release);
            // Identifying again picks up the release just written, so the page shows it as
            // available.
            Identify();
            CatManager.SoftwareForm.SoftwareForm page = SoftwarePage();
            // Overall version 614 is shown as 6.14, two digits after the point.
            string available = string.Format("{0}.{1:00}", release / 100, release % 100);
            Assert.Equal(Hardware, Manager.Field<Label>(page, "hardwareValueLabel").Text);
            Assert.Equal(available, Manager.Field<Label>(page, "availableValueLabel").Text);
            Assert.True(page.DownloadToolStripButton.Enabled);

            page.DownloadToolStripButton.PerformClick();

            Assert.True(Informed("Finished"));
            Assert.Equal(available, Manager.Field<Label>(page, "firmwareValueLabel").Text);
            Identify();
            Assert.Equal(release, Firmware);
            // After a software download identify reads RTC shutdown as Enabled, unlike after the
            // configuration upgrade.
            Assert.Equal(Config.RtcShutdown.Enabled, Header.CurrentConfiguration.RtcShutdown);
        }

        [Fact]
        public void SoftwareDownloadRewritesTheVersionSectorOnlyFromAGoodReadAndKeepsTheReceiverWords()
        {
            Identify();
            uint release = Firmware + 1;
            WriteRelease(release);
            // Without the USB1 image the download stops after the program image.
            File.Delete("125944");
            Identify();
            CatManager.SoftwareForm.SoftwareForm page = SoftwarePage();
            Dictionary<uint, uint> flash = StandIns.Unit.State.Flash;
            // Flash is addressed in steps of two per word, so word i lies at the version sector
            // plus 2i.
            Func<int, uint> word = i => flash[CatUnit.UnitState.VersionSector + 2 * (uint)i];
            Action<int, uint> set = (i, value) => flash[CatUnit.UnitState.VersionSector + 2 * (uint)i] = value;

            // A sector whose checksum does not match is left as it is.
            set(16, word(16) + 1);
            // A snapshot of the sector's first 25 words after word 16 was put off by one.
            uint[] damaged = Enumerable.Range(0, 25).Select(word).ToArray();
            page.DownloadToolStripButton.PerformClick();
            Assert.Equal(damaged, Enumerable.Range(0, 25).Select(word).ToArray());

            // From a good read the program's version goes in and the receiver's words stay.
            set(13, 7);
            set(14, 0x1234);
            set(15, 300);
            set(16, word(16) - 1 + 7 + 0x1234 + 300);
            // Word 16 is taken back by the earlier one and raised by the three values just
            // written, so the sector now reads as good.
            page.DownloadToolStripButton.PerformClick();
            // Word 1 now holds the release's overall version number.
            Assert.Equal(release, word(1));
            // Words 13 to 15 keep the values set before the download.
            Assert.Equal(new uint[] { 7, 0x1234, 300 }, new[] { word(13), word(14), word(15) });
        }
    }
}
