/// <summary>
/// Version constants for this assembly; the assembly version and the file version hold the same
/// value.
/// </summary>
internal static class AssemblyProperties
{
    public const string AssemblyBranch = "2022.2";
    public const string AssemblyVersion = "5.64.0.5";
    public const string AssemblyFileVersion = "5.64.0.5";
}
