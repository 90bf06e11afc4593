/*
 * Renders an HTML template for one HTTP request by replacing three case-insensitive placeholders
 * with generated markup. Process calls Render, which fills in a load-cell table, a matching set of
 * select options and a diagnostic summary, in that order, each shaped by the request's query
 * string. The table reads the cell monitor of the indicator resolved at construction. The
 * diagnostic section resolves a diagnostics monitor from the kernel on each call and reads its
 * cached event for the scale named in the query. Render writes its result back into
 * m_fileContents, so afterwards the instance holds the rendered page.
 */
using log4net;
using EVTADOR.VIRTUi.Scale;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Text;

namespace EVTADOR.VIRTUi.Net.HttpServer
{
    /// <summary>
    /// This class processes the embedded values on a page and returns the rendered page
    /// </summary>
    public class PageGenerator : IPageGenerator
    {
        #region Private Members

        // Get handle to logger context class

        private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        // Pointer to Indicator object
        private readonly IIndicator m_indicator;

        /// <summary>
        /// Supplies the queryType and scaleNumber query values that decide what is rendered.
        /// </summary>
        private readonly HttpListenerRequest m_request;

        /// <summary>
        /// Starts as the unrendered template text; Render overwrites it with the rendered page.
        /// </summary>
        private string m_fileContents;

        // Pointer to Castle Windsor kernel

        private readonly Castle.MicroKernel.IKernel m_kernel;

        #endregion

        #region Public Methods

        /// <summary>
        /// Repository constructor
        /// </summary>
        /// <param name="kernel"></param>
        /// <param name="request"></param>
        /// <param name="fileContents"></param>
        public PageGenerator(Castle.MicroKernel.IKernel kernel, HttpListenerRequest request, string fileContents)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering PageGenerator");
            }

            try
            {
                m_kernel = kernel;

                // The indicator is resolved once here. If resolution throws, the exception leaves
                // the constructor after the finally block has logged the exit.
                m_indicator = m_kernel.Resolve<IIndicator>();

                m_request = request;

                m_fileContents = fileContents;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting PageGenerator");
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// This method builds the HTML options for the cell status query type,
        /// selecting the one that was requested.
        /// </summary>
        private string GetCellStatusOptions()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering GetCellStatusOptions");
            }

