/*
 * Runs a wizard that calibrates one scale by sending text commands through
 * IIndicatorCommunications and letting the user leave a page only after the needed command has
 * succeeded. Button and measure handlers send the zero, span, re-zero, per-section and
 * linear-point commands and record each outcome in a boolean field. The matching ValidatePage
 * handlers cancel navigation until that field is true. The Next handler jumps between pages by
 * index, based on the calibration type and the checkboxes. The constructor calls
 * InitializeControls, which pairs the scale's assigned load cells into sections, and Finish writes
 * an audit entry and may move the calibration due date.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

using AuditTrail;

using log4net;

using EVTADOR.VIRTUi.Communications;
using EVTADOR.VIRTUi.Properties;
using EVTADOR.VIRTUi.Settings;
using EVTADOR.Windows.Forms;

using WizardWorks;

using Resources=EVTADOR.VIRTUi.Properties.Resources;

namespace EVTADOR.VIRTUi.UI.Calibration
{
	/// <summary>
	/// Every command string starts with "SC" followed by the one-based scale number, so a single
	/// wizard instance only ever talks to the scale chosen in the constructor.
	/// </summary>
	public class SectionCalibrationWizard : Form, ISectionCalibrationWizard, IDialog
	{
		#region Constants

		/// <summary>
		/// These indexes must match the order of the pages in the WizardPages.AddRange call in
		/// InitializeComponent; index 3 is trimLoadCellsPage, where the sections are normalized.
		/// </summary>
		private const int CALIBRATE_SPAN_PAGE = 4;
		private const int CALIBRATE_ZERO_PAGE = 2;
		private const int CALIBRATION_TYPE_PAGE = 0;
		private const int CALIBRATION_WEIGHT_PAGE = 1;
		private const int FINISH_PAGE = 7;
		private const int LINEAR_POINTS_PAGE = 5;
		private const int NORMALIZATION_PAGE = 3;
		private const int RE_ZERO_PAGE = 6;

		#endregion

		#region Fields

		/// <summary>
		/// The logger records an entry and an exit line for each method when Info logging is
		/// enabled.
		/// </summary>
		private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private readonly ICalibrationSettings m_calibrationSettings;
		private readonly IIndicatorCommunications m_communications;
		/// <summary>
		/// The step flags below are set by the button handlers and read by the ValidatePage
		/// handlers, which block Next while a flag is false.
		/// </summary>
		private bool m_hasCalibratedSpan;
		private bool m_hasCalibratedZero;
		private bool m_hasRezeroed;
		private bool m_normalizationComplete;
		/// <summary>
		/// This is half the scale's assigned cell count, because each section pairs two cells; for
		/// example, 6 cells give 3 sections.
		/// </summary>
		private int m_numberOfSectionsToCalibrate;
		/// <summary>
		/// Reset to zero when the weight page is exited; once it equals
		/// m_numberOfSectionsToCalibrate, MeasurePress sends the normalize command.
		/// </summary>
		private int m_sectionsCalibrated;
		private readonly ISecurityManager m_securityManager;
		/// <summary>
		/// Zero-based index into ScaleSettings, so commands add 1 back; scale 3 becomes index 2 and
		/// the prefix "SC3.".
		/// </summary>
		private readonly int m_selectedScaleIndex;
		private readonly ISettingsManager m_settingsManager;
		/// <summary>
		/// Holds a value only after enterCalibrationWeightPage_ValidatePage has accepted a positive
		/// number, and it is sent with the first section's measurement.
		/// </summary>
		private float m_testWeightAmount;
		/// <summary>
		/// Keys run from 1 to 8 and match the section number that a SectionCalibrationControl
		/// reports in MeasurePressEventArgs.ControlIndex.
		/// </summary>
		private Dictionary<int, SectionCalibrationControl> m_sectionMatchControls = new Dictionary<int, SectionCalibrationControl>();

		private StatusBar statusBar1;
		private WizardWorksControl wizardWorksControl1;
		private WizardWorksPage calibrateZeroPage;
		private WizardWorksPage enterCalibrationWeightPage;
		private WizardWorksPage trimLoadCellsPage;
		private WizardWorksPage finishPage;
		private StatusBarPanel statusBarPanel1;
		private StatusBarPanel statusBarPanel2;
		private ImageList imageList1;
		private ErrorProvider errorProvider1;
		private Button calibrateZeroButton;
		private Label label2;
		private SectionCalibrationControl sectionCalibrationControl8;
		private SectionCalibrationControl sectionCalibrationControl7;
		private SectionCalibrationControl sectionCalibrationControl6;
		private SectionCalibrationControl sectionCalibrationControl5;
		private SectionCalibrationControl sectionCalibrationControl4;
		private SectionCalibrationControl sectionCalibrationControl3;
		private SectionCalibrationControl sectionCalibrationControl2;
		private SectionCalibrationControl sectionCalibrationControl1;
		private Label label3;
		private Label label4;
		private Label label5;
		private Label label6;
		private Label label7;
		private TextBox testWeightAmount;
		private IContainer components;
		private WizardWorksPage calibrationTypePage;
		private WizardWorksPage calibrateSpanPage;
		private WizardWorksPage linearPointsPage;
		private RadioButton linearCalibrationButton;
		private RadioButton standardCalibrationButton;
		private CheckBox useCertifiedTestWeights;
		private CheckBox usingChainsCheckBox;
		private Button useLastAcquiredTareButton;
		private Button calibrateSpanButton;
		private FactoryCalibrationControl factoryCalibrationControl6;
		private FactoryCalibrationControl factoryCalibrationControl5;
		private FactoryCalibrationControl factoryCalibrationControl4;
		private FactoryCalibrationControl factoryCalibrationControl3;
		private FactoryCalibrationControl factoryCalibrationControl2;
		private Label label1;
		private Label label8;
		private Label label9;
		private WizardWorksPage rezeroPage;
		private Button rezeroButton;
		private RadioButton spanOnlyCalibrationButton;

		#endregion

		#region Delegates

		/// <summary>
		/// Lets SetStatusMessage repost itself to the UI thread through BeginInvoke.
		/// </summary>
		private delegate void SetStatusMessageInvoker(String message);

		#endregion

		#region Constructors

		/// <summary>
		/// InitializeComponent and form registration run before the arguments are checked, so the
		/// designer controls already exist when a check throws.
		/// </summary>
		public SectionCalibrationWizard(ICalibrationSettings calibrationSettings, ISecurityManager securityManager, IIndicatorCommunications communications,
			ISettingsManager settingsManager, int scaleToCalibrate)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering SectionCalibrationWizard");
			}
			try
			{
				InitializeComponent();

				FormPosManager.GetInstance().RegisterForm(this);

				if (calibrationSettings == null)
				{
					throw new ArgumentNullException("calibrationSettings can not be null.");
				}
				if (securityManager == null)
				{
					throw new ArgumentNullException("securityManager can not be null.");
				}
				if (communications == null)
				{
					throw new ArgumentNullException("communications can not be null.");
				}
				if (settingsManager == null)
				{
					throw new ArgumentNullException("settingsManager can not be null.");
				}
				// Only scale numbers 1 through 4 are accepted.
				if ((scaleToCalibrate <= 0) || (scaleToCalibrate > 4))
				{
					throw new ArgumentNullException("scaleToCalibrate has to be a valid scale number between 1 and 4.");
				}

				m_calibrationSettings = calibrationSettings;
				m_securityManager = securityManager;
				m_communications = communications;
				m_settingsManager = settingsManager;
				m_selectedScaleIndex = scaleToCalibrate - 1;
				// InitializeControls must run after m_settingsManager and m_selectedScaleIndex are
				// assigned, because it reads the scale's cells through them.
				InitializeControls();
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting SectionCalibrationWizard");
				}
			}
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Stores the outcome even on failure, so a failed retry after an earlier success locks the
		/// span page again.
		/// </summary>
		private void calibrateSpanButton_Click(object sender, EventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering calibrateSpanButton_Click");
			}
			try
			{
				SetStatusMessage(Resources.Transmitting);
				Boolean success;
				using (new CursorChanger(Cursors.WaitCursor, this))
				{
					// For scale index 0 this builds "SC1.CALSPAN\r".
					String command = String.Format("SC{0}.CALSPAN\r", m_selectedScaleIndex + 1);
					success = m_communications.SendImmediateCommand(command);

					if (success)
					{
						SetStatusMessage(Resources.SpanCalibrationComplete);
					}
					else
					{
						SetStatusMessage(Resources.SpanCalibrationErrorCALSPAN);
					}
				}

				m_hasCalibratedSpan = success;
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting calibrateSpanButton_Click");
				}
			}
		}

		private void calibrateSpanPage_ValidatePage(object sender, WizardPageEventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering calibrateSpanPage_ValidatePage");
			}
			try
			{
				// Next stays blocked until a span calibration has succeeded.
				e.CancelAction = !m_hasCalibratedSpan;
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting calibrateSpanPage_ValidatePage");
				}
			}
		}

		/// <summary>
		/// Sets the calibration type, clears linear point 0, then captures zero. The zero capture
		/// runs only if setting the type succeeded.
		/// </summary>
		private void calibrateZeroButton_Click(object sender, EventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering calibrateZeroButton_Click");
			}
			try
			{
				SetStatusMessage(Resources.Transmitting);
				Boolean success;
				using (new CursorChanger(Cursors.WaitCursor, this))
				{
					String command = String.Format("SC{0}.CALTYPE=SECMATCH\r", m_selectedScaleIndex + 1);
					success = m_communications.SendImmediateCommand(command);

					// Its result does not affect success, so a failed clear still lets zero
					// calibration report complete.
					ClearLinearPoints();

					command = String.Format("SC{0}.CAL0\r", m_selectedScaleIndex + 1);
					// The && short-circuits, so CAL0 is not sent when the CALTYPE command failed.
					success = success && m_communications.SendImmediateCommand(command);

					if (success)
					{
						SetStatusMessage(Resources.ZeroCalibrationComplete);
					}
					else
					{
						SetStatusMessage(Resources.ZeroCalibrationErrorCAL0);
					}
				}
				// useLastAcquiredZeroButton_Click sets the same flag, so either button can unlock
				// the zero page.
				m_hasCalibratedZero = success;
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting calibrateZeroButton_Click");
				}
			}
		}

		private void calibrateZeroPage_ValidatePage(object sender, WizardPageEventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering calibrateZeroPage_ValidatePage");
			}
			try
			{
				// Next stays blocked until one of the two zero buttons has succeeded.
				e.CancelAction = !m_hasCalibratedZero;
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting calibrateZeroPage_ValidatePage");
				}
			}
		}

		/// <summary>
		/// Sends the WLIN.C0 command and discards whether it succeeded.
		/// </summary>
		private void ClearLinearPoints()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering ClearLinearPoints");
			}
			try
			{
				String command = String.Format("SC{0}.WLIN.C0\r", m_selectedScaleIndex + 1);
				m_communications.SendImmediateCommand(command);
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting ClearLinearPoints");
				}
			}
		}

		/// <summary>
		/// Restarts the section count and enables only section 1's button. Later buttons are
		/// enabled one at a time by MeasurePress, so sections are measured in order.
		/// </summary>
		private void enterCalibrationWeightPage_PageExit(object sender, WizardPageEventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering enterCalibrationWeightPage_PageExit");
			}
			try
			{
				m_sectionsCalibrated = 0;
				m_sectionMatchControls[1].EnableButton(true);
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting enterCalibrationWeightPage_PageExit");
				}
			}
		}

		/// <summary>
		/// Accepts 1 to 8 characters that parse as a float in the current culture and are greater
		/// than zero. For example, "12.5" is stored, while "0", "-5", "abc" and the 9-character
		/// "123456789" are rejected with a status message.
		/// </summary>
		private void enterCalibrationWeightPage_ValidatePage(object sender, WizardPageEventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering enterCalibrationWeightPage_ValidatePage");
			}
			try
			{
				if (testWeightAmount.Text.Length > 0 && testWeightAmount.Text.Length < 9)
				{
					Single weight = 0;
					if (!Single.TryParse(testWeightAmount.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out weight))
					{
						e.CancelAction = true;
						SetStatusMessage(Resources.EnterAValidTestWeightAmount);
					}
					else if (weight > 0)
					{
						// The status text is cleared here so an earlier error message does not
						// stay on the next page.
						m_testWeightAmount = weight;
						e.CancelAction = false;
						SetStatusMessage("");
					}
					else
					{
						e.CancelAction = true;
						SetStatusMessage(Resources.EnterAValidTestWeightAmount);
					}
				}
				else
				{
					e.CancelAction = true;
					SetStatusMessage(Resources.EnterAValidTestWeightAmount);
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting enterCalibrationWeightPage_ValidatePage");
				}
			}
		}

		/// <summary>
		/// Handles the linear-point controls 2 to 6. Control n writes point n-1: first WLIN.V with
		/// the entered weight, then WLIN.C. For example, control 3 with weight 200 on scale 1 sends
		/// "SC1.WLIN.V2=200\r" and then "SC1.WLIN.C2\r". A sender that is not a
		/// FactoryCalibrationControl sends nothing.
		/// </summary>
		private void factoryCalibrationControl_MeasurePress(object sender, EventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering factoryCalibrationControl_MeasurePress");
			}
			try
			{
				SetStatusMessage(Resources.Transmitting);
				Boolean success;

				FactoryCalibrationControl control = sender as FactoryCalibrationControl;
				if (control != null)
				{
					// Measure is disabled before sending so a second press cannot fire
					// mid-command; it is re-enabled only if the commands fail, allowing a retry.
					control.EnableMeasure = false;
					using (new CursorChanger(Cursors.WaitCursor, this))
					{
						if (control == factoryCalibrationControl2)
						{
							String command = String.Format("SC{0}.WLIN.V1={1}\r", m_selectedScaleIndex + 1, control.Weight);
							success = m_communications.SendImmediateCommand(command);

							command = String.Format("SC{0}.WLIN.C1\r", m_selectedScaleIndex + 1);
							success = success && m_communications.SendImmediateCommand(command);

							control.Status = success ? Resources.Success : Resources.Error;
							control.EnableMeasure = !success;
							// The next control receives this step's weight whether or not the
							// commands succeeded.
							factoryCalibrationControl3.PreviousStepWeight = control.Weight;
						}
						if (control == factoryCalibrationControl3)
						{
							String command = String.Format("SC{0}.WLIN.V2={1}\r", m_selectedScaleIndex + 1, control.Weight);
							success = m_communications.SendImmediateCommand(command);

							command = String.Format("SC{0}.WLIN.C2\r", m_selectedScaleIndex + 1);
							success = success && m_communications.SendImmediateCommand(command);

							control.Status = success ? Resources.Success : Resources.Error;
							control.EnableMeasure = !success;
							factoryCalibrationControl4.PreviousStepWeight = control.Weight;
						}
						if (control == factoryCalibrationControl4)
						{
							String command = String.Format("SC{0}.WLIN.V3={1}\r", m_selectedScaleIndex + 1, control.Weight);
							success = m_communications.SendImmediateCommand(command);

							command = String.Format("SC{0}.WLIN.C3\r", m_selectedScaleIndex + 1);
							success = success && m_communications.SendImmediateCommand(command);

							control.Status = success ? Resources.Success : Resources.Error;
							control.EnableMeasure = !success;
							factoryCalibrationControl5.PreviousStepWeight = control.Weight;
						}
						if (control == factoryCalibrationControl5)
						{
							String command = String.Format("SC{0}.WLIN.V4={1}\r", m_selectedScaleIndex + 1, control.Weight);
							success = m_communications.SendImmediateCommand(command);

							command = String.Format("SC{0}.WLIN.C4\r", m_selectedScaleIndex + 1);
							success = success && m_communications.SendImmediateCommand(command);

							control.Status = success ? Resources.Success : Resources.Error;
							control.EnableMeasure = !success;
							factoryCalibrationControl6.PreviousStepWeight = control.Weight;
						}
						if (control == factoryCalibrationControl6)
						{
							String command = String.Format("SC{0}.WLIN.V5={1}\r", m_selectedScaleIndex + 1, control.Weight);
							success = m_communications.SendImmediateCommand(command);

							command = String.Format("SC{0}.WLIN.C5\r", m_selectedScaleIndex + 1);
							success = success && m_communications.SendImmediateCommand(command);

							control.Status = success ? Resources.Success : Resources.Error;
							control.EnableMeasure = !success;
						}
					}
				}
				// Clears the Transmitting message after whichever branch ran.
				SetStatusMessage("");
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting factoryCalibrationControl_MeasurePress");
				}
			}
		}

		/// <summary>
		/// Registers the eight designer section controls under keys 1 to 8. It then disables the
		/// controls beyond the section count and labels each used control with its two cells'
		/// names, taking the cells two at a time in their assigned order.
		/// </summary>
		private void InitializeControls()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering InitializeControls");
			}
			try
			{
				m_sectionMatchControls.Add(1, sectionCalibrationControl1);
				m_sectionMatchControls.Add(2, sectionCalibrationControl2);
				m_sectionMatchControls.Add(3, sectionCalibrationControl3);
				m_sectionMatchControls.Add(4, sectionCalibrationControl4);
				m_sectionMatchControls.Add(5, sectionCalibrationControl5);
				m_sectionMatchControls.Add(6, sectionCalibrationControl6);
				m_sectionMatchControls.Add(7, sectionCalibrationControl7);
				m_sectionMatchControls.Add(8, sectionCalibrationControl8);

				int cellCount = m_settingsManager.ScaleSettings[m_selectedScaleIndex].AssignedCells.Count;
				m_numberOfSectionsToCalibrate = cellCount / 2;

				// With 3 sections, controls 4 to 8 are disabled.
				for (int unusedIndex = m_numberOfSectionsToCalibrate + 1; unusedIndex <= 8; unusedIndex++)
				{
					m_sectionMatchControls[unusedIndex].Enabled = false;
				}

				int sectionIndex = 1;
				// Cells at positions 0 and 1 form section 1, positions 2 and 3 form section 2, and
				// so on.
				for (int cellIndex = 0; cellIndex < cellCount; cellIndex += 2)
				{
					int firstCell = m_settingsManager.ScaleSettings[m_selectedScaleIndex].AssignedCells[cellIndex];
					int secondCell = m_settingsManager.ScaleSettings[m_selectedScaleIndex].AssignedCells[cellIndex + 1];

					m_sectionMatchControls[sectionIndex].InitializeControl(sectionIndex);
					// The assigned cell numbers are one-based, so 1 is subtracted to index
					// LoadCellSettingsList.
					m_sectionMatchControls[sectionIndex].CellOneName = m_settingsManager.LoadCellSettingsList[firstCell - 1].Name;
					m_sectionMatchControls[sectionIndex].CellTwoName = m_settingsManager.LoadCellSettingsList[secondCell - 1].Name;
					// The buttons start disabled and are enabled by the weight page's PageExit
					// handler and then by MeasurePress.
					m_sectionMatchControls[sectionIndex].EnableButton(false);
					sectionIndex++;
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting InitializeControls");
				}
			}
		}

		/// <summary>
		/// Calibrates one section. For section 1 it first sends the test weight; a failure there
		/// stops the section command. A successful CAL{n} marks the section, moves the enabled
		/// button to the next section, and sends NORM after the last expected section.
		/// </summary>
		private void MeasurePress(object sender, MeasurePressEventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering MeasurePress");
			}
			try
			{
				Boolean success = true;
				if (e.ControlIndex == 1)
				{
					// Invariant culture is used here, so the decimal separator in the command is a
					// period; for example, 12.5 on scale 1 gives "SC1.WVAL=12.5\r".
					String command = String.Format(CultureInfo.InvariantCulture, "SC{0}.WVAL={1}\r", m_selectedScaleIndex + 1, m_testWeightAmount);
					success = m_communications.SendImmediateCommand(command);
					if (!success)
					{
						SetStatusMessage(Resources.SpanCalibrationErrorWVAL);
					}
				}
				if (success)
				{
					String command = String.Format("SC{0}.CAL{1}\r", m_selectedScaleIndex + 1, e.ControlIndex);
					success = m_communications.SendImmediateCommand(command);
					if (success)
					{
						m_sectionsCalibrated++;
						m_sectionMatchControls[e.ControlIndex].SetStatus(Resources.Success);
						m_sectionMatchControls[e.ControlIndex].EnableButton(false);
						// There is no key 9, so section 8 enables nothing after it.
						if (e.ControlIndex < 8)
						{
							m_sectionMatchControls[e.ControlIndex + 1].EnableButton(success);
						}
						// With 3 sections, the third success brings the count to 3 and triggers
						// normalization; trimLoadCellsPage_ValidatePage reads
						// m_normalizationComplete.
						if (m_sectionsCalibrated == m_numberOfSectionsToCalibrate)
						{
							command = String.Format("SC{0}.NORM\r", m_selectedScaleIndex + 1);
							success = m_communications.SendImmediateCommand(command);
							if (success)
							{
								m_normalizationComplete = true;
								SetStatusMessage(Resources.NormalizationSuccessful);
							}
							else
							{
								m_normalizationComplete = false;
								SetStatusMessage(Resources.NormalizationFailedCancelAndRestartTheCalibrationProcess);
							}
						}
					}
					else
					{
						// The section's own button is left enabled, so the user can press Measure
						// again.
						m_sectionMatchControls[e.ControlIndex].SetStatus(Resources.Failure);
					}
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting MeasurePress");
				}
			}
		}

		/// <summary>
		/// Sends REZERO and records the outcome in m_hasRezeroed, which rezeroPage_ValidatePage
		/// checks.
		/// </summary>
		private void rezeroButton_Click(object sender, EventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering rezeroButton_Click");
			}
			try
			{
				SetStatusMessage(Resources.Transmitting);
				Boolean success;
				using (new CursorChanger(Cursors.WaitCursor, this))
				{
					String command = String.Format("SC{0}.REZERO\r", m_selectedScaleIndex + 1);
					success = m_communications.SendImmediateCommand(command);

					if (success)
					{
						SetStatusMessage(Resources.RezeroCalibrationComplete);
					}
					else
					{
						SetStatusMessage(Resources.RezeroCalibrationError);
					}
				}

				m_hasRezeroed = success;
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting rezeroButton_Click");
				}
			}
		}

		private void rezeroPage_ValidatePage(object sender, WizardPageEventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering rezeroPage_ValidatePage");
			}
			try
			{
				// The Next handler clears m_hasRezeroed on each route into this page, so a fresh
				// re-zero is needed every visit.
				e.CancelAction = !m_hasRezeroed;
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting rezeroPage_ValidatePage");
				}
			}
		}

		/// <summary>
		/// Writes to panel 0 (statusBarPanel1). When called off the UI thread it reposts itself
		/// asynchronously through BeginInvoke, so the text updates later and the caller does not
		/// wait.
		/// </summary>
		private void SetStatusMessage(String message)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering SetStatusMessage");
			}
			try
			{
				if (InvokeRequired)
				{
					SetStatusMessageInvoker invoker = SetStatusMessage;
					BeginInvoke(invoker, new Object[] { message });
				}
				else
				{
					statusBar1.Panels[0].Text = message;
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting SetStatusMessage");
				}
			}
		}

		private void trimLoadCellsPage_ValidatePage(object sender, WizardPageEventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering trimLoadCellsPage_ValidatePage");
			}
			try
			{
				// Next stays blocked until NORM has succeeded after all sections were measured.
				e.CancelAction = !m_normalizationComplete;
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting trimLoadCellsPage_ValidatePage");
				}
			}
		}

		/// <summary>
		/// Sends only LASTZERO, without the calibration-type or linear-clear commands that
		/// calibrateZeroButton_Click sends, and records the outcome in m_hasCalibratedZero.
		/// </summary>
		private void useLastAcquiredZeroButton_Click(object sender, EventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering useLastAcquiredZeroButton_Click");
			}
			try
			{
				SetStatusMessage(Resources.Transmitting);
				Boolean success;
				using (new CursorChanger(Cursors.WaitCursor, this))
				{
					String command = String.Format("SC{0}.LASTZERO\r", m_selectedScaleIndex + 1);
					success = m_communications.SendImmediateCommand(command);

					if (success)
					{
						SetStatusMessage(Resources.LastZeroComplete);
					}
					else
					{
						SetStatusMessage(Resources.LastZeroCalibrationErrorLASTZERO);
					}
				}
				m_hasCalibratedZero = success;
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting useLastAcquiredZeroButton_Click");
				}
			}
		}

		/// <summary>
		/// The audit entry is skipped when App.AuditTrail is null and otherwise records the current
		/// user's name. The due date is adjusted and saved only when AutoAdjustDueDate is set.
		/// </summary>
		private void wizardWorksControl1_FinishButtonClick(object sender, WizardButtonClickEventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering wizardWorksControl1_FinishButtonClick");
			}
			try
			{
				App.AuditTrail?.AddEntry(new AddTextEntryRequest(Resources.CornerMatchCalibrationCompletedSuccessfully, m_securityManager.CurrentPrincipal.Identity.Name));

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
				{
					m_logger.Info("Exiting wizardWorksControl1_FinishButtonClick");
				}
			}
		}

		/// <summary>
		/// Overrides the default page order. Each branch navigates explicitly and then sets
		/// CancelAction so the wizard does not also advance by itself. Branches that do not cancel
		/// let Next move to the following page.
		/// </summary>
		private void wizardWorksControl1_NextButtonClick(object sender, WizardButtonClickEventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering wizardWorksControl1_NextButtonClick");
			}
			try
			{
				if (wizardWorksControl1.CurrentPageIndex == NORMALIZATION_PAGE)
				{
					// Without certified test weights the span must be calibrated separately;
					// otherwise the span step is skipped and the route depends on the linear and
					// chains options.
					if (!useCertifiedTestWeights.Checked)
					{
						wizardWorksControl1.NavigateTo(CALIBRATE_SPAN_PAGE);
						e.CancelAction = true;
					}
					else if (linearCalibrationButton.Checked)
					{
						wizardWorksControl1.NavigateTo(LINEAR_POINTS_PAGE);
						if (factoryCalibrationControl2.CanFocus)
						{
							factoryCalibrationControl2.Focus();
						}
						e.CancelAction = true;
					}
					else if (usingChainsCheckBox.Checked)
					{
						wizardWorksControl1.NavigateTo(RE_ZERO_PAGE);
						// Cleared so the re-zero page cannot be passed on an earlier visit's
						// success.
						m_hasRezeroed = false;
						e.CancelAction = true;
					}
					else
					{
						wizardWorksControl1.NavigateTo(FINISH_PAGE);
						e.CancelAction = true;
					}
				}
				else if (wizardWorksControl1.CurrentPageIndex == CALIBRATE_SPAN_PAGE)
				{
					if (linearCalibrationButton.Checked)
					{
						wizardWorksControl1.NavigateTo(LINEAR_POINTS_PAGE);
						if (factoryCalibrationControl2.CanFocus)
						{
							factoryCalibrationControl2.Focus();
						}
						e.CancelAction = true;
					}
					else if (usingChainsCheckBox.Checked)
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
				else if (wizardWorksControl1.CurrentPageIndex == LINEAR_POINTS_PAGE)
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
				else if (wizardWorksControl1.CurrentPageIndex == CALIBRATION_TYPE_PAGE)
				{
					// Span-only disables the certified-weights checkbox; disabling it does not
					// change whether it is checked.
					if (spanOnlyCalibrationButton.Checked)
					{
						useCertifiedTestWeights.Enabled = false;
					}
					else
					{
						useCertifiedTestWeights.Enabled = true;
					}
				}
				else if((wizardWorksControl1.CurrentPageIndex == CALIBRATION_WEIGHT_PAGE)
					&& (spanOnlyCalibrationButton.Checked))
				{
					wizardWorksControl1.NavigateTo(CALIBRATE_SPAN_PAGE);
					e.CancelAction = true;
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting wizardWorksControl1_NextButtonClick");
				}
			}
		}

		#endregion

		#region IDialog Members

		/// <summary>
		/// The explicit IDialog members forward to the Form methods of the same name.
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
			base.Show();
		}

		bool IDialog.Visible
		{
			get
			{
				return Visible;
			}
			set
			{
				Visible = value;
			}
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Disposes the designer container, which owns imageList1 and errorProvider1.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer-generated. It creates the pages, controls and event wiring the handlers depend
		/// on, and its WizardPages order defines the page index constants.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(SectionCalibrationWizard));
			statusBar1 = new StatusBar();
			statusBarPanel1 = new StatusBarPanel();
			statusBarPanel2 = new StatusBarPanel();
			wizardWorksControl1 = new WizardWorksControl();
			calibrationTypePage = new WizardWorksPage();
			linearCalibrationButton = new RadioButton();
			standardCalibrationButton = new RadioButton();
			enterCalibrationWeightPage = new WizardWorksPage();
			useCertifiedTestWeights = new CheckBox();
			usingChainsCheckBox = new CheckBox();
			testWeightAmount = new TextBox();
			label2 = new Label();
			calibrateZeroPage = new WizardWorksPage();
			useLastAcquiredTareButton = new Button();
			calibrateZeroButton = new Button();
			trimLoadCellsPage = new WizardWorksPage();
			sectionCalibrationControl8 = new SectionCalibrationControl();
			sectionCalibrationControl7 = new SectionCalibrationControl();
			sectionCalibrationControl6 = new SectionCalibrationControl();
			sectionCalibrationControl5 = new SectionCalibrationControl();
			sectionCalibrationControl4 = new SectionCalibrationControl();
			sectionCalibrationControl3 = new SectionCalibrationControl();
			sectionCalibrationControl2 = new SectionCalibrationControl();
			sectionCalibrationControl1 = new SectionCalibrationControl();
			label3 = new Label();
			label4 = new Label();
			label5 = new Label();
			label6 = new Label();
			calibrateSpanPage = new WizardWorksPage();
			calibrateSpanButton = new Button();
			linearPointsPage = new WizardWorksPage();
			factoryCalibrationControl6 = new FactoryCalibrationControl();
			factoryCalibrationControl5 = new FactoryCalibrationControl();
			factoryCalibrationControl4 = new FactoryCalibrationControl();
			factoryCalibrationControl3 = new FactoryCalibrationControl();
			factoryCalibrationControl2 = new FactoryCalibrationControl();
			label1 = new Label();
			label8 = new Label();
			label9 = new Label();
			rezeroPage = new WizardWorksPage();
			rezeroButton = new Button();
			finishPage = new WizardWorksPage();
			label7 = new Label();
			imageList1 = new ImageList(components);
			errorProvider1 = new ErrorProvider(components);
			spanOnlyCalibrationButton = new RadioButton();
			((ISupportInitialize)(statusBarPanel1)).BeginInit();
			((ISupportInitialize)(statusBarPanel2)).BeginInit();
			wizardWorksControl1.SuspendLayout();
			calibrationTypePage.SuspendLayout();
			enterCalibrationWeightPage.SuspendLayout();
			calibrateZeroPage.SuspendLayout();
			trimLoadCellsPage.SuspendLayout();
			calibrateSpanPage.SuspendLayout();
			linearPointsPage.SuspendLayout();
			rezeroPage.SuspendLayout();
			finishPage.SuspendLayout();
			((ISupportInitialize)(errorProvider1)).BeginInit();
			SuspendLayout();
			//
			// statusBar1
			//
			statusBar1.Location = new Point(0, 607);
			statusBar1.Name = "statusBar1";
			statusBar1.Panels.AddRange(new StatusBarPanel[] { statusBarPanel1, statusBarPanel2 });
			statusBar1.ShowPanels = true;
			statusBar1.Size = new Size(545, 22);
			statusBar1.SizingGrip = false;
			statusBar1.TabIndex = 0;
			statusBar1.Text = "statusBar1";
			//
			// statusBarPanel1
			//
			statusBarPanel1.AutoSize = StatusBarPanelAutoSize.Spring;
			statusBarPanel1.Name = "statusBarPanel1";
			statusBarPanel1.Width = 395;
			//
			// statusBarPanel2
			//
			statusBarPanel2.Name = "statusBarPanel2";
			statusBarPanel2.Style = StatusBarPanelStyle.OwnerDraw;
			statusBarPanel2.Width = 150;
			//
			// wizardWorksControl1
			//
			wizardWorksControl1.AccessibleRole = "-1";
			wizardWorksControl1.AllowDrop = true;
			wizardWorksControl1.BackgroundImage = null;
			wizardWorksControl1.CausesValidation = true;
			wizardWorksControl1.Controls.Add(calibrationTypePage);
			wizardWorksControl1.Controls.Add(enterCalibrationWeightPage);
			wizardWorksControl1.Controls.Add(calibrateZeroPage);
			wizardWorksControl1.Controls.Add(trimLoadCellsPage);
			wizardWorksControl1.Controls.Add(calibrateSpanPage);
			wizardWorksControl1.Controls.Add(linearPointsPage);
			wizardWorksControl1.Controls.Add(rezeroPage);
			wizardWorksControl1.Controls.Add(finishPage);
			wizardWorksControl1.Dock = DockStyle.Fill;
			wizardWorksControl1.InitialPageIndex = 0;
			wizardWorksControl1.Location = new Point(0, 0);
			wizardWorksControl1.Name = "wizardWorksControl1";
			wizardWorksControl1.Size = new Size(545, 607);
			wizardWorksControl1.TabIndex = 1;
			wizardWorksControl1.WizardButtonFlatStyle = FlatStyle.System;
			wizardWorksControl1.WizardButtonFont = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			wizardWorksControl1.WizardCancelProperties.ConfirmationMessage = "Are you sure you want to cancel this wizard?";
			wizardWorksControl1.WizardCancelProperties.ConfirmOnCancel = true;
			wizardWorksControl1.WizardCancelProperties.ConfirmOnFormClose = false;
			wizardWorksControl1.WizardCancelProperties.ConfirmWindowTitle = "Confirm Cancel";
			wizardWorksControl1.WizardHeading = "Section Calibration";
			wizardWorksControl1.WizardHeadingVisible = true;
			wizardWorksControl1.WizardImage = ((Image)(resources.GetObject("wizardWorksControl1.WizardImage")));
			wizardWorksControl1.WizardImageStyle = PictureBoxSizeMode.AutoSize;
			wizardWorksControl1.WizardPages.AddRange(new WizardWorksPage[] { calibrationTypePage, enterCalibrationWeightPage, calibrateZeroPage, trimLoadCellsPage, calibrateSpanPage, linearPointsPage, rezeroPage, finishPage });
			wizardWorksControl1.FinishButtonClick += new WizardWorksControl.FinishButtonClickEventHandler(wizardWorksControl1_FinishButtonClick);
			wizardWorksControl1.NextButtonClick += new WizardWorksControl.NextButtonClickEventHandler(wizardWorksControl1_NextButtonClick);
			//
			// calibrationTypePage
			//
			calibrationTypePage.ButtonConfig = new ButtonConfiguration(calibrationTypePage, enumConfigurationType.Start, true, true, true, true, false, true, false, true, new Size(88, 24), enumSpacingStyle.Standard, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false);
			calibrationTypePage.Controls.Add(spanOnlyCalibrationButton);
			calibrationTypePage.Controls.Add(linearCalibrationButton);
			calibrationTypePage.Controls.Add(standardCalibrationButton);
			calibrationTypePage.Dock = DockStyle.Fill;
			calibrationTypePage.Location = new Point(0, 0);
			calibrationTypePage.Name = "calibrationTypePage";
			calibrationTypePage.OverrideButtonState = false;
			calibrationTypePage.PageHeading = "Select the calibration type. Click 'Next' when complete.";
			calibrationTypePage.PageType = enumPageType.Standard;
			calibrationTypePage.Size = new Size(545, 607);
			calibrationTypePage.SuppressValidation = false;
			calibrationTypePage.TabIndex = 10;
			//
			// linearCalibrationButton
			//
			linearCalibrationButton.AutoSize = true;
			linearCalibrationButton.Location = new Point(177, 180);
			linearCalibrationButton.Name = "linearCalibrationButton";
			linearCalibrationButton.Size = new Size(210, 17);
			linearCalibrationButton.TabIndex = 10;
			linearCalibrationButton.TabStop = true;
			linearCalibrationButton.Text = "Standard Calibration with Linear Points";
			linearCalibrationButton.UseVisualStyleBackColor = true;
			//
			// standardCalibrationButton
			//
			standardCalibrationButton.AutoSize = true;
			standardCalibrationButton.Checked = true;
			standardCalibrationButton.Location = new Point(177, 143);
			standardCalibrationButton.Name = "standardCalibrationButton";
			standardCalibrationButton.Size = new Size(123, 17);
			standardCalibrationButton.TabIndex = 9;
			standardCalibrationButton.TabStop = true;
			standardCalibrationButton.Text = "Standard Calibration";
			standardCalibrationButton.UseVisualStyleBackColor = true;
			//
			// enterCalibrationWeightPage
			//
			enterCalibrationWeightPage.ButtonConfig = new ButtonConfiguration(enterCalibrationWeightPage, enumConfigurationType.Middle, true, true, true, true, true, true, false, true, new Size(88, 24), enumSpacingStyle.Standard, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false);
			enterCalibrationWeightPage.Controls.Add(useCertifiedTestWeights);
			enterCalibrationWeightPage.Controls.Add(usingChainsCheckBox);
			enterCalibrationWeightPage.Controls.Add(testWeightAmount);
			enterCalibrationWeightPage.Controls.Add(label2);
			enterCalibrationWeightPage.Dock = DockStyle.Fill;
			enterCalibrationWeightPage.Location = new Point(0, 0);
			enterCalibrationWeightPage.Name = "enterCalibrationWeightPage";
			enterCalibrationWeightPage.OverrideButtonState = false;
			enterCalibrationWeightPage.PageHeading = "Enter the amount of test weight used to calibrate the scale.";
			enterCalibrationWeightPage.PageType = enumPageType.Interior;
			enterCalibrationWeightPage.Size = new Size(545, 607);
			enterCalibrationWeightPage.SuppressValidation = false;
			enterCalibrationWeightPage.TabIndex = 7;
			enterCalibrationWeightPage.PageExit += new WizardWorksPage.PageExitEventHandler(enterCalibrationWeightPage_PageExit);
			enterCalibrationWeightPage.ValidatePage += new WizardWorksPage.ValidatePageEventHandler(enterCalibrationWeightPage_ValidatePage);
			//
			// useCertifiedTestWeights
			//
			useCertifiedTestWeights.AutoSize = true;
			useCertifiedTestWeights.Location = new Point(158, 179);
			useCertifiedTestWeights.Name = "useCertifiedTestWeights";
			useCertifiedTestWeights.Size = new Size(276, 17);
			useCertifiedTestWeights.TabIndex = 8;
			useCertifiedTestWeights.Text = "Certified Test Weight Used During Cell Normalization";
			useCertifiedTestWeights.UseVisualStyleBackColor = true;
			//
			// usingChainsCheckBox
			//
			usingChainsCheckBox.AutoSize = true;
			usingChainsCheckBox.Location = new Point(158, 231);
			usingChainsCheckBox.Name = "usingChainsCheckBox";
			usingChainsCheckBox.Size = new Size(237, 17);
			usingChainsCheckBox.TabIndex = 7;
			usingChainsCheckBox.Text = "Chains or Hooks are used during calibration.";
			usingChainsCheckBox.UseVisualStyleBackColor = true;
			//
			// testWeightAmount
			//
			testWeightAmount.Location = new Point(158, 152);
			testWeightAmount.Name = "testWeightAmount";
			testWeightAmount.Size = new Size(186, 21);
			testWeightAmount.TabIndex = 6;
			//
			// label2
			//
			label2.BackColor = Color.Transparent;
			label2.Location = new Point(158, 131);
			label2.Name = "label2";
			label2.Size = new Size(186, 18);
			label2.TabIndex = 5;
			label2.Text = "Calibration Weight";
			label2.TextAlign = ContentAlignment.MiddleLeft;
			//
			// calibrateZeroPage
			//
			calibrateZeroPage.ButtonConfig = new ButtonConfiguration(calibrateZeroPage, enumConfigurationType.Middle, true, true, true, true, true, true, false, true, new Size(88, 24), enumSpacingStyle.Standard, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false);
			calibrateZeroPage.Controls.Add(useLastAcquiredTareButton);
			calibrateZeroPage.Controls.Add(calibrateZeroButton);
			calibrateZeroPage.Dock = DockStyle.Fill;
			calibrateZeroPage.Location = new Point(0, 0);
			calibrateZeroPage.Name = "calibrateZeroPage";
			calibrateZeroPage.OverrideButtonState = false;
			calibrateZeroPage.PageHeading = "Remove weight from the platform and click 'Calibrate' to calibrate the zero point. Click 'Next' when complete.";
			calibrateZeroPage.PageType = enumPageType.Standard;
			calibrateZeroPage.Size = new Size(545, 607);
			calibrateZeroPage.SuppressValidation = false;
			calibrateZeroPage.TabIndex = 6;
			calibrateZeroPage.ValidatePage += new WizardWorksPage.ValidatePageEventHandler(calibrateZeroPage_ValidatePage);
			//
			// useLastAcquiredTareButton
			//
			useLastAcquiredTareButton.Location = new Point(144, 219);
			useLastAcquiredTareButton.Name = "useLastAcquiredTareButton";
			useLastAcquiredTareButton.Size = new Size(256, 64);
			useLastAcquiredTareButton.TabIndex = 3;
			useLastAcquiredTareButton.Text = "Use Last Acquired Zero";
			useLastAcquiredTareButton.Click += new EventHandler(useLastAcquiredZeroButton_Click);
			//
			// calibrateZeroButton
			//
			calibrateZeroButton.Location = new Point(144, 126);
			calibrateZeroButton.Name = "calibrateZeroButton";
			calibrateZeroButton.Size = new Size(256, 64);
			calibrateZeroButton.TabIndex = 2;
			calibrateZeroButton.Text = "Calibrate Zero";
			calibrateZeroButton.Click += new EventHandler(calibrateZeroButton_Click);
			//
			// trimLoadCellsPage
			//
			trimLoadCellsPage.ButtonConfig = new ButtonConfiguration(trimLoadCellsPage, enumConfigurationType.Middle, true, true, true, true, true, true, false, true, new Size(88, 24), enumSpacingStyle.Standard, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false);
			trimLoadCellsPage.Controls.Add(sectionCalibrationControl8);
			trimLoadCellsPage.Controls.Add(sectionCalibrationControl7);
			trimLoadCellsPage.Controls.Add(sectionCalibrationControl6);
			trimLoadCellsPage.Controls.Add(sectionCalibrationControl5);
			trimLoadCellsPage.Controls.Add(sectionCalibrationControl4);
			trimLoadCellsPage.Controls.Add(sectionCalibrationControl3);
			trimLoadCellsPage.Controls.Add(sectionCalibrationControl2);
			trimLoadCellsPage.Controls.Add(sectionCalibrationControl1);
			trimLoadCellsPage.Controls.Add(label3);
			trimLoadCellsPage.Controls.Add(label4);
			trimLoadCellsPage.Controls.Add(label5);
			trimLoadCellsPage.Controls.Add(label6);
			trimLoadCellsPage.Dock = DockStyle.Fill;
			trimLoadCellsPage.Location = new Point(0, 0);
			trimLoadCellsPage.Name = "trimLoadCellsPage";
			trimLoadCellsPage.OverrideButtonState = false;
			trimLoadCellsPage.PageHeading = "Place the weight over each section in turn and click 'Measure' to calibrate the section. Click 'Next' when all sections are completed.";
			trimLoadCellsPage.PageType = enumPageType.Standard;
			trimLoadCellsPage.Size = new Size(545, 607);
			trimLoadCellsPage.SuppressValidation = false;
			trimLoadCellsPage.TabIndex = 8;
			trimLoadCellsPage.ValidatePage += new WizardWorksPage.ValidatePageEventHandler(trimLoadCellsPage_ValidatePage);
			//
			// sectionCalibrationControl8
			//
			sectionCalibrationControl8.CellOneName = "cellOneName";
			sectionCalibrationControl8.CellTwoName = "cellTwoName";
			sectionCalibrationControl8.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			sectionCalibrationControl8.Location = new Point(8, 463);
			sectionCalibrationControl8.Name = "sectionCalibrationControl8";
			sectionCalibrationControl8.Size = new Size(528, 48);
			sectionCalibrationControl8.TabIndex = 67;
			sectionCalibrationControl8.MeasurePress += new EventHandler<MeasurePressEventArgs>(MeasurePress);
			//
			// sectionCalibrationControl7
			//
			sectionCalibrationControl7.CellOneName = "cellOneName";
			sectionCalibrationControl7.CellTwoName = "cellTwoName";
			sectionCalibrationControl7.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			sectionCalibrationControl7.Location = new Point(8, 414);
			sectionCalibrationControl7.Name = "sectionCalibrationControl7";
			sectionCalibrationControl7.Size = new Size(528, 48);
			sectionCalibrationControl7.TabIndex = 66;
			sectionCalibrationControl7.MeasurePress += new EventHandler<MeasurePressEventArgs>(MeasurePress);
			//
			// sectionCalibrationControl6
			//
			sectionCalibrationControl6.CellOneName = "cellOneName";
			sectionCalibrationControl6.CellTwoName = "cellTwoName";
			sectionCalibrationControl6.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			sectionCalibrationControl6.Location = new Point(8, 365);
			sectionCalibrationControl6.Name = "sectionCalibrationControl6";
			sectionCalibrationControl6.Size = new Size(528, 48);
			sectionCalibrationControl6.TabIndex = 65;
			sectionCalibrationControl6.MeasurePress += new EventHandler<MeasurePressEventArgs>(MeasurePress);
			//
			// sectionCalibrationControl5
			//
			sectionCalibrationControl5.CellOneName = "cellOneName";
			sectionCalibrationControl5.CellTwoName = "cellTwoName";
			sectionCalibrationControl5.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			sectionCalibrationControl5.Location = new Point(8, 316);
			sectionCalibrationControl5.Name = "sectionCalibrationControl5";
			sectionCalibrationControl5.Size = new Size(528, 48);
			sectionCalibrationControl5.TabIndex = 64;
			sectionCalibrationControl5.MeasurePress += new EventHandler<MeasurePressEventArgs>(MeasurePress);
			//
			// sectionCalibrationControl4
			//
			sectionCalibrationControl4.CellOneName = "cellOneName";
			sectionCalibrationControl4.CellTwoName = "cellTwoName";
			sectionCalibrationControl4.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			sectionCalibrationControl4.Location = new Point(8, 267);
			sectionCalibrationControl4.Name = "sectionCalibrationControl4";
			sectionCalibrationControl4.Size = new Size(528, 48);
			sectionCalibrationControl4.TabIndex = 63;
			sectionCalibrationControl4.MeasurePress += new EventHandler<MeasurePressEventArgs>(MeasurePress);
			//
			// sectionCalibrationControl3
			//
			sectionCalibrationControl3.CellOneName = "cellOneName";
			sectionCalibrationControl3.CellTwoName = "cellTwoName";
			sectionCalibrationControl3.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			sectionCalibrationControl3.Location = new Point(8, 218);
			sectionCalibrationControl3.Name = "sectionCalibrationControl3";
			sectionCalibrationControl3.Size = new Size(528, 48);
			sectionCalibrationControl3.TabIndex = 62;
			sectionCalibrationControl3.MeasurePress += new EventHandler<MeasurePressEventArgs>(MeasurePress);
			//
			// sectionCalibrationControl2
			//
			sectionCalibrationControl2.CellOneName = "cellOneName";
			sectionCalibrationControl2.CellTwoName = "cellTwoName";
			sectionCalibrationControl2.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			sectionCalibrationControl2.Location = new Point(8, 169);
			sectionCalibrationControl2.Name = "sectionCalibrationControl2";
			sectionCalibrationControl2.Size = new Size(528, 48);
			sectionCalibrationControl2.TabIndex = 61;
			sectionCalibrationControl2.MeasurePress += new EventHandler<MeasurePressEventArgs>(MeasurePress);
			//
			// sectionCalibrationControl1
			//
			sectionCalibrationControl1.CellOneName = "cellOneName";
			sectionCalibrationControl1.CellTwoName = "cellTwoName";
			sectionCalibrationControl1.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			sectionCalibrationControl1.Location = new Point(8, 120);
			sectionCalibrationControl1.Name = "sectionCalibrationControl1";
			sectionCalibrationControl1.Size = new Size(528, 48);
			sectionCalibrationControl1.TabIndex = 60;
			sectionCalibrationControl1.MeasurePress += new EventHandler<MeasurePressEventArgs>(MeasurePress);
			//
			// label3
			//
			label3.BackColor = SystemColors.Highlight;
			label3.BorderStyle = BorderStyle.FixedSingle;
			label3.ForeColor = SystemColors.HighlightText;
			label3.Location = new Point(224, 96);
			label3.Name = "label3";
			label3.Size = new Size(169, 22);
			label3.TabIndex = 70;
			label3.Text = "Status";
			label3.TextAlign = ContentAlignment.MiddleCenter;
			//
			// label4
			//
			label4.BackColor = SystemColors.Highlight;
			label4.BorderStyle = BorderStyle.FixedSingle;
			label4.ForeColor = SystemColors.HighlightText;
			label4.Location = new Point(8, 96);
			label4.Name = "label4";
			label4.Size = new Size(137, 22);
			label4.TabIndex = 69;
			label4.Text = "Section Pairs";
			label4.TextAlign = ContentAlignment.MiddleCenter;
			//
			// label5
			//
			label5.BackColor = SystemColors.Highlight;
			label5.BorderStyle = BorderStyle.FixedSingle;
			label5.ForeColor = SystemColors.HighlightText;
			label5.Location = new Point(144, 96);
			label5.Name = "label5";
			label5.Size = new Size(81, 22);
			label5.TabIndex = 68;
			label5.Text = "Calibrate";
			label5.TextAlign = ContentAlignment.MiddleCenter;
			//
			// label6
			//
			label6.BackColor = SystemColors.Highlight;
			label6.BorderStyle = BorderStyle.FixedSingle;
			label6.ForeColor = SystemColors.HighlightText;
			label6.Location = new Point(392, 96);
			label6.Name = "label6";
			label6.Size = new Size(144, 22);
			label6.TabIndex = 71;
			label6.Text = "Normalization Values";
			label6.TextAlign = ContentAlignment.MiddleCenter;
			//
			// calibrateSpanPage
			//
			calibrateSpanPage.ButtonConfig = new ButtonConfiguration(calibrateSpanPage, enumConfigurationType.Middle, true, true, true, true, true, true, false, true, new Size(88, 24), enumSpacingStyle.Standard, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false);
			calibrateSpanPage.Controls.Add(calibrateSpanButton);
			calibrateSpanPage.Dock = DockStyle.Fill;
			calibrateSpanPage.Location = new Point(0, 0);
			calibrateSpanPage.Name = "calibrateSpanPage";
			calibrateSpanPage.OverrideButtonState = false;
			calibrateSpanPage.PageHeading = "Add the certified weight to the scale and click 'Calibrate Span' to calibrate the span point. Click 'Next' when complete.";
			calibrateSpanPage.PageType = enumPageType.Standard;
			calibrateSpanPage.Size = new Size(545, 607);
			calibrateSpanPage.SuppressValidation = false;
			calibrateSpanPage.TabIndex = 11;
			calibrateSpanPage.ValidatePage += new WizardWorksPage.ValidatePageEventHandler(calibrateSpanPage_ValidatePage);
			//
			// calibrateSpanButton
			//
			calibrateSpanButton.Location = new Point(144, 148);
			calibrateSpanButton.Name = "calibrateSpanButton";
			calibrateSpanButton.Size = new Size(256, 64);
			calibrateSpanButton.TabIndex = 4;
			calibrateSpanButton.Text = "Calibrate Span";
			calibrateSpanButton.Click += new EventHandler(calibrateSpanButton_Click);
			//
			// linearPointsPage
			//
			linearPointsPage.ButtonConfig = new ButtonConfiguration(linearPointsPage, enumConfigurationType.Middle, true, true, true, true, true, true, false, true, new Size(88, 24), enumSpacingStyle.Standard, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false);
			linearPointsPage.Controls.Add(factoryCalibrationControl6);
			linearPointsPage.Controls.Add(factoryCalibrationControl5);
			linearPointsPage.Controls.Add(factoryCalibrationControl4);
			linearPointsPage.Controls.Add(factoryCalibrationControl3);
			linearPointsPage.Controls.Add(factoryCalibrationControl2);
			linearPointsPage.Controls.Add(label1);
			linearPointsPage.Controls.Add(label8);
			linearPointsPage.Controls.Add(label9);
			linearPointsPage.Dock = DockStyle.Fill;
			linearPointsPage.Location = new Point(0, 0);
			linearPointsPage.Name = "linearPointsPage";
			linearPointsPage.OverrideButtonState = false;
			linearPointsPage.PageHeading = resources.GetString("linearPointsPage.PageHeading");
			linearPointsPage.PageType = enumPageType.Standard;
			linearPointsPage.Size = new Size(545, 607);
			linearPointsPage.SuppressValidation = false;
			linearPointsPage.TabIndex = 12;
			//
			// factoryCalibrationControl6
			//
			factoryCalibrationControl6.EnableEdits = true;
			factoryCalibrationControl6.EnableMeasure = false;
			factoryCalibrationControl6.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			factoryCalibrationControl6.Location = new Point(8, 245);
			factoryCalibrationControl6.Name = "factoryCalibrationControl6";
			factoryCalibrationControl6.PreviousStepWeight = 0F;
			factoryCalibrationControl6.Size = new Size(528, 24);
			factoryCalibrationControl6.Status = "";
			factoryCalibrationControl6.TabIndex = 53;
			factoryCalibrationControl6.Weight = 0F;
			factoryCalibrationControl6.MeasurePress += new FactoryCalibrationControlMeasurePressEventHandler(factoryCalibrationControl_MeasurePress);
			//
			// factoryCalibrationControl5
			//
			factoryCalibrationControl5.EnableEdits = true;
			factoryCalibrationControl5.EnableMeasure = false;
			factoryCalibrationControl5.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			factoryCalibrationControl5.Location = new Point(8, 219);
			factoryCalibrationControl5.Name = "factoryCalibrationControl5";
			factoryCalibrationControl5.PreviousStepWeight = 0F;
			factoryCalibrationControl5.Size = new Size(528, 24);
			factoryCalibrationControl5.Status = "";
			factoryCalibrationControl5.TabIndex = 52;
			factoryCalibrationControl5.Weight = 0F;
			factoryCalibrationControl5.MeasurePress += new FactoryCalibrationControlMeasurePressEventHandler(factoryCalibrationControl_MeasurePress);
			//
			// factoryCalibrationControl4
			//
			factoryCalibrationControl4.EnableEdits = true;
			factoryCalibrationControl4.EnableMeasure = false;
			factoryCalibrationControl4.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			factoryCalibrationControl4.Location = new Point(8, 193);
			factoryCalibrationControl4.Name = "factoryCalibrationControl4";
			factoryCalibrationControl4.PreviousStepWeight = 0F;
			factoryCalibrationControl4.Size = new Size(528, 24);
			factoryCalibrationControl4.Status = "";
			factoryCalibrationControl4.TabIndex = 51;
			factoryCalibrationControl4.Weight = 0F;
			factoryCalibrationControl4.MeasurePress += new FactoryCalibrationControlMeasurePressEventHandler(factoryCalibrationControl_MeasurePress);
			//
			// factoryCalibrationControl3
			//
			factoryCalibrationControl3.EnableEdits = true;
			factoryCalibrationControl3.EnableMeasure = false;
			factoryCalibrationControl3.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			factoryCalibrationControl3.Location = new Point(8, 167);
			factoryCalibrationControl3.Name = "factoryCalibrationControl3";
			factoryCalibrationControl3.PreviousStepWeight = 0F;
			factoryCalibrationControl3.Size = new Size(528, 24);
			factoryCalibrationControl3.Status = "";
			factoryCalibrationControl3.TabIndex = 50;
			factoryCalibrationControl3.Weight = 0F;
			factoryCalibrationControl3.MeasurePress += new FactoryCalibrationControlMeasurePressEventHandler(factoryCalibrationControl_MeasurePress);
			//
			// factoryCalibrationControl2
			//
			factoryCalibrationControl2.EnableEdits = true;
			factoryCalibrationControl2.EnableMeasure = false;
			factoryCalibrationControl2.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			factoryCalibrationControl2.Location = new Point(8, 141);
			factoryCalibrationControl2.Name = "factoryCalibrationControl2";
			factoryCalibrationControl2.PreviousStepWeight = 0F;
			factoryCalibrationControl2.Size = new Size(528, 24);
			factoryCalibrationControl2.Status = "";
			factoryCalibrationControl2.TabIndex = 49;
			factoryCalibrationControl2.Weight = 0F;
			factoryCalibrationControl2.MeasurePress += new FactoryCalibrationControlMeasurePressEventHandler(factoryCalibrationControl_MeasurePress);
			//
			// label1
			//
			label1.BackColor = SystemColors.Highlight;
			label1.BorderStyle = BorderStyle.FixedSingle;
			label1.ForeColor = SystemColors.HighlightText;
			label1.Location = new Point(323, 114);
			label1.Name = "label1";
			label1.Size = new Size(213, 22);
			label1.TabIndex = 56;
			label1.Text = "Status";
			label1.TextAlign = ContentAlignment.MiddleCenter;
			//
			// label8
			//
			label8.BackColor = SystemColors.Highlight;
			label8.BorderStyle = BorderStyle.FixedSingle;
			label8.ForeColor = SystemColors.HighlightText;
			label8.Location = new Point(8, 114);
			label8.Name = "label8";
			label8.Size = new Size(201, 22);
			label8.TabIndex = 55;
			label8.Text = "Applied Weight";
			label8.TextAlign = ContentAlignment.MiddleCenter;
			//
			// label9
			//
			label9.BackColor = SystemColors.Highlight;
			label9.BorderStyle = BorderStyle.FixedSingle;
			label9.ForeColor = SystemColors.HighlightText;
			label9.Location = new Point(208, 114);
			label9.Name = "label9";
			label9.Size = new Size(116, 22);
			label9.TabIndex = 54;
			label9.Text = "Calibrate";
			label9.TextAlign = ContentAlignment.MiddleCenter;
			//
			// rezeroPage
			//
			rezeroPage.ButtonConfig = new ButtonConfiguration(rezeroPage, enumConfigurationType.Middle, true, true, true, true, true, true, false, true, new Size(88, 24), enumSpacingStyle.Standard, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false);
			rezeroPage.Controls.Add(rezeroButton);
			rezeroPage.Dock = DockStyle.Fill;
			rezeroPage.Location = new Point(0, 0);
			rezeroPage.Name = "rezeroPage";
			rezeroPage.OverrideButtonState = false;
			rezeroPage.PageHeading = "Remove all weight from the scale, including chains and hooks. Click 'Re-Zero Calibrate' to reset zero. Click 'Next' when complete.";
			rezeroPage.PageType = enumPageType.Interior;
			rezeroPage.Size = new Size(545, 607);
			rezeroPage.SuppressValidation = false;
			rezeroPage.TabIndex = 13;
			rezeroPage.ValidatePage += new WizardWorksPage.ValidatePageEventHandler(rezeroPage_ValidatePage);
			//
			// rezeroButton
			//
			rezeroButton.Location = new Point(144, 155);
			rezeroButton.Name = "rezeroButton";
			rezeroButton.Size = new Size(256, 64);
			rezeroButton.TabIndex = 3;
			rezeroButton.Text = "Re-Zero Calibrate";
			rezeroButton.Click += new EventHandler(rezeroButton_Click);
			//
			// finishPage
			//
			finishPage.ButtonConfig = new ButtonConfiguration(finishPage, enumConfigurationType.Finish, true, true, true, true, true, false, true, true, new Size(88, 24), enumSpacingStyle.Standard, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false);
			finishPage.Controls.Add(label7);
			finishPage.Dock = DockStyle.Fill;
			finishPage.Location = new Point(0, 0);
			finishPage.Name = "finishPage";
			finishPage.OverrideButtonState = false;
			finishPage.PageHeading = "Calibration Complete";
			finishPage.PageType = enumPageType.Finish;
			finishPage.Size = new Size(545, 607);
			finishPage.SuppressValidation = false;
			finishPage.TabIndex = 9;
			//
			// label7
			//
			label7.Font = new Font("Tahoma", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label7.Location = new Point(65, 152);
			label7.Name = "label7";
			label7.Size = new Size(416, 80);
			label7.TabIndex = 3;
			label7.Text = "You have successfully calibrated the scale. Press 'Finish' to exit the wizard.";
			//
			// imageList1
			//
			imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			imageList1.TransparentColor = Color.Transparent;
			imageList1.Images.SetKeyName(0, "");
			imageList1.Images.SetKeyName(1, "");
			//
			// errorProvider1
			//
			errorProvider1.ContainerControl = this;
			errorProvider1.DataMember = "";
			//
			// spanOnlyCalibrationButton
			//
			spanOnlyCalibrationButton.AutoSize = true;
			spanOnlyCalibrationButton.Location = new Point(177, 216);
			spanOnlyCalibrationButton.Name = "spanOnlyCalibrationButton";
			spanOnlyCalibrationButton.Size = new Size(128, 17);
			spanOnlyCalibrationButton.TabIndex = 11;
			spanOnlyCalibrationButton.TabStop = true;
			spanOnlyCalibrationButton.Text = "Span Only Calibration";
			spanOnlyCalibrationButton.UseVisualStyleBackColor = true;
			//
			// SectionCalibrationWizard
			//
			AutoScaleBaseSize = new Size(5, 14);
			ClientSize = new Size(545, 629);
			Controls.Add(wizardWorksControl1);
			Controls.Add(statusBar1);
			Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "SectionCalibrationWizard";
			ShowInTaskbar = false;
			Text = "Section Calibration";
			((ISupportInitialize)(statusBarPanel1)).EndInit();
			((ISupportInitialize)(statusBarPanel2)).EndInit();
			wizardWorksControl1.ResumeLayout(false);
			calibrationTypePage.ResumeLayout(false);
			calibrationTypePage.PerformLayout();
			enterCalibrationWeightPage.ResumeLayout(false);
			enterCalibrationWeightPage.PerformLayout();
			calibrateZeroPage.ResumeLayout(false);
			trimLoadCellsPage.ResumeLayout(false);
			calibrateSpanPage.ResumeLayout(false);
			linearPointsPage.ResumeLayout(false);
			rezeroPage.ResumeLayout(false);
			finishPage.ResumeLayout(false);
			((ISupportInitialize)(errorProvider1)).EndInit();
			ResumeLayout(false);
		}

		#endregion
	}
}
