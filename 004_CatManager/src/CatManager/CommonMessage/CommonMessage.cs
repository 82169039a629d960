/*
 * Reads and writes unit data over the USB link through static methods that each return CATDLL_OK
 * or the first failing status code. Configuration and eCert reads go through message objects, and
 * each method calls ReadCFI before any sector access. Clock reads and writes build a raw command
 * in the shared UsbInterface buffers, send it and read fields back by index. ReadUnitInformation
 * repairs an invalid updated-configuration block from the factory block. ReadCalSafe fills an
 * uninitialised eCert block from the calibration CSV stored in flash, and every method catches
 * exceptions, logs them and returns the last status it held.
 */
using System;

using LorbeBex.ExceptionLog;
using LorbeBex.Global;
using LorbeBex.Utilities;
using LorbeBex.UsbInterface;

using CatManager.ConfigurationMessage;
using LorbeBex.ConfigurationData;

using LorbeBex.CommonData;

using CatManager.CalibrationMessage;
using CatManager.FlashCalibrationData;

using CatManager.EcertMessage;
using CatManager.EcertData;

namespace CatManager.CommonMessage
{
    /// <summary>
    /// Holds no state; all work is done in static methods, so the empty constructor is never needed
    /// by callers.
    /// </summary>
    public class CommonMessage
    {
        // constructor
        public CommonMessage()
        {
        }

        /// <summary>
        /// Fetches the factory configuration block straight into the caller's reference, with no
        /// validity check; if ReadCFI fails, the sector is not read and factoryConfiguration is
        /// left as passed in.
        /// </summary>
        static public int ReadUnitFactoryInformation(
            ref ConfigurationData.UnitConfiguration factoryConfiguration)
        {
            int retVal       = Constants.CATDLL_OK;
            try
            {
                ConfigurationMessage.ConfigurationMessage ConfigMsg = 
                    new ConfigurationMessage.ConfigurationMessage();
                ConfigurationData.UnitUserInformation uui = new ConfigurationData.UnitUserInformation();
                ConfigurationData.UnitConfiguration config = new ConfigurationData.UnitConfiguration();

                retVal = ConfigMsg.ReadCFI();
                if (retVal != Constants.CATDLL_OK)
                {
                    return retVal;
                }

                retVal = ConfigMsg.ReadSector(
                    ConfigurationMessage.ConfigurationMessage.ConfigurationBlock.FactoryConfiguration,
                        ref factoryConfiguration, ref uui);
                if(retVal != Constants.CATDLL_OK)
                {
                    return retVal;
                }
            }
            catch(Exception ex)
            {
                // proccessing exception
                ExceptionLog.Instance.Write("StenogatManager: CommonMessage: Error reading unit information", ex);
            }
            // When an exception is caught, the returned code is whichever status was last
            // assigned, which is still CATDLL_OK if the throw came before any call returned.
            return retVal;
        }

