// These polyfills were defined in 'PolyfillDefinitions.cs'.

global using System;
global using System.Collections.Generic;
global using System.ComponentModel;
global using System.Diagnostics;
global using System.Diagnostics.CodeAnalysis;
global using System.Linq;
global using System.Runtime.Serialization;
global using System.Xml;
// Namespaces of BaseLib types that moved between versions (the Forms sources name them without these usings).
global using BriviNex.BaseLib.Contracts;
global using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
global using BriviNex.BaseLib.Extensions.Internal;
global using BriviNex.BaseLib.Extensions;
global using BriviNex.BaseLib.Collections.Generic;
global using BriviNex.BaseLib.Collections.ObjectModel;
global using BriviNex.BaseLib.Connectivity.Point.Internal;
global using BriviNex.BaseLib.Connectivity.Point.Internal.Composition;
global using BriviNex.BaseLib.Reflection.Extensions;
global using BriviNex.BaseLib.Utilities.Internal;
global using BriviNex.BaseLib.ComponentModel;
global using BriviNex.BaseLib.Forms.Browsing.Generalized.Internal;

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

namespace System.Diagnostics.Contracts
{
    /// <summary>Tells code analysis that the marked parameter is validated as not null by the method.</summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class ValidatedNotNullAttribute : Attribute
    {
    }
}
