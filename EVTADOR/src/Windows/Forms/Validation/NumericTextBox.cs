using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace EVTADOR.Windows.Forms.Validation
{
	/// <summary>
	/// TextBox whose text must be a number in the current culture: whole numbers only with
	/// IntegerOnly, not below zero unless AllowNegative. The error is shown through ErrorProvider
	/// when focus leaves the box, and on every change with ValidateOnChange.
	/// </summary>
	public class NumericTextBox : TextBox
	{
		#region Member Variables
		private bool m_allowNegative = true;
		private bool m_integerOnly;
		private bool m_validateOnChange;
		private ErrorProvider m_errorProvider;
		#endregion //Member Variables

		#region Properties
		public bool AllowNegative
		{
			get { return m_allowNegative; }
			set { m_allowNegative = value; }
		}

		public bool IntegerOnly
		{
			get { return m_integerOnly; }
			set { m_integerOnly = value; }
		}

		public bool ValidateOnChange
		{
			get { return m_validateOnChange; }
			set { m_validateOnChange = value; }
		}

		public ErrorProvider ErrorProvider
		{
			get { return m_errorProvider; }
			set { m_errorProvider = value; }
		}

		/// <summary>
		/// True when the text is a number that the settings allow.
		/// </summary>
		public bool IsValid
		{
			get
			{
				double value;
				bool parsed = m_integerOnly
					? Double.TryParse(Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out value)
					: Double.TryParse(Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out value);
				return parsed && (m_allowNegative || value >= 0);
			}
		}
		#endregion //Properties

		#region Overrides
		protected override void OnTextChanged(EventArgs e)
		{
			if (m_validateOnChange)
				ShowError();
			base.OnTextChanged(e);
		}

		protected override void OnValidating(CancelEventArgs e)
		{
			ShowError();
			base.OnValidating(e);
		}
		#endregion //Overrides

		#region Private Functions
		private void ShowError()
		{
			if (m_errorProvider == null)
				return;
			string message = "";
			if (!IsValid)
				message = m_integerOnly ? "Enter a whole number." : "Enter a number.";
			m_errorProvider.SetError(this, message);
		}
		#endregion //Private Functions
	}
}
