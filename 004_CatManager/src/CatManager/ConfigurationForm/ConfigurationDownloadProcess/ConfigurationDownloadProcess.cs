/*
 * Pushes edited settings and calibration dates to a connected logger on a worker thread, reporting
 * each step through the shared system message list. Run drives the sequence: check that a device
 * is present, read the unit's information, rewrite the configuration through ClearConfiguration
 * and WriteConfiguration, change SBAS if its requested state differs, then write the calibration
 * dates through ProcessCalibration. Each helper returns an int status where 0 means success, and
 * any other value makes Run post warnings and stop. The configuration form's Status flag is raised
 * at the start and lowered on each abort path. The form's finished delegate runs from a finally
 * block, so it also fires after an abort or exception.
 */
using System;
using System.Linq;
using System.Threading;

namespace CatManager.ConfigurationForm.ConfigurationDownloadProcess
{
    // Configuration download data.
    public class ConfigurationDownloadProcess
    {
        // Stop event.
        private ManualResetEvent mEventStop;
        
        // Stopped event.
        private ManualResetEvent mEventStopped;

        // Configuration form.
        private ConfigurationForm mConfigurationForm;

        // Construct.
        public ConfigurationDownloadProcess(ManualResetEvent eventStop, ManualResetEvent eventStopped, ConfigurationForm form)
        {
            // Events.
            mEventStop = eventStop;
            // Both events are kept for stop signalling between this worker and its owner.
            mEventStopped = eventStopped;
            
            // Configuration form.
            mConfigurationForm = form;
        }

        // Write configuration.
        private int WriteConfiguration(LorbeBex.ConfigurationData.ConfigurationData.UnitConfiguration configuration,
                                        LorbeBex.ConfigurationData.ConfigurationData.UnitConfiguration settings,
                                        LorbeBex.ConfigurationData.ConfigurationData.UnitUserInformation userInformation)
        {
            // Status.
            int status = 0;

            // Exception.
            try
            {
                // Response.
                CatManager.ConfigurationMessage.ConfigurationMessage configurationMessage = new ConfigurationMessage.ConfigurationMessage();

                // Read CFI.
                status = configurationMessage.ReadCFI();
                if (status != 0)
                {
                    return status;
                }

                // Read sector.
                LorbeBex.ConfigurationData.ConfigurationData.UnitConfiguration configurationResponse = new LorbeBex.ConfigurationData.ConfigurationData.UnitConfiguration();
                // These response objects are filled by ReadSector through ref, and may later be
                // refilled from the factory block and written back.
                LorbeBex.ConfigurationData.ConfigurationData.UnitUserInformation userInformationResponse = new LorbeBex.ConfigurationData.ConfigurationData.UnitUserInformation();
                status = configurationMessage.ReadSector(ConfigurationMessage.ConfigurationMessage.ConfigurationBlock.UpdatedConfiguration, ref configurationResponse, ref userInformationResponse);
                
                // Check if the response config is valid.
                bool valid = configurationResponse.IsValid();
                // If the updated configuration block on the logger fails IsValid, it is first
                // repaired from the factory block. The new configuration is only written after
                // that step, so a corrupt block is replaced before it is overwritten.
                if (!valid)
                {
                    // Tags.
                    string text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("software_form_config_invalid", "Invalid configuration found on logger.");

                    // Message.
                    CatManager.SystemMessageData.SytemMessageData.Instance.Text(text, CatManager.SystemMessageData.SytemMessageData.Message.Error);

                    // Read factory configuration.
                    status = configurationMessage.ReadSector(ConfigurationMessage.ConfigurationMessage.ConfigurationBlock.FactoryConfiguration, ref configurationResponse, ref userInformationResponse);
                    // Reading the factory block reuses the same response objects, so what was read
                    // from the invalid block is replaced before the write-back below.
                    if (status != 0)
                    {
                        return status;
                    }

                    // Write to the logger.
                    status = configurationMessage.WriteSector(ConfigurationMessage.ConfigurationMessage.ConfigurationBlock.UpdatedConfiguration, configurationResponse, userInformationResponse); 
                    // This copies the factory contents into the updated configuration block. Any
                    // nonzero status ends the method before the caller's configuration is touched.
                    if (status != 0)
                    {
                        return status;
                    }
                }

                // Empty user information.
                LorbeBex.ConfigurationData.ConfigurationData.UnitUserInformation userInformationEmpty = new LorbeBex.ConfigurationData.ConfigurationData.UnitUserInformation();

                // Write configuration.
                status = configurationMessage.WriteSector(ConfigurationMessage.ConfigurationMessage.ConfigurationBlock.UpdatedConfiguration, configuration, userInformationEmpty);
                // The configuration block is written with a freshly constructed, default user
                // information object. The caller's user information goes only with the user
                // settings block written next.
                if (status != 0)
                {
                    return status;
                }
            
                // Write configuration.
                status = configurationMessage.WriteSector(ConfigurationMessage.ConfigurationMessage.ConfigurationBlock.UserSettings, settings, userInformation);
                // The user settings are written last, using the settings and user information
                // passed in. A failure here returns after the configuration block has already been
                // written.
                if (status != 0)
                {
                    return status;
                }
            }
            catch (Exception exception)
            {
                // Debug.
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("Configuration data download process exception. Exception code E00038.", exception);
                // Any exception in the sequence becomes -1, which callers treat like any other
                // nonzero failure.
                status = -1;
            }

            // Exceptions are logged and not rethrown; they return -1.
            return status;
        }

