/*
 * Handler shape for IIndicatorCommunications.Sending, carrying a SendingEventArgs payload.
 */
namespace EVTADOR.VIRTUi.Communications
{
    public delegate void SendingEventHandler(object sender, SendingEventArgs e);
}
