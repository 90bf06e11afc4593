using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace EVTADOR.Windows.Forms.Validation
{
	/// <summary>
	/// Runs every validator whose control sits on HostingForm. With ValidateOnAccept the form's
	/// accept button does so too, and the form stays open while a check fails.
	/// </summary>
	public class FormValidator : Component, ISupportInitialize
	{
		#region Member Variables
		private Form m_hostingForm;
		private bool m_validateOnAccept = true;
		private bool m_isValid = true;
		#endregion //Member Variables

		#region Properties
		public Form HostingForm
		{
			get { return m_hostingForm; }
			set { m_hostingForm = value; }
		}

		public bool ValidateOnAccept
		{
			get { return m_validateOnAccept; }
			set { m_validateOnAccept = value; }
		}

		/// <summary>
		/// True when every validator passed at the last Validate.
		/// </summary>
		public bool IsValid
		{
			get { return m_isValid; }
		}
		#endregion //Properties

		#region Public Functions
		public void Validate()
		{
			bool valid = true;
			foreach (BaseValidator validator in BaseValidator.GetValidators(m_hostingForm))
			{
				validator.Validate();
				valid &= validator.IsValid;
			}
			m_isValid = valid;
		}

		public void BeginInit() {}

		/// <summary>
		/// Hooks the accept button once the form's designer code has set it.
		/// </summary>
		public void EndInit()
		{
			if (m_validateOnAccept && m_hostingForm != null)
				m_hostingForm.Load += new EventHandler(HostingForm_Load);
		}
		#endregion //Public Functions

		#region Event Handlers
		private void HostingForm_Load(object sender, EventArgs e)
		{
			Button accept = m_hostingForm.AcceptButton as Button;
			if (accept != null)
				accept.Click += new EventHandler(AcceptButton_Click);
		}

		private void AcceptButton_Click(object sender, EventArgs e)
		{
			Validate();
			if (!m_isValid)
				m_hostingForm.DialogResult = DialogResult.None;
		}
		#endregion //Event Handlers
	}
}
