using System;
using System.Windows.Forms;

namespace EVTADOR.Windows.Forms.CommandManagement
{
    /// <summary>
    /// Executor for a <see cref='ToolStripMenuItem'/> instance.
    /// </summary>
    public class ToolStripMenuItemCommandExecutor : CommandExecutor
    {
        #region Public Methods

        /// <summary>
        /// The item must be a ToolStripMenuItem. Any other type throws InvalidCastException before
        /// the handler is attached or the item is recorded.
        /// </summary>
        public override void InstanceAdded(object item, Command cmd)
        {
            ((ToolStripMenuItem)item).Click += new System.EventHandler(menuItem_Click);
            base.InstanceAdded(item, cmd);
        }

        public override void Enable(object item, bool bEnable)
        {
            ((ToolStripMenuItem)item).Enabled = bEnable;
        }

        public override void Check(object item, bool bCheck)
        {
            ((ToolStripMenuItem)item).Checked = bCheck;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Event handler for the mouse clicking events for instanced tool strip menu items.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event arguments to the event.</param>
        private void menuItem_Click(object sender, EventArgs e)
        {
            // The sender is the clicked ToolStripMenuItem, which is the key InstanceAdded
            // recorded.
            GetCommandForInstance(sender).Execute();
        }
        #endregion
    }
}
