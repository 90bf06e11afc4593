using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Castle.Core;
using Castle.Windsor;
using Castle.Windsor.Configuration.Interpreters;
using EVTADOR.Security;
using EVTADOR.VIRTUi;
using Xunit;

// Tests share process-wide state (App.AuditTrail, XDG_CONFIG_HOME, the users.xml folder): one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VirtuiConfiguration.Tests
{
	/// <summary>
	/// The container as VirtuiConfiguration builds it: the castle section of its App.config (with the settings file
	/// moved to a temporary folder) plus the registrations App.InitializeContainer makes in code.
	/// </summary>
	public sealed class Virtui : IDisposable
	{
		/// <summary>
		/// A new GUID per instance keeps each test's settings file and castle.xml apart; Dispose
		/// deletes the folder.
		/// </summary>
		public readonly string Dir = Path.Combine(Path.GetTempPath(), "virtui-tests-" + Guid.NewGuid().ToString("N"));
		public readonly IWindsorContainer Container;

		public Virtui()
		{
			Directory.CreateDirectory(Dir);
			XElement castle = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VirtuiConfiguration.App.config")).Root.Element("castle");
			// Single throws unless the castle section holds exactly one settingsFile element, so a
			// changed App.config fails here instead of writing settings elsewhere.
			castle.Descendants("settingsFile").Single().Value = SettingsFile;
			string castleFile = Path.Combine(Dir, "castle.xml");
			castle.Save(castleFile);

			Container = new WindsorContainer(new XmlInterpreter(castleFile));
			Container.AddComponentWithLifestyle<ISecurityManager, SecurityManager>(LifestyleType.Singleton);
			Container.AddComponentWithLifestyle<XMLLogon, XMLLogon>(LifestyleType.Singleton);
			Container.AddComponentWithLifestyle<XMLLogonUserManager, XMLLogonUserManager>(LifestyleType.Singleton);
		}

		public string SettingsFile
		{
			get { return Path.Combine(Dir, "VirtuiSettings.xml"); }
		}

		public T Resolve<T>()
		{
			return Container.Resolve<T>();
		}

		public void Dispose()
		{
			Container.Dispose();
			// An IOException while deleting the folder is swallowed so cleanup never fails a test;
			// the folder may then stay in the temp path.
			try { Directory.Delete(Dir, true); } catch (IOException) { }
		}
	}

	/// <summary>The iQube stand-in on a free port.</summary>
	public sealed class StandIn : IDisposable
	{
		readonly Process m_process;
		public readonly int Port;

		public StandIn(string commands)
		{
			m_process = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "iQubeStandIn.exe") + "\" 0 " + commands)
				{ UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true });
			var firstLine = m_process.StandardOutput.ReadLineAsync();
			Assert.True(firstLine.Wait(TimeSpan.FromSeconds(20)), "stand-in did not start");
			Port = int.Parse(firstLine.Result.Substring(firstLine.Result.LastIndexOf(':') + 1));
		}

		public void Dispose()
		{
			try { if (!m_process.HasExited) m_process.Kill(); m_process.WaitForExit(5000); } catch (InvalidOperationException) { }
			m_process.Dispose();
		}
	}

	static class Private
	{
		public static void SetStatic(Type type, string field, object value)
		{
			type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
		}

		public static void Call(object target, string method)
		{
			// The method is invoked with a single null argument, so only non-public instance
			// methods taking one parameter can be called this way.
			target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { null });
		}
	}
}
