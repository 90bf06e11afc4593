/*
 * Extends the base serial channel with Reinitialize and the printer's end-of-line terminator,
 * offered both as an enum and as a string.
 */
using EVTADOR.VIRTUi;

namespace EVTADOR.VIRTUi.Serial
{
	/// <summary>
	/// Defines an IPrinterCommunications interface.
	/// </summary>
	public interface IPrinterCommunications : ICommunications
    {
        void Reinitialize();

        #region Properties

        EndOfLineTerminators Terminator { get; }
        /// <summary>
        /// A string counterpart to Terminator, the form ITicketFormatter's string terminator
        /// overload takes.
        /// </summary>
        string ConvertedTerminator { get; }
        #endregion Properties

    }
}
