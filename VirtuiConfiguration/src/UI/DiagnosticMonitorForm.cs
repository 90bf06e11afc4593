/*
 * Shows a diagnostic dialog that sends one diagnostic query at a time to an indicator through
 * IIndicatorCommunications and appends the formatted reply, under a timestamped separator, to a
 * multiline text box. The constructor builds a map from display names to single-letter codes and
 * fills the list box from its keys. QueryCellStatus looks up the selected name and dispatches to
 * one query method per code. Queries run on demand from the Refresh button, or repeatedly from a
 * lazily created Windows Forms timer whose interval follows the track bar. The Refresh button's
 * Enabled state acts as a busy flag shared by the click handler and the timer tick, and the timer
 * is stopped and disposed when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EVTADOR.Windows.Forms;
using EVTADOR.VIRTUi.Communications;

namespace EVTADOR.VIRTUi.UI
{
    public partial class DiagnosticMonitorForm : Form
    {
        /// <summary>
        /// Channel used by every query method to build a command and read its reply; it is set once
        /// in the constructor and never replaced.
        /// </summary>
        private readonly IIndicatorCommunications m_communications = null;
        /// <summary>
        /// Maps each display name shown in the list box to the single-letter code that
        /// QueryCellStatus switches on and that each query method passes to
        /// DiagnosticStateChangedEventArgs.
        /// </summary>
        private Dictionary<string, string> m_diagnosticTypes = null;
        /// <summary>
        /// Created the first time Auto Refresh is checked, only stopped (not released) when it is
        /// unchecked, and disposed and reset to null in FormClosed. It is not added to components,
        /// so the designer's Dispose does not release it.
        /// </summary>
        private Timer m_refreshTimer = null;
        /// <summary>
        /// Static, so it is shared by all instances and replaced with a fresh one-item list each
        /// time a form is constructed.
        /// </summary>
        private static List<string> m_terminators = null;
        /// <summary>
        /// One logger for the class, named after the declaring type; each method checks
        /// IsInfoEnabled before writing its entry and exit lines.
        /// </summary>
        private static readonly log4net.ILog m_logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public DiagnosticMonitorForm(IIndicatorCommunications communications)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering DiagnosticMonitorForm"); }
            try
            {
                // Controls must exist before LoadDiagnosticList adds items to diagnosticQueryList
                // further down.
                InitializeComponent();
                FormPosManager.GetInstance().RegisterForm(this);

                m_communications = communications;
                // The handler stops and disposes the refresh timer, so no tick runs a query
                // against a closed form.
                FormClosed += new FormClosedEventHandler(DiagnosticMonitorForm_FormClosed);

                m_terminators = new List<string>();
                // The list holds a single carriage return character.
                m_terminators.Add("\x000d");

                // Add throws on a duplicate key, so each display name here must be unique.
                m_diagnosticTypes = new Dictionary<string, string>();
                m_diagnosticTypes.Add("Power Supply", "P");
                m_diagnosticTypes.Add("Slave Communications", "S");
                m_diagnosticTypes.Add("Excitation", "E");
                m_diagnosticTypes.Add("Cell Connection", "C");
                m_diagnosticTypes.Add("Zero Reference", "R");
                m_diagnosticTypes.Add("Overloaded Cell", "V");
                m_diagnosticTypes.Add("Cell Drift", "D");
                m_diagnosticTypes.Add("Underloaded Cell", "U");
                m_diagnosticTypes.Add("Cell Noise", "N");
                m_diagnosticTypes.Add("Unbalanced Load", "L");

                // Must run after the dictionary is filled, because the list box shows exactly its
                // keys.
                LoadDiagnosticList();
            }
            finally{ if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting DiagnosticMonitorForm"); } }
            
        }

        #region Events

        private void autoRefresh_CheckedChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering autoRefresh_CheckedChanged"); }
            try
            {
                if (autoRefresh.Checked)
                {
                    if (m_refreshTimer == null)
                    {
                        // The timer is created only once, so the Tick handler is attached only
                        // once; checking the box again restarts the same timer instead of adding a
                        // second handler.
                        m_refreshTimer = new Timer();
                        m_refreshTimer.Tick += new EventHandler(m_refreshTimer_Tick);
                    }

                    // Interval is refreshRate.Value times 100 ms. The track bar runs from 1 to 5,
                    // so the interval ranges from 100 to 500 ms; for example, a value of 3 gives
                    // 300 ms. The low end sits next to the "fast" label.
                    m_refreshTimer.Interval = (refreshRate.Value * 100);
                    m_refreshTimer.Start();
                }
                else
                {
                    // Unchecking before any timer exists does nothing; otherwise the timer is
                    // stopped but kept for reuse.
                    if (m_refreshTimer != null)
                    {
                        m_refreshTimer.Stop();
                    }
                }
            }
            finally{ if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting autoRefresh_CheckedChanged"); } }
            
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering closeButton_Click"); }
            try
            {
                Close();
            }
            finally{ if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting closeButton_Click"); } }
            
        }

        private void m_refreshTimer_Tick(object sender, EventArgs e)
        {
            // A disabled Refresh button means a refresh is already running or refreshing has been
            // switched off through SetRefreshState, so this tick is skipped rather than queued.
            if (refreshButton.Enabled){
                refreshButton.Enabled = false;
                try
                {
                    QueryCellStatus();
                }
                finally
                {
                    // Re-enabling in finally keeps a failing query from leaving the button, and
                    // with it every later tick, disabled for good.
                    refreshButton.Enabled = true;
                }
            }
        }

        private void DiagnosticMonitorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_refreshTimer != null)
            {
                // The timer is stopped before it is disposed. The field is then set to null so
                // that a later CheckedChanged would build a new timer rather than use a disposed
                // one.
                m_refreshTimer.Stop();
                m_refreshTimer.Dispose();
                m_refreshTimer = null;
            }
        }

        private void refreshButton_Click(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering refreshButton_Click"); }
            try
            {
                // Disabling the button makes m_refreshTimer_Tick skip while this query runs, so
                // the timer cannot start a second query at the same time.
                refreshButton.Enabled = false;
                try
                {
                    QueryCellStatus();
                }
                finally
                {
                    refreshButton.Enabled = true;
                }
            }
            finally{ if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting refreshButton_Click"); } }
            
        }

        private void refreshRate_Scroll(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering refreshRate_Scroll"); }
            try
            {
                // Only an existing timer is updated. If Auto Refresh has never been checked,
                // CheckedChanged reads the track bar when it creates the timer. A stopped timer
                // also gets the new value, and CheckedChanged sets the interval again on restart.
                if (m_refreshTimer != null)
                {
                    m_refreshTimer.Interval = (refreshRate.Value * 100);
                }
            }
            finally{ if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting refreshRate_Scroll"); } }
            
        }

        #endregion
        #region Methods

        private void LoadDiagnosticList()
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering LoadDiagnosticList"); }
            try
            {
                // BeginUpdate suppresses repainting while the items are added. EndUpdate sits in
                // finally so the list is not left frozen if Add throws.
                diagnosticQueryList.BeginUpdate();
                try
                {
                    foreach (string type in m_diagnosticTypes.Keys)
                    {
                        diagnosticQueryList.Items.Add(type);
                    }
                }
                finally
                {
                    diagnosticQueryList.EndUpdate();
                }
            }
            finally{ if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting LoadDiagnosticList"); } }
            
        }

        private void QueryCellDriftValues()
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering QueryCellDriftValues"); }
            try
            {
                // PrepareOutgoingCommand wraps the DIA.DRIFT request, and GetTerminatedData
                // returns the reply text that is parsed below.
                string queryResponse = m_communications.GetTerminatedData(m_communications.PrepareOutgoingCommand("DIA.DRIFT"));

                string parsedResponse = "";
                // A reply containing "??" is treated as rejected and leaves parsedResponse empty.
                // Otherwise carriage returns are removed and the text between the first and any
                // second '=' is kept. For example, "X=12\r" becomes "12", and "X=a=b" gives "a". A
                // reply with no '=' also leaves parsedResponse empty.
                if (!queryResponse.Contains("??"))
                {
                    queryResponse = queryResponse.Replace("\r", "");
                    string[] responseParts = queryResponse.Split('=');
                    if (responseParts.Length >= 2)
                    {
                        parsedResponse = responseParts[1];
                    }
                }

                // Code "D" matches the dictionary entry for Cell Drift. The args object does the
                // formatting, and its FormattedAdditionalContextData is what the user sees, even
                // when parsedResponse is empty.
                EVTADOR.VIRTUi.Scale.DiagnosticStateChangedEventArgs args = new EVTADOR.VIRTUi.Scale.DiagnosticStateChangedEventArgs(1, "D", "", null, parsedResponse);
                // Each result is preceded by a dashed line, the local short date and a 12-hour
                // time such as 02:05:09 PM. Text is appended, so output builds up until Clear Text
                // is pressed.
                outputTextbox.AppendText(String.Format("-----------------------------------\r\n{0} {1}\r\n", DateTime.Now.ToShortDateString(), DateTime.Now.ToString("hh:mm:ss tt")));
                outputTextbox.AppendText(args.FormattedAdditionalContextData);
            }
            finally{ if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting QueryCellDriftValues"); } }
            
        }

        private void QueryCellNoiseValues()
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering QueryCellNoiseValues"); }
            try
            {
                // Same request, "??" check and '=' split as QueryCellDriftValues, here with
                // DIA.NOISE and code "N".
                string queryResponse = m_communications.GetTerminatedData(m_communications.PrepareOutgoingCommand("DIA.NOISE"));

                string parsedResponse = "";
                if (!queryResponse.Contains("??"))
                {
                    queryResponse = queryResponse.Replace("\r", "");
                    string[] responseParts = queryResponse.Split('=');
                    if (responseParts.Length >= 2)
                    {
                        parsedResponse = responseParts[1];
                    }
                }

                EVTADOR.VIRTUi.Scale.DiagnosticStateChangedEventArgs args = new EVTADOR.VIRTUi.Scale.DiagnosticStateChangedEventArgs(1, "N", "", null, parsedResponse);
                outputTextbox.AppendText(String.Format("-----------------------------------\r\n{0} {1}\r\n", DateTime.Now.ToShortDateString(), DateTime.Now.ToString("hh:mm:ss tt")));
                outputTextbox.AppendText(args.FormattedAdditionalContextData);
            }
            finally{ if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting QueryCellNoiseValues"); } }
            
        }

        private void QueryCellConnectionValues()
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering QueryCellConnectionValues"); }
            try
            {
                // Same pattern as QueryCellDriftValues, with DIA.CELLCONNECT and code "C".
                string queryResponse = m_communications.GetTerminatedData(m_communications.PrepareOutgoingCommand("DIA.CELLCONNECT"));

                string parsedResponse = "";
                if (!queryResponse.Contains("??"))
                {
                    queryResponse = queryResponse.Replace("\r", "");
                    string[] responseParts = queryResponse.Split('=');
                    if (responseParts.Length >= 2)
                    {
                        parsedResponse = responseParts[1];
                    }
                }

                EVTADOR.VIRTUi.Scale.DiagnosticStateChangedEventArgs args = new EVTADOR.VIRTUi.Scale.DiagnosticStateChangedEventArgs(1, "C", "", null, parsedResponse);
                outputTextbox.AppendText(String.Format("-----------------------------------\r\n{0} {1}\r\n", DateTime.Now.ToShortDateString(), DateTime.Now.ToString("hh:mm:ss tt")));
                outputTextbox.AppendText(args.FormattedAdditionalContextData);
            }
            finally{ if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting QueryCellConnectionValues"); } }
            
        }

        private void QueryCellStatus()
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering QueryCellStatus"); }
            try
            {
                // diagnosticQueryList.Text is the selected item's text. With nothing selected it
                // matches no key, so no query is sent and Refresh or a timer tick does nothing.
                if (m_diagnosticTypes.ContainsKey(diagnosticQueryList.Text))
                {
                    string key = m_diagnosticTypes[diagnosticQueryList.Text];
                    // Each code calls exactly one query method. A code added to the dictionary
                    // without a matching case would be silently ignored.
                    switch (key)
                    {
                        case "P":
                            QueryPowerSupplyValues();
                            break;
                        case "S":
                            QuerySlaveCommunications();
                            break;
                        case "E":
                            QueryExcitationValues();
                            break;
                        case "C":
                            QueryCellConnectionValues();
                            break;
                        case "R":
                            QueryZeroReferenceValues();
                            break;
                        case "V":
                            QueryOverloadedCellValues();
                            break;
                        case "D":
                            QueryCellDriftValues();
                            break;
                        case "U":
                            QueryUnderloadedCellValues();
                            break;
                        case "N":
                            QueryCellNoiseValues();
                            break;
                        case "L":
                            QueryUnbalancedLoadValues();
                            break;
                    }
                }
            }
            finally{ if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting QueryCellStatus"); } }
            
        }

        private void QueryExcitationValues()
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering QueryExcitationValues"); }
            try
            {
                string parsedResponse = "";
                // Queries the four cells in turn with the commands SY1.VOLTSEXC to SY4.VOLTSEXC,
                // one round trip per cell.
                for (int cell = 0; cell < 4; cell++)
                {
                    string queryResponse = m_communications.GetTerminatedData(m_communications.PrepareOutgoingCommand(String.Format("SY{0}.VOLTSEXC", cell + 1)));
                    if (!queryResponse.Contains("??"))
                    {
                        queryResponse = queryResponse.Replace("\r", "");
                        string[] responseParts = queryResponse.Split('=');
                        if (responseParts.Length >= 2)
                        {
                            // Each accepted reply adds "cell!value?". Replies from cells 1 and 3
                            // alone give "1!a?3!b?". Cells whose reply holds "??" or lacks '=' are
                            // left out, and if all four fail the string stays empty.
                            parsedResponse += String.Format("{0}!{1}?", cell + 1, responseParts[1]);
                        }
                    }
                }
                // Built once after all four replies, so a single output block covers every cell.
                EVTADOR.VIRTUi.Scale.DiagnosticStateChangedEventArgs args = new EVTADOR.VIRTUi.Scale.DiagnosticStateChangedEventArgs(1, "E", "", null, parsedResponse);
                outputTextbox.AppendText(String.Format("-----------------------------------\r\n{0} {1}\r\n", DateTime.Now.ToShortDateString(), DateTime.Now.ToString("hh:mm:ss tt")));
                outputTextbox.AppendText(args.FormattedAdditionalContextData);
            }
            finally{ if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting QueryExcitationValues"); } }
            
        }

        private void QueryOverloadedCellValues()
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering QueryOverloadedCellValues"); }
            try
            {
                // Same pattern as QueryCellDriftValues, with DIA.OVERLOAD and code "V".
                string queryResponse = m_communications.GetTerminatedData(m_communications.PrepareOutgoingCommand("DIA.OVERLOAD"));

                string parsedResponse = "";
                if (!queryResponse.Contains("??"))
                {
                    queryResponse = queryResponse.Replace("\r", "");
                    string[] responseParts = queryResponse.Split('=');
                    if (responseParts.Length >= 2)
                    {
                        parsedResponse = responseParts[1];
                    }
                }

                EVTADOR.VIRTUi.Scale.DiagnosticStateChangedEventArgs args = new EVTADOR.VIRTUi.Scale.DiagnosticStateChangedEventArgs(1, "V", "", null, parsedResponse);
                outputTextbox.AppendText(String.Format("-----------------------------------\r\n{0} {1}\r\n", DateTime.Now.ToShortDateString(), DateTime.Now.ToString("hh:mm:ss tt")));
                outputTextbox.AppendText(args.FormattedAdditionalContextData);
            }
            finally{ if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting QueryOverloadedCellValues"); } }
            
        }

        private void QueryPowerSupplyValues()
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering QueryPowerSupplyValues"); }
            try
            {
                string parsedResponse = "";
                for (int cell = 0; cell < 4; cell++)
                {
                    // Same per-cell loop and "cell!value?" encoding as QueryExcitationValues,
                    // using SY1.VOLTSPS to SY4.VOLTSPS and code "P".
                    string queryResponse = m_communications.GetTerminatedData(m_communications.PrepareOutgoingCommand(String.Format("SY{0}.VOLTSPS", cell + 1)));
                    if (!queryResponse.Contains("??"))
                    {
                        queryResponse = queryResponse.Replace("\r", "");
                        string[] responseParts = queryResponse.Split('=');
                        if (responseParts.Length >= 2)
                        {
                            parsedResponse += String.Format("{0}!{1}?", cell + 1, responseParts[1]);
                        }
                    }
                }
                EVTADOR.VIRTUi.Scale.DiagnosticStateChangedEventArgs args = new EVTADOR.VIRTUi.Scale.DiagnosticStateChangedEventArgs(1, "P", "", null, parsedResponse);
                outputTextbox.AppendText(String.Format("-----------------------------------\r\n{0} {1}\r\n", DateTime.Now.ToShortDateString(), DateTime.Now.ToString("hh:mm:ss tt")));
                outputTextbox.AppendText(args.FormattedAdditionalContextData);
            }
            finally{ if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting QueryPowerSupplyValues"); } }
            
        }

        private void QuerySlaveCommunications()
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering QuerySlaveCommunications"); }
            try
            {
                // Same pattern as QueryCellDriftValues, with DIA.MSCONNECT and code "S".
                string queryResponse = m_communications.GetTerminatedData(m_communications.PrepareOutgoingCommand("DIA.MSCONNECT"));

                string parsedResponse = "";
                if (!queryResponse.Contains("??"))
                {
                    queryResponse = queryResponse.Replace("\r", "");
                    string[] responseParts = queryResponse.Split('=');
                    if (responseParts.Length >= 2)
                    {
                        parsedResponse = responseParts[1];
                    }
                }


                EVTADOR.VIRTUi.Scale.DiagnosticStateChangedEventArgs args = new EVTADOR.VIRTUi.Scale.DiagnosticStateChangedEventArgs(1, "S", "", null, parsedResponse);
                outputTextbox.AppendText(String.Format("-----------------------------------\r\n{0} {1}\r\n", DateTime.Now.ToShortDateString(), DateTime.Now.ToString("hh:mm:ss tt")));
                outputTextbox.AppendText(args.FormattedAdditionalContextData);
            }
            finally{ if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting QuerySlaveCommunications"); } }
            
        }

        private void QueryUnbalancedLoadValues()
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering QueryUnbalancedLoadValues"); }
            try
            {
                // Same pattern as QueryCellDriftValues, with DIA.UNBAL and code "L".
                string queryResponse = m_communications.GetTerminatedData(m_communications.PrepareOutgoingCommand("DIA.UNBAL"));

                string parsedResponse = "";
                if (!queryResponse.Contains("??"))
                {
                    queryResponse = queryResponse.Replace("\r", "");
                    string[] responseParts = queryResponse.Split('=');
                    if (responseParts.Length >= 2)
                    {
                        parsedResponse = responseParts[1];
                    }
                }

                EVTADOR.VIRTUi.Scale.DiagnosticStateChangedEventArgs args = new EVTADOR.VIRTUi.Scale.DiagnosticStateChangedEventArgs(1, "L", "", null, parsedResponse);
                outputTextbox.AppendText(String.Format("-----------------------------------\r\n{0} {1}\r\n", DateTime.Now.ToShortDateString(), DateTime.Now.ToString("hh:mm:ss tt")));
                outputTextbox.AppendText(args.FormattedAdditionalContextData);
            }
            finally{ if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting QueryUnbalancedLoadValues"); } }
            
        }

        private void QueryUnderloadedCellValues()
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering QueryUnderloadedCellValues"); }
            try
            {
                // Same pattern as QueryCellDriftValues, with DIA.UNDERLOAD and code "U".
                string queryResponse = m_communications.GetTerminatedData(m_communications.PrepareOutgoingCommand("DIA.UNDERLOAD"));

                string parsedResponse = "";
                if (!queryResponse.Contains("??"))
                {
                    queryResponse = queryResponse.Replace("\r", "");
                    string[] responseParts = queryResponse.Split('=');
                    if (responseParts.Length >= 2)
                    {
                        parsedResponse = responseParts[1];
                    }
                }

                EVTADOR.VIRTUi.Scale.DiagnosticStateChangedEventArgs args = new EVTADOR.VIRTUi.Scale.DiagnosticStateChangedEventArgs(1, "U", "", null, parsedResponse);
                outputTextbox.AppendText(String.Format("-----------------------------------\r\n{0} {1}\r\n", DateTime.Now.ToShortDateString(), DateTime.Now.ToString("hh:mm:ss tt")));
                outputTextbox.AppendText(args.FormattedAdditionalContextData);
            }
            finally{ if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting QueryUnderloadedCellValues"); } }
            
        }

        private void QueryZeroReferenceValues()
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering QueryZeroReferenceValues"); }
            try
            {

                // Same pattern as QueryCellDriftValues, with DIA.ZREF and code "R".
                string queryResponse = m_communications.GetTerminatedData(m_communications.PrepareOutgoingCommand("DIA.ZREF"));

                string parsedResponse = "";
                if (!queryResponse.Contains("??"))
                {
                    queryResponse = queryResponse.Replace("\r", "");
                    string[] responseParts = queryResponse.Split('=');
                    if (responseParts.Length >= 2)
                    {
                        parsedResponse = responseParts[1];
                    }
                }

                EVTADOR.VIRTUi.Scale.DiagnosticStateChangedEventArgs args = new EVTADOR.VIRTUi.Scale.DiagnosticStateChangedEventArgs(1, "R", "", null, parsedResponse);
                outputTextbox.AppendText(String.Format("-----------------------------------\r\n{0} {1}\r\n", DateTime.Now.ToShortDateString(), DateTime.Now.ToString("hh:mm:ss tt")));
                outputTextbox.AppendText(args.FormattedAdditionalContextData);
            }
            finally{ if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting QueryZeroReferenceValues"); } }
            
        }

        private void SetRefreshState(bool enabled)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering SetRefreshState"); }
            try
            {
                // Disabling the Refresh button also makes every timer tick skip, because
                // m_refreshTimer_Tick checks refreshButton.Enabled; a running timer keeps firing
                // but sends nothing until this is called with true.
                refreshButton.Enabled = enabled;
                autoRefresh.Enabled = enabled;
            }
            finally{ if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting SetRefreshState"); } }
            
        }

        #endregion
        #region GUI Events

        private void clearTextButton_Click(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering clearTextButton_Click"); }
            try
            {
                // Only the output text is cleared; the list selection, the track bar and the timer
                // state are left as they were.
                outputTextbox.Text = "";
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting clearTextButton_Click"); }
            }
        }

        #endregion

    }
}
