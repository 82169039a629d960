using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using App;
using LorbeBex;
using CatManager;
using ExceptionLog = LorbeBex.ExceptionLog;

namespace CatManager
{
    /// <summary>
    /// This is the main form of the application
    /// </summary>
    public class CatForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// This is the thread
        /// </summary>
        private Thread mConnectionThread = null;

        /// <summary>
        /// This is the connection thread event
        /// </summary>
        private ManualResetEvent mStopConnectionThread = null;

        /// <summary>
        /// This is the connection thread event to tell the object when the thread is finished
        /// </summary>
        private ManualResetEvent mStopConnectionThreadDone = null;

        /// <summary>
        /// This is a class variable of the 'delegate'
        /// </summary>
        public WebServiceConnectionThreadFinished mWebServiceConnectionThreadFinished;

        /// <summary>
        /// This is a class variable of the 'delegate'
        /// </summary>
        public WebServiceConnectionThreadFinished mWebServiceRefreshConnectionThreadFinished;

        /// <summary>
        /// This is the thread
        /// </summary>
        private Thread mUSBConnectionThread = null;

        /// <summary>
        /// This is the thread event
        /// </summary>
        private ManualResetEvent mStopUSBConnectionThread = null;

        /// <summary>
        /// This is the thread event to tell the object when the thread is finished
        /// </summary>
        private ManualResetEvent mStopUSBConnectionThreadDone = null;

        /// <summary>
        /// A user control that displays system messages
        /// </summary>
        private MessageControl.MessageControl mMessageControl;

        /// <summary>
        /// This is the name of the 'active' form
        /// </summary>
        private string mCurrentFormName;

        /// <summary>
        /// This is the text shown when the manual cannot be opened
        /// </summary>
        private string mDeviceToolTips;

        /// <summary>
        /// This is the text shown when the file in the application folder cannot be opened
        /// </summary>
        private string mNoDeviceToolTips;

        /// <summary>
        /// This is the text used for the import tool strip button
        /// </summary>
        private string mImportText;

        /// <summary>
        /// This is a class variable of a CatManager.ConfigurationForm.ConfigurationForm
        /// </summary>
        private CatManager.ConfigurationForm.ConfigurationForm mConfigurationForm;

        /// <summary>
        /// This is a class variable of a CatManager.SoftwareForm.SoftwareForm
        /// </summary>
        private CatManager.SoftwareForm.SoftwareForm mSoftwareForm;

        /// <summary>
        /// This is a class variable of a CatManager.DataLogForm.DataLogForm
        /// </summary>
        private CatManager.DataLogForm.DataLogForm mDataLogForm;

        /// <summary>
        /// This is a class variable of a CatManager.ValidationForm.ValidationForm
        /// </summary>
        private CatManager.ValidationForm.ValidationForm mValidationForm;

        /// <summary>
        /// This is a class variable of a CatManager.UserAccountForm.UserAccountForm
        /// </summary>
        private CatManager.UserAccountForm.UserAccountForm mUserAccountForm;

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ToolStrip mMainToolStrip;

        /// <summary>
        /// Clicking this label starts a profile refresh.
        /// </summary>
        private System.Windows.Forms.ToolStripButton mSignInToolStripButton;

        private System.Windows.Forms.ToolStripLabel mUsernameToolStripLabel;

        private System.Windows.Forms.ToolStripSeparator mMainToolStripStripSeparator;

        private System.Windows.Forms.StatusStrip mStatusStrip;

        private System.Windows.Forms.SplitContainer mMainSplitContainer;

        /// <summary>
        /// Import and data log pages are always present. The other three are added at sign-in and
        /// removed at sign-out.
        /// </summary>
        private System.Windows.Forms.TabControl mCatTabControl;

        private System.Windows.Forms.TabPage mConfigurationTabPage;

        private System.Windows.Forms.TabPage mDataLogTabPage;

        private System.Windows.Forms.TabPage mUserAccountTabPage;

        private System.Windows.Forms.ToolTip mStripToolTip;

        /// <summary>
        /// Runs only while signed in. Each 1000 ms tick advances the session time stamp by one
        /// second.
        /// </summary>
        private System.Windows.Forms.Timer mMainTimer;

        private System.Windows.Forms.Timer mUSBConnectionTimer;

        private System.Windows.Forms.Timer mConnectionTimer;

        private System.Windows.Forms.ToolStripDropDownButton mToolsToolStripDropDownButton;

        private System.Windows.Forms.ToolStripMenuItem mOptionsToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem mCheckInternetConnectionToolStripMenuItem;

        private System.Windows.Forms.ToolStripSeparator mToolsMenuSeparator1;

        /// <summary>
        /// Besides the designer's "Clear message window" item, this dropdown receives one button
        /// per language from PopulateLanguages.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem mLanguagesToolStripMenuItem;

        private System.Windows.Forms.ToolStripSeparator mToolsMenuSeparator2;

        private System.Windows.Forms.ToolStripMenuItem mManualToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem mAboutToolBarMenuItem;

        private System.Windows.Forms.TabPage mImportTabPage;

        private System.Windows.Forms.ToolStripLabel mWebToolStripLabel;

        private System.Windows.Forms.ToolStripLabel mUSBToolStripLabel;

        /// <summary>
        /// Clicking this label starts identification again when a unit is connected.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel mSerialNumberToolStripStatusLabel;

        private System.Windows.Forms.TabPage mValidationTabPage;

        private System.Windows.Forms.ToolStripButton mImportToolStripButton;

        private System.Windows.Forms.ToolStripSeparator mImportToolStripSeparator;

        private System.Windows.Forms.ToolStripMenuItem mSetDatetimeToolStripMenuItem;

        private System.Windows.Forms.ToolStripSeparator mToolsMenuSeparator4;

        private System.Windows.Forms.ToolStripMenuItem mResetStatusWindowToolStripMenuItem;

        /// <summary>
        /// This is the internet connection thread
        /// </summary>
        private System.Threading.Thread mInternetConnectionThread = null;

        /// <summary>
        /// This is the internet connection thread event
        /// </summary>
        private System.Threading.ManualResetEvent mStopInternetConnectionThread = null;

        /// <summary>
        /// This is the internet connection thread event to tell the object when the thread is finished
        /// </summary>
        private System.Threading.ManualResetEvent mStopInternetConnectionThreadDone = null;

        /// <summary>
        /// This is a member variable of the object 'Thread'
        /// </summary>
        private System.Threading.Thread mIdentifyThread = null;

        /// <summary>
        /// This is a member variable of the object 'ManualResetEvent'
        /// </summary>
        private System.Threading.ManualResetEvent mStopIdentifyThread = null;

        /// <summary>
        /// This is a member variable of the object 'ManualResetEvent'
        /// </summary>
        private System.Threading.ManualResetEvent mStopIdentifyThreadDone = null;

        /// <summary>
        /// This is a class variable of the 'delegate'
        /// </summary>
        public IdentifyThreadFinished mIdentifyThreadFinished;

        /// <summary>
        /// This is a class variable of a CatManager.CancelThreadForm.CancelThreadForm
        /// </summary>
        private CatManager.CancelThreadForm.CancelThreadForm mCancelThreadForm;

        /// <summary>
        /// This is the default constructor
        /// 
        /// Initializes a new instance of the classes
        /// </summary>
        public CatForm()
        {          
            // A failure anywhere in this block is logged and the remaining steps are skipped, but
            // the form is still created. mCurrentFormName starts as the import page because that
            // page is at index 0 and its form is opened last. CatTab_SelectedIndexChanged uses the
            // name to close the right form when the user leaves the page.
            try
            {
                // This call is required by the Windows Form Designer.
                InitializeComponent();
                            
                // Perform diagnostics
                CatManager.Diagnostic.Diagnostic.Run();

                // Listen for system messages
                SystemMessageData.SytemMessageData.Instance.SetMessageEvent(new CatEvent.MessageTextEventHandler(this.DisplaySystemMessage));

                // Create the message control
                mMessageControl = new MessageControl.MessageControl();

                // Make the user control dock inside the host
                mMessageControl.Dock = DockStyle.Fill;

                // Add the user control to the host
                this.mMainSplitContainer.Panel2.Controls.Add(mMessageControl);

                // Set the CatForm / message control style
                this.SetStyle(ControlStyles.UserPaint, true);
                // These three styles together make the form paint through one off-screen buffer
                // inside WM_PAINT. That avoids the flicker of a separate background erase.
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

                // Create the software form
                mSoftwareForm = new CatManager.SoftwareForm.SoftwareForm();

                // Make the user control dock inside the host
                mSoftwareForm.Dock = DockStyle.Fill;

                // Set the 'display event' for the software form
                mSoftwareForm.SetDisplayEvent(new CatEvent.DisplayEventHandler(this.RedrawConfigurationForm));

                // Create the data log form
                mDataLogForm = new CatManager.DataLogForm.DataLogForm();

                // Make the user control dock inside the host
                mDataLogForm.Dock = DockStyle.Fill;

                // Create the configuration form
                mConfigurationForm = new CatManager.ConfigurationForm.ConfigurationForm();

                // Make the user control dock inside the host
                mConfigurationForm.Dock = DockStyle.Fill;

                // Set the 'display event' for the configuration form
                mConfigurationForm.SetDisplayEvent(new CatEvent.DisplayEventHandler(this.RedrawSoftwareForm));

                // Create the validation form
                mValidationForm = new CatManager.ValidationForm.ValidationForm();

                // Make the user control dock inside the host
                mValidationForm.Dock = DockStyle.Fill;
                
                // Create the user account form
                mUserAccountForm = new CatManager.UserAccountForm.UserAccountForm();

                // Set the user / account form events
                mUserAccountForm.SetEvent(new CatEvent.UpdateUserEventHandler(this.UpdateUserEvent),
                                 new CatEvent.DeleteAccountEventHandler(this.DeleteAccountEvent));
                
                // Make the user control dock inside the host
                mUserAccountForm.Dock = DockStyle.Fill;           
                
                // Add the data import form ...
                mImportTabPage.Controls.Add(mSoftwareForm);

                // Add the data log form ...
                mDataLogTabPage.Controls.Add(mDataLogForm);

                // Add the configuration form ...
                mConfigurationTabPage.Controls.Add(mConfigurationForm);

                // Add the validation form ...
                mValidationTabPage.Controls.Add(mValidationForm);

                // Add the user account form ...
                mUserAccountTabPage.Controls.Add(mUserAccountForm);

                // Hide all tabs
                mCatTabControl.TabPages.Remove(mConfigurationTabPage);
                // Configuration, validation and account pages come back through
                // WebServiceConnection after sign-in. Import and data log always stay.
                mCatTabControl.TabPages.Remove(mValidationTabPage);
                mCatTabControl.TabPages.Remove(mUserAccountTabPage);

                // Initialize the tool tips ...
                mDeviceToolTips = String.Empty;
                // These strings stay empty until CatFormOnLanguageChange fills them during Load.
                mNoDeviceToolTips = String.Empty;
                mImportText = String.Empty;

                // Save the name of the import form ...
                mCurrentFormName = this.mImportTabPage.Name;
           
                // Open the software form
                mSoftwareForm.Open();
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Initializing CatForm", theException);
            }
        }        
        
        /// <summary>
        /// This method initializes "internal" variables
        /// </summary>
        private void InitializeThreads()
        {            
            // Creates the events shared by every sign-in, delete and refresh worker and binds
            // their completion delegates. It must run before the first StartConnectionThread,
            // which resets these events.
            try
            {
                // Initialize the connection thread event to false ...
                mStopConnectionThread = new System.Threading.ManualResetEvent(false);

                // Initialize the connection thread event to false ...
                mStopConnectionThreadDone = new System.Threading.ManualResetEvent(false);

                // Bind the 'delegate' to the 'action'
                mWebServiceConnectionThreadFinished = new WebServiceConnectionThreadFinished(WebServiceConnection);

                // Bind the 'delegate' to the 'action'
                mWebServiceRefreshConnectionThreadFinished = new WebServiceConnectionThreadFinished(WebServiceRefreshConnection);
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Initializing web service threads", theException);
            }
        }

