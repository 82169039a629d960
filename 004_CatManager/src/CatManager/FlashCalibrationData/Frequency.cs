namespace CatManager.FlashCalibrationData
{
	using System;

	using LorbeBex.ExceptionLog;


	/// <summary>
	/// This class stores the calibration result of the product under test at one frequency.
	/// </summary>
	public class Frequency
	{
		private string m_Freq;			// Frequency the values are for
		private string m_Value;			// Measured value
		private string m_Uncertainty;	// Uncertainty of the measurement
		private string m_HighLimit;		// Upper limit of the value
		private string m_LowLimit;		// Lower limit of the value
		private string m_Status;		// "OK" when the value passed

		// ctor
		public Frequency()
		{
			m_Freq			= string.Empty;
			m_Value			= string.Empty;
			m_Uncertainty	= string.Empty;
			m_HighLimit		= string.Empty;
			m_LowLimit		= string.Empty;
			m_Status		= string.Empty;
		}

		public Frequency(Frequency f)
		{
			m_Freq			= f.m_Freq;
			m_Value			= f.m_Value;
			m_Uncertainty	= f.m_Uncertainty;
			m_HighLimit		= f.m_HighLimit;
			m_LowLimit		= f.m_LowLimit;
			m_Status		= f.m_Status;
		}

		// Properties
		public string Freq
		{
			set { m_Freq = value; }
			get { return m_Freq; }
		}

		public string Value
		{
			set { m_Value = value; }
			get { return m_Value; }
		}

		public string Uncertainty
		{
			set { m_Uncertainty = value; }
			get { return m_Uncertainty; }
		}

		public string HighLimit
		{
			set { m_HighLimit = value; }
			get { return m_HighLimit; }
		}

		public string LowLimit
		{
			set { m_LowLimit = value; }
			get { return m_LowLimit; }
		}

		public string Status
		{
			set { m_Status = value; }
			get { return m_Status; }
		}

		/// <summary>
		/// Writes the xml block for a single frequency's parameters.
		/// </summary>
		public string WriteXML()
		{
			try
			{
				var s = new string[]
				{
					"      <Frequency>", Environment.NewLine,
					"        <Freq>{0}</Freq>", Environment.NewLine,
					"        <Value>{1}</Value>", Environment.NewLine,
					"        <Uncertainty>{2}</Uncertainty>", Environment.NewLine,
					"        <HighLimit>{3}</HighLimit>", Environment.NewLine,
					"        <LowLimit>{4}</LowLimit>", Environment.NewLine,
					"        <Status>{5}</Status>", Environment.NewLine,
					"      </Frequency>", Environment.NewLine
				};

				return string.Format( string.Concat( s ), this.Freq, this.Value,
					this.Uncertainty, this.HighLimit, this.LowLimit, this.Status );
			}
			catch( Exception ex )
			{
				ExceptionLog.Instance.Write("Caught exception writing Product Frequency xml block", ex);
				return string.Empty;
			}
		}
	}
}
