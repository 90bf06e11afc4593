/*
 * Hosts one App instance as a Windows service. OnStart disposes any existing App and creates a new
 * one, and OnStop disposes it. Pause and continue are mapped onto stop and start, so a paused
 * service holds no App. Exceptions during start and stop are logged as fatal and not rethrown, so
 * the service control manager does not see the failure. Power events are only logged and then
 * handed to the base class.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using EVTADOR.VIRTUi.VirtuiService;


namespace EVTADOR.VIRTUi.VirtuiService
{
	/// <summary>
	/// Together with InitializeComponent, the service is registered under the name VirtuiService,
	/// with automatic event-log entries and power-event handling turned on.
	/// </summary>
	public class Service : System.ServiceProcess.ServiceBase
	{
		// types
		// events
		// static member variables
		// constants
		// readonly
        private readonly static log4net.ILog m_logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		// member variables
		// objects
		private EVTADOR.VIRTUi.App m_app = null;
		private Container components = null;
		// constructors
		public Service()
		{
            if (m_logger.IsInfoEnabled) {
                m_logger.Info("Entering Service");
            }
            try
            {
                InitializeComponent();
            }
            finally
            {
                if (m_logger.IsInfoEnabled) {
                    m_logger.Info("Exiting Service");
                }
            }
		}
		// properties - used for Getting/Setting instance member variable values
		// fields
		// methods
		private void InitializeComponent()
		{
            this.AutoLog = true;
            this.CanHandlePowerEvent = true;
            this.ServiceName = "VirtuiService";
		}
		protected override void Dispose( bool disposing )
		{
            if (m_logger.IsInfoEnabled) {
                m_logger.Info("Entering Dispose");
            }
            try
            {
                // The components container is disposed only on an explicit dispose and only when
                // it was set.
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose(disposing);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) {
                    m_logger.Info("Exiting Dispose");
                }
            }
		}
		/// <summary>
		/// The argument is typed object, so anything that is not an Exception is ignored without
		/// logging.
		/// </summary>
		private static void HandleUnhandledException(object o)
		{
			try
			{
				Exception e = o as Exception;
				if (e != null)
				{
					// Placeholder {0} is a carriage return, so the message and stack trace are
					// separated by blank-ish lines. For example, "An error has occurred: \r \r
					// Boom \r \r at ...".
					string errorMessage = string.Format(CultureInfo.InstalledUICulture,
                                                        @"An error has occurred: {0} {0} {1} {0} {0} {2}", "\r", e.Message, e.StackTrace);
					m_logger.Fatal(errorMessage, e);
				}
			}
			catch (Exception ex)
			{
				// If building or logging the message fails, that secondary exception is logged
				// with an empty message.
				m_logger.Fatal("", ex);
			}
		}
		protected override bool OnPowerEvent(System.ServiceProcess.PowerBroadcastStatus powerStatus)
		{
            if (m_logger.IsInfoEnabled) {
                m_logger.Info("Entering OnPowerEvent");
            }
            try
            {
                m_logger.Info(String.Format("OnPowerEvent:{0} Enter", powerStatus.ToString()));
            	try
                {
            		// Every branch only breaks. The only effect of a power event here is the enter
            		// and exit log lines.
            		switch (powerStatus)
                	{
                    	case System.ServiceProcess.PowerBroadcastStatus.QuerySuspend:
                    		break;
                    	case System.ServiceProcess.PowerBroadcastStatus.QuerySuspendFailed:
                    		break;
                        case System.ServiceProcess.PowerBroadcastStatus.ResumeAutomatic:
                    		break;
                        case System.ServiceProcess.PowerBroadcastStatus.ResumeCritical:
                    		break;
                        case System.ServiceProcess.PowerBroadcastStatus.ResumeSuspend:
                    		break;
                        case System.ServiceProcess.PowerBroadcastStatus.Suspend:
                    		break;
                        default:
                            break;
                	}
            	}
            	finally
            	{
                    m_logger.Info(String.Format("OnPowerEvent:{0} Exit", powerStatus.ToString()));
            	}
            	// The base class result decides the reply to the power broadcast.
            	return base.OnPowerEvent(powerStatus);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) {
                    m_logger.Info("Exiting OnPowerEvent");
                }
            }
		}
		protected override void OnStart(string[] args)
		{
            if (m_logger.IsInfoEnabled) {
                m_logger.Info("Entering OnStart");
            }
            try
            {
                // A second start, including one arriving through OnContinue, disposes the previous
                // App first and then forces a collection before creating the new one.
                if (m_app != null)
                {
                    m_app.Dispose();
                    m_app = null;
                    GC.Collect();
                }

                // If the App constructor throws, m_app stays null, and the exception is only
                // logged below.
                m_app = new EVTADOR.VIRTUi.App();
            }
			catch (Exception e)
            {
            	HandleUnhandledException(e);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) {
                    m_logger.Info("Exiting OnStart");
                }
            }
		}

		protected override void OnStop()
		{
            if (m_logger.IsInfoEnabled) {
                m_logger.Info("Entering OnStop");
            }
            try
            {
                if (m_app != null)
                {
                    m_app.Dispose();
                    // Clearing the field lets a repeated stop or a later start skip disposing the
                    // same instance again.
                    m_app = null;
                }
            }
            catch (Exception e)
            {
                HandleUnhandledException(e);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) {
                    m_logger.Info("Exiting OnStop");
                }
            }
		}

		protected override void OnPause()
		{
            if (m_logger.IsInfoEnabled) {
                m_logger.Info("Entering OnPause");
            }
            try
            {
                // Pausing fully tears down the App, just as stopping does.
                OnStop();
            }
            finally
            {
                if (m_logger.IsInfoEnabled) {
                    m_logger.Info("Exiting OnPause");
                }
            }
		}
		
		protected override void OnContinue()
		{
            if (m_logger.IsInfoEnabled) {
                m_logger.Info("Entering OnContinue");
            }
            try
            {
                // OnStart never reads its argument array, so passing null is harmless.
                OnStart(null);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) {
                    m_logger.Info("Exiting OnContinue");
                }
            }
		}
	}
}
