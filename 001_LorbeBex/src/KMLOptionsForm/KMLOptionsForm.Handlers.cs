/*
 * Event handlers for an options dialog that edits KML settings and stores them as strings in the
 * CatRegistry singleton. ReadIconXML fills the icon and special-icon combo boxes from an XML list
 * of name and path pairs. Choosing from those combos, or from the special-field combo, writes to
 * the registry at once and, for the icon combos, loads a preview image. Colour buttons keep the
 * chosen colour as a label's BackColor, and numeric controls echo their values into labels;
 * btnOK_Click later reads all of these, writes every remaining setting and closes. Every handler
 * catches any exception and passes it to ExceptionLog with a source tag.
 */
using System;
using System.Data;
using System.Drawing;
using LorbeBex.CatRegistry;
using LorbeBex.ExceptionLog;
using System.Windows.Forms;

using System.Xml.XPath;

using System.IO;
using LorbeBex;

namespace LorbeBex.KMLOptionsForm
{
    public partial class KMLOptionsForm : Form
    {
        /// <summary>
        /// Rebuilds both icon combo boxes from the XML file at szFile. For each
        /// /Files/FileGroup/File/Name node it runs a second query that finds the Path of the File
        /// whose Name equals that text. It then adds one ComboBoxItem with the name as Text and the
        /// path as Tag. With duplicate names, SelectSingleNode returns the first match in document
        /// order, so every duplicate gets the first file's path.
        /// </summary>
        public void ReadIconXML(string szFile)
        {
            try
            {
                // Both lists are cleared first so a repeat call replaces rather than appends; if
                // the file cannot be opened or parsed, the combos stay empty and the error is
                // logged.
                comboBoxIconName.Items.Clear();
                comboBoxSpecialName.Items.Clear();

                FileStream fs = new FileStream(szFile, FileMode.Open, FileAccess.Read);

                XPathDocument xDoc = new XPathDocument(fs);
                XPathNavigator xNav = xDoc.CreateNavigator();

                XPathExpression xExpr;
                xExpr = xNav.Compile("/Files/FileGroup/File/Name");
                XPathNodeIterator xIter = xNav.Select(xExpr);
                while (xIter.MoveNext())
                {
                    // The clone keeps a copy of the current node that stays put while the iterator
                    // moves on.
                    XPathNavigator xNode = xIter.Current.Clone();
                    string szName = xNode.Value;
                    // The name is placed between single quotes in the expression, so a name
                    // containing a single quote makes the query invalid; the exception ends the
                    // loop, items added so far stay, and the error is logged.
                    string szPath = string.Format("/Files/FileGroup/File[Name='{0}']/Path", szName);
                    // If the matching File has no Path, SelectSingleNode gives null and reading
                    // Value throws, which likewise ends the loop.
                    string szTag = xNav.SelectSingleNode(szPath).Value;
                    // The same item instance goes into both combo boxes, so both lists offer the
                    // same entries in the same order.
                    ComboBoxItem item = new ComboBoxItem(szName, szTag);
                    this.comboBoxIconName.Items.Add(item);
                    this.comboBoxSpecialName.Items.Add(item);
                }
            }
            catch (System.Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("KMLOptionsForm - ReadIconXML", ex);
            }
        }

        /// <summary>
        /// Writes the chosen icon's name and path to the registry as soon as the selection changes,
        /// not when OK is pressed, then shows the image at that path. When the selection becomes
        /// empty, the cast gives null and reading Text throws, so the exception is logged and
        /// nothing is written.
        /// </summary>
        private void comboBoxIconName_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ComboBoxItem currentItem = (ComboBoxItem)(comboBoxIconName.SelectedItem);

                bool bUpdate = CatRegistry.CatRegistry.Instance.SetKmlIconName(currentItem.Text);
                bUpdate = CatRegistry.CatRegistry.Instance.SetKmlIconPath(currentItem.Tag);

                // Tag serves both as the stored path and as the location PictureBox.Load reads; if
                // the image cannot be loaded, this throws after both registry writes have already
                // happened.
                pictureBoxIconPreview.Load(currentItem.Tag);
            }
            catch (System.Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("KMLOptionsForm - comboBoxIconName_SelectedIndexChanged", ex);
            }
        }