            try
            {
                // The match on queryType ignores case. A missing parameter gives null, which never
                // compares equal, so the Raw_Corrected option, listed first and not marked
                // selected, is what the browser shows by default. Example: queryType=weight_counts
                // marks Weight_Counts as selected.
                StringBuilder stringBuilder = new StringBuilder();

                // If user clicked the weight counts radio button
                if (string.Compare(Request.QueryString["queryType"], "Weight_Counts", true) == 0)
                {
                    stringBuilder.Append("<option value='Raw_Corrected'>Raw-Corrected mV</option>");
                    stringBuilder.Append("<option selected value='Weight_Counts'>Weight-Counts</option>");
                }
                else
                {
                    stringBuilder.Append("<option value='Raw_Corrected'>Raw-Corrected mV</option>");
                    stringBuilder.Append("<option value='Weight_Counts'>Weight-Counts</option>");
                }

                return stringBuilder.ToString();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting GetCellStatusOptions");
                }
            }
        }

        /// <summary>
        /// This method places entries into an HTML table with the cell based on the query type.
        /// </summary>
        private string GetCellStatusTable()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering GetCellStatusTable");
            }

            try
            {
                // Both branches build a four-column table with the same Scale and Load Cell
                // headers. queryType, tested the same case-insensitive way as in
                // GetCellStatusOptions, picks which monitor query fills the last two columns and
                // how their numbers are formatted.
                StringBuilder stringBuilder = new StringBuilder();
                
                if (string.Compare(Request.QueryString["queryType"], "Weight_Counts", true) == 0)
                {
                    stringBuilder.Append(
                        "<table border='1' width='100%' cellspacing='0'\r\n"
                        );

                    stringBuilder.Append(
                        "<tr>\r\n"
                        );
                    stringBuilder.Append(
                        "<th width='25%' valign='middle' align='center' bgcolor='#666666'><font color='#FFFFFF'>Scale</font></th>\r\n"
                        );
                    stringBuilder.Append(
                        "<th width='25%' valign='middle' align='center' bgcolor='#666666'><font color='#FFFFFF'>Load Cell</font></th>\r\n"
                        );
                    stringBuilder.Append(
                        "<th width='25%' valign='middle' align='center' bgcolor='#666666'><font color='#FFFFFF'>Weight</font></th>\r\n"
                        );
                    stringBuilder.Append(
                        "<th width='25%' valign='middle' align='center' bgcolor='#666666'><font color='#FFFFFF'>A/D Counts</font></th>\r\n"
                        );
                    stringBuilder.Append(
                        "</tr>\r\n"
                        );

                    // Results are keyed by scale number, then by cell number; rows follow the
                    // dictionaries' enumeration order, one row per cell. Here Value1 fills the
                    // Weight column and Value2 fills the A/D Counts column.
                    Dictionary<int, Dictionary<int, QueryResult>> weightCounts = m_indicator.iQube.GetCellMonitor().GetCellValues(QueryType.WEIGHT_ATOD_COUNTS);
                    foreach (int scaleNumber in weightCounts.Keys)
                    {
                        foreach (int cellNumber in weightCounts[scaleNumber].Keys)
                        {
                            stringBuilder.Append(
                                "<tr>\r\n"
                                );
                            stringBuilder.AppendFormat(
                                "<td width='25%'>Scale #{0}</td>\r\n",
                                scaleNumber
                                );
                            stringBuilder.AppendFormat(
                                "<td width='25%'>Cell #{0}</td>\r\n",
                                cellNumber
                                );
                            
                            // A missing value renders as an empty cell, so every row keeps four
                            // columns.
                            if (!weightCounts[scaleNumber][cellNumber].Value1.HasValue)
                            {
                                stringBuilder.AppendFormat(
                                    "<td width='25%'></td>\r\n"
                                    );
                            }
                            else
                            {
                                // Uses the current culture's default number format, with no fixed
                                // number of decimals.
                                stringBuilder.AppendFormat(
                                    "<td width='25%'>{0}</td>\r\n",
                                    weightCounts[scaleNumber][cellNumber].Value1.Value.ToString(CultureInfo.CurrentCulture)
                                    );
                            }

                            if (!weightCounts[scaleNumber][cellNumber].Value2.HasValue)
                            {
                                stringBuilder.AppendFormat(
                                    "<td width='25%'></td>\r\n"
                                    );
                            }
                            else
                            {
                                stringBuilder.AppendFormat(
                                    "<td width='25%'>{0}</td>\r\n",
                                    weightCounts[scaleNumber][cellNumber].Value2.Value.ToString(CultureInfo.CurrentCulture)
                                    );
                            }

                            stringBuilder.Append(
                            "</tr>\r\n"
                            );
                        }
                    }


                    stringBuilder.Append(
                        "</table>\r\n"
                        );
                }
                else
                {
                    stringBuilder.Append(
                        "<table border='1' width='100%' cellspacing='0'\r\n"
                        );

                    stringBuilder.Append(
                        "<tr>\r\n"
                        );
                    stringBuilder.Append(
                        "<th width='25%' valign='middle' align='center' bgcolor='#666666'><font color='#FFFFFF'>Scale</font></th>\r\n"
                        );
                    stringBuilder.Append(
                        "<th width='25%' valign='middle' align='center' bgcolor='#666666'><font color='#FFFFFF'>Load Cell</font></th>\r\n"
                        );
                    stringBuilder.Append(
                        "<th width='25%' valign='middle' align='center' bgcolor='#666666'><font color='#FFFFFF'>Raw mV</font></th>\r\n"
                        );
                    stringBuilder.Append(
                        "<th width='25%' valign='middle' align='center' bgcolor='#666666'><font color='#FFFFFF'>Corrected mV</font></th>\r\n"
                        );
                    stringBuilder.Append(
                        "</tr>\r\n"
                        );


                    // Same nesting as the weight query; Value1 fills Raw mV and Value2 fills
                    // Corrected mV.
                    Dictionary<int, Dictionary<int, QueryResult>> rawCorrectedMv = m_indicator.iQube.GetCellMonitor().GetCellValues(QueryType.RAW_CORRECTED_MV);
                    foreach (int scaleNumber in rawCorrectedMv.Keys)
                    {
                        foreach (int cellNumber in rawCorrectedMv[scaleNumber].Keys)
                        {
                            stringBuilder.Append(
                                "<tr>\r\n"
                                );
                            stringBuilder.AppendFormat(
                                "<td width='25%'>Scale #{0}</td>\r\n",
                                scaleNumber
                                );
                            stringBuilder.AppendFormat(
                                "<td width='25%'>Cell #{0}</td>\r\n",
                                cellNumber
                                );

                            if (!rawCorrectedMv[scaleNumber][cellNumber].Value1.HasValue)
                            {
                                stringBuilder.AppendFormat(
                                "<td width='25%'></td>\r\n"
                                );
                            }
                            else
                            {
                                // N6 gives six decimals with group separators; for example, 1234.5
                                // becomes 1,234.500000 under an en-US culture.
                                stringBuilder.AppendFormat(
                                    "<td width='25%'>{0}</td>\r\n",
                                    rawCorrectedMv[scaleNumber][cellNumber].Value1.Value.ToString("N6", CultureInfo.CurrentCulture)
                                    );
                            }

                            if (!rawCorrectedMv[scaleNumber][cellNumber].Value2.HasValue)
                            {
                                stringBuilder.AppendFormat(
                                "<td width='25%'></td>\r\n"
                                );
                            }
                            else
                            {
                                stringBuilder.AppendFormat(
                                    "<td width='25%'>{0}</td>\r\n",
                                    rawCorrectedMv[scaleNumber][cellNumber].Value2.Value.ToString("N6", CultureInfo.CurrentCulture)
                                    );
                            }
                            
                            stringBuilder.Append(
                            "</tr>\r\n"
                            );
                        }
                    }


                    stringBuilder.Append(
                        "</table>\r\n"
                        );
                }

                return stringBuilder.ToString();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting GetCellStatusTable");
                }
            }
        }

        /// <summary>
        /// This method renders a page for the specified scale and returns it in HTML format.
        /// </summary>
        private string Render()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering Render");
            }

            try
            {
                // Each helper runs before Replace is called, so its work, including the monitor
                // query, happens even when the template lacks that placeholder. Every occurrence
                // of a placeholder gets the same markup.
                Regex cellStatusTable = new Regex("<%=CELL_STATUS_TABLE%>", RegexOptions.IgnoreCase);
                m_fileContents = cellStatusTable.Replace(m_fileContents, GetCellStatusTable());

                Regex cellStatusOptions = new Regex("<%=CELL_STATUS_OPTIONS%>", RegexOptions.IgnoreCase);
                // The options and the table read the same queryType, so the select shows the mode
                // the table was built for.
                m_fileContents = cellStatusOptions.Replace(m_fileContents, GetCellStatusOptions());

                Regex diagnosticStatus = new Regex("<%=DIAGNOSTIC_STATUS%>", RegexOptions.IgnoreCase);
                m_fileContents = diagnosticStatus.Replace(m_fileContents, GetDiagnosticStatus());

                // A second Render finds no placeholders left, yet still calls all three helpers,
                // and returns the same page.
                return m_fileContents;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting Render");
                }
            }
        }

        private string GetDiagnosticStatus()
        {
            StringBuilder stringBuilder = new StringBuilder();

            // The heading below shows this raw text, not the parsed number. A query of +3 parses
            // to 3 for the monitor lookup but renders "Scale #+3".
            string scaleNumberString = Request.QueryString["scaleNumber"];

            int scaleNumber;

            // Missing or non-integer input returns an empty string, which simply removes the
            // DIAGNOSTIC_STATUS placeholder from the page.
            if (!int.TryParse(scaleNumberString, NumberStyles.Integer, CultureInfo.CurrentCulture, out scaleNumber))
            {
                return "";
            }

            // Resolved on each call rather than held from construction.
            IDiagnosticsMonitor monitor = m_kernel.Resolve<IDiagnosticsMonitor>();

            DiagnosticStateChangedEventArgs stateChanged = monitor.GetCachedDiagnosticEvent(scaleNumber);

            stringBuilder.Append(
                "<h2>"
                );
            stringBuilder.Append(
                "Diagnostic Results for Scale #" + scaleNumberString
                );
            stringBuilder.Append(
                "</h2>"
                );
            stringBuilder.Append(
                "<br />"
                );

            // A null cached event for the scale is reported as no errors detected.
            if (stateChanged != null)
            {
                stringBuilder.Append(
                "<p>"
                );

                stringBuilder.Append(
                    "<strong>Previous State:</strong> " + stateChanged.PreviousDiagnosticStateReadable
                    );
                stringBuilder.Append(
                    "<br />"
                    );
                stringBuilder.Append(
                    "<strong>Current State:</strong> " + stateChanged.NewDiagnosticStateReadable
                    );

                stringBuilder.Append(
                    "<br />"
                    );
                stringBuilder.Append(
                    "<br />"
                    );
                stringBuilder.Append(
                    "<strong><u>Cell Values</u></strong>"
                    );
                stringBuilder.Append(
                    "<br />"
                    );

                // One line per cell: the cell number, a colon and its value with six decimals in
                // the current culture.
                foreach (int cellNumber in stateChanged.CellValues.Keys)
                {
                    stringBuilder.AppendFormat(
                        "{0}: {1:8}",
                        cellNumber,
                        stateChanged.CellValues[cellNumber].ToString("N6")
                        );

                    stringBuilder.Append(
                        "<br />"
                        );
                }

                stringBuilder.Append(
                    "<br />"
                    );
                stringBuilder.Append(
                    "<strong><u>Additional Data</u></strong>"
                    );
                stringBuilder.Append(
                    "<br />"
                    );

                // Linefeeds are dropped and the text is split on carriage returns, so each line
                // gets its own <br />. Example: "a\r\nb\r\n" yields "a", "b" and a trailing empty
                // element that adds one more break.
                string[] additionalData = stateChanged.FormattedAdditionalContextData.Replace("\n", "").Split('\r');

                foreach (string additionalDataRow in additionalData)
                {
                    stringBuilder.Append(
                    additionalDataRow
                    );

                    stringBuilder.Append(
                        "<br />"
                        );
                }

                stringBuilder.Append(
                "</p>"
                );

            }
            else
            {
                stringBuilder.Append(
                "<p>"
                );
                stringBuilder.Append(
                    "No errors detected for this scale."
                    );
                stringBuilder.Append(
                "</p>"
                );
            }

            return stringBuilder.ToString();
        }


        /// <summary>
        /// This method renders a page for the specified scale and returns it in HTML format.
        /// </summary>
        public string Process()
        {
            // Public entry point. The rendered text is also kept in m_fileContents, so calling it
            // again returns the same page.
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering Process");
            }

            try
            {
                return Render();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting Process");
                }
            }
        }

        #endregion

        #region Private Properties

        private HttpListenerRequest Request
        {
            get
            {
                return m_request;
            }
        }

        #endregion
    }
}
