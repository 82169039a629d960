/*
 * Holds one unit's validation record and moves it between memory, an XML job file and an HTML
 * certificate. The record is a set of customer, operator and date strings plus sub-objects for
 * calibration data, two frequency bands, power, GPS, digital architecture and two software
 * versions. WriteXML builds the job file by hand, mostly from the sub-objects' own WriteXML
 * fragments, and ReadXML parses it back with XPath using the same element paths, so both methods
 * must be changed together. SaveHtml renders the in-memory values as a certificate, and
 * OverallStatus decides its pass or fail text. Every public method catches its own exceptions,
 * logs them and returns no error to the caller.
 */
using System;
using System.IO;

using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;


using System.Text.RegularExpressions;

using LorbeBex.LanguageData;
using LorbeBex.CatRegistry;
using LorbeBex.ExceptionLog;
using CatManager.FlashCalibrationData;
using static LorbeBex.ConfigurationData.ConfigurationData;


namespace CatManager.ValidationForm.ValidationData
{
    /// <summary>
    /// One validation job. The constructor and Clear need every sub-object to be non-null, and the
    /// properties let callers swap any of them out.
    /// </summary>
    public class ValidationData
    {
        /// <summary>
        /// Set only through the properties or by ReadXML. Clear leaves these two untouched.
        /// </summary>
        private string m_szCustomer;
        private string m_szCustomerAddress;

        /// <summary>
        /// ReadXML sets each of these to "Undefined" when its element is missing from the file.
        /// </summary>
        private string m_szOperatorName;
        private string m_szOperatorTitle;
        private string m_szOperatorID;

        /// <summary>
        /// Kept as free text. WriteXML takes the first ten characters of IssueDate for the file
        /// name, so IssueDate must hold at least ten characters before a save.
        /// </summary>
        private string m_szIssueDate;
        private string m_szExpiryDate;

        /// <summary>
        /// ReadXML stores the job's serial number here and hands it the navigator to read its own
        /// section. SaveHtml takes the product, calibration conditions, instruments and frequencies
        /// from it.
        /// </summary>
        private FlashCalibrationData.FlashCalibrationData m_objFlashCalibrationData;

        /// <summary>
        /// ReadXML replaces these objects with new instances rather than copying into them, so a
        /// reference taken earlier keeps the old values.
        /// </summary>
        private ValidationFrequencyData m_objHighFrequencyData;
        private ValidationFrequencyData m_objLowFrequencyData;

        /// <summary>
        /// Each of these writes its own wrapping element in WriteXML except GpsTest, which
        /// ValidationData wraps itself.
        /// </summary>
        private PowerSystemTest m_objPowerSystemTest;
        private GpsTest m_objGpsTest;
        private DigitialArchitectureTest m_objDigitialArchitectureTest;
        
        /// <summary>
        /// Only the Major and Minor values are read back by ReadXML.
        /// </summary>
        private Schema m_objInstalledSoftware;
        private Schema m_objAvailableSoftware;

        /// <summary>
        /// Every sub-object is created before Clear runs, because Clear calls Clear on each one and
        /// would throw NullReferenceException on a null field.
        /// </summary>
        public ValidationData()
        {
            m_objHighFrequencyData = new ValidationFrequencyData();
            m_objLowFrequencyData = new ValidationFrequencyData();

            m_objPowerSystemTest = new PowerSystemTest();
            m_objGpsTest = new GpsTest();

            m_objDigitialArchitectureTest = new DigitialArchitectureTest();

            m_objInstalledSoftware = new Schema();
            m_objAvailableSoftware = new Schema();

            m_objFlashCalibrationData = new FlashCalibrationData.FlashCalibrationData();

            Clear();
        }

        /// <summary>
        /// WriteXML writes the customer and address from its parameters, not from this property or
        /// CustomerAddress, while SaveHtml and ReadXML use the properties.
        /// </summary>
        public string Customer
        {
            get { return m_szCustomer; }
            set { m_szCustomer = value; }
        }

        public string CustomerAddress
        {
            get { return m_szCustomerAddress; }
            set { m_szCustomerAddress = value; }
        }

        /// <summary>
        /// Shown on the certificate under the signed-by section and written as optional elements in
        /// the XML.
        /// </summary>
        public string OperatorName
        {
            get { return m_szOperatorName; }
            set { m_szOperatorName = value; }
        }

        public string OperatorTitle
        {
            get { return m_szOperatorTitle; }
            set { m_szOperatorTitle = value; }
        }

        public string OperatorID
        {
            get { return m_szOperatorID; }
            set { m_szOperatorID = value; }
        }

        /// <summary>
        /// Its first ten characters name the saved file, with '/' replaced by '-'. A shorter value
        /// makes WriteXML throw inside its try block, and no file is written.
        /// </summary>
        public string IssueDate
        {
            get { return m_szIssueDate; }
            set { m_szIssueDate = value; }
        }

        public string ExpiryDate
        {
            get { return m_szExpiryDate; }
            set { m_szExpiryDate = value; }
        }

        /// <summary>
        /// Assigning a new object here means later Clear and ReadXML calls act on that object.
        /// </summary>
        public FlashCalibrationData.FlashCalibrationData FlashCalibrationData { get { return m_objFlashCalibrationData; } set { m_objFlashCalibrationData = value; } }

        /// <summary>
        /// Band "00" in the XML file. ReadXML may replace the instance behind this property.
        /// </summary>
        public ValidationFrequencyData HighFrequencyData { get { return m_objHighFrequencyData; } set { m_objHighFrequencyData = value; } }

        public ValidationFrequencyData LowFrequencyData { get { return m_objLowFrequencyData; } set { m_objLowFrequencyData = value; } }

        public PowerSystemTest PowerSystemTest { get { return m_objPowerSystemTest; } set { m_objPowerSystemTest = value; } }

        public GpsTest GpsTest { get { return m_objGpsTest; } set { m_objGpsTest = value; } }

