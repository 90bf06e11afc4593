using System;
using EVTADOR.Logging.Agents;

namespace EVTADOR.Logging
{
	/// <summary>
	/// Sends a notification to every agent the factory returns for the settings, in the
	/// factory's order. An agent that fails does not keep the later ones from sending; the first
	/// failure is thrown once all have been tried. The asynchronous pair runs Notify on a pool thread.
	/// </summary>
	public class LoggingManager : ILoggingManager
	{
		private delegate void NotifyHandler(AgentFactory factory, string message, ILoggingSettings settings);
		private readonly NotifyHandler m_notify;

		public LoggingManager()
		{
			m_notify = Notify;
		}

		public static ILoggingManager Create()
		{
			return new LoggingManager();
		}

		public void Notify(AgentFactory factory, string message, ILoggingSettings settings)
		{
			Exception failure = null;
			foreach (IAgent agent in factory.GetAgents(settings))
			{
				try
				{
					agent.Notify(message, settings);
				}
				catch (Exception ex)
				{
					if (failure == null)
						failure = ex;
				}
			}
			if (failure != null)
				throw failure;
		}

		public IAsyncResult BeginNotify(AgentFactory factory, string message, ILoggingSettings settings, AsyncCallback callback, object state)
		{
			return m_notify.BeginInvoke(factory, message, settings, callback, state);
		}

		public void EndNotify(IAsyncResult asyncResult)
		{
			m_notify.EndInvoke(asyncResult);
		}
	}
}
