using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Windows.Forms;
using Castle.Core;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using EVTADOR.Security;
using EVTADOR.Settings;
using EVTADOR.VIRTUi;
using EVTADOR.VIRTUi.Communications;
using EVTADOR.VIRTUi.Settings;
using EVTADOR.VIRTUi.UI;
using EVTADOR.Windows.Forms.Security;
using Xunit;

namespace VirtuiConfiguration.Forms.Tests
{
	/// <summary>
	/// What the screens run on: the container wired as App wires it (settings on an XmlSettings file in a temp folder,
	/// SecurityManager with an Administrator logged on), forms shown on the test thread, the iQube stand-in on a free port,
	/// and a driver that answers the modal dialogs a handler opens.
	/// </summary>
	public abstract class ScreenTest : IDisposable
	{
		protected readonly string Dir = Path.Combine(Path.GetTempPath(), "forms-tests-" + Guid.NewGuid().ToString("N"));
		protected readonly IWindsorContainer Container = new WindsorContainer();
		protected readonly IPersistSettings Persist;
		protected readonly ISecurityManager Security;
		readonly List<Process> m_processes = new List<Process>();
		readonly List<Form> m_forms = new List<Form>();

		protected ScreenTest()
		{
			Directory.CreateDirectory(Dir);
			Persist = new XmlSettings("Virtui", Path.Combine(Dir, "VirtuiSettings.xml"));
			Container.Register(Component.For<IPersistSettings>().Instance(Persist));
			Container.AddComponentWithLifestyle<ISettingsManager, SettingsManager>(LifestyleType.Singleton);
			Container.AddComponentWithLifestyle<ICalibrationSettings, CalibrationSettings>(LifestyleType.Singleton);
			Container.AddComponentWithLifestyle<ICommunicationsSettings, CommunicationsSettings>(LifestyleType.Singleton);
			Container.AddComponentWithLifestyle<IiQubeErrorLoggingSettings, iQubeErrorLoggingSettings>(LifestyleType.Singleton);
			// App.InitializeContainer's own registrations.
			Container.AddComponentWithLifestyle<ISecurityManager, SecurityManager>(LifestyleType.Singleton);
			Container.AddComponentWithLifestyle<ILogonForm, LogonForm>(LifestyleType.Transient);
			Container.AddComponentWithLifestyle<XMLLogon, XMLLogon>(LifestyleType.Singleton);
			Container.AddComponentWithLifestyle<XMLLogonUserManager, XMLLogonUserManager>(LifestyleType.Singleton);
			// IEditPermissionForm is internal to VirtuiConfiguration.
			Container.Register(Component.For(typeof(EditPermissionForm).GetInterface("IEditPermissionForm")).ImplementedBy<EditPermissionForm>().LifestyleTransient());
			Container.AddComponentWithLifestyle<IPermissionsManagerForm, PermissionsManagerForm>(LifestyleType.Transient);
			Security = Container.Resolve<ISecurityManager>();
			Security.InjectPrincipal(new GenericPrincipal(new GenericIdentity("Administrator"), new[] { "Administrator" }));
		}

		public void Dispose()
		{
			if (m_userFile != null)
			{
				if (m_previousUsers != null) File.WriteAllBytes(m_userFile, m_previousUsers);
				else File.Delete(m_userFile);
				File.Delete(m_userFile + ".lock");
			}
			foreach (var form in m_forms) form.Dispose();
			Application.DoEvents();
			foreach (var process in m_processes)
			{
				try { if (!process.HasExited) process.Kill(); process.WaitForExit(5000); } catch (InvalidOperationException) { }
				process.Dispose();
			}
			Container.Dispose();
			try { Directory.Delete(Dir, true); } catch (IOException) { }
		}

