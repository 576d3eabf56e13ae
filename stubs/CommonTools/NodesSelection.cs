// Stand-in for the tree-with-columns control that 002 uses, written from its callers.
// The selected rows of a view, in the order they were selected.
using System.Collections;
using System.Collections.Generic;

namespace CommonTools
{
    public class NodesSelection : IEnumerable<Node>
    {
        private readonly List<Node> m_list = new List<Node>();

        internal NodesSelection(TreeListView owner)
        {
            Owner = owner;
        }

        internal TreeListView Owner { get; private set; }

        public int Count
        {
            get { return m_list.Count; }
        }

        public Node this[int index]
        {
            get { return m_list[index]; }
        }

        /// <summary>Adds the node to the selection; a node already selected is not added twice.</summary>
        public void Add(Node node)
        {
            if (node == null || m_list.Contains(node))
            {
                return;
            }
            m_list.Add(node);
            Changed();
        }

        internal void Remove(Node node)
        {
            if (m_list.Remove(node))
            {
                Changed();
            }
        }

        internal void Clear()
        {
            if (m_list.Count == 0)
            {
                return;
            }
            m_list.Clear();
            Changed();
        }

        internal bool Contains(Node node)
        {
            return m_list.Contains(node);
        }

        /// <summary>Walks a copy, so the callers may change the selection while they walk it.</summary>
        public IEnumerator<Node> GetEnumerator()
        {
            return new List<Node>(m_list).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void Changed()
        {
            if (Owner != null)
            {
                Owner.RequestRepaint();
            }
        }
    }
}
