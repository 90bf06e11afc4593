using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Timers;

using CommStudio.Connections;

using EVTADOR.Threading;

namespace EVTADOR.Serial
{
	#region "packet event delegates and event argument classes"

	public delegate void PacketErrorEventHandler(
		object sender,
		PacketErrorDataEventArgs e);

	public delegate void ReceivedPacketEventHandler(
		object sender,
		PacketDataEventArgs e);

	#endregion

	/// <summary>
	/// This abstract class encapsulates funcitonality related to
	/// serial communication.
	/// </summary>
	public abstract class SaxCommBase: ThreadWrapperBase,
		IDisposable
	{
		#region "private class data and constants"

		private const Int32 RX_BUFFER_SIZE = 10000;

		private Int32 m_baud = 9600;
		private SerialConnection m_comm;
		private Object m_commLock = new Object();
		private bool m_disposed;
		private Int32 m_dataBits = 8;
		private Byte[] m_endTokens = { 0x0d };
		private Parity m_parity;
		private String m_port = "COM1:";
		private List<Byte> m_receiveBuffer;
		private Queue m_receiveQueue;
		/// <summary>
		/// Written by the closing or disposing thread and read by the receive loop, hence volatile.
		/// </summary>
		private volatile Boolean m_readingData = true;
		private Object m_settingsLock = new Object();
		private StopBits m_stopBits;
		private Boolean m_suppressLF = false;
		private System.Timers.Timer m_syncReceiveTimer;
		private Boolean m_syncronized = false;

		#endregion

		#region "protected methods"

		protected SaxCommBase(
			Boolean suppressLineFeeds,
			System.ComponentModel.ISynchronizeInvoke synchronizingObject)
		{
			m_receiveBuffer = new List<Byte>(RX_BUFFER_SIZE);
			m_comm = new SerialConnection();

			m_suppressLF = suppressLineFeeds;

			// Without a synchronizing object, packet events are raised directly on the receive
			// thread.
			if (synchronizingObject == null)
			{
				m_syncronized = false;
			}
			else
			{
				m_syncronized = true;
			}

			m_syncReceiveTimer = new System.Timers.Timer();
			m_syncReceiveTimer.Elapsed += new ElapsedEventHandler(m_syncReceiveTimer_Elapsed);
			// One-shot timer with a 1 ms interval, re-enabled for each queued packet.
			m_syncReceiveTimer.AutoReset = false;
			m_syncReceiveTimer.Interval = 1;
			m_syncReceiveTimer.SynchronizingObject = synchronizingObject;

			m_receiveQueue = new Queue();
		}

		protected virtual void CloseBase()
		{
			if (m_disposed)
			{
				throw new ObjectDisposedException(this.GetType().Name);
			}

			if ((m_comm != null) &&
				(m_comm.IsOpen == true))
			{
				// Order matters: Closing is raised while the port is still open, then the loop
				// flag is cleared and the receive thread gets up to 250 ms to finish its current
				// poll (which sleeps 50 ms) before the port is closed. A port that is already
				// closed raises no Closing event.
				OnClosing(EventArgs.Empty);
				m_readingData = false;
				this.Thread.Join(250);
				this.Reset();
				m_comm.Close();
			}
		}

		protected virtual void Dispose(Boolean disposing)
		{
			if (m_disposed == true)
			{
				return;
			}
			if (disposing == true)
			{
				if (m_syncReceiveTimer != null)
				{
					// The timer is stopped first so no queued delivery runs while the connection
					// is torn down.
					m_syncReceiveTimer.Stop();
					m_syncReceiveTimer.Dispose();
				}
				m_readingData = false;
				this.Close();
				m_comm.Dispose();

				if ((this.Thread != null) &&
					(this.Thread.IsAlive == true))
				{
					// Waits with no timeout for the receive loop to see the cleared flag and exit.
					this.Thread.Join();
				}

				GC.SuppressFinalize(this);
				// Only set on the disposing path; the finalizer path just drops the connection
				// reference.
				m_disposed = true;
			}
			m_comm = null;
		}

		private void m_syncReceiveTimer_Elapsed(object sender ,
			ElapsedEventArgs  e)
		{
			Object outgoing = null;

			using (TimedLock.Lock(this.m_receiveQueue.SyncRoot))
			{
				while (this.m_receiveQueue.Count > 0)
				{
					outgoing = this.m_receiveQueue.Dequeue();
					ReceivedPacketEventHandler handler = ReceivedPacket;
					if (handler != null)
					{
						handler(this, (PacketDataEventArgs)outgoing);
					}
				}
			}
		}

		/// <summary>
		/// Called by the base class after any sending of data to the
		/// serial port.
		/// </summary>
		protected virtual void OnAfterSend()
		{
		}

		/// <summary>
		/// Called by the base class prior to any sending of data to the
		/// serial port.
		/// </summary>
		/// <param name="outgoingData">Data that is to be sent to the
		///  serial port.</param>
		protected virtual void OnBeforeSend(Byte[] outgoingData)
		{
		}

		protected virtual void OnClosing(EventArgs e)
		{
			if (Closing != null)
			{
				Closing(this, e);
			}
		}

		/// <summary>
		/// Called by the base class after any reading of data to the
		/// serial port.  Gives a chance to preprocess any incoming data.
		/// </summary>
		/// <param name="rawReceived">inbound data received from the serial
		/// port.</param>
		protected virtual void OnDataReceived(ref Byte[] rawReceived)
		{
		}

		protected void OnPacketError(PacketErrorDataEventArgs e)
		{
			if (PacketError != null)
			{
				PacketError(this, e);
			}
		}

		protected void OnReceivedPacket(PacketDataEventArgs e)
		{
			if (ReceivedPacket != null)
			{
				// Synchronized mode queues the packet and lets the timer deliver it on the
				// synchronizing object's thread; otherwise ReceivedPacket runs on the receive
				// thread. With no subscriber the packet is dropped, not queued.
				if (m_syncronized == true)
				{
					using (TimedLock.Lock(m_receiveQueue.SyncRoot))
					{
						m_receiveQueue.Enqueue(e);
					}

					m_syncReceiveTimer.Enabled = true;
				}
				else
				{
					ReceivedPacket(this, e);
				}
			}
		}

		protected override void OnStart()
		{
			// Background thread, so the receive loop does not keep the process alive.
			this.Thread.IsBackground = true;

			// Assign a friendly name to the receive thread for easier
			// debugging.
			System.Threading.Thread.CurrentThread.Name = this.GetType().Name +
				" Receive Thread";

			while (m_readingData == true)
			{
				ReadData();
			}
		}

		protected virtual Boolean OpenBase()
		{
			if (m_disposed)
			{
				throw new ObjectDisposedException(this.GetType().Name);
			}

			// The default "COM1:" still matches. Names not starting with COM are not opened and
			// the receive thread is not started.
			if (m_port.StartsWith("COM",
				StringComparison.InvariantCultureIgnoreCase) == true)
			{
				Boolean connected = false;

				if (m_comm.IsOpen == false)
				{
					m_comm.Open();
				}

				if (m_comm.IsOpen == true)
				{
					connected = true;
				}

				// The receive thread is started only once; reopening after Close reuses the
				// running state check.
				if (this.Thread.IsAlive == false)
				{
					m_readingData = true;
					this.Start();
				}

				return connected;
			}
			else
			{
				return false;
			}
		}

		protected virtual void ScanForPacket()
		{
			using (TimedLock.Lock(((ICollection)m_receiveBuffer).SyncRoot))
			{
				Int32 deletedBytes = 0;
				Int32 start = 0;

				for (Int32 i = 0; i < m_receiveBuffer.Count; i++)
				{
					Byte currentByte = m_receiveBuffer[i];
					foreach (Byte Token in m_endTokens)
					{
						if (currentByte == Token)
						{
							Byte[] packet =
								m_receiveBuffer.GetRange(start, i - start + 1).ToArray();
							deletedBytes += packet.Length;

							// A packet that is only the end marker (length 1) is never handed on,
							// but its byte is still counted for removal. With 0x0d as marker,
							// "\r\rAB\rC" drops two lone markers, handles "AB\r", removes 5 bytes
							// and leaves "C" for the next scan.
							if (packet.Length > 1)
							{
								HandlePacket(packet);
							}
							start = i + 1;
							break;
						}
					}
				}

				if (deletedBytes > 0)
				{
					m_receiveBuffer.RemoveRange(0, deletedBytes);
				}

				// Leftover bytes without an end marker are kept for the next read, but past 1000
				// the whole buffer is thrown away, partial packet included. An empty end-token set
				// therefore never yields a packet and only ever clears here.
				if (m_receiveBuffer.Count > 1000)
				{
					m_receiveBuffer.Clear();
				}
			}
		}

		protected abstract void HandlePacket(Byte[] packet);

		protected virtual void SendBase(Byte[] outgoing)
		{
			if (m_disposed == true)
			{
				throw new ObjectDisposedException(this.GetType().Name);
			}

			if (!m_disposed && (m_comm != null))
			{
				OnBeforeSend(outgoing);

				// OnBeforeSend and OnAfterSend run even when the port is closed and nothing is
				// written.
				using (TimedLock.Lock(m_commLock))
				{
					if (m_comm.IsOpen == true)
					{
						m_comm.Write(
							outgoing,
							0,
							outgoing.Length);
						m_comm.Flush();
					}
				}

				OnAfterSend();
			}
		}

		/// <summary>
		/// Any byte in the set ends a packet.
		/// </summary>
		protected void SetEndTokens(params Byte[] tokens)
		{
			m_endTokens = tokens;
		}

		protected virtual void SetupPortBase()
		{
			if (m_disposed == true)
			{
				throw new ObjectDisposedException(this.GetType().Name);
			}

			// The port is closed before applying options, so Open on an open port reopens it with
			// the current settings.
			if (m_comm.IsOpen == true)
			{
				m_comm.Close();
			}

			// Values with no case below fall back to None, as stop bits fall back to One.
			CommStudio.Connections.Parity parity = CommStudio.Connections.Parity.None;

			switch (m_parity)
			{
				case Parity.None:
					parity = CommStudio.Connections.Parity.None;
					break;

				case Parity.Even:
					parity = CommStudio.Connections.Parity.Even;
					break;

				case Parity.Odd:
					parity = CommStudio.Connections.Parity.Odd;
					break;

				case Parity.Mark:
					parity = CommStudio.Connections.Parity.Mark;
					break;

				case Parity.Space:
					parity = CommStudio.Connections.Parity.Space;
					break;
			}

			CommStopBits stopBits = CommStopBits.One;

			switch (m_stopBits)
			{
				case StopBits.One:
					stopBits = CommStopBits.One;
					break;

				case StopBits.OnePointFive:
					stopBits = CommStopBits.OnePointFive;
					break;

				case StopBits.Two:
					stopBits = CommStopBits.Two;
					break;
			}

			SerialOptions settings = new SerialOptions(
				m_port, m_baud, parity, m_dataBits, stopBits, false, false, false, false, false, false);
			m_comm.SetOptions(settings);
		}

		~SaxCommBase()
		{
			Dispose(false);
		}

		#endregion

		#region "private methods"

		private void AsyncSend(Object outgoing)
		{
			try
			{
				Byte[] data = (Byte[])outgoing;
				SendBase(data);
			}
			catch
			{
				// Background send errors are not rethrown, as no caller waits
				// on this pool thread to receive them.
				return;
			}
		}

		private void HandleIncoming(Byte[] incoming)
		{
			if (m_suppressLF == false)
			{
				using (TimedLock.Lock(((ICollection)m_receiveBuffer).SyncRoot))
				{
					m_receiveBuffer.AddRange(incoming);
				}
			}
			else	// suppressing LF characters
			{
				using (TimedLock.Lock(((ICollection)m_receiveBuffer).SyncRoot))
				{
					for (Int32 i = 0; i < incoming.Length; i++)
					{
						// Every 0x0a byte is dropped before scanning, so "AB\r\n" is buffered as
						// "AB\r".
						if (incoming[i] != 0x0a)
						{
							m_receiveBuffer.Add(incoming[i]);
						}
					}
				}
			}

			// Scanning takes the buffer lock again on its own, after the append above has released
			// it.
			ScanForPacket();
		}

		private void ReadData()
		{
			Byte[] incoming = null;

			try
			{
				if ((m_comm != null) && (m_comm.IsOpen == true))
				{
					// Reading under the comm lock keeps a concurrent send from interleaving with
					// the read on the same connection.
					using (TimedLock.Lock(this.m_commLock))
					{
						if (m_comm.Available > 0)
						{
							incoming = new Byte[m_comm.Available];
							m_comm.Read(incoming, 0, incoming.Length);
						}
					}
				}

				if (incoming != null)
				{
					// A derived class may replace the array through the ref parameter before it is
					// buffered.
					OnDataReceived(ref incoming);
					HandleIncoming(incoming);
				}
			}
			catch (ThreadAbortException)
			{
				// it's ok to swallow the thread abort as we are
				// going away
				return;
			}
			catch (Exception)
			{
				// Unexpected read errors are swallowed so that the
				// receive loop keeps running.
				return;
			}

			// get off the I/O briefly
			Thread.Sleep(50);
		}

		#endregion

		#region "public methods"

		/// <summary>
		/// Closes the serial port.
		/// </summary>
		public void Close()
		{
			CloseBase();
		}

		/// <summary>
		/// Dispose of all resources used by the comm instance.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Setup the serial port and open it.
		/// </summary>
		/// <returns>True if the serial port was successfully opened.</returns>
		public Boolean Open()
		{
			SetupPortBase();

			return OpenBase();
		}

		/// <summary>
		/// Send an ASCII encoded string to the serial port.
		/// </summary>
		/// <param name="outgoing">String to send to the serial port.</param>
		/// <param name="sync">Synchronous or asynchronous write</param>
		public void Send(String outgoing, Boolean sync)
		{
			// Convert the string into an array of bytes so that we can write it
			// to the serial port.
			Byte[] tmpByte = Encoding.ASCII.GetBytes(outgoing);
			Send(tmpByte, sync);
		}

		/// <summary>
		/// Send an ASCII encoded string to the serial port syncronsly.
		/// </summary>
		/// <param name="outgoing">String to send to the serial port.</param>
		public void Send(String outgoing)
		{
			// Convert the string into an array of bytes so that we can write it
			// to the serial port.
			Byte[] tmpByte = Encoding.ASCII.GetBytes(outgoing);
			Send(tmpByte, true);
		}

		/// <summary>
		/// Send an array of bytes to the serial port.
		/// </summary>
		/// <param name="outgoing">Array of bytes to send to the serial
		/// port.</param>
		/// <param name="sync">Synchronous or asynchronous write</param>
		public void Send(Byte[] outgoing, Boolean sync)
		{
			if (sync == true)
			{
				SendBase(outgoing);
			}
			else
			{
				// Background sends run on pool threads, so several of them may go out in any
				// order; the comm lock only keeps each write whole.
				ThreadPool.QueueUserWorkItem(new WaitCallback(AsyncSend),
					outgoing);
			}
		}

		/// <summary>
		/// Send an array of bytes to the serial port syncronously.
		/// </summary>
		/// <param name="outgoing">Array of bytes to send to the serial
		/// port.</param>
		public void Send(Byte[] outgoing)
		{
			Send(outgoing, true);
		}

		#endregion

		#region "Closing event"

		public event EventHandler Closing;

		#endregion

		#region "packet event"

		public event PacketErrorEventHandler PacketError;

		public event ReceivedPacketEventHandler ReceivedPacket;

		#endregion

		#region "protected properties"

		/// <summary>
		/// Gets BaudRate.
		/// </summary>
		protected Int32 BaudRate
		{
			get
			{
				if (m_disposed == true)
				{
					throw new ObjectDisposedException(this.GetType().Name);
				}

				// Settings are only read by SetupPortBase, so changes take effect on the next
				// Open.
				using (TimedLock.Lock(m_settingsLock))
				{
					return m_baud;
				}
			}
			set
			{
				if (m_disposed == true)
				{
					throw new ObjectDisposedException(this.GetType().Name);
				}

				using (TimedLock.Lock(m_settingsLock))
				{
					m_baud = value;
				}
			}
		}

		/// <summary>
		/// Internal object for doing synchronization and locking the comm
		/// object.
		/// </summary>
		protected Object CommLock
		{
			get { return m_commLock; }
		}

		/// <summary>
		/// Gets a reference to the serial connection object so that derived
		/// instances can do things like set the RTS line.
		/// </summary>
		protected SerialConnection Connection
		{
			get { return m_comm; }
		}

		/// <summary>
		/// Gets DataBits.
		/// </summary>
		protected Int32 DataBits
		{
			get
			{
				if (m_disposed == true)
				{
					throw new ObjectDisposedException(this.GetType().Name);
				}

				using (TimedLock.Lock(m_settingsLock))
				{
					return m_dataBits;
				}
			}
			set
			{
				if (m_disposed == true)
				{
					throw new ObjectDisposedException(this.GetType().Name);
				}

				using (TimedLock.Lock(m_settingsLock))
				{
					m_dataBits = value;
				}
			}
		}

		/// <summary>
		/// Gets the flag representing whether the port is active.
		/// </summary>
		public Boolean IsOpen
		{
			get
			{
				try
				{
					using (TimedLock.Lock(this.m_commLock))
					{
						return m_comm.IsOpen;
					}
				}
				catch (System.Exception)
				{
					// We dispose of the comm instance when we are done with
					// it, but some threads may still have pointers to it,
					// this covers that possibility.
					return false;
				}
			}
		}

		/// <summary>
		/// Gets whether or not this class was instantiated as synchronized
		/// </summary>
		public Boolean IsSynchronized
		{
			get { return m_syncronized; }
		}

		/// <summary>
		/// Gets Parity.
		/// </summary>
		protected Parity Parity
		{
			get
			{
				if (m_disposed == true)
				{
					throw new ObjectDisposedException(this.GetType().Name);
				}

				using (TimedLock.Lock(m_settingsLock))
				{
					return m_parity;
				}
			}
			set
			{
				if (m_disposed == true)
				{
					throw new ObjectDisposedException(this.GetType().Name);
				}

				using (TimedLock.Lock(m_settingsLock))
				{
					m_parity = value;
				}
			}
		}

		/// <summary>
		/// Gets Port.
		/// </summary>
		protected String Port
		{
			get
			{
				if (m_disposed == true)
				{
					throw new ObjectDisposedException(this.GetType().Name);
				}

				using (TimedLock.Lock(m_settingsLock))
				{
					return m_port;
				}
			}
			set
			{
				if (m_disposed == true)
				{
					throw new ObjectDisposedException(this.GetType().Name);
				}

				using (TimedLock.Lock(m_settingsLock))
				{
					// Colons are stripped, so "COM1:" is stored as "COM1".
					value = value.Replace(":", "");
					m_port = value;
				}
			}
		}

		/// <summary>
		/// Gets StopBits.
		/// </summary>
		protected StopBits StopBits
		{
			get
			{
				if (m_disposed == true)
				{
					throw new ObjectDisposedException(this.GetType().Name);
				}

				using (TimedLock.Lock(m_settingsLock))
				{
					return m_stopBits;
				}
			}
			set
			{
				if (m_disposed == true)
				{
					throw new ObjectDisposedException(this.GetType().Name);
				}

				using (TimedLock.Lock(m_settingsLock))
				{
					m_stopBits = value;
				}
			}
		}


		#endregion
	}
}
