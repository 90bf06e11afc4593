namespace EVTADOR.Windows.Forms.MVC
{
	/// <summary>
	/// Base class for a controller that ControllerFactory creates and binds to a view and its models.
	/// </summary>
	public abstract class Controller
	{
		private IView m_view;
		private object[] m_viewArgs;
		private object[] m_models;

		protected Controller()
		{
		}

		/// <summary>
		/// Binds the controller to the view, the view's arguments and the models.
		/// </summary>
		public virtual void Init(IView view, object[] viewArgs, object[] models)
		{
			m_view = view;
			m_viewArgs = viewArgs;
			m_models = models;
		}

		/// <summary>
		/// Gets the view this controller is bound to.
		/// </summary>
		public IView View
		{
			get { return m_view; }
		}

		/// <summary>
		/// Gets the arguments the view was created with.
		/// </summary>
		public object[] ViewArgs
		{
			get { return m_viewArgs; }
		}

		/// <summary>
		/// Gets the models bound to this controller.
		/// </summary>
		public object[] Models
		{
			get { return m_models; }
		}
	}
}
