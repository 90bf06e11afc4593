/*
 * Keeps the ticket templates, the unit identification and the running ticket number in memory, and
 * reads and writes them in the "Ticket" section of an IPersistSettings store through this object's
 * Decrypt and Encrypt. The constructor loads at once; LoadSettings and SaveSettings are the
 * SettingsBase overrides that do the reading and writing, and they take the same TimedLock on this
 * instance as the property getters. IsDirty tracks unsaved changes: a successful load or full save
 * clears it, while LoadDefaults and a changed ConsecutiveNumber set it.
 */
using System;
using System.Globalization;
using System.Reflection;
using log4net;
using EVTADOR.Threading;
using EVTADOR.Settings;

namespace EVTADOR.VIRTUi.Settings
{
	/// <summary>
	/// Holds the ticket templates (tags as read by TicketFormatter), the unit identification and the
	/// consecutive ticket number, kept in the "Ticket" section.
	/// </summary>
	public class TicketSettings : SettingsBase
	{
		private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#region Default Settings

		/// <summary>
		/// These constants are the fallback values passed to GetSetting, and LoadDefaults copies
		/// them back into the fields.
		/// </summary>
		private const string GROSS_FORMAT			= "<ID><NL>Scale <S><NL>Gross <G><NL><TD><NL>No. <CN><NL>";
		private const string NET_FORMAT				= "<ID><NL>Scale <S><NL>Gross <G><NL>Tare <T><NL>Net <N><NL><TD><NL>No. <CN><NL>";
		private const string UNIT_IDENTIFICATION	= "";
		private const int CONSECUTIVE_NUMBER		= 1;

		#endregion

		public TicketSettings(IPersistSettings persistSettings) : base(persistSettings)
		{
			if (m_logger.IsInfoEnabled)
				m_logger.Info("Entering TicketSettings");

			try
			{
				Load();

				// Cleared again after Load, so a new object reports no pending changes whether or
				// not LoadSettings succeeded.
				m_isDirty = false;
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
					m_logger.Info("Exiting TicketSettings");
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
					string section = "Ticket";
					SettingsDecryptFunctor decryptor = new SettingsDecryptFunctor(this.Decrypt);

					try
					{
						m_grossFormat = persistSettings.GetSetting(section, "GrossFormat", GROSS_FORMAT, decryptor);
						m_netFormat = persistSettings.GetSetting(section, "NetFormat", NET_FORMAT, decryptor);
						m_unitIdentification = persistSettings.GetSetting(section, "UnitIdentification", UNIT_IDENTIFICATION, decryptor);
						// Parsed with the invariant culture to match the way SaveSettings writes
						// it; non-numeric stored text throws here and is handled by the catch
						// below.
						m_consecutiveNumber = Int32.Parse(persistSettings.GetSetting(section, "ConsecutiveNumber", CONSECUTIVE_NUMBER.ToString(CultureInfo.InvariantCulture), decryptor), CultureInfo.InvariantCulture);

						m_isDirty = false;
					}
					catch(Exception e)
					{
						// A failure is logged and reported as false, not thrown; fields read
						// before the failing key keep their new values, and IsDirty keeps its
						// previous value.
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
						string section = "Ticket";
						SettingsEncryptFunctor encryptor = new SettingsEncryptFunctor(this.Encrypt);

						persistSettings.SaveSetting(section, "GrossFormat", m_grossFormat, encryptor);
						persistSettings.SaveSetting(section, "NetFormat", m_netFormat, encryptor);
						persistSettings.SaveSetting(section, "UnitIdentification", m_unitIdentification, encryptor);
						persistSettings.SaveSetting(section, "ConsecutiveNumber", m_consecutiveNumber.ToString(CultureInfo.InvariantCulture), encryptor);

						// Cleared only after all four writes succeed; if one write throws, IsDirty
						// stays set, although the earlier keys may already be stored.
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

		/// <summary>
		/// Writes the consecutive number alone, so a printed ticket does not save other pending edits.
		/// </summary>
		public void SaveConsecutiveNumberSetting()
		{
			if (m_logger.IsInfoEnabled)
				m_logger.Info("Entering SaveConsecutiveNumberSetting");

			try
			{
				using (TimedLock.Lock(this))
				{
					// Writes only this key through the base's PersistSettings store and leaves
					// IsDirty untouched, so other pending edits are kept for the next full save.
					PersistSettings.SaveSetting("Ticket", "ConsecutiveNumber", m_consecutiveNumber.ToString(CultureInfo.InvariantCulture), new SettingsEncryptFunctor(this.Encrypt));
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
					m_logger.Info("Exiting SaveConsecutiveNumberSetting");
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
					m_grossFormat = GROSS_FORMAT;
					m_netFormat = NET_FORMAT;
					m_unitIdentification = UNIT_IDENTIFICATION;
					m_consecutiveNumber = CONSECUTIVE_NUMBER;

					// Set rather than cleared, because the defaults exist only in memory until
					// they are saved.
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

		public string GrossFormat
		{
			get
			{
				using (TimedLock.Lock(this))
				{
					return m_grossFormat;
				}
			}
		}

		public string NetFormat
		{
			get
			{
				using (TimedLock.Lock(this))
				{
					return m_netFormat;
				}
			}
		}

		public string UnitIdentification
		{
			get
			{
				using (TimedLock.Lock(this))
				{
					return m_unitIdentification;
				}
			}
		}

		public int ConsecutiveNumber
		{
			get
			{
				using (TimedLock.Lock(this))
				{
					return m_consecutiveNumber;
				}
			}

			set
			{
				using (TimedLock.Lock(this))
				{
					// Assigning the current value does nothing, so it does not mark the settings
					// dirty.
					if (m_consecutiveNumber == value)
						return;

					m_consecutiveNumber = value;

					m_isDirty = true;
				}
			}
		}

		#endregion

		#region Data

		private bool m_isDirty;

		private string m_grossFormat;
		private string m_netFormat;
		private string m_unitIdentification;
		private int m_consecutiveNumber;

		#endregion
	}
}
