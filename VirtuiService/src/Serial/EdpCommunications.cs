using EVTADOR.VIRTUi.Settings;

namespace EVTADOR.VIRTUi.Serial
{
    /// <summary>
    /// Serial link of the Edp port, set up from the Edp* communications settings.
    /// </summary>
    public class EdpCommunications : OutputCommunications, IEdpCommunications
    {
        public EdpCommunications(ICommunicationsSettings communicationsSettings)
            : base(communicationsSettings)
        {
        }

        protected override EndOfLineTerminators ReadSettings()
        {
            SetPortSettings(m_communicationsSettings.EdpPort, m_communicationsSettings.EdpBaudRate,
                m_communicationsSettings.EdpParity, m_communicationsSettings.EdpStopBits,
                m_communicationsSettings.EdpDataBits);
            return m_communicationsSettings.EdpTerminator;
        }
    }
}
