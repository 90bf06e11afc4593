/*
 * Collects per-cell readings from the load-cell hardware and defines the event argument types that
 * carry cell, voltage, weight and diagnostic data. For each of scales 1 to 4 that has assigned
 * cells, CellMonitor.GetCellValues runs two request rounds, raw then corrected mV or weight then
 * A/D counts, and merges them into one QueryResult per cell. Each round subscribes a shared
 * handler to an IiQubeManager event and sends one request per cell. It then blocks on an
 * AutoResetEvent until the handler has counted one reply per cell or 10 seconds pass. The rounds
 * share m_cellValues, the counter and the wait event, so only one round can run at a time.
 */
namespace EVTADOR.VIRTUi.Scale
{
  using log4net;
  using EVTADOR.VIRTUi.Settings;
  using System;
  using System.Collections.Generic;
  using System.Reflection;
  using System.Threading;

  /// <summary>Class used to monitor all cell voltages.</summary>
  public class CellMonitor : ICellMonitor
  {
    private static readonly ILog
      m_logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

    /// <summary>Holds cell values as data is received.</summary>
    private Dictionary<int, double> m_cellValues;

    /// <summary>Used to communicate with vShield.</summary>
    private IiQubeManager m_iqube;

    /// <summary>Used to coordinate communications with serial port.</summary>
    private AutoResetEvent m_itemReceivedEvent;

    /// <summary>number of items expected.</summary>
    private volatile int m_numberOfItems;

    /// <summary>Used to determine all values have been received.</summary>
    private long m_receivedItemCount;

    /// <summary>Used to get cell assignments.</summary>
    private ISettingsManager m_settings;

#pragma warning disable SA1308 // Variable names should not be prefixed
#pragma warning disable IDE1006 // Naming Styles
#pragma warning disable SA1401 // Fields should be private

    /// <summary>Used to lock query requests.</summary>
    private object m_queryLock = new object();
#pragma warning restore SA1401 // Fields should be private
#pragma warning restore IDE1006 // Naming Styles

#pragma warning restore SA1308 // Variable names should not be prefixed

    /// <summary>Initializes a new instance of the CellMonitor class.</summary>
    public CellMonitor(IiQubeManager iqube, ISettingsManager settings)
    {
      if (m_logger.IsInfoEnabled)
      {
        m_logger.Info("Entering CellMonitor");
      }

      // Stores the collaborators without null checks. A null iqube or settings shows up only
      // later, when a query dereferences it.
      try
      {
        m_iqube = iqube;
        m_settings = settings;
      }
      finally
      {
        if (m_logger.IsInfoEnabled)
        {
          m_logger.Info("Exiting CellMonitor");
        }
      }
    }

    /// <summary>Gets corrected mV values for this scale.</summary>
    private Dictionary<int, double> GetCellCMVValues(int scaleNumber)
    {
      if (m_logger.IsInfoEnabled)
      {
        m_logger.Info("Entering GetCellValues");
      }

      try
      {
        // Each round gets a fresh dictionary, and the handler writes into whatever instance this
        // field holds at the time. Values from the previous round, or from the other measurement
        // of the pair, are therefore never mixed into this one.
        m_cellValues = new Dictionary<int, double>();
        // Subscribing before any request goes out means an early reply cannot be missed. The inner
        // finally unsubscribes on every exit, whether by success, timeout or an exception from the
        // settings lookup, so no handler is left attached between rounds.
        m_iqube.LoadCellCMVReceived += m_comm_LoadCellValueReceived;
        try
        {
          // scaleNumber is 1-based: scale 1 reads ScaleSettings[0]. An out-of-range number throws
          // here, and the finally still removes the subscription.
          var cells = m_settings.ScaleSettings[scaleNumber - 1].AssignedCells;
          // The target count and the counter reset happen before the first request is sent,
          // because a reply can be handled as soon as that request goes out.
          m_numberOfItems = cells.Count;
          Interlocked.Exchange(ref m_receivedItemCount, 0);
          // A new unsignaled event for every round means a Set left over from an earlier round
          // cannot end this wait early.
          m_itemReceivedEvent = new AutoResetEvent(false);
          foreach (var nextCell in cells)
          {
            m_iqube.Command.RequestLoadCellCorrectedMV(nextCell);
          }

          // Waits up to 10000 ms. With an empty cell list the handler is never called and the
          // event is never set, so the round ends by timeout and returns null.
          if (m_itemReceivedEvent.WaitOne(10000, false))
          {
            // Returns a copy, so the caller keeps its values after the next round replaces
            // m_cellValues.
            return new Dictionary<int, double>(m_cellValues);
          }

          // null means the round timed out, and any replies already collected for it are
          // discarded. GetCellValues then leaves the matching value null for every cell.
          return null;
        }
        finally
        {
          m_iqube.LoadCellCMVReceived -= m_comm_LoadCellValueReceived;
        }
      }
      finally
      {
        if (m_logger.IsInfoEnabled)
        {
          m_logger.Info("Exiting GetCellValues");
        }
      }
    }

