using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Collections.Generic;

namespace EVTADOR.VIRTUi.Communications
{
	/// <summary>
	/// IndicatorCommunicationsTCP is a IIndicatorCommunications
	/// implementation using the TCP protocol, this is an object that deals
	/// with the communications interactions between an indicator
	/// that uses the TCP protocol and a PC.
	/// </summary>
	public class IndicatorCommunicationsTCP : IndicatorCommunications, IIndicatorCommunications, IDisposable
	{
		#region Member Variables
		private bool m_disposed = false;
		private IPEndPoint m_remoteEndpoint;
		private Socket m_socket;
		#endregion

		#region Constructors
		/// <summary>
		/// IndicatorCommunicationsTCP with a remote IPEndPoint allready
		/// taken in.  This is used when you already have an allocated IPEndPoint
		/// </summary>
		/// <param name="remoteEndpoint">
		/// An IPEndPoint that contains an ip and port number.
		/// </param>
		/// <param name="commLogStream">
		/// A stream writer for a file that is to be used for logging the communications 
		/// between the indicator and the PC.
		/// </param>
		public IndicatorCommunicationsTCP(IPEndPoint remoteEndpoint, StreamWriter commLogStream) : base(commLogStream)
		{
			if (remoteEndpoint == null)
			{
				throw new ArgumentNullException("remoteEndpoint can not be null");
			}
			m_remoteEndpoint = remoteEndpoint;
			InitializeSocket();
		}

		/// <summary>
		/// IndicatorCommunicationsTCP with a remote IPAddress and 
		/// an int representing a port.
		/// </summary>
		/// <param name="ipAddress">
		/// An IPAddress object representing the remote IP address.
		/// </param>
		/// <param name="port">
		/// A port to connect to.
		/// </param>
		/// <param name="commLogStream">
		/// A stream writer for a file that is to be used for logging the communications 
		/// between the indicator and the PC.
		/// </param>
		public IndicatorCommunicationsTCP(IPAddress ipAddress, int port, StreamWriter commLogStream) : base(commLogStream)
		{
			if (ipAddress == null)
			{
				throw new ArgumentNullException("ipAddress can not be null");
			}
			if (port < 0 || port > 65535)
			{
				throw new ArgumentOutOfRangeException("port is out of range.");
			}

			m_remoteEndpoint = new IPEndPoint(ipAddress, port);
			InitializeSocket();
		}

		/// <summary>
		/// IndicatorCommunicationsTCP with a remote ip address in string
		/// format and an int representing a port.
		/// </summary>
		/// <param name="ipAddress">
		/// A string representing an ip address in IP4 ###.###.###.### format
		/// to use.
		/// </param>
		/// <param name="port">
		/// An int representing a port to connect to.
		/// </param>
		/// <param name="commLogStream">
		/// A stream writer for a file that is to be used for logging the communications 
		/// between the indicator and the PC.
		/// </param>
		public IndicatorCommunicationsTCP(string ipAddress, int port, StreamWriter commLogStream) : base(commLogStream)
		{
			if (ipAddress == null)
			{
				throw new ArgumentNullException("ipAddress can not be null");
			}
			if (ipAddress == string.Empty)
			{
				throw new ArgumentOutOfRangeException("ipAddress can not be an empty string");
			}
			if (port < 0 || port > 65535)
			{
				throw new ArgumentOutOfRangeException("port is out of range.");
			}
			// IPAddress.Parse throws FormatException for text that is not a valid address, so a
			// bad string fails here rather than at Open.
			m_remoteEndpoint = new IPEndPoint(IPAddress.Parse(ipAddress), port);
			InitializeSocket();
		}
		#endregion

		#region IDisposable Implementation
		/// <summary>
		/// This function is called to release all resources used by the
		/// class.
		/// </summary>
		/// <param name="disposing">
		/// A bool value indicating wether we are forcing a
		/// resource cleanup.
		/// </param>
		protected virtual void Dispose(bool disposing)
		{
			// Check for disposed, if we have already disposed just return
			if (m_disposed) return;

			// If disposing is true, and we are not already disposed
			// go ahead and release all resources
			if (disposing)
			{
				// Close shuts down and releases the socket only when IsOpen reports a live
				// connection.
				Close();
				GC.SuppressFinalize(this);
			}
			
			// Set disposed to true
			m_disposed = true;
		}

