using JetBrains.Annotations;

namespace BriviNex.BaseLib
{
    /// <summary>
    ///    Defines string constants for public key tokens of the strong-named assamblies.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Documentation", "CX5302" +
        ":NamespaceDocClassForNonPublic")]
    static class PublicKeyTokens
    {
        /// <summary>
        ///    BriviNex 2004 space key.
        /// </summary>
        /// <remarks>
        ///    <para>
        ///       Any BriviNex assemblies starting in 2004 should be signed by this key.
        ///    </para>
        /// </remarks>
        public const string BriviNex2004 = "6faddca41dacb409";
    }
}
