namespace EVTADOR.Windows.Forms
{
	using System;
	// Remove this for .NET 1.0 Compatibility
	using System.Runtime.Serialization;
	/// <summary>
	/// Exception raised by the theme support
	/// </summary>
	[Serializable]
	public class XPThemeException : ApplicationException
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public XPThemeException (){}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="message"></param>
		public XPThemeException (string message) : base(message){}

		/// <summary>
		/// Contructor
		/// </summary>
		/// <param name="message"></param>
		/// <param name="innerException"></param>
		public XPThemeException (string message, Exception innerException) : base(message, innerException){}

		// Remove this for .NET 1.0 Compatibility
		/// <summary>Initialize a new instance of the EVTADOR.Windows.Forms.XPThemeException class with serialized data.</summary>
		/// <param name="info">The object that holds the serialized object data.</param>
		/// <param name="context">The contextual information about the source or destination.</param>
		protected XPThemeException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		
		}
	}
}
