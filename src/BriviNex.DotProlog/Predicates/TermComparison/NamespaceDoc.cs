using JetBrains.Annotations;
using BriviNex.DotProlog.Terms;
using BriviNex.DotProlog.Terms.Extensions;

namespace BriviNex.DotProlog.Predicates.TermComparison
{
  /// <summary>
  /// Predicates in this namespace are those defined in "§7.5 Term comparison",
  /// which is built on a subject matter called <b>term comparison</b>.
  /// </summary>
  [UsedImplicitly]
  internal class NamespaceDoc
  {
  }
}
