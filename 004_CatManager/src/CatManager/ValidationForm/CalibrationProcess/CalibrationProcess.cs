/*
 * Runs one calibration validation pass on a worker thread and reports each stage through the
 * system message log. It reads the factory calibration record from the unit, then reads and parses
 * the flash CSV data into the shared validation form data. It then fetches the user's details and
 * writes an XML validation file named after the unit serial. Status on the shared data ends true
 * only when no failure path or exception is hit. Whatever the outcome, the finally block writes a
 * divider and calls back to the owning form; a stop request is honoured only once, near the start.
 */
using System;
using System.Threading;

using LorbeBex;


namespace CatManager.ValidationForm.CalibrationProcess
{
	public class CalibrationProcess
	{
		/// <summary>
		/// Signalled by the owner to ask the run to stop; CheckStopping polls it without waiting.
		/// </summary>
		private ManualResetEvent _eventStop;
		/// <summary>
		/// Set by this class to acknowledge a stop request.
		/// </summary>
		private ManualResetEvent _eventStopped;
		/// <summary>
		/// Owning form that is called back when the run ends; it may be null, and then no callback
		/// is made.
		/// </summary>
		private ValidationForm mValidationFormObject;
   
		//--------------------------------------------------------------------------------
		// Function    : CalibrationProcess
		//
		// Description : Constructor.
		//

		public CalibrationProcess(ManualResetEvent eventStop, ManualResetEvent eventStopped, ValidationForm form)
		{
			// Setup class globals
			_eventStop = eventStop;
			_eventStopped = eventStopped;
			mValidationFormObject = form;
		}

		//--------------------------------------------------------------------------------
		// Function    : Run
		//
		// Description : Calibration process thread function
		//
		// Parameters  : None
		//
		// Returns     : None
		//

