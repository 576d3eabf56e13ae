// Stand-in for the tree-with-columns control that 002 uses, written from its callers.
// How the text of a column header or of a column's cells is placed.
using System.Drawing;

namespace CommonTools
{
    public class TextFormatting
    {
        public TextFormatting()
        {
            TextAlignment = ContentAlignment.MiddleLeft;
        }

        public ContentAlignment TextAlignment { get; set; }
    }
}
