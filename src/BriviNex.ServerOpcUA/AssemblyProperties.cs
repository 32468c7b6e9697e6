/// <summary>
/// Assembly version properties.
/// </summary>
internal static class AssemblyProperties
{
    /// <summary>
    /// Assembly branch.
    /// </summary>
    public const string AssemblyBranch = "2026.1";

    /// <summary>
    /// Assembly version.
    /// </summary>
    /// <remarks>
    /// In the form Major.Minor.Build.Revision.
    /// </remarks>
    public const string AssemblyVersion = "5.84.374.1";

    /// <summary>
    /// Assembly File version.
    /// </summary>
    /// <remarks>
    /// In the form Major.Minor.Build.Revision.
    /// </remarks>
    public const string AssemblyFileVersion = "5.84.374.1";
}