        public DigitialArchitectureTest DigitialArchitectureTest { get { return m_objDigitialArchitectureTest; } set { m_objDigitialArchitectureTest = value; } }

        /// <summary>
        /// Written as the body of an InstalledSoftware element. ReadXML parses Major and Minor as
        /// UInt16.
        /// </summary>
        public Schema InstalledSoftware
        {
            get { return m_objInstalledSoftware; }
            set { m_objInstalledSoftware = value; }
        }

        public Schema AvailableSoftware
        {
            get { return m_objAvailableSoftware; }
            set { m_objAvailableSoftware = value; }
        }

		/// <summary>
		/// Resets the dates and every sub-object but keeps the customer and operator strings.
		/// ReadXML calls it before reading, so values missing from a file are left at their cleared
		/// defaults.
		/// </summary>
		public void Clear()
		{
            m_szIssueDate = string.Empty;
            m_szExpiryDate = string.Empty;

            m_objFlashCalibrationData.Clear();

            m_objHighFrequencyData.Clear();
            m_objLowFrequencyData.Clear();

            m_objPowerSystemTest.Clear();
            m_objGpsTest.Clear();

            m_objDigitialArchitectureTest.Clear();

            m_objInstalledSoftware.Clear();
            m_objAvailableSoftware.Clear();
        }

        /// <summary>
        /// Writes the whole record to &lt;log folder&gt;\&lt;serial without third
        /// character&gt;\&lt;serial without third character&gt;_Val_&lt;date&gt;.xml and overwrites
        /// any existing file. The serial number must have at least three characters, because
        /// Remove(2, 1) throws otherwise, which is caught and logged.
        /// </summary>
        public void WriteXML(string szSerialNumber, string szCustomer, string szCustomerAddress)
        {
            try
            {
                string szDataFolder = string.Empty;
                // The folder comes back through the ref argument. The bool result is not checked,
                // so an empty folder string makes the path relative to the working directory.
                bool bOk = CatRegistry.Instance.GetLogFolder(ref szDataFolder);

                // The file is named after the issue day, the 10 characters that the record list
                // reads back; '/' would act as a path separator, so it is replaced with '-'.
                string szValidationDate = IssueDate.Substring(0, 10);
                szValidationDate = szValidationDate.Replace('/', '-');

                // For example, serial "AB-1234" with an IssueDate beginning "AB/CD/EFGH" gives
                // "AB1234_Val_AB-CD-EFGH.xml".
                string szFile = string.Format("{0}_Val_{1}.xml", szSerialNumber.Remove(2, 1), szValidationDate);

                // Directory.CreateDirectory also creates any missing parent folders, so the log
                // folder itself need not exist yet.
                if (!Directory.Exists(Path.Combine(szDataFolder, szSerialNumber.Remove(2, 1))))
                {
                    DirectoryInfo objDirectoryInfo = Directory.CreateDirectory(Path.Combine(szDataFolder, szSerialNumber.Remove(2, 1)));
                }

                // The file goes to <log folder>\<serial without its third character>\<name>,
                // where the record list and the viewer look for it.
                szFile = Path.Combine(szDataFolder,
                                                szSerialNumber.Remove(2, 1),
                                                szFile);

                //------------------------------ Job ---------------------------
                string szSection = "<?xml version=\"1.0\"?>" + System.Environment.NewLine + "<Job>" + System.Environment.NewLine;

                // These element names are the /Job/... paths that ReadXML selects, so renaming one
                // here breaks loading. SerialNumber, IssueDate, ExpiryDate, Customer and
                // CustomerAddress are required on read.
                szSection += FormatProperty("SerialNumber", szSerialNumber);
                szSection += FormatProperty("IssueDate", IssueDate);
                szSection += FormatProperty("ExpiryDate", ExpiryDate);
                // Customer and address come from the arguments, so the saved file can differ from
                // the Customer and CustomerAddress properties.
                szSection += FormatProperty("Customer", szCustomer);
                szSection += FormatProperty("CustomerAddress", szCustomerAddress);
                szSection += FormatProperty("OperatorName", OperatorName);
                szSection += FormatProperty("OperatorTitle", OperatorTitle);
                szSection += FormatProperty("OperatorID", OperatorID);

                //------------------------------ FlashCalibrationData ---------------------------
                szSection += m_objFlashCalibrationData.WriteXML();

                // Both fragments include their own wrapping element, which gives the
                // /Job/DigitialArchitectureTest and /Job/PowerSystemTest paths that ReadXML reads.
                szSection += m_objDigitialArchitectureTest.WriteXML();

                szSection += m_objPowerSystemTest.WriteXML();

                // GpsTest, the software versions and the bands write only their child elements;
                // the wrappers below are the element paths that ReadXML looks up.
                szSection += "\t\t<GpsTest>\r\n";
                szSection += m_objGpsTest.WriteXML();
                szSection += "\t\t</GpsTest>\r\n";

                // The version fragment is placed directly between the tags with no line break, and
                // ReadXML expects Major and Minor children inside it.
                szSection += "\t\t<InstalledSoftware>";
                szSection += m_objInstalledSoftware.WriteXML();
                szSection += "</InstalledSoftware>\r\n";

                szSection += "\t\t<AvailableSoftware>";
                szSection += m_objAvailableSoftware.WriteXML();
                szSection += "</AvailableSoftware>\r\n";

                // Each band carries its Band value, "00" for high and "01" for low.
                szSection += "\t\t<ValidationData>\r\n";
                // Band is written before the band's values. ReadXML finds each band through this
                // Band child, so the "00" and "01" text must stay in step with the comparison
                // there.
                szSection += "\t\t<HighFrequencyData>\r\n" + FormatProperty("Band", "00");
                szSection += m_objHighFrequencyData.WriteXML();
                szSection += "\t\t</HighFrequencyData>\r\n";

                szSection += "\t\t<LowFrequencyData>\r\n" + FormatProperty("Band", "01");
                szSection += m_objLowFrequencyData.WriteXML();
                szSection += "\t\t</LowFrequencyData>\r\n";
                szSection += "\t\t</ValidationData>\r\n";

                // The string is built in memory and written in one call, so an exception part-way
                // through leaves any earlier file unchanged.
                szSection += "</Job>\r\n";

                //----------------------------------------------------------------------

                File.WriteAllText(szFile, szSection);
            }
            catch (Exception objException)
            {
                // The caller is not told of the failure; it only appears in the exception log.
                ExceptionLog.Instance.Write("Exception occurred in ValidationData::WriteXML ", objException);
            }
        }

