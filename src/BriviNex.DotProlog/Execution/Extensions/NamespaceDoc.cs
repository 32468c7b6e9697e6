using System.Runtime.CompilerServices;


// ReSharper disable once CheckNamespace
namespace BriviNex.DotProlog.Execution.Extensions
{
    /// <summary>
    /// The <see cref="BriviNex.DotProlog.Execution.Extensions"/> namespace
    /// provides extension methods for
    /// execution contexts, including converters to .NET types.
    /// </summary>
    // ReSharper disable once UnusedType.Local
    [CompilerGenerated]
    class NamespaceDoc
    {
        // This class is here only to allow <namespacedoc> tag on it.
    }
}
