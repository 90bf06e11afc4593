using System;
using System.Data.SqlClient;

namespace EVTADOR.Logging.Agents
{
	/// <summary>
	/// Inserts the message into the NotificationLog table (database_logging.sql creates it)
	/// of the database at DatabaseConnectionString.
	/// </summary>
	public class DatabaseAgent : IAgent
	{
		private const string INSERT = "INSERT INTO NotificationLog (LoggedAt, Message) VALUES (@loggedAt, @message)";

		public DatabaseAgent() {}

		public void Notify(string message, ILoggingSettings settings)
		{
			using (SqlConnection connection = new SqlConnection(settings.DatabaseConnectionString))
			using (SqlCommand command = new SqlCommand(INSERT, connection))
			{
				command.Parameters.AddWithValue("@loggedAt", DateTime.Now);
				command.Parameters.AddWithValue("@message", message);
				connection.Open();
				command.ExecuteNonQuery();
			}
		}
	}
}
