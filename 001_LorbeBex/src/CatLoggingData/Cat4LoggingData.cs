using System;

using LorbeBex.CommonData;

namespace LorbeBex.CatLoggingData
{
    /// <summary>
    /// One logging record of an AQ4 / HaulBack unit, as packed in the unit's day sectors.
    /// Layout (little-endian, Length = 64 bytes, eight records per 512-byte sector):
    ///  0 ushort version | 2 byte day | 3 byte month | 4 ushort year | 6 byte hour | 7 byte minute
    ///  8 byte second | 9 byte operating mode | 10 ushort depth | 12..48 float signal strength,
    ///  power, radio, genny32, genny64, sensitivity pot, register1..4 | 52 line/sonde depth
    /// 53 user strike alert | 54 swing warning raised | 55 strike alert warning raised
    /// 56 battery status | 57 DOP status | 58 overload warning | 59 sbyte blade angle
    /// 60 sbyte paddle angle | 61 byte audio indicator | 62 byte RTC updated (GPS layout only) | 63 spare.
    /// An erased slot (all 0xFF or all 0x00) is not valid.
    /// </summary>
    public class Cat4LoggingData
    {
        public const int Length = 64;

        public Schema Version;
        public Date DateRTC;
        public Time TimeRTC;
        public ushort Depth;
        public float SignalStrength;
        public float PowerSignal;
        public float RadioSignal;
        public float Genny32Signal;
        public float Genny64Signal;
        public float SensitivityPot;
        public OperatingMode OperatingMode;
        public LineSondeDepth LineSondeDepth;
        public ButtonStatus UserStrikeAlert;
        public SwingWarning SwingWarningRaised;
        public SwingWarning StrikeAlertWarningRaised;
        public BatteryStatus BatteryStatus;
        public DOPStatus DOPStatus;
        public OverloadWarning OverloadWarning;
        public sbyte BladeAngle;
        public sbyte PaddleAngle;
        public byte AudioIndicator;
        public float Register1;
        public float Register2;
        public float Register3;
        public float Register4;

        protected ushort rawYear;

        public Cat4LoggingData()
        {
            Version = new Schema(0);
            DateRTC = new Date();
            TimeRTC = new Time();
        }

        public static int ConvertToRecord(byte[] raw, int offset, ref Cat4LoggingData record)
        {
            if (raw == null || offset < 0 || offset + Length > raw.Length)
            {
                return -1;
            }

            if (record == null)
            {
                record = new Cat4LoggingData();
            }

            record.ConvertCommon(raw, offset);

            return 0;
        }

        protected void ConvertCommon(byte[] raw, int offset)
        {
            Version = new Schema(BitConverter.ToUInt16(raw, offset));
            rawYear = BitConverter.ToUInt16(raw, offset + 4);
            DateRTC = new Date(raw[offset + 2], raw[offset + 3], unchecked((short)rawYear));
            TimeRTC = new Time(raw[offset + 6], raw[offset + 7], raw[offset + 8]);
            OperatingMode = (OperatingMode)raw[offset + 9];
            Depth = BitConverter.ToUInt16(raw, offset + 10);
            SignalStrength = BitConverter.ToSingle(raw, offset + 12);
            PowerSignal = BitConverter.ToSingle(raw, offset + 16);
            RadioSignal = BitConverter.ToSingle(raw, offset + 20);
            Genny32Signal = BitConverter.ToSingle(raw, offset + 24);
            Genny64Signal = BitConverter.ToSingle(raw, offset + 28);
            SensitivityPot = BitConverter.ToSingle(raw, offset + 32);
            Register1 = BitConverter.ToSingle(raw, offset + 36);
            Register2 = BitConverter.ToSingle(raw, offset + 40);
            Register3 = BitConverter.ToSingle(raw, offset + 44);
            Register4 = BitConverter.ToSingle(raw, offset + 48);
            LineSondeDepth = (LineSondeDepth)raw[offset + 52];
            UserStrikeAlert = (ButtonStatus)raw[offset + 53];
            SwingWarningRaised = (SwingWarning)raw[offset + 54];
            StrikeAlertWarningRaised = (SwingWarning)raw[offset + 55];
            BatteryStatus = (BatteryStatus)raw[offset + 56];
            DOPStatus = (DOPStatus)raw[offset + 57];
            OverloadWarning = (OverloadWarning)raw[offset + 58];
            BladeAngle = unchecked((sbyte)raw[offset + 59]);
            PaddleAngle = unchecked((sbyte)raw[offset + 60]);
            AudioIndicator = raw[offset + 61];
        }

        /// <summary>
        /// A slot holds a record when its date fields are in range; erased slots are not.
        /// </summary>
        public bool IsValid()
        {
            return DateRTC.Month >= 1 && DateRTC.Month <= 12 &&
                   DateRTC.Day >= 1 && DateRTC.Day <= 31 &&
                   rawYear != 0 && rawYear != 0xFFFF;
        }
    }
}
