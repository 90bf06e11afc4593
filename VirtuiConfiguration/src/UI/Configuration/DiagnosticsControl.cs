/*
 * Presents a page for viewing and editing per-scale diagnostic settings, plus two noise settings
 * shared by every scale, all held by the injected ISettingsManager. LoadScales fills the left list
 * with one entry for each of the first four scales that has assigned cells. Choosing an entry sets
 * m_selectedScaleIndex and calls LoadData, which copies that scale's values into the check boxes
 * and text boxes. Each edit is written straight back into the settings object: check boxes on
 * CheckedChanged, and text boxes on every TextChanged after a current-culture parse, with the
 * error provider marking text that does not parse. Leaving a text box rewrites it from the stored
 * value, and the m_loading flag stops the handlers from writing back while LoadData fills the
 * controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using EVTADOR.VIRTUi.Settings;
using EVTADOR.Windows.Forms.Navigation;
using EVTADOR.Windows.Forms;
using log4net;

namespace EVTADOR.VIRTUi.UI.Configuration
{
    /// <summary>
    /// Control used to display and edit diagnostic configuration information.
    /// </summary>
    public class DiagnosticsControl : ChildListBoxBase, IConfigurationControl
    {
        #region Private Variables

        /// <summary>
        /// Set true by LoadData while it assigns the controls. Every Changed handler tests it, so
        /// values pushed into the controls are not parsed and written back into the settings. The
        /// Leave handlers do not test it.
        /// </summary>
        bool m_loading;

        /// <summary>
        /// Source and target for every value on this page. It is set once in the constructor and is
        /// never null after that, so the handlers dereference it without checks.
        /// </summary>
        readonly ISettingsManager m_settingsManager;

        /// <summary>
        /// Zero-based index into Diagnostics, taken from the chosen list entry's ScaleNumber minus
        /// one. It starts at 0, so until an entry is chosen the fields show and edit
        /// Diagnostics[0], whether or not that scale appears in the list.
        /// </summary>
        int m_selectedScaleIndex = 0;

        /// <summary>
        /// One static logger, named after the declaring type found by reflection. Every method
        /// below logs entry and exit at Info level, and the IsInfoEnabled guard skips the call when
        /// Info is off.
        /// </summary>
        private static readonly ILog m_logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType); 

        #endregion

        #region Constructor

        /// <summary>
        /// Requires a non-null settings manager. Builds the designer controls, then fills the scale
        /// list and loads the values of index 0 into the fields.
        /// </summary>
        public DiagnosticsControl(ISettingsManager settingsManager)
        {
            InitializeComponent();

            // A null argument stops construction here, before any settings are read.
            if (settingsManager == null)
            {
                throw new ArgumentNullException("settingsManager can not be null.");
            }

            m_settingsManager = settingsManager;

            // LoadScales runs first so the list is populated. LoadData does not use the list; it
            // reads whatever index is current, which is 0 at this point.
            LoadScales();
            LoadData();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Copies the check state into the current scale's settings at once; this page has no
        /// separate save step. Assigning Checked in LoadData can also raise this event, which is
        /// why the m_loading test is needed.
        /// </summary>
        private void cellBalanceEnable_CheckedChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering cellBalanceEnable_CheckedChanged");
            try
            {
            if (!m_loading)
            {
                m_settingsManager.Diagnostics[m_selectedScaleIndex].CellBalanceEnable = cellBalanceEnable.Checked;
            }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting cellBalanceEnable_CheckedChanged");
            }
        }

        /// <summary>
        /// Replaces whatever the user left in the box with the stored value, so text that never
        /// parsed reverts to the last value that did. Setting Text raises
        /// cellBalanceRange_TextChanged, which parses the same value back and clears any error
        /// mark, because m_loading is false here.
        /// </summary>
        private void cellBalanceRange_Leave(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering cellBalanceRange_Leave");
            try
            {
            cellBalanceRange.Text = m_settingsManager.Diagnostics[m_selectedScaleIndex].CellBalanceRange.ToString(CultureInfo.CurrentCulture);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting cellBalanceRange_Leave");
            }
        }

        /// <summary>
        /// Runs on every keystroke, so typing 12 stores 1 and then 12. Text that fails to parse,
        /// such as an empty box or a lone minus sign, leaves the stored value unchanged and only
        /// sets the error mark.
        /// </summary>
        private void cellBalanceRange_TextChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering cellBalanceRange_TextChanged");
            try
            {
            if (!m_loading)
            {
                try
                {
                    // NumberStyles.Float accepts a sign, a decimal point, an exponent and
                    // surrounding white space, but no group separators, read with the current
                    // culture. Under de-DE "2,5" becomes 2.5, while under en-US "1,000" fails.
                    m_settingsManager.Diagnostics[m_selectedScaleIndex].CellBalanceRange = Double.Parse(cellBalanceRange.Text, NumberStyles.Float, CultureInfo.CurrentCulture);
                    // An empty message removes the error icon from this box.
                    errorProvider.SetError(cellBalanceRange, "");
                }
                catch(Exception)
                {
                    // Reached for any exception from the parse or the setter. Only parsing decides
                    // success: a parsed value such as 200 is stored and clears the mark, whatever
                    // range this message names.
                    errorProvider.SetError(cellBalanceRange, "Please enter a value between 5 and 75.");
                }
            }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting cellBalanceRange_TextChanged");
            }
        }

        private void cellBalanceThreshold_Leave(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering cellBalanceThreshold_Leave");
            try
            {
            // Same revert-on-leave as cellBalanceRange_Leave, using CellBalanceThreshold.
            cellBalanceThreshold.Text = m_settingsManager.Diagnostics[m_selectedScaleIndex].CellBalanceThreshold.ToString(CultureInfo.CurrentCulture);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting cellBalanceThreshold_Leave");
            }
        }

        private void cellBalanceThreshold_TextChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering cellBalanceThreshold_TextChanged");
            try
            {
            if (!m_loading)
            {
                try
                {
                    // Same parse-and-store path as cellBalanceRange_TextChanged, aimed at
                    // CellBalanceThreshold of the selected scale.
                    m_settingsManager.Diagnostics[m_selectedScaleIndex].CellBalanceThreshold = Double.Parse(cellBalanceThreshold.Text, NumberStyles.Float, CultureInfo.CurrentCulture);
                    errorProvider.SetError(cellBalanceThreshold, "");
                }
                catch (Exception)
                {
                    errorProvider.SetError(cellBalanceThreshold, "Please enter a value between 0 and 50.");
                }
            }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting cellBalanceThreshold_TextChanged");
            }
        }

        /// <summary>
        /// Stores the drift flag for the selected scale only. Other scales keep their own flags.
        /// </summary>
        private void cellDriftEnable_CheckedChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering cellDriftEnable_CheckedChanged");
            try
            {
            if (!m_loading)
            {
                m_settingsManager.Diagnostics[m_selectedScaleIndex].CellDriftEnable = cellDriftEnable.Checked;
            }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting cellDriftEnable_CheckedChanged");
            }
        }

        private void cellDriftRange_Leave(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering cellDriftRange_Leave");
            try
            {
            // Restores the stored drift range, and the TextChanged it raises clears any error mark
            // left on the box.
            cellDriftRange.Text = m_settingsManager.Diagnostics[m_selectedScaleIndex].CellDriftRange.ToString(CultureInfo.CurrentCulture);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting cellDriftRange_Leave");
            }
        }

        private void cellDriftRange_TextChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering cellDriftRange_TextChanged");
            try
            {
            if (!m_loading)
            {
                try
                {
                    // The value is held as a double, so "0.5" is accepted here, unlike in the
                    // whole-number time boxes.
                    m_settingsManager.Diagnostics[m_selectedScaleIndex].CellDriftRange = Double.Parse(cellDriftRange.Text, NumberStyles.Float, CultureInfo.CurrentCulture);
                    errorProvider.SetError(cellDriftRange, "");
                }
                catch (Exception)
                {
                    errorProvider.SetError(cellDriftRange, "Please enter a value between 0 and 10.");
                }
            }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting cellDriftRange_TextChanged");
            }
        }

        private void cellDriftThreshold_Leave(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering cellDriftThreshold_Leave");
            try
            {
            // Shows the stored drift threshold again when focus leaves, discarding text that never
            // parsed.
            cellDriftThreshold.Text = m_settingsManager.Diagnostics[m_selectedScaleIndex].CellDriftThreshold.ToString(CultureInfo.CurrentCulture);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting cellDriftThreshold_Leave");
            }
        }

        private void cellDriftThreshold_TextChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering cellDriftThreshold_TextChanged");
            try
            {
            if (!m_loading)
            {
                try
                {
                    // Stored immediately for the selected scale. A later switch of scale reloads
                    // the box from the new scale's entry.
                    m_settingsManager.Diagnostics[m_selectedScaleIndex].CellDriftThreshold = Double.Parse(cellDriftThreshold.Text, NumberStyles.Float, CultureInfo.CurrentCulture);
                    errorProvider.SetError(cellDriftThreshold, "");
                }
                catch (Exception)
                {
                    errorProvider.SetError(cellDriftThreshold, "Please enter a value between 0 and 100.");
                }
            }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting cellDriftThreshold_TextChanged");
            }
        }

        private void cellDriftTime_Leave(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering cellDriftTime_Leave");
            try
            {
            // Restores the drift time as a whole number formatted with the current culture.
            cellDriftTime.Text = m_settingsManager.Diagnostics[m_selectedScaleIndex].CellDriftTime.ToString(CultureInfo.CurrentCulture);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting cellDriftTime_Leave");
            }
        }

        private void cellDriftTime_TextChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering cellDriftTime_TextChanged");
            try
            {
            if (!m_loading)
            {
                try
                {
                    // NumberStyles.Integer allows only a leading sign and surrounding white space.
                    // "1.5" or "30s" fails, and "3000000000" throws an OverflowException because
                    // it exceeds Int32.MaxValue; both cases end in the catch below.
                    m_settingsManager.Diagnostics[m_selectedScaleIndex].CellDriftTime = Int32.Parse(cellDriftTime.Text, NumberStyles.Integer, CultureInfo.CurrentCulture);
                    errorProvider.SetError(cellDriftTime, "");
                }
                catch (Exception)
                {
                    errorProvider.SetError(cellDriftTime, "Please enter a value between 1 and 300.");
                }
            }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting cellDriftTime_TextChanged");
            }
        }

        /// <summary>
        /// The enable flag is kept per scale, even though the threshold and time beside it are
        /// global.
        /// </summary>
        private void cellNoiseEnable_CheckedChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering cellNoiseEnable_CheckedChanged");
            try
            {
            if (!m_loading)
            {
                m_settingsManager.Diagnostics[m_selectedScaleIndex].CellNoiseEnable = cellNoiseEnable.Checked;
            }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting cellNoiseEnable_CheckedChanged");
            }
        }

        private void cellNoiseThreshold_Leave(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering cellNoiseThreshold_Leave");
            try
            {
            // Reads GlobalSettings rather than Diagnostics, so the restored value is the same
            // whichever scale is selected.
            cellNoiseThreshold.Text = m_settingsManager.GlobalSettings.CellNoiseThreshold.ToString(CultureInfo.CurrentCulture);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting cellNoiseThreshold_Leave");
            }
        }

        private void cellNoiseThreshold_TextChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering cellNoiseThreshold_TextChanged");
            try
            {
            if (!m_loading)
            {
                try
                {
                    // Writes to GlobalSettings. A change made while one scale is selected appears
                    // for every other scale too, because LoadData reads the same global values.
                    m_settingsManager.GlobalSettings.CellNoiseThreshold = Double.Parse(cellNoiseThreshold.Text, NumberStyles.Float, CultureInfo.CurrentCulture);
                    errorProvider.SetError(cellNoiseThreshold, "");
                }
                catch (Exception)
                {
                    errorProvider.SetError(cellNoiseThreshold, "Please enter a value between ?? and ??.");
                }
            }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting cellNoiseThreshold_TextChanged");
            }
        }

        private void cellNoiseTime_Leave(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering cellNoiseTime_Leave");
            try
            {
            // Restores the global noise time, independent of m_selectedScaleIndex.
            cellNoiseTime.Text = m_settingsManager.GlobalSettings.CellNoiseTime.ToString(CultureInfo.CurrentCulture);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting cellNoiseTime_Leave");
            }
        }

        private void cellNoiseTime_TextChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering cellNoiseTime_TextChanged");
            try
            {
            if (!m_loading)
            {
                try
                {
                    // Whole seconds only, parsed like the other time boxes, and stored in the
                    // single global setting.
                    m_settingsManager.GlobalSettings.CellNoiseTime = Int32.Parse(cellNoiseTime.Text, NumberStyles.Integer, CultureInfo.CurrentCulture);
                    errorProvider.SetError(cellNoiseTime, "");
                }
                catch (Exception)
                {
                    errorProvider.SetError(cellNoiseTime, "Please enter a value between 1 and 300.");
                }
            }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting cellNoiseTime_TextChanged");
            }
        }

        /// <summary>
        /// Maps the chosen entry back to a settings index and reloads every field for that index.
        /// </summary>
        private void itemsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering itemsList_SelectedIndexChanged");
            try
            {
            // A change that leaves nothing selected is ignored, so the previous index and field
            // values stay in place.
            if (this.itemsList.SelectedItems.Count > 0)
            {
                // The as cast yields null for entries that are not ImageListBoxItem, and those are
                // skipped.
                ImageListBoxItem item = this.itemsList.SelectedItem as ImageListBoxItem;

                if (item != null)
                {
                    // ScaleNumber is one-based: an entry with ScaleNumber 3 gives index 2. The
                    // cast throws if the entry's payload is not a DiagnosticSettings; LoadScales
                    // builds each entry from a Diagnostics element.
                    m_selectedScaleIndex = ((DiagnosticSettings)item.Item).ScaleNumber - 1;

                    // LoadData only reloads when the new index lies from 0 to 3.
                    LoadData();
                }
            }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting itemsList_SelectedIndexChanged");
            }
        }

        private void scaleOverloadThreshold_Leave(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering scaleOverloadThreshold_Leave");
            try
            {
            // Restores the stored overload threshold of the selected scale.
            scaleOverloadThreshold.Text = m_settingsManager.Diagnostics[m_selectedScaleIndex].ScaleOverloadThreshold.ToString(CultureInfo.CurrentCulture);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting scaleOverloadThreshold_Leave");
            }
        }

        private void scaleOverloadThreshold_TextChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering scaleOverloadThreshold_TextChanged");
            try
            {
            if (!m_loading)
            {
                try
                {
                    // A negative value such as "-20" parses and is stored, since Float permits a
                    // leading sign.
                    m_settingsManager.Diagnostics[m_selectedScaleIndex].ScaleOverloadThreshold = Double.Parse(scaleOverloadThreshold.Text, NumberStyles.Float, CultureInfo.CurrentCulture);
                    errorProvider.SetError(scaleOverloadThreshold, "");
                }
                catch (Exception)
                {
                    errorProvider.SetError(scaleOverloadThreshold, "Please enter a value between -100 and 150.");
                }
            }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting scaleOverloadThreshold_TextChanged");
            }
        }

        private void scaleUnderloadThreshold_Leave(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering scaleUnderloadThreshold_Leave");
            try
            {
            // Restores the stored underload threshold of the selected scale.
            scaleUnderloadThreshold.Text = m_settingsManager.Diagnostics[m_selectedScaleIndex].ScaleUnderloadThreshold.ToString(CultureInfo.CurrentCulture);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting scaleUnderloadThreshold_Leave");
            }
        }

        private void scaleUnderloadThreshold_TextChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering scaleUnderloadThreshold_TextChanged");
            try
            {
            if (!m_loading)
            {
                try
                {
                    // Stored on each keystroke, like the other thresholds. A partly typed value is
                    // saved until the next keystroke replaces it.
                    m_settingsManager.Diagnostics[m_selectedScaleIndex].ScaleUnderloadThreshold = Double.Parse(scaleUnderloadThreshold.Text, NumberStyles.Float, CultureInfo.CurrentCulture);
                    errorProvider.SetError(scaleUnderloadThreshold, "");
                }
                catch (Exception)
                {
                    errorProvider.SetError(scaleUnderloadThreshold, "Please enter a number between 0 and 100.");
                }
            }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting scaleUnderloadThreshold_TextChanged");
            }
        }

        private void zeroReferenceEnable_CheckedChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering zeroReferenceEnable_CheckedChanged");
            try
            {
            if (!m_loading)
            {
                // Stores the zero-reference flag for the selected scale.
                m_settingsManager.Diagnostics[m_selectedScaleIndex].ZeroReferenceEnable = zeroReferenceEnable.Checked;
            }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting zeroReferenceEnable_CheckedChanged");
            }
        }

        private void zeroReferenceRange_Leave(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering zeroReferenceRange_Leave");
            try
            {
            // Restores the stored zero-reference range when focus leaves the box.
            zeroReferenceRange.Text = m_settingsManager.Diagnostics[m_selectedScaleIndex].ZeroReferenceRange.ToString(CultureInfo.CurrentCulture);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting zeroReferenceRange_Leave");
            }
        }

        private void zeroReferenceRange_TextChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering zeroReferenceRange_TextChanged");
            try
            {
            if (!m_loading)
            {
                try
                {
                    // Parsed as a double with the current culture and stored for the selected
                    // scale.
                    m_settingsManager.Diagnostics[m_selectedScaleIndex].ZeroReferenceRange = Double.Parse(zeroReferenceRange.Text, NumberStyles.Float, CultureInfo.CurrentCulture);
                    errorProvider.SetError(zeroReferenceRange, "");
                }
                catch (Exception)
                {
                    errorProvider.SetError(zeroReferenceRange, "Please enter a value between 0 and 10.");
                }
            }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting zeroReferenceRange_TextChanged");
            }
        }

        private void zeroReferenceThreshold_Leave(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering zeroReferenceThreshold_Leave");
            try
            {
            // Restores the stored zero-reference threshold, discarding text that never parsed.
            zeroReferenceThreshold.Text = m_settingsManager.Diagnostics[m_selectedScaleIndex].ZeroReferenceThreshold.ToString(CultureInfo.CurrentCulture);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting zeroReferenceThreshold_Leave");
            }
        }

        private void zeroReferenceThreshold_TextChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering zeroReferenceThreshold_TextChanged");
            try
            {
            if (!m_loading)
            {
                try
                {
                    // Exponent text such as "1e1" parses as 10 and is stored, because Float allows
                    // an exponent.
                    m_settingsManager.Diagnostics[m_selectedScaleIndex].ZeroReferenceThreshold = Double.Parse(zeroReferenceThreshold.Text, NumberStyles.Float, CultureInfo.CurrentCulture);
                    errorProvider.SetError(zeroReferenceThreshold, "");
                }
                catch (Exception)
                {
                    errorProvider.SetError(zeroReferenceThreshold, "Please enter a value between -100.0 and 100.0.");
                }
            }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting zeroReferenceThreshold_TextChanged");
            }
        }

        private void zeroReferenceTime_Leave(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering zeroReferenceTime_Leave");
            try
            {
            // Restores the stored zero-reference time as a whole number.
            zeroReferenceTime.Text = m_settingsManager.Diagnostics[m_selectedScaleIndex].ZeroReferenceTime.ToString(CultureInfo.CurrentCulture);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting zeroReferenceTime_Leave");
            }
        }

        private void zeroReferenceTime_TextChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering zeroReferenceTime_TextChanged");
            try
            {
            if (!m_loading)
            {
                try
                {
                    // Same Int32 parse as cellDriftTime_TextChanged: fractions and out-of-range
                    // integers end in the catch.
                    m_settingsManager.Diagnostics[m_selectedScaleIndex].ZeroReferenceTime = Int32.Parse(zeroReferenceTime.Text, NumberStyles.Integer, CultureInfo.CurrentCulture);
                    errorProvider.SetError(zeroReferenceTime, "");
                }
                catch (Exception)
                {
                    errorProvider.SetError(zeroReferenceTime, "Please enter a value between 1 and 900.");
                }
            }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting zeroReferenceTime_TextChanged");
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Public entry point that rebuilds the list and reloads the fields. It keeps the current
        /// index as it was, so the fields show the same slot as before the call.
        /// </summary>
        public void RefreshData()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering RefreshData");
            try
            {
            // LoadScales clears the list first, so repeated calls do not duplicate entries.
            LoadScales();
            LoadData();
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting RefreshData");
            }
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Loads the diagnostics data into the user interface.
        /// </summary>
        private void LoadData()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering LoadData");
            try
            {
            // Limits the index to the four slots that LoadScales also walks. An index outside 0 to
            // 3 leaves every field unchanged.
            if ((m_selectedScaleIndex >= 0) && (m_selectedScaleIndex < 4))
            {
                // Raised before the first assignment because each assignment below can fire a
                // Changed handler. Without it, those handlers would parse the text being loaded,
                // write it back, and mark an error if the parse failed.
                m_loading = true;

                // Assigning Checked raises CheckedChanged only when the value differs from the
                // current state.
                zeroReferenceEnable.Checked = m_settingsManager.Diagnostics[m_selectedScaleIndex].ZeroReferenceEnable;
                zeroReferenceRange.Text = m_settingsManager.Diagnostics[m_selectedScaleIndex].ZeroReferenceRange.ToString(CultureInfo.CurrentCulture);
                zeroReferenceTime.Text = m_settingsManager.Diagnostics[m_selectedScaleIndex].ZeroReferenceTime.ToString(CultureInfo.CurrentCulture);
                zeroReferenceThreshold.Text = m_settingsManager.Diagnostics[m_selectedScaleIndex].ZeroReferenceThreshold.ToString(CultureInfo.CurrentCulture);

                cellBalanceEnable.Checked = m_settingsManager.Diagnostics[m_selectedScaleIndex].CellBalanceEnable;
                cellBalanceRange.Text = m_settingsManager.Diagnostics[m_selectedScaleIndex].CellBalanceRange.ToString(CultureInfo.CurrentCulture);
                cellBalanceThreshold.Text = m_settingsManager.Diagnostics[m_selectedScaleIndex].CellBalanceThreshold.ToString(CultureInfo.CurrentCulture);

                cellDriftEnable.Checked = m_settingsManager.Diagnostics[m_selectedScaleIndex].CellDriftEnable;
                cellDriftRange.Text = m_settingsManager.Diagnostics[m_selectedScaleIndex].CellDriftRange.ToString(CultureInfo.CurrentCulture);
                cellDriftThreshold.Text = m_settingsManager.Diagnostics[m_selectedScaleIndex].CellDriftThreshold.ToString(CultureInfo.CurrentCulture);
                cellDriftTime.Text = m_settingsManager.Diagnostics[m_selectedScaleIndex].CellDriftTime.ToString(CultureInfo.CurrentCulture);

                cellNoiseEnable.Checked = m_settingsManager.Diagnostics[m_selectedScaleIndex].CellNoiseEnable;
                // The two noise boxes come from GlobalSettings, not from the selected scale's
                // entry.
                cellNoiseThreshold.Text = m_settingsManager.GlobalSettings.CellNoiseThreshold.ToString(CultureInfo.CurrentCulture);
                cellNoiseTime.Text = m_settingsManager.GlobalSettings.CellNoiseTime.ToString(CultureInfo.CurrentCulture);

                scaleOverloadThreshold.Text = m_settingsManager.Diagnostics[m_selectedScaleIndex].ScaleOverloadThreshold.ToString(CultureInfo.CurrentCulture);
                scaleUnderloadThreshold.Text = m_settingsManager.Diagnostics[m_selectedScaleIndex].ScaleUnderloadThreshold.ToString(CultureInfo.CurrentCulture); 
                
                // From here on, user edits reach the settings again.
                m_loading = false;
            }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting LoadData");
            }
        }

        /// <summary>
        /// Loads the scales from the settings manager into the user interface.
        /// </summary>
        private void LoadScales()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering LoadScales");
            try
            {
            // Suspends repainting while the list is rebuilt. The finally below calls EndUpdate
            // even if building an entry throws.
            this.itemsList.BeginUpdate();

            try
            {
                // Cleared first, so a later call through RefreshData rebuilds the list instead of
                // appending to it.
                this.itemsList.Items.Clear();

                    // Walks four fixed slots and reads ScaleSettings[i] and Diagnostics[i] for
                    // each, so both collections must hold at least four entries.
                    for (int i = 0; i < 4; i++)
                    {
                        // A scale appears only when it has at least one assigned cell. With cells
                        // on slots 0 and 2 only, the list holds two entries, wrapping
                        // Diagnostics[0] and Diagnostics[2].
                        if (m_settingsManager.ScaleSettings[i].AssignedCells.Count > 0)
                    {
                            // The entry wraps the Diagnostics element itself, which
                            // itemsList_SelectedIndexChanged later casts back to find the index.
                            ImageListBoxItem item = new ImageListBoxItem(m_settingsManager.Diagnostics[i], 0);
                            this.itemsList.Items.Add(item);
                    }
                }
            }
            finally
            {
                // Resumes repainting so the rebuilt list is drawn once.
                this.itemsList.EndUpdate();
            }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting LoadScales");
            }
        }

        #endregion

        #region Dispose/InitializeComponent
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is the designer container that owns imageList. It is disposed only on an
            // explicit Dispose, not when the finalizer path passes false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class releases its own controls, including the list and panels it declares.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiagnosticsControl));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.zeroReferenceThreshold = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.zeroReferenceTime = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.zeroReferenceRange = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.zeroReferenceEnable = new System.Windows.Forms.CheckBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.cellBalanceThreshold = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cellBalanceRange = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cellBalanceEnable = new System.Windows.Forms.CheckBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.cellDriftTime = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cellDriftThreshold = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cellDriftRange = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cellDriftEnable = new System.Windows.Forms.CheckBox();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.cellNoiseTime = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cellNoiseThreshold = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cellNoiseEnable = new System.Windows.Forms.CheckBox();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.scaleUnderloadThreshold = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.scaleOverloadThreshold = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.globalNoiseSettingsNote = new EVTADOR.Windows.Forms.ThemedLabel();
            this.panelData.SuspendLayout();
            this.panelWorkspace.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // itemsList
            // 
            this.itemsList.ImageList = this.imageList;
            this.itemsList.ItemHeight = 17;
            this.itemsList.Size = new System.Drawing.Size(128, 314);
            this.itemsList.SelectedIndexChanged += new System.EventHandler(this.itemsList_SelectedIndexChanged);
            // 
            // panelData
            // 
            this.panelData.Controls.Add(this.tabControl1);
            this.panelData.Size = new System.Drawing.Size(466, 314);
            // 
            // splitter
            // 
            this.splitter.Size = new System.Drawing.Size(6, 314);
            // 
            // childTitle
            // 
            this.childTitle.Image = global::EVTADOR.VIRTUi.Properties.Resources.DiagSetup;
            this.childTitle.Size = new System.Drawing.Size(608, 32);
            this.childTitle.Text = "Diagnostics";
            // 
            // panelWorkspace
            // 
            this.panelWorkspace.Size = new System.Drawing.Size(608, 322);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Location = new System.Drawing.Point(6, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(457, 308);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.zeroReferenceThreshold);
            this.tabPage1.Controls.Add(this.label10);
            this.tabPage1.Controls.Add(this.zeroReferenceTime);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.zeroReferenceRange);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.zeroReferenceEnable);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(449, 282);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Zero Reference";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // zeroReferenceThreshold
            // 
            this.zeroReferenceThreshold.Location = new System.Drawing.Point(213, 140);
            this.zeroReferenceThreshold.Name = "zeroReferenceThreshold";
            this.zeroReferenceThreshold.Size = new System.Drawing.Size(174, 21);
            this.zeroReferenceThreshold.TabIndex = 6;
            this.zeroReferenceThreshold.TextChanged += new System.EventHandler(this.zeroReferenceThreshold_TextChanged);
            this.zeroReferenceThreshold.Leave += new System.EventHandler(this.zeroReferenceThreshold_Leave);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(210, 124);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(149, 13);
            this.label10.TabIndex = 5;
            this.label10.Text = "Threshold (% Scale Capacity)";
            // 
            // zeroReferenceTime
            // 
            this.zeroReferenceTime.Location = new System.Drawing.Point(213, 86);
            this.zeroReferenceTime.Name = "zeroReferenceTime";
            this.zeroReferenceTime.Size = new System.Drawing.Size(174, 21);
            this.zeroReferenceTime.TabIndex = 4;
            this.zeroReferenceTime.TextChanged += new System.EventHandler(this.zeroReferenceTime_TextChanged);
            this.zeroReferenceTime.Leave += new System.EventHandler(this.zeroReferenceTime_Leave);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(210, 70);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Time (Seconds)";
            // 
            // zeroReferenceRange
            // 
            this.zeroReferenceRange.Location = new System.Drawing.Point(213, 33);
            this.zeroReferenceRange.Name = "zeroReferenceRange";
            this.zeroReferenceRange.Size = new System.Drawing.Size(174, 21);
            this.zeroReferenceRange.TabIndex = 2;
            this.zeroReferenceRange.TextChanged += new System.EventHandler(this.zeroReferenceRange_TextChanged);
            this.zeroReferenceRange.Leave += new System.EventHandler(this.zeroReferenceRange_Leave);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(210, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(133, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Range (% Scale Capacity)";
            // 
            // zeroReferenceEnable
            // 
            this.zeroReferenceEnable.AutoSize = true;
            this.zeroReferenceEnable.Location = new System.Drawing.Point(26, 37);
            this.zeroReferenceEnable.Name = "zeroReferenceEnable";
            this.zeroReferenceEnable.Size = new System.Drawing.Size(58, 17);
            this.zeroReferenceEnable.TabIndex = 0;
            this.zeroReferenceEnable.Text = "Enable";
            this.zeroReferenceEnable.UseVisualStyleBackColor = true;
            this.zeroReferenceEnable.CheckedChanged += new System.EventHandler(this.zeroReferenceEnable_CheckedChanged);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.cellBalanceThreshold);
            this.tabPage2.Controls.Add(this.label3);
            this.tabPage2.Controls.Add(this.cellBalanceRange);
            this.tabPage2.Controls.Add(this.label4);
            this.tabPage2.Controls.Add(this.cellBalanceEnable);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(449, 282);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Balance";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // cellBalanceThreshold
            // 
            this.cellBalanceThreshold.Location = new System.Drawing.Point(213, 86);
            this.cellBalanceThreshold.Name = "cellBalanceThreshold";
            this.cellBalanceThreshold.Size = new System.Drawing.Size(174, 21);
            this.cellBalanceThreshold.TabIndex = 4;
            this.cellBalanceThreshold.TextChanged += new System.EventHandler(this.cellBalanceThreshold_TextChanged);
            this.cellBalanceThreshold.Leave += new System.EventHandler(this.cellBalanceThreshold_Leave);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(210, 70);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(149, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Threshold (% Scale Capacity)";
            // 
            // cellBalanceRange
            // 
            this.cellBalanceRange.Location = new System.Drawing.Point(213, 33);
            this.cellBalanceRange.Name = "cellBalanceRange";
            this.cellBalanceRange.Size = new System.Drawing.Size(174, 21);
            this.cellBalanceRange.TabIndex = 2;
            this.cellBalanceRange.TextChanged += new System.EventHandler(this.cellBalanceRange_TextChanged);
            this.cellBalanceRange.Leave += new System.EventHandler(this.cellBalanceRange_Leave);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(210, 17);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(133, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Range (% Scale Capacity)";
            // 
            // cellBalanceEnable
            // 
            this.cellBalanceEnable.AutoSize = true;
            this.cellBalanceEnable.Location = new System.Drawing.Point(26, 37);
            this.cellBalanceEnable.Name = "cellBalanceEnable";
            this.cellBalanceEnable.Size = new System.Drawing.Size(58, 17);
            this.cellBalanceEnable.TabIndex = 0;
            this.cellBalanceEnable.Text = "Enable";
            this.cellBalanceEnable.UseVisualStyleBackColor = true;
            this.cellBalanceEnable.CheckedChanged += new System.EventHandler(this.cellBalanceEnable_CheckedChanged);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.cellDriftTime);
            this.tabPage3.Controls.Add(this.label7);
            this.tabPage3.Controls.Add(this.cellDriftThreshold);
            this.tabPage3.Controls.Add(this.label5);
            this.tabPage3.Controls.Add(this.cellDriftRange);
            this.tabPage3.Controls.Add(this.label6);
            this.tabPage3.Controls.Add(this.cellDriftEnable);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(449, 282);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Drift";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // cellDriftTime
            // 
            this.cellDriftTime.Location = new System.Drawing.Point(213, 139);
            this.cellDriftTime.Name = "cellDriftTime";
            this.cellDriftTime.Size = new System.Drawing.Size(174, 21);
            this.cellDriftTime.TabIndex = 6;
            this.cellDriftTime.TextChanged += new System.EventHandler(this.cellDriftTime_TextChanged);
            this.cellDriftTime.Leave += new System.EventHandler(this.cellDriftTime_Leave);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(210, 123);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(80, 13);
            this.label7.TabIndex = 5;
            this.label7.Text = "Time (Seconds)";
            // 
            // cellDriftThreshold
            // 
            this.cellDriftThreshold.Location = new System.Drawing.Point(213, 86);
            this.cellDriftThreshold.Name = "cellDriftThreshold";
            this.cellDriftThreshold.Size = new System.Drawing.Size(174, 21);
            this.cellDriftThreshold.TabIndex = 4;
            this.cellDriftThreshold.TextChanged += new System.EventHandler(this.cellDriftThreshold_TextChanged);
            this.cellDriftThreshold.Leave += new System.EventHandler(this.cellDriftThreshold_Leave);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(210, 70);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(149, 13);
            this.label5.TabIndex = 3;
            this.label5.Text = "Threshold (% Scale Capacity)";
            // 
            // cellDriftRange
            // 
            this.cellDriftRange.Location = new System.Drawing.Point(213, 33);
            this.cellDriftRange.Name = "cellDriftRange";
            this.cellDriftRange.Size = new System.Drawing.Size(174, 21);
            this.cellDriftRange.TabIndex = 2;
            this.cellDriftRange.TextChanged += new System.EventHandler(this.cellDriftRange_TextChanged);
            this.cellDriftRange.Leave += new System.EventHandler(this.cellDriftRange_Leave);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(210, 17);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(116, 13);
            this.label6.TabIndex = 1;
            this.label6.Text = "Range (% Delta Ratio)";
            // 
            // cellDriftEnable
            // 
            this.cellDriftEnable.AutoSize = true;
            this.cellDriftEnable.Location = new System.Drawing.Point(26, 37);
            this.cellDriftEnable.Name = "cellDriftEnable";
            this.cellDriftEnable.Size = new System.Drawing.Size(58, 17);
            this.cellDriftEnable.TabIndex = 0;
            this.cellDriftEnable.Text = "Enable";
            this.cellDriftEnable.UseVisualStyleBackColor = true;
            this.cellDriftEnable.CheckedChanged += new System.EventHandler(this.cellDriftEnable_CheckedChanged);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.groupBox1);
            this.tabPage4.Controls.Add(this.cellNoiseEnable);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(449, 282);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Noise";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // cellNoiseTime
            // 
            this.cellNoiseTime.Location = new System.Drawing.Point(31, 138);
            this.cellNoiseTime.Name = "cellNoiseTime";
            this.cellNoiseTime.Size = new System.Drawing.Size(174, 21);
            this.cellNoiseTime.TabIndex = 4;
            this.cellNoiseTime.TextChanged += new System.EventHandler(this.cellNoiseTime_TextChanged);
            this.cellNoiseTime.Leave += new System.EventHandler(this.cellNoiseTime_Leave);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(28, 122);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(80, 13);
            this.label8.TabIndex = 3;
            this.label8.Text = "Time (Seconds)";
            // 
            // cellNoiseThreshold
            // 
            this.cellNoiseThreshold.Location = new System.Drawing.Point(31, 85);
            this.cellNoiseThreshold.Name = "cellNoiseThreshold";
            this.cellNoiseThreshold.Size = new System.Drawing.Size(174, 21);
            this.cellNoiseThreshold.TabIndex = 2;
            this.cellNoiseThreshold.TextChanged += new System.EventHandler(this.cellNoiseThreshold_TextChanged);
            this.cellNoiseThreshold.Leave += new System.EventHandler(this.cellNoiseThreshold_Leave);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(28, 69);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(77, 13);
            this.label9.TabIndex = 1;
            this.label9.Text = "Threshold (uV)";
            // 
            // cellNoiseEnable
            // 
            this.cellNoiseEnable.AutoSize = true;
            this.cellNoiseEnable.Location = new System.Drawing.Point(26, 37);
            this.cellNoiseEnable.Name = "cellNoiseEnable";
            this.cellNoiseEnable.Size = new System.Drawing.Size(58, 17);
            this.cellNoiseEnable.TabIndex = 0;
            this.cellNoiseEnable.Text = "Enable";
            this.cellNoiseEnable.UseVisualStyleBackColor = true;
            this.cellNoiseEnable.CheckedChanged += new System.EventHandler(this.cellNoiseEnable_CheckedChanged);
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.scaleUnderloadThreshold);
            this.tabPage5.Controls.Add(this.label11);
            this.tabPage5.Controls.Add(this.scaleOverloadThreshold);
            this.tabPage5.Controls.Add(this.label12);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Size = new System.Drawing.Size(449, 282);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "Other";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // scaleUnderloadThreshold
            // 
            this.scaleUnderloadThreshold.Location = new System.Drawing.Point(29, 89);
            this.scaleUnderloadThreshold.Name = "scaleUnderloadThreshold";
            this.scaleUnderloadThreshold.Size = new System.Drawing.Size(174, 21);
            this.scaleUnderloadThreshold.TabIndex = 3;
            this.scaleUnderloadThreshold.TextChanged += new System.EventHandler(this.scaleUnderloadThreshold_TextChanged);
            this.scaleUnderloadThreshold.Leave += new System.EventHandler(this.scaleUnderloadThreshold_Leave);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(26, 73);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(221, 13);
            this.label11.TabIndex = 2;
            this.label11.Text = "Scale Underload Threshold (% Cell Capacity)";
            // 
            // scaleOverloadThreshold
            // 
            this.scaleOverloadThreshold.Location = new System.Drawing.Point(29, 36);
            this.scaleOverloadThreshold.Name = "scaleOverloadThreshold";
            this.scaleOverloadThreshold.Size = new System.Drawing.Size(174, 21);
            this.scaleOverloadThreshold.TabIndex = 1;
            this.scaleOverloadThreshold.TextChanged += new System.EventHandler(this.scaleOverloadThreshold_TextChanged);
            this.scaleOverloadThreshold.Leave += new System.EventHandler(this.scaleOverloadThreshold_Leave);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(26, 20);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(216, 13);
            this.label12.TabIndex = 0;
            this.label12.Text = "Scale Overload Threshold (% Cell Capacity)";
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.globalNoiseSettingsNote);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.cellNoiseTime);
            this.groupBox1.Controls.Add(this.cellNoiseThreshold);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Location = new System.Drawing.Point(140, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(282, 190);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Global Noise Settings";
            // 
            // globalNoiseSettingsNote
            // 
            this.globalNoiseSettingsNote.BackColor = System.Drawing.Color.Transparent;
            this.globalNoiseSettingsNote.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.globalNoiseSettingsNote.ForeColor = System.Drawing.SystemColors.Highlight;
            this.globalNoiseSettingsNote.Location = new System.Drawing.Point(41, 25);
            this.globalNoiseSettingsNote.Name = "globalNoiseSettingsNote";
            this.globalNoiseSettingsNote.Size = new System.Drawing.Size(210, 30);
            this.globalNoiseSettingsNote.TabIndex = 21;
            this.globalNoiseSettingsNote.Text = "These settings are configured globally for all scales.";
            // 
            // DiagnosticsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DiagnosticsControl";
            this.Size = new System.Drawing.Size(608, 354);
            this.panelData.ResumeLayout(false);
            this.panelWorkspace.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Container created in InitializeComponent and disposed in Dispose; imageList is
        /// registered with it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TabPage tabPage5;
        /// <summary>
        /// A whole-second box, parsed with Int32.Parse, unlike the range and threshold boxes, which
        /// take doubles.
        /// </summary>
        private System.Windows.Forms.TextBox zeroReferenceTime;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox zeroReferenceRange;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox zeroReferenceEnable;
        private System.Windows.Forms.TextBox cellBalanceThreshold;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox cellBalanceRange;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox cellBalanceEnable;
        private System.Windows.Forms.TextBox cellDriftTime;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox cellDriftThreshold;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox cellDriftRange;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox cellDriftEnable;
        /// <summary>
        /// Edits GlobalSettings.CellNoiseTime, shared by all scales.
        /// </summary>
        private System.Windows.Forms.TextBox cellNoiseTime;
        private System.Windows.Forms.Label label8;
        /// <summary>
        /// Edits GlobalSettings.CellNoiseThreshold, shared by all scales.
        /// </summary>
        private System.Windows.Forms.TextBox cellNoiseThreshold;
        private System.Windows.Forms.Label label9;
        /// <summary>
        /// Sits outside groupBox1 because its flag is stored per scale, not globally.
        /// </summary>
        private System.Windows.Forms.CheckBox cellNoiseEnable;
        private System.Windows.Forms.TextBox scaleUnderloadThreshold;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox scaleOverloadThreshold;
        private System.Windows.Forms.Label label12;
        /// <summary>
        /// Image source for the itemsList entries, loaded from the control's resources.
        /// </summary>
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.TextBox zeroReferenceThreshold;
        private System.Windows.Forms.Label label10;
        /// <summary>
        /// Groups the two global noise boxes with their note, apart from the per-scale enable box.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Label telling the user that the grouped noise values apply to every scale.
        /// </summary>
        private EVTADOR.Windows.Forms.ThemedLabel globalNoiseSettingsNote;

        #endregion
        #endregion

    }
}
