/*
 * Pulls data-log records from a connected unit over USB and adds them to the per-serial logging
 * and index files held by CatData. RunTransfer drives the run: it checks the stop event, validates
 * the unit, reads unit information, then calls LoadDataLog, which calls LoggingDownload for each
 * valid, selected entry in CalibrationSession.Instance.DataLogs. LoggingDownload sends a read
 * command, gathers 512-byte blocks, checks a trailing checksum and parses fixed-length records
 * into DataLogFormData's shared DataLogRecordList, which RunTransfer then copies into CatData.
 * DataLogFormData.Instance.Status is the shared outcome flag, and the owning form is told through
 * mTransferThreadFinished when the run ends.
 */
using LorbeBex;
using LorbeBex.CatLoggingData;
using LorbeBex.CommonData;
using LorbeBex.ConfigurationData;
using LorbeBex.ExceptionLog;
using LorbeBex.UsbInterface;
using LorbeBex.Utilities;
using CatManager.DataLogForm;
using System;
using System.Linq;
using System.Text;
using System.Threading;
using CatRegistry = LorbeBex.CatRegistry;
using CommonMessage = CatManager.CommonMessage;
using DataLogFormData = CatManager.DataLogForm.DataLogFormData;
using LanguageData = LorbeBex.LanguageData;
using SytemMessageData = CatManager.SystemMessageData;

namespace App
{
    /// <summary>
    /// Holds the two events shared with the caller and the form to notify. RunTransfer reaches the
    /// form only through owner.Invoke, which marshals the completion call onto the form's thread,
    /// so RunTransfer can run on a worker thread.
    /// </summary>
    internal class DataLogTransferWorker
    {
        /// <summary>
        /// Polled once, by StopThread at the start of RunTransfer; when signalled, the run ends
        /// before any USB traffic.
        /// </summary>
        private ManualResetEvent stopEvent;
        /// <summary>
        /// Set only by StopThread when a stop request is seen; a normal finish is reported through
        /// owner instead.
        /// </summary>
        private ManualResetEvent finishedEvent;
        /// <summary>
        /// Form notified in RunTransfer's finally block; when null, no notification is sent.
        /// </summary>
        private DataLogForm owner;

        public DataLogTransferWorker(ManualResetEvent stopEvent, ManualResetEvent finishedEvent, DataLogForm owner)
        {
            this.stopEvent = stopEvent;
            this.finishedEvent = finishedEvent;
            this.owner = owner;
        }

