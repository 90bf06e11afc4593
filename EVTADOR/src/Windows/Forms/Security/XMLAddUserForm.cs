/*
 * Dialog that collects a new user's name and a masked password; OK or Cancel closes it with that
 * result, and the caller then reads UserName and Password.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EVTADOR.Windows.Forms.Security
{
	/// <summary>
	/// Asks for the name and password of a new user.
	/// </summary>
	public class XMLAddUserForm : DialogBase
	{
		private Label userNameLabel;
		private TextBox userNameText;
		private Label passwordLabel;
		private TextBox passwordText;
		private Button okButton;

		public XMLAddUserForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Gets the user name entered.
		/// </summary>
		public string UserName
		{
			// Trimmed, so "  a b " comes back as "a b"; Password below is not trimmed.
			get { return userNameText.Text.Trim(); }
		}

		/// <summary>
		/// Gets the password entered.
		/// </summary>
		public string Password
		{
			get { return passwordText.Text; }
		}

		private void InitializeComponent()
		{
			this.userNameLabel = new Label();
			this.userNameText = new TextBox();
			this.passwordLabel = new Label();
			this.passwordText = new TextBox();
			this.okButton = new Button();
			this.SuspendLayout();
			this.userNameLabel.Location = new Point(16, 16);
			this.userNameLabel.Size = new Size(88, 20);
			this.userNameLabel.Text = "User name:";
			this.userNameText.Location = new Point(112, 16);
			this.userNameText.Name = "userNameText";
			this.userNameText.Size = new Size(160, 20);
			this.passwordLabel.Location = new Point(16, 48);
			this.passwordLabel.Size = new Size(88, 20);
			this.passwordLabel.Text = "Password:";
			this.passwordText.Location = new Point(112, 48);
			this.passwordText.Name = "passwordText";
			this.passwordText.PasswordChar = '*';
			this.passwordText.Size = new Size(160, 20);
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Location = new Point(88, 88);
			this.okButton.Name = "okButton";
			this.okButton.Size = new Size(88, 32);
			this.okButton.Text = "&OK";
			this.closeButton.DialogResult = DialogResult.Cancel;
			this.closeButton.Location = new Point(184, 88);
			this.closeButton.Text = "&Cancel";
			this.AcceptButton = this.okButton;
			this.CancelButton = this.closeButton;
			this.ClientSize = new Size(290, 136);
			this.Controls.Add(this.userNameLabel);
			this.Controls.Add(this.userNameText);
			this.Controls.Add(this.passwordLabel);
			this.Controls.Add(this.passwordText);
			this.Controls.Add(this.okButton);
			this.Name = "XMLAddUserForm";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Add User";
			this.ResumeLayout(false);
		}
	}
}
