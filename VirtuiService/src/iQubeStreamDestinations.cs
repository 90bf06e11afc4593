namespace EVTADOR.VIRTUi
{
	/// <summary>
	/// Defines an enumeration for discrete stream destinations on an iQube scale.
	/// </summary>
    public enum iQubeStreamDestinations
    {
		/// <summary>
		/// Streaming off.
		/// </summary>
        [EdpEnumAttribute( "OFF" )]
        [EdpEnumDescriptionAttribute( "Off" )]
        OFF = 0,

		/// <summary>
		/// Stream to COM1.
		/// </summary>
        [EdpEnumAttribute( "COM1" )]
        [EdpEnumDescriptionAttribute( "COM 1" )]
        COM1 = 1,

		/// <summary>
		/// Stream to COM2.
		/// </summary>
        [EdpEnumAttribute( "COM2" )]
        [EdpEnumDescriptionAttribute( "COM 2" )]
        COM2 = 2,

		/// <summary>
		/// Stream to COM3.
		/// </summary>
        [EdpEnumAttribute( "COM3" )]
        [EdpEnumDescriptionAttribute( "COM 3" )]
        COM3 = 3,

		/// <summary>
		/// Stream to COM1 and COM2.
		/// </summary>
        [EdpEnumAttribute( "COM1&2" )]
        [EdpEnumDescriptionAttribute( "COM 1/2" )] 
        COM12 = 4,

		/// <summary>
		/// Stream to COM1 and COM3.
		/// </summary>
        [EdpEnumAttribute( "COM1&3" )]
        [EdpEnumDescriptionAttribute( "COM 1/3" )] 
        COM13 = 5,

		/// <summary>
		/// Stream to COM2 and COM3.
		/// </summary>
        [EdpEnumAttribute( "COM2&3" )]
        [EdpEnumDescriptionAttribute( "COM 2/3" )] 
        COM23 = 6,

		/// <summary>
		/// Stream to COM1, COM2 and COM3.
		/// </summary>
        [EdpEnumAttribute( "COM1&2&3" )]
        [EdpEnumDescriptionAttribute( "COM 1/2/3" )] 
        COM123 = 7
    }
}
