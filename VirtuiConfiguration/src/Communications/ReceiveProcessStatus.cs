/*
 * Six outcome codes; Unknown is 0, so an unset status reads Unknown.
 */
namespace EVTADOR.VIRTUi.Communications
{
    public enum ReceiveProcessStatus
    {
        Unknown,

        Cancelled,

        Success,

        Failure,

        TimeoutElapsed,

        Incomplete
    }
}
