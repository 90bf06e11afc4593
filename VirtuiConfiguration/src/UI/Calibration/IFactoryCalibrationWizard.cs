namespace EVTADOR.VIRTUi.UI.Calibration
{
    /// <summary>
    /// Single-cell calibration wizard.
    /// </summary>
    public interface IFactoryCalibrationWizard : IDialog
    {
    }
}
