
/*
 * Each token pairs data bits with parity, so None is 8NONE and Even is 7EVEN.
 */
namespace EVTADOR.VIRTUi
{
    public enum iQubeParity
    {
        [EdpEnum("8NONE")]
        [EdpEnumDescription("8-None")]
        None=0,

        [EdpEnum("7EVEN")]
        [EdpEnumDescription("7-Even")]
        Even,

        [EdpEnum("7ODD")]
        [EdpEnumDescription("7-Odd")]
        Odd
    }
}