        /// <summary>
        /// This method starts the connection thread
        /// </summary>
        /// <param name="connectionLevel">Indicates which thread to run</param>
        private void StartConnectionThread(Level connectionLevel)
        {
            // Both events are reset before each new thread. This stops a stop or done signal left
            // over from the previous run from ending or completing the new run at once. The USB,
            // internet and identify threads follow the same pattern.
            try
            {
                // Reset the web service thread event ...
                mStopConnectionThread.Reset();

                // Reset the web service thread done event ...
                mStopConnectionThreadDone.Reset();

                // Create the web service thread ...
                switch (connectionLevel)
                {
                    // Low signs in, Medium runs the delete path used after an account is deleted,
                    // and High refreshes the signed-in user's profile. The sign-in button is
                    // disabled before Start so a second click cannot start another worker on the
                    // same events. WebServiceConnection and WebServiceRefreshConnection enable it
                    // again when they finish.
                    case Level.Low:
                        mConnectionThread = new Thread(this.WebServiceConnectionRun);
                        mConnectionThread.Name = "Web Service Connection";
                        break;
                    case Level.Medium:
                        mConnectionThread = new Thread(this.WebServiceConnectionDelete);
                        mConnectionThread.Name = "Web Service Clear Logs";
                        break;
                    case Level.High:
                        mConnectionThread = new Thread(this.WebServiceConnectionRefresh);
                        mConnectionThread.Name = "Web Service Refresh Connection";
                        break;
                }                                        
              
                // Turn it into a background thread ...
                mConnectionThread.IsBackground = true;

                // "Disable" the tool strip buttons
                mSignInToolStripButton.Enabled = false;

                // Start the web service thread ...
                mConnectionThread.Start();
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Starting web service connection check thread", theException);
            }
        }

        /// <summary>
        /// This thread actually runs the connection logic
        /// </summary>
        private void WebServiceConnectionRun()
        {
            try
            {
                // A new worker object is built for each run from the shared events and this form.
                // Nothing carries over between runs except the events, which StartConnectionThread
                // resets.
                CatManager.ConnectionManager.WebServiceConnectionThread theWebServiceConnectionThread = new CatManager.ConnectionManager.WebServiceConnectionThread(mStopConnectionThread, mStopConnectionThreadDone, this);

                // Run the checker ...
                theWebServiceConnectionThread.RunConnect();
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Running web service connection check", theException);
            }
        }

        /// <summary>
        /// This thread actually runs the connection logic
        /// </summary>
        private void WebServiceConnectionDelete()
        {
            try
            {
                CatManager.ConnectionManager.WebServiceConnectionThread theWebServiceConnectionThread = new CatManager.ConnectionManager.WebServiceConnectionThread(mStopConnectionThread, mStopConnectionThreadDone, this);

                // Run the checker ...
                theWebServiceConnectionThread.RunDelete();
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Deleting web service connection", theException);
            }
        }

        /// <summary>
        /// This thread actually runs the connection logic
        /// </summary>
        private void WebServiceConnectionRefresh()
        {
            try
            {
                CatManager.ConnectionManager.WebServiceConnectionThread theWebServiceConnectionThread = new CatManager.ConnectionManager.WebServiceConnectionThread(mStopConnectionThread, mStopConnectionThreadDone, this);

                // Run the checker ...
                theWebServiceConnectionThread.RunRefresh();
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Running web service refresh connection check", theException);
            }
        }

        /// <summary>
        /// This method is called when the connection thread completes
        /// </summary>
        /// <param name="bSignInOut">Indicates whether the user is signed in</param>
        private void WebServiceConnection(bool bSignInOut)
        {
            // Completion handler for the sign-in worker. SwitchState Off selects the signed-in
            // path, and any other state tears the signed-in UI down. bSignInOut only matters on
            // the signed-out path, where true also clears the saved password.
            string strMessageTxt;
            bool   bConnectionEnabled;

            DateTime theDateTime = default(DateTime);

            try
            {
                // Check for the online state ...
                if (CalibrationSession.Instance.SwitchState == CalibrationSession.OnOff.Off)
                {
                    // Get the current user
                    LorbeBex.CommonData.User theUser = new LorbeBex.CommonData.User();

                    // Read the current username (from the registry)
                    bool bReadStatus = theUser.ReadFromRegistry();

                    // Assume nothing is wrong ...
                    strMessageTxt = String.Empty;

                    // Get the users record from the database ...
                    if (theUser.GetUserRecord() == true)
                    {
                        // Either BOOLSTR value, compared without case, shows the configuration
                        // tab. Only BOOLSTR[1] allows clearing logs, both here and in
                        // IdentifyUnitThreadFinished.
                        if ((string.Compare(theUser.Advanced, LorbeBex.Common.BOOLSTR[0], true) == 0) || (string.Compare(theUser.Advanced, LorbeBex.Common.BOOLSTR[1], true) == 0))
                        {
                            // Add appends, so the page order follows these calls: import, data
                            // log, then configuration, validation and account.
                            // WebServiceRefreshConnection relies on that order when it inserts
                            // configuration at index 2.
                            mCatTabControl.TabPages.Add(mConfigurationTabPage);
                        }

                        // Add the other tabs ...
                        mCatTabControl.TabPages.Add(mValidationTabPage);
                        mCatTabControl.TabPages.Add(mUserAccountTabPage);

                        // Log clearing needs both a ConfirmResponse of No and the BOOLSTR[1]
                        // level.
                        bConnectionEnabled = (CalibrationSession.Instance.ConfirmResponse == CalibrationSession.Response.No);

                        // Update the clear log file(s) button ...
                        mDataLogForm.ClearToolStripButton.Enabled = bConnectionEnabled && (String.Compare(theUser.Advanced, LorbeBex.Common.BOOLSTR[1], true) == 0);
                        
                        // Update the connect button ...
                        mSignInToolStripButton.Text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName(CatMainFormLanguageData.Tag.eMainFormSignOutButton10366, "Sign Out");
                        mSignInToolStripButton.ToolTipText = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName(CatMainFormLanguageData.Tag.eMainFormSignOutTip10367, "Sign Out from the eCert Manager Application");

                        // Update the username ...
                        mUsernameToolStripLabel.Text = String.Concat(Common.SIGNEDINAS, theUser.UserName, ".");

                        // Provide a "logged in" message ...
                        strMessageTxt = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName(CatMainFormLanguageData.Tag.eCatFormSignedIn10368, "eCert Manager successfully signed in and is awaiting input from User ... ");
                        SystemMessageData.SytemMessageData.Instance.Text(strMessageTxt, SystemMessageData.SytemMessageData.Message.Information);
                        SystemMessageData.SytemMessageData.Instance.Divider(SystemMessageData.SytemMessageData.Message.Information);
                    }
                    
                    // UTC fills theDateTime by reference. If it leaves it untouched, the session
                    // time stamp becomes default(DateTime). The timer starts only after the stamp
                    // is set, so each tick advances the fresh value.
                    LorbeBex.TimeServiceInterface.TimeServiceInterface.Instance.UTC(ref theDateTime, ref strMessageTxt);
                   
                    // Set the Global UTC time ...
                    CalibrationSession.Instance.TimeStamp = theDateTime;

                    // ... start the timer ...
                    mMainTimer.Enabled = true;
                }
                else
                {
                    // The timer stops first, which freezes the session time stamp while signed
                    // out.
                    mMainTimer.Enabled = false;

                    // Close the MDI forms
                    mConfigurationForm.CloseChildForms();
                    mValidationForm.CloseChildForms();
                    mUserAccountForm.CloseChildForms();

                    // Hide the tabs
                    mCatTabControl.TabPages.Remove(mConfigurationTabPage);
                    mCatTabControl.TabPages.Remove(mValidationTabPage);
                    mCatTabControl.TabPages.Remove(mUserAccountTabPage);

                    // Turn off the clear data logs button
                    mDataLogForm.ClearToolStripButton.Enabled = false;

                    // Update the connect button ...
                    mSignInToolStripButton.Text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName(CatMainFormLanguageData.Tag.eMainFormSignInButton10114, "Sign In");
                    mSignInToolStripButton.ToolTipText = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName(CatMainFormLanguageData.Tag.eMainFormSignInTip10391, "Sign In to the eCert Manager Application");

                    // Handle the checkbox
                    if (bSignInOut == true)
                    {
                        // Only an explicit sign-out clears the stored password.
                        // UpdateInternetConnectionStatus passes false, so a dropped connection
                        // keeps it.
                        LorbeBex.CatRegistry.CatRegistry.Instance.SetPassword(String.Empty);
                    }

                    // Reset the username
                    mUsernameToolStripLabel.Text = String.Empty;
                }

                // Enable the tool strip buttons
                mSignInToolStripButton.Enabled = true;
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Completing web service connection", theException);
            }
        }

        /// <summary>
        /// This method is called when the connection thread completes
        /// </summary>
        /// <param name="bSignInOut">Indicates whether the user is signed in</param>
        private void WebServiceRefreshConnection(bool bSignInOut)
        {
            // Completion handler for the refresh worker. Unlike WebServiceConnection it never adds
            // the validation or account tabs. It only reconciles the configuration tab with the
            // current Advanced value and refreshes the forms. When SwitchState is not Off, only
            // the sign-in button is touched.
            try
            {
                // Check for the online state ...
                if (CalibrationSession.Instance.SwitchState == CalibrationSession.OnOff.Off)
                {      
                    // Get the current user
                    LorbeBex.CommonData.User theUser = new LorbeBex.CommonData.User();

                    // Read the current username (from the registry)
                    bool bReadStatus = theUser.ReadFromRegistry();

                    // Assume nothing is wrong ...
                    string strMessageTxt = String.Empty;

                    // Get the users record from the database ...
                    if (theUser.GetUserRecord() == true)
                    {
                        // Determine whether or not to insert and/or position the configuration tab ...
                        if ((string.Compare(theUser.Advanced, LorbeBex.Common.BOOLSTR[0], true) == 0) || (string.Compare(theUser.Advanced, LorbeBex.Common.BOOLSTR[1], true) == 0))
                        {
                            if (!mCatTabControl.TabPages.Contains(mConfigurationTabPage))
                            {
                                // Index 2 puts the page after import and data log, the two pages
                                // that are never removed.
                                mCatTabControl.TabPages.Insert(2, mConfigurationTabPage);
                            }
                        }
                        else
                        {
                            if (mCatTabControl.TabPages.Contains(mConfigurationTabPage))
                            {
                                // A user whose level has dropped loses the configuration page
                                // without signing out.
                                mCatTabControl.TabPages.Remove(mConfigurationTabPage);
                            }
                        }
                        
                        // Do a refresh on the forms
                        mDataLogForm.Refresh(theUser);
                        mValidationForm.Refresh(theUser);
                        mUserAccountForm.Refresh(theUser);

                        // Provide a "logged in" message ...
                        strMessageTxt = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName(CatMainFormLanguageData.Tag.eCatFormSignInRefresh10369, "eCert Manager successfully refreshed user's profile and is awaiting input from User ... ");
                        SystemMessageData.SytemMessageData.Instance.Text(strMessageTxt, SystemMessageData.SytemMessageData.Message.Information);
                        SystemMessageData.SytemMessageData.Instance.Divider(SystemMessageData.SytemMessageData.Message.Information);
                    }
                }

                // Enable the tool strip buttons
                mSignInToolStripButton.Enabled = true;
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Completing web service refresh connection", theException);
            }
        }

        /// <summary>
        /// This method initializes "internal" variables
        /// </summary>
        private void InitializeUSBConnectionThread()
        {            
            // Both events start non-signalled. They are created once and reset by
            // StartUSBConnectionThread before each run.
            try
            {
                // Initialize the hardware thread event to false ...
                mStopUSBConnectionThread = new System.Threading.ManualResetEvent(false);

                // Initialize the hardware thread event to false ...
                mStopUSBConnectionThreadDone = new System.Threading.ManualResetEvent(false);
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Initializing USB connection thread", theException);
            }
        }
        
