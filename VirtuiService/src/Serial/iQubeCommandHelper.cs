/*
 * Turns scale, load-cell, board and diagnostic operations into single ASCII command lines and
 * writes each one through the ScaleCommunications channel of the indicator given to the
 * constructor. Every public method follows the same path: it logs entry when Info logging is on,
 * builds the text (with string.Format in all but a few fixed-text commands), calls Send once, and
 * logs exit from a finally block so the exit line appears even when Send throws. The indicator
 * reference is the only state; nothing is remembered between calls and no reply is read, so any
 * order the device needs between commands is left to the caller. Commands start with SC, LC or SY
 * plus a number, or with a bare word such as DIA, VERSION or RS, and every one ends in a carriage
 * return. Numeric setting values are converted with the invariant culture so the text does not
 * change with the machine's regional settings.
 */
using log4net;
using EVTADOR.Serial;
using EVTADOR.VIRTUi.Settings;
using System.Globalization;
using System.Reflection;

namespace EVTADOR.VIRTUi.Serial
{
    public class iQubeCommandHelper : IiQubeCommandHelper
    {
        /// <summary>
        /// One logger serves the whole class. GetCurrentMethod().DeclaringType runs inside the
        /// static initializer, so it resolves to iQubeCommandHelper and every entry and exit line
        /// below is filed under this type's name.
        /// </summary>
        private static readonly ILog m_logger =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Source of the ScaleCommunications channel that every command method writes to. It is
        /// assigned only in the constructor and is readonly, so all commands from one helper go
        /// through the same indicator object.
        /// </summary>
        private readonly IIndicator m_indicator;

        /// <summary>
        /// Only stores the indicator and never touches its channel, so constructing the helper
        /// sends nothing to the device. The indicator must be non-null before any command method
        /// runs, because each one dereferences it to reach ScaleCommunications.
        /// </summary>
        public iQubeCommandHelper(IIndicator indicator)
        {
            // The IsInfoEnabled check keeps the Info call off the path when that level is switched
            // off. Every method below repeats the same guard around both its entry and its exit
            // message.
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering iQubeCommandHelper");
            }

