/*
 * Runs a Windows Forms wizard that calibrates one scale on an indicator by sending text commands
 * through IIndicatorCommunications. The pages cover calibration type, test weight, zero, span,
 * optional linear points, optional re-zero and finish. Button handlers send commands and store
 * whether they succeeded in boolean flags. ValidatePage handlers read those flags to hold the user
 * on a page until its step has succeeded. NextButtonClick skips pages based on the chosen
 * calibration type and the chains checkbox, and the Finish handler writes an audit entry and can
 * move the calibration due date.
 */
using System;
using System.Windows.Forms;
using log4net;
using EVTADOR.Serial;
using EVTADOR.VIRTUi.Communications;
using EVTADOR.VIRTUi.Settings;
using EVTADOR.Windows.Forms;
using WizardWorks;
using System.Reflection;

namespace EVTADOR.VIRTUi.UI.Calibration
{
    /// <summary>
    /// Modal calibration wizard for a single scale, also exposed through IDialog so callers can
    /// show, hide and close it without the Form type.
    /// </summary>
    public class MultiCalibrationWizard : Form, IMultiCalibrationWizard, IDialog
    {
        /// <summary>
        /// Every handler logs its entry and exit at Info level, but only when Info logging is
        /// enabled.
        /// </summary>
        private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Lets SetStatusMessage post itself back onto the UI thread when it is called from another
        /// thread.
        /// </summary>
        private delegate void SetStatusMessageInvoker(string message);

        /// <summary>
        /// These indices must match the order of pages passed to WizardPages.AddRange in
        /// InitializeComponent, because NextButtonClick compares CurrentPageIndex with them and
        /// passes them to NavigateTo.
        /// </summary>
        private const int CALIBRATION_TYPE_PAGE      = 0;
        private const int CALIBRATION_WEIGHT_PAGE    = 1;
        private const int CALIBRATE_ZERO_PAGE        = 2;
        private const int CALIBRATE_SPAN_PAGE        = 3;
        private const int LINEAR_POINTS_PAGE         = 4;
        private const int RE_ZERO_PAGE               = 5;
        private const int FINISH_PAGE                = 6;

        private readonly ICalibrationSettings m_calibrationSettings;
        private readonly IIndicatorCommunications m_communications;

        /// <summary>
        /// Set by the span button and read by calibrateSpanPage_ValidatePage, so Next stays blocked
        /// until a span command pair succeeds.
        /// </summary>
        private bool m_hasCalibratedSpan;
        /// <summary>
        /// Both the Calibrate Zero button and the Use Last Acquired Zero button set this flag, so
        /// either one satisfies the zero page.
        /// </summary>
        private bool m_hasCalibratedZero;
        /// <summary>
        /// Cleared each time NextButtonClick routes to the re-zero page, so a re-zero done on an
        /// earlier pass does not count.
        /// </summary>
        private bool m_hasRezeroed;

        private readonly ISecurityManager m_securityManager;
        /// <summary>
        /// Zero-based copy of the 1 to 4 scale number; every command adds 1 back, so index 1
        /// produces the prefix "SC2.".
        /// </summary>
        private readonly int m_selectedScaleIndex;

        private readonly ISettingsManager m_settingsManager;
        /// <summary>
        /// Set only when the weight page validates a positive number, and read by the span button
        /// when it builds the WVAL command.
        /// </summary>
        private float m_testWeightAmount;

        private System.ComponentModel.IContainer components;
        private WizardWorksControl wizardWorksControl1;
        private WizardWorksPage calibrationTypePage;
        private RadioButton linearCalibrationButton;
        private RadioButton standardCalibrationButton;
        private WizardWorksPage enterCalibrationWeightPage;
        private CheckBox usingChainsCheckBox;
        private TextBox testWeightAmount;
        private Label label2;
        private WizardWorksPage calibrateZeroPage;
        private Button useLastAcquiredTareButton;
        private Button calibrateZeroButton;
        private WizardWorksPage calibrateSpanPage;
        private Button calibrateSpanButton;
        private WizardWorksPage linearPointsPage;
        private FactoryCalibrationControl factoryCalibrationControl6;
        private FactoryCalibrationControl factoryCalibrationControl5;
        private FactoryCalibrationControl factoryCalibrationControl4;
        private FactoryCalibrationControl factoryCalibrationControl3;
        private FactoryCalibrationControl factoryCalibrationControl2;
        private Label label1;
        private Label label6;
        private Label label7;
        private WizardWorksPage rezeroPage;
        private Button rezeroButton;
        private WizardWorksPage finishPage;
        private Label label5;
        private ImageList imageList1;
        private ErrorProvider errorProvider1;
        private StatusBar statusBar1;
        private StatusBarPanel statusBarPanel1;
        private StatusBarPanel statusBarPanel2;
        private RadioButton spanOnlyCalibrationButton;

        #region Ctor

        public MultiCalibrationWizard(ICalibrationSettings calibrationSettings,
                                      ISecurityManager securityManager,
                                      IIndicatorCommunications communications,
                                      ISettingsManager settingsManager,
                                      int scaleToCalibrate)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering MultiCalibrationWizard");

            try
            {
                // The controls are built and the form is registered with FormPosManager before any
                // argument is checked.
                InitializeComponent();
                FormPosManager.GetInstance().RegisterForm(this);

                if (calibrationSettings == null)
                    throw (new ArgumentNullException("calibrationSettings can not be null."));
                if (securityManager == null)
                    throw (new ArgumentNullException("securityManager can not be null."));
                if (communications == null)
                    throw (new ArgumentNullException("communications can not be null."));
                if (settingsManager == null)
                    throw (new ArgumentNullException("settingsManager can not be null."));
                // Only scale numbers 1 through 4 pass; for example, 3 is stored as index 2 and 0
                // or 5 throws.
                if (scaleToCalibrate <= 0 || scaleToCalibrate > 4)
                    throw (new ArgumentNullException("scaleToCalibrate has to be a valid scale number between 1 and 4."));

                m_calibrationSettings = calibrationSettings;
                m_securityManager = securityManager;
                m_communications = communications;
                m_settingsManager = settingsManager;
                m_selectedScaleIndex = scaleToCalibrate - 1;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting MultiCalibrationWizard");
            }
        }

        #endregion Ctor

        #region Calibration page.

