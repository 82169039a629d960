/*
 * Event handlers for a configuration user control. They copy each choice made on screen into the
 * current configuration settings held by the CalibrationSession singleton, and enable or disable
 * the dependent controls to match. Configuration upgrades and GPS resets each run on a worker
 * thread while the UI thread blocks in a modal cancel dialog; the worker's finish path closes that
 * dialog. Every handler with a try block writes any exception to ExceptionLog instead of letting
 * it escape into the Windows Forms message loop, so a failed handler leaves the setting unchanged
 * and the form running.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;
using LorbeBex.Utilities;
using App;
using LorbeBex.ConfigurationData;
using CatManager.CancelThreadForm;
using CatManager.ConfigurationForm.ConfigurationUpgradeProcess;
using LorbeBex.ExceptionLog;
using CatManager.ConfigurationForm.ConfigurationFormData;
using CatManager.ConfigurationForm.GpsMessageProcess;
using CatManager.GpsMessage;

namespace CatManager
{
    namespace ConfigurationForm
    {
        public partial class ConfigurationForm : UserControl
        {
            /// <summary>
            /// Paired with StrikeAlertOffChanged; each radio of a pair has its own handler, and
            /// between them they keep the setting equal to the checked radio.
            /// </summary>
            void StrikeAlertOnChanged                                (object sender, EventArgs e)
            {
                try
                {
                    // A Changed event also fires on the radio that is losing its check, so this
                    // test lets only a selection, not a deselection, write the setting.
                    if (strikeAlertOnRadio.Checked)
                    {
                        CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.Configuration.StrikeAlert = ConfigurationData.StrikeAlert.Enabled;
                    }
                }
            	catch (Exception ex)
            	{
                    ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod(), ex);
            	}
            }
            /// <summary>
            /// Mirror of StrikeAlertOnChanged; it writes Disabled only when the Off radio becomes
            /// the checked one.
            /// </summary>
            void StrikeAlertOffChanged                               (object sender, EventArgs e)
            {
                try
                {
                    if (strikeAlertOffRadio.Checked)
                    {
                        CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.Configuration.StrikeAlert = ConfigurationData.StrikeAlert.Disabled;
                    }
                }
            	catch (Exception ex)
            	{
                    ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod(), ex);
            	}
            }
            /// <summary>
            /// Reads the selected combo item and casts its stored value straight to the DepthUnits
            /// enum, so each item's Value must hold a DepthUnits member.
            /// </summary>
            void DepthUnitsChanged                                   (object sender, EventArgs e)
            {
                try
                {
                    // If nothing is selected or the item cannot be converted, the exception is
                    // logged and DepthUnits keeps its previous value.
                    ComboBoxOptionItem comboBoxOptionItem = ComboBoxItemCaster.AsComboBoxOptionItem(comboDepthUnits.SelectedItem);
                    CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.Configuration.DepthUnits = (ConfigurationData.DepthUnits) comboBoxOptionItem.Value;
                }
            	catch (Exception ex)
            	{
                    ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod(), ex);
            	}
            }
            /// <summary>
            /// Besides storing the setting, it enables the CalSafe track bar, so the CalSafe value
            /// can be adjusted only while CalSafe is on.
            /// </summary>
            void CalSafeOnChanged                                    (object sender, EventArgs e)
            {
                try
                {
                    if (calSafeOnRadio.Checked)
                    {
                        CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.Configuration.CalSafe = ConfigurationData.CalSafe.Enabled;
                        // Enabling the track bar here, together with disabling it in
                        // CalSafeOffChanged, keeps the control's state in step with the stored
                        // setting.
                        calSafeTrackBar.Enabled = true;
                    }
                }
            	catch (Exception ex)
            	{
                    ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod(), ex);
            	}
            }
            /// <summary>
            /// Disables the track bar when CalSafe is switched off, so the value cannot be edited
            /// while it has no effect.
            /// </summary>
            void CalSafeOffChanged                                   (object sender, EventArgs e)
            {
                try
                {
                    if (calSafeOffRadio.Checked)
                    {
                        CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.Configuration.CalSafe = ConfigurationData.CalSafe.Disabled;
                        calSafeTrackBar.Enabled = false;
                    }
                }
            	catch (Exception ex)
            	{
                    ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod(), ex);
            	}
            }
            /// <summary>
            /// Radio pair for the swing warning setting, using the same checked-only pattern as the
            /// other On/Off pairs.
            /// </summary>
            void SwingWarningOnChanged                      (object sender, EventArgs e)
            {
                try
                {
                    if (swingWarningOnRadio.Checked)
                    {
                        CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.Configuration.SwingWarning = ConfigurationData.SwingWarning.Enabled;
                    }
                }
            	catch (Exception ex)
            	{
                    ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod(), ex);
            	}
            }
            /// <summary>
            /// Writes SwingWarning.Disabled only when the Off radio is the one that became checked.
            /// </summary>
            void SwingWarningOffChanged                     (object sender, EventArgs e)
            {
                try
                {
                    if (swingWarningOffRadio.Checked)
                    {
                        CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.Configuration.SwingWarning = ConfigurationData.SwingWarning.Disabled;
                    }
                }
            	catch (Exception ex)
            	{
                    ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod(), ex);
            	}
            }
            /// <summary>
            /// Radio pair for the Bluetooth setting; only the radio that became checked writes the
            /// value.
            /// </summary>
            void BluetoothOnChanged                                  (object sender, EventArgs e)
            {
                try
                {
                    if (bluetoothOnRadio.Checked)
                    {
                        CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.Configuration.Bluetooth = ConfigurationData.Bluetooth.Enabled;
                    }
                }
            	catch (Exception ex)
            	{
                    ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod(), ex);
            	}
            }
            /// <summary>
            /// Writes Bluetooth.Disabled when the Off radio is selected; unchecking it does nothing
            /// here.
            /// </summary>
            void BluetoothOffChanged                                 (object sender, EventArgs e)
            {
                try
                {
                    if (bluetoothOffRadio.Checked)
                    {
                        CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.Configuration.Bluetooth = ConfigurationData.Bluetooth.Disabled;
                    }
                }
            	catch (Exception ex)
            	{
                    ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod(), ex);
            	}
            }
            /// <summary>
            /// Turning GPS on stores the setting and enables the GPS timing controls, their labels
            /// and the diagnostic panel, because those settings only matter while GPS is enabled.
            /// </summary>
            void GpsOnChanged                                        (object sender, EventArgs e)
            {
                try
                {
                    if (gpsOnRadio.Checked)
                    {
                        CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.Configuration.GPS = ConfigurationData.GPS.Enabled;

                        // The enable list here must match the disable list in GpsOffChanged; a
                        // control added to one and not the other would be left in the wrong state
                        // after a toggle.
                        descriptionLabel.Enabled = true;
                        gpsRemainOnLabel.Enabled = true;
                        gpsLockSeekTrackBar.Enabled = true;
                        dayLabel.Enabled = true;
                        gpsEnableLabel.Enabled = true;
                        gpsRemainOnTrackBar.Enabled = true;
                        gpsRemainOnCaptionLabel.Enabled = true;
                        diagnosticPanel.Enabled = true;
                    }
                }
            	catch (Exception ex)
            	{
                    ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod(), ex);
            	}
            }
            /// <summary>
            /// Turning GPS off stores the setting and disables the GPS timing controls and the
            /// diagnostic panel, while gpsEnableLabel is set to enabled.
            /// </summary>
            void GpsOffChanged                                       (object sender, EventArgs e)
            {
                try
                {
                    if (gpsOffRadio.Checked)
                    {
                        CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.Configuration.GPS = ConfigurationData.GPS.Disabled;

                        descriptionLabel.Enabled = false;
                        gpsRemainOnLabel.Enabled = false;
                        gpsLockSeekTrackBar.Enabled = false;
                        dayLabel.Enabled = false;
                        gpsEnableLabel.Enabled = true;
                        gpsRemainOnTrackBar.Enabled = false;
                        gpsRemainOnCaptionLabel.Enabled = false;
                        diagnosticPanel.Enabled = false;
                    }
                }
            	catch (Exception ex)
            	{
                    ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod(), ex);
            	}
            }
            /// <summary>
            /// Unlike the other radio pairs, the diagnostic pair writes the session's IsReady flag,
            /// not a field of the stored configuration.
            /// </summary>
            void DiagnosticOnChanged                                 (object sender, EventArgs e)
            {
                try
                {
                    if (diagnosticOnRadio.Checked)
                    {
                        CalibrationSession.Instance.IsReady = true;
                    }
                }
            	catch (Exception ex)
            	{
                    ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod(), ex);
            	}
            }
            /// <summary>
            /// Clears CalibrationSession.IsReady when the Off radio becomes checked.
            /// </summary>
            void DiagnosticOffChanged                                (object sender, EventArgs e)
            {
                try
                {
                    if (diagnosticOffRadio.Checked)
                    {
                        CalibrationSession.Instance.IsReady = false;
                    }
                }
            	catch (Exception ex)
            	{
                    ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod(), ex);
            	}
            }
            /// <summary>
            /// The track bar value is a period in seconds. The same number is shown as minutes and
            /// seconds and stored unchanged as GPSLockSeekPeriod.
            /// </summary>
            void GpsLockSeekChanged                                  (object sender, EventArgs e)
            {
                try
                {
                    // Integer division gives whole minutes and the subtraction gives the
                    // remainder. For example, 125 gives minutes 2 and seconds 5, shown as "2:05
                    // mm:ss" because D2 pads the seconds to two digits.
                    int minutes = gpsLockSeekTrackBar.Value/60;
                    int seconds = gpsLockSeekTrackBar.Value-(minutes*60);
                    gpsLockSeekValueLabel.Text = String.Format("{0}:{1} mm:ss", minutes.ToString(), seconds.ToString("D2"));
                    // The stored value is the raw seconds count cast to uint, not the formatted
                    // text.
                    CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.Configuration.GPSLockSeekPeriod = (uint)gpsLockSeekTrackBar.Value;
                }
            	catch (Exception ex)
            	{
                    ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod(), ex);
            	}
            }
            /// <summary>
            /// Same conversion as GpsLockSeekChanged, applied to the remain-on period.
            /// </summary>
            void GpsRemainOnChanged                                  (object sender, EventArgs e)
            {
                try
                {
                    // For example, 600 gives minutes 10 and seconds 0, shown as "10:00 mm:ss".
                    // Minutes are not padded, so 59 seconds shows as "0:59 mm:ss".
                    int minutes = gpsRemainOnTrackBar.Value/60;
                    int seconds = gpsRemainOnTrackBar.Value-(minutes*60);
                    gpsRemainOnValueLabel.Text = String.Format("{0}:{1} mm:ss", minutes.ToString(), seconds.ToString("D2"));
                    CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.Configuration.GPSRemainOnPeriod = (uint)gpsRemainOnTrackBar.Value;
                }
            	catch (Exception ex)
            	{
                    ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod(), ex);
            	}
            }
            /// <summary>
            /// Radio pair for the RtcShutdown setting, using the same checked-only pattern.
            /// </summary>
            void RtcShutdownOnChanged                               (object sender, EventArgs e)
            {
                try
                {
                    if (rtcShutdownOnRadio.Checked)
                    {
                        CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.Configuration.RtcShutdown = ConfigurationData.RtcShutdown.Enabled;
                    }
                }
            	catch (Exception ex)
            	{
                    ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod(), ex);
            	}
            }
            /// <summary>
            /// Writes RtcShutdown.Disabled only when the Off radio becomes checked.
            /// </summary>
            void RtcShutdownOffChanged                              (object sender, EventArgs e)
            {
                try
                {
                    if (rtcShutdownOffRadio.Checked)
                    {
                        CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.Configuration.RtcShutdown = ConfigurationData.RtcShutdown.Disabled;
                    }
                }
            	catch (Exception ex)
            	{
                    ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod(), ex);
            	}
            }
            /// <summary>
            /// Gives this control keyboard focus when it loads; FocusControlOnEnter does the same
            /// when it is entered.
            /// </summary>
            void FocusControlOnLoad                                 (object sender, EventArgs e)
            {
                Focus();
            }
            void FocusControlOnEnter                                (object sender, EventArgs e)
            {
                Focus();
            }
            /// <summary>
            /// Ctrl+F2 opens help for the key held in the control's Tag, and Ctrl+F3 shows the Tag
            /// text in a message box. Setting Handled stops the key from being processed further.
            /// Without the Control modifier, F2 and F3 are ignored here.
            /// </summary>
            void HandleKeyDown                                      (object sender, KeyEventArgs e)
            {
                try
                {
                    if (e.Control == true)
                    {
                        if (e.KeyCode == Keys.F2)
                        {
                            // A null Tag makes ToString throw; the exception is caught and logged,
                            // and no help is shown.
                            Utilities.LaunchHelp(Tag.ToString());
                            e.Handled = true;
                        }
                        else if (e.KeyCode == Keys.F3)
                        {
                            System.Windows.Forms.DialogResult dialogresult;
                            // The dialog has only an OK button, so the returned result carries no
                            // choice and is not read.
                            dialogresult = MessageBox.Show(Tag.ToString(), "Context Help", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            e.Handled = true;
                        }
                    }
                }
            	catch (Exception ex)
            	{
                    ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod(), ex);
            	}
            }
            /// <summary>
            /// Entry point from the UI; it delegates to RunConfigurationUpgrade and logs anything
            /// that escapes it.
            /// </summary>
            void OnStartConfigurationUpgrade                              (object sender, EventArgs e)
            {
                try
                {
                    RunConfigurationUpgrade(sender, e);
                }
            	catch (Exception ex)
            	{
                    ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod(), ex);
            	}
            }
            /// <summary>
            /// Runs the configuration upgrade on a worker thread and blocks the UI thread in the
            /// modal cancel dialog until that dialog is closed. The two events and this form are
            /// handed to the worker, so they form the only link between the threads.
            /// </summary>
            void RunConfigurationUpgrade                                  (object sender, EventArgs e)
            {
                try
                {
                    bool whatever;
                    
                    // Both events are reset before the thread starts so that a signal left over
                    // from an earlier run is not seen by the new worker.
                    whatever = configurationStartEvent.Reset();
                    whatever =configurationStopEvent.Reset();

                    // Start the configuration upgrade thread here.
                    configurationThread = new Thread(new ThreadStart(RunConfigurationUpgradeThread));
                    configurationThread.Name = "memory";
                    // Start comes before ShowDialog because ShowDialog does not return until the
                    // form is closed; starting the worker afterwards would leave nothing running
                    // to close it.
                    configurationThread.Start();

                    // ShowDialog returns when OnConfigurationUpgradeFinished closes the form or
                    // the user closes it. The result is not inspected here.
                    System.Windows.Forms.DialogResult CancelFormdialogresult = configurationCancelForm.ShowDialog();
                }
                catch (System.ObjectDisposedException ex)
                {
                    ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod(), ex);
                    // The finish step may already have closed (and so disposed) the form. A fresh
                    // cancel form replaces it, shown only while the worker still runs, so there is
                    // still a dialog for the finish step to close.
                    configurationCancelForm = new CancelThreadForm.CancelThreadForm();
                    // Join(100) waits up to 100 ms. If the worker ends within that time, no dialog
                    // is shown, because nothing would be left to close it.
                    if (!configurationThread.Join(100))
                    {
                        System.Windows.Forms.DialogResult cancelformdialogresult = configurationCancelForm.ShowDialog();
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod(), ex);
                }
            }
            /// <summary>
            /// Runs on the worker thread. The upgrade process is built with the start and stop
            /// events and this form, and Run executes the whole upgrade on this thread.
            /// </summary>
            private void RunConfigurationUpgradeThread()
            {
                ConfigurationUpgradeProcess.ConfigurationUpgradeProcess ConfigurationUpgradeProcessObj = new ConfigurationUpgradeProcess.ConfigurationUpgradeProcess(configurationStartEvent, configurationStopEvent, this);
                ConfigurationUpgradeProcessObj.Run();
            }
            /// <summary>
            /// Closing the cancel form ends the ShowDialog call in RunConfigurationUpgrade. This is
            /// done first, so the dialog goes away even when the upgrade failed.
            /// </summary>
            private void OnConfigurationUpgradeFinished()
            {
                try
                {
                    configurationCancelForm.Close();
                    
                    // A false Status returns early, so the screen keeps its current contents and
                    // displayEventHandler is not raised.
                    if (ConfigurationFormData.ConfigurationFormData.Instance.Status == false)
                    {
                        return;
                    }

                    // The screen is cleared before it is refilled so that values from before the
                    // upgrade do not remain in controls that PopulateScreen leaves untouched.
                    ClearScreen();
                    PopulateScreen();

                    // displayEventHandler is invoked only when displayEventSet says a handler has
                    // been attached.
                    if (displayEventSet)
                    {
                        displayEventHandler(this, new EventArgs());
                    }
                }
            	catch (Exception ex)
            	{
                    ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod(), ex);
            	}
            }
            /// <summary>
            /// Sends a GPS reset through the same worker-thread and modal-dialog pattern as the
            /// configuration upgrade. The message type is stored in mGpsMessage before the thread
            /// starts, so it is already set when the worker, which receives this form, reads it.
            /// </summary>
            void StartGpsReset                                           (object sender, EventArgs e)
            {
                try
                {
                    mGpsMessage = GpsMessage.GpsMessage.GpsMessageType.GPS_RESET;
                    
                    bool whatever;
                    
                    // Both GPS events are reset first so that a cancel or finish signal left from
                    // an earlier message does not end the new one at once.
                    whatever = gpsMessageCancelEvent.Reset();
                    whatever =gpsMessageFinishedEvent.Reset();

                    // Start the GPS message thread here.
                    gpsMessageThread = new Thread(new ThreadStart(RunGpsMessageThread));
                    gpsMessageThread.Name = "bits";
                    // The thread is started before ShowDialog because ShowDialog blocks this
                    // thread until CloseGpsCancelForm or the user closes the dialog.
                    gpsMessageThread.Start();

                    // Running a dialog in-line with a Form object.  Works.
                    System.Windows.Forms.DialogResult ModalDialogResult = gpsCancelForm.ShowDialog();
                }
                catch (System.ObjectDisposedException ex)
                {
                    ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod(), ex);
                    // The GPS reset may already have finished and disposed the form. A new cancel
                    // form is shown only while the worker still runs, so CloseGpsCancelForm has a
                    // live dialog to close.
                    gpsCancelForm = new CancelThreadForm.CancelThreadForm();
                    // Waits up to 100 ms for the worker. A replacement dialog is shown only if the
                    // worker is still running after that.
                    if (!gpsMessageThread.Join(100))
                    {
                        System.Windows.Forms.DialogResult cancelformdialogresult = gpsCancelForm.ShowDialog();
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod(), ex);
                }
            }
            /// <summary>
            /// Runs on the GPS worker thread. The message process is given the cancel and finished
            /// events and this form, and Run performs the message exchange.
            /// </summary>
            private void RunGpsMessageThread()
            {
                GpsMessageProcess.GpsMessageProcess GpsMessageProcessObj = 
                    new GpsMessageProcess.GpsMessageProcess(gpsMessageCancelEvent, gpsMessageFinishedEvent, this);
                GpsMessageProcessObj.Run();
            }
            /// <summary>
            /// Closing the form ends the blocking ShowDialog in StartGpsReset. A failure such as
            /// the form being already disposed is logged, not thrown.
            /// </summary>
            private void CloseGpsCancelForm()
            {
                try
                {
                    gpsCancelForm.Close();
                }
            	catch (Exception ex)
            	{
                    ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod(), ex);
            	}
            }
            /// <summary>
            /// The decrease timer runs only while the mouse button is held on the decrease button;
            /// OnDecreaseButtonMouseUp stops it.
            /// </summary>
            void OnDecreaseButtonMouseDown                                (object sender, MouseEventArgs e)
            {
                try
                {
                    decreaseTimer.Start();
                }
            	catch (Exception ex)
            	{
                    ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod(), ex);
            	}
            }
            /// <summary>
            /// Stops the timer started on mouse down. Stop on a timer that is not running has no
            /// effect.
            /// </summary>
            void OnDecreaseButtonMouseUp                                  (object sender, MouseEventArgs e)
            {
                try
                {
                    decreaseTimer.Stop();
                }
            	catch (Exception ex)
            	{
                    ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod(), ex);
            	}
            }
            /// <summary>
            /// Starts the increase timer for as long as the mouse button is held on the increase
            /// button.
            /// </summary>
            void OnIncreaseButtonMouseDown                                (object sender, MouseEventArgs e)
            {
                try
                {
                    increaseTimer.Start();
                }
            	catch (Exception ex)
            	{
                    ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod(), ex);
            	}
            }
            /// <summary>
            /// Stops the increase timer when the mouse button is released.
            /// </summary>
            void OnIncreaseButtonMouseUp                                  (object sender, MouseEventArgs e)
            {
                try
                {
                    increaseTimer.Stop();
                }
            	catch (Exception ex)
            	{
                    ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod(), ex);
            	}
            }
            /// <summary>
            /// A single click raises the CalSafe value by one step.
            /// </summary>
            void OnIncreaseClick                                         (object sender, EventArgs e)
            {
                StepCalSafeValue(1);
            }
            /// <summary>
            /// A single click lowers the CalSafe value by one step.
            /// </summary>
            void OnDecreaseClick                                         (object sender, EventArgs e)
            {
                StepCalSafeValue(-1);
            }
            /// <summary>
            /// A Multiplier of exactly 1 steps up, and any other value steps down, always by a
            /// single unit. The range checks stop before TrackBar.Value would be set outside
            /// Minimum..Maximum, which would throw ArgumentOutOfRangeException.
            /// </summary>
            void StepCalSafeValue(int Multiplier)
            {
                try
                {
                    if (Multiplier == 1)
                    {
                        // At the limit, nothing changes and UpdateDateDisplay is skipped. For
                        // example, with Maximum 30 and Value 30, an increase is ignored; with
                        // Value 29, it becomes 30 and the display is refreshed.
                        if (calSafeTrackBar.Value < calSafeTrackBar.Maximum)
                        {
                            calSafeTrackBar.Value += 1;
                            UpdateDateDisplay(this, new EventArgs());
                        }
                    }
                    else
                    {
                        // Mirrors the upper bound. At Minimum, a decrease leaves the value and the
                        // display unchanged.
                        if (calSafeTrackBar.Value > calSafeTrackBar.Minimum)
                        {
                            calSafeTrackBar.Value -= 1;
                            UpdateDateDisplay(this, new EventArgs());
                        }
                    }
                }
            	catch (Exception ex)
            	{
                    ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod(), ex);
            	}
            }
        }
    }
}
