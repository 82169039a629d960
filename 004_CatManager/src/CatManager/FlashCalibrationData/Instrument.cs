namespace CatManager.FlashCalibrationData
{
	using System;

	using LorbeBex.ExceptionLog;


	/// <summary>
	/// This class stores data identifying an instrument(test equipment) that meets the
	/// traceability standards for a product under test.
	/// </summary>
	public class Instrument
	{
		private string m_Model;			// Model identifying instrument
		private string m_Description;	// Description of the instrument
		private string m_Serial;		// Serial number of the instrument
		/// <summary>
		/// Dates are free text, written unchanged and never parsed or compared.
		/// </summary>
		private string m_CalDate;		// Date of last calibration of the instrument
		private string m_CalDue;		// Date when instrument calibration is due

		// ctor
		public Instrument()
		{
			m_Model			= string.Empty;
			m_Description	= string.Empty;
			m_Serial		= string.Empty;
			m_CalDate		= string.Empty;
			m_CalDue		= string.Empty;
		}
		
		/// <summary>
		/// Copies every field. Strings are immutable, so later setting a property on either record
		/// leaves the other unchanged. A null argument throws NullReferenceException.
		/// </summary>
		public Instrument(Instrument i)
		{
			m_Model			= i.m_Model;
			m_Description	= i.m_Description;
			m_Serial		= i.m_Serial;
			m_CalDate		= i.m_CalDate;
			m_CalDue		= i.m_CalDue;
		}

		// Properties
		public string Model
		{
			set { m_Model = value; }
			get { return m_Model; }
		}

		public string Description
		{
			set { m_Description = value; }
			get { return m_Description; }
		}

		public string Serial
		{
			set { m_Serial = value; }
			get { return m_Serial; }
		}

		public string CalDate
		{
			set { m_CalDate = value; }
			get { return m_CalDate; }
		}

		public string CalDue
		{
			set { m_CalDue = value; }
			get { return m_CalDue; }
		}

		/// <summary>
		/// Writes the xml block for a single instrument's parameters.
		/// </summary>
		public string WriteXML()
		{
			var sb = string.Empty;

			try
			{
				// Placeholders {0} to {4} must stay in the order Model, Description, Serial,
				// CalDate, CalDue passed to string.Format below. A null property value formats as
				// an empty element.
				var s = new string[]
				{
					"      <Instrument>",
					Environment.NewLine,
					"        <Model>{0}</Model>",
					Environment.NewLine,
					"        <Description>{1}</Description>",
					Environment.NewLine,	
					"        <Serial>{2}</Serial>",
                    Environment.NewLine,
					"        <CalDate>{3}</CalDate>",
					Environment.NewLine,
					"        <CalDue>{4}</CalDue>",
					Environment.NewLine,
					"      </Instrument>",
					Environment.NewLine
				};

				// format the block
				sb = string.Format( string.Concat( s ), System.Security.SecurityElement.Escape( this.Model ),
					System.Security.SecurityElement.Escape( this.Description ), System.Security.SecurityElement.Escape( this.Serial ),
					System.Security.SecurityElement.Escape( this.CalDate ), System.Security.SecurityElement.Escape( this.CalDue ) );
			}
			catch( Exception ex )
			{
                ExceptionLog.Instance.Write("Caught exception writing Product Instrument xml block", ex);
				// On failure the caller gets an empty string, so this instrument is left out
				// rather than half written.
				return string.Empty;
			}
			return sb;
		}
	}
}
