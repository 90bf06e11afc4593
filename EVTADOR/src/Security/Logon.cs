/*
 * Logs a user on by authenticating the name and password, then asking the authorizer for a
 * principal built from the returned identity. Both collaborators must be non-null, or
 * LogonException is thrown before any check.
 */
using System.Security.Principal;

namespace EVTADOR.Security
{
    public sealed class Logon
    {
        private Logon(){}

        public static IPrincipal DoLogon(string userName, string password, ILogonAuthenticator authenticator, ILogonAuthorizer authorizer)
        {
            if (authenticator == null)
                throw new LogonException("Invalid Authenticator class");
            if (authorizer == null)
                throw new LogonException("Invalid Authorizer class");

            IIdentity identity = authenticator.Authenticate( userName, password);
            return authorizer.GetPrincipal( identity );
        }
    }

}
