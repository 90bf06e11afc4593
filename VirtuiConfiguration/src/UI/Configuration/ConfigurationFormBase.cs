/*
 * Provides a base settings dialog. Subclasses add category nodes and item nodes, each item
 * carrying its panel in the node's Tag, and then call ShowFirstConfigurationItem. Item panels take
 * defaultPanel's position and size, and selecting an item node raises its panel to the top of the
 * z-order. Save calls ValidateSettings and, only if that returns true, calls SaveSettings and
 * closes with OK. By default these virtual hooks accept everything and save nothing. Cancel, also
 * triggered by Escape, closes with Cancel.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using EVTADOR.Windows.Forms;
using log4net;

namespace EVTADOR.VIRTUi.UI.Configuration
{
    /// <summary>
    /// Settings dialog with a tree of categories on the left and one panel per item stacked in the
    /// slot of defaultPanel; selecting an item brings its panel to the front. Save validates, saves
    /// and closes with OK; Cancel closes.
    /// </summary>
    public class ConfigurationFormBase : System.Windows.Forms.Form
    {
        private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Protected so subclasses can see it. Item panels copy its location and size.
        /// </summary>
        protected System.Windows.Forms.Panel defaultPanel;
        private System.Windows.Forms.TreeView treeView;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.Button cancelButton;

        public ConfigurationFormBase()
        {
            InitializeComponent();
        }

        #region Protected Methods

        protected virtual void SaveSettings()
        {
        }

        protected virtual bool ValidateSettings()
        {
            return true;
        }

        protected TreeNode AddCategoryNode(string text)
        {
            return treeView.Nodes.Add(text);
        }

        /// <summary>
        /// Adds an item under the category and moves its panel into the slot of defaultPanel; a
        /// captioned panel takes the item's text as its caption.
        /// </summary>
        protected TreeNode AddConfigurationItemNode(TreeNode category, string text, Control panel)
        {
            TreeNode node = category.Nodes.Add(text);
            node.Tag = panel;
            // Copies geometry only. The panel is not added to the form's controls here, so it must
            // be in them to appear.
            panel.Location = defaultPanel.Location;
            panel.Size = defaultPanel.Size;
            CaptionedPanel captionedPanel = panel as CaptionedPanel;
            if (captionedPanel != null)
                captionedPanel.CaptionText = text;
            return node;
        }

        protected void ShowFirstConfigurationItem()
        {
            treeView.ExpandAll();
            foreach (TreeNode category in treeView.Nodes)
            {
                if (category.Nodes.Count > 0)
                {
                    // Setting SelectedNode raises AfterSelect, which brings that item's panel to
                    // the front. Categories with no items are skipped, and if no category has
                    // items nothing is selected.
                    treeView.SelectedNode = category.Nodes[0];
                    return;
                }
            }
        }

        #endregion

        #region Private Methods

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Category nodes carry no panel, so selecting them leaves the current panel in view.
            Control panel = e.Node.Tag as Control;
            if (panel != null)
                panel.BringToFront();
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering saveButton_Click");
            try
            {
                // A false result keeps the dialog open with nothing saved.
                if (ValidateSettings())
                {
                    SaveSettings();
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting saveButton_Click");
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.treeView = new System.Windows.Forms.TreeView();
            this.defaultPanel = new System.Windows.Forms.Panel();
            this.saveButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // treeView
            // 
            this.treeView.HideSelection = false;
            this.treeView.Location = new System.Drawing.Point(8, 8);
            this.treeView.Name = "treeView";
            this.treeView.Size = new System.Drawing.Size(160, 312);
            this.treeView.TabIndex = 0;
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            // 
            // defaultPanel
            // 
            this.defaultPanel.Location = new System.Drawing.Point(176, 8);
            this.defaultPanel.Name = "defaultPanel";
            this.defaultPanel.Size = new System.Drawing.Size(392, 312);
            this.defaultPanel.TabIndex = 1;
            // 
            // saveButton
            // 
            this.saveButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.saveButton.Location = new System.Drawing.Point(416, 330);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(72, 24);
            this.saveButton.TabIndex = 2;
            this.saveButton.Text = "Save";
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cancelButton.Location = new System.Drawing.Point(496, 330);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(72, 24);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // ConfigurationFormBase
            // 
            this.AcceptButton = this.saveButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(576, 362);
            this.Controls.Add(this.treeView);
            this.Controls.Add(this.defaultPanel);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigurationFormBase";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
