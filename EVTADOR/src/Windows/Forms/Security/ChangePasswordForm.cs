/*
 * Dialog that shows the given user name and reads a masked new password; OK closes it with
 * DialogResult.OK, and the caller then reads NewPassword.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EVTADOR.Windows.Forms.Security
{
	/// <summary>
	/// Asks for a user's new password.
	/// </summary>
	public class ChangePasswordForm : DialogBase
	{
		private Label userNameLabel;
		private Label passwordLabel;
		private TextBox passwordText;
		private Button okButton;

		public ChangePasswordForm(string userName)
		{
			InitializeComponent();
			this.userNameLabel.Text = "User: " + userName;
		}

		/// <summary>
		/// Gets the new password entered.
		/// </summary>
		public string NewPassword
		{
			// Returned exactly as typed, with no trimming, so leading or trailing spaces stay part
			// of the password.
			get { return passwordText.Text; }
		}

		private void InitializeComponent()
		{
			this.userNameLabel = new Label();
			this.passwordLabel = new Label();
			this.passwordText = new TextBox();
			this.okButton = new Button();
			this.SuspendLayout();
			this.userNameLabel.Location = new Point(16, 16);
			this.userNameLabel.Size = new Size(256, 20);
			this.passwordLabel.Location = new Point(16, 48);
			this.passwordLabel.Size = new Size(88, 20);
			this.passwordLabel.Text = "New password:";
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
			this.Controls.Add(this.passwordLabel);
			this.Controls.Add(this.passwordText);
			this.Controls.Add(this.okButton);
			this.Name = "ChangePasswordForm";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Change Password";
			this.ResumeLayout(false);
		}
	}
}
