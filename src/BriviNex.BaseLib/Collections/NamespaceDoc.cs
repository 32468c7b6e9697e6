using System.Runtime.CompilerServices;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Collections
{
    /// <summary>
    /// Holds the namespace documentation; this is never instantiated.
    /// </summary>
    [CompilerGenerated]
    // ReSharper disable once ClassNeverInstantiated.Local
    class NamespaceDoc
    {
    }
}
