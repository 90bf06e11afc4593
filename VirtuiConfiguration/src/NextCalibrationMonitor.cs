/*
 * Polls calibration settings once a minute on a thread-pool timer. The first time the next
 * calibration date is in the past, it raises CalibrationDue and starts an asynchronous
 * notification through the logging manager. The constructor hooks the settings' change event, so
 * toggling the display flag starts or stops polling. Start disposes any existing timer before
 * creating one, so timers are replaced rather than stacked. Once a notification has gone out,
 * m_haveNotified blocks every later one for the life of the object.
 */
using System;
using System.Globalization;
using System.Reflection;
using log4net;
using EVTADOR.Logging;
using EVTADOR.VIRTUi.Logging;
using EVTADOR.VIRTUi.Settings;
using Timer = System.Threading.Timer;
using TimerCallback = System.Threading.TimerCallback;

namespace EVTADOR.VIRTUi
{
	public class NextCalibrationMonitor : IDisposable, INextCalibrationMonitor
	{
		private static readonly ILog m_logger = LogManager.GetLogger( MethodInfo.GetCurrentMethod().DeclaringType );
		
		private bool m_disposed;
		/// <summary>
		/// Set after the first notification and never cleared, so a later Start polls again but
		/// never notifies a second time.
		/// </summary>
		private bool m_haveNotified;
		private readonly IiQubeErrorLoggingSettings m_iqubeErrorLoggingSettings;
		private readonly ILoggingManager m_loggingManager;
		private readonly ICalibrationSettings m_settings;
		private Timer m_timer;

		public event EventHandler<CalibrationDueEventArgs> CalibrationDue;

		public NextCalibrationMonitor( ICalibrationSettings settings, IiQubeErrorLoggingSettings iqubeErrorLoggingSettings, ILoggingManager loggingManager )
		{
			if ( m_logger.IsInfoEnabled )
			{
				m_logger.Info( "Entering NextCalibrationMonitor" );
			}

			try
			{
				if ( settings == null )
				{
					throw new ArgumentNullException( "settings can not be null." );
				}

				if ( iqubeErrorLoggingSettings == null )
				{
					throw new ArgumentNullException( "iqubeErrorLoggingSettings can not be null." );
				}

				if ( loggingManager == null )
				{
					throw new ArgumentNullException( "loggingManager can not be null." );
				}

				m_settings = settings;
				// Turning the display flag on restarts polling with a fresh one-minute delay;
				// turning it off disposes the timer.
				m_settings.SettingsChanged += delegate
				{
					if ( !m_settings.DisplayCalibrationNotification )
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

				Start();
			}
			finally
			{
				if ( m_logger.IsInfoEnabled )
				{
					m_logger.Info( "Exiting NextCalibrationMonitor" );
				}
			}
		}

		#region INextCalibrationMonitor Members

		public void Dispose()
		{
			if ( m_logger.IsInfoEnabled )
			{
				m_logger.Info( "Entering Dispose" );
			}

			try
			{
				Dispose( true );
			}
			finally
			{
				if ( m_logger.IsInfoEnabled )
				{
					m_logger.Info( "Exiting Dispose" );
				}
			}
		}

		public void Start()
		{
			if ( m_logger.IsInfoEnabled )
			{
				m_logger.Info( "Entering Start" );
			}

			try
			{
				Stop();

				if ( m_settings.DisplayCalibrationNotification && m_timer == null )
				{
					// The first check runs 60000 ms (one minute) after Start, then once a minute,
					// on a thread-pool thread rather than the caller's.
					m_timer = new Timer( CalibrationNotificationCB, null, 60000, 60000 );
				}
			}
			finally
			{
				if ( m_logger.IsInfoEnabled )
				{
					m_logger.Info( "Exiting Start" );
				}
			}
		}

		#endregion

		/// <summary>
		/// Only the disposing path stops the timer and suppresses finalization; the finalizer path
		/// just marks the object disposed.
		/// </summary>
		protected virtual void Dispose( bool disposing )
		{
			if ( m_disposed )
			{
				return;
			}

			if ( disposing )
			{
				Stop();
				GC.SuppressFinalize( this );
			}

			m_disposed = true;
		}

		protected void OnCalibrationDue( CalibrationDueEventArgs e )
		{
			if ( m_logger.IsInfoEnabled )
			{
				m_logger.Info( "Entering OnCalibrationDue" );
			}

			try
			{
				// The null check avoids invoking an empty event; handlers run synchronously on the
				// timer thread.
				if ( CalibrationDue != null )
				{
					CalibrationDue( this, e );
				}
			}
			finally
			{
				if ( m_logger.IsInfoEnabled )
				{
					m_logger.Info( "Exiting OnCalibrationDue" );
				}
			}
		}

		~NextCalibrationMonitor()
		{
			Dispose( false );
		}

		private void CalibrationNotificationCB( object state )
		{
			if ( m_logger.IsInfoEnabled )
			{
				m_logger.Info( "Entering CalibrationNotificationCB" );
			}

			try
			{
				// Example: with NextCalibrationDate at 09:00, a tick at 09:00:30 gives a negative
				// CompareTo and notifies, while a tick at 08:59 gives a positive one and polling
				// continues.
				if ( !m_haveNotified && m_settings.NextCalibrationDate.CompareTo( DateTime.Now ) < 0 )
				{
					// The timer keeps checking once a minute until the date has passed; then it is
					// disposed, so no further check runs until Start is called again.
					Stop();

					// The event is raised before the remote notification is started, so
					// subscribers are told even if BeginNotify throws.
					OnCalibrationDue( new CalibrationDueEventArgs( m_settings.NextCalibrationDate ) );

					LogNotification( string.Format( CultureInfo.InvariantCulture, "This scale has a calibration due on {0}.", m_settings.NextCalibrationDate ) );
					m_haveNotified = true;
				}
			}
			finally
			{
				if ( m_logger.IsInfoEnabled )
				{
					m_logger.Info( "Exiting CalibrationNotificationCB" );
				}
			}
		}

		private void LogNotification( string message )
		{
			if ( m_logger.IsInfoEnabled )
			{
				m_logger.Info( "Entering LogNotification" );
			}

			try
			{
				// Starts the notification asynchronously with a new iQubeAgentFactory each time;
				// NotificationComplete is the callback that finishes it.
				m_loggingManager.BeginNotify( new iQubeAgentFactory(), message, m_iqubeErrorLoggingSettings, NotificationComplete, null );
			}
			finally
			{
				if ( m_logger.IsInfoEnabled )
				{
					m_logger.Info( "Exiting LogNotification" );
				}
			}
		}

		private void NotificationComplete( IAsyncResult asyncResult )
		{
			// Pairs each BeginNotify with its EndNotify, as the Begin/End asynchronous pattern
			// requires.
			m_loggingManager.EndNotify( asyncResult );
		}

		private void Stop()
		{
			if ( m_logger.IsInfoEnabled )
			{
				m_logger.Info( "Entering Stop" );
			}

			try
			{
				if ( m_timer != null )
				{
					m_timer.Dispose();
					// Clearing the field lets Start's null check create a new timer and makes
					// repeated Stop calls harmless.
					m_timer = null;
				}
			}
			finally
			{
				if ( m_logger.IsInfoEnabled )
				{
					m_logger.Info( "Exiting Stop" );
				}
			}
		}
	}
}
