/*
 * Fills the captions of a configuration user control with text from LanguageData and keeps three
 * date labels in step with the date format held by CatRegistry. SetLanguages sets every caption
 * and tooltip and puts the current format's pattern string into the date labels. DateTimeEvent
 * rewrites those labels when the date format changes and stores the new time zone in a field.
 * ClearScreen disables the input panels, empties the fields and resets the date labels to the
 * pattern string. Each of these three methods catches any exception and logs it to ExceptionLog,
 * so a failure can leave the control partly updated instead of passing the error on.
 */
namespace CatManager.ConfigurationForm
{
	using System;
	using System.Windows.Forms;

	using LorbeBex;
	using LorbeBex.CommonData;
	using LorbeBex.CatRegistry;
	using LorbeBex.Utilities;
	using LorbeBex.LanguageData;
	using LorbeBex.ExceptionLog;

	public partial class ConfigurationForm : System.Windows.Forms.UserControl
	{
		private void downloadButton_Click(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// The (sender, EventArgs) signature lets this be attached directly as an event handler;
		/// neither argument is read. Each lookup passes a tag name and, as the second argument, the
		/// text to show by default.
		/// </summary>
		public void SetLanguages(object sender, EventArgs e)
		{
			// One try block covers all assignments, so an exception in any lookup skips every
			// caption after it, and those controls keep their previous text.
			try
			{
				downloadButton.Text = LanguageData.Instance.GetTagFromName("tsb_name_ApplySetting", "保存");
				downloadButton.ToolTipText = LanguageData.Instance.GetTagFromName("tsb_tooltip_ApplySetting", "設定を有効にして保存します。");
				gpsResetButton.Text = LanguageData.Instance.GetTagFromName("tsb_name_ExportSetting", "Export");
				gpsResetButton.ToolTipText = LanguageData.Instance.GetTagFromName("tsb_tooltip_ExportSettings", "Export the setting in a csv file.");
				strikeAlertLabel.Text = LanguageData.Instance.GetTagFromName("grp_name_Resources", "リソース");
				strikeAlertOnRadio.Text = LanguageData.Instance.GetTagFromName("rbt_name_Disuse", "使用廃止");
				strikeAlertOffRadio.Text = LanguageData.Instance.GetTagFromName("rbt_name_DestructionCombustion", "使用する");
				baudRateLabel.Text = LanguageData.Instance.GetTagFromName("lbl_name_LicenseEndDate", "期限");
				generalLabel.Text = LanguageData.Instance.GetTagFromName("grp_name_CatalogHubIDSetting", "カタログハブID設定");
				calSafeOnRadio.Text = LanguageData.Instance.GetTagFromName("rab_name_Caseless", "使用廃止");
				calSafeOffRadio.Text = LanguageData.Instance.GetTagFromName("rbt_name_Button", "使用する");
				swingWarningLabel.Text = LanguageData.Instance.GetTagFromName("lbl_name_LicenseKey", "ライセンスキー");
				swingWarningOnRadio.Text = LanguageData.Instance.GetTagFromName("rbt_name_Grinding", "使用廃止");
				swingWarningOffRadio.Text = LanguageData.Instance.GetTagFromName("rbt_name_Burnning", "使用する");
				bluetoothLabel.Text = LanguageData.Instance.GetTagFromName("lbl_name_CatalogHubUser", "カタログハブユーザー");
				bluetoothOnRadio.Text = LanguageData.Instance.GetTagFromName("rbt_name_DangerousWaste", "使用廃止");
				bluetoothOffRadio.Text = LanguageData.Instance.GetTagFromName("rbt_name_Use", "使用する");
				statusUnitLabel.Text = LanguageData.Instance.GetTagFromName("lbl_name_DataSourceCompanyName", "企業名");
				minuteLabel.Text = LanguageData.Instance.GetTagFromName("lbl_name_Packprice", "Packprice");
				gpsOnRadio.Text = LanguageData.Instance.GetTagFromName("rab_name_Packpiece", "使用廃止");
				gpsOffRadio.Text = LanguageData.Instance.GetTagFromName("rab_name_Piece", "使用する");
				descriptionLabel.Text = LanguageData.Instance.GetTagFromName("lbl_name_License", "ライセンス");
				dayLabel.Text = LanguageData.Instance.GetTagFromName("lbl_name_GrossWeight", "重さ");
				gpsRemainOnCaptionLabel.Text = LanguageData.Instance.GetTagFromName("lbl_name_1000Price", "1000 price");
				diagnosticOnRadio.Text = LanguageData.Instance.GetTagFromName("rab_name_Unit", "使用廃止");
				diagnosticOffRadio.Text = LanguageData.Instance.GetTagFromName("rbt_name_SerialNumber", "使用する");
				captionLabelFive.Text = LanguageData.Instance.GetTagFromName("lbl_name_UserId", "USERID");
				rtcShutdownOnRadio.Text = LanguageData.Instance.GetTagFromName("rab_name_Fatal", "使用廃止");
				rtcShutdownOffRadio.Text = LanguageData.Instance.GetTagFromName("rab_name_ErrorTemp", "使用する");
				saveHintLabel.Text = LanguageData.Instance.GetTagFromName("lbl_name_VatRate", "消費税率");
				hintLabel.Text = LanguageData.Instance.GetTagFromName("lbl_name_LicenseExpireNotification2", "間隔");
				logHintLabel.Text = LanguageData.Instance.GetTagFromName("lbl_name_Busylimit", "間隔リミット");
				logTitleLabel.Text = LanguageData.Instance.GetTagFromName("lbl_name_MaximumEstimateMonthlyRepairCost", "見積月数上限値 金額上限値");
				footnoteLabel.Text = LanguageData.Instance.GetTagFromName("lbl_name_Dateformat", "日付形式");
				footerLabel.Text = LanguageData.Instance.GetTagFromName("lbl_name_CatalogHubPassword", "カタログハブパスワード");
				statusLabel.Text = LanguageData.Instance.GetTagFromName("lib_name_syoudakugaiya", "承諾外です");
				gpsTitleLabel.Text = LanguageData.Instance.GetTagFromName("lbl_name_DataSourceName", "データベース名");
				blankLabel.Text = LanguageData.Instance.GetTagFromName("lbl_name_Password", "パスワード");

				// The format is read once and used for all three labels, so they show the format's
				// pattern string rather than a date; DateTimeEvent depends on this when it
				// compares label text against the old pattern.
				DateFormat df = CatRegistry.Instance.GetDateFormat();
				dateLabelOne.Text = Date.GetFormatString(df);
				dateLabelTwo.Text = Date.GetFormatString(df);
				dateLabel.Text = Date.GetFormatString(df);

				// Tooltips for the two text boxes go through the shared toolTip component rather
				// than a property on each control.
				string str = LanguageData.Instance.GetTagFromName("tt_tooltip_InquirySaveDiretry1", "カテゴリデータ、メーカーデータ、外部品名データを保存するディレクトリです。任意にディレクトリを選択することができます。言語基本情報等も含みます。");
				toolTip.SetToolTip(plantNumberTextBox, str);
				string str2 = LanguageData.Instance.GetTagFromName("tt_tooltip_InquirySaveDiretry2", "通信記録参照フォルダや、ＳＥ所有器材情報ファイルを保存するフォルダを指定できます。");
				toolTip.SetToolTip(freeTextTextBox, str2);
			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("言語設定中にエラーが発生: ", ex);
			}
		}
		public void Open()
		{
		}
		public void Close()
		{
		}
		// システム設定を監視
		public void DateTimeEvent(object source, CatManager.CatEvent.DateTimeEventArgs e)
		{
			try
			{
				// Both zones are parsed before any label is touched, so if either parse throws, no
				// label changes and the stored time zone stays as it was.
				TimeZoneInfo oldTimeZone = Utilities.GetTimeZoneFromString(e.mOldTimeZone);
				TimeZoneInfo newTimeZone = Utilities.GetTimeZoneFromString(e.mNewTimeZone);

				// Each label holds either the old format's pattern string, as SetLanguages or
				// ClearScreen left it, or an actual date written in the old format. A pattern is
				// swapped for the new pattern. Any other text is converted from the old format to
				// the new one.
				if (string.Compare(dateLabelOne.Text, Date.GetFormatString(e.mOldFormat)) == 0)
				{
					dateLabelOne.Text = Date.GetFormatString(e.mNewFormat);
				}
				else
				{
					string sDate = Date.ConvertStringDateFormat(dateLabelOne.Text, e.mOldFormat, e.mNewFormat);
					dateLabelOne.Text = sDate;
				}

				// Same rule as the first label: a pattern becomes the new pattern, and a date is
				// converted.
				if (string.Compare(dateLabelTwo.Text, Date.GetFormatString(e.mOldFormat)) == 0)
				{
					dateLabelTwo.Text = Date.GetFormatString(e.mNewFormat);
				}
				else
				{
					string sDate = Date.ConvertStringDateFormat(dateLabelTwo.Text, e.mOldFormat, e.mNewFormat);
					dateLabelTwo.Text = sDate;
				}

				// Same rule again for the third label.
				if (string.Compare(dateLabel.Text, Date.GetFormatString(e.mOldFormat)) == 0)
				{
					dateLabel.Text = Date.GetFormatString(e.mNewFormat);
				}
				else
				{
					string sDate = Date.ConvertStringDateFormat(dateLabel.Text, e.mOldFormat, e.mNewFormat);
					dateLabel.Text = sDate;
				}
				// The new zone is stored only after all three labels have been updated; if a
				// conversion throws, the field keeps the previous zone.
				this.newTimeZone = newTimeZone;
			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("システム設定監視中にエラーが発生:", ex);
			}
		}

		// ,画面を初期化します。
		public void ClearScreen()
		{
			try
			{
				// With the panels disabled, the emptied fields below cannot be edited until other
				// code enables them again.
				comboDepthUnits.Enabled = false;
				confirmButton.Hide();
				saveHintLabel.Hide();
				this.logLayoutPanel.Enabled = false;
				this.downloadLayoutPanel.Enabled = false;
				this.errorLayoutPanel.Enabled = false;
				this.generalPanel.Enabled = false;
				this.plantNumberTextBox.Text = "";
				this.freeTextTextBox.Text = "";
				// In WinForms, setting a TrackBar Value outside its Minimum..Maximum range throws.
				// If 0 is out of range, the catch logs the error and every reset after this line
				// is skipped.
				calSafeTrackBar.Value = 0;
				this.gpsLockSeekTrackBar.Value = 0;
				this.gpsRemainOnTrackBar.Value = 0;
				// The value labels are emptied rather than given text that matches the zeroed
				// track bars.
				this.gpsLockSeekValueLabel.Text = "";
				this.gpsRemainOnValueLabel.Text = "";

				// 日付形式
				DateFormat df = CatRegistry.Instance.GetDateFormat();
				// This is the same pattern-string reset as in SetLanguages, so the next
				// DateTimeEvent treats these labels as unfilled and only swaps the pattern.
				dateLabelOne.Text = Date.GetFormatString(df);
				dateLabelTwo.Text = Date.GetFormatString(df);
				dateLabel.Text = Date.GetFormatString(df);

				// The status text goes back to the same text SetLanguages assigns.
				statusLabel.Text = LanguageData.Instance.GetTagFromName("lib_name_syoudakugaiya", "承諾外です");

				this.daysValueLabel.Text = "";

			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("画面クリア中にエラー: ", ex);
			}
		}
	}
}
