/*
 * Holds string constants for the import dialog. Some are lookup tags whose value equals their own
 * name; the others, most with a _Text suffix, are the default texts shown.
 */
namespace LorbeBex
{
    #region Documentation Tags
    /// <summary>
    /// Language tags and their default texts for the data import dialog.
    /// </summary>
    #endregion
    public static class LID
    {
        /// <summary>
        /// These values are texts with no matching tag constant.
        /// </summary>
        public const string ImportDataForm = "Import Data";
        public const string ImportTreeRootNode = "Log Folder";

        public const string ImportConfirm = "ImportConfirm";
        public const string ImportLogDirNotRead = "The log folder could not be read:";
        public const string Common_Error = "Common_Error";
        public const string Common_Error_Text = "Error";
        public const string ImportDataTitle = "ImportDataTitle";
        public const string ImportData = "Import Data";
        public const string Common_Save = "Common_Save";
        /// <summary>
        /// The texts follow the constants as they stand: the Common_Save tag defaults to Uncheck
        /// All, Common_SelectAll to Expand All and Common_Expand to Collapse All.
        /// </summary>
        public const string Common_Save_Text = "Uncheck All";
        public const string Common_SelectAll = "Common_SelectAll";
        public const string Common_SelectAll_Text = "Expand All";
        public const string Common_Expand = "Common_Expand";
        public const string Common_Expand_Text = "Collapse All";
        public const string Common_Save_ToolTipText = "Common_Save_ToolTipText";
        public const string Common_Save_ToolTipText_Text = "Uncheck all dates";
        public const string Common_SelectAll_ToolTipText = "Common_SelectAll_ToolTipText";
        public const string Common_SelectAll_ToolTipText_Text = "Expand all units";
        public const string Common_Expand_ToolTipText = "Common_Expand_ToolTipText";
        public const string Common_Expand_ToolTipText_Text = "Collapse all units";
    }
}
