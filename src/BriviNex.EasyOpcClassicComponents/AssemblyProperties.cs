using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;


static class AssemblyProperties
{
    // The list of AssemblyProperties constants is generated automatically by build process.
    public const string AssemblyBranch = "2026.1";
    /// <summary>
    /// Assembly and file versions are kept equal, and they match the Version in every assembly name
    /// above.
    /// </summary>
    public const string AssemblyVersion = "5.84.374.1";
    public const string AssemblyFileVersion = "5.84.374.1";
}
