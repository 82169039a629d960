namespace LorbeBex.CatLoggingData
{
    /// <summary>
    /// One record read from the unit during a data-log transfer.
    /// </summary>
    public class DataLogRecord
    {
        public LocatorData LocatorData;
        public GpsData GpsData;
        public UserData UserData;

        public DataLogRecord()
        {
            LocatorData = new LocatorData();
            GpsData = new GpsData();
            UserData = new UserData();
        }
    }
}
