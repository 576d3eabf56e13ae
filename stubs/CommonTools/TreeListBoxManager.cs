// Stand-in for the tree-with-columns control that 002 uses, written from its callers.
// Only named by a "using static" directive in 002, which reads none of its members.
namespace CommonTools
{
    public static class TreeListBoxManager
    {
    }
}
