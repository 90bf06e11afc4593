namespace EVTADOR.VIRTUi.UI.Calibration
{
    /// <summary>
    /// Section-match calibration wizard.
    /// </summary>
    public interface ISectionCalibrationWizard : IDialog
    {
    }
}
