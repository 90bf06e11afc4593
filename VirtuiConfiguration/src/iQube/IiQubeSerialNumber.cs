/*
 * Exposes a read-only serial number string and a Reinitialize method.
 */
namespace EVTADOR.VIRTUi.iQube
{
    public interface IiQubeSerialNumber
    {
        string SerialNumber { get; }

        void Reinitialize();
    }
}
