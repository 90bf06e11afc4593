namespace EVTADOR.VIRTUi.UI
{
    /// <summary>
    /// Permission manager dialog, resolved from the container by the host.
    /// </summary>
    public interface IPermissionsManagerForm : IDialog
    {
    }
}
