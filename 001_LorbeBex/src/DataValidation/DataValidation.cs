using System.Text.RegularExpressions;

namespace LorbeBex.DataValidation
{
    #region Documentation Tags
    /// <summary>
    /// Checks of the user name and password entered in the account editor.
    /// </summary>
    #endregion
    public static class DataValidation
    {
        // Between 1 and 20 characters a-z, A-Z, 0-9.
        public static bool IsUsernameValid(string username)
        {
            return username != null && Regex.IsMatch(username, "^[a-zA-Z0-9]{1,20}$");
        }

        // Between 1 and 20 printable characters without spaces.
        public static bool IsPasswordValid(string password)
        {
            return password != null && Regex.IsMatch(password, "^[\\x21-\\x7E]{1,20}$");
        }
    }
}