		public void Run()
		{
			string mszStatus;
			int mdwRetv;
			string mValue;

      
			DateTime mDispatchDate = new DateTime();
			DateTime mExpiryDate = new DateTime();
			System.Text.ASCIIEncoding mEncode = new System.Text.ASCIIEncoding();
			Byte[] mByteData;
			CatManager.CalibrationMessage.CalibrationMessage mCalibrationMessageObject;
			mszStatus = String.Empty;
			UInt32[] mFormattedDataUnsigned32;

			CatManager.EcertData.EcertData mECertData;

      
			try
			{
				mszStatus = String.Empty;
				mszStatus = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("SYSTEMMESSAGE_VALFORMCALIBPROC", "TEXT_CALIBRATION_PROCESS_STARTED");
				CatManager.SystemMessageData.SytemMessageData.Instance.Text(mszStatus, CatManager.SystemMessageData.SytemMessageData.Message.Information);

				// Clear is called before the stop check, so it runs even when the run is stopped.
				CatManager.ValidationForm.ValidationFormData.ValidationFormData.Instance.Clear();

				// This is the only stop check. Returning here still runs the finally block, so the
				// divider and form callback still happen, and Status is not set on this path.
				if (CheckStopping())
				{
					return;
				}
        
				// Status is raised here, and every later failure path lowers it again before
				// returning.
				CatManager.ValidationForm.ValidationFormData.ValidationFormData.Instance.Status = true;

				mdwRetv = 0;

				// A failed serial check returns without this method writing a message.
				if (!App.CalibrationSession.Instance.ValidateUnitSerial())
				{
					CatManager.ValidationForm.ValidationFormData.ValidationFormData.Instance.Status = false;
					return;
				}


				mCalibrationMessageObject = new CatManager.CalibrationMessage.CalibrationMessage();
       
				// Buffer of 2048 32-bit words handed to ReadFlashCSVFile by reference.
				mFormattedDataUnsigned32 = new UInt32[2048];

				mszStatus = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("SYSTEMMESSAGE_VALFORMCALIBPROC", "TEXT_READ_FACTORY_CALIBRATION_FILE");
				CatManager.SystemMessageData.SytemMessageData.Instance.Text(mszStatus, CatManager.SystemMessageData.SytemMessageData.Message.Information);

				mECertData = new CatManager.EcertData.EcertData();
				// A nonzero result is treated as failure, but it is checked only after the record
				// is stored and the dates below are derived.
				mdwRetv = CatManager.CommonMessage.CommonMessage.ReadCalSafe(ref mECertData);


				App.CalibrationSession.Instance.Ecert = mECertData;


				DateTime unixStart = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
				// Ecert.DispatchDate is taken as seconds since the Unix epoch in UTC; for example,
				// 86400 gives midnight one day after the epoch.
				mDispatchDate = unixStart.Date.AddSeconds(App.CalibrationSession.Instance.Ecert.DispatchDate);
				// Expiry comes from the session's CalSafe despatch date, not the Ecert date above,
				// plus 366 days, which is one day beyond a non-leap year.
				mExpiryDate = App.CalibrationSession.Instance.CalSafe.DespatchDate.AddDays(365 + 1);


				if (mdwRetv != 0)
				{
					mszStatus = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("SYSTEMMESSAGE_VALFORMCALIBPROC", "TEXT_FAILED_TO_READ_FACTORY_CALIBRATION");
					CatManager.SystemMessageData.SytemMessageData.Instance.Text(mszStatus, CatManager.SystemMessageData.SytemMessageData.Message.Warning);
					CatManager.ValidationForm.ValidationFormData.ValidationFormData.Instance.Status = false;
					return;
				}


				mdwRetv = mCalibrationMessageObject.ReadFlashCSVFile(ref mFormattedDataUnsigned32);
				if (mdwRetv != 0)
				{
					mszStatus = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("SYSTEMMESSAGE_VALFORMCALIBPROC", "TEXT_READ_OF_FACTORY_CALIBRATION_FILE_FAILED");
					CatManager.SystemMessageData.SytemMessageData.Instance.Text(mszStatus, CatManager.SystemMessageData.SytemMessageData.Message.Warning);
					CatManager.ValidationForm.ValidationFormData.ValidationFormData.Instance.Status = false;
					return;
				}

				// The words are repacked into bytes and decoded as ASCII, so any byte above 127
				// becomes a question mark in the parsed text.
				mByteData = LorbeBex.Utilities.Utilities.ConvertArrayU32toU8(mFormattedDataUnsigned32);

				mValue = mEncode.GetString(mByteData);

				mszStatus = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("SYSTEMMESSAGE_VALFORMCALIBPROC", "TEXT_READ_OF_FACTORY_CALIBRATION_FILE_SUCCEEDED");
				CatManager.SystemMessageData.SytemMessageData.Instance.Text(mszStatus, CatManager.SystemMessageData.SytemMessageData.Message.Information);

				// Parsing fills the flash calibration data inside the shared validation data; its
				// CalibrationDate later becomes LastFileTimeStamp.
				if ( !CatManager.ValidationForm.ValidationFormData.ValidationFormData.Instance.CalibrationData.FlashCalibrationData.ParseCommaSeparatedString(mValue) )
				{
					mszStatus = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("SYSTEMMESSAGE_VALFORMCALIBPROC", "TEXT_PARSE_OF_FACTORY_CALIBRATION_FILE_FAILED");
					CatManager.SystemMessageData.SytemMessageData.Instance.Text(mszStatus, CatManager.SystemMessageData.SytemMessageData.Message.Warning);
					CatManager.ValidationForm.ValidationFormData.ValidationFormData.Instance.Status = false;
					return;
				}

				string mszReturnResult = String.Empty;

				LorbeBex.CommonData.User userData = new LorbeBex.CommonData.User();
				// If the user check below fails, the address is built from these registry values.
				userData.ReadFromRegistry();

				bool Success = false;

				int nRetv = LorbeBex.WebServiceInterface.WebServiceInterface.Instance.UserExists(userData.UserName,
																					userData.Password,
																					ref Success,
																					ref mszReturnResult,
																					false);
				// GetUserRecord runs only when UserExists reports the user, and it fills the user
				// fields passed by reference.
				if (Success)
				{

					nRetv = LorbeBex.WebServiceInterface.WebServiceInterface.Instance.GetUserRecord(userData.mszUserName,
																					  userData.mszPassword,
																					  ref userData.mszRealName,
																					  ref userData.mszAccess,
																					  ref userData.mszCompany,
																					  ref userData.mszAddressLine1,
																					  ref userData.mszAddressLine2,
																					  ref userData.mszPostCode,
																					  ref userData.mszCounty,
																					  ref userData.mszCountry,
																					  ref userData.mszTelephone,
																					  ref userData.mszMobile,
																					  ref userData.mszSmtpMailServer,
																					  ref userData.mszEcertCount,
																					  ref userData.mszAdvanced,
																					  ref userData.mszNotification,
																					  ref userData.mszMarketingNotification,
																					  ref mszReturnResult);

				}

				// Build owner address from components
				string mszOwnerAddress = string.Empty;
				mszOwnerAddress = userData.Company;
				if (!string.IsNullOrEmpty(userData.AddressLine1)) { mszOwnerAddress = string.Concat(mszOwnerAddress, ", ", userData.AddressLine1); }
				if (!string.IsNullOrEmpty(userData.AddressLine2)) { mszOwnerAddress = string.Concat(mszOwnerAddress, ", ", userData.AddressLine2); }
				if (!string.IsNullOrEmpty(userData.County)) { mszOwnerAddress = string.Concat(mszOwnerAddress, ", ", userData.County); }
				if (!string.IsNullOrEmpty(userData.Country)) { mszOwnerAddress = string.Concat(mszOwnerAddress, ", ", userData.Country); }
				if (!string.IsNullOrEmpty(userData.PostCode)) { mszOwnerAddress = string.Concat(mszOwnerAddress, ", ", userData.PostCode); }



				// The serial is held as a byte array. Decoding it as ASCII and trimming NUL
				// characters from both ends strips fixed-width padding, so a buffer holding the
				// serial followed by zero bytes yields just the serial.
				string unitSerial = System.Text.Encoding.ASCII.GetString(App.CalibrationSession.Instance.UnitHeader.CurrentConfiguration.UnitSerialNumber);

				// Write XML file containing calibrated data from unit.
				string mszCSVFileName = String.Empty;

				char[] delimiter = new Char[] {'\0' };
				mszCSVFileName = unitSerial.Trim( delimiter );
				// The trimmed serial is passed as the file name, together with the user name,
				// owner address and both derived dates.
				CatManager.ValidationForm.ValidationFormData.ValidationFormData.Instance.CalibrationData.WriteXML(mszCSVFileName, userData.UserName, mszOwnerAddress, mDispatchDate, mExpiryDate);

				mszStatus = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("SYSTEMMESSAGE_VALFORMCALIBPROC", "TEXT_GENERATED_VALIDATION_FILE_SUCCESSFULLY");
				CatManager.SystemMessageData.SytemMessageData.Instance.Text(mszStatus, CatManager.SystemMessageData.SytemMessageData.Message.Information);

				// Set only on the successful path.
				CatManager.ValidationForm.ValidationFormData.ValidationFormData.Instance.LastFileTimeStamp = CatManager.ValidationForm.ValidationFormData.ValidationFormData.Instance.CalibrationData.FlashCalibrationData.CalibrationDate;

			}

			catch (Exception exception)
			{
				LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("ValidationCalibrationProcess.cs, Run()", exception);
				// Any exception in the steps above marks the run as failed.
				CatManager.ValidationForm.ValidationFormData.ValidationFormData.Instance.Status = false;
			}

			finally
			{
				CatManager.SystemMessageData.SytemMessageData.Instance.Divider(CatManager.SystemMessageData.SytemMessageData.Message.Information);

				// Invoke needs a created window handle, so the callback is skipped when the form
				// has none. Invoke also blocks this thread until the form's finish delegate has
				// run on the UI thread.
				if (mValidationFormObject != null)
				{
					if(mValidationFormObject.IsHandleCreated)
						mValidationFormObject.Invoke(mValidationFormObject.mCalibrationThreadFinished, new Object[] { });
				}
			}

		}
		
		//--------------------------------------------------------------------------------
		// Function    : CheckStopping
		//
		// Description : Checks to determin if the CalibrationProcess has to be stopped...
		//
		// Parameters  : None
		//
		// Returns     : true - If the CalibrationProcess has to be stopped.
		//

		private bool CheckStopping()
		{
			// A zero timeout makes this a non-blocking poll. The event is manual reset, so it
			// stays signalled after being seen.
			if (_eventStop.WaitOne(0, true))
			{
				// Notify the main application that we
				// have received a stop notification
				_eventStopped.Set();

				// return true to notify the calling process
				// that the thread has received a stop notification,
				// the calling process will then complete the
				// shutdown
				return true;
			}
			return false;
		}
	}
}
