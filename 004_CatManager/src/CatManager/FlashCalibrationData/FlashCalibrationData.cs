/*
 * Holds one calibration record: a set of header strings (serial number, date, product, technician,
 * five location lines, environment, sequence file, rig) plus two lists of Instrument and Frequency
 * rows. The record can be filled by ParseCommaSeparatedString, which runs a token-by-token state
 * machine over text split on commas and equals signs. It can also be filled by ReadXML, which
 * pulls the same values from fixed element names under the document's root element. WriteXML turns
 * the record back into an XML fragment using those same element names. Clear resets the whole
 * record, and the comma parser calls it before reading, while ReadXML does not.
 */
namespace CatManager.FlashCalibrationData
{
    using System;
	using System.Collections.Generic;
	using System.Xml.XPath;
	
	using LorbeBex.ExceptionLog;

    /// <summary>
    /// Summary description for FlashCalibrationData.
    /// </summary>
    public class FlashCalibrationData
    {
        #region Construction/Membership/Destruction
        /// <summary>
        /// Both lists must exist before Clear runs, because Clear calls Clear on them and would
        /// throw on a null list.
        /// </summary>
        public FlashCalibrationData()
		{
            this._InstrumentList = new List<Instrument>();
            this._FrequencyList = new List<Frequency>();
            this.Clear();
		}
		
		/// <summary>
        /// Clear Each Variable to string.empty
        /// </summary>
        public void Clear()
        {
            // Every header string is set to empty rather than null, so the getters return "" on a
            // fresh or cleared record until a setter stores something else.
            this._SerialNumber = string.Empty;
            this._CalibrationDate = string.Empty;
            this._Product = string.Empty;
            this._TechnicianID = string.Empty;
            this._Location1 = string.Empty;
            this._Location2 = string.Empty;
            this._Location3 = string.Empty;
            this._Location4 = string.Empty;
            this._Location5 = string.Empty;
            this._Temperature = string.Empty;
            this._RelativeHumidity = string.Empty;
            this._SequenceFile = string.Empty;
            this._ITCCVersion = string.Empty;
            this._RigID = string.Empty;
            this._RigDescription = string.Empty;

            // The lists are emptied in place, not replaced, so the same two list objects last for
            // the life of the record.
            this._InstrumentList.Clear();
            this._FrequencyList.Clear();
        }
        #endregion

		/// <summary>
        /// SerialNumber
        /// </summary>
        public string SerialNumber
        {
			get { return this._SerialNumber; }
			set { this._SerialNumber = value; }
        }

		/// <summary>
        /// CalibrationDate
        /// </summary>
        public string CalibrationDate
        {
			// The setter stores any string as it stands; only the comma parser cuts the date to
			// ten characters, and ReadXML stores the element's whole text.
			get { return this._CalibrationDate; }
			set { this._CalibrationDate = value; }
        }

		/// <summary>
        /// Product
        /// </summary>
        public string Product
        {
			get { return this._Product; }
			set { this._Product = value; }
        }

		/// <summary>
        /// TechnicianID
        /// </summary>
        public string TechnicianID
        {
			get { return this._TechnicianID; }
			set { this._TechnicianID = value; }
        }

		/// <summary>
        /// Location1
        /// </summary>
        public string Location1
        {
			get { return this._Location1; }
			set { this._Location1 = value; }
        }

		/// <summary>
        /// Location2
        /// </summary>
        public string Location2
        {
			get { return this._Location2; }
			set { this._Location2 = value; }
        }

		/// <summary>
        /// Location3
        /// </summary>
        public string Location3
        {
			get { return this._Location3; }
			set { this._Location3 = value; }
        }

		/// <summary>
        /// Location4
        /// </summary>
        public string Location4
        {
			get { return this._Location4; }
			set { this._Location4 = value; }
        }

		/// <summary>
        /// Location5
        /// </summary>
        public string Location5
        {
			get { return this._Location5; }
			set { this._Location5 = value; }
        }

