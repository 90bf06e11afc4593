
/*
 * Gross (0, default) or Net (1); WeightType adds Tare.
 */
namespace EVTADOR.VIRTUi
{
    public enum WeighMode
    {
        Gross,
        Net
    }
} 
