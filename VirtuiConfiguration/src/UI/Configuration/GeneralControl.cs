/*
 * Shows the "Other Settings" page: a bordered child view with a title bar and an empty workspace
 * panel, built by InitializeComponent. The constructor keeps the ISettingsManager and calls
 * LoadData, and RefreshData, from IConfigurationControl, calls LoadData again. LoadData sets and
 * clears m_loading and reads no values from the manager.
 */
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using log4net;
using EVTADOR.VIRTUi.Settings;

namespace EVTADOR.VIRTUi.UI.Configuration
{
    public class GeneralControl : EVTADOR.Windows.Forms.Navigation.BorderedChildViewBase, IConfigurationControl
    {
        private Container components;
        private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(EVTADOR.VIRTUi.UI.Configuration.GeneralControl));
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // childTitle
            // 
            this.childTitle.Direction = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.childTitle.EnableGradient = true;
            this.childTitle.Image = ((System.Drawing.Image)(resources.GetObject("childTitle.Image")));
            this.childTitle.LeftColor = System.Drawing.SystemColors.ControlLight;
            this.childTitle.Location = new System.Drawing.Point(1, 1);
            this.childTitle.RightColor = System.Drawing.SystemColors.ControlDark;
            this.childTitle.Size = new System.Drawing.Size(478, 32);
            this.childTitle.Text = "Other Settings";
            this.childTitle.UseThemes = false;
            // 
            // panelWorkspace
            // 
            this.panelWorkspace.Location = new System.Drawing.Point(1, 33);
            this.panelWorkspace.Size = new System.Drawing.Size(478, 350);
            // 
            // GeneralControl
            // 
            this.Name = "GeneralControl";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(480, 384);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Disposes the container only when it is non-null and the call comes from Dispose, then
        /// defers to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Raised and lowered at once inside LoadData; no shown code reads it.
        /// </summary>
        private bool m_loading;

        private readonly ISettingsManager m_settingsManager;

        public GeneralControl(ISettingsManager settingsManager)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering GeneralControl");
            }

            try
            {
                InitializeComponent();

                // Assigned after the layout is built and before LoadData, so LoadData can use the
                // manager.
                m_settingsManager = settingsManager;

                LoadData();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting GeneralControl");
                }
            }
        }

        private void LoadData()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering LoadData");
            }

            try
            {
                m_loading = true;
                m_loading = false;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting LoadData");
                }
            }
        }


        #region IConfigurationControl Members

        /// <summary>
        /// Entry point used through IConfigurationControl to reload the page; it delegates to
        /// LoadData and wraps it in Info-level entry and exit logging.
        /// </summary>
        public void RefreshData()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RefreshData");
            }

            try
            {
                LoadData();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RefreshData");
                }
            }
        }

        #endregion
    }
}
