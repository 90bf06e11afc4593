using System.Windows.Forms;

namespace EVTADOR.Windows.Forms.Security
{
	/// <summary>
	/// The logon dialog SecurityManager.PerformLogon shows: it asks for a user name and password.
	/// </summary>
	public interface ILogonForm
	{
		string ResourceDescription { set; }

		string UserName { get; }

		string Password { get; }

		DialogResult ShowDialog(IWin32Window owner);
	}
}
