namespace CatDataCollector
{
    /// <summary>
    /// Language-store sections and tags of the data collector. The tags double as the default
    /// captions when the language store has no text for them.
    /// </summary>
    public static class Constants
    {
        public const string COMMON_FORM_REF = "Common";
        public const string COMMON_GENERIC_DONE = "Done";

        public const string LABEL_REFERENCE_MANUAL = "ReferenceManual";
        public const string LABEL_REFERENCE_MANUAL_LOG_REF = "Log reference";
        public const string LABEL_REFERENCE_MANUAL_PLANT_NUMBER = "Plant number";
        public const string LABEL_REFERENCE_MANUAL_FREE_TEXT = "Free text";
    }
}
