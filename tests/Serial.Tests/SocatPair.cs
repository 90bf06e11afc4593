using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;

namespace Serial.Tests
{
	/// <summary>
	/// A pty pair made by socat stands in for a serial cable: the link under test opens the
	/// "COM…" end (a name relative to the working directory), the test talks on the peer end.
	/// </summary>
	public sealed class SocatPair : IDisposable
	{
		private readonly Process m_socat;

		public SocatPair()
		{
			string id = Guid.NewGuid().ToString("N").Substring(0, 8);
			PortName = "COMtest" + id;
			PeerPath = Path.Combine(Path.GetTempPath(), "peer" + id);
			string portPath = Path.Combine(Environment.CurrentDirectory, PortName);

			m_socat = Process.Start(new ProcessStartInfo("socat",
				"pty,raw,echo=0,link=" + portPath + " pty,raw,echo=0,link=" + PeerPath)
			{
				UseShellExecute = false
			});

			DateTime until = DateTime.UtcNow.AddSeconds(10);
			while (!(File.Exists(portPath) && File.Exists(PeerPath)))
			{
				if (DateTime.UtcNow > until || m_socat.HasExited)
					throw new InvalidOperationException("socat did not make the pty pair");
				Thread.Sleep(20);
			}
		}

		/// <summary>Name to configure on the link under test.</summary>
		public string PortName { get; private set; }

		public string PeerPath { get; private set; }

		/// <summary>Opens the peer end as the far side of the cable.</summary>
		public SerialPort OpenPeer()
		{
			SerialPort peer = new SerialPort(PeerPath, 9600, Parity.None, 8, StopBits.One);
			peer.ReadTimeout = 5000;
			peer.Open();
			return peer;
		}

		/// <summary>Reads exactly count bytes from the peer (ReadTimeout bounds each read).</summary>
		public static string ReadPeer(SerialPort peer, int count)
		{
			byte[] buffer = new byte[count];
			int read = 0;
			while (read < count)
				read += peer.Read(buffer, read, count - read);
			return System.Text.Encoding.ASCII.GetString(buffer);
		}

		public void Dispose()
		{
			try
			{
				// SIGTERM lets socat remove its links; SIGKILL only if it does not stop.
				if (!m_socat.HasExited)
				{
					using (Process kill = Process.Start("kill", "-TERM " + m_socat.Id))
						kill.WaitForExit(5000);
					if (!m_socat.WaitForExit(5000))
						m_socat.Kill();
				}
			}
			finally
			{
				m_socat.Dispose();
				File.Delete(Path.Combine(Environment.CurrentDirectory, PortName));
				File.Delete(PeerPath);
			}
		}
	}
}
