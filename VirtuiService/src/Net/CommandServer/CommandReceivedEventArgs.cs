/*
 * Carries a received command to CommandReceived handlers; ReturnMessage is the one writable
 * member, so a handler can set a reply that the raiser reads back from the same args object.
 */
using System;

namespace EVTADOR.VIRTUi.Net.CommandServer
{
    public class CommandReceivedEventArgs : EventArgs
    {
		string _command;
		string _returnMessage;
	    public string Command
		{
			get { return _command; }	
		}

	    public string ReturnMessage
	    {
		    get { return _returnMessage; }
		    set { _returnMessage = value; }
	    }
    }
}
