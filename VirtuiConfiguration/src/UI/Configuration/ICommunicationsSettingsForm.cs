namespace EVTADOR.VIRTUi.UI.Configuration
{
    /// <summary>
    /// Communications settings dialog.
    /// </summary>
    public interface ICommunicationsSettingsForm : IDialog
    {
    }
}
