/*
 * Wraps the account web service for the rest of the program through one shared instance. Every
 * service call follows the same path: CreateService builds a fresh proxy with a five-second
 * timeout, the call runs inside using so the proxy is disposed afterwards, and any exception is
 * caught and turned into a -1 return (false for Ping). Calls that have a message parameter copy
 * the exception text into it. Calls without one write the exception to the exception log instead.
 * Any other return value comes straight from the service, as do all ref outputs.
 */
namespace LorbeBex.WebServiceInterface
{
    using System;
    using System.Net;
    using LorbeBex.WebService;

    /// <summary>
    /// The program's calls to the account web service. Each call uses its own proxy, so the class
    /// can be used from several threads at once. Methods returning int give -1 on failure and put
    /// the reason in message; no call lets an exception out.
    /// </summary>
    public class WebServiceInterface
    {
        /// <summary>
        /// Applied both to each proxy and to the plain request in Ping, so a call that gets no
        /// answer from the service within about five seconds fails into its catch block.
        /// </summary>
        private const int TimeoutMilliseconds = 5000;

        /// <summary>
        /// Built once when the class is first used; the private constructor keeps this the only
        /// instance.
        /// </summary>
        private static readonly WebServiceInterface instance = new WebServiceInterface();

        public static WebServiceInterface Instance
        {
            get { return instance; }
        }

        private WebServiceInterface()
        {
        }

        /// <summary>
        /// Also used by LogWorker. The caller owns the returned proxy and must dispose it, as each
        /// method here does with using.
        /// </summary>
        internal static QuasabexService.QuasabexService CreateService()
        {
            QuasabexService.QuasabexService service = new QuasabexService.QuasabexService();
            service.Timeout = TimeoutMilliseconds;
            return service;
        }

        /// <summary>
        /// True when the service's address answers.
        /// </summary>
        public bool Ping(ref string message)
        {
            try
            {
                // The address is the proxy's configured service URL from the settings, so Ping
                // checks the same endpoint that the other calls use.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Properties.Settings.Default.LorbeBex_QuasabexService_QuasabexService);
                request.Timeout = TimeoutMilliseconds;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    // Any status other than OK returns false and leaves message unchanged. An
                    // error status, a timeout or a failed connection throws instead and ends in
                    // the catch block.
                    return response.StatusCode == HttpStatusCode.OK;
                }
            }
            catch (Exception exception)
            {
                message = exception.Message;
                return false;
            }
        }

        public bool TestInternetConnection(ref string message)
        {
            // Internet access is judged only by whether the service's own address answers, so a
            // working connection to a service that is down also reports false.
            return this.Ping(ref message);
        }

        /// <summary>
        /// True when the user name and password stored in the registry belong to an account.
        /// </summary>
        public bool RegisteredUserExists()
        {
            // The stored name and password are read from the registry again on every call.
            CommonData.User user = new CommonData.User();
            user.ReadFromRegistry();
            bool found = false;
            string message = string.Empty;
            // The service's message is discarded. The result is true only when the call did not
            // fail with -1 and the service set found.
            return this.UserExists(user.UserName, user.Password, ref found, ref message, false) != -1 && found;
        }

        /// <summary>
        /// flag is passed to the service unchanged.
        /// </summary>
        public int UserExists(string userName, string password, ref bool found, ref string message, bool flag)
        {
            try
            {
                using (QuasabexService.QuasabexService service = CreateService())
                {
                    return service.UserExists(userName, password, ref found, ref message, flag);
                }
            }
            catch (Exception exception)
            {
                message = exception.Message;
                return -1;
            }
        }

        public int UserNameExists(string userName, ref bool found)
        {
            try
            {
                using (QuasabexService.QuasabexService service = CreateService())
                {
                    return service.UserNameExists(userName, ref found);
                }
            }
            catch (Exception exception)
            {
                // This method has no message parameter, so the caller sees only -1 and the
                // exception goes to the exception log under this method's name.
                ExceptionLog.ExceptionLog.Instance.Write("WebServiceInterface.UserNameExists", exception);
                return -1;
            }
        }

        public int GetUserRecord(string userName, string password, ref string realName, ref string access, ref string company, ref string addressLine1, ref string addressLine2, ref string postCode, ref string county, ref string country, ref string telephone, ref string mobile, ref string smtpMailServer, ref string ecertCount, ref string advanced, ref string notification, ref string marketingNotification, ref string message)
        {
            try
            {
                using (QuasabexService.QuasabexService service = CreateService())
                {
                    return service.GetUserRecord(userName, password, ref realName, ref access, ref company, ref addressLine1, ref addressLine2, ref postCode, ref county, ref country, ref telephone, ref mobile, ref smtpMailServer, ref ecertCount, ref advanced, ref notification, ref marketingNotification, ref message);
                }
            }
            catch (Exception exception)
            {
                message = exception.Message;
                return -1;
            }
        }

