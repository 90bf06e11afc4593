namespace EVTADOR.VIRTUi.Serial
{
	/// <summary>
	/// Defines an event handler which reports the progress of a send.
	/// </summary>
	public delegate void SendProgressEventHandler( object sender, SendProgressEventArgs e );
}
