using System.Runtime.CompilerServices;

// ReSharper disable once CheckNamespace

namespace BriviNex.BaseLib.Transfer
{
    /// <summary>
    /// Contains classes related to transfer ("value transfer") using the "object-based" model,
    /// which means that no objects (strings, arrays, etc.) are passed "by reference"
    /// (as opposed to reference-based model, which is used for COM).
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
