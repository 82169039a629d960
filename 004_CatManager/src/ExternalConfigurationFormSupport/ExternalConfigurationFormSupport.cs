namespace ExternalConfigurationFormSupport
{
    /// <summary>
    /// Screens of the language store read by GetTagFromName(int screen, int tag).
    /// </summary>
    public enum ScreenNames
    {
        ProductConfiguration
    }

    /// <summary>
    /// Language keys of the input validation texts.
    /// </summary>
    public class ValidationHelperStrings
    {
        public const int ValidationHelperStringScreenName = 1;

        public enum ValidationHelperStringTags
        {
            INPUT_CONTAINS_INVALID_CHARS
        }
    }

    /// <summary>
    /// Language keys of the error and warning texts.
    /// </summary>
    public class ErrorForm
    {
        public enum ErrorFormScreenNames
        {
            Error = 2,
            GeneralText = 3
        }

        public enum ErrorFormErrorTags
        {
            DATA_WILL_BE_REMOVED,
            LOST_OF_DATA_WARNING
        }

        public enum ErrorFormGeneralTextTags
        {
            Warning
        }
    }
}
