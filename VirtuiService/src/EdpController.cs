/*
 * Bridges an EDP communications link to the scale system by turning each received packet into a
 * command reply and sending weight readings as a stream. The constructor checks its dependencies,
 * opens the port unless it is set to NONE, and then hooks events. Replies come from the command
 * handler and get the link's terminator on both sides. Stream frames come from the formatter using
 * the terminator held in settings. Settings events keep the stream number and terminator current.
 * The command handler's stop and start events switch streaming off and on. Close and Dispose
 * release the port.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using log4net;
using EVTADOR.VIRTUi.Formatters;
using EVTADOR.VIRTUi.Scale;
using EVTADOR.VIRTUi.Serial;
using EVTADOR.VIRTUi.Settings;

namespace EVTADOR.VIRTUi
{
    /// <summary>
    /// Encapsulates EDP logic and the use of a communications object
    /// Note that this does not inherit from controller since there is
    /// not a separate thread for EDP handling (handled by communications at this time)
    /// </summary>
    public class EdpController : IDisposable, IEdpController
    {
        private readonly ICommandHandler m_commandHandler;
        private readonly IEdpCommunications m_communications;
        private readonly IIndicator m_indicator;
        /// <summary>
        /// Chosen once in the constructor from the configured stream number and never replaced,
        /// even when settings change later.
        /// </summary>
        private EVTADOR.VIRTUi.Scale.IScaleController m_scale;
        private readonly ICommunicationsSettings m_settings;
        private readonly IStreamFormatterRepository m_streamFormatter;
        private int m_streamScale;
        /// <summary>
        /// Starts true, so weight streaming is on from construction until the command handler
        /// raises StopStream.
        /// </summary>
        private bool m_streamToggleCommand = true;
        /// <summary>
        /// Used only for stream frames; command replies take their terminator from the
        /// communications object instead.
        /// </summary>
        private EndOfLineTerminators m_terminator;
        private static readonly ILog m_logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Raised when an error occurs while streaming
        /// </summary>
        public event EventHandler StreamingError;

		/// <summary>
		/// Construct with communications, settings and command handler
		/// </summary>
		/// <param name="settings"></param>
		/// <param name="communications"></param>
		/// <param name="indicator"></param>
		/// <param name="commandHandler"></param>
		/// <param name="streamFormatter"></param>
        public EdpController(ICommunicationsSettings settings, IEdpCommunications communications,
            IIndicator indicator, ICommandHandler commandHandler, IStreamFormatterRepository streamFormatter)
		{
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering EdpController");

            try
            {
                if(settings == null)
                {
                    throw new ArgumentNullException("settings can not be null.");
	        	}
                
                if(communications == null)
                {
                    throw new ArgumentNullException("communications can not be null.");
		        }
                
                if(indicator == null)
                {
                  throw new ArgumentNullException("indicator can not be null.");
                } 

                if(commandHandler == null)
                {
                    throw new ArgumentNullException("commandHandler can not be null.");
                }

                if (streamFormatter == null)
                {
                    throw new ArgumentNullException("streamFormatter can not be null.");
                }

                // Fields are assigned only after every argument has passed its null check, so a
                // failed check leaves nothing half set.
                m_communications = communications;
                m_indicator = indicator;
                m_streamFormatter = streamFormatter;
                m_settings = settings;

                // init comm port if needed
                if(string.Compare(m_settings.EdpPort, "NONE", true) != 0)
                {
                    // A port name of NONE, in any letter case, skips opening the port, but the
                    // packet handler below is still attached.
                    if (!InitCommPort())
                    {
                        throw new CommunicationsException("Unable to open EDP communications port.\r\nPlease check port settings and try again.");
                    }
                }

                // subscribe to our receive data events
                m_communications.ReceivedPacket += ((sender, e) =>
                {
                    // decode incoming msg
                    string incoming = DecodeIncoming(e.PacketData).ToUpper(CultureInfo.InvariantCulture).Replace("\r", "");
                
                    // send proper response
                    if (incoming.Length > 0)
                    {
                        // The handler field is assigned further down the constructor, and the
                        // lambda reads it when a packet arrives, so this check skips the reply for
                        // any packet that arrives before then.
                        if (m_commandHandler != null)
                        {
                            this.m_communications.Send(WrapResponse(m_commandHandler.ExecuteCommand(incoming)));
                        }
                    }
                    else
                    {
                        // received an invalid command
                        if (m_commandHandler != null)
                        {
                            // A packet that decodes to nothing once carriage returns are removed,
                            // for example a lone "\r", gets the handler's error response instead
                            // of running a command.
                            this.m_communications.Send(WrapResponse(m_commandHandler.ErrorResponse));
                        }
                    }
                });

                // subscribe to the settings changed event so the terminator stays current
                m_settings.CommSettingsChanged += ((sender, e) =>
                {
                    // Keeps the stream terminator in step with settings, so the next weight frame
                    // uses the new value.
                    m_terminator = m_settings.EdpTerminator;
                });

                m_settings.CommFunctionsChanged += ((sender, e) =>
                {
                    // Only the number is refreshed. Zero stops frames from being sent, but any
                    // value above zero keeps streaming the scale that was subscribed at
                    // construction.
                    m_streamScale = m_settings.EdpStreamScale;
                });

                // init settings
                m_streamScale = m_settings.EdpStreamScale;
                m_terminator = m_settings.EdpTerminator;

				// Assigned after the packet handler is attached; until this line the null checks
				// in that handler suppress replies.
				m_commandHandler = commandHandler;
                m_commandHandler.StopStream += ((sender, e) =>
                {
                    m_streamToggleCommand = false;
                });

                m_commandHandler.StartStream += ((sender, e) =>
                {
                    m_streamToggleCommand = true;
                });

                // Subscribe to weight streaming
                if (m_streamScale > 0)
                {
                    // The stream number counts from one, so a setting of 2 selects
                    // ScaleControllers[1]. Zero or less leaves the scale field unset and
                    // subscribes nothing.
                    m_scale = m_indicator.ScaleControllers[(m_streamScale - 1)];

                    m_scale.WeightAvailable += ((sender, e) =>
                    {
                        if (m_communications != null)
                        {
                            try
                            {
                                // A reading is sent while the configured stream scale is above zero
                                // and streaming has not been stopped by the Stop stream command.
                                if ((m_streamScale > 0) && (m_streamToggleCommand == true))
                                {
                                    // The formatter is fetched from the repository on every
                                    // reading, so a formatter change takes effect on the next
                                    // frame.
                                    m_communications.Send(m_streamFormatter.GetFormatter().Format(m_scale, m_terminator));
                                }
                            }
                            catch (Exception ex)
                            {
                                // The error is logged and reported through StreamingError instead
                                // of being thrown back into the scale's event raiser.
                                m_logger.Error("", ex);
                                OnStreamingError(EventArgs.Empty);
                            }
                        }
                    });
                }
            }
			finally
			{
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting EdpController");
            }
        }

        /// <summary>
        /// Raise the StreamingError event
        /// </summary>
        /// <param name="e"></param>
        protected void OnStreamingError(EventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering OnStreamingError");

            try
            {
                if (StreamingError != null) StreamingError(this, e);
            }
			finally
			{
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting OnStreamingError");
            }
        }

        /// <summary>
        /// Decode bytes to string
        /// </summary>
        /// <param name="incoming"></param>
        /// <returns></returns>
        private static string DecodeIncoming(byte[] incoming)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering DecodeIncoming");

            try
            {
                // Decodes the bytes as ASCII. Both callers trim and upper-case the result before
                // using it.
                return Encoding.ASCII.GetString(incoming, 0, incoming.Length) ?? string.Empty;
            }
			finally
			{
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting DecodeIncoming");
            }
        }

        /// <summary>
        /// Open the comm port
        /// </summary>
        /// <returns>True if successful, otherwise false</returns>
        private bool InitCommPort()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering InitCommPort");

            try
            {
                // If Open reports false, the port's IsOpen state decides the result, so a port
                // that is already open still counts as success. Any exception returns false.
                if (m_communications.Open())
                {
                    return true;
                }

                return m_communications.IsOpen;
	        }
            catch (Exception ex)
            {
                m_logger.Error("", ex);
                return false;
            }
			finally
			{
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting InitCommPort");
            }
        }

        /// <summary>
        /// Wraps responses w/ terminator
        /// </summary>
        /// <param name="outgoing"></param>
        /// <returns></returns>
        private string WrapResponse(string outgoing)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering WrapResponse");

            try
            {
                // Puts the link's terminator before and after the reply. With a terminator of
                // "\r\n", "OK" becomes "\r\nOK\r\n".
                return (m_communications.ConvertedTerminator) + outgoing + (m_communications.ConvertedTerminator);
            }
			finally
			{
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting WrapResponse");
            }
        }

        /// <summary>
        /// Close communications
        /// </summary>
        public void Close()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering Close");

            try
            {
                // Close is skipped when the port is not open, so calling it more than once only
                // closes the port the first time.
                if ((m_communications != null) && (m_communications.IsOpen == true))
                {
                    m_communications.Close();
                }
            }
			finally
			{
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting Close");
            }
        }

        /// <summary>
        /// Dispose of the object
        /// </summary>
        public void Dispose()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering Dispose");

            try
            {
                // Close runs before Dispose, and errors from either step are swallowed.
                Close();

                if (m_communications != null)
                {
                    m_communications.Dispose();
                }
            }
			catch(Exception)
			{
				// ignore any errors
			}
			finally
			{
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting Dispose");
            }
        }

        #region IEdp Members

        /// <summary>
        /// Prints the specified ticket test
        /// </summary>
        /// <param name="ticketText">The ticket text.</param>
        public void PrintTicket(string ticketText)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering PrintTicket");

            try
            {
                // The ticket text goes straight to the link without the terminators that
                // WrapResponse adds to command replies.
                m_communications.Send(ticketText, false);
            }
        	finally
        	{
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting PrintTicket");
        	}
        }

        /// <summary>
        /// Reinitializes communications
        /// </summary>
        public void Reinitialize()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering Reinitialize");

            try
            {
                m_communications.Reinitialize();

                // Opens the port only if reinitializing left it closed. The result of Open is not
                // checked, and any exception is only logged.
                if (!m_communications.IsOpen)
                {
                    m_communications.Open();
                }
            }
            catch(Exception ex)
            {
                m_logger.Error(ex);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting Reinitialize");
            }
        }

        #endregion
    }
}
