using System.Collections;

namespace EVTADOR.Logging.Agents
{
	/// <summary>
	/// The agents chosen by an AgentFactory, in the order they were added.
	/// </summary>
	public class IAgentCollection : CollectionBase
	{
		public int Add(IAgent agent)
		{
			return List.Add(agent);
		}

		public IAgent this[int index]
		{
			get { return (IAgent)List[index]; }
		}
	}
}