        public int GetUserRecord(string userName, string password, CommonData.User user, ref string message)
        {
            // The user's fields are passed by reference, so the service's answers land directly in
            // that object. The name and password sent come from the arguments, not from user.
            return this.GetUserRecord(userName, password, ref user.mszRealName, ref user.mszAccess, ref user.mszCompany, ref user.mszAddressLine1, ref user.mszAddressLine2, ref user.mszPostCode, ref user.mszCounty, ref user.mszCountry, ref user.mszTelephone, ref user.mszMobile, ref user.mszSmtpMailServer, ref user.mszEcertCount, ref user.mszAdvanced, ref user.mszNotification, ref user.mszMarketingNotification, ref message);
        }

        /// <summary>
        /// Replaces the account identified by the old name and password; name and password may change.
        /// </summary>
        public int EditUserRecord(string oldUserName, string oldPassword, string userName, string password, string realName, string access, string company, string addressLine1, string addressLine2, string postCode, string county, string country, string telephone, string mobile, string smtpMailServer, string ecertCount, string advanced, string notification, string marketingNotification, ref string message)
        {
            try
            {
                using (QuasabexService.QuasabexService service = CreateService())
                {
                    return service.EditUserRecord(oldUserName, oldPassword, userName, password, realName, access, company, addressLine1, addressLine2, postCode, county, country, telephone, mobile, smtpMailServer, ecertCount, advanced, notification, marketingNotification, ref message);
                }
            }
            catch (Exception exception)
            {
                message = exception.Message;
                return -1;
            }
        }

        public int AddUserRecord(string userName, string password, string realName, string access, string company, string addressLine1, string addressLine2, string postCode, string county, string country, string telephone, string mobile, string smtpMailServer, string ecertCount, string advanced, string notification, string marketingNotification, ref string message)
        {
            try
            {
                using (QuasabexService.QuasabexService service = CreateService())
                {
                    return service.AddUserRecord(userName, password, realName, access, company, addressLine1, addressLine2, postCode, county, country, telephone, mobile, smtpMailServer, ecertCount, advanced, notification, marketingNotification, ref message);
                }
            }
            catch (Exception exception)
            {
                message = exception.Message;
                return -1;
            }
        }

        /// <summary>
        /// Reads a system record by name: its value comes back in value, its group in group.
        /// </summary>
        public int GetSystemRecord(string name, ref string value, ref string group)
        {
            try
            {
                using (QuasabexService.QuasabexService service = CreateService())
                {
                    return service.GetSystemRecord(name, ref value, ref group);
                }
            }
            catch (Exception exception)
            {
                // As in UserNameExists, a failure is logged rather than returned in a message.
                ExceptionLog.ExceptionLog.Instance.Write("WebServiceInterface.GetSystemRecord", exception);
                return -1;
            }
        }

        /// <summary>
        /// Reads the system record whose id is a <see cref="SystemName"/> value.
        /// </summary>
        public int GetSystemRecord(byte id, ref string value, ref string group)
        {
            // The enum member's name is sent as the record name, so id 1 asks for
            // "SurveyModeEnableRelease". An id with no member formats as its number, so id 2 asks
            // for a record named "2".
            return this.GetSystemRecord(((SystemName)id).ToString(), ref value, ref group);
        }

        public int GetConfigurationRecord(int configurationId, string productType, ref int registrationStatus, ref string dataLogging, ref string strikeAlert, ref string depthUnit, ref string calSafe, ref string swingWarning, ref string additionalSetting)
        {
            try
            {
                using (QuasabexService.QuasabexService service = CreateService())
                {
                    // configurationId and productType select the record, and the seven ref values
                    // receive the service's answers. A failure is logged, as in GetSystemRecord.
                    return service.GetConfigurationRecord(configurationId, productType, ref registrationStatus, ref dataLogging, ref strikeAlert, ref depthUnit, ref calSafe, ref swingWarning, ref additionalSetting);
                }
            }
            catch (Exception exception)
            {
                ExceptionLog.ExceptionLog.Instance.Write("WebServiceInterface.GetConfigurationRecord", exception);
                return -1;
            }
        }
    }
}
