using System.Windows.Forms;
using System.Drawing;

namespace EVTADOR.Windows.Forms
{
    namespace Navigation
    {
        /// <summary>
        /// Represents a navigation group on the navigation host.
        /// </summary>
        public interface INavigationGroup
        {
            /// <summary>
            /// Gets or Sets the group text.
            /// </summary>
            string Text { get; set; }
            /// <summary>
            /// Gets or Sets the group icon.
            /// </summary>
            Image  Icon { get; set; }
        }
    }
}
