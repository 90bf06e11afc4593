/*
 * Exercises the XML user store through its two front ends. XMLLogonUserManager writes users,
 * passwords, roles and per-resource role lists to a file, and XMLLogon reads that file when
 * Logon.DoLogon authenticates and authorizes. The constructor seeds a fresh file with an
 * administrator and a user holding two roles before every test. The tests show that changes
 * written by the manager take effect at the next logon, even through an XMLLogon built before
 * them.
 */
using System;
using System.Security.Principal;
using EVTADOR.Security;
using Xunit;

namespace EVTADOR.Tests
{
	public class SecurityTests : IDisposable
	{
		private readonly TempDir m_dir = new TempDir();
		private readonly string m_users;

		public SecurityTests()
		{
			m_users = m_dir.File("users.xml");
			XMLLogonUserManager manager = new XMLLogonUserManager(m_users);
			manager.AddUser("Administrator", "admin", new string[] { "Administrator" });
			manager.AddUser("alice", "secret", new string[] { "Manager", "User" });
		}

		public void Dispose()
		{
			m_dir.Dispose();
		}

		[Fact]
		public void DoLogon_RightPasswordGivesPrincipalWithRoles_WrongPasswordIsRefused()
		{
			XMLLogon logon = new XMLLogon(m_users);

			// The same XMLLogon serves as both authenticator and authorizer.
			IPrincipal principal = Logon.DoLogon("alice", "secret", logon, logon);

			Assert.Equal("alice", principal.Identity.Name);
			Assert.True(principal.IsInRole("Manager"));
			Assert.True(principal.IsInRole("User"));
			Assert.False(principal.IsInRole("Administrator"));
			// A wrong password and an unknown user fail alike, with AuthenticationException.
			Assert.Throws<AuthenticationException>(() => Logon.DoLogon("alice", "wrong", logon, logon));
			Assert.Throws<AuthenticationException>(() => Logon.DoLogon("nobody", "secret", logon, logon));
		}

		[Fact]
		public void PasswordAndRoleChanges_TakeEffectAtTheNextLogon()
		{
			XMLLogonUserManager manager = new XMLLogonUserManager(m_users);
			// This XMLLogon is built before the update yet sees it, so XMLLogon reads the file at
			// logon time.
			XMLLogon logon = new XMLLogon(m_users);

			manager.UpdateUser("alice", "changed", new string[] { "Administrator" });

			Assert.Throws<AuthenticationException>(() => Logon.DoLogon("alice", "secret", logon, logon));
			Assert.True(Logon.DoLogon("alice", "changed", logon, logon).IsInRole("Administrator"));

			manager.RemoveUser("alice");
			Assert.Throws<AuthenticationException>(() => Logon.DoLogon("alice", "changed", logon, logon));
			// With alice gone, removing Administrator is refused with InvalidOperationException.
			Assert.Throws<InvalidOperationException>(() => manager.RemoveUser("Administrator"));
		}

		[Fact]
		public void RolesPerResource_AreReadAndUpdated()
		{
			XMLLogonUserManager manager = new XMLLogonUserManager(m_users);

			manager.AddRolesForResource("CAL", "Calibration", new string[] { "Administrator", "Manager" });
			string name;
			Assert.Equal(new string[] { "Administrator", "Manager" }, manager.GetRolesForResource("CAL", out name));
			Assert.Equal("Calibration", name);

			manager.UpdateRolesForResource("CAL", new string[] { "User" });
			// A new manager on the same file reads the update, which shows it was saved.
			Assert.Equal(new string[] { "User" }, new XMLLogonUserManager(m_users).GetRolesForResource("CAL"));
			Assert.Equal(new string[] { "CAL" }, manager.GetResourceIDList().ToArray());
			// An unknown resource ID throws instead of returning an empty list.
			Assert.Throws<ArgumentOutOfRangeException>(() => manager.GetRolesForResource("NONE"));
		}

		[Fact]
		public void DoLogon_WithoutAuthenticatorOrAuthorizer_Throws()
		{
			XMLLogon logon = new XMLLogon(m_users);

			Assert.Throws<LogonException>(() => Logon.DoLogon("alice", "secret", null, logon));
			Assert.Throws<LogonException>(() => Logon.DoLogon("alice", "secret", logon, null));
		}
	}
}
