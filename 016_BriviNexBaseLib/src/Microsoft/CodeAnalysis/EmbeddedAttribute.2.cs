// ReSharper disable once CheckNamespace
using System;

namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// Marker attribute for types embedded into the assembly.
    /// </summary>
    internal sealed class EmbeddedAttribute : Attribute
    { }
}
