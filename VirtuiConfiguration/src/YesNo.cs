
/*
 * Yes is 0 and No is 1, the reverse of a bool-style cast.
 */
namespace EVTADOR.VIRTUi
{
    public enum YesNo
    {
        [EdpEnum("Yes")]
        [EdpEnumDescription("Yes")]
        Yes=0,

        [EdpEnum("No")]
        [EdpEnumDescription("No")]
        No=1
    }
} 