        /// <summary>
        /// Sends the span weight and then the span command for the selected scale, shows the
        /// outcome in the status bar and records it in m_hasCalibratedSpan.
        /// </summary>
        private void calibrateSpanButton_Click(Object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering calibrateSpanButton_Click");

            try
            {
                SetStatusMessage(Properties.Resources.Transmitting);
                bool rc;
                using (new CursorChanger(Cursors.WaitCursor, this))
                {
                    // WSPAN is sent only after WVAL succeeds, so the span always uses the weight
                    // just entered. For example, scale 2 with 500 sends "SC2.WVAL=500\r" and then
                    // "SC2.WSPAN\r". The float is formatted with the invariant culture, so the
                    // decimal separator is always a period.
                    var cmd = string.Format(System.Globalization.CultureInfo.InvariantCulture, "SC{0}.WVAL={1}\r", (m_selectedScaleIndex + 1), m_testWeightAmount);
                    rc = m_communications.SendImmediateCommand(cmd);
                    if (rc)
                    {
                        cmd = string.Format("SC{0}.WSPAN\r", (m_selectedScaleIndex + 1));
                        rc = m_communications.SendImmediateCommand(cmd);
                        if (rc)
                            SetStatusMessage(Properties.Resources.SpanCalibrationComplete);
                        else
                            SetStatusMessage(Properties.Resources.SpanCalibrationErrorWSPAN);
                    }
                    else
                        SetStatusMessage(Properties.Resources.SpanCalibrationErrorWVAL);
                }
                // Taken from the last send, so a failed retry clears a success from an earlier
                // press and blocks Next again.
                m_hasCalibratedSpan = rc;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting calibrateSpanButton_Click");
            }
        }

        /// <summary>
        /// Cancels the move off the span page until m_hasCalibratedSpan is true.
        /// </summary>
        private void calibrateSpanPage_ValidatePage(object sender, WizardPageEventArgs e)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering calibrateSpanPage_ValidatePage");

