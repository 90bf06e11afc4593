
/*
 * Lists zero-tracking bands from Off (0, default) up to three divisions. The tokens use a D
 * suffix, so HalfDiv's token is 0.5D.
 */
namespace EVTADOR.VIRTUi
{
    public enum ZeroTrackBands
    {
        [EdpEnum("OFF")]
        [EdpEnumDescription("Off")]
        Off,

        [EdpEnum("0.5D")]
        [EdpEnumDescription("0.5 Division")]
        HalfDiv,

        [EdpEnum("1D")]
        [EdpEnumDescription("1 Division")]
        OneDiv,

        [EdpEnum("3D")]
        [EdpEnumDescription("3 Divisions")]
        ThreeDiv
    }
} 
