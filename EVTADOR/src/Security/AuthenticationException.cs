/*
 * Exception thrown by XMLLogon.Authenticate when the user file cannot be loaded, the name contains
 * a double quote, or no user matches the name and password.
 */
using System;
using System.Security.Principal;
using System.Runtime.Serialization;

namespace EVTADOR.Security
{
    [Serializable]
    public class AuthenticationException : Exception, ISerializable
    {
        #region Constructors
        public AuthenticationException() : base() {}
        public AuthenticationException( string message ) : base( message ) {}
        public AuthenticationException( string message, Exception e ) : base( message, e ) {}
        protected AuthenticationException( SerializationInfo info, StreamingContext context ) : base( info, context ) { }
        #endregion
    }
}
