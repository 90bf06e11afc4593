/*
 * Sets up the printer's serial link: the base constructor and Reinitialize both call ReadSettings,
 * which loads the Printer* port fields and returns the printer terminator.
 */
using EVTADOR.VIRTUi.Settings;

namespace EVTADOR.VIRTUi.Serial
{
    /// <summary>
    /// Serial link of the printer port, set up from the Printer* communications settings.
    /// </summary>
    public class PrinterCommunications : OutputCommunications, IPrinterCommunications
    {
        public PrinterCommunications(ICommunicationsSettings communicationsSettings)
            : base(communicationsSettings)
        {
        }

        /// <summary>
        /// Runs from the base constructor after m_communicationsSettings is assigned, and again on
        /// each Reinitialize.
        /// </summary>
        protected override EndOfLineTerminators ReadSettings()
        {
            SetPortSettings(m_communicationsSettings.PrinterPort, m_communicationsSettings.PrinterBaudRate,
                m_communicationsSettings.PrinterParity, m_communicationsSettings.PrinterStopBits,
                m_communicationsSettings.PrinterDataBits);
            return m_communicationsSettings.PrinterTerminator;
        }
    }
}
