using System;
using EVTADOR.Serial;

namespace EVTADOR.VIRTUi.Serial
{
	/// <summary>
	/// Defines the base communications interface.
	/// </summary>
	public interface ICommunications
	{
		#region Events

		/// <summary>
		/// Raised when the channel begins to close, so subscribers can react before it shuts.
		/// </summary>
		event EventHandler Closing;

		event PacketErrorEventHandler PacketError;

		event ReceivedPacketEventHandler ReceivedPacket;

		#endregion Events

		#region Interface Methods

		/// <summary>
		/// Returns whether the channel could be opened; IsOpen reports the state afterwards.
		/// </summary>
		bool Open();

		void Close();

		void Send( byte[] outgoing );

		/// <summary>
		/// The sync flag selects a synchronized send; IsSynchronized reports whether sends are
		/// synchronized.
		/// </summary>
		void Send( byte[] outgoing, bool sync );

		void Send( string outgoing );

		void Send( string outgoing, bool sync );

		void Dispose();

		#endregion Interface Methods

		#region Properties

		/// <summary>
		/// Gets whether or not the communications channel is open.
		/// </summary>
		bool IsOpen { get; }

		/// <summary>
		/// Gets whether or not sends are synchronized.
		/// </summary>
		bool IsSynchronized { get; }

		#endregion Properties
	}
}
