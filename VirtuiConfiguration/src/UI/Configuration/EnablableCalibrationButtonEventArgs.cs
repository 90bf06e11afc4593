using System;

namespace EVTADOR.VIRTUi.UI.Configuration
{
    /// <summary>
    /// Lets the host say whether the calibration buttons are enabled; they are unless a
    /// subscriber clears EnableCalibration.
    /// </summary>
    public class EnablableCalibrationButtonEventArgs : EventArgs
    {
        private bool m_enableCalibration = true;

        public bool EnableCalibration
        {
            get { return m_enableCalibration; }
            set { m_enableCalibration = value; }
        }
    }
}
