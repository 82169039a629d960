namespace LorbeBex.CatLoggingData
{
    /// <summary>
    /// One record of a unit's log file in the PC store.
    /// </summary>
    public class UnitLoggingData
    {
        public LocatorData LocatorData;
        public GpsData GpsData;
        public UserData UserData;

        public UnitLoggingData()
        {
            LocatorData = new LocatorData();
            GpsData = new GpsData();
            UserData = new UserData();
        }
    }
}
