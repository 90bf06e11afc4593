using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using Castle.MicroKernel;
using log4net;
using EVTADOR.Threading;
using EVTADOR.VIRTUi.Formatters;
using EVTADOR.VIRTUi.Net.CommandServer;
using EVTADOR.VIRTUi.Scale;
using EVTADOR.VIRTUi.Settings;

namespace EVTADOR.VIRTUi.Net.RemoteServer
{
    /// <summary>
    /// Remote client server
    ///	Outputs: iQube Diagnostic String to each client connected, based on the scale poll rate
    ///	client can request for increased transmit rate through a command ("KAPPA").
    ///	if there's no activity on either request or receipt of data for 3 minutes, then
    ///	disconnect the client.
    /// </summary>
    public class RemoteServer : IDisposable, IRemoteServer
    {
        #region Members

        /// <summary>
        /// Log4Net logger
        /// </summary>
        private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Milliseconds the reclaim thread sleeps between passes; it is also the interval at which
        /// a dead listener thread is noticed and restarted.
        /// </summary>
        private const int RECLAIM_TIME = 500;

        /// <summary>
        /// Created by StartReclaim on each StartupServer; ShutdownServer joins it unless
        /// ShutdownServer is running on this very thread.
        /// </summary>
        private Thread m_clientReclaimThread;

        /// <summary>
        /// Set once in the constructor; conn_CommandReceived still checks it for null before
        /// executing anything.
        /// </summary>
        private readonly ICommandHandler m_commandHandler;

        /// <summary>
        /// Live client connections: Listen adds, CleanupConnection removes, Broadcast and
        /// ShutdownServer iterate, each while holding TimedLock on this list's SyncRoot.
        /// </summary>
        private List<RemoteConnection> m_connections = new List<RemoteConnection>();

        /// <summary>
        /// Set only by Dispose(bool); once true, StartListener and StartReclaim throw
        /// ObjectDisposedException and DeadListenerCheck stops restarting the listener.
        /// </summary>
        private bool m_disposed;

        /// <summary>
        /// Resolved from the kernel by component name in the constructor with an "as" cast, so it
        /// is null if that component is not an IStreamFormatter; used only by the weight handler.
        /// </summary>
        private IStreamFormatter m_formatter;

        /// <summary>
        /// Source of the scale controllers behind the enabled-scale list, capacity lines and weight
        /// events, and of the serial and version numbers sent to new clients.
        /// </summary>
        private readonly IIndicator m_indicator;

        /// <summary>
        /// Loop condition for Listen; cleared by ShutdownServer and set by StartupServer, it also
        /// decides whether DeadListenerCheck and Listen's catch block restart anything.
        /// </summary>
        private bool m_listenContinue = true;
        
        /// <summary>
        /// Replaced on every Listen run, bound to IPAddress.Any on m_portNumber.
        /// </summary>
        private CustomTcpListener m_listener;

        /// <summary>
        /// Replaced by StartListener each time the listener is started or restarted.
        /// </summary>
        private Thread m_listenerThread;

        /// <summary>
        /// Resolves the stream formatter once, and the communications settings on every KPRINT
        /// command.
        /// </summary>
        private readonly IKernel m_kernel;

        /// <summary>
        /// Upper bound on m_connections.Count; with the default 5 and five clients listed, a sixth
        /// is accepted and closed at once.
        /// </summary>
        private int m_maxConnections = 5;

        /// <summary>
        /// Default only; the constructor always overwrites it with its portNumber argument.
        /// </summary>
        private int m_portNumber = 20356;

        /// <summary>
        /// Loop condition for Reclaim; ShutdownServer clears it and StartupServer sets it again.
        /// </summary>
        private bool m_reclaimContinue = true;

        /// <summary>
        /// Its ScaleSettings list is indexed by ScaleNumber - 1, so scale numbers are treated as
        /// 1-based.
        /// </summary>
        private readonly ISettingsManager m_settings;

        private readonly IDiagnosticsMonitor m_diagnosticsMonitor;

        /// <summary>
        /// Connections waiting for a printed ticket, in the order their KPRINT commands arrived;
        /// guarded by TimedLock on the queue itself, and each PrintNotify dequeues at most one.
        /// </summary>
        private Queue<RemoteConnection> m_printQueue = new Queue<RemoteConnection>();

        private readonly IWindowsPrinterNotifier m_windowsPrintNotifier;

        #endregion
        #region Constructors

