using System.Diagnostics.CodeAnalysis;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Public key tokens for various assemblies.
    /// </summary>
    [SuppressMessage("BriviNex.Documentation", "CX5302:NamespaceDocClassForNonPublic")]
    internal static class PublicKeyTokens
    {
        /// <summary>
        /// Must stay identical to the PublicKeyToken text inside every full name in AssemblyNames,
        /// since those names are written out literally and do not reference this constant.
        /// </summary>
        public const string BriviNex2004 = "6faddca41dacb409";
    }
}
