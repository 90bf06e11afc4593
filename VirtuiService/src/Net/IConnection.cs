using System.Net;
using System.Net.Sockets;
using System.Text;

namespace EVTADOR.VIRTUi.Net
{
    /// <summary>
    /// Defines a connection.
    /// </summary>
    public interface IConnection
    {
		#region Events

		/// <summary>
		/// Defines an event handler which gets called when the connection gets idle.
		/// </summary>
        event IdleTimeoutEventHandler IdleTimeout;

        #endregion Events

        #region Interface Methods

        /// <summary>
        /// Closes an established connection.
        /// </summary>
        void Close();

        /// <summary>
        /// Sends an ACSII encoded string across the connection.
        /// </summary>
        /// <param name="data">An ASCII encoded string to send.</param>
        void Send(string data);

        /// <summary>
        /// Sends a string of the specified endcoding across the connection.
        /// </summary>
        /// <param name="data">The string to send.</param>
        /// <param name="encoding">The encoding of the string to be sent.</param>
        void Send(string data, Encoding encoding);

        /// <summary>
        /// Sends a binary array of bytes across a connection.
        /// </summary>
        /// <param name="data">The bytes to send.</param>
        void Send(byte[] data);

        #endregion Interface  Methods

        #region Properties

		/// <summary>
		/// Gets whether or not the connection is still alive.
		/// </summary>
	    bool ConnectionAlive { get; }

		/// <summary>
		/// Gets the RemoteEndPoint information.
		/// </summary>
	    IPEndPoint RemoteEndPoint { get; }

	    #endregion Properties
    }
}
