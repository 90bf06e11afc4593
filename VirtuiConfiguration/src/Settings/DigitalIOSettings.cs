/*
 * Keeps a type and a scale source for each of four digital I/O points and persists them in the
 * "Indicator" section of an IPersistSettings store. The keys are "DIGIO#n.Type" and
 * "DIGIO#n.ScaleSource", with the values saved as enum names and parsed back case-insensitively.
 * Indexed get and set methods work on a fixed array of small structs. These methods, along with
 * load, save and defaults, run under TimedLock on the instance, and a dirty flag tracks unsaved
 * changes.
 */
using System;
using System.Globalization;
using System.Reflection;

using log4net;
using EVTADOR.Settings;
using EVTADOR.Threading;


namespace EVTADOR.VIRTUi.Settings
{
	public class DigitalIOSettings : SettingsBase
	{
		#region Declarations...

		/// <summary>
		/// Stored in an array, so m_ioPoints[x].Type = ... changes the element in place; the same
		/// write to a List element or to a copied local would be lost.
		/// </summary>
		private struct DIOSettings
		{
			public DigitalIOPoints		Type;
			public DigitalIOSources		ScaleSource;
		}

		#endregion // Declarations...

		#region Members...

		/// <summary>
		/// Never assigned here, so both fields hold their enum type's default value, which serves
		/// as the load fallback and the value LoadDefaults writes.
		/// </summary>
		private DigitalIOPoints		IO_POINT;
		private DigitalIOSources	SCALE_SOURCE;

		/// <summary>
		/// Fixes the array length, so valid positions are 0 to 3.
		/// </summary>
		public const int		MAX_DIGITAL_POINTS	= 4;

		private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private DIOSettings[]		m_ioPoints		= new DIOSettings[MAX_DIGITAL_POINTS];
		private bool				m_isDirty;
		#endregion // Members...

		#region Constructors/Destructor...

		public DigitalIOSettings(IPersistSettings persistSettings) : base(persistSettings)
		{
			if(m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering DigitalIOSettings");
			}

			try
			{
				Load();
				m_isDirty = false;
			}
			finally
			{
				if(m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting DigitalIOSettings");
				}
			}
		}

		#endregion // Constructors/Destructor...

		#region Methods...

		/// <summary>
		/// On an unknown enum name Enum.Parse throws ArgumentException, which is logged and returns
		/// false; points read before the failure keep their new values.
		/// </summary>
		protected override bool LoadSettings(IPersistSettings persistSettings)
		{
			if(m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering LoadSettings");
			}

			try
			{
				using(TimedLock.Lock(this))
				{
					SettingsDecryptFunctor decrypter = new EVTADOR.Settings.SettingsDecryptFunctor(this.Decrypt);

					try
					{
						for (int x = 0; x < m_ioPoints.Length; x++)
						{
							string ioTag = "DIGIO#" + x.ToString(CultureInfo.InvariantCulture);

							m_ioPoints[x].Type =
								(DigitalIOPoints)Enum.Parse(typeof(DigitalIOPoints), 
								persistSettings.GetSetting("Indicator", ioTag + ".Type", IO_POINT.ToString(), decrypter), true);
							m_ioPoints[x].ScaleSource = 
								(DigitalIOSources)Enum.Parse(typeof(DigitalIOSources), 
								persistSettings.GetSetting("Indicator", ioTag + ".ScaleSource", SCALE_SOURCE.ToString(), decrypter), true);
							// Cleared on every pass, so a failure after the first point still
							// leaves the flag false.
							m_isDirty = false;
			
						}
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
				if(m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting LoadSettings");
				}
			}
		}

		protected override bool SaveSettings(IPersistSettings persistSettings)
		{
			if(m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering SaveSettings");
			}

			try
			{
				using(TimedLock.Lock(this))
				{
					try
					{
						SettingsEncryptFunctor encrypter = new EVTADOR.Settings.SettingsEncryptFunctor(this.Encrypt);
						for (int x = 0; x < m_ioPoints.Length; x++)
						{
							string ioTag = "DIGIO#" + x.ToString(CultureInfo.InvariantCulture);
						
							// For x = 2 this writes "DIGIO#2.Type" as the enum name, the form
							// LoadSettings parses back.
							persistSettings.SaveSetting("Indicator", ioTag + ".Type", m_ioPoints[x].Type.ToString(), encrypter);
							persistSettings.SaveSetting("Indicator", ioTag + ".ScaleSource", m_ioPoints[x].ScaleSource.ToString(), encrypter);
							m_isDirty = false;
						}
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
				if(m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting SaveSettings");
				}
			}
		}

		/// <summary>
		/// The position is not range-checked; a value outside 0 to 3 throws
		/// IndexOutOfRangeException from the array access, and the finally block still logs the
		/// exit.
		/// </summary>
		public DigitalIOSources GetIOScaleSource(int position)
		{
			if(m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering GetIOScaleSource");
			}

			try
			{
				using(TimedLock.Lock(this))
				{
					return m_ioPoints[position].ScaleSource;
				}
			}
			finally
			{
				if(m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting GetIOScaleSource");
				}
			}
		}

		public DigitalIOPoints GetIOType(int position)
		{
			if(m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering GetIOType");
			}

			try
			{
				using(TimedLock.Lock(this))
				{
					return m_ioPoints[position].Type;
				}
			}
			finally
			{
				if(m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting GetIOType");
				}
			}
		}

		public override void LoadDefaults()
		{
			if(m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering LoadDefaults");
			}

			try
			{
				using(TimedLock.Lock(this))
				{
					for (int x = 0; x < m_ioPoints.Length; x++)
					{
						m_ioPoints[x].Type = IO_POINT;
						m_ioPoints[x].ScaleSource = SCALE_SOURCE;
					}

					m_isDirty = true;
				}
			}
			finally
			{
				if(m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting LoadDefaults");
				}
			}
		}

		public void SetIOScaleSource(int position, DigitalIOSources value)
		{
			if(m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering SetIOScaleSource");
			}

			try
			{
				using(TimedLock.Lock(this))
				{	
					if(m_ioPoints[position].ScaleSource != value)
					{
						m_ioPoints[position].ScaleSource = value;
					}

					// Set even when the value already matched, so every call to this setter marks
					// the settings dirty.
					m_isDirty = true;
				}
			}
			finally
			{
				if(m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting SetIOScaleSource");
				}
			}
		}

		public void SetIOType(int position, DigitalIOPoints value)
		{
			if(m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering SetIOType");
			}

			try
			{
				using(TimedLock.Lock(this))
				{
					if(m_ioPoints[position].Type != value)
					{
						m_ioPoints[position].Type = value;
					}

					// Like SetIOScaleSource, it marks the settings dirty whether or not the type
					// changed.
					m_isDirty = true;
				}
			}
			finally
			{
				if(m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting SetIOType");
				}
			}
		}

		#endregion // Methods...

		#region Properties

		public bool IsDirty
		{
			get
			{
				return m_isDirty;
			}
		}

		#endregion // Properties
	}
}
