using System;

namespace EVTADOR.VIRTUi
{
    /// <summary>
    /// The EDP port: commands in, replies and weight frames out, tickets printed.
    /// </summary>
    public interface IEdpController : IDisposable
    {
        void PrintTicket( string ticketText );

        /// <summary>
        /// Rereads the settings so port and stream changes take effect.
        /// </summary>
        void Reinitialize();
    }
}
