using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using AccountService;
using CatUnit;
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

        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
