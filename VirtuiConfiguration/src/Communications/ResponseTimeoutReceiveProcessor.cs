using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;

namespace EVTADOR.VIRTUi.Communications
{
    public class ResponseTimeoutReceiveProcessor : ReceiveProcessor
    {
        private ReceiveProcessStatus m_receiveProcessStatus;

        private TimeSpan m_responseTimeout;

        private SerialPort m_serialPort;

        private bool m_stripLinefeeds;

        private List<string> m_terminators;

        public ResponseTimeoutReceiveProcessor(TimeSpan responseTimeout, List<string> terminators, SerialPort serialPort)
        {
            m_responseTimeout = responseTimeout;
            m_terminators = terminators;
            // Linefeeds are stripped by default because commands are terminated by CR alone.
            m_stripLinefeeds = true;
            m_serialPort = serialPort;
        }

        public override void Receive(StringBuilder inputBuffer, string outgoingCommand)
        {
            // The status is reset on every call, so it only describes the most recent receive.
            m_receiveProcessStatus = ReceiveProcessStatus.Unknown;
            var start = NativeMethods.timeGetTime();

            do
            {
                // Reads without blocking; the loop supplies the waiting and the timeout.
                string data = m_serialPort.ReadExisting();
                // Strip all line feeds since we use CR to terminate a command.
                if (m_stripLinefeeds) data = data.Replace("\n", "");
                inputBuffer.Append(data);
                if (inputBuffer.Length > 0)
                {
                    // When we have received a some data, before considering the receive process over, 
                    // let subscribers examine what has been received thus far and possibly, cancel the 
                    // receive process.  This way even though a terminator has not been received, and the server
                    // response timeout has not elapsed, we can definitely exit this method.
            
                    ReceivingEventArgs args = new ReceivingEventArgs(inputBuffer.Length, false);
                    OnReceiving(args);
                    if (args.Cancel)
                    {
                        m_receiveProcessStatus = ReceiveProcessStatus.Cancelled;
                        return;
                    }

                    string checkedData = inputBuffer.ToString();
                    // Does the response contain the request? If so then strip it.
                    if (checkedData.Contains(outgoingCommand))
                    {
                        // Assumes the echoed command sits at the start of the buffer, so a
                        // terminator that belongs to the echo itself does not end the receive too
                        // early.
                        string ans = checkedData.Substring(outgoingCommand.Length);
                        foreach(var terminatorX in m_terminators)
                        {
                            // Any one terminator in the list is enough; an empty list means
                            // reading only ends by cancel or timeout.
                            if (ans.Contains(terminatorX)) 
                            {
                                m_receiveProcessStatus = ReceiveProcessStatus.Success;
                                return;
                            }
                        }
                    }
                    else
                    {
                        foreach(var terminatorX in m_terminators)
                        {
                            if (checkedData.Contains(terminatorX))
                            {
                                m_receiveProcessStatus = ReceiveProcessStatus.Success;
                                return;
                            }
                        }
                    }
                }
                Delay(1); // let data continue to flow in.
            }
            while(unchecked(NativeMethods.timeGetTime() - start) <= m_responseTimeout.TotalMilliseconds);

            m_receiveProcessStatus = ReceiveProcessStatus.TimeoutElapsed;
        }

        public override ReceiveProcessStatus ReceiveProcessStatus
        {
            get { return m_receiveProcessStatus; }
        }

        /// <summary>
        /// Whether linefeeds should be stripped from the incoming data.
        /// </summary>
        public bool StripLinefeeds
        {
            get { return m_stripLinefeeds;  }
            set { m_stripLinefeeds = value; }
        }
    }
}
