using System.Text.RegularExpressions;

namespace EVTADOR.Windows.Forms.Validation
{
	/// <summary>
	/// Passes when the control's text matches ValidationExpression. Empty text passes, so an
	/// optional field is only checked once something is typed in it.
	/// </summary>
	public class RegularExpressionValidator : BaseValidator
	{
		private string m_validationExpression = "";

		public string ValidationExpression
		{
			get { return m_validationExpression; }
			set { m_validationExpression = value; }
		}

		protected override bool EvaluateIsValid()
		{
			string text = ControlToValidate.Text;
			if (text.Length == 0)
				return true;
			return Regex.IsMatch(text, m_validationExpression);
		}
	}
}
