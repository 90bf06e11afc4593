using System;
using System.Windows.Forms;

namespace EVTADOR.Windows.Forms.Navigation
{
	/// <summary>
	/// The base class from which all other controllers extend. The derived classes use the
    /// <see cref="BuildNavigation"/> method to create the navigation that the user interface
    /// uses to navigate through the application. The <see cref="LoadChild"/> method is used 
    /// to set which control the interface presents to the user from the navigation controls.
    /// These controls are held in a parent control called the Child Container. This is passed
    /// into the <see cref="Initialize"/> method, along with the host the controller is managing.
	/// </summary>
	public abstract class NavigationControllerBase : IDisposable
	{
		#region Private Fields

		/// <summary>
		/// The host this controller was initialized with.
		/// </summary>
		INavigationHost m_host;
		/// <summary>
		/// The child container this controller was initialized with.
		/// </summary>
		Control m_childContainer;
		/// <summary>
		/// The currently active child of the child container (which is a Child View).
		/// </summary>
		Control m_currentChild;
		/// <summary>
		/// Indicator to tell us whether the object has been disposed already.
		/// </summary>
		bool m_disposed;

        #endregion
        #region Constructors/Destructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        protected NavigationControllerBase()
		{
		}

		/// <summary>
		/// The public Dispose method, which the user can call.
		/// </summary>
		public void Dispose()
		{
			// call the Dispose(true) method, 
			// indicating that we want to get rid
			// of everything.
			Dispose(true);
		}

		/// <summary>
		/// The Dispose(bool disposing) method which is called from
		/// the Dispose() method to perform actual 
		/// removal of all the resources allocated for this object.
		/// </summary>
		/// <param name="disposing"> indicates whether the navigation and
		/// the host subscription are to be released.
		/// </param>
		protected void Dispose(bool disposing)
		{
			// Repeat calls return here, so RemoveNavigation runs and the host handler is removed
			// at most once.
			if(m_disposed) return;

			// Only an explicit Dispose releases the navigation and unhooks the host. The flag is
			// set either way, so later calls do nothing.
			if(disposing)
			{
				RemoveNavigation();
				// Removing a freshly created delegate works because delegates are matched by
				// target and method. This drops the host's reference to this controller.
				m_host.NavigationItemClick -= new NavigationItemClickEventHandler(m_host_NavigationItemClick);
			}

			m_disposed = true;
        }
        #endregion

        #region Custom Events

        #region ViewChanged Event Calling

        /// <summary>
        /// Event raised when the child container has just had a new view placed within it.
        /// </summary>
        public event EventHandler ViewChanged;

		/// <summary>
		/// Convenience method to raise the <see cref="ViewChanged"/> event.
		/// </summary>
		protected void OnViewChanged() 
		{
			// Raised after the new child is added and laid out, so handlers see it in
			// CurrentChild. Nothing happens when there are no subscribers.
			if(ViewChanged!=null) 
			{
				ViewChanged(this, EventArgs.Empty);
			}
		}
		#endregion
		#region ViewChanging Event Calling

		/// <summary>
		/// Event raised when a new view is just about to be placed into the child container.
		/// </summary>
		public event EventHandler ViewChanging;

		/// <summary>
		/// Convenience method to raise the <see cref="ViewChanging"/> event.
		/// </summary>
		protected void OnViewChanging() 
		{
			// Raised before the old child is unloaded, so handlers still see the outgoing view in
			// CurrentChild.
			if(ViewChanging!=null) 
			{
				ViewChanging(this, EventArgs.Empty);
			}
		}
		#endregion
		#region NavigationItemClick Forwarding Event

		/// <summary>
		/// Handles the NavigationItemClick event of the host object.
		/// </summary>
		/// <remarks>
		/// This event is forwarded to the subscribers of this controller.
		/// </remarks>
		/// <param name="sender">The sender.</param>
		/// <param name="e">Event data.</param>
		private void m_host_NavigationItemClick(object sender, NavigationItemEventArgs e) 
		{
			// Re-raises the host click with this controller as sender. The host's event data
			// object is passed on unchanged.
			OnNavigationItemClick(e);
		}

		/// <summary>
		/// Triggers the <see cref="NavigationItemClick"/>.
		/// </summary>
		/// <param name="e">Event data.</param>
		protected virtual void OnNavigationItemClick(NavigationItemEventArgs e) 
		{
			// Virtual, so a derived controller can act on a click before forwarding it, or instead
			// of forwarding it.
			if(NavigationItemClick!=null)
				NavigationItemClick(this, e);
		}

		/// <summary>
		/// Triggered when a navigation item is clicked.
		/// </summary>
		public event NavigationItemClickEventHandler NavigationItemClick;
		#endregion

        #endregion
               
