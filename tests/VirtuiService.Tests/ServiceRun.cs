extern alias service;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using EVTADOR.Settings;
using EVTADOR.VIRTUi;
using App = service::EVTADOR.VIRTUi.App;
using VirtuiDdeServer = service::EVTADOR.VIRTUi.VirtuiDdeServer;
using EVTADOR.VIRTUi.Settings;
using Xunit;

namespace VirtuiService.Tests
{
    /// <summary>
    /// One VirtuiService: the iQube stand-in on a free port, a settings file written with
    /// VirtuiConfiguration's settings classes, VirtuiService.exe.config with free ports and that
    /// file, and App started in its own AppDomain reading that config. EDP and printer ports are
    /// socat ptys whose far ends the test reaches over TCP.
    /// </summary>
    public sealed class ServiceRun : IDisposable
    {
        /// <summary>
        /// A GUID per run keeps each run's settings, notifications, config and log apart; Dispose
        /// deletes the folder.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "virtuiservice-tests-" + Guid.NewGuid().ToString("N"));
        readonly List<Process> m_processes = new List<Process>();
        readonly List<string> m_links = new List<string>();
        readonly string m_boxArguments;
        Process m_box;
        AppDomain m_domain;
        ServiceHost m_host;

        public ServiceRun(string boxArguments, bool serialPorts = false, int watchdogMs = 10000, bool serialScale = false, bool monoService = false)
        {
            Directory.CreateDirectory(Dir);
            m_boxArguments = boxArguments;
            BoxPort = StartBox(0);
            // FreePort only finds a port that is free at this moment; the service binds it later,
            // when it reads the config.
            CommandPort = FreePort();
            HttpPort = FreePort();
            RemotePort = FreePort();

            var persist = new XmlSettings("Virtui", SettingsFile);
            var communications = new CommunicationsSettings(persist);
            communications.ScaleCommunicationType = ScaleCommunicationTypes.TCPIP;
            communications.ScaleIpAddress = IPAddress.Loopback;
            communications.ScaleTcpPort = BoxPort;
            if (serialScale)
            {
                communications.ScaleCommunicationType = ScaleCommunicationTypes.RS232;
                communications.ScalePort = Pty("tcp:127.0.0.1:" + BoxPort) + ":";
            }
            communications.WindowsPrintDestination = true;
            // For EDP and printer, socat listens on a fresh TCP port and bridges it to a pty that
            // the service opens as its serial port. A test reads what the service sends by
            // connecting to EdpPort or PrinterPort.
            if (serialPorts)
            {
                EdpPort = FreePort();
                communications.EdpPort = Pty(Listen(EdpPort)) + ":";
                communications.EdpTerminator = EndOfLineTerminators.CR;
                communications.EdpStreamScale = 1;
                communications.StreamFormat = StreamFormats.GalbeTro;
                PrinterPort = FreePort();
                communications.PrinterPort = Pty(Listen(PrinterPort)) + ":";
                communications.PrinterTerminator = EndOfLineTerminators.CRLF;
                communications.PrinterPrintDestination = true;
                communications.PrinterStreamScale = 1;
            }
            communications.Save();

            var logging = new iQubeErrorLoggingSettings(persist);
            logging.FileLogging = true;
            logging.FileLog = NotificationFile;
            logging.Save();

            var calibration = new CalibrationSettings(persist);
            calibration.DisplayCalibrationNotification = true;
            // Set to yesterday, so calibration is already due when the service first checks.
            calibration.NextCalibrationDate = DateTime.Now.AddDays(-1);
            calibration.Save();

            var config = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VirtuiService.exe.config"));
            // Each component's parameter is overwritten in place; Component throws if the type
            // matches no component or several.
            Component(config, "XmlSettings").Element("parameters").Element("settingsFile").Value = SettingsFile;
            Component(config, "CommandServer").Element("parameters").Element("portNumber").Value = CommandPort.ToString();
            Component(config, "HttpServer.HttpServer").Element("parameters").Element("portNumber").Value = HttpPort.ToString();
            Component(config, "RemoteServer.RemoteServer").Element("parameters").Element("portNumber").Value = RemotePort.ToString();
            // The watchdog period is passed in so a test can shorten it; Single requires exactly
            // one such setting and exactly one appender.
            config.Descendants("setting").Single(s => (string)s.Attribute("name") == "WatchdogTimerMS").Element("value").Value = watchdogMs.ToString();
            // The log goes into Dir so Dispose removes it with everything else.
            config.Descendants("appender").Single().Element("file").Attribute("value").Value = Path.Combine(Dir, "VirtuiService.log");
            if (monoService)
            {
                // The service as installed: its folder (a copy of the build output) with this config
                // beside the exe, run by mono-service, which reads VirtuiService.exe.config.
                string folder = Path.Combine(Dir, "service");
                // A full copy of the build output, so mono-service finds the exe and its
                // assemblies next to the patched config.
                Copy(AppDomain.CurrentDomain.BaseDirectory, folder);
                config.Save(Path.Combine(folder, "VirtuiService.exe.config"));
                string lockFile = Path.Combine(Dir, "virtui.lock");
                // mono-service detaches the service and must exit within 20 s; -l names the lock
                // file from which the service's process id is read below.
                using (var monoServiceProcess = Process.Start(new ProcessStartInfo("mono-service",
                    "-l:" + lockFile + " -d:" + folder + " " + Path.Combine(folder, "VirtuiService.exe")) { UseShellExecute = false }))
                    Assert.True(monoServiceProcess.WaitForExit(20000), "mono-service did not detach");
                Assert.True(Eventually(() => File.Exists(lockFile) && File.ReadAllText(lockFile).Trim().Length > 0, TimeSpan.FromSeconds(10)), "no lock file");
                ServicePid = int.Parse(File.ReadAllText(lockFile).Trim());
                Assert.True(Eventually(() => Listening(CommandPort), TimeSpan.FromSeconds(40)), "service did not start");
                // No AppDomain is made in this mode, so m_host stays null and Dispose stops the
                // service by killing ServicePid.
                return;
            }

            string configFile = Path.Combine(Dir, "VirtuiService.exe.config");
            config.Save(configFile);

            // ConfigurationFile points the new domain's application configuration at the patched
            // file, while assemblies still load from the test's output folder.
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = configFile };
            m_domain = AppDomain.CreateDomain("VirtuiService", null, setup);
            // ServiceHost derives from MarshalByRefObject, so m_host is a proxy and Start runs App
            // inside the new domain.
            m_host = (ServiceHost)m_domain.CreateInstanceAndUnwrap(typeof(ServiceHost).Assembly.FullName, typeof(ServiceHost).FullName);
            m_host.Start();

