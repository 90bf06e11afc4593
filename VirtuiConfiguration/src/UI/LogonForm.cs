/*
 * Collects a user name and password in a modal logon dialog. The caller sets ResourceDescription
 * to say what the logon is for, and reads UserName and Password after the dialog closes. OK and
 * Cancel end the dialog through their DialogResult values, and Enter and Escape press them. The
 * password box masks input with the system password character.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using log4net;

namespace EVTADOR.Windows.Forms.Security
{
    /// <summary>
    /// Logon dialog: OK returns DialogResult.OK with the name and password entered.
    /// </summary>
    public class LogonForm : System.Windows.Forms.Form, ILogonForm
    {
        private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private System.Windows.Forms.Label resourceLabel;
        private System.Windows.Forms.Label userNameLabel;
        private System.Windows.Forms.TextBox userNameTextBox;
        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.TextBox passwordTextBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;

        public LogonForm()
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering LogonForm");
            try
            {
                InitializeComponent();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting LogonForm");
            }
        }

        #region ILogonForm Members

        public string ResourceDescription
        {
            set { resourceLabel.Text = value; }
        }

        public string UserName
        {
            // Returns the raw text, untrimmed, whatever result closed the dialog.
            get { return userNameTextBox.Text; }
        }

        public string Password
        {
            get { return passwordTextBox.Text; }
        }

        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.resourceLabel = new System.Windows.Forms.Label();
            this.userNameLabel = new System.Windows.Forms.Label();
            this.userNameTextBox = new System.Windows.Forms.TextBox();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // resourceLabel
            // 
            this.resourceLabel.Location = new System.Drawing.Point(12, 9);
            this.resourceLabel.Name = "resourceLabel";
            this.resourceLabel.Size = new System.Drawing.Size(296, 32);
            // 
            // userNameLabel
            // 
            this.userNameLabel.Location = new System.Drawing.Point(12, 48);
            this.userNameLabel.Name = "userNameLabel";
            this.userNameLabel.Size = new System.Drawing.Size(80, 20);
            this.userNameLabel.Text = "User name";
            // 
            // userNameTextBox
            // 
            this.userNameTextBox.Location = new System.Drawing.Point(100, 46);
            this.userNameTextBox.Name = "userNameTextBox";
            this.userNameTextBox.Size = new System.Drawing.Size(208, 20);
            this.userNameTextBox.TabIndex = 0;
            // 
            // passwordLabel
            // 
            this.passwordLabel.Location = new System.Drawing.Point(12, 78);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(80, 20);
            this.passwordLabel.Text = "Password";
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Location = new System.Drawing.Point(100, 76);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.Size = new System.Drawing.Size(208, 20);
            this.passwordTextBox.TabIndex = 1;
            this.passwordTextBox.UseSystemPasswordChar = true;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(152, 112);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 24);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(233, 112);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 24);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            // 
            // LogonForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(320, 148);
            this.Controls.Add(this.resourceLabel);
            this.Controls.Add(this.userNameLabel);
            this.Controls.Add(this.userNameTextBox);
            this.Controls.Add(this.passwordLabel);
            this.Controls.Add(this.passwordTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LogonForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Log On";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
