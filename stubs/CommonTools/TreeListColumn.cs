// Stand-in for the tree-with-columns control that 002 uses, written from its callers.
// One column of a view: its field name, header caption, width and text alignment.
namespace CommonTools
{
    public class TreeListColumn
    {
        private string m_caption;
        private int m_width = 50;

        public TreeListColumn(string fieldname)
        {
            Fieldname = fieldname;
            m_caption = fieldname;
            HeaderFormat = new TextFormatting();
            CellFormat = new TextFormatting();
            Index = -1;
        }

        internal string Fieldname { get; private set; }

        public string Caption
        {
            get
            {
                return m_caption;
            }
            set
            {
                m_caption = value;
                Changed();
            }
        }

        public int Width
        {
            get
            {
                return m_width;
            }
            set
            {
                m_width = value < 0 ? 0 : value;
                Changed();
            }
        }

        /// <summary>Position in the view's column list; -1 until the column is added.</summary>
        public int Index { get; internal set; }

        public TextFormatting HeaderFormat { get; private set; }

        public TextFormatting CellFormat { get; private set; }

        internal TreeListView Owner { get; set; }

        private void Changed()
        {
            if (Owner != null)
            {
                Owner.OnNodesChanged();
            }
        }

        public override string ToString()
        {
            return Caption;
        }
    }
}
