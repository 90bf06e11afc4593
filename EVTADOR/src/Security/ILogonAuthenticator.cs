using System.Security.Principal;

namespace EVTADOR.Security
{
	/// <summary>
	/// Checks a user name and password and gives the user's identity.
	/// </summary>
	public interface ILogonAuthenticator
	{
		IIdentity Authenticate(string userName, string password);
	}
}