        /// <summary>
        /// Performs one full transfer. Every exit, including each early return and a caught
        /// exception, passes through the finally block, so the stop message is logged and the form
        /// is notified on every run.
        /// </summary>
        public void RunTransfer()
        {
            string message;

            try
            {

                message = LanguageData.LanguageData.Instance.GetTagFromName("DLTransferReceiveThreadStart", "Data Log Tranfer Receive Thread Started");
                SytemMessageData.SytemMessageData.Instance.Text(message, SytemMessageData.SytemMessageData.Message.Information);

                // A stop request returns before Status is touched; finishedEvent has already been
                // set inside StopThread.
                if (StopThread())
                    return;

                // Status is set true here and only set back to false on failure paths, so it stays
                // true after a successful run.
                DataLogFormData.DataLogFormData.Instance.Status = true;
                message = LanguageData.LanguageData.Instance.GetTagFromName("DLTransferStart", "Data Log Tranfer Start");
                SytemMessageData.SytemMessageData.Instance.Text(message, SytemMessageData.SytemMessageData.Message.Information);

                int status = 0;

                // A serial that fails validation ends the run with Status false and no message
                // from this method.
                if (!CalibrationSession.Instance.ValidateUnitSerial())
                {
                    CatManager.DataLogForm.DataLogFormData.DataLogFormData.Instance.Status = false;
                    return;
                }

                {
                    ConfigurationData.UnitConfiguration unitConfiguration = new ConfigurationData.UnitConfiguration();
                    ConfigurationData.UnitConfigurationSettings unitConfigurationSettings = new ConfigurationData.UnitConfigurationSettings();
                    // A non-zero result means the unit could not be read; the run ends with two
                    // error messages and Status false.
                    status = CommonMessage.CommonMessage.ReadUnitInformation(ref unitConfiguration, ref unitConfigurationSettings);

                    if (status != 0)
                    {
                        message = LanguageData.LanguageData.Instance.GetTagFromName("DLTransferStatus", "Data Log Transfer Status");
                        SytemMessageData.SytemMessageData.Instance.Text(message, SytemMessageData.SytemMessageData.Message.Error);

                        message = LanguageData.LanguageData.Instance.GetTagFromName("DLTransferReceiveFAil", "Receive Fail");
                        SytemMessageData.SytemMessageData.Instance.Text(message, SytemMessageData.SytemMessageData.Message.Error);

                        CatManager.DataLogForm.DataLogFormData.DataLogFormData.Instance.Status = false;
                        return;
                    }
                    else if (CalibrationSession.Instance.UnitHeader.CurrentConfiguration.DataLogging == (ConfigurationData.DataLogging)0)
                    {
                        // A DataLogging value of zero in the session's current configuration is
                        // treated as logging switched off, reported as a warning rather than an
                        // error.
                        message = LanguageData.LanguageData.Instance.GetTagFromName("DLTransferDisabled", "Disabled");
                        SytemMessageData.SytemMessageData.Instance.Text(message, SytemMessageData.SytemMessageData.Message.Warning);

                        CatManager.DataLogForm.DataLogFormData.DataLogFormData.Instance.Status = false;
                        return;
                    }
                    else
                    {
                        message = LanguageData.LanguageData.Instance.GetTagFromName("DLTransferReceive", "Data Log Transfer Receive");
                        SytemMessageData.SytemMessageData.Instance.Text(message, SytemMessageData.SytemMessageData.Message.Information);
                    }

                    // LoadDataLog fills DataLogFormData's DataLogRecordList; only a zero result
                    // lets those records be written to disk.
                    status = LoadDataLog();

                    if (status == 0)
                    {
                        string folderName = string.Empty;

                        CatRegistry.CatRegistry.Instance.GetDataFolder(ref folderName);
                        // NUL characters at either end of the ASCII serial bytes are trimmed, so
                        // the file names built from it carry no NULs.
                        string serialNumber = Encoding.ASCII.GetString(CalibrationSession.Instance.UnitHeader.CurrentConfiguration.UnitSerialNumber).Trim('\0');

                        CatData.Instance.LogFileCheck(serialNumber);

                        string logFileName = CatLoggingData.FileName(serialNumber);
                        string indexFileName = CatLoggingIndexData.FileName(serialNumber);

                        // Both files are read before any record is added, and both are written
                        // only after every record has been added.
                        CatData.Instance.ReadLoggingFile(logFileName);
                        CatData.Instance.ReadLoggingIndexFile(indexFileName);

                        // Each record adds one logging entry and one index entry keyed by its
                        // locator DateRTC, so the two lists grow in step.
                        foreach (DataLogRecord dlr in DataLogFormData.DataLogFormData.Instance.DataLog.DataLogRecordList)
                        {
                            UnitLoggingData unitLoggingData = new UnitLoggingData();

                            unitLoggingData.LocatorData = dlr.LocatorData;
                            unitLoggingData.GpsData = dlr.GpsData;
                            unitLoggingData.UserData = dlr.UserData;

                            CatData.Instance.LoggingData.Add(unitLoggingData);
                            CatData.Instance.LoggingIndexData.Add(unitLoggingData.LocatorData.DateRTC);
                        }
                        CatData.Instance.LoggingData.Write(logFileName);
                        CatData.Instance.LoggingIndexData.Write(indexFileName);
                    }
                    else
                    {
                        // A non-zero result from LoadDataLog leaves both files untouched.
                        CatManager.DataLogForm.DataLogFormData.DataLogFormData.Instance.Status = false;
                    }
                }
            }
            catch (Exception exception)
            {
                // Exceptions are logged, not rethrown; Status keeps whatever value it had when the
                // exception occurred.
                ExceptionLog.Instance.Write("DataLogForm.mTransferReceiveThread_DoWork", exception);
            }
            finally
            {
                message = LanguageData.LanguageData.Instance.GetTagFromName("DLTransferReceiveThreadStop", "Data Log Transfer Receive Thread Stop");
                SytemMessageData.SytemMessageData.Instance.Text(message, SytemMessageData.SytemMessageData.Message.Information);
                SytemMessageData.SytemMessageData.Instance.Divider(SytemMessageData.SytemMessageData.Message.Information);

                if (owner != null)
                {
                    if (owner.IsHandleCreated)
                    {
                        // Invoke runs the form's completion delegate on the form's own thread and
                        // waits for it; it is skipped when no window handle exists, since Invoke
                        // throws in that case.
                        owner.Invoke(owner.mTransferThreadFinished);
                    }
                }

            }
        }

