using System;

namespace EVTADOR.VIRTUi.Serial
{
	/// <summary>
	/// Event data of SendProgressEventHandler.
	/// </summary>
	public class SendProgressEventArgs : EventArgs
	{
	}
}
