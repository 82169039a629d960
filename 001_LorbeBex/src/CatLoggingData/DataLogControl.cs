using System;

using LorbeBex.CommonData;

namespace LorbeBex.CatLoggingData
{
    /// <summary>
    /// One entry of the unit's data-log directory: the logged day and its sectors.
    /// Layout (little-endian, Length = 16 bytes, 672 entries in the 21 directory sectors):
    /// 0 byte day | 1 byte month | 2 ushort year | 4 uint first sector | 8 uint last sector | 12 spare.
    /// Erased entries (0xFF or 0x00) convert without error and are told apart by IsValid.
    /// </summary>
    public class DataLogControl
    {
        public const int Length = 16;

        public Date DateRTC;
        public uint SectorStart;
        public uint SectorEnd;

        private ushort rawYear;

        public DataLogControl()
        {
            DateRTC = new Date();
        }

        public static int Convert(byte[] buffer, int offset, ref DataLogControl record)
        {
            if (buffer == null || offset < 0 || offset + Length > buffer.Length)
            {
                return -1;
            }

            if (record == null)
            {
                record = new DataLogControl();
            }

            record.rawYear = BitConverter.ToUInt16(buffer, offset + 2);
            record.DateRTC = new Date(buffer[offset], buffer[offset + 1], unchecked((short)record.rawYear));
            record.SectorStart = BitConverter.ToUInt32(buffer, offset + 4);
            record.SectorEnd = BitConverter.ToUInt32(buffer, offset + 8);

            return 0;
        }

        public bool IsValid()
        {
            return DateRTC.Month >= 1 && DateRTC.Month <= 12 &&
                   DateRTC.Day >= 1 && DateRTC.Day <= 31 &&
                   rawYear != 0 && rawYear != 0xFFFF &&
                   SectorStart != 0xFFFFFFFF && SectorEnd >= SectorStart;
        }

        public void Debug()
        {
            System.Diagnostics.Debug.WriteLine(string.Format("DataLogControl {0}-{1}-{2} sectors {3}..{4}",
                DateRTC.Year, DateRTC.Month, DateRTC.Day, SectorStart, SectorEnd));
        }
    }
}
