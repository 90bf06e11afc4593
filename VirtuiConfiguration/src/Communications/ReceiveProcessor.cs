/*
 * Base for strategies that fill a receive buffer after a command is sent and then report through
 * ReceiveProcessStatus how the read ended. Subclasses can raise Receiving, and subscribers may
 * stop a read early by setting Cancel on the event arguments. It carries its own copy of the
 * winmm-based wait that pumps Windows Forms events.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace EVTADOR.VIRTUi.Communications
{
    public abstract class ReceiveProcessor
    {
        public abstract void Receive(StringBuilder inputBuffer, string outgoingCommand);

        public abstract ReceiveProcessStatus ReceiveProcessStatus { get; }

        public event ReceivingEventHandler Receiving;

        protected ReceiveProcessor()
        {

        }

        /// <summary>
        /// Waits the same way as IndicatorCommunications.Delay: it busy-loops on timeGetTime, calls
        /// DoEvents every 25 passes and returns the elapsed milliseconds.
        /// </summary>
        protected int Delay(int milliseconds)
        {
            int thisTick = NativeMethods.timeGetTime();
            int runawayTime = thisTick;
            int counter = 0;
            while (unchecked(runawayTime - thisTick) < milliseconds)
            {
                if (counter % 25 == 0)
                {
                    System.Windows.Forms.Application.DoEvents();
                    counter = 0;
                }
                counter++;
                runawayTime = NativeMethods.timeGetTime();
            }

            return unchecked(runawayTime - thisTick);
        }

        protected void OnReceiving(ReceivingEventArgs e)
        {
            if (Receiving != null)
                Receiving(this, e);
        }

        protected static class NativeMethods
        {
            [DllImport("winmm.dll")]
            public static extern int timeGetTime();
        }
    }

    public class ReceivingEventArgs
    {

        public ReceivingEventArgs(int bytesReceived, bool cancel)
        {
            m_bytesReceived = bytesReceived;
            // Cancel starts from the caller's value, handlers may set it, and the code raising the
            // event reads it back afterwards.
            m_cancel = cancel;
        }

        int m_bytesReceived;

        public int BytesReceived
        {
            get { return m_bytesReceived; }
        }

        bool m_cancel;

        /// <summary>
        /// Cancel this operation.
        /// </summary>
        public bool Cancel
        {
            get { return m_cancel; }
            set { m_cancel = value; }
        }
} 
}
