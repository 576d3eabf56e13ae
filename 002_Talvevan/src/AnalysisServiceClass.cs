/*
 * Declares an empty internal class whose only member is a parameterless constructor.
 */
namespace Talvevan
{
    internal class AnalysisServiceClass
    {
        public AnalysisServiceClass()
        { }
    }
}
