/*
 * Holds one scale's diagnostic settings and moves them to and from an IPersistSettings store. The
 * settings cover cell balance, cell drift, cell noise, overload and underload limits, and the zero
 * reference. The store section is named from the scale number, and each key is the matching field
 * name written as a string. LoadSettings reads each value with a constant as its fallback and
 * parses it with the invariant culture; SaveSettings writes the values back in the same format.
 * The instance's Decrypt and Encrypt are passed along as functors. The load, save, defaults and
 * property accessors all run under TimedLock on the instance. A dirty flag is set by real changes
 * and by LoadDefaults, and cleared by a successful load or save and by the constructor.
 */
using System;
using System.Globalization;
using System.Reflection;

using log4net;
using EVTADOR.Settings;
using EVTADOR.Threading;

namespace EVTADOR.VIRTUi.Settings
{
	public class DiagnosticSettings : SettingsBase
	{
		#region Constants...

		/// <summary>
		/// These defaults serve two purposes: LoadSettings passes them to GetSetting as the default
		/// argument, and LoadDefaults copies them straight into the fields.
		/// </summary>
		private const bool		CELL_BALANCE_ENABLE		= false;
		private const double	CELL_BALANCE_RANGE		= 10.0;
		private const double	CELL_BALANCE_THRESHOLD	= 5.0;
		private const bool		CELL_DRIFT_ENABLE		= false;
		private const double	CELL_DRIFT_RANGE		= 2.0;
		private const double	CELL_DRIFT_THRESHOLD	= 2.0;
		private const int		CELL_DRIFT_TIME			= 10;
		private const bool		CELL_NOISE_ENABLE		= false;
		/// <summary>
		/// Used by ToString, where the single placeholder takes the scale number, so scale 3 gives
		/// "Scale #3".
		/// </summary>
		private const string	IQUBE_SYSTEMNAME		= "Scale #{0}";
		/// <summary>
		/// Besides being the overload default, this constant is the upper bound checked by the
		/// CellDriftThreshold, ScaleUnderloadThreshold and ZeroReferenceThreshold setters, so
		/// changing it moves all three limits.
		/// </summary>
		private const double	SCALE_OVERLOAD_THRESHOLD= 100.0;
		private const double	SCALE_UNDERLOAD_THRESHOLD= 10.0;
		private const bool		ZERO_REFERENCE_ENABLE	= false;
		private const double	ZERO_REFERENCE_RANGE	= 2.0;
		private const double	ZERO_REFERENCE_THRESHOLD= 10.0;
		private const int		ZERO_REFERENCE_TIME		= 10;

		#endregion // Constants...

		#region Members...

		private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private bool		m_cellBalanceEnable;
		private double		m_cellBalanceRange;
		private double		m_cellBalanceThreshold;
		private bool		m_cellDriftEnable;
		private double		m_cellDriftRange;
		private double		m_cellDriftThreshold;
		private int			m_cellDriftTime;
		private bool		m_cellNoiseEnable;
		/// <summary>
		/// Set by a setter that changes a value and by LoadDefaults; cleared by a LoadSettings or
		/// SaveSettings that completes and at the end of the constructor.
		/// </summary>
		private bool		m_isDirty;
		/// <summary>
		/// Assigned only in the constructor; it picks the store section and the name that ToString
		/// returns.
		/// </summary>
		private int			m_scaleNumber;
		private double		m_scaleOverloadThreshold;
		private double		m_scaleUnderloadThreshold;
		private bool		m_zeroReferenceEnable;
		private double		m_zeroReferenceRange;
		private double		m_zeroReferenceThreshold;
		private int			m_zeroReferenceTime;

		#endregion // Members...

		#region Constructors/Destructor...

		public DiagnosticSettings(int scaleNumber, IPersistSettings persistSettings) : base(persistSettings)
		{
			if(m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering DiagnosticSettings");
			}

			try
			{
				// Set before Load() because the section name used in LoadSettings and SaveSettings
				// is built from this number, so any load during construction reads this scale's
				// section.
				m_scaleNumber = scaleNumber;
				Load();
				// Cleared whatever Load() returned, so a new instance always starts clean even if
				// reading the store failed.
				m_isDirty = false;
			}
			finally
			{
				if(m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting DiagnosticSettings");
				}
			}
		}

		#endregion // Constructors/Destructor...

		#region Methods...

