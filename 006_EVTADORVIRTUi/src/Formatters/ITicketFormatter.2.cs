using EVTADOR.VIRTUi.Scale;

namespace EVTADOR.VIRTUi.Formatters
{
    /// <summary>
    /// Builds ticket text; preview marks output meant for on-screen preview rather than printing.
    /// </summary>
    public interface ITicketFormatter
    {
        string GetFormattedTicket(IScaleController scale, string terminator);

        string GetFormattedTicket(IScaleController scale, EndOfLineTerminators terminator);

        string Parse(WeightSnapshot snapshot, string format, string terminator, bool preview);

        string Parse(WeightSnapshot snapshot, string format, string terminator);
    }
}
