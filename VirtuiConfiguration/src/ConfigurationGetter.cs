/*
 * Pulls an indicator's whole configuration and merges it into the objects held by an
 * ISettingsManager. GetFromiQube sends a fixed series of dump commands and three single-value
 * queries, joins all replies into one text, and SplitDumpall turns each "KEY=value" line into a
 * dictionary entry. ReadAndUpdateSettings then runs one reader per settings group, and each looks
 * up fixed key names and writes every value it can parse onto the settings manager. Most absent or
 * unparsable keys leave the target property as it was. UploadProgress events report the group and
 * item being handled.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using AuditTrail;
using log4net;
using EVTADOR.Threading;
using EVTADOR.VIRTUi.Communications;
using EVTADOR.VIRTUi.Settings;

namespace EVTADOR.VIRTUi
{
    /// <summary>
    /// Holds no parsed state of its own: every upload rebuilds the dictionary and writes straight
    /// into the shared settings objects. The settings manager, communications link and
    /// communications settings come from the constructor and are fixed for the instance's lifetime,
    /// so one instance can serve repeated uploads.
    /// </summary>
    public class ConfigurationGetter : IConfigurationGetter
    {
        /// <summary>
        /// One static logger shared by all instances. MethodInfo.GetCurrentMethod().DeclaringType
        /// resolves to this class, so log lines are filed under its type name. Every method checks
        /// IsInfoEnabled first so that no log string is built when Info logging is off.
        /// </summary>
        private static readonly ILog m_logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Raised synchronously on the thread running GetFromiQube, once per settings group and
        /// once per numbered item inside the looped groups. Handlers that touch UI objects must
        /// marshal back to their own thread themselves.
        /// </summary>
        public event EventHandler<UploadProgressEventArgs> UploadProgress;

        /// <summary>
        /// Used only by GetFromiQube to send commands and collect the reply text. It must already
        /// be connected when GetFromiQube is called.
        /// </summary>
        private readonly IIndicatorCommunications m_communications;
        /// <summary>
        /// Read once per upload, in ReadAndUpdateCommunications, to decide whether the serial keys
        /// are read under the COM1 or the COM2 prefix.
        /// </summary>
        private readonly ICommunicationsSettings m_communicationsSettings;
        /// <summary>
        /// Target of every reader method. Its collections are indexed directly, so ScaleSettings
        /// needs at least five entries, Diagnostics, SetpointSettingsList and the digital I/O
        /// settings at least four, and LoadCellSettingsList at least sixteen.
        /// </summary>
        private readonly ISettingsManager m_settingsManager;

        /// <summary>
        /// Checks the three dependencies in order and throws on the first null one, so a caller
        /// with several nulls only learns of the first. Fields are assigned only after all three
        /// checks pass, so a half-initialised instance never escapes the constructor.
        /// </summary>
        public ConfigurationGetter(IIndicatorCommunications communications, ISettingsManager settingsManager, ICommunicationsSettings communicationsSettings)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering ConfigurationGetter");
            }
            try
            {
                if (communications == null)
                {
                    throw new ArgumentNullException("communications can not be null.");
                }

                if (settingsManager == null)
                {
                    throw new ArgumentNullException("settingsManager can not be null.");
                }

                if (communicationsSettings == null)
                {
                    throw new ArgumentNullException("communicationsSettings can not be null.");
                }
                
                // These assignments run only when every check above has passed. Readonly fields
                // can be set only here, so the dependencies cannot be swapped after construction.
                m_communications = communications;
                m_settingsManager = settingsManager;
                m_communicationsSettings = communicationsSettings;
            }
            finally
            {
                // Runs in a finally block, so the exit line is logged even when an
                // ArgumentNullException is thrown above. This keeps entry and exit lines paired in
                // the log.
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting ConfigurationGetter");
                }
            }
        }

        /// <summary>
        /// Single raising point for UploadProgress, kept protected virtual so a subclass can
        /// intercept or extend the notifications. An exception thrown by a handler is not caught
        /// here; it propagates through the reader that raised the event and ends the whole upload.
        /// </summary>
        protected virtual void OnUploadProgress(UploadProgressEventArgs e)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering OnUploadProgress");
            }
            try
            {
                // With no subscribers the event field is null. This check turns the call into a
                // no-op, so progress reporting is optional for callers.
                if (UploadProgress != null)
                {
                    UploadProgress.Invoke(this, e);
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting OnUploadProgress");
                }
            }
        }

        /// <summary>
        /// Fills the calibration values of scales 1 to 4 from keys shaped like "SC1.WVAL". Each key
        /// is parsed and assigned inside its own try, so one bad value does not stop the others.
        /// Scale 5 is not handled here.
        /// </summary>
        private void ReadAndUpdateCalibrationSettings(Dictionary<string, string> config)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering ReadAndUpdateCalibrationSettings");
            }

            try
            {
                // i is the zero-based list index, while the keys and progress text use i + 1. For
                // example, i = 2 reads keys "SC3.*" into ScaleSettings[2].
                for (int i = 0; i < 4; i++)
                {
                    OnUploadProgress(new UploadProgressEventArgs(string.Format("Processing Calibration #{0}", i + 1), 0));

                    // For i = 0 this yields "SC1.WVAL". The key is reused for each field below, so
                    // the order of these blocks has no effect on the result.
                    string key = string.Format("SC{0}.WVAL", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            // float.Parse with only a format provider also accepts a comma as the
                            // invariant thousands separator and tolerates surrounding spaces. So
                            // "12.5" gives 12.5, while "1,250" gives 1250 rather than failing.
                            m_settingsManager.ScaleSettings[i].CalibrationWeightValue = float.Parse(config[key], CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.CD", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            m_settingsManager.ScaleSettings[i].ZeroCoefficient = float.Parse(config[key], CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.CW", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            m_settingsManager.ScaleSettings[i].SpanCoefficient = float.Parse(config[key], CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    // This key has an extra ".T" segment, giving for example "SC2.T.CZ" for the
                    // second scale. A value stored under "SC2.CZ" would not be found.
                    key = string.Format("SC{0}.T.CZ", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            m_settingsManager.ScaleSettings[i].TemporaryZero = float.Parse(config[key], CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.CALMULT", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            m_settingsManager.ScaleSettings[i].CalibrationMultiplier = float.Parse(config[key], CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    // The five W keys feed integer count fields through int.Parse. A value such as
                    // "12000.0" throws, is caught, and leaves LinearCounts1 unchanged, whereas the
                    // V keys below are floats and accept decimals.
                    key = string.Format("SC{0}.WLIN.W1", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            m_settingsManager.ScaleSettings[i].LinearCounts1 = int.Parse(config[key], CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.WLIN.W2", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            m_settingsManager.ScaleSettings[i].LinearCounts2 = int.Parse(config[key], CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.WLIN.W3", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            m_settingsManager.ScaleSettings[i].LinearCounts3 = int.Parse(config[key], CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.WLIN.W4", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            m_settingsManager.ScaleSettings[i].LinearCounts4 = int.Parse(config[key], CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.WLIN.W5", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            m_settingsManager.ScaleSettings[i].LinearCounts5 = int.Parse(config[key], CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    // Each LinearWeight pairs by number with the LinearCounts of the same number,
                    // V1 with W1 and so on. Each of the ten values is read independently, so a
                    // missing W3 does not stop V3 from being set.
                    key = string.Format("SC{0}.WLIN.V1", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            m_settingsManager.ScaleSettings[i].LinearWeight1 = float.Parse(config[key], CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.WLIN.V2", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            m_settingsManager.ScaleSettings[i].LinearWeight2 = float.Parse(config[key], CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.WLIN.V3", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            m_settingsManager.ScaleSettings[i].LinearWeight3 = float.Parse(config[key], CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.WLIN.V4", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            m_settingsManager.ScaleSettings[i].LinearWeight4 = float.Parse(config[key], CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.WLIN.V5", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            m_settingsManager.ScaleSettings[i].LinearWeight5 = float.Parse(config[key], CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                }
            }
            finally
            {
                // Logged from the finally block, so the exit line appears even if the settings
                // manager throws outside one of the caught assignments.
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting ReadAndUpdateCalibrationSettings");
                }
            }
        }

        /// <summary>
        /// Reads the indicator's serial port settings into iQubeCommunications. ReadAndUpdateSettings
        /// calls it with the other groups.
        /// </summary>
        private void ReadAndUpdateCommunications(Dictionary<string, string> config)
        {
            // Reads one port's serial parameters and the stream format. FMT4 is read under its own
            // name whichever port prefix is chosen.
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering ReadAndUpdateCommunications");
            }

            try
            {
                string com;
                // RS232 and FIBER scale links read their serial settings from the COM2 keys;
                // every other type uses COM1. For example, with FIBER the address comes from
                // "COM2.ADDRESS".
                if (m_communicationsSettings.ScaleCommunicationType == ScaleCommunicationTypes.RS232 || m_communicationsSettings.ScaleCommunicationType == ScaleCommunicationTypes.FIBER)
                {
                    com = "COM2";
                }
                else
                {
                    com = "COM1";
                }
                // The port prefix is fixed once per call, so all port keys below come from the
                // same port. For example, with COM1 this looks up "COM1.ADDRESS", then
                // "COM1.BAUD", and so on.
                string key = string.Format("{0}.ADDRESS", com);
                if (config.ContainsKey(key))
                {
                    try
                    {
                        // int.Parse with the invariant culture accepts an optional sign and
                        // surrounding spaces, so " 1" parses as 1, while "1.0" throws and the
                        // address stays as it was.
                        m_settingsManager.iQubeCommunications.Address = int.Parse(config[key], CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                        // ignore exception and use default
                    }
                }
                key = string.Format("{0}.BAUD", com);
                if (config.ContainsKey(key))
                {
                    try
                    {
                        m_settingsManager.iQubeCommunications.BaudRate = int.Parse(config[key], CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                        // ignore exception and use default
                    }
                }
                key = string.Format("{0}.ECHO", com);
                if (config.ContainsKey(key))
                {
                    try
                    {
                        // The text is mapped to an iQubeEcho value by
                        // EdpEnumAttribute.FindEnumValue and then cast. If the lookup throws, or
                        // returns something the cast rejects, the exception is caught before the
                        // assignment, so Echo keeps its current value.
                        m_settingsManager.iQubeCommunications.Echo = (iQubeEcho) EdpEnumAttribute.FindEnumValue(config[key], typeof(iQubeEcho));
                    }
                    catch (Exception)
                    {
                        // ignore exception and use default
                    }
                }
                key = string.Format("{0}.EOLDLY", com);
                if (config.ContainsKey(key))
                {
                    try
                    {
                        m_settingsManager.iQubeCommunications.EndOfLineDelay = int.Parse(config[key], CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                        // ignore exception and use default
                    }
                }
                key = string.Format("{0}.BITS", com);
                if (config.ContainsKey(key))
                {
                    try
                    {
                        // The BITS key feeds ParityBits through the same FindEnumValue lookup and
                        // cast as the other enum fields, with the same catch-and-keep behaviour.
                        m_settingsManager.iQubeCommunications.ParityBits = (iQubeParity) EdpEnumAttribute.FindEnumValue(config[key], typeof(iQubeParity));
                    }
                    catch (Exception)
                    {
                        // ignore exception and use default
                    }
                }
                key = string.Format("{0}.STRM.PREF", com);
                if (config.ContainsKey(key))
                {
                    try
                    {
                        // The prefix and postfix keys carry the extra "STRM" segment, for example
                        // "COM2.STRM.PREF", and are stored as integers.
                        m_settingsManager.iQubeCommunications.Prefix = int.Parse(config[key], CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                        // ignore exception and use default
                    }
                }
                key = string.Format("{0}.STRM.POST", com);
                if (config.ContainsKey(key))
                {
                    try
                    {
                        m_settingsManager.iQubeCommunications.Postfix = int.Parse(config[key], CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                        // ignore exception and use default
                    }
                }
                key = string.Format("{0}.SBITS", com);
                if (config.ContainsKey(key))
                {
                    try
                    {
                        m_settingsManager.iQubeCommunications.StopBits = (iQubeStopBits) EdpEnumAttribute.FindEnumValue(config[key], typeof(iQubeStopBits));
                    }
                    catch (Exception)
                    {
                        // ignore exception and use default
                    }
                }
                key = string.Format("{0}.TERMIN", com);
                if (config.ContainsKey(key))
                {
                    try
                    {
                        m_settingsManager.iQubeCommunications.Terminator = (iQubeTerminators) EdpEnumAttribute.FindEnumValue(config[key], typeof(iQubeTerminators));
                    }
                    catch (Exception)
                    {
                        // ignore exception and use default
                    }
                }
                // A plain key with no port prefix, so the same stream format is read for RS232,
                // FIBER and every other link type.
                key = "FMT4";
                if (config.ContainsKey(key))
                {
                    try
                    {
                        // Stored as raw text without parsing, so nothing here can throw. The value
                        // is untrimmed: SplitDumpall trims only keys, so "FMT4= X" stores " X".
                        m_settingsManager.iQubeCommunications.StreamFormat = config[key];
                    }
                    catch (Exception)
                    {
                        // ignore exception and use default
                    }
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting ReadAndUpdateCommunications");
                }
            }
        }

        /// <summary>
        /// Reads the per-scale diagnostic switches and limits for scales 1 to 4, then two global
        /// noise settings once after the loop. Range and threshold values are doubles and time
        /// values are integers.
        /// </summary>
        private void ReadAndUpdateDiagnosticsSettings(Dictionary<string, string> config)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering ReadAndUpdateDiagnosticsSettings");
            }

            try
            {
                string key;
                for (int i = 0; i < 4; i++)
                {
                    // One progress event per scale, sent before that scale's keys are read, so a
                    // listener sees "Processing Diagnostics #1" through "#4".
                    OnUploadProgress(new UploadProgressEventArgs(string.Format("Processing Diagnostics #{0}", i + 1), 0));

                    key = string.Format("SC{0}.DIA.ZREF", i + 1);
                    if (config.ContainsKey(key))
                    {
                        string value = config[key];
                        // string.Compare with ignoreCase true, so "on", "On" and "ON" all enable
                        // the check. Any other text, including " ON" with a leading space, matches
                        // neither branch and leaves the flag unchanged. These flag blocks have no
                        // try, so an exception from Diagnostics[i] ends the whole upload.
                        if (string.Compare(value, "ON", true) == 0)
                        {
                            m_settingsManager.Diagnostics[i].ZeroReferenceEnable = true;
                        }
                        else if (string.Compare(value, "OFF", true) == 0)
                        {
                            m_settingsManager.Diagnostics[i].ZeroReferenceEnable = false;
                        }
                    }
                    key = string.Format("SC{0}.DIA.ZREF.RANGE", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                        // NumberStyles.Float allows a sign, decimal point, exponent and
                        // surrounding spaces but no thousands separator. So "1.5E2" gives 150,
                        // while "1,000" throws and is skipped. This differs from the float.Parse
                        // calls elsewhere in this class.
                        m_settingsManager.Diagnostics[i].ZeroReferenceRange = double.Parse(config[key], NumberStyles.Float, CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.DIA.ZREF.TIME", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                        // NumberStyles.Integer rejects decimals, so "30" parses and "30.0" is
                        // ignored.
                        m_settingsManager.Diagnostics[i].ZeroReferenceTime = int.Parse(config[key], NumberStyles.Integer, CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.DIA.ZREF.THRESH", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                        m_settingsManager.Diagnostics[i].ZeroReferenceThreshold = double.Parse(config[key], NumberStyles.Float, CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.DIA.UNBAL", i + 1);
                    if (config.ContainsKey(key))
                    {
                        string value = config[key];
                        if (string.Compare(value, "ON", true) == 0)
                        {
                            m_settingsManager.Diagnostics[i].CellBalanceEnable = true;
                        }
                        else if (string.Compare(value, "OFF", true) == 0)
                        {
                            m_settingsManager.Diagnostics[i].CellBalanceEnable = false;
                        }
                    }
                    key = string.Format("SC{0}.DIA.UNBAL.RANGE", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                        m_settingsManager.Diagnostics[i].CellBalanceRange = double.Parse(config[key], NumberStyles.Float, CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.DIA.UNBAL.THRESH", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                        m_settingsManager.Diagnostics[i].CellBalanceThreshold = double.Parse(config[key], NumberStyles.Float, CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.DIA.DRIFT", i + 1);
                    if (config.ContainsKey(key))
                    {
                        string value = config[key];
                        if (string.Compare(value, "ON", true) == 0)
                        {
                            m_settingsManager.Diagnostics[i].CellDriftEnable = true;
                        }
                        else if (string.Compare(value, "OFF", true) == 0)
                        {
                            m_settingsManager.Diagnostics[i].CellDriftEnable = false;
                        }
                    }
                    key = string.Format("SC{0}.DIA.DRIFT.RANGE", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                        m_settingsManager.Diagnostics[i].CellDriftRange = double.Parse(config[key], NumberStyles.Float, CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.DIA.DRIFT.THRESH", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                        m_settingsManager.Diagnostics[i].CellDriftThreshold = double.Parse(config[key], NumberStyles.Float, CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.DIA.DRIFT.TIME", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                        m_settingsManager.Diagnostics[i].CellDriftTime = int.Parse(config[key], NumberStyles.Integer, CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    // Noise has only a per-scale on/off switch. Its threshold and time are global
                    // and are read after the loop into GlobalSettings.
                    key = string.Format("SC{0}.DIA.NOISE", i + 1);
                    if (config.ContainsKey(key))
                    {
                        string value = config[key];
                        if (string.Compare(value, "ON", true) == 0)
                        {
                            m_settingsManager.Diagnostics[i].CellNoiseEnable = true;
                        }
                        else if (string.Compare(value, "OFF", true) == 0)
                        {
                            m_settingsManager.Diagnostics[i].CellNoiseEnable = false;
                        }
                    }
                    key = string.Format("SC{0}.DIA.OVERLOAD", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                        // Overload and underload thresholds are per scale and parsed as doubles
                        // with the same Float style, so an exponent form such as "2E3" is
                        // accepted.
                        m_settingsManager.Diagnostics[i].ScaleOverloadThreshold = double.Parse(config[key], NumberStyles.Float, CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.DIA.UNDERLOAD", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                        m_settingsManager.Diagnostics[i].ScaleUnderloadThreshold = double.Parse(config[key], NumberStyles.Float, CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                }
                // Outside the loop, so read once per upload rather than once per scale.
                // GetFromiQube queries this key and DIA.NOISE.TIME separately, and they reach here
                // only if those replies contain "KEY=value" lines.
                key = "DIA.NOISE.THRESH";
                if (config.ContainsKey(key))
                {
                    try
                    {
                        m_settingsManager.GlobalSettings.CellNoiseThreshold = double.Parse(config[key], NumberStyles.Float, CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                        // ignore exception and use default
                    }
                }
                key = "DIA.NOISE.TIME";
                if (config.ContainsKey(key))
                {
                    try
                    {
                        // Parsed with NumberStyles.Integer like the per-scale time values, so only
                        // whole numbers are accepted.
                        m_settingsManager.GlobalSettings.CellNoiseTime = int.Parse(config[key], NumberStyles.Integer, CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                        // ignore exception and use default
                    }
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting ReadAndUpdateDiagnosticsSettings");
                }
            }
        }

        /// <summary>
        /// Sets the type and scale source for digital I/O points 1 to 4. A value that
        /// FindEnumValue cannot map is ignored and the previous setting is kept.
        /// </summary>
        private void ReadAndUpdateDigitalIOSettings(Dictionary<string, string> config)
        {
            // Digital I/O has no numeric fields. Both keys per point are mapped through
            // FindEnumValue and passed to setter methods, not assigned to properties.
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering ReadAndUpdateDigitalIOSettings");
            }

            try
            {
                for (int i = 0; i < 4; i++)
                {
                    OnUploadProgress(new UploadProgressEventArgs(string.Format("Processing Digital I/O #{0}", i + 1), 0));

                    // Point numbers in keys run 1 to 4, for example "DIGIO3", while SetIOType
                    // receives the zero-based i, here 2.
                    string key = string.Format("DIGIO{0}", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            // The lookup and cast finish before SetIOType is called, so a failed
                            // mapping means SetIOType is never called for that point.
                            m_settingsManager.DigitalIOSettings.SetIOType(i, (DigitalIOPoints)EdpEnumAttribute.FindEnumValue(config[key], typeof(DigitalIOPoints)));
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("DIGIO{0}.SCALE", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            // The ".SCALE" key selects the point's scale source through
                            // SetIOScaleSource, indexed the same way as SetIOType.
                            m_settingsManager.DigitalIOSettings.SetIOScaleSource(i, (DigitalIOSources)EdpEnumAttribute.FindEnumValue(config[key], typeof(DigitalIOSources)));
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting ReadAndUpdateDigitalIOSettings");
                }
            }
        }

        /// <summary>
        /// Reads only the sample rate into GlobalSettings.
        /// </summary>
        private void ReadAndUpdateGeneral(Dictionary<string, string> config)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering ReadAndUpdateGeneral");
            }

            try
            {
                // string.Format with no arguments returns the literal unchanged, so the key is
                // just "SMPRAT".
                string key = string.Format("SMPRAT");
                if (config.ContainsKey(key))
                {
                    try
                    {
                        // Mapped through FindEnumValue to iQubeSampleRates. A failed lookup leaves
                        // GlobalSettings.SampleRate unchanged.
                        m_settingsManager.GlobalSettings.SampleRate = (iQubeSampleRates) EdpEnumAttribute.FindEnumValue(config[key], typeof(iQubeSampleRates));
                    }
                    catch (Exception)
                    {
                        // ignore exception and use default
                    }
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting ReadAndUpdateGeneral");
                }
            }
        }

        /// <summary>
        /// Walks sixteen load cells, keys "LC1.*" to "LC16.*", into LoadCellSettingsList[0] to
        /// [15]. Each cell gets its own progress event.
        /// </summary>
        private void ReadAndUpdateLoadCellSettings(Dictionary<string, string> config)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering ReadAndUpdateLoadCellSettings");
            }

            try
            {
                // The 16 is fixed. If LoadCellSettingsList holds fewer entries, the first
                // unwrapped access below throws and ends the upload at that cell.
                for (int i = 0; i < 16; i++)
                {
                    OnUploadProgress(new UploadProgressEventArgs(string.Format("Processing Load Cell #{0}", i + 1), 0));

                    string key = string.Format("LC{0}.ID", i + 1);
                    if (config.ContainsKey(key))
                    {
                        // Name and serial number are plain strings assigned outside any try, so an
                        // exception from the list index or from these setters is not caught here
                        // and stops all later groups.
                        m_settingsManager.LoadCellSettingsList[i].Name = config[key];
                    }
                    key = string.Format("LC{0}.SRLNUM", i + 1);
                    if (config.ContainsKey(key))
                    {
                        m_settingsManager.LoadCellSettingsList[i].SerialNumber = config[key];
                    }
                    key = string.Format("LC{0}.CAPACITY", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            // Capacity is an integer, so "500" parses while "500.5" is skipped.
                            // Sensitivity, trim and zero below are doubles and accept decimals.
                            m_settingsManager.LoadCellSettingsList[i].Capacity = int.Parse(config[key], CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                        // ignore exception and use default
                        }
                    }
                    key = string.Format("LC{0}.SENS", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            // double.Parse with only a provider allows thousands separators, so
                            // "2,000" gives 2000.
                            m_settingsManager.LoadCellSettingsList[i].Sensitivity = double.Parse(config[key], CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                        // ignore exception and use default
                        }
                    }
                    key = string.Format("LC{0}.TRIM", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                        m_settingsManager.LoadCellSettingsList[i].Trim = double.Parse(config[key], CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                        // ignore exception and use default
                        }
                    }
                    key = string.Format("LC{0}.ZERO", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                        m_settingsManager.LoadCellSettingsList[i].Zero = double.Parse(config[key], CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                        // ignore exception and use default
                        }
                    }
                    key = string.Format("LC{0}.SAMPLE", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                        // Samples is stored as raw text, unparsed.
                        m_settingsManager.LoadCellSettingsList[i].Samples = config[key];
                        }
                        catch (Exception)
                        {
                        // ignore exception and use default
                        }
                    }
                    key = string.Format("LC{0}.DEAD", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                        string value = config[key];
                        // The ON/OFF test is case-insensitive. Any other value leaves
                        // ActivateDeadLoadCell unchanged and does not throw.
                        if (string.Compare(value, "ON", true) == 0)
                        {
                            m_settingsManager.LoadCellSettingsList[i].ActivateDeadLoadCell = true;
                        }
                        else if (string.Compare(value, "OFF", true) == 0)
                        {
                            m_settingsManager.LoadCellSettingsList[i].ActivateDeadLoadCell = false;
                        }
                        }
                        catch (Exception)
                        {
                        // ignore exception and use default
                        }
                    }
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting ReadAndUpdateLoadCellSettings");
                }
            }
        }

        /// <summary>
        /// Reads identifier and address for three fixed peer units, keys MS1 to MS3. IDs are stored
        /// as text and addresses as integers.
        /// </summary>
        private void ReadAndUpdateMasterSlaveCommunications(Dictionary<string, string> config)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering ReadAndUpdateMasterSlaveCommunications");
            }

            try
            {
                // The keys are literal, not built in a loop, so supporting a fourth unit needs
                // another pair of blocks and matching properties on MasterSlaveSettings.
                string key = "MS1.ID";
                if (config.ContainsKey(key))
                {
                    try
                    {
                    m_settingsManager.MasterSlaveSettings.SlaveOneID = config[key];
                    }
                    catch (Exception)
                    {
                    // ignore exception and use default
                    }
                }
                key = "MS1.ADDR";
                if (config.ContainsKey(key))
                {
                    try
                    {
                    // An address such as "0x10" fails int.Parse and is skipped, because
                    // NumberStyles.Integer does not accept hexadecimal.
                    m_settingsManager.MasterSlaveSettings.SlaveOneAddress = int.Parse(config[key], CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                    // ignore exception and use default
                    }
                }
                key = "MS2.ID";
                if (config.ContainsKey(key))
                {
                    try
                    {
                    m_settingsManager.MasterSlaveSettings.SlaveTwoID = config[key];
                    }
                    catch (Exception)
                    {
                    // ignore exception and use default
                    }
                }
                key = "MS2.ADDR";
                if (config.ContainsKey(key))
                {
                    try
                    {
                    m_settingsManager.MasterSlaveSettings.SlaveTwoAddress = int.Parse(config[key], CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                    // ignore exception and use default
                    }
                }
                key = "MS3.ID";
                if (config.ContainsKey(key))
                {
                    try
                    {
                    m_settingsManager.MasterSlaveSettings.SlaveThreeID = config[key];
                    }
                    catch (Exception)
                    {
                    // ignore exception and use default
                    }
                }
                key = "MS3.ADDR";
                if (config.ContainsKey(key))
                {
                    try
                    {
                    m_settingsManager.MasterSlaveSettings.SlaveThreeAddress = int.Parse(config[key], CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                    // ignore exception and use default
                }
            }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting ReadAndUpdateMasterSlaveCommunications");
                }
            }
        }

        /// <summary>
        /// Handles scales 1 to 4 with a full set of keys in the loop, then scale 5 after it with
        /// only name, member scales and units. Scale 5 keeps its member scales in AssignedScales
        /// while scales 1 to 4 keep their load cells in AssignedCells.
        /// </summary>
        private void ReadAndUpdateScaleSettings(Dictionary<string, string> config)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering ReadAndUpdateScaleSettings");
            }

            try
            {
                string key;
                for (int i = 0; i < 4; i++)
                {
                    // One progress event per scale before its keys are read. A fifth event for
                    // scale 5 follows the loop.
                    OnUploadProgress(new UploadProgressEventArgs(string.Format("Processing Scale #{0}", i + 1), 0));

                    key = string.Format("SC{0}.NAME", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            m_settingsManager.ScaleSettings[i].Name = config[key];
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.NCELLS", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            // The list is cleared before any parsing, so a bad entry leaves a
                            // partial list, not the old one. For example, "1,2,x" yields [1, 2],
                            // and an empty value yields an empty list because int.Parse("")
                            // throws.
                            m_settingsManager.ScaleSettings[i].AssignedCells.Clear();
                            string value = config[key];
                            // "NONE" in any case means no cells and leaves the list empty after
                            // the Clear above.
                            if (string.Compare(value, "NONE", true) != 0)
                            {
                                // Split on commas with no trimming, but int.Parse accepts
                                // surrounding spaces, so "3, 4" yields [3, 4]. Duplicates are not
                                // removed, so "3,3" adds 3 twice.
                                foreach (string cell in value.Split(','))
                                {
                                    m_settingsManager.ScaleSettings[i].AssignedCells.Add(int.Parse(cell, CultureInfo.InvariantCulture));
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.SIM", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            // SIM, SECT_TYPE, OVRLOAD, DFSENS, DFTHRH, the decimal point, division
                            // and unit keys, TAREFN and REGULAT all use the same FindEnumValue
                            // lookup and cast. For each one a failure leaves the current value in
                            // place.
                            m_settingsManager.ScaleSettings[i].SimulatedCell = (SimulatedCell)EdpEnumAttribute.FindEnumValue(config[key], typeof(SimulatedCell));
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.SECT_TYPE", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                        m_settingsManager.ScaleSettings[i].SectionType = (SectionTypes) EdpEnumAttribute.FindEnumValue(config[key], typeof(SectionTypes));
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.GRADS", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            // Grads and MotionBand are integers, while ZeroTrackBand and ZeroRange
                            // below are floats. "10000" suits all four, but "0.5" is accepted only
                            // by the float fields.
                            m_settingsManager.ScaleSettings[i].Grads = int.Parse(config[key], CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.ZTRKBND", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            m_settingsManager.ScaleSettings[i].ZeroTrackBand = float.Parse(config[key], CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.ZRANGE", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            m_settingsManager.ScaleSettings[i].ZeroRange = float.Parse(config[key], CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.MOTBAND", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            m_settingsManager.ScaleSettings[i].MotionBand = int.Parse(config[key], CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.OVRLOAD", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                        m_settingsManager.ScaleSettings[i].Overload = (OverloadRanges) EdpEnumAttribute.FindEnumValue(config[key], typeof(OverloadRanges));
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.DFSENS", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                        m_settingsManager.ScaleSettings[i].FilterSensitivity = (DigitalFilters) EdpEnumAttribute.FindEnumValue(config[key], typeof(DigitalFilters));
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.DFTHRH", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                        m_settingsManager.ScaleSettings[i].FilterThreshold = (FilterThresholds)EdpEnumAttribute.FindEnumValue(config[key], typeof(FilterThresholds));
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.PRI.DECPNT", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            // The primary and secondary display each read their own DECPNT, DSPDIV
                            // and UNITS keys, with the "PRI" and "SEC" segments choosing which set
                            // of properties is written.
                            m_settingsManager.ScaleSettings[i].PrimaryDecimalPoint = (DecimalPoints)EdpEnumAttribute.FindEnumValue(config[key], typeof(DecimalPoints));
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.PRI.DSPDIV", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            m_settingsManager.ScaleSettings[i].PrimaryDisplayDivisions = (DisplayDivisions)EdpEnumAttribute.FindEnumValue(config[key], typeof(DisplayDivisions));
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.PRI.UNITS", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                        m_settingsManager.ScaleSettings[i].PrimaryUnits = (UnitsTypes) EdpEnumAttribute.FindEnumValue(config[key], typeof(UnitsTypes));
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.SEC.DECPNT", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            m_settingsManager.ScaleSettings[i].SecondaryDecimalPoint = (DecimalPoints)EdpEnumAttribute.FindEnumValue(config[key], typeof(DecimalPoints));
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.SEC.DSPDIV", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            m_settingsManager.ScaleSettings[i].SecondaryDisplayDivisions = (DisplayDivisions)EdpEnumAttribute.FindEnumValue(config[key], typeof(DisplayDivisions));
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.SEC.UNITS", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            m_settingsManager.ScaleSettings[i].SecondaryUnits = (UnitsTypes)EdpEnumAttribute.FindEnumValue(config[key], typeof(UnitsTypes));
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.SEC.MULT", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                        // Parsed as a float with thousands separators allowed, so "2.2046" gives
                        // 2.2046 and "1,000" gives 1000.
                        m_settingsManager.ScaleSettings[i].SecondaryMultiplier = float.Parse(config[key], CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.TAREFN", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                        m_settingsManager.ScaleSettings[i].TareFunction = (TareFunctions) EdpEnumAttribute.FindEnumValue(config[key], typeof(TareFunctions));
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.REGULAT", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            m_settingsManager.ScaleSettings[i].RegulatoryAgency = (RegulatoryModes)EdpEnumAttribute.FindEnumValue(config[key], typeof(RegulatoryModes));
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SC{0}.STREAM", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            // Only "OFF", in any case, turns streaming off. Every other value,
                            // including "ON", "NO" or "0", turns it on, unlike the ON/OFF keys
                            // elsewhere, which ignore unknown text.
                            if (string.Compare("OFF", config[key], true) == 0)
                            {
                                m_settingsManager.ScaleSettings[i].EnableStreaming = false;
                                }
                            else
                            {
                                m_settingsManager.ScaleSettings[i].EnableStreaming = true;
                            }
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                }
                // Raised once, outside the loop, because scale 5 has its own shorter key set
                // below.
                OnUploadProgress(new UploadProgressEventArgs("Processing Scale #5", 0));

                key = "SC5.NAME";
                if (config.ContainsKey(key))
                {
                    try
                    {
                        // Index 4 is the fifth scale, so ScaleSettings needs at least five
                        // entries. Only the name and units of this scale are read; none of the
                        // loop's numeric fields are.
                        m_settingsManager.ScaleSettings[4].Name = config[key];
                    }
                    catch (Exception)
                    {
                        // ignore exception and use default
                    }
                }
                key = "SC5.NSCALES";
                if (config.ContainsKey(key))
                {
                    try
                    {
                        // Same clear-then-fill rule as NCELLS: "NONE" empties the list and "1,x"
                        // leaves [1].
                        m_settingsManager.ScaleSettings[4].AssignedScales.Clear();
                        string value = config[key];
                        if (string.Compare(value, "NONE", true) != 0)
                        {
                            foreach (string scale in value.Split(','))
                            {
                                m_settingsManager.ScaleSettings[4].AssignedScales.Add(int.Parse(scale, CultureInfo.InvariantCulture));
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // ignore exception and use default
                    }
                }
                // string.Format with no arguments returns the literal key unchanged.
                key = string.Format("SC5.PRI.UNITS");
                if (config.ContainsKey(key))
                {
                    try
                    {
                        m_settingsManager.ScaleSettings[4].PrimaryUnits = (UnitsTypes)EdpEnumAttribute.FindEnumValue(config[key], typeof(UnitsTypes));
                    }
                    catch (Exception)
                    {
                        // ignore exception and use default
                    }
                }
                key = string.Format("SC5.SEC.UNITS");
                if (config.ContainsKey(key))
                {
                    try
                    {
                        m_settingsManager.ScaleSettings[4].SecondaryUnits = (UnitsTypes)EdpEnumAttribute.FindEnumValue(config[key], typeof(UnitsTypes));
                    }
                    catch (Exception)
                    {
                        // ignore exception and use default
                    }
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting ReadAndUpdateScaleSettings");
                }
            }
        }

        /// <summary>
        /// Reads four setpoints, keys "SP1.*" to "SP4.*", into SetpointSettingsList[0] to [3].
        /// Value, band value and hysteresis are floats, and the digital output number is an
        /// integer.
        /// </summary>
        private void ReadAndUpdateSetpointSettings(Dictionary<string, string> config)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering ReadAndUpdateSetpointSettings");
            }

            try
            {
                for (int i = 0; i < 4; i++)
                {
                    OnUploadProgress(new UploadProgressEventArgs(string.Format("Processing Setpoint #{0}", i + 1), 0));

                    string key = string.Format("SP{0}.ENABLE", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            string value = config[key];
                            // Only "ON" or "OFF", in any case, change Enabled. Other text is
                            // ignored without an exception.
                            if (string.Compare(value, "ON", true) == 0)
                            {
                                m_settingsManager.SetpointSettingsList[i].Enabled = true;
                            }
                            else if (string.Compare(value, "OFF", true) == 0)
                            {
                                m_settingsManager.SetpointSettingsList[i].Enabled = false;
                            }
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SP{0}.KIND", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            m_settingsManager.SetpointSettingsList[i].Kind = (SetpointKinds)EdpEnumAttribute.FindEnumValue(config[key], typeof(SetpointKinds));
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SP{0}.VALUE", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            // float.Parse with the invariant culture, so a decimal comma is read
                            // as a group separator: "10,5" gives 105.
                            m_settingsManager.SetpointSettingsList[i].Value = float.Parse(config[key], CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SP{0}.DIGOUT", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            // An integer output number, for example "2". "2.0" throws and leaves
                            // Digout unchanged.
                            m_settingsManager.SetpointSettingsList[i].Digout = int.Parse(config[key], CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SP{0}.TRIP", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            // The trip type goes through the FindEnumValue lookup and cast, and a
                            // failure keeps the previous trip type.
                            m_settingsManager.SetpointSettingsList[i].Trip = (SetpointTripTypes)EdpEnumAttribute.FindEnumValue(config[key], typeof(SetpointTripTypes));
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SP{0}.BNDVAL", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            m_settingsManager.SetpointSettingsList[i].BandValue = float.Parse(config[key], CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                    key = string.Format("SP{0}.HYSTER", i + 1);
                    if (config.ContainsKey(key))
                    {
                        try
                        {
                            m_settingsManager.SetpointSettingsList[i].Hysteresis = float.Parse(config[key], CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            // ignore exception and use default
                        }
                    }
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting ReadAndUpdateSetpointSettings");
                }
            }
        }

        /// <summary>
        /// Runs the nine group readers in a fixed order against the same dictionary. No reader
        /// removes entries, so every reader sees all keys. An exception that escapes one reader
        /// stops the later ones, while the groups already applied stay applied.
        /// </summary>
        private void ReadAndUpdateSettings(Dictionary<string, string> config)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering ReadAndUpdateSettings");
            }

            try
            {
                // A group-level event comes before each reader, and the looped readers add
                // per-item events. A full pass raises 46 events: 9 group events plus 4
                // calibration, 4 diagnostics, 4 digital I/O, 16 load cell, 5 scale and 4 setpoint
                // events.
                OnUploadProgress(new UploadProgressEventArgs("Processing Communications", 0));
                ReadAndUpdateCommunications(config);
                OnUploadProgress(new UploadProgressEventArgs("Processing Master Slave Communications", 0));
                ReadAndUpdateMasterSlaveCommunications(config);
                OnUploadProgress(new UploadProgressEventArgs("Processing General Settings", 0));
                ReadAndUpdateGeneral(config);
                OnUploadProgress(new UploadProgressEventArgs("Processing Load Cells", 0));
                ReadAndUpdateLoadCellSettings(config);
                OnUploadProgress(new UploadProgressEventArgs("Processing Scales", 0));
                // The scale and calibration readers both write ScaleSettings, but they read
                // disjoint keys, so swapping their order would not change the result.
                ReadAndUpdateScaleSettings(config);
                OnUploadProgress(new UploadProgressEventArgs("Processing Calibration", 0));
                ReadAndUpdateCalibrationSettings(config);
                OnUploadProgress(new UploadProgressEventArgs("Processing Digital I/O", 0));
                ReadAndUpdateDigitalIOSettings(config);
                OnUploadProgress(new UploadProgressEventArgs("Processing Setpoints", 0));
                ReadAndUpdateSetpointSettings(config);
                OnUploadProgress(new UploadProgressEventArgs("Processing Diagnostics", 0));
                // Diagnostics runs last, so GlobalSettings gets its sample rate from the general
                // reader before its noise values are set here.
                ReadAndUpdateDiagnosticsSettings(config);
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting ReadAndUpdateSettings");
                }
            }
        }

        /// <summary>
        /// Parses the joined reply text into a key-to-value dictionary. Only lines containing '='
        /// are kept. Keys are trimmed and values are kept exactly. When a key repeats, the first
        /// occurrence wins. An empty input gives an empty dictionary.
        /// </summary>
        private Dictionary<string, string> SplitDumpall(string dumpallData)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SplitDumpall");
            }
            try
            {
                // Keys are compared case-sensitively with the default comparer, so "sc1.name"
                // would not match the "SC1.NAME" lookups in the readers.
                Dictionary<string, string> result = new Dictionary<string, string>();
                // Removing every "\n" before splitting on "\r" handles both CRLF and lone CR
                // endings. For example, "A=1\r\nB=2\r\n" becomes "A=1\rB=2\r" and splits into
                // "A=1", "B=2" and an empty line, which is skipped below. Text separated only by
                // "\n" would collapse into one line.
                string[] lines = dumpallData.Replace("\n", "").Split('\r');
                int index;
                foreach (string line in lines)
                {
                    // Only the first '=' splits the line, so "FMT4=X=Y" gives key "FMT4" and value
                    // "X=Y".
                    index = line.IndexOf("=");
                    if (index != -1)
                    {
                        // The key is trimmed so that " SC1.NAME =x" still matches. The value keeps
                        // its spaces, which numeric parsers tolerate but the ON/OFF comparisons do
                        // not.
                        string key = line.Substring(0, index).Trim();
                        string value = line.Substring(index + 1);
                        // A duplicate key is skipped rather than passed to Add, which would throw.
                        // The earliest reply in GetFromiQube's order therefore wins: if a dump
                        // reply and the later SMPRAT query both carry SMPRAT, the dump's value is
                        // used.
                        if (!result.ContainsKey(key))
                        {
                            result.Add(key, value);
                        }
                    }
                }
                // The finally block below still logs the exit after this return.
                return result;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SplitDumpall");
                }
            }
        }

        /// <summary>
        /// Runs the whole upload synchronously on the caller's thread: ten dump commands, each
        /// followed by a call to WaitDelay's Wait with 500, then three single-value queries, then
        /// parsing and applying. Settings change only after all replies are in, so an exception
        /// from the link leaves the settings untouched.
        /// </summary>
        public void GetFromiQube()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering GetFromiQube");
            }

            try
            {
                // Replies are appended with no separator between them, so the parser depends on
                // each reply ending in a line break. Otherwise the last line of one reply and the
                // first line of the next merge into a single line.
                StringBuilder builder = new StringBuilder();

                // Every dump goes through PrepareOutgoingCommand and then GetNonTerminatedData
                // with the same arguments: 0, true and a 250 ms TimeSpan. An exception from either
                // call propagates out of GetFromiQube.
                string data = m_communications.GetNonTerminatedData(m_communications.PrepareOutgoingCommand("DUMP.FMT"), 0, true, TimeSpan.FromMilliseconds(250));
                builder.Append(data);
                // A pause follows every dump command, including the last, so the ten Wait(500)
                // calls add a fixed delay on top of the read times.
                WaitDelay.GetInstance().Wait(500);
                data = m_communications.GetNonTerminatedData(m_communications.PrepareOutgoingCommand("DUMP.LC"), 0, true, TimeSpan.FromMilliseconds(250));
                builder.Append(data);
                WaitDelay.GetInstance().Wait(500);
                data = m_communications.GetNonTerminatedData(m_communications.PrepareOutgoingCommand("DUMP.SP"), 0, true, TimeSpan.FromMilliseconds(250));
                builder.Append(data);
                WaitDelay.GetInstance().Wait(500);
                // The five scale dumps SC1 to SC5 supply the "SC1.*" to "SC5.*" keys read by the
                // scale, calibration and diagnostics readers.
                data = m_communications.GetNonTerminatedData(m_communications.PrepareOutgoingCommand("DUMP.SC1"), 0, true, TimeSpan.FromMilliseconds(250));
                builder.Append(data);
                WaitDelay.GetInstance().Wait(500);
                data = m_communications.GetNonTerminatedData(m_communications.PrepareOutgoingCommand("DUMP.SC2"), 0, true, TimeSpan.FromMilliseconds(250));
                builder.Append(data);
                WaitDelay.GetInstance().Wait(500);
                data = m_communications.GetNonTerminatedData(m_communications.PrepareOutgoingCommand("DUMP.SC3"), 0, true, TimeSpan.FromMilliseconds(250));
                builder.Append(data);
                WaitDelay.GetInstance().Wait(500);
                data = m_communications.GetNonTerminatedData(m_communications.PrepareOutgoingCommand("DUMP.SC4"), 0, true, TimeSpan.FromMilliseconds(250));
                builder.Append(data);
                WaitDelay.GetInstance().Wait(500);
                data = m_communications.GetNonTerminatedData(m_communications.PrepareOutgoingCommand("DUMP.SC5"), 0, true, TimeSpan.FromMilliseconds(250));
                builder.Append(data);
                WaitDelay.GetInstance().Wait(500);
                // The COM dump carries both port prefixes. ReadAndUpdateCommunications reads only
                // the one that matches the scale link type.
                data = m_communications.GetNonTerminatedData(m_communications.PrepareOutgoingCommand("DUMP.COM"), 0, true, TimeSpan.FromMilliseconds(250));
                builder.Append(data);
                WaitDelay.GetInstance().Wait(500);
                data = m_communications.GetNonTerminatedData(m_communications.PrepareOutgoingCommand("DUMP.SY"), 0, true, TimeSpan.FromMilliseconds(250));
                builder.Append(data);
                WaitDelay.GetInstance().Wait(500);
                // These three use GetTerminatedData with no pause between them. Their replies
                // reach the readers only if they contain "DIA.NOISE.TIME=...",
                // "DIA.NOISE.THRESH=..." and "SMPRAT=..." lines.
                data = m_communications.GetTerminatedData(m_communications.PrepareOutgoingCommand("DIA.NOISE.TIME"));
                builder.Append(data);
                data = m_communications.GetTerminatedData(m_communications.PrepareOutgoingCommand("DIA.NOISE.THRESH"));
                builder.Append(data);
                data = m_communications.GetTerminatedData(m_communications.PrepareOutgoingCommand("SMPRAT"));
                builder.Append(data);
                // Parsing and applying run only after every command has returned, so the settings
                // objects see one merged snapshot. No save or commit call is made here.
                ReadAndUpdateSettings(SplitDumpall(builder.ToString()));
            }
            finally
            {
                // Logged even when a communications call throws, which marks where a failed upload
                // ended.
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting GetFromiQube");
                }
            }
        }
    }
}
