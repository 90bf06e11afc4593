/*
 * Same shape as GetFormattedTicketInvoker, but the terminator is passed as a string.
 */
using EVTADOR.VIRTUi.Scale;

namespace EVTADOR.VIRTUi.Formatters
{
    public delegate string GetFormattedTicketStringInvoker(IScaleController scale, string terminator); 
}
