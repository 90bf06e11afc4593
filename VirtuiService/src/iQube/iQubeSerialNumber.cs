/*
 * Watches the indicator's incoming scale packets for a "SERIAL_NUMBER=" field and keeps the latest
 * value, which SerialNumber returns. The handlers are added in the constructor, removed when
 * communications close, and added again by Reinitialize, so a reopen needs a Reinitialize call
 * before the value can change again. Packet handling and the getter share one lock.
 */
using System;
using System.Reflection;
using System.Text;
using log4net;
using EVTADOR.Serial;

namespace EVTADOR.VIRTUi.iQube
{
    public class iQubeSerialNumber : IiQubeSerialNumber
    {
        readonly IIndicator m_indicator;
        /// <summary>
        /// Null until the first matching packet arrives; later packets that do not match leave it
        /// unchanged.
        /// </summary>
        string              m_serialNumber;
        /// <summary>
        /// Guards m_serialNumber between the packet handler's thread and callers of SerialNumber.
        /// </summary>
        object              m_lock = new object();

        public iQubeSerialNumber(IIndicator indicator)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering iQubeSerialNumber");
            }

            try
            {
                m_indicator                        = indicator;
                m_indicator.ScaleCommunications.ReceivedPacket += ScaleCommunications_ReceivedPacket;
                m_indicator.ScaleCommunications.Closing        += ScaleCommunications_Closing;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting iQubeSerialNumber");
                }
            }
        }

        /// <summary>
        /// Each call adds one more subscription, and Closing removes one, so calls must alternate
        /// with Closing or every packet is handled more than once.
        /// </summary>
        public void Reinitialize()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering Reinitialize");
            }

            try
            {
                m_indicator.ScaleCommunications.ReceivedPacket += ScaleCommunications_ReceivedPacket;
                m_indicator.ScaleCommunications.Closing        += ScaleCommunications_Closing;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting Reinitialize");
                }
            }
        }

        /// <summary>
        /// Unsubscribes both handlers, the Closing handler included, so no further packets update
        /// the value until Reinitialize.
        /// </summary>
        void ScaleCommunications_Closing(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering ScaleCommunications_Closing");
            }

            try
            {
                m_indicator.ScaleCommunications.ReceivedPacket -= ScaleCommunications_ReceivedPacket;
                m_indicator.ScaleCommunications.Closing        -= ScaleCommunications_Closing;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting ScaleCommunications_Closing");
                }
            }
        }

        void ScaleCommunications_ReceivedPacket(object sender, PacketDataEventArgs e)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering ScaleCommunications_ReceivedPacket");
            }

            try
            {
                // The whole packet is decoded as ASCII and searched for the key anywhere in it.
                var response = Encoding.ASCII.GetString(e.PacketData);
                var idx      = response.IndexOf("SERIAL_NUMBER=");
                if (idx >= 0)
                {
                    lock (m_lock)
                    {
                        // Takes all text after the key to the end of the packet, trimmed. Example:
                        // "SERIAL_NUMBER=1234\r\n" stores "1234".
                        m_serialNumber = response.Substring(idx + "SERIAL_NUMBER=".Length).Trim();
                    }
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting ScaleCommunications_ReceivedPacket");
                }
            }
        }

        public string SerialNumber
        {
            get
            {
                // Returns the last value stored, or null if none has been stored.
                lock (m_lock)
                {
                    return m_serialNumber;
                }
            }
        }

        static readonly ILog m_logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    }
}
