/*
 * Handler shape for IIndicatorCommunications.Receiving, carrying a ReceivingEventArgs payload.
 */
namespace EVTADOR.VIRTUi.Communications
{
    public delegate void ReceivingEventHandler(object sender, ReceivingEventArgs e);
}