            // The try/finally pairs the entry message with an exit message. There is no catch, so
            // nothing here is swallowed.
            try
            {
                m_indicator = indicator;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting iQubeCommandHelper");
                }
            }
        }

        /// <summary>
        /// Sends a fixed clear request with no scale, cell or board number attached. The format
        /// string has no placeholders, so the text produced is exactly the literal.
        /// </summary>
        public void PerformClearDiagnosticsCommand()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering PerformClearDiagnosticsCommand");
            }

            // From here on, each method has this shape: if Send throws, the finally block still
            // logs the exit line, and the exception then reaches the caller unchanged, because
            // nothing catches it.
            try
            {
                m_indicator.ScaleCommunications.Send(string.Format("DIA.CLEAR\r"));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting PerformClearDiagnosticsCommand");
                }
            }
        }

        /// <summary>
        /// Rezero for one scale. The number goes straight after "SC", so scale 2 gives
        /// "SC2.REZERO\r". No range check is made: 0 or a negative number is sent as written, for
        /// example "SC-1.REZERO\r".
        /// </summary>
        public void PerformScaleCalibrationRezero(int scaleNumber)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering PerformScaleCalibrationRezero");
            }

            try
            {
                m_indicator.ScaleCommunications.Send(
                    string.Format("SC{0}.REZERO\r", scaleNumber));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting PerformScaleCalibrationRezero");
                }
            }
        }

        /// <summary>
        /// Span step for one scale, for example "SC3.WSPAN\r" for scale 3. Only the scale number
        /// varies; no weight travels with this command, and the helper keeps no value from earlier
        /// calls that it could add.
        /// </summary>
        public void PerformScaleCalibrationSpan(int scaleNumber)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering PerformScaleCalibrationSpan");
            }

            try
            {
                m_indicator.ScaleCommunications.Send(
                    string.Format("SC{0}.WSPAN\r", scaleNumber));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting PerformScaleCalibrationSpan");
                }
            }
        }

        /// <summary>
        /// Zero step of calibration, "SC1.WZERO\r" for scale 1. It uses the WZERO key rather than
        /// the ZERO key sent by RequestScaleZero, and unlike that method it has no scale number
        /// that is skipped.
        /// </summary>
        public void PerformScaleCalibrationZero(int scaleNumber)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering PerformScaleCalibrationZero");
            }

            try
            {
                m_indicator.ScaleCommunications.Send(
                    string.Format("SC{0}.WZERO\r", scaleNumber));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting PerformScaleCalibrationZero");
                }
            }
        }

        /// <summary>
        /// Two numbers go into one key: the scale after "SC" and the point after ".C". Scale 1,
        /// point 3 gives "SC1.WLIN.C3\r". Neither number is checked against a range before sending.
        /// </summary>
        public void PerformScaleLinearCalibration(int scaleNumber, int linearPoint)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering PerformScaleLinearCalibration");
            }

            try
            {
                m_indicator.ScaleCommunications.Send(
                    string.Format("SC{0}.WLIN.C{1}\r", scaleNumber, linearPoint));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting PerformScaleLinearCalibration");
                }
            }
        }

        /// <summary>
        /// Uses a fixed system number 1 and no scale number. RequestScaleStreamFrame sends a
        /// per-scale "SCn.S\r" instead; this one sends "SY1.P\r" whatever the caller's context.
        /// </summary>
        public void RequestAllScalesStreamFrame()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestAllScalesStreamFrame");
            }

            try
            {
                m_indicator.ScaleCommunications.Send(
                    string.Format("SY1.P\r"));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestAllScalesStreamFrame");
                }
            }
        }

        /// <summary>
        /// The diagnostic requests from here on all send a fixed "DIA." text with no arguments.
        /// Each method returns as soon as Send returns and reads nothing back, so any data the
        /// device answers with is not handled in this class.
        /// </summary>
        public void RequestCellBalanceDiagnosticData()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestCellBalanceDiagnosticData");
            }

            try
            {
                m_indicator.ScaleCommunications.Send("DIA.UNBAL\r");
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestCellBalanceDiagnosticData");
                }
            }
        }

        /// <summary>
        /// Fixed text "DIA.CELLCONNECT\r". Like the other diagnostic requests, it names no cell, so
        /// the device chooses which cells the answer covers.
        /// </summary>
        public void RequestCellConnectionDiagnosticData()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestCellConnectionDiagnosticData");
            }

            try
            {
                m_indicator.ScaleCommunications.Send("DIA.CELLCONNECT\r");
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestCellConnectionDiagnosticData");
                }
            }
        }

        /// <summary>
        /// Fixed text "DIA.DRIFT\r" with no parameters. Calling it twice sends the command twice;
        /// the helper does not track or suppress repeated requests.
        /// </summary>
        public void RequestCellDriftDiagnosticData()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestCellDriftDiagnosticData");
            }

            try
            {
                m_indicator.ScaleCommunications.Send("DIA.DRIFT\r");
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestCellDriftDiagnosticData");
                }
            }
        }

        /// <summary>
        /// Fixed text "DIA.NOISE\r". No arguments and no reply handling, in the same pattern as the
        /// other diagnostic requests.
        /// </summary>
        public void RequestCellNoiseDiagnosticData()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestCellNoiseDiagnosticData");
            }

            try
            {
                m_indicator.ScaleCommunications.Send("DIA.NOISE\r");
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestCellNoiseDiagnosticData");
                }
            }
        }

        /// <summary>
        /// Sends the fixed key ZREF under the DIA prefix. Its Info messages use a shorter method
        /// name than the declaration, so log searches must use the text in those messages.
        /// </summary>
        public void RequestCellZeroReferenceDiagnosticData()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestCellZeroReferenceData");
            }

            try
            {
                m_indicator.ScaleCommunications.Send("DIA.ZREF\r");
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestCellZeroReferenceData");
                }
            }
        }

        /// <summary>
        /// Fixed text "DIA.PSEXC\r". Compare RequestExcitationVoltage, which targets one board by
        /// number with the SY prefix instead of the DIA group.
        /// </summary>
        public void RequestExcitationDiagnosticData()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestExcitationDiagnosticData");
            }

            try
            {
                m_indicator.ScaleCommunications.Send("DIA.PSEXC\r");
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestExcitationDiagnosticData");
                }
            }
        }

        /// <summary>
        /// The board number goes after "SY": board 2 gives "SY2.VOLTSEXC\r".
        /// RequestAllScalesStreamFrame uses the same SY prefix but hard-codes 1.
        /// </summary>
        public void RequestExcitationVoltage(int boardNumber)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestExcitationVoltage");
            }

            try
            {
                m_indicator.ScaleCommunications.Send(
                    string.Format("SY{0}.VOLTSEXC\r", boardNumber));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestExcitationVoltage");
                }
            }
        }

        /// <summary>
        /// Load-cell commands put the cell number after "LC": cell 4 gives "LC4.READ\r". The number
        /// is not range-checked here.
        /// </summary>
        public void RequestLoadCellConfig(int cellNumber)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestLoadCellConfig");
            }

            try
            {
                m_indicator.ScaleCommunications.Send(
                    string.Format("LC{0}.READ\r", cellNumber));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestLoadCellConfig");
                }
            }
        }

        /// <summary>
        /// Cell 2 gives "LC2.CMV\r". It sits beside RequestLoadCellRawMV, which differs only in the
        /// key (RMV instead of CMV).
        /// </summary>
        public void RequestLoadCellCorrectedMV(int cellNumber)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestLoadCellCorrectedMV");
            }

            try
            {
                m_indicator.ScaleCommunications.Send(
                    string.Format("LC{0}.CMV\r", cellNumber));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestLoadCellCorrectedMV");
                }
            }
        }

        /// <summary>
        /// Cell 1 gives "LC1.COUNTS\r". Only the cell number varies; nothing is parsed or returned.
        /// </summary>
        public void RequestLoadCellCounts(int cellNumber)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestLoadCellCounts");
            }

            try
            {
                m_indicator.ScaleCommunications.Send(
                    string.Format("LC{0}.COUNTS\r", cellNumber));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestLoadCellCounts");
                }
            }
        }

        /// <summary>
        /// Cell 3 gives "LC3.RMV\r", the RMV counterpart of RequestLoadCellCorrectedMV's CMV key.
        /// </summary>
        public void RequestLoadCellRawMV(int cellNumber)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestLoadCellRawMV");
            }

            try
            {
                m_indicator.ScaleCommunications.Send(
                    string.Format("LC{0}.RMV\r", cellNumber));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestLoadCellRawMV");
                }
            }
        }

        /// <summary>
        /// Cell 5 gives "LC5.WEIGHT\r". Load-cell requests have no skipped number like
        /// RequestScaleZero's scale 5, so every int is sent.
        /// </summary>
        public void RequestLoadCellWeight(int cellNumber)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestLoadCellWeight");
            }

            try
            {
                m_indicator.ScaleCommunications.Send(
                    string.Format("LC{0}.WEIGHT\r", cellNumber));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestLoadCellWeight");
                }
            }
        }

        /// <summary>
        /// Fixed text "DIA.MSCONNECT\r", with no board or cell argument.
        /// </summary>
        public void RequestMasterSlaveCommunicationsDiagnosticData()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestMasterSlaveCommunicationsDiagnosticData");
            }

            try
            {
                m_indicator.ScaleCommunications.Send("DIA.MSCONNECT\r");
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestMasterSlaveCommunicationsDiagnosticData");
                }
            }
        }

        /// <summary>
        /// Fixed text "DIA.OVERLOAD\r". RequestUnderloadedCellsDiagnosticData is its counterpart,
        /// with the UNDERLOAD key.
        /// </summary>
        public void RequestOverloadedCellsDiagnosticData()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestOverloadedCellsDiagnosticData");
            }

            try
            {
                m_indicator.ScaleCommunications.Send("DIA.OVERLOAD\r");
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestOverloadedCellsDiagnosticData");
                }
            }
        }

        /// <summary>
        /// Fixed text "DIA.PS\r", the group-wide diagnostic. RequestPowerSupplyVoltage instead asks
        /// one board by number.
        /// </summary>
        public void RequestPowerSupplyDiagnosticsData()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestPowerSupplyDiagnosticsData");
            }

            try
            {
                m_indicator.ScaleCommunications.Send("DIA.PS\r");
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestPowerSupplyDiagnosticsData");
                }
            }
        }

        /// <summary>
        /// Board 3 gives "SY3.VOLTSPS\r". It has the same shape as RequestExcitationVoltage, with
        /// VOLTSPS in place of VOLTSEXC.
        /// </summary>
        public void RequestPowerSupplyVoltage(int boardNumber)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestPowerSupplyVoltage");
            }

            try
            {
                m_indicator.ScaleCommunications.Send(
                    string.Format("SY{0}.VOLTSPS\r", boardNumber));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestPowerSupplyVoltage");
                }
            }
        }

        /// <summary>
        /// The shortest command here: "RS" plus a carriage return, with no prefix or number. This
        /// method does nothing else to the connection or to the helper's state.
        /// </summary>
        public void RequestReset()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestReset");
            }

            try
            {
                m_indicator.ScaleCommunications.Send("RS\r");
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestReset");
                }
            }
        }

        /// <summary>
        /// Scale 2 gives "SC2.CAPACITY\r". Unlike SetLoadCellCapacity, it carries no value and no
        /// "=".
        /// </summary>
        public void RequestScaleCapacity(int scaleNumber)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestScaleCapacity");
            }

            try
            {
                m_indicator.ScaleCommunications.Send(
                    string.Format("SC{0}.CAPACITY\r", scaleNumber));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestScaleCapacity");
                }
            }
        }

        /// <summary>
        /// Scale 1 gives "SC1.CLEARCN\r". The related setters SetScaleConsecutiveNumber and
        /// SetScaleConsecutiveNumberStart send CONSNUM and CONSTUP with a value.
        /// </summary>
        public void RequestScaleClearConsecutiveNumber(int scaleNumber)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestScaleClearConsecutiveNumber");
            }

            try
            {
                m_indicator.ScaleCommunications.Send(
                    string.Format("SC{0}.CLEARCN\r", scaleNumber));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestScaleClearConsecutiveNumber");
                }
            }
        }

        /// <summary>
        /// Scale 2 gives "SC2.XT\r". This only asks; RequestScaleSetTare is the method that sends a
        /// tare value.
        /// </summary>
        public void RequestScaleCurrentTareValue(int scaleNumber)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestScaleCurrentTareValue");
            }

            try
            {
                m_indicator.ScaleCommunications.Send(
                    string.Format("SC{0}.XT\r", scaleNumber));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestScaleCurrentTareValue");
                }
            }
        }

        /// <summary>
        /// Scale 1 gives "SC1.GROSS\r". Three related keys exist: GROSS here, NET in
        /// RequestScaleNetMode, and GROSSNET in RequestScaleGrossNetToggle.
        /// </summary>
        public void RequestScaleGrossMode(int scaleNumber)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestScaleGrossMode");
            }

            try
            {
                m_indicator.ScaleCommunications.Send(
                    string.Format("SC{0}.GROSS\r", scaleNumber));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestScaleGrossMode");
                }
            }
        }

        /// <summary>
        /// Scale 1 gives "SC1.GROSSNET\r". The helper does not know the scale's current mode, so
        /// two calls in a row send two identical commands.
        /// </summary>
        public void RequestScaleGrossNetToggle(int scaleNumber)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestScaleGrossNetToggle");
            }

            try
            {
                m_indicator.ScaleCommunications.Send(
                    string.Format("SC{0}.GROSSNET\r", scaleNumber));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestScaleGrossNetToggle");
                }
            }
        }

        /// <summary>
        /// Scale 2 gives "SC2.NET\r", the fixed-mode counterpart to the GROSS command above.
        /// </summary>
        public void RequestScaleNetMode(int scaleNumber)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestScaleNetMode");
            }

            try
            {
                m_indicator.ScaleCommunications.Send(
                    string.Format("SC{0}.NET\r", scaleNumber));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestScaleNetMode");
                }
            }
        }

        /// <summary>
        /// Scale 1 gives "SC1.PRINT\r". Any printed output is produced outside this method; it only
        /// sends the request.
        /// </summary>
        public void RequestScalePrint(int scaleNumber)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestScalePrint");
            }

            try
            {
                m_indicator.ScaleCommunications.Send(
                    string.Format("SC{0}.PRINT\r", scaleNumber));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestScalePrint");
                }
            }
        }

        /// <summary>
        /// Scale 1 gives "SC1.PRI\r". This switches between existing unit choices;
        /// SetScalePrimaryUnits is the method that sends a units value.
        /// </summary>
        public void RequestScaleSetPrimaryUnits(int scaleNumber)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestScaleSetPrimaryUnits");
            }

            try
            {
                m_indicator.ScaleCommunications.Send(
                    string.Format("SC{0}.PRI\r", scaleNumber));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestScaleSetPrimaryUnits");
                }
            }
        }

        /// <summary>
        /// Scale 1 gives "SC1.SEC\r", the SEC counterpart to RequestScaleSetPrimaryUnits.
        /// RequestScaleToggleUnits sends UNITS instead.
        /// </summary>
        public void RequestScaleSetSecondaryUnits(int scaleNumber)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestScaleSetSecondaryUnits");
            }

            try
            {
                m_indicator.ScaleCommunications.Send(
                    string.Format("SC{0}.SEC\r", scaleNumber));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestScaleSetSecondaryUnits");
                }
            }
        }

        /// <summary>
        /// Sends a given tare value, unlike RequestScaleTare, which sends none. Scale 1 with 2.5
        /// gives "SC1.SETTARE=2.5\r".
        /// </summary>
        public void RequestScaleSetTare(int scaleNumber, float tareValue)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestScaleSetTare");
            }

            try
            {
                // Formatting the float with the invariant culture keeps the decimal point a dot,
                // so a PC set to a comma-decimal culture still sends "2.5" rather than "2,5".
                string value =
                    tareValue.ToString(CultureInfo.InvariantCulture);

                m_indicator.ScaleCommunications.Send(
                    string.Format("SC{0}.SETTARE={1}\r", scaleNumber, value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestScaleSetTare");
                }
            }
        }

        /// <summary>
        /// Scale 3 gives "SC3.S\r", the per-scale form of the "SY1.P\r" request sent by
        /// RequestAllScalesStreamFrame.
        /// </summary>
        public void RequestScaleStreamFrame(int scaleNumber)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestScaleStreamFrame");
            }

            try
            {
                m_indicator.ScaleCommunications.Send(
                    string.Format("SC{0}.S\r", scaleNumber));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestScaleStreamFrame");
                }
            }
        }

        /// <summary>
        /// Scale 1 gives "SC1.TARE\r", with no value. RequestScaleTareClear sends CLRTARE for the
        /// same scale numbering.
        /// </summary>
        public void RequestScaleTare(int scaleNumber)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestScaleTare");
            }

            try
            {
                m_indicator.ScaleCommunications.Send(
                    string.Format("SC{0}.TARE\r", scaleNumber));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestScaleTare");
                }
            }
        }

        /// <summary>
        /// Scale 2 gives "SC2.CLRTARE\r". Clearing tare needs no value, and the helper keeps no
        /// tare of its own to reset.
        /// </summary>
        public void RequestScaleTareClear(int scaleNumber)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestScaleTareClear");
            }

            try
            {
                m_indicator.ScaleCommunications.Send(
                    string.Format("SC{0}.CLRTARE\r", scaleNumber));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestScaleTareClear");
                }
            }
        }

        /// <summary>
        /// Scale 1 gives "SC1.UNITS\r". This key takes no argument, unlike the PRI.UNITS and
        /// SEC.UNITS setters further down.
        /// </summary>
        public void RequestScaleToggleUnits(int scaleNumber)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestScaleToggleUnits");
            }

            try
            {
                m_indicator.ScaleCommunications.Send(
                    string.Format("SC{0}.UNITS\r", scaleNumber));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestScaleToggleUnits");
                }
            }
        }

        /// <summary>
        /// The only method that filters its number. When scaleNumber is 5, nothing is sent, yet the
        /// entry and exit lines are still logged and the method returns normally, so the caller
        /// sees no difference. Any other value, for example 2, sends "SC2.ZERO\r".
        /// </summary>
        public void RequestScaleZero(int scaleNumber)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestScaleZero");
            }

            try
            {
                // With 5 the try block is empty and the finally block still runs. Negative numbers
                // and 0 pass this test and are sent.
                if (scaleNumber != 5)
                {
                    m_indicator.ScaleCommunications.Send(
                        string.Format("SC{0}.ZERO\r", scaleNumber));
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestScaleZero");
                }
            }
        }

        /// <summary>
        /// Fixed text "SERIAL_NUMBER\r" with no prefix or number. The answer is not read here.
        /// </summary>
        public void RequestSerialNumber()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestSerialNumber");
            }

            try
            {
                m_indicator.ScaleCommunications.Send("SERIAL_NUMBER\r");
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestSerialNumber");
                }
            }
        }

        /// <summary>
        /// Fixed text "SYSMODE\r". Despite the method's wording, it only sends the request and
        /// returns nothing.
        /// </summary>
        public void RequestSetupSwitchState()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestSetupSwitchState");
            }

            try
            {
                m_indicator.ScaleCommunications.Send("SYSMODE\r");
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestSetupSwitchState");
                }
            }
        }

        /// <summary>
        /// Fixed text "DIA.UNDERLOAD\r", the counterpart of the OVERLOAD request.
        /// </summary>
        public void RequestUnderloadedCellsDiagnosticData()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestUnderloadedCellsDiagnosticData");
            }

            try
            {
                m_indicator.ScaleCommunications.Send("DIA.UNDERLOAD\r");
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestUnderloadedCellsDiagnosticData");
                }
            }
        }

        /// <summary>
        /// Fixed text "VERSION\r", with no prefix and no number, like RequestSerialNumber.
        /// </summary>
        public void RequestVersionNumber()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RequestVersionNumber");
            }

            try
            {
                m_indicator.ScaleCommunications.Send("VERSION\r");
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RequestVersionNumber");
                }
            }
        }

        /// <summary>
        /// A device-wide setting with no scale or cell prefix: 3 gives "CONFIG=3\r". The number is
        /// turned into text with the invariant culture before it is placed after "=".
        /// </summary>
        public void SetiQubeCellConfiguration(int cellConfiguration)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetiQubeCellConfiguration");
            }

            try
            {
                string value =
                    cellConfiguration.ToString(CultureInfo.InvariantCulture);

                m_indicator.ScaleCommunications.Send(
                    string.Format("CONFIG={0}\r", value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetiQubeCellConfiguration");
                }
            }
        }

        /// <summary>
        /// Load cell 2 with capacity 5000 gives "LC2.CAPCTY=5000\r". Invariant formatting puts no
        /// group separators into the number.
        /// </summary>
        public void SetLoadCellCapacity(int loadCellNumber, int capacity)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetLoadCellCapacity");
            }

            try
            {
                string value =
                    capacity.ToString(CultureInfo.InvariantCulture);

                m_indicator.ScaleCommunications.Send(
                    string.Format(
                        "LC{0}.CAPCTY={1}\r",
                        loadCellNumber,
                        value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetLoadCellCapacity");
                }
            }
        }

        public void SetLoadCellConfiguration(
            int loadCellNumber,
            LoadCellSettings settings)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetLoadCellConfiguration");
            }

            try
            {
                m_indicator.ScaleCommunications.Send(
                    string.Format(
                        "LC{0}.SET={1}\r",
                        loadCellNumber,
                        ""));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetLoadCellConfiguration");
                }
            }
        }

        /// <summary>
        /// The name is placed after "=" exactly as given, with no trimming or escaping.
        /// String.Format writes a null argument as nothing, so a null name for cell 1 gives
        /// "LC1.ID=\r".
        /// </summary>
        public void SetLoadCellName(int loadCellNumber, string name)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetLoadCellName");
            }

            try
            {
                string value = name;

                m_indicator.ScaleCommunications.Send(
                    string.Format(
                        "LC{0}.ID={1}\r",
                        loadCellNumber,
                        value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetLoadCellName");
                }
            }
        }

        /// <summary>
        /// Cell 3 with 2.5 gives "LC3.SENS=2.5\r". Invariant formatting keeps the dot whatever the
        /// regional settings are.
        /// </summary>
        public void SetLoadCellSensitivity(int loadCellNumber, float sensitivity)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetLoadCellSensitivity");
            }

            try
            {
                string value =
                    sensitivity.ToString(CultureInfo.InvariantCulture);

                m_indicator.ScaleCommunications.Send(
                    string.Format(
                        "LC{0}.SENS={1}\r",
                        loadCellNumber,
                        value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetLoadCellSensitivity");
                }
            }
        }

        /// <summary>
        /// The serial number string is inserted verbatim, as SetLoadCellName does with names: cell
        /// 1 with "ABC" gives "LC1.SRLNUM=ABC\r".
        /// </summary>
        public void SetLoadCellSerialNumber(int loadCellNumber, string serialNumber)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetLoadCellSerialNumber");
            }

            try
            {
                string value = serialNumber;

                m_indicator.ScaleCommunications.Send(
                    string.Format(
                        "LC{0}.SRLNUM={1}\r",
                        loadCellNumber,
                        value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetLoadCellSerialNumber");
                }
            }
        }

        /// <summary>
        /// Cell 2 with 0.75 gives "LC2.TRIM=0.75\r". The float is not rounded or range-checked
        /// before it is sent.
        /// </summary>
        public void SetLoadCellTrim(int loadCellNumber, float trim)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetLoadCellTrim");
            }

            try
            {
                string value =
                    trim.ToString(CultureInfo.InvariantCulture);

                m_indicator.ScaleCommunications.Send(
                    string.Format(
                        "LC{0}.TRIM={1}\r",
                        loadCellNumber,
                        value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetLoadCellTrim");
                }
            }
        }

        /// <summary>
        /// Uses the same ZERO key as RequestScaleZero, but under the LC prefix and with a value:
        /// cell 1 with 0.5 gives "LC1.ZERO=0.5\r". There is no skipped cell number here.
        /// </summary>
        public void SetLoadCellZero(int loadCellNumber, float zero)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetLoadCellZero");
            }

            try
            {
                string value =
                    zero.ToString(CultureInfo.InvariantCulture);

                m_indicator.ScaleCommunications.Send(
                    string.Format(
                        "LC{0}.ZERO={1}\r",
                        loadCellNumber,
                        value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetLoadCellZero");
                }
            }
        }

        /// <summary>
        /// This and the next two setters share the "SCn.LC." prefix and differ only in the final
        /// key (CD, CW, CZ). Scale 1 with 10 gives "SC1.LC.CD=10\r".
        /// </summary>
        public void SetScaleCalibrationDeadLoad(int scaleNumber, float weightValue)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScaleCalibrationDeadLoad");
            }

            try
            {
                string value =
                    weightValue.ToString(CultureInfo.InvariantCulture);

                m_indicator.ScaleCommunications.Send(
                    string.Format("SC{0}.LC.CD={1}\r", scaleNumber, value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScaleCalibrationDeadLoad");
                }
            }
        }

        /// <summary>
        /// Sends the CW key under "SCn.LC.", not the WSPAN or WVAL keys. Scale 2 with 100.5 gives
        /// "SC2.LC.CW=100.5\r".
        /// </summary>
        public void SetScaleCalibrationSpan(int scaleNumber, float weightValue)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScaleCalibrationSpan");
            }

            try
            {
                string value =
                    weightValue.ToString(CultureInfo.InvariantCulture);

                m_indicator.ScaleCommunications.Send(
                    string.Format("SC{0}.LC.CW={1}\r", scaleNumber, value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScaleCalibrationSpan");
                }
            }
        }

        /// <summary>
        /// Scale 1 with 0 gives "SC1.LC.CZ=0\r". As with the other float setters, the invariant
        /// culture decides the decimal separator.
        /// </summary>
        public void SetScaleCalibrationTemporaryZero(
            int scaleNumber,
            float weightValue)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScaleCalibrationTemporaryZero");
            }

            try
            {
                string value =
                    weightValue.ToString(CultureInfo.InvariantCulture);

                m_indicator.ScaleCommunications.Send(
                    string.Format("SC{0}.LC.CZ={1}\r", scaleNumber, value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScaleCalibrationTemporaryZero");
                }
            }
        }

        /// <summary>
        /// Scale number and calibration type become "SCn.CALTYPE=" followed by the text produced
        /// for the enum member.
        /// </summary>
        public void SetScaleCalibrationType(
            int scaleNumber,
            iQubeCalibrationType calibrationType)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScaleCalibrationType");
            }

            try
            {
                // The text after "=" is whatever EdpEnumAttribute.FromMember returns for the
                // member. The same lookup is used for every enum-valued setter below.
                string value = EdpEnumAttribute.FromMember(calibrationType);

                m_indicator.ScaleCommunications.Send(
                    string.Format(
                        "SC{0}.CALTYPE={1}\r",
                        scaleNumber,
                        value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScaleCalibrationType");
                }
            }
        }

        /// <summary>
        /// Scale 1 with 50 gives "SC1.WVAL=50\r". This is a separate line from the WSPAN and WZERO
        /// commands; nothing here sends them together.
        /// </summary>
        public void SetScaleCalibrationWeightValue(int scaleNumber, float weightValue)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScaleCalibrationWeightValue");
            }

            try
            {
                string value =
                    weightValue.ToString(CultureInfo.InvariantCulture);

                m_indicator.ScaleCommunications.Send(
                    string.Format("SC{0}.WVAL={1}\r", scaleNumber, value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScaleCalibrationWeightValue");
                }
            }
        }

        /// <summary>
        /// The cell list is passed through unchanged, so the caller must already have it in the
        /// exact text form the device accepts. This method does not build, check or reformat it.
        /// </summary>
        public void SetScaleCells(int scaleNumber, string cellList)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScaleCells");
            }

            try
            {
                string value = cellList;

                m_indicator.ScaleCommunications.Send(
                    string.Format("SC{0}.NCELLS={1}\r", scaleNumber, value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScaleCells");
                }
            }
        }

        /// <summary>
        /// Scale 2 with 42 gives "SC2.CONSNUM=42\r". RequestScaleClearConsecutiveNumber is the
        /// valueless CLEARCN counterpart.
        /// </summary>
        public void SetScaleConsecutiveNumber(int scaleNumber, int consecutiveNumber)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScaleConsecutiveNumber");
            }

            try
            {
                string value =
                    consecutiveNumber.ToString(CultureInfo.InvariantCulture);

                m_indicator.ScaleCommunications.Send(
                    string.Format(
                        "SC{0}.CONSNUM={1}\r",
                        scaleNumber,
                        value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScaleConsecutiveNumber");
                }
            }
        }

        /// <summary>
        /// Uses the CONSTUP key, not CONSNUM: scale 1 with 100 gives "SC1.CONSTUP=100\r".
        /// </summary>
        public void SetScaleConsecutiveNumberStart(
            int scaleNumber,
            int consecutiveNumberStart)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScaleConsecutiveNumberStart");
            }

            try
            {
                string value =
                    consecutiveNumberStart.ToString(CultureInfo.InvariantCulture);

                m_indicator.ScaleCommunications.Send(
                    string.Format(
                        "SC{0}.CONSTUP={1}\r",
                        scaleNumber,
                        value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScaleConsecutiveNumberStart");
                }
            }
        }

        /// <summary>
        /// The filter member is turned into text by EdpEnumAttribute.FromMember and sent under
        /// DFSENS, for example "SC1.DFSENS=" followed by that text.
        /// </summary>
        public void SetScaleDigitalFilter(int scaleNumber, DigitalFilters filter)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScaleDigitalFilter");
            }

            try
            {
                string value = EdpEnumAttribute.FromMember(filter);

                m_indicator.ScaleCommunications.Send(
                    string.Format(
                        "SC{0}.DFSENS={1}\r",
                        scaleNumber,
                        value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScaleDigitalFilter");
                }
            }
        }

        /// <summary>
        /// Same pattern as SetScaleDigitalFilter but with the DFTHRH key and the FilterThresholds
        /// enum.
        /// </summary>
        public void SetScaleDigitalFilterThreshold(
            int scaleNumber,
            FilterThresholds threshold)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScaleDigitalFilterThreshold");
            }

            try
            {
                string value = EdpEnumAttribute.FromMember(threshold);

                m_indicator.ScaleCommunications.Send(
                    string.Format(
                        "SC{0}.DFTHRH={1}\r",
                        scaleNumber,
                        value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScaleDigitalFilterThreshold");
                }
            }
        }

        /// <summary>
        /// Scale 1 with 10000 gives "SC1.GRADS=10000\r". Invariant formatting puts no thousands
        /// separator into the number.
        /// </summary>
        public void SetScaleGrads(int scaleNumber, int grads)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScaleGrads");
            }

            try
            {
                string value =
                    grads.ToString(CultureInfo.InvariantCulture);

                m_indicator.ScaleCommunications.Send(
                    string.Format(
                        "SC{0}.GRADS={1}\r",
                        scaleNumber,
                        value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScaleGrads");
                }
            }
        }

        /// <summary>
        /// The placeholders are used out of order: {2}, the point, comes before {1}, the count.
        /// Scale 1, count 5000, point 2 gives "SC1.WLIN.W2=5000\r". Reordering the arguments
        /// without reordering the placeholders would swap the point and the value.
        /// </summary>
        public void SetScaleLinearPointCalibrationCount(
            int scaleNumber,
            int countValue,
            int linearPoint)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScaleLinearPointCalibrationCount");
            }

            try
            {
                // Both the count and the point are formatted with the invariant culture. Only the
                // scale number goes through string.Format's default formatting.
                string value =
                    countValue.ToString(CultureInfo.InvariantCulture);

                m_indicator.ScaleCommunications.Send(
                    string.Format(
                        "SC{0}.WLIN.W{2}={1}\r",
                        scaleNumber,
                        value,
                        linearPoint.ToString(CultureInfo.InvariantCulture)));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScaleLinearPointCalibrationCount");
                }
            }
        }

        /// <summary>
        /// Same placeholder order as the count setter, with V in place of W and a float value:
        /// scale 1, weight 100.5, point 2 gives "SC1.WLIN.V2=100.5\r".
        /// </summary>
        public void SetScaleLinearPointCalibrationWeight(
            int scaleNumber,
            float weight,
            int linearPoint)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScaleLinearPointCalibrationWeight");
            }

            try
            {
                string value =
                    weight.ToString(CultureInfo.InvariantCulture);

                m_indicator.ScaleCommunications.Send(
                    string.Format(
                        "SC{0}.WLIN.V{2}={1}\r",
                        scaleNumber,
                        value,
                        linearPoint.ToString(CultureInfo.InvariantCulture)));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScaleLinearPointCalibrationWeight");
                }
            }
        }

        /// <summary>
        /// Sends the FromMember text of the motion band under MOTBND. The enum is not validated
        /// here, so the result for an out-of-range cast depends on FromMember.
        /// </summary>
        public void SetScaleMotionBand(int scaleNumber, MotionBands motionBand)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScaleMotionBand");
            }

            try
            {
                string value = EdpEnumAttribute.FromMember(motionBand);

                m_indicator.ScaleCommunications.Send(
                    string.Format(
                        "SC{0}.MOTBND={1}\r",
                        scaleNumber,
                        value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScaleMotionBand");
                }
            }
        }

        /// <summary>
        /// The name is inserted verbatim after "SC{n}.NAME=". As in SetLoadCellName, a null
        /// argument is formatted as nothing.
        /// </summary>
        public void SetScaleName(int scaleNumber, string name)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScaleName");
            }

            try
            {
                string value = name;

                m_indicator.ScaleCommunications.Send(
                    string.Format("SC{0}.NAME={1}\r", scaleNumber, value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScaleName");
                }
            }
        }

        /// <summary>
        /// Overload range text from FromMember goes under the OVRLOAD key, for example
        /// "SC2.OVRLOAD=" followed by that text and a carriage return.
        /// </summary>
        public void SetScaleOverload(int scaleNumber, OverloadRanges overload)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScaleOverload");
            }

            try
            {
                string value = EdpEnumAttribute.FromMember(overload);

                m_indicator.ScaleCommunications.Send(
                    string.Format(
                        "SC{0}.OVRLOAD={1}\r",
                        scaleNumber,
                        value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScaleOverload");
                }
            }
        }

        /// <summary>
        /// Packet format text from FromMember goes under PACKETFORMAT for one scale. It has no link
        /// to SetScaleStreamFormat's WSTREAM key beyond the shared scale number.
        /// </summary>
        public void SetScalePacketFormat(int scaleNumber, iQubePacketFormats packetFormat)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScalePacketFormat");
            }

            try
            {
                string value = EdpEnumAttribute.FromMember(packetFormat);

                m_indicator.ScaleCommunications.Send(
                    string.Format(
                        "SC{0}.PACKETFORMAT={1}\r",
                        scaleNumber,
                        value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScalePacketFormat");
                }
            }
        }

        /// <summary>
        /// This and SetScaleSecondaryDecimalPoint take the same DecimalPoints enum and differ only
        /// in PRI versus SEC in the key path.
        /// </summary>
        public void SetScalePrimaryDecimalPoint(
            int scaleNumber,
            DecimalPoints decimalPoint)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScalePrimaryDecimalPoint");
            }

            try
            {
                string value = EdpEnumAttribute.FromMember(decimalPoint);

                m_indicator.ScaleCommunications.Send(
                    string.Format(
                        "SC{0}.PRI.DECPNT={1}\r",
                        scaleNumber,
                        value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScalePrimaryDecimalPoint");
                }
            }
        }

        /// <summary>
        /// Display division text goes under PRI.DPSDIV. The SEC variant further down uses the same
        /// enum and lookup.
        /// </summary>
        public void SetScalePrimaryDisplayDivision(
            int scaleNumber,
            DisplayDivisions displayDivision)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScalePrimaryDisplayDivision");
            }

            try
            {
                string value = EdpEnumAttribute.FromMember(displayDivision);

                m_indicator.ScaleCommunications.Send(
                    string.Format(
                        "SC{0}.PRI.DPSDIV={1}\r",
                        scaleNumber,
                        value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScalePrimaryDisplayDivision");
                }
            }
        }

        /// <summary>
        /// Unlike RequestScaleSetPrimaryUnits, which sends a bare PRI, this one sets the value
        /// through PRI.UNITS= and the FromMember text.
        /// </summary>
        public void SetScalePrimaryUnits(int scaleNumber, UnitsTypes units)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScalePrimaryUnits");
            }

            try
            {
                string value = EdpEnumAttribute.FromMember(units);

                m_indicator.ScaleCommunications.Send(
                    string.Format(
                        "SC{0}.PRI.UNITS={1}\r",
                        scaleNumber,
                        value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScalePrimaryUnits");
                }
            }
        }

        /// <summary>
        /// Regulatory mode text goes under the REGULAT key for the given scale. The helper keeps no
        /// record of modes it has sent.
        /// </summary>
        public void SetScaleRegulatoryMode(
            int scaleNumber,
            RegulatoryModes regulatoryMode)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScaleRegulatoryMode");
            }

            try
            {
                string value = EdpEnumAttribute.FromMember(regulatoryMode);

                m_indicator.ScaleCommunications.Send(
                    string.Format(
                        "SC{0}.REGULAT={1}\r",
                        scaleNumber,
                        value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScaleRegulatoryMode");
                }
            }
        }

        /// <summary>
        /// Sample rate text goes under SMPRAT. The enum value is converted by FromMember, so any
        /// change to the wire text belongs there and not here.
        /// </summary>
        public void SetScaleSampleRate(int scaleNumber, iQubeSampleRates sampleRate)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScaleSampleRate");
            }

            try
            {
                string value = EdpEnumAttribute.FromMember(sampleRate);

                m_indicator.ScaleCommunications.Send(
                    string.Format(
                        "SC{0}.SMPRAT={1}\r",
                        scaleNumber,
                        value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScaleSampleRate");
                }
            }
        }

        /// <summary>
        /// Secondary counterpart of SetScalePrimaryDecimalPoint: same enum and lookup, with the key
        /// path SEC.DECPNT.
        /// </summary>
        public void SetScaleSecondaryDecimalPoint(
            int scaleNumber,
            DecimalPoints decimalPoint)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScaleSecondaryDecimalPoint");
            }

            try
            {
                string value = EdpEnumAttribute.FromMember(decimalPoint);

                m_indicator.ScaleCommunications.Send(
                    string.Format(
                        "SC{0}.SEC.DECPNT={1}\r",
                        scaleNumber,
                        value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScaleSecondaryDecimalPoint");
                }
            }
        }

        /// <summary>
        /// Secondary counterpart of SetScalePrimaryDisplayDivision, sent as SEC.DPSDIV with the
        /// same DisplayDivisions lookup.
        /// </summary>
        public void SetScaleSecondaryDisplayDivision(
            int scaleNumber,
            DisplayDivisions displayDivision)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScaleSecondaryDisplayDivision");
            }

            try
            {
                string value = EdpEnumAttribute.FromMember(displayDivision);

                m_indicator.ScaleCommunications.Send(
                    string.Format(
                        "SC{0}.SEC.DPSDIV={1}\r",
                        scaleNumber,
                        value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScaleSecondaryDisplayDivision");
                }
            }
        }

        /// <summary>
        /// The multiplier is a float formatted with the invariant culture: scale 1 with 1.5 gives
        /// "SC1.SEC.MULT=1.5\r". The value is not checked for zero or sign.
        /// </summary>
        public void SetScaleSecondaryMultiplier(int scaleNumber, float multiplier)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScaleSecondaryMultiplier");
            }

            try
            {
                string value =
                    multiplier.ToString(CultureInfo.InvariantCulture);

                m_indicator.ScaleCommunications.Send(
                    string.Format(
                        "SC{0}.SEC.MULT={1}\r",
                        scaleNumber,
                        value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScaleSecondaryMultiplier");
                }
            }
        }

        /// <summary>
        /// Secondary counterpart of SetScalePrimaryUnits. It takes the same UnitsTypes enum and
        /// sends it under SEC.UNITS.
        /// </summary>
        public void SetScaleSecondaryUnits(int scaleNumber, UnitsTypes units)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScaleSecondaryUnits");
            }

            try
            {
                string value = EdpEnumAttribute.FromMember(units);

                m_indicator.ScaleCommunications.Send(
                    string.Format(
                        "SC{0}.SEC.UNITS={1}\r",
                        scaleNumber,
                        value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScaleSecondaryUnits");
                }
            }
        }

        /// <summary>
        /// The cell number goes after SIM=, with the scale number after SC: scale 1, cell 3 gives
        /// "SC1.SIM=3\r".
        /// </summary>
        public void SetScaleSimulatedCell(int scaleNumber, int cell)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScaleSimulatedCell");
            }

            try
            {
                string value =
                    cell.ToString(CultureInfo.InvariantCulture);

                m_indicator.ScaleCommunications.Send(
                    string.Format("SC{0}.SIM={1}\r", scaleNumber, value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScaleSimulatedCell");
                }
            }
        }

        /// <summary>
        /// Sets the format under WSTREAM, while SetScaleStreaming uses the STREAM key with a
        /// destination enum. They are two separate lines and need two separate calls.
        /// </summary>
        public void SetScaleStreamFormat(int scaleNumber, iQubeStreamFormats streamFormat)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScaleStreamFormat");
            }

            try
            {
                string value = EdpEnumAttribute.FromMember(streamFormat);

                m_indicator.ScaleCommunications.Send(
                    string.Format(
                        "SC{0}.WSTREAM={1}\r",
                        scaleNumber,
                        value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScaleStreamFormat");
                }
            }
        }

        /// <summary>
        /// Destination text from FromMember goes under STREAM for one scale. Nothing here starts or
        /// stops reading any streamed data.
        /// </summary>
        public void SetScaleStreaming(
            int scaleNumber,
            iQubeStreamDestinations streamDesination)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScaleStreaming");
            }

            try
            {
                string value = EdpEnumAttribute.FromMember(streamDesination);

                m_indicator.ScaleCommunications.Send(
                    string.Format(
                        "SC{0}.STREAM={1}\r",
                        scaleNumber,
                        value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScaleStreaming");
                }
            }
        }

        /// <summary>
        /// Tare function text goes under TAREFN. This changes a setting only; RequestScaleTare and
        /// RequestScaleSetTare are the methods that send tare actions.
        /// </summary>
        public void SetScaleTareFunction(int scaleNumber, TareFunctions tareFunction)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScaleTareFunction");
            }

            try
            {
                string value = EdpEnumAttribute.FromMember(tareFunction);

                m_indicator.ScaleCommunications.Send(
                    string.Format(
                        "SC{0}.TAREFN={1}\r",
                        scaleNumber,
                        value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScaleTareFunction");
                }
            }
        }

        /// <summary>
        /// Scale 2 with unit ID 7 gives "SC2.UID=7\r". The ID is formatted with the invariant
        /// culture before it is inserted.
        /// </summary>
        public void SetScaleUnitID(int scaleNumber, int unitID)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScaleUnitID");
            }

            try
            {
                string value =
                    unitID.ToString(CultureInfo.InvariantCulture);

                m_indicator.ScaleCommunications.Send(
                    string.Format("SC{0}.UID={1}\r", scaleNumber, value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScaleUnitID");
                }
            }
        }

        /// <summary>
        /// Zero range text from FromMember goes under ZRANGE. Scale 5 is sent normally here, unlike
        /// in RequestScaleZero.
        /// </summary>
        public void SetScaleZeroRange(int scaleNumber, ZeroRanges zeroRange)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScaleZeroRange");
            }

            try
            {
                string value = EdpEnumAttribute.FromMember(zeroRange);

                m_indicator.ScaleCommunications.Send(
                    string.Format(
                        "SC{0}.ZRANGE={1}\r",
                        scaleNumber,
                        value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScaleZeroRange");
                }
            }
        }

        /// <summary>
        /// Zero-track band text goes under ZTRKBND. Like every setter here, it sends one line and
        /// returns without waiting for any acknowledgement.
        /// </summary>
        public void SetScaleZeroTrackBand(int scaleNumber, ZeroTrackBands zeroTrackBand)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SetScaleZeroTrackBand");
            }

            try
            {
                string value = EdpEnumAttribute.FromMember(zeroTrackBand);

                m_indicator.ScaleCommunications.Send(
                    string.Format(
                        "SC{0}.ZTRKBND={1}\r",
                        scaleNumber,
                        value));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SetScaleZeroTrackBand");
                }
            }
        }
    }
}
