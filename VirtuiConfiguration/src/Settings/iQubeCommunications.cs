/*
 * Holds the iQube communication parameters (baud rate, parity, stop bits, terminator, echo,
 * end-of-line delay, address, prefix, postfix and stream format) and persists them as strings in
 * the "iQubeCommunications" section. LoadSettings reads each key, passing the matching constant's
 * text as the default. SaveSettings writes the same keys back in the same order. LoadDefaults puts
 * every field back to its constant and marks the object dirty. The setters take the TimedLock on
 * this instance, perform no range validation, and set m_isDirty only when the new value differs
 * from the stored one. The constructor loads on creation and then clears the dirty flag.
 */
using System;
using EVTADOR.Threading;
using EVTADOR.Settings;

namespace EVTADOR.VIRTUi.Settings
{
	public class iQubeCommunications : EVTADOR.Settings.SettingsBase
	{
		private static readonly log4net.ILog m_logger = log4net.LogManager.GetLogger( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType );

		private const int ADDRESS = 0;
		private const int BAUD_RATE = 115200;
		private const iQubeEcho ECHO = iQubeEcho.ON;
		private const int END_OF_LINE_DELAY = 0;
		private const iQubeParity PARITY = iQubeParity.None;
		private const int POSTFIX = 3;
		private const int PREFIX = 2;
		private const iQubeStopBits STOP_BITS = iQubeStopBits.One;
		/// <summary>
		/// Default stream format template. It is stored and loaded as text without any parsing or
		/// validation.
		/// </summary>
		private const string STREAM_FORMAT = "<POL><W7.><UNIT><G/N><S><D>";
		private const iQubeTerminators TERMINATOR = iQubeTerminators.CRLF;

		private int m_address;
		private int m_baudRate;
		private iQubeEcho m_echo;
		private int m_endOfLineDelay;
		private bool m_isDirty;
		private iQubeParity m_parityBits;
		private int m_postfix;
		private int m_prefix;
		private iQubeStopBits m_stopBits;
		private string m_streamFormat;
		private iQubeTerminators m_terminator;

		#region Constructors

		public iQubeCommunications( EVTADOR.Settings.IPersistSettings persistSettings )
			: base( persistSettings )
		{
			if( m_logger.IsInfoEnabled ) m_logger.Info( "Entering iQubeCommunications" );
			try
			{
				Load();
				// Cleared after Load so a new object starts clean, even if LoadDefaults ran during
				// Load and set the flag.
				m_isDirty = false;
			}
			finally
			{
				if( m_logger.IsInfoEnabled ) m_logger.Info( "Exiting iQubeCommunications" );
			}

		}

		#endregion Constructors

		#region SettingsBase

