
/*
 * Lists tare permissions. Both is listed first and is therefore value 0 and the default, while
 * None (token NOTARE) is 1.
 */
namespace EVTADOR.VIRTUi
{
    public enum TareFunctions
    {
        [EdpEnumDescription("Both")]
        [EdpEnum("BOTH")]
        Both,

        [EdpEnum("NOTARE")]
        [EdpEnumDescription("No Tare")]
        None,

        [EdpEnum("PBTARE")]
        [EdpEnumDescription("Push Button Tare Only")]
        PushButton,

        [EdpEnum("KEYED")]
        [EdpEnumDescription("Keyed Tare Only")]
        Keyed,
    }
} 