        /// <summary>
        /// Downloads each valid, selected log into the shared record list. The result is the status
        /// of the last LoggingDownload call, then forced to 0 if any record was collected; with no
        /// logs it returns 0 with an empty list. Example: two logs where the first yields records
        /// and the second fails with -5 return 0.
        /// </summary>
        private int LoadDataLog()
        {
            int status = 0;

            try
            {
                string message = String.Empty;

                // The list is cleared so that records from an earlier run aren't written again.
                // This happens before the empty check, so with no logs the list is left empty.
                DataLogFormData.DataLogFormData.Instance.DataLog.DataLogRecordList.Clear();

                if (CalibrationSession.Instance.DataLogs.Count == 0)
                {
                    return status;
                }

                // One date format is used both to match drag-and-drop entries and to label
                // out-of-range errors.
                LorbeBex.CommonData.DateFormat dateFormat = CatRegistry.CatRegistry.Instance.GetDateFormat();

                for (int j = 0; j < CalibrationSession.Instance.DataLogs.Count; j++)
                {
                    var item = CalibrationSession.Instance.DataLogs[j];

                    // Logs failing IsValid are reported with an error message and skipped; the
                    // loop goes on with the next log.
                    if (item.IsValid())
                    {
                        if (DataLogFormData.DataLogFormData.Instance.DataLog.TransferMode != DataLogFormData.DataLogTransferMode.TransferAll)
                        {
                            // In any mode other than TransferAll, a log is downloaded only if
                            // DragAndDropList holds a string that string.Compare, a
                            // culture-sensitive comparison, finds equal to its formatted DateRTC;
                            // otherwise it is skipped.
                            if (!DataLogFormData.DataLogFormData.Instance.DataLog.DragAndDropList.Exists(
                                delegate (string s)
                                {
                                    return string.Compare(s, item.DateRTC.ConvertDateToString(dateFormat)) == 0;
                                }
                                )
                               )
                            {
                                continue;
                            }
                        }

                        // The count spans SectorStart through SectorEnd inclusive plus one extra
                        // block, which LoggingDownload reads as the checksum block. Example:
                        // SectorStart 10 and SectorEnd 14 give 14 - 10 + 1 + 1 = 6 blocks, five of
                        // data and one holding the checksum. Each call overwrites status, so only
                        // the last download's result remains.
                        status = LoggingDownload(item.DateRTC, (uint)item.SectorStart, (uint)(item.SectorEnd - item.SectorStart + 1 + 1));
                    }
                    else
                    {
                        message = String.Concat(LanguageData.LanguageData.Instance.GetTagFromName("DataOutRange", "Data Out of Range"), ": ", item.DateRTC.ConvertDateToString(dateFormat));
                        SytemMessageData.SytemMessageData.Instance.Text(message, SytemMessageData.SytemMessageData.Message.Error);
                    }
                }

                // Any collected record turns the result into success, even when a later download
                // returned non-zero.
                if (DataLogFormData.DataLogFormData.Instance.DataLog.DataLogRecordList.Count > 0)
                {
                    status = 0;
                }

            }
            catch (Exception exception)
            {
                // On an exception the status reached so far is returned and the record-count check
                // above is skipped.
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("DataLogForm.LoadDataLog", exception);
            }

            return status;
        }

