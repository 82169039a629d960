namespace LorbeBex.WebService
{
    /// <summary>
    /// Ids of the system records on the account web service that are read by number. The name of
    /// each member is the name of its record.
    /// </summary>
    public enum SystemName : byte
    {
        SurveyModeEnableRelease = 1
    }
}
