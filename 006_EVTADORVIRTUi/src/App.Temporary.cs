// TEMPORARY stand-in for the App class of App.cs while App.cs is out of the build: holds only the
// AuditTrail property the settings classes read. The lead deletes this file when App.cs goes in.
using AuditTrail;

namespace EVTADOR.VIRTUi
{
	public class App
	{
		private static IAuditTrail m_auditTrail = null;

		public static IAuditTrail AuditTrail
		{
			get { return m_auditTrail; }
		}
	}
}
