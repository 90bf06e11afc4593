namespace EVTADOR.VIRTUi.Communications
{
	/// <summary>
	/// This exception is thrown when there is a problem communicating
	/// with the device.
	/// </summary>
	[System.Serializable]
	public class CommunicationsException : System.Exception
	{
		/// <summary>
		/// This exception is thrown when there is a problem communicating
		/// with the device.
		/// </summary>
		public CommunicationsException()
		{
		}

		/// <summary>
		/// This exception is thrown when there is a problem communicating
		/// with the device.
		/// </summary>
		public CommunicationsException(string message) : base(message)
		{
		}

		/// <summary>
		/// This exception is thrown when there is a problem communicating
		/// with the device.
		/// </summary>
		public CommunicationsException(string message, System.Exception e) 
			: base(message, e)
		{
		}

		/// <summary>
		/// Used internally by the framework.  Should never be called by user code.
		/// </summary>
		protected CommunicationsException(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
