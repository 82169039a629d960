/*
 * Builds the KML options dialog in code. InitializeComponent creates the colour dialogs, then
 * fills seven tab pages through small helpers, adds a hidden panel of extra controls and the OK
 * and Cancel buttons, hooks the events and sets the form. Every helper funnels into Add, so each
 * control's Name, Text, Location and Size are set in one place before it joins its parent.
 * Controls live in short-prefixed fields, and read-only properties at the end return the same
 * instances under the handlers' longer names. Two colour handlers here show a colour dialog and
 * copy the chosen colour onto a button caption and its swatch.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LorbeBex.KMLOptionsForm
{
    #region Documentation Tags
    /// <summary>
    /// Designer part of the KML export options dialog: constructor, Dispose, the controls and
    /// their layout, and the handler hooks. The Load handler (KMLOptionsForm.cs) names the
    /// controls with the chk/rb/cd/btn/lbl/cb/tb/nud/gb prefixes and the handlers
    /// (KMLOptionsForm.Handlers.cs) with longer names: the controls are fields under the first names,
    /// and the second names are read-only properties that return the same controls.
    /// The hidden group holds the controls that LocalizeControls (KMLOptionsForm.Designer.cs)
    /// sets.
    /// </summary>
    #endregion
    public partial class KMLOptionsForm
    {
        /// <summary>
        /// Holds the components that are disposed with the form. InitializeComponent creates it
        /// first so the tool tip can register in it, and Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only builds and wires the controls. The settings reach them through KMLOptionsForm_Load,
        /// which InitializeComponent hooks to the Load event, and Load is raised before the form is
        /// first shown.
        /// </summary>
        public KMLOptionsForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // Managed parts are released only when disposing is true, as in a call from Dispose().
            // The container is null only if InitializeComponent never ran, and base.Dispose then
            // disposes the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of steps matters. Components comes first so the ToolTip registers with it, and
        /// tabControl is assigned before the first AddPage, which adds to that field. Every control
        /// exists before its event is hooked, since subscribing through a null field throws.
        /// SuspendLayout and ResumeLayout(false) hold layout until all controls are placed. The
        /// client area is 436 by 418: the tab control covers 8 to 428 across and 8 to 378 down, the
        /// buttons sit at y 385, and the hidden panel starts at y 420, below that area.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.cdTextColour = new System.Windows.Forms.ColorDialog();
            this.cdLocateDataColour = new System.Windows.Forms.ColorDialog();
            this.cdIconNormalColour = new System.Windows.Forms.ColorDialog();
            this.cdIconHighlightColour = new System.Windows.Forms.ColorDialog();
            this.cdSpecialNormalColour = new System.Windows.Forms.ColorDialog();
            this.cdSpecialHighlightColour = new System.Windows.Forms.ColorDialog();
            this.cdLabelNormalColour = new System.Windows.Forms.ColorDialog();
            this.cdLabelHighlightColour = new System.Windows.Forms.ColorDialog();
            this.cdLineColour = new System.Windows.Forms.ColorDialog();
            this.colorDialogMarker = new System.Windows.Forms.ColorDialog();
            this.colorDialogWithoutSensorData = new System.Windows.Forms.ColorDialog();
            this.SuspendLayout();

            this.tabControl = Add(this, new System.Windows.Forms.TabControl(), "tabControl", string.Empty, 8, 8, 420, 370);
            System.Windows.Forms.TabPage pageData = AddPage("tabPageData", "Data");
            System.Windows.Forms.TabPage pageStyle = AddPage("tabPageStyle", "Tags");
            System.Windows.Forms.TabPage pageIcon = AddPage("tabPageIcon", "Icon");
            System.Windows.Forms.TabPage pageSpecial = AddPage("tabPageSpecial", "Special");
            System.Windows.Forms.TabPage pageLabel = AddPage("tabPageLabel", "Label");
            System.Windows.Forms.TabPage pageLine = AddPage("tabPageLine", "Line");
            System.Windows.Forms.TabPage pageFilter = AddPage("tabPageFilter", "Filter");

            // Data fields
            this.chkDOP = AddCheck(pageData, "chkDOP", "DOP", 10, 10);
            this.chkBattery = AddCheck(pageData, "chkBattery", "Battery state", 10, 35);
            this.chkBladeAngle = AddCheck(pageData, "chkBladeAngle", "Blade angle", 10, 60);
            this.chkPaddleAngle = AddCheck(pageData, "chkPaddleAngle", "Paddle angle", 10, 85);
            this.chkTiltWarning = AddCheck(pageData, "chkTiltWarning", "Tilt warning", 10, 110);
            this.chkOverloadWarning = AddCheck(pageData, "chkOverloadWarning", "Overload warning", 10, 135);
            this.chkUserWarning = AddCheck(pageData, "chkUserWarning", "User warning", 10, 160);
            this.chkStrikeAlert = AddCheck(pageData, "chkStrikeAlert", "Strike alert", 10, 185);
            this.chkShowPowerAudio = AddCheck(pageData, "chkShowPowerAudio", "Power audio", 10, 210);
            this.chkShowRadioAudio = AddCheck(pageData, "chkShowRadioAudio", "Radio audio", 10, 235);
            this.chkShowGenny33Audio = AddCheck(pageData, "chkShowGenny33Audio", "Genny 33 audio", 10, 260);
            this.chkShowGennyHFAudio = AddCheck(pageData, "chkShowGennyHFAudio", "Genny HF audio", 200, 10);
            this.chkShowLineSonde = AddCheck(pageData, "chkShowLineSonde", "Line / sonde", 200, 35);
            this.chkShowMode = AddCheck(pageData, "chkShowMode", "Operating mode", 200, 60);
            this.chkShowGain = AddCheck(pageData, "chkShowGain", "Sensitivity control", 200, 85);
            this.chkShowPowerSignal = AddCheck(pageData, "chkShowPowerSignal", "Power signal", 200, 110);
            this.chkShowRadioSignal = AddCheck(pageData, "chkShowRadioSignal", "Radio signal", 200, 135);
            this.chkShowGenny33Signal = AddCheck(pageData, "chkShowGenny33Signal", "Genny 33 signal", 200, 160);
            this.chkShowGennyHFSignal = AddCheck(pageData, "chkShowGennyHFSignal", "Genny HF signal", 200, 185);
            this.chkSignalStrength = AddCheck(pageData, "chkSignalStrength", "Signal strength", 200, 210);
            this.chkDepth = AddCheck(pageData, "chkDepth", "Depth", 200, 235);
            this.chkRTCSyncAlert = AddCheck(pageData, "chkRTCSyncAlert", "Clock updated", 200, 260);

            // Balloon tags
            this.rbBalloonXMLTags = Add(pageStyle, new System.Windows.Forms.RadioButton(), "rbBalloonXMLTags", "XML tags", 10, 10, 180, 22);
            this.rbBalloonDescTags = Add(pageStyle, new System.Windows.Forms.RadioButton(), "rbBalloonDescTags", "Description tags", 200, 10, 180, 22);
            this.btnTextColour = AddColourButton(pageStyle, "btnTextColour", "Header colour...", 10, 50);
            this.lblTextColour = AddSwatch(pageStyle, "lblTextColour", 170, 50);
            this.btnLocateDataColour = AddColourButton(pageStyle, "btnLocateDataColour", "Locate data colour...", 10, 85);
            this.lblLocateDataColour = AddSwatch(pageStyle, "lblLocateDataColour", 170, 85);

            // Icon
            Add(pageIcon, new System.Windows.Forms.Label(), "labelIconName", "Icon", 10, 13, 60, 20);
            this.cbIconName = AddList(pageIcon, "cbIconName", 70, 10);
            this.pictureBoxIconPreview = AddPreview(pageIcon, "pictureBoxIconPreview", 290, 10, 48, 48);
            Add(pageIcon, new System.Windows.Forms.Label(), "labelIconScale", "Scale", 10, 70, 60, 20);
            this.tbIconSize = AddTrackBar(pageIcon, "tbIconSize", 70, 65, 1, 50, 5);
            this.lblIconScaleValue = Add(pageIcon, new System.Windows.Forms.Label(), "lblIconScaleValue", string.Empty, 280, 70, 60, 20);
            this.btnIconNormalColour = AddColourButton(pageIcon, "btnIconNormalColour", "Normal colour...", 10, 120);
            this.lblIconNormalColour = AddSwatch(pageIcon, "lblIconNormalColour", 170, 120);
            this.btnIconHighlightColour = AddColourButton(pageIcon, "btnIconHighlightColour", "Highlight colour...", 10, 155);
            this.lblIconHighlightColour = AddSwatch(pageIcon, "lblIconHighlightColour", 170, 155);

            // Special points
            Add(pageSpecial, new System.Windows.Forms.Label(), "labelSpecialField", "Field", 10, 13, 60, 20);
            this.cbSpecialDataFields = AddList(pageSpecial, "cbSpecialDataFields", 70, 10);
            Add(pageSpecial, new System.Windows.Forms.Label(), "labelSpecialName", "Icon", 10, 48, 60, 20);
            this.cbSpecialName = AddList(pageSpecial, "cbSpecialName", 70, 45);
            this.pictureBoxSpecialPreview = AddPreview(pageSpecial, "pictureBoxSpecialPreview", 290, 45, 48, 48);
            Add(pageSpecial, new System.Windows.Forms.Label(), "labelSpecialScale", "Scale", 10, 110, 60, 20);
            this.tbSpecialScale = AddTrackBar(pageSpecial, "tbSpecialScale", 70, 105, 1, 50, 5);
            this.lblSpecialScaleValue = Add(pageSpecial, new System.Windows.Forms.Label(), "lblSpecialScaleValue", string.Empty, 280, 110, 60, 20);
            this.btnSpecialNormalColour = AddColourButton(pageSpecial, "btnSpecialNormalColour", "Normal colour...", 10, 160);
            this.lblSpecialNormalColour = AddSwatch(pageSpecial, "lblSpecialNormalColour", 170, 160);
            this.btnSpecialHighlightColour = AddColourButton(pageSpecial, "btnSpecialHighlightColour", "Highlight colour...", 10, 195);
            this.lblSpecialHighlightColour = AddSwatch(pageSpecial, "lblSpecialHighlightColour", 170, 195);

            // Label
            this.rbLabelMatchNumber = Add(pageLabel, new System.Windows.Forms.RadioButton(), "rbLabelMatchNumber", "Match number", 10, 10, 180, 22);
            this.rbLabelSampleNumber = Add(pageLabel, new System.Windows.Forms.RadioButton(), "rbLabelSampleNumber", "Sample number", 200, 10, 180, 22);
            Add(pageLabel, new System.Windows.Forms.Label(), "labelOpacity", "Opacity", 10, 45, 60, 20);
            this.tbLabelOpacity = AddTrackBar(pageLabel, "tbLabelOpacity", 70, 40, 0, 255, 16);
            // The preview draws the opacity number at (292, 27).
            this.pictureBoxLabelPreview = AddPreview(pageLabel, "pictureBoxLabelPreview", 10, 90, 390, 50);
            Add(pageLabel, new System.Windows.Forms.Label(), "labelScale", "Scale", 10, 155, 60, 20);
            this.tbLabelScale = AddTrackBar(pageLabel, "tbLabelScale", 70, 150, 1, 50, 5);
            this.lblLabelScaleValue = Add(pageLabel, new System.Windows.Forms.Label(), "lblLabelScaleValue", string.Empty, 280, 155, 60, 20);
            this.btnLabelNormalColour = AddColourButton(pageLabel, "btnLabelNormalColour", "Text colour...", 10, 205);
            this.lblLabelNormalColour = AddSwatch(pageLabel, "lblLabelNormalColour", 170, 205);
            this.btnLabelHighlightColour = AddColourButton(pageLabel, "btnLabelHighlightColour", "Shadow colour...", 10, 240);
            this.lblLabelHighlightColour = AddSwatch(pageLabel, "lblLabelHighlightColour", 170, 240);

            // Route line
            this.chkDisplayRoute = AddCheck(pageLine, "chkDisplayRoute", "Display route line", 10, 10);
            this.gbLineStyle = Add(pageLine, new System.Windows.Forms.GroupBox(), "gbLineStyle", "Line width", 10, 40, 390, 80);
            this.tbLineWidth = AddTrackBar(this.gbLineStyle, "tbLineWidth", 10, 20, 1, 10, 1);
            this.lblLineWidthValue = Add(this.gbLineStyle, new System.Windows.Forms.Label(), "lblLineWidthValue", string.Empty, 220, 25, 60, 20);
            this.gbLineColour = Add(pageLine, new System.Windows.Forms.GroupBox(), "gbLineColour", "Line colour", 10, 130, 390, 60);
            this.btnLineColour = AddColourButton(this.gbLineColour, "btnLineColour", "Colour...", 10, 20);
            this.lblLineColour = AddSwatch(this.gbLineColour, "lblLineColour", 170, 20);

            // Filter
            this.chkFilterLog = AddCheck(pageFilter, "chkFilterLog", "Filter data logs", 10, 10);
            Add(pageFilter, new System.Windows.Forms.Label(), "labelPrecision", "Precision", 10, 45, 100, 20);
            this.cbFilterPrecision = AddList(pageFilter, "cbFilterPrecision", 120, 42);
            Add(pageFilter, new System.Windows.Forms.Label(), "labelSatellites", "Satellites", 10, 80, 100, 20);
            this.nudSatellites = AddUpDown(pageFilter, "nudSatellites", 120, 78, 0, 32);
            this.tbSatelliteNumber = Add(pageFilter, new System.Windows.Forms.Label(), "tbSatelliteNumber", string.Empty, 200, 80, 60, 20);
            Add(pageFilter, new System.Windows.Forms.Label(), "labelSample", "Sample", 10, 115, 100, 20);
            this.nudSample = AddUpDown(pageFilter, "nudSample", 120, 113, 1, 100);
            this.tbSampleNumber = Add(pageFilter, new System.Windows.Forms.Label(), "tbSampleNumber", string.Empty, 200, 115, 60, 20);

            // The controls LocalizeControls sets; no job of this dialog uses them, so their group
            // stays hidden.
            this.panelLocalized = Add(this, new System.Windows.Forms.Panel(), "panelLocalized", string.Empty, 8, 420, 560, 420);
            this.panelLocalized.Visible = false;
            this.groupBoxLanguage = Add(this.panelLocalized, new System.Windows.Forms.GroupBox(), "groupBoxLanguage", string.Empty, 0, 0, 560, 50);
            this.checkBoxChangeLanguageAtStart = AddCheck(this.groupBoxLanguage, "checkBoxChangeLanguageAtStart", string.Empty, 10, 20);
            this.groupBox3 = Add(this.panelLocalized, new System.Windows.Forms.GroupBox(), "groupBox3", string.Empty, 0, 50, 560, 80);
            this.checkBoxEnableLogFile = AddCheck(this.groupBox3, "checkBoxEnableLogFile", string.Empty, 10, 20);
            this.checkBoxDisplaySensorData = AddCheck(this.groupBox3, "checkBoxDisplaySensorData", string.Empty, 200, 20);
            this.checkBoxUseArtificialMin = AddCheck(this.groupBox3, "checkBoxUseArtificialMin", string.Empty, 10, 45);
            this.checkBoxUseArtificialMax = AddCheck(this.groupBox3, "checkBoxUseArtificialMax", string.Empty, 200, 45);
            this.checkBoxShowTransparentCurve = AddCheck(this.groupBox3, "checkBoxShowTransparentCurve", string.Empty, 390, 45);
            this.groupBox12 = Add(this.panelLocalized, new System.Windows.Forms.GroupBox(), "groupBox12", string.Empty, 0, 130, 560, 290);
            this.localizedControl01 = AddLabel(this.groupBox12, "localizedControl01", 10 + 0 * 90, 20 + 0 * 20);
            this.localizedControl02 = AddLabel(this.groupBox12, "localizedControl02", 10 + 1 * 90, 20 + 0 * 20);
            this.localizedControl03 = AddLabel(this.groupBox12, "localizedControl03", 10 + 2 * 90, 20 + 0 * 20);
            this.localizedControl04 = AddLabel(this.groupBox12, "localizedControl04", 10 + 3 * 90, 20 + 0 * 20);
            this.localizedControl05 = AddLabel(this.groupBox12, "localizedControl05", 10 + 4 * 90, 20 + 0 * 20);
            this.localizedControl06 = AddLabel(this.groupBox12, "localizedControl06", 10 + 5 * 90, 20 + 0 * 20);
            this.localizedControl07 = AddLabel(this.groupBox12, "localizedControl07", 10 + 0 * 90, 20 + 1 * 20);
            this.localizedControl08 = AddLabel(this.groupBox12, "localizedControl08", 10 + 1 * 90, 20 + 1 * 20);
            this.localizedControl09 = AddLabel(this.groupBox12, "localizedControl09", 10 + 2 * 90, 20 + 1 * 20);
            this.localizedControl10 = AddLabel(this.groupBox12, "localizedControl10", 10 + 3 * 90, 20 + 1 * 20);
            this.localizedControl11 = AddLabel(this.groupBox12, "localizedControl11", 10 + 4 * 90, 20 + 1 * 20);
            this.localizedControl12 = AddLabel(this.groupBox12, "localizedControl12", 10 + 5 * 90, 20 + 1 * 20);
            this.localizedControl13 = AddLabel(this.groupBox12, "localizedControl13", 10 + 0 * 90, 20 + 2 * 20);
            this.localizedControl14 = AddLabel(this.groupBox12, "localizedControl14", 10 + 1 * 90, 20 + 2 * 20);
            this.localizedControl15 = AddLabel(this.groupBox12, "localizedControl15", 10 + 2 * 90, 20 + 2 * 20);
            this.localizedControl16 = AddLabel(this.groupBox12, "localizedControl16", 10 + 3 * 90, 20 + 2 * 20);
            this.localizedControl17 = AddLabel(this.groupBox12, "localizedControl17", 10 + 4 * 90, 20 + 2 * 20);
            this.localizedControl18 = AddLabel(this.groupBox12, "localizedControl18", 10 + 5 * 90, 20 + 2 * 20);
            this.localizedControl19 = AddLabel(this.groupBox12, "localizedControl19", 10 + 0 * 90, 20 + 3 * 20);
            this.localizedControl20 = AddLabel(this.groupBox12, "localizedControl20", 10 + 1 * 90, 20 + 3 * 20);
            this.localizedControl21 = AddLabel(this.groupBox12, "localizedControl21", 10 + 2 * 90, 20 + 3 * 20);
            this.localizedControl22 = AddLabel(this.groupBox12, "localizedControl22", 10 + 3 * 90, 20 + 3 * 20);
            this.localizedControl23 = AddLabel(this.groupBox12, "localizedControl23", 10 + 4 * 90, 20 + 3 * 20);
            this.localizedControl24 = AddLabel(this.groupBox12, "localizedControl24", 10 + 5 * 90, 20 + 3 * 20);
            this.localizedControl25 = AddLabel(this.groupBox12, "localizedControl25", 10 + 0 * 90, 20 + 4 * 20);
            this.localizedControl26 = AddLabel(this.groupBox12, "localizedControl26", 10 + 1 * 90, 20 + 4 * 20);
            this.localizedControl27 = AddLabel(this.groupBox12, "localizedControl27", 10 + 2 * 90, 20 + 4 * 20);
            this.localizedControl28 = AddLabel(this.groupBox12, "localizedControl28", 10 + 3 * 90, 20 + 4 * 20);
            this.localizedControl29 = AddLabel(this.groupBox12, "localizedControl29", 10 + 4 * 90, 20 + 4 * 20);
            this.localizedControl30 = AddLabel(this.groupBox12, "localizedControl30", 10 + 5 * 90, 20 + 4 * 20);
            this.localizedControl31 = AddLabel(this.groupBox12, "localizedControl31", 10 + 0 * 90, 20 + 5 * 20);
            this.localizedControl32 = AddLabel(this.groupBox12, "localizedControl32", 10 + 1 * 90, 20 + 5 * 20);
            this.localizedControl33 = AddLabel(this.groupBox12, "localizedControl33", 10 + 2 * 90, 20 + 5 * 20);
            this.localizedControl34 = AddLabel(this.groupBox12, "localizedControl34", 10 + 3 * 90, 20 + 5 * 20);
            this.localizedControl35 = AddLabel(this.groupBox12, "localizedControl35", 10 + 4 * 90, 20 + 5 * 20);
            this.localizedControl36 = AddLabel(this.groupBox12, "localizedControl36", 10 + 5 * 90, 20 + 5 * 20);
            this.localizedControl37 = AddLabel(this.groupBox12, "localizedControl37", 10 + 0 * 90, 20 + 6 * 20);
            this.localizedControl38 = AddLabel(this.groupBox12, "localizedControl38", 10 + 1 * 90, 20 + 6 * 20);
            this.localizedControl39 = AddLabel(this.groupBox12, "localizedControl39", 10 + 2 * 90, 20 + 6 * 20);
            this.localizedControl40 = AddLabel(this.groupBox12, "localizedControl40", 10 + 3 * 90, 20 + 6 * 20);
            this.localizedControl41 = AddLabel(this.groupBox12, "localizedControl41", 10 + 4 * 90, 20 + 6 * 20);
            this.localizedControl42 = AddLabel(this.groupBox12, "localizedControl42", 10 + 5 * 90, 20 + 6 * 20);
            this.localizedControl43 = AddLabel(this.groupBox12, "localizedControl43", 10 + 0 * 90, 20 + 7 * 20);
            this.localizedControl44 = AddLabel(this.groupBox12, "localizedControl44", 10 + 1 * 90, 20 + 7 * 20);
            this.localizedControl45 = AddLabel(this.groupBox12, "localizedControl45", 10 + 2 * 90, 20 + 7 * 20);
            this.localizedControl46 = AddLabel(this.groupBox12, "localizedControl46", 10 + 3 * 90, 20 + 7 * 20);
            this.localizedControl47 = AddLabel(this.groupBox12, "localizedControl47", 10 + 4 * 90, 20 + 7 * 20);
            this.localizedControl48 = AddLabel(this.groupBox12, "localizedControl48", 10 + 5 * 90, 20 + 7 * 20);
            this.localizedControl49 = AddLabel(this.groupBox12, "localizedControl49", 10 + 0 * 90, 20 + 8 * 20);
            this.localizedControl50 = AddLabel(this.groupBox12, "localizedControl50", 10 + 1 * 90, 20 + 8 * 20);
            this.localizedControl51 = AddLabel(this.groupBox12, "localizedControl51", 10 + 2 * 90, 20 + 8 * 20);
            this.localizedControl52 = AddLabel(this.groupBox12, "localizedControl52", 10 + 3 * 90, 20 + 8 * 20);
            this.localizedControl53 = AddLabel(this.groupBox12, "localizedControl53", 10 + 4 * 90, 20 + 8 * 20);
            this.localizedControl54 = AddLabel(this.groupBox12, "localizedControl54", 10 + 5 * 90, 20 + 8 * 20);            this.checkBoxUseA1MinusTen = AddCheck(this.groupBox12, "checkBoxUseA1MinusTen", string.Empty, 10, 215);
            this.comboBoxPower = AddList(this.groupBox12, "comboBoxPower", 200, 215);
            this.buttonRangesColorMarker = AddColourButton(this.groupBox12, "buttonRangesColorMarker", string.Empty, 10, 245);
            this.buttonRangesColorMarkerLabel = AddColourButton(this.groupBox12, "buttonRangesColorMarkerLabel", string.Empty, 160, 245);
            this.buttonRangesColorWithoutSensorData = AddColourButton(this.groupBox12, "buttonRangesColorWithoutSensorData", string.Empty, 310, 245);
            this.buttonSensorNotExisting = AddColourButton(this.groupBox12, "buttonSensorNotExisting", string.Empty, 410, 215);
            this.toolTipTarget1 = AddLabel(this.groupBox12, "toolTipTarget1", 460, 245);
            this.toolTipTarget2 = AddLabel(this.groupBox12, "toolTipTarget2", 500, 245);

            // OK and Cancel
            this.btnOK = Add(this, new System.Windows.Forms.Button(), "btnOK", "OK", 272, 385, 75, 25);
            this.btnCancel = Add(this, new System.Windows.Forms.Button(), "btnCancel", "Cancel", 353, 385, 75, 25);

            // Handlers
            this.Load += new System.EventHandler(this.KMLOptionsForm_Load);
            this.btnTextColour.Click += new System.EventHandler(this.btnTextColour_Click);
            this.btnLocateDataColour.Click += new System.EventHandler(this.btnLocateDataColour_Click);
            this.cbIconName.SelectedIndexChanged += new System.EventHandler(this.comboBoxIconName_SelectedIndexChanged);
            this.tbIconSize.ValueChanged += new System.EventHandler(this.comboBoxLabelSize_SelectedIndexChanged);
            this.btnIconNormalColour.Click += new System.EventHandler(this.btnIconNormalColour_Click);
            this.btnIconHighlightColour.Click += new System.EventHandler(this.btnIconHighstlightColour_Click);
            this.cbSpecialName.SelectedIndexChanged += new System.EventHandler(this.comboBoxSpecialName_SelectedIndexChanged);
            this.tbSpecialScale.ValueChanged += new System.EventHandler(this.comboBoxSpecialLabelSize_SelectedIndexChanged);
            this.btnSpecialNormalColour.Click += new System.EventHandler(this.btnSpecialNormalColour_Click);
            this.btnSpecialHighlightColour.Click += new System.EventHandler(this.btnSpecialHighlightColour_Click);
            this.cbSpecialDataFields.SelectedIndexChanged += new System.EventHandler(this.comboBoxSpecialField_SelectedIndexChanged);
            this.btnLabelNormalColour.Click += new System.EventHandler(this.btnLabelTextColour_Click);
            this.btnLabelHighlightColour.Click += new System.EventHandler(this.btnLabelShadowColour_Click);
            this.tbLabelOpacity.ValueChanged += new System.EventHandler(this.comboBoxLabelColourOpacity_SelectedIndexChanged);
            this.pictureBoxLabelPreview.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxLabelPreview_Paint);
            this.tbLabelScale.ValueChanged += new System.EventHandler(this.comboBoxLableScale_SelectedIndexChanged);
            this.chkDisplayRoute.CheckedChanged += new System.EventHandler(this.checkBoxDisplayLine_CheckedChanged);
            this.btnLineColour.Click += new System.EventHandler(this.btnLineColour_Click);
            this.tbLineWidth.ValueChanged += new System.EventHandler(this.comboBoxLineWidth_SelectedIndexChanged);
            this.nudSatellites.ValueChanged += new System.EventHandler(this.comboBoxFilterSatellites_SelectedIndexChanged);
            this.nudSample.ValueChanged += new System.EventHandler(this.comboBoxFilterSample_SelectedIndexChanged);
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            // Form
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(436, 418);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "KMLOptionsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "KML options";
            this.ResumeLayout(false);
        }

        #region Layout helpers

        /// <summary>
        /// Every helper ends here. It sets the four properties, then adds the control to
        /// parent.Controls, which places it inside that page, group box or form. Returning the same
        /// object typed as T lets callers store it straight into a typed field, for example
        /// Add(this, new Button(), "btnOK", "OK", 272, 385, 75, 25) returns that Button for btnOK.
        /// </summary>
        private static T Add<T>(System.Windows.Forms.Control parent, T control, string name, string text, int x, int y, int width, int height)
            where T : System.Windows.Forms.Control
        {
            control.Name = name;
            control.Text = text;
            control.Location = new System.Drawing.Point(x, y);
            control.Size = new System.Drawing.Size(width, height);
            parent.Controls.Add(control);
            return control;
        }

        /// <summary>
        /// Pages appear in the order they are added, so the seven calls fix the tab order from Data
        /// to Filter. This.tabControl must already be set, or the Add call throws.
        /// </summary>
        private System.Windows.Forms.TabPage AddPage(string name, string text)
        {
            System.Windows.Forms.TabPage page = new System.Windows.Forms.TabPage(text);
            page.Name = name;
            this.tabControl.TabPages.Add(page);
            return page;
        }

        /// <summary>
        /// Check boxes get a fixed 180 by 22 box, so the Data tab's columns at x 10 and x 200 leave
        /// 10 px between them.
        /// </summary>
        private static System.Windows.Forms.CheckBox AddCheck(System.Windows.Forms.Control parent, string name, string text, int x, int y)
        {
            return Add(parent, new System.Windows.Forms.CheckBox(), name, text, x, y, 180, 22);
        }

        /// <summary>
        /// Blank 85 by 18 labels. On the 90 by 20 grid used for localizedControl01 to
        /// localizedControl54, this leaves 5 px across and 2 px down between neighbours.
        /// </summary>
        private static System.Windows.Forms.Label AddLabel(System.Windows.Forms.Control parent, string name, int x, int y)
        {
            return Add(parent, new System.Windows.Forms.Label(), name, string.Empty, x, y, 85, 18);
        }

        /// <summary>
        /// Colour buttons are 150 by 25, so a swatch at x 170 sits 10 px right of a button at x 10
        /// and matches its height.
        /// </summary>
        private static System.Windows.Forms.Button AddColourButton(System.Windows.Forms.Control parent, string name, string text, int x, int y)
        {
            return Add(parent, new System.Windows.Forms.Button(), name, text, x, y, 150, 25);
        }

        // A colour swatch: OK saves each colour from its swatch's BackColor.
        private static System.Windows.Forms.Label AddSwatch(System.Windows.Forms.Control parent, string name, int x, int y)
        {
            // FixedSingle draws a border, so a colour close to the page background still shows as
            // a box.
            System.Windows.Forms.Label swatch = Add(parent, new System.Windows.Forms.Label(), name, string.Empty, x, y, 40, 25);
            swatch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            return swatch;
        }

        private static System.Windows.Forms.ComboBox AddList(System.Windows.Forms.Control parent, string name, int x, int y)
        {
            System.Windows.Forms.ComboBox list = Add(parent, new System.Windows.Forms.ComboBox(), name, string.Empty, x, y, 200, 21);
            // DropDownList lets the user only pick an existing item, not type free text, so a
            // selection is always one of the list's items.
            list.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            return list;
        }

        private static System.Windows.Forms.PictureBox AddPreview(System.Windows.Forms.Control parent, string name, int x, int y, int width, int height)
        {
            System.Windows.Forms.PictureBox preview = Add(parent, new System.Windows.Forms.PictureBox(), name, string.Empty, x, y, width, height);
            preview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // Zoom scales an image to fit the box and keeps its aspect ratio, so a large icon
            // still fits the 48 by 48 previews.
            preview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            return preview;
        }

        private static System.Windows.Forms.TrackBar AddTrackBar(System.Windows.Forms.Control parent, string name, int x, int y, int minimum, int maximum, int tick)
        {
            System.Windows.Forms.TrackBar bar = Add(parent, new System.Windows.Forms.TrackBar(), name, string.Empty, x, y, 200, 45);
            // Value keeps its default and is lifted to Minimum, so it starts at the minimum (1 on
            // the scale bars, 0 on the opacity bar) until code sets it. TickFrequency only spaces
            // the marks, for example one every 5 steps on a 1 to 50 bar.
            bar.Minimum = minimum;
            bar.Maximum = maximum;
            bar.TickFrequency = tick;
            return bar;
        }

        private static System.Windows.Forms.NumericUpDown AddUpDown(System.Windows.Forms.Control parent, string name, int x, int y, int minimum, int maximum)
        {
            System.Windows.Forms.NumericUpDown upDown = Add(parent, new System.Windows.Forms.NumericUpDown(), name, string.Empty, x, y, 70, 20);
            // Setting Minimum above the default Value lifts Value to it, so nudSample starts at 1
            // and nudSatellites at 0. Maximum caps the value at 32 or 100 respectively.
            upDown.Minimum = minimum;
            upDown.Maximum = maximum;
            return upDown;
        }

        #endregion

        // The header and locate-data colour buttons, in the pattern of the other colour buttons.
        private void btnTextColour_Click(object sender, EventArgs e)
        {
            try
            {
                // ShowDialog blocks until the colour dialog closes, and only OK copies its Color,
                // so Cancel leaves the caption colour and the swatch as they were. The same
                // ColorDialog object is reused, so its Color keeps the last pick across clicks.
                if (this.cdTextColour.ShowDialog() == DialogResult.OK)
                {
                    this.btnTextColour.ForeColor = this.cdTextColour.Color;
                    this.lblTextColour.BackColor = this.cdTextColour.Color;
                }
            }
            catch (System.Exception ex)
            {
                // Any failure is logged under this handler's name and not rethrown, so the options
                // dialog stays open.
                ExceptionLog.ExceptionLog.Instance.Write("KMLOptionsForm - btnTextColour_Click", ex);
            }
        }

        /// <summary>
        /// Same flow as btnTextColour_Click, using cdLocateDataColour and lblLocateDataColour.
        /// </summary>
        private void btnLocateDataColour_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.cdLocateDataColour.ShowDialog() == DialogResult.OK)
                {
                    this.btnLocateDataColour.ForeColor = this.cdLocateDataColour.Color;
                    this.lblLocateDataColour.BackColor = this.cdLocateDataColour.Color;
                }
            }
            catch (System.Exception ex)
            {
                // The log text names this handler, so its entries can be told apart from the
                // header button's entries.
                ExceptionLog.ExceptionLog.Instance.Write("KMLOptionsForm - btnLocateDataColour_Click", ex);
            }
        }

        #region Controls

        /// <summary>
        /// Assigned first among the controls in InitializeComponent, because AddPage adds every
        /// page to it.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        /// <summary>
        /// The 22 Data tab boxes: the first 11 stand in the column at x 10 from y 10 to y 260, and
        /// the rest in the column at x 200, each 25 px apart.
        /// </summary>
        private System.Windows.Forms.CheckBox chkDOP;
        private System.Windows.Forms.CheckBox chkBattery;
        private System.Windows.Forms.CheckBox chkBladeAngle;
        private System.Windows.Forms.CheckBox chkPaddleAngle;
        private System.Windows.Forms.CheckBox chkTiltWarning;
        private System.Windows.Forms.CheckBox chkOverloadWarning;
        private System.Windows.Forms.CheckBox chkUserWarning;
        private System.Windows.Forms.CheckBox chkStrikeAlert;
        private System.Windows.Forms.CheckBox chkShowPowerAudio;
        private System.Windows.Forms.CheckBox chkShowRadioAudio;
        private System.Windows.Forms.CheckBox chkShowGenny33Audio;
        private System.Windows.Forms.CheckBox chkShowGennyHFAudio;
        private System.Windows.Forms.CheckBox chkShowLineSonde;
        private System.Windows.Forms.CheckBox chkShowMode;
        private System.Windows.Forms.CheckBox chkShowGain;
        private System.Windows.Forms.CheckBox chkShowPowerSignal;
        private System.Windows.Forms.CheckBox chkShowRadioSignal;
        private System.Windows.Forms.CheckBox chkShowGenny33Signal;
        private System.Windows.Forms.CheckBox chkShowGennyHFSignal;
        private System.Windows.Forms.CheckBox chkSignalStrength;
        private System.Windows.Forms.CheckBox chkDepth;
        private System.Windows.Forms.CheckBox chkRTCSyncAlert;

        /// <summary>
        /// Both radio buttons share pageStyle as their parent, so checking one clears the other.
        /// </summary>
        private System.Windows.Forms.RadioButton rbBalloonXMLTags;
        private System.Windows.Forms.RadioButton rbBalloonDescTags;
        private System.Windows.Forms.ColorDialog cdTextColour;
        private System.Windows.Forms.Button btnTextColour;
        private System.Windows.Forms.Label lblTextColour;
        private System.Windows.Forms.ColorDialog cdLocateDataColour;
        private System.Windows.Forms.Button btnLocateDataColour;
        private System.Windows.Forms.Label lblLocateDataColour;

        /// <summary>
        /// Icon tab: a list, a preview, a scale bar with its value label, and two colour buttons,
        /// each paired with a ColorDialog and a swatch.
        /// </summary>
        private System.Windows.Forms.ComboBox cbIconName;
        private System.Windows.Forms.PictureBox pictureBoxIconPreview;
        private System.Windows.Forms.TrackBar tbIconSize;
        private System.Windows.Forms.Label lblIconScaleValue;
        private System.Windows.Forms.ColorDialog cdIconNormalColour;
        private System.Windows.Forms.Button btnIconNormalColour;
        private System.Windows.Forms.Label lblIconNormalColour;
        private System.Windows.Forms.ColorDialog cdIconHighlightColour;
        private System.Windows.Forms.Button btnIconHighlightColour;
        private System.Windows.Forms.Label lblIconHighlightColour;

        /// <summary>
        /// Special tab: the same set as the Icon tab, placed below cbSpecialDataFields.
        /// </summary>
        private System.Windows.Forms.ComboBox cbSpecialDataFields;
        private System.Windows.Forms.ComboBox cbSpecialName;
        private System.Windows.Forms.PictureBox pictureBoxSpecialPreview;
        private System.Windows.Forms.TrackBar tbSpecialScale;
        private System.Windows.Forms.Label lblSpecialScaleValue;
        private System.Windows.Forms.ColorDialog cdSpecialNormalColour;
        private System.Windows.Forms.Button btnSpecialNormalColour;
        private System.Windows.Forms.Label lblSpecialNormalColour;
        private System.Windows.Forms.ColorDialog cdSpecialHighlightColour;
        private System.Windows.Forms.Button btnSpecialHighlightColour;
        private System.Windows.Forms.Label lblSpecialHighlightColour;

        /// <summary>
        /// Label tab: the opacity bar runs from 0 to 255 with a mark every 16, and the preview's
        /// Paint event goes to pictureBoxLabelPreview_Paint.
        /// </summary>
        private System.Windows.Forms.RadioButton rbLabelMatchNumber;
        private System.Windows.Forms.RadioButton rbLabelSampleNumber;
        private System.Windows.Forms.TrackBar tbLabelOpacity;
        private System.Windows.Forms.PictureBox pictureBoxLabelPreview;
        private System.Windows.Forms.TrackBar tbLabelScale;
        private System.Windows.Forms.Label lblLabelScaleValue;
        private System.Windows.Forms.ColorDialog cdLabelNormalColour;
        private System.Windows.Forms.Button btnLabelNormalColour;
        private System.Windows.Forms.Label lblLabelNormalColour;
        private System.Windows.Forms.ColorDialog cdLabelHighlightColour;
        private System.Windows.Forms.Button btnLabelHighlightColour;
        private System.Windows.Forms.Label lblLabelHighlightColour;

        /// <summary>
        /// The width bar, its value label and the colour button are children of the two group
        /// boxes, not of the page, so their coordinates are relative to each group box.
        /// </summary>
        private System.Windows.Forms.CheckBox chkDisplayRoute;
        private System.Windows.Forms.GroupBox gbLineStyle;
        private System.Windows.Forms.TrackBar tbLineWidth;
        private System.Windows.Forms.Label lblLineWidthValue;
        private System.Windows.Forms.GroupBox gbLineColour;
        private System.Windows.Forms.ColorDialog cdLineColour;
        private System.Windows.Forms.Button btnLineColour;
        private System.Windows.Forms.Label lblLineColour;

        /// <summary>
        /// Filter tab: the satellites control ranges from 0 to 32 and the sample control from 1 to
        /// 100.
        /// </summary>
        private System.Windows.Forms.CheckBox chkFilterLog;
        private System.Windows.Forms.ComboBox cbFilterPrecision;
        private System.Windows.Forms.NumericUpDown nudSatellites;
        /// <summary>
        /// A Label at x 200 beside nudSatellites; tbSampleNumber is the matching Label beside
        /// nudSample.
        /// </summary>
        private System.Windows.Forms.Label tbSatelliteNumber;
        private System.Windows.Forms.NumericUpDown nudSample;
        private System.Windows.Forms.Label tbSampleNumber;

        // Used by LocalizeControls (KMLOptionsForm.Designer.cs).
        private System.Windows.Forms.Panel panelLocalized;
        /// <summary>
        /// Created with this.components as its container, so disposing components releases it.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.GroupBox groupBoxLanguage;
        private System.Windows.Forms.GroupBox groupBox3;
        /// <summary>
        /// Holds the 6 by 9 label grid, checkBoxUseA1MinusTen, comboBoxPower, four colour buttons
        /// and the two toolTipTarget labels.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox12;
        private System.Windows.Forms.CheckBox checkBoxEnableLogFile;
        private System.Windows.Forms.CheckBox checkBoxDisplaySensorData;
        private System.Windows.Forms.CheckBox checkBoxChangeLanguageAtStart;
        private System.Windows.Forms.CheckBox checkBoxUseArtificialMin;
        private System.Windows.Forms.CheckBox checkBoxUseArtificialMax;
        private System.Windows.Forms.CheckBox checkBoxShowTransparentCurve;
        private System.Windows.Forms.CheckBox checkBoxUseA1MinusTen;
        private System.Windows.Forms.ComboBox comboBoxPower;
        private System.Windows.Forms.Button buttonRangesColorMarker;
        private System.Windows.Forms.Button buttonRangesColorMarkerLabel;
        private System.Windows.Forms.Button buttonRangesColorWithoutSensorData;
        private System.Windows.Forms.Button buttonSensorNotExisting;
        private System.Windows.Forms.ColorDialog colorDialogMarker;
        private System.Windows.Forms.ColorDialog colorDialogWithoutSensorData;
        private System.Windows.Forms.Label toolTipTarget1;
        private System.Windows.Forms.Label toolTipTarget2;
        /// <summary>
        /// Laid out six per row. LocalizedControlN sits in column (N-1) mod 6 and row (N-1) div 6,
        /// at x 10 + 90·column and y 20 + 20·row, so localizedControl08 lands at (100, 40) and
        /// localizedControl54 at (460, 180).
        /// </summary>
        private System.Windows.Forms.Label localizedControl01;
        private System.Windows.Forms.Label localizedControl02;
        private System.Windows.Forms.Label localizedControl03;
        private System.Windows.Forms.Label localizedControl04;
        private System.Windows.Forms.Label localizedControl05;
        private System.Windows.Forms.Label localizedControl06;
        private System.Windows.Forms.Label localizedControl07;
        private System.Windows.Forms.Label localizedControl08;
        private System.Windows.Forms.Label localizedControl09;
        private System.Windows.Forms.Label localizedControl10;
        private System.Windows.Forms.Label localizedControl11;
        private System.Windows.Forms.Label localizedControl12;
        private System.Windows.Forms.Label localizedControl13;
        private System.Windows.Forms.Label localizedControl14;
        private System.Windows.Forms.Label localizedControl15;
        private System.Windows.Forms.Label localizedControl16;
        private System.Windows.Forms.Label localizedControl17;
        private System.Windows.Forms.Label localizedControl18;
        private System.Windows.Forms.Label localizedControl19;
        private System.Windows.Forms.Label localizedControl20;
        private System.Windows.Forms.Label localizedControl21;
        private System.Windows.Forms.Label localizedControl22;
        private System.Windows.Forms.Label localizedControl23;
        private System.Windows.Forms.Label localizedControl24;
        private System.Windows.Forms.Label localizedControl25;
        private System.Windows.Forms.Label localizedControl26;
        private System.Windows.Forms.Label localizedControl27;
        private System.Windows.Forms.Label localizedControl28;
        private System.Windows.Forms.Label localizedControl29;
        private System.Windows.Forms.Label localizedControl30;
        private System.Windows.Forms.Label localizedControl31;
        private System.Windows.Forms.Label localizedControl32;
        private System.Windows.Forms.Label localizedControl33;
        private System.Windows.Forms.Label localizedControl34;
        private System.Windows.Forms.Label localizedControl35;
        private System.Windows.Forms.Label localizedControl36;
        private System.Windows.Forms.Label localizedControl37;
        private System.Windows.Forms.Label localizedControl38;
        private System.Windows.Forms.Label localizedControl39;
        private System.Windows.Forms.Label localizedControl40;
        private System.Windows.Forms.Label localizedControl41;
        private System.Windows.Forms.Label localizedControl42;
        private System.Windows.Forms.Label localizedControl43;
        private System.Windows.Forms.Label localizedControl44;
        private System.Windows.Forms.Label localizedControl45;
        private System.Windows.Forms.Label localizedControl46;
        private System.Windows.Forms.Label localizedControl47;
        private System.Windows.Forms.Label localizedControl48;
        private System.Windows.Forms.Label localizedControl49;
        private System.Windows.Forms.Label localizedControl50;
        private System.Windows.Forms.Label localizedControl51;
        private System.Windows.Forms.Label localizedControl52;
        private System.Windows.Forms.Label localizedControl53;
        private System.Windows.Forms.Label localizedControl54;
        #endregion

        #region The handlers' names for the same controls

        /// <summary>
        /// Each property returns its field, so a handler that changes checkBoxDOP.Checked changes
        /// chkDOP itself. All of them return null if read before InitializeComponent has run.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxDOP { get { return this.chkDOP; } }
        private System.Windows.Forms.CheckBox checkBoxBatteryState { get { return this.chkBattery; } }
        private System.Windows.Forms.CheckBox checkBoxBladeAngle { get { return this.chkBladeAngle; } }
        private System.Windows.Forms.CheckBox checkBoxPaddleAngle { get { return this.chkPaddleAngle; } }
        private System.Windows.Forms.CheckBox checkBoxTiltWarning { get { return this.chkTiltWarning; } }
        private System.Windows.Forms.CheckBox checkBoxOverloadWarning { get { return this.chkOverloadWarning; } }
        private System.Windows.Forms.CheckBox checkBoxUserWarning { get { return this.chkUserWarning; } }
        private System.Windows.Forms.CheckBox checkBoxStrikeAlertWarning { get { return this.chkStrikeAlert; } }
        private System.Windows.Forms.CheckBox checkBoxPowerAudio { get { return this.chkShowPowerAudio; } }
        private System.Windows.Forms.CheckBox checkBoxRadioAudio { get { return this.chkShowRadioAudio; } }
        private System.Windows.Forms.CheckBox checkBoxGenny33Audio { get { return this.chkShowGenny33Audio; } }
        private System.Windows.Forms.CheckBox checkBoxGennyHFAudio { get { return this.chkShowGennyHFAudio; } }
        private System.Windows.Forms.CheckBox checkBoxLineSonde { get { return this.chkShowLineSonde; } }
        private System.Windows.Forms.CheckBox checkBoxOperatingMode { get { return this.chkShowMode; } }
        private System.Windows.Forms.CheckBox checkBoxSensitivityControl { get { return this.chkShowGain; } }
        private System.Windows.Forms.CheckBox checkBoxPowerSignal { get { return this.chkShowPowerSignal; } }
        private System.Windows.Forms.CheckBox checkBoxRadioSignal { get { return this.chkShowRadioSignal; } }
        private System.Windows.Forms.CheckBox checkBoxGenny33Signal { get { return this.chkShowGenny33Signal; } }
        private System.Windows.Forms.CheckBox checkBoxGennyHFSignal { get { return this.chkShowGennyHFSignal; } }
        private System.Windows.Forms.CheckBox checkBoxSignalStrength { get { return this.chkSignalStrength; } }
        private System.Windows.Forms.CheckBox checkBoxDepth { get { return this.chkDepth; } }
        /// <summary>
        /// Returns chkRTCSyncAlert, the "Clock updated" box.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxUpdated { get { return this.chkRTCSyncAlert; } }
        /// <summary>
        /// Only one button of each radio pair has a long name (rbBalloonXMLTags here,
        /// rbLabelMatchNumber below). Each pair shares a parent, so once either button is checked,
        /// the named one's Checked value alone tells which is chosen.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonTagFormat1 { get { return this.rbBalloonXMLTags; } }
        /// <summary>
        /// The swatch beside the "Header colour..." button; labelLocateData is the swatch beside
        /// the locate-data button.
        /// </summary>
        private System.Windows.Forms.Label labelHeader { get { return this.lblTextColour; } }
        private System.Windows.Forms.Label labelLocateData { get { return this.lblLocateDataColour; } }
        private System.Windows.Forms.ComboBox comboBoxIconName { get { return this.cbIconName; } }
        /// <summary>
        /// Returns the Icon tab's TrackBar, and labelLabelSize returns its value label. Several
        /// long names (num..., comboBoxLineWidth, comboBoxFilterSatellites) return a TrackBar or
        /// NumericUpDown, so the declared type shows what a handler gets.
        /// </summary>
        private System.Windows.Forms.TrackBar numLabelSize { get { return this.tbIconSize; } }
        private System.Windows.Forms.Label labelLabelSize { get { return this.lblIconScaleValue; } }
        private System.Windows.Forms.ColorDialog colorDialogIconNormal { get { return this.cdIconNormalColour; } }
        private System.Windows.Forms.Label labelIconNormal { get { return this.lblIconNormalColour; } }
        private System.Windows.Forms.ColorDialog colorDialogIconHighlight { get { return this.cdIconHighlightColour; } }
        /// <summary>
        /// Returns btnIconHighlightColour, whose Click InitializeComponent hooks to
        /// btnIconHighstlightColour_Click.
        /// </summary>
        private System.Windows.Forms.Button btnIconHighstlightColour { get { return this.btnIconHighlightColour; } }
        private System.Windows.Forms.Label labelIconHighlight { get { return this.lblIconHighlightColour; } }
        private System.Windows.Forms.ComboBox comboBoxSpecialField { get { return this.cbSpecialDataFields; } }
        private System.Windows.Forms.ComboBox comboBoxSpecialName { get { return this.cbSpecialName; } }
        private System.Windows.Forms.TrackBar numSpecialLabelSize { get { return this.tbSpecialScale; } }
        private System.Windows.Forms.Label labelSpecialLabelSize { get { return this.lblSpecialScaleValue; } }
        private System.Windows.Forms.ColorDialog colorDialogSpecialNormal { get { return this.cdSpecialNormalColour; } }
        private System.Windows.Forms.Label labelSpecialNormal { get { return this.lblSpecialNormalColour; } }
        private System.Windows.Forms.ColorDialog colorDialogSpecialHighlight { get { return this.cdSpecialHighlightColour; } }
        private System.Windows.Forms.Label labelSpecialHighlight { get { return this.lblSpecialHighlightColour; } }
        /// <summary>
        /// Returns the Label tab's "Match number" button.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonDescription { get { return this.rbLabelMatchNumber; } }
        private System.Windows.Forms.TrackBar numLabelColourOpacity { get { return this.tbLabelOpacity; } }
        private System.Windows.Forms.TrackBar numLabelScale { get { return this.tbLabelScale; } }
        private System.Windows.Forms.Label labelLabelScale { get { return this.lblLabelScaleValue; } }
        /// <summary>
        /// The Label tab's text and shadow names map to the "Text colour..." and "Shadow colour..."
        /// controls, whose fields are named Normal and Highlight.
        /// </summary>
        private System.Windows.Forms.ColorDialog colorDialogLabelText { get { return this.cdLabelNormalColour; } }
        private System.Windows.Forms.Button btnLabelTextColour { get { return this.btnLabelNormalColour; } }
        private System.Windows.Forms.Label labelLabelText { get { return this.lblLabelNormalColour; } }
        private System.Windows.Forms.ColorDialog colorDialogLabelShadow { get { return this.cdLabelHighlightColour; } }
        private System.Windows.Forms.Button btnLabelShadowColour { get { return this.btnLabelHighlightColour; } }
        private System.Windows.Forms.Label labelLabelShadow { get { return this.lblLabelHighlightColour; } }
        private System.Windows.Forms.CheckBox checkBoxDisplayLine { get { return this.chkDisplayRoute; } }
        /// <summary>
        /// Both line panels are the Line tab's group boxes, typed GroupBox.
        /// </summary>
        private System.Windows.Forms.GroupBox panelLineWidth { get { return this.gbLineStyle; } }
        private System.Windows.Forms.GroupBox panelLineColour { get { return this.gbLineColour; } }
        private System.Windows.Forms.TrackBar comboBoxLineWidth { get { return this.tbLineWidth; } }
        private System.Windows.Forms.Label labelLineWidth { get { return this.lblLineWidthValue; } }
        private System.Windows.Forms.ColorDialog colorDialogLine { get { return this.cdLineColour; } }
        private System.Windows.Forms.Label labelLine { get { return this.lblLineColour; } }
        private System.Windows.Forms.CheckBox checkBoxFilterDataPoints { get { return this.chkFilterLog; } }
        private System.Windows.Forms.ComboBox comboBoxFilterPrecision { get { return this.cbFilterPrecision; } }
        /// <summary>
        /// Returns nudSatellites, whose ValueChanged is hooked to
        /// comboBoxFilterSatellites_SelectedIndexChanged.
        /// </summary>
        private System.Windows.Forms.NumericUpDown comboBoxFilterSatellites { get { return this.nudSatellites; } }
        private System.Windows.Forms.Label labelFilterSatellites { get { return this.tbSatelliteNumber; } }
        private System.Windows.Forms.NumericUpDown comboBoxFilterSample { get { return this.nudSample; } }
        /// <summary>
        /// Returns tbSampleNumber, the Label beside nudSample.
        /// </summary>
        private System.Windows.Forms.Label labelFilterSample { get { return this.tbSampleNumber; } }

        #endregion
    }
}
