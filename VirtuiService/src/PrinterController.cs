/*
 * Streams weight readings from one configured scale to the printer port and sends ticket text to
 * the same port. The constructor opens the port unless the printer port setting is NONE, reads the
 * terminator and stream scale, and keeps both current through the comm settings events. Stop and
 * start stream commands flip a shared flag. The WeightAvailable handler checks that flag before
 * formatting each reading with the repository's formatter and sending it. Send failures during
 * streaming are logged and reported through StreamingError instead of reaching the scale, while
 * Close, Dispose and Reinitialize manage the port's lifetime.
 */
using System;
using System.Reflection;
using log4net;
using EVTADOR.VIRTUi.Formatters;
using EVTADOR.VIRTUi.Scale;
using EVTADOR.VIRTUi.Serial;
using EVTADOR.VIRTUi.Settings;

namespace EVTADOR.VIRTUi
{
	public class PrinterController : IPrinterController, IDisposable
	{
		private readonly ICommandHandler m_commandHandler;
		private readonly ICommunicationsSettings m_commSettings;
		private readonly IPrinterCommunications m_communications;
		private readonly IIndicator m_indicator;
		private static readonly ILog m_logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
		private IScaleController m_scale;
		private readonly ISettingsManager m_settings;
		private readonly IStreamFormatterRepository m_streamFormatterRepository;
		/// <summary>
		/// One-based scale number; zero or less means no scale is streamed.
		/// </summary>
		private int m_streamScale;
		/// <summary>
		/// Starts true, so streaming is on until a stop stream command arrives.
		/// </summary>
		private bool m_streamToggleCommand = true;
		private EndOfLineTerminators m_terminator;

		///<summary>
		///Fires when there is an error in the streaming process.
		///</summary>
		public event EventHandler StreamingError;

