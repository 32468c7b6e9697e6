// This file is generated.

// ReSharper disable InconsistentNaming
// ReSharper disable once CheckNamespace
internal static class AssemblyProperties
{
    /// <summary>
    /// This generated file keeps the same version as the one embedded in every full assembly name
    /// string in the Defines files.
    /// </summary>
    public const string AssemblyVersion = "5.40.251.1";
    public const string AssemblyFileVersion = "5.40.251.1";
}
