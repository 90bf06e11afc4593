/*
 * Runs a seven-page wizard that calibrates one scale channel of an indicator. It sends text
 * commands through IIndicatorCommunications and lets the operator advance only after each step
 * reports success. The operator picks standard, linear or span-only calibration, enters a test
 * weight, then zeroes and spans the scale; linear mode adds five measurable points, and the chains
 * option adds a re-zero page. Button handlers send commands and set completion flags, ValidatePage
 * handlers read those flags to block Next, and PageExit handlers clear the flag of the following
 * step so it must be redone. NextButtonClick jumps between pages by index to skip steps the chosen
 * mode does not need, and leaving the first page snapshots the current calibration so Cancel can
 * send it back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using EVTADOR.VIRTUi.Communications;
using EVTADOR.VIRTUi.Settings;
using EVTADOR.Windows.Forms;
using WizardWorks;
using ButtonConfiguration = WizardWorks.ButtonConfiguration;
using enumConfigurationType = WizardWorks.enumConfigurationType;
using enumPageType = WizardWorks.enumPageType;

namespace EVTADOR.VIRTUi.UI.Calibration {
    /// <summary>
    /// Form used to calibrate the VIRTUi scale
    /// </summary>
    public class FactoryCalibrationWizard : Form, IFactoryCalibrationWizard, IDialog {
        #region Constants
        /// <summary>
        /// Page indices used with NavigateTo and CurrentPageIndex. They must match the order the
        /// pages are passed to WizardPages.AddRange in InitializeComponent (type, weight, zero,
        /// span, linear, re-zero, finish), or navigation lands on the wrong page.
        /// </summary>
        private const int CALIBRATE_SPAN_PAGE = 3;
        private const int CALIBRATE_ZERO_PAGE = 2;
        private const int CALIBRATION_TYPE_PAGE = 0;
        private const int CALIBRATION_WEIGHT_PAGE = 1;
        private const int FINISH_PAGE = 6;
        private const int LINEAR_POINTS_PAGE = 4;
        private const int RE_ZERO_PAGE = 5;

        #endregion

        #region Fields
        /// <summary>
        /// One logger for the class, named after the declaring type. Every method logs its entry
        /// and exit only when info logging is enabled.
        /// </summary>
        private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IIndicatorCommunications m_communications;
        /// <summary>
        /// Set from the result of a Calibrate Span press and cleared when the zero page is exited.
        /// The span page's ValidatePage blocks Next while it is false.
        /// </summary>
        private bool m_hasCalibratedSpan;
        /// <summary>
        /// Set from the result of calibrateZeroButton_Click and cleared when the first page is
        /// exited, so a new run always needs a fresh zero.
        /// </summary>
        private bool m_hasCalibratedZero;
        /// <summary>
        /// Set from the result of a re-zero. It is cleared on leaving the span page and whenever
        /// NextButtonClick routes to the re-zero page, so that page always needs a fresh press.
        /// </summary>
        private bool m_hasRezeroed;
        /// <summary>
        /// True from the first Calibrate Zero press until NextButtonClick routes to the finish
        /// page. Cancel restores m_oldCalibration only while it is true.
        /// </summary>
        private bool m_isCalibrating;
        /// <summary>
        /// Calibration read from the indicator when the first page is exited. It is null until
        /// then, which also stops Cancel from sending anything.
        /// </summary>
        private CalibrationData m_oldCalibration;
        private readonly ISecurityManager m_securityManager;
        /// <summary>
        /// Zero-based. The constructor subtracts one from the scale number and every command adds
        /// it back, so scale 2 is stored as 1 and sent as SC2.
        /// </summary>
        private int m_selectedScaleIndex;
        private readonly ICalibrationSettings m_settings;
        /// <summary>
        /// Test weight accepted by weightAmountPage_ValidatePage. It is greater than zero once set,
        /// and the span step sends it as WVAL.
        /// </summary>
        private float m_testWeightAmount;

        private WizardWorksControl wizardWorksControl1;
        private WizardWorksPage calibrateZeroPage;
        private WizardWorksPage linearPointsPage;
        private WizardWorksPage finishPage;
        private FactoryCalibrationControl factoryCalibrationControl6;
        private FactoryCalibrationControl factoryCalibrationControl5;
        private FactoryCalibrationControl factoryCalibrationControl4;
        private FactoryCalibrationControl factoryCalibrationControl3;
        private FactoryCalibrationControl factoryCalibrationControl2;
        private Label label3;
        private Label label2;
        private Label label4;
        private Label label5;
        private StatusBar statusBar1;
        private StatusBarPanel statusBarPanel1;
        private StatusBarPanel statusBarPanel2;
        private Button calibrateZeroButton;
        private ImageList imageList1;
        private IContainer components;
        private WizardWorksPage calibrationTypePage;
        private WizardWorksPage weightAmountPage;
        private RadioButton linearCalibrationButton;
        private RadioButton standardCalibrationButton;
        private CheckBox usingChainsCheckBox;
        private TextBox testWeightAmount;
        private Label label6;
        private WizardWorksPage calibrateSpanPage;
        private WizardWorksPage rezeroPage;
        private Button calibrateSpanButton;
        private Button rezeroButton;
        private RadioButton spanOnlyCalibrationButton;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FactoryCalibrationWizard"/> class.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="securityManager">The security manager.</param>
        /// <param name="communications">The communications.</param>
        /// <param name="scaleToCalibrate">The scale to calibrate.</param>
        public FactoryCalibrationWizard(ICalibrationSettings settings, ISecurityManager securityManager, IIndicatorCommunications communications, int scaleToCalibrate) {
            // Entry and exit are logged around a try/finally, so the exit line is written even if
            // initialization throws.
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering FactoryCalibrationWizard");

            try {
                // InitializeComponent runs first because InitializeControls and LoadScale write to
                // the status bar it creates. The dependencies are stored before those two calls
                // because InitializeControls reads m_communications.
                InitializeComponent();

                // Register this form to have its position persisted
                FormPosManager.GetInstance().RegisterForm(this);

                m_settings = settings;
                m_securityManager = securityManager;
                m_communications = communications;
                m_selectedScaleIndex = scaleToCalibrate - 1;
                InitializeControls();
                LoadScale();
            }
            finally {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting FactoryCalibrationWizard");
            }
        }

        #endregion

        #region Methods

        private void calibrateSpanButton_Click(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering calibrateSpanButton_Click");

            try {
                // Transmitting is shown before the sends so the operator sees that a command is in
                // progress.
                SetStatusMessage(Properties.Resources.Transmitting);
                bool result;

                using (new CursorChanger(Cursors.WaitCursor, this)) {
                    // The test weight goes to the indicator first. WSPAN is sent only if WVAL was
                    // accepted, so the span is always taken against the value entered on the
                    // weight page. The float is written in the invariant culture, so the decimal
                    // separator is always '.'. For scale 1 and 25.5, this sends
                    // "SC1.WVAL=25.5\r".
                    var command = string.Format(CultureInfo.InvariantCulture, "SC{0}.WVAL={1}\r", m_selectedScaleIndex + 1, m_testWeightAmount);
                    result = m_communications.SendImmediateCommand(command);
                    if (result) {
                        command = string.Format("SC{0}.WSPAN\r", m_selectedScaleIndex + 1);
                        result = m_communications.SendImmediateCommand(command);

                        if (result) {
                            SetStatusMessage(Properties.Resources.SpanCalibrationComplete);
                        }
                        else {
                            SetStatusMessage(Properties.Resources.SpanCalibrationErrorWSPAN);
                        }
                    }
                    else {
                        SetStatusMessage(Properties.Resources.SpanCalibrationErrorWVAL);
                    }
                }

                // The span page's ValidatePage passes only if both WVAL and WSPAN succeed. On a
                // failure the flag stays false and the operator must press again.
                m_hasCalibratedSpan = result;
            }
            finally {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting calibrateSpanButton_Click");
            }
        }

        private void calibrateSpanPage_PageExit(object sender, WizardPageEventArgs e) {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering calibrateSpanPage_PageExit");

            try {
                // Leaving the span page invalidates any earlier re-zero, so the re-zero step must
                // be repeated after a new span.
                m_hasRezeroed = false;
            }
            finally {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting calibrateSpanPage_PageExit");
            }
        }

        private void calibrateSpanPage_ValidatePage(object sender, WizardPageEventArgs e) {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering calibrateSpanPage_ValidatePage");

            try {
                // make sure they have completed calibration
                e.CancelAction = !m_hasCalibratedSpan;
            }
            finally {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting calibrateSpanPage_ValidatePage");
            }
        }

        private void calibrateZeroButton_Click(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering calibrateZeroButton_Click");

            try {
                // Marked before any command is sent, so a Cancel from here on restores the
                // snapshot taken on the first page, even if this press fails.
                m_isCalibrating = true;

                SetStatusMessage(Properties.Resources.Transmitting);
                bool result;

                using (new CursorChanger(Cursors.WaitCursor, this)) {
                    // send command to disable calibration type            
                    var command = string.Format("SC{0}.CALTYPE=SINGLE\r", m_selectedScaleIndex + 1);
                    result = m_communications.SendImmediateCommand(command);

                    // send commands to clear linearization
                    ClearLinearPoints();

                    // The && short-circuits, so WZERO is sent only if CALTYPE=SINGLE succeeded.
                    // ClearLinearPoints above runs in either case, and its result is not part of
                    // the outcome.
                    command = string.Format("SC{0}.WZERO\r", m_selectedScaleIndex + 1);
                    result = result && m_communications.SendImmediateCommand(command);

                    if (result) {
                        SetStatusMessage(Properties.Resources.ZeroCalibrationComplete);
                    }
                    else {
                        SetStatusMessage(Properties.Resources.ZeroCalibrationErrorWZERO);
                    }

                    // Used to initialize the value of the previous step's weight.. this is used
                    // to prove that we have weight in the machine... if the weight is the same
                    // as the last point (and a currently positive), we don't allow calibration to
                    // be performed. This is supposed to protect against a Cal Stuck condition.
                    factoryCalibrationControl2.PreviousStepWeight = 0;
                }

                // This flag alone unlocks Next on the zero page. The first page's PageExit resets
                // it to false.
                m_hasCalibratedZero = result;
            }
            finally {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting calibrateZeroButton_Click");
            }
        }

        private void calibrateZeroPage_PageExit(object sender, WizardPageEventArgs e) {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering calibrateZeroPage_PageExit");

            try {
                // A new zero invalidates any earlier span, so leaving the zero page forces the
                // span to be calibrated again.
                m_hasCalibratedSpan = false;
            }
            finally {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting calibrateZeroPage_PageExit");
            }
        }


        private void calibrateZeroPage_ValidatePage(object sender, WizardPageEventArgs e) {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering calibrateZeroPage_ValidatePage");

            try {
                // Prevent the transition if the scale is not calibrated
                e.CancelAction = !m_hasCalibratedZero;
            }
            finally {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting calibrateZeroPage_ValidatePage");
            }
        }

        private void calibrationTypePage_ValidatePage(object sender, WizardPageEventArgs e) {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering calibrationTypePage_ValidatePage");

            try {
                // Cancels only when none of the three modes is selected. standardCalibrationButton
                // starts checked in the designer, so this normally passes.
                e.CancelAction = !standardCalibrationButton.Checked && !linearCalibrationButton.Checked && !spanOnlyCalibrationButton.Checked;
            }
            finally {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting calibrationTypePage_ValidatePage");
            }
        }

        private void ClearAllCalibrationWeights() {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering ClearAllCalibrationWeights");

            try {
                foreach (Control control in Controls) {
                    var calCtrl = control as FactoryCalibrationControl;
                    if (calCtrl != null) {
                        calCtrl.Weight = 0;
                        calCtrl.PreviousStepWeight = -1;
                    }
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting ClearAllCalibrationWeights");
            }
        }

        private void ClearAllStatusMessages() {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering ClearAllStatusMessages");

            try {
                foreach (Control control in Controls) {
                    var calCtrl = control as FactoryCalibrationControl;
                    if (calCtrl != null) {
                        calCtrl.Status = "";
                    }
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting ClearAllStatusMessages");
            }
        }

        private void ClearLinearPoints() {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering ClearLinearPoints");

            try {
                // Sends WLIN.C0 for the selected scale and ignores the result. The zero step calls
                // this between CALTYPE and WZERO.
                var command = string.Format("SC{0}.WLIN.C0\r", m_selectedScaleIndex + 1);
                m_communications.SendImmediateCommand(command);
            }
            finally {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting ClearLinearPoints");
            }
        }

        private void DisableAllMeasureButtons() {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering DisableAllMeasureButtons");

            try {
                foreach (Control control in Controls) {
                    var calCtrl = control as FactoryCalibrationControl;
                    if (calCtrl != null) {
                        calCtrl.EnableMeasure = false;
                    }
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting DisableAllMeasureButtons");
            }
        }

        private void factoryCalibrationControl_MeasurePress(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering factoryCalibrationControl_MeasurePress");

            try {
                SetStatusMessage(Properties.Resources.Transmitting);

                bool result;
                // All five point controls share this handler, and sender decides which point index
                // is written: controls 2 to 6 map to points 1 to 5. Any other sender only clears
                // the status bar.
                var factoryCalibrationControl = sender as FactoryCalibrationControl;
                if (factoryCalibrationControl != null) {
                    // Measure is disabled before sending so a second press cannot start while the
                    // commands are running. It is turned back on only if the point fails.
                    factoryCalibrationControl.EnableMeasure = false;

                    using (new CursorChanger(Cursors.WaitCursor, this)) {
                        if (factoryCalibrationControl == factoryCalibrationControl2) {
                            // For scale 1 and an applied weight of 20, this sends
                            // "SC1.WLIN.V1=20\r" and then "SC1.WLIN.C1\r", the second only if the
                            // first succeeded. The weight is formatted with the current culture.
                            var command = string.Format("SC{0}.WLIN.V1={1}\r", m_selectedScaleIndex + 1, factoryCalibrationControl.Weight);
                            result = m_communications.SendImmediateCommand(command);

                            command = string.Format("SC{0}.WLIN.C1\r", m_selectedScaleIndex + 1);
                            result = result && m_communications.SendImmediateCommand(command);

                            factoryCalibrationControl.Status = result ? Properties.Resources.Success : Properties.Resources.Error;
                            factoryCalibrationControl.EnableMeasure = !result;
                            // Passes this point's weight to the next control as its
                            // PreviousStepWeight, whether or not the sends succeeded.
                            factoryCalibrationControl3.PreviousStepWeight = factoryCalibrationControl.Weight;
                        }

                        if (factoryCalibrationControl == factoryCalibrationControl3) {
                            var command = string.Format("SC{0}.WLIN.V2={1}\r", m_selectedScaleIndex + 1, factoryCalibrationControl.Weight);
                            result = m_communications.SendImmediateCommand(command);

                            command = string.Format("SC{0}.WLIN.C2\r", m_selectedScaleIndex + 1);
                            result = result && m_communications.SendImmediateCommand(command);

                            factoryCalibrationControl.Status = result ? Properties.Resources.Success : Properties.Resources.Error;
                            factoryCalibrationControl.EnableMeasure = !result;
                            factoryCalibrationControl4.PreviousStepWeight = factoryCalibrationControl.Weight;
                        }

                        if (factoryCalibrationControl == factoryCalibrationControl4) {
                            var command = string.Format("SC{0}.WLIN.V3={1}\r", m_selectedScaleIndex + 1, factoryCalibrationControl.Weight);
                            result = m_communications.SendImmediateCommand(command);

                            command = string.Format("SC{0}.WLIN.C3\r", m_selectedScaleIndex + 1);
                            result = result && m_communications.SendImmediateCommand(command);

                            factoryCalibrationControl.Status = result ? Properties.Resources.Success : Properties.Resources.Error;
                            factoryCalibrationControl.EnableMeasure = !result;
                            factoryCalibrationControl5.PreviousStepWeight = factoryCalibrationControl.Weight;
                        }

                        if (factoryCalibrationControl == factoryCalibrationControl5) {
                            var command = string.Format("SC{0}.WLIN.V4={1}\r", m_selectedScaleIndex + 1, factoryCalibrationControl.Weight);
                            result = m_communications.SendImmediateCommand(command);

                            command = string.Format("SC{0}.WLIN.C4\r", m_selectedScaleIndex + 1);
                            result = result && m_communications.SendImmediateCommand(command);

                            factoryCalibrationControl.Status = result ? Properties.Resources.Success : Properties.Resources.Error;
                            factoryCalibrationControl.EnableMeasure = !result;
                            factoryCalibrationControl6.PreviousStepWeight = factoryCalibrationControl.Weight;
                        }

                        // The last point has no successor, so no PreviousStepWeight is passed on.
                        if (factoryCalibrationControl == factoryCalibrationControl6) {
                            var command = string.Format("SC{0}.WLIN.V5={1}\r", m_selectedScaleIndex + 1, factoryCalibrationControl.Weight);
                            result = m_communications.SendImmediateCommand(command);

                            command = string.Format("SC{0}.WLIN.C5\r", m_selectedScaleIndex + 1);
                            result = result && m_communications.SendImmediateCommand(command);

                            factoryCalibrationControl.Status = result ? Properties.Resources.Success : Properties.Resources.Error;
                            factoryCalibrationControl.EnableMeasure = !result;
                        }
                    }
                }

                // The status bar is cleared after every press. Each control's own Status shows
                // that point's success or error.
                SetStatusMessage("");
            }
            finally {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting factoryCalibrationControl_MeasurePress");
            }
        }

        /// <summary>
        /// Returns the text after the first '=', an empty string when that text starts with '?', or
        /// the whole input when there is no '='. For example, "SC1.WVAL=25.5" gives "25.5" and
        /// "SC1.WVAL=?" gives "". A null input throws at IndexOf.
        /// </summary>
        private string GetRightSide(string fullResponse) {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering GetRightSide");

            try {
                // find right side of equal sign
                var pos = fullResponse.IndexOf("=");
                if (pos >= 0) {
                    var response = fullResponse.Substring(pos + 1);
                    if (response.StartsWith("?")) {
                        return "";
                    }
                    return response;
                }

                return fullResponse;
            }
            finally {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting GetRightSide");
            }
        }

        private void InitializeControls() {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering InitializeControls");

            try {
                // Verify that we can communicate with the indicator
                if (!m_communications.IsOpen) {
                    SetStatusMessage(Properties.Resources.NoConnection);
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting InitializeControls");
            }
        }

        private void LoadScale() {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering LoadScale");

            try {
                // Resets the point controls, their status text and their Measure buttons, then
                // blanks the status bar, so the constructor starts from an empty state.
                ClearAllCalibrationWeights();
                ClearAllStatusMessages();
                DisableAllMeasureButtons();
                SetStatusMessage("");
            }
            finally {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting LoadScale");
            }
        }

        private void rezeroButton_Click(object sender, EventArgs e) {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering rezeroButton_Click");

            try {
                SetStatusMessage(Properties.Resources.Transmitting);
                bool result;

                using (new CursorChanger(Cursors.WaitCursor, this)) {
                    // The result of REZERO alone decides whether Next is allowed on the re-zero
                    // page.
                    var command = string.Format("SC{0}.REZERO\r", m_selectedScaleIndex + 1);
                    result = m_communications.SendImmediateCommand(command);

                    if (result) {
                        SetStatusMessage(Properties.Resources.RezeroCalibrationComplete);
                    }
                    else {
                        SetStatusMessage(Properties.Resources.RezeroCalibrationError);
                    }
                }

                m_hasRezeroed = result;
            }
            finally {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting rezeroButton_Click");
            }
        }

        private void rezeroPage_ValidatePage(object sender, WizardPageEventArgs e) {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering rezeroPage_ValidatePage");

            try {
                // Prevent the transition if the scale did not rezero
                e.CancelAction = !m_hasRezeroed;
            }
            finally {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting rezeroPage_ValidatePage");
            }
        }

        private void scaleSelectPage_PageExit(object sender, WizardPageEventArgs e) {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering scaleSelectPage_PageExit");

            try {
                // Leaving the first page starts a fresh run: the zero button is re-enabled and the
                // zero flag is cleared, so the zero step must be done again.
                calibrateZeroButton.Enabled = true;
                m_hasCalibratedZero = false;

                // Reads the indicator's current calibration before the zero step changes anything,
                // and Cancel sends this snapshot back. It is replaced each time the first page is
                // exited.
                m_oldCalibration = new CalibrationData(m_selectedScaleIndex + 1, m_communications);
                m_oldCalibration.ReadCalibration();
            }
            finally {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting scaleSelectPage_PageExit");
            }
        }

        private void SetStatusMessage(string message) {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering SetStatusMessage");

            try {
                // Writes to the first, spring-sized panel. statusBarPanel2 is owner-drawn and is
                // not touched here.
                statusBar1.Panels[0].Text = message;
            }
            finally {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting SetStatusMessage");
            }
        }

        private void weightAmountPage_ValidatePage(object sender, WizardPageEventArgs e) {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering weightAmountPage_ValidatePage");

            try {
                // Accepts 1 to 8 characters, parsed as a float in the current culture, and
                // requires a value above zero. "25.5" (or "25,5" where comma is the decimal
                // separator) gives 25.5. "0", "-3", "abc" and the nine-character "123456789" are
                // rejected and leave m_testWeightAmount unchanged.
                if (testWeightAmount.Text.Length > 0 && testWeightAmount.Text.Length < 9) {
                    float val;
                    if (float.TryParse(testWeightAmount.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out val)) {
                        if (val > 0) {
                            m_testWeightAmount = val;
                            e.CancelAction = false;
                            SetStatusMessage("");
                        }
                        else {
                            e.CancelAction = true;
                            SetStatusMessage(Properties.Resources.EnterAValidTestWeightAmount);
                        }
                    }
                    else {
                        e.CancelAction = true;
                        SetStatusMessage(Properties.Resources.EnterAValidTestWeightAmount);
                    }
                }
                else {
                    e.CancelAction = true;
                    SetStatusMessage(Properties.Resources.EnterAValidTestWeightAmount);
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting weightAmountPage_ValidatePage");
            }
        }

        private void wizardWorksControl1_CancelButtonClick(object sender, WizardButtonClickEventArgs e) {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering wizardWorksControl1_CancelButtonClick");

            try {
                // m_isCalibrating is set only by calibrateZeroButton_Click, so a Cancel before any
                // zero press closes without sending the snapshot.
                if (m_isCalibrating && m_oldCalibration != null) {
                    // The communications object is assigned to the snapshot again before it is
                    // sent back.
                    m_oldCalibration.Communications = m_communications;
                    m_oldCalibration.SendCalibration();
                }

                Close();
            }
            finally {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting wizardWorksControl1_CancelButtonClick");
            }
        }

        private void wizardWorksControl1_FinishButtonClick(object sender, WizardButtonClickEventArgs e) {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering wizardWorksControl1_FinishButtonClick");

            try {
                // The null-conditional call skips the audit entry when App.AuditTrail is null. The
                // entry records the current principal's name and uses the same text for every
                // calibration mode.
                App.AuditTrail?.AddEntry(new AuditTrail.AddTextEntryRequest(Properties.Resources.MultiPointCalibrationCompletedSuccessfully, m_securityManager.CurrentPrincipal.Identity.Name));

                // The due date is moved and the settings saved only when AutoAdjustDueDate is on.
                if (m_settings.AutoAdjustDueDate) {
                    m_settings.AdjustDueDate();
                    m_settings.Save();
                }

                Close();
            }
            finally {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting wizardWorksControl1_FinishButtonClick");
            }
        }

        private void wizardWorksControl1_NextButtonClick(object sender, WizardButtonClickEventArgs e) {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering wizardWorksControl1_NextButtonClick");

            try {
                // Each branch that calls NavigateTo or NextPage sets CancelAction, so the wizard
                // does not also apply its own Next step. From the span page the route is: the
                // linear points page in linear mode, otherwise the re-zero page if chains are
                // used, otherwise the finish page.
                if (wizardWorksControl1.CurrentPageIndex == CALIBRATE_SPAN_PAGE) {
                    if (linearCalibrationButton.Checked) {
                        wizardWorksControl1.NavigateTo(LINEAR_POINTS_PAGE);
                        if (factoryCalibrationControl2.CanFocus) {
                            factoryCalibrationControl2.Focus();
                        }
                        e.CancelAction = true;
                    }
                    else {
                        if (usingChainsCheckBox.Checked) {
                            wizardWorksControl1.NavigateTo(RE_ZERO_PAGE);
                            m_hasRezeroed = false;
                            e.CancelAction = true;
                        }
                        else {
                            wizardWorksControl1.NavigateTo(FINISH_PAGE);
                            // Reaching the finish page ends the calibrating state, so a later
                            // Cancel no longer restores the old calibration.
                            m_isCalibrating = false;
                            e.CancelAction = true;
                        }
                    }
                }
                else {
                    if (wizardWorksControl1.CurrentPageIndex == LINEAR_POINTS_PAGE) {
                        if (usingChainsCheckBox.Checked) {
                            // NextPage moves from the linear page (index 4) to the re-zero page
                            // (index 5).
                            wizardWorksControl1.NextPage();
                            m_hasRezeroed = false;
                            e.CancelAction = true;
                        }
                        else {
                            wizardWorksControl1.NavigateTo(FINISH_PAGE);
                            m_isCalibrating = false;
                            e.CancelAction = true;
                        }
                    }
                    else {
                        // Span-only mode skips the zero page (index 2) and goes straight from the
                        // weight page (index 1) to the span page (index 3). In every case not
                        // matched here, the wizard applies its default Next.
                        if (wizardWorksControl1.CurrentPageIndex == CALIBRATION_WEIGHT_PAGE && spanOnlyCalibrationButton.Checked) {
                            wizardWorksControl1.NavigateTo(CALIBRATE_SPAN_PAGE);
                            e.CancelAction = true;
                        }
                    }
                }
            }
            finally {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting wizardWorksControl1_NextButtonClick");
            }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the layout. The order passed to WizardPages.AddRange defines the page indices
        /// used by the constants. The event hookups here connect pages to handlers:
        /// calibrationTypePage's PageExit runs scaleSelectPage_PageExit, and all five point
        /// controls share factoryCalibrationControl_MeasurePress.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FactoryCalibrationWizard));
            this.wizardWorksControl1 = new WizardWorks.WizardWorksControl();
            this.calibrationTypePage = new WizardWorks.WizardWorksPage();
            this.linearCalibrationButton = new System.Windows.Forms.RadioButton();
            this.standardCalibrationButton = new System.Windows.Forms.RadioButton();
            this.weightAmountPage = new WizardWorks.WizardWorksPage();
            this.usingChainsCheckBox = new System.Windows.Forms.CheckBox();
            this.testWeightAmount = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.calibrateZeroPage = new WizardWorks.WizardWorksPage();
            this.calibrateZeroButton = new System.Windows.Forms.Button();
            this.calibrateSpanPage = new WizardWorks.WizardWorksPage();
            this.calibrateSpanButton = new System.Windows.Forms.Button();
            this.linearPointsPage = new WizardWorks.WizardWorksPage();
            this.factoryCalibrationControl6 = new FactoryCalibrationControl();
            this.factoryCalibrationControl5 = new FactoryCalibrationControl();
            this.factoryCalibrationControl4 = new FactoryCalibrationControl();
            this.factoryCalibrationControl3 = new FactoryCalibrationControl();
            this.factoryCalibrationControl2 = new FactoryCalibrationControl();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.rezeroPage = new WizardWorks.WizardWorksPage();
            this.rezeroButton = new System.Windows.Forms.Button();
            this.finishPage = new WizardWorks.WizardWorksPage();
            this.label5 = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.statusBar1 = new System.Windows.Forms.StatusBar();
            this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanel2 = new System.Windows.Forms.StatusBarPanel();
            this.spanOnlyCalibrationButton = new System.Windows.Forms.RadioButton();
            this.wizardWorksControl1.SuspendLayout();
            this.calibrationTypePage.SuspendLayout();
            this.weightAmountPage.SuspendLayout();
            this.calibrateZeroPage.SuspendLayout();
            this.calibrateSpanPage.SuspendLayout();
            this.linearPointsPage.SuspendLayout();
            this.rezeroPage.SuspendLayout();
            this.finishPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).BeginInit();
            this.SuspendLayout();
            // 
            // wizardWorksControl1
            // 
            this.wizardWorksControl1.AccessibleRole = "-1";
            this.wizardWorksControl1.AllowDrop = true;
            this.wizardWorksControl1.BackgroundImage = null;
            this.wizardWorksControl1.CausesValidation = true;
            this.wizardWorksControl1.Controls.Add(this.calibrationTypePage);
            this.wizardWorksControl1.Controls.Add(this.weightAmountPage);
            this.wizardWorksControl1.Controls.Add(this.calibrateZeroPage);
            this.wizardWorksControl1.Controls.Add(this.calibrateSpanPage);
            this.wizardWorksControl1.Controls.Add(this.linearPointsPage);
            this.wizardWorksControl1.Controls.Add(this.rezeroPage);
            this.wizardWorksControl1.Controls.Add(this.finishPage);
            this.wizardWorksControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardWorksControl1.InitialPageIndex = 0;
            this.wizardWorksControl1.Location = new System.Drawing.Point(0, 0);
            this.wizardWorksControl1.Name = "wizardWorksControl1";
            this.wizardWorksControl1.Size = new System.Drawing.Size(546, 392);
            this.wizardWorksControl1.TabIndex = 0;
            this.wizardWorksControl1.WizardButtonFlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.wizardWorksControl1.WizardButtonFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wizardWorksControl1.WizardCancelProperties.ConfirmationMessage = "Are you sure you want to cancel this wizard?";
            this.wizardWorksControl1.WizardCancelProperties.ConfirmOnCancel = true;
            this.wizardWorksControl1.WizardCancelProperties.ConfirmOnFormClose = false;
            this.wizardWorksControl1.WizardCancelProperties.ConfirmWindowTitle = "Confirm Cancel";
            this.wizardWorksControl1.WizardHeading = "Single Cell Scale Calibration";
            this.wizardWorksControl1.WizardHeadingVisible = true;
            this.wizardWorksControl1.WizardImage = ((System.Drawing.Image)(resources.GetObject("wizardWorksControl1.WizardImage")));
            this.wizardWorksControl1.WizardImageStyle = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.wizardWorksControl1.WizardPages.AddRange(new WizardWorks.WizardWorksPage[] {
            this.calibrationTypePage,
            this.weightAmountPage,
            this.calibrateZeroPage,
            this.calibrateSpanPage,
            this.linearPointsPage,
            this.rezeroPage,
            this.finishPage});
            this.wizardWorksControl1.FinishButtonClick += new WizardWorks.WizardWorksControl.FinishButtonClickEventHandler(this.wizardWorksControl1_FinishButtonClick);
            this.wizardWorksControl1.NextButtonClick += new WizardWorks.WizardWorksControl.NextButtonClickEventHandler(this.wizardWorksControl1_NextButtonClick);
            this.wizardWorksControl1.CancelButtonClick += new WizardWorks.WizardWorksControl.CancelButtonClickEventHandler(this.wizardWorksControl1_CancelButtonClick);
            // 
            // calibrationTypePage
            // 
            this.calibrationTypePage.ButtonConfig = new ButtonConfiguration(this.calibrationTypePage, enumConfigurationType.Start, true, true, true, true, false, true, false, true, new System.Drawing.Size(88, 24), WizardWorks.enumSpacingStyle.Standard, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false);
            this.calibrationTypePage.Controls.Add(this.spanOnlyCalibrationButton);
            this.calibrationTypePage.Controls.Add(this.linearCalibrationButton);
            this.calibrationTypePage.Controls.Add(this.standardCalibrationButton);
            this.calibrationTypePage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.calibrationTypePage.Location = new System.Drawing.Point(0, 0);
            this.calibrationTypePage.Name = "calibrationTypePage";
            this.calibrationTypePage.OverrideButtonState = false;
            this.calibrationTypePage.PageHeading = "Select the calibration type. Click 'Next' when complete.";
            this.calibrationTypePage.PageType = enumPageType.Start;
            this.calibrationTypePage.Size = new System.Drawing.Size(546, 392);
            this.calibrationTypePage.SuppressValidation = false;
            this.calibrationTypePage.TabIndex = 9;
            this.calibrationTypePage.PageExit += new WizardWorks.WizardWorksPage.PageExitEventHandler(this.scaleSelectPage_PageExit);
            this.calibrationTypePage.ValidatePage += new WizardWorks.WizardWorksPage.ValidatePageEventHandler(this.calibrationTypePage_ValidatePage);
            // 
            // linearCalibrationButton
            // 
            this.linearCalibrationButton.AutoSize = true;
            this.linearCalibrationButton.Location = new System.Drawing.Point(163, 171);
            this.linearCalibrationButton.Name = "linearCalibrationButton";
            this.linearCalibrationButton.Size = new System.Drawing.Size(210, 17);
            this.linearCalibrationButton.TabIndex = 4;
            this.linearCalibrationButton.TabStop = true;
            this.linearCalibrationButton.Text = "Standard Calibration with Linear Points";
            this.linearCalibrationButton.UseVisualStyleBackColor = true;
            // 
            // standardCalibrationButton
            // 
            this.standardCalibrationButton.AutoSize = true;
            this.standardCalibrationButton.Checked = true;
            this.standardCalibrationButton.Location = new System.Drawing.Point(163, 135);
            this.standardCalibrationButton.Name = "standardCalibrationButton";
            this.standardCalibrationButton.Size = new System.Drawing.Size(123, 17);
            this.standardCalibrationButton.TabIndex = 3;
            this.standardCalibrationButton.TabStop = true;
            this.standardCalibrationButton.Text = "Standard Calibration";
            this.standardCalibrationButton.UseVisualStyleBackColor = true;
            // 
            // weightAmountPage
            // 
            this.weightAmountPage.ButtonConfig = new ButtonConfiguration(this.weightAmountPage, enumConfigurationType.Middle, true, true, true, true, true, true, false, true, new System.Drawing.Size(88, 24), WizardWorks.enumSpacingStyle.Standard, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false);
            this.weightAmountPage.Controls.Add(this.usingChainsCheckBox);
            this.weightAmountPage.Controls.Add(this.testWeightAmount);
            this.weightAmountPage.Controls.Add(this.label6);
            this.weightAmountPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.weightAmountPage.Location = new System.Drawing.Point(0, 0);
            this.weightAmountPage.Name = "weightAmountPage";
            this.weightAmountPage.OverrideButtonState = false;
            this.weightAmountPage.PageHeading = "Enter the amount of test weight used for full span calibration. Click 'Next' when complete.";
            this.weightAmountPage.PageType = enumPageType.Middle;
            this.weightAmountPage.Size = new System.Drawing.Size(546, 392);
            this.weightAmountPage.SuppressValidation = false;
            this.weightAmountPage.TabIndex = 10;
            this.weightAmountPage.ValidatePage += new WizardWorks.WizardWorksPage.ValidatePageEventHandler(this.weightAmountPage_ValidatePage);
            // 
            // usingChainsCheckBox
            // 
            this.usingChainsCheckBox.AutoSize = true;
            this.usingChainsCheckBox.Location = new System.Drawing.Point(183, 195);
            this.usingChainsCheckBox.Name = "usingChainsCheckBox";
            this.usingChainsCheckBox.Size = new System.Drawing.Size(237, 17);
            this.usingChainsCheckBox.TabIndex = 2;
            this.usingChainsCheckBox.Text = "Chains or Hooks are used during calibration.";
            this.usingChainsCheckBox.UseVisualStyleBackColor = true;
            // 
            // testWeightAmount
            // 
            this.testWeightAmount.Location = new System.Drawing.Point(183, 142);
            this.testWeightAmount.Name = "testWeightAmount";
            this.testWeightAmount.Size = new System.Drawing.Size(181, 21);
            this.testWeightAmount.TabIndex = 1;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(180, 126);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(118, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Amount of Test Weight";
            // 
            // calibrateZeroPage
            // 
            this.calibrateZeroPage.ButtonConfig = new ButtonConfiguration(this.calibrateZeroPage, enumConfigurationType.Middle, true, true, true, true, true, true, false, true, new System.Drawing.Size(88, 24), WizardWorks.enumSpacingStyle.Standard, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false);
            this.calibrateZeroPage.Controls.Add(this.calibrateZeroButton);
            this.calibrateZeroPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.calibrateZeroPage.Location = new System.Drawing.Point(0, 0);
            this.calibrateZeroPage.Name = "calibrateZeroPage";
            this.calibrateZeroPage.OverrideButtonState = false;
            this.calibrateZeroPage.PageHeading = "Remove weight from the scale and click 'Calibrate' to calibrate the zero point. Click 'Next' when complete.";
            this.calibrateZeroPage.PageType = enumPageType.Middle;
            this.calibrateZeroPage.Size = new System.Drawing.Size(546, 392);
            this.calibrateZeroPage.SuppressValidation = false;
            this.calibrateZeroPage.TabIndex = 6;
            this.calibrateZeroPage.PageExit += new WizardWorks.WizardWorksPage.PageExitEventHandler(this.calibrateZeroPage_PageExit);
            this.calibrateZeroPage.ValidatePage += new WizardWorks.WizardWorksPage.ValidatePageEventHandler(this.calibrateZeroPage_ValidatePage);
            // 
            // calibrateZeroButton
            // 
            this.calibrateZeroButton.Location = new System.Drawing.Point(144, 164);
            this.calibrateZeroButton.Name = "calibrateZeroButton";
            this.calibrateZeroButton.Size = new System.Drawing.Size(256, 64);
            this.calibrateZeroButton.TabIndex = 0;
            this.calibrateZeroButton.Text = "Calibrate Zero";
            this.calibrateZeroButton.Click += new System.EventHandler(this.calibrateZeroButton_Click);
            // 
            // calibrateSpanPage
            // 
            this.calibrateSpanPage.ButtonConfig = new ButtonConfiguration(this.calibrateSpanPage, enumConfigurationType.Middle, true, true, true, true, true, true, false, true, new System.Drawing.Size(88, 24), WizardWorks.enumSpacingStyle.Standard, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false);
            this.calibrateSpanPage.Controls.Add(this.calibrateSpanButton);
            this.calibrateSpanPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.calibrateSpanPage.Location = new System.Drawing.Point(0, 0);
            this.calibrateSpanPage.Name = "calibrateSpanPage";
            this.calibrateSpanPage.OverrideButtonState = false;
            this.calibrateSpanPage.PageHeading = "Add weight to the scale and click 'Calibrate' to calibrate the span point. Click 'Next' when complete.";
            this.calibrateSpanPage.PageType = enumPageType.Middle;
            this.calibrateSpanPage.Size = new System.Drawing.Size(546, 392);
            this.calibrateSpanPage.SuppressValidation = false;
            this.calibrateSpanPage.TabIndex = 11;
            this.calibrateSpanPage.PageExit += new WizardWorks.WizardWorksPage.PageExitEventHandler(this.calibrateSpanPage_PageExit);
            this.calibrateSpanPage.ValidatePage += new WizardWorks.WizardWorksPage.ValidatePageEventHandler(this.calibrateSpanPage_ValidatePage);
            // 
            // calibrateSpanButton
            // 
            this.calibrateSpanButton.Location = new System.Drawing.Point(145, 164);
            this.calibrateSpanButton.Name = "calibrateSpanButton";
            this.calibrateSpanButton.Size = new System.Drawing.Size(256, 64);
            this.calibrateSpanButton.TabIndex = 1;
            this.calibrateSpanButton.Text = "Calibrate Span";
            this.calibrateSpanButton.Click += new System.EventHandler(this.calibrateSpanButton_Click);
            // 
            // linearPointsPage
            // 
            this.linearPointsPage.ButtonConfig = new ButtonConfiguration(this.linearPointsPage, enumConfigurationType.Middle, true, true, true, true, true, true, false, true, new System.Drawing.Size(88, 24), WizardWorks.enumSpacingStyle.Standard, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false);
            this.linearPointsPage.Controls.Add(this.factoryCalibrationControl6);
            this.linearPointsPage.Controls.Add(this.factoryCalibrationControl5);
            this.linearPointsPage.Controls.Add(this.factoryCalibrationControl4);
            this.linearPointsPage.Controls.Add(this.factoryCalibrationControl3);
            this.linearPointsPage.Controls.Add(this.factoryCalibrationControl2);
            this.linearPointsPage.Controls.Add(this.label3);
            this.linearPointsPage.Controls.Add(this.label2);
            this.linearPointsPage.Controls.Add(this.label4);
            this.linearPointsPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linearPointsPage.Location = new System.Drawing.Point(0, 0);
            this.linearPointsPage.Name = "linearPointsPage";
            this.linearPointsPage.OverrideButtonState = false;
            this.linearPointsPage.PageHeading = resources.GetString("linearPointsPage.PageHeading");
            this.linearPointsPage.PageType = enumPageType.Middle;
            this.linearPointsPage.Size = new System.Drawing.Size(546, 392);
            this.linearPointsPage.SuppressValidation = false;
            this.linearPointsPage.TabIndex = 7;
            // 
            // factoryCalibrationControl6
            // 
            this.factoryCalibrationControl6.EnableEdits = true;
            this.factoryCalibrationControl6.EnableMeasure = false;
            this.factoryCalibrationControl6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.factoryCalibrationControl6.Location = new System.Drawing.Point(8, 232);
            this.factoryCalibrationControl6.Name = "factoryCalibrationControl6";
            this.factoryCalibrationControl6.PreviousStepWeight = 0F;
            this.factoryCalibrationControl6.Size = new System.Drawing.Size(528, 24);
            this.factoryCalibrationControl6.Status = "";
            this.factoryCalibrationControl6.TabIndex = 35;
            this.factoryCalibrationControl6.Weight = 0F;
            this.factoryCalibrationControl6.MeasurePress += new FactoryCalibrationControlMeasurePressEventHandler(this.factoryCalibrationControl_MeasurePress);
            // 
            // factoryCalibrationControl5
            // 
            this.factoryCalibrationControl5.EnableEdits = true;
            this.factoryCalibrationControl5.EnableMeasure = false;
            this.factoryCalibrationControl5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.factoryCalibrationControl5.Location = new System.Drawing.Point(8, 206);
            this.factoryCalibrationControl5.Name = "factoryCalibrationControl5";
            this.factoryCalibrationControl5.PreviousStepWeight = 0F;
            this.factoryCalibrationControl5.Size = new System.Drawing.Size(528, 24);
            this.factoryCalibrationControl5.Status = "";
            this.factoryCalibrationControl5.TabIndex = 34;
            this.factoryCalibrationControl5.Weight = 0F;
            this.factoryCalibrationControl5.MeasurePress += new FactoryCalibrationControlMeasurePressEventHandler(this.factoryCalibrationControl_MeasurePress);
            // 
            // factoryCalibrationControl4
            // 
            this.factoryCalibrationControl4.EnableEdits = true;
            this.factoryCalibrationControl4.EnableMeasure = false;
            this.factoryCalibrationControl4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.factoryCalibrationControl4.Location = new System.Drawing.Point(8, 180);
            this.factoryCalibrationControl4.Name = "factoryCalibrationControl4";
            this.factoryCalibrationControl4.PreviousStepWeight = 0F;
            this.factoryCalibrationControl4.Size = new System.Drawing.Size(528, 24);
            this.factoryCalibrationControl4.Status = "";
            this.factoryCalibrationControl4.TabIndex = 33;
            this.factoryCalibrationControl4.Weight = 0F;
            this.factoryCalibrationControl4.MeasurePress += new FactoryCalibrationControlMeasurePressEventHandler(this.factoryCalibrationControl_MeasurePress);
            // 
            // factoryCalibrationControl3
            // 
            this.factoryCalibrationControl3.EnableEdits = true;
            this.factoryCalibrationControl3.EnableMeasure = false;
            this.factoryCalibrationControl3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.factoryCalibrationControl3.Location = new System.Drawing.Point(8, 154);
            this.factoryCalibrationControl3.Name = "factoryCalibrationControl3";
            this.factoryCalibrationControl3.PreviousStepWeight = 0F;
            this.factoryCalibrationControl3.Size = new System.Drawing.Size(528, 24);
            this.factoryCalibrationControl3.Status = "";
            this.factoryCalibrationControl3.TabIndex = 32;
            this.factoryCalibrationControl3.Weight = 0F;
            this.factoryCalibrationControl3.MeasurePress += new FactoryCalibrationControlMeasurePressEventHandler(this.factoryCalibrationControl_MeasurePress);
            // 
            // factoryCalibrationControl2
            // 
            this.factoryCalibrationControl2.EnableEdits = true;
            this.factoryCalibrationControl2.EnableMeasure = false;
            this.factoryCalibrationControl2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.factoryCalibrationControl2.Location = new System.Drawing.Point(8, 128);
            this.factoryCalibrationControl2.Name = "factoryCalibrationControl2";
            this.factoryCalibrationControl2.PreviousStepWeight = 0F;
            this.factoryCalibrationControl2.Size = new System.Drawing.Size(528, 24);
            this.factoryCalibrationControl2.Status = "";
            this.factoryCalibrationControl2.TabIndex = 31;
            this.factoryCalibrationControl2.Weight = 0F;
            this.factoryCalibrationControl2.MeasurePress += new FactoryCalibrationControlMeasurePressEventHandler(this.factoryCalibrationControl_MeasurePress);
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.SystemColors.Highlight;
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label3.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.label3.Location = new System.Drawing.Point(323, 101);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(213, 22);
            this.label3.TabIndex = 40;
            this.label3.Text = "Status";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.SystemColors.Highlight;
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label2.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.label2.Location = new System.Drawing.Point(8, 101);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(201, 22);
            this.label2.TabIndex = 39;
            this.label2.Text = "Applied Weight";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.SystemColors.Highlight;
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label4.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.label4.Location = new System.Drawing.Point(208, 101);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(116, 22);
            this.label4.TabIndex = 38;
            this.label4.Text = "Calibrate";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // rezeroPage
            // 
            this.rezeroPage.ButtonConfig = new ButtonConfiguration(this.rezeroPage, enumConfigurationType.Middle, true, true, true, true, true, true, false, true, new System.Drawing.Size(88, 24), WizardWorks.enumSpacingStyle.Standard, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false);
            this.rezeroPage.Controls.Add(this.rezeroButton);
            this.rezeroPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rezeroPage.Location = new System.Drawing.Point(0, 0);
            this.rezeroPage.Name = "rezeroPage";
            this.rezeroPage.OverrideButtonState = false;
            this.rezeroPage.PageHeading = "Remove all weight from the scale, including chains and hooks. Click 'Calibrate' to reset zero. Click 'Next' when complete.";
            this.rezeroPage.PageType = enumPageType.Middle;
            this.rezeroPage.Size = new System.Drawing.Size(546, 392);
            this.rezeroPage.SuppressValidation = false;
            this.rezeroPage.TabIndex = 12;
            this.rezeroPage.ValidatePage += new WizardWorks.WizardWorksPage.ValidatePageEventHandler(this.rezeroPage_ValidatePage);
            // 
            // rezeroButton
            // 
            this.rezeroButton.Location = new System.Drawing.Point(145, 164);
            this.rezeroButton.Name = "rezeroButton";
            this.rezeroButton.Size = new System.Drawing.Size(256, 64);
            this.rezeroButton.TabIndex = 1;
            this.rezeroButton.Text = "Re-Zero Calibrate";
            this.rezeroButton.Click += new System.EventHandler(this.rezeroButton_Click);
            // 
            // finishPage
            // 
            this.finishPage.ButtonConfig = new ButtonConfiguration(this.finishPage, enumConfigurationType.Finish, true, true, true, true, true, false, true, true, new System.Drawing.Size(88, 24), WizardWorks.enumSpacingStyle.Standard, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false);
            this.finishPage.Controls.Add(this.label5);
            this.finishPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.finishPage.Location = new System.Drawing.Point(0, 0);
            this.finishPage.Name = "finishPage";
            this.finishPage.OverrideButtonState = false;
            this.finishPage.PageHeading = "Calibration Complete";
            this.finishPage.PageType = enumPageType.Finish;
            this.finishPage.Size = new System.Drawing.Size(546, 392);
            this.finishPage.SuppressValidation = false;
            this.finishPage.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(64, 128);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(416, 80);
            this.label5.TabIndex = 0;
            this.label5.Text = "You have successfully calibrated the platform. Press 'Finish' to exit this wizard.";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            // 
            // statusBar1
            // 
            this.statusBar1.Location = new System.Drawing.Point(0, 392);
            this.statusBar1.Name = "statusBar1";
            this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusBarPanel1,
            this.statusBarPanel2});
            this.statusBar1.ShowPanels = true;
            this.statusBar1.Size = new System.Drawing.Size(546, 24);
            this.statusBar1.SizingGrip = false;
            this.statusBar1.TabIndex = 1;
            this.statusBar1.Text = "statusBar1";
            // 
            // statusBarPanel1
            // 
            this.statusBarPanel1.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.statusBarPanel1.Name = "statusBarPanel1";
            this.statusBarPanel1.Width = 396;
            // 
            // statusBarPanel2
            // 
            this.statusBarPanel2.Name = "statusBarPanel2";
            this.statusBarPanel2.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
            this.statusBarPanel2.Width = 150;
            // 
            // spanOnlyCalibrationButton
            // 
            this.spanOnlyCalibrationButton.AutoSize = true;
            this.spanOnlyCalibrationButton.Location = new System.Drawing.Point(163, 205);
            this.spanOnlyCalibrationButton.Name = "spanOnlyCalibrationButton";
            this.spanOnlyCalibrationButton.Size = new System.Drawing.Size(128, 17);
            this.spanOnlyCalibrationButton.TabIndex = 8;
            this.spanOnlyCalibrationButton.TabStop = true;
            this.spanOnlyCalibrationButton.Text = "Span Only Calibration";
            this.spanOnlyCalibrationButton.UseVisualStyleBackColor = true;
            // 
            // FactoryCalibrationWizard
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(546, 416);
            this.Controls.Add(this.wizardWorksControl1);
            this.Controls.Add(this.statusBar1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FactoryCalibrationWizard";
            this.ShowInTaskbar = false;
            this.Text = "Single Cell Scale Calibration";
            this.wizardWorksControl1.ResumeLayout(false);
            this.calibrationTypePage.ResumeLayout(false);
            this.calibrationTypePage.PerformLayout();
            this.weightAmountPage.ResumeLayout(false);
            this.weightAmountPage.PerformLayout();
            this.calibrateZeroPage.ResumeLayout(false);
            this.calibrateSpanPage.ResumeLayout(false);
            this.linearPointsPage.ResumeLayout(false);
            this.rezeroPage.ResumeLayout(false);
            this.finishPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // components holds the image list created with it, so disposing it along with the base
            // form releases the designer-created resources.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region IDialog Members

        /// <summary>
        /// The explicit IDialog members forward to the form's own methods, so callers holding the
        /// interface get the same behavior as callers using the form directly.
        /// </summary>
        DialogResult IDialog.ShowDialog(IWin32Window parent) {
            return ShowDialog(parent);
        }

        void IDialog.Close() {
            Close();
        }

        void IDialog.Hide() {
            Hide();
        }

        void IDialog.Show() {
            Show();
        }

        bool IDialog.Visible {
            get { return Visible; }
            set { Visible = value; }
        }

        #endregion
    }
}
