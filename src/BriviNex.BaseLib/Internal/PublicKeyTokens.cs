namespace BriviNex.BaseLib.Internal
{
    /// <summary>
    /// Public key tokens of strong-named assemblies.
    /// </summary>
    internal static class PublicKeyTokens
    {
        /// <summary>
        /// The token strings are repeated in AssemblyNames. Change them together.
        /// </summary>
        public const string BriviNex2004 = "6faddca41dacb409";
        public const string BriviNexTest2018 = "c45dd07c296c13ff";
    }
}
