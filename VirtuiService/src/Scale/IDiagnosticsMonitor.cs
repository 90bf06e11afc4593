/*
 * Reports diagnostic state through DiagnosticStateChanged, with Start, Stop and Reinitialize to
 * control the monitor and GetCachedDiagnosticEvent to fetch an args object for one scale number
 * without waiting for an event.
 */
using System;

namespace EVTADOR.VIRTUi.Scale
{
    /// <summary>
    /// Defines an IDiagnosticsMonitor interface.
    /// </summary>
    public interface IDiagnosticsMonitor
    {
        #region Events

        event EventHandler<DiagnosticStateChangedEventArgs> DiagnosticStateChanged;

        #endregion Events

        #region Methods

        DiagnosticStateChangedEventArgs GetCachedDiagnosticEvent( int scaleNumber );

        void Start();

        void Stop();

        /// <summary>
        /// Not IDisposable, so a using statement cannot take this type.
        /// </summary>
        void Dispose();

        void Reinitialize();

        #endregion Methods
    }
}
