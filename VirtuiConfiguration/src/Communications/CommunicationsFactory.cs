/*
 * Builds the indicator link described by the stored settings. Numeric parity and stop-bit codes
 * are mapped to System.IO.Ports enums, then the communication type picks a serial or TCP
 * implementation, and either one is handed the optional log writer.
 */
using System.IO;
using System.IO.Ports;
using EVTADOR.VIRTUi.Settings;

namespace EVTADOR.VIRTUi.Communications
{
	public class CommunicationsFactory : ICommunicationsFactory
	{

        private readonly ICommunicationsSettings m_communicationsSettings;

        public CommunicationsFactory(ICommunicationsSettings communicationsSettings)
        {
            m_communicationsSettings = communicationsSettings;
        }

	    /// <summary>
	    /// Same as the overload below but with no comm log, so no traffic is written anywhere.
	    /// </summary>
	    public IIndicatorCommunications GetCommunications()
	    {
	        return GetCommunications(null);
	    }

	    public IIndicatorCommunications GetCommunications(StreamWriter commLogStream)
		{
		    var communicationType = m_communicationsSettings.ScaleCommunicationType;
		    // Parity codes outside 0–2 match no case and keep Parity.None.
		    Parity parity = Parity.None;
		    switch (m_communicationsSettings.ScaleParity)
		    {
		        case 0: // NONE
		            parity = Parity.None;
		            break;
		        case 1: // ODD
		            parity = Parity.Odd;
		            break;
		        case 2: // EVEN
		            parity = Parity.Even;
		            break;
		    }

            // Only a stored 2 selects two stop bits; any other value leaves StopBits.One.
            StopBits stopBits = StopBits.One;
		    switch (m_communicationsSettings.ScaleStopBits)
		    {
		        case 1:
		            stopBits = StopBits.One;
		            break;
		        case 2:
		            stopBits = StopBits.Two;
		            break;
		    }

            switch (communicationType)
        {
          case ScaleCommunicationTypes.RS232:
                return new IndicatorCommunications232(
                    m_communicationsSettings.ScalePort,
                    m_communicationsSettings.ScaleBaudRate,
                    parity,
                    m_communicationsSettings.ScaleDataBits,
                    stopBits,
                    commLogStream);
          case ScaleCommunicationTypes.TCPIP:
                return new IndicatorCommunicationsTCP(
                    m_communicationsSettings.ScaleIpAddress, m_communicationsSettings.ScaleTcpPort, commLogStream);
       }
            // Reached for a communication type that is neither RS232 nor TCPIP, so callers get
            // null rather than an exception.
            return null;
		}
	}
}
