// Stand-in for App.StringTable, the missing table of CatManager's hidden strings.
// It does not hold or decode the hidden texts: every accessor returns the index as decimal
// text (GetString(72) gives "72"). Compiled into CatManager (004_CatManager/CatManager.csproj).
namespace App
{
    internal static class StringTable
    {
        public static string GetString(int index)
        {
            return index.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public static string Get(int index)
        {
            return GetString(index);
        }

        public static string c0786ee73f016a76a8497675f92c47934(int index)
        {
            return GetString(index);
        }
    }
}
