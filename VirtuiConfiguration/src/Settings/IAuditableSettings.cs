namespace EVTADOR.VIRTUi.Settings
{
	/// <summary>
	/// Marks settings whose changes are written to the audit trail on save.
	/// </summary>
	public interface IAuditableSettings
	{
	}
}
