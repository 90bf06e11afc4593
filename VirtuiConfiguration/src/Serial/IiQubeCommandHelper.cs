/*
 * Declares the outgoing command set for the device, grouped by name prefix. Request methods ask
 * for data or trigger scale actions, Set methods write one configuration value, and Perform
 * methods run calibration or clear steps. Every method returns void and has no out parameters, so
 * no reply reaches the caller through this interface. IiQubeManager, which exposes this interface
 * as Command, declares received-data events such as ExcitationVoltageReceived that pair by name
 * with these requests. Scale, cell and board numbers are plain ints, and the signatures place no
 * bounds on them.
 */
using EVTADOR.VIRTUi.Settings;

namespace EVTADOR.VIRTUi.Serial
{
    public interface IiQubeCommandHelper
    {
        /// <summary>
        /// These diagnostic requests take no scale, cell or board number; each name pairs with an
        /// event on IiQubeManager.
        /// </summary>
        void RequestExcitationDiagnosticData();

        void RequestPowerSupplyDiagnosticsData();

        void PerformClearDiagnosticsCommand();

        void RequestCellConnectionDiagnosticData();

        void RequestLoadCellCorrectedMV(int cellNumber);

        void RequestOverloadedCellsDiagnosticData();

        void RequestMasterSlaveCommunicationsDiagnosticData();

        void RequestUnderloadedCellsDiagnosticData();

        void RequestCellNoiseDiagnosticData();

        void RequestCellDriftDiagnosticData();

        void RequestCellZeroReferenceDiagnosticData();

        void RequestCellBalanceDiagnosticData();

        /// <summary>
        /// Voltages are requested per board number, whereas the excitation and power-supply
        /// diagnostic requests above take no number.
        /// </summary>
        void RequestExcitationVoltage(int boardNumber);

        void RequestPowerSupplyVoltage(int boardNumber);

        /// <summary>
        /// Every scale setter takes the scale number first and then one value. The enum parameters
        /// use types such as ZeroTrackBands and iQubeSampleRates, whose members each carry an
        /// EdpEnum string.
        /// </summary>
        void SetScaleGrads(int scaleNumber, int grads);

        void SetScaleZeroTrackBand(int scaleNumber, ZeroTrackBands zeroTrackBand);

        void SetScaleZeroRange(int scaleNumber, ZeroRanges zeroRange);

        void SetScaleMotionBand(int scaleNumber, MotionBands motionBand);

        void SetScaleOverload(int scaleNumber, OverloadRanges overload);

        void SetScaleSampleRate(int scaleNumber, iQubeSampleRates sampleRate);

        void SetScaleDigitalFilter(int scaleNumber, DigitalFilters filter);

        void SetScaleDigitalFilterThreshold(int scaleNumber, FilterThresholds threshold);

        void SetScaleUnitID(int scaleNumber, int unitID);

        void SetScaleConsecutiveNumber(int scaleNumber, int consecutiveNumber);

        void SetScaleConsecutiveNumberStart(int scaleNumber, int consecutiveNumberStart);

        void SetScalePrimaryDecimalPoint(int scaleNumber, DecimalPoints decimalPoint);

        void SetScalePrimaryDisplayDivision(int scaleNumber, DisplayDivisions displayDivision);

        void SetScalePrimaryUnits(int scaleNumber, UnitsTypes units);

        void SetScaleSecondaryDecimalPoint(int scaleNumber, DecimalPoints decimalPoint);

        void SetScaleSecondaryDisplayDivision(int scaleNumber, DisplayDivisions displayDivision);

        void SetScaleSecondaryUnits(int scaleNumber, UnitsTypes units);

        void SetScaleSecondaryMultiplier(int scaleNumber, float multiplier);

        void SetScaleTareFunction(int scaleNumber, TareFunctions tareFunction);

        void SetScaleStreaming(int scaleNumber, iQubeStreamDestinations streamDesination);

        void SetScaleStreamFormat(int scaleNumber, iQubeStreamFormats streamFormat);

        void SetScalePacketFormat(int scaleNumber, iQubePacketFormats packetFormat);

        void SetScaleRegulatoryMode(int scaleNumber, RegulatoryModes regulatoryMode);

