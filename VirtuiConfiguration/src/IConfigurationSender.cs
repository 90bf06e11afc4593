namespace EVTADOR.VIRTUi
{
	public interface IConfigurationSender
	{
		bool Send();
		/// <summary>
		/// Each flag selects one group of settings to send. The result reports success.
		/// Sends only the sections whose flags are set. Returns false as soon as any section fails,
		/// and later sections are then skipped.
		/// </summary>
		bool Send(bool includeStandard, bool includeDiagnostics, bool includeCalibration, bool includeSetpoints);
	}
}
