namespace EVTADOR.VIRTUi.Logging
{
	/// <summary>
	/// The agent factory the VIRTUi programs notify through: one agent for each output switched on.
	/// </summary>
	public class iQubeAgentFactory : EVTADOR.Logging.ExceptionAgentFactory
	{
		public iQubeAgentFactory() {}
	}
}
