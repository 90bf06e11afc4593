using System.Reflection;
using log4net;
using EVTADOR.VIRTUi.Settings;

namespace EVTADOR.VIRTUi.Serial
{
    /// <summary>
    /// Serial link of an output port (EDP or printer): the port and its end-of-line terminator come
    /// from the communications settings and are read again by Reinitialize.
    /// </summary>
    public abstract class OutputCommunications : SerialCommunications
    {
        private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected readonly ICommunicationsSettings m_communicationsSettings;
        private EndOfLineTerminators m_terminator;

        protected OutputCommunications(ICommunicationsSettings communicationsSettings)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering OutputCommunications");

            try
            {
                m_communicationsSettings = communicationsSettings;
                m_terminator = ReadSettings();
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting OutputCommunications");
            }
        }

        /// <summary>
        /// Closes the port and rereads the settings; the next Open uses them.
        /// </summary>
        public void Reinitialize()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering Reinitialize");

            try
            {
                Close();
                m_terminator = ReadSettings();
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting Reinitialize");
            }
        }

        /// <summary>
        /// Gets the terminator as sent: CR LF or CR.
        /// </summary>
        public string ConvertedTerminator
        {
            get { return SettingsManager.GetTerminatorString(m_terminator); }
        }

        /// <summary>
        /// Gets the current EOL terminator.
        /// </summary>
        public EndOfLineTerminators Terminator
        {
            get { return m_terminator; }
        }

        /// <summary>
        /// Sets the port from the settings and returns the port's terminator.
        /// </summary>
        protected abstract EndOfLineTerminators ReadSettings();
    }
}
