using System.Reflection;
using log4net;
using EVTADOR.VIRTUi.Settings;

namespace EVTADOR.VIRTUi.Serial
{
    /// <summary>
    /// Serial link of the Edp port, set up from the Edp* communications settings.
    /// </summary>
    public class EdpCommunications : SerialCommunications, IEdpCommunications
    {
        private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly ICommunicationsSettings m_communicationsSettings;
        private EndOfLineTerminators m_terminator;

        public EdpCommunications(ICommunicationsSettings communicationsSettings)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering EdpCommunications");

            try
            {
                m_communicationsSettings = communicationsSettings;
                ReadSettings();
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting EdpCommunications");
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
                ReadSettings();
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

        private void ReadSettings()
        {
            SetPortSettings(m_communicationsSettings.EdpPort, m_communicationsSettings.EdpBaudRate,
                m_communicationsSettings.EdpParity, m_communicationsSettings.EdpStopBits,
                m_communicationsSettings.EdpDataBits);
            m_terminator = m_communicationsSettings.EdpTerminator;
        }
    }
}
