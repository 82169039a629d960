using System;
using System.Collections.Generic;
using System.Text;

using LorbeBex.CatLoggingData ;
using LorbeBex.CommonData ;
using LorbeBex.ExceptionLog ;
using ConfigurationData = LorbeBex.ConfigurationData.ConfigurationData ;
using LanguageData = LorbeBex.LanguageData ;
using SytemMessageData = CatManager.SystemMessageData ;
using CatManager.CommonMessage ;
using CatManager.ConnectionManager ;
using CatManager.EcertData ;

namespace App
{
    /// <summary>
    /// Per-unit state for one closed-system session, shared through Instance. Reset clears the held
    /// objects in place, so a reference taken from a property sees the cleared data. A setter
    /// instead swaps in a new object, and references taken before it keep the old one.
    /// </summary>
    class CalibrationSession
    {
        //the singleton variable for the class itself 
        private static CalibrationSession instance = null;

        //this class will contain all the unit that we will be accessing in manager
        private DateTime closedSystemEntryTime ;
        private ConfigurationData.UnitHeader unitHeaderData ;                                       //contains all the unit data
        private TimeDate timeDateData ;                                                             //contains time/date of when all data was read from unit
        private EcertData ecertData;                                                                //data from the unit ecert
        private CalSafeData calsafeData;                                                            //calsafe and calibration data        
        private ConfigurationData.Schema schemaFile ;                                               //the configuration schema of the unit
        private OnOff switchState;                                                                  //the switch state
        private Availability calibrationAvailability;                                               //whether calibration is available
        private Response confirmResponse;                                                           //the confirmation response
        private Origin valueOrigin;                                                                 //where the values come from
        private SoftwareVersion softwareVersionOnConsole;                                           //The software version available on the console            
        public List<DataLogControl> DataLogs ;                                                      //The data logs associated with this unit
        private bool isReady;                                                                       //whether the session is ready
        private bool isCancelled;                                                                   //whether the session was cancelled
        private bool isSbasDisableable;                                                             //whether SBAS can be disabled for this unit

        //private constructor for use within the singleton
        private CalibrationSession()
        {
            // Every enum below declares its zero member first, so an unset field would read Off,
            // Unavailable, No or Internal. On, Available, Yes and External therefore have to be
            // set here explicitly. isSbasDisableable is not set and stays false.
            DateTimeResetter.ResetDateTime(ref closedSystemEntryTime);
            unitHeaderData = new ConfigurationData.UnitHeader();
            timeDateData = new TimeDate();
            ecertData = new EcertData();
            calsafeData = new CalSafeData();
            softwareVersionOnConsole = new SoftwareVersion();
            schemaFile = new ConfigurationData.Schema();
            switchState = OnOff.On;
            calibrationAvailability = Availability.Available;
            confirmResponse = Response.Yes;
            valueOrigin = Origin.External;
            DataLogs = new List<DataLogControl>();
            isReady = false;
            isCancelled = false;
        }

        //porperty to retrieve the closed system entry time
        public DateTime TimeStamp
        {
            get { return closedSystemEntryTime; }
            set { closedSystemEntryTime = value; }
        }

        //property to retrieve the unit configuration data
        public ConfigurationData.UnitHeader UnitHeader
        {
            get { return unitHeaderData; }
            set { unitHeaderData = value; }
        }

        //property to retrieve unit time and date
        public TimeDate TimeDate
        {
            get { return timeDateData; }
            set { timeDateData = value; }
        }

        //property to retrieve the switch state
        public OnOff SwitchState
        {
            get { return switchState; }
            set { switchState = value; }
        }

        //property to retrieve the calibration availability
        public Availability CalibrationAvailability
        {
            get { return calibrationAvailability; }
            set { calibrationAvailability = value; }
        }

        //property to retrieve the confirmation response
        public Response ConfirmResponse
        {
            get { return confirmResponse; }
            set { confirmResponse = value; }
        }

        //property to retrieve the origin of the values
        public Origin ValueOrigin
        {
            get { return valueOrigin; }
            set { valueOrigin = value; }
        }

        //property to get the unit eCert data
        public EcertData Ecert
        {
            get { return ecertData; }
            set { ecertData = value; }
        }

