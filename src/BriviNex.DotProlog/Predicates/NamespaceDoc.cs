using JetBrains.Annotations;
using BriviNex.DotProlog.Execution.Extensions;

namespace BriviNex.DotProlog.Predicates
{
  /// <summary>
  /// Predicates in this namespace are those defined in "§7.3 Standard list
  /// predicates", which is built on a subject matter called <b>list processing</b>.
  /// </summary>
  [UsedImplicitly]
  internal class NamespaceDoc
  {
  }
}
