/*
 * Maps each KML export option to one named registry value, read through GetValue with a fallback
 * default and written through SetValue. Every option is a Get/Set pair sharing one key literal, so
 * the key string, not the method name, is what ties a setting to what was saved before. All values
 * travel as strings: check boxes as Boolean.TrueString or Boolean.FalseString, numbers as decimal
 * text that callers parse. These methods pass values on unchanged, so ranges such as 0 to 255 are
 * kept by whatever calls the setters.
 */
using System;

namespace LorbeBex.CatRegistry
{
    #region Documentation Tags
    /// <summary>
    /// The options of the KML export (KMLOptionsForm), kept under the suite's registry key like
    /// the other settings. Each getter gives a default that the form can show when the value is
    /// absent: check boxes "True" or "False", colour channels "0" to "255", scales in tenths
    /// within the form's track bars, and a precision the form lists.
    /// </summary>
    #endregion
    public partial class CatRegistry
    {
        // Stored tag format that selects XML balloon tags; the form stores "1" or "2".
        public const string KML_TAG_XML = "1";
        // Stored label format that selects the match number; the form stores "1" or "2".
        public const string KML_LABEL_MATCH_NUMBER = "1";
        // The icon list file, appended to the data folder (which has no trailing separator).
        public const string KML_ICON_DIR = "/KmlIcons.xml";
        // Tags of the special-field choices.
        public const string KML_FILE_Z = "Z";
        /// <summary>
        /// This is the default of KmlSpecialField, so until one of the tags beside it is stored, no
        /// special field is chosen.
        /// </summary>
        public const string KML_NO_VALUE = "None";
        /// <summary>
        /// "Z" and "U" are the other values KmlSpecialField can hold. Values already saved keep the
        /// old tag text, so changing a tag here leaves stored settings holding the previous one.
        /// </summary>
        public const string KML_FILE_U = "U";

        #region Data fields

