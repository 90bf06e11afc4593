
/*
 * Primary (0, default) or Secondary, matching IScaleController's two units setters.
 */
namespace EVTADOR.VIRTUi
{
    public enum UnitsMode
    {
        Primary,
        Secondary
    }
}
