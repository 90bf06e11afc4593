using System;

namespace AuditTrail
{
	/// <summary>
	/// An audit trail entry for a parameter whose value changed; passed by value over remoting.
	/// </summary>
	[Serializable]
	public class AddValueChangedEntryRequest
	{
		private string m_parameterName;
		private string m_oldValue;
		private string m_newValue;
		private string m_userName;

		public AddValueChangedEntryRequest(string parameterName, string oldValue, string newValue, string userName)
		{
			m_parameterName = parameterName;
			m_oldValue = oldValue;
			m_newValue = newValue;
			m_userName = userName;
		}

		public string ParameterName
		{
			get { return m_parameterName; }
		}

		public string OldValue
		{
			get { return m_oldValue; }
		}

		public string NewValue
		{
			get { return m_newValue; }
		}

		public string UserName
		{
			get { return m_userName; }
		}
	}
}
