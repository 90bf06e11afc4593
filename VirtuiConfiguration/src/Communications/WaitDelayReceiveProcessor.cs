using System;
using System.IO.Ports;
using System.Text;

namespace EVTADOR.VIRTUi.Communications
{
	/// <summary>
	/// This receiveprocessor used to allow time for the communications object to receive messages.
	/// Usually the <see cref="SerialCommunications"/> object runs on another thread and is subject to not
	/// having messages immediately available when this object is called.
	/// </summary>
	public class WaitDelayReceiveProcessor : ReceiveProcessor
	{
		/// <summary>
		/// Holds the outcome of the last Receive call; Unknown while a receive is in progress.
		/// </summary>
		private ReceiveProcessStatus m_receiveProcessStatus;
		private SerialPort m_serialPort;
		private bool m_stripLinefeeds;
		private TimeSpan m_waitDelay;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="waitDelay"><see cref="TimeSpan"/> that encapsulates the delay time after the command has been sent..</param>
		/// <param name="serialPort"><see cref="SerialPort"/> object that is being used for communications.</param>
		public WaitDelayReceiveProcessor(TimeSpan waitDelay, SerialPort serialPort)
		{
			// A zero or negative delay would make the loop recheck BytesToRead immediately and
			// finish before slow data arrives.
			if (waitDelay <= TimeSpan.Zero)
			{
				throw new ArgumentException("waitDelay must be greater than zero.");
			}

			if (serialPort == null)
			{
				throw new ArgumentNullException("serialPort can not be null.");
			}

			m_waitDelay = waitDelay;
			m_serialPort = serialPort;
			m_stripLinefeeds = true;
		}

		/// <summary>
		/// This method returns the normalization factor for various baud rates.  Slower baud rates
		/// get a larger factor so that the wait delay allows for characters that the serial port
		/// is still receiving.
		/// </summary>
		/// <returns>Wait delay normalization factor.</returns>
		protected float GetBaudTimeFactor()
		{
			// Baud rates not listed, including anything above 9600, keep a factor of 1.
			float waitDelayFactor = 1;
			if (m_serialPort.BaudRate == 300)
			{
				waitDelayFactor = 10;
			}
			else if (m_serialPort.BaudRate == 600)
			{
				waitDelayFactor = 7;
			}
			else if (m_serialPort.BaudRate == 1200)
			{
				waitDelayFactor = 3;
			}
			else if (m_serialPort.BaudRate == 2400)
			{
				waitDelayFactor = 2;
			}
			else if (m_serialPort.BaudRate == 4800 || m_serialPort.BaudRate == 9600)
			{
				waitDelayFactor = (float)1.5;
			}
			return waitDelayFactor;
		}

		/// <summary>
		/// Executes the receive process.
		/// </summary>
		/// <param name="inputBuffer"><see cref="StringBuilder"/> to append received data.</param>
		/// <param name="outgoingCommand">Current command that was sent out.</param>
		/// <returns>None</returns>
		public override void Receive(StringBuilder inputBuffer, string outgoingCommand)
		{
			m_receiveProcessStatus = ReceiveProcessStatus.Unknown;
			do
			{				
				// read the data
				string s = m_serialPort.ReadExisting();
				if (m_stripLinefeeds)
				{
					s = s.Replace("\n", "");
				}
				inputBuffer.Append(s);							
				// Raised on every pass, even when nothing new arrived, so listeners may see the
				// same length more than once.
				ReceivingEventArgs args = new ReceivingEventArgs(inputBuffer.Length, false);
				OnReceiving(args);

				if (args.Cancel)
				{
					// event handler told us to cancel
					m_receiveProcessStatus = ReceiveProcessStatus.Cancelled;
					return;
				}
				                
				// Wait for the wait delay time scaled by the baud rate factor
				int delayTime = (int)(m_waitDelay.TotalMilliseconds * GetBaudTimeFactor());
				Delay(delayTime);
			} while (m_serialPort.BytesToRead != 0);

			// Success only means the port went quiet; no terminator or content is checked.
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
