using System;
using System.Collections;
using System.Reflection;
using System.Threading;

using log4net;

using AuditTrail;
using EVTADOR.Threading;

namespace AuditTrailServer
{
	/// <summary>
	/// Summary description for AuditTrailManager.
	/// </summary>
	public class AuditTrailManager
		:
		MarshalByRefObject, IAuditTrail
	{
		private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private ManualResetEvent m_requestInQueueEvent = new ManualResetEvent(false);
		private Thread m_processRequestThread;
		private Queue m_requestQueue = Queue.Synchronized(new Queue());

		/// <summary>
		/// Default public constructor.
		/// </summary>
		public AuditTrailManager()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering AuditTrailManager");
			}

			try 
			{
				m_processRequestThread = new Thread(new ThreadStart(ProcessRequests));
				m_processRequestThread.IsBackground = true;
				m_processRequestThread.Name = "Process Requests Thread";
				m_processRequestThread.Start();
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting AuditTrailManager");
				}
			}
		}

		private void ProcessRequests()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering ProcessRequests");
			}

			try 
			{
				while (true)
				{
					if (m_requestInQueueEvent.WaitOne())
					{
						//Reset before draining, so a request queued meanwhile sets it again.
						Console.WriteLine(">>> Reset <<<");
						m_requestInQueueEvent.Reset();

						while (m_requestQueue.Count > 0)
						{
							object myObject;
							using (TimedLock.Lock(m_requestQueue.SyncRoot, TimeSpan.FromSeconds(5)))
							{
								myObject = m_requestQueue.Dequeue();
							}

							//A failed write loses that entry only; the thread goes on with the rest of the queue.
							try
							{
								if (myObject is AddTextEntryRequest)
								{
									AuditTrailReaderWriter.WriteAuditLine(AuditTrailEntryFormatter.Format(myObject as AddTextEntryRequest));
								}
								else if (myObject is AddValueChangedEntryRequest)
								{
									AuditTrailReaderWriter.WriteAuditLine(AuditTrailEntryFormatter.Format(myObject as AddValueChangedEntryRequest));
								}
							}
							catch (Exception ex)
							{
								m_logger.Error(ex);
							}
						}
					}
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting ProcessRequests");
				}
			}
		}

		/// <summary>
		/// Adds a free-form text entry to the audit trail.
		/// </summary>
		/// <param name="request">The <see cref="AddTextEntryRequest"/> containing the text to be entered.</param>
		public void AddEntry(AddTextEntryRequest request)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering AddEntry");
			}

			try 
			{
				using (TimedLock.Lock(m_requestQueue.SyncRoot, TimeSpan.FromSeconds(5)))
				{
					m_requestQueue.Enqueue(request);
					Console.WriteLine(">>> Set <<<");
					m_requestInQueueEvent.Set();
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting AddEntry");
				}
			}
		}

		/// <summary>
		/// Adds a new entry to the audit trail based on the value of 
		/// that given parameter.
		/// </summary>
		/// <param name="request">The <see cref="AddValueChangedEntryRequest"/> containing the 
		/// parameter name and the old and new values to be entered in the audit trail.</param>
		public void AddEntry(AddValueChangedEntryRequest request)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering AddEntry");
			}

			try 
			{
				using (TimedLock.Lock(m_requestQueue.SyncRoot, TimeSpan.FromSeconds(5)))
				{
					m_requestQueue.Enqueue(request);
					Console.WriteLine(">>> Set <<<");
					m_requestInQueueEvent.Set();
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting AddEntry");
				}
			}
		}

		/// <summary>
		/// Clears the audit trail of all data.
		/// </summary>
		public void ClearAuditTrail()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering ClearAuditTrail");
			}

			try 
			{
				AuditTrailReaderWriter.ClearAuditTrail();
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting ClearAuditTrail");
				}
			}
		}

		/// <summary>
		/// Pings the server to determine whether or not it is active.
		/// </summary>
		public void Ping()
		{
		}

		/// <summary>
		/// Reads the entire contents of the audit trail.
		/// </summary>
		/// <returns>A <see cref="ReadAuditTrailResponse"/> holding the entire audit trail.</returns>
		public ReadAuditTrailResponse ReadAuditTrailContents()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering ReadAuditTrailContents");
			}

			try 
			{
				return new ReadAuditTrailResponse(AuditTrailReaderWriter.ReadAuditTrailContents());
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting ReadAuditTrailContents");
				}
			}
		}

		/// <summary>
		/// Confirms that the audit trail exists and is valid.
		/// </summary>
		/// <returns>A <see cref="ValidateAuditTrailResponse"/> holding the validity of the 
		/// audit trail.</returns>
		public ValidateAuditTrailResponse ValidateAuditTrail()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering ValidateAuditTrail");
			}

			try 
			{
				return new ValidateAuditTrailResponse(AuditTrailReaderWriter.ValidateAuditTrail());
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting ValidateAuditTrail");
				}
			}
		}
	}
}
