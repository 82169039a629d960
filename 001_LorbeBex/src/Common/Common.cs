using System;
using System.Text;
using System.Text.RegularExpressions;

namespace LorbeBex
{
    #region Documentation Tags
    /// <summary>
    /// Texts and helpers shared by the parts.
    /// </summary>
    #endregion
    public static class Common
    {
        // The user's Advanced permission: either value shows the Configuration tab, [1] also
        // allows clearing the unit's logs (same text as Properties.Resources.ADVANCEDVERSION).
        public static readonly string[] BOOLSTR = { "Y", "Advanced" };

        public const string SIGNEDINAS = "Signed in as ";

        #region Documentation Tags
        /// <summary>
        /// Matches a whole path against a pattern in which '*' stands for any run of characters.
        /// Case is ignored, and '\' and '/' count as the same separator.
        /// </summary>
        #endregion
        public static bool IsMatch(string path, string wildcardPattern)
        {
            if (path == null || wildcardPattern == null)
            {
                return false;
            }
            StringBuilder regex = new StringBuilder("^");
            foreach (char c in wildcardPattern)
            {
                if (c == '*')
                {
                    regex.Append(".*");
                }
                else if (c == '\\' || c == '/')
                {
                    regex.Append(@"[\\/]");
                }
                else
                {
                    regex.Append(Regex.Escape(c.ToString()));
                }
            }
            regex.Append("$");
            return Regex.IsMatch(path, regex.ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }
    }
}
