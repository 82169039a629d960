/*
 * Builds a settings panel whose controls and worker bookkeeping are set up once, in the
 * constructor. Three background tasks (download, configuration and GPS message) are prepared the
 * same way: a pair of unsignalled ManualResetEvents, a public completion delegate and a
 * CancelThreadForm with a localized task name and a cancel callback. The constructor also turns on
 * double-buffered painting, fills the depth-units combo with three localized items, applies the
 * language texts and clears the screen. Any failure during that setup is written to the exception
 * log instead of being thrown. Dispose releases the component container and then defers to the
 * base control.
 */
namespace CatManager.ConfigurationForm
{
    using System;
    using System.Data;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using App;
    using LorbeBex;
    using LorbeBex.ExceptionLog;
    using LorbeBex.LanguageData;
    using CatManager.CatEvent;

    /// <summary>
    /// User control holding the configuration settings
    /// </summary>
    public partial class ConfigurationForm : UserControl
    {
        /// <summary>
        /// Container for components such as the image list, tooltip and timers; Dispose releases it
        /// and everything registered in it in one call.
        /// </summary>
        private global::System.ComponentModel.IContainer components;
        private global::System.Windows.Forms.ToolStrip toolStrip;
        private global::System.Windows.Forms.ToolStripButton downloadButton;
        private global::System.Windows.Forms.ImageList imageList;
        private global::System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private global::System.Windows.Forms.Label generalLabel;
        private global::System.Windows.Forms.TableLayoutPanel generalPanel;
        private global::System.Windows.Forms.Label dateLabelTwo;
        private global::System.Windows.Forms.Label dateLabelOne;
        private global::System.Windows.Forms.Label footerLabel;
        private global::System.Windows.Forms.Label blankLabel;
        private global::System.Windows.Forms.ToolTip toolTip;
        private global::System.Windows.Forms.Panel calSafePanel;
        private global::System.Windows.Forms.RadioButton calSafeOffRadio;
        private global::System.Windows.Forms.RadioButton calSafeOnRadio;
        private global::System.Windows.Forms.Panel upgradePanel;
        private global::System.Windows.Forms.Label daysValueLabel;
        private global::System.Windows.Forms.Label dateLabel;
        private global::System.Windows.Forms.Label statusLabel;
        private global::System.Windows.Forms.Label gpsTitleLabel;
        private global::System.Windows.Forms.TrackBar calSafeTrackBar;
        private global::System.Windows.Forms.TableLayoutPanel downloadLayoutPanel;
        private global::System.Windows.Forms.Panel bluetoothPanel;
        private global::System.Windows.Forms.RadioButton bluetoothOffRadio;
        private global::System.Windows.Forms.RadioButton bluetoothOnRadio;
        private global::System.Windows.Forms.Panel swingWarningPanel;
        private global::System.Windows.Forms.RadioButton swingWarningOffRadio;
        private global::System.Windows.Forms.RadioButton swingWarningOnRadio;
        private global::System.Windows.Forms.Panel strikeAlertPanel;
        private global::System.Windows.Forms.RadioButton strikeAlertOffRadio;
        private global::System.Windows.Forms.RadioButton strikeAlertOnRadio;
        private global::System.Windows.Forms.Label strikeAlertLabel;
        private global::System.Windows.Forms.Label swingWarningLabel;
        private global::System.Windows.Forms.Label baudRateLabel;
        private global::System.Windows.Forms.ComboBox comboDepthUnits;
        private global::System.Windows.Forms.Label bluetoothLabel;
        private global::System.Windows.Forms.Label captionLabelFive;
        private global::System.Windows.Forms.Panel rtcShutdownPanel;
        private global::System.Windows.Forms.RadioButton rtcShutdownOffRadio;
        private global::System.Windows.Forms.RadioButton rtcShutdownOnRadio;
        private global::System.Windows.Forms.Button confirmButton;
        private global::System.Windows.Forms.Label saveHintLabel;
        private global::System.Windows.Forms.Label dayLabel;
        private global::System.Windows.Forms.Label descriptionLabel;
        private global::System.Windows.Forms.Label minuteLabel;
        private global::System.Windows.Forms.TableLayoutPanel logLayoutPanel;
        private global::System.Windows.Forms.Label logTitleLabel;
        private global::System.Windows.Forms.RichTextBox plantNumberTextBox;
        private global::System.Windows.Forms.Label logHintLabel;
        private global::System.Windows.Forms.RichTextBox freeTextTextBox;
        private global::System.Windows.Forms.TableLayoutPanel errorLayoutPanel;
        private global::System.Windows.Forms.Panel gpsOnOffPanel;
        private global::System.Windows.Forms.RadioButton gpsOffRadio;
        private global::System.Windows.Forms.RadioButton gpsOnRadio;
        private global::System.Windows.Forms.Label gpsRemainOnValueLabel;
        private global::System.Windows.Forms.TrackBar gpsRemainOnTrackBar;
        private global::System.Windows.Forms.Label gpsLockSeekValueLabel;
        private global::System.Windows.Forms.TrackBar gpsLockSeekTrackBar;
        private global::System.Windows.Forms.Label gpsEnableLabel;
        private global::System.Windows.Forms.Timer increaseTimer;
        private global::System.Windows.Forms.Timer decreaseTimer;
        private global::System.Windows.Forms.Panel statusPanel;
        private global::System.Windows.Forms.Label footnoteLabel;
        private global::System.Windows.Forms.Label hintLabel;
        private global::System.Windows.Forms.Label statusUnitLabel;
        private global::System.Windows.Forms.Panel sensorPanel;
        private global::System.Windows.Forms.Panel sensorStatusPanel;
        private global::System.Windows.Forms.Label gpsRemainOnLabel;
        private global::System.Windows.Forms.Label sensorValueLabel;
        private global::System.Windows.Forms.Panel networkPanel;
        private global::System.Windows.Forms.Panel networkStatusPanel;
        private global::System.Windows.Forms.Label networkLabel;
        private global::System.Windows.Forms.Panel vehiclePanel;
        private global::System.Windows.Forms.Panel vehicleStatusPanel;
        private global::System.Windows.Forms.Label gpsRemainOnCaptionLabel;
        private global::System.Windows.Forms.Label vehicleValueLabel;
        private global::System.Windows.Forms.Label vehicleUnitLabel;
        private global::System.Windows.Forms.Panel diagnosticPanel;
        private global::System.Windows.Forms.RadioButton diagnosticOffRadio;
        private global::System.Windows.Forms.RadioButton diagnosticOnRadio;
        private global::System.Windows.Forms.ToolStripButton gpsResetButton;
        /// <summary>
        /// Download worker state: the thread slot is not started here, while the two events begin
        /// unsignalled so a worker sees neither a cancel request nor a finished state until one is
        /// set.
        /// </summary>
        private global::System.Threading.Thread downloadThread;
        private global::System.Threading.ManualResetEvent downloadCancelEvent;
        private global::System.Threading.ManualResetEvent downloadFinishedEvent;
        /// <summary>
        /// Public so code outside this class can hold and invoke it; the constructor binds it to
        /// OnFormClosing.
        /// </summary>
        public DownloadThreadFinished mDownloadThreadFinished;
        /// <summary>
        /// Configuration worker state, with the same unsignalled start and unassigned thread slot
        /// as the download group.
        /// </summary>
        private global::System.Threading.Thread configurationThread;
        private global::System.Threading.ManualResetEvent configurationStartEvent;
        private global::System.Threading.ManualResetEvent configurationStopEvent;
        /// <summary>
        /// Bound in the constructor to OnConfigurationUpgradeFinished.
        /// </summary>
        public UpgradeThreadFinished mUpgradeThreadFinished;
        /// <summary>
        /// GPS message worker state, arranged like the other two groups.
        /// </summary>
        private global::System.Threading.Thread gpsMessageThread;
        private global::System.Threading.ManualResetEvent gpsMessageCancelEvent;
        private global::System.Threading.ManualResetEvent gpsMessageFinishedEvent;
        /// <summary>
        /// Bound in the constructor to CloseGpsCancelForm.
        /// </summary>
        public GpsMessageThreadFinished mGpsMessageThreadFinished;
        /// <summary>
        /// One cancel dialog per worker group, each wired in the constructor to its own cancel
        /// handler so closing one dialog only reaches the matching callback.
        /// </summary>
        private global::CatManager.CancelThreadForm.CancelThreadForm downloadCancelForm;
        private global::CatManager.CancelThreadForm.CancelThreadForm configurationCancelForm;
        private global::CatManager.CancelThreadForm.CancelThreadForm gpsCancelForm;
        /// <summary>
        /// The GPS message type to send; it defaults to GPS_RESET until other code changes it.
        /// </summary>
        public global::CatManager.GpsMessage.GpsMessage.GpsMessageType mGpsMessage;
        private global::System.TimeZoneInfo newTimeZone;
        private global::CatManager.CatEvent.DisplayEventHandler displayEventHandler;
        /// <summary>
        /// Starts false in the constructor, and is reset before ClearScreen runs.
        /// </summary>
        private bool displayEventSet;