        /// <summary>
        /// Produces one indented element line, for example ("Band", "00") gives "
        /// &lt;Band&gt;00&lt;/Band&gt;" followed by CRLF.
        /// </summary>
        private string FormatProperty(string szPropertyName, string szPropertyValue)
        {
            try
            {
                // SecurityElement.Escape replaces <, >, &, quote and apostrophe with XML entities,
                // so free text such as an address cannot break the file structure. A null value
                // formats as an empty element.
                string szResult = string.Format("    <{0}>{1}</{0}>\r\n", szPropertyName, System.Security.SecurityElement.Escape(szPropertyValue));

                return (szResult);
            }
            catch (Exception objException)
            {
                // Returning an empty string lets WriteXML carry on without that element.
                ExceptionLog.Instance.Write("Exception occurred in ValidationData::FormatProperty ", objException);

                return (string.Empty);
            }
        }

        /// <summary>
        /// Loads a job file written by WriteXML into this object. A required element that is
        /// missing makes SelectSingleNode return null, and reading .Value then throws. The
        /// exception is logged, and fields not yet reached keep the values set by Clear.
        /// </summary>
        public void ReadXML(string szFile)
        {
            try
            {
                // A missing file returns before Clear, so the current values stay as they were.
                if (!File.Exists(szFile))
                {
                    return;
                }

                Clear();

                string szValue = string.Empty;

                // Matches text that starts with "<!DOC", contains no angle brackets and ends with
                // a space before '>', such as a DOCTYPE declaration written in that form.
                Regex objRegex = new Regex(@"<!DOC[^<>]* >");

                // The file is opened for read and write access, so this fails if the file is
                // read-only or locked, and the failure is logged.
                FileStream objFile1 = new FileStream(szFile, FileMode.Open, FileAccess.ReadWrite);
                StreamReader objStreamReader1 = new StreamReader(objFile1);

                // The whole file is read into memory, and any matching declaration is removed
                // before parsing.
                string szContent = objRegex.Replace(objStreamReader1.ReadToEnd(), "");

                objFile1.Close();

                // The stripped content is written back to the same file, so reading a file changes
                // it on disk. The first stream must be closed before this write, or the write
                // would fail on the open handle.
                File.WriteAllText(szFile, szContent);

                FileStream objFile2 = new FileStream(szFile, FileMode.Open, FileAccess.Read);
                StreamReader objStreamReader2 = new StreamReader(objFile2);

                // DTD content is ignored, and no resolver is set, so no external references are
                // fetched while parsing.
                XmlReaderSettings objXmlReaderSettings = new XmlReaderSettings();
                objXmlReaderSettings.DtdProcessing = DtdProcessing.Ignore;
                objXmlReaderSettings.XmlResolver = null;

                XmlReader objXmlReader = XmlReader.Create(objStreamReader2, objXmlReaderSettings);

                // XPathDocument loads the whole document in its constructor, so the reader and
                // stream can be closed straight after.
                XPathDocument objXPathDocument = new XPathDocument(objXmlReader);

                objXmlReader.Close();
                objStreamReader2.Close();

                XPathNavigator objXPathNavigator = objXPathDocument.CreateNavigator();

                // The serial number is stored on the calibration data object, not in a field of
                // this class.
                FlashCalibrationData.SerialNumber = objXPathNavigator.SelectSingleNode(@"/Job/SerialNumber").Value;

                // The dates and customer fields are required; a missing element throws here and
                // stops the rest of the read.
                IssueDate = objXPathNavigator.SelectSingleNode(@"/Job/IssueDate").Value;
                ExpiryDate = objXPathNavigator.SelectSingleNode(@"/Job/ExpiryDate").Value;

                Customer = objXPathNavigator.SelectSingleNode(@"/Job/Customer").Value;
                CustomerAddress = objXPathNavigator.SelectSingleNode(@"/Job/CustomerAddress").Value;

                // The three operator elements are optional. When one is absent, "Undefined" is
                // stored, which then appears on the certificate.
                if (objXPathNavigator.SelectSingleNode(@"/Job/OperatorName") == null)
                {
                    OperatorName = "Undefined";
                }
                else
                {
                    OperatorName = objXPathNavigator.SelectSingleNode(@"/Job/OperatorName").Value;
                }

                if (objXPathNavigator.SelectSingleNode(@"/Job/OperatorTitle") == null)
                {
                    OperatorTitle = "Undefined";
                }
                else
                {
                    OperatorTitle = objXPathNavigator.SelectSingleNode(@"/Job/OperatorTitle").Value;
                }

                if (objXPathNavigator.SelectSingleNode(@"/Job/OperatorID") == null)
                {
                    OperatorID = "Undefined";
                }
                else
                {
                    OperatorID = objXPathNavigator.SelectSingleNode(@"/Job/OperatorID").Value;
                }

                // The calibration object reads its own section from the same navigator, so its
                // paths are kept in its own class.
                FlashCalibrationData.ReadXML(objXPathNavigator);

                // Convert.ToBoolean accepts "True" or "False" in any letter case, which matches
                // what bool.ToString writes. Any other text throws FormatException.
                szValue = objXPathNavigator.SelectSingleNode(@"/Job/DigitialArchitectureTest/ProcessorOperationTest").Value;
                DigitialArchitectureTest.ProcessorOperationTest = Convert.ToBoolean(szValue);

                szValue = objXPathNavigator.SelectSingleNode(@"/Job/DigitialArchitectureTest/MemoryAccessTest").Value;
                DigitialArchitectureTest.MemoryAccessTest = Convert.ToBoolean(szValue);

                szValue = objXPathNavigator.SelectSingleNode(@"/Job/DigitialArchitectureTest/UsbInterfaceTest").Value;
                DigitialArchitectureTest.UsbInterfaceTest = Convert.ToBoolean(szValue);

                // Each of these three flags is later required to be true by OverallStatus.
                szValue = objXPathNavigator.SelectSingleNode(@"/Job/PowerSystemTest/BatteryLevelTest").Value;
                this.PowerSystemTest.BatteryLevelTest = Convert.ToBoolean(szValue);

                szValue = objXPathNavigator.SelectSingleNode(@"/Job/PowerSystemTest/ThreePointThreeVoltTest").Value;
                this.PowerSystemTest.ThreePointThreeVoltTest = Convert.ToBoolean(szValue);

                szValue = objXPathNavigator.SelectSingleNode(@"/Job/PowerSystemTest/FourVoltTest").Value;
                this.PowerSystemTest.FourVoltTest = Convert.ToBoolean(szValue);


                // A file with no GPS status is treated as a pass, so it does not by itself fail
                // OverallStatus.
                if (objXPathNavigator.SelectSingleNode(@"/Job/GpsTest/Status") == null)
                {
                    GpsTest.Status = true;
                }
                else
                {
                    szValue = objXPathNavigator.SelectSingleNode(@"/Job/GpsTest/Status").Value;
                    GpsTest.Status = Convert.ToBoolean(szValue);
                }

                // Values must fit in 0 to 65535. A larger or negative number throws
                // OverflowException, which ends the read.
                szValue = objXPathNavigator.SelectSingleNode(@"/Job/InstalledSoftware/Major").Value;
                InstalledSoftware.Major = Convert.ToUInt16(szValue);

                szValue = objXPathNavigator.SelectSingleNode(@"/Job/InstalledSoftware/Minor").Value;
                InstalledSoftware.Minor = Convert.ToUInt16(szValue);

                szValue = objXPathNavigator.SelectSingleNode(@"/Job/AvailableSoftware/Major").Value;
                AvailableSoftware.Major = Convert.ToUInt16(szValue);

                szValue = objXPathNavigator.SelectSingleNode(@"/Job/AvailableSoftware/Minor").Value;
                AvailableSoftware.Minor = Convert.ToUInt16(szValue);

                XPathExpression objXPathExpression;
                // The asterisk matches any child of ValidationData, so the band elements are found
                // by their Band value, not by the HighFrequencyData or LowFrequencyData names.
                objXPathExpression = objXPathNavigator.Compile(@"/Job/ValidationData/*/Band");

                XPathNodeIterator objXPathNodeIterator = objXPathNavigator.Select(objXPathExpression);

                // Runs once for each Band element found; with none, both bands keep their cleared
                // values.
                while (objXPathNodeIterator.MoveNext())
                {
                    // Each band's values are looked up under the element whose Band holds this
                    // text.
                    XPathNavigator objBandNode = objXPathNodeIterator.Current.Clone();
                    // A new instance is filled for each band and then assigned in place of the
                    // field, not copied into it.
                    ValidationFrequencyData objTempValidationFrequencyData = new ValidationFrequencyData();

                    szValue = string.Format(@"/Job/ValidationData/*[Band='{0}']/Divisor", objBandNode.Value);

                    objTempValidationFrequencyData.Divisor = Convert.ToUInt32(objXPathNavigator.SelectSingleNode(szValue).Value);

                    szValue = string.Format(@"/Job/ValidationData/*[Band='{0}']/PreScalar", objBandNode.Value);
                    // PreScalar is signed and Divisor is unsigned, matching the types in
                    // ValidationFrequencyData.
                    objTempValidationFrequencyData.PreScalar = Convert.ToInt32(objXPathNavigator.SelectSingleNode(szValue).Value);

                    szValue = string.Format(@"/Job/ValidationData/*[Band='{0}']/OldTopResult", objBandNode.Value);
                    // Convert.ToSingle uses the current culture, as does the string.Format in
                    // ValidationFrequencyData.WriteXML. A file saved under one decimal separator
                    // may therefore fail to parse or give another value under a different one.
                    objTempValidationFrequencyData.OldTopResult = Convert.ToSingle(objXPathNavigator.SelectSingleNode(szValue).Value);

                    szValue = string.Format(@"/Job/ValidationData/*[Band='{0}']/OldBottomResult", objBandNode.Value);
                    objTempValidationFrequencyData.OldBottomResult = Convert.ToSingle(objXPathNavigator.SelectSingleNode(szValue).Value);

                    szValue = string.Format(@"/Job/ValidationData/*[Band='{0}']/NewTopResult", objBandNode.Value);
                    objTempValidationFrequencyData.NewTopResult = Convert.ToSingle(objXPathNavigator.SelectSingleNode(szValue).Value);

                    szValue = string.Format(@"/Job/ValidationData/*[Band='{0}']/NewBottomResult", objBandNode.Value);
                    objTempValidationFrequencyData.NewBottomResult = Convert.ToSingle(objXPathNavigator.SelectSingleNode(szValue).Value);

                    szValue = string.Format(@"/Job/ValidationData/*[Band='{0}']/Status", objBandNode.Value);
                    // The band's Status feeds OverallStatus and the Pass/Fail cell of the
                    // certificate.
                    objTempValidationFrequencyData.Status = Convert.ToBoolean(objXPathNavigator.SelectSingleNode(szValue).Value);

                    // Only "00" selects the high band, and any other value, such as "01", goes to
                    // the low band. With duplicate values, the later element in document order
                    // wins.
                    if (string.Compare(objBandNode.Value, "00") == 0)
                    {
                        m_objHighFrequencyData = objTempValidationFrequencyData;
                    }
                    else
                    {
                        m_objLowFrequencyData = objTempValidationFrequencyData;
                    }
                }
            }
            catch (Exception objException)
            {
                // Fields assigned before the failure keep their new values, so a failed read can
                // leave a mix of file and cleared values.
                ExceptionLog.Instance.Write("Exception occurred in ValidationData::ReadXML ", objException);
            }
        }

