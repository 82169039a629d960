/*
 * Tests LorbeBex's shared services against the real machine: the current user's registry store,
 * word and byte array conversions, import exclusion matching with archiving, and the exception
 * log. WithoutStoredValues clears chosen registry values so the registry test sees the defaults,
 * then restores whatever the user had, even when an assertion fails. The file test works in a
 * unique temp folder it deletes afterwards. The log test reads the log back from the folder the
 * registry names.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using LorbeBex;
using LorbeBex.CommonData;
using Microsoft.Win32;
using Xunit;
using Registry = LorbeBex.CatRegistry.CatRegistry;
using Utilities = LorbeBex.Utilities.Utilities;

namespace Cat.Tests
{
    public class LorbeBexServicesTests
    {
        /// <summary>
        /// Subkey of HKEY_CURRENT_USER whose values the registry test clears and restores.
        /// </summary>
        const string KeyPath = "Software\\LorbeBex\\Cat";

        // Runs body with the named stored values removed, then puts the user's values back.
        static void WithoutStoredValues(string[] names, Action body)
        {
            // Kept parallel to names; a null entry means the value was absent and must stay absent
            // afterwards.
            object[] saved;
            // CreateSubKey opens the key writable, creating it if needed, which DeleteValue and
            // SetValue require.
            using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(KeyPath))
            {
                saved = names.Select(n => key.GetValue(n)).ToArray();
                // Passing false makes a missing value a no-op rather than an exception.
                foreach (string n in names) key.DeleteValue(n, false);
            }
            try { body(); }
            finally
            {
                using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(KeyPath))
                {
                    for (int i = 0; i < names.Length; i++)
                    {
                        // Deleting here also removes anything the body wrote, such as the date
                        // format set by the round-trip step, where the user had no value.
                        if (saved[i] == null) key.DeleteValue(names[i], false);
                        else key.SetValue(names[i], saved[i]);
                    }
                }
            }
        }

        [Fact]
        public void RegistryValuesRoundTripAndMissingOnesGiveUsableDefaults()
        {
            string[] names = { "DateFormat", "TimeZone", "SignInOnStartup", "MessagePadWarningRed" };
            WithoutStoredValues(names, () =>
            {
                Registry registry = Registry.Instance;
                string value = null;

                // With the value absent, the getter must supply "False" rather than null or empty.
                registry.GetSignInOnStartup(ref value);
                Assert.Equal("False", value);
                registry.GetMessagePadWarningColourRed(ref value);
                Assert.InRange(Convert.ToInt32(value), 0, 255);

                registry.GetDateFormat(ref value);
                // The format string and the enum getter must agree through Date.GetFormat.
                Assert.Equal(Date.GetFormat(value), registry.GetDateFormat());
                // The stored string must also be a usable .NET format: under the invariant culture
                // it gives the same text as Date's own conversion.
                Assert.Equal(DateTime.Today.ToString(value, System.Globalization.CultureInfo.InvariantCulture),
                             new Date(DateTime.Today).ConvertDateToString(registry.GetDateFormat()));

                registry.GetTimeZone(ref value);
                Assert.Contains(TimeZoneInfo.GetSystemTimeZones(), z => z.DisplayName == value);

                registry.GetDataFolder(ref value);
                Assert.True(Directory.Exists(value));
                // No trailing separator, so callers can append a name with a separator of their
                // own.
                Assert.False(value.EndsWith(Path.DirectorySeparatorChar.ToString()));
                registry.GetLogFolder(ref value);
                Assert.True(Directory.Exists(value));

                // Round trip: the value written is read back both as the string and as
                // DateFormat.MetricYYMMDD.
                registry.SetDateFormat(Date.MetricYYMMDD);
                registry.GetDateFormat(ref value);
                Assert.Equal(Date.MetricYYMMDD, value);
                Assert.Equal(DateFormat.MetricYYMMDD, registry.GetDateFormat());
            });
        }

        [Fact]
        public void WordArraysConvertToBytesLowByteFirst()
        {
            byte[] text = Encoding.Unicode.GetBytes("Plant 7é");
            // Byte pairs are joined low byte first: 'P' is UTF-16LE bytes 0x50, 0x00, giving word
            // 0x0050.
            ushort[] words = Utilities.ConvertArrayU8toU16(text);
            Assert.Equal((ushort)'P', words[0]);
            Assert.Equal("Plant 7é", Encoding.Unicode.GetString(Utilities.ConvertArrayU16toU8(words)));

            // Words split low byte first: 0x44434241 gives 0x41 0x42 0x43 0x44 ("ABCD"), and 0x45
            // gives 'E' and three zero bytes, 8 bytes in all.
            byte[] packed = Utilities.ConvertArrayU32toU8(new uint[] { 0x44434241, 0x00000045 });
            Assert.Equal("ABCDE\0\0\0", Encoding.ASCII.GetString(packed));
            Assert.Equal(new uint[] { 0x44434241, 0x45 }, Utilities.ConvertArrayU8toU32(packed));
        }

        [Fact]
        public void ImportExclusionMatchesEitherSeparatorAndArchivedFilesLeaveTheUnitFolder()
        {
            // The GUID parent keeps runs apart and lets the finally remove everything at once.
            string dir = Path.Combine(Path.GetTempPath(), "lbx" + Guid.NewGuid().ToString("N"), "AB1234");
            Directory.CreateDirectory(dir);
            try
            {
                // The pattern as the import dialog builds it, with a literal backslash.
                string exPath = dir + "\\" + "AB1234_" + Define.CST_EX + "_*" + Define.CST_LOG_EXTENSION;
                // A pattern built with a literal backslash must still match a path built by
                // Path.Combine, with the wildcard covering the date.
                Assert.True(Common.IsMatch(Path.Combine(dir, "AB1234_" + Define.CST_EX + "_01-02-2024" + Define.CST_LOG_EXTENSION), exPath));
                Assert.False(Common.IsMatch(Path.Combine(dir, "AB1234_01-02-2024_10-00-00" + Define.CST_LOG_EXTENSION), exPath));

                string csv = Path.Combine(dir, "AB1234_01-02-2024_10-00-00" + Define.CST_LOG_EXTENSION);
                File.WriteAllText(csv, "header");
                // After archiving, no file with the log extension may remain in the unit folder.
                Utilities.ArchiveFile(csv);
                Assert.Empty(Directory.GetFiles(dir, "*" + Define.CST_LOG_EXTENSION));
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(dir), true);
            }
        }

        [Fact]
        public void ExceptionLogAppendsLiteralTextWithoutThrowing()
        {
            // The "{0}" checks that the text is written as is, not used as a format string; the
            // GUID makes the marker unique in a log kept across runs.
            string marker = "{0} literal " + Guid.NewGuid();
            LorbeBex.ExceptionLog.ExceptionLog.Instance.Write(marker, new InvalidOperationException("inner"));
            LorbeBex.ExceptionLog.ExceptionLog.Instance.Write(marker, null);
            // A null method and a null exception must not throw.
            LorbeBex.ExceptionLog.ExceptionLog.Instance.Write((System.Reflection.MethodBase)null, null);

            string logFolder = string.Empty;
            Registry.Instance.GetLogFolder(ref logFolder);
            string log = File.ReadAllText(Path.Combine(logFolder, "CatException.log"));
            Assert.Contains(marker, log);
            Assert.Contains("inner", log);
        }
    }
}
