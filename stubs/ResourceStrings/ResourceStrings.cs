// Stand-in for the missing hidden-string class ResourceStrings of 001_LorbeBex (used by
// src/KMLOptionsForm/KMLOptionsForm.Designer.cs). It returns the index as decimal text
// (GetString(2815) gives "2815") and never the hidden text; nothing is decoded.
// Compiled into LorbeBex through 001_LorbeBex/LorbeBex.csproj.
using System.Globalization;

namespace LorbeBex
{
    internal static class ResourceStrings
    {
        internal static string GetString(int index)
        {
            return index.ToString(CultureInfo.InvariantCulture);
        }
    }
}
