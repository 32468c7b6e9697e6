using JetBrains.Annotations;
using BriviNex.DotProlog.Terms;
using BriviNex.DotProlog.Terms.Extensions;

namespace BriviNex.DotProlog.Predicates.TermUnification
{
  /// <summary>
  /// Predicates in this namespace are those defined in "§7.4 Term unification",
  /// which is built on a subject matter called <b>term unification</b>.
  /// </summary>
  [UsedImplicitly]
  internal class NamespaceDoc
  {
  }
}
