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
	/// VirtuiConfiguration from its start: new App() in the driver process, with the AuditTrailService under
	/// mono-service, the iQube stand-in, and a listener on VirtuiService's command port.
	/// </summary>
	public sealed class AppStartTests : IDisposable
	{
		private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
		private readonly string m_dir = Path.Combine(Path.GetTempPath(), "virtui-app-" + Guid.NewGuid().ToString("N").Substring(0, 8));
		private readonly List<Process> m_processes = new List<Process>();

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
			int boxPort = StartStandIn();
			CommunicationsSettings link = new CommunicationsSettings(new XmlSettings("Virtui", SettingsFile));
			link.ScaleCommunicationType = ScaleCommunicationTypes.TCPIP;
			link.ScaleIpAddress = IPAddress.Loopback;
			link.ScaleTcpPort = boxPort;
			link.Save();
			StartAuditTrailService();
			List<string> serviceCommands = new List<string>();
			TcpListener service = new TcpListener(IPAddress.Loopback, 20355);
			service.Start();
			new Thread(() => AnswerServiceCommands(service, serviceCommands)) { IsBackground = true }.Start();

			string output;
			try
			{
				output = RunApp("commands", 0);
			}
			finally
			{
				service.Stop();
			}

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
			Said(output, "dialog: CellMonitorForm");
			Assert.DoesNotContain("(disabled)", output);
			lock (serviceCommands)
			{
				Assert.Equal(new[] { "STOPCOMM", "STARTCOMM" }, serviceCommands.ToArray());
			}
		}

		[Fact]
		public void App_WithTheTrailModifiedWarnsAndWithNoServiceListeningStillOpens()
		{
			StartAuditTrailService();
			ChannelServices.RegisterChannel(new IpcClientChannel(), false);
			IAuditTrail trail = (IAuditTrail)Activator.GetObject(typeof(IAuditTrail), "unix://" + Path.Combine(m_dir, "server") + "?/AuditTrailManager.rem");
			trail.AddEntry(new AddTextEntryRequest("calibrated", "alice"));
			for (DateTime until = DateTime.UtcNow.AddSeconds(10); !trail.ReadAuditTrailContents().Contents.Contains("alice") && DateTime.UtcNow < until; Thread.Sleep(50))
			{
			}
			string audit = Directory.GetFiles(m_dir, "audit.dat", SearchOption.AllDirectories)[0];
			File.AppendAllText(audit, "forged line\r\n");

			string output = RunApp("open-close", 0);

			Said(output, "WARNING: The audit trail has been modified outside of the application");
			Said(output, "main window: Virtui Configuration; iQube not connected");
		}

		[Fact]
		public void App_WithTheAuditTrailServiceDownSaysSoAndExits()
		{
			string output = RunApp("open-close", 1);

			Said(output, "Unable to communicate with the audit trail service");
			Assert.DoesNotContain("main window", output);
		}

		[Fact]
		public void Main_RefusesABuildWithoutTheVendorsKey()
		{
			string exeDir = Path.GetFullPath(Path.Combine(Bin, "..", "..", "..", "..", "006_EVTADORVIRTUi", "bin", "Debug"));
			string log = Path.Combine(exeDir, "VirtuiConfiguration.log");
			long before = File.Exists(log) ? new FileInfo(log).Length : 0;
			Process main = Start("mono", "\"" + Path.Combine(exeDir, "VirtuiConfiguration.exe") + "\"", exeDir);

			string written = "";
			for (DateTime until = DateTime.UtcNow.AddSeconds(60); DateTime.UtcNow < until && !written.Contains("Invalid Virtui Configuration Assembly"); Thread.Sleep(200))
			{
				written = File.Exists(log) ? ReadFrom(log, before) : "";
			}

			Assert.Contains("FATAL EVTADOR.VIRTUi.App - Invalid Virtui Configuration Assembly, closing application", written);
			Assert.False(main.HasExited, "Main went on past its check instead of showing its message");
		}

		private static void Said(string output, string line)
		{
			Assert.True(output.Contains(line), "\"" + line + "\" missing in what VirtuiConfiguration did:\n" + output);
		}

		private string RunApp(string steps, int exitCode)
		{
			XDocument config = XDocument.Load(Path.Combine(Bin, "VirtuiConfiguration.App.Tests.exe.config"));
			config.Descendants("settingsFile").Single().Value = SettingsFile;
			string configFile = Path.Combine(m_dir, "VirtuiConfiguration.exe.config");
			config.Save(configFile);

			Process app = Start("mono", "\"" + Path.Combine(Bin, "VirtuiConfiguration.App.Tests.exe") + "\" " + steps + " \"" + configFile + "\"", Bin);
			StringBuilder output = new StringBuilder();
			app.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
			app.BeginOutputReadLine();
			bool exited = app.WaitForExit(120000);
			if (exited)
			{
				app.WaitForExit();
			}
			lock (output)
			{
				Assert.True(exited && app.ExitCode == exitCode, "VirtuiConfiguration did not close as expected:\n" + output);
				return output.ToString();
			}
		}

		private int StartStandIn()
		{
			Process box = Start("mono", "\"" + Path.Combine(Bin, "iQubeStandIn.exe") + "\" 0", m_dir);
			string first = box.StandardOutput.ReadLine();
			int port = int.Parse(first.Substring(first.LastIndexOf(':') + 1));
			new Thread(() => box.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
			return port;
		}

		private void StartAuditTrailService()
		{
			Process service = Start("mono-service", "--no-daemon -l:" + Path.Combine(m_dir, "AuditTrailService.lock") + " -d:" + m_dir + " \"" + Path.Combine(Bin, "AuditTrailService.exe") + "\"", m_dir);
			for (DateTime until = DateTime.UtcNow.AddSeconds(30); !File.Exists(Path.Combine(m_dir, "server")); Thread.Sleep(50))
			{
				Assert.True(DateTime.UtcNow < until && !service.HasExited, "AuditTrailService did not start");
			}
		}

		private static void AnswerServiceCommands(TcpListener service, List<string> commands)
		{
			try
			{
				while (true)
				{
					using (TcpClient client = service.AcceptTcpClient())
					{
						NetworkStream stream = client.GetStream();
						byte[] buffer = new byte[256];
						int read = stream.Read(buffer, 0, buffer.Length);
						lock (commands)
						{
							commands.Add(Encoding.ASCII.GetString(buffer, 0, read).Trim());
						}
						stream.Write(Encoding.ASCII.GetBytes("OK\r"), 0, 3);
					}
				}
			}
			catch (SocketException)
			{
			}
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
			try { Directory.Delete(m_dir, true); } catch (IOException) { }
		}
	}
}
