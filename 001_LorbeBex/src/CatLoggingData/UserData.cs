namespace LorbeBex.CatLoggingData
{
    /// <summary>
    /// The user part of one logged reading: "&lt;date&gt;_Log_&lt;n&gt;", plant number and free text.
    /// </summary>
    public class UserData
    {
        public string Description = string.Empty;
        public string PlantNumber = string.Empty;
        public string FreeText = string.Empty;
    }
}
