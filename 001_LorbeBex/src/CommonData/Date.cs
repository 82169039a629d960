using System;
using System.Globalization;

namespace LorbeBex.CommonData
{
    /// <summary>
    /// A calendar date as the unit and the log files hold it, with the text layouts the screens use.
    /// Two-digit years are read in 2000-2099.
    /// </summary>
    public class Date
    {
        // Stored tags of the user formats. Where a layout has a .NET pattern the tag is that
        // pattern, so the stored tag also parses what ConvertDateToString prints.
        public const string EnglishMMDDYY = "MM/dd/yy";
        public const string EnglishDDMMYY = "dd/MM/yy";
        public const string MetricYYMMDD = "yy/MM/dd";
        public const string MetricYYDDMM = "yy/dd/MM";
        public const string Julian = "Julian";
        public const string JulianDecimal = "JulianDecimal";
        public const string ISO = "ISO";

        public byte Day { get; set; }
        public byte Month { get; set; }
        public short Year { get; set; }

        public Date()
        {
        }

        public Date(byte day, byte month, short year)
        {
            Day = day;
            Month = month;
            Year = year;
        }

        public Date(DateTime value)
        {
            Day = (byte)value.Day;
            Month = (byte)value.Month;
            Year = (short)value.Year;
        }

        /// <summary>
        /// The format for a stored tag; an unknown tag gives EnglishDDMMYY.
        /// </summary>
        public static DateFormat GetFormat(string tag)
        {
            switch (tag)
            {
                case EnglishMMDDYY: return DateFormat.EnglishMMDDYY;
                case MetricYYMMDD: return DateFormat.MetricYYMMDD;
                case MetricYYDDMM: return DateFormat.MetricYYDDMM;
                case Julian: return DateFormat.Julian;
                case JulianDecimal: return DateFormat.JulianDecimal;
                case ISO: return DateFormat.ISO;
                default: return DateFormat.EnglishDDMMYY;
            }
        }

        /// <summary>
        /// A placeholder that names the layout, shown where no date is known. It never reads as a date.
        /// </summary>
        public static string GetFormatString(DateFormat format)
        {
            switch (format)
            {
                case DateFormat.EnglishMMDDYY: return "MM/DD/YY";
                case DateFormat.EnglishDDMMYY: return "DD/MM/YY";
                case DateFormat.MetricYYMMDD: return "YY/MM/DD";
                case DateFormat.MetricYYDDMM: return "YY/DD/MM";
                case DateFormat.Julian: return "YYDDD";
                case DateFormat.JulianDecimal: return "YYYY.DDD";
                case DateFormat.ISO: return "YYYY-MM-DD";
                case DateFormat.CMDV6: return "YY_M_D";
                default: return "DD/MM/YYYY";
            }
        }

        /// <summary>
        /// The .NET pattern of a layout, or null for the Julian layouts.
        /// </summary>
        private static string GetPattern(DateFormat format)
        {
            switch (format)
            {
                case DateFormat.EnglishMMDDYY: return EnglishMMDDYY;
                case DateFormat.EnglishDDMMYY: return EnglishDDMMYY;
                case DateFormat.MetricYYMMDD: return MetricYYMMDD;
                case DateFormat.MetricYYDDMM: return MetricYYDDMM;
                case DateFormat.ISO: return "yyyy-MM-dd";
                case DateFormat.CMDV6: return "yy_M_d";
                case DateFormat.Julian:
                case DateFormat.JulianDecimal: return null;
                default: return "dd/MM/yyyy";
            }
        }

        private static DateTime ToDateTime(Date date)
        {
            return new DateTime(date.Year, date.Month, date.Day);
        }

        private static string Format(DateTime value, DateFormat format)
        {
            switch (format)
            {
                case DateFormat.Julian:
                    return (value.Year % 100).ToString("00", CultureInfo.InvariantCulture) + value.DayOfYear.ToString("000", CultureInfo.InvariantCulture);
                case DateFormat.JulianDecimal:
                    return value.Year.ToString("0000", CultureInfo.InvariantCulture) + "." + value.DayOfYear.ToString("000", CultureInfo.InvariantCulture);
                default:
                    return value.ToString(GetPattern(format), CultureInfo.InvariantCulture);
            }
        }

        private static DateTime Parse(string text, DateFormat format)
        {
            text = text.Trim();
            switch (format)
            {
                case DateFormat.Julian:
                    return new DateTime(2000 + int.Parse(text.Substring(0, 2), CultureInfo.InvariantCulture), 1, 1)
                        .AddDays(int.Parse(text.Substring(2), CultureInfo.InvariantCulture) - 1);
                case DateFormat.JulianDecimal:
                    string[] parts = text.Split('.');
                    return new DateTime(int.Parse(parts[0], CultureInfo.InvariantCulture), 1, 1)
                        .AddDays(int.Parse(parts[1], CultureInfo.InvariantCulture) - 1);
                default:
                    Calendar calendar = new GregorianCalendar();
                    calendar.TwoDigitYearMax = 2099;
                    DateTimeFormatInfo info = (DateTimeFormatInfo)CultureInfo.InvariantCulture.DateTimeFormat.Clone();
                    info.Calendar = calendar;
                    return DateTime.ParseExact(text, GetPattern(format), info, DateTimeStyles.None);
            }
        }

        /// <summary>
        /// This date in the given layout.
        /// </summary>
        public string ConvertDateToString(DateFormat format)
        {
            return Format(ToDateTime(this), format);
        }

        /// <summary>
        /// Re-writes a date text from one layout to another. Text that is not a date in the first
        /// layout throws a FormatException.
        /// </summary>
        public static string ConvertStringDateFormat(string text, DateFormat from, DateFormat to)
        {
            return Format(Parse(text, from), to);
        }
    }
}
