/*
 * Holds the fixed strings of the data log page as static readonly fields, with no methods. The
 * numeric tags have the same form as the key LanguageData.Text builds from an int, so Text(331)
 * and GetTagFromName(TAG331, ...) read the same store row. A default text passed beside a tag
 * comes back whenever that row, or its text in the current language, is missing. Every field is
 * set once, in the type initializer, including ADVANCEDVERSION, which reads another class's array.
 */
using System.IO;

namespace LorbeBex.Properties
{
    #region Documentation Tags
    /// <summary>
    /// Texts of the data log page: language tags, their default texts, thread names and
    /// exception-log texts.
    /// </summary>
    #endregion
    public static class Resources
    {
        // Same text as Common.BOOLSTR[1]: the user level that may clear the unit's logs.
        public static readonly string ADVANCEDVERSION = Common.BOOLSTR[1];
        // The separator at index 2 of a device serial.
        public static readonly string BACKSLASH = "-";
        /// <summary>
        /// Starts with the platform separator so it can be appended straight to a folder path
        /// without one at the end: C:\Tools becomes C:\Tools\ followed by the file name. A folder
        /// that already ends in a separator gets two.
        /// </summary>
        public static readonly string VIEWEREXE = Path.DirectorySeparatorChar + "CatDataCollector.exe";

        public static readonly string TOOLSTRIPTHREADNAME = "DataLogPopulateThread";
        public static readonly string TRANSFERTHREADNAME = "DataLogTransferThread";
        public static readonly string CLEARTHREADNAME = "DataLogClearThread";
        public static readonly string DELETETHREADNAME = "DataLogDeleteThread";
        /// <summary>
        /// Ends with a space, and FROMCONTROLLER has spaces on both sides, so the two can be joined
        /// with other values without adding separators.
        /// </summary>
        public static readonly string DATACOLLECTIONCLEARED = "Data collection cleared by ";
        public static readonly string FROMCONTROLLER = " from controller ";
        public static readonly string DIAGNOSTICS = "Diagnostics";

        #region Language tags

        /// <summary>
        /// Each key is the number as text, equal to what int.ToString gives for it. The keys jump
        /// from 309 to an unbroken run from 331 to 347.
        /// </summary>
        public static readonly string TAG309 = "309";
        public static readonly string TAG331 = "331";
        public static readonly string TAG332 = "332";
        public static readonly string TAG333 = "333";
        public static readonly string TAG334 = "334";
        public static readonly string TAG335 = "335";
        public static readonly string TAG336 = "336";
        public static readonly string TAG337 = "337";
        public static readonly string TAG338 = "338";
        public static readonly string TAG339 = "339";
        public static readonly string TAG340 = "340";
        public static readonly string TAG341 = "341";
        public static readonly string TAG342 = "342";
        public static readonly string TAG343 = "343";
        public static readonly string TAG344 = "344";
        public static readonly string TAG345 = "345";
        public static readonly string TAG346 = "346";
        public static readonly string TAG347 = "347";

        #endregion

        #region Default texts

        /// <summary>
        /// Any of these passed to GetTagFromName as defaultText shows only when the store has no
        /// text for the key; changing one here leaves the store file and its translations
        /// untouched.
        /// </summary>
        public static readonly string CATCONTROLLER = "Cat Controller";
        public static readonly string CATDATALOGDATES = "Cat Data Log Dates";
        public static readonly string CATINSTRUMENTCOLON = "Instrument:";
        public static readonly string CLEARALLDATESBUTTON = "Clear All";
        public static readonly string CLEARALLDATESTOOLTIP = "Remove all dates from the list";
        public static readonly string CLEARBUTTON = "Clear";
        public static readonly string CLEARCATHAS = "Do you want to clear the data logs held in the Cat?";
        public static readonly string CLEARCATTREE = "Clearing the Cat tree failed";
        public static readonly string CLEARLOGCOLLECTION = "Clearing Log Collection";
        public static readonly string CLEARLOGSCOMPLETE = "Clearing the logs failed to complete";
        public static readonly string CLEARSELECTEDDATESBUTTON = "Clear Selected";
        public static readonly string CLEARSELECTEDDATESTOOLTIP = "Remove the selected dates from the list";
        public static readonly string CLEARTOOLTIP = "Clear the data logs held in the Cat";
        public static readonly string CLEARWARNING = "Warning: the data logs cannot be recovered once cleared.";
        /// <summary>
        /// A single space rather than an empty string, so string.IsNullOrEmpty treats it as present
        /// while it still displays blank.
        /// </summary>
        public static readonly string CURRENTDATEPLACEHOLDER = " ";
        public static readonly string DATALOGDATES = "Data Log Dates";
        public static readonly string DATELISTVIEWITEMSUPPDATEFAILED = "Updating the date list failed";
        public static readonly string DELETESELECTEDDATES = "Do you want to delete the data of the selected dates?";
        public static readonly string DELETINGLOGDATAFILE = "Deleting Log Data";
        public static readonly string INVALIDUSERORPASS = "Invalid username or password";
        public static readonly string LOGFILEDROPDOWNCHANGE = "Changing the log file selection failed";
        public static readonly string LOGFILTERRETURNSNORESULTS = "The log filter returns no results.";
        public static readonly string REFRESHINGLOGDATA = "Refreshing Log Data";
        public static readonly string TRANSFERBUTTON = "Transfer";
        public static readonly string TRANSFERLOGDATA = "Transferring Log Data";
        public static readonly string TRANSFERTOOLTIP = "Transfer the data logs from the Cat";
        public static readonly string VIEWERNOTFOUND = "The data log viewer was not found.";

