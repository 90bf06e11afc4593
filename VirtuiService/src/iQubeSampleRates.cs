namespace EVTADOR.VIRTUi
{
	/// <summary>
	/// Defines an enumeration for the iQube scale's sample rates.
	/// </summary>
    public enum iQubeSampleRates
    {
		/// <summary>
		/// The 2.5 hz sample rate.
		/// </summary>
		[EdpEnumAttribute( "2.5HZ" )]
		[EdpEnumDescriptionAttribute( "2.5HZ" )]
		TwoPointFive = 0,

		/// <summary>
		/// The 5 hz sample rate.
		/// </summary>
		[EdpEnumAttribute( "5HZ" )]
		[EdpEnumDescriptionAttribute( "5HZ" )]
		Five = 1,

		/// <summary>
		/// The 10 hz sample rate.
		/// </summary>
		[EdpEnumAttribute( "10HZ" )]
		[EdpEnumDescriptionAttribute( "10HZ" )]
		Ten = 2,

		/// <summary>
		/// The 15 hz sample rate.
		/// </summary>
		[EdpEnumAttribute( "15HZ" )]
		[EdpEnumDescriptionAttribute( "15HZ" )]
		Fifteen = 3,

		/// <summary>
		/// The 25 hz sample rate.
		/// </summary>
		[EdpEnumAttribute( "25HZ" )]
		[EdpEnumDescriptionAttribute( "25HZ" )]
		TwentyFive = 4,

		/// <summary>
		/// The 30 hz sample rate.
		/// </summary>
		[EdpEnumAttribute( "30HZ" )]
		[EdpEnumDescriptionAttribute( "30HZ" )]
		Thirty = 5,

		/// <summary>
		/// The 50 hz sample rate.
		/// </summary>
		[EdpEnumAttribute( "50HZ" )]
		[EdpEnumDescriptionAttribute( "50HZ" )]
		Fifty = 6,

		/// <summary>
		/// The 60 hz sample rate.
		/// </summary>
		[EdpEnumAttribute( "60HZ" )]
		[EdpEnumDescriptionAttribute( "60HZ" )]
		Sixty = 7,

		/// <summary>
		/// The 100 hz sample rate.
		/// </summary>
		[EdpEnumAttribute( "100HZ" )]
		[EdpEnumDescriptionAttribute( "100HZ" )]
		OneHundred = 8,

		/// <summary>
		/// The 500 hz sample rate.
		/// </summary>
		[EdpEnumAttribute( "500HZ" )]
		[EdpEnumDescriptionAttribute( "500HZ" )]
		FiveHundred = 9
    }
}
