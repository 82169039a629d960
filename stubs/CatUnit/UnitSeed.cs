// Stand-in for the locator unit (see CatUnitServer.cs): the starting state of one configured
// unit, built with LorbeBex's own record and encryption classes.
using System;
using System.Text;
using LorbeBex.CatLoggingData;
using LorbeBex.Encryption;
using LorbeBex.UsbInterface;
using Config = LorbeBex.ConfigurationData.ConfigurationData;

namespace CatUnit
{
    public partial class UnitState
    {
        public const uint FirstDaySector = 4000000;
        public const uint SeedFirmwareVersion = 613;
        public const int SeedRecordsPerDay = 8;

        /// <summary>
        /// One configured unit: serial AB-1234, product type cat44x (the value shared by Pulse,
        /// AQ4GPS and CAT_S7) or, when asked, cat24xStreamingUnit, hardware Cat640 (C6748 layout),
        /// data logging on, two days of logs.
        /// </summary>
        private void Seed(bool streamingUnit)
        {
            SerialNumber = "AB-1234";
            Config.UnitConfiguration unit = new Config.UnitConfiguration();
            Encoding.ASCII.GetBytes(SerialNumber).CopyTo(unit.UnitSerialNumber, 0);
            unit.ProductType = streamingUnit ? Config.ProductType.cat24xStreamingUnit : Config.ProductType.cat44x;
            unit.Hardware = Config.Hardware.Cat640;
            unit.DataLogging = Config.DataLogging.eOn;
            unit.DepthUnits = Config.DepthUnits.eMetric;
            unit.PowerFrequency = Config.PowerFrequency.e50Hz;
            unit.StrikeAlert = Config.StrikeAlert.Available;
            unit.CalSafe = Config.CalSafe.Available;
            unit.SwingWarning = Config.SwingWarning.Enabled;
            // An older configuration without the RTC shutdown option: the Configuration tab offers
            // its upgrade, and a software download switches the option on.
            unit.RtcShutdown = Config.RtcShutdown.Disabled;
            unit.Bluetooth = Config.Bluetooth.Yes;
            unit.GPS = Config.GPS.Available;
            unit.BluetoothType = Config.BluetoothType.None;
            unit.GPSLockSeekPeriod = 60;
            unit.GPSRemainOnPeriod = 30;
            unit.ConfigurationID = 1;

            uint[] words = new uint[Config.UnitConfiguration.Words];
            Config.UnitConfiguration.ConvertToArray(unit, ref words);
            Blocks[0] = ProtectedBlock(0, words);
            Blocks[1] = ProtectedBlock(1, words);
            Blocks[2] = ProtectedBlock(2, words);

            Config.UnitUserInformation user = new Config.UnitUserInformation();
            user.Schema = Config.UnitUserInformation.UnicodeSchema;
            for (int i = 0; i < "PLANT-01".Length; i++)
            {
                user.PlantNumber[i] = "PLANT-01"[i];
            }
            string text = "Stand-in unit";
            for (int i = 0; i < text.Length; i++)
            {
                user.FreeText[i] = text[i];
            }
            uint[] userWords = new uint[Config.UnitUserInformation.Length / 4];
            Config.UnitUserInformation.ConvertToArray(user, ref userWords);
            for (int i = 0; i < 44; i++)
            {
                UserFrame[i] = userWords[i];
                UserFrame[44] += userWords[i];
            }

            // Service (3) and e-Cert (4): dates in seconds since 1970 UTC, valid for eleven more months.
            DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            DateTime today = DateTime.UtcNow.Date;
            uint[] ecert = new uint[24];
            ecert[0] = (uint)(today.AddDays(-30) - epoch).TotalSeconds;  // dispatch
            ecert[2] = (uint)(today.AddDays(335) - epoch).TotalSeconds;  // calibration valid to
            ecert[1] = ecert[2];                                         // cal safe
            ecert[3] = ecert[2];                                         // extended expiry
            ecert[4] = ecert[0];                                         // e-Cert date
            ecert[5] = 365;                                              // e-Cert validity (days)
            ecert[6] = 365;                                              // original validity (days)
            for (int i = 0; i < 23; i++)
            {
                ecert[23] += ecert[i];
            }
            Blocks[3] = ProtectedBlock(3, ecert);
            Blocks[4] = ProtectedBlock(4, ecert);

            SeedFlash();
            SeedDataLogs(today);

            // 701: 3V3 3.30 V, 2V0, RTC 3.0 V, USB 5.0 V, battery 3.70 V, 4V supply 3.90 V, ADC peak, PWM.
            Power = new uint[] { 0, 845, 683, 1024, 853, 947, 666, 341, 128 };
        }

