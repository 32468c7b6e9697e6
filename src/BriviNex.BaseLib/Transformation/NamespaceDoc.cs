using System.Runtime.CompilerServices;

// ReSharper disable once CheckNamespace

namespace BriviNex.BaseLib.Transformation
{
    /// <summary>
    /// Contains classes related to some kind of transformation.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
