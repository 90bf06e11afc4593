using System;
using System.Threading;
using System.Windows.Forms;

namespace EVTADOR.Support
{
    /// <summary>
    /// This class implements the Dispose pattern.
    /// The normal pattern to use this class can 
    /// best be seen using the using block
    ///
    /// using(SingleInstance instance = new SingleInstance())
    /// {
    ///     if(instance.FirstInstance)
    ///     {
    ///         // do your thing
    ///     }
    /// }
    /// </summary>
    public class SingleInstance : IDisposable
    {
        #region Private Member Variables
		private bool m_firstInstance;
		private Mutex m_mutex = null;
        private bool m_disposed = false;
        #endregion Private Member Variables

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public SingleInstance()
        {
			// CommonAppDataPath includes company, product and version, so each version gets its
			// own mutex. Backslashes are replaced because a backslash in a mutex name is read as a
			// namespace separator.
			string mutexName = Application.CommonAppDataPath.Replace(@"\", "_");
            // With initiallyOwned set to true, this thread holds the mutex only when
            // m_firstInstance comes back true. A later instance opens the mutex without owning it.
            m_mutex = new Mutex(true, mutexName, out m_firstInstance);
        }
        #endregion Constructors

        #region Destructors
        /// <summary>
        /// This destructor will run only if the Dispose method 
        /// does not get called.
        /// It gives your base class the opportunity to finalize.
        /// Do not provide destructors in types derived from this class.
        /// </summary>
        ~SingleInstance()      
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }
        #endregion Destructors

        #region Public Methods
        /// <summary>
        /// This method gets called to dispose of this class.
        /// It releases and closes the mutex when this is the first instance.
        /// </summary>
        /// <param name="disposing">
        /// True, if this method was called because the
        /// user program has called Dispose.
        /// False, if this method was called by the
        /// finalizer of the parent class.
        /// default, false
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.m_disposed)
            {
				// If this is a dispose then dispose the contained types.
				// If this is a finalize then only do nonmanaged
				// clean up.

                if (disposing)
                {
                    // Release managed resources
				    if (m_mutex != null && m_firstInstance)
					{
						// ReleaseMutex must run on the thread that constructed this object,
						// because only that thread owns the mutex.
						m_mutex.ReleaseMutex();
						m_mutex.Close();
					}
                    // After an explicit Dispose, the finalizer has nothing left to do.
                    GC.SuppressFinalize(this);
                }
            }
            // The flag is set on both paths, so repeated Dispose calls do nothing.
            this.m_disposed = true;
        }

        /// <summary>
        /// Allows this class to dispose of itself.
        /// This method calls Dispose(true)
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

		/// <summary>
		/// Indicates if this instance is the first instance
		/// </summary>
		public bool FirstInstance { get { return m_firstInstance;}  }
        #endregion Public Methods
    }
}
