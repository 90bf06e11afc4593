/*
 * Event data for a Measure press, carrying the integer index of the control that raised it.
 */
using System;

namespace EVTADOR.VIRTUi.UI.Calibration
{
    public class MeasurePressEventArgs : EventArgs
    {
        private int m_controlIndex;

        public MeasurePressEventArgs(int controlIndex)
        {
            m_controlIndex = controlIndex;
        }

        public int ControlIndex
        {
            get { return m_controlIndex; }
        }
    }
}
