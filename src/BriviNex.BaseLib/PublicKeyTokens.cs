// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib
{
    // ==================================================================
    /// <summary>
    /// Public key tokens.
    /// </summary>
    // ==================================================================
    internal static class PublicKeyTokens
    {
        /// <summary>
        /// Hexadecimal public key tokens of the signing keys, kept as string constants.
        /// </summary>
        public const string BriviNex2004 = "6faddca41dacb409";
        public const string BriviNexTest2018 = "c45dd07c296c13ff";
    }
}
