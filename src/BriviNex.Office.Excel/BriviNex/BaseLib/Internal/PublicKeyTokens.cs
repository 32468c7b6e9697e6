#pragma warning disable CA1720 // Identifier contains type name
namespace BriviNex.BaseLib.Internal;

/// <summary>
/// Provides a list of public key tokens.
/// </summary>
internal static class PublicKeyTokens
{
    /// <summary>
    /// Public key token for BriviNex Software 2004 keypair.
    /// </summary>
    public const string BriviNex2004 = "6faddca41dacb409";

    /// <summary>
    /// Public key token for BriviNex.Test 2018 keypair.
    /// </summary>
    public const string BriviNexTest2018 = "c45dd07c296c13ff";
}
