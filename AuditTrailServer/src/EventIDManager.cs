using System;
using System.Globalization;
using System.IO;
using System.IO.IsolatedStorage;
using System.Reflection;

using log4net;

namespace AuditTrailServer
{
	/// <summary>
	/// Summary description for EventIDManager.
	/// </summary>
	public class EventIDManager
	{
		private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Empty Constructor.
		/// </summary>
		private EventIDManager()
		{
		}

		/// <summary>
		/// Reads the current value of the event ID.
		/// </summary>
		/// <returns>The current value of the event ID.</returns>
		private static int ReadEventID()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering ReadEventID");
			}

			try 
			{
				// The counter lives in per-user, per-assembly isolated storage, so each user
				// account keeps its own sequence.
				using(IsolatedStorageFile isolatedStorageFile = IsolatedStorageFile.GetUserStoreForAssembly())
				{
					// OpenOrCreate makes the first read create an empty file, which yields 0.
					using (IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream(Constants.EVENT_ID_FILE, FileMode.OpenOrCreate, FileAccess.Read, isolatedStorageFile))
					{
						using (StreamReader reader = new StreamReader(isoStream))
						{
							string toParse = reader.ReadToEnd();

							if (toParse.Trim().Length > 0)
							{
								try
								{
									// Surrounding whitespace is accepted. A negative or unparsable
									// value also restarts the count at 0.
									int nReturn = int.Parse(toParse, CultureInfo.InvariantCulture);

									if (nReturn < 0)
									{
										return 0;
									}
									else
									{
										return nReturn;
									}
								}
								catch (Exception)
								{
									return 0;
								}
							}
							else
							{
								return 0;
							}

						}
					}
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting ReadEventID");
				}
			}
		}

		/// <summary>
		/// Stores a new value for the event ID.
		/// </summary>
		/// <param name="id">The new event ID.</param>
		private static void WriteEventID(int id)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering WriteEventID");
			}

			try 
			{
				using(IsolatedStorageFile isolatedStorageFile = IsolatedStorageFile.GetUserStoreForAssembly())
				{
					// FileMode.Create truncates the file. Without it, writing "1" over "9999"
					// would leave "1999".
					using (IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream(Constants.EVENT_ID_FILE, FileMode.Create, FileAccess.Write, isolatedStorageFile))
					{
						using (StreamWriter writer = new StreamWriter(isoStream))
						{						
							writer.Write(id.ToString(CultureInfo.InvariantCulture));
							writer.Flush();
						}
					}
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting WriteEventID");
				}
			}
		}

		/// <summary>
		/// Gets the next event ID from the internal file cache.
		/// </summary>
		/// <returns>The next event ID.</returns>
		public static int GetNextEventID()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering GetNextEventID");
			}

			try 
			{
				int eventID = ReadEventID();
			
				// Increment by one
				eventID++;
			
				// Wraps to 1, so returned IDs stay in 1..9999. A stored value above the limit also
				// restarts at 1, e.g. 20000 is read, becomes 20001, and returns 1.
				if (eventID > Constants.MAX_EVENT_ID)
				{
					eventID = 1;
				}

				// The new value is stored before it is returned, so the next call continues from
				// it.
				WriteEventID(eventID);

				return eventID;
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting GetNextEventID");
				}
			}
		}
	}
}
