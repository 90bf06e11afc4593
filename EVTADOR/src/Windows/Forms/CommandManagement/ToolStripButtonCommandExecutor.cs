using System;
using System.Windows.Forms;

namespace EVTADOR.Windows.Forms.CommandManagement
{
    /// <summary>
    /// Executor for a <see cref='System.Windows.Forms.ToolStripButton'/> instance.
    /// </summary>
    public class ToolStripButtonCommandExecutor : CommandExecutor
    {
        #region Public Methods

        /// <summary>
        /// The item must be a ToolStripButton. Any other type throws InvalidCastException before
        /// the handler is attached or the item is recorded.
        /// </summary>
        public override void InstanceAdded(object item, Command cmd)
        {
            ((ToolStripButton)item).Click += new EventHandler(button_Click);
            base.InstanceAdded(item, cmd);
        }

        /// <summary>
        /// Event handler for the mouse clicking events for instanced toolstrip buttons.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event arguments to the event.</param>
        private void button_Click(object sender, EventArgs e)
        {
            // The sender is the clicked ToolStripButton, which is the key InstanceAdded recorded.
            GetCommandForInstance(sender).Execute();
        }

        public override void Enable(object item, bool bEnable)
        {
            ((ToolStripButton)item).Enabled = bEnable;
        }

        public override void Check(object item, bool bCheck)
        {
            ((ToolStripButton)item).Checked = bCheck;
        }
        #endregion
    }
}
