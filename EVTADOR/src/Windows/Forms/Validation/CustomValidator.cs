namespace EVTADOR.Windows.Forms.Validation
{
	/// <summary>
	/// Leaves the check to the handlers of its Validating event.
	/// </summary>
	public class CustomValidator : BaseValidator
	{
		public event ValidatingEventHandler Validating;

		protected override bool EvaluateIsValid()
		{
			ValidatingCancelEventArgs e = new ValidatingCancelEventArgs(true, ControlToValidate);
			if (Validating != null)
				Validating(this, e);
			return e.Valid;
		}
	}
}
