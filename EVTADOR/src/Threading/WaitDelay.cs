using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace EVTADOR.Threading
{
	/// <summary>
	/// Waits for a number of milliseconds, either blocking the thread or, on a UI thread,
	/// while still processing window messages.
	/// </summary>
	public sealed class WaitDelay
	{
		#region Member Variables
		private static readonly WaitDelay m_instance = new WaitDelay();
		#endregion //Member Variables

		#region Construction
		private WaitDelay() {}

		public static WaitDelay GetInstance()
		{
			return m_instance;
		}
		#endregion //Construction

		#region Public Functions
		/// <summary>
		/// Blocks the calling thread for the given time.
		/// </summary>
		public void Wait(int milliseconds)
		{
			Thread.Sleep(milliseconds);
		}

		/// <summary>
		/// Processes window messages until the given time has passed.
		/// </summary>
		public static void WaitViaDoEvents(int milliseconds)
		{
			Stopwatch watch = Stopwatch.StartNew();
			do
			{
				Application.DoEvents();
				Thread.Sleep(1);
			}
			while (watch.ElapsedMilliseconds < milliseconds);
		}
		#endregion //Public Functions
	}
}
