/*
 * Holds the branch label and the assembly and file version strings as compile-time constants.
 */
using System.Reflection;
using JetBrains.Annotations;

internal static class AssemblyProperties
{
    public const string AssemblyBranch = "2026.1";
    public const string AssemblyVersion = "5.84.374.1";
    public const string AssemblyFileVersion = "5.84.374.1";
}