        /// <summary>
        /// Constructor
        /// </summary>
        public ConfigurationForm()
        {
            // All setup runs inside one try block, so if any step throws, the steps after it are
            // skipped and their fields keep their default values; the exception is logged and
            // construction still completes.
            try
            {
                // The child controls used below, such as comboDepthUnits, are not assigned in this
                // constructor, so InitializeComponent has to run before them.
                this.InitializeComponent();
                // Both download events start unsignalled (false) and stay set once set, until
                // something resets them.
                this.downloadCancelEvent = new ManualResetEvent(false);
                this.downloadFinishedEvent = new ManualResetEvent(false);
                // The download completion delegate points at OnFormClosing.
                this.mDownloadThreadFinished = new DownloadThreadFinished(this.OnFormClosing);

                // Each CancelThreadForm gets a task name from StringTable and a
                // CancelThreadEventHandler. This group's handler is OnCloseDialogRequested.
                this.downloadCancelForm = new global::CatManager.CancelThreadForm.CancelThreadForm();
                this.downloadCancelForm.SetTaskName(
                    StringTable.GetString(7736));
                this.downloadCancelForm.SetCancelThreadEvent(
                    new CancelThreadEventHandler(this.OnCloseDialogRequested));

                // The configuration events start unsignalled in the same way as the download pair.
                this.configurationStartEvent = new ManualResetEvent(false);
                this.configurationStopEvent = new ManualResetEvent(false);
                this.mUpgradeThreadFinished = new UpgradeThreadFinished(this.OnConfigurationUpgradeFinished);

                // This dialog's cancel handler is OnCloseProgressRequested, separate from the
                // download and GPS handlers.
                this.configurationCancelForm = new global::CatManager.CancelThreadForm.CancelThreadForm();
                this.configurationCancelForm.SetTaskName(
                    StringTable.GetString(53859));
                this.configurationCancelForm.SetCancelThreadEvent(
                    new CancelThreadEventHandler(this.OnCloseProgressRequested));

                // The GPS events start unsignalled as well.
                this.gpsMessageCancelEvent = new ManualResetEvent(false);
                this.gpsMessageFinishedEvent = new ManualResetEvent(false);
                // When the GPS work finishes, this delegate calls CloseGpsCancelForm.
                this.mGpsMessageThreadFinished = new GpsMessageThreadFinished(this.CloseGpsCancelForm);

                // The GPS dialog cancels through OnCloseCancelRequested.
                this.gpsCancelForm = new global::CatManager.CancelThreadForm.CancelThreadForm();
                this.gpsCancelForm.SetTaskName(
                    StringTable.GetString(53888));
                this.gpsCancelForm.SetCancelThreadEvent(
                    new CancelThreadEventHandler(this.OnCloseCancelRequested));

                // Gives mGpsMessage its default of GPS_RESET.
                this.mGpsMessage = global::CatManager.GpsMessage.GpsMessage.GpsMessageType.GPS_RESET;

                // UserPaint, OptimizedDoubleBuffer and AllPaintingInWmPaint together make the
                // control paint itself through an off-screen buffer in WM_PAINT only, which avoids
                // the flicker of a separate background erase.
                this.SetStyle(ControlStyles.UserPaint, true);
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

                // Each unit caption is fetched from LanguageData with two StringTable keys, so the
                // combo shows text in the current language.
                string mTextFirstUnit = LanguageData.Instance.GetTagFromName(
                            StringTable.GetString(53911), 
                            StringTable.GetString(54020));
                string mTextSecondUnit = LanguageData.Instance.GetTagFromName(
                            StringTable.GetString(54029), 
                            StringTable.GetString(4830));
                string mTextThirdUnit = LanguageData.Instance.GetTagFromName(
                            StringTable.GetString(54146), 
                            StringTable.GetString(4742));
                // Items are added in order with option values 0, 1 and 2, so a selected item's
                // value matches its list position; for example, the third caption carries value 2.
                int index = this.comboDepthUnits.Items.Add(
                                new ComboBoxOptionItem(mTextFirstUnit, 0));
                index = this.comboDepthUnits.Items.Add(
                                new ComboBoxOptionItem(mTextSecondUnit, 1));
                index = this.comboDepthUnits.Items.Add(
                                new ComboBoxOptionItem(mTextThirdUnit, 2));

                // SetLanguages is called directly in the shape of an event handler, with this
                // control as sender and empty EventArgs, so its texts are applied before the
                // control is first shown.
                this.SetLanguages(this, new EventArgs());

                // The flag is reset before ClearScreen so the screen is cleared from a state with
                // no display event recorded.
                this.displayEventSet = false;
                this.ClearScreen();
            }
            catch (Exception ex)
            {
                // The message is looked up from StringTable and logged together with the
                // exception, and nothing is rethrown to the caller.
                ExceptionLog.Instance.Write(
                    StringTable.GetString(54259), ex);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed parts are released only on an explicit Dispose; during finalization
            // (disposing false) they are left alone.
            if (disposing)
            {
                // components can be null if nothing was ever registered in the container, so it is
                // checked before use.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base call always runs, for both explicit disposal and finalization.
            base.Dispose(disposing);
        }
    }
}
