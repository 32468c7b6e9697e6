/*
 * Compile-time version strings; AssemblyNames embeds AssemblyVersion into each full assembly name
 * it builds.
 */
using System.Reflection;
using System.Runtime.CompilerServices;

internal static class AssemblyProperties
{
    public const string AssemblyBranch = @"2025.2";
    public const string AssemblyVersion = @"5.83.473.1";
    public const string AssemblyFileVersion = @"5.83.473.1";
}
