using System;

using log4net;

namespace EVTADOR.VIRTUi {
	#region AutomaticDeadLoadCellPerformOnFlags
	/// <summary>
	/// Defines the reasons why you can disable auto dead load checking on bootup
	/// </summary>
	[Flags()]
	public enum AutomaticDeadLoadCellPerformOnFlags : byte {
		None = 0,
		CellAtoDError = 1,
		AtoDTimeoutError = 2,
		CellAtRail = 4,
		CellBoundaryError = 8
	}
	#endregion

	#region CalibrationType
	/// <summary>
	/// Defines the possible types/methods of calibrations - NOTE: keep this in sync with the one defined in DpuCommon
	/// </summary>
	public enum CalibrationType : int {
		[EdpEnum("2-POINT")]
		[EdpEnumDescription("Two Point (Zero/Span)")]
		TwoPoint,
		[EdpEnum("CORNERMATCH")]
		[EdpEnumDescription("Corner Match")]
		Calmatch,
		[EdpEnum("SECMATCH")]
		[EdpEnumDescription("Section Match")]
		SectionMatch
	}
	#endregion

	/// <summary>
	/// Defines the possible types of cell emulations - NOTE: keep this in sync with the one defined in DpuCommon
	/// </summary>
	public enum CellEmulationType : int {
		[EdpEnum("AUTO1")]
		[EdpEnumDescription("Auto 1")]
		Auto1,
		[EdpEnum("AUTO2")]
		[EdpEnumDescription("Auto 2")]
		Auto2,
		[EdpEnum("MANUAL1")]
		[EdpEnumDescription("Manual 1")]
		Manual1,
		[EdpEnum("MANUAL2")]
		[EdpEnumDescription("Manual 2")]
		Manual2
	}
	#region DeadLoadCellType
	/// <summary>
	/// Constains the possible types of cell the dead load can be checked for
	/// </summary>
	public enum DeadLoadCellType : int {
		/// <summary>
		/// The values start at 128 and must keep their explicit numbers, as they are not positions
		/// in the list.
		/// </summary>
		NormalAutomatic = 128,
		NormalManual = 129,
		HopperAutomatic = 130,
		HopperManual = 131
	}
	#endregion

	#region DecimalPoints
	/// <summary>
	/// Defines the possible types of decimal point placements.	
	/// CAUTION: initially the values of the decimal points were setup to exactly match the dpu enumeration
	//		which is [None=0, One=1, Two=2, Three=3, Four=4, Five=5]
	/// however, because it is important to be able to specify fixed zeros which the DPU does not
	//		supply we had to re-assign value ranges
	/// THIS CAUSES THE NEED FOR CONVERTERS!!!
	/// </summary>
	public enum DecimalPoints : int {
		/// <summary>
		/// Five Decimal Points
		/// </summary>
		[EdpEnum("8.88888")]
		[EdpEnumDescription("8.88888")]
		Five,
		/// <summary>
		/// Four Decimal Points
		/// </summary>
		[EdpEnum("88.8888")]
		[EdpEnumDescription("88.8888")]
		Four,
		/// <summary>
		/// Three Decimal Points
		/// </summary>
		[EdpEnum("888.888")]
		[EdpEnumDescription("888.888")]
		Three,
		/// <summary>
		/// Two Decimal Points
		/// </summary>
		[EdpEnum("8888.88")]
		[EdpEnumDescription("8888.88")]
		Two,
		/// <summary>
		/// One  Decimal Point
		/// </summary>
		[EdpEnum("88888.8")]
		[EdpEnumDescription("88888.8")]
		One,
		/// <summary>
		/// Zero Decimal Points
		/// <example>888888</example>
		/// </summary>
		[EdpEnum("888888")]
		[EdpEnumDescription("888888")]
		None,
		/// <summary>
		/// Zero Decimal Points w/FIXED zero at the 1's spot
		/// <example>888880</example>
		/// </summary>
		[EdpEnum("888880")]
		[EdpEnumDescription("888880")]
		OneFixedZero,
		/// <summary>
		/// Zero Decimal Points w/FIXED zeros at the 1's and 10's spots
		/// <example>888800</example>
		/// </summary>
		[EdpEnum("888800")]
		[EdpEnumDescription("888800")]
		TwoFixedZeros
	}
	#endregion