        /// <summary>
        /// This method starts the USB connection thread
        /// </summary>        
        private void StartUSBConnectionThread()
        {
            try
            {
                // Reset the thread event ...
                mStopUSBConnectionThread.Reset();

                // Reset the thread done event ...
                mStopUSBConnectionThreadDone.Reset();

                // Create the thread ...
                mUSBConnectionThread = new Thread(this.USBConnectionRun);
                // Background threads do not keep the process alive, so Application.Exit ends the
                // application without waiting for these workers.
                mUSBConnectionThread.Name = "Hardware Connection";

                // Turn it into a background thread ...
                mUSBConnectionThread.IsBackground = true;

                // Start the thread ...
                mUSBConnectionThread.Start();
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Starting USB connection thread", theException);
            }
        }
                      
        /// <summary>
        /// This thread actually runs the connection logic
        /// </summary>
        private void USBConnectionRun()
        {
            try
            {
                CatManager.ConnectionManager.USBConnectionThread theHardwareConnectionThread = new CatManager.ConnectionManager.USBConnectionThread(mStopUSBConnectionThread, mStopUSBConnectionThreadDone, this);

                // Run the checker ...
                theHardwareConnectionThread.Run();
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Running USB connection thread", theException);
            }
        }

        /// <summary>
        /// This method is a handler that is executed when the public User Update event is raised
        /// 
        /// This method is called by the the User form to specify the new current user 
        /// </summary>
        /// <param name="source">The Sender</param>
        /// <param name="e">User Event Arguments</param>
        public void UpdateUserEvent(Object source, CatEvent.UserEventArgs e)
        {
            // Only the label text changes; the signed-in state and the tabs stay as they are.
            try
            {
                // Set the text for the username
                mUsernameToolStripLabel.Text = String.Concat(Common.SIGNEDINAS, e.mUser.UserName, ".");
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Executing Update User event", theException);
            }
        }

        /// <summary>
        /// This method is called by the the User form to indicate that the current account was deleted
        /// </summary>
        /// <param name="source">The Sender</param>
        /// <param name="e">Event Arguments</param>
        public void DeleteAccountEvent(Object source, System.EventArgs e)
        {
            // Account deletion runs the Medium level worker.
            try
            {
                // Start the web service thread ...
                this.StartConnectionThread(Level.Medium);
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Executing Delete Account event", theException);
            }
        }

        /// <summary>
        /// This is the main form's load event handler
        /// </summary>
        /// <param name="sender">Object sender normally specifies a control from which the event originated</param>
        /// <param name="e">Arguments associated with the method</param>
        private void CatForm_Load(object sender, System.EventArgs e)
        {
            // The sign-in button stays disabled while the form loads. CatFormOnLanguageChange runs
            // before the import button text is built because it is what fills mImportText.
            try
            {
                // Disable the "linked" form controls while we load the form
                mSignInToolStripButton.Enabled = false;

                // Add the languages to the languages menu
                PopulateLanguages();

                // Update the user interface text
                CatFormOnLanguageChange(this, new System.EventArgs());

                // Hide the separator and clear the username
                mMainToolStripStripSeparator.Visible = false;
                mUsernameToolStripLabel.Text = String.Empty;

                // Disable the connection labels
                mWebToolStripLabel.Enabled = false;
                mUSBToolStripLabel.Enabled = false;

                // Disable the tool strip buttons ...
                mSoftwareForm.DownloadToolStripButton.Enabled = false;
                mDataLogForm.CatTransferToolStripButton.Enabled = false;
                mDataLogForm.ClearToolStripButton.Enabled = false;
                mConfigurationForm.DownloadToolStripButton.Enabled = false;
                mConfigurationForm.GpsResetToolStripButton.Enabled = false;
                mValidationForm.EcertValidationToolStripButton.Enabled = false;
                mValidationForm.FactoryCalibrationToolStripButton.Enabled = false;

                // Hide the serial number
                mSerialNumberToolStripStatusLabel.Text = String.Empty;
                mSerialNumberToolStripStatusLabel.Visible = false;

                // Initialize the theads
                InitializeConnectionThread();
                // The order matters. InitializeThreads must run before the auto sign-in below,
                // because StartConnectionThread resets mStopConnectionThread and would otherwise
                // fail on a null event and only be logged. The internet and USB events must exist
                // before CatForm_Shown starts those threads.
                InitializeUSBConnectionThread();
                InitializeThreads();
                InitializeIdentifyThread();

                // Update the import button ...
                int iCount = CatManager.DataImportForm.DataImportForm.CountImportFiles();
                if (iCount > 0)
                {
                    // With mImportText "Data Import" and 3 files, the button reads "Data Import:
                    // 3.". With no files it is hidden until ImportEvent finds some.
                    mImportToolStripButton.Text = String.Concat(mImportText, ": ", iCount.ToString(), ".");
                }
                else
                {
                    mImportToolStripButton.Visible = false;
                }

                // Sign in on startup, if requested ...
                string strSignInOnStartup = String.Empty;
                LorbeBex.CatRegistry.CatRegistry.Instance.GetSignInOnStartup(ref strSignInOnStartup);
                // Boolean.TrueString is "True" and the compare ignores case, so "true" also signs
                // in. A failed read leaves the string empty, and the user signs in by hand. On the
                // auto path the button stays disabled until the completion handler enables it.
                if (String.Compare(strSignInOnStartup, Boolean.TrueString, true) == 0)
                {
                    SignInToolStripButton_Click(this, new System.EventArgs());
                }
                else
                {
                    mSignInToolStripButton.Enabled = true;
                }
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Form loading", theException);
            }
        }

        /// <summary>
        /// This is the main form's shown event handler
        /// </summary>
        /// <param name="sender">Object sender normally specifies a control from which the event originated</param>
        /// <param name="e">Arguments associated with the method</param>
        private void CatForm_Shown(object sender, EventArgs e)
        {
            try
            {
                // Start the internet connection thread
                StartInternetConnectionThread();

                // Start the USB connection thread
                StartUSBConnectionThread();
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Processing window show", theException);
            }
        }

        /// <summary>
        /// This method adds a button for each language to the languages menu
        /// </summary>
        private void PopulateLanguages()
        {
            try
            {
                // Buttons are appended after the item the designer already placed in the dropdown.
                // The current language is checked with a case-insensitive match.
                for (int i = 0; i < LorbeBex.LanguageData.LanguageData.Instance.LanguageCount; i++)
                {
                    string strLanguage = LorbeBex.LanguageData.LanguageData.Instance.LanguageAtIndex(i);
                    ToolStripButton theButton = new ToolStripButton(strLanguage, null, new System.EventHandler(this.LanguageChanged));
                    theButton.AutoToolTip = false;

                    if (String.Compare(strLanguage, LorbeBex.LanguageData.LanguageData.Instance.CurrentLanguage, true) == 0)
                    {
                        theButton.Checked = true;
                    }
                    else
                    {
                        theButton.Checked = false;
                    }

                    mLanguagesToolStripMenuItem.DropDownItems.Add(theButton);
                }
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Populating languages", theException);
            }
        }

        /// <summary>
        /// This method is the 'thread safe' delegate that gets fired by the command that shows form messages 
        /// </summary>
        /// <param name="sender">Object sender normally specifies a control from which the event originated</param>
        /// <param name="e">Message Text Event Arguments</param>
        private void DisplaySystemMessage(Object sender, CatEvent.MessageTextEventArgs e)
        {
            // Message events can come from worker threads, so the text box is only changed through
            // Invoke. Invoke is synchronous, so the caller waits until the text has been appended.
            // It needs the window handle. A message raised before the handle exists or after it is
            // destroyed throws and is only logged.
            System.Windows.Forms.MethodInvoker theMethodInvoker = null;

            try
            {
                // Invoke the thread a safe delegate ...
                if (theMethodInvoker == null)
                {
                    // Create the thread safe 'delegate'
                    theMethodInvoker = new MethodInvoker(delegate ()
                        {                            
                            // Move the caret to the end of the text
                            this.mMessageControl.MessageTextBox.SelectionStart = this.mMessageControl.MessageTextBox.TextLength;
                            // The caret goes to the end with nothing selected so that
                            // SelectionColor applies only to the text appended next, not to
                            // earlier lines.
                            this.mMessageControl.MessageTextBox.SelectionLength = 0;

                            // Select the color
                            this.mMessageControl.MessageTextBox.SelectionColor = e.mColor;                                                     
                            this.mMessageControl.MessageTextBox.AppendText(String.Concat(e.mszText, System.Environment.NewLine));
                            
                            // Ensure that the text box caret is visible
                            this.mMessageControl.MessageTextBox.SelectionStart = this.mMessageControl.MessageTextBox.TextLength;
                            // Resetting SelectionStart after the append and then scrolling to the
                            // caret keeps the newest line in view.
                            this.mMessageControl.MessageTextBox.ScrollToCaret();
                        }
                    );
                }

                this.Invoke(theMethodInvoker);
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Executing Display System Message", theException);
            }
        }

        /// <summary>
        /// This is the event handler for the check internet connection menu item
        /// </summary>
        /// <param name="sender">Object sender normally specifies a control from which the event originated</param>
        /// <param name="e">Arguments associated with the method</param>
        private void OnOnlineHelpToolBarMenuClick(object sender, System.EventArgs e)
        {
            string             strFilePath = Path.Combine(Application.StartupPath, "manager_manual.pdf");

            try
            {
                // Start the process ...
                System.Diagnostics.Process theProcess = new System.Diagnostics.Process();

                // Start the process ...
                theProcess.StartInfo.UseShellExecute = true;
                theProcess.StartInfo.FileName = strFilePath;
                bool bStarted = theProcess.Start();
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Launching manual", theException);

                // Show the error in the message window
                SystemMessageData.SytemMessageData.Instance.Text(mNoDeviceToolTips, SystemMessageData.SytemMessageData.Message.Error);
                SystemMessageData.SytemMessageData.Instance.Divider(SystemMessageData.SytemMessageData.Message.Error);
            }
        }

        /// <summary>
        /// This menu handler launches the options form
        /// </summary>
        /// <param name="sender">Object sender normally specifies a control from which the event originated</param>
        /// <param name="e">Arguments associated with the method</param>
        private void OnOptionsClick(object sender, System.EventArgs e)
        {
            CatManager.OptionsForm.OptionsForm theOptionsForm = null;
            DialogResult                       dialogresult;

            try
            {
                // Instantiate a new instance of the OptionsForm
                theOptionsForm = new CatManager.OptionsForm.OptionsForm();
                
                // Attach the DateTimeEvent event from the options form ...
                theOptionsForm.SetDateTimeEvent(new CatEvent.DatetimeEventHandler(this.OptionsForm_DatetimeAdjustmentEvent));

                // Show the options form
                dialogresult = theOptionsForm.ShowDialog();
                
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Executing Options", theException);
            }
        }

        /// <summary>
        /// This method captures that a new import has been added
        /// </summary>
        /// <param name="sender">Object sender normally specifies a control from which the event originated</param>
        /// <param name="e">Arguments associated with the method</param>
        private void OnImportToolStripButtonClick(object sender, System.EventArgs e)
        {
            CatManager.DataImportForm.DataImportForm theDataImportForm = null;
            DialogResult                             dialogresult;

            // The import dialog raises ImportEvent, which recounts the files and updates the
            // import button.
            try
            {
                // Instantiate a new instance of the data import form
                theDataImportForm = new CatManager.DataImportForm.DataImportForm();

                // Set the 'display event' for the data import form
                theDataImportForm.SetDisplayEvent(new CatEvent.DisplayEventHandler(this.ImportEvent));                

                // Show the import form
                dialogresult = theDataImportForm.ShowDialog();
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Executing Import Update", theException);
            }
        }