        /// <summary>
        /// Every data-field option in this region falls back to Boolean.TrueString ("True"), so a
        /// key never saved reads as a ticked box. The getter and setter of a pair must keep the
        /// same key literal, or saved choices are read back as the default.
        /// </summary>
        public bool GetKmlDataDOPStatus(ref string value) { return GetValue("KmlDataDOPStatus", Boolean.TrueString, ref value); }
        public bool SetKmlDataDOPStatus(string value) { return SetValue("KmlDataDOPStatus", value); }
        public bool GetKmlDataBatteryStatus(ref string value) { return GetValue("KmlDataBatteryStatus", Boolean.TrueString, ref value); }
        public bool SetKmlDataBatteryStatus(string value) { return SetValue("KmlDataBatteryStatus", value); }
        public bool GetKmlDataBladeAngle(ref string value) { return GetValue("KmlDataBladeAngle", Boolean.TrueString, ref value); }
        public bool SetKmlDataBladeAngle(string value) { return SetValue("KmlDataBladeAngle", value); }
        public bool GetKmlDataPaddleAngle(ref string value) { return GetValue("KmlDataPaddleAngle", Boolean.TrueString, ref value); }
        public bool SetKmlDataPaddleAngle(string value) { return SetValue("KmlDataPaddleAngle", value); }
        public bool GetKmlDataTiltWarning(ref string value) { return GetValue("KmlDataTiltWarning", Boolean.TrueString, ref value); }
        public bool SetKmlDataTiltWarning(string value) { return SetValue("KmlDataTiltWarning", value); }
        public bool GetKmlDataOverloadWarning(ref string value) { return GetValue("KmlDataOverloadWarning", Boolean.TrueString, ref value); }
        public bool SetKmlDataOverloadWarning(string value) { return SetValue("KmlDataOverloadWarning", value); }
        public bool GetKmlDataUserWarning(ref string value) { return GetValue("KmlDataUserWarning", Boolean.TrueString, ref value); }
        public bool SetKmlDataUserWarning(string value) { return SetValue("KmlDataUserWarning", value); }
        public bool GetKmlDataStrikeAlertWarning(ref string value) { return GetValue("KmlDataStrikeAlertWarning", Boolean.TrueString, ref value); }
        public bool SetKmlDataStrikeAlertWarning(string value) { return SetValue("KmlDataStrikeAlertWarning", value); }
        /// <summary>
        /// There are four audio-indicator options, one for each LocatorData audio byte (power,
        /// radio, Genny33, GennyHF), rather than one for the single AudioIndicator byte of the unit
        /// record.
        /// </summary>
        public bool GetKmlDataPowerAudioIndicator(ref string value) { return GetValue("KmlDataPowerAudioIndicator", Boolean.TrueString, ref value); }
        public bool SetKmlDataPowerAudioIndicator(string value) { return SetValue("KmlDataPowerAudioIndicator", value); }
        public bool GetKmlDataRadioAudioIndicator(ref string value) { return GetValue("KmlDataRadioAudioIndicator", Boolean.TrueString, ref value); }
        public bool SetKmlDataRadioAudioIndicator(string value) { return SetValue("KmlDataRadioAudioIndicator", value); }
        public bool GetKmlDataGenny33AudioIndicator(ref string value) { return GetValue("KmlDataGenny33AudioIndicator", Boolean.TrueString, ref value); }
        public bool SetKmlDataGenny33AudioIndicator(string value) { return SetValue("KmlDataGenny33AudioIndicator", value); }
        public bool GetKmlDataGennyHFAudioIndicator(ref string value) { return GetValue("KmlDataGennyHFAudioIndicator", Boolean.TrueString, ref value); }
        public bool SetKmlDataGennyHFAudioIndicator(string value) { return SetValue("KmlDataGennyHFAudioIndicator", value); }
        public bool GetKmlDataLineSonde(ref string value) { return GetValue("KmlDataLineSonde", Boolean.TrueString, ref value); }
        public bool SetKmlDataLineSonde(string value) { return SetValue("KmlDataLineSonde", value); }
        public bool GetKmlDataOperatingMode(ref string value) { return GetValue("KmlDataOperatingMode", Boolean.TrueString, ref value); }
        public bool SetKmlDataOperatingMode(string value) { return SetValue("KmlDataOperatingMode", value); }
        /// <summary>
        /// SensitivityControl is the LocatorData name of the value the unit record calls
        /// SensitivityPot.
        /// </summary>
        public bool GetKmlDataSensitivityControl(ref string value) { return GetValue("KmlDataSensitivityControl", Boolean.TrueString, ref value); }
        public bool SetKmlDataSensitivityControl(string value) { return SetValue("KmlDataSensitivityControl", value); }
        public bool GetKmlDataPowerSignal(ref string value) { return GetValue("KmlDataPowerSignal", Boolean.TrueString, ref value); }
        public bool SetKmlDataPowerSignal(string value) { return SetValue("KmlDataPowerSignal", value); }
        public bool GetKmlDataRadioSignal(ref string value) { return GetValue("KmlDataRadioSignal", Boolean.TrueString, ref value); }
        public bool SetKmlDataRadioSignal(string value) { return SetValue("KmlDataRadioSignal", value); }
        public bool GetKmlDataGenny33Signal(ref string value) { return GetValue("KmlDataGenny33Signal", Boolean.TrueString, ref value); }
        public bool SetKmlDataGenny33Signal(string value) { return SetValue("KmlDataGenny33Signal", value); }
        public bool GetKmlDataGennyHFSignal(ref string value) { return GetValue("KmlDataGennyHFSignal", Boolean.TrueString, ref value); }
        public bool SetKmlDataGennyHFSignal(string value) { return SetValue("KmlDataGennyHFSignal", value); }
        public bool GetKmlDataSignalStrength(ref string value) { return GetValue("KmlDataSignalStrength", Boolean.TrueString, ref value); }
        public bool SetKmlDataSignalStrength(string value) { return SetValue("KmlDataSignalStrength", value); }
        public bool GetKmlDataDepth(ref string value) { return GetValue("KmlDataDepth", Boolean.TrueString, ref value); }
        public bool SetKmlDataDepth(string value) { return SetValue("KmlDataDepth", value); }
        /// <summary>
        /// Only the GPS record layout reads the RTC-updated flag, from byte 62; its option still
        /// defaults to "True" like every other data field.
        /// </summary>
        public bool GetKmlDataRTCUpdated(ref string value) { return GetValue("KmlDataRTCUpdated", Boolean.TrueString, ref value); }
        public bool SetKmlDataRTCUpdated(string value) { return SetValue("KmlDataRTCUpdated", value); }

        #endregion

        #region Tag style

