/*
 * Shows the logging records of the selected units and dates in a read-only grid, with the
 * reference texts entered in the panel. Loading the form, saving the data filter and entering a
 * reference all call StartReferenceProcess. That method starts a background thread running
 * ReferenceProcess, given the stop and stopped events and this form. PopulateDataGridWithReference
 * builds the rows off the UI thread, and OnReferenceThreadFinished copies them into the grid on
 * the UI thread. The reference texts and the prepared rows are shared between the two threads
 * under mLock. A request made during a run sets mPopulatePending, which starts exactly one more
 * run afterwards.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using LorbeBex.CatLoggingData;
using LorbeBex.CommonData;
using LorbeBex.ExceptionLog;
using LorbeBex.LanguageData;
using LorbeBex.SelectionData;

#endregion Using Directives

namespace CatDataCollector
{
    /// <summary>
    /// Main window: the records of the selected units and dates in a grid, the data filter dialog
    /// that chooses them, and the reference panel whose texts are shown against each record.
    /// </summary>
    public partial class CatDataForm : Form
    {
        #region Public field

        /// <summary>
        /// Signature of the callback the reference run uses to report its end.
        /// </summary>
        public delegate void ReferenceThreadFinished();

        /// <summary>
        /// Invoked on the UI thread by ReferenceProcess when its run ends.
        /// </summary>
        public ReferenceThreadFinished mReferenceThreadFinished;

        #endregion Public field

        #region Private field

        /// <summary>
        /// Guards the three reference texts and mRows, which the UI thread and the reference thread
        /// both touch.
        /// </summary>
        private readonly object mLock = new object();

        /// <summary>
        /// The latest texts from the reference panel. While they are empty, the rows show each
        /// record's own plant number and free text.
        /// </summary>
        private string mszLogReference = string.Empty;
        private string mszPlantNumber = string.Empty;
        private string mszFreeText = string.Empty;

        /// <summary>
        /// Rows prepared by PopulateDataGridWithReference on the worker thread.
        /// </summary>
        private List<object[]> mRows = new List<object[]>();

        /// <summary>
        /// Thread of the current run; StartReferenceProcess checks IsAlive to decide whether a run
        /// is going.
        /// </summary>
        private Thread mReferenceThread;
        /// <summary>
        /// Set when the form closes and reset before every run.
        /// </summary>
        private ManualResetEvent mEventStop = new ManualResetEvent(false);
        /// <summary>
        /// Reset before each run and given to ReferenceProcess; nothing in this form waits on it.
        /// </summary>
        private ManualResetEvent mEventStopped = new ManualResetEvent(false);
        /// <summary>
        /// Set when a run is requested while another is going. Any number of requests during one
        /// run lead to a single extra run.
        /// </summary>
        private bool mPopulatePending;

        #endregion Private field

        #region Constructor

        public CatDataForm()
        {
            InitializeComponent();

            mReferenceThreadFinished = new ReferenceThreadFinished(OnReferenceThreadFinished);

            // Each reference entered in the panel stores the texts and starts a new run.
            referenceControl.SetReferenceEvent(new CatDataEvent.CatDataEvent.ReferenceEventHandler(referenceControl_Reference));
        }

        #endregion Constructor

        #region Event procedure

        private void CatDataForm_Load(object sender, EventArgs e)
        {
            try
            {
                // The designer text is passed as the second argument with each key.
                Text = LanguageData.Instance.GetTagFromName("CatDataFormCaption", Text);
                toolStripButtonFilter.Text = LanguageData.Instance.GetTagFromName("CatDataFormButtonFilterText", toolStripButtonFilter.Text);

                // Shows what CatManager's view button (or the last filter) selected.
                StartReferenceProcess();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("CatDataForm_Load", ex);
            }
        }

        private void toolStripButtonFilter_Click(object sender, EventArgs e)
        {
            try
            {
                // The using block disposes the dialog once ShowDialog returns.
                using (DataFilterForm.DataFilterForm dataFilterForm = new DataFilterForm.DataFilterForm())
                {
                    // The handler starts a run, which reads the selection the dialog saved.
                    dataFilterForm.SetDisplayEvent(new CatDataEvent.CatDataEvent.DisplayEventHandler(dataFilterForm_Display));
                    dataFilterForm.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("toolStripButtonFilter_Click", ex);
            }
        }

        private void dataFilterForm_Display(object sender, EventArgs e)
        {
            StartReferenceProcess();
        }

        private void referenceControl_Reference(object sender, CatDataEvent.CatDataEvent.ReferenceEventArgs e)
        {
            lock (mLock)
            {
                // Written under the lock because the reference thread copies them when its run
                // starts. A run already going keeps its copies, and the next run picks up these
                // values.
                mszLogReference = e.mszLogReference;
                mszPlantNumber = e.mszPlantNumber;
                mszFreeText = e.mszFreeText;
            }

            StartReferenceProcess();
        }

        private void CatDataForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Signals the stop to the current run.
            mEventStop.Set();
        }

        #endregion Event procedure

        #region Reference process

        private void StartReferenceProcess()
        {
            // One run at a time; a request during a run starts another one when it finishes.
            if (mReferenceThread != null && mReferenceThread.IsAlive)
            {
                mPopulatePending = true;
                return;
            }

            mPopulatePending = false;
            // Cleared before each run so a stop set earlier does not end the new run at once.
            mEventStop.Reset();
            mEventStopped.Reset();

            ReferenceProcess.ReferenceProcess process = new ReferenceProcess.ReferenceProcess(mEventStop, mEventStopped, this);
            mReferenceThread = new Thread(new ThreadStart(process.Run));
            // A background thread, so an unfinished run does not keep the application from
            // exiting.
            mReferenceThread.IsBackground = true;
            mReferenceThread.Start();
        }

        /// <summary>
        /// Runs on the reference thread: reads the selected dates of each selected unit from the PC
        /// store and prepares one row per record, with the entered reference beside the record's
        /// own user data. The grid is filled on the UI thread when the run ends.
        /// </summary>
        public void PopulateDataGridWithReference()
        {
            string logReference, plantNumber, freeText;
            // Copied once under the lock, so every row of one run shows the same texts even if the
            // panel changes them during the run.
            lock (mLock)
            {
                logReference = mszLogReference;
                plantNumber = mszPlantNumber;
                freeText = mszFreeText;
            }

            // Used only for the displayed Date column; the selection match below uses the fixed
            // yy_M_d form instead.
            DateFormat dateFormat = LorbeBex.CatRegistry.CatRegistry.Instance.GetDateFormat();

            List<Selection> selections = new List<Selection>();
            SelectionData.Read(ref selections);

            List<object[]> rows = new List<object[]>();

            foreach (Selection selection in selections)
            {
                // Loads each unit's logging file into the shared CatData instance, whose records
                // the loop below reads.
                CatData.Instance.ReadLoggingFile(CatLoggingData.FileName(selection.SerialNumber));

                foreach (UnitLoggingData record in CatData.Instance.LoggingData.Records)
                {
                    LocatorData locator = record.LocatorData;

                    // A record is kept only if its RTC date, written in yy_M_d form, is among the
                    // selection's dates. The selection's dates must therefore be strings in that
                    // same form.
                    if (!selection.Dates.Contains(locator.DateRTC.ConvertDateToString(DateFormat.yy_M_d)))
                    {
                        continue;
                    }

                    // The order matches the nine grid columns, from serial number to free text.
                    // For example, a time of 9:05:07 shows as "09:05:07". An entered plant number
                    // "P12" replaces the record's own, while an empty one keeps it. The log
                    // reference is always the entered text, even when empty.
                    rows.Add(new object[]
                    {
                        selection.SerialNumber,
                        locator.DateRTC.ConvertDateToString(dateFormat),
                        string.Format("{0:00}:{1:00}:{2:00}", locator.TimeRTC.Hour, locator.TimeRTC.Minute, locator.TimeRTC.Second),
                        locator.Depth,
                        locator.SignalStrength,
                        record.UserData.Description,
                        logReference,
                        plantNumber.Length > 0 ? plantNumber : record.UserData.PlantNumber,
                        freeText.Length > 0 ? freeText : record.UserData.FreeText
                    });
                }
            }

            lock (mLock)
            {
                // The whole list is swapped in under the lock rather than filled in place, so the
                // UI thread never reads a list that is still being built.
                mRows = rows;
            }
        }

        private void OnReferenceThreadFinished()
        {
            try
            {
                List<object[]> rows;
                lock (mLock)
                {
                    // Only the reference is taken under the lock; the grid is filled outside it.
                    rows = mRows;
                }

                // Cleared first so this run's rows replace the last run's instead of being added
                // to them.
                dataGridView.Rows.Clear();
                foreach (object[] row in rows)
                {
                    dataGridView.Rows.Add(row);
                }

                if (mPopulatePending)
                {
                    // StartReferenceProcess starts a run only when IsAlive is false. The finished
                    // run's thread is joined so the call below starts a new run instead of just
                    // setting the flag again.
                    mReferenceThread.Join();
                    StartReferenceProcess();
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("OnReferenceThreadFinished", ex);
            }
        }

        #endregion Reference process
    }
}
