namespace EVTADOR.Logging.Agents
{
	/// <summary>
	/// Sends one notification message to a single target named by the logging settings.
	/// </summary>
	public interface IAgent
	{
		void Notify(string message, ILoggingSettings settings);
	}
}
