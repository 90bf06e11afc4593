/*
 * The App class starts a service host. It builds a Castle Windsor container from the "castle"
 * configuration section, resolves an indicator, and then starts the web server, remote UI server,
 * DDE server, calibration monitor, EDP controller, printer controller and command server, in that
 * order. The constructor makes one immediate attempt. A timer then repeats the indicator check. If
 * initialization has not yet succeeded, the timer reruns the same sequence. If anything throws, it
 * tears down what was started and rebuilds the container. The static container and the volatile
 * flag are shared between the timer thread and the instance and static members.
 */
using System;
using System.Collections;
using System.Reflection;

using Castle.Core.Resource;
using Castle.Windsor;
using Castle.Windsor.Configuration;
using Castle.Windsor.Configuration.Interpreters;

using log4net;

using NDde;

using EVTADOR.VIRTUi.Net;
using EVTADOR.VIRTUi.Net.CommandServer;
using EVTADOR.VIRTUi.Net.HttpServer;
using EVTADOR.VIRTUi.Net.RemoteServer;
using EVTADOR.VIRTUi.Serial;

namespace EVTADOR.VIRTUi
{
	/// <summary>
	/// This is the main application class for VIRTUiService.
	/// </summary>
	public class App : IDisposable
	{
		private static readonly ILog m_logger = LogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );
		/// <summary>
		/// Static and replaced over time: InitializeContainer assigns a new container and
		/// CleanupContainer nulls it. Any resolve made after a rebuild gets components from the new
		/// container.
		/// </summary>
		private static IWindsorContainer m_container;
		/// <summary>
		/// Written on the timer thread and read through IndicatorInitialized from other threads.
		/// Volatile makes readers see the latest write.
		/// </summary>
		private static volatile bool m_indicatorInitialized = false;

		private ICommandServer m_commandServer;
		private VirtuiDdeServer m_ddeServer;
		private bool m_disposed;
		private IEdpController m_edpController;
		private INextCalibrationMonitor m_nextCalibration;
		private IPrinterController m_printerController;
		private IRemoteServer m_remoteServer;
		private readonly System.Threading.Timer m_watchdogTimer;
		private IHttpServer m_web;

