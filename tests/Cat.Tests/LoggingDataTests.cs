/*
 * Tests the log store of a unit. Each serial has a log file of records and an index file of days,
 * read and written through the shared CatData singleton. WriteUnit mimics a transfer: it reads the
 * unit's existing files into CatData, adds records and writes both back, so successive calls
 * append. Other tests cover deleting records by displayed date, reading an empty or missing
 * selection file, and parsing raw sector bytes into directory entries and GPS records. Each test
 * deletes the files it creates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LorbeBex.CatLoggingData;
using LorbeBex.CommonData;
using LorbeBex.SelectionData;
using Xunit;
using Registry = LorbeBex.CatRegistry.CatRegistry;

namespace Cat.Tests
{
    /// <summary>
    /// Tests in the same xUnit collection run one after another, not in parallel, so these do not
    /// overlap on the shared log files.
    /// </summary>
    [Collection("DataLogStore")]
    public class LoggingDataTests
    {
        /// <summary>
        /// Fields not passed in are fixed. The plant number holds a tab, so the round trip through
        /// the file shows that a tab survives.
        /// </summary>
        internal static UnitLoggingData Record(Date date, byte hour, ushort depth, string description)
        {
            UnitLoggingData record = new UnitLoggingData();
            record.LocatorData.DateRTC = date;
            record.LocatorData.TimeRTC = new Time(hour, 30, 15);
            record.LocatorData.Depth = depth;
            record.LocatorData.Version = new Schema(104);
            record.LocatorData.SignalStrength = 1.25f;
            record.UserData.Description = description;
            record.UserData.PlantNumber = "P\t1";
            return record;
        }

        /// <summary>Writes a unit's log and index as the transfer worker does.</summary>
        internal static void WriteUnit(string serial, params UnitLoggingData[] records)
        {
            // The unit's existing log and index are read into CatData first, so the added records
            // follow the ones already on disk for this serial.
            CatData.Instance.LogFileCheck(serial);
            CatData.Instance.ReadLoggingFile(CatLoggingData.FileName(serial));
            CatData.Instance.ReadLoggingIndexFile(CatLoggingIndexData.FileName(serial));
            foreach (UnitLoggingData record in records)
            {
                CatData.Instance.LoggingData.Add(record);
                // The index receives one date per record, yet it ends up listing each day once, as
                // the first test checks.
                CatData.Instance.LoggingIndexData.Add(record.LocatorData.DateRTC);
            }
            CatData.Instance.LoggingData.Write(CatLoggingData.FileName(serial));
            CatData.Instance.LoggingIndexData.Write(CatLoggingIndexData.FileName(serial));
        }

        internal static void RemoveUnit(string serial)
        {
            File.Delete(CatLoggingData.FileName(serial));
            File.Delete(CatLoggingIndexData.FileName(serial));
        }

        [Fact]
        public void RecordsOfAUnit_AreReadBackFromItsFiles_UnderEverySerialSpelling_WithEachDayListedOnce()
        {
            try
            {
                // Two records on one day; depth 0xFFFE checks a value near the top of the ushort
                // range.
                WriteUnit("ZQ-9871", Record(new Date(3, 4, 2024), 9, 120, "a"), Record(new Date(3, 4, 2024), 10, 0xFFFE, "b"));
                // Another unit read in between must not leak into this one.
                WriteUnit("ZQ-9872", Record(new Date(5, 6, 2024), 9, 1, "other"));
                // A second write for the same unit appends a new day after the first two records.
                WriteUnit("ZQ-9871", Record(new Date(4, 4, 2024), 11, 7, "c"));

                string logFile = CatLoggingData.FileName("ZQ:9871");
                // Both spellings of the serial give the same file name.
                Assert.Equal(CatLoggingData.FileName("ZQ-9871"), logFile);
                Assert.Contains(logFile, CatData.Instance.LoggingData.SerialNumberFiles());
                string baseName = Path.GetFileNameWithoutExtension(logFile);
                // The base name is three characters followed by ZQ and 9871. So the two characters
                // from index 3, a colon and the rest rebuild ZQ:9871.
                Assert.Equal("ZQ:9871", baseName.Substring(3, 2) + ":" + baseName.Substring(5));
                Assert.Contains(CatLoggingIndexData.FileName("ZQ:9871"), CatData.Instance.LoggingIndexData.SerialNumberFiles());

                CatData.Instance.ReadLoggingFile(logFile);
                List<UnitLoggingData> records = CatData.Instance.LoggingData.Records;
                // Records keep the order they were written in, across both calls.
                Assert.Equal(new[] { "a", "b", "c" }, records.ConvertAll(r => r.UserData.Description));
                Assert.Equal((ushort)0xFFFE, records[1].LocatorData.Depth);
                Assert.Equal((ushort)104, records[1].LocatorData.Version.Version);
                Assert.Equal(1.25f, records[1].LocatorData.SignalStrength);
                Assert.Equal("P\t1", records[1].UserData.PlantNumber);
                Assert.Equal(10, records[1].LocatorData.TimeRTC.Hour);

                CatLoggingIndexData index = new CatLoggingIndexData();
                CatLoggingIndexData.Read(CatLoggingIndexData.FileName("ZQ:9871"), ref index);
                // Date takes day, month, year, so new Date(3, 4, 2024) prints as 3.4.2024; the
                // shared day of records a and b appears once.
                Assert.Equal(new[] { "3.4.2024", "4.4.2024" }, index.Date.ConvertAll(d => d.Day + "." + d.Month + "." + d.Year));
            }
            finally
            {
                RemoveUnit("ZQ-9871");
                RemoveUnit("ZQ-9872");
            }
        }

        [Fact]
        public void DeletingShownDates_KeepsTheOthers_AndReportsWhenNoneIsLeft()
        {
            string serial = "ZQ-9873";
            try
            {
                Date first = new Date(1, 2, 2024), second = new Date(2, 2, 2024);
                WriteUnit(serial, Record(first, 9, 1, "a"), Record(second, 9, 2, "b"), Record(second, 10, 3, "c"));
                DateFormat format = Registry.Instance.GetDateFormat();

                CatData.Instance.ReadLoggingFile(CatLoggingData.FileName(serial));
                CatData.Instance.ReadLoggingIndexFile(CatLoggingIndexData.FileName(serial));
                // Dates are matched as text in the registry's date format.
                List<string> shown = new List<string> { second.ConvertDateToString(format) };
                // Deleting the second day removes records b and c, and false means records remain.
                // Both stores must be written for the change to reach the files.
                Assert.False(CatData.Instance.LoggingData.Delete(shown));
                Assert.False(CatData.Instance.LoggingIndexData.Delete(shown));
                CatData.Instance.LoggingData.Write(CatLoggingData.FileName(serial));
                CatData.Instance.LoggingIndexData.Write(CatLoggingIndexData.FileName(serial));

                CatData.Instance.ReadLoggingFile(CatLoggingData.FileName(serial));
                CatData.Instance.ReadLoggingIndexFile(CatLoggingIndexData.FileName(serial));
                Assert.Equal(new[] { "a" }, CatData.Instance.LoggingData.Records.ConvertAll(r => r.UserData.Description));
                // Only the first day remains in the index.
                Assert.Single(CatData.Instance.LoggingIndexData.Date);

                shown = new List<string> { first.ConvertDateToString(format) };
                // Removing the last day leaves no records, which Delete reports as true. Nothing
                // is written, and finally deletes the files.
                Assert.True(CatData.Instance.LoggingData.Delete(shown));
                Assert.True(CatData.Instance.LoggingIndexData.Delete(shown));
            }
            finally
            {
                RemoveUnit(serial);
            }
        }

        [Fact]
        public void Selection_SavedEmptyOrMissing_ReadsAsEmpty()
        {
            string folder = string.Empty;
            Registry.Instance.GetDataFolder(ref folder);
            string path = Path.Combine(folder, "Selection.sel");
            // The selection file is kept in memory, or noted as absent, and put back the same way
            // in finally.
            byte[] saved = File.Exists(path) ? File.ReadAllBytes(path) : null;
            try
            {
                List<Selection> read = null;
                // The collector may save an empty selection; a missing store reads as empty too.
                SelectionData.Write(new List<Selection>());
                SelectionData.Read(ref read);
                Assert.Empty(read);
                File.Delete(path);
                SelectionData.Read(ref read);
                Assert.Empty(read);
            }
            finally
            {
                if (saved != null) File.WriteAllBytes(path, saved); else File.Delete(path);
            }
        }

        [Fact]
        public void UnitSectors_ParseIntoTheirRecords_AndBlankSlotsAreNotValid()
        {
            // A directory area with one entry at offset 0 and the rest filled with 0xFF as blank
            // slots.
            byte[] directory = new byte[10752];
            for (int i = DataLogControl.Length; i < directory.Length; i++) directory[i] = 0xFF;
            // Bytes 0 and 1 hold 9 and 12, the month being 12. The year 2023 is little-endian at
            // byte 2, start sector 100 at byte 4 and end sector 103 at byte 8.
            directory[0] = 9; directory[1] = 12; BitConverter.GetBytes((ushort)2023).CopyTo(directory, 2);
            BitConverter.GetBytes(100u).CopyTo(directory, 4);
            BitConverter.GetBytes(103u).CopyTo(directory, 8);

            List<DataLogControl> valid = new List<DataLogControl>();
            for (int offset = 0; offset < directory.Length; offset += DataLogControl.Length)
            {
                DataLogControl entry = new DataLogControl();
                // Every slot converts without error, and only IsValid tells the written entry from
                // the 0xFF slots.
                Assert.Equal(0, DataLogControl.Convert(directory, offset, ref entry));
                if (entry.IsValid()) valid.Add(entry);
            }
            Assert.Single(valid);
            Assert.Equal(2023, valid[0].DateRTC.Year);
            Assert.Equal(12, valid[0].DateRTC.Month);
            Assert.Equal(100u, valid[0].SectorStart);
            Assert.Equal(103u, valid[0].SectorEnd);

            // One 512-byte sector with a GPS record at offset 0 and 0xFF after it.
            byte[] day = new byte[512];
            for (int i = Cat4LoggingGpsData.Length; i < day.Length; i++) day[i] = 0xFF;
            BitConverter.GetBytes((ushort)104).CopyTo(day, 0);
            // The same date bytes as the directory entry, then the time in bytes 6 to 8, with 15
            // as the second.
            day[2] = 9; day[3] = 12; BitConverter.GetBytes((ushort)2023).CopyTo(day, 4);
            day[6] = 13; day[7] = 14; day[8] = 15;
            BitConverter.GetBytes((ushort)250).CopyTo(day, 10);
            BitConverter.GetBytes(2.5f).CopyTo(day, 24);
            // Byte 59 holds 0xFE, read as the signed value -2 for the blade angle. Byte 61 is the
            // audio indicator 5, and byte 62 sets RtcUpdated.
            day[59] = 0xFE; day[61] = 0x05; day[62] = 1;
            // Latitude is an 8-byte double at byte 72.
            BitConverter.GetBytes(51.5).CopyTo(day, 72);

            Cat4LoggingGpsData gps = new Cat4LoggingGpsData();
            Assert.Equal(0, Cat4LoggingGpsData.ConvertToRecord(day, 0, ref gps));
            Assert.True(gps.IsValid());
            Assert.Equal(104, gps.Version.Version);
            Assert.Equal(15, gps.TimeRTC.Second);
            Assert.Equal(250, gps.Depth);
            Assert.Equal(2.5f, gps.Genny32Signal);
            Assert.Equal(-2, gps.BladeAngle);
            Assert.Equal(5, gps.AudioIndicator);
            Assert.True(gps.RtcUpdated);
            Assert.Equal(51.5, gps.Latitude);

            Cat4LoggingData blank = new Cat4LoggingData();
            // Offset 448 lies in the 0xFF fill, so the record converts but is not valid. At 480
            // only 32 bytes of the sector remain, and the conversion returns non-zero.
            Assert.Equal(0, Cat4LoggingData.ConvertToRecord(day, 448, ref blank));
            Assert.False(blank.IsValid());
            Assert.NotEqual(0, Cat4LoggingData.ConvertToRecord(day, 480, ref blank));
        }
    }
}
