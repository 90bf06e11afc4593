/*
 * Drives the user manager window through its menu items and checks the results in the users file.
 * RunCommand clicks a menu item, and while the command's dialogs run, a timer fills each known
 * dialog and presses OK or confirms the boxes that follow. Select marks the target row first.
 * CanLogOn opens the file anew, so each assertion sees what was saved. The steps run in order on
 * one window: add, edit roles, change password, remove.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using EVTADOR.Security;
using EVTADOR.Windows.Forms.Security;
using Xunit;

namespace EVTADOR.Tests
{
	[Collection("ui")]
	public class UserManagerFormTests : IDisposable
	{
		private readonly TempDir m_dir = new TempDir();

		public void Dispose()
		{
			m_dir.Dispose();
		}

		private static bool CanLogOn(string file, string user, string password)
		{
			XMLLogon logon = new XMLLogon(file);
			try { return Logon.DoLogon(user, password, logon, logon) != null; }
			catch (AuthenticationException) { return false; }
		}

		/// <summary>
		/// Answers each dialog the command opens: fills it through <paramref name="fill"/> and
		/// presses OK, then confirms the message boxes that follow.
		/// </summary>
		private static void RunCommand(Form manager, string menu, Action<Form> fill)
		{
			// A WinForms timer ticks through the message loop, so it keeps firing while the
			// dialogs opened by the click run their own modal loops.
			Timer responder = new Timer { Interval = 50 };
			responder.Tick += (s, e) =>
			{
				// Copied to an array because clicking OK closes forms and changes OpenForms while
				// it is being walked.
				foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
				{
					if (open == manager || !open.Visible)
						continue;
					if (open is XMLAddUserForm || open is XMLEditUserForm || open is ChangePasswordForm)
					{
						fill(open);
						open.Controls.Cast<Control>().OfType<Button>().First(b => b.Name == "okButton").PerformClick();
					}
					else
					{
						Button yes = open.Controls.Cast<Control>().OfType<Button>()
							.First(b => b.DialogResult == DialogResult.Yes || b.DialogResult == DialogResult.OK || b.Text.Replace("&", "") == "Yes" || b.Text == "OK");
						yes.PerformClick();
					}
				}
			};
			responder.Start();
			// PerformClick returns only after the command's dialogs close. The finally stops the
			// timer even if the command throws.
			try { Ui.Field<MenuItem>(manager, menu).PerformClick(); }
			finally { responder.Dispose(); }
		}

		private static void Select(Form manager, string user)
		{
			ListView details = Ui.Field<ListView>(manager, "userDetails");
			foreach (ListViewItem item in details.Items)
				item.Selected = item.Text == user;
		}

		private static void SetText(Form dialog, string name, string text)
		{
			// Searches nested controls too and takes the first match by name.
			dialog.Controls.Find(name, true)[0].Text = text;
		}

		[Fact]
		public void AddsEditsChangesPasswordOfAndRemovesAUser()
		{
			string file = m_dir.File("users.xml");
			// Seeded with an administrator, who must still be able to log on at the end.
			new XMLLogonUserManager(file).AddUser("Administrator", "admin", new string[] { "Administrator" });

			Ui.Run(() =>
			{
				using (GenericXMLUserManagerForm manager = new GenericXMLUserManagerForm(file, new Roles()))
				{
					manager.Show();
					Application.DoEvents();

					RunCommand(manager, "mnuAddUser", d => { SetText(d, "userNameText", "carol"); SetText(d, "passwordText", "pw1"); });
					Assert.True(CanLogOn(file, "carol", "pw1"));

					Select(manager, "carol");
					RunCommand(manager, "mnuEditUser", d =>
					{
						CheckedListBox roles = (CheckedListBox)d.Controls.Find("rolesList", true)[0];
						// Ticks the Manager role in the edit dialog's role list.
						roles.SetItemChecked(roles.Items.IndexOf("Manager"), true);
					});
					XMLLogon logon = new XMLLogon(file);
					Assert.True(Logon.DoLogon("carol", "pw1", logon, logon).IsInRole("Manager"));

					Select(manager, "carol");
					RunCommand(manager, "mnuContextChangePassword", d => SetText(d, "passwordText", "pw2"));
					Assert.False(CanLogOn(file, "carol", "pw1"));
					Assert.True(CanLogOn(file, "carol", "pw2"));

					Select(manager, "carol");
					RunCommand(manager, "mnuRemoveUser", d => {});
					Assert.False(CanLogOn(file, "carol", "pw2"));
					Assert.True(CanLogOn(file, "Administrator", "admin"));
				}
			});
		}
	}
}
