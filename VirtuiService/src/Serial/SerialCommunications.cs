using EVTADOR.Serial;

namespace EVTADOR.VIRTUi.Serial
{
    /// <summary>
    /// A serial link set up from the port fields of ICommunicationsSettings. Line feeds are
    /// dropped and each packet cut at an end token is raised as received.
    /// </summary>
    public abstract class SerialCommunications : SaxCommBase
    {
        protected SerialCommunications()
            : base(true, null)
        {
        }

        /// <summary>
        /// Takes the port settings as stored: parity 0 none, 1 odd, 2 even; stop bits 1 or 2.
        /// Other values fall back to no parity and one stop bit, as in the 006 CommunicationsFactory.
        /// </summary>
        protected void SetPortSettings(string port, int baudRate, int parity, int stopBits, int dataBits)
        {
            Port = port;
            BaudRate = baudRate;
            DataBits = dataBits;

            switch (parity)
            {
                case 1:
                    Parity = CommStudio.Connections.Parity.Odd;
                    break;
                case 2:
                    Parity = CommStudio.Connections.Parity.Even;
                    break;
                default:
                    Parity = CommStudio.Connections.Parity.None;
                    break;
            }

            StopBits = (stopBits == 2) ? CommStudio.Connections.StopBits.Two : CommStudio.Connections.StopBits.One;
        }

        protected override void HandlePacket(byte[] packet)
        {
            OnReceivedPacket(new PacketDataEventArgs(packet));
        }
    }
}
