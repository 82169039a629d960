using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AccountService;
using CatManager;
using CatUnit;
using LorbeBex.CatRegistry;
using Settings = LorbeBex.Properties.Settings;
using Xunit;

// The tests share the LorbeBex settings, the registry and the stand-ins, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Cat.Tests
{
    /// <summary>
    /// Starts the unit stand-in and the account/time service stand-in once for the test run, each on
    /// a free loopback port, and points the LorbeBex settings at them.
    /// </summary>
    public static class StandIns
    {
        static readonly object sync = new object();
        static CatUnitServer unit;
        static AccountServer service;

        public static CatUnitServer Unit { get { Start(); return unit; } }
        public static AccountServer Service { get { Start(); return service; } }

        public static void Start()
        {
            lock (sync)
            {
                if (unit != null)
                    return;
                string dataFile = Path.Combine(Path.GetTempPath(), "CatTests-" + Guid.NewGuid().ToString("N") + ".xml");
                service = new AccountServer(dataFile);
                int servicePort = FreePort();
                service.Start(servicePort);
                Settings.Default["LorbeBex_QuasabexService_QuasabexService"] = "http://localhost:" + servicePort + "/QuasabexService.asmx";
                Settings.Default["LorbeBex_mWebService_Service1"] = "http://localhost:" + servicePort + "/TimeService/TimeService.asmx";
                unit = new CatUnitServer();
                unit.Start(0);
                Settings.Default.CatUnitPort = unit.Port;
                AppDomain.CurrentDomain.ProcessExit += (s, e) => { unit.Stop(); service.Stop(); File.Delete(dataFile); };
            }
        }

        /// <summary>
        /// Puts a new unit, as shipped, in place of the one the last test changed.
        /// </summary>
        public static void NewUnit(bool streamingUnit = false)
        {
            Start();
            lock (sync)
            {
                unit.Stop();
                unit = new CatUnitServer(streamingUnit);
                unit.Start(0);
                Settings.Default.CatUnitPort = unit.Port;
            }
        }

        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    /// <summary>
    /// CatManager as the tests run it: the main window opened as Program opens it on a fresh
    /// session, and closed with its watcher threads; or the unit read into the session by the
    /// identify thread alone, for the tabs tested without the window.
    /// </summary>
    public static class Manager
    {
        public const string User = "surveyor", Password = "cat2024", Serial = "AB-1234";
        public static readonly string Hardware = LorbeBex.ConfigurationData.ConfigurationData.Hardware.Cat640.ToString();

        // App.CalibrationSession is internal to CatManager: it is reached through reflection.
        static readonly Type SessionType = typeof(CatForm).Assembly.GetType("App.CalibrationSession");
        static readonly string[] Workers = { "mUSBConnectionThread", "mInternetConnectionThread", "mIdentifyThread", "mConnectionThread" };
        static Thread[] closed = new Thread[0];

        /// <summary>
        /// The session as a new process starts it (unit absent, service unreached, signed out),
        /// with the unit link pointed at a new stand-in unit.
        /// </summary>
        public static void Fresh(bool streamingUnit = false)
        {
            StandIns.NewUnit(streamingUnit);
            SessionType.GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            LorbeBex.UsbInterface.UsbInterface.New();
        }

        public static object Session(string property)
        {
            return SessionType.GetProperty(property).GetValue(SessionType.GetProperty("Instance").GetValue(null));
        }

        /// <summary>Sets one of the session's enum properties by the member's name.</summary>
        public static void SetSession(string property, string member)
        {
            PropertyInfo info = SessionType.GetProperty(property);
            info.SetValue(SessionType.GetProperty("Instance").GetValue(null), Enum.Parse(info.PropertyType, member));
        }

        /// <summary>A non-public instance field of the owner or of one of its base classes.</summary>
        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>Runs the window's messages until done holds or the time is up; gives done.</summary>
        public static bool Pump(Func<bool> done, int milliseconds = 30000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        /// <summary>The firmware package's version file, which identify reads from the data folder.</summary>
        public static string WriteVersion(uint overall = 613)
        {
            string data = string.Empty;
            CatRegistry.Instance.GetDataFolder(ref data);
            string path = Path.Combine(data, Hardware, Hardware + "Version.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, string.Format("<SoftwareVersion><Product>{0}</Product><Major>{1}</Major><Minor>{2}</Minor></SoftwareVersion>", Hardware, overall / 100, overall % 100));
            return path;
        }

        /// <summary>
        /// Opens the main window as Program does, on a fresh session, and waits until its USB
        /// watcher has found and identified the stand-in unit.
        /// </summary>
        public static CatForm Open()
        {
            // Checked here rather than in Close, so that a test's own failure is not hidden.
            Assert.True(Pump(() => closed.All(t => !t.IsAlive), 15000), "the last window's threads ended");
            Fresh();
            Program.InstallDataFiles();
            WriteVersion();
            CatForm form = new CatForm();
            form.Show();
            ToolStripStatusLabel serial = Field<ToolStripStatusLabel>(form, "mSerialNumberToolStripStatusLabel");
            if (!Pump(() => serial.Visible && serial.Text == Serial))
            {
                Close(form);
                Assert.Fail("unit identified");
            }
            return form;
        }

        /// <summary>
        /// Closes the window, waits for its watcher and worker threads to end, and leaves a fresh
        /// session and no window behind.
        /// </summary>
        public static void Close(CatForm form)
        {
            if (form == null)
                return;
            if (!form.IsDisposed)
                form.Close();
            closed = Workers.Select(name => Field<Thread>(form, name)).Where(t => t != null).ToArray();
            Pump(() => closed.All(t => !t.IsAlive), 15000);
            form.Dispose();
            foreach (Form left in Application.OpenForms.Cast<Form>().ToList())
                left.Dispose();
            // The window's message pad is gone with it.
            CatManager.SystemMessageData.SytemMessageData.Instance.SetMessageEvent((s, e) => { });
            Fresh();
        }

        /// <summary>
        /// Without the window: signs in as the service's user and lets the identify thread read
        /// the stand-in unit into the session, as the USB watcher's "present" starts it.
        /// </summary>
        public static void Identify()
        {
            StandIns.Start();
            CatRegistry.Instance.SetUsername(User);
            CatRegistry.Instance.SetPassword(Password);
            SetSession("ConfirmResponse", "No");
            new CatManager.ConnectionManager.IdentifyThread(new ManualResetEvent(false), new ManualResetEvent(false), null).Run();
        }
    }
}
