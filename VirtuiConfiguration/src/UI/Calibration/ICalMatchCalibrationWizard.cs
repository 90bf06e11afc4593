namespace EVTADOR.VIRTUi.UI.Calibration
{
    /// <summary>
    /// Corner-match calibration wizard.
    /// </summary>
    public interface ICalMatchCalibrationWizard : IDialog
    {
    }
}
