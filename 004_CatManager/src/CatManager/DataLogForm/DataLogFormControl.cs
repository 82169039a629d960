using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LorbeBex.CommonData;
using LorbeBex.LanguageData;
using LorbeBex.CatRegistry;
using LorbeBex.SelectionData;
using LorbeBex.CatLoggingData;
using LorbeBex.Utilities;
using LorbeBex.Properties;
using LorbeBex.WebServiceInterface;
using CatManager.DataLogForm.DataLogFormData;
using CatManager.CatEvent;
using CatManager.ListViewLogComparer;
using CatManager.FilterForm;
using CatManager.SystemMessageData;
using LorbeBex.ExceptionLog;
using App;

namespace CatManager.DataLogForm
{
    /// <summary>
    /// The data log form control class.
    /// </summary>
    public partial class DataLogForm : UserControl
    {
        #region Delegates
        /// <summary>
        /// The clear thread finished delegate.
        /// </summary>
        public delegate void ClearThreadFinished();

        /// <summary>
        /// The delete thread finished delegate.
        /// </summary>
        public delegate void DeleteThreadFinished();

        /// <summary>
        /// The populate thread finished delegate.
        /// </summary>
        public delegate void PopulateThreadFinished();

        /// <summary>
        /// The transfer thread finished delegate.
        /// </summary>
        public delegate void TransferThreadFinished();
        #endregion

        #region Thread Management Members
        /// <summary>
        /// The transfer thread.
        /// </summary>
        private System.Threading.Thread mTransferThread;

        /// <summary>
        /// The transfer thread manual event.
        /// </summary>
        private System.Threading.ManualResetEvent mTransferThreadEvent;

        /// <summary>
        /// The transfer thread completed manual event.
        /// </summary>
        private System.Threading.ManualResetEvent mTransferThreadCompletedEvent;

        /// <summary>
        /// The transfer thread finished callback.
        /// </summary>
        public TransferThreadFinished mTransferThreadFinished;

        /// <summary>
        /// The progress form for the transfer thread.
        /// </summary>
        private CatManager.CancelThreadForm.CancelThreadForm mTransferForm;

        /// <summary>
        /// The clear thread.
        /// </summary>
        private System.Threading.Thread mClearThread;

        /// <summary>
        /// The clear thread manual event.
        /// </summary>
        private System.Threading.ManualResetEvent mClearThreadEvent;

        /// <summary>
        /// The clear thread completed manual event.
        /// </summary>
        private System.Threading.ManualResetEvent mClearThreadCompletedEvent;

        /// <summary>
        /// The clear thread finished callback.
        /// </summary>
        public ClearThreadFinished mClearThreadFinished;

        /// <summary>
        /// The progress form for the clear thread.
        /// </summary>
        private CatManager.CancelThreadForm.CancelThreadForm mClearForm;

        /// <summary>
        /// The populate thread.
        /// </summary>
        private System.Threading.Thread mPopulateThread;

        /// <summary>
        /// The populate thread manual event.
        /// </summary>
        private System.Threading.ManualResetEvent mPopulateThreadEvent;

        /// <summary>
        /// The populate thread completed manual event.
        /// </summary>
        private System.Threading.ManualResetEvent mPopulateThreadCompletedEvent;

        /// <summary>
        /// The populate thread finished callback.
        /// </summary>
        public PopulateThreadFinished mPopulateThreadFinished;

        /// <summary>
        /// The  populate form.
        /// </summary>
        private CatManager.CancelThreadForm.CancelThreadForm mPopulateForm;

        /// <summary>
        /// The delete thread.
        /// </summary>
        private System.Threading.Thread mDeleteThread;

        /// <summary>
        /// The delete thread manual event.
        /// </summary>
        private System.Threading.ManualResetEvent mDeleteThreadEvent;

        /// <summary>
        /// The delete thread completed manual event.
        /// </summary>
        private System.Threading.ManualResetEvent mDeleteThreadCompletedEvent;

        /// <summary>
        /// The delete thread finished callback.
        /// </summary>
        public DeleteThreadFinished mDeleteThreadFinished;

        /// <summary>
        /// The progress form for the delete thread.
        /// </summary>
        private CatManager.CancelThreadForm.CancelThreadForm mDeleteForm;
        #endregion

        #region Member Data
        /// <summary>
        /// The log text filter.
        /// </summary>
        private string mszLogTextFilter;

        /// <summary>
        /// The log file list view comparer.
        /// </summary>
        private ListViewLogComparer.ListViewLogComparer mLogListViewComparer;

        /// <summary>
        /// The current log serial number.
        /// </summary>
        private string mszCurrentLogSerialNumber;

        /// <summary>
        /// The current log serial number index.
        /// </summary>
        private int mnCurrentLogSerialNumberIndex;

        /// <summary>
        /// The filter form.
        /// </summary>
        private FilterForm.FilterForm mFilterForm;

        /// <summary>
        /// The clear logs enabled flag.
        /// </summary>
        private bool mbClearLogsEnabled;
        #endregion

