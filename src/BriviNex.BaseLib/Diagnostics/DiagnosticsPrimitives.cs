/*
 * Holds two DebuggerBrowsableState constants, both set to Never, so a member whose
 * DebuggerBrowsable attribute uses either is hidden from debugger variable windows; as const
 * values they are copied into calling assemblies at compile time.
 */
namespace BriviNex.BaseLib.Diagnostics;

/// <summary>
/// Used internally by the library.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public static class DiagnosticsPrimitives
{
    public const System.Diagnostics.DebuggerBrowsableState DebugCollapsedState = System.Diagnostics.DebuggerBrowsableState.Never;

    public const System.Diagnostics.DebuggerBrowsableState DebugRootHiddenState = System.Diagnostics.DebuggerBrowsableState.Never;

} // DiagnosticsPrimitives
