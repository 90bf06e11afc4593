/*
 * Maps a regulatory mode to yes or no answers for printing options. PT printing is allowed for
 * Canada and OIML. In-motion printing is allowed only for None. Any mode value not listed falls
 * through to No in both methods.
 */
using System.Reflection;
using log4net;

namespace EVTADOR.VIRTUi
{
    /// <summary>
    /// Helper class to get Mode specific functionality
    /// </summary>
    public static class RegulatoryHelper
    {
        private static readonly ILog m_logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Logs entry and exit around the lookup. PrintInMotion does not.
        /// </summary>
        public static YesNo PrintPT(RegulatoryModes mode)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering PrintPT");

            try
            {
                switch (mode)
                {
                    case RegulatoryModes.None:
                        return YesNo.No;
                    case RegulatoryModes.Canada:
                        return YesNo.Yes;
                    case RegulatoryModes.OIML:
                        return YesNo.Yes;
                    case RegulatoryModes.NTEP:
                        return YesNo.No;
                    // Mode values outside the four listed cases answer No.
                    default:
                        return YesNo.No;
                }
            }
			finally
			{
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting PrintPT");
            }
        }

        /// <summary>
        /// Mode None is the only case that answers Yes.
        /// </summary>
        public static YesNo PrintInMotion(RegulatoryModes mode)
        {
            switch (mode)
            {
                case RegulatoryModes.None:
                    return YesNo.Yes;
                case RegulatoryModes.Canada:
                    return YesNo.No;
                case RegulatoryModes.OIML:
                    return YesNo.No;
                case RegulatoryModes.NTEP:
                    return YesNo.No;
                default:
                    return YesNo.No;
            }
        }
    }
}