        /// <summary>
        /// FullAddress
        /// </summary>
        public string FullAddress
        {
            get
            {
                // Builds the address from Location1, then appends each later non-empty line after
                // one space. For example, Location1 "Unit 4", Location2 "", Location3 "Mill Road"
                // gives "Unit 4 Mill Road". Location1 is always the start, even when it is empty,
                // so an empty Location1 with Location2 "North" gives " North".
                string szFullAddress = string.Empty;
                szFullAddress = this.Location1;
                if (!string.IsNullOrEmpty(this.Location2))
                {
                    szFullAddress = string.Format("{0} {1}", szFullAddress, this.Location2);
                }
                if (!string.IsNullOrEmpty(this.Location3))
                {
                    szFullAddress = string.Format("{0} {1}", szFullAddress, this.Location3);
                }
                if (!string.IsNullOrEmpty(this.Location4))
                {
                    szFullAddress = string.Format("{0} {1}", szFullAddress, this.Location4);
                }
                if (!string.IsNullOrEmpty(this.Location5))
                {
                    szFullAddress = string.Format("{0} {1}", szFullAddress, this.Location5);
                }
                return szFullAddress;
            }
        }

		/// <summary>
        /// Temperature
        /// </summary>
        public string Temperature
        {
			get { return this._Temperature; }
			set { this._Temperature = value; }
        }

		/// <summary>
        /// RelativeHumidity
        /// </summary>
        public string RelativeHumidity
        {
			get { return this._RelativeHumidity; }
			set { this._RelativeHumidity = value; }
        }

		/// <summary>
        /// SequenceFile
        /// </summary>
        public string SequenceFile
        {
			get { return this._SequenceFile; }
			set { this._SequenceFile = value; }
        }

		/// <summary>
        /// ITCCVersion
        /// </summary>
        public string ITCCVersion
        {
			get { return this._ITCCVersion; }
			set { this._ITCCVersion = value; }
        }

		/// <summary>
        /// RigID
        /// </summary>
        public string RigID
        {
			get { return this._RigID; }
			set { this._RigID = value; }
        }

		/// <summary>
        /// RigDescription
        /// </summary>
        public string RigDescription
        {
			get { return this._RigDescription; }
			set { this._RigDescription = value; }
        }

        /// <summary>
        /// Instrument
        /// </summary>
        public Instrument InstrumentAt(int nIndex)
        {
            // The index must be from 0 to InstrumentCount - 1; the List indexer throws
            // ArgumentOutOfRangeException outside that range.
            return this._InstrumentList[nIndex];
        }
        /// <summary>
        /// WriteXML uses this count to walk the list with InstrumentAt.
        /// </summary>
        public int InstrumentCount
        {
            get { return this._InstrumentList.Count; }
        }

        /// <summary>
        /// Frequency
        /// </summary>
        public Frequency FrequencyAt(int nIndex)
        {
            // The index must be from 0 to FrequencyCount - 1, or the List indexer throws.
            return this._FrequencyList[nIndex];
        }
        public int FrequencyCount
        {
            get { return this._FrequencyList.Count; }
        }

