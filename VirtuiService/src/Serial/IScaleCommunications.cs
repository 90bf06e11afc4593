namespace EVTADOR.VIRTUi.Serial
{
	/// <summary>
	/// Defines an IScaleCommunications interface.
	/// </summary>
	public interface IScaleCommunications : ICommunications
	{
		#region Events

		/// <summary>
		/// Reports how far a send has progressed, for scale sends that take a while.
		/// </summary>
		event SendProgressEventHandler SendProgress;

		#endregion Events
	}
}
