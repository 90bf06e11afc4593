using System;
using System.Net.Sockets;
using System.Text;

namespace EVTADOR.VIRTUi.Communications
{
	/// <summary>
	/// This receiveprocessor used TCP communications and waits for a period of time to automatically
	/// connect the transmitted commands with an applicable responsefollowed by a wait delay timer.
	/// Unless the communications channels are known beforehand most communications channels need to use
	/// a delay time to accurately receive all incoming data assuming the incoming communications are not
	/// predetermined to end with an end of message character(s).
	/// </summary>
	public class WaitDelayTCPReceiveProcessor : ReceiveProcessor
    {        
        private Encoding m_encoding;        
		private NetworkStream m_networkStream;
		private ReceiveProcessStatus m_receiveProcessStatus;
		private bool m_stripLinefeeds;
		private TimeSpan m_waitDelay;
  
        /// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="waitDelay"><see cref="TimeSpan"/> that encapsulates the delay time after the command has been sent..</param>
		/// <param name="networkStream"><see cref="NetworkStream"/> object that is being used for communications.</param>
		/// <param name="encoding"><see cref="Encoding"/> used to decode received data.</param>
		public WaitDelayTCPReceiveProcessor(TimeSpan waitDelay, NetworkStream networkStream, Encoding encoding)
		{
			// A zero or negative delay would make the DataAvailable check run right after a read,
			// before later packets of the same reply have arrived.
			if (waitDelay <= TimeSpan.Zero)
			{
				throw new ArgumentException("waitDelay must be greater than zero.");
			}

			if (networkStream == null)
			{
				throw new ArgumentNullException("networkStream can not be null.");
			}

			m_waitDelay = waitDelay;
            m_networkStream = networkStream;
            m_encoding = encoding;
            m_stripLinefeeds = true;                        
        }
        /// <summary>
		/// Executes the receive process.
		/// </summary>
		/// <param name="inputBuffer"><see cref="StringBuilder"/> to append received data.</param>
		/// <param name="outgoingCommand">Current command that was sent out.  This parameter is not currently used</param>
		/// <returns>None</returns>
		public override void Receive(StringBuilder inputBuffer, string outgoingCommand)
        {
            // Up to 32000 bytes are taken per read; a longer reply is picked up across later
            // passes.
            byte[] byteReceived = new byte[32000];            
            m_receiveProcessStatus = ReceiveProcessStatus.Unknown;
            do
            {                
                // read server
                int received = m_networkStream.Read(byteReceived, 0, byteReceived.Length);
                // Each read is decoded on its own, so a multi-byte character split across two
                // reads can be decoded incorrectly.
                string s = m_encoding.GetString(byteReceived, 0, received);
                if (m_stripLinefeeds)
                {
                    s = s.Replace("\n", "");
                }
                inputBuffer.Append(s);

                ReceivingEventArgs args = new ReceivingEventArgs(inputBuffer.Length, false);
                OnReceiving(args);

                if (args.Cancel)
                {
                    // event handler told us to cancel
                    m_receiveProcessStatus = ReceiveProcessStatus.Cancelled;
                    return;
                }
                Array.Clear(byteReceived, 0, byteReceived.Length);
                // The pause lets the rest of the reply reach the socket before DataAvailable is
                // tested; the receive ends after the first delay with nothing pending.
                Delay((int)m_waitDelay.TotalMilliseconds);
            } while (m_networkStream.DataAvailable);
            // Set only once no more data is pending; no terminator is checked, and outgoingCommand
            // is never used.
            m_receiveProcessStatus = ReceiveProcessStatus.Success;
		}

		/// <summary>
		/// Gets the receive process status.
		/// </summary>
		public override ReceiveProcessStatus ReceiveProcessStatus
		{
			get { return m_receiveProcessStatus; }
		}

		/// <summary>
		/// Get/set strip linefeeds.  True by default.
		/// </summary>		
		public bool StripLinefeeds
		{
			get { return m_stripLinefeeds; }
			set { m_stripLinefeeds = value; }
		}
	}
}
