/*
 * Declares a Start method and a CalibrationDue event carrying CalibrationDueEventArgs.
 */
using System;

namespace EVTADOR.VIRTUi {

	public interface INextCalibrationMonitor {

		event EventHandler<CalibrationDueEventArgs> CalibrationDue;

		void Start();
	}

}
