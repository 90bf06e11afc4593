/*
 * Shows one row of a calibration step as a weight box, a Measure button and a status label, and
 * raises MeasurePress when the user asks to measure. The button's enabled state is recomputed from
 * two fields: the m_enableMeasure flag, and whether the typed weight parses as a positive number
 * that differs from m_previousStepWeight. Typing in an editable box sets the flag again. Setting
 * Weight from code keeps the flag as it was. A row whose flag was cleared therefore stays
 * unmeasurable until the user edits its weight.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using log4net;
using System.Reflection;

namespace EVTADOR.VIRTUi.UI.Calibration
{
    /// <summary>
    /// One linearization row of a calibration wizard: test weight, Measure button and status.
    /// Measure is offered only for a positive weight that differs from the previous step's weight
    /// (a weight equal to the previous step would not prove that weight was added).
    /// </summary>
    public class FactoryCalibrationControl : System.Windows.Forms.UserControl
    {
        private static readonly ILog m_logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Status shown while the typed weight equals the previous step's weight. The text-changed
        /// handler compares against this exact string, so it clears only its own message and leaves
        /// any other status alone.
        /// </summary>
        private const string SAME_AS_PREVIOUS_STEP = "Same as previous step";
        /// <summary>
        /// Starts at -1 until set. Acceptable weights must be positive, so this starting value can
        /// never match one and never blocks Measure.
        /// </summary>
        private float m_previousStepWeight = -1;
        /// <summary>
        /// Set by typing or through EnableMeasure. The button is enabled only while this is true
        /// and the weight is acceptable.
        /// </summary>
        private bool m_enableMeasure;
        private System.Windows.Forms.PictureBox controlContainer;
        private System.Windows.Forms.Label weightLabel;
        private System.Windows.Forms.TextBox weightTextBox;
        private System.Windows.Forms.Button measureButton;
        private System.Windows.Forms.Label statusLabel;

        /// <summary>
        /// Raised when Measure is clicked; the sender is the row.
        /// </summary>
        public event FactoryCalibrationControlMeasurePressEventHandler MeasurePress;

        public FactoryCalibrationControl()
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering FactoryCalibrationControl");

            try
            {
                InitializeComponent();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting FactoryCalibrationControl");
            }
        }

        #region Properties

        /// <summary>
        /// The test weight entered; 0 while the text is not a number.
        /// </summary>
        public float Weight
        {
            get
            {
                float weight;
                // Parses with the current culture, so a decimal comma works where the culture uses
                // one. Text such as "" or "abc" yields 0.
                return float.TryParse(weightTextBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out weight) ? weight : 0F;
            }
            set
            {
                // Only the user's edits offer Measure again; a weight set by the wizard does not.
                bool enableMeasure = m_enableMeasure;
                // Assigning Text fires TextChanged, which sets m_enableMeasure to true when the
                // box is editable. The saved flag is restored on the next line to undo that.
                weightTextBox.Text = value.ToString(CultureInfo.CurrentCulture);
                // Going through the property also recomputes the button against the new text.
                EnableMeasure = enableMeasure;
            }
        }

        public float PreviousStepWeight
        {
            get { return m_previousStepWeight; }
            set
            {
                m_previousStepWeight = value;
                // A new reference weight can make an equal weight unequal or the reverse, so the
                // button is recomputed. The status label is only updated on edits, not here.
                UpdateMeasureButton();
            }
        }

        public bool EnableEdits
        {
            get { return !weightTextBox.ReadOnly; }
            // While read-only, weightTextBox_TextChanged returns early, so weights set from code
            // neither set the flag nor touch the status.
            set { weightTextBox.ReadOnly = !value; }
        }

        /// <summary>
        /// Cleared after a measurement; editing the weight offers Measure again.
        /// </summary>
        public bool EnableMeasure
        {
            get { return m_enableMeasure; }
            set
            {
                m_enableMeasure = value;
                UpdateMeasureButton();
            }
        }

        public string Status
        {
            get { return statusLabel.Text; }
            set { statusLabel.Text = value; }
        }

        #endregion

        #region Private Methods

        private bool IsWeightAcceptable()
        {
            float weight;
            if (!float.TryParse(weightTextBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out weight))
                return false;
            // Example: with a previous step of 10, "10" gives false and "10.5" gives true; "0" or
            // "-5" give false. The comparison is exact float equality.
            return weight > 0 && weight != m_previousStepWeight;
        }

        private void UpdateMeasureButton()
        {
            measureButton.Enabled = m_enableMeasure && IsWeightAcceptable();
        }

        private void weightTextBox_TextChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering weightTextBox_TextChanged");

            try
            {
                // A read-only box can only change from code, and such changes do not offer Measure
                // again.
                if (weightTextBox.ReadOnly)
                    return;
                // Any user edit offers Measure again, still subject to the weight checks in
                // UpdateMeasureButton.
                m_enableMeasure = true;
                UpdateMeasureButton();
                // Flags a positive weight equal to the previous step's weight. Once the weight
                // differs or is not positive, only that message is cleared. Weight re-parses the
                // text on each read.
                if (Weight > 0 && Weight == m_previousStepWeight)
                    statusLabel.Text = SAME_AS_PREVIOUS_STEP;
                else if (statusLabel.Text == SAME_AS_PREVIOUS_STEP)
                    statusLabel.Text = "";
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting weightTextBox_TextChanged");
            }
        }

        private void measureButton_Click(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering measureButton_Click");

            try
            {
                // Rechecked at click time, so a click with an unacceptable weight raises no event.
                if (!IsWeightAcceptable())
                    return;
                if (MeasurePress != null)
                    MeasurePress(this, EventArgs.Empty);
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting measureButton_Click");
            }
        }

        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.controlContainer = new System.Windows.Forms.PictureBox();
            this.weightLabel = new System.Windows.Forms.Label();
            this.weightTextBox = new System.Windows.Forms.TextBox();
            this.measureButton = new System.Windows.Forms.Button();
            this.statusLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // controlContainer
            // 
            this.controlContainer.BackColor = System.Drawing.Color.White;
            this.controlContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.controlContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlContainer.Name = "controlContainer";
            this.controlContainer.TabStop = false;
            // 
            // weightLabel
            // 
            this.weightLabel.BackColor = System.Drawing.Color.White;
            this.weightLabel.Location = new System.Drawing.Point(4, 3);
            this.weightLabel.Name = "weightLabel";
            this.weightLabel.Size = new System.Drawing.Size(80, 18);
            this.weightLabel.Text = "Test Weight";
            this.weightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // weightTextBox
            // 
            this.weightTextBox.Location = new System.Drawing.Point(88, 2);
            this.weightTextBox.Name = "weightTextBox";
            this.weightTextBox.Size = new System.Drawing.Size(120, 20);
            this.weightTextBox.TabIndex = 0;
            this.weightTextBox.TextChanged += new System.EventHandler(this.weightTextBox_TextChanged);
            // 
            // measureButton
            // 
            this.measureButton.Enabled = false;
            this.measureButton.Location = new System.Drawing.Point(216, 2);
            this.measureButton.Name = "measureButton";
            this.measureButton.Size = new System.Drawing.Size(84, 20);
            this.measureButton.TabIndex = 1;
            this.measureButton.Text = "Measure";
            this.measureButton.Click += new System.EventHandler(this.measureButton_Click);
            // 
            // statusLabel
            // 
            this.statusLabel.BackColor = System.Drawing.Color.White;
            this.statusLabel.Location = new System.Drawing.Point(308, 3);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(200, 18);
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FactoryCalibrationControl
            // 
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.measureButton);
            this.Controls.Add(this.weightTextBox);
            this.Controls.Add(this.weightLabel);
            this.Controls.Add(this.controlContainer);
            this.Name = "FactoryCalibrationControl";
            this.Size = new System.Drawing.Size(528, 24);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
