using System;

namespace EVTADOR.VIRTUi
{
    /// <summary>
    /// The printer port: weight frames streamed and tickets printed.
    /// </summary>
    public interface IPrinterController : IDisposable
    {
        void PrintTicket( string ticketText );

        /// <summary>
        /// Rereads the settings so port and stream changes take effect.
        /// </summary>
        void Reinitialize();
    }
}