		/// <summary>
		/// Reads all fourteen values from this scale's section. A missing-value or parse failure is
		/// logged and the method returns false. Fields assigned before the failing one keep their
		/// new values, and m_isDirty is left unchanged. Values are written to the fields directly,
		/// so the setter range checks do not apply, and a stored CellBalanceRange of 2 is accepted
		/// as is.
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
					// Invariant formatting keeps the section name plain ASCII digits, so scale 2
					// always reads "Diagnostics2".
					string section = "Diagnostics" + m_scaleNumber.ToString(CultureInfo.InvariantCulture);
					SettingsDecryptFunctor decrypter = new EVTADOR.Settings.SettingsDecryptFunctor(this.Decrypt);
					try
					{
						// A bool default is written as "False", and bool.Parse accepts either
						// case. Any other text throws FormatException, which the catch below turns
						// into a false return.
						m_cellBalanceEnable				= bool.Parse(persistSettings.GetSetting(section, "m_cellBalanceEnable", CELL_BALANCE_ENABLE.ToString(), decrypter));
						// Parsing with the invariant culture matches the invariant default and
						// SaveSettings, so "10.5" reads the same on a machine whose culture uses a
						// comma for decimals.
						m_cellBalanceRange				= double.Parse(persistSettings.GetSetting(section, "m_cellBalanceRange", CELL_BALANCE_RANGE.ToString(CultureInfo.InvariantCulture), decrypter), CultureInfo.InvariantCulture);
						m_cellBalanceThreshold			= double.Parse(persistSettings.GetSetting(section, "m_cellBalanceThreshold", CELL_BALANCE_THRESHOLD.ToString(CultureInfo.InvariantCulture), decrypter), CultureInfo.InvariantCulture);
						m_cellDriftEnable				= bool.Parse(persistSettings.GetSetting(section, "m_cellDriftEnable", CELL_DRIFT_ENABLE.ToString(), decrypter));
						m_cellDriftRange				= double.Parse(persistSettings.GetSetting(section, "m_cellDriftRange", CELL_DRIFT_RANGE.ToString(CultureInfo.InvariantCulture), decrypter), CultureInfo.InvariantCulture);
						m_cellDriftThreshold			= double.Parse(persistSettings.GetSetting(section, "m_cellDriftThreshold", CELL_DRIFT_THRESHOLD.ToString(CultureInfo.InvariantCulture), decrypter), CultureInfo.InvariantCulture);
						m_cellDriftTime					= int.Parse(persistSettings.GetSetting(section, "m_cellDriftTime", CELL_DRIFT_TIME.ToString(CultureInfo.InvariantCulture), decrypter), CultureInfo.InvariantCulture);
						m_cellNoiseEnable				= bool.Parse(persistSettings.GetSetting(section, "m_cellNoiseEnable", CELL_NOISE_ENABLE.ToString(), decrypter));
						m_scaleOverloadThreshold		= double.Parse(persistSettings.GetSetting(section, "m_scaleOverloadThreshold", SCALE_OVERLOAD_THRESHOLD.ToString(CultureInfo.InvariantCulture), decrypter), CultureInfo.InvariantCulture);
						m_scaleUnderloadThreshold		= double.Parse(persistSettings.GetSetting(section, "m_scaleUnderloadThreshold", SCALE_UNDERLOAD_THRESHOLD.ToString(CultureInfo.InvariantCulture), decrypter), CultureInfo.InvariantCulture);
						m_zeroReferenceEnable			= bool.Parse(persistSettings.GetSetting(section, "m_zeroReferenceEnable", ZERO_REFERENCE_ENABLE.ToString(), decrypter));
						m_zeroReferenceRange			= double.Parse(persistSettings.GetSetting(section, "m_zeroReferenceRange", ZERO_REFERENCE_RANGE.ToString(CultureInfo.InvariantCulture), decrypter), CultureInfo.InvariantCulture);
						m_zeroReferenceTime				= int.Parse(persistSettings.GetSetting(section, "m_zeroReferenceTime", ZERO_REFERENCE_TIME.ToString(CultureInfo.InvariantCulture), decrypter), CultureInfo.InvariantCulture);
						m_zeroReferenceThreshold		= double.Parse(persistSettings.GetSetting(section, "m_zeroReferenceThreshold", ZERO_REFERENCE_THRESHOLD.ToString(CultureInfo.InvariantCulture), decrypter), CultureInfo.InvariantCulture);
						// Reached only after every value has parsed, so a partial load never
						// clears the flag.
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
				if(m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting LoadSettings");
				}
			}
		}

