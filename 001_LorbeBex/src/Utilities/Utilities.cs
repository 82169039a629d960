using System;
using System.Diagnostics;
using System.IO;
using LorbeBex.CommonData;

namespace LorbeBex.Utilities
{
    #region Documentation Tags
    /// <summary>
    /// Conversions, time-zone helpers and file helpers shared by the parts.
    /// </summary>
    #endregion
    public static class Utilities
    {
        #region Help

        #region Documentation Tags
        /// <summary>
        /// Opens the user manual of the current language (the data folder's "&lt;language&gt;.pdf",
        /// as the Help menu does) for the context named by helpTag. A failure is only logged.
        /// </summary>
        #endregion
        public static void LaunchHelp(string helpTag)
        {
            try
            {
                string dataFolder = string.Empty;
                CatRegistry.CatRegistry.Instance.GetDataFolder(ref dataFolder);
                string manual = Path.Combine(dataFolder, LanguageData.LanguageData.Instance.CurrentLanguage + ".pdf");
                if (!File.Exists(manual))
                {
                    throw new FileNotFoundException("Help for '" + helpTag + "' not found", manual);
                }
                Process.Start(new ProcessStartInfo(manual) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("LaunchHelp " + helpTag, ex);
            }
        }

        #endregion

        #region Operating system and strings

        public static bool Is64BitOperatingSystem()
        {
            return Environment.Is64BitOperatingSystem;
        }

        public static bool Contains(string source, string value, StringComparison comparison)
        {
            if (source == null || value == null)
            {
                return false;
            }
            return source.IndexOf(value, comparison) >= 0;
        }

        // The old records hold plain 7-bit ASCII, which is the same text as a .NET string.
        public static string ConvertAsciiToUnicode(string ascii)
        {
            return ascii ?? string.Empty;
        }

        #endregion

        #region Word and byte arrays (low byte first)

        public static byte[] ConvertArrayU16toU8(ushort[] data)
        {
            byte[] bytes = new byte[data.Length * 2];
            for (int i = 0; i < data.Length; i++)
            {
                bytes[2 * i] = (byte)(data[i] & 0xFF);
                bytes[2 * i + 1] = (byte)(data[i] >> 8);
            }
            return bytes;
        }

        public static ushort[] ConvertArrayU8toU16(byte[] data)
        {
            ushort[] words = new ushort[data.Length / 2];
            for (int i = 0; i < words.Length; i++)
            {
                words[i] = (ushort)(data[2 * i] | (data[2 * i + 1] << 8));
            }
            return words;
        }

        public static byte[] ConvertArrayU32toU8(uint[] data)
        {
            byte[] bytes = new byte[data.Length * 4];
            for (int i = 0; i < data.Length; i++)
            {
                for (int b = 0; b < 4; b++)
                {
                    bytes[4 * i + b] = (byte)(data[i] >> (8 * b));
                }
            }
            return bytes;
        }

        public static uint[] ConvertArrayU8toU32(byte[] data)
        {
            uint[] words = new uint[data.Length / 4];
            for (int i = 0; i < words.Length; i++)
            {
                words[i] = (uint)(data[4 * i] | (data[4 * i + 1] << 8) | (data[4 * i + 2] << 16) | (data[4 * i + 3] << 24));
            }
            return words;
        }

        #endregion

        #region Time zones

        // Finds a zone by its display name; the local zone when none has that name.
        public static TimeZoneInfo GetTimeZoneFromString(string displayName)
        {
            foreach (TimeZoneInfo zone in TimeZoneInfo.GetSystemTimeZones())
            {
                if (string.Compare(zone.DisplayName, displayName) == 0)
                {
                    return zone;
                }
            }
            return TimeZoneInfo.Local;
        }

        public static void ConvertUTCtoTZ(Date utcDate, Time utcTime, TimeZoneInfo zone, ref Date localDate, ref Time localTime)
        {
            DateTime utc = new DateTime(utcDate.Year, utcDate.Month, utcDate.Day, utcTime.Hour, utcTime.Minute, utcTime.Second, DateTimeKind.Utc);
            DateTime local = TimeZoneInfo.ConvertTimeFromUtc(utc, zone ?? TimeZoneInfo.Local);
            localDate = new Date((byte)local.Day, (byte)local.Month, (short)local.Year);
            localTime = new Time((byte)local.Hour, (byte)local.Minute, (byte)local.Second);
        }

        #endregion

        #region Files

        public static bool DeleteFile(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                return true;
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("DeleteFile " + path, ex);
                return false;
            }
        }

        #region Documentation Tags
        /// <summary>
        /// Moves an imported CSV into the sub-folder Define.CST_EX of its unit folder, out of the
        /// set that the import dialog counts and the import reads again.
        /// </summary>
        #endregion
        public static void ArchiveFile(string path)
        {
            string archiveFolder = Path.Combine(Path.GetDirectoryName(path), Define.CST_EX);
            Directory.CreateDirectory(archiveFolder);
            string target = Path.Combine(archiveFolder, Path.GetFileName(path));
            if (File.Exists(target))
            {
                File.Delete(target);
            }
            File.Move(path, target);
        }

        #region Documentation Tags
        /// <summary>
        /// Rewrites an old-layout CSV in place: the old layout separates the same fields with
        /// commas, the current one with semicolons.
        /// </summary>
        #endregion
        public static void UpgradeCSV(string path)
        {
            string[] lines = File.ReadAllLines(path);
            for (int i = 0; i < lines.Length; i++)
            {
                lines[i] = lines[i].Replace(',', ';');
            }
            File.WriteAllLines(path, lines);
        }

        #endregion
    }
}
