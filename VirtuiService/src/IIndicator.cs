using System;
using EVTADOR.VIRTUi.iQube;
using EVTADOR.VIRTUi.Scale;
using EVTADOR.VIRTUi.Serial;

namespace EVTADOR.VIRTUi
{
    /// <summary>
    /// The link to the iQube: its scale controllers, the selected scale and the communications
    /// the configuration tool stops and starts.
    /// </summary>
    public interface IIndicator : IDisposable
    {
        #region Events

        event EventHandler CommunicationsStartedViaRequest;
        event EventHandler CommunicationsStoppedViaRequest;
        event EventHandler CurrentScaleChanged;

        #endregion Events

        #region Properties

        IScaleController CurrentScale { get; }

        /// <summary>
        /// The selected scale, one-based (1 to 5).
        /// </summary>
        int CurrentScaleIndex { get; set; }

        IiQubeManager iQube { get; }

        IScaleCommunications ScaleCommunications { get; }

        IScaleController[] ScaleControllers { get; }

        IiQubeSerialNumber SerialNumber { get; }

        IiQubeVersionNumber Version { get; }

        #endregion Properties

        #region Methods

        void InvalidateScales();

        void ShutdownServiceCommunications();

        void StartupServiceCommunications();

        #endregion Methods
    }
}
