using JetBrains.Annotations;
using BriviNex.DotProlog.Formatting;
using BriviNex.DotProlog.InputOutput;

namespace BriviNex.DotProlog.Predicates.TermInputOutput
{
  /// <summary>
  /// Predicates in this namespace are those defined in "§8.14 Input and output of
  /// terms", which is built on a subject matter called <b>term input/output</b>.
  /// </summary>
  [UsedImplicitly]
  internal class NamespaceDoc
  {
  }
}
