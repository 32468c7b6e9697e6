/// <summary>
/// Assembly version properties.
/// </summary>
internal static class AssemblyProperties
{
    /// <summary>
    /// Constants, so their values are compiled into any assembly that references them.
    /// </summary>
    public const string AssemblyBranch = "2025.2";
    public const string AssemblyVersion = "5.83.473.1";
    public const string AssemblyFileVersion = "5.83.473.1";
}
