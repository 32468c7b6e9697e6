/*
 * Sets the assembly title and empty description, opens internal members to the
 * BriviNex.DotProlog.Interpreter assembly, and keeps branch and version strings as constants.
 */
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("BriviNex.DotProlog")]
[assembly: AssemblyDescription("")]

[assembly: InternalsVisibleTo("BriviNex.DotProlog.Interpreter")]

internal static class AssemblyProperties
{
    public const string AssemblyBranch = "2026.1";
    public const string AssemblyVersion = "5.84.374.1";
    public const string AssemblyFileVersion = "5.84.374.1";
}
