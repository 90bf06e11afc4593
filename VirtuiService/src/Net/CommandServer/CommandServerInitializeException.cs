using System;
using System.Runtime.Serialization;

namespace EVTADOR.VIRTUi.Net.CommandServer
{
	/// <summary>
	/// Summary description for CommandServerInitializeException.
	/// </summary>
	[Serializable()]
	public class CommandServerInitializeException : Exception
	{		
		#region Constructors

		/// <summary>
		/// Constructor for CommandServerInitializeException
		/// </summary>
		/// <param name="message">exception description</param>
		public CommandServerInitializeException(string message) : base (message)
		{
		}
		/// <summary>
		/// Constructor for CommandServerInitializeException
		/// </summary>
		/// <param name="message">exception description</param>
		/// <param name="e">inner exception information</param>
		public CommandServerInitializeException(string message, Exception e) : base (message, e)
		{
		}

		/// <summary>
		/// Constructor for CommandServerInitializeException
		/// </summary>
		/// <param name="info">data for deserialization</param>
		/// <param name="context">surrounging context during serialization</param>
		protected CommandServerInitializeException(SerializationInfo info, StreamingContext context) : base (info, context)
		{
		}

		/// <summary>
		/// Constructor for CommandServerInitializeException
		/// </summary>
		public CommandServerInitializeException() : base()
		{
		}
		#endregion
	}
}
