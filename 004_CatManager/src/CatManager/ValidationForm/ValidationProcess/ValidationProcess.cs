/*
 * Runs a unit validation sequence and records the outcomes in the shared ValidationFormData
 * singleton. Run walks a fixed chain of checks: operator details from the registry, the unit
 * serial, the calibration expiry against the time service clock, and a firmware schema check that
 * may trigger PerformSoftwareUpdate. It then runs two codec control steps, high and low frequency
 * readings, power supply tests, parsing of the flash calibration CSV and, on CAT_S7 units,
 * GpsTest. Most failing steps set Status to false with a short ErrorMessage and return, and
 * cancellation is polled between steps through ProcessCancelled. The update path chains
 * GetFirmwareC6747 or GetFirmwareC6748, the matching Update method, ConvertAppFirmwareVersion and,
 * when RTC shutdown is disabled, UpdateConfiguration.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using App;
using LorbeBex.ExceptionLog;
using LorbeBex.LanguageData;
using LorbeBex.CatRegistry;
using LorbeBex.ConfigurationData;
using LorbeBex.TimeServiceInterface;
using LorbeBex.Utilities;
using CatManager.ValidationForm.ValidationFormData;
using CatManager.ValidationForm.ValidationData;
using CatManager.SystemMessageData;
using CatManager.CodecMessage;
using CatManager.CommonMessage;
using CatManager.ConfigurationMessage;
using CatManager.FirmwareMessage;
using CatManager.GpsMessage;
using CatManager.PsuMessage;
using CatManager.CalibrationMessage;
using CatManager.ValidationMessage;

namespace CatManager.ValidationForm.ValidationProcess
{
    /// <summary>
    /// Run reports completion through Control.Invoke, which marshals the call to the thread that
    /// owns the form's window handle, so Run can execute on a worker thread while the form stays
    /// responsive.
    /// </summary>
    public class ValidationProcess
    {
        private ManualResetEvent mStop;
        private ManualResetEvent mStopped;

        /// <summary>
        /// May be null; Run's finally block then skips the completion callback instead of failing.
        /// </summary>
        private ValidationForm mForm = null;

        /// <summary>
        /// Only stores its arguments; no validation work starts until Run is called.
        /// </summary>
        public ValidationProcess(ManualResetEvent eventStop,
                                 ManualResetEvent eventStopped,
                                 ValidationForm form)
        {
            this.mStop = eventStop;
            this.mStopped = eventStopped;
            this.mForm = form;
        }

        /// <summary>
        /// Each step reads or writes the ValidationFormData singleton, so its state after Run
        /// returns is the result: Status still true means no failing step set it false. Exceptions
        /// from any step land in the catch block below rather than escaping to the thread.
        /// </summary>
        public void Run()
        {
            string message;

            try
            {
                message = string.Empty;
                message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "VALIDATION_TITLE");
                // Messages are looked up by section and tag name through LanguageData and posted
                // with a severity; progress uses Information, while the failure paths below use
                // Warning or Error.
                SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);

                // Clear is called before any check or field write of this run, and Status is set
                // to true only after the first cancellation check.
                ValidationFormData.ValidationFormData.Instance.Clear();

                // Cancellation is polled only at fixed points: here, before the firmware schema
                // check, after the update, after the codec steps and before reading the flash CSV.
                // A step already running is not interrupted, so a cancel can also wait out the 2
                // second pauses.
                if (ProcessCancelled())
                {
                    return;
                }

                // Status starts true and each failing step below flips it false; ProcessCancelled
                // also sets it false but leaves ErrorMessage untouched.
                ValidationFormData.ValidationFormData.Instance.Status = true;

                // The bool results of the three registry lookups are overwritten in turn and do
                // not stop the run; if a lookup leaves its ref string untouched, the empty
                // starting value is what gets stored.
                string operatorName = string.Empty;
                bool result = CatRegistry.Instance.GetOperatorName(ref operatorName);

                ValidationFormData.ValidationFormData.Instance.ValidationData.OperatorName = operatorName;

                string description = string.Empty;
                result = CatRegistry.Instance.GetOperatorTitle(ref description);

                ValidationFormData.ValidationFormData.Instance.ValidationData.OperatorTitle = description;

                string id = string.Empty;
                result = CatRegistry.Instance.GetOperatorID(ref id);

                ValidationFormData.ValidationFormData.Instance.ValidationData.OperatorID = id;

                int messageResult = (int)CommonMessage.Error.NoError;

                // A failed ValidateUnitSerial is reported as a Communication settings error and
                // nothing further is attempted, not even the expiry check.
                result = CalibrationSession.Instance.ValidateUnitSerial();

                if (!result)
                {
                    ValidationFormData.ValidationFormData.Instance.Status = false;
                    ValidationFormData.ValidationFormData.Instance.ErrorMessage = "Communication settings";

                    return;
                }

                // ExtendedCalExpiryDate is taken as seconds after the Unix epoch in UTC. For
                // example, 90061 seconds is 1 day, 1 hour, 1 minute and 1 second, landing at
                // 01:01:01 on the day after the epoch; only the day part is compared below.
                DateTime calibrationDate = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

                calibrationDate = calibrationDate.Date.AddSeconds(CalibrationSession.Instance.Ecert.ExtendedCalExpiryDate);

                string responseMeridianUTC = string.Empty;

                DateTime customOrigin = new DateTime();

                // The time service fills customOrigin through the UTC call, and the same value is
                // later written out as the IssueDate.
                TimeServiceInterface.Instance.UTC(ref customOrigin, ref responseMeridianUTC);

                // Strictly greater on dates alone: a run on the expiry day itself passes, and from
                // the following day the run stops with ErrorMessage Outsourcing calibration rules.
                if (customOrigin.Date > calibrationDate.Date)
                {
                    message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "VALIDATION_CAL1");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);

                    message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "VALIDATION_CAL2");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);

                    ValidationFormData.ValidationFormData.Instance.Status = false;
                    ValidationFormData.ValidationFormData.Instance.ErrorMessage = "Outsourcing calibration rules";

                    return;
                }

                // The required schema comes from CalibrationSession.Version, narrowed to ushort,
                // and is compared with the unit's ConfigSchema through the Schema greater-than
                // operator; only a newer required version triggers the update.
                ConfigurationData.Schema requiredFirmwareVersion = new ConfigurationData.Schema((ushort)CalibrationSession.Instance.Version.Major, (ushort)CalibrationSession.Instance.Version.Minor);

                if (ProcessCancelled())
                {
                    return;
                }

                if (requiredFirmwareVersion > CalibrationSession.Instance.ConfigSchema)
                {
                    message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "VALIDATION_UPDATE1");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);

                    // PerformSoftwareUpdate signals failure only by setting Status to false, so
                    // the check right after it is what turns that into the Software update error.
                    // It also rewrites ConfigSchema from the unit.
                    PerformSoftwareUpdate();

                    if (!ValidationFormData.ValidationFormData.Instance.Status)
                    {
                        ValidationFormData.ValidationFormData.Instance.ErrorMessage = "Software update";
                        return;
                    }
                }

                if (ProcessCancelled())
                {
                    return;
                }

                if (messageResult != (int)CommonMessage.Error.NoError)
                {
                    message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "VALIDATION_RTC1");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Error);

                    message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "VALIDATION_RTC2");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Error);

                    ValidationFormData.ValidationFormData.Instance.Status = false;
                    ValidationFormData.ValidationFormData.Instance.ErrorMessage = "RTC time";
                    return;
                }

                // One codec object serves both control calls: the call with 0 follows the LED
                // message and the call with 1 follows the sounder message. A code other than
                // NoError from either stops the run with LED Test or Sounder Test.
                CodecMessage.CodecMessage codecMessage = new CodecMessage.CodecMessage();

                message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "VALIDATION_LED1");
                SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);

                messageResult = codecMessage.Control(0);

                if (messageResult != (int)CodecMessage.Error.NoError)
                {
                    message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "VALIDATION_LED2");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Error);

                    message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "VALIDATION_LED3");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Error);

                    ValidationFormData.ValidationFormData.Instance.Status = false;
                    ValidationFormData.ValidationFormData.Instance.ErrorMessage = "LED Test";

                    return;
                }

                // Blocks the calling thread for 2 seconds between the codec steps; the Cancel flag
                // is not read during the pause.
                Thread.Sleep(2000);

                message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "VALIDATION_SOUNDER1");
                SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);

                messageResult = codecMessage.Control(1);
                if (messageResult != (int)CodecMessage.Error.NoError)
                {
                    message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "VALIDATION_SOUNDER2");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Error);

                    message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "VALIDATION_SOUNDER3");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Error);

                    ValidationFormData.ValidationFormData.Instance.Status = false;
                    ValidationFormData.ValidationFormData.Instance.ErrorMessage = "Sounder Test";

                    return;
                }

                Thread.Sleep(2000);

                if (ProcessCancelled())
                {
                    return;
                }

                ValidationMessage.ValidationMessage validationMessage = new ValidationMessage.ValidationMessage();

                FlashCalibrationData.FlashCalibrationData flashCalibrationData = ValidationFormData.ValidationFormData.Instance.ValidationData.FlashCalibrationData;
                // The unit serial bytes are decoded as ASCII and NUL characters are trimmed from
                // both ends, so a buffer holding ABC followed by NUL bytes yields ABC.
                flashCalibrationData.SerialNumber = Encoding.ASCII.GetString(CalibrationSession.Instance.UnitHeader.CurrentConfiguration.UnitSerialNumber).Trim((char)0x00);
                // The pattern puts the day first, then the month, a four digit year and a 24 hour
                // time.
                ValidationFormData.ValidationFormData.Instance.ValidationData.IssueDate = customOrigin.ToString("dd/MM/yyyy HH:mm:ss");

                ValidationFrequencyData frequencyData = new ValidationFrequencyData();

                // The same frequencyData instance is passed by ref to both Send calls, and the
                // High reading is handed to HighFrequencyData.Copy before the Low call reuses it.
                // Both failures set the same ErrorMessage, Frequency, so the message alone does
                // not tell them apart.
                messageResult = validationMessage.Send(ValidationMessage.ValidationMessage.Frequency.High, ref frequencyData);
                if (messageResult != (int)CommonMessage.Error.NoError)
                {
                    ValidationFormData.ValidationFormData.Instance.Status = false;
                    ValidationFormData.ValidationFormData.Instance.ErrorMessage = "Frequency";

                    return;
                }
                ValidationFormData.ValidationFormData.Instance.ValidationData.HighFrequencyData.Copy(frequencyData);

                messageResult = validationMessage.Send(ValidationMessage.ValidationMessage.Frequency.Low, ref frequencyData);
                if (messageResult != (int)CommonMessage.Error.NoError)
                {
                    ValidationFormData.ValidationFormData.Instance.Status = false;
                    ValidationFormData.ValidationFormData.Instance.ErrorMessage = "Frequency";

                    return;
                }
                ValidationFormData.ValidationFormData.Instance.ValidationData.LowFrequencyData.Copy(frequencyData);

                PsuMessage.PsuMessage powerSupplyMessage = new PsuMessage.PsuMessage();

                // BatteryLevelTest is set true without a test call. The two voltage tests share
                // messageResult by ref and it is checked only once after both, so the value it
                // holds after the second call decides whether the System error is raised; each
                // Test's bool return is stored in its own field.
                ValidationFormData.ValidationFormData.Instance.ValidationData.PowerSystemTest.BatteryLevelTest = true;
                ValidationFormData.ValidationFormData.Instance.ValidationData.PowerSystemTest.ThreePointThreeVoltTest = powerSupplyMessage.Test(PsuMessage.PsuMessage.PowerSupplyTest.ThreeVoltTest, ref messageResult);
                ValidationFormData.ValidationFormData.Instance.ValidationData.PowerSystemTest.FourVoltTest = powerSupplyMessage.Test(PsuMessage.PsuMessage.PowerSupplyTest.FourVoltTest, ref messageResult);

                if (messageResult != (int)CommonMessage.Error.NoError)
                {
                    message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "VALIDATION_SYSTEM1");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Error);

                    ValidationFormData.ValidationFormData.Instance.Status = false;
                    ValidationFormData.ValidationFormData.Instance.ErrorMessage = "System";

                    return;
                }

                message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "VALIDATION_CALIBRATION1");
                SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);

                CalibrationMessage.CalibrationMessage calibrationMessage = new CalibrationMessage.CalibrationMessage();

                if (ProcessCancelled())
                {
                    return;
                }

                // The 2048 word buffer is passed by ref for ReadFlashCSVFile to fill; a failed
                // read stops the run with ErrorMessage Calibration.
                UInt32[] data = new UInt32[2048];

                messageResult = calibrationMessage.ReadFlashCSVFile(ref data);

                if (messageResult != (int)CommonMessage.Error.NoError)
                {
                    message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "VALIDATION_CALIBRATION2");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Error);

                    ValidationFormData.ValidationFormData.Instance.Status = false;
                    ValidationFormData.ValidationFormData.Instance.ErrorMessage = "Calibration";

                    return;
                }

                // The whole UInt32 buffer is turned into bytes and decoded as ASCII text, which
                // ParseCommaSeparatedString then parses into the flash calibration fields; a false
                // result stops the run with Invalid calibration data.
                byte[] raw = Utilities.ConvertArrayU32toU8(data);

                string csvData = Encoding.ASCII.GetString(raw);

                message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "VALIDATION_CALIBRATION3");
                SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);

                bool calResult = ValidationFormData.ValidationFormData.Instance.ValidationData.FlashCalibrationData.ParseCommaSeparatedString(csvData);

                if (calResult != true)
                {
                    message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "VALIDATION_CALIBRATION4");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Error);

                    ValidationFormData.ValidationFormData.Instance.Status = false;
                    ValidationFormData.ValidationFormData.Instance.ErrorMessage = "Invalid calibration data";

                    return;
                }

                message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "VALIDATION_CALIBRATION5");
                SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);

                // LastFileTimeStamp is taken from the CalibrationDate just parsed, so it is only
                // set on runs that got past the parse.
                ValidationFormData.ValidationFormData.Instance.LastFileTimeStamp = ValidationFormData.ValidationFormData.Instance.ValidationData.FlashCalibrationData.CalibrationDate;

                // Only CAT_S7 units run the GPS sequence, and any other product type is marked as
                // passing GPS. A GPS failure is recorded in GpsTest.Status alone and leaves the
                // overall Status true.
                if (CalibrationSession.Instance.UnitHeader.CurrentConfiguration.ProductType == ConfigurationData.ProductType.CAT_S7)
                {
                    int retValue = GpsTest();
                }
                else
                {
                    ValidationFormData.ValidationFormData.Instance.ValidationData.GpsTest.Status = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception from a step ends the run here with ErrorMessage Validation,
                // replacing whatever Status the steps had set.
                ExceptionLog.Instance.Write("Validation thread run", ex);

                ValidationFormData.ValidationFormData.Instance.Status = false;
                ValidationFormData.ValidationFormData.Instance.ErrorMessage = "Validation";
            }
            finally
            {
                // The finally block runs on every exit, including early returns and cancellation,
                // so each run ends with a divider.
                SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);

                // Invoke needs a created window handle, so without one the form is not told that
                // the run ended. Invoke blocks until mValidationThreadFinished returns on the
                // form's thread, and it passes no arguments.
                if (mForm != null && mForm.IsHandleCreated)
                {
                    mForm.Invoke(mForm.mValidationThreadFinished, new object[0]);
                }
            }
        }

        /// <summary>
        /// Steps the GPS through power on, module detection, firmware read, SBAS enable, SBAS state
        /// read, a 1 second wait and power off, logging GPS_OK or GPS_FAIL after each. The first
        /// failing step sets GpsTest.Status false and returns -1, while reaching the end sets it
        /// true and returns the NoError code left by ReadSbas. Units that are not CAT_S7 return
        /// NoError at once and leave GpsTest.Status untouched.
        /// </summary>
        public int GpsTest()
        {
            int retValue = (int)GpsMessage.Error.NoError;

            try
            {
                if (CalibrationSession.Instance.UnitHeader.CurrentConfiguration.ProductType != ConfigurationData.ProductType.CAT_S7)
                {
                    return retValue;
                }

                string message = string.Empty;

                message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "GPS");
                SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);

                CodecMessage.CodecMessage codecMessage = new CodecMessage.CodecMessage();

                message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "GPS_OFF");
                SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);

                bool result = false;
                string error = string.Empty;

                // Power on is judged by the result flag, not by a return code. On failure the
                // error text is logged after the GPS_FAIL tag, and the codec is sent Control(1),
                // the same value Run uses after the sounder message.
                GpsMessage.GpsMessage.On(ref result, ref error);

                if (result == true)
                {
                    message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "GPS_OK");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);

                }
                else
                {
                    message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "GPS_FAIL");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);

                    SytemMessageData.Instance.Text(error, SytemMessageData.Message.Warning);

                    codecMessage.Control(1);

                    ValidationFormData.ValidationFormData.Instance.ValidationData.GpsTest.Status = false;

                    return -1;
                }

                message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "GPS_CHECK");
                SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);

                GpsMessage.Module module;
                // Detection passes only when the code is NoError and a known module is reported;
                // module is kept for the SBAS state check further down.
                retValue = (int)GpsMessage.GpsMessage.TryDetect(out module);
                if ((retValue == (int)GpsMessage.Error.NoError) && (module != GpsMessage.Module.Unknown))
                {
                    message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "GPS_OK");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);
                }
                else
                {
                    message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "GPS_FAIL");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);

                    ValidationFormData.ValidationFormData.Instance.ValidationData.GpsTest.Status = false;

                    return -1;
                }

                message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "GPS_FIRMWARE");
                SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);

                string firmwareVersion = string.Empty;

                // Only the return code decides this step; the firmware text goes no further than
                // this method.
                retValue = GpsMessage.GpsMessage.Firmware(ref firmwareVersion);

                if (retValue == (int)GpsMessage.Error.NoError)
                {
                    message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "GPS_OK");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);
                }
                else
                {
                    message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "GPS_FAIL");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);

                    ValidationFormData.ValidationFormData.Instance.ValidationData.GpsTest.Status = false;

                    return -1;
                }

                message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "GPS_SBAS");
                SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);

                // SbasOn's return code lands in retValue, but this step, like power on and off, is
                // judged by the result flag.
                retValue = GpsMessage.GpsMessage.SbasOn(ref result, ref error);

                if (result == true)
                {
                    message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "GPS_OK");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);
                }
                else
                {
                    message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "GPS_FAIL");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);

                    SytemMessageData.Instance.Text(error, SytemMessageData.Message.Warning);

                    ValidationFormData.ValidationFormData.Instance.ValidationData.GpsTest.Status = false;

                    return -1;
                }

                message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "GPS_SBAS_CHECK");
                SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);

                uint state = 0;
                retValue = GpsMessage.GpsMessage.ReadSbas(ref state);

                if (retValue == (int)GpsMessage.Error.NoError)
                {
                    message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "GPS_OK");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);

                    // When ReadSbas succeeds, a CamM8 module is always reported as SBAS on
                    // whatever state was read. For other modules 1 reports on and 0 reports off,
                    // and any other value logs neither message but still counts as a pass.
                    if ((module == GpsMessage.Module.CamM8) || (state == 1))
                    {
                        message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "GPS_SBAS_ON");
                        SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);
                    }
                    else if (state == 0)
                    {
                        message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "GPS_SBAS_OFF");
                        SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);
                    }
                }
                else
                {
                    message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "GPS_FAIL");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);

                    ValidationFormData.ValidationFormData.Instance.ValidationData.GpsTest.Status = false;

                    return -1;
                }

                // Waits 1 second before powering the GPS off.
                Thread.Sleep(1000);

                message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "GPS_OFF");
                SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);

                // Power off is the last step, and its failure still marks the GPS test failed even
                // when every earlier check passed.
                GpsMessage.GpsMessage.Off(ref result, ref error);

                if (result == true)
                {
                    message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "GPS_OK");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);
                }
                else
                {
                    message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "GPS_FAIL");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);

                    SytemMessageData.Instance.Text(error, SytemMessageData.Message.Warning);

                    ValidationFormData.ValidationFormData.Instance.ValidationData.GpsTest.Status = false;

                    return -1;
                }

                ValidationFormData.ValidationFormData.Instance.ValidationData.GpsTest.Status = true;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("GPS Test", ex);
            }

            return retValue;

        }

        /// <summary>
        /// Finds a firmware file for the unit's hardware, sends it with the matching Update method,
        /// refreshes ConfigSchema from the unit and, when RTC shutdown is disabled, enables it and
        /// rewrites the configuration. It returns nothing, and every failure is signalled by
        /// setting Status to false, which Run checks. Hardware other than Zc6747 and Zc6748 skips
        /// the firmware part and goes straight to the schema refresh.
        /// </summary>
        private void PerformSoftwareUpdate()
        {
            int retValue = (int)CommonMessage.Error.NoError;
            try
            {
                // product is the name of the hardware enum value, so for Zc6747 the file search
                // pattern becomes Firmware_Zc6747_*.fwr and a matching file's Product must equal
                // Zc6747.
                string product = CalibrationSession.Instance.UnitHeader.CurrentConfiguration.Hardware.ToString();

                bool result = false;
                string message = string.Empty;


                switch (CalibrationSession.Instance.UnitHeader.CurrentConfiguration.Hardware)
                {
                    case ConfigurationData.Hardware.Zc6747:
                        C6747FirmwareVersion firmwareVersionC6747 = new C6747FirmwareVersion();
                        result = GetFirmwareC6747(product, ref firmwareVersionC6747);

                        // For a missing file, both the no-file notice and the GPS_FAIL tag are
                        // logged as warnings, and Status false makes Run report Software update.
                        if (!result)
                        {
                            message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "VALIDATION_UPDATE_NOFILE");
                            SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);

                            message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "GPS_FAIL");
                            SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);

                            ValidationFormData.ValidationFormData.Instance.Status = false;

                            return;
                        }

                        message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "VALIDATION_UPDATE_FOUND");
                        SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);

                        retValue = UpdateC6747FirmwareVersion(firmwareVersionC6747, product);

                        // A code other than NoError from the update returns here, so
                        // ConvertAppFirmwareVersion and the RTC step are not reached.
                        if (retValue != (int)CommonMessage.Error.NoError)
                        {
                            message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "VALIDATION_UPDATE_FAILED");
                            SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);

                            message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "GPS_FAIL");
                            SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);

                            ValidationFormData.ValidationFormData.Instance.Status = false;

                            return;
                        }
                        break;
                    // Same flow for Zc6748, except that the update also takes the
                    // disablePhyRamSectors flag.
                    case ConfigurationData.Hardware.Zc6748:
                        C6748FirmwareVersion firmwareVersionC6748 = new C6748FirmwareVersion();
                        result = GetFirmwareC6748(product, ref firmwareVersionC6748);

                        if (!result)
                        {
                            message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "VALIDATION_UPDATE_NOFILE");
                            SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);

                            message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "GPS_FAIL");
                            SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);

                            ValidationFormData.ValidationFormData.Instance.Status = false;

                            return;
                        }

                        message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "VALIDATION_UPDATE_FOUND");
                        SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);

                        // Starts false and is passed by ref so that UpdateSoftware can set it.
                        bool disablePhyRamSectors = false;
                        retValue = UpdateC6748FirmwareVersion(firmwareVersionC6748, product, ref disablePhyRamSectors);

                        if (retValue != (int)CommonMessage.Error.NoError)
                        {
                            message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "VALIDATION_UPDATE_FAILED");
                            SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);

                            message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "GPS_FAIL");
                            SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);

                            ValidationFormData.ValidationFormData.Instance.Status = false;

                            return;
                        }
                        break;
                }

                // Runs after the firmware step, so ConfigSchema is rebuilt from the version sector
                // the unit reports now.
                int version = ConvertAppFirmwareVersion();

                // RtcShutdown is switched to Enabled on the session's CurrentConfiguration before
                // UpdateConfiguration writes it, so the in-memory value stays Enabled even if the
                // write fails.
                if (CalibrationSession.Instance.UnitHeader.CurrentConfiguration.RtcShutdown == ConfigurationData.RtcShutdown.Disabled)
                {
                    CalibrationSession.Instance.UnitHeader.CurrentConfiguration.RtcShutdown = ConfigurationData.RtcShutdown.Enabled;
                    retValue = UpdateConfiguration(CalibrationSession.Instance.UnitHeader.CurrentConfiguration, CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.Configuration, CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.UserInformation);

                    if (retValue != (int)CommonMessage.Error.NoError)
                    {
                        message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "RECONFIG_FAILED");
                        SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);

                        ValidationFormData.ValidationFormData.Instance.Status = false;

                        return;
                    }

                    // Logged only once the configuration write has succeeded, and before the unit
                    // is read back.
                    message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "VALIDATION_UPDATE_RECONFIG");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);

                    ConfigurationData.UnitConfiguration unitConfiguration = new ConfigurationData.UnitConfiguration();
                    ConfigurationData.UnitConfigurationSettings unitConfigurationSettings = new ConfigurationData.UnitConfigurationSettings();

                    retValue = CommonMessage.CommonMessage.ReadUnitInformation(ref unitConfiguration, ref unitConfigurationSettings);

                    // The session header is replaced only when ReadUnitInformation reports no
                    // error.
                    if (retValue != (int)CommonMessage.Error.NoError)
                    {
                        message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "RECONFIG_FAILED");
                        SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);

                        message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "GPS_FAIL");
                        SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);

                        ValidationFormData.ValidationFormData.Instance.Status = false;

                        return;
                    }

                    CalibrationSession.Instance.UnitHeader.CurrentConfiguration = unitConfiguration;
                    CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings = unitConfigurationSettings;
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Validation thread run", ex);

                ValidationFormData.ValidationFormData.Instance.Status = false;
            }
        }

        /// <summary>
        /// Creates a C6747FirmwareMessage, passes it the firmware version found in the data folder
        /// and the product name, and returns the code from UpdateSoftware; exceptions are logged
        /// under Validation thread run.
        /// </summary>
        private int UpdateC6747FirmwareVersion(C6747FirmwareVersion existingFirmwareVersion, string productMatch)
        {
            int retValue = (int)CommonMessage.Error.NoError;
            try
            {
                C6747FirmwareMessage firmwareMessage = new C6747FirmwareMessage();

                retValue = firmwareMessage.UpdateSoftware(existingFirmwareVersion, productMatch);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Validation thread run", ex);
            }

            return retValue;
        }

        /// <summary>
        /// Works like the C6747 wrapper, and also passes the ref flag through to the C6748
        /// UpdateSoftware so that its value reaches the caller.
        /// </summary>
        private int UpdateC6748FirmwareVersion(C6748FirmwareVersion existingFirmwareVersion, string productMatch, ref bool disablePhyRamSectors)
        {
            int retValue = (int)CommonMessage.Error.NoError;
            try
            {
                C6748FirmwareMessage firmwareMessage = new C6748FirmwareMessage();

                retValue = firmwareMessage.UpdateSoftware(existingFirmwareVersion, productMatch, ref disablePhyRamSectors);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Validation thread run", ex);
            }

            return retValue;
        }

        /// <summary>
        /// Retrieve firmware detail for C6747 platform from the data folder
        /// </summary>
        /// <param name="product"> Expected Product Name</param>
        private bool GetFirmwareC6747(string product, ref C6747FirmwareVersion existingFirmwareVersion)
        {
            bool result = false;

            try
            {
                string message = string.Empty;
                message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "VALIDATION_UPDATE_CHECK");
                SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);

                string firmwareFolder = string.Empty;
                // The folder lookup's bool is not checked; a folder that cannot be searched makes
                // Directory.GetFiles throw, which the inner catch turns into a false return after
                // logging VALIDATION_UPDATE_ERROR.
                bool retValue = CatRegistry.Instance.GetDataFolder(ref firmwareFolder);

                string[] files;
                try
                {
                    //
                    // Search the files with specified extension
                    //
                    string firmwareFileExtn = string.Format("Firmware_{0}_*.fwr", product);
                    // AllDirectories extends the search to every subfolder of the data folder, and
                    // the returned paths are not sorted here, so which file is tried first follows
                    // the file system order.
                    files = Directory.GetFiles(firmwareFolder, firmwareFileExtn, SearchOption.AllDirectories);
                }
                catch (Exception ex)
                {
                    ExceptionLog.Instance.Write("GetFirmware - unexpected error", ex);

                    message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "VALIDATION_UPDATE_ERROR");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Error);

                    return false;
                }

                // Try to read each one in turn until we find files that matches

                foreach (string filePath in files)
                {
                    // Each candidate is read into a fresh object, and the first one whose Product
                    // equals product wins: its five version fields are copied into the caller's
                    // object and the loop stops. With no match or no files, result stays false.
                    C6747FirmwareVersion firmwareInformation = new C6747FirmwareVersion();
                    firmwareInformation.Read(filePath);

                    if (firmwareInformation.Product == product)
                    {
                        existingFirmwareVersion.OverallVersion = firmwareInformation.OverallVersion;
                        existingFirmwareVersion.CatVersion = firmwareInformation.CatVersion;
                        existingFirmwareVersion.USB1Version = firmwareInformation.USB1Version;
                        existingFirmwareVersion.USB2Version = firmwareInformation.USB2Version;
                        existingFirmwareVersion.BootloaderVersion = firmwareInformation.BootloaderVersion;

                        result = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("GetLatestFirmware", ex);
            }

            return result;
        }

        /// <summary>
        /// Retrieve firmware detail for C6748 platform from the data folder
        /// </summary>
        /// <param name="product"> Expected Product Name</param>
        private bool GetFirmwareC6748(string product, ref C6748FirmwareVersion existingFirmwareVersion)
        {
            bool result = false;

            try
            {
                string message = string.Empty;
                message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "VALIDATION_UPDATE_CHECK");
                SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);

                string firmwareFolder = string.Empty;
                // As in the C6747 search, the folder lookup's bool is ignored and any search
                // failure returns false through the inner catch.
                bool retValue = CatRegistry.Instance.GetDataFolder(ref firmwareFolder);

                string[] files;
                try
                {
                    //
                    // Search the files with specified extension
                    //
                    string firmwareFileExtn = string.Format("Firmware_{0}_*.fwr", product);
                    // Uses the same Firmware_product_*.fwr pattern across all subfolders, so the
                    // file naming is shared with the C6747 search.
                    files = Directory.GetFiles(firmwareFolder, firmwareFileExtn, SearchOption.AllDirectories);
                }
                catch (Exception ex)
                {
                    ExceptionLog.Instance.Write("GetFirmware - unexpected error", ex);

                    message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "VALIDATION_UPDATE_ERROR");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Error);

                    return false;
                }

                // Try to read each one in turn until we find files that matches

                foreach (string filePath in files)
                {
                    // Matches on Product like the C6747 search, but also copies ReservedVersion
                    // and BleVersion along with the five shared version fields.
                    C6748FirmwareVersion firmwareInformation = new C6748FirmwareVersion();
                    firmwareInformation.Read(filePath);

                    if (firmwareInformation.Product == product)
                    {
                        existingFirmwareVersion.OverallVersion = firmwareInformation.OverallVersion;
                        existingFirmwareVersion.CatVersion = firmwareInformation.CatVersion;
                        existingFirmwareVersion.USB1Version = firmwareInformation.USB1Version;
                        existingFirmwareVersion.USB2Version = firmwareInformation.USB2Version;
                        existingFirmwareVersion.BootloaderVersion = firmwareInformation.BootloaderVersion;
                        existingFirmwareVersion.ReservedVersion = firmwareInformation.ReservedVersion;
                        existingFirmwareVersion.BleVersion = firmwareInformation.BleVersion;

                        result = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("GetLatestFirmware", ex);
            }

            return result;
        }

        /// <summary>
        /// Reads the application firmware version sector from the unit and splits OverallVersion by
        /// hundreds into major and minor, writing both straight into
        /// CalibrationSession.ConfigSchema. For example, 215 gives major 2 and minor 15, and 1203
        /// gives 12 and 3. Hardware outside the two cases leaves both at 0, and ConfigSchema is set
        /// to those zeros.
        /// </summary>
        private int ConvertAppFirmwareVersion()
        {
            int retValue = (int)CommonMessage.Error.NoError;
            try
            {
                UInt16 major = 0;
                UInt16 minor = 0;

                switch (CalibrationSession.Instance.UnitHeader.CurrentConfiguration.Hardware)
                {
                    case ConfigurationData.Hardware.Zc6747:
                        C6747FirmwareMessage old_firmwareMessage = new C6747FirmwareMessage();
                        C6747FirmwareVersion old_firmwareVersion = new C6747FirmwareVersion();

                        old_firmwareMessage.ReadAppFirmwareVersionSector(ref old_firmwareVersion);

                        major = (UInt16)(old_firmwareVersion.OverallVersion / 100);
                        // minor is what remains after removing the whole hundreds, which for
                        // non-negative versions equals OverallVersion modulo 100.
                        minor = (UInt16)(old_firmwareVersion.OverallVersion - (major * 100));

                        break;
                    case ConfigurationData.Hardware.Zc6748:
                        C6748FirmwareMessage firmwareMessage = new C6748FirmwareMessage();
                        C6748FirmwareVersion firmwareVersion = new C6748FirmwareVersion();

                        firmwareMessage.ReadAppFirmwareVersionSector(ref firmwareVersion);

                        major = (UInt16)(firmwareVersion.OverallVersion / 100);
                        minor = (UInt16)(firmwareVersion.OverallVersion - (major * 100));

                        break;
                    default:
                        break;
                }

                CalibrationSession.Instance.ConfigSchema.Major = major;
                CalibrationSession.Instance.ConfigSchema.Minor = minor;


            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Convert application firmware version", ex);
            }

            return retValue;
        }

        /// <summary>
        /// Writes configuration to the unit's UpdatedConfiguration block and the perpetual pair to
        /// the UserSettings block. Before that it runs ReadCFI and makes sure UpdatedConfiguration
        /// already holds a valid configuration. ReadCFI, the factory read and every write return
        /// early on a code other than NoError, which skips the later writes.
        /// </summary>
        private int UpdateConfiguration(ConfigurationData.UnitConfiguration configuration, ConfigurationData.UnitConfiguration perpetualConfiguration, ConfigurationData.UnitUserInformation perpetualSettings)
        {
            int retValue = (int)CommonMessage.Error.NoError;
            try
            {
                ConfigurationMessage.ConfigurationMessage message = new ConfigurationMessage.ConfigurationMessage();

                //
                // Initialise the CFI
                //

                retValue = message.ReadCFI();

                // Without a successful ReadCFI nothing is read from or written to the unit.
                if (retValue != (int)ConfigurationMessage.ConfigurationMessage.Error.NoError)
                {
                    return retValue;
                }

                //
                // Check if there is an valid updated configuration.
                // If this is not valid then update it from the factory defaults
                //

                ConfigurationData.UnitConfiguration unitConfiguration = new ConfigurationData.UnitConfiguration();
                ConfigurationData.UnitUserInformation unitSettings = new ConfigurationData.UnitUserInformation();

                retValue = message.ReadSector(ConfigurationMessage.ConfigurationMessage.ConfigurationBlock.UpdatedConfiguration, ref unitConfiguration, ref unitSettings);

                // Validity is decided by IsValid on what was read, not by the ReadSector return
                // code.
                bool isValidConfiguration = unitConfiguration.IsValid();

                if (!isValidConfiguration)
                {
                    //
                    //Updated configuration is not valid, recover it from the factory configuration
                    //
                    string message_tag = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "GPS_FAIL");
                    SytemMessageData.Instance.Text(message_tag, SytemMessageData.Message.Error);

                    // Recovery copies the factory block into UpdatedConfiguration, which the
                    // caller's configuration then overwrites below.
                    retValue = message.ReadSector(ConfigurationMessage.ConfigurationMessage.ConfigurationBlock.FactoryConfiguration, ref unitConfiguration, ref unitSettings);

                    if (retValue != (int)CommonMessage.Error.NoError)
                    {
                        return retValue;
                    }

                    retValue = message.WriteSector(ConfigurationMessage.ConfigurationMessage.ConfigurationBlock.UpdatedConfiguration, unitConfiguration, unitSettings);

                    if (retValue != (int)CommonMessage.Error.NoError)
                    {
                        return retValue;
                    }
                }


                //
                // Write the updated configuration
                //

                ConfigurationData.UnitUserInformation unitSetting = new ConfigurationData.UnitUserInformation();

                // UpdatedConfiguration is written with the given configuration and a newly
                // constructed UnitUserInformation, not with perpetualSettings; those go only to
                // the UserSettings block.
                retValue = message.WriteSector(ConfigurationMessage.ConfigurationMessage.ConfigurationBlock.UpdatedConfiguration, configuration, unitSetting);
                if (retValue != (int)CommonMessage.Error.NoError)
                {
                    return retValue;
                }

                //
                // Write the user configuration
                //

                retValue = message.WriteSector(ConfigurationMessage.ConfigurationMessage.ConfigurationBlock.UserSettings, perpetualConfiguration, perpetualSettings);

                // A failed UserSettings write returns its code after UpdatedConfiguration has
                // already been written.
                if (retValue != (int)CommonMessage.Error.NoError)
                {
                    return retValue;
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Update configuration", ex);
            }

            return retValue;
        }

        /// <summary>
        /// Reads the Cancel flag on the shared form data. When it is set, the method logs
        /// VALIDATION_CANCELLED, sets Status false and returns true so that Run returns at once.
        /// ErrorMessage is left as it was, and Run's finally block still notifies the form.
        /// </summary>
        private bool ProcessCancelled()
        {
            if (ValidationFormData.ValidationFormData.Instance.Cancel == true)
            {
                string message = LanguageData.Instance.GetTagFromName("VALIDATION_THREAD", "VALIDATION_CANCELLED");
                SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);

                ValidationFormData.ValidationFormData.Instance.Status = false;

                return true;
            }
            return false;
        }
    }
}
