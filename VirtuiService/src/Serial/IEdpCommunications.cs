using EVTADOR.VIRTUi;

namespace EVTADOR.VIRTUi.Serial
{
	/// <summary>
	/// Defines an IEdpCommunications interface.
	/// </summary>
	public interface IEdpCommunications : ICommunications
	{
		#region Interface Methods
        /// <summary>
        /// Rereads the settings so port and terminator changes take effect.
        /// </summary>
        void Reinitialize();

		#endregion Interface Methods

		#region Properties
        /// <summary>
        /// The terminator turned into the text actually sent, unlike the enum value in Terminator.
        /// </summary>
        string ConvertedTerminator { get; }

        /// <summary>
        /// Gets the current EOL terminator.
        /// </summary>
        EndOfLineTerminators Terminator { get; }
        #endregion Properties

	}
}
