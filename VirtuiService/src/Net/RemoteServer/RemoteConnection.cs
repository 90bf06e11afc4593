/*
 * Turns a byte stream from a client connection into carriage-return-terminated text commands and
 * raises CommandReceived once per complete command. Received bytes arrive through the
 * HandleIncoming override, which decodes them as ASCII, drops line feeds and appends the text to a
 * shared buffer. ExtractCommand then splits complete commands off the front of that buffer,
 * leaving any partial command there for the next read.
 */
using System;
using System.Reflection;
using System.Text;

using log4net;
using EVTADOR.VIRTUi.Net.CommandServer;

namespace EVTADOR.VIRTUi.Net.RemoteServer
{
	public class RemoteConnection : Connection
	{
		public event CommandReceivedEventHandler CommandReceived;

		#region Data Members

		private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		// buffer that will be used to assemble commands being received
		private StringBuilder m_commandBuffer = new StringBuilder();
		
		#endregion
		
		#region Constructors & Finalizers

		public RemoteConnection(CustomTcpClient client) : base(client, -1)
		{

		}

		#endregion

		#region Methods

		protected override void HandleIncoming(Byte[] incomingBuffer)
		{
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering HandleIncoming");

            try
            {
                String commandString = Encoding.ASCII.GetString(incomingBuffer, 0, incomingBuffer.Length);
                // Line feeds are removed so that only \r ends a command; for example "AB\r\nCD"
                // becomes "AB\rCD".
                m_commandBuffer.Append(commandString.Replace("\n", ""));
                ExtractCommand();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting HandleIncoming");
            }
        }

        protected virtual void OnCommandReceived(CommandReceivedEventArgs e)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering OnCommandReceived");

            try
            {
                // Handlers run synchronously, before the command is removed from the buffer.
                if (CommandReceived != null)
                    CommandReceived(this, e);
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting OnCommandReceived");
            }
        }

        private void ExtractCommand()
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering ExtractCommand");

            try
            {
                String tempString = m_commandBuffer.ToString();
                Int32 commandEndIndex = tempString.IndexOf("\r");
                while (commandEndIndex >= 0)
                {
                    String commandString = tempString.Substring(0, commandEndIndex);
                    OnCommandReceived(new CommandReceivedEventArgs(commandString));
                    // Drops the command and its \r, so "AB\rCD" leaves "CD" waiting for its own
                    // \r.
                    m_commandBuffer.Remove(0, commandEndIndex + 1);

                    // Check for runaway extraction
                    if(m_commandBuffer.Length > 500)
                        m_commandBuffer = new StringBuilder();

                    // Rescans the shortened buffer so that several commands arriving in one read
                    // are each raised in order; if more than 500 characters remained after a
                    // command, the buffer was emptied and that text is lost.
                    tempString = m_commandBuffer.ToString();
                    commandEndIndex = tempString.IndexOf("\r");
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting ExtractCommand");
            }
  		}
		#endregion
	}
}
