using System;

namespace EVTADOR.Threading
{
	/// <summary>
	/// Raises events without waiting for the handlers.
	/// </summary>
	public sealed class EventsHelper
	{
		private EventsHelper() {}

		/// <summary>
		/// Runs each handler of the event on its own pool thread, so a slow or failing handler
		/// neither holds up the caller nor keeps the other handlers from running.
		/// </summary>
		public static void FireAsync(Delegate del, object[] args)
		{
			if (del == null)
				return;
			foreach (Delegate handler in del.GetInvocationList())
			{
				AsyncHelper.FireAndForget(handler, args);
			}
		}
	}
}
