/*
 * Stores three slave addresses and three slave ID strings under the "MasterSlave" section, reading
 * and writing them through IPersistSettings with this instance's Decrypt and Encrypt methods
 * passed as functors. Every field read or write, including the property accessors, takes a
 * TimedLock on the instance. Setters raise the dirty flag only when a value actually changes. A
 * successful load or save clears the flag, and LoadDefaults sets it. Load and save catch any
 * exception, log it and return false instead of throwing.
 */
using System;
using System.Globalization;
using System.Reflection;
using log4net;
using EVTADOR.Threading;
using EVTADOR.Settings;

namespace EVTADOR.VIRTUi.Settings
{
	public class MasterSlaveSettings : SettingsBase
	{
		/// <summary>
		/// One logger is shared by all instances; each method checks IsInfoEnabled before logging
		/// so the entry and exit messages cost nothing when info logging is off.
		/// </summary>
		private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#region Default Settings

		/// <summary>
		/// Every slave address defaults to 1 and every ID defaults to an empty string; LoadSettings
		/// passes these as the fallback strings and LoadDefaults assigns them directly.
		/// </summary>
		private const int SLAVE_ONE_ADDRESS				= 1;
		private const int SLAVE_TWO_ADDRESS				= 1;
		private const int SLAVE_THREE_ADDRESS				= 1;

		private const string SLAVE_ONE_ID				= "";
		private const string SLAVE_TWO_ID				= "";
		private const string SLAVE_THREE_ID				= "";
		#endregion

		public MasterSlaveSettings(IPersistSettings persistSettings) : base(persistSettings)
		{
			if (m_logger.IsInfoEnabled)
				m_logger.Info("Entering MasterSlaveSettings");

			try
			{
				Load();

				// Cleared after the initial load so a newly built instance reports IsDirty as
				// false.
				m_isDirty = false;

			}
			finally
			{
				if (m_logger.IsInfoEnabled)
					m_logger.Info("Exiting MasterSlaveSettings");
			}
		
		}

		#region Methods

