/*
 * A cell-monitoring panel that lists every load cell assigned to the first four scales and shows
 * two readings per cell from an indicator. The constructor builds a scale-to-cell lookup from
 * settings, enables the refresh controls only when communications are open, fills the parameter
 * list and draws blank rows. A refresh from the button or the timer runs QueryCellStatus, which
 * sends two commands per cell and stores each reply's value, and then LoadData rebuilds the list
 * from the lookup. The refresh button's Enabled flag also gates timer ticks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using EVTADOR.VIRTUi.Settings;
using EVTADOR.Windows.Forms.Navigation;

namespace EVTADOR.VIRTUi.UI.Configuration
{
	public class MonitorControl : ChildViewBase
	{
		private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Holds the latest pair of readings for one cell and the query type they came from; a null
		/// value is drawn as an empty column.
		/// </summary>
		private class QueryResult
		{
			public QueryResult(string value1, string value2, QueryType queryType)
			{
				Value1 = value1;
				Value2 = value2;
				QueryType = queryType;
			}

			/// <summary>
			/// Starts with null values so the rows stay blank until the first query fills them.
			/// </summary>
			public QueryResult()
			{
				Value1 = null;
				Value2 = null;
				QueryType = QueryType.RAW_CORRECTED_MV;
			}

			public QueryType QueryType
			{
				get;
				set;
			}

			public string Value1
			{
				get;
				set;
			}

			public string Value2
			{
				get;
				set;
			}
		}

		/// <summary>
		/// QueryCellStatus casts the combo box's SelectedIndex to this enum, and LoadFormats adds
		/// the items in declaration order, so index 0 must map to RAW_CORRECTED_MV and index 1 to
		/// WEIGHT_ATOD_COUNTS.
		/// </summary>
		private enum QueryType
		{
			[EdpEnumDescription("Raw/Corrected mV")]
			RAW_CORRECTED_MV,
			[EdpEnumDescription("Weight/A-to-D Counts")]
			WEIGHT_ATOD_COUNTS
		}

		private ListView lvwStatus;
		private ImageList imageList1;
		private System.ComponentModel.IContainer components;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private CheckBox autoRefresh;
		private TrackBar refreshRate;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private ColumnHeader columnHeader3;
		private ColumnHeader columnHeader4;
		private ComboBox cboDisplayParameter;
		private Button refreshButton;
		private GroupBox groupBox1;

		/// <summary>
		/// The outer key is the zero-based scale index and the inner key is the cell number from
		/// settings; scales with no assigned cells get no entry.
		/// </summary>
		private Dictionary<int, Dictionary<int, QueryResult>> m_cellsLookup;
		private readonly Communications.IIndicatorCommunications m_communications;
		private System.Windows.Forms.Timer m_refreshTimer;
		private readonly ISettingsManager m_settings;

		/// <summary>
		/// Static and reset by each constructor; the single "\r" marks the end of an indicator
		/// reply.
		/// </summary>
		private static List<string> m_terminators;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The timer is created only when auto refresh is first checked, so it may still be
				// null here.
				if (m_refreshTimer != null)
				{
					m_refreshTimer.Stop();
					m_refreshTimer.Dispose();
				}

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Initialization

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MonitorControl));
			this.lvwStatus = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.autoRefresh = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.refreshButton = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.cboDisplayParameter = new System.Windows.Forms.ComboBox();
			this.refreshRate = new System.Windows.Forms.TrackBar();
			this.label1 = new System.Windows.Forms.Label();
			this.panelWorkspace.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.refreshRate)).BeginInit();
			this.SuspendLayout();
			// 
			// childTitle
			// 
			this.childTitle.Direction = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.childTitle.EnableGradient = true;
			this.childTitle.ForeColor = System.Drawing.Color.White;
			this.childTitle.Image = global::EVTADOR.VIRTUi.Properties.Resources.search_32;
			this.childTitle.RightColor = System.Drawing.SystemColors.ActiveCaption;
			this.childTitle.Size = new System.Drawing.Size(568, 32);
			this.childTitle.Text = "Cell Monitoring";
			// 
			// panelWorkspace
			// 
			this.panelWorkspace.AutoScroll = false;
			this.panelWorkspace.Controls.Add(this.label1);
			this.panelWorkspace.Controls.Add(this.groupBox1);
			this.panelWorkspace.Controls.Add(this.lvwStatus);
			this.panelWorkspace.Size = new System.Drawing.Size(568, 384);
			// 
			// lvwStatus
			// 
			this.lvwStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvwStatus.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
			this.lvwStatus.FullRowSelect = true;
			this.lvwStatus.GridLines = true;
			this.lvwStatus.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvwStatus.Location = new System.Drawing.Point(16, 24);
			this.lvwStatus.MultiSelect = false;
			this.lvwStatus.Name = "lvwStatus";
			this.lvwStatus.Size = new System.Drawing.Size(536, 168);
			this.lvwStatus.SmallImageList = this.imageList1;
			this.lvwStatus.TabIndex = 1;
			this.lvwStatus.UseCompatibleStateImageBehavior = false;
			this.lvwStatus.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Scale";
			this.columnHeader1.Width = 90;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Load Cell";
			this.columnHeader2.Width = 90;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Value1";
			this.columnHeader3.Width = 90;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Value2";
			this.columnHeader4.Width = 90;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.BackColor = System.Drawing.Color.Transparent;
			this.groupBox1.Controls.Add(this.autoRefresh);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.refreshButton);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.cboDisplayParameter);
			this.groupBox1.Controls.Add(this.refreshRate);
			this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(157)))), ((int)(((byte)(232)))));
			this.groupBox1.Location = new System.Drawing.Point(16, 192);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(536, 176);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			// 
			// autoRefresh
			// 
			this.autoRefresh.ForeColor = System.Drawing.SystemColors.ControlText;
			this.autoRefresh.Location = new System.Drawing.Point(24, 64);
			this.autoRefresh.Name = "autoRefresh";
			this.autoRefresh.Size = new System.Drawing.Size(104, 16);
			this.autoRefresh.TabIndex = 2;
			this.autoRefresh.Text = "Auto Refresh";
			this.autoRefresh.CheckedChanged += new System.EventHandler(this.autoRefresh_CheckedChanged);
			// 
			// label4
			// 
			this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label4.Location = new System.Drawing.Point(8, 104);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(32, 16);
			this.label4.TabIndex = 5;
			this.label4.Text = "fast";
			// 
			// label3
			// 
			this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label3.Location = new System.Drawing.Point(168, 120);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(32, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "slow";
			// 
			// refreshButton
			// 
			this.refreshButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.refreshButton.ForeColor = System.Drawing.SystemColors.ControlText;
			this.refreshButton.Location = new System.Drawing.Point(392, 120);
			this.refreshButton.Name = "refreshButton";
			this.refreshButton.Size = new System.Drawing.Size(128, 40);
			this.refreshButton.TabIndex = 4;
			this.refreshButton.Text = "Refresh";
			this.refreshButton.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// label2
			// 
			this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label2.Location = new System.Drawing.Point(24, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(192, 16);
			this.label2.TabIndex = 0;
			this.label2.Text = "Display Parameter";
			// 
			// cboDisplayParameter
			// 
			this.cboDisplayParameter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboDisplayParameter.Location = new System.Drawing.Point(24, 32);
			this.cboDisplayParameter.Name = "cboDisplayParameter";
			this.cboDisplayParameter.Size = new System.Drawing.Size(192, 21);
			this.cboDisplayParameter.TabIndex = 1;
			// 
			// refreshRate
			// 
			this.refreshRate.BackColor = System.Drawing.SystemColors.Control;
			this.refreshRate.Location = new System.Drawing.Point(48, 96);
			this.refreshRate.Maximum = 5;
			this.refreshRate.Minimum = 1;
			this.refreshRate.Name = "refreshRate";
			this.refreshRate.Size = new System.Drawing.Size(120, 45);
			this.refreshRate.TabIndex = 3;
			this.refreshRate.Value = 1;
			this.refreshRate.Scroll += new System.EventHandler(this.refreshRate_Scroll);
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(16, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(144, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Active Cells";
			// 
			// MonitorControl
			// 
			this.Name = "MonitorControl";
			this.Size = new System.Drawing.Size(568, 416);
			this.panelWorkspace.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.refreshRate)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#endregion

		#region Constructor

		public MonitorControl(Settings.ISettingsManager settings, Communications.IIndicatorCommunications communications)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering MonitorControl");
			try
			{
				InitializeComponent();

				m_settings = settings;

				m_communications = communications;

				m_terminators = new List<string>();
				m_terminators.Add("\r");

				// Must run before LoadData, which walks m_cellsLookup.
				GetCells();
				// With no communications object the refresh controls stay disabled, so
				// QueryCellStatus cannot be reached from the UI.
				if (m_communications == null)
				{
					SetRefreshState(false);
				}
				else
				{
					SetRefreshState(m_communications.IsOpen);
				}

				LoadFormats();
				LoadData();
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting MonitorControl");
			}
		}

		#endregion


		#region Events

		private void autoRefresh_CheckedChanged(object sender, EventArgs e)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering autoRefresh_CheckedChanged");
			try
			{
				if (autoRefresh.Checked)
				{
					// One timer is created and then reused, so the Tick handler is attached only
					// once.
					if (m_refreshTimer == null)
					{
						this.m_refreshTimer = new System.Windows.Forms.Timer();
						this.m_refreshTimer.Tick += new EventHandler(m_refreshTimer_Tick);
					}

					// The track bar runs from 1 to 5, so the interval is 100 to 500 ms; a value of
					// 3 gives 300 ms, and the low end is the "fast" side.
					m_refreshTimer.Interval = refreshRate.Value * 100;
					m_refreshTimer.Start();
				}
				else
				{
					if (m_refreshTimer != null)
					{
						m_refreshTimer.Stop();
					}
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting autoRefresh_CheckedChanged");
			}
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering btnRefresh_Click");
			try
			{
				// While the button is disabled, timer ticks skip their query.
				refreshButton.Enabled = false;

				QueryCellStatus();

				refreshButton.Enabled = true;
				LoadData();
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting btnRefresh_Click");
			}
		}

		#endregion

		#region Private Methods

		private void GetCells()
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering GetCells");
			try
			{
				m_cellsLookup = new Dictionary<int, Dictionary<int, QueryResult>>();

				// Only scale indexes 0 to 3 are read, so ScaleSettings needs at least four
				// entries.
				for (int scaleIndex = 0; scaleIndex < 4; scaleIndex++)
				{
					if (m_settings.ScaleSettings[scaleIndex].AssignedCells.Count > 0)
					{
						m_cellsLookup[scaleIndex] = new Dictionary<int, QueryResult>();

						foreach (int cellNumber in m_settings.ScaleSettings[scaleIndex].AssignedCells)
						{
							// Add throws if the same cell number appears twice for one scale.
							m_cellsLookup[scaleIndex].Add(cellNumber, new QueryResult());
						}
					}
				}

			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting GetCells");
			}
		}

		private void LoadData()
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering LoadData");
			try
			{
				lvwStatus.BeginUpdate();

				try
				{
					lvwStatus.Items.Clear();

					foreach (int scale in m_cellsLookup.Keys)
					{
						foreach (int cellNumber in m_cellsLookup[scale].Keys)
						{
							ListViewItem item = new ListViewItem();
							// The scale index is shown one-based, so index 0 appears as "Scale
							// #1".
							item.Text = "Scale #" + (scale + 1).ToString(CultureInfo.CurrentCulture);
							item.SubItems.Add("Cell #" + cellNumber.ToString(CultureInfo.CurrentCulture));

							if (m_cellsLookup[scale][cellNumber].Value1 == null)
							{
								item.SubItems.Add("");
							}
							else
							{
								// The prefix follows the stored query type, not the current combo
								// selection; for example, Value1 "1.234" from a mV query is shown
								// as "rmv: 1.234".
								string value1Type = (m_cellsLookup[scale][cellNumber].QueryType == QueryType.RAW_CORRECTED_MV ? "rmv" : "wgt");

								string mvmsg = string.Format("{0}: {1}", value1Type, m_cellsLookup[scale][cellNumber].Value1);
								item.SubItems.Add(mvmsg);
							}

							if (m_cellsLookup[scale][cellNumber].Value2 == null)
							{
								item.SubItems.Add("");
							}
							else
							{
								string value2Type = (m_cellsLookup[scale][cellNumber].QueryType == QueryType.RAW_CORRECTED_MV ? "cmv" : "cts");
								string adcmsg = string.Format("{0}: {1}", value2Type, m_cellsLookup[scale][cellNumber].Value2);
								item.SubItems.Add(adcmsg);
							}

							lvwStatus.Items.Add(item);
						}
					}

				}
				finally
				{
					lvwStatus.EndUpdate();
				}

			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting LoadData");
			}

		}

		private void LoadFormats()
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering LoadFormats");
			try
			{
				cboDisplayParameter.BeginUpdate();
				cboDisplayParameter.Items.Clear();
				cboDisplayParameter.Items.Add(EdpEnumDescriptionAttribute.FromMember(QueryType.RAW_CORRECTED_MV));
				cboDisplayParameter.Items.Add(EdpEnumDescriptionAttribute.FromMember(QueryType.WEIGHT_ATOD_COUNTS));
				cboDisplayParameter.SelectedIndex = 0;
				cboDisplayParameter.EndUpdate();
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting LoadFormats");
			}
		}

		/// <summary>
		/// Does the same work as the Refresh button, but only when the button is enabled.
		/// </summary>
		private void m_refreshTimer_Tick(object sender, EventArgs e)
		{
			if (refreshButton.Enabled)
			{
				refreshButton.Enabled = false;

				QueryCellStatus();

				refreshButton.Enabled = true;

				LoadData();

			}
		}

		private void QueryCellStatus()
		{
			foreach (int scale in m_cellsLookup.Keys)
			{
				foreach (int cellNumber in m_cellsLookup[scale].Keys)
				{
					// The same selection applies to every cell in this pass; for example, index 1
					// becomes WEIGHT_ATOD_COUNTS.
					QueryType query = (QueryType)cboDisplayParameter.SelectedIndex;

					m_cellsLookup[scale][cellNumber].QueryType = query;
					// The values are cleared first, so a rejected or unparsable reply leaves a
					// blank column instead of a stale reading.
					m_cellsLookup[scale][cellNumber].Value1 = null;
					m_cellsLookup[scale][cellNumber].Value2 = null;

					string cmd = "";
					switch (query)
					{
						case QueryType.RAW_CORRECTED_MV:
							// For cell 3 this sends "LC3.RMV".
							cmd = string.Format("LC{0}.RMV", cellNumber);
							break;
						case QueryType.WEIGHT_ATOD_COUNTS:
							cmd = string.Format("LC{0}.WEIGHT", cellNumber);
							break;
						default:
							cmd = string.Format("LC{0}.RMV", cellNumber);
							break;
					}

					// Waits up to 100 ms for a reply that ends with a carriage return.
					string data = m_communications.GetTerminatedData(m_communications.PrepareOutgoingCommand(cmd), 0, TimeSpan.FromMilliseconds(100), m_terminators);

					// Line breaks are removed so they are not carried into the displayed value.
					data = data.Replace("\r", "").Replace("\n", "");

					// A reply containing "??" is ignored and the value stays null.
					if (!data.Contains("??"))
					{
						// A reply such as "LC3.RMV=1.234" yields "1.234"; only the piece after the
						// first '=' is kept, and a reply with no '=' leaves the value null.
						string[] values = data.Split(new char[] { '=' });

						if (values.Length >= 2)
						{
							m_cellsLookup[scale][cellNumber].Value1 = values[1];
						}
					}


					// The second reading is a corrected mV value for the mV query or an A-to-D
					// count for the weight query, and it fills Value2.
					switch (query)
					{
						case QueryType.RAW_CORRECTED_MV:
							cmd = string.Format("LC{0}.CMV", cellNumber);
							break;
						case QueryType.WEIGHT_ATOD_COUNTS:
							cmd = string.Format("LC{0}.COUNTS", cellNumber);
							break;
						default:
							cmd = string.Format("LC{0}.CMV", cellNumber);
							break;
					}
					data = m_communications.GetTerminatedData(m_communications.PrepareOutgoingCommand(cmd), 0, TimeSpan.FromMilliseconds(100), m_terminators);
					data = data.Replace("\r", "").Replace("\n", "");

					if (!data.Contains("??"))
					{
						string[] values = data.Split(new char[] { '=' });

						if (values.Length >= 2)
						{
							m_cellsLookup[scale][cellNumber].Value2 = values[1];
						}
					}
				}
			}


		}

		private void refreshRate_Scroll(object sender, EventArgs e)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering refreshRate_Scroll");
			try
			{
				// Before the timer exists there is nothing to update; autoRefresh_CheckedChanged
				// reads the slider again when it starts the timer.
				if (m_refreshTimer != null)
				{
					m_refreshTimer.Interval = refreshRate.Value * 100;
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting refreshRate_Scroll");
			}

		}

		/// <summary>
		/// The button and the auto refresh check box are toggled together, so the timer cannot be
		/// started while manual refresh is unavailable.
		/// </summary>
		private void SetRefreshState(bool enabled)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering SetRefreshState");
			try
			{
				refreshButton.Enabled = enabled;
				autoRefresh.Enabled = enabled;
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting SetRefreshState");
			}

		}

		#endregion
	}
}
