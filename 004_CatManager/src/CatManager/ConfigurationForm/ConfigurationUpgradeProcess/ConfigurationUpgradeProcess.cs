/*
 * Upgrades the connected unit's firmware and configuration in one pass, reporting each step
 * through the system message log and recording the overall outcome in the shared
 * ConfigurationFormData status flag. Run first looks for a firmware file whose product matches the
 * unit's hardware and flashes it. It then reads back the firmware version into the session schema
 * and registers the unit through the web service, which rewrites the session configuration in
 * memory. That configuration is then written to the unit, the SBAS setting is applied, and the
 * unit's configuration and SBAS state are read back into the shared CalibrationSession. The owning
 * form is told the thread has finished through Invoke, and stop requests are checked through a
 * pair of events supplied by the caller.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.IO;

using LorbeBex.LanguageData;
using LorbeBex.ExceptionLog;
using LorbeBex.ConfigurationData;
using LorbeBex.CatRegistry;
using LorbeBex.WebServiceInterface;

using CatManager.ConfigurationForm.ConfigurationFormData;
using CatManager.SystemMessageData;
using CatManager.CommonMessage;
using CatManager.GpsMessage;
using CatManager.ConfigurationMessage;
using CatManager.FirmwareMessage;

using App;

namespace CatManager.ConfigurationForm.ConfigurationUpgradeProcess
{
    /// <summary>
    /// Configuration Upgrade Process.
    /// </summary>
	public class ConfigurationUpgradeProcess
	{
		/// <summary>
		/// Owned by the caller: this class only polls mEventStop and sets mEventStopped, in
		/// ShouldStop, and never resets or disposes either event.
		/// </summary>
		private ManualResetEvent mEventStop;
		private ManualResetEvent mEventStopped;
		/// <summary>
		/// Used from this thread only through Invoke, so its handle must exist when the finished
		/// callback or the registration failure path runs.
		/// </summary>
		private ConfigurationForm mForm;

        /// <summary>
        /// Configuration upgrade process constructor.
        /// </summary>
        /// <param name="eventStop">event stop</param>
        /// <param name="eventStopped">event stopped</param>
        /// <param name="form">access configuration form object</param>
		public ConfigurationUpgradeProcess(ManualResetEvent eventStop, ManualResetEvent eventStopped, ConfigurationForm form)
		{
			mEventStop = eventStop;
			mEventStopped = eventStopped;
			mForm = form;
		}

        /// <summary>
        /// Run.
        /// </summary>
		public void Run()
		{
			// Every exit path, including each early return and any exception, passes through the
			// finally block. That block always reports completion and signals the form, so callers
			// must read the Status flag to tell success from failure.
			try
			{
				string lMessage = string.Empty;

				lMessage = LanguageData.Instance.GetTagFromName("Starting Upgrade...", "ConfigurationForm_Status_StartingUpgrade");
				SytemMessageData.Instance.Text(lMessage, SytemMessageData.Message.Information);

				// Status stays true only if every step up to the final read-back succeeds; each
				// early failure path, and an exception, sets it back to false.
				ConfigurationFormData.ConfigurationFormData.Instance.Status = true;

				// Determine firmware files to apply
				int lRetry = 0;

				// The session singleton is the shared state for the whole run: the switch below
				// and ReadFirmwareVersion, VerifyRegistration and WriteNewConfiguration all read
				// or change its UnitHeader.CurrentConfiguration.
				CalibrationSession lForm = CalibrationSession.Instance;

                // No message is logged on this path; the run stops before any unit communication
                // and only the finally block's completion message appears.
                if (!lForm.ValidateUnitSerial())
				{
					ConfigurationFormData.ConfigurationFormData.Instance.Status = false;
					return;
				}

				// The enum name is the product key matched against each firmware file's Product
				// field, so Hardware.LoggerPlus searches for "LoggerPlus".
				string lProductString = lForm.UnitHeader.CurrentConfiguration.Hardware.ToString();

				// Hardware values other than the two cases below skip firmware search and flashing
				// and continue straight to the version read.
				switch (lForm.UnitHeader.CurrentConfiguration.Hardware)
				{
					case ConfigurationData.Hardware.Logger:
						{
							C6747FirmwareVersion lFirmwareVersion = new C6747FirmwareVersion();

							if (!FindFirmwareVersion(lProductString, ref lFirmwareVersion))
							{
								lMessage = LanguageData.Instance.GetTagFromName("Failed to obtain firmware files. Cancelling Upgrade!", "ConfigurationForm_Status_FailedToObtainFirmwareFiles");
								SytemMessageData.Instance.Text(lMessage, SytemMessageData.Message.Warning);

								lMessage = LanguageData.Instance.GetTagFromName("Reverting to previous configuration...", "ConfigurationForm_Status_RevertingToPreviousConfiguration");
								SytemMessageData.Instance.Text(lMessage, SytemMessageData.Message.Warning);

								ConfigurationFormData.ConfigurationFormData.Instance.Status = false;
								return;
							}

							lMessage = LanguageData.Instance.GetTagFromName("Upgrading unit...", "ConfigurationForm_Status_UpgradingUnit");
							SytemMessageData.Instance.Text(lMessage, SytemMessageData.Message.Information);

							// A non-zero result, including the -1 returned when the update throws,
							// counts as failure.
							lRetry = UpdateFirmware(lProductString, lFirmwareVersion);

							if (lRetry != 0)
							{
								lMessage = LanguageData.Instance.GetTagFromName("Failed to upgrade unit. Cancelling upgrade!", "ConfigurationForm_Status_FailedToUpgradeUnit");
								SytemMessageData.Instance.Text(lMessage, SytemMessageData.Message.Warning);

								lMessage = LanguageData.Instance.GetTagFromName("Reverting to previous configuration...", "ConfigurationForm_Status_RevertingToPreviousConfiguration");
								SytemMessageData.Instance.Text(lMessage, SytemMessageData.Message.Warning);

								ConfigurationFormData.ConfigurationFormData.Instance.Status = false;
								return;
							}
						}
						break;
					
					case ConfigurationData.Hardware.LoggerPlus:
						{
							C6748FirmwareVersion lFirmwareVersion = new C6748FirmwareVersion();

							if (!FindFirmwareVersion(lProductString, ref lFirmwareVersion))
							{
								lMessage = LanguageData.Instance.GetTagFromName("Failed to obtain firmware files. Cancelling Upgrade!", "ConfigurationForm_Status_FailedToObtainFirmwareFiles");
								SytemMessageData.Instance.Text(lMessage, SytemMessageData.Message.Warning);

								lMessage = LanguageData.Instance.GetTagFromName("Reverting to previous configuration...", "ConfigurationForm_Status_RevertingToPreviousConfiguration");
								SytemMessageData.Instance.Text(lMessage, SytemMessageData.Message.Warning);

								ConfigurationFormData.ConfigurationFormData.Instance.Status = false;

								return;
							}

							lMessage = LanguageData.Instance.GetTagFromName("Upgrading unit...", "ConfigurationForm_Status_UpgradingUnit");
							SytemMessageData.Instance.Text(lMessage, SytemMessageData.Message.Information);

							// Set by the update itself so the failure message can tell a comm
							// module fault apart from a general upgrade failure.
							bool lbUpdatingComm = false;
							lRetry = UpdateFirmware(lProductString, lFirmwareVersion, ref lbUpdatingComm);

							if (lRetry != 0)
							{
								if (lbUpdatingComm)
								{
									lMessage = LanguageData.Instance.GetTagFromName("System anomaly while upgrading comm module", "CommonMessageData_Commit_CommunicationModuleSystemAnomaly");
									SytemMessageData.Instance.Text(lMessage, SytemMessageData.Message.Warning);
								}
								else
								{
									lMessage = LanguageData.Instance.GetTagFromName("Failed to upgrade unit. Cancelling upgrade!", "ConfigurationForm_Status_FailedToUpgradeUnit");
									SytemMessageData.Instance.Text(lMessage, SytemMessageData.Message.Warning);
								}

								lMessage = LanguageData.Instance.GetTagFromName("Reverting to previous configuration...", "ConfigurationForm_Status_RevertingToPreviousConfiguration");
								SytemMessageData.Instance.Text(lMessage, SytemMessageData.Message.Warning);

								ConfigurationFormData.ConfigurationFormData.Instance.Status = false;

								return;
							}
						}
						break;
				}

				// Read firmware version
				lRetry = ReadFirmwareVersion();

				lMessage = LanguageData.Instance.GetTagFromName("Reading unit configuration...", "ConfigurationForm_Status_ReadingUnitConfiguration");
				SytemMessageData.Instance.Text(lMessage, SytemMessageData.Message.Information);

				// This read checks that the unit still answers after the firmware step; the values
				// land in locals that are not used again.
				ConfigurationData.UnitConfiguration lNewConfiguration = new ConfigurationData.UnitConfiguration();
				ConfigurationData.UnitConfigurationSettings lNewConfigurationSettings = new ConfigurationData.UnitConfigurationSettings();

				lRetry = CommonMessage.CommonMessage.ReadUnitInformation(ref lNewConfiguration, ref lNewConfigurationSettings);

				if (lRetry != 0)
				{
					lMessage = LanguageData.Instance.GetTagFromName("Failed to read unit configuration", "CommonMessage_Read_Failed");
					SytemMessageData.Instance.Text(lMessage, SytemMessageData.Message.Warning);

					lMessage = LanguageData.Instance.GetTagFromName("Reverting to previous configuration...", "ConfigurationForm_Status_RevertingToPreviousConfiguration");
					SytemMessageData.Instance.Text(lMessage, SytemMessageData.Message.Warning);

					ConfigurationFormData.ConfigurationFormData.Instance.Status = false;
					return;
				}

				// Register unit in database
				lMessage = LanguageData.Instance.GetTagFromName("Registering unit in database...", "ConfigurationForm_Status_RegisteringUnitInDatabase");
				SytemMessageData.Instance.Text(lMessage, SytemMessageData.Message.Information);

				// VerifyRegistration changes the session configuration in memory; the write below
				// takes these values to the unit.
				string lProductTypeString = ConfigurationData.ToProductTypeString(lForm.UnitHeader.CurrentConfiguration.ProductType);
				// The boolean result is not checked, so a registration that is skipped or fails
				// still lets the write below go ahead with whatever values the session then holds.
				VerifyRegistration(lProductTypeString, lForm.UnitHeader.CurrentConfiguration.ConfigurationID);

				// Write configuration to unit
				lMessage = LanguageData.Instance.GetTagFromName("Writing Oem String to unit...", "ConfigurationForm_Status_WritingOemStringToUnit");
				SytemMessageData.Instance.Text(lMessage, SytemMessageData.Message.Information);

				// Writes whatever the session configuration holds after VerifyRegistration, except
				// that WriteNewConfiguration forces RtcShutdown to Disabled just before the write.
				lRetry = WriteNewConfiguration();

				if (lRetry != 0)
				{
				    lMessage = LanguageData.Instance.GetTagFromName("Failed to write Oem String to unit", "ConfigurationForm_Status_FailedToWriteOemStringToUnit");
				    SytemMessageData.Instance.Text(lMessage, SytemMessageData.Message.Warning);

				    lMessage = LanguageData.Instance.GetTagFromName("Reverting to previous configuration...", "ConfigurationForm_Status_RevertingToPreviousConfiguration");
				    SytemMessageData.Instance.Text(lMessage, SytemMessageData.Message.Warning);
				    ConfigurationFormData.ConfigurationFormData.Instance.Status = false;
				    return;
				}

				// Turn off SBAS
				if ((lForm.IsReady != lForm.IsCancelled))
				{
					lMessage = LanguageData.Instance.GetTagFromName("Turning Sbas off...", "ConfigurationForm_Status_TurningSbasOff");
					SytemMessageData.Instance.Text(lMessage, SytemMessageData.Message.Information);

					bool lbError = false;
					string lMsg = string.Empty;

					byte lbState = 0;
					if (lForm.IsReady == true)
					{
						lbState = 1;
					}

					// The GPS is switched on before the SBAS write; both calls report through
					// lbError and lMsg, and the second call overwrites whatever the first left in
					// them.
					int lResult = GpsMessage.GpsMessage.On(ref lbError, ref lMsg);
					lResult = GpsMessage.GpsMessage.WriteSbas(lbState, ref lbError, ref lMsg);
				
					if (lbError == false)
					{
						lMessage = LanguageData.Instance.GetTagFromName("Failed to turn off Sbas.", "ConfigurationForm_Status_FailedToTurnSbasOff");
						SytemMessageData.Instance.Text(lMessage, SytemMessageData.Message.Warning);
					}
				}

				// checking if thread should stop
				if (ShouldStop())
				{
					return;
				}

				// Saving Unit Configuration
				lMessage = LanguageData.Instance.GetTagFromName("Reading unit configuration...", "ConfigurationForm_Status_ReadingUnitConfiguration");
				SytemMessageData.Instance.Text(lMessage, SytemMessageData.Message.Information);

				ConfigurationData.UnitConfiguration lUpdatedConfiguration = new ConfigurationData.UnitConfiguration();
				ConfigurationData.UnitConfigurationSettings lUpdatedConfigurationSettings = new ConfigurationData.UnitConfigurationSettings();

				lRetry = CommonMessage.CommonMessage.ReadUnitInformation(ref lUpdatedConfiguration, ref lUpdatedConfigurationSettings);

				if (lRetry != 0)
				{
					lMessage = LanguageData.Instance.GetTagFromName("Failed to read unit configuration", "CommonMessage_Read_Failed");
					SytemMessageData.Instance.Text(lMessage, SytemMessageData.Message.Warning);

					lMessage = LanguageData.Instance.GetTagFromName("Reverting to previous configuration...", "ConfigurationForm_Status_RevertingToPreviousConfiguration");
					SytemMessageData.Instance.Text(lMessage, SytemMessageData.Message.Warning);

					ConfigurationFormData.ConfigurationFormData.Instance.Status = false;
					return;
				}

				// The session takes the read only once it succeeded.
				lForm.UnitHeader.CurrentConfiguration = lUpdatedConfiguration;
				lForm.UnitHeader.CurrentConfigurationSettings = lUpdatedConfigurationSettings;

				// Reading Sbas Setting
				uint lSbas = 0;
				// The raw SBAS and DGPS values are combined by GetSbasConfiguration into the two
				// flags used below.
				lRetry = GpsMessage.GpsMessage.ReadSbas(ref lSbas);

				uint lDgps = 0;
				lRetry = GpsMessage.GpsMessage.ReadDgps(ref lDgps);

				SbasConfiguration lSbasConfiguration = GpsMessage.GpsMessage.GetSbasConfiguration(lSbas, lDgps);

				lForm.IsSbasDisableable = lSbasConfiguration.IsSbasDisableable;

				bool lbIsSbasEnabled = lSbasConfiguration.IsSbasEnabled;

				// Both flags get the same value, so after a completed run the SBAS write near the
				// top of Run is skipped on a later run unless one of them is changed in between.
				lForm.IsCancelled = lbIsSbasEnabled;

				lForm.IsReady = lbIsSbasEnabled;
			}
			catch (System.Exception exception)
			{
				// Any exception from the steps above ends the run here with Status false, and
				// nothing after the throwing step is attempted.
				ExceptionLog.Instance.Write("Failed to complete Config Upgrade", exception);
				ConfigurationFormData.ConfigurationFormData.Instance.Status = false;
			}
			finally
			{
				string lMessage = LanguageData.Instance.GetTagFromName("Completed Upgrade!", "ConfigurationForm_Status_CompletedUpgrade");
                SytemMessageData.Instance.Text(lMessage, SytemMessageData.Message.Information);

                SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);

				// form still exists
				if (mForm != null)
				{
					// form has been shown
					if (mForm.IsHandleCreated)
					{
                        // Invoke blocks this thread until the form's UI thread has run the
                        // finished delegate. IsHandleCreated guards against calling Invoke on a
                        // form whose window does not exist.
                        mForm.Invoke(mForm.mUpgradeThreadFinished);
					}
				}
			}
		}

        /// <summary>
        /// Update a C6747 firmware.
        /// </summary>
        /// <param name="aProduct">product string</param>
        /// <param name="aFirmwareVersion">firmware version</param>
        /// <returns>int</returns>
		private int UpdateFirmware(string aProduct, C6747FirmwareVersion aFirmwareVersion)
		{
			// Passes through the result of UpdateSoftware, where 0 means success; any exception is
			// logged and turned into -1.
			int lResult = 0;

			try
			{
				C6747FirmwareMessage lFirmwareMessage = new C6747FirmwareMessage();

				lResult = lFirmwareMessage.UpdateSoftware(aFirmwareVersion, aProduct);
			}
			catch (System.Exception exception)
			{
				ExceptionLog.Instance.Write("Failed to establish Firmware Update", exception);
				lResult = -1;
			}

			return lResult;
		}

        /// <summary>
        /// Update a C6748 firmware.
        /// </summary>
        /// <param name="aProduct">product string</param>
        /// <param name="aFirmwareVersion">firmware version</param>
        /// <returns>int</returns>
		private int UpdateFirmware(string aProduct, C6748FirmwareVersion aFirmwareVersion, ref bool aUpdatingComm)
		{
			// Same contract as the C6747 overload. aUpdatingComm is passed by reference straight
			// to UpdateSoftware, so the caller sees the flag exactly as the update left it, even
			// when the update throws.
			int lResult = 0;

			try
			{
				C6748FirmwareMessage lFirmwareMessage = new C6748FirmwareMessage();

				lResult = lFirmwareMessage.UpdateSoftware(aFirmwareVersion, aProduct, ref aUpdatingComm);
			}
			catch (System.Exception exception)
			{
				ExceptionLog.Instance.Write("Failed to establish Firmware Update", exception);
				lResult = -1;
			}

			return lResult;
		}


		/// <summary>
		/// Fills the caller's version object from the first *.car file under the data folder,
		/// searched recursively, whose Product equals aProduct exactly, with a case-sensitive
		/// comparison. It returns false when no file matches or when listing or reading throws. On
		/// false the caller's object is left unchanged.
		/// </summary>
		private bool FindFirmwareVersion(string aProduct, ref C6747FirmwareVersion aFirmwareVersion)
		{			
			try
			{
				string lMessage = string.Empty;
                lMessage = LanguageData.Instance.GetTagFromName("Searching firmware files...", "ConfigurationForm_Status_SearchingFirmwareFiles");
				SytemMessageData.Instance.Text(lMessage, SytemMessageData.Message.Information);
				
				string lDataFolder = string.Empty;
				// The boolean from GetDataFolder is not checked; an unusable folder path makes
				// Directory.GetFiles throw, which the inner catch turns into false.
				bool lResult = CatRegistry.Instance.GetDataFolder(ref lDataFolder);

				string[] lFirmwareFile = null;
								
				try
				{
                    lFirmwareFile = Directory.GetFiles(lDataFolder, "*.car", SearchOption.AllDirectories);
				}
				catch (System.Exception exception)
				{
					ExceptionLog.Instance.Write("*.car in user data folder does not exist", exception);
					
					lMessage = LanguageData.Instance.GetTagFromName("Unable to retrieve firmware files", "ConfigurationForm_Status_FailedToRetrieveFirmwareFiles");
					SytemMessageData.Instance.Text(lMessage, SytemMessageData.Message.Error);

					return false;
				}

				// Directory.GetFiles does not guarantee an order, so when several files share the
				// same product, which one is chosen depends on the listing order.
				foreach (string lFile in lFirmwareFile)
				{
					C6747FirmwareVersion lFirmwareVersion = new C6747FirmwareVersion();
					// An exception while reading any one file aborts the whole search through the
					// outer catch instead of skipping to the next file.
					lFirmwareVersion.Read(lFile);

					if (lFirmwareVersion.Product == aProduct)
					{
                        aFirmwareVersion.OverallVersion = lFirmwareVersion.OverallVersion;
                        aFirmwareVersion.CatVersion = lFirmwareVersion.CatVersion;
                        aFirmwareVersion.USB1Version = lFirmwareVersion.USB1Version;
                        aFirmwareVersion.USB2Version = lFirmwareVersion.USB2Version;
                        aFirmwareVersion.BootloaderVersion = lFirmwareVersion.BootloaderVersion;

						return true;
					}
				}
				
				return false;
			}
			catch (System.Exception exception)
			{
				ExceptionLog.Instance.Write("Failed to read firmware information", exception);
				return false;
			}
		}

		/// <summary>
		/// Same search as the C6747 overload, but for C6748 files; on a match it also copies
		/// ReservedVersion, which the C6747 overload does not copy.
		/// </summary>
		private bool FindFirmwareVersion(string aProduct, ref C6748FirmwareVersion aFirmwareVersion)
		{
			try
			{
				string lMessage = string.Empty;
                lMessage = LanguageData.Instance.GetTagFromName("Searching firmware files...", "ConfigurationForm_Status_SearchingFirmwareFiles");
				SytemMessageData.Instance.Text(lMessage, SytemMessageData.Message.Information);
				
				string lDataFolder = string.Empty;
				bool lResult = CatRegistry.Instance.GetDataFolder(ref lDataFolder);

				string[] lFirmwareFile = null;
								
				try
				{
                    lFirmwareFile = Directory.GetFiles(lDataFolder, "*.car", SearchOption.AllDirectories);
				}
				catch (System.Exception exception)
				{
					ExceptionLog.Instance.Write("*.car in user data folder does not exist", exception);
					
					lMessage = LanguageData.Instance.GetTagFromName("Unable to retrieve firmware files", "ConfigurationForm_Status_FailedToRetrieveFirmwareFiles");
					SytemMessageData.Instance.Text(lMessage, SytemMessageData.Message.Error);

					return false;
				}

				foreach (string lFile in lFirmwareFile)
				{
					C6748FirmwareVersion lFirmwareVersion = new C6748FirmwareVersion();
					lFirmwareVersion.Read(lFile);

					if (lFirmwareVersion.Product == aProduct)
					{
                        aFirmwareVersion.OverallVersion = lFirmwareVersion.OverallVersion;
                        aFirmwareVersion.CatVersion = lFirmwareVersion.CatVersion;
                        aFirmwareVersion.USB1Version = lFirmwareVersion.USB1Version;
                        aFirmwareVersion.USB2Version = lFirmwareVersion.USB2Version;
                        aFirmwareVersion.BootloaderVersion = lFirmwareVersion.BootloaderVersion;
                        aFirmwareVersion.ReservedVersion = lFirmwareVersion.ReservedVersion;

						return true;
					}
				}
				
				return false;
			}
			catch (System.Exception exception)
			{
				ExceptionLog.Instance.Write("Failed to read firmware information", exception);
				return false;
			}
		}

		/// <summary>
		/// Reads the application firmware version sector for the unit's hardware and splits
		/// OverallVersion into the session's config schema major and minor. Exceptions are only
		/// logged; lResult is never changed, so the method returns 0 in every case.
		/// </summary>
		private int ReadFirmwareVersion()
		{
            int lResult = 0;

			try
			{
                ushort lMajor = 0;
                ushort lMinor = 0;

				// For hardware other than the two cases, both parts stay 0, and the schema is
				// still overwritten with 0.0.
				switch (CalibrationSession.Instance.UnitHeader.CurrentConfiguration.Hardware)
				{
					case ConfigurationData.Hardware.Logger:
						C6747FirmwareMessage lC6747FirmwareMessage = new C6747FirmwareMessage();
						C6747FirmwareVersion lC6747FirmwareVersion = new C6747FirmwareVersion();

						lC6747FirmwareMessage.ReadAppFirmwareVersionSector(ref lC6747FirmwareVersion);

                        // Integer division gives the hundreds as major and the remainder as minor:
                        // an OverallVersion of 312 yields major 3 and minor 312 - 300 = 12.
                        lMajor = (ushort)(lC6747FirmwareVersion.OverallVersion / 100);
                        lMinor = (ushort)(lC6747FirmwareVersion.OverallVersion - (lMajor * 100));

						break;

					case ConfigurationData.Hardware.LoggerPlus:
						C6748FirmwareMessage lC6748FirmwareMessage = new C6748FirmwareMessage();
						C6748FirmwareVersion lC6748FirmwareVersion = new C6748FirmwareVersion();

						lC6748FirmwareMessage.ReadAppFirmwareVersionSector(ref lC6748FirmwareVersion);

                        lMajor = (ushort)(lC6748FirmwareVersion.OverallVersion / 100);
                        lMinor = (ushort)(lC6748FirmwareVersion.OverallVersion - (lMajor * 100));
						
                        break;
				}

                CalibrationSession.Instance.ConfigSchema.Major = lMajor;
                CalibrationSession.Instance.ConfigSchema.Minor = lMinor;
				
			}
			catch (System.Exception exception)
			{
				ExceptionLog.Instance.Write("Failed to complete configuration upgarde", exception);
			}

			return lResult;
		}

		/// <summary>
		/// Writes the session's current configuration, options and user information through
		/// WriteConfiguration and returns its result, where 0 means success.
		/// </summary>
		private int WriteNewConfiguration()
		{
			int lResult = 0;

			try
			{
				string lMessage = LanguageData.Instance.GetTagFromName("Writing new configuration...", "ConfigurationForm_Status_WritingNewConfiguration");
				SytemMessageData.Instance.Text(lMessage, SytemMessageData.Message.Information);

				// PATCH to disable RTC shutdown
                CalibrationSession.Instance.UnitHeader.CurrentConfiguration.RtcShutdown = ConfigurationData.RtcShutdown.Disabled;
				// The sector options come from CurrentConfigurationSettings.Configuration and the
				// user information from CurrentConfigurationSettings.UserInformation; both are as
				// last read from the unit or set elsewhere in the session.
				lResult = WriteConfiguration(CalibrationSession.Instance.UnitHeader.CurrentConfiguration, CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.Configuration, CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.UserInformation);

				// Pauses this thread for 5 seconds after every write attempt, failed or not,
				// before Run goes on to the SBAS step.
				System.Threading.Thread.Sleep(5000);
			}
			catch (System.Exception exception)
			{
				ExceptionLog.Instance.Write("Failed to complete configuration upgrade", exception);
			}
		
			return lResult;
		}

		/// <summary>
		/// Writes the updated configuration sector and then the user settings sector. It stops at
		/// the first non-zero step result and returns it, and returns -1 if an exception is thrown.
		/// </summary>
		private int WriteConfiguration(ConfigurationData.UnitConfiguration aUnitConfiguration, ConfigurationData.UnitConfiguration aUnitConfigurationOptions, ConfigurationData.UnitUserInformation aUnitUserInformation)
		{
			int lResult = 0;

			try
			{
				ConfigurationMessage.ConfigurationMessage lCatConfigurationCommandManager = new ConfigurationMessage.ConfigurationMessage();
			
				// Read CFI
				lResult = lCatConfigurationCommandManager.ReadCFI();

				if (lResult != 0)
				{
					return lResult;
				}

				// check updated configuration
				ConfigurationData.UnitConfiguration lFactoryConfiguration = new ConfigurationData.UnitConfiguration();
				ConfigurationData.UnitUserInformation lUserInfo = new ConfigurationData.UnitUserInformation();
				// The result of this read is overwritten without a check; only IsValid on the data
				// read decides whether the sector is repaired first.
				lResult = lCatConfigurationCommandManager.ReadSector(ConfigurationMessage.ConfigurationMessage.ConfigurationBlock.UpdatedConfiguration, ref lFactoryConfiguration, ref lUserInfo);
											
				// When the updated sector does not hold a valid configuration, the factory sector
				// is copied into it before the new configuration is written over it.
				if (lFactoryConfiguration.IsValid() == false)
				{
					string lMessage = LanguageData.Instance.GetTagFromName("Invalid factory configuration", "ConfigurationForm_Status_InvalidFactoryConfiguration");
					SytemMessageData.Instance.Text(lMessage, SytemMessageData.Message.Error);

					// read factory configuration
                    lResult = lCatConfigurationCommandManager.ReadSector(ConfigurationMessage.ConfigurationMessage.ConfigurationBlock.FactoryConfiguration, ref lFactoryConfiguration, ref lUserInfo);
					
					if (lResult != 0)
					{
						return lResult;
					}

					// write factory configuration
                    lResult = lCatConfigurationCommandManager.WriteSector(ConfigurationMessage.ConfigurationMessage.ConfigurationBlock.UpdatedConfiguration, lFactoryConfiguration, lUserInfo);

					if (lResult != 0)
					{
						return lResult;
					}
				}

                // write updated configuration
                ConfigurationData.UnitUserInformation lUpdatedUserInfo = new ConfigurationData.UnitUserInformation();

				lResult = lCatConfigurationCommandManager.WriteSector(ConfigurationMessage.ConfigurationMessage.ConfigurationBlock.UpdatedConfiguration, aUnitConfiguration, lUpdatedUserInfo);
				
				if (lResult != 0)
				{
					return lResult;
				}

				// write configuration options
				lResult = lCatConfigurationCommandManager.WriteSector(ConfigurationMessage.ConfigurationMessage.ConfigurationBlock.UserSettings, aUnitConfigurationOptions, aUnitUserInformation);

				if (lResult != 0)
				{
					return lResult;
				}
			}
			catch (System.Exception exception)
			{
				ExceptionLog.Instance.Write("Failed to read configuration ID", exception);
				lResult = -1;
			}

			return lResult;
		}
		
		/// <summary>
		/// Fetches the unit's registration record from the web service and maps its fields onto the
		/// session's CurrentConfiguration in memory; it writes nothing to the unit. It returns
		/// false without changing the configuration when the switch state is On or the service
		/// returns -1, and true once every field is set.
		/// </summary>
		private bool VerifyRegistration(string aProductTypeString, uint aConfigurationId)
		{
			try
			{
				string lMessage = string.Empty;
                lMessage = LanguageData.Instance.GetTagFromName("Verifying unit registration...", "ConfigurationForm_Status_VerifyingUnitRegistration");

				SytemMessageData.Instance.Text(lMessage, SytemMessageData.Message.Information);

				if (CalibrationSession.Instance.SwitchState == CalibrationSession.OnOff.On)
				{
					return false;
				}

                int lRegistrationStatus = 0;

                string lDataLogging = string.Empty;
                string lStrikeAlert = string.Empty;
                string lDepthUnit = string.Empty;
                string lCalSafe = string.Empty;
                string lSwingWarning = string.Empty;
                string lAdditionalSetting = string.Empty;

                // The ID comes from the session's current configuration, converted with
                // Convert.ToInt32, which throws OverflowException for values above int.MaxValue;
                // the catch below then returns false.
                if (WebServiceInterface.Instance.GetConfigurationRecord(Convert.ToInt32(CalibrationSession.Instance.UnitHeader.CurrentConfiguration.ConfigurationID), aProductTypeString, ref lRegistrationStatus, ref lDataLogging, ref lStrikeAlert, ref lDepthUnit, ref lCalSafe, ref lSwingWarning, ref lAdditionalSetting) == -1)
				{
					// Invoking an empty delegate waits until the form's UI thread processes a
					// message before returning false; it needs the form's handle to exist.
					mForm.Invoke(new MethodInvoker(delegate { }));
                    return false;
				}

                // A registration status of exactly 50 selects High power frequency; every other
                // status, including 0 when the service leaves it unchanged, selects Low.
                if (lRegistrationStatus == 50)
				{
                    CalibrationSession.Instance.UnitHeader.CurrentConfiguration.PowerFrequency = ConfigurationData.PowerFrequency.High;
				}
				else
				{
                    CalibrationSession.Instance.UnitHeader.CurrentConfiguration.PowerFrequency = ConfigurationData.PowerFrequency.Low;
				}

                // Enum.Parse throws on an empty or unknown name. The catch then returns false, but
                // the power frequency and any fields assigned before the failing one keep their
                // new values.
                CalibrationSession.Instance.UnitHeader.CurrentConfiguration.DataLogging = (ConfigurationData.DataLogging)System.Enum.Parse(typeof(ConfigurationData.DataLogging), lDataLogging);
                CalibrationSession.Instance.UnitHeader.CurrentConfiguration.StrikeAlert = (ConfigurationData.StrikeAlert)System.Enum.Parse(typeof(ConfigurationData.StrikeAlert), lStrikeAlert);
                CalibrationSession.Instance.UnitHeader.CurrentConfiguration.DepthUnits = (ConfigurationData.DepthUnits)System.Enum.Parse(typeof(ConfigurationData.DepthUnits), lDepthUnit);
                CalibrationSession.Instance.UnitHeader.CurrentConfiguration.CalSafe = (ConfigurationData.CalSafe)System.Enum.Parse(typeof(ConfigurationData.CalSafe), lCalSafe);
                CalibrationSession.Instance.UnitHeader.CurrentConfiguration.SwingWarning = (ConfigurationData.SwingWarning)System.Enum.Parse(typeof(ConfigurationData.SwingWarning), lSwingWarning);
				
				// The product type match ignores case, so "cat3050" behaves like "CAT3050";
				// product types other than the two named ones get Bluetooth and GPS both disabled.
				if (string.Compare(aProductTypeString, "CAT3050", true) == 0)
				{
                    CalibrationSession.Instance.UnitHeader.CurrentConfiguration.Bluetooth = ConfigurationData.Bluetooth.Enable;
                    CalibrationSession.Instance.UnitHeader.CurrentConfiguration.GPS = ConfigurationData.GPS.Disable;
				}
				else if (string.Compare(aProductTypeString, "CAT3111", true) == 0)
				{
                    CalibrationSession.Instance.UnitHeader.CurrentConfiguration.Bluetooth = ConfigurationData.Bluetooth.Enable;
                    CalibrationSession.Instance.UnitHeader.CurrentConfiguration.GPS = ConfigurationData.GPS.Enable;
				}
				else
				{
                    CalibrationSession.Instance.UnitHeader.CurrentConfiguration.Bluetooth = ConfigurationData.Bluetooth.Disable;
                    CalibrationSession.Instance.UnitHeader.CurrentConfiguration.GPS = ConfigurationData.GPS.Disable;
				}

                // Enabled here, but WriteNewConfiguration sets it to Disabled before writing, so
                // the unit receives Disabled.
                CalibrationSession.Instance.UnitHeader.CurrentConfiguration.RtcShutdown = ConfigurationData.RtcShutdown.Enabled;

				return true;
			}
			catch (System.Exception exception)
			{
				ExceptionLog.Instance.Write("Failed to update unit registration", exception);
				return false;
			}
		}

        /// <summary>
        /// A zero timeout polls the stop event without blocking. When a stop is requested,
        /// mEventStopped is set so a waiting caller can continue, and true tells Run to return at
        /// once.
        /// </summary>
        private bool ShouldStop()
        {
            if (mEventStop.WaitOne(0, true))
            {
                mEventStopped.Set();

                return true;
            }

            return false;
        }
	}
}