    /// <summary>Gets Cell Counts for this scale.</summary>
    private Dictionary<int, double> GetCellCountsValues(int scaleNumber)
    {
      if (m_logger.IsInfoEnabled)
      {
        m_logger.Info("Entering GetCellCountsValues");
      }

      try
      {
        m_cellValues = new Dictionary<int, double>();
        // Same sequence as GetCellCMVValues, but it listens on LoadCellCountsReceived and sends
        // RequestLoadCellCounts for each cell.
        m_iqube.LoadCellCountsReceived += m_comm_LoadCellValueReceived;
        try
        {
          var cells = m_settings.ScaleSettings[scaleNumber - 1].AssignedCells;
          m_numberOfItems = cells.Count;
          Interlocked.Exchange(ref m_receivedItemCount, 0);
          m_itemReceivedEvent = new AutoResetEvent(false);
          foreach (var nextCell in cells)
          {
            m_iqube.Command.RequestLoadCellCounts(nextCell);
          }

          if (m_itemReceivedEvent.WaitOne(10000, false))
          {
            return new Dictionary<int, double>(m_cellValues);
          }

          return null;
        }
        finally
        {
          m_iqube.LoadCellCountsReceived -= m_comm_LoadCellValueReceived;
        }
      }
      finally
      {
        if (m_logger.IsInfoEnabled)
        {
          m_logger.Info("Exiting GetCellCountsValues");
        }
      }
    }

    private Dictionary<int, double> GetCellRMVValues(int scaleNumber)
    {
      if (m_logger.IsInfoEnabled)
      {
        m_logger.Info("Entering GetCellValues");
      }

      try
      {
        m_cellValues = new Dictionary<int, double>();
        // Same sequence as GetCellCMVValues, but it listens on LoadCellRMVReceived and sends
        // RequestLoadCellRawMV for each cell.
        m_iqube.LoadCellRMVReceived += m_comm_LoadCellValueReceived;
        try
        {
          var cells = m_settings.ScaleSettings[scaleNumber - 1].AssignedCells;
          m_numberOfItems = cells.Count;
          Interlocked.Exchange(ref m_receivedItemCount, 0);
          m_itemReceivedEvent = new AutoResetEvent(false);
          foreach (var nextCell in cells)
          {
            m_iqube.Command.RequestLoadCellRawMV(nextCell);
          }

          if (m_itemReceivedEvent.WaitOne(10000, false))
          {
            return new Dictionary<int, double>(m_cellValues);
          }

          return null;
        }
        finally
        {
          m_iqube.LoadCellRMVReceived -= m_comm_LoadCellValueReceived;
        }
      }
      finally
      {
        if (m_logger.IsInfoEnabled)
        {
          m_logger.Info("Exiting GetCellValues");
        }
      }
    }

    /// <summary>Gets Cell Weight for this scale.</summary>
    private Dictionary<int, double> GetCellWeightValues(int scaleNumber)
    {
      if (m_logger.IsInfoEnabled)
      {
        m_logger.Info("Entering GetCellWeightValues");
      }

      try
      {
        m_cellValues = new Dictionary<int, double>();
        // Same sequence as GetCellCMVValues, but it listens on LoadCellWeightReceived and sends
        // RequestLoadCellWeight for each cell.
        m_iqube.LoadCellWeightReceived += m_comm_LoadCellValueReceived;
        try
        {
          var cells = m_settings.ScaleSettings[scaleNumber - 1].AssignedCells;
          m_numberOfItems = cells.Count;
          Interlocked.Exchange(ref m_receivedItemCount, 0);
          m_itemReceivedEvent = new AutoResetEvent(false);
          foreach (var nextCell in cells)
          {
            m_iqube.Command.RequestLoadCellWeight(nextCell);
          }

          if (m_itemReceivedEvent.WaitOne(10000, false))
          {
            return new Dictionary<int, double>(m_cellValues);
          }

          return null;
        }
        finally
        {
          m_iqube.LoadCellWeightReceived -= m_comm_LoadCellValueReceived;
        }
      }
      finally
      {
        if (m_logger.IsInfoEnabled)
        {
          m_logger.Info("Exiting GetCellWeightValues");
        }
      }
    }

    /// <summary>Handles the LoadCellValueReceived event of the m_comm control.</summary>
    private void m_comm_LoadCellValueReceived(object sender, LoadCellValueReceivedEventArgs e)
    {
      if (m_logger.IsInfoEnabled)
      {
        m_logger.Info("Entering m_comm_LoadCellValueReceived");
      }

      try
      {
        // NaN readings are dropped: they are neither stored nor counted. A cell that only ever
        // reports NaN therefore leaves its round to end by timeout.
        if (!double.IsNaN(e.CellVoltage))
        {
          // The handler counts replies, not distinct cells. A repeated cell number overwrites its
          // stored value and still advances the counter.
          if (!m_cellValues.ContainsKey(e.CellNumber))
          {
            m_cellValues.Add(e.CellNumber, e.CellVoltage);
          }
          else
          {
            m_cellValues[e.CellNumber] = e.CellVoltage;
          }

          // Interlocked keeps the increment and the read atomic. The event is set only when the
          // count equals the target exactly. With 3 assigned cells, the third counted reply sets
          // it and a fourth does not set it again.
          Interlocked.Increment(ref m_receivedItemCount);
          if (Interlocked.Read(ref m_receivedItemCount) == m_numberOfItems)
          {
            m_itemReceivedEvent.Set();
          }
        }
      }
      catch (Exception)
      {
        // Any exception raised while storing is swallowed here and does not reach the code that
        // raised the event. The finally still logs the exit.
        return;
      }
      finally
      {
        if (m_logger.IsInfoEnabled)
        {
          m_logger.Info("Exiting m_comm_LoadCellValueReceived");
        }
      }
    }

