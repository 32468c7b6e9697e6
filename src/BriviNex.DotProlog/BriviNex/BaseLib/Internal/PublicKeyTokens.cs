/*
 * Names the two public key tokens that appear in the full assembly names of AssemblyNames.
 */
namespace BriviNex.BaseLib.Internal
{
    internal static class PublicKeyTokens
    {
        public const string BriviNex2004 = "6faddca41dacb409";
        public const string BriviNexTest2018 = "c45dd07c296c13ff";
    }
}
