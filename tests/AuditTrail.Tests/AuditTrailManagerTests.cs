/*
 * Tests AuditTrailManager against a private, throwaway store. Each test adds entries, then polls
 * the readable contents until the queued writes appear. The tests check that the header appears
 * exactly once, that the text and value-changed lines have the expected tab-separated layout, that
 * validation fails after one byte of audit.dat is altered, and that clearing leaves only a valid
 * header.
 */
using System;
using System.IO;
using AuditTrail;
using AuditTrailServer;
using Xunit;

namespace AuditTrail.Tests
{
	public class AuditTrailManagerTests : IDisposable
	{
		private const string Invalid = "Invalid Audit Trail";

		/// <summary>
		/// Declared before m_trail, so this initializer runs first and points XDG_CONFIG_HOME at a
		/// new folder before the manager is constructed.
		/// </summary>
		private readonly TrailStore m_store = new TrailStore();
		private readonly IAuditTrail m_trail = new AuditTrailManager();

		public void Dispose()
		{
			m_store.Dispose();
		}

		[Fact]
		public void TextAndValueChangedEntries_ReadBackDecryptedWithEventIdsAndUsers()
		{
			m_trail.AddEntry(new AddTextEntryRequest("Zero calibration completed", "alice"));
			m_trail.AddEntry(new AddValueChangedEntryRequest("Capacity", "100", "200", "bob"));

			string contents = TrailStore.ReadUntil(m_trail, "Event ID:2");

			Assert.StartsWith(TrailStore.Header, contents);
			Assert.Equal(1, TrailStore.CountOf(contents, TrailStore.Header));
			Assert.Matches(@"Event ID:1\tUser:alice\tWhen:[^\t]+\tMessage:Zero calibration completed\r?\n", contents);
			Assert.Matches(@"Event ID:2\tUser:bob\tWhen:[^\t]+\tParameter:Capacity\tOld:100\tNew:200\r?\n", contents);
		}

		[Fact]
		public void FreshTrail_ReadShowsTheHeaderOnce()
		{
			string contents = m_trail.ReadAuditTrailContents().Contents;

			Assert.DoesNotContain(Invalid, contents);
			Assert.StartsWith(TrailStore.Header, contents);
			Assert.Equal(1, TrailStore.CountOf(contents, TrailStore.Header));
			Assert.True(m_trail.ValidateAuditTrail().IsValid);
		}

		[Fact]
		public void Validate_TrueWhenUntouched_FalseAfterALineOfAuditDatIsChanged()
		{
			m_trail.AddEntry(new AddTextEntryRequest("Span calibration completed", "alice"));
			// Waits for the queued write to reach the file, so the line about to be altered is
			// really there.
			TrailStore.ReadUntil(m_trail, "Event ID:1");
			Assert.True(m_trail.ValidateAuditTrail().IsValid);

			string[] lines = File.ReadAllLines(m_store.AuditFile);
			// Drops the last character of the second line of audit.dat and appends '1' if it was
			// '0', else '0'. The file therefore always differs from what the manager wrote,
			// whatever that character was.
			char last = lines[1][lines[1].Length - 1];
			lines[1] = lines[1].Substring(0, lines[1].Length - 1) + (last == '0' ? '1' : '0');
			File.WriteAllLines(m_store.AuditFile, lines);

			Assert.False(m_trail.ValidateAuditTrail().IsValid);
			Assert.StartsWith(Invalid, m_trail.ReadAuditTrailContents().Contents);
		}

		[Fact]
		public void Clear_LeavesAValidTrailWithOnlyTheHeader()
		{
			m_trail.AddEntry(new AddTextEntryRequest("Span calibration completed", "alice"));
			TrailStore.ReadUntil(m_trail, "Event ID:1");

			m_trail.ClearAuditTrail();

			string contents = m_trail.ReadAuditTrailContents().Contents;
			Assert.DoesNotContain("Event ID:", contents);
			Assert.Equal(1, TrailStore.CountOf(contents, TrailStore.Header));
			Assert.True(m_trail.ValidateAuditTrail().IsValid);
		}
	}
}
