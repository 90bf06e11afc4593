using System;
using System.IO;
using System.Security.Principal;
using EVTADOR.VIRTUi;
using Xunit;

namespace VirtuiConfiguration.Tests
{
	/// <summary>
	/// SecurityManager against the users.xml shipped beside the program, placed in its data folder
	/// (CommonApplicationData/Contoso Instruments/Virtui2) as it copies it there on first use (the test host is not
	/// the program's folder); a file already there is put back afterwards. The file is machine-wide, so test processes
	/// take turns through users.xml.lock beside it (as tests/VirtuiConfiguration.Forms.Tests does).
	/// Logging on through the logon dialog is tested in VirtuiConfiguration.Forms.Tests (SecurityTests).
	/// </summary>
	public sealed class SecurityTests : IDisposable
	{
		readonly Virtui m_virtui = new Virtui();
		readonly string m_userFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Contoso Instruments", "Virtui2", "users.xml");
		readonly byte[] m_previous;

		public SecurityTests()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(m_userFile));
			for (var deadline = DateTime.UtcNow.AddSeconds(60); ; System.Threading.Thread.Sleep(100))
			{
				try { new FileStream(m_userFile + ".lock", FileMode.CreateNew).Dispose(); break; }
				catch (IOException) { if (DateTime.UtcNow > deadline) File.Delete(m_userFile + ".lock"); }	// left by a killed run
			}
			if (File.Exists(m_userFile)) m_previous = File.ReadAllBytes(m_userFile);
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "users.xml"), m_userFile, true);
		}

		public void Dispose()
		{
			if (m_previous != null) File.WriteAllBytes(m_userFile, m_previous);
			else File.Delete(m_userFile);
			File.Delete(m_userFile + ".lock");
			m_virtui.Dispose();
		}

		[Theory]
		[InlineData("Dealer", true)]
		[InlineData("User", false)]
		public void IsResourceAllowed_FollowsTheRolesOfTheResource(string role, bool allowed)
		{
			var security = m_virtui.Resolve<ISecurityManager>();
			Assert.Equal(m_userFile, security.UserFileURL);
			security.InjectPrincipal(new GenericPrincipal(new GenericIdentity("someone"), new[] { role }));

			Assert.Equal(allowed, security.IsResourceAllowed("N1"));
		}
	}
}
