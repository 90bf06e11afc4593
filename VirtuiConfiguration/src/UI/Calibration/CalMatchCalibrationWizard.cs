/*
 * Runs a step-by-step corner match calibration for one of four scales by sending text commands
 * such as "SC1.CAL0\r" through IIndicatorCommunications and recording which steps succeeded in
 * boolean fields. Button and measure handlers send the commands and set those fields. The page
 * validation handlers read them and cancel navigation until the current page's step has succeeded.
 * The Next handler jumps over pages according to the calibration type radio buttons and the two
 * check boxes on the weight page. The zero-based scale index, the parsed test weight and the
 * running count of calibrated cells are shared across handlers, so the weight page must be
 * validated and exited before the span, cell and linear steps use them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using EVTADOR.VIRTUi.Communications;
using EVTADOR.VIRTUi.Properties;
using EVTADOR.VIRTUi.Settings;
using EVTADOR.Windows.Forms;
using WizardWorks;
namespace EVTADOR.VIRTUi.UI.Calibration
{
	/// <summary>
	/// Callers that hold the form only as IDialog reach the ordinary Form members through the
	/// explicit implementations at the end of the class.
	/// </summary>
	public class CalMatchCalibrationWizard : Form, ICalMatchCalibrationWizard, IDialog
	{
		/// <summary>
		/// Page indices must match the order of pages in the WizardPages array built in
		/// InitializeComponent (type, weight, zero, trim cells, span, linear, re-zero, finish);
		/// reordering pages there without updating these values sends NavigateTo to the wrong page.
		/// </summary>
		private const int CALIBRATE_SPAN_PAGE = 4;
		private const int CALIBRATE_ZERO_PAGE = 2;
		private const int CALIBRATION_TYPE_PAGE = 0;
		private const int CALIBRATION_WEIGHT_PAGE = 1;
		private const int FINISH_PAGE = 7;
		private const int LINEAR_POINTS_PAGE = 5;
		private const int NORMALIZATION_PAGE = 3;
		private const int RE_ZERO_PAGE = 6;
		private static readonly ILog m_logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		private readonly ICalibrationSettings m_calibrationSettings;
		/// <summary>
		/// Number of cell rows whose CAL command succeeded since the weight page was last exited;
		/// compared with m_numberOfCellsToCalibrate to decide when to send NORM.
		/// </summary>
		private int m_cellsCalibrated;
		private readonly IIndicatorCommunications m_communications;
		/// <summary>
		/// These four flags gate the zero, span, re-zero and trim cells pages; each holds the
		/// result of the most recent attempt, so a failed retry clears an earlier success.
		/// </summary>
		private bool m_hasCalibratedSpan;
		private bool m_hasCalibratedZero;
		private bool m_hasRezeroed;
		private bool m_normalizationComplete;
		/// <summary>
		/// Set once in InitializeControls from the scale's AssignedCells count.
		/// </summary>
		private int m_numberOfCellsToCalibrate;
		private readonly ISecurityManager m_securityManager;
		/// <summary>
		/// Zero-based (0 to 3); every command adds 1 back, so scale 3 gives index 2 and commands
		/// beginning "SC3.".
		/// </summary>
		private readonly int m_selectedScaleIndex;
		private readonly ISettingsManager m_settingsManager;
		/// <summary>
		/// Set only when the weight page validates with a positive value; it stays 0 until then.
		/// </summary>
		private float m_testWeightAmount;
		#region Contructor/Destructor
		/// <summary>
		/// InitializeComponent runs before the argument checks, so the controls already exist if a
		/// check throws; the finally block logs the exit on both paths.
		/// </summary>
		public CalMatchCalibrationWizard(ICalibrationSettings calibrationSettings, ISecurityManager securityManager, IIndicatorCommunications communications, ISettingsManager settingsManager, int scaleToCalibrate)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering CalMatchCalibrationWizard");
			}
			try
			{
				// This call is required by the Windows Form Designer.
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
				// Only 1 through 4 pass; 0 or 5 throws before any field is assigned.
				if (scaleToCalibrate <= 0 || scaleToCalibrate > 4)
				{
					throw new ArgumentNullException("scaleToCalibrate has to be a valid scale number between 1 and 4.");
				}
				m_calibrationSettings = calibrationSettings;
				m_securityManager = securityManager;
				m_communications = communications;
				m_settingsManager = settingsManager;
				
				//convert to zero index:
				m_selectedScaleIndex = scaleToCalibrate - 1;
				
				// Initialize controls
				InitializeControls();
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting CalMatchCalibrationWizard");
				}
			}
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Sends WVAL and then CALSPAN only if WVAL succeeded. For a 500.5 weight on scale 2 the
		/// first command is "SC2.WVAL=500.5\r"; the invariant culture keeps the decimal point as
		/// '.' whatever the user's locale.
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

				bool success;
				using (new CursorChanger(Cursors.WaitCursor, this))
				{
					string command = String.Format(CultureInfo.InvariantCulture, "SC{0}.WVAL={1}\r", m_selectedScaleIndex + 1, m_testWeightAmount);
					success = m_communications.SendImmediateCommand(command);
					if (!success)
					{
						SetStatusMessage(Resources.SpanCalibrationErrorWVAL);
					}
					else
					{
						command = String.Format(CultureInfo.CurrentCulture, "SC{0}.CALSPAN\r", m_selectedScaleIndex + 1);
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
				}

				// Holds the result of the last command actually sent, so a WVAL failure also
				// leaves span uncalibrated.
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
		/// <summary>
		/// Keeps the wizard on the span page until a span calibration has succeeded.
		/// </summary>
		private void calibrateSpanPage_ValidatePage(object sender, WizardPageEventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering calibrateSpanPage_ValidatePage");
			}
			try
			{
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
		/// Sets the calibration type to CORNERMATCH, clears the linearization points, then captures
		/// zero with CAL0.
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

				bool success;
				using (new CursorChanger(Cursors.WaitCursor, this))
				{
					string command = String.Format(CultureInfo.CurrentCulture, "SC{0}.CALTYPE=CORNERMATCH\r", m_selectedScaleIndex + 1);
					success = m_communications.SendImmediateCommand(command);
					// Clear out the weight positions in the linear linearization table
					ClearLinearPoints();
					
					command = String.Format(CultureInfo.CurrentCulture, "SC{0}.CAL0\r", m_selectedScaleIndex + 1);
					// The short-circuit means CAL0 is not sent when CALTYPE failed; either failure
					// shows the same CAL0 error message.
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
		/// <summary>
		/// Either the Calibrate Zero or the Use Last Acquired Zero button can satisfy this check,
		/// because both set m_hasCalibratedZero.
		/// </summary>
		private void calibrateZeroPage_ValidatePage(object sender, WizardPageEventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering calibrateZeroPage_ValidatePage");
			}
			try
			{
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
		/// Handles Measure on a cell row: the row number from e.ControlIndex becomes the CAL
		/// suffix, so row 3 on scale 1 sends "SC1.CAL3\r". A success marks the row, disables it and
		/// enables the next row. A failure shows Failure and leaves the row enabled for another
		/// press.
		/// </summary>
		private void CalMatchControl_MeasurePress(object sender, MeasurePressEventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering CalMatchControl_MeasurePress");
			}
			try
			{
				bool success = true;

				// Among the rows, the test weight is sent only with row 1, because rows are enabled strictly in
				// order. If WVAL fails, CAL1 is not sent and row 1 stays enabled, so pressing
				// again retries both commands.
				if (e.ControlIndex == 1)
				{
					// If this is the first cell, we need to set the test weight amount before calibrating the first cell.			
					string command = String.Format(CultureInfo.InvariantCulture, "SC{0}.WVAL={1}\r", m_selectedScaleIndex + 1, m_testWeightAmount);
					success = m_communications.SendImmediateCommand(command);
					if (!success)
					{
						SetStatusMessage(Resources.SpanCalibrationErrorWVAL);
					}
				}

				if (success)
				{
					string command = String.Format(CultureInfo.CurrentCulture, "SC{0}.CAL{1}\r", m_selectedScaleIndex + 1, e.ControlIndex);
					success = m_communications.SendImmediateCommand(command);
					if (success)
					{
						m_cellsCalibrated++;
						m_calMatchControls[e.ControlIndex].SetStatus(Resources.Success);
						m_calMatchControls[e.ControlIndex].EnableButton(false);

						// Row 16 is the last key in m_calMatchControls, so it has no successor to
						// enable.
						if (e.ControlIndex < 16)
						{
							m_calMatchControls[e.ControlIndex + 1].EnableButton(success);
						}

						// With four assigned cells, the fourth successful CAL brings the count to
						// 4 and triggers NORM once; m_normalizationComplete then decides whether
						// the trim cells page can be left.
						if (m_cellsCalibrated == m_numberOfCellsToCalibrate)
						{
							// Normalize the cells
							command = String.Format(CultureInfo.CurrentCulture, "SC{0}.NORM\r", m_selectedScaleIndex + 1);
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
						m_calMatchControls[e.ControlIndex].SetStatus(Resources.Failure);
					}
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting CalMatchControl_MeasurePress");
				}
			}
		}
		/// <summary>
		/// Leaving the weight page restarts the cell sequence: the count goes back to zero and only
		/// row 1's button is enabled.
		/// </summary>
		private void enterCalibrationWeightPage_PageExit(object sender, WizardPageEventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering enterCalibrationWeightPage_PageExit");
			}
			try
			{
				m_cellsCalibrated = 0;
				m_calMatchControls[1].EnableButton(true);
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
		/// Besides validating, this is the only place m_testWeightAmount is set, so the span and
		/// cell steps depend on this page having passed.
		/// </summary>
		private void enterCalibrationWeightPage_ValidatePage(object sender, WizardPageEventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering enterCalibrationWeightPage_ValidatePage");
			}
			try
			{
				// Accepts 1 to 8 characters, parsed with the current culture, and the value must
				// be above zero. "12345.67" passes, while "123456.78" (9 characters), "0" and "-5"
				// are rejected. The stored float is later formatted with the invariant culture in
				// the WVAL command.
				if ((testWeightAmount.Text.Length > 0) && (testWeightAmount.Text.Length < 9))
				{
					float temp = 0f;
					// With NumberStyles.Float and the current culture, "12,5" parses to 12.5 in a
					// culture that uses a comma as its decimal separator.
					if (!Single.TryParse(testWeightAmount.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out temp))
					{
						e.CancelAction = true;
						SetStatusMessage(Resources.EnterAValidTestWeightAmount);
					}
					else if (temp > 0f)
					{
						m_testWeightAmount = temp;
						e.CancelAction = false;
						// Clears any earlier validation message once the value is accepted.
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
		/// Handles Measure on the linear point rows: factoryCalibrationControl2 through 6 map to
		/// points 1 through 5. Each sends WLIN.V{n} with the row's weight, then WLIN.C{n} only if
		/// that succeeded. A factoryCalibrationControl3 weight of 200 on scale 1 sends
		/// "SC1.WLIN.V2=200\r" and then "SC1.WLIN.C2\r".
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

				bool success;
				FactoryCalibrationControl control = sender as FactoryCalibrationControl;
				if (control != null)
				{
					// Measure is turned off before sending and turned back on only on failure, so
					// a succeeded point cannot be sent again from this row.
					control.EnableMeasure = false;

					using (new CursorChanger(Cursors.WaitCursor, this))
					{
						if (ReferenceEquals(control, factoryCalibrationControl2))
						{
							string command = String.Format(CultureInfo.CurrentCulture, "SC{0}.WLIN.V1={1}\r", m_selectedScaleIndex + 1, control.Weight);
							success = m_communications.SendImmediateCommand(command);
							command = String.Format(CultureInfo.CurrentCulture, "SC{0}.WLIN.C1\r", m_selectedScaleIndex + 1);
							success = (success && m_communications.SendImmediateCommand(command));

							control.Status = success ? Resources.Success : Resources.Error;
							control.EnableMeasure = !success;

							// The row's weight is passed to the next row as its previous step
							// weight whether or not the commands succeeded; row 6 has no next row.
							factoryCalibrationControl3.PreviousStepWeight = control.Weight;
						}
						if (ReferenceEquals(control, factoryCalibrationControl3))
						{
							string command = String.Format(CultureInfo.CurrentCulture, "SC{0}.WLIN.V2={1}\r", m_selectedScaleIndex + 1, control.Weight);
							success = m_communications.SendImmediateCommand(command);
							command = String.Format(CultureInfo.CurrentCulture, "SC{0}.WLIN.C2\r", m_selectedScaleIndex + 1);
							success = (success && m_communications.SendImmediateCommand(command));

							control.Status = success ? Resources.Success : Resources.Error;
							control.EnableMeasure = !success;

							factoryCalibrationControl4.PreviousStepWeight = control.Weight;
						}
						if (ReferenceEquals(control, factoryCalibrationControl4))
						{
							string command = String.Format(CultureInfo.CurrentCulture, "SC{0}.WLIN.V3={1}\r", m_selectedScaleIndex + 1, control.Weight);
							success = m_communications.SendImmediateCommand(command);
							command = String.Format(CultureInfo.CurrentCulture, "SC{0}.WLIN.C3\r", m_selectedScaleIndex + 1);
							success = (success && m_communications.SendImmediateCommand(command));

							control.Status = success ? Resources.Success : Resources.Error;
							control.EnableMeasure = !success;

							factoryCalibrationControl5.PreviousStepWeight = control.Weight;
						}
						if (ReferenceEquals(control, factoryCalibrationControl5))
						{
							string command = String.Format(CultureInfo.CurrentCulture, "SC{0}.WLIN.V4={1}\r", m_selectedScaleIndex + 1, control.Weight);
							success = m_communications.SendImmediateCommand(command);
							command = String.Format(CultureInfo.CurrentCulture, "SC{0}.WLIN.C4\r", m_selectedScaleIndex + 1);
							success = (success && m_communications.SendImmediateCommand(command));

							control.Status = success ? Resources.Success : Resources.Error;
							control.EnableMeasure = !success;

							factoryCalibrationControl6.PreviousStepWeight = control.Weight;
						}
						if (ReferenceEquals(control, factoryCalibrationControl6))
						{
							string command = String.Format(CultureInfo.CurrentCulture, "SC{0}.WLIN.V5={1}\r", m_selectedScaleIndex + 1, control.Weight);
							success = m_communications.SendImmediateCommand(command);
							command = String.Format(CultureInfo.CurrentCulture, "SC{0}.WLIN.C5\r", m_selectedScaleIndex + 1);
							success = (success && m_communications.SendImmediateCommand(command));

							control.Status = success ? Resources.Success : Resources.Error;
							control.EnableMeasure = !success;
						}
					}
				}

				// Overwrites the Transmitting message, so the per-point result is visible only in
				// each row's Status; a sender that is not a FactoryCalibrationControl sends
				// nothing and just clears the bar.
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
		/// Keys the cell rows by their 1-based row number, disables rows beyond the scale's
		/// assigned cell count, and labels each used row with its load cell's name. With
		/// AssignedCells of [3, 7], rows 1 and 2 take the names at LoadCellSettingsList[2] and [6],
		/// and rows 3 to 16 are disabled. Every used row starts with its button off; row 1 is
		/// enabled when the weight page is exited.
		/// </summary>
		private void InitializeControls()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering InitializeControls");
			}
			try
			{
				m_calMatchControls.Add(1, lcmCalMatchControl1);
				m_calMatchControls.Add(2, lcmCalMatchControl2);
				m_calMatchControls.Add(3, lcmCalMatchControl3);
				m_calMatchControls.Add(4, lcmCalMatchControl4);
				m_calMatchControls.Add(5, lcmCalMatchControl5);
				m_calMatchControls.Add(6, lcmCalMatchControl6);
				m_calMatchControls.Add(7, lcmCalMatchControl7);
				m_calMatchControls.Add(8, lcmCalMatchControl8);
				m_calMatchControls.Add(9, lcmCalMatchControl9);
				m_calMatchControls.Add(10, lcmCalMatchControl10);
				m_calMatchControls.Add(11, lcmCalMatchControl11);
				m_calMatchControls.Add(12, lcmCalMatchControl12);
				m_calMatchControls.Add(13, lcmCalMatchControl13);
				m_calMatchControls.Add(14, lcmCalMatchControl14);
				m_calMatchControls.Add(15, lcmCalMatchControl15);
				m_calMatchControls.Add(16, lcmCalMatchControl16);

				// The dictionary must be filled before this point because both loops index it; a
				// count above 16 would make m_calMatchControls[17] throw KeyNotFoundException.
				m_numberOfCellsToCalibrate = m_settingsManager.ScaleSettings[m_selectedScaleIndex].AssignedCells.Count;
				
				// Disable any controls outside the range of cells assigned to this scale
				for (int i = m_numberOfCellsToCalibrate + 1; i <= 16; ++i)
				{
					m_calMatchControls[i].Enabled = false;
				}
				
	
				for (int i = 0; i < m_numberOfCellsToCalibrate; ++i)
				{
					int cellIndex = m_settingsManager.ScaleSettings[m_selectedScaleIndex].AssignedCells[i];
					m_calMatchControls[i + 1].InitializeControl(i + 1);
					// AssignedCells holds 1-based cell numbers, hence the subtraction before
					// indexing the settings list.
					m_calMatchControls[i + 1].CellName = m_settingsManager.LoadCellSettingsList[cellIndex - 1].Name;
					m_calMatchControls[i + 1].EnableButton(false);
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
		/// Sends REZERO for the selected scale; the Next handler clears m_hasRezeroed each time it
		/// navigates here, so only a re-zero done on the current visit lets the page be left.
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

				bool success;
				using (new CursorChanger(Cursors.WaitCursor, this))
				{
					string command = String.Format(CultureInfo.CurrentCulture, "SC{0}.REZERO\r", m_selectedScaleIndex + 1);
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
		/// Blocks leaving the trim cells page until NORM has succeeded after the last assigned
		/// cell.
		/// </summary>
		private void trimLoadCellsPage_ValidatePage(object sender, WizardPageEventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering trimLoadCellsPage_ValidatePage");
			}
			try
			{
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
		/// Sends LASTZERO in place of CAL0 and sets the same zero flag. Unlike the Calibrate Zero
		/// path, it sends no CALTYPE and does not clear the linear points.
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

				bool success;
				using (new CursorChanger(Cursors.WaitCursor, this))
				{
					string command = String.Format(CultureInfo.CurrentCulture, "SC{0}.LASTZERO\r", m_selectedScaleIndex + 1);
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
		/// Writes the completion audit entry under the current user's identity, skipping it when
		/// App.AuditTrail is null. It moves and saves the calibration due date only when
		/// AutoAdjustDueDate is set, then closes the form.
		/// </summary>
		private void wizardWorksControl1_FinishButtonClick(object sender, WizardButtonClickEventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering wizardWorksControl1_FinishButtonClick");
			}
			try
			{
				App.AuditTrail?.AddEntry(new AuditTrail.AddTextEntryRequest(Resources.CornerMatchCalibrationCompletedSuccessfully, m_securityManager.CurrentPrincipal.Identity.Name));
				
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
		
		#endregion
		
		/// <summary>
		/// Signature used by SetStatusMessage to re-post itself through BeginInvoke.
		/// </summary>
		private delegate void SetStatusMessageInvoker(string message);
		/// <summary>
		/// Routes Next by the current page. Each jump calls NavigateTo and then sets CancelAction
		/// so the wizard does not also take its default step forward. Pages with no branch here
		/// (zero, re-zero) advance normally. Standard calibration with a certified weight and no
		/// chains goes 0, 1, 2, 3, 7. Without a certified weight it goes 0, 1, 2, 3, 4, 7. Span
		/// only goes 0, 1, 4, then linear, re-zero or finish.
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
					// skip the linear points page if not required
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
					else
					{
						// skip the re-zero page if not required					
						if (!usingChainsCheckBox.Checked)
						{
							wizardWorksControl1.NavigateTo(FINISH_PAGE);
							e.CancelAction = true;
						}
						else
						{
							wizardWorksControl1.NavigateTo(RE_ZERO_PAGE);
							m_hasRezeroed = false;
							e.CancelAction = true;
						}
					}
				}
				else if (wizardWorksControl1.CurrentPageIndex == CALIBRATE_SPAN_PAGE)
				{
					// skip the linear points page if not required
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
					// skip the re-zero page if not required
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
					// Only Enabled changes, not Checked; span only never reaches the normalization
					// page where the box is read.
					if (spanOnlyCalibrationButton.Checked)
					{
						useCertifiedTestWeights.Enabled = false;
						
					}
					else
					{
						useCertifiedTestWeights.Enabled = true;
						
					}
				}
				else if (wizardWorksControl1.CurrentPageIndex == CALIBRATION_WEIGHT_PAGE)
				{
					// Span only skips the zero and trim cells pages, so the flags they gate are
					// never checked on that path.
					if (spanOnlyCalibrationButton.Checked)
					{
						wizardWorksControl1.NavigateTo(CALIBRATE_SPAN_PAGE);
						e.CancelAction = true;
					}
					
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
		#region Helper Functions
		/// <summary>
		/// Sends WLIN.C0 for the selected scale and discards the result; called from the zero
		/// calibration between CALTYPE and CAL0.
		/// </summary>
		private void ClearLinearPoints()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering ClearLinearPoints");
			}
			try
			{
				string command = String.Format(CultureInfo.CurrentCulture, "SC{0}.WLIN.C0\r", m_selectedScaleIndex + 1);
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
		/// Writes to the first status bar panel on the UI thread. From any other thread it queues
		/// itself with BeginInvoke and returns before the text changes.
		/// </summary>
		private void SetStatusMessage(string message)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering SetStatusMessage");
			}
			try
			{
				if (!InvokeRequired)
				{
					statusBar1.Panels[0].Text = message;
				}
				else
				{
					SetStatusMessageInvoker method = SetStatusMessage;
					BeginInvoke(method, new object[] { message });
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
		#endregion

		#region Code from designer
		private System.Windows.Forms.StatusBar statusBar1;
		private WizardWorksControl wizardWorksControl1;
		private System.Windows.Forms.StatusBarPanel statusBarPanel1;
		private System.Windows.Forms.StatusBarPanel statusBarPanel2;
		private WizardWorksPage calibrateZeroPage;
		private WizardWorksPage enterCalibrationWeightPage;
		private WizardWorksPage trimLoadCellsPage;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.Button calibrateZeroButton;
		private TextBox testWeightAmount;
		private Label label2;
		private Label lblNormal;
		private Label label4;
		private Label label3;
		private Label lblWtPosition;
		private CalMatchControl lcmCalMatchControl16;
		private CalMatchControl lcmCalMatchControl15;
		private CalMatchControl lcmCalMatchControl14;
		private CalMatchControl lcmCalMatchControl13;
		private CalMatchControl lcmCalMatchControl12;
		private CalMatchControl lcmCalMatchControl11;
		private CalMatchControl lcmCalMatchControl10;
		private CalMatchControl lcmCalMatchControl9;
		private CalMatchControl lcmCalMatchControl8;
		private CalMatchControl lcmCalMatchControl7;
		private CalMatchControl lcmCalMatchControl6;
		private CalMatchControl lcmCalMatchControl5;
		private CalMatchControl lcmCalMatchControl4;
		private CalMatchControl lcmCalMatchControl3;
		private CalMatchControl lcmCalMatchControl2;
		private CalMatchControl lcmCalMatchControl1;
		private WizardWorksPage finishPage;
		private Label label5;
		private System.ComponentModel.IContainer components;
		private WizardWorksPage calibrationTypePage;
		/// <summary>
		/// Filled by InitializeControls with keys 1 to 16; its field initializer runs before the
		/// constructor body, so it exists when InitializeControls runs.
		/// </summary>
		private Dictionary<int, CalMatchControl> m_calMatchControls = new Dictionary<int, CalMatchControl>();
		private WizardWorksPage linearPointsPage;
		private RadioButton linearCalibrationButton;
		private RadioButton standardCalibrationButton;
		private FactoryCalibrationControl factoryCalibrationControl6;
		private FactoryCalibrationControl factoryCalibrationControl5;
		private FactoryCalibrationControl factoryCalibrationControl4;
		private FactoryCalibrationControl factoryCalibrationControl3;
		private FactoryCalibrationControl factoryCalibrationControl2;
		private Label label1;
		private Label label6;
		private Label label7;
		private WizardWorksPage calibrateSpanPage;
		private Button calibrateSpanButton;
		private CheckBox usingChainsCheckBox;
		private WizardWorksPage rezeroPage;
		private Button rezeroButton;
		private CheckBox useCertifiedTestWeights;
		private Button useLastAcquiredTareButton;
		private RadioButton spanOnlyCalibrationButton;
		/// <summary>
		/// Builds the eight pages. The order in WizardPages sets the indices that the page
		/// constants rely on. This method also wires every page validation, PageExit, button and
		/// Measure handler, including useLastAcquiredTareButton's click to
		/// useLastAcquiredZeroButton_Click.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalMatchCalibrationWizard));
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel2 = new System.Windows.Forms.StatusBarPanel();
			this.wizardWorksControl1 = new WizardWorks.WizardWorksControl();
			this.calibrationTypePage = new WizardWorks.WizardWorksPage();
			this.spanOnlyCalibrationButton = new System.Windows.Forms.RadioButton();
			this.linearCalibrationButton = new System.Windows.Forms.RadioButton();
			this.standardCalibrationButton = new System.Windows.Forms.RadioButton();
			this.enterCalibrationWeightPage = new WizardWorks.WizardWorksPage();
			this.useCertifiedTestWeights = new System.Windows.Forms.CheckBox();
			this.usingChainsCheckBox = new System.Windows.Forms.CheckBox();
			this.testWeightAmount = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.calibrateZeroPage = new WizardWorks.WizardWorksPage();
			this.useLastAcquiredTareButton = new System.Windows.Forms.Button();
			this.calibrateZeroButton = new System.Windows.Forms.Button();
			this.trimLoadCellsPage = new WizardWorks.WizardWorksPage();
			this.lcmCalMatchControl16 = new EVTADOR.VIRTUi.UI.Calibration.CalMatchControl();
			this.lcmCalMatchControl15 = new EVTADOR.VIRTUi.UI.Calibration.CalMatchControl();
			this.lcmCalMatchControl14 = new EVTADOR.VIRTUi.UI.Calibration.CalMatchControl();
			this.lcmCalMatchControl13 = new EVTADOR.VIRTUi.UI.Calibration.CalMatchControl();
			this.lcmCalMatchControl12 = new EVTADOR.VIRTUi.UI.Calibration.CalMatchControl();
			this.lcmCalMatchControl11 = new EVTADOR.VIRTUi.UI.Calibration.CalMatchControl();
			this.lcmCalMatchControl10 = new EVTADOR.VIRTUi.UI.Calibration.CalMatchControl();
			this.lcmCalMatchControl9 = new EVTADOR.VIRTUi.UI.Calibration.CalMatchControl();
			this.lcmCalMatchControl8 = new EVTADOR.VIRTUi.UI.Calibration.CalMatchControl();
			this.lcmCalMatchControl7 = new EVTADOR.VIRTUi.UI.Calibration.CalMatchControl();
			this.lcmCalMatchControl6 = new EVTADOR.VIRTUi.UI.Calibration.CalMatchControl();
			this.lcmCalMatchControl5 = new EVTADOR.VIRTUi.UI.Calibration.CalMatchControl();
			this.lcmCalMatchControl4 = new EVTADOR.VIRTUi.UI.Calibration.CalMatchControl();
			this.lcmCalMatchControl3 = new EVTADOR.VIRTUi.UI.Calibration.CalMatchControl();
			this.lcmCalMatchControl2 = new EVTADOR.VIRTUi.UI.Calibration.CalMatchControl();
			this.lcmCalMatchControl1 = new EVTADOR.VIRTUi.UI.Calibration.CalMatchControl();
			this.lblNormal = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.lblWtPosition = new System.Windows.Forms.Label();
			this.calibrateSpanPage = new WizardWorks.WizardWorksPage();
			this.calibrateSpanButton = new System.Windows.Forms.Button();
			this.linearPointsPage = new WizardWorks.WizardWorksPage();
			this.factoryCalibrationControl6 = new EVTADOR.VIRTUi.UI.Calibration.FactoryCalibrationControl();
			this.factoryCalibrationControl5 = new EVTADOR.VIRTUi.UI.Calibration.FactoryCalibrationControl();
			this.factoryCalibrationControl4 = new EVTADOR.VIRTUi.UI.Calibration.FactoryCalibrationControl();
			this.factoryCalibrationControl3 = new EVTADOR.VIRTUi.UI.Calibration.FactoryCalibrationControl();
			this.factoryCalibrationControl2 = new EVTADOR.VIRTUi.UI.Calibration.FactoryCalibrationControl();
			this.label1 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.rezeroPage = new WizardWorks.WizardWorksPage();
			this.rezeroButton = new System.Windows.Forms.Button();
			this.finishPage = new WizardWorks.WizardWorksPage();
			this.label5 = new System.Windows.Forms.Label();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).BeginInit();
			this.wizardWorksControl1.SuspendLayout();
			this.calibrationTypePage.SuspendLayout();
			this.enterCalibrationWeightPage.SuspendLayout();
			this.calibrateZeroPage.SuspendLayout();
			this.trimLoadCellsPage.SuspendLayout();
			this.calibrateSpanPage.SuspendLayout();
			this.linearPointsPage.SuspendLayout();
			this.rezeroPage.SuspendLayout();
			this.finishPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.SuspendLayout();
			//
			// statusBar1
			//
			this.statusBar1.Location = new System.Drawing.Point(0, 607);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
			this.statusBarPanel1,
			this.statusBarPanel2});
			this.statusBar1.ShowPanels = true;
			this.statusBar1.Size = new System.Drawing.Size(555, 22);
			this.statusBar1.SizingGrip = false;
			this.statusBar1.TabIndex = 0;
			//
			// statusBarPanel1
			//
			this.statusBarPanel1.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.statusBarPanel1.Name = "statusBarPanel1";
			this.statusBarPanel1.Width = 405;
			//
			// statusBarPanel2
			//
			this.statusBarPanel2.Name = "statusBarPanel2";
			this.statusBarPanel2.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
			this.statusBarPanel2.Width = 150;
			//
			// wizardWorksControl1
			//
			this.wizardWorksControl1.AccessibleRole = System.Windows.Forms.AccessibleRole.Default;
			this.wizardWorksControl1.AllowDrop = true;
			this.wizardWorksControl1.BackgroundImage = null;
			this.wizardWorksControl1.CausesValidation = true;
			this.wizardWorksControl1.Controls.Add(this.calibrationTypePage);
			this.wizardWorksControl1.Controls.Add(this.enterCalibrationWeightPage);
			this.wizardWorksControl1.Controls.Add(this.calibrateZeroPage);
			this.wizardWorksControl1.Controls.Add(this.trimLoadCellsPage);
			this.wizardWorksControl1.Controls.Add(this.calibrateSpanPage);
			this.wizardWorksControl1.Controls.Add(this.linearPointsPage);
			this.wizardWorksControl1.Controls.Add(this.rezeroPage);
			this.wizardWorksControl1.Controls.Add(this.finishPage);
			this.wizardWorksControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizardWorksControl1.InitialPageIndex = 0;
			this.wizardWorksControl1.Location = new System.Drawing.Point(0, 0);
			this.wizardWorksControl1.Name = "wizardWorksControl1";
			this.wizardWorksControl1.Size = new System.Drawing.Size(555, 607);
			this.wizardWorksControl1.TabIndex = 1;
			this.wizardWorksControl1.WizardButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
			this.wizardWorksControl1.WizardButtonFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.wizardWorksControl1.WizardCancelProperties.ConfirmationMessage = "Are you sure you want to cancel this wizard?";
			this.wizardWorksControl1.WizardCancelProperties.ConfirmOnCancel = true;
			this.wizardWorksControl1.WizardCancelProperties.ConfirmOnFormClose = false;
			this.wizardWorksControl1.WizardCancelProperties.ConfirmWindowTitle = "Confirm Cancel";
			this.wizardWorksControl1.WizardHeading = "Corner Match Calibration";
			this.wizardWorksControl1.WizardHeadingVisible = true;
			this.wizardWorksControl1.WizardImage = ((System.Drawing.Image)(resources.GetObject("wizardWorksControl1.WizardImage")));
			this.wizardWorksControl1.WizardImageStyle = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.wizardWorksControl1.WizardPages.AddRange(new WizardWorks.WizardWorksPage[] {
			this.calibrationTypePage,
			this.enterCalibrationWeightPage,
			this.calibrateZeroPage,
			this.trimLoadCellsPage,
			this.calibrateSpanPage,
			this.linearPointsPage,
			this.rezeroPage,
			this.finishPage});
			this.wizardWorksControl1.FinishButtonClick += new WizardWorks.WizardWorksControl.FinishButtonClickEventHandler(this.wizardWorksControl1_FinishButtonClick);
			this.wizardWorksControl1.NextButtonClick += new WizardWorks.WizardWorksControl.NextButtonClickEventHandler(this.wizardWorksControl1_NextButtonClick);
			//
			// calibrationTypePage
			//
			this.calibrationTypePage.ButtonConfig = new WizardWorks.ButtonConfiguration(this.calibrationTypePage, WizardWorks.enumConfigurationType.ctStart, true, true, true, true, false, true, false, true, new System.Drawing.Size(88, 24), WizardWorks.enumSpacingStyle.ssTogether, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false);
			this.calibrationTypePage.Controls.Add(this.spanOnlyCalibrationButton);
			this.calibrationTypePage.Controls.Add(this.linearCalibrationButton);
			this.calibrationTypePage.Controls.Add(this.standardCalibrationButton);
			this.calibrationTypePage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.calibrationTypePage.Location = new System.Drawing.Point(0, 0);
			this.calibrationTypePage.Name = "calibrationTypePage";
			this.calibrationTypePage.OverrideButtonState = false;
			this.calibrationTypePage.PageHeading = "Select the calibration type. Click \'Next\' when complete.";
			this.calibrationTypePage.PageType = WizardWorks.enumPageType.ptStart;
			this.calibrationTypePage.Size = new System.Drawing.Size(555, 607);
			this.calibrationTypePage.SuppressValidation = false;
			this.calibrationTypePage.TabIndex = 10;
			//
			// spanOnlyCalibrationButton
			//
			this.spanOnlyCalibrationButton.AutoSize = true;
			this.spanOnlyCalibrationButton.Location = new System.Drawing.Point(172, 223);
			this.spanOnlyCalibrationButton.Name = "spanOnlyCalibrationButton";
			this.spanOnlyCalibrationButton.Size = new System.Drawing.Size(128, 17);
			this.spanOnlyCalibrationButton.TabIndex = 7;
			this.spanOnlyCalibrationButton.TabStop = true;
			this.spanOnlyCalibrationButton.Text = "Span Only Calibration";
			this.spanOnlyCalibrationButton.UseVisualStyleBackColor = true;
			//
			// linearCalibrationButton
			//
			this.linearCalibrationButton.AutoSize = true;
			this.linearCalibrationButton.Location = new System.Drawing.Point(172, 186);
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
			this.standardCalibrationButton.Location = new System.Drawing.Point(172, 149);
			this.standardCalibrationButton.Name = "standardCalibrationButton";
			this.standardCalibrationButton.Size = new System.Drawing.Size(123, 17);
			this.standardCalibrationButton.TabIndex = 5;
			this.standardCalibrationButton.TabStop = true;
			this.standardCalibrationButton.Text = "Standard Calibration";
			this.standardCalibrationButton.UseVisualStyleBackColor = true;
			//
			// enterCalibrationWeightPage
			//
			this.enterCalibrationWeightPage.ButtonConfig = new WizardWorks.ButtonConfiguration(this.enterCalibrationWeightPage, WizardWorks.enumConfigurationType.ctRegular, true, true, true, true, true, true, false, true, new System.Drawing.Size(88, 24), WizardWorks.enumSpacingStyle.ssTogether, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false);
			this.enterCalibrationWeightPage.Controls.Add(this.useCertifiedTestWeights);
			this.enterCalibrationWeightPage.Controls.Add(this.usingChainsCheckBox);
			this.enterCalibrationWeightPage.Controls.Add(this.testWeightAmount);
			this.enterCalibrationWeightPage.Controls.Add(this.label2);
			this.enterCalibrationWeightPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.enterCalibrationWeightPage.Location = new System.Drawing.Point(0, 0);
			this.enterCalibrationWeightPage.Name = "enterCalibrationWeightPage";
			this.enterCalibrationWeightPage.OverrideButtonState = false;
			this.enterCalibrationWeightPage.PageHeading = "Enter the amount of test weight used to calibrate the scale.";
			this.enterCalibrationWeightPage.PageType = WizardWorks.enumPageType.ptStandard;
			this.enterCalibrationWeightPage.Size = new System.Drawing.Size(555, 607);
			this.enterCalibrationWeightPage.SuppressValidation = false;
			this.enterCalibrationWeightPage.TabIndex = 7;
			this.enterCalibrationWeightPage.PageExit += new WizardWorks.WizardWorksPage.PageExitEventHandler(this.enterCalibrationWeightPage_PageExit);
			this.enterCalibrationWeightPage.ValidatePage += new WizardWorks.WizardWorksPage.ValidatePageEventHandler(this.enterCalibrationWeightPage_ValidatePage);
			//
			// useCertifiedTestWeights
			//
			this.useCertifiedTestWeights.AutoSize = true;
			this.useCertifiedTestWeights.Location = new System.Drawing.Point(166, 191);
			this.useCertifiedTestWeights.Name = "useCertifiedTestWeights";
			this.useCertifiedTestWeights.Size = new System.Drawing.Size(276, 17);
			this.useCertifiedTestWeights.TabIndex = 6;
			this.useCertifiedTestWeights.Text = "Certified Test Weight Used During Cell Normalization";
			this.useCertifiedTestWeights.UseVisualStyleBackColor = true;
			//
			// usingChainsCheckBox
			//
			this.usingChainsCheckBox.AutoSize = true;
			this.usingChainsCheckBox.Location = new System.Drawing.Point(166, 243);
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
			this.calibrateZeroPage.ButtonConfig = new WizardWorks.ButtonConfiguration(this.calibrateZeroPage, WizardWorks.enumConfigurationType.ctRegular, true, true, true, true, true, true, false, true, new System.Drawing.Size(88, 24), WizardWorks.enumSpacingStyle.ssTogether, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false);
			this.calibrateZeroPage.Controls.Add(this.useLastAcquiredTareButton);
			this.calibrateZeroPage.Controls.Add(this.calibrateZeroButton);
			this.calibrateZeroPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.calibrateZeroPage.Location = new System.Drawing.Point(0, 0);
			this.calibrateZeroPage.Name = "calibrateZeroPage";
			this.calibrateZeroPage.OverrideButtonState = false;
			this.calibrateZeroPage.PageHeading = "Remove weight from the scale and click \'Calibrate\' to calibrate the zero point, " +
				"or click Use Last Acquired Zero. Click \'Next\' when complete.";
			this.calibrateZeroPage.PageType = WizardWorks.enumPageType.ptStandard;
			this.calibrateZeroPage.Size = new System.Drawing.Size(555, 607);
			this.calibrateZeroPage.SuppressValidation = false;
			this.calibrateZeroPage.TabIndex = 6;
			this.calibrateZeroPage.ValidatePage += new WizardWorks.WizardWorksPage.ValidatePageEventHandler(this.calibrateZeroPage_ValidatePage);
			//
			// useLastAcquiredTareButton
			//
			this.useLastAcquiredTareButton.Location = new System.Drawing.Point(149, 214);
			this.useLastAcquiredTareButton.Name = "useLastAcquiredTareButton";
			this.useLastAcquiredTareButton.Size = new System.Drawing.Size(256, 64);
			this.useLastAcquiredTareButton.TabIndex = 2;
			this.useLastAcquiredTareButton.Text = "Use Last Acquired Zero";
			this.useLastAcquiredTareButton.Click += new System.EventHandler(this.useLastAcquiredZeroButton_Click);
			//
			// calibrateZeroButton
			//
			this.calibrateZeroButton.Location = new System.Drawing.Point(149, 125);
			this.calibrateZeroButton.Name = "calibrateZeroButton";
			this.calibrateZeroButton.Size = new System.Drawing.Size(256, 64);
			this.calibrateZeroButton.TabIndex = 1;
			this.calibrateZeroButton.Text = "Calibrate Zero";
			this.calibrateZeroButton.Click += new System.EventHandler(this.calibrateZeroButton_Click);
			//
			// trimLoadCellsPage
			//
			this.trimLoadCellsPage.ButtonConfig = new WizardWorks.ButtonConfiguration(this.trimLoadCellsPage, WizardWorks.enumConfigurationType.ctRegular, true, true, true, true, true, true, false, true, new System.Drawing.Size(88, 24), WizardWorks.enumSpacingStyle.ssTogether, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false);
			this.trimLoadCellsPage.Controls.Add(this.lcmCalMatchControl16);
			this.trimLoadCellsPage.Controls.Add(this.lcmCalMatchControl15);
			this.trimLoadCellsPage.Controls.Add(this.lcmCalMatchControl14);
			this.trimLoadCellsPage.Controls.Add(this.lcmCalMatchControl13);
			this.trimLoadCellsPage.Controls.Add(this.lcmCalMatchControl12);
			this.trimLoadCellsPage.Controls.Add(this.lcmCalMatchControl11);
			this.trimLoadCellsPage.Controls.Add(this.lcmCalMatchControl10);
			this.trimLoadCellsPage.Controls.Add(this.lcmCalMatchControl9);
			this.trimLoadCellsPage.Controls.Add(this.lcmCalMatchControl8);
			this.trimLoadCellsPage.Controls.Add(this.lcmCalMatchControl7);
			this.trimLoadCellsPage.Controls.Add(this.lcmCalMatchControl6);
			this.trimLoadCellsPage.Controls.Add(this.lcmCalMatchControl5);
			this.trimLoadCellsPage.Controls.Add(this.lcmCalMatchControl4);
			this.trimLoadCellsPage.Controls.Add(this.lcmCalMatchControl3);
			this.trimLoadCellsPage.Controls.Add(this.lcmCalMatchControl2);
			this.trimLoadCellsPage.Controls.Add(this.lcmCalMatchControl1);
			this.trimLoadCellsPage.Controls.Add(this.lblNormal);
			this.trimLoadCellsPage.Controls.Add(this.label4);
			this.trimLoadCellsPage.Controls.Add(this.label3);
			this.trimLoadCellsPage.Controls.Add(this.lblWtPosition);
			this.trimLoadCellsPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trimLoadCellsPage.Location = new System.Drawing.Point(0, 0);
			this.trimLoadCellsPage.Name = "trimLoadCellsPage";
			this.trimLoadCellsPage.OverrideButtonState = false;
			this.trimLoadCellsPage.PageHeading = "Place the weight over each load cell in turn and click \'Measure\' to calibrate the" +
				" load cell. Click \'Next\' when all load cells are completed.";
			this.trimLoadCellsPage.PageType = WizardWorks.enumPageType.ptStandard;
			this.trimLoadCellsPage.Size = new System.Drawing.Size(555, 607);
			this.trimLoadCellsPage.SuppressValidation = false;
			this.trimLoadCellsPage.TabIndex = 8;
			this.trimLoadCellsPage.ValidatePage += new WizardWorks.WizardWorksPage.ValidatePageEventHandler(this.trimLoadCellsPage_ValidatePage);
			//
			// lcmCalMatchControl16
			//
			this.lcmCalMatchControl16.CellName = "Weight Position";
			this.lcmCalMatchControl16.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lcmCalMatchControl16.Location = new System.Drawing.Point(41, 493);
			this.lcmCalMatchControl16.Name = "lcmCalMatchControl16";
			this.lcmCalMatchControl16.Size = new System.Drawing.Size(472, 24);
			this.lcmCalMatchControl16.TabIndex = 35;
			this.lcmCalMatchControl16.MeasurePress += new System.EventHandler<EVTADOR.VIRTUi.UI.Calibration.MeasurePressEventArgs>(this.CalMatchControl_MeasurePress);
			//
			// lcmCalMatchControl15
			//
			this.lcmCalMatchControl15.CellName = "Weight Position";
			this.lcmCalMatchControl15.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lcmCalMatchControl15.Location = new System.Drawing.Point(41, 468);
			this.lcmCalMatchControl15.Name = "lcmCalMatchControl15";
			this.lcmCalMatchControl15.Size = new System.Drawing.Size(472, 24);
			this.lcmCalMatchControl15.TabIndex = 34;
			this.lcmCalMatchControl15.MeasurePress += new System.EventHandler<EVTADOR.VIRTUi.UI.Calibration.MeasurePressEventArgs>(this.CalMatchControl_MeasurePress);
			//
			// lcmCalMatchControl14
			//
			this.lcmCalMatchControl14.CellName = "Weight Position";
			this.lcmCalMatchControl14.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lcmCalMatchControl14.Location = new System.Drawing.Point(41, 443);
			this.lcmCalMatchControl14.Name = "lcmCalMatchControl14";
			this.lcmCalMatchControl14.Size = new System.Drawing.Size(472, 24);
			this.lcmCalMatchControl14.TabIndex = 33;
			this.lcmCalMatchControl14.MeasurePress += new System.EventHandler<EVTADOR.VIRTUi.UI.Calibration.MeasurePressEventArgs>(this.CalMatchControl_MeasurePress);
			//
			// lcmCalMatchControl13
			//
			this.lcmCalMatchControl13.CellName = "Weight Position";
			this.lcmCalMatchControl13.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lcmCalMatchControl13.Location = new System.Drawing.Point(41, 418);
			this.lcmCalMatchControl13.Name = "lcmCalMatchControl13";
			this.lcmCalMatchControl13.Size = new System.Drawing.Size(472, 24);
			this.lcmCalMatchControl13.TabIndex = 32;
			this.lcmCalMatchControl13.MeasurePress += new System.EventHandler<EVTADOR.VIRTUi.UI.Calibration.MeasurePressEventArgs>(this.CalMatchControl_MeasurePress);
			//
			// lcmCalMatchControl12
			//
			this.lcmCalMatchControl12.CellName = "Weight Position";
			this.lcmCalMatchControl12.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lcmCalMatchControl12.Location = new System.Drawing.Point(41, 393);
			this.lcmCalMatchControl12.Name = "lcmCalMatchControl12";
			this.lcmCalMatchControl12.Size = new System.Drawing.Size(472, 24);
			this.lcmCalMatchControl12.TabIndex = 31;
			this.lcmCalMatchControl12.MeasurePress += new System.EventHandler<EVTADOR.VIRTUi.UI.Calibration.MeasurePressEventArgs>(this.CalMatchControl_MeasurePress);
			//
			// lcmCalMatchControl11
			//
			this.lcmCalMatchControl11.CellName = "Weight Position";
			this.lcmCalMatchControl11.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lcmCalMatchControl11.Location = new System.Drawing.Point(41, 368);
			this.lcmCalMatchControl11.Name = "lcmCalMatchControl11";
			this.lcmCalMatchControl11.Size = new System.Drawing.Size(472, 24);
			this.lcmCalMatchControl11.TabIndex = 30;
			this.lcmCalMatchControl11.MeasurePress += new System.EventHandler<EVTADOR.VIRTUi.UI.Calibration.MeasurePressEventArgs>(this.CalMatchControl_MeasurePress);
			//
			// lcmCalMatchControl10
			//
			this.lcmCalMatchControl10.CellName = "Weight Position";
			this.lcmCalMatchControl10.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lcmCalMatchControl10.Location = new System.Drawing.Point(41, 343);
			this.lcmCalMatchControl10.Name = "lcmCalMatchControl10";
			this.lcmCalMatchControl10.Size = new System.Drawing.Size(472, 24);
			this.lcmCalMatchControl10.TabIndex = 29;
			this.lcmCalMatchControl10.MeasurePress += new System.EventHandler<EVTADOR.VIRTUi.UI.Calibration.MeasurePressEventArgs>(this.CalMatchControl_MeasurePress);
			//
			// lcmCalMatchControl9
			//
			this.lcmCalMatchControl9.CellName = "Weight Position";
			this.lcmCalMatchControl9.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lcmCalMatchControl9.Location = new System.Drawing.Point(41, 318);
			this.lcmCalMatchControl9.Name = "lcmCalMatchControl9";
			this.lcmCalMatchControl9.Size = new System.Drawing.Size(472, 24);
			this.lcmCalMatchControl9.TabIndex = 28;
			this.lcmCalMatchControl9.MeasurePress += new System.EventHandler<EVTADOR.VIRTUi.UI.Calibration.MeasurePressEventArgs>(this.CalMatchControl_MeasurePress);
			//
			// lcmCalMatchControl8
			//
			this.lcmCalMatchControl8.CellName = "Weight Position";
			this.lcmCalMatchControl8.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lcmCalMatchControl8.Location = new System.Drawing.Point(41, 293);
			this.lcmCalMatchControl8.Name = "lcmCalMatchControl8";
			this.lcmCalMatchControl8.Size = new System.Drawing.Size(472, 24);
			this.lcmCalMatchControl8.TabIndex = 27;
			this.lcmCalMatchControl8.MeasurePress += new System.EventHandler<EVTADOR.VIRTUi.UI.Calibration.MeasurePressEventArgs>(this.CalMatchControl_MeasurePress);
			//
			// lcmCalMatchControl7
			//
			this.lcmCalMatchControl7.CellName = "Weight Position";
			this.lcmCalMatchControl7.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lcmCalMatchControl7.Location = new System.Drawing.Point(41, 268);
			this.lcmCalMatchControl7.Name = "lcmCalMatchControl7";
			this.lcmCalMatchControl7.Size = new System.Drawing.Size(472, 24);
			this.lcmCalMatchControl7.TabIndex = 26;
			this.lcmCalMatchControl7.MeasurePress += new System.EventHandler<EVTADOR.VIRTUi.UI.Calibration.MeasurePressEventArgs>(this.CalMatchControl_MeasurePress);
			//
			// lcmCalMatchControl6
			//
			this.lcmCalMatchControl6.CellName = "Weight Position";
			this.lcmCalMatchControl6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lcmCalMatchControl6.Location = new System.Drawing.Point(41, 243);
			this.lcmCalMatchControl6.Name = "lcmCalMatchControl6";
			this.lcmCalMatchControl6.Size = new System.Drawing.Size(472, 24);
			this.lcmCalMatchControl6.TabIndex = 25;
			this.lcmCalMatchControl6.MeasurePress += new System.EventHandler<EVTADOR.VIRTUi.UI.Calibration.MeasurePressEventArgs>(this.CalMatchControl_MeasurePress);
			//
			// lcmCalMatchControl5
			//
			this.lcmCalMatchControl5.CellName = "Weight Position";
			this.lcmCalMatchControl5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lcmCalMatchControl5.Location = new System.Drawing.Point(41, 218);
			this.lcmCalMatchControl5.Name = "lcmCalMatchControl5";
			this.lcmCalMatchControl5.Size = new System.Drawing.Size(472, 24);
			this.lcmCalMatchControl5.TabIndex = 24;
			this.lcmCalMatchControl5.MeasurePress += new System.EventHandler<EVTADOR.VIRTUi.UI.Calibration.MeasurePressEventArgs>(this.CalMatchControl_MeasurePress);
			//
			// lcmCalMatchControl4
			//
			this.lcmCalMatchControl4.CellName = "Weight Position";
			this.lcmCalMatchControl4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lcmCalMatchControl4.Location = new System.Drawing.Point(41, 193);
			this.lcmCalMatchControl4.Name = "lcmCalMatchControl4";
			this.lcmCalMatchControl4.Size = new System.Drawing.Size(472, 24);
			this.lcmCalMatchControl4.TabIndex = 23;
			this.lcmCalMatchControl4.MeasurePress += new System.EventHandler<EVTADOR.VIRTUi.UI.Calibration.MeasurePressEventArgs>(this.CalMatchControl_MeasurePress);
			//
			// lcmCalMatchControl3
			//
			this.lcmCalMatchControl3.CellName = "Weight Position";
			this.lcmCalMatchControl3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lcmCalMatchControl3.Location = new System.Drawing.Point(41, 168);
			this.lcmCalMatchControl3.Name = "lcmCalMatchControl3";
			this.lcmCalMatchControl3.Size = new System.Drawing.Size(472, 24);
			this.lcmCalMatchControl3.TabIndex = 22;
			this.lcmCalMatchControl3.MeasurePress += new System.EventHandler<EVTADOR.VIRTUi.UI.Calibration.MeasurePressEventArgs>(this.CalMatchControl_MeasurePress);
			//
			// lcmCalMatchControl2
			//
			this.lcmCalMatchControl2.CellName = "Weight Position";
			this.lcmCalMatchControl2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lcmCalMatchControl2.Location = new System.Drawing.Point(41, 143);
			this.lcmCalMatchControl2.Name = "lcmCalMatchControl2";
			this.lcmCalMatchControl2.Size = new System.Drawing.Size(472, 24);
			this.lcmCalMatchControl2.TabIndex = 21;
			this.lcmCalMatchControl2.MeasurePress += new System.EventHandler<EVTADOR.VIRTUi.UI.Calibration.MeasurePressEventArgs>(this.CalMatchControl_MeasurePress);
			//
			// lcmCalMatchControl1
			//
			this.lcmCalMatchControl1.CellName = "Weight Position";
			this.lcmCalMatchControl1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lcmCalMatchControl1.Location = new System.Drawing.Point(41, 118);
			this.lcmCalMatchControl1.Name = "lcmCalMatchControl1";
			this.lcmCalMatchControl1.Size = new System.Drawing.Size(472, 24);
			this.lcmCalMatchControl1.TabIndex = 20;
			this.lcmCalMatchControl1.MeasurePress += new System.EventHandler<EVTADOR.VIRTUi.UI.Calibration.MeasurePressEventArgs>(this.CalMatchControl_MeasurePress);
			//
			// lblNormal
			//
			this.lblNormal.BackColor = System.Drawing.SystemColors.Highlight;
			this.lblNormal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblNormal.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.lblNormal.Location = new System.Drawing.Point(411, 95);
			this.lblNormal.Name = "lblNormal";
			this.lblNormal.Size = new System.Drawing.Size(102, 22);
			this.lblNormal.TabIndex = 15;
			this.lblNormal.Text = "Normalized Value";
			this.lblNormal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// label4
			//
			this.label4.BackColor = System.Drawing.SystemColors.Highlight;
			this.label4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label4.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.label4.Location = new System.Drawing.Point(262, 95);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(150, 22);
			this.label4.TabIndex = 14;
			this.label4.Text = "Status";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// label3
			//
			this.label3.BackColor = System.Drawing.SystemColors.Highlight;
			this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label3.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.label3.Location = new System.Drawing.Point(171, 95);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(92, 22);
			this.label3.TabIndex = 13;
			this.label3.Text = "Action";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// lblWtPosition
			//
			this.lblWtPosition.BackColor = System.Drawing.SystemColors.Highlight;
			this.lblWtPosition.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblWtPosition.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.lblWtPosition.Location = new System.Drawing.Point(41, 95);
			this.lblWtPosition.Name = "lblWtPosition";
			this.lblWtPosition.Size = new System.Drawing.Size(132, 22);
			this.lblWtPosition.TabIndex = 12;
			this.lblWtPosition.Text = "Weight Position";
			this.lblWtPosition.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// calibrateSpanPage
			//
			this.calibrateSpanPage.ButtonConfig = new WizardWorks.ButtonConfiguration(this.calibrateSpanPage, WizardWorks.enumConfigurationType.ctRegular, true, true, true, true, true, true, false, true, new System.Drawing.Size(88, 24), WizardWorks.enumSpacingStyle.ssTogether, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false);
			this.calibrateSpanPage.Controls.Add(this.calibrateSpanButton);
			this.calibrateSpanPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.calibrateSpanPage.Location = new System.Drawing.Point(0, 0);
			this.calibrateSpanPage.Name = "calibrateSpanPage";
			this.calibrateSpanPage.OverrideButtonState = false;
			this.calibrateSpanPage.PageHeading = "Add the certified weight to the scale and click \'Calibrate Span\' to calibrate th" +
				"e span point. Click \'Next\' when complete.";
			this.calibrateSpanPage.PageType = WizardWorks.enumPageType.ptStandard;
			this.calibrateSpanPage.Size = new System.Drawing.Size(555, 607);
			this.calibrateSpanPage.SuppressValidation = false;
			this.calibrateSpanPage.TabIndex = 12;
			this.calibrateSpanPage.ValidatePage += new WizardWorks.WizardWorksPage.ValidatePageEventHandler(this.calibrateSpanPage_ValidatePage);
			//
			// calibrateSpanButton
			//
			this.calibrateSpanButton.Location = new System.Drawing.Point(149, 162);
			this.calibrateSpanButton.Name = "calibrateSpanButton";
			this.calibrateSpanButton.Size = new System.Drawing.Size(256, 64);
			this.calibrateSpanButton.TabIndex = 2;
			this.calibrateSpanButton.Text = "Calibrate Span";
			this.calibrateSpanButton.Click += new System.EventHandler(this.calibrateSpanButton_Click);
			//
			// linearPointsPage
			//
			this.linearPointsPage.ButtonConfig = new WizardWorks.ButtonConfiguration(this.linearPointsPage, WizardWorks.enumConfigurationType.ctRegular, true, true, true, true, true, true, false, true, new System.Drawing.Size(88, 24), WizardWorks.enumSpacingStyle.ssTogether, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false);
			this.linearPointsPage.Controls.Add(this.factoryCalibrationControl6);
			this.linearPointsPage.Controls.Add(this.factoryCalibrationControl5);
			this.linearPointsPage.Controls.Add(this.factoryCalibrationControl4);
			this.linearPointsPage.Controls.Add(this.factoryCalibrationControl3);
			this.linearPointsPage.Controls.Add(this.factoryCalibrationControl2);
			this.linearPointsPage.Controls.Add(this.label1);
			this.linearPointsPage.Controls.Add(this.label6);
			this.linearPointsPage.Controls.Add(this.label7);
			this.linearPointsPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.linearPointsPage.Location = new System.Drawing.Point(0, 0);
			this.linearPointsPage.Name = "linearPointsPage";
			this.linearPointsPage.OverrideButtonState = false;
			this.linearPointsPage.PageHeading = resources.GetString("linearPointsPage.PageHeading");
			this.linearPointsPage.PageType = WizardWorks.enumPageType.ptStandard;
			this.linearPointsPage.Size = new System.Drawing.Size(555, 607);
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
			this.factoryCalibrationControl6.MeasurePress += new EVTADOR.VIRTUi.UI.Calibration.FactoryCalibrationControlMeasurePressEventHandler(this.factoryCalibrationControl_MeasurePress);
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
			this.factoryCalibrationControl5.MeasurePress += new EVTADOR.VIRTUi.UI.Calibration.FactoryCalibrationControlMeasurePressEventHandler(this.factoryCalibrationControl_MeasurePress);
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
			this.factoryCalibrationControl4.MeasurePress += new EVTADOR.VIRTUi.UI.Calibration.FactoryCalibrationControlMeasurePressEventHandler(this.factoryCalibrationControl_MeasurePress);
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
			this.factoryCalibrationControl3.MeasurePress += new EVTADOR.VIRTUi.UI.Calibration.FactoryCalibrationControlMeasurePressEventHandler(this.factoryCalibrationControl_MeasurePress);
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
			this.factoryCalibrationControl2.MeasurePress += new EVTADOR.VIRTUi.UI.Calibration.FactoryCalibrationControlMeasurePressEventHandler(this.factoryCalibrationControl_MeasurePress);
			//
			// label1
			//
			this.label1.BackColor = System.Drawing.SystemColors.Highlight;
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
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
			this.label6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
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
			this.label7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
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
			this.rezeroPage.ButtonConfig = new WizardWorks.ButtonConfiguration(this.rezeroPage, WizardWorks.enumConfigurationType.ctRegular, true, true, true, true, true, true, false, true, new System.Drawing.Size(88, 24), WizardWorks.enumSpacingStyle.ssTogether, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false);
			this.rezeroPage.Controls.Add(this.rezeroButton);
			this.rezeroPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rezeroPage.Location = new System.Drawing.Point(0, 0);
			this.rezeroPage.Name = "rezeroPage";
			this.rezeroPage.OverrideButtonState = false;
			this.rezeroPage.PageHeading = "Remove all weight from the scale, including chains and hooks. Click \'Re-Zero Cal" +
				"ibrate\' to reset zero. Click \'Next\' when complete.";
			this.rezeroPage.PageType = WizardWorks.enumPageType.ptStandard;
			this.rezeroPage.Size = new System.Drawing.Size(555, 607);
			this.rezeroPage.SuppressValidation = false;
			this.rezeroPage.TabIndex = 13;
			this.rezeroPage.ValidatePage += new WizardWorks.WizardWorksPage.ValidatePageEventHandler(this.rezeroPage_ValidatePage);
			//
			// rezeroButton
			//
			this.rezeroButton.Location = new System.Drawing.Point(151, 166);
			this.rezeroButton.Name = "rezeroButton";
			this.rezeroButton.Size = new System.Drawing.Size(256, 64);
			this.rezeroButton.TabIndex = 2;
			this.rezeroButton.Text = "Re-Zero Calibrate";
			this.rezeroButton.Click += new System.EventHandler(this.rezeroButton_Click);
			//
			// finishPage
			//
			this.finishPage.ButtonConfig = new WizardWorks.ButtonConfiguration(this.finishPage, WizardWorks.enumConfigurationType.ctFinish, true, true, true, true, true, false, true, true, new System.Drawing.Size(88, 24), WizardWorks.enumSpacingStyle.ssTogether, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false);
			this.finishPage.Controls.Add(this.label5);
			this.finishPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.finishPage.Location = new System.Drawing.Point(0, 0);
			this.finishPage.Name = "finishPage";
			this.finishPage.OverrideButtonState = false;
			this.finishPage.PageHeading = "Calibration Complete";
			this.finishPage.PageType = WizardWorks.enumPageType.ptFinish;
			this.finishPage.Size = new System.Drawing.Size(555, 607);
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
			this.label5.Text = "You have successfully calibrated the scale. Press \'Finish\' to exit the wizard.";
			//
			// imageList1
			//
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			//
			// errorProvider1
			//
			this.errorProvider1.ContainerControl = this;
			this.errorProvider1.DataMember = "";
			//
			// CalMatchCalibrationWizard
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(555, 629);
			this.Controls.Add(this.wizardWorksControl1);
			this.Controls.Add(this.statusBar1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CalMatchCalibrationWizard";
			this.ShowInTaskbar = false;
			this.Text = "Corner Match Calibration";
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).EndInit();
			this.wizardWorksControl1.ResumeLayout(false);
			this.calibrationTypePage.ResumeLayout(false);
			this.calibrationTypePage.PerformLayout();
			this.enterCalibrationWeightPage.ResumeLayout(false);
			this.enterCalibrationWeightPage.PerformLayout();
			this.calibrateZeroPage.ResumeLayout(false);
			this.trimLoadCellsPage.ResumeLayout(false);
			this.calibrateSpanPage.ResumeLayout(false);
			this.linearPointsPage.ResumeLayout(false);
			this.rezeroPage.ResumeLayout(false);
			this.finishPage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);
		}
		/// <summary>
		/// When disposing, also disposes the components container that owns imageList1 and
		/// errorProvider1.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region IDialog Members

		/// <summary>
		/// Explicit IDialog members forward to the matching Form members, so showing, hiding and
		/// closing behave the same through the interface.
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
			Show();
		}

		/// <summary>
		/// Reads and writes the form's own Visible property.
		/// </summary>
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
	}
}
