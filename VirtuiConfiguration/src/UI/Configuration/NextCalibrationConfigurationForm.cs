/*
 * Edits the calibration settings: the constructor copies them into the controls through LoadData,
 * then enables editing only when the security manager allows RESOURCE_ID. Save runs the form
 * validator, then SaveData writes the controls back into the settings object and calls its Save,
 * and the dialog result becomes OK. Load, validation and save all convert the date text with
 * CultureInfo.InstalledUICulture, so they agree on one date format. The days box is usable only
 * while the auto-adjust checkbox is checked and editing is allowed.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using EVTADOR.VIRTUi.Settings;
using EVTADOR.Windows.Forms.Validation;
using log4net;
using System.Globalization;

namespace EVTADOR.VIRTUi.UI.Configuration
{
	public class NextCalibrationConfigurationForm : System.Windows.Forms.Form, INextCalibrationConfigurationForm, IDialog
	{
		/// <summary>
		/// Resource checked in the constructor; if it is refused, every input and the Save button
		/// are disabled, leaving only Cancel.
		/// </summary>
		private const string RESOURCE_ID = "N1";

		private static readonly ILog m_logger =
			LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private readonly ISecurityManager m_securityManager;
		private readonly ICalibrationSettings m_settings;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button saveButton;
		private System.Windows.Forms.CheckBox displayCalibrationNotification;
		private System.Windows.Forms.Label themedLabel1;
		private System.Windows.Forms.TextBox nextCalibrationDate;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private EVTADOR.Windows.Forms.Validation.FormValidator formValidator;
		private EVTADOR.Windows.Forms.Validation.CustomValidator calibrationDateValidator;
		private System.Windows.Forms.CheckBox autoAdjustDueDate;
		private System.Windows.Forms.Label themedLabel2;
		private EVTADOR.Windows.Forms.Validation.NumericTextBox autoAdjustAmount;

		public NextCalibrationConfigurationForm(
			ICalibrationSettings settings,
			ISecurityManager securityManager)
		{
			if ( m_logger.IsInfoEnabled )
			{
				m_logger.Info("Entering NextCalibrationConfigurationForm");
			}

			try
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();

				m_settings = settings;
				m_securityManager = securityManager;

				// These replace the designer values set in InitializeComponent (IntegerOnly and
				// ValidateOnChange false), so they must come after that call.
				autoAdjustAmount.IntegerOnly = true;
				autoAdjustAmount.AllowNegative = false;
				autoAdjustAmount.ValidateOnChange = true;

				// Needs m_settings assigned above. It must run before the permission block,
				// because LoadData enables the days box from the checkbox alone, and the block
				// below narrows that by the permission.
				LoadData();

				bool allowed = m_securityManager.IsResourceAllowed(RESOURCE_ID);
				this.nextCalibrationDate.Enabled = allowed;
				this.displayCalibrationNotification.Enabled = allowed;
				this.autoAdjustDueDate.Enabled = allowed;
				this.autoAdjustAmount.Enabled = allowed && this.autoAdjustDueDate.Checked;
				this.saveButton.Enabled = allowed;
			}
			finally
			{
				if ( m_logger.IsInfoEnabled )
				{
					m_logger.Info("Exiting NextCalibrationConfigurationForm");
				}
			}
		}

		private void autoAdjustDueDate_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( m_logger.IsInfoEnabled )
			{
				m_logger.Info("Entering autoAdjustDueDate_CheckedChanged");
			}

			try
			{
				// Requiring Enabled as well keeps the days box locked for users without
				// permission, even when Checked changes in code.
				this.autoAdjustAmount.Enabled = this.autoAdjustDueDate.Checked && this.autoAdjustDueDate.Enabled;
			}
			finally
			{
				if ( m_logger.IsInfoEnabled )
				{
					m_logger.Info("Exiting autoAdjustDueDate_CheckedChanged");
				}
			}
		}

		private void calibrationDateValidator_Validating(object sender, EVTADOR.Windows.Forms.Validation.ValidatingCancelEventArgs e)
		{
			if ( m_logger.IsInfoEnabled )
			{
				m_logger.Info("Entering calibrationDateValidator_Validating");
			}

			try
			{
				TextBox textbox = e.ControlToValidate as TextBox;
				if ( textbox != null )
				{
					string txtvalue = textbox.Text;
					// The parsed value is discarded; only the throw matters. Empty or badly formed
					// text throws, and the catch below marks the field invalid.
					DateTime dt = DateTime.Parse(txtvalue, CultureInfo.InstalledUICulture);
					e.Valid = true;
				}
				else
				{
					// A validated control that is not a TextBox cannot hold a date, so it fails.
					e.Valid = false;
				}
			}
			catch
			{
				e.Valid = false;
			}
			finally
			{
				if ( m_logger.IsInfoEnabled )
				{
					m_logger.Info("Exiting calibrationDateValidator_Validating");
				}
			}
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			if ( m_logger.IsInfoEnabled )
			{
				m_logger.Info("Entering cancelButton_Click");
			}

			try
			{
				this.DialogResult = DialogResult.Cancel;
			}
			finally
			{
				if ( m_logger.IsInfoEnabled )
				{
					m_logger.Info("Exiting cancelButton_Click");
				}
			}
		}

		private void LoadData()
		{
			if ( m_logger.IsInfoEnabled )
			{
				m_logger.Info("Entering LoadData");
			}

			try
			{
				this.displayCalibrationNotification.Checked = m_settings.DisplayCalibrationNotification;
				// Written in the same culture that validation and SaveData parse with.
				this.nextCalibrationDate.Text = m_settings.NextCalibrationDate.ToString(CultureInfo.InstalledUICulture);
				this.autoAdjustDueDate.Checked = m_settings.AutoAdjustDueDate;
				this.autoAdjustAmount.Text = m_settings.DaysToAdjust.ToString(CultureInfo.InstalledUICulture);
				this.autoAdjustAmount.Enabled = this.autoAdjustDueDate.Checked;
			}
			finally
			{
				if ( m_logger.IsInfoEnabled )
				{
					m_logger.Info("Exiting LoadData");
				}
			}
		}

		private void saveButton_Click(object sender, System.EventArgs e)
		{
			if ( m_logger.IsInfoEnabled )
			{
				m_logger.Info("Entering saveButton_Click");
			}

			try
			{
				// When validation fails, nothing is written and DialogResult stays unset, so the
				// dialog remains open.
				if ( ValidateData() )
				{
					SaveData();
					this.DialogResult = DialogResult.OK;
				}
			}
			finally
			{
				if ( m_logger.IsInfoEnabled )
				{
					m_logger.Info("Exiting saveButton_Click");
				}
			}
		}

		private void SaveData()
		{
			if ( m_logger.IsInfoEnabled )
			{
				m_logger.Info("Entering SaveData");
			}

			try
			{
				m_settings.DisplayCalibrationNotification = this.displayCalibrationNotification.Checked;
				// If this throws FormatException, the catch below ends the method, so the
				// remaining assignments and m_settings.Save() do not run.
				m_settings.NextCalibrationDate = DateTime.Parse(this.nextCalibrationDate.Text, CultureInfo.InstalledUICulture);
				m_settings.AutoAdjustDueDate = autoAdjustDueDate.Checked;
				// When the days box does not report valid input, the stored DaysToAdjust is left
				// unchanged.
				if ( autoAdjustAmount.IsValid )
				{
					m_settings.DaysToAdjust = Int32.Parse(autoAdjustAmount.Text);
				}

				m_settings.Save();
			}
			catch(InvalidCastException)
			{

			}
			catch(FormatException)
			{
				
			}
			finally
			{
				if ( m_logger.IsInfoEnabled )
				{
					m_logger.Info("Exiting SaveData");
				}
			}
		}

		private bool ValidateData()
		{
			if ( m_logger.IsInfoEnabled )
			{
				m_logger.Info("Entering ValidateData");
			}

			try
			{
				// Validate must run first so that IsValid reflects the current field contents.
				formValidator.Validate();

				return formValidator.IsValid;
			}
			finally
			{
				if ( m_logger.IsInfoEnabled )
				{
					m_logger.Info("Exiting ValidateData");
				}
			}
		}
		#region Windows Form Designer generated code

		void IDialog.Show()
		{
			base.Show();
		}
		DialogResult IDialog.ShowDialog(IWin32Window parent)
		{
			return ShowDialog(parent);
		}
		bool IDialog.Visible
		{
			get
			{
				return this.Visible;
			}
			set
			{
				this.Visible = value;
			}
		}
		void IDialog.Hide()
		{
			// Inside an explicit interface member, this.Hide() resolves to Form.Hide, not back to
			// IDialog.Hide, so there is no recursion; Close below works the same way.
			this.Hide();
		}
		void IDialog.Close()
		{
			this.Close();
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NextCalibrationConfigurationForm));
			this.cancelButton = new System.Windows.Forms.Button();
			this.saveButton = new System.Windows.Forms.Button();
			this.displayCalibrationNotification = new System.Windows.Forms.CheckBox();
			this.themedLabel1 = new System.Windows.Forms.Label();
			this.nextCalibrationDate = new System.Windows.Forms.TextBox();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
			this.calibrationDateValidator = new EVTADOR.Windows.Forms.Validation.CustomValidator();
			this.formValidator = new EVTADOR.Windows.Forms.Validation.FormValidator();
			this.autoAdjustDueDate = new System.Windows.Forms.CheckBox();
			this.themedLabel2 = new System.Windows.Forms.Label();
			this.autoAdjustAmount = new EVTADOR.Windows.Forms.Validation.NumericTextBox();
			((System.ComponentModel.ISupportInitialize)(this.calibrationDateValidator)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.formValidator)).BeginInit();
			this.SuspendLayout();
			//
			// cancelButton
			//
			this.cancelButton.Anchor = (System.Windows.Forms.AnchorStyles)( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right );
			this.cancelButton.Location = new System.Drawing.Point(264, 152);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(72, 24);
			this.cancelButton.TabIndex = 0;
			this.cancelButton.Text = "&Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			//
			// saveButton
			//
			this.saveButton.Anchor = (System.Windows.Forms.AnchorStyles)( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right );
			this.saveButton.Location = new System.Drawing.Point(184, 152);
			this.saveButton.Name = "saveButton";
			this.saveButton.Size = new System.Drawing.Size(72, 24);
			this.saveButton.TabIndex = 1;
			this.saveButton.Text = "&Save";
			this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
			//
			// displayCalibrationNotification
			//
			this.displayCalibrationNotification.Anchor = (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right );
			this.displayCalibrationNotification.Location = new System.Drawing.Point(24, 72);
			this.displayCalibrationNotification.Name = "displayCalibrationNotification";
			this.displayCalibrationNotification.Size = new System.Drawing.Size(320, 16);
			this.displayCalibrationNotification.TabIndex = 2;
			this.displayCalibrationNotification.Text = "Display Calibration Due Notification";
			//
			// themedLabel1
			//
			this.themedLabel1.Location = new System.Drawing.Point(24, 16);
			this.themedLabel1.Name = "themedLabel1";
			this.themedLabel1.Size = new System.Drawing.Size(208, 16);
			this.themedLabel1.TabIndex = 3;
			this.themedLabel1.Text = "Next Calibration Date";
			//
			// nextCalibrationDate
			//
			this.nextCalibrationDate.Location = new System.Drawing.Point(24, 32);
			this.nextCalibrationDate.Name = "nextCalibrationDate";
			this.nextCalibrationDate.Size = new System.Drawing.Size(208, 21);
			this.nextCalibrationDate.TabIndex = 4;
			this.nextCalibrationDate.Text = "";
			//
			// errorProvider1
			//
			this.errorProvider1.ContainerControl = this;
			//
			// calibrationDateValidator
			//
			this.calibrationDateValidator.ControlToValidate = this.nextCalibrationDate;
			this.calibrationDateValidator.ErrorMessage = "The date format is invalid.";
			this.calibrationDateValidator.ErrorProvider = this.errorProvider1;
			this.calibrationDateValidator.Icon = ( (System.Drawing.Icon)( resources.GetObject("calibrationDateValidator.Icon") ) );
			this.calibrationDateValidator.Validating += new EVTADOR.Windows.Forms.Validation.ValidatingEventHandler(this.calibrationDateValidator_Validating);
			//
			// formValidator
			//
			this.formValidator.HostingForm = this;
			this.formValidator.ValidateOnAccept = false;
			//
			// autoAdjustDueDate
			//
			this.autoAdjustDueDate.Anchor = (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right );
			this.autoAdjustDueDate.Location = new System.Drawing.Point(24, 96);
			this.autoAdjustDueDate.Name = "autoAdjustDueDate";
			this.autoAdjustDueDate.Size = new System.Drawing.Size(320, 16);
			this.autoAdjustDueDate.TabIndex = 5;
			this.autoAdjustDueDate.Text = "Automatically adjust due date when calibration is done";
			this.autoAdjustDueDate.CheckedChanged += new System.EventHandler(this.autoAdjustDueDate_CheckedChanged);
			//
			// themedLabel2
			//
			this.themedLabel2.Location = new System.Drawing.Point(56, 120);
			this.themedLabel2.Name = "themedLabel2";
			this.themedLabel2.Size = new System.Drawing.Size(32, 16);
			this.themedLabel2.TabIndex = 6;
			this.themedLabel2.Text = "Days:";
			//
			// autoAdjustAmount
			//
			this.autoAdjustAmount.AllowNegative = false;
			this.autoAdjustAmount.Enabled = false;
			this.autoAdjustAmount.ErrorProvider = null;
			this.autoAdjustAmount.IntegerOnly = false;
			this.autoAdjustAmount.Location = new System.Drawing.Point(88, 118);
			this.autoAdjustAmount.Name = "autoAdjustAmount";
			this.autoAdjustAmount.Size = new System.Drawing.Size(48, 21);
			this.autoAdjustAmount.TabIndex = 7;
			this.autoAdjustAmount.Text = "";
			this.autoAdjustAmount.ValidateOnChange = false;
			//
			// NextCalibrationConfigurationForm
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(346, 184);
			this.Controls.Add(this.autoAdjustAmount);
			this.Controls.Add(this.themedLabel2);
			this.Controls.Add(this.autoAdjustDueDate);
			this.Controls.Add(this.nextCalibrationDate);
			this.Controls.Add(this.themedLabel1);
			this.Controls.Add(this.displayCalibrationNotification);
			this.Controls.Add(this.saveButton);
			this.Controls.Add(this.cancelButton);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 0 ) ));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NextCalibrationConfigurationForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Next Calibration Configuration";
			((System.ComponentModel.ISupportInitialize)(this.calibrationDateValidator)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.formValidator)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Overrides
		protected override void Dispose(bool disposing)
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion
	}
}