            // A first attempt that fails is made again by the watchdog; the command server starts last.
            Assert.True(Eventually(() => m_host.IndicatorInitialized && Listening(CommandPort), TimeSpan.FromSeconds(40)), "service did not start");
        }

        /// <summary>The process mono-service runs the service in (0 when App runs in an AppDomain).</summary>
        public int ServicePid { get; private set; }

        /// <summary>
        /// Checks /proc, so this works only where that file system exists.
        /// </summary>
        public static bool Running(int pid) { return Directory.Exists("/proc/" + pid); }

        static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (var file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (var folder in Directory.GetDirectories(from)) Copy(folder, Path.Combine(to, Path.GetFileName(folder)));
        }

        public static bool Listening(int port)
        {
            // A connection that is accepted and closed at once counts as listening; a refused
            // connection raises SocketException.
            try { using (Connect(port)) return true; }
            catch (SocketException) { return false; }
        }

        public int BoxPort { get; private set; }
        public int CommandPort { get; private set; }
        public int HttpPort { get; private set; }
        public int RemotePort { get; private set; }
        public int EdpPort { get; private set; }
        public int PrinterPort { get; private set; }
        public string SettingsFile { get { return Path.Combine(Dir, "VirtuiSettings.xml"); } }
        public string NotificationFile { get { return Path.Combine(Dir, "notifications.log"); } }
        public ServiceHost Host { get { return m_host; } }

        static XElement Component(XDocument config, string type)
        {
            // Matches the type attribute up to its first comma, leaving out the assembly name:
            // "A.B.CommandServer, Asm" gives "A.B.CommandServer", which ends with "CommandServer".
            return config.Descendants("component").Single(c => ((string)c.Attribute("type")).Split(',')[0].EndsWith(type));
        }

