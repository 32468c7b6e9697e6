/// <summary>Contains assembly branding.</summary>
internal static class AssemblyProperties
{
    /// <summary>The assembly identification.</summary>
    public const string AssemblyBranch = "2026.1";

    /// <summary>The assembly identification.</summary>
    public const string AssemblyVersion = "5.84.374.1";

    /// <summary>The assembly identification.</summary>
    public const string AssemblyFileVersion = "5.84.374.1";
}
