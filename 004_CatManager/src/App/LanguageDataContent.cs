namespace App
{
    /// <summary>
    /// Language tags and default texts of the software download. Each pair (X.Form, X.XPath...)
    /// is a GetTagFromName(tag, default) call: the second member is the text shown when the
    /// language store has none.
    /// </summary>
    static class LanguageDataContent
    {
        public const string Form = "SoftwareForm";
        public const string System = "System";
        public const string XPathLoading = "Loading the firmware version files ...";
        public const string XPathContinue = "The software download did not complete.";
        public const string XPathFinished = "Software download finished.";
        public const string XPathInformation = "Software download started.";
        public const string XPathProcessing = "Processing the firmware ...";
        public const string XPathSectorInvalid = "The firmware version sector of the unit is invalid.";

        public static class Firmware
        {
            public const string Form = "SoftwareFormFirmware";
            // Directory.GetFiles pattern of the version files, {0} = the unit's Hardware.
            public const string VersionFileFilter = "{0}*.xml";
            public const string XPathFailedUpdate = "The firmware update failed.";
            public const string XPathFailedUpdateBle = "The Bluetooth firmware update failed.";
            public const string XPathFileNotFound = "No firmware version file was found.";
            public const string XPathNoFile = "No firmware file for this unit was found.";
        }

        public static class Bootloader
        {
            public const string Form = "SoftwareFormBootloader";
            public const string XPathDownload = "Downloading the firmware to the unit ...";
        }

        public static class HealthMonitoring
        {
            public const string Form = "SoftwareFormHealthMonitoring";
            public const string XPathFailedDevice = "The unit did not report its firmware version after the update.";
        }
    }
}
