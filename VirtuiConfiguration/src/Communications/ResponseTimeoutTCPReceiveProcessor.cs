using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;

namespace EVTADOR.VIRTUi.Communications
{

	/// <summary>
	/// This receiveprocessor used TCP communications and class will look for the final response and attempt to 
	/// contruct the final full response.  Getting the full response is dependent upon the instrument and assumes
	/// that the instrument will response with tome character(s) particular sequence
	/// that denote the full response.  
	/// </summary>
	public class ResponseTimeoutTCPReceiveProcessor : ReceiveProcessor
	{        
		private Encoding m_encoding;        
		private NetworkStream m_networkStream;
		private ReceiveProcessStatus m_receiveProcessStatus;
		private TimeSpan m_responseTimeout;        
		private bool m_stripLinefeeds;
		private List<string> m_terminators;
  
        /// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="responseTimeout"><see cref="TimeSpan"/> that encapsulates the maximum time to wait for the full response.</param>
		/// <param name="terminators">Character sequences that denote the end of the response.</param>
		/// <param name="networkStream"><see cref="NetworkStream"/> object that is being used for communications.</param>
		/// <param name="encoding"><see cref="Encoding"/> used to decode received data.</param>
		public ResponseTimeoutTCPReceiveProcessor(TimeSpan responseTimeout, List<string> terminators, NetworkStream networkStream, Encoding encoding)
		{
			m_responseTimeout = responseTimeout;
			m_terminators = terminators;
            m_networkStream = networkStream;
            m_encoding = encoding;
            m_stripLinefeeds = true;
        }
        /// <summary>
		/// Executes the receive process.
		/// </summary>
		/// <param name="inputBuffer"><see cref="StringBuilder"/> to append received data.</param>
		/// <param name="outgoingCommand">Current command that was sent out.</param>
		/// <returns>None</returns>
		public override void Receive(StringBuilder inputBuffer, string outgoingCommand)
        {
            byte[] byteReceived = new byte[1024];
            m_receiveProcessStatus = ReceiveProcessStatus.Unknown;
            // Start of the timeout window in milliseconds; the loop runs until the time since
            // this start passes the response timeout, so a zero timeout still allows one
            // pass.
            int TimeForTimeOut = NativeMethods.timeGetTime();
            do
            {
                // check if data from EVTADOR is there to be read
                if (m_networkStream.DataAvailable)
                {
                    // read data from server
                    int x = m_networkStream.Read(byteReceived, 0, byteReceived.Length);
                    string s = m_encoding.GetString(byteReceived, 0, x);
                    if (m_stripLinefeeds)
                    {
                        // Linefeeds are removed before appending, so a terminator that contains
                        // "\n" can never be matched while stripping is on.
                        s = s.Replace("\n", "");
                    }
                    inputBuffer.Append(s);

                    // A read that decoded to nothing, or only to linefeeds, adds no text; this
                    // check skips the event and terminator search only while the buffer is still
                    // empty.
                    if (inputBuffer.Length > 0)
                    {
                        ReceivingEventArgs args = new ReceivingEventArgs(inputBuffer.Length, false);
                        OnReceiving(args);

                        if (args.Cancel)
                        {
                            // event handler told us to cancel
                            m_receiveProcessStatus = ReceiveProcessStatus.Cancelled;
                            return;
                        }                        
                        // The whole buffer is searched each pass, so a terminator split across two
                        // reads is still found once the second part arrives.
                        string response = inputBuffer.ToString();
                        if (response.Contains(outgoingCommand))
                        {
                            // remove the command from the .  Some instruments mirror back the command used to ask for data...
                            string data = response.Substring(outgoingCommand.Length);
                            // Any one terminator ends the receive; an empty terminator list means
                            // only cancel or timeout can end it.
                            foreach (string terminator in m_terminators)
                            {
                                if (data.Contains(terminator))
                                {
                                    m_receiveProcessStatus = ReceiveProcessStatus.Success;
                                    return;
                                }
                            }                            
                        }
                        else
                        {
                            foreach (string terminator in m_terminators)
                            {
                                if (response.Contains(terminator))
                                {
                                    m_receiveProcessStatus = ReceiveProcessStatus.Success;
                                    return;
                                }
                            }                                
                        }
                    }
                    Array.Clear(byteReceived, 0, byteReceived.Length);

                }
                // Briefly wait, prior to timing out, then recheck the bytes received
                // this is good for instances where communications receive event doesn't
                // fire.
                Delay(1);
            } while (unchecked(NativeMethods.timeGetTime() - TimeForTimeOut) <= m_responseTimeout.TotalMilliseconds);
            // Reached only when no terminator was seen in time; whatever arrived stays in
            // inputBuffer.
            m_receiveProcessStatus = ReceiveProcessStatus.TimeoutElapsed;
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
