/*
 * Shows the connected unit's hardware, its firmware version and the available firmware version,
 * and runs the firmware download on a separate thread. A click disables Download, resets the stop
 * and stopped events, and starts a thread that runs a new SoftwareDownloadProcess with both events
 * and this control. It then shows a modal cancel dialog. Cancelling only sets the stop event. When
 * the run ends, OnDownloadThreadFinished closes the dialog. If SoftwareFormData reports success,
 * it redraws the screen and raises the display callback; otherwise it re-enables Download.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using App;
using LorbeBex.ExceptionLog;
using LorbeBex.LanguageData;

namespace CatManager.SoftwareForm
{
    /// <summary>
    /// The Software tab: the connected unit's hardware and firmware release, the release available
    /// on disk, and the Download button that installs it.
    /// </summary>
    public partial class SoftwareForm : UserControl
    {
        /// <summary>
        /// Called on the UI thread when the download worker ends.
        /// </summary>
        public delegate void DownloadThreadFinished();

        /// <summary>
        /// Bound to OnDownloadThreadFinished by the constructor, and public so code holding this
        /// control can reach it.
        /// </summary>
        public DownloadThreadFinished mDownloadThreadFinished;

        /// <summary>
        /// Raised only after a successful download; it stays null until SetDisplayEvent is called
        /// and is checked before each use.
        /// </summary>
        private CatEvent.DisplayEventHandler mDisplayEvent;
        /// <summary>
        /// Set by OnCancelDownload and passed to each download process. It is reset before every
        /// run, so a cancel from an earlier run does not stop the next one.
        /// </summary>
        private ManualResetEvent mStopEvent = new ManualResetEvent(false);
        /// <summary>
        /// Reset before each run and handed to the download process; nothing in this control waits
        /// on it.
        /// </summary>
        private ManualResetEvent mStoppedEvent = new ManualResetEvent(false);
        private Thread mDownloadThread;
        /// <summary>
        /// The dialog of the current run, kept so the finish handler can close it.
        /// </summary>
        private CancelThreadForm.CancelThreadForm mCancelThreadForm;

        public SoftwareForm()
        {
            InitializeComponent();
            mDownloadThreadFinished = new DownloadThreadFinished(OnDownloadThreadFinished);
            // Gives the labels and the button their language texts before the control is first
            // shown.
            SetLanguages(this, EventArgs.Empty);
            ClearScreen();
        }

        public ToolStripButton DownloadToolStripButton
        {
            get { return downloadToolStripButton; }
        }

        public void SetDisplayEvent(CatEvent.DisplayEventHandler displayEvent)
        {
            mDisplayEvent = displayEvent;
        }

        public void Open()
        {
        }

        public void Close()
        {
        }

        public void DateTimeEvent(object source, CatEvent.DateTimeEventArgs e)
        {
        }

        public void ClearScreen()
        {
            hardwareValueLabel.Text = string.Empty;
            firmwareValueLabel.Text = string.Empty;
            availableValueLabel.Text = string.Empty;
        }

        /// <summary>
        /// Shows the identified unit and enables the download.
        /// </summary>
        public void PopulateScreen()
        {
            try
            {
                CalibrationSession session = CalibrationSession.Instance;
                // Without a valid device the screen is blanked and Download disabled, so the
                // session values below are only read for a valid device.
                if (!CommonForm.CommonFormData.CommonFormData.Instance.DeviceValid())
                {
                    ClearScreen();
                    downloadToolStripButton.Enabled = false;
                    return;
                }

                hardwareValueLabel.Text = session.UnitHeader.CurrentConfiguration.Hardware.ToString();
                // Minor is padded to two digits with the invariant culture; for example, Major 2
                // and Minor 5 give "2.05", and Minor 12 gives "2.12".
                firmwareValueLabel.Text = string.Format("{0}.{1}", session.ConfigSchema.Major, session.ConfigSchema.Minor.ToString("00", CultureInfo.InvariantCulture));
                availableValueLabel.Text = string.Format("{0}.{1}", session.Version.Major, session.Version.Minor.ToString("00", CultureInfo.InvariantCulture));
                // This is the only place that enables Download after a success, so a redraw with
                // an invalid device leaves it disabled.
                downloadToolStripButton.Enabled = true;
            }
            catch (Exception ex)
            {
                // On an exception, any labels already set keep their new text and the button keeps
                // its previous state.
                ExceptionLog.Instance.Write("SoftwareForm.PopulateScreen", ex);
            }
        }

        public void SetLanguages(object source, EventArgs e)
        {
            try
            {
                // Each lookup passes the English text as the second argument next to its key.
                downloadToolStripButton.Text = LanguageData.Instance.GetTagFromName("SoftwareFormDownloadButton", "Download");
                downloadToolStripButton.ToolTipText = LanguageData.Instance.GetTagFromName("SoftwareFormDownloadTip", "Download the available firmware to the unit");
                hardwareLabel.Text = LanguageData.Instance.GetTagFromName("SoftwareFormHardware", "Hardware");
                firmwareLabel.Text = LanguageData.Instance.GetTagFromName("SoftwareFormFirmware", "Unit firmware");
                availableLabel.Text = LanguageData.Instance.GetTagFromName("SoftwareFormAvailable", "Available firmware");
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SoftwareForm.SetLanguages", ex);
            }
        }

        private void OnDownloadButtonClick(object sender, EventArgs e)
        {
            try
            {
                // Disabled first so a second click cannot start another thread during this run;
                // only the finish handler or PopulateScreen enables it again.
                downloadToolStripButton.Enabled = false;
                // Both events are cleared so a stop set by an earlier cancel does not end the new
                // run at once.
                mStopEvent.Reset();
                mStoppedEvent.Reset();

                // A new dialog for each run; the finish handler closes the one stored here.
                mCancelThreadForm = new CancelThreadForm.CancelThreadForm();
                mCancelThreadForm.SetTaskName(LanguageData.Instance.GetTagFromName("SoftwareFormDownloadTask", "Software download"));
                mCancelThreadForm.SetCancelThreadEvent(new CatEvent.CancelThreadEventHandler(OnCancelDownload));

                // The thread starts before ShowDialog, which blocks until the finish handler
                // closes the dialog; that handler runs through Invoke inside the dialog's loop.
                mDownloadThread = new Thread(RunDownloadProcess);
                mDownloadThread.Name = "Software Download Thread";
                mDownloadThread.Start();

                mCancelThreadForm.ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SoftwareForm.OnDownloadButtonClick", ex);
            }
        }

        private void RunDownloadProcess()
        {
            // Each run gets a new process object with the shared events and this control.
            new SoftwareDownloadProcess.SoftwareDownloadProcess(mStopEvent, mStoppedEvent, this).Run();
        }

        private void OnCancelDownload(object sender, EventArgs e)
        {
            // Only signals the stop; closing the dialog is left to OnDownloadThreadFinished.
            mStopEvent.Set();
        }

        private void OnDownloadThreadFinished()
        {
            try
            {
                if (mCancelThreadForm != null)
                {
                    mCancelThreadForm.Close();
                }

                // A true status redraws the screen and notifies the display callback. A false
                // status only re-enables Download so the user can try again.
                if (SoftwareFormData.SoftwareFormData.Instance.Status)
                {
                    ClearScreen();
                    PopulateScreen();
                    if (mDisplayEvent != null)
                    {
                        // Passes this control as the sender.
                        mDisplayEvent(this, EventArgs.Empty);
                    }
                }
                else
                {
                    downloadToolStripButton.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SoftwareForm.OnDownloadThreadFinished", ex);
            }
        }
    }
}
