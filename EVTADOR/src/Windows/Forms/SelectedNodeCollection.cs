/*
 * Holds TreeNode references in a typed wrapper over CollectionBase, whose inner List does the
 * storage; each typed member forwards to List. The copy constructors append nodes from an array or
 * from another collection. GetEnumerator returns a nested enumerator that casts each element, so
 * foreach yields TreeNode directly.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace EVTADOR.Windows.Forms
{
	/// <summary>
	/// Represents the node collection of the selected nodes of a TreeView.
	/// </summary>
	public class SelectedNodeCollection : CollectionBase
	{
		#region constructors
		public SelectedNodeCollection() : base()
		{
		}
		public SelectedNodeCollection(SelectedNodeCollection items)
		{
			// Adds the same node references, not copies; a null argument throws when its Count is
			// read.
			this.AddRange(items);
		}
		public SelectedNodeCollection(TreeNode[] items)
		{
			this.AddRange (items);
		}
		#endregion
		
		#region custom Collection methods

		public TreeNode this [int index]
		{
			get
			{
				return (TreeNode)List [index];
			}
			set
			{
				List [index] = value;
			}
		}
		public int Add (TreeNode item)
		{
			// Returns the new item's index; duplicates are not rejected, so one node can appear
			// twice.
			return List.Add (item);
		}
		public void AddRange (TreeNode[] items)
		{
			for (int i = 0; i < items.Length; i++)
			{
				this.Add (items[i]);
			}
		}
		public void AddRange (SelectedNodeCollection items)
		{
			for (int i = 0; i < items.Count; i++)
			{
				this.Add (items[i]);
			}
		}
		public bool Contains (TreeNode item)
		{
			return List.Contains (item);
		}
		public void CopyTo (TreeNode[] items, int index)
		{
			List.CopyTo (items, index);
		}
		public int IndexOf (TreeNode item)
		{
			return List.IndexOf (item);
		}
		public void Insert (int index, TreeNode item)
		{
			List.Insert (index, item);
		}
		public TreeNodeEnumerator GetEnumerator ()
		{
			return new TreeNodeEnumerator(this);
		}
		public void Remove (TreeNode item)
		{
			// Removes only the first match; CollectionBase throws ArgumentException if the node is
			// absent.
			List.Remove (item);
		}
		#endregion
		
		#region nested class TreeNodeEnumerator --------------------------------------------
		
		public class TreeNodeEnumerator : IEnumerator
		{
			# region member fields
			IEnumerable Local;
			IEnumerator Base;
			#endregion
			
			# region constructor
			public TreeNodeEnumerator (SelectedNodeCollection mappings)
			{
				Local = (IEnumerable)mappings;
				// The enumerator comes from CollectionBase, so changing the collection during
				// enumeration makes MoveNext throw.
				Base = Local.GetEnumerator ();
			}
			#endregion
			
			# region member methods ----------------------------------------------------------
			
			/// <summary>
			/// The cast relies on the typed members, which store only TreeNode values.
			/// </summary>
			public TreeNode Current { get { return (TreeNode)Base.Current; } }
			
			object IEnumerator.Current { get { return Base.Current; } }
			
			public bool MoveNext () { return Base.MoveNext(); }
			
			bool IEnumerator.MoveNext () { return Base.MoveNext(); }
			
			public void Reset () { Base.Reset(); }
			
			void IEnumerator.Reset () { Base.Reset(); }
			#endregion
		}
		#endregion
	}
}
