/*
 * Compares two ListViewItems by the text of one sub-item column, ignoring case, for use as a
 * ListView sorter. The caller sets ColumnToSort and ColumnSortOrder before sorting.
 */
using System;

using System.Collections;

using System.Windows.Forms;



namespace EVTADOR.Windows.Forms
{
    public class ListViewItemSorter : IComparer
    {
        public enum SortOrder : int { Ascending = 0, Descending = 1 }



        /// <summary>
        /// -1 means no column is chosen, so Compare returns 0 for every pair.
        /// </summary>
        private int m_columnToSort = -1;
        public int ColumnToSort
        {
            get { return this.m_columnToSort; }
            set { this.m_columnToSort = value; }
        }



        private SortOrder m_sortOrder;
        public SortOrder ColumnSortOrder
        {
            get { return this.m_sortOrder; }
            set { this.m_sortOrder = value; }
        }



        public int Compare(Object x, Object y)
        {
            if (this.m_columnToSort > -1)
            {
                // Comparison ignores case: "abc" and "ABC" give 0, and "apple" against "Banana"
                // gives a negative result.
                int result = String.Compare(((ListViewItem)x).SubItems[this.m_columnToSort].Text,
                                            ((ListViewItem)y).SubItems[this.m_columnToSort].Text, true);
                if (this.m_sortOrder == 0)
                {
                    return result;
                }
                else if (this.m_sortOrder == SortOrder.Descending)
                {
                    // Negating the result reverses the order for descending sorts.
                    return -result;
                }
                return 0;
            }
            return 0;
        }
    }
}
