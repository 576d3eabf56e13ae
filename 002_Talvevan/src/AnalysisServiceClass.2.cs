/*
 * Declares an empty class whose constructor does nothing and holds no state.
 */
namespace Talvevan
{
    class AnalysisServiceClass
    {
        public AnalysisServiceClass()
        {
        }
    }
}
