/*
 * Fills the configuration control from the CalibrationSession singleton's unit header. For each
 * optional feature, the unit's capability (CurrentConfiguration) decides whether the controls are
 * enabled, and the stored setting (CurrentConfigurationSettings.Configuration) decides which radio
 * button is checked. Plant number and free text are read either from the 0xC0DE-schema UTF-16
 * layout or from an older ASCII record, and SaveUserInformation writes them back in the UTF-16
 * layout before starting a download. The download runs on a worker thread through
 * ConfigurationDownloadProcess while the modal cancel form blocks the UI thread, and both sides
 * share downloadCancelEvent and downloadFinishedEvent, which are reset before each run. Small
 * handlers close the three cancel or progress forms, and IsAnyThreadAlive reports whether any of
 * the three worker threads is still running.
 */
using System;
using System.Windows.Forms;
using LorbeBex.ConfigurationData;
using LorbeBex.ExceptionLog;
using CatManager.ConfigurationForm.ConfigurationFormData;
using LorbeBex.CommonData;
using LorbeBex.CatRegistry;
using LorbeBex.LanguageData;
using LorbeBex.WebService;
using LorbeBex.WebServiceInterface;
using System.Globalization;
using LorbeBex.Utilities;
using ExternalConfigurationFormSupport;
using System.Threading;
using CatManager.CancelThreadForm;
using App;

