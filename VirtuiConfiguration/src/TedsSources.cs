
/*
 * Two sources: Local (0, default, token LOCAL) and Load (1).
 */
namespace EVTADOR.VIRTUi
{
    public enum TedsSources
    {
        [EdpEnum("LOCAL")]
        [EdpEnumDescription("Local")]
        Local,

        [EdpEnum("LOAD")]
        [EdpEnumDescription("Load")]
        Load
    }
} 
