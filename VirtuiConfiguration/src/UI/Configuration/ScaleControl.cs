/*
 * Edits the settings of one scale at a time and writes every accepted change straight into the
 * matching ScaleSettings entry held by the injected ISettingsManager. LoadScales fills the
 * left-hand list with the scales that have cells plus the total scale. Selecting one sets
 * m_selectedScaleIndex, then UpdateUIBasedOnScaleIndex sets which controls are shown and enabled,
 * and LoadData copies that scale's values into the controls. The shared m_loading flag stops
 * change handlers from writing back while LoadData fills controls. An Application.Idle handler
 * polls the parent through EnableCalibration to enable the calibrate buttons, and those buttons
 * raise events carrying the 1-based scale number.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Castle.Core.Logging;

using EVTADOR.Windows.Forms;
using EVTADOR.Windows.Forms.Navigation;
using EVTADOR.VIRTUi.Properties;
using EVTADOR.VIRTUi.Settings;
using EVTADOR.VIRTUi.iQube;

namespace EVTADOR.VIRTUi.UI.Configuration
{
    public partial class ScaleControl : ChildListBoxBase, IConfigurationControl
    {
        /// <summary>
        /// One logger per type, shared by every instance; each method logs entry and exit only when
        /// Info level is enabled.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        private static readonly log4net.ILog m_logger = log4net.LogManager.GetLogger(
                                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region Event Handling
        /// <summary>
        /// Raised by the Calibrate button with the 1-based number of the selected scale, so scale
        /// index 0 is reported as scale 1.
        /// </summary>
        public event EventHandler<CalibrateClickedEventArgs> CalibrateClicked;
        /// <summary>
        /// Raised on every Application.Idle pass, so subscribers are polled many times per second
        /// and should answer quickly by setting EnableCalibration on the args.
        /// </summary>
        public event EventHandler<EnablableCalibrationButtonEventArgs> EnableCalibration;
        /// <summary>
        /// Raised by the temporary zero calibration button, with the same 1-based scale number as
        /// CalibrateClicked.
        /// </summary>
        public event EventHandler<CalibrateClickedEventArgs> TemporaryZeroCalibrationClicked;
        /// <summary>
        /// Raised by the theoretical calibration button, with the same 1-based scale number as
        /// CalibrateClicked.
        /// </summary>
        public event EventHandler<CalibrateClickedEventArgs> TheoreticalCalibrationClicked;
        #endregion

        /// <summary>
        /// Zero-based index of the total scale within ScaleSettings; entries 0 to 3 are the
        /// individual scales whose assignment this one can hold, and scale number 5 maps to this
        /// index.
        /// </summary>
        private const int TOTAL_SCALE_INDEX = 4;
        /// <summary>
        /// Windows message sent when the visual theme changes; WndProc watches for it to redo
        /// theme-dependent colors.
        /// </summary>
        private const Int32 WM_THEMECHANGED = 0x031A;
        /// <summary>
        /// True while LoadData is pushing stored values into controls; every change handler checks
        /// it so that filling a control does not write the same value back or raise validation
        /// errors.
        /// </summary>
        private Boolean m_loading;
        /// <summary>
        /// Zero-based index into m_settingsManager.ScaleSettings for the scale being edited, always
        /// the selected item's ScaleNumber minus one; every handler reads and writes the entry at
        /// this index.
        /// </summary>
        private int m_selectedScaleIndex;
        /// <summary>
        /// Holds the live settings; handlers assign into its ScaleSettings entries directly, so an
        /// accepted edit takes effect in the settings as soon as the handler runs.
        /// </summary>
        private readonly ISettingsManager m_settingsManager;

        /// <summary>
        /// Builds the controls, stores the settings manager, hooks the idle handler and then loads
        /// data. InitializeControls must run before LoadScales and LoadData, because LoadData
        /// selects list entries by their exact text and those lists are filled in
        /// InitializeControls.
        /// </summary>
        public ScaleControl(ISettingsManager settingsManager) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering ScaleControl"); }

            try {
                // Runs before the null check, so the designer controls exist even when the
                // constructor then throws.
                InitializeComponent();

                // A null manager is rejected here, before any method that indexes into
                // ScaleSettings runs.
                if (settingsManager == null) {
                    throw new ArgumentNullException("settingsManager can not be null.");
                }

                // remember things.
                m_settingsManager = settingsManager;

                // hook up our idle handler for enabling/disabling of buttons.
                Application.Idle += new EventHandler(Application_Idle);

                // prepare stuff.
                InitializeControls();

                // do the actual population.
                LoadScales();
                // LoadScales has already selected the first item, and that selection's handler has
                // called LoadData once, so this call loads the same scale a second time.
                LoadData();
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting ScaleControl"); }
            }
        }

        #region Event Handler
        /// <summary>
        /// Raises CalibrateClicked; with no subscribers nothing happens. Derived classes can
        /// override this to act before or instead of the event.
        /// </summary>
        protected virtual void OnCalibrateClicked(CalibrateClickedEventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering OnCalibrateClicked"); }

            try {
                if (CalibrateClicked != null) {
                    CalibrateClicked(this, e);
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting OnCalibrateClicked"); }
            }
        }

        /// <summary>
        /// Raises EnableCalibration so a subscriber can fill in the args; with no subscribers the
        /// args keep the state they were constructed with.
        /// </summary>
        protected virtual void OnEnableCalibration(EnablableCalibrationButtonEventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering OnEnableCalibration"); }

            try {
                if (EnableCalibration != null) {
                    EnableCalibration(this, e);
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting OnEnableCalibration"); }
            }
        }

        /// <summary>
        /// Raises TemporaryZeroCalibrationClicked; with no subscribers nothing happens.
        /// </summary>
        protected virtual void OnTemporaryZeroCalibrationClicked(CalibrateClickedEventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering OnTemporaryZeroCalibrationClicked"); }

            try {
                if (TemporaryZeroCalibrationClicked != null) {
                    TemporaryZeroCalibrationClicked(this, e);
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting OnTemporaryZeroCalibrationClicked"); }
            }
        }

        /// <summary>
        /// Raises TheoreticalCalibrationClicked; with no subscribers nothing happens.
        /// </summary>
        protected virtual void OnTheoreticalCalibrationClicked(CalibrateClickedEventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering OnTheoreticalCalibrationClicked"); }

            try {
                if (TheoreticalCalibrationClicked != null) {
                    TheoreticalCalibrationClicked(this, e);
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting OnTheoreticalCalibrationClicked"); }
            }
        }
        #endregion

        /// <summary>
        /// Intercepts the theme-changed message so the formatting tab background follows the new
        /// theme; all other messages pass through unchanged.
        /// </summary>
        protected override void WndProc(ref Message m) {
            if (m.Msg == WM_THEMECHANGED) {
                FixupThemedUIElements();
                // The result is set to zero to mark the message handled, but the message is still
                // passed to the base class below so its own theme handling also runs.
                m.Result = System.IntPtr.Zero;
            }

            // Called for every message, including the theme message after the fixup above.
            base.WndProc(ref m);
        }

        #region Event Handlees
        /// <summary>
        /// Runs each time the application's message queue empties. Dispose in the designer part
        /// removes this handler from the static Application.Idle event, which would otherwise keep
        /// the control referenced after disposal.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e) {
            // tell the parent if we need to enable/disable various buttons, then set their state.
            var args = new EnablableCalibrationButtonEventArgs();
            OnEnableCalibration(args);

            // All three calibration buttons share one flag, so the parent cannot enable one
            // without the others.
            calibrateButton.Enabled = args.EnableCalibration;
            temporaryZeroCalibrateButton.Enabled = args.EnableCalibration;
            theoreticalCalibrateButton.Enabled = args.EnableCalibration;
        }

        /// <summary>
        /// Rebuilds the selected scale's AssignedScales from the list selection, with scale numbers
        /// 1-based. The first selected scale becomes the reference and each later one must match
        /// its primary decimal point, display divisions and units. Example: scales 1 and 3 are
        /// selected, 1 is added, and 3 is then compared with ScaleSettings[0].
        /// </summary>
        private void assignedScalesList_SelectedIndexChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering assignedScalesList_SelectedIndexChanged"); }

            try {
                // LoadData sets selections with SetSelected while this flag is set, so the rebuild
                // runs only for user clicks.
                if (!m_loading) {
                    // The list is rebuilt from scratch on every change, so items the user
                    // deselected drop out and no scale number is added twice.
                    m_settingsManager.ScaleSettings[m_selectedScaleIndex].AssignedScales.Clear();
                    for (int i = 0; i < assignedScalesList.Items.Count; i++) {
                        if (assignedScalesList.GetSelected(i)) {
                            var scale = (ScaleSettings)assignedScalesList.Items[i];
                            // The first selected item has nothing to compare against, so it is
                            // added without checks and becomes the reference.
                            if (m_settingsManager.ScaleSettings[m_selectedScaleIndex].AssignedScales.Count == 0) {
                                m_settingsManager.ScaleSettings[m_selectedScaleIndex].AssignedScales.Add(scale.ScaleNumber);
                            }
                            else {
                                // AssignedScales[0] is a 1-based scale number, so one is
                                // subtracted to get the index of the reference scale's settings.
                                var compareTo = m_settingsManager.ScaleSettings[m_settingsManager.ScaleSettings[m_selectedScaleIndex].AssignedScales[0] - 1];
                                // check the primary settings when the total scale is the selected scale.
                                // check the other settings when the scale selected is attempting to be the "Total" scale.
                                if (scale.PrimaryDecimalPoint != compareTo.PrimaryDecimalPoint
                                        || scale.PrimaryDisplayDivisions != compareTo.PrimaryDisplayDivisions
                                        || scale.PrimaryUnits != compareTo.PrimaryUnits) {
                                    MessageBox.Show(this, "Cannot form a total scale, the primary decimal point,count-by and units for the scale do not match.", Application.ProductName,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    // On a mismatch the whole assignment is discarded, not just
                                    // the offending scale, so the total scale ends with no
                                    // assigned scales.
                                    m_settingsManager.ScaleSettings[m_selectedScaleIndex].AssignedScales.Clear();
                                    // Clearing the visible selection keeps the list in step with
                                    // the now-empty AssignedScales; any re-entry this causes finds
                                    // no selected items and leaves the list empty.
                                    assignedScalesList.SelectedItems.Clear();
                                    return;
                                }
                                else {
                                    m_settingsManager.ScaleSettings[m_selectedScaleIndex].AssignedScales.Add(scale.ScaleNumber);
                                }
                            }
                        }
                    }
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting assignedScalesList_SelectedIndexChanged"); }
            }
        }

        /// <summary>
        /// Reports the selected scale as a 1-based number, so index 2 is sent as scale 3.
        /// </summary>
        private void calibrateButton_Click(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering calibrateButton_Click"); }

            try {
                OnCalibrateClicked(new CalibrateClickedEventArgs(m_selectedScaleIndex + 1));
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting calibrateButton_Click"); }
            }
        }

        /// <summary>
        /// On leaving the box, replaces whatever was typed with the stored value, discarding
        /// invalid text. Setting Text fires TextChanged, which parses the stored value and clears
        /// the error if that value is in range.
        /// </summary>
        private void calibrationMultiplier_Leave(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering calibrationMultiplier_Leave"); }

            try {
                calibrationMultiplier.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].CalibrationMultiplier.ToString(CultureInfo.CurrentCulture);
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting calibrationMultiplier_Leave"); }
            }
        }

        /// <summary>
        /// Parses the text with the current culture, to match how LoadData writes it. Values from 0
        /// to 10 inclusive are stored; anything else shows an error and leaves the stored value
        /// unchanged.
        /// </summary>
        private void calibrationMultiplier_TextChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering calibrationMultiplier_TextChanged"); }

            try {
                if (!m_loading) {
                    float calibrationMultiplierAsFloat;
                    // NumberStyles.Float accepts surrounding whitespace, a leading sign, a decimal
                    // separator and an exponent, but not group separators, so "1,000" fails where
                    // comma is the group separator.
                    if (float.TryParse(calibrationMultiplier.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out calibrationMultiplierAsFloat)) {
                        // Both ends are inclusive: 0 and 10 are accepted, while -0.1 and 10.01 are
                        // flagged and not stored.
                        if (calibrationMultiplierAsFloat < 0.0f || calibrationMultiplierAsFloat > 10.0) {
                            errorProvider.SetError(calibrationMultiplier, Resources.InvalidValue);
                        }
                        else {
                            errorProvider.SetError(calibrationMultiplier, "");
                            m_settingsManager.ScaleSettings[m_selectedScaleIndex].CalibrationMultiplier = calibrationMultiplierAsFloat;
                        }
                    }
                    else {
                        errorProvider.SetError(calibrationMultiplier, Resources.InvalidValue);
                    }
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting calibrationMultiplier_TextChanged"); }
            }
        }

        /// <summary>
        /// Maps the displayed description back to a CalibrationType value by its text, so the list
        /// entries must match the enum descriptions exactly.
        /// </summary>
        private void calibrationTypeList_SelectedIndexChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering calibrationTypeList_SelectedIndexChanged"); }

            try {
                if (!m_loading) {
                    // Only the types LoadData put in the list can be chosen: TwoPoint alone for a
                    // single-cell scale, otherwise Calmatch, SectionMatch or TwoPoint.
                    m_settingsManager.ScaleSettings[m_selectedScaleIndex].CalType
                        = (CalibrationType)EdpEnumDescriptionAttribute.FindEnumValue(calibrationTypeList.Text, typeof(CalibrationType));
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting calibrationTypeList_SelectedIndexChanged"); }
            }
        }

        /// <summary>
        /// Restores the stored calibration weight when focus leaves, discarding any invalid text;
        /// the TextChanged this triggers clears the error again.
        /// </summary>
        private void calibrationWeight_Leave(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering calibrationWeight_Leave"); }

            try {
                calibrationWeight.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].CalibrationWeightValue.ToString(CultureInfo.CurrentCulture);
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting calibrationWeight_Leave"); }
            }
        }

        /// <summary>
        /// Accepts weights from 0 to 1000000 inclusive, parsed with the current culture; an
        /// unparsable or out-of-range entry sets an error and keeps the stored weight.
        /// </summary>
        private void calibrationWeight_TextChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering calibrationWeight_TextChanged"); }

            try {
                if (!m_loading) {
                    float calibrationWeightValueAsFloat;

                    if (float.TryParse(calibrationWeight.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out calibrationWeightValueAsFloat)) {
                        // Example: "250000" is stored, "-5" and "1000001" are flagged. Both limits
                        // are inclusive.
                        if (calibrationWeightValueAsFloat < 0.0f || calibrationWeightValueAsFloat > 1000000.0) {
                            errorProvider.SetError(calibrationWeight, Resources.InvalidValue);
                        }
                        else {
                            errorProvider.SetError(calibrationWeight, "");
                            m_settingsManager.ScaleSettings[m_selectedScaleIndex].CalibrationWeightValue = calibrationWeightValueAsFloat;
                        }
                    }
                    else {
                        errorProvider.SetError(calibrationWeight, Resources.InvalidValue);
                    }
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting calibrationWeight_TextChanged"); }
            }
        }

        /// <summary>
        /// Passes the raw text to the settings with no parsing here; the box itself is set to
        /// integer-only, non-negative validation in InitializeControls, and this handler stores the
        /// text whether or not that validation flagged it.
        /// </summary>
        private void clcTextBox_TextChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering clcTextBox_TextChanged"); }

            try {
                if (!m_loading) {
                    // setter does validation.
                    m_settingsManager.ScaleSettings[m_selectedScaleIndex].ConcentratedLoadCapacity = clcTextBox.Text;
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting clcTextBox_TextChanged"); }
            }
        }

        /// <summary>
        /// Converts the selected list text back to a DigitalFilters value; the list holds the
        /// descriptions of Light, Medium and Heavy.
        /// </summary>
        private void digitalFilterList_SelectedIndexChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering digitalFilterList_SelectedIndexChanged"); }

            try {
                if (!m_loading) {
                    m_settingsManager.ScaleSettings[m_selectedScaleIndex].FilterSensitivity
                        = (DigitalFilters)EdpEnumDescriptionAttribute.FindEnumValue(digitalFilterList.Text, typeof(DigitalFilters));
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting digitalFilterList_SelectedIndexChanged"); }
            }
        }

        /// <summary>
        /// Converts the selected threshold text back to a FilterThresholds value, using the same
        /// description text that InitializeControls put into the list.
        /// </summary>
        private void filterThresholdList_SelectedIndexChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering filterThresholdList_SelectedIndexChanged"); }

            try {
                if (!m_loading) {
                    m_settingsManager.ScaleSettings[m_selectedScaleIndex].FilterThreshold
                        = (FilterThresholds)EdpEnumDescriptionAttribute.FindEnumValue(filterThresholdList.Text, typeof(FilterThresholds));
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting filterThresholdList_SelectedIndexChanged"); }
            }
        }

        /// <summary>
        /// Sets the formatting tab control's background for the current theme mode. It runs once
        /// from InitializeControls and again from WndProc whenever the theme changes.
        /// </summary>
        private void FixupThemedUIElements() {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering FixupThemedUIElements"); }

            try {
                if (XPThemeManager.RenderWithThemes) {
                    // Use a transparent background to pull in the themed background colors
                    // from our container.
                    formattingTabs.BackColor = Color.Transparent;
                }
                else {
                    // Use the standard 3d based control color...
                    formattingTabs.BackColor = SystemColors.Control;
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting FixupThemedUIElements"); }
            }
        }

        /// <summary>
        /// Stores the graduation count as an int; the editor is an integer editor with a six-digit
        /// input mask, so typed values stay between 0 and 999999.
        /// </summary>
        private void graduationsTextBox_ValueChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering graduationsTextBox_ValueChanged"); }

            try {
                if (!m_loading) {
                    // The editor's Value is cast to int, which relies on NumericType being Integer
                    // as set in InitializeControls.
                    m_settingsManager.ScaleSettings[m_selectedScaleIndex].Grads = (int)graduationsTextBox.Value;
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting graduationsTextBox_ValueChanged"); }
            }
        }
        #endregion

        /// <summary>
        /// Fills the fixed choice lists with enum descriptions and tightens the numeric editors.
        /// Every list handler later maps the selected text back with FindEnumValue, so each entry
        /// here must be the exact description of its enum member; the order only sets display
        /// order.
        /// </summary>
        private void InitializeControls() {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering InitializeControls"); }

            try {
                // Applies the theme-dependent colors once at start-up, since WndProc only reacts
                // to later theme changes.
                FixupThemedUIElements();

                // Populate the tare functions.
                tareFunctionList.BeginUpdate();
                try {
                    tareFunctionList.Items.Clear();
                    // Items are added as description strings rather than enum values, which is why
                    // LoadData selects them with FindStringExact.
                    tareFunctionList.Items.Add(EdpEnumDescriptionAttribute.FromMember(TareFunctions.Both));
                    tareFunctionList.Items.Add(EdpEnumDescriptionAttribute.FromMember(TareFunctions.None));
                    tareFunctionList.Items.Add(EdpEnumDescriptionAttribute.FromMember(TareFunctions.PushButton));
                    tareFunctionList.Items.Add(EdpEnumDescriptionAttribute.FromMember(TareFunctions.Keyed));
                }
                finally {
                    tareFunctionList.EndUpdate();
                }

                // Populate the overload ranges.
                overloadList.BeginUpdate();
                try {
                    overloadList.Items.Clear();
                    overloadList.Items.Add(EdpEnumDescriptionAttribute.FromMember(OverloadRanges.FullScalePlusTwoPercent));
                    overloadList.Items.Add(EdpEnumDescriptionAttribute.FromMember(OverloadRanges.FullScalePlusOneDivision));
                    overloadList.Items.Add(EdpEnumDescriptionAttribute.FromMember(OverloadRanges.FullScalePlusNineDivisions));
                    overloadList.Items.Add(EdpEnumDescriptionAttribute.FromMember(OverloadRanges.FullScale));
                }
                finally {
                    overloadList.EndUpdate();
                }
                
                // Populate the filter's list.
                digitalFilterList.BeginUpdate();
                try {
                    digitalFilterList.Items.Clear();
                    digitalFilterList.Items.Add(EdpEnumDescriptionAttribute.FromMember(DigitalFilters.Light));
                    digitalFilterList.Items.Add(EdpEnumDescriptionAttribute.FromMember(DigitalFilters.Medium));
                    digitalFilterList.Items.Add(EdpEnumDescriptionAttribute.FromMember(DigitalFilters.Heavy));
                }
                finally {
                    digitalFilterList.EndUpdate();
                }

                // Populate the filter's list.
                filterThresholdList.BeginUpdate();
                try {
                    filterThresholdList.Items.Clear();
                    filterThresholdList.Items.Add(EdpEnumDescriptionAttribute.FromMember(FilterThresholds.None));
                    filterThresholdList.Items.Add(EdpEnumDescriptionAttribute.FromMember(FilterThresholds.Ten));
                    filterThresholdList.Items.Add(EdpEnumDescriptionAttribute.FromMember(FilterThresholds.Twenty));
                    filterThresholdList.Items.Add(EdpEnumDescriptionAttribute.FromMember(FilterThresholds.Thirty));
                    filterThresholdList.Items.Add(EdpEnumDescriptionAttribute.FromMember(FilterThresholds.Fifty));
                    filterThresholdList.Items.Add(EdpEnumDescriptionAttribute.FromMember(FilterThresholds.OneHundred));
                    filterThresholdList.Items.Add(EdpEnumDescriptionAttribute.FromMember(FilterThresholds.OneHundredFifty));
                    filterThresholdList.Items.Add(EdpEnumDescriptionAttribute.FromMember(FilterThresholds.TwoHundred));
                    filterThresholdList.Items.Add(EdpEnumDescriptionAttribute.FromMember(FilterThresholds.TwoHundredFifty));
                    filterThresholdList.Items.Add(EdpEnumDescriptionAttribute.FromMember(FilterThresholds.FiveHundred));
                    filterThresholdList.Items.Add(EdpEnumDescriptionAttribute.FromMember(FilterThresholds.OneThousand));
                    filterThresholdList.Items.Add(EdpEnumDescriptionAttribute.FromMember(FilterThresholds.TwoThousandFiveHundred));
                    filterThresholdList.Items.Add(EdpEnumDescriptionAttribute.FromMember(FilterThresholds.FiveThousand));
                    filterThresholdList.Items.Add(EdpEnumDescriptionAttribute.FromMember(FilterThresholds.SevenThousandFiveHundred));
                    filterThresholdList.Items.Add(EdpEnumDescriptionAttribute.FromMember(FilterThresholds.TenThousand));
                    filterThresholdList.Items.Add(EdpEnumDescriptionAttribute.FromMember(FilterThresholds.TwelveThousandFiveHundred));
                    filterThresholdList.Items.Add(EdpEnumDescriptionAttribute.FromMember(FilterThresholds.FifteenThousand));
                }
                finally {
                    filterThresholdList.EndUpdate();
                }



                // Populate the regulatory lists.
                regulatoryModeList.BeginUpdate();
                try {
                    regulatoryModeList.Items.Clear();
                    regulatoryModeList.Items.Add(EdpEnumDescriptionAttribute.FromMember(RegulatoryModes.NTEP));
                    regulatoryModeList.Items.Add(EdpEnumDescriptionAttribute.FromMember(RegulatoryModes.Canada));
                    regulatoryModeList.Items.Add(EdpEnumDescriptionAttribute.FromMember(RegulatoryModes.OIML));
                    regulatoryModeList.Items.Add(EdpEnumDescriptionAttribute.FromMember(RegulatoryModes.None));
                }
                finally {
                    regulatoryModeList.EndUpdate();
                }

                // do a bit more here.
                graduationsTextBox.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Integer;
                // These settings override the designer's mask values when the control is built,
                // which shortens the input mask to six digits.
                graduationsTextBox.MaskClipMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
                graduationsTextBox.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
                // Six input digits limit typed values to 999999, below the editor's MaxValue of
                // 1000000.
                graduationsTextBox.MaskInput = "nnnnnn";

                // Attaching the shared error provider lets the box show its own validation errors
                // next to the field, alongside the handler-set errors on the other fields.
                clcTextBox.ErrorProvider = errorProvider;
                clcTextBox.AllowNegative = false;
                // Overrides the designer value, which allowed decimals, so concentrated load
                // capacity now accepts whole numbers only.
                clcTextBox.IntegerOnly = true;
                clcTextBox.ValidateOnChange = true;

                secCapTextBox.ErrorProvider = errorProvider;
                secCapTextBox.AllowNegative = false;
                secCapTextBox.IntegerOnly = true;
                secCapTextBox.ValidateOnChange = true;
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting InitializeControls"); }
            }
        }

        /// <summary>
        /// Switches editing to the scale behind the chosen list item. ScaleNumber is 1-based, so
        /// scale 5 gives index 4, the total scale. When nothing is selected, or the item is not an
        /// ImageListBoxItem, the previous scale stays active.
        /// </summary>
        private void itemsList_SelectedIndexChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering itemsList_SelectedIndexChanged"); }

            try {
                // Clearing the list in LoadScales can fire this with no selection, which this
                // check skips.
                if (itemsList.SelectedItems.Count > 0) {
                    ImageListBoxItem selectedItem = itemsList.SelectedItem as ImageListBoxItem;

                    if (selectedItem != null) {
                        // Each list item wraps the ScaleSettings object itself, so the index comes
                        // from that object and not from the item's position in the list, which
                        // skips scales with no cells.
                        m_selectedScaleIndex = ((ScaleSettings)selectedItem.Item).ScaleNumber - 1;

                        // Visibility and enabled state are set before values are loaded, so
                        // LoadData's writes go into controls already set up for this kind of
                        // scale.
                        UpdateUIBasedOnScaleIndex();
                        LoadData();
                    }
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting itemsList_SelectedIndexChanged"); }
            }
        }

        /// <summary>
        /// Puts the stored first linear count back into the box on leave, discarding any invalid
        /// text; the resulting TextChanged clears the error for an in-range stored value.
        /// </summary>
        private void linearCounts1_Leave(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering linearCounts1_Leave"); }

            try {
                linearCounts1.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].LinearCounts1.ToString(CultureInfo.CurrentCulture);
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting linearCounts1_Leave"); }
            }
        }

        /// <summary>
        /// Parses the first linear point's count as a whole number; values from 0 to 16777216
        /// inclusive are stored, anything else flags the box and keeps the stored count.
        /// </summary>
        private void linearCounts1_TextChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering linearCounts1_TextChanged"); }

            try {
                if (!m_loading) {
                    int linearCounts1AsInt;

                    // NumberStyles.Integer allows surrounding whitespace and a leading sign only,
                    // so "1.5" or "1,000" fail to parse and show the error.
                    if (int.TryParse(linearCounts1.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out linearCounts1AsInt)) {
                        // Example: "0" and "16777216" are stored; "16777217" or "-1" show the
                        // error.
                        if (linearCounts1AsInt < 0 || linearCounts1AsInt > 16777216) {
                            errorProvider.SetError(linearCounts1, Resources.InvalidValue);
                        }
                        else {
                            errorProvider.SetError(linearCounts1, "");
                            m_settingsManager.ScaleSettings[m_selectedScaleIndex].LinearCounts1 = linearCounts1AsInt;
                        }
                    }
                    else {
                        errorProvider.SetError(linearCounts1, Resources.InvalidValue);
                    }
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting linearCounts1_TextChanged"); }
            }
        }

        /// <summary>
        /// Restores the stored second linear count on leave, as for the first point.
        /// </summary>
        private void linearCounts2_Leave(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering linearCounts2_Leave"); }

            try {
                linearCounts2.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].LinearCounts2.ToString(CultureInfo.CurrentCulture);
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting linearCounts2_Leave"); }
            }
        }

        /// <summary>
        /// Same rules as the first count: whole number from 0 to 16777216 inclusive, stored into
        /// LinearCounts2.
        /// </summary>
        private void linearCounts2_TextChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering linearCounts2_TextChanged"); }

            try {
                if (!m_loading) {
                    int linearCounts2AsInt;

                    if (int.TryParse(linearCounts2.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out linearCounts2AsInt)) {
                        if (linearCounts2AsInt < 0 || linearCounts2AsInt > 16777216) {
                            errorProvider.SetError(linearCounts2, Resources.InvalidValue);
                        }
                        else {
                            errorProvider.SetError(linearCounts2, "");
                            m_settingsManager.ScaleSettings[m_selectedScaleIndex].LinearCounts2 = linearCounts2AsInt;
                        }
                    }
                    else {
                        errorProvider.SetError(linearCounts2, Resources.InvalidValue);
                    }
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting linearCounts2_TextChanged"); }
            }
        }

        /// <summary>
        /// Restores the stored third linear count on leave.
        /// </summary>
        private void linearCounts3_Leave(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering linearCounts3_Leave"); }

            try {
                linearCounts3.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].LinearCounts3.ToString(CultureInfo.CurrentCulture);
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting linearCounts3_Leave"); }
            }
        }

        /// <summary>
        /// Same integer parsing and 0 to 16777216 range as the other counts, stored into
        /// LinearCounts3.
        /// </summary>
        private void linearCounts3_TextChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering linearCounts3_TextChanged"); }

            try {
                if (!m_loading) {
                    int linearCounts3AsInt;

                    if (int.TryParse(linearCounts3.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out linearCounts3AsInt)) {
                        if (linearCounts3AsInt < 0 || linearCounts3AsInt > 16777216) {
                            errorProvider.SetError(linearCounts3, Resources.InvalidValue);
                        }
                        else {
                            errorProvider.SetError(linearCounts3, "");
                            m_settingsManager.ScaleSettings[m_selectedScaleIndex].LinearCounts3 = linearCounts3AsInt;
                        }
                    }
                    else {
                        errorProvider.SetError(linearCounts3, Resources.InvalidValue);
                    }
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting linearCounts3_TextChanged"); }
            }
        }

        /// <summary>
        /// Restores the stored fourth linear count on leave.
        /// </summary>
        private void linearCounts4_Leave(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering linearCounts4_Leave"); }

            try {
                linearCounts4.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].LinearCounts4.ToString(CultureInfo.CurrentCulture);
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting linearCounts4_Leave"); }
            }
        }

        /// <summary>
        /// Same integer parsing and 0 to 16777216 range as the other counts, stored into
        /// LinearCounts4.
        /// </summary>
        private void linearCounts4_TextChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering linearCounts4_TextChanged"); }

            try {
                if (!m_loading) {
                    int linearCounts4AsInt;

                    if (int.TryParse(linearCounts4.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out linearCounts4AsInt)) {
                        if (linearCounts4AsInt < 0 || linearCounts4AsInt > 16777216) {
                            errorProvider.SetError(linearCounts4, Resources.InvalidValue);
                        }
                        else {
                            errorProvider.SetError(linearCounts4, "");
                            m_settingsManager.ScaleSettings[m_selectedScaleIndex].LinearCounts4 = linearCounts4AsInt;
                        }
                    }
                    else {
                        errorProvider.SetError(linearCounts4, Resources.InvalidValue);
                    }
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting linearCounts4_TextChanged"); }
            }
        }

        /// <summary>
        /// Restores the stored fifth linear count on leave.
        /// </summary>
        private void linearCounts5_Leave(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering linearCounts5_Leave"); }

            try {
                linearCounts5.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].LinearCounts5.ToString(CultureInfo.CurrentCulture);
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting linearCounts5_Leave"); }
            }
        }

        /// <summary>
        /// Same integer parsing and 0 to 16777216 range as the other counts, stored into
        /// LinearCounts5.
        /// </summary>
        private void linearCounts5_TextChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering linearCounts5_TextChanged"); }

            try {
                if (!m_loading) {
                    int linearCounts5AsInt;

                    if (int.TryParse(linearCounts5.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out linearCounts5AsInt)) {
                        if (linearCounts5AsInt < 0 || linearCounts5AsInt > 16777216) {
                            errorProvider.SetError(linearCounts5, Resources.InvalidValue);
                        }
                        else {
                            errorProvider.SetError(linearCounts5, "");
                            m_settingsManager.ScaleSettings[m_selectedScaleIndex].LinearCounts5 = linearCounts5AsInt;
                        }
                    }
                    else {
                        errorProvider.SetError(linearCounts5, Resources.InvalidValue);
                    }
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting linearCounts5_TextChanged"); }
            }
        }

        /// <summary>
        /// Puts the stored first linear weight back on leave, formatted with the current culture,
        /// so the text always matches what TextChanged parses.
        /// </summary>
        private void linearWeight1_Leave(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering linearWeight1_Leave"); }

            try {
                linearWeight1.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].LinearWeight1.ToString(CultureInfo.CurrentCulture);
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting linearWeight1_Leave"); }
            }
        }

        /// <summary>
        /// Parses the first linear point's weight as a float. Unlike the counts, weights may be
        /// negative: any value from -999999 to 999999 inclusive is stored.
        /// </summary>
        private void linearWeight1_TextChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering linearWeight1_TextChanged"); }

            try {
                if (!m_loading) {
                    float linearWeight1AsFloat;

                    if (float.TryParse(linearWeight1.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out linearWeight1AsFloat)) {
                        // Example: "-500.5" is stored, "1000000" is flagged. An unparsable entry
                        // also sets the error.
                        if (linearWeight1AsFloat < -999999.0 || linearWeight1AsFloat > 999999.0) {
                            errorProvider.SetError(linearWeight1, Resources.InvalidValue);
                        }
                        else {
                            errorProvider.SetError(linearWeight1, "");
                            m_settingsManager.ScaleSettings[m_selectedScaleIndex].LinearWeight1 = linearWeight1AsFloat;
                        }
                    }
                    else {
                        errorProvider.SetError(linearWeight1, Resources.InvalidValue);
                    }
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting linearWeight1_TextChanged"); }
            }
        }

        /// <summary>
        /// Restores the stored second linear weight on leave.
        /// </summary>
        private void linearWeight2_Leave(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering linearWeight2_Leave"); }

            try {
                linearWeight2.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].LinearWeight2.ToString(CultureInfo.CurrentCulture);
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting linearWeight2_Leave"); }
            }
        }

        /// <summary>
        /// Same float parsing and -999999 to 999999 range as the first weight, stored into
        /// LinearWeight2.
        /// </summary>
        private void linearWeight2_TextChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering linearWeight2_TextChanged"); }

            try {
                if (!m_loading) {
                    float linearWeight2AsFloat;

                    if (float.TryParse(linearWeight2.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out linearWeight2AsFloat)) {
                        if (linearWeight2AsFloat < -999999.0 || linearWeight2AsFloat > 999999.0) {
                            errorProvider.SetError(linearWeight2, Resources.InvalidValue);
                        }
                        else {
                            errorProvider.SetError(linearWeight2, "");
                            m_settingsManager.ScaleSettings[m_selectedScaleIndex].LinearWeight2 = linearWeight2AsFloat;
                        }
                    }
                    else {
                        errorProvider.SetError(linearWeight2, Resources.InvalidValue);
                    }
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting linearWeight2_TextChanged"); }
            }
        }

        /// <summary>
        /// Restores the stored third linear weight on leave.
        /// </summary>
        private void linearWeight3_Leave(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering linearWeight3_Leave"); }

            try {
                linearWeight3.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].LinearWeight3.ToString(CultureInfo.CurrentCulture);
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting linearWeight3_Leave"); }
            }
        }

        /// <summary>
        /// Same float parsing and range as the other weights, stored into LinearWeight3.
        /// </summary>
        private void linearWeight3_TextChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering linearWeight3_TextChanged"); }

            try {
                if (!m_loading) {
                    float linearWeight3AsFloat;

                    if (float.TryParse(linearWeight3.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out linearWeight3AsFloat)) {
                        if (linearWeight3AsFloat < -999999.0 || linearWeight3AsFloat > 999999.0) {
                            errorProvider.SetError(linearWeight3, Resources.InvalidValue);
                        }
                        else {
                            errorProvider.SetError(linearWeight3, "");
                            m_settingsManager.ScaleSettings[m_selectedScaleIndex].LinearWeight3 = linearWeight3AsFloat;
                        }
                    }
                    else {
                        errorProvider.SetError(linearWeight3, Resources.InvalidValue);
                    }
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting linearWeight3_TextChanged"); }
            }
        }

        /// <summary>
        /// Restores the stored fourth linear weight on leave.
        /// </summary>
        private void linearWeight4_Leave(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering linearWeight4_Leave"); }

            try {
                linearWeight4.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].LinearWeight4.ToString(CultureInfo.CurrentCulture);
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting linearWeight4_Leave"); }
            }
        }

        /// <summary>
        /// Same float parsing and range as the other weights, stored into LinearWeight4.
        /// </summary>
        private void linearWeight4_TextChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering linearWeight4_TextChanged"); }

            try {
                if (!m_loading) {
                    float linearWeight4AsFloat;

                    if (float.TryParse(linearWeight4.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out linearWeight4AsFloat)) {
                        if (linearWeight4AsFloat < -999999.0 || linearWeight4AsFloat > 999999.0) {
                            errorProvider.SetError(linearWeight4, Resources.InvalidValue);
                        }
                        else {
                            errorProvider.SetError(linearWeight4, "");
                            m_settingsManager.ScaleSettings[m_selectedScaleIndex].LinearWeight4 = linearWeight4AsFloat;
                        }
                    }
                    else {
                        errorProvider.SetError(linearWeight4, Resources.InvalidValue);
                    }
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting linearWeight4_TextChanged"); }
            }
        }

        /// <summary>
        /// Restores the stored fifth linear weight on leave.
        /// </summary>
        private void linearWeight5_Leave(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering linearWeight5_Leave"); }

            try {
                linearWeight5.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].LinearWeight5.ToString(CultureInfo.CurrentCulture);
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting linearWeight5_Leave"); }
            }
        }

        /// <summary>
        /// Same float parsing and range as the other weights, stored into LinearWeight5.
        /// </summary>
        private void linearWeight5_TextChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering linearWeight5_TextChanged"); }

            try {
                if (!m_loading) {
                    float linearWeight5AsFloat;
                    if (float.TryParse(linearWeight5.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out linearWeight5AsFloat)) {
                        if (linearWeight5AsFloat < -999999.0 || linearWeight5AsFloat > 999999.0) {
                            errorProvider.SetError(linearWeight5, Resources.InvalidValue);
                        }
                        else {
                            errorProvider.SetError(linearWeight5, "");
                            m_settingsManager.ScaleSettings[m_selectedScaleIndex].LinearWeight5 = linearWeight5AsFloat;
                        }
                    }
                    else {
                        errorProvider.SetError(linearWeight5, Resources.InvalidValue);
                    }
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting linearWeight5_TextChanged"); }
            }
        }

        /// <summary>
        /// Copies every setting of the scale at m_selectedScaleIndex into the controls. Lists are
        /// selected by exact description text, so a stored value whose description is not in a list
        /// leaves that list with SelectedIndex -1 and no selection.
        /// </summary>
        private void LoadData() {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering LoadDataImpl"); }

            try {
                // Set first so the change events raised by the assignments below do not write back
                // into the settings or flag errors.
                m_loading = true;

                // Free Format
                // Free Format - Primary
                primaryDecimalPointList.SelectedIndex
                    = primaryDecimalPointList.FindStringExact(EdpEnumDescriptionAttribute.FromMember(m_settingsManager.ScaleSettings[m_selectedScaleIndex].PrimaryDecimalPoint));
                primaryDisplayDivisionList.SelectedIndex
                    = primaryDisplayDivisionList.FindStringExact(EdpEnumDescriptionAttribute.FromMember(m_settingsManager.ScaleSettings[m_selectedScaleIndex].PrimaryDisplayDivisions));

                // The units lists are cleared and refilled on every load, replacing the designer's
                // fixed text items with enum descriptions before the stored units are selected.
                primaryUnitsList.BeginUpdate();
                primaryUnitsList.Items.Clear();
                primaryUnitsList.Items.Add(EdpEnumDescriptionAttribute.FromMember(UnitsTypes.LB));
                primaryUnitsList.Items.Add(EdpEnumDescriptionAttribute.FromMember(UnitsTypes.KG));
                primaryUnitsList.Items.Add(EdpEnumDescriptionAttribute.FromMember(UnitsTypes.OZ));
                primaryUnitsList.Items.Add(EdpEnumDescriptionAttribute.FromMember(UnitsTypes.TN));
                primaryUnitsList.Items.Add(EdpEnumDescriptionAttribute.FromMember(UnitsTypes.T));
                primaryUnitsList.Items.Add(EdpEnumDescriptionAttribute.FromMember(UnitsTypes.G));
                primaryUnitsList.Items.Add(EdpEnumDescriptionAttribute.FromMember(UnitsTypes.None));
                primaryUnitsList.SelectedIndex
                    = primaryUnitsList.FindStringExact(EdpEnumDescriptionAttribute.FromMember(m_settingsManager.ScaleSettings[m_selectedScaleIndex].PrimaryUnits));
                primaryUnitsList.EndUpdate();

                // Free Format - Secondary
                secondaryUnitsList.BeginUpdate();
                secondaryUnitsList.Items.Clear();
                secondaryUnitsList.Items.Add(EdpEnumDescriptionAttribute.FromMember(UnitsTypes.LB));
                secondaryUnitsList.Items.Add(EdpEnumDescriptionAttribute.FromMember(UnitsTypes.KG));
                secondaryUnitsList.Items.Add(EdpEnumDescriptionAttribute.FromMember(UnitsTypes.OZ));
                secondaryUnitsList.Items.Add(EdpEnumDescriptionAttribute.FromMember(UnitsTypes.TN));
                secondaryUnitsList.Items.Add(EdpEnumDescriptionAttribute.FromMember(UnitsTypes.T));
                secondaryUnitsList.Items.Add(EdpEnumDescriptionAttribute.FromMember(UnitsTypes.G));
                secondaryUnitsList.Items.Add(EdpEnumDescriptionAttribute.FromMember(UnitsTypes.None));
                secondaryUnitsList.SelectedIndex
                    = secondaryUnitsList.FindStringExact(EdpEnumDescriptionAttribute.FromMember(m_settingsManager.ScaleSettings[m_selectedScaleIndex].SecondaryUnits));
                secondaryUnitsList.EndUpdate();
                secondaryDecimalPointList.SelectedIndex
                    = secondaryDecimalPointList.FindStringExact(EdpEnumDescriptionAttribute.FromMember(m_settingsManager.ScaleSettings[m_selectedScaleIndex].SecondaryDecimalPoint));
                secondaryDisplayDivisionList.SelectedIndex
                    = secondaryDisplayDivisionList.FindStringExact(EdpEnumDescriptionAttribute.FromMember(m_settingsManager.ScaleSettings[m_selectedScaleIndex].SecondaryDisplayDivisions));
                // Written while loading, so the multiplier is shown as stored and not recomputed
                // from the units.
                secondaryMultiplier.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].SecondaryMultiplier.ToString(CultureInfo.CurrentCulture);

                // Misc 
                txtPlatformName.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].Name;
                clcTextBox.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].ConcentratedLoadCapacity;
                secCapTextBox.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].SectionCapacity;
                // Setting Value raises ValueChanged, which m_loading keeps from writing back.
                graduationsTextBox.Value = m_settingsManager.ScaleSettings[m_selectedScaleIndex].Grads;
                tareFunctionList.SelectedIndex = tareFunctionList.FindStringExact(EdpEnumDescriptionAttribute.FromMember(m_settingsManager.ScaleSettings[m_selectedScaleIndex].TareFunction));
                overloadList.SelectedIndex = overloadList.FindStringExact(EdpEnumDescriptionAttribute.FromMember(m_settingsManager.ScaleSettings[m_selectedScaleIndex].Overload));
                motionBand.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].MotionBand.ToString(CultureInfo.CurrentCulture);
                zeroTracking.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].ZeroTrackBand.ToString(CultureInfo.CurrentCulture);
                zeroRange.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].ZeroRange.ToString(CultureInfo.CurrentCulture);

                // Filtering
                digitalFilterList.SelectedIndex = digitalFilterList.FindStringExact(EdpEnumDescriptionAttribute.FromMember(m_settingsManager.ScaleSettings[m_selectedScaleIndex].FilterSensitivity));
                filterThresholdList.SelectedIndex = filterThresholdList.FindStringExact(EdpEnumDescriptionAttribute.FromMember(m_settingsManager.ScaleSettings[m_selectedScaleIndex].FilterThreshold));

                // Regulatory
                regulatoryModeList.SelectedIndex = regulatoryModeList.FindStringExact(EdpEnumDescriptionAttribute.FromMember(m_settingsManager.ScaleSettings[m_selectedScaleIndex].RegulatoryAgency));

                // Calibration
                calibrationTypeList.BeginUpdate();
                try {
                    calibrationTypeList.Items.Clear();
                    // A scale with exactly one assigned cell is offered only TwoPoint; any other
                    // cell count, zero included, gets all three types.
                    if (m_settingsManager.ScaleSettings[m_selectedScaleIndex].AssignedCells.Count == 1) {
                        calibrationTypeList.Items.Add(EdpEnumDescriptionAttribute.FromMember(CalibrationType.TwoPoint));
                    }
                    else {
                        calibrationTypeList.Items.Add(EdpEnumDescriptionAttribute.FromMember(CalibrationType.Calmatch));
                        calibrationTypeList.Items.Add(EdpEnumDescriptionAttribute.FromMember(CalibrationType.SectionMatch));
                        calibrationTypeList.Items.Add(EdpEnumDescriptionAttribute.FromMember(CalibrationType.TwoPoint));
                    }
                }
                finally {
                    calibrationTypeList.EndUpdate();
                }

                // If the stored type is not among the types just listed, for example Calmatch on a
                // one-cell scale, no entry is selected.
                calibrationTypeList.SelectedIndex = calibrationTypeList.FindStringExact(EdpEnumDescriptionAttribute.FromMember(m_settingsManager.ScaleSettings[m_selectedScaleIndex].CalType));

                // if we are doing the total scale, load up the assigned scales as well.
                if (m_selectedScaleIndex == TOTAL_SCALE_INDEX) {
                    // The assigned-scale choices are rebuilt only for the total scale; for other
                    // scales the list keeps its old contents and is hidden by
                    // UpdateUIBasedOnScaleIndex.
                    assignedScalesList.Items.Clear();

                    for (int i = 0; i < TOTAL_SCALE_INDEX; i++) {
                        if (m_settingsManager.ScaleSettings[i].AssignedCells.Count > 0) {
                            int index = assignedScalesList.Items.Add(m_settingsManager.ScaleSettings[i]);
                            // Scale numbers in AssignedScales are 1-based, so entry i is selected
                            // when i + 1 is present. Example: AssignedScales {1, 3} selects the
                            // entries for ScaleSettings[0] and [2].
                            if (m_settingsManager.ScaleSettings[m_selectedScaleIndex].AssignedScales.Contains(i + 1)) {
                                assignedScalesList.SetSelected(index, true);
                            }
                        }
                    }
                }

                // Simulated Cell
                simulatedCellList.BeginUpdate();
                try {
                   simulatedCellList.Items.Clear();
                   // NONE is always the first choice, followed by each assigned cell number as
                   // text in the order AssignedCells holds them.
                   simulatedCellList.Items.Add(EdpEnumDescriptionAttribute.FromMember(SimulatedCell.NONE));

                    foreach (int cell in m_settingsManager.ScaleSettings[m_selectedScaleIndex].AssignedCells) {
                        simulatedCellList.Items.Add(cell.ToString(CultureInfo.CurrentCulture));
                    }

                    // Selection needs the stored SimulatedCell's description to equal one of the
                    // strings above exactly; otherwise nothing is selected.
                    simulatedCellList.SelectedIndex = simulatedCellList.FindStringExact(EdpEnumDescriptionAttribute.FromMember(m_settingsManager.ScaleSettings[m_selectedScaleIndex].SimulatedCell));
                }
                finally {
                    simulatedCellList.EndUpdate();
                }

                // Enable Streaming
                enableStreamingCheckBox.Checked = m_settingsManager.ScaleSettings[m_selectedScaleIndex].EnableStreaming;

                zeroCoefficient.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].ZeroCoefficient.ToString(CultureInfo.CurrentCulture);
                calibrationWeight.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].CalibrationWeightValue.ToString(CultureInfo.CurrentCulture);
                spanCoefficient.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].SpanCoefficient.ToString(CultureInfo.CurrentCulture);
                temporaryZero.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].TemporaryZero.ToString(CultureInfo.CurrentCulture);
                calibrationMultiplier.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].CalibrationMultiplier.ToString(CultureInfo.CurrentCulture);

                linearWeight1.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].LinearWeight1.ToString(CultureInfo.CurrentCulture);
                linearWeight2.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].LinearWeight2.ToString(CultureInfo.CurrentCulture);
                linearWeight3.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].LinearWeight3.ToString(CultureInfo.CurrentCulture);
                linearWeight4.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].LinearWeight4.ToString(CultureInfo.CurrentCulture);
                linearWeight5.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].LinearWeight5.ToString(CultureInfo.CurrentCulture);

                linearCounts1.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].LinearCounts1.ToString(CultureInfo.CurrentCulture);
                linearCounts2.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].LinearCounts2.ToString(CultureInfo.CurrentCulture);
                linearCounts3.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].LinearCounts3.ToString(CultureInfo.CurrentCulture);
                linearCounts4.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].LinearCounts4.ToString(CultureInfo.CurrentCulture);
                linearCounts5.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].LinearCounts5.ToString(CultureInfo.CurrentCulture);
                // Cleared only after the last control is filled, so every assignment above runs
                // with the guard on.
                m_loading = false;
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting LoadDataImpl"); }
            }
        }

        /// <summary>
        /// Rebuilds the scale list and selects its first entry, which in turn loads that scale
        /// through itemsList_SelectedIndexChanged.
        /// </summary>
        private void LoadScales() {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering LoadScales"); }

            try {
                // Populate the list.
                itemsList.BeginUpdate();
                itemsList.Items.Clear();

                ImageListBoxItem item;
                // Only the individual scales with at least one assigned cell are listed; a scale
                // with none is left out of the list.
                for (int i = 0; i < TOTAL_SCALE_INDEX; i++) {
                    if (m_settingsManager.ScaleSettings[i].AssignedCells.Count > 0) {
                        item = new ImageListBoxItem(m_settingsManager.ScaleSettings[i], 0);
                        itemsList.Items.Add(item);
                    }
                }

                // The total scale is added whatever its cells, so the list always holds at least
                // one item and the check below always passes.
                item = new ImageListBoxItem(m_settingsManager.ScaleSettings[TOTAL_SCALE_INDEX], 0);
                itemsList.Items.Add(item);

                itemsList.EndUpdate();

                // Choose the first item by default.
                if (itemsList.Items.Count > 0) {
                    // This raises the selection handler, which sets m_selectedScaleIndex and loads
                    // that scale; any earlier selection is replaced by the first entry.
                    itemsList.SelectedIndex = 0;
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting LoadScales"); }
            }
        }

        /// <summary>
        /// Recomputes the secondary multiplier from the units currently shown in the two unit
        /// lists, not from the stored settings.
        /// </summary>
        private void LoadSecondaryMultiplier() {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering LoadSecondaryMultiplier"); }

            try {
                // Both unit values are read from the displayed text, so the result depends only on
                // the lists' current selections.
                var primaryUnits = (UnitsTypes)EdpEnumDescriptionAttribute.FindEnumValue(primaryUnitsList.Text, typeof(UnitsTypes));
                var secondaryUnits = (UnitsTypes)EdpEnumDescriptionAttribute.FindEnumValue(secondaryUnitsList.Text, typeof(UnitsTypes));

                // When either side is None no conversion is done, and the multiplier box keeps
                // whatever text it already holds.
                if ((primaryUnits != UnitsTypes.None) && (secondaryUnits != UnitsTypes.None)) {
                    // Writing the text raises secondaryMultiplier_TextChanged, which parses and
                    // stores the converted value when not loading.
                    secondaryMultiplier.Text = new UnitsConverter().Convert(primaryUnits, secondaryUnits).ToString(CultureInfo.CurrentCulture);
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting LoadSecondaryMultiplier"); }
            }
        }

        /// <summary>
        /// Restores the stored motion band on leave, discarding any invalid text.
        /// </summary>
        private void motionBand_Leave(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering motionBand_Leave"); }

            try {
                motionBand.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].MotionBand.ToString(CultureInfo.CurrentCulture);
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting motionBand_Leave"); }
            }
        }

        /// <summary>
        /// Motion band must be a whole number from 0 to 999999 inclusive; for example "12" is
        /// stored, while "12.5" fails integer parsing and is flagged.
        /// </summary>
        private void motionBand_TextChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering motionBand_TextChanged"); }

            try {
                if (!m_loading) {
                    int motionBandValueAsInt;
                    if (int.TryParse(motionBand.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out motionBandValueAsInt)) {
                        if (motionBandValueAsInt < 0 || motionBandValueAsInt > 999999) {
                            errorProvider.SetError(motionBand, Resources.InvalidValue);
                        }
                        else {
                            errorProvider.SetError(motionBand, "");
                            m_settingsManager.ScaleSettings[m_selectedScaleIndex].MotionBand = motionBandValueAsInt;
                        }
                    }
                    else {
                        errorProvider.SetError(motionBand, Resources.InvalidValue);
                    }
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting motionBand_TextChanged"); }
            }
        }

        /// <summary>
        /// Converts the chosen overload description back to an OverloadRanges value; the list is
        /// filled with four descriptions in InitializeControls.
        /// </summary>
        private void overloadList_SelectedIndexChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering overloadList_SelectedIndexChanged"); }

            try {
                if (!m_loading) {
                    m_settingsManager.ScaleSettings[m_selectedScaleIndex].Overload
                        = (OverloadRanges)EdpEnumDescriptionAttribute.FindEnumValue(overloadList.Text, typeof(OverloadRanges));
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting overloadList_SelectedIndexChanged"); }
            }
        }

        /// <summary>
        /// Stores the primary decimal point position chosen by its displayed text. For the total
        /// scale this list is disabled, since assigned scales are matched on this value.
        /// </summary>
        private void primaryDecimalPointList_SelectedIndexChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering primaryDecimalPointList_SelectedIndexChanged"); }

            try {
                if (!m_loading) {
                    m_settingsManager.ScaleSettings[m_selectedScaleIndex].PrimaryDecimalPoint
                        = (DecimalPoints)EdpEnumDescriptionAttribute.FindEnumValue(primaryDecimalPointList.Text, typeof(DecimalPoints));
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting primaryDecimalPointList_SelectedIndexChanged"); }
            }
        }

        /// <summary>
        /// Stores the primary display divisions from the chosen text; this is one of the three
        /// values assignedScalesList_SelectedIndexChanged compares between scales.
        /// </summary>
        private void primaryDisplayDivisionList_SelectedIndexChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering primaryDisplayDivisionList_SelectedIndexChanged"); }

            try {
                if (!m_loading) {
                    m_settingsManager.ScaleSettings[m_selectedScaleIndex].PrimaryDisplayDivisions
                        = (DisplayDivisions)EdpEnumDescriptionAttribute.FindEnumValue(primaryDisplayDivisionList.Text, typeof(DisplayDivisions));
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting primaryDisplayDivisionList_SelectedIndexChanged"); }
            }
        }

        /// <summary>
        /// Recomputes the secondary multiplier before storing the new primary units;
        /// LoadSecondaryMultiplier reads the lists' text, so this order does not change the
        /// computed value.
        /// </summary>
        private void primaryUnitsList_SelectedIndexChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering primaryUnitsList_SelectedIndexChanged"); }

            try {
                if (!m_loading) {
                    // For example, changing primary units while secondary units are something
                    // other than None refills the multiplier box, and its TextChanged stores the
                    // converted multiplier.
                    LoadSecondaryMultiplier();
                    m_settingsManager.ScaleSettings[m_selectedScaleIndex].PrimaryUnits
                        = (UnitsTypes)EdpEnumDescriptionAttribute.FindEnumValue(primaryUnitsList.Text, typeof(UnitsTypes));
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting primaryUnitsList_SelectedIndexChanged"); }
            }
        }

        /// <summary>
        /// Maps the selected regulatory mode description back to a RegulatoryModes value and stores
        /// it as RegulatoryAgency.
        /// </summary>
        private void regulatoryModeList_SelectedIndexChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering regulatoryModeList_SelectedIndexChanged"); }

            try {
                if (!m_loading) {
                    m_settingsManager.ScaleSettings[m_selectedScaleIndex].RegulatoryAgency
                        = (RegulatoryModes)EdpEnumDescriptionAttribute.FindEnumValue(regulatoryModeList.Text, typeof(RegulatoryModes));
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting regulatoryModeList_SelectedIndexChanged"); }
            }
        }

        /// <summary>
        /// Like the concentrated load capacity box, passes the raw text to the settings; the box's
        /// own validation, set up in InitializeControls, shows an error beside it.
        /// </summary>
        private void secCapTextBox_TextChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering secCapTextBox_TextChanged"); }

            try {
                if (!m_loading) {
                    // setter does validation.
                    m_settingsManager.ScaleSettings[m_selectedScaleIndex].SectionCapacity = secCapTextBox.Text;
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting secCapTextBox_TextChanged"); }
            }
        }

        private void secondaryDecimalPointList_SelectedIndexChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering secondaryDecimalPointList_SelectedIndexChanged"); }

            try {
                if (!m_loading) {
                    m_settingsManager.ScaleSettings[m_selectedScaleIndex].SecondaryDecimalPoint
                        = (DecimalPoints)EdpEnumDescriptionAttribute.FindEnumValue(secondaryDecimalPointList.Text, typeof(DecimalPoints));
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting secondaryDecimalPointList_SelectedIndexChanged"); }
            }
        }

        private void secondaryDisplayDivisionList_SelectedIndexChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering secondaryDisplayDivisionList_SelectedIndexChanged"); }

            try {
                if (!m_loading) {
                    m_settingsManager.ScaleSettings[m_selectedScaleIndex].SecondaryDisplayDivisions
                        = (DisplayDivisions)EdpEnumDescriptionAttribute.FindEnumValue(secondaryDisplayDivisionList.Text, typeof(DisplayDivisions));
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting secondaryDisplayDivisionList_SelectedIndexChanged"); }
            }
        }

        /// <summary>
        /// Leaving the box recomputes the multiplier from the units, so when both units are set a
        /// hand-typed multiplier is replaced by the converted value; when either is None the typed
        /// value stays.
        /// </summary>
        private void secondaryMultiplier_Leave(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering secondaryMultiplier_Leave"); }

            try {
                // Only writes the box when both units are set, so leaving the box cannot clear a
                // stored multiplier.
                LoadSecondaryMultiplier();
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting secondaryMultiplier_Leave"); }
            }
        }

        /// <summary>
        /// Parses the multiplier with the current culture and leaves range checking to the settings
        /// setter, which signals a bad value by throwing ValueOutOfRangeException.
        /// </summary>
        private void secondaryMultiplier_TextChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering secondaryMultiplier_TextChanged"); }

            try {
                if (!m_loading) {
                    float multiplier;
                    // The current culture is used here to match how the text is written to the box.
                    if (float.TryParse(secondaryMultiplier.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out multiplier)) {
                        try {
                            // The error is cleared only after the setter accepts the value, so a
                            // rejected value keeps the previous stored multiplier and shows the
                            // error.
                            m_settingsManager.ScaleSettings[m_selectedScaleIndex].SecondaryMultiplier = multiplier;
                            errorProvider.SetError(secondaryMultiplier, "");
                        }
                        catch (ValueOutOfRangeException) {
                            // Only this exception type is turned into a field error; any other
                            // exception from the setter is not caught here.
                            errorProvider.SetError(secondaryMultiplier, Resources.InvalidValue);
                        }
                    }
                    else {
                        errorProvider.SetError(secondaryMultiplier, Resources.InvalidValue);
                    }
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting secondaryMultiplier_TextChanged"); }
            }
        }

        /// <summary>
        /// Like the primary units handler, recomputes the multiplier from the two lists and then
        /// stores the new secondary units.
        /// </summary>
        private void secondaryUnitsList_SelectedIndexChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering secondaryUnitsList_SelectedIndexChanged"); }

            try {
                if (!m_loading) {
                    // The computed multiplier goes through the multiplier box's TextChanged, so it
                    // is stored under the same setter rules as typed input.
                    LoadSecondaryMultiplier();
                    m_settingsManager.ScaleSettings[m_selectedScaleIndex].SecondaryUnits
                        = (UnitsTypes)EdpEnumDescriptionAttribute.FindEnumValue(secondaryUnitsList.Text, typeof(UnitsTypes));
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting secondaryUnitsList_SelectedIndexChanged"); }
            }
        }

        /// <summary>
        /// Converts the chosen text, NONE or a cell number, back to a SimulatedCell value through
        /// the enum descriptions and stores it.
        /// </summary>
        private void simulatedCellList_SelectedIndexChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering simulatedCellList_SelectedIndexChanged"); }

            try {
                if (!m_loading) {
                    m_settingsManager.ScaleSettings[m_selectedScaleIndex].SimulatedCell
                        = (SimulatedCell)EdpEnumDescriptionAttribute.FindEnumValue(simulatedCellList.Text, typeof(SimulatedCell));
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting simulatedCellList_SelectedIndexChanged"); }
            }
        }

        /// <summary>
        /// Restores the stored span coefficient on leave, discarding invalid text.
        /// </summary>
        private void spanCoefficient_Leave(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering spanCoefficient_Leave"); }

            try {
                spanCoefficient.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].SpanCoefficient.ToString(CultureInfo.CurrentCulture);
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting spanCoefficient_Leave"); }
            }
        }

        /// <summary>
        /// Span coefficient is a whole number from 0 to 16777216 inclusive, the same range as the
        /// linear counts; values outside it or unparsable text are flagged and not stored.
        /// </summary>
        private void spanCoefficient_TextChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering spanCoefficient_TextChanged"); }

            try {
                if (!m_loading) {
                    int spanCoefficientAsInt;

                    if (int.TryParse(spanCoefficient.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out spanCoefficientAsInt)) {
                        if (spanCoefficientAsInt < 0 || spanCoefficientAsInt > 16777216) {
                            errorProvider.SetError(spanCoefficient, Resources.InvalidValue);
                        }
                        else {
                            errorProvider.SetError(spanCoefficient, "");
                            m_settingsManager.ScaleSettings[m_selectedScaleIndex].SpanCoefficient = spanCoefficientAsInt;
                        }
                    }
                    else {
                        errorProvider.SetError(spanCoefficient, Resources.InvalidValue);
                    }
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting spanCoefficient_TextChanged"); }
            }
        }

        /// <summary>
        /// Maps the selected tare function description back to a TareFunctions value; the four
        /// choices come from InitializeControls.
        /// </summary>
        private void tareFunctionList_SelectedIndexChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering tareFunctionList_SelectedIndexChanged"); }

            try {
                if (!m_loading) {
                    m_settingsManager.ScaleSettings[m_selectedScaleIndex].TareFunction
                        = (TareFunctions)EdpEnumDescriptionAttribute.FindEnumValue(tareFunctionList.Text, typeof(TareFunctions));
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting tareFunctionList_SelectedIndexChanged"); }
            }
        }

        /// <summary>
        /// Restores the stored temporary zero on leave, discarding invalid text.
        /// </summary>
        private void temporaryZero_Leave(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering temporaryZero_Leave"); }

            try {
                temporaryZero.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].TemporaryZero.ToString(CultureInfo.CurrentCulture);
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting temporaryZero_Leave"); }
            }
        }

        /// <summary>
        /// Temporary zero must lie between 0.5 and 2.0 inclusive, parsed as a float with the
        /// current culture.
        /// </summary>
        private void temporaryZero_TextChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering temporaryZero_TextChanged"); }

            try {
                if (!m_loading) {
                    float temporaryZeroValueAsFloat;

                    if (float.TryParse(temporaryZero.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out temporaryZeroValueAsFloat)) {
                        // Example: "1.25" is stored, "0.4" and "2.1" are flagged, and the previous
                        // value is kept.
                        if (temporaryZeroValueAsFloat < 0.5 || temporaryZeroValueAsFloat > 2.0) {
                            errorProvider.SetError(temporaryZero, Resources.InvalidValue);
                        }
                        else {
                            errorProvider.SetError(temporaryZero, "");
                            m_settingsManager.ScaleSettings[m_selectedScaleIndex].TemporaryZero = temporaryZeroValueAsFloat;
                        }
                    }
                    else {
                        errorProvider.SetError(temporaryZero, Resources.InvalidValue);
                    }
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting temporaryZero_TextChanged"); }
            }
        }

        /// <summary>
        /// Reports the selected scale as a 1-based number to the temporary zero calibration
        /// subscribers.
        /// </summary>
        private void temporaryZeroCalibrateButton_Click(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering temporaryZeroCalibrateButton_Click"); }

            try {
                OnTemporaryZeroCalibrationClicked(new CalibrateClickedEventArgs(m_selectedScaleIndex + 1));
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting temporaryZeroCalibrateButton_Click"); }
            }
        }

        /// <summary>
        /// Reports the selected scale as a 1-based number to the theoretical calibration
        /// subscribers.
        /// </summary>
        private void theoreticalCalibrateButton_Click(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering theoreticalCalibrateButton_Click"); }

            try {
                OnTheoreticalCalibrationClicked(new CalibrateClickedEventArgs(m_selectedScaleIndex + 1));
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting theoreticalCalibrateButton_Click"); }
            }
        }

        /// <summary>
        /// Re-reads the stored name on leave, so the box shows exactly what the settings setter
        /// kept after any validation it applies.
        /// </summary>
        private void txtPlatformName_Leave(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering txtPlatformName_Leave"); }

            try {
                txtPlatformName.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].Name;
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting txtPlatformName_Leave"); }
            }
        }

        /// <summary>
        /// Sends each keystroke's text straight to the Name setter, without trimming or checks
        /// here.
        /// </summary>
        private void txtPlatformName_TextChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering txtPlatformName_TextChanged"); }

            try {
                if (!m_loading) {
                    // setter validates the input.
                    m_settingsManager.ScaleSettings[m_selectedScaleIndex].Name = txtPlatformName.Text;
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting txtPlatformName_TextChanged"); }
            }
        }

        /// <summary>
        /// Switches the form between individual-scale and total-scale modes based only on whether
        /// the selected index equals TOTAL_SCALE_INDEX. Controls not set here, such as the name
        /// box, streaming check box, simulated cell list and secondary units list, keep whatever
        /// state they had.
        /// </summary>
        private void UpdateUIBasedOnScaleIndex() {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering UpdateUIBasedOnScaleIndex"); }

            try {
                // The assigned-scale label, list and note are shown only for the total scale,
                // which is the only scale built from other scales.
                assignedScalesLabel.Visible = (m_selectedScaleIndex == TOTAL_SCALE_INDEX);
                assignedScalesList.Visible = (m_selectedScaleIndex == TOTAL_SCALE_INDEX);
                assignedScalesNote.Visible = (m_selectedScaleIndex == TOTAL_SCALE_INDEX);

                // Calibration type and all calibration buttons are hidden for the total scale, so
                // no calibrate event can be raised for it from this control.
                calibrationTypeList.Visible = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);
                calibrationTypeLabel.Visible = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);
                calibrateButton.Visible = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);
                temporaryZeroCalibrateButton.Visible = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);
                theoreticalCalibrateButton.Visible = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);
                groupBox2.Visible = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);

                // General
                graduationsTextBox.Enabled = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);
                // For the total scale these general fields stay visible but read-only, showing the
                // loaded values without allowing edits.
                tareFunctionList.Enabled = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);
                zeroRange.Enabled = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);
                motionBand.Enabled = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);
                zeroTracking.Enabled = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);
                overloadList.Enabled = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);

                // Formatting
                primaryDecimalPointList.Enabled = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);
                // Units stay editable for every scale, unlike decimal point and divisions, so the
                // total scale can still change its primary units.
                primaryUnitsList.Enabled = true;
                primaryDisplayDivisionList.Enabled = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);
                secondaryDecimalPointList.Enabled = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);
                secondaryDisplayDivisionList.Enabled = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);
                secondaryMultiplier.Enabled = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);

                // Filtering
                digitalFilterList.Enabled = m_selectedScaleIndex != TOTAL_SCALE_INDEX;
                filterThresholdList.Enabled = m_selectedScaleIndex != TOTAL_SCALE_INDEX;

                // Regulatory
                regulatoryModeList.Enabled = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);

                // Calibration
                zeroCoefficient.Enabled = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);
                calibrationWeight.Enabled = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);
                spanCoefficient.Enabled = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);
                temporaryZero.Enabled = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);
                calibrationMultiplier.Enabled = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);

                linearCounts1.Enabled = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);
                linearCounts2.Enabled = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);
                linearCounts3.Enabled = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);
                linearCounts4.Enabled = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);
                linearCounts5.Enabled = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);

                linearWeight1.Enabled = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);
                linearWeight2.Enabled = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);
                linearWeight3.Enabled = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);
                linearWeight4.Enabled = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);
                linearWeight5.Enabled = (m_selectedScaleIndex != TOTAL_SCALE_INDEX);

                // Other
                clcTextBox.Enabled = true;
                // Both capacity boxes are enabled in both modes, so the total scale can also edit
                // its capacities.
                secCapTextBox.Enabled = true;
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting UpdateUIBasedOnScaleIndex"); }
            }
        }

        /// <summary>
        /// Restores the stored zero coefficient on leave, discarding any invalid text.
        /// </summary>
        private void zeroCoefficient_Leave(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering zeroCoefficient_Leave"); }

            try {
                zeroCoefficient.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].ZeroCoefficient.ToString(CultureInfo.CurrentCulture);
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting zeroCoefficient_Leave"); }
            }
        }

        /// <summary>
        /// Zero coefficient is a whole number from 0 to 16777216 inclusive, parsed with
        /// NumberStyles.Integer and the current culture.
        /// </summary>
        private void zeroCoefficient_TextChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering zeroCoefficient_TextChanged"); }

            try {
                if (!m_loading) {
                    int zeroCoefficientValueAsInt;
                    if (int.TryParse(zeroCoefficient.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out zeroCoefficientValueAsInt)) {
                        if (zeroCoefficientValueAsInt < 0 || zeroCoefficientValueAsInt > 16777216) {
                            errorProvider.SetError(zeroCoefficient, Resources.InvalidValue);
                        }
                        else {
                            errorProvider.SetError(zeroCoefficient, "");
                            m_settingsManager.ScaleSettings[m_selectedScaleIndex].ZeroCoefficient = zeroCoefficientValueAsInt;
                        }
                    }
                    else {
                        errorProvider.SetError(zeroCoefficient, Resources.InvalidValue);
                    }
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting zeroCoefficient_TextChanged"); }
            }
        }

        /// <summary>
        /// Restores the stored zero range on leave, discarding any invalid text.
        /// </summary>
        private void zeroRange_Leave(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering zeroRange_Leave"); }

            try {
                zeroRange.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].ZeroRange.ToString(CultureInfo.CurrentCulture);
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting zeroRange_Leave"); }
            }
        }

        /// <summary>
        /// Zero range is a float percentage from 0 to 100 inclusive; for example "2.5" is stored
        /// and "150" is flagged.
        /// </summary>
        private void zeroRange_TextChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering zeroRange_TextChanged"); }

            try {
                if (!m_loading) {
                    float zeroRangeValueAsFloat;
                    if (float.TryParse(zeroRange.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out zeroRangeValueAsFloat)) {
                        // Both limits are inclusive, so 0 and 100 are accepted.
                        if (zeroRangeValueAsFloat < 0.0f || zeroRangeValueAsFloat > 100.0f) {
                            errorProvider.SetError(zeroRange, Resources.InvalidValue);
                        }
                        else {
                            errorProvider.SetError(zeroRange, "");
                            m_settingsManager.ScaleSettings[m_selectedScaleIndex].ZeroRange = zeroRangeValueAsFloat;
                        }
                    }
                    else {
                        errorProvider.SetError(zeroRange, Resources.InvalidValue);
                    }
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting zeroRange_TextChanged"); }
            }
        }

        /// <summary>
        /// Restores the stored zero tracking band on leave, discarding any invalid text.
        /// </summary>
        private void zeroTracking_Leave(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering zeroTracking_Leave"); }

            try {
                zeroTracking.Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].ZeroTrackBand.ToString(CultureInfo.CurrentCulture);
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting zeroTracking_Leave"); }
            }
        }

        /// <summary>
        /// Zero tracking is parsed as a float and must be from 0 to 100 inclusive, the same limits
        /// as zero range, before it is stored as ZeroTrackBand.
        /// </summary>
        private void zeroTracking_TextChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering zeroTracking_TextChanged"); }

            try {
                if (!m_loading) {
                    float zeroTrackingValueAsFloat;
                    if (float.TryParse(zeroTracking.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out zeroTrackingValueAsFloat)) {
                        if (zeroTrackingValueAsFloat < 0.0f || zeroTrackingValueAsFloat > 100.0f) {
                            errorProvider.SetError(zeroTracking, Resources.InvalidValue);
                        }
                        else {
                            errorProvider.SetError(zeroTracking, "");
                            m_settingsManager.ScaleSettings[m_selectedScaleIndex].ZeroTrackBand = zeroTrackingValueAsFloat;
                        }
                    }
                    else {
                        errorProvider.SetError(zeroTracking, Resources.InvalidValue);
                    }
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting zeroTracking_TextChanged"); }
            }
        }
        
        /// <summary>
        /// When we are resumed as well as initialized, do the load.
        /// </summary>
        public void RefreshData() {
            // Public entry point for reloading from outside; it repeats the constructor's load
            // sequence against the current settings.
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering LoadData"); }

            try {
                // Rebuilding the list reselects the first entry, so after a refresh the first
                // listed scale is active, not the one chosen before.
                LoadScales();
                LoadData();
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting LoadData"); }
            }
        }

        /// <summary>
        /// Stores the streaming flag for the selected scale; the check box is not disabled for the
        /// total scale, so it can be set there too.
        /// </summary>
        private void enableStreamingCheckBox_CheckedChanged(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering enableStreamingCheckBox_CheckedChanged"); }

            try {
                if (!m_loading) {
                    // The m_loading check above keeps LoadData's own Checked assignment from being
                    // written back.
                    m_settingsManager.ScaleSettings[m_selectedScaleIndex].EnableStreaming = enableStreamingCheckBox.Checked;
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting enableStreamingCheckBox_CheckedChanged"); }
            }
        }
    }
}
