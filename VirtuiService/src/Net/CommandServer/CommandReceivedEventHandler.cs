namespace EVTADOR.VIRTUi.Net.CommandServer
{
	/// <summary>
	/// Defines an event handler which gets called when a command is received.
	/// </summary>
    public delegate void CommandReceivedEventHandler( object sender, CommandReceivedEventArgs e );
}
