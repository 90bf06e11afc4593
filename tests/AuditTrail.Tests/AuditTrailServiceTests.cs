using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;
using AuditTrail;
using Xunit;

namespace AuditTrail.Tests
{
	/// <summary>
	/// AuditTrailService.exe under mono-service, as the README starts it. TMPDIR gives it a private
	/// folder: Mono's IPC channel makes portName "server" the unix socket $TMPDIR/server, and its
	/// store goes to $XDG_CONFIG_HOME there too.
	/// </summary>
	public sealed class ServiceUnderMonoService : IDisposable
	{
		private static readonly object s_channelLock = new object();
		private static bool s_channelRegistered;

		private readonly Process m_service;

		public ServiceUnderMonoService()
		{
			Folder = Path.Combine(Path.GetTempPath(), "audittrail-svc-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			Directory.CreateDirectory(Folder);
			string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AuditTrailService.exe");
			ProcessStartInfo start = new ProcessStartInfo("mono-service",
				"--no-daemon -l:" + Path.Combine(Folder, "AuditTrailService.lock") + " -d:" + Folder + " " + exe)
			{
				UseShellExecute = false
			};
			start.EnvironmentVariables["TMPDIR"] = Folder;
			start.EnvironmentVariables["XDG_CONFIG_HOME"] = Folder;
			m_service = Process.Start(start);

			lock (s_channelLock)
			{
				if (!s_channelRegistered)
				{
					ChannelServices.RegisterChannel(new IpcClientChannel(), false);
					s_channelRegistered = true;
				}
			}

			// Mono's IPC client turns ipc://server/x into unix://$TMPDIR/server?/x; this is that URL for the service's TMPDIR.
			string socket = Path.Combine(Folder, "server");
			Trail = (IAuditTrail)Activator.GetObject(typeof(IAuditTrail), "unix://" + socket + "?/AuditTrailManager.rem");

			// Mono's IPC channel makes the socket file before it listens: go on once the service answers.
			DateTime until = DateTime.UtcNow.AddSeconds(20);
			while (!Answers())
			{
				if (DateTime.UtcNow > until || m_service.HasExited)
				{
					throw new InvalidOperationException("AuditTrailService did not start; log: " + ReadLog());
				}
				Thread.Sleep(50);
			}
		}

		private bool Answers()
		{
			try
			{
				Trail.Ping();
				return true;
			}
			catch (RemotingException)
			{
				return false;
			}
		}

		public string Folder { get; private set; }

		public IAuditTrail Trail { get; private set; }

		public bool HasExited
		{
			get { return m_service.HasExited; }
		}

		public string ReadLog()
		{
			string log = Path.Combine(Folder, "AuditTrailService.log");
			return File.Exists(log) ? File.ReadAllText(log) : "(none)";
		}

		public void Dispose()
		{
			if (!m_service.HasExited)
			{
				Process.Start("kill", m_service.Id.ToString()).WaitForExit(5000);
				if (!m_service.WaitForExit(10000))
				{
					m_service.Kill();
				}
			}
			m_service.Dispose();
			try { Directory.Delete(Folder, true); } catch (IOException) { }
		}
	}

	public class AuditTrailServiceTests : IDisposable
	{
		private readonly ServiceUnderMonoService m_service = new ServiceUnderMonoService();

		public void Dispose()
		{
			m_service.Dispose();
		}

		[Fact]
		public void ServiceUnderMonoService_ServesPingEntriesValidateAndReadOverIpc()
		{
			IAuditTrail trail = m_service.Trail;
			trail.Ping();

			// Validate and Read right behind each write, as VirtuiConfiguration does at start.
			for (int i = 1; i <= 10; i++)
			{
				trail.AddEntry(new AddValueChangedEntryRequest("Capacity", i.ToString(), (i + 1).ToString(), "bob"));
				trail.ValidateAuditTrail();
				trail.ReadAuditTrailContents();
			}
			trail.AddEntry(new AddTextEntryRequest("Factory calibration completed", "alice"));

			string contents = TrailStore.ReadUntil(trail, "Event ID:11\tUser:alice");
			Assert.Contains("Parameter:Capacity\tOld:10\tNew:11", contents);
			Assert.True(trail.ValidateAuditTrail().IsValid);
			Assert.False(m_service.HasExited, m_service.ReadLog());
		}
	}
}
