/*
 * Runs log on and permission editing against the users file that ShippedUsers copies into the
 * shared location, keeping its path to read the file back directly. The permissions test edits
 * N1's roles through the manager form and its edit dialog. It then checks the list row, a fresh
 * XMLLogonUserManager on the file, and that C1 kept its roles. The logon test logs off and answers
 * the logon dialog first with a wrong password, then with the right one.
 */
using System.Linq;
using System.Windows.Forms;
using EVTADOR.Security;
using EVTADOR.VIRTUi.UI;
using Xunit;

namespace VirtuiConfiguration.Forms.Tests
{
	/// <summary>Log on and the permissions per resource, on the users.xml SecurityManager keeps (put back afterwards).</summary>
	public class SecurityTests : ScreenTest
	{
		readonly string m_userFile;

		public SecurityTests()
		{
			m_userFile = ShippedUsers();
		}

		[Fact]
		public void PermissionsManager_EditPermission_ChangesTheRolesAllowedForAResource()
		{
			var form = Show((PermissionsManagerForm)Container.Resolve<IPermissionsManagerForm>());
			var list = Field<ListView>(form, "rolesList");
			// Rows are found by Tag, the resource code, because the visible text is the resource's
			// description.
			var row = list.Items.Cast<ListViewItem>().Single(i => (string)i.Tag == "N1");
			Assert.Equal(new[] { "Next calibration settings", "Administrator,Dealer" }, row.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));

			row.Selected = true;
			Answering(Field<MenuItem>(form, "mnuAllowedRoles").PerformClick, dialog =>
			{
				var roles = Field<CheckedListBox>(dialog, "allowedRoles");
				Assert.Equal("Next calibration settings", Field<Label>(dialog, "resourceLabel").Text);
				roles.SetItemChecked(0, false);	// Administrator always stays
				// Unchecking item 1 and checking item 2 trades Dealer for User, as the saved roles
				// below show.
				roles.SetItemChecked(1, false);
				roles.SetItemChecked(2, true);
				Field<Button>(dialog, "saveButton").PerformClick();
			});

			Assert.Equal("Administrator,User", row.SubItems[1].Text);
			// A new XMLLogonUserManager rereads the file, so this proves the dialog's save reached
			// it and left other resources such as C1 as they were.
			Assert.Equal(new[] { "Administrator", "User" }, new XMLLogonUserManager(m_userFile).GetRolesForResource("N1"));
			Assert.Equal(new[] { "Administrator", "Dealer" }, new XMLLogonUserManager(m_userFile).GetRolesForResource("C1"));
		}

		[Fact]
		public void Logon_RightPasswordLogsTheUserOn_WrongOneIsRefused()
		{
			Security.PerformLogoff();
			// The wrong password brings one message box with the denied text, which Close answers
			// after the logon dialog's answer.
			Assert.Equal(new[] { Text("AuthenticationDenied") }, Answering(() => Security.PerformLogon(null), dialog =>
			{
				Assert.Equal(Text("LoginToAccessVirtuiConfigurationSettings"), Field<Label>(dialog, "resourceLabel").Text);
				Field<TextBox>(dialog, "userNameTextBox").Text = "Administrator";
				Field<TextBox>(dialog, "passwordTextBox").Text = "wrong";
				Field<Button>(dialog, "okButton").PerformClick();
			}, Close));
			Assert.False(Security.IsLoggedIn);

			Answering(() => Security.PerformLogon(null), dialog =>
			{
				Field<TextBox>(dialog, "userNameTextBox").Text = "Administrator";
				Field<TextBox>(dialog, "passwordTextBox").Text = "admin";
				Field<Button>(dialog, "okButton").PerformClick();
			});
			Assert.True(Security.IsLoggedIn);
			Assert.Equal("Administrator", Security.CurrentPrincipal.Identity.Name);
			// After a real logon the Administrator is allowed N1 again.
			Assert.True(Security.IsResourceAllowed("N1"));
		}
	}
}
