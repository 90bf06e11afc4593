namespace EVTADOR.VIRTUi.UI.Configuration
{
    /// <summary>
    /// Next calibration settings dialog.
    /// </summary>
    public interface INextCalibrationConfigurationForm : IDialog
    {
    }
}
