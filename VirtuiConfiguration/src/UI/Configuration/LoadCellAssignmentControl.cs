/*
 * Lets the user assign up to sixteen numbered load cells to each of four scales and previews how
 * the chosen cells are arranged in a section layout. The constructor marks every cell already used
 * by any scale in a shared flag array, builds the available-cell tree, the link-label lists and
 * the section-type list, then fills the scale list; selecting a scale loads its ordered cell list,
 * its layout and its button states. The add, remove and reorder handlers edit the selected scale's
 * AssignedCells list in the settings manager directly. They then rebuild the tree, the sixteen
 * layout labels and the button states from that list. RefreshData reruns the same rebuild from the
 * settings.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Reflection;
using System.Globalization;

using EVTADOR.VIRTUi.Settings;
using EVTADOR.Windows.Forms.Navigation;

namespace EVTADOR.VIRTUi.UI.Configuration
{
	/// <summary>
	/// Built on ChildListBoxBase, which supplies itemsList, panelData, splitter, childTitle,
	/// panelWorkspace and errorProvider, all configured in InitializeComponent; itemsList holds the
	/// scales.
	/// </summary>
	public class LoadCellAssignmentControl : EVTADOR.Windows.Forms.Navigation.ChildListBoxBase, IConfigurationControl
	{
		/// <summary>
		/// Indexes into imageList, whose images come from the control's resources; CELL_IMAGE_INDEX
		/// marks cell entries in the tree and the assigned list, and QUBE_IMAGE_INDEX marks the
		/// tree root.
		/// </summary>
		private const int BLANKCELL_IMAGE_INDEX = 2;
		private const int BOARD_IMAGE_INDEX = 1;
		private const int CELL_IMAGE_INDEX = 3;
		private const int QUBE_IMAGE_INDEX = 4;

		/// <summary>
		/// Shared by all instances. Every method logs its entry and exit at Info level, checking
		/// IsInfoEnabled first, and logs the exit in a finally block so it appears even when the
		/// body throws.
		/// </summary>
		private static readonly log4net.ILog m_logger = log4net.LogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );

		private System.Windows.Forms.ImageList imageList;
		/// <summary>
		/// Set by LoadData while it selects the stored section type in lstSectionType, so that
		/// lstSectionType_SelectedIndexChanged does not write the same value back into the
		/// settings.
		/// </summary>
		private bool m_isLoading = false;
		/// <summary>
		/// Zero-based index into ScaleSettings of the scale being edited, taken as ScaleNumber - 1
		/// from the selected list entry. It starts at 0, so InitializeControls uses the first
		/// scale's section type before any selection is made.
		/// </summary>
		private int m_selectedScaleIndex = 0;
		/// <summary>
		/// Slot n - 1 is true when cell n (1 to 16) is assigned to any scale, not just the selected
		/// one. LoadAvailableCells lists only false slots, so a cell can be taken by only one scale
		/// at a time; for example, cell 16 is slot 15.
		/// </summary>
		private bool[] m_assignedCells = new bool[16];
		private readonly ISettingsManager m_settingsManager;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button addButton;
		private System.Windows.Forms.Button removeButton;
		private System.Windows.Forms.Button upButton;
		private System.Windows.Forms.Button downButton;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;

		private System.Windows.Forms.GroupBox grpSectionLayout;
		private System.Windows.Forms.Label labelpair8;
		private System.Windows.Forms.Label labelpair7;
		private System.Windows.Forms.Label labelpair6;
		private System.Windows.Forms.Label labelpair5;
		private System.Windows.Forms.Label labelpair4;
		private System.Windows.Forms.Label labelpair3;
		private System.Windows.Forms.Label labelpair2;
		private System.Windows.Forms.Label labelpair1;
		private System.Windows.Forms.Label labellink14;
		private System.Windows.Forms.Label labellink13;
		private System.Windows.Forms.Label labellink12;
		private System.Windows.Forms.Label labellink11;
		private System.Windows.Forms.Label labellink10;
		private System.Windows.Forms.Label labellink9;
		private System.Windows.Forms.Label labellink8;
		private System.Windows.Forms.Label labellink7;
		private System.Windows.Forms.Label labellink6;
		private System.Windows.Forms.Label labellink5;
		private System.Windows.Forms.Label labellink4;
		private System.Windows.Forms.Label labellink3;
		private System.Windows.Forms.Label labellink2;
		private System.Windows.Forms.Label labellink1;
		private EVTADOR.Windows.Forms.GradientLabel button15;
		private EVTADOR.Windows.Forms.GradientLabel button14;
		private EVTADOR.Windows.Forms.GradientLabel button13;
		private EVTADOR.Windows.Forms.GradientLabel button12;
		private EVTADOR.Windows.Forms.GradientLabel button11;
		private EVTADOR.Windows.Forms.GradientLabel button10;
		private EVTADOR.Windows.Forms.GradientLabel button9;
		private EVTADOR.Windows.Forms.GradientLabel button8;
		private EVTADOR.Windows.Forms.GradientLabel button7;
		private EVTADOR.Windows.Forms.GradientLabel button6;
		private EVTADOR.Windows.Forms.GradientLabel button5;
		private EVTADOR.Windows.Forms.GradientLabel button4;
		private EVTADOR.Windows.Forms.GradientLabel button3;
		private EVTADOR.Windows.Forms.GradientLabel button2;
		private EVTADOR.Windows.Forms.GradientLabel button1;
		private EVTADOR.Windows.Forms.GradientLabel button0;

		/// <summary>
		/// Links shown in the circular layout: the fourteen horizontal links between neighbouring
		/// labels in each row, plus the leftmost and rightmost vertical links that close the ring.
		/// </summary>
		private readonly ArrayList m_CircleLabels = new ArrayList();
		/// <summary>
		/// The eight vertical links, one per column, each joining a top-row label to the bottom-row
		/// label beneath it in the paired layout.
		/// </summary>
		private readonly ArrayList m_PairedLabels = new ArrayList();
		/// <summary>
		/// Its SelectedNodes collection can hold several nodes, and addButton_Click adds every
		/// selected cell in one pass.
		/// </summary>
		private EVTADOR.Windows.Forms.MSTreeView tvwAvailableCells;
		private System.Windows.Forms.ListView lvwAssignedCells;
		private System.Windows.Forms.ColumnHeader columnHeaderSelected;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Holds the two section-type description strings; it and its caption are hidden in
		/// InitializeComponent.
		/// </summary>
		private System.Windows.Forms.ListBox lstSectionType;
		private System.Windows.Forms.Label label3;

		public LoadCellAssignmentControl( ISettingsManager settingsManager )
		{
			if ( m_logger.IsInfoEnabled )
			{
				m_logger.Info( "Entering LoadCellAssignmentControl" );
			}

			try
			{
				// Order matters here. Controls must exist, and m_settingsManager and the flag
				// array must be filled, before InitializeControls reads them to build the tree and
				// links. LoadScales comes last because selecting its first entry loads that
				// scale's data.
				InitializeComponent();

				// Save
				m_settingsManager = settingsManager;

				// Create assigned cells array
				foreach ( ScaleSettings s in m_settingsManager.ScaleSettings )
				{
					foreach ( int i in s.AssignedCells )
					{
						// Cell numbers are 1-based, so cell n sets slot n - 1; a number outside 1
						// to 16 throws IndexOutOfRangeException here.
						m_assignedCells[i - 1] = true;
					}
				}

				// Initialize
				this.InitializeControls();

				// Load scales
				this.LoadScales();
			}
			finally
			{
				if ( m_logger.IsInfoEnabled )
				{
					m_logger.Info( "Exiting LoadCellAssignmentControl" );
				}
			}
		}

		#region Methods - Button Handlers

		/// <summary>
		/// Adds each selected tree cell to the selected scale, appending to both AssignedCells and
		/// the list view so their positions stay matched. The root's null Tag, cells already
		/// flagged in m_assignedCells, and any cell once the list holds 16 are skipped. The tree,
		/// layout and buttons are rebuilt once, and only when some node was selected.
		/// </summary>
		private void addButton_Click( object sender, System.EventArgs e )
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering addButton_Click");
			}

			try
			{
				if ( tvwAvailableCells.SelectedNodes.Count > 0 )
				{
					foreach ( TreeNode node in tvwAvailableCells.SelectedNodes )
					{
						if ( node.Tag != null )
						{
							int cellNumber = (int)node.Tag;
							if ( !m_assignedCells[cellNumber - 1] )
							{
								// Make sure cell is not already in list
								bool bCellFound = true;
								// bCellFound stays true only while no listed item carries this
								// cell number; a match clears it, and the cell is not added.
								for ( int index = 0; index < lvwAssignedCells.Items.Count; index++ )
								{
									if ( (int)lvwAssignedCells.Items[index].Tag == (int)node.Tag )
									{
										bCellFound = false;
										break;
									}
								}

								if ( bCellFound )
								{
									// Make sure we don't have too many cells
									if ( lvwAssignedCells.Items.Count < 16 )
									{
										// Update cells
										m_settingsManager.ScaleSettings[m_selectedScaleIndex].AssignedCells.Add( cellNumber );
										// Flagging the cell drops it from the tree rebuilt below,
										// and so from every other scale's choices.
										m_assignedCells[cellNumber - 1] = true;

										// Update assigned cell list
										this.AddCellToAssignedListView( cellNumber );
									}
								}
							}
						}
					}

					// Update Available Cell Listview control
					this.LoadAvailableCells();

					// Display section layout
					this.DisplaySectionLayout();

					// Set buttons
					this.SetCellButtonStates();
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting addButton_Click");
				}
			}
		}

		/// <summary>
		/// Removes the selected cell from the list view and from the scale's AssignedCells, then
		/// clears its flag so it returns to the tree. The list allows one selection, so only item 0
		/// is taken. Does nothing when no item is selected, although the button stays enabled
		/// whenever the list is non-empty.
		/// </summary>
		private void removeButton_Click( object sender, System.EventArgs e )
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering removeButton_Click");
			}

			try
			{
				if ( lvwAssignedCells.SelectedItems.Count > 0 )
				{
					// Get the selected item
					System.Windows.Forms.ListViewItem selectedItem = lvwAssignedCells.SelectedItems[0];

					// Get the cell number
					int cellNumber = (int)selectedItem.Tag;

					// Remove from assigned cells list
					selectedItem.Remove();

					// Update Criteria
					m_settingsManager.ScaleSettings[m_selectedScaleIndex].AssignedCells.Remove( cellNumber );

					// ScaleSettings[4] is a fifth entry that is not listed in itemsList; it keeps
					// a list of 1-based scale numbers, hence m_selectedScaleIndex + 1. A scale
					// left with no cells is taken out of that list; for example, emptying the
					// scale at index 2 removes 3.
					if ( m_settingsManager.ScaleSettings[m_selectedScaleIndex].AssignedCells.Count == 0 && 
						m_settingsManager.ScaleSettings[4].AssignedScales.Contains(m_selectedScaleIndex + 1) )
					{
						m_settingsManager.ScaleSettings[4].AssignedScales.Remove( m_selectedScaleIndex + 1 );
					}
					m_assignedCells[cellNumber - 1] = false;

					// Update Available Cell Listview control
					this.LoadAvailableCells();

					// Display section layout
					this.DisplaySectionLayout();

					// Set buttons
					this.SetCellButtonStates();
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting removeButton_Click");
				}
			}
		}

		#endregion

		#region Methods - LoadData

		/// <summary>
		/// Rebuilds the tree from m_assignedCells: one root with a null Tag, and under it each
		/// unassigned cell as "Cell #n" with Tag n. With cells 1 and 3 taken, the children are
		/// cells 2 and 4 through 16. Every node is recreated, so any earlier tree selection is
		/// lost.
		/// </summary>
		private void LoadAvailableCells()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering LoadAvailableCells");
			}

			try
			{
				tvwAvailableCells.BeginUpdate();

				// Clear "current" nodes
				tvwAvailableCells.Nodes.Clear();

				// Add new nodes
				TreeNode wxCalRoot = new TreeNode( "iQUBE2", QUBE_IMAGE_INDEX, QUBE_IMAGE_INDEX );
				// addButton_Click skips nodes with a null Tag, so selecting the root adds nothing.
				wxCalRoot.Tag = null;
				tvwAvailableCells.Nodes.Add( wxCalRoot );

				for ( int index = 0; index < 16; index++ )
				{
					if ( !m_assignedCells[index] )
					{
						// Create the new node value
						TreeNode node = new TreeNode( "Cell #" + (index + 1).ToString(CultureInfo.CurrentCulture), CELL_IMAGE_INDEX, CELL_IMAGE_INDEX );
						node.Tag = index + 1;

						// Add the tag
						node.ImageIndex = CELL_IMAGE_INDEX;
						node.SelectedImageIndex = CELL_IMAGE_INDEX;

						wxCalRoot.Nodes.Add( node ); 
					}
				}

				// Expand all and start at the top
				tvwAvailableCells.ExpandAll();
				// Node 0 is the root added above, so this scrolls the tree to its top.
				tvwAvailableCells.Nodes[0].EnsureVisible();

				tvwAvailableCells.EndUpdate();
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting LoadAvailableCells");
				}
			}
		}

		private void LoadCircularLabelArray()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering LoadCircularLabelArray");
			}

			try
			{
				// Fill Circular Label array
				m_CircleLabels.Add(labellink1);
				m_CircleLabels.Add(labellink2);
				m_CircleLabels.Add(labellink3);
				m_CircleLabels.Add(labellink4);
				m_CircleLabels.Add(labellink5);
				m_CircleLabels.Add(labellink6);
				m_CircleLabels.Add(labellink7);
				m_CircleLabels.Add(labellink8);
				m_CircleLabels.Add(labellink9);
				m_CircleLabels.Add(labellink10);
				m_CircleLabels.Add(labellink11);
				m_CircleLabels.Add(labellink12);
				m_CircleLabels.Add(labellink13);
				m_CircleLabels.Add(labellink14);
				// labelpair1 and labelpair8, the vertical links at the two ends, are also in the
				// paired list; here they close the ring.
				m_CircleLabels.Add(labelpair1);
				m_CircleLabels.Add(labelpair8);
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting LoadCircularLabelArray");
				}
			}
		}

		private void LoadPairedLabelArray()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering LoadPairedLabelArray");
			}

			try
			{
				// Fill Paired Label array
				m_PairedLabels.Add(labelpair1);
				m_PairedLabels.Add(labelpair2);
				m_PairedLabels.Add(labelpair3);
				m_PairedLabels.Add(labelpair4);
				m_PairedLabels.Add(labelpair5);
				m_PairedLabels.Add(labelpair6);
				m_PairedLabels.Add(labelpair7);
				m_PairedLabels.Add(labelpair8);
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting LoadPairedLabelArray");
				}
			}
		}

		/// <summary>
		/// Lists ScaleSettings entries 0 to 3 only; entry 4 is never shown. Selecting the first
		/// entry hands off to itemsList_SelectedIndexChanged, which calls LoadData for that scale.
		/// </summary>
		private void LoadScales()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering LoadScales");
			}

			try
			{
				// Update scale list
				itemsList.BeginUpdate();
				itemsList.Items.Clear();

				for ( int index = 0; index < 4; index++ )
				{
					// Add scale to list
					EVTADOR.Windows.Forms.ImageListBoxItem listScale = new EVTADOR.Windows.Forms.ImageListBoxItem( (EVTADOR.VIRTUi.Settings.ScaleSettings)m_settingsManager.ScaleSettings[index], 0 );
					this.itemsList.Items.Add( listScale );
				}

				itemsList.EndUpdate();

				// Select scale?
				if (itemsList.Items.Count > 0 )
				{
					itemsList.SelectedIndex = 0;
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting LoadScales");
				}
			}
		}

		/// <summary>
		/// The label lists are appended to, so a second call would duplicate their entries. They
		/// are filled before DisplaySectionLinks so that it has labels to show or hide. The
		/// section-type entries are added last and are matched later by LoadData.
		/// </summary>
		private void InitializeControls()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering InitializeControls");
			}

			try
			{
				// Load Circular Label array
				this.LoadCircularLabelArray();
				this.LoadPairedLabelArray();

				// Load Available cells
				this.LoadAvailableCells();

				// Display section links
				this.DisplaySectionLinks();

				// Set the cell button states.
				this.SetCellButtonStates();

				// Section Type
				lstSectionType.BeginUpdate();
				lstSectionType.Items.Clear();
				// The items are description strings from the enum values;
				// lstSectionType_SelectedIndexChanged turns the chosen text back into a value with
				// FindEnumValue.
				lstSectionType.Items.Add( EdpEnumDescriptionAttribute.FromMember(SectionTypes.Paired) );
				lstSectionType.Items.Add( EdpEnumDescriptionAttribute.FromMember(SectionTypes.Circular) );
				lstSectionType.EndUpdate();
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting InitializeControls");
				}
			}
		}

		/// <summary>
		/// The scale index comes from the ScaleNumber of the settings object inside the list item,
		/// not from the list position; scale number 3 gives index 2.
		/// </summary>
		private void itemsList_SelectedIndexChanged( object sender, System.EventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering itemsList_SelectedIndexChanged");
			}

			try
			{
				if ( itemsList.SelectedItems.Count > 0 )
				{
					// Get the scale number from the actual scale settings object and set cell enumeration
					EVTADOR.Windows.Forms.ImageListBoxItem item = itemsList.SelectedItem as EVTADOR.Windows.Forms.ImageListBoxItem;
					if ( item != null )
					{
						m_selectedScaleIndex = ((EVTADOR.VIRTUi.Settings.ScaleSettings) item.Item).ScaleNumber - 1;

						// Update the selected scale cells assignments
						this.LoadData();
					}
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting itemsList_SelectedIndexChanged");
				}
			}
		}

		/// <summary>
		/// Redraws everything for m_selectedScaleIndex: section type, link labels, the assigned
		/// list rebuilt in AssignedCells order, layout labels and button states. The list view
		/// order must match AssignedCells, because SwapAssignedCells and the layout code use one
		/// index for both.
		/// </summary>
		private void LoadData()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering LoadData");
			}

			try
			{
				// Set local loading flag
				m_isLoading = true;

				// Load section type
				lstSectionType.SelectedIndex = lstSectionType.FindStringExact( EdpEnumDescriptionAttribute.FromMember( m_settingsManager.ScaleSettings[m_selectedScaleIndex].SectionType ) );
				this.DisplaySectionLinks();


				// Load Assigned Cells
				lvwAssignedCells.BeginUpdate();
				lvwAssignedCells.Clear();

				// Add assigned cell to list
				foreach ( int cellNumber in m_settingsManager.ScaleSettings[m_selectedScaleIndex].AssignedCells )
				{
					this.AddCellToAssignedListView( cellNumber );
				}

				lvwAssignedCells.EndUpdate();

				// Display section layout
				this.DisplaySectionLayout();

				// Set the cell button states.
				this.SetCellButtonStates();


				// Set local loading flag
				m_isLoading = false;
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting LoadData");
				}
			}
		}

		#endregion

		#region Methods - Section layout

		/// <summary>
		/// Any section type other than Paired is drawn as circular.
		/// </summary>
		private void DisplaySectionLayout()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering DisplaySectionLayout");
			}

			try
			{
				if ( m_settingsManager.ScaleSettings[m_selectedScaleIndex].SectionType == SectionTypes.Paired )
				{
					this.DisplayPairedSectionLayout();
				}
				else
				{
					this.DisplayCircularSectionLayout();
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting DisplaySectionLayout");
				}
			}
		}

		/// <summary>
		/// Fills the sixteen labels as a ring. The array walks the top row left to right, then the
		/// bottom row right to left. The first half of the cells run along the top from the left,
		/// and the rest come back along the bottom so that the last cell sits under the first
		/// column.
		/// </summary>
		private void DisplayCircularSectionLayout()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering DisplayCircularSectionLayout");
			}

			try
			{
				// Build up circular labels
				EVTADOR.Windows.Forms.GradientLabel[] circularSectionLayout = new EVTADOR.Windows.Forms.GradientLabel[] { button0, button1, button2, button3, button4, button5, button6, button7,
																								button15, button14, button13, button12, button11, button10, button9, button8 };

				// Handle blank cell (clear existing text)
				int itemCount = m_settingsManager.ScaleSettings[m_selectedScaleIndex].AssignedCells.Count;
				// Rounding up keeps both rows the same length. With 5 cells, itemCount becomes 6
				// and half is 3: cells 0 to 2 go to button0 to button2, cell 3 to slot 16 - 6 + 3
				// = 13 (button10), and cell 4 to slot 14 (button9). Slot 15 (button8, under
				// button0) stays blank.
				if ( itemCount % 2 == 1 )
				{
					// Set to next highest even value
					itemCount++;
				}

				for ( int index = 0; index < 16; index++ )
				{
					circularSectionLayout[index].Text = "";
				}

				// Update values
				for ( int index = 0; index < 16; index++ )
				{
					// Is this an assigned cell?
					if ( index < m_settingsManager.ScaleSettings[m_selectedScaleIndex].AssignedCells.Count )
					{
						if ( index < (itemCount / 2) )
						{
							circularSectionLayout[index].Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].AssignedCells[(index)].ToString(CultureInfo.CurrentCulture);
						}
						// Check for next outer ring values
						else if ( index >= (itemCount / 2) && index < itemCount )
						{
							// Places the second half at the tail of the ring array so it ends
							// under the first column. With 16 cells, index 8 maps to slot 8
							// (button15) and index 15 to slot 15 (button8).
							int labelIndex = 16 - itemCount + index;
							circularSectionLayout[labelIndex].Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].AssignedCells[(index)].ToString(CultureInfo.CurrentCulture);
						}
					}
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting DisplayCircularSectionLayout");
				}
			}
		}

		/// <summary>
		/// Fills the columns pairwise, because the array alternates the top and bottom labels of
		/// each column. The cell list [5, 2, 7] puts 5 on button0, 2 on button8 below it and 7 on
		/// button1; unused labels are blanked.
		/// </summary>
		private void DisplayPairedSectionLayout()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering DisplayPairedSectionLayout");
			}

			try
			{
				// Build up paired labels
				EVTADOR.Windows.Forms.GradientLabel[] pairedSectionLayout = new EVTADOR.Windows.Forms.GradientLabel[] { button0, button8, button1, button9, button2, button10, button3, button11,
																								  button4, button12, button5, button13, button6, button14, button7, button15 };
																							  
				// Update values
				for ( int index = 0; index < 16; index++ )
				{
					// Is this an assigned cell?
					if ( index < m_settingsManager.ScaleSettings[m_selectedScaleIndex].AssignedCells.Count )
					{
						pairedSectionLayout[index].Text = m_settingsManager.ScaleSettings[m_selectedScaleIndex].AssignedCells[(index)].ToString(CultureInfo.CurrentCulture);
					}
					else
					{
						pairedSectionLayout[index].Text = "";
					}
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting DisplayPairedSectionLayout");
				}
			}
		}

		/// <summary>
		/// Each branch hides the other set before showing its own. The order matters because
		/// labelpair1 and labelpair8 are in both lists, and showing first then hiding would leave
		/// those two hidden. Shown links get the HighlightText background in place of the
		/// designer's ControlDark.
		/// </summary>
		private void DisplaySectionLinks()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering DisplaySectionLinks");
			}

			try
			{
				// Handle Paired first
				if ( m_settingsManager.ScaleSettings[m_selectedScaleIndex].SectionType == SectionTypes.Paired )
				{
					// Hide circular labels
					for ( int i = 0; i < m_CircleLabels.Count; i++ )
					{
						((Label)m_CircleLabels[i]).Visible = false;
					}

					// Display paired labels
					for ( int i = 0; i < m_PairedLabels.Count; i++ )
					{
						((Label)m_PairedLabels[i]).Visible = true;
						((Label)m_PairedLabels[i]).BackColor = SystemColors.HighlightText;
					}
				}
				else
				{
					// Hide paired labels
					for ( int i = 0; i < m_PairedLabels.Count; i++ )
					{
						((Label)m_PairedLabels[i]).Visible = false;
					}

					// Display circular labels
					for ( int i = 0; i < m_CircleLabels.Count; i++ )
					{
						((Label)m_CircleLabels[i]).Visible = true;
						((Label)m_CircleLabels[i]).BackColor = SystemColors.HighlightText;
					}
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting DisplaySectionLinks");
				}
			}
		}

		#endregion

		/// <summary>
		/// Moves the selected cell one place earlier in both the list view and AssignedCells, then
		/// redraws the layout; nothing happens for the first item.
		/// </summary>
		private void upButton_Click(object sender, System.EventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering upButton_Click");
			}

			try
			{
				// Get selected item
				if ( lvwAssignedCells.SelectedItems.Count > 0 )
				{
					int index = lvwAssignedCells.SelectedItems[0].Index;

					// Make sure we can move up
					if ( index - 1 >= 0 )
					{
						// Update the selected items 
						this.SwapAssignedCells( index, index - 1 );

						// Display section layout
						this.DisplaySectionLayout();
					}
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting upButton_Click");
				}
			}
		}

		/// <summary>
		/// Moves the selected cell one place later in both lists and redraws the layout; nothing
		/// happens for the last item.
		/// </summary>
		private void downButton_Click(object sender, System.EventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering downButton_Click");
			}

			try
			{
				// Get selected item
				if ( lvwAssignedCells.SelectedItems.Count > 0 )
				{
					int index = lvwAssignedCells.SelectedItems[0].Index;

					// Make sure we can move down
					if ( index + 1 < lvwAssignedCells.Items.Count )
					{
						// Update the selected items 
						this.SwapAssignedCells( index, index + 1 );

						// Display section layout
						this.DisplaySectionLayout();
					}
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting downButton_Click");
				}
			}
		}

		/// <summary>
		/// Remove is enabled whenever the list is non-empty, even with no selection. Add is enabled
		/// until the list holds 16. Up and Down are enabled only when the selected item has a
		/// neighbour in that direction.
		/// </summary>
		private void SetCellButtonStates()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering SetCellButtonStates");
			}

			try
			{
				// Remove button
				if ( lvwAssignedCells.Items.Count > 0 )
				{
					removeButton.Enabled = true;
				}
				else
				{
					removeButton.Enabled = false;
				}

				// Add button
				if ( lvwAssignedCells.Items.Count < 16 )
				{
					addButton.Enabled = true;
				}
				else
				{
					addButton.Enabled = false;
				}

				// Up button
				if ( lvwAssignedCells.Items.Count > 0 && lvwAssignedCells.SelectedItems.Count > 0 && lvwAssignedCells.SelectedItems[0].Index > 0 )
				{
					upButton.Enabled = true;
				}
				else
				{
					upButton.Enabled = false;
				}

				// Down button
				if ( lvwAssignedCells.Items.Count > 0 && lvwAssignedCells.SelectedItems.Count > 0 && lvwAssignedCells.SelectedItems[0].Index < lvwAssignedCells.Items.Count - 1 )
				{
					downButton.Enabled = true;
				}
				else
				{
					downButton.Enabled = false;
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting SetCellButtonStates");
				}
			}
		}

		/// <summary>
		/// Keeps Up and Down in step with the selected position.
		/// </summary>
		private void lvwAssignedCells_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering lvwAssignedCells_SelectedIndexChanged");
			}

			try
			{
				// Set buttons
				this.SetCellButtonStates();
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting lvwAssignedCells_SelectedIndexChanged");
				}
			}
		}

		/// <summary>
		/// Reuses the Remove handler, which acts on the current selection.
		/// </summary>
		private void lvwAssignedCells_DoubleClick(object sender, System.EventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering lvwAssignedCells_DoubleClick");
			}

			try
			{
				// Remove the item
				removeButton_Click( null, System.EventArgs.Empty );
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting lvwAssignedCells_DoubleClick");
				}
			}
		}

		/// <summary>
		/// Exchanges the Text and Tag of the two existing items instead of moving them, then swaps
		/// the same two positions in AssignedCells so both lists keep one order. Both indexes must
		/// be valid in each list. Selecting item two moves the single selection to where the chosen
		/// cell now sits, so repeated clicks keep moving it.
		/// </summary>
		private void SwapAssignedCells( int listIndexOne, int listIndexTwo )
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering SwapAssignedCells");
			}

			try
			{
				// Swap the list views
				System.Windows.Forms.ListViewItem tempItemOne = lvwAssignedCells.Items[listIndexOne];
				System.Windows.Forms.ListViewItem tempItemTwo = lvwAssignedCells.Items[listIndexTwo];

				// Move up (item 2 goes to index 1 and item 1 goes to index 2
				string tempString = tempItemOne.Text;
				object tempObject = tempItemOne.Tag;

				// Item 1
				tempItemOne.Text = tempItemTwo.Text;
				tempItemOne.Tag = tempItemTwo.Tag;

				// Item 2
				tempItemTwo.Text = tempString;
				tempItemTwo.Tag = tempObject;

				// Update enumeration list
				System.Collections.Generic.List<int> tempList = m_settingsManager.ScaleSettings[m_selectedScaleIndex].AssignedCells;
				int tempInt = tempList[listIndexTwo];
				tempList[listIndexTwo] = tempList[listIndexOne];
				tempList[listIndexOne] = tempInt;

				tempItemTwo.Selected = true;
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting SwapAssignedCells");
				}
			}
		}

		/// <summary>
		/// Appends one item showing "Cell #n" with Tag n. Callers keep it in step with
		/// AssignedCells by appending to both in the same order.
		/// </summary>
		private void AddCellToAssignedListView( int cellNumber )
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering AddCellToAssignedListView");
			}

			try
			{
				// Create new list view item
				System.Windows.Forms.ListViewItem listAssignedCell = new System.Windows.Forms.ListViewItem();
				listAssignedCell.Text = string.Format( "Cell #{0}", cellNumber );
				listAssignedCell.ImageIndex = CELL_IMAGE_INDEX;
				listAssignedCell.Tag = cellNumber;

				// Add item to list
				lvwAssignedCells.BeginUpdate();
				lvwAssignedCells.Items.Add( listAssignedCell );
				lvwAssignedCells.EndUpdate();
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting AddCellToAssignedListView");
				}
			}
		}

		/// <summary>
		/// Reuses the Add handler, which adds every selected node, not only the one clicked.
		/// </summary>
		private void tvwAvailableCells_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering tvwAvailableCells_NodeMouseDoubleClick");
			}

			try
			{
				// Add node to list
				addButton_Click( null, System.EventArgs.Empty );
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting tvwAvailableCells_NodeMouseDoubleClick");
				}
			}
		}

		/// <summary>
		/// Ignored while LoadData sets the selection. Otherwise the chosen description is turned
		/// back into a SectionTypes value and stored on the selected scale, then the links and
		/// layout are redrawn.
		/// </summary>
		private void lstSectionType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering lstSectionType_SelectedIndexChanged");
			}

			try
			{
				if ( !m_isLoading )
				{
					// Update section type
					m_settingsManager.ScaleSettings[m_selectedScaleIndex].SectionType = (SectionTypes)EdpEnumDescriptionAttribute.FindEnumValue( lstSectionType.Text, typeof(SectionTypes) );

					// Display section links
					this.DisplaySectionLinks();

					// Display section layout
					this.DisplaySectionLayout();
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting lstSectionType_SelectedIndexChanged");
				}
			}
		}

		#region Implementation of IConfigurationControl

        /// <summary>
        /// Clearing the flags before rebuilding them lets cells that were unassigned elsewhere
        /// reappear in the tree. LoadData then reloads the scale that is already selected, keeping
        /// m_selectedScaleIndex.
        /// </summary>
        public void RefreshData()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering RefreshData");
			}

			try
			{
				// Reloads the cell flag array and the available-cell tree, then the list, layout and
				// buttons for the selected platform.
				Array.Clear( m_assignedCells, 0, m_assignedCells.Length );
				foreach ( ScaleSettings s in m_settingsManager.ScaleSettings )
				{
					foreach ( int i in s.AssignedCells )
					{
						m_assignedCells[i - 1] = true;
					}
				}
				this.LoadAvailableCells();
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

		#region Component Designer generated code

		/// <summary>
		/// Disposes the designer container, which holds imageList and toolTip, before the base
		/// class disposes the rest.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Sets out the geometry the display code relies on: button0 to button7 form the top row
		/// and button8 to button15 the bottom row, 50 pixels apart, and all are disabled so they
		/// only show text. labellink1 to 7 sit between top-row labels, labellink8 to 14 sit between
		/// bottom-row labels, and labelpair1 to 8 sit between the rows in each column. The assigned
		/// list allows a single selection.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoadCellAssignmentControl));
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.tvwAvailableCells = new EVTADOR.Windows.Forms.MSTreeView();
			this.label1 = new System.Windows.Forms.Label();
			this.lvwAssignedCells = new System.Windows.Forms.ListView();
			this.columnHeaderSelected = new System.Windows.Forms.ColumnHeader();
			this.label2 = new System.Windows.Forms.Label();
			this.addButton = new System.Windows.Forms.Button();
			this.removeButton = new System.Windows.Forms.Button();
			this.upButton = new System.Windows.Forms.Button();
			this.downButton = new System.Windows.Forms.Button();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.grpSectionLayout = new System.Windows.Forms.GroupBox();
			this.labelpair8 = new System.Windows.Forms.Label();
			this.labelpair7 = new System.Windows.Forms.Label();
			this.labelpair6 = new System.Windows.Forms.Label();
			this.labelpair5 = new System.Windows.Forms.Label();
			this.labelpair4 = new System.Windows.Forms.Label();
			this.labelpair3 = new System.Windows.Forms.Label();
			this.labelpair2 = new System.Windows.Forms.Label();
			this.labelpair1 = new System.Windows.Forms.Label();
			this.labellink14 = new System.Windows.Forms.Label();
			this.labellink13 = new System.Windows.Forms.Label();
			this.labellink12 = new System.Windows.Forms.Label();
			this.labellink11 = new System.Windows.Forms.Label();
			this.labellink10 = new System.Windows.Forms.Label();
			this.labellink9 = new System.Windows.Forms.Label();
			this.labellink8 = new System.Windows.Forms.Label();
			this.labellink7 = new System.Windows.Forms.Label();
			this.labellink6 = new System.Windows.Forms.Label();
			this.labellink5 = new System.Windows.Forms.Label();
			this.labellink4 = new System.Windows.Forms.Label();
			this.labellink3 = new System.Windows.Forms.Label();
			this.labellink2 = new System.Windows.Forms.Label();
			this.labellink1 = new System.Windows.Forms.Label();
			this.button15 = new EVTADOR.Windows.Forms.GradientLabel();
			this.button14 = new EVTADOR.Windows.Forms.GradientLabel();
			this.button13 = new EVTADOR.Windows.Forms.GradientLabel();
			this.button12 = new EVTADOR.Windows.Forms.GradientLabel();
			this.button11 = new EVTADOR.Windows.Forms.GradientLabel();
			this.button10 = new EVTADOR.Windows.Forms.GradientLabel();
			this.button9 = new EVTADOR.Windows.Forms.GradientLabel();
			this.button8 = new EVTADOR.Windows.Forms.GradientLabel();
			this.button7 = new EVTADOR.Windows.Forms.GradientLabel();
			this.button6 = new EVTADOR.Windows.Forms.GradientLabel();
			this.button5 = new EVTADOR.Windows.Forms.GradientLabel();
			this.button4 = new EVTADOR.Windows.Forms.GradientLabel();
			this.button3 = new EVTADOR.Windows.Forms.GradientLabel();
			this.button2 = new EVTADOR.Windows.Forms.GradientLabel();
			this.button1 = new EVTADOR.Windows.Forms.GradientLabel();
			this.button0 = new EVTADOR.Windows.Forms.GradientLabel();
			this.lstSectionType = new System.Windows.Forms.ListBox();
			this.label3 = new System.Windows.Forms.Label();
			this.panelData.SuspendLayout();
			this.panelWorkspace.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.grpSectionLayout.SuspendLayout();
			this.SuspendLayout();
			// 
			// itemsList
			// 
			this.itemsList.ImageList = this.imageList;
			this.itemsList.ItemHeight = 17;
			this.itemsList.Size = new System.Drawing.Size(132, 488);
			this.toolTip.SetToolTip(this.itemsList, "Available Platforms");
			this.itemsList.SelectedIndexChanged += new System.EventHandler(this.itemsList_SelectedIndexChanged);
			// 
			// panelData
			// 
			this.panelData.Controls.Add(this.tabControl1);
			this.panelData.Location = new System.Drawing.Point(144, 4);
			this.panelData.Size = new System.Drawing.Size(524, 488);
			// 
			// splitter
			// 
			this.splitter.Location = new System.Drawing.Point(136, 4);
			this.splitter.Size = new System.Drawing.Size(8, 488);
			// 
			// childTitle
			// 
			this.childTitle.Direction = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.childTitle.EnableGradient = true;
			this.childTitle.ForeColor = System.Drawing.Color.White;
			this.childTitle.Image = ((System.Drawing.Image)(resources.GetObject("titleLabel.Image")));
			this.childTitle.LeftColor = System.Drawing.SystemColors.ControlLight;
			this.childTitle.RightColor = System.Drawing.SystemColors.ControlDark;
			this.childTitle.Size = new System.Drawing.Size(672, 32);
			this.childTitle.Text = "Load Cell Assignment";
			this.childTitle.UseThemes = false;
			// 
			// panelWorkspace
			// 
			this.panelWorkspace.Size = new System.Drawing.Size(672, 496);
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			this.imageList.Images.SetKeyName(2, "");
			this.imageList.Images.SetKeyName(3, "");
			this.imageList.Images.SetKeyName(4, "");
			this.imageList.Images.SetKeyName(5, "");
			this.imageList.Images.SetKeyName(6, "");
			this.imageList.Images.SetKeyName(7, "");
			this.imageList.Images.SetKeyName(8, "");
			this.imageList.Images.SetKeyName(9, "");
			// 
			// tvwAvailableCells
			// 
			this.tvwAvailableCells.ImageIndex = 0;
			this.tvwAvailableCells.ImageList = this.imageList;
			this.tvwAvailableCells.Location = new System.Drawing.Point(16, 48);
			this.tvwAvailableCells.Name = "tvwAvailableCells";
			this.tvwAvailableCells.SelectedImageIndex = 0;
			this.tvwAvailableCells.Size = new System.Drawing.Size(168, 240);
			this.tvwAvailableCells.TabIndex = 2;
            this.tvwAvailableCells.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvwAvailableCells_NodeMouseDoubleClick);
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(16, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(168, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Available Cells";
			// 
			// lvwAssignedCells
			// 
			this.lvwAssignedCells.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								this.columnHeaderSelected});
			this.lvwAssignedCells.FullRowSelect = true;
			this.lvwAssignedCells.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lvwAssignedCells.HideSelection = false;
			this.lvwAssignedCells.Location = new System.Drawing.Point(240, 48);
			this.lvwAssignedCells.MultiSelect = false;
			this.lvwAssignedCells.Name = "lvwAssignedCells";
			this.lvwAssignedCells.Size = new System.Drawing.Size(168, 240);
			this.lvwAssignedCells.SmallImageList = this.imageList;
			this.lvwAssignedCells.TabIndex = 5;
			this.lvwAssignedCells.UseCompatibleStateImageBehavior = false;
			this.lvwAssignedCells.View = System.Windows.Forms.View.List;
			this.lvwAssignedCells.SelectedIndexChanged += new System.EventHandler(this.lvwAssignedCells_SelectedIndexChanged);
			this.lvwAssignedCells.DoubleClick += new System.EventHandler(this.lvwAssignedCells_DoubleClick);
			// 
			// columnHeaderSelected
			// 
			this.columnHeaderSelected.Width = 140;
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Location = new System.Drawing.Point(240, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(168, 16);
			this.label2.TabIndex = 4;
			this.label2.Text = "Assigned Cells";
			// 
			// addButton
			// 
			this.addButton.Image = ((System.Drawing.Image)(resources.GetObject("addButton.Image")));
			this.addButton.Location = new System.Drawing.Point(192, 56);
			this.addButton.Name = "addButton";
			this.addButton.Size = new System.Drawing.Size(40, 40);
			this.addButton.TabIndex = 3;
			this.toolTip.SetToolTip(this.addButton, "Assign selected cell to Platform.");
			this.addButton.Click += new System.EventHandler(this.addButton_Click);
			// 
			// removeButton
			// 
			this.removeButton.Image = ((System.Drawing.Image)(resources.GetObject("removeButton.Image")));
			this.removeButton.Location = new System.Drawing.Point(192, 104);
			this.removeButton.Name = "removeButton";
			this.removeButton.Size = new System.Drawing.Size(40, 40);
			this.removeButton.TabIndex = 4;
			this.toolTip.SetToolTip(this.removeButton, "Remove selected cell from Platform.");
			this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
			// 
			// upButton
			// 
			this.upButton.Image = ((System.Drawing.Image)(resources.GetObject("upButton.Image")));
			this.upButton.Location = new System.Drawing.Point(416, 56);
			this.upButton.Name = "upButton";
			this.upButton.Size = new System.Drawing.Size(40, 40);
			this.upButton.TabIndex = 6;
			this.toolTip.SetToolTip(this.upButton, "Move selected cell up.");
			this.upButton.Click += new System.EventHandler(this.upButton_Click);
			// 
			// downButton
			// 
			this.downButton.Image = ((System.Drawing.Image)(resources.GetObject("downButton.Image")));
			this.downButton.Location = new System.Drawing.Point(416, 104);
			this.downButton.Name = "downButton";
			this.downButton.Size = new System.Drawing.Size(40, 40);
			this.downButton.TabIndex = 7;
			this.toolTip.SetToolTip(this.downButton, "Move selected cell down.");
			this.downButton.Click += new System.EventHandler(this.downButton_Click);
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(480, 448);
			this.tabControl1.TabIndex = 1;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.lstSectionType);
			this.tabPage1.Controls.Add(this.label3);
			this.tabPage1.Controls.Add(this.grpSectionLayout);
			this.tabPage1.Controls.Add(this.upButton);
			this.tabPage1.Controls.Add(this.label2);
			this.tabPage1.Controls.Add(this.downButton);
			this.tabPage1.Controls.Add(this.tvwAvailableCells);
			this.tabPage1.Controls.Add(this.addButton);
			this.tabPage1.Controls.Add(this.label1);
			this.tabPage1.Controls.Add(this.removeButton);
			this.tabPage1.Controls.Add(this.lvwAssignedCells);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(472, 422);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Cell Assignment";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// grpSectionLayout
			// 
			this.grpSectionLayout.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.grpSectionLayout.BackColor = System.Drawing.Color.Transparent;
			this.grpSectionLayout.Controls.Add(this.labelpair8);
			this.grpSectionLayout.Controls.Add(this.labelpair7);
			this.grpSectionLayout.Controls.Add(this.labelpair6);
			this.grpSectionLayout.Controls.Add(this.labelpair5);
			this.grpSectionLayout.Controls.Add(this.labelpair4);
			this.grpSectionLayout.Controls.Add(this.labelpair3);
			this.grpSectionLayout.Controls.Add(this.labelpair2);
			this.grpSectionLayout.Controls.Add(this.labelpair1);
			this.grpSectionLayout.Controls.Add(this.labellink14);
			this.grpSectionLayout.Controls.Add(this.labellink13);
			this.grpSectionLayout.Controls.Add(this.labellink12);
			this.grpSectionLayout.Controls.Add(this.labellink11);
			this.grpSectionLayout.Controls.Add(this.labellink10);
			this.grpSectionLayout.Controls.Add(this.labellink9);
			this.grpSectionLayout.Controls.Add(this.labellink8);
			this.grpSectionLayout.Controls.Add(this.labellink7);
			this.grpSectionLayout.Controls.Add(this.labellink6);
			this.grpSectionLayout.Controls.Add(this.labellink5);
			this.grpSectionLayout.Controls.Add(this.labellink4);
			this.grpSectionLayout.Controls.Add(this.labellink3);
			this.grpSectionLayout.Controls.Add(this.labellink2);
			this.grpSectionLayout.Controls.Add(this.labellink1);
			this.grpSectionLayout.Controls.Add(this.button15);
			this.grpSectionLayout.Controls.Add(this.button14);
			this.grpSectionLayout.Controls.Add(this.button13);
			this.grpSectionLayout.Controls.Add(this.button12);
			this.grpSectionLayout.Controls.Add(this.button11);
			this.grpSectionLayout.Controls.Add(this.button10);
			this.grpSectionLayout.Controls.Add(this.button9);
			this.grpSectionLayout.Controls.Add(this.button8);
			this.grpSectionLayout.Controls.Add(this.button7);
			this.grpSectionLayout.Controls.Add(this.button6);
			this.grpSectionLayout.Controls.Add(this.button5);
			this.grpSectionLayout.Controls.Add(this.button4);
			this.grpSectionLayout.Controls.Add(this.button3);
			this.grpSectionLayout.Controls.Add(this.button2);
			this.grpSectionLayout.Controls.Add(this.button1);
			this.grpSectionLayout.Controls.Add(this.button0);
			this.grpSectionLayout.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
			this.grpSectionLayout.Location = new System.Drawing.Point(16, 304);
			this.grpSectionLayout.Name = "grpSectionLayout";
			this.grpSectionLayout.Size = new System.Drawing.Size(440, 96);
			this.grpSectionLayout.TabIndex = 8;
			this.grpSectionLayout.TabStop = false;
			this.grpSectionLayout.Text = "Section Layout";
			// 
			// labelpair8
			// 
			this.labelpair8.BackColor = System.Drawing.SystemColors.ControlDark;
			this.labelpair8.Location = new System.Drawing.Point(386, 48);
			this.labelpair8.Name = "labelpair8";
			this.labelpair8.Size = new System.Drawing.Size(10, 12);
			this.labelpair8.TabIndex = 31;
			// 
			// labelpair7
			// 
			this.labelpair7.BackColor = System.Drawing.SystemColors.ControlDark;
			this.labelpair7.Location = new System.Drawing.Point(336, 48);
			this.labelpair7.Name = "labelpair7";
			this.labelpair7.Size = new System.Drawing.Size(10, 12);
			this.labelpair7.TabIndex = 30;
			// 
			// labelpair6
			// 
			this.labelpair6.BackColor = System.Drawing.SystemColors.ControlDark;
			this.labelpair6.Location = new System.Drawing.Point(286, 48);
			this.labelpair6.Name = "labelpair6";
			this.labelpair6.Size = new System.Drawing.Size(10, 12);
			this.labelpair6.TabIndex = 29;
			// 
			// labelpair5
			// 
			this.labelpair5.BackColor = System.Drawing.SystemColors.ControlDark;
			this.labelpair5.Location = new System.Drawing.Point(236, 48);
			this.labelpair5.Name = "labelpair5";
			this.labelpair5.Size = new System.Drawing.Size(10, 12);
			this.labelpair5.TabIndex = 28;
			// 
			// labelpair4
			// 
			this.labelpair4.BackColor = System.Drawing.SystemColors.ControlDark;
			this.labelpair4.Location = new System.Drawing.Point(186, 48);
			this.labelpair4.Name = "labelpair4";
			this.labelpair4.Size = new System.Drawing.Size(10, 12);
			this.labelpair4.TabIndex = 27;
			// 
			// labelpair3
			// 
			this.labelpair3.BackColor = System.Drawing.SystemColors.ControlDark;
			this.labelpair3.Location = new System.Drawing.Point(136, 48);
			this.labelpair3.Name = "labelpair3";
			this.labelpair3.Size = new System.Drawing.Size(10, 12);
			this.labelpair3.TabIndex = 26;
			// 
			// labelpair2
			// 
			this.labelpair2.BackColor = System.Drawing.SystemColors.ControlDark;
			this.labelpair2.Location = new System.Drawing.Point(86, 48);
			this.labelpair2.Name = "labelpair2";
			this.labelpair2.Size = new System.Drawing.Size(10, 12);
			this.labelpair2.TabIndex = 25;
			// 
			// labelpair1
			// 
			this.labelpair1.BackColor = System.Drawing.SystemColors.ControlDark;
			this.labelpair1.Location = new System.Drawing.Point(36, 48);
			this.labelpair1.Name = "labelpair1";
			this.labelpair1.Size = new System.Drawing.Size(10, 12);
			this.labelpair1.TabIndex = 24;
			// 
			// labellink14
			// 
			this.labellink14.BackColor = System.Drawing.SystemColors.ControlDark;
			this.labellink14.Location = new System.Drawing.Point(360, 68);
			this.labellink14.Name = "labellink14";
			this.labellink14.Size = new System.Drawing.Size(12, 10);
			this.labellink14.TabIndex = 23;
			// 
			// labellink13
			// 
			this.labellink13.BackColor = System.Drawing.SystemColors.ControlDark;
			this.labellink13.Location = new System.Drawing.Point(310, 68);
			this.labellink13.Name = "labellink13";
			this.labellink13.Size = new System.Drawing.Size(12, 10);
			this.labellink13.TabIndex = 22;
			// 
			// labellink12
			// 
			this.labellink12.BackColor = System.Drawing.SystemColors.ControlDark;
			this.labellink12.Location = new System.Drawing.Point(260, 68);
			this.labellink12.Name = "labellink12";
			this.labellink12.Size = new System.Drawing.Size(12, 10);
			this.labellink12.TabIndex = 21;
			// 
			// labellink11
			// 
			this.labellink11.BackColor = System.Drawing.SystemColors.ControlDark;
			this.labellink11.Location = new System.Drawing.Point(210, 68);
			this.labellink11.Name = "labellink11";
			this.labellink11.Size = new System.Drawing.Size(12, 10);
			this.labellink11.TabIndex = 20;
			// 
			// labellink10
			// 
			this.labellink10.BackColor = System.Drawing.SystemColors.ControlDark;
			this.labellink10.Location = new System.Drawing.Point(160, 68);
			this.labellink10.Name = "labellink10";
			this.labellink10.Size = new System.Drawing.Size(12, 10);
			this.labellink10.TabIndex = 19;
			// 
			// labellink9
			// 
			this.labellink9.BackColor = System.Drawing.SystemColors.ControlDark;
			this.labellink9.Location = new System.Drawing.Point(110, 68);
			this.labellink9.Name = "labellink9";
			this.labellink9.Size = new System.Drawing.Size(12, 10);
			this.labellink9.TabIndex = 18;
			// 
			// labellink8
			// 
			this.labellink8.BackColor = System.Drawing.SystemColors.ControlDark;
			this.labellink8.Location = new System.Drawing.Point(60, 68);
			this.labellink8.Name = "labellink8";
			this.labellink8.Size = new System.Drawing.Size(12, 10);
			this.labellink8.TabIndex = 17;
			// 
			// labellink7
			// 
			this.labellink7.BackColor = System.Drawing.SystemColors.ControlDark;
			this.labellink7.Location = new System.Drawing.Point(360, 32);
			this.labellink7.Name = "labellink7";
			this.labellink7.Size = new System.Drawing.Size(12, 10);
			this.labellink7.TabIndex = 16;
			// 
			// labellink6
			// 
			this.labellink6.BackColor = System.Drawing.SystemColors.ControlDark;
			this.labellink6.Location = new System.Drawing.Point(310, 32);
			this.labellink6.Name = "labellink6";
			this.labellink6.Size = new System.Drawing.Size(12, 10);
			this.labellink6.TabIndex = 15;
			// 
			// labellink5
			// 
			this.labellink5.BackColor = System.Drawing.SystemColors.ControlDark;
			this.labellink5.Location = new System.Drawing.Point(260, 32);
			this.labellink5.Name = "labellink5";
			this.labellink5.Size = new System.Drawing.Size(12, 10);
			this.labellink5.TabIndex = 14;
			// 
			// labellink4
			// 
			this.labellink4.BackColor = System.Drawing.SystemColors.ControlDark;
			this.labellink4.Location = new System.Drawing.Point(210, 32);
			this.labellink4.Name = "labellink4";
			this.labellink4.Size = new System.Drawing.Size(12, 10);
			this.labellink4.TabIndex = 13;
			// 
			// labellink3
			// 
			this.labellink3.BackColor = System.Drawing.SystemColors.ControlDark;
			this.labellink3.Location = new System.Drawing.Point(160, 32);
			this.labellink3.Name = "labellink3";
			this.labellink3.Size = new System.Drawing.Size(12, 10);
			this.labellink3.TabIndex = 12;
			// 
			// labellink2
			// 
			this.labellink2.BackColor = System.Drawing.SystemColors.ControlDark;
			this.labellink2.Location = new System.Drawing.Point(110, 32);
			this.labellink2.Name = "labellink2";
			this.labellink2.Size = new System.Drawing.Size(12, 10);
			this.labellink2.TabIndex = 11;
			// 
			// labellink1
			// 
			this.labellink1.BackColor = System.Drawing.SystemColors.ControlDark;
			this.labellink1.Location = new System.Drawing.Point(60, 32);
			this.labellink1.Name = "labellink1";
			this.labellink1.Size = new System.Drawing.Size(12, 10);
			this.labellink1.TabIndex = 10;
			// 
			// button15
			// 
			this.button15.BackColor = System.Drawing.SystemColors.ControlLight;
			this.button15.BorderColor = System.Drawing.SystemColors.Highlight;
			this.button15.Direction = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.button15.EnableColorBorder = true;
			this.button15.Enabled = false;
			this.button15.EnableGradient = true;
			this.button15.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button15.LeftColor = System.Drawing.SystemColors.Window;
			this.button15.Location = new System.Drawing.Point(372, 60);
			this.button15.Name = "button15";
			this.button15.RightColor = System.Drawing.SystemColors.Control;
			this.button15.Size = new System.Drawing.Size(38, 24);
			this.button15.TabIndex = 58;
			this.button15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// button14
			// 
			this.button14.BackColor = System.Drawing.SystemColors.ControlLight;
			this.button14.BorderColor = System.Drawing.SystemColors.Highlight;
			this.button14.Direction = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.button14.EnableColorBorder = true;
			this.button14.Enabled = false;
			this.button14.EnableGradient = true;
			this.button14.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button14.LeftColor = System.Drawing.SystemColors.Window;
			this.button14.Location = new System.Drawing.Point(322, 60);
			this.button14.Name = "button14";
			this.button14.RightColor = System.Drawing.SystemColors.Control;
			this.button14.Size = new System.Drawing.Size(38, 24);
			this.button14.TabIndex = 55;
			this.button14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// button13
			// 
			this.button13.BackColor = System.Drawing.SystemColors.ControlLight;
			this.button13.BorderColor = System.Drawing.SystemColors.Highlight;
			this.button13.Direction = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.button13.EnableColorBorder = true;
			this.button13.Enabled = false;
			this.button13.EnableGradient = true;
			this.button13.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button13.LeftColor = System.Drawing.SystemColors.Window;
			this.button13.Location = new System.Drawing.Point(272, 60);
			this.button13.Name = "button13";
			this.button13.RightColor = System.Drawing.SystemColors.Control;
			this.button13.Size = new System.Drawing.Size(38, 24);
			this.button13.TabIndex = 52;
			this.button13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// button12
			// 
			this.button12.BackColor = System.Drawing.SystemColors.ControlLight;
			this.button12.BorderColor = System.Drawing.SystemColors.Highlight;
			this.button12.Direction = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.button12.EnableColorBorder = true;
			this.button12.Enabled = false;
			this.button12.EnableGradient = true;
			this.button12.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button12.LeftColor = System.Drawing.SystemColors.Window;
			this.button12.Location = new System.Drawing.Point(222, 60);
			this.button12.Name = "button12";
			this.button12.RightColor = System.Drawing.SystemColors.Control;
			this.button12.Size = new System.Drawing.Size(38, 24);
			this.button12.TabIndex = 50;
			this.button12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// button11
			// 
			this.button11.BackColor = System.Drawing.SystemColors.ControlLight;
			this.button11.BorderColor = System.Drawing.SystemColors.Highlight;
			this.button11.Direction = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.button11.EnableColorBorder = true;
			this.button11.Enabled = false;
			this.button11.EnableGradient = true;
			this.button11.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button11.LeftColor = System.Drawing.SystemColors.Window;
			this.button11.Location = new System.Drawing.Point(172, 60);
			this.button11.Name = "button11";
			this.button11.RightColor = System.Drawing.SystemColors.Control;
			this.button11.Size = new System.Drawing.Size(38, 24);
			this.button11.TabIndex = 49;
			this.button11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// button10
			// 
			this.button10.BackColor = System.Drawing.SystemColors.ControlLight;
			this.button10.BorderColor = System.Drawing.SystemColors.Highlight;
			this.button10.Direction = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.button10.EnableColorBorder = true;
			this.button10.Enabled = false;
			this.button10.EnableGradient = true;
			this.button10.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button10.LeftColor = System.Drawing.SystemColors.Window;
			this.button10.Location = new System.Drawing.Point(122, 60);
			this.button10.Name = "button10";
			this.button10.RightColor = System.Drawing.SystemColors.Control;
			this.button10.Size = new System.Drawing.Size(38, 24);
			this.button10.TabIndex = 48;
			this.button10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// button9
			// 
			this.button9.BackColor = System.Drawing.SystemColors.ControlLight;
			this.button9.BorderColor = System.Drawing.SystemColors.Highlight;
			this.button9.Direction = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.button9.EnableColorBorder = true;
			this.button9.Enabled = false;
			this.button9.EnableGradient = true;
			this.button9.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button9.LeftColor = System.Drawing.SystemColors.Window;
			this.button9.Location = new System.Drawing.Point(72, 60);
			this.button9.Name = "button9";
			this.button9.RightColor = System.Drawing.SystemColors.Control;
			this.button9.Size = new System.Drawing.Size(38, 24);
			this.button9.TabIndex = 47;
			this.button9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// button8
			// 
			this.button8.BackColor = System.Drawing.SystemColors.ControlLight;
			this.button8.BorderColor = System.Drawing.SystemColors.Highlight;
			this.button8.Direction = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.button8.EnableColorBorder = true;
			this.button8.Enabled = false;
			this.button8.EnableGradient = true;
			this.button8.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button8.LeftColor = System.Drawing.SystemColors.Window;
			this.button8.Location = new System.Drawing.Point(22, 60);
			this.button8.Name = "button8";
			this.button8.RightColor = System.Drawing.SystemColors.Control;
			this.button8.Size = new System.Drawing.Size(38, 24);
			this.button8.TabIndex = 46;
			this.button8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// button7
			// 
			this.button7.BackColor = System.Drawing.SystemColors.ControlLight;
			this.button7.BorderColor = System.Drawing.SystemColors.Highlight;
			this.button7.Direction = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.button7.EnableColorBorder = true;
			this.button7.Enabled = false;
			this.button7.EnableGradient = true;
			this.button7.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button7.LeftColor = System.Drawing.SystemColors.Window;
			this.button7.Location = new System.Drawing.Point(372, 24);
			this.button7.Name = "button7";
			this.button7.RightColor = System.Drawing.SystemColors.Control;
			this.button7.Size = new System.Drawing.Size(38, 24);
			this.button7.TabIndex = 45;
			this.button7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// button6
			// 
			this.button6.BackColor = System.Drawing.SystemColors.ControlLight;
			this.button6.BorderColor = System.Drawing.SystemColors.Highlight;
			this.button6.Direction = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.button6.EnableColorBorder = true;
			this.button6.Enabled = false;
			this.button6.EnableGradient = true;
			this.button6.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button6.LeftColor = System.Drawing.SystemColors.Window;
			this.button6.Location = new System.Drawing.Point(322, 24);
			this.button6.Name = "button6";
			this.button6.RightColor = System.Drawing.SystemColors.Control;
			this.button6.Size = new System.Drawing.Size(38, 24);
			this.button6.TabIndex = 44;
			this.button6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// button5
			// 
			this.button5.BackColor = System.Drawing.SystemColors.ControlLight;
			this.button5.BorderColor = System.Drawing.SystemColors.Highlight;
			this.button5.Direction = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.button5.EnableColorBorder = true;
			this.button5.Enabled = false;
			this.button5.EnableGradient = true;
			this.button5.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button5.LeftColor = System.Drawing.SystemColors.Window;
			this.button5.Location = new System.Drawing.Point(272, 24);
			this.button5.Name = "button5";
			this.button5.RightColor = System.Drawing.SystemColors.Control;
			this.button5.Size = new System.Drawing.Size(38, 24);
			this.button5.TabIndex = 43;
			this.button5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// button4
			// 
			this.button4.BackColor = System.Drawing.SystemColors.ControlLight;
			this.button4.BorderColor = System.Drawing.SystemColors.Highlight;
			this.button4.Direction = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.button4.EnableColorBorder = true;
			this.button4.Enabled = false;
			this.button4.EnableGradient = true;
			this.button4.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button4.LeftColor = System.Drawing.SystemColors.Window;
			this.button4.Location = new System.Drawing.Point(222, 24);
			this.button4.Name = "button4";
			this.button4.RightColor = System.Drawing.SystemColors.Control;
			this.button4.Size = new System.Drawing.Size(38, 24);
			this.button4.TabIndex = 42;
			this.button4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// button3
			// 
			this.button3.BackColor = System.Drawing.SystemColors.ControlLight;
			this.button3.BorderColor = System.Drawing.SystemColors.Highlight;
			this.button3.Direction = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.button3.EnableColorBorder = true;
			this.button3.Enabled = false;
			this.button3.EnableGradient = true;
			this.button3.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button3.LeftColor = System.Drawing.SystemColors.Window;
			this.button3.Location = new System.Drawing.Point(172, 24);
			this.button3.Name = "button3";
			this.button3.RightColor = System.Drawing.SystemColors.Control;
			this.button3.Size = new System.Drawing.Size(38, 24);
			this.button3.TabIndex = 41;
			this.button3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// button2
			// 
			this.button2.BackColor = System.Drawing.SystemColors.ControlLight;
			this.button2.BorderColor = System.Drawing.SystemColors.Highlight;
			this.button2.Direction = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.button2.EnableColorBorder = true;
			this.button2.Enabled = false;
			this.button2.EnableGradient = true;
			this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button2.LeftColor = System.Drawing.SystemColors.Window;
			this.button2.Location = new System.Drawing.Point(122, 24);
			this.button2.Name = "button2";
			this.button2.RightColor = System.Drawing.SystemColors.Control;
			this.button2.Size = new System.Drawing.Size(38, 24);
			this.button2.TabIndex = 40;
			this.button2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// button1
			// 
			this.button1.BackColor = System.Drawing.SystemColors.ControlLight;
			this.button1.BorderColor = System.Drawing.SystemColors.Highlight;
			this.button1.Direction = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.button1.EnableColorBorder = true;
			this.button1.Enabled = false;
			this.button1.EnableGradient = true;
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button1.LeftColor = System.Drawing.SystemColors.Window;
			this.button1.Location = new System.Drawing.Point(72, 24);
			this.button1.Name = "button1";
			this.button1.RightColor = System.Drawing.SystemColors.Control;
			this.button1.Size = new System.Drawing.Size(38, 24);
			this.button1.TabIndex = 39;
			this.button1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// button0
			// 
			this.button0.BackColor = System.Drawing.SystemColors.ControlLight;
			this.button0.BorderColor = System.Drawing.SystemColors.Highlight;
			this.button0.Direction = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.button0.EnableColorBorder = true;
			this.button0.Enabled = false;
			this.button0.EnableGradient = true;
			this.button0.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button0.LeftColor = System.Drawing.SystemColors.Window;
			this.button0.Location = new System.Drawing.Point(22, 24);
			this.button0.Name = "button0";
			this.button0.RightColor = System.Drawing.SystemColors.Control;
			this.button0.Size = new System.Drawing.Size(38, 24);
			this.button0.TabIndex = 38;
			this.button0.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lstSectionType
			// 
			this.lstSectionType.Location = new System.Drawing.Point(446, 171);
			this.lstSectionType.Name = "lstSectionType";
			this.lstSectionType.Size = new System.Drawing.Size(168, 95);
			this.lstSectionType.TabIndex = 11;
			this.lstSectionType.Visible = false;
            this.lstSectionType.SelectedIndexChanged += new System.EventHandler(this.lstSectionType_SelectedIndexChanged);
            // 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Location = new System.Drawing.Point(446, 155);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(168, 16);
			this.label3.TabIndex = 10;
			this.label3.Text = "Section Type";
			this.label3.Visible = false;
			// 
			// LoadCellAssignmentControl
			// 
			this.Name = "LoadCellAssignmentControl";
			this.Size = new System.Drawing.Size(672, 528);
			this.panelData.ResumeLayout(false);
			this.panelWorkspace.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.grpSectionLayout.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
