
/*
 * Lists two link types: RS232 is value 0 and the default, TCPIP (TCP/IP) is 1.
 */
namespace EVTADOR.VIRTUi.Communications
{
    public enum CommunicationMethods
    {
        [EdpEnumDescription("RS-232")]
        RS232=0,

        [EdpEnumDescription("TCP/IP")]
        TCPIP
    }
}
