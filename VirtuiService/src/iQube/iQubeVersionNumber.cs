/*
 * Keeps the latest "VERSION=" value seen in the indicator's incoming scale packets and returns it
 * from VersionNumber. The packet and Closing handlers are subscribed in the constructor and
 * removed on Closing. Reinitialize subscribes them again, and the handler and getter share one
 * lock.
 */
using System;
using System.Reflection;
using System.Text;
using log4net;
using EVTADOR.Serial;
using EVTADOR.VIRTUi.Serial;

namespace EVTADOR.VIRTUi.iQube
{
    public class iQubeVersionNumber : IiQubeVersionNumber
    {
        readonly IIndicator m_indicator;
        /// <summary>
        /// Null until a packet containing the key is received; packets without it keep the previous
        /// value.
        /// </summary>
        string              m_versionNumber;
        object              m_lock = new object();

        /// <summary>
        /// Subscribes on construction, so packets that arrive before this object exists are not
        /// seen.
        /// </summary>
        public iQubeVersionNumber(IIndicator indicator, IiQubeCommandHelper commandHelper)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering iQubeVersionNumber");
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
                    m_logger.Info("Exiting iQubeVersionNumber");
                }
            }
        }

        void ScaleCommunications_Closing(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering ScaleCommunications_Closing");
            }

            try
            {
                // Removes one subscription of each handler; after this the value stays fixed until
                // Reinitialize.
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
                var response = Encoding.ASCII.GetString(e.PacketData);
                // The key may appear anywhere in the ASCII-decoded packet; only its first
                // occurrence is used.
                var idx      = response.IndexOf("VERSION=");
                if (idx >= 0)
                {
                    lock (m_lock)
                    {
                        // Everything from the key to the end of the packet, trimmed, is stored.
                        // Example: "VERSION=2.1\r" becomes "2.1".
                        m_versionNumber = response.Substring(idx + "VERSION=".Length).Trim();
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

        /// <summary>
        /// Adds one subscription per call, so this should follow Closing; two calls in a row make
        /// each packet run the handler twice.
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

        public string VersionNumber
        {
            get
            {
                // The lock pairs with the writer in the packet handler; the getter returns the
                // last stored string, or null.
                lock (m_lock)
                {
                    return m_versionNumber;
                }
            }
        }

        static readonly ILog m_logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    }
}
