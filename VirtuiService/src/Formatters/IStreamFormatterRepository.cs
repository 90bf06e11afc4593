namespace EVTADOR.VIRTUi.Formatters
{
    /// <summary>
    /// Defines a repository for StreamingFormatters.
    /// </summary>
    public interface IStreamFormatterRepository
    {
        /// <summary>
        /// Gets the formatter for the currently set type.
        /// </summary>
        /// <returns>the formatter for the currently set type.</returns>
        IStreamFormatter GetFormatter();
    }
}
