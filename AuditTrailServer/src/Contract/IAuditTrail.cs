namespace AuditTrail
{
	/// <summary>
	/// The audit trail as the clients see it: AuditTrailManager implements it and
	/// AuditTrailService hosts it over remoting.
	/// </summary>
	public interface IAuditTrail
	{
		void AddEntry(AddTextEntryRequest request);

		void AddEntry(AddValueChangedEntryRequest request);

		void ClearAuditTrail();

		void Ping();

		ReadAuditTrailResponse ReadAuditTrailContents();

		ValidateAuditTrailResponse ValidateAuditTrail();
	}
}
