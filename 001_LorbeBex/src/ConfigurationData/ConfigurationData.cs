using System;
using System.Text;

namespace LorbeBex.ConfigurationData
{
    /// <summary>
    /// The unit's configuration records and their option values. One UnitConfiguration says what a
    /// unit offers (UnitHeader.CurrentConfiguration) and another what is switched on
    /// (UnitHeader.CurrentConfigurationSettings.Configuration); names of both roles and older
    /// spellings that mean the same state share one value.
    /// </summary>
    public class ConfigurationData
    {
        #region Option values

        public enum StrikeAlert
        {
            Disabled = 0, eOff = 0,
            Enabled = 1, Available = 1, eOn = 1
        }

        public enum CalSafe
        {
            Disabled = 0, eOff = 0,
            Enabled = 1, Available = 1, eOn = 1
        }

        public enum SwingWarning
        {
            Disabled = 0, eOff = 0,
            Enabled = 1, Available = 1, eOn = 1
        }

        public enum Bluetooth
        {
            No = 0, Disabled = 0, Disable = 0,
            Yes = 1, Available = 1, Enabled = 1, Enable = 1
        }

        public enum GPS
        {
            Disabled = 0, Disable = 0,
            Enabled = 1, Available = 1, Enable = 1
        }

        public enum RtcShutdown
        {
            Disabled = 0, Off = 0, eOff = 0,
            Enabled = 1, Available = 1, On = 1, eOn = 1
        }

        /// <summary>
        /// Setting values 0-2 follow the order of the depth combo. As a capability, None (0) means
        /// the choice is not offered.
        /// </summary>
        public enum DepthUnits
        {
            None = 0, eImperial = 1, eMetric = 2
        }

        public enum PowerFrequency
        {
            Low = 0, e60Hz = 0,
            High = 1, e50Hz = 1
        }

        public enum DataLogging
        {
            No = 0, DISABLED = 0,
            eOn = 1
        }

        /// <summary>
        /// Product families. Each value carries the identify name, the data-log family name, the
        /// configuration name and the summary name of one family.
        /// </summary>
        public enum ProductType
        {
            Unknown = 0,
            cat24xStreamingUnit = 1, AQ4Nav1 = 1, eModel4 = 1,
            cat34x = 2, AQ4 = 2, PAS = 2, eModel5 = 2,
            cat44x = 3, Pulse = 3, AQ4GPS = 3, CAT_S7 = 3, eModel6 = 3,
            cat33xHumidityTemperature = 4, HaulBack = 4, Micro = 4, eModel7 = 4,
            cat33xHumidityTemperatureEco = 5
        }

        /// <summary>
        /// Processor boards: the first group runs the C6747 firmware, the second the C6748 firmware.
        /// </summary>
        public enum Hardware
        {
            Unknown = 0,
            Cat634 = 1, CatDOne = 1, Zc6747 = 1, Logger = 1,
            Cat640 = 2, CatDTwo = 2, Zc6748 = 2, LoggerPlus = 2,
            CX45 = 3
        }

        public enum BluetoothType
        {
            None = 0,
            BR_4_1 = 1
        }

        #endregion

        /// <summary>
        /// The product key of a type, as the account service knows it.
        /// </summary>
        public static string ToProductTypeString(ProductType type)
        {
            switch (type)
            {
                case ProductType.cat24xStreamingUnit: return "CAT3050";
                case ProductType.cat34x: return "CAT3000";
                case ProductType.cat44x: return "CAT3111";
                case ProductType.cat33xHumidityTemperature: return "CAT3300";
                case ProductType.cat33xHumidityTemperatureEco: return "CAT3301";
                default: return "CAT0000";
            }
        }

        /// <summary>
        /// Sum of words [start, start + count), wrapping modulo 2^32.
        /// </summary>
        private static uint Sum(uint[] words, int start, int count)
        {
            uint sum = 0;
            for (int i = start; i < start + count; i++)
            {
                sum = unchecked(sum + words[i]);
            }
            return sum;
        }

        #region UnitConfiguration

        /// <summary>
        /// A configuration block of 23 data words and a checksum word:
        /// 0-3 serial number (16 ASCII bytes, NUL-padded, little-endian in each word),
        /// 4 ProductType, 5 Hardware, 6 DataLogging, 7 DepthUnits, 8 PowerFrequency, 9 StrikeAlert,
        /// 10 CalSafe, 11 SwingWarning, 12 RtcShutdown, 13 Bluetooth, 14 GPS, 15 BluetoothType,
        /// 16 GPSLockSeekPeriod, 17 GPSRemainOnPeriod, 18 ConfigurationID, 19 SBASRequestedIsOff
        /// (0/1), 20-22 zero, 23 sum of words 0-22.
        /// </summary>
        public class UnitConfiguration
        {
            public const int SerialNumberLength = 16;
            public const int DataWords = 23;
            public const int Words = 24;

