/*
 * Drives the mail and logging code against a local SMTP sink and a temporary folder. A test builds
 * a message or settings object and sends it through SmtpSender or through LoggingManager with
 * iQubeAgentFactory. It then reads back what SmtpSink recorded (envelope commands and DATA text)
 * and what reached the log file or event log. The quoted-printable codec is checked directly with
 * worked inputs. Each test gets a fresh TempDir that Dispose removes, and the "smtp" collection
 * keeps tests that bind port 25 from running at once.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using EVTADOR.Logging;
using EVTADOR.Logging.Agents;
using EVTADOR.Net.Mail;
using EVTADOR.VIRTUi.Logging;
using Xunit;

namespace EVTADOR.Tests
{
	/// <summary>The SMTP sink binds 127.0.0.1:25, so these tests never run side by side.</summary>
	[CollectionDefinition("smtp", DisableParallelization = true)]
	public class SmtpCollection {}

	[Collection("smtp")]
	public class MailAndLoggingTests : IDisposable
	{
		/// <summary>
		/// xUnit creates a new instance for each test, so each test has its own folder.
		/// </summary>
		private readonly TempDir m_dir = new TempDir();

		/// <summary>
		/// A plain property bag whose output switches all start false, so each test turns on only
		/// the agents it needs.
		/// </summary>
		private class LoggingSettings : ILoggingSettings
		{
			public bool DatabaseLogging { get; set; }
			public bool EmailLogging { get; set; }
			public bool EventLogLogging { get; set; }
			public bool FileLogging { get; set; }
			public string DatabaseConnectionString { get; set; }
			public string EmailServer { get; set; }
			public string EmailFrom { get; set; }
			public string EmailTo { get; set; }
			public string Subject { get; set; }
			public string FileLog { get; set; }
		}

		public void Dispose()
		{
			m_dir.Dispose();
		}

		[Fact]
		public void SmtpSender_DeliversQuotedPrintableBodyAndBase64Attachment()
		{
			string attachment = m_dir.File("report.txt");
			File.WriteAllText(attachment, "weight 100 kg");
			MailMessage message = new MailMessage();
			message.From = "scale@example.com";
			message.To.Add("operator@example.com");
			message.Subject = "Daily report";
			message.Body = "Total = 100";
			message.AddAttachment(new SmtpAttachment(attachment));

			using (SmtpSink sink = new SmtpSink())
			{
				// Points the sender at the sink on the loopback address; Send reports success as a
				// bool.
				Assert.True(new SmtpSender { SmtpServer = "127.0.0.1" }.Send(message));
				// WaitForMessage returns only once the whole session has ended, so Envelope is
				// complete when it is read below.
				string data = sink.WaitForMessage();

				Assert.Contains("MAIL FROM: scale@example.com", sink.Envelope);
				Assert.Contains("RCPT TO: operator@example.com", sink.Envelope);
				Assert.Contains("Subject: Daily report\r\n", data);
				// The '=' in the body is written as =3D, and the blank line separates the part
				// headers from the encoded body.
				Assert.Contains("Content-Transfer-Encoding: quoted-printable\r\n\r\nTotal =3D 100\r\n", data);
				Assert.Contains("filename=report.txt", data);
				// The attachment body is its bytes in Base64.
				Assert.Contains(Convert.ToBase64String(Encoding.ASCII.GetBytes("weight 100 kg")), data);
			}
		}

		[Fact]
		public void QuotedPrintable_EncodesAsTheDeclaredIso88591AndDecodesBack()
		{
			string encoded = QuotedPrintableCodec.Encode("Z\u00e4hler = 5\r\n");

			// ä becomes the single ISO-8859-1 byte E4 and '=' becomes =3D. CR and LF are encoded
			// as =0D=0A instead of being kept as line breaks.
			Assert.Equal("Z=E4hler =3D 5=0D=0A", encoded);
			Assert.Equal("Z\u00e4hler = 5\r\n", QuotedPrintableCodec.Decode(encoded));

			// A long body is cut into lines of at most 76 characters by soft line breaks.
			string body = new string('x', 70) + "=\u00e4" + new string('y', 40);
			string lines = QuotedPrintableCodec.Encode(body);
			// The 70 x's plus =3D and =E4 already fill 76 characters, so a soft break is needed
			// before the 40 y's. Splitting on CRLF checks every piece against the limit.
			Assert.All(lines.Split(new[] { "\r\n" }, StringSplitOptions.None), line => Assert.InRange(line.Length, 1, 76));
			Assert.Equal(body, QuotedPrintableCodec.Decode(lines));
		}

		[Fact]
		public void Notify_WritesTheFileLogAndMailsTheMessage()
		{
			// Two recipients are separated by a semicolon, and each must get its own RCPT TO.
			LoggingSettings settings = new LoggingSettings
			{
				FileLogging = true, FileLog = m_dir.File("errors.log"),
				EmailLogging = true, EmailServer = "127.0.0.1", EmailFrom = "scale@example.com", EmailTo = "operator@example.com; service@example.com", Subject = "Scale 1"
			};

			using (SmtpSink sink = new SmtpSink())
			{
				LoggingManager.Create().Notify(new iQubeAgentFactory(), "Cell 3 overload", settings);

				Assert.Contains("Subject: Scale 1\r\n", sink.WaitForMessage());
				Assert.Contains("Cell 3 overload", sink.Data);
				// Envelope lines end in a bare LF because SmtpSink appends \n to each command it
				// stores.
				Assert.Contains("RCPT TO: operator@example.com\n", sink.Envelope);
				Assert.Contains("RCPT TO: service@example.com\n", sink.Envelope);
			}
			// Checked after the sink is gone. The log line ends with a space, the message and the
			// platform line ending, whatever prefix comes before them.
			Assert.EndsWith(" Cell 3 overload" + Environment.NewLine, File.ReadAllText(settings.FileLog));
		}

		[Fact]
		public void EventLogAgent_WritesAnApplicationLogEntry()
		{
			// Mono keeps the event log in files under this folder.
			Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + m_dir.File("eventlog"));
			// The GUID makes the message unique, so an entry left by an earlier run cannot satisfy
			// the search.
			string message = "Calibration due " + Guid.NewGuid();

			LoggingManager.Create().Notify(new iQubeAgentFactory(), message, new LoggingSettings { EventLogLogging = true });

			using (EventLog log = new EventLog("Application"))
				Assert.Contains(log.Entries.Cast<EventLogEntry>(), entry => entry.Message == message);
		}

		[Fact]
		public void EndNotify_RaisesTheDatabaseAgentsFailure_AfterTheOtherAgentsSent()
		{
			// No SQL Server listens on port 1 of the loopback address, and Connect Timeout=2 makes
			// the database agent fail quickly.
			LoggingSettings settings = new LoggingSettings
			{
				FileLogging = true, FileLog = m_dir.File("errors.log"),
				DatabaseLogging = true, DatabaseConnectionString = "Data Source=127.0.0.1,1;Initial Catalog=Log;Integrated Security=false;User ID=u;Password=p;Connect Timeout=2"
			};
			ILoggingManager manager = LoggingManager.Create();

			IAsyncResult result = manager.BeginNotify(new iQubeAgentFactory(), "Cell 3 overload", settings, null, null);

			// Waiting on the handle first bounds a hang at 30 s. EndNotify then rethrows the
			// database agent's SqlException.
			Assert.True(result.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(30)));
			Assert.Throws<SqlException>(() => manager.EndNotify(result));
			// The file line is still written although the database agent, which comes first in the
			// fixed order, failed.
			Assert.Contains("Cell 3 overload", File.ReadAllText(settings.FileLog));
		}

		[Fact]
		public void AgentFactory_OneAgentPerOutputSwitchedOn_InFixedOrder()
		{
			// With every switch on, the factory builds one agent per output, in the order
			// Database, Email, File, EventLog.
			LoggingSettings all = new LoggingSettings { DatabaseLogging = true, EmailLogging = true, FileLogging = true, EventLogLogging = true };

			IAgentCollection agents = new iQubeAgentFactory().GetAgents(all);
			Type[] types = agents.Cast<IAgent>().Select(a => a.GetType()).ToArray();

			Assert.Equal(new[] { typeof(DatabaseAgent), typeof(EmailAgent), typeof(FileAgent), typeof(EventLogAgent) }, types);
			// With no switch on the collection is empty; with one switch on it holds exactly that
			// agent.
			Assert.Empty(new iQubeAgentFactory().GetAgents(new LoggingSettings()));
			Assert.Equal(new[] { typeof(FileAgent) }, new iQubeAgentFactory().GetAgents(new LoggingSettings { FileLogging = true }).Cast<IAgent>().Select(a => a.GetType()).ToArray());
		}
	}
}
