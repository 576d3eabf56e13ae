// Stand-in for the tree-with-columns control that 002 uses, written from its callers.
// What lies under a point of a view: the column, the row and whether the point is on the row's
// expand/collapse glyph.
namespace CommonTools
{
    public class HitInfo
    {
        internal HitInfo()
        {
        }

        /// <summary>The column under the point, or null when the point is right of the last column.</summary>
        public TreeListColumn Column { get; internal set; }

        /// <summary>The row under the point, or null on the header or below the last row.</summary>
        internal Node Node { get; set; }

        internal bool IsPlusMinus { get; set; }
    }
}
