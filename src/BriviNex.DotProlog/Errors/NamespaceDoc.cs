using System.Runtime.CompilerServices;

namespace BriviNex.DotProlog.Errors
{
    /// <summary>
    /// Error meachanism.
    /// </summary>
    /// <remarks>
    /// https://www.swi-prolog.org/pldoc/man?section=preddesc
    /// http://en.wikipedia.org/wiki/Prolog_syntax_and_semantics#Error_in_goals
    /// </remarks>
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
