/*
 * Keeps a peak weight and its recording time for each of five scales, persisted as sections
 * "Peak0" to "Peak4" with Weight and Date keys in invariant-culture text and no encrypt or decrypt
 * functors. Public methods take 1-based scale numbers, reject anything outside 1 to 5, and map
 * scale n to array index n-1. SetNewPeak stamps the current time and raises PeakWeightChanged
 * asynchronously. Array access in load, save and the per-scale methods happens under a TimedLock
 * on the instance, and load and save log any exception and return false.
 */
using System;
using System.Globalization;
using System.Reflection;
using log4net;
using EVTADOR.Threading;
using EVTADOR.Settings;

namespace EVTADOR.VIRTUi.Settings
{
	public class PeakWeightSettings : SettingsBase, IPeakWeightSettings, ISettings
	{
		private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public event EventHandler<PeakWeightChangedEventArgs> PeakWeightChanged;

		public PeakWeightSettings(IPersistSettings persistSettings) : base(persistSettings)
		{
			if (m_logger.IsInfoEnabled)
				m_logger.Info("Entering PeakWeightSettings");

			try
			{
				// Sized to five to match the 1 to 5 range checked in GetPeakWeight,
				// GetOccuranceDate and SetNewPeak; both arrays share the same index per scale.
				m_peak = new decimal[5];
				m_occuranceDate = new DateTime[5];

				Load();
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
					m_logger.Info("Exiting PeakWeightSettings");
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
					try
					{
						for (int i = 0; i < m_peak.Length; i++)
						{
							// Index 0 maps to "Peak0", which holds scale 1; index 4 maps to
							// "Peak4", which holds scale 5.
							string section = "Peak" + i.ToString();

							// The fallbacks are "0" and DateTime.MinValue in invariant format. A
							// parse failure throws into the catch, leaving earlier indexes already
							// updated.
							m_peak[i] = Decimal.Parse(persistSettings.GetSetting(section, "Weight", "0"), CultureInfo.InvariantCulture);
							m_occuranceDate[i] = DateTime.Parse(persistSettings.GetSetting(section, "Date", DateTime.MinValue.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
						}

						return true;
					}
					catch(Exception e)
					{
						m_logger.Error(e);
						return false;
					}
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
					m_logger.Info("Exiting LoadSettings");
			}
		}

		protected void OnPeakWeightChanged(bool fireAsync, PeakWeightChangedEventArgs e)
		{
			if (m_logger.IsInfoEnabled)
				m_logger.Info("Entering OnPeakWeightChanged");

			try
			{
				// With no subscribers nothing is raised, in either mode.
				if (PeakWeightChanged != null)
				{
					if (!fireAsync)
					{
						// The synchronous path runs handlers on the caller's thread and returns so
						// the event is not raised a second time below.
						PeakWeightChanged(this, e);
						return;
					}

					EventsHelper.FireAsync(PeakWeightChanged, new object[] { this, e });
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
					m_logger.Info("Exiting OnPeakWeightChanged");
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
						for (int i = 0; i < m_peak.Length; i++)
						{
							string section = "Peak" + i.ToString();

							persistSettings.SaveSetting(section, "Weight", m_peak[i].ToString(CultureInfo.InvariantCulture));
							persistSettings.SaveSetting(section, "Date", m_occuranceDate[i].ToString(CultureInfo.InvariantCulture));
						}

						return true;
					}
					catch(Exception e)
					{
						m_logger.Error(e);
						return false;
					}
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
					m_logger.Info("Exiting SaveSettings");
			}
		}

		public DateTime GetOccuranceDate(int scaleNumber)
		{
			if (m_logger.IsInfoEnabled)
				m_logger.Info("Entering GetOccuranceDate");

			try
			{
				// For example, scale 3 reads index 2, while 0 or 6 throws before the lock is
				// taken.
				if (scaleNumber < 1 || scaleNumber > 5)
					throw new ArgumentOutOfRangeException("scaleNumber is out of range.");

				using (TimedLock.Lock(this))
				{
					return m_occuranceDate[scaleNumber - 1];
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
					m_logger.Info("Exiting GetOccuranceDate");
			}
		}

		public decimal GetPeakWeight(int scaleNumber)
		{
			if (m_logger.IsInfoEnabled)
				m_logger.Info("Entering GetPeakWeight");

			try
			{
				if (scaleNumber < 1 || scaleNumber > 5)
					throw new ArgumentOutOfRangeException("scaleNumber is out of range.");

				using (TimedLock.Lock(this))
				{
					return m_peak[scaleNumber - 1];
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
					m_logger.Info("Exiting GetPeakWeight");
			}
		}

		public override void LoadDefaults()
		{
			if (m_logger.IsInfoEnabled)
				m_logger.Info("Entering LoadDefaults");

			try
			{
				// Resets every scale to a zero weight and DateTime.MinValue, which match the
				// fallbacks LoadSettings uses.
				for (int i = 0; i < m_peak.Length; i++)
				{
					m_peak[i] = 0m;
					m_occuranceDate[i] = DateTime.MinValue;
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
					m_logger.Info("Exiting LoadDefaults");
			}
		}

		public void SetNewPeak(int scaleNumber, decimal value)
		{
			if (m_logger.IsInfoEnabled)
				m_logger.Info("Entering SetNewPeak");

			try
			{
				if (scaleNumber < 1 || scaleNumber > 5)
					throw new ArgumentOutOfRangeException("scaleNumber is out of range.");

				using (TimedLock.Lock(this))
				{
					m_peak[scaleNumber - 1] = value;
					// DateTime.Now records local time; the value is only changed in memory here,
					// and nothing in this method writes it to the store.
					m_occuranceDate[scaleNumber - 1] = DateTime.Now;

					// The event args are built from the values just stored. It is fired with
					// fireAsync true while the lock is still held, so handlers are handed to
					// EventsHelper.FireAsync rather than run on this thread.
					OnPeakWeightChanged(true, new PeakWeightChangedEventArgs(m_peak[scaleNumber - 1], m_occuranceDate[scaleNumber - 1]));
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
					m_logger.Info("Exiting SetNewPeak");
			}
		}

		#endregion

		#region Data

		private DateTime[] m_occuranceDate;
		private decimal[] m_peak;

		#endregion
	}
}