		protected override bool LoadSettings( IPersistSettings persistSettings )
		{
			if( m_logger.IsInfoEnabled ) m_logger.Info( "Entering LoadSettings" );
			try
			{
				using( TimedLock.Lock( this ) )
				{
					const string sectionName = "iQubeCommunications";
					SettingsDecryptFunctor decrypt = Decrypt;
					try
					{
						// Parsed with invariant culture to match the invariant text that
						// SaveSettings writes, so a stored "115200" round-trips regardless of the
						// machine's culture.
						m_baudRate = int.Parse( persistSettings.GetSetting( sectionName, "m_baudRate", BAUD_RATE.ToString( System.Globalization.CultureInfo.InvariantCulture ), decrypt ), System.Globalization.CultureInfo.InvariantCulture );
						// Unlike SampleRate in GlobalSystemSettings, these Enum.Parse calls are
						// case-sensitive, so the stored text must match a member name's case
						// exactly. Enum.Parse also accepts a numeric string, even one that is not
						// a defined member.
						m_parityBits = ( iQubeParity )Enum.Parse( typeof( iQubeParity ), persistSettings.GetSetting( sectionName, "m_parityBits", iQubeParity.None.ToString(), decrypt ) );
						m_stopBits = ( iQubeStopBits )Enum.Parse( typeof( iQubeStopBits ), persistSettings.GetSetting( sectionName, "m_stopBits", iQubeStopBits.One.ToString(), decrypt ) );
						m_terminator = ( iQubeTerminators )Enum.Parse( typeof( iQubeTerminators ), persistSettings.GetSetting( sectionName, "m_terminator", iQubeTerminators.CRLF.ToString(), decrypt ) );
						m_echo = ( iQubeEcho )Enum.Parse( typeof( iQubeEcho ), persistSettings.GetSetting( sectionName, "m_echo", iQubeEcho.ON.ToString(), decrypt ) );
						m_endOfLineDelay = int.Parse( persistSettings.GetSetting( sectionName, "m_endOfLineDelay", END_OF_LINE_DELAY.ToString( System.Globalization.CultureInfo.InvariantCulture ), decrypt ), System.Globalization.CultureInfo.InvariantCulture );
						m_address = int.Parse( persistSettings.GetSetting( sectionName, "m_address", ADDRESS.ToString( System.Globalization.CultureInfo.InvariantCulture ), decrypt ), System.Globalization.CultureInfo.InvariantCulture );
						m_prefix = int.Parse( persistSettings.GetSetting( sectionName, "m_prefix", PREFIX.ToString( System.Globalization.CultureInfo.InvariantCulture ), decrypt ), System.Globalization.CultureInfo.InvariantCulture );
						m_postfix = int.Parse( persistSettings.GetSetting( sectionName, "m_postfix", POSTFIX.ToString( System.Globalization.CultureInfo.InvariantCulture ), decrypt ), System.Globalization.CultureInfo.InvariantCulture );
						// The stream format is taken as the raw string, so this key is the only
						// one with no parse step that can throw.
						m_streamFormat = persistSettings.GetSetting( sectionName, "m_streamFormat", STREAM_FORMAT, decrypt );
						m_isDirty = false;
					}
					catch( System.Exception x )
					{
						// Returning false leaves every field assigned before the failing key with
						// its new value, and m_isDirty unchanged.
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
		protected override bool SaveSettings( EVTADOR.Settings.IPersistSettings persistSettings )
		{
			if( m_logger.IsInfoEnabled ) m_logger.Info( "Entering SaveSettings" );
			try
			{
				using( TimedLock.Lock( this ) )
				{
					try
					{
						const string sectionName = "iQubeCommunications";
						SettingsEncryptFunctor encrypt = Encrypt;
						// Numbers are written with invariant culture and enums by member name,
						// which is the form LoadSettings expects. A failure partway through leaves
						// the earlier keys written and returns false.
						persistSettings.SaveSetting( sectionName, "m_baudRate", m_baudRate.ToString( System.Globalization.CultureInfo.InvariantCulture ), encrypt );
						persistSettings.SaveSetting( sectionName, "m_parityBits", m_parityBits.ToString(), encrypt );
						persistSettings.SaveSetting( sectionName, "m_stopBits", m_stopBits.ToString(), encrypt );
						persistSettings.SaveSetting( sectionName, "m_terminator", m_terminator.ToString(), encrypt );
						persistSettings.SaveSetting( sectionName, "m_echo", m_echo.ToString(), encrypt );
						persistSettings.SaveSetting( sectionName, "m_endOfLineDelay", m_endOfLineDelay.ToString( System.Globalization.CultureInfo.InvariantCulture ), encrypt );
						persistSettings.SaveSetting( sectionName, "m_address", m_address.ToString( System.Globalization.CultureInfo.InvariantCulture ), encrypt );
						persistSettings.SaveSetting( sectionName, "m_prefix", m_prefix.ToString( System.Globalization.CultureInfo.InvariantCulture ), encrypt );
						persistSettings.SaveSetting( sectionName, "m_postfix", m_postfix.ToString( System.Globalization.CultureInfo.InvariantCulture ), encrypt );
						persistSettings.SaveSetting( sectionName, "m_streamFormat", m_streamFormat, encrypt );
						m_isDirty = false;
					}
					catch( System.Exception x )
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

		#endregion SettingsBase

		#region Public

		public override void LoadDefaults()
		{
			if( m_logger.IsInfoEnabled ) m_logger.Info( "Entering LoadDefaults" );
			try
			{
				using( TimedLock.Lock( this ) )
				{
					m_baudRate = BAUD_RATE;
					m_parityBits = PARITY;
					m_stopBits = STOP_BITS;
					m_terminator = TERMINATOR;
					m_echo = ECHO;
					m_endOfLineDelay = END_OF_LINE_DELAY;
					m_address = ADDRESS;
					m_prefix = PREFIX;
					m_postfix = POSTFIX;
					m_streamFormat = STREAM_FORMAT;
					// Defaults count as unsaved changes until SaveSettings succeeds and clears
					// this flag.
					m_isDirty = true;
				}
			}
			finally
			{
				if( m_logger.IsInfoEnabled ) m_logger.Info( "Exiting LoadDefaults" );
			}
		}

		#endregion Public

		#region IIQubeCommunications

		public int Address
		{
			get
			{
				using( TimedLock.Lock( this ) )
				{
					return m_address;
				}
			}
			set
			{
				using( TimedLock.Lock( this ) )
				{
					// No range check: any int is accepted and persisted as it is, and an equal
					// value returns early without marking the object dirty.
					if( m_address == value )
					{
						return;
					}
					m_address = value;
					m_isDirty = true;
				}
			}
		}

		public int BaudRate
		{
			get
			{
				using( TimedLock.Lock( this ) )
				{
					return m_baudRate;
				}
			}
			set
			{
				using( TimedLock.Lock( this ) )
				{
					if( m_baudRate == value )
					{
						return;
					}
					m_baudRate = value;
					m_isDirty = true;
				}
			}
		}

		public iQubeEcho Echo
		{
			get
			{
				using( TimedLock.Lock( this ) )
				{
					return m_echo;
				}
			}
			set
			{
				using( TimedLock.Lock( this ) )
				{
					if( m_echo == value )
					{
						return;
					}
					m_echo = value;
					m_isDirty = true;
				}
			}
		}

		public int EndOfLineDelay
		{
			get
			{
				using( TimedLock.Lock( this ) )
				{
					return m_endOfLineDelay;
				}
			}
			set
			{
				using( TimedLock.Lock( this ) )
				{
					if( m_endOfLineDelay == value )
					{
						return;
					}
					m_endOfLineDelay = value;
					m_isDirty = true;
				}
			}
		}

		public bool IsDirty
		{
			get
			{
				// Read without taking the TimedLock, unlike every other property in this class.
				return m_isDirty;
			}
		}

		public iQubeParity ParityBits
		{
			get
			{
				using( TimedLock.Lock( this ) )
				{
					return m_parityBits;
				}
			}
			set
			{
				using( TimedLock.Lock( this ) )
				{
					if( m_parityBits == value )
					{
						return;
					}
					m_parityBits = value;
					m_isDirty = true;
				}
			}
		}

		public int Postfix
		{
			get
			{
				using( TimedLock.Lock( this ) )
				{
					return m_postfix;
				}
			}
			set
			{
				using( TimedLock.Lock( this ) )
				{
					if( m_postfix == value )
					{
						return;
					}
					m_postfix = value;
					m_isDirty = true;
				}
			}
		}

		public int Prefix
		{
			get
			{
				using( TimedLock.Lock( this ) )
				{
					return m_prefix;
				}
			}
			set
			{
				using( TimedLock.Lock( this ) )
				{
					if( m_prefix == value )
					{
						return;
					}
					m_prefix = value;
					m_isDirty = true;
				}
			}
		}

		public iQubeStopBits StopBits
		{
			get
			{
				using( TimedLock.Lock( this ) )
				{
					return m_stopBits;
				}
			}
			set
			{
				using( TimedLock.Lock( this ) )
				{
					if( m_stopBits == value )
					{
						return;
					}
					m_stopBits = value;
					m_isDirty = true;
				}
			}
		}

		public string StreamFormat
		{
			get
			{
				using( TimedLock.Lock( this ) )
				{
					return m_streamFormat;
				}
			}
			set
			{
				using( TimedLock.Lock( this ) )
				{
					// String == compares content, so assigning an equal copy of the current format
					// leaves the dirty flag untouched.
					if( m_streamFormat == value )
					{
						return;
					}
					m_streamFormat = value;
					m_isDirty = true;
				}
			}
		}

		public iQubeTerminators Terminator
		{
			get
			{
				using( TimedLock.Lock( this ) )
				{
					return m_terminator;
				}
			}
			set
			{
				using( TimedLock.Lock( this ) )
				{
					if( m_terminator == value )
					{
						return;
					}
					m_terminator = value;
					m_isDirty = true;
				}
			}
		}

		#endregion IIQubeCommunications
	}
}
