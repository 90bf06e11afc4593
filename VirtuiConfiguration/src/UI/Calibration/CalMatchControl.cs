/*
 * Shows a fixed 472x22 strip with a name label, a Measure button, a status label and a
 * normalization label, all over a white bordered picture box that paints black dividers between
 * them. Clicking the button raises MeasurePress with the index given to InitializeControl, so a
 * host holding several instances can tell which one was pressed. The host calls InitializeControl
 * to set that index and reset the status, EnableButton to allow clicks, and SetStatus,
 * SetNormalization and CellName to change the shown text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using log4net;
using System.Reflection;

namespace EVTADOR.VIRTUi.UI.Calibration
{
    public class CalMatchControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Logger for this class; each method checks IsInfoEnabled first so the Info calls are
        /// skipped when that level is off.
        /// </summary>
        private static readonly ILog m_logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Text InitializeControl writes into the status label, replacing the designer's
        /// placeholder "Status".
        /// </summary>
        private const string INITIAL_STATUS = "Pending";
        /// <summary>
        /// Index reported in MeasurePressEventArgs; it stays 0 until InitializeControl sets it.
        /// </summary>
        private int m_controlIndex;
        private System.Windows.Forms.PictureBox controlContainer;
        private System.Windows.Forms.Label normalizationFactor;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.Button measureButton;
        private System.Windows.Forms.Label cellPosition;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Raised from the button's Click handler; handlers read ControlIndex to identify which
        /// instance was pressed.
        /// </summary>
        public event EventHandler<MeasurePressEventArgs> MeasurePress;

        public CalMatchControl()
        {
            // Entry and exit logging wraps the body in try/finally, so the exit line is written
            // even if InitializeComponent throws; the other methods follow the same pattern.
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering CalMatchControl");

            try
            {
                // This call is required by the Windows.Forms Designer.
                InitializeComponent();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting CalMatchControl");
            }
        }

        /// <summary>
        /// Protected virtual, so a subclass can intercept or extend a press before subscribers see
        /// it.
        /// </summary>
        protected virtual void OnMeasurePress(MeasurePressEventArgs e)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering OnMeasurePress");

            try
            {
                // The delegate is null when nothing has subscribed, so this check avoids a
                // NullReferenceException and a press with no listener does nothing.
                if (null != this.MeasurePress)
                    this.MeasurePress(this, e);
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting OnMeasurePress");
            }
        }

        /// <summary>
        /// Draws three one-pixel vertical dividers just right of the name label, the button and the
        /// status label. With the designer layout they fall at x = 4+124+1 = 129, 134+84+2 = 220
        /// and 224+144+1 = 369, each running from y = 0 to 0+22-1 = 21.
        /// </summary>
        private void controlContainer_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            int xPos = cellPosition.Location.X + cellPosition.Width + 1;
            int y = controlContainer.Location.Y;
            int x1 = xPos;
            // The box is docked to fill the control, so this end point, and with it the line
            // length, follows the control's height.
            int y1 = y + controlContainer.Height - 1;
            e.Graphics.DrawLine(Pens.Black, xPos, y, x1, y1);

            // The button spans x 134 to 217 and the status label starts at 224, so +2 places this
            // line at 220, inside that gap.
            xPos = measureButton.Location.X + measureButton.Width + 2;
            x1 = xPos;
            e.Graphics.DrawLine(Pens.Black, xPos, y, x1, y1);

            xPos = statusLabel.Location.X + statusLabel.Width + 1;
            x1 = xPos;
            e.Graphics.DrawLine(Pens.Black, xPos, y, x1, y1);
        }


        private void measureButton_Click(object sender, System.EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering measureButton_Click");

            try
            {
                // Sends the stored index rather than only the sender, so one shared handler can
                // map the press back to its data.
                this.OnMeasurePress(new MeasurePressEventArgs(m_controlIndex));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting measureButton_Click");
            }
        }


        /// <summary>
        /// The designer creates the button disabled, so the host must call this with true before
        /// any MeasurePress can fire; a disabled button raises no Click.
        /// </summary>
        public void EnableButton(bool state)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering EnableButton");

            try
            {
                measureButton.Enabled = state;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting EnableButton");
            }
        }


        /// <summary>
        /// Sets the index carried by later MeasurePress events and resets the status text to
        /// Pending; the name and normalization labels keep their text.
        /// </summary>
        public void InitializeControl(int controlIndex)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering InitializeControl");

            try
            {
                statusLabel.Text = INITIAL_STATUS;
                m_controlIndex = controlIndex;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting InitializeControl");
            }
        }

        /// <summary>
        /// Shows the given text unchanged, with no parsing or formatting; the label starts as
        /// "---".
        /// </summary>
        public void SetNormalization(string normValue)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering SetNormalization");

            try
            {
                normalizationFactor.Text = normValue;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting SetNormalization");
            }
        }


        public void SetStatus(string status)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering SetStatus");

            try
            {
                statusLabel.Text = status;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting SetStatus");
            }
        }

        /// <summary>
        /// Text of the leftmost label; the designer default is "Weight Position".
        /// </summary>
        public string CellName
        {
            get { return cellPosition.Text; }
            set { cellPosition.Text = value; }
        }

        /// <summary>
        /// Read-only view of the index set by InitializeControl.
        /// </summary>
        public int Index
        {
            get { return m_controlIndex; }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.controlContainer = new System.Windows.Forms.PictureBox();
            this.normalizationFactor = new System.Windows.Forms.Label();
            this.statusLabel = new System.Windows.Forms.Label();
            this.measureButton = new System.Windows.Forms.Button();
            this.cellPosition = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // controlContainer
            // 
            this.controlContainer.BackColor = System.Drawing.Color.White;
            this.controlContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.controlContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlContainer.Location = new System.Drawing.Point(0, 0);
            this.controlContainer.Name = "controlContainer";
            this.controlContainer.Size = new System.Drawing.Size(472, 22);
            this.controlContainer.TabIndex = 12;
            this.controlContainer.TabStop = false;
            this.controlContainer.Paint += new System.Windows.Forms.PaintEventHandler(this.controlContainer_Paint);
            // 
            // normalizationFactor
            // 
            this.normalizationFactor.BackColor = System.Drawing.Color.White;
            this.normalizationFactor.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.normalizationFactor.Location = new System.Drawing.Point(372, 2);
            this.normalizationFactor.Name = "normalizationFactor";
            this.normalizationFactor.Size = new System.Drawing.Size(96, 18);
            this.normalizationFactor.TabIndex = 21;
            this.normalizationFactor.Text = "---";
            this.normalizationFactor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // statusLabel
            // 
            this.statusLabel.BackColor = System.Drawing.Color.White;
            this.statusLabel.Location = new System.Drawing.Point(224, 2);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(144, 18);
            this.statusLabel.TabIndex = 20;
            this.statusLabel.Text = "Status";
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // measureButton
            // 
            this.measureButton.Enabled = false;
            this.measureButton.Location = new System.Drawing.Point(134, 2);
            this.measureButton.Name = "measureButton";
            this.measureButton.Size = new System.Drawing.Size(84, 18);
            this.measureButton.TabIndex = 19;
            this.measureButton.Text = "Measure";
            this.measureButton.Click += new System.EventHandler(this.measureButton_Click);
            // 
            // cellPosition
            // 
            this.cellPosition.BackColor = System.Drawing.Color.White;
            this.cellPosition.Location = new System.Drawing.Point(4, 2);
            this.cellPosition.Name = "cellPosition";
            this.cellPosition.Size = new System.Drawing.Size(124, 18);
            this.cellPosition.TabIndex = 18;
            this.cellPosition.Text = "Weight Position";
            this.cellPosition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LCMcellControl
            // 
            this.Controls.Add(this.normalizationFactor);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.measureButton);
            this.Controls.Add(this.cellPosition);
            this.Controls.Add(this.controlContainer);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Name = "LCMcellControl";
            this.Size = new System.Drawing.Size(472, 22);
            this.ResumeLayout(false);
        }
        #endregion
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose; the base class
            // disposes the child controls.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

    }
}