        /// <summary>
        /// Tag format falls back to KML_TAG_XML, so an unsaved format reads as the string "1", not
        /// a bool.
        /// </summary>
        public bool GetKmlTagFormat(ref string value) { return GetValue("KmlTagFormat", KML_TAG_XML, ref value); }
        public bool SetKmlTagFormat(string value) { return SetValue("KmlTagFormat", value); }
        /// <summary>
        /// Header colour falls back to 0 on all three channels, which is black.
        /// </summary>
        public bool GetKmlTagHeaderColourRed(ref string value) { return GetValue("KmlTagHeaderColourRed", "0", ref value); }
        /// <summary>
        /// The setter names put Colour before Header while the getters put it after, but both use
        /// the key KmlTagHeaderColourRed; the same holds for the other five tag colour setters.
        /// </summary>
        public bool SetKmlTagColourHeaderRed(string value) { return SetValue("KmlTagHeaderColourRed", value); }
        public bool GetKmlTagHeaderColourGreen(ref string value) { return GetValue("KmlTagHeaderColourGreen", "0", ref value); }
        public bool SetKmlTagColourHeaderGreen(string value) { return SetValue("KmlTagHeaderColourGreen", value); }
        public bool GetKmlTagHeaderColourBlue(ref string value) { return GetValue("KmlTagHeaderColourBlue", "0", ref value); }
        public bool SetKmlTagColourHeaderBlue(string value) { return SetValue("KmlTagHeaderColourBlue", value); }
        public bool GetKmlTagLocateDataColourRed(ref string value) { return GetValue("KmlTagLocateDataColourRed", "0", ref value); }
        public bool SetKmlTagColourLocateDataRed(string value) { return SetValue("KmlTagLocateDataColourRed", value); }
        public bool GetKmlTagLocateDataColourGreen(ref string value) { return GetValue("KmlTagLocateDataColourGreen", "0", ref value); }
        public bool SetKmlTagColourLocateDataGreen(string value) { return SetValue("KmlTagLocateDataColourGreen", value); }
        /// <summary>
        /// Locate-data colour falls back to red 0, green 0, blue 128, a dark blue; only this blue
        /// channel differs from the header default.
        /// </summary>
        public bool GetKmlTagLocateDataColourBlue(ref string value) { return GetValue("KmlTagLocateDataColourBlue", "128", ref value); }
        public bool SetKmlTagColourLocateDataBlue(string value) { return SetValue("KmlTagLocateDataColourBlue", value); }

        #endregion

        #region Icon

        /// <summary>
        /// The icon is kept as a display name with the fallback "Yellow pushpin", while its file
        /// path goes under a separate key through SetKmlIconPath.
        /// </summary>
        public bool GetKmlIconName(ref string value) { return GetValue("KmlIconName", "Yellow pushpin", ref value); }
        public bool SetKmlIconName(string value) { return SetValue("KmlIconName", value); }
        public bool SetKmlIconPath(string value) { return SetValue("KmlIconPath", value); }
        /// <summary>
        /// Scales are stored in tenths: the fallback "10" means 1.0, so a stored "15" would mean
        /// 1.5.
        /// </summary>
        public bool GetKmlIconScale(ref string value) { return GetValue("KmlIconScale", "10", ref value); }
        public bool SetKmlIconScale(string value) { return SetValue("KmlIconScale", value); }
        /// <summary>
        /// The normal icon colour falls back to 255 on all three channels, which is white.
        /// </summary>
        public bool GetKmlIconColourNormalRed(ref string value) { return GetValue("KmlIconColourNormalRed", "255", ref value); }
        public bool SetKmlIconColourNormalRed(string value) { return SetValue("KmlIconColourNormalRed", value); }
        public bool GetKmlIconColourNormalGreen(ref string value) { return GetValue("KmlIconColourNormalGreen", "255", ref value); }
        public bool SetKmlIconColourNormalGreen(string value) { return SetValue("KmlIconColourNormalGreen", value); }
        public bool GetKmlIconColourNormalBlue(ref string value) { return GetValue("KmlIconColourNormalBlue", "255", ref value); }
        public bool SetKmlIconColourNormalBlue(string value) { return SetValue("KmlIconColourNormalBlue", value); }
        public bool GetKmlIconColourHighlightRed(ref string value) { return GetValue("KmlIconColourHighlightRed", "255", ref value); }
        public bool SetKmlIconColourHighlightRed(string value) { return SetValue("KmlIconColourHighlightRed", value); }
        public bool GetKmlIconColourHighlightGreen(ref string value) { return GetValue("KmlIconColourHighlightGreen", "255", ref value); }
        public bool SetKmlIconColourHighlightGreen(string value) { return SetValue("KmlIconColourHighlightGreen", value); }
        /// <summary>
        /// The highlight colour falls back to 255,255,0, full red and green with no blue, which is
        /// yellow; only this blue channel differs from the normal colour.
        /// </summary>
        public bool GetKmlIconColourHighlightBlue(ref string value) { return GetValue("KmlIconColourHighlightBlue", "0", ref value); }
        public bool SetKmlIconColourHighlightBlue(string value) { return SetValue("KmlIconColourHighlightBlue", value); }

