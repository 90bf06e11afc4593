/*
 * Entry point for the Windows service, which registers a process-wide unhandled exception handler
 * and then runs the service. Any unhandled exception other than ThreadAbortException is logged as
 * fatal and ends the process with exit code 1.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using log4net;
using EVTADOR.VIRTUi.VirtuiService;

namespace EVTADOR.VIRTUi
{
	public class Program
	{
		private static readonly log4net.ILog m_logger = log4net.LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

		public static void Main()
		{
			// Registered before ServiceBase.Run so that failures on any thread during the
			// service's lifetime reach the handler.
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnUnhandledException);
			ServiceBase.Run(new ServiceBase[] { new Service() });
		}

		private static void HandleUnhandledException(object o)
		{
			try
			{
				Exception exc = o as Exception;
				if (exc != null)
				{
					// Argument {0} is a carriage return, so the message and the stack trace land
					// on separate lines.
					string message = string.Format(CultureInfo.InstalledUICulture,
					                               "An error has occurred: {0} {0} {1} {0} {0} {2}", "\r", exc.Message,
					                               exc.StackTrace);
					m_logger.Fatal(message, exc);
				}

				Environment.Exit(1);
			}
			catch (Exception exc)
			{
				// If logging fails, the error goes to Trace, and the exit still happens in the
				// finally block.
				try
				{
					Trace.WriteLine(exc);
					m_logger.Fatal("", exc);
				}
				finally
				{
					Environment.Exit(1);
				}
			}
		}

		private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			if (!(e.ExceptionObject is ThreadAbortException))
			{
				HandleUnhandledException(e.ExceptionObject);
			}
		}
	}
}
