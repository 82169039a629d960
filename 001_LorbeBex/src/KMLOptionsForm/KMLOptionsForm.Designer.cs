using System;
using System.Windows.Forms;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Xml.Serialization;

using LorbeBex.Utilities;
using LorbeBex.ExceptionLog;
using LorbeBex.LanguageData;

namespace LorbeBex.KMLOptionsForm {
    public partial class KMLOptionsForm {
        private void LocalizeControls(object sender, EventArgs e) {
            try {
                //system
                this.Text = LanguageData.LanguageData.Instance.GetTagFromName("LNG_TEXT_OPTIONS", "Options");
                this.checkBoxEnableLogFile.Text = LanguageData.LanguageData.Instance.GetTagFromName("LNG_TEXT_OPTIONS_ENABLE_LOG_FILE", "Enable logfile");
                this.checkBoxDisplaySensorData.Text = LanguageData.LanguageData.Instance.GetTagFromName("LNG_TEXT_OPTIONS_DISPLAY_SENSOR_DATA", "Display sensordata");

                string strCheckBoxEnableLogFileToolTip = LanguageData.LanguageData.Instance.GetTagFromName("LNG_TEXT_OPTIONS_ENABLE_LOG_FILE_TOOLTIP", "Creates a logfile with all incomming sensordata. Logs are stored in the programs folder.");
                this.toolTip.SetToolTip(this.checkBoxEnableLogFile, strCheckBoxEnableLogFileToolTip);
                string strCheckBoxDisplaySensorDataToolTip = LanguageData.LanguageData.Instance.GetTagFromName("LNG_TEXT_OPTIONS_DISPLAY_SENSOR_DATA_TOOLTIP", "Displays packages from the mobile lab in the debug window");
                this.toolTip.SetToolTip(this.checkBoxDisplaySensorData, strCheckBoxDisplaySensorDataToolTip);

                this.groupBoxLanguage.Text = LanguageData.LanguageData.Instance.GetTagFromName("LNG_TEXT_LANGUAGE", "Language");
                this.checkBoxChangeLanguageAtStart.Text = LanguageData.LanguageData.Instance.GetTagFromName("LNG_TEXT_CHANGE_LANGUAGE_AFTER_STARTUP", "Change language after startup");

                //sensor chart
                this.groupBox3.Text = LanguageData.LanguageData.Instance.GetTagFromName("LNG_TEXT_SENSOR_CHART", "Sensor-chart");
                this.checkBoxUseArtificialMin.Text = LanguageData.LanguageData.Instance.GetTagFromName("LNG_TEXT_ARTIFICIAL_MINIMUM", "Artificial minimum");
                this.checkBoxUseArtificialMax.Text = LanguageData.LanguageData.Instance.GetTagFromName("LNG_TEXT_ARTIFICIAL_MAXIMUM", "Artificial maximum (20 kWh)");
                this.checkBoxShowTransparentCurve.Text = LanguageData.LanguageData.Instance.GetTagFromName("LNG_TEXT_SHOW_TRANSPARENT_CURVE", "Show transparent curve");

                //Power -10 plant conduction loss
                this.groupBox12.Text = LanguageData.LanguageData.Instance.GetTagFromName("LNG_TEXT_MEDIUM_MEASUREMENT", "Medium Measurements: Power -10 plant conduction");

                this.localizedControl01.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(34427), ResourceStrings.GetString(2815));
                this.localizedControl02.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(34524), ResourceStrings.GetString(2836));
                this.localizedControl03.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(34629), ResourceStrings.GetString(2865));
                this.localizedControl04.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(34728), ResourceStrings.GetString(34829));
                this.localizedControl05.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(34852), ResourceStrings.GetString(3037));
                this.localizedControl06.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(34969), ResourceStrings.GetString(2913));
                this.localizedControl07.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(35070), ResourceStrings.GetString(2938));
                this.localizedControl08.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(35179), ResourceStrings.GetString(35296));
                this.localizedControl09.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(35341), ResourceStrings.GetString(35462));
                this.localizedControl10.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(35517), ResourceStrings.GetString(3172));
                this.localizedControl11.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(35638), ResourceStrings.GetString(3221));
                this.localizedControl12.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(35735), ResourceStrings.GetString(2971));
                this.localizedControl13.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(35836), ResourceStrings.GetString(2996));
                this.localizedControl14.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(35951), ResourceStrings.GetString(3242));
                this.localizedControl15.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(36056), ResourceStrings.GetString(3271));
                this.localizedControl16.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(36171), ResourceStrings.GetString(3310));
                this.localizedControl17.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(36272), ResourceStrings.GetString(3335));
                this.localizedControl18.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(36373), ResourceStrings.GetString(36478));
                this.localizedControl19.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(36515), ResourceStrings.GetString(3391));
                this.localizedControl20.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(36620), ResourceStrings.GetString(3422));
                this.localizedControl21.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(36727), ResourceStrings.GetString(3453));
                this.localizedControl22.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(36816), ResourceStrings.GetString(3464));
                this.localizedControl23.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(36915), ResourceStrings.GetString(27759));
                this.localizedControl24.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(37012), ResourceStrings.GetString(37121));
                this.checkBoxUseA1MinusTen.Text = LanguageData.LanguageData.Instance.GetTagFromName("LNG_TEXT_USE_A1_MINUS_TEN_MEDIUM_MEASUREMENTS", "Correct A1 minus 10%");
                this.comboBoxPower.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(37241), ResourceStrings.GetString(37348));
                this.buttonRangesColorMarker.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(37377), ResourceStrings.GetString(37482));
                this.buttonRangesColorWithoutSensorData.Text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("LNG_TEXT_COLOR", "Color");
                this.localizedControl25.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(37610), ResourceStrings.GetString(27446));
                this.localizedControl26.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(37723), ResourceStrings.GetString(27327));
                this.localizedControl27.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(37828), ResourceStrings.GetString(27255));
                this.localizedControl28.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(37947), ResourceStrings.GetString(27327));
                this.localizedControl29.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(38058), ResourceStrings.GetString(28531));
                this.localizedControl30.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(38157), ResourceStrings.GetString(27594));
                this.localizedControl31.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(38254), ResourceStrings.GetString(31611));
                this.localizedControl32.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(38355), ResourceStrings.GetString(27446));
                this.localizedControl33.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(38474), ResourceStrings.GetString(27327));
                this.localizedControl34.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(38585), ResourceStrings.GetString(27255));
                this.localizedControl35.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(38710), ResourceStrings.GetString(27327));
                this.localizedControl36.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(38827), ResourceStrings.GetString(28531));
                this.localizedControl37.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(38932), ResourceStrings.GetString(27594));
                this.localizedControl38.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(39035), ResourceStrings.GetString(27759));
                this.localizedControl39.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(39126), ResourceStrings.GetString(27899));
                this.localizedControl40.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(39233), ResourceStrings.GetString(39348));
                this.localizedControl41.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(39375), ResourceStrings.GetString(27446));
                this.localizedControl42.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(39490), ResourceStrings.GetString(27327));
                this.localizedControl43.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(39597), ResourceStrings.GetString(27255));
                this.localizedControl44.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(39718), ResourceStrings.GetString(27327));
                this.localizedControl45.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(39831), ResourceStrings.GetString(39924));
                this.localizedControl46.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(39949), ResourceStrings.GetString(27594));

                string strToolTipTarget1 = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(40048), ResourceStrings.GetString(40159));
                toolTip.SetToolTip(this.toolTipTarget1, strToolTipTarget1);

                this.localizedControl47.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(40230), ResourceStrings.GetString(30362));
                this.localizedControl48.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(40331), ResourceStrings.GetString(27327));
                this.localizedControl49.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(40430), ResourceStrings.GetString(30459));
                this.localizedControl50.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(40523), ResourceStrings.GetString(2631));

                string strToolTipTarget2 = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(40620), ResourceStrings.GetString(40731));
                toolTip.SetToolTip(this.toolTipTarget2, strToolTipTarget2);

                this.localizedControl51.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(40760), ResourceStrings.GetString(40867));
                this.localizedControl52.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(40922), ResourceStrings.GetString(30983));
                this.localizedControl53.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(41033), ResourceStrings.GetString(31165));
                this.localizedControl54.Text = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(41142), ResourceStrings.GetString(30787));

                string strToolTipControl52 = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(41245), ResourceStrings.GetString(41370));
                toolTip.SetToolTip(this.localizedControl52, strToolTipControl52);
                string strToolTipControl51 = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(41437), ResourceStrings.GetString(40867));
                toolTip.SetToolTip(this.localizedControl51, strToolTipControl51);
                string strToolTipControl53 = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(41558), ResourceStrings.GetString(41681));
                toolTip.SetToolTip(this.localizedControl53, strToolTipControl53);
                string strToolTipControl54 = LanguageData.LanguageData.Instance.GetTagFromName(ResourceStrings.GetString(41756), ResourceStrings.GetString(41873));
                toolTip.SetToolTip(this.localizedControl54, strToolTipControl54);
            } catch (Exception ex) {
                ExceptionLog.ExceptionLog.Instance.Write("KMLOptionsForm KMLOptionsForm_Load", ex);
            }
        }

        void OnEnableCheckChangedPrimary(object sender, EventArgs e) {
            try {
                this.comboBoxPower.Enabled = this.checkBoxUseA1MinusTen.Checked;
            } catch (Exception ex) {
                ExceptionLog.ExceptionLog.Instance.Write("KMLOptionsForm comboBoxUseA1MinusTen_CheckedChanged", ex);
            }
        }

        void OnEnableCheckChangedSecondary(object sender, EventArgs e) {
            try {
                this.comboBoxPower.Enabled = this.checkBoxUseA1MinusTen.Checked;
            } catch (Exception ex) {
                ExceptionLog.ExceptionLog.Instance.Write("KMLOptionsForm comboBoxUseA1MinusTen_CheckedChanged", ex);
            }
        }

        /******************************************************/
        //sensor ranges

        void PickForeAndBackColor(object sender, EventArgs e) {
            try {
                DialogResult dlgResult = this.colorDialogMarker.ShowDialog();

                if (dlgResult == DialogResult.OK) {
                    this.buttonRangesColorMarker.ForeColor = this.colorDialogMarker.Color;
                    this.buttonRangesColorMarkerLabel.BackColor = this.colorDialogMarker.Color;
                }
            } catch (Exception ex) {
                ExceptionLog.ExceptionLog.Instance.Write("KMLOptionsForm buttonRangesColorMarker_Click", ex);
            }
        }

        void PickSecondaryForeAndBackColor(object sender, EventArgs e) {
            try {
                DialogResult dlgResult = this.colorDialogWithoutSensorData.ShowDialog();

                if (dlgResult == DialogResult.OK) {
                    this.buttonRangesColorWithoutSensorData.ForeColor = this.colorDialogWithoutSensorData.Color;
                    this.buttonSensorNotExisting.BackColor = this.colorDialogWithoutSensorData.Color;
                }
            } catch (Exception ex) {
                ExceptionLog.ExceptionLog.Instance.Write("KMLOptionsForm buttonRangesColorWithoutSensorData_Click", ex);
            }
        }
    }
}
