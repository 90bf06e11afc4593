
/*
 * Two packet formats: Single (0, default) and Cycled (1), with tokens SINGLE and CYCLED.
 */
namespace EVTADOR.VIRTUi
{
    public enum iQubePacketFormats
    {
        [EdpEnum("SINGLE")]
        [EdpEnumDescription("Single")]
        Single,
       
        [EdpEnum("CYCLED")]
        [EdpEnumDescription("Cycled")]
        Cycled
    }
}