/// <summary>
/// Shows the control's value divided by ten with one decimal place, e.g. a value of 15 displays as
/// 1.5; btnOK_Click stores the undivided 15.
/// </summary>
private void comboBoxLabelSize_SelectedIndexChanged(object sender, EventArgs e)
{
   try
   {
      labelLabelSize.Text = string.Format("{0:f1}", numLabelSize.Value / 10.0f);
   }
   catch (System.Exception ex)
   {
      ExceptionLog.ExceptionLog.Instance.Write("KMLOptionsForm - comboBoxLabelSize_SelectedIndexChanged", ex);
   }
}

/// <summary>
/// Applies the colour dialog's Color to the button text and to labelIconNormal without checking the
/// dialog result. When the user cancels, Color keeps its previous value, so the controls get the
/// colour they already had. labelIconNormal's BackColor is what btnOK_Click later splits into red,
/// green and blue.
/// </summary>
private void btnIconNormalColour_Click(object sender, EventArgs e)
{
   try
   {
      DialogResult result = colorDialogIconNormal.ShowDialog();
      this.btnIconNormalColour.ForeColor = colorDialogIconNormal.Color;
      this.labelIconNormal.BackColor = colorDialogIconNormal.Color;
   }
   catch (System.Exception ex)
   {
      ExceptionLog.ExceptionLog.Instance.Write("KMLOptionsForm - btnIconNormalColour_Click", ex);
   }
}

/// <summary>
/// Same pattern as the normal icon colour: labelIconHighlight's BackColor holds the chosen colour
/// until OK saves its components.
/// </summary>
private void btnIconHighstlightColour_Click(object sender, EventArgs e)
{
   try
   {
      DialogResult result = colorDialogIconHighlight.ShowDialog();
      this.btnIconHighstlightColour.ForeColor = colorDialogIconHighlight.Color;
      this.labelIconHighlight.BackColor = colorDialogIconHighlight.Color;
   }
   catch (System.Exception ex)
   {
      ExceptionLog.ExceptionLog.Instance.Write("KMLOptionsForm - btnIconHighstlightColour_Click", ex);
   }
}

/// <summary>
/// Mirror of the icon-name handler for the special icon: name and path are written to the registry
/// immediately and the preview loads from the path, so Cancel does not revert this choice.
/// </summary>
private void comboBoxSpecialName_SelectedIndexChanged(object sender, EventArgs e)
{
   try
   {
      ComboBoxItem currentItem = (ComboBoxItem)(comboBoxSpecialName.SelectedItem);

      bool bUpdate = CatRegistry.CatRegistry.Instance.SetKmlSpecialName(currentItem.Text);
      bUpdate = CatRegistry.CatRegistry.Instance.SetKmlSpecialPath(currentItem.Tag);

      pictureBoxSpecialPreview.Load(currentItem.Tag);
   }
   catch (System.Exception ex)
   {
      ExceptionLog.ExceptionLog.Instance.Write("KMLOptionsForm - comboBoxSpecialName_SelectedIndexChanged", ex);
   }
}

/// <summary>
/// Same scaling as the label-size handler, e.g. a value of 8 displays as 0.8 while OK stores 8.
/// </summary>
private void comboBoxSpecialLabelSize_SelectedIndexChanged(object sender, EventArgs e)
{
   try
   {
      labelSpecialLabelSize.Text = string.Format("{0:f1}", numSpecialLabelSize.Value / 10.0f);
   }
   catch (System.Exception ex)
   {
      ExceptionLog.ExceptionLog.Instance.Write("KMLOptionsForm - comboBoxSpecialLabelSize_SelectedIndexChanged", ex);
   }
}

/// <summary>
/// Keeps the chosen colour in labelSpecialNormal for btnOK_Click; since the dialog result is not
/// checked, a cancelled dialog reapplies the last colour.
/// </summary>
private void btnSpecialNormalColour_Click(object sender, EventArgs e)
{
   try
   {
      DialogResult result = colorDialogSpecialNormal.ShowDialog();
      this.btnSpecialNormalColour.ForeColor = colorDialogSpecialNormal.Color;
      this.labelSpecialNormal.BackColor = colorDialogSpecialNormal.Color;
   }
   catch (System.Exception ex)
   {
      ExceptionLog.ExceptionLog.Instance.Write("KMLOptionsForm - btnSpecialNormalColour_Click", ex);
   }
}