        /// <summary>
        /// Constructor for remote server
        /// </summary>
        /// <param name="kernel">IoC Container</param>
        /// <param name="indicator">Indicator instance</param>
        /// <param name="settingsManager">Settings manager instance</param>
        /// <param name="commandHandler">Command handler instance</param>
        public RemoteServer(
            IKernel kernel,
            IIndicator indicator,
            ISettingsManager settingsManager,
            ICommandHandler commandHandler,
            IWindowsPrinterNotifier windowsPrintNotifier,
            IDiagnosticsMonitor diagnosticMonitor,
            int portNumber,
            int maxConnections
        )
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering RemoteServer");

            try
            {
                // Setup constants
                m_portNumber = portNumber;
                // Each connection accepted beyond this count is closed straight away in Listen.
                m_maxConnections = maxConnections;
                m_kernel = kernel;

                m_settings = settingsManager;
                // Runs on whichever thread raises SettingsChanged; each Broadcast takes the
                // connection lock, so it waits while Listen is accepting a client.
                m_settings.SettingsChanged += delegate
                {
                    Broadcast(GetEnabledScales());
                    Broadcast(GetNtepInfo());
                };

                m_commandHandler = commandHandler;

                // Save
                m_formatter =
                    m_kernel.Resolve("iQubeDiagnosticStreamFormatter", typeof(IStreamFormatter)) as IStreamFormatter;

                // Setup indicator
                m_indicator = indicator;
                // Sends the started marker first, then the same enabled-scale and capacity blocks
                // a new client receives, so clients can refresh their view.
                m_indicator.CommunicationsStartedViaRequest += delegate
                {
                    Broadcast("SCALE_COMM_STARTED\r");
                    Broadcast(GetEnabledScales());
                    Broadcast(GetNtepInfo());
                };
                m_indicator.CommunicationsStoppedViaRequest += delegate
                {
                    Broadcast("SCALE_COMM_STOPPED\r");
                };

                // These capacity handlers are attached once here and stay attached across
                // ShutdownServer and StartupServer cycles, unlike the WeightAvailable handlers.
                foreach (var scaleController in m_indicator.ScaleControllers)
                {
                    scaleController.CapacityChanged +=
                        delegate
                        {
                            Broadcast(GetNtepInfo());
                        };
                }

                m_diagnosticsMonitor = diagnosticMonitor;
                // Handler arguments are typed explicitly because the event arguments are read to
                // build the message.
                m_diagnosticsMonitor.DiagnosticStateChanged += delegate(object sender, DiagnosticStateChangedEventArgs e)
                {
                    // String.Compare returns 0 for identical text (including two nulls), so a
                    // notification whose state did not change, such as "X" to "X", is not
                    // broadcast.
                    if (String.Compare(e.NewDiagnosticState, e.PreviousDiagnosticState) != 0)
                    {
                        var message = GetScaleDiagnosticInfo(e);
                        Broadcast(message);
                    }
                };

                m_windowsPrintNotifier = windowsPrintNotifier;
                // One ticket goes to one waiting client: with two clients queued, the first
                // notification reaches the earlier requester; with none queued, the ticket text is
                // not sent anywhere.
                m_windowsPrintNotifier.PrintNotify += delegate(object sender, WindowsPrinterNotifierEventArgs e)
                {
                    using (TimedLock.Lock(m_printQueue))
                    {
                        if (m_printQueue.Count > 0)
                        {
                            var conn = m_printQueue.Dequeue();
                            // Frames the ticket text between PRINT_TICKET| and |THE_END with a
                            // carriage return terminator; the null-conditional skips a null queue
                            // entry.
                            conn?.Send("PRINT_TICKET|" + e.TicketText + "|THE_END\r");
                        }
                    }
                };
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting RemoteServer");
            }
        }

        private string GetScaleDiagnosticInfo(DiagnosticStateChangedEventArgs e)
        {
            // For scale 2 going from state A to state B this yields
            // "SCALE_DIAGNOSTIC_EVENT|2|A|B|<cells>|<context>|\r", with a trailing pipe before the
            // carriage return.
            var message = String.Format(
                "SCALE_DIAGNOSTIC_EVENT|{0}|{1}|{2}|{3}|{4}|\r",
                e.ScaleNumber,
                e.PreviousDiagnosticState,
                e.NewDiagnosticState,
                e.ParsableCellValues,
                e.AdditionalContextData);
            return message;
        }

        #endregion
        #region Destructor