        #endregion

        #region Exception-log texts

        /// <summary>
        /// Every entry in this group begins with "DataLogControl: ", so searching the exception log
        /// for that prefix finds all of them. Each is plain text of the kind LanguageData passes as
        /// the first argument of ExceptionLog.Instance.Write, next to the exception.
        /// </summary>
        public static readonly string CatListOnSelectedIndexChanged = "DataLogControl: unit selection failed";
        public static readonly string CatLogDateListOnSelectedIndexChanged = "DataLogControl: date selection failed";
        public static readonly string ClearDatesToolStripButtonClickFailed = "DataLogControl: clear dates failed";
        public static readonly string DataLogControlKeyDownFailed = "DataLogControl: key down failed";
        public static readonly string DataLogFormConstructFailed = "DataLogControl: construction failed";
        public static readonly string DataLogFormDisplayEventFailed = "DataLogControl: display event failed";
        public static readonly string DataLogFormOpenFailed = "DataLogControl: open failed";
        public static readonly string DataLogFormRefreshFailed = "DataLogControl: refresh failed";
        public static readonly string DataLogFormSetLanguagesFaileded = "DataLogControl: setting the language failed";
        public static readonly string DeleteDataFailed = "DataLogControl: deleting data failed";
        public static readonly string DeleteSelectedDatesFailed = "DataLogControl: deleting the selected dates failed";
        public static readonly string DeleteThreadCompleted = "DataLogControl: delete completion failed";
        public static readonly string DeleteThreadFailed = "DataLogControl: delete thread failed";
        public static readonly string DPLFAILED = "DataLogControl: populating the data log failed";
        public static readonly string FailedClearLogData = "DataLogControl: clearing the log data failed";
        public static readonly string FilterEditButtonFailed = "DataLogControl: filter edit failed";
        public static readonly string FilterEventFailed = "DataLogControl: filter event failed";
        public static readonly string FilterRemoveButtonFailed = "DataLogControl: filter remove failed";
        public static readonly string ITEMSDragAndDropFailed = "DataLogControl: drag and drop failed";
        public static readonly string LogDateClearButtonEventsFailed = "DataLogControl: clear button events failed";
        public static readonly string LogDateKeyDownFailed = "DataLogControl: date list key down failed";
        public static readonly string LogDateViewDragDropFailed = "DataLogControl: date list drag drop failed";
        public static readonly string LogDateViewDragEnterFailed = "DataLogControl: date list drag enter failed";
        public static readonly string LogFileUnitDropdown = "DataLogControl: unit list failed";
        public static readonly string PCDescription = "DataLogControl: populate complete failed";
        public static readonly string PopulateCompleteFailed = "DataLogControl: populate complete failed";
        public static readonly string TransferComplete = "DataLogControl: transfer completion failed";
        public static readonly string TransferDataFailed = "DataLogControl: transfer failed";
        public static readonly string ViewLogDataFailed = "DataLogControl: viewing log data failed";
        public static readonly string ViewerLaunchFailed = "DataLogControl: launching the viewer failed";
        public static readonly string WriteSelectionFailed = "DataLogControl: writing the selection failed";

        #endregion
    }
}
