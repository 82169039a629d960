/*
 * Holds the e-Cert console and log texts as string constants; those with {0} or {1} placeholders
 * are composite format strings for String.Format, and the rest are complete texts.
 */
namespace CatManager.Messages
{
    /// <summary>
    /// Console and exception-log texts of the e-Cert messages.
    /// </summary>
    public static class MessageIds
    {
        public const string UnexpectedMessageResponseFormatString = "Unexpected response to {0}: {1}";
        /// <summary>
        /// The name lacks the FormatString suffix, but the text still has a {0} placeholder that
        /// expects the sector start address.
        /// </summary>
        public const string EcertFlashEraseFailedString = "Flash erase failed for e-Cert sector with start address {0}.";
        public const string EcertWriteSuccessFormatString = "Writing e-Cert to sector {0} successful.";
        public const string EcertFlashSectorEraseFormatString = "Starting flash erase for e-Cert sector with start address {0}.";
        /// <summary>
        /// Takes two arguments: {0} is the erase response value and {1} the retries left.
        /// </summary>
        public const string EcertFlashSectorEraseCountFormatString = "Erase sector response value ({0}) retries left ({1})";
        public const string EcertReadCFIUnexpectedResponse = "Reading CFI data failed. Unexpected response.";
        public const string ServiceLineReadException = "Exception reading e-Cert data";
        public const string ArchivedRepairsEcertWriteException = "Exception writing e-Cert data";
        public const string ArchivedRepairsProgramDefibECertUpdateException = "Exception updating e-Cert data";
        public const string ArchivedRepairsFlashSectorEraseException = "Exception attempting to erase e-Cert sector";
    }
}