        #endregion

        #region Special points

        /// <summary>
        /// Special points fall back to KML_NO_VALUE until the form stores KML_FILE_Z or KML_FILE_U
        /// here.
        /// </summary>
        public bool GetKmlSpecialField(ref string value) { return GetValue("KmlSpecialField", KML_NO_VALUE, ref value); }
        public bool SetKmlSpecialField(string value) { return SetValue("KmlSpecialField", value); }
        /// <summary>
        /// Special points have their own icon name, falling back to "Red pushpin", and their own
        /// path key, KmlSpecialPath.
        /// </summary>
        public bool GetKmlSpecialName(ref string value) { return GetValue("KmlSpecialName", "Red pushpin", ref value); }
        public bool SetKmlSpecialName(string value) { return SetValue("KmlSpecialName", value); }
        public bool SetKmlSpecialPath(string value) { return SetValue("KmlSpecialPath", value); }
        /// <summary>
        /// Special scale falls back to "15", which is 1.5 in tenths, half again the normal icon's
        /// 1.0.
        /// </summary>
        public bool GetKmlSpecialScale(ref string value) { return GetValue("KmlSpecialScale", "15", ref value); }
        public bool SetKmlSpecialScale(string value) { return SetValue("KmlSpecialScale", value); }
        /// <summary>
        /// The normal special colour falls back to 255,0,0, pure red.
        /// </summary>
        public bool GetKmlSpecialColourNormalRed(ref string value) { return GetValue("KmlSpecialColourNormalRed", "255", ref value); }
        public bool SetKmlSpecialColourNormalRed(string value) { return SetValue("KmlSpecialColourNormalRed", value); }
        public bool GetKmlSpecialColourNormalGreen(ref string value) { return GetValue("KmlSpecialColourNormalGreen", "0", ref value); }
        public bool SetKmlSpecialColourNormalGreen(string value) { return SetValue("KmlSpecialColourNormalGreen", value); }
        public bool GetKmlSpecialColourNormalBlue(ref string value) { return GetValue("KmlSpecialColourNormalBlue", "0", ref value); }
        public bool SetKmlSpecialColourNormalBlue(string value) { return SetValue("KmlSpecialColourNormalBlue", value); }
        public bool GetKmlSpecialColourHighlightRed(ref string value) { return GetValue("KmlSpecialColourHighlightRed", "255", ref value); }
        public bool SetKmlSpecialColourHighlightRed(string value) { return SetValue("KmlSpecialColourHighlightRed", value); }
        /// <summary>
        /// The special highlight falls back to 255,128,0: full red, half green and no blue, an
        /// orange.
        /// </summary>
        public bool GetKmlSpecialColourHighlightGreen(ref string value) { return GetValue("KmlSpecialColourHighlightGreen", "128", ref value); }
        public bool SetKmlSpecialColourHighlightGreen(string value) { return SetValue("KmlSpecialColourHighlightGreen", value); }
        public bool GetKmlSpecialColourHighlightBlue(ref string value) { return GetValue("KmlSpecialColourHighlightBlue", "0", ref value); }
        public bool SetKmlSpecialColourHighlightBlue(string value) { return SetValue("KmlSpecialColourHighlightBlue", value); }

        #endregion

        #region Label