        #region Constructor
        /// <summary>
        /// Construct the data log form.
        /// </summary>
        public DataLogForm()
        {
            try
            {
                InitializeComponent();

                mTransferThreadEvent = new System.Threading.ManualResetEvent(false);
                mTransferThreadCompletedEvent = new System.Threading.ManualResetEvent(false);
                mTransferThreadFinished = new TransferThreadFinished(TransferThreadCompleted);

                mClearThreadEvent = new System.Threading.ManualResetEvent(false);
                mClearThreadCompletedEvent = new System. Threading.ManualResetEvent(false);
                mClearThreadFinished = new ClearThreadFinished(ClearThreadCompleted);

                mPopulateThreadEvent = new System.Threading.ManualResetEvent(false);
                mPopulateThreadCompletedEvent = new System.Threading.ManualResetEvent(false);
                mPopulateThreadFinished = new PopulateThreadFinished(PopulateThreadCompleted);

                mDeleteThreadEvent = new System.Threading.ManualResetEvent(false);
                mDeleteThreadCompletedEvent = new System.Threading.ManualResetEvent(false);
                mDeleteThreadFinished = new DeleteThreadFinished(DeleteThreadCompleted);

                mTransferForm = new CancelThreadForm.CancelThreadForm();
                mTransferForm.SetTaskName(Resources.TRANSFERLOGDATA);
                mTransferForm.SetCancelThreadEvent(new CancelThreadEventHandler(CancelTransferThread));

                mClearForm = new CancelThreadForm.CancelThreadForm();
                mClearForm.SetTaskName(Resources.CLEARLOGCOLLECTION);
                mClearForm.SetCancelThreadEvent(new CancelThreadEventHandler(CancelClearThread));

                mPopulateForm = new CancelThreadForm.CancelThreadForm();
                mPopulateForm.SetTaskName(Resources.REFRESHINGLOGDATA);
                mPopulateForm.SetCancelThreadEvent(new CancelThreadEventHandler(CancelPopulateThread));

                mDeleteForm = new CancelThreadForm.CancelThreadForm();
                mDeleteForm.SetTaskName(Resources.DELETINGLOGDATAFILE);
                mDeleteForm.SetCancelThreadEvent(new CancelThreadEventHandler(CancelDeleteThread));

                mbClearLogsEnabled = false;

                mLogListViewComparer = new ListViewLogComparer.ListViewLogComparer();
                mFilterForm = new FilterForm.FilterForm();

                // Both lists share one comparer instance, so they are sorted by the same rule.
                CatListView.ListViewItemSorter = mLogListViewComparer;
                CatLogDateListView.ListViewItemSorter = mLogListViewComparer;

                // These three styles together give double-buffered painting, so the control is
                // redrawn without flicker.
                SetStyle(ControlStyles.UserPaint, true);
                SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                SetStyle(ControlStyles.AllPaintingInWmPaint, true);

                // This needs the controls created by InitializeComponent, so it must run after
                // that call.
                ClearCatTree();

                mszCurrentLogSerialNumber = string.Empty;
                // An index of -1 means no serial number has been selected yet.
                mnCurrentLogSerialNumberIndex = -1;

                // Labels are set once here. Later language changes come through the same handler.
                SetLanguages(this, new EventArgs());
            }
            catch (Exception ex)
            {
                // A failure at any step leaves the members after it unset, and the control is
                // still created.
                ExceptionLog.Instance.Write(Resources.DataLogFormConstructFailed, ex);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Get/set the cat list view.
        /// </summary>
        public ListView CatListView
        {
            set { catListView = value; }
            get { return (catListView); }
        }

        /// <summary>
        /// Get/set the cat transfer tool strip button.
        /// </summary>
        public ToolStripButton CatTransferToolStripButton
        {
            set { catTransferToolStripButton = value; }
            get { return (catTransferToolStripButton); }
        }

        /// <summary>
        /// Get/set the clear tool strip button.
        /// </summary>
        public ToolStripButton ClearToolStripButton
        {
            set { clearToolStripButton = value; }
            get { return (clearToolStripButton); }
        }

        /// <summary>
        /// Get/set the serial number tool strip combo box.
        /// </summary>
        public ToolStripComboBox SerialNumberToolStripComboBox
        {
            set { catSerialNumberStripComboBox = value; }
            get { return (catSerialNumberStripComboBox); }
        }

        /// <summary>
        /// Get/set the clear logs enabled flag.
        /// </summary>
        public bool ClearLogsEnabled
        {
            set { mbClearLogsEnabled = value; }
            get { return (mbClearLogsEnabled); }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// The load event handler.
        /// </summary>
        /// <param name="sender">A pointer to the originating item.</param>
        /// <param name="e">The event arguments.</param>
        private void DataLogFormLoad(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Set the languages.
        /// </summary>
        /// <param name="sender">A pointer to the originating item.</param>
        /// <param name="e">The event arguments.</param>
        public void SetLanguages(object sender, EventArgs e)
        {
            try
            {
                instrumentToolStripLabel.Text = LanguageData.Instance.GetTagFromName(Resources.TAG331, Resources.CATINSTRUMENTCOLON);

                catTransferToolStripButton.Text = LanguageData.Instance.GetTagFromName(Resources.TAG332, Resources.TRANSFERBUTTON);
                catTransferToolStripButton.ToolTipText = LanguageData.Instance.GetTagFromName(Resources.TAG333, Resources.TRANSFERTOOLTIP);

                clearToolStripButton.Text = LanguageData.Instance.GetTagFromName(Resources.TAG334, Resources.CLEARBUTTON);
                clearToolStripButton.ToolTipText = LanguageData.Instance.GetTagFromName(Resources.TAG335, Resources.CLEARTOOLTIP);

                catLogDateLabel.Text = LanguageData.Instance.GetTagFromName(Resources.TAG336, Resources.CATDATALOGDATES);
                catCurrentDateLabel.Text = LanguageData.Instance.GetTagFromName(Resources.TAG345, Resources.CURRENTDATEPLACEHOLDER);
                catDataLogDateLabel.Text = LanguageData.Instance.GetTagFromName(Resources.TAG344, Resources.DATALOGDATES);

                clearSelectedDatesToolStripButton.Text = LanguageData.Instance.GetTagFromName(Resources.TAG337, Resources.CLEARSELECTEDDATESBUTTON);
                clearSelectedDatesToolStripButton.ToolTipText = LanguageData.Instance.GetTagFromName(Resources.TAG338, Resources.CLEARSELECTEDDATESTOOLTIP);

                clearAllDatesToolStripButton.Text = LanguageData.Instance.GetTagFromName(Resources.TAG339, Resources.CLEARALLDATESBUTTON);
                clearAllDatesToolStripButton.ToolTipText = LanguageData.Instance.GetTagFromName(Resources.TAG340, Resources.CLEARALLDATESTOOLTIP);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.DataLogFormSetLanguagesFaileded, ex);
            }
        }

        /// <summary>
        /// Refresh.
        /// </summary>
        /// <param name="user">The use data.</param>
        public void Refresh(User user)
        {
            try
            {
                if (CalibrationSession.Instance.ConfirmResponse == CalibrationSession.Response.No)
                {
                    // Clearing needs both a No confirm response and an advanced user. A Yes
                    // response always disables it.
                    clearToolStripButton.Enabled = (String.Compare(user.Advanced, Resources.ADVANCEDVERSION, true) == 0);
                }
                else
                {
                    clearToolStripButton.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.DataLogFormRefreshFailed, ex);
            }
        }

        /// <summary>
        /// Open the file.
        /// </summary>
        public void Open()
        {
            try
            {
                PopulatePCTree();
                UpdateUser();

                // The filter is cleared after PopulatePCTree has run, so that rebuild still uses
                // the previous filter value.
                mszLogTextFilter = string.Empty;
                filterCurrentValueLabel.Text = string.Empty;
                filterRemoveToolStripButton.Visible = false;
                // UpdateUser may have enabled Clear. Both buttons are forced off here until logs
                // are listed.
                catTransferToolStripButton.Enabled = false;
                clearToolStripButton.Enabled = false;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.DataLogFormOpenFailed, ex);
            }
        }

        /// <summary>
        /// Close the file.
        /// </summary>
        public void Close()
        {
        }

        /// <summary>
        /// Display the event view.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public void DisplayEvent(object source, EventArgs e)
        {
            try
            {
                // The serial number list is rebuilt with the current filter. The selection it
                // lands on then loads its dates.
                PopulatePCTree();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.DataLogFormDisplayEventFailed, ex);
            }
        }
        #endregion

        #region Date Functions
        /// <summary>
        /// The date time event.
        /// </summary>
        /// <param name="source">A pointer to the originating object.</param>
        /// <param name="e">The event details.</param>
        public void DateTimeEvent(object source, DateTimeEventArgs e)
        {
            try
            {
                /*
                 * Update the list that contains the cat records.
                 */
                foreach (ListViewItem listItem in catListView.Items)
                {
                    ListViewItem item = (ListViewItem)listItem;

                    // Dates in both lists are held only as display text. They must be rewritten on
                    // every format change or later conversions from the registry format will
                    // misread them.
                    string szDate = Date.ConvertStringDateFormat(item.Text, e.mOldFormat, e.mNewFormat);
                    item.Text = (szDate);
                }

                /*
                 * Update the list that contains the log dates.
                 */
                foreach (ListViewItem listItem in CatLogDateListView.Items)
                {
                    ListViewItem item = (ListViewItem)listItem;

                    string szDate = Date.ConvertStringDateFormat(item.Text, e.mOldFormat, e.mNewFormat);
                    item.Text = (szDate);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.DATELISTVIEWITEMSUPPDATEFAILED, ex);
            }
        }
        #endregion
        
        #region Log Serial Number Combo Box Functions
        /// <summary>
        /// Update the user capabilities.
        /// </summary>
        public void UpdateUser()
        {
            try
            {
                // The flag starts false so that every failure path below, including an exception,
                // leaves clearing disabled.
                mbClearLogsEnabled = false;

                // The user record is only fetched from the web service in the Network state. In
                // any other state clearing stays disabled.
                if (CalibrationSession.Instance.SwitchState == CalibrationSession.OnOff.Off)
                {    
                    User user = new User();
                    user.ReadFromRegistry();

                    string szReply = string.Empty;
                    int nResult = WebServiceInterface.Instance.GetUserRecord(user.mszUserName, user.mszPassword,
                                ref user.mszRealName, ref user.mszAccess, ref user.mszCompany,
                                ref user.mszAddressLine1, ref user.mszAddressLine2, ref user.mszPostCode,
                                ref user.mszCounty, ref user.mszCountry,
                                ref user.mszTelephone, ref user.mszMobile,
                                ref user.mszSmtpMailServer,
                                ref user.mszEcertCount,
                                ref user.mszAdvanced,
                                ref user.mszNotification,
                                ref user.mszMarketingNotification,
                                ref szReply);

                    // A result of -1 means the user record could not be fetched.
                    if (nResult != -1)
                    {
                        // The Advanced value is compared with ADVANCEDVERSION ignoring case.
                        if (string.Compare(user.mszAdvanced, Resources.ADVANCEDVERSION, true) == 0)
                        {
                            mbClearLogsEnabled = true;

                            // Clear is only enabled when Transfer is already enabled, which means
                            // logs are listed.
                            if (catTransferToolStripButton.Enabled == true)
                            {
                                clearToolStripButton.Enabled = true;
                            }
                        }
                    }
                    else
                    {
                        clearToolStripButton.Enabled = false;
                    }
                }
                else
                {
                    clearToolStripButton.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.INVALIDUSERORPASS, ex);
                clearToolStripButton.Enabled = false;
            }
        }

        /// <summary>
        /// Populate the CAT tree.
        /// </summary>
        public void PopulatePCTree()
        {
            try
            {
                catSerialNumberStripComboBox.Items.Clear();
                CatLogDateListView.Items.Clear();
                
                string[] szSerialNumberFiles = CatData.Instance.LoggingData.SerialNumberFiles();

                foreach (string szFilename in szSerialNumberFiles)
                {
                    string szLogFileName = Path.GetFileNameWithoutExtension(szFilename);
                    // The serial number is rebuilt from the file name: two characters from index
                    // 3, then the BACKSLASH resource, then everything from index 5. For a name
                    // such as "LOG0512345" this gives "05", the separator, then "12345". A name
                    // shorter than five characters throws here, and the outer catch then ends the
                    // loop, so the remaining files are not listed.
                    string szSerialNumber = szLogFileName.Substring(3, 2) + Resources.BACKSLASH + szLogFileName.Substring(5, szLogFileName.Length-5);
                    
                    if (string.IsNullOrEmpty(mszLogTextFilter) == false)
                    {
                        // The filter is tested against the rebuilt serial number, not the file
                        // name, using an ordinal case-insensitive match. An empty filter lets
                        // every file through.
                        if (Utilities.Contains(szSerialNumber, mszLogTextFilter, StringComparison.OrdinalIgnoreCase) == false)
                        {
                            continue;
                        }
                    }

                    int nIndex = catSerialNumberStripComboBox.Items.Add(szSerialNumber);
                }

                // With nothing listed, the warning is only raised when a filter caused the empty
                // result. The combo is then disabled so no selection can start a date load.
                if (catSerialNumberStripComboBox.Items.Count == 0)
                {
                    if (string.IsNullOrEmpty(mszLogTextFilter) == false)
                    {
                        string szWarning = LanguageData.Instance.GetTagFromName(Resources.TAG309, Resources.LOGFILTERRETURNSNORESULTS);
                        SytemMessageData.Instance.Text(szWarning, SytemMessageData.Message.Warning);
                        SytemMessageData.Instance.Divider(SytemMessageData.Message.Warning);
                    }

                    catSerialNumberStripComboBox.SelectedIndex = -1;
                    catSerialNumberStripComboBox.Enabled = false;
                }
                else
                { 
                    if (CalibrationSession.Instance.ConfirmResponse == CalibrationSession.Response.No)
                    {
                        // The unit's serial number is held as raw bytes. It is decoded as ASCII
                        // and stripped of NUL padding at both ends so that it compares equal to
                        // the text held in the combo.
                        string szSerialNumber = System.Text.Encoding.ASCII.GetString(CalibrationSession.Instance.UnitHeader.CurrentConfiguration.UnitSerialNumber);
                        string szDisplaySerialNumber = szSerialNumber.Trim(new char[] { '\0' });

                        if (catSerialNumberStripComboBox.Items.Contains(szDisplaySerialNumber))
                        {
                            // Items.Clear above dropped the selection, so choosing an entry here
                            // raises SelectedIndexChanged. That loads the unit's dates behind a
                            // modal progress form before this method returns.
                            catSerialNumberStripComboBox.Text = szDisplaySerialNumber;
                        }
                        else
                        {
                            // The connected unit has no log file that passes the filter, so the
                            // first listed serial number is shown instead.
                            catSerialNumberStripComboBox.SelectedIndex = 0;
                        }
                    }
                    else
                    {
                        catSerialNumberStripComboBox.SelectedIndex = 0;
                    }

                    catSerialNumberStripComboBox.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.LogFileUnitDropdown, ex);
            }
        }

        /// <summary>
        /// Clear the CAT tree.
        /// </summary>
        public void ClearCatTree()
        {
            try
            {
                // Only the unit log list is cleared. The date list and the serial number combo are
                // left as they are.
                CatListView.Items.Clear();

                catTransferToolStripButton.Enabled = false;
                clearToolStripButton.Enabled = false;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.CLEARCATTREE, ex);
            }
        }

