using System.Diagnostics.CodeAnalysis;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// A static class containing public key token constants.
    /// </summary>
    [SuppressMessage("BriviNex.Documentation", "CX5302:NamespaceDocClassForNonPublic")]
    internal static class PublicKeyTokens
    {
        /// <summary>
        /// A public key token of the libraries.
        /// </summary>
        public const string BriviNex2004 = "6faddca41dacb409";
    }
}
