// Stand-in for the account web service (QuasabexService.asmx) and the time web service that
// LorbeBex.WebServiceInterface and LorbeBex.TimeServiceInterface call; the real servers cannot be
// had. An HttpListener answers the SOAP operations of the LorbeBex proxies from a user table, a
// system-record table and a configuration-record table kept in one XML file beside the program
// (created with seed data when missing), and the time call with this machine's UTC time.
// It signs in any user whose stored name and password match, and nobody else.
namespace AccountService
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Threading;
    using System.Xml.Linq;

    public class AccountServer
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Service = LorbeBex.QuasabexService.QuasabexService.XmlNamespace;

        private static readonly string[] UserFields = { "realName", "access", "company", "addressLine1", "addressLine2", "postCode", "county", "country", "telephone", "mobile", "smtpMailServer", "ecertCount", "advanced", "notification", "marketingNotification" };
        private static readonly string[] ConfigurationFields = { "dataLogging", "strikeAlert", "depthUnit", "calSafe", "swingWarning", "additionalSetting" };

        private readonly string dataFile;
        private readonly DataSet data = new DataSet("AccountService");
        private HttpListener listener;
        private Thread thread;

        public AccountServer(string dataFile)
        {
            this.dataFile = dataFile;
            DataTable users = data.Tables.Add("User");
            users.Columns.Add("userName");
            users.Columns.Add("password");
            foreach (string field in UserFields)
            {
                users.Columns.Add(field);
            }
            DataTable system = data.Tables.Add("SystemRecord");
            system.Columns.Add("name");
            system.Columns.Add("value");
            system.Columns.Add("group");
            DataTable configurations = data.Tables.Add("ConfigurationRecord");
            configurations.Columns.Add("configurationId", typeof(int));
            configurations.Columns.Add("productType");
            configurations.Columns.Add("registrationStatus", typeof(int));
            foreach (string field in ConfigurationFields)
            {
                configurations.Columns.Add(field);
            }
            data.Tables.Add("Log").Columns.Add("line");

            if (File.Exists(dataFile))
            {
                data.ReadXml(dataFile);
            }
            else
            {
                Seed();
                Save();
            }
        }

        private void Seed()
        {
            data.Tables["User"].Rows.Add("surveyor", "cat2024", "Sam Surveyor", "User", "Example Surveys Ltd", "1 High Street", "", "AB1 2CD", "Exampleshire", "United Kingdom", "01234 567890", "07700 900000", "sam@example.com", "10", LorbeBex.Common.BOOLSTR[1], "True", "False");
            DataTable system = data.Tables["SystemRecord"];
            system.Rows.Add("Echo", "http://localhost:3004/", "");
            system.Rows.Add(LorbeBex.WebService.SystemName.SurveyModeEnableRelease.ToString(), "1.0", "");
            system.Rows.Add("HighFrequencyToleranceBottom", "0.005", "");
            system.Rows.Add("HighFrequencyToleranceTop", "0.005", "");
            system.Rows.Add("LowFrequencyToleranceBottom", "0.005", "");
            system.Rows.Add("LowFrequencyToleranceTop", "0.005", "");
            data.Tables["ConfigurationRecord"].Rows.Add(1, "CAT3111", 50, "eOn", "Available", "eMetric", "Available", "Enabled", "");
        }

        private void Save()
        {
            data.WriteXml(dataFile, XmlWriteMode.WriteSchema);
        }

        /// <summary>Listens on the prefix, for example "http://localhost:3004/".</summary>
        public void Start(string prefix)
        {
            listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            thread = new Thread(Listen) { IsBackground = true, Name = "AccountServer" };
            thread.Start();
        }

        public void Start(int port)
        {
            Start("http://localhost:" + port.ToString(CultureInfo.InvariantCulture) + "/");
        }

        public void Stop()
        {
            if (listener != null)
            {
                listener.Close();
                thread.Join(2000);
                listener = null;
            }
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception exception)
                {
                    Console.Error.WriteLine(exception);
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            string text;
            if (context.Request.HttpMethod != "POST")
            {
                response.ContentType = "text/html; charset=utf-8";
                text = "<html><body>Account service stand-in</body></html>";
            }
            else
            {
                XElement request;
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    request = XDocument.Load(reader).Root.Element(Soap + "Body").Elements().First();
                }
                Dictionary<string, string> arguments = request.Elements().ToDictionary(e => e.Name.LocalName, e => e.Value);
                XElement body;
                try
                {
                    lock (data)
                    {
                        body = Call(request.Name.LocalName, arguments);
                    }
                    response.StatusCode = 200;
                }
                catch (Exception exception)
                {
                    body = new XElement(Soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", exception.Message));
                    response.StatusCode = 500;
                }
                response.ContentType = "text/xml; charset=utf-8";
                text = new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", body))).ToString();
            }
            byte[] bytes = new UTF8Encoding(false).GetBytes(text);
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        private XElement Call(string operation, Dictionary<string, string> a)
        {
            string Arg(string name) => a.TryGetValue(name, out string value) ? value : string.Empty;
            DataRow User(string name, string password) => data.Tables["User"].Rows.Cast<DataRow>().FirstOrDefault(r => (string)r["userName"] == name && (password == null || (string)r["password"] == password));

            int result = 0;
            List<XElement> outputs = new List<XElement>();
            void Out(string name, object value) => outputs.Add(new XElement(Service + name, value));

            switch (operation)
            {
                case "UserExists":
                    Out("found", User(Arg("userName"), Arg("password")) != null ? "true" : "false");
                    Out("message", string.Empty);
                    break;
                case "UserNameExists":
                    Out("found", User(Arg("userName"), null) != null ? "true" : "false");
                    break;
                case "GetUserRecord":
                {
                    DataRow user = User(Arg("userName"), Arg("password"));
                    result = user == null ? -1 : 0;
                    foreach (string field in UserFields)
                    {
                        Out(field, user == null ? Arg(field) : user[field]);
                    }
                    Out("message", user == null ? "Unknown user name or password" : string.Empty);
                    break;
                }
                case "EditUserRecord":
                case "AddUserRecord":
                {
                    DataRow user = operation == "AddUserRecord" ? null : User(Arg("oldUserName"), Arg("oldPassword"));
                    DataRow other = User(Arg("userName"), null);
                    string message = string.Empty;
                    if (operation == "EditUserRecord" && user == null)
                    {
                        message = "Unknown user name or password";
                    }
                    else if (other != null && other != user)
                    {
                        message = "The user name is taken";
                    }
                    else
                    {
                        if (user == null)
                        {
                            user = data.Tables["User"].Rows.Add();
                        }
                        user["userName"] = Arg("userName");
                        user["password"] = Arg("password");
                        foreach (string field in UserFields)
                        {
                            user[field] = Arg(field);
                        }
                        Save();
                    }
                    result = message.Length == 0 ? 0 : -1;
                    Out("message", message);
                    break;
                }
                case "GetSystemRecord":
                {
                    DataRow record = data.Tables["SystemRecord"].Rows.Cast<DataRow>().FirstOrDefault(r => (string)r["name"] == Arg("name"));
                    result = record == null ? -1 : 0;
                    Out("value", record == null ? Arg("value") : record["value"]);
                    Out("group", record == null ? Arg("group") : record["group"]);
                    break;
                }
                case "GetConfigurationRecord":
                {
                    DataRow record = data.Tables["ConfigurationRecord"].Rows.Cast<DataRow>().FirstOrDefault(r => r["configurationId"].ToString() == Arg("configurationId") && string.Equals((string)r["productType"], Arg("productType"), StringComparison.OrdinalIgnoreCase));
                    result = record == null ? -1 : 0;
                    Out("registrationStatus", record == null ? Arg("registrationStatus") : record["registrationStatus"]);
                    foreach (string field in ConfigurationFields)
                    {
                        Out(field, record == null ? Arg(field) : record[field]);
                    }
                    break;
                }
                case "AddLogRecord":
                    data.Tables["Log"].Rows.Add(Arg("line"));
                    Save();
                    break;
                case "GetUTC":
                    return new XElement(Service + "GetUTCResponse", new XElement(Service + "GetUTCResult", DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffffffZ", CultureInfo.InvariantCulture)));
                default:
                    throw new InvalidOperationException("Unknown operation " + operation);
            }
            return new XElement(Service + (operation + "Response"), new XElement(Service + (operation + "Result"), result), outputs);
        }

        /// <summary>
        /// Runs the stand-in on the host and port of LorbeBex's account-service URL setting (or
        /// the port given as first argument) until Enter is pressed or the process ends.
        /// </summary>
        public static void Main(string[] args)
        {
            Uri url = new Uri(LorbeBex.Properties.Settings.Default.LorbeBex_QuasabexService_QuasabexService);
            int port = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : url.Port;
            string prefix = url.Scheme + "://" + url.Host + ":" + port.ToString(CultureInfo.InvariantCulture) + "/";
            AccountServer server = new AccountServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AccountService.xml"));
            server.Start(prefix);
            Console.WriteLine("Account service stand-in listening on " + prefix + " (data: AccountService.xml)");
            if (Console.In.ReadLine() == null)
            {
                Thread.Sleep(Timeout.Infinite);
            }
            server.Stop();
        }
    }
}
