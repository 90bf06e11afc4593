using System.Security.Principal;

namespace EVTADOR.Security
{
	/// <summary>
	/// Gives the principal (identity and roles) of an authenticated user.
	/// </summary>
	public interface ILogonAuthorizer
	{
		IPrincipal GetPrincipal(IIdentity identity);
	}
}
