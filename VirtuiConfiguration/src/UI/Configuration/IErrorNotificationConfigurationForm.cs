namespace EVTADOR.VIRTUi.UI.Configuration
{
    /// <summary>
    /// Error notification settings dialog.
    /// </summary>
    public interface IErrorNotificationConfigurationForm : IDialog
    {
    }
}
