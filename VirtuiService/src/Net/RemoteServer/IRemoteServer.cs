namespace EVTADOR.VIRTUi.Net.RemoteServer
{
    /// <summary>
    /// Sends the same data to every connected client rather than to one connection.
    /// </summary>
    public interface IRemoteServer
    {
		#region Interface Methods

		/// <summary>
		/// Starts up the remote server.
		/// </summary>
		void StartupServer();

		/// <summary>
		/// Broadcasts data to all connected clients
		/// </summary>
		/// <param name="message">A string message to broadcast</param>
        void Broadcast( string message );

		/// <summary>
		/// Broadcasts data to all connected clients
		/// </summary>
		/// <param name="message">An array of bytes to broadcast.</param>
        void Broadcast( byte[] message );

		/// <summary>
		/// Shuts down the remote server and releases its resources.
		/// </summary>
        void Dispose();

        #endregion Methods
    }
}
