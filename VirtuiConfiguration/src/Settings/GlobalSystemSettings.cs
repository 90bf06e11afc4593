/*
 * Holds the global instrument settings (sample rate, cell noise threshold, cell noise time and
 * warmup), reads and writes them as strings in the "Global" section of an IPersistSettings store,
 * and records audit entries for warmup changes. Sample rate and warmup each live in a two-slot
 * array holding a live value and a baseline. PostLoad and PostSave copy the live value into the
 * baseline, and PostSave first compares the two to queue audit entries. Setters check ranges and
 * set m_isDirty only when the value really changes. Every read and write of a setting, apart from
 * IsDirty, runs under TimedLock on this instance.
 */
using System;
using System.Collections.Generic;
using EVTADOR.Threading;
using EVTADOR.Settings;

namespace EVTADOR.VIRTUi.Settings
{
	public class GlobalSystemSettings : SettingsBase
	{
		#region public const

		#endregion public const

		#region private const
		private const double CELL_NOISE_THRESHOLD = 10;
		private const int CELL_NOISE_TIME = 10;
		/// <summary>
		/// CURRENT_VALUE and PREVIOUS_VALUE index the two-slot arrays: slot 0 holds the live value
		/// and slot 1 the baseline from the last load or save, which PostSave compares against.
		/// </summary>
		private const int CURRENT_VALUE = 0;
		private const int PREVIOUS_VALUE = 1;
		private const iQubeSampleRates SAMPLE_RATE = iQubeSampleRates.Thirty;
		/// <summary>
		/// Default warmup of 6, inside the 0..10 range the Warmup setter accepts.
		/// </summary>
		private const int DEFAULT_WARMUP_MINUTES = 6;					   

		#endregion private const

		#region private static readonly

		private static readonly log4net.ILog m_logger = log4net.LogManager.GetLogger( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType ); 

		#endregion private static readonly

		#region private readonly

		private double m_cellNoiseThreshold;
		private int m_cellNoiseTime;
		private bool m_isDirty;
		private readonly ISecurityManager m_securityManager;

		#endregion private readonly

		#region private



		private int[] m_warmup = new int[2];
		private iQubeSampleRates[] m_sampleRate = new iQubeSampleRates[2];
		/// <summary>
		/// Audit entries queued by CheckSingleAuditValueForChange; PostSave forwards them and then
		/// empties the list, so it only ever holds changes from the current save.
		/// </summary>
		private List<AuditTrail.AddValueChangedEntryRequest> m_auditTrailEntries = new List<AuditTrail.AddValueChangedEntryRequest>();

		#endregion private


		#region Constructors

		public GlobalSystemSettings( EVTADOR.Settings.IPersistSettings persistSettings, ISecurityManager securityManager )
			: base( persistSettings )
		{
			if( m_logger.IsInfoEnabled ) m_logger.Info( "Entering GlobalSystemSettings" );
			try
			{
				m_securityManager = securityManager;
				Load();
				// Cleared after Load so a newly built object reports no unsaved changes, even if a
				// defaults path run during Load set the flag.
				m_isDirty = false;
			}
			finally
			{
				if( m_logger.IsInfoEnabled ) m_logger.Info( "Exiting GlobalSystemSettings" );
			}
		}



		#endregion Constructors

		#region SettingsBase

