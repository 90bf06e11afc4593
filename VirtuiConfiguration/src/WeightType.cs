using System.Linq;

namespace EVTADOR.VIRTUi
{
    /// <summary>
    /// Represents the different weight types available from a scale
    /// </summary>
    public enum WeightType
    {
        /// <summary>
        /// Gross is the net value plus the tare value.
        /// </summary>
        Gross,
        Net,
        Tare,
    }
} 
