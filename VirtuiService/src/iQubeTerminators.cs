namespace EVTADOR.VIRTUi
{
    /// <summary>
	/// Defines an enumeration for discrete terminators on the iQube.
    /// </summary>
    public enum iQubeTerminators
    {
		/// <summary>
		/// Carriage return terminator.
		/// </summary>
        [EdpEnumAttribute( "CR" )]
        [EdpEnumDescriptionAttribute( "Cr" )]
        CR = 0,

		/// <summary>
		/// Carriage return and line feed terminator.
		/// </summary>
        [EdpEnumAttribute( "CR/LF" )]
        [EdpEnumDescriptionAttribute( "Cr/Lf" )]
        CRLF = 1,

		/// <summary>
		/// No terminator.
		/// </summary>
        [EdpEnumAttribute( "NONE" )]
        [EdpEnumDescriptionAttribute( "None" )]
        None = 2
    }
}
