
/*
 * Terminators: CR is 0 (the default), CRLF is 1 with token CR/LF, and None is 2.
 */
namespace EVTADOR.VIRTUi
{
    public enum iQubeTerminators
    {
        [EdpEnum("CR")]
        [EdpEnumDescription("Cr")]
        CR=0,

        [EdpEnum("CR/LF")]
        [EdpEnumDescription("Cr/Lf")]
        CRLF,

        [EdpEnum("NONE")]
        [EdpEnumDescription("None")]
        None
    }
}