    /// <summary>Gets Cell Counts and Voltages for all scales.</summary>
    public Dictionary<int, Dictionary<int, QueryResult>> GetCellValues(QueryType queryType)
    {
      if (m_logger.IsInfoEnabled)
      {
        m_logger.Info("Entering GetCellValues");
      }

      try
      {
        // Outer keys are 1-based scale numbers. Inner keys are the cell numbers as they arrive in
        // the replies, not as listed in the settings.
        Dictionary<int, Dictionary<int, QueryResult>> results = new Dictionary<int, Dictionary<int,
          QueryResult>>();
        // If another query holds the lock for more than 5 seconds, this call gives up and returns
        // the empty dictionary, never null.
        if (Monitor.TryEnter(m_queryLock, TimeSpan.FromMilliseconds(5000)))
        {
          try
          {
            // Scales are indexed 0 to 3, so ScaleSettings must hold at least four entries or the
            // loop throws.
            for (int nextScale = 0; nextScale < 4; nextScale++)
            {
              // A scale with no assigned cells gets no entry in the results at all. It also skips
              // both request rounds, which would otherwise each wait out their full timeout.
              if (m_settings.ScaleSettings[nextScale].AssignedCells.Count > 0)
              {
                results.Add(nextScale + 1, new Dictionary<int, QueryResult>());
                // Any query type other than RAW_CORRECTED_MV takes the weight-and-counts branch.
                if (queryType == QueryType.RAW_CORRECTED_MV)
                {
                  // The two rounds run one after the other and each can wait 10 seconds. One scale
                  // can take about 20 seconds, and the lock stays held while all four scales are
                  // processed.
                  var rmv = GetCellRMVValues(nextScale + 1);
                  var cmv = GetCellCMVValues(nextScale + 1);
                  // combine raw and corrected values into one struct for each cell
                  if (rmv != null)
                  {
                    // Raw mV goes into Value1. Every cell that answered the raw round gets a new
                    // entry here.
                    foreach (int nextKey in rmv.Keys)
                    {
                      results[nextScale + 1].Add(nextKey, new QueryResult());
                      results[nextScale + 1][nextKey].QueryType = QueryType.RAW_CORRECTED_MV;
                      results[nextScale + 1][nextKey].Value1 = rmv[nextKey];
                    }
                  }

                  // Corrected mV fills Value2 of a cell already present, or creates an entry whose
                  // Value1 stays null. Example: raw {1:0.5, 2:0.6} and corrected {2:0.7, 3:0.8}
                  // give cell 1 (0.5, null), cell 2 (0.6, 0.7) and cell 3 (null, 0.8).
                  if (cmv != null)
                  {
                    foreach (int nextKey in cmv.Keys)
                    {
                      if (results[nextScale + 1].ContainsKey(nextKey))
                      {
                        results[nextScale + 1][nextKey].Value2 = cmv[nextKey];
                      }
                      else
                      {
                        results[nextScale + 1].Add(nextKey, new QueryResult());
                        results[nextScale + 1][nextKey].QueryType = QueryType.RAW_CORRECTED_MV;
                        results[nextScale + 1][nextKey].Value2 = cmv[nextKey];
                      }
                    }
                  }
                }
                else
                {
                  // Weight goes into Value1 and A/D counts into Value2, merged the same way as the
                  // mV pair. Either value stays null for a cell that missed its round or whose
                  // round timed out.
                  var weights = GetCellWeightValues(nextScale + 1);
                  var counts = GetCellCountsValues(nextScale + 1);
                  // combine weight and count values into one struct for each cell
                  if (weights != null)
                  {
                    foreach (int nextKey in weights.Keys)
                    {
                      results[nextScale + 1].Add(nextKey, new QueryResult());
                      results[nextScale + 1][nextKey].QueryType = QueryType.WEIGHT_ATOD_COUNTS;
                      results[nextScale + 1][nextKey].Value1 = weights[nextKey];
                    }
                  }

                  if (counts != null)
                  {
                    foreach (int nextKey in counts.Keys)
                    {
                      if (results[nextScale + 1].ContainsKey(nextKey))
                      {
                        results[nextScale + 1][nextKey].Value2 = counts[nextKey];
                      }
                      else
                      {
                        results[nextScale + 1].Add(nextKey, new QueryResult());
                        results[nextScale + 1][nextKey].QueryType = QueryType.WEIGHT_ATOD_COUNTS;
                        results[nextScale + 1][nextKey].Value2 = counts[nextKey];
                      }
                    }
                  }
                }
              }
            }
          }
          finally
          {
            // Releasing the lock in finally means an exception from a settings lookup or a request
            // does not leave later queries waiting out their 5-second TryEnter.
            Monitor.Exit(m_queryLock);
          }
        }

        return results;
      }
      finally
      {
        if (m_logger.IsInfoEnabled)
        {
          m_logger.Info("Exiting GetCellValues");
        }
      }
    }

