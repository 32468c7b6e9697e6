/// <summary>
/// Holds this assembly's branch label and version strings as compile-time constants.
/// </summary>
internal static class AssemblyProperties
{
    public const string AssemblyBranch = @"2026.1";
    public const string AssemblyVersion = @"5.84.374.1";
    public const string AssemblyFileVersion = @"5.84.374.1";
}
