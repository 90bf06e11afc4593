/*
 * Builds the list of logging agents from settings. GetAgents calls four factory methods and keeps
 * only the non-null results; ExceptionAgentFactory creates a new agent only when the matching
 * settings flag is on.
 */
using EVTADOR.Logging.Agents;

namespace EVTADOR.Logging
{
	public abstract class AgentFactory
	{
		protected abstract IAgent GetEmailAgent(ILoggingSettings settings);
		protected abstract IAgent GetFileAgent(ILoggingSettings settings);
		protected abstract IAgent GetDatabaseAgent(ILoggingSettings settings);
		protected abstract IAgent GetEventLogAgent(ILoggingSettings settings);

		/// <summary>
		/// Agents are added in the order database, email, file, event log, whatever order the
		/// abstract methods are declared in.
		/// </summary>
		public virtual IAgentCollection GetAgents(ILoggingSettings settings)
		{
			IAgentCollection agents = new IAgentCollection();
			IAgent agent;

			agent = GetDatabaseAgent(settings);
			// A null agent means that channel is off, so it is skipped.
			if(agent != null)
				agents.Add(agent);
			
			agent = GetEmailAgent(settings);
			if(agent != null)
				agents.Add(agent);

			agent = GetFileAgent(settings);
			if(agent != null)
				agents.Add(agent);

			agent = GetEventLogAgent(settings);
			if(agent != null)
				agents.Add(agent);

			return agents;
		}
	}

	public class ExceptionAgentFactory : AgentFactory
	{
		public ExceptionAgentFactory() {}

		protected override IAgent GetDatabaseAgent(ILoggingSettings settings)
		{
			// For example, with only FileLogging set, GetAgents returns one FileAgent.
			if(settings.DatabaseLogging)
				return new DatabaseAgent();
			return null;
		}

		protected override IAgent GetEmailAgent(ILoggingSettings settings)
		{
			if(settings.EmailLogging)
				return new EmailAgent();
			return null;
		}

		protected override IAgent GetEventLogAgent(ILoggingSettings settings)
		{
			if(settings.EventLogLogging)
				return new EventLogAgent();
			return null;
		}

		protected override IAgent GetFileAgent(ILoggingSettings settings)
		{
			if(settings.FileLogging)
				return new FileAgent();
			return null;
		}
	}
}
