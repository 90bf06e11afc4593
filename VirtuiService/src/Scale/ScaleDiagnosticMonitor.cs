/*
 * Watches the diagnostic state carried by each weight snapshot of one scale. While either that
 * state or the previously recorded one is an error, it builds a DiagnosticStateChangedEventArgs
 * holding the scale's load cell readings and extra data chosen by the state letter. Process is the
 * entry point: it throttles notifications per state, calls GetCellValues, and then calls
 * GetAdditionalDiagnosticContextData, which dispatches to one Request method. Each request
 * subscribes a handler on the indicator's iQube, sends commands, and blocks on an AutoResetEvent
 * until its handler has counted the expected number of replies or a timeout passes. All requests
 * share one expected count, one received counter, one event and m_additionalContextData, so they
 * have to run one after another.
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
    /// Keeps per-scale state between calls to Process, so one instance serves the one scale number
    /// it was built with.
    /// </summary>
    internal class ScaleDiagnosticMonitor
    {
        #region Statics

        /// <summary>
        /// Diagnostic state string that means no error; Process compares both the new state and the
        /// recorded state against it before it does any work.
        /// </summary>
        private const string NO_ERROR = " ";
        private static readonly ILog m_logger = LogManager.GetLogger(
                                               MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region Member Variables

        /// <summary>
        /// Text attached to the result. Process clears it, the diagnostic reply handlers replace it
        /// with the device's data, and the voltage requests append "key!value?" pairs to it.
        /// </summary>
        private string m_additionalContextData = "";
        /// <summary>
        /// Latest raw millivolt reading per cell number. It is never cleared, so a reading stays
        /// until the same cell reports again.
        /// </summary>
        private Dictionary<int, double> m_cellValues;
        /// <summary>
        /// Source of NotificationTimeSpan, in seconds, used by the throttle in Process;
        /// Reinitialize reloads it.
        /// </summary>
        private readonly IiQubeErrorLoggingSettings m_errorLoggingSettings;
        /// <summary>
        /// Last time each diagnostic state string was seen, used to suppress repeat notifications
        /// for that state; access is guarded by a lock on the dictionary itself.
        /// </summary>
        private Dictionary<string, DateTime> m_eventTriggerTimes;
        /// <summary>
        /// Excitation voltages keyed by board number minus one, so boards 1 to 4 become keys 0 to
        /// 3; the dictionary is never cleared.
        /// </summary>
        private Dictionary<int, double> m_excitationVoltages;
        /// <summary>
        /// Gives access to the iQube device, whose events deliver the replies and whose Command
        /// object sends the requests.
        /// </summary>
        private readonly IIndicator m_indicator;
        /// <summary>
        /// Signalled by a reply handler once the received count reaches m_numberOfItems. Each
        /// request replaces it with a new unsignalled event before it sends anything.
        /// </summary>
        private AutoResetEvent m_itemReceivedEvent;
        /// <summary>
        /// Number of replies the current request waits for; volatile because the reply handlers
        /// read it on whatever thread raises the iQube event.
        /// </summary>
        private volatile int m_numberOfItems;
        /// <summary>
        /// Power supply voltages keyed by board number minus one, filled the same way as
        /// m_excitationVoltages.
        /// </summary>
        private Dictionary<int, double> m_powerSupplyValues;
        /// <summary>
        /// Replies counted for the current request. It is reset to zero with Interlocked before
        /// each request and incremented by the handlers.
        /// </summary>
        private long m_receivedItemCount;
        /// <summary>
        /// State seen on the previous call to Process. It starts as NO_ERROR and becomes the
        /// oldState of the next result.
        /// </summary>
        private string m_recordedState;
        /// <summary>
        /// One-based scale number; GetCellValues subtracts one from it to index ScaleSettings.
        /// </summary>
        private int m_scaleNumber;
        private readonly ISettingsManager m_settingsManager;

        #endregion

        #region Constructors

        /// <summary>
        /// Stores the collaborators and starts with no recorded error and empty caches, so a first
        /// Process call whose state is NO_ERROR does nothing.
        /// </summary>
        public ScaleDiagnosticMonitor(int scaleNumber, IIndicator indicator, ISettingsManager settingsManager, IiQubeErrorLoggingSettings errorLoggingSetttings)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering ScaleDiagnosticMonitor");
            try
            {
                m_scaleNumber = scaleNumber;
                m_indicator = indicator;
                m_settingsManager = settingsManager;
                m_errorLoggingSettings = errorLoggingSetttings;
                m_recordedState = NO_ERROR;
                m_cellValues = new Dictionary<int, double>();
                m_powerSupplyValues = new Dictionary<int, double>();
                m_excitationVoltages = new Dictionary<int, double>();
                m_eventTriggerTimes = new Dictionary<string, DateTime>();
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting ScaleDiagnosticMonitor");
            }
        }

        #endregion

        #region Member Functions

        /// <summary>
        /// Maps a single-letter diagnostic state to the matching request, which fills
        /// m_additionalContextData. Any other value, including NO_ERROR, sends nothing and leaves
        /// the data empty. Each request blocks for at most 2 seconds.
        /// </summary>
        void GetAdditionalDiagnosticContextData(string state)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering GetAdditionalDiagnosticContextData");
            try
            {

                switch (state)
                {
                    case "P":
                        RequestPowerSupplyVoltages();
                        break;
                    case "E":
                        RequestExcitationVoltages();
                        break;
                    case "L":
                        RequestCellBalanceDiagnostics();
                        break;
                    case "D":
                        RequestCellDriftDiagnostics();
                        break;
                    case "N":
                        RequestCellNoiseDiagnostics();
                        break;
                    case "V":
                        RequestCellOverloadDiagnostics();
                        break;
                    case "U":
                        RequestCellUnderloadDiagnostics();
                        break;
                    case "R":
                        RequestCellZeroReferenceDiagnostics();
                        break;
                    case "S":
                        RequestMasterSlaveCommunicationsDiagnostics();
                        break;
                    case "C":
                        RequestCellConnectDiagnostics();
                        break;
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting GetAdditionalDiagnosticContextData");
            }
        }

        /// <summary>
        /// Subscribes the RMV handler, asks the iQube for the raw millivolt reading of every cell
        /// assigned to this scale, and waits up to 5 seconds for one valid reply per cell. It
        /// returns null on timeout; otherwise it returns a copy of m_cellValues, so later replies
        /// don't change the caller's dictionary. The handler stays subscribed after return, and
        /// Process removes it in its finally block.
        /// </summary>
        Dictionary<int, double> GetCellValues()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering GetCellValues");
            try
            {
                try
                {
                    m_indicator.iQube.LoadCellRMVReceived += iQube_LoadCellRMVReceived;

                    // Scale numbers are one-based, so scale 1 reads ScaleSettings[0]; an index
                    // error lands in the catch below.
                    List<int> cellNumbers = m_settingsManager.ScaleSettings[m_scaleNumber - 1].AssignedCells;

                    // Count and event are reset before any request goes out, so a reply that
                    // arrives while the loop is still sending is counted for this batch.
                    m_numberOfItems = cellNumbers.Count;
                    Interlocked.Exchange(ref m_receivedItemCount, 0);
                    m_itemReceivedEvent = new AutoResetEvent(false);

                    foreach (int cellNumber in cellNumbers)
                    {
                        m_indicator.iQube.Command.RequestLoadCellRawMV(cellNumber);
                    }

                    // With no assigned cells the expected count is 0, no handler ever signals, and
                    // this returns null after the full 5 seconds.
                    if (!m_itemReceivedEvent.WaitOne(5000, false))
                    {
                        if (m_logger.IsWarnEnabled) m_logger.Warn("Timeout waiting for response to cell RMV requests...");
                        return null;
                    }
                }
                catch (Exception logEx)
                {
                    // An exception skips the timeout check, so the method returns a copy of
                    // whatever m_cellValues already holds rather than null.
                    m_logger.Error(logEx);
                }
                // Because m_cellValues is never cleared, the copy may also hold cells that did not
                // reply this time but reported on an earlier call.
                return new Dictionary<int, double>(m_cellValues);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting GetCellValues");
            }
        }

        /// <summary>
        /// Diagnostic replies carry one block of data, so this handler replaces
        /// m_additionalContextData and counts one reply. Its request expects 1, so the first reply
        /// signals the waiter.
        /// </summary>
        void iQube_CellBalanceDiagnosticDataReceived(object sender, DiagnosticDataEventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering iQube_CellBalanceDiagnosticDataReceived");
            try
            {
                m_additionalContextData = e.diagnosticData;

                Interlocked.Increment(ref m_receivedItemCount);

                // The check tests equality, so only the reply that brings the count exactly to the
                // expected number signals; further replies do not.
                if (Interlocked.Read(ref m_receivedItemCount) == m_numberOfItems) m_itemReceivedEvent.Set();
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting iQube_CellBalanceDiagnosticDataReceived");
            }
        }

        /// <summary>
        /// Handles the cell connection reply in the same single-reply way as the balance handler.
        /// </summary>
        void iQube_CellConnectDiagnosticDataReceived(object sender, DiagnosticDataEventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering iQube_CellConnectDiagnosticDataReceived");
            try
            {
                m_additionalContextData = e.diagnosticData;

                Interlocked.Increment(ref m_receivedItemCount);

                if (Interlocked.Read(ref m_receivedItemCount) == m_numberOfItems) m_itemReceivedEvent.Set();
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting iQube_CellConnectDiagnosticDataReceived");
            }
        }

        /// <summary>
        /// Handles the drift reply; it overwrites any data left by an earlier request.
        /// </summary>
        void iQube_CellDriftDiagnosticDataReceived(object sender, DiagnosticDataEventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering iQube_CellDriftDiagnosticDataReceived");
            try
            {
                m_additionalContextData = e.diagnosticData;

                Interlocked.Increment(ref m_receivedItemCount);

                if (Interlocked.Read(ref m_receivedItemCount) == m_numberOfItems) m_itemReceivedEvent.Set();
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting iQube_CellDriftDiagnosticDataReceived");
            }
        }

        /// <summary>
        /// Handles the noise reply with the same replace, count and signal steps.
        /// </summary>
        void iQube_CellNoiseDiagnosticDataReceived(object sender, DiagnosticDataEventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering iQube_CellNoiseDiagnosticDataReceived");
            try
            {
                m_additionalContextData = e.diagnosticData;

                Interlocked.Increment(ref m_receivedItemCount);

                if (Interlocked.Read(ref m_receivedItemCount) == m_numberOfItems) m_itemReceivedEvent.Set();
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting iQube_CellNoiseDiagnosticDataReceived");
            }
        }

        /// <summary>
        /// Handles the overload reply with the same replace, count and signal steps.
        /// </summary>
        void iQube_CellOverloadDiagnosticDataReceived(object sender, DiagnosticDataEventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering iQube_CellOverloadDiagnosticDataReceived");
            try
            {
                m_additionalContextData = e.diagnosticData;

                Interlocked.Increment(ref m_receivedItemCount);

                if (Interlocked.Read(ref m_receivedItemCount) == m_numberOfItems) m_itemReceivedEvent.Set();
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting iQube_CellOverloadDiagnosticDataReceived");
            }
        }

        /// <summary>
        /// Handles the underload reply with the same replace, count and signal steps.
        /// </summary>
        void iQube_CellUnderloadDiagnosticDataReceived(object sender, DiagnosticDataEventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering iQube_CellUnderloadDiagnosticDataReceived");
            try
            {
                m_additionalContextData = e.diagnosticData;

                Interlocked.Increment(ref m_receivedItemCount);

                if (Interlocked.Read(ref m_receivedItemCount) == m_numberOfItems) m_itemReceivedEvent.Set();
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting iQube_CellUnderloadDiagnosticDataReceived");
            }
        }

        /// <summary>
        /// Handles the zero reference reply with the same replace, count and signal steps.
        /// </summary>
        void iQube_CellZeroReferenceDiagnosticDataReceived(object sender, DiagnosticDataEventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering iQube_CellZeroReferenceDiagnosticDataReceived");
            try
            {
                m_additionalContextData = e.diagnosticData;

                Interlocked.Increment(ref m_receivedItemCount);

                if (Interlocked.Read(ref m_receivedItemCount) == m_numberOfItems) m_itemReceivedEvent.Set();
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting iQube_CellZeroReferenceDiagnosticDataReceived");
            }
        }

        /// <summary>
        /// NaN readings are neither stored nor counted. If one of the four boards reports NaN, the
        /// count stops at 3 and RequestExcitationVoltages waits out its full 2 seconds.
        /// </summary>
        void iQube_ExcitationVoltageReceived(object sender, ExcitationVoltageReceivedEventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering iQube_ExcitationVoltageReceived");
            try
            {
                if (!double.IsNaN(e.Voltage))
                {
                    // Board numbers are one-based, so board 1 is stored under key 0.
                    m_excitationVoltages[e.BoardNumber - 1] = e.Voltage;

                    Interlocked.Increment(ref m_receivedItemCount);

                    if (Interlocked.Read(ref m_receivedItemCount) == m_numberOfItems) m_itemReceivedEvent.Set();
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting iQube_ExcitationVoltageReceived");
            }
        }

        /// <summary>
        /// Stores each valid reading under its cell number and signals once one reply per assigned
        /// cell has arrived. Any exception is caught here, so it does not reach the code raising
        /// the event.
        /// </summary>
        void iQube_LoadCellRMVReceived(object sender, LoadCellValueReceivedEventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering iQube_LoadCellRMVReceived");
            try
            {
                // A NaN reading is not counted, so a single NaN cell makes GetCellValues time out
                // and return null.
                if (!double.IsNaN(e.CellVoltage))
                {
                    m_cellValues[e.CellNumber] = e.CellVoltage;

                    Interlocked.Increment(ref m_receivedItemCount);
                    if (Interlocked.Read(ref m_receivedItemCount) == m_numberOfItems) m_itemReceivedEvent.Set();
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting iQube_LoadCellRMVReceived");
            }
        }

        /// <summary>
        /// Handles the master-slave communications reply with the same replace, count and signal
        /// steps.
        /// </summary>
        void iQube_MasterSlaveCommunicationsDiagnosticDataReceived(object sender, DiagnosticDataEventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering iQube_MasterSlaveCommunicationsDiagnosticDataReceived");
            try
            {
                m_additionalContextData = e.diagnosticData;

                Interlocked.Increment(ref m_receivedItemCount);

                if (Interlocked.Read(ref m_receivedItemCount) == m_numberOfItems) m_itemReceivedEvent.Set();
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting iQube_MasterSlaveCommunicationsDiagnosticDataReceived");
            }
        }

        /// <summary>
        /// Works like the excitation handler but fills m_powerSupplyValues; NaN replies are dropped
        /// and not counted.
        /// </summary>
        void iQube_PowerSupplyVoltageReceived(object sender, PowerSupplyVoltageReceivedEventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering iQube_PowerSupplyVoltageReceived");
            try
            {
                if (!double.IsNaN(e.Voltage))
                {
                    m_powerSupplyValues[e.BoardNumber - 1] = e.Voltage;

                    Interlocked.Increment(ref m_receivedItemCount);
                    if (Interlocked.Read(ref m_receivedItemCount) == m_numberOfItems) m_itemReceivedEvent.Set();
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting iQube_PowerSupplyVoltageReceived");
            }
        }

        /// <summary>
        /// The request methods share one shape: set the expected replies, reset the counter, create
        /// a new event, subscribe, send, wait 2 seconds, and unsubscribe in finally. A timeout is
        /// only logged, and Process still builds its result with whatever m_additionalContextData
        /// holds.
        /// </summary>
        void RequestCellBalanceDiagnostics()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering RequestCellBalanceDiagnostics");
            try
            {
                // The expected count, counter and event are all set before subscribing, so a reply
                // is never compared against the previous request's values.
                m_numberOfItems = 1;
                Interlocked.Exchange(ref m_receivedItemCount, 0);
                m_itemReceivedEvent = new AutoResetEvent(false);
                m_indicator.iQube.CellBalanceDiagnosticDataReceived += iQube_CellBalanceDiagnosticDataReceived;

                try
                {
                    m_indicator.iQube.Command.RequestCellBalanceDiagnosticData();

                    if (!m_itemReceivedEvent.WaitOne(2000, false))
                        if (m_logger.IsWarnEnabled) m_logger.Warn("Timeout waiting for response to additional data requests (Balance)...");
                }
                finally
                {
                    // Unsubscribing in finally keeps a late reply of this kind from incrementing
                    // the shared counter during a later request.
                    m_indicator.iQube.CellBalanceDiagnosticDataReceived -= iQube_CellBalanceDiagnosticDataReceived;
                }
            }
            catch (Exception ex)
            {
                m_logger.Error(ex);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting RequestCellBalanceDiagnostics");
            }
        }

        /// <summary>
        /// Requests cell connection data with the single-reply pattern of
        /// RequestCellBalanceDiagnostics.
        /// </summary>
        void RequestCellConnectDiagnostics()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering RequestCellConnectDiagnostics");
            try
            {
                m_numberOfItems = 1;
                Interlocked.Exchange(ref m_receivedItemCount, 0);
                m_itemReceivedEvent = new AutoResetEvent(false);
                m_indicator.iQube.CellConnectDiagnosticDataReceived += iQube_CellConnectDiagnosticDataReceived;

                try
                {
                    m_indicator.iQube.Command.RequestCellConnectionDiagnosticData();

                    if (!m_itemReceivedEvent.WaitOne(2000, false))
                        if (m_logger.IsWarnEnabled) m_logger.Warn("Timeout waiting for response to additional data requests (Cell Connection)...");
                }
                finally
                {
                    m_indicator.iQube.CellConnectDiagnosticDataReceived -= iQube_CellConnectDiagnosticDataReceived;
                }
            }
            catch (Exception ex)
            {
                m_logger.Error(ex);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting RequestCellConnectDiagnostics");
            }
        }

        /// <summary>
        /// Requests drift data with the same single-reply pattern and 2-second wait.
        /// </summary>
        void RequestCellDriftDiagnostics()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering RequestCellDriftDiagnostics");
            try
            {
                m_numberOfItems = 1;
                Interlocked.Exchange(ref m_receivedItemCount, 0);
                m_itemReceivedEvent = new AutoResetEvent(false);
                m_indicator.iQube.CellDriftDiagnosticDataReceived += iQube_CellDriftDiagnosticDataReceived;

                try
                {
                    m_indicator.iQube.Command.RequestCellDriftDiagnosticData();

                    if (!m_itemReceivedEvent.WaitOne(2000, false))
                        if (m_logger.IsWarnEnabled) m_logger.Warn("Timeout waiting for response to additional data requests (Drift)...");
                }
                finally
                {
                    m_indicator.iQube.CellDriftDiagnosticDataReceived -= iQube_CellDriftDiagnosticDataReceived;
                }
            }
            catch (Exception ex)
            {
                m_logger.Error(ex);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting RequestCellDriftDiagnostics");
            }
        }

        /// <summary>
        /// Requests noise data with the same single-reply pattern and 2-second wait.
        /// </summary>
        void RequestCellNoiseDiagnostics()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering RequestCellNoiseDiagnostics");
            try
            {
                m_numberOfItems = 1;
                Interlocked.Exchange(ref m_receivedItemCount, 0);
                m_itemReceivedEvent = new AutoResetEvent(false);
                m_indicator.iQube.CellNoiseDiagnosticDataReceived += iQube_CellNoiseDiagnosticDataReceived;

                try
                {
                    m_indicator.iQube.Command.RequestCellNoiseDiagnosticData();

                    if (!m_itemReceivedEvent.WaitOne(2000, false))
                        if (m_logger.IsWarnEnabled) m_logger.Warn("Timeout waiting for response to additional data requests (Noise)...");
                }
                finally
                {
                    m_indicator.iQube.CellNoiseDiagnosticDataReceived -= iQube_CellNoiseDiagnosticDataReceived;
                }
            }
            catch (Exception ex)
            {
                m_logger.Error(ex);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting RequestCellNoiseDiagnostics");
            }
        }

        /// <summary>
        /// Requests overloaded-cell data with the same single-reply pattern and 2-second wait.
        /// </summary>
        void RequestCellOverloadDiagnostics()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering RequestCellOverloadDiagnostics");
            try
            {
                m_numberOfItems = 1;
                Interlocked.Exchange(ref m_receivedItemCount, 0);
                m_itemReceivedEvent = new AutoResetEvent(false);
                m_indicator.iQube.CellOverloadDiagnosticDataReceived += iQube_CellOverloadDiagnosticDataReceived;

                try
                {
                    m_indicator.iQube.Command.RequestOverloadedCellsDiagnosticData();

                    if (!m_itemReceivedEvent.WaitOne(2000, false))
                        if (m_logger.IsWarnEnabled) m_logger.Warn("Timeout waiting for response to additional data requests (Overload)...");
                }
                finally
                {
                    m_indicator.iQube.CellOverloadDiagnosticDataReceived -= iQube_CellOverloadDiagnosticDataReceived;
                }
            }
            catch (Exception ex)
            {
                m_logger.Error(ex);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting RequestCellOverloadDiagnostics");
            }
        }

        /// <summary>
        /// Requests underloaded-cell data with the same single-reply pattern and 2-second wait.
        /// </summary>
        void RequestCellUnderloadDiagnostics()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering RequestCellUnderloadDiagnostics");
            try
            {
                m_numberOfItems = 1;
                Interlocked.Exchange(ref m_receivedItemCount, 0);
                m_itemReceivedEvent = new AutoResetEvent(false);
                m_indicator.iQube.CellUnderloadDiagnosticDataReceived += iQube_CellUnderloadDiagnosticDataReceived;

                try
                {
                    m_indicator.iQube.Command.RequestUnderloadedCellsDiagnosticData();

                    if (!m_itemReceivedEvent.WaitOne(2000, false))
                        if (m_logger.IsWarnEnabled) m_logger.Warn("Timeout waiting for response to additional data requests (Underload)...");
                }
                finally
                {
                    m_indicator.iQube.CellUnderloadDiagnosticDataReceived -= iQube_CellUnderloadDiagnosticDataReceived;
                }
            }
            catch (Exception ex)
            {
                m_logger.Error(ex);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting RequestCellUnderloadDiagnostics");
            }
        }

        /// <summary>
        /// Requests zero reference data with the same single-reply pattern and 2-second wait.
        /// </summary>
        void RequestCellZeroReferenceDiagnostics()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering RequestCellZeroReferenceDiagnostics");
            try
            {
                m_numberOfItems = 1;
                Interlocked.Exchange(ref m_receivedItemCount, 0);
                m_itemReceivedEvent = new AutoResetEvent(false);
                m_indicator.iQube.CellZeroReferenceDiagnosticDataReceived += iQube_CellZeroReferenceDiagnosticDataReceived;

                try
                {
                    m_indicator.iQube.Command.RequestCellZeroReferenceDiagnosticData();

                    if (!m_itemReceivedEvent.WaitOne(2000, false))
                        if (m_logger.IsWarnEnabled) m_logger.Warn("Timeout waiting for response to additional data requests (Zero Ref)...");
                }
                finally
                {
                    m_indicator.iQube.CellZeroReferenceDiagnosticDataReceived -= iQube_CellZeroReferenceDiagnosticDataReceived;
                }
            }
            catch (Exception ex)
            {
                m_logger.Error(ex);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting RequestCellZeroReferenceDiagnostics");
            }
        }

        /// <summary>
        /// Asks boards 1 to 4 for their excitation voltage and expects four valid replies within 2
        /// seconds. It then appends every stored board voltage to m_additionalContextData, even
        /// after a timeout.
        /// </summary>
        void RequestExcitationVoltages()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering RequestExcitationVoltages");
            try
            {
                // The expected count of 4 matches the four board requests in the loop below.
                m_numberOfItems = 4;
                Interlocked.Exchange(ref m_receivedItemCount, 0);
                m_itemReceivedEvent = new AutoResetEvent(false);
                m_indicator.iQube.ExcitationVoltageReceived += iQube_ExcitationVoltageReceived;

                try
                {
                    for (int i = 0; i < 4; i++)
                    {
                        m_indicator.iQube.Command.RequestExcitationVoltage(i + 1);
                    }

                    m_indicator.iQube.Command.RequestExcitationDiagnosticData();

                    if (!m_itemReceivedEvent.WaitOne(2000, false))
                        if (m_logger.IsWarnEnabled) m_logger.Warn("Timeout waiting for response to additional data requests (Excitation)...");
                }
                finally
                {
                    m_indicator.iQube.ExcitationVoltageReceived -= iQube_ExcitationVoltageReceived;
                }

                // Because m_excitationVoltages is never cleared, boards stored on earlier calls
                // are included. For example, keys 0 and 1 holding 12.1 and 11.9 append
                // "0!12.1?1!11.9?".
                foreach (int key in m_excitationVoltages.Keys)
                {
                    m_additionalContextData += String.Format("{0}!{1}?", key, m_excitationVoltages[key]);
                }
            }
            catch (Exception ex)
            {
                m_logger.Error(ex);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting RequestExcitationVoltages");
            }
        }

        /// <summary>
        /// Requests master-slave communications data with the same single-reply pattern and
        /// 2-second wait.
        /// </summary>
        void RequestMasterSlaveCommunicationsDiagnostics()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering RequestMasterSlaveCommunicationsDiagnostics");
            try
            {
                m_numberOfItems = 1;
                Interlocked.Exchange(ref m_receivedItemCount, 0);
                m_itemReceivedEvent = new AutoResetEvent(false);
                m_indicator.iQube.MasterSlaveCommunicationsDiagnosticDataReceived += iQube_MasterSlaveCommunicationsDiagnosticDataReceived;

                try
                {
                    m_indicator.iQube.Command.RequestMasterSlaveCommunicationsDiagnosticData();

                    if (!m_itemReceivedEvent.WaitOne(2000, false))
                        if (m_logger.IsWarnEnabled) m_logger.Warn("Timeout waiting for response to additional data requests (MS Comm)...");
                }
                finally
                {
                    m_indicator.iQube.MasterSlaveCommunicationsDiagnosticDataReceived -= iQube_MasterSlaveCommunicationsDiagnosticDataReceived;
                }

            }
            catch (Exception ex)
            {
                m_logger.Error(ex);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting RequestMasterSlaveCommunicationsDiagnostics");
            }
        }

        /// <summary>
        /// Same flow as RequestExcitationVoltages, but for power supply voltages, which are
        /// appended from m_powerSupplyValues.
        /// </summary>
        void RequestPowerSupplyVoltages()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering RequestPowerSupplyVoltages");
            try
            {
                m_numberOfItems = 4;
                Interlocked.Exchange(ref m_receivedItemCount, 0);
                m_itemReceivedEvent = new AutoResetEvent(false);
                m_indicator.iQube.PowerSupplyVoltageReceived += iQube_PowerSupplyVoltageReceived;

                try
                {
                    for (int i = 0; i < 4; i++)
                    {
                        m_indicator.iQube.Command.RequestPowerSupplyVoltage(i + 1);
                    }

                    m_indicator.iQube.Command.RequestPowerSupplyDiagnosticsData();

                    if (!m_itemReceivedEvent.WaitOne(2000, false))
                        if (m_logger.IsWarnEnabled) m_logger.Warn("Timeout waiting for response to additional data requests (Power)...");
                }
                finally
                {
                    m_indicator.iQube.PowerSupplyVoltageReceived -= iQube_PowerSupplyVoltageReceived;
                }

                // For example, boards 1 to 4 reporting 24, 23.9, 24.1 and 24 give
                // "0!24?1!23.9?2!24.1?3!24?".
                foreach (int key in m_powerSupplyValues.Keys)
                {
                    m_additionalContextData += String.Format("{0}!{1}?", key, m_powerSupplyValues[key]);
                }
            }
            catch (Exception ex)
            {
                m_logger.Error(ex);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting RequestPowerSupplyVoltages");
            }
        }

        /// <summary>
        /// Returns a result only when a notification is due. If both the recorded state and the new
        /// state are NO_ERROR, it returns null without touching the device. Otherwise every call
        /// queries the cells and extra data and records the new state, even when the notification
        /// is suppressed, so the next result's oldState is the previous call's state.
        /// </summary>
        public DiagnosticStateChangedEventArgs Process(WeightAvailableEventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering Process");
            try
            {
                bool notify = false;

                string newState = e.Weight.DiagnosticState;


                // A change back to NO_ERROR still passes this check because the recorded state is
                // an error. That call yields one result whose new state is NO_ERROR, and since no
                // letter matches, its additional data is empty.
                if (!m_recordedState.Equals(NO_ERROR) || !newState.Equals(NO_ERROR))
                {
                    lock (m_eventTriggerTimes)
                    {
                        // Throttle example, with NotificationTimeSpan set to 60: a state first
                        // seen at t=0 notifies. Seen again at t=30, it does not notify and the
                        // stored time moves to 30. Seen at t=100, it notifies because 70 seconds
                        // have passed. A state that recurs more often than the span never notifies
                        // again.
                        if (m_eventTriggerTimes.ContainsKey(newState))
                        {
                            DateTime time = m_eventTriggerTimes[newState];

                            // The span is read from the settings on each call, so a value reloaded
                            // by Reinitialize applies at once.
                            if (DateTime.Now.Subtract(time) > TimeSpan.FromSeconds(m_errorLoggingSettings.NotificationTimeSpan))
                                notify = true;

                            m_eventTriggerTimes[newState] = DateTime.Now;
                        }
                        else
                        {
                            notify = true;

                            m_eventTriggerTimes.Add(newState, DateTime.Now);
                        }
                    }
                    DiagnosticStateChangedEventArgs arg = null;

                    // Cleared before the requests because the voltage requests append to it rather
                    // than replace it.
                    m_additionalContextData = "";

                    string oldState = m_recordedState;
                    // The recorded state changes before the device is queried, so it is updated
                    // even if the queries fail.
                    m_recordedState = newState;

                    try
                    {
                        if (m_logger.IsWarnEnabled) m_logger.WarnFormat("Detected DiagnosticState: {0}", newState);

                        try
                        {
                            Dictionary<int, double> cellValues = GetCellValues();

                            // On a cell timeout no extra data is requested and arg stays null, so
                            // null is returned even when notify is true.
                            if (cellValues != null)
                            {
                                GetAdditionalDiagnosticContextData(newState);

                                arg = new DiagnosticStateChangedEventArgs(e.Weight.ScaleNumber, newState, oldState, cellValues, m_additionalContextData);
                            }
                        }
                        catch (Exception logEx)
                        {
                            m_logger.Error(logEx);
                        }
                    }
                    finally
                    {
                        // Removes the handler that GetCellValues added; this runs even when
                        // GetCellValues threw or timed out.
                        m_indicator.iQube.LoadCellRMVReceived -= iQube_LoadCellRMVReceived;
                    }

                    if (notify)
                    {
                        return arg;
                    }

                }
                return null;
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting Process");
            }
        }

        /// <summary>
        /// Reloads the error-logging settings, which is how a changed NotificationTimeSpan reaches
        /// the throttle in Process.
        /// </summary>
        public void Reinitialize()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering Reinitialize");
            try
            {
                m_errorLoggingSettings.Load();
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting Reinitialize");
            }
        }

        #endregion
    }
}