        //property to get the unitCalSafeData object
        public CalSafeData CalSafe
        {
            get { return calsafeData; }
            set { calsafeData = value; }
        }

        //property to get the unit schema
        public ConfigurationData.Schema ConfigSchema
        {
            get { return schemaFile; }
            set { schemaFile = value; }
        }

        //property to retrieve the software version on the console
        public SoftwareVersion Version
        {
            get { return softwareVersionOnConsole; }
            set { softwareVersionOnConsole = value; }
        }

        //property to tell us whether the session is ready
        public bool IsReady
        {
            get { return isReady; }
            set { isReady = value; }
        }

        //property to tell us whether the session was cancelled
        public bool IsCancelled
        {
            get { return isCancelled; }
            set { isCancelled = value; }
        }

        //property to retrieve the instance 
        public static CalibrationSession Instance
        {
            get
            {
                // Created on first access and kept for the life of the process. Nothing in this
                // class sets it back to null, so moving to another unit goes through Reset, not a
                // new session.
                if (instance == null)
                {
                    instance = new CalibrationSession();
                }
                return instance;
            }
        }

        //clears all the data held for the unit
        public void Reset()
        {
            try
            {
                // Steps run in this order. If one Clear throws, the later steps, including the
                // flag resets, are skipped and the exception is only logged. TimeStamp, the enum
                // states and IsSbasDisableable are left untouched.
                unitHeaderData.Clear();
                timeDateData.Clear();
                ecertData.Clear();
                calsafeData.Clear();
                schemaFile.Clear();
                softwareVersionOnConsole.Clear();
                DataLogs.Clear();
                isReady = false;
                isCancelled = false;
            }
            catch (Exception ex)
            {
                //there has been an exception so log it
                ExceptionLog.Instance.Write(StringTable.GetString(674), ex);
            }

        }

        /// <summary>
        /// add data logging data to the unit data
        /// </summary>
        /// <param name="dataFile"></param>
        public void AddDataLog(DataLogControl dataFile)
        {
            try
            {
                // Null entries and duplicates are not checked. With duplicate dates, FindDataLog
                // returns whichever was added first.
                DataLogs.Add(dataFile);
            }
            catch (Exception ex)
            {
                //there has been an exception so log it
                ExceptionLog.Instance.Write(StringTable.GetString(721), ex);
            }

        }

