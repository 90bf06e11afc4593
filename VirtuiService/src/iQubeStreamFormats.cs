namespace EVTADOR.VIRTUi
{
	/// <summary>
	/// Defines an enumeration for valid stream formats for the iQube scale.
	/// </summary>
    public enum iQubeStreamFormats
    {
		/// <summary>
		/// EVTADOR only format.
		/// </summary>
        [EdpEnumAttribute( "EVTADOR" )]
        [EdpEnumDescriptionAttribute( "EVTADOR" )]
        EVTADOR = 0,

		/// <summary>
		/// Include stress/strain diagnostics.
		/// </summary>
        [EdpEnumAttribute( "DIAG" )]
        [EdpEnumDescriptionAttribute( "Diagnostic" )]
        DIAG = 1,

		/// <summary>
		/// Custom formatting output.
		/// </summary>
        [EdpEnumAttribute( "CUSTOM" )]
        [EdpEnumDescriptionAttribute( "Custom" )]
        CUSTOM = 2
    }
}
