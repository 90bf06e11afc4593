/*
 * Read-only dialog that fills a multiline text box on load with the contents returned by
 * App.AuditTrail.ReadAuditTrailContents. The only button is the inherited close button, which
 * closes the dialog with Cancel.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using log4net;

namespace EVTADOR.VIRTUi.UI
{
	/// <summary>
	/// Shows the decrypted audit trail as the audit trail service reads it back.
	/// </summary>
	public class AuditTrailViewerForm : EVTADOR.Windows.Forms.DialogBase, IAuditTrailViewerForm
	{
		#region Private Variables
		private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion

		#region Windows Form Designer Members
		private System.Windows.Forms.TextBox contentsTextBox;
		#endregion

		#region Constructors

		/// <summary>
		/// Initialize a new AuditTrailViewerForm.
		/// </summary>
		public AuditTrailViewerForm()
		{
			if ( m_logger.IsInfoEnabled )
			{
				m_logger.Info( "Entering AuditTrailViewerForm" );
			}
			try
			{
				InitializeComponent();
			}
			finally
			{
				if ( m_logger.IsInfoEnabled )
				{
					m_logger.Info( "Exiting AuditTrailViewerForm" );
				}
			}
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Reads the audit trail when the dialog opens; App.AuditTrail is null while the audit trail is off.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			if ( m_logger.IsInfoEnabled )
			{
				m_logger.Info( "Entering OnLoad" );
			}
			try
			{
				// The base runs first, so Load handlers fire before the text is filled in.
				base.OnLoad(e);

				if (App.AuditTrail != null)
				{
					// Read once each time the dialog is shown, with no refresh while it is open;
					// an exception from the read passes out of OnLoad after the exit log line.
					contentsTextBox.Text = App.AuditTrail.ReadAuditTrailContents().Contents;
				}
			}
			finally
			{
				if ( m_logger.IsInfoEnabled )
				{
					m_logger.Info( "Exiting OnLoad" );
				}
			}
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// WordWrap is off and both scroll bars are on, so each line stays on one row; the anchors
		/// let the box grow with the dialog while the close button stays at the lower right.
		/// </summary>
		private void InitializeComponent()
		{
			this.contentsTextBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// contentsTextBox
			// 
			this.contentsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.contentsTextBox.Location = new System.Drawing.Point(12, 12);
			this.contentsTextBox.Multiline = true;
			this.contentsTextBox.Name = "contentsTextBox";
			this.contentsTextBox.ReadOnly = true;
			this.contentsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.contentsTextBox.Size = new System.Drawing.Size(616, 376);
			this.contentsTextBox.TabIndex = 0;
			this.contentsTextBox.WordWrap = false;
			// 
			// closeButton
			// 
			this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Location = new System.Drawing.Point(540, 400);
			this.closeButton.TabIndex = 1;
			// 
			// AuditTrailViewerForm
			// 
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(640, 444);
			this.Controls.Add(this.contentsTextBox);
			this.Name = "AuditTrailViewerForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Audit Trail";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