        // Clear configuration.
        private int ClearConfiguration()
        {
            // Status.
            int status = 0;

            // Exception.
            try
            {
                // Message.
                string text = String.Empty;

                // Display message.
                text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("config_form_clear", "Clearing configuration data.");
                // The data written is whatever the CommonFormData singleton currently holds as the
                // current configuration and settings. Those values must therefore be set before
                // Run reaches this step.
                CatManager.SystemMessageData.SytemMessageData.Instance.Text(text, CatManager.SystemMessageData.SytemMessageData.Message.Information);

                // Write the current configuration.
                status = WriteConfiguration(CatManager.CommonForm.CommonFormData.CommonFormData.Instance.CurrentConfiguration,
                                                CatManager.CommonForm.CommonFormData.CommonFormData.Instance.CurrentConfigurationSettings.Configuration,
                                                CatManager.CommonForm.CommonFormData.CommonFormData.Instance.CurrentConfigurationSettings.UserInformation);

                // Wait a few seconds for the unit to restart.
                Thread.Sleep(5000);
            }
            catch (Exception exception)
            {
                // Debug.
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("Configuration data download process exception. Exception code E00039.", exception);
            }

            // The five-second sleep runs whenever WriteConfiguration returns, whether its status
            // is zero or not, so every call takes at least that long. The status returned is the
            // one from WriteConfiguration.
            return status;
        }