        void SetScaleCalibrationWeightValue(int scaleNumber, float weightValue);

        void SetScaleCalibrationDeadLoad(int scaleNumber, float weightValue);

        void SetScaleCalibrationSpan(int scaleNumber, float weightValue);

        void SetScaleCalibrationTemporaryZero(int scaleNumber, float weightValue);

        /// <summary>
        /// Both linear-point setters put the value before the point index. Here both are ints, so
        /// swapped arguments still compile; count 5000 at point 2 is (scaleNumber, 5000, 2).
        /// </summary>
        void SetScaleLinearPointCalibrationCount(int scaleNumber, int countValue, int linearPoint);

        void SetScaleLinearPointCalibrationWeight(int scaleNumber, float weight, int linearPoint);

        void SetScaleName(int scaleNumber, string name);

        void SetScaleCells(int scaleNumber, string cellList);

        /// <summary>
        /// Takes an int rather than SimulatedCell; that enum converts directly, so
        /// (int)SimulatedCell.THREE is 3 and NONE is 0.
        /// </summary>
        void SetScaleSimulatedCell(int scaleNumber, int cell);

        void SetScaleCalibrationType(int scaleNumber, iQubeCalibrationType calibrationType);

        void SetLoadCellName(int loadCellNumber, string name);

        void SetLoadCellSerialNumber(int loadCellNumber, string serialNumber);

        void SetLoadCellCapacity(int loadCellNumber, int capacity);

        void SetLoadCellSensitivity(int loadCellNumber, float sensitivity);

        void SetLoadCellTrim(int loadCellNumber, float trim);

        void SetLoadCellZero(int loadCellNumber, float zero);

        /// <summary>
        /// Unlike the single-field load-cell setters above, this one takes a whole LoadCellSettings
        /// object.
        /// </summary>
        void SetLoadCellConfiguration(int loadCellNumber, LoadCellSettings settings);

        /// <summary>
        /// The only setter that takes neither a scale number nor a cell number.
        /// </summary>
        void SetiQubeCellConfiguration(int cellConfiguration);

        /// <summary>
        /// Scale actions take only the scale number, except RequestScaleSetTare, which also takes
        /// the tare value.
        /// </summary>
        void RequestScaleClearConsecutiveNumber(int scaleNumber);

        void RequestScaleTareClear(int scaleNumber);

        void RequestScaleZero(int scaleNumber);

        void RequestScaleTare(int scaleNumber);

        void RequestScaleSetTare(int scaleNumber, float tareValue);

        void RequestScaleGrossNetToggle(int scaleNumber);

        void RequestScaleGrossMode(int scaleNumber);

        void RequestScaleNetMode(int scaleNumber);

        void RequestScalePrint(int scaleNumber);

        void RequestScaleSetPrimaryUnits(int scaleNumber);

        void RequestScaleSetSecondaryUnits(int scaleNumber);

        void RequestScaleToggleUnits(int scaleNumber);

        void RequestScaleCapacity(int scaleNumber);

        void RequestScaleCurrentTareValue(int scaleNumber);

        void RequestLoadCellRawMV(int cellNumber);

        void RequestLoadCellWeight(int cellNumber);

        void RequestLoadCellCounts(int cellNumber);

        void RequestLoadCellConfig(int cellNumber);

        /// <summary>
        /// These take no argument; IiQubeManager exposes matching SerialNumber and VersionNumber
        /// objects.
        /// </summary>
        void RequestSerialNumber();

        void RequestVersionNumber();

        void RequestReset();

        void RequestAllScalesStreamFrame();

        void RequestScaleStreamFrame(int scaleNumber);

        void RequestSetupSwitchState();

        /// <summary>
        /// No order among the calibration steps is encoded here; only the linear step takes a
        /// linearPoint index, named as in the linear-point setters.
        /// </summary>
        void PerformScaleCalibrationRezero(int scaleNumber);

        void PerformScaleLinearCalibration(int scaleNumber, int linearPoint);

        void PerformScaleCalibrationSpan(int scaleNumber);

        void PerformScaleCalibrationZero(int scaleNumber);
    }
}