        /// <summary>
        /// Manage the CAT tree after a selchange.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CatSerialNumberStripComboBoxSelChange(object sender, EventArgs e)
        {
            try
            {
                /*
                 * Clear contents first.
                 */
                CatLogDateListView.Items.Clear();

                /*
                 * Check there are items in the combo box.
                 */
                if (catSerialNumberStripComboBox.SelectedIndex == -1)
                {
                    return;
                }

                /*
                 * Get the selected item.
                 */
                DataLogFormData.DataLogFormData.Instance.DisplaySerialNumber = catSerialNumberStripComboBox.SelectedItem.ToString();
                // The serial number and its index are kept for DeleteData and
                // DeleteThreadCompleted. Those run after the combo may have been rebuilt.
                mszCurrentLogSerialNumber = catSerialNumberStripComboBox.SelectedItem.ToString();
                mnCurrentLogSerialNumberIndex = catSerialNumberStripComboBox.SelectedIndex;

                /*
                 * Display the new log dates.
                 */
                DisplayCATDates();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.LOGFILEDROPDOWNCHANGE, ex);
            }
        }
        #endregion
        
        #region Dates Functions
        /// <summary>
        /// Update the CAT dates.
        /// </summary>
        private void DisplayCATDates()
        {
            try
            {
                /*
                 * Remove old dates.
                 */
                CatLogDateListView.Items.Clear();
                
                /*
                 * Read the new data.
                 */
                bool bResetEvent = mPopulateThreadEvent.Reset();
                // Both events are reset before the worker starts so it never sees a signal left
                // from a previous run.
                bool bResetCompletedEvent = mPopulateThreadCompletedEvent.Reset();

                mPopulateThread = new System.Threading.Thread(new System.Threading.ThreadStart(BackgroundPopulateFromLoggingIndexFile));
                mPopulateThread.Name = Resources.TOOLSTRIPTHREADNAME;
                mPopulateThread.Start();

                // ShowDialog blocks the UI thread until PopulateThreadCompleted ends its modal loop.
                // The worker gets this control and so can reach the public mPopulateThreadFinished
                // callback.
                DialogResult dialogResult = mPopulateForm.ShowDialog();
            }
            catch (ObjectDisposedException ex)
            {
                ExceptionLog.Instance.Write(Resources.DPLFAILED, ex);
                // While the worker still runs, a new progress form is created and shown so that
                // the completion callback has a dialog to end.
                if (!mPopulateThread.Join(1000))
                {
                    mPopulateForm = new CancelThreadForm.CancelThreadForm();
                    DialogResult dialogResult = mPopulateForm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.DPLFAILED, ex);
            }
        }

