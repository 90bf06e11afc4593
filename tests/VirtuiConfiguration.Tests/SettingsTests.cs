/*
 * Tests the settings manager on a fresh Virtui per test: save and reload, dirty tracking, export
 * and import, defaults, range checks, a comma-decimal culture and audited saves. Edit and
 * AssertValues use the same three entries: scale 2 graduations, load cell 3 capacity and setpoint
 * 4 value. One set of numbers can thus be written and then checked after a reload, a reset or an
 * import.
 */
using System;
using System.IO;
using System.Security.Principal;
using System.Threading;
using AuditTrailServer;
using EVTADOR.Settings;
using EVTADOR.VIRTUi;
using EVTADOR.VIRTUi.Settings;
using Xunit;

namespace VirtuiConfiguration.Tests
{
	public sealed class SettingsTests : IDisposable
	{
		readonly Virtui m_virtui = new Virtui();

		public void Dispose()
		{
			m_virtui.Dispose();
		}

		static void Edit(ISettingsManager settings, int graduations, int capacity, float setpoint)
		{
			settings.ScaleSettings[1].Grads = graduations;
			settings.LoadCellSettingsList[2].Capacity = capacity;
			settings.SetpointSettingsList[3].Value = setpoint;
		}

		static void AssertValues(ISettingsManager settings, int graduations, int capacity, float setpoint)
		{
			Assert.Equal(graduations, settings.ScaleSettings[1].Grads);
			Assert.Equal(capacity, settings.LoadCellSettingsList[2].Capacity);
			Assert.Equal(setpoint, settings.SetpointSettingsList[3].Value);
		}

		[Fact]
		public void Save_ValuesComeBackInANewManager_AndIsDirtyFollowsEdits()
		{
			var settings = m_virtui.Resolve<ISettingsManager>();
			Assert.False(settings.IsDirty);

			Edit(settings, 4321, 5000, 12.5f);
			Assert.True(settings.IsDirty);
			Assert.True(settings.Save());
			Assert.False(settings.IsDirty);

			// A new manager on the same settings file proves that Save wrote the values to that
			// file.
			var reloaded = new SettingsManager(new XmlSettings("Virtui", m_virtui.SettingsFile), m_virtui.Resolve<ISecurityManager>());
			AssertValues(reloaded, 4321, 5000, 12.5f);
			Assert.False(reloaded.IsDirty);

			// A diagnostic threshold alone marks the settings for saving.
			reloaded.Diagnostics[0].ZeroReferenceThreshold = 20.0;
			Assert.True(reloaded.IsDirty);
		}

		[Fact]
		public void ExportImport_CarryTheValuesToAnotherFile_AndLoadDefaultsResetsThem()
		{
			var settings = m_virtui.Resolve<ISettingsManager>();
			Edit(settings, 777, 9000, 3.25f);
			string exportFile = Path.Combine(m_virtui.Dir, "Export.xml");
			Assert.True(settings.Export(new XmlSettings("Virtui", exportFile)));
			// These are changed after the export, so the checks below show that LoadDefaults
			// resets them as well: the multiplier to 1 and the section type to Paired.
			settings.ScaleSettings[0].CalibrationMultiplier = 2f;
			settings.ScaleSettings[0].SectionType = SectionTypes.Circular;

			settings.LoadDefaults();
			Assert.True(settings.IsDirty);
			// Defaults for the three entries: 6000 graduations, 75000 capacity and a 0 setpoint.
			AssertValues(settings, 6000, 75000, 0f);
			Assert.Equal(1f, settings.ScaleSettings[0].CalibrationMultiplier);
			Assert.Equal(SectionTypes.Paired, settings.ScaleSettings[0].SectionType);

			Assert.True(settings.Import(new XmlSettings("Virtui", exportFile)));
			AssertValues(settings, 777, 9000, 3.25f);
		}

		[Theory]
		[InlineData("Grads", -1)]
		[InlineData("ZeroRange", 100.5f)]
		[InlineData("ZeroTrackBand", -0.5f)]
		public void OutOfRangeScaleValue_IsRefused(string property, object value)
		{
			var scale = m_virtui.Resolve<ISettingsManager>().ScaleSettings[0];
			var setter = typeof(ScaleSettings).GetProperty(property);
			object before = setter.GetValue(scale);

			// Setting through reflection wraps the setter's exception in
			// TargetInvocationException, so the inner exception is checked; the property must keep
			// its old value after the refusal.
			var e = Assert.Throws<System.Reflection.TargetInvocationException>(() => setter.SetValue(scale, value));
			Assert.IsType<ArgumentOutOfRangeException>(e.InnerException);
			Assert.Equal(before, setter.GetValue(scale));
		}

		[Fact]
		public void SecondaryMultiplierOutOfRange_IsRefusedWithValueOutOfRangeException()
		{
			var scale = m_virtui.Resolve<ISettingsManager>().ScaleSettings[0];
			// This property refuses with ValueOutOfRangeException rather than
			// ArgumentOutOfRangeException.
			Assert.Throws<ValueOutOfRangeException>(() => scale.SecondaryMultiplier = 10000);
		}

		[Fact]
		public void DefaultsOfANewFile_ReadTheSameInACommaDecimalCulture()
		{
			var culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			try
			{
				// de-DE uses a comma as the decimal separator; the default must still read as 1.9,
				// and finally restores the thread culture for later tests.
				Assert.Equal(1.9f, m_virtui.Resolve<ISettingsManager>().ScaleSettings[0].ZeroRange);
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Fact]
		public void AuditedSave_WritesValueChangedEntriesForTheLoggedOnUser()
		{
			string store = Path.Combine(m_virtui.Dir, "isolated");
			string previous = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
			// XDG_CONFIG_HOME and App's static audit trail are swapped for this test and put back
			// in finally.
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", store);
			var trail = new AuditTrailManager();
			Private.SetStatic(typeof(App), "m_auditTrail", trail);
			try
			{
				m_virtui.Resolve<ISecurityManager>().InjectPrincipal(new GenericPrincipal(new GenericIdentity("carol"), new[] { "Dealer" }));
				var settings = m_virtui.Resolve<ISettingsManager>();
				settings.ScaleSettings[1].Grads = 4321;
				settings.LoadCellSettingsList[0].Trim = 1.25;
				Assert.True(settings.Save());

				string contents = "";
				// Audit entries may lag behind Save, so this polls every 50 ms, for up to 10 s,
				// until the Trim entry shows.
				for (DateTime until = DateTime.UtcNow.AddSeconds(10); !contents.Contains("Trim") && DateTime.UtcNow < until; Thread.Sleep(50))
					contents = trail.ReadAuditTrailContents().Contents;
				// Scale index 1 is logged as Scale #2, with its old value 6000 and the new 4321;
				// the trim goes from 1 to 1.25.
				Assert.Matches(@"User:carol\t[^\r\n]*Parameter:Scale #2 Graduations\tOld:6000\tNew:4321", contents);
				Assert.Matches(@"User:carol\t[^\r\n]*Trim[^\r\n]*\tOld:1\tNew:1.25", contents);
			}
			finally
			{
				Private.SetStatic(typeof(App), "m_auditTrail", null);
				Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", previous);
			}
		}
	}
}
