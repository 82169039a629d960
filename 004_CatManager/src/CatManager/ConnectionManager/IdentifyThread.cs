/*
 * Identifies a connected unit on a worker thread and records what it learns in the shared
 * CalibrationSession singleton, reporting each stage as localised messages through
 * SytemMessageData. Run follows a fixed sequence: battery check, unit configuration, factory
 * configuration, optional satellite module detection, data-log sector and RTC reads, firmware
 * version and version-file comparison, calibration certificate dates, and an RTC check that may
 * rewrite the unit clock. Most failures stop the sequence with a "disconnecting" message. The
 * private helpers each build a raw command through the static UsbInterface buffers, so only one
 * command is in flight at a time. Stop requests arrive through a pair of ManualResetEvents, and
 * the owning form is notified when Run ends.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Linq;
using LorbeBex.LanguageData;
using LorbeBex.ConfigurationData;
using LorbeBex.UsbInterface;
using LorbeBex.ExceptionLog;

using LorbeBex.CatLoggingData;
using LorbeBex.Enumerations;
using LorbeBex.CatRegistry;
using LorbeBex.CommonData;
using LorbeBex.AssemblyManager;
using CatManager.SystemMessageData;
using CatManager.EcertData;
using CatManager.PsuMessage;
using CatManager.CommonMessage;
using CatManager.DataLogForm.DataLogFormData;
using CatManager.GpsMessage;
using CatManager.EmmcMessage;
using CatManager.FirmwareMessage;
using App;
using UnitConfiguration = LorbeBex.ConfigurationData.ConfigurationData.UnitConfiguration;
using UnitConfigurationSettings = LorbeBex.ConfigurationData.ConfigurationData.UnitConfigurationSettings;
using ProductType = LorbeBex.ConfigurationData.ConfigurationData.ProductType;
using Bluetooth = LorbeBex.ConfigurationData.ConfigurationData.Bluetooth;
using Hardware = LorbeBex.ConfigurationData.ConfigurationData.Hardware;
using DataLogging = LorbeBex.ConfigurationData.ConfigurationData.DataLogging;

namespace CatManager.ConnectionManager
{
    /// <summary>
    /// Carries out one identification pass for a connected unit; construct it with the stop events
    /// and the form, then call Run on a background thread.
    /// </summary>
    public class IdentifyThread
    {
        /// <summary>
        /// Set by another thread to ask for a stop; polled without blocking by
        /// CancellationRequested.
        /// </summary>
        ManualResetEvent mEventStop;
        /// <summary>
        /// Set by this class to acknowledge that a requested stop has been honoured.
        /// </summary>
        ManualResetEvent mEventStopped;
        /// <summary>
        /// May be null; when it is not null and its handle exists, it is told through Invoke that
        /// Run has finished.
        /// </summary>
        CatForm mCatForm;

        public IdentifyThread(ManualResetEvent eventStop, ManualResetEvent eventStopped, CatForm form)
        {
            mEventStop = eventStop;
            mEventStopped = eventStopped;
            mCatForm = form;
        }

        /// <summary>
        /// Runs the whole identification sequence. Every early return still passes through the
        /// finally block, so the disconnect message and the form notification always happen.
        /// ValueOrigin is set to Internal only after the full supported-unit path completes, so any
        /// early exit leaves it External.
        /// </summary>
        public void Run()
        {

            SytemMessageData sysMsgData = SytemMessageData.Instance;
            LanguageData langData = LanguageData.Instance;

            try
            {
                CalibrationSession data = CalibrationSession.Instance;

                // Clears previous session state before anything is read, so values from an earlier
                // unit cannot leak into this pass.
                data.Reset();
                int result = 0;
                data.ValueOrigin = CalibrationSession.Origin.External;

                // Reset runs before this check, so if ConfirmResponse is still Yes the method
                // returns here, and the finally block then reports a disconnect.
                if (data.ConfirmResponse == CalibrationSession.Response.Yes) { return; }
                Thread.Sleep(2000);

                PsuMessage.PsuMessage psuMessage = new PsuMessage.PsuMessage();
                // The returned bool and the out-of-band result are checked separately: a non-zero
                // result means the read itself failed, and a false return is reported as
                // insufficient battery power.
                bool lowBattery = psuMessage.Test(PsuMessage.PsuMessage.PowerSupplyTest.BatteryLevelTest, ref result);

                string msg = string.Empty;
                if (result != 0)
                {
                    msg = langData.GetTagFromName("DEVICE_COMMUNICATION", "ERROR");
                    sysMsgData.Text(msg, SytemMessageData.Message.Error);
                    msg = langData.GetTagFromName("CANNOT_READ_BATTERY_LEVEL", "RESULT");
                    sysMsgData.Text(msg, SytemMessageData.Message.Error);
                    msg = langData.GetTagFromName("DISCONNECTING_UNIT", "CANCELLED");
                    sysMsgData.Text(msg, SytemMessageData.Message.Error);

                    return;
                }

                if (!lowBattery)
                {
                    msg = langData.GetTagFromName("INSUFFICIENT_BATTERY_POWER", "ERROR");
                    sysMsgData.Text(msg, SytemMessageData.Message.Error);
                    msg = langData.GetTagFromName("DISCONNECTING_UNIT", "CANCELLED");
                    sysMsgData.Text(msg, SytemMessageData.Message.Error);

                    return;
                }

                msg = langData.GetTagFromName("DISCOVERING_UNIT_DETAILS", "INFORMATION");
                sysMsgData.Text(msg, SytemMessageData.Message.Information);

                // system configuration data

                UnitConfiguration cf = new UnitConfiguration();
                UnitConfigurationSettings set = new UnitConfigurationSettings();

                // Fills both the configuration and its settings. They are stored on the session
                // before the result is checked, so the session holds whatever was read even when
                // the read fails.
                result = CommonMessage.CommonMessage.ReadUnitInformation(ref cf, ref set);
                data.UnitHeader.CurrentConfiguration = cf;
                data.UnitHeader.CurrentConfigurationSettings = set;

                if (result != (int)CommandResponse.Success)
                {
                    msg = langData.GetTagFromName("CANT_LOAD_UNIT_CONFIGURATIONS", "WARNING");
                    sysMsgData.Text(msg, SytemMessageData.Message.Warning);
                    msg = langData.GetTagFromName("DISCONNECTING_UNIT", "CANCELLED");
                    sysMsgData.Text(msg, SytemMessageData.Message.Warning);

                    return;
                }

                UnitConfiguration factory_cf = new UnitConfiguration();

                // The factory configuration decides which product path is taken below; only its
                // ProductType and Bluetooth fields are used.
                result = CommonMessage.CommonMessage.ReadUnitFactoryInformation(ref factory_cf);

                // Only these five product types go on to full identification; any other type gets
                // the "cannot communicate" message and leaves the origin External.
                if (factory_cf.ProductType == ProductType.cat24xStreamingUnit || factory_cf.ProductType == ProductType.cat34x ||
                    factory_cf.ProductType == ProductType.cat44x || factory_cf.ProductType == ProductType.cat33xHumidityTemperature ||
                    factory_cf.ProductType == ProductType.cat33xHumidityTemperatureEco)
                {
                    // The factory Bluetooth flag overrides whatever the unit configuration
                    // reported for Bluetooth.
                    if (factory_cf.Bluetooth == Bluetooth.Yes)
                    {
                        data.UnitHeader.CurrentConfiguration.Bluetooth = Bluetooth.Yes;
                    }
                    else
                    {
                        data.UnitHeader.CurrentConfiguration.Bluetooth = Bluetooth.No;
                    }

                    if (factory_cf.ProductType == ProductType.cat24xStreamingUnit)
                    {
                        msg = langData.GetTagFromName("RETRIEVING_SATELLITE_CONFIGURATION", "INFORMATION");
                        sysMsgData.Text(msg, SytemMessageData.Message.Information);

                        bool m8Returned = false;
                        string apm = string.Empty;
                        // Powers the satellite receiver on before the SBAS and DGPS identifiers
                        // are read. Each call's result is overwritten by the next, so none of
                        // these three calls can stop the sequence.
                        result = GpsMessage.GpsMessage.On(ref m8Returned, ref apm);

                        uint sbasId = 0;
                        result = GpsMessage.GpsMessage.ReadSbas(ref sbasId);
                        uint dgpsId = 0;
                        result = GpsMessage.GpsMessage.ReadDgps(ref dgpsId);

                        SbasConfiguration sbasConfig;
                        Module module;

                        // Retries module detection until a Uc530 or CamM8 is reported. Example:
                        // with no module found, attempts run for i = 0 to 5, which is six attempts
                        // about one second apart. The user error is shown once, on the fifth
                        // attempt (i == 4). Every failed attempt is written to the exception log.
                        int i = 0;
                        do
                        {
                            // No delay before the first attempt; each retry waits one second.
                            if (i > 0) { Thread.Sleep(TimeSpan.FromSeconds(1)); }
                            sbasConfig = GpsMessage.GpsMessage.GetSbasConfiguration(sbasId, dgpsId);
                            module = sbasConfig.Module;

                            switch (module)
                            {
                                case Module.Uc530:
                                case Module.CamM8:
                                    sysMsgData.Text(string.Format(
                                        "GPS/GLONASS interface detected as {0}", module.GetDescription()),
                                        SytemMessageData.Message.Information);
                                    break;
                                case Module.None:
                                default:
                                    if (i == 4)
                                    {
                                        sysMsgData.Text(string.Format(
                                            "Unable to identify GPS/GLONASS interface ({0})",
                                            module),
                                            SytemMessageData.Message.Error);
                                    }
                                    ExceptionLog.Instance.Write(string.Format(
                                        "Unable to determine satellite module hardware revision (attempt {0} = {1})",
                                        (i + 1), module));
                                    break;
                            }

                            // These flags are rewritten on every attempt, so they hold the values
                            // from the last configuration returned.
                            data.IsSbasDisableable = sbasConfig.IsSbasDisableable;

                            bool enabled = sbasConfig.IsSbasEnabled;

                            // IsCancelled and IsReady both mirror the SBAS-enabled state of the
                            // module.
                            data.IsCancelled = enabled;
                            data.IsReady = enabled;

                            // The post-increment compares before adding, so the loop breaks after
                            // the attempt with i == 5 even if no module has been identified.
                            if (i++ >= 5) { break; }
                        }
                        while (module != Module.CamM8 && module != Module.Uc530);
                    }
                    else
                    {
                        sysMsgData.Text(string.Format("Satellite module is not identified for this unit"), SytemMessageData.Message.Information);
                    }

                    if (data.UnitHeader.CurrentConfiguration.Hardware == Hardware.Cat640)
                    {
                        // Sent only for Cat640 hardware, with the product type as the payload. Its
                        // result is not checked, so a failure here does not stop identification.
                        WriteOdometerCycleMode((uint)data.UnitHeader.CurrentConfiguration.ProductType);
                    }

                    // Units without data logging skip the eMMC, sector and RTC reads entirely. For
                    // them, session TimeDate is not updated in this pass.
                    if (data.UnitHeader.CurrentConfiguration.DataLogging == DataLogging.No)
                    {
                        msg = langData.GetTagFromName("DATA_LOGGING_NOT_SUPPORTED", "INFORMATION");
                        string warnmsg = langData.GetTagFromName("SOME_FUNCTIONALITY_WILL_NOT_BE_ENABLED", "WARNING");
                        sysMsgData.Text(msg, SytemMessageData.Message.Information);
                        sysMsgData.Text(warnmsg, SytemMessageData.Message.Warning);
                    }
                    else
                    {
                        msg = langData.GetTagFromName("RETRIEVING_DATA_LOG_INFO_ACCESS", "INFORMATION");
                        sysMsgData.Text(msg, SytemMessageData.Message.Information);
                        // Clears earlier log entries before ReadDatalogSettingsSectors adds the
                        // entries for this unit.
                        DataLogFormData.Instance.Clear();

                        EmmcMessage.EmmcMessage emmc = new EmmcMessage.EmmcMessage();
                        result = emmc.Initialise();

                        if (result != (int)CommandResponse.Success)
                        {
                            msg = langData.GetTagFromName("CANT_LOAD_LOG_INFO", "WARNING");
                            sysMsgData.Text(msg, SytemMessageData.Message.Warning);
                            msg = langData.GetTagFromName("DISCONNECTING_UNIT", "CANCELLED");
                            sysMsgData.Text(msg, SytemMessageData.Message.Warning);
                            return;
                        }

                        msg = langData.GetTagFromName("READING_ADDRESS_OF_LATEST_DATA_SECTOR", "INFORMATION");
                        sysMsgData.Text(msg, SytemMessageData.Message.Information);

                        {
                            // Fixed start address and sector count for the settings area. At 512
                            // bytes per sector, 22 sectors is 11264 bytes.
                            const uint address = 3801088;
                            const uint numberOfSectors = 22;
                            result = ReadDatalogSettingsSectors(address, numberOfSectors);
                        }

                        if (result != (int)CommandResponse.Success)
                        {
                            string usbError = UsbInterface.USBError(result);
                            msg = langData.GetTagFromName("UNABLE_TO_READ_ADDRESS_OF_LATEST_DATA_SECTOR", "WARNING");
                            sysMsgData.Text(msg, SytemMessageData.Message.Warning);
                            sysMsgData.Text(usbError, SytemMessageData.Message.Warning);
                            msg = langData.GetTagFromName("DISCONNECTING_UNIT", "CANCELLED");
                            sysMsgData.Text(msg, SytemMessageData.Message.Warning);
                            return;
                        }

                        msg = langData.GetTagFromName("RETRIEVING_BATTERY_LEVEL_AND_CON_HRS", "INFORMATION");
                        sysMsgData.Text(msg, SytemMessageData.Message.Information);

                        TimeDate RTCBeforeQuery = new TimeDate();
                        // This first RTC reading is stored on the session; RtcResetAndSyncToPC
                        // later compares it with the PC time stamp.
                        result = CommonMessage.CommonMessage.ReadRTC(ref RTCBeforeQuery);
                        data.TimeDate = RTCBeforeQuery;
                        if (result != (int)CommandResponse.Success)
                        {
                            msg = langData.GetTagFromName("UNABLE_TO_READ_BATTERY_AND_CON_HRS", "ERROR");
                            sysMsgData.Text(msg, SytemMessageData.Message.Error);
                            msg = langData.GetTagFromName("DISCONNECTING_UNIT", "CANCELLED");
                            sysMsgData.Text(msg, SytemMessageData.Message.Error);
                            return;
                        }

                        msg = langData.GetTagFromName("REDISCOVERING_BATTERY_LEVEL_AND_CON_HRS", "INFORMATIONAL");
                        sysMsgData.Text(msg, SytemMessageData.Message.Information);

                        // Waits one second and reads the RTC again; identical readings are treated
                        // as a failure to read the unit. The second read's result code is not
                        // examined.
                        Thread.Sleep(1000);

                        TimeDate RTCAfterQuery = new TimeDate();
                        result = CommonMessage.CommonMessage.ReadRTC(ref RTCAfterQuery);

                        if (RTCBeforeQuery == RTCAfterQuery)
                        {
                            msg = langData.GetTagFromName("UNABLE_TO_READ_BATTERY_AND_CON_HRS.", "ERROR");
                            sysMsgData.Text(msg, SytemMessageData.Message.Error);
                            msg = langData.GetTagFromName("DISCONNECTING_UNIT", "CANCELLED");
                            sysMsgData.Text(msg, SytemMessageData.Message.Error);
                            return;
                        }
                    }
                    msg = langData.GetTagFromName("PICKING_OUT_SUMMARY_OF_CONFIGURATION", "INFORMATION");
                    sysMsgData.Text(msg, SytemMessageData.Message.Information);

                    // Sets ConfigSchema from the unit's firmware. Hardware other than Cat634 and
                    // Cat640 returns success with 0.0.
                    result = GetFirmwareVersion();
                    if (result != (int)CommandResponse.Success)
                    {
                        msg = langData.GetTagFromName("UNABLE_TO_READ_AES_OR_CONFIGURATION", "ERROR");
                        sysMsgData.Text(msg, SytemMessageData.Message.Error);
                        msg = langData.GetTagFromName("DISCONNECTING_UNIT", "CANCELLED");
                        sysMsgData.Text(msg, SytemMessageData.Message.Error);
                        return;
                    }

                    // Cancellation is polled only here and after the version comparison; earlier
                    // stages always run to completion or failure.
                    if (CancellationRequested()) { return; }

                    string hardwareName = data.UnitHeader.CurrentConfiguration.Hardware.ToString();
                    // The hardware enum name, such as "Cat640", must equal a Product entry from
                    // the application or a version file, otherwise the unit is disconnected.
                    if (!CompareFirmwareVersions(hardwareName))
                    {
                        msg = langData.GetTagFromName("Unable_to_determine_firmware_version", "ERROR");
                        sysMsgData.Text(msg, SytemMessageData.Message.Error);
                        msg = langData.GetTagFromName("DISCONNECTING_UNIT", "CANCELLED");
                        sysMsgData.Text(msg, SytemMessageData.Message.Error);
                        return;
                    }

                    if (CancellationRequested()) { return; }

                    msg = langData.GetTagFromName("RETRIEVING_CALIBRATION_INFORMATION", "INFORMATION");
                    sysMsgData.Text(msg, SytemMessageData.Message.Information);

                    EcertData.EcertData ecert = new EcertData.EcertData();
                    // The certificate is stored on the session before its result is checked, so a
                    // failed read still replaces the previous certificate.
                    result = CommonMessage.CommonMessage.ReadCalSafe(ref ecert);

                    data.Ecert = ecert;

                    // A fixed 366-day validity period is set here. RtcResetAndSyncToPC subtracts
                    // it from the calibration valid-to date to find the earliest plausible RTC
                    // time.
                    data.Ecert.EcertValidityPeriod = 366;

                    if (result != (int)CommandResponse.Success)
                    {
                        msg = langData.GetTagFromName("UNABLE_TO_RETRIEVE_CALIBRATION_INFORMATION", "WARNING");
                        sysMsgData.Text(msg, SytemMessageData.Message.Warning);
                        msg = langData.GetTagFromName("DISCONNECTING_UNIT", "CANCELLED");
                        sysMsgData.Text(msg, SytemMessageData.Message.Warning);
                        return;
                    }

                    // The certificate dates are seconds since the Unix epoch in UTC. For example,
                    // 86400 becomes one day after the epoch.
                    DateTime start = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

                    data.CalSafe.DespatchDate = start.Date.AddSeconds(ecert.DispatchDate);
                    data.CalSafe.CalSafeDate = start.Date.AddSeconds(ecert.CalSafeDate);
                    data.CalSafe.CalibrationValidToDate = start.Date.AddSeconds(ecert.CalibrationValidToDate);
                    data.CalSafe.CalibrationExpiryDate = start.Date.AddSeconds(ecert.ExtendedCalExpiryDate);

                    // The RTC check and resync happen only when no reset is required.
                    if (data.SwitchState == ResetStatus.ResetNotRequired)
                    {
                        // A false result, meaning the RTC is outside its plausible range or more
                        // than a minute away from the PC time stamp, leads to the PC time stamp
                        // being written to the unit.
                        if (!RtcResetAndSyncToPC())
                        {
                            result = CommonMessage.CommonMessage.WriteRTC(data.TimeStamp);
                            msg = langData.GetTagFromName("UNIT_DATE_AND_TIME", "INFORMATION");
                            sysMsgData.Text(msg, SytemMessageData.Message.Information);

                            if (result != (int)CommandResponse.Success)
                            {
                                msg = langData.GetTagFromName("UNABLE_TO_SYNCRONISE_UNIT_DATE_AND_TIME", "ERROR");
                                sysMsgData.Text(msg, SytemMessageData.Message.Error);
                                msg = langData.GetTagFromName("DISCONNECTING_UNIT", "CANCELLED");
                                sysMsgData.Text(msg, SytemMessageData.Message.Error);
                                return;
                            }
                        }
                    }

                    // Reached only when every step on the supported-unit path has succeeded.
                    data.ValueOrigin = CalibrationSession.Origin.Internal;
                }
                else
                {
                    // FriendlyName is the name of the running application domain, normally the
                    // executable name.
                    sysMsgData.Text(string.Format("'{0}' cannot communicate with the selected device.", AppDomain.CurrentDomain.FriendlyName), SytemMessageData.Message.Error);

                    data.ValueOrigin = CalibrationSession.Origin.External;
                }
            }
            catch (Exception ex)
            {
                // Any exception ends identification; it is logged here instead of reaching the
                // thread, and the finally block still runs.
                ExceptionLog.Instance.Write("Error on Identify Thread Run", ex);
            }
            finally
            {
                // Runs on every exit path, including the early returns and exceptions.
                string endMsg = langData.GetTagFromName("STATUSMANAGER_DISCONNECTED_UNIT", "INFORMATION");
                sysMsgData.Text(endMsg, SytemMessageData.Message.Information);
                sysMsgData.Divider(SytemMessageData.Message.Information);
                if (mCatForm != null && mCatForm.IsHandleCreated)
                {
                    // Invoke marshals the form's completion delegate onto the UI thread and blocks
                    // until it returns; the IsHandleCreated check avoids invoking before the
                    // window handle exists.
                    mCatForm.Invoke(mCatForm.mIdentifyThreadFinished);
                }
            }
        }

        /// <summary>
        /// Requests numberOfSectors 512-byte sectors starting at address, verifies a checksum over
        /// them, and adds each valid DataLogControl record to the session. The last sector is not
        /// parsed as records; its first 32-bit word is the checksum of everything before it. It
        /// returns -5 on checksum mismatch, otherwise the last USB or conversion result. An
        /// exception is logged and the result at that point is returned.
        /// </summary>
        private int ReadDatalogSettingsSectors(uint address, uint numberOfSectors)
        {
            const uint sectorSize = 512;

            int result = 0;
            try
            {
                uint length = sectorSize;
                // Example: 22 sectors give 11264 bytes for the receive buffer.
                uint totalLength = sectorSize * (uint)numberOfSectors;
                UsbInterface.ResetMessageBuffers();
                UsbInterface.InitCommandMessage();
                UsbInterface.InitResponseMessage();
                // The command has five words, followed by a sixth word that holds their sum.
                const uint numMessageUints = 5;

                // header
                // ======

                const uint commandLength = numMessageUints; // length of command message
                const uint commandId = 3;
                const uint messageId = 0x130;

                // message
                // =========

                UsbInterface.SetCommandMessage(0, commandLength);   // command length
                UsbInterface.SetCommandMessage(1, commandId);       // command id is always message
                UsbInterface.SetCommandMessage(2, messageId);       // message id
                UsbInterface.SetCommandMessage(3, address);			// address to start reading from
                UsbInterface.SetCommandMessage(4, numberOfSectors); // number of sectors to read

                // Sums command words 0 to 4 into a uint; the sum wraps modulo 2^32 under the
                // default unchecked arithmetic, and is stored in word 5.
                uint calculatedChecksum = 0;
                for (uint byte_count = 0; byte_count < numMessageUints; byte_count++)
                {
                    calculatedChecksum += UsbInterface.GetCommandMessage((int)byte_count);
                }

                // End check sum
                UsbInterface.SetCommandMessage((int)numMessageUints, calculatedChecksum);   // checksum

                CatRegistry catRegistry = CatRegistry.Instance;

                // result is still its initial value here, so the write is sent only when that
                // value equals Success.
                if (result == (int)CommandResponse.Success)
                {
                    result = UsbInterface.WriteMessage();
                }

                byte[] buffer = new byte[(int)totalLength];
                uint bytesTransmittedToFile = 0;
                uint messageCounter = 0;
                // Reads one sector per iteration until all sectors arrive or a read fails.
                while (result == (int)CommandResponse.Success && messageCounter < numberOfSectors)
                {
                    byte[] bytes = new byte[(int)length];
                    // Each read asks for exactly one sector, with a timeout of 3000.
                    result = UsbInterface.ReadBytes(ref bytes, length, 3000);

                    int index = 0;
                    // Bytes are copied at the current offset even when the read failed. The offset
                    // advances only on success, and a failure also ends the loop.
                    foreach (byte b in bytes)
                    {
                        buffer[(int)bytesTransmittedToFile + index] = b;

                        index++;
                    }

                    if (result == (int)CommandResponse.Success)
                    {
                        messageCounter++;
                        bytesTransmittedToFile += length;
                    }
                    else
                    {
                        Console.WriteLine("Unsucessful Result: 0x{0:X}; Counter {1};", result, messageCounter);
                    }
                }

                if (result == (int)CommandResponse.Success)
                {
                    // Example for 22 sectors: 21 × 512 / 4 = 2688 data words, and the checksum
                    // word sits at byte offset 10752, the start of the last sector.
                    uint maxDataUints = (numberOfSectors - 1) * length / 4;

                    uint messageChecksum = UsbMessage.ConvertToUint32(buffer, maxDataUints * 4);

                    calculatedChecksum = 0;
                    // Adds each 32-bit word of the data sectors, wrapping like the command
                    // checksum, to compare with the stored value.
                    for (uint ctr = 0; ctr < 4 * maxDataUints; ctr += 4)
                    {
                        uint number = UsbMessage.ConvertToUint32(buffer, ctr);
                        calculatedChecksum += number;
                    }

                    if (messageChecksum != calculatedChecksum)
                    {
                        result = -5; // checksum error
                        return result;
                    }

                    DateFormat dateFormat = catRegistry.GetDateFormat();

                    int currentPos = 0;
                    // Walks the data sectors in DataLogControl.Length steps; i and currentPos
                    // advance together, and i only bounds the loop.
                    for (int i = 0; i < (int)(4 * maxDataUints); i += (int)DataLogControl.Length)
                    {
                        DataLogControl dataLogControl = new DataLogControl();
                        result = DataLogControl.Convert(buffer, currentPos, ref dataLogControl);

                        if (result != (int)CommandResponse.Success)
                        {
                            string msg = LanguageData.Instance.GetTagFromName("UNABLE_TO_READ_ADDRESS_OF_LATEST_DATA_SECTOR", "WARNING");
                            CatManager.SystemMessageData.SytemMessageData.Instance.Text(msg, CatManager.SystemMessageData.SytemMessageData.Message.Warning);

                            // A record that fails to convert stops parsing; records already added
                            // to the session stay there.
                            return result;
                        }

                        // Add only valid datalogs
                        if (dataLogControl.IsValid())
                        {
                            // Only records that pass IsValid reach here. An exception while
                            // reporting or adding one record is logged and parsing goes on with
                            // the next record.
                            try
                            {
                                string msg = LanguageData.Instance.GetTagFromName("DADA_OFFLOAD_DATALOG_RTC", "INFORMATION") + "RTC" + dataLogControl.DateRTC.ConvertDateToString(dateFormat);
                                CatManager.SystemMessageData.SytemMessageData.Instance.Text(msg, CatManager.SystemMessageData.SytemMessageData.Message.Information);

                                dataLogControl.Debug();

                                CalibrationSession.Instance.AddDataLog(dataLogControl);

                            }
                            catch (Exception ex)
                            {
                                ExceptionLog.Instance.Write("Error on ReadDatalogSettingsSectors", ex);
                            }
                        }

                        // Moves to the next fixed-size record.
                        currentPos = currentPos + (int)DataLogControl.Length;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error reading the datalog settings sectors", ex);
            }

            return result;
        }

        /// <summary>
        /// Sends a four-word command whose last word carries the given product type, using
        /// SendCommand so that any reply is handled by UsbInterface. It returns the send result; if
        /// an exception is thrown before the send, the initial success value is returned.
        /// </summary>
        private int WriteOdometerCycleMode(uint producType)
        {
            int result = (int)CommandResponse.Success;
            try
            {
                // build message
                LorbeBex.UsbInterface.UsbInterface.ResetMessageBuffers();
                LorbeBex.UsbInterface.UsbInterface.InitCommandMessage();
                LorbeBex.UsbInterface.UsbInterface.InitResponseMessage();
                LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(0, 4);				// command length
                LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(1, 3);
                LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(2, 608);
                LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(3, (uint)producType);

                result = LorbeBex.UsbInterface.UsbInterface.SendCommand();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error on WriteOdometerCycleMode", ex);
            }
            return result;
        }

        /// <summary>
        /// Reads the overall firmware version for Cat634 or Cat640 hardware and splits it into
        /// ConfigSchema major and minor parts. The read result is returned even when the version
        /// could not be decoded. An exception is logged and the last result is returned.
        /// </summary>
        private int GetFirmwareVersion()
        {
            int result = (int)CommandResponse.Success;

            try
            {
                ushort major = 0;
                ushort minor = 0;

                // Hardware other than Cat634 and Cat640 leaves the schema version at 0.0. A failed
                // version read is returned to the caller.
                switch (CalibrationSession.Instance.UnitHeader.CurrentConfiguration.Hardware)
                {
                    case Hardware.Cat634:
                        {
                            C6747FirmwareMessage msg = new C6747FirmwareMessage();

                            C6747FirmwareVersion firmware = new C6747FirmwareVersion();

                            result = msg.ReadAppFirmwareVersionSector(ref firmware);

                            // If the bootloader and both USB versions are all zero, a boxed error
                            // is shown, but the method still continues and uses OverallVersion.
                            if (firmware.BootloaderVersion == 0)
                            {
                                if (firmware.USB1Version == 0)
                                {
                                    if (firmware.USB2Version == 0)
                                    {
                                        string msgErr = "Unable to determine True Centre firmware version. Disconnecting and please try again";
                                        SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
                                        SytemMessageData.Instance.Text(msgErr, SytemMessageData.Message.Error);
                                        SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
                                    }
                                }
                            }

                            // OverallVersion holds major × 100 + minor. Example: 312 becomes major
                            // 3 and minor 12.
                            major = (ushort)(firmware.OverallVersion / 100);
                            minor = (ushort)(firmware.OverallVersion - major * 100);
                        }
                        break;

                    case Hardware.Cat640:
                        {
                            C6748FirmwareMessage msg = new C6748FirmwareMessage();

                            C6748FirmwareVersion firmware = new C6748FirmwareVersion();

                            result = msg.ReadAppFirmwareVersionSector(ref firmware);

                            major = (ushort)(firmware.OverallVersion / 100);
                            minor = (ushort)(firmware.OverallVersion - major * 100);
                        }
                        break;
                }

                // Written for every hardware type, so unsupported hardware resets the schema to
                // 0.0.
                CalibrationSession.Instance.ConfigSchema.Major = major;
                CalibrationSession.Instance.ConfigSchema.Minor = minor;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error on GetFirmwareVersion", ex);
            }

            return result;
        }

        /// <summary>
        /// Looks for a version entry whose Product equals expectedDevice and copies its major and
        /// minor into the session Version. It returns false, and logs, if the version files cannot
        /// be listed or the lookup throws; it also returns false when no entry matches.
        /// </summary>
        private bool CompareFirmwareVersions(string expectedDevice)
        {
            string msg;
            SytemMessageData sysMsgData = SytemMessageData.Instance;
            LanguageData langData = LanguageData.Instance;

            try
            {
                msg = string.Empty;
                msg = langData.GetTagFromName(
                    "TARGET_FIRMWARE_VERSION_SUPPORTING_RTCRESET",
                    "INFORMATION");
                sysMsgData.Text(msg, SytemMessageData.Message.Information);

                string dataFolder = string.Empty;
                CatRegistry.Instance.GetDataFolder(ref dataFolder);

                IEnumerable<string> files;

                try
                {
                    // The list of files is obtained here; the version objects are built from them
                    // later, when the query below is enumerated.
                    files = VersionXmlFinder.EnumerateVersionXmlFiles(dataFolder, true);
                }
                catch (Exception ex)
                {
                    ExceptionLog.Instance.Write("Error on CompareFirmwareVersions, reading Xml files", ex);
                    msg = langData.GetTagFromName("CAT640_FIRMWARE_VERSION_DETERMINED_FAILED", "ERROR");

                    sysMsgData.Text(msg, SytemMessageData.Message.Error);

                    return false;
                }
                
                // The running application's own version is placed first, so it takes precedence
                // over any file describing the same product.
                var info = new[] { new SoftwareVersion(System.Reflection.Assembly.GetEntryAssembly()) }
                    .Concat(files.Select(filePath => new SoftwareVersion(filePath)));

                // Lazy LINQ query: SoftwareVersion objects are built from the files as it is
                // enumerated. Exceptions from those constructors surface in Any or First and are
                // caught by the outer handler.
                var matches = info.Where(entry => entry.Product == expectedDevice);

                // Any and First each enumerate the query; First returns the earliest match in
                // order, the entry assembly before the files.
                if (matches.Any())
                {
                    var match = matches.First();

                    CalibrationSession.Instance.Version.Major = match.Major;
                    CalibrationSession.Instance.Version.Minor = match.Minor;

                    return true;
                }

                return false;
            }

            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error on CompareFirmwareVersions", ex);
                return false;
            }
        }

        /// <summary>
        /// Returns true when the unit RTC does not need rewriting. That covers units without data
        /// logging, and an RTC within one minute either side of the PC time stamp inside the
        /// plausible range. It returns false, with boxed messages, when the RTC is outside the
        /// range or off by more than a minute; it also returns false when an exception is thrown.
        /// </summary>
        private bool RtcResetAndSyncToPC()
        {
            DateTime now;
            bool result = true;
            try
            {
                // Without data logging the RTC was never read in this pass, so no comparison is
                // made.
                if (CalibrationSession.Instance.UnitHeader.CurrentConfiguration.DataLogging == DataLogging.No)
                {
                    return result;
                }

                // Builds a UTC DateTime from the RTC reading that Run stored in the session. An
                // out-of-range field throws and is handled as a failure.
                DateTime RTCSrt = new DateTime(
                    (int)CalibrationSession.Instance.TimeDate.Date.Year,
                    (int)CalibrationSession.Instance.TimeDate.Date.Month,
                    (int)CalibrationSession.Instance.TimeDate.Date.Day,
                    (int)CalibrationSession.Instance.TimeDate.Time.Hour,
                    (int)CalibrationSession.Instance.TimeDate.Time.Minute,
                    (int)CalibrationSession.Instance.TimeDate.Time.Second,
                    DateTimeKind.Utc
                   );

                DateTime start = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

                // Converts the calibration valid-to date from epoch seconds.
                now = start.Date.AddSeconds(CalibrationSession.Instance.Ecert.CalibrationValidToDate);
                TimeSpan ecertValidityPeriodInDays = new TimeSpan((int)CalibrationSession.Instance.Ecert.EcertValidityPeriod, 0, 0, 0);
                TimeSpan oneMinute = new TimeSpan(0, 1, 0);

                // The earliest plausible RTC time is valid-to minus the validity period. With the
                // 366 days set by Run, a valid-to date D gives a window from D − 366 days to ten
                // years after that.
                now = now.Subtract(ecertValidityPeriodInDays);

                string msg = string.Empty;

                // An RTC outside that window is reported as an error and returns false.
                if (RTCSrt < now || RTCSrt > now.AddYears(10))
                {
                    msg = LanguageData.Instance.GetTagFromName("PANAMA_DEVICE_PROGRAMMED_WARNING", "ERROR");
                    SytemMessageData.Instance.Text(msg, SytemMessageData.Message.Error);
                    msg = LanguageData.Instance.GetTagFromName("RTC_CURRENT_DATETIME", "INFORMATION") + "Date" + RTCSrt.ToString();
                    SytemMessageData.Instance.Text(msg, SytemMessageData.Message.Error);
                    msg = LanguageData.Instance.GetTagFromName("PC_CURRENT_DATETIME", "INFORMATION") + "Date" + CalibrationSession.Instance.TimeStamp.ToString();
                    SytemMessageData.Instance.Text(msg, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);

                    result = false;
                }
                else if (RTCSrt < CalibrationSession.Instance.TimeStamp.Subtract(oneMinute) || RTCSrt > CalibrationSession.Instance.TimeStamp.Add(oneMinute))
                {
                    // Inside the window but more than one minute from the PC time stamp is
                    // reported only as a warning, yet it also returns false, so Run still rewrites
                    // the clock.
                    msg = LanguageData.Instance.GetTagFromName("PANAMA_DATETIME_MISMATCHED_WARNING", "WARNING");
                    SytemMessageData.Instance.Text(msg, SytemMessageData.Message.Warning);
                    msg = LanguageData.Instance.GetTagFromName("RTC_CURRENT_DATETIME", "INFORMATION") + "Date" + RTCSrt.ToString();
                    SytemMessageData.Instance.Text(msg, SytemMessageData.Message.Warning);
                    msg = LanguageData.Instance.GetTagFromName("PC_CURRENT_DATETIME", "INFORMATION") + "Date" + CalibrationSession.Instance.TimeStamp.ToString();
                    SytemMessageData.Instance.Text(msg, SytemMessageData.Message.Warning);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Warning);

                    result = false;
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error on RtcResetAndSyncToPC", ex);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Sends a three-word query and reads the battery flag from response word 3: 1 means low
        /// and any other value means not low. If the command fails, batteryIsLow is left as the
        /// caller passed it. If an exception is thrown, batteryIsLow is set to false.
        /// </summary>
        private int ReadBatteryStatus(ref bool batteryIsLow)
        {
            int result = 0;
            try
            {
                UsbInterface.ResetMessageBuffers();
                UsbInterface.InitCommandMessage();
                UsbInterface.InitResponseMessage();
                UsbInterface.SetCommandMessage(0, 3);				// command length
                UsbInterface.SetCommandMessage(1, 4);
                UsbInterface.SetCommandMessage(2, 1120);
                result = UsbInterface.SendCommand();

                if (result == (int)CommandResponse.Success)
                {
                    uint batteryLevel = UsbInterface.GetResponseMessage(3);
                    if (batteryLevel == 1)
                    {
                        batteryIsLow = true;
                    }
                    else
                    {
                        batteryIsLow = false;
                    }
                }
            }
            catch (Exception ex)
            {
                batteryIsLow = false;
                ExceptionLog.Instance.Write("Error on ReadBatteryStatus", ex);
            }
            return result;
        }

        /// <summary>
        /// Polls the stop event without waiting; when it is set, the stopped event is set to
        /// acknowledge and true is returned. An exception is logged and treated as no stop request.
        /// </summary>
        private bool CancellationRequested()
        {
            try
            {
                // A zero timeout makes this a non-blocking check; the second argument exits the
                // synchronisation context before the wait.
                if (mEventStop.WaitOne(0, true))
                {
                    // Signals the requesting thread that this thread has seen the stop and is
                    // about to return.
                    mEventStopped.Set();
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error on Cancellation Requested", ex);
                return false;
            }
        }

    }
}
