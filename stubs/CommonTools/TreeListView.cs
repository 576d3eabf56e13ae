// Stand-in for the tree-with-columns control that 002 uses, written from its callers.
// A plain control that draws a header row with the columns and, below it, the visible rows
// indented by level, with an expand/collapse glyph on rows that have children.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace CommonTools
{
    public class TreeListView : Control
    {
        /// <summary>Called after a row was expanded (true) or collapsed (false).</summary>
        public delegate void NotifyAfterHandler(Node node, bool isExpanding);

        private const int IndentWidth = 16;
        private const int GlyphSize = 9;
        private const int CellPadding = 3;

        private readonly TreeListColumnCollection m_columns;
        private readonly NodeCollection m_nodes;
        private readonly NodesSelection m_selection;
        private readonly VScrollBar m_vScroll;
        private readonly HScrollBar m_hScroll;
        private readonly List<Node> m_rows = new List<Node>();
        private bool m_rowsDirty = true;
        private bool m_showV;
        private bool m_showH;
        private int m_repaintPosted;
        private Node m_focusedNode;

        public TreeListView()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            ForeColor = SystemColors.WindowText;

            m_columns = new TreeListColumnCollection(this);
            m_nodes = new NodeCollection(this);
            m_selection = new NodesSelection(this);

            m_vScroll = new VScrollBar();
            m_vScroll.Dock = DockStyle.Right;
            m_vScroll.Visible = false;
            m_vScroll.TabStop = false;
            m_vScroll.ValueChanged += ScrollValueChanged;

            m_hScroll = new HScrollBar();
            m_hScroll.Dock = DockStyle.Bottom;
            m_hScroll.Visible = false;
            m_hScroll.TabStop = false;
            m_hScroll.ValueChanged += ScrollValueChanged;

            Controls.Add(m_vScroll);
            Controls.Add(m_hScroll);
        }

        /// <summary>Raised when the focused row changes, by mouse, keyboard or code.</summary>
        public event TreeViewEventHandler AfterSelect;

        /// <summary>Raised after a row is expanded or collapsed.</summary>
        public event NotifyAfterHandler NotifyAfterExpand;

        public TreeListColumnCollection Columns
        {
            get { return m_columns; }
        }

        /// <summary>The top rows.</summary>
        public NodeCollection Nodes
        {
            get { return m_nodes; }
        }

        public NodesSelection NodesSelection
        {
            get { return m_selection; }
        }

        /// <summary>Images drawn before the first column's text of rows whose ImageId is set.</summary>
        public ImageList Images { get; set; }

        /// <summary>
        /// The row that has the focus. Setting it selects only that row, scrolls it into view and
        /// raises AfterSelect.
        /// </summary>
        public Node FocusedNode
        {
            get
            {
                return m_focusedNode;
            }
            set
            {
                m_selection.Clear();
                if (value != null)
                {
                    m_selection.Add(value);
                }
                SetFocusedNode(value);
            }
        }

        internal int HeaderHeight
        {
            get { return Font.Height + 6; }
        }

        internal int RowHeight
        {
            get { return Math.Max(Font.Height + 4, 18); }
        }

        protected override Size DefaultSize
        {
            get { return new Size(200, 150); }
        }

        /// <summary>Which column and row lie under the point (in client coordinates).</summary>
        public HitInfo CalcColumnHit(Point point)
        {
            EnsureRows();
            HitInfo info = new HitInfo();
            int x = point.X + HorizontalOffset;
            int left = 0;
            for (int index = 0; index < m_columns.Count; index++)
            {
                TreeListColumn column = m_columns[index];
                if (x >= left && x < left + column.Width)
                {
                    info.Column = column;
                    break;
                }
                left += column.Width;
            }

            if (point.Y < HeaderHeight)
            {
                return info;
            }

            int row = FirstRow + (point.Y - HeaderHeight) / RowHeight;
            if (row < 0 || row >= m_rows.Count || point.Y >= RowsAreaBottom)
            {
                return info;
            }
            Node node = m_rows[row];
            info.Node = node;
            if (node.HasChildren && m_columns.Count > 0)
            {
                int glyphLeft = node.Level * IndentWidth;
                info.IsPlusMinus = x >= glyphLeft && x < glyphLeft + IndentWidth && x < m_columns[0].Width;
            }
            return info;
        }

        /// <summary>Scrolls so the row can be seen, expanding its parents.</summary>
        private void EnsureVisible(Node node)
        {
            if (node == null)
            {
                return;
            }
            Node parent = node.Parent;
            while (parent != null)
            {
                parent.Expanded = true;
                parent = parent.Parent;
            }
            EnsureRows();
            int row = m_rows.IndexOf(node);
            if (row < 0)
            {
                return;
            }
            int visibleRows = VisibleRowCount;
            if (row < FirstRow)
            {
                SetFirstRow(row);
            }
            else if (row >= FirstRow + visibleRows)
            {
                SetFirstRow(row - visibleRows + 1);
            }
        }

        internal void OnNodesChanged()
        {
            m_rowsDirty = true;
            RequestRepaint();
        }

        /// <summary>Repaints soon; safe to call from a thread other than the one that owns the view.</summary>
        internal void RequestRepaint()
        {
            if (IsDisposed || !IsHandleCreated)
            {
                return;
            }
            if (!InvokeRequired)
            {
                Invalidate();
                return;
            }
            if (Interlocked.Exchange(ref m_repaintPosted, 1) == 0)
            {
                try
                {
                    BeginInvoke((MethodInvoker)delegate
                    {
                        m_repaintPosted = 0;
                        Invalidate();
                    });
                }
                catch (InvalidOperationException)
                {
                    m_repaintPosted = 0;
                }
            }
        }

        internal void OnNodeExpandChanged(Node node, bool expanded)
        {
            OnNodesChanged();
            if (!expanded && m_focusedNode != null && IsBelow(m_focusedNode, node))
            {
                SetFocusedNode(node);
            }
            NotifyAfterHandler handler = NotifyAfterExpand;
            if (handler != null)
            {
                handler(node, expanded);
            }
        }

        internal void OnNodeRemoved(Node node)
        {
            foreach (Node selected in m_selection)
            {
                if (selected == node || IsBelow(selected, node))
                {
                    m_selection.Remove(selected);
                }
            }
            if (m_focusedNode != null && (m_focusedNode == node || IsBelow(m_focusedNode, node)))
            {
                m_focusedNode = null;
            }
            OnNodesChanged();
        }

        private void OnAfterSelect(TreeViewEventArgs e)
        {
            TreeViewEventHandler handler = AfterSelect;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            EnsureRows();
            Graphics g = e.Graphics;
            g.Clear(BackColor);

            int rowHeight = RowHeight;
            int headerHeight = HeaderHeight;
            int bottom = RowsAreaBottom;
            int right = RowsAreaRight;
            int offset = HorizontalOffset;

            g.SetClip(new Rectangle(0, headerHeight, right, Math.Max(0, bottom - headerHeight)));
            using (Pen gridPen = new Pen(SystemColors.ControlLight))
            {
                for (int row = FirstRow; row < m_rows.Count; row++)
                {
                    int y = headerHeight + (row - FirstRow) * rowHeight;
                    if (y >= bottom)
                    {
                        break;
                    }
                    DrawRow(g, m_rows[row], y, rowHeight, offset, right, gridPen);
                }
            }
            g.ResetClip();

            DrawHeader(g, headerHeight, offset, right);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!Focused)
            {
                Focus();
            }
            HitInfo info = CalcColumnHit(e.Location);
            if (info.Node != null)
            {
                if (e.Button == MouseButtons.Left && info.IsPlusMinus)
                {
                    info.Node.Toggle();
                }
                else if ((ModifierKeys & Keys.Control) == Keys.Control && e.Button == MouseButtons.Left)
                {
                    if (m_selection.Contains(info.Node))
                    {
                        m_selection.Remove(info.Node);
                    }
                    else
                    {
                        m_selection.Add(info.Node);
                    }
                    SetFocusedNode(info.Node);
                }
                else if (e.Button == MouseButtons.Left || !m_selection.Contains(info.Node))
                {
                    FocusedNode = info.Node;
                }
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            // Like a tree, a double-click on a row with children opens or closes it, after the
            // callers have seen the double-click.
            HitInfo info = CalcColumnHit(e.Location);
            if (e.Button == MouseButtons.Left && info.Node != null && info.Node.HasChildren && !info.IsPlusMinus)
            {
                info.Node.Toggle();
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            int lines = SystemInformation.MouseWheelScrollLines;
            if (lines <= 0)
            {
                lines = 3;
            }
            SetFirstRow(FirstRow - e.Delta / 120 * lines);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.Home:
                case Keys.End:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled)
            {
                return;
            }
            EnsureRows();
            if (m_rows.Count == 0)
            {
                return;
            }
            int row = m_focusedNode == null ? -1 : m_rows.IndexOf(m_focusedNode);
            int target = row;
            switch (e.KeyCode)
            {
                case Keys.Up:
                    target = row < 0 ? 0 : row - 1;
                    break;
                case Keys.Down:
                    target = row + 1;
                    break;
                case Keys.PageUp:
                    target = row - Math.Max(1, VisibleRowCount - 1);
                    break;
                case Keys.PageDown:
                    target = row + Math.Max(1, VisibleRowCount - 1);
                    break;
                case Keys.Home:
                    target = 0;
                    break;
                case Keys.End:
                    target = m_rows.Count - 1;
                    break;
                case Keys.Left:
                    if (m_focusedNode != null)
                    {
                        if (m_focusedNode.HasChildren && m_focusedNode.Expanded)
                        {
                            m_focusedNode.Collapse();
                        }
                        else if (m_focusedNode.Parent != null)
                        {
                            FocusedNode = m_focusedNode.Parent;
                        }
                    }
                    e.Handled = true;
                    return;
                case Keys.Right:
                    if (m_focusedNode != null && m_focusedNode.HasChildren)
                    {
                        m_focusedNode.Expand();
                    }
                    e.Handled = true;
                    return;
                default:
                    return;
            }
            target = Math.Max(0, Math.Min(m_rows.Count - 1, target));
            if (target != row)
            {
                FocusedNode = m_rows[target];
            }
            e.Handled = true;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            OnNodesChanged();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            OnNodesChanged();
        }

        private int FirstRow
        {
            get { return m_showV ? m_vScroll.Value : 0; }
        }

        private int HorizontalOffset
        {
            get { return m_showH ? m_hScroll.Value : 0; }
        }

        private int RowsAreaRight
        {
            get { return ClientSize.Width - (m_showV ? m_vScroll.Width : 0); }
        }

        private int RowsAreaBottom
        {
            get { return ClientSize.Height - (m_showH ? m_hScroll.Height : 0); }
        }

        private int VisibleRowCount
        {
            get { return Math.Max(1, (RowsAreaBottom - HeaderHeight) / RowHeight); }
        }

        private int ColumnsWidth
        {
            get
            {
                int width = 0;
                for (int index = 0; index < m_columns.Count; index++)
                {
                    width += m_columns[index].Width;
                }
                return width;
            }
        }

        private void SetFocusedNode(Node node)
        {
            if (node == m_focusedNode)
            {
                Invalidate();
                return;
            }
            m_focusedNode = node;
            EnsureVisible(node);
            Invalidate();
            OnAfterSelect(new TreeViewEventArgs(null, TreeViewAction.Unknown));
        }

        private void SetFirstRow(int row)
        {
            if (!m_showV)
            {
                return;
            }
            int max = Math.Max(0, m_vScroll.Maximum - m_vScroll.LargeChange + 1);
            m_vScroll.Value = Math.Max(0, Math.Min(max, row));
        }

        private void ScrollValueChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        private static bool IsBelow(Node node, Node ancestor)
        {
            Node parent = node.Parent;
            while (parent != null)
            {
                if (parent == ancestor)
                {
                    return true;
                }
                parent = parent.Parent;
            }
            return false;
        }

        /// <summary>Rebuilds the list of visible rows and the scroll bars when the tree changed.</summary>
        private void EnsureRows()
        {
            if (!m_rowsDirty)
            {
                return;
            }
            m_rowsDirty = false;
            m_rows.Clear();
            AddRows(m_nodes);
            UpdateScrollBars();
        }

        private void AddRows(NodeCollection nodes)
        {
            foreach (Node node in nodes)
            {
                m_rows.Add(node);
                if (node.Expanded && node.HasChildren)
                {
                    AddRows(node.Nodes);
                }
            }
        }

        private void UpdateScrollBars()
        {
            if (IsDisposed)
            {
                return;
            }
            // Deciding one bar can change the room left for the other, so decide twice.
            bool needV = false;
            bool needH = false;
            for (int pass = 0; pass < 2; pass++)
            {
                int width = ClientSize.Width - (needV ? m_vScroll.Width : 0);
                int height = ClientSize.Height - (needH ? m_hScroll.Height : 0);
                needH = ColumnsWidth > width;
                needV = m_rows.Count > Math.Max(1, (height - HeaderHeight) / RowHeight);
            }

            int visibleRows = Math.Max(1, (ClientSize.Height - (needH ? m_hScroll.Height : 0) - HeaderHeight) / RowHeight);
            if (needV)
            {
                m_vScroll.Minimum = 0;
                m_vScroll.Maximum = Math.Max(0, m_rows.Count - 1);
                m_vScroll.LargeChange = visibleRows;
                m_vScroll.SmallChange = 1;
                int max = Math.Max(0, m_rows.Count - visibleRows);
                if (m_vScroll.Value > max)
                {
                    m_vScroll.Value = max;
                }
            }
            else if (m_vScroll.Value != 0)
            {
                m_vScroll.Value = 0;
            }

            int visibleWidth = Math.Max(1, ClientSize.Width - (needV ? m_vScroll.Width : 0));
            if (needH)
            {
                m_hScroll.Minimum = 0;
                m_hScroll.Maximum = Math.Max(0, ColumnsWidth - 1);
                m_hScroll.LargeChange = visibleWidth;
                m_hScroll.SmallChange = 20;
                int max = Math.Max(0, ColumnsWidth - visibleWidth);
                if (m_hScroll.Value > max)
                {
                    m_hScroll.Value = max;
                }
            }
            else if (m_hScroll.Value != 0)
            {
                m_hScroll.Value = 0;
            }

            if (m_showV != needV || m_showH != needH)
            {
                m_showV = needV;
                m_showH = needH;
                m_vScroll.Visible = needV;
                m_hScroll.Visible = needH;
                Invalidate();
            }
        }

        private void DrawHeader(Graphics g, int headerHeight, int offset, int right)
        {
            Rectangle headerRect = new Rectangle(0, 0, right, headerHeight);
            g.FillRectangle(SystemBrushes.Control, headerRect);
            int left = -offset;
            using (Pen border = new Pen(SystemColors.ControlDark))
            {
                for (int index = 0; index < m_columns.Count; index++)
                {
                    TreeListColumn column = m_columns[index];
                    Rectangle cell = new Rectangle(left, 0, column.Width, headerHeight);
                    if (cell.Right > 0 && cell.Left < right)
                    {
                        Rectangle textRect = Rectangle.Inflate(cell, -CellPadding, 0);
                        TextRenderer.DrawText(g, column.Caption, Font, textRect, SystemColors.ControlText,
                            TextFlags(column.HeaderFormat.TextAlignment));
                        g.DrawLine(border, cell.Right - 1, 2, cell.Right - 1, headerHeight - 3);
                    }
                    left += column.Width;
                }
                g.DrawLine(border, 0, headerHeight - 1, right, headerHeight - 1);
            }
        }

        private void DrawRow(Graphics g, Node node, int y, int rowHeight, int offset, int right, Pen gridPen)
        {
            bool selected = m_selection.Contains(node);
            int columnsRight = Math.Min(right, ColumnsWidth - offset);
            Color textColor = ForeColor;
            if (selected)
            {
                g.FillRectangle(Focused ? SystemBrushes.Highlight : SystemBrushes.ControlLight,
                    new Rectangle(0, y, columnsRight, rowHeight));
                textColor = Focused ? SystemColors.HighlightText : SystemColors.ControlText;
            }

            int left = -offset;
            for (int index = 0; index < m_columns.Count; index++)
            {
                TreeListColumn column = m_columns[index];
                Rectangle cell = new Rectangle(left, y, column.Width, rowHeight);
                left += column.Width;
                if (cell.Right <= 0 || cell.Left >= right)
                {
                    continue;
                }

                int textLeft = cell.Left + CellPadding;
                if (index == 0)
                {
                    int glyphLeft = cell.Left + node.Level * IndentWidth;
                    if (node.HasChildren)
                    {
                        DrawGlyph(g, glyphLeft + (IndentWidth - GlyphSize) / 2, y + (rowHeight - GlyphSize) / 2,
                            node.Expanded);
                    }
                    textLeft = glyphLeft + IndentWidth;
                    if (Images != null && node.ImageId >= 0 && node.ImageId < Images.Images.Count)
                    {
                        Image image = Images.Images[node.ImageId];
                        g.DrawImage(image, textLeft, y + (rowHeight - image.Height) / 2, image.Width, image.Height);
                        textLeft += image.Width + 2;
                    }
                }

                object value = node[index];
                if (value != null)
                {
                    Rectangle textRect = new Rectangle(textLeft, y, Math.Max(0, cell.Right - CellPadding - textLeft), rowHeight);
                    g.SetClip(Rectangle.Intersect(cell, new Rectangle(0, y, right, rowHeight)));
                    TextRenderer.DrawText(g, value.ToString(), Font, textRect, textColor,
                        TextFlags(column.CellFormat.TextAlignment));
                    g.ResetClip();
                }
                g.DrawLine(gridPen, cell.Right - 1, y, cell.Right - 1, y + rowHeight - 1);
            }
            g.DrawLine(gridPen, 0, y + rowHeight - 1, columnsRight, y + rowHeight - 1);

            if (node == m_focusedNode && Focused)
            {
                ControlPaint.DrawFocusRectangle(g, new Rectangle(0, y, Math.Max(1, columnsRight), rowHeight));
            }
        }

        private void DrawGlyph(Graphics g, int x, int y, bool expanded)
        {
            Rectangle box = new Rectangle(x, y, GlyphSize - 1, GlyphSize - 1);
            g.FillRectangle(SystemBrushes.Window, box);
            g.DrawRectangle(SystemPens.ControlDark, box);
            int middleY = y + (GlyphSize - 1) / 2;
            int middleX = x + (GlyphSize - 1) / 2;
            g.DrawLine(SystemPens.ControlText, x + 2, middleY, x + GlyphSize - 3, middleY);
            if (!expanded)
            {
                g.DrawLine(SystemPens.ControlText, middleX, y + 2, middleX, y + GlyphSize - 3);
            }
        }

        private static TextFormatFlags TextFlags(ContentAlignment alignment)
        {
            TextFormatFlags flags = TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix
                | TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter;
            switch (alignment)
            {
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    flags |= TextFormatFlags.HorizontalCenter;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    flags |= TextFormatFlags.Right;
                    break;
                default:
                    flags |= TextFormatFlags.Left;
                    break;
            }
            return flags;
        }
    }
}
