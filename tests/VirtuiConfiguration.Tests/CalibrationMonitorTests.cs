/*
 * Tests the calibration monitor and the due-date adjustment on services resolved from a Virtui,
 * which each test class instance creates and Dispose releases. The monitor test calls
 * CalibrationNotificationCB by name through Private.Call rather than waiting a minute for the
 * timer. It then counts CalibrationDue events and the lines of the notification file.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using EVTADOR.VIRTUi;
using EVTADOR.VIRTUi.Settings;
using Xunit;

namespace VirtuiConfiguration.Tests
{
	public sealed class CalibrationMonitorTests : IDisposable
	{
		readonly Virtui m_virtui = new Virtui();

		public void Dispose()
		{
			m_virtui.Dispose();
		}

		[Fact]
		public void DueDatePassingLater_RaisesCalibrationDueOnceAndSendsOneNotification()
		{
			var calibration = m_virtui.Resolve<ICalibrationSettings>();
			calibration.NextCalibrationDate = DateTime.Now.AddDays(1);
			calibration.DisplayCalibrationNotification = true;
			var logging = m_virtui.Resolve<IiQubeErrorLoggingSettings>();
			string logFile = Path.Combine(m_virtui.Dir, "notifications.log");
			logging.FileLogging = true;
			logging.FileLog = logFile;
			// Resolved after the settings are set, so Start in the constructor sees notifications
			// on and creates m_timer, which the NotNull check below reads.
			var monitor = m_virtui.Resolve<INextCalibrationMonitor>();
			int raised = 0;
			monitor.CalibrationDue += delegate { raised++; };

			// A tick before the date leaves the one-minute timer running for the next one.
			Private.Call(monitor, "CalibrationNotificationCB");
			Assert.Equal(0, raised);
			Assert.NotNull(monitor.GetType().GetField("m_timer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(monitor));

			calibration.NextCalibrationDate = DateTime.Now.AddDays(-1);
			Private.Call(monitor, "CalibrationNotificationCB");
			// The second call checks that m_haveNotified holds the count at one.
			Private.Call(monitor, "CalibrationNotificationCB");

			Assert.Equal(1, raised);
			// BeginNotify is asynchronous, so this polls every 50 ms for up to 10 s; the extra 200
			// ms gives a duplicate line time to appear.
			for (DateTime until = DateTime.UtcNow.AddSeconds(10); !File.Exists(logFile) && DateTime.UtcNow < until; Thread.Sleep(50)) { }
			Thread.Sleep(200);
			var lines = File.ReadAllLines(logFile);
			Assert.Single(lines);
			Assert.Contains("calibration due on", lines[0]);
		}

		[Fact]
		public void AdjustDueDate_MovesTheDateByDaysToAdjustWorkingDays()
		{
			var calibration = m_virtui.Resolve<ICalibrationSettings>();
			calibration.DaysToAdjust = 6;

			calibration.AdjustDueDate();

			DateTime due = calibration.NextCalibrationDate.Date;
			Assert.NotEqual(DayOfWeek.Saturday, due.DayOfWeek);
			Assert.NotEqual(DayOfWeek.Sunday, due.DayOfWeek);
			// Counts weekdays from tomorrow up to the due date; from a Friday, six of them end on
			// the Monday ten days later.
			int workingDays = Enumerable.Range(1, (due - DateTime.Today).Days).Select(d => DateTime.Today.AddDays(d))
				.Count(d => d.DayOfWeek != DayOfWeek.Saturday && d.DayOfWeek != DayOfWeek.Sunday);
			Assert.Equal(6, workingDays);
		}
	}
}
