using JetBrains.Annotations;
using BriviNex.DotProlog.Execution.Extensions;

namespace BriviNex.DotProlog.Predicates.TermCreationAndDecomposition
{
  /// <summary>
  /// Predicates in this namespace are those defined in "§8.5 Term creation and
  /// decomposition", which is built on a subject matter called
  /// <b>term creation and decomposition</b>.
  /// </summary>
  [UsedImplicitly]
  internal class NamespaceDoc
  {
  }
}
