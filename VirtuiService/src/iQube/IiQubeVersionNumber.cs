using System.Linq;
using EVTADOR.VIRTUi.Serial;

namespace EVTADOR.VIRTUi.iQube
{
    /// <summary>
    /// Defines a version number interface for iQube scales.
    /// </summary>
    public interface IiQubeVersionNumber
    {
        /// <summary>
        /// Gets the current version number.
        /// </summary>
        string VersionNumber { get; }

        /// <summary>
        /// Reinitializes the version number (forces the version 
        /// number to be reread from the iQube).
        /// </summary>
        void Reinitialize();
    }
}
