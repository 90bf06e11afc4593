/*
 * Handler shape for IScaleCommunications.SendProgress, carrying SendProgressEventArgs.
 */
namespace EVTADOR.VIRTUi.Serial
{
    public delegate void SendProgressEventHandler(object sender, SendProgressEventArgs e);
}
