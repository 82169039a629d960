/*
 * Holds four calibration-related dates for a unit behind plain get/set properties, with a
 * constructor and a Clear method that both set all four back to a starting value.
 */
using System;

namespace CatManager.ConnectionManager
{
	public class CalSafeData
	{
		private DateTime despatchDate;
		
		private DateTime calSafeDate;
		
		private DateTime calibrationValidToDate;
		
		private DateTime calibrationExpiryDate;
		
		public CalSafeData()
		{
			// Each field is passed by ref, so the resetter writes its starting value straight into
			// the field.
			App.DateTimeResetter.ResetDateTime(ref despatchDate);
			App.DateTimeResetter.ResetDateTime(ref calSafeDate);
			App.DateTimeResetter.ResetDateTime(ref calibrationValidToDate);
			App.DateTimeResetter.ResetDateTime(ref calibrationExpiryDate);
		}
		
		public void Clear()
		{
			// Clear writes the Unix epoch, with Kind Utc, into all four dates itself rather than
			// calling the resetter the constructor uses.
			DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			despatchDate = epoch;
			calSafeDate = epoch;
			calibrationValidToDate = epoch;
			calibrationExpiryDate = epoch;
		}
		
		public DateTime DespatchDate
		{
			get	{ return despatchDate; }
			set { despatchDate = value; }
		}
		
		public DateTime CalSafeDate
		{
			get	{ return calSafeDate; }
			set { calSafeDate = value; }
		}
		
		public DateTime CalibrationValidToDate
		{
			get	{ return calibrationValidToDate; }
			set { calibrationValidToDate = value; }
		}
		
		public DateTime CalibrationExpiryDate
		{
			get	{ return calibrationExpiryDate; }
			set { calibrationExpiryDate = value; }
		}

	}
}
