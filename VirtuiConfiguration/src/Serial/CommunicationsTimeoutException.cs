using System;
using System.Runtime.Serialization;

#pragma warning disable SYSLIB0051

namespace EVTADOR.VIRTUi.Serial
{
	/// <summary>
	/// This exception is thrown when a communications timeout is encountered.
	/// </summary>
	[Serializable]
	public class CommunicationsTimeoutException : System.Exception, ISerializable
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CommunicationsTimeoutException"/> class.
		/// </summary>
		public CommunicationsTimeoutException()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CommunicationsTimeoutException"/>
		/// class.
		/// </summary>
		/// <param name="message">The error message.</param>
		public CommunicationsTimeoutException(string message) : base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CommunicationsTimeoutException"/>
		/// class.
		/// </summary>
		/// <param name="message">The error message.</param>
		/// <param name="e">The inner exception.</param>
		public CommunicationsTimeoutException(string message, Exception e) : base(message, e)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CommunicationsTimeoutException"/> class.
		/// </summary>
		/// <param name="info">The SerializationInfo.</param>
		/// <param name="context">the StreamingContext.</param>
		protected CommunicationsTimeoutException(
			SerializationInfo info,
			StreamingContext context) : base(info, context)
		{
		}
	}
}
