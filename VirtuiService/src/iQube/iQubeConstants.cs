/*
 * Holds fixed upper counts for scales, cells, setpoints, digital points and comm ports.
 */
namespace EVTADOR.VIRTUi.iQube
{
    public static class iQubeConstants
    {
        #region Constants

        /// <summary>
        /// These are const, so referencing assemblies copy the values at compile time and must be
        /// rebuilt when they change.
        /// </summary>
        public const int MAX_SCALES = 5;
        public const int MAX_PHYSICAL_SCALES = 4;
        public const int MAX_CELLS_PER_SCALE = 16;
        public const int MAX_CELLS_PER_DEVICE = 16;
        public const int MAX_SETPOINTS = 4;
        public const int MAX_DIGITAL_POINTS = 4;
        public const int MAX_COMM_PORTS = 3;

        #endregion Constants
    }
}
