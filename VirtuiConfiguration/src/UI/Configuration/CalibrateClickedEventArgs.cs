using System;

namespace EVTADOR.VIRTUi.UI.Configuration
{
    /// <summary>
    /// Names the scale (1-based) whose calibration button was clicked.
    /// </summary>
    public class CalibrateClickedEventArgs : EventArgs
    {
        private readonly int m_scaleNumber;

        public CalibrateClickedEventArgs(int scaleNumber)
        {
            m_scaleNumber = scaleNumber;
        }

        public int ScaleNumber
        {
            get { return m_scaleNumber; }
        }
    }
}
