using System;

namespace AuditTrail
{
	/// <summary>
	/// Whether the audit trail still matches its digest; passed by value over remoting.
	/// </summary>
	[Serializable]
	public class ValidateAuditTrailResponse
	{
		private bool m_isValid;

		public ValidateAuditTrailResponse(bool isValid)
		{
			m_isValid = isValid;
		}

		public bool IsValid
		{
			get { return m_isValid; }
		}
	}
}
