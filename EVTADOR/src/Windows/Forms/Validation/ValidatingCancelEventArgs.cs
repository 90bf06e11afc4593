using System;
using System.Windows.Forms;

namespace EVTADOR.Windows.Forms.Validation
{
	/// <summary>
	/// Handler of CustomValidator.Validating.
	/// </summary>
	public delegate void ValidatingEventHandler(object sender, ValidatingCancelEventArgs e);

	/// <summary>
	/// Hands the control to check to a CustomValidator handler, which sets Valid.
	/// </summary>
	public class ValidatingCancelEventArgs : EventArgs
	{
		private readonly Control m_controlToValidate;
		private bool m_valid;

		public ValidatingCancelEventArgs(bool valid, Control controlToValidate)
		{
			m_valid = valid;
			m_controlToValidate = controlToValidate;
		}

		public Control ControlToValidate
		{
			get { return m_controlToValidate; }
		}

		public bool Valid
		{
			get { return m_valid; }
			set { m_valid = value; }
		}
	}
}
