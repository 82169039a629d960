namespace LorbeBex.UsbInterface
{
    /// <summary>
    /// One device found by DeviceDriverList.
    /// </summary>
    public class DeviceInfoData
    {
        /// <summary>
        /// The device's setup class, braced, e.g. "{25dbce51-6c8f-4a72-8a6d-b54c2b4fc835}".
        /// </summary>
        public string SetupClass;

        public DeviceInfoData(string setupClass)
        {
            SetupClass = setupClass;
        }
    }
}