		/// <summary>
		/// Initializes a new instance of the <see cref="App" /> class.
		/// </summary>
		public App()
		{
			if (m_logger.IsInfoEnabled)
				m_logger.Info( "Entering App" );
			try
			{
				InitializeContainer();

				// The first tick comes after WatchdogTimerMS and ticks then repeat with that
				// period. The immediate attempt below covers startup before the first tick.
				m_watchdogTimer = new System.Threading.Timer(
					state =>
					{
						try
						{
							// Resolving the indicator acts as a health check on each tick. If it
							// throws, control goes to the catch below.
							m_container.Resolve<IIndicator>();
							if (!m_indicatorInitialized)
							{
								// The flag is set before the sequence runs. If any step throws,
								// the catch sets it back to false, so a later tick retries the
								// whole sequence.
								m_indicatorInitialized = true;
								InitializeWebServer();
								InitializeRemoteUIServer();
								InitializeDdeServer();
								InitializeNextCalibrationMonitor();
								InitializeEdpController();
								InitializePrinterController();
								InitializeEdpCommandServer();
							}
						}
						catch (Exception ex)
						{
							m_logger.Error( "", ex );

							// Each started service is released and its field nulled where shown,
							// so a retry starts again from these fields.
							m_indicatorInitialized = false;
							if (m_web != null)
							{
								m_web.Dispose();
								m_web = null;
							}
							if (m_remoteServer != null)
							{
								m_remoteServer.Dispose();
								m_remoteServer = null;
							}
							if (m_ddeServer != null)
							{
								m_ddeServer.Unregister();
								m_ddeServer.Dispose();
								m_ddeServer = null;
							}
							m_nextCalibration = null;
							if (m_edpController != null)
								m_edpController.Dispose();
							if (m_printerController != null)
							{
								m_printerController.Dispose();
								m_printerController = null;
							}

							// The container is rebuilt after the services are released. The next
							// tick then resolves the indicator and services from a fresh
							// container.
							CleanupContainer();
							InitializeContainer();
						}
					}, null, Properties.Settings.Default.WatchdogTimerMS, Properties.Settings.Default.WatchdogTimerMS );

				// fire initial instance so build on creation works
				try
				{
					// Same order as in the watchdog. A throw from any step skips every step after
					// it.
					m_container.Resolve<IIndicator>();
					m_indicatorInitialized = true;
					InitializeWebServer();
					InitializeRemoteUIServer();
					InitializeDdeServer();
					InitializeNextCalibrationMonitor();
					InitializeEdpController();
					InitializePrinterController();
					InitializeEdpCommandServer();
				}
				catch (Exception ex)
				{
					m_logger.Error( "", ex );
					// The container is not rebuilt here. The watchdog's next tick sees the flag is
					// false and reruns the sequence if the indicator resolves.
					m_indicatorInitialized = false;
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
					m_logger.Info( "Exiting App" );
			}
		}

		/// <summary>
		/// Destructor for the <see cref="App" /> class.
		/// </summary>
		~App() { Dispose( false ); }

		/// <summary>
		/// <see cref="AuditTrail.IAuditTrail" />
		/// </summary>
		public static AuditTrail.IAuditTrail AuditTrail { get { return null; } }

		/// <summary>
		/// <c>true</c> if the indicator has been initialized.
		/// </summary>
		public static bool IndicatorInitialized { get { return m_indicatorInitialized; } }

		/// <summary>
		/// Performs application defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose() { Dispose( true ); }

		/// <summary>
		/// Releases the unmanaged resources used by <see cref="App" /> and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected virtual void Dispose( bool disposing )
		{
			// Repeated Dispose calls return here without doing the cleanup a second time.
			if (m_disposed) return;

			// On the finalizer path (disposing is false), only the disposed flag is set. Managed
			// services are not touched.
			if (disposing)
			{
				Cleanup();

				// Tell the CLR not to call the object's Finalize() method.
				GC.SuppressFinalize( this );
			}
			m_disposed = true;
		}

		private void Cleanup()
		{
			if (m_logger.IsInfoEnabled)
				m_logger.Info( "Entering Cleanup" );
			try
			{
				if (m_web != null) m_web.Dispose();
				if (m_commandServer != null) m_commandServer.Dispose();
				if (m_remoteServer != null) m_remoteServer.Dispose();
				if (m_edpController != null) m_edpController.Dispose();

				// Stopping the timer ends further ticks, so nothing re-resolves components or
				// rebuilds the container during shutdown.
				m_watchdogTimer.Dispose();
				if (m_ddeServer != null)
				{
					m_ddeServer.Unregister();
					m_ddeServer.Dispose();
				}

				// The indicator is resolved from the container that still exists. Its
				// communications are shut down before CleanupContainer disposes that container.
				var indicator = m_container.Resolve<IIndicator>();
				if (indicator != null)
				{
					indicator.ShutdownServiceCommunications();
					indicator.Dispose();
				}

				CleanupContainer();
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
					m_logger.Info( "Exiting Cleanup" );
			}
		}

		private static void CleanupContainer()
		{
			// The reference is nulled so that later checks and a later InitializeContainer start
			// from no container.
			if (m_container != null) m_container.Dispose();
			m_container = null;
		}

		private static void InitializeContainer()
		{
			// Components come from the XML in the "castle" section. SecurityManager is then
			// registered in code on top of that configuration.
			m_container = new WindsorContainer( new XmlInterpreter( new ConfigResource( "castle" ) ) );
			m_container.AddComponent<ISecurityManager, SecurityManager>();
		}

		private void InitializeDdeServer()
		{
			if (m_logger.IsInfoEnabled)
				m_logger.Info( "Entering InitializeDdeServer" );
			try
			{
				// The Hashtable supplies named arguments to Resolve: the service name "virtui" and
				// a new DdeContext for the server being built.
				var arguments = new Hashtable();
				arguments.Add( "service", "virtui" );
				arguments.Add( "context", new DdeContext() );
				m_ddeServer = m_container.Resolve<VirtuiDdeServer>( arguments );
				// The server is registered right after it is resolved. Teardown calls Unregister
				// before Dispose.
				m_ddeServer.Register();
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
					m_logger.Info( "Exiting InitializeDdeServer" );
			}
		}

		private void InitializeEdpCommandServer()
		{
			if (m_logger.IsInfoEnabled)
				m_logger.Info( "Entering InitializeEdpCommandServer" );
			try
			{
				// Failures are logged and swallowed, so startup continues and m_commandServer
				// stays null.
				m_commandServer = m_container.Resolve<ICommandServer>();
			}
			catch (Exception ex)
			{
				m_logger.Error( "Unable to start the TCP/IP command Server", ex );
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
					m_logger.Info( "Exiting InitializeEdpCommandServer" );
			}
		}

		private void InitializeEdpController()
		{
			if (m_logger.IsInfoEnabled)
				m_logger.Info( "Entering InitializeEdpController" );
			try
			{
				m_edpController = m_container.Resolve<IEdpController>();
			}
			catch (Exception ex)
			{
				m_logger.Error( "", ex );
				// The failure is rethrown as a CommunicationsException with a message about port
				// settings. It aborts the remaining steps, and on the watchdog path it triggers
				// the teardown.
				throw new CommunicationsException( "Unable to open the edp communications port.\r\nPlease check port settings and try again.", ex );
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
					m_logger.Info( "Exiting InitializeEdpController" );
			}
		}

		private void InitializeNextCalibrationMonitor()
		{
			if (m_logger.IsInfoEnabled)
				m_logger.Info( "Entering InitializeNextCalibrationMonitor" );
			try
			{
				m_nextCalibration = m_container.Resolve<INextCalibrationMonitor>();
				// The monitor is started right after it is resolved. Exceptions from either call
				// go to the caller.
				m_nextCalibration.Start();
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
					m_logger.Info( "Exiting InitializeNextCalibrationMonitor" );
			}
		}

		private void InitializePrinterController()
		{
			if (m_logger.IsInfoEnabled)
				m_logger.Info( "Entering InitializePrinterController" );
			try
			{
				m_printerController = m_container.Resolve<IPrinterController>();
			}
			catch (Exception ex)
			{
				m_logger.Error( "", ex );
				// Works like the EDP controller: a printer port failure stops the sequence before
				// the command server is started.
				throw new CommunicationsException( "Unable to open the printer communications port.\r\nPlease check port settings and try again.", ex );
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
					m_logger.Info( "Exiting InitializePrinterController" );
			}
		}

		private void InitializeRemoteUIServer()
		{
			if (m_logger.IsInfoEnabled)
				m_logger.Info( "Entering InitializeRemoteUIServer" );
			try
			{
				// When the setting is off, nothing is resolved and m_remoteServer stays null, so
				// teardown skips it.
				if (Properties.Settings.Default.RemoteServerEnabled)
				{
					m_remoteServer = m_container.Resolve<IRemoteServer>();
					m_remoteServer.StartupServer();
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
					m_logger.Info( "Exiting InitializeRemoteUIServer" );
			}
		}

		private void InitializeWebServer()
		{
			if (m_logger.IsInfoEnabled)
				m_logger.Info( "Entering InitializeWebServer" );
			try
			{
				// Gated by a setting, and errors are logged without stopping the rest of the
				// startup sequence.
				if (Properties.Settings.Default.HttpServerEnabled)
					m_web = m_container.Resolve<IHttpServer>();
			}
			catch (Exception ex)
			{
				m_logger.Error( "Unable to start VIRTUi Web Server", ex );
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
					m_logger.Info( "Exiting InitializeWebServer" );
			}
		}
	}
}