        /// <summary>
        /// does a search of unitdata and returns teh datalog control associated with a specified date/time
        /// </summary>
        public DataLogControl FindDataLog(byte year, byte month, Int16 day)
        {
            // When no date matches, the caller gets this fresh DataLogControl rather than null, so
            // a null check cannot detect a miss.
            DataLogControl returnValue = new DataLogControl();

            Date searchDate = new Date(year, month, day);

            foreach (DataLogControl dlc in DataLogs)
            {
                if (DateEquality.AreEqual(dlc.DateRTC, searchDate))
                {
                    returnValue = dlc;
                    break;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// A method used to determine if the serial number read from the unit in connect
        /// matches the serial number read from the unit when this instance of closed system was entered
        /// </summary>
        /// <returns>true if serial numbers match</returns>
        public bool ValidateUnitSerial()
        {
            //localised variables
            String tag;                                                 //used to produce tagged messages
            ConfigurationData.UnitConfiguration unitConfigData;         //used to hold the live configuration data
            ConfigurationData.UnitConfigurationSettings unitSettingsData;   //used to  hold the live configuration data  
            int returnValue;                                            //used to hold a read value as soon as it is available for immediate consumption
            string unitSerialNumber;                                    //used to hold the unit serial number held in unitData object
            string liveUnitSerialNumber;                                //used to hold the unit serial number read from the unit

            bool returnStatus;                                          //holds the status of this method


            // Returns true only when the live read succeeds and both serials match. A failed read,
            // a mismatch and an exception all give false, and only the exception is logged.
            try
            {
                //hello message to tell user something is happening
                tag = string.Empty;
                tag = LanguageData.LanguageData.Instance.GetTagFromName("1209W7Q7VN5301QT5dqo5o2e1jrja03b", "Confirming Security Credentials");
                SytemMessageData.SytemMessageData.Instance.Text(tag, SytemMessageData.SytemMessageData.Message.Information);

                //new up the objects that are going to contain the live unit data
                unitConfigData = new ConfigurationData.UnitConfiguration(); //contains the live configuration that comes from the unit
                unitSettingsData = new ConfigurationData.UnitConfigurationSettings(); //contains the settings for the live configuratoon that comes from the unit              

                // A nonzero result is treated as no answer from the unit, and the stored serial is
                // not compared at all.
                returnValue = CommonMessage.ReadUnitInformation(ref unitConfigData, ref unitSettingsData );

                if (returnValue != 0)
                {
                    tag = LanguageData.LanguageData.Instance.GetTagFromName("A5B4A0C04033573e9bf7d8da942c3c49", "Fail");
                    SytemMessageData.SytemMessageData.Instance.Text(tag, SytemMessageData.SytemMessageData.Message.Error);

                    tag = LanguageData.LanguageData.Instance.GetTagFromName("F45E514731D53767b2e475152f821254", "No response to unit test message.");
                    SytemMessageData.SytemMessageData.Instance.Text(tag, SytemMessageData.SytemMessageData.Message.Error);
                    tag = LanguageData.LanguageData.Instance.GetTagFromName("1BB0C8248CCB512883d791f78ce21efb", "Cannot be determined if it is safe to open closed system.");
                    SytemMessageData.SytemMessageData.Instance.Text(tag, SytemMessageData.SytemMessageData.Message.Error);

                    returnStatus = false;
                }
                else
                {
                    //retrieve the stored serial number 
                    unitSerialNumber = System.Text.Encoding.ASCII.GetString(unitHeaderData.CurrentConfiguration.UnitSerialNumber).Trim(CharArrayFactory.CreateCharArray(1));

                    //retrieve the live serial number 
                    liveUnitSerialNumber = System.Text.Encoding.ASCII.GetString(unitConfigData.UnitSerialNumber).Trim(CharArrayFactory.CreateCharArray(1));

                    // Both serials are decoded as ASCII and trimmed at both ends by the same
                    // character set, then compared ignoring case. Serials that differ only in
                    // letter case count as a match. The stored serial comes from
                    // UnitHeader.CurrentConfiguration, so replacing UnitHeader changes what the
                    // live unit is checked against.
                    if (string.Compare(unitSerialNumber, liveUnitSerialNumber, true) != 0)
                    {
                        tag = LanguageData.LanguageData.Instance.GetTagFromName("019474A540C29A473992ced7e0b6ae40", "Serial number from the unit entered in closed system does not match the serial number of the unit being tested.");
                        SytemMessageData.SytemMessageData.Instance.Text(tag, SytemMessageData.SytemMessageData.Message.Error);

                        tag = LanguageData.LanguageData.Instance.GetTagFromName("F45E514731D53767b2e475152f821254", "No response to unit test message.");
                        SytemMessageData.SytemMessageData.Instance.Text(tag, SytemMessageData.SytemMessageData.Message.Error);
                        tag = LanguageData.LanguageData.Instance.GetTagFromName("1BB0C8248CCB512883d791f78ce21efb", "Cannot be determined if it is safe to open closed system.");
                        SytemMessageData.SytemMessageData.Instance.Text(tag, SytemMessageData.SytemMessageData.Message.Error);

                        returnStatus = false;
                    }
                    else
                    {
                        //configuration has matched
                        tag = LanguageData.LanguageData.Instance.GetTagFromName("53W01997A7B8OE050g74g810wzpdhp5v", "Security credentials confirmed.");
                        SytemMessageData.SytemMessageData.Instance.Text(tag, SytemMessageData.SytemMessageData.Message.Information);

                        returnStatus = true;
                    }
                }
            }
            catch (Exception ex)
            {
                //excepton so log it
                ExceptionLog.Instance.Write(StringTable.GetString(1695), ex);
                returnStatus = false;
            }

            return returnStatus;
        }

        public bool IsSbasDisableable
        {
            get { return isSbasDisableable; }
            set { isSbasDisableable = value; }
        }

        public enum OnOff
        {
            Off,
            On
        };

        public enum Level
        {
            Low,
            High
        };

        public enum Response
        {
            No,
            Yes
        };

        public enum Availability
        {
            Unavailable,
            Available
        };

        public enum Origin
        {
            Internal,
            External
        };

    }
}
