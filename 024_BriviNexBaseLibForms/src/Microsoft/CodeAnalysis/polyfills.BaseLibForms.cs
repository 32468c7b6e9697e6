// These polyfills were defined in 'PolyfillDefinitions.cs'.

global using System;
global using System.Collections.Generic;
global using System.ComponentModel;
global using System.Diagnostics;
global using System.Diagnostics.CodeAnalysis;
global using System.Linq;
global using System.Runtime.Serialization;
global using System.Xml;

namespace Microsoft.CodeAnalysis
{
    // Used to mark declarations as being embedded from source.
    internal sealed class EmbeddedAttribute : Attribute
    {
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>Reserved to be used by the compiler for tracking metadata.</summary>
    /// <remarks>This attribute should not be used by developers in source code.</remarks>
    internal sealed class IsReadOnlyAttribute : Attribute
    {
    }
}
