using System.Windows.Forms;
using System.Drawing;

namespace EVTADOR.Windows.Forms
{
    namespace Navigation
    {
        /// <summary>
        /// Represents a navigation host.
        /// </summary>
        public interface INavigationHost
        {
            /// <summary>
            /// Adds a new navigation group.
            /// </summary>
            /// <param name="id">A user value identifying the groups. It is typically a module id. Used to quickly recognize the group without relaying on text.</param>
            /// <param name="text">Group text.</param>
            /// <param name="icon">Group icon.</param>
            /// <returns>Returns the added group.</returns>
            INavigationGroup AddGroup(int id, string text, Image icon);
            /// <summary>
            /// Adds a new item to the navigator.
            /// </summary>
            /// <param name="id">A user value identifying the items. It is typically a page id. Used to quickly recognize the item without relaying on text.</param>
            /// <param name="text">Item text.</param>
            /// <param name="icon">Item icon.</param>
            /// <param name="parentGroup">Parent group.</param>
            /// <returns>Returns the added item</returns>
            INavigationItem AddItem(int id, string text, Image icon, INavigationGroup parentGroup);
            /// <summary>
            /// Removes the specified item in the host.
            /// </summary>
            /// <param name="item">Item instance to remove</param>
            void RemoveItem(INavigationItem item);
            /// <summary>
            /// Removes the specified group from the host.
            /// </summary>
            /// <param name="group">Group instance to remove</param>
            void RemoveGroup(INavigationGroup group);
            /// <summary>
            /// Removes all items in the host.
            /// </summary>
            void RemoveAll();
            /// <summary>
            /// Forces to expand all the nodes.
            /// </summary>
            void ExpandAll();
            /// <summary>
            /// Forces to collapse all the nodes.
            /// </summary>
            void CollapseAll();
            /// <summary>
            /// Temporarily suspends the control logic so that the control will not be redrawn as contents are added.
            /// </summary>
            void SuspendLayout();
            /// <summary>
            /// Resume the control functionsality and back to the normal mode.
            /// </summary>
            void ResumeLayout();
            /// <summary>
            /// Forces a refresh on the host.
            /// </summary>
            void Refresh();
            /// <summary>
            /// Gets or Sets if the navigation host is enabled.
            /// </summary>
            bool Enabled { get; set; }
            /// <summary>
            /// Item clicked event.
            /// </summary>
            event NavigationItemClickEventHandler NavigationItemClick;
        }
    }
}