        // Run.
        public void Run()
        {
            // Exception.
            try
            {
                // Information.
                string text = String.Empty;
                // Run expects to be on a worker thread. It blocks on device messages and the
                // five-second sleep, then marshals back to the form with Invoke.
                text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("config_form_download", "Downloading configuration");
                CatManager.SystemMessageData.SytemMessageData.Instance.Text(text, CatManager.SystemMessageData.SytemMessageData.Message.Information);

                // Set status.
                CatManager.ConfigurationForm.ConfigurationFormData.ConfigurationFormData.Instance.Status = true;

                // Status.
                int status = 0;

                // Ensure there is a logger to control.
                if (false == CatManager.CommonForm.CommonFormData.CommonFormData.Instance.DeviceValid())
                {
                    // With no valid device, Run returns without a warning of its own, but the
                    // finally block below still executes.
                    CatManager.ConfigurationForm.ConfigurationFormData.ConfigurationFormData.Instance.Status = false;
                    return;
                }

                // Read the configuration from the unit in case it has changed.
                {
                    // Debug.
                    text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("config_form_get_unit_config", "Reading unit configuration.");
                    CatManager.SystemMessageData.SytemMessageData.Instance.Text(text, CatManager.SystemMessageData.SytemMessageData.Message.Information);
    
                    // Configuration.
                    LorbeBex.ConfigurationData.ConfigurationData.UnitConfiguration unitConfiguration = new LorbeBex.ConfigurationData.ConfigurationData.UnitConfiguration();
                    // Both objects are local and are not used after the read. Only the status
                    // decides whether the download goes on.
                    LorbeBex.ConfigurationData.ConfigurationData.UnitConfigurationSettings unitSettings = new LorbeBex.ConfigurationData.ConfigurationData.UnitConfigurationSettings();

                    // Read the unit configuration.
                    status = CatManager.CommonMessage.CommonMessage.ReadUnitInformation(ref unitConfiguration, ref unitSettings);
                    // A nonzero status posts two warnings, clears the form Status and returns. No
                    // configuration has been written at this point.
                    if (status != 0)
                    {
                        text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("config_form_unable_get_status", "Failed to read unit informaton.");
                        CatManager.SystemMessageData.SytemMessageData.Instance.Text(text, CatManager.SystemMessageData.SytemMessageData.Message.Warning);
                        text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("download_abort", "Aborted configuration data download.");
                        CatManager.SystemMessageData.SytemMessageData.Instance.Text(text, CatManager.SystemMessageData.SytemMessageData.Message.Warning);
                        CatManager.ConfigurationForm.ConfigurationFormData.ConfigurationFormData.Instance.Status = false;
                        return;
                    }
                }

                // Debug.
                text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("config_form_download_reset", "Switching unit to firmware.");
                // The message tells the user the unit is being switched to firmware. The actual
                // work is the configuration rewrite and delay in ClearConfiguration.
                CatManager.SystemMessageData.SytemMessageData.Instance.Text(text, CatManager.SystemMessageData.SytemMessageData.Message.Information);

                // Clear the configuration.
                status = ClearConfiguration();
                // A failed rewrite stops the download before SBAS and calibration are attempted.
                if (status != 0)
                {
                    text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("download_clear_fail", "Failed to restart unit.");
                    CatManager.SystemMessageData.SytemMessageData.Instance.Text(text, CatManager.SystemMessageData.SytemMessageData.Message.Warning);
                    text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("download_abort", "Aborted configuration data download.");
                    CatManager.SystemMessageData.SytemMessageData.Instance.Text(text, CatManager.SystemMessageData.SytemMessageData.Message.Warning);
                    CatManager.ConfigurationForm.ConfigurationFormData.ConfigurationFormData.Instance.Status = false;
                    return;
                }

                // Configure the SBAS.
                if (CatManager.CommonForm.CommonFormData.CommonFormData.Instance.CurrentConfiguration.SBASRequestedIsOff != CatManager.CommonForm.CommonFormData.CommonFormData.Instance.NewStoredConfiguration.SBASRequestedIsOff)
                {
                    // Debug.
                    text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("config_form_download_reset_sbas", "Setting SBAS state.");
                    // This block runs only when SBASRequestedIsOff differs between the current
                    // configuration and the new stored configuration. Otherwise no GPS messages
                    // are sent.
                    CatManager.SystemMessageData.SytemMessageData.Instance.Text(text, CatManager.SystemMessageData.SytemMessageData.Message.Information);
                
                    // Data.
                    bool enabled = false;
                    string error = string.Empty;

                    // Contants.
                    int sbasOption = 0;
            
                    // Is enabled.
                    if (CatManager.CommonForm.CommonFormData.CommonFormData.Instance.CurrentConfiguration.SBASRequestedIsOff)
                    {
                        // The option is taken from the current configuration's flag. For example,
                        // if the current flag is true and the new stored one is false, the block
                        // runs with sbasOption 1.
                        sbasOption = 1;
                    }
                    else
                    {
                        sbasOption = 0;
                    }
                    
                    // Switch on GPS.
                    status = CatManager.GpsMessage.GpsMessage.On(ref enabled, ref error);

                    // Set SBAS.
                    status = CatManager.GpsMessage.GpsMessage.WriteSbas(sbasOption, ref enabled, ref error);
                    // Success of the GPS steps is judged only by the enabled flag filled in by the
                    // calls. When it is false, a warning is posted and the download still goes on
                    // to the calibration step.
                    if (false == enabled)
                    {
                        text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("software_form_download_fail_sbas_on", "GPS switch on failed.");
                        CatManager.SystemMessageData.SytemMessageData.Instance.Text(text, CatManager.SystemMessageData.SytemMessageData.Message.Warning);
                    }
                }

                // Debug.
                text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("config_form_download_write", "Writing configuration.");
                CatManager.SystemMessageData.SytemMessageData.Instance.Text(text, CatManager.SystemMessageData.SytemMessageData.Message.Information);

                // Process calibration.
                status = ProcessCalibration();
                // A calibration write failure is reported as an error, and the form Status is
                // cleared before returning.
                if (status != 0)
                {
                    text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("config_form_download_fail", "Failed to download the configuration data.");
                    CatManager.SystemMessageData.SytemMessageData.Instance.Text(text, CatManager.SystemMessageData.SytemMessageData.Message.Error);
                    text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("download_abort", "Aborted configuration data download.");
                    CatManager.SystemMessageData.SytemMessageData.Instance.Text(text, CatManager.SystemMessageData.SytemMessageData.Message.Error);
                    CatManager.ConfigurationForm.ConfigurationFormData.ConfigurationFormData.Instance.Status = false;
                    return;
                }
            }
            catch (Exception exception)
            {
                // Debug.
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("Configuration data download process exception. Exception code E00040.", exception);
            }
            finally
            {
                // Done.
                string text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("config_form_download_done", "Changes downloaded, logger configured and restarted.");
                // The finally block runs on every exit from the try, including the early returns,
                // so these lines are posted after aborts as well as after success.
                CatManager.SystemMessageData.SytemMessageData.Instance.Text(text, CatManager.SystemMessageData.SytemMessageData.Message.Information);
                CatManager.SystemMessageData.SytemMessageData.Instance.Divider(CatManager.SystemMessageData.SytemMessageData.Message.Information);

                // Thread finished.
                if (mConfigurationForm != null)
                {
                    if (mConfigurationForm.IsHandleCreated)
                    {
                        // The delegate is run only if the form exists and its window handle is
                        // created. Invoke marshals the call onto the UI thread and blocks until it
                        // finishes.
                        mConfigurationForm.Invoke(mConfigurationForm.mDownloadThreadFinished);
                    }
                }
            }
        }

