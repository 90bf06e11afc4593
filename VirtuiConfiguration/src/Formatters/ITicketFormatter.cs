/*
 * Turns a ticket format string into ticket text by replacing angle-bracket tokens with values from
 * a WeightSnapshot and from the settings manager. GetFormattedTicket picks the gross or net format
 * from the scale's current snapshot and resolves the terminator. It then goes through Parse to
 * ParseBase, which does all substitution in a fixed order. ParseSpaces and ParseNewLines are regex
 * match evaluators that expand counted tokens into repeated plain tokens, which later passes
 * replace. The consecutive ticket number lives in the shared ticket settings and is advanced and
 * saved on every non-preview parse.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using EVTADOR.VIRTUi.Scale;
using EVTADOR.VIRTUi.Settings;

using log4net;

namespace EVTADOR.VIRTUi.Formatters {

	/// <summary>
	/// Defines a virtui ticket formatter
	/// Builds ticket text; preview marks output meant for on-screen preview rather than printing.
	/// </summary>
	public interface ITicketFormatter {

		string GetFormattedTicket(IScaleController scale, EndOfLineTerminators terminator);

		string GetFormattedTicket(IScaleController scale, string terminator);

		/// <summary>
		/// The implementation below treats this overload as non-preview, so it advances and saves
		/// the consecutive number.
		/// </summary>
		string Parse(WeightSnapshot snapshot, string format, string terminator);

		/// <summary>
		/// With preview true the consecutive number is printed but neither advanced nor saved.
		/// </summary>
		string Parse(WeightSnapshot snapshot, string format, string terminator, bool preview);
	}
	/// <summary>
	/// Holds only the settings manager, and every call reads ticket and scale settings from it at
	/// call time, so a settings change shows on the next ticket.
	/// </summary>
	public class TicketFormatter : ITicketFormatter {
		#region Private Members
		private readonly ISettingsManager m_settingsManager;
		#endregion
		#region Constructors
		/// <summary>
		/// The settings manager is stored as given and must be non-null before any format or parse
		/// call, since each of those dereferences it.
		/// </summary>
		public TicketFormatter(ISettingsManager settingsManager) {
			if (m_logger.IsInfoEnabled) {
				m_logger.Info("Entering TicketFormatter");
			}
			try {
				m_settingsManager = settingsManager;
			} finally {
				if (m_logger.IsInfoEnabled) {
					m_logger.Info("Exiting TicketFormatter");
				}
			}
		}
		#endregion

		#region Private Methods
		private string GetFormat(WeighMode mode) {
			if (m_logger.IsInfoEnabled) {
				m_logger.Info("Entering GetFormat");
			}
			try {
				// Any mode other than Gross selects the net format.
				if (mode == WeighMode.Gross) {
					return m_settingsManager.TicketSettings.GrossFormat;
				}
				return m_settingsManager.TicketSettings.NetFormat;

			} finally {
				if (m_logger.IsInfoEnabled) {
					m_logger.Info("Exiting GetFormat");
				}
			}
		}

		private string ParseBase(WeightSnapshot snapshot, string format, string terminator, bool preview) {
			if (m_logger.IsInfoEnabled) {
				m_logger.Info("Entering ParseBase");
			}
			try {
				// Read once before substitution, so the printed number and the stored increment
				// come from the same read: a stored 41 prints as 41 and, outside preview, is saved
				// as 42.
				int cn = m_settingsManager.TicketSettings.ConsecutiveNumber;
				string consecutiveNumber = cn.ToString(CultureInfo.InstalledUICulture);
				string unitIdentification = m_settingsManager.TicketSettings.UnitIdentification;

				Regex rgx = new Regex("<S>", RegexOptions.IgnoreCase);
				// Scale number 5 is labelled as a sum, so '<S>' becomes '5 (summed from:
				// 1,2,3,4)', and any other number is printed alone. The pattern needs '>' right
				// after S, so it never touches '<SP>' tokens.
				if (snapshot.ScaleNumber == 5) {
					format = rgx.Replace(format, string.Format("{0} (summed from: {1})", snapshot.ScaleNumber, "1,2,3,4"));
				}
				else {
					format = rgx.Replace(format, string.Format("{0}", snapshot.ScaleNumber));
				}

				rgx = new Regex("<G>", RegexOptions.IgnoreCase);
				// Weights are formatted with the current culture and followed by the printable
				// unit, e.g. '550 lb'; gross and net come from the display and tare text parsed in
				// WeightSnapshot.
				format = rgx.Replace(format, string.Format("{0} {1}", snapshot.GrossWeight.ToString(CultureInfo.CurrentCulture), snapshot.PrintableUnitsString));

				rgx = new Regex("<N>", RegexOptions.IgnoreCase);
				format = rgx.Replace(format, string.Format("{0} {1}", snapshot.NetWeight.ToString(CultureInfo.CurrentCulture), snapshot.PrintableUnitsString));

				rgx = new Regex("<T>", RegexOptions.IgnoreCase);
				// ScaleSettings is indexed from zero while scale numbers start at 1, so
				// snapshot.ScaleNumber must be at least 1. When the helper returns Yes for that
				// scale's agency, the tare gets a ' PT' suffix.
				if (RegulatoryHelper.PrintPT(m_settingsManager.ScaleSettings[snapshot.ScaleNumber - 1].RegulatoryAgency) == YesNo.Yes) {
					format = rgx.Replace(format, string.Format("{0} {1} PT", snapshot.TareWeight.ToString(CultureInfo.CurrentCulture), snapshot.PrintableUnitsString));
				}
				else {
					format = rgx.Replace(format, string.Format("{0} {1}", snapshot.TareWeight.ToString(CultureInfo.CurrentCulture), snapshot.PrintableUnitsString));
				}

				rgx = new Regex("<ID>", RegexOptions.IgnoreCase);
				format = rgx.Replace(format, unitIdentification);

				rgx = new Regex("<CN>", RegexOptions.IgnoreCase);
				format = rgx.Replace(format, consecutiveNumber);

				//if not preview, increment the consecutive number for future use
				if (!preview) {
					// This runs on every non-preview parse, whether or not the format contains
					// '<CN>', and the new value is saved at once.
					m_settingsManager.TicketSettings.ConsecutiveNumber = cn+1;
					m_settingsManager.TicketSettings.SaveConsecutiveNumberSetting();
				}

				// Counted tokens are expanded before the plain token is replaced: '<SP3>' becomes
				// '<SP><SP><SP>', which the next pass turns into three spaces. Reversing the two
				// passes would leave the expanded tokens in the output.
				rgx = new Regex(@"<SP\d{1,2}>", RegexOptions.IgnoreCase);
				format = rgx.Replace(format, ParseSpaces);

				rgx = new Regex("<SP>", RegexOptions.IgnoreCase);
				format = rgx.Replace(format, " ");

				// New lines use the same two-step order: '<NL2>' becomes two '<NL>' tokens, each
				// then replaced by the terminator, e.g. four characters for CR/LF.
				rgx = new Regex(@"<NL\d{1,2}>", RegexOptions.IgnoreCase);
				format = rgx.Replace(format, ParseNewLines);

				rgx = new Regex("<NL>", RegexOptions.IgnoreCase);
				format = rgx.Replace(format, terminator);

				// Each date or time token reads DateTime.Now separately. '<TD>' needs '>' right
				// after D, so it leaves '<TD4>' and '<TDL>' for their own passes, and '<DA>'
				// likewise leaves '<DA4>'. In these custom patterns '/' becomes the current
				// culture's date separator and 'tt' its AM/PM designator.
				rgx = new Regex("<TD>", RegexOptions.IgnoreCase);
				format = rgx.Replace(format, DateTime.Now.ToString("h:mm tt MM/dd/yy"));

				rgx = new Regex("<TD4>", RegexOptions.IgnoreCase);
				format = rgx.Replace(format, DateTime.Now.ToString("h:mm tt MM/dd/yyyy"));

				rgx = new Regex("<TI>", RegexOptions.IgnoreCase);
				format = rgx.Replace(format, DateTime.Now.ToString("h:mm tt"));

				rgx = new Regex("<DA>", RegexOptions.IgnoreCase);
				format = rgx.Replace(format, DateTime.Now.ToString("MM/dd/yy"));

				rgx = new Regex("<DA4>", RegexOptions.IgnoreCase);
				format = rgx.Replace(format, DateTime.Now.ToString("MM/dd/yyyy"));

				rgx = new Regex("<TDL>", RegexOptions.IgnoreCase);
				// Uses the current culture's short date and short time patterns, separated by two
				// spaces.
				format = rgx.Replace(format, string.Format("{0}  {1}", DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString()));

				return format;

			} finally {
				if (m_logger.IsInfoEnabled) {
					m_logger.Info("Exiting ParseBase");
				}
			}
		}

		/// <summary>
		/// The caller's pattern guarantees one or two digits, so stripping '&lt;NL' and '&gt;'
		/// leaves a count from 0 to 99. Upper-casing first lets '&lt;nl5&gt;' parse too. The result
		/// is plain '&lt;NL&gt;' tokens rather than the terminator, because ParseBase replaces
		/// those in its next pass.
		/// </summary>
		private string ParseNewLines(Match m) {
			if (m_logger.IsInfoEnabled) {
				m_logger.Info("Entering ParseNewLines");
			}
			try {
				string count = m.ToString().ToUpper(CultureInfo.InvariantCulture).Replace("<NL", "").Replace(">", "");
				int iNewlines = 0;
				try {
					iNewlines = int.Parse(count, CultureInfo.InvariantCulture);
				} catch (InvalidCastException) {
					iNewlines = 0;
				}
				StringBuilder sb = new StringBuilder();
				for (int i = 0; i < iNewlines; i++) {
					sb.Append("<NL>");
				}
				return sb.ToString();

			} finally {
				if (m_logger.IsInfoEnabled) {
					m_logger.Info("Exiting ParseNewLines");
				}
			}
		}

		/// <summary>
		/// Mirrors ParseNewLines: '&lt;sp12&gt;' yields twelve '&lt;SP&gt;' tokens, which ParseBase
		/// then turns into spaces.
		/// </summary>
		private string ParseSpaces(Match m) {
			if (m_logger.IsInfoEnabled) {
				m_logger.Info("Entering ParseSpaces");
			}
			try {
				string count = m.ToString().ToUpper(CultureInfo.InvariantCulture).Replace("<SP", "").Replace(">", "");
				int iSpaces = 0;
				try {
					iSpaces = int.Parse(count, CultureInfo.InvariantCulture);
				} catch (InvalidCastException) {
					iSpaces = 0;
				}
				StringBuilder sb = new StringBuilder();
				for (int i = 0; i < iSpaces; i++) {
					sb.Append("<SP>");
				}
				return sb.ToString();

			} finally {
				if (m_logger.IsInfoEnabled) {
					m_logger.Info("Exiting ParseSpaces");
				}
			}
		}
		#endregion
		#region Public Methods
		/// <summary>
		/// Use the scale's current snapshot (displayed weight) to print a ticket
		/// </summary>
		public string GetFormattedTicket(IScaleController scale, EndOfLineTerminators terminator) {
			if (m_logger.IsInfoEnabled) {
				m_logger.Info("Entering GetFormattedTicket");
			}
			try {
				// Any value other than CRLF, including an undefined enum value, gives a lone
				// carriage return.
				string realTerminator = terminator == EndOfLineTerminators.CRLF ? "\r\n" : "\r";

				WeightSnapshot snapshot = scale.Snapshot;
				WeighMode mode = WeighMode.Gross;
				// A tare that is zero, negative or unparseable (TareWeight then returns
				// decimal.MinValue) selects the gross format.
				if (snapshot.TareWeight > decimal.Zero) {
					mode = WeighMode.Net;
				}

				string format = GetFormat(mode);

				// Goes through the non-preview Parse, so each call advances the saved consecutive
				// number.
				return Parse(snapshot, format, realTerminator);

			} finally {
				if (m_logger.IsInfoEnabled) {
					m_logger.Info("Exiting GetFormattedTicket");
				}
			}
		}

		/// <summary>
		/// Chooses the format the same way as the enum overload, but passes the terminator text
		/// through unchanged.
		/// </summary>
		public string GetFormattedTicket(IScaleController scale, string terminator) {
			if (m_logger.IsInfoEnabled) {
				m_logger.Info("Entering GetFormattedTicket");
			}
			try {
				WeightSnapshot snapshot = scale.Snapshot;
				WeighMode mode = WeighMode.Gross;
				if (snapshot.TareWeight > decimal.Zero) {
					mode = WeighMode.Net;
				}
				string format = GetFormat(mode);

				return Parse(snapshot, format, terminator);

			} finally {
				if (m_logger.IsInfoEnabled) {
					m_logger.Info("Exiting GetFormattedTicket");
				}
			}
		}

		/// <summary>
		/// Given a snapshot, parse the supplied format into a real ticket
		/// </summary>
		public string Parse(WeightSnapshot snapshot, string format, string terminator) {
			if (m_logger.IsInfoEnabled) {
				m_logger.Info("Entering Parse");
			}
			try {
				return ParseBase(snapshot, format, terminator, false);
			} finally {
				if (m_logger.IsInfoEnabled) {
					m_logger.Info("Exiting Parse");
				}
			}
		}

		/// <summary>
		/// Process a gross/net ticket format into a usable screen print or ticket by the use of preformed substitutions
		/// </summary>
		public string Parse(WeightSnapshot snapshot, string format, string terminator, bool preview) {
			if (m_logger.IsInfoEnabled) {
				m_logger.Info("Entering Parse");
			}
			try {
				return ParseBase(snapshot, format, terminator, preview);
			} finally {
				if (m_logger.IsInfoEnabled) {
					m_logger.Info("Exiting Parse");
				}
			}
		}
		#endregion
		#region Logging
		/// <summary>
		/// Because this is static, it is initialized before the constructor's logging runs, even
		/// though it is declared last.
		/// </summary>
		private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
	}
}
