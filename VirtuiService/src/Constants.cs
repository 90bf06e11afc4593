namespace EVTADOR.VIRTUi
{
	/// <summary>
    /// Various constants
	/// </summary>
	public class Constants
	{
		/// <summary>
        /// Maximum iQube systems that are supported
		/// </summary>
		public const int MAX_IQUBE_SYSTEMS = 5;

		/// <summary>
		/// Total number of Indicators (iQube and XRW).
		/// </summary>
		public const int TOTAL_SCALE_NUMBER = 5;

		/// <summary>
        /// Maximum wiring blocks (per-iQube) supported
		/// </summary>
		public const int MAX_IQUBE_BOARDS = 4;

		/// <summary>
		/// Start of text: opens every stream frame.
		/// </summary>
		public const byte STX = 0x02;

		/// <summary>
        /// Default constructor
		/// </summary>
		public Constants()
		{
		}
	}
}
