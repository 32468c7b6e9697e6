namespace BriviNex.BaseLib.Internal
{
    /// <summary>
    /// Contains string constants of the most common BriviNex assembly public key tokens.
    /// </summary>
    // Internal class.
    // Used for the class library internal implementation; not to be used by end-user code.
    internal static class PublicKeyTokens
    {
        /// <summary></summary>
        public const string BriviNex2004 = @"6faddca41dacb409";

        /// <summary></summary>
        public const string BriviNexTest2018 = @"c45dd07c296c13ff";
    }
}
