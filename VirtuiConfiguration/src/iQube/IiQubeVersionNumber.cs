/*
 * Exposes a read-only version number string and a Reinitialize method.
 */
namespace EVTADOR.VIRTUi.iQube
{
    public interface IiQubeVersionNumber
    {
        string VersionNumber { get; }

        void Reinitialize();
    }
}
