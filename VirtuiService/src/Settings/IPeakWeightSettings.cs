/*
 * Keeps a peak weight as a decimal and the date it occurred for each scale number, with SetNewPeak
 * to record one and a PeakWeightChanged event.
 */
using System;
using EVTADOR.Settings;

namespace EVTADOR.VIRTUi.Settings
{
    /// <summary>
    /// Defines an IPeakWeightSettings interface.
    /// </summary>
    public interface IPeakWeightSettings : ISettings
    {
        #region Events

        event EventHandler<PeakWeightChangedEventArgs> PeakWeightChanged;

        #endregion Events

        #region Methods

        DateTime GetOccuranceDate( int scaleNumber );

        decimal GetPeakWeight( int scaleNumber );

        /// <summary>
        /// Takes decimal; a float weight needs an explicit cast, since C# has no implicit
        /// float-to-decimal conversion.
        /// </summary>
        void SetNewPeak( int scaleNumber, decimal value );

        #endregion Methods

    }
}