        protected override string SendDataImpl(string data, int characterDelay)
        {
            try
            {
                // An empty string sends nothing but is still returned.
                if (data != string.Empty)
                {
                    byte[] bytes = m_encoding.GetBytes(data);
                    // The stream does not own the socket, so disposing it after the write leaves
                    // the connection open.
                    using (NetworkStream networkStream = new NetworkStream(m_socket, false))
                    {
                        networkStream.Write(bytes, 0, bytes.Length);
                        networkStream.Flush();
                    }
                }
                return data;
            }
            catch (Exception e)
            {
                // Any failure, including a closed socket, reaches callers as a
                // CommunicationsException with the original error as the inner exception.
                throw new CommunicationsException("There was a problem sending data to the remote device.", e);
            }
        }
        
        protected override string WriteCommandToDevice(string command, int characterDelay, 
			bool removeEcho, ReceiveProcessor receiveProcessor)
		{
            StringBuilder buffer = new StringBuilder(255);
            string data = command;
            WriteCommLog(data, true);
            SendData(data, characterDelay);
            Delay(50);
            string retData = "";
            bool receiveEcho = false;

            do
            {
                // Unlike the serial version, pending input is not discarded before sending. Each
                // read's result is logged and used whatever its outcome.
                receiveProcessor.Receive(buffer, data);
                string rawData = buffer.ToString();
                WriteCommLog(rawData, false);
                if (removeEcho)
                {
                    // An echo-only reply means the answer has not arrived yet, so the loop reads
                    // again. It stops on the first reply with text left after stripping, or on a
                    // read that does not end in success.
                    string strippedData = StripEcho(command, rawData);
                    if (strippedData.Length == 0 &&
                        rawData.Length > 0)
                    {
                        receiveEcho = true;
                    }
                    retData = strippedData;
                }
                else
                {
                    // Without echo removal the first read is returned as is, even if empty.
                    retData = rawData;
                    break;
                }
            }
            while (retData.Length == 0 && receiveEcho &&
                receiveProcessor.ReceiveProcessStatus == ReceiveProcessStatus.Success);

            return retData;
        }
        /// <summary>
		/// Destructor, called during finalization
		/// </summary>
		~IndicatorCommunicationsTCP()
		{
			Dispose(false);
		}
		#endregion

		#region Private methods
		/// <summary>
		/// This function initializes the internal socket object
		/// </summary>
		private void InitializeSocket()
		{
			// This is an IPv4 stream socket, so only IPv4 endpoints can be connected with it.
			m_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.IP);
		}
		#endregion
	

		#region Public methods
		/// <summary>
		/// This function closes the communications connection.
		/// </summary>
		public void Close()
		{

			if (IsOpen)
			{
                // Both directions are shut down before the socket is released. Clearing the field
                // makes IsOpen false so that Open builds a new socket.
                m_socket.Shutdown(SocketShutdown.Both);
                m_socket.Close();
				m_socket = null;
			}
		}

		/// <summary>
		/// This function is called to release all resources used by the
		/// class.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// This function gets raw data from the device.  Since the amount of data
		/// is non terminated and unknown, it waits a delay that is passed in and then 
		/// retrieves the data.
		/// </summary>
		/// <param name="command">The command to send</param>
		/// <returns>The raw response from the indicator as a string.</returns>
		public string GetNonTerminatedData(string command)
		{
			TimeSpan responseTimeout = TimeSpan.FromMilliseconds(400);
			return GetNonTerminatedData(command, 0, true, responseTimeout);
		}

		/// <summary>
		/// This function gets raw data from the device.  Since the amount of data
		/// is non terminated and unknown, it waits a delay that is passed in and then 
		/// retrieves the data.
		/// </summary>
		/// <param name="command">The command to send</param>
		/// <param name="characterDelay">The delay between character sends.</param>
		/// <param name="removeEcho">Whether to remove the echo sent by the indicator.</param>
		/// <param name="waitDelay">How long to wait for the indicator to respond.</param>
		/// <returns>The raw response from the indicator as a string.</returns>
		public string GetNonTerminatedData(string command, int characterDelay, 
			bool removeEcho, TimeSpan waitDelay)
		{
			if (!IsOpen)
			{
				throw new InvalidOperationException("Can not send while the connection is closed.");
			}

			// The stream is disposed when the method returns; it does not own the socket, so the
			// connection stays open.
			using (NetworkStream networkStream = new NetworkStream(m_socket, false))
			{
				WaitDelayTCPReceiveProcessor receiveProcessor =
					new WaitDelayTCPReceiveProcessor(waitDelay, networkStream, m_encoding);
				receiveProcessor.Receiving += new ReceivingEventHandler(delegate(object sender, ReceivingEventArgs e)
				{
					OnReceiving(e);
				});
				return WriteCommandToDevice(command, characterDelay,
					removeEcho, receiveProcessor);
			}
		}

