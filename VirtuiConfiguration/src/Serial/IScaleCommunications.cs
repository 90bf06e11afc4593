/*
 * Extends ICommunications with one extra event, SendProgress, and nothing else.
 */
namespace EVTADOR.VIRTUi.Serial
{
    public interface IScaleCommunications : ICommunications
    {
        event SendProgressEventHandler SendProgress;
    }
}
