using System;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Windows.Forms;
using EVTADOR.VIRTUi;
using Xunit;

namespace VirtuiConfiguration.Tests
{
	/// <summary>
	/// SecurityManager against the users.xml shipped beside the program, placed in its data folder
	/// (CommonApplicationData/Contoso Instruments/Virtui2) as it copies it there on first use (the test host is not
	/// the program's folder); a file already there is put back afterwards.
	/// </summary>
	public sealed class SecurityTests : IDisposable
	{
		readonly Virtui m_virtui = new Virtui();
		readonly string m_userFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Contoso Instruments", "Virtui2", "users.xml");
		readonly byte[] m_previous;

		public SecurityTests()
		{
			if (File.Exists(m_userFile))
			{
				m_previous = File.ReadAllBytes(m_userFile);
			}
			Directory.CreateDirectory(Path.GetDirectoryName(m_userFile));
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "users.xml"), m_userFile, true);
		}

		public void Dispose()
		{
			if (m_previous != null) File.WriteAllBytes(m_userFile, m_previous);
			else File.Delete(m_userFile);
			m_virtui.Dispose();
		}

		static string Logon(ISecurityManager security, string user, string password)
		{
			AnsweringLogonForm.Answer_UserName = user;
			AnsweringLogonForm.Answer_Password = password;
			string message = null;
			// A refused logon shows a message box; close it as soon as it opens.
			using (var timer = new Timer { Interval = 50 })
			{
				timer.Tick += delegate
				{
					Form box = Application.OpenForms.Cast<Form>().LastOrDefault();
					if (box != null)
					{
						message = box.Text + ": " + string.Join(" ", box.Controls.Cast<Control>().Select(c => c.Text));
						box.Close();
					}
				};
				timer.Start();
				security.PerformLogon(null);
			}
			return message;
		}

		[Fact]
		public void PerformLogon_LogsAUsersXmlUserOn_AndRefusesAWrongPassword()
		{
			var security = m_virtui.Resolve<ISecurityManager>();

			Assert.Contains("Invalid User Credentials", Logon(security, "Administrator", "wrong"));
			Assert.False(security.IsLoggedIn);

			Assert.Null(Logon(security, "Administrator", "admin"));
			Assert.True(security.IsLoggedIn);
			Assert.Equal("Administrator", security.CurrentPrincipal.Identity.Name);
			Assert.True(security.IsResourceAllowed("C1"));
		}

		[Theory]
		[InlineData("Dealer", true)]
		[InlineData("User", false)]
		public void IsResourceAllowed_FollowsTheRolesOfTheResource(string role, bool allowed)
		{
			var security = m_virtui.Resolve<ISecurityManager>();
			security.InjectPrincipal(new GenericPrincipal(new GenericIdentity("someone"), new[] { role }));

			Assert.Equal(allowed, security.IsResourceAllowed("N1"));
		}
	}
}
