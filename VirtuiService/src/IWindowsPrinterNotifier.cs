using System;

namespace EVTADOR.VIRTUi
{
    /// <summary>
    /// Hands a ticket for Windows printing on to whoever listens (the remote UI server).
    /// </summary>
    public interface IWindowsPrinterNotifier
    {
        event EventHandler<WindowsPrinterNotifierEventArgs> PrintNotify;

        void PrintTicket( string ticketText );
    }

    /// <summary>
    /// Prints a ticket on Windows.
    /// </summary>
    public interface IWindowsPrinterController
    {
        void PrintTicket( string ticketText );
    }
}
