using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.IO.Ports;

namespace EVTADOR.VIRTUi.Communications
{
	/// <summary>
	/// IndicatorCommunications232 is an IIndicatorCommunications
	/// implementation using the 232 standard, this is an object that deals
	/// with the communications interactions between an indicator
	/// that uses the 232 protocol and a PC.
	/// </summary>
	public class IndicatorCommunications232 : IndicatorCommunications, IDisposable, IIndicatorCommunications
	{
		#region Member Variables
		private int m_baudRate;
		protected SerialPort m_commPort;
		private int m_dataBits;
		private bool m_disposed = false;
		private Handshake m_handshake;
		private Parity m_parity;
		private string m_portName;
		private StopBits m_stopBits;
		#endregion

		#region Constructors
		/// <summary>
		/// IndicatorCommunications232 constructor.  The default port settings
		/// are COM1, 9600 baud, parity: N, 8 data bits, and 1 stop bit.
		/// </summary>
		public IndicatorCommunications232() : 
			this("COM1", 9600, Parity.None, 8, StopBits.One, null)
		{
		}

		/// <summary>
		/// IndicatorCommunications232 constructor.
		/// </summary>
		/// <param name="portName">
		/// The name of the comm port; a trailing colon is removed.
		/// </param>
		/// <param name="baudRate">
		/// The baud rate of the communications connection.
		/// </param>
		/// <param name="parity">
		/// A parity enumeration enum type that represents valid 
		/// parity types supported.
		/// </param>
		/// <param name="dataBits">
		/// An int representing how many data bits should be associated
		/// with data sent by this port.
		/// </param>
		/// <param name="stopBits">
		/// A stop bit value with valid type settings given in the StopBits enum.
		/// </param>
		/// <param name="commLogStream">
		/// A stream writer for a file that is to be used for logging the communications 
		/// between the indicator and the PC.
		/// </param>
		public IndicatorCommunications232(string portName, int baudRate, Parity parity, 
			int dataBits, StopBits stopBits, StreamWriter commLogStream) : base(commLogStream)
		{
			// A trailing colon is dropped before the name reaches SerialPort, so "COM3:" becomes
			// "COM3".
			m_portName = portName;
			if (m_portName.EndsWith(":"))
			{
				m_portName = m_portName.Substring(0, m_portName.Length-1);
			}
			m_baudRate = baudRate;
			m_parity = parity;
			m_dataBits = dataBits;
			m_stopBits = stopBits;
			// Handshaking starts off. The Handshake property can change it, and the value is read
			// only when Open creates the port.
			m_handshake = Handshake.None;
		}
		#endregion

		#region IDisposable Implementation
		/// <summary>
		/// This function is called to release the resources used by the
		/// class.
		/// </summary>
		/// <param name="disposing">
		/// A bool value indicating whether we are forcing a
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
				// Close disposes and clears the port only when it is open. The check below covers
				// a port object that exists but is not open.
				Close();
				if (m_commPort != null)
						m_commPort.Dispose();

				GC.SuppressFinalize(this);
			}

