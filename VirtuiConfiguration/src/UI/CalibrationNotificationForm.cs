/*
 * Shows a fixed-size, top-most dialog that tells the user the date a calibration is due. Its OK
 * button closes it with DialogResult.OK. The date is formatted in the current culture's short date
 * form and written into the message once, in the constructor.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using log4net;

namespace EVTADOR.VIRTUi.UI
{
    /// <summary>
    /// Tells the user that the scale's calibration is due, shown when the next-calibration monitor
    /// raises CalibrationDue.
    /// </summary>
    public class CalibrationNotificationForm : System.Windows.Forms.Form
    {
        private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly INextCalibrationMonitor m_monitor;
        private System.Windows.Forms.Label messageLabel;
        private System.Windows.Forms.Button okButton;

        public CalibrationNotificationForm(DateTime nextCalibrationDate, INextCalibrationMonitor monitor)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering CalibrationNotificationForm");
            try
            {
                InitializeComponent();
                m_monitor = monitor;
                // Must run after InitializeComponent, because messageLabel exists only from then
                // on. The due date appears in the user's regional short format with no time part.
                messageLabel.Text = string.Format(CultureInfo.CurrentCulture,
                    "This scale has a calibration due on {0}.", nextCalibrationDate.ToShortDateString());
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting CalibrationNotificationForm");
            }
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.messageLabel = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            this.messageLabel.Location = new System.Drawing.Point(12, 12);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(296, 48);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(233, 68);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 24);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            // 
            // CalibrationNotificationForm
            // 
            this.AcceptButton = this.okButton;
            this.ClientSize = new System.Drawing.Size(320, 104);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CalibrationNotificationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Calibration Due";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
