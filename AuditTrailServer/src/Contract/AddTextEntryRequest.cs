using System;

namespace AuditTrail
{
	/// <summary>
	/// A free-form text entry for the audit trail; passed by value over remoting.
	/// </summary>
	[Serializable]
	public class AddTextEntryRequest
	{
		private string m_entryText;
		private string m_userName;

		public AddTextEntryRequest(string entryText, string userName)
		{
			m_entryText = entryText;
			m_userName = userName;
		}

		public string EntryText
		{
			get { return m_entryText; }
		}

		public string UserName
		{
			get { return m_userName; }
		}
	}
}
