// Stand-in for the tree-with-columns control that 002 uses, written from its callers.
// The columns of a view, left to right.
using System.Collections.Generic;

namespace CommonTools
{
    public class TreeListColumnCollection
    {
        private readonly List<TreeListColumn> m_list = new List<TreeListColumn>();
        private readonly TreeListView m_owner;

        internal TreeListColumnCollection(TreeListView owner)
        {
            m_owner = owner;
        }

        internal int Count
        {
            get { return m_list.Count; }
        }

        internal TreeListColumn this[int index]
        {
            get { return m_list[index]; }
        }

        /// <summary>Adds the column at the right; its Index is its position.</summary>
        public void Add(TreeListColumn column)
        {
            column.Index = m_list.Count;
            column.Owner = m_owner;
            m_list.Add(column);
            m_owner.OnNodesChanged();
        }
    }
}
