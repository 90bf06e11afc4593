
/*
 * Lists weight units by EdpEnum token and description. LB is first, so it is value 0 and the
 * default.
 */
namespace EVTADOR.VIRTUi
{
    public enum UnitsTypes
    {
        [EdpEnum("LB")]
        [EdpEnumDescription("Pounds")]
        LB,

        [EdpEnum("KG")]
        [EdpEnumDescription("Kilograms")]
        KG,

        [EdpEnum("OZ")]
        [EdpEnumDescription("Ounces")]
        OZ,

        [EdpEnum("TN")]
        [EdpEnumDescription("Short Tons")]
        TN,

        [EdpEnum("T")]
        [EdpEnumDescription("Metric Tons")]
        T,

        [EdpEnum("G")]
        [EdpEnumDescription("Grams")]
        G,

        /// <summary>
        /// None's token is a single space rather than an empty string, so trimming or null-checking
        /// that token changes how it is treated.
        /// </summary>
        [EdpEnum(" ")]
        [EdpEnumDescription("None")]
        None,
    }
} 
