/*
 * Carries one step's message and its progress value; both are set once by the constructor and read
 * back through the Message and Progress properties.
 */
using System;

namespace EVTADOR.VIRTUi
{
	/// <summary>
	/// Progress of IConfigurationGetter.GetFromiQube: the step being processed.
	/// </summary>
	public class UploadProgressEventArgs : EventArgs
	{
		private string m_message;
		private int m_progress;

		public UploadProgressEventArgs(string message, int progress)
		{
			m_message = message;
			m_progress = progress;
		}

		public string Message
		{
			get
			{
				return m_message;
			}
		}

		public int Progress
		{
			get
			{
				return m_progress;
			}
		}
	}
}