/// <summary>
/// labelSpecialHighlight holds this colour until OK saves its red, green and blue values as the
/// special highlight colour.
/// </summary>
private void btnSpecialHighlightColour_Click(object sender, EventArgs e)
{
   try
   {
      DialogResult result = colorDialogSpecialHighlight.ShowDialog();
      this.btnSpecialHighlightColour.ForeColor = colorDialogSpecialHighlight.Color;
      this.labelSpecialHighlight.BackColor = colorDialogSpecialHighlight.Color;
   }
   catch (System.Exception ex)
   {
      ExceptionLog.ExceptionLog.Instance.Write("KMLOptionsForm - btnSpecialHighlightColour_Click", ex);
   }
}

/// <summary>
/// Stores only the selected item's Tag, immediately on change; an empty selection makes the cast
/// give null, the Tag read throws, and the error is logged.
/// </summary>
private void comboBoxSpecialField_SelectedIndexChanged(object sender, EventArgs e)
{
   try
   {
      ComboBoxItem currentItem = (ComboBoxItem)(comboBoxSpecialField.SelectedItem);

      bool bUpdate = CatRegistry.CatRegistry.Instance.SetKmlSpecialField(currentItem.Tag);
   }
   catch (System.Exception ex)
   {
      ExceptionLog.ExceptionLog.Instance.Write("KMLOptionsForm - comboBoxSpecialField_SelectedIndexChanged", ex);
   }
}

/// <summary>
/// labelLabelText's BackColor is saved on OK as the label's normal colour components.
/// </summary>
private void btnLabelTextColour_Click(object sender, EventArgs e)
{
   try
   {
      DialogResult result = colorDialogLabelText.ShowDialog();
      this.btnLabelTextColour.ForeColor = colorDialogLabelText.Color;
      this.labelLabelText.BackColor = colorDialogLabelText.Color;
   }
   catch (System.Exception ex)
   {
      ExceptionLog.ExceptionLog.Instance.Write("KMLOptionsForm - btnLabelTextColour_Click", ex);
   }
}

/// <summary>
/// labelLabelShadow's BackColor is saved on OK through the label highlight colour setters.
/// </summary>
private void btnLabelShadowColour_Click(object sender, EventArgs e)
{
   try
   {
      DialogResult result = colorDialogLabelShadow.ShowDialog();
      this.btnLabelShadowColour.ForeColor = colorDialogLabelShadow.Color;
      this.labelLabelShadow.BackColor = colorDialogLabelShadow.Color;
   }
   catch (System.Exception ex)
   {
      ExceptionLog.ExceptionLog.Instance.Write("KMLOptionsForm - btnLabelShadowColour_Click", ex);
   }
}

/// <summary>
/// Invalidating the preview makes pictureBoxLabelPreview_Paint run again, so the drawn sample
/// reflects the new opacity.
/// </summary>
private void comboBoxLabelColourOpacity_SelectedIndexChanged(object sender, EventArgs e)
{
   try
   {
      pictureBoxLabelPreview.Invalidate();
   }
   catch (System.Exception ex)
   {
      ExceptionLog.ExceptionLog.Instance.Write("KMLOptionsForm - comboBoxLabelColourOpacity_SelectedIndexChanged", ex);
   }
}