        #region Read Write Methods
        /// <summary>
        /// ParseCommaSeparatedString
        /// </summary>
        public bool ParseCommaSeparatedString(string szText)
        {
            // Reads a flat token stream. "FF,Name=Value" sets a header field.
            // "Frequency,Instruments,Description,Serial,CalDate,CalDue" or
            // "Frequency,Frequencies,Value,Uncertainty,HighLimit,LowLimit,Status" opens a section.
            // "Instrument" followed by 5 or 6 tokens adds one row to whichever section was opened
            // last. The method returns true when it meets a token it does not expect at
            // StartingPoint or runs out of tokens. It returns false on an unknown name, a
            // misplaced row or an exception.
            try
            {
                ParseState curState = ParseState.StartingPoint;
                SectionKind sectionKind = SectionKind.None;

                // The old content is discarded before any token is checked, so a parse that
                // returns false leaves only what was read up to the failure.
                Clear();

                // The same two scratch objects are reused for every row; each row sets all of
                // their fields before a new object built from them is added to a list.
                Instrument  tmpInstrument = new Instrument();
                Frequency   tmpICalFreq   = new Frequency();

                string[] sResponse = new string[2];
                sResponse[0] = ",";
                sResponse[1] = "=";

                // Only commas and equals signs separate tokens, and consecutive separators give
                // empty tokens. For example,
                // "FF,SerialNumber=1234,Frequency,Instruments,Description,Serial,CalDate,CalDue,Instrument,M1,D1,S1,C1,E1"
                // yields 15 tokens: the first three set SerialNumber to "1234", the next six open
                // the instrument section, and the last six add one instrument with Model "M1".
                string[] parsedString = szText.Split(sResponse, StringSplitOptions.None);
                string tmpString;

                // Each token is read once, and curState says what the current token means; most
                // states consume one token and name the state for the next.
                foreach (string thingy in parsedString)
                {
                    tmpString = thingy;

                    switch (curState)
                    {
                        // StartingPoint expects a marker token: FF for a header field, Instrument
                        // for a data row, or Frequency for a section header, all compared without
                        // regard to case.
                        case ParseState.StartingPoint:
                            if (string.Compare(tmpString, "FF", true) == 0)
                            {
                                string tmpS;
                                tmpS = "lets see.... ";
                                Console.WriteLine(tmpS);
                                curState = ParseState.HeaderField;
                            }
                            else if (string.Compare(tmpString, "Instrument", true) == 0)
                            {
                                Console.WriteLine("We parsed an Instrument!");
                                // The word "Instrument" marks a data row in both sections;
                                // sectionKind decides whether the following tokens fill an
                                // Instrument (5 values) or a Frequency (6 values).
                                if (SectionKind.Instrument == sectionKind)
                                {
                                    curState = ParseState.InstrumentModel;
                                    break;
                                }
                                if (SectionKind.Frequency == sectionKind)
                                {
                                    curState = ParseState.FrequencyFreq;
                                    break;
                                }
                                // Reached when a row marker comes before any section header, since
                                // sectionKind is still None.
                                Console.WriteLine("We're out of here fast!");
                                return false;
                            }
                            else if (string.Compare(tmpString, "Frequency", true) == 0)
                            {
                                Console.WriteLine("We parsed a Frequency!");
                                // The word "Frequency" introduces a section header for either
                                // section; the next token names which one.
                                curState = ParseState.SectionType;
                            }
                            else
                            {
                                // Any other token ends the parse as a success, keeping everything
                                // read so far; an empty token from a trailing or doubled comma
                                // also lands here.
                                Console.WriteLine("Done with a forever thing!");
                                return true;
                            }
                            break;
                        case ParseState.HeaderField:
                            // After FF the next token must be one of the fifteen header names
                            // below; the token after that is the value, and the state then returns
                            // to StartingPoint.
                            if (string.Compare(tmpString, "SerialNumber", true) == 0)
                            {
                                Console.WriteLine("We parsed a SerialNumber!");
                                curState = ParseState.SerialNumber;
                            }
                            else if (string.Compare(tmpString, "CalibrationDate", true) == 0)
                            {
                                Console.WriteLine("We parsed a CalibrationDate!");
                                curState = ParseState.CalibrationDate;
                            }
                            else if (string.Compare(tmpString, "Product", true) == 0)
                            {
                                Console.WriteLine("We parsed a Product!");
                                curState = ParseState.Product;
                            }
                            else if (string.Compare(tmpString, "TechnicianID", true) == 0)
                            {
                                Console.WriteLine("We parsed a TechnicianID!");
                                curState = ParseState.TechnicianID;
                            }
                            else if (string.Compare(tmpString, "Location1", true) == 0)
                            {
                                Console.WriteLine("We parsed a Location1!");
                                curState = ParseState.Location1;
                            }
                            else if (string.Compare(tmpString, "Location2", true) == 0)
                            {
                                Console.WriteLine("We parsed a Location2!");
                                curState = ParseState.Location2;
                            }
                            else if (string.Compare(tmpString, "Location3", true) == 0)
                            {
                                Console.WriteLine("We parsed a Location3!");
                                curState = ParseState.Location3;
                            }
                            else if (string.Compare(tmpString, "Location4", true) == 0)
                            {
                                Console.WriteLine("We parsed a Location4!");
                                curState = ParseState.Location4;
                            }
                            else if (string.Compare(tmpString, "Location5", true) == 0)
                            {
                                Console.WriteLine("We parsed a Location5!");
                                curState = ParseState.Location5;
                            }
                            else if (string.Compare(tmpString, "Temperature", true) == 0)
                            {
                                Console.WriteLine("We parsed a Temperature!");
                                curState = ParseState.Temperature;
                            }
                            else if (string.Compare(tmpString, "RelativeHumidity", true) == 0)
                            {
                                Console.WriteLine("We parsed a RelativeHumidity!");
                                curState = ParseState.RelativeHumidity;
                            }
                            else if (string.Compare(tmpString, "SequenceFile", true) == 0)
                            {
                                Console.WriteLine("We parsed a SequenceFile!");
                                curState = ParseState.SequenceFile;
                            }
                            else if (string.Compare(tmpString, "ITCCVersion", true) == 0)
                            {
                                Console.WriteLine("We parsed an ITCCVersion!");
                                curState = ParseState.ITCCVersion;
                            }
                            else if (string.Compare(tmpString, "RigID", true) == 0)
                            {
                                Console.WriteLine("We parsed a RigID!");
                                curState = ParseState.RigID;
                            }
                            else if (string.Compare(tmpString, "RigDescription", true) == 0)
                            {
                                Console.WriteLine("We parsed a RigDescription!");
                                curState = ParseState.RigDescription;
                            }
                            else
                            {
                                Console.WriteLine("Unknown header field, we're out of here!");
                                return false;
                            }
                            break;
                        case ParseState.SerialNumber:
                            // Header values are stored exactly as the token stands, including any
                            // spaces or line breaks, since only commas and equals signs split the
                            // text.
                            this._SerialNumber = tmpString;
                            curState = ParseState.StartingPoint;
                            break;
                        case ParseState.CalibrationDate:
                            // Keeps the first ten characters, the date "dd/MM/yyyy". A value
                            // shorter than ten characters throws, and the catch turns that into a
                            // false result.
                            this._CalibrationDate = tmpString.Substring(0, 10);
                            curState = ParseState.StartingPoint;
                            break;
                        case ParseState.Product:
                            this._Product = tmpString;
                            curState = ParseState.StartingPoint;
                            break;
                        case ParseState.TechnicianID:
                            this._TechnicianID = tmpString;
                            curState = ParseState.StartingPoint;
                            break;
                        case ParseState.Location1:
                            this._Location1 = tmpString;
                            curState = ParseState.StartingPoint;
                            break;
                        case ParseState.Location2:
                            this._Location2 = tmpString;
                            curState = ParseState.StartingPoint;
                            break;
                        case ParseState.Location3:
                            this._Location3 = tmpString;
                            curState = ParseState.StartingPoint;
                            break;
                        case ParseState.Location4:
                            this._Location4 = tmpString;
                            curState = ParseState.StartingPoint;
                            break;
                        case ParseState.Location5:
                            this._Location5 = tmpString;
                            curState = ParseState.StartingPoint;
                            break;
                        case ParseState.Temperature:
                            this._Temperature = tmpString;
                            curState = ParseState.StartingPoint;
                            break;
                        case ParseState.RelativeHumidity:
                            this._RelativeHumidity = tmpString;
                            curState = ParseState.StartingPoint;
                            break;
                        case ParseState.SequenceFile:
                            this._SequenceFile = tmpString;
                            curState = ParseState.StartingPoint;
                            break;
                        case ParseState.ITCCVersion:
                            this._ITCCVersion = tmpString;
                            curState = ParseState.StartingPoint;
                            break;
                        case ParseState.RigID:
                            this._RigID = tmpString;
                            curState = ParseState.StartingPoint;
                            break;
                        case ParseState.RigDescription:
                            this._RigDescription = tmpString;
                            curState = ParseState.StartingPoint;
                            break;
                        case ParseState.SectionType:
                            // Besides choosing the column names to check, this sets sectionKind,
                            // which stays in force for every later row until another section
                            // header changes it.
                            if (string.Compare(tmpString, "Instruments", true) == 0)
                            {
                                Console.WriteLine("We parsed the Instruments section!");
                                sectionKind = SectionKind.Instrument;
                                curState = ParseState.InstrumentDescriptionColumn;
                            }
                            else if (string.Compare(tmpString, "Frequencies", true) == 0)
                            {
                                Console.WriteLine("We parsed the Frequencies section!");
                                sectionKind = SectionKind.Frequency;
                                curState = ParseState.FrequencyValueColumn;
                            }
                            else
                            {
                                Console.WriteLine("Unknown section type, we're out of here!");
                                return false;
                            }
                            break;
                        case ParseState.InstrumentDescriptionColumn:
                            // The instrument header must list Description, Serial, CalDate, CalDue
                            // in that order; there is no column name for the Model value that each
                            // row carries first.
                            if (string.Compare(tmpString, "Description", true) == 0)
                            {
                                Console.WriteLine("We parsed the Description column!");
                                curState = ParseState.InstrumentSerialColumn;
                            }
                            else
                            {
                                Console.WriteLine("Expected the Description column, we're out of here!");
                                return false;
                            }
                            break;
                        case ParseState.InstrumentSerialColumn:
                            if (string.Compare(tmpString, "Serial", true) == 0)
                            {
                                Console.WriteLine("We parsed the Serial column!");
                                curState = ParseState.InstrumentCalDateColumn;
                            }
                            else
                            {
                                Console.WriteLine("Expected the Serial column, we're out of here!");
                                return false;
                            }
                            break;
                        case ParseState.InstrumentCalDateColumn:
                            if (string.Compare(tmpString, "CalDate", true) == 0)
                            {
                                Console.WriteLine("We parsed the CalDate column!");
                                curState = ParseState.InstrumentCalDueColumn;
                            }
                            else
                            {
                                Console.WriteLine("Expected the CalDate column, we're out of here!");
                                return false;
                            }
                            break;
                        case ParseState.InstrumentCalDueColumn:
                            if (string.Compare(tmpString, "CalDue", true) == 0)
                            {
                                Console.WriteLine("We parsed the CalDue column!");
                                curState = ParseState.StartingPoint;
                            }
                            else
                            {
                                Console.WriteLine("Expected the CalDue column, we're out of here!");
                                return false;
                            }
                            break;
                        case ParseState.FrequencyValueColumn:
                            // The frequency header must list Value, Uncertainty, HighLimit,
                            // LowLimit, Status in that order; the Freq value each row carries
                            // first has no column name.
                            if (string.Compare(tmpString, "Value", true) == 0)
                            {
                                Console.WriteLine("We parsed the Value column!");
                                curState = ParseState.FrequencyUncertaintyColumn;
                            }
                            else
                            {
                                Console.WriteLine("Expected the Value column, we're out of here!");
                                return false;
                            }
                            break;
                        case ParseState.FrequencyUncertaintyColumn:
                            if (string.Compare(tmpString, "Uncertainty", true) == 0)
                            {
                                Console.WriteLine("We parsed the Uncertainty column!");
                                curState = ParseState.FrequencyHighLimitColumn;
                            }
                            else
                            {
                                Console.WriteLine("Expected the Uncertainty column, we're out of here!");
                                return false;
                            }
                            break;
                        case ParseState.FrequencyHighLimitColumn:
                            if (string.Compare(tmpString, "HighLimit", true) == 0)
                            {
                                Console.WriteLine("We parsed the HighLimit column!");
                                curState = ParseState.FrequencyLowLimitColumn;
                            }
                            else
                            {
                                Console.WriteLine("Expected the HighLimit column, we're out of here!");
                                return false;
                            }
                            break;
                        case ParseState.FrequencyLowLimitColumn:
                            if (string.Compare(tmpString, "LowLimit", true) == 0)
                            {
                                Console.WriteLine("We parsed the LowLimit column!");
                                curState = ParseState.FrequencyStatusColumn;
                            }
                            else
                            {
                                Console.WriteLine("Expected the LowLimit column, we're out of here!");
                                return false;
                            }
                            break;
                        case ParseState.FrequencyStatusColumn:
                            if (string.Compare(tmpString, "Status", true) == 0)
                            {
                                Console.WriteLine("We parsed the Status column!");
                                curState = ParseState.StartingPoint;
                            }
                            else
                            {
                                Console.WriteLine("Expected the Status column, we're out of here!");
                                return false;
                            }
                            break;
                        case ParseState.InstrumentModel:
                            // An instrument row is five tokens after the marker: Model,
                            // Description, Serial, CalDate, CalDue.
                            tmpInstrument.Model = tmpString;
                            curState = ParseState.InstrumentDescription;
                            break;
                        case ParseState.InstrumentDescription:
                            tmpInstrument.Description = tmpString;
                            curState = ParseState.InstrumentSerial;
                            break;
                        case ParseState.InstrumentSerial:
                            tmpInstrument.Serial = tmpString;
                            curState = ParseState.InstrumentCalDate;
                            break;
                        case ParseState.InstrumentCalDate:
                            tmpInstrument.CalDate = tmpString;
                            curState = ParseState.InstrumentCalDue;
                            break;
                        case ParseState.InstrumentCalDue:
                            tmpInstrument.CalDue = tmpString;
                            // The row is only added once its last value is read, and a new
                            // Instrument is built from the scratch object, so the list never holds
                            // the scratch object itself.
                            _InstrumentList.Add(new Instrument(tmpInstrument));
                            curState = ParseState.StartingPoint;
                            break;
                        case ParseState.FrequencyFreq:
                            // A frequency row is six tokens after the marker: Freq, Value,
                            // Uncertainty, HighLimit, LowLimit, Status.
                            tmpICalFreq.Freq = tmpString;
                            curState = ParseState.FrequencyValue;
                            break;
                        case ParseState.FrequencyValue:
                            tmpICalFreq.Value = tmpString;
                            curState = ParseState.FrequencyUncertainty;
                            break;
                        case ParseState.FrequencyUncertainty:
                            tmpICalFreq.Uncertainty = tmpString;
                            curState = ParseState.FrequencyHighLimit;
                            break;
                        case ParseState.FrequencyHighLimit:
                            tmpICalFreq.HighLimit = tmpString;
                            curState = ParseState.FrequencyLowLimit;
                            break;
                        case ParseState.FrequencyLowLimit:
                            tmpICalFreq.LowLimit = tmpString;
                            curState = ParseState.FrequencyStatus;
                            break;
                        case ParseState.FrequencyStatus:
                            tmpICalFreq.Status = tmpString;
                            // As with instruments, the row is added only after its sixth value, as
                            // a new object built from the scratch one.
                            _FrequencyList.Add(new Frequency(tmpICalFreq));
                            curState = ParseState.StartingPoint;
                            break;
                        default:
                            // Only reached if curState holds a value that no case above handles.
                            Console.WriteLine("Unknown parse state, we're out of here!");
                            return false;
                    } // end parse states
                } // End foreach

                // Running out of tokens counts as success even in the middle of a row or header
                // field; a row that is cut short is never added.
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, such as a null szText at Split or a short date at Substring, is
                // logged and reported as false; values stored before it stay in place.
                ExceptionLog.Instance.Write("FlashCalibrationData.FlashCalibrationData.ParseCommaSeperatedString()", ex);
                return false;
            }
		}
        
