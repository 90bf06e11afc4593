/*
 * Wraps an already connected Socket, such as one returned by an accept call, in a TcpClient and
 * exposes its Active flag and underlying socket as public read-only properties.
 */
using System.Reflection;
using System.Net.Sockets;

using log4net;

namespace EVTADOR.VIRTUi.Net
{
	public class CustomTcpClient : TcpClient
	{
		#region Data Members

		private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#endregion

		#region Constructors & Finalizers

		public CustomTcpClient(Socket socket)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering CustomTcpClient");
			try
			{
				this.Client = socket;
				// Sets the protected connected flag that the read-only Active property below
				// reports.
				base.Active = true;
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting CustomTcpClient");
			}
		}

		#endregion

		#region Properties

		new public bool Active
		{
			get
			{
				return base.Active;
			}
		}

		new public Socket Socket
		{
			get
			{
				return this.Client;
			}
		}

		#endregion

	}
}
