/*
 * Offers only Dispose, which is not IDisposable's, so a using statement cannot take this type.
 */
namespace EVTADOR.VIRTUi.Net.CommandServer
{
    internal interface ICommandServer
    {
        void Dispose();
    }
}
