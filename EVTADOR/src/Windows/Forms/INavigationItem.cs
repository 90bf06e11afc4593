using System.Windows.Forms;
using System.Drawing;

namespace EVTADOR.Windows.Forms
{
    namespace Navigation
    {
        /// <summary>
        /// Represents a navigation item.
        /// </summary>
        public interface INavigationItem
        {
            /// <summary>
            /// Gets or Sets the item's text.
            /// </summary>
            string Text { get; set; }
            /// <summary>
            /// Gets or Sets the item's icon.
            /// </summary>
            Image  Icon { get; set; }
        }
    }
}
