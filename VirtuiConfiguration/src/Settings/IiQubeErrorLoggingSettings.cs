/*
 * Combines ISettings and ILoggingSettings and adds one settable int, NotificationTimeSpan.
 */
using EVTADOR.Logging;
using EVTADOR.Settings;
using EVTADOR.VIRTUi.Settings;

namespace EVTADOR.VIRTUi.Settings
{
    public interface IiQubeErrorLoggingSettings : ISettings, ILoggingSettings
    {
        int NotificationTimeSpan { get; set; }
    }
}
