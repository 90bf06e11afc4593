using System;

namespace EVTADOR.VIRTUi.Net
{
	/// <summary>
	/// Defines an idle timeout event handler
	/// </summary>
    public delegate void IdleTimeoutEventHandler( object sender, EventArgs e );
}
