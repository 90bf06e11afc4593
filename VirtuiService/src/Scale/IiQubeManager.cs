/*
 * Represents the link to an iQube unit: Initialize, Start and Stop control it, Command reaches its
 * commands and settings, and the events carry weight readings, per-cell values, diagnostic
 * results, supply and excitation voltages, communication errors and system state changes.
 * SerialNumber, VersionNumber and GetCellMonitor give access to related objects.
 */
using System;
using EVTADOR.VIRTUi.Serial;
using EVTADOR.VIRTUi.Settings;

namespace EVTADOR.VIRTUi.Scale
{
    /// <summary>
    /// Defines an interface for an iQube scale manager.
    /// </summary>
    public interface IiQubeManager
    {
        #region Events
        /// <summary>
        /// This event and the seven diagnostic events from MasterSlave through CellBalance share
        /// DiagnosticDataEventArgs, so one handler method can subscribe to any of them.
        /// </summary>
        event EventHandler<DiagnosticDataEventArgs> CellConnectDiagnosticDataReceived;
        /// <summary>
        /// Counts, weight, CMV and the RMV event below all use LoadCellValueReceivedEventArgs.
        /// </summary>
        event EventHandler<LoadCellValueReceivedEventArgs> LoadCellCountsReceived;
        event EventHandler<LoadCellValueReceivedEventArgs> LoadCellWeightReceived;
        event EventHandler<LoadCellValueReceivedEventArgs> LoadCellCMVReceived;
        event EventHandler<DiagnosticDataEventArgs> MasterSlaveCommunicationsDiagnosticDataReceived;
        event EventHandler<DiagnosticDataEventArgs> CellZeroReferenceDiagnosticDataReceived;
        event EventHandler<DiagnosticDataEventArgs> CellUnderloadDiagnosticDataReceived;
        event EventHandler<DiagnosticDataEventArgs> CellOverloadDiagnosticDataReceived;
        event EventHandler<DiagnosticDataEventArgs> CellNoiseDiagnosticDataReceived;
        event EventHandler<DiagnosticDataEventArgs> CellDriftDiagnosticDataReceived;
        event EventHandler<DiagnosticDataEventArgs> CellBalanceDiagnosticDataReceived;
        event EventHandler<ExcitationVoltageReceivedEventArgs> ExcitationVoltageReceived;
        event EventHandler<PowerSupplyVoltageReceivedEventArgs> PowerSupplyVoltageReceived;
        event EventHandler<LoadCellValueReceivedEventArgs> LoadCellRMVReceived;
        /// <summary>
        /// Uses the same args type as IScaleController.CommunicationsError.
        /// </summary>
        event EventHandler<CommunicationsErrorEventArgs> CommunicationsError;
        /// <summary>
        /// These two events are plain EventHandler, carrying no data beyond the sender.
        /// </summary>
        event EventHandler SystemInitializing;
        event EventHandler SystemUpdated;
        event EventHandler<WeightReceivedEventArgs> WeightReceived;
        #endregion Events

        #region Methods
        void Initialize();
        void Start();
        void Stop();
        #endregion Methods

        #region Properties
        IiQubeCommandHelper Command { get; }
        /// <summary>
        /// DemoMode is the only settable property here.
        /// </summary>
        bool DemoMode { get; set; }
        bool IsInSetupMode { get; }
        EVTADOR.VIRTUi.iQube.IiQubeSerialNumber SerialNumber { get; }
        EVTADOR.VIRTUi.iQube.IiQubeVersionNumber VersionNumber { get; }
        /// <summary>
        /// IScaleController, IDiagnosticsMonitor and the serial interfaces each declare their own
        /// Reinitialize, since none of these interfaces inherits from another.
        /// </summary>
        void Reinitialize();
        ICellMonitor GetCellMonitor();

        #endregion Properties
    }
}
