using System;

namespace EVTADOR.Serial
{
	/// <summary>
	/// Tells what went wrong with a packet.
	/// </summary>
	public class PacketErrorDataEventArgs : EventArgs
	{
		#region "private class data"

		private String m_message;

		#endregion

		#region "public methods"

		public PacketErrorDataEventArgs(String message)
		{
			m_message = message;
		}

		#endregion

		#region "public properties"

		/// <summary>
		/// Gets the error text.
		/// </summary>
		public String Message
		{
			get { return m_message; }
		}

		#endregion
	}
}