		/// <summary>
		/// Writes the same fourteen keys that LoadSettings reads; the key strings in both methods
		/// must stay identical or saved values will not be found on the next load.
		/// </summary>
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
						// Built inside the lock from the same scale number as LoadSettings, so
						// both methods address the same section.
						string section = "Diagnostics" + m_scaleNumber.ToString(CultureInfo.InvariantCulture);
						SettingsEncryptFunctor encrypter = new EVTADOR.Settings.SettingsEncryptFunctor(this.Encrypt);
						persistSettings.SaveSetting(section, "m_cellBalanceEnable", m_cellBalanceEnable.ToString(), encrypter);
						persistSettings.SaveSetting(section, "m_cellBalanceRange", m_cellBalanceRange.ToString(CultureInfo.InvariantCulture), encrypter);
						persistSettings.SaveSetting(section, "m_cellBalanceThreshold", m_cellBalanceThreshold.ToString(CultureInfo.InvariantCulture), encrypter);
						persistSettings.SaveSetting(section, "m_cellDriftEnable", m_cellDriftEnable.ToString(), encrypter);
						persistSettings.SaveSetting(section, "m_cellDriftRange", m_cellDriftRange.ToString(CultureInfo.InvariantCulture), encrypter);
						persistSettings.SaveSetting(section, "m_cellDriftThreshold", m_cellDriftThreshold.ToString(CultureInfo.InvariantCulture), encrypter);
						persistSettings.SaveSetting(section, "m_cellDriftTime", m_cellDriftTime.ToString(CultureInfo.InvariantCulture), encrypter);
						persistSettings.SaveSetting(section, "m_cellNoiseEnable", m_cellNoiseEnable.ToString(), encrypter);
						persistSettings.SaveSetting(section, "m_scaleOverloadThreshold", m_scaleOverloadThreshold.ToString(CultureInfo.InvariantCulture), encrypter);
						persistSettings.SaveSetting(section, "m_scaleUnderloadThreshold", m_scaleUnderloadThreshold.ToString(CultureInfo.InvariantCulture), encrypter);
						persistSettings.SaveSetting(section, "m_zeroReferenceEnable", m_zeroReferenceEnable.ToString(), encrypter);
						persistSettings.SaveSetting(section, "m_zeroReferenceRange", m_zeroReferenceRange.ToString(CultureInfo.InvariantCulture), encrypter);
						persistSettings.SaveSetting(section, "m_zeroReferenceTime", m_zeroReferenceTime.ToString(CultureInfo.InvariantCulture), encrypter);
						persistSettings.SaveSetting(section, "m_zeroReferenceThreshold", m_zeroReferenceThreshold.ToString(CultureInfo.InvariantCulture), encrypter);
						// Cleared only after all fourteen writes succeed. If one write throws, the
						// earlier writes have already been handed to the store and the object
						// stays dirty.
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
				if(m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting SaveSettings");
				}
			}
		}

		/// <summary>
		/// Copies every constant into its field under the lock. These assignments bypass the setter
		/// range checks and do not touch the store.
		/// </summary>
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
					m_cellBalanceEnable				= CELL_BALANCE_ENABLE;
					m_cellBalanceRange				= CELL_BALANCE_RANGE;
					m_cellBalanceThreshold			= CELL_BALANCE_THRESHOLD;
					m_cellDriftEnable				= CELL_DRIFT_ENABLE;
					m_cellDriftRange				= CELL_DRIFT_RANGE;
					m_cellDriftThreshold			= CELL_DRIFT_THRESHOLD;
					m_cellDriftTime					= CELL_DRIFT_TIME;
					m_cellNoiseEnable				= CELL_NOISE_ENABLE;
					m_scaleOverloadThreshold		= SCALE_OVERLOAD_THRESHOLD;
					m_scaleUnderloadThreshold		= SCALE_UNDERLOAD_THRESHOLD;
					m_zeroReferenceEnable			= ZERO_REFERENCE_ENABLE;
					m_zeroReferenceRange			= ZERO_REFERENCE_RANGE;
					m_zeroReferenceTime				= ZERO_REFERENCE_TIME;
					m_zeroReferenceThreshold		= ZERO_REFERENCE_THRESHOLD;
					// Set unconditionally, even when the fields already held the defaults, so a
					// caller checking IsDirty will save them.
					m_isDirty						= true;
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

		/// <summary>
		/// Reads m_scaleNumber without the lock, since that field is assigned only in the
		/// constructor.
		/// </summary>
		public override string ToString()
		{
			return string.Format(IQUBE_SYSTEMNAME, m_scaleNumber);
		}

		#endregion // Methods...

		#region Properties...

		/// <summary>
		/// Each property follows the same pattern: read under the lock, and in the setter compare,
		/// validate if needed, assign, and mark dirty only when the value really changes.
		/// </summary>
		public bool CellBalanceEnable
		{
			get
			{
				using(TimedLock.Lock(this))
				{
					return m_cellBalanceEnable;
				}
			}

			set
			{
				using(TimedLock.Lock(this))
				{
					if(m_cellBalanceEnable != value)
					{
						m_cellBalanceEnable = value;
						m_isDirty = true;
					}
				}
			}
		}

		public double CellBalanceRange
		{
			get
			{
				using(TimedLock.Lock(this))
				{
					return m_cellBalanceRange;
				}
			}

			set
			{
				using(TimedLock.Lock(this))
				{
					// Assigning the value already held skips the range checks entirely. For
					// example, a loaded 2 can be set to 2 again without an exception.
					if(m_cellBalanceRange != value)
					{
						// Accepted range is 5 to 75 inclusive; 4.9 or 75.1 throws
						// ArgumentOutOfRangeException and leaves the field and dirty flag
						// unchanged.
						if(value < 5)
						{
							throw new ArgumentOutOfRangeException();
						}

						if(value > 75)
						{
							throw new ArgumentOutOfRangeException();
						}

						m_cellBalanceRange = value;
						m_isDirty = true;
					}
				}
			}
		}

		public double CellBalanceThreshold
		{
			get
			{
				using(TimedLock.Lock(this))
				{
					return m_cellBalanceThreshold;
				}
			}

			set
			{
				using(TimedLock.Lock(this))
				{
					if(m_cellBalanceThreshold != value)
					{
						// Accepted range is 0 to 50 inclusive.
						if(value < 0)
						{
							throw new ArgumentOutOfRangeException();
						}

						if(value > 50)
						{
							throw new ArgumentOutOfRangeException();
						}

						m_cellBalanceThreshold = value;
						m_isDirty = true;
					}
				}
			}
		}

		public bool CellDriftEnable
		{
			get
			{
				using(TimedLock.Lock(this))
				{
					return m_cellDriftEnable;
				}
			}

			set
			{
				using(TimedLock.Lock(this))
				{
					if(m_cellDriftEnable != value)
					{
						m_cellDriftEnable = value;
						m_isDirty = true;
					}
				}
			}
		}

		public double CellDriftRange
		{
			get
			{
				using(TimedLock.Lock(this))
				{
					return m_cellDriftRange;
				}
			}

			set
			{
				using(TimedLock.Lock(this))
				{
					if(m_cellDriftRange != value)
					{
						// Accepted range is 0 to 10 inclusive.
						if(value < 0)
						{
							throw new ArgumentOutOfRangeException();
						}

						if(value > 10)
						{
							throw new ArgumentOutOfRangeException();
						}

						m_cellDriftRange = value;
						m_isDirty = true;
					}
				}
			}
		}

		public double CellDriftThreshold
		{
			get
			{
				using(TimedLock.Lock(this))
				{
					return m_cellDriftThreshold;
				}
			}

			set
			{
				using(TimedLock.Lock(this))
				{
					if(m_cellDriftThreshold != value)
					{
						if(value < 0)
						{
							throw new ArgumentOutOfRangeException();
						}

						// The limit is the constant 100, not the current ScaleOverloadThreshold;
						// with the overload set to 50, a value of 80 is still accepted.
						if(value > SCALE_OVERLOAD_THRESHOLD)
						{
							throw new ArgumentOutOfRangeException();
						}

						m_cellDriftThreshold = value;
						m_isDirty = true;
					}
				}
			}
		}

		public int CellDriftTime
		{
			get
			{
				using(TimedLock.Lock(this))
				{
					return m_cellDriftTime;
				}
			}

			set
			{
				using(TimedLock.Lock(this))
				{
					if(m_cellDriftTime != value)
					{
						// Accepted range is 1 to 300 inclusive, so 0 and 301 both throw.
						if(value < 1)
						{
							throw new ArgumentOutOfRangeException();
						}

						if(value > 300)
						{
							throw new ArgumentOutOfRangeException();
						}

						m_cellDriftTime = value;
						m_isDirty = true;
					}
				}
			}
		}

		public bool CellNoiseEnable
		{
			get
			{
				using(TimedLock.Lock(this))
				{
					return m_cellNoiseEnable;
				}
			}

			set
			{
				using(TimedLock.Lock(this))
				{
					if(m_cellNoiseEnable != value)
					{
						m_cellNoiseEnable = value;
						m_isDirty = true;
					}
				}
			}
		}

		/// <summary>
		/// Read without taking the lock, unlike the other properties.
		/// </summary>
		public bool IsDirty
		{
			get
			{
				return m_isDirty;
			}
		}

		public int ScaleNumber
		{
			get
			{
				return m_scaleNumber;
			}
		}

		public double ScaleOverloadThreshold
		{
			get
			{
				using(TimedLock.Lock(this))
				{
					return m_scaleOverloadThreshold;
				}
			}

			set
			{
				using(TimedLock.Lock(this))
				{
					if(m_scaleOverloadThreshold != value)
					{
						// Accepted range is -100 to 150, wider than the constant bound used by the
						// dependent thresholds.
						if(value < -100)
						{
							throw new ArgumentOutOfRangeException();
						}

						if(value > 150)
						{
							throw new ArgumentOutOfRangeException();
						}

						m_scaleOverloadThreshold = value;
						m_isDirty = true;
					}
				}
			}
		}

		public double ScaleUnderloadThreshold
		{
			get
			{
				using(TimedLock.Lock(this))
				{
					return m_scaleUnderloadThreshold;
				}
			}

			set
			{
				using(TimedLock.Lock(this))
				{
					if(m_scaleUnderloadThreshold != value)
					{
						if(value < 0)
						{
							throw new ArgumentOutOfRangeException();
						}

						// The limit is 0 to the constant 100, with no check against the current
						// overload value, so underload may be set above overload.
						if(value > SCALE_OVERLOAD_THRESHOLD)
						{
							throw new ArgumentOutOfRangeException();
						}

						m_scaleUnderloadThreshold = value;
						m_isDirty = true;
					}
				}
			}
		}

		public bool ZeroReferenceEnable
		{
			get
			{
				using(TimedLock.Lock(this))
				{
					return m_zeroReferenceEnable;
				}
			}

			set
			{
				using(TimedLock.Lock(this))
				{
					if(m_zeroReferenceEnable != value)
					{
						m_zeroReferenceEnable = value;
						m_isDirty = true;
					}
				}
			}
		}

		public double ZeroReferenceRange
		{
			get
			{
				using(TimedLock.Lock(this))
				{
					return m_zeroReferenceRange;
				}
			}

			set
			{
				using(TimedLock.Lock(this))
				{
					if(m_zeroReferenceRange != value)
					{
						if(value < 0)
						{
							throw new ArgumentOutOfRangeException();
						}

						if(value > 10)
						{
							throw new ArgumentOutOfRangeException();
						}

						m_zeroReferenceRange = value;
						m_isDirty = true;
					}
				}
			}
		}

		public double ZeroReferenceThreshold
		{
			get
			{
				using(TimedLock.Lock(this))
				{
					return m_zeroReferenceThreshold;
				}
			}

			set
			{
				using(TimedLock.Lock(this))
				{
					if(m_zeroReferenceThreshold != value)
					{
						// Accepted range is -100 to the constant 100.
						if(value < -100)
						{
							throw new ArgumentOutOfRangeException();
						}

						if(value > SCALE_OVERLOAD_THRESHOLD)
						{
							throw new ArgumentOutOfRangeException();
						}

						m_zeroReferenceThreshold = value;
						m_isDirty = true;
					}
				}
			}
		}

		public int ZeroReferenceTime
		{
			get
			{
				using(TimedLock.Lock(this))
				{
					return m_zeroReferenceTime;
				}
			}

			set
			{
				using(TimedLock.Lock(this))
				{
					if(m_zeroReferenceTime != value)
					{
						if(value < 1)
						{
							throw new ArgumentOutOfRangeException();
						}

						// Accepted range is 1 to 900 inclusive, a wider upper limit than
						// CellDriftTime.
						if(value > 900)
						{
							throw new ArgumentOutOfRangeException();
						}

						m_zeroReferenceTime = value;
						m_isDirty = true;
					}
				}
			}
		}

		#endregion // Properties...
	}
}