        /// <summary>
        /// XOR pads and the record cipher keyed from the identity bytes, as the host's block
        /// writers apply them: words 0-23 data, 24-47 pads.
        /// </summary>
        private uint[] ProtectedBlock(int block, uint[] data)
        {
            Random rng = new Random(17 + block);
            uint[] stored = new uint[48];
            uint[] encrypted = new uint[24];
            for (int i = 0; i < 24; i++)
            {
                uint pad = (uint)((rng.Next() << 16) + rng.Next());
                encrypted[i] = data[i] ^ pad;
                stored[24 + i] = pad;
            }
            SetCipher(block);
            CEncryption.DoEncryption(ref encrypted, 96);
            Array.Copy(encrypted, stored, 24);
            return stored;
        }

        /// <summary>The seed and keys each block's reader derives from the identity bytes.</summary>
        private void SetCipher(int block)
        {
            byte[] b = Cfi;
            uint seed;
            uint[] keys;
            switch (block)
            {
                case 0:
                    seed = 395179370u ^ (uint)(b[7] << 24 | b[6] << 16 | b[5] << 8 | b[4]);
                    keys = new uint[] { 33u ^ b[3], 247u ^ b[2], 169u ^ b[1], 227u ^ b[0] };
                    break;
                case 1:
                    seed = 1008722440u ^ (uint)(b[7] << 24 | b[6] << 16 | b[4] << 8 | b[5]);
                    keys = new uint[] { 153u ^ b[2], 23u ^ b[3], 240u ^ b[1], 90u ^ b[0] };
                    break;
                case 2:
                    seed = 1907615142u ^ (uint)(b[6] << 24 | b[7] << 16 | b[4] << 8 | b[5]);
                    keys = new uint[] { 167u ^ b[3], 131u ^ b[2], 57u ^ b[0], 40u ^ b[1] };
                    break;
                case 3:
                    seed = (uint)(b[0] << 24 | b[3] << 16 | b[1] << 8 | b[2]);
                    keys = new uint[] { b[7], b[5], b[6], b[4] };
                    break;
                default:
                    seed = (uint)(b[0] << 24 | b[7] << 16 | b[2] << 8 | b[1]);
                    keys = new uint[] { b[5], b[6], b[3], b[4] };
                    break;
            }
            CEncryption.SetParameters(seed, keys);
        }

        private void SeedFlash()
        {
            // Version sector, C6748 layout: 16 fields, their sum, 3 zero words, BLE version/CRC/words.
            uint[] version = new uint[25];
            version[0] = SeedFirmwareVersion;  // overall = major * 100 + minor
            version[1] = SeedFirmwareVersion;  // cat application
            version[4] = 101;                  // USB1
            version[7] = 101;                  // USB2
            version[10] = 102;                 // bootloader
            for (int i = 0; i < 16; i++)
            {
                version[16] += version[i];
            }
            version[20] = 100;                 // BLE
            for (uint i = 0; i < version.Length; i++)
            {
                Flash[VersionSector + 2 * i] = version[i];
            }

            // Validation references per band: divisor, prescaler, high/low byte, old top, old bottom.
            WriteReferences(LowBandReferences, 9375, 8, 1, 1.25f, 0.85f);
            WriteReferences(HighBandReferences, 1200, 4, 0, 2.5f, 1.5f);

            // Calibration text: 4096 ASCII bytes, NUL-padded, as 1024 little-endian words.
            string calibration =
                "FF,SerialNumber," + SerialNumber + ",FF,CalibrationDate,15/01/2024,FF,Product,CAT3111," +
                "FF,TechnicianID,T01,FF,Location1,Bench 1,FF,Temperature,21.5,FF,RelativeHumidity,45," +
                "FF,RigID,RIG-7,FF,RigDescription,Signal rig," +
                "Frequency,Instruments,Description,Serial,CalDate,CalDue," +
                "Instrument,FG-100,Signal generator,SG-0042,2024-01-02,2025-01-02," +
                "Frequency,Frequencies,Value,Uncertainty,HighLimit,LowLimit,Status," +
                "Instrument,33kHz,32768,0.5,33000,32500,OK," +
                "Instrument,65kHz,65536,0.5,66000,65000,OK,";
            byte[] bytes = new byte[4096];
            Encoding.ASCII.GetBytes(calibration).CopyTo(bytes, 0);
            for (uint i = 0; i < 1024; i++)
            {
                Flash[CalibrationText + 2 * i] = BitConverter.ToUInt32(bytes, (int)(4 * i));
            }
        }

