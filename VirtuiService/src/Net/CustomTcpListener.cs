/*
 * Listens on a given address and port and hands each accepted connection back as a CustomTcpClient
 * wrapping the accepted socket, so callers get its public Active and Socket accessors.
 */
using System;
using System.Reflection;
using System.Net;
using System.Net.Sockets;

using log4net;
namespace EVTADOR.VIRTUi.Net
{
	public class CustomTcpListener : TcpListener
	{
		#region Data Members

		private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#endregion

		#region Constructors & Finalizers

		public CustomTcpListener(IPAddress address, Int32 port) : base(address, port)
		{

		}

		#endregion

		#region Methods

		public CustomTcpClient AcceptCustomTcpClient()
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering AcceptCustomTcpClient");
			try
			{
				// AcceptSocket blocks until a client connects, and the socket is wrapped before
				// being returned.
				return new CustomTcpClient(this.AcceptSocket());
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting AcceptCustomTcpClient");
			}
		}

		#endregion

	}
}
