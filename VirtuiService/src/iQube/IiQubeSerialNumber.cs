using System.Linq;
using EVTADOR.VIRTUi.Serial;

namespace EVTADOR.VIRTUi.iQube
{
    /// <summary>
    /// Defines a serial number interface for iQube scales.
    /// </summary>
    public interface IiQubeSerialNumber
    {
        /// <summary>
        /// Gets the current serial number for the iQube scales.
        /// </summary>
        string SerialNumber { get; }

        /// <summary>
        /// Reinitializes the serial number (forces the 
        /// serial number to be reread from the iQube).
        /// </summary>
        void Reinitialize();
    }
}
