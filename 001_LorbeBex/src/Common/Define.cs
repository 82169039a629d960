namespace LorbeBex
{
    #region Documentation Tags
    /// <summary>
    /// Names used by the CSV import: the serial separator of a unit folder, the marker of
    /// archived files and the CSV extension.
    /// </summary>
    #endregion
    public static class Define
    {
        public const string CST_LOGFILE_BORDSERNUM_SEPARATER = "-";
        public const string CST_EX = "EX";
        public const string CST_LOG_EXTENSION = ".csv";
    }
}