		/// <summary>
		/// This function gets raw data from the device, reading until a CR or CRLF
		/// is received or the standard wait time period elapses.
		/// </summary>
		/// <param name="command">The command to send</param>
		/// <returns>The raw response from the indicator as a string.</returns>
		public string GetTerminatedData(string command)
		{
			// Defaults are no character delay and a 10 s limit; the reply ends at CR or CRLF.
			TimeSpan responseTimeout = TimeSpan.FromMilliseconds(10000);
			List<string> terminators = new List<string>();
			terminators.Add("\r\n");
			terminators.Add("\r");
			return GetTerminatedData(command, 0, responseTimeout, terminators);
		}

		/// <summary>
		/// This function gets raw data from the device, reading until one of the
		/// terminators is received or the response timeout elapses.
		/// </summary>
		/// <param name="command">The command to send</param>
		/// <param name="characterDelay">The delay between character sends.</param>
		/// <param name="responseTimeout">The amount of time to wait for a response.</param>
		/// <param name="terminators">The terminators to use.</param>
		/// <returns>The raw response from the indicator as a string.</returns>
		public string GetTerminatedData(string command, int characterDelay, 
			TimeSpan responseTimeout, List<string> terminators)
		{
			if (!IsOpen)
			{
				throw new InvalidOperationException("Can not send while the connection is closed.");
			}

			StringBuilder buffer = new StringBuilder(255);
			
			using (NetworkStream networkStream = new NetworkStream(m_socket, false))
			{
				ResponseTimeoutTCPReceiveProcessor receiveProcessor =
					new ResponseTimeoutTCPReceiveProcessor(responseTimeout, terminators,
					networkStream, Encoding);
				receiveProcessor.Receiving += new ReceivingEventHandler(delegate(object sender, ReceivingEventArgs e)
				{
					OnReceiving(e);
				});
				return WriteCommandToDevice(command, characterDelay,
					true, receiveProcessor);
			}
		}

		/// <summary>
		/// This function opens a communications connection to the
		/// device at the given ip and port.
		/// <seealso cref="IndicatorCommunicationsTCP(System.Net.IPEndPoint,System.IO.StreamWriter)"/>
		/// <seealso cref="IndicatorCommunicationsTCP(System.Net.IPAddress,int,System.IO.StreamWriter)"/>
		/// <seealso cref="IndicatorCommunicationsTCP(string,int,System.IO.StreamWriter)"/>
		/// </summary>
		public void Open()
		{
			if (!IsOpen)
			{
				// A closed socket cannot be reconnected, so a fresh one is created before every
				// connect, replacing the one made by the constructor.
				InitializeSocket();
				m_socket.Connect(m_remoteEndpoint);
			}
		}

		/// <summary>
		/// This function sends an immediate command to the device, and waits for
		/// a positive or negative response.
		/// This command will wait for the response for a maximum of ten seconds before 
		/// retrying. This command will retry for a maximum of five times.
		/// </summary>
		/// <param name="command">The command to send</param>
		/// <returns>True if the device responds positively</returns>
		public bool SendImmediateCommand(string command)
		{
			TimeSpan responseTimeout = TimeSpan.FromMilliseconds(10000);
			return SendImmediateCommand(command, 0, responseTimeout, 5);
		}

