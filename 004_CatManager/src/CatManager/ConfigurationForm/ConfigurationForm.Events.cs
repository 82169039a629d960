/*
 * Event handlers for the configuration control. A track bar sets the calibration due date, and the
 * handler recolours the status labels by the days left. Text boxes accept only letters, digits,
 * space and backspace. Each action button posts the same warning block to the system message list.
 * Every handler catches its own exceptions and writes them to the exception log instead of letting
 * them reach the form.
 */
namespace CatManager.ConfigurationForm
{
    using System;
    using System.Drawing;
    using System.Management;
    using System.Timers;
    using System.Windows.Forms;
    using App;
    using LorbeBex.CatRegistry;
    using LorbeBex.CommonData;
    using LorbeBex.ExceptionLog;
    using LorbeBex.LanguageData;
    using CatManager;
    using CatManager.CatEvent;
    using CatManager.ConnectionManager;
    using CatManager.SystemMessageData;

    public partial class ConfigurationForm : UserControl
    {
        public delegate void DownloadThreadFinished();

        public delegate void GpsMessageThreadFinished();

        public delegate void UpgradeThreadFinished();

        /// <summary>
        /// Subscriptions are forwarded to the displayEventHandler field; the event is private, so
        /// outside code attaches through SetDisplayEvent.
        /// </summary>
        private event DisplayEventHandler DisplayEvent
        {
            add
            {
                displayEventHandler += value;
            }

            remove
            {
                displayEventHandler -= value;
            }
        }

        public ToolStripButton DownloadToolStripButton
        {
            get
            {
                return downloadButton;
            }

            set
            {
                downloadButton = value;
            }
        }

        public ToolStripButton GpsResetToolStripButton
        {
            get
            {
                return gpsResetButton;
            }

            set
            {
                gpsResetButton = value;
            }
        }

        /// <summary>
        /// The flag is set before the handler is added, so it stays true even if adding the handler
        /// throws and the error is only logged.
        /// </summary>
        public void SetDisplayEvent(DisplayEventHandler displayEvent)
        {
            try
            {
                displayEventSet = true;

                this.DisplayEvent += new DisplayEventHandler(displayEvent);
            }
            catch (Exception e)
            {
                ExceptionLog.Instance.Write("Set Display Event in Configuration Form.", e);
            }
        }

        public void CloseChildForms()
        {
        }

        private void UpdateDateDisplay(object sender, EventArgs e)
        {
            try
            {
                // The due date is rebuilt on each call as the despatch date plus the track bar
                // value in days. It is written back to the shared calibration session.
                CalSafeData calSafeData = CalibrationSession.Instance.CalSafe;
                calSafeData.CalSafeDate = calSafeData.DespatchDate.AddDays((double)calSafeTrackBar.Value);
                
                // Only the date parts are compared, so the time of day never changes the count; a
                // due date ten days past gives ts.Days of -10.
                TimeSpan ts = calSafeData.CalSafeDate.Date.Subtract(DateTime.Now.Date);

                // When the date is past due, the absolute count is shown, so -10 is displayed as
                // 10 beside the Expired text, all in dark red.
                if (ts.Days < 0)
                {
                    statusLabel.Text = LanguageData.Instance.GetTagFromName("Expired", "Status");
                    daysValueLabel.Text = Math.Abs(ts.Days).ToString();
                    daysValueLabel.ForeColor = Color.DarkRed;
                    statusLabel.ForeColor = Color.DarkRed;
                    dateLabel.ForeColor = Color.DarkRed;
                }
                else
                {
                    statusLabel.Text = LanguageData.Instance.GetTagFromName("Calibration Due Date", "Status");
                    daysValueLabel.Text = ts.Days.ToString();

                    // From 0 (due today) to 31 days the labels are orange-red as a warning; at 32
                    // days or more they are black.
                    if (ts.Days < 32)
                    {
                        daysValueLabel.ForeColor = Color.OrangeRed;
                        statusLabel.ForeColor = Color.OrangeRed;
                        dateLabel.ForeColor = Color.OrangeRed;
                    }
                    else
                    {
                        daysValueLabel.ForeColor = Color.Black;
                        statusLabel.ForeColor = Color.Black;
                        dateLabel.ForeColor = Color.Black;
                    }
                }

                // The registry's date format is read on every update, so a changed setting shows
                // at the next call.
                DateFormat format = CatRegistry.Instance.GetDateFormat();
                Date date = new Date(CalibrationSession.Instance.CalSafe.CalSafeDate);
                dateLabel.Text = date.ConvertDateToString(format);
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("Calibration Numeric Up Down value Changed on Connection Form ", exception);
            }
        }

        /// <summary>
        /// Setting Handled discards the keystroke, so only letters, digits, space and backspace
        /// (character 8) reach the text box. Char.IsLetterOrDigit also admits non-Latin letters and
        /// digits.
        /// </summary>
        private void OnAlphaNumericKeyPress(object sender, KeyPressEventArgs e)
        {
            if (!Char.IsLetterOrDigit(e.KeyChar))
                if (e.KeyChar != ' ')
                    if (e.KeyChar != (char)8)
                        e.Handled = true;
        }

        /// <summary>
        /// Same filter as OnAlphaNumericKeyPress, but as a separate handler, so editing one leaves
        /// the other unchanged.
        /// </summary>
        private void OnAlphaNumericKeyPressSecondary(object sender, KeyPressEventArgs e)
        {
            if (!Char.IsLetterOrDigit(e.KeyChar))
                if (e.KeyChar != ' ')
                    if (e.KeyChar != (char)8)
                        e.Handled = true;
        }

        /// <summary>
        /// This handler and the GPS reset, upgrade and warning-check handlers only post the warning
        /// block. Each logs a different error text, so a failure can be traced to its button.
        /// </summary>
        private void OnDownloadButtonClick(object sender, EventArgs e)
        {
            try
            {
                ShowWarningMessages();
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("Download Button Clicked on Configuration Form ", exception);
            }
        }

        private void OnGpsResetButtonClick(object sender, EventArgs e)
        {
            try
            {
                ShowWarningMessages();
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("Reset GPS Message Button Clicked on Configuration Form ", exception);
            }
        }

        private void OnUpgradeButtonClick(object sender, EventArgs e)
        {
            try
            {
                ShowWarningMessages();
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("Upgrade Button Clicked on Configuration Form ", exception);
            }
        }

        private void OnWarningCheckClick(object sender, EventArgs e)
        {
            try
            {
                ShowWarningMessages();
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("Reset Button Clicked on Configuration Form ", exception);
            }
        }

        /// <summary>
        /// Posts a caption line, an instruction line and a divider at warning level, in that order,
        /// as one block. Both texts are looked up in the language data by tag name and group.
        /// </summary>
        private void ShowWarningMessages()
        {
            try
            {
                string passwordCaption = string.Empty;

                passwordCaption = LanguageData.Instance.GetTagFromName("WARNING!", "mboxCaption");
                SytemMessageData.Instance.Text(passwordCaption, SytemMessageData.Message.Warning);

                passwordCaption = LanguageData.Instance.GetTagFromName("Contact Quadetra Support for instructions", "passwordMboxText");
                SytemMessageData.Instance.Text(passwordCaption, SytemMessageData.Message.Warning);

                SytemMessageData.Instance.Divider(SytemMessageData.Message.Warning);
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("Reset GPS Messages ", exception);
            }
        }
    }
}
