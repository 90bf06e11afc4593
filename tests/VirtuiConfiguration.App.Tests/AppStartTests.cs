/*
 * Runs the configuration tool end to end. The test starts the processes it depends on, then
 * launches the AppDriver executable under mono and checks the lines that driver prints. Start
 * records every process and points TMPDIR and XDG_CONFIG_HOME at a per-instance temp directory, so
 * the audit trail's IPC socket and store land there. Dispose then kills any process still running
 * and deletes that directory. The main test works in a fixed order: the box process, settings
 * naming it over TCP, the audit trail service, the service with its remote feed, then the tool.
 * The other tests start fewer pieces to reach the tool's warning and failure paths.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using AuditTrail;
using EVTADOR.Settings;
using EVTADOR.VIRTUi;
using EVTADOR.VIRTUi.Settings;
using Xunit;

namespace VirtuiConfiguration.App.Tests
{
	/// <summary>
	/// VirtuiConfiguration from its start: new App() in the driver process, with the AuditTrailService and
	/// VirtuiService under mono-service and the iQube stand-in.
	/// </summary>
	public sealed class AppStartTests : IDisposable
	{
		private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
		private readonly string m_dir = Path.Combine(Path.GetTempPath(), "virtui-app-" + Guid.NewGuid().ToString("N").Substring(0, 8));
		private readonly List<Process> m_processes = new List<Process>();

		static AppStartTests()
		{
			// Remoting accepts only one registration of this channel per AppDomain, so it is done
			// once for all instances rather than per test.
			ChannelServices.RegisterChannel(new IpcClientChannel(), false);
		}

		public AppStartTests()
		{
			Directory.CreateDirectory(m_dir);
		}

		private string SettingsFile
		{
			get { return Path.Combine(m_dir, "VirtuiSettings.xml"); }
		}

		[Fact]
		public void App_StartsThroughTheAuditTrailAndServiceAndWorksTheMainWindowCommands()
		{
			// StartStandIn returns the TCP port the box process reports. The settings are saved
			// before any service or the tool starts, so all of them read the same link.
			int boxPort = StartStandIn();
			CommunicationsSettings link = new CommunicationsSettings(new XmlSettings("Virtui", SettingsFile));
			link.ScaleCommunicationType = ScaleCommunicationTypes.TCPIP;
			link.ScaleIpAddress = IPAddress.Loopback;
			link.ScaleTcpPort = boxPort;
			link.Save();
			StartAuditTrailService();
			StringBuilder feed = new StringBuilder();
			int remotePort = StartVirtuiService();
			// Connects to the remote UI port and copies everything it sends into feed on a
			// background thread, so the test can later look for the link's stop and start
			// messages.
			TcpClient remote = new TcpClient("127.0.0.1", remotePort);
			new Thread(() => Follow(remote.GetStream(), feed)) { IsBackground = true }.Start();

			string output = RunApp("commands", 0);

			Said(output, "main window: Virtui Configuration; iQube connected");
			Assert.DoesNotContain("WARNING", output);
			Said(output, "logged on: Administrator");
			Said(output, "view: ScaleControl");
			// The name edited in the scale view was saved and sent to the box; Get read the box's new name back, which
			// stays unsaved when exit's question is answered No.
			Assert.Equal("APPTEST", new SettingsManager(new XmlSettings("Virtui", SettingsFile), null).ScaleSettings[0].Name);
			Said(output, "box has: SC1.NAME=APPTEST");
			Said(output, "scale name shown: FROMBOX");
			// The calibrate button opens the wizard of the scale's calibration type, as read back from the box.
			Said(output, "CalibrationWizard \"");
			foreach (string dialog in new[] { "CellMonitorForm", "DiagnosticMonitorForm", "CellEmulationForm", "CommunicationsSettingsForm",
				"ErrorNotificationConfigurationForm", "NextCalibrationConfigurationForm", "GenericXMLUserManagerForm", "PermissionsManagerForm",
				"AuditTrailViewerForm", "DialogForm \"Save As\"" })
			{
				Said(output, "dialog: " + dialog);
			}
			Assert.DoesNotContain("(disabled)", output);
			// VirtuiService gave up its link while the tool ran and took it up again when it closed.
			Said(output, "service stopped: True");
			// Polls for up to 30 s, since the service takes its link up again only after the tool
			// has closed.
			for (DateTime until = DateTime.UtcNow.AddSeconds(30); !Fed(feed).Contains("SCALE_COMM_STARTED") && DateTime.UtcNow < until; Thread.Sleep(100))
			{
			}
			// "(.|\n)*" spans lines because "." alone does not match a newline; the pattern also
			// requires the stop message to come before the restart.
			Assert.Matches("SCALE_COMM_STOPPED\r(.|\n)*SCALE_COMM_STARTED\r", Fed(feed));
			remote.Close();
		}

		[Fact]
		public void App_WithTheTrailModifiedWarnsAndWithNoServiceListeningStillOpens()
		{
			IAuditTrail trail = StartAuditTrailService();
			trail.AddEntry(new AddTextEntryRequest("calibrated", "alice"));
			// Polls for up to 10 s until the entry is readable, so the store file exists before a
			// line is appended to it from outside the service.
			for (DateTime until = DateTime.UtcNow.AddSeconds(10); !trail.ReadAuditTrailContents().Contents.Contains("alice") && DateTime.UtcNow < until; Thread.Sleep(50))
			{
			}
			string audit = Directory.GetFiles(m_dir, "audit.dat", SearchOption.AllDirectories)[0];
			File.AppendAllText(audit, "forged line\r\n");

			// No service or box is running here, hence the not-connected status.
			string output = RunApp("open-close", 0);

			Said(output, "WARNING: The audit trail has been modified outside of the application");
			Said(output, "main window: Virtui Configuration; iQube not connected");
		}

		[Fact]
		public void App_WithTheAuditTrailServiceDownSaysSoAndExits()
		{
			// With no audit trail service, the driver is expected to exit with code 1 and never
			// report a main window.
			string output = RunApp("open-close", 1);

			Said(output, "Unable to communicate with the audit trail service");
			Assert.DoesNotContain("main window", output);
		}

		[Fact]
		public void Main_RefusesABuildWithoutTheVendorsKey()
		{
			// Four levels up from this test's output folder to the tool's own Debug build.
			string exeDir = Path.GetFullPath(Path.Combine(Bin, "..", "..", "..", "..", "VirtuiConfiguration", "bin", "Debug"));
			string log = Path.Combine(exeDir, "VirtuiConfiguration.log");
			// Remembers the log's current length so that only text written by this run is
			// searched.
			long before = File.Exists(log) ? new FileInfo(log).Length : 0;
			Process main = Start("mono", "\"" + Path.Combine(exeDir, "VirtuiConfiguration.exe") + "\"", exeDir);

			string written = "";
			for (DateTime until = DateTime.UtcNow.AddSeconds(60); DateTime.UtcNow < until && !written.Contains("Invalid Virtui Configuration Assembly"); Thread.Sleep(200))
			{
				written = File.Exists(log) ? ReadFrom(log, before) : "";
			}

			Assert.Contains("FATAL EVTADOR.VIRTUi.App - Invalid Virtui Configuration Assembly, closing application", written);
			// The process must still be alive, waiting on its message; Dispose kills it.
			Assert.False(main.HasExited, "Main went on past its check instead of showing its message");
		}

		private static void Said(string output, string line)
		{
			Assert.True(output.Contains(line), "\"" + line + "\" missing in what VirtuiConfiguration did:\n" + output);
		}

		private string RunApp(string steps, int exitCode)
		{
			XDocument config = XDocument.Load(Path.Combine(Bin, "VirtuiConfiguration.App.Tests.exe.config"));
			// The driver's config is copied with settingsFile pointed at this test's file, and the
			// copy is passed as the driver's second argument.
			config.Descendants("settingsFile").Single().Value = SettingsFile;
			string configFile = Path.Combine(m_dir, "VirtuiConfiguration.exe.config");
			config.Save(configFile);

			Process app = Start("mono", "\"" + Path.Combine(Bin, "VirtuiConfiguration.App.Tests.exe") + "\" " + steps + " \"" + configFile + "\"", Bin);
			StringBuilder output = new StringBuilder();
			// Output lines arrive on a thread-pool thread, hence the lock around each append and
			// around the final read.
			app.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
			app.BeginOutputReadLine();
			bool exited = app.WaitForExit(120000);
			if (exited)
			{
				// Without a timeout, WaitForExit also waits until the redirected output has been
				// fully delivered to the handler.
				app.WaitForExit();
			}
			lock (output)
			{
				// A timeout or a wrong exit code fails the test with all output captured so far.
				Assert.True(exited && app.ExitCode == exitCode, "VirtuiConfiguration did not close as expected:\n" + output);
				return output.ToString();
			}
		}

		private int StartStandIn()
		{
			Process box = Start("mono", "\"" + Path.Combine(Bin, "iQubeStandIn.exe") + "\" 0", m_dir);
			string first = box.StandardOutput.ReadLine();
			// The port is the text after the last colon of the first line, so a line ending
			// ":40123" gives 40123. The rest of the output is drained in the background so the
			// pipe never fills.
			int port = int.Parse(first.Substring(first.LastIndexOf(':') + 1));
			new Thread(() => box.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
			return port;
		}

		/// <summary>
		/// AuditTrailService under mono-service; returns once it answers a call (Mono's IPC channel makes the socket
		/// file before it listens).
		/// </summary>
		private IAuditTrail StartAuditTrailService()
		{
			Process service = Start("mono-service", "--no-daemon -l:" + Path.Combine(m_dir, "AuditTrailService.lock") + " -d:" + m_dir + " \"" + Path.Combine(Bin, "AuditTrailService.exe") + "\"", m_dir);
			// Builds a proxy to the service's object on the Unix socket at m_dir/server, which is
			// where the TMPDIR set in Start puts it.
			IAuditTrail trail = (IAuditTrail)Activator.GetObject(typeof(IAuditTrail), "unix://" + Path.Combine(m_dir, "server") + "?/AuditTrailManager.rem");
			// Pings every 50 ms, treating a RemotingException as not listening yet; fails after 30
			// s or if the service exits.
			for (DateTime until = DateTime.UtcNow.AddSeconds(30); ; Thread.Sleep(50))
			{
				Assert.True(DateTime.UtcNow < until && !service.HasExited, "AuditTrailService did not start");
				try
				{
					trail.Ping();
					return trail;
				}
				catch (RemotingException)
				{
				}
			}
		}

		/// <summary>
		/// VirtuiService under mono-service from a copy of its build, on the tool's settings file, its command
		/// server at 20355 where the tool looks for it; returns its remote UI port.
		/// </summary>
		private int StartVirtuiService()
		{
			// The build is copied so that the edited config goes into the copy and the build's own
			// config stays as it was.
			string build = Path.GetFullPath(Path.Combine(Bin, "..", "..", "..", "..", "VirtuiService", "bin", "Debug"));
			string folder = Path.Combine(m_dir, "service");
			Directory.CreateDirectory(folder);
			foreach (string file in Directory.GetFiles(build))
			{
				File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
			}
			XDocument config = XDocument.Load(Path.Combine(build, "VirtuiService.exe.config"));
			config.Descendants("settingsFile").Single().Value = SettingsFile;
			// Two free ports are taken: the HTTP server's is only written into the config, while
			// the remote server's is returned for the feed connection.
			int remotePort = FreePort();
			config.Descendants("component").Single(c => ((string)c.Attribute("type")).StartsWith("EVTADOR.VIRTUi.Net.HttpServer.HttpServer,"))
				.Element("parameters").Element("portNumber").Value = FreePort().ToString();
			config.Descendants("component").Single(c => ((string)c.Attribute("type")).StartsWith("EVTADOR.VIRTUi.Net.RemoteServer.RemoteServer,"))
				.Element("parameters").Element("portNumber").Value = remotePort.ToString();
			config.Save(Path.Combine(folder, "VirtuiService.exe.config"));

			Process service = Start("mono-service", "--no-daemon -l:" + Path.Combine(m_dir, "VirtuiService.lock") + " -d:" + folder + " \"" + Path.Combine(folder, "VirtuiService.exe") + "\"", folder);
			// Drains the service's output so its pipe cannot fill and stall it.
			new Thread(() => service.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
			// The command server starts last; the remote UI server is not probed, a probe would hold one of its slots.
			for (DateTime until = DateTime.UtcNow.AddSeconds(60); !Listening(20355); Thread.Sleep(200))
			{
				Assert.True(DateTime.UtcNow < until && !service.HasExited, "VirtuiService did not start");
			}
			return remotePort;
		}

		private static int FreePort()
		{
			// Port 0 lets the system choose a free port; the listener is stopped at once so the
			// port number can be handed on.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		private static bool Listening(int port)
		{
			try
			{
				// The probe connects and closes at once; a refused connection throws
				// SocketException.
				using (new TcpClient("127.0.0.1", port))
				{
					return true;
				}
			}
			catch (SocketException)
			{
				return false;
			}
		}

		private static void Follow(NetworkStream stream, StringBuilder feed)
		{
			byte[] buffer = new byte[4096];
			int read;
			try
			{
				// The loop ends when the peer closes the connection (Read returns 0), or when Read
				// throws once remote.Close in the main test closes the stream.
				while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
				{
					lock (feed) feed.Append(Encoding.ASCII.GetString(buffer, 0, read));
				}
			}
			catch (IOException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
		}

		private static string Fed(StringBuilder feed)
		{
			lock (feed) return feed.ToString();
		}

		private Process Start(string file, string arguments, string workingDirectory)
		{
			ProcessStartInfo start = new ProcessStartInfo(file, arguments)
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
				WorkingDirectory = workingDirectory
			};
			// Mono's IPC channel puts portName "server" at $TMPDIR/server; the trail's store goes under XDG_CONFIG_HOME.
			start.EnvironmentVariables["TMPDIR"] = m_dir;
			start.EnvironmentVariables["XDG_CONFIG_HOME"] = m_dir;
			Process process = Process.Start(start);
			m_processes.Add(process);
			return process;
		}

		private static string ReadFrom(string file, long offset)
		{
			// FileShare.ReadWrite lets this open the log while the running process still has it
			// open for writing.
			using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				stream.Seek(offset, SeekOrigin.Begin);
				return new StreamReader(stream).ReadToEnd();
			}
		}

		public void Dispose()
		{
			foreach (Process process in m_processes)
			{
				try
				{
					// Only processes still running are killed. An InvalidOperationException for
					// one process is ignored so the rest are still cleaned up.
					if (!process.HasExited)
					{
						process.Kill();
						process.WaitForExit(10000);
					}
				}
				catch (InvalidOperationException)
				{
				}
			}
			// A failed delete is ignored so that cleanup never fails the test.
			try { Directory.Delete(m_dir, true); } catch (IOException) { }
		}
	}
}