        /// <summary>
        /// Splits the low four bits of a byte into four 0/1 flags: bit value 1 sets good, 2 fair, 4
        /// poor and 8 unknown, and higher bits are ignored. All outputs are reset first, so earlier
        /// values held by the caller never carry through. Example: 0x0A gives good 0, fair 1, poor
        /// 0, unknown 1.
        /// </summary>
        private void BatteryDataToValue(byte batteryStatus, ref byte good, ref byte fair, ref byte poor, ref byte unknown)
        {

            good = 0;
            fair = 0;
            poor = 0;
            unknown = 0;

            byte status = batteryStatus;

            status &= 1;
            if (status != 0)
            {
                good = 1;
            }

            status = batteryStatus;
            status &= 2;
            if (status != 0)
            {
                fair = 1;
            }

            status = batteryStatus;
            status &= 4;
            if (status != 0)
            {
                poor = 1;
            }

            status = batteryStatus;
            status &= 8;
            if (status != 0)
            {
                unknown = 1;
            }
        }

        /// <summary>
        /// Requests startCount 512-byte blocks starting at sector startIndex, checks them against
        /// the checksum word at the start of the final block, and parses the bytes before it into
        /// records appended to DataLogFormData's DataLogRecordList. It returns the first non-zero
        /// USB status, or -5 on a checksum mismatch; after parsing, status holds the result of the
        /// last ConvertToRecord call, or 0 if none ran.
        /// </summary>
        private int LoggingDownload(LorbeBex.CommonData.Date startDate, uint startIndex, uint startCount)
        {
            int status = 0;

            try
            {
                uint byteToRead = 512;
                // Size of the whole transfer: one 512-byte block per requested sector. Example:
                // startCount 6 gives 3072 bytes.
                uint byteRead = startCount * 512;

                UsbInterface.ResetMessageBuffers();
                UsbInterface.InitCommandMessage();
                UsbInterface.InitResponseMessage();

                // transferIndex is both the first command word and the number of words before the
                // checksum, which goes into word 5.
                uint transferIndex = 5;
                uint readRecord = 3;   // upload logging data
                UsbInterface.SetCommandMessage(0, transferIndex);
                UsbInterface.SetCommandMessage(1, readRecord);
                UsbInterface.SetCommandMessage(2, 0x130);
                UsbInterface.SetCommandMessage(3, startIndex);
                UsbInterface.SetCommandMessage(4, startCount);

                UInt32 checkSum = 0;
                // The checksum is the unsigned 32-bit sum of words 0 to 4. Example: startIndex 10
                // and startCount 6 give 5 + 3 + 0x130 + 10 + 6 = 328.
                for (uint indexTemp = 0; indexTemp < transferIndex; indexTemp++)
                {
                    checkSum += UsbInterface.GetCommandMessage((int)indexTemp);
                }
                UsbInterface.SetCommandMessage((int)transferIndex, checkSum);

                DateTime startTime = DateTime.Now;

                if (status == 0)
                {
                    status = UsbInterface.WriteMessage();

                }

                byte[] rawData = new byte[byteRead];

                uint rxCount = 0;
                uint readIndex = 0;


                // Reads one block per pass until startCount blocks have arrived or a read returns
                // non-zero, which ends the loop and skips all parsing below.
                while ((status == 0) && (readIndex < startCount))
                {

                    byte[] rawDataTemp = new byte[byteToRead];
                    status = UsbInterface.ReadBytes(ref rawDataTemp, byteToRead, 3000);

                    int i = 0;
                    // The block is copied at offset rxCount before status is checked; rxCount and
                    // readIndex advance only on success, so a failed read never moves the write
                    // position.
                    foreach (byte data in rawDataTemp)
                    {
                        rawData[rxCount + i] = data;
                        i++;
                    }

                    if (status == 0)
                    {
                        readIndex++;
                        rxCount += byteToRead;
                    }

                }

                if (status == 0)
                {
                    TimeSpan timeDifference = DateTime.Now.Subtract(startTime);

                    // indexchkSum is the number of 32-bit words in all blocks but the last, so the
                    // stored checksum is the first word of the last block. Example: startCount 6
                    // gives 5 * 512 / 4 = 640 words, the checksum is read at byte 2560, and the
                    // sum covers bytes 0 to 2559.
                    uint indexchkSum = (startCount - 1) * byteToRead / 4;
                    UInt32 readCheckSum = UsbMessage.ConvertToUint32(rawData, indexchkSum * 4);
                    UInt32 checkSumCalculated = 0;

                    // Data words are read with the same ConvertToUint32 used for the stored
                    // checksum, so both sides use one byte order and both are summed as unsigned
                    // 32-bit values.
                    for (uint checkIndex = 0; checkIndex < (4 * indexchkSum); checkIndex += 4)
                    {
                        uint value = UsbMessage.ConvertToUint32(rawData, checkIndex);
                        checkSumCalculated += value;
                    }

                    // A mismatch sets -5 and returns without parsing any records.
                    if (readCheckSum != checkSumCalculated)
                    {
                        status = -5;
                        return status;
                    }

                    DateFormat dateFormat = CatRegistry.CatRegistry.Instance.GetDateFormat();
                    // The formatted start date becomes the prefix of every record's Description.
                    string dateFolderName = startDate.ConvertDateToString(dateFormat);

                    // logDate starts at midnight of the log's start date and then follows the time
                    // of the last accepted record, so gaps are measured between consecutive
                    // records.
                    DateTime logDate = new DateTime((int)startDate.Year, (int)startDate.Month, (int)startDate.Day, 0, 0, 0);

                    // Counts gaps of more than one second between consecutive accepted records and
                    // numbers each Description with it. Example: records at 09:00:00, 09:00:01 and
                    // 09:00:05 on the start date get counts 1, 1 and 2, because the first is
                    // compared with midnight.
                    int invalidErrorCount = 0;

                    int index = 0;
                    // Parsing covers only the data bytes before the checksum block; index moves by
                    // a fixed record length whether or not a record is accepted.
                    while (index < (4 * indexchkSum))
                    {

                        // Product type picks the record layout: AQ4 and HaulBack use
                        // Cat4LoggingData and fill only LocatorData and UserData, while AQ4GPS and
                        // AQ4Nav1 use Cat4LoggingGpsData and also fill GpsData; any other type
                        // breaks out and adds no records.
                        if (CalibrationSession.Instance.UnitHeader.CurrentConfiguration.ProductType == ConfigurationData.ProductType.AQ4 || CalibrationSession.Instance.UnitHeader.CurrentConfiguration.ProductType == ConfigurationData.ProductType.HaulBack)
                        {
                            Cat4LoggingData cat4LoggingData = new Cat4LoggingData();

                            status = Cat4LoggingData.ConvertToRecord(rawData, index, ref cat4LoggingData);

                            // A record is kept only when it passes IsValid and converted with
                            // status 0; otherwise it is skipped without moving logDate.
                            if (cat4LoggingData.IsValid())
                            {
                                if (status == 0)
                                {
                                    DataLogRecord dataLogRecod = new DataLogRecord();

                                    DateTime recordDate = new DateTime((int)cat4LoggingData.DateRTC.Year, (int)cat4LoggingData.DateRTC.Month, (int)cat4LoggingData.DateRTC.Day, (int)cat4LoggingData.TimeRTC.Hour, (int)cat4LoggingData.TimeRTC.Minute, (int)cat4LoggingData.TimeRTC.Second);

                                    // An equal or earlier timestamp gives a difference of one
                                    // second or less and does not start a new numbered segment.
                                    if (recordDate.Subtract(logDate).TotalSeconds > 1.0)
                                    {
                                        invalidErrorCount++;
                                    }

                                    {
                                        dataLogRecod.LocatorData.Version = cat4LoggingData.Version;
                                        dataLogRecod.LocatorData.DateRTC = cat4LoggingData.DateRTC;
                                        dataLogRecod.LocatorData.TimeRTC = cat4LoggingData.TimeRTC;
                                        dataLogRecod.LocatorData.Depth = cat4LoggingData.Depth;
                                        dataLogRecod.LocatorData.SignalStrength = cat4LoggingData.SignalStrength;
                                        dataLogRecod.LocatorData.PowerSignal = cat4LoggingData.PowerSignal;
                                        dataLogRecod.LocatorData.RadioSignal = cat4LoggingData.RadioSignal;
                                        dataLogRecod.LocatorData.Genny33Signal = cat4LoggingData.Genny32Signal;
                                        dataLogRecod.LocatorData.GennyHFSignal = cat4LoggingData.Genny64Signal;
                                        dataLogRecod.LocatorData.SensitivityControl = cat4LoggingData.SensitivityPot;
                                        dataLogRecod.LocatorData.OperatingMode = cat4LoggingData.OperatingMode;
                                        dataLogRecod.LocatorData.LineSondeDepth = cat4LoggingData.LineSondeDepth;
                                        dataLogRecod.LocatorData.UserStrikeAlert = cat4LoggingData.UserStrikeAlert;
                                        dataLogRecod.LocatorData.SwingWarningRaised = cat4LoggingData.SwingWarningRaised;
                                        dataLogRecod.LocatorData.StrikeAlertWarningRaised = cat4LoggingData.StrikeAlertWarningRaised;
                                        dataLogRecod.LocatorData.BatteryStatus = cat4LoggingData.BatteryStatus;
                                        dataLogRecod.LocatorData.DOPStatus = cat4LoggingData.DOPStatus;
                                        dataLogRecod.LocatorData.OverloadWarning = cat4LoggingData.OverloadWarning;
                                        dataLogRecod.LocatorData.BladeAngle = cat4LoggingData.BladeAngle;
                                        dataLogRecod.LocatorData.PaddleAngle = cat4LoggingData.PaddleAngle;

                                        byte powerAudioIndicator = 0;
                                        byte radioAudioIndicator = 0;
                                        byte genny33AudioIndicator = 0;
                                        byte gennyHFAudioIndicator = 0;

                                        // AudioIndicator bit values 1, 2, 4 and 8 become the
                                        // power, radio, Genny33 and GennyHF audio flags, in that
                                        // order.
                                        BatteryDataToValue(cat4LoggingData.AudioIndicator, ref powerAudioIndicator, ref radioAudioIndicator, ref genny33AudioIndicator, ref gennyHFAudioIndicator);

                                        dataLogRecod.LocatorData.PowerAudioIndicator = powerAudioIndicator;
                                        dataLogRecod.LocatorData.RadioAudioIndicator = radioAudioIndicator;
                                        dataLogRecod.LocatorData.Genny33AudioIndicator = genny33AudioIndicator;
                                        dataLogRecod.LocatorData.GennyHFAudioIndicator = gennyHFAudioIndicator;

                                        dataLogRecod.LocatorData.Register1 = cat4LoggingData.Register1;
                                        dataLogRecod.LocatorData.Register2 = cat4LoggingData.Register2;
                                        dataLogRecod.LocatorData.Register3 = cat4LoggingData.Register3;
                                        dataLogRecod.LocatorData.Register4 = cat4LoggingData.Register4;

                                        // Plant number and free text come from the session's
                                        // configuration, not the record, so every record of a
                                        // transfer carries the same values; the 16-bit arrays are
                                        // turned into bytes and decoded as UTF-16, with NULs at
                                        // either end trimmed.
                                        byte[] plantNumberRaw = Utilities.ConvertArrayU16toU8(CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.UserInformation.PlantNumber);
                                        byte[] userTextRaw = Utilities.ConvertArrayU16toU8(CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.UserInformation.FreeText);

                                        // Description joins the formatted start date, the word Log
                                        // and the gap count with underscores, so records between
                                        // two gaps share one Description.
                                        dataLogRecod.UserData.Description = string.Format("{0}_{1}_{2}", dateFolderName, "Log", invalidErrorCount.ToString());
                                        dataLogRecod.UserData.PlantNumber = UnicodeEncoding.Unicode.GetString(plantNumberRaw).Trim('\0');
                                        dataLogRecod.UserData.FreeText = UnicodeEncoding.Unicode.GetString(userTextRaw).Trim('\0'); ;

                                        DataLogFormData.DataLogFormData.Instance.DataLog.AddDataLogRecord(dataLogRecod);
                                    }
                                    // logDate moves only after an accepted record, so the next gap
                                    // is measured from it.
                                    logDate = recordDate;
                                }
                            }
                            index += Cat4LoggingData.Length;
                        }
                        else if (CalibrationSession.Instance.UnitHeader.CurrentConfiguration.ProductType == ConfigurationData.ProductType.AQ4GPS || CalibrationSession.Instance.UnitHeader.CurrentConfiguration.ProductType == ConfigurationData.ProductType.AQ4Nav1)
                        {

                            // Same acceptance, gap counting and user data as the branch above,
                            // plus RTCUpdated and the GpsData fields copied from the record.
                            Cat4LoggingGpsData cat4GpsLoggingData = new Cat4LoggingGpsData();

                            status = Cat4LoggingGpsData.ConvertToRecord(rawData, index, ref cat4GpsLoggingData);

                            if (cat4GpsLoggingData.IsValid())
                            {
                                if (status == 0)
                                {
                                    DataLogRecord dataLogRecod = new DataLogRecord();

                                    DateTime recordDate = new DateTime((int)cat4GpsLoggingData.DateRTC.Year, (int)cat4GpsLoggingData.DateRTC.Month, (int)cat4GpsLoggingData.DateRTC.Day, (int)cat4GpsLoggingData.TimeRTC.Hour, (int)cat4GpsLoggingData.TimeRTC.Minute, (int)cat4GpsLoggingData.TimeRTC.Second);

                                    if (recordDate.Subtract(logDate).TotalSeconds > 1.0)
                                    {
                                        invalidErrorCount++;
                                    }

                                    {
                                        dataLogRecod.LocatorData.Version = cat4GpsLoggingData.Version;
                                        dataLogRecod.LocatorData.DateRTC = cat4GpsLoggingData.DateRTC;
                                        dataLogRecod.LocatorData.TimeRTC = cat4GpsLoggingData.TimeRTC;
                                        dataLogRecod.LocatorData.RTCUpdated = cat4GpsLoggingData.RtcUpdated;
                                        dataLogRecod.LocatorData.Depth = cat4GpsLoggingData.Depth;
                                        dataLogRecod.LocatorData.SignalStrength = cat4GpsLoggingData.SignalStrength;
                                        dataLogRecod.LocatorData.PowerSignal = cat4GpsLoggingData.PowerSignal;
                                        dataLogRecod.LocatorData.RadioSignal = cat4GpsLoggingData.RadioSignal;
                                        dataLogRecod.LocatorData.Genny33Signal = cat4GpsLoggingData.Genny32Signal;
                                        dataLogRecod.LocatorData.GennyHFSignal = cat4GpsLoggingData.Genny64Signal;
                                        dataLogRecod.LocatorData.SensitivityControl = cat4GpsLoggingData.SensitivityPot;
                                        dataLogRecod.LocatorData.OperatingMode = cat4GpsLoggingData.OperatingMode;
                                        dataLogRecod.LocatorData.LineSondeDepth = cat4GpsLoggingData.LineSondeDepth;
                                        dataLogRecod.LocatorData.UserStrikeAlert = cat4GpsLoggingData.UserStrikeAlert;
                                        dataLogRecod.LocatorData.SwingWarningRaised = cat4GpsLoggingData.SwingWarningRaised;
                                        dataLogRecod.LocatorData.StrikeAlertWarningRaised = cat4GpsLoggingData.StrikeAlertWarningRaised;
                                        dataLogRecod.LocatorData.BatteryStatus = cat4GpsLoggingData.BatteryStatus;
                                        dataLogRecod.LocatorData.DOPStatus = cat4GpsLoggingData.DOPStatus;
                                        dataLogRecod.LocatorData.OverloadWarning = cat4GpsLoggingData.OverloadWarning;
                                        dataLogRecod.LocatorData.BladeAngle = cat4GpsLoggingData.BladeAngle;
                                        dataLogRecod.LocatorData.PaddleAngle = cat4GpsLoggingData.PaddleAngle;

                                        byte powerAudioIndicator = 0;
                                        byte radioAudioIndicator = 0;
                                        byte genny33AudioIndicator = 0;
                                        byte gennyHFAudioIndicator = 0;

                                        BatteryDataToValue(cat4GpsLoggingData.AudioIndicator, ref powerAudioIndicator, ref radioAudioIndicator, ref genny33AudioIndicator, ref gennyHFAudioIndicator);

                                        dataLogRecod.LocatorData.PowerAudioIndicator = powerAudioIndicator;
                                        dataLogRecod.LocatorData.RadioAudioIndicator = radioAudioIndicator;
                                        dataLogRecod.LocatorData.Genny33AudioIndicator = genny33AudioIndicator;
                                        dataLogRecod.LocatorData.GennyHFAudioIndicator = gennyHFAudioIndicator;

                                        dataLogRecod.LocatorData.Register1 = cat4GpsLoggingData.Register1; ;
                                        dataLogRecod.LocatorData.Register2 = cat4GpsLoggingData.Register2; ;
                                        dataLogRecod.LocatorData.Register3 = cat4GpsLoggingData.Register3; ;
                                        dataLogRecod.LocatorData.Register4 = cat4GpsLoggingData.Register4; ;

                                        dataLogRecod.GpsData.Year = cat4GpsLoggingData.Year;
                                        dataLogRecod.GpsData.Month = cat4GpsLoggingData.Month;
                                        dataLogRecod.GpsData.Day = cat4GpsLoggingData.Day;
                                        dataLogRecod.GpsData.UTC = cat4GpsLoggingData.UTC;
                                        dataLogRecod.GpsData.Latitude = cat4GpsLoggingData.Latitude;
                                        dataLogRecod.GpsData.Longitude = cat4GpsLoggingData.Longitude;
                                        dataLogRecod.GpsData.HorizontalDilution = cat4GpsLoggingData.HorizontalDilution;
                                        dataLogRecod.GpsData.Altitude = cat4GpsLoggingData.Altitude;
                                        dataLogRecod.GpsData.GeoID = cat4GpsLoggingData.GeoID;
                                        dataLogRecod.GpsData.DGPSTime = cat4GpsLoggingData.DGPSTime;
                                        dataLogRecod.GpsData.DGPSID = cat4GpsLoggingData.DGPSID;
                                        dataLogRecod.GpsData.GeoIDUnits = cat4GpsLoggingData.GeoIDUnits;
                                        dataLogRecod.GpsData.GPSFix = cat4GpsLoggingData.GPSFix;
                                        dataLogRecod.GpsData.NumberSatellites = cat4GpsLoggingData.NumberSatellites;
                                        dataLogRecod.GpsData.AltitudeUnits = cat4GpsLoggingData.AltitudeUnits;
                                        dataLogRecod.GpsData.TimeReference = cat4GpsLoggingData.TimeReference;
                                        dataLogRecod.GpsData.Heading = cat4GpsLoggingData.Heading;
                                        dataLogRecod.GpsData.GroundSpeed = cat4GpsLoggingData.GroundSpeed;

                                        byte[] plantNumberRaw = Utilities.ConvertArrayU16toU8(CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.UserInformation.PlantNumber);
                                        byte[] userTextRaw = Utilities.ConvertArrayU16toU8(CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings.UserInformation.FreeText);

                                        dataLogRecod.UserData.Description = string.Format("{0}_{1}_{2}", dateFolderName, "Log", invalidErrorCount.ToString());
                                        dataLogRecod.UserData.PlantNumber = UnicodeEncoding.Unicode.GetString(plantNumberRaw).Trim('\0');
                                        dataLogRecod.UserData.FreeText = UnicodeEncoding.Unicode.GetString(userTextRaw).Trim('\0'); ;

                                        DataLogFormData.DataLogFormData.Instance.DataLog.AddDataLogRecord(dataLogRecod);
                                    }
                                    logDate = recordDate;
                                }
                            }
                            index += Cat4LoggingGpsData.Length;
                        }
                        else
                        {
                            // An unrecognised product type ends parsing at once; status is still 0
                            // here because the checksum passed and no record was converted.
                            break;
                        }
                    }
                }
            }

            catch (Exception exception)
            {
                // Exceptions, including any from the DateTime constructors on out-of-range date
                // values, are logged and the status reached so far is returned.
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("DataLogForm.LoggingDownload", exception);
            }

            return status;
        }

        /// <summary>
        /// Polls the stop event without waiting; when it is signalled, finishedEvent is set before
        /// returning true, so a caller waiting on it learns the run ended early.
        /// </summary>
        private bool StopThread()
        {
            if (stopEvent.WaitOne(0, true))
            {
                finishedEvent.Set();
                return true;
            }
            return false;
        }
    }
}
