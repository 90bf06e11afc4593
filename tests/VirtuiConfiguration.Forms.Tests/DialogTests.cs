/*
 * Drives three settings dialogs through their private controls. Each dialog must refuse bad input
 * with its error-provider message and save good input. Each test builds a dialog from the
 * container's settings singletons, types into its fields, clicks Save, and reads the settings back
 * with Reloaded. Reloaded uses a fresh XmlSettings on the same file, so a passing check proves the
 * value reached the file and is not only in memory. ShippedUsers runs in the constructor, so the
 * users file is in place before any dialog exists.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Windows.Forms;
using EVTADOR.Settings;
using EVTADOR.VIRTUi;
using EVTADOR.VIRTUi.Settings;
using EVTADOR.VIRTUi.UI.Configuration;
using Xunit;

namespace VirtuiConfiguration.Forms.Tests
{
	/// <summary>The settings dialogs: communications, error notification and next calibration.</summary>
	public class DialogTests : ScreenTest
	{
		public DialogTests()
		{
			ShippedUsers();	// the dialogs ask SecurityManager which resources the user may change
		}

		/// <summary>
		/// Reads the settings file again through a second XmlSettings on the same path, so a value
		/// here proves Save wrote it. The create argument picks which settings class parses the
		/// file, and a failed Load fails the test at once.
		/// </summary>
		T Reloaded<T>(Func<IPersistSettings, T> create) where T : ISettings
		{
			var settings = create(new XmlSettings("Virtui", Path.Combine(Dir, "VirtuiSettings.xml")));
			Assert.True(settings.Load());
			return settings;
		}

		[Fact]
		public void CommunicationsSettings_RefusesABadPortOrAddressAndSavesTheLink()
		{
			var form = Show(new CommunicationsSettingsForm(Container.Resolve<ICommunicationsSettings>(), Security, true));
			var port = Field<TextBox>(form, "iqubeTCPPort");
			var address = Field<TextBox>(form, "iqubeIPAddress");
			var save = Field<Button>(form, "saveButton");
			Assert.Equal("10001", port.Text);
			Assert.Equal("127.0.0.1", address.Text);

			// A port above the range, zero and non-numeric text all give the same 1–65535 message,
			// and no click closes the dialog.
			foreach (var bad in new[] { "65536", "0", "port" })
			{
				port.Text = bad;
				save.PerformClick();
				Assert.Equal(Text("EnterAValueBetween1And65535"), Error(form, "errorProvider", port));
			}
			// The port is now valid but the address is not, so the save must still fail.
			port.Text = "10002";
			address.Text = "127.0.0.300";
			save.PerformClick();
			Assert.Equal(Text("EnterAValidIPAddress"), Error(form, "errorProvider", address));
			Assert.False(form.IsDisposed);
			// The file still holds 10001, so a refused save wrote nothing, not even the valid port
			// 10002 typed above.
			Assert.Equal(10001, Reloaded(p => new CommunicationsSettings(p)).ScaleTcpPort);

			address.Text = "127.0.0.2";
			// The chosen link type is saved along with the port and address; the reload below
			// expects TCPIP.
			Field<RadioButton>(form, "tcpCommunicationsCheckBox").Checked = true;
			save.PerformClick();
			// DialogResult OK marks a successful save, and the reload then shows that the port,
			// address and link type all reached the file.
			Assert.Equal(DialogResult.OK, form.DialogResult);
			var saved = Reloaded(p => new CommunicationsSettings(p));
			Assert.Equal(10002, saved.ScaleTcpPort);
			Assert.Equal(IPAddress.Parse("127.0.0.2"), saved.ScaleIpAddress);
			Assert.Equal(ScaleCommunicationTypes.TCPIP, saved.ScaleCommunicationType);
		}

		[Fact]
		public void ErrorNotification_RefusesABadTimeSpan_SavesTheSettingsAndTheSqlScript()
		{
			var form = Show(new ErrorNotificationConfigurationForm(Container.Resolve<IiQubeErrorLoggingSettings>()));
			var timeSpan = Field<TextBox>(form, "notificationTimeSpan");
			var save = Field<Button>(form, "saveButton");

			// Empty text gets a generic message while 601 gets the range message, so the form
			// tells unparseable text apart from an out-of-range number; neither click closes it.
			timeSpan.Text = "";
			save.PerformClick();
			Assert.Equal("Invalid value", Error(form, "errorProvider", timeSpan));
			timeSpan.Text = "601";
			save.PerformClick();
			Assert.Equal("Enter a value between 1 and 600.", Error(form, "errorProvider", timeSpan));
			Assert.False(form.IsDisposed);

			// Saving the script opens two modal dialogs in turn: the file dialog, answered by
			// typing the path and pressing its save button, then the success message box, which
			// Close dismisses.
			var script = Path.Combine(Dir, "scripts", "logging.sql");
			var messages = Answering(Field<Button>(form, "saveDatabaseCreationScript").PerformClick,
				dialog =>
				{
					var fileDialog = Field<SaveFileDialog>(form, "saveFileDialog");
					Field<ComboBox>(fileDialog, "fileNameComboBox").Text = script;
					Field<Button>(fileDialog, "openSaveButton").PerformClick();
				},
				Close);
			Assert.Equal(new[] { Text("ScriptSavedSuccessfullySeeHelpForInformationAboutHowToUseOsqlExeToExecuteTheScript") }, messages);
			// The written file must equal the SQL embedded as a resource in the support assembly.
			using (var resource = typeof(EVTADOR.Support.AppUtility).Assembly.GetManifestResourceStream("EVTADOR.Logging.database_logging.sql"))
			using (var reader = new StreamReader(resource))
				Assert.Equal(reader.ReadToEnd(), File.ReadAllText(script));

			// With valid values and Windows authentication chosen, Save disposes this form,
			// whereas the other dialogs are checked through DialogResult.
			timeSpan.Text = "45";
			Field<CheckBox>(form, "emailCheck").Checked = true;
			Field<TextBox>(form, "emailServer").Text = "127.0.0.1";
			Field<TextBox>(form, "toAddress").Text = "service@example.com";
			Field<TextBox>(form, "databaseServer").Text = "127.0.0.1";
			Field<RadioButton>(form, "windowsAuthenticationOption").Checked = true;
			save.PerformClick();
			Assert.True(form.IsDisposed);
			var saved = Reloaded(p => new iQubeErrorLoggingSettings(p));
			Assert.Equal(45, saved.NotificationTimeSpan);
			Assert.True(saved.EmailLogging);
			Assert.Equal("127.0.0.1", saved.EmailServer);
			Assert.Equal("service@example.com", saved.EmailTo);
			// The connection string is built from the database server field and the Windows
			// authentication choice, which gives Integrated Security=SSPI and no user or password.
			Assert.Equal("Persist Security Info=False;Data Source=127.0.0.1;Initial Catalog=EvtadorErrorLogging;Integrated Security=SSPI", saved.DatabaseConnectionString);
		}

		[Fact]
		public void NextCalibration_RefusesABadDate_SavesTheDateAndAdjustment_AndIsLockedWithoutN1()
		{
			var form = Show(new NextCalibrationConfigurationForm(Container.Resolve<ICalibrationSettings>(), Security));
			var date = Field<TextBox>(form, "nextCalibrationDate");
			var save = Field<Button>(form, "saveButton");
			var due = new DateTime(2031, 5, 17, 8, 30, 0);

			// Both empty and unparseable text give the same date-format message, and DialogResult
			// stays None, so the dialog stays open.
			foreach (var bad in new[] { "", "31st of never" })
			{
				date.Text = bad;
				save.PerformClick();
				Assert.Equal("The date format is invalid.", Error(form, "errorProvider1", date));
				Assert.Equal(DialogResult.None, form.DialogResult);
			}

			// The date is typed in the installed UI culture's format, and the reload must return
			// the exact DateTime, including the time of day.
			date.Text = due.ToString(CultureInfo.InstalledUICulture);
			Field<CheckBox>(form, "autoAdjustDueDate").Checked = true;
			Field<TextBox>(form, "autoAdjustAmount").Text = "90";
			save.PerformClick();
			Assert.Equal(DialogResult.OK, form.DialogResult);
			var saved = Reloaded(p => new CalibrationSettings(p));
			Assert.Equal(due, saved.NextCalibrationDate);
			Assert.True(saved.AutoAdjustDueDate);
			Assert.Equal(90, saved.DaysToAdjust);

			// An operator in the User role alone is not among N1's shipped roles (Administrator
			// and Dealer), so a newly built dialog must disable both the date field and Save.
			Security.InjectPrincipal(new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity("operator"), new[] { "User" }));
			var locked = Show(new NextCalibrationConfigurationForm(Container.Resolve<ICalibrationSettings>(), Security));
			Assert.False(Field<TextBox>(locked, "nextCalibrationDate").Enabled);
			Assert.False(Field<Button>(locked, "saveButton").Enabled);
		}
	}
}