		/// <summary>
        /// ReadXMLNavigator
        /// </summary>
        public void ReadXML(XPathNavigator xmlNavigator)
        {
            // Nothing is cleared first, so header fields are overwritten but instruments and
            // frequencies are appended to any already held; call Clear before reading into a used
            // record.
            try
            {
                // Every path starts at the record's root element, whatever its name (Job for a
                // validation record, CalibrationData for a calibration record), so the
                // navigator's current position does not matter.
                // SelectSingleNode returns null for a missing element, and reading Value on it
                // then throws. The catch logs this and returns, so fields assigned before the
                // missing one are set and the rest keep their earlier values.
                this.SerialNumber = xmlNavigator.SelectSingleNode("/*/DUT_To_SM_Val_Record_Part_A").Value;
                // Unlike the comma parser, the whole text of the element is kept here with no
                // ten-character cut.
                this.CalibrationDate = xmlNavigator.SelectSingleNode("/*/DUT_To_SM_Val_Record_Part_AA").Value;
                this.Product = xmlNavigator.SelectSingleNode("/*/DUT_To_SM_Val_Record_Part_B").Value;
                this.TechnicianID = xmlNavigator.SelectSingleNode("/*/DUT_To_SM_Val_Record_Part_C").Value;
                this.Location1 = xmlNavigator.SelectSingleNode("/*/DUT_To_SM_Val_Record_Location_1").Value;
                this.Location2 = xmlNavigator.SelectSingleNode("/*/DUT_To_SM_Val_Record_Location_2").Value;
                this.Location3 = xmlNavigator.SelectSingleNode("/*/DUT_To_SM_Val_Record_Location_3").Value;
                this.Location4 = xmlNavigator.SelectSingleNode("/*/DUT_To_SM_Val_Record_Location_4").Value;
                this.Location5 = xmlNavigator.SelectSingleNode("/*/DUT_To_SM_Val_Record_Location_5").Value;
                this.Temperature = xmlNavigator.SelectSingleNode("/*/DUT_To_SM_Val_Record_Temperature").Value;
                this.RelativeHumidity = xmlNavigator.SelectSingleNode("/*/DUT_To_SM_Val_Record_Relative_Humidity").Value;
                this.SequenceFile = xmlNavigator.SelectSingleNode("/*/DUT_To_SM_ITCC_Sequence_File_Name").Value;
                this.ITCCVersion = xmlNavigator.SelectSingleNode("/*/DUT_To_SM_ITCC_Version").Value;
                this.RigID = xmlNavigator.SelectSingleNode("/*/DUT_To_SM_Rig_ID").Value;
                this.RigDescription = xmlNavigator.SelectSingleNode("/*/DUT_To_SM_Rig_Description").Value;

                // The path only matches Instrument elements inside the container directly under
                // the root; if the container is missing, the loop runs zero times and no error is
                // raised.
                XPathExpression xmlExpression = xmlNavigator.Compile("/*/DUT_To_SM_Instruments/Instrument");

                XPathNodeIterator xmlNodeIterator = xmlNavigator.Select(xmlExpression);

                while (xmlNodeIterator.MoveNext())
                {
                    // The iterator's Current moves on with MoveNext, so a clone is taken to keep
                    // hold of this node. Each value is read from the child that
                    // Instrument.WriteXML writes.
                    XPathNavigator pathNavigator = xmlNodeIterator.Current.Clone();
                    Instrument instrument = new Instrument();

                    instrument.Model = pathNavigator.SelectSingleNode("Model").Value;
                    instrument.Description = pathNavigator.SelectSingleNode("Description").Value;
                    instrument.Serial = pathNavigator.SelectSingleNode("Serial").Value;
                    instrument.CalDate = pathNavigator.SelectSingleNode("CalDate").Value;
                    instrument.CalDue = pathNavigator.SelectSingleNode("CalDue").Value;

                    // The instrument is added only after all five lookups succeed. If a
                    // sub-element is missing, this instrument is skipped and reading stops at that
                    // point.
                    _InstrumentList.Add(new Instrument(instrument));
                }

                //*********************************************************
                // Read Frequencys from xml...
                //*********************************************************

                XPathExpression xmlExpressionFrequency = xmlNavigator.Compile("/*/DUT_To_SM_Frequencys/Frequency");

                // The container name uses the same spelling that WriteXML writes, so a record
                // written by WriteXML and wrapped in a root element is read back here.
                XPathNodeIterator xmlNodeIteratorFrequency = xmlNavigator.Select(xmlExpressionFrequency);

                while (xmlNodeIteratorFrequency.MoveNext())
                {
                    // In the same way, each value is the child that Frequency.WriteXML writes.
                    XPathNavigator pathNavigator = xmlNodeIteratorFrequency.Current.Clone();
                    Frequency freq = new Frequency();

                    freq.Freq = pathNavigator.SelectSingleNode("Freq").Value;
                    freq.Value = pathNavigator.SelectSingleNode("Value").Value;
                    freq.Uncertainty = pathNavigator.SelectSingleNode("Uncertainty").Value;
                    freq.HighLimit = pathNavigator.SelectSingleNode("HighLimit").Value;
                    freq.LowLimit = pathNavigator.SelectSingleNode("LowLimit").Value;
                    freq.Status = pathNavigator.SelectSingleNode("Status").Value;

                    // The frequency is added only after all six lookups succeed. A missing
                    // sub-element stops reading before this line is reached.
                    _FrequencyList.Add(new Frequency(freq));
                }
            }
            catch (Exception ex)
            {
                // ReadXML returns nothing, so a caller cannot tell a failed read from a full one
                // except by checking the values.
                ExceptionLog.Instance.Write("FlashCalibrationData.FlashCalibrationData.ReadXML()", ex);
            }

        }