        /// <summary>
        /// True only when both bands, all three power checks and the GPS check pass. The digital
        /// architecture results and software versions are not part of it.
        /// </summary>
        public bool OverallStatus
        {
            get
            {
                // For example, with both bands passing and the 3.3 V and 4 V checks passing but
                // BatteryLevelTest false, the nested checks stop at the battery test and false is
                // returned.
                if (HighFrequencyData.Status)
                {
                    if (LowFrequencyData.Status)
                    {
                        if (this.PowerSystemTest.ThreePointThreeVoltTest)
                        {
                            if (this.PowerSystemTest.FourVoltTest)
                            {
                                if (this.PowerSystemTest.BatteryLevelTest)
                                {
                                    return this.GpsTest.Status;
                                }
                            }
                        }
                    }
                }

                // Any failed check before the GPS test ends up here.
                return false;
            }
        }

        /// <summary>
        /// Writes a certificate to szFile from the values in memory; nothing is read from disk. The
        /// serial number shown comes from the argument, not from the calibration data.
        /// </summary>
        public void SaveHtml(string szFile, string szSerialNumber)
        {
            try
            {
                StreamWriter objStreamWriter;

                // The second argument false makes the writer create or overwrite the file rather
                // than append to it.
                objStreamWriter = new StreamWriter(szFile, false);

                string szDataFolder = string.Empty;
                CatRegistry.Instance.GetLogFolder(ref szDataFolder);

                objStreamWriter.WriteLine("<html>");
                objStreamWriter.WriteLine("<head>");
                objStreamWriter.WriteLine("<style>");
                objStreamWriter.WriteLine("body {font-size:9;}");
                objStreamWriter.WriteLine(".Heading:			{ background-color: #C0C0C0;	margin-bottom: 0	}");
                objStreamWriter.WriteLine(".ColumnHeading:		{ background-color:#DDDDDD;										}");
                objStreamWriter.WriteLine("</style>");
                objStreamWriter.WriteLine("</head>");
                objStreamWriter.WriteLine("<body>");

                string szClassInResult = "Heading";

                string szInnerText = string.Empty;

                // The heading text takes the overall pass or fail label. Each label passes a tag
                // name and an English text to LanguageData.
                if (OverallStatus)
                {
                    szInnerText = LanguageData.Instance.GetTagFromName("OverAllValidationResultPass", "Pass");
                }
                else
                {
                    szInnerText = "<span class=\"Fail\">" + LanguageData.Instance.GetTagFromName("OverAllValidationResultFail", "Fail");
                }

                string szTagPass = LanguageData.Instance.GetTagFromName("Pass", "Pass");
                string szTagFail = LanguageData.Instance.GetTagFromName("Fail", "Fail");

                string szResult = string.Empty;

                // The left heading cell shows the Pass label only when the whole validation
                // passes, and it is left blank on failure.
                szResult = OverallStatus ? szTagPass : string.Empty;

                //------------------------------------

                objStreamWriter.WriteLine("<table border=0>");
                objStreamWriter.Write("<tr>	<td valign=\"middle\" align=\"middle\" class=\"{0}\">", szClassInResult);
                objStreamWriter.WriteLine("&nbsp;{0}&nbsp;</td>", szResult);
                objStreamWriter.Write("	<td class=\"Heading\">&nbsp;&nbsp;{0}&nbsp;</td></tr>", szInnerText);
                objStreamWriter.WriteLine("</table>");
                objStreamWriter.WriteLine("<br>");
                objStreamWriter.WriteLine("<hr>");

                //------------------------------------

                string szTagModel = LanguageData.Instance.GetTagFromName("Model", "Model");
                string szTagSerialNumber = LanguageData.Instance.GetTagFromName("SerialNumber", "Serial Number");
                string szTagIssuedOn = LanguageData.Instance.GetTagFromName("IssuedOn", "Issued On");
                string szTagValidationCertNumber = LanguageData.Instance.GetTagFromName("ValidationCertNumber", "Validation Certificate Number");
                string szTagValidExpiry = LanguageData.Instance.GetTagFromName("ValidUntil", "Valid Until");

                objStreamWriter.WriteLine("<table border=0 width=\"100%\">");
                // Product comes from the calibration data. The right-hand pair of cells in this
                // row is written empty to keep four columns.
                objStreamWriter.Write("<tr>	<td class=\"Heading\">&nbsp;&nbsp;{0}&nbsp;</td>	<td>&nbsp;&nbsp;{1}&nbsp;</td>", szTagModel, FlashCalibrationData.Product);
                objStreamWriter.WriteLine("	<td class=\"Heading\">{0}&nbsp;</td>	<td>{1}&nbsp;</td></tr>", "", "");
                objStreamWriter.Write("<tr>	<td class=\"Heading\">&nbsp;&nbsp;{0}&nbsp;</td>	<td>&nbsp;&nbsp;{1}&nbsp;</td>", szTagSerialNumber, szSerialNumber);
                objStreamWriter.WriteLine("	<td class=\"Heading\">&nbsp;&nbsp;{0}&nbsp;</td>	<td>&nbsp;&nbsp;{1}&nbsp;</td></tr>", szTagIssuedOn, IssueDate);
                // The certificate number cell is always written as a non-breaking space.
                objStreamWriter.Write("<tr>	<td class=\"Heading\">&nbsp;&nbsp;{0}&nbsp;</td>	<td>&nbsp;&nbsp;{1}&nbsp;</td>", szTagValidationCertNumber, "&nbsp;");

                // Expiry is printed only for a passing unit; otherwise the cells are blank.
                if (OverallStatus)
                {
                    objStreamWriter.WriteLine("	<td class=\"Heading\">&nbsp;&nbsp;{0}&nbsp;</td>	<td>&nbsp;&nbsp;{1}&nbsp;</td></tr>", szTagValidExpiry, ExpiryDate);
                }
                else
                {
                    objStreamWriter.WriteLine("	<td class=\"Heading\">&nbsp;</td>	<td>&nbsp;</td></tr>");
                }

                objStreamWriter.WriteLine("</table><br>");

                string szTagValidatedFor = LanguageData.Instance.GetTagFromName("ValidatedFor", "Customer");

                // Uses the Customer and CustomerAddress properties, which ReadXML fills from the
                // file.
                objStreamWriter.WriteLine("<p class=\"Heading\">&nbsp;&nbsp;{0}&nbsp;&nbsp;{1}&nbsp;&nbsp;{2}</p>", szTagValidatedFor, Customer, CustomerAddress);
                objStreamWriter.WriteLine("<hr>");

                //------------------------------------

                string szFullAddress = FlashCalibrationData.FullAddress;

                // Labels for the calibration conditions table, whose values all come from
                // FlashCalibrationData.
                string szTagConditionsDuringCalibration = LanguageData.Instance.GetTagFromName("ConditionsDuringCalibration", "Conditions During Calibration:");
                string szTagDateOfCalibration = LanguageData.Instance.GetTagFromName("DateOfCalibration", "Date Of Calibration:");
                string szTagLocation = LanguageData.Instance.GetTagFromName("Location", "Location:");
                string szTagTemperature = LanguageData.Instance.GetTagFromName("Temperature", "Temperature");
                string szTagRelativeHumidity = LanguageData.Instance.GetTagFromName("RelativeHumidity", "Relative Humidity");
                string szTagSequenceStep = LanguageData.Instance.GetTagFromName("SequenceStep", "Sequence Step");
                string szTagCtsSoftwareVersion = LanguageData.Instance.GetTagFromName("CtsSoftwareVersion", "CatManager Software Version");

                objStreamWriter.WriteLine("<table border=0 width=\"100%\">");
                // The first row spans all four columns as a section heading, and the date and
                // location rows span three value columns.
                objStreamWriter.WriteLine("<tr>	<td class=\"Heading\" colspan=4>{0}&nbsp;</td></tr><tr>	<td class=\"Heading\">{1}&nbsp;</td>	<td colspan=3>{2}&nbsp;</td></tr>", szTagConditionsDuringCalibration, szTagDateOfCalibration, FlashCalibrationData.CalibrationDate);
                objStreamWriter.WriteLine("<tr>	<td class=\"Heading\">{0}&nbsp;</td>	<td colspan=3>{1}&nbsp;</td></tr>", szTagLocation, szFullAddress);
                objStreamWriter.Write("<tr>	<td class=\"Heading\">&nbsp;{0}&nbsp;</td>	<td>&nbsp;{1}&nbsp;</td>", szTagTemperature, FlashCalibrationData.Temperature);
                objStreamWriter.WriteLine("	<td class=\"Heading\">&nbsp;{0}&nbsp;</td>	<td>&nbsp;{1}&nbsp;</td></tr>", szTagRelativeHumidity, FlashCalibrationData.RelativeHumidity);
                objStreamWriter.Write("<tr>	<td class=\"Heading\">&nbsp;{0}&nbsp;</td>	<td>&nbsp;{1}&nbsp;</td>", szTagSequenceStep, FlashCalibrationData.SequenceFile);
                objStreamWriter.WriteLine("	<td class=\"Heading\">&nbsp;{0}&nbsp;</td>	<td>&nbsp;{1}&nbsp;</td></tr>", szTagCtsSoftwareVersion, FlashCalibrationData.ITCCVersion);
                objStreamWriter.WriteLine("</table>");

                //------------------------------------

                string szTagStandardsUsedInCalibration = LanguageData.Instance.GetTagFromName("StandardsUsedInCalibration", "Standards Used in Calibration:");

                objStreamWriter.WriteLine("<p class=\"Heading\"><b>{0}</b></p>", szTagStandardsUsedInCalibration);

                string szTagTechnician = LanguageData.Instance.GetTagFromName("Technician", "Technician");

                objStreamWriter.WriteLine("<p>{0}:&nbsp;{1}</p>", szTagTechnician, FlashCalibrationData.TechnicianID);

                string szTagTraceability = LanguageData.Instance.GetTagFromName("StandardsTraceability", "The reference standard is fully compliant and traceable to the industry standard MIL-STD-45662A.");

                objStreamWriter.WriteLine("<p>{0}</p>", szTagTraceability);

                string szTagInstrument = LanguageData.Instance.GetTagFromName("Instrument", "Instrument");
                string szTagDescription = LanguageData.Instance.GetTagFromName("Description", "Description");
                string szTagLastCal = LanguageData.Instance.GetTagFromName("LastCal", "Last Cal");
                string szTagCalDue = LanguageData.Instance.GetTagFromName("CalDue", "Cal Due");

                objStreamWriter.WriteLine("<table border=0 width=\"100%\">");
                objStreamWriter.WriteLine("<tr class=\"ColumnHeading\">");
                objStreamWriter.WriteLine("	<td>&nbsp;{0}&nbsp;</td>	<td>&nbsp;{1}&nbsp;</td>	<td>&nbsp;{2}&nbsp;</td>	<td>&nbsp;{3}&nbsp;</td>	<td>&nbsp;{4}&nbsp;</td></tr>",
                    szTagInstrument, szTagDescription, szTagSerialNumber, szTagLastCal, szTagCalDue);

                // One row per instrument, indexed from 0 up to InstrumentCount. An empty list
                // leaves only the heading row.
                for (int iIndex16 = 0; iIndex16 < FlashCalibrationData.InstrumentCount; iIndex16++)
                {
                    objStreamWriter.Write("<tr>	<td>&nbsp;{0}&nbsp;</td>", FlashCalibrationData.InstrumentAt(iIndex16).Model);
                    objStreamWriter.Write("	<td>&nbsp;{0}&nbsp;</td>", FlashCalibrationData.InstrumentAt(iIndex16).Description);
                    objStreamWriter.Write("	<td>&nbsp;{0}&nbsp;</td>", FlashCalibrationData.InstrumentAt(iIndex16).Serial);
                    objStreamWriter.Write("	<td>&nbsp;{0}&nbsp;</td>", FlashCalibrationData.InstrumentAt(iIndex16).CalDate);
                    objStreamWriter.WriteLine("	<td>&nbsp;{0}&nbsp;</td></tr>", FlashCalibrationData.InstrumentAt(iIndex16).CalDue);
                }

                objStreamWriter.WriteLine("</table>");

                //------------------------------------

                string szTagVhfBand = LanguageData.Instance.GetTagFromName("VhfBand", "VHF Band");

                objStreamWriter.WriteLine("<p class=\"Heading\"><b>{0}</b></p>", szTagVhfBand);

                string szTagFrequency = LanguageData.Instance.GetTagFromName("Frequency", "Frequency");
                string szTagValue = LanguageData.Instance.GetTagFromName("Value", "Value");
                string szTagUncertainty = LanguageData.Instance.GetTagFromName("Uncertainty2", "Uncertainty*");
                string szTagHighLimit = LanguageData.Instance.GetTagFromName("HighLimit", "High Limit");
                string szTagLowLimit = LanguageData.Instance.GetTagFromName("LowLimit", "Low Limit");
                string szTagResult = LanguageData.Instance.GetTagFromName("Result", "Result");

                objStreamWriter.WriteLine("<table border=0>");
                objStreamWriter.WriteLine("<tr class=\"Heading\">");
                objStreamWriter.WriteLine("	<td>&nbsp;{0}&nbsp;</td>	<td>&nbsp;{1}&nbsp;</td>	<td>&nbsp;{2}&nbsp;</td>	<td>&nbsp;{3}&nbsp;</td>	<td>&nbsp;{4}&nbsp;</td>	<td>&nbsp;{5}&nbsp;</td></tr>",
                    szTagFrequency, szTagValue, szTagUncertainty, szTagHighLimit, szTagLowLimit, szTagResult);

                // One row per calibration frequency. The result column is filled with the Pass
                // label on every row, not with a per-row value.
                for (int iIndex17 = 0; iIndex17 < FlashCalibrationData.FrequencyCount; iIndex17++)
                {
                    objStreamWriter.Write("<tr>	<td>&nbsp;{0}&nbsp;</td>", FlashCalibrationData.FrequencyAt(iIndex17).Freq);
                    objStreamWriter.Write("	<td>&nbsp;{0}&nbsp;</td>", FlashCalibrationData.FrequencyAt(iIndex17).Value);
                    objStreamWriter.Write("	<td>&nbsp;{0}&nbsp;</td>", FlashCalibrationData.FrequencyAt(iIndex17).Uncertainty);
                    objStreamWriter.Write("	<td>&nbsp;{0}&nbsp;</td>", FlashCalibrationData.FrequencyAt(iIndex17).HighLimit);
                    objStreamWriter.Write("	<td>&nbsp;{0}&nbsp;</td>", FlashCalibrationData.FrequencyAt(iIndex17).LowLimit);
                    objStreamWriter.WriteLine("	<td>&nbsp;{0}&nbsp;</td></tr>", szTagPass);
                }

                objStreamWriter.WriteLine("</table><br>");

                //------------------------------------

                string szTagTheseMeasurementAreBasedOn = LanguageData.Instance.GetTagFromName("TheseMeasurementAreBasedOn",
                    "These measurement are based on a measurement of a sinewave frequency to a 10 second period."
                    + System.Environment.NewLine
                    + "This level of measurement is equivalent with an accuracy of one sigma of 0.1 ppm. By mutual agreement a second opinion may be taken to assist with the measurement determinants"
                    + System.Environment.NewLine
                    + "if any parameter is within plus or minus 2.0 Hertz of the legal limit accuracy specified by 47 CFR Part 90"
                    + System.Environment.NewLine
                    + "and is associated with NIST via the reference Federal Communications Commission (FCC) regulations.");

                // The measurement statement is written as a paragraph; embedded newlines in it do
                // not create line breaks in HTML.
                objStreamWriter.WriteLine("<p>");
                objStreamWriter.WriteLine("{0}", szTagTheseMeasurementAreBasedOn);

                string szTagCertifiedBy = LanguageData.Instance.GetTagFromName("CertifiedBy", "Certified By");

                objStreamWriter.WriteLine("</p><p class=\"Heading\"><b>{0}</b></p>", szTagCertifiedBy);
                // Under the Certified By heading, the standards heading text is written again as a
                // plain paragraph.
                objStreamWriter.WriteLine("<p>{0}</p>", szTagStandardsUsedInCalibration);

                //------------------------------------

                string szTagSignedBy = LanguageData.Instance.GetTagFromName("SignedBy", "Signed By");
                string szTagTitle = LanguageData.Instance.GetTagFromName("Title", "Title");
                string szTagTechId = LanguageData.Instance.GetTagFromName("TechId", "TECH ID");

                objStreamWriter.WriteLine("<table border=0>");
                // These operator values may read "Undefined" when the loaded file lacked them.
                objStreamWriter.WriteLine("<tr>	<td class=\"Heading\">&nbsp;&nbsp;{0}&nbsp;</td>	<td>&nbsp;&nbsp;{1}&nbsp;</td></tr>", szTagSignedBy, OperatorName);
                objStreamWriter.WriteLine("<tr>	<td class=\"Heading\">&nbsp;&nbsp;{0}&nbsp;</td>	<td>&nbsp;&nbsp;{1}&nbsp;</td></tr>", szTagTitle, OperatorTitle);
                objStreamWriter.WriteLine("<tr>	<td class=\"Heading\">&nbsp;&nbsp;{0}&nbsp;</td>	<td>&nbsp;&nbsp;{1}&nbsp;</td></tr>", szTagTechId, OperatorID);
                objStreamWriter.WriteLine("</table>");
                objStreamWriter.WriteLine("<br>");

                //------------------------------------

                string szTagValidationResult = LanguageData.Instance.GetTagFromName("ValidationResult", "Validation Result");
                string szTagOldTopResult = LanguageData.Instance.GetTagFromName("OldTopResult", "Previous High");
                string szTagOldBottomResult = LanguageData.Instance.GetTagFromName("OldBottomResult", "Previous Low");
                string szTagNewTopResult = LanguageData.Instance.GetTagFromName("NewTopResult", "High");
                string szTagNewBottomResult = LanguageData.Instance.GetTagFromName("NewBottomResult", "Low");

                objStreamWriter.WriteLine("<p class=\"Heading\"><b>{0}</b></p>", szTagValidationResult);
                objStreamWriter.WriteLine("<table border=0>");
                objStreamWriter.WriteLine("<tr class=\"ColumnHeading\">");
                objStreamWriter.WriteLine("	<td>&nbsp;{0}&nbsp;</td>	<td>&nbsp;{1}&nbsp;</td>	<td>&nbsp;{2}&nbsp;</td>	<td>&nbsp;{3}&nbsp;</td>	<td>&nbsp;{4}&nbsp;</td>	<td>&nbsp;{5}&nbsp;</td></tr>",
                    szTagFrequency, szTagOldTopResult, szTagOldBottomResult, szTagNewTopResult, szTagNewBottomResult, szTagResult);

                // The fallback band labels "00" and "01" match the Band values used in the XML.
                string szTagHighBand = LanguageData.Instance.GetTagFromName("HighBand", "00");

                objStreamWriter.Write("<tr>	<td>&nbsp;{0}&nbsp;</td>", szTagHighBand);
                objStreamWriter.Write("	<td>&nbsp;{0}&nbsp;</td>", HighFrequencyData.OldTopResult.ToString());
                objStreamWriter.Write("	<td>&nbsp;{0}&nbsp;</td>", HighFrequencyData.OldBottomResult.ToString());
                objStreamWriter.Write("	<td>&nbsp;{0}&nbsp;</td>", HighFrequencyData.NewTopResult.ToString());
                objStreamWriter.Write("	<td>&nbsp;{0}&nbsp;</td>", HighFrequencyData.NewBottomResult.ToString());
                // Each band's cell shows Pass or Fail from its own Status, separately from the
                // overall result.
                objStreamWriter.WriteLine("	<td class=\"Heading\">&nbsp;<b>{0}</b>&nbsp;</td></tr>", (HighFrequencyData.Status) ? szTagPass : szTagFail);

                string szTagLowBand = LanguageData.Instance.GetTagFromName("LowBand", "01");

                objStreamWriter.Write("<tr>	<td>&nbsp;{0}&nbsp;</td>", szTagLowBand);
                objStreamWriter.Write("	<td>&nbsp;{0}&nbsp;</td>", LowFrequencyData.OldTopResult.ToString());
                objStreamWriter.Write("	<td>&nbsp;{0}&nbsp;</td>", LowFrequencyData.OldBottomResult.ToString());
                objStreamWriter.Write("	<td>&nbsp;{0}&nbsp;</td>", LowFrequencyData.NewTopResult.ToString());
                objStreamWriter.Write("	<td>&nbsp;{0}&nbsp;</td>", LowFrequencyData.NewBottomResult.ToString());
                objStreamWriter.WriteLine("	<td class=\"Heading\">&nbsp;<b>{0}</b>&nbsp;</td></tr>", (LowFrequencyData.Status) ? szTagPass : szTagFail);

                objStreamWriter.WriteLine("</table><br>");
                objStreamWriter.WriteLine("<br>");

                //------------------------------------

                objStreamWriter.WriteLine("<table border=0 width=\"100%\">");
                objStreamWriter.WriteLine("<tr>	<td>");

                string szTagChanceTestNumbers = string.Empty;

                // The closing statement matches the overall result, so OverallStatus is evaluated
                // again here.
                if (OverallStatus)
                {
                    szTagChanceTestNumbers = LanguageData.Instance.GetTagFromName("ChanceTestNumbers",
                        "The test numbers shown on this certification indicate the testing to be correct and repeatable."
                        + System.Environment.NewLine
                        + "There have been no changes to these units' assigned operating frequencies since the last validation."
                        + System.Environment.NewLine
                        + "The unit meets all test requirements and Federal Communications Commission (FCC) Standards"
                        + System.Environment.NewLine
                        + "and is within specification in accordance with the manufacturer's specifications."
                        + System.Environment.NewLine
                        + "The results obtained were within the acceptance limits.");
                }
                else
                {
                    szTagChanceTestNumbers = LanguageData.Instance.GetTagFromName("ChanceTestNumbersFail",
                        "The test numbers shown on this certification indicate the testing to be incorrect and not repeatable."
                        + System.Environment.NewLine
                        + "The unit does not meet all test requirements and Federal Communications Commission (FCC) Standards"
                        + System.Environment.NewLine
                        + "and is outside specification in accordance with the manufacturer's specifications.");
                }

                objStreamWriter.WriteLine("{0}", szTagChanceTestNumbers);
                objStreamWriter.WriteLine("</td></tr>");

                string szTagDisclaimer = LanguageData.Instance.GetTagFromName("Disclaimer", "Disclaimer");

                objStreamWriter.WriteLine("<tr>	<td><i>{0}</i></td></tr>", szTagDisclaimer);
                objStreamWriter.WriteLine("</table>");
                objStreamWriter.WriteLine("<hr>");
                objStreamWriter.WriteLine("<br>");

                objStreamWriter.WriteLine("</body>");

                objStreamWriter.WriteLine("</html>");

                // Flushing and closing here is what puts the buffered HTML into the file.
                objStreamWriter.Flush();
                objStreamWriter.Close();
            }
            catch (Exception objException)
            {
                // The failure is only logged, and the caller gets no indication that the
                // certificate is missing or incomplete.
                ExceptionLog.Instance.Write("Exception occurred in ValidationData::SaveHtml ", objException);
            }
        }
    }
}
