/*
 * Drives a four-page wizard that walks one scale through a temporary zero and span calibration by
 * sending text commands over an indicator link. The weight page checks and stores the test weight,
 * then reads the current CZ offset before the zero page. The zero and span buttons send commands
 * and set flags, and each page's validate handler reads its flag. Page-exit handlers reset state
 * in a set order: leaving the zero page clears the span result, and leaving the span page clears
 * the calibrating flag. Cancel writes the saved offset back while calibrating, and Finish records
 * an audit entry and may move the calibration due date.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace EVTADOR.VIRTUi.UI.Calibration
{
    /// <summary>
    /// Wizard that performs a temporary zero calibration of a scale.
    /// </summary>
    public class TemporaryZeroCalibrationWizard : Form, IDialog
    {
        /// <summary>
        /// Link to the indicator; every command in this form goes through it, formatted as
        /// "SC&lt;n&gt;.T.&lt;name&gt;" and ended by a carriage return.
        /// </summary>
        readonly Communications.IIndicatorCommunications m_communications;
        /// <summary>
        /// Set only by the span button from the result of its whole command chain, read by the span
        /// page's validation, and cleared whenever the zero page is left.
        /// </summary>
        bool m_hasCalibratedSpan;
        /// <summary>
        /// Set only by the zero button from the WZERO result and read by the zero page's
        /// validation; nothing else clears it, so one success lets later visits to that page pass.
        /// </summary>
        bool m_hasCalibratedZero;
        /// <summary>
        /// Raised by the zero button and cleared when the span page is left; Cancel uses it to
        /// decide whether to write the saved offset back.
        /// </summary>
        bool m_isCalibrating;
        readonly ISecurityManager m_securityManager;
        /// <summary>
        /// Zero-based, while every command adds one back, so the scale number in each command
        /// equals the number passed to the constructor.
        /// </summary>
        int m_selectedScaleIndex;
        readonly Settings.ICalibrationSettings m_settings;
        /// <summary>
        /// Holds the last test weight that passed validation; the span button sends it as the WVAL
        /// value.
        /// </summary>
        float m_testWeightAmount;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The wizard control holds the weight, zero, span and finish pages in that order; their
        /// ValidatePage and PageExit handlers below carry all of the wizard's state changes.
        /// </summary>
        private WizardWorks.WizardWorksControl wizardWorksControl1;
        private WizardWorks.WizardWorksPage weightAmountPage;
        private System.Windows.Forms.TextBox testWeightAmount;
        private System.Windows.Forms.Label label6;
        private WizardWorks.WizardWorksPage calibrateZeroPage;
        private EVTADOR.Windows.Forms.ThemedButton calibrateZeroButton;
        private WizardWorks.WizardWorksPage calibrateSpanPage;
        private EVTADOR.Windows.Forms.ThemedButton calibrateSpanButton;
        private WizardWorks.WizardWorksPage finishPage;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.StatusBar statusBar1;
        private System.Windows.Forms.StatusBarPanel statusBarPanel1;
        private System.Windows.Forms.StatusBarPanel statusBarPanel2;
        private System.Windows.Forms.ImageList imageList1;
        //log 4 net
        static readonly log4net.ILog m_logger = log4net.LogManager.GetLogger( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType );
        /// <summary>
        /// Starts as NaN and changes only when the CZ reply read on leaving the weight page parses.
        /// Cancel sends this value back only once one was read.
        /// </summary>
        double m_previousOffset = double.NaN;

        /// <summary>
        /// InitializeComponent has to run before InitializeControls, because InitializeControls
        /// writes to the status bar panel that InitializeComponent creates.
        /// </summary>
        public TemporaryZeroCalibrationWizard( Settings.ICalibrationSettings settings, ISecurityManager securityManager, Communications.IIndicatorCommunications communications, int scaleToCalibrate )
        {
            // log 4 net debug entry and exit message
            if ( m_logger.IsInfoEnabled ) m_logger.Info ( "Entering TemporaryZeroCalibrationWizard" );
            try
            {
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();

                //
                // Register with the FormPosManager
                //
                EVTADOR.Windows.Forms.FormPosManager.GetInstance().RegisterForm( this );

                //
                // make variables from the passed in arguments
                //
                m_settings = settings;
                m_securityManager = securityManager;
                m_communications = communications;

                // A caller asking for scale 2 stores index 1, and commands then go out as
                // "SC2.T...".
                m_selectedScaleIndex = scaleToCalibrate - 1;

                //
                // do whatever else initialization is necessary
                //
                InitializeControls();
            }
            finally
            {
                // log 4 net debug entry and exit message
                if ( m_logger.IsInfoEnabled ) m_logger.Info ( "Exiting TemporaryZeroCalibrationWizard" );
            }
        }

        #region IDialog Members

        /// <summary>
        /// The IDialog members pass straight through to the Form's own methods and Visible
        /// property, so callers can drive the wizard through the interface alone.
        /// </summary>
        DialogResult IDialog.ShowDialog( System.Windows.Forms.IWin32Window parent )
        {
            return ShowDialog( parent );
        }

        void IDialog.Close()
        {
            Close();
        }


        void IDialog.Hide()
        {
            this.Hide();
        }

        void IDialog.Show()
        {
            Show();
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

        #endregion

        /// <summary>
        /// Sends three commands in a fixed order, WVAL, WSPAN and then ZERO, and each one is sent
        /// only if the one before it succeeded; the status bar names the first command that failed.
        /// </summary>
        private void calibrateSpanButton_Click( object sender, EventArgs e )
        {
            // log 4 net debug entry and exit message
            if ( m_logger.IsInfoEnabled ) m_logger.Info ( "Entering calibrateSpanButton_Click" );
            try
            {
                SetStatusMessage( Properties.Resources.Transmitting );

                bool success;
                // The wait cursor stays up only while the commands are sent; the flag update below
                // happens after it is restored.
                using ( new Windows.Forms.CursorChanger( Cursors.WaitCursor, this ) )
                {
                    // send the weight value command
                    string commandString = string.Format( CultureInfo.InvariantCulture, "SC{0}.T.WVAL={1}\r", m_selectedScaleIndex + 1, m_testWeightAmount );
                    // The weight is formatted with the invariant culture, so 12.5 typed as "12,5"
                    // under a comma-decimal culture goes out as "SC1.T.WVAL=12.5" for scale 1.
                    success = m_communications.SendImmediateCommand( commandString );
                    if ( success )
                    {
                        // send the wspan command
                        commandString = string.Format( "SC{0}.T.WSPAN\r", m_selectedScaleIndex + 1 );
                        // WSPAN runs only once the indicator has accepted the test weight value.
                        success = m_communications.SendImmediateCommand( commandString );
                        if ( success )
                        {
                            // send the zero command
                            commandString = string.Format( "SC{0}.T.ZERO\r", m_selectedScaleIndex + 1 );
                            // ZERO is the last step, sent only after WSPAN succeeded.
                            success = m_communications.SendImmediateCommand( commandString );
                            if ( success )
                            {
                                // we were successful
                                SetStatusMessage( Properties.Resources.SpanCalibrationComplete );
                            }
                            else
                            {
                                // report the ZERO calibration error
                                SetStatusMessage( Properties.Resources.SpanCalibrationErrorTZERO );
                            }
                        }
                        else
                        {
                            // report the WSPAN calibration error
                            SetStatusMessage( Properties.Resources.SpanCalibrationErrorWSPAN );
                        }
                    }
                    else
                    {
                        // report the WVAL calibration error
                        SetStatusMessage( Properties.Resources.SpanCalibrationErrorWVAL );
                    }
                }

                // True only if all three commands succeeded; any failure leaves it false, and the
                // span page then refuses Next until a later click succeeds.
                m_hasCalibratedSpan = success;
            }
            finally
            {
                // log 4 net debug entry and exit message
                if ( m_logger.IsInfoEnabled ) m_logger.Info ( "Exiting calibrateSpanButton_Click" );
            }
        }


        private void calibrateSpanPage_PageExit( object sender, WizardWorks.WizardPageEventArgs e )
        {
            // log 4 net debug entry and exit message
            if ( m_logger.IsInfoEnabled ) m_logger.Info ( "Entering calibrateSpanPage_PageExit" );
            try
            {
                // Once the span page has been left, in either direction, Cancel no longer writes
                // the saved offset back.
                m_isCalibrating = false;
            }
            finally
            {
                // log 4 net debug entry and exit message
                if ( m_logger.IsInfoEnabled ) m_logger.Info ( "Exiting calibrateSpanPage_PageExit" );
            }
        }


        private void calibrateSpanPage_ValidatePage( object sender, WizardWorks.WizardPageEventArgs e )
        {
            // log 4 net debug entry and exit message
            if ( m_logger.IsInfoEnabled ) m_logger.Info ( "Entering calibrateSpanPage_ValidatePage" );
            try
            {
                // Blocks leaving the span page until a span calibration has succeeded since the
                // zero page was last left.
                e.CancelAction = !m_hasCalibratedSpan;
            }
            finally
            {
                // log 4 net debug entry and exit message
                if ( m_logger.IsInfoEnabled ) m_logger.Info ( "Exiting calibrateSpanPage_ValidatePage" );
            }
        }

        private void calibrateZeroButton_Click( object sender, EventArgs e )
        {
            //
            // log 4 net debug entry and exit message
            //
            if ( m_logger.IsInfoEnabled ) m_logger.Info ( "Entering calibrateZeroButton_Click" );

            try
            {
                // Raised before anything is sent, so even a failed WZERO attempt makes Cancel
                // restore the saved offset.
                m_isCalibrating = true;

                SetStatusMessage( Properties.Resources.Transmitting );

                bool success;
                using ( new Windows.Forms.CursorChanger( Cursors.WaitCursor, this ) )
                {
                    // send the zero command
                    string commandString = string.Format( "SC{0}.T.WZERO\r", m_selectedScaleIndex + 1 );
                    success = m_communications.SendImmediateCommand( commandString );
                    if ( success )
                    {
                        // we were successful
                        SetStatusMessage( Properties.Resources.ZeroCalibrationComplete );
                    }
                    else
                    {
                        // report the WZERO calibration error
                        SetStatusMessage( Properties.Resources.ZeroCalibrationErrorWZERO );
                    }
                }

                // A failed attempt sets this back to false, even after an earlier success.
                m_hasCalibratedZero = success;
            }
            finally
            {
                // log 4 net debug entry and exit message
                if ( m_logger.IsInfoEnabled ) m_logger.Info ( "Exiting calibrateZeroButton_Click" );
            }
        }


        private void calibrateZeroPage_PageExit( object sender, WizardWorks.WizardPageEventArgs e )
        {
            // log 4 net debug entry and exit message
            if ( m_logger.IsInfoEnabled ) m_logger.Info ( "Entering calibrateZeroPage_PageExit" );
            try
            {
                // Any exit from the zero page throws away an earlier span result, so reaching the
                // span page again needs a new span calibration.
                m_hasCalibratedSpan = false;
            }
            finally
            {
                // log 4 net debug entry and exit message
                if ( m_logger.IsInfoEnabled ) m_logger.Info ( "Exiting calibrateZeroPage_PageExit" );
            }
        }

        private void calibrateZeroPage_ValidatePage( object sender, WizardWorks.WizardPageEventArgs e )
        {
            // log 4 net debug entry and exit message
            if ( m_logger.IsInfoEnabled ) m_logger.Info ( "Entering calibrateZeroPage_ValidatePage" );
            try
            {
                // Blocks leaving the zero page until WZERO has succeeded at least once.
                e.CancelAction = !m_hasCalibratedZero;
            }
            finally
            {
                // log 4 net debug entry and exit message
                if ( m_logger.IsInfoEnabled ) m_logger.Info ( "Exiting calibrateZeroPage_ValidatePage" );
            }
        }

        /// <summary>
        /// With the port closed, the NoConnection message is left in the status bar and nothing
        /// else changes; with it open, the status bar is cleared.
        /// </summary>
        private void InitializeControls()
        {
            // log 4 net debug entry and exit message
            if ( m_logger.IsInfoEnabled ) m_logger.Info ( "Entering InitializeControls" );
            try
            {
                //
                // is the port open?
                //
                if ( !m_communications.IsOpen )
                {
                    SetStatusMessage( Properties.Resources.NoConnection );
                    return;
                }

                SetStatusMessage( "" );
            }
            finally
            {
                // log 4 net debug entry and exit message
                if ( m_logger.IsInfoEnabled ) m_logger.Info ( "Exiting InitializeControls" );
            }
        }

        private void SetStatusMessage( string message )
        {
            // log 4 net debug entry and exit message
            if ( m_logger.IsInfoEnabled ) m_logger.Info ( "Entering SetStatusMessage" );
            try
            {
                // Panel 0 is the spring-sized panel on the left; the owner-drawn panel beside it
                // is never written here.
                statusBar1.Panels[ 0 ].Text = message;
            }
            finally
            {
                // log 4 net debug entry and exit message
                if ( m_logger.IsInfoEnabled ) m_logger.Info ( "Exiting SetStatusMessage" );
            }
        }

        /// <summary>
        /// Runs on leaving the weight page, before the zero command can change anything, so the
        /// offset read here is the indicator's value from before this wizard's calibration.
        /// </summary>
        private void weightAmountPage_PageExit( object sender, WizardWorks.WizardPageEventArgs e )
        {
            // log 4 net debug entry and exit message
            if ( m_logger.IsInfoEnabled ) m_logger.Info ( "Entering weightAmountPage_PageExit" );
            try
            {
                //
                // save off previous offset data
                //
                string commandString = string.Format( "SC{0}.T.CZ=\r", m_selectedScaleIndex + 1 );
                // The CZ query returns the reply text; a reply that does not parse as an
                // invariant-culture number leaves m_previousOffset at its earlier value, NaN if
                // nothing was read yet.
                string text = m_communications.GetTerminatedData( commandString );
                double previousOffset;
                if ( double.TryParse( text, NumberStyles.Float, CultureInfo.InvariantCulture, out previousOffset ) )
                    m_previousOffset = previousOffset;
            }
            finally
            {
                // log 4 net debug entry and exit message
                if ( m_logger.IsInfoEnabled ) m_logger.Info ( "Exiting weightAmountPage_PageExit" );
            }
        }

        /// <summary>
        /// The weight must be 1 to 8 characters, parse under the current culture and be above zero;
        /// each failure keeps the wizard on the page and shows the same prompt.
        /// </summary>
        private void weightAmountPage_ValidatePage( object sender, WizardWorks.WizardPageEventArgs e )
        {
            // log 4 net debug entry and exit message
            if ( m_logger.IsInfoEnabled ) m_logger.Info ( "Entering weightAmountPage_ValidatePage" );
            try
            {
                //
                // check to be sure that the text is valid
                //
                const int MAXLENGTH = 9;
                // Length must be under MAXLENGTH, so at most eight characters: "1234.567" passes
                // this test and "12345.678" does not.
                if ( ( testWeightAmount.Text.Length > 0 ) && ( testWeightAmount.Text.Length < MAXLENGTH ) )
                {
                    float weightAmount = 0F;

                    // Parsed with the current culture, unlike the invariant formatting used when
                    // the value is sent.
                    if ( !float.TryParse( testWeightAmount.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out weightAmount ) )
                    {
                        e.CancelAction = true;
                        SetStatusMessage( Properties.Resources.EnterAValidTestWeightAmount );
                        return;
                    }

                    // Zero and negative weights are refused here; only a positive value replaces
                    // m_testWeightAmount.
                    if ( weightAmount > 0 )
                    {
                        //
                        // data is good -- continue
                        //
                        m_testWeightAmount = weightAmount;
                        e.CancelAction = false;
                        SetStatusMessage( "" );
                    }
                    else
                    {
                        //
                        // data is bad -- prevent next
                        //
                        e.CancelAction = true;
                        SetStatusMessage( Properties.Resources.EnterAValidTestWeightAmount );
                    }
                }
                else
                {
                    //
                    // data is bad -- prevent next
                    //
                    e.CancelAction = true;
                    SetStatusMessage( Properties.Resources.EnterAValidTestWeightAmount );
                }
            }
            finally
            {
                // log 4 net debug entry and exit message
                if ( m_logger.IsInfoEnabled ) m_logger.Info ( "Exiting weightAmountPage_ValidatePage" );
            }
        }

        /// <summary>
        /// Writes back the offset saved on leaving the weight page. This happens only while
        /// m_isCalibrating is set, which is from the first Calibrate Zero click until the span page
        /// is left, and only when an offset was read.
        /// </summary>
        private void wizardWorksControl1_CancelButtonClick( object sender, WizardWorks.WizardButtonClickEventArgs e )
        {
            // log 4 net debug entry and exit message
            if ( m_logger.IsInfoEnabled ) m_logger.Info ( "Entering wizardWorksControl1_CancelButtonClick" );
            // Both conditions must hold: calibration started and an offset was actually read;
            // otherwise Cancel sends nothing.
            try
            {
                //
                // restore the scale to the previous setting
                //
                if ( m_isCalibrating && !double.IsNaN( m_previousOffset ) )
                {
                    // The saved offset is written with the invariant culture, for example 1234.5
                    // on scale 1 becomes "SC1.T.CZ=1234.5\r".
                    string commandString = string.Format( CultureInfo.InvariantCulture, "SC{0}.T.CZ={1}\r", m_selectedScaleIndex + 1, m_previousOffset );
                    m_communications.SendImmediateCommand( commandString );
                }

            }
            finally
            {
                // log 4 net debug entry and exit message
                if ( m_logger.IsInfoEnabled ) m_logger.Info ( "Exiting wizardWorksControl1_CancelButtonClick" );
            }
        }

        /// <summary>
        /// Adds an audit entry carrying the current user's identity name, skipped when
        /// App.AuditTrail is null, then handles the due date and closes the form.
        /// </summary>
        private void wizardWorksControl1_FinishButtonClick( object sender, WizardWorks.WizardButtonClickEventArgs e )
        {
            // log 4 net debug entry and exit message
            if ( m_logger.IsInfoEnabled ) m_logger.Info ( "Entering wizardWorksControl1_FinishButtonClick" );
            try
            {
                // Record audit trail entry
                App.AuditTrail?.AddEntry(
                    new AuditTrail.AddTextEntryRequest( Properties.Resources.TemporaryZeroCalibrationSuccessful,
                    m_securityManager.CurrentPrincipal.Identity.Name ) );

                // The due date moves and is saved only when the settings ask for it; otherwise the
                // settings are not saved here.
                if ( m_settings.AutoAdjustDueDate )
                {
                    m_settings.AdjustDueDate();
                    m_settings.Save();
                }
                // Closing comes last, after the audit entry and any settings save.
                Close();
            }
            finally
            {
                // log 4 net debug entry and exit message
                if ( m_logger.IsInfoEnabled ) m_logger.Info ( "Exiting wizardWorksControl1_FinishButtonClick" );
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components owns the image list created in InitializeComponent, so disposing it also
            // releases that list.
            if ( disposing )
            {
                if ( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( TemporaryZeroCalibrationWizard ) );
            this.wizardWorksControl1 = new WizardWorks.WizardWorksControl();
            this.weightAmountPage = new WizardWorks.WizardWorksPage();
            this.testWeightAmount = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.calibrateZeroPage = new WizardWorks.WizardWorksPage();
            this.calibrateZeroButton = new EVTADOR.Windows.Forms.ThemedButton();
            this.calibrateSpanPage = new WizardWorks.WizardWorksPage();
            this.calibrateSpanButton = new EVTADOR.Windows.Forms.ThemedButton();
            this.finishPage = new WizardWorks.WizardWorksPage();
            this.label5 = new System.Windows.Forms.Label();
            this.statusBar1 = new System.Windows.Forms.StatusBar();
            this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanel2 = new System.Windows.Forms.StatusBarPanel();
            this.imageList1 = new System.Windows.Forms.ImageList( this.components );
            this.wizardWorksControl1.SuspendLayout();
            this.weightAmountPage.SuspendLayout();
            this.calibrateZeroPage.SuspendLayout();
            this.calibrateSpanPage.SuspendLayout();
            this.finishPage.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.statusBarPanel1 ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.statusBarPanel2 ) ).BeginInit();
            this.SuspendLayout();
            // 
            // wizardWorksControl1
            // 
            this.wizardWorksControl1.AccessibleRole = System.Windows.Forms.AccessibleRole.Default;
            this.wizardWorksControl1.AllowDrop = true;
            this.wizardWorksControl1.BackgroundImage = null;
            this.wizardWorksControl1.CausesValidation = true;
            this.wizardWorksControl1.Controls.Add( this.weightAmountPage );
            this.wizardWorksControl1.Controls.Add( this.calibrateZeroPage );
            this.wizardWorksControl1.Controls.Add( this.calibrateSpanPage );
            this.wizardWorksControl1.Controls.Add( this.finishPage );
            this.wizardWorksControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardWorksControl1.InitialPageIndex = 0;
            this.wizardWorksControl1.Location = new System.Drawing.Point( 0, 0 );
            this.wizardWorksControl1.Name = "wizardWorksControl1";
            this.wizardWorksControl1.Size = new System.Drawing.Size( 437, 350 );
            this.wizardWorksControl1.TabIndex = 2;
            this.wizardWorksControl1.WizardButtonFlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.wizardWorksControl1.WizardButtonFont = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.wizardWorksControl1.WizardCancelProperties.ConfirmationMessage = "Are you sure you want to cancel this wizard?";
            this.wizardWorksControl1.WizardCancelProperties.ConfirmOnCancel = true;
            this.wizardWorksControl1.WizardCancelProperties.ConfirmOnFormClose = false;
            this.wizardWorksControl1.WizardCancelProperties.ConfirmWindowTitle = "Confirm Cancel";
            this.wizardWorksControl1.WizardHeading = "Temporary Zero Calibration";
            this.wizardWorksControl1.WizardHeadingVisible = true;
            this.wizardWorksControl1.WizardImage = ( (System.Drawing.Image)( resources.GetObject( "wizardWorksControl1.WizardImage" ) ) );
            this.wizardWorksControl1.WizardImageStyle = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.wizardWorksControl1.WizardPages.AddRange( new WizardWorks.WizardWorksPage[] {
            this.weightAmountPage,
            this.calibrateZeroPage,
            this.calibrateSpanPage,
            this.finishPage} );
            this.wizardWorksControl1.FinishButtonClick += new WizardWorks.WizardWorksControl.FinishButtonClickEventHandler( this.wizardWorksControl1_FinishButtonClick );
            this.wizardWorksControl1.CancelButtonClick += new WizardWorks.WizardWorksControl.CancelButtonClickEventHandler( this.wizardWorksControl1_CancelButtonClick );
            // 
            // weightAmountPage
            // 
            this.weightAmountPage.ButtonConfig = new WizardWorks.ButtonConfiguration( this.weightAmountPage, WizardWorks.enumConfigurationType.HideLeftButton, true, true, true, true, false, true, false, true, new System.Drawing.Size( 88, 24 ), WizardWorks.enumSpacingStyle.AlignRight, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false );
            this.weightAmountPage.Controls.Add( this.testWeightAmount );
            this.weightAmountPage.Controls.Add( this.label6 );
            this.weightAmountPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.weightAmountPage.Location = new System.Drawing.Point( 0, 0 );
            this.weightAmountPage.Name = "weightAmountPage";
            this.weightAmountPage.OverrideButtonState = false;
            this.weightAmountPage.PageHeading = "Enter the amount of test weight used for full span calibration. Click \'Next\' when" +
                " complete.";
            this.weightAmountPage.PageType = WizardWorks.enumPageType.Common;
            this.weightAmountPage.Size = new System.Drawing.Size( 437, 350 );
            this.weightAmountPage.SuppressValidation = false;
            this.weightAmountPage.TabIndex = 10;
            this.weightAmountPage.PageExit += new WizardWorks.WizardWorksPage.PageExitEventHandler( this.weightAmountPage_PageExit );
            this.weightAmountPage.ValidatePage += new WizardWorks.WizardWorksPage.ValidatePageEventHandler( this.weightAmountPage_ValidatePage );
            // 
            // testWeightAmount
            // 
            this.testWeightAmount.Location = new System.Drawing.Point( 128, 142 );
            this.testWeightAmount.Name = "testWeightAmount";
            this.testWeightAmount.Size = new System.Drawing.Size( 181, 21 );
            this.testWeightAmount.TabIndex = 1;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point( 125, 126 );
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size( 118, 13 );
            this.label6.TabIndex = 0;
            this.label6.Text = "Amount of Test Weight";
            // 
            // calibrateZeroPage
            // 
            this.calibrateZeroPage.ButtonConfig = new WizardWorks.ButtonConfiguration( this.calibrateZeroPage, WizardWorks.enumConfigurationType.Standard, true, true, true, true, true, true, false, true, new System.Drawing.Size( 88, 24 ), WizardWorks.enumSpacingStyle.AlignRight, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false );
            this.calibrateZeroPage.Controls.Add( this.calibrateZeroButton );
            this.calibrateZeroPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.calibrateZeroPage.Location = new System.Drawing.Point( 0, 0 );
            this.calibrateZeroPage.Name = "calibrateZeroPage";
            this.calibrateZeroPage.OverrideButtonState = false;
            this.calibrateZeroPage.PageHeading = "Remove weight from the scale and click \'Calibrate\' to calibrate the zero point." +
                " Click \'Next\' when complete.";
            this.calibrateZeroPage.PageType = WizardWorks.enumPageType.Common;
            this.calibrateZeroPage.Size = new System.Drawing.Size( 437, 350 );
            this.calibrateZeroPage.SuppressValidation = false;
            this.calibrateZeroPage.TabIndex = 6;
            this.calibrateZeroPage.PageExit += new WizardWorks.WizardWorksPage.PageExitEventHandler( this.calibrateZeroPage_PageExit );
            this.calibrateZeroPage.ValidatePage += new WizardWorks.WizardWorksPage.ValidatePageEventHandler( this.calibrateZeroPage_ValidatePage );
            // 
            // calibrateZeroButton
            // 
            this.calibrateZeroButton.Location = new System.Drawing.Point( 90, 143 );
            this.calibrateZeroButton.Name = "calibrateZeroButton";
            this.calibrateZeroButton.Size = new System.Drawing.Size( 256, 64 );
            this.calibrateZeroButton.TabIndex = 0;
            this.calibrateZeroButton.Text = "Calibrate Zero";
            this.calibrateZeroButton.Click += new System.EventHandler( this.calibrateZeroButton_Click );
            // 
            // calibrateSpanPage
            // 
            this.calibrateSpanPage.ButtonConfig = new WizardWorks.ButtonConfiguration( this.calibrateSpanPage, WizardWorks.enumConfigurationType.Standard, true, true, true, true, true, true, false, true, new System.Drawing.Size( 88, 24 ), WizardWorks.enumSpacingStyle.AlignRight, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false );
            this.calibrateSpanPage.Controls.Add( this.calibrateSpanButton );
            this.calibrateSpanPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.calibrateSpanPage.Location = new System.Drawing.Point( 0, 0 );
            this.calibrateSpanPage.Name = "calibrateSpanPage";
            this.calibrateSpanPage.OverrideButtonState = false;
            this.calibrateSpanPage.PageHeading = "Add weight to the scale and click \'Calibrate\' to calibrate the span point. C" +
                "lick \'Next\' when complete.";
            this.calibrateSpanPage.PageType = WizardWorks.enumPageType.Common;
            this.calibrateSpanPage.Size = new System.Drawing.Size( 437, 350 );
            this.calibrateSpanPage.SuppressValidation = false;
            this.calibrateSpanPage.TabIndex = 11;
            this.calibrateSpanPage.PageExit += new WizardWorks.WizardWorksPage.PageExitEventHandler( this.calibrateSpanPage_PageExit );
            this.calibrateSpanPage.ValidatePage += new WizardWorks.WizardWorksPage.ValidatePageEventHandler( this.calibrateSpanPage_ValidatePage );
            // 
            // calibrateSpanButton
            // 
            this.calibrateSpanButton.Location = new System.Drawing.Point( 90, 143 );
            this.calibrateSpanButton.Name = "calibrateSpanButton";
            this.calibrateSpanButton.Size = new System.Drawing.Size( 256, 64 );
            this.calibrateSpanButton.TabIndex = 1;
            this.calibrateSpanButton.Text = "Calibrate Span";
            this.calibrateSpanButton.Click += new System.EventHandler( this.calibrateSpanButton_Click );
            // 
            // finishPage
            // 
            this.finishPage.ButtonConfig = new WizardWorks.ButtonConfiguration( this.finishPage, WizardWorks.enumConfigurationType.HideRightButton, true, true, true, true, true, false, true, false, new System.Drawing.Size( 88, 24 ), WizardWorks.enumSpacingStyle.AlignRight, 2, "< Back", "Next >", "Finish", "Cancel", "Help", false );
            this.finishPage.Controls.Add( this.label5 );
            this.finishPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.finishPage.Location = new System.Drawing.Point( 0, 0 );
            this.finishPage.Name = "finishPage";
            this.finishPage.OverrideButtonState = false;
            this.finishPage.PageHeading = "Calibration Complete";
            this.finishPage.PageType = WizardWorks.enumPageType.NoUserInteractNoCancel;
            this.finishPage.Size = new System.Drawing.Size( 437, 350 );
            this.finishPage.SuppressValidation = false;
            this.finishPage.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font( "Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.label5.Location = new System.Drawing.Point( 48, 112 );
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size( 340, 80 );
            this.label5.TabIndex = 0;
            this.label5.Text = "You have successfully calibrated the scale. Press \'Finish\' to exit the wizard.";
            // 
            // statusBar1
            // 
            this.statusBar1.Location = new System.Drawing.Point( 0, 350 );
            this.statusBar1.Name = "statusBar1";
            this.statusBar1.Panels.AddRange( new System.Windows.Forms.StatusBarPanel[] {
            this.statusBarPanel1,
            this.statusBarPanel2} );
            this.statusBar1.ShowPanels = true;
            this.statusBar1.Size = new System.Drawing.Size( 437, 24 );
            this.statusBar1.SizingGrip = false;
            this.statusBar1.TabIndex = 3;
            this.statusBar1.Text = "statusBar1";
            // 
            // statusBarPanel1
            // 
            this.statusBarPanel1.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.statusBarPanel1.Name = "statusBarPanel1";
            this.statusBarPanel1.Width = 287;
            // 
            // statusBarPanel2
            // 
            this.statusBarPanel2.Name = "statusBarPanel2";
            this.statusBarPanel2.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
            this.statusBarPanel2.Width = 150;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject( "imageList1.ImageStream" ) ) );
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName( 0, "" );
            this.imageList1.Images.SetKeyName( 1, "" );
            // 
            // TemporaryZeroCalibrationWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 437, 374 );
            this.Controls.Add( this.wizardWorksControl1 );
            this.Controls.Add( this.statusBar1 );
            this.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TemporaryZeroCalibrationWizard";
            this.ShowInTaskbar = false;
            this.Text = "Temporary Zero Calibration Wizard";
            this.wizardWorksControl1.ResumeLayout( false );
            this.weightAmountPage.ResumeLayout( false );
            this.weightAmountPage.PerformLayout();
            this.calibrateZeroPage.ResumeLayout( false );
            this.calibrateSpanPage.ResumeLayout( false );
            this.finishPage.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.statusBarPanel1 ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.statusBarPanel2 ) ).EndInit();
            this.ResumeLayout( false );

        }
        #endregion
    }
}
