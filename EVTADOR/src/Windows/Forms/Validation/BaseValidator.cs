using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EVTADOR.Windows.Forms.Validation
{
	/// <summary>
	/// Checks one control when it is validated (focus leaves it) or when its form's FormValidator
	/// runs, and shows ErrorMessage through the ErrorProvider while the check fails.
	/// </summary>
	public abstract class BaseValidator : Component, ISupportInitialize
	{
		#region Member Variables
		// Weak references, so a validator that is never disposed does not keep its form alive.
		private static readonly ArrayList m_validators = new ArrayList();
		private Control m_controlToValidate;
		private string m_errorMessage = "";
		private ErrorProvider m_errorProvider;
		private Icon m_icon;
		private bool m_isValid = true;
		#endregion //Member Variables

		#region Construction
		protected BaseValidator()
		{
			lock (m_validators)
				m_validators.Add(new WeakReference(this));
		}

		protected override void Dispose(bool disposing)
		{
			ControlToValidate = null;
			base.Dispose(disposing);
		}
		#endregion //Construction

		#region Properties
		public Control ControlToValidate
		{
			get { return m_controlToValidate; }
			set
			{
				if (m_controlToValidate != null)
					m_controlToValidate.Validating -= new CancelEventHandler(ControlToValidate_Validating);
				m_controlToValidate = value;
				if (m_controlToValidate != null)
					m_controlToValidate.Validating += new CancelEventHandler(ControlToValidate_Validating);
			}
		}

		public string ErrorMessage
		{
			get { return m_errorMessage; }
			set { m_errorMessage = value; }
		}

		public ErrorProvider ErrorProvider
		{
			get { return m_errorProvider; }
			set { m_errorProvider = value; }
		}

		/// <summary>
		/// The icon the ErrorProvider shows while this check fails.
		/// </summary>
		public Icon Icon
		{
			get { return m_icon; }
			set { m_icon = value; }
		}

		/// <summary>
		/// The result of the last check.
		/// </summary>
		public bool IsValid
		{
			get { return m_isValid; }
		}
		#endregion //Properties

		#region Public Functions
		/// <summary>
		/// Checks the control and shows or clears the error.
		/// </summary>
		public void Validate()
		{
			m_isValid = m_controlToValidate == null || EvaluateIsValid();
			if (m_errorProvider != null && m_controlToValidate != null)
			{
				if (!m_isValid && m_icon != null)
					m_errorProvider.Icon = m_icon;
				m_errorProvider.SetError(m_controlToValidate, m_isValid ? "" : m_errorMessage);
			}
		}

		public void BeginInit() {}

		public void EndInit() {}
		#endregion //Public Functions

		#region Protected/Internal Functions
		protected abstract bool EvaluateIsValid();

		/// <summary>
		/// The validators whose control sits on the given form.
		/// </summary>
		internal static BaseValidator[] GetValidators(Form form)
		{
			ArrayList found = new ArrayList();
			lock (m_validators)
			{
				for (int i = m_validators.Count - 1; i >= 0; i--)
				{
					BaseValidator validator = ((WeakReference)m_validators[i]).Target as BaseValidator;
					if (validator == null)
						m_validators.RemoveAt(i);
					else if (validator.m_controlToValidate != null && validator.m_controlToValidate.FindForm() == form)
						found.Insert(0, validator);
				}
			}
			return (BaseValidator[])found.ToArray(typeof(BaseValidator));
		}
		#endregion //Protected/Internal Functions

		#region Event Handlers
		private void ControlToValidate_Validating(object sender, CancelEventArgs e)
		{
			Validate();
		}
		#endregion //Event Handlers
	}
}
