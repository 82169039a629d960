using LorbeBex.CommonData;

namespace App
{
    /// <summary>
    /// Compares two dates by year, month and day.
    /// </summary>
    static class DateEquality
    {
        public static bool AreEqual(Date a, Date b)
        {
            return a.Year == b.Year && a.Month == b.Month && a.Day == b.Day;
        }
    }
}