	#region DigitalFilters
	/// <summary>
	/// Defines the possible types of filter that can be applied to a signal
	/// </summary>
	public enum DigitalFilters : int {
		[EdpEnum("LIGHT")]
		[EdpEnumDescription("Light")]
		Light,
		[EdpEnum("MEDIUM")]
		[EdpEnumDescription("Medium")]
		Medium,
		[EdpEnum("HEAVY")]
		[EdpEnumDescription("Heavy")]
		Heavy
	}
	#endregion
	#region DigitalIOPoints
	/// <summary>
	/// Defines the possible usages of a digital I/O
	/// </summary>
	public enum DigitalIOPoints : int {
		[EdpEnum("OFF")]
		[EdpEnumDescription("Off")]
		Off,
		[EdpEnum("SETPNT")]
		[EdpEnumDescription("Setpoint Control")]
		Setpoint,
		[EdpEnum("CELHLTH")]
		[EdpEnumDescription("Cell Health")]
		CellHealth,
		[EdpEnum("ZERO")]
		[EdpEnumDescription("Zero")]
		Zero,
		[EdpEnum("TARE")]
		[EdpEnumDescription("Tare")]
		Tare,
		[EdpEnum("NT/GRS")]
		[EdpEnumDescription("Net/Gross")]
		NetGross,
		[EdpEnum("UNITS")]
		[EdpEnumDescription("Units")]
		Units,
		[EdpEnum("CLRTAR")]
		[EdpEnumDescription("Clear Tare")]
		ClearTare,
		[EdpEnum("HOSTCTL")]
		[EdpEnumDescription("Host Control")]
		HostControl
	}
	#endregion
	#region DigitalIOSources
	/// <summary>
	/// Defines the possible sources for digital I/O events
	/// </summary>
	public enum DigitalIOSources : int {
		[EdpEnum("OFF")]
		[EdpEnumDescription("Off")]
		Off = 0,
		[EdpEnum("1")]
		[EdpEnumDescription("Scale #1")]
		Scale1 = 1,
		[EdpEnum("2")]
		[EdpEnumDescription("Scale #2")]
		Scale2 = 2,
		[EdpEnum("3")]
		[EdpEnumDescription("Scale #3")]
		Scale3 = 3,
		[EdpEnum("4")]
		[EdpEnumDescription("Scale #4")]
		Scale4 = 4,
		[EdpEnum("5")]
		[EdpEnumDescription("Scale #5")]
		Scale5 = 5
	}
	#endregion
	#region DisplayDivisions
	/// <summary>
	/// Defines the possible types of displayible divisions
	/// NOTE: sync this with the one defined in DpuCommon
	/// </summary>
	public enum DisplayDivisions : int {
		[EdpEnum("1D")]
		[EdpEnumDescription("1 Division")]
		OneDiv = 1,
		[EdpEnum("2D")]
		[EdpEnumDescription("2 Divisions")]
		TwoDiv = 2,
		[EdpEnum("5D")]
		[EdpEnumDescription("5 Divisions")]
		FiveDiv = 5
	}
	#endregion

	#region EndOfLineTerminators
	/// <summary>
	/// Defines the ticket terminators which are possible for the application
	/// </summary>
	public enum EndOfLineTerminators : int {
		[EdpEnum("CR/LF")]
		[EdpEnumDescription("CR/LF")]
		CRLF,
		[EdpEnum("CR")]
		[EdpEnumDescription("CR")]
		CR
	}
	#endregion

	/// <summary>
	/// Defines the possible types of filtering threshold applications
	/// </summary>
	public enum FilterThresholds : int {
		[EdpEnum("NONE")]
		[EdpEnumDescription("None")]
		None = 1,
		[EdpEnum("10")]
		[EdpEnumDescription("10")]
		Ten = 10,
		[EdpEnum("20")]
		[EdpEnumDescription("20")]
		Twenty = 20,
		[EdpEnum("30")]
		[EdpEnumDescription("30")]
		Thirty = 30,
		[EdpEnum("50")]
		[EdpEnumDescription("50")]
		Fifty = 50,
		[EdpEnum("100")]
		[EdpEnumDescription("100")]
		OneHundred = 100,
		[EdpEnum("150")]
		[EdpEnumDescription("150")]
		OneHundredFifty = 150,
		[EdpEnum("200")]
		[EdpEnumDescription("200")]
		TwoHundred = 200,
		[EdpEnum("250")]
		[EdpEnumDescription("250")]
		TwoHundredFifty = 250,
		[EdpEnum("500")]
		[EdpEnumDescription("500")]
		FiveHundred = 500,
		[EdpEnum("1000")]
		[EdpEnumDescription("1000")]
		OneThousand = 1000,
		[EdpEnum("2500")]
		[EdpEnumDescription("2500")]
		TwoThousandFiveHundred = 2500,
		[EdpEnum("5000")]
		[EdpEnumDescription("5000")]
		FiveThousand = 5000,
		[EdpEnum("7500")]
		[EdpEnumDescription("7500")]
		SevenThousandFiveHundred = 7500,
		[EdpEnum("10000")]
		[EdpEnumDescription("10000")]
		TenThousand = 10000,
		[EdpEnum("12500")]
		[EdpEnumDescription("12500")]
		TwelveThousandFiveHundred = 12500,
		[EdpEnum("15000")]
		[EdpEnumDescription("15000")]
		FifteenThousand = 15000
	}

