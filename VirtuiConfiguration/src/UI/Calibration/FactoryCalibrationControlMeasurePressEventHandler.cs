/*
 * Handler signature carrying only a sender and plain EventArgs, with no extra data.
 */
using EVTADOR.VIRTUi.Scale;
using System;

namespace EVTADOR.VIRTUi.UI.Calibration
{
    public delegate void FactoryCalibrationControlMeasurePressEventHandler(object sender, EventArgs e);
}