/// <summary>
/// Draws the opacity value itself as bold black text whose alpha equals that value, at a fixed
/// point in the preview, so 255 draws solid text and 0 draws fully transparent text. Color.FromArgb
/// throws for alpha outside 0 to 255; the exception is logged and nothing is drawn.
/// </summary>
private void pictureBoxLabelPreview_Paint(object sender, PaintEventArgs e)
{
   try
   {
      Color labelShadowColour = Color.FromArgb(numLabelColourOpacity.Value, Color.Black);
      Brush aBrush = new SolidBrush(labelShadowColour);

      try
      {
         e.Graphics.DrawString(numLabelColourOpacity.Value.ToString(), new Font(FontFamily.GenericSansSerif, 9.0f, FontStyle.Bold), aBrush, new PointF(292, 27));
      }
      finally
      {
         // The finally block releases the brush even when DrawString throws.
         if (aBrush != null)
            ((IDisposable)aBrush).Dispose();
      }
   }
   catch (System.Exception ex)
   {
      ExceptionLog.ExceptionLog.Instance.Write("KMLOptionsForm - pictureBoxLabelPreview_Paint", ex);
   }
}

/// <summary>
/// Displays the scale value divided by ten to one decimal place, e.g. 12 shows as 1.2; OK stores
/// the raw 12.
/// </summary>
private void comboBoxLableScale_SelectedIndexChanged(object sender, EventArgs e)
{
   try
   {
      labelLabelScale.Text = string.Format("{0:f1}", numLabelScale.Value / 10.0f);
   }
   catch (System.Exception ex)
   {
      ExceptionLog.ExceptionLog.Instance.Write("KMLOptionsForm - comboBoxLableScale_SelectedIndexChanged", ex);
   }
}

/// <summary>
/// Line width and colour controls can only be edited while the line is displayed; OK still saves
/// their values either way.
/// </summary>
private void checkBoxDisplayLine_CheckedChanged(object sender, EventArgs e)
{
   try
   {
      bool bChecked = checkBoxDisplayLine.Checked;

      panelLineWidth.Enabled = bChecked;
      panelLineColour.Enabled = bChecked;
   }
   catch (System.Exception ex)
   {
      ExceptionLog.ExceptionLog.Instance.Write("KMLOptionsForm - checkBoxDisplayLine_CheckedChanged", ex);
   }
}

/// <summary>
/// labelLine's BackColor holds the line colour saved on OK; as with the other colour buttons, the
/// dialog result is not checked.
/// </summary>
private void btnLineColour_Click(object sender, EventArgs e)
{
   try
   {
      colorDialogLine.ShowDialog();
      this.btnLineColour.ForeColor = colorDialogLine.Color;
      this.labelLine.BackColor = colorDialogLine.Color;
   }
   catch (System.Exception ex)
   {
      ExceptionLog.ExceptionLog.Instance.Write("KMLOptionsForm - btnLineColour_Click", ex);
   }
}

private void comboBoxLineWidth_SelectedIndexChanged(object sender, EventArgs e)
{
   try
   {
      // Echoes the value unscaled, unlike the size and scale handlers that divide by ten.
      this.labelLineWidth.Text = this.comboBoxLineWidth.Value.ToString();
   }
   catch (System.Exception ex)
   {
      ExceptionLog.ExceptionLog.Instance.Write("KMLOptionsForm - comboBoxLineWidth_SelectedIndexChanged", ex);
   }
}

private void comboBoxFilterSatellites_SelectedIndexChanged(object sender, EventArgs e)
{
   try
   {
      // Echoes the satellite filter value unscaled; OK stores the same number.
      this.labelFilterSatellites.Text = this.comboBoxFilterSatellites.Value.ToString();
   }
   catch (System.Exception ex)
   {
      ExceptionLog.ExceptionLog.Instance.Write("KMLOptionsForm - comboBoxFilterSatellites_SelectedIndexChanged", ex);
   }
}

private void comboBoxFilterSample_SelectedIndexChanged(object sender, EventArgs e)
{
   try
   {
      // Echoes the sample filter value unscaled; OK stores the same number.
      this.labelFilterSample.Text = this.comboBoxFilterSample.Value.ToString();
   }
   catch (System.Exception ex)
   {
      ExceptionLog.ExceptionLog.Instance.Write("KMLOptionsForm - comboBoxFilterSample_SelectedIndexChanged", ex);
   }
}


