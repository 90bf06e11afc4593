/*
 * Declares the device-manager contract. Incoming data and diagnostics arrive as events, outgoing
 * requests go through the Command helper, and Initialize, Start, Stop and Reinitialize drive its
 * lifecycle. Eight diagnostic events share DiagnosticDataEventArgs and four load-cell events share
 * LoadCellValueReceivedEventArgs. A single handler wired to several of these events therefore
 * cannot tell the sources apart by argument type alone.
 */
using EVTADOR.VIRTUi.Serial;
using EVTADOR.VIRTUi.Settings;
using System;

namespace EVTADOR.VIRTUi.Scale
{
    public interface IiQubeManager
    {
        event EventHandler<DiagnosticDataEventArgs> CellConnectDiagnosticDataReceived;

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

        event EventHandler<CommunicationsErrorEventArgs> CommunicationsError;

        event EventHandler SystemInitializing;

        event EventHandler SystemUpdated;

        event EventHandler<WeightReceivedEventArgs> WeightReceived;

        /// <summary>
        /// The interface itself encodes no required order among Initialize, Start, Stop and
        /// Reinitialize.
        /// </summary>
        void Initialize();

        void Start();

        void Stop();

        /// <summary>
        /// Outgoing requests are issued through this helper, and their results surface as the
        /// events declared above.
        /// </summary>
        IiQubeCommandHelper Command { get; }

        bool DemoMode { get; set; }

        bool IsInSetupMode { get; }

        EVTADOR.VIRTUi.iQube.IiQubeSerialNumber SerialNumber { get; }

        EVTADOR.VIRTUi.iQube.IiQubeVersionNumber VersionNumber { get; }

        void Reinitialize();

        ICellMonitor GetCellMonitor();
    }
}
