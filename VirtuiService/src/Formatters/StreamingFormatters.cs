/*
 * Declares two delegate types whose signatures match ITicketFormatter's two GetFormattedTicket
 * overloads, so either overload can be held and invoked as a delegate.
 */
using EVTADOR.VIRTUi.Scale;
using EVTADOR.VIRTUi.Settings;

namespace EVTADOR.VIRTUi.Formatters
{
    public delegate string GetFormattedTicketStringInvoker( IScaleController scale, string terminator );
    public delegate string GetFormattedTicketInvoker( IScaleController scale, EndOfLineTerminators terminator );
}
