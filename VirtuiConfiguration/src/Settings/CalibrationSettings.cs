/*
 * Keeps four calibration settings in memory: the next calibration date, whether to show a
 * calibration notice, whether to auto-adjust the due date, and how many days to adjust by. They
 * are read from and written to an IPersistSettings store under the "User" section, with every
 * value passed through the base class's Decrypt or Encrypt functor. The constructor calls the
 * inherited Load, and the field defaults come from the constants and LoadDefaults. All field
 * access goes through TimedLock on the instance. SettingsChanged is raised only after a save,
 * never by the property setters.
 */
namespace EVTADOR.VIRTUi.Settings {
	using System;
    using System.Reflection;
    using System.Globalization;

    using log4net;

    using EVTADOR.Settings;
	using EVTADOR.Threading;

	public class CalibrationSettings  :
		SettingsBase,
        ICalibrationSettings
	{
        /// <summary>
        /// Logger named after the declaring type, found by reflection on the current method.
        /// </summary>
        private static readonly ILog m_logger = LogManager.GetLogger( MethodInfo.GetCurrentMethod().DeclaringType );
		public event EventHandler SettingsChanged;

        /// <summary>
        /// The three constants are shared by LoadSettings, as the fallback strings when a key is
        /// absent, and by LoadDefaults.
        /// </summary>
        private const Boolean AUTO_ADJUST_DUE_DATE = false;
        private const Int32 DAYS_TO_ADJUST = 120;
        private const Boolean DISPLAY_CALIBRATION_NOTIFICATION = false;

        private Boolean m_autoAdjustDueDate;
        private Int32 m_daysToAdjust;
        private Boolean m_displayCalibrationNotification;
        /// <summary>
        /// Holds a full date and time. LoadDefaults and the load fallback give midnight, and
        /// AdjustDueDate keeps the current time of day.
        /// </summary>
        private DateTime m_nextCalibration;

        public CalibrationSettings(
            IPersistSettings persistSettings ) : base( persistSettings )        
        {
            if( m_logger.IsInfoEnabled )
            {
                m_logger.Info( "Entering CalibrationSettings" );
            }

            try
            {
                Load();
            }
            finally
            {
                if( m_logger.IsInfoEnabled )
                {
                    m_logger.Info( "Exiting CalibrationSettings" );
                }
            }
        }

        protected override Boolean LoadSettings( IPersistSettings persistSettings )
        {
            if( m_logger.IsInfoEnabled )
            {
                m_logger.Info( "Entering LoadSettings" );
            }

            try
            {
                // The lock is held across all four reads, so a reader on another thread never sees
                // a mix of old and new fields.
                using( TimedLock.Lock( this ) )
                {
                    SettingsDecryptFunctor decrypt = new SettingsDecryptFunctor( Decrypt );

                    try
                    {
                        // The stored value is parsed with the invariant culture, matching how
                        // SaveSettings writes it. A missing key falls back to one year after
                        // today.
                        m_nextCalibration = DateTime.Parse( 
                            persistSettings.GetSetting(
                            "User",
                            "NextCalDate",
                            DateTime.Today.AddYears( 1 ).ToString( CultureInfo.InvariantCulture ), decrypt ), CultureInfo.InvariantCulture );

                        // Boolean.Parse takes "True" or "False" in any letter case. This matches
                        // bool.ToString output.
                        m_displayCalibrationNotification = Boolean.Parse(
                            persistSettings.GetSetting(
                                "User",
                                "DisplayCalibrationNotification",
                                DISPLAY_CALIBRATION_NOTIFICATION.ToString( CultureInfo.InvariantCulture ),
                                decrypt ) );

                        m_autoAdjustDueDate = Boolean.Parse(
                            persistSettings.GetSetting(
                                "User",
                                "AutoAdjustDueDate",
                                AUTO_ADJUST_DUE_DATE.ToString( CultureInfo.InvariantCulture ),
                                decrypt ) );

                        m_daysToAdjust = Int32.Parse( persistSettings.GetSetting(
                            "User",
                            "DaysToAdjust",
                            DAYS_TO_ADJUST.ToString( CultureInfo.InvariantCulture ),
                            decrypt ) );
                    }
                    catch( Exception ex )
                    {
                        m_logger.Error( ex );
                        return false;
                    }

                    return true;
                }
            }
            finally
            {
                if( m_logger.IsInfoEnabled )
                {
                    m_logger.Info( "Exiting LoadSettings" );
                }
            }
        }

		protected virtual void OnSettingsChanged( EventArgs e )
		{
            if( m_logger.IsInfoEnabled )
            {
                m_logger.Info( "Entering OnSettingsChanged" );
            }

            try
            {
                // The null check skips raising the event when nothing is subscribed.
                if( this.SettingsChanged != null )
                {
                    this.SettingsChanged( this, e );
                }
            }
            finally
            {
                if( m_logger.IsInfoEnabled )
                {
                    m_logger.Info( "Exiting OnSettingsChanged" );
                }
            }
        }

		protected override Boolean SaveSettings( IPersistSettings persistSettings )
        {
            if( m_logger.IsInfoEnabled )
            {
                m_logger.Info( "Entering SaveSettings" );
            }

            try
            {
                using( TimedLock.Lock( this ) )
                {
                    try
                    {
                        // Each SaveSetting call writes one value. If a later call throws, the
                        // values already written stay in the store.
                        SettingsEncryptFunctor encrypt = new SettingsEncryptFunctor( Encrypt );

                        persistSettings.SaveSetting(
                            "User",
                            "NextCalDate",
                            m_nextCalibration.ToString( CultureInfo.InvariantCulture ),
                            encrypt );

                        persistSettings.SaveSetting(
                            "User",
                            "DisplayCalibrationNotification",
                            m_displayCalibrationNotification.ToString( CultureInfo.InvariantCulture ),
                            encrypt );

                        persistSettings.SaveSetting(
                            "User",
                            "AutoAdjustDueDate",
                            m_autoAdjustDueDate.ToString( CultureInfo.InvariantCulture ),
                            encrypt );

                        persistSettings.SaveSetting(
                            "User",
                            "DaysToAdjust",
                            m_daysToAdjust.ToString( CultureInfo.InvariantCulture ),
                            encrypt );

                        // Handlers run while the lock is still held. An exception from a handler
                        // is caught below and turns the result into false, even though all four
                        // values were already written.
                        OnSettingsChanged( EventArgs.Empty );
                    }
                    catch ( Exception ex )
                    {
                        m_logger.Error( ex );
                        return false;
                    }

                    return true;
                }
            }
            finally
            {
                if( m_logger.IsInfoEnabled )
                {
                    m_logger.Info( "Exiting SaveSettings" );
                }
            }
        }

		/// <summary>
		/// Steps forward one day at a time and counts only days that are not skipped. Sunday is
		/// always skipped, and Saturday is skipped when saturdayIsHoliday is set. The time of day
		/// is carried over from startDate.
		/// </summary>
		private DateTime BusinessDateAdd( DateTime startDate, Int32 days, Boolean saturdayIsHoliday )
		{
            if( m_logger.IsInfoEnabled )
            {
                m_logger.Info( "Entering BusinessDateAdd" );
            }

            try
            {
                // When days is zero or negative, the loop never runs and startDate is returned
                // unchanged. Inside the loop, Math.Sign(days) is always 1.
                while( days > 0 )
                {
                    startDate = startDate.AddDays( Math.Sign( days ) );

                    // Example: starting on a Friday with days = 2 and Saturday treated as a
                    // holiday. Saturday and Sunday are skipped, Monday leaves 1, and Tuesday
                    // leaves 0, so the result is Tuesday.
                    if( ( startDate.DayOfWeek == DayOfWeek.Sunday ) ||
                        ( ( startDate.DayOfWeek == DayOfWeek.Saturday ) && ( saturdayIsHoliday ) ) )
                    {
                        continue;
                    }

                    days -= Math.Sign( days );
                }

                return startDate;
            }
            finally
            {
                if( m_logger.IsInfoEnabled )
                {
                    m_logger.Info( "Exiting BusinessDateAdd" );
                }
            }
		}

		public void AdjustDueDate()
		{
            if( m_logger.IsInfoEnabled )
            {
                m_logger.Info( "Entering AdjustDueDate" );
            }

            try
            {
                // The new date counts from now, not from the current due date, and treats Saturday
                // as a non-working day. The date is set through the property and is not saved, so
                // a save is needed to persist it. The AutoAdjustDueDate flag is not checked here.
                NextCalibrationDate = BusinessDateAdd( DateTime.Now, m_daysToAdjust, true );
            }
            finally
            {
                if( m_logger.IsInfoEnabled )
                {
                    m_logger.Info( "Exiting AdjustDueDate" );
                }
            }
		}

        /// <summary>
        /// Resets only the in-memory fields. It neither writes to the store nor raises
        /// SettingsChanged.
        /// </summary>
        public override void LoadDefaults()
        {
            if( m_logger.IsInfoEnabled )
            {
                m_logger.Info( "Entering LoadDefaults" );
            }

            try
            {
                using( TimedLock.Lock( this ) )
                {
                    // Today has a midnight time, so the default date is midnight one year from
                    // now.
                    m_nextCalibration = DateTime.Today.AddYears( 1 );
                    m_displayCalibrationNotification = DISPLAY_CALIBRATION_NOTIFICATION;
                    m_autoAdjustDueDate = AUTO_ADJUST_DUE_DATE;
                    m_daysToAdjust = DAYS_TO_ADJUST;
                }
            }
            finally
            {
                if( m_logger.IsInfoEnabled )
                {
                    m_logger.Info( "Exiting LoadDefaults" );
                }
            }
        }

		public Boolean AutoAdjustDueDate
		{
			get 
			{
				using( TimedLock.Lock( this ) )
				{
					return m_autoAdjustDueDate;
				}
			}
			// The setters for all four properties change only the field under the lock. Nothing is
			// persisted and no event is raised until SaveSettings runs.
			set 
			{
				using( TimedLock.Lock( this ) )
				{
					if( m_autoAdjustDueDate != value )
					{
						m_autoAdjustDueDate = value;
					}
				}
			}
		}

		public Int32 DaysToAdjust
		{
			get 
			{
				using( TimedLock.Lock( this ) )
				{
					return m_daysToAdjust;
				}
			}
			// Any value is accepted here. Zero or a negative number makes AdjustDueDate set the
			// due date to the current moment.
			set 
			{
				using( TimedLock.Lock( this ) )
				{
					if( m_daysToAdjust != value )
					{
						m_daysToAdjust = value;
					}
				}
			}
		}

		public Boolean DisplayCalibrationNotification
		{
			get 
			{
				using( TimedLock.Lock( this ) )
				{
					return m_displayCalibrationNotification;
				}
			}
			set 
			{
				using( TimedLock.Lock( this ) )
				{
					if( m_displayCalibrationNotification != value )
					{
						m_displayCalibrationNotification = value;
					}
				}
			}
		}

		public DateTime NextCalibrationDate
		{
			get
			{
				using( TimedLock.Lock( this ) )
				{
					return m_nextCalibration;
				}
			}
			set
			{
				using( TimedLock.Lock( this ) )
				{
					// DateTime equality compares ticks only, so a value that differs only in Kind
					// does not replace the stored one.
					if( m_nextCalibration != value )
					{	
						m_nextCalibration = value;
					}
				}
			}
		}
	}
}