        /// <summary>
        /// Destructor
        /// </summary>
        ~RemoteServer()
        {
            // The finalizer path skips ShutdownServer, so it only marks the server disposed
            // without touching threads, the listener or connections.
            Dispose(false);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Cleanup connection
        /// </summary>
        /// <param name="connection">Connection to cleanup</param>
        private void CleanupConnection(RemoteConnection connection)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering CleanupConnection");

            try
            {
                // Reclaim calls this while already holding the same SyncRoot lock;
                // conn_IdleTimeout calls it without holding it.
                using (TimedLock.Lock(((ICollection)m_connections).SyncRoot))
                {
                    // Yank connection out of collection
                    connection.CommandReceived -= conn_CommandReceived;
                    // Both handlers are detached before removal so a removed connection no longer
                    // feeds commands or timeouts back to the server; the connection itself is not
                    // closed here.
                    connection.IdleTimeout -= conn_IdleTimeout;
                    m_connections.Remove(connection);
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting CleanupConnection");
            }
        }

        /// <summary>
        /// Command received event handler
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event args</param>
        private void conn_CommandReceived(object sender, CommandReceivedEventArgs e)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering conn_CommandReceived");

            // The command is upper-cased with the invariant culture and stripped of every CR and
            // LF, so "kprint\r\n" becomes "KPRINT"; a command that was only line breaks ends up
            // empty and is ignored below.
            try
            {
                // Make clean command
                var command = e.Command.ToUpper(CultureInfo.InvariantCulture)
                    .Replace("\r", "").Replace("\n", "");

                var conn = sender as RemoteConnection;

                // Are we at a place where we can execute a command
                if (
                    m_commandHandler != null &&
                    conn != null &&         // Somehow I managed to get this called with null connection
                    command.Length > 0)
                {
                    // Check for print ticket
                    if (
                        command.Contains("KPRINT") &&
                        m_kernel.Resolve<ICommunicationsSettings>().WindowsPrintDestination)
                    {
                        // The connection is queued before the command runs, so it is already
                        // waiting when a print notification triggered by that command arrives; any
                        // command containing KPRINT as a substring qualifies.
                        using (TimedLock.Lock(m_printQueue))
                        {
                            m_printQueue.Enqueue(conn);
                        }
                    }

                    // Execute command
                    m_commandHandler.ExecuteCommand(command); 
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting conn_CommandReceived");
            }
        }

        /// <summary>
        /// Idle timeout event in connection
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void conn_IdleTimeout(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering conn_IdleTimeout");

            try
            {
                // Senders that are not RemoteConnection instances are ignored.
                var conn = sender as RemoteConnection;

                if (conn != null)
                {
                    // Removing the connection here means the reclaim loop will not see it again.
                    CleanupConnection(conn);
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting conn_IdleTimeout");
            }
        }

        /// <summary>
        /// Check to see if listen thread killed
        /// </summary>
        private void DeadListenerCheck()
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering DeadListenerCheck");

            try
            {
                // A restart needs three things: the server is not disposed, the listener thread
                // has ended, and m_listenContinue is still true; ShutdownServer clears that flag
                // first, so a shutdown in progress is never undone here.
                if ((m_disposed == false))
                {
                    // Is the listener thread dead && we're supposed to be alive
                    if ((m_listenerThread.IsAlive == false) && m_listenContinue)
                    {
                        // Shutdown listener if need be
                        if (m_listener != null)
                            m_listener.Stop();

                        // Restart listener
                        StartListener();
                    }
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting DeadListenerCheck");
            }
        }

        /// <summary>
        /// Builds one line per enabled scale: "CAPACITY=" scale number, capacity, concentrated load
        /// with units, section capacity with units, name and tare function, pipe-separated and
        /// ending in CR LF.
        /// </summary>
        private string GetNtepInfo()
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering GetNtepInfo");

            try
            {
                var buffer = new StringBuilder();
                // Example: enabled scale 1 with capacity 100000, no concentrated load, section
                // capacity 30000 and name N gives "CAPACITY=1|100000||30000 <units>|N|<tare>\r\n";
                // with no enabled scales the result is empty.
                foreach (var scaleController in m_indicator.ScaleControllers)
                {
                    if (scaleController.Enabled)
                    {
                        buffer.Append("CAPACITY=");
                        buffer.Append(scaleController.ScaleNumber);
                        buffer.Append("|");
                        buffer.Append(scaleController.Capacity);
                        buffer.Append("|");

                        // Concentrated Load
                        var concentratedLoadCapacity =
                            m_settings.ScaleSettings[scaleController.ScaleNumber - 1].ConcentratedLoadCapacity;
                        // An empty setting leaves its field empty between the pipes, so every line
                        // has the same number of fields.
                        if (concentratedLoadCapacity.Length > 0)
                        {
                            buffer.Append(
                                $"{concentratedLoadCapacity} {EdpEnumAttribute.FromMember(m_settings.ScaleSettings[scaleController.ScaleNumber - 1].PrimaryUnits).ToLower(CultureInfo.CurrentCulture)}");
                        }

                        buffer.Append("|");
                        // Section Capacity
                        var sectionCapacity =
                            m_settings.ScaleSettings[scaleController.ScaleNumber - 1].SectionCapacity;
                        if (sectionCapacity.Length > 0)
                        {
                            buffer.Append(
                                $"{sectionCapacity} {EdpEnumAttribute.FromMember(m_settings.ScaleSettings[scaleController.ScaleNumber - 1].PrimaryUnits).ToLower(CultureInfo.CurrentCulture)}");
                        }

                        // Name and tare function are appended as-is with no empty check.
                        buffer.Append("|");
                        buffer.Append(scaleController.Name);
                        buffer.Append("|");
                        buffer.Append(m_settings.ScaleSettings[scaleController.ScaleNumber - 1].TareFunction);
                        buffer.Append("\r\n");
                    }
                }
                return buffer.ToString();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting GetNtepInfo");
            }
        }

        /// <summary>
        /// Parse version and serial number
        /// </summary>
        private string GetVersionAndSerialNumberInfo()
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering GetVersionAndSerialNumberInfo");

            try
            {
                var buffer = new StringBuilder();
                // Two lines, each terminated by a carriage return only, unlike the CR LF lines of
                // GetNtepInfo.
                buffer.AppendFormat("IQUBE.SN={0}\r", m_indicator.iQube.SerialNumber.SerialNumber);
                buffer.AppendFormat("IQUBE.VER={0}\r", m_indicator.iQube.VersionNumber.VersionNumber);
                return buffer.ToString();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting GetVersionAndSerialNumberInfo");
            }
        }

