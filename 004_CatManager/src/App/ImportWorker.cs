/*
 * Imports logged CSV readings for each unit that has an import record, adding their rows to that
 * unit's logging and index files. Run is the thread entry: it calls ImportFiles, logs any
 * exception that escapes, and then notifies the form on its UI thread that the work has ended.
 * ImportFiles walks the unit subfolders of the registry log folder and maps each folder name to a
 * serial number. For each known unit it picks the CSV files whose local date is listed, parses
 * every data row into the shared CatData instance, writes the unit's files and only then archives
 * the parsed CSVs. The form's cancel flag is checked between units, never inside one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LorbeBex;
using LorbeBex.CatLoggingData;
using LorbeBex.CatRegistry;
using LorbeBex.CommonData;
using LorbeBex.ExceptionLog;
using LorbeBex.ImportData;
using LorbeBex.Utilities;
using CatManager.DataImportForm;

namespace App
{
    class ImportWorker
    {
        /// <summary>
        /// Polled by IsStopRequested without waiting; when it is set, a stop has been requested.
        /// </summary>
        private ManualResetEvent mStopEvent;
        /// <summary>
        /// Set by IsStopRequested to acknowledge a stop request it has seen.
        /// </summary>
        private ManualResetEvent mStoppedEvent;
        /// <summary>
        /// Receives the finished notification at the end of Run and supplies the cancel flag that
        /// ImportFiles reads after each imported unit.
        /// </summary>
        private DataImportForm mImportForm;

        public ImportWorker(ManualResetEvent stopEvent, ManualResetEvent stoppedEvent, DataImportForm importForm)
        {
            mStopEvent = stopEvent;
            mStoppedEvent = stoppedEvent;
            mImportForm = importForm;
        }

        public void Run()
        {
            try
            {
                ImportFiles();
            }
            catch (Exception e)
            {
                ExceptionLog.Instance.Write(StringTable.Get(79750), e);
            }
            finally
            {
                // The notification is skipped when there is no form or its window handle is not
                // created, because Control.Invoke needs a created handle.
                if (mImportForm != null)
                {
                    if (mImportForm.IsHandleCreated)
                    {
                        // Invoke is synchronous, so this worker thread waits until the form has
                        // run the finished delegate on its UI thread.
                        mImportForm.Invoke(mImportForm.mImportThreadFinished);
                    }
                }
            }
        }

        public void ImportFiles()
        {
            try
            {
                string logFolder = string.Empty;
                CatRegistry.Instance.GetLogFolder(ref logFolder);
                string[] unitFolders;
                try
                {
                    // If the registry path cannot be listed, GetDirectories throws; the failure is
                    // logged and the whole import is abandoned before any unit is touched.
                    unitFolders = Directory.GetDirectories(logFolder);
                }
                catch (Exception e)
                {
                    ExceptionLog.Instance.Write(StringTable.Get(79793), e);
                    return;
                }

                string timeZoneName = string.Empty;
                CatRegistry.Instance.GetTimeZone(ref timeZoneName);
                TimeZoneInfo timeZone = TimeZoneInfo.Local;

                // The registry name is matched against each system zone's display name with a
                // case-sensitive culture comparison. If no zone matches, the machine's local zone
                // stays in use.
                foreach (TimeZoneInfo zone in TimeZoneInfo.GetSystemTimeZones())
                {
                    if (String.Compare(timeZoneName, zone.DisplayName) == 0)
                    {
                        timeZone = zone;
                        break;
                    }
                }

                List<Import> imports = new List<Import>();
                // These import records decide which units are imported and, through each record's
                // Dates list, which days are imported.
                ImportData.Read(ref imports);
                foreach (string unitFolder in unitFolders)
                {
                    SerialNumberFilter filter = new SerialNumberFilter();
                    string folderName = Path.GetFileName(unitFolder);
                    // The serial number is the first two characters of the folder name, then the
                    // StringTable.Get(9999) text, then the remaining characters. A folder name
                    // shorter than two characters throws, and the outer catch ends the import.
                    filter.serialNumber = string.Concat(folderName.Substring(0, 2), StringTable.Get(9999), folderName.Substring(2));
                    // List.Find returns the first record whose serial number equals this one, or
                    // null; folders with no record are skipped.
                    Import unitImport = imports.Find(filter.MatchesSerialNumber);
                    if (unitImport != null)
                    {
                        // This path is compared exactly with each listed CSV path below, and the
                        // matching file is never imported.
                        string excludedFile = string.Concat(unitFolder, StringTable.Get(28595), folderName, StringTable.Get(39281));
                        // The unit's logging and index files are checked and read into the shared
                        // CatData instance before any row is added to it. Both are written back to
                        // the same paths once every CSV file of the unit has been handled.
                        CatData.Instance.LogFileCheck(filter.serialNumber);
                        string loggingFile = CatLoggingData.FileName(filter.serialNumber);
                        string loggingIndexFile = CatLoggingIndexData.FileName(filter.serialNumber);
                        CatData.Instance.ReadLoggingFile(loggingFile);
                        CatData.Instance.ReadLoggingIndexFile(loggingIndexFile);

                        string[] csvFiles;
                        try
                        {
                            // A listing failure is logged and returns from ImportFiles, so no
                            // later unit is processed; units handled earlier are already written.
                            csvFiles = Directory.GetFiles(unitFolder, StringTable.Get(39290));
                        }
                        catch (Exception e)
                        {
                            ExceptionLog.Instance.Write(StringTable.Get(79858), e);
                            return;
                        }

                        // Holds only files whose rows were all parsed, so they can be archived
                        // after the write.
                        List<string> parsedFiles = new List<string>();
                        foreach (string csvFile in csvFiles)
                        {
                            if (csvFile != excludedFile)
                            {
                                string fileName = Path.GetFileName(csvFile);
                                // Files without an underscore are skipped. The timestamp after the
                                // first underscore is read at fixed offsets: day at 1–2, month at
                                // 4–5, year at 7–10, hour at 12–13, minute at 15–16 and second at
                                // 18–19. The characters between these are not checked, and
                                // non-numeric or too-short text throws, which ends the import
                                // through the outer catch.
                                int underscore = fileName.IndexOf('_');
                                if (underscore != -1)
                                {
                                    int day = Convert.ToInt32(fileName.Substring(underscore + 1, 2));
                                    int month = Convert.ToInt32(fileName.Substring(underscore + 1 + 3, 2));
                                    int year = Convert.ToInt32(fileName.Substring(underscore + 1 + 6, 4));
                                    int hour = Convert.ToInt32(fileName.Substring(underscore + 1 + 11, 2));
                                    int minute = Convert.ToInt32(fileName.Substring(underscore + 1 + 14, 2));
                                    int second = Convert.ToInt32(fileName.Substring(underscore + 1 + 17, 2));

                                    Date utcDate = new Date((byte)day, (byte)month, (Int16)year);
                                    Time utcTime = new Time((byte)hour, (byte)minute, (byte)second);

                                    Date localDate = new Date();
                                    Time localTime = new Time();

                                    // The file-name timestamp is taken as UTC and converted to the
                                    // configured zone, so a file stamped near a UTC midnight can
                                    // fall on the neighbouring local day. Only that local day,
                                    // formatted as DateFormat.YYMMDD, is matched against the
                                    // unit's import dates.
                                    Utilities.ConvertUTCtoTZ(utcDate, utcTime, timeZone, ref localDate, ref localTime);
                                    string localDateText = localDate.ConvertDateToString(DateFormat.YYMMDD);

                                    if (unitImport.Dates.Contains(localDateText))
                                    {
                                        string[] lines = File.ReadAllLines(csvFile);
                                        // If the first 17 characters of the first line match the
                                        // StringTable.Get(79923) text, UpgradeCSV rewrites the
                                        // file and it is read again before parsing. An empty file
                                        // throws here and ends the import.
                                        if (string.Compare(lines[0], 0, StringTable.Get(79923), 0, 17) == 0)
                                        {
                                            Utilities.UpgradeCSV(csvFile);
                                            lines = File.ReadAllLines(csvFile);
                                        }

                                        // The first line is a header and is not parsed.
                                        bool isHeader = true;
                                        for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
                                        {
                                            if (isHeader)
                                            {
                                                isHeader = false;
                                            }
                                            else
                                            {
                                                // Each row is split on semicolons, and fields 0 to
                                                // 27 are read by position. A row with fewer fields
                                                // throws and ends the import, and this unit is left
                                                // unwritten.
                                                string[] fields = lines[lineIndex].Split(';');

                                                UnitLoggingData loggingData = new UnitLoggingData();

                                                string[] versionParts = fields[0].Split('.');

                                                // A version "a.b" is packed as 100*a+b, so "3.07"
                                                // becomes 307.
                                                UInt16 version = (UInt16)(100 * Convert.ToUInt16(versionParts[0]) + Convert.ToUInt16(versionParts[1]));
                                                loggingData.LocatorData.Version = new Schema(version);

                                                string[] dateParts = fields[1].Split('-');
                                                // The date field is day-month-year separated by
                                                // dashes, the same order the Date constructor takes
                                                // above.
                                                loggingData.LocatorData.DateRTC = new Date(Convert.ToByte(dateParts[0]), Convert.ToByte(dateParts[1]), Convert.ToInt16(dateParts[2]));

                                                string[] timeParts = fields[2].Split(':');
                                                loggingData.LocatorData.TimeRTC = new Time(Convert.ToByte(timeParts[0]), Convert.ToByte(timeParts[1]), Convert.ToByte(timeParts[2]));

                                                // Depth
                                                if (string.Compare(fields[3], StringTable.Get(79958)) == 0)
                                                    loggingData.LocatorData.Depth = 0xFFFF; // Vaild depth of >= 65.5 meters
                                                else if (string.Compare(fields[3], StringTable.Get(79967)) == 0)
                                                    loggingData.LocatorData.Depth = 0xFFFE; // Vaild depth of >= 65.5 meters in MI mode
                                                else if (string.Compare(fields[3], StringTable.Get(79984)) == 0)
                                                    loggingData.LocatorData.Depth = 0xFFFD; // Error
                                                else if (string.Compare(fields[3], StringTable.Get(80001)) == 0)
                                                    loggingData.LocatorData.Depth = 0xFFFC; // Tablet mode
                                                else if (string.Compare(fields[3], StringTable.Get(80014)) == 0)
                                                    loggingData.LocatorData.Depth = 19999; // Valid depth of >= 65.5 meters in SI mode
                                                else
                                                    loggingData.LocatorData.Depth = Convert.ToUInt16(fields[3]);

                                                // Convert.ToSingle parses with the current culture,
                                                // so the decimal separator these fields need follows
                                                // the thread's culture settings.
                                                loggingData.LocatorData.SignalStrength = Convert.ToSingle(fields[4]);
                                                loggingData.LocatorData.PowerSignal = Convert.ToSingle(fields[5]);
                                                loggingData.LocatorData.RadioSignal = Convert.ToSingle(fields[6]);
                                                loggingData.LocatorData.Genny33Signal = Convert.ToSingle(fields[7]);
                                                loggingData.LocatorData.GennyHFSignal = Convert.ToSingle(fields[8]);
                                                loggingData.LocatorData.SensitivityControl = Convert.ToSingle(fields[9]);

                                                // Enum.IsDefined with a string accepts only exact
                                                // member names, with case, so Parse's ignore-case
                                                // flag never widens what is accepted. Numeric text
                                                // or an unknown name leaves the property as
                                                // UnitLoggingData's constructor set it.
                                                if (Enum.IsDefined(typeof(OperatingMode), fields[10]))
                                                    loggingData.LocatorData.OperatingMode = (OperatingMode)Enum.Parse(typeof(OperatingMode), fields[10], true);

                                                if (Enum.IsDefined(typeof(LineSondeDepth), fields[11]))
                                                    loggingData.LocatorData.LineSondeDepth = (LineSondeDepth)Enum.Parse(typeof(LineSondeDepth), fields[11], true);

                                                if (Enum.IsDefined(typeof(ButtonStatus), fields[12]))
                                                    loggingData.LocatorData.UserStrikeAlert = (ButtonStatus)Enum.Parse(typeof(ButtonStatus), fields[12], true);

                                                if (Enum.IsDefined(typeof(SwingWarning), fields[13]))
                                                    loggingData.LocatorData.SwingWarningRaised = (SwingWarning)Enum.Parse(typeof(SwingWarning), fields[13], true);

                                                if (Enum.IsDefined(typeof(SwingWarning), fields[14]))
                                                    loggingData.LocatorData.StrikeAlertWarningRaised = (SwingWarning)Enum.Parse(typeof(SwingWarning), fields[14], true);

                                                if (Enum.IsDefined(typeof(BatteryStatus), fields[15]))
                                                    loggingData.LocatorData.BatteryStatus = (BatteryStatus)Enum.Parse(typeof(BatteryStatus), fields[15], true);

                                                if (Enum.IsDefined(typeof(DOPStatus), fields[16]))
                                                    loggingData.LocatorData.DOPStatus = (DOPStatus)Enum.Parse(typeof(DOPStatus), fields[16], true);

                                                if (Enum.IsDefined(typeof(OverloadWarning), fields[17]))
                                                    loggingData.LocatorData.OverloadWarning = (OverloadWarning)Enum.Parse(typeof(OverloadWarning), fields[17], true);

                                                // The angles must fit a signed byte (-128 to 127)
                                                // and the audio indicators an unsigned byte (0 to
                                                // 255); values outside these ranges throw an
                                                // OverflowException.
                                                loggingData.LocatorData.BladeAngle = Convert.ToSByte(fields[18]);
                                                loggingData.LocatorData.PaddleAngle = Convert.ToSByte(fields[19]);
                                                loggingData.LocatorData.PowerAudioIndicator = Convert.ToByte(fields[20]);
                                                loggingData.LocatorData.RadioAudioIndicator = Convert.ToByte(fields[21]);
                                                loggingData.LocatorData.Genny33AudioIndicator = Convert.ToByte(fields[22]);
                                                loggingData.LocatorData.GennyHFAudioIndicator = Convert.ToByte(fields[23]);

                                                loggingData.LocatorData.Register1 = Convert.ToSingle(fields[24]);
                                                loggingData.LocatorData.Register2 = Convert.ToSingle(fields[25]);
                                                loggingData.LocatorData.Register3 = Convert.ToSingle(fields[26]);
                                                loggingData.LocatorData.Register4 = Convert.ToSingle(fields[27]);

                                                // One index entry, the row's RTC date, is added for
                                                // every logging row.
                                                CatData.Instance.LoggingData.Add(loggingData);
                                                CatData.Instance.LoggingIndexData.Add(loggingData.LocatorData.DateRTC);
                                            }
                                        }

                                        // Archived only after the unit's data has been written. A
                                        // conversion error ends the import through the outer catch
                                        // before this unit is written, so the CSV files stay in
                                        // place to be imported again.
                                        parsedFiles.Add(csvFile);
                                    }
                                }
                            }
                        }

                        // Both files are written even when no CSV file matched, and always before
                        // any CSV file is archived.
                        CatData.Instance.LoggingData.Write(loggingFile);
                        CatData.Instance.LoggingIndexData.Write(loggingIndexFile);
                        foreach (string parsedFile in parsedFiles)
                            Utilities.ArchiveFile(parsedFile);

                        // Cancellation is checked only after a unit is written and archived, so a
                        // cancel never leaves a unit half imported. Folders without an import
                        // record do not reach this check.
                        if (mImportForm.mbCancelThread)
                            return;
                    }
                }
            }
            catch (Exception e)
            {
                // Any parse or I/O failure ends the whole import here; units already written stay
                // written, and their archived files stay archived.
                ExceptionLog.Instance.Write(StringTable.Get(80029), e);
            }
        }

        /// <summary>
        /// Polls the stop event without waiting and, when it is set, signals the stopped event
        /// before returning true.
        /// </summary>
        private bool IsStopRequested()
        {
            if (mStopEvent.WaitOne(0, true))
            {
                mStoppedEvent.Set();
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Holds one serial number so that its match method can serve as the Predicate passed to
        /// List.Find.
        /// </summary>
        sealed class SerialNumberFilter
        {
            public string serialNumber;

            public bool MatchesSerialNumber(Import import)
            {
                // String equality here is ordinal and case-sensitive.
                return import.SerialNumber == serialNumber;
            }
        }
    }
}
