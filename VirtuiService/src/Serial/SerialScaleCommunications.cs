using System.Reflection;
using log4net;
using EVTADOR.VIRTUi.Settings;

namespace EVTADOR.VIRTUi.Serial
{
    /// <summary>
    /// Serial link to the scale. As on the TCP link, a message ends at a carriage return or at
    /// 0x03 and line feeds are removed, so a weight frame ending 0x03 CR gives one message.
    /// </summary>
    public class SerialScaleCommunications : SerialCommunications, IScaleCommunications
    {
        private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Reads the scale port settings; the container builds a new link each time the
        /// communications are started.
        /// </summary>
        public SerialScaleCommunications(ICommunicationsSettings communicationsSettings)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering SerialScaleCommunications");

            try
            {
                SetPortSettings(communicationsSettings.ScalePort, communicationsSettings.ScaleBaudRate,
                    communicationsSettings.ScaleParity, communicationsSettings.ScaleStopBits,
                    communicationsSettings.ScaleDataBits);
                SetEndTokens(0x0d, 0x03);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting SerialScaleCommunications");
            }
        }

        /// <summary>
        /// Occurs as a send progresses.
        /// </summary>
        public event SendProgressEventHandler SendProgress;
    }
}