	/// <summary>
	/// Enum type to define the different motion bands.
	/// </summary>
	public enum MotionBands : int {
		[EdpEnum("1D")]
		[EdpEnumDescription("1 Division")]
		OneDiv,
		[EdpEnum("2D")]
		[EdpEnumDescription("2 Divisions")]
		TwoDiv,
		[EdpEnum("3D")]
		[EdpEnumDescription("3 Divisions")]
		ThreeDiv,
		[EdpEnum("5D")]
		[EdpEnumDescription("5 Divisions")]
		FiveDiv,
		[EdpEnum("10D")]
		[EdpEnumDescription("10 Divisions")]
		TenDiv,
		[EdpEnum("20D")]
		[EdpEnumDescription("20 Divisions")]
		TwentyDiv,
		[EdpEnum("OFF")]
		[EdpEnumDescription("Off")]
		Off
	}

	#region OverloadRanges
	/// <summary>
	/// Defines the limits of the overload mechanism
	/// </summary>
	public enum OverloadRanges : int {
		[EdpEnum("FS+2%")]
		[EdpEnumDescription("Full Scale + 2%")]
		FullScalePlusTwoPercent = 0,
		[EdpEnum("FS+1D")]
		[EdpEnumDescription("Full Scale + 1  Division")]
		FullScalePlusOneDivision = 1,
		[EdpEnum("FS+9D")]
		[EdpEnumDescription("Full Scale + 9  Division")]
		FullScalePlusNineDivisions = 2,
		[EdpEnum("FS")]
		[EdpEnumDescription("Full Scale")]
		FullScale = 3
	}
	#endregion
	#region RegulatoryModes
	/// <summary>
	/// Defines the possible types of regulatory modes that can be employed. 
	/// NOTE: Int values must sync with the ones defined in DpuCommon!!!
	/// </summary>
	public enum RegulatoryModes : int {
		[EdpEnum("NTEP")]
		[EdpEnumDescription("NTEP")]
		NTEP = 0,
		[EdpEnum("CANADA")]
		[EdpEnumDescription("Canada")]
		Canada = 1,
		[EdpEnum("OIML")]
		[EdpEnumDescription("OIML")]
		OIML = 2,
		[EdpEnum("NONE")]
		[EdpEnumDescription("None")]
		None = 3
	}
	#endregion
	#region ScaleCommunicationTypes
	/// <summary>
	/// Enumerates the types of methods in which the unit can be talked to.
	/// </summary>
	public enum ScaleCommunicationTypes : int {
		/// <summary>
		/// RS232 Serial Communication Type
		/// </summary>
		RS232 = 0,
		/// <summary>
		/// Fiber Optic Communication Type
		/// </summary>
		FIBER = 1,
		/// <summary>
		/// TCPIP or Network Communication Type
		/// </summary>
		TCPIP = 2
	}
	#endregion

	/// <summary>
	/// Defines the possible section types available
	/// </summary>
	public enum SectionTypes : int {
		[EdpEnum("PAIRED")]
		[EdpEnumDescription("Paired")]
		Paired,
		[EdpEnum("CIRCULAR")]
		[EdpEnumDescription("Circular")]
		Circular
	}

	#region SetpointKinds
	/// <summary>
	/// Defines the possible types of scenarios that a SETPOINT can be used for
	/// </summary>
	public enum SetpointKinds : int {
		[EdpEnum("GROSS")]
		[EdpEnumDescription("Gross")]
		Gross = 0,
		[EdpEnum("NET")]
		[EdpEnumDescription("Net")]
		Net = 1
	}
	#endregion

	#region SetpointTripTypes
	/// <summary>
	/// Defines the possible types of trip types a SETPOINT can possess
	/// </summary>
	public enum SetpointTripTypes : int {
		[EdpEnum("HIGHER")]
		[EdpEnumDescription("Higher")]
		Higher,
		[EdpEnum("LOWER")]
		[EdpEnumDescription("Lower")]
		Lower,
		[EdpEnum("INBAND")]
		[EdpEnumDescription("Inband")]
		Inband,
		[EdpEnum("OUTBAND")]
		[EdpEnumDescription("Outband")]
		Outband
	}
	#endregion

	/// <summary>
	/// MTARE behaviors
	/// </summary>
	public enum MTare : int {
		[EdpEnum("Replace")]
		[EdpEnumDescription("Replace")]
		Replace,
		[EdpEnum("Nothing")]
		[EdpEnumDescription("Nothing")]
		Nothing,
		[EdpEnum("Remove")]
		[EdpEnumDescription("Remove")]
		Remove
	}


}
