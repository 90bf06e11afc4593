
/*
 * Two query kinds; each description names a pair of per-cell readings.
 */
namespace EVTADOR.VIRTUi.Scale
{
    public enum QueryType
    {
        [EdpEnumDescription("Raw/Corrected mV")]
        RAW_CORRECTED_MV,

        [EdpEnumDescription("Weight/A-to-D Counts")]
        WEIGHT_ATOD_COUNTS
    }
}
