/*
 * Maintains a TCP client link to a scale at the configured address and port. It receives bytes
 * asynchronously, drops line feeds and cuts the stream into messages that end in a carriage return
 * (13) or 0x03. Complete messages go onto a queue that a MessageConsumer drains on its own thread,
 * and its results come back out as the ReceivedPacket and PacketError events. The receive buffer
 * and the message queue are each guarded by a lock on their SyncRoot, and the thread is
 * coordinated through shared SyncEvents. Open must run before any data flows; a settings change
 * closes the link, rereads the settings and reopens it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using log4net;
using EVTADOR.Serial;
using EVTADOR.Threading;
using EVTADOR.VIRTUi.Serial;
using EVTADOR.VIRTUi.Settings;
using ICommunicationsSettings = EVTADOR.VIRTUi.Settings.ICommunicationsSettings;

namespace EVTADOR.VIRTUi
{
    /// <summary>
    /// Holds a single socket at a time; Open, Close, Send and the settings-change handler all
    /// replace or close that socket in place, so they act on whatever m_clientSocket currently
    /// refers to.
    /// </summary>
    public class TcpScaleCommunications : IScaleCommunications
    {
        private const int MAX_NOCOMM_TIME = 5000;
        /// <summary>
        /// Size of each chunk handed to BeginReceive; one receive callback never sees more than
        /// 1024 bytes.
        /// </summary>
        private const int READ_BUFFER_SIZE = 1024;

        private readonly ICommunicationsSettings m_communicationsSettings;

        /// <summary>
        /// Bytes that end a message in HandleIncoming; a byte matching either one closes the
        /// message and is kept as its last byte.
        /// </summary>
        private byte[] m_endTokens = new byte[] {13, 0x03};
        /// <summary>
        /// Created in Open and recreated in Send after a failed write; it is closed but never set
        /// back to null, so later calls still see the closed instance.
        /// </summary>
        private Socket m_clientSocket;
        /// <summary>
        /// Drains m_messageQueue on m_processMessagesThread and reports each packet or error back
        /// through the handlers wired in the constructor.
        /// </summary>
        private MessageConsumer m_consumer;
        private bool m_disposed;
        /// <summary>
        /// Remembered from the last successful Open so that Send can reconnect to the same address
        /// without resolving it again.
        /// </summary>
        private IPEndPoint m_clientEndpoint;

        /// <summary>
        /// Set only after a full connect in Open; cleared by Close, by a zero-byte or failed
        /// receive, and by a failed reconnect in Send.
        /// </summary>
        private bool m_isOpen;

        /// <summary>
        /// Queue of complete messages shared with the consumer; HandleIncoming enqueues under its
        /// SyncRoot lock and signals NewItemEvent for each one.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2006:UseSafeHandleToEncapsulateNativeResources")]
        private Queue<List<byte>> m_messageQueue;

        private int m_port;
        /// <summary>
        /// Runs m_consumer.ProcessMessages; started in Open, and stopped in Close through
        /// ExitThreadEvent and a bounded Join.
        /// </summary>
        private Thread m_processMessagesThread;
        /// <summary>
        /// Holds bytes received but not yet terminated by an end token, so a message split across
        /// two receives is joined up here.
        /// </summary>
        private readonly List<byte> m_receiveBuffer = new List<byte>();
        private IPAddress m_serverAddress;

        /// <summary>
        /// Reused for every BeginReceive, which is why ReceiveCallback copies out the received
        /// bytes before it starts the next receive.
        /// </summary>
        private readonly byte[] m_socketReadBuffer = new byte[READ_BUFFER_SIZE];
        /// <summary>
        /// Shared with the consumer: NewItemEvent wakes it when a message is queued, and
        /// ExitThreadEvent asks it to stop.
        /// </summary>
        private SyncEvents m_syncEvents;

        /// <summary>
        /// Initializes a new instance of the <see cref="TcpScaleCommunications" /> class.
        /// </summary>
        /// <param name="communicationsSettings">The communications settings.</param>
        /// <exception cref="ArgumentNullException"><paramref name="communicationsSettings" /> is <see langword="null" />.</exception>
        public TcpScaleCommunications(ICommunicationsSettings communicationsSettings)
        {
            // Every method here wraps its body in the same Info-level entry and exit logging, with
            // the exit in a finally so it is written even when the body throws.
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering TcpScaleCommunications");
            }

            try
            {
                if (communicationsSettings == null)
                {
                    throw new ArgumentNullException("communicationsSettings can not be null.");
                }

                m_communicationsSettings = communicationsSettings;
                // Subscribing here means any later settings change closes and reopens the link;
                // Dispose(true) removes this handler.
                m_communicationsSettings.CommSettingsChanged += m_communicationsSettings_Changed;

                // Loads the port and address before any socket exists; nothing connects until Open
                // is called.
                ReadSettings();

                m_messageQueue = new Queue<List<byte>>();
                m_syncEvents = new SyncEvents();
                // The consumer gets the same queue and events instance that HandleIncoming and
                // Close use, so all three share one set of objects.
                m_consumer = new MessageConsumer(m_messageQueue, m_syncEvents);
                // Consumer events are forwarded through the On methods, so subscribers see this
                // instance as the sender.
                m_consumer.ReceivedPacket += (sender, e) => OnReceivedPacket(e);
                m_consumer.PacketError += (sender, e) => OnPacketError(e);
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting TcpScaleCommunications");
                }
            }
        }

        #region IScaleCommunications Members

        #region ICommunications Members

        /// <summary>
        /// Gets a value indicating whether this instance is open.
        /// </summary>
        /// <value><c>True</c> if this instance is open; otherwise, <c>false</c>.</value>
        public bool IsOpen
        {
            get
            {
                return m_isOpen;
            }
        }

        /// <summary>
        /// Gets a value indicating whether access to the server is synchronized (thread safe).
        /// </summary>
        /// <value>
        /// <c>true</c> if access to the server is synchronized (thread safe); otherwise, <c>false</c>.
        /// </value>
        public bool IsSynchronized
        {
            get
            {
                // Reports that callers must do their own locking, even though the buffer and queue
                // use locks inside.
                return false;
            }
        }

        /// <summary>
        /// Occurs when a packet has been received.
        /// </summary>
        public event ReceivedPacketEventHandler ReceivedPacket;

        /// <summary>
        /// Occurs when the port is about to close.
        /// </summary>
        public event EventHandler Closing;

        /// <summary>
        /// Occurs when a packet error occurs.
        /// </summary>
        public event PacketErrorEventHandler PacketError;

        /// <summary>
        /// Handles the incoming.
        /// </summary>
        private void HandleIncoming()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering HandleIncoming");
            }

            try
            {
                // The buffer lock is held for the whole scan so ReceiveCallback cannot append
                // bytes while messages are cut out and removed.
                using (TimedLock.Lock(((ICollection)m_receiveBuffer).SyncRoot))
                {
                    // t = index of last token position
                    int t = 0;

                    // t marks where the next message starts. For bytes 65,66,13,3,67: at i=2 the
                    // bytes 65,66,13 are queued and t=3; at i=3 the lone 3 is dropped and t=4; 67
                    // stays in the buffer for the next receive.
                    for (int i = 0; i < m_receiveBuffer.Count; i++)
                    {
                        byte nextByte = m_receiveBuffer[i];

                        // At most one token matches a byte, and the break ends the inner loop once
                        // a message has been cut.
                        foreach (byte token in m_endTokens)
                        {
                            if (nextByte == token)
                            {
                                // tokenPos - t + 1 includes the actual index of tokenPos.
                                List<byte> message = m_receiveBuffer.GetRange(t, i - t + 1);

                                t += message.Count;

                                // A one-byte message is only a terminator with no content, such as
                                // a 0x03 right after a carriage return, so it is not queued.
                                if (message.Count > 1)
                                {
                                    using (TimedLock.Lock(((ICollection)m_messageQueue).SyncRoot))
                                    {
                                        m_messageQueue.Enqueue(message);
                                        m_syncEvents.NewItemEvent.Set();
                                    }
                                }

                                // Moves the start of the next message just past the token,
                                // whatever the message length was.
                                t = i + 1;
                                break;
                            }
                        }
                    }

                    // Removes only the bytes already consumed, so an unterminated tail stays at
                    // index 0 for the next call.
                    if (t > 0)
                    {
                        m_receiveBuffer.RemoveRange(0, t);
                    }

                    // If more than 1000 bytes pile up with no end token, the whole remainder is
                    // thrown away so the buffer cannot grow without limit.
                    if (m_receiveBuffer.Count > 1000)
                    {
                        m_receiveBuffer.Clear();
                    }
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting HandleIncoming");
                }
            }
        }

        /// <summary>
        /// Communications_s the settings_ changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void m_communicationsSettings_Changed(object sender, EventArgs e)
        {
            // Close stops the old socket and consumer thread before ReadSettings changes the port
            // and address that Open will use.
            Close();
            ReadSettings();
            try
            {
                // Open calls Close again first; a false return (no IPv4 address) is not reported,
                // while an exception is logged and rethrown to whoever raised the settings event.
                Open();
            }
            catch (Exception ee)
            {
                m_logger.Error(ee);
                throw;
            }
        }

        /// <summary>
        /// Reads the settings.
        /// </summary>
        private void ReadSettings()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering ReadSettings");
            }

            try
            {
                // Only copies the values; they take effect on the next Open.
                m_port = m_communicationsSettings.ScaleTcpPort;
                m_serverAddress = m_communicationsSettings.ScaleIpAddress;

            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting ReadSettings");
                }
            }
        }

        /// <summary>
        /// Receives the callback.
        /// </summary>
        /// <param name="ar">The ar.</param>
        private void ReceiveCallback(IAsyncResult ar)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering ReceiveCallback");
            }

            try
            {
                // EndReceive returns how many bytes were read into m_socketReadBuffer; zero means
                // the remote side closed the connection.
                int numberOfBytes = m_clientSocket.EndReceive(ar);

                if (numberOfBytes > 0)
                {
                    // Strip out the line feeds. They are optional and not 
                    // necessary and cause problems for the iQube protocol.
                    byte[] incoming = new byte[numberOfBytes];
                    // Only the first numberOfBytes bytes are valid; the rest of the shared buffer
                    // may hold stale data from earlier reads.
                    System.Array.Copy(m_socketReadBuffer, incoming, numberOfBytes);

                    try
                    {
                        // Appending and parsing take the lock separately, and HandleIncoming takes
                        // the same lock itself, so the bytes are appended first and then parsed.
                        using (TimedLock.Lock(((ICollection)m_receiveBuffer).SyncRoot))
                        {
                            m_receiveBuffer.AddRange(StripLineFeeds(incoming));
                        }
                        // Parsing errors are logged here and do not close the link.
                        HandleIncoming();
                    }
                    catch (Exception ee)
                    {
                        m_logger.Error("Protocol Exception", ee);
                    }
                    finally
                    {
                        // The next receive is queued in a finally so one bad chunk does not stop
                        // reception; if it throws, the outer handlers mark the link closed.
                        m_clientSocket.BeginReceive(m_socketReadBuffer, 0, READ_BUFFER_SIZE, SocketFlags.None, ReceiveCallback, null);
                    }
                }
                else
                {
                    // No new receive is queued after a zero-byte read, so the receive loop ends
                    // and IsOpen reports false.
                    m_isOpen = false;
                }
            }
            catch (ObjectDisposedException)
            {
                // Any failure to complete or restart the receive ends the loop the same way: the
                // link is marked closed and no exception leaves the callback.
                m_isOpen = false;
            }
            catch (System.IO.IOException)
            {
                m_isOpen = false;
            }
            catch (InvalidOperationException)
            {
                m_isOpen = false;
            }
            catch (SocketException)
            {
                m_isOpen = false;
            }
            catch (Exception)
            {
                m_isOpen = false;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting ReceiveCallback");
                }
            }
        }

        /// <summary>
        /// Sends the callback.
        /// </summary>
        /// <param name="ar">The ar.</param>
        private void SendCallback(IAsyncResult ar)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SendCallback");
            }

            try
            {
                // Completes an asynchronous send; a socket already disposed by Close is ignored.
                m_clientSocket.EndSend(ar);
            }
            catch (ObjectDisposedException)
            {
                // Do nothing
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SendCallback");
                }
            }
        }

        /// <summary>
        /// Strips the line feeds.
        /// </summary>
        /// <param name="incoming">The incoming.</param>
        /// <returns></returns>
        private byte[] StripLineFeeds(byte[] incoming)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering StripLineFeeds");
            }

            try
            {
                List<byte> receivedData = new List<byte>();

                // Removes every byte equal to 10 wherever it appears. For example, 65,13,10,66
                // becomes 65,13,66, so a CR LF pair ends a message at the CR.
                for (int i = 0; i < incoming.Length; i++)
                {
                    if (incoming[i] != '\n')
                    {
                        receivedData.Add(incoming[i]);
                    }
                }

                // May return an empty array when every incoming byte was a line feed; AddRange
                // then adds nothing.
                return receivedData.ToArray();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting StripLineFeeds");
                }
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering Dispose");
            }

            try
            {
                // Calls the virtual overload so a derived class can add its own cleanup.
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

        #endregion

        #region ICommunications Members

        /// <summary>
        /// Closes this instance.
        /// </summary>
        public void Close()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering Close");
            }

            try
            {
                // Cleared first so callers checking IsOpen stop treating the link as usable while
                // shutdown is under way.
                m_isOpen = false;
                if (m_clientSocket != null)
                {
                    // Closing is raised before the socket closes, and only when a socket has been
                    // created.
                    OnClosing(EventArgs.Empty);
                    m_clientSocket.Close();
                }
                
                // Shut down the thread.
                m_syncEvents.ExitThreadEvent.Set();

                // Waits up to 1500 ms for the consumer to react to ExitThreadEvent, then aborts
                // the thread if it has not finished.
                if (m_processMessagesThread != null)
                {
                    bool success = m_processMessagesThread.Join(1500);

                    if (!success)
                    {
                        m_processMessagesThread.Abort();
                    }
                }

                GC.Collect();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting Close");
                }
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases unmanaged and optionally managed resources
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
                // Makes repeated Dispose calls do nothing after the first.
                if (m_disposed)
                {
                    return;
                }

                if (disposing)
                {
                    // Unsubscribed before Close so a settings change arriving during disposal
                    // cannot reopen the link.
                    m_communicationsSettings.CommSettingsChanged -= m_communicationsSettings_Changed;
                    Close();
                    // Placed inside the disposing branch, so it runs only on an explicit Dispose
                    // call.
                    GC.SuppressFinalize(this);
                }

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

        #endregion

        #region ICommunications Members


        /// <summary>
        /// Opens this instance.
        /// </summary>
        /// <returns></returns>
        public bool Open()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering Open");
            }

            try
            {
                // Close any existing sockets
                Close();

                // Create a socket
                m_clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                // Get the host information from the server address we're provided.
                IPAddress[] addressList = Dns.GetHostEntry(m_serverAddress).AddressList;

                // If we have a valid address
                if (addressList.Length > 0)
                {
                    // Only the connect sequence is wrapped; a failure in Dns.GetHostEntry above
                    // reaches the caller without being converted to a CommunicationsException.
                    try
                    {
                        // Uses the first IPv4 address in the list and returns as soon as it
                        // connects; if none is IPv4, the loop ends and Open returns false.
                        for (int i = 0; i < addressList.Length; i++)
                        {
                            if (addressList[i].AddressFamily == AddressFamily.InterNetwork)
                            {
                                // Create an IP Endpoint
                                m_clientEndpoint = new IPEndPoint(addressList[i], m_port);

                                // Connect to the server
                                m_clientSocket.Connect(m_clientEndpoint);

                                // Close left ExitThreadEvent set, so it is cleared before the new
                                // consumer thread starts.
                                m_syncEvents.ExitThreadEvent.Reset();

                                // Start up a process messages thread
                                m_processMessagesThread = new Thread(m_consumer.ProcessMessages);
                                m_processMessagesThread.Name = "Scale Communications Process Messages Thread";
                                // A background thread does not keep the process alive if Close is
                                // never called.
                                m_processMessagesThread.IsBackground = true;
                                m_processMessagesThread.Start();

                                // Starts the receive loop that ReceiveCallback keeps going after
                                // each chunk.
                                m_clientSocket.BeginReceive(m_socketReadBuffer, 0, READ_BUFFER_SIZE, SocketFlags.None, ReceiveCallback, null);

                                // IsOpen becomes true only after the connect, the consumer start
                                // and the first receive have all succeeded.
                                m_isOpen = true;
                                return true;
                            }
                        }

                    }
                    catch (SocketException ex)
                    {
                        m_logger.Error("Master Server Connect Socket Exception", ex);
                        // Socket failures and all other failures are logged and wrapped with
                        // different messages, and the inner exception is kept in both cases.
                        throw new CommunicationsException("Unable to connect to the iQube.", ex);
                    }
                    catch (Exception ex)
                    {
                        m_logger.Error("Master Server Connect Exception", ex);
                        throw new CommunicationsException("Unable to connect to the VIRTUi server.", ex);
                    }
                }

                // Reached when the address resolves to no IPv4 address; the new socket stays
                // created but unconnected.
                return false;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting Open");
                }
            }
        }

        #endregion

        #region ICommunications Members


        /// <summary>
        /// Sends the specified outgoing.
        /// </summary>
        /// <param name="outgoing">The outgoing.</param>
        public void Send(String outgoing)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering Send");
            }

            try
            {
                // ASCIIEncoding.Default is the static Encoding.Default reached through the derived
                // class name, so the text is encoded with the platform default encoding, not
                // strict ASCII.
                byte[] buffer = ASCIIEncoding.Default.GetBytes(outgoing);
                Send(buffer);
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting Send");
                }
            }
        }

        /// <summary>
        /// Sends the specified outgoing.
        /// </summary>
        /// <param name="outgoing">The outgoing.</param>
        /// <param name="sync">if set to <c>true</c> [sync].</param>
        public void Send(String outgoing, bool sync)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering Send");
            }

            try
            {
                // The sync flag is ignored; this behaves the same as Send(String).
                byte[] buffer = ASCIIEncoding.Default.GetBytes(outgoing);
                Send(buffer);
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting Send");
                }
            }
        }

        /// <summary>
        /// Sends the specified outgoing.
        /// </summary>
        /// <param name="outgoing">The outgoing.</param>
        public void Send(byte[] outgoing)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering Send");
            }

            try
            {
                // With no socket yet (Open never called), the data is dropped without error.
                if (m_clientSocket != null)
                {
                    try
                    {
                        // A blocking send on the caller's thread; SendCallback and SendProgress
                        // are not involved.
                        m_clientSocket.Send(outgoing, 0, outgoing.Length, SocketFlags.None);
                    }
                    catch (Exception ee)
                    {
                        m_logger.Error(ee);
                        try
                        {
                            // After a failed write, the socket is replaced and reconnected to the
                            // last endpoint, but the outgoing bytes are not sent again.
                            m_clientSocket.Close();
                            m_clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                            // If Open never connected, m_clientEndpoint is null and this Connect
                            // throws. Reconnect errors are logged, mark the link closed and reach
                            // the caller.
                            m_clientSocket.Connect(m_clientEndpoint);
                            // The new socket needs its own receive loop, because the old loop
                            // ended when the old socket closed.
                            m_clientSocket.BeginReceive(m_socketReadBuffer, 0, READ_BUFFER_SIZE, SocketFlags.None, ReceiveCallback, null);
                        }
                        catch (Exception e)
                        {
                            m_logger.Error(e);
                            // Only a failed reconnect marks the link closed; a reconnect that
                            // succeeds leaves IsOpen unchanged.
                            m_isOpen = false;
                            throw new CommunicationsException("Unable to connect to the iQube.", e);
                        }
                    }
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting Send");
                }
            }
        }

        /// <summary>
        /// Sends the specified outgoing.
        /// </summary>
        /// <param name="outgoing">The outgoing.</param>
        /// <param name="sync">if set to <c>true</c> [sync].</param>
        public void Send(byte[] outgoing, bool sync)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering Send");
            }

            try
            {
                // The sync flag is ignored; the send is always the blocking one in Send(byte[]).
                Send(outgoing);
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting Send");
                }
            }
        }

        /// <summary>
        /// Occurs when the server is finished sending data.
        /// </summary>
        public event SendProgressEventHandler SendProgress;

        /// <summary>
        /// Raises the <see cref="E:SendProgress" /> event.
        /// </summary>
        /// <param name="ea">The <see cref="SendProgressEventArgs" /> instance containing the event data.</param>
        protected virtual void OnSendProgress(SendProgressEventArgs ea)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering OnSendProgress");
            }

            try
            {
                // The null check skips raising the event when no handler is attached.
                if (SendProgress != null)
                {
                    SendProgress(this, ea);
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting OnSendProgress");
                }
            }
        }

        #endregion

        /// <summary>
        /// Raises the <see cref="E:Closing" /> event.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        protected virtual void OnClosing(EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering OnClosing");
            }

            try
            {
                // Runs on the thread that called Close, before the socket is closed.
                if (Closing != null)
                {
                    Closing(this, e);
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting OnClosing");
                }
            }
        }


        /// <summary>
        /// Ons the packet error.
        /// </summary>
        /// <param name="ea">The <see cref="PacketErrorDataEventArgs" /> instance containing the event data.</param>
        protected virtual void OnPacketError(PacketErrorDataEventArgs ea)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering OnPacketError");
            }

            try
            {
                // Raised when the consumer reports a packet error, through the handler wired in
                // the constructor.
                if (PacketError != null)
                {
                    PacketError(this, ea);
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting OnPacketError");
                }
            }
        }


        /// <summary>
        /// Ons the received packet.
        /// </summary>
        /// <param name="ea">The <see cref="PacketDataEventArgs" /> instance containing the event data.</param>
        protected virtual void OnReceivedPacket(PacketDataEventArgs ea)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering OnReceivedPacket");
            }

            try
            {
                // Raised when the consumer reports a packet, through the handler wired in the
                // constructor, so subscribers see this instance as the sender.
                if (ReceivedPacket != null)
                {
                    ReceivedPacket(this, ea);
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting OnReceivedPacket");
                }
            }
        }

        /// <summary>
        /// GetCurrentMethod here is the type initializer, so DeclaringType is
        /// TcpScaleCommunications and all instances share one logger named after the class.
        /// </summary>
        private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