            public byte[] UnitSerialNumber { get; set; }
            public ProductType ProductType { get; set; }
            public Hardware Hardware { get; set; }
            public DataLogging DataLogging { get; set; }
            public DepthUnits DepthUnits { get; set; }
            public PowerFrequency PowerFrequency { get; set; }
            public StrikeAlert StrikeAlert { get; set; }
            public CalSafe CalSafe { get; set; }
            public SwingWarning SwingWarning { get; set; }
            public RtcShutdown RtcShutdown { get; set; }
            public Bluetooth Bluetooth { get; set; }
            public GPS GPS { get; set; }
            public BluetoothType BluetoothType { get; set; }
            public uint GPSLockSeekPeriod { get; set; }
            public uint GPSRemainOnPeriod { get; set; }
            public uint ConfigurationID { get; set; }
            public bool SBASRequestedIsOff { get; set; }

            /// <summary>
            /// The checksum word the record was read with.
            /// </summary>
            public uint Checksum { get; set; }

            public UnitConfiguration()
            {
                UnitSerialNumber = new byte[SerialNumberLength];
            }

            /// <summary>
            /// True when the record holds a serial number and its checksum word matches its data.
            /// </summary>
            public bool IsValid()
            {
                uint[] words = new uint[Words];
                ConvertToArray(this, ref words);
                string serial = Encoding.ASCII.GetString(UnitSerialNumber ?? new byte[0]).Trim('\0');
                return serial.Length > 0 && Checksum == Sum(words, 0, DataWords);
            }

            /// <summary>
            /// Decodes words 0-23 into a new record. Returns 0, or 1 when fewer than 24 words are given.
            /// </summary>
            public static int ConvertToRecord(uint[] words, ref UnitConfiguration record)
            {
                if (words == null || words.Length < Words)
                {
                    return 1;
                }

                UnitConfiguration result = new UnitConfiguration();
                for (int i = 0; i < SerialNumberLength; i++)
                {
                    result.UnitSerialNumber[i] = (byte)(words[i / 4] >> (8 * (i % 4)));
                }
                result.ProductType = (ProductType)words[4];
                result.Hardware = (Hardware)words[5];
                result.DataLogging = (DataLogging)words[6];
                result.DepthUnits = (DepthUnits)words[7];
                result.PowerFrequency = (PowerFrequency)words[8];
                result.StrikeAlert = (StrikeAlert)words[9];
                result.CalSafe = (CalSafe)words[10];
                result.SwingWarning = (SwingWarning)words[11];
                result.RtcShutdown = (RtcShutdown)words[12];
                result.Bluetooth = (Bluetooth)words[13];
                result.GPS = (GPS)words[14];
                result.BluetoothType = (BluetoothType)words[15];
                result.GPSLockSeekPeriod = words[16];
                result.GPSRemainOnPeriod = words[17];
                result.ConfigurationID = words[18];
                result.SBASRequestedIsOff = words[19] != 0;
                result.Checksum = words[23];

                record = result;
                return 0;
            }

            /// <summary>
            /// Encodes the record into words 0-22 and its checksum into word 23 of the given
            /// array. Returns 0, or 1 when the array is shorter than 24 words.
            /// </summary>
            public static int ConvertToArray(UnitConfiguration record, ref uint[] words)
            {
                if (record == null || words == null || words.Length < Words)
                {
                    return 1;
                }

                Array.Clear(words, 0, Words);
                byte[] serial = record.UnitSerialNumber ?? new byte[0];
                for (int i = 0; i < Math.Min(serial.Length, SerialNumberLength); i++)
                {
                    words[i / 4] |= (uint)serial[i] << (8 * (i % 4));
                }
                words[4] = (uint)record.ProductType;
                words[5] = (uint)record.Hardware;
                words[6] = (uint)record.DataLogging;
                words[7] = (uint)record.DepthUnits;
                words[8] = (uint)record.PowerFrequency;
                words[9] = (uint)record.StrikeAlert;
                words[10] = (uint)record.CalSafe;
                words[11] = (uint)record.SwingWarning;
                words[12] = (uint)record.RtcShutdown;
                words[13] = (uint)record.Bluetooth;
                words[14] = (uint)record.GPS;
                words[15] = (uint)record.BluetoothType;
                words[16] = record.GPSLockSeekPeriod;
                words[17] = record.GPSRemainOnPeriod;
                words[18] = record.ConfigurationID;
                words[19] = record.SBASRequestedIsOff ? 1u : 0u;
                words[23] = Sum(words, 0, DataWords);
                return 0;
            }
        }

        #endregion

        #region User information

        /// <summary>
        /// The user text block of 44 words: word 0 the layout marker (0xC0DE for UTF-16), words
        /// 1-8 the plant number (16 UTF-16 units), words 9-43 the free text (70 UTF-16 units),
        /// two units per word, low half first.
        /// </summary>
        public class UnitUserInformation
        {
            public const uint UnicodeSchema = 0xC0DE;
            public const int Length = 176;
            public const int PlantNumberLength = 16;
            public const int FreeTextLength = 70;
            private const int DataWords = Length / 4;

            public uint Schema { get; set; }
            public ushort[] PlantNumber { get; set; }
            public ushort[] FreeText { get; set; }

