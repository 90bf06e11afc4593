using System;

namespace AuditTrail
{
	/// <summary>
	/// The decrypted contents of the audit trail; passed by value over remoting.
	/// </summary>
	[Serializable]
	public class ReadAuditTrailResponse
	{
		private string m_contents;

		public ReadAuditTrailResponse(string contents)
		{
			m_contents = contents;
		}

		public string Contents
		{
			get { return m_contents; }
		}
	}
}
