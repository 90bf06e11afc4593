using System.Windows.Forms;

namespace EVTADOR.Windows.Forms
{
    namespace MVC
    {
        /// <summary>
        /// MVC view.
        /// </summary>
        public interface IView
        {
            /// <summary>
            /// view initializer.
            /// </summary>
            /// <param name="viewArgs">initialization arguments.</param>
            void InitializeView(params object[] viewArgs);
            /// <summary>
            /// Gets the form of the view.
            /// </summary>
            Form ViewForm { get; }
            /// <summary>
            /// Closes the form.
            /// </summary>
            void Close();
            /// <summary>
            /// Displays the form.
            /// </summary>
            void Show();
            /// <summary>
            /// Hides the form.
            /// </summary>
            void Hide();
            /// <summary>
            /// Gets or sets a value indicating the form visiblity.
            /// </summary>
            bool Visible { get; set; }
            /// <summary>
            /// Gets or sets a values indicating the form window state.
            /// </summary>
            FormWindowState WindowState { get; set; }
        }
    }
}
