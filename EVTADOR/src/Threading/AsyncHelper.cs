using System;
using System.Threading;

namespace EVTADOR.Threading
{
	/// <summary>
	/// Runs a delegate, together with its parameters, asynchronously on
	/// a thread pool thread without waiting for its result.
	/// </summary>
	public class AsyncHelper
	{
		#region Member Variables
		/// <summary>
		/// A single callback delegate is created once and shared by every FireAndForget call.
		/// </summary>
		private static WaitCallback dynamicInvokeShim = new WaitCallback(DynamicInvokeShim);

		private class TargetInfo
		{
			internal readonly Delegate Target;
			internal readonly Object[] Args;
			internal TargetInfo(Delegate d, params Object[] args)
			{ Target = d; Args = args; }
		}
		#endregion //Member Variables

		#region Private Functions
		private static void DynamicInvokeShim(Object o)
		{
		    TargetInfo ti = (TargetInfo) o;
            // An exception from the target comes wrapped in TargetInvocationException and is
            // unhandled on the pool thread, which ends the process.
            ti.Target.DynamicInvoke(ti.Args);
		}
		#endregion //Private Functions

		#region Public Functions
		public static void FireAndForget(
            Delegate d, params Object[] args)
		{
            // The arguments are captured when the item is queued. This returns before the delegate
            // runs.
            ThreadPool.QueueUserWorkItem(dynamicInvokeShim, new TargetInfo(d, args));
		}
		#endregion //Public Functions


    }
}
