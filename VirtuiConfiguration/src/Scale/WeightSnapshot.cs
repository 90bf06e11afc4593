/*
 * Holds one weight reading as display text plus status flags, and derives numeric weights and unit
 * labels from it. DisplayWeight and TareDisplayWeight are stored as strings and parsed with the
 * invariant culture on each read, so gross, net and tare always follow the current text and
 * WeighMode. decimal.MinValue marks text that does not parse, and GrossWeight and NetWeight treat
 * such a tare as zero. Four properties derive unit labels from the unit code in different styles,
 * and two static factories build fixed sample readings for scale 1.
 */
using System;
using System.Globalization;
using System.Reflection;

using log4net;

namespace EVTADOR.VIRTUi.Scale {

	/// <summary>
	/// Defines a snapshot of a weight read
	/// </summary>
	public class WeightSnapshot {
		#region Private Members
		private string m_diagnosticState;
		/// <summary>
		/// Raw weight text; whether it is gross or net depends on m_weighMode.
		/// </summary>
		private string m_displayWeight;
		private bool m_isCenterOfZero = false;
		private bool m_isEmulated = false;
		private bool m_isInvalid = false;
		private bool m_isOverload = false;
		private bool m_isStable = false;
		private bool m_isWarmup = false;
		private int m_scaleNumber = 0;
		/// <summary>
		/// Raw tare text, parsed on demand by TareWeight.
		/// </summary>
		private string m_tareDisplayWeight;
		/// <summary>
		/// Unit code, which must be set before any unit label property is read, since each of those
		/// calls a method on it.
		/// </summary>
		private string m_unitsString;
		private WeighMode m_weighMode = WeighMode.Gross;
		#endregion
		#region Constructors
		/// <summary>
		/// Instantiates a new instance of <see cref="WeightSnapshot"/>
		/// </summary>
		public WeightSnapshot() {
		}
		#endregion
		#region Public Properties
		public string DiagnosticState {
			get { return m_diagnosticState; }
			set {
				// Setters in this class skip the assignment when the value is unchanged; no event
				// or other side effect follows either way.
				if (m_diagnosticState == value) {
					return;
				}
				m_diagnosticState = value;
			}
		}
		public string DisplayWeight {
			get { return m_displayWeight; }
			set {
				if (m_displayWeight == value) {
					return;
				}
				m_displayWeight = value;
			}
		}
		/// <summary>
		/// Gives two-character unit labels; ToUpper uses the current culture. Codes other than L,
		/// K, T, M, G, O and R, including ' ', keep the two-space default, so the width stays two
		/// characters.
		/// </summary>
		public string ExtendedStreamableUnitsString {
			get {
				string ret = "  ";

				switch (m_unitsString.ToUpper()) {
					case "L": {
						ret = "LB";
					}
					break;
					case "K": {
						ret = "KG";
					}
					break;
					case "T": {
						ret = "TN";
					}
					break;
					case "M": {
						ret = "T ";
					}
					break;
					case "G": {
						ret = "G ";
					}
					break;
					case "O": {
						ret = "OZ";
					}
					break;
					case "R": {
						ret = "GR";
					}
					break;
					case " ": {
						// give the default chosen above
					}
					break;
				}
				return ret;
			}
		}
		public decimal GrossWeight {
			get {
				// In gross mode the display text already is gross; otherwise the tare is added
				// back, e.g. a net display of '500' with tare '50' gives 550.
				if (WeighMode == WeighMode.Gross) {
					return Weight;
				}
				// If the display weight fails to parse, its value is decimal.MinValue; a missing or
				// unparseable tare counts as zero.
				return Weight + (TareWeight == decimal.MinValue ? 0m : TareWeight);
			}
		}
		/// <summary>
		/// Lower-cases the raw unit text as given, without mapping it.
		/// </summary>
		public string iQubeDiagnosticStreamableUnitsString {
			get { return m_unitsString.ToLower(); }
		}
		public bool IsCenterOfZero {
			get { return m_isCenterOfZero; }
			set {
				if (m_isCenterOfZero == value) {
					return;
				}
				m_isCenterOfZero = value;
			}
		}
		public bool IsEmulated {
			get { return m_isEmulated; }
			set {
				if (m_isEmulated == value) {
					return;
				}
				m_isEmulated = value;
			}
		}
		public bool IsInvalid {
			get { return m_isInvalid; }
			set {
				if (m_isInvalid == value) {
					return;
				}
				m_isInvalid = value;
			}
		}
		public bool IsOverload {
			get { return m_isOverload; }
			set {
				if (m_isOverload == value) {
					return;
				}
				m_isOverload = value;
			}
		}
		public bool IsWarmup {
			get { return m_isWarmup; }
			set {
				if (m_isWarmup == value) {
					return;
				}
				m_isWarmup = value;
			}
		}
		public bool IsStable {
			get { return m_isStable; }
			set {
				if (m_isStable == value) {
					return;
				}
				m_isStable = value;
			}
		}
		public decimal NetWeight {
			get {
				// In gross mode the tare is subtracted, e.g. a display of '500' with tare '50'
				// gives 450, and an unparseable tare subtracts nothing. In net mode the display
				// text already is net.
				if (WeighMode == WeighMode.Gross) {
					return Weight - (TareWeight == decimal.MinValue ? 0m : TareWeight);
				}
				return Weight;
			}
		}
		/// <summary>
		/// Gives lower-case labels for printed tickets. Any code outside the listed letters gives
		/// an empty string, so a ticket then shows the weight followed only by a space.
		/// </summary>
		public string PrintableUnitsString {
			get {
				string ret = "";

				switch (m_unitsString.ToUpper()) {
					case "L": {
						ret = "lb";
					}
					break;
					case "K": {
						ret = "kg";
					}
					break;
					case "T": {
						ret = "tn";
					}
					break;
					case "M": {
						ret = "t";
					}
					break;
					case "G": {
						ret = "g";
					}
					break;
					case "O": {
						ret = "oz";
					}
					break;
					case "R": {
						ret = "gr";
					}
					break;
					case " ": {
						// default
					}
					break;
				}
				return ret;
			}
		}
		public int ScaleNumber {
			get { return m_scaleNumber; }
			set {
				if (m_scaleNumber == value) {
					return;
				}
				m_scaleNumber = value;
			}
		}
		/// <summary>
		/// Gives one-character codes: T maps to a blank and R to 'G', the same as G, so the code
		/// alone does not identify every unit.
		/// </summary>
		public string StreamableUnitsString {
			get {
				string ret = " ";
				switch (m_unitsString.ToUpper()) {
					case "L": {
						ret = "L";
					}
					break;
					case "K": {
						ret = "K";
					}
					break;
					case "T": {
						ret = " ";
					}
					break;
					case "M": {
						ret = "T";
					}
					break;
					case "G": {
						ret = "G";
					}
					break;
					case "O": {
						ret = "O";
					}
					break;
					case "R": {
						ret = "G";
					}
					break;
					case " ": {
						// default
					}
					break;
				}
				return ret;
			}
		}
		public string TareDisplayWeight {
			get { return m_tareDisplayWeight; }
			set {
				if (m_tareDisplayWeight == value) {
					return;
				}
				m_tareDisplayWeight = value;
			}
		}
		/// <summary>
		/// Returns decimal.MinValue when the text is null or fails NumberStyles.Float under the
		/// invariant culture. That style accepts a sign, a decimal point and an exponent but not
		/// thousands separators, so '1,000' yields MinValue.
		/// </summary>
		public decimal TareWeight {
			get {
				decimal ret;

				if (decimal.TryParse(m_tareDisplayWeight, NumberStyles.Float, CultureInfo.InvariantCulture, out ret)) {
					return ret;
				}
				return decimal.MinValue;
			}
		}
		public string UnitsString {
			get { return m_unitsString; }
			set {
				if (m_unitsString == value) {
					return;
				}
				m_unitsString = value;
			}
		}
		public WeighMode WeighMode {
			get { return m_weighMode; }
			set {
				if (m_weighMode == value) {
					return;
				}
				m_weighMode = value;
			}
		}
		#endregion
		#region Private Properties
		/// <summary>
		/// Uses the same parsing rules as TareWeight, applied to the display text; gross and net
		/// both build on it.
		/// </summary>
		private decimal Weight {
			get {
				decimal ret;

				if (decimal.TryParse(m_displayWeight, NumberStyles.Float, CultureInfo.InvariantCulture, out ret)) {
					return ret;
				}
				return decimal.MinValue;
			}
		}
		#endregion
		#region Logging
		private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion

		#region Static Methods

		/// <summary>
		/// Gross sample: a display of 500 with tare '0', so GrossWeight and NetWeight are both 500.
		/// </summary>
		public static WeightSnapshot GetGrossSnapShotWithSampleData() {
			if (m_logger.IsInfoEnabled) {
				m_logger.Info("Entering GetGrossSnapShotWithSampleData");
			}
			try {
				WeightSnapshot m_snapshot = new WeightSnapshot();
				m_snapshot.WeighMode = WeighMode.Gross;
				m_snapshot.UnitsString = "lb";
				m_snapshot.DisplayWeight = "500";
				m_snapshot.IsCenterOfZero = false;
				m_snapshot.IsOverload = false;
				m_snapshot.IsEmulated = false;
				m_snapshot.IsInvalid = false;
				m_snapshot.TareDisplayWeight = "0";
				m_snapshot.ScaleNumber = 1;
				m_snapshot.DiagnosticState = "";
				m_snapshot.IsStable = true;

				return m_snapshot;

			} finally {
				if (m_logger.IsInfoEnabled) {
					m_logger.Info("Exiting GetGrossSnapShotWithSampleData");
				}
			}
		}

		/// <summary>
		/// Net sample: a net display of 500 with tare 50, so NetWeight is 500 and GrossWeight is
		/// 550.
		/// </summary>
		public static WeightSnapshot GetNetSnapShotWithSampleData() {
			if (m_logger.IsInfoEnabled) {
				m_logger.Info("Entering GetNetSnapShotWithSampleData");
			}
			try {
				WeightSnapshot m_snapshot = new WeightSnapshot();
				m_snapshot.WeighMode = WeighMode.Net;
				m_snapshot.UnitsString = "lb";
				m_snapshot.DisplayWeight = "500";
				m_snapshot.IsCenterOfZero = false;
				m_snapshot.IsOverload = false;
				m_snapshot.IsEmulated = false;
				m_snapshot.IsInvalid = false;
				m_snapshot.TareDisplayWeight = "50";
				m_snapshot.ScaleNumber = 1;
				m_snapshot.DiagnosticState = "";
				m_snapshot.IsStable = true;

				return m_snapshot;

			} finally {
				if (m_logger.IsInfoEnabled) {
					m_logger.Info("Exiting GetNetSnapShotWithSampleData");
				}
			}
		}

		#endregion
	}
}