        public static int FreePort()
        {
            // Port 0 makes the OS pick a free port; the listener is stopped at once, so the port
            // is only known to be free at that moment.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Starts the stand-in (port 0 = a free one) and returns its port.</summary>
        int StartBox(int port)
        {
            m_box = Start("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "iQubeStandIn.exe") + "\" " + port + " " + m_boxArguments);
            var firstLine = m_box.StandardOutput.ReadLineAsync();
            Assert.True(firstLine.Wait(TimeSpan.FromSeconds(20)), "stand-in did not start");
            return int.Parse(firstLine.Result.Substring(firstLine.Result.LastIndexOf(':') + 1));
        }

        /// <summary>Runs a command on the stand-in (e.g. LC1.LOAD=30), as typed on its console.</summary>
        public void Box(string command)
        {
            m_box.StandardInput.WriteLine(command);
            m_box.StandardInput.Flush();
        }

        /// <summary>Stops the stand-in and starts it again on the same port.</summary>
        public void RestartBox(TimeSpan down)
        {
            // The killed process stays in m_processes, where Dispose finds it already exited;
            // Start adds the new one.
            m_box.Kill();
            m_box.WaitForExit(5000);
            Thread.Sleep(down);
            // Reusing BoxPort keeps the service's saved settings valid, so the service reconnects
            // to the same address.
            StartBox(BoxPort);
        }

        Process Start(string file, string arguments)
        {
            var process = Process.Start(new ProcessStartInfo(file, arguments)
                { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true, RedirectStandardError = true });
            m_processes.Add(process);
            return process;
        }

        /// <summary>
        /// A socat address that listens on loopback only; reuseaddr lets the port be bound again
        /// soon after an earlier socket on it has closed.
        /// </summary>
        static string Listen(int tcpPort) { return "tcp-listen:" + tcpPort + ",bind=127.0.0.1,reuseaddr"; }

        /// <summary>
        /// A pty whose far end is the socat address (a TCP listener or connection). The link is made
        /// in the working directory under a COM name, as the serial link opens only names starting with COM.
        /// </summary>
        string Pty(string far)
        {
            // "COM" plus the first 8 hex digits of a GUID gives a unique name that the serial link
            // accepts.
            var name = "COM" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var link = Path.Combine(Environment.CurrentDirectory, name);
            m_links.Add(link);
            // socat creates the pty and the symlink; the loop waits up to 10 s for the link to
            // appear before returning its name.
            Start("socat", "pty,raw,echo=0,link=" + link + " " + far);
            var deadline = DateTime.UtcNow.AddSeconds(10);
            while (!File.Exists(link) && DateTime.UtcNow < deadline) Thread.Sleep(20);
            Assert.True(File.Exists(link), "socat made no pty");
            return name;
        }

        /// <summary>One command on the TCP command server; the reply without its CR LF wrapping.</summary>
        public string Command(string command)
        {
            // Each command uses a fresh connection made by Connected, which has already consumed
            // the handshake replies.
            using (var client = Connected(CommandPort))
            {
                Send(client, command + "\r");
                // The reply counts as complete once 300 ms pass with no new bytes.
                string reply = ReadUntilQuiet(client, TimeSpan.FromMilliseconds(300));
                Assert.StartsWith("\r\n", reply);
                Assert.EndsWith("\r\n", reply);
                // Drops the leading and trailing CR LF, so "\r\n10.0 kg\r\n" becomes "10.0 kg".
                return reply.Substring(2, reply.Length - 4);
            }
        }

        /// <summary>
        /// A client the server is listening to: the server hooks a connection up only after its
        /// first read has been posted, so empty lines are sent until one is answered (??).
        /// </summary>
        public static TcpClient Connected(int port)
        {
            var client = Connect(port);
            var deadline = DateTime.UtcNow.AddSeconds(10);
            string answer = "";
            // Once the server is listening, each empty line is answered with ??; each try waits at
            // most 300 ms, and the whole handshake at most 10 s.
            while (!answer.Contains("??") && DateTime.UtcNow < deadline)
            {
                Send(client, "\r");
                answer += ReadUntil(client, text => text.Contains("??\r\n\r\n"), TimeSpan.FromMilliseconds(300));
            }
            Assert.Contains("??", answer);
            return client;
        }

        public static void Send(TcpClient client, string text)
        {
            // Writes text.Length bytes, which matches the encoded length only because ASCII
            // encodes every character as one byte.
            client.GetStream().Write(Encoding.ASCII.GetBytes(text), 0, text.Length);
        }

        public static TcpClient Connect(int port)
        {
            var client = new TcpClient();
            client.Connect(IPAddress.Loopback, port);
            // Blocking reads on this client fail after 10 s instead of hanging the test.
            client.ReceiveTimeout = 10000;
            return client;
        }

        /// <summary>Reads until nothing more arrives for the quiet time (at most 10 s).</summary>
        public static string ReadUntilQuiet(TcpClient client, TimeSpan quiet)
        {
            var text = new StringBuilder();
            var buffer = new byte[4096];
            var stream = client.GetStream();
            var deadline = DateTime.UtcNow.AddSeconds(10);
            var last = DateTime.UtcNow;
            // Stops when the 10 s deadline passes, or when something has been read and the last
            // bytes are older than quiet. For example, with quiet at 300 ms and a reply arriving
            // at 50 ms, the loop ends about 350 ms in.
            while (DateTime.UtcNow < deadline && (text.Length == 0 || DateTime.UtcNow - last < quiet))
            {
                // Available is checked first so Read never blocks; with nothing waiting, the loop
                // sleeps 20 ms.
                if (client.Available > 0)
                {
                    int n = stream.Read(buffer, 0, buffer.Length);
                    if (n == 0) break;
                    text.Append(Encoding.ASCII.GetString(buffer, 0, n));
                    last = DateTime.UtcNow;
                }
                else Thread.Sleep(20);
            }
            return text.ToString();
        }

        /// <summary>Reads until the text read so far satisfies the condition (at most the timeout).</summary>
        public static string ReadUntil(TcpClient client, Func<string, bool> done, TimeSpan timeout)
        {
            var text = new StringBuilder();
            var buffer = new byte[4096];
            var stream = client.GetStream();
            var deadline = DateTime.UtcNow + timeout;
            // The condition is tested on all text read so far before each read, so a match
            // anywhere in it ends the loop.
            while (!done(text.ToString()) && DateTime.UtcNow < deadline)
            {
                if (client.Available > 0)
                {
                    int n = stream.Read(buffer, 0, buffer.Length);
                    if (n == 0) break;
                    text.Append(Encoding.ASCII.GetString(buffer, 0, n));
                }
                else Thread.Sleep(20);
            }
            return text.ToString();
        }

        /// <summary>Polls until the condition holds (at most the timeout).</summary>
        public static bool Eventually(Func<bool> condition, TimeSpan timeout)
        {
            var deadline = DateTime.UtcNow + timeout;
            while (DateTime.UtcNow < deadline)
            {
                if (condition()) return true;
                Thread.Sleep(100);
            }
            // One last check after the deadline, so a condition that becomes true at the very end
            // still counts.
            return condition();
        }

        public void Dispose()
        {
            // Each step is guarded so one failure does not skip the rest. App is stopped and its
            // domain unloaded, a mono-service process is killed, then every child process, the pty
            // links and the folder are removed.
            try { if (m_host != null) m_host.Stop(); } catch (Exception) { }
            try { if (m_domain != null) AppDomain.Unload(m_domain); } catch (Exception) { }
            if (ServicePid != 0 && Running(ServicePid)) Process.GetProcessById(ServicePid).Kill();
            foreach (var process in m_processes)
            {
                try { if (!process.HasExited) process.Kill(); process.WaitForExit(5000); } catch (InvalidOperationException) { }
                process.Dispose();
            }
            foreach (var link in m_links) File.Delete(link);
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// Lives in the service's AppDomain: starts and stops App there, and plays a DDE client.
    /// </summary>
    public sealed class ServiceHost : MarshalByRefObject
    {
        App m_app;

        public void Start() { m_app = new App(); }

        public void Stop() { m_app.Dispose(); }

        /// <summary>
        /// Reads App's static flag in this domain; each AppDomain has its own copy of static
        /// fields.
        /// </summary>
        public bool IndicatorInitialized { get { return App.IndicatorInitialized; } }

        /// <summary>A DDE client's request to the service's registered DDE server.</summary>
        public byte[] DdeRequest(string topic, string item, int format)
        {
            // Reflection reads App's private m_ddeServer field, so the request goes straight to
            // the registered server object without a real DDE client.
            var server = (VirtuiDdeServer)typeof(App).GetField("m_ddeServer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_app);
            return server.Request(topic, item, format).Data;
        }

        /// <summary>
        /// Returning null gives the proxy an infinite lease, so the test's reference to ServiceHost
        /// stays valid however long the test runs.
        /// </summary>
        public override object InitializeLifetimeService() { return null; }
    }
}