        /// <summary>
        /// Activate the populate thread.
        /// </summary>
        private void BackgroundPopulateFromLoggingIndexFile()
        {
            PopulateDataWorker populateThread = new PopulateDataWorker(mPopulateThreadEvent, mPopulateThreadCompletedEvent, this);
            // The worker gets both events and this control. Completion is reported through the
            // public finished callback.
            populateThread.Execute();
        }

        /// <summary>
        /// Populate from logging index file completed callback.
        /// </summary>
        private void PopulateThreadCompleted()
        {
            try
            {
                // The progress form's modal loop in DisplayCATDates is ended first, even if filling
                // the list below fails. DialogResult ends it also where Mono drops a Close (the
                // form shown over the log filter's dialog); the form is hidden, not disposed.
                mPopulateForm.DialogResult = DialogResult.Cancel;

                /*
                 * Fetch the Date format.
                 */
                DateFormat dateFormat = CatRegistry.Instance.GetDateFormat();

                /*
                 * Sort out the dates.
                 */
                foreach (Date date in CatData.Instance.LoggingIndexData.Date)
                {
                    // Dates are written in the current registry format. DateTimeEvent and
                    // WriteSelection both assume the list text is in that format.
                    var item = CatLogDateListView.Items.Add(date.ConvertDateToString(dateFormat));
                }

                /*
                 * Update the date buttons.
                 */
                ClearLogDateButtonsEvent(this, new EventArgs());
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.PopulateCompleteFailed, ex);
            }
        }
        #endregion
        
        #region Logs Functions 
        /// <summary>
        /// Populate the CAT ListView.
        /// </summary>
        public int PopulateCatListView()
        {
            int nEntries;

            try
            {
                /*
                 * Get the number of entries.
                 */
                nEntries = CalibrationSession.Instance.DataLogs.Count;

                /*
                 * Fetch the Date format.
                 */
                DateFormat dateFormat = CatRegistry.Instance.GetDateFormat();

                /*
                 * Remove all item.
                 */
                catListView.Enabled = false;
                catListView.Items.Clear();

                foreach (DataLogControl dataLogControl in CalibrationSession.Instance.DataLogs)
                {
                        ListViewItem item = new ListViewItem();
                        item.ForeColor = Color.Black;
                        item.Text = dataLogControl.DateRTC.ConvertDateToString(dateFormat);

                        ListViewItem catFilesItem = catListView.Items.Add(item);
                }

                // Transfer is only offered when the unit reports at least one log.
                catTransferToolStripButton.Enabled = (nEntries > 0);
                catListView.Enabled = true;

                string szSerialNumberSelected = string.Empty;
                if (catSerialNumberStripComboBox.SelectedIndex != -1)
                {
                    szSerialNumberSelected = catSerialNumberStripComboBox.SelectedItem.ToString();
                }

                string szSerialNumber = System.Text.Encoding.ASCII.GetString(CalibrationSession.Instance.UnitHeader.CurrentConfiguration.UnitSerialNumber);
                string szDisplaySerialNumber = szSerialNumber.Trim(new char[] { '\0' });
                if (catSerialNumberStripComboBox.Items.Contains(szDisplaySerialNumber))
                {
                    catSerialNumberStripComboBox.SelectedItem = szDisplaySerialNumber;
                    // Assigning the same item that is already selected raises no
                    // SelectedIndexChanged. The handler is therefore called directly so the dates
                    // still refresh. The comparison is case-sensitive.
                    if (string.Compare(szSerialNumberSelected, szDisplaySerialNumber, false) == 0)
                    {
                        CatSerialNumberStripComboBoxSelChange(this, new EventArgs());
                    }
                }

                // The returned count is taken from the list view after it has been filled, not
                // from DataLogs. Any failure returns 0.
                nEntries = catListView.Items.Count;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.PCDescription, ex);
                nEntries = 0;
            }

            return (nEntries);
        }

        /// <summary>
        /// The CAT list view selected index changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CatListOnSelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (catListView.SelectedIndices.Count > 0)
                {
                    /*
                     * Transfer only the selected files.
                     */
                    DataLogFormData.DataLogFormData.Instance.DataLog.TransferMode = TransferMode.Selected;

                    /*
                     * Set the drag and drop files.
                     */
                    DataLogFormData.DataLogFormData.Instance.DataLog.DragAndDropList.Clear();
                    foreach (int nIndex in catListView.SelectedIndices)
                    {
                        // The list receives the display text of each selected log, not an index.
                        DataLogFormData.DataLogFormData.Instance.DataLog.DragAndDropList.Add(catListView.Items[nIndex].Text);
                    }
                }
                else
                {
                    // With nothing selected the whole set of logs is transferred. DragAndDropList
                    // is left untouched here.
                    DataLogFormData.DataLogFormData.Instance.DataLog.TransferMode = TransferMode.All;
                }

                /*
                 * Transfer the data.
                 */
                TransferData();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.CatListOnSelectedIndexChanged, ex);
            }
        }

        /// <summary>
        /// Transfer the CAT files to database.
        /// </summary>
        private void TransferData()
        {
            try
            {
                bool bResetEvent = mTransferThreadEvent.Reset();
                bool bResetCompletedEvent = mTransferThreadCompletedEvent.Reset();

                mTransferThread = new System.Threading.Thread(new System.Threading.ThreadStart(BackgroundTransferDataLogFormThread));
                mTransferThread.Name = Resources.TRANSFERTHREADNAME;
                // The thread is started before the modal form is shown. ShowDialog does not return
                // until TransferThreadCompleted or CancelTransferThread closes the form.
                mTransferThread.Start();

                DialogResult dialogResult = mTransferForm.ShowDialog();
            }
            catch (ObjectDisposedException ex)
            {
                ExceptionLog.Instance.Write(Resources.TransferDataFailed, ex);
                // While the transfer thread still runs, a new form is shown for the completion or
                // cancel path to close.
                if (!mTransferThread.Join(1000))
                {
                    mTransferForm = new CancelThreadForm.CancelThreadForm();
                    DialogResult dialogResult = mTransferForm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.TransferDataFailed, ex);
            }
        }

        /// <summary>
        /// Activate the transfer thread.
        /// </summary>
        private void BackgroundTransferDataLogFormThread()
        {
            DataLogTransferWorker transferThread = new DataLogTransferWorker(mTransferThreadEvent, mTransferThreadCompletedEvent, this);
            transferThread.RunTransfer();
        }

        /// <summary>
        /// Handle the end of an data transfer thread.
        /// </summary>
        private void TransferThreadCompleted()
        {
            try
            {
                mTransferForm.Close();

                /*
                 * Repopulate the PC tree.
                 */
                PopulatePCTree();
                // The selection is read after PopulatePCTree, so it is the one the rebuild chose,
                // not the one held before the transfer.
                string szSerialNumberSelected = string.Empty;
                if (catSerialNumberStripComboBox.SelectedIndex != -1)
                {
                    szSerialNumberSelected = catSerialNumberStripComboBox.SelectedItem.ToString();
                }

                /*
                 * Re-select the item after populating the tree,.
                 */
                string szSerialNumber = System.Text.Encoding.ASCII.GetString(CalibrationSession.Instance.UnitHeader.CurrentConfiguration.UnitSerialNumber);
                string szDisplaySerialNumber = szSerialNumber.Trim(new char[] { '\0' });
                if (catSerialNumberStripComboBox.Items.Contains(szDisplaySerialNumber))
                {
                    catSerialNumberStripComboBox.SelectedItem = szDisplaySerialNumber;
                    // If the rebuilt combo already holds the unit's serial number as its
                    // selection, assigning it raises no event. The handler is called directly so
                    // the dates reflect the transfer.
                    if (string.Compare(szSerialNumberSelected, szDisplaySerialNumber, false) == 0)
                    {
                        CatSerialNumberStripComboBoxSelChange(this, new EventArgs());
                    }
                }

                if (DataLogFormData.DataLogFormData.Instance.Status == false)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.TransferComplete, ex);
            }
        }
        #endregion

        #region Clear Functions
        /// <summary>
        /// Clear all the log files on the database and on the CAT.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClearLogFilesOnButtonClick(object sender, EventArgs e)
        {
            try
            {
                /*
                 * Do you want to clear the CAT?
                 */
                string szMessage = LanguageData.Instance.GetTagFromName(Resources.TAG341, Resources.CLEARCATHAS);
                string szWarning = LanguageData.Instance.GetTagFromName(Resources.TAG342, Resources.CLEARWARNING);
                string szTitle = LanguageData.Instance.GetTagFromName(Resources.TAG343, Resources.CATCONTROLLER);

                if (MessageBox.Show(szMessage + Environment.NewLine + Environment.NewLine + szWarning, szTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }

                // The tree is cleared and its buttons disabled before the erase starts, so no
                // transfer can be started against logs that are being erased.
                ClearCatTree();

                /*
                 * Record the clear.
                 */
                string szUsername = string.Empty;
                bool bGetResult = CatRegistry.Instance.GetUsername(ref szUsername);

                string szSerialNumber = System.Text.Encoding.ASCII.GetString(CalibrationSession.Instance.UnitHeader.CurrentConfiguration.UnitSerialNumber);
                string szDisplaySerialNumber = szSerialNumber.Trim(new char[] { '\0' });
                // The clear is recorded before the erase thread starts, so it is logged even if
                // the erase is cancelled or fails.
                LogWorker.Send(Resources.DATACOLLECTIONCLEARED + szUsername + Resources.FROMCONTROLLER + szDisplaySerialNumber);

                /*
                 * Clear the logs on the CAT.
                 */
                bool bResetEvent = mClearThreadEvent.Reset();
                bool bResetCompletedEvent = mClearThreadCompletedEvent.Reset();

                mClearThread = new System.Threading.Thread(new System.Threading.ThreadStart(BackgroundClearCATLogsThread));
                mClearThread.Name = Resources.CLEARTHREADNAME;
                // ShowDialog below blocks until the completion or cancel path closes the form.
                mClearThread.Start();

                DialogResult dialogResult = mClearForm.ShowDialog();
            }
            catch (ObjectDisposedException ex)
            {
                ExceptionLog.Instance.Write(Resources.FailedClearLogData, ex);
                if (!mClearThread.Join(1000))
                {
                    mClearForm = new CancelThreadForm.CancelThreadForm();
                    DialogResult dialogResult = mClearForm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.FailedClearLogData, ex);
            }
        }

        /// <summary>
        /// Activate the clear thread.
        /// </summary>
        private void BackgroundClearCATLogsThread()
        {   
            EmmcEraseWorker clearThread = new EmmcEraseWorker(mClearThreadEvent, mClearThreadCompletedEvent, this);
            // The worker gets both events and this control. Completion is reported through the
            // public finished callback.
            clearThread.EraseEmmc();
        }

        /// <summary>
        /// Clear CAT logs completed callback.
        /// </summary>
        private void ClearThreadCompleted()
        {
            try
            {
                mClearForm.Close();
                // Status false leaves the transfer button as it is. Only a successful clear
                // disables it.
                if (DataLogFormData.DataLogFormData.Instance.Status == false)
                {
                    return;
                }

                catTransferToolStripButton.Enabled = false;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.CLEARLOGSCOMPLETE, ex);
            }
        }

        /// <summary>
        /// Cancel the clear thread.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelClearThread(object sender, EventArgs e)
        {
            // The progress form's cancel action is routed here.
            StopClearThread();
        }
        #endregion

        #region Thread Cancels
        /// <summary>
        /// Cancel to populate thread.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelPopulateThread(object sender, EventArgs e)
        {
        }
        #endregion

        #region Transfer Thread Cancels
        /// <summary>
        /// Cancel the transfer data log thread from the progress form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelTransferThread(object sender, EventArgs e)
        {
            // The worker is only asked to stop, through the shared Cancel flag, while its thread
            // is alive. The list is rebuilt and the form closed in every case.
            if (mTransferThread != null)
            {
                if (mTransferThread.IsAlive)
                {
                    DataLogFormData.DataLogFormData.Instance.Cancel = true;
                }
            }

            PopulatePCTree();
            // The form is closed here as well as on completion, so the modal loop in TransferData
            // ends without waiting for the worker.
            mTransferForm.Close();
        }
        #endregion

        #region Clear Thread Cancels
        /// <summary>
        /// Cancel the clear thread from the progress form.
        /// </summary>
        private void StopClearThread()
        {
            if (mClearThread != null)
            {
                if (mClearThread.IsAlive)
                {
                    // The clear worker shares the same Cancel flag as the transfer worker.
                    DataLogFormData.DataLogFormData.Instance.Cancel = true;
                }
            }

            // The form is closed whether or not the thread was still running.
            mClearForm.Close();
        }
        #endregion

        #region Delete Functions
        /// <summary>
        /// Launch the log viewer for the selected dates.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewLogDatesOnButtonClick(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    // The selection is written before the viewer starts so the viewer can read it
                    // at launch.
                    WriteSelection();

                    string szViewer = Application.StartupPath + Resources.VIEWEREXE;
                    Process process = new Process();
                    // With shell execute off, FileName must be a path to an executable. It is
                    // built from the application's startup folder.
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.FileName = szViewer;
                    process.Start();
                }
                catch (Exception ex)
                {
                    // Any launch failure, including a missing executable, is logged and reported
                    // to the user as the viewer not being found.
                    ExceptionLog.Instance.Write(Resources.ViewerLaunchFailed, ex);

                    string szMessage = LanguageData.Instance.GetTagFromName(Resources.TAG346, Resources.VIEWERNOTFOUND);
                    string szTitle = LanguageData.Instance.GetTagFromName(Resources.TAG343, Resources.CATCONTROLLER);
                    DialogResult dialogResult = MessageBox.Show(szMessage, szTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.ViewLogDataFailed, ex);
            }
        }

        /// <summary>
        /// Write the selected serial number and dates for the log viewer.
        /// </summary>
        private void WriteSelection()
        {
            try
            {
                Selection selection = new Selection();
                // If no serial number is selected, SelectedItem is null and this throws. The
                // failure is logged here, no selection is written, and the caller still starts the
                // viewer.
                selection.SerialNumber = catSerialNumberStripComboBox.SelectedItem.ToString();

                DateFormat dateFormat = CatRegistry.Instance.GetDateFormat();

                // Selected dates are sent when there are any. Otherwise every listed date is sent.
                if (CatLogDateListView.SelectedItems.Count > 0)
                {
                    foreach (int nIndex in CatLogDateListView.SelectedIndices)
                    {
                        // The displayed date is converted from the registry format to CMDV6 for
                        // the viewer.
                        string szDate = Date.ConvertStringDateFormat(CatLogDateListView.Items[nIndex].Text, dateFormat, DateFormat.CMDV6);
                        selection.Dates.Add(szDate);
                    }
                }
                else
                {
                    foreach (ListViewItem item in CatLogDateListView.Items)
                    {
                        string szDate = Date.ConvertStringDateFormat(item.Text, dateFormat, DateFormat.CMDV6);
                        selection.Dates.Add(szDate);
                    }
                }

                List<Selection> selections = new List<Selection>();
                selections.Add(selection);
                // The selection is written as a one-element list holding the current serial number
                // and its dates.
                SelectionData.Write(selections);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.WriteSelectionFailed, ex);
            }
        }

        /// <summary>
        /// Delete the selected dates from the log files.
        /// </summary>
        public void DeleteData()
        {
            try
            {
                List<string> selectedDates = new List<string>();
                // Invoke runs this block on the thread that owns the list view and waits for it to
                // finish, so selectedDates is filled before the next line runs. That lets
                // DeleteData be called from a non-UI thread without touching the list view
                // directly.
                object collectResult = Invoke(new MethodInvoker(delegate
                {
                    foreach (int nIndex in CatLogDateListView.SelectedIndices)
                    {
                        // Dates are collected as displayed text, in the registry date format.
                        selectedDates.Add(CatLogDateListView.Items[nIndex].Text);
                    }
                }));

                string szDataFolder = string.Empty;
                CatRegistry.Instance.GetDataFolder(ref szDataFolder);

                CatData.Instance.LogFileCheck(mszCurrentLogSerialNumber);
                string szLogFile = CatLoggingData.FileName(mszCurrentLogSerialNumber);
                string szIndexFile = CatLoggingIndexData.FileName(mszCurrentLogSerialNumber);

                // Both files for the current serial number are read into CatData first, so the two
                // Delete calls below act on this unit's data and not on whatever was loaded last.
                CatData.Instance.ReadLoggingFile(szLogFile);
                CatData.Instance.ReadLoggingIndexFile(szIndexFile);

                // Dates are matched as the text shown in the list, in the registry date format,
                // with no conversion. The log and its index are given the same list so they stay
                // in step.
                bool bAllDeleted = CatData.Instance.LoggingData.Delete(selectedDates);
                CatData.Instance.LoggingIndexData.Delete(selectedDates);

                // When the log's Delete returns true, the unit's combo entry and both files are
                // removed. Otherwise the trimmed log and index are written back over the same
                // files.
                if (bAllDeleted == true)
                {
                    // This changes the combo's items, so it also goes through Invoke. The files
                    // are deleted only after it returns.
                    Invoke(new MethodInvoker(RemoveItemFromLogSerialNumberCombo));
                    Utilities.DeleteFile(szLogFile);
                    Utilities.DeleteFile(szIndexFile);
                }
                else
                {
                    CatData.Instance.LoggingData.Write(szLogFile);
                    CatData.Instance.LoggingIndexData.Write(szIndexFile);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.DeleteDataFailed, ex);
            }
        }

        /// <summary>
        /// The log date list key down handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CatLogDateListViewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Delete)
                {
                    // The Delete key goes through the same confirmation as the toolbar button.
                    DeleteSelectedDatesOnButtonClick(this, new EventArgs());
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.LogDateKeyDownFailed, ex);
            }
        }

        /// <summary>
        /// Delete the selected log dates after confirmation.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteSelectedDatesOnButtonClick(object sender, EventArgs e)
        {
            try
            {
                // With no dates selected this returns at once, without asking for confirmation.
                if (CatLogDateListView.SelectedItems.Count == 0)
                {
                    return;
                }

                string szMessage = LanguageData.Instance.GetTagFromName(Resources.TAG347, Resources.DELETESELECTEDDATES);
                string szTitle = LanguageData.Instance.GetTagFromName(Resources.TAG343, Resources.CATCONTROLLER);

                if (MessageBox.Show(szMessage, szTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    StartDeleteThread();
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.DeleteSelectedDatesFailed, ex);
            }
        }

        /// <summary>
        /// Start the delete thread.
        /// </summary>
        private void StartDeleteThread()
        {
            try
            {
                // The events are reset before the thread starts, as for the other workers.
                mDeleteThreadEvent.Reset();
                mDeleteThreadCompletedEvent.Reset();

                mDeleteThread = new System.Threading.Thread(new System.Threading.ThreadStart(BackgroundDeleteThread));
                mDeleteThread.Name = Resources.DELETETHREADNAME;
                mDeleteThread.Start();

                // The dialog blocks until DeleteThreadCompleted closes it.
                DialogResult dialogResult = mDeleteForm.ShowDialog();
            }
            catch (ObjectDisposedException ex)
            {
                ExceptionLog.Instance.Write(Resources.DeleteThreadFailed, ex);
                // While the delete thread still runs, a replacement form is shown for its
                // completion callback to close.
                if (!mDeleteThread.Join(1000))
                {
                    mDeleteForm = new CancelThreadForm.CancelThreadForm();
                    DialogResult dialogResult = mDeleteForm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.DeleteThreadFailed, ex);
            }
        }

        /// <summary>
        /// Activate the delete thread.
        /// </summary>
        private void BackgroundDeleteThread()
        {
            DeleteDataWorker deleteThread = new DeleteDataWorker(mDeleteThreadEvent, mDeleteThreadCompletedEvent, this);
            deleteThread.Execute();
        }
        #endregion

        #region Delete Thread Events
        /// <summary>
        /// Cancel the delete thread from the progress form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelDeleteThread(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Delete file on the database and log completed callback.
        /// </summary>
        private void DeleteThreadCompleted()
        {
            try
            {
                mDeleteForm.Close();

                /*
                 * Re display the number of log entries on the CAT.
                 */
                int nUnitChecksumCount = CatData.Instance.LoggingData.SerialNumberCount();
                string szFile = CatLoggingData.FileName(mszCurrentLogSerialNumber);
                // PopulatePCTree selects an entry of its own, which overwrites the held index.
                int nSelectedIndex = mnCurrentLogSerialNumberIndex;

                /*
                 * Update the tree first.
                 */
                PopulatePCTree();

                string[] szSerialNumberFiles = CatData.Instance.LoggingData.SerialNumberFiles();

                // See if the required data exists.
                bool bTryAgain = Array.Exists(szSerialNumberFiles, delegate(string uploadfile) { return (uploadfile.Equals(szFile)); });
                if (bTryAgain == true)
                {
                    // The unit's file still exists, so the index held before the delete is
                    // selected again.
                    catSerialNumberStripComboBox.SelectedIndex = nSelectedIndex;
                }
                else
                {
                    // If the unit's file was removed, the first remaining serial number is
                    // selected, or nothing when none are left.
                    catSerialNumberStripComboBox.SelectedIndex = nUnitChecksumCount > 0 ? 0 : -1;
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.DeleteThreadCompleted, ex);
            }
        }
        #endregion

        #region Filter Text
        /// <summary>
        /// Edit the log filter filter.
        /// </summary>
        private void FilterEditToolStripButtonClick(object sender, EventArgs e)
        {
            try
            {
                // The callback is passed each time the form opens, and the form starts from the
                // current filter.
                mFilterForm.Initialise(mszLogTextFilter, new FilterEventHandler(LogTextFilterUpdate));
                DialogResult dialogResult = mFilterForm.ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.FilterEditButtonFailed, ex);
            }
        }

        /// <summary>
        /// Get the log filter filter.
        /// </summary>
        private void LogTextFilterUpdate(object sender, FilterEventArgs e)
        {
            try
            {
                // An empty filter hides the remove button and blanks the label.
                if (string.IsNullOrEmpty(e.mszText) == true)
                {
                    filterCurrentValueLabel.Text = string.Empty;
                    filterRemoveToolStripButton.Visible = false;
                }
                else
                {
                    filterCurrentValueLabel.Text = e.mszText;
                    filterRemoveToolStripButton.Visible = true;
                }

                // The filter is stored before PopulatePCTree, because that method reads
                // mszLogTextFilter.
                mszLogTextFilter = e.mszText;
                PopulatePCTree();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.FilterEventFailed, ex);
            }
        }

        /// <summary>
        /// Remove the log filter filter.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilterRemoveToolStripButtonClick(object sender, EventArgs e)
        {
            try
            {
                // Removal goes through the same update path with empty text, so the label, the
                // button and the combo are reset together.
                FilterEventArgs args = new FilterEventArgs(string.Empty);
                LogTextFilterUpdate(this, args);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.FilterRemoveButtonFailed, ex);
            }
        }
        #endregion

        #region Focus Related
        /// <summary>
        /// Control panel mouse enter handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InstrumentPanel1MouseEnterEventHandler(object sender, EventArgs e)
        {
            // Focus follows the mouse so that key presses reach the KeyDown handlers without a
            // click first.
            splitContainer.Panel1.Focus();
        }

        /// <summary>
        /// Control panel2 mouse enter handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InstrumentPanel1Panel2MouseEnterEventHandler(object sender, EventArgs e)
        {
            splitContainer.Panel1.Focus();
        }

        /// <summary>
        /// Data log panel2 mouse enter handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InstrumentPanel2MouseEnterEventHandler(object sender, EventArgs e)
        {
            splitContainer.Panel2.Focus();
        }

        /// <summary>
        /// Data log panel2 mouse enter handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InstrumentPanel2Panel2MouseEnterEventHandler(object sender, EventArgs e)
        {
            splitContainer.Panel2.Focus();
        }

        /// <summary>
        /// Data log panel1 mouse enter handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataLogFormControlMouseEnter(object sender, EventArgs e)
        {
            Focus();
        }

        /// <summary>
        /// Keyboard handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataLogFormControlKeyDown(object sender, KeyEventArgs e)
        {
            /*
             * Diagnostic keys.
             */
            try
            {
                if (e.Control == true)
                {
                    if (e.KeyCode == Keys.F2)
                    {
                        // The Tag set for this control identifies it to help and diagnostics. If
                        // Tag is null, ToString throws and the catch below logs it.
                        Utilities.LaunchHelp(this.Tag.ToString());
                        e.Handled = true;
                    }
                    else if (e.KeyCode == Keys.F3)
                    {
                        MessageBox.Show(this.Tag.ToString(), Resources.DIAGNOSTICS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        e.Handled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.DataLogControlKeyDownFailed, ex);
            }
        }
        #endregion

        #region Log Date Button Manipulation
        /// <summary>
        /// The clear log date button events.
        /// </summary>
        private void ClearLogDateButtonsEvent(object sender, EventArgs e)
        {
            try
            {
                // Both date buttons follow the same rule: they are enabled only while at least one
                // date is selected.
                bool bEnabled = (CatLogDateListView.SelectedItems.Count > 0);

                clearSelectedDatesToolStripButton.Enabled = bEnabled;
                clearAllDatesToolStripButton.Enabled = bEnabled;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.LogDateClearButtonEventsFailed, ex);
            }
        }
        #endregion

        #region Log Dates 
        /// <summary>
        /// The CAT list view selected index changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CatListViewOnSelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Transfer is enabled only while at least one log is selected in the unit list.
                bool bEnabled = (catListView.SelectedItems.Count > 0);
                
                catTransferToolStripButton.Enabled = bEnabled;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.CatLogDateListOnSelectedIndexChanged, ex);
            }
        }

        /// <summary>
        /// Allow the drag and drop of the items in the CAT list view.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CatListViewItemDrag(object sender, ItemDragEventArgs e)
        {
            try
            {
                if (catListView.SelectedIndices.Count > 0)
                {
                    // The drag payload is a bare object. The drop handler reads the selection from
                    // catListView and ignores the dragged data.
                    object dragItem = new object();

                    DragDropEffects dragDropEffect = catListView.DoDragDrop(dragItem, DragDropEffects.Copy | DragDropEffects.Move);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.ITEMSDragAndDropFailed, ex);
            }
        }

        /// <summary>
        /// Let the controller accept the object.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CatLogDateListViewOnDragEnter(object sender, DragEventArgs e)
        {
            try
            {
                // Every drag entering the date list is accepted as a copy, whatever its source.
                e.Effect = DragDropEffects.Copy;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.LogDateViewDragEnterFailed, ex);
            }
        }

        /// <summary>
        /// Transfer the CAT logs dropped onto the log date list.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CatLogDateListViewOnDragDrop(object sender, DragEventArgs e)
        {
            try
            {
                /*
                 * Transfer only the selected files.
                 */
                DataLogFormData.DataLogFormData.Instance.DataLog.TransferMode = TransferMode.Selected;

                /*
                 * Set the drag and drop files.
                 */
                if (catListView.SelectedIndices.Count > 0)
                {
                    DataLogFormData.DataLogFormData.Instance.DataLog.DragAndDropList.Clear();
                    foreach (int nIndex in catListView.SelectedIndices)
                    {
                        // Each selected log is added by its displayed date text, the same way as
                        // for the Transfer button.
                        DataLogFormData.DataLogFormData.Instance.DataLog.DragAndDropList.Add(catListView.Items[nIndex].Text);
                    }

                    /*
                     * Transfer the data.
                     */
                    TransferData();
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.LogDateViewDragDropFailed, ex);
            }
        }

        /// <summary>
        /// View the log dates on a double click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CatLogDateListViewDoubleClick(object sender, EventArgs e)
        {
            try
            {
                // A double click takes the same path as the viewer button, including writing the
                // selection first.
                ViewLogDatesOnButtonClick(sender, e);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(Resources.ClearDatesToolStripButtonClickFailed, ex);
            }
        }
        #endregion
    }
}