		/// <summary>
		/// Puts the users.xml shipped beside the program where SecurityManager keeps it (it copies it from the program's
		/// folder, which the test host is not); what was there is put back on Dispose. The file is machine-wide, so test
		/// processes take turns through users.xml.lock beside it (created exclusively, deleted on Dispose).
		/// </summary>
		protected string ShippedUsers()
		{
			var userFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Contoso Instruments", "Virtui2", "users.xml");
			Directory.CreateDirectory(Path.GetDirectoryName(userFile));
			for (var deadline = DateTime.UtcNow.AddSeconds(60); ; System.Threading.Thread.Sleep(100))
			{
				try { new FileStream(userFile + ".lock", FileMode.CreateNew).Dispose(); break; }
				catch (IOException) { if (DateTime.UtcNow > deadline) File.Delete(userFile + ".lock"); }	// left by a killed run
			}
			m_userFile = userFile;
			if (File.Exists(m_userFile)) m_previousUsers = File.ReadAllBytes(m_userFile);
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "users.xml"), m_userFile, true);
			Assert.Equal(m_userFile, Security.UserFileURL);
			return m_userFile;
		}
		string m_userFile;
		byte[] m_previousUsers;

		protected ISettingsManager Settings { get { return Container.Resolve<ISettingsManager>(); } }

		/// <summary>Assigns the cells to the scale (1-based), replacing its defaults.</summary>
		protected void Assign(int scale, params int[] cells)
		{
			Settings.ScaleSettings[scale - 1].AssignedCells.Clear();
			Settings.ScaleSettings[scale - 1].AssignedCells.AddRange(cells);
		}

		/// <summary>The settings as a fresh SettingsManager reads them back from the file.</summary>
		protected ISettingsManager SavedSettings()
		{
			var settings = new SettingsManager(new XmlSettings("Virtui", Path.Combine(Dir, "VirtuiSettings.xml")), Security);
			Assert.True(((ISettings)settings).Load());
			return settings;
		}

		/// <summary>Shows a form (or a view hosted in one) and lets it lay out.</summary>
		protected T Show<T>(T control) where T : Control
		{
			var form = control as Form;
			if (form == null)
			{
				form = new Form { ClientSize = control.Size };
				control.Dock = DockStyle.Fill;
				form.Controls.Add(control);
			}
			m_forms.Add(form);
			form.Show();
			Application.DoEvents();
			return control;
		}

		/// <summary>The iQube stand-in on a free port, started with the given commands, and an open link to it as CommunicationsFactory builds it.</summary>
		protected IIndicatorCommunications Box(params string[] commands)
		{
			m_box = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "iQubeStandIn.exe") + "\" 0 " + string.Join(" ", commands))
				{ UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true });
			m_processes.Add(m_box);
			var firstLine = m_box.StandardOutput.ReadLineAsync();
			Assert.True(firstLine.Wait(TimeSpan.FromSeconds(20)), "stand-in did not start");
			var settings = Container.Resolve<ICommunicationsSettings>();
			settings.ScaleCommunicationType = ScaleCommunicationTypes.TCPIP;
			settings.ScaleTcpPort = int.Parse(firstLine.Result.Substring(firstLine.Result.LastIndexOf(':') + 1));
			var link = new CommunicationsFactory(settings).GetCommunications();
			link.Open();
			Assert.True(link.IsOpen);
			return link;
		}
		Process m_box;

		/// <summary>Runs a command on the stand-in's console (e.g. a new load) and waits for its answer.</summary>
		protected string BoxConsole(string command)
		{
			m_box.StandardInput.WriteLine(command);
			var reply = m_box.StandardOutput.ReadLineAsync();
			Assert.True(reply.Wait(TimeSpan.FromSeconds(10)), "stand-in did not answer");
			return reply.Result;
		}

		/// <summary>
		/// Runs the action; each modal dialog it opens is handed to the next answer in turn (a message box is closed
		/// and its text recorded). Returns the texts of the message boxes.
		/// </summary>
		protected List<string> Answering(Action action, params Action<Form>[] answers)
		{
			var messages = new List<string>();
			var handled = new HashSet<Form>();
			int next = 0;
			var started = DateTime.UtcNow;
			using (var timer = new Timer { Interval = 50 })
			{
				timer.Tick += (s, e) =>
				{
					foreach (Form form in Application.OpenForms)
					{
						if (!form.Modal || !form.Visible || handled.Contains(form)) continue;
						handled.Add(form);
						var text = typeof(Form).Assembly.GetType("System.Windows.Forms.MessageBox+MessageBoxForm").IsInstanceOfType(form)
							? (string)Field(form, "msgbox_text") : null;
						if (text != null) messages.Add(text);
						if (next < answers.Length) answers[next++](form);
						else form.Close();
						return;
					}
					// A dialog nobody answers would hang the test: close it after a while.
					if (DateTime.UtcNow - started > TimeSpan.FromSeconds(30))
						foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray()) form.Close();
				};
				timer.Start();
				action();
			}
			Assert.Equal(answers.Length, next);
			return messages;
		}

		/// <summary>Answer for a message box: close it.</summary>
		protected static void Close(Form form)
		{
			form.Close();
		}

		/// <summary>A string of VirtuiConfiguration's Properties.Resources (internal there).</summary>
		protected static string Text(string name)
		{
			return new System.Resources.ResourceManager("EVTADOR.VIRTUi.Properties.Resources", typeof(SettingsManager).Assembly).GetString(name);
		}

		protected static object Field(object target, string name)
		{
			for (var type = target.GetType(); type != null; type = type.BaseType)
			{
				var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (field != null) return field.GetValue(target);
			}
			throw new MissingFieldException(target.GetType().Name, name);
		}

		protected static T Field<T>(object target, string name)
		{
			return (T)Field(target, name);
		}

		/// <summary>Raises Validating and Validated on a control, as leaving it does.</summary>
		protected static void Leave(Control control)
		{
			var args = new System.ComponentModel.CancelEventArgs();
			typeof(Control).GetMethod("OnValidating", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { args });
			if (!args.Cancel) typeof(Control).GetMethod("OnValidated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
		}

		protected static string Error(object form, string errorProviderField, Control control)
		{
			return Field<ErrorProvider>(form, errorProviderField).GetError(control);
		}
	}
}
