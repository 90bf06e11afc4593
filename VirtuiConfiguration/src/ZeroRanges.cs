
/*
 * Two zero-range choices; 1.9% is value 0 and therefore the default.
 */
namespace EVTADOR.VIRTUi
{
    public enum ZeroRanges
    {
        [EdpEnum("1.9%")]
        [EdpEnumDescription("1.9%")]
        OnePointNinePercent,
      
        [EdpEnum("100%")]
        [EdpEnumDescription("100%")]
        OneHundredPercent
    }
} 
