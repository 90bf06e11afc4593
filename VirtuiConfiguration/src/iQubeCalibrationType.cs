/*
 * Byte-backed with values 1, 3 and 5, so default 0 matches no member.
 */
namespace EVTADOR.VIRTUi
{
    public enum iQubeCalibrationType : byte
    {
        Factory = 1,
        Calmatch = 3,
        Section = 5
    }
}
