/*
 * Event argument classes that carry scale data to handlers: one wraps a raw stream frame string,
 * the other a weight snapshot whose diagnostic state ScaleDiagnosticMonitor.Process reads.
 */
using System;

namespace EVTADOR.VIRTUi.Scale
{
    public class WeightReceivedEventArgs : EventArgs
    {
        private readonly string m_streamFrame;

        public WeightReceivedEventArgs(string streamFrame)
        {
            m_streamFrame = streamFrame;
        }

        public string StreamFrame { get { return m_streamFrame; } }
    }

    public class WeightAvailableEventArgs : EventArgs
    {
        private readonly WeightSnapshot m_weight;

        public WeightAvailableEventArgs(WeightSnapshot weight)
        {
            m_weight = weight;
        }

        public WeightSnapshot Weight { get { return m_weight; } }

    }
}
