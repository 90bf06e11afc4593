/*
 * Groups device limits as const fields. Const values are copied into calling assemblies at build
 * time, so any assembly that uses them must be rebuilt after a change.
 */
namespace EVTADOR.VIRTUi.iQube
{
    public static class iQubeConstants
    {
        public const int MAX_SCALES = 5;

        public const int MAX_PHYSICAL_SCALES = 4;

        public const int MAX_CELLS_PER_SCALE = 16;

        public const int MAX_CELLS_PER_DEVICE = 16;

        public const int MAX_SETPOINTS = 4;

        public const int MAX_DIGITAL_POINTS = 4;

        public const int MAX_COMM_PORTS = 3;
    }
}
