using System;

namespace LorbeBex.CatLoggingData
{
    /// <summary>
    /// One logging record of an AQ4GPS / AQ4Nav1 unit: the Cat4LoggingData layout in bytes 0-63
    /// (byte 62 is the RTC-updated flag), then the GPS fix (little-endian, Length = 128 bytes, four
    /// records per 512-byte sector):
    /// 64 ushort year | 66 byte month | 67 byte day | 68 uint UTC | 72 double latitude
    /// 80 double longitude | 88 float horizontal dilution | 92 float altitude | 96 float geoid
    /// 100 float DGPS time | 104 ushort DGPS id | 106 byte geoid units | 107 byte GPS fix
    /// 108 byte satellites | 109 byte altitude units | 110 byte time reference | 111 spare
    /// 112 float heading | 116 float ground speed | 120..127 spare.
    /// </summary>
    public class Cat4LoggingGpsData : Cat4LoggingData
    {
        public new const int Length = 128;

        public bool RtcUpdated;
        public ushort Year;
        public byte Month;
        public byte Day;
        public uint UTC;
        public double Latitude;
        public double Longitude;
        public float HorizontalDilution;
        public float Altitude;
        public float GeoID;
        public float DGPSTime;
        public ushort DGPSID;
        public byte GeoIDUnits;
        public byte GPSFix;
        public byte NumberSatellites;
        public byte AltitudeUnits;
        public byte TimeReference;
        public float Heading;
        public float GroundSpeed;

        public static int ConvertToRecord(byte[] raw, int offset, ref Cat4LoggingGpsData record)
        {
            if (raw == null || offset < 0 || offset + Length > raw.Length)
            {
                return -1;
            }

            if (record == null)
            {
                record = new Cat4LoggingGpsData();
            }

            record.ConvertCommon(raw, offset);

            record.RtcUpdated = raw[offset + 62] == 1;
            record.Year = BitConverter.ToUInt16(raw, offset + 64);
            record.Month = raw[offset + 66];
            record.Day = raw[offset + 67];
            record.UTC = BitConverter.ToUInt32(raw, offset + 68);
            record.Latitude = BitConverter.ToDouble(raw, offset + 72);
            record.Longitude = BitConverter.ToDouble(raw, offset + 80);
            record.HorizontalDilution = BitConverter.ToSingle(raw, offset + 88);
            record.Altitude = BitConverter.ToSingle(raw, offset + 92);
            record.GeoID = BitConverter.ToSingle(raw, offset + 96);
            record.DGPSTime = BitConverter.ToSingle(raw, offset + 100);
            record.DGPSID = BitConverter.ToUInt16(raw, offset + 104);
            record.GeoIDUnits = raw[offset + 106];
            record.GPSFix = raw[offset + 107];
            record.NumberSatellites = raw[offset + 108];
            record.AltitudeUnits = raw[offset + 109];
            record.TimeReference = raw[offset + 110];
            record.Heading = BitConverter.ToSingle(raw, offset + 112);
            record.GroundSpeed = BitConverter.ToSingle(raw, offset + 116);

            return 0;
        }
    }
}
