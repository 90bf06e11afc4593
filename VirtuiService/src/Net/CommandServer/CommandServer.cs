/*
 * Runs a TCP command server: the constructor stores the kernel, port and connection limit, then
 * starts a listener thread and a reclaim thread, both background threads. The listener polls for
 * pending clients, builds a connection for each through the kernel and wires its command and
 * idle-timeout events, turning away clients beyond the limit. The reclaim thread wakes every
 * RECLAIM_TIME milliseconds, drops dead connections and restarts the listener thread if it has
 * died. Both threads share the synchronized connection list and the two continue flags. An
 * exception in either loop shuts the whole server down and starts it again, unless a shutdown
 * cleared that loop's flag.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Net;
using System.Threading;
using Castle.Core;
using Castle.MicroKernel;
using EVTADOR.Threading;

namespace EVTADOR.VIRTUi.Net.CommandServer
{
    public class CommandServer :
        IDisposable, ICommandServer
    {
        /// <summary>
        /// Milliseconds the reclaim thread sleeps between passes, so dead connections and a dead
        /// listener are noticed within about half a second.
        /// </summary>
        private const int RECLAIM_TIME = 500;

        private Thread m_clientReclaimThread;
        private bool m_disposed;
        private readonly IKernel m_kernel;
        private CustomTcpListener m_listener;
        private Thread m_listenerThread;
        /// <summary>
        /// The synchronized wrapper guards single calls only, so compound steps such as
        /// count-then-add or iterate-and-remove also take a TimedLock on SyncRoot.
        /// </summary>
        private readonly ArrayList m_connections = ArrayList.Synchronized(new ArrayList());
        /// <summary>
        /// Cleared by ShutdownServer to end the listen loop; DeadListenerCheck and Listen's catch
        /// block also read it, so a listener stopped on purpose is not restarted.
        /// </summary>
        private bool m_listenContinue = true;
        /// <summary>
        /// Default only; the constructor always overwrites it, as it does the port below.
        /// </summary>
        private int m_maxConnections = 5;
        private int m_portNumber = 20355;
        /// <summary>
        /// Cleared by ShutdownServer to end the reclaim loop and to stop Reclaim's catch block from
        /// restarting the server.
        /// </summary>
        private bool m_reclaimContinue = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandServer" /> class.
        /// </summary>
        /// <param name="kernel">The kernel.</param>
        /// <param name="portNumber">The port number.</param>
        /// <param name="maxConnections">The max connections.</param>
        public CommandServer(IKernel kernel, int portNumber, int maxConnections)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering CommandServer");
            }

            try
            {
                m_kernel = kernel;

                m_portNumber = portNumber;
                m_maxConnections = maxConnections;

                // Threads start inside the constructor, so the server is already accepting clients
                // once construction returns.
                StartupServer();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting CommandServer");
                }
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering Dispose");
            }

            try
            {
                // A repeated Dispose returns here without shutting down twice.
                if (m_disposed)
                {
                    return;
                }

                // Only the explicit Dispose path stops threads and closes connections; the
                // finalizer path just marks the object disposed.
                if (disposing)
                {
                    ShutdownServer();
                    GC.SuppressFinalize(this);
                }

                // From here on StartListener and StartReclaim throw ObjectDisposedException and
                // DeadListenerCheck no longer restarts the listener.
                m_disposed = true;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting Dispose");
                }
            }
        }

        ~CommandServer()
        {
            Dispose(false);
        }

        private void CleanupConnection(CommandConnection c)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering CleanupConnection");
            }

            try
            {
                // Only removes the entry from the list and does not close the connection; Reclaim
                // calls this while it already holds this same lock.
                using (TimedLock.Lock(m_connections.SyncRoot))
                {
                    m_connections.Remove(c);
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting CleanupConnection");
                }
            }
        }

        private void DeadListenerCheck()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering DeadListenerCheck");
            }

            try
            {
                // if the listener thread died, clean it up and start a new thread
                if (!m_disposed && !m_listenerThread.IsAlive && m_listenContinue)
                {
                    if (m_listener != null)
                    {
                        // Stops the old listener so the port is released before the new Listen
                        // call binds it again.
                        m_listener.Stop();
                    }

                    StartListener();
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting DeadListenerCheck");
                }
            }
        }

        private void Listen()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering Listen");
            }

            try
            {
                // A new listener on all interfaces replaces any earlier one each time Listen runs.
                m_listener = new CustomTcpListener(IPAddress.Any, m_portNumber);
                m_listener.Start();

                try
                {
                    while (m_listenContinue)
                    {
                        // Polling Pending instead of blocking in Accept lets the loop see
                        // m_listenContinue turn false.
                        if (m_listener.Pending())
                        {
                            // if we can't handle any more connections this request will be kicked immediately
                            using (TimedLock.Lock(m_connections.SyncRoot))
                            {
                                // The count check and the Add below happen under one lock, so the
                                // list never passes the limit; with a limit of 5 and five entries,
                                // a sixth client is accepted and closed at once.
                                if (m_connections.Count < m_maxConnections)
                                {
                                    CustomTcpClient client = m_listener.AcceptCustomTcpClient();

                                    // The kernel gets the accepted client under the argument name
                                    // "client" when it builds the connection.
                                    var arguments = new Hashtable();
                                    arguments.Add("client", client);

                                    var connection =
                                        m_kernel.Resolve<ICommandConnection>(arguments);

                                    // listen for our command parsing event
                                    connection.CommandReceived += delegate (object sender, CommandReceivedEventArgs e)
                                    {
                                        // Commands are matched in upper case with CR and LF
                                        // removed; for example "status\r\n" becomes "STATUS".
                                        var command = e.Command.ToUpper(CultureInfo.InvariantCulture)
                                            .Replace("\r", "").Replace("\n", "");

                                        var commandConnection = sender as CommandConnection;

                                        if (commandConnection != null)
                                        {
                                            try
                                            {
                                                // Until the device is initialized, every command
                                                // gets the fixed error reply below rather than
                                                // reaching a handler.
                                                if (App.IndicatorInitialized)
                                                {
                                                    // A handler is resolved from the kernel for each
                                                    // command received.
                                                    var commandHandler = m_kernel.Resolve<ICommandHandler>();

                                                    var response =
                                                        command.Length > 0
                                                            ? commandHandler.ExecuteCommand(command)
                                                            : WrapResponse(commandHandler.ErrorResponse);

                                                    commandConnection.Send(
                                                        WrapResponse(response));
                                                }
                                                else
                                                {
                                                    commandConnection.Send(
                                                        WrapResponse("?? (Unable to initialize device)"));
                                                }
                                            }
                                            catch (Exception exception)
                                            {
                                                // Any handler failure is logged and reported to the
                                                // client instead of escaping the event.
                                                m_logger.Error(string.Empty, exception);

                                                commandConnection.Send(
                                                    WrapResponse("?? (Fatal error processing command)"));
                                            }
                                        }
                                    };

                                    // listen for our idle timeout event
                                    connection.IdleTimeout += delegate (object sender, EventArgs e)
                                    {
                                        var commandConnection = sender as CommandConnection;

                                        if (commandConnection != null)
                                        {
                                            // An idle connection only leaves the list here;
                                            // closing it is left to the connection.
                                            CleanupConnection(commandConnection);
                                        }
                                    };

                                    // add our command connection to our connections
                                    m_connections.Add(connection);
                                }
                                else
                                {
                                    // this will kick the latest connection
                                    m_listener.AcceptTcpClient().Close();
                                }
                            }
                        }
                        else
                        {
                            // Poll interval: a new client or a cleared flag is seen within about
                            // 100 ms.
                            Thread.Sleep(100);
                            // poll
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure while logging is swallowed so the restart below still happens.
                    try
                    {
                        m_logger.Error("Listener Exception", ex);
                    }
                    catch
                    {
                        // error happened somewhere in the log4net library
                    }

                    // cleanup the current thread and spin up a new one, unless a shutdown stopped it
                    if (m_listenContinue)
                    {
                        // Runs on the listener thread itself; ShutdownServer skips joining the
                        // current thread, then StartupServer spawns a fresh listener and reclaim
                        // thread.
                        ShutdownServer();
                        StartupServer();
                    }
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting Listen");
                }
            }
        }

        private void Reclaim()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering Reclaim");
            }

            try
            {
                while (m_reclaimContinue)
                {
                    using (TimedLock.Lock(m_connections.SyncRoot))
                    {
                        // reverse the iterator so we can remove items as we go
                        for (var i = m_connections.Count - 1; i >= 0; i--)
                        {
                            var connection = m_connections[i] as CommandConnection;

                            if (connection != null && !connection.ConnectionAlive)
                            {
                                CleanupConnection(connection);
                            }
                        }
                    }

                    // Sleeps outside the lock so the listener can add connections meanwhile.
                    Thread.Sleep(RECLAIM_TIME);

                    // Also serves as the listener watchdog, run once per pass.
                    DeadListenerCheck();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    m_logger.Error("Reclaim Exception", ex);
                }
                catch
                {
                    // error happened somewhere in the log4net library
                }

                // cleanup the current thread and spin up a new one, unless a shutdown stopped it
                if (m_reclaimContinue)
                {
                    // Runs on the reclaim thread, which ShutdownServer will not join; the old
                    // listener thread is joined before new threads start.
                    ShutdownServer();
                    StartupServer();
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting Reclaim");
                }
            }
        }

        private void ShutdownServer()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering ShutdownServer");
            }

            try
            {
                // The flag is cleared before Stop so the listen loop, or its catch block, exits
                // instead of restarting the server.
                m_listenContinue = false;
                m_listener.Stop();

                // Joining the current thread would never return, so a shutdown started from the
                // listener thread skips this wait.
                if (m_listenerThread != null && m_listenerThread.IsAlive && m_listenerThread != Thread.CurrentThread)
                {
                    m_listenerThread.Join();
                }

                m_reclaimContinue = false;
                // The reclaim thread may be in its sleep, so this join can wait up to RECLAIM_TIME
                // milliseconds.
                if (m_clientReclaimThread != null && m_clientReclaimThread.IsAlive && m_clientReclaimThread != Thread.CurrentThread)
                {
                    m_clientReclaimThread.Join();
                }

                // Connections are closed but left in the list.
                using (TimedLock.Lock(m_connections.SyncRoot))
                {
                    // disconnect all our connections
                    foreach (var c in m_connections)
                    {
                        ((CommandConnection) c).Close();
                    }
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting ShutdownServer");
                }
            }
        }

        private void StartListener()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering StartListener");
            }

            try
            {
                // Refuses to create threads once Dispose has run.
                if (m_disposed)
                {
                    throw new ObjectDisposedException(GetType().Name);
                }

                m_listenerThread = new Thread(Listen);
                m_listenerThread.Name = "Network Server Listen Thread";
                // Background threads do not keep the process alive on exit.
                m_listenerThread.IsBackground = true;
                m_listenerThread.Start();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting StartListener");
                }
            }
        }

        private void StartReclaim()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering StartReclaim");
            }

            try
            {
                if (m_disposed)
                {
                    throw new ObjectDisposedException(GetType().Name);
                }

                m_clientReclaimThread = new Thread(Reclaim);
                m_clientReclaimThread.Name = "Network Server Reclaim Thread";
                m_clientReclaimThread.IsBackground = true;
                m_clientReclaimThread.Start();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting StartReclaim");
                }
            }
        }

        private void StartupServer()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering StartupServer");
            }

            try
            {
                // The flags are set before the threads start, so loops stopped by an earlier
                // shutdown run again.
                m_listenContinue = true;
                m_reclaimContinue = true;
                StartListener();
                StartReclaim();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting StartupServer");
                }
            }
        }

        /// <summary>
        /// Static, so it uses the static logger.
        /// </summary>
        private static string WrapResponse(string outgoing)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering WrapResponse");
            }

            try
            {
                // Surrounds the text with CRLF pairs; "OK" becomes "\r\nOK\r\n".
                return "\r\n" + outgoing + "\r\n";
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting WrapResponse");
                }
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering Dispose");
            }

            try
            {
                // Explicit disposal runs the full shutdown path.
                Dispose(true);
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting Dispose");
                }
            }
        }

        #endregion

        #region Loggers

        /// <summary>
        /// Static logger named after the declaring type, shared by every instance and by the static
        /// WrapResponse.
        /// </summary>
        private static readonly log4net.ILog m_logger =
            log4net.LogManager.GetLogger(
                System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion
    }
}
