/*
 * Exception derived from ApplicationException, thrown by XMLLogon.GetPrincipal when the user file
 * cannot be loaded, the name contains a double quote, or no roles are found.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Principal;

namespace EVTADOR.Security
{
	[Serializable]
	public class AuthorizationException : ApplicationException , ISerializable
	{
		#region Constructors
		public AuthorizationException()	: base() {}
		public AuthorizationException( string message ) : base( message ) {}
		public AuthorizationException( string message, Exception e ) : base( message, e ) {}
		protected AuthorizationException(SerializationInfo info, StreamingContext context) :base(info,context){ }
		#endregion
	}
}
