using System;
using System.Threading;

namespace EVTADOR.Threading
{
	/// <summary>
	/// A Monitor lock that gives up after a timeout, used with the using statement.
	/// Re-entrant like Monitor; throws LockTimeoutException when the lock can't be had.
	/// </summary>
	public struct TimedLock : IDisposable
	{
		#region Member Variables
		private static readonly TimeSpan m_defaultTimeout = TimeSpan.FromSeconds(10);
		private object m_target;
		#endregion //Member Variables

		#region Construction
		private TimedLock(object target)
		{
			m_target = target;
		}
		#endregion //Construction

		#region Public Functions
		public static TimedLock Lock(object target)
		{
			return Lock(target, m_defaultTimeout);
		}

		public static TimedLock Lock(object target, TimeSpan timeout)
		{
			if (!Monitor.TryEnter(target, timeout))
			{
				throw new LockTimeoutException();
			}
			return new TimedLock(target);
		}

		public void Dispose()
		{
			if (m_target != null)
			{
				Monitor.Exit(m_target);
				m_target = null;
			}
		}
		#endregion //Public Functions
	}
}
