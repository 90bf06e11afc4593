/*
 * Builds a diagnostic line: STX, the scale number, a 15-column block of sign, weight and tare, the
 * units, a mode letter that is lowercase for an emulated scale, a status letter, the diagnostic
 * state, and a carriage return. The line always ends with CR alone, whatever terminator is passed.
 * All fields come from one snapshot reference.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using log4net;

namespace EVTADOR.VIRTUi.Formatters
{
    internal class iQubeDiagnosticStreamFormatter : IStreamFormatter
    {
        public iQubeDiagnosticStreamFormatter()
        {
        }

        public string Format(Scale.IScaleController scale, EndOfLineTerminators terminator)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering Format");
            }

            try
            {
                var sb = new StringBuilder();
                var s  = scale.Snapshot;

                var displayWeight = s.DisplayWeight;
                // Start-of-text written directly as the U+0002 character.
                sb.Append("\u0002");
                // The scale number is appended with no padding, so its width varies with its
                // value.
                sb.Append(scale.ScaleNumber);

                var isOverload = s.IsOverload;
                if (isOverload)
                {
                    // Fifteen carets cover the sign, weight and tare columns together.
                    sb.Append("^^^^^^^^^^^^^^^");
                }
                else
                {
                    try
                    {
                        if (decimal.Parse(displayWeight, CultureInfo.InvariantCulture) < 0)
                        {
                            sb.Append("-");
                            displayWeight = displayWeight.Replace("-", " ");
                        }
                        else
                        {
                            sb.Append(" ");
                        }

                        // Seven characters fit after the sign; eight or more become " OVERFL",
                        // which is also 7 characters wide.
                        if (displayWeight.Length < 8)
                        {
                            sb.Append(displayWeight.PadLeft(7, ' '));
                        }
                        else if (displayWeight.Length >= 8)
                        {
                            sb.Append(" OVERFL");
                        }

                        // The tare gets no sign column; a negative tare keeps its minus inside its
                        // 7 columns. Example: weight "100.0" and tare "20.0" give " " + "  100.0"
                        // + "   20.0".
                        var Tare = s.TareDisplayWeight;

                        if (Tare.Length < 8)
                        {
                            sb.Append(Tare.PadLeft(7, ' '));
                        }
                        else if (Tare.Length >= 8)
                        {
                            sb.Append(" OVERFL");
                        }
                    }
                    catch (Exception)
                    {
                        // The weight is parsed before anything is appended, so a parse failure
                        // leaves the block empty and the 15 dashes fill it.
                        sb.Append("---------------");
                    }
                }

                sb.Append(s.iQubeDiagnosticStreamableUnitsString);

                if (s.WeighMode == WeighMode.Gross)
                {
                    // Lowercase g or n marks an emulated scale; uppercase marks one that is not.
                    sb.Append(s.IsEmulated ? "g" : "G");
                }
                else
                {
                    sb.Append(s.IsEmulated ? "n" : "N");
                }


                // The first match wins: invalid, overload, motion, center of zero, warm-up;
                // otherwise a blank.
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
                else if (s.IsCenterOfZero)
                {
                    sb.Append("Z");
                }
                else if (s.IsWarmup)
                {
                    sb.Append("W");
                }
                else
                {
                    sb.Append(" ");
                }


                // The diagnostic state follows the status letter with no separator.
                sb.Append(s.DiagnosticState);

                sb.Append("\r");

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
