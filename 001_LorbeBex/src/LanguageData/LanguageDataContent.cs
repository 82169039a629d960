namespace LorbeBex.LanguageData
{
    #region Documentation Tags
    /// <summary>
    /// Tags and default texts of the software download messages: each Form or System member is
    /// a tag, the XPath member beside it the text shown when the store has none.
    /// </summary>
    #endregion
    public static class LanguageDataContent
    {
        public const string Form = "SoftwareDownload";
        public const string System = "SoftwareDownloadSystem";
        public const string XPathLoading = "Loading...";
        public const string XPathContinue = "Please reconnect the unit and try again.";
        public const string XPathFinished = "Finished";
        public const string XPathInformation = "Software download started.";
        public const string XPathProcessing = "Processing...";
        public const string XPathSectorInvalid = "Sector invalid.";

        public static class Firmware
        {
            public const string Form = "FirmwareDownload";
            // File search pattern of the product's version file ({0} = product name).
            public const string VersionFileFilter = "{0}Version.xml";
            public const string XPathFailedUpdate = "Firmware update failed.";
            public const string XPathFailedUpdateBle = "Bluetooth firmware update failed.";
            public const string XPathFileNotFound = "Firmware version file not found.";
            public const string XPathNoFile = "No firmware file found.";
        }

        public static class Bootloader
        {
            public const string Form = "BootloaderDownload";
            public const string XPathDownload = "Downloading the bootloader...";
        }

        public static class HealthMonitoring
        {
            public const string Form = "HealthMonitoring";
            public const string XPathFailedDevice = "Device health check failed.";
        }
    }
}
