/*
 * Keeps the log records of one unit in memory and moves them between memory and a tab-separated
 * text file in the data folder. File names come from DataFolder and SerialKey, and ListFiles finds
 * the log files already there. Read clears the records and rebuilds them line by line with
 * FromLine. Write turns every record into a line with ToLine and overwrites the file, so the two
 * must keep the same 54 fields in the same order. Record methods hold mLock, and Records hands out
 * a copy of the list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

using LorbeBex.CommonData;

namespace LorbeBex.CatLoggingData
{
    /// <summary>
    /// The log records of one unit, kept in the data folder as "Log" + serial + ".log" (the serial
    /// without its separator at index 2), one record a line, fields separated by tabs.
    /// </summary>
    public class CatLoggingData
    {
        internal const string FilePrefix = "Log";
        internal const string FileExtension = ".log";

        private readonly object mLock = new object();

        private List<UnitLoggingData> mRecords = new List<UnitLoggingData>();

        public List<UnitLoggingData> Records
        {
            // The list is copied under the lock so callers can enumerate it while Add or Read
            // runs; the UnitLoggingData objects inside are the same instances, not copies.
            get { lock (mLock) { return new List<UnitLoggingData>(mRecords); } }
        }

        #region File names

        internal static string DataFolder()
        {
            string folder = string.Empty;
            // If the registry call leaves folder empty, Path.Combine adds nothing and the file
            // names built from it are relative to the working directory.
            LorbeBex.CatRegistry.CatRegistry.Instance.GetDataFolder(ref folder);
            return folder;
        }

        /// <summary>
        /// The device serial ("AB-1234"), the display serial ("AB:1234") and the import folder serial
        /// all carry one separator at index 2: dropping it gives one key per unit.
        /// </summary>
        internal static string SerialKey(string serial)
        {
            // NUL padding is trimmed before white space. Worked: "AB-1234" and "AB:1234" both give
            // "AB1234", and a serial of two characters or fewer is returned as trimmed. The
            // character at index 2 is removed whatever it is, so a serial passed without its
            // separator loses a digit: "AB1234" gives "AB234".
            serial = (serial ?? string.Empty).Trim('\0').Trim();
            return serial.Length > 2 ? serial.Remove(2, 1) : serial;
        }

        internal static string[] ListFiles(string prefix, string extension)
        {
            List<string> files = new List<string>();
            string folder = DataFolder();

            if (Directory.Exists(folder))
            {
                // The pattern search is only a first pass: with a three-character extension
                // Windows also matches longer extensions, and it ignores case, so each name is
                // checked again below.
                foreach (string file in Directory.GetFiles(folder, prefix + "*" + extension))
                {
                    string name = Path.GetFileName(file);
                    // Ordinal checks keep only names that start and end exactly as given. At least
                    // five characters before the extension means the prefix plus two, so
                    // "LogAB.log" is listed but "LogA.log" is not.
                    if (name.StartsWith(prefix, StringComparison.Ordinal) &&
                        name.EndsWith(extension, StringComparison.Ordinal) &&
                        Path.GetFileNameWithoutExtension(name).Length >= 5)
                    {
                        files.Add(Path.Combine(folder, name));
                    }
                }
            }

            // Ordinal sort gives the same order under every culture.
            files.Sort(StringComparer.Ordinal);
            return files.ToArray();
        }

        public static string FileName(string serial)
        {
            // Worked: serial "AB-1234" gives "LogAB1234.log" in the data folder.
            return Path.Combine(DataFolder(), FilePrefix + SerialKey(serial) + FileExtension);
        }

        public string[] SerialNumberFiles()
        {
            return ListFiles(FilePrefix, FileExtension);
        }

        public int SerialNumberCount()
        {
            // Lists the folder again on every call.
            return SerialNumberFiles().Length;
        }

        #endregion File names

        #region Records

        public void Add(UnitLoggingData record)
        {
            lock (mLock)
            {
                // There is no duplicate check, so the same reading added twice is written twice;
                // nothing reaches the file until Write.
                mRecords.Add(record);
            }
        }

        /// <summary>
        /// Removes the records whose date, in the current display format, is in the list.
        /// Returns true when no record is left.
        /// </summary>
        public bool Delete(List<string> displayDates)
        {
            // The format is read before taking the lock, so the registry call is not made while
            // the lock is held. Matching is on the display string, so every record on a listed day
            // goes, and a string in another format removes nothing.
            DateFormat format = LorbeBex.CatRegistry.CatRegistry.Instance.GetDateFormat();

            lock (mLock)
            {
                mRecords.RemoveAll(r => displayDates.Contains(r.LocatorData.DateRTC.ConvertDateToString(format)));
                return mRecords.Count == 0;
            }
        }

        /// <summary>
        /// Replaces the records in memory with those of the file; a missing file gives none.
        /// </summary>
        public bool Read(string path)
        {
            lock (mLock)
            {
                // Cleared before the existence check, so a missing file leaves no records and
                // returns false.
                mRecords.Clear();

                if (!File.Exists(path))
                {
                    return false;
                }

                foreach (string line in File.ReadAllLines(path))
                {
                    // Empty lines are skipped. Any other line that FromLine cannot parse throws
                    // out of Read, leaving the records of the lines before it.
                    if (line.Length > 0)
                    {
                        mRecords.Add(FromLine(line));
                    }
                }

                return true;
            }
        }

        public bool Write(string path)
        {
            lock (mLock)
            {
                // Creates the folder if needed; path must include a directory part.
                Directory.CreateDirectory(Path.GetDirectoryName(path));

                List<string> lines = new List<string>();
                foreach (UnitLoggingData record in mRecords)
                {
                    lines.Add(ToLine(record));
                }

                // The file is replaced as a whole. With no records it becomes an empty file, and
                // I/O errors throw rather than returning false.
                File.WriteAllLines(path, lines.ToArray());
                return true;
            }
        }

        #endregion Records

        #region Line format

        /// <summary>
        /// "R" with the invariant culture writes a float that parses back to the same value and
        /// always uses "." as the decimal point, matching the invariant parsing in FromLine; e.g.
        /// 0.1f is written "0.1" on any locale.
        /// </summary>
        private static string F(float value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        private static string D(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Escaping keeps tabs and line breaks in user text from splitting fields or lines:
        /// "a&lt;tab&gt;b" is written "a%09b", and FromLine unescapes it. Null is written as an
        /// empty field.
        /// </summary>
        private static string S(string value)
        {
            return Uri.EscapeDataString(value ?? string.Empty);
        }

        private static string ToLine(UnitLoggingData record)
        {
            // Missing parts are replaced by defaults so every record still gives all 54 fields.
            LocatorData l = record.LocatorData ?? new LocatorData();
            GpsData g = record.GpsData ?? new GpsData();
            UserData u = record.UserData ?? new UserData();
            Date date = l.DateRTC ?? new Date();
            Time time = l.TimeRTC ?? new Time();

            // This order is the file format: FromLine reads the fields back in the same order, so
            // a field added, moved or removed here must change there too.
            string[] fields =
            {
                SchemaValue(l.Version).ToString(),
                date.Day.ToString(), date.Month.ToString(), date.Year.ToString(),
                time.Hour.ToString(), time.Minute.ToString(), time.Second.ToString(),
                l.RTCUpdated ? "1" : "0", l.Depth.ToString(),
                F(l.SignalStrength), F(l.PowerSignal), F(l.RadioSignal), F(l.Genny33Signal), F(l.GennyHFSignal), F(l.SensitivityControl),
                ((byte)l.OperatingMode).ToString(), ((byte)l.LineSondeDepth).ToString(), ((byte)l.UserStrikeAlert).ToString(),
                ((byte)l.SwingWarningRaised).ToString(), ((byte)l.StrikeAlertWarningRaised).ToString(), ((byte)l.BatteryStatus).ToString(),
                ((byte)l.DOPStatus).ToString(), ((byte)l.OverloadWarning).ToString(),
                l.BladeAngle.ToString(), l.PaddleAngle.ToString(),
                l.PowerAudioIndicator.ToString(), l.RadioAudioIndicator.ToString(), l.Genny33AudioIndicator.ToString(), l.GennyHFAudioIndicator.ToString(),
                F(l.Register1), F(l.Register2), F(l.Register3), F(l.Register4),
                g.Year.ToString(), g.Month.ToString(), g.Day.ToString(), g.UTC.ToString(),
                D(g.Latitude), D(g.Longitude), F(g.HorizontalDilution), F(g.Altitude), F(g.GeoID), F(g.DGPSTime),
                g.DGPSID.ToString(), g.GeoIDUnits.ToString(), g.GPSFix.ToString(), g.NumberSatellites.ToString(),
                g.AltitudeUnits.ToString(), g.TimeReference.ToString(), F(g.Heading), F(g.GroundSpeed),
                S(u.Description), S(u.PlantNumber), S(u.FreeText)
            };

            return string.Join("\t", fields);
        }

        private static UnitLoggingData FromLine(string line)
        {
            // A line with fewer than 54 fields throws when next runs past the end; fields past the
            // 54th are ignored.
            string[] f = line.Split('\t');
            int i = 0;
            // next returns the current field and advances i, so the order of the calls below is
            // the order of the columns.
            Func<string> next = () => f[i++];
            CultureInfo ci = CultureInfo.InvariantCulture;

            UnitLoggingData record = new UnitLoggingData();
            LocatorData l = record.LocatorData;
            GpsData g = record.GpsData;
            UserData u = record.UserData;

            l.Version = new Schema(ushort.Parse(next()));
            // Day and month go into locals before the year is read, so the reads follow the column
            // order.
            byte day = byte.Parse(next());
            byte month = byte.Parse(next());
            l.DateRTC = new Date(day, month, short.Parse(next()));
            byte hour = byte.Parse(next());
            byte minute = byte.Parse(next());
            l.TimeRTC = new Time(hour, minute, byte.Parse(next()));
            // Only "1" gives true; any other text gives false.
            l.RTCUpdated = next() == "1";
            l.Depth = ushort.Parse(next());
            l.SignalStrength = float.Parse(next(), ci);
            l.PowerSignal = float.Parse(next(), ci);
            l.RadioSignal = float.Parse(next(), ci);
            l.Genny33Signal = float.Parse(next(), ci);
            l.GennyHFSignal = float.Parse(next(), ci);
            l.SensitivityControl = float.Parse(next(), ci);
            l.OperatingMode = (OperatingMode)byte.Parse(next());
            l.LineSondeDepth = (LineSondeDepth)byte.Parse(next());
            l.UserStrikeAlert = (ButtonStatus)byte.Parse(next());
            l.SwingWarningRaised = (SwingWarning)byte.Parse(next());
            l.StrikeAlertWarningRaised = (SwingWarning)byte.Parse(next());
            l.BatteryStatus = (BatteryStatus)byte.Parse(next());
            l.DOPStatus = (DOPStatus)byte.Parse(next());
            l.OverloadWarning = (OverloadWarning)byte.Parse(next());
            // Angles are signed, so negative values such as "-12" parse as written.
            l.BladeAngle = sbyte.Parse(next());
            l.PaddleAngle = sbyte.Parse(next());
            l.PowerAudioIndicator = byte.Parse(next());
            l.RadioAudioIndicator = byte.Parse(next());
            l.Genny33AudioIndicator = byte.Parse(next());
            l.GennyHFAudioIndicator = byte.Parse(next());
            l.Register1 = float.Parse(next(), ci);
            l.Register2 = float.Parse(next(), ci);
            l.Register3 = float.Parse(next(), ci);
            l.Register4 = float.Parse(next(), ci);

            g.Year = ushort.Parse(next());
            g.Month = byte.Parse(next());
            g.Day = byte.Parse(next());
            g.UTC = uint.Parse(next());
            g.Latitude = double.Parse(next(), ci);
            g.Longitude = double.Parse(next(), ci);
            g.HorizontalDilution = float.Parse(next(), ci);
            g.Altitude = float.Parse(next(), ci);
            g.GeoID = float.Parse(next(), ci);
            g.DGPSTime = float.Parse(next(), ci);
            g.DGPSID = ushort.Parse(next());
            g.GeoIDUnits = byte.Parse(next());
            g.GPSFix = byte.Parse(next());
            g.NumberSatellites = byte.Parse(next());
            g.AltitudeUnits = byte.Parse(next());
            g.TimeReference = byte.Parse(next());
            g.Heading = float.Parse(next(), ci);
            g.GroundSpeed = float.Parse(next(), ci);

            // Reverses the escaping done by S.
            u.Description = Uri.UnescapeDataString(next());
            u.PlantNumber = Uri.UnescapeDataString(next());
            u.FreeText = Uri.UnescapeDataString(next());

            return record;
        }

        private static ushort SchemaValue(Schema schema)
        {
            // A null schema is written as 0; FromLine always rebuilds a Schema from the number.
            return schema == null ? (ushort)0 : schema.Version;
        }

        #endregion Line format
    }
}
