using System.Runtime.CompilerServices;


// ReSharper disable once CheckNamespace
namespace BriviNex.DotProlog.Evaluation
{
    /// <summary>
    /// The <see cref="BriviNex.DotProlog.Evaluation"/> namespace
    /// provides the evaluation engine.
    /// </summary>
    // ReSharper disable once UnusedType.Local
    [CompilerGenerated]
    class NamespaceDoc
    {
        // This class is here only to allow <namespacedoc> tag on it.
    }
}
