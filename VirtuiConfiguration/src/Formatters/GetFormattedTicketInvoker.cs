/*
 * Delegate that builds a ticket string from a scale and an enum terminator.
 */
using EVTADOR.VIRTUi.Scale;

namespace EVTADOR.VIRTUi.Formatters
{
    public delegate string GetFormattedTicketInvoker(IScaleController scale, EndOfLineTerminators terminator); 
}
