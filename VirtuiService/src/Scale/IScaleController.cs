/*
 * Represents one scale to the rest of the service: callers issue operator actions such as zero,
 * tare, gross/net and units changes as void methods, read the latest WeightSnapshot, and subscribe
 * to WeightAvailable, CapacityChanged and CommunicationsError. The stream and ticket formatters
 * take an IScaleController as their input, and the iQube property links the scale to its
 * IiQubeManager.
 */
using System;
using EVTADOR.VIRTUi.Settings;
using EVTADOR.VIRTUi.Scale;

namespace EVTADOR.VIRTUi.Scale
{
    public interface IScaleController
    {
        #region Methods
        void Reinitialize();
        #endregion Methods

        #region Events
        event EventHandler CapacityChanged;
        event EventHandler<WeightAvailableEventArgs> WeightAvailable;
        event EventHandler<CommunicationsErrorEventArgs> CommunicationsError;
        #endregion Events

        #region Methods
        void Invalidate();
        void ZeroScale();
        void ToggleWeighMode();
        void ToggleUnits();
        void SetPrimaryUnits();
        void SetSecondaryUnits();
        void Tare();
        /// <summary>
        /// Sets an explicit tare value as a float, where the parameterless Tare takes none.
        /// </summary>
        void Tare( float tareValue );
        void ClearTare();
        void SetNetMode();
        void SetGrossMode();
        void ClearConsecutiveNumber();

        #endregion Methods

        #region Properties

        bool Enabled { get; }

        string Name { get; }

        IiQubeManager iQube { get; }

        WeightSnapshot Snapshot { get; }

        IPeakWeightSettings PeakWeight { get; }

        int ScaleNumber { get; }

        /// <summary>
        /// Capacity is a settable string, with CapacityChanged as a separate event.
        /// </summary>
        string Capacity { get; set; }
        #endregion Properties
    }
}
