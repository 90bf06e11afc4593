namespace EVTADOR.VIRTUi {
	public interface IConfigurationSender {

		/// <summary>
		/// Each flag selects one group of settings to send. The result reports success.
		/// </summary>
		bool Send(bool includeStandard, bool includeDiagnostics, bool includeCalibration, bool includeSetpoints);

		bool Send();
	}
}
