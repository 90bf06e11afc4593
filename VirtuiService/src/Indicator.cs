/*
 * Opens a scale communications link, serial or TCP depending on the loaded settings, and builds an
 * iQube manager, five scale controllers and a diagnostics monitor on top of it, all resolved from
 * a Castle kernel. The constructor opens the port first, then resolves the manager and
 * controllers, then starts diagnostics. If controller setup fails, the port is closed again before
 * the error propagates. Shutdown and startup requests close and reopen the port, invalidate or
 * reinitialize the dependent parts in a fixed order, and raise events. Diagnostic state changes
 * are formatted into a text report and passed to the logging manager.
 */
using System;
using System.Collections;
using System.Reflection;
using Castle.MicroKernel;
using log4net;
using EVTADOR.Logging;
using EVTADOR.VIRTUi.iQube;
using EVTADOR.VIRTUi.Logging;
using EVTADOR.VIRTUi.Scale;
using EVTADOR.VIRTUi.Serial;
using EVTADOR.VIRTUi.Settings;

namespace EVTADOR.VIRTUi
{
    /// <summary>
    /// Holds the port, manager and controllers as shared state. Every public member assumes the
    /// constructor completed, which guarantees that the manager, controllers and monitor exist.
    /// </summary>
    public class Indicator : IDisposable, IIndicator
    {
        /// <summary>
        /// Set to null after shutdown or dispose. Startup and shutdown use null or a closed port as
        /// the "communications stopped" test.
        /// </summary>
        private IScaleCommunications m_communications;
        private readonly ICommunicationsSettings m_communicationsSettings;
        /// <summary>
        /// One-based scale number from 1 to 5. It is converted to an array position only in
        /// CurrentScale.
        /// </summary>
        private int m_currentScaleIndex;
        private IDiagnosticsMonitor m_diagnosticMonitor;

        private bool m_disposed;
        private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private IiQubeManager m_iqubeManager;
        private readonly IKernel m_kernel;
        /// <summary>
        /// Always five entries once constructed. Position 0 holds scale number 1, and so on up to
        /// position 4 for scale 5.
        /// </summary>
        private IScaleController[] m_scales;
        private readonly ISettingsManager m_settingsManager;

        public event EventHandler CommunicationsStartedViaRequest;
        public event EventHandler CommunicationsStoppedViaRequest;
        public event EventHandler CurrentScaleChanged;

        public Indicator(IKernel kernel, ICommunicationsSettings communicationsSettings,
            ISettingsManager settingsManager)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering Indicator");

            try
            {
                if (kernel == null) throw new ArgumentNullException("kernel can not be null.");
                if (communicationsSettings == null)
                    throw new ArgumentNullException("communicationsSettings can not be null.");
                if (settingsManager == null) throw new ArgumentNullException("settingsManager can not be null.");

                m_kernel = kernel;
                m_communicationsSettings = communicationsSettings;
                m_settingsManager = settingsManager;

                // Within this call, ReinitializeChildren does nothing, because the iQube manager
                // has not been resolved yet.
                if (!InitializeScalePort())
                    throw new CommunicationsException("Unable to open iQube communications port.\r\n" +
                                                      "Please check port settings and try again.");

                try
                {
                    // Errors from here arrive already wrapped as CommunicationsException. The
                    // catch closes and releases the open port so it is not left held by an object
                    // that was never returned.
                    InitializeScaleControllers();
                }
                catch
                {
                    m_communications.Close();
                    m_communications.Dispose();
                    m_communications = null;
                    throw;
                }
                InitializeDiagnosticsMonitor();

                // Assigned directly rather than through the property, so no CurrentScaleChanged
                // event fires during construction.
                m_currentScaleIndex = 1;
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting Indicator");
            }
        }

        #region IIndicator Members

        public IScaleController CurrentScale
        {
            // Maps the one-based index to the array. For example, CurrentScaleIndex 3 returns
            // m_scales[2].
            get { return m_scales[m_currentScaleIndex - 1]; }
        }

        public int CurrentScaleIndex
        {
            get { return m_currentScaleIndex; }
            set
            {
                // The upper limit matches the five controllers built in
                // InitializeScaleControllers; 0, negatives and 6 or more are rejected.
                if (value <= 0 || value > 5)
                    throw new ArgumentOutOfRangeException();

                // Setting the same scale again returns here, so no event is raised for a value
                // that did not change.
                if (m_currentScaleIndex == value)
                    return;

                m_currentScaleIndex = value;

                OnCurrentScaleChanged(EventArgs.Empty);
            }
        }

        public void Dispose()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering Dispose");

