namespace LorbeBex
{
    #region Documentation Tags
    /// <summary>
    /// File names of the data folder.
    /// </summary>
    #endregion
    public static class Resource
    {
        // Search pattern of the version XML files in the sub-folders of the data folder, such as
        // "<product>Version.xml" (LanguageDataContent.Firmware.VersionFileFilter).
        public const string VERSION_FILE_NAME = "*Version.xml";
    }
}
