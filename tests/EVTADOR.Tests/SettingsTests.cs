/*
 * Checks the settings layer through a small SettingsBase subclass whose load and save read and
 * write one encrypted and one plain value through IPersistSettings. The XML tests save to a
 * temporary file, load the values into a second object, and check that the encrypted value is
 * never written to the file in clear. The app.config test shows that AppConfigSettings rewrites
 * only the keys already in the file and drops new ones.
 */
using System;
using System.IO;
using EVTADOR.Settings;
using Xunit;

namespace EVTADOR.Tests
{
	public class SettingsTests : IDisposable
	{
		private readonly TempDir m_dir = new TempDir();

		/// <summary>Settings with one encrypted and one plain value, as the programs' settings classes are written.</summary>
		private class ConnectionSettings : SettingsBase
		{
			public string Password;
			public string Server;

			/// <summary>
			/// The persistence object goes to the base, which passes it back into LoadSettings and
			/// SaveSettings.
			/// </summary>
			public ConnectionSettings(IPersistSettings persist) : base(persist) {}

			protected override bool LoadSettings(IPersistSettings persist)
			{
				// Decrypt is applied to the stored text; the third argument is the value used when
				// the key is missing.
				Password = persist.GetSetting("Connection", "Password", "", Decrypt);
				Server = persist.GetSetting("Connection", "Server", "none");
				return true;
			}

			protected override bool SaveSettings(IPersistSettings persist)
			{
				// Encrypt runs before the value is written, which is why the clear password is
				// absent from the file.
				persist.SaveSetting("Connection", "Password", Password, Encrypt);
				persist.SaveSetting("Connection", "Server", Server);
				return true;
			}

			public override void LoadDefaults() {}
		}

		public void Dispose()
		{
			m_dir.Dispose();
		}

		[Fact]
		public void XmlSettings_EncryptedValueRoundTripsAndIsNotStoredInClear()
		{
			string file = m_dir.File("settings.xml");
			ISettings saved = new ConnectionSettings(new XmlSettings("", file)) { Password = "p@ss word", Server = "127.0.0.1" };
			Assert.True(saved.Save());

			ConnectionSettings loaded = new ConnectionSettings(new XmlSettings("", file));
			// Load is called through ISettings, as Save was above.
			Assert.True(((ISettings)loaded).Load());

			Assert.Equal("p@ss word", loaded.Password);
			Assert.Equal("127.0.0.1", loaded.Server);
			Assert.DoesNotContain("p@ss word", File.ReadAllText(file));
		}

		[Fact]
		public void XmlSettings_MissingKeyGivesTheDefault()
		{
			// The file is never created, so every key falls back to its default.
			ConnectionSettings loaded = new ConnectionSettings(new XmlSettings("", m_dir.File("absent.xml")));
			loaded.Load();

			Assert.Equal("", loaded.Password);
			Assert.Equal("none", loaded.Server);
		}

		[Fact]
		public void AppConfigSettings_RewritesKeysPresentInTheFileOnly()
		{
			string file = m_dir.File("app.config");
			// Both keys already exist in the file; only existing add elements under the section
			// get updated.
			File.WriteAllText(file, "<?xml version=\"1.0\"?><configuration><Connection>" +
				"<add key=\"Password\" value=\"\" /><add key=\"Server\" value=\"old\" /></Connection></configuration>");
			ConnectionSettings saved = new ConnectionSettings(new AppConfigSettings(file)) { Password = "secret", Server = "127.0.0.1" };
			saved.Save();

			IPersistSettings persist = new AppConfigSettings(file);
			// This key is not in the file, so the save is dropped and reading it later gives the
			// default.
			persist.SaveSetting("Connection", "NotInFile", "x");

			ConnectionSettings loaded = new ConnectionSettings(new AppConfigSettings(file));
			loaded.Load();
			Assert.Equal("secret", loaded.Password);
			Assert.Equal("127.0.0.1", loaded.Server);
			Assert.DoesNotContain("secret", File.ReadAllText(file));
			Assert.Equal("gone", new AppConfigSettings(file).GetSetting("Connection", "NotInFile", "gone"));
		}
	}
}
