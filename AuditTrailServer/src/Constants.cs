namespace AuditTrailServer
{
	/// <summary>
	/// This class holds constants used throughout the AuditTrailServer.
	/// </summary>
	public class Constants
	{
		//The name of the audit trail file itself.
		internal const string AUDIT_FILE = "audit.dat";

		//The name of the digest file.
		internal const string DIGEST_FILE = "digest.dat";

		//The name of the event id file, that keeps track of the current number.
		internal const string EVENT_ID_FILE = "event.dat";

		//The maximum number to count up to before resetting to 0.
		internal const int MAX_EVENT_ID = 9999;
	}
}
