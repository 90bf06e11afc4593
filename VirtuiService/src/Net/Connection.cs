using System;
using System.Net;
using System.Reflection;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using log4net;
using EVTADOR.Threading;

namespace EVTADOR.VIRTUi.Net
{
    /// <summary>
    /// Base class provide behaviors for delegating to a custom tcp client.
    /// </summary>
    public abstract class Connection : IDisposable, IConnection
    {
        // Event for IdleTimeout
        public event IdleTimeoutEventHandler IdleTimeout;

        #region Members

        // Log4Net
        private static readonly ILog m_logger = LogManager.GetLogger(
            MethodBase.GetCurrentMethod().DeclaringType);

        // Maximum idle time constant
        private const int MAX_IDLE_TIME = 180000;

        // Read buffer size
        private const int READ_BUFFER_SIZE = 1024;

        // Maximum idle time
        private int m_maxIdleTime = MAX_IDLE_TIME;

        // Read buffer
        private byte[] m_readBuffer = new byte[READ_BUFFER_SIZE];

        // Connection
        private volatile bool m_alive = false;

        // Client socket
        private CustomTcpClient m_client;

        // Disposed indicator
        private bool m_disposed = false;

        // Idle timer
        private Timer m_idleTimer;

        #endregion

        #region Constructors

        /// <summary>
        /// Base constructor for connection
        /// </summary>
        /// <param name="client">Tcp client with Custom Socket</param>
        protected Connection(CustomTcpClient client)
             : this(client, MAX_IDLE_TIME)
        {

        }

        /// <summary>
        /// Base constructor for connection
        /// </summary>
        /// <param name="client">Tcp client with Custom Socket</param>
        /// <param name="maxIdleTime">Maximum idle time</param>
        protected Connection(CustomTcpClient client, int maxIdleTime)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering Connection");
            try
            {
                // Save parameters
                m_client = client;

                // Setup idle tracking if needed
                if (maxIdleTime != -1)
                {
                    // Setup timer
                    m_maxIdleTime = maxIdleTime;
                    m_idleTimer = new Timer(
                        IdleTimerCB,
                        null,
                        m_maxIdleTime,
                        m_maxIdleTime);
                }

                // Setup async receive proc
                m_alive = true;
                m_client.Socket.BeginReceive(m_readBuffer, 0, READ_BUFFER_SIZE, SocketFlags.None, ReadCallback, null);
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting Connection");
            }
        }

        #endregion
 
        #region Destructor

        /// <summary>
        /// Destructor (used if dispose isn't called)
        /// </summary>
        ~Connection()
        {
            Dispose(false);
        }

        #endregion

        #region IConnection Members

        /// <summary>
        /// Is connection alive
        /// </summary>
        public bool ConnectionAlive
        {
            get
            {
                return m_alive;
            }
        }

        /// <summary>
        /// Get remote endpoint for connection
        /// </summary>
        public IPEndPoint RemoteEndPoint
        {
            get
            {
                using (TimedLock.Lock(m_client))
                {
                    return ((IPEndPoint)m_client.Socket.RemoteEndPoint);
                }
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Dispose of connection
        /// </summary>
        public void Dispose()
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering Dispose");
            try
            {
                Dispose(true);
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting Dispose");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Close connection with client
        /// </summary>
        public void Close()
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering Close");
            try
            {
                // Kill socket
                using (TimedLock.Lock(m_client))
                {
                    m_client.Close();
                }

                // Tag not alive
                m_alive = false;
            }
            catch
            {
                // Eat it
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting Close");
            }
        }

        /// <summary>
        /// Dispose of connection
        /// </summary>
        /// <param name="disposing">Disposing flag</param>
        protected virtual void Dispose(bool disposing)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering Dispose");

            try
            {
                if (m_disposed == true)
                    return;

                if (disposing)
                {
                    // Dispose idle timer
                    if (m_idleTimer != null)
                        m_idleTimer.Dispose();

                    // Close client socket
                    Close();

                    // Suppress GC
                    GC.SuppressFinalize(this);
                }

                // Remember Dispose was called
                m_disposed = true;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting Dispose");
            }
        }

        /// <summary>
        /// Handle incoming messages to connection
        /// </summary>
        /// <param name="incomingBuffer">Buffer with incomming message</param>
        protected abstract void HandleIncoming(byte[] incomingBuffer);

        /// <summary>
        /// Raise idle timeout event
        /// </summary>
        /// <param name="e">Idle timeout event args</param>
        protected virtual void OnIdleTimeout(EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering OnIdleTimeout");
            try
            {
                if (IdleTimeout != null)
                    IdleTimeout(this, e);
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting OnIdleTimeout");
            }
        }

        /// <summary>
        /// Idle timeout call back
        /// </summary>
        /// <param name="state">State</param>
        private void IdleTimerCB(object state)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering IdleTimerCB");
            try
            {
                // Kill socket
                using (TimedLock.Lock(m_client))
                {
                    m_client.Close();
                }

                // Raise idle timeout event
                OnIdleTimeout(EventArgs.Empty);
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting IdleTimerCB");
            }
        }

