/*
 * Builds one ASCII weight line from a single snapshot taken from the scale: STX, an 8-column
 * sign-and-weight field, the units string, a G or N mode letter, one status letter, and CR or
 * CRLF. The weight field has three forms: eight carets on overload, eight dashes when the weight
 * does not parse, or a sign column plus seven right-aligned characters. The method keeps no state
 * between calls.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using log4net;

namespace EVTADOR.VIRTUi.Formatters
{
    public class GalbeTroStreamFormatter : IStreamFormatter
    {
        public GalbeTroStreamFormatter()
        {
        }

        /// <summary>
        ///     Format the Scale Data
        /// </summary>
        public string Format(Scale.IScaleController scale, EndOfLineTerminators terminator)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering Format");
            }

            try
            {
                var sb = new StringBuilder();
                // Each field below is read from this one snapshot reference.
                var s  = scale.Snapshot;

                var displayWeight = s.DisplayWeight;
                sb.Append(Encoding.ASCII.GetString(new[] {Constants.STX}, 0, 1));
                var isOverload = s.IsOverload;
                if (isOverload)
                {
                    sb.Append("^^^^^^^^");
                }
                else
                {
                    try
                    {
                        // Example: "-3.20" is negative, so "-" is written and the text becomes "
                        // 3.20", which pads to "   3.20". Because parsing runs first, a failure
                        // appends nothing before the catch.
                        if (decimal.Parse(displayWeight, CultureInfo.InvariantCulture) < 0)
                        {
                            sb.Append("-");
                            displayWeight = displayWeight.Replace("-", " ");
                        }
                        else
                        {
                            sb.Append(" ");
                        }

                        // Values of 8 or more characters become " OVERFL" after the sign column,
                        // keeping the field 8 wide.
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
                        // Dashes replace the whole 8-column field, sign included.
                        sb.Append("--------");
                    }
                }

                // Appended exactly as given, with no padding or case change, so the width of the
                // line depends on this string.
                sb.Append(s.StreamableUnitsString);

                if (s.WeighMode == WeighMode.Gross)
                {
                    sb.Append("G");
                }
                else
                {
                    sb.Append("N");
                }


                // Priority is invalid, overload, motion, then warm-up; this line has no
                // center-of-zero letter.
                if (s.IsInvalid)
                {
                    sb.Append("I");
                }
                else if (isOverload)
                {
                    sb.Append("O");
                }
                else if (!s.IsStable)
                {
                    sb.Append("M");
                }
                else if (s.IsWarmup)
                {
                    sb.Append("W");
                }
                else
                {
                    sb.Append(" ");
                }

                // Every value except CRLF ends the line with CR alone.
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
