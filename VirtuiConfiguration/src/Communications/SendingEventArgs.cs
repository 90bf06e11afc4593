namespace EVTADOR.VIRTUi.Communications
{
	/// <summary>
	/// Class encapsulates event arguments for sending event.
	/// </summary>
	public class SendingEventArgs
	{
		/// <summary>
		/// Set once in the constructor and exposed read-only, so handlers can inspect the command
		/// but cannot change it.
		/// </summary>
		private string m_command;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public SendingEventArgs(string command)
		{
			m_command = command;
		}

		/// <summary>
		/// Gets the command.
		/// </summary>
		public string Command
		{
			get { return m_command; }
		}        
	}
}