            public UnitUserInformation()
            {
                PlantNumber = new ushort[PlantNumberLength];
                FreeText = new ushort[FreeTextLength];
            }

            /// <summary>
            /// Decodes words 0-43 into a new record. Returns 0, or 1 when fewer than 44 words are given.
            /// </summary>
            public static int ConvertToRecord(uint[] words, ref UnitUserInformation record)
            {
                if (words == null || words.Length < DataWords)
                {
                    return 1;
                }

                UnitUserInformation result = new UnitUserInformation();
                result.Schema = words[0];
                for (int i = 0; i < PlantNumberLength; i++)
                {
                    result.PlantNumber[i] = (ushort)(words[1 + i / 2] >> (16 * (i % 2)));
                }
                for (int i = 0; i < FreeTextLength; i++)
                {
                    result.FreeText[i] = (ushort)(words[1 + PlantNumberLength / 2 + i / 2] >> (16 * (i % 2)));
                }

                record = result;
                return 0;
            }

            /// <summary>
            /// Encodes the record into words 0-43. Returns 0, or 1 when the array is shorter than 44 words.
            /// </summary>
            public static int ConvertToArray(UnitUserInformation record, ref uint[] words)
            {
                if (record == null || words == null || words.Length < DataWords)
                {
                    return 1;
                }

                Array.Clear(words, 0, DataWords);
                words[0] = record.Schema;
                ushort[] plant = record.PlantNumber ?? new ushort[0];
                for (int i = 0; i < Math.Min(plant.Length, PlantNumberLength); i++)
                {
                    words[1 + i / 2] |= (uint)plant[i] << (16 * (i % 2));
                }
                ushort[] text = record.FreeText ?? new ushort[0];
                for (int i = 0; i < Math.Min(text.Length, FreeTextLength); i++)
                {
                    words[1 + PlantNumberLength / 2 + i / 2] |= (uint)text[i] << (16 * (i % 2));
                }
                return 0;
            }
        }

        /// <summary>
        /// The older ASCII reading of the same 44 words: bytes 0-3 the marker, bytes 4-35 the
        /// plant number, bytes 36-175 the free text.
        /// </summary>
        public class OldUnitUserInformation
        {
            public const int PlantNumberLength = 32;
            public const int FreeTextLength = 140;

            public byte[] PlantNumber { get; set; }
            public byte[] FreeText { get; set; }

            public OldUnitUserInformation()
            {
                PlantNumber = new byte[PlantNumberLength];
                FreeText = new byte[FreeTextLength];
            }

            public static int ConvertToRecord(uint[] words, ref OldUnitUserInformation record)
            {
                if (words == null || words.Length < UnitUserInformation.Length / 4)
                {
                    return 1;
                }

                OldUnitUserInformation result = new OldUnitUserInformation();
                for (int i = 0; i < PlantNumberLength; i++)
                {
                    result.PlantNumber[i] = ByteAt(words, 4 + i);
                }
                for (int i = 0; i < FreeTextLength; i++)
                {
                    result.FreeText[i] = ByteAt(words, 4 + PlantNumberLength + i);
                }

                record = result;
                return 0;
            }

            private static byte ByteAt(uint[] words, int index)
            {
                return (byte)(words[index / 4] >> (8 * (index % 4)));
            }
        }

        #endregion

        #region Header

        /// <summary>
        /// The settings block: the switched-on configuration and the user text.
        /// </summary>
        public class UnitConfigurationSettings
        {
            public UnitConfiguration Configuration { get; set; }
            public UnitUserInformation UserInformation { get; set; }

            public UnitConfigurationSettings()
            {
                Configuration = new UnitConfiguration();
                UserInformation = new UnitUserInformation();
            }
        }

        /// <summary>
        /// What is known of the connected unit: its offered configuration and its settings.
        /// </summary>
        public class UnitHeader
        {
            public UnitConfiguration CurrentConfiguration { get; set; }
            public UnitConfigurationSettings CurrentConfigurationSettings { get; set; }

            public UnitHeader()
            {
                Clear();
            }

            public void Clear()
            {
                CurrentConfiguration = new UnitConfiguration();
                CurrentConfigurationSettings = new UnitConfigurationSettings();
            }
        }

        #endregion

        #region Schema

        /// <summary>
        /// A software or configuration schema version, ordered by (Major, Minor).
        /// </summary>
        public class Schema
        {
            public ushort Major { get; set; }
            public ushort Minor { get; set; }

            public Schema()
            {
            }

            public Schema(ushort major, ushort minor)
            {
                Major = major;
                Minor = minor;
            }

            public void Clear()
            {
                Major = 0;
                Minor = 0;
            }

            public string WriteXML()
            {
                return string.Format("<Major>{0}</Major><Minor>{1}</Minor>", Major, Minor);
            }

            public static bool operator >(Schema a, Schema b)
            {
                return a.Major > b.Major || (a.Major == b.Major && a.Minor > b.Minor);
            }

            public static bool operator <(Schema a, Schema b)
            {
                return b > a;
            }
        }

        #endregion
    }
}
