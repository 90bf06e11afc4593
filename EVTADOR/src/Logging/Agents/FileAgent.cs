using System;
using System.IO;

namespace EVTADOR.Logging.Agents
{
	/// <summary>
	/// Appends the message, with a time stamp, to the file named by FileLog.
	/// </summary>
	public class FileAgent : IAgent
	{
		public FileAgent() {}

		public void Notify(string message, ILoggingSettings settings)
		{
			using (StreamWriter writer = File.AppendText(settings.FileLog))
			{
				writer.WriteLine("{0:yyyy-MM-dd HH:mm:ss} {1}", DateTime.Now, message);
			}
		}
	}
}