        /// <summary>
        /// Read complete
        /// </summary>
        /// <param name="ar">Async result</param>
        private void ReadCallback(IAsyncResult ar)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering ReadCallback");

            try
            {
                // End read
                int count = 0;
                try
                {
                    using (TimedLock.Lock(m_client))
                    {
                        if (m_client.Socket != null)
                            count = m_client.Socket.EndReceive(ar);
                    }

                    // Got incoming
                    if (count > 0)
                    {
                        // Reset idle timer
                        if (m_idleTimer != null)
                            m_idleTimer.Change(
                                m_maxIdleTime,
                                m_maxIdleTime);

                        // Build incoming buffer
                        byte[] incoming = new byte[count];
                        Array.Copy(m_readBuffer, incoming, count);

                        // Handle incoming request
                        try
                        {
                            HandleIncoming(incoming);
                        }
                        catch (Exception ex)
                        {
                            m_logger.Warn("Protocol Exception", ex);
                        }
                        finally
                        {
                            // Start another receive
                            using (TimedLock.Lock(m_client))
                            {
                                if (m_client.Socket != null)
                                    m_client.Socket.BeginReceive(m_readBuffer, 0, READ_BUFFER_SIZE, SocketFlags.None, ReadCallback, null);
                            }
                        }
                    }
                    // Nothing read: the peer has closed, so the slot is given back
                    else
                        Close();
                }
                catch (Exception)
                {
                    // Error in operation an async result, we're done
                    m_alive = false;
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting ReadCallback");
            }
        }
        
        /// <summary>
        /// Send call back
        /// </summary>
        /// <param name="ar">Async result</param>
        private void SendCallback(IAsyncResult ar)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering SendCallback");

            try
            {
                using (TimedLock.Lock(m_client))
                {
                    if (m_client.Socket != null)
                        m_client.Socket.EndSend(ar);
                }
            }
            catch (Exception ex)
            {
                // Log exceptions
                m_logger.Error(ex);

                // Lost connection somewhere
                m_alive = false;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting SendCallback");
            }
        }

        /// <summary>
        /// Send data to size
        /// </summary>
        /// <param name="data">Data (ASCII encoded string)</param>
        public void Send(string data)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering Send");

            try
            {
                Send(data, Encoding.Default);
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting Send");
            }
        }

        /// <summary>
        /// Send data to size
        /// </summary>
        /// <param name="data">Data</param>
        /// <param name="encoding">Encoding for the string</param>
        public virtual void Send(string data, Encoding encoding)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering Send");

            try
            {
                Send(encoding.GetBytes(data));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting Send");
            }
        }

        /// <summary>
        /// Send data
        /// </summary>
        /// <param name="data">Data</param>
        public virtual void Send(byte[] data)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering Send");

            try
            {
                // Send
                if (ConnectionAlive == true)
                {
                    try
                    {
                        using (TimedLock.Lock(m_client))
                        {
                            m_client.Socket.BeginSend(data, 0, data.Length, SocketFlags.None, SendCallback, null);
                        }
                        
                        // Save the fact that we're still alive
                        m_alive = true;
                    }
                    catch (SocketException ex)
                    {
                        // Log exceptions
                        m_logger.Error(ex);

                        // Lost connection somewhere
                        m_alive = false;
                    }
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting Send");
            }
        }

        #endregion

    }
}