        #region Virtual methods
        /// <summary>
        /// Build the navigation that this controller represents. Use this method to create the navigation items that the user can click on.
        /// </summary>
        protected abstract void BuildNavigation();
        /// <summary>
        /// Remove the navigation that this controller represents. This is usually called as part of the disposal action of the controller. 
        /// All items passed to the navigation host must be cleaned up.
        /// </summary>
        protected abstract void RemoveNavigation();

        /// <summary>
		/// Initialize this controller with the provided host and child container. You may override this method to supply additional
		/// custom logic for initialization, but ensure that you call back to this base implementation to properly initialize the base of
		/// the controller. Notice the <see cref="Host"/> and <see cref="ChildContainer"/> properties are available as soon as this method
		/// is called.
		/// </summary>
		/// <param name="host">The host that will place navigation items in the interface.</param>
		/// <param name="childContainer">The child container that will hold the child view this controller loads into the interface.</param>
		public virtual void Initialize(INavigationHost host, Control childContainer)
		{
			// store params
			m_host = host;
			// Both fields are set before the host event is hooked and BuildNavigation runs, so
			// derived implementations can use Host and ChildContainer there.
			m_childContainer = childContainer;
			// hook to click event of host
			m_host.NavigationItemClick += new NavigationItemClickEventHandler(m_host_NavigationItemClick);
			// create navigation items
			this.BuildNavigation();
		}
		#endregion
        #region Convenience methods

        /// <summary>
        /// Statement of intent to navigate to the initial view. The derived class should implement some action to achieve
        /// this.
        /// </summary>		
		public virtual void NavigateToInitialView()
		{
		}

        /// <summary>
        /// The host currently injected into this controller
        /// </summary>
        public INavigationHost Host
		{
			get
			{
				return m_host;
			}
		}

        /// <summary>
        /// The child container being managed by this controller.
        /// </summary>
		public Control ChildContainer
		{
			get
			{
				return m_childContainer;
			}
		}

        /// <summary>
        /// The Child View currently active for display in the child container.
        /// </summary>
		public Control CurrentChild
		{
			// Null before the first LoadChild and after every UnloadChild.
			get
			{
				return m_currentChild;
			}
		}

		/// <summary>
		/// Puts a control (typically an instance of <see cref="ChildViewBase"/> or a derivative) into the child container with the standard settings required.
		/// This method ensures that all required navigation events are raised - do not attempt to replicate the minimum logic here by doing it yourself.
		/// </summary>
		/// <param name="control">The control (child view) to load into the view.</param>
		protected void LoadChild(Control control) 
		{
			// raise event
			OnViewChanging();
			// remove existing child
			UnloadChild();
			// save ref to current child
			m_currentChild = control;
			// stop repainting
			m_childContainer.SuspendLayout();
			// set some child properties
			control.Name = "Child";
			// Every loaded view gets the same Name and TabIndex, and Fill docking makes it cover
			// the whole container.
			control.Dock = DockStyle.Fill;
			control.TabIndex = 1;
			// add control to child container (child has Parent set in here)
			m_childContainer.Controls.Add(control);
			// Layout resumes only after the child is added and docked. ViewChanged fires after
			// that, with CurrentChild already pointing at the new view.
			control.Parent = m_childContainer;
			// continue with repainting
			m_childContainer.ResumeLayout();
			// raise event
			OnViewChanged();
		}
		/// <summary>
		/// Unloads the current child view (typically an instance of <see cref="ChildViewBase"/> or a derivative) from the child container, ensuring its proper disposal.
		/// </summary>
		protected void UnloadChild()
		{
			// ensure host is enabled
			m_host.Enabled = true;
			// check exists first
			if(m_currentChild!=null) 
			{
				// remove from holder
				m_childContainer.Focus();
				// The container takes focus first, so focus is not left on a control that is about
				// to be removed and disposed.
				m_childContainer.Controls.Remove(m_currentChild);
				// dispose of child
				m_currentChild.Dispose();
			}
			// The host is re-enabled on every unload, even when no child was loaded. Clearing the
			// field keeps CurrentChild from returning a disposed control.
			m_currentChild = null;
        }
        #endregion
    }

    #region NavigationBar delegates and events

    /// <summary>
    /// Delegate for the navigation item click event
    /// </summary>
    public delegate void NavigationItemClickEventHandler(object sender, NavigationItemEventArgs e);

    /// <summary>
    /// Event args class for the NavigationItemClick delegate.
    /// </summary>
    public class NavigationItemEventArgs : System.EventArgs
    {
	    /// <summary>
	    /// Both values are settable, and the same instance is forwarded by the controller, so a
	    /// change made by one handler is visible to later handlers.
	    /// </summary>
	    private int m_id;
	    private string m_text;
	
	    public NavigationItemEventArgs(int ID, string Text)
	    {
		    m_id = ID;
		    m_text = Text;
	    }
	
	    public int ID{ get{return m_id;}set{m_id =value;}}
	    public string Text{ get{return m_text;}set{m_text =value;}}
    }
    #endregion

}
