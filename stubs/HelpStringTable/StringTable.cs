// Stand-in for the missing hidden-string class Resources.StringTable of 002_CatHelpWizard.
// It returns the index as decimal text (GetString(72) gives "72") and never the hidden text;
// nothing is decoded. Compiled into CatHelpWizard through 002_CatHelpWizard/CatHelpWizard.csproj.
using System.Globalization;

namespace Resources
{
    internal static class StringTable
    {
        internal static string GetString(int index)
        {
            return index.ToString(CultureInfo.InvariantCulture);
        }
    }
}