		/// <summary>
        /// WriteXML
        /// </summary>
        public string WriteXML()
        {
            string szContent;
            try
            {
                // The element order here matches the order ReadXML reads them in, and each header
                // property is written with the same element name that ReadXML selects.
                szContent = this.WriteLine("DUT_To_SM_Val_Record_Part_A",         SerialNumber);
                szContent += this.WriteLine("DUT_To_SM_Val_Record_Part_AA",        CalibrationDate);
                szContent += this.WriteLine("DUT_To_SM_Val_Record_Part_B",         Product);
                szContent += this.WriteLine("DUT_To_SM_Val_Record_Part_C",         TechnicianID);
                szContent += this.WriteLine("DUT_To_SM_Val_Record_Location_1",     Location1);
                szContent += this.WriteLine("DUT_To_SM_Val_Record_Location_2",     Location2);
                szContent += this.WriteLine("DUT_To_SM_Val_Record_Location_3",     Location3);
                szContent += this.WriteLine("DUT_To_SM_Val_Record_Location_4",     Location4);
                szContent += this.WriteLine("DUT_To_SM_Val_Record_Location_5",     Location5);
                szContent += this.WriteLine("DUT_To_SM_Val_Record_Temperature",    Temperature);
                szContent += this.WriteLine("DUT_To_SM_Val_Record_Relative_Humidity",  RelativeHumidity);
                szContent += this.WriteLine("DUT_To_SM_ITCC_Sequence_File_Name",   SequenceFile);
                szContent += this.WriteLine("DUT_To_SM_ITCC_Version",             ITCCVersion);
                szContent += this.WriteLine("DUT_To_SM_Rig_ID",                    RigID);
                szContent += this.WriteLine("DUT_To_SM_Rig_Description",          RigDescription);

                //*************************************
                // Write Instruments
                //*************************************

                szContent += string.Format("  <DUT_To_SM_Instruments>{0}", Environment.NewLine);

                // Each instrument's own WriteXML text is appended in list order between the
                // container's open and close tags.
                for (int i = 0; i < InstrumentCount; i++)
                {
                    szContent += this.InstrumentAt(i).WriteXML();
                }

                szContent += string.Format("  </DUT_To_SM_Instruments>{0}", Environment.NewLine);

                //*************************************
                // Write Frequencys
                //*************************************

                szContent += string.Format("  <DUT_To_SM_Frequencys>{0}{0}", Environment.NewLine);

                // The opening tag just above ends with two line breaks, so a blank line follows
                // it; frequencies are then appended in list order.
                for (int i = 0; i < FrequencyCount; i++)
                {
                    szContent += this.FrequencyAt(i).WriteXML();
                }


                szContent += string.Format("  </DUT_To_SM_Frequencys>{0}", Environment.NewLine);

                return (szContent);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("FlashCalibrationData.WriteXML()", ex);
                // On any failure the whole result is empty rather than a partly built fragment.
                return string.Empty;
            }
		}

