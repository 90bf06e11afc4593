/*
 * Pushes the settings held by the settings manager to an indicator as text commands, one per
 * setting. Each command is built by PrepareOutgoingCommand and sent by SendImmediateCommand, whose
 * bool result marks success. The public Send runs the private section methods in a fixed order:
 * fixed configuration, master/slave links and general settings first, then load cells, scales,
 * communications, calibration, digital I/O, setpoints and diagnostics as the caller's flags
 * select. A section runs only while all earlier ones succeeded. Numbers are written with the
 * invariant culture, so the text sent does not depend on the machine's locale.
 */
using log4net;
using EVTADOR.VIRTUi.Communications;
using EVTADOR.VIRTUi.Settings;
using System;
using System.Globalization;
using System.Reflection;

namespace EVTADOR.VIRTUi
{
	/// <summary>
	/// Holds no state of its own beyond the three collaborators. Each call to Send reads the
	/// settings manager afresh, so changes made between calls are picked up by the next call.
	/// </summary>
	public class ConfigurationSender : IConfigurationSender
	{
		#region Fields (2) 

		/// <summary>
		/// One logger per class, named after the declaring type. Every method here logs its entry
		/// and exit at Info level, and only when IsInfoEnabled is true.
		/// </summary>
		private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// One of the three values, along with the empty string and "0", that
		/// SendMasterSlaveCommunications treats as "no slave configured". The comparison ignores
		/// case.
		/// </summary>
		private const string EMPTY_ID_00000000 = "00000000";
		private const string EMPTY_ID_0 = "0";
		/// <summary>
		/// Set once in the constructor and never reassigned. All sending goes through this object.
		/// </summary>
		private readonly IIndicatorCommunications m_communications;
		/// <summary>
		/// Read only by SendCommunications, to choose which indicator port carries the stream
		/// settings.
		/// </summary>
		private readonly ICommunicationsSettings m_communicationsSettings;
		/// <summary>
		/// Source of every value sent. The section methods index its per-scale and per-cell lists
		/// by a zero-based position.
		/// </summary>
		private readonly ISettingsManager m_settingsManager;

		#endregion Fields 

		#region Constructors (1) 
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="communications"></param>
		/// <param name="settingsManager"></param>
		/// <param name="communicationsSettings"></param>
		public ConfigurationSender(IIndicatorCommunications communications, ISettingsManager settingsManager, ICommunicationsSettings communicationsSettings)
		{
			// The same entry/exit logging pattern is used in every method. The exit message sits
			// in a finally block, so it is written even when the body throws.
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering ConfigurationSender");
			}