		public PrinterController(ISettingsManager settingsManager, ICommunicationsSettings commSettings,
		                         IPrinterCommunications communications, IIndicator indicator,
		                         ICommandHandler commandHandler, IStreamFormatterRepository streamFormatterRepository)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering PrinterController");
			}
			try
			{
				if (settingsManager == null)
				{
					throw new ArgumentNullException("settingsManager can not be null.");
				}
				if (commSettings == null)
				{
					throw new ArgumentNullException("commSettings can not be null.");
				}
				if (communications == null)
				{
					throw new ArgumentNullException("communications can not be null.");
				}
				if (indicator == null)
				{
					throw new ArgumentNullException("indicator can not be null.");
				}
				if (commandHandler == null)
				{
					throw new ArgumentNullException("commandHandler can not be null.");
				}
				if (streamFormatterRepository == null)
				{
					throw new ArgumentNullException("streamFormatterRepository can not be null.");
				}

				m_communications = communications;
				m_indicator = indicator;
				m_streamFormatterRepository = streamFormatterRepository;

				//Keep a reference to the commSettings object
				m_commSettings = commSettings;
				m_settings = settingsManager;

				//Don't init the comm port if the printer port is set to NONE
				if (string.Compare(m_commSettings.PrinterPort, "NONE", true) != 0)
				{
					if (!InitCommPort())
					{
						// Thrown inside the try so the exit log still runs; none of the event
						// handlers below get attached in that case.
						throw new CommunicationsException(
							"Unable to open Printer communications port.\r\nPlease check port settings and try again.");
					}
				}

				//Whenever settings change, read in the new settings
				m_commSettings.CommSettingsChanged += (sender, e) =>
				                                      {
				                                      	// This handler only updates the terminator used for
				                                      	// later streamed readings.
				                                      	m_terminator = m_commSettings.PrinterTerminator;
				                                      };

				m_commSettings.CommFunctionsChanged += (sender, e) =>
				                                       {
				                                       	m_streamScale = m_commSettings.PrinterStreamScale;
				                                       };

				// The initial values are read after the handlers are attached, so a change made
				// between the two steps is not lost.
				m_streamScale = m_commSettings.PrinterStreamScale;
				m_terminator = m_commSettings.PrinterTerminator;


				m_commandHandler = commandHandler;

				//Hook up some Command Handling events
				m_commandHandler.StopStream += (sender, e) =>
				{
					m_streamToggleCommand = false;
				};

				m_commandHandler.StartStream += (sender, e) =>
				{
					m_streamToggleCommand = true;
				};

				//Get a reference to the scale controller that matches the current StreamScale
				//then add a commands handler for weight available events
				if (m_streamScale > 0)
				{
					// Converts the one-based setting to an index: a stream scale of 2 picks
					// ScaleControllers[1]. The scale is chosen once here; a later
					// PrinterStreamScale change updates m_streamScale, which the handler tests,
					// but not m_scale.
					m_scale = m_indicator.ScaleControllers[m_streamScale - 1];

					m_scale.WeightAvailable += (sender, e) =>
					                           {
					                           	if (m_communications != null)
					                           	{
					                           		try
					                           		{
					                           			// A reading is sent while the configured stream scale
					                           			// is above zero and streaming has not been stopped by
					                           			// the Stop stream command.
					                           			if ((m_streamScale > 0) && m_streamToggleCommand)
					                           			{
					                           				// The formatter is fetched from the repository for
					                           				// each reading and given the current terminator.
					                           				m_communications.Send(m_streamFormatterRepository.GetFormatter().
					                           				                      	Format(m_scale, m_terminator));
					                           			}
					                           		}
					                           		catch (Exception exc)
					                           		{
					                           			// Catching here keeps a send failure from reaching
					                           			// whatever raised WeightAvailable; listeners learn
					                           			// of it through StreamingError instead.
					                           			m_logger.Error("", exc);
					                           			OnStreamingError(EventArgs.Empty);
					                           		}
					                           	}
					                           };
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting PrinterController");
				}
			}
		}

		protected void OnStreamingError(EventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering OnStreamingError");
			}
			try
			{
				if (StreamingError != null)
				{
					StreamingError.Invoke(this, e);
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting OnStreamingError");
				}
			}
		}

		/// <summary>
		/// Init the Comm Port for this instance.
		/// </summary>
		/// <returns>boolean</returns>
		private bool InitCommPort()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering InitCommPort");
			}
			try
			{
				// A false return from Open still counts as success when the port reports that it
				// is already open.
				if (!(m_communications.Open()))
				{
					if (m_communications.IsOpen)
					{
						return true;
					}

					return false;
				}
				return true;
			}
			catch (Exception exc)
			{
				// Exceptions from Open are logged and turned into false, which makes the
				// constructor throw CommunicationsException.
				m_logger.Error("", exc);
				return false;
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting InitCommPort");
				}
			}
		}

		public void Close()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering Close");
			}
			try
			{
				if (m_communications != null)
				{
					// Closing is skipped when the port is not open.
					if (m_communications.IsOpen)
					{
						m_communications.Close();
					}
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting Close");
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
				// Close runs before the port object is disposed, and any exception from either
				// step is caught and not rethrown.
				Close();
				if (m_communications != null)
				{
					m_communications.Dispose();
				}
			}
			catch(Exception)
			{
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting Dispose");
				}
			}
		}

		public void PrintTicket(string ticketText)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering PrintTicket");
			}
			try
			{
				// Sends the text as given; no terminator is added here.
				m_communications.Send(ticketText, false);
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting PrintTicket");
				}
			}
		}
		public void Reinitialize()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering Reinitialize");
			}
			try
			{
				// Reinitializes the port, then reopens it if it ended up closed; errors are only
				// logged, so the call returns normally even when it fails.
				m_communications.Reinitialize();
				if(!m_communications.IsOpen)
				{
					m_communications.Open();
				}
			}
			catch (Exception exc)
			{
				m_logger.Error(exc);
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting Reinitialize");
				}
			}
		}
	}
}