        /// <summary>
        /// KmlLabelFormat falls back to KML_LABEL_MATCH_NUMBER ("1"). It is a separate key from
        /// KmlTagFormat, though both default to the string "1".
        /// </summary>
        public bool GetKmlLabelFormat(ref string value) { return GetValue("KmlLabelFormat", KML_LABEL_MATCH_NUMBER, ref value); }
        public bool SetKmlLabelFormat(string value) { return SetValue("KmlLabelFormat", value); }
        /// <summary>
        /// Label opacity falls back to 255, the top of the 0 to 255 channel range.
        /// </summary>
        public bool GetKmlLabelColourOpacity(ref string value) { return GetValue("KmlLabelColourOpacity", "255", ref value); }
        public bool SetKmlLabelColourOpacity(string value) { return SetValue("KmlLabelColourOpacity", value); }
        /// <summary>
        /// Label scale, like the icon scale, falls back to "10", which is 1.0 in tenths.
        /// </summary>
        public bool GetKmlLabelScale(ref string value) { return GetValue("KmlLabelScale", "10", ref value); }
        public bool SetKmlLabelScale(string value) { return SetValue("KmlLabelScale", value); }
        /// <summary>
        /// Labels fall back to white (255,255,255) when normal and black (0,0,0) when highlighted.
        /// </summary>
        public bool GetKmlLabelColourNormalRed(ref string value) { return GetValue("KmlLabelColourNormalRed", "255", ref value); }
        public bool SetKmlLabelColourNormalRed(string value) { return SetValue("KmlLabelColourNormalRed", value); }
        public bool GetKmlLabelColourNormalGreen(ref string value) { return GetValue("KmlLabelColourNormalGreen", "255", ref value); }
        public bool SetKmlLabelColourNormalGreen(string value) { return SetValue("KmlLabelColourNormalGreen", value); }
        public bool GetKmlLabelColourNormalBlue(ref string value) { return GetValue("KmlLabelColourNormalBlue", "255", ref value); }
        public bool SetKmlLabelColourNormalBlue(string value) { return SetValue("KmlLabelColourNormalBlue", value); }
        public bool GetKmlLabelColourHighlightRed(ref string value) { return GetValue("KmlLabelColourHighlightRed", "0", ref value); }
        public bool SetKmlLabelColourHighlightRed(string value) { return SetValue("KmlLabelColourHighlightRed", value); }
        public bool GetKmlLabelColourHighlightGreen(ref string value) { return GetValue("KmlLabelColourHighlightGreen", "0", ref value); }
        public bool SetKmlLabelColourHighlightGreen(string value) { return SetValue("KmlLabelColourHighlightGreen", value); }
        public bool GetKmlLabelColourHighlightBlue(ref string value) { return GetValue("KmlLabelColourHighlightBlue", "0", ref value); }
        public bool SetKmlLabelColourHighlightBlue(string value) { return SetValue("KmlLabelColourHighlightBlue", value); }

        #endregion

        #region Route line

        /// <summary>
        /// The route line reads as on unless "False" has been saved.
        /// </summary>
        public bool GetKmlDisplayLine(ref string value) { return GetValue("KmlDisplayLine", Boolean.TrueString, ref value); }
        public bool SetKmlDisplayLine(string value) { return SetValue("KmlDisplayLine", value); }
        /// <summary>
        /// Line width falls back to "2".
        /// </summary>
        public bool GetKmlLineWidth(ref string value) { return GetValue("KmlLineWidth", "2", ref value); }
        public bool SetKmlLineWidth(string value) { return SetValue("KmlLineWidth", value); }
        /// <summary>
        /// Line colour falls back to 0,0,255, which is pure blue.
        /// </summary>
        public bool GetKmlLineColourRed(ref string value) { return GetValue("KmlLineColourRed", "0", ref value); }
        public bool SetKmlLineColourRed(string value) { return SetValue("KmlLineColourRed", value); }
        public bool GetKmlLineColourGreen(ref string value) { return GetValue("KmlLineColourGreen", "0", ref value); }
        public bool SetKmlLineColourGreen(string value) { return SetValue("KmlLineColourGreen", value); }
        public bool GetKmlLineColourBlue(ref string value) { return GetValue("KmlLineColourBlue", "255", ref value); }
        public bool SetKmlLineColourBlue(string value) { return SetValue("KmlLineColourBlue", value); }

        #endregion

        #region Filter

        /// <summary>
        /// KmlFilterDataLogs is the only check-box option in this file that falls back to
        /// Boolean.FalseString, so filtering reads as off until "True" is saved.
        /// </summary>
        public bool GetKmlFilterDataLogs(ref string value) { return GetValue("KmlFilterDataLogs", Boolean.FalseString, ref value); }
        public bool SetKmlFilterDataLogs(string value) { return SetValue("KmlFilterDataLogs", value); }
        /// <summary>
        /// The filter values fall back to "10" for precision, "4" for satellites and "1" for
        /// sample, and are stored and returned as text for the caller to parse.
        /// </summary>
        public bool GetKmlFilterPrecision(ref string value) { return GetValue("KmlFilterPrecision", "10", ref value); }
        public bool SetKmlFilterPrecision(string value) { return SetValue("KmlFilterPrecision", value); }
        public bool GetKmlFilterSatellites(ref string value) { return GetValue("KmlFilterSatellites", "4", ref value); }
        public bool SetKmlFilterSatellites(string value) { return SetValue("KmlFilterSatellites", value); }
        public bool GetKmlFilterSample(ref string value) { return GetValue("KmlFilterSample", "1", ref value); }
        public bool SetKmlFilterSample(string value) { return SetValue("KmlFilterSample", value); }

        #endregion
    }
}
