using System.Windows.Forms;

namespace EVTADOR.Windows.Forms.CommandManagement
{
	/// <summary>
	/// Executor for a <see cref='ToolBarButton'/> instance.
	/// </summary>
	public class ToolbarCommandExecutor : CommandExecutor
    {
        #region Public Methods
        public override void InstanceAdded(object item, Command cmd)
		{
			ToolBarButton button = (ToolBarButton) item;
			// ToolBarButton has no click event of its own, so the handler goes on the parent
			// ToolBar, which must already be set. One handler serves every button on that toolbar.
			ToolBarButtonClickEventHandler handler = new ToolBarButtonClickEventHandler(toolbar_ButtonClick);

			// we unsubscribe from the toolbar's event first to ensure no
			// accidental double-subscription occurs
			button.Parent.ButtonClick -= handler;

			// subscribe to the event
			button.Parent.ButtonClick += handler;
			// required housework
			base.InstanceAdded(item, cmd);
		}
	
		public override void Enable(object item, bool bEnable)
		{
			((ToolBarButton) item).Enabled = bEnable;
        }

        public override void Check(object item, bool bCheck)
		{
			// Checking a button, even with false, always switches it to toggle style.
			ToolBarButton button = (ToolBarButton) item;

			// this is the way you preset a ToolBarButton to be a 'toggle button' style
			button.Style = ToolBarButtonStyle.ToggleButton;
			// let Windows Forms know the state to 'press' the button in
			button.Pushed = bCheck;
		}
        #endregion

        #region Event Handlers

        /// <summary>
        /// Event handler for the mouse clicking events for instanced toolbar buttons.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event arguments to the event.</param>
        private void toolbar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // The sender is the toolbar, so the clicked button is taken from e.Button to look up
            // its command.
            GetCommandForInstance(e.Button).Execute();
        }
        #endregion
    }
}
