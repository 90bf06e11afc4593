/*
 * A WinForms configuration view that lets the user pick one of four digital I/O points from a tree
 * and set that point's function and scale source with two drop-down lists. The constructor builds
 * the controls, fills the lists and the tree, and then selects the first node. Selecting a node
 * records its index and calls LoadData, which copies that point's settings into both lists. While
 * LoadData runs, the m_isLoading flag stops the list handlers from writing those values back. Any
 * later user choice is turned back into an enum value and written at once to DigitalIOSettings for
 * the current point.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Globalization;

using EVTADOR.VIRTUi.Settings;

namespace EVTADOR.VIRTUi.UI.Configuration
{
   #region DigitalInputControl class

   public class DigitalInputControl : EVTADOR.Windows.Forms.Navigation.BorderedChildViewBase, IConfigurationControl
   {
      /// <summary>
      /// Zero-based index of the selected tree node, from 0 to 3. It is passed as the point to
      /// every Get and Set call on DigitalIOSettings.
      /// </summary>
      private int m_currentPoint;
      /// <summary>
      /// Set to true only while LoadData assigns SelectedIndex, so the two SelectedIndexChanged
      /// handlers treat those changes as loading and not as user edits.
      /// </summary>
      private bool m_isLoading;
      
      /// <summary>
      /// Supplies DigitalIOSettings, which is read in LoadData and written by both list handlers.
      /// </summary>
      private readonly ISettingsManager m_settingsManager;
      
      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.TreeView tvwIOPoints;
      private System.Windows.Forms.ImageList imageList;
      private EVTADOR.Windows.Forms.CaptionedPanel captionedPanel;
      private System.Windows.Forms.ComboBox cboFunction;
      private EVTADOR.Windows.Forms.ThemedLabel themedLabel1;
      private System.Windows.Forms.ComboBox scaleSourceList;
      private EVTADOR.Windows.Forms.ThemedLabel themedLabel2;

      public DigitalInputControl( ISettingsManager settingsManager)
      {
         if (m_logger.IsInfoEnabled)
         {
            m_logger.Info("Entering DigitalIOControl");
         }
         
         try
         {
            InitializeComponent();
            // The manager must be assigned before SelectInitialNode runs, because that call
            // reaches LoadData, which reads from it.
            m_settingsManager = settingsManager;
            m_currentPoint = 0;

            // InitalizeControls must run first: it swaps the designer's placeholder node for the
            // four point nodes, and SelectInitialNode relies on Nodes[0].
            InitalizeControls();
            SelectInitialNode();
         }
         finally
         {
            if (m_logger.IsInfoEnabled)
            {
               m_logger.Info("Exiting DigitalIOControl");
            }
         }
      }

      private static void AddInputActions(ComboBox comboBox)
      {
         if (m_logger.IsInfoEnabled)
         {
            m_logger.Info("Entering AddInputActions");
         }
         
         try
         {
            // Redraw is suspended while the list is rebuilt. Clearing first means that a repeated
            // call does not duplicate the entries.
            comboBox.BeginUpdate();
 
            try
            {
               comboBox.Items.Clear();
                  
			     // Each entry is the description text of an enum member. The handlers map the
			     // selected text back with FindEnumValue, and LoadData finds it with
			     // FindStringExact, so the text must match exactly in both directions.
			     comboBox.Items.Add(EdpEnumDescriptionAttribute.FromMember(DigitalIOPoints.Off));
                 comboBox.Items.Add( EdpEnumDescriptionAttribute.FromMember(DigitalIOPoints.Setpoint));
                 comboBox.Items.Add( EdpEnumDescriptionAttribute.FromMember(DigitalIOPoints.CellHealth));
                 comboBox.Items.Add( EdpEnumDescriptionAttribute.FromMember(DigitalIOPoints.Zero));
                 comboBox.Items.Add( EdpEnumDescriptionAttribute.FromMember(DigitalIOPoints.NetGross));
                 comboBox.Items.Add( EdpEnumDescriptionAttribute.FromMember(DigitalIOPoints.Tare));
                 comboBox.Items.Add( EdpEnumDescriptionAttribute.FromMember(DigitalIOPoints.Units));
                 comboBox.Items.Add( EdpEnumDescriptionAttribute.FromMember(DigitalIOPoints.ClearTare));
                 comboBox.Items.Add( EdpEnumDescriptionAttribute.FromMember(DigitalIOPoints.HostControl));
            }
            finally
            {
               // Called in finally so that redraw resumes even if adding an item throws.
               comboBox.EndUpdate();
            }
         }
         finally
         {
            if (m_logger.IsInfoEnabled)
            {
               m_logger.Info("Exiting AddInputActions");
            }
         }
      }
        
      private static void AddScaleSources(ComboBox comboBox)
      {
         if (m_logger.IsInfoEnabled)
         {
            m_logger.Info("Entering AddScaleSources");
         }
         
         try
         {
            comboBox.BeginUpdate();
 
            try
            {
               comboBox.Items.Clear();
                  
			   // Same pattern as AddInputActions, but the values come from DigitalIOSources.
			   comboBox.Items.Add(EdpEnumDescriptionAttribute.FromMember(DigitalIOSources.Off));
			   comboBox.Items.Add(EdpEnumDescriptionAttribute.FromMember(DigitalIOSources.Scale1));
			   comboBox.Items.Add(EdpEnumDescriptionAttribute.FromMember(DigitalIOSources.Scale2));
			   comboBox.Items.Add(EdpEnumDescriptionAttribute.FromMember(DigitalIOSources.Scale3));
			   comboBox.Items.Add(EdpEnumDescriptionAttribute.FromMember(DigitalIOSources.Scale4));
			   comboBox.Items.Add(EdpEnumDescriptionAttribute.FromMember(DigitalIOSources.Scale5));
			}
            finally
            {
               comboBox.EndUpdate();
            }
         }
         finally
         {
            if (m_logger.IsInfoEnabled)
            {
               m_logger.Info("Exiting AddScaleSources");
            }
         }
      }

      private void cboFunction_SelectedIndexChanged(object sender, System.EventArgs e)
      {
         if (m_logger.IsInfoEnabled)
         {
            m_logger.Info("Entering cboFunction_SelectedIndexChanged");
         }
         
         try
         {
            // Skipped during LoadData, so showing a stored value never writes it back.
            if (!m_isLoading)
            {
               // The display text is converted back to a DigitalIOPoints value and stored at once
               // for the point that is selected now.
               m_settingsManager.DigitalIOSettings.SetIOType(m_currentPoint, (DigitalIOPoints) EdpEnumDescriptionAttribute.FindEnumValue(cboFunction.Text, typeof(DigitalIOPoints)));
            }
         }
         finally
         {
            if (m_logger.IsInfoEnabled)
            {
               m_logger.Info("Exiting cboFunction_SelectedIndexChanged");
            }
         }
      }

      private void InitalizeControls()
      {
         if (m_logger.IsInfoEnabled)
         {
            m_logger.Info("Entering InitalizeControls");
         }
         
         try
         {
            AddInputActions(cboFunction);
            AddScaleSources(scaleSourceList);

            tvwIOPoints.BeginUpdate();
            tvwIOPoints.Nodes.Clear();

            // Creates four root nodes. Each node's Index (0 to 3) becomes m_currentPoint, while
            // the label is numbered from 1; for example, "I/O Point #3" has Index 2.
            for(int index=0; index<4; index++)
            {
               TreeNode node = new TreeNode(
                  string.Format(CultureInfo.InstalledUICulture, "I/O Point #{0}", index+1));
               tvwIOPoints.Nodes.Add(node);
            }

            tvwIOPoints.EndUpdate();
         }
         finally
         {
            if (m_logger.IsInfoEnabled)
            {
               m_logger.Info("Exiting InitalizeControls");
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
            m_isLoading = true;

            // FindStringExact returns -1 when no item has the description, and SelectedIndex -1
            // leaves the list with no selection. The change event this raises is ignored because
            // m_isLoading is set.
            cboFunction.SelectedIndex = cboFunction.FindStringExact(EdpEnumDescriptionAttribute.FromMember(m_settingsManager.DigitalIOSettings.GetIOType(m_currentPoint)));
            scaleSourceList.SelectedIndex = scaleSourceList.FindStringExact(EdpEnumDescriptionAttribute.FromMember(m_settingsManager.DigitalIOSettings.GetIOScaleSource(m_currentPoint)));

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

      private void scaleSourceList_SelectedIndexChanged(object sender, System.EventArgs e)
      {
         if (m_logger.IsInfoEnabled)
         {
            m_logger.Info("Entering scaleSourceList_SelectedIndexChanged");
         }
         
         try
         {
            // As with the function list, only user changes are written back.
            if (!m_isLoading)
            {
               m_settingsManager.DigitalIOSettings.SetIOScaleSource(m_currentPoint, (DigitalIOSources) EdpEnumDescriptionAttribute.FindEnumValue(scaleSourceList.Text, typeof(DigitalIOSources)));                
            }
         }
         finally
         {
            if (m_logger.IsInfoEnabled)
            {
               m_logger.Info("Exiting scaleSourceList_SelectedIndexChanged");
            }
         }
      }

      private void SelectInitialNode()
      {
         if (m_logger.IsInfoEnabled)
         {
            m_logger.Info("Entering SelectInitialNode");
         }
         
         try
         {
            // Assigning a node that is already selected does not raise AfterSelect, so in that
            // case LoadData is called directly. Otherwise the assignment raises AfterSelect, which
            // loads the data and also sets the caption.
            if (tvwIOPoints.SelectedNode != tvwIOPoints.Nodes[0])
            {
               tvwIOPoints.SelectedNode = tvwIOPoints.Nodes[0];
            }
            else
            {
               LoadData();
            }
         }
         finally
         {
            if (m_logger.IsInfoEnabled)
            {
               m_logger.Info("Exiting SelectInitialNode");
            }
         }
      
      }

		private void tvwIOPoints_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
         if (m_logger.IsInfoEnabled)
         {
            m_logger.Info("Entering tvwIOPoints_AfterSelect");
         }
         
         try
         {
            // All nodes are roots, so Index is the node's position in the tree, from 0 to 3.
            m_currentPoint = e.Node.Index;

            // The panel caption shows the selected point's label, replacing the designer's
            // placeholder "Caption".
            captionedPanel.CaptionText = e.Node.Text;

            LoadData();
         }
         finally
         {
            if (m_logger.IsInfoEnabled)
            {
               m_logger.Info("Exiting tvwIOPoints_AfterSelect");
            }
         }
      }
      
      #region IConfigurationControl Members
      /// <summary>
      /// Reloads the current point from settings without changing the selection. m_isLoading keeps
      /// this refresh from being written back.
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
      
      #region Nested Members

      #region Component Designer generated code

      #region InitializeComponent

      /// <summary>
      /// Designer-generated layout. It adds a placeholder node that InitalizeControls later clears,
      /// and it wires the two list handlers and AfterSelect. childTitle, panelWorkspace and
      /// errorProvider are inherited from the base view.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Node0", 0, 0);
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DigitalInputControl));
         this.imageList = new System.Windows.Forms.ImageList(this.components);
         this.captionedPanel = new EVTADOR.Windows.Forms.CaptionedPanel();
         this.scaleSourceList = new System.Windows.Forms.ComboBox();
         this.themedLabel2 = new EVTADOR.Windows.Forms.ThemedLabel();
         this.cboFunction = new System.Windows.Forms.ComboBox();
         this.themedLabel1 = new EVTADOR.Windows.Forms.ThemedLabel();
         this.tvwIOPoints = new System.Windows.Forms.TreeView();
         ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
         this.panelWorkspace.SuspendLayout();
         this.captionedPanel.SuspendLayout();
         this.SuspendLayout();
         // 
         // childTitle
         // 
         this.childTitle.Direction = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
         this.childTitle.EnableGradient = true;
         this.childTitle.ForeColor = System.Drawing.Color.White;
         this.childTitle.Image = ((System.Drawing.Image)(resources.GetObject("childTitle.Image")));
         this.childTitle.LeftColor = System.Drawing.SystemColors.ControlLight;
         this.childTitle.Location = new System.Drawing.Point(1, 1);
         this.childTitle.RightColor = System.Drawing.SystemColors.ControlDark;
         this.childTitle.Size = new System.Drawing.Size(462, 32);
         this.childTitle.Text = "Digital I/O";
         this.childTitle.UseThemes = false;
         // 
         // panelWorkspace
         // 
         this.panelWorkspace.Controls.Add(this.captionedPanel);
         this.panelWorkspace.Controls.Add(this.tvwIOPoints);
         this.panelWorkspace.Location = new System.Drawing.Point(1, 33);
         this.panelWorkspace.Size = new System.Drawing.Size(462, 286);
         // 
         // imageList
         // 
         this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
         this.imageList.TransparentColor = System.Drawing.Color.Transparent;
         this.imageList.Images.SetKeyName(0, "");
         // 
         // captionedPanel
         // 
         this.captionedPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.captionedPanel.CaptionFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
         this.captionedPanel.CaptionForeColor = System.Drawing.Color.White;
         this.captionedPanel.CaptionText = "Caption";
         this.captionedPanel.Controls.Add(this.scaleSourceList);
         this.captionedPanel.Controls.Add(this.themedLabel2);
         this.captionedPanel.Controls.Add(this.cboFunction);
         this.captionedPanel.Controls.Add(this.themedLabel1);
         this.captionedPanel.Direction = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
         this.captionedPanel.EnableGradient = true;
         this.captionedPanel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
         this.captionedPanel.LeftColor = System.Drawing.SystemColors.Window;
         this.captionedPanel.Location = new System.Drawing.Point(144, 8);
         this.captionedPanel.Name = "captionedPanel";
         this.captionedPanel.Padding = new System.Windows.Forms.Padding(1);
         this.captionedPanel.RightColor = System.Drawing.SystemColors.Control;
         this.captionedPanel.Size = new System.Drawing.Size(304, 264);
         this.captionedPanel.TabIndex = 11;
         // 
         // scaleSourceList
         // 
         this.scaleSourceList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.scaleSourceList.Location = new System.Drawing.Point(24, 133);
         this.scaleSourceList.Name = "scaleSourceList";
         this.scaleSourceList.Size = new System.Drawing.Size(192, 21);
         this.scaleSourceList.TabIndex = 6;
         this.scaleSourceList.SelectedIndexChanged += new System.EventHandler(this.scaleSourceList_SelectedIndexChanged);
         // 
         // themedLabel2
         // 
         this.themedLabel2.BackColor = System.Drawing.Color.Transparent;
         this.themedLabel2.Location = new System.Drawing.Point(24, 117);
         this.themedLabel2.Name = "themedLabel2";
         this.themedLabel2.Size = new System.Drawing.Size(192, 16);
         this.themedLabel2.TabIndex = 5;
         this.themedLabel2.Text = "Scale Source";
         // 
         // cboFunction
         // 
         this.cboFunction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.cboFunction.Location = new System.Drawing.Point(24, 72);
         this.cboFunction.Name = "cboFunction";
         this.cboFunction.Size = new System.Drawing.Size(192, 21);
         this.cboFunction.TabIndex = 4;
         this.cboFunction.SelectedIndexChanged += new System.EventHandler(this.cboFunction_SelectedIndexChanged);
         // 
         // themedLabel1
         // 
         this.themedLabel1.BackColor = System.Drawing.Color.Transparent;
         this.themedLabel1.Location = new System.Drawing.Point(24, 56);
         this.themedLabel1.Name = "themedLabel1";
         this.themedLabel1.Size = new System.Drawing.Size(192, 16);
         this.themedLabel1.TabIndex = 3;
         this.themedLabel1.Text = "Function";
         // 
         // tvwIOPoints
         // 
         this.tvwIOPoints.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
         this.tvwIOPoints.ImageIndex = 0;
         this.tvwIOPoints.ImageList = this.imageList;
         this.tvwIOPoints.Location = new System.Drawing.Point(8, 8);
         this.tvwIOPoints.Name = "tvwIOPoints";
         treeNode1.ImageIndex = 0;
         treeNode1.Name = "";
         treeNode1.SelectedImageIndex = 0;
         treeNode1.Text = "Node0";
         this.tvwIOPoints.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
                                                                                treeNode1});
         this.tvwIOPoints.Scrollable = false;
         this.tvwIOPoints.SelectedImageIndex = 0;
         this.tvwIOPoints.ShowLines = false;
         this.tvwIOPoints.ShowPlusMinus = false;
         this.tvwIOPoints.ShowRootLines = false;
         this.tvwIOPoints.Size = new System.Drawing.Size(128, 264);
         this.tvwIOPoints.TabIndex = 10;
         this.tvwIOPoints.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvwIOPoints_AfterSelect);
         // 
         // DigitalInputControl
         // 
         this.Name = "DigitalInputControl";
         this.Padding = new System.Windows.Forms.Padding(1);
         this.Size = new System.Drawing.Size(464, 320);
         ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
         this.panelWorkspace.ResumeLayout(false);
         this.captionedPanel.ResumeLayout(false);
         this.ResumeLayout(false);

      }
      #endregion

      /// <summary>
      /// Disposes the designer's component container, which owns imageList, before the base class
      /// disposes the rest.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         if (disposing && components != null) 
         {
            components.Dispose();
         }
         
         base.Dispose( disposing );
      }

      #endregion

      /// <summary>
      /// A single static logger named after this class, shared by instance and static members for
      /// the Entering/Exiting traces.
      /// </summary>
      private static readonly log4net.ILog m_logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

      #endregion Nested Members
   }
   #endregion
}
