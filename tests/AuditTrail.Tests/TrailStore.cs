using System;
using System.IO;
using System.Threading;
using AuditTrail;
using Xunit;

// Every test points the (process-wide) isolated-storage root at its own folder, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AuditTrail.Tests
{
	/// <summary>
	/// A fresh, private audit trail store for one test. Under Mono the user store for AuditTrail.dll
	/// lives in $XDG_CONFIG_HOME/.isolated-storage/d.none.*; the folder is removed afterwards.
	/// </summary>
	public sealed class TrailStore : IDisposable
	{
		public const string Header = ">>>>> Audit Trail started on ";

		private readonly string m_previous;

		public TrailStore()
		{
			Root = Path.Combine(Path.GetTempPath(), "audittrail-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Root);
			m_previous = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Root);
		}

		public string Root { get; private set; }

		public string AuditFile
		{
			get { return Directory.GetFiles(Root, "audit.dat", SearchOption.AllDirectories)[0]; }
		}

		/// <summary>Entries are written by the manager's queue thread; reads until the trail holds the text.</summary>
		public static string ReadUntil(IAuditTrail trail, string expected)
		{
			DateTime until = DateTime.UtcNow.AddSeconds(10);
			string contents = trail.ReadAuditTrailContents().Contents;
			while (!contents.Contains(expected) && DateTime.UtcNow < until)
			{
				Thread.Sleep(50);
				contents = trail.ReadAuditTrailContents().Contents;
			}
			Assert.Contains(expected, contents);
			return contents;
		}

		public static int CountOf(string text, string part)
		{
			return (text.Length - text.Replace(part, "").Length) / part.Length;
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_previous);
			try { Directory.Delete(Root, true); } catch (IOException) { }
		}
	}
}
