namespace BriviNex.BaseLib.Internal
{
    /// <summary>Public key tokens of the key pairs used to sign the components.</summary>
    internal static class PublicKeyTokens
    {
        /// <summary>The Public key token for the BriviNex Ltd 2004 release.</summary>
        public const string BriviNex2004 = "6faddca41dacb409";

        /// <summary>The Public key token for the BriviNex Ltd Test 2018 release.</summary>
        public const string BriviNexTest2018 = "c45dd07c296c13ff";
    }
}
