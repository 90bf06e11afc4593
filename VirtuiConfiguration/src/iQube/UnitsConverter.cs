/*
 * Returns the factor that turns a weight in one unit into another, chosen by a switch on the
 * source unit and then a nested switch on the target. Callers multiply by the result: 10 KG times
 * Convert(KG, LB), which is 2.20463, gives 22.0463 LB. The class keeps no state, and Convert
 * depends only on its two arguments.
 */
using System;

using log4net;

//20080111-B	New file! 

namespace EVTADOR.VIRTUi.iQube {
	/// <summary>
	/// Performs the conversions required by those applications which are units ignorant, so that we only have
	/// to use the same mechanism in one place so that we stand a good chance of making identical
	/// conversions across applications
	/// </summary>
	public class UnitsConverter {
		/// <summary>
		/// Same-unit pairs, and any unit not listed on either side, return 1.0, so a caller cannot
		/// tell an unsupported pair from a no-op. The factors are rounded float constants, so a
		/// round trip is not exact: LB to KG and back multiplies by 0.453592 × 2.20463 ≈ 1.0000025.
		/// </summary>
		public float Convert(UnitsTypes from, UnitsTypes into) {
			switch (from) {
				case UnitsTypes.LB: {
					switch (into) {
						case UnitsTypes.LB: {
							return 1.0f;
						}
						case UnitsTypes.KG: {
							return 0.453592f;
						}
						case UnitsTypes.OZ: {
							return 16.0f;
						}
						// This is 1/2000, the inverse of the TN-to-LB factor of 2000 below.
						case UnitsTypes.TN: {
							return 0.0005f;
						}
						case UnitsTypes.T: {
							return 0.000453f;
						}
						case UnitsTypes.G: {
							return 453.592f;
						}
						default: {
							return 1.0f;
						}
					}
					break;
				}
				case UnitsTypes.KG: {
					switch (into) {
						case UnitsTypes.LB: {
							return 2.20463f;
						}
						case UnitsTypes.KG: {
							return 1.0f;
						}
						case UnitsTypes.OZ: {
							return 35.274f;
						}
						case UnitsTypes.TN: {
							return 0.001102f;
						}
						case UnitsTypes.T: {
							return 0.001000f;
						}
						case UnitsTypes.G: {
							return 1000f;
						}
						default: {
							return 1.0f;
						}
					}
					break;
				}
				case UnitsTypes.OZ: {
					switch (into) {
						case UnitsTypes.LB: {
							return 0.0625f;
						}
						case UnitsTypes.KG: {
							return 0.02835f;
						}
						case UnitsTypes.OZ: {
							return 1f;
						}
						case UnitsTypes.TN: {
							return 0.00003125f;
						}
						case UnitsTypes.T: {
							return 0.00002835f;
						}
						case UnitsTypes.G: {
							return 28.3495f;
						}
						default: {
							return 1.0f;
						}
					}
					break;
				}
				case UnitsTypes.TN: {	// short ton (cnada)
					// Factors from TN assume 2000 LB per TN, matching the LB-to-TN factor above.
					switch (into) {
						case UnitsTypes.LB: {
							return 2000f;
						}
						case UnitsTypes.KG: {
							return 907.185f;
						}
						case UnitsTypes.OZ: {
							return 32000f;
						}
						case UnitsTypes.TN: {
							return 1.000f;
						}
						case UnitsTypes.T: {
							return 0.907185f;
						}
						case UnitsTypes.G: {
							return 907185f;
						}
						default: {
							return 1.0f;
						}
					}
					break;
				}
				case UnitsTypes.T: { // metric ton
					// Factors from T are based on 1000 KG per T.
					switch (into) {
						case UnitsTypes.LB: {
							return 2204.62f;
						}
						case UnitsTypes.KG: {
							return 1000f;
						}
						case UnitsTypes.OZ: {
							return 35273.92f;
						}
						case UnitsTypes.TN: {
							return 1.10231f;
						}
						case UnitsTypes.T: {
							return 1.000f;
						}
						case UnitsTypes.G: {
							return 1000000f;
						}
						default: {
							return 1.0f;
						}
					}
					break;
				}
				case UnitsTypes.G: {
					// G to KG is exactly 0.001, the inverse of KG to G.
					switch (into) {
						case UnitsTypes.LB: {
							return 0.002205f;
						}
						case UnitsTypes.KG: {
							return 0.001f;
						}
						case UnitsTypes.OZ: {
							return 0.035274f;
						}
						case UnitsTypes.TN: {
							return 0.0000011025f;
						}
						case UnitsTypes.T: {
							return 0.000001f;
						}
						case UnitsTypes.G: {
							return 1f;
						}
						default: {
							return 1.0f;
						}
					}
					break;
				}
				default: {
					return 1.0f;
				}
			}
		}
	}
}
