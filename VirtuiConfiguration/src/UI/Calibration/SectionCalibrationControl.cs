/*
 * A Windows Forms user control that shows one calibration row: two cell names, two normalization
 * values, a status and a Measure button, laid over a white bordered background. The owner calls
 * InitializeControl with an index, which is stored and sent back in MeasurePress when the button
 * is clicked, so one handler can serve several rows. Names, status and the button's enabled state
 * are set from outside through the properties, SetStatus and EnableButton. Each method logs entry
 * and exit at info level inside try/finally, so the exit line is written even when the body
 * throws.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using log4net;

namespace EVTADOR.VIRTUi.UI.Calibration
{
    public class SectionCalibrationControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Text InitializeControl writes to the status label, replacing the designer's "Status"
        /// placeholder.
        /// </summary>
        private const string INITIAL_STATUS = "Pending";

        /// <summary>
        /// Row index from InitializeControl; it stays 0 until that call and is copied into every
        /// MeasurePress args.
        /// </summary>
        private int m_controlIndex;

        private System.Windows.Forms.PictureBox controlContainer;
        private System.Windows.Forms.Label cellOneName;
        private System.Windows.Forms.Label cellTwoName;
        private System.Windows.Forms.Button measureButton;
        private System.Windows.Forms.Label cellOneNormalization;
        private System.Windows.Forms.Label status;
        private System.Windows.Forms.Label cellTwoNormalization;

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Logger named after the declaring type, found by reflection when the type is initialized.
        /// </summary>
        private static readonly ILog m_logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region Events

        /// <summary>
        /// Raised on each Measure click; the args carry m_controlIndex so a handler shared by
        /// several rows can tell which one fired.
        /// </summary>
        public event EventHandler<MeasurePressEventArgs> MeasurePress;

        #endregion

        public SectionCalibrationControl()
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering SectionCalibrationControl"); }
            try
            {
                InitializeComponent();
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting SectionCalibrationControl"); }
            }
        }

        #region Event Overrides

        protected virtual void OnMeasurePress(MeasurePressEventArgs e)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering OnMeasurePress"); }
            try
            {

                // Skips raising when nobody has subscribed, since invoking a null delegate would
                // throw.
                if (MeasurePress != null)
                    MeasurePress(this, e);
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting OnMeasurePress"); }
            }
        }

        #endregion

        #region Event Handlers

        private void measureButton_Click(object sender, System.EventArgs e)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering measureButton_Click"); }
            try
            {
                // New args are built on each click from the current index, so a later
                // InitializeControl changes what the next click reports.
                OnMeasurePress(new MeasurePressEventArgs(m_controlIndex));
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting measureButton_Click"); }
            }
        }

        #endregion

        #region External Methods

        public void EnableButton(bool state)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering EnableButton"); }
            try
            {
                measureButton.Enabled = state;
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting EnableButton"); }
            }
        }

        /// <summary>
        /// Stores the index and resets status and both normalization labels to their starting text,
        /// so the same call also resets a row for reuse.
        /// </summary>
        public void InitializeControl(int controlIndex)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering InitializeControl"); }
            try
            {
                m_controlIndex = controlIndex;

                status.Text = INITIAL_STATUS;
                cellOneNormalization.Text = cellTwoNormalization.Text = "---";
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting InitializeControl"); }
            }
        }

        public void SetStatus(string newValue)
        {
            if (m_logger.IsInfoEnabled) { m_logger.Info("Entering SetStatus"); }
            try
            {
                status.Text = newValue;
                // Repaints the label at once, so the new status shows even if the caller keeps the
                // UI thread busy before returning to the message loop.
                status.Refresh();
            }
            finally
            {
                if (m_logger.IsInfoEnabled) { m_logger.Info("Exiting SetStatus"); }
            }
        }

        #endregion

        #region Properties
        
        public string CellOneName
        {
            get
            {
                return cellOneName.Text;
            }
            set
            {
                cellOneName.Text = value;
            }
        }

        public string CellTwoName
        {
            get
            {
                return cellTwoName.Text;
            }
            set
            {
                cellTwoName.Text = value;
            }
        }

        /// <summary>
        /// Read-only; it changes only through InitializeControl.
        /// </summary>
        public int Index
        {
            get
            {
                return m_controlIndex;
            }
        }

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.controlContainer = new System.Windows.Forms.PictureBox();
            this.measureButton = new System.Windows.Forms.Button();
            this.cellOneNormalization = new System.Windows.Forms.Label();
            this.status = new System.Windows.Forms.Label();
            this.cellTwoNormalization = new System.Windows.Forms.Label();
            this.cellOneName = new System.Windows.Forms.Label();
            this.cellTwoName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // controlContainer
            // 
            this.controlContainer.BackColor = System.Drawing.Color.White;
            this.controlContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.controlContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlContainer.Location = new System.Drawing.Point(0, 0);
            this.controlContainer.Name = "controlContainer";
            this.controlContainer.Size = new System.Drawing.Size(480, 45);
            this.controlContainer.TabIndex = 13;
            this.controlContainer.TabStop = false;
            // 
            // measureButton
            // 
            this.measureButton.Location = new System.Drawing.Point(136, 7);
            this.measureButton.Name = "measureButton";
            this.measureButton.Size = new System.Drawing.Size(80, 30);
            this.measureButton.TabIndex = 2;
            this.measureButton.Text = "Measure";
            this.measureButton.Click += new System.EventHandler(this.measureButton_Click);
            // 
            // cellOneNormalization
            // 
            this.cellOneNormalization.BackColor = System.Drawing.Color.White;
            this.cellOneNormalization.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cellOneNormalization.Location = new System.Drawing.Point(376, 2);
            this.cellOneNormalization.Name = "cellOneNormalization";
            this.cellOneNormalization.Size = new System.Drawing.Size(96, 18);
            this.cellOneNormalization.TabIndex = 4;
            this.cellOneNormalization.Text = "---";
            this.cellOneNormalization.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // status
            // 
            this.status.BackColor = System.Drawing.Color.White;
            this.status.Location = new System.Drawing.Point(224, 13);
            this.status.Name = "status";
            this.status.Size = new System.Drawing.Size(144, 18);
            this.status.TabIndex = 3;
            this.status.Text = "Status";
            this.status.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cellTwoNormalization
            // 
            this.cellTwoNormalization.BackColor = System.Drawing.Color.White;
            this.cellTwoNormalization.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cellTwoNormalization.Location = new System.Drawing.Point(376, 24);
            this.cellTwoNormalization.Name = "cellTwoNormalization";
            this.cellTwoNormalization.Size = new System.Drawing.Size(96, 18);
            this.cellTwoNormalization.TabIndex = 5;
            this.cellTwoNormalization.Text = "---";
            this.cellTwoNormalization.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cellOneName
            // 
            this.cellOneName.BackColor = System.Drawing.Color.White;
            this.cellOneName.Location = new System.Drawing.Point(8, 2);
            this.cellOneName.Name = "cellOneName";
            this.cellOneName.Size = new System.Drawing.Size(120, 18);
            this.cellOneName.TabIndex = 0;
            this.cellOneName.Text = "cellOneName";
            this.cellOneName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cellTwoName
            // 
            this.cellTwoName.BackColor = System.Drawing.Color.White;
            this.cellTwoName.Location = new System.Drawing.Point(8, 24);
            this.cellTwoName.Name = "cellTwoName";
            this.cellTwoName.Size = new System.Drawing.Size(120, 18);
            this.cellTwoName.TabIndex = 1;
            this.cellTwoName.Text = "cellTwoName";
            this.cellTwoName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SectionCalibrationControl
            // 
            this.Controls.Add(this.cellTwoName);
            this.Controls.Add(this.cellOneName);
            this.Controls.Add(this.cellTwoNormalization);
            this.Controls.Add(this.cellOneNormalization);
            this.Controls.Add(this.status);
            this.Controls.Add(this.measureButton);
            this.Controls.Add(this.controlContainer);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Name = "SectionCalibrationControl";
            this.Size = new System.Drawing.Size(480, 45);
            this.ResumeLayout(false);

        }
        #endregion

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // components is never assigned in the designer code, so it stays null and this
                // call is skipped.
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            // Runs whether or not disposing is true and disposes the child controls added in
            // InitializeComponent.
            base.Dispose( disposing );
        }
    }
}
