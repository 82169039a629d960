/*
 * Runs a firmware download for the connected unit on a worker thread and reports each stage
 * through the shared system message log. Run checks that a unit is present and reads its version
 * sector. A CatDOne unit whose bootloader and both USB versions read as zero is reclassified as
 * CatDTwo. Run then finds a matching version file under the registry data folder, sends it to the
 * unit and stores the unit's version split into the session config schema. When RTC shutdown is
 * Off, it also rewrites the unit configuration. Each hardware family has its own overload of the
 * load and update methods, and the outcome reaches the form through SoftwareFormData.Status and a
 * finished delegate called when Run ends.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using App;

using LorbeBex.CatRegistry;
using LorbeBex.ConfigurationData;
using LorbeBex.ExceptionLog;
using LorbeBex.LanguageData;

using CatManager.CommonMessage;
using CatManager.ConfigurationMessage;
using CatManager.FirmwareMessage;
using CatManager.SoftwareForm.SoftwareFormData;
using CatManager.SystemMessageData;

namespace CatManager.SoftwareForm.SoftwareDownloadProcess
{
	/// <summary>
	/// Keeps no download state between calls. Run takes what it needs from singletons such as
	/// CalibrationSession, SoftwareFormData and SytemMessageData, plus the form stored here.
	/// </summary>
	public class SoftwareDownloadProcess
	{
		//**************

		private ManualResetEvent stopEvent;
		/// <summary>
		/// Stopped sets this once it sees stopEvent signalled, so whoever asked for the stop can
		/// wait on it.
		/// </summary>
		private ManualResetEvent stoppedEvent;
		/// <summary>
		/// The finally block of Run notifies this form through Invoke. When it is null, no
		/// notification is sent.
		/// </summary>
		private CatManager.SoftwareForm.SoftwareForm ownerForm;

		//**************

		public SoftwareDownloadProcess(ManualResetEvent eventStop, ManualResetEvent eventStopped, CatManager.SoftwareForm.SoftwareForm form)
		{
			// The events are stored, not created, so the caller owns them and signals or waits on
			// these same instances.
			this.stopEvent = eventStop;
			this.stoppedEvent = eventStopped;
			this.ownerForm = form;
		}

		//**************

		private int UpdateFirmware(string product, CatManager.FirmwareMessage.C6747FirmwareVersion firmwareVersion)
		{
			//****

			int result = 0;

			//****

			try
			{
				//****

				CatManager.FirmwareMessage.C6747FirmwareMessage firmwareMessage = new FirmwareMessage.C6747FirmwareMessage();

				//
				// set firmware data
				//

				result = firmwareMessage.UpdateSoftware(firmwareVersion, product);
			}
			catch (Exception ex)
			{
				//****

				ExceptionLog.Instance.Write(LanguageData.Instance.Text(133929), ex);
				// -1 marks an exception, apart from any code the message class returns. Run treats
				// any nonzero value as a failed update.
				result = -1;

				//****
			}

			//****
			// results
			//****

			return result;
		}

		/// <summary>
		/// Works like the C6747 overload, but the C6748 message also sets isBleException. Run uses
		/// that flag to choose between the BLE and the general failure warning.
		/// </summary>
		private int UpdateFirmware(string product, CatManager.FirmwareMessage.C6748FirmwareVersion firmwareVersion, ref bool isBleException)
		{
			//****

			int result = 0;

			//****

			try
			{
				//****

				CatManager.FirmwareMessage.C6748FirmwareMessage firmwareMessage = new FirmwareMessage.C6748FirmwareMessage();

				//
				// set firmware data
				//

				result = firmwareMessage.UpdateSoftware(firmwareVersion, product, ref isBleException);
			}
			catch (Exception ex)
			{
				//****

				ExceptionLog.Instance.Write(LanguageData.Instance.Text(133929), ex);
				// Because the flag is passed by reference, it keeps any value the message call set
				// before throwing, so Run may still show the BLE warning after an exception.
				result = -1;

				//****
			}

			//****
			// results
			//****

			return result;
		}

		//**************

		private bool LoadFirmware(string product, ref CatManager.FirmwareMessage.C6747FirmwareVersion firmwareVersion)
		{
			string message;
			string dataPath;

			string[] fileNames;
			string searchString;

			string fileName;

			CatManager.FirmwareMessage.C6747FirmwareVersion firmwareVersionLoaded;

			bool results;

			// Searches the data folder and all its subfolders for files matching the product
			// filter and reads each one as a version file. The first file whose Product equals
			// product exactly, compared by ordinal and case-sensitive, is copied into
			// firmwareVersion. firmwareVersion is written only once a match is found, and the
			// method returns false when the search throws, nothing matches, or any read throws.
			try
			{
				//****

				message = string.Empty;
				message = LanguageData.Instance.GetTagFromName(LanguageDataContent.Form, LanguageDataContent.XPathLoading);
				SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);

				//
				// get data path
				//

				dataPath = string.Empty;

				// dataPath is used as GetDataFolder leaves it. If it is still empty, GetFiles
				// throws ArgumentException, which lands in the inner catch below.
				bool resultDataFolder = CatRegistry.Instance.GetDataFolder(ref dataPath);

				//
				// get files
				//

				try
				{
					//
					// search term
					//

					searchString = string.Format(LanguageDataContent.Firmware.VersionFileFilter, product);

					// The product name is put into VersionFileFilter with string.Format to make
					// the pattern. With AllDirectories, a match in any subfolder counts, and files
					// are tried in the order GetFiles returns them, which .NET does not guarantee.
					fileNames = System.IO.Directory.GetFiles(dataPath, searchString, System.IO.SearchOption.AllDirectories);
				}
				catch (Exception e)
				{
					// A missing folder, bad path or access failure ends the search here and shows
					// an error to the user, while the outer catch only logs.
					ExceptionLog.Instance.Write(LanguageData.Instance.Text(134152), e);

					//****

					message = LanguageData.Instance.GetTagFromName(LanguageDataContent.Firmware.Form, LanguageDataContent.Firmware.XPathFileNotFound);
					SytemMessageData.Instance.Text(message, SytemMessageData.Message.Error);

					//****

					results = false;
					// Jumps past the file loop straight to the return with results false.
					goto Done;
				}

				//****

				foreach (string fileData in fileNames)
				{
					//
					// read file
					//

					fileName = fileData;

					// A new object for each file, so fields read from an earlier non-matching file
					// cannot carry into the next check.
					firmwareVersionLoaded = new C6747FirmwareVersion();
					// If Read throws on a file, control goes to the outer catch, which ends the
					// whole search instead of moving on to the next file.
					firmwareVersionLoaded.Read(fileName);

					//
					// check product
					//


					if (string.Equals(firmwareVersionLoaded.Product, product) == true)
					{
						//
						// files match
						//

						{
							// Only the version fields are copied. Product is not needed, since it
							// already equals the requested product.
							firmwareVersion.OverallVersion = firmwareVersionLoaded.OverallVersion;
							firmwareVersion.CatVersion = firmwareVersionLoaded.CatVersion;
							firmwareVersion.USB1Version = firmwareVersionLoaded.USB1Version;
							firmwareVersion.USB2Version = firmwareVersionLoaded.USB2Version;
							firmwareVersion.BootloaderVersion = firmwareVersionLoaded.BootloaderVersion;
						}

						//****

						results = true;
						goto Done;
					}
				}

				// Reached when no file matched, including when the search found no files at all.
				results = false;
			}
			catch (Exception ex)
			{
				//****

				ExceptionLog.Instance.Write(LanguageData.Instance.Text(134389), ex);

				//****
				results = false;
			}

		// Both goto jumps and normal completion meet here, and results is assigned on every path
		// that leads to this return.
		Done:
			return results;
		}

		/// <summary>
		/// Same search as the C6747 overload, but it reads C6748 version files, which carry two
		/// more fields.
		/// </summary>
		private bool LoadFirmware(string product, ref CatManager.FirmwareMessage.C6748FirmwareVersion firmwareVersion)
		{
			string message;
			string dataPath;

			string[] fileNames;
			string searchString;

			string fileName;

			CatManager.FirmwareMessage.C6748FirmwareVersion firmwareVersionLoaded;

			bool results;

			try
			{
				//****

				message = string.Empty;
				message = LanguageData.Instance.GetTagFromName(LanguageDataContent.Form, LanguageDataContent.XPathLoading);
				SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);

				//
				// get data path
				//

				dataPath = string.Empty;

				// The registry result is discarded here, and the same empty-path behavior applies
				// as in the C6747 overload.
				CatRegistry.Instance.GetDataFolder(ref dataPath);

				//
				// get files
				//

				try
				{
					//
					// search term
					//

					searchString = string.Format(LanguageDataContent.Firmware.VersionFileFilter, product);

					fileNames = System.IO.Directory.GetFiles(dataPath, searchString, System.IO.SearchOption.AllDirectories);
				}
				catch (Exception e)
				{
					ExceptionLog.Instance.Write(LanguageData.Instance.Text(134152), e);

					//****

					message = LanguageData.Instance.GetTagFromName(LanguageDataContent.Firmware.Form, LanguageDataContent.Firmware.XPathFileNotFound);
					SytemMessageData.Instance.Text(message, SytemMessageData.Message.Error);

					//****

					results = false;
					goto Done;
				}

				//****

				foreach (string fileData in fileNames)
				{
					//
					// read file
					//

					fileName = fileData;

					firmwareVersionLoaded = new C6748FirmwareVersion();
					firmwareVersionLoaded.Read(fileName);

					//
					// check product
					//


					if (string.Equals(firmwareVersionLoaded.Product, product) == true)
					{
						//
						// files match
						//

						{
							firmwareVersion.OverallVersion = firmwareVersionLoaded.OverallVersion;
							firmwareVersion.CatVersion = firmwareVersionLoaded.CatVersion;
							firmwareVersion.USB1Version = firmwareVersionLoaded.USB1Version;
							firmwareVersion.USB2Version = firmwareVersionLoaded.USB2Version;
							firmwareVersion.BootloaderVersion = firmwareVersionLoaded.BootloaderVersion;
							// Unlike the C6747 copy, ReservedVersion and BleVersion are carried
							// over too, so UpdateFirmware receives them.
							firmwareVersion.ReservedVersion = firmwareVersionLoaded.ReservedVersion;
							firmwareVersion.BleVersion = firmwareVersionLoaded.BleVersion;
						}

						//****

						results = true;
						goto Done;
					}
				}

				results = false;
			}
			catch (Exception ex)
			{
				//****

				ExceptionLog.Instance.Write(LanguageData.Instance.Text(134389), ex);

				//****
				results = false;
			}

		Done:
			return results;
		}

		//**************

		private int ReadFirmware()
		{
			//****

			int result = 0;

			//****

			try
			{
				//****
				ushort productID = 0;
				ushort versionID = 0;

				// Reads the version sector with the message class that matches the current
				// hardware. Any other hardware value leaves both IDs at zero, and those zeros are
				// then stored in the schema.
				switch (CalibrationSession.Instance.UnitHeader.CurrentConfiguration.Hardware)
				{
					case LorbeBex.ConfigurationData.ConfigurationData.Hardware.CatDOne:
					{
						//****
						// product ids
						//****

						FirmwareMessage.C6747FirmwareMessage firmwareMessage = new FirmwareMessage.C6747FirmwareMessage();

						//
						// updated version
						//

						CatManager.FirmwareMessage.C6747FirmwareVersion updateVersion = new FirmwareMessage.C6747FirmwareVersion();

						// resultVersion is not looked at. The split below uses whatever the sector
						// read left in updateVersion.
						int resultVersion = firmwareMessage.ReadAppFirmwareVersionSector(ref updateVersion);
						//****

						productID = (ushort)(updateVersion.OverallVersion / 100);
						// The last two decimal digits become versionID and the rest becomes
						// productID. For example, OverallVersion 1207 gives productID 12 and
						// versionID 1207 - 1200 = 7. The ushort casts truncate parts that do not
						// fit in 16 bits.
						versionID = (ushort)(updateVersion.OverallVersion - ((UInt64)productID * 100));
						break;
					}
					case LorbeBex.ConfigurationData.ConfigurationData.Hardware.CatDTwo:
					{
						//****
						// product ids
						//****

						FirmwareMessage.C6748FirmwareMessage firmwareMessage = new FirmwareMessage.C6748FirmwareMessage();

						//
						// updated version
						//

						CatManager.FirmwareMessage.C6748FirmwareVersion updateVersion = new FirmwareMessage.C6748FirmwareVersion();

						firmwareMessage.ReadAppFirmwareVersionSector(ref updateVersion);
						//****

						productID = (ushort)(updateVersion.OverallVersion / 100);
						// Same split as in the CatDOne case, applied to the C6748 version value.
						versionID = (ushort)(updateVersion.OverallVersion - ((UInt64)productID * 100));
						break;
					}
				}

			 
				// Stored into the session config schema as Major and Minor. If an exception comes
				// first, the schema keeps its old values. result is never changed from 0 and Run
				// ignores it, so failures show only in the exception log.
				CalibrationSession.Instance.ConfigSchema.Major = productID;
				CalibrationSession.Instance.ConfigSchema.Minor = versionID;
			}
			catch (Exception ex)
			{
				//****

				ExceptionLog.Instance.Write(LanguageData.Instance.Text(134478), ex);

				//****
			}

			//****
			// results
			//****

			return result;
		}

		//******

		private int UpdateUnitConfiguration(ConfigurationData.UnitConfiguration unitConfiguration, ConfigurationData.UnitConfiguration unitConfigurationMatch, ConfigurationData.UnitUserInformation userInformationMatch)
		{
			//****

			int result = 0;

			//****

			try
			{
				//****

				ConfigurationMessage.ConfigurationMessage mConfigurationMessage = new ConfigurationMessage.ConfigurationMessage();

				//
				// read cfi
				//

				result = mConfigurationMessage.ReadCFI();

				// Each device step returns zero on success. The first nonzero result jumps to Done
				// and is returned, and the later blocks are not written.
				if (result != 0)
				{
					goto Done;
				}

				//
				// check valid
				//

				ConfigurationData.UnitConfiguration userConfiguration = new ConfigurationData.UnitConfiguration();
				ConfigurationData.UnitUserInformation userInformation = new ConfigurationData.UnitUserInformation();

				result = mConfigurationMessage.ReadSector(ConfigurationMessage.ConfigurationMessage.ConfigurationBlock.UpdatedConfiguration, ref userConfiguration, ref userInformation);

				// Validity is judged from the contents read back from the updated configuration
				// block.
				bool isValid = userConfiguration.IsValid();

				// An invalid updated block is first overwritten with the factory block, so that
				// block holds factory data before the writes below.
				if (isValid == false)
				{
					string text;

					//
					// used factory settings
					//

					text = LanguageData.Instance.GetTagFromName(LanguageDataContent.Form, LanguageDataContent.XPathSectorInvalid);
					// The error is shown before the repair is tried, so the user sees it even when
					// the repair succeeds.
					SytemMessageData.Instance.Text(text, SytemMessageData.Message.Error);

					{
						//
						// read factory settings
						//

						result = mConfigurationMessage.ReadSector(ConfigurationMessage.ConfigurationMessage.ConfigurationBlock.FactoryConfiguration, ref userConfiguration, ref userInformation);

						if (result != 0)
						{
							goto Done;
						}

						//
						// write configuration
						//

						result = mConfigurationMessage.WriteSector(ConfigurationMessage.ConfigurationMessage.ConfigurationBlock.UpdatedConfiguration, userConfiguration, userInformation);

						if (result != 0)
						{
							goto Done;
						}
					}
				}

				{
					//
					// clear unit info
					//

					ConfigurationData.UnitUserInformation unitInformation = new ConfigurationData.UnitUserInformation();

					//
					// write configuration match
					//

					result = mConfigurationMessage.WriteSector(ConfigurationMessage.ConfigurationMessage.ConfigurationBlock.UpdatedConfiguration, unitConfiguration, unitInformation);

					// The updated block gets unitConfiguration paired with a freshly constructed
					// UnitUserInformation, so the user information stored in that block is
					// replaced by a default object.
					if (result != 0)
					{
						goto Done;
					}
				}

				//
				// write settings match
				//

				result = mConfigurationMessage.WriteSector(ConfigurationMessage.ConfigurationMessage.ConfigurationBlock.UserSettings, unitConfigurationMatch, userInformationMatch);

				// The user settings block is written last, after the repair and the updated
				// configuration. If an exception is thrown, the catch only logs, and the method
				// returns the result of the last step that finished.
				if (result != 0)
				{
					goto Done;
				}
				//****
			}
			catch (Exception ex)
			{
				//****

				ExceptionLog.Instance.Write(LanguageData.Instance.Text(134725), ex);

				//****
			}

		//****
		// results
		//****
		Done:
			return result;
		}

		//**************

		public void Run()
		{
			// The finally block below runs on every exit, including the early returns. So the
			// finished message, the divider and the form callback always follow a run.
			try
			{
				//****
				string message;
				//****

				//
				// set all message to information
				//

				message = string.Empty;
				// Resets the message area to its information state before the download starts.
				message = LanguageData.Instance.GetTagFromName(LanguageDataContent.System, LanguageDataContent.XPathInformation);
				SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);


				// Status starts true. It is set false on the early returns for a missing unit, a
				// missing firmware file and a failed firmware update.
				SoftwareFormData.SoftwareFormData.Instance.Status = true;

				//****
				// download
				//****
				int result = 0;

				//
				// do we have an instrument
				//
				{
					//
					// next
					//

					bool resultFound = CalibrationSession.Instance.ValidateUnitSerial();
					// With no unit found, Run returns at once with Status false. The finally block
					// still reports finished.
					if (resultFound == false)
					{
						SoftwareFormData.SoftwareFormData.Instance.Status = false;
						return;
					}
				}

				//
				// get product type
				//

				string product = CalibrationSession.Instance.UnitHeader.CurrentConfiguration.Hardware.ToString();

				{
					//
					// read which product
					//

					FirmwareMessage.C6747FirmwareMessage firmwareMessage = new FirmwareMessage.C6747FirmwareMessage();
					CatManager.FirmwareMessage.C6747FirmwareVersion firmwareVersionUnit = new FirmwareMessage.C6747FirmwareVersion();

					// This read always uses the C6747 message, whatever the hardware. Its result
					// must be zero before the version fields decide the switch below.
					int resultUpdate = firmwareMessage.ReadAppFirmwareVersionSector(ref firmwareVersionUnit);

					// Reclassification happens only for a CatDOne unit whose sector read returned
					// zero and whose bootloader, USB1 and USB2 versions are all zero.
					if (resultUpdate == 0 && CalibrationSession.Instance.UnitHeader.CurrentConfiguration.Hardware == LorbeBex.ConfigurationData.ConfigurationData.Hardware.CatDOne)
					{
						//
						// if new unit, swap to B type, else it will load the firmare loader C type (default is C type)
						//

						if (firmwareVersionUnit.BootloaderVersion == 0)
						{
							if (firmwareVersionUnit.USB1Version == 0)
							{
								if (firmwareVersionUnit.USB2Version == 0)
								{
									//
									// set new configuration
									//

									CalibrationSession.Instance.UnitHeader.CurrentConfiguration.Hardware = ConfigurationData.Hardware.CatDTwo;

									// product is recomputed so that LoadFirmware and
									// UpdateFirmware below search for and send the CatDTwo file,
									// and the switch below takes the CatDTwo case.
									product = CalibrationSession.Instance.UnitHeader.CurrentConfiguration.Hardware.ToString();

									{
										//
										// read match settings
										//

										ConfigurationData.UnitUserInformation userInformationMatch = new ConfigurationData.UnitUserInformation();
										ConfigurationData.UnitConfiguration unitConfigurationMatch = new ConfigurationData.UnitConfiguration();

										ConfigurationMessage.ConfigurationMessage configurationMessage = new ConfigurationMessage.ConfigurationMessage();
										resultUpdate = configurationMessage.ReadCFI();

										// The factory block is the base for the new configuration.
										// Only this read's result decides whether the write below
										// happens.
										resultUpdate = configurationMessage.ReadSector(ConfigurationMessage.ConfigurationMessage.ConfigurationBlock.FactoryConfiguration, ref unitConfigurationMatch, ref userInformationMatch);

										//
										// update unit configuration
										//

										unitConfigurationMatch.Hardware = ConfigurationData.Hardware.CatDTwo;
										// Hardware is changed in memory whatever the read
										// returned, but it reaches the unit's updated block only
										// when the read succeeded. The session already says
										// CatDTwo either way.
										if (resultUpdate == 0)
										{
											// The factory configuration, with its hardware set to
											// CatDTwo, is written into the updated configuration
											// block together with the factory user information.
											resultUpdate = configurationMessage.WriteSector(ConfigurationMessage.ConfigurationMessage.ConfigurationBlock.UpdatedConfiguration, unitConfigurationMatch, userInformationMatch);
										}
									}
								}
							}
						}
					}
				}

				//
				// load and update firmware
				//

				switch (CalibrationSession.Instance.UnitHeader.CurrentConfiguration.Hardware)
				{
					// Any other hardware value matches neither case. Then no file is loaded or
					// sent, and the run goes on to ReadFirmware.
					case LorbeBex.ConfigurationData.ConfigurationData.Hardware.CatDOne:
					{
						//
						// load firmware file
						//

						CatManager.FirmwareMessage.C6747FirmwareVersion firmwareVersion = new FirmwareMessage.C6747FirmwareVersion();

						// If no matching file is found, the user sees a no-file warning and the
						// continue prompt, Status becomes false, and Run returns.
						bool result6 = LoadFirmware(product, ref firmwareVersion);
						if (result6 == false)
						{
							//
							// no firmware found
							//

							message = LanguageData.Instance.GetTagFromName(LanguageDataContent.Firmware.Form, LanguageDataContent.Firmware.XPathNoFile);
							SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);

							message = LanguageData.Instance.GetTagFromName(LanguageDataContent.Form, LanguageDataContent.XPathContinue);
							SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);

							SoftwareFormData.SoftwareFormData.Instance.Status = false;

							//****

							return;
						}

						//
						// show loading message
						//

						message = LanguageData.Instance.GetTagFromName(LanguageDataContent.Bootloader.Form, LanguageDataContent.Bootloader.XPathDownload);
						SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);

						//
						// update firmware
						//

						result = UpdateFirmware(product, firmwareVersion);
						// Zero means success. An exception inside UpdateFirmware is logged and a
						// nonzero value is returned.
						if (result != 0)
						{
							//
							// error doing update
							//

							message = LanguageData.Instance.GetTagFromName(LanguageDataContent.Firmware.Form, LanguageDataContent.Firmware.XPathFailedUpdate);
							SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);

							message = LanguageData.Instance.GetTagFromName(LanguageDataContent.Form, LanguageDataContent.XPathContinue);
							SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);

							SoftwareFormData.SoftwareFormData.Instance.Status = false;

							//****

							return;
						}
						break;
					}
					// Reached either by the stored hardware or through the reclassification above.
					case LorbeBex.ConfigurationData.ConfigurationData.Hardware.CatDTwo:
					{
						//
						// load firmware file
						//

						CatManager.FirmwareMessage.C6748FirmwareVersion firmwareVersion = new C6748FirmwareVersion();

						bool result6 = LoadFirmware(product, ref firmwareVersion);
						if (result6 == false)
						{
							//
							// no firmware found
							//

							message = LanguageData.Instance.GetTagFromName(LanguageDataContent.Firmware.Form, LanguageDataContent.Firmware.XPathNoFile);
							SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);

							message = LanguageData.Instance.GetTagFromName(LanguageDataContent.Form, LanguageDataContent.XPathContinue);
							SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);

							SoftwareFormData.SoftwareFormData.Instance.Status = false;

							//****

							return;
						}

						//
						// show loading message
						//

						message = LanguageData.Instance.GetTagFromName(LanguageDataContent.Bootloader.Form, LanguageDataContent.Bootloader.XPathDownload);
						SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);

						//
						// update firmware
						//

						bool isBleException = false;

						// isBleException is passed by reference and matters only when result is
						// nonzero, where it selects the BLE text over the general one.
						result = UpdateFirmware(product, firmwareVersion, ref isBleException);
						if (result != 0)
						{
							//
							// error doing update
							//

							if (isBleException == true)
							{
								//
								// show ble warning
								//

								message = LanguageData.Instance.GetTagFromName(LanguageDataContent.Firmware.Form, LanguageDataContent.Firmware.XPathFailedUpdateBle);
								SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);
							}
							else
							{
								//
								// show general warning
								//

								message = LanguageData.Instance.GetTagFromName(LanguageDataContent.Firmware.Form, LanguageDataContent.Firmware.XPathFailedUpdate);
								SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);
							}

							message = LanguageData.Instance.GetTagFromName(LanguageDataContent.Form, LanguageDataContent.XPathContinue);
							SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);

							//****

							SoftwareFormData.SoftwareFormData.Instance.Status = false;

							return;
						}
						break;
					}
				}

				//
				// read data
				//

				ReadFirmware();

				{
					{
						// Runs only after a successful download and only when RTC shutdown is Off.
						// The session config is switched to On and written to the unit. Otherwise,
						// Run ends here with Status still true.
						if (CalibrationSession.Instance.UnitHeader.CurrentConfiguration.RtcShutdown == ConfigurationData.RtcShutdown.Off)
						{
							//
							// on start up turn RTC to On
							//

							CalibrationSession.Instance.UnitHeader.CurrentConfiguration.RtcShutdown = LorbeBex.ConfigurationData.ConfigurationData.RtcShutdown.On;

							// The session's current configuration, already set to RTC On, goes to
							// the updated block. The current settings configuration and user
							// information go to the user settings block.
							result = UpdateUnitConfiguration(CalibrationSession.Instance.UnitHeader.CurrentConfiguration,
															CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.Configuration,
															CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.UserInformation);

							message = LanguageData.Instance.GetTagFromName(LanguageDataContent.Form, LanguageDataContent.XPathProcessing);
							SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);


							{
								//
								// save new configuration/settings
								//

								ConfigurationData.UnitConfiguration unitConfiguration = new ConfigurationData.UnitConfiguration();
								ConfigurationData.UnitConfigurationSettings unitConfigurationSettings = new ConfigurationData.UnitConfigurationSettings();

								// The unit is read back after the write, and on success its data replaces
								// the session copies, so the session matches what the unit holds.
								result = CommonMessage.CommonMessage.ReadUnitInformation(ref unitConfiguration, ref unitConfigurationSettings);

								//
								// set
								//
								if (result == 0)
								{
									CalibrationSession.Instance.UnitHeader.CurrentConfiguration = unitConfiguration;
									CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings = unitConfigurationSettings;
								}
							}

							// Here result is the read-back result. A failed read shows the device
							// failure warning and the continue prompt, then returns, leaving
							// Status as it was set at the start.
							if (result != 0)
							{
								//
								// error doing update
								//

								message = LanguageData.Instance.GetTagFromName(LanguageDataContent.HealthMonitoring.Form, LanguageDataContent.HealthMonitoring.XPathFailedDevice);
								SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);

								message = LanguageData.Instance.GetTagFromName(LanguageDataContent.Form, LanguageDataContent.XPathContinue);
								SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);

								//****

								return;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				//****

				ExceptionLog.Instance.Write(LanguageData.Instance.Text(136172), ex);

				//****
			}
			finally
			{
				//
				// finished
				//

				string message = LanguageData.Instance.GetTagFromName(LanguageDataContent.Form, LanguageDataContent.XPathFinished);
				// The finished message and the divider close this run's section in the message
				// log.
				SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);
				SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);

				// The form is notified only when it exists and has a window handle, because Invoke
				// needs a handle to marshal the call onto the UI thread. Invoke blocks this thread
				// until the delegate returns.
				if (ownerForm != null)
				{
					if (ownerForm.IsHandleCreated == true)
					{
						ownerForm.Invoke(ownerForm.mDownloadThreadFinished);
					}
				}
			}
		}

		//*************

		private bool Stopped()
		{
			//****
			// stopped ?
			//****

			if (stopEvent.WaitOne(0, true))
			{
				//
				// signal stopped
				//

				stoppedEvent.Set();

				//
				// so stop getting data
				//

				return true;
			}

			//****

			return false;
		}
	}
}
