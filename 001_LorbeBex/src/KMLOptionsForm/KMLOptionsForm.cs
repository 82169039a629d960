/*
 * Fills the KML options dialog from stored settings when the form loads, as a partial class whose
 * controls come from elsewhere in the class. The handler first localizes the controls. It then
 * asks the CatRegistry singleton for each option through getters that write into a ref string,
 * converts that string with Convert, and pushes the result into checkboxes, radio buttons, colour
 * dialogs, track bars, numeric boxes and combo boxes. The icon, special-field and precision combo
 * boxes are filled before a stored value is matched against their items. Everything runs inside
 * one try block, so the first failing read or conversion stops the rest and is logged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LorbeBex;
using LorbeBex.CatRegistry;
using LorbeBex.ExceptionLog;
using LorbeBex.LanguageData;

namespace LorbeBex.KMLOptionsForm
{
	public partial class KMLOptionsForm : System.Windows.Forms.Form
	{
	    /// <summary>
	    /// Sets all boxes with registry values
	    /// </summary>
		private void KMLOptionsForm_Load(
		    object sender, 
		    System.EventArgs e) 
		{
		    // Any exception from a getter, a Convert call or a control setter skips every later
		    // step: controls already set keep their stored values, and the remaining ones keep
		    // their designer defaults.
		    try
		    {
		      	// Fire the language setting method
		    	LocalizeControls(this, new System.EventArgs());
		    	
	       	    // A bool is fetched from the user registry 
	       	    string tempBoolString = string.Empty;
	       	    
	            // Set the text display options 
		    	string tempColourRed = string.Empty;
				string tempColourGreen = string.Empty;
				string tempColourBlue = string.Empty;
				// Holds the tag format first and is reused later for the label format, because
				// each getter overwrites it through its ref parameter.
				string tempXMLTag = string.Empty;
				
		    	// These three ints are shared by every colour group below and are reassigned just
		    	// before each Color.FromArgb call.
		    	int tempRed = 0;
		    	int tempGreen = 0;
		    	int tempBlue = 0;

	       	    // Check the registry for a value for each item
				bool tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlDataDOPStatus(
				    ref tempBoolString);
	       	    // Convert.ToBoolean accepts "True" or "False" in any case, with surrounding
	       	    // whitespace; null gives false; any other text, including an empty string, throws
	       	    // FormatException and jumps to the catch block.
	       	    chkDOP.Checked = Convert.ToBoolean(tempBoolString);
	       	    
				// The same tempBoolString is reused for every flag, so each checkbox must be set
				// straight after its own getter, before the next getter overwrites the string.
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlDataBatteryStatus(
				    ref tempBoolString);
	       	    chkBattery.Checked = Convert.ToBoolean(tempBoolString);
	       	    
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlDataBladeAngle(
				    ref tempBoolString);
	       	    chkBladeAngle.Checked = Convert.ToBoolean(tempBoolString);	  	
	       	       
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlDataPaddleAngle(
				    ref tempBoolString);
	       	    chkPaddleAngle.Checked = Convert.ToBoolean(tempBoolString);
	         	      
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlDataTiltWarning(
				    ref tempBoolString);
	       	    chkTiltWarning.Checked = Convert.ToBoolean(tempBoolString);
	         	      
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlDataOverloadWarning(
				    ref tempBoolString);
	       	    chkOverloadWarning.Checked = Convert.ToBoolean(tempBoolString);
	         	 
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlDataUserWarning(
				    ref tempBoolString);
	       	    chkUserWarning.Checked = Convert.ToBoolean(tempBoolString);
	         	 
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlDataStrikeAlertWarning(
				    ref tempBoolString);
	       	    chkStrikeAlert.Checked = Convert.ToBoolean(tempBoolString);
	          	 
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlDataPowerAudioIndicator(
				    ref tempBoolString);
	       	    chkShowPowerAudio.Checked = Convert.ToBoolean(tempBoolString);
	         	 
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlDataRadioAudioIndicator(
				    ref tempBoolString);
	       	    chkShowRadioAudio.Checked = Convert.ToBoolean(tempBoolString);
	          
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlDataGenny33AudioIndicator(
				    ref tempBoolString);
	       	    chkShowGenny33Audio.Checked = Convert.ToBoolean(tempBoolString);
	          
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlDataGennyHFAudioIndicator(
				    ref tempBoolString);
	       	    chkShowGennyHFAudio.Checked = Convert.ToBoolean(tempBoolString);
	          
	            // Get the line sonde option
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlDataLineSonde(
				    ref tempBoolString);
	       	    chkShowLineSonde.Checked = Convert.ToBoolean(tempBoolString);
	          
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlDataOperatingMode(
				    ref tempBoolString);
	       	    chkShowMode.Checked = Convert.ToBoolean(tempBoolString);
	         	      
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlDataSensitivityControl(
				    ref tempBoolString);
	       	    chkShowGain.Checked = Convert.ToBoolean(tempBoolString);
	         	 
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlDataPowerSignal(
				    ref tempBoolString);
	       	    chkShowPowerSignal.Checked = Convert.ToBoolean(tempBoolString);
	          
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlDataRadioSignal(
				    ref tempBoolString);
	       	    chkShowRadioSignal.Checked = Convert.ToBoolean(tempBoolString);
	          
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlDataGenny33Signal(
				    ref tempBoolString);
	       	    chkShowGenny33Signal.Checked = Convert.ToBoolean(tempBoolString);
	          
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlDataGennyHFSignal(
				    ref tempBoolString);
	       	    chkShowGennyHFSignal.Checked = Convert.ToBoolean(tempBoolString);
	         	 
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlDataSignalStrength(
				    ref tempBoolString);
	       	    chkSignalStrength.Checked = Convert.ToBoolean(tempBoolString);
	         	 
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlDataDepth(
				    ref tempBoolString);
	       	    chkDepth.Checked = Convert.ToBoolean(tempBoolString);
	          	 
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlDataRTCUpdated(
				    ref tempBoolString);
	       	    chkRTCSyncAlert.Checked = Convert.ToBoolean(tempBoolString);

				// Check the registry for the tag option
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlTagFormat(
				    ref tempXMLTag);
				// string.Compare here is culture-sensitive and case-sensitive. Only a result of 0
				// selects XML balloon tags; any other stored value, including an empty one, falls
				// through to description tags.
				if (string.Compare(
				    tempXMLTag, 
				    CatRegistry.CatRegistry.KML_TAG_XML) == 0)   
				{
					rbBalloonXMLTags.Checked = true;
				}
				else
				{
					rbBalloonDescTags.Checked = true;
				}
				
				// Get the header text colour from the registry
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlTagHeaderColourRed(
				    ref tempColourRed);	
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlTagHeaderColourGreen(
				    ref tempColourGreen);
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlTagHeaderColourBlue(
				    ref tempColourBlue);	
				// Each colour component is stored as text; Convert.ToInt32 throws FormatException
				// for non-numeric text and OverflowException for values beyond Int32, and returns
				// 0 for null.
				tempRed = Convert.ToInt32(tempColourRed);
				tempGreen = Convert.ToInt32(tempColourGreen);
				tempBlue = Convert.ToInt32(tempColourBlue);
				// FromArgb with three arguments gives an opaque colour (alpha 255) and throws
				// ArgumentException if any component is outside 0 to 255; for example, stored
				// "255", "128", "0" gives R=255, G=128, B=0.
				this.cdTextColour.Color = 
					System.Drawing.Color.FromArgb(
				    tempRed, 
				    tempGreen, 
				    tempBlue);
				// The button text and the label background both mirror the colour now held by the
				// dialog, so the user sees the stored choice before opening the picker.
				this.btnTextColour.ForeColor = this.cdTextColour.Color;
				this.lblTextColour.BackColor = this.cdTextColour.Color;

				// Get the locate text colour from the registry
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlTagLocateDataColourRed(
				    ref tempColourRed);	
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlTagLocateDataColourGreen(
				    ref tempColourGreen);
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlTagLocateDataColourBlue(
				    ref tempColourBlue);	
				// Same read-convert-apply steps as the header colour, reusing the same string and
				// int variables for the locate data colour.
				tempRed = Convert.ToInt32(tempColourRed);
				tempGreen = Convert.ToInt32(tempColourGreen);
				tempBlue = Convert.ToInt32(tempColourBlue);
				this.cdLocateDataColour.Color = 
					System.Drawing.Color.FromArgb(
				    tempRed, 
				    tempGreen, 
				    tempBlue);
				this.btnLocateDataColour.ForeColor = this.cdLocateDataColour.Color;
				this.lblLocateDataColour.BackColor = this.cdLocateDataColour.Color;

				// Determine the icon dir
				string	tempFileDir = string.Empty;
				// The data folder is read into its own string, and the icon directory is built
				// from it.
				bool	tempBoolResult = CatRegistry.CatRegistry.Instance.GetDataFolder(
				    ref tempFileDir);		
				// Plain string concatenation with no separator added, so the folder value or the
				// constant must supply any path separator between them.
				string TempIconDir = tempFileDir + CatRegistry.CatRegistry.KML_ICON_DIR;

	            // Parse it's contents into the object's combo box.
	        	ReadIconXML(TempIconDir);		
	        		
				// ReadIconXML must run before this point, so the icon combo box already holds the
				// items that the stored name is matched against.
				string tempIconName = string.Empty;
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlIconName(
				    ref tempIconName);
				// The combo box items are ComboBoxItem objects, so IndexOf with a string finds an
				// item only if it counts as equal to that string; a result of -1 clears the
				// selection, and the loop below then matches on Text instead.
				this.cbIconName.SelectedIndex = 
					this.cbIconName.Items.IndexOf(tempIconName);
				
				foreach (ComboBoxItem TempItem in this.cbIconName.Items)
				{
					// Selects the first item whose Text equals the stored name; break keeps that
					// first match when names repeat. With no match, the selection stays as IndexOf
					// left it.
					if (TempItem.Text == tempIconName)
					{
						this.cbIconName.SelectedItem = TempItem;
						break;
					}				
				}

				// Get the icon size option
				string tempIconScale = string.Empty;	
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlIconScale(
				    ref tempIconScale);
			    // TrackBar.Value throws ArgumentOutOfRangeException if the stored number is
			    // outside the bar's Minimum to Maximum range.
			    this.tbIconSize.Value = 
			   		Convert.ToInt32(tempIconScale);
			    // The track bar stores tenths: a value of 12 shows as "  1.2", with two leading
			    // spaces. The float is formatted with the current culture, so the decimal
			    // separator may be a comma.
			    this.lblIconScaleValue.Text = 
			    	string.Format(
					   "  {0}", 
			    	this.tbIconSize.Value/10.0f);
			                       
				// Get the icon normal colour from the registry
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlIconColourNormalRed(
				    ref tempColourRed);	
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlIconColourNormalGreen(
				    ref tempColourGreen);
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlIconColourNormalBlue(
				    ref tempColourBlue);	
				tempRed = Convert.ToInt32(tempColourRed);
				tempGreen = Convert.ToInt32(tempColourGreen);
				tempBlue = Convert.ToInt32(tempColourBlue);
				this.cdIconNormalColour.Color = 
					System.Drawing.Color.FromArgb(
					    tempRed, 
					    tempGreen, 
					    tempBlue);
				this.btnIconNormalColour.ForeColor = this.cdIconNormalColour.Color;
				this.lblIconNormalColour.BackColor = this.cdIconNormalColour.Color;

				// Get the icon highlight colour from the registry
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlIconColourHighlightRed(
				    ref tempColourRed);	
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlIconColourHighlightGreen(
				    ref tempColourGreen);
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlIconColourHighlightBlue(
				    ref tempColourBlue);	
				tempRed = Convert.ToInt32(tempColourRed);
				tempGreen = Convert.ToInt32(tempColourGreen);
				tempBlue = Convert.ToInt32(tempColourBlue);
				this.cdIconHighlightColour.Color = 
					System.Drawing.Color.FromArgb(
					    tempRed, 
					    tempGreen, 
					    tempBlue);
				this.btnIconHighlightColour.ForeColor = this.cdIconHighlightColour.Color;
				this.lblIconHighlightColour.BackColor = this.cdIconHighlightColour.Color;

				// Bring back the special field drop down
				string tempFileType = string.Empty;
				// tempFileType receives the stored tag of the chosen special field, which is
				// matched against item Tags further down.
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlSpecialField(
				    ref tempFileType);				
				string tempOption1 = LanguageData.LanguageData.Instance.GetTagFromName(
				    LanguageData.LanguageData.KML_OPT_FORM_LANGUAGE_FILENAME, 
				    LanguageData.LanguageData.LABEL_KML_SPECIAL_Z_FILE);	
				string tempOption2 = LanguageData.LanguageData.Instance.GetTagFromName(
				    LanguageData.LanguageData.KML_OPT_FORM_LANGUAGE_FILENAME, 
				    LanguageData.LanguageData.LABEL_KML_SPECIAL_NO_VALUE);
				string tempOption3 = LanguageData.LanguageData.Instance.GetTagFromName(
				    LanguageData.LanguageData.KML_OPT_FORM_LANGUAGE_FILENAME, 
				    LanguageData.LanguageData.LABEL_KML_SPECIAL_U_FILE);	
				// Each item pairs localized display text with a registry constant as its Tag, so
				// matching works the same whatever language the labels are in.
				ComboBoxItem TempComboOption1 = new ComboBoxItem(
				    tempOption1, 
				    CatRegistry.CatRegistry.KML_FILE_Z);				
				ComboBoxItem TempComboOption2 = new ComboBoxItem(
				    tempOption2, 
				    CatRegistry.CatRegistry.KML_NO_VALUE);				
				ComboBoxItem TempComboOption3 = new ComboBoxItem(
				    tempOption3, 
				    CatRegistry.CatRegistry.KML_FILE_U);				
				object TempValue;
				object TempValue2;
				object TempValue3;
				// The three options are appended in a fixed order (Z file, no value, U file) every
				// time this handler runs; Items.Add returns the new item's index.
				TempValue = this.cbSpecialDataFields.Items.Add(TempComboOption1);
				TempValue2 = this.cbSpecialDataFields.Items.Add(TempComboOption2);
				TempValue3 = this.cbSpecialDataFields.Items.Add(TempComboOption3);

				foreach (ComboBoxItem TempItem in this.cbSpecialDataFields.Items)
				{
					// Selects the first item whose Tag equals the stored value; if none matches,
					// the combo box is left with no selection.
					if (TempItem.Tag == tempFileType)
					{
						this.cbSpecialDataFields.SelectedItem = TempItem;
						break;
					}
				}

				// Select the saved special name
				string tempSpecialName = string.Empty;
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlSpecialName(
				    ref tempSpecialName);				
				// Same two-step lookup as the icon name: IndexOf first, then a match on each
				// item's Text, with the first matching item winning.
				this.cbSpecialName.SelectedIndex = 
					this.cbSpecialName.Items.IndexOf(tempSpecialName);				
				foreach (ComboBoxItem TempItem in this.cbSpecialName.Items)
				{
					if (TempItem.Text == tempSpecialName)
					{
						this.cbSpecialName.SelectedItem = TempItem;
						break;
					}				
				}

				// Get the special fields scale option
				string tempSpecialScale = string.Empty;
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlSpecialScale(
				    ref tempSpecialScale);
			    // Same tenths convention as the icon scale: for example, 5 is shown as "  0.5".
			    // Out-of-range values throw from TrackBar.Value.
			    this.tbSpecialScale.Value = 
			   		Convert.ToInt32(tempSpecialScale);
			    this.lblSpecialScaleValue.Text = 
			    	string.Format(
					    "  {0}", 
			    		this.tbSpecialScale.Value/10.0f);

				// Get the special normal colour from the registry
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlSpecialColourNormalRed(
				    ref tempColourRed);	
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlSpecialColourNormalGreen(
				    ref tempColourGreen);
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlSpecialColourNormalBlue(
				    ref tempColourBlue);	
				tempRed = Convert.ToInt32(tempColourRed);
				tempGreen = Convert.ToInt32(tempColourGreen);
				tempBlue = Convert.ToInt32(tempColourBlue);
				this.cdSpecialNormalColour.Color = 
					System.Drawing.Color.FromArgb(
					    tempRed, 
					    tempGreen, 
					    tempBlue);
				this.btnSpecialNormalColour.ForeColor = this.cdSpecialNormalColour.Color;
				this.lblSpecialNormalColour.BackColor = this.cdSpecialNormalColour.Color;

				// Get the special highlight colour from the registry
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlSpecialColourHighlightRed(
				    ref tempColourRed);	
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlSpecialColourHighlightGreen(
				    ref tempColourGreen);
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlSpecialColourHighlightBlue(
				    ref tempColourBlue);	
				tempRed = Convert.ToInt32(tempColourRed);
				tempGreen = Convert.ToInt32(tempColourGreen);
				tempBlue = Convert.ToInt32(tempColourBlue);
				this.cdSpecialHighlightColour.Color = 
					System.Drawing.Color.FromArgb(
					    tempRed, 
					    tempGreen, 
					    tempBlue);
				this.btnSpecialHighlightColour.ForeColor = this.cdSpecialHighlightColour.Color;
				this.lblSpecialHighlightColour.BackColor = this.cdSpecialHighlightColour.Color;

				// Get the label style option
	            tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlLabelFormat(
	                ref tempXMLTag);
	            // Only an exact match with the match-number constant selects match numbering; any
	            // other stored value selects sample numbering.
	            if (string.Compare(
	                tempXMLTag, 
	                CatRegistry.CatRegistry.KML_LABEL_MATCH_NUMBER) == 0)
	            {
	                rbLabelMatchNumber.Checked = true;
	            }
	            else
	            {
	                rbLabelSampleNumber.Checked = true;
	            }

				// Get the opacity option
				string tempOpacity = string.Empty;
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlLabelColourOpacity(
				    ref tempOpacity);
			    // Opacity is applied as the raw integer with no accompanying label, and must lie
			    // within the track bar's range or the setter throws.
			    this.tbLabelOpacity.Value = 
			   		Convert.ToInt32(tempOpacity);
			    
				// Get the label scale option
				string tempLabelScale = string.Empty;	
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlLabelScale(
				    ref tempLabelScale);
			    this.tbLabelScale.Value = 
			   		Convert.ToInt32(tempLabelScale);
			    this.lblLabelScaleValue.Text = 
			    	string.Format(
				    "  {0}", 
			    	this.tbLabelScale.Value/10.0f);
			                       
				// Get the label normal colour from the registry
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlLabelColourNormalRed(
				    ref tempColourRed);	
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlLabelColourNormalGreen(
				    ref tempColourGreen);
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlLabelColourNormalBlue(
				    ref tempColourBlue);	
				tempRed = Convert.ToInt32(tempColourRed);
				tempGreen = Convert.ToInt32(tempColourGreen);
				tempBlue = Convert.ToInt32(tempColourBlue);

				this.cdLabelNormalColour.Color = 
					System.Drawing.Color.FromArgb(
					    tempRed, 
					    tempGreen, 
					    tempBlue);
				this.btnLabelNormalColour.ForeColor = this.cdLabelNormalColour.Color;
				this.lblLabelNormalColour.BackColor = this.cdLabelNormalColour.Color;

				// Get the label highlight colour from the registry
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlLabelColourHighlightRed(
				    ref tempColourRed);	
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlLabelColourHighlightGreen(
				    ref tempColourGreen);
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlLabelColourHighlightBlue(
				    ref tempColourBlue);	
				tempRed = Convert.ToInt32(tempColourRed);
				tempGreen = Convert.ToInt32(tempColourGreen);
				tempBlue = Convert.ToInt32(tempColourBlue);
				this.cdLabelHighlightColour.Color = 
					System.Drawing.Color.FromArgb(
					    tempRed, 
					    tempGreen, 
					    tempBlue);
				this.btnLabelHighlightColour.ForeColor = this.cdLabelHighlightColour.Color;
				this.lblLabelHighlightColour.BackColor = this.cdLabelHighlightColour.Color;

				// Display route line
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlDisplayLine(
				    ref tempBoolString);
	       	    // The checkbox is set first because the two group-box Enabled settings just after
	       	    // it read its state. This mirrors the route option only as it stands at load.
	       	    chkDisplayRoute.Checked = Convert.ToBoolean(tempBoolString);
	       	    
	       	    // Allow for the enabled status of the boxes
	       	    gbLineStyle.Enabled = this.chkDisplayRoute.Checked;
	       	    gbLineColour.Enabled = this.chkDisplayRoute.Checked;

				// Get the line width from the registry
				string tempLineWidth = string.Empty;				
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlLineWidth(
				    ref tempLineWidth);
			    this.tbLineWidth.Value = 
			   		Convert.ToInt32(tempLineWidth);			    
	        	// Line width is shown as the plain integer, without the tenths scaling used for
	        	// the other track bars: a value of 3 shows as "3".
	        	this.lblLineWidthValue.Text = this.tbLineWidth.Value.ToString();
	        	
				// Get the line normal colour from the registry
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlLineColourRed(
				    ref tempColourRed);	
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlLineColourGreen(
				    ref tempColourGreen);
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlLineColourBlue(
				    ref tempColourBlue);	
				tempRed = Convert.ToInt32(tempColourRed);
				tempGreen = Convert.ToInt32(tempColourGreen);
				tempBlue = Convert.ToInt32(tempColourBlue);
				this.cdLineColour.Color = 
					System.Drawing.Color.FromArgb(tempRed, tempGreen, tempBlue);
				this.btnLineColour.ForeColor = this.cdLineColour.Color;
				this.lblLineColour.BackColor = this.cdLineColour.Color;

		       	// Set the filter log option
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlFilterDataLogs(
				    ref tempBoolString);
		       	this.chkFilterLog.Checked = Convert.ToBoolean(tempBoolString);

		       	// Set the filter's precision drop box
				string tempPrecision = string.Empty;
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlFilterPrecision(
				    ref tempPrecision);				
				// Parallel to tempPrecisionValues: label i describes value i. Both arrays hold six
				// entries and must stay the same length and order.
				string[] tempPrecisionLabels = new string[]
				{
				    LanguageData.LanguageData.LABEL_KML_PRECISION_1,
				    LanguageData.LanguageData.LABEL_KML_PRECISION_2,
				    LanguageData.LanguageData.LABEL_KML_PRECISION_5,
				    LanguageData.LanguageData.LABEL_KML_PRECISION_10,
				    LanguageData.LanguageData.LABEL_KML_PRECISION_20,
				    LanguageData.LanguageData.LABEL_KML_PRECISION_1000
				};
				// Each value becomes an item Tag as its decimal string (5 becomes "5"), which is
				// the form the stored precision must take to be selected.
				int[] tempPrecisionValues = new int[] { 1, 2, 5, 10, 20, 1000 };
				for (int Index=0; Index<tempPrecisionValues.Length; Index++)
				{
					// tempOption1 and tempOption2 are reused here; the special-field items built
					// from their earlier values were already added above.
					tempOption1 = LanguageData.LanguageData.Instance.GetTagFromName(
					    LanguageData.LanguageData.KML_OPT_FORM_LANGUAGE_FILENAME, 
					    tempPrecisionLabels[Index]);	
					tempOption2 = tempPrecisionValues[Index].ToString();
					object objectValue = this.cbFilterPrecision.Items.Add(
					    new ComboBoxItem(tempOption1, tempOption2));			
				}
				foreach (ComboBoxItem TempItem in this.cbFilterPrecision.Items)
				{
					// Requires an exact string match with the Tag, so a stored value written as
					// "05" or " 5" would leave the precision box unselected.
					if (TempItem.Tag == tempPrecision)
					{
						this.cbFilterPrecision.SelectedItem = TempItem;
						break;
					}				
				}
				
				// Set the filter's satellite number
				string tempSatellites = string.Empty;
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlFilterSatellites(
				    ref tempSatellites);
				// The int converts implicitly to the decimal that NumericUpDown.Value takes; a
				// number outside the control's Minimum to Maximum throws
				// ArgumentOutOfRangeException.
				this.nudSatellites.Value = Convert.ToInt32(tempSatellites);
				// The text box shows the stored string exactly as read, not the number produced by
				// the conversion above.
				this.tbSatelliteNumber.Text = tempSatellites;

		       	// Set the filter's sample number
				string tempSample = string.Empty;
				tempGetResult = CatRegistry.CatRegistry.Instance.GetKmlFilterSample(
				    ref tempSample);
				this.nudSample.Value = Convert.ToInt32(tempSample);
				this.tbSampleNumber.Text = tempSample;
			}
			catch (Exception ex)
			{
			    // Logged under the load-specific identifier and not rethrown, so the form still
			    // opens, showing whatever was set before the failure.
			    ExceptionLog.ExceptionLog.Instance.Write(
			        LanguageData.LanguageData.CATEXCEPTIONLOG_KML_OPTIONS_LOAD, ex);
			}
		} // End of KMLOptionsForm_Load()	
	}
}