    /// <summary>
    /// Gets raw and corrected mV of each load cell in the system (all scales).
    /// </summary>
    public Dictionary<int, Dictionary<int, QueryResult>> GetCellValues()
    {
      if (m_logger.IsInfoEnabled)
      {
        m_logger.Info("Entering GetCellValues");
      }

      try
      {
        // The parameterless overload always asks for raw and corrected mV, never weight and
        // counts.
        return GetCellValues(QueryType.RAW_CORRECTED_MV);
      }
      finally
      {
        if (m_logger.IsInfoEnabled)
        {
          m_logger.Info("Exiting GetCellValues");
        }
      }
    }
  }

  /// <summary>Event args for communications error events.</summary>
  public class CommunicationsErrorEventArgs : EventArgs
  {
    private readonly string m_message;

    /// <summary>
    /// Keeps the message exactly as passed, null included.
    /// </summary>
    public CommunicationsErrorEventArgs(string message)
    {
      m_message = message;
    }

    public string Message
    {
      get
      {
        return m_message;
      }
    }
  }

  /// <summary>Event args for diagnostic data events.</summary>
  public class DiagnosticDataEventArgs : EventArgs
  {
    private readonly string m_diagnosticData;

    /// <summary>Initializes a new instance of the DiagnosticDataEventArgs class.</summary>
    public DiagnosticDataEventArgs(string diagnosticData)
    {
      // Keeps the text exactly as passed, with no parsing.
      m_diagnosticData = diagnosticData;
    }

    public string diagnosticData
    {
      get
      {
        return m_diagnosticData;
      }
    }
  }

  /// <summary>Event Args for change in diagnostic state.</summary>
  public class DiagnosticStateChangedEventArgs : EventArgs
  {
    private string m_additionalContextData;
    private Dictionary<int, double> m_cellValues;
    private string m_newDiagnosticState;

    private string m_previousDiagnosticState;

    private int m_scaleNumber;

    /// <summary>Initializes a new instance of the DiagnosticStateChangedEventArgs class.</summary>
    public DiagnosticStateChangedEventArgs(
      int scaleNumber, string newDiagnosticState, string previousDiagnosticState,
      Dictionary<int, double> cellValues, string additionalContextData)
    {
      // The references are stored as given. FormattedCellValues and ParsableCellValues enumerate
      // cellValues, and most state codes read additionalContextData, so a null there makes those
      // properties throw.
      m_scaleNumber = scaleNumber;
      m_newDiagnosticState = newDiagnosticState;
      m_previousDiagnosticState = previousDiagnosticState;
      m_cellValues = cellValues;
      m_additionalContextData = additionalContextData;
    }

    /// <summary>Provides human readable description of diagnostic state.</summary>
    private static string
      GetHumanReadableDiagnosticState(string state)
    {
      // Codes are matched as whole, case-sensitive strings. A single space means no error, and an
      // unknown or null code yields an empty string.
      switch (state)
      {
        case "P":
          return "Power Supply";
        case "S":
          return "Slave Communications";
        case "E":
          return "Excitation Voltage";
        case "C":
          return "Cell Connection";
        case "R":
          return "Zero Reference";
        case "V":
          return "Overloaded Cell";
        case "D":
          return "Drift";
        case "U":
          return "Underloaded Cell";
        case "N":
          return "Peak Noise";
        case "L":
          return "Unbalanced Load";
        case " ":
          return "No Error";
        default:
          return "";
      }
    }

    /// <summary>Returns a properly formatted message.</summary>
#pragma warning disable SA1500 // Braces for multi-line statements should not share line
#pragma warning disable SA1513 // Closing brace should be followed by blank line
    public override string ToString()
    {
      // Builds a CRLF-separated report in this order: scale, previous and new state names, the
      // cell list, then the details parsed according to the new state. It throws whenever either
      // formatted property would.
      return String.Format(
        "iQube2 Diagnostic Event Detected.\r\n" +
          "Scale: {0}\r\n" +
          "Previous State: {1}\r\n" +
          "New State: {2}\r\n" +
          "Cell Data\r\n" +
          "---------\r\n" +
          "{3}\r\n" +
          "Additional Data\r\n" +
          "----------------\r\n" +
          "{4}",
        this.ScaleNumber,
        this.PreviousDiagnosticStateReadable,
        this.NewDiagnosticStateReadable,
        this.FormattedCellValues,
        this.FormattedAdditionalContextData);
    }
#pragma warning restore SA1513 // Closing brace should be followed by blank line
#pragma warning restore SA1500 // Braces for multi-line statements should not share line

