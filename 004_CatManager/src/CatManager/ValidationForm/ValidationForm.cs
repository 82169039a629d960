/*
 * Lists the calibration and validation XML records kept in a log folder read from the registry,
 * and starts factory calibration or e-cert validation runs on worker threads. Populate turns each
 * subfolder that holds such files into a serial number in the combo box, and selecting a serial
 * fills the list view with one dated Pass or Fail row per file; view and delete turn a selected
 * row back into its file name. Each run resets two events, starts a thread that runs a process
 * object given this control, and holds the UI in a modal cancel dialog until a finish handler
 * closes it. The CalibrationSession and ValidationFormData singletons carry run state between the
 * worker and these handlers, and the validation finish handler also updates the user's e-cert
 * credits through the web service.
 */
using LorbeBex.CatRegistry;
using LorbeBex.ExceptionLog;
using LorbeBex.LanguageData;
using LorbeBex.WebServiceInterface;
using LorbeBex.Utilities;
using LorbeBex.CommonData;
using LorbeBex.TimeServiceInterface;
using CatManager.CancelThreadForm;
using CatManager.FilterForm;
using CatManager.SystemMessageData;
using CatManager.ValidationForm.CalibrationData;
using CatManager.ValidationForm.CalibrationProcess;
using CatManager.ValidationForm.DisclaimerForm;
using CatManager.ValidationForm.ValidationData;
using CatManager.ValidationForm.ValidationFormData;
using CatManager.ValidationForm.ValidationProcess;
using CatManager.EcertData;
using CatManager.EcertMessage;
using CatManager.CatEvent;
using App;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Security;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace CatManager.ValidationForm
{
    public class ValidationForm : UserControl
    {
        /// <summary>
        /// Account whose fields are filled from the registry and then the web service; its string
        /// e-cert count is the value sent back after a credit is used.
        /// </summary>
        private User muUser;
        /// <summary>
        /// Numeric copy of the e-cert credits. It gates the Ecert Validation button, is shown in
        /// the count label, and is decremented after a successful validation.
        /// </summary>
        private uint muEcerttCount;
        /// <summary>
        /// Substring filter on serial numbers used by Populate. It stays null until Open or the
        /// filter dialog sets it, and Populate treats null the same as empty: every serial is
        /// listed.
        /// </summary>
        private string mszFilter;

        private Thread mCalibrationThread;
        /// <summary>
        /// Both calibration events are handed to CalibrationProcess and reset before each run, so a
        /// signal left over from the previous run does not carry into the next one.
        /// </summary>
        private ManualResetEvent mCalibrationThreadEvent;
        private ManualResetEvent mWaitForCalibrationComplete;
        /// <summary>
        /// Public delegate bound in the constructor to CalibrationThreadFinishedEvent.
        /// </summary>
        public CalibrationThreadFinished mCalibrationThreadFinished;

        /// <summary>
        /// Modal dialog shown while calibration runs. It is built once, and is replaced only in the
        /// ObjectDisposedException path of CalibrateFormThread.
        /// </summary>
        private CancelThreadForm.CancelThreadForm mCancelCalibrationForm;

        private Thread mValidationThread;
        /// <summary>
        /// Validation counterparts of the calibration events, reset in ValidationFormThread and
        /// passed to ValidationProcess.
        /// </summary>
        private ManualResetEvent mValidationThreadEvent;
        private ManualResetEvent mWaitForValidationComplete;
        /// <summary>
        /// Public delegate bound in the constructor to ValidationThreadFinishedEvent.
        /// </summary>
        public ValidationThreadFinished mValidationThreadFinished;

        private CancelThreadForm.CancelThreadForm mCancelValidationForm;

        /// <summary>
        /// Reused across filter clicks and rebuilt by filterToolStripButton_Click once it has been
        /// disposed.
        /// </summary>
        private FilterForm.FilterForm mFilterForm;

        /// <summary>
        /// Both finish delegates take no arguments. The handlers read their results from the shared
        /// singletons instead.
        /// </summary>
        public delegate void CalibrationThreadFinished();
        public delegate void ValidationThreadFinished();

        //---------------------------------------------------------------------

        public ValidationForm()
        {
            // Must run first, because everything below sets text on or reads the designer-created
            // controls.
            InitializeComponent();
            muUser = new User();
            muEcerttCount = 0;
            mCalibrationThreadEvent = new ManualResetEvent(false);
            mWaitForCalibrationComplete = new ManualResetEvent(false);
            mCalibrationThreadFinished = new CalibrationThreadFinished(CalibrationThreadFinishedEvent);

            // The calibration dialog is built with a true argument and the validation dialog
            // without one. Each is given its task name and its own cancel handler.
            mCancelCalibrationForm = new CancelThreadForm.CancelThreadForm(true);
            mCancelCalibrationForm.SetTaskName("Factory Calibration");
            mCancelCalibrationForm.SetCancelThreadEvent(new CatEvent.CancelThreadEventHandler(CancelCalibrationClickEvent));
            mValidationThreadEvent = new ManualResetEvent(false);
            mWaitForValidationComplete = new ManualResetEvent(false);
            mValidationThreadFinished = new ValidationThreadFinished(ValidationThreadFinishedEvent);

            // The validation cancel handler only raises the Cancel flag; this dialog is closed
            // later by ValidationThreadFinishedEvent.
            mCancelValidationForm = new CancelThreadForm.CancelThreadForm();
            mCancelValidationForm.SetTaskName("Ecert Validation");
            mCancelValidationForm.SetCancelThreadEvent(new CatEvent.CancelThreadEventHandler(CancelValidationClickEvent));

            mFilterForm = new FilterForm.FilterForm();

            //---------------------------

            SetStyle(ControlStyles.UserPaint, true);
            // Double buffering with all painting in WM_PAINT keeps the control from flickering
            // when it redraws.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            // The (object, EventArgs) signature also lets SetLanguages serve as an EventHandler.
            // Here it is called directly, so the designer defaults are replaced before first
            // display.
            SetLanguages(this, new EventArgs());
            // Disables View and Delete and runs Populate, so the serial combo is filled as soon as
            // the control is constructed.
            InitialiseControls();
        }

        /// <summary>
        /// Attached to Load in InitializeComponent; it does nothing.
        /// </summary>
        private void ValidationForm_Load(Object sender, EventArgs eventArgs)
        {
        }

        /// <summary>
        /// Each GetTagFromName call passes a tag name together with default text. An exception
        /// stops the remaining assignments and is logged, so the later controls keep their previous
        /// text.
        /// </summary>
        public void SetLanguages(object sender, EventArgs e)
        {
            try
            {
                FactoryCalibrationToolStripButton.Text = LanguageData.Instance.GetTagFromName("prompt.validationForm.factoryCalibrationToolStripButton.text", "CAT Factory Calibration");
                FactoryCalibrationToolStripButton.ToolTipText = LanguageData.Instance.GetTagFromName("prompt.validationForm.factoryCalibrationToolStripButton.tooltip", "CAT factory calibration");

                EcertValidationToolStripButton.Text = LanguageData.Instance.GetTagFromName("prompt.validationForm.eCertValidationToolStripButton.text", "Ecert Validation");
                EcertValidationToolStripButton.ToolTipText = LanguageData.Instance.GetTagFromName("prompt.validationForm.eCertValidationToolStripButton.tooltip", "Ecert validation");

                viewCalibrationDataToolStripButton.Text = LanguageData.Instance.GetTagFromName("prompt.validationForm.viewCalibrationDataToolStripButton.text", "View");
                viewCalibrationDataToolStripButton.ToolTipText = LanguageData.Instance.GetTagFromName("prompt.validationForm.viewCalibrationDataToolStripButton.tooltip", "View Calibration Data");

                deleteCalibrationDataToolStripButton.Text = LanguageData.Instance.GetTagFromName("prompt.validationForm.deleteCalibrationDataToolStripButton.text", "Delete");
                deleteCalibrationDataToolStripButton.ToolTipText = LanguageData.Instance.GetTagFromName("prompt.validationForm.deleteCalibrationDataToolStripButton.tooltip", "Delete Calibration Data");

                filterToolStripButton.Text = LanguageData.Instance.GetTagFromName("prompt.validationForm.filterToolStripButton.text", "Filter");
                filterToolStripButton.ToolTipText = LanguageData.Instance.GetTagFromName("prompt.validationForm.filterToolStripButton.tooltip", "Filter");

                CalibrationSerialNumberToolStripComboBox.ToolTipText = LanguageData.Instance.GetTagFromName("prompt.validationForm.operatorToolStripComboBox.tooltip", "Calibration Serial Number");

                ecertsToolStripLabel.Text = LanguageData.Instance.GetTagFromName("prompt.validationForm.eCertsToolStripLabel.text", "e-Certs:");

                serialNumberColumnHeader.Text = LanguageData.Instance.GetTagFromName("prompt.validationForm.serialNumberColumnHeader.header", "Serial Number");
                dateColumnHeader.Text = LanguageData.Instance.GetTagFromName("prompt.validationForm.dateColumnHeader.header", "Date");

                // The default text spans three lines joined with Environment.NewLine and describes
                // the filter syntax.
                additionalEventsAndTextMessagesLabel.Text = LanguageData.Instance.GetTagFromName("prompt.validationForm.additionalEventsAndTextMessagesLabel.text", "Additional Events and Text Messages" + Environment.NewLine + "This filter searches cal activity, events and text messages. e.g. Temperature search <Temperature> or <Temp>." + Environment.NewLine + "e.g. Ecert search <OperatorName> or <OperatorID> or <12> for Validations only. Sort records by <Date>.");

                eCertCountToolStripLabel.ToolTipText = LanguageData.Instance.GetTagFromName("prompt.validationForm.eCertCountToolStripLabel.tooltip", "e-Cert Validation available counts");

                ecertsToolStripLabel.ToolTipText = LanguageData.Instance.GetTagFromName("prompt.validationForm.launchHelpToolStripLabel.text", "See online e-Cert");

                clearTextbookStripButton.ToolTipText = LanguageData.Instance.GetTagFromName("prompt.validationForm.clearTextbookStripButton.tooltip", "Clear Filter");

            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error occurred during set languages", ex);
            }
        }

        /// <summary>
        /// Replaces the held user with the caller's and recomputes the credit display. If the count
        /// cannot be converted to uint, the exception is logged and the button and label keep their
        /// previous state.
        /// </summary>
        public void Refresh(User user)
        {
            try
            {
                muUser = user;

                muEcerttCount = System.Convert.ToUInt32(muUser.EcertCount);
                // The button is enabled only when there is at least one credit and the session's
                // ConfirmResponse is No. For example, 3 credits with No enables it, and 0 credits
                // disables it whatever the response.
                EcertValidationToolStripButton.Enabled = (muEcerttCount > 0) && (CalibrationSession.Instance.ConfirmResponse == CalibrationSession.Response.No);
                eCertCountToolStripLabel.Text = muEcerttCount.ToString();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error occurred during set languages", ex);
            }
        }

        /// <summary>
        /// Reloads the user from the registry and the web service, resets the filter and
        /// repopulates the list. It then preselects the connected unit's serial when the session
        /// response is still at its default.
        /// </summary>
        public void Open()
        {
            try
            {
                bool status = muUser.ReadFromRegistry();

                // Zeroed before the lookup so that a failed web call leaves the count at 0 and the
                // button disabled.
                muEcerttCount = 0;

                string errorMessage = string.Empty;
                // The user's fields are filled by reference. A return value of -1 means the lookup
                // failed, and the count then stays 0.
                if (WebServiceInterface.Instance.GetUserRecord
                (
                    muUser.mszUserName,
                    muUser.mszPassword,
                    ref muUser.mszRealName,
                    ref muUser.mszAccess,
                    ref muUser.mszCompany,
                    ref muUser.mszAddressLine1,
                    ref muUser.mszAddressLine2,
                    ref muUser.mszPostCode,
                    ref muUser.mszCounty,
                    ref muUser.mszCountry,
                    ref muUser.mszTelephone,
                    ref muUser.mszMobile,
                    ref muUser.mszSmtpMailServer,
                    ref muUser.mszEcertCount,
                    ref muUser.mszAdvanced,
                    ref muUser.mszNotification,
                    ref muUser.mszMarketingNotification,
                    ref errorMessage
                ) != -1)
                {
                    muEcerttCount = System.Convert.ToUInt32(muUser.EcertCount);
                }

                EcertValidationToolStripButton.Enabled = (muEcerttCount > 0) && (CalibrationSession.Instance.ConfirmResponse == CalibrationSession.Response.No);
                eCertCountToolStripLabel.Text = muEcerttCount.ToString();

                // The filter is cleared before Populate so that every serial with files is listed.
                mszFilter = string.Empty;
                filterToolStripLabel.Text = string.Empty;
                clearTextbookStripButton.Visible = false;

                string szLogFile = string.Empty;
                status = CatRegistry.Instance.GetLogFolder(ref szLogFile);

                Populate();

                // Runs only while ConfirmResponse equals the enum's default value.
                if (CalibrationSession.Instance.ConfirmResponse == default(CalibrationSession.Response))
                {
                    String szText = System.Text.Encoding.ASCII.GetString(CalibrationSession.Instance.UnitHeader.CurrentConfiguration.UnitSerialNumber);

                    // The serial is held as a byte array, and new char[1] is an array with one
                    // '\0', so Trim strips NUL padding from both ends. For example, the bytes of
                    // "XY1234" followed by three zero bytes give "XY1234".
                    String szSerialNumber = szText.Trim(new char[1]);

                    // The combo is a DropDownList, so Text is set only for a listed serial.
                    // Setting it selects that item and its SelectedIndexChanged handler fills the
                    // rows.
                    if (CalibrationSerialNumberToolStripComboBox.Items.Contains(szSerialNumber))
                    {
                        CalibrationSerialNumberToolStripComboBox.Text = szSerialNumber;
                    }
                }

            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error occurred during opening", ex);
            }
        }

        public void Close()
        {
        }

        /// <summary>
        /// Rebuilds the serial combo from the log folder's subfolders. A subfolder is listed when
        /// it holds at least one _Val_ or _Cal_ XML file and its dashed name passes the filter.
        /// Selecting the first entry then fills the list view through SelectedIndexChanged.
        /// </summary>
        public void Populate()
        {
            try
            {
                // The rows are cleared first, so the list is empty if enumeration fails below.
                progressDataListView.Items.Clear();

                //---------------------------

                CalibrationSerialNumberToolStripComboBox.Items.Clear();
                string szLogFile = string.Empty;
                bool status = CatRegistry.Instance.GetLogFolder(ref szLogFile);

                //---------------------------

                string[] subdirs;

                try
                {
                    // If this fails, the handler reports the cause and returns early. The combo is
                    // then left cleared, but its Enabled state is not updated.
                    subdirs = Directory.GetDirectories(szLogFile);
                }
                catch (Exception ex)
                {
                    ExceptionLog.Instance.Write("Error occurred during enumeration: " + szLogFile, ex);

                    string szMessage;

                    // The exception types are compared exactly, so subclasses of these exceptions
                    // fall through to the generic message branch.
                    if (ex.GetType() == typeof(DirectoryNotFoundException))
                    {
                        szMessage = LanguageData.Instance.GetTagFromName("prompt.validationForm.logFileFolderNotThereLabel.text", "Log File folder is not there...Creating folder");
                        string szCreated = LanguageData.Instance.GetTagFromName("prompt.validationForm.creatingFolderLabel.text", "Created folder");

                        SytemMessageData.Instance.Text(szMessage, SytemMessageData.Message.Error);
                        SytemMessageData.Instance.Text(szCreated, SytemMessageData.Message.Error);
                        SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);

                        // The folder is created after both messages are posted. If creation
                        // throws, the outer catch logs it.
                        DirectoryInfo di = Directory.CreateDirectory(szLogFile);
                    }
                    else if 
                    (
                        (ex.GetType() == typeof(SecurityException)) || 
                        (ex.GetType() == typeof(UnauthorizedAccessException)) 
                    )
                    {
                        szMessage = LanguageData.Instance.GetTagFromName("prompt.validationForm.logFilePathResultErrorLabel.text", "Access to the Log File folder is denied");

                        SytemMessageData.Instance.Text(szMessage, SytemMessageData.Message.Error);
                        SytemMessageData.Instance.Text(szLogFile, SytemMessageData.Message.Error);
                        SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
                    }
                    else
                    {
                        SytemMessageData.Instance.Text(ex.Message, SytemMessageData.Message.Error);
                        SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
                    }
                    return;
                }

                //---------------------------

                foreach (string subdir in subdirs)
                {
                    string szFileName = Path.GetFileName(subdir);

                    // Only the top level of each serial folder is counted. A folder holding
                    // neither pattern is skipped, even when it matches the filter.
                    int iValidationFiles = Directory.GetFiles(subdir, "*_Val_*.xml", SearchOption.TopDirectoryOnly).Length;
                    int iCalibrationFiles = Directory.GetFiles(subdir, "*_Cal_*.xml", SearchOption.TopDirectoryOnly).Length;

                    // The folder name is the serial number without its third character
                    string szSerialNumber = szFileName.Substring(0, 2) + "-" + szFileName.Substring(2);

                    // The filter is matched case-insensitively against the dashed serial. For
                    // example, the folder name "AB12345" becomes "AB-12345", and the filter "ab-1"
                    // matches it. Folder names shorter than two characters make Substring throw,
                    // and the outer catch then abandons the rest of the loop.
                    if
                    (
                        (string.IsNullOrEmpty(mszFilter)) ||
                        (Utilities.Contains(szSerialNumber, mszFilter, StringComparison.OrdinalIgnoreCase))
                    )
                    {
                        if ((iValidationFiles > 0) || (iCalibrationFiles > 0))
                        {
                            CalibrationSerialNumberToolStripComboBox.Items.Add(szSerialNumber);
                        }
                    }
                }

                // With no entries, the combo is deselected and disabled. Otherwise, moving from -1
                // to index 0 raises SelectedIndexChanged, which loads the first serial's rows.
                if (CalibrationSerialNumberToolStripComboBox.Items.Count == 0)
                {
                    CalibrationSerialNumberToolStripComboBox.SelectedIndex = -1;
                    CalibrationSerialNumberToolStripComboBox.Enabled = false;
                }
                else
                {
                    CalibrationSerialNumberToolStripComboBox.SelectedIndex = 0;
                    CalibrationSerialNumberToolStripComboBox.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error occurred during populating", ex);
            }
        }

        /// <summary>
        /// Rewrites the date text of each row from e.mOldFormat to e.mNewFormat. The Pass/Fail
        /// subitem is untouched, and any conversion error stops the loop and is logged.
        /// </summary>
        public void DateTimeEvent(object source, DateTimeEventArgs e)
        {
            try
            {
                foreach (ListViewItem eachItem in progressDataListView.Items)
                {
                    string szFormatedDate = Date.ConvertStringDateFormat(eachItem.Text, e.mOldFormat, e.mNewFormat);
                    eachItem.Text = szFormatedDate;
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error occurred during populating", ex);
            }
        }


        /// <summary>
        /// CalibrateFormThread does not return until the modal cancel dialog closes.
        /// </summary>
        private void FactoryCalibrationButton_Click(object sender, EventArgs e)
        {
            try
            {
                CalibrateFormThread();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error occurred during the mouse down event", ex);
            }
        }

        /// <summary>
        /// Cancels a running calibration and closes the progress form.
        /// </summary>
        /// <param name="source">Event source</param>
        /// <param name="e">Event arguments</param>
        private void CancelCalibrationClickEvent(object source, EventArgs e)
        {
            // The flag is raised only while the worker is alive, and it is the same
            // ValidationFormData Cancel flag that validation cancel sets. Unlike the validation
            // handler, this one closes its dialog at once.
            if (mCalibrationThread != null)
            {
                if (mCalibrationThread.IsAlive)
                {
                    ValidationFormData.ValidationFormData.Instance.Cancel = true;
                }
            }
            mCancelCalibrationForm.Close();
        }

        /// <summary>
        /// A validation starts only when the disclaimer dialog returns OK; any other result does
        /// nothing.
        /// </summary>
        private void EcertValidationButton_Click(object sender, EventArgs e)
        {
            try
            {
                DisclaimerForm.DisclaimerForm form = new DisclaimerForm.DisclaimerForm();
                DialogResult DialogResult = form.ShowDialog();

                if (DialogResult == DialogResult.OK)
                {
                    ValidationFormThread();
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error occurred during the mouse down event", ex);
            }
        }



        /// <summary>
        /// Only the shared Cancel flag is set here. The dialog stays up until
        /// ValidationThreadFinishedEvent closes it.
        /// </summary>
        private void CancelValidationClickEvent(object source, EventArgs e)
        {
            if (mValidationThread != null)
            {
                if (mValidationThread.IsAlive)
                {
                    ValidationFormData.ValidationFormData.Instance.Cancel = true;
                }
            }
        }


        /// <summary>
        /// The Delete key goes through the same handler as the toolbar button, so that handler's
        /// selection check and confirmation prompt apply here too.
        /// </summary>
        private void ProgressListView_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Delete)
                {
                    deleteCalibrationDataToolStripButton_Click(this, new EventArgs());
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error occurred during the key down event", ex);
            }
        }

        /// <summary>
        /// Deletes the file of the selected progress data item.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void deleteCalibrationDataToolStripButton_Click(object sender, EventArgs e)
        {
            // Maps the selected row back to its file. The date is converted from the user's
            // display format to the Database format, a Pass row selects the Val file and a Fail
            // row selects the Cal file, and any other result text does nothing.
            try
            {
                if (progressDataListView.SelectedItems.Count == 0)
                {
                    return;
                }

                // The selection can be read without a null check because rows exist only after the
                // combo has a selected serial; SelectedIndexChanged fills nothing at -1.
                int selectedIndex = CalibrationSerialNumberToolStripComboBox.SelectedIndex;

                string szSerialNumber = CalibrationSerialNumberToolStripComboBox.SelectedItem.ToString();
                DateFormat dateFormat = CatRegistry.Instance.GetDateFormat();
                string szFormatedDate = Date.ConvertStringDateFormat(progressDataListView.SelectedItems[0].Text, dateFormat, DateFormat.Database);
                string szResult = progressDataListView.SelectedItems[0].SubItems[1].Text;

                string szPass = LanguageData.Instance.GetTagFromName("prompt.progressDataForm.passResultLabel.text", "Pass");
                string szFail = LanguageData.Instance.GetTagFromName("prompt.progressDataForm.failResultLabel.text", "Fail");

                if (string.Compare(szResult, szPass) == 0)
                {
                    DeleteProgressData(szSerialNumber, "Val", szFormatedDate);
                }
                else if (string.Compare(szResult, szFail) == 0)
                {
                    DeleteProgressData(szSerialNumber, "Cal", szFormatedDate);
                }
                else
                {
                    return;
                }

            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error occurred during the mouse down event", ex);
            }
        }

        /// <summary>
        /// Builds the file path as &lt;folder&gt;\&lt;folder&gt;_&lt;Val|Cal&gt;_&lt;date&gt;.xml,
        /// asks for confirmation, deletes the file and rebuilds the lists. It returns silently when
        /// the serial's folder is missing.
        /// </summary>
        private void DeleteProgressData(string szSerialNumber, string szEcertOrCal, string szDateTimeStamp)
        {
            try
            {
                string szLogFile = string.Empty;
                bool status = CatRegistry.Instance.GetLogFolder(ref szLogFile);

                // Removing index 2 undoes the dash that Populate inserts, so "AB-12345" becomes
                // the folder name "AB12345".
                string szFolder = Path.Combine(szLogFile, szSerialNumber.Remove(2, 1));
                if (!Directory.Exists(szFolder))
                {
                    return;
                }

                // The Database-format date has its '/' turned into '-' to match the file names;
                // SelectedIndexChanged does the reverse when it reads them.
                string szFilePath = Path.Combine(szLogFile, szSerialNumber.Remove(2, 1)) + @"\" + szSerialNumber.Remove(2, 1) + "_" + szEcertOrCal + "_" + szDateTimeStamp.Replace('/', '-') + ".xml";

                string szTitle = LanguageData.Instance.GetTagFromName("prompt.common.ConfirmationLabel.text", "Confirmation");
                string szMessage = LanguageData.Instance.GetTagFromName("prompt.validationForm.fileDeleteLabel.text", "Do you REALLY want to DELETE the file");

                // Answering No leaves the file and the lists as they were.
                if (MessageBox.Show(szMessage, szTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    try
                    {
                        // A failed delete is reported, and the lists are still rebuilt below.
                        File.Delete(szFilePath);
                    }
                    catch (Exception ex)
                    {
                        ExceptionLog.Instance.Write("Error occurred during deleting", ex);

                        SytemMessageData.Instance.Text(ex.Message, SytemMessageData.Message.Error);
                        SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
                    }

                    // The index is captured before Populate because Populate resets the selection
                    // to the first serial.
                    int SelectedIndex = CalibrationSerialNumberToolStripComboBox.SelectedIndex;
                    Populate();

                    int iValidationFiles = Directory.GetFiles(szFolder, "*_Val_*.xml", SearchOption.TopDirectoryOnly).Length;
                    int iCalibrationFiles = Directory.GetFiles(szFolder, "*_Cal_*.xml", SearchOption.TopDirectoryOnly).Length;

                    // If the folder still has files, the serial keeps its place and the old index
                    // is restored, which reloads its rows. Otherwise the serial has dropped out of
                    // the combo, so the first entry is selected, or -1 when the combo is empty.
                    if ((iValidationFiles + iCalibrationFiles) > 0)
                    {
                        CalibrationSerialNumberToolStripComboBox.SelectedIndex = SelectedIndex;
                    }
                    else
                    {
                        CalibrationSerialNumberToolStripComboBox.SelectedIndex = CalibrationSerialNumberToolStripComboBox.Items.Count > 0 ? 0 : -1;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error occurred during deleting", ex);
            }
        }

        /// <summary>
        /// Displays the selected progress data file as a html page.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewCalibrationDataToolStripButton_Click(object sender, EventArgs e)
        {
            // Uses the same row-to-file mapping as delete: a Pass row opens validation data and a
            // Fail row opens calibration data.
            try
            {
                if (progressDataListView.SelectedItems.Count == 0)
                {
                    return;
                }

                string szSerialNumber = CalibrationSerialNumberToolStripComboBox.SelectedItem.ToString();
                DateFormat dateFormat = CatRegistry.Instance.GetDateFormat();
                string szFormatedDate = Date.ConvertStringDateFormat(progressDataListView.SelectedItems[0].Text, dateFormat, DateFormat.Database);
                string szResult = progressDataListView.SelectedItems[0].SubItems[1].Text;

                string szPass = LanguageData.Instance.GetTagFromName("prompt.progressDataForm.passResultLabel.text", "Pass");
                string szFail = LanguageData.Instance.GetTagFromName("prompt.progressDataForm.failResultLabel.text", "Fail");

                if (string.Compare(szResult, szPass) == 0)
                {
                    ViewValidationData(szSerialNumber, szFormatedDate);
                }
                else if (string.Compare(szResult, szFail) == 0)
                {
                    ViewCalibrationData(szSerialNumber, szFormatedDate);
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error occurred during the mouse down event", ex);
            }
        }

        /// <summary>
        /// Reads the _Val_ XML for the serial and date, renders it to an HTML file in the log
        /// folder, and starts a process on that file so the system opens it. Any failure, including
        /// a missing file, is logged and nothing is shown.
        /// </summary>
        private void ViewValidationData(string szSerialNumber, string szDateTimeStamp)
        {
            try
            {
                string szLogFile = string.Empty;
                bool status = CatRegistry.Instance.GetLogFolder(ref szLogFile);

                string path = Path.Combine(szLogFile, szSerialNumber.Remove(2, 1));
                if (!Directory.Exists(path))
                {
                    return;
                }

                // The date's slashes become dashes to match the file-name form written on disk.
                string szTimeStamp = string.Copy(szDateTimeStamp).Replace('/', '-');
                string szFilePath = Path.Combine(szLogFile, szSerialNumber.Remove(2, 1)) + @"\" + szSerialNumber.Remove(2, 1) + "_Val_" + szTimeStamp + ".xml";

                ValidationData.ValidationData validationData = new ValidationData.ValidationData();
                validationData.ReadXML(szFilePath);

                // The HTML name is the whole number of seconds from the 1970 epoch to
                // DateTime.Now; the subtraction ignores DateTimeKind. This gives each view its own
                // file name, and the file stays in the log folder.
                DateTime start = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                ulong seconds = (ulong)(DateTime.Now - start).TotalSeconds;
                string szHtmlPath = Path.Combine(szLogFile, seconds.ToString() + ".html");
                // The serial is passed with its dash, while the file path above uses the undashed
                // folder name.
                validationData.SaveHtml(szHtmlPath, szSerialNumber);

                Process process = new Process();
                process.StartInfo.FileName = szHtmlPath;
                bool returnValue = process.Start();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error occurred", ex);
            }
        }

        /// <summary>
        /// Same steps as ViewValidationData, using the _Cal_ file and CalibrationData for the
        /// rendering.
        /// </summary>
        private void ViewCalibrationData(string szSerialNumber, string szDateTimeStamp)
        {
            try
            {
                string szLogFile = string.Empty;
                bool status = CatRegistry.Instance.GetLogFolder(ref szLogFile);

                string path = Path.Combine(szLogFile, szSerialNumber.Remove(2, 1));
                if (!Directory.Exists(path))
                {
                    return;
                }

                string szTimeStamp = string.Copy(szDateTimeStamp).Replace('/', '-');
                string szFilePath = Path.Combine(szLogFile, szSerialNumber.Remove(2, 1)) + @"\" + szSerialNumber.Remove(2, 1) + "_Cal_" + szTimeStamp + ".xml";

                CalibrationData.CalibrationData calibrationData = new CalibrationData.CalibrationData();
                calibrationData.ReadXML(szFilePath);

                DateTime start = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                ulong seconds = (ulong)(DateTime.Now - start).TotalSeconds;
                string szHtmlPath = Path.Combine(szLogFile, seconds.ToString() + ".html");
                calibrationData.SaveHtml(szHtmlPath, szSerialNumber);

                Process process = new Process();
                process.StartInfo.FileName = szHtmlPath;
                bool returnValue = process.Start();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error occurred", ex);
            }
        }

        /// <summary>
        /// Double-clicking a row does the same as pressing View.
        /// </summary>
        private void ProgressListView_DoubleClick(Object sender, EventArgs e)
        {
            try
            {
                ViewCalibrationDataToolStripButton_Click(sender, e);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error occurred during mouse down", ex);
            }
        }

        private void CalibrateFormThread()
        {
            try
            {
                // Both events are cleared before the new thread starts, so the worker never sees a
                // signal from an earlier run.
                bool status1 = mCalibrationThreadEvent.Reset();
                bool status2 = mWaitForCalibrationComplete.Reset();

                mCalibrationThread = new Thread(new ThreadStart(CalibrationThreadEvent));
                mCalibrationThread.Name = "Calibration Thread";
                mCalibrationThread.Start();

                // The UI thread blocks here, still pumping messages, until the dialog is closed by
                // cancel or by CalibrationThreadFinishedEvent. The dialog result is not used.
                DialogResult result = mCancelCalibrationForm.ShowDialog();
            }
            catch (System.ObjectDisposedException ex)
            {
                ExceptionLog.Instance.Write("Form closed ", ex);

                // A worker that has already finished closed the form before it was shown; a
                // replacement is shown only while the worker still runs, for its finish to close.
                if (!mCalibrationThread.Join(100))
                {
                    this.mCancelCalibrationForm = new CancelThreadForm.CancelThreadForm();
                    DialogResult result = mCancelCalibrationForm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Form closed ", ex);
            }
        }

        /// <summary>
        /// Runs on the worker thread. The process receives both events and this control.
        /// </summary>
        private void CalibrationThreadEvent()
        {
            CalibrationProcess.CalibrationProcess calibrationFormProcess = new CalibrationProcess.CalibrationProcess(mCalibrationThreadEvent, mWaitForCalibrationComplete, this);
            calibrationFormProcess.Run();
        }

        /// <summary>
        /// Closing the dialog first lets CalibrateFormThread's ShowDialog return. When the run's
        /// Status is false nothing is refreshed or shown; otherwise the unit's serial is reselected
        /// and its newest calibration record is opened.
        /// </summary>
        private void CalibrationThreadFinishedEvent()
        {
            try
            {
                //---------------------------------------------------------------------

                mCancelCalibrationForm.Close();

                if (!ValidationFormData.ValidationFormData.Instance.Status)
                {
                    return;
                }

                string szCalibrationSerialNumber = Encoding.ASCII.GetString(CalibrationSession.Instance.UnitHeader.CurrentConfiguration.UnitSerialNumber);

                // Strips the NUL padding in the same way as in Open.
                string szSerialNumber = szCalibrationSerialNumber.Trim(new char[1]);

                Populate();

                //---------------------------------------------------------------------

                string szFilterSerialNumber = string.Empty;
                // The previous selection is kept because assigning SelectedItem its current value
                // raises no SelectedIndexChanged. In that case the handler is called directly so
                // the new file appears in the rows.
                if (CalibrationSerialNumberToolStripComboBox.SelectedIndex != -1)
                {
                    szFilterSerialNumber = CalibrationSerialNumberToolStripComboBox.SelectedItem.ToString();
                }
                CalibrationSerialNumberToolStripComboBox.SelectedItem = szSerialNumber;
                if (string.Compare(szFilterSerialNumber, szSerialNumber, false) == 0)
                {
                    CalibrationSerialNumberToolStripComboBoxSelectedIndexChanged(this, new EventArgs());
                }

                // LastFileTimeStamp on the shared singleton names the calibration file to render.
                ViewCalibrationData(szSerialNumber, ValidationFormData.ValidationFormData.Instance.LastFileTimeStamp.Replace('/', '-'));
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error occurred", ex);
            }
        }

        /// <summary>
        /// Same sequence as CalibrateFormThread for the validation run and its dialog.
        /// </summary>
        private void ValidationFormThread()
        {
            try
            {
                mValidationThreadEvent.Reset();
                mWaitForValidationComplete.Reset();

                mValidationThread = new Thread(new ThreadStart(ValidationThreadEvent));
                mValidationThread.Name = "Validation Thread";
                mValidationThread.Start();

                DialogResult result = mCancelValidationForm.ShowDialog();
            }
            catch (System.ObjectDisposedException ex)
            {
                ExceptionLog.Instance.Write("Form closed ", ex);

                if (!mValidationThread.Join(100))
                {
                    this.mCancelValidationForm = new CancelThreadForm.CancelThreadForm();
                    DialogResult result = mCancelValidationForm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Form closed ", ex);
            }
        }

        /// <summary>
        /// Runs on the worker thread with the validation events and this control.
        /// </summary>
        private void ValidationThreadEvent()
        {
            ValidationProcess.ValidationProcess validationFormProcess = new ValidationProcess.ValidationProcess(mValidationThreadEvent, mWaitForValidationComplete, this);
            validationFormProcess.Run();
        }

        /// <summary>
        /// Closes the dialog and reloads the user from the server. On an overall pass it uses one
        /// credit, writes the new count back, logs the success and stamps and writes the e-cert
        /// block. It then records the validation XML, refreshes the lists and opens the HTML view.
        /// Early returns skip the XML write and the refresh.
        /// </summary>
        private void ValidationThreadFinishedEvent()
        {
            string szErrorMessage;
            string szCalibrationSerialNumber;

            try
            {
                szErrorMessage = string.Empty;
                string szText = Encoding.ASCII.GetString(CalibrationSession.Instance.UnitHeader.CurrentConfiguration.UnitSerialNumber);
                szCalibrationSerialNumber = szText.Trim(new char[1]);

                // This releases the UI thread blocked in ValidationFormThread's ShowDialog.
                mCancelValidationForm.Close();

                // Zeroed before the reload so that a failed reload leaves no credits recorded on
                // the control.
                muEcerttCount = 0;

                // GetUser replaces muUser with a new object. A failed lookup is logged to the
                // server as a failure and the handler stops.
                if (!GetUser(ref muUser, ref szErrorMessage))
                {
                    ProcessUserData(muUser, szCalibrationSerialNumber, false, "Failed to read the user record");
                    return;
                }

                muEcerttCount = System.Convert.ToUInt32(muUser.EcertCount);
                eCertCountToolStripLabel.Text = muEcerttCount.ToString();

                // A run reported as unsuccessful is logged with the singleton's error message, and
                // nothing is written.
                if (!ValidationFormData.ValidationFormData.Instance.Status)
                {
                    ProcessUserData(muUser, szCalibrationSerialNumber, false, ValidationFormData.ValidationFormData.Instance.ErrorMessage);
                    return;
                }

                bool validationStatus = ValidationFormData.ValidationFormData.Instance.ValidationData.OverallStatus;
                if (validationStatus)
                {
                    // With no credits left, the pass is announced, the button is disabled and the
                    // attempt is logged as a failure; no XML is written on this path.
                    if (muEcerttCount == 0)
                    {
                        string szMessage = LanguageData.Instance.GetTagFromName("prompt.validationForm.disableEcertCountLabel.text", "Validation successful and no Ecert credits left disabling Ecert count");
                        SytemMessageData.Instance.Text(szMessage, SytemMessageData.Message.Error);
                        SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);

                        EcertValidationToolStripButton.Enabled = false;
                        ProcessUserData(muUser, szCalibrationSerialNumber, false, "Validation successful and no Ecert credits left disabling Ecert count");
                        return;
                    }

                    // Count Ecerts in validations
                    muEcerttCount--;
                    // The string field is kept in step so that EditUserRecord sends the new count.
                    // For example, 5 credits become 4 and "4" is sent.
                    muUser.mszEcertCount = muEcerttCount.ToString();

                    // A return of -1 ends the handler before the success log, the e-cert block,
                    // the XML and the refresh.
                    if (WebServiceInterface.Instance.EditUserRecord
                    (
                        muUser.mszUserName,
                        muUser.mszPassword,
                        muUser.mszUserName,
                        muUser.mszPassword,
                        muUser.mszRealName,
                        muUser.mszAccess,
                        muUser.mszCompany,
                        muUser.mszAddressLine1,
                        muUser.mszAddressLine2,
                        muUser.mszPostCode,
                        muUser.mszCounty,
                        muUser.mszCountry,
                        muUser.mszTelephone,
                        muUser.mszMobile,
                        muUser.mszSmtpMailServer,
                        muUser.mszEcertCount,
                        muUser.mszAdvanced,
                        muUser.mszNotification,
                        muUser.mszMarketingNotification,
                        ref szErrorMessage
                    ) == -1)
                    {
                        return;
                    }

                    ProcessUserData(muUser, szCalibrationSerialNumber, true);

                    // Get the date/time of the validation from the time service.
                    DateTime dateTime = new DateTime();
                    // The date fields below are derived from the time service's UTC value, not
                    // from the local clock.
                    int result = LorbeBex.TimeServiceInterface.TimeServiceInterface.Instance.UTC(ref dateTime, ref szErrorMessage);

                    ValidationData.ValidationData validationData = ValidationFormData.ValidationFormData.Instance.ValidationData;
                    DateTime calibrationTime = dateTime.Date;
                    // The expiry is the day part plus the current validity period, formatted
                    // yyyy/MM/dd; for example, a period of 30 gives a date 30 days after the
                    // validation day. It must be computed before the period is overwritten a few
                    // lines below.
                    string szExpiryTime = calibrationTime.AddDays(CalibrationSession.Instance.Ecert.EcertValidityPeriod).ToString("yyyy/MM/dd");
                    validationData.ExpiryDate = szExpiryTime;

                    DateTime start = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

                    // Both spans run between midnights, so their seconds are whole multiples of
                    // 86400; one day after the epoch gives 86400. The later span also uses the
                    // period as it was before the reassignment.
                    TimeSpan currentTimeInSecondsUTC = (dateTime.Date - start.Date);
                    TimeSpan elapsed = (dateTime.AddDays(CalibrationSession.Instance.Ecert.EcertValidityPeriod).Date - start.Date);

                    // ValidationPeriod
                    CalibrationSession.Instance.Ecert.EcertValidityPeriod = 366;

                    // ValidationDateTimestamp
                    CalibrationSession.Instance.Ecert.EcertDate = (uint)(currentTimeInSecondsUTC.TotalSeconds);

                    // CalibrationSafeDateTimestamp
                    CalibrationSession.Instance.Ecert.CalSafeDate = (uint)(elapsed.TotalSeconds);

                    // CalibrationValidTo
                    CalibrationSession.Instance.Ecert.CalibrationValidToDate = (uint)(elapsed.TotalSeconds);

                    // Writes the updated e-cert data with SetEcertBlock.
                    SetEcertBlock(CalibrationSession.Instance.Ecert);
                }
                else
                {
                    // An overall failure is logged but, unlike the earlier returns, still falls
                    // through to writing the XML and refreshing the view.
                    ProcessUserData(muUser, szCalibrationSerialNumber, false, ValidationFormData.ValidationFormData.Instance.ErrorMessage);
                }

                //---------------------------------------------------------------------

                string timeStamp = ValidationFormData.ValidationFormData.Instance.ValidationData.IssueDate.Substring(0, 10);
                // The first ten characters of IssueDate become the stamp that ViewValidationData
                // below uses to find the file.
                ValidationFormData.ValidationFormData.Instance.LastFileTimeStamp = timeStamp;

                //---------------------------------------------------------------------

                string address = muUser.FullAddress;
                // The record is written with the trimmed serial, the user name and the user's full
                // address.
                ValidationFormData.ValidationFormData.Instance.ValidationData.WriteXML
                (
                    szCalibrationSerialNumber, 
                    muUser.UserName, 
                    address
                );

                Populate();

                // Same reselect-and-reload sequence as after calibration, because an unchanged
                // SelectedItem raises no event.
                string szFilterSerialNumber = string.Empty;
                if (CalibrationSerialNumberToolStripComboBox.SelectedIndex != -1)
                {
                    szFilterSerialNumber = CalibrationSerialNumberToolStripComboBox.SelectedItem.ToString();
                }
                CalibrationSerialNumberToolStripComboBox.SelectedItem = szCalibrationSerialNumber;
                if (string.Compare(szFilterSerialNumber, szCalibrationSerialNumber, false) == 0)
                {
                    CalibrationSerialNumberToolStripComboBoxSelectedIndexChanged(this, new EventArgs());
                }

                ViewValidationData
                (
                    szCalibrationSerialNumber,
                    ValidationFormData.ValidationFormData.Instance.LastFileTimeStamp
                );

                // The button is enabled here by the credit count alone, without the
                // ConfirmResponse check used in Open and Refresh.
                EcertValidationToolStripButton.Enabled = (muEcerttCount != 0);
                eCertCountToolStripLabel.Text = muEcerttCount.ToString();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error occurred during posting status to server", ex);
            }
        }

        /// <summary>
        /// Replaces the caller's user with a new instance, loads its credentials from the registry
        /// and lets the web service fill it. The result is true unless the service returns -1.
        /// </summary>
        private bool GetUser
        (
            ref User user,
            ref string errorMessage
        )
        {
            bool returnValue = false;

            user = new User();
            errorMessage = string.Empty;

            bool status = user.ReadFromRegistry();
            returnValue = 
            (
                WebServiceInterface.Instance.GetUserRecord
                (
                    user.UserName,
                    user.Password,
                    user,
                    ref errorMessage
                ) != -1
            );

            return returnValue;
        }

        /// <summary>
        /// Sends four log lines through LogWorker in a fixed order: user, operator, high frequency
        /// and low frequency, with a 1 ms sleep after each. Nothing is sent when there is no user
        /// or the user name is empty.
        /// </summary>
        private void ProcessUserData
        (
            User user,
            string serialNumber,
            bool successful,
            string errorMessage = ""
        )
        {
            if (user == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(user.UserName))
            {
                return;
            }

            // Every line shares this suffix, stamped with the UTC clock. For serial S it reads
            // "<SerialNumber=S>,<Time yyyy/MM/dd HH:mm:ss>", with a space after Time instead of
            // '='.
            string szMessage = "<SerialNumber=" + serialNumber + ">,<Time " + DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss") + ">";

            // The en-GB culture fixes the decimal separator as '.' in the frequency values,
            // whatever the user's culture.
            CultureInfo provider = CultureInfo.CreateSpecificCulture("en-GB");
            // The data is read from the shared singleton, so failure logs report whatever the last
            // run left there.
            ValidationData.ValidationData authenticationData = ValidationFormData.ValidationFormData.Instance.ValidationData;
            ValidationFrequencyData highFrequencyData = authenticationData.HighFrequencyData;
            ValidationFrequencyData lowFrequencyData = authenticationData.LowFrequencyData;

            //---------------

            LorbeBex.WebServiceInterface.LogWorker.Send
            (
                BuildUserLog(user, authenticationData, "UserLog=" + szMessage, successful)
            );
            System.Threading.Thread.Sleep(1);

            //---------------
            LorbeBex.WebServiceInterface.LogWorker.Send
            (
                BuildUserOperatorLog
                (
                    authenticationData, 
                    "OperatorLog=" + szMessage,
                    errorMessage
                )
            );
            System.Threading.Thread.Sleep(1);

            //---------------
            LorbeBex.WebServiceInterface.LogWorker.Send
            (
                BuildHighFrequencyLog
                (
                    highFrequencyData, 
                    "HighFreqLog=" + szMessage,
                    provider
                )
            );
            System.Threading.Thread.Sleep(1);

            //---------------
            LorbeBex.WebServiceInterface.LogWorker.Send
            (
                BuildLowFrequencyLog
                (
                    lowFrequencyData, 
                    "LowFreqLog=" + szMessage,
                    provider
                )
            );
            System.Threading.Thread.Sleep(1);
        }

        /// <summary>
        /// The 200 passed to StringBuilder is only its starting capacity. For user u with 4 credits
        /// and operator o on success, the text after the prefix is
        /// "&lt;UserName=u&gt;,&lt;eCertCount=4&gt;,,&lt;Result=Successful&gt;,&lt;OperatorName=o&gt;,".
        /// </summary>
        private string BuildUserLog(User user, ValidationData.ValidationData validationData, string prefix, bool successful)
        {
            StringBuilder returnValue = new StringBuilder(prefix, 200);

            string result = successful ? ",<Result=Successful>" : ",<Result=Failed>";
            returnValue.Append("<UserName=" + user.UserName.Trim() + ">,");
            returnValue.Append("<eCertCount=" + user.EcertCount + ">,");
            returnValue.Append(result + ",");
            returnValue.Append("<OperatorName=" + validationData.OperatorName.Trim() + ">,");

            return returnValue.ToString();
        }

        /// <summary>
        /// Appends the operator's title and ID. The error message is appended only when it is
        /// non-blank after trimming, as "&lt;ErrorMessage=" followed by the text.
        /// </summary>
        private string BuildUserOperatorLog(ValidationData.ValidationData validationData, string prefix, string err = "")
        {
            StringBuilder returnValue = new StringBuilder(prefix, 200);

            returnValue.Append("<Title=" + validationData.OperatorTitle.Trim() + ">,");
            returnValue.Append("<OperatorID=" + validationData.OperatorID.Trim() + ">,");

            if (!string.IsNullOrEmpty(err.Trim()))
            {
                returnValue.Append("<ErrorMessage=" + err.Trim());
            }

            return returnValue.ToString();
        }

        /// <summary>
        /// Appends the four readings in the culture passed in, then the status: Fine when Status is
        /// true, otherwise Failed. For example, 1.5 in en-GB gives "&lt;OldTopResult=1.5&gt;,".
        /// </summary>
        private string BuildHighFrequencyLog(ValidationFrequencyData data, string prefix, CultureInfo provider)
        {
            StringBuilder returnValue = new StringBuilder(prefix, 200);

            returnValue.Append("HighFreqFail=");
            returnValue.Append("<OldTopResult=" + data.OldTopResult.ToString(provider) + ">,");
            returnValue.Append("<OldBottomResult=" + data.OldBottomResult.ToString(provider) + ">,");
            returnValue.Append("<NewTopResult=" + data.NewTopResult.ToString(provider) + ">,");
            returnValue.Append("<NewBottomResult=" + data.NewBottomResult.ToString(provider) + ">,");
            returnValue.Append("<Result=" + (data.Status == false ? "Failed" : "Fine"));

            return returnValue.ToString();
        }

        /// <summary>
        /// Same layout as BuildHighFrequencyLog, with the LowFreqFail= marker.
        /// </summary>
        private string BuildLowFrequencyLog(ValidationFrequencyData data, string prefix, CultureInfo provider)
        {
            StringBuilder returnValue = new StringBuilder(prefix, 200);

            returnValue.Append("LowFreqFail=");
            returnValue.Append("<OldTopResult=" + data.OldTopResult.ToString(provider) + ">,");
            returnValue.Append("<OldBottomResult=" + data.OldBottomResult.ToString(provider) + ">,");
            returnValue.Append("<NewTopResult=" + data.NewTopResult.ToString(provider) + ">,");
            returnValue.Append("<NewBottomResult=" + data.NewBottomResult.ToString(provider) + ">,");
            returnValue.Append("<Result=" + (data.Status == false ? "Failed" : "Fine"));

            return returnValue.ToString();
        }

        private void ClickEventHandler(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// View and Delete start disabled and are enabled only when a row is selected.
        /// </summary>
        private void InitialiseControls()
        {
            try
            {
                viewCalibrationDataToolStripButton.Enabled = false;
                deleteCalibrationDataToolStripButton.Enabled = false;

                Populate();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error occurred during form load", ex);
            }
        }

        /// <summary>
        /// MultiSelect is off, so at most one row is selected and View and Delete act on
        /// SelectedItems[0].
        /// </summary>
        private void progressDataListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                bool enableOperation = progressDataListView.SelectedItems.Count > 0;
                viewCalibrationDataToolStripButton.Enabled = enableOperation;
                deleteCalibrationDataToolStripButton.Enabled = enableOperation;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error occurred during selected index changed", ex);
            }
        }

        /// <summary>
        /// Reads the CFI first. A nonzero code is returned without writing anything; otherwise the
        /// e-cert sector is written and the CFI result, 0, is returned. An exception is logged and
        /// the code read before it is returned.
        /// </summary>
        private int SetEcertBlock(EcertData.EcertData ecertData)
        {
            int returnValue = 0;

            try
            {
                EcertMessage.EcertMessage ecertMessage = new EcertMessage.EcertMessage();
                returnValue = ecertMessage.ReadCFI();
                if (returnValue != 0)
                {
                    return returnValue;
                }

                int status = ecertMessage.WriteSector(EcertMessage.EcertMessage.EcertBlock.Ecert, ecertData);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error occurred writing the e-Cert block", ex);
            }

            return returnValue;
        }

        /// <summary>
        /// Gives this control the focus when the mouse enters the tool strip
        /// </summary>
        private void ToolStrip_MouseEnter(object sender, EventArgs e)
        {
            // Taking focus when the mouse is over the toolbar lets the control's KeyDown handler
            // receive the Ctrl shortcuts.
            bool focus = this.Focus();
        }

        /// <summary>
        /// Forces updating the toolstrip on the predefined, where it should gain thhe focus
        /// </summary>
        private void ValidationForm_MouseEnter(object sender, EventArgs e)
        {
            this.Focus();
        }



        /// <summary>
        /// Ctrl+F2 opens help for the Tag value, which is set to "ValidationForm" in
        /// InitializeComponent, and Ctrl+F3 shows that tag in a message box. Both mark the key as
        /// handled.
        /// </summary>
        private void ValidationForm_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Control == true)
                {
                    if (e.KeyCode == Keys.F2)
                    {
                        Utilities.LaunchHelp(this.Tag.ToString());
                        e.Handled = true;
                    }
                    else if (e.KeyCode == Keys.F3)
                    {
                         DialogResult dialogResult = MessageBox.Show
                        (
                            this.Tag.ToString(),
                            "Help",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information
                        );
                        e.Handled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error occurred during key down event", ex);
            }
        }

        /// <summary>
        /// Lists every XML file in the selected serial's folder. Cal files become black Fail rows
        /// and Val files become coloured Pass rows, with the date shown in the user's format.
        /// </summary>
        private void CalibrationSerialNumberToolStripComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The rows are cleared before the -1 check, so deselecting leaves the list empty.
                progressDataListView.Items.Clear();

                if (CalibrationSerialNumberToolStripComboBox.SelectedIndex == -1)
                {
                    return;
                }

                DateFormat dateFormat = CatRegistry.Instance.GetDateFormat();

                string szSerialNumber = CalibrationSerialNumberToolStripComboBox.SelectedItem.ToString();

                string szLogFile = string.Empty;
                CatRegistry.Instance.GetLogFolder(ref szLogFile);

                string szFolder = Path.Combine(szLogFile, szSerialNumber.Remove(2, 1));

                string[] dirFiles;

                try
                {
                    string szPath = szSerialNumber.Remove(2, 1) + "*.xml";
                    dirFiles = Directory.GetFiles(szFolder, szPath);
                }
                catch (Exception ex)
                {
                    ExceptionLog.Instance.Write("Error occurred enumerating files", ex);

                    return;
                }

                foreach (string szFile in dirFiles)
                {
                    string szFileName = Path.GetFileName(szFile);
                    // The date starts just after "<folder>_Val_" or "<folder>_Cal_", a prefix five
                    // characters longer than the folder name. For "AB12345" (7 characters) it
                    // starts at index 12, and the next ten characters are taken. A shorter name
                    // throws, and the catch stops the listing.
                    int date = szSerialNumber.Remove(2, 1).Length + 5;
                    string szFormatedDate = szFileName.Substring(date, 10);
                    szFormatedDate = szFormatedDate.Replace('-', '/');
                    string szFormatedData = Date.ConvertStringDateFormat(szFormatedDate, DateFormat.Database, dateFormat);

                    // Cal is tested first, so a file name containing both words counts as
                    // calibration. Names containing neither are skipped, and Contains is
                    // case-sensitive.
                    if (szFileName.Contains("Cal"))
                    {
                        ListViewItem item = progressDataListView.Items.Add(szFormatedData);
                        item.ForeColor = Color.Black;

                        string szResult = LanguageData.Instance.GetTagFromName("prompt.validationForm.failLabel.text", "Fail");
                        item.SubItems.Add(szResult);
                    }
                    else if (szFileName.Contains("Val"))
                    {
                        ListViewItem item = progressDataListView.Items.Add(szFormatedData);
                        item.ForeColor = Color.FromArgb(63, 156, 53);

                        string szResult = LanguageData.Instance.GetTagFromName("prompt.validationForm.passLabel.text", "Pass");
                        item.SubItems.Add(szResult);
                    }
                }

                // After a refill no row is selected, so this call disables View and Delete again.
                progressDataListView_SelectedIndexChanged(this, new EventArgs());
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error occurred during selected index changed", ex);
            }
        }

        private void filterToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                // A disposed filter form cannot be shown again, so a new one takes its place.
                if (mFilterForm.IsDisposed)
                {
                    mFilterForm = new FilterForm.FilterForm();
                }

                // The form receives the current filter text and FilterTextSelectedEvent as the
                // callback that applies a choice.
                mFilterForm.Initialise(mszFilter, new CatEvent.FilterEventHandler(FilterTextSelectedEvent));

                mFilterForm.ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error occurred during mouse down", ex);
            }
        }

        /// <summary>
        /// The label shows the filter and the clear button is visible only while the filter is
        /// non-empty. The stored filter then drives Populate, which selects the first matching
        /// serial.
        /// </summary>
        private void FilterTextSelectedEvent(object source, FilterEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(e.mszText))
                {
                    filterToolStripLabel.Text = string.Empty;
                    clearTextbookStripButton.Visible = false;
                }
                else
                {
                    filterToolStripLabel.Text = e.mszText;
                    clearTextbookStripButton.Visible = true;
                }

                mszFilter = e.mszText;
                Populate();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error occurred after filter text selected", ex);
            }
        }

        /// <summary>
        /// Clearing sends an empty filter through the same path, restoring the full list.
        /// </summary>
        private void clearTextbookStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                FilterEventArgs empty = new FilterEventArgs(string.Empty);
                FilterTextSelectedEvent(this, empty);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error occurred during mouse down", ex);
            }
        }

        /// <summary>
        /// Only the filter form is closed here.
        /// </summary>
        public void CloseChildForms()
        {
            try
            {
                mFilterForm.Close();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error occurred during form closed", ex);
            }
        }

        private void ecertsToolStripLabel_Click(object sender, EventArgs e)
        {
            ViewValidationData("CAT0000000", "1970-01-01");

            // Rereads the user record and, on success, updates the count label and posts the
            // available count as an information message.
            try
            {
                string szErrorMessage = string.Empty;
                if (WebServiceInterface.Instance.GetUserRecord
                (
                    muUser.mszUserName,
                    muUser.mszPassword,
                    ref muUser.mszRealName,
                    ref muUser.mszAccess,
                    ref muUser.mszCompany,
                    ref muUser.mszAddressLine1,
                    ref muUser.mszAddressLine2,
                    ref muUser.mszPostCode,
                    ref muUser.mszCounty,
                    ref muUser.mszCountry,
                    ref muUser.mszTelephone,
                    ref muUser.mszMobile,
                    ref muUser.mszSmtpMailServer,
                    ref muUser.mszEcertCount,
                    ref muUser.mszAdvanced,
                    ref muUser.mszNotification,
                    ref muUser.mszMarketingNotification,
                    ref szErrorMessage
                ) != -1)
                {
                    muEcerttCount = System.Convert.ToUInt32(muUser.EcertCount);
                    eCertCountToolStripLabel.Text = muEcerttCount.ToString();

                    string szMessage = LanguageData.Instance.GetTagFromName("prompt.validationForm.eCertCountLabel.text", "Available e-Certs");
                    SytemMessageData.Instance.Text(szMessage + ": " + muEcerttCount.ToString(), SytemMessageData.Message.Information);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error occurred during mouse down", ex);
            }
        }

        /// <summary>
        /// The three wrapper properties expose designer fields; SetLanguages, Refresh, Open and the
        /// finish handlers go through them.
        /// </summary>
        public ToolStripButton EcertValidationToolStripButton
        {
            get
            {
                return ecertValidationToolStripButton;
            }
            set
            {
                ecertValidationToolStripButton = value;
            }
        }

        public ToolStripButton FactoryCalibrationToolStripButton
        {
            get
            {
                return factoryCalibrationToolStripButton;
            }
            set
            {
                factoryCalibrationToolStripButton = value;
            }
        }

        public ToolStripComboBox CalibrationSerialNumberToolStripComboBox
        {
            get
            {
                return calibrationSerialNumberToolStripComboBox;
            }
            set
            {
                calibrationSerialNumberToolStripComboBox = value;
            }
        }

        /// <summary>
        /// components holds the ToolTip; the child controls are disposed by the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two toolbars, the list view and the label, and attaches the control event
        /// handlers defined above. SetLanguages later replaces the default texts set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ValidationForm));
            this.mainToolStrip = new System.Windows.Forms.ToolStrip();
            this.factoryCalibrationToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.ecertValidationToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.viewCalibrationDataToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.deleteCalibrationDataToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.filterToolStrip = new System.Windows.Forms.ToolStrip();
            this.calibrationSerialNumberToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.filterToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.filterToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.clearTextbookStripButton = new System.Windows.Forms.ToolStripButton();
            this.eCertCountToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.ecertsToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.progressDataListView = new System.Windows.Forms.ListView();
            this.serialNumberColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.dateColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.additionalEventsAndTextMessagesLabel = new System.Windows.Forms.Label();
            this.mainToolStrip.SuspendLayout();
            this.filterToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainToolStrip
            // 
            this.mainToolStrip.BackColor = System.Drawing.SystemColors.Control;
            this.mainToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.factoryCalibrationToolStripButton,
            this.ecertValidationToolStripButton,
            this.toolStripSeparator1,
            this.viewCalibrationDataToolStripButton,
            this.deleteCalibrationDataToolStripButton,
            this.toolStripSeparator2});
            this.mainToolStrip.Location = new System.Drawing.Point(0, 0);
            this.mainToolStrip.Name = "mainToolStrip";
            this.mainToolStrip.Size = new System.Drawing.Size(750, 25);
            this.mainToolStrip.TabIndex = 2;
            this.mainToolStrip.Text = "toolStrip1";
            this.mainToolStrip.MouseEnter += new System.EventHandler(this.ToolStrip_MouseEnter);
            // 
            // factoryCalibrationToolStripButton
            // 
            this.factoryCalibrationToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("factoryCalibrationToolStripButton.Image")));
            this.factoryCalibrationToolStripButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.factoryCalibrationToolStripButton.Name = "factoryCalibrationToolStripButton";
            this.factoryCalibrationToolStripButton.Size = new System.Drawing.Size(152, 22);
            this.factoryCalibrationToolStripButton.Text = "CAT Factory Calibration";
            this.factoryCalibrationToolStripButton.ToolTipText = "CAT factory calibration";
            this.factoryCalibrationToolStripButton.Click += new System.EventHandler(this.FactoryCalibrationButton_Click);
            // 
            // ecertValidationToolStripButton
            // 
            this.ecertValidationToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("ecertValidationToolStripButton.Image")));
            this.ecertValidationToolStripButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ecertValidationToolStripButton.Name = "ecertValidationToolStripButton";
            this.ecertValidationToolStripButton.Size = new System.Drawing.Size(88, 22);
            this.ecertValidationToolStripButton.Text = "Ecert Validation";
            this.ecertValidationToolStripButton.ToolTipText = "Ecert validation";
            this.ecertValidationToolStripButton.Click += new System.EventHandler(this.EcertValidationButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // viewCalibrationDataToolStripButton
            // 
            this.viewCalibrationDataToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("viewCalibrationDataToolStripButton.Image")));
            this.viewCalibrationDataToolStripButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.viewCalibrationDataToolStripButton.Name = "viewCalibrationDataToolStripButton";
            this.viewCalibrationDataToolStripButton.Size = new System.Drawing.Size(109, 22);
            this.viewCalibrationDataToolStripButton.Text = "View";
            this.viewCalibrationDataToolStripButton.ToolTipText = "View Calibration Data";
            this.viewCalibrationDataToolStripButton.Click += new System.EventHandler(this.ViewCalibrationDataToolStripButton_Click);
            // 
            // deleteCalibrationDataToolStripButton
            // 
            this.deleteCalibrationDataToolStripButton.Image = Icons.Delete;
            this.deleteCalibrationDataToolStripButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.deleteCalibrationDataToolStripButton.Name = "deleteCalibrationDataToolStripButton";
            this.deleteCalibrationDataToolStripButton.Size = new System.Drawing.Size(117, 22);
            this.deleteCalibrationDataToolStripButton.Text = "Delete";
            this.deleteCalibrationDataToolStripButton.ToolTipText = "Delete Calibration Data";
            this.deleteCalibrationDataToolStripButton.Click += new System.EventHandler(this.deleteCalibrationDataToolStripButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // filterToolStrip
            // 
            this.filterToolStrip.BackColor = System.Drawing.SystemColors.ControlLight;
            this.filterToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.filterToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.calibrationSerialNumberToolStripComboBox,
            this.filterToolStripButton,
            this.toolStripSeparator3,
            this.filterToolStripLabel,
            this.clearTextbookStripButton,
            this.eCertCountToolStripLabel,
            this.ecertsToolStripLabel});
            this.filterToolStrip.Location = new System.Drawing.Point(0, 25);
            this.filterToolStrip.Name = "filterToolStrip";
            this.filterToolStrip.Size = new System.Drawing.Size(750, 31);
            this.filterToolStrip.TabIndex = 24;
            this.filterToolStrip.Text = "toolStrip1";
            // 
            // calibrationSerialNumberToolStripComboBox
            // 
            this.calibrationSerialNumberToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.calibrationSerialNumberToolStripComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.calibrationSerialNumberToolStripComboBox.Name = "calibrationSerialNumberToolStripComboBox";
            this.calibrationSerialNumberToolStripComboBox.Size = new System.Drawing.Size(160, 31);
            this.calibrationSerialNumberToolStripComboBox.SelectedIndexChanged += new System.EventHandler(this.CalibrationSerialNumberToolStripComboBoxSelectedIndexChanged);
            // 
            // filterToolStripButton
            // 
            this.filterToolStripButton.Image = Icons.Filter;
            this.filterToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.filterToolStripButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.filterToolStripButton.Name = "filterToolStripButton";
            this.filterToolStripButton.Size = new System.Drawing.Size(61, 28);
            this.filterToolStripButton.Text = "Filter";
            this.filterToolStripButton.Click += new System.EventHandler(this.filterToolStripButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 31);
            // 
            // filterToolStripLabel
            // 
            this.filterToolStripLabel.ForeColor = System.Drawing.Color.FromArgb(63, 156, 53);
            this.filterToolStripLabel.Name = "filterToolStripLabel";
            this.filterToolStripLabel.Size = new System.Drawing.Size(12, 28);
            this.filterToolStripLabel.Text = string.Empty;
            // 
            // clearTextbookStripButton
            // 
            this.clearTextbookStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.clearTextbookStripButton.Image = Icons.Close;
            this.clearTextbookStripButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.clearTextbookStripButton.Name = "clearTextbookStripButton";
            this.clearTextbookStripButton.Size = new System.Drawing.Size(23, 28);
            this.clearTextbookStripButton.Text = "Clear Filter";
            this.clearTextbookStripButton.Click += new System.EventHandler(this.clearTextbookStripButton_Click);
            // 
            // eCertCountToolStripLabel
            // 
            this.eCertCountToolStripLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.eCertCountToolStripLabel.ForeColor = System.Drawing.Color.FromArgb(63, 156, 53);
            this.eCertCountToolStripLabel.Name = "eCertCountToolStripLabel";
            this.eCertCountToolStripLabel.Size = new System.Drawing.Size(25, 28);
            this.eCertCountToolStripLabel.Text = "0";
            // 
            // ecertsToolStripLabel
            // 
            this.ecertsToolStripLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.ecertsToolStripLabel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ecertsToolStripLabel.ForeColor = System.Drawing.Color.FromArgb(82, 128, 149);
            this.ecertsToolStripLabel.IsLink = true;
            this.ecertsToolStripLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.ecertsToolStripLabel.LinkColor = System.Drawing.Color.FromArgb(82, 128, 149);
            this.ecertsToolStripLabel.Name = "ecertsToolStripLabel";
            this.ecertsToolStripLabel.Size = new System.Drawing.Size(75, 28);
            this.ecertsToolStripLabel.Text = "e-Certs:";
            this.ecertsToolStripLabel.Click += new System.EventHandler(this.ecertsToolStripLabel_Click);
            // 
            // progressDataListView
            // 
            this.progressDataListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressDataListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.serialNumberColumnHeader,
            this.dateColumnHeader});
            this.progressDataListView.FullRowSelect = true;
            this.progressDataListView.HideSelection = false;
            this.progressDataListView.Location = new System.Drawing.Point(3, 59);
            this.progressDataListView.MultiSelect = false;
            this.progressDataListView.Name = "progressDataListView";
            this.progressDataListView.Size = new System.Drawing.Size(747, 498);
            this.progressDataListView.TabIndex = 23;
            this.progressDataListView.UseCompatibleStateImageBehavior = false;
            this.progressDataListView.View = System.Windows.Forms.View.Details;
            this.progressDataListView.SelectedIndexChanged += new System.EventHandler(this.progressDataListView_SelectedIndexChanged);
            this.progressDataListView.DoubleClick += new System.EventHandler(this.ProgressListView_DoubleClick);
            this.progressDataListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ProgressListView_KeyDown);
            // 
            // serialNumberColumnHeader
            // 
            this.serialNumberColumnHeader.Text = "Serial Number";
            this.serialNumberColumnHeader.Width = 200;
            // 
            // dateColumnHeader
            // 
            this.dateColumnHeader.Text = "Date";
            this.dateColumnHeader.Width = 200;
            // 
            // additionalEventsAndTextMessagesLabel
            // 
            this.additionalEventsAndTextMessagesLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.additionalEventsAndTextMessagesLabel.AutoSize = true;
            this.additionalEventsAndTextMessagesLabel.BackColor = System.Drawing.Color.White;
            this.additionalEventsAndTextMessagesLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.additionalEventsAndTextMessagesLabel.ForeColor = System.Drawing.Color.Black;
            this.additionalEventsAndTextMessagesLabel.Location = new System.Drawing.Point(131, 503);
            this.additionalEventsAndTextMessagesLabel.Name = "additionalEventsAndTextMessagesLabel";
            this.additionalEventsAndTextMessagesLabel.Size = new System.Drawing.Size(495, 45);
            this.additionalEventsAndTextMessagesLabel.TabIndex = 25;
            this.additionalEventsAndTextMessagesLabel.Text = resources.GetString("additionalEventsAndTextMessagesLabel.Text");
            this.additionalEventsAndTextMessagesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ValidationForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.FromArgb(152, 180, 194);
            this.Controls.Add(this.additionalEventsAndTextMessagesLabel);
            this.Controls.Add(this.filterToolStrip);
            this.Controls.Add(this.progressDataListView);
            this.Controls.Add(this.mainToolStrip);
            this.DoubleBuffered = true;
            this.Name = "ValidationForm";
            this.Size = new System.Drawing.Size(750, 560);
            this.Tag = "ValidationForm";
            this.Load += new System.EventHandler(this.ValidationForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ValidationForm_KeyDown);
            this.MouseEnter += new System.EventHandler(this.ValidationForm_MouseEnter);
            this.mainToolStrip.ResumeLayout(false);
            this.mainToolStrip.PerformLayout();
            this.filterToolStrip.ResumeLayout(false);
            this.filterToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Container that owns the ToolTip and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip mainToolStrip;
        private System.Windows.Forms.ToolStripButton factoryCalibrationToolStripButton;
        private System.Windows.Forms.ToolStripButton ecertValidationToolStripButton;
        private System.Windows.Forms.ToolStripButton viewCalibrationDataToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton deleteCalibrationDataToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ToolStrip filterToolStrip;
        private System.Windows.Forms.ToolStripComboBox calibrationSerialNumberToolStripComboBox;
        private System.Windows.Forms.ToolStripButton filterToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripLabel filterToolStripLabel;
        private System.Windows.Forms.ToolStripButton clearTextbookStripButton;
        private System.Windows.Forms.ListView progressDataListView;
        private System.Windows.Forms.ColumnHeader serialNumberColumnHeader;
        private System.Windows.Forms.ColumnHeader dateColumnHeader;
        private System.Windows.Forms.Label additionalEventsAndTextMessagesLabel;
        private System.Windows.Forms.ToolStripLabel eCertCountToolStripLabel;
        private System.Windows.Forms.ToolStripLabel ecertsToolStripLabel;
    }
}
