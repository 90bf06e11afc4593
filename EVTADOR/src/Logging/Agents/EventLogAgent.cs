using System.Diagnostics;

namespace EVTADOR.Logging.Agents
{
	/// <summary>
	/// Writes the message as a warning to the Application event log.
	/// </summary>
	public class EventLogAgent : IAgent
	{
		private const string SOURCE = "EVTADOR";

		public EventLogAgent() {}

		public void Notify(string message, ILoggingSettings settings)
		{
			if (!EventLog.SourceExists(SOURCE))
				EventLog.CreateEventSource(SOURCE, "Application");
			EventLog.WriteEntry(SOURCE, message, EventLogEntryType.Warning);
		}
	}
}