    /// <summary>Gets additional data for diagnostic state change.</summary>
    public string AdditionalContextData
    {
      get
      {
        return m_additionalContextData;
      }
    }

    /// <summary>Gets cell values when data received.</summary>
    public Dictionary<int, double> CellValues
    {
      get
      {
        return m_cellValues;
      }
    }

    /// <summary>Gets Value of additional data, formatted for display.</summary>
#pragma warning disable SA1513 // Closing brace should be followed by blank line
#pragma warning disable SA1500 // Braces for multi-line statements should not share line
    public string FormattedAdditionalContextData
    {
      get
      {
        var retval = String.Empty;
        // Only the new state code chooses how additionalContextData is parsed. The previous state
        // plays no part here.
        var state = this.m_newDiagnosticState;
        switch (state)
        {
          case "C":
            // Contains finds OK anywhere in the text, so any context containing those two letters
            // produces the fixed message instead of the parsed list.
            if (m_additionalContextData.Contains("OK"))
            {
              return "No cell connection problems.\r\n\r\n";
            }
            else
            {
              var sb = new System.Text.StringBuilder();
              // Segments are separated by ';' and each holds a scale followed by cell numbers.
              // Example: "1 3 4; 2 1" prints Scale:1 Cell:3 and Scale:1 Cell:4, a blank line,
              // Scale:2 Cell:1, and another blank line.
              var bad = m_additionalContextData.Split(new char[] { ';' });
              for (var i = 0; i < bad.Length; i++)
              {
                var scaleCellData = bad[i].TrimStart(Array.Empty<char>()).Split(new char[] { ' ' });
                for (var j = 1; j < scaleCellData.Length; j++)
                {
                  sb.AppendFormat("Scale:{0}  Cell:{1}\r\n", scaleCellData[0], scaleCellData[j]);
                }

                sb.Append("\r\n");
              }

              return sb.ToString();
            }

          case "P":
            var psError = new System.Text.StringBuilder();
            // Entries have the form board!voltage and are separated by '?'. Example:
            // "1!11.9?2!12.1?" prints one line for board 1 and one for board 2, each followed by a
            // blank line. This code has no OK check.
            var psErrors = m_additionalContextData.Split(new char[] { '?' });
            for (var i = 0; i < psErrors.Length; i++)
            {
              var psVoltages = psErrors[i].Split(new char[] { '!' });
              // A segment with no '!' or an empty board part prints nothing but still adds a blank
              // line. The empty segment after a trailing '?' is such a case.
              if (psVoltages.Length >= 2 && psVoltages[0].Length > 0)
              {
                psError.AppendFormat(
                  "Board:{0} Voltage:{1}\r\n",
                  psVoltages[0],
                  psVoltages[1]);
              }

              psError.Append("\r\n");
            }

            return psError.ToString();

          case "E":
            var eError = new System.Text.StringBuilder();
            // Excitation data uses the same board!voltage?-separated format as the power supply
            // case and is printed the same way.
            var eErrors =
              m_additionalContextData.Split(new char[] { '?' });
            for (var i = 0; i < eErrors.Length; i++)
            {
              var eVoltages = eErrors[i].Split(new char[] { '!' });
              if (eVoltages.Length >= 2 && eVoltages[0].Length > 0)
              {
                eError.AppendFormat(
                  "Board:{0} Voltage:{1}\r\n",
                  eVoltages[0],
                  eVoltages[1]);
              }

              eError.Append("\r\n");
            }

            return eError.ToString();

          case "S":
            var sdError = new System.Text.StringBuilder();
            if (m_additionalContextData.Contains("OK"))
            {
              return "No slave communications problems.\r\n\r\n";
            }
            else
            {
              var sdErrors =
                m_additionalContextData.Split(new char[] { ';' });
              for (var i = 0; i < sdErrors.Length; i++)
              {
                // TrimStart with an empty array strips leading whitespace, so the segment " 2 9"
                // after "; " becomes "2 9". Segments with fewer than two tokens add only a blank
                // line.
                var sdInfo = sdErrors[i].TrimStart(Array.Empty<char>()).Split(new char[] { ' ' });
                if (sdInfo.Length >= 2)
                {
                  sdError.AppendFormat(
                    "Slave Device:{0}  Hardware ID:{1}\r\n",
                    sdInfo[0],
                    sdInfo[1]);
                }

                sdError.Append("\r\n");
              }

              return sdError.ToString();
            }

          case "R":
            var zError = new System.Text.StringBuilder();
            if (m_additionalContextData.Contains("OK"))
            {
              return "No cell zero reference problems.\r\n\r\n";
            }
            else
            {
              var zErrors =
                m_additionalContextData.Split(new char[] { ';' });
              for (var i = 0; i < zErrors.Length; i++)
              {
                // Each segment holds a scale, a range, then cell:value tokens. Example: "1 50 2:10
                // 3:12" prints Scale:1 Range:50, a dashed rule, then Cell:2 Approximate Weight:10
                // and Cell:3 Approximate Weight:12.
                var zData = zErrors[i].TrimStart(Array.Empty<char>()).Split(new char[] { ' ' });
                if (zData.Length >= 3)
                {
                  zError.AppendFormat(
                    "Scale:{0} Range:{1}\r\n",
                    zData[0],
                    zData[1]);
                  zError.Append(
                    "----------------------------\r\n");
                  for (var j = 2; j < zData.Length; j++)
                  {
                    // Every cell token must contain ':'. A token without one makes the [1] index
                    // throw IndexOutOfRangeException from this getter.
                    var cellNumberAndErrorValue = zData[j].Split(new char[] { ':' });
                    zError.AppendFormat(
                      "Cell:{0} Approximate Weight:{1}\r\n",
                      cellNumberAndErrorValue[0],
                      cellNumberAndErrorValue[1]);
                  }
                }

                zError.Append("\r\n");
              }

              return zError.ToString();
            }

          case "V":
            var ocError = new System.Text.StringBuilder();
            if (m_additionalContextData.Contains("OK"))
            {
              return "No overloaded cell problems.\r\n\r\n";
            }
            else
            {
              var ocErrors = m_additionalContextData.Split(new char[] { ';' });
              for (var i = 0; i < ocErrors.Length; i++)
              {
                var ocData = ocErrors[i].TrimStart(Array.Empty<char>()).Split(new char[] { ' ' });
                if (ocData.Length >= 3)
                {
                  ocError.AppendFormat(
                    "Scale:{0} Threshold:{1}\r\n",
                    ocData[0],
                    ocData[1]);
                  ocError.Append(
                    "----------------------------\r\n");
                  // The loop steps by two, so only the tokens at positions 2, 4, 6 and so on are
                  // printed. Example: "1 5 2:6.1 x 3:7.2" prints cells 2 and 3 and skips x.
                  for (var j = 2; j < ocData.Length; j += 2)
                  {
                    var cellNumberAndErrorValue =
                      ocData[j].Split(new char[] { ':' });
                    ocError.AppendFormat(
                      "Cell:{0} mV:{1}\r\n",
                      cellNumberAndErrorValue[0],
                      cellNumberAndErrorValue[1]);
                  }

                  // A scale with cell data ends with two blank lines: this one and the one
                  // appended after the branch.
                  ocError.Append("\r\n");
                }
                else if (ocData.Length == 2)  // no errors present on this scale
                {
                  // A segment of exactly a scale and a threshold reports that scale as having no
                  // overloaded cells. Shorter segments add only a blank line.
                  ocError.AppendFormat(
                    "Scale:{0} Threshold:{1}\r\n",
                    ocData[0],
                    ocData[1]);
                  ocError.Append(
                    "----------------------------\r\n");
                  ocError.Append("No Overloaded Cells.\r\n");
                }

                ocError.Append("\r\n");
              }

              return ocError.ToString();
            }

          case "D":
            var cdError = new System.Text.StringBuilder();
            if (m_additionalContextData.Contains("OK"))
            {
              return "No cell drift problems.\r\n\r\n";
            }
            else
            {
              var cdErrors = m_additionalContextData.Split(new char[] { ';' });
              for (var i = 0; i < cdErrors.Length; i++)
              {
                var cdData = cdErrors[i].TrimStart(Array.Empty<char>()).Split(new char[] { ' ' });
                if (cdData.Length >= 3)
                {
                  // Same layout as the zero reference case, but the header shows Threshold and
                  // every token from position 2 on is printed as a uV value.
                  cdError.AppendFormat(
                    "Scale:{0} Threshold:{1}\r\n",
                    cdData[0],
                    cdData[1]);
                  cdError.Append(
                    "----------------------------\r\n");
                  for (var j = 2; j < cdData.Length; j++)
                  {
                    var cellNumberAndErrorValue =
                      cdData[j].Split(new char[] { ':' });
                    cdError.AppendFormat(
                      "Cell:{0} uV:{1}\r\n",
                      cellNumberAndErrorValue[0],
                      cellNumberAndErrorValue[1]);
                  }
                }

                cdError.Append("\r\n");
              }

              return cdError.ToString();
            }

          case "U":
            var ucError = new System.Text.StringBuilder();
            if (m_additionalContextData.Contains("OK"))
            {
              return "No underloaded cell problems.\r\n\r\n";
            }
            else
            {
              var ucErrors =
                m_additionalContextData.Split(new char[] { ';' });
              for (var i = 0; i < ucErrors.Length; i++)
              {
                var ucData = ucErrors[i].TrimStart(Array.Empty<char>()).Split(new char[] { ' ' });
                if (ucData.Length >= 3)
                {
                  ucError.AppendFormat(
                    "Scale:{0} Threshold:{1}\r\n",
                    ucData[0],
                    ucData[1]);
                  ucError.Append(
                    "----------------------------\r\n");
                  // The loop steps by two as in the overloaded case, printing only tokens 2, 4, 6
                  // and so on. Here each scale is followed by a single blank line.
                  for (var j = 2; j < ucData.Length; j += 2)
                  {
                    var cellNumberAndErrorValue =
                      ucData[j].Split(new char[] { ':' });
                    ucError.AppendFormat(
                      "Cell:{0} mV:{1}\r\n",
                      cellNumberAndErrorValue[0],
                      cellNumberAndErrorValue[1]);
                  }
                }
                else if (ucData.Length == 2)  // no errors present on this scale
                {
                  ucError.AppendFormat(
                    "Scale:{0} Threshold:{1}\r\n",
                    ucData[0],
                    ucData[1]);
                  ucError.Append(
                    "----------------------------\r\n");
                  ucError.Append("No Underloaded Cells.\r\n");
                }

                ucError.Append("\r\n");
              }

              return ucError.ToString();
            }

          case "N":
            var cnError = new System.Text.StringBuilder();
            if (m_additionalContextData.Contains("OK"))
            {
              return "No cell noise problems.\r\n\r\n";
            }
            else
            {
              var cnErrors =
                m_additionalContextData.Split(new char[] { ';' });
              for (var i = 0; i < cnErrors.Length; i++)
              {
                // Same layout as the drift case. Unlike the other codes, no blank line goes
                // between scales: one blank line is added only after all segments.
                var ucData = cnErrors[i].TrimStart(Array.Empty<char>()).Split(new char[] { ' ' });
                if (ucData.Length >= 3)
                {
                  cnError.AppendFormat(
                    "Scale:{0} Threshold:{1}\r\n",
                    ucData[0],
                    ucData[1]);
                  cnError.Append(
                    "----------------------------\r\n");
                  for (var j = 2; j < ucData.Length; j++)
                  {
                    var cellNumberAndErrorValue = ucData[j].Split(new char[] { ':' });
                    cnError.AppendFormat(
                      "Cell:{0} uV:{1}\r\n",
                      cellNumberAndErrorValue[0],
                      cellNumberAndErrorValue[1]);
                  }
                }
              }

              cnError.Append("\r\n");

              return cnError.ToString();
            }

          case "L":
            var lError = new System.Text.StringBuilder();
            if (m_additionalContextData.Contains("OK"))
            {
              return "No unbalanced cell problems.\r\n\r\n";
            }
            else
            {
              var lErrors =
                m_additionalContextData.Split(new char[] { ';' });
              for (var i = 0; i < lErrors.Length; i++)
              {
                var lData = lErrors[i].TrimStart(Array.Empty<char>()).Split(new char[] { ' ' });
                if (lData.Length >= 3)
                {
                  // Same layout and output as the zero reference case: a scale and range header,
                  // then cell:value tokens printed as approximate weights.
                  lError.AppendFormat(
                    "Scale:{0} Range:{1}\r\n",
                    lData[0],
                    lData[1]);
                  lError.Append(
                    "----------------------------\r\n");
                  for (var j = 2; j < lData.Length; j++)
                  {
                    var cellNumberAndErrorValue = lData[j].Split(new char[] { ':' });
                    lError.AppendFormat(
                      "Cell:{0} Approximate Weight:{1}\r\n",
                      cellNumberAndErrorValue[0],
                      cellNumberAndErrorValue[1]);
                  }
                }

                lError.Append("\r\n");
              }

              return lError.ToString();
            }

          default:
            break;
        }
        // Unknown codes fall through to an empty string, and so do null and the single-space
        // no-error code.
        return retval;
      }
    }
#pragma warning restore SA1500 // Braces for multi-line statements should not share line
#pragma warning restore SA1513 // Closing brace should be followed by blank line

