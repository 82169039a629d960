/*
 * Exercises the account and time web-service clients end to end against an AccountServer running
 * in the test process. xUnit builds a new instance of this class for each test. So the constructor
 * starts a server on a new port with no data file and points the two URL settings at it. Dispose
 * then stops the server, deletes the file and puts the settings back. The tests rely on the
 * clients taking their endpoints from those settings, and they treat a result of -1 as a failed
 * call.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using AccountService;
using LorbeBex.TimeServiceInterface;
using LorbeBex.WebService;
using LorbeBex.WebServiceInterface;
using Settings = LorbeBex.Properties.Settings;
using Xunit;

namespace Cat.Tests
{
    // Runs the account and time services of LorbeBex against the stand-in started in-process on a
    // free port, with a fresh data file.
    public class WebServiceTests : IDisposable
    {
        /// <summary>
        /// Keys of the two URL entries in the application settings that the tests redirect to the
        /// local server.
        /// </summary>
        const string ServiceUrl = "LorbeBex_QuasabexService_QuasabexService";
        const string TimeUrl = "LorbeBex_mWebService_Service1";

        readonly string dataFile = Path.GetTempFileName();
        readonly AccountServer server;
        /// <summary>
        /// Original setting values, captured before the constructor overwrites them, so Dispose can
        /// restore them for later tests.
        /// </summary>
        readonly object savedService = Settings.Default[ServiceUrl], savedTime = Settings.Default[TimeUrl];

        public WebServiceTests()
        {
            // GetTempFileName creates an empty file. Deleting it leaves only a unique path, so the
            // server starts with no existing data there.
            File.Delete(dataFile);
            server = new AccountServer(dataFile);
            int port = StandIns.FreePort();
            server.Start(port);
            Settings.Default[ServiceUrl] = "http://localhost:" + port + "/QuasabexService.asmx";
            Settings.Default[TimeUrl] = "http://localhost:" + port + "/TimeService/TimeService.asmx";
        }

        public void Dispose()
        {
            // Stop is reached here even after StoppedServiceGivesFalseWithoutThrowing has already
            // stopped the server, so a second Stop must not throw.
            server.Stop();
            File.Delete(dataFile);
            Settings.Default[ServiceUrl] = savedService;
            Settings.Default[TimeUrl] = savedTime;
        }

        /// <summary>
        /// Wraps the long GetUserRecord overload. Every field the tests do not check is bound to
        /// the one local s, so those outputs overwrite each other and are dropped. Only ecertCount,
        /// advanced and message come back separately.
        /// </summary>
        static int GetRecord(string name, string password, ref string ecertCount, ref string advanced, ref string message)
        {
            string s = string.Empty;
            return WebServiceInterface.Instance.GetUserRecord(name, password, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref ecertCount, ref advanced, ref s, ref s, ref message);
        }

        [Fact]
        public void StoredUserSignsInAndUnknownDoesNot()
        {
            string message = string.Empty;
            bool found = false;
            Assert.Equal(0, WebServiceInterface.Instance.UserExists("surveyor", "cat2024", ref found, ref message, false));
            Assert.True(found);
            string ecertCount = string.Empty, advanced = string.Empty;
            Assert.NotEqual(-1, GetRecord("surveyor", "cat2024", ref ecertCount, ref advanced, ref message));
            Assert.Equal(10u, Convert.ToUInt32(ecertCount));
            Assert.Equal(LorbeBex.Properties.Resources.ADVANCEDVERSION, advanced);

            // A wrong password is not a call failure: the result is not -1, and found is false
            // instead.
            Assert.NotEqual(-1, WebServiceInterface.Instance.UserExists("surveyor", "wrong", ref found, ref message, false));
            Assert.False(found);
            // An unknown user name, by contrast, makes GetUserRecord return -1.
            Assert.Equal(-1, GetRecord("nobody", "cat2024", ref ecertCount, ref advanced, ref message));
        }

        [Fact]
        public void EditedRecordReadsBackEdited()
        {
            LorbeBex.CommonData.User user = new LorbeBex.CommonData.User();
            string message = string.Empty;
            Assert.NotEqual(-1, WebServiceInterface.Instance.GetUserRecord("surveyor", "cat2024", user, ref message));
            // Renames the user and changes the password and the ecert count to 9, while passing
            // every other field back unchanged from the fetched record.
            Assert.NotEqual(-1, WebServiceInterface.Instance.EditUserRecord("surveyor", "cat2024", "surveyor2", "new2025", user.mszRealName, user.mszAccess, user.mszCompany, user.mszAddressLine1, user.mszAddressLine2, user.mszPostCode, user.mszCounty, user.mszCountry, user.mszTelephone, user.mszMobile, user.mszSmtpMailServer, "9", user.mszAdvanced, user.mszNotification, user.mszMarketingNotification, ref message));

            LorbeBex.CommonData.User edited = new LorbeBex.CommonData.User();
            // The old credentials must no longer match once the rename has taken effect.
            Assert.Equal(-1, WebServiceInterface.Instance.GetUserRecord("surveyor", "cat2024", edited, ref message));
            Assert.NotEqual(-1, WebServiceInterface.Instance.GetUserRecord("surveyor2", "new2025", edited, ref message));
            Assert.Equal("9", edited.mszEcertCount);
            Assert.Equal(user.mszCompany, edited.mszCompany);
            bool found = false;
            WebServiceInterface.Instance.UserNameExists("surveyor", ref found);
            Assert.False(found);
        }

        [Fact]
        public void SystemRecordsReadByNameAndById()
        {
            string value = string.Empty, group = string.Empty;
            // A system record can be fetched by a byte id taken from the SystemName enum or by its
            // string name.
            Assert.NotEqual(-1, WebServiceInterface.Instance.GetSystemRecord((byte)SystemName.SurveyModeEnableRelease, ref value, ref group));
            Assert.Equal("1.0", value);
            Assert.NotEqual(-1, WebServiceInterface.Instance.GetSystemRecord("HighFrequencyToleranceTop", ref value, ref group));
            Assert.Equal("0.005", value);
            Assert.Equal(-1, WebServiceInterface.Instance.GetSystemRecord("NoSuchRecord", ref value, ref group));
        }

        [Fact]
        public void TimeCallReturnsCurrentUtc()
        {
            DateTime utc = default(DateTime);
            string message = string.Empty;
            Assert.Equal(0, TimeServiceInterface.Instance.UTC(ref utc, ref message));
            Assert.Equal(DateTimeKind.Utc, utc.Kind);
            // Allows five seconds either way between the returned time and the local clock.
            Assert.InRange((DateTime.UtcNow - utc).TotalSeconds, -5, 5);
        }

        [Fact]
        public void StoppedServiceGivesFalseWithoutThrowing()
        {
            server.Stop();
            string message = string.Empty;
            Assert.False(WebServiceInterface.Instance.Ping(ref message));
            Assert.False(WebServiceInterface.Instance.TestInternetConnection(ref message));
            Assert.NotEmpty(message);
            bool found = false;
            Assert.Equal(-1, WebServiceInterface.Instance.UserExists("surveyor", "cat2024", ref found, ref message, false));
            DateTime utc = default(DateTime);
            // Even when the call fails, the test requires utc to be filled with a time near now,
            // so the client still sets it on failure.
            Assert.Equal(-1, TimeServiceInterface.Instance.UTC(ref utc, ref message));
            Assert.InRange((DateTime.UtcNow - utc).TotalSeconds, -5, 5);
        }
    }
}
