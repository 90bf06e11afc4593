/*
 * Combines generic and logging settings with one int notification time span.
 */
using EVTADOR.Logging;
using EVTADOR.Settings;

namespace EVTADOR.VIRTUi.Settings
{
    public interface IiQubeErrorLoggingSettings : ISettings, ILoggingSettings
    {
        int NotificationTimeSpan { get; set; }

    }
}
