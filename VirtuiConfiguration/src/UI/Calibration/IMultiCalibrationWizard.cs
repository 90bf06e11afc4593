namespace EVTADOR.VIRTUi.UI.Calibration
{
    /// <summary>
    /// Two-point (multi-point) calibration wizard.
    /// </summary>
    public interface IMultiCalibrationWizard : IDialog
    {
    }
}
