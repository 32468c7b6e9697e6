using JetBrains.Annotations;
using BriviNex.DotProlog.Terms;
using BriviNex.DotProlog.Terms.Extensions;

namespace BriviNex.DotProlog.Predicates.TypeTesting
{
  /// <summary>
  /// Predicates in this namespace are those defined in "§7.2 Type testing", which
  /// is built on a subject matter called <b>type testing</b>.
  /// </summary>
  [UsedImplicitly]
  internal class NamespaceDoc
  {
  }
}