		protected override bool LoadSettings( EVTADOR.Settings.IPersistSettings persistSettings )
		{
			if( m_logger.IsInfoEnabled ) m_logger.Info( "Entering LoadSettings" );
			try
			{
				using( TimedLock.Lock( this ) )
				{
					const string sectionName = "Global";
					SettingsDecryptFunctor decrypt = Decrypt;
					try
					{
						// The third GetSetting argument is the default text for each key.
						// SampleRate is parsed case-insensitively, so "thirty" and "Thirty" give
						// the same value.
						m_sampleRate[CURRENT_VALUE] = ( iQubeSampleRates )Enum.Parse( typeof( iQubeSampleRates ), persistSettings.GetSetting( sectionName, "SampleRate", iQubeSampleRates.Thirty.ToString(), decrypt ), true );
						// Invariant culture keeps a stored "12.5" reading as 12.5 on machines
						// whose culture uses a comma as the decimal separator.
						m_cellNoiseThreshold = double.Parse( persistSettings.GetSetting( sectionName, "m_cellNoiseThreshold", CELL_NOISE_THRESHOLD.ToString( System.Globalization.CultureInfo.InvariantCulture ), decrypt ), System.Globalization.CultureInfo.InvariantCulture );
						m_cellNoiseTime = int.Parse( persistSettings.GetSetting( sectionName, "m_cellNoiseTime", CELL_NOISE_TIME.ToString( System.Globalization.CultureInfo.InvariantCulture ), decrypt ), System.Globalization.CultureInfo.InvariantCulture );
						m_warmup[CURRENT_VALUE] = int.Parse( persistSettings.GetSetting( sectionName, "m_warmup", DEFAULT_WARMUP_MINUTES.ToString( System.Globalization.CultureInfo.InvariantCulture ), decrypt ), System.Globalization.CultureInfo.InvariantCulture );
						m_isDirty = false;
					}
					catch( Exception x )
					{
						// Any parse failure returns false. Fields assigned before the failing key
						// keep their new values, and m_isDirty is left as it was. No range checks
						// run here, unlike the setters.
						m_logger.Error( x );
						return false;
					}
					return true;
				}
			}
			finally
			{
				if( m_logger.IsInfoEnabled ) m_logger.Info( "Exiting LoadSettings" );
			}
		}
		protected override void PostLoad()
		{
			if( m_logger.IsInfoEnabled ) m_logger.Info( "Entering PostLoad" );
			try
			{
				// Sets the baseline to the freshly loaded values, so the first save only audits
				// changes made after loading.
				CopyCurrentToPrevious();

				base.PostLoad();
			}
			finally
			{
				if( m_logger.IsInfoEnabled ) m_logger.Info( "Exiting PostLoad" );
			}
		}

		protected override void PostSave()
		{
			if( m_logger.IsInfoEnabled ) m_logger.Info( "Entering PostSave" );
			try
			{
				// Must run before CopyCurrentToPrevious, because after the copy the baseline
				// equals the live value and no change would be detected.
				CheckAuditValuesForChanges();
				CopyCurrentToPrevious();

				foreach( var entry in m_auditTrailEntries )
				{
					// When App.AuditTrail is null the queued entries are not sent, yet the list is
					// still cleared below, so they are lost.
					if( App.AuditTrail != null )
					{
						App.AuditTrail.AddEntry( entry );
					}
				}
				m_auditTrailEntries.Clear();

				base.PostSave();
			}
			finally
			{
				if( m_logger.IsInfoEnabled ) m_logger.Info( "Exiting PostSave" );
			}
		}

		protected override bool SaveSettings( EVTADOR.Settings.IPersistSettings persistSettings )
		{
			if( m_logger.IsInfoEnabled ) m_logger.Info( "Entering SaveSettings" );
			try
			{
				using( TimedLock.Lock( this ) )
				{
					try
					{
						const string sectionName = "Global";
						SettingsEncryptFunctor encrypt = Encrypt;
						// Keys are written one at a time. If one throws, earlier keys are already
						// written, false is returned and the dirty flag stays set.
						persistSettings.SaveSetting( sectionName, "SampleRate", m_sampleRate[CURRENT_VALUE].ToString(), encrypt );
						persistSettings.SaveSetting( sectionName, "m_cellNoiseThreshold", m_cellNoiseThreshold.ToString( System.Globalization.CultureInfo.InvariantCulture ), encrypt );
						persistSettings.SaveSetting( sectionName, "m_cellNoiseTime", m_cellNoiseTime.ToString( System.Globalization.CultureInfo.InvariantCulture ), encrypt );
						persistSettings.SaveSetting( sectionName, "m_warmup", m_warmup[CURRENT_VALUE].ToString(), encrypt );
						m_isDirty = false;
					}
					catch( Exception x )
					{
						m_logger.Error( x );
						return false;
					}
					return true;
				}
			}
			finally
			{
				if( m_logger.IsInfoEnabled ) m_logger.Info( "Exiting SaveSettings" );
			}
		}

		private void CheckAuditValuesForChanges()
		{
			if( m_logger.IsInfoEnabled ) m_logger.Info( "Entering CheckAuditValuesForChanges" );
			try
			{
				CheckSingleAuditValueForChange( m_warmup, "Warmup" );
			}
			finally
			{
				if( m_logger.IsInfoEnabled ) m_logger.Info( "Exiting CheckAuditValuesForChanges" );
			}
		}

