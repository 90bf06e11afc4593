/*
 * Internal dialog interface that adds a read-only AllowedRoles string array.
 */
namespace EVTADOR.VIRTUi.UI
{
    interface IEditPermissionForm : IDialog
    {
        string[] AllowedRoles { get; }
    }
}
