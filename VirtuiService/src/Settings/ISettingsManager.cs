/*
 * Gathers the service's settings groups, the iQube communications object and a dirty flag behind
 * one object, plus a SettingsChanged event.
 */
using System;
using System.Collections.Generic;
using EVTADOR.Settings;

namespace EVTADOR.VIRTUi.Settings
{
    /// <summary>
    /// Defines the settings manager interface.
    /// </summary>
    public interface ISettingsManager : ISettings
    {
        #region Events
        event EventHandler SettingsChanged;
        #endregion Events

        #region Properties
        iQubeCommunications iQubeCommunications { get; }
        bool IsDirty { get; }
        GlobalSystemSettings GlobalSettings { get; }
        MasterSlaveSettings MasterSlaveSettings { get; }
        /// <summary>
        /// The list properties are get-only, but callers can still add to or remove from the List
        /// objects they return.
        /// </summary>
        List<DiagnosticSettings> Diagnostics { get; }
        List<SetpointSettings> SetpointSettingsList { get; }
        DigitalIOSettings DigitalIOSettings { get; }
        VirtuiSettings VirtuiSettings { get; }
        List<LoadCellSettings> LoadCellSettingsList { get; }
        List<ScaleSettings> ScaleSettings { get; }
        TicketSettings TicketSettings { get; }

        #endregion Properties
    }
}
