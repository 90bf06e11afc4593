/*
 * Builds one ASCII weight line from the scale's snapshot: STX, an 8-column sign-and-weight field,
 * a lowercase units field, a G or N mode letter, one status letter, then CR or CRLF. Nothing is
 * kept between calls; the static logger is the only shared member. Exceptions other than a failed
 * weight parse, such as a null scale, propagate after the exit log entry is written.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using log4net;
using EVTADOR.VIRTUi.Scale;

namespace EVTADOR.VIRTUi.Formatters
{
    public class GalbeTroExtendedStreamFormatter : IStreamFormatter
    {
        public GalbeTroExtendedStreamFormatter()
        {
        }

        /// <summary>
        ///     Format the Scale Data
        /// </summary>
        public string Format(IScaleController scale, EndOfLineTerminators terminator)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering Format");
            }

            try
            {
                var sb            = new StringBuilder();
                var displayWeight = scale.Snapshot.DisplayWeight;
                // Start-of-text marker: the Constants.STX byte decoded as a single ASCII
                // character.
                sb.Append(Encoding.ASCII.GetString(new[] {Constants.STX}, 0, 1));
                // Kept in a local because overload decides both the weight field and, later, the O
                // status letter.
                var isOverload = scale.Snapshot.IsOverload;
                if (isOverload)
                {
                    sb.Append("^^^^^^^^");
                }
                else
                {
                    try
                    {
                        // Parse throws before anything is appended, so the catch can write its own
                        // 8 columns. Example: "-12.5" is negative, so "-" fills the sign column
                        // and the text becomes " 12.5", padded to "   12.5".
                        if (decimal.Parse(displayWeight, CultureInfo.InvariantCulture) < 0)
                        {
                            sb.Append("-");
                            // The minus becomes a space rather than being removed, so the weight
                            // keeps its length and right alignment.
                            displayWeight = displayWeight.Replace("-", " ");
                        }
                        else
                        {
                            sb.Append(" ");
                        }

                        // Values of 8 or more characters become " OVERFL" after the sign column, so
                        // the field is always 8 wide.
                        if (displayWeight.Length < 8)
                        {
                            sb.Append(displayWeight.PadLeft(7, ' '));
                        }
                        else if (displayWeight.Length >= 8)
                        {
                            sb.Append(" OVERFL");
                        }
                    }
                    catch (Exception)
                    {
                        // An unparseable weight, such as "abc" or null, shows as eight dashes.
                        sb.Append("--------");
                    }
                }

                // Alignment -2 left-justifies into at least two columns ("g" becomes "g "); longer
                // unit strings are not cut, and the padded text is lowercased.
                sb.Append(string.Format("{0,-2}", scale.Snapshot.ExtendedStreamableUnitsString).ToLower(CultureInfo.InvariantCulture));

                if (scale.Snapshot.WeighMode == WeighMode.Gross)
                {
                    sb.Append("G");
                }
                else
                {
                    sb.Append("N");
                }


                // The first match wins: invalid, overload, motion, center of zero, warm-up; a
                // blank means none of these apply.
                if (scale.Snapshot.IsInvalid)
                {
                    sb.Append("I");
                }
                else if (isOverload)
                {
                    sb.Append("O");
                }
                else if (!scale.Snapshot.IsStable)
                {
                    sb.Append("M");
                }
                else if (scale.Snapshot.IsCenterOfZero)
                {
                    sb.Append("Z");
                }
                else if (scale.Snapshot.IsWarmup)
                {
                    sb.Append("W");
                }
                else
                {
                    sb.Append(" ");
                }

                // Any terminator other than CRLF gets a lone carriage return.
                if (terminator == EndOfLineTerminators.CRLF)
                {
                    sb.Append("\r\n");
                }
                else
                {
                    sb.Append("\r");
                }

                return sb.ToString();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting Format");
                }
            }
        }

        static readonly ILog m_logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    }
}
