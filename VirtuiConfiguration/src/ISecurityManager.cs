/*
 * Declares logon against a Windows Forms parent window, logoff, the current principal, role lookup
 * and permission checks by resource ID, and principal injection.
 */
using System.Security.Principal;
using System.Windows.Forms;

namespace EVTADOR.VIRTUi {
	/// <summary>
	/// Defines an authentication/authorization machanism
	/// </summary>
	public interface ISecurityManager {
		IPrincipal CurrentPrincipal { get; }

		void PerformLogon(IWin32Window parentWindow);

		void PerformLogoff();

		string[] GetRoles(string resourceID);

		bool IsResourceAllowed(string resourceID);

		bool IsLoggedIn { get; }

		string UserFileURL { get; }

		void InjectPrincipal(IPrincipal principal);
	}
}
