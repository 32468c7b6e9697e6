using System.Runtime.CompilerServices;

// ReSharper disable once CheckNamespace

namespace BriviNex.BaseLib.Transformation.Extensions
{
    /// <summary>
    /// Contains (universal) extension methods for transformation.
    /// </summary>
    /// <remarks>
    /// <p>
    /// These extension methods are of a generic nature, each of these method uses some kind
    /// of universal algorithm and imposes no constraints on the particular transform interface types being used.
    /// </p>
    /// </remarks>
    internal class NamespaceDoc
    {
    }
}
