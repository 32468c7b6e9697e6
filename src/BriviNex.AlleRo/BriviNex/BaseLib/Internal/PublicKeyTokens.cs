namespace BriviNex.BaseLib.Internal
{
    /// <summary>
    /// Constants of public key tokens.
    /// </summary>
    internal static class PublicKeyTokens
    {
        /// <summary>
        /// Tokens are the 16 lowercase hex characters used in the PublicKeyToken part of the names;
        /// assembly names elsewhere repeat them literally, so a change here must be copied there.
        /// </summary>
        public const string BriviNex2004 = @"6faddca41dacb409";
        public const string BriviNexTest2018 = @"c45dd07c296c13ff";
    }
}
