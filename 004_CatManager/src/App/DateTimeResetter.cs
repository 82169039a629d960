using System;

namespace App
{
    /// <summary>
    /// Gives a date field its neutral start value, the Unix epoch in UTC (as CalSafeData.Clear).
    /// </summary>
    static class DateTimeResetter
    {
        public static void ResetDateTime(ref DateTime value)
        {
            value = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        }
    }
}