namespace CatManager.ConfigurationForm
{
    /// <summary>
    /// ConfigurationForm
    /// </summary>
    public partial class ConfigurationForm : UserControl
    {
        //! method to populate the screen
        /// <summary>
        /// This method populates the Configuration Form.
        /// </summary>
        public void PopulateScreen()
        {
            // Any exception is logged and swallowed, so the screen can be left partly populated:
            // every step after the failing one is skipped, including the final enabling of the
            // download controls.
            try
            {
                // Only Pulse units enable the GPS reset button, and nothing here disables it, so
                // for other product types it keeps whatever state it already had.
                if (CalibrationSession.Instance.UnitHeader.CurrentConfiguration.ProductType == ConfigurationData.ProductType.Pulse)
                {
                    gpsResetButton.Enabled = true;
                }

                // Each feature block follows the same pattern: the capability gates the panel and
                // label, the stored setting picks the radio button, and an unavailable feature is
                // forced to Off.
                if (CalibrationSession.Instance.UnitHeader.CurrentConfiguration.StrikeAlert == ConfigurationData.StrikeAlert.Available)
                {
                    strikeAlertPanel.Enabled = true;
                    strikeAlertLabel.Enabled = true;
                    if (CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.Configuration.StrikeAlert == ConfigurationData.StrikeAlert.Available)
                    {
                        strikeAlertOnRadio.Checked = true;
                    }
                    else
                    {
                        strikeAlertOffRadio.Checked = true;
                    }
                }
                else
                {
                    strikeAlertPanel.Enabled = false;
                    strikeAlertLabel.Enabled = false;
                    strikeAlertOffRadio.Checked = true;
                }

                // Both branches select the combo item whose Value equals the stored DepthUnits
                // cast to int, so the stored value is shown even when the control is disabled; if
                // no item matches, SelectedItem is left as it was.
                if (CalibrationSession.Instance.UnitHeader.CurrentConfiguration.DepthUnits != ConfigurationData.DepthUnits.None)
                {
                    comboDepthUnits.Enabled = true;
                    baudRateLabel.Enabled = true;
                    foreach (ComboBoxOptionItem cbi in comboDepthUnits.Items)
                    {
                        if (cbi.Value == (int)CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.Configuration.DepthUnits)
                        {
                            comboDepthUnits.SelectedItem = cbi;
                            break;
                        }
                    }
                }
                else
                {
                    foreach (ComboBoxOptionItem cbi in comboDepthUnits.Items)
                    {
                        if (cbi.Value == (int)CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.Configuration.DepthUnits)
                        {
                            comboDepthUnits.SelectedItem = cbi;
                            break;
                        }
                    }
                    comboDepthUnits.Enabled = false;
                    baudRateLabel.Enabled = false;
                }

                if (CalibrationSession.Instance.UnitHeader.CurrentConfiguration.CalSafe == ConfigurationData.CalSafe.Available)
                {
                    generalPanel.Enabled = true;
                    // A CalSafe setting of Enabled checks calSafeOnRadio, and any other
                    // value checks calSafeOffRadio.
                    if (CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.Configuration.CalSafe == ConfigurationData.CalSafe.Enabled)
                    {
                        calSafeOnRadio.Checked = true;
                    }
                    else
                    {
                        calSafeOffRadio.Checked = true;
                    }
                }
                else
                {
                    generalPanel.Enabled = false;
                    calSafeOffRadio.Checked = true;
                }

                // For swing warning, the capability itself is compared with Enabled rather than
                // Available, unlike the other feature blocks.
                if (CalibrationSession.Instance.UnitHeader.CurrentConfiguration.SwingWarning == ConfigurationData.SwingWarning.Enabled)
                {
                    swingWarningPanel.Enabled = true;
                    swingWarningLabel.Enabled = true;
                    if (CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.Configuration.SwingWarning == ConfigurationData.SwingWarning.Enabled)
                    {
                        swingWarningOnRadio.Checked = true;
                    }
                    else
                    {
                        swingWarningOffRadio.Checked = true;
                    }
                }
                else
                {
                    swingWarningPanel.Enabled = false;
                    swingWarningLabel.Enabled = false;
                    swingWarningOffRadio.Checked = true;
                }

                if (CalibrationSession.Instance.UnitHeader.CurrentConfiguration.Bluetooth == ConfigurationData.Bluetooth.Available)
                {
                    bluetoothPanel.Enabled = true;
                    bluetoothLabel.Enabled = true;
                    if (CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.Configuration.Bluetooth == ConfigurationData.Bluetooth.Enabled)
                    {
                        bluetoothOnRadio.Checked = true;
                    }
                    else
                    {
                        bluetoothOffRadio.Checked = true;
                    }
                }
                else
                {
                    bluetoothPanel.Enabled = false;
                    bluetoothLabel.Enabled = false;
                    bluetoothOffRadio.Checked = true;
                }

                if (CalibrationSession.Instance.UnitHeader.CurrentConfiguration.GPS == ConfigurationData.GPS.Available)
                {
                    gpsOnOffPanel.Enabled = true;
                    minuteLabel.Enabled = true;
                    if (CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.Configuration.GPS == ConfigurationData.GPS.Enabled)
                    {
                        gpsOnRadio.Checked = true;
                    }
                    else
                    {
                        gpsOffRadio.Checked = true;
                    }

                    // TrackBar.Value throws ArgumentOutOfRangeException for a stored period
                    // outside the bar's Minimum to Maximum range, which ends population through
                    // the catch below.
                    gpsLockSeekTrackBar.Value = (int)CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.Configuration.GPSLockSeekPeriod;
                    // The handler is invoked directly so that whatever it derives from the track
                    // bar is refreshed for the loaded value.
                    GpsLockSeekChanged(this, new EventArgs());

                    gpsRemainOnTrackBar.Value = (int)CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.Configuration.GPSRemainOnPeriod;
                    GpsRemainOnChanged(this, new EventArgs());
                }
                else
                {
                    gpsOnOffPanel.Enabled = false;
                    minuteLabel.Enabled = false;
                    gpsOffRadio.Checked = true;
                }

                // This flag decides further down whether a Micro unit gets the RTC shutdown panel;
                // CX45 hardware always sets it.
                bool isOptionRollback = false;

                if (CalibrationSession.Instance.UnitHeader.CurrentConfiguration.Hardware == ConfigurationData.Hardware.CX45)
                {
                    isOptionRollback = true;
                }
                else
                {
                    string releaseGroup = string.Empty;
                    string releaseValue = string.Empty;
                    double surveyModeReleaseNumber = 0;

                    // When GetSystemRecord returns -1, surveyModeReleaseNumber stays 0, so any
                    // non-negative product configuration number makes the comparison below true.
                    if (WebServiceInterface.Instance.GetSystemRecord((byte)SystemName.SurveyModeEnableRelease, ref  releaseValue, ref  releaseGroup) != -1)
                    {
                        surveyModeReleaseNumber = Convert.ToSingle(releaseValue, CultureInfo.InvariantCulture);
                    }

                    // The localized format string combines the schema's Major and Minor into text
                    // that is parsed with the invariant culture; text that is not numeric makes
                    // Convert.ToSingle throw FormatException, which is caught below and ends
                    // population. For example, a formatted "3.2" against a release value of "3.1"
                    // gives true.
                    string productConfigurationReleaseFormat = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName((int)ScreenNames.ProductConfiguration, (int)LorbeBex.LanguageData.LanguageData.ProductConfigurationTags.ProductConfigurationFormat);
                    string productConfigurationString = string.Format(productConfigurationReleaseFormat, CalibrationSession.Instance.ConfigSchema.Major, CalibrationSession.Instance.ConfigSchema.Minor.ToString(CultureInfo.InvariantCulture));
                    double productConfigurationNumber = Convert.ToSingle(productConfigurationString, CultureInfo.InvariantCulture);
                    isOptionRollback = productConfigurationNumber >= surveyModeReleaseNumber;
                }

                // PAS and Pulse units always get the RTC shutdown panel, while Micro units get it
                // only when isOptionRollback is true; every other product type falls to the else
                // branch.
                if ((CalibrationSession.Instance.UnitHeader.CurrentConfiguration.ProductType == ConfigurationData.ProductType.Micro && isOptionRollback == true) ||
                    CalibrationSession.Instance.UnitHeader.CurrentConfiguration.ProductType == ConfigurationData.ProductType.PAS ||
                    CalibrationSession.Instance.UnitHeader.CurrentConfiguration.ProductType == ConfigurationData.ProductType.Pulse)
                {                    
                    rtcShutdownPanel.Enabled = true;

                    if (CalibrationSession.Instance.UnitHeader.CurrentConfiguration.RtcShutdown == ConfigurationData.RtcShutdown.Available)
                    {
                        captionLabelFive.Enabled = true;
                        rtcShutdownOnRadio.Enabled = true;
                        rtcShutdownOffRadio.Enabled = true;

                        if (CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.Configuration.RtcShutdown == ConfigurationData.RtcShutdown.Enabled)
                        {
                            rtcShutdownOnRadio.Checked = true;
                        }
                        else
                        {
                            rtcShutdownOffRadio.Checked = true;
                        }
                    }
                    else
                    {
                        // When the panel is shown but RTC shutdown is unavailable, the radios are
                        // disabled and forced Off, and the confirm button and save hint are
                        // revealed.
                        captionLabelFive.Enabled = false;
                        rtcShutdownOnRadio.Enabled = false;
                        rtcShutdownOffRadio.Enabled = false;
                        rtcShutdownOffRadio.Checked = true;

                        confirmButton.Show();
                        saveHintLabel.Show();
                    }
                }
                else
                {
                    rtcShutdownOffRadio.Checked = true;
                    rtcShutdownPanel.Enabled = false;
                    captionLabelFive.Enabled = false;
                }
                //Populate the plant / free text data //
                if (CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.UserInformation.Schema == 0xC0DE)
                {
                    byte[] array = Utilities.ConvertArrayU16toU8(CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.UserInformation.PlantNumber);
                    plantNumberTextBox.Text = System.Text.Encoding.Unicode.GetString(array).Trim('\0');

                    byte[] freeTextArray = Utilities.ConvertArrayU16toU8(CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.UserInformation.FreeText);
                    freeTextTextBox.Text = System.Text.Encoding.Unicode.GetString(freeTextArray).Trim('\0');
                }
                else
                {
                    // In the other layout, the current record is flattened to uint words and
                    // re-read as OldUnitUserInformation, so the same words are interpreted with
                    // ASCII byte arrays for the plant number and free text before conversion to
                    // Unicode strings.
                    uint[] data = new uint[ConfigurationData.UnitUserInformation.Length/4];
                    ConfigurationData.UnitUserInformation.ConvertToArray(CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.UserInformation, ref data);
                    LorbeBex.ConfigurationData.ConfigurationData.OldUnitUserInformation rec = new LorbeBex.ConfigurationData.ConfigurationData.OldUnitUserInformation();
                    LorbeBex.ConfigurationData.ConfigurationData.OldUnitUserInformation.ConvertToRecord(data, ref rec);
                    string ascii = System.Text.Encoding.ASCII.GetString(rec.PlantNumber).Trim('\0'); // convert from byte[] to string //
                    string unicode = LorbeBex.Utilities.Utilities.ConvertAsciiToUnicode(ascii);//convert from ASCII in config to unicode //

                    string asciiFt = System.Text.Encoding.ASCII.GetString(rec.FreeText).Trim('\0');
                    string unicodeft = LorbeBex.Utilities.Utilities.ConvertAsciiToUnicode(asciiFt);

                    // Free text longer than 70 characters needs the user's consent. Yes keeps the
                    // first 70 characters, for example cutting 85 characters down to 70. No sets
                    // Status to false and returns before the text boxes, diagnostic radios, dates
                    // and download controls are filled.
                    if (unicodeft.Length > 70)// makes sure the free text not to exceed fixed charactor limit. //
                    {
                        string message = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName((int)ValidationHelperStrings.ValidationHelperStringScreenName,
                                                                                            (int)ValidationHelperStrings.ValidationHelperStringTags.INPUT_CONTAINS_INVALID_CHARS)
                                                                                            + System.Environment.NewLine + LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName((int)ErrorForm.ErrorFormScreenNames.Error,
                                                                                                (int)ErrorForm.ErrorFormErrorTags.DATA_WILL_BE_REMOVED)
                                                                                                + System.Environment.NewLine + System.Environment.NewLine + LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName((int)ErrorForm.ErrorFormScreenNames.Error,
                                                                                                (int)ErrorForm.ErrorFormErrorTags.LOST_OF_DATA_WARNING);

                        string warningText = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName((int)ErrorForm.ErrorFormScreenNames.GeneralText, (int)ErrorForm.ErrorFormGeneralTextTags.Warning);
                        DialogResult result = MessageBox.Show(message, warningText, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                        if (result == DialogResult.Yes)
                        {
                            unicodeft = unicodeft.Remove(70);
                        }
                        else
                        {
                            ConfigurationFormData.ConfigurationFormData.Instance.Status = false;
                            return;
                        }
                    }

                    plantNumberTextBox.Text = unicode;
                    freeTextTextBox.Text = unicodeft;
                }

                // The diagnostic Off radio is checked only when the session is not cancelled and
                // SBAS can be disabled; Off is selectable solely when IsSbasDisableable is true,
                // whatever was checked.
                CalibrationSession ipsSettings = CalibrationSession.Instance;
                if (!ipsSettings.IsCancelled && ipsSettings.IsSbasDisableable)
                {
                    diagnosticOffRadio.Checked = true;
                }
                else
                {
                    diagnosticOnRadio.Checked = true;
                }
                diagnosticOffRadio.Enabled = ipsSettings.IsSbasDisableable;

                // calculation for days remaining//
                TimeSpan remainingDays = CalibrationSession.Instance.CalSafe.CalibrationValidToDate.Date - CalibrationSession.Instance.CalSafe.DespatchDate.Date;
                int totalDays = remainingDays.Days;

                // All three dates are formatted with the date format read from CatRegistry.
                LorbeBex.CommonData.DateFormat dateFormat = CatRegistry.Instance.GetDateFormat();
                LorbeBex.CommonData.Date productDateOfManufacture = new LorbeBex.CommonData.Date(CalibrationSession.Instance.CalSafe.DespatchDate );
                dateLabelOne.Text = productDateOfManufacture.ConvertDateToString(dateFormat);
                LorbeBex.CommonData.Date productValidDate = new LorbeBex.CommonData.Date(CalibrationSession.Instance.CalSafe.CalibrationValidToDate);
                dateLabelTwo.Text = productValidDate.ConvertDateToString(dateFormat);

                LorbeBex.CommonData.Date calsafeStartDate = new LorbeBex.CommonData.Date(CalibrationSession.Instance.CalSafe.CalSafeDate);
                dateLabel.Text = calsafeStartDate.ConvertDateToString(dateFormat);

                // The CalSafe track bar spans from the despatch date (0) to the valid-to date
                // (totalDays), one step per day.
                calSafeTrackBar.Minimum = 0;
                calSafeTrackBar.Maximum = totalDays;

                TimeSpan currentCalSafeDays = CalibrationSession.Instance.CalSafe.CalSafeDate.Date - CalibrationSession.Instance.CalSafe.DespatchDate.Date;
                int calSafeDays = (int)currentCalSafeDays.TotalDays;
                // The CalSafe offset is clamped so that Value stays inside the bar's range. With
                // totalDays at 365, an offset of 400 becomes 365 and an offset of -5 becomes 0.
                if (calSafeDays < 0)
                {
                    calSafeDays = 0;
                }
                if (calSafeDays > totalDays)
                {
                    calSafeDays = totalDays;
                }
                calSafeTrackBar.Value = calSafeDays;
                // Integer division gives one tick per tenth of the range: 365 gives 36, and a
                // range under 10 days gives 0.
                calSafeTrackBar.TickFrequency = totalDays / 10;

                // UpdateDateDisplay is called directly so the date shown for the track bar matches
                // the loaded position.
                UpdateDateDisplay(this, new EventArgs());

                // These panels and the download button are enabled only once everything above has
                // succeeded. An exception or a No answer to the free-text warning leaves them in
                // their previous state.
                logLayoutPanel.Enabled = true;
                downloadLayoutPanel.Enabled = true;
                errorLayoutPanel.Enabled = true;
                downloadButton.Enabled = true;


            }
            catch (Exception e)
            {
                ExceptionLog.Instance.Write("catmanager : PopulateScreen : Exception : {0}", e);
            }
        }

        /// <summary>
        /// Closes the download cancel form and logs any exception raised while closing it.
        /// </summary>
        private void OnFormClosing()
        {
            try
            {
                downloadCancelForm.Close();
                if (ConfigurationFormData.ConfigurationFormData.Instance.Status == false)
                    return;

            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("catmanager : okayButton_Click : Exception : {0}", ex);
            }
        }

        /// <summary>
        /// Each text is encoded as UTF-16 little-endian and its bytes are paired into ushorts, so
        /// "AB" gives 4 bytes and 2 ushorts. The ushorts are copied into the fixed-length arrays
        /// and the rest is zero-filled up to PlantNumberLength or FreeTextLength. Text longer than
        /// an array throws IndexOutOfRangeException, which is logged, and then no download starts.
        /// </summary>
        void SaveUserInformation(object sender, EventArgs e)
        {
            try
            {
                byte[] array = System.Text.Encoding.Unicode.GetBytes(plantNumberTextBox.Text);
                ushort[] newtext = Utilities.ConvertArrayU8toU16(array);
                for (int i = 0; i < newtext.Length; i++)
                {
                    CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.UserInformation.PlantNumber[i] = newtext[i];
                }

                for (int i = newtext.Length; i < LorbeBex.ConfigurationData.ConfigurationData.UnitUserInformation.PlantNumberLength; ++i) { CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.UserInformation.PlantNumber[i] = (ushort)(0x0); }
                byte[] freeTextArray = System.Text.Encoding.Unicode.GetBytes(freeTextTextBox.Text);
                ushort[] freeText = Utilities.ConvertArrayU8toU16(freeTextArray);

                for (int i = 0; i < freeText.Length; i++)
                {
                    CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.UserInformation.FreeText[i] = freeText[i];
                }

                for (int i = freeText.Length; i < LorbeBex.ConfigurationData.ConfigurationData.UnitUserInformation.FreeTextLength; ++i) { CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.UserInformation.FreeText[i] = (ushort)(0x0); }

                // The schema is stamped only after both arrays are written, so the next
                // PopulateScreen decodes these fields with the UTF-16 branch.
                CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.UserInformation.Schema = 0xC0DE;
                ShowDownloadDialog();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("catmanager : plantNumberRichTextBox_TextChanged : Exception : {0}", ex);
            }
        }

        private void ShowDownloadDialog()
        {
            try
            {
                // Both events are reset before the worker starts, so a signal left over from an
                // earlier run cannot immediately cancel or finish the new one.
                downloadCancelEvent.Reset();
                downloadFinishedEvent.Reset();

                //Create downloadThread to do the Transfer
                downloadThread = new Thread(RunDownloadProcess);
                downloadThread.Name = "Configuration Download Thread";
                downloadThread.Start();

                //Show form that allows user to cancel
                DialogResult status = downloadCancelForm.ShowDialog();
            }
            catch (ObjectDisposedException oDE)
            {
                // If any step above meets a disposed object, a fresh cancel form replaces the old
                // one. It is shown only while the worker thread still runs.
                ExceptionLog.Instance.Write("catmanager : spawnCancelButton : Exception : {0}", oDE);
                // When something above hit a disposed object, a new cancel form replaces the old
                // one. Join(100) waits up to 100 ms, and the dialog is shown only if the worker is
                // still running after that wait.
                downloadCancelForm = new CancelThreadForm.CancelThreadForm();
                if (downloadThread.IsAlive && !downloadThread.Join(100))
                {
                    downloadCancelForm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("catmanager : spawnCancelButton : Exception : {0}", ex);
            }
        }


        /// <summary>
        /// Runs on the worker thread. The shared cancel and finished events, together with this
        /// control, are handed to ConfigurationDownloadProcess, which is the link the UI side uses
        /// for cancellation and completion.
        /// </summary>
        private void RunDownloadProcess()
        {
            ConfigurationDownloadProcess.ConfigurationDownloadProcess pccProcess = new ConfigurationDownloadProcess.ConfigurationDownloadProcess(downloadCancelEvent, downloadFinishedEvent, this);
            pccProcess.Run();
        }


        /// <summary>
        /// Each of these three handlers closes a different form: downloadCancelForm,
        /// configurationCancelForm and gpsCancelForm.
        /// </summary>
        private void OnCloseDialogRequested(object sender, EventArgs e)
        {
            CloseConfigurationDialog();
        }

        private void OnCloseProgressRequested(object sender, EventArgs e)
        {
            CloseProgressForm();
        }

        private void OnCloseCancelRequested(object sender, EventArgs e)
        {
            CloseCancelForm();
        }

        private void CloseConfigurationDialog()
        {
            downloadCancelForm.Close();
        }

        private void CloseProgressForm()
        {
            configurationCancelForm.Close();
        }

        private void CloseCancelForm()
        {
            gpsCancelForm.Close();
        }

        /// <summary>
        /// Each thread field is checked for null before IsAlive, because a thread exists only once
        /// it has been created. The method returns true at the first thread found alive and false
        /// only when none of the three is running.
        /// </summary>
        private bool IsAnyThreadAlive()
        {
            if (downloadThread != null && downloadThread.IsAlive == true)
            {
                return true;
            }

            if (configurationThread != null && configurationThread.IsAlive == true)
            {
                return true;
            }

            if (gpsMessageThread != null && gpsMessageThread.IsAlive == true)
            {
                return true;
            }

            return false;
        }
    }
}