    /// <summary>Returns Cell Values formatted for display.</summary>
    public string FormattedCellValues
    {
      get
      {
        // Uses N6 in the current culture: six decimals with group separators. For example, 1234.5
        // prints as 1,234.500000 under an en-US culture. Lines follow the dictionary's enumeration
        // order.
        var sb = new System.Text.StringBuilder();
        foreach (var nextKey in m_cellValues.Keys)
        {
          sb.AppendFormat(
            "Cell:{0} Raw mV:{1}\r\n",
            nextKey,
            m_cellValues[nextKey].ToString("N6", System.Globalization.CultureInfo.CurrentCulture));
        }

        return sb.ToString();
      }
    }

    /// <summary>Gets New diagnostic state.</summary>
    public string NewDiagnosticState
    {
      get
      {
        return m_newDiagnosticState;
      }
    }

    /// <summary>Gets Readable version of New Diagnostic state.</summary>
    public string NewDiagnosticStateReadable
    {
      get
      {
        // Uses the same code table as the previous state, so an unknown code reads as an empty
        // string.
        return GetHumanReadableDiagnosticState(m_newDiagnosticState);
      }
    }

    /// <summary>Gets computer parsable version of cell values.</summary>
#pragma warning disable SA1500 // Braces for multi-line statements should not share line
    public string ParsableCellValues
    {
      get
      {
        // Writes each cell as number!value? using the invariant culture. Example: {1: 2.5, 2:
        // -0.25} gives "1!2.5?2!-0.25?". These are the same '!' and '?' separators the power
        // supply data uses.
        var sb = new System.Text.StringBuilder();
        foreach (var nextKey in m_cellValues.Keys)
        {
          sb.Append(
            String.Format(
              "{0}!{1}?",
              nextKey,
              m_cellValues[nextKey].ToString(
                System.Globalization.CultureInfo.InvariantCulture)));
        }

        return sb.ToString();
      }
    }
#pragma warning restore SA1500 // Braces for multi-line statements should not share line