        /// <summary>
        /// This method is an event handler that is executed when the date time event is setup by the options form
        /// </summary>
        /// <param name="source">Object containing the source of the event</param>
        /// <param name="e">Datetime event data</param>
        private void OptionsForm_DatetimeAdjustmentEvent(Object source, CatEvent.DateTimeEventArgs e)
        {
            try
            {              
                // Only the form of the current page receives the adjustment. The user account page
                // has no branch here and ignores it.
                if (String.Compare(mCurrentFormName, mImportTabPage.Name) == 0)
                {
                    this.mSoftwareForm.DateTimeEvent(source, e);
                }
                else if (String.Compare(mCurrentFormName, mDataLogTabPage.Name) == 0)
                {
                    this.mDataLogForm.DateTimeEvent(source, e);
                }
                else if (String.Compare(mCurrentFormName, mConfigurationTabPage.Name) == 0)
                {
                    this.mConfigurationForm.DateTimeEvent(source, e);
                }
                else if (String.Compare(mCurrentFormName, mValidationTabPage.Name) == 0)
                {
                    this.mValidationForm.DateTimeEvent(source, e);
                }
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Executing Datetime Adjustment", theException);
            }
        }

        /// <summary>
        /// This handler is attached to the display event of the data import form
        /// </summary>
        /// <param name="sender">Object sender normally specifies a control from which the event originated</param>
        /// <param name="e">Arguments associated with the method</param>
        private void ImportEvent(Object sender, System.EventArgs e)
        {
            try
            {
                // Count the import files ...
                int iCount = CatManager.DataImportForm.DataImportForm.CountImportFiles();

                // Update the import button ...
                mImportToolStripButton.Text = String.Concat("Data Import: ", iCount.ToString(), ".");
                // Visible follows the count, so the button reappears once files exist and hides
                // again at zero. The data log form is refreshed only while it is the current page.
                mImportToolStripButton.Visible = iCount > 0;

                // Refresh the data log form
                if (String.Compare(mCurrentFormName, mDataLogTabPage.Name) == 0)
                {
                    mDataLogForm.DisplayEvent(sender, e);
                }
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Executing import Event", theException);
            }
        }

        /// <summary>
        /// Gets called when the close button is clicked
        /// </summary>
        /// <param name="sender">Object sender normally specifies a control from which the event originated</param>
        /// <param name="e">Arguments associated with the method</param>
        private void CloseToolStripButtonClick(object sender, System.EventArgs e)
        {
            // Exit the application
            System.Windows.Forms.Application.Exit();
        }

        /// <summary>
        /// Event handler for all about events
        /// </summary>
        /// <param name="sender">Object sender normally specifies a control from which the event originated</param>
        /// <param name="e">System event arguments</param>
        private void OnAboutMenuClick(Object sender, System.EventArgs e)
        {
            CatManager.AboutForm.AboutForm theForm = null;
            DialogResult                   dialogresult;

            try
            {
                // Instantiate a new instance of the about form
                theForm = new CatManager.AboutForm.AboutForm();

                // Show the about form
                dialogresult = theForm.ShowDialog();
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Executing About", theException);
            }
        }

