
/*
 * Lists stream outputs as sequential values, not flags: OFF 0, COM1–COM3 1–3, COM12 4, COM13 5,
 * COM23 6, COM123 7. Combining COM1|COM2 gives 3, which is COM3, not COM12.
 */
namespace EVTADOR.VIRTUi
{
    public enum iQubeStreamDestinations
    {
        [EdpEnum("OFF")]
        [EdpEnumDescription("Off")]
        OFF=0,

        [EdpEnum("COM1")]
        [EdpEnumDescription("COM 1")]
        COM1,

        [EdpEnum("COM2")]
        [EdpEnumDescription("COM 2")]
        COM2,

        [EdpEnum("COM3")]
        [EdpEnumDescription("COM 3")]
        COM3,

        [EdpEnum("COM1&2")]
        [EdpEnumDescription("COM 1/2")]
        COM12,

        [EdpEnum("COM1&3")]
        [EdpEnumDescription("COM 1/3")]
        COM13,

        [EdpEnum("COM2&3")]
        [EdpEnumDescription("COM 2/3")]
        COM23,

        [EdpEnum("COM1&2&3")]
        [EdpEnumDescription("COM 1/2/3")]
        COM123
    }
}
