using System.Reflection;
using System.Runtime.CompilerServices;

// Always make internals visible to the testing assembly (strong-named)
[assembly: InternalsVisibleTo(@"UnitTesting, PublicKey=0024000004800000940000000602000000240000525341310004000001000100b3b5e90092fada319a97f3d367858bcb12d5b145196d96b13a152e77427fb97138fd941187a26ff6383c60ee6ad8e2b6b4e6587a99ccb0d094b516a055f9ccfdced96263e45e7a7c80583b4972435f1c8d2a5f6a964eb85ec3f12af461b8f255f4f67816d8d95e8c66b743c455a98fab13d1e03bdc8c03adda1b46ab2c73803")]

/// <summary>
/// These constants let assembly attributes share one source for the version strings.
/// </summary>
internal static class AssemblyProperties
{
    // ReSharper disable UnusedMember.Global
    public const string AssemblyVersion = "5.40.251.1";
    /// <summary>
    /// This is kept identical to AssemblyVersion, so both version attributes report the same value.
    /// </summary>
    public const string AssemblyFileVersion = "5.40.251.1";
    // ReSharper restore UnusedMember.Global
}
