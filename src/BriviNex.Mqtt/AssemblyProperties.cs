/// <summary>
/// Holds the branch, assembly and file version strings as compile-time constants.
/// </summary>
internal static class AssemblyProperties
{
   public const string AssemblyBranch = "2026.1";
   public const string AssemblyVersion = "5.84.434.1";
   public const string AssemblyFileVersion = "5.84.434.1";
}
