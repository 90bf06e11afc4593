/*
 * Tree node used as a navigation group, exposing its node text, an integer ID and an icon held in
 * the owning tree's shared image list.
 */
using System.Drawing;
using System.Windows.Forms;

namespace EVTADOR.Windows.Forms.Navigation
{
    /// <summary>
    /// TreeNavigation group, inherits TreeNode.
    /// </summary>
    public sealed class TreeNavigationGroup : TreeNode, INavigationGroup
	{
		#region Private Fields

		int m_id;

		#endregion

		#region constructors

		public TreeNavigationGroup() : base()
		{
			}
		#endregion

		#region INavigationGroup Members

		string INavigationGroup.Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
			}
		}

		public Image Icon
		{
			get
			{
				// Gives null when the tree has no image list, the list is empty or the index is
				// negative; the node must already sit in a tree.
				if (this.TreeView.ImageList != null && this.TreeView.ImageList.Images.Count > 0 && this.ImageIndex >= 0)
				{
					return this.TreeView.ImageList.Images[this.ImageIndex ];	
				}
				return null;
			}
			set
			{
				ImageList list = this.TreeView.ImageList;
				if (list != null)
				{
					// Each set appends a new image to the shared list and points the node at it.
					int newIndex = list.Images.Add(value, Color.Transparent);
					this.ImageIndex = newIndex;
				}
			}
		}

		public int ID
		{
			get
			{
				return m_id;
			}
			set
			{
				m_id = value;
			}
		}
		#endregion
	}
}
