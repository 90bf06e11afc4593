namespace EVTADOR.VIRTUi.Scale
{
    /// <summary>
    /// Defines the types fo queries that can be made to the scale.
    /// </summary>
    public enum QueryType
    {
        /// <summary>
        /// Queries raw and corrected mV.
        /// </summary>
        [EdpEnumDescription("Raw/Corrected mV")]
        RAW_CORRECTED_MV,

        /// <summary>
        /// Queries weight and ATOD counts.
        /// </summary>
        [EdpEnumDescription("Weight/A-to-D Counts")]
        WEIGHT_ATOD_COUNTS
    }
}
