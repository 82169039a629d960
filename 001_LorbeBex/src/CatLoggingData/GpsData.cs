namespace LorbeBex.CatLoggingData
{
    /// <summary>
    /// The GPS part of one logged reading (GPS units only; other units leave the defaults).
    /// </summary>
    public class GpsData
    {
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
    }
}
