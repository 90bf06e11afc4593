/*
 * Aggregates the device settings behind one ISettings. It holds single global, master/slave,
 * digital I/O, VIRTUi and ticket settings objects, plus lists for diagnostics, setpoints, load
 * cells and scales. Every member is get-only, so callers modify the returned objects and lists
 * rather than replacing them.
 */
using EVTADOR.Settings;
using System;
using System.Collections.Generic;

namespace EVTADOR.VIRTUi.Settings
{
    public interface ISettingsManager : ISettings
    {

        iQubeCommunications iQubeCommunications { get; }

        bool IsDirty { get; }

        GlobalSystemSettings GlobalSettings { get; }

        MasterSlaveSettings MasterSlaveSettings { get; }

        List<DiagnosticSettings> Diagnostics { get; }

        List<SetpointSettings> SetpointSettingsList { get; }

        event EventHandler SettingsChanged;

        DigitalIOSettings DigitalIOSettings { get; }

        VirtuiSettings VirtuiSettings { get; }

        List<LoadCellSettings> LoadCellSettingsList { get; }

        List<ScaleSettings> ScaleSettings { get; }

        TicketSettings TicketSettings { get; }
    }
}
