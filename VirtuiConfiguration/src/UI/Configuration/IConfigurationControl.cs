/*
 * Internal interface requiring a single RefreshData method, with no arguments or result.
 */
namespace EVTADOR.VIRTUi.UI.Configuration
{
    interface IConfigurationControl
    {
        void RefreshData();
    }
}
