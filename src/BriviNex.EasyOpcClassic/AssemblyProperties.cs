// Version of the BriviNex.EasyOpcClassic assembly (the same 5.84 build as src/BriviNex.EasyOpcClassicComponents/AssemblyProperties.cs of
// BriviNex.EasyOpcClassicComponents), and the test assembly that may see its internals.
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyVersion(AssemblyProperties.AssemblyVersion)]
[assembly: AssemblyFileVersion(AssemblyProperties.AssemblyFileVersion)]
[assembly: InternalsVisibleTo("BriviNex.EasyOpcClassic.Tests")]

internal static class AssemblyProperties
{
    public const string AssemblyVersion = "5.84.374.1";
    public const string AssemblyFileVersion = "5.84.374.1";
}
