/*
 * Adds single-byte addressing on top of the serial link. Outgoing commands are framed as STX, the
 * address character, the text and CR. Replies are kept only when they carry this unit's address
 * and an ETX CR trailer. WriteCommandToDevice ties framing, logging, sending and a
 * ReceiveProcessor-driven read together.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Text;

namespace EVTADOR.VIRTUi.Communications
{
    public class IndicatorCommunications485 : IndicatorCommunications232, IIndicatorCommunications
    {
        /// <summary>
        /// Address 0 is rejected, and as a byte it can't exceed 255; it is stored as the character
        /// with that code.
        /// </summary>
        public IndicatorCommunications485(byte address)
        {
            if (address < 1)
                throw new ArgumentOutOfRangeException("Address must be between 1 and 255");

            m_address = Convert.ToChar(address);
        }

        public IndicatorCommunications485(byte address, string portName, int baudRate, 
                                          Parity parity, int dataBits, StopBits stopBits, StreamWriter commLogStream)
            : base(portName, baudRate, parity, dataBits, stopBits, commLogStream)
        {
            if (address < 1)
                throw new ArgumentOutOfRangeException("Address must be between 1 and 255");

            m_address = Convert.ToChar(address);
        }

        /// <summary>
        /// Returns an empty string when the packet is shorter than five characters, or has no STX,
        /// no ETX CR after the STX, or a different address. Otherwise it keeps the text after STX
        /// and the address, drops the last two characters and appends CR. With address 65,
        /// "\x02AOK\x03\r" gives "OK\r".
        /// </summary>
        protected string Unwrap(string incomingData)
        {
            int stx = -1;
            string unwrappedData = "";

            // Minimum size for a valid packet is 5 
            if (incomingData.Length >= 5)
            {
                // Start of packet is indicated by STX ('\x02');
                stx = incomingData.IndexOf('\x2');

                if ((stx > -1) &&
                    (incomingData.IndexOf("\x3\r", stx) > -1) &&
                    (char.Parse(incomingData.Substring(stx + 1, 1)) == m_address
                        )
                    )
                {
                    unwrappedData = incomingData.Substring(stx + 2, incomingData.Length - stx - 4) + "\r";
                }

            }
            
            return unwrappedData;

        }

        protected string Wrap(string outgoingData)
        {
            StringBuilder answer = new StringBuilder(); 
            answer.Append('\x02'); 
            answer.Append(m_address.ToString());
            answer.Append(outgoingData);
            // A command that already ends in CR is not given a second one.
            if (!outgoingData.EndsWith("\r")) 
                answer.Append("\r");
            return answer.ToString();
        }

        protected override string WriteCommandToDevice(string command, int characterDelay, bool removeEcho, ReceiveProcessor receiveProcessor)
        {
            var incomingData = new StringBuilder(255);

            // Stale bytes are dropped first so the read that follows sees only the reply to this
            // command.
            m_commPort.DiscardInBuffer();
            var preparedCommand = Wrap(command);
            
            WriteCommLog(preparedCommand, true);

            SendData(preparedCommand, characterDelay);
            // Data is written, now receive and process any response.
            var strIncomingData = "";
            var bEcho = false;
            do
            {
                // The processor appends into the same buffer on every pass, so a repeat pass sees
                // the earlier text plus any new data.
                receiveProcessor.Receive(incomingData, preparedCommand);

                var ans = incomingData.ToString();
                WriteCommLog(ans, false);
                if (removeEcho)
                {
                    var dataWithoutEcho = StripEcho(command, ans);
                    // An empty result after a non-empty read means only the echo arrived, so the
                    // loop reads again for the real reply.
                    if (dataWithoutEcho.Length == 0 && ans.Length > 0) bEcho = true;

                    strIncomingData = dataWithoutEcho;
                }
                else
                {
                    strIncomingData = ans;
                    break;
                }

            } while ((strIncomingData.Length == 0) & (bEcho));

            return Unwrap(strIncomingData);
        }
    
        char m_address;

        public byte Address
        {
            get
            {
                return Convert.ToByte(m_address);
            }
            set
            {
                if (value < 1)
                    throw new ArgumentOutOfRangeException("Address must be between 1 and 255");

                m_address = Convert.ToChar(value);
            }
        }
    }
}
