using JetBrains.Annotations;

namespace BriviNex.DotProlog.Processing
{
  /// <summary>
  /// Processing of Prolog source text. The processing classes include the parser,
  /// scanner (tokenizer) and other relevant classes.
  /// </summary>
  [UsedImplicitly]
  internal class NamespaceDoc
  {
  }
}
