/*
 * Exception thrown by Logon.DoLogon when the authenticator or authorizer passed to it is null. The
 * protected constructor rebuilds it during deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace EVTADOR.Security
{
	[Serializable]
	public class LogonException : Exception, ISerializable
	{
		#region Constructors
		public LogonException() : base() {}
		public LogonException( string message ) : base( message ) {}
		public LogonException( string message, Exception e ) : base( message, e ) {}
		protected LogonException( SerializationInfo info, StreamingContext context ) : base( info, context ) {}
		#endregion
	}

}
