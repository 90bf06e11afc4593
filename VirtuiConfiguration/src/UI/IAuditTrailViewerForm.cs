namespace EVTADOR.VIRTUi.UI
{
	/// <summary>
	/// Dialog that shows the contents of the audit trail.
	/// </summary>
	public interface IAuditTrailViewerForm : IDialog
	{
	}
}
