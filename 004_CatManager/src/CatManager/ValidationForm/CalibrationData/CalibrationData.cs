/*
 * Holds the customer, issue and expiry details of one instrument calibration, plus a nested
 * FlashCalibrationData object that carries the measured readings, the instruments used and the
 * test conditions. WriteXML turns the header values it is given, together with the nested object's
 * own XML, into a file under the log folder. ReadXML loads such a file back into the fields and
 * passes the same navigator to the nested object. SaveHtml renders the stored fields and the
 * nested data as an HTML calibration report. Clear resets the header strings and the nested
 * object, and ReadXML calls it before parsing so values from an earlier load do not carry over.
 * Each public operation catches its exceptions and records them through ExceptionLog instead of
 * rethrowing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using LorbeBex.LanguageData;
using LorbeBex.CatRegistry;
using CatManager.SystemMessageData;

namespace CatManager.ValidationForm.CalibrationData
{
    ///<summary>
    ///<para>Calibration Data.</para>
    ///<list type="table"> 
    ///<listheader><term>Title     </term><description>CalibrationData</description></listheader>
    ///<item><term>File    </term><description>CalibrationData.cs</description></item>
    ///<item><term>Date    </term><description>29/08/2010</description></item>
    ///<item><term>Description </term><description>This class contains all the calibration data for the instruments.</description></item>
    ///</list>
    ///</summary>
    public class CalibrationData
    {
        /// <summary>
        /// Customer name as read back from XML or set through the Customer property; WriteXML takes
        /// its customer text as a parameter and neither reads nor updates this field.
        /// </summary>
        private string m_sCustomer;
        private string m_sCustomerAddress;
        /// <summary>
        /// Issue and expiry dates are kept as the raw text of the XML elements, not as DateTime, so
        /// SaveHtml prints them exactly as stored, including any surrounding spaces.
        /// </summary>
        private string m_sIssueDate;
        private string m_sExpiryDate;
        /// <summary>
        /// Nested reading data, created once in the constructor and replaced only through the
        /// FlashCalibrationData setter; Clear and ReadXML work on whatever object the setter last
        /// assigned.
        /// </summary>
        private FlashCalibrationData.FlashCalibrationData m_oFlashCalibrationData;

        public CalibrationData()
        {
            // The nested object must exist before Clear runs, because Clear calls its Clear;
            // swapping these two lines would throw a NullReferenceException in the constructor.
            m_oFlashCalibrationData = new FlashCalibrationData.FlashCalibrationData();

            Clear();
        }

        /// <summary>
        /// Resets the four header strings to empty and clears the nested object in place rather
        /// than replacing it.
        /// </summary>
        public void Clear()
        {
            m_sCustomer = string.Empty;
            m_sCustomerAddress = string.Empty;
            m_sIssueDate = string.Empty;
            m_sExpiryDate = string.Empty;

            m_oFlashCalibrationData.Clear();
        }

        /// <summary>
        /// Builds the XML text by string concatenation and writes it to the log folder, under a
        /// subfolder named after the trimmed serial number, creating that subfolder first if
        /// needed. The file name uses the nested object's calibration date, while the IssueDate
        /// element holds dateTimeIssue; the two are independent inputs. Any failure, including a
        /// short serial number or a path that cannot be written, is logged and not rethrown.
        /// </summary>
        public void WriteXML(string szSerialNumber, string szCustomer, string szCustomerAddress, DateTime dateTimeIssue, DateTime dateTimeExpiry)
        {
            try
            {
                string szLogFolder = string.Empty;
                bool bRet = CatRegistry.Instance.GetLogFolder(ref szLogFolder);

                // Read through the FlashCalibrationData property, so this is the date held by the
                // nested object at the time of writing, not the dateTimeIssue parameter.
                string sCalibrationDate = FlashCalibrationData.CalibrationDate;

                sCalibrationDate = sCalibrationDate.Replace('/', '-');
                // The file name drops the character at index 2 of the serial number and uses the
                // calibration date with '/' turned into '-', because '/' cannot appear in a file
                // name. For example, serial "AB-123" and date "a/b/c" give "AB123_Cal_a-b-c.xml". A
                // serial shorter than 3 characters makes Remove throw, so the exception is logged
                // and nothing is written.
                string szNameFile = string.Format("{0}_Cal_{1}.xml", szSerialNumber.Remove(2, 1), sCalibrationDate);

                // In a custom format string '/' stands for the culture's date separator, so 5
                // March 2010 becomes "05/03/2010" where that separator is '/' and may come out
                // differently under other cultures.
                string  szDate            = dateTimeIssue.ToString("dd/MM/yyyy");
                string  szDateTimeExpiry  = dateTimeExpiry.ToString("dd/MM/yyyy");

                //
                // Create directory.
                //
                if (!Directory.Exists(szLogFolder + "\\" + szSerialNumber.Remove(2, 1)))
                {
                    // CreateDirectory also creates any missing parent folders on the path.
                    DirectoryInfo myDirectoryInfoSoftwareFolderTemp = Directory.CreateDirectory(szLogFolder + "\\" + szSerialNumber.Remove(2, 1));
                }

                // Uses the same trimmed serial as the folder check above, so the file lands inside
                // the folder that was just ensured.
                string szFullFileName = szLogFolder + "\\" + szSerialNumber.Remove(2, 1) + "\\" + szNameFile;
                // Each value is wrapped in one space on each side, for example "<IssueDate>
                // 05/03/2010 </IssueDate>", and ReadXML keeps those spaces in the values it loads.
                // Only the customer name and address pass through SecurityElement.Escape, which
                // turns characters such as & and < into entities so they cannot break the element
                // structure. The nested object's XML is spliced in just before the closing tag,
                // with no line break added here.
                string szInfo =

                    "<?xml version=\"1.0\" encoding=\"utf-8\"?>"                            + Environment.NewLine +
                    "<CalibrationData>"                                                     + Environment.NewLine +
                    string.Format("<SerialNumber> {0} </SerialNumber>", szSerialNumber)     + Environment.NewLine +
                    string.Format("<IssueDate> {0} </IssueDate>", szDate)                   + Environment.NewLine +
                    string.Format("<ExpiryDate> {0} </ExpiryDate>", szDateTimeExpiry)       + Environment.NewLine +
                    string.Format("<Customer> {0} </Customer>", System.Security.SecurityElement.Escape(szCustomer)) + Environment.NewLine +
                    string.Format("<CustomerAddress> {0} </CustomerAddress>", System.Security.SecurityElement.Escape(szCustomerAddress)) + Environment.NewLine +
                    FlashCalibrationData.WriteXML()                                         +
                    "</CalibrationData>"                                                    + Environment.NewLine;


                // WriteAllText creates the file or overwrites an existing one, so writing twice
                // for the same serial and calibration date keeps only the latest content.
                System.IO.File.WriteAllText(szFullFileName, szInfo);
             }
            catch (Exception ex)
            {
                // The method returns normally after logging, so callers cannot tell from the call
                // itself whether a file was produced.
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("Error - Writing Calibration XML Data", ex);
            }
        }

        /// <summary>
        /// Formats one element line in the same shape WriteXML uses: ("Customer", "X") gives
        /// "&lt;Customer&gt; X &lt;/Customer&gt;" followed by Environment.NewLine.
        /// </summary>
        private string WriteDetails(string szDescription, string szEntry)
        {
            string szString = string.Empty;

            try
            {
                szString = string.Format("<{0}> {1} </{0}>" + Environment.NewLine, szDescription, szEntry);

                return szString;
            }
            catch (Exception ex)
            {
                // On a formatting failure the error is logged and an empty string is returned, so
                // a caller joining lines simply gets no line for that entry.
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("Error - Writing Details", ex);

                return string.Empty;
            }
        }

        /// <summary>
        /// Loads a file produced by WriteXML. A missing file returns at once and leaves the current
        /// values untouched, because Clear only runs after the existence check.
        /// </summary>
        public void ReadXML(string szFile)
        {
            try
            {
                if (System.IO.File.Exists(szFile) == false)
                {
                    return;
                }

                Clear();

                System.Xml.XPath.XPathDocument oXmlDocument;
                // XPathDocument reads the whole stream when it is constructed, so the file can be
                // closed here and the navigator still used afterwards.
                using (FileStream oFs = new FileStream(szFile, FileMode.Open, FileAccess.Read))
                {
                    oXmlDocument = new System.Xml.XPath.XPathDocument(oFs);
                }
                System.Xml.XPath.XPathNavigator navXmlUserSettingsNavigator = oXmlDocument.CreateNavigator();

                // Each of these paths must exist: SelectSingleNode returns null for a missing
                // element, and reading .Value then throws. The catch logs that error, leaving the
                // fields assigned before the failure set and the rest cleared. Values keep the
                // spaces written around them, e.g. " 05/03/2010 ". The SerialNumber element is not
                // read back.
                m_sIssueDate    = navXmlUserSettingsNavigator.SelectSingleNode("/CalibrationData/IssueDate").Value;
                m_sExpiryDate   = navXmlUserSettingsNavigator.SelectSingleNode("/CalibrationData/ExpiryDate").Value;
                m_sCustomer     = navXmlUserSettingsNavigator.SelectSingleNode("/CalibrationData/Customer").Value;
                m_sCustomerAddress = navXmlUserSettingsNavigator.SelectSingleNode("/CalibrationData/CustomerAddress").Value;

                // The nested object reads its own elements from the same navigator, so its part of
                // the document must sit in the same file, where WriteXML places it.
                m_oFlashCalibrationData.ReadXML(navXmlUserSettingsNavigator);
             }
            catch (Exception ex)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("Error - Reading Calibration XML Data", ex);
            }
        }

        /// <summary>
        /// Writes an HTML report to szFile from the values currently held, showing szSerialNumber
        /// as the report number. The page is built with sequential Write and WriteLine calls, so
        /// the order of the blocks below is the order in which they appear on the page. Labels come
        /// from LanguageData by key, and each call also passes an English text as its second
        /// argument.
        /// </summary>
        public void SaveHtml(string szFile, string szSerialNumber)
        {
            try
            {
                // The false argument makes the writer overwrite an existing file instead of
                // appending to it.
                StreamWriter stmFile = new StreamWriter(szFile, false);

                string szLogFolder = string.Empty;
                CatRegistry.Instance.GetLogFolder(ref szLogFolder);

                ///
                /// Write the head.
                ///
                stmFile.WriteLine("<html>");
                stmFile.WriteLine("<head>");
                stmFile.WriteLine("<title> Calibration Data </title>");
                stmFile.WriteLine(@"<style TYPE=""text/css"">");
                stmFile.WriteLine(@"body { background-color:WhiteSmoke; }");
                stmFile.WriteLine(@"table.CustomTable { border : 0px solid black; }");
                stmFile.WriteLine(@"</Style>");
                stmFile.WriteLine("</head> ");
                stmFile.WriteLine("<body>");

                // The overall status is PASSED only if every frequency has a Status of exactly
                // "OK" (case-sensitive) and a Value that parses as a double in the current
                // culture. For example, statuses OK, OK, Fail stop the loop at the third entry and
                // give FAILED, and a Value of "n/a" with status OK also gives FAILED. With no
                // frequencies the loop does not run and the status stays PASSED.
                bool bOk = true;
                for (int i = 0; i < FlashCalibrationData.FrequencyCount; i++)
                {
                    double dCheck;
                    if (string.Compare(FlashCalibrationData.FrequencyAt(i).Status, "OK") != 0 ||
                        double.TryParse(FlashCalibrationData.FrequencyAt(i).Value, out dCheck) == false)
                    {
                        bOk = false;
                        break;
                    }
                }
                string szStyle = "TableData";
                string szTagTo = LanguageData.Instance.GetTagFromName("REPORT_TO", "To");
                string szPassTag = LanguageData.Instance.GetTagFromName("REPORT_PASSED", "PASSED");
                string szFailTag = LanguageData.Instance.GetTagFromName("REPORT_FAILED", "FAILED");
                // The status text is fixed at this point and written into the first header row
                // below.
                string sStatus = bOk ? szPassTag : szFailTag;

                stmFile.WriteLine(@"<Table class=""CustomTable"">");

                // First header table: the PASSED or FAILED status in a large font, then a row with
                // the "To" label in front of the product name.
                stmFile.Write(@"<tr><th colspan=""12"" align=""center"" class=""{0}"">", szStyle);
                stmFile.WriteLine(@"&nbsp;<b><font size=""4"">{0}</font></b></th><th colspan=""18"" align=""center"">&nbsp;</th></tr>", sStatus);

                stmFile.Write(@"<tr><th colspan=""4"" align=""center"">&nbsp;<b><font size=""12"">{0} CATHOSPECTOR - 4</font></b></th><th colspan=""18"" align=""center"">&nbsp;</th></tr>", szTagTo);
                stmFile.WriteLine(@"</Table>");
                stmFile.WriteLine(@"<br>");
                // Main details table, fixed at 1024 pixels wide; it holds the product, report
                // number and dates, the customer block and the test conditions.
                stmFile.WriteLine(@"<Table border=""0px"" cellspacing='0' cellpadding='0' width=1024>");

                string szProduct = LanguageData.Instance.GetTagFromName("PRODUCT", "Product");
                string sTechnicalState = LanguageData.Instance.GetTagFromName("TECHNICAL_STATE", "Technical State");
                string sReportNumber = LanguageData.Instance.GetTagFromName("REPORT_No", "Report No");
                string sCalibrationDate = LanguageData.Instance.GetTagFromName("CALIBRATION_DATE", "Calibration Date");
                string sExpiryDate = LanguageData.Instance.GetTagFromName("EXPIRY_DATE", "Expiry Date");


                stmFile.WriteLine(@"  <tr> ");

                // The product comes from the nested data, and the right-hand cells of this row are
                // blank padding.
                stmFile.Write(@"<th align=""left"" class=""TRowHeaderNoHighlight"" colspan=""4"">&nbsp;&nbsp;<b>{0}</b>&nbsp;</th><th align=""left"" colspan=""10"">&nbsp;<b><font size=""3"">{1}</font></b></th>", szProduct, FlashCalibrationData.Product);
                stmFile.WriteLine(@"<th align=""center"" colspan=""10"">&nbsp;&nbsp;</th>", "", "");

                // The report number cell shows the serial number passed in, and the calibration
                // date cell shows IssueDate rather than the nested object's calibration date.
                stmFile.Write(@"<th align=""left"" class=""TRowHeaderNoHighlight"" colspan=""4"">&nbsp;&nbsp;<b>{0}</b>&nbsp;</th><th align=""left"" colspan=""10"">&nbsp;<b><font size=""3"">{1}</font></b></th>", sReportNumber, szSerialNumber);
                stmFile.WriteLine(@"<th align=""center"" class=""TRowHeaderNoHighlight"" colspan=""10"">&nbsp;<b><font size=""3"">{0}</font></b></th><th align=""center"" colspan=""10"">&nbsp;<b><font size=""3"">{1}</font></b></th>", sCalibrationDate, IssueDate);

                // The technical state value is written as an empty string, so only its label
                // appears; the expiry date shown is the stored ExpiryDate text.
                stmFile.Write(@"<th align=""left"" class=""TRowHeaderNoHighlight"" colspan=""4"">&nbsp;&nbsp;<b>{0}</b>&nbsp;</th><th align=""left"" colspan=""10"">&nbsp;<b><font size=""3"">{1}</font></b></th>", sTechnicalState, "");
                stmFile.WriteLine(@"<th align=""center"" class=""TRowHeaderNoHighlight"" colspan=""10"">&nbsp;<b><font size=""3"">{0}</font></b></th><th align=""center"" colspan=""10"">&nbsp;<b><font size=""3"">{1}</font></b></th>", sExpiryDate, ExpiryDate);

                stmFile.WriteLine(@"  </tr> ");


                string szCustomer = LanguageData.Instance.GetTagFromName("CUSTOMER", "Customer");
                // The customer name goes on the first row next to its label, and the address on a
                // second row spanning most of the table's columns.
                stmFile.WriteLine(@"  <tr> <th align=""left"" class=""TRowHeaderNoHighlight"" colspan=""4"">&nbsp;&nbsp;<b>{0}</b>&nbsp;</th><th colspan=""13""> <b><font size=""3"">{1}</font><br></b></th><th colspan=""15""> <b><font size=""3""></font><br></b></th>  </tr>     <tr> <th></th><th colspan=""23""><b><font size=""3"">{2}</font><br></b></th><th></th>  </tr> ", szCustomer, Customer, CustomerAddress);
                stmFile.WriteLine(@"  <tr>   </tr> ");

                // The place shown is the nested object's full address; the labels fetched here
                // feed the conditions block that follows.
                string szPlace = FlashCalibrationData.FullAddress;
                string szConditionsTag = LanguageData.Instance.GetTagFromName("CONDITIONS", "Conditions");
                string szDateTag = LanguageData.Instance.GetTagFromName("DATE", "Date");
                string szPlaceTag = LanguageData.Instance.GetTagFromName("PLACE", "Place");

                string szTemperatureTag = LanguageData.Instance.GetTagFromName("TEMPERATURE", "Temperature");
                string sRelativeHumidityTag = LanguageData.Instance.GetTagFromName("RELATIVE_HUMIDITY", "Relative Humidity");
                string sProcessingFileTag = LanguageData.Instance.GetTagFromName("PROCESSING_FILE", "Processing File");
                string sITCCVersionTag = LanguageData.Instance.GetTagFromName("ITCC_VERSION", "ITCC Version");

                ///
                /// Write the place, date, temperature and humidity.
                ///
                stmFile.WriteLine(@"  <tr> ");
                // Conditions heading, then the date and place on one row. The date here is the
                // nested object's CalibrationDate in its original form, unlike the file name,
                // where '/' is replaced by '-'.
                stmFile.WriteLine(@"<th align=""left"" colspan=""4"" class=""TRowHeaderNoHighlight"">&nbsp;<b>{0}</b></th><th align=""left"" class=""TRowHeaderNoHighlight"" colspan=""4"" >&nbsp;<b>{1}</b></th><th align=""left"" colspan=""10"">&nbsp;<b><font size=""3"">{2}</font></b></th>", szConditionsTag, szDateTag, FlashCalibrationData.CalibrationDate);
                stmFile.WriteLine(@"<th align=""left"" class=""TRowHeaderNoHighlight"" colspan=""4"" >&nbsp;<b>{0}</b></th><th align=""left"" colspan=""10"">&nbsp;<b><font size=""3"">{1}</font></b></th>  </tr> ", szPlaceTag, szPlace);

                // Temperature and relative humidity share one row; the processing (sequence) file
                // and the ITCC version share the next.
                stmFile.Write(@"  <tr> <th align=""left"" colspan=""4"" class=""TRowHeaderNoHighlight"" >&nbsp;<b>{0}</b></th><th align=""left"" colspan=""10"">&nbsp;<b><font size=""3"">{1}</font></b></th>", szTemperatureTag, FlashCalibrationData.Temperature);
                stmFile.WriteLine(@"<th align=""left"" class=""TRowHeaderNoHighlight"" colspan=""4"" >&nbsp;<b>{0}</b></th><th align=""left"" colspan=""10"">&nbsp;<b><font size=""3"">{1}</font></b></th>  </tr> ", sRelativeHumidityTag, FlashCalibrationData.RelativeHumidity);

                stmFile.Write(@"  <tr> <th align=""left"" colspan=""4"" class=""TRowHeaderNoHighlight"" >&nbsp;<b>{0}</b></th><th align=""left"" colspan=""10"">&nbsp;<b><font size=""3"">{1}</font></b></th>", sProcessingFileTag, FlashCalibrationData.SequenceFile);
                stmFile.WriteLine(@"<th align=""left"" class=""TRowHeaderNoHighlight"" colspan=""4"" >&nbsp;<b>{0}</b></th><th align=""left"" colspan=""10"">&nbsp;<b><font size=""3"">{1}</font></b></th>  </tr> ", sITCCVersionTag, FlashCalibrationData.ITCCVersion);
                stmFile.WriteLine(@"</Table>");

                ///
                /// Write the technician and authorised by.
                ///
                string szAuthorisedBy = LanguageData.Instance.GetTagFromName("AUTHORISED_BY", "Authorised By");
                // Authorised By is only a heading with a trailing colon, and no name is written
                // under it; the table that follows shows the technician ID from the nested data.
                stmFile.WriteLine(@"<Table class=""CustomTable"">  <tr> <th align=""left"" class=""TRowHeaderNoHighlight"" colspan=""24"">&nbsp;{0}:</th>  </tr> </Table>", szAuthorisedBy);

                string szTechnician = LanguageData.Instance.GetTagFromName("TECHNICIAN", "Technician");
                stmFile.WriteLine(@"<Table border=""0px"" cellspacing='0' cellpadding='0' width=1024>  <tr><th class=""TRowHeaderNoHighlight"" align=""left"">&nbsp;<b>{0}</b>&nbsp;</th><th align=""left"" colspan=""10"">&nbsp;<b><font size=""3"">{1}&nbsp;</font></b></th> </tr> </Table>", szTechnician, FlashCalibrationData.TechnicianID);

                ///
                /// Write Equipment.
                ///
                string szEquipment      = LanguageData.Instance.GetTagFromName("EQUIPMENT", "Equipment");
                // Equipment heading table; it is closed only after the nested instrument table
                // below.
                stmFile.WriteLine(@"<Table class=""CustomTable"">  <tr> <th align=""left"" class=""TRowHeaderNoHighlight"" colspan=""24"">&nbsp;{0}:</th>  </tr> ", szEquipment);

                string szModel          = LanguageData.Instance.GetTagFromName("MODEL", "Model");
                string szDescription    = LanguageData.Instance.GetTagFromName("DESCRIPTION", "Description");
                string szCalDate        = LanguageData.Instance.GetTagFromName("CAL_DATE", "Cal Date");
                string szCalDue         = LanguageData.Instance.GetTagFromName("CAL_DUE", "Cal Due");

                stmFile.WriteLine(@"  <tr> ");
                // Instruments go into a table nested inside a single cell spanning 24 columns, and
                // its header reuses the Report No label for the serial column.
                stmFile.WriteLine(@"<td colspan=""24""><Table id=""MeterTable"" class=""ColGroupTable"">");
                stmFile.WriteLine(@"<thead><tr><th colspan=""2"" class=""TRowHeaderNoHighlight""><b>{0}</b></th><th colspan=""2"" class=""TRowHeaderNoHighlight"">&nbsp;&nbsp;<b>{1}</b>&nbsp;</th><th colspan=""2"" class=""TRowHeaderNoHighlight"">&nbsp;&nbsp;<b>{2}</b>&nbsp;</th><th colspan=""2"" class=""TRowHeaderNoHighlight"">&nbsp;&nbsp;<b>{3}</b>&nbsp;</th><th colspan=""2"" class=""TRowHeaderNoHighlight"">&nbsp;&nbsp;<b>{4}</b>&nbsp;</th></tr></thead>", szModel, szDescription, sReportNumber, szCalDate, szCalDue);


                ///
                /// Write Equipments data.
                ///
                for (int i = 0; i < FlashCalibrationData.InstrumentCount; i++)
                {
                    // One row per instrument, in the order held by the nested data: model,
                    // description, serial, calibration date and due date. With no instruments,
                    // only the header row is written.
                    stmFile.Write(@"<tr><th colspan=""2"">{0}</th> ", FlashCalibrationData.InstrumentAt(i).Model);
                    stmFile.Write(@"<th colspan=""2"">{0}</th>", FlashCalibrationData.InstrumentAt(i).Description);
                    stmFile.Write(@"<th colspan=""2"">{0}</th>", FlashCalibrationData.InstrumentAt(i).Serial);
                    stmFile.Write(@"<th colspan=""2"">{0}</th>", FlashCalibrationData.InstrumentAt(i).CalDate);
                    stmFile.WriteLine(@"<th colspan=""2"">{0}</th></tr>", FlashCalibrationData.InstrumentAt(i).CalDue);
                }
                stmFile.WriteLine(@"</Table>");

                ///
                /// Levels.
                /// 
                string szAcceptanceLevels   = LanguageData.Instance.GetTagFromName("ACCEPTANCE_LEVELS", "Acceptance Levels");
                // Acceptance levels heading, followed by a table whose header lists frequency,
                // value, calibrated value, uncertainty, high limit and low limit.
                stmFile.WriteLine(@"<Table class=""CustomTable"">  <tr> <th align=""left"" class=""TRowHeaderNoHighlight"" colspan=""24"">&nbsp;{0}:</th>  </tr> </Table>", szAcceptanceLevels);

                string szFrequency          = LanguageData.Instance.GetTagFromName("FREQUENCY", "Frequency");
                string szValue              = LanguageData.Instance.GetTagFromName("VALUE", "Value");
                string szCalibratedValue    = LanguageData.Instance.GetTagFromName("CALIBRATED_VALUE", "Calibrated Value");
                string szUncertainty        = LanguageData.Instance.GetTagFromName("UNCERTAINTY", "Uncertainty");
                string szHighLimit          = LanguageData.Instance.GetTagFromName("HIGH_LIMIT", "High Limit");
                string szLowLimit           = LanguageData.Instance.GetTagFromName("LOW_LIMIT", "Low Limit");

                stmFile.WriteLine(@"<Table class=""CustomTable"">");
                stmFile.WriteLine(@"<thead> <tr> ");
                stmFile.WriteLine(@"<th colspan=""2"" class=""TRowHeaderNoHighlight"">&nbsp;<b>{0}</b></th><th colspan=""2"" class=""TRowHeaderNoHighlight"">&nbsp;<b>{1}</b></th><th colspan=""2"" class=""TRowHeaderNoHighlight"">&nbsp;<b>{2}</b></th><th colspan=""2"" class=""TRowHeaderNoHighlight"">&nbsp;<b>{3}</b></th><th colspan=""2"" class=""TRowHeaderNoHighlight"">&nbsp;<b>{4}</b></th><th colspan=""2"" class=""TRowHeaderNoHighlight"">&nbsp;<b>{5}</b></th></tr></thead> ", szFrequency, szValue, szCalibratedValue, szUncertainty, szHighLimit, szLowLimit);

                ///
                /// Calibration.
                ///
                bool bValueOk = true;
                double dVal;
                for (int i = 0; i < FlashCalibrationData.FrequencyCount; i++)
                {
                    // One row per frequency. The Value string fills both the value and the
                    // calibrated value columns, and a seventh cell holding the PASSED label
                    // follows the six headed columns.
                    stmFile.Write(@"<tr><th colspan=""2"">{0}</th> ", FlashCalibrationData.FrequencyAt(i).Freq);
                    stmFile.Write(@"<th colspan=""2"">{0}</th>", FlashCalibrationData.FrequencyAt(i).Value);
                    stmFile.Write(@"<th colspan=""2"">{0}</th>", FlashCalibrationData.FrequencyAt(i).Value);
                    stmFile.Write(@"<th colspan=""2"">{0}</th>", FlashCalibrationData.FrequencyAt(i).Uncertainty);
                    stmFile.Write(@"<th colspan=""2"">{0}</th>", FlashCalibrationData.FrequencyAt(i).HighLimit);
                    stmFile.Write(@"<th colspan=""2"">{0}</th>", FlashCalibrationData.FrequencyAt(i).LowLimit);
                    stmFile.WriteLine(@"<th colspan=""2"">{0}</th></tr>", szPassTag);

                    // The && short-circuits, so once one Value fails to parse, the remaining
                    // values are not parsed; the flag stays true when there are no frequencies.
                    bValueOk = bValueOk && double.TryParse(FlashCalibrationData.FrequencyAt(i).Value, out dVal);
                }
                // An unparseable reading raises a single error message through SytemMessageData
                // after all rows are written, rather than one message per row.
                if (bValueOk == false)
                {
                    string szMessage = LanguageData.Instance.GetTagFromName("READING_ERROR", "Some readings are not a value! Please re-do calibraton.");
                    SytemMessageData.Instance.Text(szMessage, SytemMessageData.Message.Error);
                    bOk = false;
                }
                stmFile.WriteLine(@"  </tr> ");
                stmFile.WriteLine(@"<br>");

                ///
                /// Write sine
                ///
                string szCompliesWith = LanguageData.Instance.GetTagFromName("COMPLIES_ON_LOAD",
                    "NOTE: When measured at frequency set points using a True RMS responding multimeter" + Environment.NewLine +
                    "with a bandwidth of DC to 50kHz," + Environment.NewLine +
                    "the sine wave output of the Hospector has a signal to distortion plus noise ratio" + Environment.NewLine +
                    "of 17 dB.");

                stmFile.WriteLine(@"<Table border=""0px"" cellspacing='0' cellpadding='0' width=1024>");
                // A fixed note about the sine wave output, shown in red italics; the whole English
                // text is the second argument passed with the COMPLIES_ON_LOAD key.
                stmFile.WriteLine(@"  <tr> <td colspan='4'><font color='#FF0000' ><i>{0}</i></font>&nbsp; </td>  </tr> ", szCompliesWith);

                ///
                /// Write Authorised By On/Off Limits.
                ///
                string szOnOffLimits = LanguageData.Instance.GetTagFromName("ON_OFF_LIMITS", "On/Off Limits");
                string szLowPosition = LanguageData.Instance.GetTagFromName("LOW_POSITION", "Low Position");
                string szHighPosition = LanguageData.Instance.GetTagFromName("HIGH_POSITION", "HIGH_POSITION");
                string szOn = LanguageData.Instance.GetTagFromName("ON", "On");
                string szOff = LanguageData.Instance.GetTagFromName("OFF", "Off");
                // These limit values are literal strings written as they are, not taken from the
                // calibration data.
                string szLowValue = "0.000";
                string szHighValue = "10.000";

                stmFile.WriteLine(@"  <tr> <th colspan=""24"">&nbsp;</th>  </tr> ");
                stmFile.WriteLine(@"  <tr> <th align=""left"" class=""TRowHeaderNoHighlight"" colspan=""6"">&nbsp;<b>{0}</b></th>  </tr> ", szOnOffLimits);
                // Column header row with the fixed low and high values, followed by a row of
                // labels for the low and high positions and the on and off states.
                stmFile.WriteLine(@"  <tr> <th colspan=""6""></th><th align=""left"" class=""TRowHeaderNoHighlight"" colspan=""4"">{0}</th><th align=""left"" class=""TRowHeaderNoHighlight"" colspan=""4"">{1}</th><th colspan=""10""></th>  </tr> ", szLowValue, szHighValue);
                stmFile.WriteLine(@"  <tr> <th align=""left"" class=""TRowHeaderNoHighlight"" colspan=""6"">&nbsp;<b>{0}</b></th><th align=""left"" class=""TRowHeaderNoHighlight"" colspan=""4"">{1}</th><th align=""left"" class=""TRowHeaderNoHighlight"" colspan=""4"">{2}</th><th align=""left"" class=""TRowHeaderNoHighlight"" colspan=""4"">{3}</th><th colspan=""6""></th>  </tr> ", szLowPosition, szHighPosition, szOn, szOff);
                stmFile.WriteLine(@"</Table>");
                stmFile.WriteLine(@"</Table>");
                stmFile.WriteLine(@"<br>");

                stmFile.WriteLine(@"<Table border=""0px"" cellspacing='0' cellpadding='0' width=1024>");
                stmFile.WriteLine(@"  <tr>   </tr> ");
                stmFile.WriteLine(@"  <tr> <td colspan='4'>&nbsp;</td>  </tr> ");
                stmFile.WriteLine(@"  <tr> ");

                // Closing heading, using the VEHICLE key with "Calibration" as its English text.
                string sztVehicle = LanguageData.Instance.GetTagFromName("VEHICLE", "Calibration");
                stmFile.WriteLine(@"  <th align=""left"" class=""TRowHeaderNoHighlight"">&nbsp;<h4><b>{0}</b></h4></th>", sztVehicle);
                stmFile.WriteLine(@"  </tr> ");
                stmFile.WriteLine(@" </Table>");
                stmFile.WriteLine(@"<br>");

                stmFile.WriteLine("</body>");
                stmFile.WriteLine("</html>");

                stmFile.Flush();
                // Close flushes and releases the file, so it can be opened by a browser or
                // overwritten by the next call.
                stmFile.Close();
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, as in the other public methods of this
                // class.
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("Error writing html file.", ex);
            }
        }

        /// <summary>
        /// Plain accessors over the fields; setting them writes nothing to disk, since only
        /// WriteXML and SaveHtml produce files.
        /// </summary>
        public string Customer { get { return m_sCustomer; } set { m_sCustomer = value; } }
        public string CustomerAddress { get { return m_sCustomerAddress; } set { m_sCustomerAddress = value; } }
        public string IssueDate { get { return m_sIssueDate; } set { m_sIssueDate = value; } }
        public string ExpiryDate { get { return m_sExpiryDate; } set { m_sExpiryDate = value; } }
        /// <summary>
        /// The setter swaps the nested object, and Clear, ReadXML and the report all use whichever
        /// object was assigned last.
        /// </summary>
        public FlashCalibrationData.FlashCalibrationData FlashCalibrationData { get { return m_oFlashCalibrationData; } set { m_oFlashCalibrationData = value; } }
    }
}
