/*
 * Declares a packet link with a bool-returning Open, Close, and byte or string Send, each with an
 * optional sync flag, plus packet, error and closing events. Dispose is a plain member rather than
 * IDisposable, so a using statement won't accept this type.
 */
using EVTADOR.Serial;
using System;

namespace EVTADOR.VIRTUi.Serial
{
    public interface ICommunications
    {
        event EventHandler Closing;

        event PacketErrorEventHandler PacketError;

        event ReceivedPacketEventHandler ReceivedPacket;

        bool IsOpen { get; }

        bool Open();

        void Close();

        void Send(byte[] outgoing);

        void Send(byte[] outgoing, bool sync);

        void Send(string outgoing);

        void Send(string outgoing, bool sync);

        bool IsSynchronized { get; }

        void Dispose();
    }
}