        // Process calibration.
        private int ProcessCalibration()
        {
            // Status.
            int status = 0;

            // Exception.
            try
            {
                // Response.
                CatManager.EcertData.EcertData ecertData = new EcertData.EcertData();
                // A new EcertData is filled with only the four date fields set below, and is then
                // written as the ecert block.
                CatManager.EcertMessage.EcertMessage ecertMessage = new EcertMessage.EcertMessage();

                // Read CFI.
                status = ecertMessage.ReadCFI();
                // The flash query must succeed before the dates are written. A nonzero status is
                // returned unchanged.
                if (status != 0)
                {
                    return status;
                }

                // Construct reference date.
                DateTime epochReference = new DateTime(1970, 01, 01, 0, 0, 0, DateTimeKind.Utc);

                // Dispatch date.
                TimeSpan dispatchDateEpoch = CatManager.CommonForm.CommonFormData.CommonFormData.Instance.UnitEcert.DespatchDate.Date - epochReference.Date;
                // Each date is reduced to midnight with .Date and stored as whole seconds since
                // 1970-01-01. For example, 2 January 1970 gives 86400, and 1 January 1971 gives
                // 31536000.
                ecertData.DispatchDate = (uint)dispatchDateEpoch.TotalSeconds;

                // Calibration safe date.
                TimeSpan calSafeDateEpoch = CatManager.CommonForm.CommonFormData.CommonFormData.Instance.UnitEcert.CalSafeDate.Date - epochReference.Date;
                ecertData.CalSafeDate = (uint)calSafeDateEpoch.TotalSeconds;

                // Calibration valid to date.
                TimeSpan calibrationValidToDateEpoch = CatManager.CommonForm.CommonFormData.CommonFormData.Instance.UnitEcert.CalibrationValidToDate.Date - epochReference.Date;
                ecertData.CalibrationValidToDate = (uint)calibrationValidToDateEpoch.TotalSeconds;

                // Calibration expiry date.
                TimeSpan deviceExpiryDateEpoch = CatManager.CommonForm.CommonFormData.CommonFormData.Instance.UnitEcert.CalibrationExpiryDate.Date - epochReference.Date;
                ecertData.ExtendedCalExpiryDate = (uint)deviceExpiryDateEpoch.TotalSeconds;
                // The status from WriteSector is the method's result, which Run checks to decide
                // whether to abort.
                status = ecertMessage.WriteSector(EcertMessage.EcertMessage.EcertBlock.Ecert, ecertData);

            }
            catch (Exception exception)
            {
                // Exception.
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("Configuration download process exception. Error E00163.", exception);
            }

            // Return status.
            return status;
        }

        private bool EventStopped()
        {
            {
                if (mEventStop.WaitOne(0, true))
                {
                    mEventStopped.Set();
                    return (true);
                }
                return (false);
            }

        }
    }
}
