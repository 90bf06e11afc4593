/*
 * Supports the window tests. The "ui" collection keeps them from running in parallel. Run executes
 * a body on a fresh STA thread and rethrows its failure on the caller, and Field reads a
 * non-public field of a form by name.
 */
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Xunit;

namespace EVTADOR.Tests
{
	/// <summary>WinForms tests run one at a time, each on its own STA thread.</summary>
	[CollectionDefinition("ui", DisableParallelization = true)]
	public class UiCollection {}

	public static class Ui
	{
		public static void Run(Action action)
		{
			Exception failure = null;
			Thread thread = new Thread(() =>
			{
				try { action(); }
				catch (Exception ex) { failure = ex; }
			});
			// WinForms controls need a single-threaded apartment.
			thread.SetApartmentState(ApartmentState.STA);
			// A background thread cannot keep the process alive if it hangs past the timeout.
			thread.IsBackground = true;
			thread.Start();
			if (!thread.Join(TimeSpan.FromSeconds(90)))
				throw new TimeoutException("UI test did not finish");
			// Rethrowing through ExceptionDispatchInfo keeps the original stack trace.
			if (failure != null)
				ExceptionDispatchInfo.Capture(failure).Throw();
		}

		public static T Field<T>(object target, string name)
		{
			// Finds only fields visible on the runtime type with these flags. An unknown name
			// makes GetField return null, and GetValue then throws.
			return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}
	}
}
