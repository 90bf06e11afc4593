using System;
using System.Runtime.Serialization;

#pragma warning disable SYSLIB0051

namespace EVTADOR.VIRTUi.Serial
{
	/// <summary>
	/// This exception is thrown when a communications protocol error has been
	/// detected 
	/// </summary>
	[Serializable]
	public class CommunicationsException : Exception, ISerializable
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CommunicationsException">CommunicationsException</see> class.
		/// </summary>
		public CommunicationsException()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CommunicationsException">CommunicationsException</see> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		public CommunicationsException(string message) : base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CommunicationsException">CommunicationsException</see> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		/// <param name="e">The inner exception.</param>
		public CommunicationsException(string message, Exception e) : base(message, e)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CommunicationsException"/> class.
		/// </summary>
		/// <param name="info">The SerializationInfo.</param>
		/// <param name="context">the StreamingContext.</param>
		protected CommunicationsException(
			SerializationInfo info,
			StreamingContext context) : base(info, context)
		{
		}
	}
}