		private void CheckSingleAuditValueForChange( Array array, string entryName )
		{
			if( m_logger.IsInfoEnabled ) m_logger.Info( "Entering CheckSingleAuditValueForChange" );
			try
			{
				// The values are boxed through Array.GetValue, so Object.Equals compares them by
				// value. For example, a baseline of 6 and a live value of 8 are unequal and queue
				// an entry "Warmup", "6" to "8".
				if( !System.Object.Equals( array.GetValue( PREVIOUS_VALUE ), array.GetValue( CURRENT_VALUE ) ) )
				{
					// Records the name of the security manager's current principal as the user who
					// made the change.
					m_auditTrailEntries.Add( new AuditTrail.AddValueChangedEntryRequest( entryName, array.GetValue( PREVIOUS_VALUE ).ToString(), array.GetValue( CURRENT_VALUE ).ToString(), m_securityManager.CurrentPrincipal.Identity.Name ) );
				}
			}
			finally
			{
				if( m_logger.IsInfoEnabled ) m_logger.Info( "Exiting CheckSingleAuditValueForChange" );
			}

		}

		private void CopyCurrentToPrevious()
		{
			if( m_logger.IsInfoEnabled ) m_logger.Info( "Entering CopyCurrentToPrevious" );
			try
			{
				m_sampleRate[PREVIOUS_VALUE] = m_sampleRate[CURRENT_VALUE] ;
				m_warmup[PREVIOUS_VALUE] = m_warmup[CURRENT_VALUE];
			}
			finally
			{
				if( m_logger.IsInfoEnabled ) m_logger.Info( "Exiting CopyCurrentToPrevious" );
			}
		}

		#endregion SettingsBase

		#region Public

		public override void LoadDefaults()
		{
			using( TimedLock.Lock( this ) )
			{
				m_sampleRate[CURRENT_VALUE] = SAMPLE_RATE;
				m_cellNoiseThreshold = CELL_NOISE_THRESHOLD;
				m_cellNoiseTime = CELL_NOISE_TIME;
				m_warmup[CURRENT_VALUE] = DEFAULT_WARMUP_MINUTES;
				// Marks the object dirty so the default values count as unsaved until SaveSettings
				// runs.
				m_isDirty = true;
			}
		}

		#endregion Public

		#region IGlobalSystemSettings

		public double CellNoiseThreshold
		{
			get
			{
				using( TimedLock.Lock( this ) )
				{
					return m_cellNoiseThreshold;
				}
			}
			set
			{
				using( TimedLock.Lock( this ) )
				{
					// The equality check comes before the range checks, so assigning the current
					// value never throws and never sets the dirty flag.
					if( m_cellNoiseThreshold == value )
					{
						return;
					}
					// Accepted range is 0 to 50 inclusive: 50 is stored, while 50.1 or -0.1 throws
					// ArgumentOutOfRangeException.
					if( value < 0 )
					{
						throw new ArgumentOutOfRangeException();
					}
					if( value > 50 )
					{
						throw new ArgumentOutOfRangeException();
					}
					m_cellNoiseThreshold = value;
					m_isDirty = true;
				}
			}
		}

		public int CellNoiseTime
		{
			get
			{
				using( TimedLock.Lock( this ) )
				{
					return m_cellNoiseTime;
				}
			}
			set
			{
				using( TimedLock.Lock( this ) )
				{
					if( m_cellNoiseTime == value )
					{
						return;
					}
					// Accepted range is 1 to 300 inclusive, so 0 throws.
					if( value < 1 )
					{
						throw new ArgumentOutOfRangeException();
					}
					if( value > 300 )
					{
						throw new ArgumentOutOfRangeException();
					}
					m_cellNoiseTime = value;
					m_isDirty = true;
				}
			}
		}

		public bool IsDirty
		{
			get
			{
				// Read without taking the TimedLock, unlike the other accessors.
				return m_isDirty;
			}
		}

		public iQubeSampleRates SampleRate
		{
			get
			{
				using( TimedLock.Lock( this ) )
				{
					return m_sampleRate[CURRENT_VALUE];
				}
			}
			set
			{
				using( TimedLock.Lock( this ) )
				{
					if( m_sampleRate[CURRENT_VALUE] == value )
					{
						return;
					}
					m_sampleRate[CURRENT_VALUE] = value;
					m_isDirty = true;
				}
			}
		}


		public int Warmup
		{
			get
			{
				using( TimedLock.Lock( this ) )
				{
					return m_warmup[CURRENT_VALUE];
				}
			}
			set
			{
				using( TimedLock.Lock( this ) )
				{
					if( m_warmup[CURRENT_VALUE] == value )
					{
						return;
					}
					if( value < 0 )
					{
						throw new ArgumentOutOfRangeException();
					}
					// The upper bound is CELL_NOISE_TIME, which is 10, so warmup accepts 0 to 10:
					// 10 is stored and 11 throws.
					if( value > CELL_NOISE_TIME )
					{
						throw new ArgumentOutOfRangeException();
					}
					m_warmup[CURRENT_VALUE] = value;
					m_isDirty = true;
				}
			}
		}
		#endregion IGlobalSystemSettings




	}
}
