namespace EVTADOR.Logging
{
	/// <summary>
	/// Where notifications are sent: which outputs are on and the target of each.
	/// </summary>
	public interface ILoggingSettings
	{
		bool DatabaseLogging { get; set; }
		bool EmailLogging { get; set; }
		bool EventLogLogging { get; set; }
		bool FileLogging { get; set; }
		string DatabaseConnectionString { get; set; }
		string EmailServer { get; set; }
		string EmailFrom { get; set; }
		string EmailTo { get; set; }
		string Subject { get; set; }
		string FileLog { get; set; }
	}
}
