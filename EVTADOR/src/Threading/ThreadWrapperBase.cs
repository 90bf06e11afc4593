using System;
using System.Threading;

namespace EVTADOR.Threading
{
	/// <summary>
    /// This is a base class that allows you to easily execute a thread
    /// that can signal upon its completion. In order to use this base class,
    /// you need to derive from this class and implement the OnStart() method.
    /// This is the thread body and you should perform the defined work inside this
    /// method. Subscribe to the TaskCompleted event to be signalled upon its completion.
	/// </summary>
	public abstract class ThreadWrapperBase
	{
		/// <summary>
        /// This event handler allows you to respond to the completion event of the thread
		/// </summary>
		public delegate void TaskCompletedEventHandler(object sender, TaskCompletedEventArgs e);

        #region Private Member Variables
        /// <summary>
        /// Keeps track if the thread has finished its work.
        /// </summary>
        private bool _done = false;
        #endregion //Private Member Variables


        /// <summary>
        /// This is the thread.
        /// </summary>
        private Thread m_thread;

		/// <summary>
		/// This event gets raised when the thread has completed its work.
		/// </summary>
		public event TaskCompletedEventHandler TaskCompleted
		{
			add { this.TaskCompletedEventHandlerDelegate += value; }
			remove { this.TaskCompletedEventHandlerDelegate -= value; }
		}
		private TaskCompletedEventHandler TaskCompletedEventHandlerDelegate;

		/// <summary>
		/// Constructor
		/// </summary>
		protected ThreadWrapperBase()
		{
            m_thread = new Thread(new ThreadStart(RunThread));
            // A background thread does not keep the process alive, so OnStart can be cut off when
            // the application exits.
            m_thread.IsBackground = true;

		}

		/// <summary>
		/// This method should be derived from the thread and performs the
		/// </summary>
		protected abstract void OnStart();

		/// <summary>
		/// This method gets called when the thread is done.
		/// </summary>
		protected virtual void OnTaskCompleted(TaskCompletedEventArgs e)
		{
			if (this.TaskCompletedEventHandlerDelegate != null)
			{
				// Handlers run on the worker thread, so any handler that touches controls has to
				// marshal to the UI thread itself.
				this.TaskCompletedEventHandlerDelegate(this, e);
			}
		}

		/// <summary>
		/// Thrad that runs in the background doing its thang
		/// </summary>
		private void RunThread()
		{
            this._done = false;
			// If OnStart throws, Done stays false and TaskCompleted is never raised.
			OnStart();
			// Done is set before the event fires, so handlers already see it as true.
			this._done = true;
			// Raise the completed event
			OnTaskCompleted(new TaskCompletedEventArgs(DateTime.Now));
		}

        /// <summary>
        /// Recreates the thread so that it can be started again.
        /// </summary>
        public void Reset()
        {
            // A Thread can be started only once, so Reset is needed before each Start after the
            // first. A thread still running keeps running, and the Thread property then returns
            // the new one.
            m_thread = new Thread(new ThreadStart(RunThread));
            m_thread.IsBackground = true;
        }

		public void Start()
		{
			// Starting the same thread twice without Reset throws ThreadStateException.
			m_thread.Start();
		}

        /// <summary>
        /// Returns if the worker class has finished its work.
        /// </summary>
        public bool Done
        {
            get
            {
                return this._done;
            }
        }

        public Thread Thread
        {
            get
            {
                return m_thread;
            }
        }
	}

	/// <summary>
	/// The TaskCompleted event's arguments.
	/// </summary>
	public class TaskCompletedEventArgs : EventArgs
	{
		public TaskCompletedEventArgs(DateTime endTime)
		{
            // EndTime is local time, because RunThread passes DateTime.Now.
            m_endTime = endTime;
		}

        private DateTime m_endTime;
        public DateTime EndTime
        {
            get { return m_endTime; }
        }
	}
}
