/*
 * Returns readings as dictionaries nested by two int keys; the parameterless overload leaves the
 * QueryType to the implementation.
 */
using System.Collections.Generic;

namespace EVTADOR.VIRTUi.Scale
{
    public interface ICellMonitor
    {
        Dictionary<int, Dictionary<int, QueryResult>> GetCellValues(QueryType queryType);

        Dictionary<int, Dictionary<int, QueryResult>> GetCellValues();
    }
}
