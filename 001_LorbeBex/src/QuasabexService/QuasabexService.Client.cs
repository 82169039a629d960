/*
 * Acts as the client of a SOAP account service. Each public method packs its arguments into an
 * object array, hands it with the operation name to the base Invoke, and unpacks the array that
 * comes back. With wrapped document/literal binding, element 0 of that array is the int return
 * value and the next elements are the ref arguments in signature order; plain inputs are not
 * returned. Calls block until the reply arrives, and a SOAP fault surfaces as a SoapException from
 * Invoke, not as a return code. The service address comes from application settings when an
 * instance is built.
 */
namespace LorbeBex.QuasabexService {
    using System.ComponentModel;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;

    /// <summary>
    /// Client half of the account web-service proxy: binding, URL and the synchronous calls that
    /// WebServiceInterface makes. The operations are document/literal and wrapped in the
    /// namespace below; ref arguments travel in the request and come back in the response.
    /// </summary>
    [WebServiceBinding(Name = "QuasabexServiceSoap", Namespace = QuasabexService.XmlNamespace)]
    public partial class QuasabexService {

        /// <summary>
        /// Serves as the request and response namespace and as the prefix of each SOAP action: the
        /// UserExists action is this value followed by "UserExists". Changing it changes every
        /// message this client sends.
        /// </summary>
        public const string XmlNamespace = "http://tempuri.org/";

        /// <summary>
        /// Fields typed by the completion delegates declared after the class, one for each delegate
        /// name.
        /// </summary>
        private GetAllSystemRecordsCompletedEventHandler getAllSystemRecordsHandler;
        private AddUpgradeRecordCompletedEventHandler addUpgradeRecordHandler;
        private DeleteUpgradeRecordCompletedEventHandler deleteUpgradeRecordHandler;
        private EditUpgradeRecordCompletedEventHandler editUpgradeRecordHandler;
        private GetUpgradeRecordCompletedEventHandler getUpgradeRecordHandler;
        private GetAllUpgradeRecordsCompletedEventHandler getAllUpgradeRecordsHandler;
        private AddOrEditUpgradeRecordCompletedEventHandler addOrEditUpgradeRecordHandler;
        private UpdateUPCompletedEventHandler updateUPHandler;
        private AddUserRecordCompletedEventHandler addUserRecordHandler;
        private DeleteUserRecordCompletedEventHandler deleteUserRecordHandler;
        private EditUserRecordCompletedEventHandler editUserRecordHandler;
        private EditUserRecord1CompletedEventHandler editUserRecord1Handler;
        private EditUserRecord2CompletedEventHandler editUserRecord2Handler;
        private GetUserRecordCompletedEventHandler getUserRecordHandler;
        private GetAllUserRecordsCompletedEventHandler getAllUserRecordsHandler;
        private UserExistsCompletedEventHandler userExistsHandler;
        private AddVersionRecordCompletedEventHandler addVersionRecordHandler;
        private DeleteVersionRecordCompletedEventHandler deleteVersionRecordHandler;
        private EditVersionRecordCompletedEventHandler editVersionRecordHandler;
        private GetVersionRecordCompletedEventHandler getVersionRecordHandler;
        private GetAllVersionRecordsCompletedEventHandler getAllVersionRecordsHandler;
        private AddLanguageRecordCompletedEventHandler addLanguageRecordHandler;

        public QuasabexService() {
            // Read on each construction, so a new instance takes the setting's value at that
            // moment; the base class sends every Invoke to Url.
            this.Url = global::LorbeBex.Properties.Settings.Default.LorbeBex_QuasabexService_QuasabexService;
        }

