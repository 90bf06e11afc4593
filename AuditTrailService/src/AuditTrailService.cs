/*
 * Runs as a Windows service that, when started, opens a named IPC remoting channel and publishes
 * AuditTrailManager as a single shared remote object, logging through log4net, which reloads its
 * configuration when the file changes. Main hooks a process-wide unhandled-exception handler
 * before handing control to the service controller. That handler logs the failure as fatal and
 * ends the process with exit code 1. OnStop does nothing, so the channel and object stay published
 * until the process ends.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.ComponentModel;
using System.Security.Principal;
using System.ServiceProcess;
using System.Collections;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using AuditTrailServer;
using log4net;
using log4net.Config;

[assembly: XmlConfigurator(Watch = true)]

namespace AuditTrailService
{
	public class AuditTrailService : System.ServiceProcess.ServiceBase
	{
        //----------------------------------------
        // Instance Variables
        //----------------------------------------
        private static readonly ILog m_logger = LogManager.GetLogger( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType );
        private System.ComponentModel.Container components = null;

        //----------------------------------------
        // Construction
        //----------------------------------------
		public AuditTrailService()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

        //----------------------------------------
        // Public Methods
        //----------------------------------------
		[System.STAThread]
		static void Main(string[] args)
		{
            // Hooked before Run so that a failure on any thread, including during startup, is
            // logged and ends the process.
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;

			System.ServiceProcess.ServiceBase.Run(new AuditTrailService());
		}

        //----------------------------------------
        // Private Methods
        //----------------------------------------
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.CanShutdown = true;
			this.ServiceName = "AuditTrailService";
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

		/////
		// Service Overrides
		/////
		protected override void OnStart(string[] args)
		{
			if (m_logger.IsInfoEnabled)
				m_logger.Info( "Entering OnStart" );

			try
			{
				//Both the client and the server must be able to use serialized reference types
				BinaryServerFormatterSinkProvider binaryServerFormatterSinkProvider =
					new BinaryServerFormatterSinkProvider();
				// Low limits which types the binary formatter will deserialize from incoming
				// calls.
				binaryServerFormatterSinkProvider.TypeFilterLevel = TypeFilterLevel.Low;

				IDictionary properties = new Hashtable();
				properties["portName"]  = "server";
				properties["name"]  = "AuditTrail";
				// The World SID is translated to its local account name, such as "Everyone" on an
				// English system, so the group name matches whatever language Windows uses.
				SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
				NTAccount ntAccount = sid.Translate(typeof(NTAccount)) as NTAccount; 
				properties["authorizedGroup"] = ntAccount.Value;
				// A secure channel authenticates callers, and impersonation runs each call under
				// the caller's identity.
				properties["impersonate"] = true;
				properties["secure"] = true;

				// A second call in the same process would throw, because a channel named
				// "AuditTrail" would already be registered.
				ChannelServices.RegisterChannel(new IpcServerChannel(properties, binaryServerFormatterSinkProvider),false);

				RemotingConfiguration.ApplicationName = "AuditTrail";
				// Singleton mode means one AuditTrailManager instance serves every client and
				// call.
				RemotingConfiguration.RegisterWellKnownServiceType(
					typeof(AuditTrailManager),
					"AuditTrailManager.rem",
					WellKnownObjectMode.Singleton);
			}
			finally
			{
				// Runs even when setup throws, and the exception still propagates so the service
				// fails to start.
				if (m_logger.IsInfoEnabled)
					m_logger.Info( "Exiting OnStart" );
			}
		}

		/// <summary>
		/// No cleanup; the channel registered in OnStart is left in place.
		/// </summary>
		protected override void OnStop()
		{
		}

        /// <summary>
        /// Catch unhandled exceptions, log them.
        /// </summary>
        private static void OnUnhandledException( object sender, UnhandledExceptionEventArgs e )
        {
            // Thread aborts are ignored so that they do not end the whole process.
            if( !(e.ExceptionObject is System.Threading.ThreadAbortException) )
            {
               HandleUnhandledException( e.ExceptionObject );
            }
        }

        /// <summary>
        /// Catch unhandled exceptions, log them and exit.
        /// </summary>
        private static void HandleUnhandledException( Object o )
        {
            try
            {
                if (o is Exception)
                {
                    Exception e = (Exception)o;
                    // With "\r" as {0}, this yields "An error has occurred: \r \r message \r \r
                    // trace".
                    string s = string.Format(
                       CultureInfo.InstalledUICulture,
                       "An error has occurred: {0} {0} {1} {0} {0} {2}",
                       "\r",
                       e.Message,
                       e.StackTrace);

                    m_logger.Fatal(s, e);
                }
                // Also reached when the thrown object is not an Exception, in which case nothing
                // is logged.
                Environment.Exit(1);
            }
            catch (Exception e)
            {
                // If formatting or logging fails, a plainer log call is tried, and the finally
                // block still exits the process.
                try
                {
                    m_logger.Fatal(e.ToString());
                }
                finally
                {
                    Environment.Exit(1);
                }
            }
        }
	}
}
