using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using log4net;
using EVTADOR.Serial;
using EVTADOR.Threading;

namespace EVTADOR.VIRTUi
{
	/// <summary>
	/// Processes the message queue
	/// </summary>
	public class MessageConsumer
	{
		/// <summary>
		/// This queue is shared with the producer; it is only read under a lock on its SyncRoot.
		/// </summary>
		private Queue<List<byte>> m_messageQueue = null;
		private SyncEvents m_syncEvents;
		private static readonly ILog m_logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Raised when a packet error event is noted
		/// </summary>
		public event PacketErrorEventHandler PacketError;

		/// <summary>
		/// Raised when a packet is received
		/// </summary>
		public event ReceivedPacketEventHandler ReceivedPacket;

		/// <summary>
		/// Creates a new instance of the message consumer
		/// </summary>
		/// <param name="messageQueue"></param>
		/// <param name="syncEvents"></param>
		public MessageConsumer(Queue<List<byte>> messageQueue, SyncEvents syncEvents)
		{
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering MessageConsumer");

			try
			{
				if(messageQueue == null)
				{
					throw new ArgumentNullException("messageQueue can not be null.");
				} 

				if(syncEvents == null)
				{
					throw new ArgumentNullException("syncEvents can not be null.");
				} 

				m_messageQueue = messageQueue;
				m_syncEvents = syncEvents;
			}
			finally
			{
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting MessageConsumer");
            }
		}

		/// <summary>
		/// raises the PacketError event
		/// </summary>
		/// <param name="ea"></param>
		protected virtual void OnPacketError (PacketErrorDataEventArgs ea)
		{
			if (PacketError != null) PacketError (this, ea);
		}

		/// <summary>
		/// raises the ReceivedPacket event
		/// </summary>
		/// <param name="ea"></param>
		protected virtual void OnReceivedPacket (PacketDataEventArgs ea)
		{
			if (ReceivedPacket != null) ReceivedPacket (this, ea);
		}

        private static byte[] CalculateCRC(byte[] inputBytes)
        {
            byte[] retVal;
            MessageConsumer.CalculateCRC(inputBytes, out retVal);
            return retVal;
        }
        private static void CalculateCRC(byte[] inputBytes, out byte[] outputBytes) 
		{

            // The 16-bit CRC is split so that every appended byte has its high bit set: b1 holds
            // the low 7 bits, b2 the next 7, and b3 the top 2 bits plus 0x0C.
            ushort crc = EVTADOR.Serial.CRC16.CalcCRC(inputBytes);
            byte b1, b2, b3;
            b3 = (byte)((crc & 0xC000) >> 14);
            b1 = (byte)(crc & 0x00FF);
            b2 = (byte)((crc & 0xFF00) >> 8);
            b2 = (byte)(b2 & 0x3F);
            byte bit8fromb1 = b1;
            bit8fromb1 = (byte)(bit8fromb1 & 0x80);
            bit8fromb1 = (byte)(bit8fromb1 >> 7);
            // Bit 7 of the low byte moves into bit 0 of b2, so no CRC bit is lost when b1 has its
            // high bit forced on.
            b2 = (byte)((b2 << 1) | bit8fromb1);

            b1 = (byte)(b1 | 0x80);
            b2 = (byte)(b2 | 0x80);
            // The output is the input followed by three CRC bytes, so it is always three bytes
            // longer than the input.
            outputBytes = new byte[inputBytes.Length + 3];
            int outputByteCount = 0;
            foreach (byte b in inputBytes)
            {
                outputBytes[outputByteCount++] = b;
            }
            outputBytes[outputByteCount++] = b1;
            outputBytes[outputByteCount++] = b2;
            b3 = (byte)(b3 + 0x0C);
            outputBytes[outputByteCount] = b3;
        }

		/// <summary>
		/// Process the messages in the queue and raise the ReceivedPacket event
		/// </summary>
		public void ProcessMessages()
		{
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering ProcessMessages");

			try
			{
				// Polling the exit event with a zero timeout, then waiting up to 50 ms for new
				// items, keeps the wait for shutdown to about 50 ms.
				while (!m_syncEvents.ExitThreadEvent.WaitOne(0, false))
				{
					if (m_syncEvents.NewItemEvent.WaitOne(50, false))
					{
						// Iterate all messages in queue and send out as events
						using (TimedLock.Lock(((ICollection)m_messageQueue).SyncRoot))
						{
							// The whole queue is drained inside the lock, so ReceivedPacket
							// handlers run while the producer cannot enqueue; slow handlers hold
							// it up.
							while (m_messageQueue.Count > 0)
							{
								List<byte> packet = m_messageQueue.Dequeue();
								OnReceivedPacket(new PacketDataEventArgs(packet.ToArray()));
							}
						}	
					}
				} 
			}
			finally
			{
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting ProcessMessages");
            }
		}
	}
}
