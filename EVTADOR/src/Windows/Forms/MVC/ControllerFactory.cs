namespace EVTADOR.Windows.Forms.MVC
{
	/// <summary>
	/// Base class from which to derive a controller factory.
	/// </summary>
	/// <remarks>
	/// Inherit from this class when you want to create a factory for a specific Controller type. The factory can then be passed to a
	/// View with a method like <c>LoadView()</c>. This will cause the view to create the controller and bind the model using the 
	/// design defined in this factory class.
	/// </remarks>
	public abstract class ControllerFactory
	{
        /// <summary>
        /// These hold the values from the most recent CreateController call. Before the first call,
        /// all three are null.
        /// </summary>
        private IView m_view;
        private object[] m_viewArgs;
        private object[] m_models;

        /// <summary>
        /// Implement this as an abstract method, that returns an object array of models that you want to bind to your controller.
        /// </summary>
        /// <returns>An object array of models that you want to bind this controller to.</returns>
        protected abstract object[] GetModels();

        /// <summary>
        /// Implement this as an abstract method, that returns a <see cref="Controller"/> object or derivative, that you want to use as part
        /// of this MVC pattern broadcast.
        /// </summary>
        /// <returns>The Controller that you want to use.</returns>
        protected abstract Controller GetController();

        /// <summary>
        /// Default constructor.
        /// </summary>
        protected ControllerFactory()
		{
		}

        /// <summary>
        /// Creates a controller instance using the settings defined in this controller factory.
        /// </summary>
        /// <param name="view">The IView object that will be using the controller.</param>
        /// <param name="viewArgs">Additional arguments for the controller.</param>
        /// <returns>The initialized controller.</returns>
        public Controller CreateController(IView view, object[] viewArgs)
		{
            // define member variables
            m_view = view;
            // The view arguments and models are stored before GetController runs, so a derived
            // factory can read ViewWin, ViewArgs and Models while building the controller.
            m_viewArgs = viewArgs;
            // GetModels is called once per CreateController. The same array goes to Init and stays
            // exposed through Models until the next call replaces it.
            m_models = this.GetModels();

            // create controller
            Controller c = this.GetController();

			// initialize it
            c.Init(view, viewArgs, m_models);

            // return new instance
            return c;
		}
		
        /// <summary>
        /// Gets the IView object that is using this controller that the factory is generating.
        /// </summary>
		protected IView ViewWin
		{
			get
			{
				return m_view;
			}
		}

        /// <summary>
        /// Gets the object array of additional arguments used for controller construction.
        /// </summary>
        protected object[] ViewArgs
		{
			get
			{
				return m_viewArgs;
			}
		}

        /// <summary>
        /// Gets the array of models that are being bound to both the View and controller in this MVC pattern.
        /// </summary>
        protected object[] Models
		{
			get
			{
				return m_models;
			}
		}
	}
}
