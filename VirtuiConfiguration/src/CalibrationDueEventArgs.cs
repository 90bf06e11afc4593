/*
 * Event data that carries the next calibration date, set once at construction and readable by
 * handlers.
 */
using System;

namespace EVTADOR.VIRTUi
{
	public class CalibrationDueEventArgs : EventArgs
	{
		private DateTime m_nextCalibrationDate;

		public CalibrationDueEventArgs(DateTime nextCalibrationDate)
		{
			m_nextCalibrationDate = nextCalibrationDate;
		}

		public DateTime NextCalibrationDate
		{
			get
			{
				return m_nextCalibrationDate;
			}
		}
	}
}
