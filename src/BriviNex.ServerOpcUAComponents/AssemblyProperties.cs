/// <summary>
/// Holds the branch, assembly version and file version as compile-time string constants.
/// </summary>
internal static class AssemblyProperties
{
    // ReSharper disable once InconsistentNaming
    public const string AssemblyBranch = "2026.1";
    public const string AssemblyVersion = "5.84.374.1";
    public const string AssemblyFileVersion = "5.84.374.1";
}