        private string GetEnabledScales()
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering GetEnabledScales");

            try
            {
                var buffer = new StringBuilder();
                var scaleList = "";
                foreach (var sc in m_indicator.ScaleControllers)
                {
                    if (sc.Enabled)
                    {
                        // Each enabled scale number is followed by a pipe: scales 1 and 3 enabled
                        // give "ENABLED_SCALES=1|3|\r", none enabled gives "ENABLED_SCALES=\r".
                        scaleList += sc.ScaleNumber.ToString();
                        scaleList += "|";
                    }
                }
                buffer.AppendFormat("ENABLED_SCALES={0}\r", scaleList);
                return buffer.ToString();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting GetEnabledScales");
            }
        }

        /// <summary>
        /// Listen for incoming connections
        /// </summary>
        private void Listen()
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering Listen");

            try
            {
                // Setup listener
                m_listener = new CustomTcpListener(IPAddress.Any, m_portNumber);
                m_listener.Start();

                try
                {
                    // Polling Pending rather than blocking in Accept lets the loop see
                    // m_listenContinue change; with nothing pending it sleeps 100 ms.
                    while (m_listenContinue)
                    {
                        // Got incoming
                        if (m_listener.Pending())
                        {
                            // The connection lock is held while the client is accepted and
                            // greeted, so broadcasts wait until the new connection is either
                            // listed or rejected.
                            using (TimedLock.Lock(((ICollection)m_connections).SyncRoot))
                            {
                                // Check to see if we've exceeded connections
                                if (m_connections.Count < m_maxConnections)
                                {
                                    // Got a live one
                                    var conn = new RemoteConnection(
                                        m_listener.AcceptCustomTcpClient());

                                    // The greeting goes out in a fixed order (enabled scales,
                                    // capacity lines, serial and version) before the connection is
                                    // listed, so no broadcast can reach the client ahead of it.
                                    conn.Send(GetEnabledScales());

                                    conn.Send(GetNtepInfo());
                                    conn.Send(GetVersionAndSerialNumberInfo());

                                    // Wire up events
                                    conn.CommandReceived += conn_CommandReceived;
                                    // Handlers are wired before the connection is added so a
                                    // listed connection always routes its commands and timeouts to
                                    // this server.
                                    conn.IdleTimeout += conn_IdleTimeout;

                                    // Put it in the collection
                                    m_connections.Add(conn);
                                }
                                else
                                {
                                    // Kill the connection
                                    m_listener.AcceptTcpClient().Close();
                                }
                            }
                        }
                        else
                        {
                            // Don't hog up CPU resources
                            Thread.Sleep(100);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // ShutdownServer clears m_listenContinue before stopping the listener, so
                    // exceptions caused by a deliberate shutdown are only logged; otherwise the
                    // whole server is restarted from this thread, which skips joining itself and
                    // then exits.
                    m_logger.Error("Listener Exception", ex);
                    // Recover gracefully - log error, shut everything down, and restart
                    if (m_listenContinue)
                    {
                        ShutdownServer();
                        StartupServer();
                    }
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting Listen");
            }
        }

        /// <summary>
        /// Reclaim client sockets (loops forever)
        /// </summary>
        private void Reclaim()
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering Reclaim");

            try
            {
                // Spin looking for stuff to reclaim
                while (m_reclaimContinue)
                {
                    // Check to see that connections are still alive
                    using (TimedLock.Lock(((ICollection)m_connections).SyncRoot))
                    {
                        // Walking the list backwards keeps indices valid while CleanupConnection
                        // removes entries during the pass.
                        for (int i = m_connections.Count - 1; i >= 0; i--)
                        {
                            var conn = m_connections[i];

                            // Removes connections whose ConnectionAlive is false; they are only
                            // detached and dropped from the list, not closed again.
                            if ((conn != null) && (conn.ConnectionAlive == false))
                            {
                                CleanupConnection(conn);
                            }
                        }
                    }

                    // Quick rundown
                    Thread.Sleep(RECLAIM_TIME);

                    // Check to see if listen thread is dead
                    DeadListenerCheck();
                }
            }
            catch (Exception ex)
            {
                // Any exception ends this loop; if reclaim was still meant to run, ShutdownServer
                // and StartupServer replace both threads, and ShutdownServer skips joining this
                // current thread.
                m_logger.Error("Reclaim Exception", ex);
                // Recover gracefully - log error, shut everything down, and restart
                if (m_reclaimContinue)
                {
                    ShutdownServer();
                    StartupServer();
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting Reclaim");
            }
        }

        /// <summary>
        /// Weight Event Handler - Formats Output String based on setting
        /// and broadcasts to all connected clients.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Args</param>
        private void scaleController_WeightAvailable(object sender, WeightAvailableEventArgs e)
        {
            // Senders that are not IScaleController instances are ignored.
            var sc = sender as IScaleController;

            if (sc != null)
            {
                try
                {
                    // Check the enabled flag just in case it host display is on
                    if (sc.Enabled)
                    {
                        // The formatter builds one CR LF terminated line from the controller's
                        // current state; any exception from formatting or broadcasting is logged
                        // and not passed back to the event raiser.
                        string output = m_formatter.Format(sc, EndOfLineTerminators.CRLF);

                        Broadcast(output);
                    }
                }
                catch (Exception ex)
                {
                    m_logger.Error("WeightAvailable Exception", ex);
                }
            }
        }

        /// <summary>
        /// Shutdown server and release all resources
        /// </summary>
        private void ShutdownServer()
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering ShutdownServer");

            try
            {
                // Remove event handler
                foreach (var sc in m_indicator.ScaleControllers)
                {
                    // Detaching here is what keeps a later StartupServer from attaching a second
                    // weight handler to each controller.
                    sc.WeightAvailable -= scaleController_WeightAvailable;
                }

                // Kill off listener
                if (m_listener != null)
                {
                    // The flag is cleared before Stop, so Listen and DeadListenerCheck treat the
                    // resulting stop as intended rather than restarting.
                    m_listenContinue = false;
                    m_listener.Stop();
                }

                // Wait for listener thread
                if (m_listenerThread != null)
                {
                    // A thread cannot join itself, which happens when Listen's own catch block
                    // calls ShutdownServer.
                    if (m_listenerThread.IsAlive && m_listenerThread != Thread.CurrentThread)
                    {
                        m_listenerThread.Join();
                    }
                }

                // Kill off reclaim thread
                m_reclaimContinue = false;
                if (m_clientReclaimThread != null)
                {
                    // Skips the join when the reclaim thread itself is shutting the server down
                    // from its catch block.
                    if (m_clientReclaimThread.IsAlive && m_clientReclaimThread != Thread.CurrentThread)
                        m_clientReclaimThread.Join();
                }

                // Every listed connection is closed but left in m_connections; the reclaim thread
                // has already been stopped at this point.
                using (TimedLock.Lock(((ICollection)m_connections).SyncRoot))
                {
                    // Kill off the connections
                    foreach (var conn in m_connections)
                    {
                        conn.Close();
                    }
                }

            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting ShutdownServer");
            }
        }

        /// <summary>
        /// Start thread for listener
        /// </summary>
        private void StartListener()
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering StartListener");

            try
            {
                // Disposed guard
                if (m_disposed)
                    throw new ObjectDisposedException(GetType().Name);

                // Setup listen thread
                m_listenerThread = new Thread(Listen);
                // Background threads do not keep the process alive once foreground threads finish.
                m_listenerThread.Name = "Remote Server Listen Thread";
                m_listenerThread.IsBackground = true;
                m_listenerThread.Start();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting StartListener");
            }
        }

        /// <summary>
        /// Start thread for client reclaim
        /// </summary>
        private void StartReclaim()
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering StartReclaim");

            try
            {
                // Disposed guard
                if (m_disposed)
                    throw new ObjectDisposedException(GetType().Name);

                // Setup reclaim thread
                m_clientReclaimThread = new Thread(Reclaim);
                // Also a background thread, for the same reason as the listener thread.
                m_clientReclaimThread.Name = "Remote Server Reclaim Thread";
                m_clientReclaimThread.IsBackground = true;
                m_clientReclaimThread.Start();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting StartReclaim");
            }
        }

        /// <summary>
        /// Broadcast message to all connected clients
        /// </summary>
        /// <param name="message">Message to send to all clients</param>
        public void Broadcast(string message)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering Broadcast");

            try
            {
                // Broadcast on all connections
                using (TimedLock.Lock(((ICollection)m_connections).SyncRoot))
                {
                    // Every listed connection is sent the message, including one that has died but
                    // has not been reclaimed yet; the lock is held for the whole loop.
                    foreach (var conn in m_connections)
                    {
                        conn.Send(message);
                    }
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting Broadcast");
            }
        }

        /// <summary>
        /// Broadcast message to all connected clients
        /// </summary>
        /// <param name="message">Message to send to all clients</param>
        public void Broadcast(byte[] message)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering Broadcast");

            try
            {
                // Broadcast on all connections
                using (TimedLock.Lock(((ICollection)m_connections).SyncRoot))
                {
                    foreach (var conn in m_connections)
                    {
                        // Same as the string overload, but the bytes are passed through without
                        // encoding.
                        conn.Send(message);
                    }
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting Broadcast");
            }
        }

        /// <summary>
        /// Dispose of the remote server
        /// </summary>
        public void Dispose()
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering Dispose");

            try
            {
                // Dispose
                Dispose(true);
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting Dispose");
            }
        }

        /// <summary>
        /// Dispose of the remote server
        /// </summary>
        /// <param name="disposing">Disposing flag</param>
        protected virtual void Dispose(bool disposing)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering Dispose");

            try
            {
                // A second Dispose call returns here without shutting down again.
                if (m_disposed == true)
                    return;

                if (disposing)
                {
                    // Shutdown the server
                    ShutdownServer();

                    // Called only on the explicit dispose path, since the finalizer path is
                    // already running finalization.
                    GC.SuppressFinalize(this);
                }

                // Set on both the explicit and the finalizer path, which blocks any further thread
                // starts.
                m_disposed = true;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting Dispose");
            }
        }

        /// <summary>
        /// Startup the Remote Server
        /// </summary>
        public void StartupServer()
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering StartupServer");

            try
            {
                // ShutdownServer clears both flags, so they must be set again before the threads
                // start or each loop would exit immediately.
                m_listenContinue = true;
                m_reclaimContinue = true;

                // Start the listener
                StartListener();

                // Start the reclaim thread
                StartReclaim();

                // Hook up event handlers
                foreach (var sc in m_indicator.ScaleControllers)
                {
                    // Weight handlers are attached only after both threads are running, and
                    // ShutdownServer removes them again, so one StartupServer per ShutdownServer
                    // leaves a single handler per controller.
                    sc.WeightAvailable += scaleController_WeightAvailable;
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting StartupServer");
            }
        }

        #endregion
    }
}
