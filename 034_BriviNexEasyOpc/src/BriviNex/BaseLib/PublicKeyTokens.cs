using System.Diagnostics.CodeAnalysis;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Public key tokens of the strong-named assemblies.
    /// </summary>
    [SuppressMessage("BriviNex.Documentation", "CX5302:NamespaceDocClassForNonPublic")]
    internal static class PublicKeyTokens
    {
        /// <summary>
        /// The value is a const, so it is copied into any code compiled against it; the same token
        /// is repeated by hand in every full assembly name.
        /// </summary>
        public const string BriviNex2004 = "6faddca41dacb409";
    }
}
