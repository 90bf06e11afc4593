/*
 * Watches the configured next calibration date and, once it has passed, raises CalibrationDue and
 * sends an asynchronous notification through the logging manager. A thread-pool timer created by
 * Start polls once a minute, and Stop disposes it. A settings change calls Stop or Start depending
 * on DisplayCalibrationNotification. The callback stops the timer before raising the event, and
 * m_haveNotified limits the notification to one per instance.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using log4net;
using EVTADOR.Logging;
using EVTADOR.VIRTUi.Logging;
using EVTADOR.VIRTUi.Settings;

namespace EVTADOR.VIRTUi
{
	public class NextCalibrationMonitor : IDisposable, INextCalibrationMonitor
	{
		private bool m_disposed;
		/// <summary>
		/// Set after the first notification and not cleared anywhere in this class, so a later
		/// Start resumes polling but no further notification is sent.
		/// </summary>
		private bool m_haveNotified = false;
		private readonly IiQubeErrorLoggingSettings m_iqubeErrorLoggingSettings;
		private readonly ILoggingManager m_loggingManager;
		private readonly ICalibrationSettings m_settings;
		/// <summary>
		/// Null whenever polling is stopped; Start and Stop use this to tell whether a timer
		/// exists.
		/// </summary>
		private Timer m_timer;
		private static readonly log4net.ILog m_logger = log4net.LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

		///<summary>
		///Fires when a calibration is due.
		///</summary>
		public event EventHandler<CalibrationDueEventArgs> CalibrationDue;

		public NextCalibrationMonitor(ICalibrationSettings settings, IiQubeErrorLoggingSettings iqubeErrorLoggingSettings, ILoggingManager loggingManager)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering NextCalibrationMonitor");
			}
			try
			{
				if (settings == null)
				{
					throw new ArgumentNullException("settings can not be null.");
				}
				if (iqubeErrorLoggingSettings == null)
				{
					throw new ArgumentNullException("iqubeErrorLoggingSettings can not be null.");
				}
				if (loggingManager == null)
				{
					throw new ArgumentNullException("loggingManager can not be null.");
				}
				m_settings = settings;
				// Subscribed before Start so that turning notifications on or off later starts or
				// stops polling; the handler captures this instance, so the settings object keeps
				// a reference to it.
				m_settings.SettingsChanged += (sender, e) =>
				                              {
				                              	if(!m_settings.DisplayCalibrationNotification)
				                              	{
				                              		Stop();
				                              	}
				                              	else
				                              	{
				                              		Start();
				                              	}
				                              };
				m_iqubeErrorLoggingSettings = iqubeErrorLoggingSettings;
				m_loggingManager = loggingManager;
				// Polling begins at construction only when DisplayCalibrationNotification is
				// already true, because Start checks that flag itself.
				Start();
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting NextCalibrationMonitor");
				}
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			// A second Dispose call returns here and does nothing.
			if (m_disposed)
			{
				return;
			}
			if (disposing)
			{
				Stop();
				// Runs only on the explicit path, so once disposed the finalizer does not run; the
				// finalizer path skips Stop and only sets the flag.
				GC.SuppressFinalize(this);
			}

			m_disposed = true;
		}

		protected void OnCalibrationDue(CalibrationDueEventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering OnCalibrationDue");
			}
			try
			{
				// With no subscribers the event is skipped, but the callback still sends the
				// logged notification afterwards.
				if (CalibrationDue != null)
				{
					CalibrationDue.Invoke(this, e);
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting OnCalibrationDue");
				}
			}
		}

		~NextCalibrationMonitor()
		{
			Dispose(false);
		}

		private void CalibrationNotificationCB(object state)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering CalibrationNotificationCB");
			}
			try
			{
				// Fires only when the current local time is strictly after the calibration date:
				// with a date of 10:00, a check at 10:00:30 fires, while one at 09:59:30 waits
				// another minute.
				if (!m_haveNotified && (DateTime.Compare(DateTime.Now, m_settings.NextCalibrationDate) > 0))
				{
					// The timer checks once a minute until the date has passed, then is disposed.
					// Further checks need another Start, for example from a settings change.
					Stop();
					// The event args and the logged message each read NextCalibrationDate again,
					// so they carry the setting's value at this moment.
					OnCalibrationDue(new CalibrationDueEventArgs(m_settings.NextCalibrationDate));
					LogNotification(String.Format(CultureInfo.InvariantCulture, "This scale has a calibration due on {0}.", m_settings.NextCalibrationDate));
					m_haveNotified = true;
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting CalibrationNotificationCB");
				}
			}
		}

		private void LogNotification(string message)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering LogNotification");
			}
			try
			{
				// Starts the notification asynchronously and returns at once; NotificationComplete
				// is the completion callback, and no state object is passed.
				m_loggingManager.BeginNotify(new iQubeAgentFactory(), message, m_iqubeErrorLoggingSettings, NotificationComplete, null);
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting LogNotification");
				}
			}
		}

		private void NotificationComplete(IAsyncResult asyncResult)
		{
			// Pairs with BeginNotify in LogNotification, using the IAsyncResult it handed back.
			m_loggingManager.EndNotify(asyncResult);
		}

		private void Stop()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering Stop");
			}
			try
			{
				if (m_timer != null)
				{
					m_timer.Dispose();
					m_timer = null;
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting Stop");
				}
			}
		}

		public void Dispose()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering Dispose");
			}
			try
			{
				Dispose(true);
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting Dispose");
				}
			}
		}

		public void Start()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering Start");
			}
			try
			{
				// Disposes any existing timer first, so calling Start twice leaves a single timer
				// and restarts the one-minute delay.
				Stop();
				if ((m_settings.DisplayCalibrationNotification) && (m_timer == null))
				{
					// The first check fires 60000 ms (one minute) after Start, and later checks
					// follow every 60000 ms on a thread-pool thread.
					m_timer = new Timer(CalibrationNotificationCB, null, 60000, 60000);
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting Start");
				}
			}
		}
	}
}