			// Set disposed to true.
			m_disposed = true;
		}

		protected override string SendDataImpl(string data, int characterDelay)
		{
			// With a delay, each character goes out in its own write followed by the pause. A
			// 10-character command with a delay of 20 takes at least 200 ms to send.
			if (characterDelay > 0)
			{
				foreach (char dataChar in data.ToCharArray())
				{
					m_commPort.Write(dataChar.ToString());
					Delay(characterDelay);
				}
			}
			else
			{
				m_commPort.Write(data);
			}

			return data;
		}

		protected override string WriteCommandToDevice(string command, int characterDelay, 
			bool removeEcho, ReceiveProcessor receiveProcessor)
		{
			StringBuilder buffer = new StringBuilder(255);
			// Bytes already waiting, such as streamed output, are dropped first so they are not
			// taken as the reply to this command.
			m_commPort.DiscardInBuffer();
			string data = command;
			WriteCommLog(data, true);
			SendData(data, characterDelay);
			Delay(50);
			string retData = "";
			bool receiveEcho = false;

			do
			{
				// The loop keeps reading while the processor reports Incomplete, or while every
				// reply so far was only the echoed command. Any other status ends it with whatever
				// was last stripped, which may be an empty string.
				receiveProcessor.Receive(buffer, data);
				if (receiveProcessor.ReceiveProcessStatus ==
					ReceiveProcessStatus.Success)
				{
					string rawData = buffer.ToString();
					WriteCommLog(rawData, false);
					if (removeEcho)
					{
						// A reply holding nothing but the echo means the real answer is still to
						// come, so another read is made.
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
						// Without echo removal the first successful read is returned as is.
						retData = rawData;
						break;
					}
				}
			}
			while((retData.Length == 0 && receiveEcho && 
				 receiveProcessor.ReceiveProcessStatus == ReceiveProcessStatus.Success) || 
				 (receiveProcessor.ReceiveProcessStatus == 
				 ReceiveProcessStatus.Incomplete));

			return retData;
		}
		/// <summary>
		/// Destructor, called during finalization
		/// </summary>
		~IndicatorCommunications232()
		{
			Dispose(false);
		}
		private void receiveProcessor_Receiving(object sender, ReceivingEventArgs e)
		{
			OnReceiving(e);
		}

		#endregion

		#region Public methods
		/// <summary>
		/// This function closes the communications port if it is open.
		/// </summary>
		public void Close()
		{
			// Clearing the field makes IsOpen false, so the next Open builds a new SerialPort with
			// the current settings.
			if (IsOpen)
			{
				m_commPort.Close();
				m_commPort.Dispose();
				m_commPort = null;
			}
		}

		/// <summary>
		/// This function is called to release the resources used by the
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
			// Defaults are no character delay, echo removed, and a fixed 400 ms wait, since the
			// reply has no terminator.
			TimeSpan responseTimeout = TimeSpan.FromMilliseconds(400);
			return GetNonTerminatedData(command, 0, true, responseTimeout);
		}

		/// <summary>
		/// This function gets raw data from the device.  Since the amount of data
		/// is non terminated and unknown, it waits a delay that is passed in and then 
		/// retrieves the data.
		/// </summary>
		/// <param name="command">The command to send</param>
		/// <param name="characterDelay">The delay between sending characters to the device.</param>
		/// <param name="removeEcho">Whether to remove echoed characters from the response.</param>
		/// <param name="waitDelay">How long to wait for the indicator to respond.</param>
		/// <returns>The raw response from the indicator as a string.</returns>
		public string GetNonTerminatedData(string command, int characterDelay, 
			bool removeEcho, TimeSpan waitDelay)
		{
			if (!IsOpen)
			{
				throw new InvalidOperationException("Can not send while the connection is closed.");
			}

			WaitDelayReceiveProcessor receiveProcessor = 
				new WaitDelayReceiveProcessor(waitDelay, m_commPort);
			receiveProcessor.Receiving += new ReceivingEventHandler(delegate(object sender, ReceivingEventArgs e)
			{
				OnReceiving(e);
			});
			return WriteCommandToDevice(command, characterDelay, removeEcho, receiveProcessor);
		}

		/// <summary>
		/// Gets a list of available ports that may not be open which can be
		/// enumerated and displayed by client code.
		/// </summary>
		/// <returns>
		/// An string[] indicating the current comm port available.
		/// </returns>
		public static string[] GetPortNames()
		{
			string[] availablePorts = SerialPort.GetPortNames();
			return availablePorts;
		}

		/// <summary>
		/// This function gets raw data from the device, reading until one of the
		/// terminators is received or the response timeout elapses.
		/// </summary>
		/// <param name="command">The command to send</param>
		/// <returns>The raw response from the indicator as a string.</returns>
		public string GetTerminatedData(string command, int characterDelay, 
			TimeSpan responseTimeout, List<string> terminators)
		{
			if (!IsOpen)
			{
				throw new InvalidOperationException("Can not send while the connection is closed.");
			}

			StringBuilder buffer = new StringBuilder(255);
			ResponseTimeoutReceiveProcessor receiveProcessor = 
				new ResponseTimeoutReceiveProcessor(responseTimeout, terminators, m_commPort);
			receiveProcessor.Receiving += new ReceivingEventHandler(delegate(object sender, ReceivingEventArgs e)
			{
				OnReceiving(e);
			});
			return WriteCommandToDevice(command, characterDelay, true, receiveProcessor);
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
		/// This function opens the communications link with the
		/// serial port specified.
		/// <seealso cref="IndicatorCommunications232(string,int,System.IO.Ports.Parity,int,System.IO.Ports.StopBits,System.IO.StreamWriter)"/>
		/// </summary>
		public void Open()
		{
			if (!IsOpen)
			{
				// Create serial port object with stored configuration properties
                m_commPort = new SerialPort(m_portName, m_baudRate,
					m_parity, m_dataBits, m_stopBits);
				// Reads on the port give up after 5 s with a TimeoutException rather than blocking
				// indefinitely.
				m_commPort.ReadTimeout = 5000;
				m_commPort.Handshake = m_handshake;
				m_commPort.Open();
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
			
			
			ResponseTimeoutReceiveProcessor receiveProcessor = 
				new ResponseTimeoutReceiveProcessor(responseTimeout, terminators, m_commPort);
			receiveProcessor.Receiving += new ReceivingEventHandler(delegate(object sender, ReceivingEventArgs e)
			{
				OnReceiving(e);
			});
			// The same processor is reused for every attempt. The loop runs once plus
			// maxRetryCount more times, so the default of 5 allows six sends. With a 10 s timeout
			// each, the call can block for about a minute.
			do
			{
				retData = WriteCommandToDevice(command, characterDelay, true, receiveProcessor);
				// The success marker is checked before the error markers, so a reply containing
				// both counts as success. An error reply ends the call at once without retrying.
				// Anything else, including an empty reply, uses up an attempt.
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
		#endregion

		#region Properties
		/// <summary>
		/// A integer representing the current baud rate the port is set to.
		/// </summary>
		public int BaudRate
		{
			// Changes to the port settings take effect only at the next Open; an open port keeps
			// the values it was created with.
			get { return m_baudRate; }
			set { m_baudRate = value; }
		}

		/// <summary>
		/// An int representing the current number of data bits the port is set to.
		/// </summary>
		public int DataBits
		{
			get { return m_dataBits; }
			set { m_dataBits = value; }
		}

		public Handshake Handshake
		{
			get { return m_handshake; }
			set { m_handshake = value; }
		}

		/// <summary>
		/// Whether the indicator is in setup mode.  Returns false if the
		/// port is closed.
		/// </summary>
		public override bool IsInSetupMode
		{
			get
			{
				if (IsOpen)
				{
					// Each read of this property sends SYSMODE and can block up to 10 s waiting
					// for the reply.
					if (GetTerminatedData(PrepareOutgoingCommand("SYSMODE")).Contains("SETUP"))
						return true;
					else
						return false;
				}
				return false;
			}
		}

		/// <summary>
		/// A bool indicating whether the communication to the device is
		/// open.
		/// </summary>
		/// <returns>
		/// True if the port is open, false otherwise.
		/// </returns>
		public override bool IsOpen
		{
			get
			{
                return m_commPort != null && m_commPort.IsOpen;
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
					// Input already buffered is dropped, then any byte arriving during the next
					// 100 ms means the indicator is sending without being asked.
					m_commPort.DiscardInBuffer();
					Delay(100);
					if (m_commPort.BytesToRead > 0)
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// An enum representing the parity value.
		/// </summary>
		public Parity Parity
		{
			get { return m_parity; }
			set { m_parity = value; }
		}

		/// <summary>
		/// A string representation of the port this object should
		/// connect to/is connected to.
		/// </summary>
		public string PortName
		{
			get { return m_portName; }
			set { m_portName = value; }
		}

		/// <summary>
		/// An enum representing the stop bit value.
		/// </summary>
		public StopBits StopBits
		{
			get { return m_stopBits; }
			set { m_stopBits = value; }
		}
		#endregion
	}
}
