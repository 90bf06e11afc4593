/*
 * Keeps the display update rate in memory and reads and writes it as text in the "Virtui" section
 * of an IPersistSettings store. It follows the same pattern of TimedLock, Encrypt/Decrypt and
 * dirty flag as the other settings classes. The constructor loads at once and then clears IsDirty,
 * and apart from loading, only LoadDefaults changes the rate.
 */
using System;
using System.Reflection;
using log4net;
using EVTADOR.Threading;
using EVTADOR.Settings;

namespace EVTADOR.VIRTUi.Settings
{
	/// <summary>
	/// Holds the display update rate, kept in the "Virtui" section.
	/// </summary>
	public class VirtuiSettings : SettingsBase
	{
		private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#region Default Settings

		/// <summary>
		/// Stored as its enum member name through ToString, and that name is also the fallback text
		/// passed to GetSetting.
		/// </summary>
		private const UpdateRates UPDATE_RATE = UpdateRates.TwoHundredFiftyMilliseconds;

		#endregion

		public VirtuiSettings(IPersistSettings persistSettings) : base(persistSettings)
		{
			if (m_logger.IsInfoEnabled)
				m_logger.Info("Entering VirtuiSettings");

			try
			{
				Load();

				m_isDirty = false;
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
					m_logger.Info("Exiting VirtuiSettings");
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
					string section = "Virtui";
					SettingsDecryptFunctor decryptor = new SettingsDecryptFunctor(this.Decrypt);

					try
					{
						// Enum.Parse ignores case here, so "twohundredfiftymilliseconds" reads the
						// same as the member name; unknown text throws, and the method returns
						// false while keeping the previous rate. Numeric text such as "999" parses
						// even when no member has that value.
						m_updateRate = (UpdateRates)Enum.Parse(typeof(UpdateRates), persistSettings.GetSetting(section, "UpdateRate", UPDATE_RATE.ToString(), decryptor), true);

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
						string section = "Virtui";
						SettingsEncryptFunctor encryptor = new SettingsEncryptFunctor(this.Encrypt);

						persistSettings.SaveSetting(section, "UpdateRate", m_updateRate.ToString(), encryptor);

						// Cleared only once the write has succeeded.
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
					m_updateRate = UPDATE_RATE;

					// Marked dirty because the defaults have not yet been written to the store.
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
			get { return m_isDirty; }
		}

		/// <summary>
		/// The display update rate; cast to int it gives the period in milliseconds.
		/// </summary>
		public UpdateRates UpdateRate
		{
			get
			{
				using (TimedLock.Lock(this))
				{
					return m_updateRate;
				}
			}
		}

		#endregion

		#region Data

		private bool m_isDirty;

		private UpdateRates m_updateRate;

		#endregion
	}
}
