/*
 * Adds a CommandReceived event to the send, close and idle-timeout members inherited from
 * IConnection.
 */
namespace EVTADOR.VIRTUi.Net.CommandServer
{
    internal interface ICommandConnection : IConnection
    {
        #region Events

        event CommandReceivedEventHandler CommandReceived;

        #endregion Events

    }
}
