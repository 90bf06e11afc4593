using System;
using System.Threading;
using System.Windows.Forms;

namespace EVTADOR.Windows.Forms
{
	/// <summary>
	/// The SplashScreenController class provides static methods for controlling the display of a <see cref="SplashForm"></see>.
	/// </summary>
	public sealed class SplashScreenController
	{
		//private constructor to prevent instantiating the class
		private SplashScreenController( ){ }

		static Thread m_splashThread;
		static SplashForm m_splashForm;
		static int m_maxDisplayTime;

		private static void ShowForm( )
		{
			// On the first call from the spawned thread no invoke is needed; ShowDialog then runs
			// its own message loop on that thread and returns only when the form closes.
			if (!m_splashForm.InvokeRequired )
			{
				// If it doesn't require invoking, it must be in the spawned thread. 
				// This is a smart form and will close on a timer.
				// Hide clears m_splashForm while this thread is still running, so a local is used.
				SplashForm splashForm = m_splashForm;
				splashForm.MaximumDisplayTime = m_maxDisplayTime;
				splashForm.ShowDialog();
				// These lines run only after ShowDialog returns, that is after the form has
				// closed.
				splashForm.Refresh();
				
				// Now that we're fully drawn, spin a few messages to allow the window
				// to finish drawing itself in the alloted time.
				for( int i = 0 ; i < 12 ; ++i )
					Application.DoEvents();
			}
			else
			{
				MethodInvoker method = new MethodInvoker( ShowForm );
				m_splashForm.Invoke( method );
			}
		}

		/// <summary>
		/// Shows a splash screen (a form) on a dedicated thread.
		/// </summary>
		/// <param name="splashScreen">The splash screen form to display.</param>
		/// <param name="maxDisplayTime">A fail-safe so the splash screen doesn't go away prematurely.</param>
		/// <exception cref="InvalidOperationException">An exception is thrown if a splash screen is already visible.</exception>
		public static void Show( SplashForm splashScreen , int maxDisplayTime )
		{
			//make sure it's only launched once.
			if(m_splashThread != null)
				throw new InvalidOperationException( "The splash screen is already visible." );

			m_splashThread = new Thread( new ThreadStart( ShowForm ) );
			m_splashThread.Name = "SplashScreenWorker";
			// A background thread does not keep the process alive if the splash is never hidden.
			m_splashThread.IsBackground = true;
			// The form and time are stored before Start so ShowForm sees them at once.
			m_splashForm = splashScreen;
			m_maxDisplayTime = maxDisplayTime;
			m_splashThread.Start();
		}

		/// <summary>
		/// Hides the SplashScreen form. This works better for full screen apps
		/// that MinimizeToSystemTray.
		/// </summary>
		public static void Hide()
		{
			//To close it - use InvokeRequired and Invoke on the m_splashForm.
			HideSplashInvoker invoker = new HideSplashInvoker( m_splashForm.HideSplashScreen );

			try
			{
				// Any failure during the cross-thread hide is swallowed, for example when the form
				// has already closed itself.
				m_splashForm.Invoke( invoker );
			}
			catch
			{
			}

			// The thread field is never cleared here, so a second Show still throws after Hide.
			m_splashForm = null;
		}

		/// <summary>
		/// Will set the status message in the splashscreen thats active.
		/// </summary>
		/// <param name="message">The message your want.</param>
		public static void SetStatusMessage( string message )
		{
			// Status updates are silently ignored when no splash form is set, including after
			// Hide.
			if( m_splashForm != null ) 
			{
				m_splashForm.SetStatus( message );
			}
		}
	
	
	
	} //end of class
} //end of namespace
