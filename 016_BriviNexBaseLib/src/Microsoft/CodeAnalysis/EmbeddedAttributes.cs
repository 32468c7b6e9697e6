/*
 * Declares two internal, sealed attribute classes that carry no data or behaviour of their own.
 */
using System;

namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// Being internal and sealed, it can't be derived from or used outside this assembly.
    /// </summary>
    internal sealed class EmbeddedAttribute : Attribute
    {
        public EmbeddedAttribute() { }
    }
}

namespace System.Runtime.CompilerServices
{
    // ReSharper disable once TypeLacksDocumentation
    internal sealed class IsReadOnlyAttribute: Attribute { }
}
