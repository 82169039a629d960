/*
 * A WinForms options dialog that reads the current settings from CatRegistry when it loads and
 * writes each change straight back to CatRegistry as soon as the user makes it. On load it
 * translates captions, sets the checkboxes, fills the date-format and depth lists, applies the
 * three message-pad colours, and finally lists the system time zones. Because selecting items
 * fires the change handlers, loading also writes the selected values back. Date-format and
 * time-zone changes notify a listener through DateTimeEvent, but only after SetDateTimeEvent has
 * been called; before that the m_bDateTimeSet flag suppresses the call. Every handler catches its
 * exceptions and logs them through ExceptionLog.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

using CatManager.CatEvent;

using LorbeBex;
using LorbeBex.LanguageData;
using LorbeBex.CatRegistry;
using LorbeBex.CommonData;
using LorbeBex.ExceptionLog;

namespace CatManager.OptionsForm
{
	public class OptionsForm : Form
	{
		/// <summary>
		/// Stays false until SetDateTimeEvent runs; the two handlers that raise DateTimeEvent check
		/// it first, so no event is raised while no listener is set.
		/// </summary>
		bool m_bDateTimeSet = false;
		/// <summary>
		/// Wraps the listener passed to SetDateTimeEvent; it is null until then.
		/// </summary>
		private DatetimeEventHandler DateTimeEvent;

		private System.ComponentModel.IContainer components = null;
		private Button btn_Cancel;
		private TabControl tabControl;
		private TabPage tp_General;
		private ToolTip toolTip;
		private TabPage tp_MessagePad;
		private GroupBox gp_Error;
		private Label lb_ErrorColour;
		private Button btn_ErrorColour;
		private GroupBox gp_Info;
		private Label lb_InfoColour;
		private Button btn_Info;
		private GroupBox gp_Warning;
		private Label lbl_WarningColour;
		private Button btn_WarningColour;
		private ColorDialog colorDialog_Info;
		private ColorDialog colorDialog_Warning;
		private ColorDialog colorDialog_Error;
		private ComboBox cb_TimeZone;
		private Label lb_Offset;
		private CheckBox cb_SignIn;
		private ComboBox cb_DateTime;
		private ComboBox cb_Depth;
		private GroupBox gb_Depth;
		private GroupBox gp_DateTime;
		private GroupBox gp_Display;
		private GroupBox gp_Measurement;
		private GroupBox gp_Logging;
		private CheckBox cb_Session;
		
		/// <summary>
		/// If InitializeComponent throws, the error is logged and the constructor returns normally,
		/// leaving a form whose later controls may be null.
		/// </summary>
		public OptionsForm()
		{
			try
			{
				m_bDateTimeSet = false;
				InitializeComponent();
			}

			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("OptionsForm::ctor", ex);
		    }
		}
		
		// Date Format
		private void cb_DateFormat_SelectedIndexChanged(Object sender, EventArgs e)
		{
			try
			{
				ComboBoxItem s = (ComboBoxItem)cb_DateTime.SelectedItem;
				DateFormat dateFormatOld = CatRegistry.Instance.GetDateFormat();
				// The old format is read before SetDateFormat stores the new tag, so the event can
				// carry both the previous and the new format.
				DateFormat dateFormatNew = Date.GetFormat(s.Tag);
				bool m_Output = CatRegistry.Instance.SetDateFormat(s.Tag);
						
				//Update Event
				if (m_bDateTimeSet)
				{
					// While the form loads, the date list is filled before LoadTimeZones runs, so
					// no time zone is selected yet and no event is raised from here at that point.
					// Both time-zone arguments are the same because only the date format changed.
					if (cb_TimeZone.SelectedIndex != -1)
					{
						string sTimeZone = cb_TimeZone.SelectedItem.ToString();
						
						this.DateTimeEvent.Invoke(this, new DateTimeEventArgs(dateFormatOld, dateFormatNew, sTimeZone, sTimeZone));
					}
				}			
			}
			
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("OptionsForm::cb_DateFormat_SelectedIndexChanged", ex);
		    }
		}
		
		// Depth	
		private void cb_Depth_SelectedIndexChanged(Object sender, EventArgs e)
		{
			try
			{
				// The old and new depth formats are computed, but only the stored tag changes and
				// no event is raised.
				ComboBoxItem s = (ComboBoxItem)cb_Depth.SelectedItem;
				DepthFormat depthFormatOld = CatRegistry.Instance.GetDepthFormat();
				DepthFormat depthFormatNew = Depth.GetFormat(s.Tag);
				bool m_Output = CatRegistry.Instance.SetDepthFormat(s.Tag);
			}
			
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("OptionsForm::cb_Depth_SelectedIndexChanged", ex);
		    }
		}
			
		/// <summary>
		/// Every option is already written by its own change handler, so closing the form keeps
		/// those changes rather than undoing them.
		/// </summary>
		private void btn_Cancel_Click(Object sender, EventArgs e)
		{
			try
			{
				Close();
			}

			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("OptionsForm::btn_Cancel_Click", ex);
		    }
		}

		private void OptionsForm_Load(Object sender, EventArgs e)
		{
			try
			{				
				// Runs first so that the TEXT_ placeholder captions set by the designer are
				// replaced before the form is shown.
				LanguageChange(this, new EventArgs());
				
				String sValue = String.Empty;
				CatRegistry.Instance.GetSignInOnStartup(ref sValue);
				// Any stored value other than a case-insensitive "True" leaves the designer
				// default of unchecked. Setting Checked fires cb_SignIn_CheckedChanged, which
				// writes "True" back to the registry.
				if (String.Compare(sValue, System.Boolean.TrueString, true) == 0)
				{
					cb_SignIn.Checked = true;
				}
				
				sValue = String.Empty;
				CatRegistry.Instance.GetSessionIdentify(ref sValue);
				if (String.Compare(sValue, System.Boolean.TrueString, true) == 0)
				{
					cb_Session.Checked = true;
				}
				
				string sDateTime = String.Empty;
				CatRegistry.Instance.GetDateFormat(ref sDateTime);
					
				cb_DateTime.Items.Add(new ComboBoxItem("English (MM/DD/YY)", Date.EnglishMMDDYY));
				cb_DateTime.Items.Add(new ComboBoxItem("English (DD/MM/YY)", Date.EnglishDDMMYY));
				
				cb_DateTime.Items.Add(new ComboBoxItem("Metric (YY/MM/DD)", Date.MetricYYMMDD));
				cb_DateTime.Items.Add(new ComboBoxItem("Metric (YY/DD/MM)", Date.MetricYYDDMM));
				
				cb_DateTime.Items.Add(new ComboBoxItem("Julian", Date.Julian));
				cb_DateTime.Items.Add(new ComboBoxItem("Julian Decimal", Date.JulianDecimal));
				cb_DateTime.Items.Add(new ComboBoxItem("ISO (YYYY-MM-DD)", "ISO"));
				
				// Assigning SelectedItem fires cb_DateFormat_SelectedIndexChanged, which stores
				// the same tag again. If no item's Tag matches the stored value, nothing is
				// selected and the handler does not run.
				foreach (ComboBoxItem cbi in cb_DateTime.Items)
				{
					if (cbi.Tag == sDateTime)
					{
						cb_DateTime.SelectedItem = cbi;
						break;
					}
				}
				
				string sDepth = String.Empty;
				CatRegistry.Instance.GetDepthFormat(ref sDepth);
				
				cb_Depth.Items.Add(new ComboBoxItem("Default", Depth.Default));
				cb_Depth.Items.Add(new ComboBoxItem("Metres", Depth.Metres));
				cb_Depth.Items.Add(new ComboBoxItem("Fathoms", Depth.Fathoms));
				cb_Depth.Items.Add(new ComboBoxItem("Feet", Depth.Feet));

				foreach (ComboBoxItem cbi in cb_Depth.Items)
				{
					if (cbi.Tag == sDepth)
					{
						cb_Depth.SelectedItem = cbi;
						break;
					}
				}					
				
				string sInfoRed = String.Empty;
				CatRegistry.Instance.GetMessagePadInformationColourRed(ref sInfoRed);
				string sInfoGreen = String.Empty;
				CatRegistry.Instance.GetMessagePadInformationColourGreen(ref sInfoGreen);
				string sInfoBlue = String.Empty;
				CatRegistry.Instance.GetMessagePadInformationColourBlue(ref sInfoBlue);
				
				// A value that is not a whole number keeps the designer default for that channel.
				// A value outside 0–255 throws in FromArgb, and the catch then skips the remaining
				// colours and the time zone list.
				int infoRed; if (!Int32.TryParse(sInfoRed, out infoRed)) infoRed = colorDialog_Info.Color.R;
				int infoGreen; if (!Int32.TryParse(sInfoGreen, out infoGreen)) infoGreen = colorDialog_Info.Color.G;
				int infoBlue; if (!Int32.TryParse(sInfoBlue, out infoBlue)) infoBlue = colorDialog_Info.Color.B;
				
				colorDialog_Info.Color = Color.FromArgb(infoRed, infoGreen, infoBlue);
				
				lb_InfoColour.ForeColor = colorDialog_Info.Color;
				btn_Info.BackColor = colorDialog_Info.Color;

				string sWarningRed = String.Empty;
				CatRegistry.Instance.GetMessagePadWarningColourRed(ref sWarningRed);
				
				string sWarningGreen = String.Empty;
				CatRegistry.Instance.GetMessagePadWarningColourGreen(ref sWarningGreen);
				
				string sWarningBlue = String.Empty;
				CatRegistry.Instance.GetMessagePadWarningColourBlue(ref sWarningBlue);
				
				// The same parse-or-default rule as for the information colour, with Goldenrod as
				// the designer default.
				int warningRed; if (!Int32.TryParse(sWarningRed, out warningRed)) warningRed = colorDialog_Warning.Color.R;
				int warningGreen; if (!Int32.TryParse(sWarningGreen, out warningGreen)) warningGreen = colorDialog_Warning.Color.G;
				int warningBlue; if (!Int32.TryParse(sWarningBlue, out warningBlue)) warningBlue = colorDialog_Warning.Color.B;
				
				colorDialog_Warning.Color = Color.FromArgb(warningRed, warningGreen, warningBlue);

				lbl_WarningColour.ForeColor = colorDialog_Warning.Color;
				btn_WarningColour.BackColor = colorDialog_Warning.Color;				
				
				string sErrorRed = String.Empty;
				CatRegistry.Instance.GetMessagePadErrorColourRed(ref sErrorRed);
				
				string sErrorGreen = String.Empty;
				CatRegistry.Instance.GetMessagePadErrorColourGreen(ref sErrorGreen);
				
				string sErrorBlue = String.Empty;
				CatRegistry.Instance.GetMessagePadErrorColourBlue(ref sErrorBlue);
				
				// Same rule again, with Red as the designer default.
				int errorRed; if (!Int32.TryParse(sErrorRed, out errorRed)) errorRed = colorDialog_Error.Color.R;
				int errorGreen; if (!Int32.TryParse(sErrorGreen, out errorGreen)) errorGreen = colorDialog_Error.Color.G;
				int errorBlue; if (!Int32.TryParse(sErrorBlue, out errorBlue)) errorBlue = colorDialog_Error.Color.B;
				
				colorDialog_Error.Color = Color.FromArgb(errorRed, errorGreen, errorBlue);

				lb_ErrorColour.ForeColor = colorDialog_Error.Color;
				btn_ErrorColour.BackColor = colorDialog_Error.Color;	
				
				// Runs last, after the date list is set, so the date handler's time-zone check
				// sees no selection during load.
				LoadTimeZones();
			}

			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("OptionsForm::OptionsForm_Load", ex);
		    }
		}

		// Language Strings
		private void LanguageChange(Object sender, EventArgs e)
		{
			try
			{
				// The label text of the three colour groups comes from the same entry,
				// catOptionsFormMessagePadLineColour. The Message Pad tab caption is not set here
				// and keeps its designer text.
				this.Text = LanguageData.Instance.GetTagFromName("catOptionsFormTitle", "TEXT_074");
				gp_Display.Text = LanguageData.Instance.GetTagFromName("catOptionsFormDisplay", "TEXT_075");
				cb_SignIn.Text = LanguageData.Instance.GetTagFromName("catOptionsFormDisplaySignIn", "TEXT_076");
				gp_Logging.Text = LanguageData.Instance.GetTagFromName("catOptionsFormDisplayLogging", "TEXT_077");
				cb_Session.Text = LanguageData.Instance.GetTagFromName("catOptionsFormDisplayLoggingSession", "TEXT_078");
				gp_Measurement.Text = LanguageData.Instance.GetTagFromName("catOptionsFormDisplayMeasurement", "TEXT_079");
				gp_DateTime.Text = LanguageData.Instance.GetTagFromName("catOptionsFormDisplayDateTime", "TEXT_080");
				tp_General.Text = LanguageData.Instance.GetTagFromName("catOptionsFormGeneral", "TEXT_081");
				gb_Depth.Text = LanguageData.Instance.GetTagFromName("catOptionsFormDisplayMeasurementDepth", "TEXT_082");
				btn_Cancel.Text = LanguageData.Instance.GetTagFromName("catOptionsFormBtnCancel", "TEXT_083");
				String s = LanguageData.Instance.GetTagFromName("catOptionsFormBtnCancelInfo", "TEXT_084");
				toolTip.SetToolTip(btn_Cancel, s);
				gp_Info.Text = LanguageData.Instance.GetTagFromName("catOptionsFormMessagePadInformation", "TEXT_085");
				lb_InfoColour.Text = LanguageData.Instance.GetTagFromName("catOptionsFormMessagePadLineColour", "TEXT_086");
				gp_Warning.Text = LanguageData.Instance.GetTagFromName("catOptionsFormMessagePadWarning", "TEXT_087");
				lbl_WarningColour.Text = LanguageData.Instance.GetTagFromName("catOptionsFormMessagePadLineColour", "TEXT_086");
				gp_Error.Text = LanguageData.Instance.GetTagFromName("catOptionsFormMessagePadError", "TEXT_088");
				lb_ErrorColour.Text = LanguageData.Instance.GetTagFromName("catOptionsFormMessagePadLineColour", "TEXT_086");
			}

			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("OptionsForm::LanguageChange", ex);
		    }
		}

		// Sign In On Startup
		private void cb_SignIn_CheckedChanged(Object sender, EventArgs e)
		{
			try
			{
				// Stores the setting as the text of Boolean.TrueString or FalseString;
				// OptionsForm_Load compares against TrueString without regard to case.
				if (cb_SignIn.Checked)
				{
					bool m_Output = CatRegistry.Instance.SetSignInOnStartup(System.Boolean.TrueString);
				}
				else
				{
					bool m_Output = CatRegistry.Instance.SetSignInOnStartup(System.Boolean.FalseString);
				}
			}

			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("OptionsForm::cb_SignIn_CheckedChanged", ex);
		    }
		}	

		// Session
		private void cb_Session_CheckedChanged(Object sender, EventArgs e)
		{
			try
			{
				if (cb_Session.Checked)
				{
					bool m_Output = CatRegistry.Instance.SetSessionIdentify(System.Boolean.TrueString);
				}
				else
				{
					bool m_Output = CatRegistry.Instance.SetSessionIdentify(System.Boolean.FalseString);
				}
			}

			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("OptionsForm::cb_Session_CheckedChanged", ex);
		    }
		}
		
		/// <summary>
		/// Lists each zone by DisplayName, so the registry is expected to hold a display name.
		/// Items are added without clearing the list first.
		/// </summary>
		public void LoadTimeZones()
		{
			try
			{
				// Add all Time Zones
				ReadOnlyCollection<TimeZoneInfo> readOnlyCollection = TimeZoneInfo.GetSystemTimeZones();
				
				foreach (TimeZoneInfo tzi in readOnlyCollection)
				{
					cb_TimeZone.Items.Add(tzi.DisplayName);
				}
				
				string sTimeZone = String.Empty;
				bool m_Output =	CatRegistry.Instance.GetTimeZone(ref sTimeZone);
				// A matching name changes the selection and fires
				// cb_TimeZone_SelectedIndexChanged, which stores the name again, sets the offset
				// label and raises DateTimeEvent if a listener is set. A name not in the list
				// leaves nothing selected.
				cb_TimeZone.SelectedItem = sTimeZone;
			}

			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("OptionsForm::LoadTimeZones", ex);
		    }
		}		
		
		private void cb_TimeZone_SelectedIndexChanged(Object sender, EventArgs e)
		{
			try
			{
				string sTimeZoneOld = String.Empty;
				// The previous zone is read before SetTimeZone overwrites it, so the event can
				// report both the old and the new zone.
				bool m_Output =	CatRegistry.Instance.GetTimeZone(ref sTimeZoneOld);
										
				string sTimeZone = cb_TimeZone.SelectedItem.ToString();		
				bool m_Result = CatRegistry.Instance.SetTimeZone(sTimeZone);

				TimeZoneInfo localZone = TimeZoneInfo.Local;
				ReadOnlyCollection<TimeZoneInfo> readOnlyCollection = TimeZoneInfo.GetSystemTimeZones();
				
				foreach (TimeZoneInfo tzi in readOnlyCollection)
				{
					// Matches the stored display name with a case-sensitive ordinal comparison.
					if (String.Compare(sTimeZone, tzi.DisplayName) == 0)
					{
						// Duration() takes the absolute value, so the sign is kept separately. For
						// example, an offset of -3:30 gives positive false, hours 3 and minutes
						// 30, shown as "UTC -03:30". An offset of +5:45 gives "UTC +05:45", and
						// zero gives just "UTC". Only BaseUtcOffset is used, so daylight-saving
						// shifts are not shown.
						bool positive = tzi.BaseUtcOffset.Ticks > 0;
						int hours = tzi.BaseUtcOffset.Duration().Hours;
						int minutes = tzi.BaseUtcOffset.Duration().Minutes;
						
						if (hours == 0 && minutes == 0)
						{
							lb_Offset.Text = "UTC";
						}
						else
						{
							lb_Offset.Text = String.Format("UTC {0}{1}:{2}", (positive) ? "+" : "-", hours.ToString("00"), minutes.ToString("00"));
						}
						
						break;
					}
				}
				
				// Get arguments from settings
				DateFormat dateFormat = CatRegistry.Instance.GetDateFormat();

				// Update Event
				if (m_bDateTimeSet)
				{
					// The date format is passed as both old and new because only the time zone
					// changed.
					this.DateTimeEvent.Invoke(this, new DateTimeEventArgs(dateFormat, dateFormat, sTimeZoneOld, sTimeZone));
				}
			}

			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("OptionsForm::cb_TimeZone_SelectedIndexChanged", ex);
		    }
		}
		
		/// <summary>
		/// Call this before the form loads if the listener should also hear about the time zone
		/// selected during load. The flag is set before the delegate is wrapped.
		/// </summary>
		public void SetDateTimeEvent(DatetimeEventHandler dateTimeEvent)
		{
			try
			{
				m_bDateTimeSet = true;
				this.DateTimeEvent = new DatetimeEventHandler(dateTimeEvent.Invoke);
			}

			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("OptionsForm::SetDateTimeEvent", ex);
		    }
		}

		private void btn_Info_Click(Object sender, EventArgs e)
		{
			try
			{
				// The dialog result is not checked. On Cancel the dialog's Color stays as it was,
				// so the unchanged colour is written back.
				DialogResult m_Output = colorDialog_Info.ShowDialog();
				lb_InfoColour.ForeColor = colorDialog_Info.Color;
				btn_Info.BackColor = colorDialog_Info.Color;
				
				bool m_Result = false;
				// Each channel is stored as a decimal string from 0 to 255, for example R 255 as
				// "255", which OptionsForm_Load parses back with Int32.TryParse.
				m_Result = CatRegistry.Instance.SetMessagePadInformationColourRed(btn_Info.BackColor.R.ToString());
				m_Result = CatRegistry.Instance.SetMessagePadInformationColourGreen(btn_Info.BackColor.G.ToString());
				m_Result = CatRegistry.Instance.SetMessagePadInformationColourBlue(btn_Info.BackColor.B.ToString());
			}

			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("OptionsForm::btn_Info_Click", ex);
		    }
		}

		private void btn_WarningColour_Click(Object sender, EventArgs e)
		{
			try
			{
				DialogResult m_Output = colorDialog_Warning.ShowDialog();
				lbl_WarningColour.ForeColor = colorDialog_Warning.Color;
				btn_WarningColour.BackColor = colorDialog_Warning.Color;	
				
				bool m_Result = false;
				m_Result = CatRegistry.Instance.SetMessagePadWarningColourRed(btn_WarningColour.BackColor.R.ToString());
				m_Result = CatRegistry.Instance.SetMessagePadWarningColourGreen(btn_WarningColour.BackColor.G.ToString());
				m_Result = CatRegistry.Instance.SetMessagePadWarningColourBlue(btn_WarningColour.BackColor.B.ToString());
			}

			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("OptionsForm::btn_WarningColour_Click", ex);
		    }
		}
		
		private void btn_ErrorColour_Click(Object sender, EventArgs e)
		{
			try
			{
				// The same flow as btn_Info_Click, for the error colour.
				colorDialog_Error.ShowDialog();
				lb_ErrorColour.ForeColor = colorDialog_Error.Color;
				btn_ErrorColour.BackColor = colorDialog_Error.Color;
				
				bool m_Result = false;
				m_Result = CatRegistry.Instance.SetMessagePadErrorColourRed(btn_ErrorColour.BackColor.R.ToString());
				m_Result = CatRegistry.Instance.SetMessagePadErrorColourGreen(btn_ErrorColour.BackColor.G.ToString());
				m_Result = CatRegistry.Instance.SetMessagePadErrorColourBlue(btn_ErrorColour.BackColor.B.ToString());
			}

			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("OptionsForm::btn_ErrorColour_Click", ex);
		    }
		}

		protected override void Dispose(bool disposing)
		{
			// Disposes the components container, which owns the ToolTip, before the base Form
			// cleanup.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Captions such as "TEXT_083" are placeholders that LanguageChange replaces on load. The
		/// designer colours Green, Goldenrod and Red act as fallbacks when a stored channel does
		/// not parse.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tp_General = new System.Windows.Forms.TabPage();
			this.gp_Logging = new System.Windows.Forms.GroupBox();
			this.cb_Session = new System.Windows.Forms.CheckBox();
			this.gp_Display = new System.Windows.Forms.GroupBox();
			this.cb_SignIn = new System.Windows.Forms.CheckBox();
			this.gp_Measurement = new System.Windows.Forms.GroupBox();
			this.cb_TimeZone = new System.Windows.Forms.ComboBox();
			this.lb_Offset = new System.Windows.Forms.Label();
			this.gp_DateTime = new System.Windows.Forms.GroupBox();
			this.cb_DateTime = new System.Windows.Forms.ComboBox();
			this.gb_Depth = new System.Windows.Forms.GroupBox();
			this.cb_Depth = new System.Windows.Forms.ComboBox();
			this.tp_MessagePad = new System.Windows.Forms.TabPage();
			this.gp_Error = new System.Windows.Forms.GroupBox();
			this.lb_ErrorColour = new System.Windows.Forms.Label();
			this.btn_ErrorColour = new System.Windows.Forms.Button();
			this.gp_Info = new System.Windows.Forms.GroupBox();
			this.lb_InfoColour = new System.Windows.Forms.Label();
			this.btn_Info = new System.Windows.Forms.Button();
			this.gp_Warning = new System.Windows.Forms.GroupBox();
			this.lbl_WarningColour = new System.Windows.Forms.Label();
			this.btn_WarningColour = new System.Windows.Forms.Button();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.colorDialog_Info = new System.Windows.Forms.ColorDialog();
			this.colorDialog_Warning = new System.Windows.Forms.ColorDialog();
			this.colorDialog_Error = new System.Windows.Forms.ColorDialog();
			this.tabControl.SuspendLayout();
			this.tp_General.SuspendLayout();
			this.gp_Logging.SuspendLayout();
			this.gp_Display.SuspendLayout();
			this.gp_Measurement.SuspendLayout();
			this.gp_DateTime.SuspendLayout();
			this.gb_Depth.SuspendLayout();
			this.tp_MessagePad.SuspendLayout();
			this.gp_Error.SuspendLayout();
			this.gp_Info.SuspendLayout();
			this.gp_Warning.SuspendLayout();
			this.SuspendLayout();
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_Cancel.Location = new System.Drawing.Point(387, 337);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(100, 23);
			this.btn_Cancel.TabIndex = 0;
			this.btn_Cancel.Text = "TEXT_083";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tp_General);
			this.tabControl.Controls.Add(this.tp_MessagePad);
			this.tabControl.Location = new System.Drawing.Point(11, 10);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(472, 320);
			this.tabControl.TabIndex = 5;
			// 
			// tp_General
			// 
			this.tp_General.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(180)))), ((int)(((byte)(194)))));
			this.tp_General.Controls.Add(this.gp_Logging);
			this.tp_General.Controls.Add(this.gp_Display);
			this.tp_General.Controls.Add(this.gp_Measurement);
			this.tp_General.Controls.Add(this.gp_DateTime);
			this.tp_General.Controls.Add(this.gb_Depth);
			this.tp_General.Location = new System.Drawing.Point(4, 22);
			this.tp_General.Name = "tp_General";
			this.tp_General.Padding = new System.Windows.Forms.Padding(3);
			this.tp_General.Size = new System.Drawing.Size(464, 294);
			this.tp_General.TabIndex = 0;
			this.tp_General.Text = "TEXT_081";
			// 
			// gp_Logging
			// 
			this.gp_Logging.Controls.Add(this.cb_Session);
			this.gp_Logging.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.gp_Logging.Location = new System.Drawing.Point(18, 70);
			this.gp_Logging.Name = "gp_Logging";
			this.gp_Logging.Size = new System.Drawing.Size(431, 60);
			this.gp_Logging.TabIndex = 28;
			this.gp_Logging.TabStop = false;
			this.gp_Logging.Text = "TEXT_077";
			// 
			// cb_Session
			// 
			this.cb_Session.AutoSize = true;
			this.cb_Session.ForeColor = System.Drawing.Color.Black;
			this.cb_Session.Location = new System.Drawing.Point(18, 25);
			this.cb_Session.Name = "cb_Session";
			this.cb_Session.Size = new System.Drawing.Size(112, 19);
			this.cb_Session.TabIndex = 20;
			this.cb_Session.Text = "TEXT_078";
			this.cb_Session.UseVisualStyleBackColor = true;
			this.cb_Session.CheckedChanged += new System.EventHandler(this.cb_Session_CheckedChanged);
			// 
			// gp_Display
			// 
			this.gp_Display.Controls.Add(this.cb_SignIn);
			this.gp_Display.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.gp_Display.Location = new System.Drawing.Point(18, 7);
			this.gp_Display.Name = "gp_Display";
			this.gp_Display.Size = new System.Drawing.Size(431, 60);
			this.gp_Display.TabIndex = 27;
			this.gp_Display.TabStop = false;
			this.gp_Display.Text = "TEXT_075";
			// 
			// cb_SignIn
			// 
			this.cb_SignIn.AutoSize = true;
			this.cb_SignIn.ForeColor = System.Drawing.Color.Black;
			this.cb_SignIn.Location = new System.Drawing.Point(18, 25);
			this.cb_SignIn.Name = "cb_SignIn";
			this.cb_SignIn.Size = new System.Drawing.Size(163, 19);
			this.cb_SignIn.TabIndex = 20;
			this.cb_SignIn.Text = "TEXT_076";
			this.cb_SignIn.UseVisualStyleBackColor = true;
			this.cb_SignIn.CheckedChanged += new System.EventHandler(this.cb_SignIn_CheckedChanged);
			// 
			// gp_Measurement
			// 
			this.gp_Measurement.Controls.Add(this.cb_TimeZone);
			this.gp_Measurement.Controls.Add(this.lb_Offset);
			this.gp_Measurement.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.gp_Measurement.Location = new System.Drawing.Point(18, 133);
			this.gp_Measurement.Name = "gp_Measurement";
			this.gp_Measurement.Size = new System.Drawing.Size(431, 82);
			this.gp_Measurement.TabIndex = 26;
			this.gp_Measurement.TabStop = false;
			this.gp_Measurement.Text = "TEXT_079";
			// 
			// cb_TimeZone
			// 
			this.cb_TimeZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_TimeZone.FormattingEnabled = true;
			this.cb_TimeZone.Location = new System.Drawing.Point(18, 45);
			this.cb_TimeZone.Name = "cb_TimeZone";
			this.cb_TimeZone.Size = new System.Drawing.Size(405, 23);
			this.cb_TimeZone.TabIndex = 18;
			this.cb_TimeZone.SelectedIndexChanged += new System.EventHandler(this.cb_TimeZone_SelectedIndexChanged);
			// 
			// lb_Offset
			// 
			this.lb_Offset.AutoSize = true;
			this.lb_Offset.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lb_Offset.ForeColor = System.Drawing.Color.Black;
			this.lb_Offset.Location = new System.Drawing.Point(15, 21);
			this.lb_Offset.Name = "lb_Offset";
			this.lb_Offset.Size = new System.Drawing.Size(31, 15);
			this.lb_Offset.TabIndex = 19;
			this.lb_Offset.Text = "UTC";
			// 
			// gp_DateTime
			// 
			this.gp_DateTime.Controls.Add(this.cb_DateTime);
			this.gp_DateTime.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.gp_DateTime.Location = new System.Drawing.Point(18, 218);
			this.gp_DateTime.Name = "gp_DateTime";
			this.gp_DateTime.Size = new System.Drawing.Size(212, 60);
			this.gp_DateTime.TabIndex = 25;
			this.gp_DateTime.TabStop = false;
			this.gp_DateTime.Text = "TEXT_080";
			// 
			// cb_DateTime
			// 
			this.cb_DateTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_DateTime.FormattingEnabled = true;
			this.cb_DateTime.Location = new System.Drawing.Point(18, 22);
			this.cb_DateTime.Name = "cb_DateTime";
			this.cb_DateTime.Size = new System.Drawing.Size(184, 23);
			this.cb_DateTime.TabIndex = 21;
			this.cb_DateTime.SelectedIndexChanged += new System.EventHandler(this.cb_DateFormat_SelectedIndexChanged);
			// 
			// gb_Depth
			// 
			this.gb_Depth.Controls.Add(this.cb_Depth);
			this.gb_Depth.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.gb_Depth.Location = new System.Drawing.Point(243, 219);
			this.gb_Depth.Name = "gb_Depth";
			this.gb_Depth.Size = new System.Drawing.Size(207, 59);
			this.gb_Depth.TabIndex = 24;
			this.gb_Depth.TabStop = false;
			this.gb_Depth.Text = "Depth";
			// 
			// cb_Depth
			// 
			this.cb_Depth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_Depth.FormattingEnabled = true;
			this.cb_Depth.Location = new System.Drawing.Point(18, 23);
			this.cb_Depth.Name = "cb_Depth";
			this.cb_Depth.Size = new System.Drawing.Size(175, 23);
			this.cb_Depth.TabIndex = 23;
			this.cb_Depth.SelectedIndexChanged += new System.EventHandler(this.cb_Depth_SelectedIndexChanged);
			// 
			// tp_MessagePad
			// 
			this.tp_MessagePad.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(180)))), ((int)(((byte)(194)))));
			this.tp_MessagePad.Controls.Add(this.gp_Error);
			this.tp_MessagePad.Controls.Add(this.gp_Info);
			this.tp_MessagePad.Controls.Add(this.gp_Warning);
			this.tp_MessagePad.Location = new System.Drawing.Point(4, 22);
			this.tp_MessagePad.Name = "tp_MessagePad";
			this.tp_MessagePad.Padding = new System.Windows.Forms.Padding(3);
			this.tp_MessagePad.Size = new System.Drawing.Size(464, 294);
			this.tp_MessagePad.TabIndex = 2;
			this.tp_MessagePad.Text = "Message Pad";
			// 
			// gp_Error
			// 
			this.gp_Error.Controls.Add(this.lb_ErrorColour);
			this.gp_Error.Controls.Add(this.btn_ErrorColour);
			this.gp_Error.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.gp_Error.ForeColor = System.Drawing.Color.Black;
			this.gp_Error.Location = new System.Drawing.Point(15, 148);
			this.gp_Error.Name = "gp_Error";
			this.gp_Error.Size = new System.Drawing.Size(434, 63);
			this.gp_Error.TabIndex = 7;
			this.gp_Error.TabStop = false;
			this.gp_Error.Text = "TEXT_088";
			// 
			// lb_ErrorColour
			// 
			this.lb_ErrorColour.AutoSize = true;
			this.lb_ErrorColour.Location = new System.Drawing.Point(19, 29);
			this.lb_ErrorColour.Name = "lb_ErrorColour";
			this.lb_ErrorColour.Size = new System.Drawing.Size(86, 15);
			this.lb_ErrorColour.TabIndex = 1;
			this.lb_ErrorColour.Text = "TEXT_086";
			// 
			// btn_ErrorColour
			// 
			this.btn_ErrorColour.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_ErrorColour.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_ErrorColour.Location = new System.Drawing.Point(387, 24);
			this.btn_ErrorColour.Name = "btn_ErrorColour";
			this.btn_ErrorColour.Size = new System.Drawing.Size(27, 23);
			this.btn_ErrorColour.TabIndex = 0;
			this.btn_ErrorColour.UseVisualStyleBackColor = true;
			this.btn_ErrorColour.Click += new System.EventHandler(this.btn_ErrorColour_Click);
			// 
			// gp_Info
			// 
			this.gp_Info.Controls.Add(this.lb_InfoColour);
			this.gp_Info.Controls.Add(this.btn_Info);
			this.gp_Info.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.gp_Info.ForeColor = System.Drawing.Color.Black;
			this.gp_Info.Location = new System.Drawing.Point(15, 11);
			this.gp_Info.Name = "gp_Info";
			this.gp_Info.Size = new System.Drawing.Size(434, 63);
			this.gp_Info.TabIndex = 6;
			this.gp_Info.TabStop = false;
			this.gp_Info.Text = "TEXT_085";
			// 
			// lb_InfoColour
			// 
			this.lb_InfoColour.AutoSize = true;
			this.lb_InfoColour.ForeColor = System.Drawing.Color.Black;
			this.lb_InfoColour.Location = new System.Drawing.Point(19, 29);
			this.lb_InfoColour.Name = "lb_InfoColour";
			this.lb_InfoColour.Size = new System.Drawing.Size(86, 15);
			this.lb_InfoColour.TabIndex = 1;
			this.lb_InfoColour.Text = "TEXT_086";
			// 
			// btn_Info
			// 
			this.btn_Info.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_Info.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_Info.Location = new System.Drawing.Point(387, 24);
			this.btn_Info.Name = "btn_Info";
			this.btn_Info.Size = new System.Drawing.Size(27, 23);
			this.btn_Info.TabIndex = 0;
			this.btn_Info.UseVisualStyleBackColor = true;
			this.btn_Info.Click += new System.EventHandler(this.btn_Info_Click);
			// 
			// gp_Warning
			// 
			this.gp_Warning.Controls.Add(this.lbl_WarningColour);
			this.gp_Warning.Controls.Add(this.btn_WarningColour);
			this.gp_Warning.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.gp_Warning.ForeColor = System.Drawing.Color.Black;
			this.gp_Warning.Location = new System.Drawing.Point(15, 79);
			this.gp_Warning.Name = "gp_Warning";
			this.gp_Warning.Size = new System.Drawing.Size(434, 63);
			this.gp_Warning.TabIndex = 5;
			this.gp_Warning.TabStop = false;
			this.gp_Warning.Text = "TEXT_087";
			// 
			// lbl_WarningColour
			// 
			this.lbl_WarningColour.AutoSize = true;
			this.lbl_WarningColour.Location = new System.Drawing.Point(19, 29);
			this.lbl_WarningColour.Name = "lbl_WarningColour";
			this.lbl_WarningColour.Size = new System.Drawing.Size(86, 15);
			this.lbl_WarningColour.TabIndex = 1;
			this.lbl_WarningColour.Text = "TEXT_086";
			// 
			// btn_WarningColour
			// 
			this.btn_WarningColour.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_WarningColour.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_WarningColour.Location = new System.Drawing.Point(387, 24);
			this.btn_WarningColour.Name = "btn_WarningColour";
			this.btn_WarningColour.Size = new System.Drawing.Size(27, 23);
			this.btn_WarningColour.TabIndex = 0;
			this.btn_WarningColour.UseVisualStyleBackColor = true;
			this.btn_WarningColour.Click += new System.EventHandler(this.btn_WarningColour_Click);
			// 
			// colorDialog_Info
			// 
			this.colorDialog_Info.Color = System.Drawing.Color.Green;
			// 
			// colorDialog_Warning
			// 
			this.colorDialog_Warning.Color = System.Drawing.Color.Goldenrod;
			// 
			// colorDialog_Error
			// 
			this.colorDialog_Error.Color = System.Drawing.Color.Red;
			// 
			// OptionsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(180)))), ((int)(((byte)(194)))));
			this.ClientSize = new System.Drawing.Size(499, 368);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.btn_Cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OptionsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Options";
			this.Load += new System.EventHandler(this.OptionsForm_Load);
			this.tabControl.ResumeLayout(false);
			this.tp_General.ResumeLayout(false);
			this.gp_Logging.ResumeLayout(false);
			this.gp_Logging.PerformLayout();
			this.gp_Display.ResumeLayout(false);
			this.gp_Display.PerformLayout();
			this.gp_Measurement.ResumeLayout(false);
			this.gp_Measurement.PerformLayout();
			this.gp_DateTime.ResumeLayout(false);
			this.gb_Depth.ResumeLayout(false);
			this.tp_MessagePad.ResumeLayout(false);
			this.gp_Error.ResumeLayout(false);
			this.gp_Error.PerformLayout();
			this.gp_Info.ResumeLayout(false);
			this.gp_Info.PerformLayout();
			this.gp_Warning.ResumeLayout(false);
			this.gp_Warning.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
