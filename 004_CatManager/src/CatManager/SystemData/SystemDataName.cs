namespace CatManager.SystemData
{
    /// <summary>
    /// The names of the system records the validation reads from the account service.
    /// </summary>
    public static class SystemDataName
    {
        public const string HighFrequencyToleranceBottom = "HighFrequencyToleranceBottom";
        public const string HighFrequencyToleranceTop = "HighFrequencyToleranceTop";
        public const string LowFrequencyToleranceBottom = "LowFrequencyToleranceBottom";
        public const string LowFrequencyToleranceTop = "LowFrequencyToleranceTop";
    }
}
