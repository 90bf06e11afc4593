using System;
using EVTADOR.VIRTUi.Scale;

namespace EVTADOR.VIRTUi
{
    /// <summary>
    /// Prints the ticket of a scale to the configured destinations.
    /// </summary>
    public interface ITicketPrinter
    {
        event EventHandler BeginPrintTicket;
        event EventHandler EndPrintTicket;

        void PrintTicket( IScaleController scale );
    }
}
