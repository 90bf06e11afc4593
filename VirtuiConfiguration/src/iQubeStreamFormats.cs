
/*
 * Three stream formats in order, starting at 0 (the default); DIAG's description is Diagnostic.
 */
namespace EVTADOR.VIRTUi
{
    public enum iQubeStreamFormats
    {
        [EdpEnum("EVTADOR")]
        [EdpEnumDescription("EVTADOR")]
        EVTADOR=0,

        [EdpEnum("DIAG")]
        [EdpEnumDescription("Diagnostic")]
        DIAG,

        [EdpEnum("CUSTOM")]
        [EdpEnumDescription("Custom")]
        CUSTOM
    }
}
