using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{

/// <summary>
/// This file is a placeholder for namespace-level documentation.
/// </summary>
/// <overview>
/// <para>This file should have no other content.</para>
/// </overview>
[System.Diagnostics.CodeAnalysis.SuppressMessage(
    "Microsoft.Design", "CA1812:AvoidUninstantiatedInternalClasses",
    Justification = "This is just a placeholder for some documentation.")]
internal class NamespaceDoc
{
}

}
