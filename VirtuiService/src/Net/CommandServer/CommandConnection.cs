/*
 * Turns a raw byte stream from a TCP client into text commands ended by a carriage return, and
 * raises one CommandReceived event per command. HandleIncoming decodes each buffer as ASCII, can
 * echo it back, strips linefeeds and appends the text to m_commandBuffer. ExtractCommand then
 * takes every complete command out of that buffer, in order. Text without a carriage return stays
 * buffered between calls, so a command split across buffers is raised once its carriage return
 * arrives. m_lastCommand persists across calls so that a lone Ctrl+P line can replay the previous
 * command.
 */
using System;
using System.Text;
using log4net;

namespace EVTADOR.VIRTUi.Net.CommandServer 
{
    /// <summary>
    /// Event data for one extracted command: the text before the carriage return, or the recalled
    /// text when the line was Ctrl+P.
    /// </summary>
    public class CommandReceivedEventArgs : EventArgs
    {
        #region Private Members

        private string m_command;

        #endregion

        #region Public Instance Constructors

        public CommandReceivedEventArgs(string command)
        {
            m_command = command;
        }

        #endregion


        #region Public Properties

        public string Command
        {
            get
            {
                return m_command;
            }
        }
        #endregion
    }

    public class CommandConnection : Connection, ICommandConnection
    {
        #region Private Members

        private static readonly ILog m_logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Accumulates decoded text across calls until a carriage return completes a command; only
        /// ExtractCommand removes text from it.
        /// </summary>
        private StringBuilder m_commandBuffer = new StringBuilder();

        /// <summary>
        /// The last command issued is invoked with the Control key plus the character "P".
        /// A received Ctrl+P command is replaced with the last command issued.
        /// </summary>
        private string m_lastCommand = string.Empty;

        /// <summary>
        /// When true, received text and recalled commands are sent back to the client.
        /// </summary>
        private bool m_echo;

        /// <summary>
        /// CommandReceived Event
        /// </summary>
        public event CommandReceivedEventHandler CommandReceived;

        #endregion


        #region Private Methods
        /// <summary>
        /// Handles each received buffer. Example: buffers "R" and then "W\r\n" leave "R" and then
        /// "RW\r" in m_commandBuffer, so the single command "RW" is raised on the second call.
        /// </summary>
        protected override void HandleIncoming(byte[] incomingBuffer)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering HandleIncoming");
            }

            try
            {
                string incomingMessage = System.Text.Encoding.ASCII.GetString(incomingBuffer, 0, incomingBuffer.Length);

                // The echo is the decoded text as received, sent before linefeeds are removed.
                if (m_echo)
                {
                    Send(incomingMessage);
                }

                // Remove the linefeeds
                m_commandBuffer.Append(incomingMessage.Replace("\n", ""));

                // Identify a command (i.e. RW) terminated by a carrige return
                ExtractCommand();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting HandleIncoming");
                }
            }
        }

        /// <summary>
        /// Handlers run synchronously on the thread that called HandleIncoming, before
        /// ExtractCommand removes the command from the buffer.
        /// </summary>
        protected virtual void OnCommandReceived(CommandReceivedEventArgs e)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering OnCommandReceived");
            }

            try
            {
                if (CommandReceived != null)
                {
                    CommandReceived(this, e);
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting OnCommandReceived");
                }
            }
        }

        private void ExtractCommand()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering ExtractCommand");
            }

            try
            {
                string commandBuffer = m_commandBuffer.ToString();

                // Every carriage return in the buffer is handled on each call. If one packet
                // holds "A\rB\r", "A" and then "B" are raised.
                int CRPos = commandBuffer.IndexOf("\r", 0);

                while (CRPos >= 0)
                {
                    string command = commandBuffer.Substring(0, CRPos);

                    // \x10 is the Ctrl+P character. Example: after "RW" has been raised, a line
                    // holding only Ctrl+P raises "RW" again; if no command has been seen yet, the
                    // recalled value is the empty initial m_lastCommand.
                    if (command == "\x10")
                    {
                        command = m_lastCommand;
                        if (m_echo)
                        {
                            Send(command);
                        }
                    }
                    // Stored after the Ctrl+P substitution, so repeated Ctrl+P lines keep
                    // replaying the same original command.
                    m_lastCommand = command;

                    OnCommandReceived(new CommandReceivedEventArgs(command));

                    // Removal happens only after the handlers return; if a handler throws, this
                    // line is skipped and the command is raised again on the next call. For the
                    // buffer "A\rB" with CRPos 1, this removes two characters and leaves "B".
                    m_commandBuffer.Remove(0, CRPos + 1);

                    // Caps what is kept: if more than 500 characters remain after a command is
                    // removed, the remainder is discarded.
                    if (m_commandBuffer.Length > 500)
                    {
                        m_commandBuffer = new StringBuilder();
                    }

                    // The string copy is refreshed because m_commandBuffer may have been shortened
                    // or replaced just above.
                    commandBuffer = m_commandBuffer.ToString();
                    CRPos = commandBuffer.IndexOf("\r", 0);
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting ExtractCommand");
                }
            }
        }
        #endregion

        #region Public Instance Constructors

        /// <summary>
        /// The echo setting is fixed for the life of the connection.
        /// </summary>
        public CommandConnection(CustomTcpClient client, bool echo) : base(client)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering CommandConnection");
            }

            try
            {
                m_echo = echo;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting CommandConnection");
                }
            }
        }
        #endregion
    }
}
