/*
 * Returns cell readings as dictionaries nested two levels deep and keyed by ints, with one
 * overload choosing the QueryType.
 */
using System.Collections.Generic;

namespace EVTADOR.VIRTUi.Scale
{
    public interface ICellMonitor
    {
        #region Methods

        Dictionary<int, Dictionary<int, QueryResult>> GetCellValues( QueryType queryType );

        /// <summary>
        /// This overload leaves the query type to the implementation.
        /// </summary>
        Dictionary<int, Dictionary<int, QueryResult>> GetCellValues();

        #endregion Methods
    }
}
