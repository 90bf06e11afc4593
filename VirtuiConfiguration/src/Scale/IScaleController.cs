/*
 * Declares the controls for one scale: zero, tare, gross/net and units commands, plus events for
 * weight, capacity changes and communication errors. It also gives read access to a weight
 * snapshot, peak-weight settings, the scale number and the underlying device manager. Tare() and
 * Tare(float) are overloads, one without a value and one with an explicit tare.
 */
using EVTADOR.VIRTUi.Settings;
using System;

namespace EVTADOR.VIRTUi.Scale
{
    public interface IScaleController
    {
        void Reinitialize();

        bool Enabled { get; }

        event EventHandler CapacityChanged;

        string Name { get; }

        event EventHandler<WeightAvailableEventArgs> WeightAvailable;

        event EventHandler<CommunicationsErrorEventArgs> CommunicationsError;

        void Invalidate();

        void ZeroScale();

        void ToggleWeighMode();

        void ToggleUnits();

        void SetPrimaryUnits();

        void SetSecondaryUnits();

        void Tare();

        void Tare(float tareValue);

        void ClearTare();

        void SetNetMode();

        void SetGrossMode();

        void ClearConsecutiveNumber();

        /// <summary>
        /// Exposes the same IiQubeManager contract that carries the per-cell diagnostic events and
        /// the Command helper.
        /// </summary>
        IiQubeManager iQube { get; }

        WeightSnapshot Snapshot { get; }

        IPeakWeightSettings PeakWeight { get; }

        int ScaleNumber { get; }

        string Capacity { get; set; }
    }
}