		protected override bool LoadSettings(IPersistSettings persistSettings)
		{
			if (m_logger.IsInfoEnabled)
				m_logger.Info("Entering LoadSettings");

			try
			{		
				using (TimedLock.Lock(this))
				{
					// Both LoadSettings and SaveSettings must use this same section name and the
					// same key strings, or saved values are not read back.
					string section = "MasterSlave";
					SettingsDecryptFunctor decryptor = new SettingsDecryptFunctor(this.Decrypt);
					
					try
					{
						// Each address comes back as text and is parsed here; for example, a
						// stored "7" gives 7, and the fallback "1" gives 1. Non-numeric or
						// out-of-range text makes Int32.Parse throw, which the catch below turns
						// into a false return.
						m_slaveOneAddress = Int32.Parse(persistSettings.GetSetting(section, "m_slaveOneAddress", SLAVE_ONE_ADDRESS.ToString(CultureInfo.InvariantCulture), decryptor));
						m_slaveTwoAddress = Int32.Parse(persistSettings.GetSetting(section, "m_slaveTwoAddress", SLAVE_TWO_ADDRESS.ToString(CultureInfo.InvariantCulture), decryptor));
						m_slaveThreeAddress = Int32.Parse(persistSettings.GetSetting(section, "m_slaveThreeAddress", SLAVE_THREE_ADDRESS.ToString(CultureInfo.InvariantCulture), decryptor));
						
	
						m_slaveOneID = persistSettings.GetSetting(section, "m_slaveOneID", SLAVE_ONE_ID, decryptor);
						m_slaveTwoID = persistSettings.GetSetting(section, "m_slaveTwoID", SLAVE_TWO_ID, decryptor);
						m_slaveThreeID = persistSettings.GetSetting(section, "m_slaveThreeID", SLAVE_THREE_ID, decryptor);


						// Reached only if all six reads succeed, so a failed load leaves the flag
						// as it was.
						m_isDirty = false;
					}
					catch(Exception e)
					{
						// Fields assigned before the failing read keep their new values; the
						// object can hold a mix of loaded and earlier values.
						m_logger.Error(e);
						return false;
					}
					
					return true;
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
					m_logger.Info("Exiting LoadSettings");
			}
		}

		protected override bool SaveSettings(IPersistSettings persistSettings)
		{
			if (m_logger.IsInfoEnabled)
				m_logger.Info("Entering SaveSettings");

			try
			{		
				using (TimedLock.Lock(this))
				{
					try
					{
						string section = "MasterSlave";
						SettingsEncryptFunctor encryptor = new SettingsEncryptFunctor(this.Encrypt);

						// Addresses are written as invariant-culture digits, and each value goes
						// through the encrypt functor before it is stored.
						persistSettings.SaveSetting(section, "m_slaveOneAddress", m_slaveOneAddress.ToString(CultureInfo.InvariantCulture), encryptor);
						persistSettings.SaveSetting(section, "m_slaveTwoAddress", m_slaveTwoAddress.ToString(CultureInfo.InvariantCulture), encryptor);
						persistSettings.SaveSetting(section, "m_slaveThreeAddress", m_slaveThreeAddress.ToString(CultureInfo.InvariantCulture), encryptor);
						
						
						persistSettings.SaveSetting(section, "m_slaveOneID", m_slaveOneID, encryptor);
						persistSettings.SaveSetting(section, "m_slaveTwoID", m_slaveTwoID, encryptor);
						persistSettings.SaveSetting(section, "m_slaveThreeID", m_slaveThreeID, encryptor);


						// Cleared only when all six writes return without an exception; a throw
						// partway through leaves the flag set, and the store may hold some new and
						// some old values.
						m_isDirty = false;
					}
					catch(Exception e)
					{
						m_logger.Error(e);
						return false;
					}
					
					return true;
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
					m_logger.Info("Exiting SaveSettings");
			}
		}
		
		
		

		public override void LoadDefaults()
		{
			if (m_logger.IsInfoEnabled)
				m_logger.Info("Entering LoadDefaults");

			try
			{
				using (TimedLock.Lock(this))
				{
					
					m_slaveOneID = SLAVE_ONE_ID;
					m_slaveTwoID = SLAVE_TWO_ID;
					m_slaveThreeID = SLAVE_THREE_ID;

					
					m_slaveOneAddress = SLAVE_ONE_ADDRESS;
					m_slaveTwoAddress = SLAVE_TWO_ADDRESS;
					m_slaveThreeAddress = SLAVE_THREE_ADDRESS;


					// Marked dirty because the in-memory defaults may now differ from what is
					// persisted until SaveSettings runs.
					m_isDirty = true;
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
					m_logger.Info("Exiting LoadDefaults");
			}
		}

		#endregion

		#region Properties

		public bool IsDirty
		{
			// Read without taking the lock, unlike the other properties.
			get { return m_isDirty; }
		}

		
		public int SlaveOneAddress
		{
			get
			{
				using (TimedLock.Lock(this))
				{
					return m_slaveOneAddress;
				}
			}

			set
			{
				using (TimedLock.Lock(this))
				{
					// Assigning the current value is a no-op, so it does not mark the object
					// dirty; for the ID strings this comparison is by content.
					if (m_slaveOneAddress == value)
						return;

					m_slaveOneAddress = value;

					m_isDirty = true;
				}
			}
		}

		public string SlaveOneID
		{
			get
			{
				using (TimedLock.Lock(this))
				{
					return m_slaveOneID;
				}
			}

			set
			{
				using (TimedLock.Lock(this))
				{
					if (m_slaveOneID == value)
						return;

					m_slaveOneID = value;

					m_isDirty = true;
				}
			}
		}


			public int SlaveThreeAddress
		{
			get
			{
				using (TimedLock.Lock(this))
				{
					return m_slaveThreeAddress;
				}
			}

			set
			{
				using (TimedLock.Lock(this))
				{
					if (m_slaveThreeAddress == value)
						return;

					m_slaveThreeAddress = value;

					m_isDirty = true;
				}
			}
		}

		public string SlaveThreeID
		{
			get
			{
				using (TimedLock.Lock(this))
				{
					return m_slaveThreeID;
				}
			}

			set
			{
				using (TimedLock.Lock(this))
				{
					if (m_slaveThreeID == value)
						return;

					m_slaveThreeID = value;

					m_isDirty = true;
				}
			}
		}

		public int SlaveTwoAddress
		{
			get
			{
				using (TimedLock.Lock(this))
				{
					return m_slaveTwoAddress;
				}
			}

			set
			{
				using (TimedLock.Lock(this))
				{
					if (m_slaveTwoAddress == value)
						return;

					m_slaveTwoAddress = value;

					m_isDirty = true;
				}
			}
		}

		public string SlaveTwoID
		{
			get
			{
				using (TimedLock.Lock(this))
				{
					return m_slaveTwoID;
				}
			}

			set
			{
				using (TimedLock.Lock(this))
				{
					if (m_slaveTwoID == value)
						return;

					m_slaveTwoID = value;

					m_isDirty = true;
				}
			}
		}

		#endregion

		#region Data

		/// <summary>
		/// Set by the setters and LoadDefaults, and cleared by a successful load or save and by the
		/// constructor.
		/// </summary>
		private bool m_isDirty;

		private int m_slaveOneAddress;
		private int m_slaveThreeAddress;
		private int m_slaveTwoAddress;
		
		private string m_slaveOneID;
		private string m_slaveThreeID;
		private string m_slaveTwoID;


		#endregion
	}
}
