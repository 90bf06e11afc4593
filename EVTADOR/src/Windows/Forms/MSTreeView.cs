using System.Drawing;
using System.Windows.Forms;

namespace EVTADOR.Windows.Forms
{
	/// <summary>
	/// TreeView in which several nodes can be selected: Ctrl+click adds or removes a node,
	/// Shift+click selects the visible nodes from the last clicked node to this one, and a
	/// plain click selects just the one node. The selection is in SelectedNodes.
	/// </summary>
	public class MSTreeView : TreeView
	{
		#region Member Variables
		private readonly SelectedNodeCollection m_selectedNodes = new SelectedNodeCollection();
		private TreeNode m_anchorNode;
		#endregion //Member Variables

		#region Properties
		public SelectedNodeCollection SelectedNodes
		{
			get { return m_selectedNodes; }
		}
		#endregion //Properties

		#region Overrides
		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			base.OnAfterSelect(e);
			TreeNode node = e.Node;
			Keys modifiers = Control.ModifierKeys;

			if ((modifiers & Keys.Control) != 0)
			{
				if (m_selectedNodes.Contains(node))
					Unmark(node);
				else
					Mark(node);
				m_anchorNode = node;
			}
			else if ((modifiers & Keys.Shift) != 0 && m_anchorNode != null && m_anchorNode.TreeView == this)
			{
				ClearSelection();
				bool down = m_anchorNode.Bounds.Top <= node.Bounds.Top;
				for (TreeNode n = m_anchorNode; n != null; n = down ? n.NextVisibleNode : n.PrevVisibleNode)
				{
					Mark(n);
					if (n == node)
						break;
				}
			}
			else
			{
				ClearSelection();
				Mark(node);
				m_anchorNode = node;
			}
		}
		#endregion //Overrides

		#region Private Functions
		private void ClearSelection()
		{
			while (m_selectedNodes.Count > 0)
				Unmark(m_selectedNodes[0]);
		}

		private void Mark(TreeNode node)
		{
			if (!m_selectedNodes.Contains(node))
				m_selectedNodes.Add(node);
			node.BackColor = SystemColors.Highlight;
			node.ForeColor = SystemColors.HighlightText;
		}

		private void Unmark(TreeNode node)
		{
			m_selectedNodes.Remove(node);
			node.BackColor = this.BackColor;
			node.ForeColor = this.ForeColor;
		}
		#endregion //Private Functions
	}
}
