/*
 * Plays the server side of one SMTP session for the mail tests. The constructor starts listening,
 * and a background thread accepts a single client and answers every command with a success code.
 * Non-DATA commands are stored in Envelope and the message text in Data. WaitForMessage blocks
 * until that session ends; Dispose stops the listener and waits briefly for the thread.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace EVTADOR.Tests
{
	/// <summary>
	/// Minimal SMTP server on 127.0.0.1:25 (SmtpSender always uses port 25) that accepts one
	/// message and keeps the DATA text.
	/// </summary>
	public sealed class SmtpSink : IDisposable
	{
		private readonly TcpListener m_listener = new TcpListener(IPAddress.Loopback, 25);
		private readonly Thread m_thread;
		/// <summary>
		/// Set when the session ends, however it ends.
		/// </summary>
		private readonly ManualResetEvent m_done = new ManualResetEvent(false);
		public string Envelope = "";
		public string Data;

		public SmtpSink()
		{
			m_listener.Start();
			m_thread = new Thread(Serve) { IsBackground = true };
			m_thread.Start();
		}

		public string WaitForMessage()
		{
			if (!m_done.WaitOne(TimeSpan.FromSeconds(20)))
				throw new TimeoutException("no message reached the SMTP sink");
			return Data;
		}

		private void Serve()
		{
			try
			{
				using (TcpClient client = m_listener.AcceptTcpClient())
				using (NetworkStream stream = client.GetStream())
				{
					StreamReader reader = new StreamReader(stream, Encoding.ASCII);
					StreamWriter writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
					writer.WriteLine("220 sink ready");
					string line;
					while ((line = reader.ReadLine()) != null)
					{
						// Commands shorter than four characters are compared whole.
						string verb = line.Length >= 4 ? line.Substring(0, 4).ToUpperInvariant() : line;
						if (verb == "DATA")
						{
							writer.WriteLine("354 go ahead");
							StringBuilder data = new StringBuilder();
							// Stops at the lone dot that ends DATA; each kept line gets its CRLF
							// back.
							while ((line = reader.ReadLine()) != null && line != ".")
								data.Append(line).Append("\r\n");
							Data = data.ToString();
							writer.WriteLine("250 queued");
						}
						else if (verb == "QUIT")
						{
							writer.WriteLine("221 bye");
							break;
						}
						else
						{
							Envelope += line + "\n";
							writer.WriteLine("250 ok");
						}
					}
				}
			}
			catch (Exception) { }
			finally
			{
				// Signalling here even after an error lets WaitForMessage return without waiting
				// the full 20 s; Data is then null.
				m_done.Set();
			}
		}

		public void Dispose()
		{
			// Stopping the listener unblocks AcceptTcpClient when no client ever connected; the
			// resulting exception is swallowed in Serve.
			m_listener.Stop();
			m_thread.Join(TimeSpan.FromSeconds(5));
		}
	}
}