/// <summary>
/// Saves every setting not already written by the combo handlers, then closes the form only after
/// the last write. Checkbox states are stored as bool.ToString() text, True or False, and each
/// radio group becomes "1" or "2". Each colour is stored as three decimal strings from its label's
/// BackColor, e.g. (255, 128, 0) becomes "255", "128" and "0". Sizes, scales, width and filter
/// counts are stored as the controls' raw values.
/// </summary>
private void btnOK_Click(object sender, EventArgs e)
{
    // OK - Save all the options

    try
    {
        // ----------------
        // Data fields

            
        string szValue = string.Empty;

        szValue = checkBoxDOP.Checked.ToString();
        bool bUpdate = CatRegistry.CatRegistry.Instance.SetKmlDataDOPStatus(szValue);

        szValue = checkBoxBatteryState.Checked.ToString();
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlDataBatteryStatus(szValue);

        szValue = checkBoxBladeAngle.Checked.ToString();
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlDataBladeAngle(szValue);

        szValue = checkBoxPaddleAngle.Checked.ToString();
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlDataPaddleAngle(szValue);

        szValue = checkBoxPowerAudio.Checked.ToString();
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlDataPowerAudioIndicator(szValue);

        szValue = checkBoxRadioAudio.Checked.ToString();
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlDataRadioAudioIndicator(szValue);

        szValue = checkBoxGenny33Audio.Checked.ToString();
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlDataGenny33AudioIndicator(szValue);

        szValue = checkBoxGennyHFAudio.Checked.ToString();
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlDataGennyHFAudioIndicator(szValue);

        szValue = checkBoxTiltWarning.Checked.ToString();
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlDataTiltWarning(szValue);

        szValue = checkBoxOverloadWarning.Checked.ToString();
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlDataOverloadWarning(szValue);

        szValue = checkBoxUserWarning.Checked.ToString();
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlDataUserWarning(szValue);

        szValue = checkBoxStrikeAlertWarning.Checked.ToString();
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlDataStrikeAlertWarning(szValue);

        szValue = checkBoxLineSonde.Checked.ToString();
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlDataLineSonde(szValue);

        szValue = checkBoxOperatingMode.Checked.ToString();
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlDataOperatingMode(szValue);

        szValue = checkBoxSensitivityControl.Checked.ToString();
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlDataSensitivityControl(szValue);

        szValue = checkBoxPowerSignal.Checked.ToString();
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlDataPowerSignal(szValue);

        szValue = checkBoxRadioSignal.Checked.ToString();
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlDataRadioSignal(szValue);

        szValue = checkBoxGenny33Signal.Checked.ToString();
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlDataGenny33Signal(szValue);

        szValue = checkBoxGennyHFSignal.Checked.ToString();
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlDataGennyHFSignal(szValue);

        szValue = checkBoxSignalStrength.Checked.ToString();
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlDataSignalStrength(szValue);

        szValue = checkBoxDepth.Checked.ToString();
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlDataDepth(szValue);

        szValue = checkBoxUpdated.Checked.ToString();
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlDataRTCUpdated(szValue);

        // Style

        if (radioButtonTagFormat1.Checked)
        {
            // Any state other than radioButtonTagFormat1 checked, including neither button
            // checked, saves format 2.
            bUpdate = CatRegistry.CatRegistry.Instance.SetKmlTagFormat("1");
        }
        else
        {
            bUpdate = CatRegistry.CatRegistry.Instance.SetKmlTagFormat("2");
        }

        // Style Heading Text

        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlTagColourHeaderRed(this.labelHeader.BackColor.R.ToString());
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlTagColourHeaderGreen(this.labelHeader.BackColor.G.ToString());
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlTagColourHeaderBlue(this.labelHeader.BackColor.B.ToString());

        // Style Locate Text

        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlTagColourLocateDataRed(this.labelLocateData.BackColor.R.ToString());
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlTagColourLocateDataGreen(this.labelLocateData.BackColor.G.ToString());
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlTagColourLocateDataBlue(this.labelLocateData.BackColor.B.ToString());

        // Icon

        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlIconScale(this.numLabelSize.Value.ToString());

        // Icon state normal
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlIconColourNormalRed(this.labelIconNormal.BackColor.R.ToString());
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlIconColourNormalGreen(this.labelIconNormal.BackColor.G.ToString());
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlIconColourNormalBlue(this.labelIconNormal.BackColor.B.ToString());

        // Icon state highlight
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlIconColourHighlightRed(this.labelIconHighlight.BackColor.R.ToString());
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlIconColourHighlightGreen(this.labelIconHighlight.BackColor.G.ToString());
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlIconColourHighlightBlue(this.labelIconHighlight.BackColor.B.ToString());

        // Special

        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlSpecialScale(this.numSpecialLabelSize.Value.ToString());

        // Special state normal
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlSpecialColourNormalRed(this.labelSpecialNormal.BackColor.R.ToString());
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlSpecialColourNormalGreen(this.labelSpecialNormal.BackColor.G.ToString());
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlSpecialColourNormalBlue(this.labelSpecialNormal.BackColor.B.ToString());

        // Special state highlight
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlSpecialColourHighlightRed(this.labelSpecialHighlight.BackColor.R.ToString());
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlSpecialColourHighlightGreen(this.labelSpecialHighlight.BackColor.G.ToString());
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlSpecialColourHighlightBlue(this.labelSpecialHighlight.BackColor.B.ToString());

        // Label

        if (radioButtonDescription.Checked)
        {
            // radioButtonDescription checked saves 1; any other state saves 2.
            bUpdate = CatRegistry.CatRegistry.Instance.SetKmlLabelFormat("1");
        }
        else
        {
            bUpdate = CatRegistry.CatRegistry.Instance.SetKmlLabelFormat("2");
        }

        // Opacity is stored as the same number the preview uses as alpha, 0 to 255 for a drawable
        // preview.
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlLabelColourOpacity(this.numLabelColourOpacity.Value.ToString());
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlLabelScale(this.numLabelScale.Value.ToString());

        // Label state normal
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlLabelColourNormalRed(this.labelLabelText.BackColor.R.ToString());
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlLabelColourNormalGreen(this.labelLabelText.BackColor.G.ToString());
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlLabelColourNormalBlue(this.labelLabelText.BackColor.B.ToString());

        // Label state highlight
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlLabelColourHighlightRed(this.labelLabelShadow.BackColor.R.ToString());
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlLabelColourHighlightGreen(this.labelLabelShadow.BackColor.G.ToString());
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlLabelColourHighlightBlue(this.labelLabelShadow.BackColor.B.ToString());

        // Line

        szValue = checkBoxDisplayLine.Checked.ToString();
        // The width and colour below are saved even when the display-line box is unchecked.
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlDisplayLine(szValue);
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlLineWidth(this.comboBoxLineWidth.Value.ToString());

        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlLineColourRed(this.labelLine.BackColor.R.ToString());
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlLineColourGreen(this.labelLine.BackColor.G.ToString());
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlLineColourBlue(this.labelLine.BackColor.B.ToString());

        // Filter

        szValue = checkBoxFilterDataPoints.Checked.ToString();
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlFilterDataLogs(szValue);

        // If no precision is selected, the cast gives null and reading Tag throws; the catch logs
        // it and Close is skipped, so the form stays open while every setting written above is
        // already stored.
        ComboBoxItem currentPrecision = (ComboBoxItem)(comboBoxFilterPrecision.SelectedItem);
        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlFilterPrecision(currentPrecision.Tag);

        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlFilterSatellites(this.comboBoxFilterSatellites.Value.ToString());

        bUpdate = CatRegistry.CatRegistry.Instance.SetKmlFilterSample(this.comboBoxFilterSample.Value.ToString());

        // Because Close comes after all writes, any write that throws leaves the dialog open.
        Close();
    }
    catch (System.Exception ex)
    {
        ExceptionLog.ExceptionLog.Instance.Write("KMLOptionsForm - btnOK_Click", ex);
    }
}

/// <summary>
/// Closes without writing; selections already stored by the icon, special-icon and special-field
/// combo handlers stay in the registry.
/// </summary>
private void btnCancel_Click(object sender, EventArgs e)
{
   try
   {
      Close();
   }
   catch (System.Exception ex)
   {
      ExceptionLog.ExceptionLog.Instance.Write("KMLOptionsForm - btnCancel_Click", ex);
   }
}
    }
}
