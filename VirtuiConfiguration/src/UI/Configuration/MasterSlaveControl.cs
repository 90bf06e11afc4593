/*
 * Edits three secondary-device IDs and addresses, the sample rate and the warmup time through a
 * two-tab WinForms control backed by an ISettingsManager. The constructor builds the controls,
 * then LoadData copies every value from the settings manager into them, and RefreshData repeats
 * that copy on request. Each change handler writes its control's value straight back to the
 * settings manager, and addresses are range-checked and flagged through the error provider. All
 * handlers share the m_isLoading flag, so the change events raised while LoadData fills the
 * controls write nothing back.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using log4net;
using System.Reflection;
using EVTADOR.VIRTUi.Settings;
using EVTADOR.VIRTUi.Properties;

using EVTADOR.Windows.Forms;
using EVTADOR.Windows.Forms.Navigation;

namespace EVTADOR.VIRTUi.UI.Configuration
{
	public class MasterSlaveControl : BorderedChildViewBase, IConfigurationControl
	{
		#region Fields
		
		/// <summary>
		/// Every method logs entry and exit at Info level, only when that level is enabled; the
		/// exit line sits in a finally block so it is written even when the body throws.
		/// </summary>
		private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#endregion

		#region Public

		#region Methods

		/// <summary>
		/// InitializeComponent must run first so the controls exist, and the manager must be stored
		/// before LoadData, because LoadData reads every value from it.
		/// </summary>
		public MasterSlaveControl(ISettingsManager settingsManager)
		{
			if (m_logger.IsInfoEnabled)
				m_logger.Info("Entering MasterSlaveControl");
			
			try
			{
				InitializeComponent();

				m_settingsManager = settingsManager;

				LoadData();
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
					m_logger.Info("Exiting MasterSlaveControl");
			}
		}
		#region Event Handlers

        /// <summary>
        /// Raised when the user drags or clicks the bar; it mirrors the new value into the
        /// read-only text box and stores it as the warmup time. A user move also raises
        /// ValueChanged, which does the same work, so the same value is written twice.
        /// </summary>
        private void warmupScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering warmupScrollBar_Scroll");

            try
            {
                if (!m_isLoading)
                {
                    warmupTextBox.Text = warmupScrollBar.Value.ToString(CultureInfo.CurrentCulture);
                    m_settingsManager.GlobalSettings.Warmup = warmupScrollBar.Value;
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting warmupScrollBar_Scroll");
            }

        }

        /// <summary>
        /// Also raised when code sets Value, as LoadData does; the m_isLoading check keeps that
        /// assignment from writing the loaded value back into the settings.
        /// </summary>
        private void warmupScrollBar_ValueChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering hScrollBar1_ValueChanged");

            try
            {
                if (!m_isLoading)
                {
                    warmupTextBox.Text = warmupScrollBar.Value.ToString(CultureInfo.CurrentCulture);
                    m_settingsManager.GlobalSettings.Warmup = warmupScrollBar.Value;
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting hScrollBar1_ValueChanged");
            }
        }

		/// <summary>
		/// Fills the controls while m_isLoading is set, so the change events they raise are
		/// ignored; the flag is cleared only after the last control is filled.
		/// </summary>
		private void LoadData()
		{
			if (m_logger.IsInfoEnabled)
				m_logger.Info("Entering LoadData");
			
			try
			{
                m_isLoading = true;

                slaveOneID.Text = m_settingsManager.MasterSlaveSettings.SlaveOneID;
                slaveTwoID.Text = m_settingsManager.MasterSlaveSettings.SlaveTwoID;
                slaveThreeID.Text = m_settingsManager.MasterSlaveSettings.SlaveThreeID;

                slaveOneAddress.Text = m_settingsManager.MasterSlaveSettings.SlaveOneAddress.ToString(CultureInfo.CurrentCulture);
                slaveTwoAddress.Text = m_settingsManager.MasterSlaveSettings.SlaveTwoAddress.ToString(CultureInfo.CurrentCulture);
                slaveThreeAddress.Text = m_settingsManager.MasterSlaveSettings.SlaveThreeAddress.ToString(CultureInfo.CurrentCulture);

                // BeginUpdate holds off redrawing while the list is rebuilt; EndUpdate sits in
                // finally so drawing resumes even if filling the list throws.
                sampleRateList.BeginUpdate();

                try
                {
                    sampleRateList.Items.Clear();
                    sampleRateList.Items.Add(EdpEnumDescriptionAttribute.FromMember(iQubeSampleRates.TwoPointFive));
                    sampleRateList.Items.Add(EdpEnumDescriptionAttribute.FromMember(iQubeSampleRates.Five));
                    sampleRateList.Items.Add(EdpEnumDescriptionAttribute.FromMember(iQubeSampleRates.Ten));
                    sampleRateList.Items.Add(EdpEnumDescriptionAttribute.FromMember(iQubeSampleRates.Fifteen));
                    sampleRateList.Items.Add(EdpEnumDescriptionAttribute.FromMember(iQubeSampleRates.TwentyFive));
                    sampleRateList.Items.Add(EdpEnumDescriptionAttribute.FromMember(iQubeSampleRates.Thirty));
                    sampleRateList.Items.Add(EdpEnumDescriptionAttribute.FromMember(iQubeSampleRates.Fifty));
                    sampleRateList.Items.Add(EdpEnumDescriptionAttribute.FromMember(iQubeSampleRates.Sixty));
                    sampleRateList.Items.Add(EdpEnumDescriptionAttribute.FromMember(iQubeSampleRates.OneHundred));
                    sampleRateList.Items.Add(EdpEnumDescriptionAttribute.FromMember(iQubeSampleRates.FiveHundred));

                    // The items are enum descriptions, so the stored rate is turned into its
                    // description and matched by exact text; if nothing matches, FindStringExact
                    // gives -1 and the list is left with no selection.
                    sampleRateList.SelectedIndex = sampleRateList.FindStringExact(EdpEnumDescriptionAttribute.FromMember(m_settingsManager.GlobalSettings.SampleRate));
                }
                finally
                {
                    sampleRateList.EndUpdate();
                }

                warmupTextBox.Text = m_settingsManager.GlobalSettings.Warmup.ToString(CultureInfo.CurrentCulture);
                // The bar's range is 0 to 10, so a stored warmup outside that range makes this
                // assignment throw ArgumentOutOfRangeException.
                warmupScrollBar.Value = m_settingsManager.GlobalSettings.Warmup;
				
				m_isLoading = false;
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
					m_logger.Info("Exiting LoadData");
			}
		}

        /// <summary>
        /// Turns the selected item's text back into the enum value through its description and
        /// stores it as the sample rate; LoadData's SelectedIndex assignment raises this too, and
        /// m_isLoading filters that out.
        /// </summary>
        private void sampleRateList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering sampleRateList_SelectedIndexChanged");

            try
            {
                if (!m_isLoading)
                    m_settingsManager.GlobalSettings.SampleRate = (iQubeSampleRates)EdpEnumDescriptionAttribute.FindEnumValue(sampleRateList.Text, typeof(iQubeSampleRates));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting sampleRateList_SelectedIndexChanged");
            }
        }
        /// <summary>
        /// Stores the typed address only when it parses and lies in 1 to 253. For example, "12" is
        /// stored and clears the error mark; "254", "0" or "-5" parse but fail the range check; ""
        /// or "abc" fail to parse. Each failing case shows the error text and keeps the previous
        /// setting.
        /// </summary>
        private void slaveOneAddress_TextChanged(object sender, EventArgs e)
		{
			if (m_logger.IsInfoEnabled)
				m_logger.Info("Entering slaveOneAddress_TextChanged");
			
			try
			{
				if (m_isLoading)
					return;
				
                int address = 0;

                if (int.TryParse(slaveOneAddress.Text,
                                 NumberStyles.Integer,
                                 CultureInfo.CurrentCulture,
                                 out address))
                {
                    // Both bounds are exclusive: 0 fails the first test and 254 the second,
                    // leaving 1 to 253 as the error message states.
                    if ((address > 0) && (address < 254))
                    {
                        m_settingsManager.MasterSlaveSettings.SlaveOneAddress = address;
                        errorProvider.SetError(slaveOneAddress, "");
                    }
                    else
                        errorProvider.SetError(slaveOneAddress, Resources.EnterAValueBetween1And253);
                }
                else
                    errorProvider.SetError(slaveOneAddress, Resources.EnterAValueBetween1And253);

			}
			finally
			{
				if (m_logger.IsInfoEnabled)
					m_logger.Info("Exiting slaveOneAddress_TextChanged");
			}
		}

        /// <summary>
        /// Stores the text on every keystroke with no validation, so an empty box stores an empty
        /// ID.
        /// </summary>
        private void slaveOneID_TextChanged(object sender, EventArgs e)
		{
			if (m_logger.IsInfoEnabled)
				m_logger.Info("Entering slaveOneID_TextChanged");
			
			try
			{
				if (m_isLoading)
					return;

                m_settingsManager.MasterSlaveSettings.SlaveOneID = slaveOneID.Text;
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
					m_logger.Info("Exiting slaveOneID_TextChanged");
			}
		}

        private void slaveTwoID_TextChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering slaveTwoID_TextChanged");

            try
            {
                if (m_isLoading)
                    return;

                m_settingsManager.MasterSlaveSettings.SlaveTwoID = slaveTwoID.Text;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting slaveTwoID_TextChanged");
            }
        }

        /// <summary>
        /// Same parse and 1-to-253 check as the first address handler, applied to the third address
        /// box.
        /// </summary>
        private void slaveThreeAddress_TextChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering slaveThreeAddress_TextChanged");

            try
            {
                if (m_isLoading)
                    return;

                int address = 0;

                if (int.TryParse(slaveThreeAddress.Text,
                                 NumberStyles.Integer,
                                 CultureInfo.CurrentCulture,
                                 out address))
                {
                    if ((address > 0) && (address < 254))
                    {
                        m_settingsManager.MasterSlaveSettings.SlaveThreeAddress = address;
                        errorProvider.SetError(slaveThreeAddress, "");
                    }
                    else
                        errorProvider.SetError(slaveThreeAddress, Resources.EnterAValueBetween1And253);
                }
                else
                    errorProvider.SetError(slaveThreeAddress, Resources.EnterAValueBetween1And253);

            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting slaveThreeAddress_TextChanged");
            }
        }

        private void slaveThreeID_TextChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering slaveThreeID_TextChanged");

            try
            {
                if (m_isLoading)
                    return;

                m_settingsManager.MasterSlaveSettings.SlaveThreeID = slaveThreeID.Text;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting slaveThreeID_TextChanged");
            }
        }

        /// <summary>
        /// Same parse and 1-to-253 check as the first address handler, applied to the second
        /// address box.
        /// </summary>
        private void slaveTwoAddress_TextChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering slaveTwoAddress_TextChanged");

            try
            {
                if (m_isLoading)
                    return;

                int address = 0;

                if (int.TryParse(slaveTwoAddress.Text,
                                 NumberStyles.Integer,
                                 CultureInfo.CurrentCulture,
                                 out address))
                {
                    if ((address > 0) && (address < 254))
                    {
                        m_settingsManager.MasterSlaveSettings.SlaveTwoAddress = address;
                        errorProvider.SetError(slaveTwoAddress, "");
                    }
                    else
                        errorProvider.SetError(slaveTwoAddress, Resources.EnterAValueBetween1And253);
                }
                else
                    errorProvider.SetError(slaveTwoAddress, Resources.EnterAValueBetween1And253);

            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting slaveTwoAddress_TextChanged");
            }
        }
		#endregion
		#region IConfigurationControl Implementation

		/// <summary>
		/// Re-reads every value from the settings manager into the controls, replacing anything
		/// typed since the last load; m_isLoading keeps the refill from echoing back into the
		/// settings.
		/// </summary>
		public void RefreshData()
		{
			if (m_logger.IsInfoEnabled)
				m_logger.Info("Entering RefreshData");
			
			try
			{
				LoadData();
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
					m_logger.Info("Exiting RefreshData");
			}
		}
		#endregion

		#endregion

		#endregion

		#region Protected

		#region Methods

		/// <summary>
		/// Disposes the designer container only when disposing explicitly and the container is not
		/// null, then lets the base class release its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}
		#endregion

		#endregion

		#region Private

		#region Fields

		private readonly ISettingsManager m_settingsManager;
		private IContainer components;
		private TextBox slaveThreeAddress;
		private TextBox slaveThreeID;
		private Label label7;
		private Label label8;
		private TextBox slaveTwoAddress;
		private TextBox slaveTwoID;
		private Label label5;
		private Label label6;
		private TextBox slaveOneAddress;
		private TextBox slaveOneID;
		private Label label3;
		private Label label4;
		private Label label1;
		private TabControl tabControl1;
		private TabPage tabPage1;
		private TabPage tabPage2;
        private ListBox sampleRateList;
        private ThemedLabel themedLabel8;
        private HScrollBar warmupScrollBar;
        private TextBox warmupTextBox;
        private ThemedLabel themedLabel1;
		/// <summary>
		/// True only while LoadData fills the controls; every change handler tests it first and
		/// skips its write to the settings while it is set.
		/// </summary>
		private bool m_isLoading;
		#endregion

		#region Methods
        /// <summary>
        /// Builds both tab pages and wires each box, the list and the scroll bar to their handlers,
        /// with layout suspended until the end. The warmup bar has Maximum 10 and LargeChange 1, so
        /// the highest value the user can reach is 10 − 1 + 1 = 10; the read-only text box beside
        /// it only mirrors the bar.
        /// </summary>
        private void InitializeComponent()
        {
            this.slaveOneAddress = new System.Windows.Forms.TextBox();
            this.slaveOneID = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.slaveTwoAddress = new System.Windows.Forms.TextBox();
            this.slaveTwoID = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.slaveThreeAddress = new System.Windows.Forms.TextBox();
            this.slaveThreeID = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.sampleRateList = new System.Windows.Forms.ListBox();
            this.themedLabel8 = new EVTADOR.Windows.Forms.ThemedLabel();
            this.themedLabel1 = new EVTADOR.Windows.Forms.ThemedLabel();
            this.warmupTextBox = new System.Windows.Forms.TextBox();
            this.warmupScrollBar = new System.Windows.Forms.HScrollBar();
            this.panelWorkspace.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // childTitle
            // 
            this.childTitle.Direction = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.childTitle.EnableGradient = true;
            this.childTitle.ForeColor = System.Drawing.Color.White;
            this.childTitle.Image = global::EVTADOR.VIRTUi.Properties.Resources.Core;
            this.childTitle.LeftColor = System.Drawing.SystemColors.ControlLight;
            this.childTitle.Location = new System.Drawing.Point(1, 1);
            this.childTitle.RightColor = System.Drawing.SystemColors.ControlDark;
            this.childTitle.Size = new System.Drawing.Size(547, 32);
            this.childTitle.Text = "Device Configuration";
            this.childTitle.UseThemes = false;
            // 
            // panelWorkspace
            // 
            this.panelWorkspace.Controls.Add(this.tabControl1);
            this.panelWorkspace.Location = new System.Drawing.Point(1, 33);
            this.panelWorkspace.Size = new System.Drawing.Size(547, 340);
            // 
            // slaveOneAddress
            // 
            this.slaveOneAddress.Location = new System.Drawing.Point(254, 29);
            this.slaveOneAddress.Name = "slaveOneAddress";
            this.slaveOneAddress.Size = new System.Drawing.Size(100, 21);
            this.slaveOneAddress.TabIndex = 7;
            this.slaveOneAddress.TextChanged += new System.EventHandler(this.slaveOneAddress_TextChanged);
            // 
            // slaveOneID
            // 
            this.slaveOneID.Location = new System.Drawing.Point(20, 29);
            this.slaveOneID.Name = "slaveOneID";
            this.slaveOneID.Size = new System.Drawing.Size(147, 21);
            this.slaveOneID.TabIndex = 5;
            this.slaveOneID.TextChanged += new System.EventHandler(this.slaveOneID_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(251, 13);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(46, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Address";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(17, 13);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(95, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Secondary One ID";
            // 
            // slaveTwoAddress
            // 
            this.slaveTwoAddress.Location = new System.Drawing.Point(254, 69);
            this.slaveTwoAddress.Name = "slaveTwoAddress";
            this.slaveTwoAddress.Size = new System.Drawing.Size(100, 21);
            this.slaveTwoAddress.TabIndex = 11;
            this.slaveTwoAddress.TextChanged += new System.EventHandler(this.slaveTwoAddress_TextChanged);
            // 
            // slaveTwoID
            // 
            this.slaveTwoID.Location = new System.Drawing.Point(20, 69);
            this.slaveTwoID.Name = "slaveTwoID";
            this.slaveTwoID.Size = new System.Drawing.Size(147, 21);
            this.slaveTwoID.TabIndex = 9;
            this.slaveTwoID.TextChanged += new System.EventHandler(this.slaveTwoID_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(251, 53);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(46, 13);
            this.label5.TabIndex = 10;
            this.label5.Text = "Address";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(17, 53);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(95, 13);
            this.label6.TabIndex = 8;
            this.label6.Text = "Secondary Two ID";
            // 
            // slaveThreeAddress
            // 
            this.slaveThreeAddress.Location = new System.Drawing.Point(254, 109);
            this.slaveThreeAddress.Name = "slaveThreeAddress";
            this.slaveThreeAddress.Size = new System.Drawing.Size(100, 21);
            this.slaveThreeAddress.TabIndex = 15;
            this.slaveThreeAddress.TextChanged += new System.EventHandler(this.slaveThreeAddress_TextChanged);
            // 
            // slaveThreeID
            // 
            this.slaveThreeID.Location = new System.Drawing.Point(20, 109);
            this.slaveThreeID.Name = "slaveThreeID";
            this.slaveThreeID.Size = new System.Drawing.Size(147, 21);
            this.slaveThreeID.TabIndex = 13;
            this.slaveThreeID.TextChanged += new System.EventHandler(this.slaveThreeID_TextChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(251, 93);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(46, 13);
            this.label7.TabIndex = 14;
            this.label7.Text = "Address";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(17, 93);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(103, 13);
            this.label8.TabIndex = 12;
            this.label8.Text = "Secondary Three ID";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label1.Location = new System.Drawing.Point(17, 152);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(498, 75);
            this.label1.TabIndex = 16;
            this.label1.Text = "Note: Set the secondary address to a unique value higher than one (1) to activate" +
    ". To deactivate the secondary device, set the address to a value of one (1).";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(4, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(540, 334);
            this.tabControl1.TabIndex = 17;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.slaveThreeAddress);
            this.tabPage1.Controls.Add(this.slaveOneID);
            this.tabPage1.Controls.Add(this.slaveThreeID);
            this.tabPage1.Controls.Add(this.slaveOneAddress);
            this.tabPage1.Controls.Add(this.label7);
            this.tabPage1.Controls.Add(this.label6);
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.slaveTwoAddress);
            this.tabPage1.Controls.Add(this.slaveTwoID);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(532, 308);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Secondary Board Identification";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.warmupScrollBar);
            this.tabPage2.Controls.Add(this.warmupTextBox);
            this.tabPage2.Controls.Add(this.themedLabel1);
            this.tabPage2.Controls.Add(this.sampleRateList);
            this.tabPage2.Controls.Add(this.themedLabel8);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(532, 308);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "General";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // sampleRateList
            // 
            this.sampleRateList.Location = new System.Drawing.Point(19, 34);
            this.sampleRateList.Name = "sampleRateList";
            this.sampleRateList.Size = new System.Drawing.Size(160, 82);
            this.sampleRateList.TabIndex = 9;
            this.sampleRateList.SelectedIndexChanged += new System.EventHandler(this.sampleRateList_SelectedIndexChanged);
            // 
            // themedLabel8
            // 
            this.themedLabel8.BackColor = System.Drawing.Color.Transparent;
            this.themedLabel8.Location = new System.Drawing.Point(19, 18);
            this.themedLabel8.Name = "themedLabel8";
            this.themedLabel8.Size = new System.Drawing.Size(152, 16);
            this.themedLabel8.TabIndex = 8;
            this.themedLabel8.Text = "Sample Rate";
            // 
            // themedLabel1
            // 
            this.themedLabel1.BackColor = System.Drawing.Color.Transparent;
            this.themedLabel1.Location = new System.Drawing.Point(219, 18);
            this.themedLabel1.Name = "themedLabel1";
            this.themedLabel1.Size = new System.Drawing.Size(152, 16);
            this.themedLabel1.TabIndex = 10;
            this.themedLabel1.Text = "Warmup Time (minutes)";
            // 
            // warmupTextBox
            // 
            this.warmupTextBox.Location = new System.Drawing.Point(222, 37);
            this.warmupTextBox.Name = "warmupTextBox";
            this.warmupTextBox.ReadOnly = true;
            this.warmupTextBox.Size = new System.Drawing.Size(40, 21);
            this.warmupTextBox.TabIndex = 11;
            // 
            // warmupScrollBar
            // 
            this.warmupScrollBar.LargeChange = 1;
            this.warmupScrollBar.Location = new System.Drawing.Point(265, 37);
            this.warmupScrollBar.Maximum = 10;
            this.warmupScrollBar.Name = "warmupScrollBar";
            this.warmupScrollBar.Size = new System.Drawing.Size(95, 21);
            this.warmupScrollBar.TabIndex = 12;
            this.warmupScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.warmupScrollBar_Scroll);
            this.warmupScrollBar.ValueChanged += new System.EventHandler(this.warmupScrollBar_ValueChanged);
            // 
            // MasterSlaveControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "MasterSlaveControl";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(549, 374);
            this.panelWorkspace.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.ResumeLayout(false);

        }


		#endregion

		#endregion
	}
}
