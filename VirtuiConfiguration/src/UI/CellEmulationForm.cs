/*
 * Lets the user pick a simulated cell for each scale and send those choices to the indicator. The
 * constructor copies each scale's stored choice into a local array, and the two lists edit only
 * that array: picking a scale rebuilds the cell list, and picking a cell overwrites that scale's
 * slot. Download writes the array back to the settings and saves them. It then sends one command
 * per scale and stops at the first failure. Closing without downloading leaves the settings
 * unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using log4net;
using EVTADOR.Serial;
using EVTADOR.VIRTUi;
using EVTADOR.VIRTUi.Communications;
using EVTADOR.VIRTUi.Settings;
using System.Globalization;

namespace EVTADOR.VIRTUi.UI
{
	/// <summary>
	/// Used for emulation of a simulated cell
	/// </summary>
	public class CellEmulationForm : System.Windows.Forms.Form
	{
		#region standard template stuff

		/// <summary>Holds the logging methods for this class.</summary>
		private static readonly ILog m_logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#endregion

		#region constants

		/// <summary>
		/// Number of scales handled; it sizes the pending array and bounds every loop, so
		/// ScaleSettings must hold at least this many entries.
		/// </summary>
		private const int TOTAL_SCALE_INDEX = 4;

		#endregion

		#region private declarations

		private readonly IIndicatorCommunications m_communications;
		/// <summary>
		/// Zero-based slot of the scale being edited, set from its one-based ScaleNumber; it stays
		/// 0 until a scale is picked.
		/// </summary>
		private int m_selectedScaleIndex;
		private readonly ISettingsManager m_settingsManager;
		private System.ComponentModel.IContainer components;
		private EVTADOR.Windows.Forms.TileLabel tileLabel1;
		private EVTADOR.Windows.Forms.ImageListBox scalesList;
		private EVTADOR.Windows.Forms.ThemedLabel themedLabel1;
		private System.Windows.Forms.ListBox simulatedCellList;
		private System.Windows.Forms.Button closeButton;
		private System.Windows.Forms.Button downloadButton;
		private EVTADOR.Windows.Forms.SeparatorLine separatorLine1;
		/// <summary>
		/// Pending per-scale choices, edited by the cell list and written to settings only by
		/// Download.
		/// </summary>
		private SimulatedCell[] m_simulatedCells = new SimulatedCell[TOTAL_SCALE_INDEX];

		#endregion

		#region constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="CellEmulationForm"/> class.
		/// </summary>
		/// <param name="settingsManager"></param>
		/// <param name="communications"></param>
		public CellEmulationForm(ISettingsManager settingsManager, 
			IIndicatorCommunications communications)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering CellEmulationForm"); 

			try
			{
				InitializeComponent();

				m_communications = communications;
				m_settingsManager = settingsManager;

				for (int index = 0; index < TOTAL_SCALE_INDEX; index++)
				{
					// Copies the stored values so that edits stay local until Download.
					m_simulatedCells[index] = 
						m_settingsManager.ScaleSettings[index].SimulatedCell;
				}

				// Runs after the array is filled, because selecting a scale reads from it.
				LoadScales();
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting CellEmulationForm"); 
			}
		}

		#endregion

		#region event handlers

		private void closeButton_Click(object sender, EventArgs e)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering closeButton_Click"); 

			try
			{
				Close();
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting closeButton_Click"); 
			}
		}

		private void downloadButton_Click(object sender, EventArgs e)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering downloadButton_Click"); 

			try
			{
				// First update the settings
				for (int index = 0; index < TOTAL_SCALE_INDEX; index++)
				{
					// The pending values are written back before Save, so the saved file and the
					// commands sent below use the same values.
					m_settingsManager.ScaleSettings[index].SimulatedCell = 
						m_simulatedCells[index];
				}

				// Save the updated settings
				Cursor currentCursor = Cursor.Current;
				// The finally block restores the cursor even if Save throws.
				try
				{
					Cursor.Current = Cursors.WaitCursor;
					m_settingsManager.Save();
				}
				finally
				{
					Cursor.Current = currentCursor;
				}

				// Send the settings to each scale
				bool success = false;
				int index2;
				// index2 is declared outside the loop so that after a break it still names the
				// failing scale; a failure on the third pass leaves it at 2, and the message reads
				// "Scale #3". Each command uses the one-based scale number, as in SC1.SIM=value.
				for (index2 = 0; index2 < TOTAL_SCALE_INDEX; index2++)
				{
					success = m_communications.SendImmediateCommand(
						m_communications.PrepareOutgoingCommand(
						(string.Format("SC{0}.SIM={1}", index2 + 1, 
						EdpEnumAttribute.FromMember(
						m_settingsManager.ScaleSettings[index2].SimulatedCell)))));

					// Later scales are not sent, although all the settings have already been
					// saved.
					if (success == false)
					{
						break;
					}
				}

				// Tell the user what happened
				if (success)
				{
					MessageBox.Show(this, "Download Successful", Application.ProductName,
						MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					MessageBox.Show(this, 
						string.Format("Download Failed on Scale #{0}", index2 + 1), 
						Application.ProductName, MessageBoxButtons.OK, 
						MessageBoxIcon.Information);
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting downloadButton_Click"); 
			}
		}

		#endregion

		#region private implementation

		/// <summary>
		/// Fills the cell list for the selected scale with NONE first, then the assigned cell
		/// numbers. The entry whose text exactly matches the pending choice is selected; if none
		/// matches, FindStringExact gives -1 and nothing is selected.
		/// </summary>
		private void LoadData()
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering LoadData"); 

			try
			{
				// Process the simulated cell list
				simulatedCellList.BeginUpdate();
				try
				{
					// The pending value is read before the list is rebuilt, because the cell-list
					// handler overwrites this slot from the list's text.
					SimulatedCell pendingCell = m_simulatedCells[m_selectedScaleIndex];

					// Remove current items
					simulatedCellList.Items.Clear();

					// Add NONE
					simulatedCellList.Items.Add(EdpEnumDescriptionAttribute.FromMember(SimulatedCell.NONE));

					// Add all the assigned cells
					foreach (int cellNumber in 
						m_settingsManager.ScaleSettings[m_selectedScaleIndex].AssignedCells)
					{
						// Cell numbers are shown as text, and the selection handler turns that
						// text back into a SimulatedCell through its description, so each number
						// needs a matching description.
						simulatedCellList.Items.Add(cellNumber.ToString(CultureInfo.CurrentCulture));
					}

					// Select the current simulated cell setting
					simulatedCellList.SelectedIndex = simulatedCellList.FindStringExact(
						EdpEnumDescriptionAttribute.FromMember(pendingCell));

				}
				finally
				{
					simulatedCellList.EndUpdate();
				}

			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting LoadData"); 
			}
		}

		/// <summary>
		/// Lists only the scales with at least one assigned cell. Each item wraps its ScaleSettings
		/// object, which the selection handler casts back to find the scale number.
		/// </summary>
		private void LoadScales()
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering LoadScales"); 

			try
			{
				// Process the scales list
				scalesList.BeginUpdate();
				try
				{
					// Remove current items
					scalesList.Items.Clear();

					// Add all the scales that are in the configuaration file
					for (int index = 0; index < TOTAL_SCALE_INDEX; index++)
					{
						// Only add the scales that are in the configuration file
						if (m_settingsManager.ScaleSettings[index].AssignedCells.Count > 0)
						{
							// Create the new item
							EVTADOR.Windows.Forms.ImageListBoxItem item = 
								new EVTADOR.Windows.Forms.ImageListBoxItem(
								m_settingsManager.ScaleSettings[index], 0);

							// Add it to the list
							scalesList.Items.Add(item);
						}
					}
				}
				finally
				{
					scalesList.EndUpdate();
				}

			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting LoadScales"); 
			}
		}

		#endregion

		#region Windows Form Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{

				if (components != null) components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.tileLabel1 = new EVTADOR.Windows.Forms.TileLabel();
			this.scalesList = new EVTADOR.Windows.Forms.ImageListBox();
			this.themedLabel1 = new EVTADOR.Windows.Forms.ThemedLabel();
			this.simulatedCellList = new System.Windows.Forms.ListBox();
			this.closeButton = new System.Windows.Forms.Button();
			this.downloadButton = new System.Windows.Forms.Button();
			this.separatorLine1 = new EVTADOR.Windows.Forms.SeparatorLine();
			this.SuspendLayout();
			// 
			// tileLabel1
			// 
			this.tileLabel1.BorderColor = System.Drawing.SystemColors.Highlight;
			this.tileLabel1.Direction = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.tileLabel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.tileLabel1.EnableGradient = true;
			this.tileLabel1.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tileLabel1.ForeColor = System.Drawing.Color.White;
			this.tileLabel1.Image = ((System.Drawing.Image)(EVTADOR.VIRTUi.Properties.Resources.Cell));
			this.tileLabel1.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.tileLabel1.LeftColor = System.Drawing.SystemColors.Window;
			this.tileLabel1.Location = new System.Drawing.Point(0, 0);
			this.tileLabel1.Name = "tileLabel1";
			this.tileLabel1.RightColor = System.Drawing.SystemColors.Control;
			this.tileLabel1.Size = new System.Drawing.Size(539, 37);
			this.tileLabel1.TabIndex = 0;
			this.tileLabel1.Text = "Cell Emulation";
			this.tileLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// scalesList
			// 
			this.scalesList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.scalesList.FormattingEnabled = true;
			this.scalesList.ImageList = null;
			this.scalesList.Location = new System.Drawing.Point(4, 40);
			this.scalesList.Name = "scalesList";
			this.scalesList.Size = new System.Drawing.Size(161, 264);
			this.scalesList.TabIndex = 1;
			this.scalesList.SelectedIndexChanged += new System.EventHandler(this.scalesList_SelectedIndexChanged);
			// 
			// themedLabel1
			// 
			this.themedLabel1.BackColor = System.Drawing.Color.Transparent;
			this.themedLabel1.Location = new System.Drawing.Point(180, 50);
			this.themedLabel1.Name = "themedLabel1";
			this.themedLabel1.Size = new System.Drawing.Size(192, 16);
			this.themedLabel1.TabIndex = 2;
			this.themedLabel1.Text = "Simulated Cell";
			// 
			// simulatedCellList
			// 
			this.simulatedCellList.FormattingEnabled = true;
			this.simulatedCellList.Location = new System.Drawing.Point(183, 69);
			this.simulatedCellList.Name = "simulatedCellList";
			this.simulatedCellList.Size = new System.Drawing.Size(183, 134);
			this.simulatedCellList.TabIndex = 3;
			this.simulatedCellList.SelectedIndexChanged += new System.EventHandler(this.simulatedCellList_SelectedIndexChanged);
			// 
			// closeButton
			// 
			this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.closeButton.Location = new System.Drawing.Point(452, 340);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(75, 23);
			this.closeButton.TabIndex = 6;
			this.closeButton.Text = "Close";
			this.closeButton.UseVisualStyleBackColor = true;
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// downloadButton
			// 
			this.downloadButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.downloadButton.Location = new System.Drawing.Point(327, 340);
			this.downloadButton.Name = "downloadButton";
			this.downloadButton.Size = new System.Drawing.Size(119, 23);
			this.downloadButton.TabIndex = 5;
			this.downloadButton.Text = "Download";
			this.downloadButton.UseVisualStyleBackColor = true;
			this.downloadButton.Click += new System.EventHandler(this.downloadButton_Click);
			// 
			// separatorLine1
			// 
			this.separatorLine1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.separatorLine1.Location = new System.Drawing.Point(4, 321);
			this.separatorLine1.Name = "separatorLine1";
			this.separatorLine1.Size = new System.Drawing.Size(529, 15);
			this.separatorLine1.TabIndex = 4;
			this.separatorLine1.UseThemes = true;
			// 
			// CellEmulationForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(539, 375);
			this.Controls.Add(this.separatorLine1);
			this.Controls.Add(this.downloadButton);
			this.Controls.Add(this.themedLabel1);
			this.Controls.Add(this.simulatedCellList);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.scalesList);
			this.Controls.Add(this.tileLabel1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CellEmulationForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Cell Emulation";
			this.ResumeLayout(false);

		}

		#endregion

		#endregion

		#region event handlers

		private void scalesList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering scalesList_SelectedIndexChanged"); 

			try
			{
				// Process the selection
				if (scalesList.SelectedItems.Count > 0)
				{
					// Obtain the item
					EVTADOR.Windows.Forms.ImageListBoxItem item = scalesList.SelectedItem as
						EVTADOR.Windows.Forms.ImageListBoxItem;

					// Process the data
					if (item != null)
					{
						// ScaleNumber is one-based, so scale 3 maps to slot 2 of the pending
						// array.
						m_selectedScaleIndex = 
							((ScaleSettings)item.Item).ScaleNumber - 1;

						// Load the simulated cell data
						LoadData();
					}
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting scalesList_SelectedIndexChanged"); 
			}
		}

		/// <summary>
		/// Records the picked entry in the current scale's slot by mapping the list text back to a
		/// SimulatedCell value through its description.
		/// </summary>
		private void simulatedCellList_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering simulatedCellList_SelectedIndexChanged"); 

			try
			{
				// Get the value of the selection
				m_simulatedCells[m_selectedScaleIndex] = (SimulatedCell)
					EdpEnumDescriptionAttribute.FindEnumValue(simulatedCellList.Text,
					typeof(SimulatedCell));
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting simulatedCellList_SelectedIndexChanged"); 
			}
		}

		#endregion
	}
}
