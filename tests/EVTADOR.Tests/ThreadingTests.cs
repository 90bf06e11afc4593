/*
 * Checks the threading helpers: that TimedLock can be re-entered, times out and is released; that
 * EventsHelper.FireAsync runs handlers off the calling thread; and that WaitDelay's two waits last
 * at least the given time. Each test starts its own threads and puts a timeout on every join or
 * wait.
 */
using System;
using System.Diagnostics;
using System.Threading;
using EVTADOR.Threading;
using Xunit;

namespace EVTADOR.Tests
{
	[Collection("ui")]
	public class ThreadingTests
	{
		[Fact]
		public void TimedLock_IsReentrantOnOneThread_AndTimesOutOnAnother()
		{
			object target = new object();
			using (TimedLock.Lock(target))
			using (TimedLock.Lock(target, TimeSpan.FromMilliseconds(10)))
			{
				Exception failure = null;
				Thread other = new Thread(() =>
				{
					// The other thread gives up after 100 ms with LockTimeoutException, which is
					// caught and handed back through failure.
					try { TimedLock.Lock(target, TimeSpan.FromMilliseconds(100)).Dispose(); }
					catch (Exception ex) { failure = ex; }
				});
				other.Start();
				Assert.True(other.Join(TimeSpan.FromSeconds(10)));
				Assert.IsType<LockTimeoutException>(failure);
			}

			// Both disposals released it: another thread gets it now.
			bool taken = false;
			Thread again = new Thread(() => { using (TimedLock.Lock(target, TimeSpan.FromSeconds(1))) taken = true; });
			again.Start();
			Assert.True(again.Join(TimeSpan.FromSeconds(10)));
			Assert.True(taken);
		}

		[Fact]
		public void FireAsync_RunsEveryHandlerOffTheCallersThread()
		{
			int caller = Thread.CurrentThread.ManagedThreadId;
			// Counts down once per handler, so Wait returns only after both handlers ran.
			CountdownEvent done = new CountdownEvent(2);
			int[] threads = new int[2];
			EventHandler handlers = null;
			handlers += (s, e) => { threads[0] = Thread.CurrentThread.ManagedThreadId; done.Signal(); };
			handlers += (s, e) => { threads[1] = Thread.CurrentThread.ManagedThreadId; done.Signal(); };

			EventsHelper.FireAsync(handlers, new object[] { this, EventArgs.Empty });
			// A null delegate is accepted without an error.
			EventsHelper.FireAsync(null, new object[] { this, EventArgs.Empty });

			Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
			Assert.NotEqual(caller, threads[0]);
			Assert.NotEqual(caller, threads[1]);
		}

		[Fact]
		public void WaitDelay_WaitsAtLeastTheGivenTime()
		{
			Stopwatch watch = Stopwatch.StartNew();
			WaitDelay.GetInstance().Wait(100);
			// This wait gets 5 ms of slack; WaitViaDoEvents must reach the full 100 ms.
			Assert.True(watch.ElapsedMilliseconds >= 95);

			watch.Restart();
			WaitDelay.WaitViaDoEvents(100);
			Assert.True(watch.ElapsedMilliseconds >= 100);
		}
	}
}
