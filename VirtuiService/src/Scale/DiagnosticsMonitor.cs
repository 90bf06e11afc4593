/*
 * Feeds weight frames from the indicator's enabled scales to one ScaleDiagnosticMonitor per scale,
 * caches the last state change each monitor reports, and raises it again through
 * DiagnosticStateChanged. Start builds the monitors and subscribes to WeightAvailable. Stop
 * unsubscribes and drops them. Reinitialize runs both under one lock, so the monitored set follows
 * whichever scales are enabled now. The m_monitors lock guards the map and the subscriptions, the
 * m_cachedEvents lock guards the cache, and each monitor object is locked while it processes a
 * frame.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using log4net;
using EVTADOR.VIRTUi.Settings;

namespace EVTADOR.VIRTUi.Scale
{
    /// <summary>
    /// Watches the diagnostic state of every enabled scale through one ScaleDiagnosticMonitor per
    /// scale, keeps each scale's last notice and raises DiagnosticStateChanged for it.
    /// </summary>
    public class DiagnosticsMonitor : IDiagnosticsMonitor, IDisposable
    {
        #region Statics

        private static readonly ILog m_logger = LogManager.GetLogger(
                                               MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region Member Variables

        /// <summary>
        /// Holds the last non-null state change for each scale number. Stop does not clear it, so
        /// cached notices survive Reinitialize.
        /// </summary>
        private readonly Dictionary<int, DiagnosticStateChangedEventArgs> m_cachedEvents;
        private bool m_disposed;
        private readonly IiQubeErrorLoggingSettings m_errorLoggingSettings;
        private readonly IIndicator m_indicator;
        /// <summary>
        /// One monitor per enabled scale, keyed by scale number.
        /// </summary>
        private readonly Dictionary<int, ScaleDiagnosticMonitor> m_monitors;
        private readonly ISettingsManager m_settingsManager;

        #endregion

        #region Events

        public event EventHandler<DiagnosticStateChangedEventArgs> DiagnosticStateChanged;

        #endregion

        #region Constructors

        public DiagnosticsMonitor(IIndicator indicator, ISettingsManager settingsManager, IiQubeErrorLoggingSettings errorLoggingSettings)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering DiagnosticsMonitor");
            try
            {
                if (indicator == null) throw new ArgumentNullException("indicator can not be null.");
                if (settingsManager == null) throw new ArgumentNullException("settingsManager can not be null.");
                if (errorLoggingSettings == null) throw new ArgumentNullException("errorLoggingSettings can not be null.");

                m_indicator = indicator;
                m_settingsManager = settingsManager;
                m_errorLoggingSettings = errorLoggingSettings;
                m_monitors = new Dictionary<int, ScaleDiagnosticMonitor>();
                m_cachedEvents = new Dictionary<int, DiagnosticStateChangedEventArgs>();
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting DiagnosticsMonitor");
            }
        }

        #endregion

        #region IDiagnosticsMonitor Members

        /// <summary>
        /// Returns null for a scale that has never reported a change, including a scale that has no
        /// monitor.
        /// </summary>
        public DiagnosticStateChangedEventArgs GetCachedDiagnosticEvent(int scaleNumber)
        {
            lock (m_cachedEvents)
            {
                DiagnosticStateChangedEventArgs e;
                return m_cachedEvents.TryGetValue(scaleNumber, out e) ? e : null;
            }
        }

        public void Start()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering Start");
            try
            {
                lock (m_monitors)
                {
                    // Calling Start again while monitors exist does nothing, so handlers are not
                    // subscribed twice; Stop must run first before the set can be rebuilt.
                    if (m_monitors.Count > 0) return;

                    foreach (IScaleController scale in m_indicator.ScaleControllers)
                    {
                        // Disabled scales get neither a monitor nor a subscription.
                        if (!scale.Enabled) continue;

                        // The monitor is keyed by ScaleNumber, and scale_WeightAvailable looks it
                        // up by the frame's Weight.ScaleNumber.
                        m_monitors[scale.ScaleNumber] = new ScaleDiagnosticMonitor(scale.ScaleNumber, m_indicator, m_settingsManager, m_errorLoggingSettings);
                        scale.WeightAvailable += scale_WeightAvailable;
                    }
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting Start");
            }
        }

        public void Stop()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering Stop");
            try
            {
                lock (m_monitors)
                {
                    // This loops over every scale, not only the enabled ones, so a scale whose
                    // Enabled flag changed since Start is still unsubscribed.
                    foreach (IScaleController scale in m_indicator.ScaleControllers)
                        scale.WeightAvailable -= scale_WeightAvailable;

                    m_monitors.Clear();
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting Stop");
            }
        }

        public void Dispose()
        {
            // A second Dispose does nothing.
            if (m_disposed) return;

            Stop();
            m_disposed = true;
        }

        /// <summary>
        /// Rereads the settings of each scale's monitor; the set of monitored scales follows the
        /// scales enabled now.
        /// </summary>
        public void Reinitialize()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering Reinitialize");
            try
            {
                lock (m_monitors)
                {
                    // Monitor locks are re-entrant, so the nested locks in Stop and Start succeed
                    // on this thread. Meanwhile, frame handlers wait and then find the rebuilt map
                    // rather than an empty one.
                    Stop();
                    Start();

                    foreach (ScaleDiagnosticMonitor monitor in m_monitors.Values)
                        monitor.Reinitialize();
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting Reinitialize");
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// Frames arrive on the thread pool. While a scale's monitor is still gathering readings
        /// for one frame, later frames of that scale are skipped; the state they carry is seen
        /// again in the next frame.
        /// </summary>
        private void scale_WeightAvailable(object sender, WeightAvailableEventArgs e)
        {
            ScaleDiagnosticMonitor monitor;

            lock (m_monitors)
            {
                // Frames of a scale with no monitor are dropped. The map lock is released before
                // processing, so a slow monitor does not hold up Start, Stop or other scales.
                if (!m_monitors.TryGetValue(e.Weight.ScaleNumber, out monitor)) return;
            }

            // This locks the monitor object itself, so different scales are processed in parallel.
            if (!Monitor.TryEnter(monitor)) return;
            try
            {
                DiagnosticStateChangedEventArgs stateChanged = monitor.Process(e);

                // A null result means no state change, so nothing is cached or raised.
                if (stateChanged == null) return;

                lock (m_cachedEvents)
                {
                    // The cache is written before the event fires, so a handler that calls
                    // GetCachedDiagnosticEvent sees this notice.
                    m_cachedEvents[stateChanged.ScaleNumber] = stateChanged;
                }
                // The event is raised on the pool thread while the monitor lock is held. A handler
                // exception is caught and logged, and the notice stays cached.
                OnDiagnosticStateChanged(stateChanged);
            }
            catch (Exception ex)
            {
                m_logger.Error(ex);
            }
            finally
            {
                Monitor.Exit(monitor);
            }
        }

        protected virtual void OnDiagnosticStateChanged(DiagnosticStateChangedEventArgs e)
        {
            // Copying the delegate to a local keeps a concurrent unsubscribe from nulling it
            // between the check and the call.
            EventHandler<DiagnosticStateChangedEventArgs> handler = DiagnosticStateChanged;

            if (handler != null) handler(this, e);
        }

        #endregion
    }
}