            try
            {
                Dispose(true);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting Dispose");
            }
        }

        public void InvalidateScales()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering InvalidateScales");

            try
            {
                foreach (var s in m_scales)
                    s.Invalidate();
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting InvalidateScales");
            }
        }

        public void ShutdownServiceCommunications()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering ShutdownServiceCommunications");

            try
            {
                // Does nothing when the port is already gone or closed, so repeated shutdown
                // requests are harmless.
                if (m_communications == null || !m_communications.IsOpen) return;

                // Subscribers are notified before any teardown, while the scales are still valid
                // and the manager is still running.
                OnCommunicationsStoppedViaRequest(EventArgs.Empty);

                foreach (IScaleController scale in m_scales)
                    scale.Invalidate();

                // The manager is stopped before the port beneath it is closed.
                m_iqubeManager.Stop();

                m_communications.Close();
                m_communications.Dispose();
                // Clearing the reference lets StartupServiceCommunications see communications as
                // stopped.
                m_communications = null;
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting ShutdownServiceCommunications");
            }
        }

        public void StartupServiceCommunications()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering StartupServiceCommunications");

            try
            {
                // An already open port means startup has already happened, so nothing is reloaded.
                if (m_communications != null && m_communications.IsOpen) return;
            
                // Settings are reloaded before the controllers reinitialize, so each controller
                // picks up the freshly loaded values.
                m_settingsManager.Load();

                if (m_scales != null)
                {
                    foreach (IScaleController controller in m_scales)
                        controller.Reinitialize();
                }

                m_kernel.Resolve<IPeakWeightSettings>().Load();

                // InitializeScalePort resolves a new communications object and reinitializes the
                // manager. The manager is started only if the port opened, but the printer, EDP
                // controller and diagnostics are reinitialized and the started event is raised
                // either way.
                if (InitializeScalePort())
                    m_iqubeManager.Start();

                m_kernel.Resolve<IPrinterController>().Reinitialize();
                m_kernel.Resolve<IEdpController>().Reinitialize();
                m_diagnosticMonitor.Reinitialize();

                OnCommunicationsStartedViaRequest(EventArgs.Empty);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting StartupServiceCommunications");
            }
        }

        public IiQubeManager iQube
        {
            get { return m_iqubeManager; }
        }

        public IScaleCommunications ScaleCommunications
        {
            get { return m_communications; }
        }

        public IScaleController[] ScaleControllers
        {
            get { return m_scales; }
        }

        public IiQubeSerialNumber SerialNumber
        {
            // Delegates to the manager; SerialNumber and Version both read from the same iQube
            // manager instance.
            get { return m_iqubeManager.SerialNumber; }
        }

        public IiQubeVersionNumber Version
        {
            get { return m_iqubeManager.VersionNumber; }
        }

        #endregion

        #region Events

        protected virtual void OnCommunicationsStartedViaRequest(EventArgs e)
        {
            // Skips raising the event when nobody has subscribed.
            if (CommunicationsStartedViaRequest != null)
                CommunicationsStartedViaRequest(this, e);
        }

        protected virtual void OnCommunicationsStoppedViaRequest(EventArgs e)
        {
            if (CommunicationsStoppedViaRequest != null)
                CommunicationsStoppedViaRequest(this, e);
        }

        protected virtual void OnCurrentScaleChanged(EventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering OnCurrentScaleChanged");

            try
            {
                if (CurrentScaleChanged != null) CurrentScaleChanged(this, e);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting OnCurrentScaleChanged");
            }
        }

        #endregion

        #region Private

        #region Destructor/Dispose

        /// <summary>
        /// Runs only if Dispose was never called. It passes false, so only the disposed flag is set
        /// and no other object is touched.
        /// </summary>
        ~Indicator()
        {
            Dispose(false);
        }

        private void CleanupDiagnosticMonitor()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering CleanupDiagnosticMonitor");

            try
            {
                // Guards against a monitor that was never created.
                if (m_diagnosticMonitor == null) return;

                // The handler is detached before disposal, so the monitor no longer holds a
                // reference back to this indicator.
                m_diagnosticMonitor.DiagnosticStateChanged -= m_diagnosticMonitor_DiagnosticStateChanged;
                m_diagnosticMonitor.Dispose();
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting CleanupDiagnosticMonitor");
            }
        }

        /// <summary>
        /// With disposing true, it stops diagnostics, invalidates the scales, then closes and
        /// releases the port. The flag makes a second call return immediately.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (m_disposed) return;

            if (disposing)
            {
                CleanupDiagnosticMonitor();

                // Dispose managed resources.
                if (m_scales != null)
                {
                    foreach (IScaleController s in m_scales)
                        s.Invalidate();
                }
                if (m_communications != null)
                {
                    m_communications.Close();
                    m_communications.Dispose();
                    m_communications = null;
                }

                // Take yourself off the Finalization queue 
                // to prevent finalization code for this object
                // from executing a second time.
                GC.SuppressFinalize(this);
            }

            m_disposed = true;
        }

        #endregion

        private void InitializeDiagnosticsMonitor()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering InitializeDiagnosticsMonitor");

            try
            {
                // Hashtable keys are passed to the kernel as named constructor arguments, here the
                // indicator itself.
                Hashtable arguments = new Hashtable();

                arguments.Add("indicator", this);

                m_diagnosticMonitor = m_kernel.Resolve<IDiagnosticsMonitor>(arguments);
                // Subscribing before Start ensures that state changes raised as soon as monitoring
                // begins reach the handler.
                m_diagnosticMonitor.DiagnosticStateChanged += m_diagnosticMonitor_DiagnosticStateChanged;
                m_diagnosticMonitor.Start();
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting InitializeDiagnosticsMonitor");
            }
        }

        private void InitializeScaleControllers()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering InitializeScaleControllers");

            try
            {
                Hashtable args = new Hashtable();

                args.Add("indicator", this);
                // Arguments reach only the component resolved, not its dependencies, so the
                // manager's parts that take the indicator are resolved with it first.
                args.Add("commandHelper", m_kernel.Resolve<IiQubeCommandHelper>(args));
                // Each part is resolved with the arguments collected so far, so later parts can
                // receive the earlier ones.
                args.Add("versionNumber", m_kernel.Resolve<IiQubeVersionNumber>(args));
                args.Add("serialNumber", m_kernel.Resolve<IiQubeSerialNumber>(args));

                m_iqubeManager = m_kernel.Resolve<IiQubeManager>(args);
                // Builds five controllers, each sharing the same manager and given scale numbers 1
                // through 5.
                m_scales = new IScaleController[5];

                for (int i = 0; i < m_scales.Length; i++)
                {
                    Hashtable arguments = new Hashtable();

                    arguments.Add("iqubeManager", m_iqubeManager);
                    arguments.Add("scaleNumber", i + 1);

                    m_scales[i] = m_kernel.Resolve<IScaleController>(arguments);
                }

                // Called only after all five controllers exist, so the manager is initialized with
                // the controllers already in place.
                m_iqubeManager.Initialize();
            }
            catch (Exception ex)
            {
                // Any resolution or initialization failure is logged and rethrown as a
                // CommunicationsException with the original as its inner exception.
                m_logger.Error(string.Empty, ex);
                throw new CommunicationsException("There has been an error starting the iQube.\r\n" +
                                                  "Please check port settings and wiring and try again.", ex);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting InitializeScaleControllers");
            }
        }

        private bool InitializeScalePort()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering InitializeScalePort");

            try
            {
                // Settings are reloaded on every call, so a changed connection type takes effect
                // at the next startup.
                m_communicationsSettings.Load();

                // Only RS232 selects the serial component. Every other communication type falls
                // through to the TCP component.
                if (m_communicationsSettings.ScaleCommunicationType == ScaleCommunicationTypes.RS232)
                    m_communications =
                        m_kernel.Resolve("SerialScaleCommunications", typeof(IScaleCommunications)) as
                            IScaleCommunications;
                else
                    m_communications =
                        m_kernel.Resolve("TcpScaleCommunications", typeof(IScaleCommunications)) as
                            IScaleCommunications;

                try
                {
                    m_communications.Open();

                    // Open may return without the port being open; that case falls through to
                    // return false.
                    if (m_communications.IsOpen)
                    {
                        ReinitializeChildren();
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    // Open failures are logged and reported as false rather than thrown. The
                    // failed communications object stays assigned to m_communications.
                    m_logger.Error(string.Empty, ex);
                }

                return false;
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting InitializeScalePort");
            }
        }

        private void m_diagnosticMonitor_DiagnosticStateChanged(object sender, DiagnosticStateChangedEventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering m_diagnosticMonitor_DiagnosticStateChanged");

            try
            {
                // Builds a multi-line report containing the scale number, the previous and new
                // states, the cell values and the extra context data.
                string data = string.Format("iQube2 Diagnostic Event Detected." + "\r\n" + "Scale: {0}" + "\r\n" +
                                            "Previous State: {1}" + "\r\n" + "New State: {2}" + "\r\n" + "Cell Data" +
                                            "\r\n" + "---------" + "\r\n" + "{3}" + "\r\n" + "Additional Data" +
                                            "\r\n" + "----------------" + "\r\n" + "{4}", e.ScaleNumber,
                    e.PreviousDiagnosticStateReadable, e.NewDiagnosticStateReadable, e.FormattedCellValues,
                    e.FormattedAdditionalContextData);

                // The settings are resolved and loaded on every event, so the current
                // error-logging configuration is always used.
                IiQubeErrorLoggingSettings settings =
                    m_kernel.Resolve<IiQubeErrorLoggingSettings>();

                settings.Load();

                try
                {
                    // Notification failures are logged here and not allowed to propagate back into
                    // the diagnostics monitor.
                    LoggingManager.Create().Notify(new iQubeAgentFactory(), data, settings);
                }
                catch (Exception ex)
                {
                    m_logger.Error(ex);
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting m_diagnosticMonitor_DiagnosticStateChanged");
            }
        }

        private void ReinitializeChildren()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering ReinitializeChildren");

            try
            {
                // The manager is null during the constructor's first port open, because the port
                // is opened before the manager is built.
                if (m_iqubeManager != null)
                    m_iqubeManager.Reinitialize();
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting ReinitializeChildren");
            }
        }

        #endregion
    }
}
