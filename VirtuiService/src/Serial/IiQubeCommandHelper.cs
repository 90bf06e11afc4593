/*
 * Lists the 83 commands and queries the service can send to an iQube, each returning void, so
 * nothing requested comes back through the call itself. Request methods ask the unit for data or a
 * scale action, Set methods write one configuration value for a numbered scale or load cell, and
 * Perform methods start diagnostics clearing or calibration steps. IiQubeManager exposes an
 * instance through its Command property, and several methods take enums declared alongside, such
 * as iQubeSampleRates and iQubeStreamDestinations.
 */
using EVTADOR.VIRTUi.Settings;

namespace EVTADOR.VIRTUi.Serial
{
	/// <summary>
	/// Defines the commands and requests that can be sent to an iQube.
	/// </summary>
	public interface IiQubeCommandHelper
	{
		/// <summary>
		/// These diagnostic requests take no arguments, unlike the excitation and power-supply
		/// voltage requests below, which name a board number.
		/// </summary>
		void RequestExcitationDiagnosticData();
		void RequestPowerSupplyDiagnosticsData();
		void PerformClearDiagnosticsCommand();
		void RequestCellConnectionDiagnosticData();
		/// <summary>
		/// The interface does not say whether cell numbers start at zero or one.
		/// </summary>
		void RequestLoadCellCorrectedMV( int cellNumber );
		void RequestOverloadedCellsDiagnosticData();
		void RequestMasterSlaveCommunicationsDiagnosticData();
		void RequestUnderloadedCellsDiagnosticData();
		void RequestCellNoiseDiagnosticData();
		void RequestCellDriftDiagnosticData();
		void RequestCellZeroReferenceDiagnosticData();
		void RequestCellBalanceDiagnosticData();
		void RequestExcitationVoltage( int boardNumber );
		void RequestPowerSupplyVoltage( int boardNumber );
		/// <summary>
		/// Each scale Set method takes the scale number first and then the value.
		/// </summary>
		void SetScaleGrads( int scaleNumber, int grads );
		void SetScaleZeroTrackBand( int scaleNumber, ZeroTrackBands zeroTrackBand );
		void SetScaleZeroRange( int scaleNumber, ZeroRanges zeroRange );
		void SetScaleMotionBand( int scaleNumber, MotionBands motionBand );
		void SetScaleOverload( int scaleNumber, OverloadRanges overload );
		void SetScaleSampleRate( int scaleNumber, iQubeSampleRates sampleRate );
		void SetScaleDigitalFilter( int scaleNumber, DigitalFilters filter );
		void SetScaleDigitalFilterThreshold( int scaleNumber, FilterThresholds threshold );
		void SetScaleUnitID( int scaleNumber, int unitID );
		/// <summary>
		/// The consecutive number and its start value are set through separate calls.
		/// </summary>
		void SetScaleConsecutiveNumber( int scaleNumber, int consecutiveNumber );
		void SetScaleConsecutiveNumberStart( int scaleNumber, int consecutiveNumberStart );
		void SetScalePrimaryDecimalPoint( int scaleNumber, DecimalPoints decimalPoint );
		void SetScalePrimaryDisplayDivision( int scaleNumber, DisplayDivisions displayDivision );
		void SetScalePrimaryUnits( int scaleNumber, UnitsTypes units );
		void SetScaleSecondaryDecimalPoint( int scaleNumber, DecimalPoints decimalPoint );
		void SetScaleSecondaryDisplayDivision( int scaleNumber, DisplayDivisions displayDivision );
		void SetScaleSecondaryUnits( int scaleNumber, UnitsTypes units );
		void SetScaleSecondaryMultiplier( int scaleNumber, float multiplier );
		void SetScaleTareFunction( int scaleNumber, TareFunctions tareFunction );
		void SetScaleStreaming( int scaleNumber, iQubeStreamDestinations streamDesination );
		void SetScaleStreamFormat( int scaleNumber, iQubeStreamFormats streamFormat );
		void SetScalePacketFormat( int scaleNumber, iQubePacketFormats packetFormat );
		void SetScaleRegulatoryMode( int scaleNumber, RegulatoryModes regulatoryMode );
		void SetScaleCalibrationWeightValue( int scaleNumber, float weightValue );
		void SetScaleCalibrationDeadLoad( int scaleNumber, float weightValue );
		void SetScaleCalibrationSpan( int scaleNumber, float weightValue );
		void SetScaleCalibrationTemporaryZero( int scaleNumber, float weightValue );
		/// <summary>
		/// The count comes before linearPoint and both are int, so swapped arguments still compile.
		/// </summary>
		void SetScaleLinearPointCalibrationCount( int scaleNumber, int countValue, int linearPoint );
		/// <summary>
		/// The weight here is a float, followed by linearPoint.
		/// </summary>
		void SetScaleLinearPointCalibrationWeight( int scaleNumber, float weight, int linearPoint );
		void SetScaleName( int scaleNumber, string name );
		/// <summary>
		/// cellList is a plain string; this interface does not fix its format.
		/// </summary>
		void SetScaleCells( int scaleNumber, string cellList );
		void SetScaleSimulatedCell( int scaleNumber, int cell );
		void SetScaleCalibrationType( int scaleNumber, iQubeCalibrationType calibrationType );
		/// <summary>
		/// Load cell setters take loadCellNumber first, then one field each.
		/// </summary>
		void SetLoadCellName( int loadCellNumber, string name );
		void SetLoadCellSerialNumber( int loadCellNumber, string serialNumber );
		void SetLoadCellCapacity( int loadCellNumber, int capacity );
		void SetLoadCellSensitivity( int loadCellNumber, float sensitivity );
		void SetLoadCellTrim( int loadCellNumber, float trim );
		void SetLoadCellZero( int loadCellNumber, float zero );
		/// <summary>
		/// Sets a whole LoadCellSettings at once, where the calls above set one field each.
		/// </summary>
		void SetLoadCellConfiguration( int loadCellNumber, LoadCellSettings settings );
		/// <summary>
		/// Takes no scale or cell number, only a single int.
		/// </summary>
		void SetiQubeCellConfiguration( int cellConfiguration );
		void RequestScaleClearConsecutiveNumber( int scaleNumber );
		void RequestScaleTareClear( int scaleNumber );
		void RequestScaleZero( int scaleNumber );
		void RequestScaleTare( int scaleNumber );
		/// <summary>
		/// Sends a given tare value as a float, the same type IScaleController.Tare takes.
		/// </summary>
		void RequestScaleSetTare( int scaleNumber, float tareValue );
		/// <summary>
		/// The toggle and the two explicit mode requests mirror IScaleController's ToggleWeighMode,
		/// SetGrossMode and SetNetMode.
		/// </summary>
		void RequestScaleGrossNetToggle( int scaleNumber );
		void RequestScaleGrossMode( int scaleNumber );
		void RequestScaleNetMode( int scaleNumber );
		void RequestScalePrint( int scaleNumber );
		void RequestScaleSetPrimaryUnits( int scaleNumber );
		void RequestScaleSetSecondaryUnits( int scaleNumber );
		void RequestScaleToggleUnits( int scaleNumber );
		void RequestScaleCapacity( int scaleNumber );
		void RequestScaleCurrentTareValue( int scaleNumber );
		void RequestLoadCellRawMV( int cellNumber );
		void RequestLoadCellWeight( int cellNumber );
		void RequestLoadCellCounts( int cellNumber );
		void RequestLoadCellConfig( int cellNumber );
		void RequestSerialNumber();
		void RequestVersionNumber();
		void RequestReset();
		/// <summary>
		/// Covers every scale in one call; the next method names a single scale.
		/// </summary>
		void RequestAllScalesStreamFrame();
		void RequestScaleStreamFrame( int scaleNumber );
		void RequestSetupSwitchState();
		/// <summary>
		/// Each calibration Perform call takes a scale number, and the linear one also takes the
		/// same linearPoint index the SetScaleLinearPoint calls use.
		/// </summary>
		void PerformScaleCalibrationRezero( int scaleNumber );
		void PerformScaleLinearCalibration( int scaleNumber, int linearPoint );
		void PerformScaleCalibrationSpan( int scaleNumber );
		void PerformScaleCalibrationZero( int scaleNumber );
	}
}