        private void WriteReferences(uint address, uint divisor, uint prescaler, uint highLow, float top, float bottom)
        {
            Flash[address] = divisor;
            Flash[address + 2] = prescaler;
            Flash[address + 4] = highLow;
            Flash[address + 6] = UsbMessage.ConvertToU32(top);
            Flash[address + 8] = UsbMessage.ConvertToU32(bottom);
        }

        /// <summary>
        /// Two logged days (the two before today) in the Cat4LoggingGpsData layout, and their
        /// DataLogControl entries in the directory.
        /// </summary>
        private void SeedDataLogs(DateTime today)
        {
            byte[] directory = new byte[(DirectorySectors - 1) * SectorBytes];
            int perSector = (int)SectorBytes / Cat4LoggingGpsData.Length;
            for (int day = 0; day < 2; day++)
            {
                DateTime date = today.AddDays(day - 2);
                uint start = FirstDaySector + (uint)(16 * day);
                uint end = start + (uint)((SeedRecordsPerDay + perSector - 1) / perSector) - 1;

                int entry = day * DataLogControl.Length;
                directory[entry] = (byte)date.Day;
                directory[entry + 1] = (byte)date.Month;
                BitConverter.GetBytes((ushort)date.Year).CopyTo(directory, entry + 2);
                BitConverter.GetBytes(start).CopyTo(directory, entry + 4);
                BitConverter.GetBytes(end).CopyTo(directory, entry + 8);

                byte[] records = new byte[(end - start + 1) * SectorBytes];
                for (int n = 0; n < SeedRecordsPerDay; n++)
                {
                    WriteRecord(records, n * Cat4LoggingGpsData.Length, date.AddHours(10).AddSeconds(n), n);
                }
                for (uint s = start; s <= end; s++)
                {
                    byte[] sector = new byte[SectorBytes];
                    Array.Copy(records, (s - start) * SectorBytes, sector, 0, SectorBytes);
                    Emmc[s] = sector;
                }
            }
            for (uint s = 0; s < DirectorySectors - 1; s++)
            {
                byte[] sector = new byte[SectorBytes];
                Array.Copy(directory, s * SectorBytes, sector, 0, SectorBytes);
                Emmc[DirectorySector + s] = sector;
            }
        }

        private static void WriteRecord(byte[] raw, int o, DateTime time, int n)
        {
            BitConverter.GetBytes((ushort)100).CopyTo(raw, o);        // record version
            raw[o + 2] = (byte)time.Day;
            raw[o + 3] = (byte)time.Month;
            BitConverter.GetBytes((ushort)time.Year).CopyTo(raw, o + 4);
            raw[o + 6] = (byte)time.Hour;
            raw[o + 7] = (byte)time.Minute;
            raw[o + 8] = (byte)time.Second;
            raw[o + 9] = 1;                                            // operating mode
            BitConverter.GetBytes((ushort)(120 + 5 * n)).CopyTo(raw, o + 10); // depth
            float[] signals = { 62.5f + n, 40f, 12f, 3.3f, 6.4f, 50f, 1f, 2f, 3f, 4f };
            for (int i = 0; i < signals.Length; i++)
            {
                BitConverter.GetBytes(signals[i]).CopyTo(raw, o + 12 + 4 * i);
            }
            raw[o + 61] = 0x05;                                        // audio indicators
            raw[o + 62] = 1;                                           // RTC updated
            BitConverter.GetBytes((ushort)time.Year).CopyTo(raw, o + 64);
            raw[o + 66] = (byte)time.Month;
            raw[o + 67] = (byte)time.Day;
            BitConverter.GetBytes((uint)(time.Hour * 10000 + time.Minute * 100 + time.Second)).CopyTo(raw, o + 68);
            BitConverter.GetBytes(51.5007 + 0.0001 * n).CopyTo(raw, o + 72);
            BitConverter.GetBytes(-0.1246 + 0.0001 * n).CopyTo(raw, o + 80);
            BitConverter.GetBytes(0.9f).CopyTo(raw, o + 88);
            BitConverter.GetBytes(35f).CopyTo(raw, o + 92);
            BitConverter.GetBytes(47f).CopyTo(raw, o + 96);
            raw[o + 106] = (byte)'M';
            raw[o + 107] = 1;                                          // GPS fix
            raw[o + 108] = 8;                                          // satellites
            raw[o + 109] = (byte)'M';
            BitConverter.GetBytes(90f).CopyTo(raw, o + 112);
            BitConverter.GetBytes(0.5f).CopyTo(raw, o + 116);
        }
    }
}
