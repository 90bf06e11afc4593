using System;

namespace EVTADOR.Logging
{
	/// <summary>
	/// Sends a notification through the agents a factory picks for the settings.
	/// </summary>
	public interface ILoggingManager
	{
		void Notify(AgentFactory factory, string message, ILoggingSettings settings);
		IAsyncResult BeginNotify(AgentFactory factory, string message, ILoggingSettings settings, AsyncCallback callback, object state);
		void EndNotify(IAsyncResult asyncResult);
	}
}