    /// <summary>Gets Previous diagnostic state.</summary>
    public string PreviousDiagnosticState
    {
      get
      {
        return m_previousDiagnosticState;
      }
    }

    /// <summary>Gets readable version of Previous Diagnostic State.</summary>
    public string PreviousDiagnosticStateReadable
    {
      get
      {
        // Maps through the same table as the new state.
        return GetHumanReadableDiagnosticState(m_previousDiagnosticState);
      }
    }

    /// <summary>Gets Scale number this event is associated with.</summary>
    public int ScaleNumber
    {
      get
      {
        return m_scaleNumber;
      }
    }
  }

  /// <summary>Event args for when excitation voltage is received.</summary>
  public class ExcitationVoltageReceivedEventArgs : EventArgs
  {
    private readonly int m_boardNumber;
    private readonly double m_voltage;

    /// <summary>
    /// Holds one board number and voltage pair as given, with no validation.
    /// </summary>
    public ExcitationVoltageReceivedEventArgs(int boardNumber, double voltage)
    {
      m_boardNumber = boardNumber;
      m_voltage = voltage;
    }

    public int BoardNumber
    {
      get
      {
        return m_boardNumber;
      }
    }

    public double Voltage
    {
      get
      {
        return m_voltage;
      }
    }
  }

  /// <summary>Event args for load cell value events.</summary>
  public class LoadCellValueReceivedEventArgs : EventArgs
  {
    private readonly int m_cellNumber;

