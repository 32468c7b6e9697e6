using JetBrains.Annotations;

namespace BriviNex.BaseLib.Internal
{
    /// <summary>
    /// Public Key Tokens.
    /// </summary>
    internal static class PublicKeyTokens
    {
        /// <summary>
        /// A Public Key Token for products released around 2004.
        /// </summary>
        public const string BriviNex2004 = "6faddca41dacb409";

        /// <summary>
        /// A Public Key Token for products released around 2018.
        /// </summary>
        public const string BriviNexTest2018 = "c45dd07c296c13ff";
    }
}
