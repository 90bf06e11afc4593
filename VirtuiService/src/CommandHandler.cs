/*
 * Turns one-line text commands into actions on a weighing indicator and returns a short text
 * reply. The constructor stores five injected services and fills a static table that maps
 * upper-case command keys to private handler methods, each wrapped in one of six delegate types.
 * ExecuteCommand parses an optional one-digit scale number and an optional value after '=', looks
 * up the key, and picks the call shape from the delegate's type name. It turns a true result into
 * "OK" and an unmatched or false one into "??". Handlers read or change scale controllers,
 * settings, the ticket printer or service communications, and two of them raise the StartStream
 * and StopStream events for a listener to act on.
 */
using Castle.MicroKernel;
using EVTADOR.Support;
using EVTADOR.VIRTUi.Formatters;
using EVTADOR.VIRTUi.Scale;
using EVTADOR.VIRTUi.Settings;
using log4net;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace EVTADOR.VIRTUi
{
    /// <summary>
    /// Instances share one static command table. Handlers either return a string, which goes back
    /// to the caller unchanged, or a boolean, which ExecuteCommand maps to OKResponse or
    /// ErrorResponse.
    /// </summary>
    public class CommandHandler : ICommandHandler
    {
        #region Fields

        /// <summary>
        /// Reply for an unknown, malformed or failed command; HandleCellStatusRequest also prints
        /// it for a missing reading.
        /// </summary>
        private const string DOUBLE_QUESTION = "??";
        /// <summary>
        /// Reply for a boolean command that succeeded; the comm start and stop handlers also return
        /// it directly.
        /// </summary>
        private const string OK = "OK";

        /// <summary>
        /// One logger for the class. Every method logs entry and exit at Info level, with the exit
        /// message in a finally block so it is written even when the body throws.
        /// </summary>
        private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Maps an upper-case command key to its handler delegate. Because the field is static,
        /// each constructor call replaces it with a table whose delegates are bound to the newest
        /// instance, so every instance dispatches to that instance's dependencies.
        /// </summary>
        private static Dictionary<string, Delegate> m_commands;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Checks all five dependencies before storing any of them. A null argument throws
        /// ArgumentNullException and leaves the shared command table as it was, because
        /// InitCommandTable runs only after every check has passed.
        /// </summary>
        public CommandHandler(IKernel kernel, IIndicator indicator,
            ISettingsManager settingsManager, ICommunicationsSettings commSettings,
            IStreamFormatterRepository streamFormatterRepository)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering CommandHandler"); }

            try
            {
                if (kernel == null)
                {
                    throw new ArgumentNullException("kernel can not be null.");
                }
                if (indicator == null)
                {
                    throw new ArgumentNullException("indicator can not be null.");
                }
                if (settingsManager == null)
                {
                    throw new ArgumentNullException("settingsManager can not be null.");
                }
                if (commSettings == null)
                {
                    throw new ArgumentNullException("commSettings can not be null.");
                }
                if (streamFormatterRepository == null)
                {
                    throw new ArgumentNullException("streamFormatterRepository can not be null.");
                }

                m_kernel = kernel;
                m_indicator = indicator;
                m_settings = settingsManager;
                m_commSettings = commSettings;
                m_streamFormatterRepository = streamFormatterRepository;

                // The table is built last; its delegates capture this instance, whose handlers
                // read the fields just assigned.
                InitCommandTable();
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting CommandHandler"); }
            }
        }

        #endregion Constructors

        #region Events

        /// <summary>
        /// Raised synchronously through OnStartStream when the SX command runs; the command reports
        /// success whether or not anyone is subscribed.
        /// </summary>
        public event EventHandler StartStream;

        /// <summary>
        /// Raised synchronously through OnStopStream when the EX command runs.
        /// </summary>
        public event EventHandler StopStream;

        #endregion Events

        #region Delegates

        /// <summary>
        /// Protocol command processor with no return or arguments
        /// </summary>
        /// <returns>True if the command was processed false otherwise</returns>
        private delegate Boolean GlobalCommand();

        /// <summary>
        /// Protocol command processor with return data and no arguments
        /// </summary>
        /// <returns>A processing response</returns>
        private delegate String GlobalCommandResponse();

        /// <summary>
        /// Protocol command processor with arguments and no return
        /// </summary>
        /// <param name="newValue">The command sub-command/value</param>
        /// <returns>True if the command was processed false otherwise</returns>
        private delegate Boolean GlobalCommandSet(String newValue);

        /// <summary>
        /// Scale Protocol command processor with no return or arguments
        /// </summary>
        /// <param name="scaleNumber">The 1 based scale number</param>
        /// <returns>True if the command was processed false otherwise</returns>
        private delegate Boolean ScaleCommand(Int32 scaleNumber);

        /// <summary>
        /// Scale Protocol command processor with return data and no argument
        /// </summary>
        /// <param name="scaleNumber">The 1 based scale number</param>
        /// <returns>A processing response</returns>
        private delegate String ScaleCommandResponse(Int32 scaleNumber);

        /// <summary>
        /// Scale Protocol command processor with arguments and no return
        /// </summary>
        /// <param name="scaleNumber">The 1 based scale number</param>
        /// <param name="newValue">The command sub-command/value</param>
        /// <returns>True if the command was processed false otherwise</returns>
        private delegate Boolean ScaleCommandSet(Int32 scaleNumber, String newValue);

        #endregion Delegates

        #region ICommandHandler members

        /// <summary>
        /// Splits a command line into key, optional value and scale number, runs the matching
        /// handler and returns its reply. For "sc2.settare=12.5" the key becomes "SC2.SETTARE=",
        /// the value "12.5" and the scale number 2, so HandleKeyedTare(2, "12.5") runs, and "OK"
        /// comes back if it returns true. A null input throws NullReferenceException at the first
        /// IndexOf. Handler exceptions that the handler itself does not catch pass out through
        /// here, since this method has no catch.
        /// </summary>
        public String ExecuteCommand(String incoming)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering ExecuteCommand"); }
            String rc;

            try
            {
                // Start from the error reply; only a matched handler that succeeds, or a response
                // handler, replaces it.
                rc = ErrorResponse;
                Int32 scaleNumber = 0;

                // The scale number is the single character just before the first dot. "SC3.ZERO"
                // has its dot at index 3, so the character at index 2, '3', gives 3. Only one
                // digit is ever read, and with no dot at all the number stays 0.
                var ndx = incoming.IndexOf('.');
                if (ndx >= 1)
                {
                    // TryParse leaves scaleNumber at 0 when that character is not a digit, as in
                    // "IQUBE.VER". Global handlers ignore it, while scale handlers turn 0 into
                    // index -1 and fail.
                    Int32.TryParse(incoming.Substring(ndx - 1, 1), out scaleNumber);
                }

                // A '=' marks a setter. The key keeps the '=', which is why setter keys in the
                // table end with it, and the text after the first '=' is the value.
                var equalndx = incoming.IndexOf('=');
                if (equalndx > -1)
                {
                    String value = incoming.Substring(equalndx + 1);
                    // Only the key is upper-cased. The value keeps its original case and any
                    // spaces, and it is empty when '=' ends the line.
                    String key = incoming.Substring(0, equalndx + 1).ToUpper();

                    if (m_commands.ContainsKey(key))
                    {
                        // The call shape is chosen by the delegate's type name, which for these
                        // nested delegate types is the bare name such as "ScaleCommandSet". A '='
                        // key whose delegate is not a setter type matches no case, so the reply
                        // stays "??".
                        switch (m_commands[key].GetType().Name)
                        {
                            case "GlobalCommandSet":
                                var gcs = m_commands[key] as GlobalCommandSet;
                                // A false return leaves the error reply in place.
                                if (gcs != null && gcs(value))
                                {
                                    rc = OKResponse;
                                }
                                break;

                            case "ScaleCommandSet":
                                var scs = m_commands[key] as ScaleCommandSet;
                                if (scs != null && scs(scaleNumber, value))
                                {
                                    rc = OKResponse;
                                }
                                break;
                        }
                    }
                }
                else
                {
                    // Without '=' the whole line, upper-cased, is the key, so "sc1.zero" finds
                    // "SC1.ZERO". Any leading or trailing characters, such as spaces, make the
                    // exact-match lookup miss.
                    incoming = incoming.ToUpper();

                    if (m_commands.ContainsKey(incoming))
                    {
                        switch (m_commands[incoming].GetType().Name)
                        {
                            case "GlobalCommand":
                                var gc = m_commands[incoming] as GlobalCommand;

                                if (gc != null && gc())
                                {
                                    rc = OKResponse;
                                }
                                break;

                            // Response handlers return their text as the reply. That text may
                            // itself be "??" from an error the handler caught; it is never
                            // replaced with "OK".
                            case "GlobalCommandResponse":
                                var gcr = m_commands[incoming] as GlobalCommandResponse;

                                if (gcr != null)
                                {
                                    rc = gcr();
                                }
                                break;

                            case "ScaleCommand":
                                var sc = m_commands[incoming] as ScaleCommand;

                                if (sc != null && sc(scaleNumber))
                                {
                                    rc = OKResponse;
                                }
                                break;

                            case "ScaleCommandResponse":
                                var scr = m_commands[incoming] as ScaleCommandResponse;

                                if (scr != null)
                                {
                                    rc = scr(scaleNumber);
                                }
                                break;
                        }
                    }
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting ExecuteCommand"); }
            }

            return rc;
        }

        #endregion ICommandHandler members

        #region Properties

        /// <summary>
        /// Read-only views of the two fixed replies, "??" and "OK".
        /// </summary>
        public String ErrorResponse { get { return DOUBLE_QUESTION; } }
        public String OKResponse { get { return OK; } }

        #endregion Properties

        #region Protected members

        /// <summary>
        /// Invokes StartStream subscribers on the calling thread with this handler as sender;
        /// nothing happens when there are none.
        /// </summary>
        protected virtual void OnStartStream(EventArgs e)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering OnStartStream"); }

            try
            {
                if (StartStream != null)
                {
                    StartStream(this, e);
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting OnStartStream"); }
            }
        }

        /// <summary>
        /// Invokes StopStream subscribers the same way as OnStartStream.
        /// </summary>
        protected virtual void OnStopStream(EventArgs e)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering OnStopStream"); }

            try
            {
                if (StopStream != null)
                {
                    StopStream(this, e);
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting OnStopStream"); }
            }
        }

        #endregion Protected members

        #region Private Methods

        /// <summary>
        /// Builds a multi-line report of every cell of every scale, using the cell monitor's raw
        /// and corrected millivolt readings. Each reading is shown with six decimals in the current
        /// culture, right-aligned in ten characters, or as "??" when it has no value. For scale 1,
        /// cell 2 with readings 1.5 and 1.48 in an English culture, the line has Scale#1, Cell#2,
        /// Raw:  1.500000 mV and Corrected:  1.480000 mV, separated by tabs and ending in CR LF.
        /// Exceptions from the monitor are not caught.
        /// </summary>
        private String HandleCellStatusRequest()
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering HandleCellStatusRequest"); }

            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("\r\n---Cell Status\r\n");
                // The result is indexed by scale number and then by cell number; Value1 holds the
                // raw reading and Value2 the corrected one.
                var scales = m_indicator.iQube.GetCellMonitor().GetCellValues(QueryType.RAW_CORRECTED_MV);

                foreach (var scaleNum in scales.Keys)
                {
                    foreach (var cellNum in scales[scaleNum].Keys)
                    {
                        sb.AppendFormat("Scale#{0}\t", scaleNum);
                        sb.AppendFormat("Cell#{0}\t", cellNum);

                        if (!(scales[scaleNum][cellNum].Value1).HasValue)
                        {
                            sb.AppendFormat("Raw:{0,10}\t", DOUBLE_QUESTION);
                        }
                        else
                        {
                            sb.AppendFormat("Raw:{0,10} mV\t", scales[scaleNum][cellNum].Value1.Value.ToString("N6", CultureInfo.CurrentCulture));
                        }

                        if (!(scales[scaleNum][cellNum].Value2).HasValue)
                        {
                            sb.AppendFormat("Corrected:{0,10}\t", DOUBLE_QUESTION);
                        }
                        else
                        {
                            sb.AppendFormat("Corrected:{0,10} mV\r\n", scales[scaleNum][cellNum].Value2.Value.ToString("N6", CultureInfo.CurrentCulture));
                        }
                    }
                }
                sb.Append("---End Cell Status\r\n");

                return sb.ToString();
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting HandleCellStatusRequest"); }
            }
        }

        /// <summary>
        /// Replies with the snapshot's gross weight and unit text joined by one space. Any
        /// exception, including the index of -1 that scale number 0 produces, yields "??".
        /// </summary>
        private String HandleCommandGetGross(Int32 scaleNumber)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering HandleCommandGetGross"); }

            try
            {
                // scaleNumber is 1-based, so the controller index is one less; scale 3 reads
                // element 2.
                var snapshot = m_indicator.ScaleControllers[scaleNumber - 1].Snapshot;

                return String.Format("{0} {1}", snapshot.GrossWeight, snapshot.PrintableUnitsString);
            }
            catch
            {
                return ErrorResponse;
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting HandleCommandGetGross"); }
            }
        }

        /// <summary>
        /// Same as HandleCommandGetGross but with the net weight.
        /// </summary>
        private String HandleCommandGetNet(Int32 scaleNumber)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering HandleCommandGetNet"); }

            try
            {
                var snapshot = m_indicator.ScaleControllers[scaleNumber - 1].Snapshot;

                return String.Format("{0} {1}", snapshot.NetWeight, snapshot.PrintableUnitsString);
            }
            catch
            {
                return ErrorResponse;
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting HandleCommandGetNet"); }
            }
        }

        /// <summary>
        /// Same as HandleCommandGetGross but with the tare weight.
        /// </summary>
        private String HandleCommandGetTare(Int32 scaleNumber)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering HandleCommandGetTare"); }

            try
            {
                var snapshot = m_indicator.ScaleControllers[scaleNumber - 1].Snapshot;

                return String.Format("{0} {1}", snapshot.TareWeight, snapshot.PrintableUnitsString);
            }
            catch
            {
                return ErrorResponse;
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting HandleCommandGetTare"); }
            }
        }

        private String HandleCommandGrossFormat()
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering HandleCommandGrossFormat"); }

            try
            {
                return m_settings.TicketSettings.GrossFormat;
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting HandleCommandGrossFormat"); }
            }
        }

        /// <summary>
        /// Lists every key in the command table, one per line, sorted with the default string
        /// comparer and framed by a header and a footer. Setter keys appear with their trailing
        /// '=', which is the form a caller must send.
        /// </summary>
        private String HandleCommandHelp()
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering HandleCommandHelp"); }

            try
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("Available Commands\r\n");
                sb.Append("------------------\r\n");

                // Copying the keys into an array lets them be sorted without touching the
                // dictionary.
                var commands = new String[m_commands.Keys.Count];
                m_commands.Keys.CopyTo(commands, 0);
                Array.Sort(commands);

                for (int ndx = 0; ndx < commands.Length; ndx++)
                {
                    sb.Append(commands[ndx]);
                    sb.Append("\r\n");
                }
                sb.Append("--- End of List ---\r\n");

                return sb.ToString();
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting HandleCommandHelp"); }
            }
        }

        /// <summary>
        /// Replies with "IQUBE.SN=" and the device serial number, ending in a lone CR; a failure
        /// while reading it yields "??".
        /// </summary>
        private String HandleCommandQubeSerial()
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering HandleCommandQubeSerial"); }

            try
            {
                return String.Format("IQUBE.SN={0}\r", m_indicator.iQube.SerialNumber.SerialNumber);
            }
            catch
            {
                return ErrorResponse;
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting HandleCommandQubeSerial"); }
            }
        }

        /// <summary>
        /// Replies with "IQUBE.VER=" and the device version, ending in a lone CR; a failure while
        /// reading it yields "??".
        /// </summary>
        private String HandleCommandQubeVersion()
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering HandleCommandQubeVersion"); }

            try
            {
                return String.Format("IQUBE.VER={0}\r", m_indicator.iQube.VersionNumber.VersionNumber);
            }
            catch
            {
                return ErrorResponse;
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting HandleCommandQubeVersion"); }
            }
        }

        /// <summary>
        /// Reports success once the event has been raised. A subscriber that throws sends the
        /// exception out of ExecuteCommand, because neither this method nor OnStartStream catches
        /// it.
        /// </summary>
        private Boolean HandleCommandStartStream()
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering HandleCommandStartStream"); }

            try
            {
                // Fire the event to start streaming.
                OnStartStream(EventArgs.Empty);

                return true;
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting HandleCommandStartStream"); }
            }
        }

        /// <summary>
        /// Reports success once StopStream has been raised; subscriber exceptions propagate as they
        /// do for the start command.
        /// </summary>
        private Boolean HandleCommandStopStream()
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering HandleCommandStopStream"); }

            try
            {
                // Fire the event to stop streaming.
                OnStopStream(EventArgs.Empty);

                return true;
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting HandleCommandStopStream"); }
            }
        }

        /// <summary>
        /// Returns the configured unit identification text as the reply, or "??" if reading the
        /// settings throws.
        /// </summary>
        private String HandleCommandUnitID()
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering HandleCommandUnitID"); }

            try
            {
                String rc;
                try
                {
                    rc = m_settings.TicketSettings.UnitIdentification;
                }
                catch
                {
                    rc = ErrorResponse;
                }

                return rc;
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting HandleCommandUnitID"); }
            }
        }

        private String HandleCommandUpdateRate()
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering HandleCommandUpdateRate"); }

            try
            {
                String rc;
                try
                {
                    rc = EdpEnumAttribute.FromMember(m_settings.VirtuiSettings.UpdateRate);
                }
                catch
                {
                    rc = ErrorResponse;
                }

                return rc;
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting HandleCommandUpdateRate"); }
            }
        }

        /// <summary>
        /// Replies with "V", the application version and " VIRTUi".
        /// </summary>
        private String HandleCommandVersion()
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering HandleCommandVersion"); }

            try
            {
                return String.Format("V{0} VIRTUi", AppUtility.AppVersion);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting HandleCommandVersion"); }
            }
        }

        /// <summary>
        /// Clears the tare of a 1-based scale. Any exception, including index -1 from scale number
        /// 0 or an index past the last controller, becomes false and so "??".
        /// </summary>
        private bool HandleKeyClearTare(Int32 scaleNumber)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering HandleKeyClearTare"); }

            try
            {
                try
                {
                    m_indicator.ScaleControllers[scaleNumber - 1].ClearTare();
                    return true;
                }
                catch
                {
                    return false;
                }
            }

            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting HandleKeyClearTare"); }
            }
        }

        /// <summary>
        /// Applies a keyed tare to a 1-based scale. The value is parsed with the invariant culture,
        /// so "12.5" and "1.25E1" both give 12.5. "12,5" fails to parse, returns false and leads to
        /// "??" without touching the scale.
        /// </summary>
        private Boolean HandleKeyedTare(Int32 scaleNumber, String value)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering HandleKeyedTare"); }

            try
            {
                try
                {
                    Single tare;
                    if (Single.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out tare))
                    {
                        m_indicator.ScaleControllers[scaleNumber - 1].Tare(tare);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch
                {
                    return false;
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting HandleKeyedTare"); }
            }
        }

        /// <summary>
        /// Puts a 1-based scale into gross mode; any exception becomes false.
        /// </summary>
        private bool HandleKeyGross(Int32 scaleNumber)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering HandleKeyGross"); }

            try
            {
                try
                {
                    m_indicator.ScaleControllers[scaleNumber - 1].SetGrossMode();
                    return true;
                }
                catch
                {
                    return false;
                }
            }

            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting HandleKeyGross"); }
            }
        }

        /// <summary>
        /// Switches a 1-based scale between weigh modes with ToggleWeighMode; any exception becomes
        /// false.
        /// </summary>
        private bool HandleKeyGrossNet(Int32 scaleNumber)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering HandleKeyGrossNet"); }

            try
            {
                try
                {
                    m_indicator.ScaleControllers[scaleNumber - 1].ToggleWeighMode();
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting HandleKeyGrossNet"); }
            }
        }

        /// <summary>
        /// Puts a 1-based scale into net mode; any exception becomes false.
        /// </summary>
        private bool HandleKeyNet(Int32 scaleNumber)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering HandleKeyNet"); }

            try
            {
                try
                {
                    m_indicator.ScaleControllers[scaleNumber - 1].SetNetMode();
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting HandleKeyNet"); }
            }
        }

        /// <summary>
        /// Selects the primary units on a 1-based scale; any exception becomes false.
        /// </summary>
        private bool HandleKeyPrimary(Int32 scaleNumber)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering HandleKeyPrimary"); }

            try
            {
                try
                {
                    m_indicator.ScaleControllers[scaleNumber - 1].SetPrimaryUnits();
                    return true;
                }
                catch
                {
                    return false;
                }
            }

            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting HandleKeyPrimary"); }
            }
        }

        /// <summary>
        /// Resolves a ticket printer from the container on each call and prints for the indicator's
        /// current scale, not for a numbered one. A null resolution still counts as success; any
        /// exception from resolving or printing gives false.
        /// </summary>
        private Boolean HandleKeyPrint()
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering HandleKeyPrint"); }

            try
            {
                try
                {
                    var printer = m_kernel.Resolve<ITicketPrinter>();

                    if (printer != null)
                    {
                        printer.PrintTicket(m_indicator.CurrentScale);
                    }
                }
                catch (Exception)
                {
                    return false;
                }

                return true;
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting HandleKeyPrint"); }
            }
        }

        /// <summary>
        /// Selects the secondary units on a 1-based scale; any exception becomes false.
        /// </summary>
        private bool HandleKeySecondary(Int32 scaleNumber)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering HandleKeySecondary"); }

            try
            {
                try
                {
                    m_indicator.ScaleControllers[scaleNumber - 1].SetSecondaryUnits();
                    return true;
                }
                catch
                {
                    return false;
                }
            }

            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting HandleKeySecondary"); }
            }
        }

        /// <summary>
        /// Tares a 1-based scale with the parameterless Tare call, unlike HandleKeyedTare, which
        /// passes a parsed value; any exception becomes false.
        /// </summary>
        private bool HandleKeyTare(Int32 scaleNumber)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering HandleKeyTare"); }

            try
            {
                try
                {
                    m_indicator.ScaleControllers[scaleNumber - 1].Tare();
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting HandleKeyTare"); }
            }
        }

        /// <summary>
        /// Toggles the units of a 1-based scale; any exception becomes false.
        /// </summary>
        private bool HandleKeyUnits(Int32 scaleNumber)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering HandleKeyUnits"); }

            try
            {
                try
                {
                    m_indicator.ScaleControllers[scaleNumber - 1].ToggleUnits();
                    return true;
                }
                catch
                {
                    return false;
                }
            }

            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting HandleKeyUnits"); }
            }
        }

        /// <summary>
        /// Zeroes a 1-based scale; any exception becomes false.
        /// </summary>
        private bool HandleKeyZero(Int32 scaleNumber)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering HandleKeyZero"); }

            try
            {
                try
                {
                    m_indicator.ScaleControllers[scaleNumber - 1].ZeroScale();
                    return true;
                }
                catch
                {
                    return false;
                }
            }

            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting HandleKeyZero"); }
            }
        }

        /// <summary>
        /// Parses the value as an integer in the current culture and passes it unchanged to
        /// CurrentScaleIndex. A parse failure, or an exception from the setter, gives false. So
        /// "SETCURRENTSCALE=2" sets the index to 2, and "SETCURRENTSCALE=x" replies "??".
        /// </summary>
        private Boolean HandleSetCurrentScale(String newValue)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering HandleSetCurrentScale"); }

            try
            {
                var scaleIndex = 0;

                if (Int32.TryParse(newValue, out scaleIndex))
                {
                    try
                    {
                        m_indicator.CurrentScaleIndex = scaleIndex;
                        return true;
                    }
                    catch
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting HandleSetCurrentScale"); }
            }
        }

        /// <summary>
        /// Starts service communications and replies "OK"; an exception from the indicator is not
        /// caught and leaves ExecuteCommand.
        /// </summary>
        private String HandleStartCommRequest()
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering HandleStartCommRequest"); }

            try
            {
                m_indicator.StartupServiceCommunications();
                return OK;
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting HandleStartCommRequest"); }
            }
        }

        /// <summary>
        /// Shuts down service communications and replies "OK"; an exception from the indicator is
        /// not caught.
        /// </summary>
        private String HandleStopCommRequest()
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering HandleStopCommRequest"); }

            try
            {
                m_indicator.ShutdownServiceCommunications();
                return OK;
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting HandleStopCommRequest"); }
            }
        }

        /// <summary>
        /// Creates a new dictionary and registers every command. Keys must be upper case because
        /// ExecuteCommand upper-cases its lookup key, and Dictionary.Add throws on a duplicate key,
        /// so each key may appear only once. Scale keys repeat per scale number and share one
        /// handler, which learns the scale from the digit that ExecuteCommand parses out of the
        /// key.
        /// </summary>
        private void InitCommandTable()
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering InitCommandTable"); }

            try
            {
                m_commands = new Dictionary<string, Delegate>();

                // Global commands.
                m_commands.Add("UID", new GlobalCommandResponse(this.HandleCommandUnitID));
                m_commands.Add("KPRINT", new GlobalCommand(this.HandleKeyPrint));
                m_commands.Add("SETCURRENTSCALE=", new GlobalCommandSet(this.HandleSetCurrentScale));

                // Scale commands.
                m_commands.Add("SC1.ZERO", new ScaleCommand(this.HandleKeyZero));
                m_commands.Add("SC2.ZERO", new ScaleCommand(this.HandleKeyZero));
                m_commands.Add("SC3.ZERO", new ScaleCommand(this.HandleKeyZero));
                m_commands.Add("SC4.ZERO", new ScaleCommand(this.HandleKeyZero));
                m_commands.Add("SC5.ZERO", new ScaleCommand(this.HandleKeyZero));

                m_commands.Add("SC1.GROSSNET", new ScaleCommand(this.HandleKeyGrossNet));
                m_commands.Add("SC2.GROSSNET", new ScaleCommand(this.HandleKeyGrossNet));
                m_commands.Add("SC3.GROSSNET", new ScaleCommand(this.HandleKeyGrossNet));
                m_commands.Add("SC4.GROSSNET", new ScaleCommand(this.HandleKeyGrossNet));
                m_commands.Add("SC5.GROSSNET", new ScaleCommand(this.HandleKeyGrossNet));

                m_commands.Add("SC1.GROSS", new ScaleCommand(this.HandleKeyGross));
                m_commands.Add("SC2.GROSS", new ScaleCommand(this.HandleKeyGross));
                m_commands.Add("SC3.GROSS", new ScaleCommand(this.HandleKeyGross));
                m_commands.Add("SC4.GROSS", new ScaleCommand(this.HandleKeyGross));
                m_commands.Add("SC5.GROSS", new ScaleCommand(this.HandleKeyGross));

                m_commands.Add("SC1.NET", new ScaleCommand(this.HandleKeyNet));
                m_commands.Add("SC2.NET", new ScaleCommand(this.HandleKeyNet));
                m_commands.Add("SC3.NET", new ScaleCommand(this.HandleKeyNet));
                m_commands.Add("SC4.NET", new ScaleCommand(this.HandleKeyNet));
                m_commands.Add("SC5.NET", new ScaleCommand(this.HandleKeyNet));

                // Tare, keyed tare and clear tare are registered for scales 1 to 4 only, so their
                // SC5 forms find no entry and reply "??".
                m_commands.Add("SC1.TARE", new ScaleCommand(this.HandleKeyTare));
                m_commands.Add("SC2.TARE", new ScaleCommand(this.HandleKeyTare));
                m_commands.Add("SC3.TARE", new ScaleCommand(this.HandleKeyTare));
                m_commands.Add("SC4.TARE", new ScaleCommand(this.HandleKeyTare));
                m_commands.Add("SC1.SETTARE=", new ScaleCommandSet(this.HandleKeyedTare));
                m_commands.Add("SC2.SETTARE=", new ScaleCommandSet(this.HandleKeyedTare));
                m_commands.Add("SC3.SETTARE=", new ScaleCommandSet(this.HandleKeyedTare));
                m_commands.Add("SC4.SETTARE=", new ScaleCommandSet(this.HandleKeyedTare));

                m_commands.Add("SC1.UNITS", new ScaleCommand(this.HandleKeyUnits));
                m_commands.Add("SC2.UNITS", new ScaleCommand(this.HandleKeyUnits));
                m_commands.Add("SC3.UNITS", new ScaleCommand(this.HandleKeyUnits));
                m_commands.Add("SC4.UNITS", new ScaleCommand(this.HandleKeyUnits));
                m_commands.Add("SC5.UNITS", new ScaleCommand(this.HandleKeyUnits));

                m_commands.Add("SC1.PRI", new ScaleCommand(this.HandleKeyPrimary));
                m_commands.Add("SC2.PRI", new ScaleCommand(this.HandleKeyPrimary));
                m_commands.Add("SC3.PRI", new ScaleCommand(this.HandleKeyPrimary));
                m_commands.Add("SC4.PRI", new ScaleCommand(this.HandleKeyPrimary));
                m_commands.Add("SC5.PRI", new ScaleCommand(this.HandleKeyPrimary));

                m_commands.Add("SC1.SEC", new ScaleCommand(this.HandleKeySecondary));
                m_commands.Add("SC2.SEC", new ScaleCommand(this.HandleKeySecondary));
                m_commands.Add("SC3.SEC", new ScaleCommand(this.HandleKeySecondary));
                m_commands.Add("SC4.SEC", new ScaleCommand(this.HandleKeySecondary));
                m_commands.Add("SC5.SEC", new ScaleCommand(this.HandleKeySecondary));

                m_commands.Add("SC1.CLRTAR", new ScaleCommand(this.HandleKeyClearTare));
                m_commands.Add("SC2.CLRTAR", new ScaleCommand(this.HandleKeyClearTare));
                m_commands.Add("SC3.CLRTAR", new ScaleCommand(this.HandleKeyClearTare));
                m_commands.Add("SC4.CLRTAR", new ScaleCommand(this.HandleKeyClearTare));

                m_commands.Add("VERSION", new GlobalCommandResponse(this.HandleCommandVersion));
                m_commands.Add("IQUBE.VER", new GlobalCommandResponse(this.HandleCommandQubeVersion));
                m_commands.Add("IQUBE.SN", new GlobalCommandResponse(this.HandleCommandQubeSerial));

                // S replies with a formatted stream frame, and P with the weight in the scale's
                // current mode.
                m_commands.Add("SC1.S", new ScaleCommandResponse(this.SendStreamFrame));
                m_commands.Add("SC2.S", new ScaleCommandResponse(this.SendStreamFrame));
                m_commands.Add("SC3.S", new ScaleCommandResponse(this.SendStreamFrame));
                m_commands.Add("SC4.S", new ScaleCommandResponse(this.SendStreamFrame));
                m_commands.Add("SC5.S", new ScaleCommandResponse(this.SendStreamFrame));

                m_commands.Add("SC1.P", new ScaleCommandResponse(this.SendCurrentWeightWithUnits));
                m_commands.Add("SC2.P", new ScaleCommandResponse(this.SendCurrentWeightWithUnits));
                m_commands.Add("SC3.P", new ScaleCommandResponse(this.SendCurrentWeightWithUnits));
                m_commands.Add("SC4.P", new ScaleCommandResponse(this.SendCurrentWeightWithUnits));
                m_commands.Add("SC5.P", new ScaleCommandResponse(this.SendCurrentWeightWithUnits));

                // SX and EX carry no scale number; they only raise the stream events.
                m_commands.Add("SX", new GlobalCommand(HandleCommandStartStream));
                m_commands.Add("EX", new GlobalCommand(HandleCommandStopStream));

                // The XG, XT and XN queries are registered for scales 1 to 4 only.
                m_commands.Add("SC1.XG", new ScaleCommandResponse(this.HandleCommandGetGross));
                m_commands.Add("SC2.XG", new ScaleCommandResponse(this.HandleCommandGetGross));
                m_commands.Add("SC3.XG", new ScaleCommandResponse(this.HandleCommandGetGross));
                m_commands.Add("SC4.XG", new ScaleCommandResponse(this.HandleCommandGetGross));

                m_commands.Add("SC1.XT", new ScaleCommandResponse(this.HandleCommandGetTare));
                m_commands.Add("SC2.XT", new ScaleCommandResponse(this.HandleCommandGetTare));
                m_commands.Add("SC3.XT", new ScaleCommandResponse(this.HandleCommandGetTare));
                m_commands.Add("SC4.XT", new ScaleCommandResponse(this.HandleCommandGetTare));

                m_commands.Add("SC1.XN", new ScaleCommandResponse(this.HandleCommandGetNet));
                m_commands.Add("SC2.XN", new ScaleCommandResponse(this.HandleCommandGetNet));
                m_commands.Add("SC3.XN", new ScaleCommandResponse(this.HandleCommandGetNet));
                m_commands.Add("SC4.XN", new ScaleCommandResponse(this.HandleCommandGetNet));

                // HELP lists this table; CELLSTAT, STOPCOMM and STARTCOMM call the indicator
                // directly.
                m_commands.Add("HELP", new GlobalCommandResponse(this.HandleCommandHelp));
                m_commands.Add("CELLSTAT", new GlobalCommandResponse(this.HandleCellStatusRequest));
                m_commands.Add("STOPCOMM", new GlobalCommandResponse(this.HandleStopCommRequest));
                m_commands.Add("STARTCOMM", new GlobalCommandResponse(this.HandleStartCommRequest));
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting InitCommandTable"); }
            }
        }

        /// <summary>
        /// Replies with the gross weight when the snapshot is in gross mode and the net weight in
        /// any other mode, plus the unit text. It has no catch, unlike the XG, XN and XT handlers,
        /// so scale number 0 or an absent controller throws out of ExecuteCommand instead of giving
        /// "??".
        /// </summary>
        private String SendCurrentWeightWithUnits(int scaleNumber)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering SendCurrentWeightWithUnits"); }

            try
            {
                var snapshot = m_indicator.ScaleControllers[scaleNumber - 1].Snapshot;
                if (snapshot.WeighMode == WeighMode.Gross)
                {
                    return String.Format("{0} {1}", snapshot.GrossWeight, snapshot.PrintableUnitsString);
                }

                return String.Format("{0} {1}", snapshot.NetWeight, snapshot.PrintableUnitsString);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting SendCurrentWeightWithUnits"); }
            }
        }

        /// <summary>
        /// Formats one stream frame for a 1-based scale, using the formatter the repository
        /// currently supplies and the configured line terminator. A formatting or index failure
        /// yields "??".
        /// </summary>
        private String SendStreamFrame(Int32 scaleNumber)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering SendStreamFrame"); }

            try
            {
                // Read outside the inner try, so an exception from the settings propagates rather
                // than becoming "??".
                EndOfLineTerminators eol = m_commSettings.EdpTerminator;
                try
                {
                    return m_streamFormatterRepository.GetFormatter().Format(m_indicator.ScaleControllers[scaleNumber - 1], eol);
                }
                catch
                {
                    return ErrorResponse;
                }
            }

            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting SendStreamFrame"); }
            }
        }

        #endregion Private Methods

        #region Fields
        /// <summary>
        /// Dependencies set once in the constructor, which rejects nulls, so none is null
        /// afterwards.
        /// </summary>
        private readonly ICommunicationsSettings m_commSettings;
        private readonly IIndicator m_indicator;
        private readonly IKernel m_kernel;
        private readonly ISettingsManager m_settings;
        private readonly IStreamFormatterRepository m_streamFormatterRepository;
        #endregion Fields
    }
}