        /// <summary>
        /// This method is called when the user has cliked on the sign in tool strip button
        /// </summary>
        /// <param name="sender">Object sender normally specifies a control from which the event originated</param>
        /// <param name="e">Arguments associated with the method</param>
        private void SignInToolStripButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Start the web service thread ...
                this.StartConnectionThread(Level.Low);                
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Executing user sign in button", theException);
            }
        }

        /// <summary>
        /// This method is called when the user has cliked on the username tool strip label
        /// </summary>
        /// <param name="sender">Object sender normally specifies a control from which the event originated</param>
        /// <param name="e">Arguments associated with the method</param>
        private void RefreshToolStripButton_Click(object sender, System.EventArgs e)
        {
            // Wired to the username label, so clicking the signed-in name refreshes that user's
            // profile through the High level worker.
            try
            {
                // Start the web service thread ...
                this.StartConnectionThread(Level.High);
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Executing user sign in button", theException);
            }
        }

        /// <summary>
        /// This method updates connection status in the menu
        /// </summary>
        public void UpdateInternetConnectionStatus()
        {
            try
            {
                // An availability of zero enables the web label and the check menu item. Any other
                // value disables them and also ends a signed-in session below.
                if (CalibrationSession.Instance.CalibrationAvailability == 0)
                {
                    this.mWebToolStripLabel.Enabled = true;
                    this.mCheckInternetConnectionToolStripMenuItem.Enabled = true;
                }
                else
                {
                    if (CalibrationSession.Instance.SwitchState == CalibrationSession.OnOff.Off)
                    {
                        // SwitchState is set to On before the call so WebServiceConnection takes
                        // its signed-out path: it stops the timer, closes child forms and hides
                        // the signed-in tabs. Passing false keeps the saved password. The Off
                        // check makes this happen once per loss rather than on every status
                        // update.
                        CalibrationSession.Instance.SwitchState = CalibrationSession.OnOff.On;
                        WebServiceConnection(false);
                    }

                    this.mWebToolStripLabel.Enabled = false;
                    this.mCheckInternetConnectionToolStripMenuItem.Enabled = false;
                }
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Updating internet connection status", theException);
            }            
        }

        /// <summary>
        /// This method updates hardware connection status in the menu
        /// </summary>
        public void UpdateUSBConnectionStatus()
        {
            try
            {
                // A ConfirmResponse of zero starts identification of the unit. Any other value
                // clears every device-dependent control. The cleared set matches the controls
                // disabled in CatForm_Load and enabled again by IdentifyUnitThreadFinished, so the
                // three lists have to change together.
                if (CalibrationSession.Instance.ConfirmResponse == 0)
                {
                    // Identify the unit ...
                    StartIdentifyThread();
                }
                else
                {
                    this.mUSBToolStripLabel.Enabled = false;

                    this.mSoftwareForm.DownloadToolStripButton.Enabled = false;
                    this.mSoftwareForm.ClearScreen();

                    this.mDataLogForm.CatTransferToolStripButton.Enabled = false;
                    this.mDataLogForm.ClearToolStripButton.Enabled = false;
                    this.mDataLogForm.ClearCatTree();

                    this.mConfigurationForm.DownloadToolStripButton.Enabled = false;
                    this.mConfigurationForm.GpsResetToolStripButton.Enabled = false;
                    this.mConfigurationForm.ClearScreen();
                    this.mValidationForm.EcertValidationToolStripButton.Enabled = false;
                    this.mValidationForm.FactoryCalibrationToolStripButton.Enabled = false;
                    this.mSerialNumberToolStripStatusLabel.Text = string.Empty;
                    this.mSerialNumberToolStripStatusLabel.Visible = false;
                }
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Updating USB connection status", theException);
            }
        }

        /// <summary>
        /// This method is called when the user has cliked on the USB serial number tool strip
        /// </summary>
        /// <param name="sender">Object sender normally specifies a control from which the event originated</param>
        /// <param name="e">Arguments associated with the method</param>
        private void SerialNumberToolStripSerialNumberButton_Click(object sender, System.EventArgs e)
        {
            // Clicking the serial number label identifies the unit again, but only while
            // ConfirmResponse is zero.
            try
            {
                if (CalibrationSession.Instance.ConfirmResponse == 0)
                {
                    // Identify the unit ...
                    StartIdentifyThread();
                }
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Executing serial number button", theException);
            }
        }        

        /// <summary>
        /// This method opens the manual for the current language from the data folder
        /// </summary>
        /// <param name="sender">Object sender normally specifies a control from which the event originated</param>
        /// <param name="e">System event arguments</param>
        private void CatFormOnOpenDataFolderClick(object sender, System.EventArgs e)
        {
            try
            {
                // Build the path of the manual ...
                string strDataFolder = String.Empty;
                LorbeBex.CatRegistry.CatRegistry.Instance.GetDataFolder(ref strDataFolder);
                // The manual is chosen by language: the data folder from the registry, the
                // language name and ".pdf". For English that gives "English.pdf"
                // inside the data folder.
                string strFilePath = Path.Combine(strDataFolder, String.Concat(LorbeBex.LanguageData.LanguageData.Instance.CurrentLanguage, ".pdf"));

                // Open the manual ...
                System.Diagnostics.Process theProcess = new System.Diagnostics.Process();
                // UseShellExecute keeps its default of true here, so the PDF opens in the program
                // associated with that file type.
                theProcess.StartInfo.FileName = strFilePath;
                bool bStarted = theProcess.Start();
            }
            catch (Exception theException)
            {
                // A failure is logged and also written to the message window.
                ExceptionLog.ExceptionLog.Instance.Write("Executing open common folder", theException);

                // Show the error in the message window
                SystemMessageData.SytemMessageData.Instance.Text(mDeviceToolTips, SystemMessageData.SytemMessageData.Message.Error);
                SystemMessageData.SytemMessageData.Instance.Divider(SystemMessageData.SytemMessageData.Message.Error);
            }
        }

        /// <summary>
        /// This method deletes the application's log files when the form closes
        /// </summary>
        /// <param name="sender">Object sender normally specifies a control from which the event originated</param>
        /// <param name="e">System event arguments</param>
        private void CatFormOnLogFolderClick(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Runs on FormClosing and never cancels the close. It deletes every file matching
            // eCertManager*.log in the log folder read from the registry. A missing folder makes
            // GetFiles throw. A file that cannot be deleted stops the loop and leaves the later
            // files. Both cases are only logged.
            try
            {
                // The USB and internet watchers end with the window
                mStopUSBConnectionThread.Set();
                mStopInternetConnectionThread.Set();

                // Delete every file that exists in the computers log directory eCertManager*.log
                string logFolder = string.Empty;
                LorbeBex.CatRegistry.CatRegistry.Instance.GetLogFolder(ref logFolder);

                DirectoryInfo theDI = new DirectoryInfo(logFolder);

                FileInfo[] logFiles = theDI.GetFiles("eCertManager*.log");
                for (int i = 0; i < logFiles.Length; i ++)
                {
                    FileInfo currentFile = logFiles[i];
                    currentFile.Delete();
                }
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Executing open log folder", theException);
            }
        }       

        /// <summary>
        /// This method handles the mouse entering the form
        /// </summary>
        /// <param name="sender">Object sender normally specifies a control from which the event originated</param>
        /// <param name="e">Arguments associated with the method</param>
        private void CatFormMouseEnter(Object sender, System.EventArgs e)
        {
            // Force a focus change ...
            bool bFocus = this.Focus();
        }

        /// <summary>
        /// This method handles the mouse entering the tool strip
        /// </summary>
        /// <param name="sender">Object sender normally specifies a control from which the event originated</param>
        /// <param name="e">Arguments associated with the method</param>
        private void MainToolStrip_MouseEnter(Object sender, System.EventArgs e)
        {
            // Force a focus change ...
            this.Focus();
        }                           

        /// <summary>
        /// This method handles key down events
        /// </summary>
        /// <param name="sender">Object containing the source of the event</param>
        /// <param name="e">Key event data</param>
        private void MainForm_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // KeyPreview is set in the designer, so these shortcuts reach the form before the
            // focused child control. Ctrl+F2 opens help and Ctrl+F3 shows the form's Tag text.
            // Setting Handled stops the key from going further.
            try
            {
                // Check for the control (CTRL) key first ...
                if (e.Control)
                {
                    // Provide the user manual if the user presses F2 ...
                    if (e.KeyCode == Keys.F2)
                    {
                        LorbeBex.Utilities.Utilities.LaunchHelp(this.Tag.ToString());
                        e.Handled = true;
                    }
                    else if (e.KeyCode == Keys.F3)
                    {
                        // Show the build / version
                        DialogResult dialogresult = System.Windows.Forms.MessageBox.Show(this.Tag.ToString(), "Build/Version (Date)", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        e.Handled = true;
                    }
                }   
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Executing key down handle", theException);
            }
        }

        /// <summary>
        /// This event is hooked up the selected index changed event of the tab control
        /// </summary>
        /// <param name="sender">Object sender normally specifies a control from which the event originated</param>
        /// <param name="e">System event arguments</param>
        private void CatTab_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            TabControl theTabControl      = null;
            string     strNewCurrentFormNa = String.Empty;

            // Only the form of the visible page is open. The form of the page being left is closed
            // before the new one is opened. mCurrentFormName is updated last, so if a Close or
            // Open throws, the old name is kept.
            try
            {
                // Get the cast out ...
                theTabControl = (TabControl)sender;
                strNewCurrentFormNa = theTabControl.SelectedTab.Name;

                // Selecting the page that is already current does nothing, so its form is not
                // closed and reopened.
                if (String.Compare(strNewCurrentFormNa, mCurrentFormName) == 0)
                {
                    return;
                }

                // An existing MDI child needs to be closed if we are leaving that tab page ...
                if (String.Compare(mCurrentFormName, mImportTabPage.Name) == 0)
                {                   
                    // Close the data (software) import form ...
                    this.mSoftwareForm.Close();                    
                }
                else if (String.Compare(mCurrentFormName, mDataLogTabPage.Name) == 0)
                {
                    // Close the data log form ...
                    this.mDataLogForm.Close();
                }
                else if (String.Compare(mCurrentFormName, mConfigurationTabPage.Name) == 0)
                {
                    // Close the configuration form ...
                    this.mConfigurationForm.Close();
                }
                else if (String.Compare(mCurrentFormName, mValidationTabPage.Name) == 0)
                {
                    // Close the validation form ...
                    this.mValidationForm.Close();
                }
                else if (String.Compare(mCurrentFormName, mUserAccountTabPage.Name) == 0)
                {
                    // Close the user account form ...
                    this.mUserAccountForm.Close();
                }

                // A new MDI child needs to be opened if we have moved to that tab page ...
                if (String.Compare(strNewCurrentFormNa, mImportTabPage.Name) == 0)
                {                                       
                    // Open the data (software) import form ...
                    this.mSoftwareForm.Open();
                }
                else if (String.Compare(strNewCurrentFormNa, mDataLogTabPage.Name) == 0)
                {
                    // Open the data log form ...
                    this.mDataLogForm.Open();
                }
                else if (String.Compare(strNewCurrentFormNa, mConfigurationTabPage.Name) == 0)
                {
                    // Open the configurartion form ...
                    this.mConfigurationForm.Open();
                }
                else if (String.Compare(strNewCurrentFormNa, mValidationTabPage.Name) == 0)
                {
                    // Open the validation form ...
                    this.mValidationForm.Open();
                }
                else if (String.Compare(strNewCurrentFormNa, mUserAccountTabPage.Name) == 0)
                {
                    // Open the user account form ...
                    this.mUserAccountForm.Open();
                }

                // Save the name of the new current form ...
                mCurrentFormName = strNewCurrentFormNa;
            }            
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Executing form change", theException);
            }
        }

        /// <summary>
        /// This method advances the UTC time stamp by one second
        /// </summary>
        /// <param name="sender">Normally contains a referance to the object that raised the event.</param>
        /// <param name="e">Event arguments</param>
        private void MainTimer_Tick(Object sender, EventArgs e)
        {
            TimeSpan       theDaysSpan = new TimeSpan();

            try
            {
                // One second ...
                theDaysSpan = TimeSpan.FromMilliseconds(1 * 1000);

                // Bump the time stamp ...
                CalibrationSession theSession = CalibrationSession.Instance;
                // DateTime is immutable, so Add returns a new value that must be stored back. The
                // one-second step matches the timer's 1000 ms interval. Windows does not queue up
                // missed timer ticks while the UI thread is busy, so the stamp can fall behind
                // real time.
                theSession.TimeStamp = theSession.TimeStamp.Add(theDaysSpan);                
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Executing timer tick", theException);
            }
        }

        /// <summary>
        /// This method update redraws the configuration form
        /// </summary>
        /// <param name="sender">Normally contains a referance to the object that raised the event.</param>
        /// <param name="e">Event arguments</param>
        public void RedrawConfigurationForm(Object sender, System.EventArgs e)
        {
            try
            {
                // The software form raises this, so the configuration screen is redrawn to stay in
                // step with it.
                this.mConfigurationForm.PopulateScreen();
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Redrawing configuration form", theException);
            }
        }

        /// <summary>
        /// This method update redraws the software form
        /// </summary>
        /// <param name="sender">Normally contains a referance to the object that raised the event.</param>
        /// <param name="e">Event arguments</param>
        public void RedrawSoftwareForm(Object sender, System.EventArgs e)
        {
            try
            {
                // The configuration form raises this, so the software screen is redrawn to stay in
                // step with it.
                this.mSoftwareForm.PopulateScreen();
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Redrawing software form", theException);
            }
        }

        /// <summary>
        /// This method launches the application from the application folder for the set date and time menu item
        /// </summary>
        /// <param name="sender">Object sender normally specifies a control from which the event originated</param>
        /// <param name="e">System event arguments</param>
        private void mSetDatetimeToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The inner catch tells the user the helper could not start. The outer catch only
                // logs errors raised while doing that.
                try
                {
                    string strFilePath = Path.Combine(Application.StartupPath, "SetDateTime.exe");

                    // Start the process ...
                    System.Diagnostics.Process theProcess = new System.Diagnostics.Process();
                    // The helper runs directly from the application folder without the shell, so
                    // FileName must be the executable itself.
                    theProcess.StartInfo.UseShellExecute = false;
                    theProcess.StartInfo.FileName = strFilePath;
                    theProcess.Start();
                }
                catch (Exception theException)
                {
                    ExceptionLog.ExceptionLog.Instance.Write("Executing set date and time", theException);

                    // Tell the user ...
                    string strMessageTxt = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("eMainFormSetDateTimeError", "Unable to start the date and time application");
                    string strCaption = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("eMainFormCaption", "eCert Manager");
                    DialogResult dialogresult = MessageBox.Show(strMessageTxt, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Executing set date and time", theException);
            }
        }

        /// <summary>
        /// Thread safe delegate for changing the current language
        /// </summary>
        /// <param name="source">Contains a referance to the object that raised the event</param>
        /// <param name="e">Event arguments</param>
        private void LanguageChanged(object source, EventArgs e)
        {
            // source is the clicked language button. ToolStripItem.ToString returns its Text,
            // which is the language name set in PopulateLanguages. The language is set and saved
            // before any screen text is rebuilt, because every GetTagFromName call below reads
            // CurrentLanguage.
            try
            {
                // Save the new language ...
                LorbeBex.LanguageData.LanguageData.Instance.CurrentLanguage = source.ToString();
                LorbeBex.LanguageData.LanguageData.Instance.WriteXML();

                // Check the current language only ...
                foreach (ToolStripItem theItem in this.mLanguagesToolStripMenuItem.DropDownItems)
                    {
                        ToolStripButton theButton = theItem as ToolStripButton;

                        // The dropdown also holds the designer's "Clear message window" menu item.
                        // It is not a ToolStripButton and is skipped.
                        if (theButton == null)
                        {                                
                            continue;
                        }

                        // The compare ignores case, as in PopulateLanguages, so only the button
                        // whose name matches the current language is checked.
                        if (String.Compare(theButton.Text, LorbeBex.LanguageData.LanguageData.Instance.CurrentLanguage, true) == 0)
                        {
                            theButton.Checked = true;
                        }
                        else
                        {
                            theButton.Checked = false;
                        }
                    }                              

                #region UpdateUserInterface10053

                // Update the Title ...
                CatFormOnLanguageChange(source, e);                

                // Update the software (runtest) form
                this.mSoftwareForm.SetLanguages(source, e);

                // Update the data log form
                this.mDataLogForm.SetLanguages(source, e);

                // Update the device form
                this.mConfigurationForm.SetLanguages(source, e);

                // Update the operation form
                this.mValidationForm.SetLanguages(source, e);

                // Update the account form
                this.mUserAccountForm.SetLanguages(source, e);

                #endregion
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Changing language", theException);
            }
        }

        /// <summary>
        /// This method updates the language info
        /// </summary>
        /// <param name="source">Contains a referance to the object that raised the event</param>
        /// <param name="e">Event arguments</param>
        /// <remarks>This method changes language in the main window!</remarks>
        private void CatFormOnLanguageChange(object source, EventArgs e)
        {
            // Rebuilds the main-window text from the current language. mImportText,
            // mDeviceToolTips and mNoDeviceToolTips are only stored here, so they reach the screen
            // the next time they are used.
            try
            {
                #region UpdateUserInterface10054

                // Update the Title ...
                this.Text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName(CatMainFormLanguageData.Tag.eCatFormTitle10370, "eCert Manager");

                // Update the sign in button ...
                this.mSignInToolStripButton.Text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName(CatMainFormLanguageData.Tag.eMainFormSignInButton10114, "Sign In");
                this.mSignInToolStripButton.ToolTipText = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName(CatMainFormLanguageData.Tag.eMainFormSignInTip10391, "Sign In to the eCert Manager Application");

                // Update the set date and time menu item ...
                this.mSetDatetimeToolStripMenuItem.Text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName(CatMainFormLanguageData.Tag.eMainFormSetDateTimeSubMenu10111, "Set date and time");

                // Update the serial number tool strip button ...
                this.mSerialNumberToolStripStatusLabel.ToolTipText = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName(CatMainFormLanguageData.Tag.eMainFormConnectionTips10388, "Click this button will show you the serial number of the device connected to your computer via the USB");                

                // Update the connection status labels ...
                this.mWebToolStripLabel.ToolTipText = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("eMainFormWebTips", "Internet connection status");
                this.mUSBToolStripLabel.ToolTipText = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("eMainFormUSBTips", "USB connection status");

                // Update the set date and time tool tip ...
                this.mSetDatetimeToolStripMenuItem.ToolTipText = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("eMainFormSetDateTimeTips", "Set the date and time");

                // Update the main menu (Tools ...) ...
                this.mLanguagesToolStripMenuItem.Text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName(CatMainFormLanguageData.Tag.eMainFormLanguagesSubMenu10112, "Languages");
                this.mManualToolStripMenuItem.Text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName(CatMainFormLanguageData.Tag.eMainFormManualSubMenu10374, "Help");
                this.mManualToolStripMenuItem.ToolTipText = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName(CatMainFormLanguageData.Tag.eMainFormManualTips10375, "Help from the Offline Help User manual");
                this.mAboutToolBarMenuItem.Text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName(CatMainFormLanguageData.Tag.eMainFormAboutSubMenu10110, "About");

                // Update the username tool strip label ...
                this.mUsernameToolStripLabel.ToolTipText = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName(CatMainFormLanguageData.Tag.eMainFormUserNameTips10376, "Tells us which user is signed in to the eCert Manager Application");

                // Update the import text and the error messages ...
                mImportText = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName(CatMainFormLanguageData.Tag.eMainFormDataImportSoftwareButton10386, "Data Import");
                mDeviceToolTips = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName(CatMainFormLanguageData.Tag.eCatFormDeviceTips10378, "Click this button will show you the serial number of the device connected to your computer via the USB");
                mNoDeviceToolTips = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName(CatMainFormLanguageData.Tag.eCatFormNoDeviceTips10379, "Turns red when there is no USB device connected to your computer (Nothing to show)");

                #endregion
             }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Changing language", theException);
            }
        }               

        /// <summary>
        /// This method starts the internet connection thread
        /// </summary>
        private void StartInternetConnectionThread()
        {
            try
            {
                // Reset the thread event ...
                mStopInternetConnectionThread.Reset();

                // Reset the thread done event ...
                mStopInternetConnectionThreadDone.Reset();

                // Create the thread ...
                mInternetConnectionThread = new Thread(this.InternetConnectionRun);
                mInternetConnectionThread.Name = "Internet Connection";

                // Turn it into a background thread ...
                mInternetConnectionThread.IsBackground = true;

                // Start the thread ...
                mInternetConnectionThread.Start();
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Starting internet connection thread", theException);
            }
        }

        /// <summary>
        /// This thread actually runs the internet connection logic
        /// </summary>
        private void InternetConnectionRun()
        {
            try
            {
                CatManager.ConnectionManager.InternetConnectionThread theInternetConnectionThread = new CatManager.ConnectionManager.InternetConnectionThread(mStopInternetConnectionThread, mStopInternetConnectionThreadDone, this);

                // Run the checker ...
                theInternetConnectionThread.Run();
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Running internet connection thread", theException);
            }
        }

        /// <summary>
        /// This method starts the identify thread
        /// </summary>
        private void StartIdentifyThread()
        {
            // The worker starts before ShowDialog because ShowDialog blocks this method until the
            // cancel form closes. IdentifyUnitThreadFinished closes it in its finally block, on
            // every path including its early returns, so this call returns once identification has
            // been handled.
            try
            {
                // Reset the identify thread event ...
                mStopIdentifyThread.Reset();

                // Reset the identify thread done event ...
                mStopIdentifyThreadDone.Reset();

                // Create the thread ...
                mIdentifyThread = new Thread(this.IdentifyUnitRun);
                mIdentifyThread.Name = "Create Identify (Probe Id) thread";

                // Turn it into a background thread ...
                mIdentifyThread.IsBackground = true;                

                // Start the child thread
                mIdentifyThread.Start();

                // Start (and bring up) the default communications progress bar ...
                mCancelThreadForm.ShowDialog();                
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Starting identification thread", theException);
            }
        }

        /// <summary>
        /// This method check to see if the thread is alive ...
        /// </summary>        
        private bool IsRunning()
        {
            // A thread that was never created counts as not running.
            if (mIdentifyThread == null)
            {
                return false;
            }
            else
            {
                return mIdentifyThread.IsAlive;
            }
        }

        /// <summary>
        /// This thread actually runs the identify logic
        /// </summary>
        private void IdentifyUnitRun()
        {
            try
            {
                CatManager.ConnectionManager.IdentifyThread theIdentifyThread = new CatManager.ConnectionManager.IdentifyThread(mStopIdentifyThread, mStopIdentifyThreadDone, this);

                // Run the identify code ...
                theIdentifyThread.Run();
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Running identification", theException);
            }
        }

        /// <summary>
        /// This method closes the Processing form
        /// </summary>
        private void CloseProcessingForm()
        {            
            // Setting DialogResult on a form shown with ShowDialog ends the modal loop and hides it,
            // also while another dialog (the sign-in dialog) still runs on top of it, where Mono
            // drops a Close; it is not disposed. The single instance created in
            // InitializeIdentifyThread can therefore be shown again for the next identification.
            this.mCancelThreadForm.DialogResult = DialogResult.Cancel;
        }

        #region IDENTIFY THREAD
       
        /// <summary>
        /// This method is called when the identify connection thread completes
        /// </summary>
        private void IdentifyUnitThreadFinished()
        {            
            // Builds the device-dependent part of the UI from the unit header after
            // identification. Early returns skip every update but still reach finally, which
            // closes the modal cancel form opened by StartIdentifyThread.
            string          strSerialNumber = String.Empty;
            uint            uiCount = 0;
            bool            bWebService = false;
            bool            bReadStatus = false;
            bool            bOnline = false;

            // The serial number field is ASCII padded with NUL bytes. Trimming turns the bytes for
            // "AB12" followed by two zero bytes into "AB12". Only NULs at either end are removed.
            try
            {
                // Get the serial number
                strSerialNumber = System.Text.Encoding.ASCII.GetString(CalibrationSession.Instance.UnitHeader.CurrentConfiguration.UnitSerialNumber).Trim(new char[] { '\0' });

                // Return if the values come from an external origin ...
                if (CalibrationSession.Instance.ValueOrigin == CalibrationSession.Origin.External)
                {
                    // Values from an external origin leave the screens and the serial label
                    // untouched.
                    return;
                }

                // Return if the serial number is empty (hardware failure)
                if (string.IsNullOrEmpty(strSerialNumber))
                {
                    // Nothing is shown for an empty serial. Labels and buttons stay as
                    // UpdateUSBConnectionStatus last set them.
                    return;
                }

                // Show the unit information
                ShowUnitInformation();

                // Update the serial number menu item ...
                this.mUSBToolStripLabel.Enabled = true;
                this.mSerialNumberToolStripStatusLabel.Text = strSerialNumber;
                this.mSerialNumberToolStripStatusLabel.Visible = true;               

                // Determine whether or not we have web service access to storage ...
                bOnline = (CalibrationSession.Instance.SwitchState == CalibrationSession.OnOff.Off);
                // Offline, uiCount stays 0 and bWebService stays false, so e-cert validation and
                // log clearing are not enabled from here. Convert.ToUInt32 throws on a negative or
                // non-numeric count. That sends control to the catch and skips the remaining
                // screen updates.
                if (bOnline)
                {                                                            
                    // Get the current user
                    LorbeBex.CommonData.User theUser = new LorbeBex.CommonData.User();

                    // Read the current username (from the registry)
                    bReadStatus = theUser.ReadFromRegistry();

                    // Get the users record from the database ...
                    if (theUser.GetUserRecord() == true)
                    {
                        // We have valid credentials ...                                                
                        bWebService = (String.Compare(theUser.Advanced, LorbeBex.Common.BOOLSTR[1], true) == 0);
                       
                        // Get the number of valid e-certs ...
                        uiCount = System.Convert.ToUInt32(theUser.EcertCount);
                    }
                }

                /////////////////////////////////////////////////////////////////////////
                // Update the Software tab                                             //
                this.mSoftwareForm.PopulateScreen();

                /////////////////////////////////////////////////////////////////////////
                // Update the Data Logs tab                                            //
                if (this.mDataLogForm.SerialNumberToolStripComboBox.Items.Contains(strSerialNumber))
                {
                    // The combo text is set only when the serial is already in the list. An
                    // unknown unit leaves the current selection as it was.
                    this.mDataLogForm.SerialNumberToolStripComboBox.Text = strSerialNumber;
                }

                // Log controls change only when the unit has data logging on; otherwise they keep
                // their earlier state. The list view is disabled while it fills. The transfer
                // button is enabled only when at least one item was added.
                if (CalibrationSession.Instance.UnitHeader.CurrentConfiguration.DataLogging == LorbeBex.ConfigurationData.ConfigurationData.DataLogging.eOn)
                {
                    // Enable / disable the clear logtool strip button ...
                    this.mDataLogForm.ClearToolStripButton.Enabled = (bOnline && bWebService);

                    // Disable the log list view
                    this.mDataLogForm.CatListView.Enabled = false;

                    // Populate the logs
                    int iItemCount = this.mDataLogForm.PopulateCatListView();

                    // Update the tool strip buttons ...
                    this.mDataLogForm.CatTransferToolStripButton.Enabled = iItemCount > 0;                    

                    // Enable the log list view
                    this.mDataLogForm.CatListView.Enabled = true;

                    // Set the log file(s) button ...
                    mDataLogForm.ClearToolStripButton.Enabled = mDataLogForm.ClearLogsEnabled;
                }                

                // Redisplay the settings
                this.mConfigurationForm.PopulateScreen();                

                /////////////////////////////////////////////////////////////////////////
                // Update the Validation tab                                           //
                if (mValidationForm.CalibrationSerialNumberToolStripComboBox.Items.Contains(strSerialNumber))
                {
                    this.mValidationForm.CalibrationSerialNumberToolStripComboBox.Text = strSerialNumber;
                }              

                // Enable the tool strip buttons ...
                this.mValidationForm.FactoryCalibrationToolStripButton.Enabled = true;
                // Factory calibration needs only an identified unit. E-cert validation also needs
                // at least one valid e-cert for the signed-in user.
                this.mValidationForm.EcertValidationToolStripButton.Enabled = (uiCount != 0);
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Populating and updating identify thread screens", theException);
            }
            finally
            {
                // Close the thread (form) ...
                this.CloseProcessingForm();                
            }            
        }

        /// <summary>
        /// This method writes the settings of the connected unit to the message window
        /// </summary>
        private void ShowUnitInformation()
        {
            try
            {
                // Writes one line per setting to the message window, in this order, then a
                // divider. Values other than those listed write nothing. The exception is product
                // type, which reports an unknown product as a warning.
                var theConfiguration = CalibrationSession.Instance.UnitHeader.CurrentConfiguration;

                // Serial number ...
                string strSerialNumber = System.Text.Encoding.ASCII.GetString(theConfiguration.UnitSerialNumber).Trim(new char[] { '\0' });
                string strMessageTxt = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("eCatFormSerialNumber", "Serial number");
                SystemMessageData.SytemMessageData.Instance.Text(String.Concat(strMessageTxt, ": ", strSerialNumber), SystemMessageData.SytemMessageData.Message.Information);

                // Product type and depth units ...
                strMessageTxt = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("eCatFormProductType", "Product");
                bool bMetric = (theConfiguration.DepthUnits == LorbeBex.ConfigurationData.ConfigurationData.DepthUnits.eMetric);
                switch (theConfiguration.ProductType)
                {
                    case LorbeBex.ConfigurationData.ConfigurationData.ProductType.eModel4:
                        SystemMessageData.SytemMessageData.Instance.Text(String.Concat(strMessageTxt, bMetric ? ": Model 4 (metric)" : ": Model 4 (imperial)"), SystemMessageData.SytemMessageData.Message.Information);
                        break;
                    case LorbeBex.ConfigurationData.ConfigurationData.ProductType.eModel5:
                        SystemMessageData.SytemMessageData.Instance.Text(String.Concat(strMessageTxt, bMetric ? ": Model 5 (metric)" : ": Model 5 (imperial)"), SystemMessageData.SytemMessageData.Message.Information);
                        break;
                    case LorbeBex.ConfigurationData.ConfigurationData.ProductType.eModel7:
                        SystemMessageData.SytemMessageData.Instance.Text(String.Concat(strMessageTxt, bMetric ? ": Model 7 (metric)" : ": Model 7 (imperial)"), SystemMessageData.SytemMessageData.Message.Information);
                        break;
                    case LorbeBex.ConfigurationData.ConfigurationData.ProductType.eModel6:
                        SystemMessageData.SytemMessageData.Instance.Text(String.Concat(strMessageTxt, bMetric ? ": Model 6 (metric)" : ": Model 6 (imperial)"), SystemMessageData.SytemMessageData.Message.Information);
                        break;
                    default:
                        // This line has no "Product" prefix and is written at warning level.
                        SystemMessageData.SytemMessageData.Instance.Text(LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("eCatFormUnknownProduct", "Unknown product type"), SystemMessageData.SytemMessageData.Message.Warning);
                        break;
                }

                // Power frequency ...
                strMessageTxt = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("eCatFormPowerFrequency", "Power frequency");
                // Only 50 Hz and 60 Hz are reported; any other value writes no line.
                switch (theConfiguration.PowerFrequency)
                {
                    case LorbeBex.ConfigurationData.ConfigurationData.PowerFrequency.e50Hz:
                        SystemMessageData.SytemMessageData.Instance.Text(String.Concat(strMessageTxt, ": 50 Hz"), SystemMessageData.SytemMessageData.Message.Information);
                        break;
                    case LorbeBex.ConfigurationData.ConfigurationData.PowerFrequency.e60Hz:
                        SystemMessageData.SytemMessageData.Instance.Text(String.Concat(strMessageTxt, ": 60 Hz"), SystemMessageData.SytemMessageData.Message.Information);
                        break;
                }

                // On / off settings ...
                strMessageTxt = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("eCatFormStrikeAlert", "Strike alert");
                string strOn = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("eCatFormOn", "On");
                string strOff = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("eCatFormOff", "Off");
                switch (theConfiguration.StrikeAlert)
                {
                    case LorbeBex.ConfigurationData.ConfigurationData.StrikeAlert.eOn:
                        SystemMessageData.SytemMessageData.Instance.Text(String.Concat(strMessageTxt, ": ", strOn), SystemMessageData.SytemMessageData.Message.Information);
                        break;
                    case LorbeBex.ConfigurationData.ConfigurationData.StrikeAlert.eOff:
                        SystemMessageData.SytemMessageData.Instance.Text(String.Concat(strMessageTxt, ": ", strOff), SystemMessageData.SytemMessageData.Message.Information);
                        break;
                }

                strMessageTxt = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("eCatFormCalSafe", "CalSafe");
                switch (theConfiguration.CalSafe)
                {
                    case LorbeBex.ConfigurationData.ConfigurationData.CalSafe.eOn:
                        SystemMessageData.SytemMessageData.Instance.Text(String.Concat(strMessageTxt, ": ", strOn), SystemMessageData.SytemMessageData.Message.Information);
                        break;
                    case LorbeBex.ConfigurationData.ConfigurationData.CalSafe.eOff:
                        SystemMessageData.SytemMessageData.Instance.Text(String.Concat(strMessageTxt, ": ", strOff), SystemMessageData.SytemMessageData.Message.Information);
                        break;
                }

                strMessageTxt = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("eCatFormSwingWarning", "Swing warning");
                switch (theConfiguration.SwingWarning)
                {
                    case LorbeBex.ConfigurationData.ConfigurationData.SwingWarning.eOn:
                        SystemMessageData.SytemMessageData.Instance.Text(String.Concat(strMessageTxt, ": ", strOn), SystemMessageData.SytemMessageData.Message.Information);
                        break;
                    case LorbeBex.ConfigurationData.ConfigurationData.SwingWarning.eOff:
                        SystemMessageData.SytemMessageData.Instance.Text(String.Concat(strMessageTxt, ": ", strOff), SystemMessageData.SytemMessageData.Message.Information);
                        break;
                }

                // RTC shutdown is reported only when it is on; off writes nothing.
                strMessageTxt = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("eCatFormRtcShutdown", "RTC shutdown");
                switch (theConfiguration.RtcShutdown)
                {
                    case LorbeBex.ConfigurationData.ConfigurationData.RtcShutdown.eOn:
                        SystemMessageData.SytemMessageData.Instance.Text(String.Concat(strMessageTxt, ": ", strOn), SystemMessageData.SytemMessageData.Message.Information);
                        break;
                    case LorbeBex.ConfigurationData.ConfigurationData.RtcShutdown.eOff:
                        break;
                }

                // Software / schema version ...
                LorbeBex.ConfigurationData.ConfigurationData.Schema theSchema = new LorbeBex.ConfigurationData.ConfigurationData.Schema((ushort)CalibrationSession.Instance.Version.Major, (ushort)CalibrationSession.Instance.Version.Minor);
                // theSchema is built from the session Version cast to ushort. The warning appears
                // only when it is greater than the unit's ConfigSchema, not when they are equal.
                strMessageTxt = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("eCatFormSoftwareVersion", "Software");
                // Minor is padded to two digits: Major 3 with Minor 5 shows "3.05", and with Minor
                // 12 shows "3.12".
                string strVersion = string.Format("{0}.{1}", CalibrationSession.Instance.ConfigSchema.Major, CalibrationSession.Instance.ConfigSchema.Minor.ToString("00"));
                SystemMessageData.SytemMessageData.Instance.Text(String.Concat(strMessageTxt, ": ", strVersion), SystemMessageData.SytemMessageData.Message.Information);

                if (theSchema > CalibrationSession.Instance.ConfigSchema)
                {
                    strMessageTxt = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("eCatFormSchemaWarning", "The unit's configuration schema is older than this application");
                    SystemMessageData.SytemMessageData.Instance.Text(strMessageTxt, SystemMessageData.SytemMessageData.Message.Warning);
                }

                SystemMessageData.SytemMessageData.Instance.Divider(SystemMessageData.SytemMessageData.Message.Information);
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Populating and updating identify thread screens", theException);
            }
        }
                
        #endregion

        #region PRIVATE METHODS
        /// <summary>
        /// This method initializes the internet connection thread events
        /// </summary>
        private void InitializeConnectionThread()
        {            
            // Created once at load and reset by StartInternetConnectionThread before each run.
            try
            {
                // Initialize the internet connection thread event to false ...
                mStopInternetConnectionThread = new System.Threading.ManualResetEvent(false);

                // Initialize the internet connection thread event to false ...
                mStopInternetConnectionThreadDone = new System.Threading.ManualResetEvent(false);
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Initializing connection thread", theException);
            }
        }

        /// <summary>
        /// This method broker between instantiating the class and calling the update method
        /// </summary>
        private void InitializeIdentifyThread()
        {
            // The events, the completion delegate and the cancel form are created once here and
            // reused for every identification.
            try
            {
                // Initialize the identify thread event to false ...
                mStopIdentifyThread = new System.Threading.ManualResetEvent(false);

                // Initialize the identify thread event to false ...
                mStopIdentifyThreadDone = new System.Threading.ManualResetEvent(false);

                // Bind the 'delegate' to the 'action' ... (This does the update ...)
                mIdentifyThreadFinished = new IdentifyThreadFinished(this.IdentifyUnitThreadFinished);

                // Create the cancel thread form
                mCancelThreadForm = new CatManager.CancelThreadForm.CancelThreadForm();

                // Set the task name
                string strTaskName = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName(Cancel.CancelForm.TaskTag.eTask, "Task");
                // The task name is read once, in the language current at load, so a later language
                // change does not update it.
                this.mCancelThreadForm.SetTaskName(strTaskName);

                // Cancel asks the identify worker to stop at its next check
                this.mCancelThreadForm.SetCancelThreadEvent(delegate (object sender, EventArgs e) { mStopIdentifyThread.Set(); });
            }
            catch (Exception theException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Initializing identifying hardware thread", theException);
            }
        }
        #endregion

        #region Override
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the designer timers and the tooltip, so disposing it also stops the
            // timers.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CatForm));
            this.mMainToolStrip = new System.Windows.Forms.ToolStrip();
            this.mSignInToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.mMainToolStripStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.mUsernameToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.mToolsToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.mOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mCheckInternetConnectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mToolsMenuSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mSetDatetimeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mToolsMenuSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mLanguagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mToolsMenuSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mManualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mAboutToolBarMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mImportToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.mImportToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.mStatusStrip = new System.Windows.Forms.StatusStrip();
            this.mWebToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.mUSBToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.mSerialNumberToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.mStripToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.mMainSplitContainer = new System.Windows.Forms.SplitContainer();
            this.mCatTabControl = new System.Windows.Forms.TabControl();
            this.mImportTabPage = new System.Windows.Forms.TabPage();
            this.mDataLogTabPage = new System.Windows.Forms.TabPage();
            this.mConfigurationTabPage = new System.Windows.Forms.TabPage();
            this.mValidationTabPage = new System.Windows.Forms.TabPage();
            this.mUserAccountTabPage = new System.Windows.Forms.TabPage();
            this.mMainTimer = new System.Windows.Forms.Timer(this.components);
            this.mUSBConnectionTimer = new System.Windows.Forms.Timer(this.components);
            this.mConnectionTimer = new System.Windows.Forms.Timer(this.components);
            this.mResetStatusWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mMainToolStrip.SuspendLayout();
            this.mStatusStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mMainSplitContainer)).BeginInit();
            this.mMainSplitContainer.Panel1.SuspendLayout();
            this.mMainSplitContainer.SuspendLayout();
            this.mCatTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // mMainToolStrip
            // 
            this.mMainToolStrip.BackColor = System.Drawing.SystemColors.Control;
            this.mMainToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.mMainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mSignInToolStripButton,
            this.mMainToolStripStripSeparator,
            this.mUsernameToolStripLabel,
            this.mToolsToolStripDropDownButton,
            this.mImportToolStripSeparator,
            this.mImportToolStripButton});
            this.mMainToolStrip.Location = new System.Drawing.Point(0, 0);
            this.mMainToolStrip.Name = "mMainToolStrip";
            this.mMainToolStrip.Size = new System.Drawing.Size(1142, 25);
            this.mMainToolStrip.TabIndex = 1;
            this.mMainToolStrip.Text = "mainToolStrip";
            this.mMainToolStrip.MouseEnter += new System.EventHandler(this.MainToolStrip_MouseEnter);
            // 
            // mSignInToolStripButton
            // 
            this.mSignInToolStripButton.ForeColor = System.Drawing.Color.Black;
            this.mSignInToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("signInToolStripButton.Image")));
            this.mSignInToolStripButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.mSignInToolStripButton.Name = "mSignInToolStripButton";
            this.mSignInToolStripButton.Size = new System.Drawing.Size(63, 22);
            this.mSignInToolStripButton.Text = "Sign In";
            this.mSignInToolStripButton.ToolTipText = "Sign in to eCert Manager";
            this.mSignInToolStripButton.Click += new System.EventHandler(this.SignInToolStripButton_Click);
            // 
            // mMainToolStripStripSeparator
            // 
            this.mMainToolStripStripSeparator.Name = "mMainToolStripStripSeparator";
            this.mMainToolStripStripSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // mUsernameToolStripLabel
            // 
            this.mUsernameToolStripLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.mUsernameToolStripLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(156)))), ((int)(((byte)(53)))));
            this.mUsernameToolStripLabel.IsLink = true;
            this.mUsernameToolStripLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.mUsernameToolStripLabel.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(156)))), ((int)(((byte)(53)))));
            this.mUsernameToolStripLabel.Name = "mUsernameToolStripLabel";
            this.mUsernameToolStripLabel.Size = new System.Drawing.Size(77, 22);
            this.mUsernameToolStripLabel.Text = "No One";
            this.mUsernameToolStripLabel.Click += new System.EventHandler(this.RefreshToolStripButton_Click);
            // 
            // mToolsToolStripDropDownButton
            // 
            this.mToolsToolStripDropDownButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.mToolsToolStripDropDownButton.AutoToolTip = false;
            this.mToolsToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mToolsToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mOptionsToolStripMenuItem,
            this.mCheckInternetConnectionToolStripMenuItem,
            this.mToolsMenuSeparator4,
            this.mSetDatetimeToolStripMenuItem,
            this.mToolsMenuSeparator1,
            this.mLanguagesToolStripMenuItem,
            this.mToolsMenuSeparator2,
            this.mManualToolStripMenuItem,
            this.mAboutToolBarMenuItem});
            this.mToolsToolStripDropDownButton.Image = ((System.Drawing.Image)(Icons.Tools));
            this.mToolsToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.mToolsToolStripDropDownButton.Name = "mToolsToolStripDropDownButton";
            this.mToolsToolStripDropDownButton.Size = new System.Drawing.Size(29, 22);
            this.mToolsToolStripDropDownButton.Text = "Tools Menu";
            // 
            // mOptionsToolStripMenuItem
            // 
            this.mOptionsToolStripMenuItem.Name = "mOptionsToolStripMenuItem";
            this.mOptionsToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.mOptionsToolStripMenuItem.Text = "Options";
            this.mOptionsToolStripMenuItem.Click += new System.EventHandler(this.OnOptionsClick);
            // 
            // mCheckInternetConnectionToolStripMenuItem
            // 
            this.mCheckInternetConnectionToolStripMenuItem.Name = "mCheckInternetConnectionToolStripMenuItem";
            this.mCheckInternetConnectionToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.mCheckInternetConnectionToolStripMenuItem.Text = "Check Internet connection";
            this.mCheckInternetConnectionToolStripMenuItem.Click += new System.EventHandler(this.OnOnlineHelpToolBarMenuClick);
            // 
            // mToolsMenuSeparator4
            // 
            this.mToolsMenuSeparator4.Name = "mToolsMenuSeparator4";
            this.mToolsMenuSeparator4.Size = new System.Drawing.Size(207, 6);            
            // 
            // mSetDatetimeToolStripMenuItem
            // 
            this.mSetDatetimeToolStripMenuItem.Image = ((System.Drawing.Image)(Icons.Usb));
            this.mSetDatetimeToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mSetDatetimeToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Transparent;            
            this.mSetDatetimeToolStripMenuItem.Name = "mSetDatetimeToolStripMenuItem";
            this.mSetDatetimeToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.mSetDatetimeToolStripMenuItem.Text = "Set date and time";
            this.mSetDatetimeToolStripMenuItem.Click += new System.EventHandler(this.mSetDatetimeToolStripMenuItem_Click);
            // 
            // mToolsMenuSeparator1
            // 
            this.mToolsMenuSeparator1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.mToolsMenuSeparator1.Name = "mToolsMenuSeparator1";
            this.mToolsMenuSeparator1.Size = new System.Drawing.Size(207, 6);
            // 
            // mLanguagesToolStripMenuItem
            // 
            this.mLanguagesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mResetStatusWindowToolStripMenuItem});
            this.mLanguagesToolStripMenuItem.Name = "mLanguagesToolStripMenuItem";
            this.mLanguagesToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.mLanguagesToolStripMenuItem.Text = "Languages";
            // 
            // mToolsMenuSeparator2
            // 
            this.mToolsMenuSeparator2.Name = "mToolsMenuSeparator2";
            this.mToolsMenuSeparator2.Size = new System.Drawing.Size(207, 6);
            // 
            // mManualToolStripMenuItem
            // 
            this.mManualToolStripMenuItem.Image = ((System.Drawing.Image)(Icons.Manual));
            this.mManualToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.mManualToolStripMenuItem.Name = "mManualToolStripMenuItem";
            this.mManualToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.mManualToolStripMenuItem.Text = "Help";
            this.mManualToolStripMenuItem.ToolTipText = "Help from the Offline Help User manual";
            this.mManualToolStripMenuItem.Click += new System.EventHandler(this.CatFormOnOpenDataFolderClick);
            // 
            // mAboutToolBarMenuItem
            // 
            this.mAboutToolBarMenuItem.Name = "mAboutToolBarMenuItem";
            this.mAboutToolBarMenuItem.Size = new System.Drawing.Size(210, 22);
            this.mAboutToolBarMenuItem.Text = "About";
            this.mAboutToolBarMenuItem.Click += new System.EventHandler(this.OnAboutMenuClick);
            // 
            // mImportToolStripSeparator
            // 
            this.mImportToolStripSeparator.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.mImportToolStripSeparator.Name = "mImportToolStripSeparator";
            this.mImportToolStripSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // mImportToolStripButton
            // 
            this.mImportToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.mImportToolStripButton.BackColor = System.Drawing.SystemColors.Control;
            this.mImportToolStripButton.ForeColor = System.Drawing.Color.Black;
            this.mImportToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("importToolStripButton.Image")));
            this.mImportToolStripButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.mImportToolStripButton.Name = "mImportToolStripButton";
            this.mImportToolStripButton.Size = new System.Drawing.Size(80, 22);
            this.mImportToolStripButton.Text = "Data Import";
            this.mImportToolStripButton.Click += new System.EventHandler(this.OnImportToolStripButtonClick);
            // 
            // mStatusStrip
            // 
            this.mStatusStrip.BackColor = System.Drawing.SystemColors.Control;
            this.mStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mWebToolStripLabel,
            this.mUSBToolStripLabel,
            this.mSerialNumberToolStripStatusLabel});
            this.mStatusStrip.Location = new System.Drawing.Point(0, 714);
            this.mStatusStrip.Name = "mStatusStrip";
            this.mStatusStrip.ShowItemToolTips = true;
            this.mStatusStrip.Size = new System.Drawing.Size(1142, 28);
            this.mStatusStrip.SizingGrip = false;
            this.mStatusStrip.TabIndex = 3;
            this.mStatusStrip.Text = "statusStrip1";
            // 
            // mWebToolStripLabel
            // 
            this.mWebToolStripLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mWebToolStripLabel.ForeColor = System.Drawing.Color.Black;
            this.mWebToolStripLabel.Image = ((System.Drawing.Image)(Icons.WebConnected));
            this.mWebToolStripLabel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mWebToolStripLabel.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.mWebToolStripLabel.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.mWebToolStripLabel.Name = "mWebToolStripLabel";
            this.mWebToolStripLabel.Size = new System.Drawing.Size(37, 24);
            this.mWebToolStripLabel.Text = "Web";
            this.mWebToolStripLabel.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            // 
            // mUSBToolStripLabel
            // 
            this.mUSBToolStripLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mUSBToolStripLabel.ForeColor = System.Drawing.Color.Black;
            this.mUSBToolStripLabel.Image = ((System.Drawing.Image)(Icons.USBConnected));
            this.mUSBToolStripLabel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mUSBToolStripLabel.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.mUSBToolStripLabel.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.mUSBToolStripLabel.Name = "mUSBToolStripLabel";
            this.mUSBToolStripLabel.Size = new System.Drawing.Size(48, 24);
            this.mUSBToolStripLabel.Text = "USB";
            this.mUSBToolStripLabel.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            // 
            // mSerialNumberToolStripStatusLabel
            // 
            this.mSerialNumberToolStripStatusLabel.BackColor = System.Drawing.Color.LemonChiffon;
            this.mSerialNumberToolStripStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.mSerialNumberToolStripStatusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mSerialNumberToolStripStatusLabel.ForeColor = System.Drawing.Color.Navy;
            this.mSerialNumberToolStripStatusLabel.IsLink = true;
            this.mSerialNumberToolStripStatusLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.mSerialNumberToolStripStatusLabel.LinkColor = System.Drawing.Color.RoyalBlue;
            this.mSerialNumberToolStripStatusLabel.Name = "serialNumberToolStripStatusLabel";
            this.mSerialNumberToolStripStatusLabel.Size = new System.Drawing.Size(4, 23);
            this.mSerialNumberToolStripStatusLabel.ToolTipText = "Click to open up manager Advance configuration";
            this.mSerialNumberToolStripStatusLabel.Click += new System.EventHandler(this.SerialNumberToolStripSerialNumberButton_Click);
            // 
            // mMainSplitContainer
            // 
            this.mMainSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mMainSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.mMainSplitContainer.IsSplitterFixed = true;
            this.mMainSplitContainer.Location = new System.Drawing.Point(0, 25);
            this.mMainSplitContainer.Name = "mMainSplitContainer";
            // 
            // mMainSplitContainer.Panel1
            // 
            this.mMainSplitContainer.Panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.mMainSplitContainer.Panel1.Controls.Add(this.mCatTabControl);
            // 
            // mMainSplitContainer.Panel2
            // 
            this.mMainSplitContainer.Panel2.BackColor = System.Drawing.Color.White;
            this.mMainSplitContainer.Panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.mMainSplitContainer.Size = new System.Drawing.Size(1142, 689);
            this.mMainSplitContainer.SplitterDistance = 870;
            this.mMainSplitContainer.TabIndex = 4;
            // 
            // mCatTabControl
            // 
            this.mCatTabControl.Controls.Add(this.mImportTabPage);
            this.mCatTabControl.Controls.Add(this.mDataLogTabPage);
            this.mCatTabControl.Controls.Add(this.mConfigurationTabPage);
            this.mCatTabControl.Controls.Add(this.mValidationTabPage);
            this.mCatTabControl.Controls.Add(this.mUserAccountTabPage);
            this.mCatTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mCatTabControl.Location = new System.Drawing.Point(0, 0);
            this.mCatTabControl.Multiline = true;
            this.mCatTabControl.Name = "mCatTabControl";
            this.mCatTabControl.SelectedIndex = 0;
            this.mCatTabControl.Size = new System.Drawing.Size(870, 689);
            this.mCatTabControl.TabIndex = 0;
            this.mCatTabControl.SelectedIndexChanged += new System.EventHandler(this.CatTab_SelectedIndexChanged);
            // 
            // mImportTabPage
            // 
            this.mImportTabPage.Location = new System.Drawing.Point(4, 22);
            this.mImportTabPage.Name = "mImportTabPage";
            this.mImportTabPage.Size = new System.Drawing.Size(862, 663);
            this.mImportTabPage.TabIndex = 5;
            this.mImportTabPage.Text = "Software";
            this.mImportTabPage.UseVisualStyleBackColor = true;
            // 
            // mDataLogTabPage
            // 
            this.mDataLogTabPage.Location = new System.Drawing.Point(4, 22);
            this.mDataLogTabPage.Name = "mDataLogTabPage";
            this.mDataLogTabPage.Size = new System.Drawing.Size(862, 663);
            this.mDataLogTabPage.TabIndex = 3;
            this.mDataLogTabPage.Text = "Data Logs";
            this.mDataLogTabPage.UseVisualStyleBackColor = true;
            // 
            // mConfigurationTabPage
            // 
            this.mConfigurationTabPage.Location = new System.Drawing.Point(4, 22);
            this.mConfigurationTabPage.Name = "mConfigurationTabPage";
            this.mConfigurationTabPage.Size = new System.Drawing.Size(862, 663);
            this.mConfigurationTabPage.TabIndex = 0;
            this.mConfigurationTabPage.Text = "Configuration";
            this.mConfigurationTabPage.UseVisualStyleBackColor = true;
            // 
            // mValidationTabPage
            // 
            this.mValidationTabPage.Location = new System.Drawing.Point(4, 22);
            this.mValidationTabPage.Name = "mValidationTabPage";
            this.mValidationTabPage.Size = new System.Drawing.Size(862, 663);
            this.mValidationTabPage.TabIndex = 2;
            this.mValidationTabPage.Text = "Validation";
            this.mValidationTabPage.UseVisualStyleBackColor = true;
            // 
            // mUserAccountTabPage
            // 
            this.mUserAccountTabPage.Location = new System.Drawing.Point(4, 22);
            this.mUserAccountTabPage.Name = "mUserAccountTabPage";
            this.mUserAccountTabPage.Size = new System.Drawing.Size(862, 663);
            this.mUserAccountTabPage.TabIndex = 4;
            this.mUserAccountTabPage.Text = "User Account";
            this.mUserAccountTabPage.UseVisualStyleBackColor = true;
            // 
            // mMainTimer
            // 
            this.mMainTimer.Interval = 1000;
            this.mMainTimer.Tick += new System.EventHandler(this.MainTimer_Tick);
            // 
            // mResetStatusWindowToolStripMenuItem
            // 
            this.mResetStatusWindowToolStripMenuItem.Name = "mResetStatusWindowToolStripMenuItem";
            this.mResetStatusWindowToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.mResetStatusWindowToolStripMenuItem.Text = "Clear message window";
            // 
            // CatForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(180)))), ((int)(((byte)(194)))));
            this.ClientSize = new System.Drawing.Size(1142, 742);
            this.Controls.Add(this.mMainSplitContainer);
            this.Controls.Add(this.mStatusStrip);
            this.Controls.Add(this.mMainToolStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(900, 664);
            this.Name = "CatForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "";
            this.Text = "eCert Manager";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CatFormOnLogFolderClick);
            this.Load += new System.EventHandler(this.CatForm_Load);
            this.Shown += new System.EventHandler(this.CatForm_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.MouseEnter += new System.EventHandler(this.CatFormMouseEnter);
            this.mMainToolStrip.ResumeLayout(false);
            this.mMainToolStrip.PerformLayout();
            this.mStatusStrip.ResumeLayout(false);
            this.mStatusStrip.PerformLayout();
            this.mMainSplitContainer.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mMainSplitContainer)).EndInit();
            this.mMainSplitContainer.ResumeLayout(false);
            this.mCatTabControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion       

        /// <summary>
        /// This delegate is called when the identify thread completes
        /// </summary>
        public delegate void IdentifyThreadFinished();

        /// <summary>
        /// This delegate is called when the web service connection thread completes
        /// </summary>
        /// <param name="bSignInOut">Indicates whether the user is signed in</param>
        public delegate void WebServiceConnectionThreadFinished(bool bSignInOut);
    }
}
