using System;

namespace EVTADOR.VIRTUi
{
    /// <summary>
    /// Executes the text commands of the TCP, remote, EDP and DDE servers.
    /// </summary>
    public interface ICommandHandler
    {
        #region Events

        event EventHandler StartStream;
        event EventHandler StopStream;

        #endregion Events

        #region Properties

        String ErrorResponse { get; }

        String OKResponse { get; }

        #endregion Properties

        #region Methods

        String ExecuteCommand( String incoming );

        #endregion Methods
    }
}