    private readonly double m_cellVoltage;

    /// <summary>
    /// CellMonitor reads CellVoltage as the value of raw mV, corrected mV, weight and count replies
    /// alike. It treats NaN as a reading to ignore.
    /// </summary>
    public LoadCellValueReceivedEventArgs(int cellNumber, double cellVoltage)
    {
      m_cellNumber = cellNumber;
      m_cellVoltage = cellVoltage;
    }

    public int CellNumber
    {
      get
      {
        return m_cellNumber;
      }
    }

    public double CellVoltage
    {
      get
      {
        return m_cellVoltage;
      }
    }
  }

  public class PowerSupplyVoltageReceivedEventArgs : EventArgs
  {
    private readonly int m_boardNumber;
    private readonly double m_voltage;

    /// <summary>
    /// Holds one board number and voltage pair as given, with no validation.
    /// </summary>
    public PowerSupplyVoltageReceivedEventArgs(int boardNumber, double voltage)
    {
      m_boardNumber = boardNumber;
      m_voltage = voltage;
    }

    public int BoardNumber
    {
      get
      {
        return m_boardNumber;
      }
    }

    public double Voltage
    {
      get
      {
        return m_voltage;
      }
    }
  }

  public class QueryResult
  {
    public QueryResult(double? value1, double? value2, QueryType queryType)
    {
      Value1 = value1;
      Value2 = value2;
      QueryType = queryType;
    }

    /// <summary>
    /// Both values start null, which is how GetCellValues leaves a measurement that never arrived.
    /// QueryType defaults to RAW_CORRECTED_MV, and GetCellValues sets it explicitly anyway.
    /// </summary>
    public QueryResult()
    {
      Value1 = null;
      Value2 = null;
      QueryType = QueryType.RAW_CORRECTED_MV;
    }

    /// <summary>Gets or sets the kind of values held in Value1 and Value2.</summary>
    public QueryType QueryType { get; set; }

    /// <summary>Gets or sets if set to RAW_CORRECTED_MV then value is raw mV.
    /// if set to WEIGHT_ATOD_COUNTS then value is weight.</summary>
    public double? Value1 { get; set; }

    /// <summary>Gets or sets if set to RAW_CORRECTED_MV then value is corrected mV.
    /// if set to WEIGHT_ATOD_COUNTS then value is A/D counts.</summary>
    public double? Value2 { get; set; }
  }

  /// <summary>Event args for weight available events.</summary>
  public class WeightAvailableEventArgs : EventArgs
  {
    private readonly WeightSnapshot m_weight;

    /// <summary>
    /// Keeps the snapshot reference exactly as given.
    /// </summary>
    public WeightAvailableEventArgs(WeightSnapshot weight)
    {
      m_weight = weight;
    }

    public WeightSnapshot Weight
    {
      get
      {
        return m_weight;
      }
    }
  }

  /// <summary>Event Args for stream frame events.</summary>
  public class WeightReceivedEventArgs : EventArgs
  {
    private readonly string m_streamFrame;

    /// <summary>
    /// Keeps the frame text as received. Any parsing of it happens elsewhere.
    /// </summary>
    public WeightReceivedEventArgs(string streamFrame)
    {
      m_streamFrame = streamFrame;
    }

    public string StreamFrame
    {
      get
      {
        return m_streamFrame;
      }
    }
  }
}
