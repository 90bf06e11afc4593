using System.Reflection;
using System.Threading;
using log4net;

namespace EVTADOR.VIRTUi
{
	///<summary>
	/// The Sync Events class exposes some events for sync purposes. 2 events are exposed
	///<para>NewItemInDataUnit - Event fired when there is a new data item in the data unit</para>
	///<para>ExitThread - Event to shutdown a thread</para>
	///<para>EventArray - Array of Events to fire when there is a new item in the 
	/// data item, or when we need to shutdown the thread.</para>
	///</summary>
	public class SyncEvents
	{
        private static readonly log4net.ILog m_logger = log4net.LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

		public SyncEvents()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering SyncEvents");
			}
			try
			{
				// The new-item event resets itself after releasing one waiter. The exit event is
				// manual-reset and stays signaled for every waiter.
				m_newItemEvent = new AutoResetEvent(false);
				m_exitThreadEvent = new ManualResetEvent(false);
				// Order matters for WaitAny: index 0 means a new item and 1 means exit. When both
				// are signaled, WaitAny reports the lower index, so pending items are seen before
				// exit.
				m_eventArray = new WaitHandle[2];
				m_eventArray[0] = m_newItemEvent;
				m_eventArray[1] = m_exitThreadEvent;
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting SyncEvents");
				}
			}
		}
		private WaitHandle[] m_eventArray;
		private EventWaitHandle m_exitThreadEvent;
		private EventWaitHandle m_newItemEvent;

		public WaitHandle[] EventArray
		{
			get { return m_eventArray; }
		}

		public EventWaitHandle ExitThreadEvent
		{
			get { return m_exitThreadEvent; }
		}

		public EventWaitHandle NewItemEvent
		{
			get { return m_newItemEvent; }
		}
	}
}
