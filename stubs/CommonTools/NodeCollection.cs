// Stand-in for the tree-with-columns control that 002 uses, written from its callers.
// The rows directly below a node, or the top rows of a view.
using System.Collections;
using System.Collections.Generic;

namespace CommonTools
{
    public class NodeCollection : IEnumerable<Node>
    {
        private readonly List<Node> m_list = new List<Node>();

        internal NodeCollection(Node owner)
        {
            OwnerNode = owner;
        }

        internal NodeCollection(TreeListView owner)
        {
            OwnerView = owner;
        }

        /// <summary>The node these rows belong to; null for the top rows of a view.</summary>
        internal Node OwnerNode { get; private set; }

        internal TreeListView OwnerView { get; private set; }

        public int Count
        {
            get { return m_list.Count; }
        }

        public Node this[int index]
        {
            get { return m_list[index]; }
        }

        public Node FirstNode
        {
            get { return m_list.Count > 0 ? m_list[0] : null; }
        }

        /// <summary>Adds a new row whose first column shows the text.</summary>
        public Node Add(string text)
        {
            Node node = new Node(text);
            Add(node);
            return node;
        }

        public Node Add(Node node)
        {
            if (node.m_owner != null)
            {
                node.m_owner.Remove(node);
            }
            node.m_owner = this;
            m_list.Add(node);
            Changed();
            return node;
        }

        internal void Remove(Node node)
        {
            if (node == null || !m_list.Remove(node))
            {
                return;
            }
            TreeListView view = ViewOf();
            node.m_owner = null;
            if (view != null)
            {
                view.OnNodeRemoved(node);
            }
        }

        public void Clear()
        {
            TreeListView view = ViewOf();
            foreach (Node node in m_list)
            {
                node.m_owner = null;
            }
            List<Node> removed = new List<Node>(m_list);
            m_list.Clear();
            if (view != null)
            {
                foreach (Node node in removed)
                {
                    view.OnNodeRemoved(node);
                }
                view.OnNodesChanged();
            }
        }

        internal int IndexOf(Node node)
        {
            return m_list.IndexOf(node);
        }

        public IEnumerator<Node> GetEnumerator()
        {
            return new List<Node>(m_list).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new List<Node>(m_list).GetEnumerator();
        }

        private TreeListView ViewOf()
        {
            return OwnerNode != null ? OwnerNode.TreeView : OwnerView;
        }

        private void Changed()
        {
            TreeListView view = ViewOf();
            if (view != null)
            {
                view.OnNodesChanged();
            }
        }
    }
}
