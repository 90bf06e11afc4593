using EVTADOR.VIRTUi.Scale;
using EVTADOR.VIRTUi.Settings;

namespace EVTADOR.VIRTUi.Formatters
{
    /// <summary>
    /// Defines the possible properties of an IScaleController 
    /// that can be included in a formatted ticket.
    /// </summary>
    public interface ITicketFormatter
    {
        /// <summary>
        /// Gets a formatted ticket for the given scale and EOL terminator.
        /// </summary>
        /// <param name="scale">The scale to format the ticket for.</param>
        /// <param name="terminator">The terminator to use after an end of line.</param>
        /// <returns>a formatted ticket representing the data for the given scale.</returns>
        string GetFormattedTicket(IScaleController scale, string terminator);

        /// <summary>
        /// Gets a formatted ticket for the given scale and EOL terminator.
        /// </summary>
        /// <param name="scale">The scale to format the ticket for.</param>
        /// <param name="terminator">An EndOfLineTerminators value indicating the terminator to use after an end of line.</param>
        /// <returns>a formatted ticket representing the data for the given scale.</returns>
        string GetFormattedTicket(IScaleController scale, EndOfLineTerminators terminator);

        /// <summary>
        /// Parses the snapshot using the given format specifier and terminator
        /// </summary>
        /// <param name="snapshot">The weight snapshot to parse.</param>
        /// <param name="format">The format specifier indicating the data to include.</param>
        /// <param name="terminator">The terminator to use with this format.</param>
        /// <returns>The parsed format.</returns>
        string Parse(WeightSnapshot snapshot, string format, string terminator);

        /// <summary>
        /// Parses the snapshot using the given format specifier and terminator
        /// </summary>
        /// <param name="snapshot">The weight snapshot to parse.</param>
        /// <param name="format">The format specifier indicating the data to include.</param>
        /// <param name="terminator">The terminator to use with this format.</param>
        /// <param name="preview">true to indicate long tare and consecutive number are transparent; otherwise false.</param>
        /// <returns>The parsed format.</returns>
        string Parse(WeightSnapshot snapshot, string format, string terminator, bool preview);
    }
}
