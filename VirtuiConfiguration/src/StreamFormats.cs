
namespace EVTADOR.VIRTUi
{
    /// <summary>
    /// Stream output layout; GalbeTroExtended takes the implicit value 1.
    /// </summary>
    public enum StreamFormats
    {
        [EdpEnum("GalbeTro")]
        [EdpEnumDescription("GalbeTro")]
        GalbeTro=0,

        [EdpEnum("GalbeTroExtended")]
        [EdpEnumDescription("GalbeTro Extended")]
        GalbeTroExtended
    }
} 
