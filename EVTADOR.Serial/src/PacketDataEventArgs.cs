using System;

namespace EVTADOR.Serial
{
	/// <summary>
	/// Carries one received packet, end token included.
	/// </summary>
	public class PacketDataEventArgs : EventArgs
	{
		#region "private class data"

		private Byte[] m_packetData;

		#endregion

		#region "public methods"

		public PacketDataEventArgs(Byte[] packetData)
		{
			m_packetData = packetData;
		}

		#endregion

		#region "public properties"

		/// <summary>
		/// Gets the packet's bytes.
		/// </summary>
		public Byte[] PacketData
		{
			get { return m_packetData; }
		}

		#endregion
	}
}
