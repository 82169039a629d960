/*
 * Holds one clock reading as a Date object and a Time object; Clear zeroes all six fields in
 * place, and equality and hashing are built on those same six fields.
 */
namespace LorbeBex.CommonData
{
    /// <summary>
    /// A reading of the unit's clock. Two readings are equal when all six fields are equal.
    /// </summary>
    public class TimeDate
    {
        public Date Date = new Date();
        public Time Time = new Time();

        public TimeDate()
        {
        }

        public void Clear()
        {
            Date.Day = 0;
            Date.Month = 0;
            Date.Year = 0;
            Time.Hour = 0;
            Time.Minute = 0;
            Time.Second = 0;
        }

        /// <summary>
        /// Two nulls are equal through the reference check; a null against a non-null is not, so
        /// Equals on any object that is not a TimeDate gives false.
        /// </summary>
        public static bool operator ==(TimeDate a, TimeDate b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return false;
            }
            return a.Date.Day == b.Date.Day && a.Date.Month == b.Date.Month && a.Date.Year == b.Date.Year &&
                   a.Time.Hour == b.Time.Hour && a.Time.Minute == b.Time.Minute && a.Time.Second == b.Time.Second;
        }

        public static bool operator !=(TimeDate a, TimeDate b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == (obj as TimeDate);
        }

        public override int GetHashCode()
        {
            // Equal readings give equal hashes because they use the same six fields; for example,
            // day 5, month 3, year 24 at 10:00:00 gives ((24*13+3)*32+5)*86400+36000 = 871380000.
            return ((Date.Year * 13 + Date.Month) * 32 + Date.Day) * 86400 + (Time.Hour * 3600 + Time.Minute * 60 + Time.Second);
        }
    }
}
