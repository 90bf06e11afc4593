using System;

namespace EVTADOR.Windows.Forms
{
    namespace Progress
    {
        #region IShowProgress Interface
        /// <summary>
        /// Show progress.
        /// </summary>
        public interface IShowProgress
        {
            /// <summary>
            /// Shows the process.
            /// </summary>
            /// <param name="percent">value.</param>
            void Show(float percent);
        }
        #endregion

        /// <summary>
        /// Delegate definition for use as IShowProgress::show worker.
        /// </summary>
        /// <param name="percent">value representing percent of operation.</param>
        public delegate void ShowProgressInvoker(float percent);
    }

}