        [SoapDocumentMethod(XmlNamespace + "UserExists", RequestNamespace = XmlNamespace, ResponseNamespace = XmlNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int UserExists(string userName, string password, ref bool found, ref string message, bool flag) {
            // found and message go out with their current values even though only the reply's
            // values are kept; flag is sent but not returned.
            object[] results = this.Invoke("UserExists", new object[] { userName, password, found, message, flag });
            // These unboxing casts throw if the reply lacks a value of that exact type at that
            // position; results[1] is found and results[2] is message.
            found = (bool)results[1];
            message = (string)results[2];
            return (int)results[0];
        }

        [SoapDocumentMethod(XmlNamespace + "UserNameExists", RequestNamespace = XmlNamespace, ResponseNamespace = XmlNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int UserNameExists(string userName, ref bool found) {
            // Only found comes back: results[0] is the code and results[1] the flag, so a reply of
            // 0 and true sets found to true and returns 0.
            object[] results = this.Invoke("UserNameExists", new object[] { userName, found });
            found = (bool)results[1];
            return (int)results[0];
        }

        [SoapDocumentMethod(XmlNamespace + "GetUserRecord", RequestNamespace = XmlNamespace, ResponseNamespace = XmlNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int GetUserRecord(string userName, string password, ref string realName, ref string access, ref string company, ref string addressLine1, ref string addressLine2, ref string postCode, ref string county, ref string country, ref string telephone, ref string mobile, ref string smtpMailServer, ref string ecertCount, ref string advanced, ref string notification, ref string marketingNotification, ref string message) {
            // All 16 ref strings go out with their current values; userName and password are the
            // only pure inputs.
            object[] results = this.Invoke("GetUserRecord", new object[] { userName, password, realName, access, company, addressLine1, addressLine2, postCode, county, country, telephone, mobile, smtpMailServer, ecertCount, advanced, notification, marketingNotification, message });
            // Replies map in signature order, from results[1] for realName to results[16] for
            // message: ecertCount, the twelfth ref argument, is results[12]. Inserting a parameter
            // shifts every later index.
            realName = (string)results[1];
            access = (string)results[2];
            company = (string)results[3];
            addressLine1 = (string)results[4];
            addressLine2 = (string)results[5];
            postCode = (string)results[6];
            county = (string)results[7];
            country = (string)results[8];
            telephone = (string)results[9];
            mobile = (string)results[10];
            smtpMailServer = (string)results[11];
            ecertCount = (string)results[12];
            advanced = (string)results[13];
            notification = (string)results[14];
            marketingNotification = (string)results[15];
            message = (string)results[16];
            return (int)results[0];
        }

        [SoapDocumentMethod(XmlNamespace + "EditUserRecord", RequestNamespace = XmlNamespace, ResponseNamespace = XmlNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int EditUserRecord(string oldUserName, string oldPassword, string userName, string password, string realName, string access, string company, string addressLine1, string addressLine2, string postCode, string county, string country, string telephone, string mobile, string smtpMailServer, string ecertCount, string advanced, string notification, string marketingNotification, ref string message) {
            // The old user name and password lead the array and the new values follow in the same
            // order as AddUserRecord; message is the only ref argument, so only results[0] and
            // results[1] are read.
            object[] results = this.Invoke("EditUserRecord", new object[] { oldUserName, oldPassword, userName, password, realName, access, company, addressLine1, addressLine2, postCode, county, country, telephone, mobile, smtpMailServer, ecertCount, advanced, notification, marketingNotification, message });
            message = (string)results[1];
            return (int)results[0];
        }

        [SoapDocumentMethod(XmlNamespace + "AddUserRecord", RequestNamespace = XmlNamespace, ResponseNamespace = XmlNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int AddUserRecord(string userName, string password, string realName, string access, string company, string addressLine1, string addressLine2, string postCode, string county, string country, string telephone, string mobile, string smtpMailServer, string ecertCount, string advanced, string notification, string marketingNotification, ref string message) {
            // Same field order as EditUserRecord without the old credentials; message is the only
            // value read back.
            object[] results = this.Invoke("AddUserRecord", new object[] { userName, password, realName, access, company, addressLine1, addressLine2, postCode, county, country, telephone, mobile, smtpMailServer, ecertCount, advanced, notification, marketingNotification, message });
            message = (string)results[1];
            return (int)results[0];
        }

        [SoapDocumentMethod(XmlNamespace + "GetSystemRecord", RequestNamespace = XmlNamespace, ResponseNamespace = XmlNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int GetSystemRecord(string name, ref string value, ref string group) {
            // value and group travel out and come back as results[1] and results[2].
            object[] results = this.Invoke("GetSystemRecord", new object[] { name, value, group });
            value = (string)results[1];
            group = (string)results[2];
            return (int)results[0];
        }

        [SoapDocumentMethod(XmlNamespace + "GetConfigurationRecord", RequestNamespace = XmlNamespace, ResponseNamespace = XmlNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int GetConfigurationRecord(int configurationId, string productType, ref int registrationStatus, ref string dataLogging, ref string strikeAlert, ref string depthUnit, ref string calSafe, ref string swingWarning, ref string additionalSetting) {
            object[] results = this.Invoke("GetConfigurationRecord", new object[] { configurationId, productType, registrationStatus, dataLogging, strikeAlert, depthUnit, calSafe, swingWarning, additionalSetting });
            // registrationStatus is the only ref int, so its element is unboxed as int while
            // results[2] to results[7] are read as strings; a reply carrying another numeric type
            // there makes the cast throw.
            registrationStatus = (int)results[1];
            dataLogging = (string)results[2];
            strikeAlert = (string)results[3];
            depthUnit = (string)results[4];
            calSafe = (string)results[5];
            swingWarning = (string)results[6];
            additionalSetting = (string)results[7];
            return (int)results[0];
        }

        [SoapDocumentMethod(XmlNamespace + "AddLogRecord", RequestNamespace = XmlNamespace, ResponseNamespace = XmlNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int AddLogRecord(string line) {
            // Sends one line and reads back only the status code.
            object[] results = this.Invoke("AddLogRecord", new object[] { line });
            return (int)results[0];
        }
    }

    /// <summary>
    /// Every completion delegate has the same (object, AsyncCompletedEventArgs) signature, so one
    /// handler method can be attached to any of them.
    /// </summary>
    public delegate void GetAllSystemRecordsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void AddUpgradeRecordCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void DeleteUpgradeRecordCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void EditUpgradeRecordCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void GetUpgradeRecordCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void GetAllUpgradeRecordsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void AddOrEditUpgradeRecordCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void UpdateUPCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void AddUserRecordCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void DeleteUserRecordCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void EditUserRecordCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void EditUserRecord1CompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void EditUserRecord2CompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void GetUserRecordCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void GetAllUserRecordsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void UserExistsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void AddVersionRecordCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void DeleteVersionRecordCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void EditVersionRecordCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void GetVersionRecordCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void GetAllVersionRecordsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void AddLanguageRecordCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
}
