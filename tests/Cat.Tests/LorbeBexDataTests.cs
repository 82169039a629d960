/*
 * Checks the unit data layouts of ConfigurationData. These are configuration and user information
 * records converted to and from arrays of 32-bit words, plus the older ASCII user layout. It also
 * checks that decryption inverts encryption under the same static parameters. Further tests cover
 * converting dates between every DateFormat and the format tags, comparing clock readings and
 * schemas by value, and reading a software version XML file. Each conversion the tests call
 * returns 0 when it succeeds.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using LorbeBex.CommonData;
using LorbeBex.Encryption;
using Xunit;
using CD = LorbeBex.ConfigurationData.ConfigurationData;

namespace Cat.Tests
{
    public class LorbeBexDataTests
    {
        private static CD.UnitConfiguration SampleConfiguration()
        {
            // Sets enough fields to recognise each one on the way back; the serial is ASCII copied
            // into the record's fixed byte array.
            CD.UnitConfiguration record = new CD.UnitConfiguration();
            Encoding.ASCII.GetBytes("AB-1234").CopyTo(record.UnitSerialNumber, 0);
            record.ProductType = CD.ProductType.cat44x;
            record.Hardware = CD.Hardware.Cat640;
            record.DataLogging = CD.DataLogging.eOn;
            record.DepthUnits = CD.DepthUnits.eMetric;
            record.RtcShutdown = CD.RtcShutdown.Enabled;
            record.Bluetooth = CD.Bluetooth.Yes;
            record.GPS = CD.GPS.Available;
            record.GPSLockSeekPeriod = 120;
            record.ConfigurationID = 42;
            record.SBASRequestedIsOff = true;
            return record;
        }

        [Fact]
        public void ConfigurationRecordRoundTripsAndChecksumDecidesValidity()
        {
            uint[] words = new uint[24];
            // The record fills 24 words.
            Assert.Equal(0, CD.UnitConfiguration.ConvertToArray(SampleConfiguration(), ref words));

            CD.UnitConfiguration stored = new CD.UnitConfiguration();
            CD.UnitConfiguration read = stored;
            Assert.Equal(0, CD.UnitConfiguration.ConvertToRecord(words, ref read));
            // ConvertToRecord hands back a new instance and leaves the one passed in untouched.
            Assert.NotSame(stored, read);
            Assert.Equal("AB-1234", Encoding.ASCII.GetString(read.UnitSerialNumber).Trim('\0'));
            // Some enums come back under other names than those written: cat44x reads as Pulse,
            // Cat640 as Zc6748 and Available as Enabled.
            Assert.Equal(CD.ProductType.Pulse, read.ProductType);
            Assert.Equal(CD.Hardware.Zc6748, read.Hardware);
            Assert.Equal(CD.GPS.Enabled, read.GPS);
            Assert.Equal(42u, read.ConfigurationID);
            Assert.True(read.SBASRequestedIsOff);
            Assert.True(read.IsValid());
            // A record never converted from words fails IsValid.
            Assert.False(stored.IsValid());

            // Flipping one bit of the last word makes the record fail validation.
            words[23] ^= 1;
            CD.UnitConfiguration.ConvertToRecord(words, ref read);
            Assert.False(read.IsValid());

            // Erased words, all 0xFFFFFFFF, also read as invalid.
            uint[] erased = Enumerable.Repeat(0xFFFFFFFFu, 24).ToArray();
            CD.UnitConfiguration.ConvertToRecord(erased, ref read);
            Assert.False(read.IsValid());
        }

        [Fact]
        public void UserInformationRoundTripsAndOldLayoutReadsAscii()
        {
            CD.UnitUserInformation info = new CD.UnitUserInformation();
            // The plant number and free text are stored as 16-bit character codes.
            info.Schema = 0xC0DE;
            "Plant 7".ToCharArray().Select(c => (ushort)c).ToArray().CopyTo(info.PlantNumber, 0);
            "Free text".ToCharArray().Select(c => (ushort)c).ToArray().CopyTo(info.FreeText, 0);
            uint[] words = new uint[CD.UnitUserInformation.Length / 4 + 1];
            Assert.Equal(0, CD.UnitUserInformation.ConvertToArray(info, ref words));

            CD.UnitUserInformation read = info;
            Assert.Equal(0, CD.UnitUserInformation.ConvertToRecord(words, ref read));
            Assert.NotSame(info, read);
            Assert.Equal(0xC0DEu, read.Schema);
            Assert.Equal(info.PlantNumber, read.PlantNumber);
            Assert.Equal(info.FreeText, read.FreeText);

            byte[] ascii = new byte[CD.UnitUserInformation.Length];
            // In the old layout, the first 4 bytes come before the ASCII plant number, and the
            // free text starts PlantNumberLength bytes after it.
            Encoding.ASCII.GetBytes("PN1").CopyTo(ascii, 4);
            Encoding.ASCII.GetBytes("old text").CopyTo(ascii, 4 + CD.OldUnitUserInformation.PlantNumberLength);
            // The bytes are packed four at a time into words with BitConverter, in the platform's
            // byte order.
            uint[] oldWords = Enumerable.Range(0, ascii.Length / 4).Select(i => BitConverter.ToUInt32(ascii, i * 4)).ToArray();
            CD.OldUnitUserInformation old = new CD.OldUnitUserInformation();
            Assert.Equal(0, CD.OldUnitUserInformation.ConvertToRecord(oldWords, ref old));
            Assert.Equal("PN1", Encoding.ASCII.GetString(old.PlantNumber).Trim('\0'));
            Assert.Equal("old text", Encoding.ASCII.GetString(old.FreeText).Trim('\0'));
        }

        [Fact]
        public void DecryptionInvertsEncryptionUnderTheSameParameters()
        {
            uint[] plain = Enumerable.Range(1, 24).Select(i => (uint)(i * 0x01020304)).ToArray();
            uint[] data = (uint[])plain.Clone();

            // The parameters are static state used by later calls; 96 equals 24 words of 4 bytes.
            CEncryption.SetParameters(395179370u, new uint[] { 33, 247, 169, 227 });
            CEncryption.DoEncryption(ref data, 96);
            Assert.NotEqual(plain, data);

            // Decrypting under other parameters does not restore the plain words.
            CEncryption.SetParameters(1008722440u, new uint[] { 153, 23, 240, 90 });
            uint[] other = (uint[])data.Clone();
            CEncryption.DoDecryption(ref other, 96);
            Assert.NotEqual(plain, other);

            // Setting the first parameters again makes decryption give back the exact input.
            CEncryption.SetParameters(395179370u, new uint[] { 33, 247, 169, 227 });
            CEncryption.DoDecryption(ref data, 96);
            Assert.Equal(plain, data);
        }

        [Fact]
        public void DateTextsConvertBetweenEveryFormat()
        {
            DateFormat[] formats = (DateFormat[])Enum.GetValues(typeof(DateFormat));
            Date date = new Date(new DateTime(2024, 3, 5));
            // For each pair of formats, converting a date's text from one format to the other must
            // equal formatting the date directly in the target format.
            foreach (DateFormat from in formats)
            {
                foreach (DateFormat to in formats)
                {
                    Assert.Equal(date.ConvertDateToString(to), Date.ConvertStringDateFormat(date.ConvertDateToString(from), from, to));
                }
            }

            // Hand-offs: the import list and the log file names, the selection file, the record names.
            Assert.Equal("05/03/2024", date.ConvertDateToString(DateFormat.yyyy_MM_dd));
            // YYMMDD writes the same text as yyyy_MM_dd, and CMDV6 the same as yy_M_d.
            Assert.Equal(date.ConvertDateToString(DateFormat.yyyy_MM_dd), date.ConvertDateToString(DateFormat.YYMMDD));
            Assert.Equal(date.ConvertDateToString(DateFormat.CMDV6), date.ConvertDateToString(DateFormat.yy_M_d));
            // Julian is the two-digit year, then the day of the year: 31 days of January, 29 of
            // the leap February and 5 give 065.
            Assert.Equal("24065", date.ConvertDateToString(DateFormat.Julian));
            Assert.Equal("03/05/24", date.ConvertDateToString(DateFormat.EnglishMMDDYY));

            // Every stored tag names its format, and its placeholder is no date.
            string[] tags = { Date.EnglishMMDDYY, Date.EnglishDDMMYY, Date.MetricYYMMDD, Date.MetricYYDDMM, Date.Julian, Date.JulianDecimal, "ISO" };
            // Each of the seven tags maps to a different format, and each format to a different
            // placeholder string.
            DateFormat[] tagged = tags.Select(Date.GetFormat).ToArray();
            Assert.Equal(tags.Length, tagged.Distinct().Count());
            Assert.Equal(tags.Length, tagged.Select(Date.GetFormatString).Distinct().Count());
            foreach (DateFormat format in tagged)
            {
                // A format's placeholder text cannot be parsed as a date in that same format.
                Assert.ThrowsAny<Exception>(() => Date.ConvertStringDateFormat(Date.GetFormatString(format), format, DateFormat.ISO));
            }
            Assert.Equal(DepthFormat.Fathoms, Depth.GetFormat(Depth.Fathoms));
        }

        [Fact]
        public void ClockReadingsCompareByValueAndSchemasByVersion()
        {
            TimeDate before = new TimeDate();
            TimeDate after = new TimeDate();
            before.Date.Day = after.Date.Day = 5;
            before.Time.Second = after.Time.Second = 30;
            // Two separate TimeDate objects compare equal when their fields match.
            Assert.True(before == after);
            after.Time.Second = 31;
            Assert.True(before != after);

            // Schemas compare on the first number, then the second: 6,13 is above 6,9, and 5,99 is
            // below 6,0.
            Assert.True(new CD.Schema(6, 13) > new CD.Schema(6, 9));
            Assert.True(new CD.Schema(5, 99) < new CD.Schema(6, 0));
            Assert.False(new CD.Schema(6, 13) > new CD.Schema(6, 13));
        }

        [Fact]
        public void VersionFileGivesProductAndVersionAndABadFileGivesEmpty()
        {
            // A fresh folder for each run, removed with its files in finally.
            string folder = Path.Combine(Path.GetTempPath(), "LorbeBexDataTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string good = Path.Combine(folder, "good.xml");
                File.WriteAllText(good, "<SoftwareVersion><Product>" + CD.Hardware.Cat640 + "</Product><Major>6</Major><Minor>13</Minor></SoftwareVersion>");
                string bad = Path.Combine(folder, "bad.xml");
                File.WriteAllText(bad, "not xml");

                SoftwareVersion version = new SoftwareVersion(good);
                Assert.Equal(CD.Hardware.Cat640.ToString(), version.Product);
                Assert.Equal(6, version.Major);
                Assert.Equal(13, version.Minor);

                // A file that is not XML gives an empty product and major version 0 rather than an
                // exception.
                SoftwareVersion empty = new SoftwareVersion(bad);
                Assert.Equal(string.Empty, empty.Product);
                Assert.Equal(0, empty.Major);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