		/// <summary>
        /// WriteLine
        ///		writes an xml formatted value/line in the form:
        ///		<test_name>test_value</test_name>
        /// </summary>
        private string WriteLine(string szXmlElementName, string szElementValue)
        {
            string szXml = string.Empty;
            try
            {
                // For example, WriteLine("DUT_To_SM_Rig_ID", "R7") gives "
                // <DUT_To_SM_Rig_ID>R7</DUT_To_SM_Rig_ID>" followed by a line break; a null value
                // is formatted as an empty string, giving an empty element.
                szXml = string.Format("  <{0}>{1}</{2}>" + Environment.NewLine, szXmlElementName, szElementValue, szXmlElementName);
                return szXml;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("FlashCalibrationData.WriteLine()", ex);
                return string.Empty;
            }
        }

		#endregion

        #region Parse States

        /// <summary>
        /// One value for each kind of token ParseCommaSeparatedString can expect next; the numbers
        /// only keep the states distinct and their order is not relied on.
        /// </summary>
        private enum ParseState : int
        {
            StartingPoint = 0,
            HeaderField = 1,
            SerialNumber = 2,
            CalibrationDate = 3,
            Product = 4,
            TechnicianID = 5,
            Location1 = 6,
            Location2 = 7,
            Location3 = 8,
            Location4 = 9,
            Location5 = 10,
            Temperature = 11,
            RelativeHumidity = 12,
            SequenceFile = 13,
            ITCCVersion = 14,
            RigID = 15,
            RigDescription = 16,
            SectionType = 17,
            InstrumentDescriptionColumn = 18,
            InstrumentSerialColumn = 19,
            InstrumentCalDateColumn = 20,
            InstrumentCalDueColumn = 21,
            FrequencyValueColumn = 22,
            FrequencyUncertaintyColumn = 23,
            FrequencyHighLimitColumn = 24,
            FrequencyLowLimitColumn = 25,
            FrequencyStatusColumn = 26,
            Unused = 27,
            InstrumentModel = 28,
            InstrumentDescription = 29,
            InstrumentSerial = 30,
            InstrumentCalDate = 31,
            InstrumentCalDue = 32,
            FrequencyFreq = 33,
            FrequencyValue = 34,
            FrequencyUncertainty = 35,
            FrequencyHighLimit = 36,
            FrequencyLowLimit = 37,
            FrequencyStatus = 38,
        }

        /// <summary>
        /// Records which section header was seen last, so the shared "Instrument" row marker can be
        /// routed to instrument or frequency fields.
        /// </summary>
        private enum SectionKind : int
        {
            None = 0,
            Instrument = 1,
            Frequency = 2,
        }

        #endregion

		#region Private (member) Variables

		/// <summary>
		/// Header values behind the public properties; the comma parser writes these fields
		/// directly, while ReadXML goes through the setters.
		/// </summary>
		private string		_SerialNumber;
		private string		_CalibrationDate;
		private string		_Product;
		private string		_TechnicianID;
		private string		_Location1;
		private string		_Location2;
		private string		_Location3;
		private string		_Location4;
		private string		_Location5;
		private string		_Temperature;
		private string		_RelativeHumidity;
		private string		_SequenceFile;
		private string		_ITCCVersion;
		private string		_RigID;
		private string		_RigDescription;
		/// <summary>
		/// Created once in the constructor and never replaced; both parsers add new objects to
		/// them, and Clear empties them.
		/// </summary>
		private List<Instrument>	_InstrumentList;
		private List<Frequency>	_FrequencyList;
		#endregion
    }
}
