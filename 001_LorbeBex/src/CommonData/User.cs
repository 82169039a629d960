/*
 * Keeps one user's account details as public string fields, each starting empty. ReadFromRegistry
 * and WriteToRegistry move only the user name and password to and from the registry singleton.
 * GetUserRecord uses that name and password to ask the web service singleton for the rest of the
 * record, which the service writes straight into the fields. The name and password must therefore
 * be set or loaded before GetUserRecord is called. FullAddress builds a display string from
 * whatever address fields are set at that moment.
 */
using System;
using System.Collections.Generic;

namespace LorbeBex.CommonData
{
    /// <summary>
    /// The signed-in user's account record. Each property reads and writes its public msz field,
    /// so callers that pass the fields by ref and callers that use the properties share one value.
    /// </summary>
    public class User
    {
        /// <summary>
        /// These fields are public because GetUserRecord passes them by ref, so the web service
        /// writes into them directly.
        /// </summary>
        public string mszUserName = string.Empty;
        public string mszPassword = string.Empty;
        public string mszRealName = string.Empty;
        public string mszAccess = string.Empty;
        public string mszCompany = string.Empty;
        public string mszAddressLine1 = string.Empty;
        public string mszAddressLine2 = string.Empty;
        public string mszPostCode = string.Empty;
        public string mszCounty = string.Empty;
        public string mszCountry = string.Empty;
        public string mszTelephone = string.Empty;
        public string mszMobile = string.Empty;
        public string mszSmtpMailServer = string.Empty;
        public string mszEcertCount = string.Empty;
        public string mszAdvanced = string.Empty;
        public string mszNotification = string.Empty;
        public string mszMarketingNotification = string.Empty;

        public User()
        {
        }

        public string UserName { get { return mszUserName; } set { mszUserName = value; } }
        public string Password { get { return mszPassword; } set { mszPassword = value; } }
        /// <summary>
        /// RealName, Telephone and Mobile have no setter, so only GetUserRecord or direct field
        /// access can change them.
        /// </summary>
        public string RealName { get { return mszRealName; } }
        public string Access { get { return mszAccess; } set { mszAccess = value; } }
        public string Company { get { return mszCompany; } set { mszCompany = value; } }
        public string AddressLine1 { get { return mszAddressLine1; } set { mszAddressLine1 = value; } }
        public string AddressLine2 { get { return mszAddressLine2; } set { mszAddressLine2 = value; } }
        public string PostCode { get { return mszPostCode; } set { mszPostCode = value; } }
        public string County { get { return mszCounty; } set { mszCounty = value; } }
        public string Country { get { return mszCountry; } set { mszCountry = value; } }
        public string Telephone { get { return mszTelephone; } }
        public string Mobile { get { return mszMobile; } }
        public string SmtpMailServer { get { return mszSmtpMailServer; } set { mszSmtpMailServer = value; } }
        public string EcertCount { get { return mszEcertCount; } set { mszEcertCount = value; } }
        public string Advanced { get { return mszAdvanced; } set { mszAdvanced = value; } }
        public string Notification { get { return mszNotification; } set { mszNotification = value; } }
        public string MarketingNotification { get { return mszMarketingNotification; } set { mszMarketingNotification = value; } }

        /// <summary>
        /// The company followed by each non-empty address part, joined with ", ".
        /// </summary>
        public string FullAddress
        {
            get
            {
                List<string> parts = new List<string>();
                foreach (string part in new string[] { mszCompany, mszAddressLine1, mszAddressLine2, mszCounty, mszCountry, mszPostCode })
                {
                    // The null check comes before Trim, so null parts are skipped without calling
                    // Trim on them. Parts made only of spaces are dropped too.
                    if (!string.IsNullOrEmpty(part) && part.Trim().Length > 0)
                    {
                        parts.Add(part.Trim());
                    }
                }
                return string.Join(", ", parts.ToArray());
            }
        }

        /// <summary>
        /// Loads the stored user name and password.
        /// </summary>
        public bool ReadFromRegistry()
        {
            string userName = string.Empty;
            string password = string.Empty;
            bool result = LorbeBex.CatRegistry.CatRegistry.Instance.GetUsername(ref userName);
            // Because &= is not short-circuit, the password is read even when the user name read
            // fails, and the result is true only if both reads succeed.
            result &= LorbeBex.CatRegistry.CatRegistry.Instance.GetPassword(ref password);
            // A null handed back by the registry is turned into an empty string, so the fields
            // never hold null after this call.
            mszUserName = userName ?? string.Empty;
            mszPassword = password ?? string.Empty;
            return result;
        }

        /// <summary>
        /// Stores the user name and password.
        /// </summary>
        public bool WriteToRegistry()
        {
            bool result = LorbeBex.CatRegistry.CatRegistry.Instance.SetUsername(mszUserName);
            // The password is written even when writing the user name fails, and the result is
            // true only if both writes succeed.
            result &= LorbeBex.CatRegistry.CatRegistry.Instance.SetPassword(mszPassword);
            return result;
        }

        /// <summary>
        /// Fills the account fields from the web service for the current user name and password.
        /// </summary>
        public bool GetUserRecord()
        {
            // The service's message is received here but not passed on to the caller.
            string message = string.Empty;
            // Any return value other than -1 counts as success.
            return LorbeBex.WebServiceInterface.WebServiceInterface.Instance.GetUserRecord(mszUserName, mszPassword,
                ref mszRealName, ref mszAccess, ref mszCompany, ref mszAddressLine1, ref mszAddressLine2,
                ref mszPostCode, ref mszCounty, ref mszCountry, ref mszTelephone, ref mszMobile,
                ref mszSmtpMailServer, ref mszEcertCount, ref mszAdvanced, ref mszNotification,
                ref mszMarketingNotification, ref message) != -1;
        }
    }
}
