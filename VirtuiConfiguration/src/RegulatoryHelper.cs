/*
 * Maps a regulatory mode to yes/no printing switches: PrintPT answers Yes only for Canada and
 * OIML, and PrintInMotion answers Yes only for None.
 */
using log4net;
using System.Reflection;

namespace EVTADOR.VIRTUi
{
	public static class RegulatoryHelper
	{
		private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public static YesNo PrintPT(RegulatoryModes mode)
		{
			if(m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering PrintPT");
			}
			try
			{
					switch(mode)
					{
					case RegulatoryModes.None:
						return YesNo.No;
        
					case RegulatoryModes.Canada:
						return YesNo.Yes;
        
					case RegulatoryModes.OIML:
						return YesNo.Yes;

					// NTEP shares the default branch, so NTEP and any unlisted value give No.
					case RegulatoryModes.NTEP:
					default:
						return YesNo.No;
					}
			}
			finally
			{
				if(m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting PrintPT");
				}
			}
		}

		public static YesNo PrintInMotion(RegulatoryModes mode)
		{
					switch(mode)
					{
					case RegulatoryModes.None:
						return YesNo.Yes;
        
					case RegulatoryModes.Canada:
						return YesNo.No;
        
					case RegulatoryModes.OIML:
						return YesNo.No;

					// Unlike PrintPT, only None allows this here; NTEP and unlisted values share
					// the No default.
					case RegulatoryModes.NTEP:
					default:
						return YesNo.No;
					}
		}
	}
}
