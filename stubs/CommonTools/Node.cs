// Stand-in for the tree-with-columns control that 002 uses, written from its callers.
// A Node is one row: a value per column, a tag, child rows and an expanded state.
using System.Collections.Generic;

namespace CommonTools
{
    public class Node
    {
        private readonly List<object> m_data = new List<object>();
        private readonly NodeCollection m_nodes;
        private bool m_expanded;
        private int m_imageId = -1;
        internal NodeCollection m_owner;

        public Node()
        {
            m_nodes = new NodeCollection(this);
        }

        public Node(string text)
            : this()
        {
            m_data.Add(text);
        }

        /// <summary>The value shown in the column at this index; null when never set.</summary>
        public object this[int index]
        {
            get
            {
                if (index < 0 || index >= m_data.Count)
                {
                    return null;
                }
                return m_data[index];
            }
            set
            {
                if (index < 0)
                {
                    return;
                }
                while (m_data.Count <= index)
                {
                    m_data.Add(null);
                }
                m_data[index] = value;
                Repaint();
            }
        }

        public object Tag { get; set; }

        /// <summary>Index into the view's Images; -1 for none.</summary>
        public int ImageId
        {
            get
            {
                return m_imageId;
            }
            set
            {
                m_imageId = value;
                Repaint();
            }
        }

        public NodeCollection Nodes
        {
            get { return m_nodes; }
        }

        public Node Parent
        {
            get { return m_owner == null ? null : m_owner.OwnerNode; }
        }

        public bool HasChildren
        {
            get { return m_nodes.Count > 0; }
        }

        /// <summary>0 for a top row, 1 for its children and so on.</summary>
        internal int Level
        {
            get
            {
                int level = 0;
                Node parent = Parent;
                while (parent != null)
                {
                    level++;
                    parent = parent.Parent;
                }
                return level;
            }
        }

        public Node NextSibling
        {
            get
            {
                if (m_owner == null)
                {
                    return null;
                }
                int index = m_owner.IndexOf(this) + 1;
                return index < m_owner.Count ? m_owner[index] : null;
            }
        }

        internal bool Expanded
        {
            get
            {
                return m_expanded;
            }
            set
            {
                if (m_expanded == value)
                {
                    return;
                }
                m_expanded = value;
                TreeListView view = TreeView;
                if (view != null)
                {
                    view.OnNodeExpandChanged(this, value);
                }
            }
        }

        public void Expand()
        {
            Expanded = true;
        }

        public void Collapse()
        {
            Expanded = false;
        }

        internal void Toggle()
        {
            Expanded = !Expanded;
        }

        /// <summary>Expands this node and every node below it.</summary>
        public void ExpandAll()
        {
            Expand();
            foreach (Node child in m_nodes)
            {
                child.ExpandAll();
            }
        }

        /// <summary>True when the node is in a view and all its parents are expanded.</summary>
        public bool IsVisible()
        {
            if (TreeView == null)
            {
                return false;
            }
            Node parent = Parent;
            while (parent != null)
            {
                if (!parent.Expanded)
                {
                    return false;
                }
                parent = parent.Parent;
            }
            return true;
        }

        /// <summary>The view that shows this node, found through the top collection.</summary>
        internal TreeListView TreeView
        {
            get
            {
                Node top = this;
                while (top.Parent != null)
                {
                    top = top.Parent;
                }
                return top.m_owner == null ? null : top.m_owner.OwnerView;
            }
        }

        private void Repaint()
        {
            TreeListView view = TreeView;
            if (view != null)
            {
                view.RequestRepaint();
            }
        }

        public override string ToString()
        {
            object value = this[0];
            return value == null ? string.Empty : value.ToString();
        }
    }
}
