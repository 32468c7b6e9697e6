using System;

namespace BriviNex.BaseLib.Formatting
{
    /// <summary>
    /// A class introduces all program elements in the namespace.
    /// </summary>
    /// <remarks>
    /// This namespace contains the <see cref="FormatParser"/> type which parses an extended format string in
    /// a fashion similar to .NET numeric formatting strings. It also contains the <see cref="CommonFormatter&lt;TArg&gt;"/>
    /// generic type, which implements the <see cref="System.ICustomFormatter"/> interface and hence is capable
    /// of transparently converting a custom type to an extended format string. The
    /// <see cref="CommonFormatter&lt;TArg&gt;"/> type is thread safe.
    /// </remarks>
    internal class NamespaceDoc
    {
    }
}
