
/*
 * One is value 0 and Two is 1, so casting does not give the bit count.
 */
namespace EVTADOR.VIRTUi
{
    public enum iQubeStopBits
    {
        [EdpEnum("1")]
        [EdpEnumDescription("1")]
        One=0,

        [EdpEnum("2")]
        [EdpEnumDescription("2")]
        Two
    }
}
