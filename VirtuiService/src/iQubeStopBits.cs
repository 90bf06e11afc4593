namespace EVTADOR.VIRTUi
{
    /// <summary>
	/// Defines an enumeration for discrete stop bit values on the iQube.
    /// </summary>
    public enum iQubeStopBits
    {
		/// <summary>
		/// One stop bit.
		/// </summary>
        [EdpEnumAttribute( "1" )]
        [EdpEnumDescriptionAttribute( "1" )]
        One = 0,

		/// <summary>
		/// Two stop bits.
		/// </summary>
        [EdpEnumAttribute( "2" )]
        [EdpEnumDescriptionAttribute( "2" )]
        Two = 1
    }
}