			try
			{
				// All three arguments are checked before any field is assigned. A null argument
				// throws, so no instance ever exists with a null collaborator.
				if (null == communications)
				{
					throw new ArgumentNullException("communications can not be null.");
				}

				if (null == settingsManager)
				{
					throw new ArgumentNullException("settingsManager can not be null.");
				}

				if (null == communicationsSettings)
				{
					throw new ArgumentNullException("communicationsSettings can not be null.");
				}

				// Reached only after all three null checks have passed.
				m_communications = communications;
				m_settingsManager = settingsManager;
				m_communicationsSettings = communicationsSettings;
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting ConfigurationSender");
				}
			}
		}

		#endregion Constructors 

		#region Methods (9) 


		// Private Methods (9) 
		private bool SendCalibration()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering SendCalibration");
			}

			try
			{
				// Runs in two phases: scale calibration for SC1 to SC4, then load cell trim, zero
				// and sample for LC1 to LC16. The second phase starts only if the first ended
				// without a failure, so a failure anywhere stops all later commands.
				bool retValue = true;
				// The loop index is zero-based while the indicator numbers scales from one. When i
				// is 0 the commands read "SC1...", and ScaleSettings needs at least four entries.
				for (int i = 0; i < 4; i++)
				{
					// Calibration weight value.
					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.WVAL={1}", i + 1, m_settingsManager.ScaleSettings[i].CalibrationWeightValue.ToString(CultureInfo.InvariantCulture))));
					// A break here leaves the scale loop with retValue false. The check after the
					// loop then skips the whole load cell phase.
					if (false == retValue)
					{
						break;
					}

					// Zero coefficient.
					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.CD={1}", i + 1, m_settingsManager.ScaleSettings[i].ZeroCoefficient.ToString(CultureInfo.InvariantCulture))));
					if (false == retValue)
					{
						break;
					}

					// Span coefficient.
					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.CW={1}", i + 1, m_settingsManager.ScaleSettings[i].SpanCoefficient.ToString(CultureInfo.InvariantCulture))));
					if (false == retValue)
					{
						break;
					}

					// Temporary zero.
					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.T.CZ={1}", i + 1, m_settingsManager.ScaleSettings[i].TemporaryZero.ToString(CultureInfo.InvariantCulture))));
					if (false == retValue)
					{
						break;
					}

					// Calibration multiplier.
					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.CALMULT={1}", i + 1, m_settingsManager.ScaleSettings[i].CalibrationMultiplier.ToString(CultureInfo.InvariantCulture))));
					if (false == retValue)
					{
						break;
					}

					// Linear correction count 1.
					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.WLIN.W1={1}", i + 1, m_settingsManager.ScaleSettings[i].LinearCounts1.ToString(CultureInfo.InvariantCulture))));
					if (false == retValue)
					{
						break;
					}

					// Linear correction count 2.
					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.WLIN.W2={1}", i + 1, m_settingsManager.ScaleSettings[i].LinearCounts2.ToString(CultureInfo.InvariantCulture))));
					if (false == retValue)
					{
						break;
					}

					// Linear correction count 3.
					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.WLIN.W3={1}", i + 1, m_settingsManager.ScaleSettings[i].LinearCounts3.ToString(CultureInfo.InvariantCulture))));
					if (false == retValue)
					{
						break;
					}

					// Linear correction count 4.
					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.WLIN.W4={1}", i + 1, m_settingsManager.ScaleSettings[i].LinearCounts4.ToString(CultureInfo.InvariantCulture))));
					if (false == retValue)
					{
						break;
					}

					// Linear correction count 5.
					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.WLIN.W5={1}", i + 1, m_settingsManager.ScaleSettings[i].LinearCounts5.ToString(CultureInfo.InvariantCulture))));
					if (false == retValue)
					{
						break;
					}

					// Linear correction mass 1.
					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.WLIN.V1={1}", i + 1, m_settingsManager.ScaleSettings[i].LinearWeight1.ToString(CultureInfo.InvariantCulture))));
					if (false == retValue)
					{
						break;
					}

					// Linear correction mass 2.
					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.WLIN.V2={1}", i + 1, m_settingsManager.ScaleSettings[i].LinearWeight2.ToString(CultureInfo.InvariantCulture))));
					if (false == retValue)
					{
						break;
					}

					// Linear correction mass 3.
					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.WLIN.V3={1}", i + 1, m_settingsManager.ScaleSettings[i].LinearWeight3.ToString(CultureInfo.InvariantCulture))));
					if (false == retValue)
					{
						break;
					}

					// Linear correction mass 4.
					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.WLIN.V4={1}", i + 1, m_settingsManager.ScaleSettings[i].LinearWeight4.ToString(CultureInfo.InvariantCulture))));
					if (false == retValue)
					{
						break;
					}

					// Linear correction mass 5.
					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.WLIN.V5={1}", i + 1, m_settingsManager.ScaleSettings[i].LinearWeight5.ToString(CultureInfo.InvariantCulture))));
					if (false == retValue)
					{
						break;
					}
				}

				// Only entered when all sixty scale commands (4 scales × 15) succeeded.
				if (retValue)
				{
					// LC1 to LC16 come from LoadCellSettingsList positions 0 to 15, so the list
					// needs at least sixteen entries.
					for (int i = 0; i < 16; i++)
					{
						// Load cell trim.
						retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("LC{0}.TRIM={1}", i + 1, m_settingsManager.LoadCellSettingsList[i].Trim.ToString(CultureInfo.InvariantCulture))));
						if (false == retValue)
						{
							break;
						}

						// Load cell zero.
						retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("LC{0}.ZERO={1}", i + 1, m_settingsManager.LoadCellSettingsList[i].Zero.ToString(CultureInfo.InvariantCulture))));
						if (false == retValue)
						{
							break;
						}

						// Load cell sample.
						retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("LC{0}.SAMPLE={1}", i + 1, m_settingsManager.LoadCellSettingsList[i].Samples)));
						if (!retValue)
						{
							break;
						}
					}
				}

				// True only if all 108 commands succeeded: 60 for the scales plus 48 for the load
				// cells (16 × 3). Otherwise the result is false, and nothing after the first
				// failure is sent.
				return retValue;
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting SendCalibration");
				}
			}
		}
		
		private bool SendCommunications()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering SendCommunications");
			}

			try
			{
				// Starts true so the chained && sends below begin sending. Once a send returns
				// false, every later && send in this method is skipped.
				bool retValue = true;

				string shellPortName;

				// RS232 and FIBER both pick COM2, and any other communication type picks COM1.
				// That choice also decides below whether COM3 is configured and which streaming
				// target each scale gets.
				if ((ScaleCommunicationTypes.RS232 == m_communicationsSettings.ScaleCommunicationType) || (ScaleCommunicationTypes.FIBER == m_communicationsSettings.ScaleCommunicationType))
				{
					shellPortName = "COM2";
				}
				else
				{
					shellPortName = "COM1";
				}

				// Each command here is sent only while every earlier command has succeeded, so
				// the first failure is kept.
				retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("{0}.BAUD={1}", shellPortName, m_settingsManager.iQubeCommunications.BaudRate)));
				retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("{0}.ADDRESS={1}", shellPortName, m_settingsManager.iQubeCommunications.Address)));
				retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("{0}.BITS={1}", shellPortName, m_settingsManager.iQubeCommunications.ParityBits.FromMember())));
				// The port checksum is switched off with a fixed value rather than a setting, just
				// as the stream checksum is two lines below.
				retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("{0}.CHECK=OFF", shellPortName)));
				retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("{0}.ECHO={1}", shellPortName, m_settingsManager.iQubeCommunications.Echo.FromMember())));
				retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("{0}.EOLDLY={1}", shellPortName, m_settingsManager.iQubeCommunications.EndOfLineDelay)));

                // Must turn checksum off.
                retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("{0}.STRM.CHECK=OFF", shellPortName)));

				retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("{0}.STRM.PREF={1}", shellPortName, m_settingsManager.iQubeCommunications.Prefix)));
				retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("{0}.STRM.POST={1}", shellPortName, m_settingsManager.iQubeCommunications.Postfix)));
				retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("{0}.SBITS={1}", shellPortName, m_settingsManager.iQubeCommunications.StopBits.FromMember())));
				retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("{0}.TERMIN={1}", shellPortName, m_settingsManager.iQubeCommunications.Terminator.FromMember())));
				// Defines stream format 4 from the settings. It is sent before the loop below,
				// which points each scale's SFMT at FMT4.
				retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("FMT4={0}", m_settingsManager.iQubeCommunications.StreamFormat)));

				// Set each scale to use transmit format 4.
				for (int i = 0; i < 4; i++)
				{
					// If retValue is already false, the && skips the send and the break leaves the
					// loop at once. No further scale commands go out.
					retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.SFMT=FMT4", i + 1)));
					if (false == retValue)
					{
						break;
					}
				}

				// shellPortName can only be COM1 or COM2 at this point. This branch therefore runs
				// exactly when the type is RS232 or FIBER, and it gives COM3 the same serial
				// settings as COM2.
				if (0 == string.Compare(shellPortName, "COM2", ignoreCase: true))
				{
					// COM3 gets the same baud, address, bits, echo, delay, prefix, postfix, stop
					// bits and terminator values as COM2. No FMT4 or SFMT command is repeated,
					// because those are set per indicator and per scale rather than per port.
					retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("{0}.BAUD={1}", "COM3", m_settingsManager.iQubeCommunications.BaudRate)));
					retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("{0}.ADDRESS={1}", "COM3", m_settingsManager.iQubeCommunications.Address)));
					retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("{0}.BITS={1}", "COM3", m_settingsManager.iQubeCommunications.ParityBits.FromMember())));
					retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("{0}.CHECK=OFF", "COM3")));
					retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("{0}.ECHO={1}", "COM3", m_settingsManager.iQubeCommunications.Echo.FromMember())));
					retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("{0}.EOLDLY={1}", "COM3", m_settingsManager.iQubeCommunications.EndOfLineDelay)));
                    retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("{0}.STRM.CHECK=OFF", "COM3")));
                    retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("{0}.STRM.PREF={1}", "COM3", m_settingsManager.iQubeCommunications.Prefix)));
					retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("{0}.STRM.POST={1}", "COM3", m_settingsManager.iQubeCommunications.Postfix)));
					retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("{0}.SBITS={1}", "COM3", m_settingsManager.iQubeCommunications.StopBits.FromMember())));
					retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("{0}.TERMIN={1}", "COM3", m_settingsManager.iQubeCommunications.Terminator.FromMember())));

					// At least one scale must be enabled for streaming.
					for (int i = 0; i < 4; i++)
					{
						// Scales whose EnableStreaming is false send nothing. If none of the four
						// is enabled, no STREAM command goes out and retValue is left as it was.
						if (m_settingsManager.ScaleSettings[i].EnableStreaming)
						{
							// Example: with only scale 2 enabled, the single command sent is
							// "SC2.STREAM=COM2&3".
							retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.STREAM=COM2&3", i + 1)));
							if (false == retValue)
							{
								break;
							}
						}
					}
				}
				else
				{
					// At least one scale must be enabled for streaming.
					for (int i = 0; i < 4; i++)
					{
						if (m_settingsManager.ScaleSettings[i].EnableStreaming)
						{
							// Example: with scales 1 and 4 enabled, this sends "SC1.STREAM=COM1"
							// and then "SC4.STREAM=COM1".
							retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.STREAM=COM1", i + 1)));
							if (false == retValue)
							{
								break;
							}
						}
					}
				}

				// False if any command failed. Because of the && chaining, the commands after the
				// first failure were not sent.
				return retValue;
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting SendCommunications");
				}
			}
		}

		private bool SendDiagnostics()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering SendDiagnostics");
			}

			try
			{
				// Each of SC1 to SC4 gets fourteen diagnostic commands, read from Diagnostics
				// positions 0 to 3. Two indicator-wide noise commands follow, for 58 commands when
				// nothing fails.
				bool retValue = true;

				for (int i = 0; i < 4; i++)
				{
					// Enable flags are sent as the words ON and OFF. Ranges and thresholds go
					// through the invariant culture, while times are formatted by string.Format
					// directly.
					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.DIA.ZREF={1}", i + 1, m_settingsManager.Diagnostics[i].ZeroReferenceEnable ? "ON" : "OFF")));
					if (false == retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.DIA.ZREF.RANGE={1}", i + 1, m_settingsManager.Diagnostics[i].ZeroReferenceRange.ToString(CultureInfo.InvariantCulture))));
					if (false == retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.DIA.ZREF.TIME={1}", i + 1, m_settingsManager.Diagnostics[i].ZeroReferenceTime)));
					if (false == retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.DIA.ZREF.THRESH={1}", i + 1, m_settingsManager.Diagnostics[i].ZeroReferenceThreshold.ToString(CultureInfo.InvariantCulture))));
					if (false == retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.DIA.UNBAL={1}", i + 1, m_settingsManager.Diagnostics[i].CellBalanceEnable ? "ON" : "OFF")));
					if (false == retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.DIA.UNBAL.RANGE={1}", i + 1, m_settingsManager.Diagnostics[i].CellBalanceRange.ToString(CultureInfo.InvariantCulture))));
					if (false == retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.DIA.UNBAL.THRESH={1}", i + 1, m_settingsManager.Diagnostics[i].CellBalanceThreshold.ToString(CultureInfo.InvariantCulture))));
					if (false == retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.DIA.DRIFT={1}", i + 1, m_settingsManager.Diagnostics[i].CellDriftEnable ? "ON" : "OFF")));
					if (false == retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.DIA.DRIFT.RANGE={1}", i + 1, m_settingsManager.Diagnostics[i].CellDriftRange.ToString(CultureInfo.InvariantCulture))));
					if (false == retValue)
					{
						break;
					}
					
					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.DIA.DRIFT.THRESH={1}", i + 1, m_settingsManager.Diagnostics[i].CellDriftThreshold.ToString(CultureInfo.InvariantCulture))));
					if (false == retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.DIA.DRIFT.TIME={1}", i + 1, m_settingsManager.Diagnostics[i].CellDriftTime)));
					if (false == retValue)
					{
						break;
					}

					// Per scale, noise has only an on/off switch. Its threshold and time are
					// indicator-wide and are sent once after the loop.
					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.DIA.NOISE={1}", i + 1, m_settingsManager.Diagnostics[i].CellNoiseEnable ? "ON" : "OFF")));
					if (false == retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.DIA.OVERLOAD={1}", i + 1, m_settingsManager.Diagnostics[i].ScaleOverloadThreshold.ToString(CultureInfo.InvariantCulture))));
					if (false == retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.DIA.UNDERLOAD={1}", i + 1, m_settingsManager.Diagnostics[i].ScaleUnderloadThreshold.ToString(CultureInfo.InvariantCulture))));
					if (false == retValue)
					{
						break;
					}
				}

                // Sent only if the per-scale loop finished without a failure. The && also skips
                // the TIME command if the THRESH command fails.
                retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("DIA.NOISE.THRESH={0}", m_settingsManager.GlobalSettings.CellNoiseThreshold.ToString(CultureInfo.InvariantCulture))));
                retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("DIA.NOISE.TIME={0}", m_settingsManager.GlobalSettings.CellNoiseTime)));

				return retValue;
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting SendDiagnostics");
				}
			}
		}

		private bool SendDigitalIO()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering SendDigitalIO");
			}

			try
			{
				bool retValue = true;

				// Digital I/O points are numbered DIGIO1 to DIGIO4 on the indicator but fetched by
				// zero-based index. For example, GetIOType(2) feeds "DIGIO3=...".
				for (int i = 0; i < 4; i++)
				{
					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("DIGIO{0}={1}", i + 1, m_settingsManager.DigitalIOSettings.GetIOType(i).FromMember())));
					if (false == retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("DIGIO{0}.SCALE={1}", i + 1, m_settingsManager.DigitalIOSettings.GetIOScaleSource(i).FromMember())));
					if (false == retValue)
					{
						break;
					}
				}

				return retValue;
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting SendDigitalIO");
				}
			}
		}

		private bool SendFixedConfiguration()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering SendFixedConfiguration");
			}

			try
			{
				bool retValue = true;

				// FMT3 is the fixed print format that every scale's PFMT points at below. It is
				// sent first, and a failure here is kept as the result.
				retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand("FMT3=<SC><POL><W7.><T7.><UNIT><G/N><S><D>"));

				// Turns streaming off for SC1 to SC4 and points their print format at FMT3. A
				// failed FMT3 send makes every && here skip its command.
				for (int i = 0; i < 4; i++)
				{
					// Streaming is switched back on only in SendCommunications. When Send runs
					// with includeStandard false, every scale's stream stays off after this call.
					retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.STREAM=OFF", i + 1)));
					if (false == retValue)
					{
						break;
					}

					retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.PFMT=FMT3", i + 1)));
					if (false == retValue)
					{
						break;
					}
				}

				// COM1 to COM3 get fixed P.POST and P.PREF values that are not read from any
				// setting. Both commands for a port go out before the next port.
				for (int i = 0; i < 3; i++)
				{
					retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("COM{0}.P.POST=3", i + 1)));
					if (false == retValue)
					{
						break;
					}

					retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("COM{0}.P.PREF=2", i + 1)));
					if (false == retValue)
					{
						break;
					}
				}

				return retValue;
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting SendFixedConfiguration");
				}
			}
		}

		private bool SendGeneralSettings()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering SendGeneralSettings");
			}

			try
			{
				// The && short-circuits, so WARMUP is sent only after SMPRAT succeeded. The result
				// is true only when both succeed.
				return (m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SMPRAT={0}", m_settingsManager.GlobalSettings.SampleRate.FromMember()))) && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("WARMUP={0}", m_settingsManager.GlobalSettings.Warmup))));
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting SendGeneralSettings");
				}
			}
		}

		private bool SendLoadCells()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering SendLoadCells");
			}

			try
			{
				bool retValue = true;

				for (int i = 0; i < 16; i++)
				{
					// Name and serial number are sent only when non-empty. An empty value sends no
					// command, so this call does not change the indicator's value for that cell.
					// The Length check needs the value to be non-null.
					String value = m_settingsManager.LoadCellSettingsList[i].Name;
					if (0 < value.Length)
					{
						retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("LC{0}.ID={1}", i + 1, value)));
						if (!retValue)
						{
							break;
						}
					}

					value = m_settingsManager.LoadCellSettingsList[i].SerialNumber;
					if (0 < value.Length)
					{
						retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("LC{0}.SRLNUM={1}", i + 1, value)));
						if (!retValue)
						{
							break;
						}
					}

					// Capacity and sensitivity are sent for each of the sixteen cells. A failure
					// breaks out of the loop, leaving all later cells untouched.
					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("LC{0}.CAPACITY={1}", i + 1, m_settingsManager.LoadCellSettingsList[i].Capacity.ToString(CultureInfo.InvariantCulture))));
					if (!retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("LC{0}.SENS={1}", i + 1, m_settingsManager.LoadCellSettingsList[i].Sensitivity.ToString(CultureInfo.InvariantCulture))));
					if (!retValue)
					{
						break;
					}
				}

				return retValue;
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting SendLoadCells");
				}
			}
		}

		private bool SendMasterSlaveCommunications()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering SendMasterSlaveCommunications");
			}

			try
			{
				// Starts true, so a configuration with no valid slave IDs sends no MS commands
				// except the rescan and returns true. An ID counts as absent when it equals "",
				// "0" or "00000000", ignoring case.
				bool retValue = true;

				// Validate the serial numbers.
				if ((0 != string.Compare(m_settingsManager.MasterSlaveSettings.SlaveOneID, "", ignoreCase: true)) && (0 != string.Compare(m_settingsManager.MasterSlaveSettings.SlaveTwoID, "", ignoreCase: true)) && (0 != string.Compare(m_settingsManager.MasterSlaveSettings.SlaveThreeID, "", ignoreCase: true)) && (0 != string.Compare(m_settingsManager.MasterSlaveSettings.SlaveOneID, "0", ignoreCase: true)) && (0 != string.Compare(m_settingsManager.MasterSlaveSettings.SlaveTwoID, "0", ignoreCase: true)) && (0 != string.Compare(m_settingsManager.MasterSlaveSettings.SlaveThreeID, "0", ignoreCase: true)) && (0 != string.Compare(m_settingsManager.MasterSlaveSettings.SlaveOneID, EMPTY_ID_00000000, ignoreCase: true)) && (0 != string.Compare(m_settingsManager.MasterSlaveSettings.SlaveTwoID, EMPTY_ID_00000000, ignoreCase: true)) && (0 != string.Compare(m_settingsManager.MasterSlaveSettings.SlaveThreeID, EMPTY_ID_00000000, ignoreCase: true)))
				{
					// Sent only when all three slave IDs are present. If, say, SlaveTwoID is "0",
					// these three ADDR commands are skipped, but the MS1 and MS3 lines below still
					// go out.
					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand("MS1.ADDR=1"));
					retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand("MS2.ADDR=1"));
					retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand("MS3.ADDR=1"));
                }

                // Each slave is handled independently. Its command is "MS1", "MS2" or "MS3"
                // followed by the ID and the address, separated by spaces.
                if ((0 != string.Compare(m_settingsManager.MasterSlaveSettings.SlaveOneID, "", ignoreCase: true)) && (0 != string.Compare(m_settingsManager.MasterSlaveSettings.SlaveOneID, "0", ignoreCase: true)) && (0 != string.Compare(m_settingsManager.MasterSlaveSettings.SlaveOneID, EMPTY_ID_00000000, ignoreCase: true)))
				{
					retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("MS1 {0} {1}", m_settingsManager.MasterSlaveSettings.SlaveOneID, m_settingsManager.MasterSlaveSettings.SlaveOneAddress)));
                }

                if ((0 != string.Compare(m_settingsManager.MasterSlaveSettings.SlaveTwoID, "", ignoreCase: true)) && (0 != string.Compare(m_settingsManager.MasterSlaveSettings.SlaveTwoID, "0", ignoreCase: true)) && (0 != string.Compare(m_settingsManager.MasterSlaveSettings.SlaveTwoID, EMPTY_ID_00000000, ignoreCase: true)))
				{
					retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("MS2 {0} {1}", m_settingsManager.MasterSlaveSettings.SlaveTwoID, m_settingsManager.MasterSlaveSettings.SlaveTwoAddress)));
				}

                if ((0 != string.Compare(m_settingsManager.MasterSlaveSettings.SlaveThreeID, "", ignoreCase: true)) && (0 != string.Compare(m_settingsManager.MasterSlaveSettings.SlaveThreeID, "0", ignoreCase: true)) && (0 != string.Compare(m_settingsManager.MasterSlaveSettings.SlaveThreeID, EMPTY_ID_00000000, ignoreCase: true)))
				{
					retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("MS3 {0} {1}", m_settingsManager.MasterSlaveSettings.SlaveThreeID, m_settingsManager.MasterSlaveSettings.SlaveThreeAddress)));
				}

				// Sent whether or not the earlier commands succeeded. Its result does not change
				// the value returned.
				m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand("MS.RESCAN"));	// Needs a reply, but it doesn't matter what it is.

				return retValue;
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting SendMasterSlaveCommunications");
				}
			}
		}

		private bool SendScales()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering SendScales");
			}

			try
			{
				// SC1 to SC4 use ScaleSettings positions 0 to 3. The weigh dump scale SC5 is
				// cleared first and configured last from position 4.
				bool retValue = true;

				// Weigh dump scales must be first, so creating a new Scale doesn't cause settings to be lost.
				retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand("SC5.NSCALES=NONE"));

				// Clears the cell assignments of SC1 to SC4 before any of them is renamed or
				// reassigned below.
				for (int i = 0; i < 4; i++)
				{
					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.NCELLS=NONE", i + 1)));
				}

				for (int i = 0; i < 4; i++)
				{
					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.NAME={1}", i + 1, m_settingsManager.ScaleSettings[i].Name)));
					if (!retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.CALTYPE={1}", i + 1, m_settingsManager.ScaleSettings[i].CalType.FromMember())));
					if (!retValue)
					{
						break;
					}

					string value;
					// An empty AssignedCells list is sent as the word NONE. For example, scale 3
					// with no cells gets "SC3.NCELLS=NONE". Otherwise the settings object's own
					// AssignedCellsString is used.
					if (0 == m_settingsManager.ScaleSettings[i].AssignedCells.Count)
					{
						value = "NONE";
					}
					else
					{
						value = m_settingsManager.ScaleSettings[i].AssignedCellsString;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.NCELLS={1}", i + 1, value)));
					if (!retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.SIM={1}", i + 1, m_settingsManager.ScaleSettings[i].SimulatedCell.FromMember())));
					if (!retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.GRADS={1}", i + 1, m_settingsManager.ScaleSettings[i].Grads)));
					if (!retValue)
					{
						break;
					}

					// Zero tracking band, zero range and motion band are numeric and use the
					// invariant culture. Most of the other settings in this loop go through
					// FromMember.
					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.ZTRKBND={1}", i + 1, m_settingsManager.ScaleSettings[i].ZeroTrackBand.ToString(CultureInfo.InvariantCulture))));
					if (!retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.ZRANGE={1}", i + 1, m_settingsManager.ScaleSettings[i].ZeroRange.ToString(CultureInfo.InvariantCulture))));
					if (!retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.MOTBAND={1}", i + 1, m_settingsManager.ScaleSettings[i].MotionBand.ToString(CultureInfo.InvariantCulture))));
					if (!retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.OVRLOAD={1}", i + 1, m_settingsManager.ScaleSettings[i].Overload.FromMember())));
					if (!retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.DFSENS={1}", i + 1, m_settingsManager.ScaleSettings[i].FilterSensitivity.FromMember())));
					if (!retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.DFTHRH={1}", i + 1, m_settingsManager.ScaleSettings[i].FilterThreshold.FromMember())));
					if (!retValue)
					{
						break;
					}

					// The primary and secondary displays each get their own decimal point, display
					// divisions and units, in that order. The secondary display also gets a
					// multiplier.
					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.PRI.DECPNT={1}", i + 1, m_settingsManager.ScaleSettings[i].PrimaryDecimalPoint.FromMember())));
					if (!retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.PRI.DSPDIV={1}", i + 1, m_settingsManager.ScaleSettings[i].PrimaryDisplayDivisions.FromMember())));
					if (!retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.PRI.UNITS={1}", i + 1, m_settingsManager.ScaleSettings[i].PrimaryUnits.FromMember())));
					if (!retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.SEC.DECPNT={1}", i + 1, m_settingsManager.ScaleSettings[i].SecondaryDecimalPoint.FromMember())));
					if (!retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.SEC.DSPDIV={1}", i + 1, m_settingsManager.ScaleSettings[i].SecondaryDisplayDivisions.FromMember())));
					if (!retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.SEC.UNITS={1}", i + 1, m_settingsManager.ScaleSettings[i].SecondaryUnits.FromMember())));
					if (!retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.SEC.MULT={1}", i + 1, m_settingsManager.ScaleSettings[i].SecondaryMultiplier.ToString(CultureInfo.InvariantCulture))));
					if (!retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.TAREFN={1}", i + 1, m_settingsManager.ScaleSettings[i].TareFunction.FromMember())));
					if (!retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.REGULAT={1}", i + 1, m_settingsManager.ScaleSettings[i].RegulatoryAgency.FromMember())));
					if (!retValue)
					{
						break;
					}
				}

				// Now update weigh dump scales.
				retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC5.NAME={0}", m_settingsManager.ScaleSettings[4].Name)));

				// The weigh dump scale takes its values from ScaleSettings position 4, so the list
				// needs five entries. Only its name, assigned scales and units are sent, and an
				// empty AssignedScales list is sent as NONE.
				string weighDumpAssignedScales;
				if (0 == m_settingsManager.ScaleSettings[4].AssignedScales.Count)
				{
					weighDumpAssignedScales = "NONE";
				}
				else
				{
					weighDumpAssignedScales = m_settingsManager.ScaleSettings[4].AssignedScalesString;
				}

				// The && chaining means a failure in the SC1 to SC4 loop, or in SC5.NAME, skips
				// this and the remaining SC5 commands.
				retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC5.NSCALES={0}", weighDumpAssignedScales)));
				retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC5.PRI.UNITS={0}", m_settingsManager.ScaleSettings[4].PrimaryUnits.FromMember())));
				retValue = retValue && m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC5.SEC.UNITS={0}", m_settingsManager.ScaleSettings[4].SecondaryUnits.FromMember())));

				return retValue;
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting SendScales");
				}
			}
		}

		private bool SendSetpoints()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering SendSetpoints");
			}

			try
			{
				bool retValue = true;

				// SP1 to SP4 come from SetpointSettingsList positions 0 to 3. Each gets seven
				// commands, and the first failure breaks out of the loop, so later setpoints are
				// not sent.
				for (int i = 0; i < 4; i++)
				{
					// Example: an enabled first setpoint sends "SP1.ENABLE=ON", and a disabled one
					// sends "SP1.ENABLE=OFF".
					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SP{0}.ENABLE={1}", i + 1, m_settingsManager.SetpointSettingsList[i].Enabled ? "ON" : "OFF")));
					if (false == retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SP{0}.KIND={1}", i + 1, m_settingsManager.SetpointSettingsList[i].Kind.FromMember())));
					if (false == retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SP{0}.VALUE={1}", i + 1, m_settingsManager.SetpointSettingsList[i].Value.ToString(CultureInfo.InvariantCulture))));
					if (false == retValue)
					{
						break;
					}

					// The digital output number is formatted with the invariant culture, just like
					// the value, band value and hysteresis.
					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SP{0}.DIGOUT={1}", i + 1, m_settingsManager.SetpointSettingsList[i].Digout.ToString(CultureInfo.InvariantCulture))));
					if (false == retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SP{0}.TRIP={1}", i + 1, m_settingsManager.SetpointSettingsList[i].Trip.FromMember())));
					if (false == retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SP{0}.BNDVAL={1}", i + 1, m_settingsManager.SetpointSettingsList[i].BandValue.ToString(CultureInfo.InvariantCulture))));
					if (false == retValue)
					{
						break;
					}

					retValue = m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SP{0}.HYSTER={1}", i + 1, m_settingsManager.SetpointSettingsList[i].Hysteresis.ToString(CultureInfo.InvariantCulture))));
					if (!retValue)
					{
						break;
					}
				}

				return retValue;
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting SendSetpoints");
				}
			}
		}

		public bool Send()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering Send");
			}

			try
			{
				// The default call sends the standard settings, diagnostics and setpoints, but
				// leaves calibration out.
				return Send(true, true, false, true);
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting Send");
				}
			}
		}

		public bool Send(bool includeStandard, bool includeDiagnostics, bool includeCalibration, bool includeSetpoints)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering Send");
			}

			try
			{
				// This must be first to protect these settings from new scales, etc.
				bool retValue = SendFixedConfiguration();

				// Fixed configuration, master/slave links and general settings are sent whatever
				// the flags say. Each later section runs only while retValue is still true.
				if (retValue)
				{
					retValue = SendMasterSlaveCommunications();
				}

				if (retValue)
				{
					retValue = SendGeneralSettings();
				}
				
				if (includeStandard)
				{
					if (retValue)
					{
						retValue = SendLoadCells();
					}

					if (retValue)
					{
						retValue = SendScales();
					}

					if (retValue)
					{
						retValue = SendCommunications();
					}
				}
				
				// Calibration sits between communications and digital I/O. includeStandard is
				// therefore tested twice, so digital I/O is sent after calibration.
				if(includeCalibration)
				{
					if (retValue)
					{
						retValue = SendCalibration();
					}
				}
				
				// Example: Send(false, false, true, false) sends fixed configuration, master/slave
				// links, general settings and calibration, and nothing else.
				if (includeStandard)
				{
					if (retValue)
					{
						retValue = SendDigitalIO();
					}
				}
				
				if (includeSetpoints)
				{
					if (retValue)
					{
						retValue = SendSetpoints();
					}
				}
				
				if (includeDiagnostics)
				{
					if (retValue)
					{
						retValue = SendDiagnostics();
					}
				}

				// False means some section failed, but not which one. Commands sent before the
				// failure are not undone.
				return retValue;
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting Send");
				}
			}
		}

		#endregion Methods 
	}
}
