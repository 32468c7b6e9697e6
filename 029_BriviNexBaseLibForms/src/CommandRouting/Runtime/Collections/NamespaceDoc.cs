using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime.Collections
{
    /// <summary>
    /// <b>BriviNex.BaseLib.Forms.CommandRouting.Runtime.Collections</b> is a library of generic collections and related types for .NET languages.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1050:DeclareTypesInNamespaces")]
    internal class NamespaceDoc
    {
    }
}
