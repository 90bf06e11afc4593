/*
 * Declares per-scale peak storage: read the peak and its date by scale number, set a new peak, and
 * observe PeakWeightChanged.
 */
using EVTADOR.Settings;
using System;

namespace EVTADOR.VIRTUi.Settings
{
    public interface IPeakWeightSettings : ISettings
    {
        event EventHandler<PeakWeightChangedEventArgs> PeakWeightChanged;

        DateTime GetOccuranceDate(int scaleNumber);

        decimal GetPeakWeight(int scaleNumber);

        void SetNewPeak(int scaleNumber, decimal value);
    }
}
