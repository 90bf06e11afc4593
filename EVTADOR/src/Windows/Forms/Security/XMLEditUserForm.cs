/*
 * Dialog that lists every role from allRoles as a checkbox, with the user's current roles
 * pre-checked, and hands back whatever is checked through AssignedRoles.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using EVTADOR.Security;

namespace EVTADOR.Windows.Forms.Security
{
	/// <summary>
	/// Lists every role with the user's current roles checked.
	/// </summary>
	public class XMLEditUserForm : DialogBase
	{
		private Label userNameLabel;
		private CheckedListBox rolesList;
		private Button okButton;

		public XMLEditUserForm(string userName, string[] assignedRoles, Roles allRoles)
		{
			InitializeComponent();
			this.userNameLabel.Text = "Roles of " + userName + ":";
			// Wrapped in an ArrayList to get Contains for the membership test; a role in
			// assignedRoles that allRoles does not list is simply not shown.
			ArrayList assigned = new ArrayList(assignedRoles);
			foreach (string role in allRoles.GetRoles())
			{
				this.rolesList.Items.Add(role, assigned.Contains(role));
			}
		}

		/// <summary>
		/// Gets the roles checked in the list.
		/// </summary>
		public string[] AssignedRoles
		{
			get
			{
				// Built fresh on each read from the current checks, in list order; with nothing
				// checked the result is an empty array.
				string[] roles = new string[rolesList.CheckedItems.Count];
				rolesList.CheckedItems.CopyTo(roles, 0);
				return roles;
			}
		}

		private void InitializeComponent()
		{
			this.userNameLabel = new Label();
			this.rolesList = new CheckedListBox();
			this.okButton = new Button();
			this.SuspendLayout();
			this.userNameLabel.Location = new Point(16, 16);
			this.userNameLabel.Size = new Size(256, 20);
			this.rolesList.CheckOnClick = true;
			this.rolesList.Location = new Point(16, 40);
			this.rolesList.Name = "rolesList";
			this.rolesList.Size = new Size(256, 120);
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Location = new Point(88, 176);
			this.okButton.Name = "okButton";
			this.okButton.Size = new Size(88, 32);
			this.okButton.Text = "&OK";
			this.closeButton.DialogResult = DialogResult.Cancel;
			this.closeButton.Location = new Point(184, 176);
			this.closeButton.Text = "&Cancel";
			this.AcceptButton = this.okButton;
			this.CancelButton = this.closeButton;
			this.ClientSize = new Size(290, 224);
			this.Controls.Add(this.userNameLabel);
			this.Controls.Add(this.rolesList);
			this.Controls.Add(this.okButton);
			this.Name = "XMLEditUserForm";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Edit User";
			this.ResumeLayout(false);
		}
	}
}
