/*
 * Carries the new peak weight and the time it was recorded to PeakWeightChanged handlers; both
 * values are fixed at construction.
 */
using System;

namespace EVTADOR.VIRTUi.Settings
{
	public class PeakWeightChangedEventArgs : EventArgs
	{
		public PeakWeightChangedEventArgs(decimal newWeight, DateTime newDate)
		{
			m_newWeight = newWeight;
			m_newDate = newDate;
		}

		public DateTime NewDate
		{
			get { return m_newDate; }
		}

		public decimal NewWeight
		{
			get { return m_newWeight; }
		}

		private DateTime m_newDate;
		private decimal m_newWeight;
	}
}