        /// <summary>
        /// Returns the working configuration and the user settings, preferring the updated block;
        /// when that block fails IsValid, the factory block is read and copied into the updated
        /// block, so later calls find a valid copy there.
        /// </summary>
        static public int ReadUnitInformation(
            ref ConfigurationData.UnitConfiguration currentConfiguration, 
            ref ConfigurationData.UnitConfigurationSettings currentConfigurationSettings)
        {
            int retVal = Constants.CATDLL_OK;
            try
            {
                ConfigurationMessage.ConfigurationMessage ConfigMsg = 
                    new ConfigurationMessage.ConfigurationMessage();
                ConfigurationData.UnitUserInformation uui = new ConfigurationData.UnitUserInformation();
                ConfigurationData.UnitConfiguration config = new ConfigurationData.UnitConfiguration();

                retVal = ConfigMsg.ReadCFI();
                if (retVal != Constants.CATDLL_OK)
                {
                    return retVal;
                }

                retVal = ConfigMsg.ReadSector(
                    ConfigurationMessage.ConfigurationMessage.ConfigurationBlock.UpdatedConfiguration,
						ref config,
						ref uui);
                // The return code of the read above is not tested; whether the updated block is
                // usable is decided only by IsValid on what was read.
                bool valid = config.IsValid();
                if(!valid)
                {
                    retVal = ConfigMsg.ReadSector(
                        ConfigurationMessage.ConfigurationMessage.ConfigurationBlock.FactoryConfiguration,
                            ref config, ref uui);
                    if(retVal != Constants.CATDLL_OK)
                    {
                        return retVal;
                    }
                    // Stores the factory values as the updated configuration; a failure here
                    // returns before currentConfiguration is set, so the caller's value stays as
                    // passed in.
                    retVal = ConfigMsg.WriteSector(
                        ConfigurationMessage.ConfigurationMessage.ConfigurationBlock.UpdatedConfiguration,
                        config, uui);
                    if (retVal != Constants.CATDLL_OK)
                    {
                        return retVal;
                    }
                }
                currentConfiguration = config;

                // The ref argument rebinds config, so currentConfiguration keeps the value
                // assigned above.
                retVal = ConfigMsg.ReadSector(
                    ConfigurationMessage.ConfigurationMessage.ConfigurationBlock.UserSettings,
						ref config,
						ref uui);
                if (retVal != Constants.CATDLL_OK)
                {
                    return retVal;
                }
                // Both parts of the settings come from the user-settings block, not from the
                // blocks used to fill currentConfiguration.
                currentConfigurationSettings.Configuration = config;
                currentConfigurationSettings.UserInformation = uui;

            }
            catch(Exception ex)
            {
                // proccessing exception
                ExceptionLog.Instance.Write("StenogatManager: CommonMessage: Error reading unit information", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Queries the unit's real-time clock and copies its fields into RTC; the result is the
        /// SendCommand status, and the response status word is read but does not change it.
        /// </summary>
        static public int ReadRTC(
            ref TimeDate RTC)
        {
            int retVal = Constants.CATDLL_OK;
            try
            {
                // Clears and reinitialises the shared command and response buffers so fields left
                // by an earlier message do not leak into this one.
                UsbInterface.ResetMessageBuffers();
                UsbInterface.InitCommandMessage();
                UsbInterface.InitResponseMessage();

                uint interface1 = (uint)CommandHandler.InterfacesType.Com;
                // command for reading the real time clock
                uint command  = (uint)CommandHandler.StandardCommand.GetRtc;

                UsbInterface.SetCommandMessage((int)CommandHandler.StandardComms.InterfaceType, interface1);
                UsbInterface.SetCommandMessage((int)CommandHandler.StandardComms.CommandType2, 
                    (uint)CommandHandler.CommandType2.RealTimeClock);
                UsbInterface.SetCommandMessage((int)CommandHandler.StandardComms.Command, command);

                // SendCommand fills the response buffer that the reads below take their fields
                // from; its status is not checked before they are read.
                retVal = UsbInterface.SendCommand();

                // get real time clock from response message
                uint status   = UsbInterface.GetResponseMessage((int)CommandHandler.StandardComms.Status);
                // Clock fields follow the standard header at response indexes 3 to 8, in the order
                // year, month, day, hour, minutes, seconds.
                int index = 3;
                uint year     = UsbInterface.GetResponseMessage(index++);
                uint month    = UsbInterface.GetResponseMessage(index++);
                uint day      = UsbInterface.GetResponseMessage(index++);
                uint hour     = UsbInterface.GetResponseMessage(index++);
                uint minutes  = UsbInterface.GetResponseMessage(index++);
                uint seconds  = UsbInterface.GetResponseMessage(index);

                // A zero month or day is treated as no usable reading, and RTC is then left
                // unchanged. Values are narrowed by cast, year to short and the rest to byte, so a
                // raw hour of 300 would be stored as 44.
                if(month != 0)
                {
                    if(day != 0)
                    {
                        RTC.Time.Second = (byte)seconds;
                        RTC.Time.Minute = (byte)minutes;
                        RTC.Time.Hour = (byte)hour;
                        RTC.Date.Day = (byte)day;
                        RTC.Date.Month = (byte)month;
                        RTC.Date.Year = (short)year;
                    }
                }
            }
            catch(Exception ex)
            {
                // proccessing exception
                ExceptionLog.Instance.Write("StenogatManager: CommonMessage: Error reading RTC", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Sets the unit clock from a DateTime by packing its fields into command indexes 3 to 8,
        /// in the same year-to-seconds order that ReadRTC takes them from the response; only the
        /// SendCommand status is returned.
        /// </summary>
        static public int WriteRTC(
           DateTime RTC)
        {
            int retVal = Constants.CATDLL_OK;
            try
            {
                UsbInterface.ResetMessageBuffers();
                UsbInterface.InitCommandMessage();
                UsbInterface.InitResponseMessage();

                uint interface1 = (uint)CommandHandler.InterfacesType.Com;
                // command for setting the real time clock
                uint command = (uint)CommandHandler.StandardCommand.SetRtc;

                UsbInterface.SetCommandMessage((int)CommandHandler.StandardComms.InterfaceType,
                    (uint)CommandHandler.CommandType2.RealTimeClock);
                UsbInterface.SetCommandMessage((int)CommandHandler.StandardComms.CommandType2, 
                    interface1);
                UsbInterface.SetCommandMessage((int)CommandHandler.StandardComms.Command, command);

                int index = 3;
                UsbInterface.SetCommandMessage(index++, (uint)RTC.Year);
                UsbInterface.SetCommandMessage(index++, (uint)RTC.Month);
                UsbInterface.SetCommandMessage(index++, (uint)RTC.Day);
                UsbInterface.SetCommandMessage(index++, (uint)RTC.Hour);
                UsbInterface.SetCommandMessage(index++, (uint)RTC.Minute);
                UsbInterface.SetCommandMessage(index, (uint)RTC.Second);

                retVal = UsbInterface.SendCommand();

                // get status from response message
                uint status = UsbInterface.GetResponseMessage((int)CommandHandler.StandardComms.Status);
            }
            catch (Exception ex)
            {
                // proccessing exception
                ExceptionLog.Instance.Write("StenogatManager: CommonMessage: Error writing RTC", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Reads the eCert data block of the unit.
        /// <para>If the eCert block is not initialized yet, the calibration dates are taken
        /// from the calibration file of the unit and written to the eCert block.</para>
        /// </summary>
        /// <param name="eCertDataBlock">receives the eCert data block</param>
        /// <returns>0 on success</returns>
        static public int ReadCalSafe(
            ref EcertData.EcertData eCertDataBlock)
        {
            int retVal = Constants.CATDLL_OK;
            try
            {
                EcertMessage.EcertMessage EcertMsg =
                    new EcertMessage.EcertMessage();
                
                // As in the configuration readers, ReadCFI runs before any sector access; on
                // failure nothing is read and eCertDataBlock is left untouched.
                retVal = EcertMsg.ReadCFI();
                if (retVal != Constants.CATDLL_OK)
                {
                    return retVal;
                }

                bool isSectorInitialized = false;
                // The return code of this read is not checked; only the isSectorInitialized flag
                // decides whether the block must be built.
                EcertMsg.ReadSector(
                    EcertMessage.EcertMessage.EcertBlock.Ecert,
                        ref eCertDataBlock,
                        ref isSectorInitialized);
                if(isSectorInitialized == false)
                {// ecert not initialized yet - so get dates from Service section of unit
                    // The service block supplies the remaining fields; its date fields are
                    // overwritten below before the whole block is written into the eCert block.
                    EcertData.EcertData eCertDataBlockService = new EcertData.EcertData();
                    EcertMsg.ReadSector(
                        EcertMessage.EcertMessage.EcertBlock.Service,
                            ref eCertDataBlockService,
                            ref isSectorInitialized);

                    // get Cal file date
                    DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);

                    CalibrationMessage.CalibrationMessage calMsg = new CalibrationMessage.CalibrationMessage();
                    // The CSV is read into a fixed 2048-word buffer, then converted to bytes and
                    // decoded as ASCII for parsing.
                    uint[] buffer = new uint[2048];

                    retVal = calMsg.ReadFlashCSVFile(ref buffer);
                    // If the CSV read fails, its code becomes the method result and eCertDataBlock
                    // keeps whatever the first read returned.
                    if(retVal == Constants.CATDLL_OK)
                    {
                        byte[] csv_file = Utilities.ConvertArrayU32toU8(buffer);
                        String str_csv_file = System.Text.Encoding.ASCII.GetString(csv_file);

                        FlashCalibrationData.FlashCalibrationData flashCalibrationData = new FlashCalibrationData.FlashCalibrationData();
                        if(flashCalibrationData.ParseCommaSeparatedString(str_csv_file))
                        {
                            // convert calibration date to epoch time
                            string dateStr = flashCalibrationData.CalibrationDate;
                            // CalibrationDate is cut by position: characters 0-1 are the day, 3-4
                            // the month and 6-9 the year, so a day-month-year string with
                            // one-character separators is expected. A shorter or non-numeric
                            // string, or an impossible date, throws and is only logged, and the
                            // method then returns CATDLL_OK.
                            int day = Convert.ToInt32(dateStr.Substring(0, 2));
                            int month = Convert.ToInt32(dateStr.Substring(3, 2));
                            int year = Convert.ToInt32(dateStr.Substring(6, 4));
                            DateTime calDateTime = new DateTime(year, month, day, 0, 0, 0, System.DateTimeKind.Utc);
                            // Validity is fixed at 366 days. Dates are stored as whole seconds
                            // since the Unix epoch: a calibration date one day after the epoch
                            // gives DispatchDate 86400, and CalibrationValidToDate (1 + 366) x
                            // 86400 = 31708800. CalSafeDate gets the same value as
                            // CalibrationValidToDate.
                            eCertDataBlockService.EcertValidityPeriod = 366;
                            TimeSpan ts = calDateTime.Date - Epoch.Date;

                            DateTime dt = calDateTime.Date;
                            TimeSpan tsCalibrationValidToDate = dt.AddDays(eCertDataBlockService.EcertValidityPeriod).Date - Epoch.Date;

                            eCertDataBlockService.DispatchDate = (uint)ts.TotalSeconds;
                            eCertDataBlockService.CalibrationValidToDate = (uint)tsCalibrationValidToDate.TotalSeconds;
                            eCertDataBlockService.CalSafeDate = (uint)tsCalibrationValidToDate.TotalSeconds;
                            // write calibration dates to unit
                            int ret = EcertMsg.WriteSector(
                                EcertMessage.EcertMessage.EcertBlock.Ecert,
                                eCertDataBlockService);
                            if (ret != Constants.CATDLL_OK)
                            {
                                return ret;
                            }

                            // read back the written data
                            EcertMsg.ReadSector(
                                EcertMessage.EcertMessage.EcertBlock.Ecert,
                                    ref eCertDataBlock,
                                    ref isSectorInitialized);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // proccessing exception
                ExceptionLog.Instance.Write("StenogatManager: CommonMessage: Error reading Cal Safe settings", ex);
            }
            return retVal;
        }
    }
}
