namespace LorbeBex.CommonData
{
    /// <summary>
    /// A time of day as the unit reports it.
    /// </summary>
    public class Time
    {
        public byte Hour { get; set; }
        public byte Minute { get; set; }
        public byte Second { get; set; }

        public Time()
        {
        }

        public Time(byte hour, byte minute, byte second)
        {
            Hour = hour;
            Minute = minute;
            Second = second;
        }
    }
}
