using System;
using System.Runtime.Serialization;

namespace EVTADOR.Threading
{
	/// <summary>
	/// Timeout exception
	/// </summary>
	[Serializable()]
	public class LockTimeoutException : System.ApplicationException
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public LockTimeoutException() : base("Timeout waiting for lock") {}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="message">Error message</param>
		public LockTimeoutException(string message) : base(message) {}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="message">Error message</param>
		/// <param name="innerException">inner exception</param>
		public LockTimeoutException(string message, Exception innerException) : base(message,innerException) {}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="info">serialize info</param>
		/// <param name="context">serialize context</param>
		protected LockTimeoutException( SerializationInfo info, StreamingContext context ) : base( info,context ) {}
	}
}
