/*
 * Shared base for indicator links. It holds the optional traffic log writer and the text encoding,
 * which defaults to ASCII. It also provides a millisecond wait that keeps the UI pumping, echo
 * stripping and terminator normalisation. SendData checks the state, raises Sending and then hands
 * the data to the subclass's SendDataImpl. Subclasses supply the open and setup state, the actual
 * write and the command/response exchange in WriteCommandToDevice.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;

namespace EVTADOR.VIRTUi.Communications
{
    /// <summary>
    /// Base class for indicator communications.
    /// </summary>
	public abstract class IndicatorCommunications
	{
	    /// <summary>
	    /// May be null, in which case WriteCommLog writes nothing.
	    /// </summary>
	    protected StreamWriter m_commLogStream;

        protected Encoding m_encoding;

        public Encoding Encoding
        {
            get { return m_encoding; }
            set { m_encoding = value; }
        }

        protected IndicatorCommunications(StreamWriter commLogStream)
        {
            m_commLogStream = commLogStream;

            m_encoding = Encoding.ASCII;
        }

        public abstract bool IsInSetupMode { get; }

        public abstract bool IsOpen { get; }

	    /// <summary>
	    /// Busy-waits on the winmm millisecond clock instead of sleeping, calling
	    /// Application.DoEvents on the first pass and every 25th after so a Windows Forms UI keeps
	    /// responding. The unchecked subtraction keeps the elapsed time right when the 32-bit tick
	    /// count wraps. Returns the actual elapsed milliseconds, which can exceed the request; zero
	    /// or a negative request returns 0 at once.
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

        public event ReceivingEventHandler Receiving;

        public event SendingEventHandler Sending;

	    protected void OnReceiving(ReceivingEventArgs e)
		{
            if (Receiving != null)
               Receiving(this, e);
		}

        protected void OnSending(SendingEventArgs e)
        {
            if (Sending != null)
               Sending(this, e);
        }

        protected static class NativeMethods
        {
            [DllImport("winmm.dll")]
            public static extern int timeGetTime();
        } 

        /// <summary>
        /// Removes the command only when it is a prefix: command "A" with data "A12" gives "12",
        /// and anything else comes back unchanged.
        /// </summary>
        protected string StripEcho(string command, string data)
		{
            if (data.StartsWith(command))
            {
                return data.Substring(command.Length, data.Length - command.Length);
            }
            else
            {
                return data;
            }
		}

        /// <summary>
        /// Control characters are spelled out as tags so each logged exchange stays on one readable
        /// line. " IN" is padded to line up with "OUT", and the writer is flushed after every
        /// entry.
        /// </summary>
        protected void WriteCommLog(string data, bool isOutput)
		{
            if (m_commLogStream != null)
			{
				string checkedData = data;

				checkedData = checkedData.Replace("\r", "<CR>");
				checkedData = checkedData.Replace("\n", "<LF>");
				checkedData = checkedData.Replace("\t", "<TAB>");
				checkedData = checkedData.Replace("\u0002", "<STX>");
				checkedData = checkedData.Replace("\u0003", "<ETX>");

                m_commLogStream.WriteLine(
                    String.Format("{0} [{1}] :{2}",
                    isOutput ? "OUT" : " IN", DateTime.Now.ToLongTimeString(), checkedData));
				m_commLogStream.Flush();

			}
		} 

		#region ReceiveProcessing
        // Check command for terminator(s) and add as needed inorder for the indicator to process the command.
        public string PrepareOutgoingCommand(string command)
		{
            // A trailing "\r\n" is cut to "\r", and a command not ending in "\r" gets one, so
            // "ABC" becomes "ABC\r".
            if (command.EndsWith("\r\n")) command = command.Substring(0,command.Length -1);
            if (!command.EndsWith("\r")) command += "\r";
            return command;
		} 
		#endregion

		#region SendData
        public virtual string SendData(string data, int characterDelay)
		{
		    if (!IsOpen)
		        throw new InvalidOperationException("Can not send data while the connection is closed.");

			if (data == null)
				throw new ArgumentNullException("data can not be null");

            // Subscribers see a trimmed copy, while the untrimmed data, terminators included, is
            // what gets sent.
            OnSending(new SendingEventArgs(data.Trim()));

			return SendDataImpl(data, characterDelay);
		}

        protected abstract string SendDataImpl(string data, int characterDelay);
        #endregion

        #region WriteCommandToDevice()
        // Write a command, then wait for a response or timeout
        protected abstract string WriteCommandToDevice(string command, int characterDelay, bool removeEcho, ReceiveProcessor receiveProcessor);

        #endregion
    }
}
