/*
 * Window that hosts the monitor control. The constructor registers the form with FormPosManager
 * and keeps the settings and communications objects. On Load it creates a MonitorControl from
 * those two objects and docks it to fill the whole client area.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using log4net;
using EVTADOR.Windows.Forms;


namespace EVTADOR.VIRTUi.UI
{
	/// <summary>
	/// Used for monitoring scale cells
	/// </summary>
	public class CellMonitorForm : System.Windows.Forms.Form
	{
		#region standard template stuff
		/// <summary>
		/// Sets the window size and font, loads the icon from resources and hooks up the Load
		/// handler that adds the monitor control.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = 
				new System.ComponentModel.ComponentResourceManager(
				typeof(CellMonitorForm));
			this.SuspendLayout();
			// 
			// CellMonitorForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(680, 438);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, 
				System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "CellMonitorForm";
			this.Text = "Cell Monitor";
			this.Load += new System.EventHandler(this.CellMonitorForm_Load);
			this.ResumeLayout(false);

		}

		/// <summary>Holds the logging methods for this class.</summary>
		private static readonly ILog m_logger = 
			LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#endregion

		#region private declarations

		private System.ComponentModel.Container components;
		private readonly EVTADOR.VIRTUi.Communications.IIndicatorCommunications m_communications;
		private readonly EVTADOR.VIRTUi.Settings.ISettingsManager m_settings;
		
		#endregion

		#region dispose
		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				
				if (components != null) components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
		#region constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="CellMonitorForm"/> class.
		/// </summary>
		public CellMonitorForm(EVTADOR.VIRTUi.Settings.ISettingsManager settings, 
			EVTADOR.VIRTUi.Communications.IIndicatorCommunications communications)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering CellMonitorForm"); 

			try
			{
				InitializeComponent();
				EVTADOR.Windows.Forms.FormPosManager.GetInstance().RegisterForm(this);

				// Save the settings for future use
				m_settings = settings;

				// Save the communictions object for future use
				m_communications = communications;
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting CellMonitorForm"); 
			}
		}

		#endregion

		#region event handlers

		/// <summary>
		/// A new MonitorControl is built on each Load from the objects stored by the constructor.
		/// </summary>
		private void CellMonitorForm_Load(object sender, System.EventArgs e)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering CellMonitorForm_Load"); 

			try
			{
				// Add the user control to the View
				EVTADOR.VIRTUi.UI.Configuration.MonitorControl childForm = 
					new EVTADOR.VIRTUi.UI.Configuration.MonitorControl(
					m_settings, m_communications);
				// Layout is suspended while the control is named, docked and added, so docking is
				// applied once at ResumeLayout.
				this.SuspendLayout();
				childForm.Name = "Child";
				childForm.Dock = System.Windows.Forms.DockStyle.Fill;
				childForm.TabIndex = 1;
				this.Controls.Add(childForm);
				childForm.Parent = this;
				this.ResumeLayout();
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting CellMonitorForm_Load"); 
			}
		}

		#endregion

	}
}