            try
            {
                e.CancelAction = !m_hasCalibratedSpan;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting calibrateSpanPage_ValidatePage");
            }
        }

        /// <summary>
        /// Switches the scale to two-point calibration, clears its linear points, then captures
        /// zero. For scale 1 the order is "SC1.CALTYPE=2-POINT\r", "SC1.WLIN.C0\r", "SC1.WZERO\r".
        /// </summary>
        private void calibrateZeroButton_Click(Object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering calibrateZeroButton_Click");

            try
            {
                SetStatusMessage(Properties.Resources.Transmitting);
                bool rc;
                using (new CursorChanger(Cursors.WaitCursor, this))
                {
                    var strRemoteCommand = string.Format("SC{0}.CALTYPE=2-POINT\r", (m_selectedScaleIndex + 1));
                    rc = m_communications.SendImmediateCommand(strRemoteCommand);
                    // Runs even when the CALTYPE send failed, and its result does not affect rc.
                    ClearLinearPoints();
                    strRemoteCommand = string.Format("SC{0}.WZERO\r", (m_selectedScaleIndex + 1));
                    // The && short-circuits, so WZERO is sent only if CALTYPE succeeded; both
                    // failures show the same error message.
                    rc = rc && m_communications.SendImmediateCommand(strRemoteCommand);
                    if (rc)
                        SetStatusMessage(Properties.Resources.ZeroCalibrationComplete);
                    else
                        SetStatusMessage(Properties.Resources.ZeroCalibrationErrorCAL0);
                }
                m_hasCalibratedZero = rc;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting calibrateZeroButton_Click");
            }
        }

        /// <summary>
        /// Cancels the move off the zero page until one of the two zero buttons has succeeded.
        /// </summary>
        private void calibrateZeroPage_ValidatePage(object sender, WizardPageEventArgs e)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering calibrateZeroPage_ValidatePage");

            try
            {
                e.CancelAction = !m_hasCalibratedZero;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting calibrateZeroPage_ValidatePage");
            }
        }

        /// <summary>
        /// Sends the WLIN.C0 command for the selected scale and ignores the result. Called only
        /// from the zero button, between CALTYPE and WZERO.
        /// </summary>
        private void ClearLinearPoints()
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering ClearLinearPoints");

            try
            {
                string strRemoteCommand = string.Format("SC{0}.WLIN.C0\r", (m_selectedScaleIndex + 1));
                m_communications.SendImmediateCommand(strRemoteCommand);
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting ClearLinearPoints");
            }
        }

        #endregion Calibration page.

        #region Enter Calibration Weight page.

        /// <summary>
        /// Accepts the test weight only when the text is 1 to 8 characters long, parses as a float
        /// in the current culture, and is greater than zero. Any other input cancels navigation and
        /// shows the same prompt.
        /// </summary>
        private void enterCalibrationWeightPage_ValidatePage(object sender, WizardPageEventArgs e)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering enterCalibrationWeightPage_ValidatePage");

            try
            {
                if (testWeightAmount.Text.Length > 0 && testWeightAmount.Text.Length < 9)
                {
                    float newVal = 0;
                    // Parsed with the user's culture but sent later with the invariant culture.
                    // For example, "12,5" under a comma-decimal culture becomes 12.5, and the span
                    // command then sends "WVAL=12.5".
                    if (float.TryParse(testWeightAmount.Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out newVal))
                    {
                        // Rejects zero and negative values; "0" parses but still fails here.
                        if (newVal > 0)
                        {
                            // Stored only on success, so a rejected entry leaves any earlier
                            // accepted weight in place.
                            m_testWeightAmount = newVal;
                            e.CancelAction = false;
                            // Clears any earlier error prompt from the status bar.
                            SetStatusMessage("");
                        }
                        else
                        {
                            e.CancelAction = true;
                            SetStatusMessage(Properties.Resources.EnterAValidTestWeightAmount);
                        }
                    }
                    else
                    {
                        // Invalid.
                        e.CancelAction = true;
                        SetStatusMessage(Properties.Resources.EnterAValidTestWeightAmount);
                    }
                }
                else
                {
                    e.CancelAction = true;
                    SetStatusMessage(Properties.Resources.EnterAValidTestWeightAmount);
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting enterCalibrationWeightPage_ValidatePage");
            }
        }

        #endregion Enter Calibration Weight page.

        #region Factory Calibration page.

        /// <summary>
        /// Shared MeasurePress handler for the five linear point controls. The sender identifies
        /// the point: control 2 through 6 map to WLIN point 1 through 5. For scale 2, control 4
        /// holding 300 sends "SC2.WLIN.V3=300\r" and then "SC2.WLIN.C3\r". No flag is recorded, so
        /// the linear points page has no ValidatePage check.
        /// </summary>
        private void factoryCalibrationControl_MeasurePress(Object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering factoryCalibrationControl_MeasurePress");

            try
            {
                SetStatusMessage(Properties.Resources.Transmitting);
                bool rc;
                // Any sender that is not a FactoryCalibrationControl skips every send and only
                // clears the status message.
                var factoryCalibrationControl = sender as FactoryCalibrationControl;
                if (factoryCalibrationControl != null)
                {
                    // Disabled before sending so the same point cannot be pressed again while the
                    // commands are in flight; it is enabled again only if the send fails.
                    factoryCalibrationControl.EnableMeasure = false;
                    using (new CursorChanger(Cursors.WaitCursor, this))
                    {
                        if (factoryCalibrationControl == factoryCalibrationControl2)
                        {
                            var strRemoteCommand = string.Format(System.Globalization.CultureInfo.InvariantCulture, "SC{0}.WLIN.V1={1}\r", m_selectedScaleIndex + 1, factoryCalibrationControl.Weight);
                            rc = m_communications.SendImmediateCommand(strRemoteCommand);
                            strRemoteCommand = string.Format("SC{0}.WLIN.C1\r", m_selectedScaleIndex + 1);
                            rc = rc && m_communications.SendImmediateCommand(strRemoteCommand);
                            factoryCalibrationControl.Status = rc ? Properties.Resources.Success : Properties.Resources.Error;
                            factoryCalibrationControl.EnableMeasure = !rc;
                            // Passes this point's weight to the next control whether or not the
                            // send succeeded.
                            factoryCalibrationControl3.PreviousStepWeight = factoryCalibrationControl.Weight;
                        }

                        if (factoryCalibrationControl == factoryCalibrationControl3)
                        {
                            var strRemoteCommand = string.Format(System.Globalization.CultureInfo.InvariantCulture, "SC{0}.WLIN.V2={1}\r", m_selectedScaleIndex + 1, factoryCalibrationControl.Weight);
                            rc = m_communications.SendImmediateCommand(strRemoteCommand);
                            strRemoteCommand = string.Format("SC{0}.WLIN.C2\r", m_selectedScaleIndex + 1);
                            rc = rc && m_communications.SendImmediateCommand(strRemoteCommand);
                            factoryCalibrationControl.Status = rc ? Properties.Resources.Success : Properties.Resources.Error;
                            factoryCalibrationControl.EnableMeasure = !rc;
                            factoryCalibrationControl4.PreviousStepWeight = factoryCalibrationControl.Weight;
                        }

                        if (factoryCalibrationControl == factoryCalibrationControl4)
                        {
                            var strRemoteCommand = string.Format(System.Globalization.CultureInfo.InvariantCulture, "SC{0}.WLIN.V3={1}\r", m_selectedScaleIndex + 1, factoryCalibrationControl.Weight);
                            rc = m_communications.SendImmediateCommand(strRemoteCommand);
                            strRemoteCommand = string.Format("SC{0}.WLIN.C3\r", m_selectedScaleIndex + 1);
                            rc = rc && m_communications.SendImmediateCommand(strRemoteCommand);
                            factoryCalibrationControl.Status = rc ? Properties.Resources.Success : Properties.Resources.Error;
                            factoryCalibrationControl.EnableMeasure = !rc;
                            factoryCalibrationControl5.PreviousStepWeight = factoryCalibrationControl.Weight;
                        }

                        if (factoryCalibrationControl == factoryCalibrationControl5)
                        {
                            var strRemoteCommand = string.Format(System.Globalization.CultureInfo.InvariantCulture, "SC{0}.WLIN.V4={1}\r", m_selectedScaleIndex + 1, factoryCalibrationControl.Weight);
                            rc = m_communications.SendImmediateCommand(strRemoteCommand);
                            strRemoteCommand = string.Format("SC{0}.WLIN.C4\r", m_selectedScaleIndex + 1);
                            rc = rc && m_communications.SendImmediateCommand(strRemoteCommand);
                            factoryCalibrationControl.Status = rc ? Properties.Resources.Success : Properties.Resources.Error;
                            factoryCalibrationControl.EnableMeasure = !rc;
                            factoryCalibrationControl6.PreviousStepWeight = factoryCalibrationControl.Weight;
                        }

                        // The last point has no following control, so no PreviousStepWeight is
                        // passed on.
                        if (factoryCalibrationControl == factoryCalibrationControl6)
                        {
                            var strRemoteCommand = string.Format(System.Globalization.CultureInfo.InvariantCulture, "SC{0}.WLIN.V5={1}\r", m_selectedScaleIndex + 1, factoryCalibrationControl.Weight);
                            rc = m_communications.SendImmediateCommand(strRemoteCommand);
                            strRemoteCommand = string.Format("SC{0}.WLIN.C5\r", m_selectedScaleIndex + 1);
                            rc = rc && m_communications.SendImmediateCommand(strRemoteCommand);
                            factoryCalibrationControl.Status = rc ? Properties.Resources.Success : Properties.Resources.Error;
                            factoryCalibrationControl.EnableMeasure = !rc;
                        }
                    }
                }

                // Clears the Transmitting message; the result of each point is shown in that
                // control's own Status instead.
                SetStatusMessage("");
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting factoryCalibrationControl_MeasurePress");
            }
        }

        #endregion Factory Calibration page.

        #region Re-Zero page.

        /// <summary>
        /// Sends the REZERO command for the selected scale, reports the outcome and records it in
        /// m_hasRezeroed.
        /// </summary>
        private void rezeroButton_Click(Object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering rezeroButton_Click");

            try
            {
                SetStatusMessage(Properties.Resources.Transmitting);
                bool rc;
                using (new CursorChanger(Cursors.WaitCursor, this))
                {
                    string strRemoteCommand = string.Format("SC{0}.REZERO\r", m_selectedScaleIndex + 1);
                    rc = m_communications.SendImmediateCommand(strRemoteCommand);
                    if (rc)
                        SetStatusMessage(Properties.Resources.RezeroCalibrationComplete);
                    else
                        SetStatusMessage(Properties.Resources.RezeroCalibrationError);
                }
                m_hasRezeroed = rc;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting rezeroButton_Click");
            }
        }

        /// <summary>
        /// Cancels the move off the re-zero page until a re-zero command has succeeded since this
        /// page was last entered.
        /// </summary>
        private void rezeroPage_ValidatePage(object sender, WizardPageEventArgs e)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering rezeroPage_ValidatePage");

            try
            {
                e.CancelAction = !m_hasRezeroed;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting rezeroPage_ValidatePage");
            }
        }

        #endregion Re-Zero page.

        #region Status Message.

        /// <summary>
        /// When called off the UI thread, posts a call to itself with BeginInvoke and returns
        /// before the text changes. On the UI thread it writes to panel 0, which is statusBarPanel1
        /// because of the AddRange order in InitializeComponent.
        /// </summary>
        private void SetStatusMessage(string message)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering SetStatusMessage");

            try
            {
                if (InvokeRequired)
                {
                    var invoker = new SetStatusMessageInvoker(SetStatusMessage);
                    BeginInvoke(invoker, message);
                }
                else
                {
                    statusBar1.Panels[0].Text = message;
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting SetStatusMessage");
            }
        }

        #endregion Status Message.

        #region Tare Page

        /// <summary>
        /// Sends LASTZERO for the selected scale in place of a new zero capture. Unlike the zero
        /// button, it does not send CALTYPE or clear the linear points.
        /// </summary>
        private void useLastAcquiredTareButton_Click(Object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering useLastAcquiredTareButton_Click");

            try
            {
                SetStatusMessage(Properties.Resources.Transmitting);
                bool rc;
                using (new CursorChanger(Cursors.WaitCursor, this))
                {
                    var strRemoteCommand = string.Format("SC{0}.LASTZERO\r", m_selectedScaleIndex + 1);
                    rc = m_communications.SendImmediateCommand(strRemoteCommand);
                    if (rc)
                        SetStatusMessage(Properties.Resources.LastZeroComplete);
                    else
                        SetStatusMessage(Properties.Resources.LastZeroCalibrationErrorLASTZERO);
                }
                // Shares the zero flag, so either zero path can satisfy
                // calibrateZeroPage_ValidatePage.
                m_hasCalibratedZero = rc;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting useLastAcquiredTareButton_Click");
            }
        }

        #endregion Tare Page

        #region Wizard Page

        /// <summary>
        /// Adds an audit entry under the current user's name, skipped when App.AuditTrail is null.
        /// It then adjusts and saves the due date only when AutoAdjustDueDate is set, and closes
        /// the form.
        /// </summary>
        private void wizardWorksControl1_FinishButtonClick(Object sender, WizardButtonClickEventArgs e)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering wizardWorksControl1_FinishButtonClick");

            try
            {
                App.AuditTrail?.AddEntry(new AuditTrail.AddTextEntryRequest(Properties.Resources.CornerMatchCalibrationCompletedSuccessfully, m_securityManager.CurrentPrincipal.Identity.Name));
                if (m_calibrationSettings.AutoAdjustDueDate)
                {
                    m_calibrationSettings.AdjustDueDate();
                    m_calibrationSettings.Save();
                }
                Close();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting wizardWorksControl1_FinishButtonClick");
            }
        }

        /// <summary>
        /// Overrides the wizard's default next-page order. After each NavigateTo, CancelAction is
        /// set so the default advance does not also run. Standard type goes weight, zero, span,
        /// then re-zero if chains are used, otherwise finish. Linear type adds the points page
        /// after span. Span-only type jumps from weight straight to span and skips zero.
        /// </summary>
        private void wizardWorksControl1_NextButtonClick(Object sender, WizardButtonClickEventArgs e)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering wizardWorksControl1_NextButtonClick");

            try
            {
                if (wizardWorksControl1.CurrentPageIndex == CALIBRATE_SPAN_PAGE)
                {
                    if (linearCalibrationButton.Checked)
                    {
                        wizardWorksControl1.NavigateTo(LINEAR_POINTS_PAGE);
                        // Puts focus on the first point control when it can take focus, so entry
                        // starts at point 1.
                        if (factoryCalibrationControl2.CanFocus)
                            factoryCalibrationControl2.Focus();
                        e.CancelAction = true;
                    }
                    else if (usingChainsCheckBox.Checked)
                    {
                        wizardWorksControl1.NavigateTo(RE_ZERO_PAGE);
                        // Clearing the flag forces a new re-zero even if the user comes back to
                        // this page.
                        m_hasRezeroed = false;
                        e.CancelAction = true;
                    }
                    else
                    {
                        wizardWorksControl1.NavigateTo(FINISH_PAGE);
                        e.CancelAction = true;
                    }
                }
                else
                {
                    // Other pages, including the re-zero page, fall through to the wizard's normal
                    // order, so Next on the re-zero page lands on the finish page.
                    if (wizardWorksControl1.CurrentPageIndex == LINEAR_POINTS_PAGE)
                    {
                        if (usingChainsCheckBox.Checked)
                        {
                            wizardWorksControl1.NavigateTo(RE_ZERO_PAGE);
                            m_hasRezeroed = false;
                            e.CancelAction = true;
                        }
                        else
                        {
                            wizardWorksControl1.NavigateTo(FINISH_PAGE);
                            e.CancelAction = true;
                        }
                    }
                    else if (wizardWorksControl1.CurrentPageIndex == CALIBRATION_WEIGHT_PAGE && spanOnlyCalibrationButton.Checked)
                    {
                        wizardWorksControl1.NavigateTo(CALIBRATE_SPAN_PAGE);
                        e.CancelAction = true;
                    }
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting wizardWorksControl1_NextButtonClick");
            }
        }

        #endregion Wizard Page    

        #region IDialog

        /// <summary>
        /// Explicit IDialog members that forward to the matching Form members.
        /// </summary>
        DialogResult IDialog.ShowDialog(IWin32Window parent)
        {
            return ShowDialog(parent);
        }

        void IDialog.Close()
        {
            Close();
        }

        void IDialog.Hide()
        {
            Hide();
        }

        void IDialog.Show()
        {
            // Calls base.Show directly so the Form's own Show runs.
            base.Show();
        }

        bool IDialog.Visible
        {
            get { return Visible; }
            set { Visible = value; }
        }

        #endregion IDialog

        #region Disposing

        /// <summary>
        /// Disposes the designer container, which owns imageList1 and errorProvider1, before the
        /// base form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Disposing

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout. The WizardPages.AddRange order sets the page index constants above.
        /// Only the weight, zero, span and re-zero pages attach ValidatePage handlers, and
        /// standardCalibrationButton starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultiCalibrationWizard));
            this.wizardWorksControl1 = new WizardWorksControl();
            this.calibrationTypePage = new WizardWorksPage();
            this.spanOnlyCalibrationButton = new RadioButton();
            this.linearCalibrationButton = new RadioButton();
            this.standardCalibrationButton = new RadioButton();
            this.enterCalibrationWeightPage = new WizardWorksPage();
            this.usingChainsCheckBox = new CheckBox();
            this.testWeightAmount = new TextBox();
            this.label2 = new Label();
            this.calibrateZeroPage = new WizardWorksPage();
            this.useLastAcquiredTareButton = new Button();
            this.calibrateZeroButton = new Button();
            this.calibrateSpanPage = new WizardWorksPage();
            this.calibrateSpanButton = new Button();
            this.linearPointsPage = new WizardWorksPage();
            this.factoryCalibrationControl6 = new FactoryCalibrationControl();
            this.factoryCalibrationControl5 = new FactoryCalibrationControl();
            this.factoryCalibrationControl4 = new FactoryCalibrationControl();
            this.factoryCalibrationControl3 = new FactoryCalibrationControl();
            this.factoryCalibrationControl2 = new FactoryCalibrationControl();
            this.label1 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.rezeroPage = new WizardWorksPage();
            this.rezeroButton = new Button();
            this.finishPage = new WizardWorksPage();
            this.label5 = new Label();
            this.imageList1 = new ImageList(this.components);
            this.errorProvider1 = new ErrorProvider(this.components);
            this.statusBar1 = new StatusBar();
            this.statusBarPanel1 = new StatusBarPanel();
            this.statusBarPanel2 = new StatusBarPanel();
            this.wizardWorksControl1.SuspendLayout();
            this.calibrationTypePage.SuspendLayout();
            this.enterCalibrationWeightPage.SuspendLayout();
            this.calibrateZeroPage.SuspendLayout();
            this.calibrateSpanPage.SuspendLayout();
            this.linearPointsPage.SuspendLayout();
            this.rezeroPage.SuspendLayout();
            this.finishPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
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
            this.wizardWorksControl1.Controls.Add(this.enterCalibrationWeightPage);
            this.wizardWorksControl1.Controls.Add(this.calibrateZeroPage);
            this.wizardWorksControl1.Controls.Add(this.calibrateSpanPage);
            this.wizardWorksControl1.Controls.Add(this.linearPointsPage);
            this.wizardWorksControl1.Controls.Add(this.rezeroPage);
            this.wizardWorksControl1.Controls.Add(this.finishPage);
            this.wizardWorksControl1.Dock = DockStyle.Fill;
            this.wizardWorksControl1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wizardWorksControl1.InitialPageIndex = 0;
            this.wizardWorksControl1.Location = new System.Drawing.Point(0, 0);
            this.wizardWorksControl1.Name = "wizardWorksControl1";
            this.wizardWorksControl1.Size = new System.Drawing.Size(551, 427);
            this.wizardWorksControl1.TabIndex = 2;
            this.wizardWorksControl1.WizardButtonFlatStyle = FlatStyle.System;
            this.wizardWorksControl1.WizardButtonFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wizardWorksControl1.WizardCancelProperties.ConfirmationMessage = "Are you sure you want to cancel this wizard?";
            this.wizardWorksControl1.WizardCancelProperties.ConfirmOnCancel = true;
            this.wizardWorksControl1.WizardCancelProperties.ConfirmOnFormClose = false;
            this.wizardWorksControl1.WizardCancelProperties.ConfirmWindowTitle = "Confirm Cancel";
            this.wizardWorksControl1.WizardHeading = "Two Point Scale Calibration";
            this.wizardWorksControl1.WizardHeadingVisible = true;
            this.wizardWorksControl1.WizardImage = ((System.Drawing.Image)(resources.GetObject("wizardWorksControl1.WizardImage")));
            this.wizardWorksControl1.WizardImageStyle = PictureBoxSizeMode.AutoSize;
            this.wizardWorksControl1.WizardPages.AddRange(new WizardWorksPage[] {
                this.calibrationTypePage,
                this.enterCalibrationWeightPage,
                this.calibrateZeroPage,
                this.calibrateSpanPage,
                this.linearPointsPage,
                this.rezeroPage,
                this.finishPage});
            this.wizardWorksControl1.FinishButtonClick += new WizardWorksControl.FinishButtonClickEventHandler(this.wizardWorksControl1_FinishButtonClick);
            this.wizardWorksControl1.NextButtonClick += new WizardWorksControl.NextButtonClickEventHandler(this.wizardWorksControl1_NextButtonClick);
            // 
            // calibrationTypePage
            // 
            this.calibrationTypePage.ButtonConfig = new ButtonConfiguration(this.calibrationTypePage, enumConfigurationType.Start, true, true, true, true, false, true, false, true, new System.Drawing.Size(88, 24), enumSpacingStyle.Default, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false);
            this.calibrationTypePage.Controls.Add(this.spanOnlyCalibrationButton);
            this.calibrationTypePage.Controls.Add(this.linearCalibrationButton);
            this.calibrationTypePage.Controls.Add(this.standardCalibrationButton);
            this.calibrationTypePage.Dock = DockStyle.Fill;
            this.calibrationTypePage.Location = new System.Drawing.Point(0, 0);
            this.calibrationTypePage.Name = "calibrationTypePage";
            this.calibrationTypePage.OverrideButtonState = false;
            this.calibrationTypePage.PageHeading = "Select the calibration type. Click 'Next' when complete.";
            this.calibrationTypePage.PageType = enumPageType.Start;
            this.calibrationTypePage.Size = new System.Drawing.Size(551, 427);
            this.calibrationTypePage.SuppressValidation = false;
            this.calibrationTypePage.TabIndex = 10;
            // 
            // spanOnlyCalibrationButton
            // 
            this.spanOnlyCalibrationButton.AutoSize = true;
            this.spanOnlyCalibrationButton.Location = new System.Drawing.Point(169, 234);
            this.spanOnlyCalibrationButton.Name = "spanOnlyCalibrationButton";
            this.spanOnlyCalibrationButton.Size = new System.Drawing.Size(128, 17);
            this.spanOnlyCalibrationButton.TabIndex = 8;
            this.spanOnlyCalibrationButton.TabStop = true;
            this.spanOnlyCalibrationButton.Text = "Span Only Calibration";
            this.spanOnlyCalibrationButton.UseVisualStyleBackColor = true;
            // 
            // linearCalibrationButton
            // 
            this.linearCalibrationButton.AutoSize = true;
            this.linearCalibrationButton.Location = new System.Drawing.Point(169, 197);
            this.linearCalibrationButton.Name = "linearCalibrationButton";
            this.linearCalibrationButton.Size = new System.Drawing.Size(210, 17);
            this.linearCalibrationButton.TabIndex = 6;
            this.linearCalibrationButton.TabStop = true;
            this.linearCalibrationButton.Text = "Standard Calibration with Linear Points";
            this.linearCalibrationButton.UseVisualStyleBackColor = true;
            // 
            // standardCalibrationButton
            // 
            this.standardCalibrationButton.AutoSize = true;
            this.standardCalibrationButton.Checked = true;
            this.standardCalibrationButton.Location = new System.Drawing.Point(169, 160);
            this.standardCalibrationButton.Name = "standardCalibrationButton";
            this.standardCalibrationButton.Size = new System.Drawing.Size(123, 17);
            this.standardCalibrationButton.TabIndex = 5;
            this.standardCalibrationButton.TabStop = true;
            this.standardCalibrationButton.Text = "Standard Calibration";
            this.standardCalibrationButton.UseVisualStyleBackColor = true;
            // 
            // enterCalibrationWeightPage
            // 
            this.enterCalibrationWeightPage.ButtonConfig = new ButtonConfiguration(this.enterCalibrationWeightPage, enumConfigurationType.Middle, true, true, true, true, true, true, false, true, new System.Drawing.Size(88, 24), enumSpacingStyle.Default, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false);
            this.enterCalibrationWeightPage.Controls.Add(this.usingChainsCheckBox);
            this.enterCalibrationWeightPage.Controls.Add(this.testWeightAmount);
            this.enterCalibrationWeightPage.Controls.Add(this.label2);
            this.enterCalibrationWeightPage.Dock = DockStyle.Fill;
            this.enterCalibrationWeightPage.Location = new System.Drawing.Point(0, 0);
            this.enterCalibrationWeightPage.Name = "enterCalibrationWeightPage";
            this.enterCalibrationWeightPage.OverrideButtonState = false;
            this.enterCalibrationWeightPage.PageHeading = "Enter the amount of test weight used to calibrate each load cell of the scale.";
            this.enterCalibrationWeightPage.PageType = enumPageType.Middle;
            this.enterCalibrationWeightPage.Size = new System.Drawing.Size(551, 427);
            this.enterCalibrationWeightPage.SuppressValidation = false;
            this.enterCalibrationWeightPage.TabIndex = 7;
            this.enterCalibrationWeightPage.ValidatePage += new WizardWorksPage.ValidatePageEventHandler(this.enterCalibrationWeightPage_ValidatePage);
            // 
            // usingChainsCheckBox
            // 
            this.usingChainsCheckBox.AutoSize = true;
            this.usingChainsCheckBox.Location = new System.Drawing.Point(166, 216);
            this.usingChainsCheckBox.Name = "usingChainsCheckBox";
            this.usingChainsCheckBox.Size = new System.Drawing.Size(237, 17);
            this.usingChainsCheckBox.TabIndex = 5;
            this.usingChainsCheckBox.Text = "Chains or Hooks are used during calibration.";
            this.usingChainsCheckBox.UseVisualStyleBackColor = true;
            // 
            // testWeightAmount
            // 
            this.testWeightAmount.Location = new System.Drawing.Point(166, 164);
            this.testWeightAmount.Name = "testWeightAmount";
            this.testWeightAmount.Size = new System.Drawing.Size(186, 21);
            this.testWeightAmount.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(166, 143);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(186, 18);
            this.label2.TabIndex = 3;
            this.label2.Text = "Calibration Weight";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // calibrateZeroPage
            // 
            this.calibrateZeroPage.ButtonConfig = new ButtonConfiguration(this.calibrateZeroPage, enumConfigurationType.Middle, true, true, true, true, true, true, false, true, new System.Drawing.Size(88, 24), enumSpacingStyle.Default, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false);
            this.calibrateZeroPage.Controls.Add(this.useLastAcquiredTareButton);
            this.calibrateZeroPage.Controls.Add(this.calibrateZeroButton);
            this.calibrateZeroPage.Dock = DockStyle.Fill;
            this.calibrateZeroPage.Location = new System.Drawing.Point(0, 0);
            this.calibrateZeroPage.Name = "calibrateZeroPage";
            this.calibrateZeroPage.OverrideButtonState = false;
            this.calibrateZeroPage.PageHeading = "Remove weight from the scale and click 'Calibrate' to calibrate the zero point, or click Use Last Acquired Zero. Click 'Next' when complete.";
            this.calibrateZeroPage.PageType = enumPageType.Middle;
            this.calibrateZeroPage.Size = new System.Drawing.Size(551, 427);
            this.calibrateZeroPage.SuppressValidation = false;
            this.calibrateZeroPage.TabIndex = 6;
            this.calibrateZeroPage.ValidatePage += new WizardWorksPage.ValidatePageEventHandler(this.calibrateZeroPage_ValidatePage);
            // 
            // useLastAcquiredTareButton
            // 
            this.useLastAcquiredTareButton.Location = new System.Drawing.Point(149, 214);
            this.useLastAcquiredTareButton.Name = "useLastAcquiredTareButton";
            this.useLastAcquiredTareButton.Size = new System.Drawing.Size(256, 64);
            this.useLastAcquiredTareButton.TabIndex = 2;
            this.useLastAcquiredTareButton.Text = "Use Last Acquired Zero";
            this.useLastAcquiredTareButton.Click += new EventHandler(this.useLastAcquiredTareButton_Click);
            // 
            // calibrateZeroButton
            // 
            this.calibrateZeroButton.Location = new System.Drawing.Point(149, 125);
            this.calibrateZeroButton.Name = "calibrateZeroButton";
            this.calibrateZeroButton.Size = new System.Drawing.Size(256, 64);
            this.calibrateZeroButton.TabIndex = 1;
            this.calibrateZeroButton.Text = "Calibrate Zero";
            this.calibrateZeroButton.Click += new EventHandler(this.calibrateZeroButton_Click);
            // 
            // calibrateSpanPage
            // 
            this.calibrateSpanPage.ButtonConfig = new ButtonConfiguration(this.calibrateSpanPage, enumConfigurationType.Middle, true, true, true, true, true, true, false, true, new System.Drawing.Size(88, 24), enumSpacingStyle.Default, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false);
            this.calibrateSpanPage.Controls.Add(this.calibrateSpanButton);
            this.calibrateSpanPage.Dock = DockStyle.Fill;
            this.calibrateSpanPage.Location = new System.Drawing.Point(0, 0);
            this.calibrateSpanPage.Name = "calibrateSpanPage";
            this.calibrateSpanPage.OverrideButtonState = false;
            this.calibrateSpanPage.PageHeading = "Add the certified weight to the scale and click 'Calibrate Span' to calibrate the span point. Click 'Next' when complete.";
            this.calibrateSpanPage.PageType = enumPageType.Middle;
            this.calibrateSpanPage.Size = new System.Drawing.Size(551, 427);
            this.calibrateSpanPage.SuppressValidation = false;
            this.calibrateSpanPage.TabIndex = 12;
            this.calibrateSpanPage.ValidatePage += new WizardWorksPage.ValidatePageEventHandler(this.calibrateSpanPage_ValidatePage);
            // 
            // calibrateSpanButton
            // 
            this.calibrateSpanButton.Location = new System.Drawing.Point(149, 162);
            this.calibrateSpanButton.Name = "calibrateSpanButton";
            this.calibrateSpanButton.Size = new System.Drawing.Size(256, 64);
            this.calibrateSpanButton.TabIndex = 2;
            this.calibrateSpanButton.Text = "Calibrate Span";
            this.calibrateSpanButton.Click += new EventHandler(this.calibrateSpanButton_Click);
            // 
            // linearPointsPage
            // 
            this.linearPointsPage.ButtonConfig = new ButtonConfiguration(this.linearPointsPage, enumConfigurationType.Middle, true, true, true, true, true, true, false, true, new System.Drawing.Size(88, 24), enumSpacingStyle.Default, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false);
            this.linearPointsPage.Controls.Add(this.factoryCalibrationControl6);
            this.linearPointsPage.Controls.Add(this.factoryCalibrationControl5);
            this.linearPointsPage.Controls.Add(this.factoryCalibrationControl4);
            this.linearPointsPage.Controls.Add(this.factoryCalibrationControl3);
            this.linearPointsPage.Controls.Add(this.factoryCalibrationControl2);
            this.linearPointsPage.Controls.Add(this.label1);
            this.linearPointsPage.Controls.Add(this.label6);
            this.linearPointsPage.Controls.Add(this.label7);
            this.linearPointsPage.Dock = DockStyle.Fill;
            this.linearPointsPage.Location = new System.Drawing.Point(0, 0);
            this.linearPointsPage.Name = "linearPointsPage";
            this.linearPointsPage.OverrideButtonState = false;
            this.linearPointsPage.PageHeading = resources.GetString("linearPointsPage.PageHeading");
            this.linearPointsPage.PageType = enumPageType.Middle;
            this.linearPointsPage.Size = new System.Drawing.Size(551, 427);
            this.linearPointsPage.SuppressValidation = false;
            this.linearPointsPage.TabIndex = 11;
            // 
            // factoryCalibrationControl6
            // 
            this.factoryCalibrationControl6.EnableEdits = true;
            this.factoryCalibrationControl6.EnableMeasure = false;
            this.factoryCalibrationControl6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.factoryCalibrationControl6.Location = new System.Drawing.Point(12, 250);
            this.factoryCalibrationControl6.Name = "factoryCalibrationControl6";
            this.factoryCalibrationControl6.PreviousStepWeight = 0F;
            this.factoryCalibrationControl6.Size = new System.Drawing.Size(528, 24);
            this.factoryCalibrationControl6.Status = "";
            this.factoryCalibrationControl6.TabIndex = 45;
            this.factoryCalibrationControl6.Weight = 0F;
            this.factoryCalibrationControl6.MeasurePress += new FactoryCalibrationControlMeasurePressEventHandler(this.factoryCalibrationControl_MeasurePress);
            // 
            // factoryCalibrationControl5
            // 
            this.factoryCalibrationControl5.EnableEdits = true;
            this.factoryCalibrationControl5.EnableMeasure = false;
            this.factoryCalibrationControl5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.factoryCalibrationControl5.Location = new System.Drawing.Point(12, 224);
            this.factoryCalibrationControl5.Name = "factoryCalibrationControl5";
            this.factoryCalibrationControl5.PreviousStepWeight = 0F;
            this.factoryCalibrationControl5.Size = new System.Drawing.Size(528, 24);
            this.factoryCalibrationControl5.Status = "";
            this.factoryCalibrationControl5.TabIndex = 44;
            this.factoryCalibrationControl5.Weight = 0F;
            this.factoryCalibrationControl5.MeasurePress += new FactoryCalibrationControlMeasurePressEventHandler(this.factoryCalibrationControl_MeasurePress);
            // 
            // factoryCalibrationControl4
            // 
            this.factoryCalibrationControl4.EnableEdits = true;
            this.factoryCalibrationControl4.EnableMeasure = false;
            this.factoryCalibrationControl4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.factoryCalibrationControl4.Location = new System.Drawing.Point(12, 198);
            this.factoryCalibrationControl4.Name = "factoryCalibrationControl4";
            this.factoryCalibrationControl4.PreviousStepWeight = 0F;
            this.factoryCalibrationControl4.Size = new System.Drawing.Size(528, 24);
            this.factoryCalibrationControl4.Status = "";
            this.factoryCalibrationControl4.TabIndex = 43;
            this.factoryCalibrationControl4.Weight = 0F;
            this.factoryCalibrationControl4.MeasurePress += new FactoryCalibrationControlMeasurePressEventHandler(this.factoryCalibrationControl_MeasurePress);
            // 
            // factoryCalibrationControl3
            // 
            this.factoryCalibrationControl3.EnableEdits = true;
            this.factoryCalibrationControl3.EnableMeasure = false;
            this.factoryCalibrationControl3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.factoryCalibrationControl3.Location = new System.Drawing.Point(12, 172);
            this.factoryCalibrationControl3.Name = "factoryCalibrationControl3";
            this.factoryCalibrationControl3.PreviousStepWeight = 0F;
            this.factoryCalibrationControl3.Size = new System.Drawing.Size(528, 24);
            this.factoryCalibrationControl3.Status = "";
            this.factoryCalibrationControl3.TabIndex = 42;
            this.factoryCalibrationControl3.Weight = 0F;
            this.factoryCalibrationControl3.MeasurePress += new FactoryCalibrationControlMeasurePressEventHandler(this.factoryCalibrationControl_MeasurePress);
            // 
            // factoryCalibrationControl2
            // 
            this.factoryCalibrationControl2.EnableEdits = true;
            this.factoryCalibrationControl2.EnableMeasure = false;
            this.factoryCalibrationControl2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.factoryCalibrationControl2.Location = new System.Drawing.Point(12, 146);
            this.factoryCalibrationControl2.Name = "factoryCalibrationControl2";
            this.factoryCalibrationControl2.PreviousStepWeight = 0F;
            this.factoryCalibrationControl2.Size = new System.Drawing.Size(528, 24);
            this.factoryCalibrationControl2.Status = "";
            this.factoryCalibrationControl2.TabIndex = 41;
            this.factoryCalibrationControl2.Weight = 0F;
            this.factoryCalibrationControl2.MeasurePress += new FactoryCalibrationControlMeasurePressEventHandler(this.factoryCalibrationControl_MeasurePress);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.SystemColors.Highlight;
            this.label1.BorderStyle = BorderStyle.FixedSingle;
            this.label1.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.label1.Location = new System.Drawing.Point(327, 119);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(213, 22);
            this.label1.TabIndex = 48;
            this.label1.Text = "Status";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.SystemColors.Highlight;
            this.label6.BorderStyle = BorderStyle.FixedSingle;
            this.label6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.label6.Location = new System.Drawing.Point(12, 119);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(201, 22);
            this.label6.TabIndex = 47;
            this.label6.Text = "Applied Weight";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.SystemColors.Highlight;
            this.label7.BorderStyle = BorderStyle.FixedSingle;
            this.label7.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.label7.Location = new System.Drawing.Point(212, 119);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(116, 22);
            this.label7.TabIndex = 46;
            this.label7.Text = "Calibrate";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // rezeroPage
            // 
            this.rezeroPage.ButtonConfig = new ButtonConfiguration(this.rezeroPage, enumConfigurationType.Middle, true, true, true, true, true, true, false, true, new System.Drawing.Size(88, 24), enumSpacingStyle.Default, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false);
            this.rezeroPage.Controls.Add(this.rezeroButton);
            this.rezeroPage.Dock = DockStyle.Fill;
            this.rezeroPage.Location = new System.Drawing.Point(0, 0);
            this.rezeroPage.Name = "rezeroPage";
            this.rezeroPage.OverrideButtonState = false;
            this.rezeroPage.PageHeading = "Remove all weight from the scale, including chains and hooks. Click 'Re-Zero Calibrate' to reset zero. Click 'Next' when complete.";
            this.rezeroPage.PageType = enumPageType.Middle;
            this.rezeroPage.Size = new System.Drawing.Size(551, 427);
            this.rezeroPage.SuppressValidation = false;
            this.rezeroPage.TabIndex = 13;
            this.rezeroPage.ValidatePage += new WizardWorksPage.ValidatePageEventHandler(this.rezeroPage_ValidatePage);
            // 
            // rezeroButton
            // 
            this.rezeroButton.Location = new System.Drawing.Point(151, 166);
            this.rezeroButton.Name = "rezeroButton";
            this.rezeroButton.Size = new System.Drawing.Size(256, 64);
            this.rezeroButton.TabIndex = 2;
            this.rezeroButton.Text = "Re-Zero Calibrate";
            this.rezeroButton.Click += new EventHandler(this.rezeroButton_Click);
            // 
            // finishPage
            // 
            this.finishPage.ButtonConfig = new ButtonConfiguration(this.finishPage, enumConfigurationType.Finish, true, true, true, true, true, false, true, true, new System.Drawing.Size(88, 24), enumSpacingStyle.Default, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false);
            this.finishPage.Controls.Add(this.label5);
            this.finishPage.Dock = DockStyle.Fill;
            this.finishPage.Location = new System.Drawing.Point(0, 0);
            this.finishPage.Name = "finishPage";
            this.finishPage.OverrideButtonState = false;
            this.finishPage.PageHeading = "Calibration Complete";
            this.finishPage.PageType = enumPageType.Finish;
            this.finishPage.Size = new System.Drawing.Size(551, 427);
            this.finishPage.SuppressValidation = false;
            this.finishPage.TabIndex = 9;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(69, 141);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(416, 62);
            this.label5.TabIndex = 1;
            this.label5.Text = "You have successfully calibrated the scale. Press 'Finish' to exit the wizard.";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            this.errorProvider1.DataMember = "";
            // 
            // statusBar1
            // 
            this.statusBar1.Location = new System.Drawing.Point(0, 427);
            this.statusBar1.Name = "statusBar1";
            this.statusBar1.Panels.AddRange(new StatusBarPanel[] {
                this.statusBarPanel1,
                this.statusBarPanel2});
            this.statusBar1.ShowPanels = true;
            this.statusBar1.Size = new System.Drawing.Size(551, 22);
            this.statusBar1.SizingGrip = false;
            this.statusBar1.TabIndex = 3;
            // 
            // statusBarPanel1
            // 
            this.statusBarPanel1.AutoSize = StatusBarPanelAutoSize.Spring;
            this.statusBarPanel1.Name = "statusBarPanel1";
            this.statusBarPanel1.Width = 401;
            // 
            // statusBarPanel2
            // 
            this.statusBarPanel2.Name = "statusBarPanel2";
            this.statusBarPanel2.Style = StatusBarPanelStyle.OwnerDraw;
            this.statusBarPanel2.Width = 150;
            // 
            // MultiCalibrationWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(551, 449);
            this.Controls.Add(this.wizardWorksControl1);
            this.Controls.Add(this.statusBar1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MultiCalibrationWizard";
            this.ShowInTaskbar = false;
            this.Text = "Two Point Scale Calibration";
            this.wizardWorksControl1.ResumeLayout(false);
            this.calibrationTypePage.ResumeLayout(false);
            this.calibrationTypePage.PerformLayout();
            this.enterCalibrationWeightPage.ResumeLayout(false);
            this.enterCalibrationWeightPage.PerformLayout();
            this.calibrateZeroPage.ResumeLayout(false);
            this.calibrateSpanPage.ResumeLayout(false);
            this.linearPointsPage.ResumeLayout(false);
            this.rezeroPage.ResumeLayout(false);
            this.finishPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code
    }
}
