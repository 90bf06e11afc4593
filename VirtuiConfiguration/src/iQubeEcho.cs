
/*
 * ON is value 0 and the default; OFF is 1.
 */
namespace EVTADOR.VIRTUi
{
    public enum iQubeEcho
    {
        [EdpEnum("ON")]
        [EdpEnumDescription("On")]
        ON=0,

        [EdpEnum("OFF")]
        [EdpEnumDescription("Off")]
        OFF
    }
}