		/// <summary>
		/// This function sends an immediate command to the device, and waits for
		/// a positive or negative response.
		/// </summary>
		/// <param name="command">The command to send</param>
		/// <param name="characterDelay">The character delay (blocking).</param>
		/// <param name="responseTimeout">How long the command should wait before 
		/// retrying.</param>
		/// <param name="maxRetryCount">The maximum number of times to retry.</param> 
		/// <returns>True if the device responds positively</returns>
		public bool SendImmediateCommand(string command, int characterDelay, 
			TimeSpan responseTimeout, int maxRetryCount)
		{
			if (!IsOpen)
			{
				throw new InvalidOperationException("Can not send while the connection is closed.");
			}

			int sendCount = 0;
			StringBuilder buffer = new StringBuilder(255);
			string retData = "";
			List<string> terminators = new List<string>();
			terminators.Add("\r\n");
			terminators.Add("\r");

			// One stream and processor serve all attempts. With the defaults the loop allows six
			// sends of up to 10 s each.
			using (NetworkStream networkStream = new NetworkStream(m_socket, false))
			{
				ResponseTimeoutTCPReceiveProcessor receiveProcessor =
					new ResponseTimeoutTCPReceiveProcessor(responseTimeout, terminators,
					networkStream, Encoding);
				receiveProcessor.Receiving += new ReceivingEventHandler(delegate(object sender, ReceivingEventArgs e)
				{
					OnReceiving(e);
				});
				
				do
				{
					retData = WriteCommandToDevice(command, characterDelay, true, receiveProcessor);
					// The success marker is checked before the error markers, so a reply
					// containing both counts as success. An error reply ends the call without
					// retrying; anything else uses up an attempt.
					if (retData.Contains("OK\r"))
					{
						return true;
					}
					else if (retData.Contains("??\r") || retData.Contains("? Unknown Command\r") || retData.Contains("? Bad Parameter\r"))
					{
						return false;
					}
					sendCount++;
				}
				while (sendCount <= maxRetryCount);
				return false;
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Whether the indicator is in setup mode.  Returns false if the
		/// port is closed.
		/// </summary>
		public override bool IsInSetupMode
		{
			get
			{
				// Setup mode is probed by sending KNIX, and only an OK reply counts as true. An
				// error reply, or no answer after all retries, reads as false, which can take
				// about a minute with the defaults.
				return IsOpen && SendImmediateCommand(PrepareOutgoingCommand("KNIX"));
			}
		}

		/// <summary>
		/// A bool value indicating whether the port is open.
		/// </summary>
		public override bool IsOpen
		{
			get
			{
				if (m_socket == null)
				{
					return false;
				}
				else if (!m_socket.Connected)
				{
					return false;
				}
				else
				{
					// A zero-length send in non-blocking mode tests the connection without putting
					// data on the wire. The earlier blocking mode is restored in the finally
					// block, so later reads and writes behave as before.
					bool blockingState = m_socket.Blocking;
					try
					{
						byte[] tmp = new byte[1];
						m_socket.Blocking = false;
						m_socket.Send(tmp, 0, SocketFlags.None);
						return true;
					}
					//if we get exception 10035 we are connected and there is nothing to read.
					catch(SocketException e)
					{
						// Only this code counts as connected. Any other socket error, or any other
						// exception such as a disposed socket, reads as not open.
						if (e.NativeErrorCode.Equals(10035))
						{
							return true;
						}
						else
						{
							return false;
						}
					}
					catch (Exception)
					{
						return false;
					}
					finally
					{
                        m_socket.Blocking = blockingState;
					}
				}
			}
		}

		/// <summary>
		/// This function determines whether the indicator is in streaming mode. Returns 
		/// false if the port is closed.
		/// </summary>
		public bool IsStreaming
		{
			get 
			{
				if (IsOpen)
				{
					int firstCharacter = -1;

					// Set a 1000ms timeout so we don't wait forever on the read.
					m_socket.ReceiveTimeout = 1000;

					// Using a network Stream with ownsSocket set to false.
					using (NetworkStream networkStream = new NetworkStream(m_socket, false))
					{
						// Read pulls a block from the socket into the reader's buffer. Any
						// characters it takes here are consumed and not seen by the next command.
						StreamReader reader = new StreamReader(networkStream);
						Delay(50);
						try
						{
							firstCharacter = reader.Read();
						}
						// If we get an IOException, the receive timed out
						catch (IOException)
						{
							return false;
						}
						finally
						{
							// A timeout of 0 means no limit, so later blocking reads on this
							// socket wait indefinitely again.
							m_socket.ReceiveTimeout = 0;
						}

						// Read returns -1 only when the remote side has closed the connection,
						// which counts as not streaming.
						return firstCharacter != -1;
					}
				}
				else
				{
					return false;
				}
			}
		}
		#endregion
	}
}
