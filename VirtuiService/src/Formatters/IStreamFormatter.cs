using EVTADOR.VIRTUi.Scale;

namespace EVTADOR.VIRTUi.Formatters
{
    /// <summary>
    /// Defines a StreamingFormatter which formats a scale's weight.
    /// </summary>
    public interface IStreamFormatter
    {
        /// <summary>
        /// Formats the scale for a streaming destination.
        /// </summary>
        /// <param name="scale">The scale to stream.</param>
        /// <param name="terminator">The terminator for the end of the line.</param>
        /// <returns>The formatted stream.</returns>
        string Format(IScaleController scale, EndOfLineTerminators terminator);
    }
}
